/*
 * Stores one of three template values in a private field and exposes it through the Tipo property,
 * whose attributes place and describe it in a property grid.
 */
using System.ComponentModel;
using System.Windows.Forms;
using commComponents;

namespace UIComponents
{
    public class Home
    {
        /// <summary>
        /// Until Tipo is set, this holds Azzurro, the enum's first member and default value.
        /// </summary>
        private template templ;
        public enum template { Azzurro, Lilla, Arancio }

        public Home()
        {
        }

        #region Proprietà

        [Category("Aspetto"),
        Description("Template Principale")]
        public template Tipo
        {
            set
            {
                templ = value;
            }
            get
            {
                return templ;
            }
        }

        #endregion

        #region Inizializzazioni Varie
        internal void init()
        {
        }
        #endregion

        public void updateNodeText()
        {
        }
    }
}
