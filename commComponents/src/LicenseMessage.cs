/*
 * Shows a wide list of warnings and errors. Unlike PrivilegesMessage it has no message label, and
 * any entry, warning or error, hides Yes and relabels No as OK. A non-empty list can therefore
 * only be acknowledged. With an empty list both buttons stay, giving Yes or No as the
 * DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace commComponents
{
    public class LicenseMessage : Form
    {
        public LicenseMessage()
        {
            // Created before InitializeComponent and added by hand afterwards; 890×270 is its
            // starting size until the form's SizeChanged handler resizes it.
            list = new ErrorList();
            InitializeComponent();
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS")) this.Font = new Font("Arial Unicode MS", this.Font.Size);
            Utilities.UpdateFont(this);
            // Icon indices follow the designer order: 0 for errors, 1 for warnings.
            list.imageList = imageList1;
            list.Location = new System.Drawing.Point(15, 15);
            list.Size = new System.Drawing.Size(890, 270);
            list.Font = new System.Drawing.Font(this.Font.FontFamily.Name, 10.5F);
            list.HorizontalScrollbar = true; 
            this.Controls.Add(list);
            this.Text = "Warning!";
        }

        public void addWarning(string text)
        {
            list.Items.Add(new ErrorListItem(text, 1));
            // Both add methods share this one-time switch guarded by error, so the first entry of
            // either kind makes the change and later ones only append.
            if (!error)
            {
                error = true;
                yesBtn.Visible = false;
                noBtn.Text = "OK";
            }
        }

        public void addError(string text)
        {
            list.Items.Add(new ErrorListItem(text, 0));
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
        private bool error;
        private ErrorList list; 

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseMessage));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.noBtn = new System.Windows.Forms.Button();
            this.yesBtn = new System.Windows.Forms.Button();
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
            // LicenseMessage
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.yesBtn);
            this.Controls.Add(this.noBtn);
            this.Name = "LicenseMessage";
            this.ShowIcon = false;
            this.SizeChanged += new System.EventHandler(this.LicenseMessage_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion
        private void LicenseMessage_SizeChanged(object sender, EventArgs e)
        {
            list.Width = this.Width - 40;
            // Without a label, only 100 px of height is kept free; a 930×400 form gives an 890×300
            // list.
            list.Height = this.Height - 100;
        }

        /// <summary>
        /// The control box is hidden, so the caller reads Yes or No from these buttons rather than
        /// from a title-bar close.
        /// </summary>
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
        /// A nested type separate from the one in PrivilegesMessage, so an instance of one cannot
        /// be cast to the other.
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
            /// <summary>
            /// Index -1 means the text is drawn alone at the row's left edge, with no icon.
            /// </summary>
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
                this.DrawMode = DrawMode.OwnerDrawFixed;
                this.ItemHeight = 20;
            }

            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                e.DrawBackground();
                ErrorListItem errorItem;
                Rectangle rc = e.Bounds;
                // Read before the try, so the list's imageList must be set before any row is
                // drawn; the LicenseMessage constructor does this.
                Size size = _myImageList.ImageSize;
                SolidBrush brush = new SolidBrush(e.ForeColor);

                // Get the item to draw from the collection.
                try
                {
                    if (e.Index != -1)
                    {
                        errorItem = (ErrorListItem)this.Items[e.Index];
                        if (errorItem.ImageIndex != -1)
                        {
                            imageList.Draw(e.Graphics, rc.Left, rc.Top, errorItem.ImageIndex);
                            // Offsetting by the icon width keeps the text beside the icon rather
                            // than over it.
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
                // Lets any DrawItem event subscribers run after the custom painting.
                base.OnDrawItem(e);
            }
        }        
        #endregion
       
    }
}
