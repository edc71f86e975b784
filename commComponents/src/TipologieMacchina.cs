/*
 * Holds group addresses as lists of address strings, in a read variant that may allow several
 * addresses and a write variant that holds one address with an optional '*' internal marker.
 * KnxGroupAddressConverter turns grid text into these values. It checks each entry with
 * KNXObject.isValidKnxGroupNum and keeps the read/write flags of the value already on the
 * property. The three editors open the single ETS dialog kept in commonDefs.ets_editor, create it
 * on first use and pass it the first address together with the value.
 */
using System;
using System.Collections.Generic;
using UndoMethods;
using System.ComponentModel;
using System.Drawing.Design;

namespace commComponents {
	public class KnxGroupAddress {
		public List<String> addresses;
		public KnxGroupAddress() {
			addresses = new List<String>();
		}
		/// <summary>
		/// Joins the addresses with ';' and drops the last separator, so {"a","b"} gives "a;b" and
		/// an empty list gives an empty string; the converter splits this text again on input.
		/// </summary>
		public override String ToString() {
			String s = "";
			foreach (String el in addresses) {
				s += el + ";";
			}
			if (s.EndsWith(";"))
				s = s.Remove(s.Length - 1);
			return s;
		}
		/// <summary>
		/// Exact, case-sensitive match against each stored address; knxGroup is not normalised
		/// first.
		/// </summary>
		public bool hasKNXGroup(String knxGroup) {
			foreach (String s in addresses) {
				if (s == knxGroup) return true;
			}
			return false;
		}
	}

	public class KnxReadGroup : KnxGroupAddress {

		public Boolean multiGroup;

		public KnxReadGroup() {
			multiGroup = false;
			addresses = new List<String>();
		}

		public KnxReadGroup(Boolean has_multiGroup) {
			multiGroup = has_multiGroup;
			addresses = new List<String>();
		}
		/// <summary>
		/// Splits on ';' or ',' and keeps only the entries isValidKnxGroupNum accepts, in the form
		/// that call leaves them through ref. Empty and invalid pieces are skipped silently,
		/// whereas the converter throws on them.
		/// </summary>
		public KnxReadGroup(Boolean has_multiGroup, String attr_value) {
			multiGroup = has_multiGroup;
			addresses = new List<String>();
			String[] my_knx_group_array = attr_value.Split(new char[] { ';', ',' });
			for (int i = 0; i < my_knx_group_array.Length; i++) {
				String val_tmp = my_knx_group_array[i];
				if (val_tmp == "") continue;
				if (KNXObject.isValidKnxGroupNum(ref val_tmp)) addresses.Add(val_tmp);
			}
		}
	}

	public class KnxWriteGroup : KnxGroupAddress {
		public Boolean internal_use;
		/// <summary>
		/// Allows the '*' prefix for this property; the converter sets internal_use only when this
		/// is true.
		/// </summary>
		public Boolean internal_enabled;
		public KnxWriteGroup() {
			internal_enabled = false;
			addresses = new List<String>();
		}
		public KnxWriteGroup(Boolean internal_enabled_s) {
			internal_enabled = internal_enabled_s;
			addresses = new List<String>();
		}
		public KnxWriteGroup(String attr_value) : this(false,attr_value) {
		}

		/// <summary>
		/// Takes one address with an optional '*' prefix, which is stripped before validation and
		/// recorded in internal_use; no splitting is done. Empty or rejected text leaves the
		/// address list empty.
		/// </summary>
		public KnxWriteGroup(Boolean internal_enabled_s, String attr_value) {
			internal_enabled = internal_enabled_s;
			addresses = new List<String>();
			if (attr_value.StartsWith("*")) {
				String val_tmp = attr_value.Substring(1);
				if (!KNXObject.isValidKnxGroupNum(ref val_tmp)) return;
				addresses = new List<String>();
				addresses.Add(val_tmp);
				internal_use = true;
			} else {
				if (!KNXObject.isValidKnxGroupNum(ref attr_value)) return;
				addresses = new List<String>();
				addresses.Add(attr_value);
				internal_use = false;
			}
		}
		/// <summary>
		/// Writes only the first address, with '*' restored when internal_use is set.
		/// </summary>
		public override String ToString() {
			if (addresses == null) {
				return "";
			}
			if (addresses.Count == 0) {
				return "";
			}
			if (internal_use) return "*" + addresses[0];
			return addresses[0];
		}

	}

