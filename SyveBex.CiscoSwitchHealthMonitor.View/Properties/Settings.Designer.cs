namespace SyveBex.CiscoSwitchHealthMonitor.View.Properties {
    using System.Configuration;

    /// <summary>
    ///   The user's settings: the SNMP community string and the ping and SNMP limits of the
    ///   Settings tab, kept per user between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {

        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SnmpCommunityString {
            get { return (string)this["SnmpCommunityString"]; }
            set { this["SnmpCommunityString"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2000")]
        public int PingTimeout {
            get { return (int)this["PingTimeout"]; }
            set { this["PingTimeout"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int PingRetryAttempts {
            get { return (int)this["PingRetryAttempts"]; }
            set { this["PingRetryAttempts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public int MaxConcurrentPings {
            get { return (int)this["MaxConcurrentPings"]; }
            set { this["MaxConcurrentPings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2000")]
        public int SnmpTimeout {
            get { return (int)this["SnmpTimeout"]; }
            set { this["SnmpTimeout"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int SnmpRetryAttempts {
            get { return (int)this["SnmpRetryAttempts"]; }
            set { this["SnmpRetryAttempts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public int MaxConcurrentSnmpRequests {
            get { return (int)this["MaxConcurrentSnmpRequests"]; }
            set { this["MaxConcurrentSnmpRequests"] = value; }
        }
    }
}
