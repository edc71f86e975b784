/// Descrizione: componente rapprensetnante la classe "Pagina".

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.GlobalizedPropertyGrid;
using sysComponents;

namespace UIComponents

{
    /// <summary>
    /// Represents one page of a function and is backed by one XML element (my_node) and one tree
    /// node (tr_node). Its property setters write every change straight back into that element, so
    /// the element stays the saved form of the page.
    /// </summary>
    public class Pagina_class : GenericComponent
    {
        /// <summary>
        /// Page label, read from the "label" attribute by init and kept in step with the XML and
        /// the tree node text by the name setter.
        /// </summary>
        string m_name;
        public XmlNode my_node;
        public TreeNode tr_node;
        /// <summary>
        /// Page index read from the "index" attribute and exposed read-only through the index
        /// property.
        /// </summary>
        public int m_index;
        /// <summary>
        /// Index of the owning function; the name setter passes it along with the serialized
        /// element to the UI proxy call.
        /// </summary>
        public int m_funct_index;
        /// <summary>
        /// Groups and users resolved by init from the "restrictions" attribute, whose format is
        /// "groupIds|userIds" with comma-separated ids.
        /// </summary>
        PrivilegesObj _restrictions;
        public bool _pin_protected;
        public SysProtectionPin _pin_code;

        public Pagina_class() { }

        /// <summary>
        /// Builds a fresh Page element in funct's document with the given index, the localized
        /// default label and web="True", then loads it through init. funct must carry an integer
        /// "index" attribute, or int.Parse throws. The method returns true whenever it returns.
        /// </summary>
        public bool initWithFunction(XmlElement funct, int index)
        {
            XmlDocument d = funct.OwnerDocument;

            XmlElement n = d.CreateElement("Page");
            n.SetAttribute("index", "", index.ToString());
            n.SetAttribute("label", "", getDefaultLabel());
            n.SetAttribute("web", "", true.ToString());
            init(n, int.Parse(funct.GetAttribute("index")));
            return true;
        }

        /// <summary>
        /// Same as initWithFunction, but starts from a copy of an existing page element and keeps
        /// all of that element's attributes.
        /// </summary>
        public bool initWithFunctionCopy(XmlElement funct, int index, XmlElement node_to_copy)
        {
            XmlDocument d = funct.OwnerDocument;
            // Clone copies the element together with its attributes and children, so later
            // SetAttribute calls change only the copy and never node_to_copy.
            XmlElement elem = (XmlElement)node_to_copy.Clone();
            elem.SetAttribute("index", "", index.ToString());

            // The copy is marked by a suffix: a label of "Home" becomes "Home_c".
            elem.SetAttribute("label", elem.GetAttribute("label") + "_c");
            init(elem, int.Parse(funct.GetAttribute("index")));
            return true;
        }

