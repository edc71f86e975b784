/*
 * Represents a blinds control in the editor and keeps its settings in the XML node it was loaded
 * from. init reads the node's attributes for the background flag, graphic type, four bus group
 * addresses, inversion, the schedule flag and the schedule index, then resolves that index to a
 * SysChronoSwitch among the project objects. Every property setter writes the field and the same
 * attribute on my_node, so the next init reads back what was edited. When the configuration is
 * generated, generateCommunicationObj turns each configured group into a communication object,
 * writes each object's index onto the output element, and links the value object into the selected
 * schedule. The chrono_obj entry in the property grid shows or hides with has_time_schedule by
 * changing its Browsable attribute at run time.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using commComponents;
using sysComponents;
using commComponents.CustomAttributes;
using System.Collections;
using commComponents.GlobalizedPropertyGrid;
using System.ComponentModel;
using System.Collections.Generic;
using UIComponents.Resources;

namespace UIComponents
{
    [UIComponentPriority(0, 40)]
    public class UIBlinds : UIflashObj
    {
        /// <summary>
        /// Graphic type chosen with the image editor; 0 when the node has no gr_type attribute.
        /// </summary>
        private int _grtype;
        private bool _use_background;
        private KnxWriteGroup _move_group;
        private KnxWriteGroup _stop_group;
        private KnxWriteGroup _value_set_group;
        /// <summary>
        /// Feedback may hold several addresses, and generateCommunicationObj maps all of them to
        /// one communication object.
        /// </summary>
        private KnxReadGroup _value_fb_group;
        private bool _inverted;
        private bool _has_time_schedule;
        private SysChronoSwitch _chrono_obj;
        /// <summary>
        /// Schedule index saved in the node; -1 means none, and init matches it against
        /// SysChronoSwitch.index to find _chrono_obj.
        /// </summary>
        private int _chrono_obj_index;

        public override void init(System.Xml.XmlNode XmlCfg, int page, int funct)
        {
            base.init(XmlCfg, page, funct);

            if (XmlCfg.Attributes["use_background"] != null)
            {
                // Both "1" and "True" count as true, and the comparison is case-sensitive, so
                // "true" or "0" give false.
                _use_background = (XmlCfg.Attributes["use_background"].Value.ToString() == "1" || XmlCfg.Attributes["use_background"].Value.ToString() == "True") ? true : false;
            }
            else
            {
                _use_background = false;
            }
            if (XmlCfg.Attributes["gr_type"] != null)
            {
                // Int32.Parse throws on a non-numeric value, so a malformed gr_type stops init
                // here.
                _grtype = Int32.Parse(XmlCfg.Attributes["gr_type"].Value);
            }
            else
            {
                _grtype = 0;
            }
            // Each group is built even when its attribute is missing, without an address string in
            // that case, so the four group fields are set after init.
            if (XmlCfg.Attributes["ETS_move_group"] != null)
                _move_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_move_group"].Value);
            else
                _move_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_stop_group"] != null)
                _stop_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_stop_group"].Value);
            else
                _stop_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_value_set_group"] != null)
                _value_set_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_value_set_group"].Value);
            else
                _value_set_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_value_fb_group"] != null)
                _value_fb_group = new KnxReadGroup(true, XmlCfg.Attributes["ETS_value_fb_group"].Value);
            else
                _value_fb_group = new KnxReadGroup(true);

            //per caricare il valore di invert in modo massimamente retrocompatibile
            if (XmlCfg.Attributes["inverted"] != null)
            {
                // Boolean.Parse accepts "True" or "False" in any case and throws on anything else,
                // such as the "1" that use_background accepts.
                _inverted = Boolean.Parse(XmlCfg.Attributes["inverted"].Value.ToString());
            }
            else
            {
                _inverted = false;
            }

            // Set to false first because the attribute may be missing, and TryParse also writes
            // false when the value cannot be parsed.
            _has_time_schedule = false;
            if (XmlCfg.Attributes["has_time_schedule"] != null)
            {
                Boolean.TryParse(XmlCfg.Attributes["has_time_schedule"].Value, out _has_time_schedule);
            }

            // Stays -1 when the attribute is missing, so the loop below finds no switch unless one
            // has index -1.
            _chrono_obj_index = -1;
            if (XmlCfg.Attributes["chrono_index"] != null)
            {
                Int32.TryParse(XmlCfg.Attributes["chrono_index"].Value, out _chrono_obj_index);
            }

            //recupero gli index delle cronologiche dalla stringa di init, e trovo gli oggetti
            List<object> array_cron = searchObjByType(typeof(SysChronoSwitch), true);
            // The first switch whose index equals the saved index is used; if none match,
            // _chrono_obj keeps its earlier value, which is null on a new instance.
            foreach (SysChronoSwitch c in array_cron)
            {
                if (c.index == _chrono_obj_index)
                {
                    _chrono_obj = c;
                    break;
                }
            }

            // Applies the grid visibility rules, so chrono_obj is listed only when a schedule is
            // enabled.
            updatePropertyEditorWhenSelected();
        }

        #region set_label_from_ets
        public override bool SupportLabelFromEts()
        {
            return true;
        }
        public override bool SupportTextFromLabel()
        {
            return true;
        }

        /// <summary>
        /// Takes the component name from the ETS tree node for the first move address; the node
        /// text is split at its first space and the part after it becomes _name.
        /// </summary>
        public override void SetLabelFromETS()
        {
            // Any exception in the lookup is swallowed and the name is left unchanged.
            try
            {
                if (move_group != null && commonDefs.ets_node != null && move_group.addresses.Count > 0)
                {
                    // TreeNodeCollection.Find matches node keys (Name) in all child levels, so ETS
                    // nodes are found only if they are keyed by the address string.
                    TreeNode[] nodes = commonDefs.ets_node.Nodes.Find(move_group.addresses[0], true);
                    //nome ETS del componente
                    if (nodes.Length > 0)
                    {
                        // Example: for "1/2/3 Kitchen blind", IndexOf gives 5, pos becomes 6 and
                        // the name is "Kitchen blind"; text with no space gives -1, then 0, and
                        // the whole text is used.
                        int pos = nodes[0].Text.IndexOf(' ');
                        pos++;
                        // Text that ends right after the space has Length equal to pos, so it is
                        // skipped and no empty name is set.
                        if (nodes[0].Text.Length > pos)     //devo proteggere il codice da testi senza nome dopo lo spazio
                        {
                            _name = nodes[0].Text.Substring(pos);
                            //aggiorno il testo della label
                            base.SetLabelFromETS();

                            //aggiorno la view ora con il nuovo valore, else viene aggiornata alla prossima selezione del pulsante
                            propEditorRefresh();
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region general_overrides
        /// <summary>
        /// Besides the base refresh, makes the inherited Scala property browsable and then applies
        /// the schedule visibility rule.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();

            // to show even if it's ineherited and not directly implemented
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            // BrowsableAttribute has no public setter, so reflection writes its private
            // "browsable" field on the attribute instance the descriptor returns.
            FieldInfo fieldToChange = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fieldToChange.SetValue(attrib, true);

            UpdatePropertyGridVisibleItems();
        }

        /// <summary>
        /// Maps the first address of each non-empty group to a communication object and stores its
        /// _index on the element, in this order: move, stop, value set, feedback, schedule. It
        /// returns false at the first mapping that fails, and the attributes written before that
        /// remain on the element.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            XmlElement current = (XmlElement)oggetto;
            XmlDocument xml_doc = oggetto.OwnerDocument;

            CommunicationObject new_obj = null;
            CommunicationObject value_comm_obj = null;

            if (_move_group != null && _move_group.addresses.Count > 0)
            {
                if ((new_obj = GenericComponent.KnxGroupIntoCommObjExt(_move_group.addresses[0],
                    CommunicationObject.ObjFunctionType.MOVE, comm_objects, ets_coll, null, false)) != null)
                    current.SetAttribute("move_comm_obj", new_obj._index.ToString());
                else
                    return false;
            }

            if (_stop_group != null && _stop_group.addresses.Count > 0)
            {
                if ((new_obj = GenericComponent.KnxGroupIntoCommObjExt(_stop_group.addresses[0],
                    CommunicationObject.ObjFunctionType.MOVE, comm_objects, ets_coll, null, false)) != null)
                    current.SetAttribute("stop_comm_obj", new_obj._index.ToString());
                else
                    return false;
            }

            if (_value_set_group != null && _value_set_group.addresses.Count > 0)
            {
                if ((new_obj = GenericComponent.KnxGroupIntoCommObjExt(_value_set_group.addresses[0],
                    CommunicationObject.ObjFunctionType.VALUE_SET, comm_objects, ets_coll, null, false)) != null)
                {
                    current.SetAttribute("value_comm_obj", new_obj._index.ToString());
                    // Kept so that, after the feedback groups are mapped, the value-set object can
                    // be added to the schedule's switch list.
                    value_comm_obj = new_obj;
                }
                else
                    return false;
            }

            if (_value_fb_group != null && _value_fb_group.addresses.Count > 0)
            {
                // The last argument is true only when the group holds more than one feedback
                // address.
                if ((new_obj = GenericComponent.KnxGroupIntoCommObjExt(_value_fb_group.addresses[0],
                    CommunicationObject.ObjFunctionType.VALUE_FB, comm_objects, ets_coll, null, (_value_fb_group.addresses.Count > 1))) != null)
                {
                    current.SetAttribute("value_fb_comm_obj", new_obj._index.ToString());
                }
                else
                    return false;

                //se ho più di un indirizzo di feedback inserito, li ribadisco tutti con lo stesso common obj
                for (int i = 1; i < _value_fb_group.addresses.Count; i++)
                {
                    // Each extra address is passed with new_obj and must return that same object.
                    // Example: with addresses a, b, c, a gives object X, and b and c must also
                    // give X or the method fails.
                    CommunicationObject more_fb = GenericComponent.KnxGroupIntoCommObjExt(_value_fb_group.addresses[i],
                        CommunicationObject.ObjFunctionType.VALUE_FB, comm_objects, ets_coll, new_obj, true);
                    if (more_fb != new_obj)
                        return false;
                }

            }

            // Schedule links are written only when scheduling is enabled and init or the setter
            // resolved a switch.
            if (_has_time_schedule && _chrono_obj != null)
            {
                if (_chrono_obj._main_comm_object != null)
                {
                    current.SetAttribute("schedule_comm_obj", _chrono_obj._main_comm_object._index.ToString());
                }
                if (value_comm_obj != null)
                {
                    // The key check keeps a repeated generation pass from adding the same value
                    // object index to the schedule twice.
                    if (_chrono_obj._switch_comm_objects != null && !_chrono_obj._switch_comm_objects.Contains(value_comm_obj._index))
                        _chrono_obj._switch_comm_objects.Add(value_comm_obj._index, value_comm_obj);
                }
            }
            return true;
        }

        /// <summary>
        /// Shows chrono_obj in the grid only while has_time_schedule is true, by the same
        /// private-field write as for Scala, then refreshes the grid.
        /// </summary>
        private void UpdatePropertyGridVisibleItems()
        {
            //update main component chrono
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["chrono_obj"];
            BrowsableAttribute attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldToChange = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fieldToChange.SetValue(attrib, _has_time_schedule);

            //call event to refrash property grid
            propEditorRefresh();
        }

        /// <summary>
        /// True when any of the four groups holds the address; the groups are checked in the order
        /// move, stop, value set, feedback.
        /// </summary>
        public override bool HasKNXGroup(String knxGroup)
        {
            if (move_group.hasKNXGroup(knxGroup))
            {
                return true;
            }
            if (stop_group.hasKNXGroup(knxGroup))
            {
                return true;
            }
            if (value_set_group.hasKNXGroup(knxGroup))
            {
                return true;
            }
            if (value_fb_group.hasKNXGroup(knxGroup))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region properties
        [Browsable(true), commComponents.GlobalizedPropertyGrid.PropertyOrder(15),
         Editor(typeof(ImageSelEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(ImageTypeConverter))]
        public int gr_type
        {
            get
            {
                return _grtype;
            }
            // Updates the field, the node attribute and the running UI through proxy_call, all
            // with the same string value.
            set
            {
                _grtype = value;

                String value_string = value.ToString();
                ((XmlElement)my_node).SetAttribute("gr_type", value_string);
                proxy_call("TO_UI_setObjAttribute", new object[] { "gr_type", value_string });
            }
        }

        [Browsable(true), TypeConverter(typeof(MyBoolConverter)), commComponents.GlobalizedPropertyGrid.PropertyOrder(16)]
        public bool use_background
        {
            get
            {
                return _use_background;
            }
            set
            {
                _use_background = value;

                ((XmlElement)my_node).SetAttribute("use_background", value.ToString());
                // The UI receives the key "use_backg" while the node stores "use_background", so
                // the two names must be changed separately.
                proxy_call("TO_UI_setObjAttribute", new object[] { "use_backg", value.ToString() });
            }
        }
   
        /*priorità da 30 in su per comunication objects che appariranno alla fine dell'elenco properties*/

        [commComponents.GlobalizedPropertyGrid.PropertyOrder(30), Browsable(true), TypeConverter(typeof(KnxGroupAddressConverter)),
         Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxWriteGroup move_group
        {
            get
            {
                return _move_group;
            }
            // A null value is ignored; a new move group also sets the name from ETS while no label
            // has been set yet.
            set
            {
                if (value != null)
                {
                    _move_group = value;

                    ((XmlElement)my_node).SetAttribute("ETS_move_group", value.ToString());

                    if (!_label_already_set)
                        SetLabelFromETS();
                }
            }
        }

        [Browsable(true), TypeConverter(typeof(KnxGroupAddressConverter)),
         Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor)), commComponents.GlobalizedPropertyGrid.PropertyOrder(31)]
        public KnxWriteGroup stop_group
        {
            get
            {
                return _stop_group;
            }
            set
            {
                // Null is ignored, so the stop group cannot be cleared through this setter.
                if (value != null)
                {
                    _stop_group = value;

                    ((XmlElement)my_node).SetAttribute("ETS_stop_group", value.ToString());
                }
            }
        }

        [Browsable(true), TypeConverter(typeof(KnxGroupAddressConverter)),
         Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor)), commComponents.GlobalizedPropertyGrid.PropertyOrder(32)]
        public KnxWriteGroup value_set_group
        {
            get
            {
                return _value_set_group;
            }
            set
            {
                _value_set_group = value;
                // Null is accepted here and stored as an empty attribute, which init later passes
                // to the group constructor as an empty address string.
                if (value != null)
                    ((XmlElement)my_node).SetAttribute("ETS_value_set_group", value.ToString());
                else
                    ((XmlElement)my_node).SetAttribute("ETS_value_set_group", "");
            }
        }

        [Browsable(true), TypeConverter(typeof(KnxGroupAddressConverter)),
         Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor)), commComponents.GlobalizedPropertyGrid.PropertyOrder(33)]
        public KnxReadGroup value_fb_group
        {
            get
            {
                return _value_fb_group;
            }
            set
            {
                _value_fb_group = value;
                // As for value_set_group, null becomes an empty attribute in the node.
                if (value != null)
                    ((XmlElement)my_node).SetAttribute("ETS_value_fb_group", value.ToString());
                else
                    ((XmlElement)my_node).SetAttribute("ETS_value_fb_group", "");
            }
        }

        [Browsable(true), TypeConverter(typeof(MyBoolConverter)), commComponents.GlobalizedPropertyGrid.PropertyOrder(40)]
        public bool inverted
        {
            get
            {
                return _inverted;
            }
            set
            {
                _inverted = value;
                ((XmlElement)my_node).SetAttribute("inverted", value.ToString());
            }
        }

        //cronologiche
        [Browsable(true), commComponents.GlobalizedPropertyGrid.PropertyOrder(50), TypeConverter(typeof(MyBoolConverter))]
        public Boolean has_time_schedule
        {
            get
            {
                return _has_time_schedule;
            }

            set
            {
                _has_time_schedule = value;
                ((XmlElement)my_node).SetAttribute("has_time_schedule", value.ToString());
                // Refreshes right away so the chrono_obj row appears or disappears as soon as the
                // flag changes.
                UpdatePropertyGridVisibleItems();
            }
        }

        [Browsable(true), TypeConverter(typeof(UIChronoSwitchConverter)), commComponents.GlobalizedPropertyGrid.PropertyOrder(51)]
        public SysChronoSwitch chrono_obj
        {
            get
            {
                return (_chrono_obj);
            }
            // Only switches of type AUTO_BLINDS are accepted; any other shows a message and keeps
            // the previous switch. The accepted switch's index is saved so init can find it again.
            set
            {
                //controllo correttezza dell'oggetto, deve essere di tipo tapparelle
                if (value.value_type != SysChronoSwitchValue.AUTO_BLINDS)
                {
                    MessageBox.Show(_name + " : " + Resources.UIRoller.sysChrono_incompatible);
                    return;
                }

                _chrono_obj = value;
                //metto gli index delle cronologiche in una stringa di init
                ((XmlElement)my_node).SetAttribute("chrono_index", _chrono_obj.index.ToString());
            }
        }
        #endregion
    }
}
