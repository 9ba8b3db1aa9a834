using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PriteNor
{
    /// <summary>
    /// A form to activate by phone: the user gives the shown id and enters the activation code.
    /// </summary>
    public partial class ManualActivation : Form
    {
        /// <summary>
        /// The serial number being activated.
        /// </summary>
        public string serialNumber;

        /// <summary>
        /// The registry key the serial number is written under.
        /// </summary>
        public string registryLocation;

        /// <summary>
        /// Called when the form goes away, so the activation dialog shows again.
        /// </summary>
        public MakeActivationOpaque opaqueFunction;

        /// <summary>
        /// Called once the activation code was accepted.
        /// </summary>
        public ManualActivationSucceeded successFunction;

        public delegate void MakeActivationOpaque();

        public delegate void ManualActivationSucceeded(string serialNumber);

        public ManualActivation()
        {
            InitializeComponent();
            textBoxIdNumber.Text = HardwareUtilities.FindMACAddress();
        }

        #region event handling
        private void buttonActivate_Click(object sender, EventArgs e)
        {
            if (!textBoxActivationCode.Text.Trim().Equals(Activation.FindActivationFromMac(textBoxIdNumber.Text)))
            {
                MessageBox.Show("The activation code is not valid for this computer.\nPlease check the code with Brightfield Media.", "Manual Activation");
                return;
            }
            Registry.SetValue(registryLocation, "Serial", serialNumber);
            this.successFunction(serialNumber);
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ManualActivation_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
                this.opaqueFunction();
            }
        }
        #endregion
    }
}
