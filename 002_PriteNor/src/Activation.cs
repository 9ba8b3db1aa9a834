using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Security.Principal;
using MySQLDriverCS;


namespace PriteNor
{
    /// <summary>
    /// The <code>Activation</code> handles serial number activation at the beginning of an application launch
    /// and deactivation of the program on uninstall.  The serial number is checked against the
    /// activation server.  
    /// </summary>
    public class Activation
    {
        #region activation server static variables
        /// <summary>
        /// The MySQL server address
        /// </summary>
        private static string activationServer = "activation.vendor.example";
        /// <summary>
        /// The Database on the server to check
        /// </summary>
        private static string activationDatabase = "activation_store";
        /// <summary>
        /// The login on the server
        /// </summary>
        private static string login = "<db-login>";
        /// <summary>
        /// The password on the server
        /// </summary>
        private static string password = "<db-password>";
        #endregion activation server static variables
        
        #region color values
        /// <summary>
        /// The total value of a color in hex
        /// </summary>
        private const int baseColorValue = 255;
        #endregion color values
        
        #region hidden information
        /// <summary>
        /// The rows in an activation picture which the hidden data is contained.
        /// </summary>
        private const int serialNumberRow = 0;
        /// <summary>
        /// Each row value is passed as the x coordinate to SetPixel and GetPixel, and the character
        /// or digit index is the y coordinate. Row 0 holds one gray pixel per serial character.
        /// Rows 1 and 2 each hold three pixels carrying nine base-255 digits.
        /// </summary>
        private const int macAddressRow = 1;
        private const int convertedMacAddressRow = 2;
        /// <summary>
        /// The length of the serial number.  Currently set to what our serial numbers at least should be.
        /// </summary>
        private const int serialNumberLength = 18;
        #endregion hidden information
        
        #region activation/deactivation variables
        //the serial registry key
        private static string serialRegistryKey = "Serial";

        /// <summary>
        /// A 18 digit serial number full of 0s, invalid
        /// </summary>
        private static string bogusNumber = "000000000000000000";
        #endregion activation/deactivation variables
        
        //the run time app this object is attached to
        private ImagineApplication application;
        
        //a property list image with embedded activation information
        private string dataPicture = "ImagineLogo.bmp";

        /// <summary>
        /// The serial number supplied for deactivation on the server.
        /// </summary>
        public string suppliedSerialNumber = "0000";


        #region setup
        /// <summary>
        /// Creates a new activation object for a run-time application.
        /// </summary>
        /// <example>
        /// For an <code>app</code> runtime application:
        /// <code>
        /// Activation activation = new Activation(app);
        /// //This activation can now be used to activate or deactivate the runtime application.
        /// activation.activateApplication();
        /// </code>
        /// </example>
        /// <param name="app">
        /// The runtime application this activation will activate or deactivate
        /// </param>
        public Activation(ImagineApplication app)
        {
            this.application = app;
        }
        #endregion setup

