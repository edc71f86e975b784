namespace UIComponents.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UIflashObj {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIflashObj() {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIflashObj", typeof(UIflashObj).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap default_img {
            get {
                object obj = ResourceManager.GetObject("default_img", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string Etichetta {
            get {
                return ResourceManager.GetString("Etichetta", resourceCulture);
            }
        }
        
        internal static string EtichettaCat {
            get {
                return ResourceManager.GetString("EtichettaCat", resourceCulture);
            }
        }
        
        internal static string EtichettaDescription {
            get {
                return ResourceManager.GetString("EtichettaDescription", resourceCulture);
            }
        }
        
        internal static string pin_code {
            get {
                return ResourceManager.GetString("pin_code", resourceCulture);
            }
        }
        
        internal static string pin_codeCat {
            get {
                return ResourceManager.GetString("pin_codeCat", resourceCulture);
            }
        }
        
        internal static string pin_codeDescription {
            get {
                return ResourceManager.GetString("pin_codeDescription", resourceCulture);
            }
        }
        
        internal static string pin_protected {
            get {
                return ResourceManager.GetString("pin_protected", resourceCulture);
            }
        }
        
        internal static string pin_protectedCat {
            get {
                return ResourceManager.GetString("pin_protectedCat", resourceCulture);
            }
        }
        
        internal static string pin_protectedDescription {
            get {
                return ResourceManager.GetString("pin_protectedDescription", resourceCulture);
            }
        }
        
        internal static string Posizione {
            get {
                return ResourceManager.GetString("Posizione", resourceCulture);
            }
        }
        
        internal static string PosizioneCat {
            get {
                return ResourceManager.GetString("PosizioneCat", resourceCulture);
            }
        }
        
        internal static string PosizioneDescription {
            get {
                return ResourceManager.GetString("PosizioneDescription", resourceCulture);
            }
        }
        
        internal static string restrictions {
            get {
                return ResourceManager.GetString("restrictions", resourceCulture);
            }
        }
        
        internal static string restrictionsCat {
            get {
                return ResourceManager.GetString("restrictionsCat", resourceCulture);
            }
        }
        
        internal static string restrictionsDescription {
            get {
                return ResourceManager.GetString("restrictionsDescription", resourceCulture);
            }
        }
        
        internal static string rotation {
            get {
                return ResourceManager.GetString("rotation", resourceCulture);
            }
        }
        
        internal static string rotationCat {
            get {
                return ResourceManager.GetString("rotationCat", resourceCulture);
            }
        }
        
        internal static string rotationDescription {
            get {
                return ResourceManager.GetString("rotationDescription", resourceCulture);
            }
        }
        
        internal static string Scala {
            get {
                return ResourceManager.GetString("Scala", resourceCulture);
            }
        }
        
        internal static string ScalaCat {
            get {
                return ResourceManager.GetString("ScalaCat", resourceCulture);
            }
        }
        
        internal static string ScalaDescription {
            get {
                return ResourceManager.GetString("ScalaDescription", resourceCulture);
            }
        }
        
        internal static string show_in_list {
            get {
                return ResourceManager.GetString("show_in_list", resourceCulture);
            }
        }
        
        internal static string show_in_listCat {
            get {
                return ResourceManager.GetString("show_in_listCat", resourceCulture);
            }
        }
        
        internal static string show_in_listDescription {
            get {
                return ResourceManager.GetString("show_in_listDescription", resourceCulture);
            }
        }
        
        internal static string web {
            get {
                return ResourceManager.GetString("web", resourceCulture);
            }
        }
        
        internal static string webCat {
            get {
                return ResourceManager.GetString("webCat", resourceCulture);
            }
        }
        
        internal static string webDescription {
            get {
                return ResourceManager.GetString("webDescription", resourceCulture);
            }
        }
    }
}
