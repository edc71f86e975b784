/*
 * A scenery: a set of actions the panel records and recalls. It is recalled from the panel or, when
 * a recall group is set, by a bus scene telegram carrying scene_number. Its name and the time of
 * its last recording are kept in two internal objects that the scenery widgets show.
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
    [UIComponentPriority(SysGenericObj.TIMELOGIC_GROUP, commonDefs.SCENE_PRIORITY)]
    public class SysScenery : SysGenericObj
    {
        bool _recordable;
        int _scene_number;
        KnxReadGroup _recall_group;
        public CommunicationObject _name_comm_object;
        public CommunicationObject _time_comm_object;

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _recordable = SysXml.Bool(XmlCfg, "recordable", true);
            _scene_number = SysXml.Int(XmlCfg, "scene_number", 1);
            _recall_group = SysXml.Read(XmlCfg, "ETS_recall_group");
            updatePropertyEditorWhenSelected();
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            if (!link(_recall_group, CommunicationObject.ObjFunctionType.scenery_recall_byte, comm_objects, ets_coll, oggetto, "main_comm_obj", out _main_comm_object))
                return false;
            if (_main_comm_object == null)
                _main_comm_object = internalObj(CommunicationObject.ObjFunctionType.scenery_recall_byte, comm_objects, oggetto, "main_comm_obj");
            _name_comm_object = internalObj(CommunicationObject.ObjFunctionType.value14byte_internal, comm_objects, oggetto, "name_comm_obj");
            _time_comm_object = internalObj(CommunicationObject.ObjFunctionType.value_time_internal, comm_objects, oggetto, "time_comm_obj");
            ((XmlElement)oggetto).SetAttribute("scene_number", _scene_number.ToString());
            return true;
        }

        public override bool HasKNXGroup(string knxGroup)
        {
            return _recall_group.hasKNXGroup(knxGroup);
        }

        [Browsable(true), PropertyOrder(10), TypeConverter(typeof(MyBoolConverter))]
        public bool recordable
        {
            get { return _recordable; }
            set { _recordable = value; setAttr("recordable", value); }
        }

        [Browsable(true), PropertyOrder(20), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup recall_group
        {
            get { return _recall_group; }
            set { _recall_group = value; setAttr("ETS_recall_group", value); }
        }

        /// <summary>
        /// Bus scene number 1..64 (sent on the bus as 0..63).
        /// </summary>
        [Browsable(true), PropertyOrder(21)]
        public int scene_number
        {
            get { return _scene_number; }
            set
            {
                _scene_number = System.Math.Max(1, System.Math.Min(64, value));
                setAttr("scene_number", _scene_number);
            }
        }
    }
}
