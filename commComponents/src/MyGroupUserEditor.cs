/*
 * Edits the groups and users held in a PrivilegesObj through a dialog with two parts: a TreeView
 * whose top-level nodes are groups with their users as children, and a PropertyGrid that shows the
 * object in the selected node's Tag. Users without a group sit under one top-level node whose Tag
 * is null, and the handlers tell that node apart from real groups by its null Tag. The button,
 * drag-and-drop and property-grid handlers keep four things in step: the tree, each group's
 * users_list, privileges.groups and privileges.users. populateTree must run after construction to
 * fill the tree, because the id helpers read existing ids from the tree nodes rather than from the
 * lists. Edits change the objects in privileges as they happen, and OK and Cancel only set
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using commComponents.Resources;

namespace commComponents
{
    public class MyGroupUserEditor : Form
    {
        private Button okButton;
        private TreeView usersTree;
        private Button cancelButton;
        private Button newUButton;
        private Button deleteButton;
        private Button newGButton;
        private SplitContainer splitContainer1;
        private PropertyGrid propertyGrid;
        private Label title;
        private ImageList imageList1;
        private IContainer components;
        /// <summary>
        /// The model being edited; every tree node's Tag points to an object in its groups or users
        /// lists, and changes are made to those objects in place.
        /// </summary>
        private PrivilegesObj privileges;

        public MyGroupUserEditor(PrivilegesObj projPrivileges)
        {
            // A null argument yields an empty PrivilegesObj, so the rest of the class uses
            // privileges without null checks.
            if (projPrivileges == null)
                privileges = new PrivilegesObj();
            else privileges = projPrivileges;
            // Runs before the font change so the controls it creates already exist when the form's
            // font is replaced and passed to Utilities.UpdateFont.
            InitializeComponent();

            // se Arial Unicode MS è installato creo un font con quella famiglia
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS")) this.Font = new Font("Arial Unicode MS", this.Font.Size);
            Utilities.UpdateFont(this);

        }

        /// <summary>
        /// Builds a new PrivilegesObj from the groups, users, my_node, checkRestrictedObjects_Del
        /// and searchObjByType members of privileges as they stand after editing.
        /// </summary>
        public PrivilegesObj getPrivileges()
        {
            return new PrivilegesObj(privileges.groups, privileges.users, privileges.my_node, 
                privileges.checkRestrictedObjects_Del, privileges.searchObjByType);
        }

        /// <summary>
        /// Scans only top-level nodes with a Tag, which skips the no-group node, and returns one
        /// more than the highest group id. With ids 0, 2 and 5 it returns 6, and with no groups the
        /// -1 start gives 0. Gaps left by deleted groups are not reused.
        /// </summary>
        private int getNextAvailableGroupId()
        {
            //Return the next free group id available
            int riferimento = -1;
            foreach (TreeNode tn in usersTree.Nodes)
            {
                if (tn.Tag != null)
                {
                    int app = ((GroupObj)tn.Tag).getId();
                    if ( app> riferimento)
                    {
                        riferimento = app;
                    }
                }
            }
            return riferimento + 1;
        }

        /// <summary>
        /// Uses the same scheme over every child of every top-level node, including users under the
        /// no-group node; each child Tag is cast to UserObj. With user ids 1 and 4 it returns 5,
        /// and an empty tree gives 0.
        /// </summary>
        private int getNextAvailableUserId()
        {
            //Return next free user id available
            int riferimento = -1;
            int app;
            foreach (TreeNode gn in usersTree.Nodes)
            {
                //Cycle all child nodes
                foreach (TreeNode un in gn.Nodes)
                {
                    app = ((UserObj)un.Tag).getId();
                    if (app > riferimento)
                    {
                        riferimento = app;
                    }
                }
            }
            return riferimento + 1;
        }

        public void setTitle(string projName)
        {
            this.Text = "Users Editor: " + projName;
        }

        /// <summary>
        /// Appends nodes without clearing the tree, then expands all of them.
        /// </summary>
        public void populateTree()
        {
            TreeNode gNode, uNode;

            // Group nodes come first, each with the users from its users_list as children, so
            // users_list decides the membership shown.
            foreach (GroupObj g in privileges.groups)
            {
                gNode = new TreeNode(g.name);
                gNode.Tag = g;
                usersTree.Nodes.Add(gNode);
                foreach (UserObj u in g.users_list)
                {
                    uNode = new TreeNode(u.name);
                    uNode.ImageIndex = 1;
                    uNode.SelectedImageIndex = 1;
                    uNode.Tag = u;
                    gNode.Nodes.Add(uNode);
                }
            }
            int groupIndex;
            TreeNode empty_group;
            // Only users with a null memberOf are placed here; users that belong to a group were
            // already added through their group's users_list.
            foreach (UserObj u in privileges.users)
            {
                if (u.memberOf == null)
                {
                    groupIndex = 0;
                    // Looks for an existing no-group node (null Tag). If the loop finishes without
                    // one, groupIndex equals Count and a new node is appended.
                    for (; groupIndex < usersTree.Nodes.Count; groupIndex++)
                    {
                        if (usersTree.Nodes[groupIndex].Tag == null) break;
                    }
                    if (groupIndex == usersTree.Nodes.Count)
                    {
                        usersTree.Nodes.Add(new TreeNode(commComponents.Resources.GroupObj.user_wo_group));
                    }
                    empty_group = new TreeNode(u.name);
                    empty_group.Tag = u;
                    empty_group.ImageIndex = 1;
                    empty_group.SelectedImageIndex = 1;
                    // The user goes under the last top-level node rather than under groupIndex. On
                    // an empty tree the no-group node is appended after every group node, so the
                    // last node is that one.
                    usersTree.Nodes[usersTree.Nodes.Count - 1].Nodes.Add(empty_group);
                }
            }
            usersTree.ExpandAll();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-generated layout. Besides applying resources, it wires the tree's drag, drop
        /// and selection events and the property-grid and button handlers below. It also assigns
        /// imageList1 to the tree, so user nodes can use image index 1 while group nodes keep the
        /// default index.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyGroupUserEditor));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.usersTree = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.newGButton = new System.Windows.Forms.Button();
            this.newUButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.title = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.usersTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer1.Panel2.Controls.Add(this.newGButton);
            this.splitContainer1.Panel2.Controls.Add(this.newUButton);
            this.splitContainer1.Panel2.Controls.Add(this.deleteButton);
            // 
            // usersTree
            // 
            this.usersTree.AllowDrop = true;
            resources.ApplyResources(this.usersTree, "usersTree");
            this.usersTree.HideSelection = false;
            this.usersTree.ImageList = this.imageList1;
            this.usersTree.Name = "usersTree";
            this.usersTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.usersTree_ItemDrag);
            this.usersTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.usersTree_AfterSelect);
            this.usersTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.usersTree_DragDrop);
            this.usersTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.usersTree_DragEnter);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "27-Group.png");
            this.imageList1.Images.SetKeyName(1, "28-User.png");
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
            // 
            // newGButton
            // 
            resources.ApplyResources(this.newGButton, "newGButton");
            this.newGButton.Name = "newGButton";
            this.newGButton.UseVisualStyleBackColor = true;
            this.newGButton.Click += new System.EventHandler(this.newGButton_Click);
            // 
            // newUButton
            // 
            resources.ApplyResources(this.newUButton, "newUButton");
            this.newUButton.Name = "newUButton";
            this.newUButton.UseVisualStyleBackColor = true;
            this.newUButton.Click += new System.EventHandler(this.newUButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // title
            // 
            resources.ApplyResources(this.title, "title");
            this.title.Name = "title";
            // 
            // MyGroupUserEditor
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.title);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "MyGroupUserEditor";
            this.ShowIcon = false;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }			
        #endregion

        /// <summary>
        /// Adds a user to the group of the selected node, which is the node itself if a group is
        /// selected or its parent if a user is selected. With nothing selected, the user goes to
        /// the no-group node, which is created if absent. Every branch adds the new user to
        /// privileges.users.
        /// </summary>
        private void newUButton_Click(object sender, EventArgs e)
        {
            UserObj uentry;
            TreeNode utn;
            if (usersTree.SelectedNode != null)
            {
                // getNextAvailableUserId is called three times, but the tree does not change
                // between the calls, so all three return the same value. With users 0 and 2
                // present, the entry gets id 3 and both its name and node text read "User 3".
                uentry = new UserObj(getNextAvailableUserId(), "User " + getNextAvailableUserId().ToString());
                privileges.users.Add(uentry);
                utn = new TreeNode("User " + getNextAvailableUserId().ToString());
                utn.Tag = uentry;
                utn.SelectedImageIndex = 1;
                utn.ImageIndex = 1;
                if (usersTree.SelectedNode.Level == 0) //group selected
                {
                    // Under the no-group node the user gets no group defaults and no membership.
                    // Under a real group it first copies the group's properties and then joins its
                    // users_list.
                    if (usersTree.SelectedNode.Tag != null)
                    {
                        uentry.copyPropertiesFromGroup((GroupObj)usersTree.SelectedNode.Tag);
                        ((GroupObj)usersTree.SelectedNode.Tag).addUser(uentry); 
                    }
                    usersTree.SelectedNode.Nodes.Add(utn);
                    usersTree.SelectedNode.ExpandAll();
                }
                else //child node
                {
                    if (usersTree.SelectedNode.Parent.Tag != null)
                    {
                        uentry.copyPropertiesFromGroup((GroupObj)usersTree.SelectedNode.Parent.Tag);
                        ((GroupObj)usersTree.SelectedNode.Parent.Tag).addUser(uentry);
                    }
                    usersTree.SelectedNode.Parent.Nodes.Add(utn);
                    usersTree.SelectedNode.Parent.ExpandAll();
                }
                // Selecting the new node fires AfterSelect, which loads the user into the property
                // grid.
                usersTree.SelectedNode = utn;
            }
            else
            {
                // With no selection, the first no-group node found takes the user, and the return
                // skips the refresh at the end.
                foreach (TreeNode gn in usersTree.Nodes)
                {
                    if (gn.Tag == null)
                    {
                        uentry = new UserObj(getNextAvailableUserId(), "User " + getNextAvailableUserId().ToString());
                        privileges.users.Add(uentry);
                        utn = new TreeNode("User " + getNextAvailableUserId().ToString());
                        utn.Tag = uentry;
                        utn.SelectedImageIndex = 1;
                        utn.ImageIndex = 1;
                        gn.Nodes.Add(utn);
                        gn.ExpandAll();
                        usersTree.SelectedNode = utn;
                        return;
                    }
                }
                // No no-group node exists yet, so one is created holding the new user and appended
                // after all current top-level nodes.
                TreeNode newN = new TreeNode(commComponents.Resources.GroupObj.user_wo_group);
                uentry = new UserObj(getNextAvailableUserId(), "User " + getNextAvailableUserId().ToString());
                privileges.users.Add(uentry);
                utn = new TreeNode("User " + getNextAvailableUserId().ToString());
                utn.Tag = uentry;
                utn.SelectedImageIndex = 1;
                utn.ImageIndex = 1;
                newN.Nodes.Add(utn);
                newN.ExpandAll();
                usersTree.Nodes.Add(newN);
                usersTree.SelectedNode = utn;
            }
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Creates a group with the next free id, named and shown as "Group n" in the same way as
        /// new users. Its node is appended at the end of the top level, after any no-group node,
        /// and the new group is not selected.
        /// </summary>
        private void newGButton_Click(object sender, EventArgs e)
        {
            GroupObj gentry = new GroupObj(getNextAvailableGroupId(), "Group " + getNextAvailableGroupId().ToString());
            privileges.groups.Add(gentry);
            TreeNode gtn = new TreeNode("Group " + getNextAvailableGroupId().ToString());
            gtn.Tag = gentry;
            usersTree.Nodes.Add(gtn);
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Deletes the selected group or user after a Yes confirmation; when the no-group node is
        /// selected it only refreshes the grid.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (usersTree.SelectedNode != null)
            {
                if (usersTree.SelectedNode.Level == 0 && usersTree.SelectedNode.Tag != null)
                {
                    //Delete a group
                    if (MessageBox.Show(commComponents.Resources.strings.GroupDelete,"Warning!",
                        MessageBoxButtons.YesNo,MessageBoxIcon.Warning)!=DialogResult.Yes)
                    {
                        propertyGrid.Refresh();
                        return;
                    }
                  
                    // When set, checkRestrictedObjects_Del returns the objects whose restrictions
                    // depend on the group. They are listed in a PrivilegesMessage, and the group
                    // is then removed from each one's restrictions.
                    if (privileges.checkRestrictedObjects_Del != null)
                    {
                        //Checks for all the objects which depend on the group to be removed
                        List<object> returnObjs = privileges.checkRestrictedObjects_Del(
                            (GroupObj)usersTree.SelectedNode.Tag);
                        if (returnObjs != null && returnObjs.Count > 0)
                        {
                            PrivilegesMessage pm = new PrivilegesMessage();
                            pm.setStartMessage(false, ((GroupObj)usersTree.SelectedNode.Tag).name);
                            foreach (object op in returnObjs)
                            {
                                // Each object's display name comes from the first member named
                                // _name on its base type, read as a field, or else from a public
                                // name property. Objects with neither are left out of the list.
                                if (op.GetType().BaseType.GetMember("_name").Length > 0)
                                {
                                    FieldInfo field = (FieldInfo)op.GetType().BaseType.GetMember("_name").GetValue(0);
                                    pm.addWarning((string)field.GetValue(op));
                                }
                                else if (op.GetType().GetProperty("name") != null)
                                {
                                    PropertyInfo prop = op.GetType().GetProperty("name");
                                    pm.addWarning((string)prop.GetValue(op, null));
                                }
                            }

                            //Show message to the user about the objects which restrictions will be removed
                            DialogResult pmResult = pm.ShowDialog();
                            // A form shown with ShowDialog is not disposed when it closes, hence
                            // the explicit Dispose. Only a No result stops the deletion; any other
                            // result goes on.
                            pm.Dispose();
                            if (pmResult == DialogResult.No) return;

                            foreach (object op in returnObjs)
                            {
                                // The restrictions object is read, the group is removed from its
                                // groups list, and the same object is assigned back through the
                                // property's setter.
                                if (op.GetType().GetProperty("restrictions") != null)
                                {
                                    PropertyInfo prop = op.GetType().GetProperty("restrictions");
                                    PrivilegesObj rObj = (PrivilegesObj)prop.GetValue(op, null);
                                    rObj.groups.Remove((GroupObj)usersTree.SelectedNode.Tag);
                                    prop.SetValue(op, rObj, null);
                                }
                            }
                        }    
                    }

                    // Only the group list changes here; the group's users stay in privileges.users
                    // and become group-less below.
                    privileges.groups.Remove((GroupObj)usersTree.SelectedNode.Tag);

                    // If a no-group node exists, each child is detached and moved there with
                    // memberOf cleared. Nodes[0] is taken each time because each removal shifts
                    // the rest. The emptied group node is then removed and the method returns at
                    // once, so the foreach never resumes over the changed Nodes collection.
                    foreach (TreeNode gNode in usersTree.Nodes)
                    {
                        if (gNode.Tag == null)
                        {
                            while (usersTree.SelectedNode.Nodes.Count > 0)
                            {
                                TreeNode us = usersTree.SelectedNode.Nodes[0];
                                us.Remove();
                                gNode.Nodes.Add(us);
                                ((UserObj)us.Tag).memberOf = null;
                            }
                            usersTree.SelectedNode.Remove();
                            propertyGrid.Refresh();
                            return;
                        }
                    }
                    // With no no-group node present, the deleted group's own node becomes it. Its
                    // users keep their places and lose memberOf, and the null Tag set below marks
                    // the node as the no-group node.
                    foreach (TreeNode us in usersTree.SelectedNode.Nodes)
                    {
                        ((UserObj)us.Tag).memberOf = null;
                    }
                    usersTree.SelectedNode.Text = commComponents.Resources.GroupObj.user_wo_group;
                    usersTree.SelectedNode.Tag = null;
                }
                else if (usersTree.SelectedNode.Level == 1)
                {
                    //Delete a user
                    if (MessageBox.Show(commComponents.Resources.strings.UserDelete, "Warning!",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        propertyGrid.Refresh();
                        return;
                    }

                    // Uses the same dependent-object check as group deletion, but removes the user
                    // from each object's restrictions users list.
                    if (privileges.checkRestrictedObjects_Del != null)
                    {
                        //Checks for all the objects which depend on the user to be removed
                        List<object> returnObjs = privileges.checkRestrictedObjects_Del(
                            (UserObj)usersTree.SelectedNode.Tag);
                        if (returnObjs != null && returnObjs.Count > 0)
                        {
                            PrivilegesMessage pm = new PrivilegesMessage();
                            pm.setStartMessage(true, ((UserObj)usersTree.SelectedNode.Tag).name);
                            foreach (object op in returnObjs)
                            {
                                if (op.GetType().BaseType.GetMember("_name").Length > 0)
                                {
                                    FieldInfo field = (FieldInfo)op.GetType().BaseType.GetMember("_name").GetValue(0);
                                    pm.addWarning((string)field.GetValue(op));
                                }
                                else if (op.GetType().GetProperty("name") != null)
                                {
                                    PropertyInfo prop = op.GetType().GetProperty("name");
                                    pm.addWarning((string)prop.GetValue(op, null));
                                }
                            }

                            //Show message to the user about the objects which restrictions will be removed
                            DialogResult pmResult = pm.ShowDialog();
                            pm.Dispose();
                            if (pmResult == DialogResult.No) return;

                            foreach (object op in returnObjs)
                            {
                                if (op.GetType().GetProperty("restrictions") != null)
                                {
                                    PropertyInfo prop = op.GetType().GetProperty("restrictions");
                                    PrivilegesObj rObj = (PrivilegesObj)prop.GetValue(op, null);
                                    rObj.users.Remove((UserObj)usersTree.SelectedNode.Tag);
                                    prop.SetValue(op, rObj, null);
                                }
                            }
                        }
                    }
                    // The user leaves its group's users_list, privileges.users and the tree. A
                    // no-group node left empty by this stays in place.
                    if (((UserObj)usersTree.SelectedNode.Tag).memberOf != null)
                    {
                        ((UserObj)usersTree.SelectedNode.Tag).memberOf.users_list.Remove((UserObj)usersTree.SelectedNode.Tag);
                    }
                    privileges.users.Remove((UserObj)usersTree.SelectedNode.Tag);
                    usersTree.SelectedNode.Remove();
                }
            }
            propertyGrid.Refresh();
        }

        /// <summary>
        /// Every drag over the tree is accepted as a move; usersTree_DragDrop decides what actually
        /// lands.
        /// </summary>
        private void usersTree_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void usersTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged TreeNode itself is the drag data, which DragDrop reads back by its type
            // name.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void usersTree_DragDrop(object sender, DragEventArgs e)
        {
            // Only TreeNode data is handled. The drop point arrives in screen coordinates and is
            // converted to tree coordinates to find the node under the cursor.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false) == true)
            {
                // get target node
                Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode destNode = ((TreeView)sender).GetNodeAt(pt);

                //Only if the node is empty-memberOf or memberOf
                if (destNode != null &&
                    ((destNode.Level == 0 && destNode.Tag != null) || 
                    (destNode.Level == 1 && destNode.Parent.Tag != null)))
                {
                    //get dragged point
                    TreeNode droppedObj = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                    // Verifico che droppedObj arrivi dallo stesso tree che contiene destNode
                    // e ándare a spostare droppedObj.
                    if (destNode.TreeView == droppedObj.TreeView && droppedObj.Level==1)
                    {
                        // A drop is accepted only on a real group or on a user inside a real
                        // group, and only a user node from this same tree moves. Dropping on a
                        // user moves the dragged user into that user's group.
                        if (destNode.Level == 0) //Destination node is a group
                        {
                            // A clone of the node, carrying the same Tag, is added to the target
                            // group, and the original is removed afterwards. The user leaves its
                            // old group's users_list and joins the new one through addUser.
                            // Dropping onto its own group removes it from and re-adds it to the
                            // same list, and its node moves to the end.
                            destNode.Nodes.Add((TreeNode)droppedObj.Clone());
                            //Remove droppedObj from the source
                            if (((UserObj)droppedObj.Tag).memberOf != null) //If existing
                            {
                                ((UserObj)droppedObj.Tag).memberOf.users_list.Remove((UserObj)droppedObj.Tag);
                            }
                            ((GroupObj)destNode.Tag).addUser((UserObj)droppedObj.Tag);
                            destNode.Expand();

                            // The source parent is checked before droppedObj.Remove, because
                            // Parent is null afterwards. A no-group node whose only child is this
                            // user is removed along with it, so no empty no-group node is left.
                            if (droppedObj.Parent.Tag == null && droppedObj.Parent.Nodes.Count <= 1)
                            {
                                droppedObj.Parent.Remove();
                            }
                            droppedObj.Remove();
                        }
                        else if (destNode.Level == 1) //Destination node is a user. User's group is the node's parent.
                        {
                            // Same steps as the group branch, with the target user's parent group
                            // as the destination.
                            destNode.Parent.Nodes.Add((TreeNode)droppedObj.Clone());
                            //Remove droppedObj from the source
                            if (((UserObj)droppedObj.Tag).memberOf != null) //If existing
                            {
                                ((UserObj)droppedObj.Tag).memberOf.users_list.Remove((UserObj)droppedObj.Tag);
                            }
                            ((GroupObj)destNode.Parent.Tag).addUser((UserObj)droppedObj.Tag);
                            destNode.Parent.Expand();

                            if (droppedObj.Parent.Tag == null && droppedObj.Parent.Nodes.Count <= 1)
                            {
                                droppedObj.Parent.Remove();
                            }
                            droppedObj.Remove();
                        }
                    }
                }
            }
            propertyGrid.Refresh();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Only sets the result and closes; edits already made to the privileges objects
            // remain.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        void usersTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The no-group node has a null Tag, so selecting it clears the property grid.
            propertyGrid.SelectedObject = usersTree.SelectedNode.Tag;
            propertyGrid.Refresh();
        }

        void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A changed name is copied to the selected node's text, since the grid always shows
            // the selected node's object.
            if (e.ChangedItem.PropertyDescriptor.Name == "name")
            {
                usersTree.SelectedNode.Text = e.ChangedItem.Value.ToString();
            }
            else 
            {
                //Properties were changed in a group and all users must be updated
                if (e.ChangedItem.PropertyDescriptor.ComponentType == typeof(GroupObj))
                {
                    // Other group property changes are offered to the group's users only when it
                    // has some. On Yes, each user's property with the same name, looked up in the
                    // collection returned by its GetProperties, is set to the new value.
                    if (((GroupObj)e.ChangedItem.Parent.Value).users_list.Count > 0 &&
                        MessageBox.Show(commComponents.Resources.strings.GroupEdit, "Edit",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        //Sends the property info to the user objects
                        foreach (UserObj u in ((GroupObj)e.ChangedItem.Parent.Value).users_list)
                        {
                            u.GetProperties()[e.ChangedItem.PropertyDescriptor.Name].SetValue(u, e.ChangedItem.Value);
                        }
                    }
                }
            }
            propertyGrid.Refresh();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Sets OK as the ShowDialog result and closes the form.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // Runs whenever the grid's selection changes. If the selected object's type has a
            // public method named UpdatePropertyGridVisibleItems, that method is called on the
            // object with no arguments.
            if (propertyGrid.SelectedObject != null)
            {
                Object o = propertyGrid.SelectedObject;
                Type t = o.GetType();
                MethodInfo m = t.GetMethod("UpdatePropertyGridVisibleItems");
                if (m != null)
                {
                    m.Invoke(o, null);
                }
            }
        }
    }
}
