using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;


namespace PriteNor
{
    /// <summary>
    /// <code>DirectoruUtilities</code> is a helper class which can create unique directories, give the user read/write access, 
    /// and verify a directory is valid to send to camera.
    /// </summary>
    public class DirectoryUtilities
    {
        /// <summary>
        /// <code>DirectoryUtilites</code> basic constructor
        /// </summary>
        public DirectoryUtilities()
        {
        }

        /// <summary>
        /// Create a unique for the specified directory.
        /// </summary>
        /// <example>
        /// This example creates "/tmp/photos" directory
        /// This example creates "/tmp/photos-2" directory
        /// This example creates "/tmp/photos-3" directory
        /// This example creates "/tmp/photos-4" directory
        /// This example creates "/tmp/photos-5" directory
        /// <code>
        /// DirectoryUtilities.createUniqueDirectoryPathForPath("/tmp/photos");
        /// DirectoryUtilities.createUniqueDirectoryPathForPath("/tmp/photos");
        /// DirectoryUtilities.createUniqueDirectoryPathForPath("/tmp/photos");
        /// DirectoryUtilities.createUniqueDirectoryPathForPath("/tmp/photos");
        /// DirectoryUtilities.createUniqueDirectoryPathForPath("/tmp/photos");
        /// </code>
        /// </example>
        /// <param name="directoryPath">
        ///     A valid directory path that you would like to check is unique
        /// </param>
        /// <returns>
        ///     A directory path is guaranteed to be unique
        /// </returns>
        public static string createUniqueDirectoryPathForPath(string directoryPath)
        {
            String path = directoryPath;
            int i = 2;
            // Numbering starts at 2: photos, then photos-2, then photos-3.
            while (Directory.Exists(path))
            {
                // The suffix is always added to the original path, so photos-2 is followed by
                // photos-3, not photos-2-3.
                path = string.Format("{0}-{1}", directoryPath, i);
                i++;
            }

            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Placeholder for opening the system's directory browser; currently no browser is shown.
        /// </summary>
        /// <param name="message">
        ///     String to for the title of the directory broswer.
        /// </param>
        /// <returns>
        ///     An empty string.
        /// </returns>
        public static string openExplorerBrowser(string message)
        {
            return "";
        }

        /// <summary>
        /// Creates a directory compliant version of the given string.
        /// </summary>
        /// <example>
        /// createFatCompliantString("This:Is:A:Bad:Filename") will return "ThisIsABadFilename"
        /// </example>
        /// <param name="input">
        /// The String to be converted to a FAT32 compliant directory string.
        /// </param>
        /// <returns>
        /// A fat32 compliant String.
        /// </returns>
        public static string createFatCompliantString(string input)
        {
            string output = "";

            foreach (char c in input)
            {
                // The char is widened to its code. For example, "a.b:c" gives "abc", and empty
                // input gives "".
                if (validFatDirectoryAscii(c))
                {
                    output += c.ToString();
                }
            }
            return output;
        }
        
        /// <summary>
        /// Checks if the character set <code>asciiNum</code> maps to is valid for a fat32 directory name.
        /// </summary>
        /// <example>
        /// For the ">" character, which maps to 62.
        /// <code>
        /// validFatDirectoryASCII(62);
        /// </code>
        /// will return false;
        /// </example>
        /// <param name="asciiNum">
        /// The character set to be checked, specified by numerical character map
        /// </param>
        /// <returns>
        /// True if <code>asciNum</code> maps to an acceptable character.
        /// </returns>
        public static bool validFatDirectoryAscii(int asciiNum)
        {
            // Codes 0 to 31 are control characters and are rejected. Characters above 127 are
            // accepted.
            if (asciiNum / 32 == 0)
                return false;
            switch (asciiNum)
            {
                case 34:
                    return false;  // "
                case 42:       // *
                    return false;
                case 43:       // +
                    return false;
                case 44:       // ,
                    return false;
                case 46:       // .
                    return false;
                case 47:       // /
                    return false;
                case 58:       // : 
                    return false;
                case 59:       // ;
                    return false;
                case 60:       // <
                    return false;
                case 61:       // =
                    return false;
                case 62:       // >
                    return false;
                case 63:       // ?
                    return false;
                case 91:       // [
                    return false;
                case 92:       // \
                    return false;
                case 93:       // ]
                    return false;
                case 124:       // |
                    return false;
                // Code 127 is the DEL control character.
                case 127:
                    return false;

            }
            return true;
        }

        /// <summary>
        /// Removes the read-only flag on the files in the given directory.
        /// </summary>
        /// <example>
        /// For a directory at "/tmp/myDirectory":
        /// <code>
        /// unlockDirectory(new DirectoryInfo("/tmp/myDirectory"));
        /// </code>
        /// will remove the flag for every file in the directory and its subdirectories.
        /// </example>
        /// <param name="dir">
        /// The directory to be unlocked.
        /// </param>
        /// <returns>
        /// True on succcess.
        /// </returns>
        public static bool unlockDirectory(DirectoryInfo dir)
        {
            try
            {
                // The search covers all subdirectories. A failure returns false, and files already
                // changed stay writable.
                foreach (string file in Directory.GetFiles(dir.FullName, "*", SearchOption.AllDirectories))
                {
                    var fi = new FileInfo(file);
                    fi.IsReadOnly = false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Gives the current user access to to the directory given.
        /// </summary>
        /// <example>
        /// For a directory at "/tmp/myDirectory":
        /// <code>
        /// addSelfToAccessControlGroupForDirectory("/tmp/myDirectory");
        /// </code>
        /// will grant the user full acces.
        /// <param name="directory">
        /// The directory the user needs full access to.
        /// </param>
        /// <returns>
        /// True on succcess.
        /// </returns>
        /// </example>
        public static bool addSelfToAccessControlGroupForDirectory(string directory)
        {
            // Get the current process owner
            var user = WindowsIdentity.GetCurrent();

            // create a new FileSystemAccessRule instance  
            var fileSystemAccessRule = new FileSystemAccessRule(user.Name,
                System.Security.AccessControl.FileSystemRights.FullControl, 
                System.Security.AccessControl.AccessControlType.Allow);

            var directorySecurity = Directory.GetAccessControl(directory);
            directorySecurity.GetAccessRules(true, true, typeof(NTAccount));
            // The rule is added to the existing ACL rather than replacing it. With no inheritance
            // flags it covers the directory itself, not its contents. Errors propagate, so true
            // means the ACL was written.
            directorySecurity.AddAccessRule(fileSystemAccessRule);
            Directory.SetAccessControl(directory, directorySecurity);

            return true;
        }
    }
}
