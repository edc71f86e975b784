/*
 * Configures a UI widget that switches, dims or sends set values to KNX group addresses. init
 * reads every setting from the object's XML node. Each property setter writes the new value back
 * to that node as an attribute, and the visual settings are also forwarded to the Flash view
 * through proxy_call. The access type decides which group properties the property grid shows; it
 * does this by flipping BrowsableAttribute flags through reflection. The same access type decides
 * which groups generateCommunicationObj turns into communication objects and which groups
 * HasKNXGroup reports. When scheduling is enabled, the generated on/off or value object is also
 * registered with the selected SysChronoSwitch or SysCalendarSwitch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using sysComponents;

namespace UIComponents
{
    /// <summary>
    /// Widget built on UIflashObj whose settings live as attributes of its XML node. Getters return
    /// the cached fields, while setters keep the field, the XML attribute and, for some properties,
    /// the Flash view in step.
    /// </summary>
    [UIComponentPriority(0, 0)]
    public class UILampada : UIflashObj
    {
        #region Attributi

        /// <summary>
        /// Font icon code. It defaults to "E000" both when init finds no icon attribute and when
        /// AdditionalInitToXmlElem prepares a wizard-created element.
        /// </summary>
        string _icon;

        /// <summary>
        /// Access type. It drives which properties updatePropertyGridForState shows and which
        /// groups generateCommunicationObj and HasKNXGroup take into account.
        /// </summary>
        UILampadaAccType _acctype;

        /// <summary>
        /// Visual state shown in the Flash view only. It is never written to XML and is reset to
        /// st_off by init and by updatePropertyEditorWhenSelected.
        /// </summary>
        UILampadaVisualState _vis_state;

        /// <summary>
        /// Forced to false by the acc_type setter for every type except on_off_NA, on_off_NC and
        /// dimm, and again by updatePropertyGridForState for the sendSpecificValue types.
        /// </summary>
        bool _use_buttons;
        /// <summary>
        /// Persisted as "True"/"False" by its setter; init reads it back accepting either "True" or
        /// "1".
        /// </summary>
        bool _use_background;

        //scheduling
        bool _has_time_schedule;

        /// <summary>
        /// Resolved in init by matching _chrono_switch_index against the index of each
        /// SysChronoSwitch found by searchObjByType. It stays null when no index matches.
        /// </summary>
        SysChronoSwitch _chrono_switch;
        /// <summary>
        /// The value -1 means no chrono switch was configured. The setter of chrono_switch persists
        /// this index as "chrono_index".
        /// </summary>
        int _chrono_switch_index;

        /// <summary>
        /// Resolved in init the same way as _chrono_switch, but against the SysCalendarSwitch
        /// objects.
        /// </summary>
        SysCalendarSwitch _calendar_switch;
        /// <summary>
        /// The value -1 means no calendar switch was configured. It is persisted as
        /// "calendar_index".
        /// </summary>
        int _calendar_switch_index;

        /// <summary>
        /// Picks which scheduler generateCommunicationObj registers with. It also picks which of
        /// chrono_switch or calendar_switch the grid shows.
        /// </summary>
        UIChronoType _chrono_type;

        //gruppi
        KnxWriteGroup _on_off_group;   //ON/OFF_up

        /// <summary>
        /// May hold several addresses. generateCommunicationObj binds all of them to one shared
        /// communication object.
        /// </summary>
        KnxReadGroup _on_off_fb_group; //ON/OFF_up_fb

        /// <summary>
        /// Only used when acc_type is dimm or one of the sendSpecificValue types.
        /// </summary>
        KnxWriteGroup _value_set_group;   //dimm_up_value

        /// <summary>
        /// Only used when acc_type is dimm.
        /// </summary>
        KnxReadGroup _value_fb_group;   //dimm_up_fb_value

        /// <summary>
        /// Set to -1 when the XML attribute is absent. It is shown in the grid only for the
        /// sendSpecificValue types.
        /// </summary>
        int _value_on_P;
        /// <summary>
        /// Same convention as _value_on_P: -1 when absent, and visible only for the
        /// sendSpecificValue types.
        /// </summary>
        int _value_on_R;
        
        #endregion

        #region Inizializzazione oggetto

        /// <summary>
        /// Loads the widget's state from its XML node. Missing attributes get defaults, and the
        /// scheduler indices are then resolved to live SysChronoSwitch and SysCalendarSwitch
        /// objects. Malformed numbers in acc_type, value_on_P or value_on_R, and malformed
        /// use_buttons text, make int.Parse or bool.Parse throw.
        /// </summary>
        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            // The base initialisation runs first; the lamp's own attributes are then read from the
            // same node.
            base.init(XmlCfg, page, funct);
            _vis_state = UILampadaVisualState.st_off;

            // The comparison is exact. "1" or "True" gives true, while "true" or "yes" gives
            // false. The setter writes bool.ToString(), that is "True" or "False", so its own
            // output round-trips.
            if (XmlCfg.Attributes["use_background"] != null) _use_background = (XmlCfg.Attributes["use_background"].Value.ToString() == "1") || (XmlCfg.Attributes["use_background"].Value.ToString() == "True") ? true : false;
            else _use_background = false;

            // Fallback matches the icon written by AdditionalInitToXmlElem.
            if (XmlCfg.Attributes["icon"] != null) _icon = XmlCfg.Attributes["icon"].Value;
            else _icon = "E000";

            // bool.Parse accepts "true"/"false" in any letter case but throws on "1". That differs
            // from how use_background is read.
            if (XmlCfg.Attributes["use_buttons"] != null) _use_buttons = bool.Parse(XmlCfg.Attributes["use_buttons"].Value);
            else _use_buttons = false;

            // The number is cast directly to the enum. A number with no matching member is still
            // stored, and it then falls into the default branch of updatePropertyGridForState,
            // which changes no visibility.
            if (XmlCfg.Attributes["acc_type"] != null) _acctype = (UILampadaAccType)int.Parse(XmlCfg.Attributes["acc_type"].Value);
            else _acctype = UILampadaAccType.on_off_NA;

            // Absent gives -1; present but non-numeric makes int.Parse throw.
            if (XmlCfg.Attributes["value_on_P"] != null) _value_on_P = int.Parse(XmlCfg.Attributes["value_on_P"].Value);
            else _value_on_P = -1;
            // Same rule as value_on_P: -1 when absent, an exception when non-numeric.
            if (XmlCfg.Attributes["value_on_R"] != null) _value_on_R = int.Parse(XmlCfg.Attributes["value_on_R"].Value);
            else _value_on_R = -1;

            //carico l'indirizzo di gruppo ETS
            if (XmlCfg.Attributes["ETS_on_off_group"] != null) _on_off_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_on_off_group"].Value);
            else _on_off_group = new KnxWriteGroup(true);

            // As with the on/off group above, each of the four group fields always receives an
            // object, empty when the attribute is missing. This lets later code read
            // addresses.Count without first creating the group.
            if (XmlCfg.Attributes["ETS_on_off_fb_group"] != null) _on_off_fb_group = new KnxReadGroup(true, XmlCfg.Attributes["ETS_on_off_fb_group"].Value);
            else _on_off_fb_group = new KnxReadGroup(true);

            // The attribute name here is "ETS_value_group", not "ETS_value_set_group". It matches
            // what the value_set_group setter writes.
            if (XmlCfg.Attributes["ETS_value_group"] != null) _value_set_group = new KnxWriteGroup(XmlCfg.Attributes["ETS_value_group"].Value);
            else _value_set_group = new KnxWriteGroup();

            // The value feedback group is read from "ETS_value_fb_group", the same attribute name
            // its setter writes.
            if (XmlCfg.Attributes["ETS_value_fb_group"] != null) _value_fb_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_value_fb_group"].Value);
            else _value_fb_group = new KnxReadGroup(false);

            //carico flag orario
            if (XmlCfg.Attributes["chrono_type"] != null) _chrono_type = (UIChronoType)int.Parse(XmlCfg.Attributes["chrono_type"].Value);

            // The field must be preset because TryParse writes false on failure anyway. Absent or
            // unreadable text both leave scheduling off.
            _has_time_schedule = false;
            if (XmlCfg.Attributes["has_time_schedule"] != null) bool.TryParse(XmlCfg.Attributes["has_time_schedule"].Value, out _has_time_schedule);

            //carico gli indici dei SysChronoSwitch e SysCalendarSwitch
            _chrono_switch_index = -1;
            // The -1 preset only survives when the attribute is missing. TryParse sets the out
            // value to 0 when the text is not a number, so a malformed index becomes 0 and can
            // still match a switch with index 0.
            if (XmlCfg.Attributes["chrono_index"] != null) int.TryParse(XmlCfg.Attributes["chrono_index"].Value, out _chrono_switch_index);

            _calendar_switch_index = -1;
            // Same parsing rule as chrono_index: absent gives -1, malformed text gives 0.
            if (XmlCfg.Attributes["calendar_index"] != null) int.TryParse(XmlCfg.Attributes["calendar_index"].Value, out _calendar_switch_index);

            //effettuo la ricerca per indice all'interno degli oggetti presenti nel vctr_objects
            List<object> all_chrono_switch = searchObjByType(typeof(SysChronoSwitch), true);
            // Each element of the object list is cast to SysChronoSwitch, and the first one whose
            // index matches wins. With no match, _chrono_switch keeps its previous value, so
            // scheduling registration in generateCommunicationObj is skipped.
            foreach (SysChronoSwitch s in all_chrono_switch)
                if (s.index == _chrono_switch_index)
                {
                    _chrono_switch = s;
                    break;
                }

            // Same lookup for calendar switches. The first SysCalendarSwitch with a matching index
            // is kept.
            List<object> all_calendar_switch = searchObjByType(typeof(SysCalendarSwitch), true);
            foreach (SysCalendarSwitch s in all_calendar_switch)
                if (s.index == _calendar_switch_index)
                {
                    _calendar_switch = s;
                    break;
                }

            //aggiorno la property grid
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Tells the base class that the label can come from the ETS tree. SetLabelFromETS does
        /// this using the first on/off write address.
        /// </summary>
        public override bool SupportLabelFromEts()
        {
            return true;
        }

        /// <summary>
        /// Always allows the widget text to follow its label.
        /// </summary>
        public override bool SupportTextFromLabel()
        {
            return true;
        }

        /// <summary>
        /// Sets _name from the ETS tree node whose key equals the first address of on_off_group.
        /// Nothing happens when there is no ETS tree, the group has no address or no node matches.
        /// Any exception is swallowed, leaving the name unchanged.
        /// </summary>
        public override void SetLabelFromETS()
        {
            try
            {
                //cerco il nome nell'albero di ETS
                if ((on_off_group != null) && (commonDefs.ets_node != null) && (on_off_group.addresses.Count > 0))
                {
                    // TreeNodeCollection.Find compares the node's Name (its key), not its Text.
                    // The true argument makes it search every level of the tree.
                    TreeNode[] st = commonDefs.ets_node.Nodes.Find(on_off_group.addresses[0], true);

                    if (st.Length > 0)
                    {
                        // The label is the text after the first space. For "1/2/3 Kitchen light",
                        // IndexOf returns 5, fine becomes 6 and the label is "Kitchen light". With
                        // no space, IndexOf gives -1, fine becomes 0 and the whole text is used.
                        int fine = st[0].Text.IndexOf(' ');
                        fine += 1;
                        // A text that ends at the first space leaves nothing after it, so the name
                        // is not touched.
                        if (st[0].Text.Length > fine)
                        {
                            _name = st[0].Text.Substring(fine);
                            // The base method runs only after _name is updated, so it works with
                            // the new label.
                            base.SetLabelFromETS();
                            propEditorRefresh();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Metodo per l'aggiunta di attributi specifici all'oggetto nella creazione da Assistente
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            // Wizard-created elements get the same default icon that init uses when the attribute
            // is missing.
            elem.SetAttribute("icon", "E000");
            return true;
        }

        #endregion

        #region Property Grid e metodi

        /// <summary>
        /// Runs when the widget is selected and at the end of init. It forces "Scala" visible,
        /// resets the visual state and recomputes which properties the grid shows.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();

            TypeDescriptor.GetProperties(this);

            PropertyDescriptor propertyDescriptor_scala = TypeDescriptor.GetProperties(this)["Scala"];
            // The BrowsableAttribute instance is taken from the property descriptor. Its
            // non-public field, whose name comes from commComponents.Utilities.BrowsableField, is
            // overwritten so the grid treats the property as browsable. The same pattern is used
            // for every visibility change below.
            BrowsableAttribute attribute0 = (BrowsableAttribute)propertyDescriptor_scala.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldToChange = attribute0.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            fieldToChange.SetValue(attribute0, true);

            // The field is written directly, not through vis_state, so no proxy_call reaches the
            // Flash view here.
            _vis_state = UILampadaVisualState.st_off;

            UpdatePropertyGridVisibleItems();
        }

        /// <summary>
        /// Returning null signals that no resources are needed. getImagesForWeb reuses this result.
        /// </summary>
        public override ArrayList getUsedResources()
        {
            //non richiede nessuna risorsa
            return null;

        }

        /// <summary>
        /// Web images follow getUsedResources, so this also returns null.
        /// </summary>
        public override ArrayList getImagesForWeb()
        {
            return getUsedResources();
        }

        /// <summary>
        /// Reports whether knxGroup belongs to one of the groups the current access type actually
        /// uses. The conditions mirror those in generateCommunicationObj. For example, with
        /// sendSpecificValueP an address held only in on_off_group returns false. The on/off
        /// feedback group counts for every access type.
        /// </summary>
        public override bool HasKNXGroup(string knxGroup)
        {
            if (_on_off_fb_group != null && _on_off_fb_group.hasKNXGroup(knxGroup)) return true;

            //feedback di ON/OFF root
            if (_acctype != UILampadaAccType.sendSpecificValueP && _acctype != UILampadaAccType.sendSpecificValueR && _acctype != UILampadaAccType.sendSpecificValueP_R)
                if (_on_off_group != null && _on_off_group.hasKNXGroup(knxGroup)) return true;
            //feedback di valore
            if (_acctype == UILampadaAccType.dimm)
                if (_value_fb_group.hasKNXGroup(knxGroup)) return true;

            // The value set group counts for dimm and for the three sendSpecificValue types.
            if (_acctype == UILampadaAccType.dimm || _acctype == UILampadaAccType.sendSpecificValueP || _acctype == UILampadaAccType.sendSpecificValueR || _acctype == UILampadaAccType.sendSpecificValueP_R)
                if (_value_set_group.hasKNXGroup(knxGroup)) return true;


            return false;
        }

        /// <summary>
        /// Turns the widget's groups into communication objects through KnxGroupIntoCommObjExt, and
        /// records each object's index as an attribute of the XML element. It returns false at the
        /// first group that cannot be mapped. Attributes set before that point stay on the element,
        /// and later groups and scheduling are not processed.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            //converto il nodo XML in elemento XML
            XmlElement elem = (XmlElement)oggetto;
            XmlDocument doc = oggetto.OwnerDocument;

            //contenitori di comodo usati per l'aggiunta degli indirizzi di gruppo legati a "on/off" e a "value" ai SysDigitalSwitch e SysConsumptionSwitch
            CommunicationObject comm_obj_onoff = null;
            // Kept so the scheduling step below can register the on/off or value object created in
            // this call. Each stays null when its group was skipped.
            CommunicationObject comm_obj_value = null;

            CommunicationObject comm_obj;

            //aggiungo lo stato degli oggetti di comunicazione
            if (_acctype != UILampadaAccType.sendSpecificValueP && _acctype != UILampadaAccType.sendSpecificValueR && _acctype != UILampadaAccType.sendSpecificValueP_R)
                if ((_on_off_group != null) && _on_off_group.addresses.Count > 0)
                {
                    // A group flagged internal_use is mapped with the InternalUse function type
                    // instead of On_off_root.
                    if (_on_off_group.internal_use)
                        comm_obj = KnxGroupIntoCommObjExt(_on_off_group.addresses[0], CommunicationObject.ObjFunctionType.InternalUse, comm_objects, ets_coll, null);
                    else
                        comm_obj = KnxGroupIntoCommObjExt(_on_off_group.addresses[0], CommunicationObject.ObjFunctionType.On_off_root, comm_objects, ets_coll, null);

                    if (comm_obj != null)
                    {
                        // The index of the mapped object is stored as "on_off_comm_obj" on the
                        // element.
                        elem.SetAttribute("on_off_comm_obj", comm_obj._index.ToString());
                        comm_obj_onoff = comm_obj;
                    }

                    else
                        return false;
                }

            // On/off feedback is generated for every access type, as long as the group has at
            // least one address.
            if ((_on_off_fb_group != null) && (_on_off_fb_group.addresses.Count > 0))
            {
                // The last argument is true when the feedback group holds more than one address,
                // so the first call knows that more addresses will join the same object.
                comm_obj = KnxGroupIntoCommObjExt(_on_off_fb_group.addresses[0], CommunicationObject.ObjFunctionType.On_off_root_fb, comm_objects, ets_coll, null, _on_off_fb_group.addresses.Count > 1);

                if (comm_obj != null)
                {
                    elem.SetAttribute("on_off_fb_comm_obj", comm_obj._index.ToString());
                }

                else
                    return false;

                // The remaining addresses are attached to the first object by passing it as the
                // parent. With three addresses the loop runs for i = 1 and 2.
                for (int i = 1; i < _on_off_fb_group.addresses.Count; i++)
                {
                    CommunicationObject comm = KnxGroupIntoCommObjExt(_on_off_fb_group.addresses[i], CommunicationObject.ObjFunctionType.On_off_root_fb, comm_objects, ets_coll, comm_obj, true);

                    // A reference comparison. Any extra address that maps to a different object,
                    // or to null, fails the whole generation.
                    if (comm != comm_obj)
                        return false;

                }
            }

            //aggiungo lo stato degli oggetti di comunicazione
            if (_acctype == UILampadaAccType.dimm || _acctype == UILampadaAccType.sendSpecificValueP || _acctype == UILampadaAccType.sendSpecificValueR || _acctype == UILampadaAccType.sendSpecificValueP_R)
                if ((_value_set_group != null) && (_value_set_group.addresses.Count > 0))
                {
                    // Value writes become an Analog_value_root object for dimm and the
                    // sendSpecificValue types only.
                    comm_obj = KnxGroupIntoCommObjExt(_value_set_group.addresses[0], CommunicationObject.ObjFunctionType.Analog_value_root, comm_objects, ets_coll, null);

                    if (comm_obj != null)
                    {
                        elem.SetAttribute("value_comm_obj", comm_obj._index.ToString());
                        comm_obj_value = comm_obj;
                    }

                    else
                        return false;
                }

            // Value feedback is generated only for dimm and only from its first address.
            if (_acctype == UILampadaAccType.dimm)
                if ((_value_fb_group != null) && (_value_fb_group.addresses.Count > 0))
                {
                    comm_obj = KnxGroupIntoCommObjExt(_value_fb_group.addresses[0], CommunicationObject.ObjFunctionType.Analog_value_root_fb, comm_objects, ets_coll, null);

                    if (comm_obj != null)
                        elem.SetAttribute("value_fb_comm_obj", comm_obj._index.ToString());

                    else
                        return false;
                }

            // When scheduling is on, the object created above is added to the chosen switch's
            // collection keyed by its _index. A chrono switch takes the on/off or the value
            // object; a calendar switch takes only the on/off object, wrapped in a
            // SysCalendarObject carrying _name. The Contains checks keep an index from being added
            // twice.
            if (_has_time_schedule)
            {
                #region aggiunta dell'oggetto di comunicazione al gruppo degli oggetti di comunicazione di interesse dell'orario

                // The calendar branch runs only when chrono_type is Calendar and a calendar switch
                // was resolved. Any other chrono_type adds nothing.
                if (_chrono_type == UIChronoType.ChronoSwitch)
                {
                    if (_chrono_switch != null)
                    {
                        //oggetto di interesse principale
                        if (_chrono_switch._main_comm_object != null) elem.SetAttribute("chrono_main_comm_obj", _chrono_switch._main_comm_object._index.ToString());

                        //oggetti ON/OFF
                        if (_chrono_switch._switch_comm_objects != null)
                        {
                            // An OnOff switch takes the on/off object and a Value switch takes the
                            // value object. Nothing is added when that object was not generated in
                            // this call, or for any other value type.
                            switch (_chrono_switch.value_type)
                            {
                                case SysChronoSwitchValue.OnOff:
                                    if ((comm_obj_onoff != null) && (!_chrono_switch._switch_comm_objects.Contains(comm_obj_onoff._index)))
                                        _chrono_switch._switch_comm_objects.Add(comm_obj_onoff._index, comm_obj_onoff);

                                    break;
                                case SysChronoSwitchValue.Value:
                                    if ((comm_obj_value != null) && (!_chrono_switch._switch_comm_objects.Contains(comm_obj_value._index)))
                                        _chrono_switch._switch_comm_objects.Add(comm_obj_value._index, comm_obj_value);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
                else
                    if ((_chrono_type == UIChronoType.Calendar) && (_calendar_switch != null))
                    {
                        //oggetto di interesse principale
                        if (_calendar_switch._main_comm_object != null) elem.SetAttribute("calendar_main_comm_obj", _calendar_switch._main_comm_object._index.ToString());

                        //oggetto di comunicazione degli interruttori
                        if ((comm_obj_onoff != null) && (_calendar_switch._switch_comm_objects != null) && (!_calendar_switch._switch_comm_objects.Contains(comm_obj_onoff._index))) _calendar_switch._switch_comm_objects.Add(comm_obj_onoff._index, new SysCalendarObject(_name, comm_obj_onoff));
                    }
                #endregion
            }

            // Also returns true when no group had addresses, in which case no attributes were
            // written.
            return true;
        }

        /// <summary>
        /// Recomputes which properties the grid shows and then refreshes it. has_time_schedule is
        /// always shown. When scheduling is on, chrono_type is shown together with one of
        /// chrono_switch or calendar_switch; when it is off, all three are hidden. Access-type
        /// rules are applied afterwards.
        /// </summary>
        void UpdatePropertyGridVisibleItems()
        {
            PropertyDescriptor propertyDescriptor;
            BrowsableAttribute attribute;
            FieldInfo fieldToChange;

            //campi dello scheduling
            propertyDescriptor = TypeDescriptor.GetProperties(this)["has_time_schedule"];
            attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
            // This lookup alone adds IgnoreCase when looking up the attribute field; otherwise it
            // matches the other visibility toggles.
            fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
            fieldToChange.SetValue(attribute, true);

            if (_has_time_schedule)
            {
                propertyDescriptor = TypeDescriptor.GetProperties(this)["chrono_type"];
                attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                fieldToChange.SetValue(attribute, true);

                // Only ChronoSwitch shows chrono_switch. Every other chrono_type value shows
                // calendar_switch instead.
                if (_chrono_type == UIChronoType.ChronoSwitch)
                {
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["chrono_switch"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["calendar_switch"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);
                }
                else
                {
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["chrono_switch"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["calendar_switch"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);
                }
            }
            else
            {
                // Scheduling off hides the type and both switch selectors, whatever values they
                // hold.
                propertyDescriptor = TypeDescriptor.GetProperties(this)["chrono_type"];
                attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                fieldToChange.SetValue(attribute, false);

                propertyDescriptor = TypeDescriptor.GetProperties(this)["chrono_switch"];
                attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                fieldToChange.SetValue(attribute, false);

                propertyDescriptor = TypeDescriptor.GetProperties(this)["calendar_switch"];
                attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                fieldToChange.SetValue(attribute, false);
            }

            // Access-type visibility is applied after the scheduling flags, and the editor is
            // refreshed last so it reads every flag in one pass.
            updatePropertyGridForState();
            TypeDescriptor.GetProperties(this);

            propEditorRefresh();
        }

        /// <summary>
        /// Applies the access-type visibility rules to the value_on_P, value_on_R, on_off_group,
        /// on_off_fb_group, value_set_group, value_fb_group and use_buttons properties. It is
        /// called only from UpdatePropertyGridVisibleItems, after the scheduling flags are set.
        /// </summary>
        void updatePropertyGridForState()
        {
            PropertyDescriptor propertyDescriptor;
            BrowsableAttribute attribute;
            FieldInfo fieldToChange;

            // Reads the type through the acc_type property, which returns _acctype.
            switch (acc_type)
            {
                // The sendSpecificValue types show the two preset values, the on/off feedback
                // group and the value set group. They hide the on/off write group, the value
                // feedback group and use_buttons.
                case UILampadaAccType.sendSpecificValueP:
                case UILampadaAccType.sendSpecificValueR:
                case UILampadaAccType.sendSpecificValueP_R:
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_P"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_R"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_set_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["use_buttons"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);
                    // The property setter is used rather than the field, so the XML attribute
                    // "use_buttons" is rewritten as "False" as well.
                    use_buttons = false;

                    break;
                // The on/off types show both on/off groups and use_buttons, and hide the preset
                // values and the value groups.
                case UILampadaAccType.on_off_NA:
                case UILampadaAccType.on_off_NC:
                    //permetto all'utente solo di agire su gruppi ON/OFF
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_P"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_R"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_set_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["use_buttons"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    break;
                // dimm shows all four groups and hides the preset values and use_buttons. Unlike
                // the sendSpecificValue branch, use_buttons keeps its stored value.
                case UILampadaAccType.dimm:
                    //visibilità proprietà
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_P"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_R"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_set_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["use_buttons"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);
                    break;

                // These four types show the same set as the on/off types: both on/off groups and
                // use_buttons.
                case UILampadaAccType.onP:
                case UILampadaAccType.offP:
                case UILampadaAccType.onP_offR:
                case UILampadaAccType.offP_onR:
                    //visibilità proprietà
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_P"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);
                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_on_R"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["on_off_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_set_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["value_fb_group"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, false);

                    propertyDescriptor = TypeDescriptor.GetProperties(this)["use_buttons"];
                    attribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
                    fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldToChange.SetValue(attribute, true);

                    break;
                // An access type with no branch leaves every flag as it was.
                default:
                    break;
            }
        }

        #endregion

        #region Proprietà
        /// <summary>
        /// Access type selector. Setting it persists the type, pushes it to the Flash view, may
        /// reset use_buttons and rebuilds the grid.
        /// </summary>
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [Browsable(true)]
        [PropertyOrder(10)]
        public UILampadaAccType acc_type
        {
            get { return _acctype; }
            set
            {
                _acctype = value;

                // The enum is stored as its number, which is the form init reads back with
                // int.Parse.
                String s_val = ((int)value).ToString();
                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("acc_type", s_val);

                //salvo parametro per flash
                proxy_call("TO_UI_setObjAttribute", new object[] { "acc_type", s_val });
                // For every type except on_off_NC, on_off_NA and dimm, use_buttons is reset
                // through its property, which also rewrites its XML attribute.
                if (value != UILampadaAccType.on_off_NC && value != UILampadaAccType.on_off_NA && value != UILampadaAccType.dimm)
                    use_buttons = false;
                //aggiorno la finestra della property grid
                UpdatePropertyGridVisibleItems();
            }
        }

        #region Generic properties
        /// <summary>
        /// The XML attribute is named "use_background" but the key sent to the Flash view is
        /// "use_backg". Both receive "True" or "False".
        /// </summary>
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrder(16)]
        [Category("Aspetto")]
        [Browsable(true)]
        public bool use_background
        {
            get { return _use_background; }
            set
            {
                //salvo valore da mostrare in property grid
                _use_background = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("use_background", value.ToString());

                //salvo parametro per flash
                proxy_call("TO_UI_setObjAttribute", new object[] { "use_backg", value.ToString() });
            }
        }

        /// <summary>
        /// The same "icon" key is used for the XML attribute and the Flash view.
        /// </summary>
        [Editor(typeof(FontSelEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [PropertyOrder(15)]
        [TypeConverter(typeof(FontTypeConverter))]
        public string font_icon
        {
            get { return _icon; }
            set
            {
                _icon = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("icon", _icon);

                //salvo parametro per flash
                proxy_call("TO_UI_setObjAttribute", new object[] { "icon", _icon });
            }
        }
        #endregion

        #region Specific parameters

        /// <summary>
        /// Written only to XML, not to the Flash view. init reads it back with int.Parse, or uses
        /// -1 when absent.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(24)]
        public int value_on_P
        {
            get
            {
                return _value_on_P;
            }

            set
            {
                _value_on_P = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("value_on_P", value.ToString());
            }
        }

        /// <summary>
        /// Same persistence as value_on_P, under the attribute "value_on_R".
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(25)]
        public int value_on_R
        {
            get
            {
                return _value_on_R;
            }

            set
            {
                _value_on_R = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("value_on_R", value.ToString());
            }
        }
        #endregion

        #region Javascript

        /// <summary>
        /// Preview-only state, excluded from undo. It goes to the Flash view under the key
        /// "visu_state" as a number and is never saved to XML.
        /// </summary>
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [Browsable(true)]
        [PropertyOrder(30)]
        [Category("Aspetto")]
        [IgnoreSetUndo]
        public UILampadaVisualState vis_state
        {
            get { return _vis_state; }
            set
            {
                _vis_state = value;
                //salvo parametro per flash
                proxy_call("TO_UI_setObjAttribute", new object[] { "visu_state", ((int)value).ToString() });
            }
        }


        #endregion

        #region Scheduling

        /// <summary>
        /// Stored as "True"/"False", which init reads with bool.TryParse. The grid is rebuilt so
        /// the scheduling properties appear or disappear at once.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(35)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Category("Funzionamento")]
        public bool has_time_schedule
        {
            get
            {
                return _has_time_schedule;
            }

            set
            {
                _has_time_schedule = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("has_time_schedule", value.ToString());

                UpdatePropertyGridVisibleItems();
            }
        }

        /// <summary>
        /// Stored as the enum's number, matching the int.Parse in init. The grid is rebuilt to
        /// switch between chrono_switch and calendar_switch.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(36)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        public UIChronoType chrono_type
        {
            get { return _chrono_type; }

            set
            {
                _chrono_type = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("chrono_type", ((int)value).ToString());

                UpdatePropertyGridVisibleItems();
            }
        }

        /// <summary>
        /// Accepts only a chrono switch whose value type fits the access type. The chosen switch is
        /// persisted by its index, which init resolves back to the object.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(37)]
        [TypeConverter(typeof(UIChronoSwitchConverter))]
        public SysChronoSwitch chrono_switch
        {
            get { return _chrono_switch; }
            set
            {
                // Value-sending types (dimm and sendSpecificValue*) require a switch of value type
                // Value; every other type rejects a Value switch. On a mismatch a message is shown
                // and the previous selection and attribute stay unchanged.
                if (_acctype == UILampadaAccType.dimm || _acctype == UILampadaAccType.sendSpecificValueP || _acctype == UILampadaAccType.sendSpecificValueP_R || _acctype == UILampadaAccType.sendSpecificValueR)
                {
                    if (value.value_type != SysChronoSwitchValue.Value)
                    {
                        System.Windows.Forms.MessageBox.Show(_name + " : " + Resources.UIRoller.sysChrono_incompatible);
                        return;
                    }
                }
                else
                    if (value.value_type == SysChronoSwitchValue.Value)
                    {
                        System.Windows.Forms.MessageBox.Show(_name + " : " + Resources.UIRoller.sysChrono_incompatible);
                        return;
                    }

                // Only an accepted switch reaches this point, where its index is saved as
                // "chrono_index".
                _chrono_switch = value;

                ((XmlElement)my_node).SetAttribute("chrono_index", _chrono_switch.index.ToString());
            }
        }

        /// <summary>
        /// Unlike chrono_switch, any calendar switch is accepted. Its index is saved as
        /// "calendar_index".
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(38)]
        [TypeConverter(typeof(UICalendarSwitchConverter))]
        public SysCalendarSwitch calendar_switch
        {
            get { return _calendar_switch; }

            set
            {
                _calendar_switch = value;

                ((XmlElement)my_node).SetAttribute("calendar_index", _calendar_switch.index.ToString());
            }
        }
        #endregion

        #region Pulsanti e gruppi

        /// <summary>
        /// Stored as "True"/"False", which init reads with bool.Parse.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(40)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Category("Funzionamento")]
        public bool use_buttons
        {
            get
            {
                return _use_buttons;
            }

            set
            {
                _use_buttons = value;

                //salvo attributo XML
                ((XmlElement)my_node).SetAttribute("use_buttons", value.ToString());
            }
        }

        /// <summary>
        /// Setting a group writes its text form to "ETS_on_off_group". Null writes an empty
        /// attribute, which init then passes to the KnxWriteGroup constructor as an empty string.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(50)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup on_off_group
        {
            get
            {
                return _on_off_group;
            }

            set
            {
                _on_off_group = value;

                if (value != null)
                {
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_group", value.ToString());

                    // The name is taken from ETS only while _label_already_set is false, so a
                    // label that is already set survives later group changes.
                    if (!_label_already_set) SetLabelFromETS();
                }
                else
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_group", "");
            }
        }

        /// <summary>
        /// Null writes an empty "ETS_on_off_fb_group" attribute. No ETS label lookup happens for
        /// the feedback group.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(51)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup on_off_fb_group
        {
            get
            {
                return _on_off_fb_group;
            }

            set
            {
                _on_off_fb_group = value;


                if (value != null)
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_fb_group", value.ToString());
                else
                    ((XmlElement)my_node).SetAttribute("ETS_on_off_fb_group", "");
            }
        }

        /// <summary>
        /// A null value is ignored, so the previous group and its "ETS_value_group" attribute are
        /// kept.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(52)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup value_set_group
        {
            get
            {
                return _value_set_group;
            }

            set
            {
                if (value != null)
                {
                    _value_set_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_value_group", value.ToString());
                }
            }
        }

        /// <summary>
        /// A null value is ignored, keeping the previous group and its "ETS_value_fb_group"
        /// attribute.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(53)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup value_fb_group
        {
            get
            {
                return _value_fb_group;
            }

            set
            {
                if (value != null)
                {
                    _value_fb_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_value_fb_group", value.ToString());
                }
            }
        }

        #endregion

        #endregion
    }
}
