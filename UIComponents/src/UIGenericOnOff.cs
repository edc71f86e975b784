/*
 * Implements a designer component for an on/off control tied to KNX group addresses, whose
 * settings live as attributes on an XML node. init reads those attributes into fields, filling in
 * defaults. It then looks up the chrono and calendar switch objects by index and sets which
 * property-grid rows are visible. Each property setter updates its field, writes the value back to
 * the XML node and, for visual settings, forwards it through proxy_call. generateCommunicationObj
 * turns the write and feedback group addresses into communication objects and records their
 * indexes on the output element. It also registers the on/off object with the selected chrono or
 * calendar switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
namespace UIComponents
{
    /// <summary>
    /// On/off component. Every field below is loaded in init and kept in step with the XML node by
    /// the matching property setter, so a new setting needs a read in init, a field and a setter
    /// that writes the same attribute name.
    /// </summary>
    [UIComponentPriority(50, 12)]  
    public class UIGenericOnOff : UIflashObj
    {
        private UIGenericOnOffAccType _acctype;
        private Boolean _use_background;
        private KnxWriteGroup _on_off_group;
        private KnxReadGroup _on_off_fb_group;
        private string _icon_on;
        private string _icon_off;
        /// <summary>
        /// Never written to XML; init and updatePropertyEditorWhenSelected reset it to off, and its
        /// setter only forwards the state through proxy_call.
        /// </summary>
        private UIGenericOnOffVisState _vis_state;
        private Boolean _custom_image;
        private string _file_for_off;
        private string _file_for_on;
        /// <summary>
        /// -1 means no resource is assigned; getUsedResources skips -1 entries.
        /// </summary>
        private int _file_for_off_res;
        private int _file_for_on_res;
        private bool _has_time_schedule;
        /// <summary>
        /// Resolved in init by matching chrono_index against the index of each SysChronoSwitch
        /// found; stays null when nothing matches.
        /// </summary>
        private sysComponents.SysChronoSwitch _chrono_switch;
        /// <summary>
        /// -1 when the attribute is absent, but int.TryParse sets 0 on malformed text, so
        /// chrono_index="abc" ends up matching a switch with index 0.
        /// </summary>
        private int _chrono_switch_index;
        private sysComponents.SysCalendarSwitch _calendar_switch;
        private int _calendar_switch_index;
        /// <summary>
        /// Assigned only when the chrono_type attribute exists; otherwise it keeps the enum's
        /// default value.
        /// </summary>
        private UIChronoType _chrono_type;
        private bool _use_buttons;

        public override void init(XmlNode XmlCfg, int page_index, int funct_index)
        {
            base.init(XmlCfg, page_index, funct_index);
            _vis_state = UIGenericOnOffVisState.off;
            if (XmlCfg.Attributes["acc_type"] != null)
            {
                // int.Parse throws on non-numeric text, and the acc_type setter writes the integer
                // value, so the stored form is always a number.
                _acctype = (UIGenericOnOffAccType)int.Parse(XmlCfg.Attributes["acc_type"].Value.ToString());
            }
            else
            {
                _acctype = UIGenericOnOffAccType.on_off_NA;
            }
            _custom_image = false;
            if (XmlCfg.Attributes["custom_image"] != null)
            {
                // Only the exact strings "1" and "True" give true; the custom_image setter writes
                // bool.ToString() ("True"/"False"), so its own output round-trips.
                _custom_image = (XmlCfg.Attributes["custom_image"].Value.ToString() == "1" || XmlCfg.Attributes["custom_image"].Value.ToString() == "True");
            }
            if (XmlCfg.Attributes["file_for_off"] != null)
            {
                _file_for_off = XmlCfg.Attributes["file_for_off"].Value.ToString();
            }
            else
            {
                // Absent attributes give empty strings here, while turning custom_image off sets
                // these fields to null instead.
                _file_for_off = "";
            }
            if (XmlCfg.Attributes["file_for_on"] != null)
            {
                _file_for_on = XmlCfg.Attributes["file_for_on"].Value.ToString();
            }
            else
            {
                _file_for_on = "";
            }
            if (XmlCfg.Attributes["file_for_off_res"] != null)
            {
                // -1 is the no-resource marker also used by getUsedResources and the custom_image
                // setter.
                _file_for_off_res = int.Parse(XmlCfg.Attributes["file_for_off_res"].Value.ToString());
            }
            else
            {
                _file_for_off_res = -1;
            }
            if (XmlCfg.Attributes["file_for_on_res"] != null)
            {
                _file_for_on_res = int.Parse(XmlCfg.Attributes["file_for_on_res"].Value.ToString());
            }
            else
            {
                _file_for_on_res = -1;
            }

            _use_background = false;
            if (XmlCfg.Attributes["use_background"] != null)
            {
                // Same "1"/"True" test as custom_image; AdditionalInitToXmlElem writes "1" for new
                // elements, which reads back as true.
                _use_background = (XmlCfg.Attributes["use_background"].Value.ToString() == "1" || XmlCfg.Attributes["use_background"].Value.ToString() == "True");
            }
            if (XmlCfg.Attributes["icon_for_on"] != null)
            {
                _icon_on = XmlCfg.Attributes["icon_for_on"].Value.ToString();
            }
            else
                _icon_on = "";
            if (XmlCfg.Attributes["icon_for_off"] != null)
            {
                _icon_off = XmlCfg.Attributes["icon_for_off"].Value.ToString();
            }
            else
                _icon_off = "";
            // A group object is built even without an address, so after init _on_off_group is
            // non-null and later code relies on its addresses count instead.
            if (XmlCfg.Attributes["ETS_on_off_group"] != null)
                _on_off_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_on_off_group"].Value);
            else
                _on_off_group = new KnxWriteGroup(true);
            if (XmlCfg.Attributes["ETS_on_off_fb_group"] != null)
                _on_off_fb_group = new KnxReadGroup(true, XmlCfg.Attributes["ETS_on_off_fb_group"].Value);
            else
                _on_off_fb_group = new KnxReadGroup(true);
            // bool.Parse accepts "True"/"False" in any case but throws on "1", unlike the
            // custom_image and use_background checks above.
            if (XmlCfg.Attributes["use_buttons"] != null)
                _use_buttons = bool.Parse(XmlCfg.Attributes["use_buttons"].Value);
            else
                _use_buttons = false;

            // A missing attribute leaves _chrono_type untouched rather than resetting it.
            if (XmlCfg.Attributes["chrono_type"] != null)
                _chrono_type = (UIChronoType)int.Parse(XmlCfg.Attributes["chrono_type"].Value);

            _has_time_schedule = false;
            if (XmlCfg.Attributes["has_time_schedule"] != null)
            {
                // bool.TryParse leaves false on unreadable text, matching the default set just
                // above.
                bool.TryParse(XmlCfg.Attributes["has_time_schedule"].Value, out _has_time_schedule);
            }
            _chrono_switch_index = -1;
            if (XmlCfg.Attributes["chrono_index"] != null)
            {
                // On parse failure TryParse overwrites the -1 default with 0.
                int.TryParse(XmlCfg.Attributes["chrono_index"].Value, out _chrono_switch_index);
            }
            _calendar_switch_index = -1;
            if (XmlCfg.Attributes["calendar_index"] != null)
            {
                int.TryParse(XmlCfg.Attributes["calendar_index"].Value, out _calendar_switch_index);
            }

            //now load chrono and calendar switches
            List<object> chronos = searchObjByType(typeof(sysComponents.SysChronoSwitch), true);
            // The first switch with a matching index wins; if none matches, the field keeps its
            // earlier value.
            foreach (sysComponents.SysChronoSwitch chrono in chronos)
            {
                if (chrono.index == _chrono_switch_index)
                {
                    _chrono_switch = chrono;
                    break;
                }
            }

            // Calendar switches are matched the same way, against calendar_index.
            List<object> calendars = searchObjByType(typeof(sysComponents.SysCalendarSwitch), true);
            foreach (sysComponents.SysCalendarSwitch calendar in calendars)
            {
                if (calendar.index == _calendar_switch_index)
                {
                    _calendar_switch = calendar;
                    break;
                }
            }

            // Must run last, because the grid visibility it sets depends on _custom_image,
            // _has_time_schedule and _chrono_type loaded above.
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Defaults for a newly created element: acc_type 0 and use_background "1", which init
        /// reads as true.
        /// </summary>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            elem.SetAttribute("acc_type", "", "0");
            elem.SetAttribute("use_background", "", "1");
            return true;
        }

        /// <summary>
        /// True when either the write group or the feedback group contains the address; null groups
        /// are skipped.
        /// </summary>
        public override bool HasKNXGroup(string knxGroup)
        {
            if (_on_off_group != null && _on_off_group.hasKNXGroup(knxGroup))
                return true;
            if (_on_off_fb_group != null && _on_off_fb_group.hasKNXGroup(knxGroup))
                return true;
            return false;
        }
        public override bool SupportLabelFromEts() { return true; }
        public override bool SupportTextFromLabel() { return true; }

        /// <summary>
        /// Names the component from the ETS tree node whose key equals the first write address,
        /// keeping the text after its first space. Example: "1/2/3 Kitchen light" gives IndexOf 5,
        /// i 6, name "Kitchen light". Without a space IndexOf is -1, so i is 0 and the whole text
        /// is used; text ending in that space leaves the name unchanged.
        /// </summary>
        public override void SetLabelFromETS()
        {
            try
            {
                if ((_on_off_group != null) && commonDefs.ets_node != null && _on_off_group.addresses.Count > 0)
                {
                    // TreeNodeCollection.Find with true searches all descendants, matching the
                    // node Name key.
                    TreeNode[] ns = commonDefs.ets_node.Nodes.Find(_on_off_group.addresses[0], true);
                    if (ns.Length > 0)
                    {
                        int i = ns[0].Text.IndexOf(' ');
                        i++;
                        if (ns[0].Text.Length > i)
                        {
                            _name = ns[0].Text.Substring(i);
                            base.SetLabelFromETS();
                            propEditorRefresh();
                        }
                    }
                }
            }
            catch
            {
                //errors. avoid set label
            }
        }

        /// <summary>
        /// Each time the component is selected, the "Scala" row is forced visible, vis_state goes
        /// back to off and the other rows are recomputed.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();

            PropertyDescriptor mod = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            // BrowsableAttribute has no setter, so its private field named by
            // Utilities.BrowsableField is changed through reflection on the instance the property
            // descriptor returns.
            System.Reflection.FieldInfo isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            isBrowsable.SetValue(attr, true);
            _vis_state = UIGenericOnOffVisState.off;
            UpdatePropertyGridVisibleItems();
        }

        /// <summary>
        /// Adds communication objects for this component to comm_objects and writes their indexes
        /// onto the output element. Returns false as soon as any address cannot be turned into an
        /// object; attributes already set on the element stay.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, System.Collections.ArrayList comm_objects, System.Collections.Hashtable ets_coll)
        {
            XmlElement my_element = (XmlElement)oggetto;
            CommunicationObject obj = null;
            CommunicationObject obj2 = null;

            if (_on_off_group != null && _on_off_group.addresses.Count > 0)
            {
                // Write groups marked internal_use get the int_on_off function type; all others
                // get on_off.
                if (_on_off_group.internal_use == true)
                    obj = GenericComponent.KnxGroupIntoCommObjExt(_on_off_group.addresses[0], CommunicationObject.ObjFunctionType.int_on_off, comm_objects, ets_coll, null, false);
                else
                    obj = GenericComponent.KnxGroupIntoCommObjExt(_on_off_group.addresses[0], CommunicationObject.ObjFunctionType.on_off, comm_objects, ets_coll, null, false);
                if (obj != null)
                {
                   my_element.SetAttribute("on_off_comm_obj", obj._index.ToString());
                    // obj is reused for the feedback object below, so obj2 keeps the write object
                    // for the chrono/calendar registration.
                    obj2 = obj;
                }
                else
                {
                    return false;
                }
            }
            if (_on_off_fb_group != null && _on_off_fb_group.addresses.Count>0)
            {
                // The last argument is true when the feedback group has more than one address, so
                // the first object can take the extra ones.
                obj = GenericComponent.KnxGroupIntoCommObjExt(_on_off_fb_group.addresses[0], CommunicationObject.ObjFunctionType.on_off_feedback, comm_objects, ets_coll, null, _on_off_fb_group.addresses.Count > 1);
                if (obj != null)
                {
                    my_element.SetAttribute("on_off_fb_comm_obj", obj._index.ToString());
                }
                else
                {
                    return false;
                }
                // Extra feedback addresses are merged into the first feedback object by passing it
                // in; getting back any other object counts as failure.
                for (int t = 1; t < _on_off_fb_group.addresses.Count; t++)
                {
                    CommunicationObject returnObj= GenericComponent.KnxGroupIntoCommObjExt(_on_off_fb_group.addresses[t], CommunicationObject.ObjFunctionType.on_off_feedback, comm_objects, ets_coll, obj, true);
                    if (returnObj != obj)
                        return false;
                }
            }

            //chrono switch
            if (_has_time_schedule)
            {
                // Only one schedule source is used, chosen by chrono_type; no registration happens
                // when the matching switch was not resolved.
                if (_chrono_type == UIChronoType.ChronoSwitch)
                {
                    if (_chrono_switch != null)
                    {
                        if (_chrono_switch._main_comm_object != null)
                        {
                            my_element.SetAttribute("chrono_main_comm_obj", _chrono_switch._main_comm_object._index.ToString());
                        }

                        if (obj2 != null)
                        {
                            // Keyed by the write object's index; the Contains check stops a
                            // duplicate key when generation runs more than once.
                            if (_chrono_switch._switch_comm_objects != null && (!_chrono_switch._switch_comm_objects.Contains(obj2._index)))
                            {
                                _chrono_switch._switch_comm_objects.Add(obj2._index, obj2);
                            }
                        }

                    }
                }
                else if (_chrono_type == UIChronoType.Calendar)
                {
                    if (_calendar_switch != null)
                    {
                        if (_calendar_switch._main_comm_object != null)
                        {
                            my_element.SetAttribute("calendar_main_comm_obj", _calendar_switch._main_comm_object._index.ToString());
                        }
                        if (obj2 != null)
                        {
                            if (_calendar_switch._switch_comm_objects != null && (!_calendar_switch._switch_comm_objects.Contains(obj2._index)))
                            {
                                // Calendar entries wrap the write object together with the
                                // component name, unlike chrono entries, which store the object
                                // itself.
                                _calendar_switch._switch_comm_objects.Add(obj2._index, new sysComponents.SysCalendarObject(_name, obj2));
                            }
                        }

                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Shows or hides property-grid rows to match the current settings, using the same
        /// reflection on BrowsableAttribute as updatePropertyEditorWhenSelected, then refreshes the
        /// editor.
        /// </summary>
        private void UpdatePropertyGridVisibleItems()
        {
            PropertyDescriptor mod = TypeDescriptor.GetProperties(this)["has_time_schedule"];
            BrowsableAttribute attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            System.Reflection.FieldInfo isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // The has_time_schedule row is shown in every case.
            isBrowsable.SetValue(attr, true);
            if (_has_time_schedule)
            {

                mod = TypeDescriptor.GetProperties(this)["chrono_type"];
                attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                isBrowsable.SetValue(attr, true);

                // With a schedule, chrono_type is shown, and only the switch row matching it is
                // shown: ChronoSwitch shows chrono_switch, and any other type shows
                // calendar_switch.
                if (_chrono_type == UIComponents.UIChronoType.ChronoSwitch)
                {
                    mod = TypeDescriptor.GetProperties(this)["chrono_switch"];
                    attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                    isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    isBrowsable.SetValue(attr, true);

                    mod = TypeDescriptor.GetProperties(this)["calendar_switch"];
                    attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                    isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    isBrowsable.SetValue(attr, false);
                }
                else
                {
                    mod = TypeDescriptor.GetProperties(this)["chrono_switch"];
                    attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                    isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    isBrowsable.SetValue(attr, false);

                    mod = TypeDescriptor.GetProperties(this)["calendar_switch"];
                    attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                    isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    isBrowsable.SetValue(attr, true);
                }
            }
            else
            {
                // Without a schedule, all three schedule rows are hidden.
                mod = TypeDescriptor.GetProperties(this)["chrono_type"];
                attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                isBrowsable.SetValue(attr, false);


                mod = TypeDescriptor.GetProperties(this)["chrono_switch"];
                attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                isBrowsable.SetValue(attr, false);


                mod = TypeDescriptor.GetProperties(this)["calendar_switch"];
                attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
                isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                isBrowsable.SetValue(attr, false);
            }

            // Custom images show the two file pickers and hide icon_off, icon_on and
            // use_background; otherwise the opposite rows are shown.
            mod = TypeDescriptor.GetProperties(this)["file_for_on"];
            attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            isBrowsable.SetValue(attr, _custom_image);

            mod = TypeDescriptor.GetProperties(this)["file_for_off"];
            attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            isBrowsable.SetValue(attr, _custom_image);

            mod = TypeDescriptor.GetProperties(this)["icon_off"];
            attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            isBrowsable.SetValue(attr, !_custom_image);

            mod = TypeDescriptor.GetProperties(this)["icon_on"];
            attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            isBrowsable.SetValue(attr, !_custom_image);

            mod = TypeDescriptor.GetProperties(this)["use_background"];
            attr = (BrowsableAttribute)mod.Attributes[typeof(BrowsableAttribute)];
            isBrowsable = attr.GetType().GetField(commComponents.Utilities.BrowsableField,
              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            isBrowsable.SetValue(attr, !_custom_image);
            TypeDescriptor.GetProperties(this);
            // Redraws the property editor so the visibility changes take effect.
            propEditorRefresh();
        }

        /// <summary>
        /// Returns null, not an empty list, when custom images are off. Otherwise it lists the
        /// assigned resource indexes: on 4 and off -1 gives [4].
        /// </summary>
        public override System.Collections.ArrayList getUsedResources()
        {
            if (_custom_image)
            {
                System.Collections.ArrayList ret = new System.Collections.ArrayList();
                if (_file_for_on_res != -1)
                    ret.Add(_file_for_on_res);
                if (_file_for_off_res != -1)
                    ret.Add(_file_for_off_res);

                return ret;
            }
            else
                return null;
        }
        //---------------- properties ---------------
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(10)]
        [Browsable(true)]
        public UIGenericOnOffAccType acc_type
        {
            get 
            { 
                return _acctype; 
            }
            set 
            { 
                // Stored and forwarded as the integer value, the same form init parses.
                _acctype = value;
                string new_val;
                new_val = ((int)value).ToString();
                ((XmlElement)my_node).SetAttribute("acc_type", new_val);
                // The UI side receives the same attribute name and value as the XML.
                proxy_call("TO_UI_setObjAttribute", new object[] { "acc_type", new_val });
            }
        }

        [TypeConverter(typeof(MyBoolConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(11)]
        [Browsable(true)]
        public Boolean custom_image
        {
            get
            {
                return _custom_image;
            }
            set
            {
                // Writes "True"/"False", which init accepts.
                _custom_image = value;
                ((XmlElement)my_node).SetAttribute("custom_image", value.ToString());
                proxy_call("TO_UI_setObjAttribute", new object[] { "custom_image", value.ToString() });
                // Turning custom images off clears both file fields and removes their four
                // attributes, so init will not reload old files or report their resources.
                if (_custom_image == false)
                {
                    //remove attributes
                    _file_for_on = null;
                    _file_for_off = null;
                    _file_for_off_res = -1;
                    _file_for_on_res = -1;
                    XmlAttribute att = null;
                    att = my_node.Attributes["file_for_on"];
                    if (att != null)
                        my_node.Attributes.Remove(att);
                    att = null;
                    att = my_node.Attributes["file_for_off"];
                    if (att != null)
                        my_node.Attributes.Remove(att);
                    att = null;
                    att = my_node.Attributes["file_for_on_res"];
                    if (att != null)
                        my_node.Attributes.Remove(att);
                    att = null;
                    att = my_node.Attributes["file_for_off_res"];
                    if (att != null)
                        my_node.Attributes.Remove(att);
                    att = null;
                }
                else
                {
                    // Goes through the property, not the field, so the change is also written to
                    // XML and forwarded.
                    use_background = false;
                }
                // Swaps the file rows and icon rows in the grid.
                UpdatePropertyGridVisibleItems();
            }
        }

        [commComponents.GlobalizedPropertyGrid.PropertyOrder(12)]
        [Browsable(true)]
        [Editor(typeof(commComponents.MyImageFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string file_for_off
        {
            get
            {
                return _file_for_off;
            }
            set
            {
                // validateNewFile decides whether the file is accepted and supplies its resource
                // index; a rejected file leaves the field, the resource and the XML unchanged.
                int new_res = -1;
                if (validateNewFile(value, ref new_res))
                {
                    _file_for_off = value;
                    _file_for_off_res = new_res;
                    ((XmlElement)my_node).SetAttribute("file_for_off", value);
                    ((XmlElement)my_node).SetAttribute("file_for_off_res", new_res.ToString());
                    // The UI is sent the resource index, not the file path.
                    proxy_call("TO_UI_setObjAttribute", new object[] { "file_for_off", new_res.ToString() });
                }
            }
        }

        [commComponents.GlobalizedPropertyGrid.PropertyOrder(13)]
        [Browsable(true)]
        [Editor(typeof(commComponents.MyImageFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string file_for_on
        {
            get
            {
                return _file_for_on;
            }
            set
            {
                int new_res = -1;
                if (validateNewFile(value, ref new_res))
                {
                    _file_for_on = value;
                    _file_for_on_res = new_res;
                    ((XmlElement)my_node).SetAttribute("file_for_on", value);
                    ((XmlElement)my_node).SetAttribute("file_for_on_res", new_res.ToString());
                    // As for file_for_off, the UI is sent the resource index rather than the path.
                    proxy_call("TO_UI_setObjAttribute", new object[] { "file_for_on", new_res.ToString() });
                }
            }
        }
        [TypeConverter(typeof(MyBoolConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(15)]
        [Browsable(true)]
        public Boolean use_background
        {
            get 
            { 
                return _use_background; 
            }
            set 
            { 
                _use_background = value;
                ((XmlElement)my_node).SetAttribute("use_background", value.ToString());
                // The UI key is "use_backg" while the XML attribute is "use_background".
                proxy_call("TO_UI_setObjAttribute", new object[] { "use_backg", value.ToString() });
            }
        }

        [commComponents.GlobalizedPropertyGrid.PropertyOrder(20)]
        [Browsable(true)]
        [TypeConverter(typeof(FontTypeConverter))]
        [Editor(typeof(commComponents.FontSelEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public string icon_off
        {
            get
            {
                return _icon_off;
            }
            set 
            {
                // Saved under "icon_for_off", the name init reads back.
                _icon_off = value;
                ((XmlElement)my_node).SetAttribute("icon_for_off", _icon_off);
                proxy_call("TO_UI_setObjAttribute", new object[] { "icon_for_off", _icon_off });
            }
        }
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(21)]
        [Browsable(true)]
        [TypeConverter(typeof(FontTypeConverter))]
        [Editor(typeof(commComponents.FontSelEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string icon_on
        {
            get
            {
                return _icon_on;
            }
            set
            {
                // Saved under "icon_for_on", the name init reads back.
                _icon_on = value;
                ((XmlElement)my_node).SetAttribute("icon_for_on", _icon_on);
                proxy_call("TO_UI_setObjAttribute", new object[] { "icon_for_on", _icon_on });
            }
        }

        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(30)]
        [Browsable(true)]
        [commComponents.GlobalizedPropertyGrid.IgnoreSetUndoAttribute]
        public UIGenericOnOffVisState vis_state
        {
            get { return _vis_state; }
            set
            {
                // Only forwarded as an integer under "visu_state"; nothing is saved, and
                // reselecting the component resets it to off.
                _vis_state = value;
                string new_val;
                new_val = ((int)value).ToString();
                proxy_call("TO_UI_setObjAttribute", new object[] { "visu_state", new_val });
            }
        }

        [TypeConverter(typeof(MyBoolConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(35)]
        [Browsable(true)]
        public Boolean has_time_schedule
        {
            get
            {
                return _has_time_schedule;
            }
            set
            {
                // Saved to XML but not forwarded through proxy_call; the grid refresh shows or
                // hides the schedule rows.
                _has_time_schedule = value;
                ((XmlElement)my_node).SetAttribute("has_time_schedule", value.ToString());
                UpdatePropertyGridVisibleItems();
            }
        }

        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(36)]
        [Browsable(true)]
        public UIComponents.UIChronoType chrono_type
        {
            get
            {
                return _chrono_type;
            }
            set
            {
                // Saved as an integer, matching init's int.Parse, then the grid shows the switch
                // row for the new type.
                _chrono_type = value;
                ((XmlElement)my_node).SetAttribute("chrono_type", ((int)value).ToString());
                UpdatePropertyGridVisibleItems();
            }
        }

        [commComponents.GlobalizedPropertyGrid.PropertyOrder(37)]
        [TypeConverter(typeof(UIChronoSwitchConverter))]
        [Browsable(true)]
        public sysComponents.SysChronoSwitch chrono_switch
        {
            get
            {
                return _chrono_switch;
            }
            set
            {
                // Switches whose value type is RGBw are refused with a message, and the earlier
                // selection stays.
                if (value.value_type == sysComponents.SysChronoSwitchValue.RGBw)
                {
                    MessageBox.Show(_name + " : " + Resources.UIRoller.sysChrono_incompatible);
                    return;
                }


                // Only the index is saved; init resolves it back to a switch object.
                _chrono_switch = value;
                ((XmlElement)my_node).SetAttribute("chrono_index", _chrono_switch.index.ToString());
            }
        }


        [commComponents.GlobalizedPropertyGrid.PropertyOrder(38)]
        [TypeConverter(typeof(UICalendarSwitchConverter))]
        [Browsable(true)]
        public sysComponents.SysCalendarSwitch calendar_switch
        {
            get
            {
                return _calendar_switch;
            }
            set
            {
                // Unlike chrono_switch, no value-type check is made here.
                _calendar_switch = value;
                ((XmlElement)my_node).SetAttribute("calendar_index", _calendar_switch.index.ToString());
            }
        }

        [TypeConverter(typeof(MyBoolConverter))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(40)]
        [Browsable(true)]
        public bool use_buttons
        {
            get
            {
                return _use_buttons;
            }
            set
            {
                // Writes "True"/"False", the form bool.Parse in init accepts.
                _use_buttons = value;
                ((XmlElement)my_node).SetAttribute("use_buttons", value.ToString());
            }
        }

        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(commComponents.KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(50)]
        [Browsable(true)]
        public KnxWriteGroup on_off_group
        {
            get { return _on_off_group; }
            set
            {
                // A null group is saved as an empty attribute, which init passes as an empty
                // address string to KnxWriteGroup.
                _on_off_group = value;
                if (value != null)
                {
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_group", value.ToString());
                    // The label is filled from ETS only while it has not already been set.
                    if (_label_already_set == false)
                        SetLabelFromETS();

                }
                else
                {
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_group", "");
                }
            }
        }
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(commComponents.KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [commComponents.GlobalizedPropertyGrid.PropertyOrder(51)]
        [Browsable(true)]
        public KnxReadGroup on_off_fb_group
        {
            get { return _on_off_fb_group; }
            set
            {
                // Saved the same way as the write group, but no label lookup is done for feedback
                // addresses.
                _on_off_fb_group = value;
                if (value != null)
                {
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_fb_group", value.ToString());
                }
                else
                {
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_fb_group", "");
                }
            }
        }
    }
}
