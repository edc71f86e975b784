/*
 * A weather forecast fetched by the server for a place. The forecast widgets show the hour of the
 * last update from the main object and the wind in m/s or km/h as set here.
 */
using System.Collections;
using System.ComponentModel;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    [UIComponentPriority(commonDefs.INT_SERVICES_GROUP, 10)]
    public class SysWeatherForecast : SysGenericObj
    {
        string _location;
        bool _wind_ms;

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _location = SysXml.Str(XmlCfg, "location", "");
            _wind_ms = SysXml.Bool(XmlCfg, "wind_ms", false);
            updatePropertyEditorWhenSelected();
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            _main_comm_object = internalObj(CommunicationObject.ObjFunctionType.value_time_internal, comm_objects, oggetto, "hour_comm_obj");
            return true;
        }

        [Browsable(true), PropertyOrder(10)]
        public string location
        {
            get { return _location; }
            set { _location = value; setAttr("location", value); }
        }

        [Browsable(true), PropertyOrder(11), TypeConverter(typeof(MyBoolConverter))]
        public bool wind_ms
        {
            get { return _wind_ms; }
            set { _wind_ms = value; setAttr("wind_ms", value); }
        }
    }
}
