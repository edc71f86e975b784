/*
 * Backs a configurable UI component whose settings live as attributes on an XML node. init reads
 * them, falling back to defaults and address-less KNX groups, and finds an optional
 * SysChronoSwitch by matching its index against the objects returned by searchObjByType. Property
 * setters write each change back to my_node and, for visual settings, forward it to the UI through
 * proxy_call. generateCommunicationObj maps the group addresses to communication objects, records
 * their indices as attributes on the output element and registers the value-set object with the
 * linked scheduler. The property grid shows chrono_obj only while has_time_schedule is true.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using System.Collections;
using System.Windows.Forms;
using sysComponents;
using UIComponents.Resources;

namespace UIComponents
{
    [UIComponentPriority(0, 20)]
    public class UIRoller : UIflashObj
    {
        private int _grtype;
        private bool _use_background;
        /// <summary>
        /// No XML attribute is read for this: init always resets it to st_open, and the vis_state
        /// setter does not write it to my_node.
        /// </summary>
        private UIRollerVisualState _vis_state;
        private KnxWriteGroup _move_group;
        private KnxWriteGroup _stop_group;
        private KnxWriteGroup _value_set_group;
        /// <summary>
        /// Unlike the three write groups, this group may hold several addresses, and
        /// generateCommunicationObj maps all of them onto one communication object.
        /// </summary>
        private KnxReadGroup _value_fb_group;
        private bool _inverted_use;

        #region Scheduled object
        private bool _has_time_schedule;
        private SysChronoSwitch _chrono_obj;
        /// <summary>
        /// -1 means no scheduler index is configured; init compares it with each
        /// SysChronoSwitch.index.
        /// </summary>
        private int _chrono_obj_index;
        #endregion

        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            // The base initialisation runs before the component reads its own attributes from
            // XmlCfg.
            base.init(XmlCfg, page, funct);
            this._vis_state = UIRollerVisualState.st_open;

            // Only "1" or exactly "True" count as true. Any other text, including lowercase
            // "true", gives false; the setter writes "True"/"False", so saved values read back
            // correctly.
            if (XmlCfg.Attributes["use_background"] != null)
                _use_background = XmlCfg.Attributes["use_background"].Value.ToString() == "1" || XmlCfg.Attributes["use_background"].Value.ToString() == "True" ? true : false;
            else
                _use_background = false;

            // Int32.Parse throws on non-numeric text, which aborts init.
            if (XmlCfg.Attributes["gr_type"] != null)
                _grtype = Int32.Parse(XmlCfg.Attributes["gr_type"].Value);
            else
                _grtype = 0;

            // When an attribute is absent, the group is created without an address. After init
            // none of the four group fields is null, and HasKNXGroup depends on that.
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

            // bool.Parse accepts "True"/"False" in any letter case but throws on "1", unlike the
            // use_background parsing above.
            if (XmlCfg.Attributes["inverted_use"] != null)
                _inverted_use = bool.Parse(XmlCfg.Attributes["inverted_use"].Value);
            else
                _inverted_use = false;

            #region Scheduling on Chrono objects
            _has_time_schedule = false;
            // If the text cannot be parsed, TryParse writes false, so scheduling stays disabled.
            if (XmlCfg.Attributes["has_time_schedule"] != null)
                bool.TryParse(XmlCfg.Attributes["has_time_schedule"].Value, out _has_time_schedule);

            _chrono_obj_index = -1;
            // If parsing fails, TryParse writes 0, not -1, so an unreadable chrono_index matches a
            // scheduler whose index is 0.
            if (XmlCfg.Attributes["chrono_index"] != null)
                int.TryParse(XmlCfg.Attributes["chrono_index"].Value, out this._chrono_obj_index);

            List<Object> all_sch_obj = searchObjByType(typeof(SysChronoSwitch), true);
            // The loop keeps the first scheduler with a matching index. If none matches,
            // _chrono_obj keeps its existing value, which is null on a new object.
            foreach (SysChronoSwitch tmp_obj in all_sch_obj)
            {
                if (tmp_obj.index == this._chrono_obj_index)
                {
                    this._chrono_obj = tmp_obj;
                    break;
                }
            }
            #endregion

            // This also refreshes the grid, so chrono_obj is shown only when scheduling is
            // enabled.
            this.updatePropertyEditorWhenSelected();
        }

        public override bool SupportLabelFromEts()
        {
            return true;
        }

        public override bool SupportTextFromLabel()
        {
            return true;
        }

        public override void SetLabelFromETS()
        {
            // Any exception in the lookup is swallowed and the current name stays unchanged.
            try
            {
                if (move_group != null && commonDefs.ets_node != null)
                {
                    if (move_group.addresses.Count > 0)
                    {
                        // The search looks only at the first move address, recursively through the
                        // whole ETS tree.
                        TreeNode[] nodes = commonDefs.ets_node.Nodes.Find(move_group.addresses[0], true);
                        if (nodes.Length > 0)
                        {
                            // The name is the text after the first space. For example, "1/2/3
                            // Blind" gives "Blind". With no space, IndexOf returns -1, startIndex
                            // becomes 0 and the whole text is used.
                            int startIndex = nodes[0].Text.IndexOf(' ');
                            startIndex++; //skip space
                            // Text that is empty or ends in its first space leaves nothing to
                            // take, so the name is not changed.
                            if (nodes[0].Text.Length > startIndex)
                            {
                                this._name = nodes[0].Text.Substring(startIndex);
                                base.SetLabelFromETS();
                                this.propEditorRefresh();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();
            // Reflection sets the private field named by Utilities.BrowsableField inside the
            // BrowsableAttribute of the Scala property, which forces Scala to be shown in the
            // grid.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            fieldToChange.SetValue(attribute, true);  

            UpdatePropertyGridVisibleItems();
        }

        /// <summary>
        /// No resources are reported, and getImagesForWeb passes on the same null.
        /// </summary>
        public override ArrayList getUsedResources()
        {
            return null;
        }

        public override System.Collections.ArrayList getImagesForWeb()
        {
            return this.getUsedResources();
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            XmlElement ogget = (XmlElement)oggetto;
            XmlDocument doc = oggetto.OwnerDocument;

            CommunicationObject comm_obj;
            CommunicationObject value_obj = null;
            // Only the first address of each write group is mapped. A null result returns false at
            // once, and attributes already set on ogget stay in place.
            if (_move_group != null)
            {
                if (_move_group.addresses.Count > 0)
                {
                    comm_obj = GenericComponent.KnxGroupIntoCommObjExt(_move_group.addresses[0], CommunicationObject.ObjFunctionType.ON_OFF_CMD, comm_objects, ets_coll);
                    if (comm_obj != null)
                    {
                        ogget.SetAttribute("move_comm_obj", comm_obj._index.ToString());
                    }
                    else
                        return false;
                }
            }

            if (_stop_group != null)
            {
                if (_stop_group.addresses.Count > 0)
                {
                    comm_obj = GenericComponent.KnxGroupIntoCommObjExt(_stop_group.addresses[0], CommunicationObject.ObjFunctionType.ON_OFF_CMD, comm_objects, ets_coll);
                    if (comm_obj != null)
                    {
                        ogget.SetAttribute("stop_comm_obj", comm_obj._index.ToString());
                    }
                    else
                        return false;
                }
            }


            if (_value_set_group != null)
            {
                if (_value_set_group.addresses.Count > 0)
                {
                    comm_obj = GenericComponent.KnxGroupIntoCommObjExt(_value_set_group.addresses[0], CommunicationObject.ObjFunctionType.VAL_P_CMD, comm_objects, ets_coll);
                    if (comm_obj != null)
                    {
                        ogget.SetAttribute("value_comm_obj", comm_obj._index.ToString());
                        // The value-set object is kept so it can be registered with the scheduler
                        // further down.
                        value_obj = comm_obj;
                    }
                    else
                        return false;
                }
            }

            if (_value_fb_group != null)
            {
                if (_value_fb_group.addresses.Count > 0)
                {
                    comm_obj = GenericComponent.KnxGroupIntoCommObjExt(_value_fb_group.addresses[0], CommunicationObject.ObjFunctionType.VAL_P_STATE, comm_objects, ets_coll, null, _value_fb_group.addresses.Count > 1);
                    if (comm_obj != null)
                    {
                        ogget.SetAttribute("value_fb_comm_obj", comm_obj._index.ToString());
                    }
                    else
                        return false;

                    //remainig addresses as telegram
                    for (int i = 1; i < _value_fb_group.addresses.Count; i++)
                    {
                        // Each further feedback address is mapped with the first object passed in.
                        // Getting back any other object counts as failure, so all feedback
                        // addresses must share one communication object.
                        CommunicationObject tmp_comm_obj = GenericComponent.KnxGroupIntoCommObjExt(_value_fb_group.addresses[i], CommunicationObject.ObjFunctionType.VAL_P_STATE, comm_objects, ets_coll, comm_obj, true);
                        if (tmp_comm_obj != comm_obj)
                            return false;
                    }
                }
            }



            // Scheduling is wired only when it is enabled and a scheduler was found by init or
            // chosen in the grid.
            if (this._has_time_schedule && this._chrono_obj != null)
            {
                //utilizzo il comm obj principale
                if (this._chrono_obj._main_comm_object != null)
                {
                    ogget.SetAttribute("schedule_comm_obj", this._chrono_obj._main_comm_object._index.ToString());
                }

                //aggiungo la lumi alla lista dei sw observers del comm obj dell'oggetto di scheduling
                if (value_obj != null)
                {
                    // The value-set object is added to the scheduler's switch objects, keyed by
                    // its index. The Contains check keeps the same index from being added twice.
                    if (this._chrono_obj._switch_comm_objects != null && !this._chrono_obj._switch_comm_objects.Contains(value_obj._index))
                        this._chrono_obj._switch_comm_objects.Add(value_obj._index, value_obj);
                }
            }

            return true;
        }

        /// <summary>
        /// The four groups are checked in order, with no null checks, so this relies on init having
        /// created them.
        /// </summary>
        public override bool HasKNXGroup(string knxGroup)
        {
            if (_move_group.hasKNXGroup(knxGroup))
                return true;
            if (_stop_group.hasKNXGroup(knxGroup))
                return true;
            if (_value_set_group.hasKNXGroup(knxGroup))
                return true;

            if (_value_fb_group.hasKNXGroup(knxGroup))
                return true;

            return false;
        }

        #region UI property editor handling

        private void UpdatePropertyGridVisibleItems()
        {
            //for chrono switchiung
            PropertyDescriptor switchDescriptor = TypeDescriptor.GetProperties(this)["chrono_obj"];
            // This uses the same reflection step as for Scala: chrono_obj becomes browsable
            // exactly when _has_time_schedule is true, and the refresh makes the change visible.
            BrowsableAttribute switchAttribute = (BrowsableAttribute)switchDescriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo switchFieldToChange = switchAttribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            switchFieldToChange.SetValue(switchAttribute, this._has_time_schedule);

            this.propEditorRefresh();
        }
        #endregion

        #region UI Property handling

        [PropertyOrderAttribute(10)]
        [IgnoreSetUndo]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [Browsable(true)]
        public UIRollerVisualState vis_state
        {
            set
            {
                // The enum's integer value is sent to the UI under "visu_state". It is not stored
                // in my_node.
                this._vis_state = value;
                string att_value = ((int)value).ToString();
                this.proxy_call("TO_UI_setObjAttribute", "visu_state", att_value);
            }
            get
            {
                return _vis_state;
            }
        }

        [PropertyOrder(15)]
        [Browsable(true)]
        [TypeConverter(typeof(ImageTypeConverter))]
        [Editor(typeof(ImageSelEditor), typeof(UITypeEditor))]
        public int gr_type
        {
            get { return _grtype; }
            set
            {
                // The value is stored in XML and sent to the UI under the same name, gr_type.
                _grtype = value;
                string att_value = (value).ToString();
                (this.my_node as XmlElement).SetAttribute("gr_type", att_value);

                this.proxy_call("TO_UI_setObjAttribute", "gr_type", att_value);
            }
        }

        [PropertyOrder(16)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool use_background
        {
            get { return _use_background; }
            set
            {
                this._use_background = value;
                (this.my_node as XmlElement).SetAttribute("use_background", (value).ToString());
                string att_value = (value).ToString();
                // The UI key is "use_backg", while the XML attribute is "use_background".
                this.proxy_call("TO_UI_setObjAttribute", "use_backg", att_value);
            }
        }

        [PropertyOrder(30)]
        [Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Browsable(true)]
        public KnxWriteGroup move_group
        {
            get { return _move_group; }
            set
            {
                // A null assignment is ignored and the previous group is kept; the other three
                // group setters follow the same rule.
                if (value != null)
                {
                    this._move_group = value;
                    (this.my_node as XmlElement).SetAttribute("ETS_move_group", value.ToString());
                    // A new move group renames the component from the ETS tree only if no label
                    // has been set yet.
                    if (!this._label_already_set)
                    {
                        this.SetLabelFromETS();
                    }
                }
            }
        }

        [Browsable(true)]
        [PropertyOrderAttribute(31)]
        [Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        public KnxWriteGroup stop_group
        {
            get { return _stop_group; }
            set
            {
                if (value != null)
                {
                    this._stop_group = value;
                    (this.my_node as XmlElement).SetAttribute("ETS_stop_group", value.ToString());
                }
            }
        }
        [Browsable(true)]
        [PropertyOrder(32)]
        [Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        public KnxWriteGroup value_set_group
        {
            get { return _value_set_group; }
            set
            {
                if (value != null)
                {
                    this._value_set_group = value;
                    (this.my_node as XmlElement).SetAttribute("ETS_value_set_group", value.ToString());
                }
            }
        }

        [Browsable(true)]
        [PropertyOrder(33)]
        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        public KnxReadGroup value_fb_group
        {
            get { return _value_fb_group; }
            set
            {
                if (value != null)
                {
                    this._value_fb_group = value;
                    (this.my_node as XmlElement).SetAttribute("ETS_value_fb_group", value.ToString());
                }
            }
        }

        [PropertyOrder(40)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool inverted_use
        {
            get { return _inverted_use; }
            set
            {
                // The value is saved as "True"/"False", which bool.Parse in init reads back; it is
                // not sent to the UI.
                this._inverted_use = value;
                (this.my_node as XmlElement).SetAttribute("inverted_use", (value).ToString());
            }
        }

        #region Scheduling Handler
        [PropertyOrder(50)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool has_time_schedule
        {
            get { return _has_time_schedule; }
            set
            {
                this._has_time_schedule = value;
                (this.my_node as XmlElement).SetAttribute("has_time_schedule", (value).ToString());

                // Changing this value shows or hides chrono_obj in the grid right away.
                this.UpdatePropertyGridVisibleItems();
            }
        }

        [PropertyOrder(51)]
        [TypeConverter(typeof(UIChronoSwitchConverter))]
        [Browsable(true)]
        public SysChronoSwitch chrono_obj
        {
            get { return _chrono_obj; }
            set 
            {
                // Only schedulers whose value_type is VALUE are accepted. For any other scheduler
                // a message is shown and the current link is left unchanged.
                if (value.value_type != SysChronoSwitchValue.VALUE)
                {
                    MessageBox.Show(_name + " : " + Resources.UIRoller.sysChrono_incompatible);
                    return;
                }

                // The link is saved by the scheduler's index, which init uses to find the object
                // again.
                this._chrono_obj = value;
                (this.my_node as XmlElement).SetAttribute("chrono_index", this._chrono_obj.index.ToString());
            }
        }
        #endregion
        #endregion
    }
}
