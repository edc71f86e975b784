/*
 * Lets the property grid edit a UIComfort's fan levels in a modal tree dialog. The current levels
 * are cloned into the dialog's list and re-parented to the widget, so Cancel leaves both the
 * originals and the XML untouched. On OK the dialog's list becomes the new value, and the widget's
 * FanLevels XML child is rebuilt from it, one FanLevel element per level in list order. Undo stack
 * conditions are saved and restored around the cloning and again around the whole dialog.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

//my custom libraries
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;
using System.Drawing.Design;
using UndoMethods;

using UIComponents.Resources;


namespace UIComponents
{
    public class UIComfortFanLevelCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context,

                     IServiceProvider provider,

                     object value)
        {

            // context.Instance must be the UIComfort being edited, or the cast throws. Its my_node
            // is the XML that the OK branch rewrites.
            UIComfort uitt = (UIComfort)context.Instance;

            MyCollectionEditorForm editor = new MyCollectionEditorForm();
            editor.SetObjType(typeof(UIComfortFanLevel));

            //cast the current value into the specific object
            List<UIComfortFanLevel> myparameters = (List<UIComfortFanLevel>)value;

            editor.getTextDel = new MyCollectionEditorForm.getTextDelegate(getTextForObject);
            
            editor.SetObjParent(uitt);
            // The cloning runs inside its own save/restore of the undo stack condition. A second
            // save follows and is only restored after the dialog is disposed, so the dialog edits
            // and the XML rewrite fall inside it.
            UndoRedoManager.Instance().saveStackCondition();
            editor.my_list = new List<UIComfortFanLevel>();
            //save a copy of the current collection in a temp variable
            foreach (UIComfortFanLevel ii in myparameters)
            {
                UIComfortFanLevel tmp_ii = UIComponents.UIflashObj.Clone<UIComfortFanLevel>(ii);
                tmp_ii.parent = uitt;
                editor.my_list.Add(tmp_ii);
            }

            UndoRedoManager.Instance().restoreStackCondition();
            UndoRedoManager.Instance().saveStackCondition();
            
            //populate the initial collection of parameter into the treeeditor
            editor.populateTree();

            //set the custom editor titbar
            editor.Text = Resources.UIComfortFanLevel.Editor_title;

            DialogResult result = editor.ShowDialog();

            //The following code will be executed once the collection editor will be closed
            if (result == DialogResult.OK)
            {

                //get new paramters value
                value = editor.my_list;

                myparameters = (List<UIComfortFanLevel>)value;
                

                XmlDocument doc = uitt.my_node.OwnerDocument;
                XmlNode parameters = uitt.my_node["FanLevels"];
                if (parameters == null)
                {
                    parameters = doc.CreateElement("FanLevels");
                    uitt.my_node.AppendChild(parameters);
                }

                // RemoveAll drops every existing child of FanLevels, so levels deleted in the
                // dialog disappear. For example, three stored levels edited down to two leave
                // exactly two FanLevel elements.
                parameters.RemoveAll();
                //do the configuration modification
                foreach (UIComfortFanLevel myprop in myparameters)
                {
                    XmlElement el = doc.CreateElement("FanLevel");

                    //set the value into the xlmdocument
                    myprop.updateNode(ref el);
                    parameters.AppendChild(el);
                }
            }
            editor.Dispose();
            UndoRedoManager.Instance().restoreStackCondition();
            return value;
        }

        

        /// <summary>
        /// Gives the label of a level in the editor tree: its name, or the localized default name
        /// when the name is null or empty.
        /// </summary>
        public string getTextForObject(object obj)
        {

            UIComfortFanLevel i = (UIComfortFanLevel)obj;
            if (i.name != null && i.name != String.Empty)
            {
                return i.name;
            }
            return Resources.UIComfortFanLevel.Default_name;
        }
    }
}
