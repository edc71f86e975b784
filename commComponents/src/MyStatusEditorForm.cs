/*
 * A modal dialog that shows status descriptions as a two-level tree, category over status, and
 * returns the picked GenericStatusDesc in my_sel_item with its parameters packed into the
 * '|'-separated param_res. The caller fills the tree with SetItemsInList, may preselect with
 * SetSelectedItem and SetParametersValue, shows the form and reads both fields after it closes. OK
 * sets them, Cancel leaves them as they were. Parameter controls sit in the right panel of the
 * split container and are found by name, such as alias_list, selection_list, interval, exit_opt
 * and exit_list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;

namespace commComponents {
	public class MyStatusEditorForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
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
		public GenericStatusDesc my_sel_item;
		
		public delegate String getTextDelegate(object obj);
		
		/// <summary>
		/// Null after OK with no status selected; otherwise the values joined by '|' with the
		/// trailing separators trimmed.
		/// </summary>
		public String param_res; // Parametro di ritorno

		private Type obj_type;
		private Object parent_obj;
		public getTextDelegate getTextDel;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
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
			this.Resize += new System.EventHandler(this.MyStatusEditorForm_Resize);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public int max_elements = -1;

		/// <summary>
		/// Switches the form to Arial Unicode MS at the current size only when that font is
		/// installed, before Utilities.UpdateFont runs.
		/// </summary>
		public MyStatusEditorForm() {
			InitializeComponent();
			if (Utilities.IsFontInstalled(this, "Arial Unicode MS")) {
				this.Font = new System.Drawing.Font("Arial Unicode MS", this.Font.Size);
			}
			Utilities.UpdateFont(this);
		}

		
		public void SetObjType (Type obj) {
			obj_type = obj;
		}
		
		public void SetObjParent(Object obj) {
			parent_obj = obj;
		}

		/// <summary>
		/// Groups items by the text before the last '-' in description, and the text after it
		/// becomes the status node, named by status_type_id. A category is matched by reference
		/// equality of its Tag with gsd.parent, and a new one is named gsd.id. Example: 'Light-On'
		/// and 'Light-Off' with the same parent give one 'Light' node with children 'On' and 'Off'.
		/// Descriptions without '-' are skipped.
		/// </summary>
		public void SetItemsInList(IList list) {
			GenericStatusDesc gsd;
			treeView1.Nodes.Clear();
			foreach (object el in list) {
				gsd = (GenericStatusDesc)el;
				int ix = gsd.description.LastIndexOf('-');
				if (ix != -1) {
					String par = gsd.description.Substring(0, ix);
					String child = gsd.description.Substring(ix + 1);
					int i;
					for (i = 0; i < treeView1.Nodes.Count; i++) {
						if (treeView1.Nodes[i].Tag == gsd.parent) {
							TreeNode tn = new TreeNode(child);
							tn.Name = gsd.status_type_id.ToString();
							tn.Tag = gsd;
							treeView1.Nodes[i].Nodes.Add(tn);
							break;
						}
					}
					// i equals Nodes.Count only when no category matched, because break leaves it
					// lower.
					if (i == treeView1.Nodes.Count) {
						TreeNode ptn = new TreeNode(par);
						ptn.Name = gsd.id;
						ptn.Tag = gsd.parent;
						ptn.Collapse();
						TreeNode tn = new TreeNode(child);
						tn.Name = gsd.status_type_id.ToString();
						tn.Tag = gsd;
						ptn.Nodes.Add(tn);
						treeView1.Nodes.Add(ptn);
					}
				}
			}
		}

		/// <summary>
		/// Looks up the category by id and the status by status_type_id, the names SetItemsInList
		/// gave the nodes. A missing key ends in an exception, and the catch clears the tree
		/// selection.
		/// </summary>
		public void SetSelectedItem(GenericStatusDesc sel_item) {
			my_sel_item = sel_item;
			if (my_sel_item != null) {
				try {
					treeView1.SelectedNode = treeView1.Nodes[my_sel_item.id].Nodes[my_sel_item.status_type_id.ToString()];
				} catch {
					treeView1.SelectedNode = null;
					my_sel_item = null;
				}
			}
		}

		public void SetParametersValue (String parameters) {
			param_res = parameters;
		}
		
	
		
		/// <summary>
		/// Calls the public parameterless constructor of t; any failure, including its absence,
		/// yields null.
		/// </summary>
		private static Object GetNewObject(Type t) {
			try {
				return t.GetConstructor(new Type[] { }).Invoke(new Object[] { });

			} catch {
			}
			return null;
		}
		/// <summary>
		/// Ottiene l'indice dell'oggetto passato utilizzando obj_type.
		/// </summary>
		/// <param name="obj">Oggetto dal quale ottenere l'indice.</param>
		/// <returns>Indice dell'oggetto.</returns>
		private int getObjIndex(Object obj) {
			// Reads the public 'index' property of obj_type and parses its text; -1 when the
			// property is missing or not an integer.
			PropertyInfo pi = obj_type.GetProperty("index");
			if (pi != null) {
				int index;
				if (Int32.TryParse(pi.GetValue(obj, null).ToString(), out index))
					return index;
				else return -1;
			} else return -1;
		}
		/// <summary>
		/// Setta l'indice dell'oggetto passato utilizzando obj_type.
		/// </summary>
		/// <param name="obj">Oggetto sul quale settare l'indice.</param>
		/// <param name="val">Valore dell'indice.</param>
		private void setObjIndex(Object obj, int val) {
			PropertyInfo pi = obj_type.GetProperty("index");
			if (pi != null) {
				pi.SetValue(obj, val, null);
			}
		}
		private void setObjParent(Object obj, Object parent) {
			PropertyInfo pi = obj_type.GetProperty("parent");
			if (pi != null) {
				pi.SetValue(obj, parent, null);
			}
		}
		
		private void setObjRefreshDelegate(Object obj, d_Refresh del) {
			FieldInfo fi = obj_type.GetField("propEditorRefresh");
			if (fi != null) {
				fi.SetValue(obj, del);
			}
		}

		/// <summary>
		/// Scans only root-node tags: indexes 0 and 3 give 4, and no indexes give 0.
		/// </summary>
		private int getNextAvailableIndex() {
			int max = -1;
			int actindex;
			foreach (TreeNode tn in treeView1.Nodes) {
				actindex = getObjIndex(tn.Tag);
				if (actindex > max) max = actindex;
			}
			return max + 1;
		}

		private String getText(Object obj) {
			if (getTextDel != null)
				return getTextDel(obj);
			return obj.GetType().ToString();
		}
		
		private bool checkParametersValue() {
				return true;
		}

		/// <summary>
		/// Only a node with a parent, a status and not a category, counts. For sendCommandForRemote
		/// the selection_list entries are joined by '|', 'Make Pause|n' becomes '%Pn' and 'All'
		/// becomes '0', so 'Make Pause|500' then 'Power|All' give '%P500|Power|0'. Other statuses
		/// append the Text of each panel control not named 'l_…', in panel order.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e) {
			if (checkParametersValue()) {
				if ((treeView1.SelectedNode != null) && (treeView1.SelectedNode.Parent != null)) {
					my_sel_item = (GenericStatusDesc)treeView1.SelectedNode.Tag;
					// CALCOLO PARAMETRO
					param_res = "";
					if (my_sel_item.name == "sendCommandForRemote") {
						if (splitContainer1.Panel2.Controls["selection_list"] != null) {
							foreach (Object obj in ((ListBox)splitContainer1.Panel2.Controls["selection_list"]).Items) {
								if (param_res.Length > 0 && (!param_res.EndsWith("|"))) param_res += "|";
								if (obj.ToString().StartsWith("Make Pause")) {
									param_res += "%P" + obj.ToString().Split(new char[] { '|' })[1];
								} else {
									param_res += obj.ToString().Replace("All", "0");
								}
							}
						}
					} else {
						foreach (Control c in splitContainer1.Panel2.Controls) {
							// Se l'oggetto non è una label.
							if (!c.Name.StartsWith("l_"))
								param_res = param_res + c.Text + "|";
						}
					}
				} else {
					my_sel_item = null;
					param_res = null;
				}
				if (param_res != null) param_res = param_res.TrimEnd(new char[] { '|' });
				Close();
			}
		}

		/// <summary>
		/// Selecting a status shows its description and empties the parameter panel; selecting a
		/// category changes neither.
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
			if (treeView1.SelectedNode != null) {
				if (treeView1.SelectedNode.Parent != null) {
					GenericStatusDesc gsd = (GenericStatusDesc)treeView1.SelectedNode.Tag;
					title_label.Text = gsd.description;
					splitContainer1.Panel2.Controls.Clear();
				}
			} else {
				splitContainer1.Panel2.Controls.Clear();
			}
		}

		/// <summary>
		/// The Button's Tag must hold the TextBox it edits. On OK the text is replaced by the ETS
		/// dialog's code.
		/// </summary>
		private void ets_sel_Click(object sender, EventArgs e) {
			if (commonDefs.ets_editor == null) {
				commonDefs.ets_editor = new ETS(true);
			}

			DialogResult res = System.Windows.Forms.DialogResult.None;
			TextBox ets_text = (TextBox)((Button)sender).Tag;
			String attr_value = ets_text.Text;
			if (String.Empty != attr_value) {
				res = commonDefs.ets_editor.showEtsDialog(attr_value);
			} else {
				res = commonDefs.ets_editor.showEtsDialog(null);
			}
			if (res == System.Windows.Forms.DialogResult.OK) {
				ets_text.Text = commonDefs.ets_editor.code;
			}
		}

		private void exit_optCheckedChanged(object sender, EventArgs e) {
			if (splitContainer1.Panel2.Controls["exit_opt"] != null) {
				CheckBox cb = (CheckBox)splitContainer1.Panel2.Controls["exit_opt"];
				ComboBox cl = (ComboBox)splitContainer1.Panel2.Controls["exit_list"];
				cl.Enabled = cb.Checked;
				cl.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Make Pause shows an emptied interval box and forces exit_opt off and disabled; other
		/// items hide the interval and enable exit_opt again.
		/// </summary>
		private void alias_listSelectedChanged(object sender, EventArgs e) {
			if (splitContainer1.Panel2.Controls["alias_list"] != null) {
				ListBox al = (ListBox)splitContainer1.Panel2.Controls["alias_list"];
				if (al.SelectedItem.ToString() == "Make Pause") {
					((Label)splitContainer1.Panel2.Controls["l_interval"]).Visible = true;
					((TextBox)splitContainer1.Panel2.Controls["interval"]).Text = "";
					((TextBox)splitContainer1.Panel2.Controls["interval"]).Visible = true;
					((CheckBox)splitContainer1.Panel2.Controls["exit_opt"]).Checked = false;
					((CheckBox)splitContainer1.Panel2.Controls["exit_opt"]).Enabled = false;
				} else {
					((Label)splitContainer1.Panel2.Controls["l_interval"]).Visible = false;
					((TextBox)splitContainer1.Panel2.Controls["interval"]).Visible = false;
					((CheckBox)splitContainer1.Panel2.Controls["exit_opt"]).Enabled = true;
				}
			}
		}
		/// <summary>
		/// Builds the entries okButton_Click parses: 'Make Pause|interval' only when the interval
		/// parses as an integer, or the alias plus '|exit' when exit_opt is checked and an exit is
		/// chosen. '-----' and empty items are never added.
		/// </summary>
		private void importClick(object sender, EventArgs e) {
			if (splitContainer1.Panel2.Controls["alias_list"] != null) {
				ListBox al = (ListBox)splitContainer1.Panel2.Controls["alias_list"];
				if ((al.SelectedItem != null) && (al.SelectedItem.ToString() != "-----") && (al.SelectedItem.ToString() != "")) {
					ListBox sl = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
					if (al.SelectedItem.ToString() == "Make Pause") {
						TextBox tb = (TextBox)splitContainer1.Panel2.Controls["interval"];
						int v = 0;
						if (Int32.TryParse(tb.Text, out v)) {
							sl.Items.Add(al.SelectedItem.ToString() + "|" + tb.Text);
						}
					} else {
						CheckBox cb = (CheckBox)splitContainer1.Panel2.Controls["exit_opt"];
						String el = al.SelectedItem.ToString();
						if (cb.Checked) {
							ComboBox cl = (ComboBox)splitContainer1.Panel2.Controls["exit_list"];
							if (cl.SelectedItem != null)
								el += "|" + cl.SelectedItem.ToString();
						}
						sl.Items.Add(el);
					}
				}
			}
		}
		private void del_btnClick(object sender, EventArgs e) {
			if (splitContainer1.Panel2.Controls["selection_list"] != null) {
				ListBox sl = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
				if (sl.SelectedIndex > -1) sl.Items.RemoveAt(sl.SelectedIndex);
			}
		}
		private void up_btnClick(object sender, EventArgs e) {
			if (splitContainer1.Panel2.Controls["selection_list"] != null) {
				ListBox sl = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
				// newpos is taken before the list changes, because the insert and the remove shift
				// the indexes.
				int newpos = sl.SelectedIndex - 1;
				if (sl.SelectedIndex > 0) {
					sl.Items.Insert(sl.SelectedIndex - 1, sl.SelectedItem);
					sl.Items.RemoveAt(sl.SelectedIndex);
					sl.SelectedIndex = newpos;
				}
			}
		}
		private void down_btnClick(object sender, EventArgs e) {
			if (splitContainer1.Panel2.Controls["selection_list"] != null) {
				ListBox sl = (ListBox)splitContainer1.Panel2.Controls["selection_list"];
				int newpos = sl.SelectedIndex + 1;
				if ((sl.SelectedIndex > -1) && (sl.SelectedIndex < sl.Items.Count - 1)) {
					// With four items and index 1 selected, the copy goes in at 3 and the original
					// at 1 is removed. The copy then sits at 2, which becomes selected.
					sl.Items.Insert(sl.SelectedIndex + 2, sl.SelectedItem);
					sl.Items.RemoveAt(sl.SelectedIndex);
					sl.SelectedIndex = newpos;
				}
			}
		}

		private void annullaButton_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// Calls the handler directly so the parameter panel empties too; OK then returns null for
		/// both results.
		/// </summary>
		private void clearSelBtn_Click(object sender, EventArgs e) {
			treeView1.SelectedNode = null;
			treeView1_AfterSelect(treeView1, new TreeViewEventArgs(treeView1.SelectedNode));
		}

		#region Draw Parameters
		private void MyStatusEditorForm_Resize(object sender, EventArgs e) {
			DrawProperties(false);
		}
		private void DrawProperties(bool update_values) {
			if (treeView1.SelectedNode != null) {
				if (treeView1.SelectedNode.Parent != null) {
					GenericStatusDesc gsd = (GenericStatusDesc)treeView1.SelectedNode.Tag;
					title_label.Text = gsd.description;
					splitContainer1.Panel2.Controls.Clear();
				}
			} else {
				splitContainer1.Panel2.Controls.Clear();
			}
		}
		#endregion
	}

}
