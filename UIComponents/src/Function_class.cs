/*
 * Holds one function entry read from an XML configuration node and exposes its settings to a
 * property grid. init must run first: it stores the node, reads the attributes into private
 * fields, matches restriction ids against commonDefs.privileges and matches the pin number against
 * the pins of the first SysComp found, then sets which properties are shown. Each property setter
 * writes its new value back into the same XmlNode. Some setters also update the tree node tr_node
 * or forward the change through proxy_call, keyed by _index. So my_node, and for act and name also
 * tr_node, must be set before those setters run.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using commComponents;
using commComponents.GlobalizedPropertyGrid;
using System.ComponentModel;
using sysComponents;

namespace UIComponents
{
    public class Function_class : GenericComponent
    {
        /// <summary>
        /// The configuration element that init reads and that every property setter writes back to;
        /// the setters cast it to XmlElement.
        /// </summary>
        public XmlNode my_node;
        /// <summary>
        /// Tree entry whose text and icons act, name and updateNodeText change; init does not set
        /// it, so it must be assigned before those run.
        /// </summary>
        public TreeNode tr_node;

        private bool _act = false;
        private string _name;
        private string _image = null;        
        public int _index;        
        /// <summary>
        /// Image resource index; -1 means no image, and getUsedResources then returns null.
        /// </summary>
        private int _res_index;
        private string _res_character = null;
        private PrivilegesObj _restrictions = null;
        public bool _pin_protected = false;
        public SysProtectionPin _pin_code = null;
        

        public Function_class()
        {

        }

        public void init(XmlNode XmlCfg) {
            this.my_node = XmlCfg;

            // bool.TryParse accepts "True"/"False" in any case, which is what the act setter
            // writes; when that fails, "1" counts as active and anything else as inactive, so "1"
            // gives true and "0" gives false.
            if (!(bool.TryParse(XmlCfg.Attributes["active"].Value, out _act)))
                _act = (XmlCfg.Attributes["active"].Value.ToString() == "1");

            if (XmlCfg.Attributes["label"] != null)
                this._name = XmlCfg.Attributes["label"].Value;
            else
                this._name = "";

            if (XmlCfg.Attributes["res_index"] != null)
                _res_index = int.Parse(XmlCfg.Attributes["res_index"].Value);
            else
                _res_index = -1;

            if (XmlCfg.Attributes["index"] != null)
                this._index = Convert.ToInt32(XmlCfg.Attributes["index"].Value);
            else
                _index = 0;

            // Created only when still null, so a second init adds its groups and users to the
            // lists already held.
            if (this._restrictions == null)
                this._restrictions = new PrivilegesObj();

            // The format is group ids, a '|', then user ids, each list comma-separated: "3,5|7"
            // yields groups 3 and 5 and user 7, while "|7" yields only user 7.
            if (XmlCfg.Attributes["restrictions"] != null)
            {

                string[] arrRestrictions = XmlCfg.Attributes["restrictions"].Value.Split(new Char[] { '|' });

                if (arrRestrictions.Length > 0 && arrRestrictions[0]!="") {
                    string[] arrRestrictionsGroups = arrRestrictions[0].Split(new Char[] { ',' });
                    for (int i = 0; i < arrRestrictionsGroups.Length; i++)
                    {
                        foreach (GroupObj group in commonDefs.privileges.groups)
                        {
                            // An id with no matching group is skipped without error; a non-numeric
                            // id makes int.Parse throw.
                            if (int.Parse(arrRestrictionsGroups[i]) == group.getId())
                            {
                                this._restrictions.groups.Add(group);
                                break;
                            }
                        }
                    }
                }

                if (arrRestrictions.Length > 1 && arrRestrictions[1] != "") {
                    string[] arrRestrictionsUsers = arrRestrictions[1].Split(new Char[] { ',' });
                    for (int i = 0; i < arrRestrictionsUsers.Length; i++)
                    {
                        foreach (UserObj user in commonDefs.privileges.users)
                        {
                            if (int.Parse(arrRestrictionsUsers[i]) == user.getId())
                            {
                                this._restrictions.users.Add(user);
                                break;
                            }
                        }
                    }
                }

            }
            if (XmlCfg.Attributes["pin_protected"] != null)
            {
                _pin_protected = XmlCfg.Attributes["pin_protected"].Value == "1" || XmlCfg.Attributes["pin_protected"].Value == true.ToString();
            }
            // -1 marks that no pin is configured, and it stays -1 when the attribute is absent.
            int pin_code = -1;
            
            if (XmlCfg.Attributes["pin_code"] != null)
            {
                int.TryParse(XmlCfg.Attributes["pin_code"].Value, out pin_code);
                if (pin_code != -1)
                {
                    
                    // The pin number is turned into an object by searching for the first SysComp
                    // and scanning its _protection_pins for a matching _index; if none matches,
                    // _pin_code keeps its previous value.
                    List<object> found = searchObjByType(typeof(SysComp), true);
                    if (found != null && found.Count > 0)
                    {
                        SysComp sys = ((SysComp)found[0]);
                        foreach (sysComponents.SysProtectionPin pin in sys._protection_pins)
                        {
                            if (pin._index == pin_code)
                            {
                                _pin_code = pin;
                                break;
                            }
                        }
                    }
                }
            }
            // Runs last so that the visibility of the pin_code row reflects the _pin_protected
            // value just read.
            updatePropertyEditorWhenSelected();
        }

        internal void init()
        {
            
        }

        /// <summary>
        /// Toggles property-grid rows at run time by writing, through reflection, the private field
        /// named by Utilities.BrowsableField inside each property's BrowsableAttribute. Every row
        /// is first made visible, then res_character is hidden, pin_code follows _pin_protected and
        /// pin_protected is shown; the blanket loop must come first or it would undo those choices.
        /// propEditorRefresh then redraws the grid.
        /// </summary>
        public void updatePropertyEditorWhenSelected()
        {
            PropertyDescriptor descriptor;
            BrowsableAttribute attrib;
            System.Reflection.FieldInfo value;

            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this))
            {
                
                descriptor = prop;
                attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                value.SetValue(attrib, true);
            }
            
            descriptor = TypeDescriptor.GetProperties(this)["res_character"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, false);

            descriptor = TypeDescriptor.GetProperties(this)["pin_code"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, _pin_protected);

            descriptor = TypeDescriptor.GetProperties(this)["pin_protected"];
            attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            value = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            value.SetValue(attrib, true);

            propEditorRefresh();
        }

        /// <summary>
        /// Returns the single image resource index in a new list, or null when _res_index is -1.
        /// </summary>
        public ArrayList getUsedResources() {
            if (this._res_index != -1)
                return new ArrayList() { this._res_index};
            else
                return null;
        }

        public ArrayList getImagesForWeb()
        {
            return this.getUsedResources();
        }

        /// <summary>
        /// Rebuilds the tree label as the localized function description, then " - ", then the
        /// name.
        /// </summary>
        public void updateNodeText() {
            TreeNode node = this.tr_node;
            if (node != null)
                node.Text = Resources.strings.Function_description + " - " + _name;
        }

        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrder(0)]
        public bool act {
            get {
                return this._act;
            }
            // Stores the flag as "True"/"False" in the active attribute, swaps the tree icon keys
            // between function_enabled and function_disabled, and sends the function index and the
            // new state as strings through proxy_call.
            set
            {
                this._act = value;

                this.my_node.Attributes["active"].Value = value.ToString();

                if (!this._act)
                {
                    this.tr_node.SelectedImageKey = "function_disabled";
                    this.tr_node.ImageKey = "function_disabled";
                }
                else
                {
                    this.tr_node.SelectedImageKey = "function_enabled";
                    this.tr_node.ImageKey = "function_enabled";
                }

                proxy_call("TO_UI_setFunctionActiveByIndex", this._index.ToString(), this._act.ToString());
            }

        }
        
        [PropertyOrder(2)]
        public string name {
            get {
                return this._name;
            }
            // The tree text is rebuilt from the label attribute just written, so it matches the
            // stored value.
            set {
                this._name = value;

                ((XmlElement)this.my_node).SetAttribute("label", this._name);

                this.tr_node.Text = Resources.strings.Function_description + " - " + this.my_node.Attributes["label"].Value;

                proxy_call("TO_UI_setFunctionNameByIndex", this._index.ToString(), this._name);

            }
        }
        
        [TypeConverter(typeof(ImageTypeConverter))]
        [Category("Aspetto")]
        [PropertyOrder(3)]
        [Editor(typeof(ImageSelEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int res_index
        {
            get {
                return this._res_index;
            }
            set
            {
                _res_index = value;

                ((XmlElement)this.my_node).SetAttribute("res_index", this._res_index.ToString());

                proxy_call("TO_UI_setFunctionClipByIndex", this._index.ToString(), _res_index.ToString());
            }
        }
        
        [PropertyOrder(4)]
        [Browsable(false)]
        public string res_character {
            get {
                return this._res_character;
            }
            // Only stored in the XML; updatePropertyEditorWhenSelected keeps this row hidden.
            set
            {
                _res_character = value;
                ((XmlElement)this.my_node).SetAttribute("res_character", this._res_character);
            }
        }
        
        [PropertyOrder(10)]
        [Editor(typeof(RestrictionsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public PrivilegesObj restrictions {
            get {
                return this._restrictions;
            }
            // Writes back the format init parses: group ids joined by commas, then '|', then user
            // ids. Groups 3 and 5 with user 7 give "3,5|7"; no groups with user 7 give "|7"; both
            // lists empty give "|". The EndsWith checks put a comma only between ids, never right
            // after the '|'.
            set
            {
                this._restrictions = value;

                string strRestrictions = "";
                foreach (GroupObj group in this._restrictions.groups)
                {
                    if (strRestrictions.Length > 0 && !strRestrictions.EndsWith(","))
                        strRestrictions = strRestrictions + ",";
                    strRestrictions = strRestrictions + group.getId().ToString();
                }
                strRestrictions = strRestrictions + "|";
                foreach (UserObj user in this._restrictions.users)
                {
                    if (!strRestrictions.EndsWith("|") && !strRestrictions.EndsWith(","))
                        strRestrictions = strRestrictions + ",";
                    strRestrictions = strRestrictions + user.getId().ToString();
                }
                ((XmlElement)this.my_node).SetAttribute("restrictions", strRestrictions);
            }
        }
        
        [PropertyOrder(5)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool pin_protected
        {
            get
            {
                return this._pin_protected;
            }
            // Writes "1" or "0", both of which init reads back, then re-runs the visibility update
            // so the pin_code row appears or disappears.
            set {
                _pin_protected = value;
                ((XmlElement)this.my_node).SetAttribute("pin_protected", (_pin_protected) ? "1" : "0");
                updatePropertyEditorWhenSelected();
            }
        }

        [PropertyOrder(6)]
        [Browsable(false)]
        [TypeConverter(typeof(UIPinCodeConverter))]
        public SysProtectionPin pin_code
        {
            
            get {
                return this._pin_code;
            }
            // A pin is stored by its _index; null removes the attribute, so a later init leaves
            // _pin_code null.
            set {
                this._pin_code = value;
                if (_pin_code != null)
                {

                    ((XmlElement)this.my_node).SetAttribute("pin_code", value._index.ToString());
                }
                else
                    ((XmlElement)this.my_node).RemoveAttribute("pin_code");
            }
        }
        /// <summary>
        /// Read-only; the value comes from the index attribute in init, defaults to 0, and is the
        /// key sent with the proxy_call of act and name.
        /// </summary>
        [PropertyOrder(100)]
        public int index {
            get {
                return _index;
            }
        }
        
    }
}
