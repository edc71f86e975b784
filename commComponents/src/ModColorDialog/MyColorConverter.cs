/*
 * Converts a MyColor to and from its "r,g,b" text, e.g. "255,128,64".
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace commComponents.ModColorDialog
{
    /// <summary>
    /// Converts between MyColor and string only; every other source or target type is passed on to
    /// the base TypeConverter.
    /// </summary>
    public class MyColorConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Any string goes straight to the MyColor(string) constructor, so parsing, and what
            // happens with badly formed text, is left to that constructor.
            if (value is string)
                return new MyColor((string)value);
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// MyColor.ToString hides object.ToString (new, not override), so the value is cast first.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Handles only a MyColor value with a string target. A null value fails the type test
            // and goes to the base class, as does any other type.
            if (destinationType == typeof(string) && value is MyColor)
                return ((MyColor)value).ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
