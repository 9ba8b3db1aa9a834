/*
 * Collects a serial number and drives online or manual activation, online or manual deactivation,
 * and update checks through one shared Activation object. Typing enables Activate and Manual only
 * while the text passes the validity check. Activate runs the server checks in order and, if all
 * pass, writes the serial into the image file and exits. Manual hands the serial to a
 * ManualActivation window and hides this form; that window can make it visible again or finish
 * through AugmentSystemLevelRegistry. The wasActivated flag records the outcome for
 * ActivationSucceeded and ActivationExpired.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using Renmera.Utilities;

namespace PriteNor {
    public class ActivationForm : Form {
        #region System Properties
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RichTextBox richTextBox1;
        private Label label1;
        private TextBox textBoxSerialNumber;
        private Button buttonClose;
        private Button buttonActivate;
        private Button buttonManual;
        #endregion

        #region Instance Members
        ImagineApplication application;
        ManualActivation manualActivate;
        ManualDeactivationForm manualDeactivate;
        Activation activation;

        /// <summary>
        /// Set by a successful embed, by a registration found under another profile, or through
        /// ActivationSucceeded; cleared by a successful online deactivation.
        /// </summary>
        bool wasActivated;
        #endregion

        #region Disposal
        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.buttonManual = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxSerialNumber);
            this.groupBox1.Controls.Add(this.buttonClose);
            this.groupBox1.Controls.Add(this.buttonActivate);
            this.groupBox1.Controls.Add(this.buttonManual);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(253, 195);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.richTextBox1);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(6, 61);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(237, 90);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Instructions";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox1.Location = new System.Drawing.Point(7, 20);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(224, 53);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "Enter your serial number in the box above.  If you are connected to the internet" +
                ", click \"Activate\", otherwise click \"Manual\".";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Serial Number";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxSerialNumber.Location = new System.Drawing.Point(6, 35);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(238, 20);
            this.textBoxSerialNumber.TabIndex = 0;
            this.textBoxSerialNumber.TextChanged += new System.EventHandler(this.textBoxSerialNumber_TextChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(168, 157);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonActivate
            // 
            this.buttonActivate.Enabled = false;
            this.buttonActivate.Location = new System.Drawing.Point(4, 157);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(75, 23);
            this.buttonActivate.TabIndex = 1;
            this.buttonActivate.Text = "Activate";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // buttonManual
            // 
            this.buttonManual.Enabled = false;
            this.buttonManual.Location = new System.Drawing.Point(85, 157);
            this.buttonManual.Name = "buttonManual";
            this.buttonManual.Size = new System.Drawing.Size(75, 23);
            this.buttonManual.TabIndex = 2;
            this.buttonManual.Text = "Manual";
            this.buttonManual.UseVisualStyleBackColor = true;
            this.buttonManual.Click += new System.EventHandler(this.buttonManual_Click);
            // 
            // ActivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 216);
            this.Controls.Add(this.groupBox1);
            this.Name = "ActivationForm";
            this.Text = "Activation ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActivationForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        /// <summary>
        /// Both helper windows are built once here and reused; their delegates point back at this
        /// form so they can restore its opacity, finish activation or run the deactivation.
        /// </summary>
        public ActivationForm(ImagineApplication app) {
            InitializeComponent();
            this.application = app;
            this.activation = new Activation(this.application);
            this.manualActivate = new ManualActivation();
            this.manualActivate.Icon = this.Icon;
            this.manualActivate.opaqueFunction = new ManualActivation.MakeActivationOpaque(this.MakeActivaitonOpaque);
            this.manualActivate.successFunction = new ManualActivation.ManualActivationSucceeded(this.AugmentSystemLevelRegistry);

            this.manualDeactivate = new ManualDeactivationForm(app);
            this.manualDeactivate.Icon = this.Icon;
            this.manualDeactivate.proccedWithDeactivateFunction = new ManualDeactivationForm.ProceedWithDeactivate(this.ManualDeactivateTheProgram);

            // A registration found under another profile counts as activated before the user does
            // anything.
            if (activation.RegisteredByOtherProfile()) {
                this.wasActivated = true;
            }


        }
        #endregion

        #region Activation
        public void VerifyPermissions() {
            if (!Activation.CheckForAdministrativePrivledges()) {
                this.activation.ShowInsufficientPermissionsMessage(true);
                Application.Exit();
            }
        }
        /// <summary>
        /// Stops at the first failed step and leaves the form open: no connection, unknown serial,
        /// no licences left, then the server's activation call; only after all four pass does the
        /// local embed run.
        /// </summary>
        public void AutoActivateTheProgram(string serialNumber) {
            try {
                if (!this.activation.CheckForInternetConnectivity()) {
                    String message = String.Format("{0} could not establish a connection to Brightfield Media's activation server\nPlease verify internet connectivity or use the manual activation option", ImagineApplications.ApplicationTitle(application));
                    MessageBox.Show(message);
                    return;
                }
                if (!this.activation.CheckDatabaseForSerialNumber(serialNumber)) {
                    string msg = String.Format("Brightfield Media has no record of {0} serial number {1}", ImagineApplications.ApplicationTitle(application), this.textBoxSerialNumber.Text);
                    MessageBox.Show(String.Format("{0}\nCall Brightfield Media at 1-555-010-0199 (M-F 9-5) or email support@brightfield.example for help.",msg));
                    return;
                }

                // A count of zero or below means every licence for this serial is in use.
                if (this.activation.CheckSerialNumberForAvailableLicences(serialNumber) < 1) {
                    string msg = String.Format("All of the licences for serial number {0} have been exhausted", this.textBoxSerialNumber.Text);
                    MessageBox.Show(String.Format("{0}\nIf this is incorrect, please call Brightfield Media at 1-555-010-0199 (M-F 9-5) or email support@brightfield.example.", msg));
                    return;
                }

                if (!this.activation.ActivateProgramInDatabase(serialNumber)) {
                    MessageBox.Show("Database error.  Please try the manual activation");
                    return;
                }
                this.AugmentSystemLevelRegistry(serialNumber);

                // Opacity drops to zero so the window vanishes at once while the exit is
                // processed.
                this.Opacity = 0;
                Application.Exit();
            } catch {
                MessageBox.Show("Database error.  Please try the manual activation");
            }
        }


        /// <summary>
        /// Shared by the online path and, through successFunction, by the manual activation window;
        /// the success message and the flag change happen only when the embed returns true.
        /// </summary>
        public void AugmentSystemLevelRegistry(string serialNumber) {
            String imagePath = this.activation.FindImagePath();
            if (!System.IO.File.Exists(imagePath)) {
                activation.ShowFatalErrorMessage();
                Application.Exit();
            }

            if (this.activation.EmbeddInformationInImage(imagePath, serialNumber)) {
                string message = String.Format("Successfully Activated.  Please restart {0}", ImagineApplications.ApplicationTitle(application));
                MessageBox.Show(message);
                this.wasActivated = true;

            }
        }

        public void AutoDeactivateTheProgram(string serialNumber) {
            VerifyPermissions();

            // One flag gathers both failure cases, no connection and a refused server call, so a
            // single block below opens the manual dialog.
            bool attemptManual = false;
            if (!this.activation.CheckForInternetConnectivity()) {
                String message = String.Format("{0} could not establish a connection to Brightfield Media's activation server\nPlease verify internet connectivity or use the manual deactivation option", ImagineApplications.ApplicationTitle(application));
                MessageBox.Show(message);
                attemptManual = true;
            }

            if (!attemptManual) {
                // The serial reaches the activator through this field, set before
                // DeactivateApplication runs.
                this.activation.suppliedSerialNumber = serialNumber;
                if (this.activation.DeactivateApplication(application)) {
                    this.wasActivated = false;
                    MessageBox.Show(String.Format("Successfull deactivation of {0}", serialNumber));
                    Application.Exit();
                } else {
                    MessageBox.Show(String.Format("{0} failed to deactivate in the Brightfield Media activation server.\nPlease try a manual deactivate.", ImagineApplications.ApplicationTitle(application)));
                    attemptManual = true;
                }
            }


            if (attemptManual) {
                this.manualDeactivate.Icon = this.Icon;
                // Shown modally, so this method returns only after the manual dialog closes.
                this.manualDeactivate.ShowDialog();
            }
        }
        /// <summary>
        /// Registered as the manual deactivation window's proceed delegate in the constructor; it
        /// passes true as the second argument and then requests application exit.
        /// </summary>
        public void ManualDeactivateTheProgram() {
            this.activation.DeactivateApplication(application,true);
            MessageBox.Show(String.Format("Successfull deactivation of: {0}", ImagineApplications.ApplicationTitle(application)));
            Application.Exit();
        }
        #endregion

        #region Updating
        /// <summary>
        /// Checks connectivity first, then whether a newer version exists; each negative answer
        /// shows a message and returns.
        /// </summary>
        public void CheckForUpdates() {
            if (!this.activation.CheckForInternetConnectivity()) {
                MessageBox.Show(String.Format("{0} could not access the activation server.\nPlease be sure there is an active internet connection.", ImagineApplications.ApplicationTitle(application)), "Update Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!this.activation.UpdatesAvailableForApplication(this.application)) {
                MessageBox.Show(String.Format("You already have the most current version of {0} ({1})", ImagineApplications.ApplicationTitle(application), Application.ProductVersion.ToString()));
                return;
            }
            DialogResult result = MessageBox.Show(String.Format("A newer version ({0}) is available at http://brightfield.example/ \nWould you like to update?", activation.CurrentVersionForApplication(this.application)), "Update Available", MessageBoxButtons.YesNo);
            // Only a Yes answer opens the application's download page through the shell.
            if (result == DialogResult.Yes) {
                Process.Start(ImagineApplications.DownloadPageUrl(application));
            }
        }
        #endregion
        #region Custom Properties
        public bool ActivationSucceeded {
            get {
                return this.wasActivated;
            }
            // Lets callers override the recorded outcome directly.
            set {
                this.wasActivated = value;
            }
        }

        /// <summary>
        /// Simply the negation of the activation flag; no separate expiry state is kept here.
        /// </summary>
        public bool ActivationExpired {
            get {
                return !this.wasActivated;
            }
        }

        //used by ManualActivate Form
        public String SerialNumber {
            // Returns the live text box content, already upper-cased by the box's character
            // casing.
            get {
                return this.textBoxSerialNumber.Text;
            }
        }
        public Activation Activator {
            get {
                return this.activation;
            }
        }
        #endregion
        #region Custom Methods
        /// <summary>
        /// Given to the manual activation window as opaqueFunction; undoes the zero opacity set
        /// when that window was opened.
        /// </summary>
        public void MakeActivaitonOpaque() {
            this.Opacity = 1.0;
        }
        #endregion

        #region EventHandlers
        private void buttonActivate_Click(object sender, EventArgs e) {
            this.AutoActivateTheProgram(this.textBoxSerialNumber.Text);
        }
        /// <summary>
        /// Closing this form by any other route, including the Close button, ends the whole
        /// application.
        /// </summary>
        private void ActivationForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Application.Exit closes this form again; under Mono that would recurse without end.
            if (e.CloseReason != CloseReason.ApplicationExitCall) {
                Application.Exit();
            }
        }
        private void buttonClose_Click(object sender, EventArgs e) {
            this.Close();
        }
        /// <summary>
        /// Runs on every edit, so both buttons flip together as the text becomes valid or invalid.
        /// </summary>
        private void textBoxSerialNumber_TextChanged(object sender, EventArgs e) {
            if (activation.CheckSerialNumberForValidity(this.textBoxSerialNumber.Text)) {
                this.buttonActivate.Enabled = true;
                this.buttonManual.Enabled = true;
            } else {
                this.buttonActivate.Enabled = false;
                this.buttonManual.Enabled = false;
            }


        }
        private void buttonManual_Click(object sender, EventArgs e) {
            this.manualActivate.serialNumber = this.textBoxSerialNumber.Text;
            this.manualActivate.registryLocation = ImagineApplications.RegistryLocation(application);
            this.manualActivate.Show();
            // The form is hidden by opacity rather than closed, since closing would end the
            // application through the FormClosing handler.
            this.Opacity = 0.0;

        }
        #endregion
    }
}
