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
    internal class UIGenericOnOff {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIGenericOnOff() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIGenericOnOff", typeof(UIGenericOnOff).Assembly);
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
        internal static string acc_type {
            get {
                return ResourceManager.GetString("acc_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Button and Alarm.
        /// </summary>
        internal static string acc_typeCat {
            get {
                return ResourceManager.GetString("acc_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies if rear class (bigger square) is visualized for left or right element.
        /// </summary>
        internal static string acc_typeDescription {
            get {
                return ResourceManager.GetString("acc_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a From Calendar.
        /// </summary>
        internal static string calendar_switch {
            get {
                return ResourceManager.GetString("calendar_switch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Schedule.
        /// </summary>
        internal static string calendar_switchCat {
            get {
                return ResourceManager.GetString("calendar_switchCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Enables/Disables logic from calendar device.
        /// </summary>
        internal static string calendar_switchDescription {
            get {
                return ResourceManager.GetString("calendar_switchDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a From Chrono.
        /// </summary>
        internal static string chrono_switch {
            get {
                return ResourceManager.GetString("chrono_switch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Schedule.
        /// </summary>
        internal static string chrono_switchCat {
            get {
                return ResourceManager.GetString("chrono_switchCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Enables/Disables logic from chrono.
        /// </summary>
        internal static string chrono_switchDescription {
            get {
                return ResourceManager.GetString("chrono_switchDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Type.
        /// </summary>
        internal static string chrono_type {
            get {
                return ResourceManager.GetString("chrono_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Schedule.
        /// </summary>
        internal static string chrono_typeCat {
            get {
                return ResourceManager.GetString("chrono_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Type of chrono device.
        /// </summary>
        internal static string chrono_typeDescription {
            get {
                return ResourceManager.GetString("chrono_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Custom Image.
        /// </summary>
        internal static string custom_image {
            get {
                return ResourceManager.GetString("custom_image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string custom_imageCat {
            get {
                return ResourceManager.GetString("custom_imageCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specify if a custom image must be used as button or indicator.
        /// </summary>
        internal static string custom_imageDescription {
            get {
                return ResourceManager.GetString("custom_imageDescription", resourceCulture);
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
        ///   Cerca una stringa localizzata simile a For OFF.
        /// </summary>
        internal static string file_for_off {
            get {
                return ResourceManager.GetString("file_for_off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string file_for_offCat {
            get {
                return ResourceManager.GetString("file_for_offCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the image file containing background for OFF stated.
        /// </summary>
        internal static string file_for_offDescription {
            get {
                return ResourceManager.GetString("file_for_offDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a For ON.
        /// </summary>
        internal static string file_for_on {
            get {
                return ResourceManager.GetString("file_for_on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string file_for_onCat {
            get {
                return ResourceManager.GetString("file_for_onCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the image file containing background for ON stated.
        /// </summary>
        internal static string file_for_onDescription {
            get {
                return ResourceManager.GetString("file_for_onDescription", resourceCulture);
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
        ///   Cerca una stringa localizzata simile a For OFF.
        /// </summary>
        internal static string icon_off {
            get {
                return ResourceManager.GetString("icon_off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string icon_offCat {
            get {
                return ResourceManager.GetString("icon_offCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the icon associated to OFF state.
        /// </summary>
        internal static string icon_offDescription {
            get {
                return ResourceManager.GetString("icon_offDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a For ON.
        /// </summary>
        internal static string icon_on {
            get {
                return ResourceManager.GetString("icon_on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string icon_onCat {
            get {
                return ResourceManager.GetString("icon_onCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the icon associated to ON state.
        /// </summary>
        internal static string icon_onDescription {
            get {
                return ResourceManager.GetString("icon_onDescription", resourceCulture);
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
        ///   Cerca una stringa localizzata simile a Write On-Off Feedback Group.
        /// </summary>
        internal static string on_off_fb_group {
            get {
                return ResourceManager.GetString("on_off_fb_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logic.
        /// </summary>
        internal static string on_off_fb_groupCat {
            get {
                return ResourceManager.GetString("on_off_fb_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the On-Off Feedback group.
        /// </summary>
        internal static string on_off_fb_groupDescription {
            get {
                return ResourceManager.GetString("on_off_fb_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a On Off Group.
        /// </summary>
        internal static string on_off_group {
            get {
                return ResourceManager.GetString("on_off_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logic.
        /// </summary>
        internal static string on_off_groupCat {
            get {
                return ResourceManager.GetString("on_off_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the On-Off group.
        /// </summary>
        internal static string on_off_groupDescription {
            get {
                return ResourceManager.GetString("on_off_groupDescription", resourceCulture);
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
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string use_backgroundCat {
            get {
                return ResourceManager.GetString("use_backgroundCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specify if background must be used for On-Off object.
        /// </summary>
        internal static string use_backgroundDescription {
            get {
                return ResourceManager.GetString("use_backgroundDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Use Buttons.
        /// </summary>
        internal static string use_buttons {
            get {
                return ResourceManager.GetString("use_buttons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string use_buttonsCat {
            get {
                return ResourceManager.GetString("use_buttonsCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies if On-Off object use buttons or indicator.
        /// </summary>
        internal static string use_buttonsDescription {
            get {
                return ResourceManager.GetString("use_buttonsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visibility State.
        /// </summary>
        internal static string vis_state {
            get {
                return ResourceManager.GetString("vis_state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visibility.
        /// </summary>
        internal static string vis_stateCat {
            get {
                return ResourceManager.GetString("vis_stateCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a State of object visibility.
        /// </summary>
        internal static string vis_stateDescription {
            get {
                return ResourceManager.GetString("vis_stateDescription", resourceCulture);
            }
        }
    }
}
