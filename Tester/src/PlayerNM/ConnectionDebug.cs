/*
 * A window that appends timestamped lines to a multiline text box and can be called from any
 * thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PlayerNM
{
    public class ConnectionDebug : Form
    {
        private IContainer components;
        private TextBox textBox1;

        private delegate void putTextDelegate(string text);

        public ConnectionDebug()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing once the form is disposed. A call from a non-UI thread is marshalled with
        /// Invoke and only appends the text, so show takes effect only on the thread that owns the
        /// box.
        /// </summary>
        public void putText(String text, bool show)
        {
            if (!IsDisposed)
            {
                if (textBox1.InvokeRequired)
                {
                    textBox1.Invoke(new putTextDelegate(putTextInternal), new object[] { text });
                }
                else
                {
                    if (show) Show();

                    putTextInternal(text);
                }
            }
        }

        private void putTextInternal(String text)
        {
            DateTime now = DateTime.Now;
            // Each entry starts on a new line, for example "14:03:07.045 - text", with the
            // milliseconds padded to three digits.
            textBox1.AppendText(Environment.NewLine + now.ToLongTimeString() +
                "." + now.Millisecond.ToString("000") + " - " + text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Location = new Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.Size = new Size(292, 266);
            this.textBox1.TabIndex = 0;
            // 
            // ConnectionDebug
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 266);
            this.Controls.Add(this.textBox1);
            this.Name = "ConnectionDebug";
            this.Text = "ConnectionDebug";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