        /// <summary>
        ///  Questa funzione serve per inizializzare l'oggetto pagina con le reali variabili contenute nel file di configurazione.
        /// E' particolarmnete utile quando si parte da un file già esistente.
        /// </summary>
        public void init(XmlNode XmlCfg, int funct_index)
        {
            // my_node must be assigned first, because every property setter writes through it. The
            // "label" and "index" attributes are required; if either is missing, reading .Value
            // throws.
            my_node = XmlCfg;
            m_name = XmlCfg.Attributes["label"].Value;
            m_index = Convert.ToInt32(XmlCfg.Attributes["index"].Value);
            m_funct_index = funct_index;


            // The restriction object is created only once, so a later call to init adds groups and
            // users to the same lists.
            if (_restrictions == null)
                _restrictions = new PrivilegesObj();
            if (XmlCfg.Attributes["restrictions"] != null)
            {
                // Example: "3,7|12" splits into ["3,7","12"], giving groups 3 and 7 and user 12.
                // "|5" gives no groups and user 5, and "" gives neither.
                string[] restr_params = XmlCfg.Attributes["restrictions"].Value.Split('|');
                if (restr_params.Length > 0 && restr_params[0] != "")
                {
                    string[] groups_id = restr_params[0].Split(',');
                    // Ids with no matching group are skipped. The break keeps each id from adding
                    // more than one group. A non-numeric id makes int.Parse throw a
                    // FormatException.
                    for (int i = 0; i < groups_id.Length; i++)
                        foreach (GroupObj group in commonDefs.privileges.groups)
                        {
                            if (int.Parse(groups_id[i]) == group.getId())
                            {
                                _restrictions.groups.Add(group);
                                break;
                            }
                        }
                }
                if (restr_params.Length > 1 && restr_params[1] != "")
                {
                    string[] users_id = restr_params[1].Split(',');
                    // The same lookup as for groups, but against the global user list.
                    for (int i = 0; i < users_id.Length; i++)
                        foreach (UserObj user in commonDefs.privileges.users)
                            if (int.Parse(users_id[i]) == user.getId())
                            {
                                _restrictions.users.Add(user);
                                break;
                            }
                }
            }
            // "1" or "True" turns protection on and any other value turns it off. When the
            // attribute is absent, _pin_protected keeps its current value.
            if (XmlCfg.Attributes["pin_protected"] != null)
                _pin_protected = (XmlCfg.Attributes["pin_protected"].Value == "1" || XmlCfg.Attributes["pin_protected"].Value == true.ToString()) ? true : false;
            // -1 means no pin, and the pin lookup below runs only when the parsed code differs
            // from it.
            int pin_code = -1;
            if (XmlCfg.Attributes["pin_code"] != null)
            {
                int.TryParse(XmlCfg.Attributes["pin_code"].Value, out pin_code);
                //recupero il relativo pin se esiste
                if (pin_code != -1)
                {
                    // Only the first SysComp found is searched, matching its protection pins by
                    // _index. If no pin matches, _pin_code keeps its current value.
                    List<object> prot_pins = searchObjByType(typeof(SysComp), true);
                    if (prot_pins != null && prot_pins.Count > 0)
                    {
                        SysComp sys_comp = (SysComp)prot_pins[0];
                        foreach (SysProtectionPin pin in sys_comp._protection_pins)
                            if (pin._index == pin_code)
                            {
                                _pin_code = pin;
                                break;
                            }
                    }
                }
            }
            // This call comes last so that the visibility of pin_code follows the _pin_protected
            // value just read.
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Questa funzione restituisce il nodo come stringa XML (solo attributi)
        /// </summary>
        public string getDescriptionXml()
        {
            // Produces output such as <Page index="2" label="A &amp; B" />; child nodes are left
            // out.
            return XmlToString((XmlElement)my_node);
        }

        public void updateNodeText()
        {
            TreeNode tn = tr_node;

            // Does nothing until a tree node has been assigned to tr_node.
            if (tn != null)
            {
                // The resource base name is built from the type, for example
                // "UIComponents.Resources.Pagina_class", and the text becomes "<default label> -
                // <name>".
                ResourceManager rs = new ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());

                tn.Text = rs.GetString("object_default_label") + " - " + m_name;
            }
        }

        /// <summary>
        /// Serializes only the element name and its attributes. Each value passes through
        /// SecurityElement.Escape, which turns &amp; &lt; &gt; " ' into entities, so the quoting
        /// stays valid.
        /// </summary>
        private static string XmlToString(XmlElement elem)
        {
            string ret = "<" + elem.Name + " ";
            for (int k = 0; k < elem.Attributes.Count; k++)
            {
                ret += elem.Attributes.Item(k).Name + "=\"";
                ret += System.Security.SecurityElement.Escape(elem.Attributes.Item(k).Value) + "\" ";
            }
            ret += "/>";

            return ret;
        }

        //Questa funziona viene invocata quando il componente Pagina_class viene selezionato, per abilitare/disabilitare le proprietà
        //a seconda dei diversi casi
        public void updatePropertyEditorWhenSelected()
        {
            // First pass: uses reflection to set the private field named by
            // Utilities.BrowsableField to true on each property's BrowsableAttribute. The
            // pin-related overrides below must come after this pass, or it would show pin_code
            // again.
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
            {
                BrowsableAttribute attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                FieldInfo fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
                fieldToChange.SetValue(attribute, true);
            }

            //verifico se devo settare i pin_code
            PropertyDescriptor descriptor2 = TypeDescriptor.GetProperties(this)["pin_code"];
            // pin_code is visible only while _pin_protected is true.
            BrowsableAttribute attribute2 = (BrowsableAttribute)descriptor2.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldToChange2 = attribute2.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);
            fieldToChange2.SetValue(attribute2, _pin_protected);

