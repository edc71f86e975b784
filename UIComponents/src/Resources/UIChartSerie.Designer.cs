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
    internal class UIChartSerie {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIChartSerie() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIChartSerie", typeof(UIChartSerie).Assembly);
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
        ///   Cerca una stringa localizzata simile a Axis.
        /// </summary>
        internal static string axis {
            get {
                return ResourceManager.GetString("axis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Variable.
        /// </summary>
        internal static string axisCat {
            get {
                return ResourceManager.GetString("axisCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Select if serie uses left axis.
        /// </summary>
        internal static string axisDescription {
            get {
                return ResourceManager.GetString("axisDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Database.
        /// </summary>
        internal static string database {
            get {
                return ResourceManager.GetString("database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Variable.
        /// </summary>
        internal static string databaseCat {
            get {
                return ResourceManager.GetString("databaseCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies if variable is logged by database.
        /// </summary>
        internal static string databaseDescription {
            get {
                return ResourceManager.GetString("databaseDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a UIPoint.
        /// </summary>
        internal static string default_name {
            get {
                return ResourceManager.GetString("default_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Label.
        /// </summary>
        internal static string label {
            get {
                return ResourceManager.GetString("label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Serie.
        /// </summary>
        internal static string labelCat {
            get {
                return ResourceManager.GetString("labelCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Serie Label to be visualized.
        /// </summary>
        internal static string labelDescription {
            get {
                return ResourceManager.GetString("labelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Line Color.
        /// </summary>
        internal static string line_color {
            get {
                return ResourceManager.GetString("line_color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string line_colorCat {
            get {
                return ResourceManager.GetString("line_colorCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the color of line.
        /// </summary>
        internal static string line_colorDescription {
            get {
                return ResourceManager.GetString("line_colorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Line Width.
        /// </summary>
        internal static string line_width {
            get {
                return ResourceManager.GetString("line_width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string line_widthCat {
            get {
                return ResourceManager.GetString("line_widthCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the width of line.
        /// </summary>
        internal static string line_widthDescription {
            get {
                return ResourceManager.GetString("line_widthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Show DataPoint.
        /// </summary>
        internal static string show_datapoint {
            get {
                return ResourceManager.GetString("show_datapoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Appearance.
        /// </summary>
        internal static string show_datapointCat {
            get {
                return ResourceManager.GetString("show_datapointCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specify if datapoint have to be shown.
        /// </summary>
        internal static string show_datapointDescription {
            get {
                return ResourceManager.GetString("show_datapointDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Type.
        /// </summary>
        internal static string type {
            get {
                return ResourceManager.GetString("type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Serie.
        /// </summary>
        internal static string typeCat {
            get {
                return ResourceManager.GetString("typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies serie type.
        /// </summary>
        internal static string typeDescription {
            get {
                return ResourceManager.GetString("typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Value Index.
        /// </summary>
        internal static string value_index {
            get {
                return ResourceManager.GetString("value_index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Serie.
        /// </summary>
        internal static string value_indexCat {
            get {
                return ResourceManager.GetString("value_indexCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the index of value in value array to be visualized by serie.
        /// </summary>
        internal static string value_indexDescription {
            get {
                return ResourceManager.GetString("value_indexDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Variable.
        /// </summary>
        internal static string variable {
            get {
                return ResourceManager.GetString("variable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Serie.
        /// </summary>
        internal static string variableCat {
            get {
                return ResourceManager.GetString("variableCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specifies the variable to be visualized through this serie.
        /// </summary>
        internal static string variableDescription {
            get {
                return ResourceManager.GetString("variableDescription", resourceCulture);
            }
        }
    }
}
