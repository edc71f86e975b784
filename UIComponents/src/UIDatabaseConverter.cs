//C# TypeConverters let you convert an instance of a type to another type. 
//To associate a type converter with another type:
//create a type converter class derived from from the TypeConverter class
//apply a TypeConverterAttribute to the class, and specify the name of the converter class

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using sysComponents;
using commComponents;

namespace UIComponents
{
    //This class converts a text string into an object
    //ExpandableObjectConverter overrides some methods of TypeConverter
    public class UIDatabaseConverter : ExpandableObjectConverter
    {
        //one of array to hold CustomStringList items
        List<object> m_list;

        //GetPropertiesSupported indicates whether this object supports properties using the specified context
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // False stops the grid from expanding a database into sub-properties, even though the
            // class derives from ExpandableObjectConverter.
            return false;
        }

        //Returns whether this object supports properties using the specified context
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Fills m_list as a side effect; GetStandardValues and ConvertFrom read only m_list,
            // so they depend on this having run for the current instance.
            UIChart chart;

            //I'm looking for interface that implements this
            PropertyInfo parentProp = context.Instance.GetType().GetProperty("parent");
            // Only objects with a "parent" property are searched, and the parent is cast to
            // UIChart, so any other parent type throws here.
            if (parentProp != null)
            {
                //get the instance
                chart = (UIChart)parentProp.GetValue(context.Instance, null);

                //get the delegate that are a reference to a function and so i can use it to recorerd all instances of SysDatabase
                FieldInfo fieldInfo = chart.GetType().BaseType.GetField("searchObjByType");
                // The search delegate is read from a public field on the chart's base type; if
                // that field is missing, m_list keeps its previous contents.
                if (fieldInfo != null)
                {
                    d_searchObjByType searchObjByType = (d_searchObjByType)fieldInfo.GetValue(chart);
                    // Collects every SysDatabase object, which become the drop-down entries.
                    m_list = searchObjByType(typeof(SysDatabase), true);
                }
            }
            // Returns true even when no list was built, so a drop-down is offered in every case.
            return true;
        }

        //GetStandardValues returns a typical set of valid values for a data type, using the specified context.
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //return updated status of variables
            return new StandardValuesCollection(m_list);
        }

        #region converter_func
        //converts this type to a destination type, using the specified context and culture information
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Always return strings.
            if (destinationType == typeof(System.String))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        //with Context is used to retrieve additional information or an empty
        public override object ConvertTo(ITypeDescriptorContext context,
        CultureInfo culture, object value, Type destinationType)
        {
            // Check if value is SysDatabase object.
            if ((null != value) && (destinationType == typeof(System.String)) && (value.GetType() == typeof(SysDatabase)))
            {
                // A database is shown in the grid by its name.
                return ((SysDatabase)value).name;
            }
            // For base type convert.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Check if string.
            if (sourceType == typeof(System.String))
                return true;
            // For base type convert.
            return base.CanConvertFrom(context, sourceType);
        }
        //convert from another source type to this source type, using the specified context and culture information
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Check if our custom string.
            if (value is string)
            {
                try
                {
                    //Checks to see if a string is empty
                    if (value.ToString().Length > 0)
                    {
                        //find the database by name
                        foreach (SysDatabase current in m_list)
                        {
                            // Names are compared exactly and case-sensitively, and with duplicate
                            // names the first database in m_list wins.
                            if (current.name == ((string)value).ToString())
                                return current;
                        }
                    }
                    else
                    {
                        // An empty string clears the selection.
                        return null;
                    }
                }
                catch
                {
                    // Any exception during the lookup, such as m_list still being null, is turned
                    // into an ArgumentException with the typed text.
                    throw new System.ArgumentException("Can not convert '" + (String)value);
                }
                // Outside the try, so a name with no match reaches the base converter, which
                // throws NotSupportedException for a string.
                return base.ConvertFrom(context, culture, value);
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }
        #endregion
    }
}
