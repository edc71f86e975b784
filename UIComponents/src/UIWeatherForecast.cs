/*
 * Wires a weather-forecast UI element to a system weather-forecast object: init restores the
 * chosen day and the linked system object from the element's XML node, the property setters write
 * each change back to that node, and generateCommunicationObj adds the linked object's hour
 * communication-object index to the output node. The wind unit flag is copied from the linked
 * system object, not set on its own.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using commComponents;
using UIComponents.Resources;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using sysComponents;

namespace UIComponents
{
    [UIComponentPriority(5, 21)]
    public class UIWeatherForecast : UIflashObj
    {
        private UIWeatherForecastDay _forecast_day;
        private SysWeatherForecast _sys_obj;
        private bool _wind_ms;

        public override void init(XmlNode XmlCfg, int page_index, int funct_index)
        {
            base.init(XmlCfg, page_index, funct_index);

            // The attribute holds the enum's integer value, so "2" becomes
            // (UIWeatherForecastDay)2; without the attribute the day falls back to d0.
            if (XmlCfg.Attributes["forecast_day"] != null)
                _forecast_day = (UIWeatherForecastDay)(int.Parse(XmlCfg.Attributes["forecast_day"].Value));
            else
                _forecast_day = UIWeatherForecastDay.d0;

            // -1 means no linked system object, and then the search below is skipped.
            int sys_obj_index;
            if (XmlCfg.Attributes["sys_obj_index"] != null)
                sys_obj_index = int.Parse(XmlCfg.Attributes["sys_obj_index"].Value);
            else
                sys_obj_index = -1;

            if (sys_obj_index != -1)
            {
                // The first object whose index matches wins; if none matches, _sys_obj stays null
                // and _wind_ms keeps its default of false.
                var lista_sys = this.searchObjByType(typeof(SysWeatherForecast), true);
                foreach (SysWeatherForecast item in lista_sys)
                    if (item.index == sys_obj_index)
                    {
                        _sys_obj = item;
                        break;
                    };
                if (_sys_obj != null)
                    _wind_ms = _sys_obj.wind_ms;
            };

        }

        public override Boolean SupportPinCode()
        {
            return false;
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            XmlElement element = (XmlElement)oggetto;
            if (_sys_obj != null)
            {
                // Goes through the property so the current wind unit is written to this element's
                // node and pushed to the UI.
                wind_ms = _sys_obj.wind_ms;
                if (_sys_obj._main_comm_object != null)
                    element.SetAttribute("hour_comm_obj", _sys_obj._main_comm_object._index.ToString());
            }
            // Returns true whether or not a system object is linked.
            return true;
        }

        public override void updatePropertyEditorWhenSelected()
        {
            // Hides the "Scala" property in the property grid by setting the BrowsableAttribute's
            // non-public field, named by Utilities.BrowsableField, to false.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo field = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(attribute, false);
        }
        

        #region proprietà

        [Browsable(true)]
        [PropertyOrderAttribute(10)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        public UIWeatherForecastDay forecast_day
        {
            get { return this._forecast_day; }
            set
            {
                _forecast_day = value;
                ((XmlElement)my_node).SetAttribute("forecast_day", ((int)value).ToString());
            }
        }

        [Browsable(true)]
        [PropertyOrderAttribute(20)]
        [TypeConverter(typeof(UIWFEditor))]
        public SysWeatherForecast sys_obj
        {
            get { return _sys_obj; }
            set
            {
                _sys_obj = value;
                ((XmlElement)my_node).SetAttribute("sys_obj_index", _sys_obj.index.ToString());
                // Follows the new object's wind unit, which also updates the node and the UI
                // through the wind_ms setter.
                wind_ms = _sys_obj.wind_ms;
            }
        }

        [Browsable(false)]
        [PropertyOrderAttribute(42)]
        public bool wind_ms
        {
            get { return _wind_ms; }
            set
            {
                // Stored as bool.ToString(), so the attribute reads "True" or "False".
                _wind_ms = value;
                ((XmlElement)my_node).SetAttribute("wind_ms", value.ToString());
                proxy_call("TO_UI_setObjAttribute", new object[] { "wind_ms", value.ToString() });
            }
        }
        #endregion
    }
}
