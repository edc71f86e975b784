/*
 * Shows warning and error lines and asks the operator whether to continue. The caller fills the
 * list through setStartMessage, addWarning and addError, then shows the form and reads
 * DialogResult: Yes from one button, No from the other. The first error hides Yes, so the dialog
 * can then only be acknowledged. The lines sit in a private owner-drawn ListBox that paints each
 * item's icon from the form's image list beside its text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace commComponents
{
    public class PrivilegesMessage : Form
    {
        public PrivilegesMessage()
        {
            // The list is not part of the designer layout, so it is placed and added by hand
            // below; its font is the form's family at 10.5 points.
            list = new ErrorList();
            InitializeComponent();
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS")) this.Font = new Font("Arial Unicode MS", this.Font.Size);
            Utilities.UpdateFont(this);
            // Index 0 is the error icon and 1 the warning icon, matching the indices addError and
            // addWarning pass.
            list.imageList = imageList1;
            list.Location = new System.Drawing.Point(15,15);
            list.Size = new System.Drawing.Size(480, 250);
            list.Font = new System.Drawing.Font(this.Font.FontFamily.Name, 10.5F);
            list.HorizontalScrollbar = true;
            this.Controls.Add(list);
            testo.Text = commComponents.Resources.strings.Mess_Continue;
            this.Text = "Warning!";
        }

        public void setStartMessage(bool isUser, string name)
        {
            // The heading is stored as a warning line: the resource text, a space, the name, then
            // a colon.
            if (isUser) addWarning(commComponents.Resources.strings.Mess_Text_User + " " + name + ":");
            else addWarning(commComponents.Resources.strings.Mess_Text_Group + " " + name + ":");
        }

        public void addWarning(string text)
        {
            list.Items.Add(new ErrorListItem(text, 1));
        }

        public void addError(string text)
        {
            list.Items.Add(new ErrorListItem(text, 0));
            // Runs only on the first error; afterwards just the relabelled No button remains, so
            // closing yields DialogResult.No.
            if (!error)
            {
                error = true;
                yesBtn.Visible = false;
                noBtn.Text = "OK";
            }
        }

        #region Private Members
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button noBtn;
        private System.Windows.Forms.Button yesBtn;
        private System.Windows.Forms.Label testo;
        private bool error;
        private ErrorList list; 

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrivilegesMessage));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.noBtn = new System.Windows.Forms.Button();
            this.yesBtn = new System.Windows.Forms.Button();
            this.testo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Error.ico");
            this.imageList1.Images.SetKeyName(1, "Warning.ico");
            // 
            // noBtn
            // 
            resources.ApplyResources(this.noBtn, "noBtn");
            this.noBtn.Name = "noBtn";
            this.noBtn.UseVisualStyleBackColor = true;
            this.noBtn.Click += new System.EventHandler(this.noBtn_Click);
            // 
            // yesBtn
            // 
            resources.ApplyResources(this.yesBtn, "yesBtn");
            this.yesBtn.Name = "yesBtn";
            this.yesBtn.UseVisualStyleBackColor = true;
            this.yesBtn.Click += new System.EventHandler(this.yesBtn_Click);
            // 
            // testo
            // 
            resources.ApplyResources(this.testo, "testo");
            this.testo.Name = "testo";
            // 
            // PrivilegesMessage
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.testo);
            this.Controls.Add(this.yesBtn);
            this.Controls.Add(this.noBtn);
            this.Name = "PrivilegesMessage";
            this.ShowIcon = false;
            this.SizeChanged += new System.EventHandler(this.PrivilegesMessage_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion

        private void PrivilegesMessage_SizeChanged(object sender, EventArgs e)
        {
            // Keeps 40 px of width and 130 px of height for the label and buttons; a 520×400 form
            // gives a 480×270 list.
            list.Width = this.Width - 40;
            list.Height = this.Height - 130;
        }

        private void yesBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void noBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// One list line: text plus an image-list index, where -1 means text only. ToString returns
        /// the text so the fallback drawing path can still show it.
        /// </summary>
        class ErrorListItem
        {
            private string _myText;
            private int _myImageIndex;
            public string Text
            {
                get
                {
                    return _myText;
                }
                set
                {
                    _myText = value;
                }

            }
            public int ImageIndex
            {
                get
                {
                    return _myImageIndex;
                }
                set
                {
                    _myImageIndex = value;
                }
            }

            public ErrorListItem(string text, int index)
            {
                this._myText = text;
                _myImageIndex = index;
            }
            public ErrorListItem(string text) : this(text, -1) { }
            public ErrorListItem() : this("") { }
            public override string ToString()
            {
                return this._myText;
            }
        }

        class ErrorList : ListBox
        {
            private ImageList _myImageList;
            public ImageList imageList
            {
                get
                {
                    return _myImageList;
                }
                set
                {
                    _myImageList = value;
                }
            }

            public ErrorList()
            {
                // Every row is painted by OnDrawItem at a fixed 20 px height.
                this.DrawMode = DrawMode.OwnerDrawFixed;
                this.ItemHeight = 20;
            }

            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                // Must call this method to draw the background.
                e.DrawBackground();
                ErrorListItem errorItem;
                Rectangle rc = e.Bounds;
                // ImageSize is read outside the try, so imageList must be assigned before the
                // first row is painted.
                Size size = _myImageList.ImageSize;
                SolidBrush brush = new SolidBrush(e.ForeColor);

                // Get the item to draw from the collection.
                try
                {
                    if (e.Index != -1)
                    {
                        errorItem = (ErrorListItem)this.Items[e.Index];
                        if(errorItem.ImageIndex!=-1)
                        {
                            imageList.Draw(e.Graphics, rc.Left, rc.Top, errorItem.ImageIndex);
                            // Text is shifted one icon width right so it does not cover the icon
                            // drawn at the row's left edge.
                            e.Graphics.DrawString(errorItem.Text, e.Font, brush, rc.Left + size.Width, rc.Top);
                        }
                        else
                            e.Graphics.DrawString(errorItem.Text, e.Font, brush, rc.Left, rc.Top);
                    }
                }
                catch
                {
                    // The object passed by the Items collection may not be of type ErrorListItem.
                    // In that case, use its ToString method.
                    if (e.Index != -1)
                    {
                        e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, brush, rc.Left, rc.Top);
                    }
                    else
                        e.Graphics.DrawString(this.Text, e.Font, brush, rc.Left, rc.Top);
                }
                finally
                {
                    brush.Dispose();
                }
                // Raises the DrawItem event so any subscribers still run after the custom
                // painting.
                base.OnDrawItem(e);
            }
        }
        #endregion
    }
}
