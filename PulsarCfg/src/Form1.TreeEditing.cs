/*
 * Implements the main editor form's handlers for the function/page/object tree, the restriction
 * search, autosave, stacking order, alignment, opening a configuration and deleting or restoring
 * items. Each tree node's Tag holds the model object for its level: level 1 is Function_class,
 * level 2 is Pagina_class and level 3 is UIflashObj. Each model object holds its XML element in
 * my_node and its tree node in tr_node. Every edit changes the tree, the XML document and the
 * preview together, and the preview is reached through proxy.Call. The move handlers and the
 * deletions depend on those three staying in the same order. Opening a file runs on a
 * BackgroundWorker, and the XML change callback is marshalled back onto the UI thread.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Flash.External;
using commComponents;
using UIComponents;
using sysComponents;
using UndoMethods;



namespace PulsarCfg
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Keeps the preview and property grid in step with the tree level that was clicked. When
		/// enable_TreeViewSelection_Event is false, nothing here runs, so neither the grid nor the
		/// preview changes.
		/// </summary>
		void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(!enable_TreeViewSelection_Event)
				return;
			
			currSelTnNode = treeView1.SelectedNode;
			
			TreeNode t = treeView1.SelectedNode;
			
			switch(t.Level)
			{
				case 0:
					// The root level shows the Home properties, clears visibility and selection in
					// the preview, and points currSelNode at the current configuration's element.
					set_all_properties("Home");
					proxy.Call("setVisible",new object[] {""});
					currSelNode = flashCfgFile.UIConfiguration[currentCfg];
					proxy.Call("selObj",new object[] {"","",""});
					current_instance = "";
					break;
				case 1:
					selected_function = (Function_class) t.Tag;
					// Only active functions switch the preview, but inactive ones still appear in
					// the property grid.
					if(selected_function.act)
					{
						selected_obj = null;
						selected_objs.Clear();

						proxy.Call("TO_UI_setFunctionByIndex",new object [] { selected_function._index.ToString() });
					}
					propertyGrid1.SelectedObject = t.Tag;
					break;
				case 2:
					// A page is identified by its function index and its own index. For example,
					// function _index 2 with page m_index 0 sends "2" and "0".
					selected_page = (Pagina_class) t.Tag;
					selected_function = (Function_class) t.Parent.Tag;
					propertyGrid1.SelectedObject = t.Tag;
					selected_obj = null;
					selected_objs.Clear();

					proxy.Call("TO_UI_setPageOfFunctionByIndex",new object [] { selected_function._index.ToString(),
					                                                         selected_page.m_index.ToString()});
					break;
				case 3:
					// The object is identified by function index, page index and the tree node's
					// Name, which restoreUIObj builds as the element name, "|" and the index
					// attribute.
					selected_obj = (UIflashObj) t.Tag;
					selected_objs.Clear();
					selected_page = (Pagina_class)t.Parent.Tag;
					selected_function = (Function_class) t.Parent.Parent.Tag;
					
					// send to .swf file the selected page
					proxy.Call("TO_UI_setObjOfPageByIndex",new object []{   selected_function._index.ToString(),
																		 	selected_page.m_index.ToString(),
																		 	t.Name});
					
					propertyGrid1.SelectedObject = t.Tag;
					break;
			}
			
			// On the first selection after the tree was made non-scrollable, scrolling is turned
			// back on and every node is expanded.
			if(!treeView1.Scrollable) {
				treeView1.Scrollable = true;
				treeView1.ExpandAll();
			}
		}
		
		
		/// <summary>
		/// Searches from the first root node and returns the Tags of every descendant restricted to
		/// the given group or user.
		/// </summary>
		public List<object> checkRestrictedObjects(Object groupUser) {
			return checkRestrictionsInNode(treeView1.Nodes[0], groupUser);	
		}
		
		/// <summary>
		/// Walks the children depth-first and adds each match before its descendants. Any Tag that
		/// is not a Function_class or Pagina_class is cast to UIflashObj, so every node below the
		/// start must carry one of these three types.
		/// </summary>
		public List<object> checkRestrictionsInNode(TreeNode nodeToCheck, Object groupUser) {
			List<object> obj_res = new List<object>();
			PrivilegesObj restrictions_obj;
			foreach(TreeNode t in nodeToCheck.Nodes) {
				if(t.Tag is Function_class)
					restrictions_obj = ((Function_class)t.Tag).restrictions;
				else if(t.Tag is Pagina_class)
					restrictions_obj = ((Pagina_class)t.Tag).restrictions;
				else 
					restrictions_obj = ((UIflashObj)t.Tag).restrictions;
				// A null restrictions object, or one with no groups and no users, skips matching
				// but its children are still searched.
				if(restrictions_obj != null)
					if(restrictions_obj.groups.Count>0 || restrictions_obj.users.Count>0) {
						if(groupUser is GroupObj) {
							if(restrictions_obj.groups.IndexOf((GroupObj)groupUser)>=0) 
								obj_res.Add(t.Tag);
						}
						else if(groupUser is UserObj) {
							// A user matches through its memberOf group or through a direct entry
							// in users. The else-if adds a node only once even when both match.
							if(((UserObj)groupUser).memberOf!=null) {
								if(restrictions_obj.groups.IndexOf(((UserObj)groupUser).memberOf)>=0)
									obj_res.Add(t.Tag);
								else if(restrictions_obj.users.IndexOf((UserObj)groupUser)>=0)
									obj_res.Add(t.Tag);
							}
							else {
								if(restrictions_obj.users.IndexOf((UserObj)groupUser)>=0)
									obj_res.Add(t.Tag);
							}
						}
						
					}
				// Recursion happens whether or not this node matched, so restricted items under
				// unrestricted parents are still found.
				if (t.Nodes.Count>0)
					obj_res.AddRange(checkRestrictionsInNode(t, groupUser));
			}
			return obj_res;
		}
		
		void Form1_Click(object sender, System.EventArgs e) {
		}
		
		/// <summary>
		/// Autosave tick: shows the message in the third status panel and starts autoSaveMess to
		/// clear it later, then saves to the temporary file.
		/// </summary>
		void timer1_Tick(object sender, System.EventArgs e)
		{
			StatusBarPanel panel = m_statusBar.Panels[2];
			panel.Text = global::PulsarCfg.Properties.MyResources.AutoSaveMessage;
			autoSaveMess.Start();
			flashCfgFile.SaveXmlChange_tmp();
		}
		
		void autoSaveMess_Tick(object sender, EventArgs e)
		{
			// Stops itself, so the message is cleared once per autosave.
			autoSaveMess.Stop();
			StatusBarPanel panel = m_statusBar.Panels[2];
			panel.Text = "";
		}
		
		/// <summary>
		/// Moves the selected object or page to the first position among its siblings in the tree,
		/// the XML and the preview.
		/// </summary>
		public void setObjBack(object sender, System.EventArgs e) {
			if(treeView1.SelectedNode != null)
				if(treeView1.SelectedNode.Level==3) {
					// deselecting objects, if any
					proxy.Call("TO_UI_arrangeSelectedObj",new object []{"0"});
					
					// The clone replaces the original node, so tr_node is pointed at the clone
					// below, and later lookups by tr_node use the live node.
					TreeNode obj_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
					TreeNode page = treeView1.SelectedNode.Parent;
					page.Nodes.Remove(treeView1.SelectedNode);
					page.Nodes.Insert(0,obj_tn_new);
					treeView1.SelectedNode = obj_tn_new;
					UIflashObj obj = (UIflashObj)obj_tn_new.Tag;
					if(obj!=null) {
						obj.tr_node = obj_tn_new;
						obj.my_node.ParentNode.InsertBefore(obj.my_node,
					                                     obj.my_node.ParentNode.ChildNodes[0]);
					}
				}
				else if(treeView1.SelectedNode.Level==2) {
					// The page's old index sets how far the loop below runs.
					int index = treeView1.SelectedNode.Index;
					TreeNode page_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
					TreeNode function = treeView1.SelectedNode.Parent;
					TreeNode page_tn_to_up = function.Nodes[0];
					function.Nodes.Remove(treeView1.SelectedNode);
					function.Nodes.Insert(0,page_tn_new);
					treeView1.SelectedNode = page_tn_new;
					Pagina_class page_to_up = (Pagina_class)page_tn_to_up.Tag;
					Pagina_class page = (Pagina_class)page_tn_new.Tag;
					page.tr_node = page_tn_new;
					Function_class funct = (Function_class)page_tn_new.Parent.Tag;
					
					if(page != null && page_to_up != null) {
						// Sent before any index changes, with the moved page's old index, the old
						// first page's index and the function index.
						proxy.Call("TO_UI_sendPageInFunctionBack",new object[] {page.m_index, page_to_up.m_index, funct._index});
						// Swapping m_index between neighbours 0..index bubbles the indices back
						// into tree order. For example, A0,B1,C2 with C moved first gives
						// C2,A0,B1; i=0 gives C0,A2; i=1 gives A1,B2; the result is C0,A1,B2.
						for(int i=0; i<index; i++) {
							Pagina_class page_in = (Pagina_class) function.Nodes[i].Tag;
							Pagina_class page_from_out = (Pagina_class) function.Nodes[i+1].Tag;
							int tmp = page_in.m_index;
							page_in.m_index = page_from_out.m_index;
							page_from_out.m_index = tmp;
							
							((XmlElement)page_in.my_node).SetAttribute("index",page_in.m_index.ToString());
							((XmlElement)page_from_out.my_node).SetAttribute("index",page_from_out.m_index.ToString());
						}
						page.my_node.ParentNode.InsertBefore(page.my_node,page.my_node.ParentNode.ChildNodes[0]);
					}
				}
		}
		
		/// <summary>
		/// Moves the selected object or page one place back. The first sibling is left as it is.
		/// </summary>
		public void setObjBackward(System.Object sender, System.EventArgs e) {
			if(treeView1.SelectedNode != null)
				if(treeView1.SelectedNode.Level==3) {
					if(treeView1.SelectedNode.Index>0) {
						// deselecting objects, if any
						// 2 == objBwd
						proxy.Call("TO_UI_arrangeSelectedObj",new object []{"2"});
						
						TreeNode obj_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
						TreeNode page = treeView1.SelectedNode.Parent;
						TreeNode objInCurrPos = page.Nodes[treeView1.SelectedNode.Index-1];
						// Inserting the clone at Index-1 before removing the original keeps the
						// arithmetic simple. For example, [A,B,C] with C selected becomes
						// [A,C',B,C], then [A,C',B].
						page.Nodes.Insert(treeView1.SelectedNode.Index-1,obj_tn_new);
						page.Nodes.Remove(treeView1.SelectedNode);
						treeView1.SelectedNode = obj_tn_new;
						UIflashObj obj = (UIflashObj)obj_tn_new.Tag;
						UIflashObj other_obj = (UIflashObj)objInCurrPos.Tag;
						if(obj!=null && other_obj!=null) {
							obj.tr_node = obj_tn_new;
							obj.my_node.ParentNode.InsertBefore(obj.my_node,other_obj.my_node);
						}
					}
				}
				else if(treeView1.SelectedNode.Level==2) {
					if(treeView1.SelectedNode.Index>0) {
						TreeNode page_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
						TreeNode function = treeView1.SelectedNode.Parent;
						TreeNode pageInCurrPos = function.Nodes[treeView1.SelectedNode.Index-1];
						function.Nodes.Insert(treeView1.SelectedNode.Index-1,page_tn_new);
						function.Nodes.Remove(treeView1.SelectedNode);
						treeView1.SelectedNode = page_tn_new;
						Pagina_class other_page = (Pagina_class)pageInCurrPos.Tag;
						Pagina_class page = (Pagina_class)page_tn_new.Tag;
						page.tr_node = page_tn_new;
						Function_class funct = (Function_class)page_tn_new.Parent.Tag;
						// The preview gets both indices before the swap, and then the two pages
						// exchange m_index and the XML index attributes.
						proxy.Call("TO_UI_exchangePagesInFunction", new object[] {page.m_index,other_page.m_index,funct._index});
						
						int ind = page.m_index;
						page.m_index = other_page.m_index;
						other_page.m_index = ind;
						
						if(page!=null && other_page!=null) {
							page.my_node.ParentNode.InsertBefore(page.my_node,other_page.my_node);
							((XmlElement)page.my_node).SetAttribute("index",page.m_index.ToString());
							((XmlElement)other_page.my_node).SetAttribute("index",other_page.m_index.ToString());
						}
					}
				}
		}
		
		/// <summary>
		/// Moves the selected object or page one place forward. The last sibling is left as it is.
		/// </summary>
		public void setObjForward(System.Object sender, System.EventArgs e) {
			if(treeView1.SelectedNode != null)
				if(treeView1.SelectedNode.Level==3) {
					if(treeView1.SelectedNode.Index<treeView1.SelectedNode.Parent.Nodes.Count-1) {
						// deselecting objects, if any
						// 3 == objFwd
						proxy.Call("TO_UI_arrangeSelectedObj",new object []{"3"});
						
						TreeNode obj_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
						TreeNode page = treeView1.SelectedNode.Parent;
						TreeNode objInCurrPos = page.Nodes[treeView1.SelectedNode.Index+1];
						// Index+2 is used because the original still occupies its slot. For
						// example, [A,B,C] with A selected becomes [A,B,A',C], then [B,A',C].
						page.Nodes.Insert(treeView1.SelectedNode.Index+2,obj_tn_new);
						page.Nodes.Remove(treeView1.SelectedNode);
						treeView1.SelectedNode = obj_tn_new;
						UIflashObj obj = (UIflashObj)obj_tn_new.Tag;
						UIflashObj other_obj = (UIflashObj)objInCurrPos.Tag;
						if(obj!=null && other_obj!=null) {
							obj.tr_node = obj_tn_new;
							// The XML element moves after its former right-hand neighbour,
							// matching the tree.
							obj.my_node.ParentNode.InsertAfter(obj.my_node,other_obj.my_node);
						}
					}
				}
				else if(treeView1.SelectedNode.Level==2) {
					if(treeView1.SelectedNode.Index<treeView1.SelectedNode.Parent.Nodes.Count-1) {
						TreeNode page_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
						TreeNode function = treeView1.SelectedNode.Parent;
						TreeNode pageInCurrPos = function.Nodes[treeView1.SelectedNode.Index+1];
						function.Nodes.Insert(treeView1.SelectedNode.Index+2,page_tn_new);
						function.Nodes.Remove(treeView1.SelectedNode);
						treeView1.SelectedNode = page_tn_new;
						Pagina_class other_page = (Pagina_class)pageInCurrPos.Tag;
						Pagina_class page = (Pagina_class)page_tn_new.Tag;
						page.tr_node = page_tn_new;
						Function_class funct = (Function_class)page_tn_new.Parent.Tag;
						proxy.Call("TO_UI_exchangePagesInFunction", new object[] {page.m_index,other_page.m_index,funct._index});
						
						int ind = page.m_index;
						page.m_index = other_page.m_index;
						other_page.m_index = ind;
						
						if(page!=null && other_page!=null) {
							page.my_node.ParentNode.InsertAfter(page.my_node,other_page.my_node);
							((XmlElement)page.my_node).SetAttribute("index",page.m_index.ToString());
							((XmlElement)other_page.my_node).SetAttribute("index",other_page.m_index.ToString());
						}
					}
				}
		}
		
		/// <summary>
		/// Moves the selected object or page to the last position among its siblings.
		/// </summary>
		public void setObjFront(System.Object sender, System.EventArgs e) {
			if(treeView1.SelectedNode != null)
				if(treeView1.SelectedNode.Level==3) {
					// deselecting objects, if any
					proxy.Call("TO_UI_arrangeSelectedObj",new object []{"1"});

					TreeNode obj_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
					TreeNode page = treeView1.SelectedNode.Parent;
					page.Nodes.Remove(treeView1.SelectedNode);					
					page.Nodes.Add(obj_tn_new);
					treeView1.SelectedNode = obj_tn_new;
					UIflashObj obj = (UIflashObj)obj_tn_new.Tag;
					if(obj!=null) {
						obj.tr_node = obj_tn_new;
						XmlNode page_node = obj.my_node.ParentNode;
						page_node.RemoveChild(obj.my_node);
						page_node.AppendChild(obj.my_node);
					}
				}
				else if(treeView1.SelectedNode.Level==2) {
					int index = treeView1.SelectedNode.Index;
					TreeNode page_tn_new = (TreeNode) treeView1.SelectedNode.Clone();
					TreeNode function = treeView1.SelectedNode.Parent;
					// The last page before the move, whose index is sent to the preview.
					TreeNode page_tn_to_down = function.Nodes[function.Nodes.Count-1];
					function.Nodes.Remove(treeView1.SelectedNode);
					function.Nodes.Add(page_tn_new);
					treeView1.SelectedNode = page_tn_new;
					Pagina_class page_to_down = (Pagina_class)page_tn_to_down.Tag;
					Pagina_class page = (Pagina_class)page_tn_new.Tag;
					page.tr_node = page_tn_new;
					Function_class funct = (Function_class)page_tn_new.Parent.Tag;
					
					proxy.Call("TO_UI_sendPageInFunctionFront", new object[] {page.m_index, page_to_down.m_index, funct._index});
					if(page!=null && page_to_down!=null) {
						// Bubbles indices from the end down to the old position. For example,
						// A0,B1,C2 with A moved last gives B1,C2,A0; i=2 gives A2,C0; i=1 gives
						// C1,B0; the result is B0,C1,A2.
						for(int i=function.Nodes.Count-1; i>index; i--) {
							Pagina_class page_in = (Pagina_class) function.Nodes[i].Tag;
							Pagina_class page_from_out = (Pagina_class) function.Nodes[i-1].Tag;
							int tmp = page_in.m_index;
							page_in.m_index = page_from_out.m_index;
							page_from_out.m_index = tmp;
							
							((XmlElement)page_in.my_node).SetAttribute("index",page_in.m_index.ToString());
							((XmlElement)page_from_out.my_node).SetAttribute("index",page_from_out.m_index.ToString());
						}
						XmlNode func_node = page.my_node.ParentNode;
						func_node.RemoveChild(page.my_node);
						func_node.AppendChild(page.my_node);
					}
				}
		}
		/// <summary>
		/// Alignment is forwarded only when an object-level node is selected. The preview applies
		/// align_type to its own selection.
		/// </summary>
		public void setObjAlign(int align_type) {
			if(treeView1.SelectedNode != null)
				if(treeView1.SelectedNode.Level==3 && treeView1.SelectedNode.Index>=0) {
					// 0 == objTopAlign; 1 == objRightAlign; 2 == objBottomAlign; 3 == objLeftAlign, 5 == objVCenterAlign, 4 == objHCenterAlign 
					proxy.Call("TO_UI_alignSelectedObj",new object []{align_type.ToString()});
				}
		}
		
		/// <summary>
		/// Toggles the move button and tells the preview the new state.
		/// </summary>
		void menuItem10_Click(object sender, System.EventArgs e) {
			if(!moveBtn.Pushed) {
				moveBtn.Pushed = true;
				proxy.Call("set_move",new object[] {true});
			}
			else {
				moveBtn.Pushed = false;
				proxy.Call("set_move",new object[] {false});
			}
		}
		
		/// <summary>
		/// Can be raised off the UI thread, for example while openBackWork loads, so it re-enters
		/// itself through Invoke on the save button's parent. The first change while autoSave is
		/// stopped starts the timer and enables saving.
		/// </summary>
		private void flash_cfg_NodeChanged() {
			if (saveBtn.Parent.InvokeRequired)
				saveBtn.Parent.Invoke(new executeUIAction(flash_cfg_NodeChanged));
			else
				if(!autoSave.Enabled) {
				autoSave.Start();
				saveBtn.Enabled = true;
			}
		}
		
		/// <summary>
		/// The dialog is modal. Loading continues in formOpen_Closed.
		/// </summary>
		void menuItem6_Click(object sender, System.EventArgs e)
		{
			formOpen.UpdateForLanguage();
			formOpen.init();
			formOpen.ShowDialog();
		}
		
		void formOpen_Closed(object sender, System.EventArgs e) {
			// Loads only when a path was chosen and closing was not cancelled. cancClosing is
			// reset on every close so that the next close is judged afresh.
			if(formOpen.cfgPath != null && !cancClosing) {
				Cursor.Current = Cursors.WaitCursor;
				wait = new WaitDialog();
				wait.Owner = this;
				wait.Show(this);
				openBackWork.RunWorkerAsync();
			}
			cancClosing = false;
		}

		/// <summary>
		/// Runs on the worker thread. It clears the preview, loads cfg.xml from currentDir, hands
		/// the directory to the preview and starts it, then waits a fixed half second before
		/// building the tree.
		/// </summary>
		void openBackWork_DoWork(object sender, DoWorkEventArgs e) {			
			cancAllObj();
			fileCfgLoaded = Form1.currentDir + @"\cfg.xml";

			flashCfgFile.Load(fileCfgLoaded);
			proxy.Call("setCurrentDir", new object[1]
		           {
		             Form1.currentDir
		           });
			proxy.Call("go",new object[0]);
		    Thread.Sleep(500);
		    populateTree();
		}
		
		/// <summary>
		/// Runs on the UI thread when loading finishes. Switching AutoScroll off and on makes the
		/// panel recompute its scroll area for the new content.
		/// </summary>
		void openBackWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			 splitContainer1.Panel1.AutoScroll = false;
			splitContainer1.Panel1.AutoScroll = true;
			if(wait!= null)
				wait.Close();
			projectLoaded(e.Error);
			Cursor.Current = Cursors.Default;
		}
		
		private void cancAllObj() {
			proxy.Call("TO_UI_delAllObjs",new object [] {});
		}
		
		/// <summary>
		/// Deletes the selected item, asking for confirmation first. Tab 0 works on the function
		/// tree and other tabs work on the system tree. The restore delegates are created once per
		/// call and reused for every undo push.
		/// </summary>
		private void cancObj() {
			UndoRedoOperation<UIflashObjBackup> restoreUIObjOp = null;
			UndoRedoOperation<SysGenObjBackup> restoreSysObjOp = null;
			if(tabControl1.SelectedIndex == 0) {			
				if(treeView1.SelectedNode != null) {
					XmlNode obj = null;
					object obj_to_del = treeView1.SelectedNode.Tag;
					
					// The exact type check means only pages take this branch. No undo entry is
					// pushed for a page, and the copy buffer is emptied and paste disabled.
					if(obj_to_del.GetType() == typeof(Pagina_class)) {
						Pagina_class pag_to_del = (Pagina_class)obj_to_del;
						obj = pag_to_del.my_node;
						DialogResult delPage = MessageBox.Show(global::PulsarCfg.Properties.MyResources.MessageBox_delete_page_part1 + pag_to_del.name + "?",global::PulsarCfg.Properties.MyResources.MessageBox_delete_page_caption ,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
						if(delPage == System.Windows.Forms.DialogResult.Cancel) {
							return;
						}
						obj.ParentNode.RemoveChild(obj);
						
						selected_page = (Pagina_class)treeView1.SelectedNode.Tag;
						selected_function = (Function_class)treeView1.SelectedNode.Parent.Tag;
						
						proxy.Call("TO_UI_delPageOfFunctionByIndex",new object [] { selected_function._index.ToString(),
					                                                         selected_page.m_index.ToString()});
						
						TreeNode tn = treeView1.SelectedNode.Parent;
						treeView1.SelectedNode.Remove();
						treeView1.SelectedNode = tn;
						
						propertyGrid1.SelectedObject = treeView1.SelectedNode.Tag;
						
						obj_to_copy = null;
						obj_to_copy_bis.Clear();
						pasteBtn.Enabled = false;
					}
					else if(obj_to_del.GetType().BaseType == typeof(UIflashObj)) {
						List<TreeNode> tn_to_del = new List<TreeNode>();
						if(selected_objs.Count>0) {
							DialogResult delAllObj = MessageBox.Show(global::PulsarCfg.Properties.MyResources.MessageBox_delete_all_selected_obj + "?",global::PulsarCfg.Properties.MyResources.MessageBox_delete_page_caption ,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
							if(delAllObj == System.Windows.Forms.DialogResult.Cancel) {
								return;
							}
							using(UndoTransaction trans = new UndoTransaction("Remove objects")) {
								foreach(UIflashObj obj_temp in selected_objs) {
									UIflashObjBackup backup = new UIflashObjBackup();
									backup.object_xml = obj_temp.my_node;
									backup.page_node = obj_temp.tr_node.Parent;
									// Positions are read while all tree nodes are still present,
									// because the tree nodes are removed only afterwards.
									backup.object_position = obj_temp.tr_node.Index;
									UndoRedoManager undoRedo = UndoRedoManager.Instance();
									// add (again) the object
									if(restoreUIObjOp == null)
										restoreUIObjOp = new UndoRedoOperation<UIflashObjBackup>(restoreUIObj);
									undoRedo.Push(restoreUIObjOp, backup, "Remove " + obj_temp._name);
									obj = obj_temp.my_node;
									obj.ParentNode.RemoveChild(obj);
									if(obj_temp.tr_node != null)
										tn_to_del.Add(obj_temp.tr_node);
								}
							}
						}
						UIflashObj obj_to_del_uiobj = (UIflashObj)obj_to_del;
						obj = obj_to_del_uiobj.my_node;
						
						UIflashObjBackup backup0 = new UIflashObjBackup();
						backup0.object_xml = obj;
						backup0.page_node = obj_to_del_uiobj.tr_node.Parent;
						backup0.object_position = obj_to_del_uiobj.tr_node.Index;
						UndoRedoManager undoRedo0 = UndoRedoManager.Instance();
						// add (again) the object
						if(restoreUIObjOp == null)
							restoreUIObjOp = new UndoRedoOperation<UIflashObjBackup>(restoreUIObj);
						undoRedo0.Push(restoreUIObjOp, backup0, "Remove " + obj_to_del_uiobj._name);
						obj.ParentNode.RemoveChild(obj);
						if(obj_to_del_uiobj.tr_node != null)
							tn_to_del.Add(obj_to_del_uiobj.tr_node);
						
						// The preview removes the selection it holds itself.
						proxy.Call("TO_UI_delSelectedObj",new object[] {});
						
						TreeNode parent_tn = null;
						try {
							// AfterSelect is detached while nodes are removed, so selection shifts
							// do not drive the preview, and it is reattached in finally. parent_tn
							// ends up as the parent of the last node removed.
							treeView1.AfterSelect -= new TreeViewEventHandler(treeView1_AfterSelect);
							foreach(TreeNode obj_tn_del in tn_to_del) {
								parent_tn = obj_tn_del.Parent;
								obj_tn_del.Remove();
							}
						}
						catch {
							
						}
						finally {
							treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
						}
						
						if (parent_tn != null) {
							treeView1.SelectedNode = parent_tn;
						}
						
						obj_to_copy = null;
						obj_to_copy_bis.Clear();
						pasteBtn.Enabled = false;
					}					
				}
			}
			else {
				// The root of the system tree is never deleted, and only direct subclasses of
				// SysGenericObj qualify.
				if(treeViewSystem.SelectedNode != null) {
					XmlNode obj = null;
					TreeNode currSelTNode = treeViewSystem.SelectedNode;
					// if root is selected, do not do anything
					if(currSelTNode.Parent == null) {
						return;
					}
					object obj_to_del = currSelTNode.Tag;
					if(obj_to_del != null && obj_to_del.GetType().BaseType == typeof(SysGenericObj)) {
						SysGenericObj obj_sys_to_del = (SysGenericObj)obj_to_del;
						obj = obj_sys_to_del.my_node;
						
						DialogResult delSys = MessageBox.Show(global::PulsarCfg.Properties.MyResources.MessageBox_delete_sysobj_part1 + obj_sys_to_del.name + "?",global::PulsarCfg.Properties.MyResources.MessageBox_delete_sysobj_caption ,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
						if(delSys == System.Windows.Forms.DialogResult.Cancel) {
							return;
						}
						SysGenObjBackup backup0 = new SysGenObjBackup();
						backup0.object_xml = obj;
						backup0.object_node = obj_sys_to_del.tr_node;
						backup0.object_position = obj_sys_to_del.tr_node.Index;
						UndoRedoManager undoRedo0 = UndoRedoManager.Instance();
						// add (again) the object
						if(restoreSysObjOp == null)
							restoreSysObjOp = new UndoRedoOperation<SysGenObjBackup>(restoreSysObj);
						undoRedo0.Push(restoreSysObjOp, backup0, "Remove " + obj_sys_to_del._name);
						// if ets is deleted, we set ets_node (static xmlnode obj) to null
						if(obj_sys_to_del.GetType()==typeof(SysEtsComp))
							commonDefs.ets_node = null;
						obj.ParentNode.RemoveChild(obj);
						
						TreeNode tn = treeViewSystem.SelectedNode.Parent;
						treeViewSystem.SelectedNode.Remove();
						// A group below level 1 left with one child is dissolved. That child moves
						// up to the grandparent, the group node is removed and the grandparent is
						// selected.
						if(tn.Level > 1) {
							if(tn.Nodes.Count==1) {
								TreeNode tmp = tn.Nodes[0];
								tn.Tag = tmp;
								tn.Nodes.Remove(tmp);
								tn.Parent.Nodes.Add(tmp);
								tn.Parent.Nodes.Remove(tn);
								tn = tmp.Parent;
							}
						}
						else {
							// At level 1 or above, the subgroup entry is found by the XML element
							// name, and its Tag is cleared if it pointed at the deleted tree node.
							TreeNode availableNode = (TreeNode)available_sysNode_subgroups[obj.Name];
							if(availableNode != null && availableNode.Tag == currSelTNode) {
								availableNode.Tag = null;
							}
						}
						// An emptied non-root parent is removed and its own parent selected.
						// Otherwise the parent stays selected.
						if(tn.Nodes.Count==0) {
							if(tn.Level > 0) {
								treeViewSystem.SelectedNode = tn.Parent;
								tn.Remove();
							}
						}
						else {
							treeViewSystem.SelectedNode = tn;
						}
						propertyGrid1.SelectedObject = treeViewSystem.SelectedNode.Tag;
					}
				}
			}
		}
		
		/// <summary>
		/// Undo callback for an object deletion. It recreates the tree node at the saved position
		/// under the saved page node and rebuilds the object from availableUITypes, where entry [0]
		/// is the Type and [1] is the label prefix. It reinserts the XML, re-initialises the object
		/// and re-adds it to the preview. The pushed reverseAddUIObj entry lets the restore itself
		/// be reversed.
		/// </summary>
		private void restoreUIObj(UIflashObjBackup obj_to_restore) {
			UndoRedoOperation<UIflashObjBackup> removeUIObjOp = null;
			TreeNode tn_obj = new TreeNode(obj_to_restore.object_xml.Name);
			obj_to_restore.page_node.Nodes.Insert(obj_to_restore.object_position,tn_obj);
			
			// Only elements with an index attribute are rebuilt, and they also need a label
			// attribute. Otherwise the tree node just gets a name and no Tag.
			if(obj_to_restore.object_xml.Attributes["index"] != null) {
				tn_obj.Name = obj_to_restore.object_xml.Name  + "|" + obj_to_restore.object_xml.Attributes["index"].Value;
				UIflashObj obj_new = null;
				if(availableUITypes.ContainsKey(obj_to_restore.object_xml.Name)) {
					object[] obj_tmp = (object[])availableUITypes[obj_to_restore.object_xml.Name];
					obj_new = (UIflashObj)GetNewObject((Type)obj_tmp[0]);
					
					// Backup for undone op
					UndoRedoManager undoRedoE = UndoRedoManager.Instance();
					if(removeUIObjOp == null)
						removeUIObjOp = new UndoRedoOperation<UIflashObjBackup>(reverseAddUIObj);
					undoRedoE.Push(removeUIObjOp, obj_to_restore, "Add " + obj_new._name);
					
					tn_obj.Text = obj_tmp[1] + " - " + obj_to_restore.object_xml.Attributes["label"].Value;
					tn_obj.ImageIndex = treeViewIcons.Images.IndexOfKey(((Type)obj_tmp[0]).FullName);
					tn_obj.SelectedImageIndex = tn_obj.ImageIndex;
					
					Pagina_class page = (Pagina_class)tn_obj.Parent.Tag;
					// The XML goes back at the saved position. It is appended when the page is
					// empty or the position equals the child count, and otherwise inserted after
					// child position-1. For example, position 2 of 4 lands after child 1, becoming
					// child 2.
					if(page.my_node.ChildNodes.Count == 0 || obj_to_restore.object_position == page.my_node.ChildNodes.Count) {
						page.my_node.AppendChild(obj_to_restore.object_xml);
					}
					else {
						page.my_node.InsertAfter(obj_to_restore.object_xml,page.my_node.ChildNodes[obj_to_restore.object_position-1]);
					}
					setDelegatesToUIComp(obj_new);
					obj_new.tr_node = tn_obj;
					// init receives the element together with the page and function indices, so
					// the object carries the indices of the page it was restored into.
					obj_new.init(obj_to_restore.object_xml,page.m_index, page.m_funct_index);
					
					tn_obj.Tag = obj_new;

					proxy.Call("TO_UI_addObjToPageInFunction",new object[] {obj_new.getDescriptionXml(),
						page.m_index, page.m_funct_index});
					
					treeView1.SelectedNode = tn_obj;	
				}
			}
			else {
				tn_obj.Name = obj_to_restore.object_xml.Name;
			}
			
		}
	}
}
