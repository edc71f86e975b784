/*
 * Offers a newer version: its number and release notes, Yes to download it, No for later. On
 * closing it stores under regPath the version shown (LastVersionChecked) and whether the user asked
 * not to be reminded of it again (BlockCheckVersion), which Form1 reads at the next start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PulsarCfg
{
    public class VersionMessage : Form
    {
        private string version, regPath;
        private CheckBox block;

        public VersionMessage(string version, string releaseNotes, string regPath)
        {
            this.version = version;
            this.regPath = regPath;
            Text = "Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 260);
            Label title = new Label { Text = "Version " + version + " is available. Download it now?", Location = new Point(12, 12), Size = new Size(396, 20) };
            TextBox notes = new TextBox { Text = releaseNotes, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 36), Size = new Size(396, 150) };
            block = new CheckBox { Text = "Don't remind me of this version", Location = new Point(12, 192), Size = new Size(396, 22) };
            Button yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(252, 224), Size = new Size(75, 26) };
            Button no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(333, 224), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { title, notes, block, yes, no });
            AcceptButton = yes;
            CancelButton = no;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
                {
                    key.SetValue("LastVersionChecked", version);
                    key.SetValue("BlockCheckVersion", block.Checked.ToString());
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
