/*
 * Property-grid converters that pick a linked object from a drop-down, in the manner of UIRGBEditor:
 * the list is built from the edited widget, an item is shown and chosen by its name, and an empty
 * text goes to the base converter, which refuses it. The two bool converters show the two choices by their meaning.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using sysComponents;

namespace UIComponents
{
    public abstract class UIObjListConverter : ExpandableObjectConverter
    {
        private IList m_list;

        protected abstract Type ItemType { get; }
        protected abstract IList GetList(object instance);
        protected abstract string GetName(object item);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            m_list = GetList(context.Instance);
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_list);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value != null && destinationType == typeof(string) && value.GetType() == ItemType)
                return GetName(value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// The first item of that name wins; "" goes to the base converter and an unknown name throws.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string) || ((string)value).Length == 0)
                return base.ConvertFrom(context, culture, value);
            if (context != null && context.Instance != null)
                m_list = GetList(context.Instance);
            if (m_list != null)
                foreach (object record in m_list)
                    if (GetName(record) == (string)value)
                        return record;
            throw new ArgumentException("Can not convert '" + (string)value);
        }
    }

    /// <summary>Lists the sys objects of one type found through the widget's searchObjByType.</summary>
    public abstract class UISysObjConverter : UIObjListConverter
    {
        protected override IList GetList(object instance)
        {
            return ((UIflashObj)instance).searchObjByType(ItemType, true);
        }

        protected override string GetName(object item)
        {
            return ((SysGenericObj)item).name;
        }
    }

    public class UIChronoSwitchConverter : UISysObjConverter
    {
        protected override Type ItemType { get { return typeof(SysChronoSwitch); } }
    }

    public class UICalendarSwitchConverter : UISysObjConverter
    {
        protected override Type ItemType { get { return typeof(SysCalendarSwitch); } }
    }

    public class UIChronoTermoConverter : UISysObjConverter
    {
        protected override Type ItemType { get { return typeof(SysChronoTermo); } }
    }

    public class UICdzDeviceControllerConverter : UISysObjConverter
    {
        protected override Type ItemType { get { return typeof(SysCDZController); } }
    }

    public class UISceneryEditor : UISysObjConverter
    {
        protected override Type ItemType { get { return typeof(SysScenery); } }
    }

    public class UIWFEditor : UISysObjConverter
    {
        protected override Type ItemType { get { return typeof(SysWeatherForecast); } }
    }

    /// <summary>The devices of the controller chosen on the UIComfortCDZ (none while it has none).</summary>
    public class UICdzDeviceConverter : UIObjListConverter
    {
        protected override Type ItemType { get { return typeof(SysCDZDevice); } }

        protected override IList GetList(object instance)
        {
            SysCDZController ctrl = ((UIComfortCDZ)instance).cdzController;
            return ctrl == null ? new ArrayList() : new ArrayList(ctrl.devices.Values);
        }

        protected override string GetName(object item)
        {
            return ((SysCDZDevice)item).name;
        }
    }

    /// <summary>The states of the UIGenericFeedback being edited.</summary>
    public class VisuStateEditor : UIObjListConverter
    {
        protected override Type ItemType { get { return typeof(UIGenericFeedbackState); } }

        protected override IList GetList(object instance)
        {
            return ((UIGenericFeedback)instance).states;
        }

        protected override string GetName(object item)
        {
            return ((UIGenericFeedbackState)item).name;
        }
    }

    /// <summary>A bool shown as two named choices, false first.</summary>
    public abstract class UINamedBoolConverter : BooleanConverter
    {
        protected abstract string Text(bool value);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is bool && destinationType == typeof(string))
                return Text((bool)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string && (string)value == Text(true))
                return true;
            if (value is string && (string)value == Text(false))
                return false;
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>UIComfort.use_extended_interface: true drives the operating mode, false the temperature.</summary>
    public class ControlModeConverter : UINamedBoolConverter
    {
        protected override string Text(bool value)
        {
            return value ? Resources.UIComfort.via_opmode : Resources.UIComfort.via_temperature;
        }
    }

    /// <summary>UIWeatherStation.wind_ms: the unit the wind speed is shown in.</summary>
    public class MyWindUoMConverter : UINamedBoolConverter
    {
        protected override string Text(bool value)
        {
            return value ? "m/s" : "km/h";
        }
    }
}
