/*
 * Supplies design-time editors and converters for a property grid. Four editors open a modal
 * dialog: one picks an XML file path, one edits a TimeSpan, and the image and font editors reuse
 * selector dialogs kept on commonDefs, each created on first use. The editors and converters
 * branch on the runtime type name of context.Instance and read or write properties such as name,
 * gr_type, res_index, res_character and font_icon by reflection. Renaming those classes or
 * properties therefore changes which branch runs, with no compile error. The two converters pass
 * strings through unchanged and, for string output, pick display values from the images resources.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;

namespace commComponents
{
    /// <summary>
    /// Classe per editor per lutron
    /// </summary>
	public class MyLutronFileEditor : UITypeEditor
	{
        /// <summary>
        /// OpenFileDialog
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        /// <summary>
        /// GetEditStyle
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
		    // Modal makes the grid show an ellipsis button that calls EditValue, rather than a
		    // dropdown.
		    return UITypeEditorEditStyle.Modal;
		}

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
	    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// A new dialog is built on every call and disposed before returning, so nothing from
			// one edit carries over to the next.
			openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			openFileDialog1.DefaultExt = "*.xml";
			// Filter is label and pattern pairs split by '|': the localized label with (*.xml)
			// maps to *.xml, and the second pair matches all files.
			openFileDialog1.Filter = Resources.strings.File_lutron + "(*.xml)|*.xml|" + Resources.strings.Tutti_i_file + " (*.*)|*.*";
			openFileDialog1.Title = Resources.strings.File_lutron_caption;
			// Only OK replaces value with the chosen full path. Cancel returns the value passed
			// in, unchanged.
			if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				value = openFileDialog1.FileName;
			openFileDialog1.Dispose();

			return value;
		}
	}

    /// <summary>
	/// Classe classe editor timespan
	/// </summary>
	public class MyTimeSpanEditor : System.Drawing.Design.UITypeEditor
	{
        /// <summary>
        /// GetEditStyle
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Same modal style as the other editors here, so EditValue runs from the grid's
			// ellipsis button.
			return UITypeEditorEditStyle.Modal;
		}

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// The cast requires value to be a boxed TimeSpan. A null or any other type throws
			// before the dialog opens.
			MyTimeSpanEditorForm frm = new MyTimeSpanEditorForm((TimeSpan)value);
			// If the edited object has a public property called name, its value becomes the dialog
			// title. The string cast throws if that property holds a non-string.
			if (context.Instance.GetType().GetProperty("name") != null)
			{
				System.Reflection.PropertyInfo tmp = context.Instance.GetType().GetProperty("name");
				frm.setTitle((string)tmp.GetValue(context.Instance, null));
			}
			// The using block disposes the form whether the dialog ends with OK, Cancel or an
			// exception.
			using (frm)
			{
				// On OK the form's new TimeSpan is returned. Otherwise the original value goes
				// back to the grid.
				if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					return frm.getNewValue();
			}
			return value;
		}
	}

    /// <summary>
    /// Classe classe editor per selezione im magini
    /// </summary>
	public class ImageSelEditor : System.Drawing.Design.UITypeEditor
	{
        /// <summary>
        /// GetEditStyle
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal style, so the grid opens this editor from an ellipsis button.
			return UITypeEditorEditStyle.Modal;
		}

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
            // The selector is created once and stored on commonDefs, so every later edit reuses
            // the same instance instead of a fresh dialog.
            if (commonDefs.image_selector == null)
                commonDefs.image_selector = new ImageSelector();

			System.Reflection.PropertyInfo obj_name;
			// The title comes from name via ToString, so a null name throws NullReferenceException
			// here.
			if (context.Instance.GetType().GetProperty("name") != null)
			{
				obj_name = context.Instance.GetType().GetProperty("name");
                commonDefs.image_selector.setTitle(obj_name.GetValue(context.Instance, null).ToString());
			}

			// Function is the fallback for any type name not listed below, including
			// Function_class. For example, a UIRoller instance selects Roller, and UIGenericButton
			// selects Font.
			TemplateType t_type = TemplateType.Function;

			switch (context.Instance.GetType().Name)
			{
				case "UILampada":
					t_type = TemplateType.Lamp;
					break;
				case "UIRoller":
					t_type = TemplateType.Roller;
					break;
				case "UIBlinds":
					t_type = TemplateType.Blinds;
					break;
				case "UIScenery":
					t_type = TemplateType.Scene;
					break;
				case "UIGenericButton":
					t_type = TemplateType.Font;
					break;
			}
            // The image set for t_type is chosen before the current index is applied below.
            commonDefs.image_selector.selectImages(t_type);

			System.Reflection.PropertyInfo obj_type;
			// gr_type takes precedence over res_index. Whichever is found is turned into text and
			// parsed with Int32.Parse, so a value of 3 selects index 3, while text that is not an
			// integer throws FormatException. If neither property exists, no index is set.
			if (context.Instance.GetType().GetProperty("gr_type") != null)
			{
				obj_type = context.Instance.GetType().GetProperty("gr_type");
                commonDefs.image_selector.setSelectedIndex(Int32.Parse(obj_type.GetValue(context.Instance, null).ToString()));
			}
			else
				if (context.Instance.GetType().GetProperty("res_index") != null)
				{
					System.Reflection.PropertyInfo res_index;
					res_index = context.Instance.GetType().GetProperty("res_index");
                    commonDefs.image_selector.setSelectedIndex(Int32.Parse(res_index.GetValue(context.Instance, null).ToString()));             
				}

            // Cancel leaves value unchanged. On OK, the chosen character is written directly to
            // res_character when that property exists, and the chosen index becomes the return
            // value the grid assigns to the edited property.
            if (commonDefs.image_selector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if (context.Instance.GetType().GetProperty("res_character") != null)
				{
					System.Reflection.PropertyInfo res_character;
					res_character = context.Instance.GetType().GetProperty("res_character");
                    res_character.SetValue(context.Instance, commonDefs.image_selector.selectedChar, null);
                }
                value = commonDefs.image_selector.selectedIndex;
            }

            return value;
		}
	}

    /// <summary>
    /// Classe ImageTypeConverter
    /// </summary>
	public class ImageTypeConverter : System.ComponentModel.TypeConverter
	{
        /// <summary>
        /// CanConvertFrom
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
		{
			// Strings are accepted and returned as they are. Other source types are left to the
			// base TypeConverter.
			return sourceType == typeof(System.String) || base.CanConvertFrom(context, sourceType);
		}

        /// <summary>
        /// ConvertFrom
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// Non-string input goes to the base class, which throws NotSupportedException for
			// types it cannot convert.
			if (!(value is System.String)) return base.ConvertFrom(context, culture, value);

			return Convert.ToString(value);
		}

        /// <summary>
        /// ConvertTo
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// check if ArgumentNullException should be thrown
			if (destinationType == null)
			{
				throw new System.ArgumentNullException("destinationType");
			}

			// check if string type conversion is desired
			if (destinationType == typeof(System.String))
			{
				// For string output the passed value is ignored. The resource key is a prefix
				// picked by the instance's type name plus the text of a property. For example, a
				// UIRoller with gr_type 2 looks up roll_2, and a missing key makes GetString
				// return null.
				switch (context.Instance.GetType().Name)
				{
					case "UILampada":
						if (context.Instance.GetType().GetProperty("gr_type") != null)
						{
							System.Reflection.PropertyInfo obj_prop;
							obj_prop = context.Instance.GetType().GetProperty("gr_type");
							return Resources.images.ResourceManager.GetString("lamps_" + obj_prop.GetValue(context.Instance, null).ToString());
						}
						break;
					case "UIRoller":
						if (context.Instance.GetType().GetProperty("gr_type") != null)
						{
							System.Reflection.PropertyInfo obj_prop;
							obj_prop = context.Instance.GetType().GetProperty("gr_type");
							return Resources.images.ResourceManager.GetString("roll_" + obj_prop.GetValue(context.Instance, null).ToString());
						}
						break;
					case "UIBlinds":
						if (context.Instance.GetType().GetProperty("gr_type") != null)
						{
							System.Reflection.PropertyInfo obj_prop;
							obj_prop = context.Instance.GetType().GetProperty("gr_type");
							return Resources.images.ResourceManager.GetString("lam_" + obj_prop.GetValue(context.Instance, null).ToString());
						}
						break;
					case "UIScenery":
						if (context.Instance.GetType().GetProperty("gr_type") != null)
						{
							System.Reflection.PropertyInfo obj_prop;
							obj_prop = context.Instance.GetType().GetProperty("gr_type");
							return Resources.images.ResourceManager.GetString("scene_" + obj_prop.GetValue(context.Instance, null).ToString());
						}
						break;
					// For Function_class the index comes from res_index instead of gr_type. A
					// value of -1 returns funct_END directly, and any other value n looks up the
					// key funct_n.
					case "Function_class":
						if (context.Instance.GetType().GetProperty("res_index") != null)
						{
							System.Reflection.PropertyInfo obj_prop;
							obj_prop = context.Instance.GetType().GetProperty("res_index");
							if (obj_prop.GetValue(context.Instance, null).ToString() == "-1")
							{
								return Resources.images.funct_END;
							}
							else
							{
								return Resources.images.ResourceManager.GetString("funct_" + obj_prop.GetValue(context.Instance, null).ToString());
							}
						}
						break;
				}
				// A listed type without the expected property, or any unlisted type, falls through
				// to an empty string rather than to the base conversion.
				return "";
			}

			// Always call base, even if you can't convert.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

    /// <summary>
    /// Converte type font
    /// </summary>
    public class FontTypeConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// CanConvertFrom
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            // Like ImageTypeConverter, string input is accepted, and other source types go to the
            // base class.
            return sourceType == typeof(System.String) || base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// ConvertFrom
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Strings pass through unchanged. Other input goes to the base ConvertFrom, which
            // throws if it cannot convert.
            if (!(value is System.String)) return base.ConvertFrom(context, culture, value);

            return Convert.ToString(value);
        }
        /// <summary>
        /// ConvertTo
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // check if ArgumentNullException should be thrown
            if (destinationType == null)
            {
                throw new System.ArgumentNullException("destinationType");
            }

            // check if string type conversion is desired
            if (destinationType == typeof(System.String))
            {
                // For string output, the result depends only on whether value is non-null,
                // non-empty text: img_sel if so, img_no_sel otherwise. This applies only when the
                // type name matches and its icon property exists. Any other case reaches the base
                // class, which returns the value's ToString text.
                if ((context.Instance.GetType().Name == "UIGenericButton" || context.Instance.GetType().Name == "UIScenery" || context.Instance.GetType().Name == "UILampada"))
                {
                    if (context.Instance.GetType().GetProperty("font_icon") != null)
                    {                        
                        if (value != null && value.ToString() != "")
                            return Resources.images.img_sel;
                        else
                            return Resources.images.img_no_sel;
                    }
                }
                else
                    if (context.Instance.GetType().Name == "UIGenericFeedbackState")
                    {
                        if (context.Instance.GetType().GetProperty("icon") != null)
                        {
                            if (value != null && value.ToString() != "")
                                return Resources.images.img_sel;
                            else
                                return Resources.images.img_no_sel;
                        }
                    }
                    else
                        if (context.Instance.GetType().Name == "UIGenericOnOff")
                        {
                            if (context.Instance.GetType().GetProperty("icon_on") != null || context.Instance.GetType().GetProperty("icon_off") != null)
                            {
                                if (value != null && value.ToString() != "")
                                    return Resources.images.img_sel;
                                else
                                    return Resources.images.img_no_sel;
                            }
                        }
            }

            // Always call base, even if you can't convert.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    } 

    /// <summary>
    /// Classe classe editor per font
    /// </summary>
    public class FontSelEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// GetEditStyle
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style, so the grid opens the font selector from an ellipsis button.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // Like the image selector, a single FontSelector is created on first use, kept on
            // commonDefs and reused by every later edit.
            if (commonDefs.font_selector == null)
                commonDefs.font_selector = new FontSelector();

            TemplateType t_type;

            // Unlike ImageSelEditor, every type name other than UILampada and UIScenery falls to
            // Font, so t_type is assigned on every path before loadItems.
            switch (context.Instance.GetType().Name)
            {
                case "UILampada":
                    t_type = TemplateType.Lamp;
                    break;
                case "UIScenery":
                    t_type = TemplateType.Scene;
                    break;
                default:
                    t_type = TemplateType.Font;
                    break;
            }

            // Items for t_type are loaded before the title and current selection are set.
            commonDefs.font_selector.loadItems(t_type);

            System.Reflection.PropertyInfo obj_name;
            if (context.Instance.GetType().GetProperty("name") != null)
            {
                obj_name = context.Instance.GetType().GetProperty("name");
                // A null name throws NullReferenceException at ToString. A missing name property
                // just leaves the title alone.
                commonDefs.font_selector.setTitle(obj_name.GetValue(context.Instance, null).ToString());
            }

            System.Reflection.PropertyInfo font;
            // The current font_icon value is converted with Convert.ToString, so null becomes an
            // empty string, and is passed as the initial selection. Without font_icon, no
            // selection is set.
            if (context.Instance.GetType().GetProperty("font_icon") != null)
            {
                font = context.Instance.GetType().GetProperty("font_icon");
                commonDefs.font_selector.setSelectedItem(Convert.ToString(font.GetValue(context.Instance, null)));               
            }

            // Only OK replaces value with the selected item. Otherwise the original value returns
            // to the grid.
            if (commonDefs.font_selector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                value = commonDefs.font_selector.selectedItem;
            }
            return value;
        }

    }
   
}
