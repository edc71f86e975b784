/*
 * Startup and tree-building part of the main configurator window. The constructor reads per-user
 * registry values, loads or creates the cfgPath.xml index, builds the status bar, loads the Flash
 * preview and the delegates shared with the component classes, then starts the update check. The
 * update check calls back into CheckApplicationVersion and WriteUpdateInfo, which may show a
 * dialog, download a ZIP and run its setup.exe. populateTree rebuilds the system tree and the UI
 * tree from the loaded configuration XML, using AddSysNode, AddUINode and the two
 * post-initialization passes in that order. setLanguage runs a background worker and then
 * retranslates the trees through updateLanguageForNode.
 */
#region Using directives

using commComponents;
using commComponents.CustomAttributes;
using Microsoft.Win32;
using PulsarCfg.Properties;
using sysComponents;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using UIComponents;
using UndoMethods;

#endregion
namespace PulsarCfg
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region base
        /// <summary>
        /// Setup order matters: the registry values, the cfgPath.xml document and flashCfgFile
        /// exist before InitializeComponent, and the status bar panels, texts and Flash are ready
        /// before the delegates are handed to selected_page and the update check starts.
        /// </summary>
        public Form1()
        {
            current_instance = "";
            // The Flash movie is looked up beside the working directory, not inside it; e.g.
            // working directory C:\App\bin gives C:\App\pianta\Base.swf.
            swfPath = Directory.GetParent(Directory.GetCurrentDirectory()).ToString() + Path.DirectorySeparatorChar + "pianta" + Path.DirectorySeparatorChar + "Base.swf";
            regPath = @"Software\ElteNia\Configurator";
            last_ver_checked = "";
            #region localDir and path.xml
            if (!Directory.Exists(localDir))
            {
                Directory.CreateDirectory(localDir);
            }
            // Any registry failure is swallowed here, so the GUID, last-use time, last checked
            // version and block flag keep whatever values they had before this block.
            try
            {
                start_up_time = DateTime.Now;
                //registrazione di GUID unico per l'installazione
                RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath);
                // The GUID is created only the first time for this Windows user and stored back
                // under regPath, so later starts read the same value.
                object m_guid = key.GetValue("GUID");
                if (m_guid != null)
                {
                    my_guid = key.GetValue("GUID").ToString();
                }
                else
                {
                    my_guid = Guid.NewGuid().ToString();
                    key.SetValue("GUID", my_guid);
                }
                // A missing or unparsable LastUse value falls back to the current start time, so
                // last_use_time is always set when the key opens.
                object last_use_time_guid = key.GetValue("LastUse");
                if (last_use_time_guid != null)
                {
                    try
                    {
                        last_use_time = DateTime.Parse(key.GetValue("LastUse").ToString());
                    }
                    catch
                    {
                        last_use_time = start_up_time;
                    }
                }
                else
                {
                    last_use_time = start_up_time;
                }
                if (key.GetValue("LastVersionChecked") != null) 
                {
                    last_ver_checked = key.GetValue("LastVersionChecked").ToString();
                }
                if (key.GetValue("BlockCheckVersion") != null)
                {
                    // Convert.ToBoolean accepts only "True"/"False" text (any case); any other
                    // stored text throws and lands in the outer catch.
                    block_check_ver = Convert.ToBoolean(key.GetValue("BlockCheckVersion").ToString());
                }
            }
            catch
            {
            }
            //caricamento file di configurazione associazione cfgFile<->sessioneUtente            
            commComponents.commonDefs.main_form = this;
            // cfgPath.xml holds the link between configuration files and user sessions; when it is
            // absent, an empty cfg_files document is written so later loads always find a valid
            // file.
            string fileCheck = localDir + "\\" + "cfgPath.xml";
            mRecreateAllExecutableResources();
            pathFile = new System.Xml.XmlDocument();
            if (File.Exists(fileCheck))
            {
                pathFile.Load(fileCheck);
            }
            else
            {
                pathFile.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?><cfg_files></cfg_files>");
                pathFile.Save(fileCheck);
            }
            #endregion
            //istanziazione della classe XML del Flash, m_statusBar per la barra inferiore e oggetto genitore form
            flashCfgFile = new cfgXml(this);
            // flashCfgFile reports node changes to flash_cfg_NodeChanged through this delegate.
            flashCfgFile.nodeAction = new cfgXml.nodeActionDetected(flash_cfg_NodeChanged);
            //dichiarazioni classi finestre modali
            formOpen = new Open(this);
            formOpen.Closed += new EventHandler(formOpen_Closed);
            formNew = new ProjectWizard(this);
            InitializeComponent();
            //cambio carattere generale in base alla presenza 
            if (commComponents.Utilities.IsFontInstalled(this, "Arial Unicode MS"))
            {
                this.Font = new Font("Arial Unicode MS", this.Font.Size);
            }
            //massimizzo la finestra
            this.WindowState = FormWindowState.Maximized;
            //inserimento del Flash nel panel
            this.Flash.Visible = false;
            panel1.child = this.Flash;
            panel1.Refresh();
            //inizializzazioni intefaccia di editing
            for (int m = 2; m < this.toolBar1.Buttons.Count; m++)
            {
                // Only buttons from index 2 on are disabled until a project is loaded; the first
                // two stay usable.
                this.toolBar1.Buttons[m].Enabled = false;
            }

            this.Text = applName;
            this.propertyGrid1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);

            // The first panel shows server state and keeps a bool in Tag, here false to match the
            // "not running" text and icon.
            StatusBarPanel panel = new StatusBarPanel();
            panel.Text = MyResources.BottomPanel_server_not_running;
            panel.Icon = MyResources.server_off;
            panel.AutoSize = StatusBarPanelAutoSize.Contents;
            panel.Tag = false;
            
            StatusBarPanel panel2 = new StatusBarPanel();
            panel2.Text = "";
            panel2.AutoSize = StatusBarPanelAutoSize.Contents;

            StatusBarPanel panel3 = new StatusBarPanel();
            panel3.Text = "";
            // Spring makes this empty panel take up the remaining width, which pushes the language
            // panel to the right edge.
            panel3.AutoSize = StatusBarPanelAutoSize.Spring;
            
            StatusBarPanel panel4 = new StatusBarPanel();
            panel4.Text = MyResources.Language_name;
            panel4.Icon = new Icon(MyResources.flag, 24, 20);
            panel4.AutoSize = StatusBarPanelAutoSize.Contents;
            // The language panel is marked by the string "language" in Tag, not by its position.
            panel4.Tag = "language";

            // Add order fixes the panel indexes: 0 server state, 1 and 2 free text, 3 language.
            m_statusBar.Panels.Add(panel);
            m_statusBar.Panels.Add(panel2);
            m_statusBar.Panels.Add(panel3);
            m_statusBar.Panels.Add(panel4);
            //aggiorna i testi nell'interfaccia
            updateTextForInterface();
            reloadResourcesSysAndUI();

            loadFlash();

            //inizializzazione delegati alle interfacce utente per le classi base
            this.m_call_delegate = new d_Call(proxy.Call);
            // These delegates are the only path through which component objects reach the Flash
            // proxy, refresh the property grid, search the project and validate files;
            // setDelegatesToUIComp hands the same set to every object built later.
            this.m_refresh_delegate = new d_Refresh(this.PropertyGridRefresh);
            this.m_searchObjByType_delegate = new d_searchObjByType(this.getObjectsInProjectsOfType);
            this.m_validateNewFile_delegate = new d_validateNewFile(flashCfgFile.validateNewFile);
            
            selected_function = new Function_class();
            selected_page = new Pagina_class();
            // The page created here gets no working directory (null), unlike objects built through
            // setDelegatesToUIComp, which get currentDir.
            selected_page.initWithDelegate(this.m_call_delegate, this.m_refresh_delegate, this.m_validateNewFile_delegate, this.m_searchObjByType_delegate, m_searchCommandDescs_delegate, m_searchStatusDescs_delegate, null);

            //inizializzazione lista selezione copia incolla oggetti
            selected_objs = new List<UIflashObj>();
            obj_to_copy_bis = new List<object>();

            try
            {
                // CheckForUpdate gets the running assembly version plus two callbacks:
                // WriteUpdateInfo for download progress and CheckApplicationVersion for the
                // version found. Any failure while starting the check is ignored, so the
                // application starts without it.
                checkClass = new CheckForUpdate(Assembly.GetExecutingAssembly().GetName().Version, WriteUpdateInfo, CheckApplicationVersion);
                checkClass.OnDownloadXml();
            }
            catch
            {

            }
            this.Visible = false;            
            // The undo and redo buttons follow the singleton manager's stacks through these
            // events, enabled while the matching stack has items.
            UndoRedoManager.Instance().RedoStackStatusChanged += new UndoRedoManager.OnStackStatusChanged(Form1_RedoStackStatusChanged);
            UndoRedoManager.Instance().UndoStackStatusChanged += new UndoRedoManager.OnStackStatusChanged(Form1_UndoStackStatusChanged);
        }

        void Form1_UndoStackStatusChanged(bool hasItems)
        {
            undoBtn.Enabled = hasItems;
        }

        void Form1_RedoStackStatusChanged(bool hasItems)
        {
            redoBtn.Enabled = hasItems;
        }

        /// <summary>
        /// Can be called from the update-check thread; it re-invokes itself on the UI thread before
        /// building the dialog. Choosing Yes in the dialog starts the ZIP download through
        /// saveZipFile.
        /// </summary>
        public void showVersionDialog(DownloadedVersionInfo version_info)
        {
            try
            {
                
                if (this.InvokeRequired)
                {
                    showDialogVersDel del = new showDialogVersDel(showVersionDialog);
                    this.Invoke(del, new object[1] { version_info });
                }
                else
                {
                    VersionMessage m = new VersionMessage(version_info.latestVersion.ToString(), version_info.releaseNotes, regPath);
                    m.TopMost = true;
                    // The dialog also gets regPath, and its result decides whether the download
                    // starts.
                    if (m.ShowDialog(this) == DialogResult.Yes)
                    {
                        saveZipFile();
                    }
                }
        }
            catch
            {
        }
    }
        /// <summary>
        /// The dialog is shown only when a newer version is reported and either that version
        /// differs from LastVersionChecked or blocking is off. Example: running 1.2 with latest
        /// 1.3, last checked "1.3" and block on gives no dialog; latest 1.4 shows it.
        /// </summary>
        public void CheckApplicationVersion(DownloadedVersionInfo version_info)
    {
        try
        {
                if (version_info.latestVersion != null && Assembly.GetExecutingAssembly().GetName().Version < version_info.latestVersion)
                {
                    if ((last_ver_checked != version_info.latestVersion.ToString()) || (!block_check_ver))
                    {
                        showVersionDialog(version_info);
                    }
                }
        }
        catch
        {
            
        }
        }
        /// <summary>
        /// Runs on the UI thread. The chosen path is kept in installer_path, because
        /// WriteUpdateInfo opens that file once the download reports completion.
        /// </summary>
        private void saveZipFile()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new executeUIAction(saveZipFile));
            }
            else
            {
                SaveFileDialog sfd1 = new SaveFileDialog();
                sfd1.FileName = "thebencfg.zip";
                sfd1.DefaultExt = "*.zip";
                sfd1.Filter = "ZIP files|*.zip|" + MyResources.Tutti_i_file + " (*.*)|*.*";
                sfd1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (sfd1.ShowDialog() == DialogResult.OK)
                {
                    installer_path = sfd1.FileName;
                    checkClass.FileDownload(sfd1.FileName);
                }
            }
        }
        /// <summary>
        /// Progress callback from CheckForUpdate: the progress window is created on the first call,
        /// every value other than 200 is shown as a percentage, and 200 means the download ended.
        /// </summary>
        public void WriteUpdateInfo(string msg, short progress)
                {
            if (m_download_updates == null)
            {
                m_download_updates = new ProgressMessage();
                m_download_updates.openWindow();
            }
            if (progress != 200)
            {
                m_download_updates.reportProgress("Download... " + progress + "%");
            }
            else
            {
                m_download_updates.closeWindow();
                // On the final call a non-empty msg is an error text; an empty msg means the ZIP
                // at installer_path is ready to install.
                if (msg != "")
                {
                    MessageBox.Show(msg, MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (MessageBox.Show(MyResources.Downl_comp, MyResources.MessageBox_warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        string tempDir = Path.GetTempPath();
                        // Every entry is unpacked into the system temp folder, overwriting older
                        // files, and setup.exe is expected at the top level of the archive.
                        using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(installer_path))
                        {
                            zip.ExtractAll(tempDir,Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                            if(File.Exists(tempDir+Path.DirectorySeparatorChar+"setup.exe"))
                            {
                                Application.Exit();
                                Thread.Sleep(5000);
                                Process setup_process=new Process();
                                setup_process.StartInfo.FileName=tempDir+Path.DirectorySeparatorChar+"setup.exe";
                                setup_process.Start();
                            }
                            else
                            {
                                MessageBox.Show("Setup.exe not found.", MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region utilita
        /// <summary>
        /// Returns system-tree objects first, then UI-tree objects. Group strings that are null,
        /// empty or shorter than five characters return an empty list without searching.
        /// </summary>
        public List<IKNXObj> getObjectsByGroup(string knxGroup)
        {
            List<IKNXObj> my_list = new List<IKNXObj>();
            if (knxGroup != null && knxGroup != "" && knxGroup.Length >= 5)
            {
                this.searchObjectsByGroup(this.treeViewSystem.Nodes[0], knxGroup, ref my_list, true);
                this.searchObjectsByGroup(this.treeView1.Nodes[0], knxGroup, ref my_list, false);
            }
            return my_list;
        }

        /// <summary>
        /// Depth-first walk from nodeToCheck. isSystem picks the tag type accepted: SysGenericObj
        /// in the system tree, UIflashObj in the UI tree. Matches are appended to the caller's
        /// list.
        /// </summary>
        private void searchObjectsByGroup(TreeNode nodeToCheck, string knxGroup, ref List<IKNXObj> objList, bool isSystem)
        {
            if (nodeToCheck.Tag != null)
            {
                if (isSystem)
                {
                    if (nodeToCheck.Tag is SysGenericObj && ((IKNXObj)nodeToCheck.Tag).HasKNXGroup(knxGroup))
                    {
                        objList.Add((IKNXObj)nodeToCheck.Tag);
                    }
                }
                else
                {
                    if (nodeToCheck.Tag is UIflashObj && ((IKNXObj)nodeToCheck.Tag).HasKNXGroup(knxGroup))
                    {
                        objList.Add((IKNXObj)nodeToCheck.Tag);
                    }
                }
            }
            foreach (TreeNode node in nodeToCheck.Nodes)
            {
                searchObjectsByGroup(node, knxGroup, ref objList, isSystem);
            }
        }
        #endregion

        #region callbacks per oggetti interfaccia
        /// <summary>
        /// Searches only the system tree under sysNode, whatever in_sys says. Type matching is
        /// exact, so subclasses of the requested type are not found.
        /// </summary>
        public List<object> getObjectsInProjectsOfType(Type type, bool in_sys)
        {
            List<object> found = new List<object>();
            if (type != null)
            {
                // Intercom accounts are not tree nodes of their own: the first SysPBX found
                // supplies its users list, which replaces the search result.
                if (type == typeof(SysIntercomAccount))
                {
                    searchObjectsInProjectIteration(ref found, typeof(SysPBX), this.sysNode);
                    if (found != null && found.Count > 0)
                    {
                        List<SysIntercomAccount> users = ((SysPBX)found[0]).users;
                        found = new List<object>();
                        foreach (SysIntercomAccount sia in users)
                        {
                            found.Add(sia);
                        }
                    }
                }
                else if (type == typeof(SysIntercomDevice))
                {
                    // Same as above for intercom devices, taken from the first SysPBX's devices
                    // list; with no PBX in the tree the result stays empty.
                    searchObjectsInProjectIteration(ref found, typeof(SysPBX), this.sysNode);
                    if (found != null && found.Count > 0)
                    {
                        List<SysIntercomDevice> devices=((SysPBX)found[0]).devices;
                        found = new List<object>();
                        foreach (SysIntercomDevice sic in devices)
                        {
                            found.Add(sic);
                        }
                    }
                }
                else
                {
                    searchObjectsInProjectIteration(ref found, type, this.sysNode);
                }
            }
            return found;
        }

        /// <summary>
        /// Adds node's own tag when its runtime type equals type, then checks each child's tag and
        /// recurses into children that have children of their own.
        /// </summary>
        private void searchObjectsInProjectIteration(ref List<object> found, Type type, TreeNode node)
        {
            if (node.Tag!=null && node.Tag.GetType() == type)
            {
                found.Add(node.Tag);
                
            }

            foreach (TreeNode tn in node.Nodes)
            {
                if (tn.Tag != null && tn.Tag.GetType() == type)
                {
                    found.Add(tn.Tag);
                }

                if (tn.Nodes.Count > 0)
                {
                    searchObjectsInProjectIteration(ref found, type, tn);
                }
            }
        }
        /// <summary>
        /// Gives a component the form's shared delegates and the current project directory; it is
        /// called before each object's init, so init can already use them.
        /// </summary>
        public void setDelegatesToUIComp(GenericComponent obj)
        {
            obj.initWithDelegate(this.m_call_delegate, this.m_refresh_delegate, this.m_validateNewFile_delegate, this.m_searchObjByType_delegate, m_searchCommandDescs_delegate, m_searchStatusDescs_delegate, currentDir);
        }
        #endregion
        public TreeNode retrieveSelNode()
        {
            return this.currSelTnNode;
        }

        /// <summary>
        /// Runs only when the wizard set a project type. It clears the current objects, points
        /// fileCfgLoaded at cfg.xml in the new project directory, builds a fresh configuration and
        /// trees, then sends the directory and a "go" call to the Flash proxy.
        /// </summary>
        public void WizardCompleted()
        {
            if (formNew.type != null)
            {
                this.cancAllObj();
                
                fileCfgLoaded = Form1.currentDir + @"\" + "cfg.xml";
                flashCfgFile.newCfg();
                populateTree();
                this.proxy.Call(@"setCurrentDir", new object[] { Form1.currentDir });
                this.proxy.Call("go", new object[] { });//home quando finito caricamento pagine
            }
        }

        /// <summary>
        /// Rebuilds both trees from flashCfgFile, always on the UI thread. The system tree is built
        /// and post-initialized first, then the UI tree, and the undo history is cleared at the end
        /// so loading can't be undone.
        /// </summary>
        public void populateTree()
        {
            // Asks the form: under Mono a control whose handle is not made yet (the unseen System
            // tab) never reports InvokeRequired, and the tree would be filled off the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new executeUIAction(populateTree));
            }
            else
            {
                // Global ETS node and command descriptions are reset so that objects created below
                // register theirs from scratch.
                commonDefs.ets_node = null;
                commonDefs.commandDescs = new Dictionary<string, GenericCommandDesc>();

                // The subgroup table maps a system XML element name to its grouping node; it must
                // be empty before AddSysNode runs or nodes from the old tree would be reused.
                if (this.available_sysNode_subgroups == null)
                {
                    this.available_sysNode_subgroups = new Hashtable();
                }
                this.available_sysNode_subgroups.Clear();

                this.treeViewSystem.Nodes.Clear();

                object[] my_Sys_data;

                // Entry [1] of an availableSysTypes value is the display name; "System" falls back
                // to a literal when it is not registered.
                if (this.availableSysTypes.ContainsKey("System"))
                {
                    my_Sys_data = (object[])this.availableSysTypes["System"];
                    sysNode = new TreeNode(my_Sys_data[1].ToString());
                }
                else
                {
                    sysNode = new TreeNode("System");
                }
                sysNode.ImageIndex = this.treeViewIcons.Images.IndexOfKey("system");
                    sysNode.SelectedImageIndex = sysNode.ImageIndex;
                    sysNode.Name = "System";
                    SysComp sys_comp = new SysComp();
                    sysNode.Tag = sys_comp;
                    sysNode.ImageKey="system_icon";
                    sysNode.SelectedImageKey="system_icon";
                    // The root SysComp gets its delegates before init, because init reads the
                    // SysConfiguration node and may need them.
                    sys_comp.checkRestrictedObjects_Del = new commComponents.d_CheckRestrictedObjects(this.checkRestrictedObjects);
                    sys_comp.searchObjByType = this.m_searchObjByType_delegate;
                    sys_comp.propEditorRefresh = this.m_refresh_delegate;
                    sys_comp.searchCommandDescs = this.m_searchCommandDescs_delegate;
                    sys_comp.init(this.flashCfgFile.SysConfiguration, currentDir);
                    sys_comp.tr_node=sysNode;
                    this.treeViewSystem.Nodes.Add(sysNode);
                    // All system objects are created here; only after every node exists does
                    // SysPostInitialization let each object finish work that depends on the
                    // others.
                    AddSysNode(this.flashCfgFile.SysConfiguration);
                this.SysPostInitialization(treeViewSystem.Nodes);
                sysNode.Expand();
                selected_function = null;
                selected_obj = null;
                selected_page = null;
                treeView1.Nodes.Clear();
                // The UI root label is the window title text after the first '-', e.g. "Cfg -
                // MyProject" gives " MyProject"; the title must contain a '-' at this point or the
                // index fails.
                treeView1.Nodes.Add(new TreeNode(this.Text.Split('-')[1]));
                TreeNode curr_node = treeView1.Nodes[0];
                AddUINode(this.flashCfgFile.UIConfiguration, curr_node);

                home = new Home();
                curr_node.Tag = home;
                curr_node.ImageKey = "UI_home";
                curr_node.SelectedImageKey = "UI_home";
                // Selects the first function under the root, so the configuration is expected to
                // hold at least one function.
                this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0];
                this.treeView1.ExpandAll();
                // Runs on the system tree, not the UI tree: system objects are told the UI tree
                // has been loaded.
                this.UIPostInitialization(this.treeViewSystem.Nodes);
                UndoRedoManager.Instance().Clear();
            }
        }

        /// <summary>
        /// Every child of inXmlNode is visited recursively, but only elements with an "index"
        /// attribute and a registered type become visible nodes, and they are placed under group
        /// nodes of sysNode, not under their XML parent. Privileges elements and their subtrees are
        /// skipped.
        /// </summary>
        private void AddSysNode(XmlNode inXmlNode)
        {

            XmlNode subXmlNode;
            TreeNode subTreeNode;
            XmlNodeList nodeList;
            int i = 0;

            if (inXmlNode.HasChildNodes)
            {
                nodeList = inXmlNode.ChildNodes;
                for (i = 0; i <= nodeList.Count - 1; i++)
                {
                    subXmlNode = inXmlNode.ChildNodes[i];
                    if (subXmlNode.Name != "Privileges")
                    {
                        subTreeNode = new TreeNode(subXmlNode.Name);
                        // Tree node names take the form element|index, e.g. "Light|3", which keeps
                        // nodes of the same element distinct.
                        if (subXmlNode.Attributes["index"] != null)
                        {
                            subTreeNode.Name = subXmlNode.Name + "|" + subXmlNode.Attributes["index"].Value;
                            SysGenericObj new_obj = null;
                            if (this.availableSysTypes.ContainsKey(subXmlNode.Name))
                            {
                                // The type entry is read positionally: [0] object Type, [1]
                                // display name, [2] group key, [3] group text, [4] group image
                                // prefix.
                                object[] my_Sys_data = (object[])this.availableSysTypes[subXmlNode.Name];
                                TreeNode subGrp_node = null;
                                TreeNode grp_node = null;
                                // One grouping node per element name is kept for the whole load;
                                // it is created here but not yet added to the tree.
                                if (!this.available_sysNode_subgroups.ContainsKey(subXmlNode.Name))
                                {
                                    subGrp_node = new TreeNode();
                                    subGrp_node.Name = my_Sys_data[2].ToString() + "_grouping";
                                    subGrp_node.ImageIndex = this.treeViewIcons.Images.IndexOfKey(((Type)my_Sys_data[0]).FullName);
                                    subGrp_node.SelectedImageIndex = subGrp_node.ImageIndex;
                                    subGrp_node.Text = my_Sys_data[1].ToString();
                                    this.available_sysNode_subgroups.Add(subXmlNode.Name, subGrp_node);
                                }
                                else
                                {
                                    subGrp_node = (TreeNode)this.available_sysNode_subgroups[subXmlNode.Name];
                                }
                                // Group nodes are direct children of sysNode, found by the group
                                // key; several element types can share one group.
                                if (!this.sysNode.Nodes.ContainsKey(my_Sys_data[2].ToString()))
                                {
                                    grp_node = new TreeNode();
                                    grp_node.Name = my_Sys_data[2].ToString();
                                    grp_node.ImageIndex = this.treeViewIcons.Images.IndexOfKey(my_Sys_data[4] + "_img");
                                    grp_node.SelectedImageIndex = grp_node.ImageIndex;
                                    grp_node.Text = my_Sys_data[3].ToString();
                                    this.sysNode.Nodes.Add(grp_node);
                                }
                                else
                                {
                                    grp_node = this.sysNode.Nodes.Find(my_Sys_data[2].ToString(), false)[0];
                                }
                                // The object gets its delegates and tree node before init, so init
                                // can already reach them.
                                new_obj = (SysGenericObj)GetNewObject((Type)my_Sys_data[0]);
                                string labelRes = ((XmlElement)subXmlNode).GetAttribute("label");
                                if (labelRes != null)
                                {
                                    subTreeNode.Text = my_Sys_data[1] + " - " + labelRes;
                                }
                                else
                                {
                                    subTreeNode.Text = my_Sys_data[1] + " - ";
                                }
                                subTreeNode.ImageIndex = this.treeViewIcons.Images.IndexOfKey(((Type)my_Sys_data[0]).FullName);
                                subTreeNode.SelectedImageIndex = subTreeNode.ImageIndex;
                                this.setDelegatesToUIComp(new_obj);
                                new_obj.tr_node=subTreeNode;
                                new_obj.init(subXmlNode, currentDir);
                                
                                subTreeNode.Tag = new_obj;
                                // The first object of a type goes straight under the group and is
                                // remembered in the grouping node's Tag. The second moves that
                                // first one and itself under the grouping node, which is then
                                // added to the group. From the third on they go into the grouping
                                // node directly.
                                if (subGrp_node.Nodes.Count == 0)
                                {
                                    if (subGrp_node.Tag == null)
                                    {
                                        subGrp_node.Tag = subTreeNode;
                                        grp_node.Nodes.Add(subTreeNode);
                                    }
                                    else
                                    {
                                        grp_node.Nodes.Remove((TreeNode)subGrp_node.Tag);
                                        subGrp_node.Nodes.Add((TreeNode)subGrp_node.Tag);
                                        subGrp_node.Tag = null;
                                        subGrp_node.Nodes.Add(subTreeNode);
                                        grp_node.Nodes.Add(subGrp_node);
                                    }
                                }
                                else
                                {
                                    subGrp_node.Nodes.Add(subTreeNode);
                                }
                                subGrp_node.Collapse();
                                grp_node.Expand();

                                // Creating a PBX makes the global privileges, if any, reload the
                                // PBX user list.
                                if (new_obj is SysPBX && commonDefs.privileges != null)
                                {
                                    commonDefs.privileges.initPbxUsers();
                                }
                            }
                        }
                        else
                        {
                            subTreeNode.Name = subXmlNode.Name;
                        }
                        // The recursion also runs for indexed objects, so nested indexed elements
                        // become objects of their own in the group layout.
                        AddSysNode(subXmlNode);
                    }
                }
            }
        }
        /// <summary>
        /// Calls updateAfterSystemLoadFinished on every node whose tag type derives directly from
        /// SysGenericObj; deeper subclasses are skipped by the BaseType test.
        /// </summary>
        private void SysPostInitialization(TreeNodeCollection nodes)
        {
            foreach (TreeNode mTn in nodes)
            {
                if(mTn.Tag!= null && mTn.Tag.GetType().BaseType == typeof(SysGenericObj))
                {
                    SysGenericObj m_sysobj = (SysGenericObj)mTn.Tag;
                    m_sysobj.updateAfterSystemLoadFinished();
                }
                SysPostInitialization(mTn.Nodes);
            }
        }
        /// <summary>
        /// Same walk and the same direct-subclass test as SysPostInitialization, calling
        /// updateAfterUILoadFinished instead.
        /// </summary>
        private void UIPostInitialization(TreeNodeCollection nodes)
        {
            foreach (TreeNode mTn in nodes)
            {
                if (mTn.Tag != null && mTn.Tag.GetType().BaseType == typeof(SysGenericObj))
                {
                    SysGenericObj m_sysobj = (SysGenericObj)mTn.Tag;
                    m_sysobj.updateAfterUILoadFinished();
                }
                UIPostInitialization(mTn.Nodes);
            }
        }
        /// <summary>
        /// Tree depth decides the role: level 1 is a function, level 2 a page, level 3 a UI object.
        /// Recursion stops below level 3. Functions, pages and registered objects must carry a
        /// "label" attribute.
        /// </summary>
        private void AddUINode(XmlNode inXmlNode, TreeNode inTreeNode)
        {

            XmlNode subXmlNode;
            TreeNode subTreeNode;
            XmlNodeList nodeList;
            int i = 0;

            if (inXmlNode.HasChildNodes)
            {
                nodeList = inXmlNode.ChildNodes;
                for (i = 0; i <= nodeList.Count - 1; i++)
                {
                    subXmlNode = inXmlNode.ChildNodes[i];
                    subTreeNode = new TreeNode(subXmlNode.Name);
                    // The node is attached before its Level or Parent is read; a detached node
                    // would report level 0 and no parent.
                    inTreeNode.Nodes.Add(subTreeNode);
                    if (subXmlNode.Attributes["index"] != null)
                    {
                        subTreeNode.Name = subXmlNode.Name + "|" + subXmlNode.Attributes["index"].Value;
                        UIflashObj new_obj = null;
                        if (this.availableUITypes.ContainsKey(subXmlNode.Name))
                        {
                            object[] my_ui_data = (object[])this.availableUITypes[subXmlNode.Name];
                            new_obj = (UIflashObj)GetNewObject((Type)my_ui_data[0]);
                            // Registered UI objects are level-3 nodes whose parent tag is the
                            // Pagina_class set one recursion earlier; its page and function
                            // indexes are passed to init.
                            subTreeNode.Text = my_ui_data[1] + " - " + subXmlNode.Attributes["label"].Value;
                            subTreeNode.ImageIndex = this.treeViewIcons.Images.IndexOfKey(((Type)my_ui_data[0]).FullName);
                            subTreeNode.SelectedImageIndex = subTreeNode.ImageIndex;
                            Pagina_class pag_cl = (Pagina_class)subTreeNode.Parent.Tag;
                            this.setDelegatesToUIComp(new_obj);
                            new_obj.tr_node = subTreeNode;
                            new_obj.init(subXmlNode, pag_cl.m_index, pag_cl.m_funct_index);
                            subTreeNode.Tag = new_obj;
                        }
                    }
                    else
                    {
                        subTreeNode.Name = subXmlNode.Name;
                    }
                    // For level 1 and level 2 the Tag set above is replaced by a function or page
                    // object, and the text is rebuilt from the label.
                    if (subTreeNode.Level == 1)
                    {
                        subTreeNode.Text = PulsarCfg.Properties.MyResources.Function_description + " - " + subXmlNode.Attributes["label"].Value;
                        Function_class f_cl = new Function_class();
                        this.setDelegatesToUIComp(f_cl);
                        f_cl.init(subXmlNode);
                        subTreeNode.Tag = f_cl;
                        // The function's act flag selects the enabled or disabled icon.
                        if (f_cl.act)
                        {
                            subTreeNode.ImageIndex = this.treeViewIcons.Images.IndexOfKey("function_enabled");
                            subTreeNode.SelectedImageIndex = subTreeNode.ImageIndex;
                        }
                        else
                        {
                            subTreeNode.ImageIndex = this.treeViewIcons.Images.IndexOfKey("function_disabled");
                            subTreeNode.SelectedImageIndex = subTreeNode.ImageIndex;
                        }
                        f_cl.tr_node = subTreeNode;
                    }
                    if (subTreeNode.Level == 2)
                    {
                        subTreeNode.Text = page_description + " - " + subXmlNode.Attributes["label"].Value;
                        subTreeNode.ImageIndex = this.treeViewIcons.Images.IndexOfKey(typeof(Pagina_class).FullName);
                        subTreeNode.SelectedImageIndex = subTreeNode.ImageIndex;
                        Pagina_class p_cl = new Pagina_class();
                        this.setDelegatesToUIComp(p_cl);
                        Function_class parent_f = (Function_class)subTreeNode.Parent.Tag;
                        // A page needs its parent function's index, so the function Tag must
                        // already be set on the parent.
                        p_cl.init(subXmlNode, parent_f._index);
                        p_cl.tr_node = subTreeNode;
                        subTreeNode.Tag = p_cl;
                    }
                    if (subTreeNode.Level < 3)
                    {
                        this.AddUINode(subXmlNode, subTreeNode);
                    }
                }
            }
        }
        //setta il linguaggio per l'worker che genera le risorse e le traduce
        //parte di generazione delle risorse nel thread a parte
        public void setLanguage(string lang)
        {
            // Culture is per-thread, so it is set here for the UI thread and again in the worker's
            // DoWork.
            CultureInfo lang_culture = new CultureInfo(lang);
            Thread.CurrentThread.CurrentCulture = lang_culture;
            Thread.CurrentThread.CurrentUICulture = lang_culture;
            curr_lang = lang;

            // The wait dialog stays open until langBackWork_RunWorkerCompleted closes it.
            wait = new WaitDialog();
            wait.Owner = this;
            wait.Show(this);
            langBackWork.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and only updates the open dialogs and helper windows; the
        /// trees and the main window are updated on completion.
        /// </summary>
        private void langBackWork_DoWork(object sender, DoWorkEventArgs e)
        {
            CultureInfo lang_culture = new CultureInfo(curr_lang);
            Thread.CurrentThread.CurrentCulture = lang_culture;
            Thread.CurrentThread.CurrentUICulture = lang_culture;

            Thread.Sleep(500);

            formOpen.UpdateForLanguage();
            formNew.UpdateForLanguage();
            
            // The ETS editor and the download form may not exist yet, so each is updated only when
            // present.
            if (commonDefs.ets_editor != null)
            {
                commonDefs.ets_editor.UpdateForLanguage();
            }
            if (m_download_form != null)
            {
                m_download_form.updateCulture(lang_culture, lang_culture);
            }
        }

        /// <summary>
        /// Reloads resources and texts in the new culture, retranslates both trees and the property
        /// grid, then closes the wait dialog.
        /// </summary>
        private void langBackWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //questa parte viene eseguita nuovamente dopo il thread di secondo piano
            reloadResourcesSysAndUI();
            updateTextForInterface();
            updateLanguageForTrees();
            PropertyGridRefresh();

            wait.Close();

            //al termine dei caricamenti chiedi se si vuole salvare il linguaggio corrente come preferito
            DialogResult save_lang =
                                    MessageBox.Show(MyResources.MessageBox_change_lang,
                                                    MyResources.Risorsa_esistente_caption,
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question,
                                                    MessageBoxDefaultButton.Button2);
            // The dialog defaults to No. Only Yes stores the current UI culture tag (e.g. "it-IT")
            // as PreferredLang under regPath.
            if (save_lang == DialogResult.Yes)
            {
                RegistryKey sKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath);
                sKey.SetValue("PreferredLang", System.Threading.Thread.CurrentThread.CurrentUICulture.IetfLanguageTag);
            }
        }

        /// <summary>
        /// Recursive retranslation. Tagged nodes update themselves through reflection; untagged
        /// group nodes get their text from resources or the type table, and every child is then
        /// visited.
        /// </summary>
        private void updateLanguageForNode(TreeNode nd)
        {
            object dummy = nd.Tag;
            if (dummy != null)
            {
                try
                {
                    // If either method is missing, GetMethod returns null and Invoke throws into
                    // the empty catch; a missing updateNodeText also skips generateCommandDescs.
                    dummy.GetType().GetMethod("updateNodeText").Invoke(dummy, null);
                    dummy.GetType().GetMethod("generateCommandDescs").Invoke(dummy, null);
                }
                catch
                {
                }
            }
            else
            {
                // Untagged nodes at level 0 or 1 are group nodes; their text comes from the
                // SysComp resources named <namespace>.Resources.SysComp in SysComp's assembly.
                if (nd.Level <= 1)
                //Per gli oggetti di Sistema e Ingressi vado a prendermi la rispettiva traduzione in base al config DLL
                {
                    Type curr_type = typeof(SysComp);
                    ResourceManager manager = new ResourceManager(curr_type.Namespace + ".Resources." + curr_type.Name, curr_type.Assembly);
                    if (nd.Nodes.Count > 0)
                    {
                        TreeNode child_node = nd.FirstNode;
                        // When the first child is itself an untagged grouping node, its first
                        // child stands in as the sample object.
                        if (child_node.Tag == null)
                        {
                            if (child_node.Nodes.Count > 0)
                            {
                                dummy = child_node.Nodes[0].Tag;
                            }
                        }
                        else
                        {
                            dummy = nd.FirstNode.Tag;
                        }
                        if (dummy is SysGenericObj)
                        {
                            if (((SysGenericObj)dummy).GetAttributes() != null && ((SysGenericObj)dummy).GetAttributes().Count > 0)
                            {
                                if (((SysGenericObj)dummy).GetAttributes()[0] is UIComponentPriority)
                                {
                                    // The group number in the sample's first attribute builds the
                                    // key, e.g. group 2 reads "group_2_description"; no text
                                    // change when that attribute is not UIComponentPriority.
                                    nd.Text = manager.GetString("group_" + ((UIComponentPriority)((SysGenericObj)dummy).GetAttributes()[0]).group.ToString() + "_description");
                                }
                            }
                        }
                        else
                        {
                            // Without a system object sample, the key is the node's own name plus
                            // "_description".
                            nd.Text = manager.GetString(nd.Name + "_description");
                        }
                    }
                    else
                    {
                        nd.Text = manager.GetString(nd.Name+"_description");
                    }
                }
                else
                {
                    // Untagged deeper nodes are type groupings; the first child's element name
                    // finds the translated display name in availableSysTypes.
                    if (nd.Nodes.Count > 0)
                    {
                        TreeNode dummy_nd = nd.FirstNode;
                        if (dummy_nd.Tag != null && dummy_nd.Tag.GetType().BaseType == typeof(SysGenericObj))
                        {
                            SysGenericObj dummy_node_sysobj = (SysGenericObj)dummy_nd.Tag;
                            if (dummy_node_sysobj.my_node != null && this.availableSysTypes.ContainsKey(dummy_node_sysobj.my_node.Name))
                            {
                                object[] my_Sys_data = (object[])this.availableSysTypes[dummy_node_sysobj.my_node.Name];
                                nd.Text = my_Sys_data[1].ToString();
                            }
                        }
                    }
                }
            }
            foreach (TreeNode subnode in nd.Nodes)
            {
                updateLanguageForNode(subnode);
            }
        }
        /// <summary>
        /// Both trees are walked from their roots, the UI tree first.
        /// </summary>
        private void updateLanguageForTrees()
        {
            foreach (TreeNode node in this.treeView1.Nodes)
            {
                updateLanguageForNode(node);
            }
            foreach (TreeNode node in this.treeViewSystem.Nodes)
            {
                updateLanguageForNode(node);
            }
        }

    }
}
