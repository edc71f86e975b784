/*
 * The search window of the toolbar's search button: takes a KNX group address, lists the
 * interface widgets and system devices that use it (Form1.getObjectsByGroup) by their tree text,
 * and selects the chosen one in its tree.
 */
using System;
using System.Windows.Forms;
using commComponents;

namespace PulsarCfg
{
    public class SearchForm : Form
    {
        private Form1 owner;
        public TextBox group = new TextBox();
        public ListBox hits = new ListBox();

        public SearchForm(Form1 owner)
        {
            this.owner = owner;
            Text = "Search";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 260);
            Label label = new Label();
            label.Text = "KNX group address (e.g. 1/2/3)";
            label.SetBounds(8, 8, 300, 18);
            group.SetBounds(8, 28, 220, 20);
            Button find = new Button();
            find.Text = "Search";
            find.SetBounds(236, 26, 76, 24);
            find.Click += delegate { search(); };
            AcceptButton = find;
            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(236, 228, 76, 24);
            CancelButton = close;
            hits.SetBounds(8, 58, 304, 162);
            hits.DisplayMember = "Text";
            hits.DoubleClick += delegate { choose(); };
            hits.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) choose(); };
            Controls.AddRange(new Control[] { label, group, find, hits, close });
        }

        /// <summary>Lists every object that uses the typed address.</summary>
        public void search()
        {
            hits.Items.Clear();
            foreach (IKNXObj o in owner.getObjectsByGroup(group.Text.Trim()))
                hits.Items.Add(new Hit(o));
        }

        /// <summary>Selects the chosen object in its tree and closes.</summary>
        public void choose()
        {
            Hit h = hits.SelectedItem as Hit;
            if (h == null)
                return;
            h.obj.SelectObject();
            Close();
        }

        private class Hit
        {
            public IKNXObj obj;
            public Hit(IKNXObj obj) { this.obj = obj; }
            public string Text { get { return obj.GetTreeNodeText(); } }
            public override string ToString() { return Text; }
        }
    }
}