        /// <summary>
        /// Escapes a value for use inside a quoted MySQL string literal.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // A null value stays null, and concatenating null into the query gives an empty
            // literal ''.
            if (value == null)
            {
                return null;
            }
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again. For example, O'Neil becomes O\'Neil.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        #region check/verify database
        /// <summary>
        /// Check to see if there is a least an active internet connection to the activation server.
        /// </summary>
        /// <returns></returns>
        public bool CheckForInternetConnectivity()
        {
            // The test is a real open with the activation credentials. Any exception counts as no
            // connectivity.
            try
            {
                bool connectionMade = false;
                MySQLConnectionString connectionString = new MySQLConnectionString(Activation.activationServer, Activation.activationDatabase, Activation.login, Activation.password);
                MySQLConnection connection = new MySQLConnection(connectionString.AsString);
                connection.Open();
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connectionMade = true;
                }
                connection.Close();
                return connectionMade;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Check the MySQL database to see if the serial number is active on the server or not.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public bool CheckDatabaseForSerialNumber(string serialNumber)
        {
            try
            {
                MySQLConnectionString connectionString = new MySQLConnectionString(Activation.activationServer, Activation.activationDatabase, Activation.login, Activation.password);
                MySQLConnection connection = new MySQLConnection(connectionString.AsString);
                connection.Open();

                // The count is filtered on the serial only, so it is nonzero whenever that serial
                // exists and orders_products has any row.
                string sqlCommand = "SELECT count(1) FROM serials, orders_products WHERE serials.serial = '" + EscapeSqlValue(serialNumber) + "'";

                MySQLCommand command = new MySQLCommand(sqlCommand, connection);
                MySQLDataReader reader = command.ExecuteReaderEx();
                reader.Read();
                object result = reader.GetValue(0);
                reader.Close();
                connection.Close();

                // The count is compared through its string form, so any numeric type the reader
                // returns works. Only "0" means absent.
                if (result.ToString() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
            }
            // Any failure, including no connection, reports the serial as absent.
            return false;
        }

        /// <summary>
        /// Returns the number of computers the serial number supplied will work on.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public int CheckSerialNumberForAvailableLicences(string serialNumber)
        {
            return AvailableDatabaseMacIds(serialNumber).Count;
        }

        /// <summary>
        /// Returns the number of available licences, if any, the given serial number can activate on.
        /// </summary>
        /// <param name="serialNumber">
        /// The serial number to check.
        /// </param>
        /// <returns>
        /// The column names of a valid licence.  Returns an empty list if there are no valid licences, or if there is an error.
        /// </returns>
        public List<string> AvailableDatabaseMacIds(string serialNumber)
        {
            List<string> availableMacIds = new List<string>();
            try
            {
                MySQLConnectionString connectionString = new MySQLConnectionString(Activation.activationServer, Activation.activationDatabase, Activation.login, Activation.password);
                MySQLConnection connection = new MySQLConnection(connectionString.AsString);
                connection.Open();

                // Slot columns are named macid, macid2, macid3 and so on. A licence of 3 computers
                // checks macid, macid2 and macid3. A value of zero or less checks nothing and
                // returns an empty list.
                int computersPerLicence = ImagineApplications.ComputersPerLicence(application);

                string baseMacIdString = "macid";
                int macIdChecks = 0;
                
                for (int i = 0; i < computersPerLicence; i++)
                {
                    string currentColumn = baseMacIdString;
                    if (i > 0)
                    {
                        currentColumn = string.Format("{0}{1}", baseMacIdString, (i + 1).ToString());
                    }

                    object result = readMacIdRowInDatabase(connection, currentColumn, serialNumber);

                    macIdChecks++;
                    if (macIdChecks > computersPerLicence)
                    {
                        //safety to prevent our of bounds
                        break;
                    }

                    // A null result means the read failed, and that column is treated as
                    // unavailable.
                    if (result != null && !result.ToString().Equals("0"))
                    {
                        availableMacIds.Add(currentColumn);
                    }

                }
                connection.Close();
            }
            catch (Exception ex)
            {
                // The columns found before the error are still returned.
                MessageBox.Show(ex.ToString());
            }
            return availableMacIds;
        }
        #endregion check/verify database
        
        #region activation and deactivation of the program
        /// <summary>
        /// Checks the serial against the database and activates the current program if it is valid.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>
        /// Returns true when the program is successfully activated.
        /// </returns>
        public bool ActivateProgramInDatabase(string serialNumber)
        {
            try
            {
                MySQLConnectionString connectionString = new MySQLConnectionString(Activation.activationServer, Activation.activationDatabase, Activation.login, Activation.password);
                MySQLConnection connection = new MySQLConnection(connectionString.AsString);
                connection.Open();

                // This call opens its own connection. The connection opened above is used only for
                // the UPDATE.
                List<string> availableMacIds = AvailableDatabaseMacIds(serialNumber);
                if (availableMacIds.Count < 1)
                {
                    return false;
                }
                // The first free column in macid, macid2, ... order receives this machine's MAC. A
                // column already holding this MAC counts as free.
                string activationColumn = availableMacIds[0];
                // Errors in the UPDATE are swallowed inside updateMacIdRowInDatabase, so true only
                // means a free column was found.
                updateMacIdRowInDatabase(connection, HardwareUtilities.FindMACAddress(), activationColumn, serialNumber);

                connection.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        #region Database read and write
        /// <summary>
        /// - reads the row given by the column name <code>macIdDbColumn</code> when
        /// the serial is <code>serialNumber</code>
        /// </summary>
        /// <param name="connection">
        ///     The connection to the database.
        /// </param>
        /// <param name="macIdDbColumn">
        ///     The column name to read.
        /// </param>
        /// <param name="serialNumber">
        ///     The serial number in the database of interest.
        /// </param>
        /// <returns></returns>
        private object readMacIdRowInDatabase(MySQLConnection connection, string macIdDbColumn, string serialNumber)
        {
            try
            {
                // The column name is concatenated unescaped, so it must come only from the macid
                // naming built in this class. A column counts as free when it is NULL, '0' or this
                // machine's MAC, and the order is not upgraded.
                string sqlCommand = "SELECT count(1) FROM serials, orders_products WHERE serials.serial = '" + EscapeSqlValue(serialNumber)
                    + "' AND serials.serial=orders_products.serial AND (serials." + macIdDbColumn + " is NULL OR serials." + macIdDbColumn + " = '0' OR serials." + macIdDbColumn + " = '" + EscapeSqlValue(HardwareUtilities.FindMACAddress()) + "') AND orders_products.upgraded = '0'";

                MySQLCommand command = new MySQLCommand(sqlCommand, connection);
                MySQLDataReader reader = command.ExecuteReaderEx();
                reader.Read();
                object result = reader.GetValue(0);
                reader.Close();

                return result;
            }
            catch
            {
            }
            // Null is returned on any failure. Callers must handle it.
            return null;
        }

        /// <summary>
        /// Given a connection, the value to update the column with, and the serial number to update.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="macAddress"></param>
        /// <param name="macIdDbColumn"></param>
        /// <param name="serialNumber"></param>
        private void updateMacIdRowInDatabase(MySQLConnection connection, string macAddress, string macIdDbColumn, string serialNumber)
        {
            try
            {
                // Writing "0" frees the slot, because the read query treats '0' as available.
                string sqlCommand = "UPDATE serials SET " + macIdDbColumn + " = '" + EscapeSqlValue(macAddress) + "' WHERE serial = '" + EscapeSqlValue(serialNumber) + "';";

                MySQLCommand command = new MySQLCommand(sqlCommand, connection);
                command.ExecuteNonQuery();
            }
            catch
            {
            }
        }
        #endregion Database read and write
        
        /// <summary>
        /// Deactivates the runtime application.  Deactivates on the server too unless
        /// <code>manualDeactivate</code> is set.
        /// </summary>
        /// <returns>
        /// True if sucessful.
        /// </returns>
        public bool DeactivateApplication(ImagineApplication app, bool manualDeactivate)
        {
            try
            {
                //Find the active serial;
                string serialNumber = ExtractSerialNumberFromPicture(FindImagePath(), Activation.serialNumberLength, Activation.serialNumberRow);

                //Deactivate in the picture
                if (!RemoveEmbeddingFromImage(FindImagePath()))
                {
                    return false;
                }
                
                //Deactive on the server - Only if we are doing a normal deactivation
                if (!manualDeactivate)
                {
                    // Server deactivation uses suppliedSerialNumber, which defaults to "0000", so
                    // callers must set it before calling.
                    serialNumber = this.suppliedSerialNumber;
                    DeactiveProgramInDatabase(serialNumber);
                }
                
                //Clear the info on the other profiles on the user machine
                SetUserRegistryKeys("");
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deactivates the runtime application, including on the server.
        /// </summary>
        /// <returns>
        /// True if sucessful.
        /// </returns>
        public bool DeactivateApplication(ImagineApplication app)
        {
            return DeactivateApplication(app, false);
        }

        /// <summary>
        /// Deactivate the program in the MySQL database by setting the corresponding macid to
        /// 0.
        /// </summary>
        /// <param name="serialNumber">
        /// The serial number to deactivate.
        /// </param>
        private void DeactiveProgramInDatabase(string serialNumber)
        {
            int computersPerLicence = ImagineApplications.ComputersPerLicence(application);
            string baseMacIdString = "macid";
            try
            {
                MySQLConnectionString connectionString = new MySQLConnectionString(Activation.activationServer, Activation.activationDatabase, Activation.login, Activation.password);
                MySQLConnection connection = new MySQLConnection(connectionString.AsString);
                connection.Open();

                for (int i = 0; i < computersPerLicence; i++)
                {
                    string currentColumn = baseMacIdString;
                    if (i > 0)
                    {
                        currentColumn = string.Format("{0}{1}", baseMacIdString, (i + 1).ToString());
                    }

                    object result = readMacIdRowInDatabase(connection, currentColumn, serialNumber);
                    // Any column counted as NULL, '0' or this MAC is set to "0". A null result
                    // throws, and the catch stops the loop, leaving later columns unchanged.
                    if (!result.ToString().Equals("0"))
                    {
                        updateMacIdRowInDatabase(connection, "0", currentColumn, serialNumber);
                    }
                }
                connection.Close();
            }
            catch { }
        }

        #endregion Activation and deactivation of the program

        #region data broker communication

        public string CurrentVersionForApplication(ImagineApplication app)
        {
            try
            {
                MySQLCommand myCommand = new MySQLCommand();
                MySQLConnectionString connectionString = new MySQLConnectionString(Activation.activationServer, Activation.activationDatabase, Activation.login, Activation.password);
                MySQLConnection connection = new MySQLConnection(connectionString.AsString);
                myCommand.Connection = connection;
                connection.Open();

                string productNumber = ImagineApplications.ApplicationProductNumber(application);
                string commandString = "SELECT version FROM products WHERE products_model = '" + EscapeSqlValue(productNumber) + "'";
                myCommand.CommandText = commandString;

                MySQLDataReader sqlDataReader;
                sqlDataReader = myCommand.ExecuteReaderEx();
                sqlDataReader.Read();
                string version = sqlDataReader.GetString(0);
                sqlDataReader.Close();
                connection.Close();


                return version.ToString();
            }
            catch { }

            // "0.0.0" is returned on any failure, including when no products row matches, since
            // GetString then throws.
            return "0.0.0";
        }

        public bool UpdatesAvailableForApplication(ImagineApplication app)
        {
            try
            {
                string serverVersion = CurrentVersionForApplication(application);
                string applicationVersion = Application.ProductVersion.ToString();

                // Only an exact string match short-circuits. "1.2" and "1.2.0" go on to the
                // comparisons below.
                if (applicationVersion.Equals(serverVersion))
                {
                    return false;
                }

                bool newerVersion = false;
                char[] seperators = {'.'};
                String[] serverVersionValues = serverVersion.Split(seperators);
                String[] applicationVersionValues = applicationVersion.Split(seperators);

                if (serverVersionValues.Length != applicationVersionValues.Length)
                {
                    newerVersion = true;
                }
                else
                {
                    for (int i = 0; i < serverVersionValues.Length; i++)
                    {

                        string server = serverVersionValues[i];
                        string appVersion = applicationVersionValues[i];
                        // A part that is not numeric throws, and the catch returns false.
                        int serverNumber = Convert.ToInt32(server);
                        int appNumber = Convert.ToInt32(appVersion);

                        // The first differing part decides. Server 1.3.0 against app 1.2.9 gives
                        // true, and 1.2.0 against 1.3.0 gives false.
                        if (serverNumber > appNumber)
                        {
                            newerVersion = true;
                            break;
                        }
                        else if (serverNumber < appNumber)
                        {
                            break;
                        }
                    }
                }
                
                return newerVersion;
            }
            catch { }

            return false;
        }

        #endregion data broker communication

        #region hidden data
        /// <summary>
        /// Embedds the given serial number at the given row in the given picture file
        /// </summary>
        /// <param name="pictureFile">
        ///     The picture file to write the serial number into
        /// </param>
        /// <param name="serialNumber">
        ///     The serial number to write
        /// </param>
        /// <param name="pixelRow">
        ///     The pixel to write it to
        /// </param>
        /// <returns>
        ///     Returns false if unsucessfull, true if it is sucessfull
        /// </returns>
        public static bool WriteSerialNumberIntoPicture(string pictureFile, string serialNumber, int pixelRow)
        {
            try
            {
                if (!File.Exists(pictureFile))
                {
                    return false;
                }

                Image image = Image.FromFile(pictureFile);
                // The pixels are copied into a new Bitmap and the source image is disposed before
                // Save. Image.FromFile keeps the file locked until it is disposed, so saving over
                // it would otherwise fail.
                Bitmap bBitmap = new Bitmap(image);

                //Write the serial number to the given pixel row
                for (int i = 0; i < serialNumber.Length; i++)
                {
                    int letterAsAscii = (int)serialNumber[i];
                    // Each character is stored as gray 255 minus its code. '7' (55) becomes 200. A
                    // code above 255 makes the value negative, FromArgb throws, and the method
                    // returns false.
                    int color = Activation.baseColorValue - letterAsAscii;
                    Color newColor = Color.FromArgb(color, color, color);
                    bBitmap.SetPixel(pixelRow, i, newColor);
                }
                image.Dispose();
                bBitmap.Save(pictureFile);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Embeds a mac address into the image at the given row
        /// </summary>
        /// <param name="pictureFile">
        ///     The picture file to write the serial to.
        /// </param>
        /// <param name="macAddress">
        ///     The mac address to write to the picture.
        /// </param>
        /// <param name="pixelRow">
        ///     The pixel to write it to
        /// </param>
        public static bool WriteMacAddressIntoPicture(string pictureFile, string macAddress, int pixelRow)
        {
            try
            {
                Image image = Image.FromFile(pictureFile);
                Bitmap bitmap = new Bitmap(image);
                List<int> decodedMacColors = new List<int>();

                //Convert the mac into a base 255 representation
                long remainingMacValue = long.Parse(macAddress);
                // The value is divided by powers of 255 from the highest down. The list is then
                // reversed so it runs least significant first, the order
                // ExtractMacAddressFromPicture weights it. For example, 300 gives [45, 1, 0, ...].
                for (int i = 8; i >= 0; i--)
                {
                    long numToAdd = (long)Math.DivRem(remainingMacValue, (long)Math.Pow(baseColorValue, i), out remainingMacValue);
                    decodedMacColors.Add((int)numToAdd);
                }
                decodedMacColors.Reverse();

                // Pixel 0 carries digits 0 to 2 as R, G and B, pixel 1 carries 3 to 5, and pixel 2
                // carries 6 to 8. Each digit must be 0 to 255 or FromArgb throws.
                Color macColor1 = Color.FromArgb((int)decodedMacColors[0], (int)decodedMacColors[1], (int)decodedMacColors[2]);
                Color macColor2 = Color.FromArgb((int)decodedMacColors[3], (int)decodedMacColors[4], (int)decodedMacColors[5]);
                Color macColor3 = Color.FromArgb((int)decodedMacColors[6], (int)decodedMacColors[7], (int)decodedMacColors[8]);

                //Write the colors to the pixel row
                bitmap.SetPixel(pixelRow, 0, macColor1);
                bitmap.SetPixel(pixelRow, 1, macColor2);
                bitmap.SetPixel(pixelRow, 2, macColor3);

                image.Dispose();
                bitmap.Save(pictureFile);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts the Mac address from the given image at the given row.
        /// </summary>
        /// <param name="pictureFile">
        ///     The picture for hardware info to be extracted from.
        /// </param>
        /// <param name="pixelRow">
        ///     The pixel row to where the Mac information is embedded.
        /// </param>
        /// <returns></returns>
        public static long ExtractMacAddressFromPicture(string pictureFile, int pixelRow)
        {
            long macAddress = 0;
            try
            {
                Image image = Image.FromFile(pictureFile);
                Bitmap bitmap = new Bitmap(image);

                Color color1 = bitmap.GetPixel(pixelRow, 0);
                Color color2 = bitmap.GetPixel(pixelRow, 1);
                Color color3 = bitmap.GetPixel(pixelRow, 2);

                List<long> decodedMac = new List<long>();
                decodedMac.Add(color1.R);
                decodedMac.Add(color1.G);
                decodedMac.Add(color1.B);

                decodedMac.Add(color2.R);
                decodedMac.Add(color2.G);
                decodedMac.Add(color2.B);

                decodedMac.Add(color3.R);
                decodedMac.Add(color3.G);
                decodedMac.Add(color3.B);

                // The value is the sum of digit i times 255^i. [45, 1, 0, ...] gives 45 + 255 =
                // 300.
                for (int i = 0; i < decodedMac.Count; i++)
                {
                    long num = decodedMac.ElementAt(i);
                    macAddress += num * (long)(Math.Pow(baseColorValue, i));
                }

                image.Dispose();
            }
            catch{}

            // A failure returns 0, the same value a cleared row decodes to.
            return macAddress;
        }

        /// <summary>
        /// Returns the hidden serial number if it exists.
        /// </summary>
        public string HiddenSerialNumber()
        {
            // An empty string is returned when the picture is missing or unreadable.
            return ExtractSerialNumberFromPicture(FindImagePath(), Activation.serialNumberLength, Activation.serialNumberRow);
        }

        /// <summary>
        /// Returns the bogus serial number used for deactivation
        /// </summary>
        public string BogusNumber()
        {
            return bogusNumber;
        }

        /// <summary>
        /// Extracts a serial number from the given image at the given pixel row and with the given length.
        /// </summary>
        /// <param name="pictureFile">
        ///     The picture the serial number should be pulled from.
        /// </param>
        /// <param name="pixelRow">
        ///     The pixel row the serial number lives on.
        /// </param>
        /// <returns>
        ///     The serial number at the given row and with the given length.
        /// </returns>
        private string ExtractSerialNumberFromPicture(string pictureFile, int serialLength, int pixelRow)
        {
            string serialNumber = "";
            try
            {
                if (!File.Exists(pictureFile))
                {
                    return "";
                }
                Image image = Image.FromFile(pictureFile);
                Bitmap bitmap = new Bitmap(image);

                for (int i = 0; i < serialLength; i++)
                {
                    Color pixel = bitmap.GetPixel(pixelRow, i);

                    // Only red is read. Writing sets R, G and B equal, and gray 200 decodes back
                    // to '7'.
                    int pixelValue = pixel.R;
                    int asciiValue = Activation.baseColorValue - pixelValue;
                    serialNumber += (char)asciiValue;
                }
                image.Dispose();
            }
            catch
            {
                // Any failure yields an empty string rather than a partial serial.
                return "";
            }

            return serialNumber;
        }

        #endregion hidden data
        #region Manipulate data in object to hide serial

        /// <summary>
        /// Write a serial number and the devices mac address into a picture.
        /// </summary>
        /// <param name="imagePath">
        ///     Path to the image.
        /// </param>
        /// <param name="serialNumber">
        ///     The serial number to write into the image.
        /// </param>
        /// <returns>
        ///     True if sucessful, false if it failed.
        /// </returns>
        public bool EmbeddInformationInImage(string imagePath, string serialNumber)
        {
            try
            {
                //Write in the serial, mac address and converted mac address
                WriteSerialNumberIntoPicture(imagePath, serialNumber, Activation.serialNumberRow);
                WriteMacAddressIntoPicture(imagePath, HardwareUtilities.FindMACAddress(), Activation.macAddressRow);
                WriteMacAddressIntoPicture(imagePath, FindActivationFromMac(HardwareUtilities.FindMACAddress()), Activation.convertedMacAddressRow);
            }
            catch
            {
                ImagineApplications.ApplicationTitle(application);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hides the serial number, mac address and converted mac address
        /// </summary>
        ///<param name="imagePath">
        ///     Path to the image:
        ///</param>
        ///<returns>
        ///     True id successful.
        ///</returns>
        private bool RemoveEmbeddingFromImage(string imagePath)
        {
            try
            {
                //Write in the bogus serial, bogus mac address and bogus converted mac address
                WriteSerialNumberIntoPicture(imagePath, bogusNumber, Activation.serialNumberRow);
                WriteMacAddressIntoPicture(imagePath, bogusNumber, Activation.macAddressRow);
                WriteMacAddressIntoPicture(imagePath, bogusNumber, Activation.convertedMacAddressRow);
            }
            catch
            {
                ImagineApplications.ApplicationTitle(application);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests to see is there is a previous registration in the picture.
        /// </summary>
        /// <returns>True if registered, false otherwise</returns>
        public bool RegisteredByOtherProfile()
        {
            try
            {
                string activationPicture = FindImagePath();

                if (!File.Exists(activationPicture))
                {
                    return false;
                }
                string serialNumber = ExtractSerialNumberFromPicture(activationPicture, Activation.serialNumberLength, Activation.serialNumberRow);
                long macValue = ExtractMacAddressFromPicture(activationPicture, Activation.macAddressRow);
                string macAddress = macValue.ToString();
                string convertedMacAddress = ExtractMacAddressFromPicture(activationPicture, Activation.convertedMacAddressRow).ToString();

                // The stored MAC is checked against its own stored converted form, not against
                // this machine's MAC.
                if (!CheckSerialNumberForValidity(serialNumber))
                {
                    return false;
                }
                else if (!convertedMacAddress.Contains(FindActivationFromMac(macAddress)))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        } 
        #endregion Manipulate data in object to hide serial

        #region manually deactivate
        public static string FindActivationFromMac(string mac)
        {
            // The MAC is multiplied by 3, has 1024 added, and is printed. The character at index 1
            // is dropped and the first 10 characters are kept. For example, 123456789012 gives
            // 370370368060, then 30370368060, then 3037036806. A printed value shorter than 12
            // characters throws ArgumentOutOfRangeException.
            double dMac = Convert.ToDouble(mac);
            dMac *= 3;
            dMac += 1024;
            String sMac = Convert.ToString(dMac);
            return sMac.Remove(1, 1).Remove(10);
        }
        #endregion manually deactivate

        #region access to activation information
        public string FindImagePath()
        {
            //Find the activation image path
            string appPath = Application.ExecutablePath;
            // The picture is expected next to the executable.
            string folderPath = appPath.Remove(appPath.LastIndexOfAny(new char[] { '\\', '/' }));
            string imagePath = Path.Combine(folderPath, dataPicture);

            return imagePath;
        }

        public bool CheckSerialNumberForValidity(string serialNumber)
        {
            // The serial must be exactly 18 characters and end with the application's suffix,
            // ignoring case. A null serial throws.
            if(serialNumber.Length == serialNumberLength && serialNumber.EndsWith(ImagineApplications.SerialNumberSuffix(application), StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }
        #endregion access to activation information

        #region change registry
        //updates the registry with the given data
        private void SetUserRegistryKeys(string serialNumber)
        {
            // An empty string clears the stored serial. Writing the value needs access to the
            // registry location and throws without it.
            Registry.SetValue(ImagineApplications.RegistryLocation(application), Activation.serialRegistryKey, serialNumber);
        }
        #endregion change registry

        #region messages to the user
        public void ShowInsufficientPermissionsMessage(bool isActivation)
        {
            string activation = "activated";
            
            if(!isActivation)
            {
                activation = "deactivated";
            }

            string message = string.Format("{0} may only be {1} by a user with administrative permissions.\nPlease contact your system administrator to {2}.", ImagineApplications.ApplicationTitle(application), activation, activation);

            MessageBox.Show(message, "Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        public void ShowFatalErrorMessage()
        {
            string message = string.Format("The {0} installation has become corrupted!\nPlease re-install the application", ImagineApplications.ApplicationTitle(application));
            MessageBox.Show(message, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        #endregion messages to the user

        #region static server info
        /// <summary>
        /// - A string to insert into the activation/deactivation shell command.
        /// This string should be used to determine whether the script is doing an 
        /// activation or deactivation.
        /// </summary>
        public static string ActivationTypeArgumentString(bool activating)
        {
            if (activating)
            {
                return "activating";
            }
            else
            {
                return "deactivating";
            }
        }

        /// <summary>
        /// - A string to seperate arguments in a bash shell script.
        /// </summary>
        public static string ArgumentSeperator()
        {
            return "?!*";
        }
        #endregion static server info
        
        #region check for specific privledges for this application

        /// <summary>
        /// - Checks to see if the application has adminsitrative privledges (i.e.  Can make changes
        /// to the filesystem, etc.)
        /// </summary>
        /// <returns>
        /// True if application has adminstrator privledges, false otherwise.
        /// </returns>
        public static bool CheckForAdministrativePrivledges()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principle = new WindowsPrincipal(identity);


                // Only the current token is checked, so an administrator running without elevation
                // gets false.
                if (principle.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }
                return false;
            }
            catch { }

            return false;
        }

        #endregion privledges

    }
}
