namespace UIComponents.Resources {
    /// <summary>
    ///   Classe di risorsa fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il proprio file ResX, quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UILampadaAccType {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UILampadaAccType() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UILampadaAccType", typeof(UILampadaAccType).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse utilizzando questa classe di risorsa fortemente tipizzata.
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
        ///   Cerca una stringa localizzata simile a Spegni a verde.
        /// </summary>
        internal static string t_dimm {
            get {
                return ResourceManager.GetString("t_dimm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spegni a premuto.
        /// </summary>
        internal static string t_offP {
            get {
                return ResourceManager.GetString("t_offP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spegni a premuto, Accendi a rilasciato.
        /// </summary>
        internal static string t_offP_onR {
            get {
                return ResourceManager.GetString("t_offP_onR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accendi e spegni.
        /// </summary>
        internal static string t_on_off_NA {
            get {
                return ResourceManager.GetString("t_on_off_NA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spegni e accendi.
        /// </summary>
        internal static string t_on_off_NC {
            get {
                return ResourceManager.GetString("t_on_off_NC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accendi a premuto.
        /// </summary>
        internal static string t_onP {
            get {
                return ResourceManager.GetString("t_onP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accendi a premuto, Spegni a rilasciato.
        /// </summary>
        internal static string t_onP_offR {
            get {
                return ResourceManager.GetString("t_onP_offR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invia valore personalizzato al premere.
        /// </summary>
        internal static string t_sendSpecificValueP {
            get {
                return ResourceManager.GetString("t_sendSpecificValueP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invia valore personalizzato al premere e al rilascio.
        /// </summary>
        internal static string t_sendSpecificValueP_R {
            get {
                return ResourceManager.GetString("t_sendSpecificValueP_R", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invia valore personalizzato al rilascio.
        /// </summary>
        internal static string t_sendSpecificValueR {
            get {
                return ResourceManager.GetString("t_sendSpecificValueR", resourceCulture);
            }
        }
    }
}
