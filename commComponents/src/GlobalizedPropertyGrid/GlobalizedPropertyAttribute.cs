/*
 * Marks a property with a resource key for its display name, plus optional Description and Table
 * strings, for a globalized property grid to read. Only one may be applied per property, and
 * properties that override it inherit it. Description and Table stay empty strings unless set as
 * named arguments.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace commComponents.GlobalizedPropertyGrid
{
    #region GlobalizedPropertyAttribute

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class GlobalizedPropertyAttribute : Attribute
    {
        string resourceName = "";
        string resourceDescription = "";

        public GlobalizedPropertyAttribute(string name)
        {
            resourceName = name;
        }

        public string Name
        {
            get { return resourceName; }
            set { resourceName = value; }
        }

        public string Description
        {
            get { return resourceDescription; }
            set { resourceDescription = value; }
        }

        public string Table
        {
            get { return resourceTable; }
            set { resourceTable = value; }
        }
        string resourceTable = "";
    }

    #endregion
}
