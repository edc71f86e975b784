/*
 * An air-conditioning gateway reached over the network; each of its indoor units is a device with
 * its own mode, on/off, setpoint and fan objects, which the air-conditioning widgets pick by index.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    [UIComponentPriority(SysGenericObj.COMFORT_GROUP, 20)]
    public class SysCDZController : SysGenericObj
    {
        string _ip_address;
        int _port;
        /// <summary>
        /// Units in list order; devices is built from this list with ToDictionary keyed by index,
        /// which throws ArgumentException when two units share an index, e.g. indexes 0, 1, 1.
        /// </summary>
        List<SysCDZDevice> _device_list;
        /// <summary>
        /// The units by index, rebuilt whenever the list changes.
        /// </summary>
        public Dictionary<int, SysCDZDevice> devices = new Dictionary<int, SysCDZDevice>();

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _ip_address = SysXml.Str(XmlCfg, "ip_address", "");
            _port = SysXml.Int(XmlCfg, "port", 502);
            _device_list = SysXml.ReadList<SysCDZDevice>(XmlCfg, "CDZDevice");
            // Rebuilt from the list just read, so a lookup such as devices[2] finds the unit whose
            // CDZDevice element has index="2".
            devices = _device_list.ToDictionary(d => d.index);
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Creates the five objects of every unit and writes one CDZDevice child per unit.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            // The matches are copied to a list before removal so that taking nodes out of the
            // document does not disturb the enumeration; dropping the old CDZDevice children
            // leaves exactly one element per unit after the loop below.
            foreach (XmlNode n in oggetto.SelectNodes("CDZDevice").Cast<XmlNode>().ToList())
                oggetto.RemoveChild(n);
            foreach (SysCDZDevice d in _device_list)
            {
                XmlElement e = oggetto.OwnerDocument.CreateElement("CDZDevice");
                // The unit's index, name and address go onto e before its five objects are made
                // from that same element.
                d.updateNode(ref e);
                oggetto.AppendChild(e);
                // These fields are replaced on every call, so they hold the objects of the latest
                // generation and stay null on a unit that has not been through one.
                d._mode_comm_obj = internalObj(CommunicationObject.ObjFunctionType.cdz_mode, comm_objects, e, "mode_comm_obj");
                d._mode_fb_comm_obj = internalObj(CommunicationObject.ObjFunctionType.cdz_mode_fb, comm_objects, e, "mode_fb_comm_obj");
                d._on_off_comm_obj = internalObj(CommunicationObject.ObjFunctionType.cdz_onoff, comm_objects, e, "on_off_comm_obj");
                d._temp_set_comm_obj = internalObj(CommunicationObject.ObjFunctionType.cdz_temp, comm_objects, e, "temp_set_comm_obj");
                d._fan_comm_obj = internalObj(CommunicationObject.ObjFunctionType.cdz_fan, comm_objects, e, "fan_comm_obj");
            }
            // Returns true in every case, with or without units.
            return true;
        }

        [Browsable(true), PropertyOrder(10)]
        public string ip_address
        {
            get { return _ip_address; }
            // The field is set and the same value goes to setAttr under the name that init reads
            // back.
            set { _ip_address = value; setAttr("ip_address", value); }
        }

        [Browsable(true), PropertyOrder(11)]
        public int port
        {
            get { return _port; }
            set { _port = value; setAttr("port", value); }
        }

        [Browsable(true), PropertyOrder(20), Editor(typeof(SysListEditor), typeof(UITypeEditor))]
        public List<SysCDZDevice> device_list
        {
            get { return _device_list; }
            set
            {
                // devices and the CDZDevice children of my_node are rebuilt from the new list; a
                // repeated index makes ToDictionary throw ArgumentException.
                _device_list = value;
                devices = value.ToDictionary(d => d.index);
                SysXml.WriteList(my_node, "CDZDevice", value);
            }
        }
    }

    /// <summary>
    /// One indoor unit; address is its number on the gateway.
    /// </summary>
    public class SysCDZDevice : GlobalizedObject
    {
        int _index;
        string _name = "";
        int _address;
        public d_Refresh propEditorRefresh;
        /// <summary>
        /// Set by SysCDZController.generateCommunicationObj, one object for each function of the
        /// unit.
        /// </summary>
        public CommunicationObject _mode_comm_obj, _mode_fb_comm_obj, _on_off_comm_obj, _temp_set_comm_obj, _fan_comm_obj;

        public void init(XmlNode node)
        {
            // Reads the same three attributes that updateNode writes, so a unit comes back
            // unchanged after a save and reload.
            _index = SysXml.Int(node, "index", 0);
            _name = SysXml.Str(node, "name", "");
            _address = SysXml.Int(node, "address", 0);
        }

        public void updateNode(ref XmlElement node)
        {
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("name", _name);
            node.SetAttribute("address", _address.ToString());
        }

        /// <summary>
        /// Hidden from the grid; it is the key of the controller's devices dictionary, which sees a
        /// change only when device_list is set again or init runs.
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
        public int address
        {
            get { return _address; }
            set { _address = value; }
        }

        public override string ToString()
        {
            // A unit shows as its name, an empty string until one is given.
            return _name;
        }
    }
}
