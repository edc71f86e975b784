/*
 * Holds a text element's settings, loaded from an XML config node and edited in a property grid.
 * init reads font size, colour, multiline flag, max width and alignment into the private fields,
 * then refreshes the grid. Each setter sends the new value to the UI through proxy_call and writes
 * it back to my_node, so the next init reads the edited value. Grid visibility is changed at run
 * time by writing, through reflection, a non-public field of each property's BrowsableAttribute.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace UIComponents
{
    [commComponents.CustomAttributes.UIComponentPriority(5, 10)]
    public class UIScritta : UIflashObj
    {
        #region Private VARIABLES

        private int _font_size;
        private commComponents.ModColorDialog.MyColor _text_color;

        #region Multilinea
        private bool _multiline;
        private int _max_width;
        private UIScrittaAlignment _text_alignment;
        #endregion
        #endregion

        #region Public METHODS
        /// <summary>
        /// Sets the attributes a new element starts with: font size 20, colour "20,74,129" and
        /// multiline "0". max_width and text_alignment are not written, so init uses its fallbacks
        /// for them.
        /// </summary>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            elem.SetAttribute("font-size", "", "20");
            elem.SetAttribute("color", "", "20,74,129");
            elem.SetAttribute("multiline", "", "0");
            return true;
        }

        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            base.init(XmlCfg, page, funct);
            XmlElement cmpCfg = (XmlElement)XmlCfg;
            // XML->PROPRIETA'.
            _font_size = int.Parse(XmlCfg.Attributes["font-size"].Value);
            _text_color = new commComponents.ModColorDialog.MyColor(XmlCfg.Attributes["color"].Value);
            #region Multilinea
            _multiline = false;
            // Accepts both "1", as written by AdditionalInitToXmlElem, and "True", as written by
            // the multiline setter through bool.ToString(); any other value, including "False",
            // means single line.
            if (XmlCfg.Attributes["multiline"] != null)
                _multiline = (cmpCfg.GetAttribute("multiline") == "1" || cmpCfg.GetAttribute("multiline") == "True");
            // Falls back to 250 when the node has no max_width attribute.
            _max_width = 250;
            if (XmlCfg.Attributes["max_width"] != null)
                _max_width = int.Parse(cmpCfg.GetAttribute("max_width"));
            // Without a text_alignment attribute the field is not assigned, so it stays at its
            // current value, which is the enum's zero value on a new instance.
            if (XmlCfg.Attributes["text_alignment"] != null)
                _text_alignment = (UIScrittaAlignment)int.Parse(cmpCfg.GetAttribute("text_alignment"));
            #endregion
            #region VISUALIZZAZIONE
            // Runs after all fields are read, because which properties are shown depends on
            // _multiline.
            updatePropertyEditorWhenSelected();
            #endregion
        }

        public override bool SupportPinCode() { return false; }
        #endregion

        #region Visualizzazione
        /// <summary>
        /// Always hides "Scala", applies the multiline-dependent visibility, then calls
        /// propEditorRefresh so the grid redraws with the new Browsable flags.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();
            // Una scritta non ha scala.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute browsable = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo browsableField = browsable.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            browsableField.SetValue(browsable, false);
            UpdatePropertyGridVisibleItems();
            propEditorRefresh.Invoke();
        }
        /// <summary>
        /// Both properties take the current value of _multiline, so turning multiline off hides
        /// them and turning it on shows them.
        /// </summary>
        private void UpdatePropertyGridVisibleItems()
        {
            // "max_width" and "text_alignment" are visible only when "multiline" is true
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["max_width"];
            BrowsableAttribute browsable = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo browsableField = browsable.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            browsableField.SetValue(browsable, _multiline);
            descriptor = TypeDescriptor.GetProperties(this)["text_alignment"];
            browsable = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            browsableField = browsable.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            browsableField.SetValue(browsable, _multiline);
        }
        #endregion

        #region Proprietà

        #region Aspetto
        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(20), Category("Aspetto"), Browsable(true)]
        public int font_size
        {
            get { return _font_size; }
            set
            {
                // Clamps the size to the range 1 to 1000, so 0 becomes 1 and 1500 becomes 1000,
                // before it reaches the UI and the XML.
                if (value > 1000)
                    value = 1000;
                if (value < 1)
                    value = 1;
                _font_size = value;
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[2] { "font-size", value.ToString() });
                ((XmlElement)my_node).SetAttribute("font-size", value.ToString());
            }
        }
        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(21), Category("Aspetto"), Browsable(true), DefaultValue(typeof(commComponents.ModColorDialog.MyColor), "20,74,129")]
        [Editor(typeof(commComponents.ModColorDialog.MyColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public commComponents.ModColorDialog.MyColor text_color
        {
            get { return _text_color; }
            set
            {
                _text_color = value;
                // The UI receives the integer from GetIntRGB under "text_color", while the XML
                // keeps value.ToString() under "color", the attribute init reads back.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[2] { "text_color", value.GetIntRGB() });
                ((XmlElement)my_node).SetAttribute("color", value.ToString());
            }
        }
        #endregion

        #region Multilinea
        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(22), TypeConverter(typeof(commComponents.MyBoolConverter)), Browsable(true)]
        public bool multiline
        {
            get { return _multiline; }
            set
            {
                _multiline = value;
                // The XML gets "True" or "False", which init reads back through its "True" check.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[2] { "multiline", value.ToString() });
                ((XmlElement)my_node).SetAttribute("multiline", value.ToString());

                // Refreshes the grid so max_width and text_alignment appear or disappear at once.
                updatePropertyEditorWhenSelected(); // Refresh the property grid: "max_width" and "text_alignment" are visible only if "multiline" is true
            }
        }
        [DefaultValue(100), Browsable(false)]
        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(23)]
        public int max_width
        {
            get { return _max_width; }
            set
            {
                _max_width = value;
                // The UI key is "max-width" but the XML attribute is "max_width", the name init
                // reads. The value is stored without range checks.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[2] { "max-width", value.ToString() });
                ((XmlElement)my_node).SetAttribute("max_width", value.ToString());
            }
        }
        [TypeConverter(typeof(commComponents.MyEnumExpandableConverter)), commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(24), Browsable(false)]
        public UIScrittaAlignment text_alignment
        {
            get { return _text_alignment; }
            set
            {
                _text_alignment = value;
                // The alignment is sent and saved as its integer value, which init casts back to
                // UIScrittaAlignment.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[2] { "text-align", ((int)_text_alignment).ToString() });
                ((XmlElement)my_node).SetAttribute("text_alignment", ((int)_text_alignment).ToString());
            }
        }
        #endregion
        #endregion
    }
}
