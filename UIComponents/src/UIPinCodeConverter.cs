/*
 * Lets a designer property grid offer a drop-down of protection PINs and convert between a PIN and
 * its name. GetStandardValuesSupported fills the shared m_list: it reads a public field named
 * searchObjByType from the base type of the edited instance, calls that delegate to get SysComp
 * components, and takes the first one's _protection_pins. GetStandardValues and ConvertFrom then
 * only read that list, so GetStandardValuesSupported must run first on the same converter.
 * ConvertTo shows a PIN by its name. UIflashObjBackup just groups an XML node, a tree node and an
 * integer position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace UIComponents
{
    public class UIPinCodeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Written only by GetStandardValuesSupported and never cleared, so it is null before that
        /// call and otherwise keeps the last list found.
        /// </summary>
        List<sysComponents.SysProtectionPin> m_list = null;
        /// <summary>
        /// Returning false keeps the PIN as one value in the grid instead of expanding its
        /// sub-properties, which the ExpandableObjectConverter base would otherwise offer.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// The three branches differ only in the cast. Each looks the field up on the base type of
        /// the instance's runtime type. If that field is missing or no SysComp comes back, m_list
        /// keeps its old value. The method still returns true.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            if (context.Instance.GetType().BaseType == typeof(UIflashObj))
            {
                //con FAST è come un oggetto flash
                UIflashObj fast = context.Instance as UIflashObj;

                System.Reflection.FieldInfo field = fast.GetType().BaseType.GetField("searchObjByType");
                if (field != null)
                {
                    commComponents.d_searchObjByType funct = (commComponents.d_searchObjByType)field.GetValue(fast);
                    List<object> protections = funct(typeof(sysComponents.SysComp), true);
                    if (protections != null && protections.Count > 0)
                    {
                        // When several SysComp objects are returned, only the first one's PINs are
                        // offered.
                        m_list = ((sysComponents.SysComp)protections[0])._protection_pins;
                    }
                }
            }
            else if (context.Instance.GetType().BaseType == typeof(sysComponents.SysGenericObj))
            {
                //sotto generic è come un oggetto sys comune
                sysComponents.SysGenericObj fast = context.Instance as sysComponents.SysGenericObj;
                System.Reflection.FieldInfo field = fast.GetType().BaseType.GetField("searchObjByType");
                if (field != null)
                {
                    commComponents.d_searchObjByType funct = (commComponents.d_searchObjByType)field.GetValue(fast);
                    List<object> protections = funct(typeof(sysComponents.SysComp), true);
                    if (protections != null && protections.Count > 0)
                    {
                        m_list = ((sysComponents.SysComp)protections[0])._protection_pins;
                    }
                }
            }
            else
            {
                // è un oggeto sys
                object fast = context.Instance;
                System.Reflection.FieldInfo field = fast.GetType().BaseType.GetField("searchObjByType");
                if (field != null)
                {
                    commComponents.d_searchObjByType funct = (commComponents.d_searchObjByType)field.GetValue(fast);
                    List<object> protections = funct(typeof(sysComponents.SysComp), true);
                    if (protections != null && protections.Count > 0)
                    {
                        m_list = ((sysComponents.SysComp)protections[0])._protection_pins;
                    }
                }
            }
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_list);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // The exact type test means a subclass of SysProtectionPin falls through to
            // base.ConvertTo rather than showing its name.
            if (value != null && destinationType == typeof(string) && value.GetType() == typeof(sysComponents.SysProtectionPin))
            {
                return ((sysComponents.SysProtectionPin)value).name;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    // An empty string yields null, clearing the property. For a non-empty name,
                    // the first PIN whose name matches exactly and case-sensitively is returned,
                    // so "Admin" does not match "admin". A name with no match leaves the try and
                    // goes to base.ConvertFrom. If m_list is still null, the foreach throws, and
                    // that is rethrown as an ArgumentException.
                    if ((((string)value).Length > 0))
                    {
                        foreach (sysComponents.SysProtectionPin el in m_list)
                        {
                            if (el.name == (string)value)
                            {
                                return el;
                            }
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    throw new ArgumentException(
                        "Can not convert '" + (string)value);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class UIflashObjBackup
    {
        public System.Xml.XmlNode object_xml;
        public System.Windows.Forms.TreeNode page_node;
        public int object_position;
    }
}
