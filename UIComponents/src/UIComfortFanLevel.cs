/*
 * Holds one fan speed level of a UIComfort: a label, an index, a byte value and a KNX write/read
 * group pair. init loads these from the attributes of an XML node, and updateNode writes them
 * back, so the two must use the same attribute names. updateProperties flips the Browsable flag of
 * byte_value and of the two group properties to match the parent's fan_data_type. As a result, a
 * property grid shows byte_value only for UInt_1byte and shows the groups only for bit. It runs
 * from the parent-taking constructor and from the parent setter, and does nothing while no parent
 * is set.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.GlobalizedPropertyGrid;
using sysComponents;
using Newtonsoft.Json;

namespace UIComponents {
    public class UIComfortFanLevel: GlobalizedObject {

        int _index;
        string _name;
        KnxWriteGroup _fan_command_group;
        KnxReadGroup _fan_fb_group;
        int _byte_value;

        [JsonIgnore]
        public UIComfort _parent;
        public UIComfortFanLevel() {
            updateProperties();
        }

        public UIComfortFanLevel(UIComfort p) {
            _parent = p;
            updateProperties();
        }

        /// <summary>
        /// Builds a level in code with empty groups and does not call updateProperties, so the
        /// Browsable flags stay as they were. The index stays 0 until the index setter runs.
        /// </summary>
        public UIComfortFanLevel(UIComfort p, string n, int v) {
            _parent = p;
            _name = n;
            _byte_value = v;
            _fan_command_group = new KnxWriteGroup(true);
            _fan_fb_group = new KnxReadGroup(false);
        }

        /// <summary>
        /// The label and index attributes are required: a missing one throws, and a non-numeric
        /// index makes int.Parse throw. The other attributes fall back to 0 or to empty groups.
        /// </summary>
        public void init(XmlNode node) {
            XmlElement elem = (XmlElement)node;
            _name = node.Attributes["label"].Value;
            _index = int.Parse(node.Attributes["index"].Value);
            if (node.Attributes["byte_value"] != null)
                _byte_value = int.Parse(node.Attributes["byte_value"].Value);
            else
                _byte_value = 0;
            if (node.Attributes["fan_command_group"] != null)
                _fan_command_group = new KnxWriteGroup(true, node.Attributes["fan_command_group"].Value);
            else
                _fan_command_group = new KnxWriteGroup(true);
            if (node.Attributes["fan_fb_group"] != null)
                _fan_fb_group = new KnxReadGroup(false, node.Attributes["fan_fb_group"].Value);
            else
                _fan_fb_group = new KnxReadGroup(false);
        }

        public void updateProperties() {

            // Without a parent there is no data type to choose by, so the flags are left
            // unchanged.
            if (_parent == null)
                return;

            //verifico se deve essere visualizzato il byte_value
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["byte_value"];
            // The Browsable flag is changed in place by writing the attribute's non-public field
            // through reflection, since BrowsableAttribute has no public setter. The field name
            // comes from commComponents.Utilities.BrowsableField.
            BrowsableAttribute attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            fieldToChange.SetValue(attribute, _parent.fan_data_type == UIComfortFanDataType.UInt_1byte);

            //verifico se deve essere visualizzato il fan_command_group
            descriptor = TypeDescriptor.GetProperties(this)["fan_command_group"];
            attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            // The command and feedback groups share one rule, so they are shown or hidden
            // together.
            fieldToChange.SetValue(attribute, _parent.fan_data_type == UIComfortFanDataType.bit);

            //verifico se deve essere visualizzato il fan_fb_group
            descriptor = TypeDescriptor.GetProperties(this)["fan_fb_group"];
            attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            fieldToChange = attribute.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.Instance | BindingFlags.NonPublic);
            fieldToChange.SetValue(attribute, _parent.fan_data_type == UIComfortFanDataType.bit);
        }

        public void updateNode(ref System.Xml.XmlElement node) {
            node.SetAttribute("label", _name);
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("byte_value", _byte_value.ToString());
            // A null group writes no attribute, so any value already on the node for that key is
            // kept.
            if (_fan_command_group != null) node.SetAttribute("fan_command_group", _fan_command_group.ToString());
            if (_fan_fb_group != null) node.SetAttribute("fan_fb_group", _fan_fb_group.ToString());
        }

        [PropertyOrder(1), Browsable(false)]
        public int index {
            get {
                return _index;
            }
            set {
                // A default label is given only when no name exists, so a label loaded by init is
                // never overwritten.
                _index = value;
                //imposto lo stesso il nome, se non ho fatto nulla
                if (string.IsNullOrEmpty(_name)) {
                    // For example, index 3 with an empty name yields the resource default name
                    // followed by " 3".
                    _name = Resources.UIComfortFanLevel.Default_name + " " + _index.ToString();
                }
            }
        }

        [PropertyOrder(2), Browsable(true)]
        public string name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        [PropertyOrder(28), JsonIgnore, Browsable(false)]
        public UIComfort parent {
            get {
                return _parent;
            }
            set {
                _parent = value;
                // Setting the parent reapplies the visibility rules for the new parent's fan data
                // type.
                updateProperties();
            }
        }

        [PropertyOrder(30), Browsable(true)]
        public int byte_value {
            get {
                return _byte_value;
            }
            set {
                _byte_value = value;
            }
        }

        [PropertyOrder(32), Browsable(true)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup fan_command_group {
            get {
                return _fan_command_group;
            }
            set {
                _fan_command_group = value;
            }
        }

        // ind. di gruppo di lettura
        [PropertyOrder(33), Browsable(true)]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup fan_fb_group {
            get {
                return _fan_fb_group;
            }
            set {
                _fan_fb_group = value;
            }
        }

    }
}
