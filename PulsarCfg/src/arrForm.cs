/*
 * The arrange window of the toolbar's arrange button: four buttons that change the stacking
 * order of the selected widget, or the order of the selected page, through Form1's setObj*
 * methods. It stays open beside the editor; closing it only hides it.
 */
using System;
using System.Windows.Forms;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    public class arrForm : Form
    {
        public arrForm(Form1 owner)
        {
            Text = MyResources.ArrForm_caption;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.FlowDirection = FlowDirection.TopDown;
            panel.AutoSize = true;
            panel.Dock = DockStyle.Fill;
            panel.Controls.Add(NewButton("front", MyResources.ArrForm_MoveFront, owner.setObjFront));
            panel.Controls.Add(NewButton("forward", MyResources.ArrForm_MoveFrontward, owner.setObjForward));
            panel.Controls.Add(NewButton("backward", MyResources.ArrForm_MoveBackward, owner.setObjBackward));
            panel.Controls.Add(NewButton("back", MyResources.ArrForm_MoveBack, owner.setObjBack));
            Controls.Add(panel);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        private static Button NewButton(string name, string text, EventHandler click)
        {
            Button b = new Button();
            b.Name = name;
            b.Text = text;
            b.Width = 160;
            b.Click += click;
            return b;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
