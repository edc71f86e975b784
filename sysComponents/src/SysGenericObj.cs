/*
 * Base of the system devices shown in the system tree. Like the page widgets, each device keeps its
 * settings in the XML element in my_node: init reads the element's attributes into fields, and each
 * property setter writes the field and the attribute back. Per-type texts (element name,
 * description, default label, icon) come from the resource sysComponents.Resources.<Type>.
 * Export runs in two steps around the widgets: generateCommunicationObj builds the device's own
 * communication objects, the widgets then add theirs into the device's tables, and
 * writeCollectedCommObjs writes those tables onto the export element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    /// <summary>
    /// Licence features a device may need; IsLicenseValid maps each to the CfgLicense flag that the
    /// licence editor shows under the same title.
    /// </summary>
    public enum CfgLicenseType
    {
        LIC_NONE, LIC_ALARM, LIC_INTERCOM, LIC_MODBUS_TCP, LIC_IRTRANS, LIC_REPORT, LIC_PBX,
        LIC_AUDIO_VIDEO, LIC_WEBLSERVER_LITE, LIC_LUTRON
    }

    public class SysGenericObj : GenericComponent, IKNXObj
    {
        /// <summary>
        /// Menu groups of the devices besides commonDefs' SYSTEM, INT_SERVICES and MULTIMEDIA.
        /// </summary>
        public const int TIMELOGIC_GROUP = 1;
        public const int COMFORT_GROUP = 3;

        public XmlNode my_node;
        public TreeNode tr_node;
        public string _name;
        public int _index;
        /// <summary>
        /// The device's main object, built by generateCommunicationObj; null before the export.
        /// </summary>
        public CommunicationObject _main_comm_object;

        /// <summary>
        /// Reads index (required) and label; subclasses read their own attributes after this call.
        /// </summary>
        public virtual void init(XmlNode XmlCfg, string dir)
        {
            my_node = XmlCfg;
            project_dir = dir;
            _index = int.Parse(XmlCfg.Attributes["index"].Value);
            _name = SysXml.Str(XmlCfg, "label", "");
        }

        /// <summary>
        /// Builds a new element named getHtmlName() with index and default label and runs init on
        /// it. The caller appends the element to the configuration.
        /// </summary>
        public bool initWithContainer(XmlElement container, int index, string dir)
        {
            XmlElement elem = container.OwnerDocument.CreateElement(getHtmlName());
            elem.SetAttribute("index", index.ToString());
            elem.SetAttribute("label", getDefaultLabel());
            if (AdditionalInitToXmlElem(ref elem) == false)
                return false;
            init(elem, dir);
            return true;
        }

        public virtual bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            return true;
        }

        /// <summary>
        /// Runs once every system device is loaded, before the pages.
        /// </summary>
        public virtual void updateAfterSystemLoadFinished()
        {
        }

        public virtual void updateAfterUILoadFinished()
        {
        }

        /// <summary>
        /// Subclasses show or hide their rows with setBrowsable first; the grid is then refreshed.
        /// </summary>
        public virtual void updatePropertyEditorWhenSelected()
        {
            propEditorRefresh();
        }

        protected void setBrowsable(string property, bool visible)
        {
            PropertyDescriptor pDes = TypeDescriptor.GetProperties(this)[property];
            BrowsableAttribute attr = (BrowsableAttribute)pDes.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fld = attr.GetType().GetField(Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            fld.SetValue(attr, visible);
        }

        public virtual CfgLicenseType getRequiredLicense()
        {
            return CfgLicenseType.LIC_NONE;
        }

        public bool IsLicenseValid(CfgLicense license)
        {
            switch (getRequiredLicense())
            {
                case CfgLicenseType.LIC_ALARM: return license.isUPSW11();
                case CfgLicenseType.LIC_INTERCOM: return license.isUPSW12();
                case CfgLicenseType.LIC_PBX: return license.isUPSW13();
                case CfgLicenseType.LIC_MODBUS_TCP: return license.isUPSW2();
                case CfgLicenseType.LIC_IRTRANS: return license.isUPSW31();
                case CfgLicenseType.LIC_AUDIO_VIDEO: return license.isUPSW32();
                case CfgLicenseType.LIC_REPORT: return license.isUPSW4();
                case CfgLicenseType.LIC_WEBLSERVER_LITE: return license.isUPWEBLIGHT();
                case CfgLicenseType.LIC_LUTRON: return license.isUPSWLutron();
                default: return true;
            }
        }

        #region resources
        string getResString(string key)
        {
            try
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(GetType().Namespace + ".Resources." + GetType().Name, GetType().Assembly);
                return resources.GetString(key);
            }
            catch
            {
                return "";
            }
        }

        public string getHtmlName()
        {
            return getResString("object_name_in_html");
        }

        public string getDescription()
        {
            return getResString("object_description");
        }

        public string getDefaultLabel()
        {
            return getResString("object_default_label");
        }

        public void updateNodeText()
        {
            if (tr_node != null)
                tr_node.Text = getDescription() + " - " + _name;
        }
        #endregion

        #region IKNXObj
        public virtual bool HasKNXGroup(string knxGroup)
        {
            return false;
        }

        public string GetTreeNodeText()
        {
            return tr_node.Text;
        }

        public void SelectObject()
        {
            ((TabControl)tr_node.TreeView.Parent.Parent).SelectedTab = (TabPage)tr_node.TreeView.Parent;
            tr_node.TreeView.Select();
            tr_node.TreeView.SelectedNode = tr_node;
        }
        #endregion

        #region export
        /// <summary>
        /// First export step: builds the device's own objects and writes their indexes onto the
        /// export element. Returns false when a group cannot be linked.
        /// </summary>
        public virtual bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            return true;
        }

        /// <summary>
        /// Last export step, after the widgets: writes the objects they added into the tables.
        /// </summary>
        public virtual void writeCollectedCommObjs(XmlNode oggetto)
        {
        }

        /// <summary>
        /// Links every address of the group to one object of the given function and writes its
        /// index under attr. An empty group links nothing (obj null) and is no failure.
        /// </summary>
        protected static bool link(KnxGroupAddress group, CommunicationObject.ObjFunctionType funct, ArrayList comm_objects, Hashtable ets_coll, XmlNode oggetto, string attr, out CommunicationObject obj)
        {
            obj = null;
            if (group == null || group.addresses == null || group.addresses.Count == 0)
                return true;
            obj = GenericComponent.KnxGroupIntoCommObjExt(group.addresses[0], funct, comm_objects, ets_coll, null, group.addresses.Count > 1);
            for (int i = 1; obj != null && i < group.addresses.Count; i++)
                if (GenericComponent.KnxGroupIntoCommObjExt(group.addresses[i], funct, comm_objects, ets_coll, obj, true) != obj)
                    obj = null;
            if (obj == null)
                return false;
            ((XmlElement)oggetto).SetAttribute(attr, obj._index.ToString());
            return true;
        }

        /// <summary>
        /// Appends an object that no group address feeds and writes its index under attr.
        /// </summary>
        protected static CommunicationObject internalObj(CommunicationObject.ObjFunctionType funct, ArrayList comm_objects, XmlNode oggetto, string attr)
        {
            CommunicationObject obj = new CommunicationObject();
            obj._funct_type = funct;
            obj._type = GenericComponent.getObjTypeForFunction(funct);
            obj._index = comm_objects.Add(obj);
            ((XmlElement)oggetto).SetAttribute(attr, obj._index.ToString());
            return obj;
        }

        /// <summary>
        /// Writes the keys (object indexes) of a table as a sorted comma list, e.g. "3,7,12".
        /// </summary>
        protected static void writeIndexes(XmlNode oggetto, string attr, Hashtable table)
        {
            List<int> keys = table.Keys.Cast<int>().ToList();
            keys.Sort();
            ((XmlElement)oggetto).SetAttribute(attr, string.Join(",", keys));
        }
        #endregion

        protected void setAttr(string attr, object value)
        {
            ((XmlElement)my_node).SetAttribute(attr, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        [Browsable(true), PropertyOrder(1)]
        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                setAttr("label", value);
                updateNodeText();
            }
        }

        [Browsable(false)]
        public int index
        {
            get { return _index; }
        }

        public override string ToString()
        {
            return _name;
        }
    }

    /// <summary>
    /// Undo record of a removed or added device: its element, tree node and position.
    /// </summary>
    public class SysGenObjBackup
    {
        public XmlNode object_xml;
        public TreeNode object_node;
        public int object_position;
    }

    /// <summary>
    /// Attribute reading and child-list helpers shared by the devices and their sub-elements.
    /// </summary>
    internal static class SysXml
    {
        public static string Str(XmlNode n, string attr, string def)
        {
            return n.Attributes[attr] != null ? n.Attributes[attr].Value : def;
        }

        public static int Int(XmlNode n, string attr, int def)
        {
            int v;
            return int.TryParse(Str(n, attr, ""), out v) ? v : def;
        }

        public static double Dbl(XmlNode n, string attr, double def)
        {
            double v;
            return double.TryParse(Str(n, attr, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
        }

        /// <summary>
        /// "True" (any case) and "1" are true.
        /// </summary>
        public static bool Bool(XmlNode n, string attr, bool def)
        {
            string s = Str(n, attr, null);
            return s == null ? def : (s == "1" || s.ToLowerInvariant() == "true");
        }

        public static KnxWriteGroup Write(XmlNode n, string attr)
        {
            KnxWriteGroup g = n.Attributes[attr] != null ? new KnxWriteGroup(true, n.Attributes[attr].Value) : new KnxWriteGroup(true);
            if (g.addresses == null)
                g.addresses = new List<string>();
            return g;
        }

        public static KnxReadGroup Read(XmlNode n, string attr)
        {
            return n.Attributes[attr] != null ? new KnxReadGroup(true, n.Attributes[attr].Value) : new KnxReadGroup(true);
        }

        /// <summary>
        /// One item per child element named elem, each filled by the item type's init(XmlNode).
        /// </summary>
        public static List<T> ReadList<T>(XmlNode owner, string elem) where T : new()
        {
            List<T> list = new List<T>();
            MethodInfo init = typeof(T).GetMethod("init", new Type[] { typeof(XmlNode) });
            foreach (XmlNode n in owner.SelectNodes(elem))
            {
                T item = new T();
                init.Invoke(item, new object[] { n });
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Replaces the child elements named elem with one per item, each written by the item
        /// type's updateNode(ref XmlElement).
        /// </summary>
        public static void WriteList<T>(XmlNode owner, string elem, List<T> list)
        {
            foreach (XmlNode n in owner.SelectNodes(elem).Cast<XmlNode>().ToList())
                owner.RemoveChild(n);
            MethodInfo update = typeof(T).GetMethod("updateNode");
            foreach (T item in list)
            {
                object[] args = { owner.OwnerDocument.CreateElement(elem) };
                update.Invoke(item, args);
                owner.AppendChild((XmlNode)args[0]);
            }
        }
    }

    /// <summary>
    /// Edits a List&lt;T&gt; property of a device in the shared collection editor. The editor works
    /// on copies (written and re-read through updateNode/init), so Cancel leaves the items as they
    /// were; OK hands the new list to the property setter, which writes the child elements.
    /// </summary>
    public class SysListEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Type item_type = context.PropertyDescriptor.PropertyType.GetGenericArguments()[0];
            IList copy = (IList)Activator.CreateInstance(context.PropertyDescriptor.PropertyType);
            XmlDocument doc = new XmlDocument();
            foreach (object item in (IList)value)
            {
                object[] args = { doc.CreateElement("item") };
                item_type.GetMethod("updateNode").Invoke(item, args);
                object item_copy = Activator.CreateInstance(item_type);
                item_type.GetMethod("init", new Type[] { typeof(XmlNode) }).Invoke(item_copy, new object[] { args[0] });
                copy.Add(item_copy);
            }
            MyCollectionEditorForm form = new MyCollectionEditorForm();
            form.SetObjType(item_type);
            form.SetObjParent(context.Instance);
            form.getTextDel = new MyCollectionEditorForm.getTextDelegate(o => o.ToString());
            form.my_list = copy;
            form.populateTree();
            form.Text = context.PropertyDescriptor.DisplayName;
            if (form.ShowDialog() == DialogResult.OK)
                return form.my_list;
            return value;
        }
    }
}
