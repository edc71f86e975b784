/*
 * A small modeless window with a running bar, shown over its owner while a long job runs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PulsarCfg
{
    public class WaitDialog : Form
    {
        public WaitDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 40);
            ProgressBar bar = new ProgressBar();
            bar.Style = ProgressBarStyle.Marquee;
            bar.SetBounds(10, 10, 240, 20);
            Controls.Add(bar);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (Owner != null)
                Location = new Point(Owner.Left + (Owner.Width - Width) / 2, Owner.Top + (Owner.Height - Height) / 2);
        }
    }
}
