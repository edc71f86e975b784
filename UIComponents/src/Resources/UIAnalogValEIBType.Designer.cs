namespace UIComponents.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX e rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UIAnalogValEIBType {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIAnalogValEIBType() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIAnalogValEIBType", typeof(UIAnalogValEIBType).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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
        
        /// <summary>
        ///   Cerca una stringa localizzata 4 byte floating value.
        /// </summary>
        internal static string t_fourbyte {
            get {
                return ResourceManager.GetString("t_fourbyte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 4 byte signed integer value.
        /// </summary>
        internal static string t_fourbyteintsigned {
            get {
                return ResourceManager.GetString("t_fourbyteintsigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 4 byte unsigned integer value.
        /// </summary>
        internal static string t_fourbyteintunsigned {
            get {
                return ResourceManager.GetString("t_fourbyteintunsigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 1 byte unsigned integer value, 0&apos; 255.
        /// </summary>
        internal static string t_onebyte {
            get {
                return ResourceManager.GetString("t_onebyte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 1 byte signed integer value, -128&apos; 127.
        /// </summary>
        internal static string t_onebytesigned {
            get {
                return ResourceManager.GetString("t_onebytesigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 2 byte floating value.
        /// </summary>
        internal static string t_twobyte {
            get {
                return ResourceManager.GetString("t_twobyte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 2 byte signed integer value, -32768&apos; 32767.
        /// </summary>
        internal static string t_twobyteintsigned {
            get {
                return ResourceManager.GetString("t_twobyteintsigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata 2 byte unsigned integer value, 0&apos; 65535.
        /// </summary>
        internal static string t_twobyteintunsigned {
            get {
                return ResourceManager.GetString("t_twobyteintunsigned", resourceCulture);
            }
        }
    }
}
