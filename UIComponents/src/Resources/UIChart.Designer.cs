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
    internal class UIChart {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIChart() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIChart", typeof(UIChart).Assembly);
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
        ///   Cerca una stringa localizzata Select analog Input.
        /// </summary>
        internal static string axis_editor_title {
            get {
                return ResourceManager.GetString("axis_editor_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap default_img {
            get {
                object obj = ResourceManager.GetObject("default_img", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Interval.
        /// </summary>
        internal static string interval {
            get {
                return ResourceManager.GetString("interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string intervalCat {
            get {
                return ResourceManager.GetString("intervalCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Time interval between points update.
        /// </summary>
        internal static string intervalDescription {
            get {
                return ResourceManager.GetString("intervalDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Chart.
        /// </summary>
        internal static string object_default_label {
            get {
                return ResourceManager.GetString("object_default_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Object to show a line or bar chart with real-time sampling value.
        /// </summary>
        internal static string object_description {
            get {
                return ResourceManager.GetString("object_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata udt_chart.
        /// </summary>
        internal static string object_name_in_html {
            get {
                return ResourceManager.GetString("object_name_in_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Position indicator position;.
        /// </summary>
        internal static string position {
            get {
                return ResourceManager.GetString("position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string positionCat {
            get {
                return ResourceManager.GetString("positionCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Position of the chart on the page.
        /// </summary>
        internal static string positionDescription {
            get {
                return ResourceManager.GetString("positionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Series.
        /// </summary>
        internal static string series {
            get {
                return ResourceManager.GetString("series", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Select analog Input.
        /// </summary>
        internal static string series_editor_title {
            get {
                return ResourceManager.GetString("series_editor_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Series.
        /// </summary>
        internal static string seriesCat {
            get {
                return ResourceManager.GetString("seriesCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Value series managed by the chart.
        /// </summary>
        internal static string seriesDescription {
            get {
                return ResourceManager.GetString("seriesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Bar.
        /// </summary>
        internal static string show_bar {
            get {
                return ResourceManager.GetString("show_bar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Show.
        /// </summary>
        internal static string show_barCat {
            get {
                return ResourceManager.GetString("show_barCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Show bars.
        /// </summary>
        internal static string show_barDescription {
            get {
                return ResourceManager.GetString("show_barDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Legend.
        /// </summary>
        internal static string show_legend {
            get {
                return ResourceManager.GetString("show_legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Show.
        /// </summary>
        internal static string show_legendCat {
            get {
                return ResourceManager.GetString("show_legendCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Show legend next to chart.
        /// </summary>
        internal static string show_legendDescription {
            get {
                return ResourceManager.GetString("show_legendDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Type of the chart.
        /// </summary>
        internal static string type {
            get {
                return ResourceManager.GetString("type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Appearance.
        /// </summary>
        internal static string typeCat {
            get {
                return ResourceManager.GetString("typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Chart type.
        /// </summary>
        internal static string typeDescription {
            get {
                return ResourceManager.GetString("typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata X scale minimum value and maximum value.
        /// </summary>
        internal static string x_axis {
            get {
                return ResourceManager.GetString("x_axis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Scale.
        /// </summary>
        internal static string x_axisCat {
            get {
                return ResourceManager.GetString("x_axisCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Scale of X-Axes.
        /// </summary>
        internal static string x_axisDescription {
            get {
                return ResourceManager.GetString("x_axisDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Y scale minimum value and maximum value.
        /// </summary>
        internal static string y_axis {
            get {
                return ResourceManager.GetString("y_axis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Scale.
        /// </summary>
        internal static string y_axisCat {
            get {
                return ResourceManager.GetString("y_axisCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata Scale of Y-Axes.
        /// </summary>
        internal static string y_axisDescription {
            get {
                return ResourceManager.GetString("y_axisDescription", resourceCulture);
            }
        }
    }
}
