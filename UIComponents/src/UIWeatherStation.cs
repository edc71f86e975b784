/*
 * Weather-station widget that binds KNX read groups for temperature, three brightness sensors,
 * wind, rain, sun elevation and azimuth, plus optional brightness labels and a wind-unit flag.
 * init loads every field from the widget's XML attributes and falls back to default groups, empty
 * texts and false. Each property setter writes its value straight back into my_node as an
 * attribute of the same name, and the label and flag setters also pass it on through proxy_call.
 * generateCommunicationObj turns each configured group into a communication object and records its
 * index on the output element. UpdatePropertyGridVisibleItems hides Scala and shows the label
 * properties only while custom_bright_text is set.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
//my custom libraries
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using System.Drawing.Design;
using System.Reflection;

namespace UIComponents
{
    // ************************************************************
    [UIComponentPriority(5, 22)]
    public class UIWeatherStation : UIflashObj
    {
        /// <summary>
        /// This group and the ones below are loaded by init from attributes of the same names and
        /// written back by their setters. Only the first address of each group reaches
        /// generateCommunicationObj.
        /// </summary>
        private KnxReadGroup _temp_group;
        private KnxReadGroup _left_br_sens;
        private KnxReadGroup _mid_br_sens;
        private KnxReadGroup _right_br_sens;
        /// <summary>
        /// While true, left_text, mid_text and right_text are browsable in the grid. init reads it
        /// as true only for the attribute text "True" or "1".
        /// </summary>
        private Boolean _custom_bright_text;
        /// <summary>
        /// Brightness labels, set to an empty string when their attribute is absent.
        /// </summary>
        private String _left_text;
        private String _mid_text;
        private String _right_text;
        private KnxReadGroup _wind_group;

        /// <summary>
        /// Wind unit flag. MyWindUoMConverter shows true as m/s and false as km/h.
        /// </summary>
        private Boolean _wind_ms;

        private KnxReadGroup _rain_group;

        private KnxReadGroup _elev_group;

        private KnxReadGroup _azim_group;

        /// <summary>
        /// Constructor
        /// </summary>
        public UIWeatherStation()
            : base()
        {
            //Overwrite baseclass default value
            this._position = new Point(87, 83);
        }


        /// <summary>
        /// Writes fixed posX and posY attributes onto the element and always returns true.
        /// </summary>
        public override Boolean AdditionalInitToXmlElem(ref XmlElement elem)
        {
            elem.SetAttribute("posX", "88");
            elem.SetAttribute("posY", "80");
            return true;
        }

        /// <summary>
        /// Intialize an action configuration with the specified Xml node
        /// </summary>
        /// <param name="XmlCfg">the XmlAction to be loaded</param>
        public override void init(XmlNode XmlCfg, int page_index, int funct_index)
        {
            // The base settings are loaded before the widget's own attributes.
            base.init(XmlCfg, page_index, funct_index);

            // Every group attribute is optional. When it is absent, the group is built from the
            // false argument alone, so no group field is left null after init.
            if (XmlCfg.Attributes["temp_group"] != null)
            {
                _temp_group = new KnxReadGroup(false, XmlCfg.Attributes["temp_group"].Value);
            }
            else
            {
                _temp_group = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["left_br_sens"] != null)
            {
                _left_br_sens = new KnxReadGroup(false, XmlCfg.Attributes["left_br_sens"].Value);
            }
            else
            {
                _left_br_sens = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["mid_br_sens"] != null)
            {
                _mid_br_sens = new KnxReadGroup(false, XmlCfg.Attributes["mid_br_sens"].Value);
            }
            else
            {
                _mid_br_sens = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["right_br_sens"] != null)
            {
                _right_br_sens = new KnxReadGroup(false, XmlCfg.Attributes["right_br_sens"].Value);
            }
            else
            {
                _right_br_sens = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["wind_group"] != null)
            {
                _wind_group = new KnxReadGroup(false, XmlCfg.Attributes["wind_group"].Value);
            }
            else
            {
                _wind_group = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["rain_group"] != null)
            {
                _rain_group = new KnxReadGroup(false, XmlCfg.Attributes["rain_group"].Value);
            }
            else
            {
                _rain_group = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["elev_group"] != null)
            {
                _elev_group = new KnxReadGroup(false, XmlCfg.Attributes["elev_group"].Value);
            }
            else
            {
                _elev_group = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["azim_group"] != null)
            {
                _azim_group = new KnxReadGroup(false, XmlCfg.Attributes["azim_group"].Value);
            }
            else
            {
                _azim_group = new KnxReadGroup(false);
            }
            if (XmlCfg.Attributes["custom_bright_text"] != null)
            {
                // The comparison is case-sensitive: "True" or "1" give true, while "true", "False"
                // or "0" give false. The setter stores value.ToString(), which is "True" or
                // "False", so a saved value reads back unchanged.
                _custom_bright_text = ((XmlCfg.Attributes["custom_bright_text"].Value.Equals("True")) || (XmlCfg.Attributes["custom_bright_text"].Value.Equals("1")));
            }
            else
            {
                _custom_bright_text = false;
            }
            if (XmlCfg.Attributes["left_text"] != null)
            {
                _left_text = XmlCfg.Attributes["left_text"].Value;
            }
            else
            {
                _left_text = "";
            }
            if (XmlCfg.Attributes["mid_text"] != null)
            {
                _mid_text = XmlCfg.Attributes["mid_text"].Value;
            }
            else
            {
                _mid_text = "";
            }
            if (XmlCfg.Attributes["right_text"] != null)
            {
                _right_text = XmlCfg.Attributes["right_text"].Value;
            }
            else
            {
                _right_text = "";
            }
            if (XmlCfg.Attributes["wind_ms"] != null)
            {
                _wind_ms = ((XmlCfg.Attributes["wind_ms"].Value.Equals("True")) || (XmlCfg.Attributes["wind_ms"].Value.Equals("1")));
            }
            else
            {
                _wind_ms = false;
            }
            // Visibility is applied right after loading, so the grid matches the stored
            // custom_bright_text before the widget is first selected.
            UpdatePropertyGridVisibleItems();
        }
        public override bool SupportPinCode()
        {
            return false;
        }
        /// <summary>
        /// Generate the communcation object
        /// </summary>
        /// <param name="oggetto">The XmlNode of the Action element</param>
        /// <param name="comm_objects">An arraylist with all the communication object associated with the device</param>
        /// <param name="ets_coll">An hashtable containing all the ETS groups</param>
        /// <returns>true if it's successful, false otherwise</returns>
        public override Boolean generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            // oggetto must be an element node for this cast. The *_comm_obj index attributes are
            // added to it.
            XmlElement el = (XmlElement)oggetto;
            XmlDocument doc = oggetto.OwnerDocument;
            CommunicationObject oggComOgg;

            //temperature
            if (this._temp_group != null && this._temp_group.addresses.Count > 0)
            {
                // Only the first address of a group is mapped, and a group with no addresses is
                // skipped and gets no attribute. Temperature, the brightness sensors and wind use
                // 2-byte value objects, elevation and azimuth use 4-byte ones, and rain uses an
                // on/off feedback object.
                oggComOgg = KnxGroupIntoCommObjExt(this._temp_group.addresses[0], CommunicationObject.ObjFunctionType.value2byte, comm_objects, ets_coll);
                // A null result ends the method with false at once. Attributes already set on el
                // stay there and later groups are not tried. For example, if temperature maps and
                // left brightness fails, el keeps temp_comm_obj and false is returned.
                if (oggComOgg != null)
                    el.SetAttribute("temp_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            if (this._left_br_sens != null && this._left_br_sens.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._left_br_sens.addresses[0], CommunicationObject.ObjFunctionType.value2byte, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("left_br_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            // The right sensor is mapped before the middle one. This order only affects which
            // attributes exist when a later mapping fails.
            if (this._right_br_sens != null && this._right_br_sens.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._right_br_sens.addresses[0], CommunicationObject.ObjFunctionType.value2byte, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("right_br_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            if (this._mid_br_sens != null && this._mid_br_sens.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._mid_br_sens.addresses[0], CommunicationObject.ObjFunctionType.value2byte, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("mid_br_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            if (this._wind_group != null && this._wind_group.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._wind_group.addresses[0], CommunicationObject.ObjFunctionType.value2byte, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("wind_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            if (this._elev_group != null && this._elev_group.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._elev_group.addresses[0], CommunicationObject.ObjFunctionType.value4byte, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("elev_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            if (this._azim_group != null && this._azim_group.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._azim_group.addresses[0], CommunicationObject.ObjFunctionType.value4byte, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("azim_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }
            if (this._rain_group != null && this._rain_group.addresses.Count > 0)
            {
                oggComOgg = KnxGroupIntoCommObjExt(this._rain_group.addresses[0], CommunicationObject.ObjFunctionType.on_offfb, comm_objects, ets_coll);
                if (oggComOgg != null)
                    el.SetAttribute("rain_comm_obj", oggComOgg._index.ToString());
                else
                    return false;
            }

            // Reached when every configured group mapped, including when no group is configured at
            // all.
            return true;
        }

        /// <summary>
        /// Reapplies label visibility each time the widget is selected.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            UpdatePropertyGridVisibleItems();
        }

        /// <summary>
        /// Flips the Browsable flag of properties by using reflection to write the non-public
        /// field, named by commComponents.Utilities.BrowsableField, inside their
        /// BrowsableAttribute. Scala is hidden on every call, and the three label properties follow
        /// custom_bright_text.
        /// </summary>
        void UpdatePropertyGridVisibleItems()
        {
            // Hide the Scala parameter
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            // Descriptors are looked up by property name, so renaming a property means changing
            // its string here. An unknown name gives a null descriptor and the next access throws.
            FieldInfo isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            //set it to not browsable
            isBrowsable.SetValue(attrib, false);

            // Both branches set the same three properties, so a change of the flag in either
            // direction is fully applied.
            if (this._custom_bright_text)
            {
                // Show the text parameters
                descriptor = TypeDescriptor.GetProperties(this)["left_text"];
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                isBrowsable.SetValue(attrib, true);

                descriptor = TypeDescriptor.GetProperties(this)["mid_text"];
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                isBrowsable.SetValue(attrib, true);

                descriptor = TypeDescriptor.GetProperties(this)["right_text"];
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                isBrowsable.SetValue(attrib, true);
            }
            else
            {
                // Hide the text parameters
                descriptor = TypeDescriptor.GetProperties(this)["left_text"];
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                //set it to not browsable
                isBrowsable.SetValue(attrib, false);
                
                descriptor = TypeDescriptor.GetProperties(this)["mid_text"];
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                isBrowsable.SetValue(attrib, false);

                descriptor = TypeDescriptor.GetProperties(this)["right_text"];
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
                isBrowsable.SetValue(attrib, false);
            }

            // The refresh comes after all flags are set, so the grid redraws with the final
            // visibility.
            this.propEditorRefresh();
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(30),
        Browsable(true)]
        public KnxReadGroup temp_group
        {
            get { return _temp_group; }
            set
            {
                // A null value is ignored, and the field and the XML keep the previous group. The
                // attribute holds value.ToString(), which init later hands back to the
                // KnxReadGroup constructor.
                if (value != null)
                {
                    _temp_group = value;
                    ((XmlElement)this.my_node).SetAttribute("temp_group", value.ToString());
                }
            }
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(31),
        Browsable(true)]
        public KnxReadGroup left_br_sens
        {
            get { return _left_br_sens; }
            set
            {
                // The group setters update only the field and the XML and send nothing through
                // proxy_call, unlike the label and flag setters.
                if (value != null)
                {
                    _left_br_sens = value;
                    ((XmlElement)this.my_node).SetAttribute("left_br_sens", value.ToString());
                }
            }
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(32),
        Browsable(true)]
        public KnxReadGroup mid_br_sens
        {
            get { return _mid_br_sens; }
            set
            {
                if (value != null)
                {
                    _mid_br_sens = value;
                    ((XmlElement)this.my_node).SetAttribute("mid_br_sens", value.ToString());
                }
            }
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        Browsable(true),
        PropertyOrder(33)
        ]
        public KnxReadGroup right_br_sens
        {
            get { return _right_br_sens; }
            set
            {
                if (value != null)
                {
                    _right_br_sens = value;
                    ((XmlElement)this.my_node).SetAttribute("right_br_sens", value.ToString());
                }
            }
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(34),
        Browsable(true)]
        public KnxReadGroup wind_group
        {
            get { return _wind_group; }
            set
            {
                if (value != null)
                {
                    _wind_group = value;
                    ((XmlElement)this.my_node).SetAttribute("wind_group", value.ToString());
                }
            }
        }


        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(35),
        Browsable(true)]
        public KnxReadGroup rain_group
        {
            get { return _rain_group; }
            set
            {
                if (value != null)
                {
                    _rain_group = value;
                    ((XmlElement)this.my_node).SetAttribute("rain_group", value.ToString());
                }
            }
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(36),
        Browsable(true)]
        public KnxReadGroup elev_group
        {
            get { return _elev_group; }
            set
            {
                if (value != null)
                {
                    _elev_group = value;
                    ((XmlElement)this.my_node).SetAttribute("elev_group", value.ToString());
                }
            }
        }

        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(KnxGroupAddressConverter)),
        PropertyOrder(37),
        Browsable(true)]
        public KnxReadGroup azim_group
        {
            get { return _azim_group; }
            set
            {
                if (value != null)
                {
                    _azim_group = value;
                    ((XmlElement)this.my_node).SetAttribute("azim_group", value.ToString());
                }
            }
        }

        [PropertyOrder(38),
        Browsable(true),
        TypeConverter(typeof(MyBoolConverter))]
        public Boolean custom_bright_text
        {
            get { return _custom_bright_text; }
            set
            {
                // The field is set before UpdatePropertyGridVisibleItems reads it to show or hide
                // the labels. Only then is the value sent through proxy_call as "True" or "False".
                _custom_bright_text = value;
                ((XmlElement)this.my_node).SetAttribute("custom_bright_text", value.ToString());
                this.UpdatePropertyGridVisibleItems();
                proxy_call("TO_UI_setObjAttribute", "custom_bright_text", value.ToString());
            }
        }

        /// <summary>
        /// Declared hidden. UpdatePropertyGridVisibleItems makes it browsable while
        /// custom_bright_text is true.
        /// </summary>
        [PropertyOrder(39),
        Browsable(false)]
        public String left_text
        {
            get { return _left_text; }
            set
            {
                // Null is ignored, while an empty string is stored and sent through proxy_call
                // like any other text.
                if (value != null)
                {
                    _left_text = value;
                    ((XmlElement)this.my_node).SetAttribute("left_text", value);
                    proxy_call("TO_UI_setObjAttribute", "left_text", value);
                }
            }
        }

        [PropertyOrder(40),
        Browsable(false)]
        public String mid_text
        {
            get { return _mid_text; }
            set
            {
                if (value != null)
                {
                    _mid_text = value;
                    ((XmlElement)this.my_node).SetAttribute("mid_text", value);
                    proxy_call("TO_UI_setObjAttribute", "mid_text", value);
                }
            }
        }

        [PropertyOrder(41),
        Browsable(false)]
        public String right_text
        {
            get { return _right_text; }
            set
            {
                if (value != null)
                {
                    _right_text = value;
                    ((XmlElement)this.my_node).SetAttribute("right_text", value);
                    proxy_call("TO_UI_setObjAttribute", "right_text", value);
                }
            }
        }


        [PropertyOrder(42),
        Browsable(true),
        TypeConverter(typeof(MyWindUoMConverter))]
        public Boolean wind_ms
        {
            get { return _wind_ms; }
            set
            {
                // MyWindUoMConverter turns the grid choices "m/s" and "km/h" into true and false.
                // The bool is stored as "True" or "False" and sent through proxy_call in the same
                // form.
                _wind_ms = value;
                ((XmlElement)this.my_node).SetAttribute("wind_ms", value.ToString());
                proxy_call("TO_UI_setObjAttribute", "wind_ms", value.ToString());
            }
        }
    }
}
