/*
 * Maps each product value to its fixed strings and counts. SHOTPUT_PRO is the one value with
 * product-specific results; Invalid and UNDEFINED fall back to empty strings, zero or a shared
 * title. ApplicationForArgument reverses ApplicationArgumentString. RegistryLocation and
 * MyDocumentsPathForApplication both build on ApplicationTitle, so changing a title moves both the
 * registry key and the documents folder.
 */
using System;
using System.IO;

namespace PriteNor
{
    /// <summary>
    /// The products that activate through PriteNor.
    /// </summary>
    public enum ImagineApplication
    {
        Invalid,
        UNDEFINED,
        SHOTPUT_PRO
    }

    /// <summary>
    /// The fixed values of each product. Invalid and UNDEFINED get neutral values.
    /// </summary>
    public static class ImagineApplications
    {
        /// <summary>
        /// The inverse of ApplicationArgumentString; any other argument gives Invalid.
        /// </summary>
        public static ImagineApplication ApplicationForArgument(string argument)
        {
            // Enum.GetValues yields the values in declaration order, and the first value whose
            // argument string equals the argument wins; Equals here is ordinal and case-sensitive.
            foreach (ImagineApplication app in Enum.GetValues(typeof(ImagineApplication)))
            {
                // The empty-string test stops Invalid and UNDEFINED from matching an empty
                // argument. A null argument matches nothing, because Equals(null) gives false.
                if (ApplicationArgumentString(app) != "" && ApplicationArgumentString(app).Equals(argument))
                {
                    return app;
                }
            }
            return ImagineApplication.Invalid;
        }

        public static string ApplicationArgumentString(ImagineApplication app)
        {
            return app == ImagineApplication.SHOTPUT_PRO ? "ShotPutPro" : "";
        }

        public static string ApplicationTitle(ImagineApplication app)
        {
            return app == ImagineApplication.SHOTPUT_PRO ? "ShotPut Pro" : "Brightfield Media";
        }

        public static string SerialNumberSuffix(ImagineApplication app)
        {
            return app == ImagineApplication.SHOTPUT_PRO ? "SP" : "";
        }

        public static int ComputersPerLicence(ImagineApplication app)
        {
            return app == ImagineApplication.SHOTPUT_PRO ? 2 : 0;
        }

        public static string RegistryLocation(ImagineApplication app)
        {
            // Invalid and UNDEFINED share the fallback title, so both resolve to the same key.
            return string.Format(@"HKEY_CURRENT_USER\Software\Brightfield Media\{0}", ApplicationTitle(app));
        }

        public static string ApplicationProductNumber(ImagineApplication app)
        {
            return app == ImagineApplication.SHOTPUT_PRO ? "SPP-100" : "";
        }

        public static string DownloadPageUrl(ImagineApplication app)
        {
            return "http://brightfield.example/";
        }

        public static string MyDocumentsPathForApplication(ImagineApplication app)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ApplicationTitle(app));
        }
    }
}
