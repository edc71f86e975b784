/*
 * Lets an operator either pick one user from a tree of groups and users, or untick groups and
 * users to turn them into restrictions. The constructor used fixes the mode: the picking one hides
 * the checkboxes and the block/unlock buttons, while the editing one takes a restrictions object.
 * The caller runs populateTree before showing the form. It fills the tree from
 * commonDefs.privileges and unticks whatever the restrictions already list. While the form is
 * open, usersTree_AfterCheck keeps group and user ticks consistent, and OK rebuilds the
 * restrictions lists from the ticks for getRestrictions to return.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace commComponents
{
    public class MyRestrictionsEditor : Form
    {
        /// <summary>
        /// Picking mode: export is set, so populateTree skips unticking and the OK and AfterCheck
        /// handlers leave restrictions alone; the pick is read through getSelectedUser.
        /// </summary>
        public MyRestrictionsEditor(bool isExport)
        {
            export = true;
            InitializeComponent();
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS")) this.Font = new Font("Arial Unicode MS", this.Font.Size);
            Utilities.UpdateFont(this);				
            usersTree.CheckBoxes = false;
            title.Text = commComponents.Resources.strings.UserTitle;
            blockBtn.Visible = false;
            unlockBtn.Visible = false;
        }

        /// <summary>
        /// Editing mode: a null argument becomes a new PrivilegesObj; otherwise the caller's own
        /// object is kept, so OK rewrites that object's lists.
        /// </summary>
        public MyRestrictionsEditor(PrivilegesObj objRestrictions)
        {
            if (objRestrictions == null) restrictions = new PrivilegesObj();
            else restrictions = objRestrictions;
            export = false;
            InitializeComponent();
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS")) this.Font = new Font("Arial Unicode MS", this.Font.Size);
            Utilities.UpdateFont(this);
            usersTree.CheckBoxes = true;
            title.Text = commComponents.Resources.strings.RestrictionsTitle;
            blockBtn.Visible = true;
            unlockBtn.Visible = true;
        }

        #region Interface Methods

        /// <summary>
        /// Return the restrictions privileges object
        /// </summary>
        /// <returns>Filter object</returns>
        public PrivilegesObj getRestrictions()
        {
            return new PrivilegesObj(restrictions.groups, restrictions.users, null, restrictions.checkRestrictedObjects_Del, restrictions.searchObjByType);
        }

        /// <summary>
        /// Return the selected Privileges object
        /// </summary>
        /// <returns></returns>
        public UserObj getSelectedUser()
        {
            // Null until a user node is selected; selecting a group node later does not clear it.
            return selectedUser;
        }

        /// <summary>
        /// Set the Form Title
        /// </summary>
        /// <param name="title"></param>
        public void setTitle(string title)
        {
            this.Text = "Users Selector: " + title;
        }

        /// <summary>
        /// Populate the tree with imported privileges
        /// </summary>
        public void populateTree()
        {
            // Groups become top-level nodes tagged with their GroupObj, with tagged member nodes
            // below, all ticked. The tree is not cleared, so a second call appends a second copy.
            foreach (GroupObj group in commonDefs.privileges.groups)
            {
                TreeNode nodeGroup = new TreeNode(group.name);
                nodeGroup.Tag = group;
                nodeGroup.Checked = true;
                usersTree.Nodes.Add(nodeGroup);
                foreach (UserObj user in group.users_list)
                {
                    TreeNode nodeUser = new TreeNode(user.name); 
                    nodeUser.ImageIndex = 1; nodeUser.SelectedImageIndex = 1;
                    nodeUser.Tag = user;
                    nodeUser.Checked = true;
                    nodeGroup.Nodes.Add(nodeUser); 
                }
            }

            // Users whose memberOf is null share one untagged top-level node. All real groups come
            // first, so that node is created only when the tree is empty or the last node has a
            // Tag. Users X and Y without a group therefore both land under it.
            foreach (UserObj user in commonDefs.privileges.users)
            {
                if (user.memberOf == null)
                {
                    if (usersTree.Nodes.Count == 0)
                    {
                        usersTree.Nodes.Add(new TreeNode(commComponents.Resources.GroupObj.user_wo_group));
                    }
                    else if (usersTree.Nodes[usersTree.Nodes.Count - 1].Tag != null)
                    {
                        usersTree.Nodes.Add(new TreeNode(commComponents.Resources.GroupObj.user_wo_group));
                    }

                    TreeNode nodeUser = new TreeNode(user.name);
                    nodeUser.Tag = user;
                    nodeUser.ImageIndex = 1; nodeUser.SelectedImageIndex = 1;
                    nodeUser.Checked = true;
                    usersTree.Nodes[usersTree.Nodes.Count - 1].Nodes.Add(nodeUser);
                }
            }
            usersTree.ExpandAll();

            // Listed groups are unticked first, then listed users. A group untick makes
            // usersTree_AfterCheck clear its users, and a user untick clears its parent, so a
            // group stays ticked only while all its users are.
            if (!export)
            {
                foreach (GroupObj group in restrictions.groups)
                {
                    foreach (TreeNode nodeGroup in usersTree.Nodes)
                    {
                        if (group == (GroupObj)nodeGroup.Tag)
                        {
                            nodeGroup.Checked = false;
                            break;
                        }
                    }
                }

                foreach (UserObj user in restrictions.users)
                {
                    foreach (TreeNode nodeGroup in usersTree.Nodes)
                    {
                        foreach (TreeNode nodeUser in nodeGroup.Nodes)
                        {
                            // The break exits only this group's children, so the user is still
                            // found and unticked in any later group.
                            if (user == (UserObj)nodeUser.Tag)
                            {
                                nodeUser.Checked = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Members

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView usersTree;
        private PrivilegesObj restrictions;
        private UserObj selectedUser;
        /// <summary>
        /// Raised while usersTree_AfterCheck changes ticks itself, so the events those changes
        /// raise are ignored instead of cascading.
        /// </summary>
        private bool edit;
        private bool export;
        private System.Windows.Forms.Button blockBtn;
        private System.Windows.Forms.Button unlockBtn;
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyRestrictionsEditor));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.title = new System.Windows.Forms.Label();
            this.usersTree = new System.Windows.Forms.TreeView();
            this.blockBtn = new System.Windows.Forms.Button();
            this.unlockBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "27-Group.png");
            this.imageList1.Images.SetKeyName(1, "28-User.png");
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
            // usersTree
            // 
            this.usersTree.CheckBoxes = true;
            resources.ApplyResources(this.usersTree, "usersTree");
            this.usersTree.ImageList = this.imageList1;
            this.usersTree.Name = "usersTree";
            this.usersTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.usersTree_AfterCheck);
            this.usersTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.usersTree_AfterSelect);
            // 
            // blockBtn
            // 
            resources.ApplyResources(this.blockBtn, "blockBtn");
            this.blockBtn.Name = "blockBtn";
            this.blockBtn.UseVisualStyleBackColor = true;
            this.blockBtn.Click += new System.EventHandler(this.blockBtn_Click);
            // 
            // unlockBtn
            // 
            resources.ApplyResources(this.unlockBtn, "unlockBtn");
            this.unlockBtn.Name = "unlockBtn";
            this.unlockBtn.UseVisualStyleBackColor = true;
            this.unlockBtn.Click += new System.EventHandler(this.unlockBtn_Click);
            // 
            // MyRestrictionsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.unlockBtn);
            this.Controls.Add(this.blockBtn);
            this.Controls.Add(this.usersTree);
            this.Controls.Add(this.title);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "MyRestrictionsEditor";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }
        #endregion

        #region Private Methods
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Both lists are emptied and refilled on every OK; Cancel leaves them untouched.
            if (!export)
            {
                restrictions.groups.Clear();
                restrictions.users.Clear();

                bool allUnchecked;

                foreach (TreeNode nodeGroup in usersTree.Nodes)
                {
                    // Ticked top-level nodes add nothing. An unticked node with a GroupObj and no
                    // ticked users records the whole group; otherwise each unticked user is
                    // recorded. Example: A with u1 ticked and u2 unticked gives users [u2]; B
                    // fully unticked gives groups [B]. The ungrouped node only ever yields users,
                    // and a group with no users counts as fully unticked.
                    if (!nodeGroup.Checked)
                    {
                        allUnchecked = true;

                        foreach (TreeNode nodeUser in nodeGroup.Nodes)
                        {
                            if (nodeUser.Checked)
                            {
                                allUnchecked = false;
                                break;
                            }
                        }

                        if (allUnchecked && nodeGroup.Tag != null) restrictions.groups.Add((GroupObj)nodeGroup.Tag);
                        else
                        {
                            foreach (TreeNode nodeUser in nodeGroup.Nodes)
                            {
                                if (!nodeUser.Checked) restrictions.users.Add((UserObj)nodeUser.Tag);
                            }
                        }
                    }
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void usersTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!export)
            {
                // A group tick is copied to its users with edit raised, so their own events skip
                // the level-1 branch.
                if (e.Node.Level == 0 && !edit)
                {
                    edit = true;
                    foreach (TreeNode nodeUser in e.Node.Nodes)
                    {
                        nodeUser.Checked = e.Node.Checked;
                    }
                    edit = false;
                }
                else if (e.Node.Level == 1 && !edit)
                {
                    // A user tick recomputes its parent, which ends up ticked only if every
                    // sibling is. Keeping edit raised stops the parent change from being pushed
                    // back down: unticking u2 of u1–u3 unticks the group, while u1 and u3 stay
                    // ticked.
                    edit = true;
                    foreach (TreeNode child in e.Node.Parent.Nodes)
                    {
                        if (child.Checked != e.Node.Checked)
                        {
                            e.Node.Parent.Checked = false;
                            break;
                        }
                    }

                    foreach (TreeNode child in e.Node.Parent.Nodes)
                    {
                        if (!child.Checked)
                        {
                            e.Node.Parent.Checked = false;
                            // edit must be lowered before returning, or every later tick change
                            // would be ignored.
                            edit = false;
                            return;
                        }
                    }

                    e.Node.Parent.Checked = true;
                    edit = false;
                }
            }


        }

        private void usersTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 1)
            {
                selectedUser = (UserObj)e.Node.Tag;
            }
        }

        private void blockBtn_Click(object sender, EventArgs e)
        {
            // Unticking each top-level node makes usersTree_AfterCheck untick its users;
            // restrictions change only on OK.
            foreach (TreeNode nodeGroup in usersTree.Nodes)
            {
                nodeGroup.Checked = false;
            }
        }

        private void unlockBtn_Click(object sender, EventArgs e)
        {
            foreach (TreeNode nodeGroup in usersTree.Nodes)
            {
                nodeGroup.Checked = true;
            }
        }
        #endregion
    }
}
