/*
 * Shows a group-address tree held in commonDefs.ets_node and lets the user pick addresses from it
 * in one of three modes. The showEtsDialog overload and the exact type of the group object decide
 * the mode: a plain single pick, an editable read list, or a single write address with an
 * internal-use checkbox. Whichever panel is visible is the shared state that tells each event
 * handler which mode is active. The insert flag from the constructor decides whether a
 * double-click may choose a node. Three UITypeEditor classes at the end open file pickers from a
 * property grid and return the chosen path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace commComponents
{
	public class ETS : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton level1;
		private System.Windows.Forms.ToolStripButton level2;
		private System.Windows.Forms.ToolStripButton level3;
		private System.Windows.Forms.TextBox group_addr;
		private System.Windows.Forms.Button edit_btn;
		private System.Windows.Forms.Button ok_btn;
		private System.Windows.Forms.Button remove_btn;
		private System.Windows.Forms.Button add_btn;
		private System.Windows.Forms.ListBox group_list;
		private System.Windows.Forms.Panel read_panel;
		private System.Windows.Forms.Panel write_panel;
		private System.Windows.Forms.CheckBox use_int;

		/// <summary>
		/// call is stored in insert. If no tree is loaded, the constructor stops here and the
		/// TreeView stays empty; both showEtsDialog overloads check for that case again before
		/// showing.
		/// </summary>
		public ETS(bool call)
		{
			InitializeComponent();
			// Arial Unicode MS is used only when installed; the current font size is kept either
			// way.
			if (Utilities.IsFontInstalled(this, "Arial Unicode MS"))
				Font = new System.Drawing.Font("Arial Unicode MS", Font.Size);
			
			Utilities.UpdateFontExt(this);

			insert = call;
			if (commonDefs.ets_node == null) return;
			treeView1.Hide();
			// The sorter is assigned before the root node is added, so the tree is sorted by
			// NodeSorter as soon as it is filled.
			treeView1.TreeViewNodeSorter = new NodeSorter();
			treeView1.Nodes.Clear();
			treeView1.Nodes.Add(commonDefs.ets_node);
			treeView1.CollapseAll();
			// Only the root is expanded, which leaves the first level of children visible; this
			// matches the level1 button.
			treeView1.Nodes[0].Expand();
			treeView1.Show();
            // The shared changed flag is cleared each time this form loads the tree; both
            // showEtsDialog overloads clear it as well.
            commonDefs.ets_node_changed = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETS));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.level1 = new System.Windows.Forms.ToolStripButton();
			this.level2 = new System.Windows.Forms.ToolStripButton();
			this.level3 = new System.Windows.Forms.ToolStripButton();
			this.group_addr = new System.Windows.Forms.TextBox();
			this.edit_btn = new System.Windows.Forms.Button();
			this.ok_btn = new System.Windows.Forms.Button();
			this.remove_btn = new System.Windows.Forms.Button();
			this.add_btn = new System.Windows.Forms.Button();
			this.group_list = new System.Windows.Forms.ListBox();
			this.read_panel = new System.Windows.Forms.Panel();
			this.write_panel = new System.Windows.Forms.Panel();
			this.use_int = new System.Windows.Forms.CheckBox();
			this.toolStrip1.SuspendLayout();
			this.read_panel.SuspendLayout();
			this.write_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			resources.ApplyResources(this.treeView1, "treeView1");
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Name = "treeView1";
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Ets_Level0.png");
			this.imageList1.Images.SetKeyName(1, "Ets_Level1.png");
			this.imageList1.Images.SetKeyName(2, "Ets_Level2.png");
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.level1,
            this.level2,
            this.level3});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// level1
			// 
			this.level1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.level1.Image = global::commComponents.Resources.strings.Ets_Level0;
			resources.ApplyResources(this.level1, "level1");
			this.level1.Name = "level1";
			this.level1.Click += new System.EventHandler(this.level1_Click);
			// 
			// level2
			// 
			this.level2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.level2.Image = global::commComponents.Resources.strings.Ets_Level1;
			resources.ApplyResources(this.level2, "level2");
			this.level2.Name = "level2";
			this.level2.Click += new System.EventHandler(this.level2_Click);
			// 
			// level3
			// 
			this.level3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.level3.Image = global::commComponents.Resources.strings.Ets_Level2;
			resources.ApplyResources(this.level3, "level3");
			this.level3.Name = "level3";
			this.level3.Click += new System.EventHandler(this.level3_Click);
			// 
			// group_addr
			// 
			resources.ApplyResources(this.group_addr, "group_addr");
			this.group_addr.Name = "group_addr";
			this.group_addr.TextChanged += new System.EventHandler(this.group_addr_TextChanged);
			// 
			// edit_btn
			// 
			resources.ApplyResources(this.edit_btn, "edit_btn");
			this.edit_btn.Name = "edit_btn";
			this.edit_btn.UseVisualStyleBackColor = true;
			this.edit_btn.Click += new System.EventHandler(this.edit_btn_Click);
			// 
			// ok_btn
			// 
			resources.ApplyResources(this.ok_btn, "ok_btn");
			this.ok_btn.Name = "ok_btn";
			this.ok_btn.UseVisualStyleBackColor = true;
			this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
			// 
			// remove_btn
			// 
			resources.ApplyResources(this.remove_btn, "remove_btn");
			this.remove_btn.Name = "remove_btn";
			this.remove_btn.UseVisualStyleBackColor = true;
			this.remove_btn.Click += new System.EventHandler(this.remove_btn_Click);
			// 
			// add_btn
			// 
			resources.ApplyResources(this.add_btn, "add_btn");
			this.add_btn.Name = "add_btn";
			this.add_btn.UseVisualStyleBackColor = true;
			this.add_btn.Click += new System.EventHandler(this.add_btn_Click);
			// 
			// group_list
			// 
			resources.ApplyResources(this.group_list, "group_list");
			this.group_list.FormattingEnabled = true;
			this.group_list.Name = "group_list";
			this.group_list.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.group_list.Click += new System.EventHandler(this.group_list_Click);
			this.group_list.SelectedIndexChanged += new System.EventHandler(this.group_list_SelectedIndexChanged);
			// 
			// read_panel
			// 
			resources.ApplyResources(this.read_panel, "read_panel");
			this.read_panel.Controls.Add(this.group_list);
			this.read_panel.Controls.Add(this.edit_btn);
			this.read_panel.Controls.Add(this.add_btn);
			this.read_panel.Controls.Add(this.remove_btn);
			this.read_panel.Name = "read_panel";
			// 
			// write_panel
			// 
			resources.ApplyResources(this.write_panel, "write_panel");
			this.write_panel.Controls.Add(this.use_int);
			this.write_panel.Name = "write_panel";
			// 
			// use_int
			// 
			resources.ApplyResources(this.use_int, "use_int");
			this.use_int.Name = "use_int";
			this.use_int.UseVisualStyleBackColor = true;
			this.use_int.CheckedChanged += new System.EventHandler(this.use_int_CheckedChanged);
			// 
			// ETS
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.write_panel);
			this.Controls.Add(this.group_addr);
			this.Controls.Add(this.read_panel);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.ok_btn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.Name = "ETS";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ETS_FormClosing);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.read_panel.ResumeLayout(false);
			this.write_panel.ResumeLayout(false);
			this.write_panel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Reloads the caption and every control's Text from the ETS resources, using the key
		/// "&lt;control name&gt;.Text" and walking nested containers such as the two panels.
		/// </summary>
		public void UpdateForLanguage()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ETS));
			this.Text = resources.GetString("$this.Text");
			foreach (Control c in this.Controls)
			{
				updateLanguageForInnerControls(ref resources, c);
			}
		}

		private void updateLanguageForInnerControls(ref System.Resources.ResourceManager resources, Control parent)
		{
			System.Reflection.PropertyInfo prop = parent.GetType().GetProperty("Text");
			if (prop != null)
				prop.SetValue(parent, resources.GetString(parent.Name + ".Text"), null);

			foreach (Control c in parent.Controls)
			{
				updateLanguageForInnerControls(ref resources, c);
			}
		}

		/// <summary>
		/// Plain pick mode: text box, OK button and both panels are hidden, and the tree fills the
		/// form. A choice can only be made by double-clicking a group node, which needs insert to
		/// be true. With no tree loaded it warns and returns Cancel without showing.
		/// </summary>
		public DialogResult showEtsDialog(string preselected_group)
		{
			if (commonDefs.ets_node == null)
			{
				MessageBox.Show(commComponents.Resources.strings.ETSFileNotFound,
                                commComponents.Resources.strings.ETSFileNotFound_caption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
				return DialogResult.Cancel;
			}

            commonDefs.ets_node_changed = false;

            group_addr.Hide();
			ok_btn.Hide();
			read_panel.Hide();
			write_panel.Hide();
			this.Size = new System.Drawing.Size(300, 540);
			this.MinimumSize = new System.Drawing.Size(300, 540);
			toolStrip1.Show();
			treeView1.Hide();
			treeView1.Dock = DockStyle.Fill;
			treeView1.Nodes.Clear();
            treeView1.Nodes.Add(commonDefs.ets_node);
			treeView1.CollapseAll();
			treeView1.Nodes[0].Expand();
			treeView1.Show();
			// A non-empty preselected_group wins over the last group chosen in plain mode.
			if (!string.IsNullOrEmpty(preselected_group))
				FindAndSelectGroup(preselected_group);
			else if (commonDefs.last_selected_group != null)
				FindAndSelectGroup(commonDefs.last_selected_group);
			Owner = commonDefs.main_form;
			// The result starts as Cancel, so a window closed without a double-click reports
			// Cancel.
			DialogResult = DialogResult.Cancel;
			return ShowDialog(commonDefs.main_form);
		}

		public DialogResult showEtsDialog(string preselected_group, KnxGroupAddress my_knx_group)
		{
			return showEtsDialog(preselected_group, my_knx_group, null);
		}

		/// <summary>
		/// Read or write mode, with my_knx_group as the object being edited. The check uses the
		/// exact runtime type: anything that is not exactly KnxReadGroup is cast to KnxWriteGroup.
		/// </summary>
		public DialogResult showEtsDialog(string preselected_group, KnxGroupAddress my_knx_group, Form alternate_owner)
		{
            commonDefs.ets_node_changed = false;

            this.my_knx_group = my_knx_group;
			group_addr.Show();
			ok_btn.Show();
			this.Size = new System.Drawing.Size(500, 540);
			if (my_knx_group.GetType() == typeof(KnxReadGroup))
			{
				if (((KnxReadGroup)my_knx_group).multiGroup)
				{
					read_panel.Show();
					write_panel.Hide();
					// The ListBox is bound to the object's own addresses list, so add, edit,
					// remove and double-click change my_knx_group.addresses directly; the casts of
					// DataSource return this same list.
					group_list.DataSource = my_knx_group.addresses;
				}
				else
				{
					read_panel.Hide();
					write_panel.Hide();
				}
			}
			else
			{
				read_panel.Hide();
				write_panel.Show();
				KnxWriteGroup kwg = (KnxWriteGroup)my_knx_group;
				// Only the first stored address is shown in the text box; write mode keeps at most
				// one.
				if (my_knx_group.addresses.Count > 0)
					group_addr.Text = my_knx_group.addresses[0];

				use_int.Enabled = kwg.internal_enabled;

				// internal_use is written back as false on the object before the dialog opens
				// whenever the option is disabled.
				if (!kwg.internal_enabled)
					kwg.internal_use = false;

				use_int.Checked = kwg.internal_use;
			}

			// No tree loaded: the form becomes a small fixed window for typing addresses by hand.
			// A single read group has nothing to type into, so it warns and returns Cancel.
			if (commonDefs.ets_node == null)
			{ //se non c'è il file ets
				FormBorderStyle = FormBorderStyle.FixedToolWindow;
				if (my_knx_group.GetType() == typeof(KnxReadGroup))
				{
					if (!((KnxReadGroup)my_knx_group).multiGroup)
					{
						MessageBox.Show(commComponents.Resources.strings.ETSFileNotFound,
                                        commComponents.Resources.strings.ETSFileNotFound_caption,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1);
						return DialogResult.Cancel;
					}
					MinimumSize = new System.Drawing.Size(300, 330);
					Size = new System.Drawing.Size(300, 330);
					read_panel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
					read_panel.Size = new System.Drawing.Size(270, 204);
					group_addr.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					group_addr.Size = new System.Drawing.Size(group_list.Width, group_addr.Height);
					group_addr.Location = new System.Drawing.Point(10, 25);
					read_panel.Location = new System.Drawing.Point(10, 51);
					ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
					ok_btn.Location = new System.Drawing.Point(10, 260);
				}
				else
				{
					// Widths are derived from the checkbox with a floor of 200. For example, with
					// use_int 150 wide: 200 for the text box, 220 for the panel and 230 for the OK
					// button's x, and the minimum form width is 230 + ok_btn.Width + 10.
					int tempwidth_useint = Math.Max(200, use_int.Width);
					int tempwidth = tempwidth_useint + 20;
					int tempwidth_panel = tempwidth + 10;

					MinimumSize = new System.Drawing.Size(tempwidth_panel + ok_btn.Width + 10, 130);
					Size = new System.Drawing.Size(tempwidth_panel + ok_btn.Width + 30, 130);
					group_addr.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					group_addr.Size = new System.Drawing.Size(tempwidth_useint, group_addr.Height);
					write_panel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
					write_panel.Size = new System.Drawing.Size(tempwidth, 40);
					group_addr.Location = new System.Drawing.Point(10, 25);
					write_panel.Location = new System.Drawing.Point(10, 51);
					ok_btn.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
					ok_btn.Location = new System.Drawing.Point(tempwidth_panel, 55);
				}
				toolStrip1.Hide();
				treeView1.Hide();
				treeView1.Dock = DockStyle.Fill;
			}
			else
			{
				FormBorderStyle = FormBorderStyle.SizableToolWindow;
				int createdwidth_useint = Math.Max(200, use_int.Width);
				int createdwidth = createdwidth_useint + 20;
				// The tree takes the left 292 pixels and the panels start at x = 298. With
				// createdwidth 220 the form is 300 - 2 + 220 + 10 = 528 wide.
				MinimumSize = new System.Drawing.Size(300 - 2 + createdwidth + 10, 540);
				Size = new System.Drawing.Size(300 - 2 + createdwidth + 10, 540);
				ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				ok_btn.BringToFront();
				// The button's y is taken from the fixed 540 height minus the caption bar, the
				// button height and a 20 pixel margin, so it sits near the bottom edge.
				ok_btn.Location = new System.Drawing.Point(this.Width - ok_btn.Width - 30, 540 - SystemInformation.CaptionHeight - ok_btn.Height - 20);
				ok_btn.Show();
				ok_btn.Visible = true;
				write_panel.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
				write_panel.Location = new System.Drawing.Point(298, 51);
				// Each panel stretches from y = 51 down to 20 pixels above the OK button.
				write_panel.Size = new System.Drawing.Size(createdwidth, ok_btn.Location.Y - write_panel.Location.Y - 20);
				read_panel.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
				read_panel.Location = new System.Drawing.Point(298, 51);
				read_panel.Size = new System.Drawing.Size(createdwidth, ok_btn.Location.Y - read_panel.Location.Y - 20);
				group_addr.Anchor = AnchorStyles.Right | AnchorStyles.Top;
				group_addr.Location = new System.Drawing.Point(298, 25);

				if (my_knx_group.GetType() == typeof(KnxReadGroup))
				{
					if (!((KnxReadGroup)my_knx_group).multiGroup)
					{
						// A single read group goes back to a narrow, tree-only form with no OK
						// button, so only a double-click can pick an address.
						MinimumSize = new System.Drawing.Size(300, 540);
						Size = new System.Drawing.Size(300, 540);
						ok_btn.Hide();
						group_addr.Hide();
					}
					group_addr.Size = new System.Drawing.Size(group_list.Width, group_addr.Height);
				}
				else
					group_addr.Size = new System.Drawing.Size(use_int.Width, group_addr.Height);

				toolStrip1.Show();
				treeView1.Hide();
				// Docking is turned off so the tree shares the form with the panels on the right;
				// anchoring on all sides keeps it resizing with the form.
				treeView1.Dock = DockStyle.None;
				treeView1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
				treeView1.Size = new System.Drawing.Size(292, this.Height - treeView1.Location.Y - 35);
				treeView1.Nodes.Clear();
                treeView1.Nodes.Add(commonDefs.ets_node);
				treeView1.CollapseAll();
				treeView1.Nodes[0].Expand();
				treeView1.Show();
				if (!string.IsNullOrEmpty(preselected_group))
					FindAndSelectGroup(preselected_group);
				else if (commonDefs.last_selected_group != null)
					FindAndSelectGroup(commonDefs.last_selected_group);
			}
			DialogResult = DialogResult.Cancel;
			// Without an alternate owner, the dialog is owned by the shared main form, as in plain
			// mode.
			if (alternate_owner == null)
			{
				Owner = commonDefs.main_form;
				return ShowDialog(commonDefs.main_form);
			}
			else
			{
				Owner = alternate_owner;
				return ShowDialog(alternate_owner);
			}
		}

		/// <summary>
		/// Acts only in read or write mode. It builds the address from the first space-separated
		/// word of the grandparent, the parent and the node: for example, "0 House" / "1 Ground" /
		/// "3 Light" gives "0/1/3".
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (!(read_panel.Visible || write_panel.Visible))
				return;

			// Group nodes sit at depth 3 below the root (level 0); nodes at other depths are
			// ignored.
			if (treeView1.SelectedNode.Level == ETS.level_Group)
			{
				code = treeView1.SelectedNode.Parent.Parent.Text.Split(' ')[0] + "/" + treeView1.SelectedNode.Parent.Text.Split(' ')[0] + "/" + treeView1.SelectedNode.Text.Split(' ')[0];
				group_addr.Text = code;
				if (read_panel.Visible)
				{
					// Selection is cleared first so that, among the multi-select entries, only the
					// one matching the new text is targeted.
					group_list.ClearSelected();
					group_list.SelectedItem = group_addr.Text;
				}
			}
		}

		/// <summary>
		/// Picks a group node, but only when insert is true. In read mode the address is added to
		/// the list. In write mode it is stored and the dialog closes with OK. In plain mode it is
		/// stored and also remembered as last_selected_group.
		/// </summary>
		private void treeView1_DoubleClick(object sender, EventArgs e)
		{
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == ETS.level_Group && insert)
			{
				code = treeView1.SelectedNode.Parent.Parent.Text.Split(' ')[0] + "/" + treeView1.SelectedNode.Parent.Text.Split(' ')[0] + "/" + treeView1.SelectedNode.Text.Split(' ')[0];
				treeView1.SelectedNode = null;
				if (read_panel.Visible)
				{
					// An address that is already listed is only highlighted, so the list gains no
					// duplicates.
					foreach (var s in group_list.Items)
					{
						if (s.Equals(code))
						{
							group_list.SelectedItem = s;
							return;
						}
					}

					List<string> tempList = ((List<string>)group_list.DataSource);
					tempList.Add(code);
					group_addr.Text = "";
					// The data source is set to null and then back to the list, because a plain
					// List<string> raises no change events; without this the ListBox would not
					// show the new entry.
					group_list.DataSource = null;
					group_list.DataSource = tempList;
					group_list.ClearSelected();
					group_list.SelectedItem = code;
				}
				else if (write_panel.Visible)
				{
					// Write mode closes here with OK. The tree-built address skips the validation
					// that the OK button applies to typed text.
					my_knx_group.addresses = new List<string>() { code };
					group_addr.Text = "";
					((KnxWriteGroup)my_knx_group).internal_use = use_int.Checked;
					DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Hide();
				}
				else
				{
					if (my_knx_group != null)
						my_knx_group.addresses = new List<string>() { code };
					commonDefs.last_selected_group = code;
					DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Hide();
				}
			}
		}

		/// <summary>
		/// Nodes.Find matches node Name keys, not Text, so group nodes must be named by their
		/// address string. The first match is selected, which raises AfterSelect. When nothing
		/// matches, the selection is left as it was.
		/// </summary>
		private void FindAndSelectGroup(string group)
		{
			TreeNode[] tnserc = treeView1.Nodes.Find(group, true);
			if (tnserc.Length > 0)
				treeView1.SelectedNode = tnserc[0];
			treeView1.Focus();
		}

		private void level1_Click(object sender, EventArgs e)
		{
			treeView1.Hide();
			treeView1.CollapseAll();
			treeView1.Nodes[0].Expand();
			treeView1.Show();
		}

		/// <summary>
		/// Expands the root and each direct child, which shows the first two levels below the root.
		/// </summary>
		private void level2_Click(object sender, EventArgs e)
		{
			treeView1.Hide();
			treeView1.CollapseAll();
			treeView1.Nodes[0].Expand();
			for (int i = 0; i < treeView1.Nodes[0].Nodes.Count; i++)
				treeView1.Nodes[0].Nodes[i].Expand();
			treeView1.Show();
		}

		private void level3_Click(object sender, EventArgs e)
		{
			treeView1.Hide();
			treeView1.CollapseAll();
			treeView1.ExpandAll();
			treeView1.Show();
		}

		/// <summary>
		/// Clearing the text box raises TextChanged, which disables the add and edit buttons in
		/// read mode.
		/// </summary>
		private void ETS_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (read_panel.Visible || write_panel.Visible)
				group_addr.Text = "";
		}

		/// <summary>
		/// In write mode, empty text clears the address and internal_use. Other text must pass
		/// isValidKnxGroupNum, which may rewrite it by reference; the rewritten form is shown and
		/// stored. On invalid text the dialog stays open. In other modes, list edits are already
		/// applied, so OK only closes.
		/// </summary>
		private void ok_btn_Click(object sender, EventArgs e)
		{
			if (write_panel.Visible)
			{
                if (group_addr.Text.Length > 0)
                {
                    string groupstr = group_addr.Text;
					if (KNXObject.isValidKnxGroupNum(ref groupstr))
                    {
						group_addr.Text = groupstr;
                        my_knx_group.addresses = new List<string>();
                        my_knx_group.addresses.Add(groupstr);
                        ((KnxWriteGroup)my_knx_group).internal_use = use_int.Checked;
                    }
                    else
                    {
						MessageBox.Show(commComponents.Resources.strings.KNX_Group_Error, commComponents.Resources.strings.Error_Caption, MessageBoxButtons.OK);
						group_addr.Text = "";
                        return;
                    }
                }
				else
				{
					if (my_knx_group != null)
					{
						my_knx_group.addresses.Clear();
						((KnxWriteGroup)my_knx_group).internal_use = false;
					}
				}
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
			else
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Removes every selected entry from the bound list. Entries are removed from the list
		/// itself while the loop walks the ListBox's selection, and the list is then rebound.
		/// </summary>
		private void remove_btn_Click(object sender, EventArgs e)
		{
			ListBox.SelectedObjectCollection selitems = group_list.SelectedItems;
			List<string> new_items = (List<string>)group_list.DataSource;
			foreach (string item in selitems)
				new_items.Remove(item);
			group_list.SelectedItems.Clear();
			group_list.DataSource = null;
			group_list.DataSource = new_items;
			group_addr.Text = "";
		}

		/// <summary>
		/// Acts only when exactly one entry is selected. If the validated address already appears
		/// anywhere in the list, including as the selected entry, the selected entry is removed
		/// instead of overwritten, so no duplicate arises.
		/// </summary>
		private void edit_btn_Click(object sender, EventArgs e)
		{
			if (group_list.SelectedItems.Count == 1)
			{
				List<string> itemList = (List<string>)group_list.DataSource;
				string groupstr = group_addr.Text;
				if (KNXObject.isValidKnxGroupNum(ref groupstr))
				{
					if (itemList.Contains(groupstr))
						itemList.RemoveAt(group_list.SelectedIndex);
					else
						itemList[group_list.SelectedIndex] = groupstr;
				}
				else
				{
					MessageBox.Show(commComponents.Resources.strings.KNX_Group_Error, commComponents.Resources.strings.Error_Caption, MessageBoxButtons.OK);
				}
				group_list.SelectedItems.Clear();
				group_list.DataSource = null;
				group_list.DataSource = itemList;
				group_addr.Text = "";
			}
		}

		/// <summary>
		/// A valid address that is not yet listed is appended and selected. A duplicate is silently
		/// ignored and the text is kept.
		/// </summary>
		private void add_btn_Click(object sender, EventArgs e)
		{
			List<string> itemList = (List<string>)group_list.DataSource;
			string groupstr = group_addr.Text;
			if (KNXObject.isValidKnxGroupNum(ref groupstr))
			{
				if (!itemList.Contains(groupstr))
				{
					itemList.Add(groupstr);
					group_list.DataSource = null;
					group_list.DataSource = itemList;
					group_list.SelectedItems.Clear();
					group_list.SelectedIndex = group_list.Items.Count - 1;
					group_addr.Text = "";
				}
			}
			else
			{
				MessageBox.Show(commComponents.Resources.strings.KNX_Group_Error, commComponents.Resources.strings.Error_Caption, MessageBoxButtons.OK);
			}
		}

		private void group_list_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// In read mode, add and edit are enabled only while the text box is not empty.
		/// </summary>
		private void group_addr_TextChanged(object sender, EventArgs e)
		{
			if (read_panel.Visible)
			{
				if (group_addr.Text == System.String.Empty)
				{
					edit_btn.Enabled = false;
					add_btn.Enabled = false;
				}
				else
				{
					edit_btn.Enabled = true;
					add_btn.Enabled = true;
				}
			}
		}

		private void use_int_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// One selected entry is copied into the text box and, when the tree is shown, selected in
		/// the tree. Several selected entries clear the text box. No selection disables remove.
		/// </summary>
		private void group_list_Click(object sender, EventArgs e)
		{
			if (group_list.SelectedItems.Count > 0)
			{
				remove_btn.Enabled = true;
				if (group_list.SelectedItems.Count == 1)
				{
					group_addr.Text = group_list.SelectedItem.ToString();
					if (treeView1.Visible)
						FindAndSelectGroup(group_addr.Text);
				}
				else
				{
					group_addr.Text = "";
				}
			}
			else
				remove_btn.Enabled = false;
		}

		/// <summary>
		/// Compares nodes whose Name splits into three or more '/' parts number by number, main
		/// part first. For example, "1/2/10" and "1/2/9" give 10 - 9 = 1, so "1/2/10" sorts after
		/// "1/2/9", unlike a plain string compare. If either name has fewer parts, the nodes are
		/// ordered by Text with string.Compare. int.Parse throws if a part is not numeric.
		/// </summary>
		public class NodeSorter : IComparer
		{
			public int Compare(object x, object y)
			{
				TreeNode tx = x as TreeNode;
				TreeNode ty = y as TreeNode;

				string[] ntxs = tx.Name.Split('/');
				string[] ntys = ty.Name.Split('/');
				if (ntxs.Length > 2 && ntys.Length > 2)
				{
					if (ntxs[0] != ntys[0])
						return int.Parse(ntxs[0]) - int.Parse(ntys[0]);
					else if (ntxs[1] != ntys[1])
						return int.Parse(ntxs[1]) - int.Parse(ntys[1]);
					else
						return int.Parse(ntxs[2]) - int.Parse(ntys[2]);
				}
				else
					return string.Compare(tx.Text, ty.Text);
			}
		}

		#region Global Variables
		/// <summary>
		/// The object being edited. It is set only by the overloads that take a group; the
		/// double-click handler checks it for null before using it in plain mode.
		/// </summary>
		public KnxGroupAddress my_knx_group;
		/// <summary>
		/// The last address built from the tree by AfterSelect or a double-click.
		/// </summary>
		public string code;
		/// <summary>
		/// Set from the constructor argument; it gates selection by double-click in every mode.
		/// </summary>
		public bool insert;

		const int level_Group = 3;
		#endregion
	}
	#region Specific TypeEditor
	/// <summary>
	/// Modal style gives the property grid an ellipsis button. EditValue returns the chosen file
	/// path, or the incoming value unchanged when the dialog is cancelled.
	/// </summary>
	public class MyImageFileEditor : System.Drawing.Design.UITypeEditor
    {
		OpenFileDialog openFileDialog1;

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			openFileDialog1 = new OpenFileDialog();
			openFileDialog1.DefaultExt = "*.BMP;*.JPG;*.GIF;*.PNG";
			openFileDialog1.Filter = commComponents.Resources.strings.File_immagine + "(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|" + commComponents.Resources.strings.Tutti_i_file + " (*.*)|*.*";
			openFileDialog1.Title = commComponents.Resources.strings.File_immagine_caption;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				value = openFileDialog1.FileName;

			return value;
		}
	}

	/// <summary>
	/// Same pattern as the image editor, filtered to .db files.
	/// </summary>
	public class MyDBFileEditor : System.Drawing.Design.UITypeEditor
	{
		OpenFileDialog openFileDialog1;

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			openFileDialog1 = new OpenFileDialog();
			openFileDialog1.DefaultExt = "*.DB";
			openFileDialog1.Filter = commComponents.Resources.strings.File_database + "(*.db)|*.db|" + commComponents.Resources.strings.Tutti_i_file + " (*.*)|*.*";
			openFileDialog1.Title = commComponents.Resources.strings.File_database_caption;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				value = openFileDialog1.FileName;

			return value;
		}
	}

	/// <summary>
	/// Same pattern, filtered to .csv and .esf. The chosen path is also written straight through
	/// context.PropertyDescriptor, so this editor needs a non-null context with a descriptor.
	/// </summary>
	public class MyCSVFileEditor : System.Drawing.Design.UITypeEditor
	{
		OpenFileDialog openFileDialog1;

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			openFileDialog1 = new OpenFileDialog();
			openFileDialog1.DefaultExt = "*.csv";
			openFileDialog1.Filter = Resources.strings.File_database + " (*.csv)|*.csv|" + Resources.strings.File_database2 + " (*.esf)|*.esf|" + Resources.strings.Tutti_i_file + " (*.*)|*.*";
			openFileDialog1.Title = Resources.strings.File_database_caption;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				value = openFileDialog1.FileName;
				context.PropertyDescriptor.SetValue(context.Instance, value);
			}

			return value;
		}
	}
	#endregion
}
