/*
 * Keeps per-user settings of the diagnostics pages on ApplicationSettingsBase. One shared instance
 * is reached through Default, and each typed property reads or writes the base indexer under its
 * own key. Every value is user-scoped and starts from its DefaultSettingValue text until a value
 * is stored. RecentPorts has no default and is serialized as XML.
 */
using System.Collections.Generic;
using Lorvenex.Instruments.Diagnostics.Common.Model;

namespace Lorvenex.Instruments.Diagnostics.Common.Configuration {
    /// <summary>
    /// The user settings of the diagnostics pages, in the form of This.Configuration.DiagnosticsSettings.
    /// CommonModule upgrades them once and saves them at shutdown.
    /// </summary>
    public sealed partial class DiagnosticsCommonSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The static initializer builds the instance once, and Synchronized wraps it so that
        /// concurrent callers can use the indexer.
        /// </summary>
        private static DiagnosticsCommonSettings defaultInstance = ((DiagnosticsCommonSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DiagnosticsCommonSettings())));
        
        public static DiagnosticsCommonSettings Default {
            get {
                // Every caller gets this same instance, so a change made through one is seen by
                // all and saved together.
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// A user-scoped setting is writable at run time; when nothing is stored, the text True is
        /// converted to the bool.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CallUpgrade {
            get {
                // The key must match a setting name exactly, or the base indexer throws; the cast
                // unboxes the stored object.
                return ((bool)(this["CallUpgrade"]));
            }
            set {
                // This only changes the value in memory; it persists when Save is called.
                this["CallUpgrade"] = value;
            }
        }
        
        /// <summary>
        /// When nothing is stored, the default text 250 is converted to the double 250.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public double InstrumentSelectionViewInstrumentsGridLength {
            get {
                return ((double)(this["InstrumentSelectionViewInstrumentsGridLength"]));
            }
            set {
                this["InstrumentSelectionViewInstrumentsGridLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUartInfoShown {
            get {
                return ((bool)(this["IsUartInfoShown"]));
            }
            set {
                this["IsUartInfoShown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUartWarningShown {
            get {
                return ((bool)(this["IsUartWarningShown"]));
            }
            set {
                this["IsUartWarningShown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUartSevereShown {
            get {
                return ((bool)(this["IsUartSevereShown"]));
            }
            set {
                this["IsUartSevereShown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUartFatalShown {
            get {
                return ((bool)(this["IsUartFatalShown"]));
            }
            set {
                this["IsUartFatalShown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUartPortSettingsShown {
            get {
                return ((bool)(this["IsUartPortSettingsShown"]));
            }
            set {
                this["IsUartPortSettingsShown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUartTextWrapOn {
            // Unlike the UART flags before it, this one starts False.
            get {
                return ((bool)(this["IsUartTextWrapOn"]));
            }
            set {
                this["IsUartTextWrapOn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UartLoggerLoggingDirectory {
            get {
                return ((string)(this["UartLoggerLoggingDirectory"]));
            }
            set {
                this["UartLoggerLoggingDirectory"] = value;
            }
        }
        
        /// <summary>
        /// The serial ports last active in the UART logger (RecentPortsOperations).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Xml)]
        public List<PortConfigData> RecentPorts {
            // With no default value, this can return null until a list is stored; GetRecentPorts
            // handles that with ?. and ??.
            get {
                return ((List<PortConfigData>)(this["RecentPorts"]));
            }
            set {
                // When saved, the list and its PortConfigData items are written as XML through
                // their public settable properties.
                this["RecentPorts"] = value;
            }
        }
    }
}
