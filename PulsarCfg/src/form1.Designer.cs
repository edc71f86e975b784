namespace PulsarCfg
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new PulsarCfg.PanelExt();
            this.Flash = new IForcePlayer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.interface_tab = new System.Windows.Forms.TabPage();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.treeViewIcons = new System.Windows.Forms.ImageList(this.components);
            this.system_tab = new System.Windows.Forms.TabPage();
            this.treeViewSystem = new System.Windows.Forms.TreeView();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.autoSave = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.primo_piano = new System.Windows.Forms.MenuItem();
            this.secondo_piano = new System.Windows.Forms.MenuItem();
            this.avanti = new System.Windows.Forms.MenuItem();
            this.indietro = new System.Windows.Forms.MenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.newBtn = new System.Windows.Forms.ToolBarButton();
            this.openBtn = new System.Windows.Forms.ToolBarButton();
            this.saveBtn = new System.Windows.Forms.ToolBarButton();
            this.closeBtn = new System.Windows.Forms.ToolBarButton();
            this.renameBtn = new System.Windows.Forms.ToolBarButton();
            this.separator1 = new System.Windows.Forms.ToolBarButton();
            this.undoBtn = new System.Windows.Forms.ToolBarButton();
            this.redoBtn = new System.Windows.Forms.ToolBarButton();
            this.separator11 = new System.Windows.Forms.ToolBarButton();
            this.addBtn = new System.Windows.Forms.ToolBarButton();
            this.delObjBtn = new System.Windows.Forms.ToolBarButton();
            this.moveBtn = new System.Windows.Forms.ToolBarButton();
            this.arrBtn = new System.Windows.Forms.ToolBarButton();
            this.separator2 = new System.Windows.Forms.ToolBarButton();
            this.copyBtn = new System.Windows.Forms.ToolBarButton();
            this.pasteBtn = new System.Windows.Forms.ToolBarButton();
            this.separator3 = new System.Windows.Forms.ToolBarButton();
            this.searchBtn = new System.Windows.Forms.ToolBarButton();
            this.separator4 = new System.Windows.Forms.ToolBarButton();
            this.testBtn = new System.Windows.Forms.ToolBarButton();
            this.demoBtn = new System.Windows.Forms.ToolBarButton();
            this.exportBtn = new System.Windows.Forms.ToolBarButton();
            this.menuImages = new System.Windows.Forms.ImageList(this.components);
            this.levelMenu1 = new System.Windows.Forms.ContextMenu();
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.exportMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportProjectBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_optimize_prj = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportPlantServer = new System.Windows.Forms.ToolStripMenuItem();
            this.exportServerFile = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exportTouchScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.exportAndroid = new System.Windows.Forms.ToolStripMenuItem();
            this.treeSysMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sysMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.addMenu2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sysLevel0Add = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeUIMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSelectedObj = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.addUImenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyUImenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteUImenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllObjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bringForwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendBackwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bringToFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.alignRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.alignTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignMiddleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.spaceHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spaceVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.addETSLabelToObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTextLabelWithObjectNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openBackWork = new System.ComponentModel.BackgroundWorker();
            this.langBackWork = new System.ComponentModel.BackgroundWorker();
            this.autoSaveMess = new System.Windows.Forms.Timer(this.components);
            this.sysNodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.duplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportForIOS = new System.Windows.Forms.ToolStripMenuItem();
            this.exportForAndroid = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Flash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.interface_tab.SuspendLayout();
            this.system_tab.SuspendLayout();
            this.exportMenu.SuspendLayout();
            this.treeSysMenu.SuspendLayout();
            this.treeUIMenu.SuspendLayout();
            this.sysNodeMenu.SuspendLayout();
            this.downloadMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Flash);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel1_Scroll);
            // 
            // Flash
            // 
            resources.ApplyResources(this.Flash, "Flash");
            this.Flash.Name = "Flash";
            this.Flash.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Flash.OcxState")));
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.propertyGrid1);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.interface_tab);
            this.tabControl1.Controls.Add(this.system_tab);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // interface_tab
            // 
            this.interface_tab.Controls.Add(this.treeView1);
            resources.ApplyResources(this.interface_tab, "interface_tab");
            this.interface_tab.Name = "interface_tab";
            this.interface_tab.UseVisualStyleBackColor = true;
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.treeViewIcons;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // treeViewIcons
            // 
            this.treeViewIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeViewIcons.ImageStream")));
            this.treeViewIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.treeViewIcons.Images.SetKeyName(0, "29-Home.png");
            this.treeViewIcons.Images.SetKeyName(1, "30-check.png");
            this.treeViewIcons.Images.SetKeyName(2, "");
            this.treeViewIcons.Images.SetKeyName(3, "");
            this.treeViewIcons.Images.SetKeyName(4, "");
            this.treeViewIcons.Images.SetKeyName(5, "");
            this.treeViewIcons.Images.SetKeyName(6, "");
            this.treeViewIcons.Images.SetKeyName(7, "");
            this.treeViewIcons.Images.SetKeyName(8, "14-Kamera.png");
            this.treeViewIcons.Images.SetKeyName(9, "");
            this.treeViewIcons.Images.SetKeyName(10, "31-disabled.png");
            this.treeViewIcons.Images.SetKeyName(11, "");
            this.treeViewIcons.Images.SetKeyName(12, "");
            this.treeViewIcons.Images.SetKeyName(13, "");
            this.treeViewIcons.Images.SetKeyName(14, "");
            this.treeViewIcons.Images.SetKeyName(15, "");
            this.treeViewIcons.Images.SetKeyName(16, "");
            this.treeViewIcons.Images.SetKeyName(17, "");
            this.treeViewIcons.Images.SetKeyName(18, "");
            this.treeViewIcons.Images.SetKeyName(19, "");
            this.treeViewIcons.Images.SetKeyName(20, "");
            this.treeViewIcons.Images.SetKeyName(21, "");
            this.treeViewIcons.Images.SetKeyName(22, "");
            // 
            // system_tab
            // 
            this.system_tab.Controls.Add(this.treeViewSystem);
            resources.ApplyResources(this.system_tab, "system_tab");
            this.system_tab.Name = "system_tab";
            this.system_tab.UseVisualStyleBackColor = true;
            // 
            // treeViewSystem
            // 
            this.treeViewSystem.AllowDrop = true;
            this.treeViewSystem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.treeViewSystem, "treeViewSystem");
            this.treeViewSystem.ImageList = this.treeViewIcons;
            this.treeViewSystem.Name = "treeViewSystem";
            this.treeViewSystem.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSystem_AfterSelect);
            this.treeViewSystem.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewSystem_NodeMouseClick);
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid1.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid1_SelectedObjectsChanged);
            // 
            // autoSave
            // 
            this.autoSave.Interval = 30000;
            this.autoSave.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // primo_piano
            // 
            this.primo_piano.Index = 0;
            resources.ApplyResources(this.primo_piano, "primo_piano");
            this.primo_piano.Click += new System.EventHandler(this.setObjFront);
            // 
            // secondo_piano
            // 
            this.secondo_piano.Index = 1;
            resources.ApplyResources(this.secondo_piano, "secondo_piano");
            this.secondo_piano.Click += new System.EventHandler(this.setObjBack);
            // 
            // avanti
            // 
            this.avanti.Index = 2;
            resources.ApplyResources(this.avanti, "avanti");
            this.avanti.Click += new System.EventHandler(this.setObjForward);
            // 
            // indietro
            // 
            this.indietro.Index = 3;
            resources.ApplyResources(this.indietro, "indietro");
            this.indietro.Click += new System.EventHandler(this.setObjBackward);
            // 
            // toolBar1
            // 
            resources.ApplyResources(this.toolBar1, "toolBar1");
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.newBtn,
            this.openBtn,
            this.saveBtn,
            this.closeBtn,
            this.renameBtn,
            this.separator1,
            this.undoBtn,
            this.redoBtn,
            this.separator11,
            this.addBtn,
            this.delObjBtn,
            this.moveBtn,
            this.arrBtn,
            this.separator2,
            this.copyBtn,
            this.pasteBtn,
            this.separator3,
            this.searchBtn,
            this.separator4,
            this.testBtn,
            this.demoBtn,
            this.exportBtn});
            this.toolBar1.ImageList = this.menuImages;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            this.toolBar1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolBar1_MouseClick);
            // 
            // newBtn
            // 
            resources.ApplyResources(this.newBtn, "newBtn");
            this.newBtn.Name = "newBtn";
            // 
            // openBtn
            // 
            resources.ApplyResources(this.openBtn, "openBtn");
            this.openBtn.Name = "openBtn";
            // 
            // saveBtn
            // 
            resources.ApplyResources(this.saveBtn, "saveBtn");
            this.saveBtn.Name = "saveBtn";
            // 
            // closeBtn
            // 
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.Name = "closeBtn";
            // 
            // renameBtn
            // 
            resources.ApplyResources(this.renameBtn, "renameBtn");
            this.renameBtn.Name = "renameBtn";
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // undoBtn
            // 
            resources.ApplyResources(this.undoBtn, "undoBtn");
            this.undoBtn.Name = "undoBtn";
            // 
            // redoBtn
            // 
            resources.ApplyResources(this.redoBtn, "redoBtn");
            this.redoBtn.Name = "redoBtn";
            // 
            // separator11
            // 
            this.separator11.Name = "separator11";
            this.separator11.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // addBtn
            // 
            resources.ApplyResources(this.addBtn, "addBtn");
            this.addBtn.Name = "addBtn";
            // 
            // delObjBtn
            // 
            resources.ApplyResources(this.delObjBtn, "delObjBtn");
            this.delObjBtn.Name = "delObjBtn";
            // 
            // moveBtn
            // 
            resources.ApplyResources(this.moveBtn, "moveBtn");
            this.moveBtn.Name = "moveBtn";
            this.moveBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // arrBtn
            // 
            resources.ApplyResources(this.arrBtn, "arrBtn");
            this.arrBtn.Name = "arrBtn";
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // copyBtn
            // 
            resources.ApplyResources(this.copyBtn, "copyBtn");
            this.copyBtn.Name = "copyBtn";
            // 
            // pasteBtn
            // 
            resources.ApplyResources(this.pasteBtn, "pasteBtn");
            this.pasteBtn.Name = "pasteBtn";
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            this.separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // searchBtn
            // 
            resources.ApplyResources(this.searchBtn, "searchBtn");
            this.searchBtn.Name = "searchBtn";
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            this.separator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // testBtn
            // 
            resources.ApplyResources(this.testBtn, "testBtn");
            this.testBtn.Name = "testBtn";
            // 
            // demoBtn
            // 
            resources.ApplyResources(this.demoBtn, "demoBtn");
            this.demoBtn.Name = "demoBtn";
            // 
            // exportBtn
            // 
            resources.ApplyResources(this.exportBtn, "exportBtn");
            this.exportBtn.Name = "exportBtn";
            // 
            // menuImages
            // 
            this.menuImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("menuImages.ImageStream")));
            this.menuImages.TransparentColor = System.Drawing.Color.Transparent;
            this.menuImages.Images.SetKeyName(0, "0.png");
            this.menuImages.Images.SetKeyName(1, "1.png");
            this.menuImages.Images.SetKeyName(2, "2.png");
            this.menuImages.Images.SetKeyName(3, "3.png");
            this.menuImages.Images.SetKeyName(4, "4.png");
            this.menuImages.Images.SetKeyName(5, "5.png");
            this.menuImages.Images.SetKeyName(6, "6.png");
            this.menuImages.Images.SetKeyName(7, "7.png");
            this.menuImages.Images.SetKeyName(8, "8.png");
            this.menuImages.Images.SetKeyName(9, "9.png");
            this.menuImages.Images.SetKeyName(10, "10.png");
            this.menuImages.Images.SetKeyName(11, "11.png");
            this.menuImages.Images.SetKeyName(12, "12.png");
            this.menuImages.Images.SetKeyName(13, "13.png");
            this.menuImages.Images.SetKeyName(14, "14.png");
            this.menuImages.Images.SetKeyName(15, "15.png");
            this.menuImages.Images.SetKeyName(16, "16.png");
            this.menuImages.Images.SetKeyName(17, "");
            this.menuImages.Images.SetKeyName(18, "");
            this.menuImages.Images.SetKeyName(19, "");
            this.menuImages.Images.SetKeyName(20, "");
            this.menuImages.Images.SetKeyName(21, "");
            this.menuImages.Images.SetKeyName(22, "");
            this.menuImages.Images.SetKeyName(23, "");
            // 
            // levelMenu1
            // 
            this.levelMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.primo_piano,
            this.secondo_piano,
            this.avanti,
            this.indietro});
            // 
            // m_statusBar
            // 
            resources.ApplyResources(this.m_statusBar, "m_statusBar");
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.m_statusBar_PanelClick);
            // 
            // exportMenu
            // 
            this.exportMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportProjectBtn,
            this.btn_optimize_prj,
            this.menuItem1,
            this.exportPlantServer,
            this.exportServerFile,
            this.exportCloud,
            this.menuItem2,
            this.exportTouchScreen,
            this.exportAndroid});
            this.exportMenu.Name = "exportMenu";
            resources.ApplyResources(this.exportMenu, "exportMenu");
            // 
            // exportProjectBtn
            // 
            this.exportProjectBtn.Image = global::PulsarCfg.Properties.Resources._21_Export;
            this.exportProjectBtn.Name = "exportProjectBtn";
            resources.ApplyResources(this.exportProjectBtn, "exportProjectBtn");
            this.exportProjectBtn.Click += new System.EventHandler(this.exportProjectBtn_Click);
            // 
            // btn_optimize_prj
            // 
            this.btn_optimize_prj.Image = global::PulsarCfg.Properties.Resources._22_Optimiert;
            this.btn_optimize_prj.Name = "btn_optimize_prj";
            resources.ApplyResources(this.btn_optimize_prj, "btn_optimize_prj");
            this.btn_optimize_prj.Click += new System.EventHandler(this.btn_optimize_prj_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Name = "menuItem1";
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // exportPlantServer
            // 
            this.exportPlantServer.Image = global::PulsarCfg.Properties.Resources._23_Server;
            this.exportPlantServer.Name = "exportPlantServer";
            resources.ApplyResources(this.exportPlantServer, "exportPlantServer");
            this.exportPlantServer.Click += new System.EventHandler(this.exportPlantServer_Click);
            // 
            // exportServerFile
            // 
            this.exportServerFile.Image = global::PulsarCfg.Properties.Resources._24_Export_File;
            this.exportServerFile.Name = "exportServerFile";
            resources.ApplyResources(this.exportServerFile, "exportServerFile");
            this.exportServerFile.Click += new System.EventHandler(this.exportServerFile_Click);
            // 
            // exportCloud
            // 
            this.exportCloud.Image = global::PulsarCfg.Properties.Resources._45_cloud;
            this.exportCloud.Name = "exportCloud";
            resources.ApplyResources(this.exportCloud, "exportCloud");
            this.exportCloud.Click += new System.EventHandler(this.exportCloud_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Name = "menuItem2";
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // exportTouchScreen
            // 
            this.exportTouchScreen.Image = global::PulsarCfg.Properties.Resources._25_Export_Touch;
            this.exportTouchScreen.Name = "exportTouchScreen";
            resources.ApplyResources(this.exportTouchScreen, "exportTouchScreen");
            this.exportTouchScreen.Click += new System.EventHandler(this.exportTouch_Click);
            // 
            // exportAndroid
            // 
            this.exportAndroid.Image = global::PulsarCfg.Properties.Resources._26_Android;
            this.exportAndroid.Name = "exportAndroid";
            resources.ApplyResources(this.exportAndroid, "exportAndroid");
            this.exportAndroid.Click += new System.EventHandler(this.exportAndroid_Click);
            // 
            // treeSysMenu
            // 
            this.treeSysMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sysMenuAdd});
            this.treeSysMenu.Name = "treeSysMenu";
            resources.ApplyResources(this.treeSysMenu, "treeSysMenu");
            // 
            // sysMenuAdd
            // 
            this.sysMenuAdd.Name = "sysMenuAdd";
            resources.ApplyResources(this.sysMenuAdd, "sysMenuAdd");
            this.sysMenuAdd.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.sysMenuAdd_DropDownItemClicked);
            // 
            // addMenu2
            // 
            this.addMenu2.Name = "addMenu2";
            resources.ApplyResources(this.addMenu2, "addMenu2");
            this.addMenu2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.addMenu2_ItemClicked);
            // 
            // sysLevel0Add
            // 
            this.sysLevel0Add.Name = "sysLevel0Add";
            resources.ApplyResources(this.sysLevel0Add, "sysLevel0Add");
            // 
            // treeUIMenu
            // 
            this.treeUIMenu.ImageList = this.treeViewIcons;
            this.treeUIMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSelectedObj,
            this.toolStripSeparator7,
            this.addUImenuItem,
            this.removeObjectToolStripMenuItem,
            this.toolStripSeparator2,
            this.copyUImenuItem,
            this.pasteUImenuItem,
            this.selectAllObjectsToolStripMenuItem,
            this.arrangeToolStripMenuItem,
            this.toolStripSeparator3,
            this.addETSLabelToObjectToolStripMenuItem,
            this.addTextLabelWithObjectNameToolStripMenuItem});
            this.treeUIMenu.Name = "treeUIMenu";
            resources.ApplyResources(this.treeUIMenu, "treeUIMenu");
            // 
            // toolStripSelectedObj
            // 
            this.toolStripSelectedObj.Name = "toolStripSelectedObj";
            resources.ApplyResources(this.toolStripSelectedObj, "toolStripSelectedObj");
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // addUImenuItem
            // 
            this.addUImenuItem.Image = global::PulsarCfg.Properties.Resources._9_16;
            this.addUImenuItem.Name = "addUImenuItem";
            resources.ApplyResources(this.addUImenuItem, "addUImenuItem");
            // 
            // removeObjectToolStripMenuItem
            // 
            this.removeObjectToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources._4_16;
            this.removeObjectToolStripMenuItem.Name = "removeObjectToolStripMenuItem";
            resources.ApplyResources(this.removeObjectToolStripMenuItem, "removeObjectToolStripMenuItem");
            this.removeObjectToolStripMenuItem.Click += new System.EventHandler(this.removeObjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // copyUImenuItem
            // 
            this.copyUImenuItem.Image = global::PulsarCfg.Properties.Resources._12_16;
            this.copyUImenuItem.Name = "copyUImenuItem";
            resources.ApplyResources(this.copyUImenuItem, "copyUImenuItem");
            this.copyUImenuItem.Click += new System.EventHandler(this.copyUImenuItem_Click);
            // 
            // pasteUImenuItem
            // 
            this.pasteUImenuItem.Image = global::PulsarCfg.Properties.Resources._11_16;
            this.pasteUImenuItem.Name = "pasteUImenuItem";
            resources.ApplyResources(this.pasteUImenuItem, "pasteUImenuItem");
            this.pasteUImenuItem.Click += new System.EventHandler(this.pasteUImenuItem_Click);
            // 
            // selectAllObjectsToolStripMenuItem
            // 
            this.selectAllObjectsToolStripMenuItem.Name = "selectAllObjectsToolStripMenuItem";
            resources.ApplyResources(this.selectAllObjectsToolStripMenuItem, "selectAllObjectsToolStripMenuItem");
            this.selectAllObjectsToolStripMenuItem.Click += new System.EventHandler(this.selectAllObjectsToolStripMenuItem_Click);
            // 
            // arrangeToolStripMenuItem
            // 
            this.arrangeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bringForwardToolStripMenuItem,
            this.sendBackwardToolStripMenuItem,
            this.bringToFrontToolStripMenuItem,
            this.sendToBackToolStripMenuItem,
            this.toolStripSeparator6,
            this.alignRightToolStripMenuItem,
            this.alignCenterToolStripMenuItem,
            this.alignLeftToolStripMenuItem,
            this.toolStripSeparator4,
            this.alignTopToolStripMenuItem,
            this.alignMiddleToolStripMenuItem,
            this.alignBottomToolStripMenuItem,
            this.toolStripSeparator5,
            this.spaceHorizontalToolStripMenuItem,
            this.spaceVerticalToolStripMenuItem});
            this.arrangeToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources._8_16;
            this.arrangeToolStripMenuItem.Name = "arrangeToolStripMenuItem";
            resources.ApplyResources(this.arrangeToolStripMenuItem, "arrangeToolStripMenuItem");
            // 
            // bringForwardToolStripMenuItem
            // 
            this.bringForwardToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_18_16;
            this.bringForwardToolStripMenuItem.Name = "bringForwardToolStripMenuItem";
            resources.ApplyResources(this.bringForwardToolStripMenuItem, "bringForwardToolStripMenuItem");
            this.bringForwardToolStripMenuItem.Click += new System.EventHandler(this.bringForwardToolStripMenuItem_Click);
            // 
            // sendBackwardToolStripMenuItem
            // 
            this.sendBackwardToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_19_16;
            this.sendBackwardToolStripMenuItem.Name = "sendBackwardToolStripMenuItem";
            resources.ApplyResources(this.sendBackwardToolStripMenuItem, "sendBackwardToolStripMenuItem");
            this.sendBackwardToolStripMenuItem.Click += new System.EventHandler(this.sendBackwardToolStripMenuItem_Click);
            // 
            // bringToFrontToolStripMenuItem
            // 
            this.bringToFrontToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_16_16;
            this.bringToFrontToolStripMenuItem.Name = "bringToFrontToolStripMenuItem";
            resources.ApplyResources(this.bringToFrontToolStripMenuItem, "bringToFrontToolStripMenuItem");
            this.bringToFrontToolStripMenuItem.Click += new System.EventHandler(this.bringToFrontToolStripMenuItem_Click);
            // 
            // sendToBackToolStripMenuItem
            // 
            this.sendToBackToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_17_16;
            this.sendToBackToolStripMenuItem.Name = "sendToBackToolStripMenuItem";
            resources.ApplyResources(this.sendToBackToolStripMenuItem, "sendToBackToolStripMenuItem");
            this.sendToBackToolStripMenuItem.Click += new System.EventHandler(this.sendToBackToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // alignRightToolStripMenuItem
            // 
            this.alignRightToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_21_16;
            this.alignRightToolStripMenuItem.Name = "alignRightToolStripMenuItem";
            resources.ApplyResources(this.alignRightToolStripMenuItem, "alignRightToolStripMenuItem");
            this.alignRightToolStripMenuItem.Click += new System.EventHandler(this.alignRightToolStripMenuItem_Click);
            // 
            // alignCenterToolStripMenuItem
            // 
            this.alignCenterToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_22_16;
            this.alignCenterToolStripMenuItem.Name = "alignCenterToolStripMenuItem";
            resources.ApplyResources(this.alignCenterToolStripMenuItem, "alignCenterToolStripMenuItem");
            this.alignCenterToolStripMenuItem.Click += new System.EventHandler(this.alignCenterToolStripMenuItem_Click);
            // 
            // alignLeftToolStripMenuItem
            // 
            this.alignLeftToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_23_16;
            this.alignLeftToolStripMenuItem.Name = "alignLeftToolStripMenuItem";
            resources.ApplyResources(this.alignLeftToolStripMenuItem, "alignLeftToolStripMenuItem");
            this.alignLeftToolStripMenuItem.Click += new System.EventHandler(this.alignLeftToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // alignTopToolStripMenuItem
            // 
            this.alignTopToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_25_16;
            this.alignTopToolStripMenuItem.Name = "alignTopToolStripMenuItem";
            resources.ApplyResources(this.alignTopToolStripMenuItem, "alignTopToolStripMenuItem");
            this.alignTopToolStripMenuItem.Click += new System.EventHandler(this.alignTopToolStripMenuItem_Click);
            // 
            // alignMiddleToolStripMenuItem
            // 
            this.alignMiddleToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_26_16;
            this.alignMiddleToolStripMenuItem.Name = "alignMiddleToolStripMenuItem";
            resources.ApplyResources(this.alignMiddleToolStripMenuItem, "alignMiddleToolStripMenuItem");
            this.alignMiddleToolStripMenuItem.Click += new System.EventHandler(this.alignMiddleToolStripMenuItem_Click);
            // 
            // alignBottomToolStripMenuItem
            // 
            this.alignBottomToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_27_16;
            this.alignBottomToolStripMenuItem.Name = "alignBottomToolStripMenuItem";
            resources.ApplyResources(this.alignBottomToolStripMenuItem, "alignBottomToolStripMenuItem");
            this.alignBottomToolStripMenuItem.Click += new System.EventHandler(this.alignBottomToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // spaceHorizontalToolStripMenuItem
            // 
            this.spaceHorizontalToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_20_16;
            this.spaceHorizontalToolStripMenuItem.Name = "spaceHorizontalToolStripMenuItem";
            resources.ApplyResources(this.spaceHorizontalToolStripMenuItem, "spaceHorizontalToolStripMenuItem");
            this.spaceHorizontalToolStripMenuItem.Click += new System.EventHandler(this.spaceHorizontalToolStripMenuItem_Click);
            // 
            // spaceVerticalToolStripMenuItem
            // 
            this.spaceVerticalToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources.Icons_Configurator_24_16;
            this.spaceVerticalToolStripMenuItem.Name = "spaceVerticalToolStripMenuItem";
            resources.ApplyResources(this.spaceVerticalToolStripMenuItem, "spaceVerticalToolStripMenuItem");
            this.spaceVerticalToolStripMenuItem.Click += new System.EventHandler(this.spaceVerticalToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // addETSLabelToObjectToolStripMenuItem
            // 
            this.addETSLabelToObjectToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources._1_ETS;
            this.addETSLabelToObjectToolStripMenuItem.Name = "addETSLabelToObjectToolStripMenuItem";
            resources.ApplyResources(this.addETSLabelToObjectToolStripMenuItem, "addETSLabelToObjectToolStripMenuItem");
            this.addETSLabelToObjectToolStripMenuItem.Click += new System.EventHandler(this.addETSLabelToObjectToolStripMenuItem_Click);
            // 
            // addTextLabelWithObjectNameToolStripMenuItem
            // 
            this.addTextLabelWithObjectNameToolStripMenuItem.Image = global::PulsarCfg.Properties.Resources._10_Text;
            this.addTextLabelWithObjectNameToolStripMenuItem.Name = "addTextLabelWithObjectNameToolStripMenuItem";
            resources.ApplyResources(this.addTextLabelWithObjectNameToolStripMenuItem, "addTextLabelWithObjectNameToolStripMenuItem");
            this.addTextLabelWithObjectNameToolStripMenuItem.Click += new System.EventHandler(this.addTextLabelWithObjectNameToolStripMenuItem_Click);
            // 
            // openBackWork
            // 
            this.openBackWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.openBackWork_DoWork);
            this.openBackWork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.openBackWork_RunWorkerCompleted);
            // 
            // langBackWork
            // 
            this.langBackWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.langBackWork_DoWork);
            this.langBackWork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.langBackWork_RunWorkerCompleted);
            // 
            // autoSaveMess
            // 
            this.autoSaveMess.Interval = 5000;
            this.autoSaveMess.Tick += new System.EventHandler(this.autoSaveMess_Tick);
            // 
            // sysNodeMenu
            // 
            this.sysNodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.duplicate,
            this.toolStripSeparator1,
            this.deleteObjectToolStripMenuItem});
            this.sysNodeMenu.Name = "treeSysMenu";
            resources.ApplyResources(this.sysNodeMenu, "sysNodeMenu");
            // 
            // duplicate
            // 
            this.duplicate.Name = "duplicate";
            resources.ApplyResources(this.duplicate, "duplicate");
            this.duplicate.Click += new System.EventHandler(this.duplicate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // deleteObjectToolStripMenuItem
            // 
            this.deleteObjectToolStripMenuItem.Name = "deleteObjectToolStripMenuItem";
            resources.ApplyResources(this.deleteObjectToolStripMenuItem, "deleteObjectToolStripMenuItem");
            this.deleteObjectToolStripMenuItem.Click += new System.EventHandler(this.deleteObjectToolStripMenuItem_Click);
            // 
            // downloadMenu
            // 
            this.downloadMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportForIOS,
            this.exportForAndroid});
            this.downloadMenu.Name = "downloadMenu";
            resources.ApplyResources(this.downloadMenu, "downloadMenu");
            // 
            // exportForIOS
            // 
            resources.ApplyResources(this.exportForIOS, "exportForIOS");
            this.exportForIOS.Name = "exportForIOS";
            this.exportForIOS.Click += new System.EventHandler(this.exportForIOS_Click);
            // 
            // exportForAndroid
            // 
            resources.ApplyResources(this.exportForAndroid, "exportForAndroid");
            this.exportForAndroid.Name = "exportForAndroid";
            this.exportForAndroid.Click += new System.EventHandler(this.exportForAndroid_Click);
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_statusBar);
            this.Controls.Add(this.toolBar1);
            this.KeyPreview = true;
            this.Name = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.TextChanged += new System.EventHandler(this.Form1_TextChanged);
            this.Click += new System.EventHandler(this.Form1_Click);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Flash)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.interface_tab.ResumeLayout(false);
            this.system_tab.ResumeLayout(false);
            this.exportMenu.ResumeLayout(false);
            this.treeSysMenu.ResumeLayout(false);
            this.treeUIMenu.ResumeLayout(false);
            this.sysNodeMenu.ResumeLayout(false);
            this.downloadMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
