namespace NorsaTo.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Traditional_Chinese {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Traditional_Chinese() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorsaTo.Properties.Traditional_Chinese", typeof(Traditional_Chinese).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static string C001 {
            get {
                return ResourceManager.GetString("C001", resourceCulture);
            }
        }
        
        internal static string C006 {
            get {
                return ResourceManager.GetString("C006", resourceCulture);
            }
        }
        
        internal static string C008 {
            get {
                return ResourceManager.GetString("C008", resourceCulture);
            }
        }
        
        internal static string C009 {
            get {
                return ResourceManager.GetString("C009", resourceCulture);
            }
        }
        
        internal static string C055 {
            get {
                return ResourceManager.GetString("C055", resourceCulture);
            }
        }
        
        internal static string C076 {
            get {
                return ResourceManager.GetString("C076", resourceCulture);
            }
        }
        
        internal static string C078 {
            get {
                return ResourceManager.GetString("C078", resourceCulture);
            }
        }
        
        internal static string C079 {
            get {
                return ResourceManager.GetString("C079", resourceCulture);
            }
        }
        
        internal static string C080 {
            get {
                return ResourceManager.GetString("C080", resourceCulture);
            }
        }
    }
}
