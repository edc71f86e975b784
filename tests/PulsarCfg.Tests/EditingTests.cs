// The configurator's editing commands, run through Form1 as Program builds it.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using AxShockwaveFlashObjects;
using PulsarCfg;
using UndoMethods;
using Xunit;

/// <summary>
/// Each test runs on the UI thread through Ui.Run and opens a fresh project with Open. It drives
/// Form1's private handlers by reflection, then checks that the tree, the project XML and the calls
/// listed in the stage's Calls still agree.
/// </summary>
public class EditingTests {
    /// <summary>
    /// The lookup takes public and non-public instance methods by name. A handler's own exception
    /// comes back wrapped in a TargetInvocationException. A misspelt name fails with a
    /// NullReferenceException on the null method.
    /// </summary>
    static void Invoke(Form1 f, string method, params object[] args) {
        typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(f, args);
    }

    /// <summary>A shown window with a new project, after the stage's handshake.</summary>
    static Form1 Open(out AxShockwaveFlash flash) {
        // The static folders are set before the form is built and before the project is made, so
        // each test works in its own empty folders rather than those another test left behind.
        Form1.localDir = Ui.NewFolder();
        Program.SetPreferredCulture();
        // The undo manager is one shared instance; clearing it keeps a history left by an earlier
        // test from being undone or redone here.
        UndoRedoManager.Instance().Clear();
        Form1 form = new Form1();
        // The search with true looks through nested controls too, and Single fails the test unless
        // exactly one stage control is found.
        flash = form.Controls.Find("Flash", true).OfType<AxShockwaveFlash>().Single();
        form.Text = Form1.applName + " - Home";
        Form1.currentDir = Ui.NewFolder();
        Form1.fileCfgLoaded = Path.Combine(Form1.currentDir, "cfg.xml");
        // newCfg makes the empty project for fileCfgLoaded, and populateTree then builds the tree
        // from it, so the function and page nodes exist before the window is shown.
        form.flashCfgFile.newCfg();
        form.populateTree();
        flash.Visible = true;
        form.Show();
        // The form sets enable_TreeViewSelection_Event once the stage has answered its handshake;
        // the assert fails if PumpUntil stops waiting before that.
        Assert.True(Ui.PumpUntil(() => Ui.Field<bool>(form, "enable_TreeViewSelection_Event")));
        return form;
    }

    /// <summary>
    /// The toolbar handler is called with the named button field, just as a click would call it, so
    /// no mouse or focus is needed.
    /// </summary>
    static void Press(Form1 f, string button) {
        Invoke(f, "toolBar1_ButtonClick", Ui.Field<ToolBar>(f, "toolBar1"), new ToolBarButtonClickEventArgs(Ui.Field<ToolBarButton>(f, button)));
    }

    /// <summary>
    /// The keys go to Form1_KeyDown as one value, so Keys.Control | Keys.Z arrives as a single
    /// Ctrl+Z press.
    /// </summary>
    static void Key(Form1 f, Keys keys) {
        Invoke(f, "Form1_KeyDown", f, new KeyEventArgs(keys));
    }

