/*
 * Configures a button element: init reads appearance and command settings from XML attributes into
 * fields with defaults, and each property setter writes its value back to my_node, most of them
 * also forwarding it through proxy_call as a named attribute. Two settings decide which other
 * properties the property grid shows. use_custom_graphic switches between an image file and text
 * styling, and font_type decides whether the text-related rows appear; both setters re-run
 * updatePropertyEditorWhenSelected. The bound command is looked up in commonDefs.commandDescs by
 * id and code, and generateCommunicationObj copies the index of its parent's communication object
 * into the exported XML.
 */
using System.ComponentModel;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.ModColorDialog;
using System.Drawing.Design;
using commComponents.GlobalizedPropertyGrid;

namespace UIComponents
{
    [UIComponentPriority(50, 10)]
    public class UIGenericButton : UIflashObj
    {
        private bool _use_background = false;
        private int _graphic_index = 0;
        private int _font_size;
        private MyColor _text_color = null;
        private string _extra_label;
        private UIGenericButtonExtraTextType _font_type;
        private string _font_icon;
        private bool _custom_image = false;
        private string _file_for_released;
        /// <summary>
        /// Resource index for the released-state image; -1 means none, and getUsedResources then
        /// leaves it out.
        /// </summary>
        private int _file_for_released_res;

        private string _command_id;
        /// <summary>
        /// -1 when no command is bound; together with _command_id it forms the lookup key used by
        /// the command property.
        /// </summary>
        private int _command_code;
        private string _cmd_params;

        public override void init(System.Xml.XmlNode XmlCfg, int page, int funct)
        {           
            base.init(XmlCfg, page, funct);            

            _custom_image = false;
            // Booleans are accepted as "1", as written by AdditionalInitToXmlElem, or as "True",
            // as written by the setters through bool.ToString; any other text gives false.
            if (XmlCfg.Attributes["custom_image"] != null)
            {
                _custom_image = XmlCfg.Attributes["custom_image"].Value == "1" || XmlCfg.Attributes["custom_image"].Value == "True";
            }

            if (XmlCfg.Attributes["graphic_index"] != null)
                _graphic_index = int.Parse(XmlCfg.Attributes["graphic_index"].Value);
            else
                _graphic_index = 0;

            // A missing size falls back to 12, the same value AdditionalInitToXmlElem writes for
            // new elements; the 1..1000 clamp lives only in the font_size setter.
            if (XmlCfg.Attributes["font-size"] != null)
                _font_size = int.Parse(XmlCfg.Attributes["font-size"].Value);
            else
                _font_size = 12;

            // The stored integer is cast straight to the enum; a missing attribute means Text,
            // which makes the text rows visible.
            if (XmlCfg.Attributes["font-symbol"] != null)
                _font_type = (UIGenericButtonExtraTextType)int.Parse(XmlCfg.Attributes["font-symbol"].Value);
            else
                _font_type = UIGenericButtonExtraTextType.Text;            

            _use_background = false;
            if (XmlCfg.Attributes["use_background"] != null)
                _use_background = XmlCfg.Attributes["use_background"].Value == "1" || XmlCfg.Attributes["use_background"].Value == "True";

            // MyColor is built from its comma-separated string form, and defaults to white when
            // the attribute is absent.
            if (XmlCfg.Attributes["color"] != null)
                _text_color = new MyColor(XmlCfg.Attributes["color"].Value);
            else
                _text_color = new MyColor("255,255,255");

            if (XmlCfg.Attributes["extra_label"] != null)
                _extra_label = XmlCfg.Attributes["extra_label"].Value;
            else
                _extra_label = "";


            if (XmlCfg.Attributes["font_icon"] != null)
                _font_icon = XmlCfg.Attributes["font_icon"].Value;
            else
                _font_icon = "";

                        
            if (XmlCfg.Attributes["file_for_released"] != null)
                _file_for_released = XmlCfg.Attributes["file_for_released"].Value.ToString();
            else
                _file_for_released = "";


            // -1 marks no released image, the same value set when custom graphics are switched
            // off.
            if (XmlCfg.Attributes["file_for_released_res"] != null)
                _file_for_released_res = int.Parse(XmlCfg.Attributes["file_for_released_res"].Value);
            else
                _file_for_released_res = -1;


            if (XmlCfg.Attributes["command_id"] != null)
                _command_id = XmlCfg.Attributes["command_id"].Value;
            else
                _command_id = "";

            // A missing command_id and command_code give "" and -1, the same pair the command
            // setter writes when cleared.
            if (XmlCfg.Attributes["command_code"] != null)
                _command_code = int.Parse(XmlCfg.Attributes["command_code"].Value);
            else
                _command_code = -1;

            if (XmlCfg.Attributes["cmd_params"] != null)
                _cmd_params = XmlCfg.Attributes["cmd_params"].Value;
            else
                _cmd_params = "";

            // Runs after every field is set, because visibility depends on _custom_image and
            // _font_type.
            updatePropertyEditorWhenSelected();
        }

