/*
 * Builds and localizes the configurator's menus and links the main window to the embedded Flash
 * preview. The add menus for system and screen components are built by reflecting over the two
 * component assemblies. Each type's priority attribute and its own resources fill the shared icon
 * list and the availableSysTypes and availableUITypes tables, which updateSubGroupArray later
 * reads. Embedded .swf resources are written next to the executable before loadFlash loads the
 * written base file and hooks the ExternalInterface proxy. Calls from the movie arrive in
 * proxy_ExternalInterfaceCall, which maps function and page indexes onto the children of
 * treeView1's root and updates the tree, the property grid and the multi-selection list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using UIComponents;
using sysComponents;
using PulsarCfg.Properties;
using PulsarWeb;
using commComponents;
using commComponents.CustomAttributes;

using Flash.External;
using System.Linq;

using Ionic.Zip;
using AxShockwaveFlashObjects;

namespace PulsarCfg {
	public partial class Form1:Form {

		/// <summary>
		/// Reapplies the localized resources of Form1 to each control by its Name, so it can be
		/// called again after the UI culture changes without rebuilding the form.
		/// </summary>
		public void updateTextForInterface() {
			CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

			foreach(ToolBarButton item in this.toolBar1.Buttons) {
				resources.ApplyResources(item, item.Name);
			}

			// Only the top level of treeUIMenu and one level of drop-down items are refreshed;
			// deeper submenus keep their old text.
			foreach(ToolStripItem item in treeUIMenu.Items) {
				resources.ApplyResources(item, item.Name);
				if(item is ToolStripMenuItem) {
					foreach(ToolStripItem item1 in((ToolStripMenuItem)item).DropDownItems) {
						resources.ApplyResources(item1, item1.Name);
					}
				}
			}

			foreach(ToolStripItem item in treeSysMenu.Items) {
				resources.ApplyResources(item, item.Name);
			}

			foreach(TabPage tab in tabControl1.TabPages) {
				resources.ApplyResources(tab, tab.Name);
			}

			resources.ApplyResources(this.exportProjectBtn, "exportProjectBtn");
			resources.ApplyResources(this.exportPlantServer, "exportPlantServer");
			resources.ApplyResources(this.exportServerFile, "exportServerFile");
			resources.ApplyResources(this.exportTouchScreen, "exportTouchScreen");
			resources.ApplyResources(this.exportAndroid, "exportAndroid");

			resources.ApplyResources(this.btn_optimize_prj, "btn_optimize_prj");
			resources.ApplyResources(this.exportCloud, "exportCloud");
			resources.ApplyResources(this.primo_piano, "primo_piano");
			resources.ApplyResources(this.secondo_piano, "secondo_piano");
			resources.ApplyResources(this.indietro, "indietro");
			resources.ApplyResources(this.avanti, "avanti");

			resources.ApplyResources(this.sysNodeMenu, "sysNodeMenu");
			resources.ApplyResources(this.duplicate, "duplicate");
			resources.ApplyResources(this.deleteObjectToolStripMenuItem, "deleteObjectToolStripMenuItem");

			StatusBarPanel p0 = m_statusBar.Panels[0];
			StatusBarPanel p1 = m_statusBar.Panels[1];

			// The first status panel's Tag must already hold a bool; if it is null, this unboxing
			// throws.
			bool is_server_running = (bool)p0.Tag;
			if(is_server_running == true) {
				p0.Text = PulsarCfg.Properties.MyResources.BottomPanel_server_running;
				// The server URL is placed between two localized fragments, so the sentence order
				// is set by the resources.
				p1.Text = PulsarCfg.Properties.MyResources.BottomPanelMsg_server_url_1 + this.webserver_url + PulsarCfg.Properties.MyResources.BottomPanelMsg_server_url_2;
			} else {
				p0.Text = PulsarCfg.Properties.MyResources.BottomPanel_server_not_running;
				if(this.Flash.Visible) {
					p1.Text = PulsarCfg.Properties.MyResources.BottomPanelMsg_press_tablet_to_start_server;
				} else {
					p1.Text = "";
				}
			}
		}

		#region load asynchronous resource (icon, object.xml, ...)

		/// <summary>
		/// The icon list is cleared first because both menu builders add keyed images again.
		/// updateSubGroupArray must run last, since it reads availableSysTypes, which
		/// createSysComponentsAddMenu has just rebuilt.
		/// </summary>
		private void reloadResourcesSysAndUI() {
			this.treeViewIcons.Images.Clear();
			this.createSysComponentsAddMenu();
			this.createUIComponentsAddMenu();
			this.updateSubGroupArray();
		}

		/// <summary>
		/// Renames each system subgroup node in the current language. A group node's Tag holds a
		/// sample TreeNode, and that node's Tag holds the component whose my_node.Name keys into
		/// availableSysTypes. Index 1 of the stored array is the localized description that was
		/// shown in the add menu.
		/// </summary>
		private void updateSubGroupArray() {
			if(this.available_sysNode_subgroups != null) {
				foreach(TreeNode group_node in this.available_sysNode_subgroups.Values) {

					if(group_node.Tag != null) {
						TreeNode sysnode = (TreeNode)group_node.Tag;

						// Only components whose direct base type is SysGenericObj match; a deeper
						// subclass is skipped.
						if(sysnode.Tag != null && sysnode.Tag.GetType().BaseType == typeof(SysGenericObj)) {
							SysGenericObj comp = (SysGenericObj)sysnode.Tag;

							if(comp.my_node != null) {
								if(this.availableSysTypes.ContainsKey(comp.my_node.Name) == true) {
									object[] obj = (object[])this.availableSysTypes[comp.my_node.Name];
									group_node.Text = obj[1].ToString();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills sysLevel0Add with one entry per direct SysGenericObj subclass that has showInMenu
		/// set. It orders the entries by group and then priority, separates groups, and records
		/// each type in availableSysTypes.
		/// </summary>
		private void createSysComponentsAddMenu() {
			this.sysLevel0Add.SuspendLayout();

			Assembly asm = Assembly.GetAssembly(typeof(SysGenericObj));

			ResourceManager myResources_tmp = new ResourceManager("sysComponents.Resources.SysComp", asm);
			// The shared SysComp resources are read for the current culture, with fallback to
			// parent cultures.
			ResourceSet resourceSetTmp = myResources_tmp.GetResourceSet(Thread.CurrentThread.CurrentCulture, true, true);
			System.Collections.IDictionaryEnumerator myEnum = resourceSetTmp.GetEnumerator();

			while(myEnum.MoveNext()) {
				// Only bitmaps whose key contains group_ become icons, keyed by their resource
				// name so group nodes can refer to them.
				if(myEnum.Value.GetType() == typeof(System.Drawing.Bitmap) && myEnum.Key.ToString().Contains("group_")) {
					this.treeViewIcons.Images.Add(myEnum.Key.ToString(), (Image)myEnum.Value);
				}
			}

			this.sysLevel0Add.Items.Clear();
			availableSysTypes = new System.Collections.Hashtable();
			// The SysComp entry has empty group fields. Each other entry stores type, menu text,
			// group name, group description and group prefix, and is keyed by object_name_in_html.
			// Hashtable.Add throws if two types share that key.
			availableSysTypes.Add(myResources_tmp.GetString("object_name_in_html"), new object[]  {
				typeof(sysComponents.SysComp),
				myResources_tmp.GetString("object_description"),"","","" });
			
			Type[] exportedType = asm.GetExportedTypes();
			foreach(Type type in exportedType) {
				if(type.BaseType == typeof(SysGenericObj)) {
					// Every listed type must carry UIComponentPriority; without it var is empty
					// and indexing var[0] throws.
					object[] var = type.GetCustomAttributes(typeof(UIComponentPriority), false);
					UIComponentPriority tmp_priority = (UIComponentPriority)var[0];

					if(tmp_priority.showInMenu) {

						ToolStripMenuItem item = new ToolStripMenuItem();
						item.Name = type.AssemblyQualifiedName;

						ResourceManager myResources = new ResourceManager(type.Namespace + ".Resources." + type.Name, asm);
						item.Text = myResources.GetString("object_description");
						item.Image = (Image)myResources.GetObject("default_img");
						// The priority attribute stays on the item so the sort and separator
						// passes below can read group and priority.
						item.Tag = var[0];

						this.treeViewIcons.Images.Add(type.FullName, (Image)myResources.GetObject("default_img"));
						this.sysLevel0Add.Items.Add(item);

						string group_prefix = "group_" + tmp_priority.group;
						this.availableSysTypes.Add(myResources.GetString("object_name_in_html"), new object[] {
								type,
								item.Text,
								myResources_tmp.GetString(group_prefix + "_name"),
								myResources_tmp.GetString(group_prefix + "_description"),
								group_prefix });
					}
				}
			}

			// This pass reinserts the item at i+1 at position i whenever it belongs before its
			// neighbour, then restarts the scan until a full pass makes no move. For example, with
			// items at (group 2, priority 1) and (group 1, priority 5), the second moves first, so
			// the order is by group, then priority. Every Tag is a UIComponentPriority here
			// because the menu was just cleared.
			bool moved = false;
			do {
				moved = false;
				for(int i = 0; i < sysLevel0Add.Items.Count - 1; i++) {
					UIComponentPriority prior1 = (UIComponentPriority)(sysLevel0Add.Items[i].Tag);
					UIComponentPriority prior0 = (UIComponentPriority)(sysLevel0Add.Items[i + 1].Tag);

					if(prior0.group < prior1.group) {
						ToolStripMenuItem itemToMove = (ToolStripMenuItem)(sysLevel0Add.Items[i + 1]);
						sysLevel0Add.Items.Insert(i, itemToMove);
						moved = true;
						break;
					} else if(prior0.group == prior1.group) {
						if(prior0.priority < prior1.priority) {
							ToolStripMenuItem itemToMove = (ToolStripMenuItem)(sysLevel0Add.Items[i + 1]);
							sysLevel0Add.Items.Insert(i, itemToMove);
							moved = true;
							break;
						}
					}
				}
			}while(moved == true);

			// Inserts a separator wherever adjacent groups differ. A separator's Tag is null, so
			// the null check skips any pair that already contains one, and the loop ends. For
			// groups 1,1,2 a single separator lands after the second item.
			do {
				moved = false;
				for(int i = 0; i < sysLevel0Add.Items.Count - 1; i++) {
					UIComponentPriority prior1 = (UIComponentPriority)(sysLevel0Add.Items[i].Tag);
					UIComponentPriority prior0 = (UIComponentPriority)(sysLevel0Add.Items[i + 1].Tag);
					if(prior1 != null && prior0 != null) {
						if(prior0.group != prior1.group) {
							ToolStripSeparator separetor = new ToolStripSeparator();
							sysLevel0Add.Items.Insert(i + 1, separetor);
							moved = true;
							break;
						}
					}
				}
			}while(moved == true);

			this.sysLevel0Add.ResumeLayout();
			this.sysLevel0Add.PerformLayout();

			// Added after the type icons, so clearing and reloading the list always ends with this
			// key present.
			this.treeViewIcons.Images.Add("system_icon", PulsarCfg.Properties.MyResources.system);
		}

		/// <summary>
		/// Same reflection, sort and separator scheme as the system menu, but for direct UIflashObj
		/// subclasses. Entries in availableUITypes hold only type and menu text.
		/// </summary>
		private void createUIComponentsAddMenu() {
			addMenu2.Items.Clear();

			availableUITypes = new Hashtable();
			addMenu2.SuspendLayout();
			Assembly asm = Assembly.GetAssembly(typeof(UIflashObj));

			Type[] exportedType = asm.GetExportedTypes();
			foreach(Type type in exportedType) {
				if(type.BaseType == typeof(UIflashObj)) {
					object[] var = type.GetCustomAttributes(typeof(UIComponentPriority), false);
					UIComponentPriority tmp_priority = (UIComponentPriority)var[0];

					if(tmp_priority.showInMenu) {

						ToolStripMenuItem item = new ToolStripMenuItem();
						item.Name = type.AssemblyQualifiedName;

						ResourceManager myResources = new ResourceManager(type.Namespace + ".Resources." + type.Name, asm);
						item.Text = myResources.GetString("object_description");
						item.Image = (Image)myResources.GetObject("default_img");
						item.Tag = var[0];

						this.treeViewIcons.Images.Add(type.FullName, (Image)myResources.GetObject("default_img"));
						this.addMenu2.Items.Add(item);
						availableUITypes.Add(myResources.GetString("object_name_in_html"), new object[] { type, item.Text });
					}
				}
			}

			bool moved = false;
			do {
				moved = false;
				for(int i = 0; i < addMenu2.Items.Count - 1; i++) {
					UIComponentPriority prior1 = (UIComponentPriority)(addMenu2.Items[i].Tag);
					UIComponentPriority prior0 = (UIComponentPriority)(addMenu2.Items[i + 1].Tag);

					if(prior0.group < prior1.group) {
						ToolStripMenuItem itemToMove = (ToolStripMenuItem)(addMenu2.Items[i + 1]);
						addMenu2.Items.Insert(i, itemToMove);
						moved = true;
						break;
					} else if(prior0.group == prior1.group) {
						if(prior0.priority < prior1.priority) {
							ToolStripMenuItem itemToMove = (ToolStripMenuItem)(addMenu2.Items[i + 1]);
							addMenu2.Items.Insert(i, itemToMove);
							moved = true;
							break;
						}
					}
				}
			}while(moved == true);

			do {
				moved = false;
				for(int i = 0; i < addMenu2.Items.Count - 1; i++) {
					UIComponentPriority prior1 = (UIComponentPriority)(addMenu2.Items[i].Tag);
					UIComponentPriority prior0 = (UIComponentPriority)(addMenu2.Items[i + 1].Tag);

					if(prior1 != null && prior0 != null) {
						if(prior0.group != prior1.group) {
							ToolStripSeparator separetor = new ToolStripSeparator();
							addMenu2.Items.Insert(i + 1, separetor);
							moved = true;
							break;
						}
					}
				}
			}while(moved == true);

			// The trailing separator and the page item are added after both passes. The page
			// item's Tag is a string, and casting it to UIComponentPriority inside the sort would
			// throw.
			ToolStripSeparator ts = new ToolStripSeparator();
			addMenu2.Items.Add(ts);

			ToolStripMenuItem item_pagina = new ToolStripMenuItem();
			{
				ResourceManager res = new ResourceManager("UIComponents.Resources.Pagina_Class", asm);
				this.treeViewIcons.Images.Add(typeof(Pagina_class).FullName, (Image)res.GetObject("default_img"));
				// The default page label and description are kept on the form for later use when
				// pages are created or named.
				this.page_dafault_label = res.GetString("object_default_label");
				this.page_description = res.GetString("object_description");

				item_pagina.Name = "pagina";
				item_pagina.Text = this.page_description;
				item_pagina.Image = (Image)res.GetObject("default_img");
				// The string Tag marks this entry as the page command rather than a component
				// type.
				item_pagina.Tag = "pagina";
				this.addMenu2.Items.Insert(this.addMenu2.Items.Count, item_pagina);
			}

			this.addMenu2.ResumeLayout();
			this.addMenu2.PerformLayout();

			this.treeViewIcons.Images.Add("function_enabled", PulsarCfg.Properties.MyResources.funct_en);
			this.treeViewIcons.Images.Add("function_disabled", PulsarCfg.Properties.MyResources.funct_dis);
			this.treeViewIcons.Images.Add("UI_home", PulsarCfg.Properties.MyResources.home);
		}


		/// <summary>
		/// Writes the .swf files embedded in the executable to disk. ChartT.swf goes into a hidden
		/// chart folder, and every other .swf goes to a hidden file named base in the startup
		/// folder.
		/// </summary>
		private void mRecreateAllExecutableResources() {
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			String[] manifiestResources = myAssembly.GetManifestResourceNames();
			foreach(string resName in manifiestResources) {
				// ChartT.swf is tested first because it also ends in .swf and would otherwise be
				// written over base.
				if(resName.EndsWith("ChartT.swf")) {
					String path = Application.StartupPath + Path.DirectorySeparatorChar + "chart";
					if(!Directory.Exists(path)) {
						DirectoryInfo di = Directory.CreateDirectory(path);
						di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
					}
					path += Path.DirectorySeparatorChar + "ChartT.swf";
					FileInfo fi = new FileInfo(path);
					// OpenWrite keeps existing content, so SetLength(0) truncates first. Without
					// it, a shorter resource would leave the tail of an older file behind.
					FileStream fs = fi.OpenWrite();
					fs.SetLength(0);
					Stream currentFile = myAssembly.GetManifestResourceStream(resName);
					byte[] b = new byte[4096];
					int numBytRead;
					// Copies the resource in 4096-byte chunks until Read returns 0.
					while((numBytRead = currentFile.Read(b, 0, 4096)) > 0) {
						fs.Write(b, 0, numBytRead);
					}
					fs.Close();
					currentFile.Close();

					// SetAttributes replaces the file's attributes, leaving only Hidden.
					System.IO.File.SetAttributes(path, FileAttributes.Hidden);

				} else if(resName.EndsWith(".swf")) {

					// If several non-chart .swf resources exist, each one overwrites base and the
					// last one enumerated wins.
					FileInfo fi1 = new FileInfo(Application.StartupPath + "\\base");
					FileStream fs1 = fi1.OpenWrite();
					fs1.SetLength(0);
					Stream currentFile = myAssembly.GetManifestResourceStream(resName);
					byte[] b = new byte[4096];
					int numBytRead;
					while((numBytRead = currentFile.Read(b, 0, 4096)) > 0) {
						fs1.Write(b, 0, numBytRead);
					}
					fs1.Close();
					currentFile.Close();
					System.IO.File.SetAttributes(Application.StartupPath + "\\base", FileAttributes.Hidden);
				}
			}
		}
		#endregion

		/// <summary>
		/// Expects mRecreateAllExecutableResources to have written base already. appReady is set
		/// only after the proxy and the right-button and focus delegates are attached, so isReady
		/// reports true once the form can answer calls.
		/// </summary>
		public void loadFlash() {
			Flash.LoadMovie(0, Application.StartupPath + "\\base");
				proxy = new ExternalInterfaceProxy(Flash);
				proxy.ExternalInterfaceCall += new ExternalInterfaceCallEventHandler(proxy_ExternalInterfaceCall);

			Flash.buttondel = new IForcePlayer.NotifyButtonRightButtonDel(flashRightButtonNotification);
			Flash.backFocusDel = new IForcePlayer.SetBackFocusDel(focusBackToForm1);

			appReady = true;
		}

		#region callback from SWF

		/// <summary>
		/// Finds the child of a function node whose Pagina_class has the given m_index, or returns
		/// null. Every child Tag must be a Pagina_class or null, or the cast throws.
		/// </summary>
		private TreeNode retrieveNodeForPageInFunction(TreeNode function, int index) {
			Pagina_class page;
			foreach(TreeNode node in function.Nodes) {
				page = (Pagina_class)node.Tag;
				if(page != null && page.m_index == index) {
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Dispatches calls from the movie by name. The root's children are function nodes
		/// addressed by position, their children are pages, and object nodes are looked up by the
		/// full id string in Arguments[2]. That id must contain a | followed by a number, or
		/// Convert.ToInt32 throws.
		/// </summary>
		private object proxy_ExternalInterfaceCall(object sender, ExternalInterfaceCallEventArgs e) {
			switch(e.FunctionCall.FunctionName) {
				case "FROM_UI_SelectPage":
					int page_index = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					int function_index = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					// This index is not range-checked, so an unknown function index throws here.
					TreeNode function_node = this.treeView1.Nodes[0].Nodes[function_index];
					foreach(TreeNode page_node in function_node.Nodes) {
						Pagina_class pagina = (Pagina_class)page_node.Tag;
						if(pagina != null && pagina.m_index == page_index) {
							this.treeView1.CollapseAll();
							page_node.Expand();
							this.treeView1.SelectedNode = page_node;
							// Selecting a page clears both the single and the multiple object
							// selection.
							this.selected_obj = null;
							this.selected_objs.Clear();
							break;
						}
					}
					break;
				case "FROM_UI_SelectFunction":
					int page_index2 = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					this.treeView1.CollapseAll();
					// Unlike the page case, an out-of-range index is simply ignored here, although
					// the tree is still collapsed.
					if(page_index2 < this.treeView1.Nodes[0].Nodes.Count) {
						TreeNode page_node2 = this.treeView1.Nodes[0].Nodes[page_index2];
						if(page_node2.Nodes.Count > 0) {
							if(page_node2.Nodes[0] != null) {
								page_node2.Nodes[0].Expand();
							}
							this.selected_obj = null;
							this.selected_objs.Clear();
						}
						page_node2.Expand();
						this.treeView1.SelectedNode = page_node2;
					}
					break;
				case "FROM_UI_selectObj":
					int f_index = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					int pag_index = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					string[] splitted = e.FunctionCall.Arguments[2].ToString().Split(new char[] { '|' });
					int instance = Convert.ToInt32(splitted[1]);

					TreeNode page_tr_node = retrieveNodeForPageInFunction(this.treeView1.Nodes[0].Nodes[f_index], pag_index);
					if(page_tr_node != null) {

						TreeNode _objToSel = page_tr_node.Nodes[(string)e.FunctionCall.Arguments[2]];
						// Setting SelectedNode to the node already selected would not raise
						// AfterSelect, so the grid is updated directly in that case.
						if(treeView1.SelectedNode == _objToSel) {
							propertyGrid1.SelectedObject = _objToSel.Tag;
						} else {
							treeView1.SelectedNode = _objToSel;
						}
						treeView1.Select();
					}
					if(this.tabControl1.SelectedIndex != 0) {
						// The flag is set before the tab index changes, so it is already in place
						// when the switch to the tree tab is handled.
						this.disable_Tab_treeview_check = true;
						this.tabControl1.SelectedIndex = 0;
					}
					break;
				case "FROM_UI_resetSelectedBis":
					this.selected_objs.Clear();
					return null;

				case "FROM_UI_selectObjExt":
					f_index = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					pag_index = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					splitted = e.FunctionCall.Arguments[2].ToString().Split(new char[] { '|' });
					instance = Convert.ToInt32(splitted[1]);

					page_tr_node = retrieveNodeForPageInFunction(this.treeView1.Nodes[0].Nodes[f_index], pag_index);
					if(page_tr_node != null) {

						// AfterSelect is detached so selecting the node does not run its handler.
						// Page, function, object and grid are set here instead, and the handler is
						// reattached afterwards.
						treeView1.AfterSelect -= treeView1_AfterSelect;

						TreeNode nodeToSelect = page_tr_node.Nodes[(string)e.FunctionCall.Arguments[2]];
						if(nodeToSelect != null) {
							if(treeView1.SelectedNode == nodeToSelect) {
								propertyGrid1.SelectedObject = nodeToSelect.Tag;
							} else {
								treeView1.SelectedNode = nodeToSelect;
								selected_page = (Pagina_class)page_tr_node.Tag;
								// The page node's parent is the function node, whose Tag is the
								// Function_class.
								selected_function = (Function_class)page_tr_node.Parent.Tag;
								selected_obj = (UIflashObj)nodeToSelect.Tag;
								propertyGrid1.SelectedObject = nodeToSelect.Tag;
							}
							treeView1.Select();
							this.selected_objs.Clear();
						}

						treeView1.AfterSelect += treeView1_AfterSelect;

					}
					if(this.tabControl1.SelectedIndex != 0) {
						this.disable_Tab_treeview_check = true;
						this.tabControl1.SelectedIndex = 0;
					}

					return null;
				case "FROM_UI_selectObjBisExt":
					f_index = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					pag_index = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					splitted = e.FunctionCall.Arguments[2].ToString().Split(new char[] { '|' });
					instance = Convert.ToInt32(splitted[1]);

					page_tr_node = retrieveNodeForPageInFunction(this.treeView1.Nodes[0].Nodes[f_index], pag_index);
					if(page_tr_node != null) {
						TreeNode nodeToSelect = page_tr_node.Nodes[(string)e.FunctionCall.Arguments[2]];
						if(nodeToSelect != null && nodeToSelect.Tag != null) {
							UIflashObj tmpObj = (UIflashObj)nodeToSelect.Tag;
							// Adds to the multi-selection without duplicates; the deselect case
							// below removes it again.
							if(!this.selected_objs.Contains(tmpObj)) {
								this.selected_objs.Add(tmpObj);
							}
						}
					}
					return null;

				case "FROM_UI_deselectObjBisExt":
					f_index = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					pag_index = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					splitted = e.FunctionCall.Arguments[2].ToString().Split(new char[] { '|' });
					instance = Convert.ToInt32(splitted[1]);

					page_tr_node = retrieveNodeForPageInFunction(this.treeView1.Nodes[0].Nodes[f_index], pag_index);
					if(page_tr_node != null) {
						TreeNode nodeToSelect = page_tr_node.Nodes[(string)e.FunctionCall.Arguments[2]];
						if(nodeToSelect != null && nodeToSelect.Tag != null) {
							UIflashObj tmpObj = (UIflashObj)nodeToSelect.Tag;
							if(this.selected_objs.Contains(tmpObj)) {
								this.selected_objs.Remove(tmpObj);
							}
						}
					}
					return null;
				case "FROM_UI_saveObjPosition":

					int x = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					int y = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					((UIflashObj)this.propertyGrid1.SelectedObject).SetPositionFromInside(new Point(x, y));
					object obj = this.propertyGrid1.SelectedObject;
					// Clearing and then reassigning SelectedObject forces the grid to read the
					// object's new position again.
					this.propertyGrid1.SelectedObject = null;
					this.propertyGrid1.SelectedObject = obj;

					return null;
				case "FROM_UI_saveObjPositionExt":

					int fi = Convert.ToInt32(e.FunctionCall.Arguments[0]);
					int pi = Convert.ToInt32(e.FunctionCall.Arguments[1]);
					// The page lookup result is used without a null check, so an unknown page
					// index throws on the next line.
					TreeNode tmp_node = retrieveNodeForPageInFunction(this.treeView1.Nodes[0].Nodes[fi], pi);
					TreeNode tmp_node_objs = tmp_node.Nodes[(string)e.FunctionCall.Arguments[2]];
					int x1 = Convert.ToInt32(e.FunctionCall.Arguments[3]);
					int y1 = Convert.ToInt32(e.FunctionCall.Arguments[4]);
					((UIflashObj)tmp_node_objs.Tag).SetPositionFromInside(new Point(x1, y1));
					object obj1 = this.propertyGrid1.SelectedObject;
					this.propertyGrid1.SelectedObject = null;
					this.propertyGrid1.SelectedObject = obj1;
					return null;

				case "isReady":
					return isReady();
				case "isPlayer":
					return isPlayer();
				case "setSWFIsReady":
					setSWFIsReady();
					return null;
				case "getLanguage":
					return CurrentLanguage();

				case "set_label":
					set_all_properties((string)e.FunctionCall.Arguments[0]);
					return null;
				case "selectNode":
					return null;
				case "savePosition":
					savePosition((string)((object[])(e.FunctionCall.Arguments))[0], (string)((object[])(e.FunctionCall.Arguments))[1], (string)((object[])(e.FunctionCall.Arguments))[2]);
					return null;
				case "setXmlFile":
					return fileCfgLoaded;
				case "trace":
					return null;
				default:

					return null;
			}

			// Reached only by the cases that end with break.
			return null;
		}

		private bool isReady() {
			return appReady;
		}

		private bool isPlayer() {
			return this.player;
		}

		/// <summary>
		/// Returns the language part of the culture name, for example en-US gives en.
		/// </summary>
		private string CurrentLanguage() {
			CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
			String currentLanguage = cultureInfo.Name;
			String[] splitCulture = currentLanguage.Split(new Char[] { '-' });
			return splitCulture[0];
		}

		private void setSWFIsReady() {
			swfReady = true;
			enable_TreeViewSelection_Event = true;
			// Selecting the root once the movie reports ready starts tree selection handling, with
			// the event flag already enabled.
			if(treeView1.Nodes.Count > 0) {
				treeView1.SelectedNode = treeView1.Nodes[0];
			}
		}

		private void set_all_properties(string lb) {
		}

		private void tmp_instance(string tmp) {
			this.current_instance = tmp;
		}

		private void savePosition(string instance, string x, string y) {
		}
		#endregion

		/// <summary>
		/// Rilasciare le risorse in uso.
		/// </summary>
		/// <param name="disposing">true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose call, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
