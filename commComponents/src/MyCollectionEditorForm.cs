/*
 * Edits the elements of a caller's IList, all of one runtime type, in a tree view shown beside a
 * property grid. Membership and order are written back to the list only when OK is clicked. Before
 * showing the form, the caller sets my_list and the element type through SetObjType, and
 * optionally the parent, the text and export delegates and max_elements, then calls populateTree.
 * Each tree node holds one element in its Tag and a 1-based number in its text; add, remove, move
 * and import change only the nodes, and okButton_Click rebuilds my_list from them in node order.
 * Elements are wired by reflection: an index property, a parent property, a propEditorRefresh
 * field and the updateProperties, init and updateAfterSystemLoadFinished methods are used only
 * when the type has them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using commComponents.Resources;
using UndoMethods;

namespace commComponents
{
	/// <summary>
	/// Summary description for MyCollectionEditorForm.
	/// </summary>
	public class MyCollectionEditorForm : System.Windows.Forms.Form
	{
		// declare data
		
		public int max_elements = -1;
		/// <summary>
		/// Handed to every added or imported element through its propEditorRefresh field, so the
		/// element can ask this form to redraw the grid. The constructor points it at
		/// PropertyGridRefresh, and it is also invoked each time the grid switches to another
		/// object.
		/// </summary>
		public d_Refresh propEditorRefresh;
		/// <summary>
		/// The caller's list. populateTree reads it, and okButton_Click clears and refills it. It
		/// must be set before either of them runs, because both use it directly.
		/// </summary>
		public System.Collections.IList my_list;
        /// <summary>
        /// Element type used both to create new items and to look up the reflected index, parent,
        /// propEditorRefresh and method members. It must be set through SetObjType before Add,
        /// Import or any change of the grid selection.
        /// </summary>
        private System.Type obj_type;
		/// <summary>
		/// Object given to each new or imported element through its parent property, when the
		/// element type has one.
		/// </summary>
		private object parent_obj;
		/// <summary>
		/// Parameterless delegate used only to queue invokePropertyGridRefresh onto the grid's
		/// thread.
		/// </summary>
		private delegate void d_refresh();

		/// <summary>
		/// Produces the label shown after the number in each node. When no delegate is set, getText
		/// falls back to the element's full type name.
		/// </summary>
		public delegate string getTextDelegate(object obj);
        /// <summary>
        /// Receives the elements in tree order together with an Elements root that already carries
        /// the Type attribute, and returns the node that is saved. Import later reads the children
        /// of that root's first child, one element per child.
        /// </summary>
        public delegate System.Xml.XmlNode getXmlForExportDelegate(System.Collections.IList ls, System.Xml.XmlNode nd);

		public getTextDelegate getTextDel;
		public getXmlForExportDelegate getXmlForExport;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button annullaButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button exportBtn;
        private System.Windows.Forms.Button importBtn;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;

		// initialization method

		public MyCollectionEditorForm()
		{
			// required for Windows Form Designer support
			InitializeComponent();

			// add any constructor code after InitializeComponent call
			propEditorRefresh = new d_Refresh(this.PropertyGridRefresh);

            // Switches to a particular Unicode font only when it is installed, keeping the current
            // size; otherwise the default font stays.
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS"))
            {
                this.Font = new System.Drawing.Font("Arial Unicode MS", this.Font.Size);
            }

            Utilities.UpdateFont(this);

			// Import and export stay hidden unless the caller calls ShowImportExportBtn.
			importBtn.Visible = false;
			exportBtn.Visible = false;

            // Cancel is the default result, so any close other than through OK reports Cancel.
            this.DialogResult = DialogResult.Cancel;
		}

        /// <summary>
        /// This method displays the button to import/export list elements
        /// in a separated file
        /// </summary>
        public void ShowImportExportBtn()
        {
            importBtn.Visible = true;
            exportBtn.Visible = true;
        }

		public void SetObjType(System.Type obj)
		{
			this.obj_type = obj;
		}

        /// <summary>
        /// This method set the container item with parent object instance
        /// eg variable-> variable was modified
        /// </summary>
        /// <param name="obj">parent object</param>
		public void SetObjParent(object obj)
		{
			this.parent_obj = obj;
		}

        /// <summary>
        /// This method populates the treeview with all list contained items
        /// </summary>
		public void populateTree()
		{
			// Clearing first makes the call repeatable. Each number is the node count before the
			// add plus one, so the first element reads "1-..." and the third "3-...".
			this.treeView1.Nodes.Clear();
			int tmp;
			foreach(object obj in this.my_list)
			{
				tmp = this.treeView1.Nodes.Count;
				TreeNode node = new TreeNode((tmp+1).ToString() + "-" + getText(obj));
				node.Tag = obj;
				this.treeView1.Nodes.Add(node);
			}
		}
		
		/// <summary>
		/// Works like populateTree but takes the given list instead of my_list. my_list is not
		/// touched, so these items replace it only if OK is pressed.
		/// </summary>
		public void SetItemsInList(IList list)
		{
			this.treeView1.Nodes.Clear();
			int tmp;
			foreach(object obj in list)
			{
				tmp = this.treeView1.Nodes.Count;
				TreeNode node = new TreeNode((tmp+1).ToString() + "-" + getText(obj));
				node.Tag = obj;
				this.treeView1.Nodes.Add(node);
			}
		}


        /// <summary>
        /// This method receives user key and manage propertyGrid or telvew event link or enter
        /// </summary>
        /// <param name="msg">keyboard message</param>
        /// <param name="keyData">key pressed by user</param>
        /// <returns></returns>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Tab steps forward and Shift+Tab steps backward; every other key falls
			// through to the default handling at the end.
			bool forward = keyData == Keys.Tab;
            bool back = keyData == (Keys.Shift | Keys.Tab);

			// look for TAB key
			if (forward) 
			{
                // Inside the grid, the step is taken only when the innermost focused control is of
                // a derived class and a neighbouring grid item exists. Otherwise the key falls
                // through, so Tab on the last property leaves the grid.
                if (propertyGrid.ContainsFocus)
                {
                    Control focusedControl = FindFocusedControl(this.propertyGrid);

                    if (focusedControl != null && focusedControl.GetType().BaseType != typeof(Control) && SelectNextPropertyGridItem(true))
                    {
                        // Already processed.
                        return true;
                    }
                }
                else if(treeView1.ContainsFocus)
                {
                    //if tree view contains focus move to its element 
                    TreeNode node = null;
                    // Moves to the next visible node. On the last node none is found, and false
                    // lets the key be handled normally.
                    if (this.treeView1.SelectedNode != null)
                        node = this.treeView1.SelectedNode.NextVisibleNode;

                    //if end tree list retrive actual level
                    if (node != null)
                    {
                        // When the next node sits at a shallower level, selection goes to the
                        // first sibling of the current node instead.
                        if (node.Level < this.treeView1.SelectedNode.Level)
                        {
                            node = this.treeView1.SelectedNode.Parent.FirstNode;
                            this.treeView1.SelectedNode = node;
                            return true;
                        }
                        else
                        {
                            this.treeView1.SelectedNode = node;
                            return true;
                        }
                    }
                    else
                        return false;
                }
			}
            // look for SHIFT+TAB key 
            else if (back)
            {
                if (propertyGrid.ContainsFocus)
                {
                    Control focusedControl = FindFocusedControl(this.propertyGrid);

                    if (focusedControl != null && focusedControl.GetType().BaseType != typeof(Control) && SelectNextPropertyGridItem(false))
                    {
                        // Already processed.
                        return true;
                    }
                }
                else if (treeView1.ContainsFocus)
                {
                    //if tree view contains focus move to its prev element 
                    TreeNode node = null;
                    // Mirrors the Tab branch but moves to the previous visible node; on the first
                    // node false is returned.
                    if (this.treeView1.SelectedNode != null)
                        node = this.treeView1.SelectedNode.PrevVisibleNode;

                    //if end tree list retrive actual level
                    if (node != null)
                    {
                        if (node.Level < this.treeView1.SelectedNode.Level)
                        {
                            node = this.treeView1.SelectedNode.Parent.FirstNode;
                            this.treeView1.SelectedNode = node;
                            return true;
                        }
                        else
                        {
                            this.treeView1.SelectedNode = node;
                            return true;
                        }
                    }
                    else
                        return false;
                }
            }

			// if we got here, let default behavior
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Walks up from the selected item to the root, lists the visible property items in display
		/// order, and moves one step forward or back. It returns false without changing the
		/// selection when nothing is selected or the step would leave the list. Example: with items
		/// A, B and C and C selected, a forward step gives index 3, which equals Count, so the
		/// result is false.
		/// </summary>
		private bool SelectNextPropertyGridItem(bool increase)
		{
			// Get the selection.
			GridItem selectedGridItem = this.propertyGrid.SelectedGridItem;
			if (selectedGridItem == null)
			{
				return false;
			}

            //  Find the top item.
			GridItem root = selectedGridItem;
			// Follows parents until the root, so the flattened list covers the whole grid and not
			// just one category.
			while (root.GridItemType != GridItemType.Root)
			{
				root = root.Parent;
			}

            // Get all items.
            List<GridItem> gridItems = new List<GridItem>();
            // The selected item is present in this list whenever it is a visible property, so
            // IndexOf finds its position.
            FindPropertyGridItems(root, gridItems);

            // Find the index of the selected item.
            int index = gridItems.IndexOf(selectedGridItem);

            // Go down or up.
            if (increase)
            {
                index++;
                if (index < gridItems.Count)
                {
                    // Select it.
                    this.propertyGrid.SelectedGridItem = gridItems[index];
                    return true;
                }
                return false;
            }
            else
            {
                index--;
                if (index >= 0)
                {
                    // Select it.
                    this.propertyGrid.SelectedGridItem = gridItems[index];
                    return true;
                }
                return false;
            }
		}
        
        /// <summary>
        /// This method populates the list gridItems with all propertyGrid items
        /// </summary>
        /// <param name="item">first item</param>
        /// <param name="gridItems">items list exit point</param>
		private void FindPropertyGridItems(GridItem item, List<GridItem> gridItems)
		{
			// Depth-first walk. The root and category items are not added, but their children are;
			// a property is added before its children, and children of collapsed properties are
			// skipped. The list therefore matches the order the user sees.
			switch (item.GridItemType)
			{
				case GridItemType.Category:
				case GridItemType.Root:
					foreach (GridItem child in item.GridItems)
					{
						FindPropertyGridItems(child, gridItems);
					}
					break;
				case GridItemType.Property:
					gridItems.Add(item);
					if (item.Expanded)
					{
						foreach (GridItem child in item.GridItems)
						{
							FindPropertyGridItems(child, gridItems);
						}
					}
					break;
			}
		}

        // Find which children of a WinForms control is focused
        public static Control FindFocusedControl(Control control)
        {
            // Follows ActiveControl down through nested containers until it reaches a control that
            // is not a container. A control that is not a container is returned as given, and a
            // container with no active control yields null.
            ContainerControl container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        /// <summary>
        /// This method creates a new instance of the given type, passing the
        /// tree nodes to the types whose constructor needs them
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private object GetNewObject(Type t)
        {
            try
            {
                // One type, matched by its short name, is built through a constructor that takes
                // the tree's node collection, so it gets the live items. Every other type needs a
                // public parameterless constructor. If no such constructor exists, GetConstructor
                // yields null and Invoke throws, which the catch turns into a null result.
                switch (t.Name)
                {
                    case "SysSonosPlayerExt":
                        ConstructorInfo constructor = t.GetConstructor(new Type[] { typeof(TreeNodeCollection) });
                        return constructor.Invoke(new object[] { this.treeView1.Nodes });
                    default:
                        return t.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
                }
            }
            catch
            {
                return null;
            }
		}

        /// <summary>
        /// This method is our Add element event button with respective default 
        /// propertyGrid list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			// -1 means no limit. With max_elements 3 and three nodes, the add is refused with a
			// message. Nodes are counted rather than my_list because the tree holds the pending
			// set.
			if(this.max_elements != -1)
				if(this.treeView1.Nodes.Count >= this.max_elements)
				{
					MessageBox.Show(strings.CollectionMaxNumberReached, strings.CollectionMaxNumberReachedCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

			// A type that cannot be constructed makes Add do nothing, with no message.
			object obj = GetNewObject(this.obj_type);
            if (obj == null)
                return;
			// The index is computed from the nodes already present, so it must be set before the
			// new node is added. For example, existing indexes 0 and 2 give 3.
			setObjRefreshDelegate(obj, this.propEditorRefresh);
			setObjIndex(obj, getNextAvailableIndex());
			setObjParent(obj, parent_obj);
			TreeNode node = new TreeNode((this.treeView1.Nodes.Count+1).ToString() + "-" + getText(obj));
			node.Tag = obj;
			this.treeView1.Nodes.Add(node);
		}

		/// <summary>
		/// This mehod retrieves index number associated whit object.
		/// </summary>
		/// <param name="obj">Object where is looking for index number</param>
		/// <returns>If the object containes a property called index it returns its number</returns>
		private int getObjIndex(object obj) 
		{
			// Looks for a public property named index on obj_type and parses its value's text, so
			// any value whose text is an integer is accepted. The result is -1 when the property
			// is missing or the text does not parse.
			PropertyInfo tmp = this.obj_type.GetProperty("index");
            if (tmp != default(PropertyInfo))
            {
                int index;
                //checking if number was stored correctly inside
                if (int.TryParse(tmp.GetValue(obj, null).ToString(), out index))
                    return index;
                else
                    return -1;
            }
            else
            {
                return -1;
            }
		}

        /// <summary>
        /// This method set the container item with index number
        /// </summary>
        /// <param name="obj">parent object</param>
        /// <param name="val">index number value</param>
		private void setObjIndex(object obj, int val)
		{
			// Does nothing when the type has no index property.
			PropertyInfo tmp = this.obj_type.GetProperty("index");
			if(tmp != default(PropertyInfo))
				tmp.SetValue(obj, val, null);
		}

        /// <summary>
        /// This method set the container item with parent object instance
        /// eg variable-> variable was modified
        /// </summary>
        /// <param name="obj">parent object</param>
        /// <param name="parent"> passed object</param>
		private void setObjParent(object obj, object parent)
		{
			// Does nothing when the type has no parent property.
			PropertyInfo tmp = this.obj_type.GetProperty("parent");
			if(tmp != default(PropertyInfo))
				tmp.SetValue(obj, parent, null);
		}

        /// <summary>
        /// This method set the container item with a delegate reference
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="del"></param>
		private void setObjRefreshDelegate(object obj, d_Refresh del)
		{
			// Looked up as a public field, not a property; types without that field are left as
			// they are.
			FieldInfo tmp = this.obj_type.GetField("propEditorRefresh");
			if(tmp != default(FieldInfo))
				tmp.SetValue(obj, del);
		}
		
        /// <summary>
        /// This method invokes the text delegate if it was set otherwise 
        /// it gives back the object type name
        /// </summary>
        /// <param name="obj">data to analyze</param>
        /// <returns>readable value</returns>
		private string getText(object obj)
		{
			if(this.getTextDel != null)
				return this.getTextDel(obj);
			else
				return obj.GetType().ToString();
		}
		
		/// <summary>
		/// This method asks the object to update its properties
		/// </summary>
		/// <param name="obj"></param>
		private void refreshPropertyGridElements(object obj) 
		{
			// Runs when the grid switches to an object, letting the element update its own
			// properties before they are shown.
			MethodInfo method = this.obj_type.GetMethod("updateProperties");
			if(method != default(MethodInfo))
				method.Invoke(obj, null);
		}

        /// <summary>
        /// This method calculates the next element index number
        /// </summary>
        /// <returns></returns>
		private int getNextAvailableIndex()
		{
			// One more than the largest index found among the nodes. Elements without a readable
			// index count as -1, so an empty tree gives 0. Gaps are not reused: indexes 0 and 5
			// give 6.
			int tmp, max=-1;
			foreach(TreeNode node in this.treeView1.Nodes)
			{
				tmp = getObjIndex(node.Tag);
				if(tmp > max)
					max = tmp;
			}
			return max+1;
		}

        /// <summary>
        /// This method copies the tree elements into the list and closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The list is rebuilt from the node tags in tree order, so additions, removals and
			// moves take effect only here. The nodes tag the same instances that populateTree
			// read, so grid edits reach those objects as they are made.
			my_list.Clear();
			foreach(TreeNode node in this.treeView1.Nodes)
				my_list.Add(node.Tag);
			
            // The result is set before Close, so ShowDialog reports OK.
            this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
        /// <summary>
        /// This method is our tree selected event, it refreshes the propertyGrid 
        /// with element of the treeview selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Changing SelectedObject raises SelectedObjectsChanged, which lets the element update
			// its properties before the refresh.
			this.propertyGrid.SelectedObject = this.treeView1.SelectedNode.Tag;
			PropertyGridRefresh();
		}

        /// <summary>
        /// This method is our propertyGrid changing event, it adds number and name to 
        /// the treeview
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
		private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
            // Only the selected node is relabelled, because an edited value can change the text
            // getText returns. Its number is recomputed from the node's position.
            this.treeView1.SelectedNode.Text = (this.treeView1.SelectedNode.Index + 1).ToString() + "-" + getText(this.treeView1.SelectedNode.Tag);
			PropertyGridRefresh();
		}
		
        /// <summary>
        /// This method removes the selected element from the form treeview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void removeButton_Click(object sender, System.EventArgs e)
		{
			// Removal is skipped when nothing is selected, but numbering is still redone. For
			// example, removing node 2 of 3 turns "3-..." into "2-...".
			if(this.treeView1.SelectedNode != null)
				this.treeView1.Nodes.Remove(this.treeView1.SelectedNode);
			// With no node left selected, the grid lets go of the removed element.
			if(this.treeView1.SelectedNode == null)
				this.propertyGrid.SelectedObject = null;
				
			foreach(TreeNode node in this.treeView1.Nodes)
				node.Text = (node.Index+1).ToString()+"-"+getText(node.Tag);
		}

        /// <summary>
        /// This method is our cancel event button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void annullaButton_Click(object sender, System.EventArgs e)
		{
			// The result stays Cancel as set in the constructor, so my_list is not rebuilt.
			this.Close();
			return;
		}

        /// <summary>
        /// This method updates the propertygrid interface  elements and packages
        /// the invoking method after the check
        /// </summary>
		public void PropertyGridRefresh()
		{
			// Elements may call this through propEditorRefresh from another thread. In that case
			// the refresh is queued with BeginInvoke and runs later on the UI thread; otherwise it
			// runs at once.
			if(this.propertyGrid.InvokeRequired)
				this.propertyGrid.BeginInvoke(new d_refresh(invokePropertyGridRefresh));
			else 
				this.invokePropertyGridRefresh();
		}
		
        /// <summary>
        /// True while invokePropertyGridRefresh runs: the assignment and Refresh (which under Mono
        /// assigns the selection again) raise SelectedObjectsChanged, whose handler calls back here.
        /// </summary>
        private bool refreshing;

        /// <summary>
        /// This method refreshes in real time the propertyGrid
        /// </summary>
		public void invokePropertyGridRefresh()
		{
            if (refreshing)
                return;
            refreshing = true;
            try
            {
                // Assigning the same object again makes the grid re-read all property values and
                // descriptors, not just repaint them.
                this.propertyGrid.SelectedObject = this.propertyGrid.SelectedObject;
                this.propertyGrid.Refresh();
            }
            finally
            {
                refreshing = false;
            }
		}

        /// <summary>
        /// This method is our arrow-up event button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                TreeNode node = this.treeView1.SelectedNode;
                // The first node cannot move up. Removing the node and reinserting it one place
                // earlier keeps the same node, Tag and selection.
                if (node.Index > 0)
                {
                    int newPos = node.Index - 1;
                    this.treeView1.Nodes.Remove(node);
                    this.treeView1.Nodes.Insert(newPos, node);
                    this.treeView1.SelectedNode = node;
                    this.treeView1.Refresh();
                }

                // Every node is renumbered because two positions changed. For example, moving node
                // 3 up swaps the "2-" and "3-" labels.
                foreach (TreeNode n in treeView1.Nodes)
                    n.Text = (n.Index + 1).ToString() + "-" + getText(n.Tag);
            }
        }

        /// <summary>
        /// This method is our arrow-down event button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                TreeNode node = this.treeView1.SelectedNode;
                // The last node cannot move down; otherwise this mirrors the move up.
                if (node.Index < this.treeView1.Nodes.Count - 1)
                {
                    int newPos = node.Index + 1;
                    this.treeView1.Nodes.Remove(node);
                    this.treeView1.Nodes.Insert(newPos, node);
                    this.treeView1.SelectedNode = node;
                    this.treeView1.Refresh();
                }

                foreach (TreeNode n in treeView1.Nodes)
                    n.Text = (n.Index + 1).ToString() + "-" + getText(n.Tag);
            }
        }

        /// <summary>
        /// This method updates the properties of the newly selected object
        /// and refreshes the propertyGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // updateProperties is skipped when the selection was cleared, but the refresh delegate
            // always runs.
            if (this.propertyGrid.SelectedObject != null)
            {
                refreshPropertyGridElements(this.propertyGrid.SelectedObject);
            }
            this.propEditorRefresh.Invoke();
        }

        /// <summary>
        /// This method is the import event button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importBtn_Click(object sender, EventArgs e)
        {
            // The limit is checked once before the file is read. Each element in the file is then
            // appended without a further count check.
            if (max_elements != -1)
                if (this.treeView1.Nodes.Count >= max_elements)
                {
                    MessageBox.Show(strings.CollectionMaxNumberReached, strings.CollectionMaxNumberReachedCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            openFileDialog1.DefaultExt = "*.xml";
            openFileDialog1.Filter = "List Elements|*.xml|All files (*.*)|*.*";
            openFileDialog1.Title = "List elements import";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK && System.IO.File.Exists(openFileDialog1.FileName))
            {
                System.Xml.XmlDocument tmp_xmldoc = new System.Xml.XmlDocument();
                // A null resolver stops the document from fetching external resources it
                // references while loading.
                tmp_xmldoc.XmlResolver = null;
                try
                {
                    tmp_xmldoc.Load(openFileDialog1.FileName);
                }
                catch (Exception ex) when (ex is System.Xml.XmlException || ex is System.IO.IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ex.Message, strings.Error_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The root must be named Elements and carry a Type attribute equal to obj_type's
                // full name, as export writes it. Any other file is ignored with no message.
                if (tmp_xmldoc.DocumentElement.Name == "Elements")
                {
                    System.Xml.XmlAttribute tmp_type_att = tmp_xmldoc.DocumentElement.Attributes["Type"];
                    if (tmp_type_att != null)
                    {
                        if (tmp_type_att.Value == obj_type.ToString())
                        {
                            // Each child of the root's first child becomes one new element. It is
                            // wired like Add, given its XML node through init when the type has
                            // one, and then given updateAfterSystemLoadFinished.
                            foreach (System.Xml.XmlNode node in tmp_xmldoc.DocumentElement.FirstChild.ChildNodes)
                            {
                                object obj = GetNewObject(obj_type);
                                setObjRefreshDelegate(obj, this.propEditorRefresh);
                                // The new node is added before the next element is built, so each
                                // import sees the previous ones. With an existing maximum of 2,
                                // three imported elements get 3, 4 and 5.
                                setObjIndex(obj, getNextAvailableIndex());
                                setObjParent(obj, parent_obj);
                                MethodInfo init = obj_type.GetMethod("init");
                                if (init != default(MethodInfo))
                                    init.Invoke(obj, new object[] { node });
                                MethodInfo aft_sys_load = obj_type.GetMethod("updateAfterSystemLoadFinished");
                                if (aft_sys_load != default(MethodInfo))
                                    aft_sys_load.Invoke(obj, null);

                                TreeNode n = new TreeNode((this.treeView1.Nodes.Count + 1).ToString() + "-" + getText(obj));
                                n.Tag = obj;
                                this.treeView1.Nodes.Add(n);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is the export event button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Without an export delegate nothing happens. Any exception while building or
                // saving is caught and ignored, so the dialog stays open with no message.
                if (this.getXmlForExport != null)
                {
                    saveFileDialog1.FileName = "list_elements.xml";
                    saveFileDialog1.DefaultExt = "*.xml";
                    saveFileDialog1.Filter = "List elements|*.xml|All files (*.*)|*.*";
                    saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // A fresh list of my_list's own type is built through its parameterless
                        // constructor and filled in tree order. my_list itself is left unchanged
                        // until OK.
                        object ls_to_exp = GetNewObject(my_list.GetType());
                        foreach (TreeNode n in this.treeView1.Nodes)
                            ((System.Collections.IList)ls_to_exp).Add(n.Tag);

                        System.Xml.XmlDocument tmp_xmldoc = new System.Xml.XmlDocument();
                        // The Type attribute written here is the value import compares against
                        // obj_type.
                        System.Xml.XmlNode nd_to_inj = tmp_xmldoc.CreateElement("Elements");
                        ((System.Xml.XmlElement)nd_to_inj).SetAttribute("Type", obj_type.ToString());
                        nd_to_inj = getXmlForExport((System.Collections.IList)ls_to_exp, nd_to_inj);
                        tmp_xmldoc.AppendChild(nd_to_inj);
                        // Only the node returned by the delegate becomes the document root, so the
                        // delegate decides what is actually saved.
                        tmp_xmldoc.Save(saveFileDialog1.FileName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method catches ctrl+z or ctrl+y from a propertygrid element if focused
        /// to perform Undo/Redo calls from UndoRedoManager
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyCollectionEditorForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused control. A
            // TextBox-derived editor inside the grid keeps Ctrl+Z and Ctrl+Y for its own text
            // undo.
            if (propertyGrid.ContainsFocus)
            {
                Control focusedControl = propertyGrid;

                // Same descent as FindFocusedControl: it follows ActiveControl down to the
                // innermost control.
                ContainerControl container = focusedControl as ContainerControl;
                while (container != null)
                {
                    focusedControl = container.ActiveControl;
                    container = focusedControl as ContainerControl;
                }

                // if focused on a TextBox perform default behaviour
                if (focusedControl != null && focusedControl.GetType().BaseType == typeof(TextBox))
                {
                    return;
                }
            }

            // Ctrl+Z undoes and Ctrl+Y redoes, each only when the manager reports pending
            // collection operations. The grid is refreshed afterwards so it shows the restored
            // values.
            if (e.Control)
                if (e.KeyCode == Keys.Z)
                {
                    if (UndoRedoManager.Instance().HasUndoCollectionOperations)
                    {
                        UndoRedoManager.Instance().Undo();
                        PropertyGridRefresh();
                    }
                    return;
                }
                else if (e.KeyCode == Keys.Y)
                {
                    if (UndoRedoManager.Instance().HasRedoCollectionOperations)
                    {
                        UndoRedoManager.Instance().Redo();
                        PropertyGridRefresh();
                    }
                }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are disposed only on an explicit Dispose, not during finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyCollectionEditorForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.annullaButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.exportBtn = new System.Windows.Forms.Button();
            this.importBtn = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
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
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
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
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // exportBtn
            // 
            resources.ApplyResources(this.exportBtn, "exportBtn");
            this.exportBtn.Name = "exportBtn";
            this.exportBtn.UseVisualStyleBackColor = true;
            this.exportBtn.Click += new System.EventHandler(this.exportBtn_Click);
            // 
            // importBtn
            // 
            resources.ApplyResources(this.importBtn, "importBtn");
            this.importBtn.Name = "importBtn";
            this.importBtn.UseVisualStyleBackColor = true;
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // MyCollectionEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.importBtn);
            this.Controls.Add(this.exportBtn);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.annullaButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "MyCollectionEditorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyCollectionEditorForm_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
