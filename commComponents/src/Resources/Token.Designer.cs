namespace commComponents.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Token {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Token() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("commComponents.Resources.Token", typeof(Token).Assembly);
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
        ///   Cerca una stringa localizzata simile a Error: wrong assign!.
        /// </summary>
        internal static string Error_assign {
            get {
                return ResourceManager.GetString("Error_assign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: only one assign is allowed!.
        /// </summary>
        internal static string Error_assign_mism {
            get {
                return ResourceManager.GetString("Error_assign_mism", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: square brackets are not well closed!.
        /// </summary>
        internal static string Error_close_square {
            get {
                return ResourceManager.GetString("Error_close_square", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong colon!.
        /// </summary>
        internal static string Error_colon {
            get {
                return ResourceManager.GetString("Error_colon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: comma not expected!.
        /// </summary>
        internal static string Error_comma {
            get {
                return ResourceManager.GetString("Error_comma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: incorrect comma management!.
        /// </summary>
        internal static string Error_comma_2 {
            get {
                return ResourceManager.GetString("Error_comma_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: comments are not well closed!.
        /// </summary>
        internal static string Error_comment_mism {
            get {
                return ResourceManager.GetString("Error_comment_mism", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong double quotes!.
        /// </summary>
        internal static string Error_doublequote {
            get {
                return ResourceManager.GetString("Error_doublequote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: double quotes are not well closed!.
        /// </summary>
        internal static string Error_doublequote_mism {
            get {
                return ResourceManager.GetString("Error_doublequote_mism", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: 2 repeated values!.
        /// </summary>
        internal static string Error_loc_1 {
            get {
                return ResourceManager.GetString("Error_loc_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: 2 repeated values!.
        /// </summary>
        internal static string Error_loc_2 {
            get {
                return ResourceManager.GetString("Error_loc_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: 2 variables with same name!.
        /// </summary>
        internal static string Error_loc_3 {
            get {
                return ResourceManager.GetString("Error_loc_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: 2 variables with same name!.
        /// </summary>
        internal static string Error_loc_4 {
            get {
                return ResourceManager.GetString("Error_loc_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: Unknown opertator!.
        /// </summary>
        internal static string Error_open {
            get {
                return ResourceManager.GetString("Error_open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: parenthesis is not allowed!.
        /// </summary>
        internal static string Error_open_par {
            get {
                return ResourceManager.GetString("Error_open_par", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: must open square before close!.
        /// </summary>
        internal static string Error_open_square {
            get {
                return ResourceManager.GetString("Error_open_square", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong operators number for {0}! Operator{0} has {1} input(s) (instead of {2}).
        /// </summary>
        internal static string Error_opfunct_mism {
            get {
                return ResourceManager.GetString("Error_opfunct_mism", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong operators' number for {0}! Divider{1} has {2} input(s) (instead of {3}).
        /// </summary>
        internal static string Error_opfunct_mism_2 {
            get {
                return ResourceManager.GetString("Error_opfunct_mism_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: parenthesis are not well closed.
        /// </summary>
        internal static string Error_par_mism {
            get {
                return ResourceManager.GetString("Error_par_mism", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong quotes management!.
        /// </summary>
        internal static string Error_quote_handling {
            get {
                return ResourceManager.GetString("Error_quote_handling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: single quotes are not well closed!.
        /// </summary>
        internal static string Error_quote_mism {
            get {
                return ResourceManager.GetString("Error_quote_mism", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: queue ended with a wrong token number!.
        /// </summary>
        internal static string Error_rpn_queue {
            get {
                return ResourceManager.GetString("Error_rpn_queue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: stack ended with a wrong token number!.
        /// </summary>
        internal static string Error_rpn_stack {
            get {
                return ResourceManager.GetString("Error_rpn_stack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: no more tokens are expected!.
        /// </summary>
        internal static string Error_rule_end {
            get {
                return ResourceManager.GetString("Error_rule_end", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: there is not rule for this token!.
        /// </summary>
        internal static string Error_save_norule {
            get {
                return ResourceManager.GetString("Error_save_norule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: there isn&apos;t any rule to analize current token!.
        /// </summary>
        internal static string Error_save_rule {
            get {
                return ResourceManager.GetString("Error_save_rule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: there is a wrong syntax!.
        /// </summary>
        internal static string Error_save_syntax {
            get {
                return ResourceManager.GetString("Error_save_syntax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong token syntax!.
        /// </summary>
        internal static string Error_save_token {
            get {
                return ResourceManager.GetString("Error_save_token", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong variable name!.
        /// </summary>
        internal static string Error_save_variable {
            get {
                return ResourceManager.GetString("Error_save_variable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong space management!.
        /// </summary>
        internal static string Error_space {
            get {
                return ResourceManager.GetString("Error_space", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong space management!.
        /// </summary>
        internal static string Error_space_handling {
            get {
                return ResourceManager.GetString("Error_space_handling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong square!.
        /// </summary>
        internal static string Error_square {
            get {
                return ResourceManager.GetString("Error_square", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: Unknown token!.
        /// </summary>
        internal static string Error_token_nfound {
            get {
                return ResourceManager.GetString("Error_token_nfound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error: wrong variable name!.
        /// </summary>
        internal static string Error_variable {
            get {
                return ResourceManager.GetString("Error_variable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Operand{0} {1} = {2} .
        /// </summary>
        internal static string Operand_1 {
            get {
                return ResourceManager.GetString("Operand_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Operand{0} = {1} .
        /// </summary>
        internal static string Operand_2 {
            get {
                return ResourceManager.GetString("Operand_2", resourceCulture);
            }
        }
    }
}
