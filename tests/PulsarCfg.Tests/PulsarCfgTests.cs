/*
 * Checks the main window's layout and add menus, how cfgXml writes, reloads and reports changes to
 * a project, how indexes are allotted, how chosen files become resources, and that tree selection
 * reaches the stage only after its handshake. NewForm and NewProject set Form1's static folders
 * before any form or project is built. With no owner, a cfgXml is made on its own, so the file
 * tests need no window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using AxShockwaveFlashObjects;
using commComponents.CustomAttributes;
using PulsarCfg;
using Xunit;

public class PulsarCfgTests {
    /// <summary>Form1 as Program.Main makes it, with its per-user folder in a fresh temp folder.</summary>
    static Form1 NewForm() {
        Form1.localDir = Ui.NewFolder();
        Program.SetPreferredCulture();
        return new Form1();
    }

    /// <summary>A new project in a fresh folder, as the wizard's completion sets it up.</summary>
    static cfgXml NewProject(Form1 owner) {
        Form1.currentDir = Ui.NewFolder();
        Form1.fileCfgLoaded = Path.Combine(Form1.currentDir, "cfg.xml");
        // Without an owner a standalone cfgXml is made; otherwise the form's own one is used, so
        // the form sees the new project.
        cfgXml cfg = owner == null ? new cfgXml(null) : owner.flashCfgFile;
        cfg.newCfg();
        return cfg;
    }

    /// <summary>Exported direct subclasses of the base type that the add menu offers.</summary>
    static string[] Offered(Type baseType) {
        // Only direct subclasses are kept, since BaseType must equal the base type. Every such
        // exported type must carry UIComponentPriority, or the [0] index throws. The names are
        // sorted, so the menu can be compared without regard to order.
        return baseType.Assembly.GetExportedTypes()
            .Where(t => t.BaseType == baseType && ((UIComponentPriority)t.GetCustomAttributes(typeof(UIComponentPriority), false)[0]).showInMenu)
            .Select(t => t.AssemblyQualifiedName).OrderBy(n => n).ToArray();
    }

    [Fact]
    public void MainWindowShowsTreesToolbarStatusPanelsAndEveryComponentInTheAddMenus() {
        Ui.Run(() => {
            Form1 form = NewForm();
            form.Show();
            Application.DoEvents();
            var tabs = Ui.Field<TabControl>(form, "tabControl1");
            Assert.Same(form.treeView1, tabs.TabPages[0].Controls[0]);
            Assert.Same(form.treeViewSystem, tabs.TabPages[1].Controls[0]);
            Assert.True(form.treeView1.Visible);

            var enabled = Ui.Field<ToolBar>(form, "toolBar1").Buttons.Cast<ToolBarButton>()
                .Where(b => b.Enabled && b.Style != ToolBarButtonStyle.Separator).Select(b => b.Name);
            Assert.Equal(new[] { "newBtn", "openBtn" }, enabled);
            Assert.Equal(4, Ui.Field<StatusBar>(form, "m_statusBar").Panels.Count);

            var icons = Ui.Field<ImageList>(form, "treeViewIcons");
            foreach (var menu in new[] { Tuple.Create("addMenu2", typeof(UIComponents.UIflashObj)), Tuple.Create("sysLevel0Add", typeof(sysComponents.SysGenericObj)) }) {
                // The item named pagina is left out of the comparison.
                var items = Ui.Field<ContextMenuStrip>(form, menu.Item1).Items.OfType<ToolStripMenuItem>().Where(i => i.Name != "pagina").ToArray();
                Assert.NotEmpty(items);
                Assert.Equal(Offered(menu.Item2), items.Select(i => i.Name).OrderBy(n => n).ToArray());
                Assert.All(items, i => Assert.NotNull(i.Image));
                // Type.GetType resolves the item's assembly-qualified name, and the icon list must
                // have a key for that type's full name.
                Assert.All(items, i => Assert.True(icons.Images.ContainsKey(Type.GetType(i.Name).FullName)));
            }
            // no user32 here: the raise message is one no window receives
            Assert.True(Program.NativeMethods.WM_SHOWME == -1 || Program.NativeMethods.WM_SHOWME >= 0xC000);
            form.Close();
        });
    }

    [Fact]
    public void NewProjectIsWrittenAndLoadsBackTheSameAndChangesAreReported() {
        cfgXml made = NewProject(null);
        Assert.Equal(cfgXml.NewFunctions, made.UIConfiguration.ChildNodes.Count);
        Assert.All(made.UIConfiguration.ChildNodes.Cast<XmlElement>(), f => Assert.Equal(cfgXml.PageTag, f.FirstChild.Name));

        cfgXml loaded = new cfgXml(null);
        int changes = 0;
        loaded.nodeAction = () => changes++;
        loaded.Load(Form1.fileCfgLoaded);
        Assert.Equal(made.UIConfiguration.OwnerDocument.OuterXml, loaded.UIConfiguration.OwnerDocument.OuterXml);
        Assert.Equal(0, changes);
        ((XmlElement)loaded.UIConfiguration.FirstChild).SetAttribute("label", "Lights");
        Assert.Equal(1, changes);

        // autosave leaves cfg.xml as saved; save writes it and drops the autosave copy
        loaded.SaveXmlChange_tmp();
        Assert.DoesNotContain("Lights", File.ReadAllText(Form1.fileCfgLoaded));
        Assert.Contains("Lights", File.ReadAllText(Form1.fileCfgLoaded + ".tmp"));
        loaded.Save();
        Assert.Contains("Lights", File.ReadAllText(Form1.fileCfgLoaded));
        Assert.False(File.Exists(Form1.fileCfgLoaded + ".tmp"));
    }

    [Fact]
    public void IndexAllocatorsTakeTheSmallestFreeIndex() {
        cfgXml cfg = NewProject(null);
        XmlElement f0 = (XmlElement)cfg.UIConfiguration.ChildNodes[0], f1 = (XmlElement)cfg.UIConfiguration.ChildNodes[1];
        Func<XmlElement, string, int, XmlElement> add = (parent, name, index) => {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            e.SetAttribute("index", index.ToString());
            parent.AppendChild(e);
            return e;
        };
        // objects: counted per element name over the whole project, a freed index is taken again
        add((XmlElement)f0.FirstChild, "lamp", 0);
        XmlElement second = add((XmlElement)f1.FirstChild, "lamp", 1);
        add((XmlElement)f1.FirstChild, "blind", 0);
        // Lamps hold 0 and 1, so the next is 2; the blind's 0 does not count for lamps.
        Assert.Equal(2, cfg.getNextAvailableIndexForObject("lamp"));
        second.ParentNode.RemoveChild(second);
        // Removing the lamp at 1 frees that index, so 1 is given before 2.
        Assert.Equal(1, cfg.getNextAvailableIndexForObject("lamp"));
        Assert.Equal(0, cfg.getNextAvailableIndexForObject("camera"));
        // pages: counted within their function only
        add(f0, cfgXml.PageTag, 2);
        // Function 0 has 2 taken, yet the answer is 1, since the smallest free index is chosen.
        Assert.Equal(1, cfg.getNextAvailableIndexForPage(f0));
        Assert.Equal(1, cfg.getNextAvailableIndexForPage(f1));
    }

    [Fact]
    public void ChosenFilesBecomeProjectResourcesWithAStableIndex() {
        cfgXml cfg = NewProject(null);
        string outside = Ui.NewFolder();
        File.WriteAllText(Path.Combine(outside, "a.png"), "a");
        File.WriteAllText(Path.Combine(outside, "b.png"), "b");
        int a = -1, b = -1, again = -1;
        Assert.True(cfg.validateNewFile(Path.Combine(outside, "a.png"), ref a));
        Assert.True(cfg.validateNewFile(Path.Combine(outside, "b.png"), ref b));
        Assert.Equal(new[] { 0, 1 }, new[] { a, b });
        Assert.True(File.Exists(Path.Combine(Form1.currentDir, "a.png")));
        // the copy already in the project is the same resource
        Assert.True(cfg.validateNewFile(Path.Combine(Form1.currentDir, "a.png"), ref again));
        Assert.Equal(0, again);
        Assert.False(cfg.validateNewFile(Path.Combine(outside, "missing.png"), ref again));
    }

    [Fact]
    public void TreeSelectionDrivesTheStageOnlyAfterItsHandshake() {
        Ui.Run(() => {
            Form1 form = NewForm();
            var flash = form.Controls.Find("Flash", true).OfType<AxShockwaveFlash>().Single();
            form.Text = Form1.applName + " - Home";
            NewProject(form);
            form.populateTree();
            TreeNode page = form.treeView1.Nodes[0].Nodes[0].Nodes[0];
            form.treeView1.SelectedNode = page;
            Assert.DoesNotContain(flash.Calls, c => c.StartsWith("TO_UI_"));

            flash.Visible = true; // as a new or opened project shows the stage
            form.Show();
            Assert.True(Ui.PumpUntil(() => Ui.Field<bool>(form, "enable_TreeViewSelection_Event")));
            // isReady and setXmlFile are the stage's handshake calls; the second one returns the
            // path of the loaded project file.
            Assert.Equal(true, flash.CallFromMovie("isReady"));
            Assert.Equal(Form1.fileCfgLoaded, flash.CallFromMovie("setXmlFile"));
            form.treeView1.SelectedNode = page;
            Assert.Contains("TO_UI_setPageOfFunctionByIndex(0, 0)", flash.Calls);
            form.Close();
        });
    }
}
