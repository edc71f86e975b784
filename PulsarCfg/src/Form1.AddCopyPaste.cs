/*
 * Handles the editor commands that build and change the configuration tree: adding system devices
 * and on-screen widgets, adding and pasting pages, copying, duplicating, labelling and removing
 * items. Each command keeps three things in step: the XML configuration held by flashCfgFile, the
 * matching TreeNode in treeView1 or treeViewSystem, and, for widgets and pages, the embedded Flash
 * preview reached through proxy.Call. Every new item gets its delegates through
 * setDelegatesToUIComp and its next free index from flashCfgFile before it is initialised and
 * appended. Adding and removing system devices, and adding widgets, push an entry on the shared
 * UndoRedoManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.IO.Compression;
using System.Reflection;
using System.Resources;
using Flash.External;
using commComponents;
using commComponents.GlobalizedPropertyGrid;
using commComponents.CustomAttributes;
using UIComponents;
using sysComponents;
using Ionic.Zip;
using UndoMethods;


namespace PulsarCfg
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        #region "progam events"

        /// <summary>
        /// Adds a system device chosen from the system menu. The clicked item's Name is resolved
        /// with Type.GetType and its Tag must hold a UIComponentPriority; an unresolved name makes
        /// the handler return silently. A failed license check only shows a warning, and the device
        /// is still added. The instance limit is checked afterwards, so the warning can appear even
        /// when the add is then refused.
        /// </summary>
        void sysMenuAdd_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Type t = Type.GetType(e.ClickedItem.Name);
            if (t == null)
                return;
            UIComponentPriority prior = (UIComponentPriority)e.ClickedItem.Tag;
            ResourceManager r_SysConf = new ResourceManager("sysComponents.Resources.SysComp", Assembly.GetAssembly(typeof(sysComponents.SysComp)));
			string Sys_conf_SubGrp = r_SysConf.GetString("group_" + prior.group.ToString() + "_name");
            // GetNewObject returns null when the type has no public parameterless constructor, and
            // the null check below then skips the whole add.
            SysGenericObj obj = (SysGenericObj)GetNewObject(t);
		    if (obj != null)
            {
                LicenseMessage lic_msg = new LicenseMessage();
                string lic_msg_str = checkLicenseForObj(obj);
                if (lic_msg_str != "")
                {
                    lic_msg.addWarning(lic_msg_str);
                    lic_msg.ShowDialog();
                }
                // The entry in availableSysTypes is read by position: [0] is the Type used for the
                // subgroup icon, [1] the subgroup text, [2] the group key, [3] the group text and
                // [4] the prefix of the group image key.
                object[] typeInfo = (object[])availableSysTypes[obj.getHtmlName()];
                TreeNode subGrp_node = null;
                TreeNode grp_node = null;
                //gestione della creazione dei nodi subgroup e grouping
                if (!available_sysNode_subgroups.ContainsKey(obj.getHtmlName()))
                {
                    // One subgroup node is kept per XML element name in
                    // available_sysNode_subgroups and reused on later adds. It is attached to the
                    // tree only once a second device of that kind exists.
                    subGrp_node = new TreeNode();
                    subGrp_node.Name = typeInfo[2].ToString() + "_grouping";
                    subGrp_node.ImageIndex = treeViewIcons.Images.IndexOfKey(((Type)typeInfo[0]).FullName);
                    subGrp_node.SelectedImageIndex = subGrp_node.ImageIndex;
                    subGrp_node.Text = typeInfo[1].ToString();
                    available_sysNode_subgroups.Add(obj.getHtmlName(), subGrp_node);
                }
                else
                {
                    subGrp_node = (TreeNode)available_sysNode_subgroups[obj.getHtmlName()];
                }

                if (!sysNode.Nodes.ContainsKey(typeInfo[2].ToString()))
                {
                    // Group nodes are found under sysNode by their Name, which is the key in
                    // typeInfo[2], so devices of different kinds that share a key share a group.
                    grp_node = new TreeNode();
                    grp_node.Name = typeInfo[2].ToString();
                    grp_node.ImageIndex = treeViewIcons.Images.IndexOfKey(typeInfo[4] + "_img");
                    grp_node.SelectedImageIndex = grp_node.ImageIndex;
                    grp_node.Text = typeInfo[3].ToString();
                    sysNode.Nodes.Add(grp_node);
                }
                else
                {
                    grp_node = sysNode.Nodes.Find(typeInfo[2].ToString(), false)[0];
                }
                // Delegates are set before the index is taken and before initWithContainer runs,
                // so the object is fully wired before it builds its XML.
                setDelegatesToUIComp(obj);

				int index = flashCfgFile.getNextAvailableIndexForObject(obj.getHtmlName());
				// A max_instances of 0 or less means no limit. With max_instances 2 and a next
				// free index of 2, the add is refused before any XML is created.
				if (prior.max_instances > 0 && index >= prior.max_instances)
                {
                    MessageBox.Show(PulsarCfg.Properties.MyResources.Text_limit_for_obj_reached);
					return;
				}

				if (obj.initWithContainer((XmlElement)flashCfgFile.SysConfiguration, index, currentDir))
                {
					flashCfgFile.SysConfiguration.AppendChild(obj.my_node);
					int index_img = treeViewIcons.Images.IndexOfKey(t.FullName);
					TreeNode tn_obj = new TreeNode(obj.getDescription() + " - " + obj.getDefaultLabel(), index_img, index_img);
					tn_obj.Tag = obj;
					obj.tr_node = tn_obj;

					// The first device of a kind goes straight under the group, and the subgroup
					// remembers it in its Tag. When a second one arrives, the first is moved out
					// of the group into the subgroup, the Tag is cleared, and the subgroup with
					// both devices is added to the group. From the third device on, devices go
					// straight into the subgroup.
					if (subGrp_node.Nodes.Count == 0)
                    {
                        if (subGrp_node.Tag == null)
                        {
                            subGrp_node.Tag = tn_obj;
                            grp_node.Nodes.Add(tn_obj);
                        }
                        else
                        {
                            grp_node.Nodes.Remove((TreeNode)subGrp_node.Tag);
                            subGrp_node.Nodes.Add((TreeNode)subGrp_node.Tag);
                            subGrp_node.Tag = null;

                            subGrp_node.Nodes.Add(tn_obj);
                            grp_node.Nodes.Add(subGrp_node);
                        }
                    }
                    else
                    {
                        subGrp_node.Nodes.Add(tn_obj);
                    }

                    // The backup is filled after the node is placed, so object_position is its
                    // index within its final parent, either the group or the subgroup.
                    SysGenObjBackup obj_attr = new SysGenObjBackup();
                    obj_attr.object_xml = obj.my_node;
                    obj_attr.object_node = tn_obj;
                    obj_attr.object_position = obj.tr_node.Index;

                    UndoRedoManager m_undoRedoManager = UndoRedoManager.Instance();
                    UndoRedoOperation<SysGenObjBackup> StateOperationOneParameter =
                        new UndoRedoOperation<SysGenObjBackup>((val) =>
                        {
                            reverseAddSysObj(val);
                        });
                    // The pushed operation holds the backup and, when replayed, hands it to
                    // reverseAddSysObj.
                    m_undoRedoManager.Push(StateOperationOneParameter, obj_attr, "Add " + obj._name);

                    subGrp_node.Expand();
                    grp_node.Expand();
                    treeViewSystem.SelectedNode = tn_obj;
				}
			}
		}

        /// <summary>
        /// Creates an instance through the public parameterless constructor. If GetConstructor
        /// finds none, the Invoke on null throws, and that exception is caught here just like one
        /// thrown by the constructor itself, so either case yields null.
        /// </summary>
        private static object GetNewObject(Type t)
        {
            try
            {
                // Call the public parameterless constructor and return the new instance
                return t.GetConstructor(new Type[0]).Invoke(new object[0]);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a page or a widget from the add menu. The selection is first moved to the right
        /// tree level: level 1 (a Function_class node) for a page, level 2 (a Pagina_class node)
        /// for a widget. The code climbs up through Parent and then descends through FirstNode, and
        /// returns without adding anything if no node exists at that level.
        /// </summary>
        void addMenu2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            addMenu2.Hide();

            if (treeUIMenu.Visible)
                treeUIMenu.Hide();


            if (treeView1.SelectedNode == null)
            {
                // With nothing selected, the walk starts from the root. For example, a root with
                // no function child makes the page branch return at the first FirstNode check.
                treeView1.SelectedNode = treeView1.Nodes[0];
            }
        

            if (e.ClickedItem.Name == "pagina")
            {
                while (treeView1.SelectedNode.Level > 1)
                {
                    treeView1.SelectedNode = treeView1.SelectedNode.Parent;
                }
                // Descending always takes the first child. An add from the root therefore lands in
                // the first function, or for widgets in the first page of the first function.
                while (treeView1.SelectedNode.Level < 1)
                {
                    if (treeView1.SelectedNode.FirstNode != null)
                    {
                        treeView1.SelectedNode = treeView1.SelectedNode.FirstNode;
                    }
                    else
                    {
                        return;
                    }
                }
                Pagina_class paginaObj = new Pagina_class();
                if (paginaObj != null)
                {
                    setDelegatesToUIComp(paginaObj);

                    Function_class a = (Function_class)treeView1.SelectedNode.Tag;
                    // Page indexes are counted within the owning function's XML node, while widget
                    // indexes are counted per element name across the whole configuration.
                    int index = flashCfgFile.getNextAvailableIndexForPage(a.my_node);
                    if (paginaObj.initWithFunction((XmlElement)a.my_node, index))
                    {
                        a.my_node.AppendChild(paginaObj.my_node);
                        
                        TreeNode paginaNode = new TreeNode();
                        // The tree text uses the page_description and page_dafault_label fields,
                        // not values read from paginaObj.
                        paginaNode.Text = page_description + " - " + page_dafault_label;
                        paginaNode.ImageIndex = treeViewIcons.Images.IndexOfKey(paginaObj.GetType().FullName);
                        paginaNode.SelectedImageIndex = treeViewIcons.Images.IndexOfKey(paginaObj.GetType().FullName);
                        paginaNode.Tag = paginaObj;
                        
                        paginaObj.tr_node = paginaNode;
                        treeView1.SelectedNode.Nodes.Add(paginaNode);
                        // The preview is told which function gets the page by the function's
                        // _index.
                        proxy.Call(
                            "TO_UI_addPageToFunction", paginaObj.getDescriptionXml(), a._index
                        );
                    }
                }
            }
            else
            {
                while (treeView1.SelectedNode.Level > 2)
                {
                    treeView1.SelectedNode = treeView1.SelectedNode.Parent;
                }
                while (treeView1.SelectedNode.Level < 2)
                {
                    if (treeView1.SelectedNode.FirstNode != null)
                    {
                        treeView1.SelectedNode = treeView1.SelectedNode.FirstNode;
                    }
                    else
                    {
                        return;
                    }
                }

                Pagina_class p = (Pagina_class)treeView1.SelectedNode.Tag;
                Type t = Type.GetType(e.ClickedItem.Name);
                if (t == null)
                    return;
                // A UIWeatherForecast or UIMeteo widget can only be added to an empty page, and a
                // page whose single child is one of them accepts nothing more. The second check
                // compares exact types, so subclasses of these two do not trigger it.
                if (treeView1.SelectedNode.Nodes.Count > 0)
                {
                    if ((t == typeof(UIWeatherForecast)) || (t == typeof(UIMeteo)))
                    {
                        MessageBox.Show(PulsarCfg.Properties.MyResources.Add_obj_failed);
                        return;
                    }
                    if (treeView1.SelectedNode.Nodes.Count == 1)
                    {
                        if ((treeView1.SelectedNode.Nodes[0].Tag.GetType() == typeof(UIWeatherForecast)) ||
                            (treeView1.SelectedNode.Nodes[0].Tag.GetType() == typeof(UIMeteo)))
                        {
                            MessageBox.Show(PulsarCfg.Properties.MyResources.Add_obj_failed);
                            return;
                        }
                    }
                }
                UIflashObj obj = (UIflashObj)GetNewObject(t);
                setDelegatesToUIComp(obj);

                int index = flashCfgFile.getNextAvailableIndexForObject(obj.getHtmlName());
                if (obj.initWithPage((XmlElement)p.my_node, index))
                {
                    p.my_node.AppendChild(obj.my_node);
                    int index_img = treeViewIcons.Images.IndexOfKey(t.FullName);
                    TreeNode tn_obj = new TreeNode(obj.getDescription() + " - " + obj.getDefaultLabel(), index_img, index_img);
                    // The node Name joins the XML element name and the index with "|", for example
                    // an element named button with index 3 gives "button|3".
                    tn_obj.Name = obj.my_node.Name + "|" + index.ToString();
                    tn_obj.Tag = obj;
                    obj.tr_node = tn_obj;
                    treeView1.SelectedNode.Nodes.Add(tn_obj);
                    // The preview finds the target page by the page index together with its
                    // function index.
                    proxy.Call(
                        "TO_UI_addObjToPageInFunction", obj.getDescriptionXml(), p.m_index, p.m_funct_index
                    );

                    // This backup records the page's tree node rather than the widget's node,
                    // together with the widget's position among the page's children.
                    // reverseAddUIObj receives it on undo.
                    UIflashObjBackup obj_attr = new UIflashObjBackup();
                    obj_attr.object_xml = obj.my_node;
                    obj_attr.page_node = p.tr_node;
                    obj_attr.object_position = obj.tr_node.Index;

                    UndoRedoManager m_undoRedoManager = UndoRedoManager.Instance();
                    UndoRedoOperation<UIflashObjBackup> StateOperationOneParameter =
                        new UndoRedoOperation<UIflashObjBackup>((val) =>
                        {
                            reverseAddUIObj(val);
                        });
                    m_undoRedoManager.Push(StateOperationOneParameter, obj_attr, "Add " + obj._name);
                }
            }
        }

        void propertyGrid1_ParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the property editor of whatever the grid now shows. The check goes by runtime
        /// type, in the order widget, system object, function, page. Any exception thrown during
        /// the refresh is swallowed, so selecting an object never fails here.
        /// </summary>
        void propertyGrid1_SelectedObjectsChanged(object sender, EventArgs e)
        {
            try
            {
                if (propertyGrid1.SelectedObject != null)
                {
                    if (propertyGrid1.SelectedObject is UIflashObj)
                        ((UIflashObj)propertyGrid1.SelectedObject).updatePropertyEditorWhenSelected();
                    else if (propertyGrid1.SelectedObject is SysGenericObj)
                        ((SysGenericObj)propertyGrid1.SelectedObject).updatePropertyEditorWhenSelected();
                    else if (propertyGrid1.SelectedObject is Function_class)
                        ((Function_class)propertyGrid1.SelectedObject).updatePropertyEditorWhenSelected();
                    else if (propertyGrid1.SelectedObject is Pagina_class)
                        ((Pagina_class)propertyGrid1.SelectedObject).updatePropertyEditorWhenSelected();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes the selected system device from both the configuration XML and the system tree.
        /// </summary>
        void RemoveCmd_Click(object sender, EventArgs e)
        {
            SysGenericObj obj = (SysGenericObj)treeViewSystem.SelectedNode.Tag;
            if (obj != null)
            {

                // undo stuff
                SysGenObjBackup obj_attr = new SysGenObjBackup();
                // The backup is taken before RemoveChild and Remove run, so it still holds the
                // node's original position within its parent. restoreSysObj receives it when the
                // removal is undone.
                obj_attr.object_xml = obj.my_node;
                obj_attr.object_node = obj.tr_node;
                obj_attr.object_position = obj.tr_node.Index;

                UndoRedoManager m_undoRedoManager = UndoRedoManager.Instance();
                UndoRedoOperation<SysGenObjBackup> StateOperationOneParameter =
                    new UndoRedoOperation<SysGenObjBackup>((val) =>
                    {
                        restoreSysObj(val);
                    });
                m_undoRedoManager.Push(StateOperationOneParameter, obj_attr, "Remove " + obj._name);
                            
                // fine undo stuff

                flashCfgFile.SysConfiguration.RemoveChild(obj.my_node);
                TreeNode sub = (TreeNode)available_sysNode_subgroups[obj.getHtmlName()];
                if (sub != null && sub.Tag == obj.tr_node)
                    sub.Tag = null;
                treeViewSystem.SelectedNode.Remove();

            }
        }

        /// <summary>
        /// A right click first makes the clicked node the selection, so prepareRightClickMenu works
        /// on that node. The menu is shown only when it returns true, at the click point converted
        /// from tree to screen coordinates.
        /// </summary>
        void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
			if (e.Button == MouseButtons.Right)
            {
				treeView1.SelectedNode = e.Node;
				if (prepareRightClickMenu())
				{
					treeUIMenu.Show(treeView1.PointToScreen(e.Location));
				}
			}
		}

        /// <summary>
        /// Fills the copy buffer that pasteUImenuItem_Click reads. At level 3 and deeper the
        /// selected widget becomes obj_to_copy, and any multi-selection is copied into
        /// obj_to_copy_bis after that list is cleared. At level 2 the page is copied, but only
        /// while no widget is selected. Either case enables the paste button.
        /// </summary>
        void copyUImenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Level > 2)
                {
                    if (selected_obj != null)
                    {
                        obj_to_copy = selected_obj;
                        pasteBtn.Enabled = true;

                        obj_to_copy_bis.Clear();
                        if ((selected_objs.Count > 0))
                            foreach (UIflashObj o_to_copy in selected_objs)
                            {
                                obj_to_copy_bis.Add(o_to_copy);
                            }
                    }
                }
                else if (treeView1.SelectedNode.Level > 1)
                {
                    if (selected_page != null && selected_obj == null)
                    {
                        obj_to_copy = selected_page;
                        pasteBtn.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Duplicates the selected system device in place. Only nodes at level 2 or deeper whose
        /// Tag holds an object qualify, so group and subgroup nodes, whose Tag is a TreeNode or
        /// null, are either skipped or must not reach the cast below.
        /// </summary>
        void duplicate_Click(object sender, EventArgs e)
        {
            if (treeViewSystem.SelectedNode != null && treeViewSystem.SelectedNode.Level >= 2)
            {
                if (treeViewSystem.SelectedNode.Tag == null)
                    return;
                SysGenericObj my_Obj = (SysGenericObj)GetNewObject(treeViewSystem.SelectedNode.Tag.GetType());
                int index = flashCfgFile.getNextAvailableIndexForObject(my_Obj.getHtmlName());

                if (((SysGenericObj)treeViewSystem.SelectedNode.Tag).GetAttributes().Count > 0)
                {
                    // The first custom attribute of the source object is taken as its
                    // UIComponentPriority, and it applies the same instance limit as the add menu.
                    // With no attributes, no limit is checked.
                    UIComponentPriority prior = (UIComponentPriority)((SysGenericObj)treeViewSystem.SelectedNode.Tag).GetAttributes()[0];
                    if (prior.max_instances > 0 && index >= prior.max_instances)
                    {
                        MessageBox.Show(PulsarCfg.Properties.MyResources.Text_limit_for_obj_reached);
                        return;
                    }
                }
                setDelegatesToUIComp(my_Obj);
                // The copy starts from a clone of the source XML. index, label and storage_id are
                // rewritten only when the attribute already exists: label becomes the source name
                // plus "_Copy", and storage_id gets a fresh value from Utilities.GenerateId, so
                // the two devices do not share a storage id.
                XmlNode my_node = ((SysGenericObj)treeViewSystem.SelectedNode.Tag).my_node.Clone();
                if (((XmlElement)my_node).Attributes["index"] != null)
                {
                    ((XmlElement)my_node).SetAttribute("index", index.ToString());
                }

                if (((XmlElement)my_node).Attributes["label"] != null)
                {
                    ((XmlElement)my_node).SetAttribute("label", ((SysGenericObj)treeViewSystem.SelectedNode.Tag).name + "_Copy");
                }

                if (((XmlElement)my_node).Attributes["storage_id"] != null)
                {
                    ((XmlElement)my_node).SetAttribute("storage_id", Utilities.GenerateId());
                }
                // init reads the object's settings back from the edited clone, and only then is
                // the clone appended to SysConfiguration.
                my_Obj.init(my_node, currentDir);
                flashCfgFile.SysConfiguration.AppendChild(my_node);

                // The tree node is cloned from the source node, then retitled. Its text is cut
                // after the first hyphen plus one character and the new name is appended. For
                // example, "Sensor - Hall" keeps "Sensor - ". If the text has no hyphen, IndexOf
                // returns -1 and only the first character is kept.
                TreeNode sys_object_tree_node = (TreeNode)treeViewSystem.SelectedNode.Clone();
                sys_object_tree_node.Text = sys_object_tree_node.Text.Substring(0, sys_object_tree_node.Text.IndexOf("-") + 2) + my_Obj.name;

                my_Obj.tr_node = sys_object_tree_node;
                sys_object_tree_node.Tag = my_Obj;

                // The type entry is looked up by the cloned XML element name, which matches the
                // key getHtmlName gives in the add handler. The grouping steps below are the same
                // as in sysMenuAdd_DropDownItemClicked.
                object[] typeInfo = (object[])availableSysTypes[my_node.Name];
                TreeNode subGrp_node = null;
                TreeNode grp_node = null;
                //gestione della creazione dei nodi subgroup e grouping
                if (!available_sysNode_subgroups.ContainsKey(my_node.Name))
                {
                    subGrp_node = new TreeNode();
                    subGrp_node.Name = typeInfo[2].ToString() + "_grouping";
                    subGrp_node.ImageIndex = treeViewIcons.Images.IndexOfKey(((Type)typeInfo[0]).FullName);
                    subGrp_node.SelectedImageIndex = subGrp_node.ImageIndex;
                    subGrp_node.Text = typeInfo[1].ToString();
                    available_sysNode_subgroups.Add(my_node.Name, subGrp_node);
                }
                else
                {
                    subGrp_node = (TreeNode)available_sysNode_subgroups[my_node.Name];
                }

                if (!sysNode.Nodes.ContainsKey(typeInfo[2].ToString()))
                {
                    grp_node = new TreeNode();
                    grp_node.Name = typeInfo[2].ToString();
                    grp_node.ImageIndex = treeViewIcons.Images.IndexOfKey(typeInfo[4] + "_img");
                    grp_node.SelectedImageIndex = grp_node.ImageIndex;
                    grp_node.Text = typeInfo[3].ToString();
                    sysNode.Nodes.Add(grp_node);
                }
                else
                {
                    grp_node = sysNode.Nodes.Find(typeInfo[2].ToString(), false)[0];
                }


                if (subGrp_node.Nodes.Count == 0)
                {
                    if (subGrp_node.Tag == null)
                    {
                        subGrp_node.Tag = sys_object_tree_node;
                        grp_node.Nodes.Add(sys_object_tree_node);
                    }
                    else
                    {
                        grp_node.Nodes.Remove((TreeNode)subGrp_node.Tag);
                        subGrp_node.Nodes.Add((TreeNode)subGrp_node.Tag);
                        subGrp_node.Tag = null;

                        subGrp_node.Nodes.Add(sys_object_tree_node);
                        grp_node.Nodes.Add(subGrp_node);
                    }
                }
                else
                {
                    subGrp_node.Nodes.Add(sys_object_tree_node);
                }

                // updateAfterSystemLoadFinished is called only after the node is in the tree, so
                // the parent used by Expand already exists.
                my_Obj.updateAfterSystemLoadFinished();
                sys_object_tree_node.Parent.Expand();
                treeViewSystem.SelectedNode = sys_object_tree_node;
            }
        }

        /// <summary>
        /// Pastes whatever copyUImenuItem_Click buffered. The target is found with the same climb
        /// and descend walk as the add menu: a page for widgets, a function for pages.
        /// </summary>
        void pasteUImenuItem_Click(object sender, EventArgs e)
        {
            if (obj_to_copy != null)
            {
                if (treeView1.SelectedNode == null)
                {
                    treeView1.SelectedNode = treeView1.Nodes[0];
                }
                Type t = obj_to_copy.GetType();
                // Only direct subclasses of UIflashObj take the widget branch, because BaseType is
                // compared rather than using "is".
                if (t.BaseType == typeof(UIflashObj))
                {
                    while (treeView1.SelectedNode.Level > 2)
                    {
                        treeView1.SelectedNode = treeView1.SelectedNode.Parent;
                    }
                    while (treeView1.SelectedNode.Level < 2)
                    {
                        if (treeView1.SelectedNode.FirstNode != null)
                        {
                            treeView1.SelectedNode = treeView1.SelectedNode.FirstNode;
                        }
                        else
                        {
                            return;
                        }
                    }
                    Pagina_class p = (Pagina_class)treeView1.SelectedNode.Tag;
                    UIflashObj obj = (UIflashObj)GetNewObject(t);
                    setDelegatesToUIComp(obj);

                    int index = flashCfgFile.getNextAvailableIndexForObject(obj.getHtmlName());
                    // initWithPageCopy builds a new XML node from the copied widget's XML, using
                    // the new page and a fresh index. Unlike the add menu, no UIMeteo or
                    // UIWeatherForecast check is made here.
                    if (obj.initWithPageCopy((XmlElement)p.my_node, index, (XmlElement)((UIflashObj)obj_to_copy).my_node))
                    {
                        p.my_node.AppendChild(obj.my_node);
                        int index_img = treeViewIcons.Images.IndexOfKey(t.FullName);
                        // Pasted widgets are titled with their _name rather than the default
                        // label, so they keep the copied name.
                        TreeNode tn_obj = new TreeNode(obj.getDescription() + " - " + obj._name, index_img, index_img);
                        tn_obj.Name = obj.my_node.Name + "|" + index.ToString();
                        tn_obj.Tag = obj;
                        obj.tr_node = tn_obj;
                        treeView1.SelectedNode.Nodes.Add(tn_obj);
                        treeView1.ExpandAll();
                        proxy.Call(
                            "TO_UI_addObjToPageInFunction", obj.getDescriptionXml(), p.m_index, p.m_funct_index
                        );
                    }

                    // Each widget in the multi-selection buffer is pasted the same way, each
                    // getting its own fresh index. This loop runs whether or not the primary paste
                    // succeeded.
                    if (obj_to_copy_bis != null)
                    {
                        foreach (object obj_to_copy_bisI in obj_to_copy_bis)
                        {
                            t = obj_to_copy_bisI.GetType();
                            if (t.BaseType == typeof(UIflashObj))
                            {
                                obj = (UIflashObj)GetNewObject(t);
                                setDelegatesToUIComp(obj);

                                index = flashCfgFile.getNextAvailableIndexForObject(obj.getHtmlName());
                                if (obj.initWithPageCopy((XmlElement)p.my_node, index, (XmlElement)((UIflashObj)obj_to_copy_bisI).my_node))
                                {
                                    p.my_node.AppendChild(obj.my_node);
                                    int index_img_bis = treeViewIcons.Images.IndexOfKey(t.FullName);
                                    TreeNode tn_obj_bis = new TreeNode(obj.getDescription() + " - " + obj._name, index_img_bis, index_img_bis);
                                    tn_obj_bis.Name = obj.my_node.Name + "|" + index.ToString();
                                    tn_obj_bis.Tag = obj;
                                    obj.tr_node = tn_obj_bis;
                                    treeView1.SelectedNode.Nodes.Add(tn_obj_bis);
                                    treeView1.ExpandAll();
                                    proxy.Call(
                                        "TO_UI_addObjToPageInFunction", obj.getDescriptionXml(), p.m_index, p.m_funct_index
                                    );

                                }
                            }
                        }
                    }
                }
                else if (t == typeof(Pagina_class))
                {
                    while (treeView1.SelectedNode.Level > 1)
                    {
                        treeView1.SelectedNode = treeView1.SelectedNode.Parent;
                    }
                    while (treeView1.SelectedNode.Level < 1)
                    {
                        if (treeView1.SelectedNode.FirstNode != null)
                        {
                            treeView1.SelectedNode = treeView1.SelectedNode.FirstNode;
                        }
                        else
                        {
                            return;
                        }
                    }
                    TreeNode fn = treeView1.SelectedNode;
                    Pagina_class paginaObj = new Pagina_class();
                    if (paginaObj != null)
                    {
                        setDelegatesToUIComp(paginaObj);

                        Function_class a = (Function_class)fn.Tag;
                        int index = flashCfgFile.getNextAvailableIndexForPage(a.my_node);
                        // initWithFunctionCopy copies the page XML, including its widgets, under
                        // the target function with a fresh page index.
                        if (paginaObj.initWithFunctionCopy((XmlElement)a.my_node, index, (XmlElement)((Pagina_class)obj_to_copy).my_node))
                        {
                            a.my_node.AppendChild(paginaObj.my_node);

                            TreeNode paginaNode = new TreeNode();
                            paginaNode.Text = PulsarCfg.Properties.MyResources.Page_description + " - " + paginaObj.name;
                            paginaNode.ImageIndex = treeViewIcons.Images.IndexOfKey(paginaObj.GetType().FullName);
                            paginaNode.SelectedImageIndex = treeViewIcons.Images.IndexOfKey(paginaObj.GetType().FullName);
                            paginaNode.Tag = paginaObj;
                            paginaObj.tr_node = paginaNode;
                            fn.Nodes.Add(paginaNode);
                            // AddUINode receives the copied page XML and its tree node only after
                            // that node is attached under the function.
                            AddUINode(paginaObj.my_node, paginaNode);
                            // The preview receives the page's full OuterXml, including child
                            // widgets, instead of the getDescriptionXml used when adding an empty
                            // page.
                            proxy.Call(
                                "TO_UI_addPageToFunction", paginaObj.my_node.OuterXml, a._index
                            );
                            paginaNode.Expand();
                            fn.Expand();
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Adds a UIScritta beside the selected widget on the same page, carrying the same
        /// Etichetta and placed 70 units to the right at the same Y. Climbing to the page leaves
        /// the page selected afterwards.
        /// </summary>
        void addTextLabelWithObjectNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Level > 2)
                {
                    if (selected_obj != null)
                    {
                        UIflashObj origin_obj = selected_obj;
                        string orig_obj_label = origin_obj.Etichetta;

                        while (treeView1.SelectedNode.Level > 2)
                        {
                            treeView1.SelectedNode = treeView1.SelectedNode.Parent;
                        }

                        Pagina_class p = (Pagina_class)treeView1.SelectedNode.Tag;
                        Type t = typeof(UIScritta);
                        UIflashObj obj = (UIflashObj)GetNewObject(t);
                        setDelegatesToUIComp(obj);

                        int index = flashCfgFile.getNextAvailableIndexForObject(obj.getHtmlName());
                        if (obj.initWithPage((XmlElement)p.my_node, index))
                        {
                            p.my_node.AppendChild(obj.my_node);
                            int index_img = treeViewIcons.Images.IndexOfKey(t.FullName);
                            TreeNode tn_obj = new TreeNode(obj.getDescription() + " - " + obj.getDefaultLabel(), index_img, index_img);
                            tn_obj.Name = obj.my_node.Name + "|" + index.ToString();
                            tn_obj.Tag = obj;
                            obj.tr_node = tn_obj;

                            // Etichetta and Posizione are set before getDescriptionXml is called,
                            // so the preview receives the copied label and the shifted position.
                            obj.Etichetta = orig_obj_label;
                            obj.Posizione = new Point(origin_obj.Posizione.X + 70, origin_obj.Posizione.Y);
                            
                            treeView1.SelectedNode.Nodes.Add(tn_obj);
                            proxy.Call(
                                "TO_UI_addObjToPageInFunction", obj.getDescriptionXml(), p.m_index, p.m_funct_index
                            );

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls SetLabelFromETS on the selected widget and then on every widget in selected_objs.
        /// Nothing is pushed on the undo stack.
        /// </summary>
        void addETSLabelToObjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Level > 2)
                {
                    if (selected_obj != null)
                    {
                        UIflashObj origin_obj = selected_obj;
                        origin_obj.SetLabelFromETS();
                        if (selected_objs.Count > 0)
                        {
                            foreach (UIflashObj o_to_copy in selected_objs)
                            {
                                o_to_copy.SetLabelFromETS();
                            }
                        }
                    }
                }
            }
        }

        void removeObjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cancObj();
        }


        #endregion


        #region "adding UIobjs and/or sysObjs"

        /// <summary>
        /// Checks the device against the license held by the SysComp object in the Tag of the
        /// system tree's root. It returns an empty string when the license is valid, or when the
        /// required license type is not one listed below. Otherwise it returns a warning built from
        /// the device description, its default label and the resource title of the missing feature.
        /// </summary>
        private string checkLicenseForObj(SysGenericObj obj)
        {
            SysComp SystemConfig = (SysComp)treeViewSystem.Nodes[0].Tag;
            if (!obj.IsLicenseValid(SystemConfig.license))
            {
                switch (obj.getRequiredLicense())
                {
                    case CfgLicenseType.LIC_ALARM:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.AlarmSys_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }

                    case CfgLicenseType.LIC_INTERCOM:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.Intercom_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }

                    case CfgLicenseType.LIC_MODBUS_TCP:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.Modbus_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }

                    case CfgLicenseType.LIC_IRTRANS:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.IR_Trans_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }

                    case CfgLicenseType.LIC_REPORT:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.Report_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }

                    case CfgLicenseType.LIC_PBX:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.PBX_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }
                    case CfgLicenseType.LIC_AUDIO_VIDEO:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.Audio_video_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }
                    case CfgLicenseType.LIC_WEBLSERVER_LITE:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.Web_light_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }
                    case CfgLicenseType.LIC_LUTRON:
                        {
                            return obj.getDescription() + " - " + obj.getDefaultLabel() + PulsarCfg.Properties.MyResources.Exp_License + PulsarCfg.Properties.MyResources.Lutron_Tit + PulsarCfg.Properties.MyResources.Exp_NotActive;
                        }
                    default:
                        break;

                }
            }
            return "";
        }

       #endregion
    }
}
