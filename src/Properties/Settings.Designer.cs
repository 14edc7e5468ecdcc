namespace Sydavex.Snaptop.Properties {

    /// <summary>
    ///   The user's settings, kept in the user's settings file.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(Default)")]
        public string Culture {
            get { return ((string)(this["Culture"])); }
            set { this["Culture"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstRun {
            get { return ((bool)(this["FirstRun"])); }
            set { this["FirstRun"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PrntScreenArea {
            get { return ((int)(this["PrntScreenArea"])); }
            set { this["PrntScreenArea"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PrntScreenAction {
            get { return ((int)(this["PrntScreenAction"])); }
            set { this["PrntScreenAction"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AltPrntScreenArea {
            get { return ((int)(this["AltPrntScreenArea"])); }
            set { this["AltPrntScreenArea"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AltPrntScreenAction {
            get { return ((int)(this["AltPrntScreenAction"])); }
            set { this["AltPrntScreenAction"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ShiftPrntScreenArea {
            get { return ((int)(this["ShiftPrntScreenArea"])); }
            set { this["ShiftPrntScreenArea"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ShiftPrntScreenAction {
            get { return ((int)(this["ShiftPrntScreenAction"])); }
            set { this["ShiftPrntScreenAction"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CtrlPrntScreenArea {
            get { return ((int)(this["CtrlPrntScreenArea"])); }
            set { this["CtrlPrntScreenArea"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CtrlPrntScreenAction {
            get { return ((int)(this["CtrlPrntScreenAction"])); }
            set { this["CtrlPrntScreenAction"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CopyToClipboard {
            get { return ((bool)(this["CopyToClipboard"])); }
            set { this["CopyToClipboard"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnterMessage {
            get { return ((bool)(this["EnterMessage"])); }
            set { this["EnterMessage"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowNotification {
            get { return ((bool)(this["ShowNotification"])); }
            set { this["ShowNotification"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseAuthentication {
            get { return ((bool)(this["UseAuthentication"])); }
            set { this["UseAuthentication"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSSL {
            get { return ((bool)(this["UseSSL"])); }
            set { this["UseSSL"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ToEmailAddress {
            get { return ((string)(this["ToEmailAddress"])); }
            set { this["ToEmailAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FromEmailAddress {
            get { return ((string)(this["FromEmailAddress"])); }
            set { this["FromEmailAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailServer {
            get { return ((string)(this["MailServer"])); }
            set { this["MailServer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserName {
            get { return ((string)(this["UserName"])); }
            set { this["UserName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Password {
            get { return ((string)(this["Password"])); }
            set { this["Password"] = value; }
        }
    }
}
