/*
 * Gathers the offload destinations, the folder-naming choice and the option checkboxes, and hands
 * them to the controller through read-only properties that read the controls at call time, so
 * unsaved edits take effect at once. loadSettings copies UserSettings.Default into the controls
 * and saveSettings copies them back. ActiveConvention turns the naming controls into an
 * OffloadConvention, which ConfigureInstanceFromInterface uses to set an OffloadInstance's target
 * folder. modeChangedFunction must be assigned before the user can tick the auto-mode box, because
 * the handler calls it directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PriteNor;

namespace ShotPut_Pro
{
    /// <summary>
    /// Chooses between two offload folder names: the source's own name, or a base name followed by
    /// a counter.
    /// </summary>
    public enum Offload_Conventions
    {
        SOURCE_NAME,
        CONSECUTIVE_NUMBERING
    }

    /// <summary>
    /// A naming convention for the folder that an offload goes into.
    /// </summary>
    public class OffloadConvention
    {
        /// <summary>
        /// baseName and number are used only under CONSECUTIVE_NUMBERING and are ignored for
        /// SOURCE_NAME.
        /// </summary>
        private readonly string baseName;
        private readonly decimal number;

        public OffloadConvention(Offload_Conventions convention, string baseName, decimal number)
        {
            this.Convention = convention;
            this.baseName = baseName;
            this.number = number;
        }

        public Offload_Conventions Convention { get; private set; }

        /// <summary>
        /// The source folder's name, or the volume label for a drive root (the drive's name when it has none);
        /// or the base name and the number.
        /// </summary>
        public string FolderNameForSource(DirectoryInfo source)
        {
            // Example: base name "Card" and number 12 give "Card12"; the stored defaults "Card"
            // and 1 give "Card1".
            if (this.Convention == Offload_Conventions.CONSECUTIVE_NUMBERING)
            {
                return String.Format("{0}{1}", this.baseName, this.number);
            }
            // A null Parent means the source is a drive root such as "E:\", which has no folder
            // name worth using.
            if (source.Parent != null)
            {
                return source.Name;
            }
            // A drive root with an empty label falls back to the drive name, such as "E:\", which
            // the FAT-safe step in ConfigureInstanceFromInterface then strips of unsafe
            // characters.
            DriveInfo drive = new DriveInfo(source.FullName);
            return String.IsNullOrEmpty(drive.VolumeLabel) ? drive.Name : drive.VolumeLabel;
        }
    }

    /// <summary>
    /// The settings window: offload destinations, the naming convention and the options. It hides
    /// rather than closes, so that it can be shown again.
    /// </summary>
    public class ShotPut_Pro_Settings : Form
    {
        public delegate void ModeChanged(bool autoMode);

        /// <summary>
        /// Called with the new auto-mode state on every change of the checkbox, in both directions.
        /// </summary>
        public ModeChanged modeChangedFunction;

        private CheckedListBox checkedListBoxDestinations;
        private RadioButton radioButtonSourceName;
        private RadioButton radioButtonConsecutiveNumbering;
        private TextBox textBoxBaseName;
        private NumericUpDown numericUpDownAutoStepper;
        private CheckBox checkBoxMultiThreaded;
        private CheckBox checkBoxReformatCard;
        private CheckBox checkBoxWarnBeforeReformat;
        private CheckBox checkBoxRenameCard;
        private TextBox textBoxRenameCardTitle;
        private CheckBox checkBoxPlaySound;
        private CheckBox checkBoxAutoSaveLog;
        private CheckBox checkBoxSaveLogToCommonFolder;
        private TextBox textBoxCommonFolderPath;
        private CheckBox checkBoxAutoMode;

        public ShotPut_Pro_Settings()
        {
            InitializeComponent();
        }

        #region Designer
        private void InitializeComponent()
        {
            GroupBox groupBoxDestinations = new GroupBox { Text = "Offload Destinations", Location = new Point(12, 12), Size = new Size(400, 150) };
            this.checkedListBoxDestinations = new CheckedListBox { Name = "checkedListBoxDestinations", Location = new Point(6, 19), Size = new Size(388, 94), CheckOnClick = true };
            FormBuilder.AddButton(groupBoxDestinations, "buttonAddDestination", "Add...", 6, 119, this.buttonAddDestination_Click);
            FormBuilder.AddButton(groupBoxDestinations, "buttonRemoveDestination", "Remove", 102, 119, this.buttonRemoveDestination_Click);
            groupBoxDestinations.Controls.Add(this.checkedListBoxDestinations);

            GroupBox groupBoxNaming = new GroupBox { Text = "Offload Folder Name", Location = new Point(12, 168), Size = new Size(400, 70) };
            this.radioButtonSourceName = new RadioButton { Name = "radioButtonSourceName", Text = "Source name", Location = new Point(6, 19), AutoSize = true, Checked = true };
            this.radioButtonConsecutiveNumbering = new RadioButton { Name = "radioButtonConsecutiveNumbering", Text = "Consecutive numbering", Location = new Point(6, 42), AutoSize = true };
            this.textBoxBaseName = new TextBox { Name = "textBoxBaseName", Location = new Point(170, 41), Size = new Size(140, 20) };
            this.numericUpDownAutoStepper = new NumericUpDown { Name = "numericUpDownAutoStepper", Location = new Point(316, 41), Size = new Size(78, 20), Maximum = 999999 };
            groupBoxNaming.Controls.AddRange(new Control[] { this.radioButtonSourceName, this.radioButtonConsecutiveNumbering, this.textBoxBaseName, this.numericUpDownAutoStepper });

            GroupBox groupBoxOptions = new GroupBox { Text = "Options", Location = new Point(12, 244), Size = new Size(400, 200) };
            this.checkBoxMultiThreaded = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxMultiThreaded", "Multi-threaded offload", 19);
            this.checkBoxReformatCard = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxReformatCard", "Reformat camera card after offload", 42);
            this.checkBoxWarnBeforeReformat = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxWarnBeforeReformat", "Warn before reformatting", 65);
            this.checkBoxRenameCard = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxRenameCard", "Rename card to", 88);
            this.textBoxRenameCardTitle = new TextBox { Name = "textBoxRenameCardTitle", Location = new Point(170, 87), Size = new Size(224, 20) };
            this.checkBoxPlaySound = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxPlaySound", "Play a sound after offload", 111);
            this.checkBoxAutoSaveLog = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxAutoSaveLog", "Save the log after offload", 134);
            this.checkBoxSaveLogToCommonFolder = FormBuilder.AddCheckBox(groupBoxOptions, "checkBoxSaveLogToCommonFolder", "Save logs in folder", 157);
            this.textBoxCommonFolderPath = new TextBox { Name = "textBoxCommonFolderPath", Location = new Point(170, 156), Size = new Size(224, 20) };
            groupBoxOptions.Controls.AddRange(new Control[] { this.textBoxRenameCardTitle, this.textBoxCommonFolderPath });

            this.checkBoxAutoMode = new CheckBox { Name = "checkBoxAutoMode", Text = "Auto mode: offload newly mounted drives at once", Location = new Point(18, 452), AutoSize = true };
            this.checkBoxAutoMode.CheckedChanged += this.checkBoxAutoMode_CheckedChanged;
            FormBuilder.AddButton(this, "buttonClose", "Close", 322, 476, (sender, e) => this.Close());

            this.ClientSize = new Size(424, 511);
            this.Controls.AddRange(new Control[] { groupBoxDestinations, groupBoxNaming, groupBoxOptions, this.checkBoxAutoMode });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ShotPut_Pro_Settings";
            this.Text = "ShotPut Pro Settings";
            FormBuilder.HideOnClose(this, null);
        }

        #endregion

        #region Settings read by the controller
        public bool MultiThreadedOffload { get { return this.checkBoxMultiThreaded.Checked; } }

        public bool ReformatCard { get { return this.checkBoxReformatCard.Checked; } }

        public bool WarnBeforeReformat { get { return this.checkBoxWarnBeforeReformat.Checked; } }

        public bool RenameCard { get { return this.checkBoxRenameCard.Checked; } }

        public string RenameCardTitle { get { return this.textBoxRenameCardTitle.Text; } }

        public bool PlaySound { get { return this.checkBoxPlaySound.Checked; } }

        public bool AutoSaveLogAfterOffload { get { return this.checkBoxAutoSaveLog.Checked; } }

        public bool SaveLogToCommonFolder { get { return this.checkBoxSaveLogToCommonFolder.Checked; } }

        public string CommonFolderPath { get { return this.textBoxCommonFolderPath.Text; } }

        public OffloadConvention ActiveConvention
        {
            get
            {
                // Consecutive numbering applies only while its radio button is checked; in every
                // other state the source name is used.
                Offload_Conventions convention = this.radioButtonConsecutiveNumbering.Checked ? Offload_Conventions.CONSECUTIVE_NUMBERING : Offload_Conventions.SOURCE_NAME;
                // A new object is built on each read, so it captures the base name and counter as
                // they are at that moment.
                return new OffloadConvention(convention, this.textBoxBaseName.Text, this.numericUpDownAutoStepper.Value);
            }
        }

        /// <summary>
        /// The ticked destinations.
        /// </summary>
        public List<string> selectedOffloadPaths()
        {
            // The Cast succeeds because the list holds only strings, added from the settings or
            // from the folder browser; items come back in list order.
            return this.checkedListBoxDestinations.CheckedItems.Cast<string>().ToList();
        }

        public void augmentAutoStepperByValue(int value)
        {
            // NumericUpDown throws ArgumentOutOfRangeException when the result leaves its 0 to
            // 999999 range, so a step past 999999 or below 0 fails here.
            this.numericUpDownAutoStepper.Value += value;
        }

        /// <summary>
        /// Names the instance's offload folder under its destination by the active convention, FAT-safe and
        /// unique.
        /// </summary>
        public void ConfigureInstanceFromInterface(OffloadInstance instance)
        {
            // The FAT-safe step removes characters such as ':', '.' and '/'; the tests turn
            // "This:Is:A.Bad/Filename" into "ThisIsABadFilename".
            string folderName = DirectoryUtilities.createFatCompliantString(this.ActiveConvention.FolderNameForSource(instance.OffloadSource));
            // If the folder already exists, a suffix is added; the tests show a second request for
            // "photos" giving "photos-2".
            string folderPath = DirectoryUtilities.createUniqueDirectoryPathForPath(Path.Combine(instance.OffloadDirectory.FullName, folderName));
            instance.FullOffloadPath = new DirectoryInfo(folderPath);
        }
        #endregion

        #region Keeping the settings
        public void loadSettings()
        {
            UserSettings settings = UserSettings.Default;
            this.checkedListBoxDestinations.Items.Clear();
            // Destinations has no default value, so it is null until it is first saved, and the
            // empty collection turns the loop into a no-op.
            foreach (string destination in settings.Destinations ?? new StringCollection())
            {
                // A destination is ticked only if TickedDestinations exists and contains the same
                // string.
                this.checkedListBoxDestinations.Items.Add(destination, settings.TickedDestinations != null && settings.TickedDestinations.Contains(destination));
            }
            this.radioButtonConsecutiveNumbering.Checked = settings.Convention == Offload_Conventions.CONSECUTIVE_NUMBERING;
            // Both radio buttons are set explicitly so that exactly one of them is checked.
            this.radioButtonSourceName.Checked = !this.radioButtonConsecutiveNumbering.Checked;
            this.textBoxBaseName.Text = settings.BaseName;
            // A stored counter outside 0 to 999999 makes this setter throw.
            this.numericUpDownAutoStepper.Value = settings.AutoStepper;
            this.checkBoxMultiThreaded.Checked = settings.MultiThreadedOffload;
            this.checkBoxReformatCard.Checked = settings.ReformatCard;
            this.checkBoxWarnBeforeReformat.Checked = settings.WarnBeforeReformat;
            this.checkBoxRenameCard.Checked = settings.RenameCard;
            this.textBoxRenameCardTitle.Text = settings.RenameCardTitle;
            this.checkBoxPlaySound.Checked = settings.PlaySound;
            this.checkBoxAutoSaveLog.Checked = settings.AutoSaveLogAfterOffload;
            this.checkBoxSaveLogToCommonFolder.Checked = settings.SaveLogToCommonFolder;
            this.textBoxCommonFolderPath.Text = settings.CommonFolderPath;
        }

        public void saveSettings()
        {
            UserSettings settings = UserSettings.Default;
            // Fresh collections replace the old ones, so removed destinations and cleared ticks do
            // not survive from earlier saves.
            settings.Destinations = new StringCollection();
            settings.Destinations.AddRange(this.checkedListBoxDestinations.Items.Cast<string>().ToArray());
            settings.TickedDestinations = new StringCollection();
            settings.TickedDestinations.AddRange(this.selectedOffloadPaths().ToArray());
            settings.Convention = this.ActiveConvention.Convention;
            settings.BaseName = this.textBoxBaseName.Text;
            settings.AutoStepper = this.numericUpDownAutoStepper.Value;
            settings.MultiThreadedOffload = this.MultiThreadedOffload;
            settings.ReformatCard = this.ReformatCard;
            settings.WarnBeforeReformat = this.WarnBeforeReformat;
            settings.RenameCard = this.RenameCard;
            settings.RenameCardTitle = this.RenameCardTitle;
            settings.PlaySound = this.PlaySound;
            settings.AutoSaveLogAfterOffload = this.AutoSaveLogAfterOffload;
            settings.SaveLogToCommonFolder = this.SaveLogToCommonFolder;
            settings.CommonFolderPath = this.CommonFolderPath;
        }
        #endregion

        #region EventHandlers
        private void buttonAddDestination_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();
            browse.Description = "Select an offload destination";

            // A cancelled dialog, or a path that is already listed (compared as an exact string),
            // adds nothing; a new path is added already ticked.
            if (browse.ShowDialog() == DialogResult.OK && !this.checkedListBoxDestinations.Items.Contains(browse.SelectedPath))
            {
                this.checkedListBoxDestinations.Items.Add(browse.SelectedPath, true);
            }
        }

        private void buttonRemoveDestination_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is highlighted. The highlighted row is removed,
            // whatever the state of its tick.
            if (this.checkedListBoxDestinations.SelectedIndex >= 0)
            {
                this.checkedListBoxDestinations.Items.RemoveAt(this.checkedListBoxDestinations.SelectedIndex);
            }
        }

        private void checkBoxAutoMode_CheckedChanged(object sender, EventArgs e)
        {
            this.modeChangedFunction(this.checkBoxAutoMode.Checked);
        }
        #endregion
    }
}
