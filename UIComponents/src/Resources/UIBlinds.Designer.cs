namespace UIComponents.Resources {
    using System;
    
    
    /// <summary>
    ///   Classe di risorsa fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UIBlinds {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIBlinds() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIBlinds", typeof(UIBlinds).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite tramite questa classe di risorse fortemente tipizzata.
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
        ///   Cerca una stringa localizzata simile a Type.
        /// </summary>
        internal static string chrono_obj {
            get {
                return ResourceManager.GetString("chrono_obj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Groups.
        /// </summary>
        internal static string chrono_objCat {
            get {
                return ResourceManager.GetString("chrono_objCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Type of chrono device associated.
        /// </summary>
        internal static string chrono_objDescription {
            get {
                return ResourceManager.GetString("chrono_objDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata.
        /// </summary>
        internal static System.Drawing.Bitmap default_img {
            get {
                object obj = ResourceManager.GetObject("default_img", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Type.
        /// </summary>
        internal static string gr_type {
            get {
                return ResourceManager.GetString("gr_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Groups.
        /// </summary>
        internal static string gr_typeCat {
            get {
                return ResourceManager.GetString("gr_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Type of blinds.
        /// </summary>
        internal static string gr_typeDescription {
            get {
                return ResourceManager.GetString("gr_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a From Time Schedule.
        /// </summary>
        internal static string has_time_schedule {
            get {
                return ResourceManager.GetString("has_time_schedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Schedule.
        /// </summary>
        internal static string has_time_scheduleCat {
            get {
                return ResourceManager.GetString("has_time_scheduleCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Enables/Disables logic from time schdeduling.
        /// </summary>
        internal static string has_time_scheduleDescription {
            get {
                return ResourceManager.GetString("has_time_scheduleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inverted.
        /// </summary>
        internal static string inverted {
            get {
                return ResourceManager.GetString("inverted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Graphic.
        /// </summary>
        internal static string invertedCat {
            get {
                return ResourceManager.GetString("invertedCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies if open/close push up image.
        /// </summary>
        internal static string invertedDescription {
            get {
                return ResourceManager.GetString("invertedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a  Up-Down Move Group.
        /// </summary>
        internal static string move_group {
            get {
                return ResourceManager.GetString("move_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logical.
        /// </summary>
        internal static string move_groupCat {
            get {
                return ResourceManager.GetString("move_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies Up-Down move group.
        /// </summary>
        internal static string move_groupDescription {
            get {
                return ResourceManager.GetString("move_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Default Label.
        /// </summary>
        internal static string object_default_label {
            get {
                return ResourceManager.GetString("object_default_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Description.
        /// </summary>
        internal static string object_description {
            get {
                return ResourceManager.GetString("object_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Html Object Name.
        /// </summary>
        internal static string object_name_in_html {
            get {
                return ResourceManager.GetString("object_name_in_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stop Move Group.
        /// </summary>
        internal static string stop_group {
            get {
                return ResourceManager.GetString("stop_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logical.
        /// </summary>
        internal static string stop_groupCat {
            get {
                return ResourceManager.GetString("stop_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies Stop-Move group.
        /// </summary>
        internal static string stop_groupDescription {
            get {
                return ResourceManager.GetString("stop_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Use Background.
        /// </summary>
        internal static string use_background {
            get {
                return ResourceManager.GetString("use_background", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Graphic.
        /// </summary>
        internal static string use_backgroundCat {
            get {
                return ResourceManager.GetString("use_backgroundCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies if use or not background.
        /// </summary>
        internal static string use_backgroundDescription {
            get {
                return ResourceManager.GetString("use_backgroundDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Value Feedback Group.
        /// </summary>
        internal static string value_fb_group {
            get {
                return ResourceManager.GetString("value_fb_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logical.
        /// </summary>
        internal static string value_fb_groupCat {
            get {
                return ResourceManager.GetString("value_fb_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies feedback group for value object.
        /// </summary>
        internal static string value_fb_groupDescription {
            get {
                return ResourceManager.GetString("value_fb_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Value Set Group.
        /// </summary>
        internal static string value_set_group {
            get {
                return ResourceManager.GetString("value_set_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logical.
        /// </summary>
        internal static string value_set_groupCat {
            get {
                return ResourceManager.GetString("value_set_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies value group for value object.
        /// </summary>
        internal static string value_set_groupDescription {
            get {
                return ResourceManager.GetString("value_set_groupDescription", resourceCulture);
            }
        }
    }
}
