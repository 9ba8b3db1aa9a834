/*
 * Shows one offload's source, destination, status, byte count, time left and progress, read from
 * an OffloadInstance each time configureInterface is called. The buttons and the user's close only
 * call delegates set by the owner, so the owner decides what Log, Cancel, Save Log and File
 * Details do. The file grid fills only when BindDetailsToFileDetails is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ShotPut_Pro
{
    /// <summary>
    /// The details of the offload chosen in the queue. It hides rather than closes.
    /// </summary>
    public class FormOffloadDetails : Form
    {
        public delegate void ReportClosing();
        public delegate void OpenLog();
        public delegate void ReportCancel();
        public delegate void SaveLogFile();
        public delegate void AskForBindingSource();

        public ReportClosing reportClosingFunction;
        public OpenLog openLogFunction;
        public ReportCancel reportCancelFunction;
        public SaveLogFile SaveLogFileFunction;
        public AskForBindingSource AskForBindingSourceFunction;

        private Label labelSource;
        private Label labelDestination;
        private Label labelStatus;
        private Label labelBytes;
        private Label labelTimeLeft;
        private ProgressBar progressBarOffload;
        private DataGridView dataGridViewFiles;

        public FormOffloadDetails()
        {
            InitializeComponent();
        }

        #region Designer
        private void InitializeComponent()
        {
            FormBuilder.AddLabel(this, "labelSourceTitle", "Source:", 12, 12);
            FormBuilder.AddLabel(this, "labelDestinationTitle", "Destination:", 12, 34);
            FormBuilder.AddLabel(this, "labelStatusTitle", "Status:", 12, 56);
            FormBuilder.AddLabel(this, "labelBytesTitle", "Copied:", 12, 78);
            FormBuilder.AddLabel(this, "labelTimeLeftTitle", "Time left:", 12, 100);
            this.labelSource = FormBuilder.AddLabel(this, "labelSource", "", 90, 12);
            this.labelDestination = FormBuilder.AddLabel(this, "labelDestination", "", 90, 34);
            this.labelStatus = FormBuilder.AddLabel(this, "labelStatus", "", 90, 56);
            this.labelBytes = FormBuilder.AddLabel(this, "labelBytes", "", 90, 78);
            this.labelTimeLeft = FormBuilder.AddLabel(this, "labelTimeLeft", "", 90, 100);
            this.progressBarOffload = new ProgressBar { Name = "progressBarOffload", Location = new Point(12, 124), Size = new Size(576, 20) };
            FormBuilder.AddButton(this, "buttonLog", "Log", 12, 152, (sender, e) => this.openLogFunction());
            FormBuilder.AddButton(this, "buttonCancel", "Cancel", 108, 152, (sender, e) => this.reportCancelFunction());
            FormBuilder.AddButton(this, "buttonSaveLog", "Save Log", 204, 152, (sender, e) => this.SaveLogFileFunction());
            FormBuilder.AddButton(this, "buttonFileDetails", "File Details", 300, 152, (sender, e) => this.AskForBindingSourceFunction());
            this.dataGridViewFiles = new DataGridView
            {
                Name = "dataGridViewFiles",
                Location = new Point(12, 184),
                Size = new Size(576, 200),
                ReadOnly = true,
                AllowUserToAddRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };

            this.ClientSize = new Size(600, 396);
            this.Controls.AddRange(new Control[] { this.progressBarOffload, this.dataGridViewFiles });
            this.Name = "FormOffloadDetails";
            this.Text = "Offload Details";
            FormBuilder.HideOnClose(this, () => this.reportClosingFunction());
        }
        #endregion

        public void configureInterface(OffloadInstance instance)
        {
            // The byte count is read once, so the label and the progress bar agree even while
            // workers keep adding to it.
            long copied = instance.BytesCopied;
            this.labelSource.Text = instance.OffloadSource.FullName;
            this.labelDestination.Text = instance.FullOffloadPath.FullName;
            this.labelStatus.Text = instance.statusDescription();
            this.labelBytes.Text = String.Format("{0} of {1} bytes", copied, instance.SourceByteCount);
            this.labelTimeLeft.Text = instance.findEstimatedTime();
            // This is the percentage of bytes verified, and zero for an empty source: 250 of 1000
            // bytes gives 25.
            this.progressBarOffload.Value = instance.SourceByteCount == 0 ? 0 : (int)(copied * 100 / instance.SourceByteCount);
        }

        /// <summary>
        /// Lists the files of the offload, as they stand now.
        /// </summary>
        public void BindDetailsToFileDetails(List<OffloadFile> files)
        {
            // ToList binds a new list, so changes made to the caller's list after this call do not
            // reach the grid.
            this.dataGridViewFiles.DataSource = files.ToList();
        }
    }
}
