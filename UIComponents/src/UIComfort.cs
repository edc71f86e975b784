/*
 * Defines a thermostat UI component that reads its settings from the XML node and mirrors every
 * property edit back into that node. Those settings are KNX read and write groups, send and
 * feedback codes for the comfort, standby, night and frost modes, fan options with optional
 * per-level groups, and a link to a SysChronoTermo. Most setters rerun
 * UpdatePropertyGridVisibleItems, which uses reflection on BrowsableAttribute to show only the
 * fields the current mode combination uses. generateCommunicationObj maps the first address of
 * each non-empty group to a communication object and writes that object's index into the output
 * element. It then registers either the setpoint or the mode object with the linked chrono,
 * depending on whether the extended interface is on. HasKNXGroup searches all groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Reflection;
using UndoMethods;
using UIComponents.Resources;
using sysComponents;

namespace UIComponents
{
    [UIComponentPriority(0, 10)]
    public class UIComfort : UIflashObj
    {
        /// <summary>
        /// When true, the mode and status groups are used, and the chrono drives the mode object
        /// instead of the setpoint object.
        /// </summary>
        private bool _use_extended_interface;
        private bool _use_chrono;
        /// <summary>
        /// Resolved in init by matching chrono_index against the SysChronoTermo objects found by
        /// searchObjByType. It stays as it was when no index matches.
        /// </summary>
        private SysChronoTermo _m_chrono = null;
        /// <summary>
        /// -1 means no chrono selected, both as the init default and as the value written when the
        /// chrono is cleared.
        /// </summary>
        private int _chrono_termo_index;
        /// <summary>
        /// init replaces every group field, here and in the fan block, with a new instance, empty
        /// when its ETS_ attribute is absent. After init none of these groups is null.
        /// </summary>
        private KnxReadGroup _actual_temp_group = null;
        private KnxWriteGroup _setpoint_temp_group = null;
        private KnxReadGroup _setpoint_temp_fb_group = null;
        private KnxWriteGroup _mode_group = null;
        private KnxReadGroup _status_group = null;
        private KnxReadGroup _out_for_cool_group = null;
        private KnxReadGroup _out_for_heat_group = null;

        //---------------------------------------- FAN
        private bool _fan_enabled = false;
        /// <summary>
        /// UInt_1byte uses the single fan command and feedback groups. Any other type uses the
        /// groups held by each entry of _fan_levels.
        /// </summary>
        private UIComfortFanDataType _fan_data_type;
        private List<UIComfortFanLevel> _fan_levels;
        private KnxWriteGroup _fan_command_group;
        private KnxReadGroup _fan_fb_group;
        private KnxWriteGroup _fan_mode_group;
        private KnxReadGroup _fan_mode_fb_group;

        //---------------------------------------- FAN
        private CommunicationObject _fan_comm_obj;
        private bool _use_background = false;
        /// <summary>
        /// When true, the four send codes are pinned to 1, 2, 3 and 4.
        /// </summary>
        private bool _use_standard_mode_value;
        /// <summary>
        /// Codes sent on the mode group for each mode, defaulting to 1, 2, 3 and 4. They are copied
        /// into the chrono when it drives the mode object.
        /// </summary>
        private int _mode_val_for_comfort = 1;
        private int _mode_val_for_standby = 2;
        private int _mode_val_for_night = 3;
        private int _mode_val_for_frost = 4;

        /// <summary>
        /// Chooses which feedback code set applies. Standard and Eberle overwrite the four feedback
        /// codes; Custom leaves them editable.
        /// </summary>
        private UIComfortStatusFBType _status_type;

        /// <summary>
        /// Feedback codes expected on the status group, defaulting to 1, 2, 3 and 4.
        /// </summary>
        private int _mode_val_for_comfort_fb = 1;
        private int _mode_val_for_standby_fb = 2;
        private int _mode_val_for_night_fb = 3;
        private int _mode_val_for_frost_fb = 4;

        /// <summary>
        /// Standard stands for feedback codes 1, 2, 3, 4 and Eberle for 1, 2, 4, 8, as set by
        /// status_value_type. Custom keeps whatever values the user entered.
        /// </summary>
        public enum UIComfortStatusFBType
        {
            Standard = 0,
            Eberle,
            Custom
        }

        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            // Base initialization runs first; everything after it reads attributes of the same
            // XmlCfg node.
            base.init(XmlCfg, page, funct);

            // Accepts "1" or "True"; any other text gives false.
            if (XmlCfg.Attributes["use_background"] != null)
                _use_background = (XmlCfg.Attributes["use_background"].Value.ToString() == "1" || XmlCfg.Attributes["use_background"].Value.ToString() == "True") ? true : false;
            else
                _use_background = false;

            //elemento per comando estesoss
            if (XmlCfg.Attributes["use_extended_interface"] != null)
                _use_extended_interface = bool.Parse(XmlCfg.Attributes["use_extended_interface"].Value);
            else
            {
                // A missing flag is written back into the node as "False", so later saves carry
                // it. The parse branch uses bool.Parse, which accepts only true or false text,
                // ignoring case, and throws on "1".
                _use_extended_interface = false;
                ((XmlElement)XmlCfg).SetAttribute("use_extended_interface", false.ToString());
            }

            //elemento per uso cronotermostato
            if (XmlCfg.Attributes["use_chrono"] != null)
                _use_chrono = bool.Parse(XmlCfg.Attributes["use_chrono"].Value);
            else
                _use_chrono = false;

            //elemento indice chrono_termo
            if (XmlCfg.Attributes["chrono_index"] != null)
                _chrono_termo_index = int.Parse(XmlCfg.Attributes["chrono_index"].Value);
            else
                _chrono_termo_index = -1;
            //-------------------------------------------------- ricerca del chrono

            List<object> chronoTermo_list = searchObjByType(typeof(SysChronoTermo), true);
            // The search results are cast to SysChronoTermo, and the first one whose index equals
            // chrono_index is kept.
            foreach (SysChronoTermo chrono in chronoTermo_list)
            {
                if (chrono.index == _chrono_termo_index)
                {
                    _m_chrono = chrono;
                    break;
                }
            }

            // Missing send codes fall back to 1, 2, 3 and 4.
            if (XmlCfg.Attributes["mode_val_for_comfort"] != null)
                _mode_val_for_comfort = int.Parse(XmlCfg.Attributes["mode_val_for_comfort"].Value);
            else
                _mode_val_for_comfort = 1;
            if (XmlCfg.Attributes["mode_val_for_standby"] != null)
                _mode_val_for_standby = int.Parse(XmlCfg.Attributes["mode_val_for_standby"].Value);
            else
                _mode_val_for_standby = 2;
            if (XmlCfg.Attributes["mode_val_for_night"] != null)
                _mode_val_for_night = int.Parse(XmlCfg.Attributes["mode_val_for_night"].Value);
            else
                _mode_val_for_night = 3;
            if (XmlCfg.Attributes["mode_val_for_frost"] != null)
                _mode_val_for_frost = int.Parse(XmlCfg.Attributes["mode_val_for_frost"].Value);
            else
                _mode_val_for_frost = 4;

            // Missing feedback codes also fall back to 1, 2, 3 and 4, the Standard set.
            if (XmlCfg.Attributes["mode_val_for_comfort_fb"] != null)
                _mode_val_for_comfort_fb = int.Parse(XmlCfg.Attributes["mode_val_for_comfort_fb"].Value);
            else
                _mode_val_for_comfort_fb = 1;
            if (XmlCfg.Attributes["mode_val_for_standby_fb"] != null)
                _mode_val_for_standby_fb = int.Parse(XmlCfg.Attributes["mode_val_for_standby_fb"].Value);
            else
                _mode_val_for_standby_fb = 2;
            if (XmlCfg.Attributes["mode_val_for_night_fb"] != null)
                _mode_val_for_night_fb = int.Parse(XmlCfg.Attributes["mode_val_for_night_fb"].Value);
            else
                _mode_val_for_night_fb = 3;
            if (XmlCfg.Attributes["mode_val_for_frost_fb"] != null)
                _mode_val_for_frost_fb = int.Parse(XmlCfg.Attributes["mode_val_for_frost_fb"].Value);
            else
                _mode_val_for_frost_fb = 4;

            // An explicit use_standard_mode_value attribute is parsed with bool.Parse. When it is
            // absent, the flag is inferred from the send codes.
            if (XmlCfg.Attributes["use_standard_mode_value"] != null)
                _use_standard_mode_value = bool.Parse(XmlCfg.Attributes["use_standard_mode_value"].Value);
            else
            {
                // Inferred true only when the codes are exactly 1, 2, 3, 4. The value goes through
                // the property, so the setter's node write, code reset and grid refresh also run
                // during init.
                if (mode_val_for_comfort == 1 && mode_val_for_standby == 2 && mode_val_for_night == 3 && mode_val_for_frost == 4)
                    use_standard_mode_value = true;
                else
                    use_standard_mode_value = false;
            }

            // An explicit status_value_type is read as the enum's integer value and stored in the
            // field, without the setter's side effects.
            if (XmlCfg.Attributes["status_value_type"] != null)
                _status_type = (UIComfortStatusFBType)int.Parse(XmlCfg.Attributes["status_value_type"].Value);
            else
            {
                // Inference from the feedback codes: 1,2,3,4 gives Standard and 1,2,4,8 gives
                // Eberle. Anything else, for example 1,2,5,8, gives Custom. The setter then
                // rewrites the codes for Standard and Eberle, which leaves them unchanged.
                if (mode_val_for_comfort_fb == 1 && mode_val_for_standby_fb == 2 && mode_val_for_night_fb == 3 && mode_val_for_frost_fb == 4)
                    status_value_type = UIComfortStatusFBType.Standard;
                else if (mode_val_for_comfort_fb == 1 && mode_val_for_standby_fb == 2 && mode_val_for_night_fb == 4 && mode_val_for_frost_fb == 8)
                    status_value_type = UIComfortStatusFBType.Eberle;
                else
                    status_value_type = UIComfortStatusFBType.Custom;
            }


            // Read groups are built with false and write groups with true. The attribute value,
            // when present, is handed to the constructor as the stored address text.
            if (XmlCfg.Attributes["ETS_actual_temp_group"] != null)
                _actual_temp_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_actual_temp_group"].Value);
            else
                _actual_temp_group = new KnxReadGroup(false);

            if (XmlCfg.Attributes["ETS_setpoint_temp_group"] != null)
                _setpoint_temp_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_setpoint_temp_group"].Value);
            else
                _setpoint_temp_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_setpoint_temp_fb_group"] != null)
                _setpoint_temp_fb_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_setpoint_temp_fb_group"].Value);
            else
                _setpoint_temp_fb_group = new KnxReadGroup(false);

            if (XmlCfg.Attributes["ETS_mode_group"] != null)
                _mode_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_mode_group"].Value);
            else
                _mode_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_status_group"] != null)
                _status_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_status_group"].Value);
            else
                _status_group = new KnxReadGroup(false);

            if (XmlCfg.Attributes["ETS_out_for_cool_group"] != null)
                _out_for_cool_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_out_for_cool_group"].Value);
            else
                _out_for_cool_group = new KnxReadGroup(false);

            if (XmlCfg.Attributes["ETS_out_for_heat_group"] != null)
                _out_for_heat_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_out_for_heat_group"].Value);
            else
                _out_for_heat_group = new KnxReadGroup(false);

            // The fan is disabled unless fan_enabled is "1" or "True".
            _fan_enabled = false;
            if (XmlCfg.Attributes["fan_enabled"] != null)
                _fan_enabled = ((XmlCfg.Attributes["fan_enabled"].Value.ToString() == "1") || (XmlCfg.Attributes["fan_enabled"].Value.ToString() == "True")) ? true : false;

            // Defaults to UInt_1byte; a present attribute is cast from its integer value.
            _fan_data_type = UIComfortFanDataType.UInt_1byte;
            if (XmlCfg.Attributes["fan_data_type"] != null)
                _fan_data_type = (UIComfortFanDataType)int.Parse(XmlCfg.Attributes["fan_data_type"].Value);

            if (XmlCfg.Attributes["ETS_fan_mode_group"] != null)
                _fan_mode_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_fan_mode_group"].Value);
            else
                _fan_mode_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_fan_mode_fb_group"] != null)
                _fan_mode_fb_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_fan_mode_fb_group"].Value);
            else
                _fan_mode_fb_group = new KnxReadGroup(false);


            if (XmlCfg.Attributes["ETS_fan_command_group"] != null)
                _fan_command_group = new KnxWriteGroup(true, XmlCfg.Attributes["ETS_fan_command_group"].Value);
            else
                _fan_command_group = new KnxWriteGroup(true);

            if (XmlCfg.Attributes["ETS_fan_fb_group"] != null)
                _fan_fb_group = new KnxReadGroup(false, XmlCfg.Attributes["ETS_fan_fb_group"].Value);
            else
                _fan_fb_group = new KnxReadGroup(false);

            // Fan levels are rebuilt from the FanLevel children of FanLevels, each owned by this
            // component. With no FanLevels element the list is empty.
            _fan_levels = new List<UIComfortFanLevel>();
            UIComfortFanLevel fan_default_level;
            XmlNode fan_comfort_levels = XmlCfg["FanLevels"];
            if (fan_comfort_levels != null)
            {
                foreach (XmlNode fan_comfort_element in fan_comfort_levels.ChildNodes)
                {
                    if (fan_comfort_element.Name == "FanLevel")
                    {
                        fan_default_level = new UIComfortFanLevel(this);
                        fan_default_level.init(fan_comfort_element);
                        _fan_levels.Add(fan_default_level);
                    }
                }
            }

            // Visibility is refreshed once all flags are loaded, because it depends on the
            // extended, standard, status, fan and chrono settings together.
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Defaults for a newly placed thermostat: use_chrono False, fan_data_type "1", and four
        /// fan levels with indexes 0 to 3 and values 0, 0x1b, 0x69 and 180. The levels are
        /// serialized under FanLevels, and the method always returns true.
        /// </summary>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            #region chronotermo
            // This SetAttribute overload takes a local name, an empty namespace URI and the value,
            // giving use_chrono="False".
            elem.SetAttribute("use_chrono", "", false.ToString());
            #endregion
            elem.SetAttribute("fan_data_type", "1");
            _fan_levels = new List<UIComfortFanLevel>();

            UIComfortFanLevel fan_comfort_default_level = new UIComfortFanLevel(this, Resources.UIComfortFanLevel.Default_name + " 0", 0);
            fan_comfort_default_level.index = 0;
            _fan_levels.Add(fan_comfort_default_level);

            fan_comfort_default_level = new UIComfortFanLevel(this, Resources.UIComfortFanLevel.Default_name + " 1", 0x1b);
            fan_comfort_default_level.index = 1;
            _fan_levels.Add(fan_comfort_default_level);

            fan_comfort_default_level = new UIComfortFanLevel(this, Resources.UIComfortFanLevel.Default_name + " 2", 0x69);
            fan_comfort_default_level.index = 2;
            _fan_levels.Add(fan_comfort_default_level);

            fan_comfort_default_level = new UIComfortFanLevel(this, Resources.UIComfortFanLevel.Default_name + " 3", 180);
            fan_comfort_default_level.index = 3;
            _fan_levels.Add(fan_comfort_default_level);

            XmlDocument doc = elem.OwnerDocument;
            XmlNode levels = elem["FanLevels"];
            if (levels == null)
            {
                levels = doc.CreateElement("FanLevels");
                elem.AppendChild(levels);
            }

            // RemoveAll clears every child and attribute of FanLevels, so only the four default
            // levels remain.
            levels.RemoveAll();
            XmlElement level_elem;
            foreach (var level in _fan_levels)
            {
                level_elem = doc.CreateElement("FanLevel");
                level.updateNode(ref level_elem);
                levels.AppendChild(level_elem);
            }
            return true;
        }
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();
            // Scala is always shown for this component, then the mode-dependent fields are
            // recomputed.
            showProperty("Scala");

            UpdatePropertyGridVisibleItems();
        }

        void UpdatePropertyGridVisibleItems()
        {
            //sempre visibili        
            showProperty("actual_temp_group");
            showProperty("setpoint_temp_group");
            showProperty("setpoint_temp_fb_group");

            #region interfaccia_estesa
            // With the extended interface on, the mode and status fields appear. The send codes
            // show only when not standard, and the feedback codes only for Custom. For example,
            // extended with standard on and Eberle status shows the groups and flags but hides all
            // eight code fields.
            if (use_extended_interface)
            {
                showProperty("mode_group");
                showProperty("status_group");
                showProperty("use_standard_mode_value");
                showProperty("status_value_type");

                if (use_standard_mode_value)
                {
                    hideProperty("mode_val_for_comfort");
                    hideProperty("mode_val_for_night");
                    hideProperty("mode_val_for_standby");
                    hideProperty("mode_val_for_frost");
                }
                else
                {
                    showProperty("mode_val_for_comfort");
                    showProperty("mode_val_for_night");
                    showProperty("mode_val_for_standby");
                    showProperty("mode_val_for_frost");
                }

                if (_status_type == UIComfortStatusFBType.Custom)
                {
                    showProperty("mode_val_for_comfort_fb");
                    showProperty("mode_val_for_night_fb");
                    showProperty("mode_val_for_standby_fb");
                    showProperty("mode_val_for_frost_fb");
                }
                else
                {
                    hideProperty("mode_val_for_comfort_fb");
                    hideProperty("mode_val_for_night_fb");
                    hideProperty("mode_val_for_standby_fb");
                    hideProperty("mode_val_for_frost_fb");
                }
            }
            else
            {
                // Without the extended interface, every mode, status and code field is hidden,
                // whatever the other flags say.
                hideProperty("mode_group");
                hideProperty("status_group");
                hideProperty("use_standard_mode_value");
                hideProperty("status_value_type");

                hideProperty("mode_val_for_comfort");
                hideProperty("mode_val_for_night");
                hideProperty("mode_val_for_standby");
                hideProperty("mode_val_for_frost");

                hideProperty("mode_val_for_comfort_fb");
                hideProperty("mode_val_for_night_fb");
                hideProperty("mode_val_for_standby_fb");
                hideProperty("mode_val_for_frost_fb");
            }
            #endregion
            showProperty("out_for_cool_group");
            showProperty("out_for_heat_group");

            #region fan
            // Fan fields need fan_enabled. The single command and feedback groups also need
            // UInt_1byte; for other types the level list carries those groups instead.
            showProperty("fan_data_type", _fan_enabled);
            showProperty("fan_mode_group", _fan_enabled);
            showProperty("fan_mode_fb_group", _fan_enabled);
            showProperty("fan_command_group", (_fan_enabled && _fan_data_type == UIComfortFanDataType.UInt_1byte));
            showProperty("fan_fb_group", (_fan_enabled && _fan_data_type == UIComfortFanDataType.UInt_1byte));
            showProperty("fan_levels", _fan_enabled);
            #endregion

            #region chrono
            // The chrono picker follows use_chrono. One propEditorRefresh after all flags are set
            // redraws the grid once.
            showProperty("chronoTermo", _use_chrono);
            propEditorRefresh();

            #endregion
        }

        /// <summary>
        /// Clears the browsable flag through reflection on the attribute's private field; it has
        /// the same effect as showProperty with condition false.
        /// </summary>
        private void hideProperty(string property)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[property];
            BrowsableAttribute attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            isBrowsable.SetValue(attrib, false);
        }
        /// <summary>
        /// Sets the browsable flag to condition, which defaults to true, so showProperty(name)
        /// always shows the field.
        /// </summary>
        private void showProperty(string property, bool condition = true)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[property];
            BrowsableAttribute attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo isBrowsable = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            isBrowsable.SetValue(attrib, condition);
        }


        public override bool SupportLabelFromEts()
        {
            return true;
        }
        public override bool SupportTextFromLabel()
        {
            return true;
        }
        /// <summary>
        /// Names the component after the ETS tree node of the first actual-temperature address.
        /// Find searches keys recursively, and the text after the first space becomes the name. For
        /// example, "1/2/3 Living room" becomes "Living room". Text without a space gives IndexOf
        /// -1, so pos is 0 and the whole text is used. Any exception is swallowed, leaving the name
        /// unchanged.
        /// </summary>
        public override void SetLabelFromETS()
        {
            try
            {
                if (actual_temp_group != null && commonDefs.ets_node != null)
                {
                    if (actual_temp_group.addresses.Count > 0)
                    {
                        var search_res = commonDefs.ets_node.Nodes.Find(actual_temp_group.addresses[0], true);
                        if (search_res.Length > 0)
                        {
                            int pos = search_res[0].Text.IndexOf(' ');
                            pos++;	//salto lo spazio
                            // When the text ends right after the space, nothing remains to use, so
                            // the name is not changed.
                            if (search_res[0].Text.Length > pos)
                            {
                                _name = search_res[0].Text.Substring(pos);
                                base.SetLabelFromETS();
                                propEditorRefresh();
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Each group that has at least one address gets its first address mapped to a
        /// communication object of a fixed function type. The object's index is written as an
        /// attribute of oggetto. The first failed mapping returns false at once, so attributes
        /// already written stay in place. Only addresses[0] of each group is used.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            //creo i riferimenti agli indici dei gruppi di comunicazioni, ripetendo la procedura anche per tutti gli altri componenti che hanno comm_object
            CommunicationObject comm;
            XmlElement my_temp = (XmlElement)oggetto;
            XmlDocument doc = oggetto.OwnerDocument;
            // The object the chrono will drive. It is the setpoint object without the extended
            // interface and the mode object with it. It stays null when that group is empty, and
            // the chrono linking at the end is then skipped.
            CommunicationObject chrono_target = null;
            if (_actual_temp_group != null && _actual_temp_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_actual_temp_group.addresses[0], CommunicationObject.ObjFunctionType.sendValueVariation, comm_objects, ets_coll);
                if (comm != null)
                    my_temp.SetAttribute("actual_temp_comm_obj", comm._index.ToString());
                else
                    return false;
            }

            if (_setpoint_temp_group != null && _setpoint_temp_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_setpoint_temp_group.addresses[0], CommunicationObject.ObjFunctionType.sendValueVariation_SetPoint
                                                , comm_objects, ets_coll);
                if (comm != null)
                {
                    my_temp.SetAttribute("setpoint_temp_comm_obj", comm._index.ToString());
                    // The setpoint object becomes the chrono target only in basic mode; the
                    // extended branch overwrites it with the mode object below.
                    if (use_extended_interface == false)
                    {
                        chrono_target = comm;
                    }

                }
                else
                    return false;
            }

            if (_setpoint_temp_fb_group != null && _setpoint_temp_fb_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_setpoint_temp_fb_group.addresses[0], CommunicationObject.ObjFunctionType.TStatPV
                                                , comm_objects, ets_coll);
                if (comm != null)
                    my_temp.SetAttribute("setpoint_temp_fb_comm_obj", comm._index.ToString());
                else
                    return false;
            }

            if (_mode_group != null && _mode_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_mode_group.addresses[0], CommunicationObject.ObjFunctionType.TStatSetValue
                                                , comm_objects, ets_coll);

                
                if (comm != null)
                {
                    my_temp.SetAttribute("mode_comm_obj", comm._index.ToString());

                    // In extended mode the chrono drives the mode object, so the mode codes it
                    // must send are copied later from this component.
                    if (use_extended_interface)
                    {
                        chrono_target = comm;
                    }
                }
                else
                    return false;
            }

            if (_status_group != null && _status_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_status_group.addresses[0], CommunicationObject.ObjFunctionType.TStatFeedback
                                                , comm_objects, ets_coll);
                if (comm != null)
                    my_temp.SetAttribute("mode_fb_comm_obj", comm._index.ToString());
                else
                    return false;
            }

            if (_out_for_cool_group != null && _out_for_cool_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_out_for_cool_group.addresses[0], CommunicationObject.ObjFunctionType.sendValue
                                                , comm_objects, ets_coll);
                if (comm != null)
                    my_temp.SetAttribute("out_for_cool_comm_obj", comm._index.ToString());
                else
                    return false;
            }

            if (_out_for_heat_group != null && _out_for_heat_group.addresses.Count > 0)
            {
                comm = GenericComponent.KnxGroupIntoCommObjExt(_out_for_heat_group.addresses[0], CommunicationObject.ObjFunctionType.sendValue
                                                , comm_objects, ets_coll);
                if (comm != null)
                    my_temp.SetAttribute("out_for_heat_comm_obj", comm._index.ToString());
                else
                    return false;
            }
            //----------------------------------------------

            //------FAN-----------
            if (_fan_enabled)
            {
                // In 1-byte mode one command group and one feedback group carry the fan level.
                // Otherwise each level has its own groups, handled in the else branch.
                if (fan_data_type == UIComfortFanDataType.UInt_1byte)
                {
                    if (_fan_command_group != null && _fan_command_group.addresses.Count > 0)
                    {
                        comm = GenericComponent.KnxGroupIntoCommObjExt(_fan_command_group.addresses[0], CommunicationObject.ObjFunctionType.FanFloor_247
                                                            , comm_objects, ets_coll);
                        if (comm != null)
                            my_temp.SetAttribute("fan_comm_obj", comm._index.ToString());
                        else
                            return false;
                    }

                    if (_fan_fb_group != null && _fan_fb_group.addresses.Count > 0)
                    {
                        comm = GenericComponent.KnxGroupIntoCommObjExt(_fan_fb_group.addresses[0], CommunicationObject.ObjFunctionType.FanFloor_247
                                                            , comm_objects, ets_coll);
                        if (comm != null)
                            my_temp.SetAttribute("fan_fb_comm_obj", comm._index.ToString());
                        else
                            return false;
                    }
                }
                else
                {
                    //ciclo sui livelli
                    XmlNode fan_comfort_levels = oggetto["FanLevels"];
                    // The FanLevels element is rebuilt from _fan_levels so that each level's
                    // element can take its own communication-object indexes.
                    if (fan_comfort_levels == null)
                    {
                        fan_comfort_levels = doc.CreateElement("FanLevels");
                        oggetto.AppendChild(fan_comfort_levels);
                    }
                    fan_comfort_levels.RemoveAll();

                    XmlElement elem;
                    foreach (UIComfortFanLevel level in _fan_levels)
                    {
                        elem = doc.CreateElement("FanLevel");
                        // updateNode writes the level's own settings before the comm-object
                        // attributes are added to the same element.
                        level.updateNode(ref elem);

                        if (level.fan_command_group != null && level.fan_command_group.addresses.Count > 0)
                        {
                            comm = GenericComponent.KnxGroupIntoCommObjExt(level.fan_command_group.addresses[0], CommunicationObject.ObjFunctionType.UIntSetValue
                                                                , comm_objects, ets_coll);
                            if (comm != null)
                                elem.SetAttribute("fan_comm_obj", comm._index.ToString());
                            else
                                return false;
                        }
                        if (level.fan_fb_group != null && level.fan_fb_group.addresses.Count > 0)
                        {
                            comm = GenericComponent.KnxGroupIntoCommObjExt(level.fan_fb_group.addresses[0], CommunicationObject.ObjFunctionType.sendValue
                                                                , comm_objects, ets_coll, null, true);
                            if (comm != null)
                                elem.SetAttribute("fan_fb_comm_obj", comm._index.ToString());
                            else
                                return false;
                        }
                        // A level is appended only after both of its mappings succeed. Since
                        // FanLevels was already cleared, an early return leaves only the levels
                        // processed so far.
                        fan_comfort_levels.AppendChild(elem);
                    }
                }

                //setpoint mode comm_obj
                if (_fan_mode_group != null && _fan_mode_group.addresses.Count > 0)
                {
                    // The fan mode and mode feedback groups are mapped for both data types
                    // whenever the fan is enabled.
                    comm = GenericComponent.KnxGroupIntoCommObjExt(_fan_mode_group.addresses[0], CommunicationObject.ObjFunctionType.UIntSetValue
                                                        , comm_objects, ets_coll);
                    if (comm != null)
                        my_temp.SetAttribute("fan_mode_comm_obj", comm._index.ToString());
                    else
                        return false;
                }

                //feedback setpoint mode comm_obj
                if (_fan_mode_fb_group != null && _fan_mode_fb_group.addresses.Count > 0)
                {
                    comm = GenericComponent.KnxGroupIntoCommObjExt(_fan_mode_fb_group.addresses[0], CommunicationObject.ObjFunctionType.sendValue
                                                        , comm_objects, ets_coll);
                    if (comm != null)
                        my_temp.SetAttribute("fan_mode_fb_comm_obj", comm._index.ToString());
                    else
                        return false;
                }
            }
            //--------------------

            //----------- cronotermostato -------------------
            if (_use_chrono)
            {
                // Linking needs both a selected chrono and a resolved target; otherwise the chrono
                // settings are skipped and the method still returns true.
                if (_m_chrono != null && chrono_target != null)
                {
                    // An extended interface needs a non-temperature chrono. A temperature chrono
                    // shows a message and fails generation.
                    if (_use_extended_interface)
                    {
                        if (_m_chrono._termo_mode_comm_objects != null)
                        {
                            if (_m_chrono._is_temperature == true)
                            {
                                MessageBox.Show(_name + " : " + Resources.UIComfort.sysChrono_incompatible);
                                return false;
                            }

                            if (_m_chrono._main_comm_object != null)
                                my_temp.SetAttribute("chrono_main_comm_obj", _m_chrono._main_comm_object._index.ToString());
                            if (_m_chrono._enable_comm_object != null)
                                my_temp.SetAttribute("chrono_enable_comm_obj", _m_chrono._enable_comm_object._index.ToString());
                            // The target is registered once per comm-object index, so several
                            // thermostats sharing one object do not add a duplicate key.
                            if (!_m_chrono._termo_mode_comm_objects.Contains(chrono_target._index))
                                _m_chrono._termo_mode_comm_objects.Add(chrono_target._index, chrono_target);

                            // The chrono takes this component's send codes. If several thermostats
                            // link the same chrono, the one processed last decides its codes.
                            _m_chrono._mode_val_for_comfort = _mode_val_for_comfort;
                            _m_chrono._mode_val_for_standby = _mode_val_for_standby;
                            _m_chrono._mode_val_for_night = _mode_val_for_night;
                            _m_chrono._mode_val_for_frost = _mode_val_for_frost;
                        }

                    }
                    else
                    {
                        // The basic interface needs a temperature chrono, and the setpoint object
                        // is registered in its setpoint table.
                        if (_m_chrono._termo_setpoint_comm_objects != null)
                        {
                            if (_m_chrono._is_temperature == false)
                            {
                                MessageBox.Show(_name + " : " + Resources.UIComfort.sysChrono_incompatible);
                                return false;
                            }

                            if (_m_chrono._main_comm_object != null)
                                my_temp.SetAttribute("chrono_main_comm_obj", _m_chrono._main_comm_object._index.ToString());
                            if (_m_chrono._enable_comm_object != null)
                                my_temp.SetAttribute("chrono_enable_comm_obj", _m_chrono._enable_comm_object._index.ToString());

                            if (!_m_chrono._termo_setpoint_comm_objects.Contains(chrono_target._index))
                                _m_chrono._termo_setpoint_comm_objects.Add(chrono_target._index, chrono_target);

                            // Custom interval settings of the chrono are copied onto this element
                            // only when it uses them.
                            my_temp.SetAttribute("use_custom_interval", (_m_chrono._use_custom_interval) ? "1" : "0");
                            if (_m_chrono._use_custom_interval)
                            {
                                my_temp.SetAttribute("use_stagional_interval", (_m_chrono._use_stagional_interval) ? "1" : "0");
                                if (_m_chrono._heat_cool_comm_object != null)
                                    my_temp.SetAttribute("heat_cool_comm_obj", _m_chrono._heat_cool_comm_object._index.ToString());

                                // The intervals are written as "12" for h12 and "6" for any other
                                // value.
                                my_temp.SetAttribute("winter_interval", (_m_chrono._winter_interval == SysChronoTermo.SysChronoTermoTempInterval.h12) ? "12" : "6");
                                my_temp.SetAttribute("summer_interval", (_m_chrono._summer_interval == SysChronoTermo.SysChronoTermoTempInterval.h12) ? "12" : "6");
                                my_temp.SetAttribute("winter_min_temp", _m_chrono._winter_min_temp.ToString());
                                my_temp.SetAttribute("summer_min_temp", _m_chrono._summer_min_temp.ToString());
                            }
                        }
                    }
                }
            }
            //-------------------------
            return true;
        }

        /// <summary>
        /// Returns true when any group, including each fan level's groups, contains knxGroup. Only
        /// setpoint_temp_group is null-checked, since its setter is the only one that stores null;
        /// init leaves every group non-null.
        /// </summary>
        public override bool HasKNXGroup(String knxGroup)
        {
            if (actual_temp_group.hasKNXGroup(knxGroup))
                return true;
            if (setpoint_temp_group != null && setpoint_temp_group.hasKNXGroup(knxGroup))
                return true;
            if (setpoint_temp_fb_group.hasKNXGroup(knxGroup))
                return true;
            if (mode_group.hasKNXGroup(knxGroup))
                return true;
            if (status_group.hasKNXGroup(knxGroup))
                return true;
            if (out_for_cool_group.hasKNXGroup(knxGroup))
                return true;
            if (out_for_heat_group.hasKNXGroup(knxGroup))
                return true;
            if (fan_mode_group.hasKNXGroup(knxGroup))
                return true;
            if (fan_mode_fb_group.hasKNXGroup(knxGroup))
                return true;
            if (fan_command_group.hasKNXGroup(knxGroup))
                return true;
            if (fan_fb_group.hasKNXGroup(knxGroup))
                return true;
            foreach (var level in _fan_levels)
            {
                if (level.fan_command_group.hasKNXGroup(knxGroup))
                    return true;
                if (level.fan_fb_group.hasKNXGroup(knxGroup))
                    return true;
            }
            return false;
        }


        ///prime proprietà
        ///
        [Browsable(true), PropertyOrder(25), TypeConverter(typeof(MyBoolConverter))]
        public bool use_background
        {
            get { return _use_background; }
            set
            {
                _use_background = value;
                ((XmlElement)my_node).SetAttribute("use_background", value.ToString());
                // The node keeps the name use_background, while the UI receives the attribute as
                // "use_backg".
                proxy_call("TO_UI_setObjAttribute", new Object[] { "use_backg", value.ToString() });
            }
        }

        /// <summary>
        /// Also toggles is_advanced: "1" when extended, removed otherwise. A linked chrono whose
        /// _is_temperature equals the new value is incompatible, triggers a message and is cleared
        /// through chronoTermo, which writes chrono_index -1. For example, switching to extended
        /// with a temperature chrono unlinks it.
        /// </summary>
        [Browsable(true), PropertyOrder(81), TypeConverter(typeof(ControlModeConverter))]
        public bool use_extended_interface
        {
            get
            {
                return _use_extended_interface;
            }
            set
            {
                _use_extended_interface = value;
                ((XmlElement)my_node).SetAttribute("use_extended_interface", value.ToString());
                if (value == true)
                    ((XmlElement)my_node).SetAttribute("is_advanced", "1");
                else
                    ((XmlElement)my_node).RemoveAttribute("is_advanced");

                if (_use_chrono && _m_chrono != null)
                {   //se configurazione incompatibile (interfaccia estesa, ha un SiStzChrono incompatibile != temperatura) allora eliminiamo il cronotermostato
                    if (_use_extended_interface == _m_chrono._is_temperature)
                    {
                        MessageBox.Show(_name + " : " + Resources.UIComfort.sysChrono_incompatible);
                        chronoTermo = null;
                    }   
                }
                UpdatePropertyGridVisibleItems();
            }

        }

        [Browsable(true), PropertyOrder(85), TypeConverter(typeof(MyBoolConverter))]
        public bool use_chrono
        {
            get { return _use_chrono; }
            set
            {
                _use_chrono = value;
                ((XmlElement)my_node).SetAttribute("use_chrono", value.ToString());
                // Shows or hides the chrono picker; the chrono link itself is kept when use_chrono
                // is turned off.
                UpdatePropertyGridVisibleItems();
            }
        }
        /// <summary>
        /// Rejects an incompatible chrono: a temperature chrono with the extended interface, or a
        /// non-temperature one without it. A message is shown and the previous link stays. Null
        /// clears the link and writes -1.
        /// </summary>
        [Browsable(true), PropertyOrder(86), TypeConverter(typeof(UIChronoTermoConverter))]
        public SysChronoTermo chronoTermo
        {
            get { return _m_chrono; }
            set
            {
                if (value != null)
                {
                    if (_use_extended_interface == value._is_temperature)
                    {
                        MessageBox.Show(_name + " : " + Resources.UIComfort.sysChrono_incompatible);
                        return;
                    }
                    _m_chrono = value;
                    ((XmlElement)my_node).SetAttribute("chrono_index", _m_chrono.index.ToString());
                }
                else
                {
                    _m_chrono = value;
                    ((XmlElement)my_node).SetAttribute("chrono_index", "-1");
                }
            }
        }


        /// <summary>
        /// Null is ignored. A new group also renames the component from ETS unless a label was
        /// already set.
        /// </summary>
        [Browsable(true), PropertyOrder(110), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup actual_temp_group
        {
            get
            {
                return _actual_temp_group;
            }
            set
            {
                if (value != null)
                {
                    _actual_temp_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_actual_temp_group", value.ToString());
                    if (!_label_already_set)
                        SetLabelFromETS();
                }
            }
        }
        /// <summary>
        /// Unlike the other group setters, null is stored and written as an empty attribute;
        /// HasKNXGroup checks for that case.
        /// </summary>
        [Browsable(true), PropertyOrder(120), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxWriteGroup setpoint_temp_group
        {
            get
            {
                return _setpoint_temp_group;
            }
            set
            {
                _setpoint_temp_group = value;
                if (value != null)
                    ((XmlElement)my_node).SetAttribute("ETS_setpoint_temp_group", value.ToString());
                else
                    ((XmlElement)my_node).SetAttribute("ETS_setpoint_temp_group", "");
            }
        }

        /// <summary>
        /// Null is ignored, so the previous group stays.
        /// </summary>
        [Browsable(true), PropertyOrder(120), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup setpoint_temp_fb_group
        {
            get
            {
                return _setpoint_temp_fb_group;
            }
            set
            {
                if (value != null)
                {
                    _setpoint_temp_fb_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_setpoint_temp_fb_group", value.ToString());
                }
            }
        }

        [Browsable(true), PropertyOrder(150), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxWriteGroup mode_group
        {
            get
            {
                return _mode_group;
            }
            set
            {
                if (value != null)
                {
                    _mode_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_mode_group", value.ToString());
                }
            }
        }

        ///////modalità std :   1,2,3,4 
        ///
        [Browsable(true), PropertyOrder(151), TypeConverter(typeof(MyBoolConverter))]
        public bool use_standard_mode_value
        {
            // Turning standard on resets the four send codes through their properties, which also
            // writes their attributes. Turning it off keeps the current codes but makes them
            // editable.
            get
            {
                return _use_standard_mode_value;
            }
            set
            {
                _use_standard_mode_value = value;
                ((XmlElement)my_node).SetAttribute("use_standard_mode_value", value.ToString());
                if (_use_standard_mode_value)
                {
                    mode_val_for_comfort = 1;
                    mode_val_for_standby = 2;
                    mode_val_for_night = 3;
                    mode_val_for_frost = 4;
                }
                UpdatePropertyGridVisibleItems();
            }
        }
        /// <summary>
        /// -1 is ignored, so the stored code and attribute stay unchanged. The same rule holds for
        /// the other mode-code setters.
        /// </summary>
        [Browsable(true), PropertyOrder(152)]
        public int mode_val_for_comfort
        {
            get
            {
                return _mode_val_for_comfort;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_comfort = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_comfort", value.ToString());
                }
            }
        }
        [Browsable(true), PropertyOrder(153)]
        public int mode_val_for_standby
        {
            get
            {
                return _mode_val_for_standby;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_standby = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_standby", value.ToString());
                }
            }
        }
        [Browsable(true), PropertyOrder(154)]
        public int mode_val_for_night
        {
            get
            {
                return _mode_val_for_night;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_night = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_night", value.ToString());
                }
            }
        }
        [Browsable(true), PropertyOrder(155)]
        public int mode_val_for_frost
        {
            get
            {
                return _mode_val_for_frost;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_frost = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_frost", value.ToString());
                }
            }
        }

        [Browsable(true), PropertyOrder(160), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup status_group
        {
            get
            {
                return _status_group;
            }
            set
            {
                if (value != null)
                {
                    _status_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_status_group", value.ToString());
                }
            }
        }

        /// <summary>
        /// Eberle sets the feedback codes to 1, 2, 4, 8 and Standard to 1, 2, 3, 4. Custom keeps
        /// the current codes and only shows the fields for editing.
        /// </summary>
        [Browsable(true), PropertyOrder(161), TypeConverter(typeof(MyEnumExpandableConverter))]
        public UIComfortStatusFBType status_value_type
        {
            get { return _status_type; }
            set
            {
                _status_type = value;
                ((XmlElement)my_node).SetAttribute("status_value_type", ((int)value).ToString());
                switch (_status_type)
                {
                    case UIComfortStatusFBType.Eberle:
                        {
                            mode_val_for_comfort_fb = 1;
                            mode_val_for_standby_fb = 2;
                            mode_val_for_night_fb = 4;
                            mode_val_for_frost_fb = 8;
                        }
                        break;

                    case UIComfortStatusFBType.Standard:
                        {
                            mode_val_for_comfort_fb = 1;
                            mode_val_for_standby_fb = 2;
                            mode_val_for_night_fb = 3;
                            mode_val_for_frost_fb = 4;
                        }
                        break;
                }
                UpdatePropertyGridVisibleItems();
            }
        }

        /// <summary>
        /// -1 is ignored here and in the other feedback-code setters.
        /// </summary>
        [Browsable(true), PropertyOrder(162)]
        public int mode_val_for_comfort_fb
        {
            get
            {
                return _mode_val_for_comfort_fb;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_comfort_fb = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_comfort_fb", value.ToString());
                }
            }
        }
        [Browsable(true), PropertyOrder(163)]
        public int mode_val_for_standby_fb
        {
            get
            {
                return _mode_val_for_standby_fb;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_standby_fb = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_standby_fb", value.ToString());
                }
            }
        }
        [Browsable(true), PropertyOrder(164)]
        public int mode_val_for_night_fb
        {
            get
            {
                return _mode_val_for_night_fb;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_night_fb = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_night_fb", value.ToString());
                }
            }
        }
        [Browsable(true), PropertyOrder(165)]
        public int mode_val_for_frost_fb
        {
            get
            {
                return _mode_val_for_frost_fb;
            }
            set
            {
                if (value != -1)
                {
                    _mode_val_for_frost_fb = value;
                    ((XmlElement)my_node).SetAttribute("mode_val_for_frost_fb", value.ToString());
                }
            }
        }



        /// <summary>
        /// Null is ignored for the cooling output group, as it is for the heating one below.
        /// </summary>
        [Browsable(true), PropertyOrder(130), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup out_for_cool_group
        {
            get
            {
                return _out_for_cool_group;
            }
            set
            {
                if (value != null)
                {
                    _out_for_cool_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_out_for_cool_group", value.ToString());
                }
            }
        }

        [Browsable(true), PropertyOrder(140), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup out_for_heat_group
        {
            get
            {
                return _out_for_heat_group;
            }
            set
            {
                if (value != null)
                {
                    _out_for_heat_group = value;
                    ((XmlElement)my_node).SetAttribute("ETS_out_for_heat_group", value.ToString());
                }
            }
        }

        //fan
        [Browsable(true), PropertyOrder(180), TypeConverter(typeof(MyBoolConverter))]
        public bool fan_enabled
        {
            get { return _fan_enabled; }
            set
            {
                // Written as "1" or "0", both of which init reads back correctly.
                _fan_enabled = value;
                ((XmlElement)my_node).SetAttribute("fan_enabled", ((_fan_enabled) ? "1" : "0"));

                UpdatePropertyGridVisibleItems();
            }
        }

        [Browsable(true), PropertyOrder(181), TypeConverter(typeof(MyEnumExpandableConverter))]
        public UIComfortFanDataType fan_data_type
        {
            get { return _fan_data_type; }
            set
            {
                _fan_data_type = value;
                ((XmlElement)my_node).SetAttribute("fan_data_type", ((int)_fan_data_type).ToString());

                // Calls the full selection refresh (base refresh, Scala, visibility) rather than
                // only the visibility update.
                updatePropertyEditorWhenSelected();
            }
        }

        [Browsable(true), PropertyOrder(183), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxWriteGroup fan_mode_group
        {
            get { return _fan_mode_group; }
            set
            {
                _fan_mode_group = value;
                ((XmlElement)my_node).SetAttribute("ETS_fan_mode_group", value.ToString());
            }
        }

        [Browsable(true), PropertyOrder(184), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup fan_mode_fb_group
        {
            get { return _fan_mode_fb_group; }
            set
            {
                _fan_mode_fb_group = value;
                ((XmlElement)my_node).SetAttribute("ETS_fan_mode_fb_group", value.ToString());
            }
        }


        [Browsable(true), PropertyOrder(185), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxWriteGroup fan_command_group
        {
            get { return _fan_command_group; }
            set
            {
                _fan_command_group = value;
                ((XmlElement)my_node).SetAttribute("ETS_fan_command_group", value.ToString());
            }
        }

        [Browsable(true), PropertyOrder(186), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public KnxReadGroup fan_fb_group
        {
            get { return _fan_fb_group; }
            set
            {
                _fan_fb_group = value;
                ((XmlElement)my_node).SetAttribute("ETS_fan_fb_group", value.ToString());
            }
        }


        /// <summary>
        /// The setter writes no XML. Level elements are written by AdditionalInitToXmlElem, and by
        /// generateCommunicationObj when the fan is enabled with a type other than UInt_1byte.
        /// </summary>
        [Browsable(true)]
        [IgnoreSetUndo]
        [Editor(typeof(UIComfortFanLevelCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), PropertyOrder(189)]
        public List<UIComfortFanLevel> fan_levels
        {
            get
            {
                return _fan_levels;
            }
            set
            {
                _fan_levels = value;
            }
        }
        //end fan
    }
}
