/*
 * Keeps each user-scoped value in ApplicationSettingsBase under the name of its property, with
 * defaults parsed from DefaultSettingValue strings. The settings window reads and writes all of
 * them through the shared Default instance.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace ShotPut_Pro
{
    /// <summary>
    /// The values of the settings window, kept between runs.
    /// </summary>
    public sealed class UserSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes access to the single shared instance thread-safe.
        /// </summary>
        public static UserSettings Default { get; } = (UserSettings)Synchronized(new UserSettings());

        /// <summary>
        /// CallerMemberName supplies the calling property's name as the key, so the BaseName getter
        /// reads this["BaseName"]. Renaming a property therefore changes its stored key. The cast
        /// requires the stored value to have the property's type.
        /// </summary>
        private T Get<T>([CallerMemberName] string name = null) => (T)this[name];

        private void Set(object value, [CallerMemberName] string name = null) => this[name] = value;

        /// <summary>
        /// These two collections have no default, so they read as null until set; loadSettings
        /// allows for that.
        /// </summary>
        [UserScopedSetting]
        public StringCollection Destinations { get => Get<StringCollection>(); set => Set(value); }

        [UserScopedSetting]
        public StringCollection TickedDestinations { get => Get<StringCollection>(); set => Set(value); }

        /// <summary>
        /// The default string is parsed into the enum by its member name.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("SOURCE_NAME")]
        public Offload_Conventions Convention { get => Get<Offload_Conventions>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("Card")]
        public string BaseName { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// A counter default of 1 with the base name default "Card" makes the first numbered folder
        /// "Card1".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public decimal AutoStepper { get => Get<decimal>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool MultiThreadedOffload { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ReformatCard { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool WarnBeforeReformat { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool RenameCard { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RenameCardTitle { get => Get<string>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PlaySound { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoSaveLogAfterOffload { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SaveLogToCommonFolder { get => Get<bool>(); set => Set(value); }

        [UserScopedSetting, DefaultSettingValue("")]
        public string CommonFolderPath { get => Get<string>(); set => Set(value); }
    }
}
