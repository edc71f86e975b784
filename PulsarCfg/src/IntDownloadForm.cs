/*
 * The tablets' downloads from the web server: a row per client that asks for the project, with its
 * address and state (downloading with the percentage, done, error). The web server raises its
 * events on its listener thread; each is passed to the main window's thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    public class IntDownloadForm : Form
    {
        private Form owner;
        private ListView list = new ListView();
        private CultureInfo uiCulture = CultureInfo.CurrentUICulture;
        /// <summary>
        /// Counts the clients that have connected and numbers their rows; it only grows, so the
        /// numbering runs on across hidden and shown sessions.
        /// </summary>
        private int clients;

        public IntDownloadForm(Form owner)
        {
            this.owner = owner;
            ImageList icons = new ImageList();
            icons.Images.Add(MyResources.downloading);
            icons.Images.Add(MyResources.downloaded);
            icons.Images.Add(MyResources.downloadError);
            list.SmallImageList = icons;
            list.View = View.Details;
            list.Dock = DockStyle.Fill;
            list.Columns.Add("", 120);
            list.Columns.Add("", 120);
            list.Columns.Add("", 180);
            Controls.Add(list);
            ClientSize = new Size(440, 200);
            // Passes the field itself, so the first call only fills the title and the headers in
            // the culture caught at construction.
            updateCulture(CultureInfo.CurrentCulture, uiCulture);
        }

        private string text(string key)
        {
            return MyResources.ResourceManager.GetString(key, uiCulture);
        }

        public void updateCulture(CultureInfo culture, CultureInfo uiCulture)
        {
            // Any call off the form's thread posts itself again with the same arguments and
            // returns, so the texts are set once, on the form's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<CultureInfo, CultureInfo>(updateCulture), culture, uiCulture);
                return;
            }
            // Stored before the texts are read, because text() looks up each key in this field.
            this.uiCulture = uiCulture;
            Text = text("Download_ing");
            list.Columns[0].Text = text("Download_client");
            list.Columns[1].Text = text("Download_clientip");
            // A row's state is read back from its icon: 1 done, 2 error, any other downloading; a
            // downloading row loses its percentage here until the next report.
            foreach (ListViewItem row in list.Items)
                row.SubItems[2].Text = text(row.ImageIndex == 1 ? "Download_success" : row.ImageIndex == 2 ? "Download_error" : "Download_ing");
        }

        private void onOwnerThread(Action action)
        {
            // Reports that come before the main window has a handle are dropped.
            if (owner.IsHandleCreated)
                owner.BeginInvoke(action);
        }

        /// <summary>The row of the download under way: the last one while it downloads.</summary>
        private ListViewItem current()
        {
            // Finished or failed rows give null, so late reports are ignored until ClientConnected
            // adds a new row; with two clients at once, every report goes to the newer row.
            return list.Items.Count > 0 && list.Items[list.Items.Count - 1].ImageIndex == 0 ? list.Items[list.Items.Count - 1] : null;
        }

        public void ClientConnected(string client_ip)
        {
            onOwnerThread(() =>
            {
                // The counter is raised before it is read, so the third client's row is titled
                // with " 3"; icon 0 is the downloading one.
                ListViewItem row = list.Items.Add(text("Download_client") + " " + ++clients, 0);
                row.SubItems.Add(client_ip);
                row.SubItems.Add(text("Download_ing"));
                if (!Visible)
                    Show(owner);
            });
        }

        public void DownloadPercentageChanged(double percentage)
        {
            onOwnerThread(() =>
            {
                ListViewItem row = current();
                if (row == null)
                    return;
                // Reaching 100 marks the row as done; below that the cast truncates, so 99.7 shows
                // as "99%".
                if (percentage >= 100)
                {
                    row.ImageIndex = 1;
                    row.SubItems[2].Text = text("Download_success");
                }
                else
                    row.SubItems[2].Text = text("Download_ing") + " " + (int)percentage + "%";
            });
        }

        public void DownloadError()
        {
            onOwnerThread(() =>
            {
                ListViewItem row = current();
                if (row == null)
                    return;
                row.ImageIndex = 2;
                row.SubItems[2].Text = text("Download_error");
            });
        }

        // closing hides the window, which keeps its rows for the next download
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide; closing for other reasons, such as
            // application exit, goes through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
