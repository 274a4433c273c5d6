namespace selreTia.Properties {
    /// <summary>
    ///   The images that selreTia's forms name. They are blank placeholders (Resources.resx maps every name to
    ///   blank.png), since no images ship with the code.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("selreTia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap corner {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("corner")));
            }
        }
        
        internal static global::System.Drawing.Bitmap landscape {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("landscape")));
            }
        }
        
        internal static global::System.Drawing.Bitmap landscape1 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("landscape1")));
            }
        }
        
        internal static global::System.Drawing.Bitmap portrait {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("portrait")));
            }
        }
        
        internal static global::System.Drawing.Bitmap templ_loader_delete {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("templ_loader_delete")));
            }
        }
        
        internal static global::System.Drawing.Bitmap templ_region_error {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("templ_region_error")));
            }
        }
        
        internal static global::System.Drawing.Bitmap templ_region_notset {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("templ_region_notset")));
            }
        }
        
        internal static global::System.Drawing.Bitmap templ_region_setted {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("templ_region_setted")));
            }
        }
    }
}
