namespace Sydavex.Snaptop.Properties {

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sydavex.Snaptop.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Names of the actions, in the order of their numbers, separated by ';'.
        /// </summary>
        internal static string Actions {
            get { return ResourceManager.GetString("Actions", resourceCulture); }
        }

        /// <summary>
        ///   Names of the capture areas, in the order of their numbers, separated by ';'.
        /// </summary>
        internal static string Areas {
            get { return ResourceManager.GetString("Areas", resourceCulture); }
        }

        /// <summary>
        ///   File name of a screenshot; {0} is the date and time.
        /// </summary>
        internal static string FileName {
            get { return ResourceManager.GetString("FileName", resourceCulture); }
        }

        /// <summary>
        ///   Subject of the e-mail; {0} is the date and time.
        /// </summary>
        internal static string Subject {
            get { return ResourceManager.GetString("Subject", resourceCulture); }
        }

        /// <summary>
        ///   Text of the e-mail; {0} is the sender's address.
        /// </summary>
        internal static string Body {
            get { return ResourceManager.GetString("Body", resourceCulture); }
        }

        /// <summary>
        ///   Last line of the e-mail.
        /// </summary>
        internal static string Credits {
            get { return ResourceManager.GetString("Credits", resourceCulture); }
        }

        internal static string FirstRun {
            get { return ResourceManager.GetString("FirstRun", resourceCulture); }
        }

        internal static string RestartRequired {
            get { return ResourceManager.GetString("RestartRequired", resourceCulture); }
        }

        internal static string RegSaveError {
            get { return ResourceManager.GetString("RegSaveError", resourceCulture); }
        }

        internal static string RegReadError {
            get { return ResourceManager.GetString("RegReadError", resourceCulture); }
        }

        internal static string InvalidDestinationEmail {
            get { return ResourceManager.GetString("InvalidDestinationEmail", resourceCulture); }
        }

        internal static string InvalidSenderEmail {
            get { return ResourceManager.GetString("InvalidSenderEmail", resourceCulture); }
        }

        internal static string InvalidMailServer {
            get { return ResourceManager.GetString("InvalidMailServer", resourceCulture); }
        }

        internal static string OpenSettingsWindow {
            get { return ResourceManager.GetString("OpenSettingsWindow", resourceCulture); }
        }

        internal static string SendCanceled {
            get { return ResourceManager.GetString("SendCanceled", resourceCulture); }
        }

        internal static string ScreenshotSent {
            get { return ResourceManager.GetString("ScreenshotSent", resourceCulture); }
        }
    }
}
