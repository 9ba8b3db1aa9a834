/*
 * Reads a start timecode straight from the tail bytes of the AVCHD clip-information file found
 * beside a stream file. It falls back to "00:00:00:00" when the file is missing or too short, or
 * when the assembled text is not a valid timecode.
 */
using Renmera.Common;
using Renmera.Utilities;
using System;
using System.Linq;
using System.IO;

namespace PriteNor {
    public class PanasonicAVCHDUtilities:AVCHDUtilities {

        #region Panasonic Timecode Purpose methods

        public static String StartTimeCodeFromVideoFile(FileInfo videoFile) {
            return PanasonicAVCHDUtilities.StartTimeCodeFromClipFile(AVCHDUtilities.FindAVCHDClipFile(videoFile));
        }

        public static String StartTimeCodeFromClipFile(FileInfo clipFile) {
            String timecode = "00:00:00:00";//default return value

            try {
                String xmlFilePath = String.Format(@"{0}\{1}.xml", ImagineApplications.MyDocumentsPathForApplication(ImagineApplication.UNDEFINED), clipFile.Name);
                xmlFilePath = FileUtilities.CreateUniqueFilePathForPath(xmlFilePath);
                Byte[] bytes = FileUtilities.BytesForFile(clipFile.FullName);
                int count = bytes.Count();

                // The four bytes starting eight from the end are read in order and each passes
                // through IntegerToHex and CreateSMTPFormattedTime; they are joined in reverse, so
                // bytes b0 b1 b2 b3 become "b3:b2:b1:b0". A file under eight bytes gives a
                // negative index and the default.
                int index = count - 8;
                String timecodePartOne = TimecodeUtilities.CreateSMTPFormattedTime(ConversionUtilities.IntegerToHex(bytes[index++]));
                String timecodePartTwo = TimecodeUtilities.CreateSMTPFormattedTime(ConversionUtilities.IntegerToHex(bytes[index++]));
                String timecodePartThree = TimecodeUtilities.CreateSMTPFormattedTime(ConversionUtilities.IntegerToHex(bytes[index++]));
                String timecodePartFour = TimecodeUtilities.CreateSMTPFormattedTime(ConversionUtilities.IntegerToHex(bytes[index++]));
                String timecodeTest = String.Format("{0}:{1}:{2}:{3}", timecodePartFour, timecodePartThree, timecodePartTwo, timecodePartOne);
                // Only a string that passes the format check replaces the default.
                if (TimecodeUtilities.IsTimecodeSMTPFormatted(timecodeTest)) {
                    timecode = timecodeTest;
                }
            } catch {

            }

            return timecode;
        }
        #endregion
    }
}