        public override bool SupportTextFromLabel() 
        {
            return true;
        }

        /// <summary>
        /// Seeds a newly created element with defaults: no custom image, background on, empty icon
        /// and label, size 12, font-symbol 2 and white text. The three-argument SetAttribute puts
        /// each attribute in the empty namespace. Returns true.
        /// </summary>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            elem.SetAttribute("custom_image", "", "0");
            elem.SetAttribute("use_background", "", "1");

            elem.SetAttribute("font_icon", "", "");
            elem.SetAttribute("extra_label", "", "");
            elem.SetAttribute("font-size", "", "12");
            elem.SetAttribute("font-symbol", "", "2");
            elem.SetAttribute("color", "", "255,255,255");

            return true; 
        }

        /// <summary>
        /// Extends the base visibility rules using the same reflection on BrowsableAttribute's
        /// private field. Scala is shown in both modes. With a custom image, only file_for_released
        /// is shown among the rows below. Without one, font_type, use_background and text_color are
        /// shown, and font_icon, extra_label and font_size are added only when font_type is Text.
        /// For example, custom image off with a non-Text font_type shows only font_type,
        /// use_background and text_color. propEditorRefresh redraws the grid.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();

            PropertyDescriptor descriptor;
            BrowsableAttribute attrib;
            System.Reflection.FieldInfo value;

            descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, true);

            

            descriptor = TypeDescriptor.GetProperties(this)["file_for_released"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, _custom_image);

            descriptor = TypeDescriptor.GetProperties(this)["font_type"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, !_custom_image);

            descriptor = TypeDescriptor.GetProperties(this)["use_background"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, !_custom_image);

            
            descriptor = TypeDescriptor.GetProperties(this)["font_icon"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, (int)_font_type == (int)UIGenericButtonExtraTextType.Text && !_custom_image);

            // extra_label is declared Browsable(false), but this call overrides that, so the
            // declaration holds only until the first refresh.
            descriptor = TypeDescriptor.GetProperties(this)["extra_label"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, _font_type == UIGenericButtonExtraTextType.Text && !_custom_image);            

            descriptor = TypeDescriptor.GetProperties(this)["font_size"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, _font_type == UIGenericButtonExtraTextType.Text && !_custom_image);            

            descriptor = TypeDescriptor.GetProperties(this)["text_color"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, !_custom_image);
            

            propEditorRefresh();
        }

        /// <summary>
        /// With a custom image, returns a list holding the released image resource, or an empty
        /// list when none was chosen; without one, returns null.
        /// </summary>
        public override ArrayList getUsedResources() {
            if (_custom_image)
            {
                ArrayList currentlist = new ArrayList();
                if (_file_for_released_res != -1)
                    currentlist.Add(_file_for_released_res);
                return currentlist;
            }
            else
                return null;
        }

        public override ArrayList getImagesForWeb()
        {
            return getUsedResources();
        }

        /// <summary>
        /// Writes the bound command's communication object index as a comm_object attribute on the
        /// given element. The object is read by reflection from a field named _main_comm_object on
        /// the command's parent. GetField with only a name finds public fields, so nothing is
        /// written if there is no command or parent, if the field is not found that way, or if its
        /// value is null. Returns true in every case.
        /// </summary>
        public override bool generateCommunicationObj(
            XmlNode oggetto,            
            ArrayList comm_objects,
            Hashtable ets_coll)
        {
            //Il nuovo generate va direttamente nell'oggetto xml!
            XmlElement elem = (XmlElement) oggetto;
            XmlDocument doc = oggetto.OwnerDocument;

            GenericCommandDesc scmd = this.command;
            if (scmd != null)
            {
                if (scmd.parent != null)
                {
                    System.Reflection.FieldInfo info_main_comm_object = scmd.parent.GetType().GetField("_main_comm_object");
                    if (info_main_comm_object != null)
                    {
                        CommunicationObject commobj = (CommunicationObject)(info_main_comm_object.GetValue(scmd.parent));
                        if (commobj != null)
                        {
                            elem.SetAttribute("comm_object", commobj._index.ToString());
                        }
                    }
                }
            }
            return true;
        }

        [PropertyOrder(10)]
        [Browsable(true)]
        [Editor(typeof(GenericCommandDesc.GenericCommandEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GenericCommandDesc command
        {
            get
            {
                // The key is the id, a dash, then the code: id "A" with code 3 gives "A-3", and
                // the cleared state gives "" plus "-" plus "-1", that is "--1".
                string bindname = _command_id + "-" + _command_code;
                if (commonDefs.commandDescs.ContainsKey(bindname))
                    return commonDefs.commandDescs[bindname];

                return null;
            }

            set
            {
                // Both fields and both attributes are written together in each branch, so the
                // lookup key stays consistent; null clears them to "" and -1.
                if (value != null)
                {
                    this._command_id = value.id;
                    this._command_code = value.command_code;
                    ((XmlElement)this.my_node).SetAttribute("command_id", this._command_id);
                    ((XmlElement)this.my_node).SetAttribute("command_code", this._command_code.ToString());
                }
                else
                {
                    this._command_id = "";
                    this._command_code = -1;
                    ((XmlElement)this.my_node).SetAttribute("command_id", this._command_id);
                    ((XmlElement)this.my_node).SetAttribute("command_code", this._command_code.ToString());
                }
            }
        }

        [PropertyOrder(11)]
        [Browsable(false)]
        public string cmd_params
        {
            get
            {
                return _cmd_params;
            }

            set
            {
                _cmd_params = value;
                // The stored text is the value's bytes in Encoding.Default read back as code page
                // 1252; when the default encoding is that code page, the text is unchanged. A null
                // value updates the field but leaves the attribute as it was.
                if (_cmd_params != null)
                {
                    ((XmlElement)this.my_node).SetAttribute("cmd_params", System.Text.Encoding.GetEncoding(1252).GetString(System.Text.Encoding.Default.GetBytes(_cmd_params)));
                }
            }
        }
        

        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrder(35)]
        [Category("Funzionamento")]
        [Browsable(true)]
        public bool use_custom_graphic
        {
            get
            {
                return _custom_image;
            }

            // Writes the flag as "True"/"False" and sends it through proxy_call under
            // custom_image.
            set
            {
                _custom_image = value;
                

                ((XmlElement)this.my_node).SetAttribute("custom_image", value.ToString());
                proxy_call("TO_UI_setObjAttribute", "custom_image", value.ToString());

                // Turning custom graphics off clears the released file and its resource index from
                // both the fields and the XML, so init later reads neither back.
                if (!_custom_image)
                {

                    _file_for_released = null;                    
                    _file_for_released_res = -1; 
                    
                    // Remove usless attribs
                    XmlAttribute attrib=null;
                    attrib = my_node.Attributes["file_for_released"];                    
                    if (attrib != null)
                        my_node.Attributes.Remove(attrib);
                    attrib = null;

                    attrib = my_node.Attributes["file_for_released_res"];
                    if (attrib != null)
                        my_node.Attributes.Remove(attrib);
                    attrib = null;

                }
                else
                {
                    // Going through the use_background property also updates its XML attribute and
                    // sends its proxy notification, not only the field.
                    this.use_background = false;
                    
                }
                // Refreshes visibility, since most of the styling rows depend on _custom_image.
                this.updatePropertyEditorWhenSelected();
            }
        }

        [Category("Aspetto")]
        [Editor(typeof(MyImageFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        [PropertyOrder(36)]
        public string file_for_released
        {
            get
            {
                return _file_for_released;
            }

            // validateNewFile decides whether the file is accepted and fills res with its resource
            // index; when it is rejected, nothing changes. When accepted, both the path and the
            // index are stored, and the index, not the path, is sent under the proxy name
            // file_for_img_released.
            set
            {
                int res = -1;

                if (this.validateNewFile(value, ref res))
                {                    
                    _file_for_released = value;
                    _file_for_released_res = res;

                    ((XmlElement)this.my_node).SetAttribute("file_for_released", value);
                    ((XmlElement)this.my_node).SetAttribute("file_for_released_res", res.ToString());
                    proxy_call("TO_UI_setObjAttribute", "file_for_img_released", res.ToString());                                       
                }                                                
            }
        }

        [Category("Aspetto")]
        [Browsable(true)]
        [PropertyOrder(40)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        public UIGenericButtonExtraTextType font_type
        {
            get
            {
                return _font_type;
            }

            // Stored and sent as the enum's integer value, matching the cast in init; visibility
            // is then refreshed because font_icon, extra_label and font_size depend on Text.
            set
            {
                _font_type = value;
                proxy_call("TO_UI_setObjAttribute", "font-symbol", ((int)value).ToString());
                ((XmlElement)this.my_node).SetAttribute("font-symbol", ((int)value).ToString());
                this.updatePropertyEditorWhenSelected();
            }
        }

        [Category("Aspetto")]
        [PropertyOrder(41)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool use_background
        {
            get
            {
                return _use_background;
            }

            set
            {
                // The XML gets "True"/"False"; the proxy attribute name is use_backg, not the XML
                // name.
                _use_background = value;
                ((XmlElement)this.my_node).SetAttribute("use_background", value.ToString());
                proxy_call("TO_UI_setObjAttribute", "use_backg", value.ToString());
            }
        }

        [Category("Aspetto")]
        [PropertyOrder(42)]
        [Browsable(true)]
        public int font_size
        {
            get
            {
                return _font_size;
            }

            set
            {
                // Clamped to 1..1000 before storing, so 1500 becomes 1000 and 0 becomes 1.
                if (value > 1000)
                    value = 1000;
                if (value < 1)
                    value = 1;
                _font_size = value;
                proxy_call("TO_UI_setObjAttribute", "font-size", value.ToString());
                ((XmlElement)this.my_node).SetAttribute("font-size", value.ToString());
            }
        }

        [Category("Aspetto")]
        [PropertyOrder(43)]
        [Browsable(true)]
        [DefaultValue(typeof(MyColor), "255,255,255")]
        [Editor(typeof(MyColorEditor), typeof(UITypeEditor))]
        public MyColor text_color
        {
            get
            {
                return _text_color;
            }

            set
            {
                // The proxy receives the integer RGB form from GetIntRGB, while the XML keeps
                // MyColor's string form that init parses back.
                _text_color = value;
                proxy_call("TO_UI_setObjAttribute", "text_color", value.GetIntRGB());
                ((XmlElement)this.my_node).SetAttribute("color", value.ToString());
            }
        }

        [Category("Aspetto")]
        [PropertyOrder(44)]
        [Browsable(false)]
        public string extra_label
        {
            get
            {
                return _extra_label;
            }

            // Written to the XML and forwarded under the same name; the row is shown only when
            // font_type is Text and no custom image is used.
            set
            {
                _extra_label = value;
                ((XmlElement)this.my_node).SetAttribute("extra_label", value.ToString());
                proxy_call("TO_UI_setObjAttribute", "extra_label", value);
            }
        }

        [Category("Aspetto")]
        [PropertyOrder(45)]
        [Browsable(true)]
        [TypeConverter(typeof(FontTypeConverter))]
        [Editor(typeof(FontSelEditor), typeof(UITypeEditor))]
        public string font_icon
        {
            get
            {
                return _font_icon;
            }

            // Like extra_label, written to the XML and sent through proxy_call under the same name
            // font_icon.
            set
            {
                _font_icon = value;
                ((XmlElement)this.my_node).SetAttribute("font_icon", value.ToString());
                proxy_call("TO_UI_setObjAttribute", "font_icon", value);
            }
        }
    }

}
