/*
 * A small window showing how far the update download is. It may be called from any thread: the
 * window is made on the thread that opens it and the other calls go to that thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PulsarCfg
{
    public class ProgressMessage
    {
        private Form window;
        private Label text;

        public void openWindow()
        {
            window = new Form { Text = "Update", FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(260, 50), TopMost = true, ShowInTaskbar = false };
            text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            window.Controls.Add(text);
            window.Show();
        }

        private void OnWindow(Action action)
        {
            if (window == null || window.IsDisposed)
                return;
            if (window.InvokeRequired)
                window.BeginInvoke(action);
            else
                action();
        }

        public void reportProgress(string message)
        {
            OnWindow(delegate { text.Text = message; text.Update(); });
        }

        public void closeWindow()
        {
            OnWindow(delegate { window.Close(); });
        }
    }
}
