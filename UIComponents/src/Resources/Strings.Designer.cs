namespace UIComponents.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzate per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il proprio file .ResX quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }

        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.strings", typeof(strings).Assembly);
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
        ///   Cerca una stringa localizzata simile a HTML|HTM|*.htm*|*.htm*|Struttura pagina|*.Struttura pagina.html*|Tutti i file|*.*.
        /// </summary>
        internal static string File_database {
            get {
                return ResourceManager.GetString("File_database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona la struttura della pagina (.html).
        /// </summary>
        internal static string File_database_caption {
            get {
                return ResourceManager.GetString("File_database_caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt;empty&gt;.
        /// </summary>
        internal static string File_immagine {
            get {
                return ResourceManager.GetString("File_immagine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona un&apos;immagine dal progetto..
        /// </summary>
        internal static string File_immagine_caption {
            get {
                return ResourceManager.GetString("File_immagine_caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Proprietà logiche per tipologia di controllo..
        /// </summary>
        internal static string Function_description {
            get {
                return ResourceManager.GetString("Function_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il file <GENERIC_MARKER/> esiste già. Scegliere il nome di un file non esistente..
        /// </summary>
        internal static string Risorsa_esistente {
            get {
                return ResourceManager.GetString("Risorsa_esistente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome di risorsa esistente.
        /// </summary>
        internal static string Risorsa_esistente_caption {
            get {
                return ResourceManager.GetString("Risorsa_esistente_caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tutti i file|*.*.
        /// </summary>
        internal static string Tutti_i_file {
            get {
                return ResourceManager.GetString("Tutti_i_file", resourceCulture);
            }
        }
    }
}
