/*
 * The project model: the cfg.xml document that the editor changes and the stage reads itself.
 * Its root holds SysConfiguration (the system devices), UIConfiguration (functions, their pages and
 * the widgets on them) and Resources (the files copied into the project folder, by index). Every
 * change to the document after a new or load raises nodeAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using PulsarCfg.Properties;
using sysComponents;
using UIComponents;

namespace PulsarCfg
{
    public class cfgXml
    {
        public delegate void nodeActionDetected();
        public nodeActionDetected nodeAction;

        public const string FunctionTag = "Function";
        public const string PageTag = "Page";
        /// <summary>Functions of a new project; the first one is active.</summary>
        public const int NewFunctions = 6;
        const string TmpSuffix = ".tmp";

        private Form1 owner;
        private XmlDocument doc;
        public XmlNode SysConfiguration;
        public XmlNode UIConfiguration;
        private XmlNode resources;

        public cfgXml(Form1 owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Writes a new project to Form1.fileCfgLoaded in Form1.currentDir: a system with the
        /// wizard's answers and no devices, and the functions with one page each.
        /// </summary>
        public void newCfg()
        {
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = d.CreateElement("Configuration");
            d.AppendChild(root);
            XmlElement sys = d.CreateElement("SysConfiguration");
            root.AppendChild(sys).AppendChild(d.CreateElement("Privileges"));
            if (owner != null && owner.NewProjectType != null)
                owner.NewProjectType.WriteTo(sys);
            XmlElement ui = d.CreateElement("UIConfiguration");
            root.AppendChild(ui);
            root.AppendChild(d.CreateElement("Resources"));
            for (int i = 0; i < NewFunctions; i++)
            {
                XmlElement f = d.CreateElement(FunctionTag);
                f.SetAttribute("index", i.ToString());
                f.SetAttribute("label", MyResources.Function_description + " " + (i + 1));
                f.SetAttribute("active", (i == 0).ToString());
                f.SetAttribute("res_index", "-1");
                XmlElement p = d.CreateElement(PageTag);
                p.SetAttribute("index", "0");
                p.SetAttribute("label", MyResources.Page_default_label);
                p.SetAttribute("web", true.ToString());
                f.AppendChild(p);
                ui.AppendChild(f);
            }
            Directory.CreateDirectory(Form1.currentDir);
            d.Save(Form1.fileCfgLoaded);
            attach(d);
        }

        public void Load(string path)
        {
            XmlDocument d = new XmlDocument();
            d.Load(path);
            attach(d);
        }

        /// <summary>Writes the project to Form1.fileCfgLoaded and drops the autosave copy.</summary>
        public void Save()
        {
            doc.Save(Form1.fileCfgLoaded);
            File.Delete(Form1.fileCfgLoaded + TmpSuffix);
        }

        /// <summary>Autosave: writes the unsaved state beside cfg.xml, which stays as last saved.</summary>
        public void SaveXmlChange_tmp()
        {
            doc.Save(Form1.fileCfgLoaded + TmpSuffix);
        }

        private void attach(XmlDocument d)
        {
            XmlElement root = d.DocumentElement;
            if (root["Resources"] == null)
                root.AppendChild(d.CreateElement("Resources"));
            doc = d;
            SysConfiguration = root["SysConfiguration"];
            UIConfiguration = root["UIConfiguration"];
            resources = root["Resources"];
            d.NodeChanged += changed;
            d.NodeInserted += changed;
            d.NodeRemoved += changed;
        }

        private void changed(object sender, XmlNodeChangedEventArgs e)
        {
            if (nodeAction != null)
                nodeAction();
        }

        /// <summary>The smallest index that no element of this name in the project uses.</summary>
        public int getNextAvailableIndexForObject(string elementName)
        {
            return firstFree(doc.DocumentElement.GetElementsByTagName(elementName));
        }

        /// <summary>The smallest page index that no page of this function uses.</summary>
        public int getNextAvailableIndexForPage(XmlNode function)
        {
            return firstFree(((XmlElement)function).GetElementsByTagName(PageTag));
        }

        private static int firstFree(XmlNodeList nodes)
        {
            HashSet<int> used = new HashSet<int>();
            int n;
            foreach (XmlElement e in nodes)
                if (int.TryParse(e.GetAttribute("index"), out n))
                    used.Add(n);
            n = 0;
            while (used.Contains(n))
                n++;
            return n;
        }

        /// <summary>
        /// Makes a file chosen for a property a project resource: copies it into the project folder
        /// and gives back its resource index. A resource of the same name keeps its index; the user
        /// chooses whether the new file replaces it.
        /// </summary>
        public bool validateNewFile(string file, ref int res_index)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return false;
            string name = Path.GetFileName(file);
            string target = Path.Combine(Form1.currentDir, name);
            bool same = string.Equals(Path.GetFullPath(file), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase);
            foreach (XmlElement r in resources.ChildNodes)
            {
                if (string.Equals(r.GetAttribute("file"), name, StringComparison.OrdinalIgnoreCase))
                {
                    if (!same && MessageBox.Show(MyResources.Risorsa_esistente, MyResources.Risorsa_esistente_caption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        File.Copy(file, target, true);
                    res_index = int.Parse(r.GetAttribute("index"));
                    return true;
                }
            }
            if (!same)
                File.Copy(file, target, true);
            res_index = firstFree(resources.ChildNodes);
            XmlElement res = doc.CreateElement("Resource");
            res.SetAttribute("index", res_index.ToString());
            res.SetAttribute("file", name);
            resources.AppendChild(res);
            return true;
        }

        /// <summary>The runtime configuration that every export writes.</summary>
        public const string RuntimeFile = "runtime.xml";

        /// <summary>
        /// Writes the runtime configuration to file: a copy of the project on which the system
        /// devices, then the widgets, create their communication objects (the *_comm_obj indexes on
        /// their elements), the devices then write their switch tables, and the lists of the
        /// communication objects and of the KNX groups are added. Returns the names of the objects
        /// whose groups could not be linked; then nothing is written.
        /// </summary>
        public List<string> exportRuntime(List<SysGenericObj> devices, List<UIflashObj> widgets, string file)
        {
            XmlDocument copy = (XmlDocument)doc.CloneNode(true);
            Dictionary<XmlNode, XmlNode> twin = new Dictionary<XmlNode, XmlNode>();
            pair(doc.DocumentElement, copy.DocumentElement, twin);
            ArrayList comm_objects = new ArrayList();
            Hashtable ets_coll = new Hashtable();
            List<string> failed = new List<string>();
            foreach (SysGenericObj d in devices)
                if (!d.generateCommunicationObj(twin[d.my_node], comm_objects, ets_coll))
                    failed.Add(d._name);
            foreach (UIflashObj w in widgets)
                if (!w.generateCommunicationObj(twin[w.my_node], comm_objects, ets_coll))
                    failed.Add(w._name);
            if (failed.Count > 0)
                return failed;
            foreach (SysGenericObj d in devices)
                d.writeCollectedCommObjs(twin[d.my_node]);
            XmlElement list = copy.CreateElement("CommObjects");
            foreach (CommunicationObject o in comm_objects)
            {
                XmlElement e = copy.CreateElement("CommObject");
                e.SetAttribute("index", o._index.ToString());
                e.SetAttribute("type", ((int)o._type).ToString());
                e.SetAttribute("funct_type", ((int)o._funct_type).ToString());
                list.AppendChild(e);
            }
            copy.DocumentElement.AppendChild(list);
            list = copy.CreateElement("KNXObjects");
            foreach (KNXObject k in ets_coll.Values.Cast<KNXObject>().OrderBy(k => k.index))
            {
                XmlElement e = copy.CreateElement("KNXObject");
                e.SetAttribute("index", k.index.ToString());
                e.SetAttribute("group", k.group);
                e.SetAttribute("type", ((int)k.type).ToString());
                e.SetAttribute("comm_objs", string.Join(";", k.comm_indexes.Cast<CommunicationObject>().Select(o => o._index)));
                list.AppendChild(e);
            }
            copy.DocumentElement.AppendChild(list);
            copy.Save(file);
            return failed;
        }

        private static void pair(XmlNode a, XmlNode b, Dictionary<XmlNode, XmlNode> twin)
        {
            twin[a] = b;
            for (int i = 0; i < a.ChildNodes.Count; i++)
                pair(a.ChildNodes[i], b.ChildNodes[i], twin);
        }

        /// <summary>The files of the project's resources.</summary>
        public List<string> resourceFiles()
        {
            return resources.ChildNodes.OfType<XmlElement>().Select(r => r.GetAttribute("file")).ToList();
        }

        /// <summary>Drops the resources whose index is not in used, and their files.</summary>
        public void removeUnusedResources(ICollection<int> used)
        {
            foreach (XmlElement r in resources.ChildNodes.OfType<XmlElement>().ToList())
                if (!used.Contains(int.Parse(r.GetAttribute("index"))))
                {
                    resources.RemoveChild(r);
                    File.Delete(Path.Combine(Form1.currentDir, r.GetAttribute("file")));
                }
        }
    }
}
