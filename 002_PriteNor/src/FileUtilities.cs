using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace PriteNor
{
    /// <summary>
    /// A collection of convenience methods for manipulating files
    /// </summary>
    public class FileUtilities
    {
        /// <summary>
        /// Returns the name of the given file without its extension.
        /// </summary>
        /// <param name="file">
        ///     The file to get the name.
        /// </param>
        /// <returns>
        ///     The file name without its extension.
        /// </returns>
        public static string FileNameSansFileExtension(FileInfo file)
        {
            string fileName = file.Name;
            fileName = Path.GetFileNameWithoutExtension(fileName);
            return fileName;
        }

        /// <summary>
        /// Escape the file path for bash commands.
        /// </summary>
        /// <param name="filePath">
        /// The file path to be escaped
        /// </param>
        /// <returns>
        /// The file path can be used safely in commands such as mv, ls, etc.
        /// </returns>
        public static string EscapeFilePath(string filePath)
        {
            // Only spaces are escaped. Other shell metacharacters pass through unchanged.
            filePath = filePath.Replace(" ", "\\ ");
            return filePath;
        }

        /// <summary>
        /// Reads the file at the path given and returns the resultant bytes.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>
        /// An array of bytes pulled from the file.
        /// </returns>
        public static byte[] BytesForFile(string filePath)
        {
            byte[] buff = null;
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            // Disposing the reader also closes the FileStream. The length is cast to int, so the
            // whole file must fit in one array.
            using (BinaryReader br = new BinaryReader(fs))
            {
                long numBytes = new FileInfo(filePath).Length;
                buff = br.ReadBytes((int)numBytes);
            }
            return buff;
        }

        /// <summary>
        /// Searched the bytes in the given array for the given pattern and returns variations of the pattern.
        /// </summary>
        /// <param name="bytes">
        /// The bytes to be searched.
        /// </param>
        /// <param name="patternLength">
        /// The length of the chunks to search in <code>bytes</code>.
        /// </param>
        /// <param name="indexesThatShouldMatch">
        /// The indexes of the given patterns which should be checked for variations (that should all be equal)
        /// </param>
        /// <returns>
        /// A array of strings of possible patterns that could be the pattern given.
        /// </returns>
        public static List<string> SearchBytesForPattern(byte[] bytes, int patternLength, List<int> indexesThatShouldMatch)
        {
            List<string> possiblePatterns = new List<string>();

            //This will go through the byte array, chunk by chunk, to see if the is a pattern.
            for (int i = 0; i < bytes.Count(); i++)
            {
                // Windows slide one byte at a time, and the last window ends at the final byte.
                // For bytes [5,7,5,9] with length 3 and indexes [0,2], "_5_7_5" is kept and
                // [7,5,9] is dropped.
                if (i + patternLength > bytes.Count())
                {
                    break;
                }
                string encodedNumber = "";
                string number = "";
                byte[] chunk = new byte[patternLength];
                try
                {
                    for (int j = 0; j < patternLength; j++)
                    {
                        chunk[j] = bytes[i + j];
                        encodedNumber += bytes[i + j].ToString();
                        number += string.Format("_{0}", bytes[i + j].ToString());
                    }

                    //check to see that the necessary numbers are the same.
                    string commonBase = "";
                    bool similar = true;
                    for (int k = 0; k < indexesThatShouldMatch.Count; k++)
                    {
                        // An empty commonBase marks the first index. Values are compared as
                        // decimal strings.
                        if (commonBase == "")
                        {
                            commonBase = chunk[indexesThatShouldMatch[k]].ToString();
                        }
                        else
                        {
                            string otherNum = chunk[indexesThatShouldMatch[k]].ToString();
                            if (!commonBase.Equals(otherNum))
                            {
                                similar = false;
                                break;
                            }
                        }
                    }

                    // Windows whose shared value is 0 are dropped. An empty index list keeps every
                    // window, and an index beyond the window throws and skips it.
                    if (similar && commonBase != "0")
                    {
                        possiblePatterns.Add(number);
                    }
                }
                catch { }
            }

            return possiblePatterns;
        }

        /// <summary>
        /// Finds the number of variation on a pattern string by reading in chunks and comparing the result.
        /// </summary>
        /// <param name="masterString">
        /// The string to be investigated.
        /// </param>
        /// <param name="substringLength">
        /// The substring lengths to check in <code>masterString</code>.
        /// </param>
        /// <param name="indexesThatShouldMatch">
        /// The pattern numbers in the chunks that should all yield the same number.
        /// </param>
        /// <returns>
        /// An array of pattern variations.
        /// </returns>
        public static List<string> SearchStringForSubstring(string masterString, int substringLength, List<int> indexesThatShouldMatch)
        {
            List<string> possiblePatterns = new List<string>();

            //For each of the letters in the string:
            for (int i = 0; i < masterString.Length; i++)
            {
                // The matching rules are the same as for bytes, applied to characters. For "12131"
                // with length 3 and indexes [0,2], "_1_2_1" and "_1_3_1" are kept.
                if (i + substringLength > masterString.Length)
                {
                    break;
                }
                string encodedNumber = "";
                string number = "";

                try
                {
                    //find a substring
                    for (int j = 0; j < substringLength; j++)
                    {
                        encodedNumber += masterString[i + j];
                        number += string.Format("_{0}", masterString[i + j]);
                    }

                    //check to see if the numbers should all be the same
                    string commonBase = "";
                    bool similar = true;
                    for (int k = 0; k < indexesThatShouldMatch.Count; k++)
                    {
                        if (commonBase == "")
                        {
                            commonBase = encodedNumber[indexesThatShouldMatch[k]].ToString();
                        }
                        else
                        {
                            string otherNum = encodedNumber[indexesThatShouldMatch[k]].ToString();
                            if (!commonBase.Equals(otherNum))
                            {
                                similar = false;
                                break;
                            }
                        }
                    }

                    //save it if it is possible.
                    if (similar && commonBase != "0")
                    {
                        possiblePatterns.Add(number);
                    }
                }
                catch { }
            }

            return possiblePatterns;
        }

        /// <summary>
        /// - Creates a unique file path for the given file path
        /// The given file path may or may not exist.
        /// </summary>
        /// <example>
        /// For a file /tmp/f.png which exists:
        /// <code>
        /// createUniqueFilePathForPath("/tmp/f.png");
        /// will return /tmp/f-2.png
        /// </code>
        /// </example>
        /// <param name="filePath">
        /// The for which file to create a unique path for.
        /// </param>
        /// <returns>
        /// A unique version of the given file path.
        /// </returns>
        public static string CreateUniqueFilePathForPath(string filePath)
        {
            //if we don't have to worry about uniqueness, we don't.
            if (!File.Exists(filePath))
            {
                return filePath;
            }
            
            FileInfo info = new FileInfo(filePath);
            string directory = info.Directory.FullName;
            string fileName = info.Name;
            string extension = info.Extension;
            fileName = FileNameSansFileExtension(info);

            //Start appending "-x" (where x is a number) to the file until we find a file that doesnt exist
            //For example:
            //      If file.png exists, we return file-2.png
            //      If file-2.png exists, we return file-3.png.
            int i = 2;
            // The counter is applied to the original name each time. If f.png and f-2.png exist,
            // the result is f-3.png. A backslash is used as the separator.
            while (File.Exists(filePath))
            {
                filePath = string.Format("{0}\\{1}-{2}", directory, fileName, i);
                if (extension.Length > 0 && !extension.Equals(fileName))
                {
                    if (extension[0] == '.')
                    {
                        filePath += extension;
                    }
                    else
                    {
                        filePath += string.Format(".{0}", extension);
                    }
                }

                i++;
            }

            return filePath;
        }

        /// <summary>
        /// Compares two paths based on their length and alphabetized order
        /// </summary>
        /// <example>
        /// For two strings path1 and path2
        /// <code>
        /// path1 = "/tmp/a/f";
        /// path2 = "/tmp/b";
        /// comparePathsByLength(path1, path2);
        /// </code>
        /// Will return 1, since path1.length &gt; path2.length
        /// </example>
        /// <param name="path1">The first path to compare</param>
        /// <param name="path2">The second path to compare</param>
        /// <returns>
        ///     -1 of path1 comes before path2,
        ///             path1 is shorter than path2 OR are shorter and alphabetically before path2
        ///     0 if path1 is exactly the same as path2
        ///     1 if path2 comes before path1,
        ///             path2 is shorter than path1 OR are shorter and alphabetically before path1
        /// </returns>
        public static int ComparePathsByLength(string path1, string path2)
        {
            // Null sorts before any string, and two nulls are equal.
            if (path1 == null && path2 == null)
            {
                return 0;
            }
            else if (path2 == null)
            {
                return 1;
            }
            else if (path1 == null)
            {
                return -1;
            }

            // Shorter paths come first. "/tmp/b" against "/tmp/a/f" gives -1 because 6 is less
            // than 8. Only equal lengths fall through to the culture-sensitive string comparison.
            int length = path1.Length.CompareTo(path2.Length);
            if (length != 0)
            {
                return length;
            }

            return path1.CompareTo(path2);
        }
    }
}
