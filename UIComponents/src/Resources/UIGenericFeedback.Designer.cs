namespace UIComponents.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il proprio file .ResX quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UIGenericFeedback {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIGenericFeedback() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIGenericFeedback", typeof(UIGenericFeedback).Assembly);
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
        ///   Cerca una stringa localizzata simile a Confermi le modifiche apportate all&apos;oggetto?.
        /// </summary>
        internal static string confirm_changes {
            get {
                return ResourceManager.GetString("confirm_changes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma modifiche?.
        /// </summary>
        internal static string confirm_title {
            get {
                return ResourceManager.GetString("confirm_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indica la tipologia del dato di controllo.
        /// </summary>
        internal static string data_type {
            get {
                return ResourceManager.GetString("data_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Caratteristiche funzionali.
        /// </summary>
        internal static string data_typeCat {
            get {
                return ResourceManager.GetString("data_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Definisce la tipologia del dato di controllo.
        /// </summary>
        internal static string data_typeDescription {
            get {
                return ResourceManager.GetString("data_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata simile a (Icona).
        /// </summary>
        internal static System.Drawing.Bitmap default_img {
            get {
                object obj = ResourceManager.GetObject("default_img", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome del comportamento virtuale associato al controllo..
        /// </summary>
        internal static string fb_group {
            get {
                return ResourceManager.GetString("fb_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Configurazione comportamento alternativo.
        /// </summary>
        internal static string fb_groupCat {
            get {
                return ResourceManager.GetString("fb_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Definisce il gruppo di controlli per la commutazione.
        /// </summary>
        internal static string fb_groupDescription {
            get {
                return ResourceManager.GetString("fb_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipologia grafica del controllo precedente.
        /// </summary>
        internal static string gr_type {
            get {
                return ResourceManager.GetString("gr_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Configurazione gruppo controlli.
        /// </summary>
        internal static string gr_typeCat {
            get {
                return ResourceManager.GetString("gr_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Definisce la grafica del controllo che si sostiuirà a questo che si sta configurando.
        /// </summary>
        internal static string gr_typeDescription {
            get {
                return ResourceManager.GetString("gr_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Testo nascosto ma descrittivo del controllo. Utile per il WEB..
        /// </summary>
        internal static string object_default_label {
            get {
                return ResourceManager.GetString("object_default_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Caratteristiche descrittive del controllo.
        /// </summary>
        internal static string object_description {
            get {
                return ResourceManager.GetString("object_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Definisce il nome da attribuire all&apos;oggetto in HTML. Il nome deve essere singolo e univoco..
        /// </summary>
        internal static string object_name_in_html {
            get {
                return ResourceManager.GetString("object_name_in_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stati e azioni per le/i selezioni inserite..
        /// </summary>
        internal static string states {
            get {
                return ResourceManager.GetString("states", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stati e azioni.
        /// </summary>
        internal static string statesCat {
            get {
                return ResourceManager.GetString("statesCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Definisce quale comportamento da associare all&apos;elemento a seconda dello stato verificato..
        /// </summary>
        internal static string statesDescription {
            get {
                return ResourceManager.GetString("statesDescription", resourceCulture);
            }
        }
        
        internal static string use_background {
            get {
                return ResourceManager.GetString("use_background", resourceCulture);
            }
        }
        
        internal static string use_backgroundCat {
            get {
                return ResourceManager.GetString("use_backgroundCat", resourceCulture);
            }
        }
        
        internal static string use_backgroundDescription {
            get {
                return ResourceManager.GetString("use_backgroundDescription", resourceCulture);
            }
        }
        
        internal static string visu_state {
            get {
                return ResourceManager.GetString("visu_state", resourceCulture);
            }
        }
        
        internal static string visu_stateCat {
            get {
                return ResourceManager.GetString("visu_stateCat", resourceCulture);
            }
        }
        
        internal static string visu_stateDescription {
            get {
                return ResourceManager.GetString("visu_stateDescription", resourceCulture);
            }
        }
    }
}
