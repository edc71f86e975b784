/*
 * The state and services of the main window that its other parts read: the per-user and project
 * folders, the switch that the stage's ready call turns on for tree selection, the property-grid
 * helpers, the command and status search handed to every component, the undo counterparts of
 * restoreUIObj, and the handlers that the designer wires. Toolbar commands go through
 * toolBar1_ButtonClick; the toolbar's drop-down menus open at the click point in
 * toolBar1_MouseClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using UIComponents;
using sysComponents;
using UndoMethods;

namespace PulsarCfg
{
    public delegate void executeUIAction();

    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>Per-user data folder, holding cfgPath.xml.</summary>
        public static string localDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PulsarCfg");
        /// <summary>Title prefix: the title reads "applName - project", so it holds no '-'.</summary>
        public static string applName = "Pulsar Configurator";
        /// <summary>Folder of the open project, and its cfg.xml.</summary>
        public static string currentDir;
        public static string fileCfgLoaded;

        private XmlNode currSelNode;
        /// <summary>Element of the UI configuration that the root node stands for.</summary>
        private string currentCfg = cfgXml.FunctionTag;
        /// <summary>False until the stage reports it is ready; tree selection drives the stage only then.</summary>
        private bool enable_TreeViewSelection_Event;

        /// <summary>The innermost control under root that has the focus, or null.</summary>
        private Control FindFocusedControl(Control root)
        {
            foreach (Control c in root.Controls)
                if (c.ContainsFocus)
                    return c.Focused ? c : FindFocusedControl(c);
            return root.Focused ? root : null;
        }

        private bool refreshingGrid;

        /// <summary>
        /// Mono's PropertyGrid.Refresh selects the objects again, whose change handler refreshes
        /// the grid: the nested call is skipped.
        /// </summary>
        public void PropertyGridRefresh()
        {
            if (propertyGrid1.InvokeRequired)
                propertyGrid1.Invoke(new executeUIAction(PropertyGridRefresh));
            else if (!refreshingGrid)
            {
                refreshingGrid = true;
                try
                {
                    propertyGrid1.Refresh();
                }
                finally
                {
                    refreshingGrid = false;
                }
            }
        }

        /// <summary>Moves the selected object and the multi-selection; each position change tells the stage.</summary>
        private void moveSelectedObjs(bool horizontal, int delta)
        {
            List<UIflashObj> objs = new List<UIflashObj>(selected_objs);
            if (selected_obj != null && !objs.Contains(selected_obj))
                objs.Add(selected_obj);
            using (new UndoTransaction("Move objects"))
                foreach (UIflashObj o in objs)
                {
                    Point p = o.Posizione;
                    o.Posizione = horizontal ? new Point(p.X + delta, p.Y) : new Point(p.X, p.Y + delta);
                }
            PropertyGridRefresh();
        }

        /// <summary>Undoes the add of a widget: removes it from the page, the tree and the stage.</summary>
        private void reverseAddUIObj(UIflashObjBackup backup)
        {
            foreach (TreeNode tn in backup.page_node.Nodes)
            {
                UIflashObj obj = tn.Tag as UIflashObj;
                if (obj == null || obj.my_node != backup.object_xml)
                    continue;
                treeView1.SelectedNode = tn;
                backup.object_position = tn.Index;
                UndoRedoManager.Instance().Push(new UndoRedoOperation<UIflashObjBackup>(restoreUIObj), backup, "Remove " + obj._name);
                backup.object_xml.ParentNode.RemoveChild(backup.object_xml);
                proxy.Call("TO_UI_delSelectedObj", new object[] { });
                tn.Remove();
                treeView1.SelectedNode = backup.page_node;
                return;
            }
        }

        /// <summary>Undoes the add of a system device: takes it out of the configuration and the tree.</summary>
        private void reverseAddSysObj(SysGenObjBackup backup)
        {
            SysGenericObj obj = (SysGenericObj)backup.object_node.Tag;
            UndoRedoManager.Instance().Push(new UndoRedoOperation<SysGenObjBackup>(restoreSysObj), backup, "Remove " + obj._name);
            if (obj is SysEtsComp)
                commonDefs.ets_node = null;
            backup.object_xml.ParentNode.RemoveChild(backup.object_xml);
            TreeNode tn = backup.object_node.Parent;
            backup.object_node.Remove();
            if (tn.Level > 1 && tn.Nodes.Count == 1)
            {
                // a subgroup left with one device is dissolved, as cancObj does
                TreeNode last = tn.Nodes[0];
                tn.Tag = last;
                last.Remove();
                tn.Parent.Nodes.Add(last);
                tn.Remove();
            }
            else if (tn.Level == 1)
            {
                TreeNode sub = (TreeNode)available_sysNode_subgroups[backup.object_xml.Name];
                if (sub != null && sub.Tag == backup.object_node)
                    sub.Tag = null;
                if (tn.Nodes.Count == 0)
                    tn.Remove();
            }
            treeViewSystem.SelectedNode = sysNode;
            propertyGrid1.SelectedObject = sysNode.Tag;
        }

        /// <summary>Undoes the removal of a system device: puts it back in the configuration and the tree.</summary>
        private void restoreSysObj(SysGenObjBackup backup)
        {
            SysGenericObj obj = (SysGenericObj)backup.object_node.Tag;
            UndoRedoManager.Instance().Push(new UndoRedoOperation<SysGenObjBackup>(reverseAddSysObj), backup, "Add " + obj._name);
            flashCfgFile.SysConfiguration.AppendChild(backup.object_xml);
            // the ETS device builds its group tree when loaded
            if (obj is SysEtsComp)
                obj.init(backup.object_xml, currentDir);
            object[] typeInfo = (object[])availableSysTypes[backup.object_xml.Name];
            TreeNode grp = sysNode.Nodes[typeInfo[2].ToString()];
            if (grp == null)
            {
                grp = new TreeNode(typeInfo[3].ToString());
                grp.Name = typeInfo[2].ToString();
                grp.ImageIndex = grp.SelectedImageIndex = treeViewIcons.Images.IndexOfKey(typeInfo[4] + "_img");
                sysNode.Nodes.Add(grp);
            }
            TreeNode sub = (TreeNode)available_sysNode_subgroups[backup.object_xml.Name];
            if (sub == null)
            {
                sub = new TreeNode(typeInfo[1].ToString());
                sub.Name = typeInfo[2] + "_grouping";
                sub.ImageIndex = sub.SelectedImageIndex = treeViewIcons.Images.IndexOfKey(((Type)typeInfo[0]).FullName);
                available_sysNode_subgroups.Add(backup.object_xml.Name, sub);
            }
            // the same placing as an add: the first device of a kind under the group, more in the subgroup
            if (sub.Nodes.Count > 0)
                sub.Nodes.Add(backup.object_node);
            else if (sub.Tag == null)
            {
                sub.Tag = backup.object_node;
                grp.Nodes.Add(backup.object_node);
            }
            else
            {
                TreeNode first = (TreeNode)sub.Tag;
                first.Remove();
                sub.Tag = null;
                sub.Nodes.Add(first);
                sub.Nodes.Add(backup.object_node);
                grp.Nodes.Add(sub);
            }
            grp.Expand();
            treeViewSystem.SelectedNode = backup.object_node;
        }

        void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ToolBarButton b = e.Button;
            if (projectCommand(b))
                return;
            else if (b == undoBtn || b == redoBtn)
            {
                if (b == undoBtn)
                    UndoRedoManager.Instance().Undo();
                else
                    UndoRedoManager.Instance().Redo();
                PropertyGridRefresh();
            }
            else if (b == delObjBtn)
                cancObj();
            else if (b == moveBtn)
            {
                // the click has already toggled the button, and menuItem10_Click toggles it itself
                moveBtn.Pushed = !moveBtn.Pushed;
                menuItem10_Click(sender, e);
            }
            else if (b == arrBtn)
            {
                if (formArr == null || formArr.IsDisposed)
                    formArr = new arrForm(this);
                if (!formArr.Visible)
                    formArr.Show(this);
                formArr.Activate();
            }
            else if (b == searchBtn)
                using (SearchForm search = new SearchForm(this))
                    search.ShowDialog(this);
            else if (b == copyBtn)
                copyUImenuItem_Click(sender, e);
            else if (b == pasteBtn)
                pasteUImenuItem_Click(sender, e);
        }

        /// <summary>Opens the menu of the add, arrange and export buttons where the click was.</summary>
        void toolBar1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            if (hit(addBtn, e.Location))
            {
                if (tabControl1.SelectedIndex == 0)
                    addMenu2.Show(toolBar1, e.Location);
                else
                {
                    attachSysAddMenu();
                    treeSysMenu.Show(toolBar1, e.Location);
                }
            }
            else if (hit(exportBtn, e.Location))
                exportMenu.Show(toolBar1, e.Location);
            else if (hit(demoBtn, e.Location))
                downloadMenu.Show(toolBar1, e.Location);
        }

        private static bool hit(ToolBarButton b, Point p)
        {
            return b.Enabled && b.Rectangle.Contains(p);
        }

        void treeViewSystem_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // group nodes hold a TreeNode (or nothing) in Tag; only devices and the system have properties
            propertyGrid1.SelectedObject = e.Node.Tag is TreeNode ? null : e.Node.Tag;
        }

        /// <summary>Right click: the add menu on the system and its groups, duplicate and delete on a device.</summary>
        void treeViewSystem_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            treeViewSystem.SelectedNode = e.Node;
            if (e.Node.Tag is SysGenericObj)
                sysNodeMenu.Show(treeViewSystem, e.Location);
            else
            {
                attachSysAddMenu();
                treeSysMenu.Show(treeViewSystem, e.Location);
            }
        }

        /// <summary>
        /// Hangs the device list under Add. Mono's drop-down raises only its own ItemClicked, not
        /// the owner item's DropDownItemClicked, so there the list's click is joined to the handler.
        /// </summary>
        private void attachSysAddMenu()
        {
            if (sysMenuAdd.DropDown == sysLevel0Add)
                return;
            sysMenuAdd.DropDown = sysLevel0Add;
            if (Type.GetType("Mono.Runtime") != null)
                sysLevel0Add.ItemClicked += delegate(object s, ToolStripItemClickedEventArgs e)
                {
                    treeSysMenu.Close();   // before a refusal's message box stops the menu closing
                    sysMenuAdd_DropDownItemClicked(s, e);
                };
        }

        /// <summary>The grid follows the tree of the tab shown, except when the stage's selection switched it.</summary>
        void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (disable_Tab_treeview_check)
            {
                disable_Tab_treeview_check = false;
                return;
            }
            TreeNode n = (e.TabPageIndex == 0 ? treeView1 : treeViewSystem).SelectedNode;
            propertyGrid1.SelectedObject = n == null || n.Tag is TreeNode ? null : n.Tag;
        }

        /// <summary>The root of the interface tree shows the project name from the title.</summary>
        void Form1_TextChanged(object sender, EventArgs e)
        {
            string[] parts = Text.Split('-');
            if (parts.Length > 1 && treeView1.Nodes.Count > 0)
                treeView1.Nodes[0].Text = parts[1];
        }

        /// <summary>Marks the user active (mouse over the window, wheel on the grid).</summary>
        void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            last_use_time = DateTime.Now;
        }

        void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            Flash.Invalidate();
        }

        // Project commands: closing asks to save the project.
        void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            projectFormClosing(e);
        }

        // Web server (panel 0) and language (panel 3).
        void m_statusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
        {
            if ("language".Equals(e.StatusBarPanel.Tag))
                showLanguageMenu(e.X, e.Y);
            else if (e.StatusBarPanel == m_statusBar.Panels[0])
                switchWebServer();
        }

        // Export.
        void exportProjectBtn_Click(object sender, EventArgs e)
        {
            exportProject();
        }
    }
}
