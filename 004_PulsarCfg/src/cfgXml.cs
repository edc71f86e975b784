/*
 * The project model: the cfg.xml document that the editor changes and the stage reads itself.
 * Its root holds SysConfiguration (the system devices), UIConfiguration (functions, their pages and
 * the widgets on them) and Resources (the files copied into the project folder, by index). Every
 * change to the document after a new or load raises nodeAction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PulsarCfg.Properties;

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
        /// Writes a new project to Form1.fileCfgLoaded in Form1.currentDir: a system with no devices
        /// nor users, and the functions with one page each.
        /// </summary>
        public void newCfg()
        {
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = d.CreateElement("Configuration");
            d.AppendChild(root);
            root.AppendChild(d.CreateElement("SysConfiguration")).AppendChild(d.CreateElement("Privileges"));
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
    }
}
