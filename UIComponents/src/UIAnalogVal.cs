/*
 * Defines a designer component for a numeric value exchanged over KNX group addresses, configured
 * from an XML node and edited in a property grid. init reads the XML attributes into private
 * fields, each with its own fallback, and then calls setSource, setValueView and setUsePopUp.
 * Those helpers show or hide grid properties by changing the private field of each property's
 * BrowsableAttribute through reflection, and updatePropertyEditorWhenSelected repeats them on
 * every selection. Each property setter keeps up to three copies in step: the field, the attribute
 * on the XML element in my_node, and, for display properties, the running UI through proxy_call's
 * TO_UI_setObjAttribute. When the project is generated, generateCommunicationObj turns the read
 * group and, with pop-up on, the write group into communication objects and records their indexes
 * on the element it is given.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using sysComponents;
using static commComponents.GenericCommandDesc;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using commComponents.ModColorDialog;
using System.Drawing.Drawing2D;


namespace UIComponents
{
    /// <summary>
    /// rappresenta tutti gli oggetti UI che comunicano con KNX a gruppi di 2 bytes
    /// </summary>
    [UIComponentPriority(0, 30)]
    public class UIAnalogVal : UIflashObj
    {
        /// <summary>
        /// Current value. init sets it to the midpoint of the range, and v_value clamps it to
        /// _minval.._maxval before storing it.
        /// </summary>
        private double _val;         // valore double
        /// <summary>
        /// Upper bound, with _minval below as the lower one. Both are read from maxvalue/minvalue
        /// in init, fix the starting midpoint, and bound every assignment through v_value.
        /// </summary>
        private double _maxval = 100;
        private double _minval;
        /// <summary>
        /// Decimal count. v_decimal never stores a negative number, but init keeps whatever integer
        /// the XML holds.
        /// </summary>
        private int _decimal;
        private bool _sign;
        private MyColor _text_color;
        private bool _use_pop_up;
        private double _step_slider;
        /// <summary>
        /// Coefficient kept in the XML and forwarded to the UI as coeff; this class only stores and
        /// sends it.
        /// </summary>
        private double _coeff = 1;
        private string _measure_unit;
        /// <summary>
        /// Data format chosen for both groups when generateCommunicationObj maps them to
        /// communication object types.
        /// </summary>
        private UIAnalogValEIBType _value_type;

        private KnxReadGroup _value_group;      // valore ricevuto dal bus KNX
        /// <summary>
        /// Only counted while _use_pop_up is on, both in generateCommunicationObj and in
        /// HasKNXGroup.
        /// </summary>
        private KnxWriteGroup _value_send_group;     // gruppo quando spinge vuole inviare su Knx

        /// <summary>
        /// Graphic type. Only the value type makes the decimal, sign, color and unit properties
        /// visible.
        /// </summary>
        private UIAnalogValGraphicType _grtype;
        /// <summary>
        /// Source of the value. init sets it to KNX, and setSource, setUsePopUp and
        /// generateCommunicationObj act only on that case.
        /// </summary>
        private UIAnalogSource _source;
        
        private string _command_id;                 //Identificativo del comando
        /// <summary>
        /// Together with _command_id this forms the key the command getter looks up.
        /// </summary>
        private int _command_code;                  //Codice Comando da inviare
        private string _cmd_params;

        private string _status_from_sys_id;
        private int _status_from_sys_type_id;


        /// <summary>
        /// Loads each field below from its XML attribute and then applies property-grid visibility.
        /// A missing attribute resets its field to the fallback, so a second init on another node
        /// keeps no value from the first. base.init runs first, and _rotation is then set here from
        /// the node.
        /// </summary>
        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            base.init(XmlCfg, page, funct);
            _source = UIAnalogSource.KNX;
            // _rotation starts at 0. int.TryParse also stores 0 when the attribute is not an
            // integer.
            _rotation = 0;
            if (XmlCfg.Attributes["rotation"] != null)
            {
                int.TryParse(XmlCfg.Attributes["rotation"].Value, out _rotation);
            }

            if (XmlCfg.Attributes["gr_type"] != null)
            {
                // int.Parse throws on a non-numeric gr_type, and the cast accepts any integer
                // without checking it against the enum.
                _grtype = (UIAnalogValGraphicType)int.Parse(XmlCfg.Attributes["gr_type"].Value);
            }
            else
            {
                _grtype = UIAnalogValGraphicType.straight;
            }

            _maxval = 100;
            if (XmlCfg.Attributes["maxvalue"] != null)
            {
                // Numbers are kept in the XML with a dot, and the dot is swapped for the current
                // culture's decimal separator before parsing. Example: in a culture that uses a
                // comma, "12.5" becomes "12,5" and parses to 12.5. If parsing fails, TryParse
                // stores 0, not the 100 assigned just above.
                double.TryParse(XmlCfg.Attributes["maxvalue"].Value.ToString().Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), out _maxval);
            }

            _minval = 0;
            if (XmlCfg.Attributes["minvalue"] != null)
            {
                // Same dot-to-separator parsing as maxvalue. A failed parse leaves 0.
                double.TryParse(XmlCfg.Attributes["minvalue"].Value.ToString().Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), out _minval);
            }

            _coeff = 1;
            if (XmlCfg.Attributes["coeff"] != null)
            {
                // A failed parse sets _coeff to 0, not to the default 1 assigned above.
                double.TryParse(XmlCfg.Attributes["coeff"].Value.ToString().Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), out _coeff);
            }
     
            _use_pop_up = false;
            if (XmlCfg.Attributes["use_pop_up"] != null)
            {
                // bool.TryParse accepts "True" or "False" in any case, which is the form the
                // use_pop_up setter writes through bool.ToString. Anything else gives false.
                bool.TryParse(XmlCfg.Attributes["use_pop_up"].Value.ToString(), out _use_pop_up);
            }
    
            _step_slider = 0;
            if (XmlCfg.Attributes["step_for_slider"] != null)
            {
                // Same culture-aware parsing. The step stays 0 when the attribute is missing or
                // unreadable.
                double.TryParse(XmlCfg.Attributes["step_for_slider"].Value.ToString().Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), out _step_slider);
            }

            _measure_unit = "";
            if (XmlCfg.Attributes["uom"] != null)
            {
                // Unit text is taken as it stands, and an absent attribute gives an empty string.
                _measure_unit = XmlCfg.Attributes["uom"].Value.ToString();
            }

            _sign = false;
            if (XmlCfg.Attributes["sign"] != null)
            {
                // Only the exact string "1" turns the sign on, which is the form v_with_sign
                // writes.
                _sign = XmlCfg.Attributes["sign"].Value == "1";
            }

            if (XmlCfg.Attributes["color"] != null)
            {
                // MyColor parses the stored string. The fallback 20,74,129 is the same color as
                // the DefaultValue on v_text_color and the one AdditionalInitToXmlElem writes.
                _text_color = new MyColor(XmlCfg.Attributes["color"].Value);
            }
            else
            {
                _text_color = new MyColor(20,74,129);
            }

            _decimal = 1;
            if (XmlCfg.Attributes["decimal"] != null)
            {
                // The default of 1 decimal applies only when the attribute is missing. A
                // non-integer value makes TryParse store 0.
                int.TryParse(XmlCfg.Attributes["decimal"].Value, out _decimal);
            }

            if (XmlCfg.Attributes["value_type"] != null)
            {
                // int.Parse throws on a non-numeric value_type, and the cast does not check the
                // integer against the enum.
                _value_type = (UIAnalogValEIBType)int.Parse(XmlCfg.Attributes["value_type"].Value);
            }
            else
            {
                _value_type = UIAnalogValEIBType.twobyte;
            }

            if (XmlCfg.Attributes["ETS_value_group"] != null)
            {
                // Both groups are always created, empty when no address is configured, so after
                // init neither field is null.
                _value_group = new KnxReadGroup(true, XmlCfg.Attributes["ETS_value_group"].Value);
            }
            else
            {
                _value_group = new KnxReadGroup(true);
            }

            if (XmlCfg.Attributes["ETS_value_send_group"] != null)
            {
                _value_send_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_value_send_group"].Value);
            }
            else
            {
                _value_send_group = new KnxWriteGroup(true);
            }

            // The starting value is the midpoint of the range. Example: min 0 and max 100 give 50,
            // and min -20 and max 40 give (60 / 2) + -20 = 10.
            _val = ((_maxval - _minval) / 2) + _minval;

            // comandi attaccati allo stato
            if (XmlCfg.Attributes["command_id"] != null)
            {
                _command_id = XmlCfg.Attributes["command_id"].Value;
            }
            else
            {
                _command_id = "";
            }

            if (XmlCfg.Attributes["command_code"] != null)
            {
                // int.Parse throws if command_code is not an integer.
                _command_code = int.Parse(XmlCfg.Attributes["command_code"].Value);
            }
            else
            {
                _command_code = -1;     // ATTENZIONE -1 viene utilizzato come valore di NONE
            }

            if (XmlCfg.Attributes["cmd_params"] != null)
            {
                _cmd_params = XmlCfg.Attributes["cmd_params"].Value;
            }
            else
            {
                _cmd_params = "";
            }

            // Visibility is applied only after every field is read, because setUsePopUp branches
            // on _source and the helpers read fields only.
            setSource(_source);

            // imposto la visibilità del valore in base alla grafica dell'object
            if (_grtype == UIAnalogValGraphicType.value)
            {
                // Only the value graphic shows the number as digits, so only then are decimals,
                // sign, text color and unit offered in the grid.
                setValueView(true);
            }
            else
            {
                setValueView(false);
            }
            
            // Shows or hides the write group and slider step to match the loaded pop-up flag.
            setUsePopUp(_use_pop_up);

        }

        /// <summary>
        /// ad un elemento xml passato come riferimento vengono aggiunti gli attributi del componente
        /// </summary>
        /// <param name="elem">l'elemento xml da modificare</param>
        /// <returns></returns>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            // Seeds a new element with the defaults that init reads back later, and always returns
            // true. decimal is written as "0", so a newly created object starts with no decimals.
            // init falls back to 1 only when the attribute is missing altogether.
            elem.SetAttribute("gr_type", "0");
            elem.SetAttribute("maxvalue", "100");
            elem.SetAttribute("minvalue", "0");
            elem.SetAttribute("coeff", "1");
            elem.SetAttribute("decimal", "0");
            elem.SetAttribute("font-size", "30");
            elem.SetAttribute("value_type", "1");
            // Writes the same color as the fallback in init, in the MyColor string form that init
            // parses.
            elem.SetAttribute("color", new MyColor(20, 74, 129).ToString());

            return true;
        }

        public override bool SupportLabelFromEts()
        {
            // Returning true declares that this component can take its label from the ETS tree,
            // through SetLabelFromETS.
            return true;
        }

        public override bool SupportTextFromLabel()
        {
            // Returning true declares that this component's text can come from its label.
            return true;
        }

        /// <summary>
        /// Takes the name of the first read-group address from the ETS tree. Nodes.Find with true
        /// searches every level for nodes whose Name equals the address, and the text of the first
        /// match after its first space becomes _name. Example: "1/2/3 Kitchen temp" gives IndexOf
        /// 5, index 6 and the name "Kitchen temp". Any exception is swallowed, so a failure leaves
        /// the label unchanged.
        /// </summary>
        public override void SetLabelFromETS()
        {
            try
            {
                if ((value_group != null) && (commonDefs.ets_node != null) && (value_group.addresses.Count > 0))
                {
                    TreeNode[] tn = commonDefs.ets_node.Nodes.Find(value_group.addresses[0], true);
                    if (tn.Length > 0)
                    {
                        int index = tn[0].Text.IndexOf(' ');
                        // If the text has no space, IndexOf returns -1 and the increment makes it
                        // 0, so the whole text becomes the name.
                        index++;
                        // Skips texts that end at their first space, which would give an empty
                        // name. It also skips empty texts.
                        if (tn[0].Text.Length > index)
                        {
                            _name = tn[0].Text.Substring(index);
                            // The name is set before base.SetLabelFromETS runs, and the grid is
                            // then refreshed so it shows the new label.
                            base.SetLabelFromETS();
                            this.propEditorRefresh();
                        }
                    }
                }
            }
            catch
            {
            }
        }



        // --------------  Property  -------------- //

        /*********************************************************/
        /* Filter del Contenuto di Testo che viene visualizzato  */
        /*********************************************************/

        /// <summary>
        ///  utilizzato solo in caso di pop_up vengono inviati i valori direttamente senza confermare con pulsante OK
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrderAttribute(30)]
        public bool use_pop_up
        {
            get
            {
                return _use_pop_up;
            }
            set
            {
                // Turning pop-up off also clears the send group through its property, which writes
                // an empty ETS_value_send_group. Turning it back on does not restore the earlier
                // group.
                _use_pop_up = value;
                if (value == false)
                {
                    this.value_send_group = null;       // elimino anche il gruppo associato
                }
                
                (my_node as XmlElement).SetAttribute("use_pop_up", value.ToString());
                // Shows or hides value_send_group and step_slider to match the new flag.
                setUsePopUp(value);
            }
        }

        [Browsable(true)]
        [PropertyOrderAttribute(31)]
        public double step_slider
        {
            get { return _step_slider; }
            set
            {
                // Saved in the XML with a dot whatever the culture, the reverse of the replacement
                // in init. Example: 0,5 formatted in a comma culture is stored as "0.5". Nothing
                // is sent to the UI.
                _step_slider = value;
                (my_node as XmlElement).SetAttribute("step_for_slider", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "."));
            }
        }


        /// <summary>
        /// Excluded from undo and never written to the XML, so the value lives only in the field
        /// and in the running UI.
        /// </summary>
        [IgnoreSetUndo]
        [Browsable(true)]
        [PropertyOrderAttribute(34)]
        public double v_value
        {
            get { return _val; }
            set
            {
                // Clamps before storing. With range 0..100, 150 becomes 100 and -5 becomes 0. The
                // max check runs first, so when _minval exceeds _maxval the result is _minval: min
                // 10, max 5 and input 7 give 5, then 10.
                if (value > _maxval)
                {
                    value = _maxval;
                }
                if (value < _minval)
                {
                    value = _minval;
                }
                _val = value;
                // The UI receives the clamped value, formatted with a dot as the decimal
                // separator.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "value", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ".") });
            }
        }

        [Browsable(true)]
        [PropertyOrderAttribute(32)]
        [System.ComponentModel.Category("Aspetto")]
        public double v_max
        {
            get { return _maxval; }
            set
            {
                // A new bound does not re-clamp _val. The range is applied the next time v_value
                // is set. The bound goes to the UI and to the XML, both with a dot separator.
                _maxval = value;
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "maxvalue", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ".") });
                (my_node as XmlElement).SetAttribute("maxvalue", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "."));
            }
        }

        [Browsable(true)]
        [PropertyOrderAttribute(33)]
        [System.ComponentModel.Category("Aspetto")]
        public double v_min
        {
            get { return _minval; }
            set
            {
                // Lower-bound counterpart of v_max. The field changes without touching _val, then
                // the UI and the XML get the dot-formatted number.
                _minval = value;
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "minvalue", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ".") });
                (my_node as XmlElement).SetAttribute("minvalue", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "."));
            }
        }



        [PropertyOrderAttribute(35)]
        [Browsable(true)]
        [System.ComponentModel.Category("Aspetto")]
        public double v_coeff
        {
            get { return _coeff; }
            set
            {
                // Stored, sent to the UI and saved, all with a dot separator. This class uses the
                // coefficient for nothing else.
                _coeff = value;
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "coeff", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ".") });
                (my_node as XmlElement).SetAttribute("coeff", value.ToString().Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, "."));
            }
        }

       
        [System.ComponentModel.Category("Aspetto")]
        [PropertyOrderAttribute(36)]
        [Browsable(true)]
        public int v_decimal
        {
            get { return _decimal; }
            set
            {
                // A negative count is raised to 0 before it is stored, sent and saved, so -2
                // becomes 0.
                if (value < 0)
                {
                    value = 0;
                }
                _decimal = value;
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "decimal", value.ToString() });
                (my_node as XmlElement).SetAttribute("decimal", value.ToString());
            }
        }

        [System.ComponentModel.Category("Aspetto")]
        [Browsable(true)]
        [PropertyOrderAttribute(35)]
        [TypeConverter(typeof(MyBoolConverter))]
        
        public bool v_with_sign
        {
            get { return _sign; }
            set
            {
                _sign = value;
                // Encoded as "1" or "0" for both the UI and the XML, the form init compares
                // against.
                string value_to_set;
                if (value == true)
                    {
                        value_to_set = "1";
                    }
                else
                    {
                        value_to_set = "0";
                    }
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "sign", value_to_set });
                (my_node as XmlElement).SetAttribute("sign", value_to_set);
            }
        }

        [System.ComponentModel.Category("Funzionamento")]
        [Browsable(true)]
        [PropertyOrderAttribute(36)]
        public string measure_unit
        {
            get { return _measure_unit; }
            set
            {
                _measure_unit = value;
                // Both the UI attribute and the XML attribute are named uom, the name init reads.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "uom", _measure_unit });
                (my_node as XmlElement).SetAttribute("uom", _measure_unit);
            }
        }

        [Editor(typeof(MyColorEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [PropertyOrderAttribute(38)]
        [System.ComponentModel.Category("Aspetto")]
        [DefaultValue(typeof(MyColor), "20,74,129")]
        public MyColor v_text_color 
        {
            get { return _text_color; }
            set
            {
                _text_color = value;
                // The UI receives the integer RGB from GetIntRGB, while the XML keeps the MyColor
                // string that init parses back. The XML attribute is color and the UI one is
                // text_color.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "text_color", value.GetIntRGB() });
                (my_node as XmlElement).SetAttribute("color", value.ToString());
            }
        }
        /*********************************************************/
        /* Filter degli Attributi associati all'oggetto (Grafica */
        /* funzionamento                                         */
        /*********************************************************/

        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [Category("Aspetto")]
        [PropertyOrderAttribute(25)]
        [Browsable(true)]
        public UIAnalogValGraphicType gr_type
        {
            get { return _grtype; }
            set
            {
                // Saved and sent as the enum's integer, the form init casts back. The
                // value-related properties are then shown or hidden, as in init.
                _grtype = value;
                string value_to_set;
                value_to_set = ((int)value).ToString();
                (my_node as XmlElement).SetAttribute("gr_type", value_to_set);
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "gr_type", value_to_set });

                // imposto la visibilità del valore in base alla grafica dell'object
                if (value == UIAnalogValGraphicType.value)
                {
                    setValueView(true);
                }
                else
                {
                    setValueView(false);
                }
            }
        }

        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [Category("Funzionamento")]
        [Browsable(true)]
        [PropertyOrderAttribute(51)]
        public UIAnalogValEIBType value_type
        {
            get { return _value_type; }
            set
            {
                // Only stored and saved, and nothing is sent to the UI. The choice takes effect
                // when generateCommunicationObj maps it to a communication object type.
                _value_type = value;
                string val = ((int)value).ToString();
                (my_node as XmlElement).SetAttribute("value_type", val);
            }
        }

        [Browsable(true)]
        [PropertyOrderAttribute(52)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup value_group
        {
            get {
                return _value_group; 
            }
            set
            {
                // A non-null group is saved in its string form. Unless the label was already set,
                // the label is then derived from ETS through SetLabelFromETS, which reads this new
                // group. A null group saves an empty attribute.
                _value_group = value;
                if (value != null)
                {
                    (my_node as XmlElement).SetAttribute("ETS_value_group", value.ToString());                    
                    if (!_label_already_set)
                    {
                        SetLabelFromETS();
                    }
                }
                else
                {
                    (my_node as XmlElement).SetAttribute("ETS_value_group", "");
                }
            }
        }
      
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [PropertyOrderAttribute(53)]
        [Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public KnxWriteGroup value_send_group
        {
            get { return _value_send_group; }
            set
            {
                // A null group, as set by use_pop_up when pop-up is turned off, saves an empty
                // attribute. Otherwise the group's string form is saved.
                _value_send_group = value;
                if (value != null)
                {
                    (my_node as XmlElement).SetAttribute("ETS_value_send_group", value.ToString());
                }
                else
                {
                    (my_node as XmlElement).SetAttribute("ETS_value_send_group", "");
                }
            }
        }


        /// <summary>
        /// se imposto che il comando che lo fa scattare è un popup, il comando
        /// se si toccano update_scena il comando viene ignorato, in quanto comunicato al SetStatus della scena stessa
        /// </summary>
        [Browsable(true)]
        [Editor(typeof(GenericCommandEditor), typeof(UITypeEditor))]
        [PropertyOrderAttribute(90)]
        public GenericCommandDesc command
        {
            get
            {
                // Commands are looked up in commonDefs.commandDescs by id and code joined with a
                // dash. Example: id "scene" with code 3 gives "scene-3", and the none state, ""
                // with -1, gives "--1". A key that is not present returns null.
                string key = _command_id + "-" + _command_code;
                if (commonDefs.commandDescs.ContainsKey(key))
                {
                    return commonDefs.commandDescs[key];
                }
                else
                {
                    return null;
                }
            }
            set
            {

                // A command stores its id and code. Null resets to the none state, empty id and
                // code -1, and both are saved so init reads back the same state.
                if (value != null)
                {
                    _command_id = value.id;
                    _command_code = value.command_code;
                    (my_node as XmlElement).SetAttribute("command_id", _command_id);
                    (my_node as XmlElement).SetAttribute("command_code", _command_code.ToString());
                }
                else
                {
                    _command_id = "";
                    _command_code = -1;
                    (my_node as XmlElement).SetAttribute("command_id", _command_id);
                    (my_node as XmlElement).SetAttribute("command_code", _command_code.ToString());
                }
            }
        }

        [Browsable(false)]
        [PropertyOrderAttribute(91)]
        public string cmd_params
        {
            get
            {
                return _cmd_params;
            }
            set
            {
                // A null value is kept in the field but not written, so the XML keeps its earlier
                // cmd_params.
                _cmd_params = value;
                if(_cmd_params != null) 
                {
                    (my_node as XmlElement).SetAttribute("cmd_params", _cmd_params);
                }
            }
        }


        
        /// <summary>
        /// aggiorno le proprietà degli editor che sono visibili in base al componente che è seleionato
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            // Reapplies every visibility flag from this object's fields each time it is selected.
            // The flags are held on the BrowsableAttribute instances that TypeDescriptor returns,
            // not on this object, so they are set again here instead of being taken from an
            // earlier call.
            base.updatePropertyEditorWhenSelected();

            //--
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            // The attribute's private field, named by commComponents.Utilities.BrowsableField, is
            // set through reflection because BrowsableAttribute exposes Browsable read-only. Here
            // the Scala property is always made visible.
            BrowsableAttribute attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            fld_Browsable.SetValue(attribute, true);

            // imposto la visibilità del valore in base alla grafica dell'object
            if (_grtype == UIAnalogValGraphicType.value)
            {
                // Same graphic-type rule as in init and the gr_type setter.
                setValueView(true);
            }
            else
            {
                setValueView(false);
            }
            
            // The source runs before the pop-up flags, the same order as in init.
            setSource(_source);
            setUsePopUp(_use_pop_up);
        }

        /// <summary>
        /// Shows value_type and value_group and hides command and cmd_params for a KNX source. Any
        /// other source changes no flag and only refreshes the grid. propEditorRefresh runs last so
        /// the grid rebuilds with the new flags.
        /// </summary>
        private void setSource(UIAnalogSource val)
        {
            PropertyDescriptor descriptor;
            BrowsableAttribute attribute;
            FieldInfo fld_Browsable;
            switch (val)
            {
                case UIAnalogSource.KNX:
                    descriptor = TypeDescriptor.GetProperties(this)["value_type"];
                    attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                    fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                    fld_Browsable.SetValue(attribute, true);

                    descriptor = TypeDescriptor.GetProperties(this)["value_group"];
                    attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                    fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                    fld_Browsable.SetValue(attribute, true);

                    descriptor = TypeDescriptor.GetProperties(this)["command"];
                    attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                    fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                    fld_Browsable.SetValue(attribute, false);

                    descriptor = TypeDescriptor.GetProperties(this)["cmd_params"];
                    attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                    fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                    fld_Browsable.SetValue(attribute, false);

                    break;

            }
            propEditorRefresh();
        }

        /// <summary>
        /// With pop-up on and a KNX source, value_send_group and step_slider become visible. With
        /// pop-up off both are hidden whatever the source. The grid is refreshed in every case.
        /// </summary>
        private void setUsePopUp(bool val)
        {
            PropertyDescriptor descriptor;
            BrowsableAttribute attribute;
            FieldInfo fld_Browsable;
            if (val)
            {
                switch (_source)
                {
                    case UIAnalogSource.KNX:
                        descriptor = TypeDescriptor.GetProperties(this)["value_send_group"];         // abilito visione gruppo
                        attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                        fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                        fld_Browsable.SetValue(attribute, true);

                        descriptor = TypeDescriptor.GetProperties(this)["step_slider"];         // abilito visione step per slider
                        attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                        fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                        fld_Browsable.SetValue(attribute, true);

                        break;
                }
            }
            else
            {
                descriptor = TypeDescriptor.GetProperties(this)["value_send_group"];          // disabilito visione gruppo
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, false);

                descriptor = TypeDescriptor.GetProperties(this)["step_slider"];         //  disabilito visione step per slider
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, false);
            }
            propEditorRefresh();
        }

        /// <summary>
        /// imposto la possibilità di editare il tipo di valore che abbiamo
        /// </summary>
        /// <param name="val">true imposto la possibilità di editare il valore, false caso contrario</param>
        private void setValueView(bool val)
        {
            // The same four properties, decimal, sign, text color and unit, are switched on or off
            // together, then the grid is refreshed once.
            PropertyDescriptor descriptor;
            BrowsableAttribute attribute;
            FieldInfo fld_Browsable;

            if (val == true)
            {

                descriptor = TypeDescriptor.GetProperties(this)["v_decimal"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, true);
                
                descriptor = TypeDescriptor.GetProperties(this)["v_with_sign"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, true);
                
                descriptor = TypeDescriptor.GetProperties(this)["v_text_color"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, true);


                descriptor = TypeDescriptor.GetProperties(this)["measure_unit"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, true);
            }
            else
            {
                descriptor = TypeDescriptor.GetProperties(this)["v_decimal"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, false);

                descriptor = TypeDescriptor.GetProperties(this)["v_with_sign"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, false);

                descriptor = TypeDescriptor.GetProperties(this)["v_text_color"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, false);

                descriptor = TypeDescriptor.GetProperties(this)["measure_unit"];
                attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                fld_Browsable = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                fld_Browsable.SetValue(attribute, false);
            }

            propEditorRefresh();
        }
        // ----------------  ALTRI METODI ---------- //
      
            
        /**********************************/
        /* Al Caricamento del progetto e  */
        /* durante le operazioni del CPG  */
        /**********************************/

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            // Builds communication objects for the configured groups and records their indexes on
            // the passed element, not on my_node. It returns false as soon as a configured group
            // yields no object. It returns true when every configured group got one, or when no
            // group is configured. Only the first address of each group is used.
            XmlElement element = (XmlElement)oggetto;
            XmlDocument mia_doc = oggetto.OwnerDocument;
            CommunicationObject com = null;
            switch (_source)
            {
                case UIAnalogSource.KNX:
                    // A null read group, or one without addresses, is skipped with no attribute
                    // written.
                    if ((value_group != null) && (value_group.addresses.Count > 0))
                    {
                        // Each value type maps to one ObjFunctionType for the read address. A type
                        // with no case leaves com null, and the method then returns false below.
                        switch(_value_type)
                        {
                            case UIAnalogValEIBType.twobyte:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.analog_value, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.fourbyte:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.fourbyte, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.onebyte:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.onebyte, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.onebytesigned:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.onebytesigned, comm_objects, ets_coll,null,false);
                                break;
                            case UIAnalogValEIBType.fourbyteintsigned:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.fourbyteintsigned, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.fourbyteintunsigned:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.fourbyteintunsigned, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.twobyteintsigned:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.twobyteintsigned, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.twobyteintunsigned:
                               com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.twobyteintunsigned, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.longint:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.its_long_int, comm_objects, ets_coll, null,false);
                                break;
                            case UIAnalogValEIBType.metervalue:
                              com = GenericComponent.KnxGroupIntoCommObjExt(value_group.addresses[0], CommunicationObject.ObjFunctionType.its_meter_value, comm_objects, ets_coll, null,false);
                                break;

                        }

                        
                        if (com != null)
                        {
                            // The returned object's _index is saved as value_comm_obj on the
                            // element.
                            element.SetAttribute("value_comm_obj", com._index.ToString());
                        }
                        else
                        {
                            // Returning here also skips the send group, so a failed read group
                            // produces no value_send_comm_obj.
                            return false;
                        }
                    }

                    // com is cleared so the read group's result cannot be taken for the send
                    // group's.
                    com = null;
                    // The send group counts only with pop-up on, the same rule HasKNXGroup uses.
                    if (_use_pop_up && (value_send_group != null) && (value_send_group.addresses.Count > 0))
                    {
                        switch (_value_type)
                        {
                            case UIAnalogValEIBType.twobyte:
                                // internal_use picks an internal read-request type for the value
                                // type instead of the plain data type. Each value type has its own
                                // internal variant.
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.analog_value, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.fourbyte:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_4byte, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.fourbyte, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.onebyte:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_1byte, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.onebyte, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.onebytesigned:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.value1byte_signed_internal, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.onebytesigned, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.fourbyteintsigned:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_4byte_int_signed, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.fourbyteintsigned, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.fourbyteintunsigned:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_4byte_int_unsigned, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.fourbyteintunsigned, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.twobyteintsigned:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_twobyteint_signed, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.twobyteintsigned, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.twobyteintunsigned:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_twobyteint_unsigned, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.twobyteintunsigned, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.longint:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_long_int, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.its_long_int, comm_objects, ets_coll, null, false);
                                }
                                break;
                            case UIAnalogValEIBType.metervalue:
                                if (value_send_group.internal_use)
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.internal_read_request_meter_value, comm_objects, ets_coll, null, false);
                                }
                                else
                                {
                                    com = GenericComponent.KnxGroupIntoCommObjExt(value_send_group.addresses[0], CommunicationObject.ObjFunctionType.its_meter_value, comm_objects, ets_coll, null, false);
                                }
                                break;
                        }


                        if (com != null)
                        {
                            // The returned object's _index is saved as value_send_comm_obj.
                            element.SetAttribute("value_send_comm_obj", com._index.ToString());
                        }
                        else
                        {
                            return false;
                        }
                    }

                    break;

            }
            


            // Reached when every configured group produced an object, or when the source has no
            // case here.
            return true;
        }
        /// <summary>
        /// ritorna true se il componente contiene un determinato gruppo KNX
        /// </summary>
        /// <param name="knxGroup"></param>
        /// <returns></returns>
        public override bool HasKNXGroup(string knxGroup)
        {
            // Checks the read group first, then the send group, and the send group only when
            // pop-up is on. A group configured only as the send address is therefore not reported
            // while pop-up is off.
            if (value_group.hasKNXGroup(knxGroup))
            {
                return true;
            }
            else if (_use_pop_up && (value_send_group != null))
            {
                if (value_send_group.hasKNXGroup(knxGroup))
                {
                    return true;
                }
            }

            return false;
        }


    }
}
