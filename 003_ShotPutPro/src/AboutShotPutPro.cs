/*
 * Shows the title and the version read from Application.ProductVersion. Its two button presses go
 * to delegates that the owner assigns, and a close by the user only hides the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ShotPut_Pro
{
    /// <summary>
    /// The title and version, with deactivation and the update check. It hides rather than closes.
    /// </summary>
    public class AboutShotPutPro : Form
    {
        public delegate void ReportDeactivate();
        public delegate void CheckForUpdates();

        public ReportDeactivate reportDeactivateFunction;
        public CheckForUpdates checkForUpdatesFunction;

        public AboutShotPutPro()
        {
            InitializeComponent();
        }

        #region Designer
        private void InitializeComponent()
        {
            FormBuilder.AddLabel(this, "labelTitle", "ShotPut Pro", 12, 12).Font = new Font(this.Font.FontFamily, 14, FontStyle.Bold);
            FormBuilder.AddLabel(this, "labelVersion", String.Format("Version {0}", Application.ProductVersion), 14, 44);
            FormBuilder.AddButton(this, "buttonDeactivate", "Deactivate", 12, 72, (sender, e) => this.reportDeactivateFunction());
            FormBuilder.AddButton(this, "buttonCheckForUpdates", "Check for Updates", 108, 72, (sender, e) => this.checkForUpdatesFunction());

            this.ClientSize = new Size(284, 107);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AboutShotPutPro";
            this.Text = "About ShotPut Pro";
            FormBuilder.HideOnClose(this, null);
        }
        #endregion
    }
}