            // pin_protected itself is always visible.
            descriptor2 = TypeDescriptor.GetProperties(this)["pin_protected"];
            attribute2 = (BrowsableAttribute)descriptor2.Attributes[typeof(BrowsableAttribute)];
            fieldToChange2 = attribute2.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);
            fieldToChange2.SetValue(attribute2, true);


            // Redraws the property editor so the visibility changes take effect.
            this.propEditorRefresh();
        }

        public string getDefaultLabel()
        {
            // If the resource cannot be loaded, the method falls back to an empty label instead of
            // throwing.
            try
            {
                ResourceManager rs = new ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                return rs.GetString("object_default_label");
            }
            catch
            {
                return "";
            }
        }

        #region Proprietà

        /// <summary>
        /// Read-only, so the index cannot be edited from the property grid.
        /// </summary>
        [PropertyOrder(100)]
        public int index
        {
            get
            {
                return m_index;
            }
        }

        //permette di modificare il nome dell'oggetto
        [PropertyOrder(1), Category("Menù principale"), Description("Nome della pagina")]
        public string name
        {
            get
            {
                return m_name;
            }
            set
            {
                // Updates the field, the XML label, the tree text and the UI, in that order.
                // Unlike updateNodeText, this setter does not check tr_node, so both my_node and
                // tr_node must be set before it runs.
                m_name = value;
                my_node.Attributes["label"].Value = m_name;
                ResourceManager rs = new ResourceManager(this.GetType().Namespace + ".Resources." + this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                tr_node.Text = rs.GetString("object_default_label") + " - " + value;
                // Sends the attributes-only XML string and the function index so the UI side picks
                // up the new label.
                proxy_call.Invoke("TO_UI_setPageDataOfFunction", XmlToString((XmlElement)my_node), m_funct_index);
            }
        }

        [PropertyOrder(4), TypeConverter(typeof(MyBoolConverter)), Browsable(true)]
        public bool pin_protected
        {
            get
            {
                return _pin_protected;
            }
            set
            {
                // Stored as "1" or "0"; init accepts both "1" and "True" when reading it back.
                _pin_protected = value;
                ((XmlElement)my_node).SetAttribute("pin_protected", (_pin_protected == true) ? "1" : "0");
                // Checks again whether pin_code should be shown for the new flag value.
                updatePropertyEditorWhenSelected();
            }
        }
        [PropertyOrder(5), Browsable(false), TypeConverter(typeof(UIPinCodeConverter))]
        public SysProtectionPin pin_code
        {
            get
            {
                return _pin_code;
            }
            set
            {
                // A pin is saved by its _index, which init uses to find it again. Null removes the
                // attribute, so the next init finds no pin code.
                _pin_code = value;
                if (_pin_code != null)
                    ((XmlElement)my_node).SetAttribute("pin_code", value._index.ToString());
                else
                    ((XmlElement)my_node).RemoveAttribute("pin_code");
            }
        }

        [PropertyOrder(10)]
        [Editor(typeof(RestrictionsEditor), typeof(UITypeEditor))]
        public PrivilegesObj restrictions
        {
            get
            {
                return _restrictions;
            }
            set
            {
                // Rebuilds the attribute from scratch: group ids joined by commas, then "|", then
                // user ids joined by commas. Groups 1 and 2 with user 5 give "1,2|5". No groups
                // and no users give "|", which init reads as two empty sides.
                _restrictions = value;
                string tmp_privs = "";
                foreach (GroupObj el in _restrictions.groups)
                {
                    // Adds a comma only between ids, never before the first one.
                    if (tmp_privs.Length > 0 && !tmp_privs.EndsWith(","))
                        tmp_privs += ",";
                    tmp_privs += el.getId().ToString();
                }
                tmp_privs += "|";
                foreach (UserObj el in _restrictions.users)
                {
                    // Right after "|" no comma is added, so the first user id follows the
                    // separator directly.
                    if (!tmp_privs.EndsWith("|") && !tmp_privs.EndsWith(","))
                        tmp_privs += ",";
                    tmp_privs += el.getId().ToString();
                }
                ((XmlElement)my_node).SetAttribute("restrictions", tmp_privs);
            }
        }
        #endregion

    }
}
