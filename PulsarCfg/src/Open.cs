/*
 * The Open dialog over the projects that cfgPath.xml lists (<cfg_file name=".." path=".."/>, each
 * a folder with its cfg.xml): open, delete, rename, and import of a project archive (the zip of a
 * project folder that the export writes). Opening sets Form1.currentDir and cfgPath and titles
 * the main window; the main window loads the project when the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    public class Open : Form
    {
        private Form1 owner;
        /// <summary>The chosen project's cfg.xml, or null when the dialog was cancelled.</summary>
        public string cfgPath;

        internal ListBox list = new ListBox();
        private Button openBtn = new Button(), delBtn = new Button(), importBtn = new Button(), renameBtn = new Button(), exitBtn = new Button();

        public Open(Form1 owner)
        {
            this.owner = owner;
            ClientSize = new Size(400, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            list.SetBounds(10, 10, 270, 230);
            list.DoubleClick += delegate { OpenSelected(); };
            Controls.Add(list);
            Button[] buttons = { openBtn, delBtn, importBtn, renameBtn, exitBtn };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetBounds(290, 10 + 35 * i, 100, 27);
                Controls.Add(buttons[i]);
            }
            openBtn.Click += delegate { OpenSelected(); };
            delBtn.Click += delegate { DeleteSelected(); };
            importBtn.Click += delegate { ImportChosen(); };
            renameBtn.Click += delegate { RenameSelected(); };
            exitBtn.DialogResult = DialogResult.Cancel;
            CancelButton = exitBtn;
            UpdateForLanguage();
        }

        public void init()
        {
            cfgPath = null;
            list.Items.Clear();
            foreach (XmlElement p in Projects())
                list.Items.Add(p.GetAttribute("name"));
        }

        public void UpdateForLanguage()
        {
            Text = MyResources.OpenForm_caption;
            openBtn.Text = MyResources.OpenForm_openBtn;
            delBtn.Text = MyResources.OpenForm_delBtn;
            importBtn.Text = MyResources.OpenForm_importBtn;
            renameBtn.Text = MyResources.OpenForm_renameBtn;
            exitBtn.Text = MyResources.OpenForm_exitBtn;
        }

        private XmlElement Selected()
        {
            return list.SelectedItem == null ? null : Project((string)list.SelectedItem);
        }

        /// <summary>
        /// Opens the selected project. An autosave copy left beside cfg.xml means the last session
        /// ended with unsaved changes: the user chooses whether they replace the saved project.
        /// </summary>
        internal void OpenSelected()
        {
            XmlElement p = Selected();
            if (p == null)
                return;
            string dir = p.GetAttribute("path"), cfg = Path.Combine(dir, "cfg.xml"), tmp = cfg + ".tmp";
            if (!File.Exists(cfg))
            {
                MessageBox.Show(this, MyResources.Project_open_error, MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (File.Exists(tmp))
            {
                if (MessageBox.Show(this, MyResources.Last_session_corrupt, MyResources.MessageBox_warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    File.Copy(tmp, cfg, true);
                File.Delete(tmp);
            }
            Form1.currentDir = dir;
            cfgPath = cfg;
            owner.Text = Form1.applName + " - " + p.GetAttribute("name");
            Close();
        }

        private void DeleteSelected()
        {
            XmlElement p = Selected();
            if (p == null || MessageBox.Show(this, MyResources.Project_delete_confirm, MyResources.OpenForm_delBtn, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // the open project is closed first (its question to save may keep it open)
            if (p.GetAttribute("path") == Form1.currentDir)
                owner.closeProject();
            if (p.GetAttribute("path") == Form1.currentDir)
                return;
            if (Directory.Exists(p.GetAttribute("path")))
                Directory.Delete(p.GetAttribute("path"), true);
            p.ParentNode.RemoveChild(p);
            SaveList();
            init();
        }

        private void RenameSelected()
        {
            XmlElement p = Selected();
            if (p == null)
                return;
            string name = AskName(this, MyResources.RenameForm_caption, p.GetAttribute("name"), p.GetAttribute("name"));
            if (name == null)
                return;
            Rename(owner, p, name);
            init();
        }

        /// <summary>Renames a project in the list, and in the title when it is the one open.</summary>
        internal static void Rename(Form1 owner, XmlElement project, string name)
        {
            project.SetAttribute("name", name);
            SaveList();
            if (project.GetAttribute("path") == Form1.currentDir)
                owner.Text = Form1.applName + " - " + name;
        }

        private void ImportChosen()
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.Title = MyResources.Import_title;
                d.Filter = "zip|*.zip";
                if (d.ShowDialog(this) != DialogResult.OK)
                    return;
                string name = Path.GetFileNameWithoutExtension(d.FileName);
                if (CheckName(name, null) != null)
                    name = AskName(this, MyResources.Import_title, name, null);
                if (name == null)
                    return;
                try
                {
                    if (Import(d.FileName, name) == null)
                    {
                        MessageBox.Show(this, MyResources.Import_error_1, MyResources.Import_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, MyResources.Project_import_problem + "\n" + ex.Message, MyResources.Import_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(this, MyResources.Project_import_success, MyResources.Import_title);
                init();
                list.SelectedItem = name;
            }
        }

        /// <summary>The projects of cfgPath.xml.</summary>
        internal static XmlNodeList Projects()
        {
            return Form1.pathFile.DocumentElement.SelectNodes("cfg_file");
        }

        internal static XmlElement Project(string name)
        {
            foreach (XmlElement p in Projects())
                if (string.Equals(p.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
                    return p;
            return null;
        }

        private static void SaveList()
        {
            Form1.pathFile.Save(Path.Combine(Form1.localDir, "cfgPath.xml"));
        }

        /// <summary>
        /// Why a project may not take this name, or null. The title shows "applName - name", so a
        /// name holds letters, digits, spaces, dots and underscores only.
        /// </summary>
        internal static string CheckName(string name, string old)
        {
            name = name.Trim();
            if (name == "")
                return MyResources.Conf_name_empty;
            if (name == old)
                return MyResources.Conf_name_same_old;
            if (char.IsDigit(name[0]))
                return MyResources.Conf_name_num;
            if (!Regex.IsMatch(name, @"^[\p{L}\p{N} _.]+$"))
                return MyResources.Conf_name_xml;
            XmlElement same = Project(name);
            return same != null && !string.Equals(same.GetAttribute("name"), old, StringComparison.OrdinalIgnoreCase) ? MyResources.Conf_name_already_in : null;
        }

        /// <summary>Lists a new project in cfgPath.xml and gives its (new, empty) folder.</summary>
        internal static string AddProject(string name)
        {
            string dir = Path.Combine(Form1.localDir, name);
            for (int i = 1; Directory.Exists(dir); i++)
                dir = Path.Combine(Form1.localDir, name + "_" + i);
            Directory.CreateDirectory(dir);
            XmlElement p = Form1.pathFile.CreateElement("cfg_file");
            p.SetAttribute("name", name);
            p.SetAttribute("path", dir);
            Form1.pathFile.DocumentElement.AppendChild(p);
            SaveList();
            return dir;
        }

        /// <summary>Writes the project folder, without the autosave copy, to one archive.</summary>
        internal static void Export(string dir, string archive)
        {
            using (ZipFile zip = new ZipFile())
            {
                zip.AddSelectedFiles("name != *.tmp", dir, "", true);
                zip.Save(archive);
            }
        }

        /// <summary>Makes a project of an archive; the folder of an archive without cfg.xml is dropped, and null returned.</summary>
        internal static string Import(string archive, string name)
        {
            using (ZipFile zip = ZipFile.Read(archive))
            {
                if (!zip.ContainsEntry("cfg.xml"))
                    return null;
                string dir = AddProject(name);
                zip.ExtractAll(dir, ExtractExistingFileAction.OverwriteSilently);
                return dir;
            }
        }

        /// <summary>Asks for a project name until one passes CheckName; null when cancelled.</summary>
        internal static string AskName(IWin32Window parent, string caption, string name, string old)
        {
            using (Form f = new Form())
            {
                TextBox t = new TextBox();
                Button ok = new Button(), cancel = new Button();
                f.Text = caption;
                f.ClientSize = new Size(300, 75);
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.MaximizeBox = f.MinimizeBox = f.ShowInTaskbar = false;
                f.StartPosition = FormStartPosition.CenterParent;
                t.SetBounds(10, 10, 280, 20);
                t.Text = name;
                ok.SetBounds(130, 40, 75, 25);
                ok.Text = "OK";
                cancel.SetBounds(215, 40, 75, 25);
                cancel.Text = MyResources.OpenForm_exitBtn;
                cancel.DialogResult = DialogResult.Cancel;
                ok.Click += delegate
                {
                    string refused = CheckName(t.Text, old);
                    if (refused == null)
                        f.DialogResult = DialogResult.OK;
                    else
                        MessageBox.Show(f, refused, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                f.Controls.AddRange(new Control[] { t, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                return f.ShowDialog(parent) == DialogResult.OK ? t.Text.Trim() : null;
            }
        }
    }
}
