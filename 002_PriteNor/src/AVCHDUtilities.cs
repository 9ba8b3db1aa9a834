/*
 * Locates the clip-information file that sits beside an AVCHD stream file, runs an external
 * AVCHDReader program to turn such a clip file into XML, and can wipe a volume's root.
 * FindAVCHDClipFile produces the clip path that CreateAVCHDXmlFromClipFileAtLocation and the
 * subclass timecode reader consume. Every method reports failure by returning false or null
 * instead of throwing.
 */
using Renmera.Common;
using Renmera.Utilities;
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace PriteNor {
    public class AVCHDUtilities:VolumeUtilities {

        #region AVCHD utilities
        //AVCHD drives contain a few patterns common to Panasonic and Canon.  Panasonic often creates
        //all of the folders at all times, while Canon only creates a folder when the afvchd is
        //reformatted.
        #region General AVCHD
        public static bool ReformatAVCHD(DriveInfo drive) {//delete everything under the root
            // Any exception ends the wipe at once with false, so folders or files already removed
            // stay removed and the rest remain.
            try {
                String[] rootFolders = Directory.GetDirectories(drive.Name);
                foreach (String root in rootFolders) {
                    Directory.Delete(root, true);
                }
                foreach (String file in Directory.GetFiles(drive.Name)) {
                    File.Delete(file);
                }

            } catch {
                return false;
            }
            return true;
        }
        #region AVCHDXmlCreation
        public static FileInfo FindAVCHDClipFile(FileInfo videoFile) {
            // Both checks are case-sensitive substring tests; for ...\BDMV\STREAM\00001.MTS the
            // result is ...\BDMV\CLIPINF\00001.CPI, returned without checking that it exists.
            if (videoFile.FullName.Contains(@"\BDMV\STREAM\") && videoFile.FullName.Contains(".MTS")) {
                String AVCHDClip = videoFile.FullName;
                AVCHDClip = AVCHDClip.Replace(".MTS", ".CPI");
                AVCHDClip = AVCHDClip.Replace(@"\BDMV\STREAM\", @"\BDMV\CLIPINF\");
                FileInfo AVCHDReaderClipFile = new FileInfo(AVCHDClip);
                return AVCHDReaderClipFile;
            }
            return null;
        }

        public static bool CreateAVCHDXmlFromClipFileAtLocation(FileInfo clipFile, String outputLocation) {
            try {
                using (Process myProcess = new Process()) {


                    String clipPath = FileUtilities.EscapeFilePath(clipFile.FullName);
                    String xmlPath = FileUtilities.EscapeFilePath(outputLocation);
                    String args = String.Format("{0} {1}", clipPath, xmlPath);
                    ProcessStartInfo info = new ProcessStartInfo("AVCHDReader", args);
                    info.CreateNoWindow = true;
                    info.UseShellExecute = false;
                    myProcess.StartInfo = info;

                    myProcess.StartInfo.RedirectStandardOutput = true;

                    myProcess.StartInfo.FileName = "AVCHDReader";

                    myProcess.Start();
                    // Standard output is read to the end before waiting, since a redirected pipe
                    // that fills up would block the child and WaitForExit would never return.
                    myProcess.StandardOutput.ReadToEnd();
                    myProcess.WaitForExit();
                    // The reader's exit code is not looked at; success means only that the output
                    // file now exists, and a missing executable lands in the catch and yields
                    // false.
                    if (File.Exists(outputLocation)) {
                        return true;
                    }
                }
            } catch {
            }
            return false;
        }
        #endregion
        #endregion

        #endregion
    }
}
