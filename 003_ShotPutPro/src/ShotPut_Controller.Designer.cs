namespace ShotPut_Pro
{
    partial class ShotPut_Controller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShotPut_Controller));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBrowse = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefreshDrives = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton21 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClearQueue = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonProcessQueue = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewOffloadQueue = new System.Windows.Forms.DataGridView();
            this.ColumnDetails = new System.Windows.Forms.DataGridViewButtonColumn();
            this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnEstTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDestination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxDrives = new System.Windows.Forms.GroupBox();
            this.dataGridViewDrives = new System.Windows.Forms.DataGridView();
            this.ColumnImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnDrivePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonProcessQueue = new System.Windows.Forms.Button();
            this.timerAuto = new System.Windows.Forms.Timer(this.components);
            this.labelDemosRemaining = new System.Windows.Forms.Label();
            this.textDemosRemaining = new System.Windows.Forms.Label();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOffloadQueue)).BeginInit();
            this.groupBoxDrives.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDrives)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSettings,
            this.toolStripSeparator3,
            this.toolStripButtonBrowse,
            this.toolStripButtonRefreshDrives,
            this.toolStripButtonAbout,
            this.toolStripButton9,
            this.toolStripButton3,
            this.toolStripButton1,
            this.toolStripButton21,
            this.toolStripButton19,
            this.toolStripButton4,
            this.toolStripButton17,
            this.toolStripButton13,
            this.toolStripButton12,
            this.toolStripButton8,
            this.toolStripButton7,
            this.toolStripButton2,
            this.toolStripButtonClearQueue,
            this.toolStripButtonStop,
            this.toolStripSeparator2,
            this.toolStripButtonProcessQueue});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(677, 58);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSettings
            // 
            this.toolStripButtonSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSettings.Image")));
            this.toolStripButtonSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSettings.Name = "toolStripButtonSettings";
            this.toolStripButtonSettings.Size = new System.Drawing.Size(53, 55);
            this.toolStripButtonSettings.Text = "Settings";
            this.toolStripButtonSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonSettings.Click += new System.EventHandler(this.toolStripButtonSettings_Click);
            // 
            // toolStripButtonBrowse
            // 
            this.toolStripButtonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBrowse.Image")));
            this.toolStripButtonBrowse.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBrowse.Name = "toolStripButtonBrowse";
            this.toolStripButtonBrowse.Size = new System.Drawing.Size(49, 55);
            this.toolStripButtonBrowse.Text = "Browse";
            this.toolStripButtonBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonBrowse.Click += new System.EventHandler(this.toolStripButtonBrowse_Click);
            // 
            // toolStripButtonRefreshDrives
            // 
            this.toolStripButtonRefreshDrives.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonRefreshDrives.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRefreshDrives.Image")));
            this.toolStripButtonRefreshDrives.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRefreshDrives.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefreshDrives.Name = "toolStripButtonRefreshDrives";
            this.toolStripButtonRefreshDrives.Size = new System.Drawing.Size(50, 57);
            this.toolStripButtonRefreshDrives.Text = "Refresh";
            this.toolStripButtonRefreshDrives.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRefreshDrives.Click += new System.EventHandler(this.toolStripButtonRefreshDrives_Click);
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.AutoToolTip = false;
            this.toolStripButton21.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton21.Enabled = false;
            this.toolStripButton21.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton21.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton21.Name = "toolStripButton21";
            this.toolStripButton21.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton21.Text = "                                                                               ";
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.AutoToolTip = false;
            this.toolStripButton19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton19.Enabled = false;
            this.toolStripButton19.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(23, 57);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.AutoToolTip = false;
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton4.Text = "                                                                               ";
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.AutoToolTip = false;
            this.toolStripButton17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton17.Enabled = false;
            this.toolStripButton17.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton17.Text = "                                                                               ";
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.AutoToolTip = false;
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton13.Enabled = false;
            this.toolStripButton13.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton13.Text = "                                                                               ";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.AutoToolTip = false;
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton12.Enabled = false;
            this.toolStripButton12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton12.Text = "                                                                               ";
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.AutoToolTip = false;
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Enabled = false;
            this.toolStripButton8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton8.Text = "                                                                               ";
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.AutoToolTip = false;
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Enabled = false;
            this.toolStripButton7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton7.Text = "                                                                               ";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton2.Text = "                                                                               ";
            // 
            // toolStripButtonClearQueue
            // 
            this.toolStripButtonClearQueue.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClearQueue.Image")));
            this.toolStripButtonClearQueue.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonClearQueue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearQueue.Name = "toolStripButtonClearQueue";
            this.toolStripButtonClearQueue.Size = new System.Drawing.Size(76, 57);
            this.toolStripButtonClearQueue.Text = "Clear Queue";
            this.toolStripButtonClearQueue.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonClearQueue.Click += new System.EventHandler(this.toolStripButtonClearQueue_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonStop.Image")));
            this.toolStripButtonStop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Size = new System.Drawing.Size(64, 57);
            this.toolStripButtonStop.Text = "Cancel All";
            this.toolStripButtonStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 60);
            // 
            // toolStripButtonProcessQueue
            // 
            this.toolStripButtonProcessQueue.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonProcessQueue.Image")));
            this.toolStripButtonProcessQueue.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonProcessQueue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonProcessQueue.Name = "toolStripButtonProcessQueue";
            this.toolStripButtonProcessQueue.Size = new System.Drawing.Size(41, 55);
            this.toolStripButtonProcessQueue.Text = "Begin";
            this.toolStripButtonProcessQueue.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonProcessQueue.Click += new System.EventHandler(this.toolStripButtonProcessQueue_Click);
            // 
            // dataGridViewOffloadQueue
            // 
            this.dataGridViewOffloadQueue.AllowDrop = true;
            this.dataGridViewOffloadQueue.AllowUserToAddRows = false;
            this.dataGridViewOffloadQueue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewOffloadQueue.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewOffloadQueue.BackgroundColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataGridViewOffloadQueue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewOffloadQueue.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOffloadQueue.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDetails,
            this.columnStatus,
            this.columnEstTime,
            this.columnDestination,
            this.columnSource});
            this.dataGridViewOffloadQueue.Location = new System.Drawing.Point(12, 75);
            this.dataGridViewOffloadQueue.Name = "dataGridViewOffloadQueue";
            this.dataGridViewOffloadQueue.ReadOnly = true;
            this.dataGridViewOffloadQueue.Size = new System.Drawing.Size(709, 150);
            this.dataGridViewOffloadQueue.TabIndex = 1;
            this.dataGridViewOffloadQueue.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridViewOffloadQueue_DragEnter);
            this.dataGridViewOffloadQueue.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridViewOffloadQueue_DragDrop);
            this.dataGridViewOffloadQueue.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewOffloadQueue_CellContentClick);
            // 
            // ColumnDetails
            // 
            this.ColumnDetails.HeaderText = "";
            this.ColumnDetails.Name = "ColumnDetails";
            this.ColumnDetails.ReadOnly = true;
            this.ColumnDetails.Visible = false;
            // 
            // columnStatus
            // 
            this.columnStatus.HeaderText = "Status";
            this.columnStatus.Name = "columnStatus";
            this.columnStatus.ReadOnly = true;
            // 
            // columnEstTime
            // 
            this.columnEstTime.HeaderText = "Est. Time";
            this.columnEstTime.Name = "columnEstTime";
            this.columnEstTime.ReadOnly = true;
            // 
            // columnDestination
            // 
            this.columnDestination.HeaderText = "Offload Destination";
            this.columnDestination.Name = "columnDestination";
            this.columnDestination.ReadOnly = true;
            // 
            // columnSource
            // 
            this.columnSource.HeaderText = "Offload Source";
            this.columnSource.Name = "columnSource";
            this.columnSource.ReadOnly = true;
            // 
            // groupBoxDrives
            // 
            this.groupBoxDrives.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxDrives.Controls.Add(this.dataGridViewDrives);
            this.groupBoxDrives.Location = new System.Drawing.Point(12, 231);
            this.groupBoxDrives.Name = "groupBoxDrives";
            this.groupBoxDrives.Size = new System.Drawing.Size(196, 109);
            this.groupBoxDrives.TabIndex = 2;
            this.groupBoxDrives.TabStop = false;
            this.groupBoxDrives.Text = "Drives";
            // 
            // dataGridViewDrives
            // 
            this.dataGridViewDrives.AllowDrop = true;
            this.dataGridViewDrives.AllowUserToAddRows = false;
            this.dataGridViewDrives.AllowUserToDeleteRows = false;
            this.dataGridViewDrives.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewDrives.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewDrives.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewDrives.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDrives.ColumnHeadersVisible = false;
            this.dataGridViewDrives.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnImage,
            this.ColumnDrivePath});
            this.dataGridViewDrives.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewDrives.Name = "dataGridViewDrives";
            this.dataGridViewDrives.RowHeadersVisible = false;
            this.dataGridViewDrives.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewDrives.Size = new System.Drawing.Size(183, 79);
            this.dataGridViewDrives.TabIndex = 4;
            this.dataGridViewDrives.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewDrives_MouseDown);
            this.dataGridViewDrives.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDrives_CellDoubleClick);
            this.dataGridViewDrives.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewDrives_CellPainting);
            this.dataGridViewDrives.DragLeave += new System.EventHandler(this.dataGridViewDrives_DragLeave);
            this.dataGridViewDrives.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDrives_CellContentClick);
            // 
            // ColumnImage
            // 
            this.ColumnImage.HeaderText = "";
            this.ColumnImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.ColumnImage.Name = "ColumnImage";
            this.ColumnImage.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnImage.Width = 30;
            // 
            // ColumnDrivePath
            // 
            this.ColumnDrivePath.HeaderText = "";
            this.ColumnDrivePath.Name = "ColumnDrivePath";
            this.ColumnDrivePath.Width = 150;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(664, 316);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Begin";
            // 
            // buttonProcessQueue
            // 
            this.buttonProcessQueue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonProcessQueue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonProcessQueue.BackgroundImage")));
            this.buttonProcessQueue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonProcessQueue.Location = new System.Drawing.Point(641, 231);
            this.buttonProcessQueue.Name = "buttonProcessQueue";
            this.buttonProcessQueue.Size = new System.Drawing.Size(80, 80);
            this.buttonProcessQueue.TabIndex = 7;
            this.buttonProcessQueue.UseVisualStyleBackColor = true;
            this.buttonProcessQueue.Click += new System.EventHandler(this.buttonProcessQueue_Click);
            // 
            // timerAuto
            // 
            this.timerAuto.Interval = 1000;
            this.timerAuto.Tick += new System.EventHandler(this.timerAuto_Tick);
            // 
            // labelDemosRemaining
            // 
            this.labelDemosRemaining.AutoSize = true;
            this.labelDemosRemaining.Location = new System.Drawing.Point(214, 240);
            this.labelDemosRemaining.Name = "labelDemosRemaining";
            this.labelDemosRemaining.Size = new System.Drawing.Size(93, 13);
            this.labelDemosRemaining.TabIndex = 8;
            this.labelDemosRemaining.Text = "Demos Remaining";
            // 
            // textDemosRemaining
            // 
            this.textDemosRemaining.AutoSize = true;
            this.textDemosRemaining.Location = new System.Drawing.Point(313, 240);
            this.textDemosRemaining.Name = "textDemosRemaining";
            this.textDemosRemaining.Size = new System.Drawing.Size(13, 13);
            this.textDemosRemaining.TabIndex = 9;
            this.textDemosRemaining.Text = "0";
            // 
            // toolStripButtonAbout
            // 
            this.toolStripButtonAbout.AutoToolTip = false;
            this.toolStripButtonAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAbout.Image")));
            this.toolStripButtonAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Size = new System.Drawing.Size(44, 57);
            this.toolStripButtonAbout.Text = "About";
            this.toolStripButtonAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 60);
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.AutoToolTip = false;
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Enabled = false;
            this.toolStripButton9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton9.Text = "                                                                               ";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton1.Text = "                                                                               ";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 57);
            this.toolStripButton3.Text = "                                                                               ";
            // 
            // ShotPut_Controller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 347);
            this.Controls.Add(this.textDemosRemaining);
            this.Controls.Add(this.labelDemosRemaining);
            this.Controls.Add(this.buttonProcessQueue);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewOffloadQueue);
            this.Controls.Add(this.groupBoxDrives);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(745, 385);
            this.Name = "ShotPut_Controller";
            this.Text = "ShotPut Pro";
            this.Load += new System.EventHandler(this.ShotPut_Controller_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShotPut_Controller_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOffloadQueue)).EndInit();
            this.groupBoxDrives.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDrives)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DataGridView dataGridViewOffloadQueue;
        private System.Windows.Forms.GroupBox groupBoxDrives;
        private System.Windows.Forms.ToolStripButton toolStripButtonSettings;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrowse;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefreshDrives;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearQueue;
        private System.Windows.Forms.ToolStripButton toolStripButtonProcessQueue;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnEstTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDestination;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSource;
        private System.Windows.Forms.DataGridView dataGridViewDrives;
        private System.Windows.Forms.DataGridViewImageColumn ColumnImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDrivePath;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonProcessQueue;
        private System.Windows.Forms.Timer timerAuto;
        private System.Windows.Forms.ToolStripButton toolStripButtonStop;
        private System.Windows.Forms.Label labelDemosRemaining;
        private System.Windows.Forms.Label textDemosRemaining;
        private System.Windows.Forms.ToolStripButton toolStripButtonAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
