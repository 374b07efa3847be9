namespace SyveBex.CiscoSwitchHealthMonitor.View.Properties {
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings and images.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ApplicationTitle {
            get { return ResourceManager.GetString("ApplicationTitle", resourceCulture); }
        }

        internal static string Error {
            get { return ResourceManager.GetString("Error", resourceCulture); }
        }

        internal static string SaveError {
            get { return ResourceManager.GetString("SaveError", resourceCulture); }
        }

        internal static string GroupDeleteCaption {
            get { return ResourceManager.GetString("GroupDeleteCaption", resourceCulture); }
        }

        internal static string EmptyGroupDeleteMessage {
            get { return ResourceManager.GetString("EmptyGroupDeleteMessage", resourceCulture); }
        }

        internal static string FilledGroupDeleteMessage {
            get { return ResourceManager.GetString("FilledGroupDeleteMessage", resourceCulture); }
        }

        internal static string InvalidIPAddressMessage {
            get { return ResourceManager.GetString("InvalidIPAddressMessage", resourceCulture); }
        }

        internal static string InvalidIPAddressCaption {
            get { return ResourceManager.GetString("InvalidIPAddressCaption", resourceCulture); }
        }

        internal static string DuplicateIPAddressMessage {
            get { return ResourceManager.GetString("DuplicateIPAddressMessage", resourceCulture); }
        }

        internal static string DuplicateIPAddressCaption {
            get { return ResourceManager.GetString("DuplicateIPAddressCaption", resourceCulture); }
        }

        internal static Bitmap circ_red {
            get { return (Bitmap)ResourceManager.GetObject("circ_red", resourceCulture); }
        }

        internal static Bitmap circ_yellow {
            get { return (Bitmap)ResourceManager.GetObject("circ_yellow", resourceCulture); }
        }

        internal static Bitmap circ_green {
            get { return (Bitmap)ResourceManager.GetObject("circ_green", resourceCulture); }
        }

        internal static Bitmap server_chart {
            get { return (Bitmap)ResourceManager.GetObject("server_chart", resourceCulture); }
        }

        internal static Bitmap Refresh {
            get { return (Bitmap)ResourceManager.GetObject("Refresh", resourceCulture); }
        }

        internal static Bitmap server_go_back {
            get { return (Bitmap)ResourceManager.GetObject("server_go_back", resourceCulture); }
        }

        internal static Bitmap server_go {
            get { return (Bitmap)ResourceManager.GetObject("server_go", resourceCulture); }
        }

        internal static Bitmap page_copy {
            get { return (Bitmap)ResourceManager.GetObject("page_copy", resourceCulture); }
        }

        internal static Bitmap server_add {
            get { return (Bitmap)ResourceManager.GetObject("server_add", resourceCulture); }
        }

        internal static Bitmap add {
            get { return (Bitmap)ResourceManager.GetObject("add", resourceCulture); }
        }

        internal static Bitmap pencil {
            get { return (Bitmap)ResourceManager.GetObject("pencil", resourceCulture); }
        }

        internal static Bitmap delete {
            get { return (Bitmap)ResourceManager.GetObject("delete", resourceCulture); }
        }
    }
}
