/*
 * Routes input in the editor's main window: it raises the window when another instance signals it,
 * fills and opens the tree context menu, and turns keys into tree, property-grid and stage
 * actions. Right clicks on the tree or on the Flash stage go through
 * rightButtonEventForFlashAndTreeView, which shows treeUIMenu only after prepareRightClickMenu has
 * set it up for the selected node's level. Tab and Shift+Tab are caught in ProcessCmdKey and step
 * through the property grid or the active tree. Form1_KeyDown handles copy, paste, undo, redo,
 * arrow moves and Delete. The code reads shared state to decide what is allowed:
 * treeView1.SelectedNode and its Level, selected_objs, the pushed or enabled state of moveBtn,
 * pasteBtn, undoBtn and redoBtn, and tabControl1.SelectedIndex.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIComponents;
using System.Xml;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using commComponents;
using PulsarWeb;
using PulsarCfg.Properties;
using UndoMethods;
using sysComponents;
using Tester;

using Ionic.Zip;

namespace PulsarCfg
{
    public partial class Form1 : Form
    {
        #region Variables definition....................
        private IContainer components;

        #region ============== External variable for client applications
        //--- ( External variable for client applications ) -----------------//
        public Flash.External.ExternalInterfaceProxy proxy;             // External Interface Proxy object to manage ExternalInterface calls.
        public cfgXml flashCfgFile;                             // configuration XML file object
        #endregion ===========================================================//
        private arrForm formArr;
        private Open formOpen;
        private ProjectWizard formNew;
        private bool appReady;                                  // application main page is loaded
        private bool swfReady;
        private OpenFileDialog openFileDialog1;
        private MenuItem primo_piano;
        private MenuItem secondo_piano;
        private MenuItem avanti;
        private MenuItem indietro;
        private StatusBar m_statusBar;
        private System.Windows.Forms.Timer autoSave;
        /// <summary>
        /// variable used to communicate with the flash player by Comunicate class
        /// </summary>
        private string current_instance;
        private string swfPath;
        private IForcePlayer Flash;
        private SplitContainer splitContainer1;

        private UIComponents.Home home;
        private UIComponents.Function_class selected_function;
        private UIComponents.Pagina_class selected_page;
        private UIComponents.UIflashObj selected_obj;
        /// <summary>
        /// Objects currently selected on the stage. Its count decides which align and spacing menu
        /// entries are enabled, and select-all clears it before sending the request to the stage.
        /// </summary>
        private List<UIflashObj> selected_objs;

        private FolderBrowserDialog folderBrowserDialog1;
        private bool player;

        private ToolBar toolBar1;
        private ToolBarButton delObjBtn;
        private ToolBarButton testBtn;
        private ToolBarButton exportBtn;
        /// <summary>
        /// While this button is pushed, arrow keys move the selected objects. While it is not
        /// pushed, arrow keys are not handled by Form1_KeyDown.
        /// </summary>
        private ToolBarButton moveBtn;
        private string regPath;
        private ToolBarButton newBtn;
        private ToolBarButton openBtn;
        private ToolBarButton saveBtn;
        private ImageList treeViewIcons;
        private ToolBarButton arrBtn;
        private ToolBarButton separator1;
        private ToolBarButton separator2;
        private ContextMenu levelMenu1;
        private ToolBarButton addBtn;
        private ToolBarButton closeBtn;
        private SplitContainer splitContainer2;
        public TreeView treeView1;
        private PropertyGrid propertyGrid1;
        private WebServer m_webserver;
        private ContextMenuStrip exportMenu;
        private ToolStripMenuItem exportPlantServer;
        private ToolStripMenuItem exportTouchScreen;
        private ToolStripMenuItem exportProjectBtn;
        /// <summary>
        /// Index 0 shows the interface tree treeView1 and index 1 shows the system tree
        /// treeViewSystem. Tab and Delete handling branch on this index.
        /// </summary>
        private TabControl tabControl1;
        private TabPage interface_tab;
        private TabPage system_tab;
        public System.Windows.Forms.TreeView treeViewSystem;
        private ContextMenuStrip treeSysMenu;
        private ToolStripMenuItem sysMenuAdd;
        public TreeNode currSelTnNode;
        public TreeNode sysNode;
        private Hashtable available_sysNode_subgroups = null;

        private d_Call m_call_delegate = null;
        private d_Refresh m_refresh_delegate = null;
        private d_searchObjByType m_searchObjByType_delegate = null;
        private d_validateNewFile m_validateNewFile_delegate = null;
        private d_searchCommandDescs m_searchCommandDescs_delegate = null;
        private d_searchStatusDescs m_searchStatusDescs_delegate = null;

        private ContextMenuStrip addMenu2;
        private ContextMenuStrip sysLevel0Add;
        private Hashtable availableUITypes;
        private ContextMenuStrip treeUIMenu;
        private ToolStripMenuItem addUImenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;


        private ToolStripMenuItem copyUImenuItem;
        private ToolStripMenuItem pasteUImenuItem;


        //Available xml's tags for system devices
        private Hashtable availableSysTypes;

        private ToolBarButton copyBtn;
        /// <summary>
        /// Its Enabled state is copied to the paste context-menu item, so this button is the one
        /// place that decides whether paste is offered.
        /// </summary>
        private ToolBarButton pasteBtn;
        private ToolBarButton separator3;
        private SaveFileDialog saveFileDialog1;
        private object obj_to_copy;
        private List<Object> obj_to_copy_bis;

        private int align_x_value;
        private int align_y_value;

        public static string my_guid;
        public static XmlDocument pathFile;

        private System.DateTime last_use_time;

        private ToolStripMenuItem btn_optimize_prj;

        private string webserver_url;

        private ToolBarButton renameBtn;
        private ToolBarButton demoBtn;

        private string page_description;
        private string page_dafault_label;
        private Tester.Tester my_tester;
      
        private System.DateTime start_up_time;
        private PanelExt panel1;

        private ToolStripMenuItem exportAndroid;

        private bool disable_Tab_treeview_check;

        private BackgroundWorker openBackWork;
        private WaitDialog wait;

        private IntDownloadForm m_download_form = null;
        private IntUploadForm m_upload_form = null;

        private ProgressMessage m_download_updates = null;

        private CheckForUpdate checkClass = null;
        private bool block_check_ver = false;
        private string last_ver_checked;
        private string installer_path;

        private string curr_lang;
        private ToolStripSeparator menuItem1;
        private ToolStripSeparator menuItem2;
        private ToolStripMenuItem exportServerFile;

        private int obj_counter;

        private BackgroundWorker langBackWork;

        private System.Windows.Forms.Timer autoSaveMess;

        private ContextMenuStrip sysNodeMenu;
        private ToolStripMenuItem duplicate;

        private ToolBarButton searchBtn;
        private ToolBarButton separator4;
        private ContextMenuStrip downloadMenu;
        private ToolStripMenuItem exportForIOS;
        private ToolStripMenuItem exportForAndroid;
        private bool last_webserver_method = true; //export hex on webserver directory by default
        private ColorDialog colorDialog1;
        private int progress_counter;

        private ToolStripMenuItem deleteObjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem addETSLabelToObjectToolStripMenuItem;
        private ToolStripMenuItem addTextLabelWithObjectNameToolStripMenuItem;
        private ToolStripMenuItem removeObjectToolStripMenuItem;
        private ToolStripMenuItem selectAllObjectsToolStripMenuItem;
        private ToolStripMenuItem arrangeToolStripMenuItem;
        private ToolStripMenuItem alignRightToolStripMenuItem;
        private ToolStripMenuItem alignCenterToolStripMenuItem;
        private ToolStripMenuItem alignLeftToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem alignTopToolStripMenuItem;
        private ToolStripMenuItem alignMiddleToolStripMenuItem;
        private ToolStripMenuItem alignBottomToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem spaceHorizontalToolStripMenuItem;
        private ToolStripMenuItem spaceVerticalToolStripMenuItem;
        private ToolStripMenuItem bringToFrontToolStripMenuItem;
        private ToolStripMenuItem sendToBackToolStripMenuItem;
        private ToolStripMenuItem bringForwardToolStripMenuItem;
        private ToolStripMenuItem sendBackwardToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Header of the context menu. prepareRightClickMenu refreshes it with the selected node's
        /// icon and text.
        /// </summary>
        private ToolStripLabel toolStripSelectedObj;
        private ToolStripSeparator toolStripSeparator7;
        
        /// <summary>
        /// Its Enabled state gates Ctrl+Z, and redoBtn gates Ctrl+Y in the same way.
        /// </summary>
        private ToolBarButton undoBtn;
        private ToolBarButton redoBtn;
        private ToolBarButton separator11;
        private ToolStripMenuItem exportCloud;
        private ImageList menuImages;

        #endregion Variables definition....................

        public bool cancClosing;
        ///<summary>
        ///Override this function from Form to manage a message of second app instances
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Only WM_SHOWME gets extra handling. base.WndProc still runs for it and for every
            // other message, so default window behaviour is kept.
            if (m.Msg == Program.NativeMethods.WM_SHOWME)
            {
                ShowMe();
            }
            base.WndProc(ref m);
        }
        ///<summary>
        ///This Fn is called when a message from a second app instance is sent,
        ///in this way if Pulsar is minimize or reduce to icon, will be bring back to show
        /// </summary>
        private void ShowMe()
        {
            // A minimized window is restored first so that it is visible once it is raised.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            // get our current "TopMost" value (ours will always be false though)
            bool top = TopMost;
            // make our form jump to the top of everything
            TopMost = true;
            
            // set it back to whatever it was
            Activate();
            TopMost = top;
        }

        /// <summary>
        /// Moves focus to the interface tree, then replays the given key message through
        /// ProcessKeyMessage so the key is handled as if the form had focus. Message is a struct,
        /// so the call works on this method's own copy.
        /// </summary>
        private void focusBackToForm1(Message m)
        {
            this.treeView1.Focus();
            ProcessKeyMessage(ref m);

        }

        /// <summary>
        /// Sets up the shared tree context menu for the level of treeView1's selected node and
        /// returns whether the menu should be shown. With no selection nothing changes and false is
        /// returned. The casts in selectAllObjectsToolStripMenuItem_Click show that level 1 holds a
        /// function, level 2 a page and level 3 an object on that page.
        /// </summary>
        private bool prepareRightClickMenu()
        {
            if (this.treeView1.SelectedNode != null) {
                TreeNode sel_node = this.treeView1.SelectedNode;

                // The header shows the localized selected-object label and the node text on two
                // lines, next to the node's tree icon.
                this.toolStripSelectedObj.Text = Properties.MyResources.Selected_obj + Environment.NewLine + sel_node.Text;
                this.toolStripSelectedObj.TextAlign = ContentAlignment.MiddleLeft;
                this.toolStripSelectedObj.ImageIndex = sel_node.ImageIndex;
                this.toolStripSelectedObj.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; 
                this.toolStripSelectedObj.ImageAlign = ContentAlignment.MiddleLeft;
                switch (sel_node.Level)
                { 
                    // A page can be ordered, copied and removed. Alignment and spacing act on
                    // selected objects, so they are switched off here even if selected_objs still
                    // holds objects from an earlier selection.
                    case 2: //Page node
                        this.addUImenuItem.Enabled = true;
                        this.addUImenuItem.DropDown = this.addMenu2;
                        this.removeObjectToolStripMenuItem.Enabled = true;
                        this.copyUImenuItem.Enabled = true;
                        // Paste follows the toolbar paste button rather than the node type.
                        this.pasteUImenuItem.Enabled = pasteBtn.Enabled;
                        this.selectAllObjectsToolStripMenuItem.Visible = true;
                        this.arrangeToolStripMenuItem.Visible = true;
                        this.bringForwardToolStripMenuItem.Enabled = true;
                        this.sendBackwardToolStripMenuItem.Enabled = true;
                        this.bringToFrontToolStripMenuItem.Enabled = true;
                        this.sendToBackToolStripMenuItem.Enabled = true;
                        this.alignRightToolStripMenuItem.Enabled = false;
                        this.alignCenterToolStripMenuItem.Enabled = false;
                        this.alignLeftToolStripMenuItem.Enabled = false;
                        this.alignTopToolStripMenuItem.Enabled = false;
                        this.alignMiddleToolStripMenuItem.Enabled = false;
                        this.alignBottomToolStripMenuItem.Enabled = false;
                        this.spaceHorizontalToolStripMenuItem.Enabled = false;
                        this.spaceVerticalToolStripMenuItem.Enabled = false;
                        this.toolStripSeparator3.Visible = false;
                        this.addETSLabelToObjectToolStripMenuItem.Visible = false;
                        this.addTextLabelWithObjectNameToolStripMenuItem.Visible = false;
                        return true;
                    case 3: //specified register object
                        this.addUImenuItem.Enabled = true;
                        this.addUImenuItem.DropDown = this.addMenu2;
                        this.removeObjectToolStripMenuItem.Enabled = true;
                        this.copyUImenuItem.Enabled = true;
                        this.pasteUImenuItem.Enabled = pasteBtn.Enabled;
                        this.selectAllObjectsToolStripMenuItem.Visible = true;
                        this.arrangeToolStripMenuItem.Visible = true;
                        this.bringForwardToolStripMenuItem.Enabled = true;
                        this.sendBackwardToolStripMenuItem.Enabled = true;
                        this.bringToFrontToolStripMenuItem.Enabled = true;
                        this.sendToBackToolStripMenuItem.Enabled = true;

                        // Alignment needs one selected object and spacing needs at least two. For
                        // example, 2 selected objects enable all eight entries, 1 enables only the
                        // six align entries, and 0 disables all eight.
                        if (selected_objs.Count > 0) //at least one element must be present
                        {
                            this.alignRightToolStripMenuItem.Enabled = true;
                            this.alignCenterToolStripMenuItem.Enabled = true;
                            this.alignLeftToolStripMenuItem.Enabled = true;
                            this.alignTopToolStripMenuItem.Enabled = true;
                            this.alignMiddleToolStripMenuItem.Enabled = true;
                            this.alignBottomToolStripMenuItem.Enabled = true;
                            if (selected_objs.Count > 1) {
                                this.spaceHorizontalToolStripMenuItem.Enabled = true;
                                this.spaceVerticalToolStripMenuItem.Enabled = true;
                            } else {
                                this.spaceHorizontalToolStripMenuItem.Enabled = false;
                                this.spaceVerticalToolStripMenuItem.Enabled = false;
                            }
                        }
                        else
                        {
                            this.alignRightToolStripMenuItem.Enabled = false;
                            this.alignCenterToolStripMenuItem.Enabled = false;
                            this.alignLeftToolStripMenuItem.Enabled = false;
                            this.alignTopToolStripMenuItem.Enabled = false;
                            this.alignMiddleToolStripMenuItem.Enabled = false;
                            this.alignBottomToolStripMenuItem.Enabled = false;
                            this.spaceHorizontalToolStripMenuItem.Enabled = false;
                            this.spaceVerticalToolStripMenuItem.Enabled = false;
                        }

                        // Level-3 nodes carry a UIflashObj in Tag. That object decides whether the
                        // ETS-label and text-from-label entries apply, and their separator is
                        // shown only when at least one of them is visible.
                        UIflashObj current_obj = (UIComponents.UIflashObj) sel_node.Tag;
                        bool ets_visible = current_obj.SupportLabelFromEts();
                        this.addETSLabelToObjectToolStripMenuItem.Visible = ets_visible;
                        bool textFromLabel_visible = current_obj.SupportTextFromLabel();
                        this.addTextLabelWithObjectNameToolStripMenuItem.Visible = textFromLabel_visible;
                        
                        if(ets_visible || textFromLabel_visible){
                            this.toolStripSeparator3.Visible = true;
                        } else {
                            this.toolStripSeparator3.Visible = false;
                        }
                        return true;
                    
                    // Function nodes, level 0 and any deeper level leave only add and paste
                    // usable. The ordering, align and spacing entries are not assigned here, so
                    // they keep whatever Enabled state an earlier call left.
                    case 1: //object not present
                    default: //if null selected Node
                        this.addUImenuItem.Enabled = true;
                        this.addUImenuItem.DropDown = this.addMenu2;
                        this.removeObjectToolStripMenuItem.Enabled = false;
                        this.copyUImenuItem.Enabled = false;
                        this.pasteUImenuItem.Enabled = pasteBtn.Enabled;
                        this.selectAllObjectsToolStripMenuItem.Visible = false;
                        this.arrangeToolStripMenuItem.Visible = false;
                        this.toolStripSeparator3.Visible = false;
                        this.addETSLabelToObjectToolStripMenuItem.Visible = false;
                        this.addTextLabelWithObjectNameToolStripMenuItem.Visible = false;
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// p is relative to source, and PointToScreen turns it into the screen coordinates that
        /// ContextMenuStrip.Show(Point) expects. The menu opens only when prepareRightClickMenu
        /// found a selected tree node, for clicks on the tree and on the Flash stage alike.
        /// </summary>
        private void rightButtonEventForFlashAndTreeView(Point p, Control source)
        {
            if (prepareRightClickMenu())
            {
                treeUIMenu.Show(source.PointToScreen(p));
            }
        }

        /// <summary>
        /// Catches Tab and Shift+Tab before the focused control sees them. In the property grid
        /// they step between properties, and on the active tab's tree they step between nodes.
        /// Returning true consumes the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // These are exact comparisons, so Ctrl+Tab or Alt+Tab match neither flag and reach the
            // final return.
            bool tabKey = keyData == (Keys.Tab);
            bool shiftTab = keyData == (Keys.Shift | Keys.Tab);

            if (tabKey)
            {
                if (this.propertyGrid1.ContainsFocus)
                {
                    //disabling or hiding the tab key (so no movement between properties is done)
                    //is not fully supported by the PropertyGrid. So it is necessary to simulate
                    //the arrow down which behaves similar to the tab key.

                    // search all PropertyGridView objects for the focused one
                    Control focusedControl = FindFocusedControl(this.propertyGrid1);

                    // if the focused control is not the root control the root
                    // will have a focus too
                    if ((focusedControl != null) && (focusedControl.GetType().
                        BaseType != typeof(Control)))
                    {
                        // move to the next property
                        if (this.SelectNextPropertyGridItem(true)) return true;
                    }
                }
                else if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode!=null)
                {
                    if (this.SelectNextTreeViewItemUI(true)) return true;
                }
                else if (tabControl1.SelectedIndex == 1 && treeViewSystem.SelectedNode != null)
                {
                    if (this.SelectNextTreeViewItemSys(true)) return true;
                }
            }
            else if (shiftTab)
            {
                if (this.propertyGrid1.ContainsFocus)
                {
                    //disabling or hiding the tab key (so no movement between properties is done)
                    //is not fully supported by the PropertyGrid. So it is necessary to simulate
                    //the arrow down which behaves similar to the tab key.

                    // search all PropertyGridView objects for the focused one
                    Control focusedControl = FindFocusedControl(this.propertyGrid1);

                    // if the focused control is not the root control the root
                    // will have a focus too
                    if ((focusedControl != null) && (focusedControl.GetType().BaseType != typeof(Control)))
                    {
                        // move to the prev property
                        if (this.SelectNextPropertyGridItem(false)) return true;
                    }
                }
                else if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode!=null)
                {
                    if (this.SelectNextTreeViewItemUI(false)) return true;
                }
                else if (tabControl1.SelectedIndex == 1 && treeViewSystem.SelectedNode != null)
                {
                    if (this.SelectNextTreeViewItemSys(false)) return true;
                }
            }

            // Reached for every other key, and for Tab when no item could be selected, such as
            // past the last property.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Form-level key handler. Ctrl+C and Ctrl+V copy and paste tree objects, Ctrl+Z and Ctrl+Y
        /// undo and redo, arrow keys nudge selected stage objects in move mode, and Delete removes
        /// the selected node. Keys typed into a property-grid text box are left to that text box.
        /// </summary>
        void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.propertyGrid1.ContainsFocus)
            {
                // search all PropertyGridView objects for the focused one
                Control focusedControl = FindFocusedControl(this.propertyGrid1);
                // The direct base type is compared, so only a focused control that derives
                // straight from TextBox counts as the grid's edit box.
                if ((focusedControl != null) && (focusedControl.GetType().BaseType == typeof(TextBox)))
                {
                    if (e.Control && e.KeyCode == Keys.C)
                    {
                        TextBox curr_text = (TextBox)focusedControl;
                        // With text selected, Ctrl+C copies that text and is not treated as an
                        // object copy. With no text selected, the key press is suppressed and the
                        // handler falls through to copy the selected tree object. Any other key
                        // returns at once, so typing, arrows and Delete edit the value.
                        if (curr_text.SelectionLength > 0) return; //process copy to clipboard detected
                        else e.SuppressKeyPress = true;
                    }
                    else
                    {
                        return;
                    }
                }

            }
            //Copia e incolla
            if (e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    // Passing a null sender and null args reuses the context-menu handlers for the
                    // shortcuts.
                    this.copyUImenuItem_Click(null, null);
                }
                else if (e.KeyCode == Keys.V)
                {
                    this.pasteUImenuItem_Click(null, null);
                }
                else if (e.KeyCode == Keys.Z)
                {
                     // The shortcut is ignored while its toolbar button is disabled. After the
                     // step, the grid is refreshed so it shows the values the undo or redo
                     // restored.
                     if (this.undoBtn.Enabled)
                     {
                        UndoRedoManager.Instance().Undo();
                        this.PropertyGridRefresh();
                     }
                }
                else if (e.KeyCode == Keys.Y)
                {
                     if (this.redoBtn.Enabled)
                     {
                         UndoRedoManager.Instance().Redo();
                         this.PropertyGridRefresh();
                     }
                }
            }
            else
            {
                //Spostamento di elementi sullo stage
                switch (e.KeyCode)
                {
                    // Arrow keys act only on object nodes (level above 2) while the move button is
                    // pushed. The first argument of moveSelectedObjs picks horizontal (true) or
                    // vertical (false), the sign gives the direction, and Shift raises the step
                    // from 1 to 5. So Shift+Left passes (true, -5) and plain Down passes (false,
                    // 1).
                    case Keys.Left:
                        if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Level > 2 && this.moveBtn.Pushed)
                        {
                            if (e.Shift)
                            {
                                this.moveSelectedObjs(true, -5);
                            }
                            else
                            {
                                this.moveSelectedObjs(true, -1);
                            }
                            // The key is marked handled only when a move was requested. Every
                            // arrow case then returns so no later handling runs.
                            e.Handled = true;
                        }
                        return;
                    case Keys.Right:
                        if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Level > 2 && this.moveBtn.Pushed)
                        {
                            if (e.Shift)
                            {
                                this.moveSelectedObjs(true, 5);
                            }
                            else
                            {
                                this.moveSelectedObjs(true, 1);
                            }
                            e.Handled = true;
                        }
                        return;
                    case Keys.Up:
                        if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Level > 2 && this.moveBtn.Pushed)
                        {
                            if (e.Shift)
                            {
                                this.moveSelectedObjs(false, -5);
                            }
                            else
                            {
                                this.moveSelectedObjs(false, -1);
                            }
                            e.Handled = true;
                        }
                        return;
                    case Keys.Down:
                        if (this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Level > 2 && this.moveBtn.Pushed)
                        {
                            if (e.Shift)
                            {
                                this.moveSelectedObjs(false, 5);
                            }
                            else
                            {
                                this.moveSelectedObjs(false, 1);
                            }
                            e.Handled = true;
                        }
                        return;
                    // On the interface tab, pages (level 2) and objects can be deleted, but
                    // functions and the root cannot.
                    case Keys.Delete:
                        if (this.tabControl1.SelectedIndex == 0 && this.treeView1.SelectedNode != null && this.treeView1.SelectedNode.Level >= 2)
                        {
                            this.cancObj();
                            e.Handled = true;
                        }
                        // On the system tab, only nodes whose Tag type derives directly from
                        // SysGenericObj are deleted. Nodes with no Tag or a Tag of another type
                        // are ignored. The tab index makes the two branches exclusive.
                        if (this.tabControl1.SelectedIndex == 1 && this.treeViewSystem.SelectedNode!=null &&
                            this.treeViewSystem.SelectedNode.Tag!=null &&
                            this.treeViewSystem.SelectedNode.Tag.GetType().BaseType == typeof(sysComponents.SysGenericObj))
                        {
                            this.cancObj();
                            e.Handled = true;
                        }
                        return;
                }
            }
        }

        /// <summary>
        /// Moves the property grid selection one visible property forward or back. It returns false
        /// when no such property exists, so the key is not consumed.
        /// </summary>
        private bool SelectNextPropertyGridItem(bool increase)
        {
            GridItem targetProperty = this.propertyGrid1.SelectedGridItem;

            if (targetProperty == null)
            {
                return false;
            }

            // find the topmost GridItem object
            GridItem root = targetProperty;

            // Climbing to the Root lets the flat list cover every category, not only the siblings
            // of the selected property.
            while (root.GridItemType != GridItemType.Root)
            {
                root = root.Parent;
            }

            // flatten the tree for easier access
            List<GridItem> propertyGrid1Items = new List<GridItem>();
            this.FindPropertyGridItems(root, propertyGrid1Items);

            // get the index of the target property's item
            int selectedItemIndex = propertyGrid1Items.IndexOf(targetProperty);

            // select the next item and jump to the first one
            // if the end was reached.
            if (increase)
            {
                // IndexOf gives -1 when the selected item is a category header rather than a
                // property. Going forward then selects index 0, the first property, while going
                // back gives -2 and returns false.
                selectedItemIndex++;
                // Going forward from the last property (index Count-1) gives Count, which returns
                // false, so there is no wrap to the first property.
                if (selectedItemIndex < propertyGrid1Items.Count)
                {
                    // set the selected grid item to the next
                    // item in the propertyGrid1Items list.
                    this.propertyGrid1.SelectedGridItem =
                        propertyGrid1Items[selectedItemIndex];
                    return true;
                }
                else
                {
                    // no more item available
                    return false;
                }
            }
            //decrease
            else
            {
                selectedItemIndex--;
                // Going back from index 0 gives -1, which returns false.
                if (selectedItemIndex >= 0)
                {
                    // set the selected grid item to the next
                    // item in the propertyGrid1Items list.
                    this.propertyGrid1.SelectedGridItem =
                        propertyGrid1Items[selectedItemIndex];
                    return true;
                }
                else
                {
                    // no more item available
                    return false;
                }
            }

        }

        /// <summary>
        /// Steps to the next or previous visible node of treeView1. When that step would climb to a
        /// shallower level, the first child of the current parent is selected instead, so Tab
        /// cycles inside one page: from a page's last object it returns to that page's first
        /// object. Going back from a first child reaches its parent, which also maps to the first
        /// child, so the selection stays put and true is still returned.
        /// </summary>
        private bool SelectNextTreeViewItemUI(bool increase) //false==decrease mode
        {
            TreeNode targetNode=null;

            if (increase)
            {
                targetNode = this.treeView1.SelectedNode.NextVisibleNode;
            }
            else
            {
                targetNode = this.treeView1.SelectedNode.PrevVisibleNode;
            }

            // A null target means there is no visible node beyond the first or last one, and false
            // lets the key pass on.
            if (targetNode != null)
            {
                if (targetNode.Level < this.treeView1.SelectedNode.Level)
                {
                    targetNode = this.treeView1.SelectedNode.Parent.FirstNode;
                    this.treeView1.SelectedNode = targetNode;
                    return true;
                }
                else
                {
                    this.treeView1.SelectedNode = targetNode;
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Same stepping for treeViewSystem but without the level check, so selection can move into
        /// parent and neighbouring group nodes. A null target at either end returns false.
        /// </summary>
        private bool SelectNextTreeViewItemSys(bool increase) //false==decrease mode
        {
            TreeNode targetNode = null;

            if (increase)
            {
                targetNode = this.treeViewSystem.SelectedNode.NextVisibleNode;
            }
            else
            {
                targetNode = this.treeViewSystem.SelectedNode.PrevVisibleNode;
            }

            if (targetNode != null)
            {
                this.treeViewSystem.SelectedNode = targetNode;
                return true;

            }

            return false;
        }

        /// <summary>
        /// Fills gridItems in the order the grid displays them: depth first, adding only Property
        /// items, and descending into a property's children only when it is expanded. This way Tab
        /// skips collapsed sub-properties.
        /// </summary>
        private void FindPropertyGridItems(GridItem item,List<GridItem> gridItems)
        {
            GridItemType type = item.GridItemType;

            switch (type)
            {
                case GridItemType.Category:
                case GridItemType.Root:
                    // category's have child elements so let's do a recursive
                    // call for each child element.
                    foreach (GridItem child in item.GridItems)
                    {
                        this.FindPropertyGridItems(child, gridItems);
                    }
                    break;
                case GridItemType.Property:
                    // add the property type items to the flat list
                    gridItems.Add(item);

                    // iterate through all sub items if the item is expanded
                    if (item.Expanded)
                    {
                        foreach (GridItem child in item.GridItems)
                        {
                            this.FindPropertyGridItems(child, gridItems);
                        }
                    }
                    break;
                default:
                    // if the item is an ArrayValue-item do nothing
                    break;
            }

        }

        /// <summary>
        /// The context-menu delete uses the same cancObj call as the Delete key.
        /// </summary>
        private void deleteObjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cancObj();
        }

        /// <summary>
        /// Clears the local selection and asks the Flash stage to select every object of the page,
        /// identified by the function's _index and the page's m_index. From an object node the
        /// third argument is that node's Name, and from a page node it is empty. Only levels 3 and
        /// 2 are handled, the only levels for which prepareRightClickMenu shows this entry.
        /// </summary>
        private void selectAllObjectsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode curSel = treeView1.SelectedNode;
            switch (curSel.Level)
            {
                case 3: //Register object
                    UIflashObj curObj = (UIflashObj)curSel.Tag;
                    selected_objs.Clear();
                    selected_page = (Pagina_class)(curSel.Parent.Tag);
                    selected_function = (Function_class)(curSel.Parent.Parent.Tag);
                    // The page and function are taken from the object node's parent and
                    // grandparent, and selected_page and selected_function are updated to match.
                    proxy.Call("TO_UI_selectAllObjsOfPage", new string[] { selected_function._index.ToString(), selected_page.m_index.ToString(), curSel.Name});
                    break;
                case 2: //page
                    selected_objs.Clear();
                    selected_page = (Pagina_class)(curSel.Tag);
                    selected_function = (Function_class)(curSel.Parent.Tag);
                    proxy.Call("TO_UI_selectAllObjsOfPage", new string[] { selected_function._index.ToString(), selected_page.m_index.ToString(), "" });
                    break;
            }
        }

        /// <summary>
        /// The four ordering entries pass sender and args unchanged to the matching setObj helpers.
        /// </summary>
        private void bringForwardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjForward(sender, e);
        }

        private void sendBackwardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjBackward(sender, e);
        }

        private void bringToFrontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjFront(sender, e);
        }

        private void sendToBackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjBack(sender, e);
        }

        /// <summary>
        /// setObjAlign takes a numeric mode. The values used here are 1 right, 2 left, 3 center, 4
        /// top, 5 bottom, 6 middle, 7 horizontal spacing and 8 vertical spacing. Center and left do
        /// not follow the menu order, so check each number against its handler when changing one.
        /// </summary>
        private void alignRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(1);
        }

        private void alignCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(3);
        }

        private void alignLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(2);
        }

        private void alignTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(4);
        }

        private void alignMiddleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(6);
        }

        private void alignBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(5);
        }

        /// <summary>
        /// Spacing modes 7 and 8 are enabled only when two or more objects are selected.
        /// </summary>
        private void spaceHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(7);
        }

        private void spaceVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setObjAlign(8);
        }

        /// <summary>
        /// Handles a right click reported by the Flash control. The message's LParam carries the
        /// click point in the control's client coordinates, with x in the low word and y in the
        /// high word, and the click opens the same context menu as the tree.
        /// </summary>
        private void flashRightButtonNotification(Message m)
        {
            int intCoordinates = (int)m.LParam;
            // Example: an LParam of 0x00C80064 gives x = 0x0064 = 100 and y = 0x00C8 = 200. The
            // -65536 mask keeps only the high 16 bits and the unsigned shift moves them down, so y
            // always falls in 0..65535.
            int x = 65535 & intCoordinates;          //low-order work
            int y = (int)((uint)(-65536 & intCoordinates) >> 16); //high-order word

            Point p = new Point(x, y);

            // Flash is passed as the source so the point is converted from the player's client
            // area to screen coordinates.
            rightButtonEventForFlashAndTreeView(p, this.Flash);
            return;

        }

    }
}
