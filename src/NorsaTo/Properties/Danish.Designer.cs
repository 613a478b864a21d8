namespace NorsaTo.Properties {
    using global::System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Danish {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Danish() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorsaTo.Properties.Danish", typeof(Danish).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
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
        
        internal static string C010 {
            get {
                return ResourceManager.GetString("C010", resourceCulture);
            }
        }
        
        internal static string C011 {
            get {
                return ResourceManager.GetString("C011", resourceCulture);
            }
        }
        
        internal static string C012 {
            get {
                return ResourceManager.GetString("C012", resourceCulture);
            }
        }
        
        internal static string C013 {
            get {
                return ResourceManager.GetString("C013", resourceCulture);
            }
        }
        
        internal static string C014 {
            get {
                return ResourceManager.GetString("C014", resourceCulture);
            }
        }
        
        internal static string C015 {
            get {
                return ResourceManager.GetString("C015", resourceCulture);
            }
        }
        
        internal static string C016 {
            get {
                return ResourceManager.GetString("C016", resourceCulture);
            }
        }
        
        internal static string C017 {
            get {
                return ResourceManager.GetString("C017", resourceCulture);
            }
        }
        
        internal static string C018 {
            get {
                return ResourceManager.GetString("C018", resourceCulture);
            }
        }
        
        internal static string C019 {
            get {
                return ResourceManager.GetString("C019", resourceCulture);
            }
        }
        
        internal static string C020 {
            get {
                return ResourceManager.GetString("C020", resourceCulture);
            }
        }
        
        internal static string C021 {
            get {
                return ResourceManager.GetString("C021", resourceCulture);
            }
        }
        
        internal static string C022 {
            get {
                return ResourceManager.GetString("C022", resourceCulture);
            }
        }
        
        internal static string C023 {
            get {
                return ResourceManager.GetString("C023", resourceCulture);
            }
        }
        
        internal static string C024 {
            get {
                return ResourceManager.GetString("C024", resourceCulture);
            }
        }
        
        internal static string C025 {
            get {
                return ResourceManager.GetString("C025", resourceCulture);
            }
        }
        
        internal static string C026 {
            get {
                return ResourceManager.GetString("C026", resourceCulture);
            }
        }
        
        internal static string C028 {
            get {
                return ResourceManager.GetString("C028", resourceCulture);
            }
        }
        
        internal static string C029 {
            get {
                return ResourceManager.GetString("C029", resourceCulture);
            }
        }
        
        internal static string C030 {
            get {
                return ResourceManager.GetString("C030", resourceCulture);
            }
        }
        
        internal static string C031 {
            get {
                return ResourceManager.GetString("C031", resourceCulture);
            }
        }
        
        internal static string C032 {
            get {
                return ResourceManager.GetString("C032", resourceCulture);
            }
        }
        
        internal static string C033 {
            get {
                return ResourceManager.GetString("C033", resourceCulture);
            }
        }
        
        internal static string C034 {
            get {
                return ResourceManager.GetString("C034", resourceCulture);
            }
        }
        
        internal static string C035 {
            get {
                return ResourceManager.GetString("C035", resourceCulture);
            }
        }
        
        internal static string C036 {
            get {
                return ResourceManager.GetString("C036", resourceCulture);
            }
        }
        
        internal static string C037 {
            get {
                return ResourceManager.GetString("C037", resourceCulture);
            }
        }
        
        internal static string C038 {
            get {
                return ResourceManager.GetString("C038", resourceCulture);
            }
        }
        
        internal static string C039 {
            get {
                return ResourceManager.GetString("C039", resourceCulture);
            }
        }
        
        internal static string C040 {
            get {
                return ResourceManager.GetString("C040", resourceCulture);
            }
        }
        
        internal static string C041 {
            get {
                return ResourceManager.GetString("C041", resourceCulture);
            }
        }
        
        internal static string C042 {
            get {
                return ResourceManager.GetString("C042", resourceCulture);
            }
        }
        
        internal static string C043 {
            get {
                return ResourceManager.GetString("C043", resourceCulture);
            }
        }
        
        internal static string C045 {
            get {
                return ResourceManager.GetString("C045", resourceCulture);
            }
        }
        
        internal static string C046 {
            get {
                return ResourceManager.GetString("C046", resourceCulture);
            }
        }
        
        internal static string C047 {
            get {
                return ResourceManager.GetString("C047", resourceCulture);
            }
        }
        
        internal static string C052 {
            get {
                return ResourceManager.GetString("C052", resourceCulture);
            }
        }
        
        internal static string C053 {
            get {
                return ResourceManager.GetString("C053", resourceCulture);
            }
        }
        
        internal static string C054 {
            get {
                return ResourceManager.GetString("C054", resourceCulture);
            }
        }
        
        internal static string C055 {
            get {
                return ResourceManager.GetString("C055", resourceCulture);
            }
        }
        
        internal static string C056 {
            get {
                return ResourceManager.GetString("C056", resourceCulture);
            }
        }
        
        internal static string C057 {
            get {
                return ResourceManager.GetString("C057", resourceCulture);
            }
        }
        
        internal static string C058 {
            get {
                return ResourceManager.GetString("C058", resourceCulture);
            }
        }
        
        internal static string C059 {
            get {
                return ResourceManager.GetString("C059", resourceCulture);
            }
        }
        
        internal static string C060 {
            get {
                return ResourceManager.GetString("C060", resourceCulture);
            }
        }
        
        internal static string C061 {
            get {
                return ResourceManager.GetString("C061", resourceCulture);
            }
        }
        
        internal static string C062 {
            get {
                return ResourceManager.GetString("C062", resourceCulture);
            }
        }
        
        internal static string C063 {
            get {
                return ResourceManager.GetString("C063", resourceCulture);
            }
        }
        
        internal static string C064 {
            get {
                return ResourceManager.GetString("C064", resourceCulture);
            }
        }
        
        internal static string C065 {
            get {
                return ResourceManager.GetString("C065", resourceCulture);
            }
        }
        
        internal static string C066 {
            get {
                return ResourceManager.GetString("C066", resourceCulture);
            }
        }
        
        internal static string C067 {
            get {
                return ResourceManager.GetString("C067", resourceCulture);
            }
        }
        
        internal static string C068 {
            get {
                return ResourceManager.GetString("C068", resourceCulture);
            }
        }
        
        internal static string C069 {
            get {
                return ResourceManager.GetString("C069", resourceCulture);
            }
        }
        
        internal static string C070 {
            get {
                return ResourceManager.GetString("C070", resourceCulture);
            }
        }
        
        internal static string C071 {
            get {
                return ResourceManager.GetString("C071", resourceCulture);
            }
        }
        
        internal static string C072 {
            get {
                return ResourceManager.GetString("C072", resourceCulture);
            }
        }
        
        internal static string C073 {
            get {
                return ResourceManager.GetString("C073", resourceCulture);
            }
        }
        
        internal static string C074 {
            get {
                return ResourceManager.GetString("C074", resourceCulture);
            }
        }
        
        internal static string C075 {
            get {
                return ResourceManager.GetString("C075", resourceCulture);
            }
        }
        
        internal static string C076 {
            get {
                return ResourceManager.GetString("C076", resourceCulture);
            }
        }
        
        internal static string C077 {
            get {
                return ResourceManager.GetString("C077", resourceCulture);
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
        
        internal static string C081 {
            get {
                return ResourceManager.GetString("C081", resourceCulture);
            }
        }
    }
}
