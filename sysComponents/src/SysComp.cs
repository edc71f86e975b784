/*
 * The root of the system tree, kept in the SysConfiguration element itself. init builds the
 * project's users and groups (commonDefs.privileges) from its Privileges child, and reads the
 * licence, the server type and the protection PINs that pages, functions and widgets refer to by
 * index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    /// <summary>
    /// Saved as its integer in server_type: Standard is 0 and Micro is 1; a missing attribute reads
    /// as Standard.
    /// </summary>
    public enum SysServerType { Standard, Micro }

    /// <summary>
    /// name, serial and local_addr read and write my_node directly with no cached field.
    /// server_type, license and protection_pins keep a field that init loads and their setters
    /// write back.
    /// </summary>
    public class SysComp : GenericComponent
    {
        /// <summary>
        /// Set only by init; every property dereferences it, so init must run before the property
        /// grid touches the object.
        /// </summary>
        public XmlNode my_node;
        public TreeNode tr_node;
        /// <summary>
        /// Passed to the PrivilegesObj built in init, so it must be assigned before init to reach
        /// it.
        /// </summary>
        public d_CheckRestrictedObjects checkRestrictedObjects_Del;
        public List<SysProtectionPin> _protection_pins = new List<SysProtectionPin>();
        CfgLicense _license;
        SysServerType _server_type;

        public void init(XmlNode sysConfiguration, string currentDir)
        {
            my_node = sysConfiguration;
            project_dir = currentDir;
            // Replaces the shared commonDefs.privileges; the new object is constructed and then
            // initialised from the same element.
            commonDefs.privileges = new PrivilegesObj(new List<GroupObj>(), new List<UserObj>(), sysConfiguration, checkRestrictedObjects_Del, searchObjByType);
            commonDefs.privileges.init(sysConfiguration);
            long lic;
            // A missing or non-numeric license attribute gives 0, for example "abc" gives 0;
            // clients defaults to 1.
            _license = new CfgLicense(long.TryParse(SysXml.Str(my_node, "license", ""), out lic) ? lic : 0, SysXml.Int(my_node, "clients", 1));
            _server_type = (SysServerType)SysXml.Int(my_node, "server_type", 0);
            _protection_pins = SysXml.ReadList<SysProtectionPin>(my_node, "ProtectionPin");
        }

        /// <summary>
        /// Does nothing without a tree node; the text comes from the resource object_description,
        /// not from the name property.
        /// </summary>
        public void updateNodeText()
        {
            if (tr_node != null)
                tr_node.Text = new System.Resources.ResourceManager("sysComponents.Resources.SysComp", typeof(SysComp).Assembly).GetString("object_description");
        }

        [Browsable(true), PropertyOrder(1)]
        public string name
        {
            get { return SysXml.Str(my_node, "name", ""); }
            set { ((XmlElement)my_node).SetAttribute("name", value); }
        }

        [Browsable(true), PropertyOrder(2)]
        public string serial
        {
            get { return SysXml.Str(my_node, "serial", ""); }
            set { ((XmlElement)my_node).SetAttribute("serial", value); }
        }

        [Browsable(true), PropertyOrder(2)]
        public string local_addr
        {
            get { return SysXml.Str(my_node, "local_addr", ""); }
            set { ((XmlElement)my_node).SetAttribute("local_addr", value); }
        }

        [Browsable(true), PropertyOrder(2), TypeConverter(typeof(MyEnumExpandableConverter))]
        public SysServerType server_type
        {
            get { return _server_type; }
            set
            {
                _server_type = value;
                ((XmlElement)my_node).SetAttribute("server_type", ((int)value).ToString());
            }
        }

        [Browsable(true), PropertyOrder(3), Editor(typeof(CfgLicense.CfgLicenseEditor), typeof(UITypeEditor))]
        public CfgLicense license
        {
            get { return _license; }
            set
            {
                // Writes both attributes that init reads back into CfgLicense, license and
                // clients.
                _license = value;
                ((XmlElement)my_node).SetAttribute("license", value.licenseNumber.ToString());
                ((XmlElement)my_node).SetAttribute("clients", value.clientNumber.ToString());
            }
        }

        /// <summary>
        /// The editor rewrites the Privileges element itself; the setter only shares the result.
        /// </summary>
        [Browsable(true), PropertyOrder(4), Editor(typeof(PrivilegesEditor), typeof(UITypeEditor))]
        public PrivilegesObj privileges
        {
            get { return commonDefs.privileges; }
            set { commonDefs.privileges = value; }
        }

        [Browsable(true), PropertyOrder(5), Editor(typeof(SysListEditor), typeof(UITypeEditor))]
        public List<SysProtectionPin> protection_pins
        {
            get { return _protection_pins; }
            set
            {
                // Replacing the list also rewrites the ProtectionPin children, so the XML follows
                // the editor's result.
                _protection_pins = value;
                SysXml.WriteList(my_node, "ProtectionPin", value);
            }
        }
    }

    /// <summary>
    /// A PIN code that pages, functions and widgets may require; they store its _index.
    /// </summary>
    public class SysProtectionPin : GlobalizedObject
    {
        /// <summary>
        /// Hidden in the grid; it is the value other objects store to refer to this PIN.
        /// </summary>
        public int _index;
        /// <summary>
        /// The "PIN" default only lasts until init, which gives an empty name when the attribute is
        /// missing.
        /// </summary>
        string _name = "PIN";
        string _pin = "";
        public d_Refresh propEditorRefresh;

        public void init(XmlNode node)
        {
            _index = SysXml.Int(node, "index", 0);
            _name = SysXml.Str(node, "name", "");
            _pin = SysXml.Str(node, "pin", "");
        }

        /// <summary>
        /// Writes the same three attributes init reads, so a save and reload keeps index, name and
        /// pin.
        /// </summary>
        public void updateNode(ref XmlElement node)
        {
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("name", _name);
            node.SetAttribute("pin", _pin);
        }

        [Browsable(false), PropertyOrder(0)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        [Browsable(true), PropertyOrder(1)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [Browsable(true), PropertyOrder(2)]
        public string pin
        {
            get { return _pin; }
            set { _pin = value; }
        }

        /// <summary>
        /// Gives the label shown for this PIN in lists.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }
}
