namespace UIComponents.Resources {
    using System;
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // mediante uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX, quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UIChartAxis {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIChartAxis() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIChartAxis", typeof(UIChartAxis).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse che utilizzano questa classe di risorse fortemente tipizzata.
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
        ///   Cerca una stringa localizzata simile a axis_required.
        /// </summary>
        internal static string axis_required {
            get {
                return ResourceManager.GetString("axis_required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a can_scroll.
        /// </summary>
        internal static string can_scroll {
            get {
                return ResourceManager.GetString("can_scroll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string can_scrollCat {
            get {
                return ResourceManager.GetString("can_scrollCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a can_scroll description.
        /// </summary>
        internal static string can_scrollDescription {
            get {
                return ResourceManager.GetString("can_scrollDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a can_zoom.
        /// </summary>
        internal static string can_zoom {
            get {
                return ResourceManager.GetString("can_zoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string can_zoomCat {
            get {
                return ResourceManager.GetString("can_zoomCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a can_zoom description.
        /// </summary>
        internal static string can_zoomDescription {
            get {
                return ResourceManager.GetString("can_zoomDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a custom_range.
        /// </summary>
        internal static string custom_range {
            get {
                return ResourceManager.GetString("custom_range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string custom_rangeCat {
            get {
                return ResourceManager.GetString("custom_rangeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a custom_range description.
        /// </summary>
        internal static string custom_rangeDescription {
            get {
                return ResourceManager.GetString("custom_rangeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Asse.
        /// </summary>
        internal static string Default_name {
            get {
                return ResourceManager.GetString("Default_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a x.
        /// </summary>
        internal static string default_x_axis_name {
            get {
                return ResourceManager.GetString("default_x_axis_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a y.
        /// </summary>
        internal static string default_y_axis_name {
            get {
                return ResourceManager.GetString("default_y_axis_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a label.
        /// </summary>
        internal static string label {
            get {
                return ResourceManager.GetString("label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string labelCat {
            get {
                return ResourceManager.GetString("labelCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a label description.
        /// </summary>
        internal static string labelDescription {
            get {
                return ResourceManager.GetString("labelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a padding_high.
        /// </summary>
        internal static string padding_high {
            get {
                return ResourceManager.GetString("padding_high", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string padding_highCat {
            get {
                return ResourceManager.GetString("padding_highCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a padding_low.
        /// </summary>
        internal static string padding_low {
            get {
                return ResourceManager.GetString("padding_low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string padding_lowCat {
            get {
                return ResourceManager.GetString("padding_lowCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indice.
        /// </summary>
        internal static string position {
            get {
                return ResourceManager.GetString("position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string positionCat {
            get {
                return ResourceManager.GetString("positionCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Index description.
        /// </summary>
        internal static string positionDescription {
            get {
                return ResourceManager.GetString("positionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a show_grids.
        /// </summary>
        internal static string show_grids {
            get {
                return ResourceManager.GetString("show_grids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string show_gridsCat {
            get {
                return ResourceManager.GetString("show_gridsCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a show_grids description.
        /// </summary>
        internal static string show_gridsDescription {
            get {
                return ResourceManager.GetString("show_gridsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a show_label.
        /// </summary>
        internal static string show_label {
            get {
                return ResourceManager.GetString("show_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string show_labelCat {
            get {
                return ResourceManager.GetString("show_labelCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a show_label description.
        /// </summary>
        internal static string show_labelDescription {
            get {
                return ResourceManager.GetString("show_labelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a y_max.
        /// </summary>
        internal static string y_max {
            get {
                return ResourceManager.GetString("y_max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string y_maxCat {
            get {
                return ResourceManager.GetString("y_maxCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a max description.
        /// </summary>
        internal static string y_maxDescription {
            get {
                return ResourceManager.GetString("y_maxDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a y_min.
        /// </summary>
        internal static string y_min {
            get {
                return ResourceManager.GetString("y_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string y_minCat {
            get {
                return ResourceManager.GetString("y_minCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a min description.
        /// </summary>
        internal static string y_minDescription {
            get {
                return ResourceManager.GetString("y_minDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a y_step.
        /// </summary>
        internal static string y_step {
            get {
                return ResourceManager.GetString("y_step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIChartAxisPropertySheet.
        /// </summary>
        internal static string y_stepCat {
            get {
                return ResourceManager.GetString("y_stepCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a step description.
        /// </summary>
        internal static string y_stepDescription {
            get {
                return ResourceManager.GetString("y_stepDescription", resourceCulture);
            }
        }
    }
}
