using System;
using System.Linq;
using System.Windows.Forms;

namespace PriteNor
{
    /// <summary>
    /// A form to manually deactivate an fully uninstalled application.
    /// </summary>
    public partial class ManualDeactivationForm : Form
    {
        private ImagineApplication application;

        /// <summary>
        /// A function to proceed witht he deactivation.
        /// </summary>
        public ProceedWithDeactivate proccedWithDeactivateFunction;

        /// <summary>
        /// Delegate function for proceeding with the deactivation sequence.
        /// </summary>
        public delegate void ProceedWithDeactivate();

        /// <summary>
        /// The designer-supplied <code>ManualDeactivationForm</code> constructor.  Initializes the elements on the form.
        /// </summary>
        public ManualDeactivationForm(ImagineApplication app)
        {
            InitializeComponent();
            // The application is set before ConfigureWindow because Instructions reads it.
            // InitializeComponent runs first because the text boxes must exist.
            this.application = app;
            ConfigureWindow();
        }

        /// <summary>
        /// Configures the form with information based on the mac address on the 
        /// users computer.
        /// </summary>
        public void ConfigureWindow()
        {
            //Get the id number based off of the mac
            string macId = Activation.FindActivationFromMac(HardwareUtilities.FindMACAddress());
            string reversedMac = "";
            //put it backwards
            for (int i = macId.Length - 1; i >= 0; i--)
            {
                reversedMac += macId[i];
            }

            textBoxIdNumber.Text = reversedMac;
            richTextBoxInstructions.Text = Instructions();
        }

        /// <summary>
        /// Builds a message instructing the user on how to manually deactivate.
        /// </summary>
        /// <returns></returns>
        public string Instructions()
        {
            string instr = "";
            string applicationTitle = ImagineApplications.ApplicationTitle(application);
            instr += string.Format("{0} was unable to deactivate on Contoso Media's activation server\n\n", applicationTitle);
            instr += "To full uninstall the application, please call Contoso Media at 1.555.010.0199 and give the representitive the above id number.\n\n";
            instr += "After speaking with Contoso Media, click \"Proceed\" to deactivate the application on the machine.\n\n";
            instr += "Only click \"Proceed\" after speaking with Contoso Media.  Proceeding without fully deactivating will prevent the application's licence from ";
            instr += "being usable on another machine";
            return instr;
        }

        #region event handling
        private void buttonProceed_Click(object sender, EventArgs e)
        {
            // The delegate must be assigned before Proceed is clicked, or this throws.
            this.proccedWithDeactivateFunction();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ManualDeactivationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // User closes are cancelled and the form is hidden, so the same instance and its
                // delegate remain usable. Closes for other reasons still go ahead.
                e.Cancel = true;
                this.Hide();
            }
        }
        #endregion
    }
}
