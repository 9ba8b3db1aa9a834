/*
 * Deactivates the application during construction, without the form needing to be shown. The
 * constructor reads the serial hidden by the Activation object; if it equals BogusNumber the
 * manual deactivation dialog opens modally, otherwise the online path runs and falls back to that
 * same dialog when there is no connection or the server refuses. Both successful paths show a
 * message and request Application.Exit. DeactivateProgram just builds an instance for this effect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PriteNor {
    public class DeactivationForm : Form {
        #region System Properties
        private System.ComponentModel.IContainer components = null;

        private Label labelMessage;
        #endregion

        #region Instance Members
        private ImagineApplication application;
        private ManualDeactivationForm manualDeactivate;
        private Activation activation;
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
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(12, 9);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(35, 13);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "label1";
            // 
            // DeactivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 69);
            this.Controls.Add(this.labelMessage);
            this.Name = "DeactivationForm";
            this.Text = "Deactivating";
            this.Load += new System.EventHandler(this.DeactivationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        #region Constructors
        public DeactivationForm(ImagineApplication app) {
            InitializeComponent();
            this.application = app;

            this.activation = new Activation(this.application);
            this.manualDeactivate = new ManualDeactivationForm(app);
            this.manualDeactivate.Icon = this.Icon;
            this.manualDeactivate.proccedWithDeactivateFunction = new ManualDeactivationForm.ProceedWithDeactivate(this.ManualDeactivateTheProgram);

            // The label is filled before any dialog or message box appears, though the form itself
            // is only drawn if it is shown.
            this.labelMessage.Text = String.Format("Deactivating {0}.\nPlease be patient", ImagineApplications.ApplicationTitle(app));

            string serialNumber = this.activation.HiddenSerialNumber();
            // BogusNumber marks a serial that could not be found; the test is plain string
            // equality.
            if (serialNumber.Equals(this.activation.BogusNumber())) {
                //can't find a serial number.
                //present form to do manual deactivation
                this.manualDeactivate.ShowDialog();
            } else {
                //deactivate using the hidden serialnumber
                this.AutoDeactivateTheProgram(serialNumber);
                }
            
        }

        /// <summary>
        /// The created form is neither shown nor kept; all of the work happens inside the
        /// constructor.
        /// </summary>
        public static void DeactivateProgram(ImagineApplication app) {
            DeactivationForm deactivate = new DeactivationForm(app);
        }
        #endregion

        #region DeActivation
        public void ManualDeactivateTheProgram() {
            this.activation.DeactivateApplication(application,true);
            MessageBox.Show(String.Format("Successfull deactivation of: {0}", ImagineApplications.ApplicationTitle(application)));
            Application.Exit();
        }

        public void AutoDeactivateTheProgram(string serialNumber) {
            // Returns straight after requesting exit, so without administrator rights no server
            // contact or dialog follows.
            if (!Activation.CheckForAdministrativePrivledges()) {
                this.activation.ShowInsufficientPermissionsMessage(true);
                Application.Exit();
                return;
            }

            // Offline or a failed server call both set this one flag, which leads to the modal
            // manual dialog below.
            bool attemptManual = false;
            if (!this.activation.CheckForInternetConnectivity()) {
                String message = String.Format("{0} could not establish a connection to Brightfield Media's activation server\nPlease verify internet connectivity or use the manual deactivation option", ImagineApplications.ApplicationTitle(application));
                MessageBox.Show(message);
                attemptManual = true;
            }

            if (!attemptManual) {
                // The hidden serial reaches the activator through this field before
                // DeactivateApplication is called.
                this.activation.suppliedSerialNumber = serialNumber;
                if (this.activation.DeactivateApplication(application)) {
                    MessageBox.Show(String.Format("Successfull deactivation of {0}", serialNumber));
                    Application.Exit();
                } else {
                    MessageBox.Show(String.Format("{0} failed to deactivate in the Brightfield Media activation server.\nPlease try a manual deactivate.", ImagineApplications.ApplicationTitle(application)));
                    attemptManual = true;
                }
            }


            if (attemptManual) {
                this.manualDeactivate.Icon = this.Icon;
                this.manualDeactivate.ShowDialog();
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Exit is requested whenever the form loads, so showing this form ends the application
        /// once its constructor's work is done.
        /// </summary>
        private void DeactivationForm_Load(object sender, EventArgs e) {
            Application.Exit();
        } 
        #endregion
    }
}
