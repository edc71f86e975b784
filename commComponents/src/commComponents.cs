/*
 * Supplies property-grid editing for privilege and restriction values, plus a drop-down of
 * intercom accounts. The two editors open a modal dialog seeded with the current PrivilegesObj,
 * title it from the edited object's name, and return the dialog's result, or the untouched value
 * on cancel. The privileges editor also rebuilds the Privileges child of the object's XML node
 * from the dialog's groups and users. The converter fetches accounts through commonDefs.privileges
 * and maps them to and from their names, keeping the list in a field that standard-value and
 * conversion calls share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Design;
using System.Security;
using System.Reflection;
using System.Xml;

namespace commComponents
{
	public class PrivilegesEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}
		public override Object EditValue( ITypeDescriptorContext context, IServiceProvider provider, Object value )
		{
			//	create an edit form do the editing
			MyGroupUserEditor	MyForm = new MyGroupUserEditor( (PrivilegesObj) value );
			// The tree is filled before the dialog is shown so it opens with the current
			// privileges.
			MyForm.populateTree();

			// The title comes from a public "name" property read by reflection; objects without
			// one keep the form's own title.
			if( context.Instance.GetType().GetProperty("name") != null ) {
				PropertyInfo p = context.Instance.GetType().GetProperty("name");
				MyForm.setTitle( p.GetValue(context.Instance, null ).ToString() );
			}

			if( MyForm.ShowDialog() == DialogResult.OK )
			{
				//	if user pressed OK save value back to XML node
				PrivilegesObj p = MyForm.getPrivileges();

				// Output goes into the same document that owns p.my_node; an existing Privileges
				// element is reused, otherwise one is created and appended.
				XmlDocument	myXML = p.my_node.OwnerDocument;
				XmlNode	myNode = p.my_node["Privileges"];
				if( myNode == null ) {
					//	create a node for ourselves
					myNode = myXML.CreateElement("Privileges");
					p.my_node.AppendChild( myNode );
				}
				//	clear the child nodes
				myNode.RemoveAll();

				// Groups are written before users, so the element always holds all Group children
				// followed by all User children, each filled in place by updateNode.
				foreach( GroupObj g in p.groups ) {
					XmlElement	groupnode = myXML.CreateElement( "Group" );
					g.updateNode( ref groupnode );
					myNode.AppendChild(groupnode);
				}
				foreach( UserObj u in p.users ) {
					XmlElement	usernode = myXML.CreateElement("User");
					u.updateNode( ref usernode );
					myNode.AppendChild(usernode);
				}

				return p;
			}
			//	if user presses cancel do nothing
			return value;
		}
	}
	
	public class RestrictionsEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}
		public override Object EditValue( ITypeDescriptorContext context, IServiceProvider provider, Object value )
		{
			MyRestrictionsEditor	MyForm = new MyRestrictionsEditor( (PrivilegesObj) value );
			//	if we are IXmlObject get the name out of it
			if( context.Instance.GetType().BaseType.GetMember("_name").Length > 0 ) {
				FieldInfo p = (FieldInfo)context.Instance.GetType().BaseType.GetMember("_name").GetValue(0);
				MyForm.setTitle( (string)p.GetValue(context.Instance) );
			}
			//	if we are IGroupObj get the name of it
			else if( context.Instance.GetType().GetProperty("name") != null ) {
				PropertyInfo p = context.Instance.GetType().GetProperty("name");
				MyForm.setTitle( (string)p.GetValue(context.Instance, null ) );
			}
			MyForm.populateTree();
			if( MyForm.ShowDialog() == DialogResult.OK ) {
				return MyForm.getRestrictions();
			}
			//	if user presses cancel do nothing
			return value;
		}
	}
	
	public class SysIntercomAccountList : ExpandableObjectConverter
	{
		/// <summary>
		/// Cached account list; it stays null when the instance is neither UserObj nor GroupObj or
		/// when searchObjByType is null.
		/// </summary>
		List<Object>	m_list;

		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return false;
		}

		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			// Exact type comparison, so subclasses of UserObj or GroupObj get no list.
			if( context.Instance.GetType() == typeof( UserObj ) || context.Instance.GetType() == typeof( GroupObj ) ) {
				//	privileges is usually properly inialized by the time the property grid calls this to populate itself
				if( commonDefs.privileges.searchObjByType != null )
					m_list = commonDefs.privileges.searchObjByType( typeof( SysIntercomAccount ), true );
			}
			//	should always return true to tell the propertygrid there is a list to display
			return true;
		}
		
		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			// A list already loaded by GetStandardValuesSupported is reused rather than fetched
			// again.
			if( m_list == null ) {
				if( context.Instance.GetType() == typeof( UserObj ) || context.Instance.GetType() == typeof( GroupObj ) ) {
					//	privileges is usually properly inialized by the time the property grid calls this to populate itself
					if( commonDefs.privileges.searchObjByType != null )
						m_list = commonDefs.privileges.searchObjByType( typeof( SysIntercomAccount ), true );
				}
			}
			return new TypeConverter.StandardValuesCollection( m_list );
		}
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if( destinationType == typeof( string ) )
				return true;
			return base.CanConvertTo( context, destinationType );
		}
		public override Object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			// Only an exact SysIntercomAccount is shown by its name; anything else goes to the
			// base converter.
			if( value != null && destinationType == typeof( string ) && value.GetType() == typeof( SysIntercomAccount ) ) {
				return ((SysIntercomAccount)value).name;
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
		public override Boolean CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			if( sourceType == typeof( String ) )
				return true;
			return base.CanConvertFrom( context, sourceType );
		}
		public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
		{
			// For "Lobby", the account whose name is "Lobby" is returned; an empty string or no
			// match goes to the base converter, and any exception, including one from a null list,
			// becomes an ArgumentException.
			if( (value is String) ) {
				try {
					if( value.ToString().Length > 0 ) {
						foreach( SysIntercomAccount s in m_list ) {
							if( s.name == value.ToString() )
								return s;
						}
					}
					return base.ConvertFrom( context, culture, value );
				}
				catch {
					throw new System.ArgumentException( "Can not convert '" + (String)value );
				}
			}
			return base.ConvertFrom( context, culture, value );
		}
	}
}
