/*
 * Describes one status a device can report, with an id formed from its parent's name and index,
 * and supplies a modal property-grid editor for it. The editor opens MyStatusEditorForm and titles
 * it from a _name field reached by reflection. It preselects the current status and the text of a
 * matching parameters property. After the dialog closes it writes the chosen status and parameter
 * result back to the edited object, or clears both when nothing was chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace commComponents
{
    public class GenericStatusDesc
    {
        public object parent;
        public string id;
        public string name;
        public string description;
        public int num_parametri;
        public List<string> param_description;
        public GenericStatusDescType type;
        public int status_type_id;
        public string comm_obj;
        public int group;
        public int priority;
        public int order;

        public GenericStatusDesc(string m_name, string m_desc,
            GenericStatusDescType m_type, int m_param, string[] m_param_desc,string parent_name, int parent_index, 
            object m_parent, int m_status_type_id,string m_comm_obj, 
            int m_group=0,int m_priority=0, int m_order=0)
        {
            name = m_name;
            description = m_desc;
            num_parametri = m_param;
            // param_description stays null when no descriptions are passed; num_parametri is kept
            // as given, apart from that array's length.
            if (m_param_desc != null) param_description = new List<string>(m_param_desc);
            // For example parent "Dimmer" at index 2 gives the id "Dimmer||2".
            id = parent_name + "||" + parent_index.ToString();
            parent = m_parent;
            type = m_type;
            status_type_id = m_status_type_id;
            comm_obj = m_comm_obj;
            group = m_group;
            priority = m_priority;
            order = m_order;
        }

        public override string ToString()
        {
            return description;
        }

        public enum GenericStatusDescType
        {
            ValueBin,
            Value,
            String
        }

        public class GenericStatusEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // Modal makes the grid show an ellipsis button that calls EditValue.
                return UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                MyStatusEditorForm myForm = new MyStatusEditorForm();
                myForm.SetObjType(typeof(GenericStatusDesc));

                //Sets the proper text in the edit form window
                Object cont = null;
                string paramPropName = "cmd_params";
                // GetMember without binding flags sees public members only, so the title comes
                // from a public _name field on the base type, else from the _name of the object
                // held in a public _parent field.
                if (context.Instance.GetType().BaseType.GetMember("_name").Length > 0)
                {
                    FieldInfo field = (FieldInfo)context.Instance.GetType().BaseType.GetMember("_name").GetValue(0);
                    myForm.Text = (string)field.GetValue(context.Instance);
                }
                else if (context.Instance.GetType().GetMember("_parent").Length > 0 &&
                    (cont = ((FieldInfo)context.Instance.GetType().GetMember("_parent").GetValue(0)).GetValue(context.Instance)).GetType().GetMember("_name").Length > 0)
                {
                    FieldInfo field = (FieldInfo)cont.GetType().GetMember("_name").GetValue(0);
                    myForm.Text = (string)field.GetValue(cont);
                }
                // When the edited property cannot be found by name, nothing is preselected and
                // nothing is written back after the dialog.
                PropertyInfo prop = context.Instance.GetType().GetProperty(context.PropertyDescriptor.Name);
                if (prop != null)
                {
                    GenericStatusDesc myStatus = (GenericStatusDesc)prop.GetValue(context.Instance, null);
                    myForm.SetSelectedItem(myStatus);

                    // Parameters live in a sibling property: "on_status" is cut after its last
                    // underscore to give "on_parameters"; names with no underscore, or only one at
                    // the start, use cmd_params.
                    if (context.PropertyDescriptor.Name.LastIndexOf("_") > 0)
                    {
                        paramPropName = context.PropertyDescriptor.Name.Substring(0,
                            context.PropertyDescriptor.Name.LastIndexOf("_") + 1) + "parameters";
                        PropertyInfo paramValue = context.Instance.GetType().GetProperty(paramPropName);
                        if (paramValue != null)
                        {
                            myForm.SetParametersValue((String)paramValue.GetValue(context.Instance, null));
                        }
                    }
                    else
                    {
                        paramPropName = "cmd_params";
                        PropertyInfo paramValue = context.Instance.GetType().GetProperty("cmd_params");
                        if (paramValue != null)
                        {
                            myForm.SetParametersValue((String)paramValue.GetValue(context.Instance, null));
                        }
                    }
                }

                //Shows the form window
                myForm.ShowDialog();

                // The selection and param_res are written back once the form closes; with no
                // selection, both the status and its parameters property are set to null.
                if (prop != null)
                {
                    if (myForm.my_sel_item != null)
                    {
                        prop.SetValue(context.Instance, myForm.my_sel_item, null);
                        PropertyInfo paramValue = context.Instance.GetType().GetProperty(paramPropName);
                        if (paramValue != null) paramValue.SetValue(context.Instance, myForm.param_res, null);
                    }
                    else
                    {
                        prop.SetValue(context.Instance, null, null);
                        PropertyInfo paramValue = context.Instance.GetType().GetProperty(paramPropName);
                        if (paramValue != null) paramValue.SetValue(context.Instance, null, null);
                    }
                }
                // The unchanged value is returned because the new one was already stored through
                // reflection.
                return value;
            }
        }
    }
}
