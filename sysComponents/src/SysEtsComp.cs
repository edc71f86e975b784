/*
 * The project's ETS group-address export. Loading it builds commonDefs.ets_node, the tree the ETS
 * dialog shows and the widgets take labels from: root, main groups, middle groups, groups. Each
 * node is named by its address (main "1/-/-", middle "1/2/-", group "1/2/3") and titled with its
 * own number and name ("3 Light"), which is how the dialog rebuilds an address from three titles.
 * Two export forms are read: the CSV of ETS 4 and later (separator ';', ',' or tab, one row per
 * address, the name in the last filled column before the address) and the ESF of ETS 3 (a title
 * line, then "Main.Middle.1/2/3<TAB>Name<TAB>...").
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    [UIComponentPriority(commonDefs.SYSTEM_GROUP, 0, 1)]
    public class SysEtsComp : SysGenericObj
    {
        string _file;

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            _file = SysXml.Str(XmlCfg, "file", "");
            loadFile();
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// A relative path is taken from the project folder; a missing file leaves no tree.
        /// </summary>
        void loadFile()
        {
            string path = Path.Combine(project_dir ?? "", _file);
            commonDefs.ets_node = (_file != "" && File.Exists(path)) ? LoadEtsFile(path) : null;
            commonDefs.ets_node_changed = true;
        }

        [Browsable(true), PropertyOrder(10), Editor(typeof(MyCSVFileEditor), typeof(UITypeEditor))]
        public string file
        {
            get { return _file; }
            set
            {
                _file = value;
                setAttr("file", value);
                loadFile();
            }
        }

        static readonly Regex address = new Regex(@"^(\d+)/(\d+|-)/(\d+|-)$");

        public static TreeNode LoadEtsFile(string path)
        {
            string[] lines = File.ReadAllLines(path);
            bool esf = Path.GetExtension(path).ToLowerInvariant() == ".esf";
            TreeNode root = new TreeNode(esf && lines.Length > 0 ? lines[0] : Path.GetFileNameWithoutExtension(path));
            root.Name = "ETS";
            string head = lines.Length > 0 ? lines[0] : "";
            char sep = head.Contains(';') ? ';' : head.Contains('\t') ? '\t' : ',';
            foreach (string line in esf ? lines.Skip(1) : lines)
            {
                if (esf)
                {
                    // "House.Ground floor.1/2/3<TAB>Light<TAB>type..."
                    string[] cols = line.Split('\t');
                    int dot = cols[0].LastIndexOf('.');
                    Match m = address.Match(cols[0].Substring(dot + 1));
                    if (dot < 0 || cols.Length < 2 || !m.Success)
                        continue;
                    string[] path_names = cols[0].Substring(0, dot).Split(new char[] { '.' }, 2);
                    addNode(root, m, 0, path_names[0]);
                    addNode(root, m, 1, path_names.Length > 1 ? path_names[1] : "");
                    addNode(root, m, 2, cols[1]);
                }
                else
                {
                    List<string> cols = splitCsv(line, sep);
                    int a = cols.FindIndex(c => address.IsMatch(c));
                    if (a < 0)
                        continue;
                    Match m = address.Match(cols[a]);
                    int level = m.Groups[2].Value == "-" ? 0 : m.Groups[3].Value == "-" ? 1 : 2;
                    for (int l = 0; l < level; l++)
                        addNode(root, m, l, null);
                    addNode(root, m, level, cols.Take(a).LastOrDefault(c => c != "") ?? "");
                }
            }
            return root;
        }

        /// <summary>
        /// Finds or adds the node of the given level (0 main, 1 middle, 2 group) for the address,
        /// under its parent. A null name only makes sure the node exists; otherwise it sets the title.
        /// </summary>
        static void addNode(TreeNode root, Match m, int level, string name)
        {
            string[] num = { m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value };
            TreeNode parent = root;
            TreeNode node = null;
            for (int l = 0; l <= level; l++)
            {
                string key = string.Join("/", num.Select((n, i) => i <= l ? n : "-"));
                node = parent.Nodes[key];
                if (node == null)
                {
                    node = parent.Nodes.Add(key, num[l]);
                    node.ImageIndex = node.SelectedImageIndex = l;
                }
                parent = node;
            }
            if (name != null)
                node.Text = (num[level] + " " + name).Trim();
        }

        static List<string> splitCsv(string line, char sep)
        {
            List<string> cols = new List<string>();
            string cur = "";
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                    cur += line[++i];
                else if (c == '"')
                    quoted = !quoted;
                else if (c == sep && !quoted)
                {
                    cols.Add(cur.Trim());
                    cur = "";
                }
                else
                    cur += c;
            }
            cols.Add(cur.Trim());
            return cols;
        }
    }
}
