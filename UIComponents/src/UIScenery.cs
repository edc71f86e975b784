/*
 * Puts a scenery UI object, tied to one SysScenery, into the configuration. init reads the
 * object's XML attributes, filling in defaults for any that are missing, and then links the
 * scenery whose index matches scenery_index. Each property setter does two things: it writes the
 * new value back to my_node so the configuration keeps it, and it sends it to the live UI through
 * proxy_call. generateCommunicationObj copies the linked scenery's communication object indices
 * and its recordable flag onto the output element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using commComponents;
using commComponents.CustomAttributes;
using sysComponents;

namespace UIComponents {
	[UIComponentPriority(5, 10)]
	public class UIScenery : UIflashObj {
		private string _icon;
		private bool _use_background;
		private int _font_size;
		private commComponents.ModColorDialog.MyColor _text_color;
		private SysScenery _scenery;
		private int _scenery_index;
		private UISceneName _name_option;

		public UIScenery() { }

		#region init - getUsedResources

		/// <summary>
		/// Each missing attribute gets a default. A numeric attribute whose text is not an integer
		/// makes int.Parse throw, and the rest of init does not run.
		/// </summary>
		public override void	init( XmlNode XmlCfg, int page, int funct ) {
			base.init( XmlCfg, page, funct );
			if( XmlCfg.Attributes["use_background"] != null ) {
				// Only the exact texts "1" and "True" turn the background on, so "true" in lower
				// case reads as false. The use_background setter writes bool.ToString(), which
				// gives "True" or "False", so the value round-trips.
				_use_background = ( 
					XmlCfg.Attributes["use_background"].Value.ToString().Equals("1") ||
					XmlCfg.Attributes["use_background"].Value.ToString().Equals("True")
				);
			}
			else _use_background = false;

			if( XmlCfg.Attributes["icon"] != null ) {
				_icon = XmlCfg.Attributes["icon"].Value;
			}
			else _icon = "E075";

			if( XmlCfg.Attributes["name_option"] != null ) {
				// The integer is cast to UISceneName as it stands, with no check against the
				// enum's defined values.
				_name_option = (UISceneName)int.Parse( XmlCfg.Attributes["name_option"].Value );
			}
			else _name_option = UISceneName.fixed_name;

			if (XmlCfg.Attributes["font-size"] != null) {
				_font_size = int.Parse( XmlCfg.Attributes["font-size"].Value );
			}
			else _font_size = 19;

			if( XmlCfg.Attributes["color"] != null ) {
				_text_color = new commComponents.ModColorDialog.MyColor( XmlCfg.Attributes["color"].Value );
			}
			else _text_color = new commComponents.ModColorDialog.MyColor( "20,74,129" );

			// A missing index becomes -1. In that case the lookup below matches only a scenery
			// whose index is -1.
			if( XmlCfg.Attributes["scenery_index"] != null ) {
				_scenery_index = int.Parse( XmlCfg.Attributes["scenery_index"].Value );
			}
			else
				_scenery_index = -1;

			// The first scenery with a matching index wins. If none matches, _scenery is not
			// assigned and keeps its earlier value, which is null on a new object.
			List<object> lst = searchObjByType( typeof( SysScenery ), true );
			foreach( SysScenery scen in lst )
				if( scen.index == _scenery_index ) {
					_scenery = scen;
					break;
				}

			updatePropertyEditorWhenSelected();
		}

		public override System.Collections.ArrayList getUsedResources() {
			return null;
		}

		public override System.Collections.ArrayList getImagesForWeb() {
			return getUsedResources();
		}

		/// <summary>
		/// Seeds a new element with the same icon, font size and colour defaults that init uses. No
		/// use_background or scenery_index is written, so init later falls back to false and -1.
		/// </summary>
		public override bool AdditionalInitToXmlElem(ref XmlElement elem) {
			elem.SetAttribute("icon", "E075");
			elem.SetAttribute("name_option", "1");
			elem.SetAttribute("font-size", "19");
			elem.SetAttribute("color", "20,74,129");
			return true;
		}

		#endregion

		public override void updatePropertyEditorWhenSelected() {
			base.updatePropertyEditorWhenSelected();

			// Makes the "Scala" property visible in the property grid. It does this by using
			// reflection to set a non-public field, named by Utilities.BrowsableField, on that
			// property's BrowsableAttribute. propEditorRefresh then redraws the editor.
			PropertyDescriptor pd = TypeDescriptor.GetProperties(this)["Scala"];
			BrowsableAttribute attribute = (BrowsableAttribute)pd.Attributes[typeof(BrowsableAttribute)];
			FieldInfo fi = attribute.GetType().GetField(commComponents.Utilities.BrowsableField,
					BindingFlags.NonPublic | BindingFlags.Instance);
			fi.SetValue(attribute, true);

			propEditorRefresh();
		}

		#region generateCommunicationObj

		public override bool	generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll) {
			XmlElement my_elem = (XmlElement)oggetto;
			XmlDocument doc = oggetto.OwnerDocument;

			// The indices are written only when a scenery is linked, and each one only if its
			// communication object exists. The method returns true either way.
			if( scenery != null ) {
				if( _scenery._main_comm_object != null )
					my_elem.SetAttribute( "main_comm_obj", this._scenery._main_comm_object._index.ToString() );
				if( this._scenery._name_comm_object != null )
					my_elem.SetAttribute( "name_comm_obj", this._scenery._name_comm_object._index.ToString() );
				if( this._scenery._time_comm_object != null )
					my_elem.SetAttribute( "time_comm_obj", this._scenery._time_comm_object._index.ToString() );

				my_elem.SetAttribute( "recordable", this._scenery.recordable.ToString() );
			}
			return true;
		}

		#endregion

		[Editor( typeof( FontSelEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[TypeConverter( typeof( FontTypeConverter ) )]
		[commComponents.GlobalizedPropertyGrid.PropertyOrder(15)]
		[Browsable( true )]
		public string font_icon { get {
			return _icon; }
			set {
				_icon = value;
				(my_node as XmlElement).SetAttribute( "icon", this._icon );

				proxy_call( "TO_UI_setObjAttribute", "icon", this._icon );
			}
		}

		[TypeConverter( typeof( MyBoolConverter ) )]
		[commComponents.GlobalizedPropertyGrid.PropertyOrder(16)]
		[Browsable( true )]
		public bool use_background { get {
			return _use_background; }
			set { _use_background = value;
				(my_node as XmlElement).SetAttribute( "use_background", value.ToString() );

				// The UI receives the key "use_backg", which differs from the XML attribute name
				// "use_background".
				proxy_call( "TO_UI_setObjAttribute", "use_backg", value.ToString() );
			}
		}

		[TypeConverter( typeof( MyEnumExpandableConverter ) )]
		[commComponents.GlobalizedPropertyGrid.PropertyOrder(18)]
		[Browsable( true )]
		public UISceneName name_option { 
			get { return this._name_option; }
			set {
				_name_option = value;
				// In dynamic_name mode the label is copied from the scenery's name.
				if (_name_option == UISceneName.dynamic_name && scenery != null)
					this.Etichetta = scenery.name;
				
				string val = ((int)value).ToString();
				(this.my_node as XmlElement).SetAttribute("name_option", val);

				proxy_call("TO_UI_setObjAttribute", "name_option", val);
			}
		}

		[commComponents.GlobalizedPropertyGrid.PropertyOrder(42)]
		[Category("Aspetto")]
		[Browsable(true)]
		public int font_size {
			get { return this._font_size; }
			set {
				// Values are clamped to the range 1 to 1000. For example, 1500 is stored as 1000
				// and 0 is stored as 1.
				if (value > 1000) value = 1000;
				if (value < 1) value = 1;
				this._font_size = value;
				proxy_call("TO_UI_setObjAttribute", "font-size", value.ToString());
				(this.my_node as XmlElement).SetAttribute("font-size", value.ToString());
			}
		}

		[commComponents.GlobalizedPropertyGrid.PropertyOrder(43)]
		[Category("Aspetto")]
		[DefaultValue(typeof(commComponents.ModColorDialog.MyColor), "20,74,129")]
		[Browsable(true)]
		[Editor(typeof(commComponents.ModColorDialog.MyColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public commComponents.ModColorDialog.MyColor text_color {
			get { return this._text_color; }
			set {
				this._text_color = value;
				// The UI receives GetIntRGB(), while the XML stores the ToString() form, such as
				// "20,74,129".
				proxy_call("TO_UI_setObjAttribute", "text-color", value.GetIntRGB());
				(this.my_node as XmlElement).SetAttribute("color", value.ToString());
			}
		}

		[TypeConverter( typeof( UISceneryEditor ) )]
		[commComponents.GlobalizedPropertyGrid.PropertyOrder(50)]
		[Browsable( true )]
		public SysScenery scenery {
			get { return _scenery; }
			set { _scenery = value;
				(my_node as XmlElement).SetAttribute( "scenery_index", this._scenery.index.ToString() );
				if (this._name_option == UISceneName.dynamic_name)
					this.Etichetta = this._scenery.name;
			}
		}
	}
} // UIComponents
