/*
 * Runs two xUnit fixtures. UpdateCheckTests writes a products row keyed by ShotPut Pro's product
 * number into a MySQL database, checks how ActivationForm and Activation report newer, equal and
 * absent versions, and always removes the row in finally. CardUtilitiesTests gives each test its
 * own temporary folder, writes small card and XML fixtures there, and checks PriteNor's timecode,
 * XML and file-name helpers, including that they close the files they read.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MySqlConnector;
using PriteNor;
using Xunit;

namespace Tests
{
    public class UpdateCheckTests
    {
        /// <summary>
        /// Puts a products row of the test's own for ShotPut Pro into the activation-server stand-in.
        /// </summary>
        static void SetServerVersion(string version)
        {
            using (var connection = new MySqlConnection("Server=activation.vendor.example;Database=activation_store;User ID=<db-login>;Password=<db-password>"))
            {
                connection.Open();
                // The DELETE runs first so there is at most one row. The INSERT selects from DUAL
                // only when the version is not null, so SetServerVersion(null) just clears the
                // row.
                var command = new MySqlCommand("DELETE FROM products WHERE products_model = @model; INSERT INTO products (products_model, version) SELECT @model, @version FROM DUAL WHERE @version IS NOT NULL", connection);
                command.Parameters.AddWithValue("@model", ImagineApplications.ApplicationProductNumber(ImagineApplication.SHOTPUT_PRO));
                command.Parameters.AddWithValue("@version", version);
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void CheckForUpdatesComparesTheServersVersion()
        {
            var form = new ActivationForm(ImagineApplication.SHOTPUT_PRO);
            string[] parts = Application.ProductVersion.Split('.');
            // Raises only the first part of the version, so "1.2.3" becomes "2.2.3".
            string newer = string.Join(".", parts.Select((p, i) => i == 0 ? (int.Parse(p) + 1).ToString() : p));
            try
            {
                // An equal version has to produce the "already current" message, and a higher one
                // the "newer version" message that quotes it.
                SetServerVersion(Application.ProductVersion);
                var current = Ui.Drive(form.CheckForUpdates);
                SetServerVersion(newer);
                var available = Ui.Drive(form.CheckForUpdates);
                Assert.StartsWith("You already have the most current version of ShotPut Pro", Assert.Single(current));
                Assert.StartsWith(string.Format("A newer version ({0}) is available", newer), Assert.Single(available));
            }
            finally
            {
                // Clearing the row in finally keeps a failed assertion from leaving a version
                // behind for later runs.
                SetServerVersion(null);
            }
        }

        [Fact]
        public void VersionsAreComparedPartByPart()
        {
            var activation = new Activation(ImagineApplication.SHOTPUT_PRO);
            string version = Application.ProductVersion;
            try
            {
                SetServerVersion("0." + version);
                Assert.True(activation.UpdatesAvailableForApplication(ImagineApplication.SHOTPUT_PRO));
                // Replaces the first part with 0, so "1.2.3" becomes "0.2.3"; the test expects no
                // update.
                SetServerVersion("0" + version.Substring(version.IndexOf('.')));
                Assert.False(activation.UpdatesAvailableForApplication(ImagineApplication.SHOTPUT_PRO));
                SetServerVersion(null);
                // With no row for the product, the current version is expected to read "0.0.0".
                Assert.Equal("0.0.0", activation.CurrentVersionForApplication(ImagineApplication.SHOTPUT_PRO));
            }
            finally
            {
                SetServerVersion(null);
            }
        }
    }

    public class CardUtilitiesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random folder, and
        /// Dispose deletes it with all its contents.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(folder, true);

        FileInfo Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return new FileInfo(path);
        }

        /// <summary>
        /// Opens the file for this process alone, which fails while a stream that the code left open holds it.
        /// </summary>
        static void AssertReleased(FileInfo file) => File.Open(file.FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

        /// <summary>
        /// {0} takes the drop-frame flag; the XML has no other braces, so string.Format leaves the
        /// rest unchanged.
        /// </summary>
        const string JvcXml = @"<Root>
  <VideoFormat><A/><Rate x=""1"" rate=""29.97p""/></VideoFormat>
  <MetaData><Base umid=""060A2B34""/><B/><C/><D/><Timecode start=""01023015"" base=""30"" drop=""{0}""/></MetaData>
</Root>";

        [Fact]
        public void JvcXmlGivesTimecodeFrameRateAndUmid()
        {
            FileInfo drop = Write("drop.XML", string.Format(JvcXml, "true"));
            FileInfo nonDrop = Write("nondrop.XML", string.Format(JvcXml, "false"));
            FileInfo missing = new FileInfo(Path.Combine(folder, "missing.XML"));

            // Start "01023015" becomes "01:02:30;15" when drop-frame and "01:02:30:15" when not;
            // only the separator before the frames differs.
            Assert.Equal("01:02:30;15", JVCQTUtilities.StartTimecodeFromXmlFile(drop));
            Assert.Equal("01:02:30:15", JVCQTUtilities.StartTimecodeFromXmlFile(nonDrop));
            // A missing file is expected to give a zero timecode rather than throw, and a null
            // UMID.
            Assert.Equal("00:00:00:00", JVCQTUtilities.StartTimecodeFromXmlFile(missing));
            // A rate of "25p" gives 25, and "29.97p" with base 30 gives 30.
            Assert.Equal(25, JVCQTUtilities.FindFrameRate(Write("25p.XML", JvcXml.Replace("29.97p", "25p"))));
            Assert.Equal(30, JVCQTUtilities.FindFrameRate(drop));
            Assert.Equal("060A2B34", JVCQTUtilities.ExtractUMIDValueFromXmlFile(drop));
            Assert.Null(JVCQTUtilities.ExtractUMIDValueFromXmlFile(missing));
            // A video file with no matching XML beside it also gives the zero timecode.
            Assert.Equal("00:00:00:00", JVCQTUtilities.StartTimecodeFromVideoFile(new FileInfo(Path.Combine(folder, "A001.MOV"))));
        }

        [Fact]
        public void PanasonicTimecodeComesFromTheMappedClipFile()
        {
            // Without MONO_IOMAP a name holding backslashes is one file, so the card's folders stand in its name.
            string card = Path.Combine(folder, @"CARD\PRIVATE\AVCHD\BDMV\");
            File.WriteAllBytes(card + @"CLIPINF\00001.CPI", new byte[] { 9, 9, 0x15, 0x30, 0x12, 0x01, 0, 0, 0, 0 });
            File.WriteAllBytes(card + @"CLIPINF\00002.CPI", new byte[] { 0x1A, 0x30, 0x12, 0x01, 0, 0, 0, 0 });

            // An .MTS file under STREAM maps to the CPI file with the same number under CLIPINF;
            // any other extension gives null.
            Assert.Equal(card + @"CLIPINF\00001.CPI", AVCHDUtilities.FindAVCHDClipFile(new FileInfo(card + @"STREAM\00001.MTS")).FullName);
            Assert.Null(AVCHDUtilities.FindAVCHDClipFile(new FileInfo(card + @"STREAM\00001.MOV")));
            Assert.Equal("01:12:30:15", PanasonicAVCHDUtilities.StartTimeCodeFromVideoFile(new FileInfo(card + @"STREAM\00001.MTS")));
            // Reading the timecode must have closed the CPI file again.
            AssertReleased(new FileInfo(card + @"CLIPINF\00001.CPI"));
            // The second CPI file is expected to give the zero timecode, and so is an .MTS file
            // outside the card's folder layout.
            Assert.Equal("00:00:00:00", PanasonicAVCHDUtilities.StartTimeCodeFromVideoFile(new FileInfo(card + @"STREAM\00002.MTS")));
            Assert.Equal("00:00:00:00", PanasonicAVCHDUtilities.StartTimeCodeFromVideoFile(new FileInfo(Path.Combine(folder, "00001.MTS"))));
        }

        [Fact]
        public void AvchdReaderWritesTheClipXml()
        {
            FileInfo clip = Write("00001.CPI", "clip");
            string xml = Path.Combine(folder, "00001.xml");

            // Success returns true and writes an XML whose ClipFile holds the CPI file's name; a
            // missing clip returns false.
            Assert.True(AVCHDUtilities.CreateAVCHDXmlFromClipFileAtLocation(clip, xml));
            Assert.Equal("00001.CPI", XmlUtilities.FindXmlTagInnerText(xml, "ClipFile"));
            Assert.False(AVCHDUtilities.CreateAVCHDXmlFromClipFileAtLocation(new FileInfo(Path.Combine(folder, "none.CPI")), Path.Combine(folder, "none.xml")));
        }

        [Fact]
        public void XmlUtilitiesBuildReadAndEmptyNodes()
        {
            var document = new XmlDocument();
            // OrderedDictionary keeps insertion order, so the read-back keys must keep "Name"
            // before "Frames". The integer 30 comes back as the string "30".
            var children = new OrderedDictionary { { "Name", "A001" }, { "Frames", 30 } };
            XmlElement clip = XmlUtilities.CreateElement(ref document, children, "Clip");
            document.AppendChild(document.CreateElement("Root")).AppendChild(clip);
            var read = XmlUtilities.DictionaryFromXmlNode(clip);
            Assert.Equal(new[] { "Name", "Frames" }, read.Keys.Cast<string>());
            Assert.Equal("30", read["Frames"]);

            FileInfo file = Write("doc.xml", "<Root><ClipA>1</ClipA><Other><ClipInfo a=\"1\">2</ClipInfo></Other><ClipB>3</ClipB></Root>");
            // Of ClipA, ClipInfo and ClipB, the name "Clip" is expected to find ClipB; the file
            // must be released after both a hit and a miss.
            Assert.Equal("ClipB", XmlUtilities.FindXmlTagNode(file, "Clip").Name);
            Assert.Null(XmlUtilities.FindXmlTagNode(file, "Missing"));
            AssertReleased(file);
            Assert.Equal("2", XmlUtilities.FindXmlTagInnerText(file, "ClipInfo"));
            Assert.Null(XmlUtilities.FindXmlTagInnerText(file, "Missing"));
            AssertReleased(file);

            var loaded = new XmlDocument();
            loaded.Load(file.FullName);
            XmlUtilities.DeleteChildNode("ClipInfo", loaded.DocumentElement);
            // ClipInfo is expected to stay as an empty element, with its text and its attribute
            // removed.
            Assert.Equal("<Root><ClipA>1</ClipA><Other><ClipInfo></ClipInfo></Other><ClipB>3</ClipB></Root>", loaded.DocumentElement.OuterXml);
        }

        [Fact]
        public void FileAndDirectoryUtilitiesMakeUniqueAndSafeNames()
        {
            FileInfo file = Write("f.png", "");
            // A path that does not exist is returned unchanged. An existing one gets "-2" before
            // its extension, or at the end when it has none, as with "README-2".
            Assert.Equal(Path.Combine(folder, "g.png"), FileUtilities.CreateUniqueFilePathForPath(Path.Combine(folder, "g.png")));
            Assert.Equal(folder + @"\f-2.png", FileUtilities.CreateUniqueFilePathForPath(file.FullName));
            Assert.Equal("f", FileUtilities.FileNameSansFileExtension(file));
            FileInfo readme = Write("README", "");
            Assert.Equal(folder + @"\README-2", FileUtilities.CreateUniqueFilePathForPath(readme.FullName));
            Assert.Equal("README", FileUtilities.FileNameSansFileExtension(readme));
            Assert.Equal(@"/a\ b", FileUtilities.EscapeFilePath("/a b"));
            // "/tmp/a/f" (8 characters) against "/tmp/b" (6) gives 1. Two paths of 6 characters
            // give -1, not 0.
            Assert.Equal(1, FileUtilities.ComparePathsByLength("/tmp/a/f", "/tmp/b"));
            Assert.Equal(-1, FileUtilities.ComparePathsByLength("/tmp/a", "/tmp/b"));

            string photos = Path.Combine(folder, "photos");
            Assert.Equal(photos, DirectoryUtilities.createUniqueDirectoryPathForPath(photos));
            Assert.Equal(photos + "-2", DirectoryUtilities.createUniqueDirectoryPathForPath(photos));
            Assert.Equal("ThisIsABadFilename", DirectoryUtilities.createFatCompliantString("This:Is:A.Bad/Filename"));

            file.IsReadOnly = true;
            // A new FileInfo is read because FileInfo caches attributes, and the old instance
            // would still report read-only.
            Assert.True(DirectoryUtilities.unlockDirectory(new DirectoryInfo(folder)));
            Assert.False(new FileInfo(file.FullName).IsReadOnly);
        }

        [Fact]
        public void ADriveWithoutACardFolderIsUnknown()
        {
            Assert.Equal(VolumeType.UNKNOWN_DRIVE, VolumeUtilities.FindTypeOfDrive(new DriveInfo("/")));
        }
    }
}
