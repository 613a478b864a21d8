namespace ALU_SelfUpdate.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ALU_SelfUpdate.Properties.Traditional_Chinese", typeof(Traditional_Chinese).Assembly);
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
        
        internal static string C002 {
            get {
                return ResourceManager.GetString("C002", resourceCulture);
            }
        }
        
        internal static string C003 {
            get {
                return ResourceManager.GetString("C003", resourceCulture);
            }
        }
        
        internal static string C004 {
            get {
                return ResourceManager.GetString("C004", resourceCulture);
            }
        }
        
        internal static string C005 {
            get {
                return ResourceManager.GetString("C005", resourceCulture);
            }
        }
        
        internal static string C050 {
            get {
                return ResourceManager.GetString("C050", resourceCulture);
            }
        }
        
        internal static string C051 {
            get {
                return ResourceManager.GetString("C051", resourceCulture);
            }
        }
        
        internal static string C052 {
            get {
                return ResourceManager.GetString("C052", resourceCulture);
            }
        }
    }
}
