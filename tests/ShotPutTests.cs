/*
 * These tests drive the offload program's main window, ShotPut_Controller, through the Ui helpers,
 * and also drive OffloadInstance on its own. Each test gets a fresh temporary folder holding a
 * card folder and two destination folders. The card has CLIPS/A001.MOV, CLIPS/A002.MOV and
 * INFO.TXT. The constructor resets UserSettings and ticks both destinations, and Dispose resets
 * them again and deletes the folder. Inside Ui.Drive, each step either acts on a window or copies
 * a value into a local variable. The assertions on those values run after the message loop has
 * ended, because a failing assert inside a step only makes Drive retry that step.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PriteNor;
using ShotPut_Pro;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ShotPut's main window behind the licence check: each test constructs ShotPut_Controller(true) itself,
    /// with a camera card folder and two destinations in a folder of its own.
    /// </summary>
    public class ShotPutTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path keeps tests apart, and putting every file under it
        /// lets Dispose remove all of them with one recursive delete.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        /// <summary>
        /// Full paths of the card and of the two destinations; the tests compare these strings
        /// directly with queue cells and with message texts.
        /// </summary>
        readonly string card, dest1, dest2;

        public ShotPutTests()
        {
            // Creating these three folders in the constructor means each test instance gets its
            // own set.
            card = Directory.CreateDirectory(Path.Combine(folder, "card")).FullName;
            dest1 = Directory.CreateDirectory(Path.Combine(folder, "dest1")).FullName;
            dest2 = Directory.CreateDirectory(Path.Combine(folder, "dest2")).FullName;
            Directory.CreateDirectory(Path.Combine(card, "CLIPS"));
            // Each byte is i*7 cut to a byte, so index 37 gives 259, stored as 3; the 300000 bytes
            // give the MD5 comparisons a file whose content varies along its whole length.
            File.WriteAllBytes(Path.Combine(card, "CLIPS", "A001.MOV"), Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray());
            File.WriteAllText(Path.Combine(card, "CLIPS", "A002.MOV"), "clip two");
            File.WriteAllText(Path.Combine(card, "INFO.TXT"), "info");
            // Reset comes first so that values stored by an earlier run cannot leak in, then both
            // destinations are listed and ticked, so one dropped source makes two queue rows.
            UserSettings.Default.Reset();
            UserSettings.Default.Destinations = new StringCollection { dest1, dest2 };
            UserSettings.Default.TickedDestinations = new StringCollection { dest1, dest2 };
            UserSettings.Default.PlaySound = false;
        }

        public void Dispose()
        {
            // The window saves settings as it runs (AutoStepper, for one), so they are reset here
            // as well as in the constructor.
            UserSettings.Default.Reset();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Items[button] yields null for an unknown name, and the resulting exception makes
        /// Ui.Drive retry the step instead of failing at once.
        /// </summary>
        static void Toolbar(Form form, string button) => Ui.Find<ToolStrip>(form, "toolStrip1").Items[button].PerformClick();

        static DataGridView Queue(Form form) => Ui.Find<DataGridView>(form, "dataGridViewOffloadQueue");

        /// <summary>
        /// Column 1 of the queue holds the status; the test at 137 shows that column 3 holds the
        /// destination and column 4 the source.
        /// </summary>
        static string[] Statuses(Form form) => Queue(form).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[1].Value).ToArray();

        /// <summary>
        /// Calls the grid's protected OnDragDrop through reflection with a FileDrop object holding
        /// one path, which is what dragging a single folder onto the queue delivers.
        /// </summary>
        static void Drop(Form form, string path) => Ui.RaiseEvent(Queue(form), "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

        static void Begin(Form form) => Ui.Click(form, "buttonProcessQueue");

        /// <summary>
        /// Raising OnCellContentClick on column 0 of a row is what opens FormOffloadDetails for
        /// that row's offload.
        /// </summary>
        static void Details(Form form, int row) => Ui.RaiseEvent(Queue(form), "OnCellContentClick", new DataGridViewCellEventArgs(0, row));

        /// <summary>
        /// While any row has another status the assertion throws, and Drive retries on each 200 ms
        /// tick for up to 50 tries, so this step polls until every row has ended; an empty queue
        /// passes at once.
        /// </summary>
        static void WaitUntilOver(Form form) => Assert.All(Statuses(form), status => Assert.Matches("Complete|Failed|Canceled", status));

        /// <summary>
        /// Joins with a literal backslash instead of Path.Combine, so dest1 and "Card1" give
        /// dest1\Card1_Offload_Log.rtf.
        /// </summary>
        static string SavedLog(string directory, string folderName) => directory + @"\" + folderName + "_Offload_Log.rtf";

        /// <summary>
        /// Gives uppercase hex with the dashes removed, the form that the test at 209 compares with
        /// OffloadFile.SourceChecksum.
        /// </summary>
        static string Md5(string path) => BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(File.ReadAllBytes(path))).Replace("-", "");

        [Fact]
        public void StartingWithoutActivationOpensTheActivationDialogAndEnds()
        {
            bool shown = false;
            // With no activation, the program's entry point shows ActivationForm first; closing
            // that form must end the run with no message box and no visible main window.
            var messages = Ui.Drive(() => Ui.RunProgram("ShotPutPro"),
                () => shown = Ui.Open<ActivationForm>().Visible,
                () => Ui.Click(Ui.Open<ActivationForm>(), "buttonClose"));
            Assert.True(shown);
            Assert.Empty(messages);
            Assert.DoesNotContain(Application.OpenForms.OfType<ShotPut_Controller>(), f => f.Visible);
        }

        [Fact]
        public void DriveListShowsEachDriveWithItsIconAndRefreshRebuildsIt()
        {
            // The true argument is the constructor form every test here uses to open the main
            // window directly.
            var main = new ShotPut_Controller(true);
            // Slot 0 holds the drive row count before the refresh and slot 1 the count after it.
            int[] rows = new int[2];
            object icon = null, name = null;
            Ui.Drive(() => Ui.Run(main),
                () => rows[0] = Ui.Find<DataGridView>(main, "dataGridViewDrives").Rows.Count,
                () => Toolbar(main, "toolStripButtonRefreshDrives"),
                () => rows[1] = Ui.Find<DataGridView>(main, "dataGridViewDrives").Rows.Count,
                () => icon = Ui.Find<DataGridView>(main, "dataGridViewDrives").Rows[0].Cells[0].Value,
                () => name = Ui.Find<DataGridView>(main, "dataGridViewDrives").Rows[0].Cells[1].Value,
                main.Close);
            // One row both times shows that the refresh rebuilds the list instead of appending to
            // it.
            Assert.Equal(new[] { 1, 1 }, rows);
            Assert.IsAssignableFrom<Image>(icon);
            // The drive name starts with "/", the filesystem root the tests run on, which the test
            // at 127 also double-clicks.
            Assert.StartsWith("/", (string)name);
        }

        [Fact]
        public void SettingsAreKeptWhenTheWindowClosesAndReadAtTheNextStart()
        {
            // The reset leaves no destinations, so the list is filled only through the settings
            // dialog below, and only the second entry is ticked.
            UserSettings.Default.Reset();
            var main = new ShotPut_Controller(true);
            Ui.Drive(() => Ui.Run(main),
                () => Toolbar(main, "toolStripButtonSettings"),
                () => Ui.Find<CheckedListBox>(Ui.Open<ShotPut_Pro_Settings>(), "checkedListBoxDestinations").Items.AddRange(new object[] { dest1, dest2 }),
                () => Ui.Find<CheckedListBox>(Ui.Open<ShotPut_Pro_Settings>(), "checkedListBoxDestinations").SetItemChecked(1, true),
                () => Ui.Find<RadioButton>(Ui.Open<ShotPut_Pro_Settings>(), "radioButtonConsecutiveNumbering").Checked = true,
                () => Ui.Find<TextBox>(Ui.Open<ShotPut_Pro_Settings>(), "textBoxBaseName").Text = "Roll",
                () => Ui.Find<CheckBox>(Ui.Open<ShotPut_Pro_Settings>(), "checkBoxMultiThreaded").Checked = false,
                () => Ui.Find<CheckBox>(Ui.Open<ShotPut_Pro_Settings>(), "checkBoxRenameCard").Checked = true,
                () => Ui.Find<TextBox>(Ui.Open<ShotPut_Pro_Settings>(), "textBoxRenameCardTitle").Text = "EMPTY",
                () => Ui.Click(Ui.Open<ShotPut_Pro_Settings>(), "buttonClose"),
                main.Close);

            // Reload drops the in-memory values and rereads the saved ones, so the second window
            // can only see what closing the first window stored.
            UserSettings.Default.Reload();
            var next = new ShotPut_Controller(true);
            ShotPut_Pro_Settings settings = null;
            // The main window keeps its settings dialog in the private settingsWindow field, which
            // is read through reflection without showing the dialog.
            Ui.Drive(() => Ui.Run(next), () => settings = Ui.Field<ShotPut_Pro_Settings>(next, "settingsWindow"), next.Close);
            Assert.Equal(new[] { dest2 }, settings.selectedOffloadPaths());
            Assert.Equal(Offload_Conventions.CONSECUTIVE_NUMBERING, settings.ActiveConvention.Convention);
            // Consecutive numbering with base name "Roll" names the first offload folder "Roll1",
            // whatever the source is called.
            Assert.Equal("Roll1", settings.ActiveConvention.FolderNameForSource(new DirectoryInfo(card)));
            Assert.False(settings.MultiThreadedOffload);
            Assert.True(settings.RenameCard);
            Assert.Equal("EMPTY", settings.RenameCardTitle);
        }

        [Fact]
        public void QueueAddsARowPerTickedDestinationAndRefusesTheOthers()
        {
            var main = new ShotPut_Controller(true);
            string[] rows = null;
            // The steps are: the card makes two rows, whose cells are read at once. Then dest1,
            // the test folder and the drive root are each refused, the last two once per
            // destination whose root they are. With both destinations unticked, the card is
            // refused because nothing is selected.
            var messages = Ui.Drive(() => Ui.Run(main),
                () => Drop(main, card),
                () => rows = Queue(main).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[3].Value + " " + row.Cells[4].Value + " " + row.Cells[1].Value).ToArray(),
                () => Drop(main, dest1),
                () => Drop(main, folder),
                () => Ui.RaiseEvent(Ui.Find<DataGridView>(main, "dataGridViewDrives"), "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0)),
                () => Ui.Find<CheckedListBox>(Ui.Field<ShotPut_Pro_Settings>(main, "settingsWindow"), "checkedListBoxDestinations").SetItemChecked(0, false),
                () => Ui.Find<CheckedListBox>(Ui.Field<ShotPut_Pro_Settings>(main, "settingsWindow"), "checkedListBoxDestinations").SetItemChecked(1, false),
                () => Drop(main, card),
                main.Close);
            // Each entry joins destination, source and status, so this asserts one Ready row per
            // ticked destination, in list order.
            Assert.Equal(new[] { dest1 + " " + card + " Ready", dest2 + " " + card + " Ready" }, rows);
            Assert.Equal(new[]
            {
                string.Format("Path {0} cannot be offloaded because it is listed as a destination", dest1),
                string.Format("Path {0} cannot be offloaded because it is listed as the root of destination {1}", folder, dest1),
                string.Format("Path {0} cannot be offloaded because it is listed as the root of destination {1}", folder, dest2),
                string.Format("Path / cannot be offloaded because it is listed as the root of destination {0}", dest1),
                string.Format("Path / cannot be offloaded because it is listed as the root of destination {0}", dest2),
                "No offload destinations have be selected.\nPlease open the \"Settings\" menu and choose at least one offload destination"
            }, messages);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BeginCopiesAndVerifiesEachSourceIntoEveryDestination(bool multiThreaded)
        {
            // The theory runs once with multithreaded offloading and once without; both must
            // produce the same result.
            UserSettings.Default.MultiThreadedOffload = multiThreaded;
            // With consecutive numbering and base name "Card", the first offload folder in each
            // destination is Card1, as the loop below expects.
            UserSettings.Default.Convention = Offload_Conventions.CONSECUTIVE_NUMBERING;
            UserSettings.Default.BaseName = "Card";
            var main = new ShotPut_Controller(true);
            string[] statuses = null;
            Ui.Drive(() => Ui.Run(main),
                () => Drop(main, card),
                () => Begin(main),
                () => WaitUntilOver(main),
                () => statuses = Queue(main).Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value + " " + row.Cells[2].Value).ToArray(),
                main.Close);
            // Column 2 holds the duration, which shows 00:00:00 for a card this small.
            Assert.Equal(new[] { "Complete 00:00:00", "Complete 00:00:00" }, statuses);
            foreach (string destination in new[] { dest1, dest2 })
            {
                string offload = Path.Combine(destination, "Card1");
                Assert.Equal(Md5(Path.Combine(card, "CLIPS", "A001.MOV")), Md5(Path.Combine(offload, "CLIPS", "A001.MOV")));
                Assert.Equal("clip two", File.ReadAllText(Path.Combine(offload, "CLIPS", "A002.MOV")));
                Assert.Equal("info", File.ReadAllText(Path.Combine(offload, "INFO.TXT")));
                // The saved log names each verified file by its path relative to the card, with a
                // forward slash.
                Assert.Contains("Verified CLIPS/A001.MOV", File.ReadAllText(SavedLog(offload, "Card1")));
            }
            // After the run that used the number 1 for Card1, the stored AutoStepper reads 2.
            Assert.Equal(2, UserSettings.Default.AutoStepper);
        }

        [Fact]
        public void DetailsShowTheOffloadItsLogAndFilesAndSaveTheLog()
        {
            // With auto-save off, the log file appears only when buttonSaveLog is clicked, which
            // savedBefore checks against.
            UserSettings.Default.AutoSaveLogAfterOffload = false;
            // Only dest1 is ticked, so the queue has a single row and row 0 is its offload.
            UserSettings.Default.TickedDestinations = new StringCollection { dest1 };
            var main = new ShotPut_Controller(true);
            // After the reset, the default naming gives the offload folder the card folder's own
            // name, "card".
            string offload = Path.Combine(dest1, "card");
            string status = null, log = null;
            int progress = 0;
            // These start at values the assertions reject, so a step that never ran cannot pass by
            // default.
            bool savedBefore = true;
            DataGridView files = null;
            Ui.Drive(() => Ui.Run(main),
                () => Drop(main, card),
                () => Begin(main),
                () => WaitUntilOver(main),
                () => Details(main, 0),
                () => status = Ui.Find<Label>(Ui.Open<FormOffloadDetails>(), "labelStatus").Text,
                () => progress = Ui.Find<ProgressBar>(Ui.Open<FormOffloadDetails>(), "progressBarOffload").Value,
                () => Ui.Click(Ui.Open<FormOffloadDetails>(), "buttonLog"),
                () => log = Ui.Find<RichTextBox>(Ui.Open<FormLog>(), "richTextBoxLog").Text,
                () => savedBefore = File.Exists(SavedLog(offload, "card")),
                () => Ui.Click(Ui.Open<FormOffloadDetails>(), "buttonSaveLog"),
                () => Ui.Click(Ui.Open<FormOffloadDetails>(), "buttonFileDetails"),
                () => files = Ui.Find<DataGridView>(Ui.Open<FormOffloadDetails>(), "dataGridViewFiles"),
                () => Assert.Equal(3, files.Rows.Count),
                main.Close);
            // Details for a finished offload show the status Complete and a full progress bar.
            Assert.Equal("Complete", status);
            Assert.Equal(100, progress);
            Assert.Contains("Verified INFO.TXT", log);
            Assert.False(savedBefore);
            // The saved log is RTF, so its text begins with the RTF header.
            Assert.StartsWith(@"{\rtf1", File.ReadAllText(SavedLog(offload, "card")));
            // The files grid is bound to a List<OffloadFile>; A001.MOV is picked because its
            // checksum covers the large file.
            var listed = ((System.Collections.Generic.List<OffloadFile>)files.DataSource).Single(f => f.Source.EndsWith("A001.MOV"));
            Assert.Equal(Md5(Path.Combine(card, "CLIPS", "A001.MOV")), listed.SourceChecksum);
            Assert.Equal(listed.SourceChecksum, listed.DestinationChecksum);
        }

        [Fact]
        public void LogsAreSavedInTheCommonFolderWhenItIsSet()
        {
            // The common log folder sits inside the test folder, so Dispose removes it too.
            string common = Directory.CreateDirectory(Path.Combine(folder, "logs")).FullName;
            UserSettings.Default.SaveLogToCommonFolder = true;
            UserSettings.Default.CommonFolderPath = common;
            UserSettings.Default.TickedDestinations = new StringCollection { dest1 };
            var main = new ShotPut_Controller(true);
            Ui.Drive(() => Ui.Run(main), () => Drop(main, card), () => Begin(main), () => WaitUntilOver(main), main.Close);
            Assert.True(File.Exists(SavedLog(common, "card")));
            // With the common folder set, no log is written into the offload folder itself.
            Assert.False(File.Exists(SavedLog(Path.Combine(dest1, "card"), "card")));
        }

        [Fact]
        public void CancelStopsAnOffloadAndClearQueueRemovesTheRowsNotInProcess()
        {
            // The slow card's one file is a pipe: its copy waits until another process writes to it.
            string slow = Directory.CreateDirectory(Path.Combine(folder, "slow")).FullName;
            // The pipe must exist before the drop, hence the wait for mkfifo to exit.
            System.Diagnostics.Process.Start("mkfifo", Path.Combine(slow, "A003.MOV")).WaitForExit();
            var main = new ShotPut_Controller(true);
            string canceled = null;
            int[] rows = new int[2];
            bool detailsShown = true;
            string[] statuses = null;
            // Steps: the slow card makes rows 0 and 1 and begins, and the card adds rows 2 and 3.
            // Row 2 is opened and canceled, and Clear Queue leaves only the two rows still in
            // process. Stop is pressed, then a write to the pipe lets the blocked copy return, so
            // those rows can end.
            Ui.Drive(() => Ui.Run(main),
                () => Drop(main, slow),
                () => Begin(main),
                () => Drop(main, card),
                () => Details(main, 2),
                () => Ui.Click(Ui.Open<FormOffloadDetails>(), "buttonCancel"),
                () => canceled = Ui.Find<Label>(Ui.Open<FormOffloadDetails>(), "labelStatus").Text,
                () => rows[0] = Queue(main).Rows.Count,
                () => Toolbar(main, "toolStripButtonClearQueue"),
                () => rows[1] = Queue(main).Rows.Count,
                () => detailsShown = Ui.Field<FormOffloadDetails>(main, "offloadWindow").Visible,
                () => Toolbar(main, "toolStripButtonStop"),
                () => System.Diagnostics.Process.Start("sh", "-c 'echo clip three > " + Path.Combine(slow, "A003.MOV") + "'"),
                () => WaitUntilOver(main),
                () => statuses = Statuses(main),
                main.Close);
            // The details window shows Canceled as soon as its cancel button is clicked.
            Assert.Equal("Canceled", canceled);
            // There are four rows before the clear, and two after it, for the slow card's
            // offloads, which were in process.
            Assert.Equal(new[] { 4, 2 }, rows);
            // The details window for a row that has been removed is no longer visible.
            Assert.False(detailsShown);
            Assert.Equal(new[] { "Canceled", "Canceled" }, statuses);
            // The canceled card was never copied, so neither destination has a card folder.
            Assert.False(Directory.Exists(Path.Combine(dest1, "card")) || Directory.Exists(Path.Combine(dest2, "card")));
        }

        [Fact]
        public void AutoModeWatchesForNewDrivesWhileItIsOn()
        {
            var main = new ShotPut_Controller(true);
            bool[] enabled = new bool[2];
            // The auto-mode checkbox in the settings dialog turns the main window's private
            // timerAuto on and off.
            Ui.Drive(() => Ui.Run(main),
                () => Ui.Find<CheckBox>(Ui.Field<ShotPut_Pro_Settings>(main, "settingsWindow"), "checkBoxAutoMode").Checked = true,
                () => enabled[0] = Ui.Field<System.Windows.Forms.Timer>(main, "timerAuto").Enabled,
                () => Ui.Find<CheckBox>(Ui.Field<ShotPut_Pro_Settings>(main, "settingsWindow"), "checkBoxAutoMode").Checked = false,
                () => enabled[1] = Ui.Field<System.Windows.Forms.Timer>(main, "timerAuto").Enabled,
                main.Close);
            Assert.Equal(new[] { true, false }, enabled);
        }

        [Fact]
        public void AboutChecksForUpdatesAndDeactivatesOnlyWhenConfirmed()
        {
            var main = new ShotPut_Controller(true);
            // With the default Answer of No, the update check only reports the current version,
            // and the deactivation question is declined.
            var messages = Ui.Drive(() => Ui.Run(main),
                () => Toolbar(main, "toolStripButtonAbout"),
                () => Ui.Click(Ui.Open<AboutShotPutPro>(), "buttonCheckForUpdates"),
                () => Ui.Click(Ui.Open<AboutShotPutPro>(), "buttonDeactivate"),
                main.Close);
            Assert.Equal(new[] { "You already have the most current version of ShotPut Pro (1.0.0)", "Are you sure you want to deactivate ShotPut Pro?" }, messages);

            // Picture puts the blank activation image in place for the confirmed deactivation and
            // deletes it afterwards.
            using (var picture = new Picture())
            {
                main = new ShotPut_Controller(true);
                // Answering Yes accepts the deactivation question; Drive sets Answer back to No in
                // its finally block.
                Ui.Answer = DialogResult.Yes;
                // There is no main.Close step here: for Drive to return, the run has to end by
                // itself after the confirmed deactivation.
                messages = Ui.Drive(() => Ui.Run(main),
                    () => Toolbar(main, "toolStripButtonAbout"),
                    () => Ui.Click(Ui.Open<AboutShotPutPro>(), "buttonDeactivate"));
                Assert.Equal("Are you sure you want to deactivate ShotPut Pro?", messages[0]);
                Assert.StartsWith("Successfull deactivation of ", messages[1]);
                // After deactivation, the serial hidden in the picture equals Activation's
                // BogusNumber.
                Assert.Equal(picture.Activation.BogusNumber(), picture.Activation.HiddenSerialNumber());
            }
        }

        [Fact]
        public void AnOffloadFailsWithoutRoomOrAWritableDestination()
        {
            // Each of the three instances signals once from its verification report, so the wait
            // ends when all three have reported.
            var done = new CountdownEvent(3);
            // A space check that always returns false makes this offload fail and write
            // "Insufficient space" to its log.
            var full = new OffloadInstance(card, dest1) { sufficientSpaceFunction = instance => false, reportVerificationFunction = instance => done.Signal() };
            // The destination is a folder that does not exist, and the offload fails without
            // moving any file out of the Waiting state.
            var locked = new OffloadInstance(card, Path.Combine(folder, "missing")) { reportVerificationFunction = instance => done.Signal() };
            // Its files can't be copied, as its folder would be below a file; only Offload() reports the end.
            int endReports = 0, endReportsBeforeVerification = -1;
            var failing = new OffloadInstance(card, dest1)
            {
                FullOffloadPath = new DirectoryInfo(Path.Combine(card, "INFO.TXT")),
                updateProgressFunction = instance => endReports += instance.processingTaskIsOver() ? 1 : 0,
                reportVerificationFunction = instance => { endReportsBeforeVerification = endReports; done.Signal(); }
            };
            // Each instance gets the same three calls in this order: worker thread, IN_PROCESS
            // status, then the start of copying.
            foreach (OffloadInstance instance in new[] { full, locked, failing })
            {
                instance.createWorkerThread();
                instance.Status = OffloadStatus.IN_PROCESS;
                instance.BeginOffloadingFiles();
            }
            // The test waits up to ten seconds for all three reports before checking any status.
            Assert.True(done.Wait(10000));
            Assert.Equal(OffloadStatus.FAILED, full.Status);
            Assert.Contains("Insufficient space", full.Log);
            Assert.Equal(OffloadStatus.FAILED, locked.Status);
            Assert.Equal(new[] { "Waiting", "Waiting", "Waiting" }, locked.AllFiles.Select(f => f.State));
            Assert.Equal(OffloadStatus.FAILED, failing.Status);
            // A count of zero at verification means no progress update reported the end before
            // verification.
            Assert.Equal(0, endReportsBeforeVerification);
        }
    }
}
