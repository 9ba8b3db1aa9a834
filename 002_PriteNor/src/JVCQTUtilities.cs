/*
 * Works on removable cards whose clips sit in a CLIP folder and whose XML sidecars sit in a
 * matching INFO folder. It can empty such a card while keeping its folder skeleton and media-info
 * XML, find the sidecar that matches a clip, and read a start timecode, a frame rate and a umid
 * attribute from it. The readers go through XmlUtilities.FindXmlTagNode and pick children and
 * attributes by fixed position. Each wraps its work in a catch and returns a default (a zero
 * timecode, 30, or null) when the layout differs.
 */
using Renmera.Common;
using Renmera.Utilities;
using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace PriteNor {
    public class JVCQTUtilities:VolumeUtilities {

        #region JVC Reformatting
        public static bool ReformatJVCQT(DriveInfo drive) {
            // Anything but a removable drive is refused before the disk is touched.
            if (!drive.DriveType.Equals(DriveType.Removable)) {
                return false;
            }
            bool success = false;
            String oldVolumeName = drive.VolumeLabel;
            try {
                //for some reason, using the drive gets me nothing.  need to rebuild it.
                DirectoryInfo topLevelFolder = new DirectoryInfo(drive.Name);
                // Folders whose path ends in one of the five kept names survive, and every other
                // folder at any depth is deleted; an entry that fails, such as one already gone
                // with its parent, is skipped by the inner catch.
                String[] directories = Directory.GetDirectories(topLevelFolder.FullName, "*", SearchOption.AllDirectories);
                foreach (String i in directories) {
                    try {
                        if (i.EndsWith("PRIVATE") || i.EndsWith("JVC") || i.EndsWith("CQAV") || i.EndsWith("CLIP") || i.EndsWith("INFO")) {
                            continue;
                        }
                        Directory.Delete(i, true);
                    } catch (Exception e) {
                    }
                }

                // Listed after the folder pass, so only files in surviving folders are seen; any
                // path containing MEDIAINF.XML is kept.
                String[] files = Directory.GetFiles(topLevelFolder.FullName, "*.*", SearchOption.AllDirectories);
                foreach (String file in files) {
                    if (!file.Contains("MEDIAINF.XML")) {
                        File.Delete(file);
                    }

                }
                String[] xmlFiles = Directory.GetFiles(topLevelFolder.FullName, "MEDIAINF.XML", SearchOption.AllDirectories);
                foreach (String metaPath in xmlFiles) {
                    XmlDocument metaData = new XmlDocument();
                    metaData.XmlResolver = null;
                    metaData.Load(metaPath);
                    XmlElement rootNode = metaData.DocumentElement;
                    foreach (XmlNode node in rootNode.ChildNodes) {
                        // Nodes whose name contains ClipInfo are emptied rather than removed, so
                        // the file keeps its element structure but loses the clip entries.
                        XmlUtilities.DeleteChildNode("ClipInfo", node);
                    }
                    metaData.Save(metaPath);
                }
                success = true;
            } catch {
            }

            // The label is written back whether or not the wipe succeeded.
            drive.VolumeLabel = oldVolumeName;
            return success;
        }

        public static FileInfo FindJVCQTXmlFile(FileInfo videoFile) {
            try {//may fail if the files aren't named in accordance
                FileInfo foundXmlFile = null;
                String fullName = videoFile.FullName.ToUpper();
                String name = videoFile.Name.ToUpper();
                //make sure the file is in the right spot
                if (!fullName.Contains(String.Format(@"\PRIVATE\JVC\CQAV\CLIP\{0}", name))) {
                    return null;
                }
                DirectoryInfo clipsFolder = new DirectoryInfo(videoFile.DirectoryName);
                String info = clipsFolder.FullName.Replace(@"\PRIVATE\JVC\CQAV\CLIP", @"\PRIVATE\JVC\CQAV\INFO");
                DirectoryInfo infoFolder = new DirectoryInfo(info);
                // Keeps the last .XML file whose name contains the clip's base name; for A001.MOV
                // both A001.XML and A001M01.XML qualify, and a missing INFO folder throws into the
                // catch.
                foreach (FileInfo file in infoFolder.GetFiles("*.*", SearchOption.TopDirectoryOnly)) {
                    if (file.Extension.ToUpper().Equals(".XML") && file.Name.Contains(StringUtilities.RemoveFileExtension(videoFile.Name))) {
                        foundXmlFile = file;
                    }
                }
                return foundXmlFile;
            } catch {
            }

            return null;
        }

        public static String StartTimecodeFromVideoFile(FileInfo videoFile) {
            return StartTimecodeFromXmlFile(JVCQTUtilities.FindJVCQTXmlFile(videoFile));
        }
        public static String StartTimecodeFromXmlFile(FileInfo xmlFile) {
            String stringTimecode = "";
            try {

                XmlNode metaNode = XmlUtilities.FindXmlTagNode(xmlFile, "MetaData");
                // The fifth child of MetaData; its first attribute holds the timecode digits and
                // its third the drop-frame flag.
                XmlNode timeCode = metaNode.ChildNodes[4];

                XmlAttributeCollection attributes = timeCode.Attributes;
                String separator = ":";

                String hexTimecode = attributes[0].Value;
                String dropframe = attributes[2].Value;

                if (dropframe.Contains("true")) {
                    separator = ";";
                }
                // Copies the digits in pairs with a separator between pairs, using ';' before the
                // last pair for drop frame: "01020304" becomes "01:02:03;04", or "01:02:03:04"
                // when the flag lacks "true". An odd length throws and the default is used.
                for (int i = 0; i < hexTimecode.Length; i += 2) {
                    stringTimecode = stringTimecode + hexTimecode[i];
                    stringTimecode = stringTimecode + hexTimecode[i + 1];
                    if (i + 2 < hexTimecode.Length) {
                        if (i == 4) {
                            stringTimecode += separator;
                        } else {
                            stringTimecode += ":";
                        }
                    }
                }
            } catch {
                // Also reached when xmlFile is null or has no MetaData node, since FindXmlTagNode
                // then returns null.
                stringTimecode = "00:00:00:00";//default return value
            }
            return stringTimecode;
        }

        public static int FindFrameRate(FileInfo xmlFile) {
            try {

                XmlNode metaNode = XmlUtilities.FindXmlTagNode(xmlFile, "VideoFormat");
                XmlNode frameNode = metaNode.ChildNodes[1];

                XmlAttributeCollection attributes = frameNode.Attributes;


                // The second attribute of VideoFormat's second child carries the rate text.
                String framerateSTG = attributes[1].Value;

                double rateDoubleWithGarbage = StringUtilities.RemoveNonNumericsFromStringWithDecimalPlace(framerateSTG);
                // Math.Round goes to the nearest integer, with exact halves going to the even one,
                // so 29.97 gives 30 and 59.94 gives 60.
                int rate = (int)Math.Round(rateDoubleWithGarbage);
                return rate;
            } catch {
            }
            // Any failure, including a missing VideoFormat node, gives 30.
            return 30;
        }

        public static String ExtractUMIDValueFromXmlFile(FileInfo xmlFile) {
            try {
                XmlNode metaNode = XmlUtilities.FindXmlTagNode(xmlFile, "MetaData");
                XmlNode baseNode = metaNode.ChildNodes[0];
                XmlAttributeCollection attributes = baseNode.Attributes;

                // GetNamedItem yields null when there is no umid attribute, and the resulting
                // exception makes the method return null.
                String umid = attributes.GetNamedItem("umid").Value;
                return umid;

            } catch {
            }

            return null;
        }
        #endregion

    }
}
