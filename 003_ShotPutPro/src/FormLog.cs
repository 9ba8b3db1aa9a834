/*
 * Shows a read-only copy of a log string passed in by the caller. Save hands off to
 * SaveLogFileFunction, and a close by the user hides the window, so ConfigureAndShowLog can refill
 * and reshow the same instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ShotPut_Pro
{
    /// <summary>
    /// Shows an offload's log, read-only. It hides rather than closes.
    /// </summary>
    public class FormLog : Form
    {
        public delegate void SaveLogFile();

        public SaveLogFile SaveLogFileFunction;

        private RichTextBox richTextBoxLog;

        public FormLog()
        {
            InitializeComponent();
        }

        #region Designer
        private void InitializeComponent()
        {
            this.richTextBoxLog = new RichTextBox { Name = "richTextBoxLog", Location = new Point(12, 12), Size = new Size(560, 300), ReadOnly = true };
            FormBuilder.AddButton(this, "buttonSave", "Save", 482, 320, (sender, e) => this.SaveLogFileFunction());

            this.ClientSize = new Size(584, 355);
            this.Controls.Add(this.richTextBoxLog);
            this.Name = "FormLog";
            this.Text = "Offload Log";
            FormBuilder.HideOnClose(this, null);
        }
        #endregion

        public void ConfigureAndShowLog(string log)
        {
            this.richTextBoxLog.Text = log;
            this.Show();
            this.BringToFront();
        }
    }
}
