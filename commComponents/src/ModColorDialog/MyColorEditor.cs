/*
 * Shows a modal color dialog when a MyColor property is edited in a property grid. It finds the
 * XML node that owns the edited object by reflection on a "my_node" field. It loads the dialog's
 * last eight custom-color slots from a "custom_colors" attribute on that document's root element
 * and writes them back after the dialog closes. Without the node, the dialog still works, but
 * custom colors are neither loaded nor saved. The color the dialog ends with is returned as a new
 * MyColor.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace commComponents.ModColorDialog
{
    public class MyColorEditor : UITypeEditor
    {
        /// <summary>
        /// Cached across calls, and replaced whenever a provider is passed in.
        /// </summary>
        private IWindowsFormsEditorService service = null;
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (service != null)
            {
                XmlNode parent_node = null;
                // Looks at public members of the instance's base type. The first match is cast to
                // FieldInfo, so my_node must be a field there, not a property.
                if (context.Instance.GetType().BaseType.GetMember("my_node").Length > 0)
                {
                    FieldInfo field_info = (FieldInfo)context.Instance.GetType().BaseType.GetMember("my_node").GetValue(0);
                    parent_node = (XmlNode)field_info.GetValue(context.Instance);

                }

                MyColor prop_value = (MyColor)value;
                ColorDialog color_dialog = new ColorDialog();

                // Holds sixteen dialog slots. The first eight are fixed presets that are never
                // saved. The last eight receive the document's custom colors, and 16777215 fills
                // any slot with nothing in it.
                int[] default_colors = new int[16] { 8473108, 13208432, 11513775, 14013909, 15921906, 568312, 6314957, 6009723, 16777215, 16777215, 16777215, 16777215, 16777215, 16777215, 16777215, 16777215 };

                // Stays all 16777215 when the document has no attribute, or only empty entries.
                int[] custom_colors = new int[8] { 16777215, 16777215, 16777215, 16777215, 16777215, 16777215, 16777215, 16777215 };

                if (parent_node != null)
                {
                    if (parent_node.OwnerDocument.DocumentElement.HasAttribute("custom_colors"))
                    {
                        string my_string = parent_node.OwnerDocument.DocumentElement.Attributes["custom_colors"].Value;
                        if (my_string != "")
                        {
                            // The attribute has the form "r,g,b|r,g,b|...". Only the first eight
                            // entries are read. An empty entry keeps the filler, so
                            // "255,0,0||0,0,255" fills slots 8 and 10 and leaves slot 9 empty.
                            string[] strings = my_string.Split(new char[] { '|' });
                            for (int i = 0; i < Math.Min(strings.Length, 8); i++)
                            {
                                if (strings[i] != "")
                                {
                                    MyColor col = new MyColor(strings[i]);
                                    custom_colors[i] = ColorTranslator.ToWin32(Color.FromArgb(col.GetARGB()));
                                }
                            }
                            // Places the eight loaded values at indices 8 to 15, after the
                            // presets.
                            custom_colors.CopyTo(default_colors, 8);
                        }
                    }
                }


                // Assigned only after the slots are filled, so the dialog starts with the
                // document's colors.
                color_dialog.CustomColors = default_colors;

                if (prop_value != null)
                    color_dialog.Color = Color.FromArgb(prop_value.GetARGB());
                if (color_dialog.ShowDialog() != DialogResult.OK)
                    return value;

                //save custom colors
                if (parent_node != null)
                {
                    string my_string = "";
                    // Saves only slots 8 to 15 and skips any slot equal to the filler. Gaps
                    // therefore close up: a color in slot 10 with slot 9 empty is written first
                    // and loads back into slot 8.
                    for (int i = 8; i < color_dialog.CustomColors.Length; i++)
                    {
                        if (color_dialog.CustomColors[i] != 16777215)
                        {
                            MyColor col = new MyColor(ColorTranslator.FromWin32(color_dialog.CustomColors[i]).ToArgb());
                            my_string += col.ToString() + "|";
                        }
                    }
                    // Drops the trailing separator. When no slot was used, the attribute is set to
                    // an empty string, which the loading branch skips.
                    my_string = my_string.TrimEnd(new char[] { '|' });
                    parent_node.OwnerDocument.DocumentElement.SetAttribute("custom_colors", my_string);
                }
                // Rebuilt from ToArgb through the int constructor, so any alpha from the dialog is
                // dropped.
                value = new MyColor(color_dialog.Color.ToArgb());
            }

            return value;
        }

    }
}
