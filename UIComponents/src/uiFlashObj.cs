/*
 * Holds the shared state of an on-page panel object and keeps it in step in three places: the XML
 * element in my_node, the tree node in tr_node, and the live UI reached through proxy_call. init
 * reads label, position, scale, rotation, list visibility, user/group restrictions and the PIN
 * link from that element. initWithPage builds a fresh element and initWithPageCopy clones one;
 * both then run init. After that, each property setter updates its field, rewrites the matching
 * XML attribute and, for visible changes, calls the UI, so init must run before any setter is
 * used. Per-type texts come from a resource named after the runtime type.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using commComponents;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using commComponents.GlobalizedPropertyGrid;
using sysComponents;
using UndoMethods;

namespace UIComponents
{
    //Oggetto flash -> Erede di genericComponent = spostabile e ridimensionabile
    [DefaultProperty("Etichetta")]
    public class UIflashObj : GenericComponent, IKNXObj
    {
        /// <summary>
        /// Scale value: new objects start at 100, and the Scala setter keeps it within 1..1000.
        /// </summary>
        public int _scale;
        /// <summary>
        /// Rotation in degrees; the rotation setter folds values into 0..359 by one 360 step.
        /// </summary>
        public int _rotation;

        public Point _position;
        /// <summary>
        /// Second position, read from posX_p/posY_p; it is set only when both attributes exist.
        /// </summary>
        public Point _position_p;
        public string _name;
        /// <summary>
        /// Page and function indices; the Posizione setter sends them to the UI to identify this
        /// object.
        /// </summary>
        public int m_page_index;
        public int m_funct_index;
        /// <summary>
        /// The XML element every setter writes back to; it is null until init runs.
        /// </summary>
        public XmlNode my_node;
        public TreeNode tr_node;

        public bool _show_in_list;
        public bool _pin_protected;
        public SysProtectionPin _pin_code;
        /// <summary>
        /// True once the label was loaded or set by the user; the two initWithPage methods clear it
        /// after init for new objects.
        /// </summary>
        public bool _label_already_set;
        /// <summary>
        /// Group and user restrictions, created on the first init and then filled from the
        /// "groups|users" attribute.
        /// </summary>
        PrivilegesObj _restrictions;

        public UIflashObj()
        {
        }

        /// <summary>
        /// Loads all base state from XmlCfg. The label, posX, posY and scale attributes are
        /// required: a missing one throws when its Value is read. Other attributes fall back to
        /// defaults (rotation 0, show_in_list true). Subclasses override this method and call it
        /// first.
        /// </summary>
        public virtual void init(XmlNode XmlCfg, int page_index, int funct_index)
        {
            m_funct_index = funct_index;
            m_page_index = page_index;
            my_node = XmlCfg;
            _name = XmlCfg.Attributes["label"].Value;
            _label_already_set = true;
            // Either decimal mark is read the same under any culture: "12.7" and "12,7" give 12.
            Point pos = new Point((int)double.Parse(XmlCfg.Attributes["posX"].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture),
                            (int)double.Parse(XmlCfg.Attributes["posY"].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
            _position = pos;
            _scale = int.Parse(XmlCfg.Attributes["scale"].Value);
            if (XmlCfg.Attributes["rotation"] != null)
                _rotation = int.Parse(XmlCfg.Attributes["rotation"].Value);
            else
                _rotation = 0;

            if (XmlCfg.Attributes["posX_p"] != null && XmlCfg.Attributes["posY_p"] != null)
            {
                pos = new Point((int)double.Parse(XmlCfg.Attributes["posX_p"].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture),
                            (int)double.Parse(XmlCfg.Attributes["posY_p"].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                _position_p = pos;
            }

            // Defaults to true. If the attribute fails to parse, bool.TryParse leaves false.
            _show_in_list = true;
            if (XmlCfg.Attributes["show_in_list"] != null)
            {
                bool.TryParse(XmlCfg.Attributes["show_in_list"].Value, out _show_in_list);
            }

            if (_restrictions == null)
                _restrictions = new PrivilegesObj();
            if (XmlCfg.Attributes["restrictions"] != null)
            {
                string[] restr;
                // The format is "groupIds|userIds" with comma-separated ids. For example, "3,5|7"
                // restricts to groups 3 and 5 and user 7. Ids with no matching group or user are
                // skipped, and a non-numeric id makes int.Parse throw.
                restr = XmlCfg.Attributes["restrictions"].Value.Split('|');

                if (restr.Length > 0 && restr[0] != "")
                {
                    string[] groups;
                    groups = restr[0].Split(',');
                    for (int i = 0; i < groups.Length; i++)
                        foreach (GroupObj g in commonDefs.privileges.groups)
                            if (int.Parse(groups[i]) == g.getId())
                            {
                                _restrictions.groups.Add(g);
                                break;
                            }
                }
                if (restr.Length > 1 && restr[1] != "")
                {
                    string[] users;
                    users = restr[1].Split(',');
                    for (int i = 0; i < users.Length; i++)
                        foreach (UserObj u in commonDefs.privileges.users)
                            if (int.Parse(users[i]) == u.getId())
                            {
                                _restrictions.users.Add(u);
                                break;
                            }
                }
            }

            if(XmlCfg.Attributes["pin_protected"]!=null)
            {
                // Only the exact text "1" turns PIN protection on; the pin_protected setter writes
                // "1"/"0" to match.
                _pin_protected=(XmlCfg.Attributes["pin_protected"].Value=="1");
            }

            int pin_uid=-1;
            if (XmlCfg.Attributes["pin_code"] != null)
            {
                // The stored value is a pin's _index. It is resolved against the protection pins
                // of the first SysComp that searchObjByType returns; with no match, _pin_code
                // keeps its current value.
                int.TryParse(XmlCfg.Attributes["pin_code"].Value,out pin_uid);
                if(pin_uid!=-1)
                {
                    List<object> list = searchObjByType(typeof(SysComp),true);
                    
                    if(list!=null && list.Count>0)
                    {
                        SysComp sys=(SysComp)list[0];
                        
                        foreach(SysProtectionPin pin in sys._protection_pins)
                        {
                            if(pin._index==pin_uid)
                            {
                                _pin_code=pin;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new element named by getHtmlName with default attributes, then runs init on
        /// it. The page index comes from the page's own "index" attribute and the function index
        /// from its parent element's "index". It returns false without running init when a
        /// subclass's AdditionalInitToXmlElem rejects the element.
        /// </summary>
        public bool initWithPage(XmlElement page, int index)
        {
            XmlDocument doc = page.OwnerDocument;
            XmlElement our_elem = doc.CreateElement(getHtmlName());
            our_elem.SetAttribute("index", "", index.ToString());
            our_elem.SetAttribute("label", "", getDefaultLabel());
            our_elem.SetAttribute("posX", "", "0");
            our_elem.SetAttribute("posY", "", "0");
            our_elem.SetAttribute("posX_p", "", "0");
            our_elem.SetAttribute("posY_p", "", "0");
            our_elem.SetAttribute("show_in_list", true.ToString());
            our_elem.SetAttribute("scale", "", "100");
            if (AdditionalInitToXmlElem(ref our_elem) == false)
                return false;
            XmlElement parentElem = (XmlElement)page.ParentNode;
            init(our_elem, int.Parse(page.GetAttribute("index")), int.Parse(parentElem.GetAttribute("index")));
            // init marks the label as set. Clearing the flag here records that the object still
            // carries the default label.
            _label_already_set = false;
            return true;
        }

        /// <summary>
        /// Duplicates an existing object. The deep clone gets the new index and a "_c" suffix on
        /// its label, so "Lamp" becomes "Lamp_c"; every other attribute, restrictions and PIN
        /// included, is copied.
        /// </summary>
        public bool initWithPageCopy(XmlElement page, int index,XmlElement node_to_copy)
        {
            XmlDocument doc = page.OwnerDocument;
            XmlElement our_elem;
            our_elem =(XmlElement) node_to_copy.Clone();
            our_elem.SetAttribute("index", "", index.ToString());

            our_elem.SetAttribute("label", our_elem.GetAttribute("label")+"_c");

            XmlElement parentElem = (XmlElement)page.ParentNode;
            init(our_elem, int.Parse(page.GetAttribute("index")), int.Parse(parentElem.GetAttribute("index")));
            _label_already_set = false;
            return true;
        }

        /// <summary>
        /// Pushes the current _name into the XML, the tree node text ("&lt;default label&gt; -
        /// &lt;name&gt;") and the UI. tr_node must already be set.
        /// </summary>
        public virtual void SetLabelFromETS()
        {
            my_node.Attributes["label"].Value = _name;

            //AGGIORNAMENTO CON LA LINGUA
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
            tr_node.Text =(resources.GetString("object_default_label")+" - " + _name);

            proxy_call("TO_UI_setObjAttribute", "label", _name);
        }

        public virtual bool SupportLabelFromEts()
        {
            return false;
        }

        public virtual bool SupportTextFromLabel()
        {
            return false; ;
        }

        public virtual bool SupportPinCode()
        {
            return true;
        }

        /// <summary>
        /// Hook that lets subclasses add their own attributes to a new element; returning false
        /// cancels initWithPage.
        /// </summary>
        public virtual bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            return true;
        }

        /// <summary>
        /// Shows or hides property-grid rows by writing, through reflection, the private
        /// "browsable" field of each property's BrowsableAttribute instance. When PINs are
        /// supported, pin_protected is always shown and pin_code only while _pin_protected is true;
        /// otherwise both are hidden.
        /// </summary>
        public virtual void updatePropertyEditorWhenSelected()
        {
            if (SupportPinCode())
            {
                PropertyDescriptor pDes = TypeDescriptor.GetProperties(this)["pin_code"];
                BrowsableAttribute attr = (BrowsableAttribute)pDes.Attributes[typeof(BrowsableAttribute)];
                FieldInfo fld = attr.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic |
                    BindingFlags.Instance | BindingFlags.IgnoreCase);
                fld.SetValue(attr, _pin_protected);

                pDes = TypeDescriptor.GetProperties(this)["pin_protected"];
                attr = (BrowsableAttribute)pDes.Attributes[typeof(BrowsableAttribute)];
                fld = attr.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic |
                    BindingFlags.Instance | BindingFlags.IgnoreCase);
                fld.SetValue(attr, true);
            }
            else
            {
                PropertyDescriptor pDes = TypeDescriptor.GetProperties(this)["pin_code"];
                BrowsableAttribute attr = (BrowsableAttribute)pDes.Attributes[typeof(BrowsableAttribute)];
                FieldInfo fld = attr.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic |
                    BindingFlags.Instance | BindingFlags.IgnoreCase);
                fld.SetValue(attr, false);

                pDes = TypeDescriptor.GetProperties(this)["pin_protected"];
                attr = (BrowsableAttribute)pDes.Attributes[typeof(BrowsableAttribute)];
                fld = attr.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic |
                    BindingFlags.Instance | BindingFlags.IgnoreCase);
                fld.SetValue(attr, false);
              
            }

        }

        public string getDescriptionXml()
        {
            return XmlToString((XmlElement)my_node);
        }

        /// <summary>
        /// Export hook: writes the object's *_comm_obj attributes onto the given node. Objects
        /// without groups have nothing to write.
        /// </summary>
        public virtual bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            return true;
        }

        public virtual ArrayList getUsedResources()
        {
            return null;
        }

        public virtual ArrayList getImagesForWeb()
        {
            return null;
        }
        /// <summary>
        /// Used by getDescriptionXml to return the object's whole element, children included, as
        /// text.
        /// </summary>
        static String XmlToString(XmlElement elem)
        {
            return elem.OuterXml;
        }

        public void updateNodeText()
        {
            TreeNode t_node = tr_node;

            if (t_node != null)
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                t_node.Text = resources.GetString("object_default_label")+" - " + _name;
            }
        }
        
        /// <summary>
        /// The resource name is namespace + ".Resources." + runtime type name, so each subclass
        /// reads its own resource. If looking up that resource throws, the catch returns an empty
        /// string.
        /// </summary>
        public string getHtmlName()
        {
            try
            {

                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                return (resources.GetString("object_name_in_html"));
            }
            catch
            {
                return "";
            }
        }

        public string getDefaultLabel()
        {
            try
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                return (resources.GetString("object_default_label"));
            }
            catch
            {
                return "";
            }
        }

        public string getDescription()
        {
            try
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                return (resources.GetString("object_description"));
            }
            catch
            {
                return "";
            }
        }

        public void setScale(int scale)
        {
            _scale = scale;
        }

        /// <summary>
        /// Deep copy by a JSON round trip through Newtonsoft.Json; only members it serializes
        /// survive the copy.
        /// </summary>
        public static T Clone<T>(T source)
        {
            var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(source);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serialized);
        }

        //PROPERTIES
        [Category("Aspetto"), PropertyOrder(-10), Browsable(true)]
        public string Etichetta
        {
            get
            {
                return _name;
            }
            // Updates field, XML, tree node and UI in that order. The tree text here is built from
            // "object_description", while updateNodeText uses "object_default_label". tr_node and
            // my_node must be set.
            set
            {
                _name = value;
                TreeNode t_node;

                my_node.Attributes["label"].Value = value;
                t_node = tr_node;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                t_node.Text = resources.GetString("object_description") + " - " + value;
                proxy_call("TO_UI_setObjAttribute", "label", value);

                _label_already_set = true;
            }
        }

        [Category("Aspetto"), PropertyOrder(500), Browsable(true)]
        public int Scala
        {
            get
            {
                return _scale;
            }
            set
            {
                // Clamps to 1..1000, so 0 becomes 1 and 1500 becomes 1000, before the value
                // reaches the UI and the XML.
                if (value > 1000)
                    value = 1000;
                if (value < 1)
                    value = 1;
                _scale = value;
                proxy_call("TO_UI_setScale", value);
                my_node.Attributes["scale"].Value = value.ToString();
            }
        }

        [Category("Aspetto"), PropertyOrder(501), Browsable(true)]
        public int rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                // Only one 360 step is applied: 370 becomes 10 and -90 becomes 270.
                if (value >= 360)
                    value -= 360;
                if (value < 0)
                    value = 360 + value;
                _rotation = value;
                proxy_call("TO_UI_setRotation", value);
                ((XmlElement)my_node).SetAttribute("rotation", value.ToString());
            }
        }
        /// <summary>
        /// Records a move made in the UI itself. The old position goes on the undo stack, then the
        /// field and XML are updated and the property editor refreshed, without sending a position
        /// call back to the UI. Undoing replays the old point through the Posizione setter.
        /// </summary>
        public void SetPositionFromInside(Point new_value)
        {
            UndoRedoManager.Instance().Push(new UndoRedoOperation<Point>((a) => { 
                Posizione=a;}), _position, "Change Position");
            _position = new_value;
            my_node.Attributes["posX"].Value = new_value.X.ToString();
            my_node.Attributes["posY"].Value = new_value.Y.ToString();
            propEditorRefresh();

        }

        [Category("Aspetto"), PropertyOrder(502), Browsable(true)]
        [IgnoreSetUndo()]
        public Point Posizione
        {
            get
            {
                return _position;
            }
            set
            {
                // Only these two exact types ignore moves from the grid; subclasses of them do
                // not.
                if (GetType() == typeof(UIMeteo) || GetType() == typeof(UIWeatherForecast))
                    return;

                // The current position is captured as the undo value before it is overwritten.
                UndoRedoManager.Instance().Push(new UndoRedoOperation<Point>((a) => { 
                    Posizione=a;}), _position, "Change Position");


                _position = value;
                // The UI identifies the object by function index, page index and "<element
                // name>|<index attribute>".
                proxy_call("TO_UI_setObjOfPageByIndexToPosition", m_funct_index.ToString(),
                    m_page_index.ToString(), my_node.Name + "|" + my_node.Attributes["index"].Value, value.X, value.Y);
                my_node.Attributes["posX"].Value = (value.X).ToString();
                my_node.Attributes["posY"].Value = (value.Y).ToString();

            }
        }

        [PropertyOrder(600)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool show_in_list
        {
            get { return _show_in_list; }
            set
            {
                // Stored as bool.ToString() ("True"/"False"), which bool.TryParse in init reads
                // back.
                _show_in_list=value;
                ((XmlElement)my_node).SetAttribute("show_in_list",value.ToString());
            }
        }

        [PropertyOrder(610)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool pin_protected
        {
            get { return _pin_protected; }
            set
            {
                _pin_protected = value;
                ((XmlElement)my_node).SetAttribute("pin_protected", value?"1":"0");
                // Re-runs the visibility logic so the pin_code row appears or disappears with this
                // flag.
                updatePropertyEditorWhenSelected();
            }
        }

        [PropertyOrder(611)]
        [TypeConverter(typeof(UIPinCodeConverter))]
        [Browsable(false)]
        public SysProtectionPin pin_code
        {
            get { return _pin_code; }
            set
            {
                // A pin writes its _index to the XML; no pin removes the attribute.
                _pin_code = value;
                if (_pin_code != null)
                    ((XmlElement)my_node).SetAttribute("pin_code", value._index.ToString());
                else
                    ((XmlElement)my_node).RemoveAttribute("pin_code");
            }
        }

        [PropertyOrder(615)]
        [Browsable(true)]
        [EditorAttribute(typeof(RestrictionsEditor), typeof(UITypeEditor))]
        public PrivilegesObj restrictions
        {
            get { return _restrictions; }
            // Serializes back to the format init reads. For groups 3 and 5 plus user 7 this gives
            // "3,5|7"; with no groups it gives "|7"; with nothing it gives "|".
            set
            {
                _restrictions = value;
                string res = "";
                foreach (GroupObj g in _restrictions.groups)
                {
                    if (res.Length > 0 && !res.EndsWith(","))
                        res += ",";
                    res += g.getId().ToString();
                }
                res += "|";
                foreach (UserObj u in _restrictions.users)
                {
                    if (!res.EndsWith("|") && !res.EndsWith(","))
                        res += ",";
                    res += u.getId().ToString();
                }
                ((XmlElement)my_node).SetAttribute("restrictions", res);
            }
        }


        //prendo gli indirizzi di gruppo nell'oggetto, in modo da poter fare il filtraggio dei messaggi
        public virtual bool HasKNXGroup(string knxGroup)
        {
            // The base object matches no group address; subclasses that carry addresses override
            // this for message filtering.
            return false;

        }


        public string GetTreeNodeText()
        {
            return tr_node.Text;
        }


        /// <summary>
        /// Expects the tree view's parent to be a TabPage inside a TabControl: it switches to that
        /// tab, focuses the tree and selects this object's node.
        /// </summary>
        public void SelectObject()
        {
            ((TabControl)tr_node.TreeView.Parent.Parent).SelectedTab = (TabPage)tr_node.TreeView.Parent;

            tr_node.TreeView.Select();
            tr_node.TreeView.SelectedNode = tr_node;
        }

    }
}
