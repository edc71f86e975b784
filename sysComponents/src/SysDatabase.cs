/*
 * A database the server logs bus values into, for the charts. Each variable records one group
 * under a stable id (_db_id) that the chart series store; the database itself is identified by a
 * storage id, which a duplicate gets afresh.
 */
using System;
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
    /// <summary>
    /// The order is used as an index into the funct array in generateCommunicationObj: bit maps to
    /// on_offfb, byte_unsigned to value1byte, float_2byte to value2byte and float_4byte to
    /// value4byte. Reordering the members changes that mapping and the saved integers.
    /// </summary>
    public enum SysDBValueType { bit, byte_unsigned, float_2byte, float_4byte }

    [UIComponentPriority(commonDefs.SYSTEM_GROUP, 10)]
    public class SysDatabase : SysGenericObj
    {
        /// <summary>
        /// The list itself; every change must also rebuild variables.
        /// </summary>
        List<SysDBVariable> _variable_list;
        /// <summary>
        /// The variables by _db_id, rebuilt whenever the list changes.
        /// </summary>
        public Dictionary<string, SysDBVariable> variables = new Dictionary<string, SysDBVariable>();

        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            // storage_id has no setter, so this is the only place shown here that assigns it.
            elem.SetAttribute("storage_id", Utilities.GenerateId());
            return true;
        }

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _variable_list = SysXml.ReadList<SysDBVariable>(XmlCfg, "DBVariable");
            // ToDictionary throws if two variables share a _db_id.
            variables = _variable_list.ToDictionary(v => v._db_id);
            updatePropertyEditorWhenSelected();
        }

        public override CfgLicenseType getRequiredLicense()
        {
            // The database needs the LIC_REPORT licence.
            return CfgLicenseType.LIC_REPORT;
        }

        /// <summary>
        /// Writes one DBVariable child per variable with the object its group is linked to.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            CommunicationObject.ObjFunctionType[] funct = { CommunicationObject.ObjFunctionType.on_offfb, CommunicationObject.ObjFunctionType.value1byte,
                CommunicationObject.ObjFunctionType.value2byte, CommunicationObject.ObjFunctionType.value4byte };
            // The children are copied to a list first so that removing them does not disturb the
            // enumeration; clearing them keeps repeated exports from piling up duplicates.
            foreach (XmlNode n in oggetto.SelectNodes("DBVariable").Cast<XmlNode>().ToList())
                oggetto.RemoveChild(n);
            foreach (SysDBVariable v in _variable_list)
            {
                XmlElement e = oggetto.OwnerDocument.CreateElement("DBVariable");
                // The element is filled and appended before link, which receives it together with
                // the attribute name comm_obj.
                v.updateNode(ref e);
                oggetto.AppendChild(e);
                CommunicationObject o;
                // Stops at the first failed link: earlier variables stay written, later ones are
                // left out.
                if (!link(v.group, funct[(int)v.value_type], comm_objects, ets_coll, e, "comm_obj", out o))
                    return false;
            }
            return true;
        }

        public override bool HasKNXGroup(string knxGroup)
        {
            // An empty variable list gives false.
            return _variable_list.Any(v => v.group.hasKNXGroup(knxGroup));
        }

        [Browsable(false)]
        public string storage_id
        {
            // Empty when the attribute is missing.
            get { return SysXml.Str(my_node, "storage_id", ""); }
        }

        [Browsable(true), PropertyOrder(10), Editor(typeof(SysListEditor), typeof(UITypeEditor))]
        public List<SysDBVariable> variable_list
        {
            get { return _variable_list; }
            set
            {
                _variable_list = value;
                // The dictionary is rebuilt before the XML is rewritten, so lookups by _db_id
                // match the new list.
                variables = value.ToDictionary(v => v._db_id);
                SysXml.WriteList(my_node, "DBVariable", value);
            }
        }
    }

    public class SysDBVariable : GlobalizedObject
    {
        int _index;
        /// <summary>
        /// Fixed when the variable is created, so renaming keeps the logged history.
        /// </summary>
        public string _db_id = Utilities.GenerateId();
        string _name = "";
        KnxReadGroup _group = new KnxReadGroup(true);
        SysDBValueType _value_type;
        public d_Refresh propEditorRefresh;

        public void init(XmlNode node)
        {
            _index = SysXml.Int(node, "index", 0);
            // A node without db_id keeps the id generated when the object was built, so it gets a
            // new id on every load until the list is written back.
            _db_id = SysXml.Str(node, "db_id", _db_id);
            _name = SysXml.Str(node, "name", "");
            _group = SysXml.Read(node, "ETS_group");
            _value_type = (SysDBValueType)SysXml.Int(node, "value_type", 0);
        }

        /// <summary>
        /// Mirrors init; the group is stored through its ToString form under ETS_group, and the
        /// value type as its integer.
        /// </summary>
        public void updateNode(ref XmlElement node)
        {
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("db_id", _db_id);
            node.SetAttribute("name", _name);
            node.SetAttribute("ETS_group", _group.ToString());
            node.SetAttribute("value_type", ((int)_value_type).ToString());
        }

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

        [Browsable(true), PropertyOrder(2), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup group
        {
            get { return _group; }
            set { _group = value; }
        }

        [Browsable(true), PropertyOrder(3), TypeConverter(typeof(MyEnumExpandableConverter))]
        public SysDBValueType value_type
        {
            get { return _value_type; }
            set { _value_type = value; }
        }

        /// <summary>
        /// Gives the label shown for this variable in lists.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }
}
