// The project commands (new, open, save, autosave, close, archive), through Form1 as Program builds it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using PulsarCfg;
using Xunit;

/// <summary>
/// Drives new, save, autosave, close, open and archive through the toolbar handlers, answering the
/// wizard, the open dialog and the message boxes from a timer.
/// </summary>
public class ProjectCommandsTests {
    /// <summary>
    /// Expected messages come from the application's own resources, in the culture that
    /// SetPreferredCulture selects.
    /// </summary>
    static readonly ResourceManager Strings = new ResourceManager("PulsarCfg.Properties.MyResources", typeof(Form1).Assembly);

    static Form1 NewForm() {
        Form1.localDir = Ui.NewFolder();
        // Clears the current project left in the statics by an earlier test, so the form starts
        // with none loaded.
        Form1.currentDir = Form1.fileCfgLoaded = null;
        Program.SetPreferredCulture();
        Form1 form = new Form1();
        form.Show();
        return form;
    }

    /// <summary>Runs act; while its modal dialogs run, inside does its part once, and every message box gets answer.</summary>
    static void Answering(Action act, Action<Form> inside = null, DialogResult answer = DialogResult.Yes) {
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate {
            // Forms that are not yet visible are skipped, so a dialog is only handled once it is
            // shown.
            foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToArray()) {
                if (d is ProjectWizard || d is Open) {
                    // inside is cleared before it runs, so a tick that fires while it is still
                    // running, or after it, will not run it a second time.
                    if (inside != null) { var a = inside; inside = null; a(d); }
                    continue;
                }
                var b = d.Controls.OfType<Button>().FirstOrDefault(x => x.DialogResult == answer || x.Text == answer.ToString());
                // A box with no matching button is closed by setting its DialogResult.
                if (b != null) b.PerformClick(); else d.DialogResult = answer;
            }
        };
        timer.Start();
        try { act(); } finally { timer.Stop(); }
    }

    static void Press(Form1 f, string button, Action<Form> inside = null, DialogResult answer = DialogResult.Yes) {
        Answering(() => typeof(Form1).GetMethod("toolBar1_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(f, new object[] { f, new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(f, button)) }), inside, answer);
    }

    /// <summary>Exits without saving.</summary>
    static void Close(Form1 f) {
        // No answers the question about saving, so nothing is written on close.
        Answering(f.Close, null, DialogResult.No);
    }

    /// <summary>Fills the wizard page by page; each page is first refused with its empty required field.</summary>
    static void Wizard(ProjectWizard w) {
        // Each required field is first left empty, and Check must return that field's resource
        // message; only then is the field filled.
        Action<string, Action> refuse = (key, fill) => { Assert.Equal(Strings.GetString(key), w.Check()); fill(); };
        // Moving on is allowed only when Check returns null; the page is then advanced by calling
        // ShowPage with the current page plus one.
        Action next = () => { Assert.Null(w.Check()); w.GetType().GetMethod("ShowPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w, new object[] { Ui.Field<int>(w, "page") + 1 }); };
        refuse("Conf_name_empty", () => w.name.Text = "Villa");
        next();
        refuse("ServerTypeEmpty", () => w.serverType.SelectedIndex = 1);
        refuse("SerialEmpty", () => w.serial.Text = "SN42");
        next();
        w.remoteLink.Checked = true;
        refuse("Ext_ip_addr_empty", () => w.extAddr.Text = "villa.example.org");
        // Port 70000 lies above the largest TCP port, 65535, so it must be refused as invalid
        // before 8443 is accepted.
        w.extPort.Text = "70000";
        refuse("ExtPort_invalid", () => w.extPort.Text = "8443");
        next();
        // Longitude is never filled, and 569 expects it saved as "0".
        refuse("LocationEmpty", () => { w.location.Text = "Rome"; w.latitude.Text = "41.9"; });
        next();
        // Each line of the users box becomes one user in the saved privileges.
        w.users.Text = "anna\r\nbruno";
        w.Finish();
    }

    [Fact]
    public void WizardRefusesEmptyRequiredFieldsAndItsAnswersMakeTheProject() {
        Ui.Run(() => {
            Form1 form = NewForm();
            Press(form, "newBtn", d => Wizard((ProjectWizard)d));
            Assert.Equal(Form1.applName + " - Villa", form.Text);
            Assert.Equal(Path.Combine(Form1.localDir, "Villa"), Form1.currentDir);
            XmlDocument cfg = new XmlDocument();
            cfg.Load(Path.Combine(Form1.currentDir, "cfg.xml"));
            var sys = (XmlElement)cfg.SelectSingleNode("/Configuration/SysConfiguration");
            Assert.Equal(new[] { "Villa", "1", "SN42", "villa.example.org", "8443", "1", "Rome", "41.9", "0" },
                new[] { "name", "server_type", "serial", "ext_addr", "ext_port", "remote_link", "location", "latitude", "longitude" }.Select(sys.GetAttribute));
            Assert.Equal(new[] { "anna", "bruno" }, sys.SelectNodes("Privileges/User/@name").Cast<XmlNode>().Select(n => n.Value));
            // The root node's text starts with a space before the project name.
            Assert.Equal(" Villa", form.treeView1.Nodes[0].Text);
            Assert.Equal(cfgXml.NewFunctions, form.treeView1.Nodes[0].Nodes.Count);
            Assert.Equal("Villa", Form1.pathFile.SelectSingleNode("/cfg_files/cfg_file/@name").Value);
            Assert.True(Ui.Field<ToolBarButton>(form, "closeBtn").Enabled);
            Close(form);
        });
    }

    [Fact]
    public void AutosaveCopyFollowsAChangeAndIsDroppedBySave() {
        Ui.Run(() => {
            Form1 form = NewForm();
            Press(form, "newBtn", d => Wizard((ProjectWizard)d));
            Press(form, "saveBtn");
            string tmp = Form1.fileCfgLoaded + ".tmp";
            Action<string> change = label => {
                ((XmlElement)form.flashCfgFile.UIConfiguration.FirstChild).SetAttribute("label", label);
                Assert.True(Ui.Field<Timer>(form, "autoSave").Enabled);
                // The tick handler is called directly instead of waiting for the timer's interval.
                typeof(Form1).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            };
            change("Lights");
            Assert.Contains("Lights", File.ReadAllText(tmp));
            Press(form, "saveBtn");
            Assert.False(File.Exists(tmp));
            Assert.Contains("Lights", File.ReadAllText(Form1.fileCfgLoaded));
            Assert.False(Ui.Field<Timer>(form, "autoSave").Enabled);

            Close(form);
        });
    }

    [Fact]
    public void ExportedArchiveImportsAsASecondProjectWithTheSameCfg() {
        Ui.Run(() => {
            Form1 form = NewForm();
            Press(form, "newBtn", d => Wizard((ProjectWizard)d));
            string zip = Path.Combine(Form1.localDir, "villa.zip");
            File.WriteAllText(Form1.fileCfgLoaded + ".tmp", "autosave");
            Open.Export(Form1.currentDir, zip);
            string copy = Open.Import(zip, "Villa copy");
            Assert.Equal(File.ReadAllText(Form1.fileCfgLoaded), File.ReadAllText(Path.Combine(copy, "cfg.xml")));
            Assert.False(File.Exists(Path.Combine(copy, "cfg.xml.tmp")));
            Assert.Equal(new[] { "Villa", "Villa copy" }, Open.Projects().Cast<XmlElement>().Select(p => p.GetAttribute("name")));
            // The name check ignores case, so "villa copy" clashes with the stored "Villa copy".
            Assert.Equal(Strings.GetString("Conf_name_already_in"), Open.CheckName("villa copy", null));
            Close(form);
        });
    }

    [Fact]
    public void OpenOfASavedProjectFillsTheTreesWithItsPagesWidgetsAndDevices() {
        Ui.Run(() => {
            Ui.PostsHere(); // openBackWork reports its completion through WinForms' post
            Form1 form = NewForm();
            Press(form, "newBtn", d => Wizard((ProjectWizard)d));
            TreeNode page = form.treeView1.Nodes[0].Nodes[0].Nodes[0];
            form.treeView1.SelectedNode = page;
            var add = Ui.Field<ToolStrip>(form, "addMenu2");
            var lamp = add.Items.Cast<ToolStripItem>().Single(i => i.Name.StartsWith("UIComponents.UILampada,") || i.Name == "UIComponents.UILampada");
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(add, new object[] { new ToolStripItemClickedEventArgs(lamp) });
            Press(form, "saveBtn");
            // Selecting the system root leaves a device-tree object in the grid when the project
            // closes, which the grid check below relies on.
            form.treeViewSystem.SelectedNode = form.treeViewSystem.Nodes[0];
            int functions = form.treeView1.Nodes[0].Nodes.Count, systemNodes = form.treeViewSystem.Nodes[0].Nodes.Count;
            string saved = Form1.fileCfgLoaded;
            Press(form, "closeBtn", null, DialogResult.No);
            Assert.Empty(form.treeView1.Nodes);
            // neither tab's tree hands the grid an object of the closed project, whose edit would turn Save on
            var grid = Ui.Field<PropertyGrid>(form, "propertyGrid1");
            foreach (int tab in new[] { 1, 0 }) {
                Ui.Field<TabControl>(form, "tabControl1").SelectedIndex = tab;
                Assert.Null(grid.SelectedObject);
            }
            // a session that ended with unsaved changes left its autosave copy; opening offers it (Yes)
            var unsaved = new XmlDocument();
            unsaved.Load(saved);
            ((XmlElement)unsaved.SelectSingleNode("/Configuration/UIConfiguration/*")).SetAttribute("label", "Lights");
            // The copy is written next to cfg.xml with the .tmp suffix, where autosave keeps it.
            unsaved.Save(saved + ".tmp");

            // OpenSelected is queued with BeginInvoke, so it runs from the Open dialog's own
            // message loop instead of inside this timer tick.
            Press(form, "openBtn", d => { var o = (Open)d; o.list.SelectedIndex = 0; o.BeginInvoke((MethodInvoker)o.OpenSelected); });
            // The open finishes on a later post, so the test waits up to 10 s for the tree and the
            // Close button.
            Assert.True(Ui.PumpUntil(() => form.treeView1.Nodes.Count > 0 && Ui.Field<ToolBarButton>(form, "closeBtn").Enabled, 10000));
            Assert.Equal(functions, form.treeView1.Nodes[0].Nodes.Count);
            Assert.Contains("Lights", form.treeView1.Nodes[0].Nodes[0].Text);
            // Taking the autosave copy also deletes it.
            Assert.False(File.Exists(saved + ".tmp"));
            TreeNode reopened = form.treeView1.Nodes[0].Nodes[0].Nodes[0];
            Assert.Single(reopened.Nodes);
            Assert.Contains("Lamp", reopened.Nodes[0].Name);
            Assert.Equal(systemNodes, form.treeViewSystem.Nodes[0].Nodes.Count);
            Close(form);
        });
    }
}
