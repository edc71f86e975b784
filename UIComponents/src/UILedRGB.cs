/*
 * Defines a panel lamp that shows the state of one system RGB lamp element, together with the
 * property-grid converter used to pick that element. init first runs the base load, then resolves
 * the element from the rgb_element_index attribute among the SysRGBLamp objects found by
 * searchObjByType. When the project is exported, generateCommunicationObj copies the element's
 * data type and communication-object indices onto the output node. The visual state is only a
 * preview sent to the UI, and selecting the object always resets it to off. The converter lists
 * the available lamps by name and maps a chosen name back to its object.
 */
using System;
using System.Collections.Generic;
using commComponents;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using commComponents.GlobalizedPropertyGrid;
using commComponents.CustomAttributes;
using sysComponents;

namespace UIComponents
{
    //Oggetto flash -> Erede di genericComponent = spostabile e ridimensionabile
    [UIComponentPriority(0, 2)]
    public class UILedRGB : UIflashObj
    {
        bool _use_background;
        /// <summary>
        /// Preview state shown in the UI. It is never saved to the XML, and both init and selection
        /// reset it to st_off.
        /// </summary>
        UILampadaVisualState _vis_state;
        /// <summary>
        /// The bound lamp. It stays null while no valid rgb_element_index is stored.
        /// </summary>
        public SysRGBLamp _rgb_element;

        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            base.init(XmlCfg, page, funct);
            _vis_state = UILampadaVisualState.st_off;
            if (XmlCfg.Attributes["use_background"] != null)
                bool.TryParse(XmlCfg.Attributes["use_background"].Value, out _use_background);

            //trovo l'elemento RGB
            //trovo l'oggetto che me lo restituisce
            int element_uid = -1;
            // A missing attribute or -1 means no lamp is bound; a non-numeric value makes
            // int.Parse throw.
            if (XmlCfg.Attributes["rgb_element_index"] != null)
                element_uid = int.Parse(XmlCfg.Attributes["rgb_element_index"].Value);
            else
                element_uid = -1;
            if (element_uid != -1)
            {
                List<object> list = searchObjByType(typeof(SysRGBLamp), true);
                // The first lamp whose index equals the stored id wins; with no match,
                // _rgb_element keeps its value.
                foreach (SysRGBLamp sys in list)
                {
                    if (sys.index == element_uid)
                    {
                        _rgb_element = sys;
                        break;
                    }
                }
            }
            UpdatePropertyGridVisibleItems();
        }

        public override void updatePropertyEditorWhenSelected()
        {
            // After the base PIN row handling, Scala is forced visible and the preview goes back
            // to off.
            base.updatePropertyEditorWhenSelected();
            PropertyDescriptor pDes2 = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attr2 = (BrowsableAttribute)pDes2.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fld2 = attr2.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            fld2.SetValue(attr2, true);
            vis_state = UILampadaVisualState.st_off;
            UpdatePropertyGridVisibleItems();
        }



        public override ArrayList getImagesForWeb()
        {
            // Returns whatever getUsedResources gives; the base version returns null.
            return getUsedResources();
        }

        /// <summary>
        /// Writes the bound lamp's data type and the indices of its main, actual-colour and presets
        /// communication objects onto the export node. A missing object removes its attribute so no
        /// old index stays behind. Nothing is written when no lamp is bound, and the result is
        /// always true.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            XmlElement elem = (XmlElement)oggetto;
            XmlDocument xmlDoc = oggetto.OwnerDocument;

            if (_rgb_element != null)
            {
                elem.SetAttribute("rgb_data_type", ((int)_rgb_element.type).ToString());
                if (_rgb_element._main_comm_object != null)
                    elem.SetAttribute("main_comm_object", (_rgb_element._main_comm_object._index).ToString());
                else
                    elem.RemoveAttribute("main_comm_object");
                if (_rgb_element._actual_color_comm_object != null)
                    elem.SetAttribute("actual_color_comm_object", (_rgb_element._actual_color_comm_object._index).ToString());
                else
                    elem.RemoveAttribute("actual_color_comm_object");
                if (_rgb_element._presets_comm_object != null)
                    elem.SetAttribute("presets_comm_object", (_rgb_element._presets_comm_object._index).ToString());
                else
                    elem.RemoveAttribute("presets_comm_object");

            }
            return true;
        }

        void UpdatePropertyGridVisibleItems()
        {
            propEditorRefresh();
        }

        //PROPERTIES
        [Browsable(true)]
        [PropertyOrder(20), TypeConverterAttribute(typeof(UIRGBEditor))]
        public SysRGBLamp rgb_element
        {
            get { return _rgb_element; }
            // Stores the lamp's index and data type so init and export can find it again.
            set
            {
                this._rgb_element = value;
                ((XmlElement)my_node).SetAttribute("rgb_element_index", _rgb_element.index.ToString());
                ((XmlElement)my_node).SetAttribute("rgb_data_type", ((int)_rgb_element.type).ToString());
            }
        }

        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrder(25)]
        [Browsable(true)]
        public bool use_background
        {
            get { return _use_background; }
            set
            {
                // Saved as "True"/"False" and sent to the UI under the attribute name "use_backg".
                this._use_background = value;
                ((XmlElement)my_node).SetAttribute("use_background",
                        value.ToString());
                proxy_call("TO_UI_setObjAttribute", "use_backg",value.ToString());

            }
        }
        [Browsable(true)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrder(30)]
        [IgnoreSetUndo()]
        public UILampadaVisualState vis_state
        {
            get { return _vis_state; }
            set
            {
                // Sent to the UI as the enum's integer value only.
                this._vis_state = value;
                proxy_call("TO_UI_setObjAttribute", "visu_state", ((int)value).ToString());
            }
        }
    }

    /// <summary>
    /// Property-grid converter for rgb_element. It offers the project's RGB lamps as a drop-down
    /// and shows and accepts them by name.
    /// </summary>
    public class UIRGBEditor : ExpandableObjectConverter
    {
        /// <summary>
        /// Filled by GetStandardValuesSupported; GetStandardValues and ConvertFrom both read this
        /// list.
        /// </summary>
        private List<object> m_list;

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning false keeps the grid from expanding the lamp into sub-properties.
            return false;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // The list is built only when the edited object is exactly a UILedRGB.
            if (context.Instance.GetType() == typeof(UILedRGB))
            {
                UILedRGB ledrgb = (UILedRGB)context.Instance;
                m_list = ledrgb.searchObjByType(typeof(SysRGBLamp), true);
            }
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_list);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                    System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value != null && destinationType == typeof(string) && value.GetType() == typeof(SysRGBLamp))
            {
                return (((SysRGBLamp)value).name);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Returns the first lamp whose name equals the text, so with duplicate names the earlier
        /// lamp is chosen. An empty or unmatched string goes to the base converter, and any
        /// exception on the way is rethrown as an ArgumentException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    if (value.ToString().Length > 0)
                    {
                        foreach (object record in m_list)
                        {
                            if (((SysRGBLamp)record).name == value.ToString())
                            {
                                return (record);
                            }
                        }
                    }
                    return base.ConvertFrom(context, culture, value);
                }
                catch
                {
                    throw new ArgumentException("Can not convert '" + (String)value);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
