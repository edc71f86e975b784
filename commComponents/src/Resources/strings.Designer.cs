namespace commComponents.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("commComponents.Resources.strings", typeof(strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AlarmSys_Descr {
            get {
                return ResourceManager.GetString("AlarmSys_Descr", resourceCulture);
            }
        }
        
        internal static string AlarmSys_Tit {
            get {
                return ResourceManager.GetString("AlarmSys_Tit", resourceCulture);
            }
        }
        
        internal static string Audio_video_Descr {
            get {
                return ResourceManager.GetString("Audio_video_Descr", resourceCulture);
            }
        }
        
        internal static string Audio_video_Tit {
            get {
                return ResourceManager.GetString("Audio_video_Tit", resourceCulture);
            }
        }
        
        internal static string CollectionMaxNumberReached {
            get {
                return ResourceManager.GetString("CollectionMaxNumberReached", resourceCulture);
            }
        }
        
        internal static string CollectionMaxNumberReachedCaption {
            get {
                return ResourceManager.GetString("CollectionMaxNumberReachedCaption", resourceCulture);
            }
        }
        
        internal static string Command_Editor_IR_Del {
            get {
                return ResourceManager.GetString("Command_Editor_IR_Del", resourceCulture);
            }
        }
        
        internal static string Command_Editor_IR_Down {
            get {
                return ResourceManager.GetString("Command_Editor_IR_Down", resourceCulture);
            }
        }
        
        internal static string Command_Editor_IR_Enqueue {
            get {
                return ResourceManager.GetString("Command_Editor_IR_Enqueue", resourceCulture);
            }
        }
        
        internal static string Command_Editor_IR_out_opt {
            get {
                return ResourceManager.GetString("Command_Editor_IR_out_opt", resourceCulture);
            }
        }
        
        internal static string Command_Editor_IR_PauseInt {
            get {
                return ResourceManager.GetString("Command_Editor_IR_PauseInt", resourceCulture);
            }
        }
        
        internal static string Command_Editor_IR_Up {
            get {
                return ResourceManager.GetString("Command_Editor_IR_Up", resourceCulture);
            }
        }
        
        internal static string Error_Caption {
            get {
                return ResourceManager.GetString("Error_Caption", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Ets_Level0 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Ets_Level0", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Ets_Level1 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Ets_Level1", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Ets_Level2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Ets_Level2", resourceCulture)));
            }
        }
        
        internal static string ETSFileNotFound {
            get {
                return ResourceManager.GetString("ETSFileNotFound", resourceCulture);
            }
        }
        
        internal static string ETSFileNotFound_caption {
            get {
                return ResourceManager.GetString("ETSFileNotFound_caption", resourceCulture);
            }
        }
        
        internal static string File_database {
            get {
                return ResourceManager.GetString("File_database", resourceCulture);
            }
        }
        
        internal static string File_database2 {
            get {
                return ResourceManager.GetString("File_database2", resourceCulture);
            }
        }
        
        internal static string File_database_caption {
            get {
                return ResourceManager.GetString("File_database_caption", resourceCulture);
            }
        }
        
        internal static string File_immagine {
            get {
                return ResourceManager.GetString("File_immagine", resourceCulture);
            }
        }
        
        internal static string File_immagine_caption {
            get {
                return ResourceManager.GetString("File_immagine_caption", resourceCulture);
            }
        }
        
        internal static string File_lutron {
            get {
                return ResourceManager.GetString("File_lutron", resourceCulture);
            }
        }
        
        internal static string File_lutron_caption {
            get {
                return ResourceManager.GetString("File_lutron_caption", resourceCulture);
            }
        }
        
        internal static string GroupDelete {
            get {
                return ResourceManager.GetString("GroupDelete", resourceCulture);
            }
        }
        
        internal static string GroupEdit {
            get {
                return ResourceManager.GetString("GroupEdit", resourceCulture);
            }
        }
        
        internal static string Intercom_Descr {
            get {
                return ResourceManager.GetString("Intercom_Descr", resourceCulture);
            }
        }
        
        internal static string Intercom_Tit {
            get {
                return ResourceManager.GetString("Intercom_Tit", resourceCulture);
            }
        }
        
        internal static string Invalid_clients {
            get {
                return ResourceManager.GetString("Invalid_clients", resourceCulture);
            }
        }
        
        internal static string IR_and_AV_Descr {
            get {
                return ResourceManager.GetString("IR_and_AV_Descr", resourceCulture);
            }
        }
        
        internal static string IR_and_AV_Tit {
            get {
                return ResourceManager.GetString("IR_and_AV_Tit", resourceCulture);
            }
        }
        
        internal static string IR_Trans_Descr {
            get {
                return ResourceManager.GetString("IR_Trans_Descr", resourceCulture);
            }
        }
        
        internal static string IR_Trans_Tit {
            get {
                return ResourceManager.GetString("IR_Trans_Tit", resourceCulture);
            }
        }
        
        internal static string KNX_Group_Error {
            get {
                return ResourceManager.GetString("KNX_Group_Error", resourceCulture);
            }
        }
        
        internal static string license_not_supported {
            get {
                return ResourceManager.GetString("license_not_supported", resourceCulture);
            }
        }
        
        internal static string Mess_Continue {
            get {
                return ResourceManager.GetString("Mess_Continue", resourceCulture);
            }
        }
        
        internal static string Mess_Text_Group {
            get {
                return ResourceManager.GetString("Mess_Text_Group", resourceCulture);
            }
        }
        
        internal static string Mess_Text_User {
            get {
                return ResourceManager.GetString("Mess_Text_User", resourceCulture);
            }
        }
        
        internal static string Modbus_Descr {
            get {
                return ResourceManager.GetString("Modbus_Descr", resourceCulture);
            }
        }
        
        internal static string Modbus_Tit {
            get {
                return ResourceManager.GetString("Modbus_Tit", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string PBX_Descr {
            get {
                return ResourceManager.GetString("PBX_Descr", resourceCulture);
            }
        }
        
        internal static string PBX_Tit {
            get {
                return ResourceManager.GetString("PBX_Tit", resourceCulture);
            }
        }
        
        internal static string Priv_edit {
            get {
                return ResourceManager.GetString("Priv_edit", resourceCulture);
            }
        }
        
        internal static string Priv_not_config {
            get {
                return ResourceManager.GetString("Priv_not_config", resourceCulture);
            }
        }
        
        internal static string Report_Descr {
            get {
                return ResourceManager.GetString("Report_Descr", resourceCulture);
            }
        }
        
        internal static string Report_Tit {
            get {
                return ResourceManager.GetString("Report_Tit", resourceCulture);
            }
        }
        
        internal static string RestrictionsTitle {
            get {
                return ResourceManager.GetString("RestrictionsTitle", resourceCulture);
            }
        }
        
        internal static string Same_group_1 {
            get {
                return ResourceManager.GetString("Same_group_1", resourceCulture);
            }
        }
        
        internal static string Same_group_2 {
            get {
                return ResourceManager.GetString("Same_group_2", resourceCulture);
            }
        }
        
        internal static string Sec_and_Intercom_Descr {
            get {
                return ResourceManager.GetString("Sec_and_Intercom_Descr", resourceCulture);
            }
        }
        
        internal static string Sec_and_Intercom_Tit {
            get {
                return ResourceManager.GetString("Sec_and_Intercom_Tit", resourceCulture);
            }
        }
        
        internal static string Tutte_licenze_Descr {
            get {
                return ResourceManager.GetString("Tutte_licenze_Descr", resourceCulture);
            }
        }
        
        internal static string Tutte_licenze_Tit {
            get {
                return ResourceManager.GetString("Tutte_licenze_Tit", resourceCulture);
            }
        }
        
        internal static string Tutti_i_file {
            get {
                return ResourceManager.GetString("Tutti_i_file", resourceCulture);
            }
        }
        
        internal static string UserDelete {
            get {
                return ResourceManager.GetString("UserDelete", resourceCulture);
            }
        }
        
        internal static string UserTitle {
            get {
                return ResourceManager.GetString("UserTitle", resourceCulture);
            }
        }
        
        internal static string Web_full_Descr {
            get {
                return ResourceManager.GetString("Web_full_Descr", resourceCulture);
            }
        }
        
        internal static string Web_full_Tit {
            get {
                return ResourceManager.GetString("Web_full_Tit", resourceCulture);
            }
        }
        
        internal static string Web_light_Descr {
            get {
                return ResourceManager.GetString("Web_light_Descr", resourceCulture);
            }
        }
        
        internal static string Web_light_Tit {
            get {
                return ResourceManager.GetString("Web_light_Tit", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
