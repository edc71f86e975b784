/*
 * Chrono-thermostat: a weekly programme that drives the thermostat widgets that chose it, either
 * with setpoint temperatures (is_temperature) or with HVAC modes. In temperature mode a custom
 * interval may be set: the hours between two steps (6 or 12), in winter and summer, with a minimum
 * temperature for each season; the season may come from a heat/cool group. Widgets add their mode
 * or setpoint objects into the two tables at export and hand over their mode values.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    /// <summary>
    /// Export calls generateCommunicationObj first, which empties both widget tables and creates
    /// the main and enable objects. writeCollectedCommObjs then writes only the table that matches
    /// _is_temperature, so anything added to the other table never reaches the output.
    /// </summary>
    [UIComponentPriority(SysGenericObj.COMFORT_GROUP, 10)]
    public class SysChronoTermo : SysGenericObj
    {
        /// <summary>
        /// Saved and read as its integer, so h6 is 0 and h12 is 1; a missing attribute reads as 0,
        /// which is h6.
        /// </summary>
        public enum SysChronoTermoTempInterval { h6, h12 }

        /// <summary>
        /// Sets the width of the main object (logic_2byte for setpoints, logic_byte for modes) and
        /// picks which widget table is written.
        /// </summary>
        public bool _is_temperature;
        public bool _use_custom_interval;
        /// <summary>
        /// Only has an effect when _is_temperature and _use_custom_interval are both true;
        /// otherwise the heat/cool object is not linked and heat_cool_group is hidden.
        /// </summary>
        public bool _use_stagional_interval;
        public SysChronoTermoTempInterval _winter_interval;
        public SysChronoTermoTempInterval _summer_interval;
        public double _winter_min_temp;
        public double _summer_min_temp;
        /// <summary>
        /// HasKNXGroup checks this group even when the seasonal option is off.
        /// </summary>
        KnxReadGroup _heat_cool_group;

        public CommunicationObject _enable_comm_object;
        /// <summary>
        /// Stays null unless link sets it during generateCommunicationObj.
        /// </summary>
        public CommunicationObject _heat_cool_comm_object;
        /// <summary>
        /// Replaced by an empty table at every generateCommunicationObj, so entries from an earlier
        /// export never carry over.
        /// </summary>
        public Hashtable _termo_mode_comm_objects = new Hashtable();
        public Hashtable _termo_setpoint_comm_objects = new Hashtable();
        /// <summary>
        /// HVAC mode values of the widgets (KNX defaults: comfort 1, standby 2, night 3, frost 4).
        /// </summary>
        public int _mode_val_for_comfort = 1;
        public int _mode_val_for_standby = 2;
        public int _mode_val_for_night = 3;
        public int _mode_val_for_frost = 4;

        /// <summary>
        /// When attributes are missing: temperature mode, no custom or seasonal interval, both
        /// intervals h6, winter minimum 16 and summer minimum 24. Visibility is refreshed last so
        /// it matches the loaded values.
        /// </summary>
        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _is_temperature = SysXml.Bool(XmlCfg, "is_temperature", true);
            _use_custom_interval = SysXml.Bool(XmlCfg, "use_custom_interval", false);
            _use_stagional_interval = SysXml.Bool(XmlCfg, "use_stagional_interval", false);
            _winter_interval = (SysChronoTermoTempInterval)SysXml.Int(XmlCfg, "winter_interval", 0);
            _summer_interval = (SysChronoTermoTempInterval)SysXml.Int(XmlCfg, "summer_interval", 0);
            _winter_min_temp = SysXml.Dbl(XmlCfg, "winter_min_temp", 16);
            _summer_min_temp = SysXml.Dbl(XmlCfg, "summer_min_temp", 24);
            _heat_cool_group = SysXml.Read(XmlCfg, "ETS_heat_cool_group");
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Example: is_temperature true and use_custom_interval false shows only
        /// use_custom_interval among these. Turning custom on shows the seasonal flag, both
        /// intervals and both minimum temperatures. heat_cool_group also needs
        /// use_stagional_interval.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            bool custom = _is_temperature && _use_custom_interval;
            setBrowsable("use_custom_interval", _is_temperature);
            setBrowsable("use_stagional_interval", custom);
            setBrowsable("heat_cool_group", custom && _use_stagional_interval);
            foreach (string p in new string[] { "winter_interval", "summer_interval", "winter_min_temp", "summer_min_temp" })
                setBrowsable(p, custom);
            base.updatePropertyEditorWhenSelected();
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            _termo_mode_comm_objects = new Hashtable();
            _termo_setpoint_comm_objects = new Hashtable();
            // Created on every export, before the optional heat/cool link.
            _main_comm_object = internalObj(_is_temperature ? CommunicationObject.ObjFunctionType.logic_2byte : CommunicationObject.ObjFunctionType.logic_byte, comm_objects, oggetto, "main_comm_obj");
            _enable_comm_object = internalObj(CommunicationObject.ObjFunctionType.logic_bit, comm_objects, oggetto, "enable_comm_obj");
            ((XmlElement)oggetto).SetAttribute("is_temperature", _is_temperature ? "1" : "0");
            // Cleared first so an object from an earlier export does not remain once the seasonal
            // option is turned off.
            _heat_cool_comm_object = null;
            // The same three flags that make heat_cool_group visible. In that case the method
            // returns whatever link returns instead of true.
            if (_is_temperature && _use_custom_interval && _use_stagional_interval)
                return link(_heat_cool_group, CommunicationObject.ObjFunctionType.on_offfb, comm_objects, ets_coll, oggetto, "heat_cool_comm_obj", out _heat_cool_comm_object);
            return true;
        }

        /// <summary>
        /// In setpoint mode only the setpoint list is written; the four mode values are written
        /// only in mode mode, next to the mode list.
        /// </summary>
        public override void writeCollectedCommObjs(XmlNode oggetto)
        {
            XmlElement e = (XmlElement)oggetto;
            if (_is_temperature)
                writeIndexes(oggetto, "termo_setpoint_comm_objs", _termo_setpoint_comm_objects);
            else
            {
                writeIndexes(oggetto, "termo_mode_comm_objs", _termo_mode_comm_objects);
                e.SetAttribute("mode_val_for_comfort", _mode_val_for_comfort.ToString());
                e.SetAttribute("mode_val_for_standby", _mode_val_for_standby.ToString());
                e.SetAttribute("mode_val_for_night", _mode_val_for_night.ToString());
                e.SetAttribute("mode_val_for_frost", _mode_val_for_frost.ToString());
            }
        }

        /// <summary>
        /// Only the heat/cool group is checked, whether or not it is used at export.
        /// </summary>
        public override bool HasKNXGroup(string knxGroup)
        {
            return _heat_cool_group.hasKNXGroup(knxGroup);
        }

        [Browsable(true), PropertyOrder(10), TypeConverter(typeof(MyBoolConverter))]
        public bool is_temperature
        {
            get { return _is_temperature; }
            // The three flag setters also refresh visibility, because each of them decides which
            // other properties are shown.
            set
            {
                _is_temperature = value;
                setAttr("is_temperature", value);
                updatePropertyEditorWhenSelected();
            }
        }

        [Browsable(true), PropertyOrder(20), TypeConverter(typeof(MyBoolConverter))]
        public bool use_custom_interval
        {
            get { return _use_custom_interval; }
            set
            {
                _use_custom_interval = value;
                setAttr("use_custom_interval", value);
                updatePropertyEditorWhenSelected();
            }
        }

        [Browsable(true), PropertyOrder(21), TypeConverter(typeof(MyBoolConverter))]
        public bool use_stagional_interval
        {
            get { return _use_stagional_interval; }
            set
            {
                _use_stagional_interval = value;
                setAttr("use_stagional_interval", value);
                updatePropertyEditorWhenSelected();
            }
        }

        [Browsable(true), PropertyOrder(22), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup heat_cool_group
        {
            get { return _heat_cool_group; }
            set
            {
                _heat_cool_group = value;
                // Stored under ETS_heat_cool_group, the same attribute name init reads.
                setAttr("ETS_heat_cool_group", value);
            }
        }

        [Browsable(true), PropertyOrder(23), TypeConverter(typeof(MyEnumExpandableConverter))]
        public SysChronoTermoTempInterval winter_interval
        {
            get { return _winter_interval; }
            set
            {
                _winter_interval = value;
                // Written as its integer, matching the cast in init.
                setAttr("winter_interval", (int)value);
            }
        }

        [Browsable(true), PropertyOrder(24), TypeConverter(typeof(MyEnumExpandableConverter))]
        public SysChronoTermoTempInterval summer_interval
        {
            get { return _summer_interval; }
            set
            {
                _summer_interval = value;
                setAttr("summer_interval", (int)value);
            }
        }

        [Browsable(true), PropertyOrder(25)]
        public double winter_min_temp
        {
            get { return _winter_min_temp; }
            set
            {
                _winter_min_temp = value;
                setAttr("winter_min_temp", value);
            }
        }

        [Browsable(true), PropertyOrder(26)]
        public double summer_min_temp
        {
            get { return _summer_min_temp; }
            set
            {
                _summer_min_temp = value;
                setAttr("summer_min_temp", value);
            }
        }
    }
}
