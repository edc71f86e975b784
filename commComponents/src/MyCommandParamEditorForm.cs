/*
 * Fills a tree with command descriptors, lets the user pick a leaf command, and builds editors for
 * that command in the right-hand panel. A command whose name is sendCommandForRemote gets a queue
 * editor instead of one row per parameter. Callers fill the tree with one of the SetItemsInList
 * overloads, then call SetParametersValue and then SetSelectedItem. Selecting the node raises
 * AfterSelect, which rebuilds the panel and copies the stored values back in by position. The
 * panel controls are created at run time and found again only by their Name, so the handlers and
 * the OK handler depend on those names. OK joins the panel's values into param_res and stores the
 * chosen descriptor in my_sel_item, and the caller reads both after the form closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using UndoMethods;

namespace commComponents
{
    /// <summary>
    /// Both buttons only call Close. OK writes the results into my_sel_item and param_res, while
    /// Cancel leaves them at whatever SetSelectedItem and SetParametersValue stored.
    /// </summary>
    public class MyCommandParamEditorForm : Form
    {
        #region "Delegate"
        /// <summary>
        /// Signature for getTextDel, which getText calls to turn an object into display text;
        /// without a delegate, getText falls back to the object's runtime type name.
        /// </summary>
        public delegate string getTextDelegate(Object obj);
        #endregion

        #region "Declaration"

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button annullaButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label title_label;
        private System.Windows.Forms.Button clearSelBtn;



        public d_Refresh propEditorRefresh;
        public IList my_list;
        /// <summary>
        /// The chosen command, set by SetSelectedItem and by OK. OK sets it to null when no node,
        /// or only a root node, is selected. The panel builders restore param_res only when the
        /// shown command has the same command_code as this item.
        /// </summary>
        public GenericCommandDesc my_sel_item;
        /// <summary>
        /// Pipe-separated parameter values. They are read when the panel is built for a matching
        /// command and rewritten by OK. Example: two boxes holding "1/2/3" and "5" become
        /// "1/2/3|5".
        /// </summary>
        public string param_res;
        private Type obj_type;
        private Object parent_obj;
        public getTextDelegate getTextDel;

        public int max_elements = -1;
        #endregion


        #region "Disposing"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Designer Code"
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyCommandParamEditorForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.annullaButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.title_label = new System.Windows.Forms.Label();
            this.clearSelBtn = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // annullaButton
            // 
            resources.ApplyResources(this.annullaButton, "annullaButton");
            this.annullaButton.Name = "annullaButton";
            this.annullaButton.UseVisualStyleBackColor = true;
            this.annullaButton.Click += new System.EventHandler(this.annullaButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // title_label
            // 
            resources.ApplyResources(this.title_label, "title_label");
            this.title_label.Name = "title_label";
            // 
            // clearSelBtn
            // 
            resources.ApplyResources(this.clearSelBtn, "clearSelBtn");
            this.clearSelBtn.Name = "clearSelBtn";
            this.clearSelBtn.UseVisualStyleBackColor = true;
            this.clearSelBtn.Click += new System.EventHandler(this.clearSelBtn_Click);
            // 
            // MyCommandParamEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.clearSelBtn);
            this.Controls.Add(this.title_label);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.annullaButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "MyCommandParamEditorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Resize += new System.EventHandler(this.MyCommandParamEditorForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region "Init function"

        /// <summary>
        /// Installs CommandNodeSorter on the tree, so the final Sort in SetItemsInList() orders
        /// nodes through that sorter rather than by plain text.
        /// </summary>
        public MyCommandParamEditorForm()
        {
            InitializeComponent();

            // Switches to a wide Unicode font only when it is installed, keeping the current size,
            // before Utilities.UpdateFont runs on the form.
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS"))
            {
                this.Font = new Font("Arial Unicode MS", this.Font.Size);
            }
            Utilities.UpdateFont(this);

            treeView1.TreeViewNodeSorter = new CommandNodeSorter();

        }
        #endregion



        #region "Public Functions"
        /// <summary>
        /// obj_type must be set before any of the index, parent or refresh reflection helpers run,
        /// because each of them looks up its member on this type.
        /// </summary>
        public void SetObjType(Type obj)
        {
            this.obj_type = obj;
        }

        public void SetObjParent(Object obj)
        {
            this.parent_obj = obj;
        }


        /// <summary>
        /// Builds a two-level tree from a caller's list: one root per distinct parent object, with
        /// one leaf per command under it. The description is split at its last '-', so
        /// "Light-Kitchen-On" gives group text "Light-Kitchen" and leaf text "On". A description
        /// without '-' is skipped. Every element must be a GenericCommandDesc, or the foreach cast
        /// throws.
        /// </summary>
        public void SetItemsInList(IList list)
        {
            treeView1.Nodes.Clear();
            int index;
            String group, desc;
            int i;
            TreeNode ngroup;
            TreeNode ndesc;
            TreeNode ncommand;


            foreach (GenericCommandDesc c in list)
            {
                index = c.description.LastIndexOf('-');

                //if command has no description => no
                if (index == -1)
                    continue;
                group = c.description.Substring(0, index);
                desc = c.description.Substring(index + 1);
                for (i = 0; i < treeView1.Nodes.Count; i++)
                {
                    // Roots are matched by reference on the parent object held in Tag, not by
                    // text, so two parents with the same description still get separate roots.
                    if (treeView1.Nodes[i].Tag == c.parent)
                    {
                        //found group => add description node
                        ndesc = new TreeNode(desc);
                        // Leaves are named by command_code so that SetSelectedItem can find them
                        // with Nodes.Find.
                        ndesc.Name = c.command_code.ToString();
                        ndesc.Tag = c;
                        treeView1.Nodes[i].Nodes.Add(ndesc);
                        break;
                    }
                }
                // The loop reaches the end without a break only when no root matched, so i equal
                // to Count means a new root is needed.
                if (i == treeView1.Nodes.Count)
                {
                    // group not found => add group node and description node
                    ngroup = new TreeNode(group);
                    // The root takes the id of the first command seen for this parent, and
                    // SetSelectedItem searches by this Name. The root text is that first command's
                    // prefix.
                    ngroup.Name = c.id;
                    ngroup.Tag = c.parent;
                    ngroup.Collapse();
                    ncommand = new TreeNode(desc);
                    ncommand.Name = c.command_code.ToString();
                    ncommand.Tag = c;
                    ngroup.Nodes.Add(ncommand);
                    treeView1.Nodes.Add(ngroup);
                }
            }
        }


        /// <summary>
        /// Builds the tree from every descriptor in commonDefs.commandDescs. Commands with group 0
        /// go under one root per parent object, labelled by the parent's getDescription. Other
        /// commands get four levels: a root per group number, a subgroup per priority within it, a
        /// node per parent object, and then the command leaf. The whole tree is sorted once at the
        /// end.
        /// </summary>
        public void SetItemsInList()
        {
            treeView1.Nodes.Clear();
            int index;
            String group, desc;
            System.Resources.ResourceManager rec;
            int i;
            TreeNode ntoplevel;
            TreeNode ngroup;
            TreeNode ndesc;
            TreeNode ncommand;
            String apparent;
            object parent;
            object res;
            TreeNode nlevel;
            TreeNode ntype;
            TreeNode ncommand2;

            //sorting is done alphabetically, but we need a custom sorter (done in the constructor) because "***-Off" commands must stay before "***-On" commands
            foreach (GenericCommandDesc c in commonDefs.commandDescs.Values)
            {
                index = c.description.LastIndexOf('-');

                //if command has no description => no
                if (index == -1)
                    continue;

                group = c.description.Substring(0, index);
                desc = c.description.Substring(index + 1);
                // Resource lookup in the assembly that defines the parent's type. Only the
                // numbered-group branch below reads from it.
                rec = new System.Resources.ResourceManager("sysComponents.Resources.SysComp", c.parent.GetType().Assembly);
                if (c.group == commonDefs.SYSTEM_GROUP)
                {
                    for (i = 0; i < treeView1.Nodes.Count; i++)
                    {
                        if (treeView1.Nodes[i].Tag == c.parent)
                        {
                            //found group => add description node
                            ndesc = new TreeNode(desc);
                            ndesc.Name = c.command_code.ToString();
                            ndesc.Tag = c;
                            treeView1.Nodes[i].Nodes.Add(ndesc);
                            break;
                        }
                    }
                    if (i == treeView1.Nodes.Count)
                    {
                        //group not found => add group node and description node
                        ngroup = new TreeNode(c.parent.GetType().GetMethod("getDescription").Invoke(c.parent, null).ToString());
                        // Here the root text comes from the parent's public parameterless
                        // getDescription, called by reflection with no fallback. Parent types in
                        // group 0 must therefore expose that method.
                        ngroup.Name = c.id;
                        ngroup.Tag = c.parent;
                        ngroup.Collapse();
                        ncommand = new TreeNode(desc);
                        ncommand.Name = c.command_code.ToString();
                        ncommand.Tag = c;
                        ngroup.Nodes.Add(ncommand);
                        treeView1.Nodes.Add(ngroup);
                    }
                }
                else
                {
                    // Reset so that each descriptor looks up its own root and subgroup. Both are
                    // found by Name, which holds the number as text.
                    ntoplevel = null;
                    ngroup = null;
                    for (i = 0; i < treeView1.Nodes.Count; i++)
                    {
                        // Roots for numbered groups are matched by Name equal to the group number
                        // as text, so group 3 matches a root named "3".
                        if (treeView1.Nodes[i].Name == c.group.ToString())
                        {
                            ntoplevel = treeView1.Nodes[i];
                            break;
                        }
                    }
                    if (i == treeView1.Nodes.Count)
                    {
                        // Root text comes from the resource key "group_<n>_description", for
                        // example "group_3_description" for group 3.
                        ntoplevel = new TreeNode(rec.GetString("group_" + c.group.ToString() + "_description"));
                        ntoplevel.Name = c.group.ToString();
                        treeView1.Nodes.Add(ntoplevel);
                    }

                    // Within the root, the subgroup is keyed by priority as text. All commands of
                    // one group with the same priority therefore share one subgroup, whatever
                    // their parent.
                    for (i = 0; i < ntoplevel.Nodes.Count; i++)
                    {
                        if (ntoplevel.Nodes[i].Name == c.priority.ToString())
                        {
                            ngroup = ntoplevel.Nodes[i];
                            break;
                        }
                    }
                    if (i == ntoplevel.Nodes.Count)
                    {
                        // Fallback text used when neither description lookup succeeds. A missing
                        // getDescription makes GetMethod return null, and the Invoke on that null
                        // throws, which lands in the catch.
                        apparent = "subgroup";
                        try
                        {
                            apparent = c.parent.GetType().GetMethod("getDescription").Invoke(c.parent, null).ToString();
                        }
                        catch (Exception exc1)
                        {
                            try
                            {
                                // Second attempt: read a public field named _parent from the
                                // parent object and call that object's getDescription. Any error
                                // here keeps the fallback text.
                                FieldInfo finfo = c.parent.GetType().GetField("_parent");
                                if (finfo != null)
                                {
                                    parent = finfo.GetValue(c.parent);
                                    if (parent != null)
                                    {
                                        apparent = parent.GetType().GetMethod("getDescription").Invoke(parent, null).ToString();
                                    }
                                }
                            }
                            catch (Exception exc2)
                            {
                                ;
                            }
                        }
                        // The subgroup text comes from the first command that created it; later
                        // commands with the same priority reuse the node.
                        ngroup = new TreeNode(apparent);
                        ngroup.Name = c.priority.ToString();
                        ngroup.Collapse();
                        ntoplevel.Nodes.Add(ngroup);
                    }
                    // Third level: one node per parent object inside the subgroup, matched by
                    // reference on Tag as in the group-0 branch.
                    for (i = 0; i < ngroup.Nodes.Count; i++)
                    {
                        if (ngroup.Nodes[i].Tag == c.parent)
                        {
                            //found group => add description node
                            ndesc = new TreeNode(desc);
                            ndesc.Name = c.command_code.ToString();
                            ndesc.Tag = c;
                            ngroup.Nodes[i].Nodes.Add(ndesc);
                            break;
                        }
                    }
                    if (i == ngroup.Nodes.Count)
                    {
                        // group not found => add group node and description node
                        ntype = new TreeNode(group);
                        // Named by id so that SetSelectedItem can find this node and then search
                        // its leaves.
                        ntype.Name = c.id;
                        ntype.Tag = c.parent;
                        ntype.Collapse();
                        ncommand2 = new TreeNode(desc);
                        ncommand2.Name = c.command_code.ToString();
                        ncommand2.Tag = c;
                        ntype.Nodes.Add(ncommand2);
                        ngroup.Nodes.Add(ntype);
                    }
                }
            }
            // Sorts all levels with the CommandNodeSorter set in the constructor, so the insertion
            // order above does not decide the display order.
            treeView1.Sort();
        }

        /// <summary>
        /// Selects the leaf for sel_item. It finds nodes anywhere in the tree whose Name equals
        /// sel_item.id, then takes the first descendant named with its command_code. Setting
        /// SelectedNode raises AfterSelect, which fills the panel from param_res, so
        /// SetParametersValue must run before this call for stored values to appear. When nothing
        /// matches, the selection is not changed.
        /// </summary>
        public void SetSelectedItem(GenericCommandDesc sel_item)
        {
            my_sel_item = sel_item;
            if (my_sel_item != null)
            {
                try
                {
                    // Several nodes can share an id. The loop stops at the first one whose subtree
                    // holds the command code.
                    TreeNode[] nodes = treeView1.Nodes.Find(my_sel_item.id, true);
                    foreach (TreeNode node in nodes)
                    {
                        TreeNode[] childnodes = node.Nodes.Find(my_sel_item.command_code.ToString(), true);
                        if (childnodes.Length > 0)
                        {
                            treeView1.SelectedNode = childnodes[0];
                            break;
                        }
                    }
                }
                catch
                {
                    treeView1.SelectedNode = null;
                    my_sel_item = null;
                }
            }
        }

        /// <summary>
        /// Only stores the string. It takes effect the next time the panel for a command is built,
        /// so call it before SetSelectedItem.
        /// </summary>
        public void SetParametersValue(string parameters)
        {
            param_res = parameters;
        }


        #endregion

        #region "Private functions"
        /// <summary>
        /// Creates an instance through a public parameterless constructor. A type without one makes
        /// GetConstructor return null, and the resulting exception, like any thrown by the
        /// constructor itself, becomes a null result.
        /// </summary>
        static object GetNewObject(Type t)
        {
            try
            {
                return t.GetConstructor(new Type[] { }).Invoke(new object[] { });
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the public index property of obj_type and parses its text form. It returns -1 when
        /// the property is absent or its value does not parse; for example, a value of 7 gives 7
        /// and a value of "x" gives -1.
        /// </summary>
        private int getObjIndex(Object obj)
        {
            PropertyInfo index_prop = obj_type.GetProperty("index");
            if (index_prop != null)
            {
                int index;
                if (Int32.TryParse(index_prop.GetValue(obj, null).ToString(), out index))
                    return index;
                else
                    return -1;
            }
            else
                return -1;
        }

        /// <summary>
        /// Writes val into the index property found on obj_type. Nothing happens when there is no
        /// such property.
        /// </summary>
        private void setObjIndex(Object obj, int val)
        {
            PropertyInfo index_prop = obj_type.GetProperty("index");
            if (index_prop != null)
            {
                index_prop.SetValue(obj, val, null);
            }
        }

        /// <summary>
        /// Same pattern as setObjIndex, for a property named parent.
        /// </summary>
        private void setObjParent(Object obj, Object parent)
        {
            PropertyInfo parent_prop = obj_type.GetProperty("parent");
            if (parent_prop != null)
            {
                parent_prop.SetValue(obj, parent, null);
            }
        }

        /// <summary>
        /// Looks for a public field, not a property, named propEditorRefresh on obj_type and stores
        /// the delegate in it.
        /// </summary>
        private void setObjRefreshDelegate(Object obj, d_Refresh del)
        {
            FieldInfo refresh_del = obj_type.GetField("propEditorRefresh");
            if (refresh_del != null)
            {
                refresh_del.SetValue(obj, del);
            }
        }

        /// <summary>
        /// Returns one more than the largest index among the roots' Tag objects. Starting at -1
        /// means an empty tree gives 0, and roots with indexes 0 and 3 give 4. A root whose index
        /// cannot be read counts as -1.
        /// </summary>
        private int getNextAvailableIndex()
        {
            int max_index = -1, obj_index;
            foreach (TreeNode tn in treeView1.Nodes)
            {
                obj_index = getObjIndex(tn.Tag);
                if (obj_index > max_index)
                    max_index = obj_index;

            }
            return max_index + 1;
        }

        private String getText(Object obj)
        {
            if (getTextDel != null)
                return getTextDel(obj);
            else
                return obj.GetType().ToString();
        }


        private bool checkParametersValue()
        {
            return true;
        }

        /// <summary>
        /// Empties the right panel and disposes every control taken out of it.
        /// </summary>
        private void ClearPanel2()
        {
            while (splitContainer1.Panel2.Controls.Count > 0)
            {
                Control old = splitContainer1.Panel2.Controls[0];
                splitContainer1.Panel2.Controls.RemoveAt(0);
                old.Dispose();
            }
        }

        #endregion

        #region "Event functions"

        /// <summary>
        /// Builds the result from whichever editor the panel currently holds. A selected node that
        /// has a parent and a GenericCommandDesc in its Tag is taken as a command; anything else
        /// sets both results to null.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (checkParametersValue())
            {
                //check if it's a param
                if ((treeView1.SelectedNode != null) && (treeView1.SelectedNode.Parent != null) &&
                    (treeView1.SelectedNode.Tag is GenericCommandDesc))
                {
                    // The selected node's Tag is taken as the command descriptor; the leaves built
                    // by SetItemsInList hold a GenericCommandDesc there.
                    my_sel_item = (GenericCommandDesc)treeView1.SelectedNode.Tag;
                    param_res = "";
                    // The queue editor's result is built from the selection_list entries in list
                    // order, not from the panel's text boxes.
                    if (my_sel_item.name == "sendCommandForRemote")
                    {
                        //specific case is the IR selection
                        if (splitContainer1.Panel2.Controls["selection_list"] != null)
                        {
                            foreach (Object o in ((ListBox)splitContainer1.Panel2.Controls["selection_list"]).Items)
                            {
                                // Adds a separator before every entry except the first. Example:
                                // entries "Power", "Make Pause|500" and "Vol+|3" give
                                // "Power|%P500|Vol+|3".
                                if (param_res.Length > 0 && !param_res.EndsWith("|"))
                                    param_res += "|";
                                    
                                if (o.ToString().StartsWith("Make Pause"))
                                {
                                    // A pause entry "Make Pause|500" is stored as "%P500", keeping
                                    // only the interval after the pipe. PopulateFormForIRCodes
                                    // turns "%P" back into "Make Pause|".
                                    param_res += "%P" + o.ToString().Split('|')[1];
                                }
                                else
                                {
                                    // Other entries keep their "alias|output" form with an "All"
                                    // output written as 0, so "Vol+|All" becomes "Vol+|0".
                                    string entry = o.ToString();
                                    if (entry.EndsWith("|All"))
                                        entry = entry.Substring(0, entry.Length - 3) + "0";
                                    param_res += entry;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every panel control not named with "l_" adds its text plus a pipe, in
                        // the order the controls were added, which follows the parameter order.
                        // The prefix skips both labels ("l_") and group-picker buttons ("l__").
                        foreach (Control c in splitContainer1.Panel2.Controls)
                        {
                            if (!c.Name.StartsWith("l_"))
                                param_res += c.Text + "|";
                        }
                    }
                }
                else
                {
                    my_sel_item = null;
                    param_res = null;
                }

                // All trailing pipes are removed, including those left by empty trailing values:
                // "1/2/3|5|" becomes "1/2/3|5", and "1/2/3||" becomes "1/2/3".
                if (param_res != null)
                    param_res = param_res.TrimEnd('|');
                // Closes even when nothing was picked; the caller reads my_sel_item and param_res
                // afterward.
                Close();
            }

        }


        /// <summary>
        /// Rebuilds the right panel whenever the selection changes. Only a leaf that has a parent
        /// gets editors. Roots, inner nodes and an empty selection all leave the panel empty.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int y_shift = 2;
            if (treeView1.SelectedNode != null)
            {
                if ((treeView1.SelectedNode.Parent != null) && (treeView1.SelectedNode.Nodes.Count == 0))
                {
                    GenericCommandDesc gcd = (GenericCommandDesc)treeView1.SelectedNode.Tag;
                    // Title
                    title_label.Text = gcd.description;
                    // now param_label and param_value
                    ClearPanel2();

                    // The queue editor replaces the per-parameter rows entirely, and the early
                    // return skips the positional restore below.
                    if (gcd.name == "sendCommandForRemote")
                    {
                        //specific case is the IR selection
                        PopulateFormForIRCodes(gcd);
                        return;
                    }

                    if (gcd.param_description != null)
                    {
                        foreach (GenericCommandParam gcp in gcd.param_description)
                        {
                            Label plabel = new Label();
                            // Labels are named with "l_" so that the OK handler leaves them out of
                            // the result.
                            plabel.Name = "l_" + gcp.ToString();
                            plabel.Text = gcp.description;
                            plabel.Location = new Point(0, y_shift);
                            // what is the maximum amount of space that the label can use?
                            plabel.Width = splitContainer1.Panel2.Width / 2;
                            // what height does the text want to be?
                            Size sz = new Size(plabel.Width, plabel.Font.Height * 5 + 2);
                            // MeasureText with WordBreak wraps the description to half the panel
                            // width and returns the height it needs, so long descriptions get
                            // taller rows.
                            sz = TextRenderer.MeasureText(gcp.description, plabel.Font, sz, TextFormatFlags.WordBreak);
                            plabel.Height = sz.Height;
                            plabel.TextAlign = ContentAlignment.MiddleLeft;

                            splitContainer1.Panel2.Controls.Add(plabel);

                            TextBox tbox = new TextBox();
                            // The box is named by the parameter description. That name is the key
                            // used below, in DrawProperties and in OK, to find the box again, so
                            // two parameters with the same description would share one key.
                            tbox.Name = gcp.description;
                            // Centres the box on the label row, plus two pixels. For a 39-pixel
                            // label and a 20-pixel box at y_shift 2, the box sits at y = 2 + 9 + 2
                            // = 13.
                            tbox.Location = new Point(plabel.Width + 5, y_shift + ((plabel.Height - tbox.Height) / 2) + 2);
                            // Group-address parameters get a narrower box, a LostFocus check and a
                            // 20-pixel picker button at the box's right edge. The extra 20 pixels
                            // taken from the width make room for the button.
                            if (gcp.type == GenericCommandParam.GenericCommandParamType.KNX)
                            {
                                // Tag keeps the last accepted text so that ets_group_changed can
                                // restore it after an invalid entry.
                                tbox.Tag = tbox.Text;
                                tbox.LostFocus += new EventHandler(ets_group_changed);
                                tbox.Width = splitContainer1.Panel2.Width - plabel.Width - 25;
                                splitContainer1.Panel2.Controls.Add(tbox);

                                Button tbutt = new Button();
                                // The "l__" name also starts with "l_", which keeps the button out
                                // of the OK result. Its Tag links it to its text box for
                                // ets_sel_Click.
                                tbutt.Name = "l__" + gcp.ToString();
                                tbutt.Tag = tbox;
                                tbutt.Click += new EventHandler(ets_sel_Click);
                                tbutt.Image = commComponents.Resources.strings.Ets_Level0;
                                tbutt.Location = new Point(plabel.Width + 5 + tbox.Width, y_shift + ((plabel.Height - tbox.Height) / 2) + 2);
                                tbutt.Size = new System.Drawing.Size(20, tbox.Height + 1);
                                splitContainer1.Panel2.Controls.Add(tbutt);
                            }
                            else
                            {
                                tbox.Width = splitContainer1.Panel2.Width - plabel.Width - 5;
                                splitContainer1.Panel2.Controls.Add(tbox);
                            }
                            // The next row starts ten pixels below this label.
                            y_shift += plabel.Height + 10;
                        }
                    }
                    // Stored values are copied back only when they belong to this same command.
                    if ((my_sel_item != null) && (my_sel_item.command_code == gcd.command_code) &&
                        (param_res != null) && (param_res != ""))
                    {
                        // Values are assigned by position: the i-th value goes to the box for the
                        // i-th parameter description. Example: "1/2/3|5" puts "1/2/3" into the
                        // first box and "5" into the second.
                        string[] values = param_res.Split('|');
                        int i = 0;
                        foreach (GenericCommandParam gcp in gcd.param_description)
                        {
                            Control pbox = splitContainer1.Panel2.Controls[gcp.description];
                            if ((i < values.Length) && (pbox != null))
                            {
                                pbox.Text = values[i];
                                if (pbox.Tag is string)
                                    pbox.Tag = values[i];
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    // now param_label and param_value
                    ClearPanel2();
                }
            }
            else
            {
                // now param_label and param_value
                ClearPanel2();
            }
        }

        /// <summary>
        /// Validates and normalises a group address when its box loses focus. A value starting with
        /// '*' is checked without the star and rebuilt as a KnxWriteGroup with internal_use set to
        /// true. Other values are rebuilt with internal_use set to false. In both cases the
        /// object's ToString becomes the new box text. A value that fails isValidKnxGroupNum shows
        /// an error and reverts to the text kept in Tag.
        /// </summary>
        private void ets_group_changed(object sender, EventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            string group = tbox.Text;
            if (group.StartsWith("*"))
            {
                string temp_group = group.Substring(1);
                if (!KNXObject.isValidKnxGroupNum(ref temp_group))
                {
                    MessageBox.Show(commComponents.Resources.strings.KNX_Group_Error,
                        "Error", MessageBoxButtons.OK);
                    // Reverting to Tag drops the invalid text and restores the last accepted one.
                    tbox.Text = (string)tbox.Tag;
                    return;
                }
                KnxWriteGroup kgroup = new KnxWriteGroup(true, temp_group);
                kgroup.internal_use = true;
                tbox.Text = kgroup.ToString();
                // Tag now holds the accepted, normalised text for the next revert; the plain
                // branch below ends the same way.
                tbox.Tag = tbox.Text;
                return;
            }

            if (!KNXObject.isValidKnxGroupNum(ref group))
            {
                MessageBox.Show(commComponents.Resources.strings.KNX_Group_Error,
                    "Error", MessageBoxButtons.OK);
                tbox.Text = (string)tbox.Tag;
                return;
            }
            KnxWriteGroup newGroup = new KnxWriteGroup(true, group);
            newGroup.internal_use = false;
            tbox.Text = newGroup.ToString();
            tbox.Tag = tbox.Text;
        }

        /// <summary>
        /// Opens the shared group-address picker for the text box linked through the button's Tag.
        /// commonDefs.ets_editor is created on first use and then reused by every form. The current
        /// text is parsed into a KnxWriteGroup, whose first address, if any, is passed as the
        /// starting selection.
        /// </summary>
        private void ets_sel_Click(object sender, EventArgs e)
        {
            if (commonDefs.ets_editor == null)
                commonDefs.ets_editor = new ETS(true);
            DialogResult dr = DialogResult.None;

            TextBox source = (TextBox)((Button)sender).Tag;
            string value = source.Text;
            KnxWriteGroup group = new KnxWriteGroup(true, value);

            if (group.addresses.Count > 0)
                dr = commonDefs.ets_editor.showEtsDialog(group.addresses[0], group, this);
            else
                dr = commonDefs.ets_editor.showEtsDialog(null, group, this);
            // On OK, the picker's edited group is written back and run through ets_group_changed,
            // so it is validated and Tag is updated just as after typing.
            if (dr == DialogResult.OK)
            {
                source.Text = group.ToString();
                ets_group_changed(source, null);
            }
        }
        /// <summary>
        /// Builds the queue editor for remote commands. The left half lists the parent's aliases.
        /// The right half holds the output option, the output list and a hidden pause interval.
        /// Below come the enqueue button, the ordered selection_list that OK reads, and delete, up
        /// and down buttons across the bottom in thirds. Each control is found later by its Name,
        /// so the handlers depend on these names.
        /// </summary>
        private void PopulateFormForIRCodes(GenericCommandDesc sel_item)
        {
            List<string[]> aliases = null;
            ListBox ir = new ListBox();
            ir.Name = "alias_list";
            ir.Location = new Point(0, 0);
            ir.Width = (splitContainer1.Panel2.Width-5) / 2;
            ir.Height = splitContainer1.Panel2.Height / 2;
            if (sel_item.parent != null)
            {
                // Aliases come from a public method GetIRCommandsForSelector on the parent object,
                // called by reflection. Each entry is a string array whose element 1 is the
                // displayed text, and null texts are skipped.
                MethodInfo get_all_ir_commands = sel_item.parent.GetType().GetMethod("GetIRCommandsForSelector");
                if (get_all_ir_commands != null)
                {
                     aliases = (List<string[]>)get_all_ir_commands.Invoke(sel_item.parent, null);
                }

                if (aliases != null)
                {
                    foreach (string[]val in aliases)
                    {
                        if (val[1] != null)
                            ir.Items.Add(val[1]);
                    }
                    // The separator and the pause pseudo-entry are added only when an alias list
                    // was returned; importClick ignores the separator.
                    ir.Items.Add("-----");
                    ir.Items.Add("Make Pause");
                }
            }
            ir.SelectedIndexChanged += new EventHandler(alias_listSelectedChanged);
            splitContainer1.Panel2.Controls.Add(ir);

            // exit_opt gates exit_list, which stays disabled until the box is checked.
            CheckBox exit_opt = new CheckBox();
            exit_opt.Name = "exit_opt";
            exit_opt.Text = commComponents.Resources.strings.Command_Editor_IR_out_opt;
            exit_opt.Checked = false;
            exit_opt.Location = new Point((splitContainer1.Panel2.Width - 5) / 2 + 5, 0);
            exit_opt.Width = (splitContainer1.Panel2.Width - 10) / 2;
            exit_opt.CheckedChanged += new EventHandler(exit_optCheckedChanged);
            splitContainer1.Panel2.Controls.Add(exit_opt);

            // The output choices are All and 1 to 8; OK writes All as 0.
            ComboBox exit_list = new ComboBox();
            exit_list.Name = "exit_list";
            exit_list.Items.AddRange(new Object[] {
                    "All",
                    "1",
                    "2",
                    "3",
                    "4",
                    "5",
                    "6",
                    "7",
                    "8"});
            exit_list.Location = new Point((splitContainer1.Panel2.Width - 5) / 2 + 5, 25);
            exit_list.Width = (splitContainer1.Panel2.Width - 10) / 2;
            exit_list.Enabled = false;
            splitContainer1.Panel2.Controls.Add(exit_list);

            Label pause_interval = new Label();
            pause_interval.Name = "l_interval";
            pause_interval.Text = commComponents.Resources.strings.Command_Editor_IR_PauseInt;
            pause_interval.Location = new Point((splitContainer1.Panel2.Width - 5) / 2 + 5, 55);
            pause_interval.Width = (splitContainer1.Panel2.Width - 10) / 2;
            pause_interval.Height -= 5;
            // The pause controls stay hidden until "Make Pause" is chosen in alias_list.
            pause_interval.Visible = false;
            splitContainer1.Panel2.Controls.Add(pause_interval);

            TextBox interval = new TextBox();
            interval.Name = "interval";
            interval.Location = new Point((splitContainer1.Panel2.Width - 5) / 2 + 5, 75);
            interval.Width = (splitContainer1.Panel2.Width - 10) / 2;
            interval.Visible = false;
            splitContainer1.Panel2.Controls.Add(interval);

            Button import = new Button();
            import.Name = "import";
            import.Text = commComponents.Resources.strings.Command_Editor_IR_Enqueue;
            import.Location = new Point(0, splitContainer1.Panel2.Height / 2 + 5);
            import.Width =( splitContainer1.Panel2.Width - 5) / 2;
            import.Click += new EventHandler(importClick);
            splitContainer1.Panel2.Controls.Add(import);

            ListBox selection = new ListBox();
            selection.Name = "selection_list";
            selection.Location = new Point(0, splitContainer1.Panel2.Height / 2 + 35);
            selection.Width = splitContainer1.Panel2.Width - 5;
            // The list fills the space from its top to 35 pixels above the panel bottom, leaving
            // room for the button row placed 30 pixels above the bottom.
            selection.Height = splitContainer1.Panel2.Height - selection.Location.Y - 35;
            splitContainer1.Panel2.Controls.Add(selection);

            Button del_button = new Button();
            del_button.Name = "del_selection";
            del_button.Text = commComponents.Resources.strings.Command_Editor_IR_Del;
            del_button.Location = new Point(0, splitContainer1.Panel2.Height - 30);
            del_button.Width = (splitContainer1.Panel2.Width / 3) - 5;
            del_button.Click += new EventHandler(del_btnClick);
            splitContainer1.Panel2.Controls.Add(del_button);

            Button up_sel = new Button();
            up_sel.Name = "up_sel";
            up_sel.Text = commComponents.Resources.strings.Command_Editor_IR_Up;
            up_sel.Location = new Point(splitContainer1.Panel2.Width / 3, splitContainer1.Panel2.Height - 30);
            up_sel.Width = (splitContainer1.Panel2.Width / 3) - 5;
            up_sel.Click += new EventHandler(up_btnClick);
            splitContainer1.Panel2.Controls.Add(up_sel);

            Button down_sel = new Button();
            down_sel.Name = "down_sel";
            down_sel.Text = commComponents.Resources.strings.Command_Editor_IR_Down;
            down_sel.Location = new Point((splitContainer1.Panel2.Width / 3) * 2, splitContainer1.Panel2.Height - 30);
            down_sel.Width = (splitContainer1.Panel2.Width / 3) - 5;
            down_sel.Click += new EventHandler(down_btnClick);
            splitContainer1.Panel2.Controls.Add(down_sel);

            // Rebuilds the queue from the stored string when it belongs to this command, reversing
            // what OK wrote.
            if ((my_sel_item != null) && (my_sel_item.command_code == sel_item.command_code) &&
                (param_res != null) && (param_res != ""))
            {
                string[] alias_list = param_res.Split('|');
                for (int i = 0; i < alias_list.Length; i++)
                {
                    // "%P500" becomes the display entry "Make Pause|500".
                    if (alias_list[i].StartsWith("%P"))
                    {
                        selection.Items.Add(alias_list[i].Replace("%P", "Make Pause|"));
                        continue;
                    }
                    string item = alias_list[i];
                    //checking the output option
                    int tmp=0;
                    // An alias followed by an output number, 0 to 8 as the output list writes
                    // them, is rejoined with it as its output, with 0 shown as All. Example:
                    // "Power|%P500|Vol+|3" yields "Power", "Make Pause|500" and "Vol+|3". For
                    // "Vol+", the next part "3" is an output, so it is appended and i skips past
                    // it. Another number, such as an alias "10", stays an entry of its own.
                    if(i+1<alias_list.Length && Int32.TryParse(alias_list[i+1], out tmp) && tmp >= 0 && tmp <= 8) {
                        //yes it's the exit value (All, 1 to 8)
                        item += "|" + alias_list[i + 1].Replace("0", "All");
                        i++;
                    }
                    selection.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Enables the output list only while the option is checked, and clears the list's
        /// selection each time so an earlier choice is not carried over.
        /// </summary>
        private void exit_optCheckedChanged(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls["exit_opt"] != null)
            {
                CheckBox chk = (CheckBox)splitContainer1.Panel2.Controls["exit_opt"];
                ComboBox cbox = (ComboBox)splitContainer1.Panel2.Controls["exit_list"];
                cbox.Enabled = chk.Checked;
                cbox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Switches the right side between pause mode and output mode. Picking "Make Pause" shows
        /// an emptied interval box and unchecks and disables the output option, because a pause has
        /// no output. Any other entry hides the interval and re-enables the option.
        /// </summary>
        private void alias_listSelectedChanged(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls["alias_list"] != null)
            {
                ListBox lbox = (ListBox)splitContainer1.Panel2.Controls["alias_list"];
                if (lbox.SelectedItem.ToString() == "Make Pause")
                {
                    ((Label)splitContainer1.Panel2.Controls["l_interval"]).Visible = true;
                    ((TextBox)splitContainer1.Panel2.Controls["interval"]).Text = "";
                    ((TextBox)splitContainer1.Panel2.Controls["interval"]).Visible = true;
                    ((CheckBox)splitContainer1.Panel2.Controls["exit_opt"]).Checked = false;
                    ((CheckBox)splitContainer1.Panel2.Controls["exit_opt"]).Enabled = false;
                }
                else
                {
                    ((Label)splitContainer1.Panel2.Controls["l_interval"]).Visible = false;
                    ((TextBox)splitContainer1.Panel2.Controls["interval"]).Visible = false;
                    ((CheckBox)splitContainer1.Panel2.Controls["exit_opt"]).Enabled = true;
                }
            }
        }

        /// <summary>
        /// Appends the chosen alias entry to the end of selection_list; the separator and empty
        /// text are ignored. A pause is added as "Make Pause|&lt;interval&gt;" only when the
        /// interval parses as an Int32, so "500" gives "Make Pause|500" while "abc" adds nothing.
        /// </summary>
        private void importClick(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls["alias_list"] != null)
            {
                ListBox lbox = (ListBox)splitContainer1.Panel2.Controls["alias_list"];
                if (lbox.SelectedItem != null && lbox.SelectedItem.ToString() != "-----" && lbox.SelectedItem.ToString() != "")
                {
                    ListBox sel_list = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
                    if (lbox.SelectedItem.ToString() == "Make Pause")
                    {
                        TextBox tbox = (TextBox)splitContainer1.Panel2.Controls["interval"];
                        Int32 interval = 0;
                        if (Int32.TryParse(tbox.Text, out interval))
                        {
                            sel_list.Items.Add(lbox.SelectedItem.ToString() + "|" + tbox.Text);
                        }
                    }
                    else
                    {
                        CheckBox chk = (CheckBox)splitContainer1.Panel2.Controls["exit_opt"];
                        String selected_item = lbox.SelectedItem.ToString();
                        // An output is appended only when the option is checked and an item is
                        // chosen. "Vol+" with 3 gives "Vol+|3", and with All gives "Vol+|All". If
                        // the option is checked but nothing is chosen, the bare alias is added.
                        if (chk.Checked)
                        {
                            ComboBox cbox = (ComboBox)splitContainer1.Panel2.Controls["exit_list"];
                            if (cbox.SelectedItem != null)
                                selected_item += "|" + cbox.SelectedItem.ToString();
                        }
                        sel_list.Items.Add(selected_item);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected queue entry; with no selection it does nothing.
        /// </summary>
        private void del_btnClick(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls["selection_list"] != null)
            {
                ListBox sel_list = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
                if (sel_list.SelectedIndex > -1)
                    sel_list.Items.RemoveAt(sel_list.SelectedIndex);
            }
        }

        /// <summary>
        /// Moves the selected entry one place earlier. The target index is captured first because
        /// the list is changed before the selection is set. With the first entry selected, or no
        /// selection, nothing happens.
        /// </summary>
        private void up_btnClick(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls["selection_list"] != null)
            {
                ListBox sel_list = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
                int nextIndex = sel_list.SelectedIndex - 1;
                if (sel_list.SelectedIndex > 0)
                {
                    sel_list.Items.Insert(sel_list.SelectedIndex - 1, sel_list.SelectedItem);
                    sel_list.Items.RemoveAt(sel_list.SelectedIndex);
                    sel_list.SelectedIndex = nextIndex;
                }
            }
        }

        /// <summary>
        /// Moves the selected entry one place later by inserting a copy two places on and then
        /// removing the original. Example: with A, B, C and B selected, the list becomes A, B, C,
        /// B, then A, C, B, and index 2 is selected. With the last entry selected, or no selection,
        /// nothing happens.
        /// </summary>
        private void down_btnClick(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls["selection_list"] != null)
            {
                ListBox sel_list = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
                int nextIndex = sel_list.SelectedIndex + 1;
                if (sel_list.SelectedIndex > -1 && sel_list.SelectedIndex < sel_list.Items.Count - 1)
                {
                    sel_list.Items.Insert(sel_list.SelectedIndex + 2, sel_list.SelectedItem);
                    sel_list.Items.RemoveAt(sel_list.SelectedIndex);
                    sel_list.SelectedIndex = nextIndex;
                }
            }
        }

        /// <summary>
        /// Closes without touching my_sel_item or param_res, so they keep the values last set by
        /// SetSelectedItem and SetParametersValue.
        /// </summary>
        private void annullaButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Calls the select handler directly with no node, which empties the panel but leaves the
        /// title text as it was.
        /// </summary>
        private void clearSelBtn_Click(object sender, EventArgs e)
        {
            treeView1.SelectedNode = null;
            treeView1_AfterSelect(treeView1, new TreeViewEventArgs(treeView1.SelectedNode));
        }

        /// <summary>
        /// Rebuilds the panel at the new size while keeping what the user typed.
        /// </summary>
        private void MyCommandParamEditorForm_Resize(object sender, EventArgs e)
        {
            DrawProperties(false);
        }

        /// <summary>
        /// Rebuilds the panel for the selected leaf in the same way as treeView1_AfterSelect. With
        /// update_values false, it first saves each parameter box's text by description and writes
        /// it back after rebuilding. With update_values true, it loads param_res by position
        /// instead. Remote commands are rebuilt by PopulateFormForIRCodes, which fills the queue
        /// from param_res; with update_values false, the saved queue entries then replace it.
        /// </summary>
        private void DrawProperties(bool update_values)
        {
            int y_shift = 2;
            // Holds the typed text by parameter description across the Controls.Clear below.
            Hashtable param_temp = new Hashtable();

            if (treeView1.SelectedNode != null)
            {
                if ((treeView1.SelectedNode.Parent != null) && (treeView1.SelectedNode.Nodes.Count == 0))
                {
                    GenericCommandDesc gcd = (GenericCommandDesc)treeView1.SelectedNode.Tag;
                    // Title
                    title_label.Text = gcd.description;
                    // now param_label and param_value

                    if (!update_values && gcd.param_description != null)
                    {
                        int i = 0;
                        foreach (GenericCommandParam gcp in gcd.param_description)
                        {
                            if (splitContainer1.Panel2.Controls[gcd._param_description[i].description] != null)
                                param_temp.Add(gcp.description, splitContainer1.Panel2.Controls[gcd._param_description[i].description].Text);
                            i++;
                        }
                       
                    }
                       ListBox old_queue = splitContainer1.Panel2.Controls["selection_list"] as ListBox;
                       object[] queue_items = null;
                       if (!update_values && old_queue != null)
                       {
                           queue_items = new object[old_queue.Items.Count];
                           old_queue.Items.CopyTo(queue_items, 0);
                       }
                       // The panel is emptied only after the texts have been saved.
                       ClearPanel2();

                    if (gcd.name == "sendCommandForRemote")
                    {
                        //specific case is the IR selection
                        PopulateFormForIRCodes(gcd);
                        ListBox new_queue = splitContainer1.Panel2.Controls["selection_list"] as ListBox;
                        if (queue_items != null && new_queue != null)
                        {
                            new_queue.Items.Clear();
                            new_queue.Items.AddRange(queue_items);
                        }
                        return;
                    }

                    if (gcd.param_description != null)
                    {
                        foreach (GenericCommandParam gcp in gcd.param_description)
                        {
                            Label plabel = new Label();
                            plabel.Name = "l_" + gcp.ToString();
                            plabel.Text = gcp.description;
                            plabel.Location = new Point(0, y_shift);
                            // what is the maximum amount of space that the label can use?
                            plabel.Width = splitContainer1.Panel2.Width / 2;
                            // what height does the text want to be?
                            Size sz = new Size(plabel.Width, plabel.Font.Height * 5 + 2);
                            sz = TextRenderer.MeasureText(gcp.description, plabel.Font, sz, TextFormatFlags.WordBreak);
                            plabel.Height = sz.Height;
                            plabel.TextAlign = ContentAlignment.MiddleLeft;

                            splitContainer1.Panel2.Controls.Add(plabel);

                            TextBox tbox = new TextBox();
                            tbox.Name = gcp.description;
                            tbox.Location = new Point(plabel.Width + 5, y_shift + ((plabel.Height - tbox.Height) / 2) + 2);
                            if (gcp.type == GenericCommandParam.GenericCommandParamType.KNX)
                            {
                                tbox.Tag = tbox.Text;
                                tbox.LostFocus += new EventHandler(ets_group_changed);
                                tbox.Width = splitContainer1.Panel2.Width - plabel.Width - 25;
                                splitContainer1.Panel2.Controls.Add(tbox);

                                Button tbutt = new Button();
                                tbutt.Name = "l__" + gcp.ToString();
                                tbutt.Tag = tbox;
                                tbutt.Click += new EventHandler(ets_sel_Click);
                                tbutt.Image = commComponents.Resources.strings.Ets_Level0;
                                tbutt.Location = new Point(plabel.Width + 5 + tbox.Width, y_shift + ((plabel.Height - tbox.Height) / 2) + 2);
                                tbutt.Size = new System.Drawing.Size(20,tbox.Height+1);
                                splitContainer1.Panel2.Controls.Add(tbutt);
                            }
                            else
                            {
                                tbox.Width = splitContainer1.Panel2.Width - plabel.Width - 5;
                                splitContainer1.Panel2.Controls.Add(tbox);
                            }

                            y_shift += plabel.Height + 10;
                        }
                    }
                    if (!update_values)
                    {
                        //from current values
                        if (gcd.param_description != null)
                        {
                            int i = 0;
                            foreach (GenericCommandParam gcp in gcd.param_description)
                            {
                                Control pbox = splitContainer1.Panel2.Controls[gcd._param_description[i].description];
                                if ((pbox != null) && (param_temp.Contains(gcp.description)))
                                {
                                    pbox.Text = param_temp[gcp.description].ToString();
                                    if (pbox.Tag is string)
                                        pbox.Tag = param_temp[gcp.description].ToString();
                                }
                                i++;
                            }
                        }
                    }
                    else
                    {
                        //from the generic_command values
                        if ((my_sel_item != null) && (my_sel_item.command_code == gcd.command_code) &&
                            (param_res != null) && (param_res != ""))
                        {
                            string[] values = param_res.Split('|');
                            int i = 0;
                            foreach (string val in values)
                            {
                                if (splitContainer1.Panel2.Controls[gcd._param_description[i].description] != null)
                                    splitContainer1.Panel2.Controls[gcd._param_description[i].description].Text = val;
                                i++;
                            }
                        }
                    }

                }
                else
                {
                    // now param_label and param_value
                    ClearPanel2();
                }
            }
            else
            {
                // now param_label and param_value
                ClearPanel2();
            }
        }
        #endregion




    }
}
