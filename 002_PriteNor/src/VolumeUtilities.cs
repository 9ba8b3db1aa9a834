using System.IO;

namespace PriteNor
{
    public enum VolumeType
    {
        UNKNOWN_DRIVE,
        AVCHD_DRIVE,
        JVC_QT_DRIVE
    }

    public class VolumeUtilities
    {
        /// <summary>
        /// An AVCHD card has PRIVATE\AVCHD\BDMV under its root, a JVC QuickTime card PRIVATE\JVC\CQAV.
        /// </summary>
        public static VolumeType FindTypeOfDrive(DriveInfo drive)
        {
            string root = drive.RootDirectory.FullName;
            if (Directory.Exists(Path.Combine(root, "PRIVATE", "AVCHD", "BDMV")))
            {
                return VolumeType.AVCHD_DRIVE;
            }
            if (Directory.Exists(Path.Combine(root, "PRIVATE", "JVC", "CQAV")))
            {
                return VolumeType.JVC_QT_DRIVE;
            }
            return VolumeType.UNKNOWN_DRIVE;
        }

        /// <summary>
        /// Deletes the card's content by its type; an unknown drive is left alone.
        /// </summary>
        public static bool ReformatDrive(DriveInfo drive)
        {
            switch (FindTypeOfDrive(drive))
            {
                case VolumeType.AVCHD_DRIVE:
                    return AVCHDUtilities.ReformatAVCHD(drive);
                case VolumeType.JVC_QT_DRIVE:
                    return JVCQTUtilities.ReformatJVCQT(drive);
            }
            return false;
        }
    }
}
