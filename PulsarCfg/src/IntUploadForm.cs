/*
 * The upload window: shows what CfgUploader reports through UploadStatusChanged (phase,
 * percentage, result, message key, time left) as a text, a bar and an icon. The uploader reports
 * on its own thread. PasswordPrompt asks for the password that an upload sends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    public class IntUploadForm : Form
    {
        private PictureBox icon = new PictureBox();
        private Label message = new Label();
        private ProgressBar bar = new ProgressBar();
        /// <summary>
        /// Set by Start and put above the message of a failed result.
        /// </summary>
        private string failure;

        public IntUploadForm()
        {
            icon.SetBounds(10, 10, 32, 32);
            icon.SizeMode = PictureBoxSizeMode.Zoom;
            message.SetBounds(50, 10, 330, 50);
            bar.SetBounds(10, 65, 370, 20);
            Controls.AddRange(new Control[] { icon, message, bar });
            ClientSize = new Size(390, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>Clears the window for an upload; failureText is added to a failed result.</summary>
        public void Start(string caption, string failureText)
        {
            Text = caption;
            failure = failureText;
            // Resets icon, text and bar, since the same window is reused from one upload to the
            // next.
            icon.Image = Properties.Resources.upload_doing;
            message.Text = "";
            bar.Value = 0;
        }

        public void UploadStatusChanged(object sender, object[] status)
        {
            // Reports that come before the handle exists are dropped; the array is wrapped once
            // more so that BeginInvoke passes it as the single argument of show instead of
            // spreading it.
            if (IsHandleCreated)
                BeginInvoke(new Action<object[]>(show), new object[] { status });
        }

        private void show(object[] status)
        {
            // Element 1 must be an int, 2 a bool and 3 a string, and 4 a TimeSpan when the key is
            // UPLOADING_EXT; other types throw at the cast. Element 0 is not read.
            int percentage = (int)status[1];
            bool result = (bool)status[2];
            string key = (string)status[3];
            // A key that has no resource string is shown as it stands.
            string text = MyResources.ResourceManager.GetString(key) ?? key;
            if (key == "UPLOADING_EXT")
                text = MyResources.Uploading_with_time + " " + ((TimeSpan)status[4]).ToString(@"hh\:mm\:ss");
            // The bar only takes values from 0 to 100, so -5 is shown as 0 and 120 as 100.
            bar.Value = Math.Max(0, Math.Min(100, percentage));
            // a failure ends at 100% without result; the upload's own 100% has it
            bool failed = !result && percentage >= 100;
            // SUCCESS takes the success icon even when a failure has been worked out.
            icon.Image = key == "SUCCESS" ? Properties.Resources.upload_ok : failed ? Properties.Resources.upload_fail : Properties.Resources.upload_doing;
            message.Text = failed ? failure + "\n" + text : text;
        }
    }

    internal class PasswordPrompt : Form
    {
        private TextBox password = new TextBox();

        public PasswordPrompt(string caption, string address)
        {
            Text = caption;
            Label where = new Label();
            where.Text = address + "\n" + MyResources.Service_password;
            where.SetBounds(10, 10, 300, 34);
            password.SetBounds(10, 48, 300, 20);
            // The typed text is masked; Password returns it unmasked.
            password.UseSystemPasswordChar = true;
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK";
            // With this result the button closes a ShowDialog with OK, and AcceptButton below maps
            // Enter to it.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(150, 78, 75, 24);
            cancel.Text = MyResources.OpenForm_exitBtn;
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(235, 78, 75, 24);
            Controls.AddRange(new Control[] { where, password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(320, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string Password
        {
            // Returns the text whatever the dialog's result, so the caller checks for OK before
            // sending it.
            get { return password.Text; }
        }
    }
}
