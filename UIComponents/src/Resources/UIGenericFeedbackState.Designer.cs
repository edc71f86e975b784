namespace UIComponents.Resources {
    using System;
    
    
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
    internal class UIGenericFeedbackState {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIGenericFeedbackState() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIGenericFeedbackState", typeof(UIGenericFeedbackState).Assembly);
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
        ///   Cerca una stringa localizzata Background color.
        /// </summary>
        internal static string bg_color {
            get {
                return ResourceManager.GetString("bg_color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string bg_colorCat {
            get {
                return ResourceManager.GetString("bg_colorCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Background color in RGB hex value.
        /// </summary>
        internal static string bg_colorDescription {
            get {
                return ResourceManager.GetString("bg_colorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Logical rule.
        /// </summary>
        internal static string criteria {
            get {
                return ResourceManager.GetString("criteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Criteria.
        /// </summary>
        internal static string criteriaCat {
            get {
                return ResourceManager.GetString("criteriaCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Criteria to set up the threshold.
        /// </summary>
        internal static string criteriaDescription {
            get {
                return ResourceManager.GetString("criteriaDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata generic_template.
        /// </summary>
        internal static string Default_name {
            get {
                return ResourceManager.GetString("Default_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Select Object to feedback.
        /// </summary>
        internal static string Editor_title {
            get {
                return ResourceManager.GetString("Editor_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Font size.
        /// </summary>
        internal static string font_size {
            get {
                return ResourceManager.GetString("font_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string font_sizeCat {
            get {
                return ResourceManager.GetString("font_sizeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Font size definition.
        /// </summary>
        internal static string font_sizeDescription {
            get {
                return ResourceManager.GetString("font_sizeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Hold value.
        /// </summary>
        internal static string hold_command {
            get {
                return ResourceManager.GetString("hold_command", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Hold command.
        /// </summary>
        internal static string hold_commandCat {
            get {
                return ResourceManager.GetString("hold_commandCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Permit to set up a Hold value as selected object is pressed.
        /// </summary>
        internal static string hold_commandDescription {
            get {
                return ResourceManager.GetString("hold_commandDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Icon.
        /// </summary>
        internal static string icon {
            get {
                return ResourceManager.GetString("icon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string iconCat {
            get {
                return ResourceManager.GetString("iconCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Icon to be used with this state.
        /// </summary>
        internal static string iconDescription {
            get {
                return ResourceManager.GetString("iconDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Index.
        /// </summary>
        internal static string index {
            get {
                return ResourceManager.GetString("index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string indexCat {
            get {
                return ResourceManager.GetString("indexCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Index state.
        /// </summary>
        internal static string indexDescription {
            get {
                return ResourceManager.GetString("indexDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Value not valid.
        /// </summary>
        internal static string invalid_value {
            get {
                return ResourceManager.GetString("invalid_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Name.
        /// </summary>
        internal static string name {
            get {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string nameCat {
            get {
                return ResourceManager.GetString("nameCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata State name.
        /// </summary>
        internal static string nameDescription {
            get {
                return ResourceManager.GetString("nameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Normal value.
        /// </summary>
        internal static string normal_command {
            get {
                return ResourceManager.GetString("normal_command", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Nomal command.
        /// </summary>
        internal static string normal_commandCat {
            get {
                return ResourceManager.GetString("normal_commandCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Value send on mouse up.
        /// </summary>
        internal static string normal_commandDescription {
            get {
                return ResourceManager.GetString("normal_commandDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata String name to be shown.
        /// </summary>
        internal static string send_string {
            get {
                return ResourceManager.GetString("send_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string send_stringCat {
            get {
                return ResourceManager.GetString("send_stringCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Set object&apos;s text in custom user language (alias).
        /// </summary>
        internal static string send_stringDescription {
            get {
                return ResourceManager.GetString("send_stringDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text.
        /// </summary>
        internal static string text {
            get {
                return ResourceManager.GetString("text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text color.
        /// </summary>
        internal static string text_color {
            get {
                return ResourceManager.GetString("text_color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string text_colorCat {
            get {
                return ResourceManager.GetString("text_colorCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text color in RGB hex value.
        /// </summary>
        internal static string text_colorDescription {
            get {
                return ResourceManager.GetString("text_colorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text.
        /// </summary>
        internal static string text_thresold {
            get {
                return ResourceManager.GetString("text_thresold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string text_thresoldCat {
            get {
                return ResourceManager.GetString("text_thresoldCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text to be shown if this state is active.
        /// </summary>
        internal static string text_thresoldDescription {
            get {
                return ResourceManager.GetString("text_thresoldDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text.
        /// </summary>
        internal static string textCat {
            get {
                return ResourceManager.GetString("textCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Text to show on the template.
        /// </summary>
        internal static string textDescription {
            get {
                return ResourceManager.GetString("textDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Value Threshold.
        /// </summary>
        internal static string thresold {
            get {
                return ResourceManager.GetString("thresold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string thresoldCat {
            get {
                return ResourceManager.GetString("thresoldCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Value to evalute state criteria.
        /// </summary>
        internal static string thresoldDescription {
            get {
                return ResourceManager.GetString("thresoldDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Hold command.
        /// </summary>
        internal static string use_hold_command {
            get {
                return ResourceManager.GetString("use_hold_command", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Use hold command.
        /// </summary>
        internal static string use_hold_commandCat {
            get {
                return ResourceManager.GetString("use_hold_commandCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata If true show popup to set hold time (msec).
        /// </summary>
        internal static string use_hold_commandDescription {
            get {
                return ResourceManager.GetString("use_hold_commandDescription", resourceCulture);
            }
        }
    }
}
