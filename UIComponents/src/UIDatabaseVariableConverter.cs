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

namespace UIComponents
{
    //This class converts a text string into an object
    //ExpandableObjectConverter overrides some methods of TypeConverter
    public class UIDatabaseVariableConverter : ExpandableObjectConverter
    {
        //one of array to hold CustomStringList items
        List<SysDBVariable> m_list;

        //GetPropertiesSupported indicates whether this object supports properties using the specified context
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // False stops the grid from expanding a variable into sub-properties.
            return false;
        }
        //Returns whether this object supports properties using the specified context
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //it will populate local object when GetStandardValues is called
            return true;
        }

        //GetStandardValues returns a typical set of valid values for a data type, using the specified context.
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //ITypeDescriptorContext context is the control that there is the property editor that call GetStandardValues. 
            //c'è un riferimento a ciò che ha chiamato questo metodo, per cui un contesto
            object obj = context.Instance;

            // The list is rebuilt on every call from the owner's current "database" property, so
            // the variables follow whichever database is selected.
            PropertyInfo prop = obj.GetType().GetProperty("database");
            SysDatabase s = null;
            // If the owner has no "database" property, m_list keeps whatever the previous call
            // left.
            if (prop != null)
            {
                s = (SysDatabase)prop.GetValue(obj, null);
                if (s != null)
                {
                    //conversione forzata da array di valori a lista
                    m_list = new List<SysDBVariable>(((SysDatabase)s).variables.Values);
                }
                else
                {
                    // When no database is selected the list is empty, so the drop-down has no
                    // entries and only the empty string converts.
                    m_list = new List<SysDBVariable>();
                }
            }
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
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Check if value is SysDBVariable object.
            if ((null != value) && (destinationType == typeof(System.String)) && (value.GetType() == typeof(SysDBVariable)))
            {
                return ((SysDBVariable)value).name;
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
        /// <summary>
        /// Looks names up in m_list, refreshed from the owner's database when a context is given.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Check if our custom string.
            if (value is string)
            {
                try
                {
                    //Checks to see if a string is empty
                    if (((String)value).Length == 0)
                    {
                        return null;
                    }
                    //find the variable by name
                    if (context != null && context.Instance != null)
                        GetStandardValues(context);
                    foreach (SysDBVariable h in m_list)
                    {
                        // Exact, case-sensitive comparison; with duplicate names the first
                        // variable in the list wins.
                        if (h.name == ((String)value).ToString())
                            return h;
                    }
                    // Inside the try, so the NotSupportedException the base throws for an unknown
                    // name is caught and rethrown as ArgumentException. Example: "Temp" with no
                    // matching variable ends as ArgumentException "Can not convert 'Temp".
                    return base.ConvertFrom(context, culture, value);
                }
                catch
                {
                    throw new System.ArgumentException("Can not convert '" + (String)value);
                }
            }
            else
            {
                // Values that are not strings go straight to the base converter.
                return base.ConvertFrom(context, culture, value);
            }
        }
        #endregion
    }
}
