/*
 * Keeps a queue of offloads, each copying one source folder to one destination folder, and shows
 * it in a grid next to a list of attached drives. Folders come in by browsing, by drag and drop,
 * by double-clicking a drive row, or by the one-second auto timer when a new drive appears.
 * AddDirectoryToQueue creates one instance per selected destination and hooks its callbacks.
 * processInstancesInGroup configures the ready instances, gives them worker threads and starts
 * them. Progress callbacks move back to the form thread through Invoke. listOffloadInstances is
 * the shared state: it is locked wherever its contents are read. viewedIndex links one queue row
 * to the details window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using PriteNor;

namespace ShotPut_Pro
{
    public partial class ShotPut_Controller : Form
    {
        /// <summary>
        /// Ceiling on counted worker threads, taken from the logical processor count when the class
        /// loads; processInstancesInGroup fills up to this number.
        /// </summary>
        private static readonly int allowedThreads = Environment.ProcessorCount;
        /// <summary>
        /// Count of drives in the last snapshot taken by getLoadedDrives.
        /// </summary>
        private int numberOfDrivesLoaded = 0;
        /// <summary>
        /// Running count of worker threads handed out by processInstancesInGroup; nothing in this
        /// class lowers it.
        /// </summary>
        private int activeThreads = 0;
        /// <summary>
        /// Count of instances started while activeThreads was already at allowedThreads; while
        /// non-zero, processInstancesInGroup adds no extra threads.
        /// </summary>
        private int overflowPool = 0;
        /// <summary>
        /// Set from the constructor argument; when true, ShotPut_Controller_Load skips the
        /// activation checks.
        /// </summary>
        private bool byPassActivation = false;

        /// <summary>
        /// Settings window that supplies destinations, naming convention, post-offload actions and
        /// the auto-mode switch.
        /// </summary>
        private ShotPut_Pro_Settings settingsWindow = new ShotPut_Pro_Settings();
        /// <summary>
        /// Details window for the instance at viewedIndex; its callbacks are wired in
        /// ConfigureWindows.
        /// </summary>
        private FormOffloadDetails offloadWindow = new FormOffloadDetails();
        private AboutShotPutPro aboutWindow = new AboutShotPutPro();
        private ActivationForm activateWindow = new ActivationForm(ImagineApplication.SHOTPUT_PRO);
        private DemoDatabaseInterface demoInterface = new DemoDatabaseInterface(ImagineApplication.SHOTPUT_PRO);

        /// <summary>
        /// Shared queue; row N of the offload grid shows element N, and every index held in
        /// viewedIndex or taken from a grid row refers to this list.
        /// </summary>
        private List<OffloadInstance> listOffloadInstances = new List<OffloadInstance>();
        /// <summary>
        /// Drive strings from the last RefreshDriveList; replaced as a whole list, not edited in
        /// place.
        /// </summary>
        private List<string> mountedDrives = new List<string>();
        /// <summary>
        /// Drive snapshot that timerAuto_Tick compares against to spot newly attached drives.
        /// </summary>
        private List<DriveInfo> drivesAlreadyLoaded = new List<DriveInfo>();

        /// <summary>
        /// Index in listOffloadInstances of the instance shown in the details window, or -1 when
        /// none is shown.
        /// </summary>
        private int viewedIndex = -1;
        private FormLog logWindow = new FormLog();

        /// <summary>
        /// launchedFromTEP is stored as byPassActivation before ConfigureController runs; the
        /// activation check that uses it runs later, in the Load handler.
        /// </summary>
        public ShotPut_Controller(bool launchedFromTEP)
        {
            InitializeComponent();

            this.byPassActivation = launchedFromTEP;

            ConfigureController();
        }

        /// <summary>
        /// Fills the drive list and wires the child windows. The demo-count labels end up hidden
        /// whether or not the stored Activated flag is set.
        /// </summary>
        public void ConfigureController()
        {
            RefreshDriveList();

            this.ConfigureWindows();

            if (Properties.Settings.Default.Activated)
            {
                this.labelDemosRemaining.Visible = false;
                this.textDemosRemaining.Visible = false;
            }
            else
            {
                this.labelDemosRemaining.Visible = false;
                this.textDemosRemaining.Visible = false;
            }
        }

        /// <summary>
        /// Connects each child window's delegate fields to methods on this form, so closing,
        /// cancelling, log actions and mode changes in those windows act on the shared queue and
        /// viewedIndex.
        /// </summary>
        public void ConfigureWindows()
        {
            this.offloadWindow.reportClosingFunction = new FormOffloadDetails.ReportClosing(this.OffloadWindowWasClosed);
            this.offloadWindow.openLogFunction = new FormOffloadDetails.OpenLog(this.OpenOffloadLog);
            this.offloadWindow.reportCancelFunction = new FormOffloadDetails.ReportCancel(this.cancelViewedInstance);
            this.offloadWindow.SaveLogFileFunction = new FormOffloadDetails.SaveLogFile(this.SaveLogForViewedInstance);
            this.offloadWindow.AskForBindingSourceFunction = new FormOffloadDetails.AskForBindingSource(this.ThreadSafeDetailsBind);

            this.settingsWindow.modeChangedFunction = new ShotPut_Pro_Settings.ModeChanged(this.setMode);

            // The icon file is read by relative path, so it is looked up in the current working
            // directory.
            this.activateWindow.Icon = new Icon("ShotPutPro.ico");

            this.aboutWindow.reportDeactivateFunction = new AboutShotPutPro.ReportDeactivate(this.DeactivateShotPut);
            this.aboutWindow.checkForUpdatesFunction = new AboutShotPutPro.CheckForUpdates(this.CheckShotPutForUpdates);

            this.logWindow.SaveLogFileFunction = new FormLog.SaveLogFile(this.SaveLogForViewedInstance);
        }

        /// <summary>
        /// Stores activation details in the application settings and persists them at once;
        /// SaveUserSettings calls this when activation succeeded.
        /// </summary>
        private void SetProgramDefaultProperties(string serialNumber, string macAddress)
        {
            Properties.Settings.Default.Activated = true;
            Properties.Settings.Default.testing = true;
            Properties.Settings.Default.MacAddress = macAddress;
            Properties.Settings.Default.SerialNumber = serialNumber;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Resets the same four settings that SetProgramDefaultProperties writes and saves them, so
        /// the next start sees the program as not activated.
        /// </summary>
        private void EmptyProgramDefaultProperties()
        {
            Properties.Settings.Default.SerialNumber = "";
            Properties.Settings.Default.Activated = false;
            Properties.Settings.Default.testing = false;
            Properties.Settings.Default.MacAddress = "";
            Properties.Settings.Default.Save();
        }

        public void configureToolBar()
        {
            
        }
        /// <summary>
        /// Called by the details window when it closes, so later progress updates stop refreshing
        /// it.
        /// </summary>
        public void OffloadWindowWasClosed()
        {
            this.viewedIndex = -1;
        }
        
        /// <summary>
        /// Opens the log window for the viewed instance. The list lock is held only to fetch the
        /// instance, and the instance lock is held while its log is passed to the window.
        /// </summary>
        public void OpenOffloadLog()
        {
            int instanceIndex = this.viewedIndex;

            if (instanceIndex < 0)
            {
                return;
            }

            OffloadInstance instance = new OffloadInstance();

            lock (this.listOffloadInstances)
            {
                instance = this.listOffloadInstances[instanceIndex];
            }

            lock (instance)
            {
                this.logWindow.ConfigureAndShowLog(instance.Log);
            }
        }
        /// <summary>
        /// Rebuilds the drive grid from scratch: removable drives first, then other ready drives.
        /// index follows the row just added, so row N always matches the N-th drive listed.
        /// </summary>
        public void RefreshDriveList()
        {
            this.dataGridViewDrives.Rows.Clear();

            int index = 0;
            List<string> lastMountedDrives = new List<string>();

            foreach (DriveInfo info in this.removableDrives())
            {
                // Add a new row to the bottom
                this.dataGridViewDrives.Rows.Add(1);

                this.ConfigureDriveRow(this.dataGridViewDrives.Rows[index], info);

                lastMountedDrives.Add(info.ToString());

                index++;
            }

            foreach (DriveInfo info in this.NonRemovableDrives())
            {
                // Add a new row to the bottom
                this.dataGridViewDrives.Rows.Add(1);

                this.ConfigureDriveRow(this.dataGridViewDrives.Rows[index], info);

                lastMountedDrives.Add(info.ToString());

                index++;
            }

            // The lock is taken on the old list object, and then the field is pointed at the newly
            // built list.
            lock (this.mountedDrives)
            {
                this.mountedDrives = lastMountedDrives;
            }

            this.dataGridViewDrives.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Column 0 gets a drive-type icon and column 1 gets the name, seven spaces, then the
        /// volume label, e.g. "E:\       CARD01". The drag and double-click handlers cut this text
        /// at the first space to recover "E:\". Any exception, such as a missing icon file, is
        /// swallowed and can leave the row partly filled.
        /// </summary>
        public void ConfigureDriveRow(DataGridViewRow row, DriveInfo drive)
        {
            try
            {
                int index = 0;

                Image icon = null;

                if (drive.DriveType.Equals(DriveType.Removable))
                {
                    // Icon files are loaded by relative path from the working directory each time
                    // a row is configured.
                    icon = Image.FromFile("win_icon1.tif");
                }
                else
                {
                    icon = Image.FromFile("win_icon2.tif");
                }

                row.Cells[index++].Value = icon;
                row.Cells[index++].Value = String.Format("{0}       {1}", drive.Name, drive.VolumeLabel);
            }
            catch
            {
                ;
            }

        }

        private void dummyClick(object sender, EventArgs e)
        {
            MessageBox.Show("Dummy");
        }

        /// <summary>
        /// Only drives that report IsReady are returned, so a card reader with no card in it is
        /// left out.
        /// </summary>
        public List<DriveInfo> removableDrives()
        {
            List<DriveInfo> drives = new List<DriveInfo>();

            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                if (info.IsReady && info.DriveType.Equals(DriveType.Removable))
                {
                    drives.Add(info);
                }
            }

            return drives;
        }

        /// <summary>
        /// Ready, non-removable drives, leaving out the root "C:\" and any volume labelled "Local
        /// Disk" in any letter case, so the system disk does not appear as an offload source.
        /// </summary>
        public List<DriveInfo> NonRemovableDrives()
        {
            List<DriveInfo> drives = new List<DriveInfo>();

            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                if (info.IsReady 
                    && !info.DriveType.Equals(DriveType.Removable) 
                    && !info.Name.Equals(@"C:\")
                    && !info.VolumeLabel.Equals("Local Disk", StringComparison.CurrentCultureIgnoreCase))
                {
                    drives.Add(info);
                }
            }

            return drives;
        }
        private void LoadUserSettings()
        {
            this.settingsWindow.loadSettings();
        }

        /// <summary>
        /// Runs when the form closes. Saves settings-window values, then records or clears
        /// activation data depending on the activation window's flags, then saves the user
        /// settings.
        /// </summary>
        private void SaveUserSettings()
        {
            this.settingsWindow.saveSettings();
            if (activateWindow.ActivationSucceeded)
            {
                SetProgramDefaultProperties(activateWindow.SerialNumber,HardwareUtilities.FindMACAddress());
            }
            else if (this.activateWindow.ActivationExpired)
            {
                EmptyProgramDefaultProperties();
            }

            UserSettings.Default.Save();
        }

        private bool canPathBeOffloaded(string path)
        {
            return true;
        }
        /// <summary>
        /// Queues one OffloadInstance per selected destination. A destination is skipped with a
        /// message when it equals the source (exact, case-sensitive) or lies under it
        /// (case-insensitive prefix). Example: source "E:\" with destinations "E:\Copy" and
        /// "F:\Copy" queues only the F: offload. The grid is rebuilt once at the end.
        /// </summary>
        public void AddDirectoryToQueue(string path)
        {

            if (!Directory.Exists(path))
            {
                MessageBox.Show(String.Format("Path {0} does not exist", path));
                return;
            }

            // An empty destination list stops the method before anything is queued.
            List<string> offloadPaths = this.settingsWindow.selectedOffloadPaths();

            if (offloadPaths.Count < 1)
            {
                MessageBox.Show("No offload destinations have be selected.\nPlease open the \"Settings\" menu and choose at least one offload destination");
                return;
            }

            foreach (string destinationPath in offloadPaths)
            {
                if (path.Equals(destinationPath))
                {
                    MessageBox.Show(String.Format("Path {0} cannot be offloaded because it is listed as a destination", path));
                    continue;
                }

                if (destinationPath.StartsWith(path, StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageBox.Show(String.Format("Path {0} cannot be offloaded because it is listed as the root of destination {1}", path,destinationPath));
                    continue;
                }

                OffloadInstance nextInstance = new OffloadInstance(path, destinationPath);
                // resolve directory name
                nextInstance.ProbeFilePath = FileUtilities.CreateUniqueFilePathForPath(nextInstance.ProbeFilePath);

                // These callbacks let the instance report verification, report progress and ask
                // about free space; each one points back into this form.
                nextInstance.reportVerificationFunction = new OffloadInstance.ReportVerificationComplete(this.InstanceWasVerified);
                nextInstance.updateProgressFunction = new OffloadInstance.UpdateOffloadProgress(this.invokeOffloadConfiguration);
                nextInstance.sufficientSpaceFunction = new OffloadInstance.SufficientOffloadSpace(this.InstanceCanBeOffloaded);
                lock (this.listOffloadInstances)
                {
                    this.listOffloadInstances.Add(nextInstance);
                }
            }

            this.PopulateOffloadQueue();
        }

        /// <summary>
        /// Checks free space on the destination's root drive, first for this instance alone and
        /// then after space is reserved for every other unfinished instance on the same drive.
        /// Example: 100 GB free, this instance needs 30 GB, another pending instance on that drive
        /// needs 80 GB; 100 - 80 = 20 &lt; 30, so the result is false. Any exception during the
        /// scan also returns false.
        /// </summary>
        public bool InstanceCanBeOffloaded(OffloadInstance instance)
        {
            DriveInfo destination = new DriveInfo(instance.OffloadDirectory.Root.Name);
            long availableSpace = destination.AvailableFreeSpace;

            if (instance.SourceByteCount > availableSpace)
            {
                return false;
            }

            lock (this.listOffloadInstances)
            {
                try
                {
                    foreach (OffloadInstance reservedInstance in this.listOffloadInstances)
                    {
                        if (reservedInstance.Equals(instance) || reservedInstance.processingTaskIsOver())
                        {
                            continue;
                        }

                        DriveInfo reserveddrive = new DriveInfo(reservedInstance.OffloadDirectory.Root.Name);

                        if (reserveddrive.Name.Equals(destination.Name))
                        {
                            availableSpace -= reservedInstance.SourceByteCount;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }

            if (instance.SourceByteCount > availableSpace)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Works from raw paths rather than an instance: it adds up the size of every file under
        /// source, recursively, and compares it with free space on the destination root. It then
        /// subtracts the size of every queued instance on that drive, finished ones included. Any
        /// exception, such as an unreadable folder, returns false.
        /// </summary>
        public bool PathCanBeOffloaded(string source, string destination)
        {
            try
            {
                DirectoryInfo sourcePath = new DirectoryInfo(source);
                DirectoryInfo destinationPath = new DirectoryInfo(destination);

                DriveInfo destinationDrive = new DriveInfo(destinationPath.Root.Name);

                long availableSpace = destinationDrive.AvailableFreeSpace;

                long neededSpace = 0;

                foreach (FileInfo info in sourcePath.GetFiles("*.*", SearchOption.AllDirectories))
                {
                    neededSpace += info.Length;
                }

                if (neededSpace > availableSpace)
                {
                    return false;
                }

                lock (this.listOffloadInstances)
                {
                    foreach (OffloadInstance instance in this.listOffloadInstances)
                    {
                        if (instance.OffloadDirectory.Root.Name.Equals(destinationDrive.Name))
                        {
                            availableSpace -= instance.SourceByteCount;
                        }
                    }

                    if (neededSpace > availableSpace)
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Verification callback: rebuilds the grid and the details window, and while auto mode is
        /// on, starts every ready instance at once.
        /// </summary>
        public void InstanceWasVerified(OffloadInstance instance)
        {
            this.PopulateOffloadQueue();
            this.configureOffloadWindow(instance);

            if (this.timerAuto.Enabled)
            {
                this.processAllItemsInQueue();
            }
        }

        

        /// <summary>
        /// Clears the grid, adds one row per queued instance under the list lock, then calls
        /// RedrawOffloadQueue to fill the rows again and adjust the columns. Errors while filling
        /// are swallowed, so the grid can be left with fewer rows than the queue.
        /// </summary>
        public void PopulateOffloadQueue()
        {
            this.dataGridViewOffloadQueue.Rows.Clear();

            lock (this.listOffloadInstances)
            {
                try
                {
                    for (int index = 0; index < this.listOffloadInstances.Count; index++)
                    {
                        if (this.dataGridViewOffloadQueue.Rows.Count <= index)
                        {
                            this.dataGridViewOffloadQueue.Rows.Add(1);
                        }

                        DataGridViewRow row = this.dataGridViewOffloadQueue.Rows[index];

                        OffloadInstance instance = this.listOffloadInstances[index];

                        this.CreateOffloadQueueRow(instance, row);
                    }
                }
                catch
                {
                    ;
                }
            }

            this.RedrawOffloadQueue();
        }

        /// <summary>
        /// Refreshes cell values in existing rows only, stopping at whichever runs out first, rows
        /// or instances. The Details button column is shown only while the queue is not empty.
        /// </summary>
        public void RedrawOffloadQueue()
        {
            int rowsAdded = 0;

            lock (this.listOffloadInstances)
            {
                for (int index = 0; index < this.dataGridViewOffloadQueue.Rows.Count; index++)
                {
                    if (index >= this.listOffloadInstances.Count)
                    {
                        break;
                    }

                    DataGridViewRow row = this.dataGridViewOffloadQueue.Rows[index];

                    OffloadInstance instance = this.listOffloadInstances[index];

                    this.CreateOffloadQueueRow(instance, row);
                }
            }

            if (this.listOffloadInstances.Count > 0)
            {
                this.dataGridViewOffloadQueue.Columns[0].Visible = true;
            }
            else
            {
                this.dataGridViewOffloadQueue.Columns[0].Visible = false;
            }

            this.dataGridViewOffloadQueue.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewOffloadQueue.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Removes instances that have not started or have finished. The lock is held while the
        /// viewed instance is tracked to its new position.
        /// </summary>
        public void ClearOffloadQueue()
        {
            // Finds instances that can be removed
            List<int> indexCandidates = this.InstanceIndexCandidatesForRemoval();

            // Clears rows
            this.dataGridViewOffloadQueue.Rows.Clear();

            lock (this.listOffloadInstances)
            {
                // The offload shown in the details window, followed to its new row
                OffloadInstance viewedInstance = this.viewedIndex < 0 ? null : this.listOffloadInstances[this.viewedIndex];

                try
                {
                    // Removal goes from the highest index down so earlier removals do not shift
                    // later ones. Candidates [1, 3] remove 3, then 1; going upward would remove 1
                    // and then the item that used to be at 4.
                    for (int index = indexCandidates.Count - 1; index >= 0; index--)
                    {
                        this.listOffloadInstances.RemoveAt(indexCandidates[index]);
                    }
                }
                catch
                {
                    ;
                }

                // When the viewed instance was removed, IndexOf returns -1, which both clears
                // viewedIndex and closes the details window.
                if (viewedInstance != null)
                {
                    this.viewedIndex = this.listOffloadInstances.IndexOf(viewedInstance);

                    if (this.viewedIndex < 0)
                    {
                        this.offloadWindow.Close();
                    }
                }
            }

            this.PopulateOffloadQueue();
        }

        /// <summary>
        /// Returns ascending indexes of instances that have not begun processing or are over.
        /// Running instances are kept.
        /// </summary>
        public List<int> InstanceIndexCandidatesForRemoval()
        {
            List<int> indexCandidates = new List<int>();

            lock (this.listOffloadInstances)
            {
                try
                {
                    int index = 0;

                    foreach (OffloadInstance instance in this.listOffloadInstances)
                    {
                        if (!instance.processingTaskHasBegun() || instance.processingTaskIsOver())
                        {
                            indexCandidates.Add(index);
                        }

                        index++;
                    }
                }
                catch
                {
                    ;
                }
            }

            return indexCandidates;
        }

        /// <summary>
        /// Cell order follows the designer's column order: Details button, status, estimated time,
        /// destination, source. An exception part-way through leaves the remaining cells unchanged.
        /// </summary>
        public DataGridViewRow CreateOffloadQueueRow(OffloadInstance instance, DataGridViewRow row)
        {
            int index = 0;

            try
            {
                row.Cells[index++].Value = "Details";
                row.Cells[index++].Value = instance.statusDescription();
                row.Cells[index++].Value = instance.findEstimatedTime();
                row.Cells[index++].Value = instance.OffloadDirectory.ToString();
                row.Cells[index++].Value = instance.OffloadSource.ToString();
            }
            catch
            {
            }

            return row;
        }

        private void BrowseForDirectoryToAdd()
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();

            browse.Description = "Select directory to offload";

            if (browse.ShowDialog() == DialogResult.OK)
            {
                this.AddDirectoryToQueue(browse.SelectedPath);
            }
        }

        /// <summary>
        /// Progress callback from an instance. Post-offload work runs under the instance lock when
        /// processing is over. The grid rebuild and the details refresh go through Invoke so they
        /// run on the thread that owns the form.
        /// </summary>
        public void invokeOffloadConfiguration(OffloadInstance instance)
        {
            bool redrawQueue = true;
            bool postProcessInstance = false;

            lock (instance)
            {
                if (instance.processingTaskIsOver())
                {
                    redrawQueue = true;
                    postProcessInstance = true;

                    this.RunPostOffloadActivitiesForInstance(instance);
                }
            }

            if (postProcessInstance)
            {
                this.Invoke(new InvokeGuiDelegate(this.PopulateOffloadQueue));
            }

            if (redrawQueue)
            {
                this.Invoke(new InvokeGuiDelegate(this.updateTheViewedInstance));
            }
        }

        /// <summary>
        /// Shows the viewed instance in the details window and brings it to the front.
        /// Configuration happens under the instance lock. Errors from Show, such as a disposed
        /// window, are swallowed.
        /// </summary>
        public void updateTheViewedInstance()
        {
            int instanceIndex = this.viewedIndex;

            if (instanceIndex < 0)
            {
                return;
            }

            OffloadInstance instance = new OffloadInstance();

            lock (this.listOffloadInstances)
            {
                instance = this.listOffloadInstances[instanceIndex];
            }

            lock (instance)
            {
                this.offloadWindow.configureInterface(instance);
            }

            lock (this.offloadWindow)
            {
                try
                {
                    this.offloadWindow.Show();
                    this.offloadWindow.BringToFront();
                }
                catch
                {
                    ;
                }
            }
        }

        /// <summary>
        /// When an offload ends, checks whether any other unfinished instance has this source path
        /// inside its own source or target path. Only if none does, and the source is exactly a
        /// removable drive root such as "E:\", are the reformat and rename settings applied. The
        /// sound and the automatic log save do not depend on that check.
        /// </summary>
        public void RunPostOffloadActivitiesForInstance(OffloadInstance instance)
        {
            bool otherOffloadsPresent = true;
            string instanceSourceName = instance.OffloadSource.FullName;

            foreach (OffloadInstance remainingInstances in this.listOffloadInstances)
            {
                lock (remainingInstances)
                {
                    if (remainingInstances.Equals(instance) || remainingInstances.processingTaskIsOver())
                    {
                        continue;
                    }

                    // Contains is a plain substring test: with source "E:\", any unfinished
                    // instance whose path includes "E:\" blocks the reformat and rename.
                    if (remainingInstances.OffloadSource.FullName.Contains(instanceSourceName))
                    {
                        otherOffloadsPresent = false;
                    }

                    if (remainingInstances.FullOffloadPath.FullName.Contains(instanceSourceName))
                    {
                        otherOffloadsPresent = false;
                    }
                }

                if (!otherOffloadsPresent)
                {
                    break;
                }
            }

            if (otherOffloadsPresent)
            {
                bool isRemovableDrive = false;

                DriveInfo removableDrive = null;

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    // Only a source that is a whole drive root matches; a subfolder such as
                    // "E:\DCIM" never reaches the reformat or rename steps.
                    if (drive.Name.Equals(instanceSourceName, StringComparison.CurrentCultureIgnoreCase) && drive.DriveType.Equals(DriveType.Removable))
                    {
                        removableDrive = drive;
                        isRemovableDrive = true;
                        break;
                    }
                }

                if (isRemovableDrive)
                {
                    if (this.settingsWindow.ReformatCard)
                    {
                        bool reformat = true;

                        // When warnings are on, Cancel in the dialog skips only the reformat; the
                        // rename below still runs.
                        if (this.settingsWindow.WarnBeforeReformat)
                        {
                            string message = String.Format("You are about to reformat the {0} drive\nClick OK to proceed", removableDrive.Name);
                            DialogResult result = MessageBox.Show(message, "Reformat Drive", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                            if (result == DialogResult.Cancel)
                            {
                                reformat = false;
                            }
                        }

                        if (reformat)
                        {
                            this.ReformatDrive(removableDrive);
                        }
                    }

                    if (this.settingsWindow.RenameCard)
                    {
                        this.RenameDrive(removableDrive, this.settingsWindow.RenameCardTitle);
                    }
                }
            }

            if (this.settingsWindow.PlaySound)
            {
                System.Media.SystemSounds.Exclamation.Play();
            }

            if (this.settingsWindow.AutoSaveLogAfterOffload)
            {
                this.SaveLogForInstance(instance, this.LogDirectoryForInstance(instance));
            }

        }

        /// <summary>
        /// Saves the log of the instance at viewedIndex to the folder chosen by
        /// LogDirectoryForInstance; does nothing when no instance is viewed.
        /// </summary>
        public void SaveLogForViewedInstance()
        {
            int instanceIndex = this.viewedIndex;

            if (instanceIndex < 0)
            {
                return;
            }

            OffloadInstance instance = new OffloadInstance();

            lock (this.listOffloadInstances)
            {
                instance = this.listOffloadInstances[instanceIndex];
            }

            this.SaveLogForInstance(instance, this.LogDirectoryForInstance(instance));
        }

        /// <summary>
        /// Builds "&lt;dir&gt;\&lt;target folder name&gt;_Offload_Log.rtf". Example: dir
        /// "F:\Backup\Card01" with target name "Card01" gives
        /// "F:\Backup\Card01\Card01_Offload_Log.rtf". The write runs under the instance lock.
        /// </summary>
        public void SaveLogForInstance(OffloadInstance instance, string saveDirectory)
        {
            string savePath = String.Format(@"{0}\{1}_Offload_Log.rtf", saveDirectory, instance.FullOffloadPath.Name);

            lock (instance)
            {
                instance.SaveLogFileToPath(savePath);
            }
        }

        /// <summary>
        /// Defaults to the instance's own target folder. The common folder from settings is used
        /// only when that option is on and the folder exists.
        /// </summary>
        public string LogDirectoryForInstance(OffloadInstance instance)
        {
            string savePath = instance.FullOffloadPath.FullName;

            // if false then files are saved according to convention with log in the same directory
            if (this.settingsWindow.SaveLogToCommonFolder)
            {
                savePath = this.settingsWindow.CommonFolderPath;

                if (!Directory.Exists(savePath))
                {
                    savePath = instance.FullOffloadPath.FullName;
                }
            }

            return savePath;
        }

        /// <summary>
        /// Setting VolumeLabel writes the label to the volume. Any failure is reported with the
        /// read-only message and gives false.
        /// </summary>
        public bool RenameDrive(DriveInfo drive, string newName)
        {
            try
            {
                drive.VolumeLabel = newName;
            }
            catch
            {
                MessageBox.Show("Could not rename the drive.  Drive is marked as read-only");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Three gates run in order: a protected drive, an unknown volume type and a failed
        /// reformat each show a message. Only the last one comes after an attempt to reformat.
        /// </summary>
        public void ReformatDrive(DriveInfo drive)
        {
            if (HardwareUtilities.DriveProtected(drive))
            {
                string proMessage = String.Format("Drive {0} is locked and cannot be reformatted", drive.Name);
                MessageBox.Show(proMessage, "Reformat Error", MessageBoxButtons.OK);
                return;
            }

            if (VolumeUtilities.FindTypeOfDrive(drive) == VolumeType.UNKNOWN_DRIVE)
            {
                string typeMessage = String.Format("Drive {0} did not match any known format.\nReformat Aborted", drive.Name);
                MessageBox.Show(typeMessage, "Reformat Error", MessageBoxButtons.OK);
                return;
            }

            if (!VolumeUtilities.ReformatDrive(drive))
            {
                string error = String.Format("Reformatting of drive {0} failed", drive.Name);
                MessageBox.Show(error, "Reformat Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Ignores its argument and refreshes whatever instance viewedIndex points at; returns at
        /// once when nothing is viewed.
        /// </summary>
        public void configureOffloadWindow(OffloadInstance instance)
        {
            int instanceIndex = this.viewedIndex;

            if (instanceIndex < 0)
            {
                return;
            }

            OffloadInstance displayedInstance = new OffloadInstance();

            lock (this.listOffloadInstances)
            {
                displayedInstance = this.listOffloadInstances[instanceIndex];
            }

            lock (displayedInstance)
            {
            }

            this.updateTheViewedInstance();
        }

        /// <summary>
        /// Holds the list lock for the whole synchronous Invoke, so the queue cannot change while
        /// the form thread runs BindDetailsWindowToFileDetails, which reads the list without
        /// locking. Invoke failures are swallowed.
        /// </summary>
        public void ThreadSafeDetailsBind()
        {
            lock (this.listOffloadInstances)
            {
                try
                {
                    this.Invoke(new InvokeGuiDelegate(this.BindDetailsWindowToFileDetails));
                }
                catch
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Passes the viewed instance's file collection to the details window for binding.
        /// </summary>
        public void BindDetailsWindowToFileDetails()
        {
            int instanceIndex = this.viewedIndex;

            if (instanceIndex < 0)
            {
                return;
            }

            OffloadInstance displayedInstance = this.listOffloadInstances[instanceIndex];

            this.offloadWindow.BindDetailsToFileDetails(displayedInstance.AllFiles);
        }

        /// <summary>
        /// Starts every instance in offloadGroup whose status is READY_FOR_PROCESSING. Ready
        /// instances are grouped by identical source path, configured from the settings window,
        /// given worker threads, set to IN_PROCESS and started. Returning early on an empty ready
        /// list also keeps the modulo below from dividing by zero.
        /// </summary>
        public void processInstancesInGroup(List<OffloadInstance> offloadGroup)
        {
            List<OffloadInstance> readyInstances = new List<OffloadInstance>();

            foreach (OffloadInstance instance in offloadGroup)
            {
                if (instance.Status == OffloadStatus.READY_FOR_PROCESSING)
                {
                    readyInstances.Add(instance);
                }
            }

            if (readyInstances.Count < 1)
            {
                return;
            }

            //Configure Instances
            // Split offload groups if necessary

            List<OffloadInstance> configuredInstances = new List<OffloadInstance>();
            
            // Find Instances with matching sources
            while (readyInstances.Count > 0)
            {

                List<OffloadInstance> instanceGroup = new List<OffloadInstance>();

                OffloadInstance firstInstance = readyInstances[0];
                instanceGroup.Add(firstInstance);
                readyInstances.Remove(firstInstance);

                // Scanning downward lets Remove drop matches without skipping the element that
                // slides into the freed slot.
                for (int index = readyInstances.Count - 1; index >= 0; index--)
                {
                    OffloadInstance nextInstance = readyInstances[index];

                    if (nextInstance.OffloadSource.FullName.Equals(firstInstance.OffloadSource.FullName))
                    {
                        instanceGroup.Add(nextInstance);
                        readyInstances.Remove(nextInstance);
                    }
                }

                foreach (OffloadInstance instance in instanceGroup)
                {
                    lock (instance)
                    {
                        this.settingsWindow.ConfigureInstanceFromInterface(instance);
                    }

                    configuredInstances.Add(instance);
                }

                // The consecutive-number stepper moves once per source group, not once per
                // instance, so copies of one source to several destinations share the same number.
                if (this.settingsWindow.ActiveConvention.Convention == Offload_Conventions.CONSECUTIVE_NUMBERING)
                {
                    this.settingsWindow.augmentAutoStepperByValue(1);
                }
            }

            readyInstances = new List<OffloadInstance>();

            foreach (OffloadInstance instance in configuredInstances)
            {
                readyInstances.Add(instance);
            }

            
             
            // Each ready instance gets one worker thread. Each one is counted against
            // allowedThreads, or against overflowPool once the limit is reached.
            foreach (OffloadInstance instance in readyInstances)
            {
                instance.createWorkerThread();

                if (this.activeThreads < allowedThreads)
                {
                    this.activeThreads++;
                }
                else
                {
                    this.overflowPool++;
                }
            }

            // lump off the overflow
            // assign if any processor capacity remmains
            if (this.overflowPool == 0)
            {
                int index = 0;

                while (this.activeThreads < allowedThreads)
                {
                    int position = index % readyInstances.Count;
                    readyInstances.ElementAt(position).createWorkerThread();
                    this.activeThreads++;
                    index++;
                }
            }


            foreach (OffloadInstance instance in readyInstances)
            {
                instance.Status = OffloadStatus.IN_PROCESS;

                // The multi-threaded setting is read once per instance as it starts; changing it
                // later does not affect running offloads.
                if (this.settingsWindow.MultiThreadedOffload)
                {
                    instance.OffloadMode = OffloadType.MULTI_THREAD_OFFLOAD;
                }
                else
                {
                    instance.OffloadMode = OffloadType.SINGLE_THREAD_OFFLOAD;
                }

                instance.BeginOffloadingFiles();
            }

            this.PopulateOffloadQueue();
        }

        public void processAllItemsInQueue()
        {
            // Passes the live shared list without taking its lock; processInstancesInGroup copies
            // the ready instances it needs into local lists.
            this.processInstancesInGroup(this.listOffloadInstances);
        }

        /// <summary>
        /// The drive snapshot is taken before the timer starts, so drives attached at that moment
        /// are not treated as new.
        /// </summary>
        public void startAutoMode()
        {
            this.getLoadedDrives();
            this.timerAuto.Enabled = true;
        }

        public void stopAutoMode()
        {
            this.timerAuto.Enabled = false;
        }

        /// <summary>
        /// Callback from the settings window's mode switch.
        /// </summary>
        public void setMode(bool autoMode)
        {
            if (autoMode)
            {
                this.startAutoMode();
            }
            else
            {
                this.stopAutoMode();
            }
        }

        /// <summary>
        /// Marks the viewed instance as canceled under its lock, then refreshes the details window.
        /// When the index lookup fails, the status is set on a fresh empty instance instead.
        /// </summary>
        public void cancelViewedInstance()
        {
            int instanceIndex = this.viewedIndex;

            if (instanceIndex < 0)
            {
                return;
            }

            OffloadInstance instance = new OffloadInstance();

            lock (this.listOffloadInstances)
            {
                try
                {
                    instance = this.listOffloadInstances[instanceIndex];
                }
                catch
                {
                    ;
                }

            }

            lock (instance)
            {
                try
                {
                    instance.Status = OffloadStatus.CANCELED;
                }
                catch
                {
                    ;
                }

            }

            this.updateTheViewedInstance();
        }

        /// <summary>
        /// Replaces the drive snapshot with every drive the system reports, ready or not.
        /// </summary>
        public void getLoadedDrives()
        {
            this.drivesAlreadyLoaded.Clear();
            this.numberOfDrivesLoaded = 0;

            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                this.drivesAlreadyLoaded.Add(info);
                this.numberOfDrivesLoaded++;
            }
        }

        /// <summary>
        /// After a Yes confirmation, deactivates in-process and exits when administrator rights are
        /// present. Otherwise it launches the external activator executable with the deactivation
        /// arguments and exits. If that launch throws, a message is shown and the application stays
        /// open.
        /// </summary>
        public void DeactivateShotPut()
        {
            DialogResult verification = MessageBox.Show("Are you sure you want to deactivate ShotPut Pro?", "Deactivate", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (verification == DialogResult.Yes)
            {

                if (PriteNor.Activation.CheckForAdministrativePrivledges())
                {
                    DeactivationForm.DeactivateProgram(ImagineApplication.SHOTPUT_PRO);

                    Application.Exit();
                }
                else
                {
                    try
                    {
                        Process activeProcess = new Process();
                        activeProcess.StartInfo.FileName = "SoftwareActivator.exe";
                        activeProcess.StartInfo.Arguments = String.Format("{0} {1}",
                                                                          PriteNor.Activation.ActivationTypeArgumentString(false),
                                                                          PriteNor.ImagineApplications.ApplicationArgumentString(ImagineApplication.SHOTPUT_PRO));
                        activeProcess.Start();

                        Application.Exit();
                    }
                    catch
                    {
                        MessageBox.Show("This copy of ShotPut Pro could not be deactivated due to insufficient permissions");
                    }
                }
            }
        }

        public void CheckShotPutForUpdates()
        {
            this.activateWindow.CheckForUpdates();
        }

        private void dummyEvent(object sender, EventArgs e)
        {
            MessageBox.Show("Dummy test");
        }

        private void toolStripButtonSettings_Click(object sender, EventArgs e)
        {
            this.settingsWindow.Show();
            this.settingsWindow.BringToFront();
        }

        /// <summary>
        /// Parameterless signature used with Control.Invoke to run a form method on the form's
        /// thread.
        /// </summary>
        private delegate void InvokeGuiDelegate();

        private void toolStripButtonBrowse_Click(object sender, EventArgs e)
        {
            this.BrowseForDirectoryToAdd();
        }

        private void toolStripButtonRefreshDrives_Click(object sender, EventArgs e)
        {
            this.RefreshDriveList();
        }
        
        private void toolStripButtonClearQueue_Click(object sender, EventArgs e)
        {
            this.ClearOffloadQueue();
        }

        private void toolStripButtonProcessQueue_Click(object sender, EventArgs e)
        {
            Console.WriteLine("Attempt to process");
            this.processAllItemsInQueue();
        }

        /// <summary>
        /// Settings and activation state are written on every close, including closes started by
        /// Application.Exit.
        /// </summary>
        private void ShotPut_Controller_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveUserSettings();
        }

        /// <summary>
        /// Unless bypassed, a profile that is not registered elsewhere gets the activation dialog
        /// (with admin rights) or the external activator, and then exit is requested. The flag is
        /// then set so SaveUserSettings stores the activation data at close. User settings load
        /// last.
        /// </summary>
        private void ShotPut_Controller_Load(object sender, EventArgs e)
        {
            if (!byPassActivation)
            {
                if (!activateWindow.Activator.RegisteredByOtherProfile())
                {
                    if (PriteNor.Activation.CheckForAdministrativePrivledges())
                    {
                        this.activateWindow.ShowDialog();
                    }
                    else
                    {
                        try
                        {
                            Process activeProcess = new Process();
                            activeProcess.StartInfo.FileName = "SoftwareActivator.exe";
                            activeProcess.StartInfo.Arguments = String.Format("{0} {1}",
                                                                              PriteNor.Activation.ActivationTypeArgumentString(true),
                                                                              PriteNor.ImagineApplications.ApplicationArgumentString(ImagineApplication.SHOTPUT_PRO));
                            activeProcess.Start();
                        }
                        catch
                        {
                            MessageBox.Show("This copy of ShotPut Pro could not be activated due to insufficient permissions");
                        }
                    }

                    Application.Exit();
                }
                else
                {
                    activateWindow.ActivationSucceeded = true;
                }
            }
            activateWindow.ActivationSucceeded = true;

            this.LoadUserSettings();
        }

        /// <summary>
        /// Column 0 is the Details button column. The clicked row becomes viewedIndex, which relies
        /// on row N matching list element N.
        /// </summary>
        private void dataGridViewOffloadQueue_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                this.viewedIndex = e.RowIndex;
                this.configureOffloadWindow(this.listOffloadInstances.ElementAt(e.RowIndex));
            }
        }

        /// <summary>
        /// Accepts a drag as Copy only when every offered path is an existing directory. Paths come
        /// from a file-drop list or a single string, such as the drive root sent by the drives
        /// grid. A drag offering neither format leaves the path list empty, so it also passes.
        /// Errors are written to the console and leave the effect unset.
        /// </summary>
        private void dataGridViewOffloadQueue_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                List<string> paths = new List<string>();

                // Drag has a list of files
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                // Drag is a single file path
                string path = (string)e.Data.GetData(DataFormats.StringFormat);

                if (path != null)
                {
                    paths.Add(path);
                }

                bool checkOk = true;

                if (files != null)
                {
                    foreach (string file in files)
                    {
                        paths.Add(file);
                    }
                }

                foreach (string test in paths)
                {
                    if (!Directory.Exists(test))
                    {
                        checkOk = false;
                        break;
                    }
                }

                if (checkOk)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error.ToString());
            }
        }

        /// <summary>
        /// Queues each dropped path that is an existing directory; other paths are skipped without
        /// a message.
        /// </summary>
        private void dataGridViewOffloadQueue_DragDrop(object sender, DragEventArgs e)
        {
            List<string> paths = new List<string>();

            // Drag has a list of files
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Drag is a single file path
            string path = (string)e.Data.GetData(DataFormats.StringFormat);

            if (files != null)
            {
                foreach (string file in files)
                {
                    paths.Add(file);
                }
            }

            if (path != null)
            {
                paths.Add(path);
            }

            foreach (string selection in paths)
            {
                if (Directory.Exists(selection))
                {
                    this.AddDirectoryToQueue(selection);
                }
            }
        }

        private void dataGridViewDrives_DragLeave(object sender, EventArgs e)
        {
        }

        private void dataGridViewDrives_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Recovers the drive root from the "name, spaces, label" cell text and queues it. With no
        /// space in the text, Substring throws, the inner catch keeps the full text, and that text
        /// is queued.
        /// </summary>
        private void dataGridViewDrives_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow row = this.dataGridViewDrives.Rows[e.RowIndex];

                string test = row.Cells[1].Value.ToString();

                try
                {
                    test = test.Substring(0, test.IndexOf(" "));
                }
                catch
                {
                    ;
                }
                this.AddDirectoryToQueue(test);

            }
            catch
            {
                ;
            }
        }

        private void dataGridViewDrives_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if((e.ColumnIndex == 0) && (e.RowIndex >= 0))
            {
            }
        }

        /// <summary>
        /// Starts a drag carrying the drive root text of the row under the pointer, cut at the
        /// first space as in the double-click handler. A drop onto the offload grid arrives as
        /// StringFormat data.
        /// </summary>
        private void dataGridViewDrives_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo testInfo = this.dataGridViewDrives.HitTest(e.X, e.Y);

            if (testInfo.RowIndex >= 0)
            {
                string value = (string)this.dataGridViewDrives.Rows[testInfo.RowIndex].Cells[1].Value;

                try
                {
                    value = value.Substring(0, value.IndexOf(" "));
                }
                catch
                {
                    ;
                }

                if (value != null)
                {
                    this.dataGridViewDrives.DoDragDrop(value, DragDropEffects.Copy);
                }
            }
        }

        private void buttonProcessQueue_Click(object sender, EventArgs e)
        {
            Console.WriteLine("Attempt to process");
            this.processAllItemsInQueue();
        }

        /// <summary>
        /// Runs every 1000 ms while auto mode is on. The timer is disabled during the scan so
        /// message boxes or long queue work cannot cause an overlapping tick. Example: snapshot
        /// holds C:\ and D:\, and E:\ appears, so "E:\" is queued and everything ready is
        /// processed. The snapshot is then retaken so E:\ is not queued again.
        /// </summary>
        private void timerAuto_Tick(object sender, EventArgs e)
        {
            this.timerAuto.Enabled = false;
            bool offloadImediately = false;

            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                bool containsDrive = false;

                foreach (DriveInfo existingInfo in this.drivesAlreadyLoaded)
                {
                    if (existingInfo.Name == info.Name)
                    {
                        containsDrive = true;
                    }
                }

                if (!containsDrive)
                {
                    this.AddDirectoryToQueue(info.Name);
                    offloadImediately = true;
                }
            }

            if (offloadImediately)
            {
                this.processAllItemsInQueue();
            }

            this.getLoadedDrives();
            this.timerAuto.Enabled = true;
        }

        /// <summary>
        /// Sets every queued instance to CANCELED under each instance's own lock, finished ones
        /// included, then refreshes the details window.
        /// </summary>
        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            foreach (OffloadInstance instance in this.listOffloadInstances)
            {
                lock (instance)
                {
                    instance.Status = OffloadStatus.CANCELED;
                }
            }

            this.updateTheViewedInstance();
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            this.aboutWindow.Show();
        }

        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            
        }
    }
}