    /// <summary>Runs act, answering every dialog it opens with the button of the given result; returns how many opened.</summary>
    static int Answer(DialogResult result, Action act) {
        // Counts every modal form found on each tick, so a dialog still open on a later tick would
        // be counted again; if act opens nothing before returning, the result is 0.
        int shown = 0;
        var timer = new Timer { Interval = 100 };
        // A WinForms timer ticks on this thread, and it still ticks while act is blocked in a
        // dialog's modal loop, because that loop pumps messages.
        timer.Tick += delegate {
            foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToArray()) {
                shown++;
                // A button matches either by its DialogResult or by its text, for example "OK" for
                // DialogResult.OK; a dialog with no matching button is closed instead.
                var b = d.Controls.OfType<Button>().FirstOrDefault(x => x.DialogResult == result || x.Text == result.ToString());
                if (b != null) b.PerformClick(); else d.Close();
            }
        };
        timer.Start();
        // The timer stops even when act throws, so it cannot go on clicking dialogs of the next
        // test.
        try { act(); } finally { timer.Stop(); }
        return shown;
    }

    /// <summary>Picks an entry of the interface add menu, or with sys of the device add menu (as its item click raises).</summary>
    static void Add(Form1 f, string typeName, bool sys = false) {
        // With sys the device menu sysLevel0Add is used; otherwise the interface menu addMenu2.
        var strip = Ui.Field<ToolStrip>(f, sys ? "sysLevel0Add" : "addMenu2");
        // An item name is either the bare type name or an assembly-qualified name that starts with
        // it and a comma; Single fails unless exactly one item fits.
        var item = strip.Items.Cast<ToolStripItem>().Single(i => i.Name.StartsWith(typeName + ",") || i.Name == typeName);
        // Device items are raised through sysMenuAdd's OnDropDownItemClicked, and interface items
        // through the strip's own OnItemClicked. Calling these protected raisers runs the form's
        // click handlers as a real click would.
        object owner = sys ? Ui.Field<object>(f, "sysMenuAdd") : strip;
        owner.GetType().GetMethod(sys ? "OnDropDownItemClicked" : "OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(owner, new object[] { new ToolStripItemClickedEventArgs(item) });
    }

    static void Close(Form1 f) {
        Answer(DialogResult.No, f.Close);   // closing asks whether to save
    }

    static TreeNode Page(Form1 f, int function, int page) {
        // The path goes from the root node to the function index, then to the page index; an index
        // that is out of range throws.
        return f.treeView1.Nodes[0].Nodes[function].Nodes[page];
    }

    /// <summary>Sets a property as its grid editor writes it back: through its converter.</summary>
    static void SetInGrid(object o, string property, string text) {
        // The indexer gives null for an unknown property name, and the next line then throws.
        PropertyDescriptor p = TypeDescriptor.GetProperties(o)[property];
        // The value is parsed by the property's own converter with no culture. Converters that
        // read the context get the instance and descriptor from GridContext.
        p.SetValue(o, p.Converter.ConvertFrom(new GridContext { Instance = o, PropertyDescriptor = p }, null, text));
    }

    /// <summary>
    /// The smallest context a converter may need: no container, no services, and
    /// OnComponentChanging always allows the change.
    /// </summary>
    class GridContext : ITypeDescriptorContext {
        public object Instance { get; set; }
        public PropertyDescriptor PropertyDescriptor { get; set; }
        public IContainer Container { get { return null; } }
        public void OnComponentChanged() { }
        public bool OnComponentChanging() { return true; }
        public object GetService(Type t) { return null; }
    }

    [Fact]
    public void AddDeleteAndUndoOfAWidgetKeepTreeXmlAndStageInStep() {
        Ui.Run(() => {
            AxShockwaveFlash flash;
            Form1 form = Open(out flash);
            TreeNode page = form.treeView1.Nodes[0].Nodes[0].Nodes[0];
            XmlNode pageXml = ((UIComponents.Pagina_class)page.Tag).my_node;
            form.treeView1.SelectedNode = page;
            Add(form, "UIComponents.UILampada");
            // Calls are matched by their start only, so the counts ignore each call's arguments.
            Func<string, int> count = call => flash.Calls.Count(c => c.StartsWith(call));
            Assert.Equal(1, page.Nodes.Count);
            Assert.Equal(1, pageXml.ChildNodes.Count);
            Assert.Equal(1, count("TO_UI_addObjToPageInFunction"));

            form.treeView1.SelectedNode = page.Nodes[0];
            Press(form, "delObjBtn");   // a single widget goes without asking
            Assert.Equal(0, page.Nodes.Count);
            Assert.Equal(0, pageXml.ChildNodes.Count);
            Assert.Equal(1, count("TO_UI_delSelectedObj"));

            Press(form, "undoBtn");   // the delete
            Assert.Equal(1, page.Nodes.Count);
            // The restored widget must point at the very node now in the page XML, not at a
            // detached copy of it.
            Assert.Same(pageXml.FirstChild, ((UIComponents.UIflashObj)page.Nodes[0].Tag).my_node);
            // The undo sends the add to the stage again, so the count rises from 1 to 2.
            Assert.Equal(2, count("TO_UI_addObjToPageInFunction"));
            Key(form, Keys.Control | Keys.Z);   // the add
            Assert.Equal(0, page.Nodes.Count);
            Assert.Equal(0, pageXml.ChildNodes.Count);
            Assert.Equal(2, count("TO_UI_delSelectedObj"));
            // Ctrl+Y redoes the add that Ctrl+Z just undid.
            Key(form, Keys.Control | Keys.Y);
            Assert.Equal(1, page.Nodes.Count);
            Assert.Equal(1, pageXml.ChildNodes.Count);
            form.flashCfgFile.Save();
            var saved = new XmlDocument();
            saved.Load(Form1.fileCfgLoaded);
            // The saved file must hold exactly one element with the widget's tag, so the undo and
            // redo left no duplicate.
            Assert.Equal(1, saved.GetElementsByTagName(pageXml.FirstChild.Name).Count);
            Close(form);
        });
    }

    [Fact]
    public void CopyAndPasteOfAPageAddsItWithItsWidgets() {
        Ui.Run(() => {
            AxShockwaveFlash flash;
            Form1 form = Open(out flash);
            form.treeView1.SelectedNode = Page(form, 0, 0);
            Add(form, "UIComponents.UILampada");
            Add(form, "UIComponents.UIBlinds");
            form.treeView1.SelectedNode = Page(form, 0, 0);
            Key(form, Keys.Control | Keys.C);
            form.treeView1.SelectedNode = form.treeView1.Nodes[0].Nodes[1];
            Press(form, "pasteBtn");
            TreeNode copy = Page(form, 1, 1);
            var pageCopy = (UIComponents.Pagina_class)copy.Tag;
            Assert.Equal(2, copy.Nodes.Count);
            // The widgets keep their order, and their XML element names are Lamp and Blinds.
            Assert.Equal(new[] { "Lamp", "Blinds" }, pageCopy.my_node.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
            // The pasted page's XML must sit under the target function's XML, not under that of
            // the source function.
            Assert.Same(pageCopy.my_node.ParentNode, ((UIComponents.Function_class)copy.Parent.Tag).my_node);
            Assert.StartsWith("TO_UI_addPageToFunction(<", flash.Calls.Last());
            Close(form);
        });
    }

    [Fact]
    public void ADevicePastItsInstanceLimitIsRefused() {
        Ui.Run(() => {
            AxShockwaveFlash flash;
            Form1 form = Open(out flash);
            Func<int> etsCount = () => form.flashCfgFile.SysConfiguration.ChildNodes.Cast<XmlNode>().Count(n => n.Name == "ETS");
            int before = etsCount();
            Assert.Equal(0, Answer(DialogResult.OK, () => Add(form, "sysComponents.SysEtsComp", true)));
            Assert.Equal(before + 1, etsCount());
            Assert.Equal(1, Answer(DialogResult.OK, () => Add(form, "sysComponents.SysEtsComp", true)));
            Assert.Equal(before + 1, etsCount());
            Close(form);
        });
    }

    [Fact]
    public void DeletingTheCopyOfADeviceLeavesTheFirstAndANodeSelected() {
        Ui.Run(() => {
            AxShockwaveFlash flash;
            Form1 form = Open(out flash);
            Ui.Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Answer(DialogResult.OK, () => Add(form, "sysComponents.SysDatabase", true));   // the licence warning
            var first = (sysComponents.SysGenericObj)form.treeViewSystem.SelectedNode.Tag;
            Answer(DialogResult.OK, () => Invoke(form, "duplicate_Click", null, EventArgs.Empty));
            // The duplicate is named after the first with "_Copy" appended, and it becomes the
            // selected node.
            Assert.Equal(first.name + "_Copy", ((sysComponents.SysGenericObj)form.treeViewSystem.SelectedNode.Tag).name);

            // The Delete key opens exactly one dialog, which is answered OK.
            Assert.Equal(1, Answer(DialogResult.OK, () => Key(form, Keys.Delete)));

            // The count goes by element name, which the copy shares with the first device.
            Assert.Equal(1, form.flashCfgFile.SysConfiguration.ChildNodes.Cast<XmlNode>().Count(n => n.Name == first.my_node.Name));
            Assert.Same(first.tr_node.Parent, form.treeViewSystem.SelectedNode);
            Assert.Same(form.treeViewSystem.SelectedNode.Tag, Ui.Field<PropertyGrid>(form, "propertyGrid1").SelectedObject);
            Close(form);
        });
    }

    [Fact]
    public void SearchByGroupFindsTheWidgetAndTheDeviceAndSelectsTheChosenOne() {
        Ui.Run(() => {
            AxShockwaveFlash flash;
            Form1 form = Open(out flash);
            form.treeView1.SelectedNode = Page(form, 0, 0);
            Add(form, "UIComponents.UILampada");
            Add(form, "UIComponents.UIBlinds");
            var lamp = (UIComponents.UIflashObj)Page(form, 0, 0).Nodes[0].Tag;
            SetInGrid(lamp, "on_off_group", "1/1/1");
            Add(form, "sysComponents.SysScenery", true);
            // Adding a device selects its new node, so this Tag is the scene just added.
            object scene = form.treeViewSystem.SelectedNode.Tag;
            SetInGrid(scene, "recall_group", "1/1/1");

            var search = new SearchForm(form);
            search.group.Text = "1/1/1";
            search.search();
            Assert.Equal(new[] { form.treeViewSystem.SelectedNode.Text, lamp.tr_node.Text }, search.hits.Items.Cast<object>().Select(h => h.ToString()));
            search.hits.SelectedIndex = 1;
            search.choose();
            Assert.Same(lamp.tr_node, form.treeView1.SelectedNode);
            Assert.Same(lamp, Ui.Field<PropertyGrid>(form, "propertyGrid1").SelectedObject);
            search.group.Text = "1/1/2";
            search.search();
            Assert.Empty(search.hits.Items);
            Close(form);
        });
    }

    [Fact]
    public void AlignmentSendsItsCodeForTheSelectedObjects() {
        Ui.Run(() => {
            AxShockwaveFlash flash;
            Form1 form = Open(out flash);
            form.treeView1.SelectedNode = Page(form, 0, 0);
            Add(form, "UIComponents.UILampada");
            Add(form, "UIComponents.UIBlinds");
            form.treeView1.SelectedNode = Page(form, 0, 0);
            Invoke(form, "alignLeftToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.DoesNotContain(flash.Calls, c => c.StartsWith("TO_UI_alignSelectedObj"));   // a page is no object
            form.treeView1.SelectedNode = Page(form, 0, 0).Nodes[1];
            // The second widget is selected in the tree, and the stage then reports the first
            // widget through FROM_UI_selectObjBisExt, so two objects are selected.
            flash.CallFromMovie("FROM_UI_selectObjBisExt", "0", "0", Page(form, 0, 0).Nodes[0].Name);
            Invoke(form, "alignLeftToolStripMenuItem_Click", null, EventArgs.Empty);
            Invoke(form, "spaceVerticalToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "TO_UI_alignSelectedObj(2)", "TO_UI_alignSelectedObj(8)" }, flash.Calls.Where(c => c.StartsWith("TO_UI_align")));
            Close(form);
        });
    }
}