	public class KnxGroupAddressConverter : TypeConverter {

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			if (sourceType == typeof(String)) {
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Builds a new value instead of changing the current one, and copies multiGroup or
		/// internal_enabled from the property's current value (false when that is null). A rejected
		/// entry throws FormatException with KNX_Group_Error. Example: on a read group with
		/// multiGroup false, two valid entries throw on the second, one entry is accepted, and an
		/// empty string gives an empty list.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (value is String) {
				String attr_value = Convert.ToString(value);
				KnxGroupAddress res = null;

				if (context.PropertyDescriptor.PropertyType == typeof(KnxReadGroup)) {
					KnxReadGroup rg = (KnxReadGroup)context.PropertyDescriptor.GetValue(context.Instance);
					if (rg != null)
						res = new KnxReadGroup(rg.multiGroup);
					else
						res = new KnxReadGroup(false);
					res.addresses = new List<String>();
					String[] my_knx_group_array = attr_value.Split(new char[] { ';', ',' });
					for (int i = 0; i < my_knx_group_array.Length; i++) {
						String val_tmp = my_knx_group_array[i];
						if (val_tmp == "") continue;
						if (KNXObject.isValidKnxGroupNum(ref val_tmp)) {
							if ((res.addresses.Count>0) && (!((KnxReadGroup)res).multiGroup)) {
								throw new FormatException(commComponents.Resources.strings.KNX_Group_Error);
							}
							res.addresses.Add(val_tmp);
						} else
							throw new FormatException(commComponents.Resources.strings.KNX_Group_Error); 
					}
				} else if (context.PropertyDescriptor.PropertyType == typeof(KnxWriteGroup)) {
					KnxWriteGroup rg = (KnxWriteGroup)context.PropertyDescriptor.GetValue(context.Instance);
					if (rg != null)
						res = new KnxWriteGroup(rg.internal_enabled);
					else
						res = new KnxWriteGroup(false);
					// An empty string gives a write group with no address, which shows as an empty
					// string.
					if (attr_value.Length > 0) {

						if (attr_value.StartsWith("*")) {
							String val_tmp = attr_value.Substring(1);
							if (!KNXObject.isValidKnxGroupNum(ref val_tmp)) throw new FormatException(commComponents.Resources.strings.KNX_Group_Error);
							else {
								res.addresses.Add(val_tmp);
								// Without internal_enabled the '*' is dropped and the plain
								// address is stored with internal_use false.
								if (((KnxWriteGroup)res).internal_enabled)
									((KnxWriteGroup)res).internal_use = true;
							}

						} else {
							if (!KNXObject.isValidKnxGroupNum(ref attr_value)) {
								throw new FormatException(commComponents.Resources.strings.KNX_Group_Error);
							} else {
								res.addresses.Add(attr_value);
								((KnxWriteGroup)res).internal_use = false; 
							}
						}
					}
				} else {
					res = new KnxGroupAddress();
					if (!KNXObject.isValidKnxGroupNum(ref attr_value)) throw new FormatException(commComponents.Resources.strings.KNX_Group_Error);
					else {
						res.addresses = new List<String>();
						res.addresses.Add(attr_value);
					}
				}
				return res;
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (destinationType == null) {
				throw new ArgumentNullException("destinationType");
			}
			if ((destinationType == typeof(String)) && (value != null)) {
				return value.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	public class KnxGroupAddressEditor : UITypeEditor {

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
		/// <summary>
		/// A null value becomes an empty base group. The same object is returned, so the result
		/// holds whatever the dialog did to its list.
		/// </summary>
		public override System.Object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,
																System.Object value) {
			if (commonDefs.ets_editor == null) {
				commonDefs.ets_editor = new ETS(true);
			}
			if (value == null) {
				value = new KnxGroupAddress();
				((KnxGroupAddress)value).addresses = new List<String>();

			}
			if (((KnxGroupAddress)value).addresses.Count > 0)
				commonDefs.ets_editor.showEtsDialog(((KnxGroupAddress)value).addresses[0], (KnxGroupAddress)value);
			else
				commonDefs.ets_editor.showEtsDialog(null, (KnxGroupAddress)value);
			return value;
		}

	}

	public class KnxReadGroupEditor : UITypeEditor {

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
		public override System.Object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,
																System.Object value) {

			if (commonDefs.ets_editor == null) {
				commonDefs.ets_editor = new ETS(true);
			}
			// A null value becomes a read group with multiGroup true. Otherwise a new instance
			// keeps multiGroup and shares the same addresses list, so the returned reference
			// differs while list changes reach both.
			if (value == null) {
				value = new KnxReadGroup(true);
			} else {
				KnxReadGroup value_ = (KnxReadGroup)value;
				value = new KnxReadGroup(value_.multiGroup);
				((KnxReadGroup)value).addresses = value_.addresses;
			}
			if (((KnxReadGroup)value).addresses.Count > 0)
				commonDefs.ets_editor.showEtsDialog(((KnxReadGroup)value).addresses[0], (KnxGroupAddress)value);
			else
				commonDefs.ets_editor.showEtsDialog(null, (KnxGroupAddress)value);
			return value;
		}

	}

	public class KnxWriteGroupEditor : UITypeEditor {

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
		public override System.Object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,
																System.Object value) {

			if (commonDefs.ets_editor == null) {
				commonDefs.ets_editor = new ETS(true);
			}
			// On OK the property is also set through the descriptor to the dialog's my_knx_group,
			// and the value passed to the dialog is returned as well.
			System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.None;
			if (value == null) {
				value = new KnxWriteGroup();
				((KnxWriteGroup)value).addresses = new List<String>();
			}
			if (((KnxWriteGroup)value).addresses.Count > 0)
				res = commonDefs.ets_editor.showEtsDialog(((KnxWriteGroup)value).addresses[0], (KnxGroupAddress)value);
			else
				res = commonDefs.ets_editor.showEtsDialog(null, (KnxGroupAddress)value);
			if (res == System.Windows.Forms.DialogResult.OK) {
				context.PropertyDescriptor.SetValue(context.Instance, commonDefs.ets_editor.my_knx_group);
			}
			return value;
		}

	}
}
