namespace UIComponents.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UILampadaGraphicType {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UILampadaGraphicType() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UILampadaGraphicType", typeof(UILampadaGraphicType).Assembly);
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
        
        internal static string t_custom {
            get {
                return ResourceManager.GetString("t_custom", resourceCulture);
            }
        }
        
        internal static string t_inc {
            get {
                return ResourceManager.GetString("t_inc", resourceCulture);
            }
        }
        
        internal static string t_key {
            get {
                return ResourceManager.GetString("t_key", resourceCulture);
            }
        }
        
        internal static string t_led_blue {
            get {
                return ResourceManager.GetString("t_led_blue", resourceCulture);
            }
        }
        
        internal static string t_led_green {
            get {
                return ResourceManager.GetString("t_led_green", resourceCulture);
            }
        }
        
        internal static string t_led_orange {
            get {
                return ResourceManager.GetString("t_led_orange", resourceCulture);
            }
        }
        
        internal static string t_led_red {
            get {
                return ResourceManager.GetString("t_led_red", resourceCulture);
            }
        }
        
        internal static string t_neon {
            get {
                return ResourceManager.GetString("t_neon", resourceCulture);
            }
        }
        
        internal static string t_risp {
            get {
                return ResourceManager.GetString("t_risp", resourceCulture);
            }
        }
        
        internal static string t_round {
            get {
                return ResourceManager.GetString("t_round", resourceCulture);
            }
        }
        
        internal static string t_socket {
            get {
                return ResourceManager.GetString("t_socket", resourceCulture);
            }
        }
    }
}
