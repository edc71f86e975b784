/*
 * Display converters for the property grids. MyBoolConverter shows a bool as Yes or No in a
 * two-value drop-down. MyEnumExpandableConverter shows each enum member by its text in the table
 * "<enum namespace>.Resources.<enum name>" of the enum's assembly, key "t_<member>", and by the
 * member name when the table or key is missing; typed text is mapped back the same way.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace commComponents
{
    public class MyBoolConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return (bool)value ? Resources.strings.Yes : Resources.strings.No;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                if ((string)value == Resources.strings.Yes) return true;
                if ((string)value == Resources.strings.No) return false;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class MyEnumExpandableConverter : EnumConverter
    {
        ResourceManager texts;

        public MyEnumExpandableConverter(Type type) : base(type)
        {
            texts = new ResourceManager(type.Namespace + ".Resources." + type.Name, type.Assembly);
        }

        string Text(string member)
        {
            try
            {
                return texts.GetString("t_" + member) ?? member;
            }
            catch (MissingManifestResourceException)
            {
                return member;
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
                return Text(Enum.GetName(EnumType, value) ?? value.ToString());
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (string member in Enum.GetNames(EnumType))
                {
                    if (Text(member) == (string)value)
                        return Enum.Parse(EnumType, member);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
