/*
 * The plant's telephone exchange (SIP). Its accounts are the commComponents intercom accounts that
 * users and groups may use, each told the exchange's address; its intercom devices are the door
 * stations registered to it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    /// <summary>
    /// Listed in the device menus under the MULTIMEDIA_GROUP group of commonDefs.
    /// </summary>
    [UIComponentPriority(commonDefs.MULTIMEDIA_GROUP, 10, 1)]
    public class SysPBX : SysGenericObj
    {
        /// <summary>
        /// Address and port of the exchange, copied into every account by updateAccounts; missing
        /// attributes give "" and 5060.
        /// </summary>
        string _ip_address;
        int _port;
        /// <summary>
        /// Both lists mirror the IntercomAccount and IntercomDevice child elements of my_node,
        /// which are rewritten as a whole only when a list property is set.
        /// </summary>
        List<SysIntercomAccount> _users;
        List<SysIntercomDevice> _devices;

        /// <summary>
        /// The base call must come first, because it sets my_node. SysXml.Int falls back to 5060
        /// when port is missing or not an integer. ReadList fills each item through its
        /// init(XmlNode), so both item types need a parameterless constructor and that method.
        /// updateAccounts runs after the lists are read so the loaded accounts carry the current
        /// address.
        /// </summary>
        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _ip_address = SysXml.Str(XmlCfg, "ip_address", "");
            _port = SysXml.Int(XmlCfg, "port", 5060);
            _users = SysXml.ReadList<SysIntercomAccount>(XmlCfg, "IntercomAccount");
            _devices = SysXml.ReadList<SysIntercomDevice>(XmlCfg, "IntercomDevice");
            updateAccounts();
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Called from init and from the ip_address, port and users setters. The list editor hands
        /// back newly built account objects, so the users setter must tell them the address again.
        /// </summary>
        void updateAccounts()
        {
            foreach (SysIntercomAccount a in _users)
            {
                a.pbx_ip = _ip_address;
                a.pbx_port = _port;
            }
        }

        /// <summary>
        /// IsLicenseValid maps LIC_PBX to CfgLicense.isUPSW13.
        /// </summary>
        public override CfgLicenseType getRequiredLicense()
        {
            return CfgLicenseType.LIC_PBX;
        }

        [Browsable(true), PropertyOrder(10)]
        public string ip_address
        {
            get { return _ip_address; }
            set { _ip_address = value; setAttr("ip_address", value); updateAccounts(); }
        }

        [Browsable(true), PropertyOrder(11)]
        public int port
        {
            get { return _port; }
            set { _port = value; setAttr("port", value); updateAccounts(); }
        }

        /// <summary>
        /// WriteList removes every IntercomAccount child and appends one per account, written by
        /// its updateNode(ref XmlElement). The XML is written before updateAccounts runs.
        /// </summary>
        [Browsable(true), PropertyOrder(20), Editor(typeof(SysListEditor), typeof(UITypeEditor))]
        public List<SysIntercomAccount> users
        {
            get { return _users; }
            set
            {
                _users = value;
                SysXml.WriteList(my_node, "IntercomAccount", value);
                updateAccounts();
            }
        }

        /// <summary>
        /// Devices carry no exchange address, so updateAccounts is not called here.
        /// </summary>
        [Browsable(true), PropertyOrder(21), Editor(typeof(SysListEditor), typeof(UITypeEditor))]
        public List<SysIntercomDevice> devices
        {
            get { return _devices; }
            set
            {
                _devices = value;
                SysXml.WriteList(my_node, "IntercomDevice", value);
            }
        }
    }

    /// <summary>
    /// A door station registered to the exchange. Its setters change only the fields. The XML
    /// changes only when SysPBX.devices is set, and WriteList then writes every device through
    /// updateNode.
    /// </summary>
    public class SysIntercomDevice : GlobalizedObject
    {
        int _index;
        string _name = "";
        string _ip_address = "";
        public d_Refresh propEditorRefresh;

        /// <summary>
        /// Called by ReadList and by SysListEditor when it copies an item. Missing attributes give
        /// index 0 and empty strings.
        /// </summary>
        public void init(XmlNode node)
        {
            _index = SysXml.Int(node, "index", 0);
            _name = SysXml.Str(node, "name", "");
            _ip_address = SysXml.Str(node, "ip_address", "");
        }

        /// <summary>
        /// Invoked by reflection with a one-element argument array, so the parameter must stay ref
        /// XmlElement. It writes every field init reads, so the editor's write-and-reread copy
        /// keeps all three values.
        /// </summary>
        public void updateNode(ref XmlElement node)
        {
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("name", _name);
            node.SetAttribute("ip_address", _ip_address);
        }

        /// <summary>
        /// Hidden from the grid, yet kept across editor copies because updateNode and init both
        /// carry it.
        /// </summary>
        [Browsable(false)]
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
        public string ip_address
        {
            get { return _ip_address; }
            set { _ip_address = value; }
        }

        /// <summary>
        /// The collection editor's getTextDel uses this as the item's text.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }
}
