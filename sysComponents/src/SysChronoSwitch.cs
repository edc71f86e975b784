/*
 * Time schedules. A chrono switch sends its programmed value at set times through its main object
 * to every widget object that chose it; a calendar switch turns the chosen on/off objects on and
 * off by date. The programmes themselves are edited on the panel. At export each switch creates its
 * main object, the widgets add their objects into _switch_comm_objects, and the switch then writes
 * that list.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    /// <summary>
    /// What a chrono switch sends; VALUE is the same as Value.
    /// </summary>
    public enum SysChronoSwitchValue { OnOff, Value, AUTO_BLINDS, RGBw, VALUE = Value }

    [UIComponentPriority(SysGenericObj.TIMELOGIC_GROUP, 10)]
    public class SysChronoSwitch : SysGenericObj
    {
        SysChronoSwitchValue _value_type;
        /// <summary>
        /// Widget objects driven by this schedule, keyed by object index.
        /// </summary>
        public Hashtable _switch_comm_objects = new Hashtable();

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _value_type = (SysChronoSwitchValue)SysXml.Int(XmlCfg, "value_type", 0);
            updatePropertyEditorWhenSelected();
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            CommunicationObject.ObjFunctionType funct = _value_type == SysChronoSwitchValue.OnOff ? CommunicationObject.ObjFunctionType.logic_bit
                : _value_type == SysChronoSwitchValue.RGBw ? CommunicationObject.ObjFunctionType.logic_4byte : CommunicationObject.ObjFunctionType.logic_byte;
            _switch_comm_objects = new Hashtable();
            _main_comm_object = internalObj(funct, comm_objects, oggetto, "main_comm_obj");
            ((XmlElement)oggetto).SetAttribute("value_type", ((int)_value_type).ToString());
            return true;
        }

        public override void writeCollectedCommObjs(XmlNode oggetto)
        {
            writeIndexes(oggetto, "switch_comm_objs", _switch_comm_objects);
        }

        [Browsable(true), PropertyOrder(10), TypeConverter(typeof(MyEnumExpandableConverter))]
        public SysChronoSwitchValue value_type
        {
            get { return _value_type; }
            set
            {
                _value_type = value;
                setAttr("value_type", (int)value);
            }
        }
    }

    [UIComponentPriority(SysGenericObj.TIMELOGIC_GROUP, 11)]
    public class SysCalendarSwitch : SysGenericObj
    {
        /// <summary>
        /// Widget on/off objects, keyed by object index, each with the widget's label.
        /// </summary>
        public Hashtable _switch_comm_objects = new Hashtable();

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            updatePropertyEditorWhenSelected();
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            _switch_comm_objects = new Hashtable();
            _main_comm_object = internalObj(CommunicationObject.ObjFunctionType.logic_bit, comm_objects, oggetto, "main_comm_obj");
            return true;
        }

        /// <summary>
        /// One CalendarItem child per widget object, in index order, so the panel can list them by
        /// name.
        /// </summary>
        public override void writeCollectedCommObjs(XmlNode oggetto)
        {
            foreach (XmlNode n in oggetto.SelectNodes("CalendarItem").Cast<XmlNode>().ToList())
                oggetto.RemoveChild(n);
            foreach (int key in _switch_comm_objects.Keys.Cast<int>().OrderBy(k => k))
            {
                SysCalendarObject item = (SysCalendarObject)_switch_comm_objects[key];
                XmlElement e = oggetto.OwnerDocument.CreateElement("CalendarItem");
                e.SetAttribute("name", item.name);
                e.SetAttribute("comm_obj", item.comm_obj._index.ToString());
                oggetto.AppendChild(e);
            }
        }
    }

    public class SysCalendarObject
    {
        public string name;
        public CommunicationObject comm_obj;

        public SysCalendarObject(string name, CommunicationObject obj)
        {
            this.name = name;
            comm_obj = obj;
        }
    }
}
