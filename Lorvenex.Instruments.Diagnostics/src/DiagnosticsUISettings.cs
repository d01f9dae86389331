/*
 * Holds the diagnostics user settings in one process-wide instance reached through Default. Each
 * property reads or writes the ApplicationSettingsBase indexer under its own name and casts the
 * stored object back to string, bool or int. A user with no stored value gets the attribute's
 * default text converted to the property's type. Setting a property changes only the in-memory
 * value until Save is called on the instance, which then writes these user-scoped values.
 */
namespace Lorvenex.Instruments.Diagnostics {
    /// <summary>
    /// The user settings of the diagnostics home and instrument selection, in the form of
    /// This.Configuration.DiagnosticsSettings.
    /// </summary>
    public sealed partial class DiagnosticsUISettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The static initializer runs once when the type is first used. Synchronized wraps that
        /// instance so that indexer access from several threads is serialized; callers should use
        /// Default rather than constructing their own copy.
        /// </summary>
        private static DiagnosticsUISettings defaultInstance = ((DiagnosticsUISettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DiagnosticsUISettings())));
        
        /// <summary>
        /// Every caller gets the same object, so a value set on Default is seen at once by all
        /// other readers in the process, even before Save.
        /// </summary>
        public static DiagnosticsUISettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// UserScopedSetting makes this value per user and writable at run time; the empty default
        /// text means a user who never set it reads an empty string.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalHost {
            // The indexer finds the setting by this string, so it must match the property name
            // exactly. Renaming one without the other throws SettingsPropertyNotFoundException on
            // first access.
            get { return ((string)(this["LocalHost"])); }
            set { this["LocalHost"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RemoteHost {
            get { return ((string)(this["RemoteHost"])); }
            set { this["RemoteHost"] = value; }
        }
        
        /// <summary>
        /// The default text "False" is converted when no stored value exists, so a new user reads
        /// false here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseLocalHost {
            get { return ((bool)(this["UseLocalHost"])); }
            set { this["UseLocalHost"] = value; }
        }
        
        /// <summary>
        /// Unlike UseLocalHost, this defaults to "True", so a new user reads true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseLocalHostWithUSB {
            get { return ((bool)(this["UseLocalHostWithUSB"])); }
            set { this["UseLocalHostWithUSB"] = value; }
        }
        
        /// <summary>
        /// Defaults to true, like UseLocalHostWithUSB.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseLocalHostUSBAutoConnect {
            get { return ((bool)(this["UseLocalHostUSBAutoConnect"])); }
            set { this["UseLocalHostUSBAutoConnect"] = value; }
        }
        
        /// <summary>
        /// Defaults to false; each flag is read independently, and nothing in this class ties it to
        /// the other local host flags.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseLocalHostCloudConnections {
            get { return ((bool)(this["UseLocalHostCloudConnections"])); }
            set { this["UseLocalHostCloudConnections"] = value; }
        }
        
        /// <summary>
        /// Stored as one string; any list structure inside it is up to the code that reads and
        /// writes it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CloudDeviceList {
            get { return ((string)(this["CloudDeviceList"])); }
            set { this["CloudDeviceList"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CloudDiscoveryList {
            get { return ((string)(this["CloudDiscoveryList"])); }
            set { this["CloudDiscoveryList"] = value; }
        }
        
        /// <summary>
        /// A bool flag stored beside CloudCertificateName; the class does not link the two.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseCertificateName {
            get { return ((bool)(this["UseCertificateName"])); }
            set { this["UseCertificateName"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CloudCertificateName {
            get { return ((string)(this["CloudCertificateName"])); }
            set { this["CloudCertificateName"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseCloudDCLTestInstance {
            get { return ((bool)(this["UseCloudDCLTestInstance"])); }
            set { this["UseCloudDCLTestInstance"] = value; }
        }
        
        /// <summary>
        /// An empty default, so a new user reads an empty string, not null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CloudDCLTestServerAddress {
            get { return ((string)(this["CloudDCLTestServerAddress"])); }
            set { this["CloudDCLTestServerAddress"] = value; }
        }
        
        /// <summary>
        /// UseLocalProvider defaults to true, while UseRemoteProvider and UseDCLProvider default to
        /// false; a new user therefore starts with only this provider flag set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseLocalProvider {
            get { return ((bool)(this["UseLocalProvider"])); }
            set { this["UseLocalProvider"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseRemoteProvider {
            get { return ((bool)(this["UseRemoteProvider"])); }
            set { this["UseRemoteProvider"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDCLProvider {
            get { return ((bool)(this["UseDCLProvider"])); }
            set { this["UseDCLProvider"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDCLTestInstance {
            get { return ((bool)(this["UseDCLTestInstance"])); }
            set { this["UseDCLTestInstance"] = value; }
        }
        
        /// <summary>
        /// Defaults to false like the other DCL flags.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDCLWebSocketEvents {
            get { return ((bool)(this["UseDCLWebSocketEvents"])); }
            set { this["UseDCLWebSocketEvents"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDefaultProxyAuthentication {
            get { return ((bool)(this["UseDefaultProxyAuthentication"])); }
            set { this["UseDefaultProxyAuthentication"] = value; }
        }
        
        /// <summary>
        /// An empty string until the user sets one.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DCLTestServerAddress {
            get { return ((string)(this["DCLTestServerAddress"])); }
            set { this["DCLTestServerAddress"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DCLDeviceList {
            get { return ((string)(this["DCLDeviceList"])); }
            set { this["DCLDeviceList"] = value; }
        }
        
        /// <summary>
        /// Encrypted (Crypter); empty falls back to the app setting LocalProviderDefaultUser.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalHostUser {
            // The getter returns the stored text unchanged; no decryption or fallback happens in
            // this class.
            get { return ((string)(this["LocalHostUser"])); }
            set { this["LocalHostUser"] = value; }
        }
        
        /// <summary>
        /// Encrypted (Crypter); empty falls back to the app setting LocalProviderDefaultPassword.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalHostPassword {
            // Same as LocalHostUser: the stored text is returned exactly as saved.
            get { return ((string)(this["LocalHostPassword"])); }
            set { this["LocalHostPassword"] = value; }
        }
        
        /// <summary>
        /// The default text "0" converts to the int 0, so a user with no stored value reads 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastActiveInstrumentTab {
            // The indexer returns an object, and the cast unboxes it to int. The stored value is
            // returned as it is, with no range check against the number of tabs.
            get { return ((int)(this["LastActiveInstrumentTab"])); }
            set { this["LastActiveInstrumentTab"] = value; }
        }
    }
}
