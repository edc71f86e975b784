/*
 * Picker for the icon of a widget that draws its icon from the panel's icon font. Icons are named
 * by the hex code of their glyph in the font's private-use block (e.g. "E010"). The caller calls
 * loadItems, optionally setTitle and setSelectedItem with the current code, shows the dialog, and
 * reads selectedItem after OK: the chosen code, or "" when nothing is selected (no icon).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace commComponents
{
    public class FontSelector : Form
    {
        /// <summary>
        /// First glyph code and number of glyphs listed.
        /// </summary>
        const int first_glyph = 0xE000;
        const int glyph_count = 256;

        public string selectedItem = "";

        private ListBox itemsList;
        private Button okButton;
        private Button cancelButton;

        public FontSelector()
        {
            itemsList = new ListBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            itemsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            itemsList.Location = new Point(12, 12);
            itemsList.Size = new Size(260, 300);
            itemsList.MultiColumn = true;
            itemsList.ColumnWidth = 60;
            itemsList.DoubleClick += new EventHandler(okButton_Click);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(116, 322);
            okButton.Size = new Size(75, 25);
            okButton.Text = "OK";
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.Location = new Point(197, 322);
            cancelButton.Size = new Size(75, 25);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(284, 359);
            Controls.Add(itemsList);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Icon";
            ResumeLayout(false);
        }

        /// <summary>
        /// Fills the list with the glyph codes. Every widget kind (lamp, scene, button) draws
        /// from the same icon font, so the list is the same for each.
        /// </summary>
        public void loadItems(TemplateType template_type)
        {
            itemsList.Items.Clear();
            for (int i = 0; i < glyph_count; i++)
                itemsList.Items.Add((first_glyph + i).ToString("X4"));
        }

        public void setTitle(string name)
        {
            Text = name;
        }

        /// <summary>
        /// Selects the code when it is listed (case-insensitive); otherwise clears the selection.
        /// </summary>
        public void setSelectedItem(string item)
        {
            selectedItem = item;
            itemsList.SelectedIndex = itemsList.FindStringExact(item);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            selectedItem = itemsList.SelectedItem != null ? (string)itemsList.SelectedItem : "";
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
