/*
 * Edits a license in a modal form: the license's features appear as a three-level checkbox tree
 * (all licenses, then features and groups, then items inside a group), with a 1–999 client count
 * beside it. The caller passes a license, or null for a new one, then calls populateForm to build
 * the tree, shows the form and, after OK, reads getLicense. AfterCheck keeps group and item
 * checkboxes in step, using the edit flag to stop its own cascades from re-entering it. OK turns
 * the checked nodes into a sum of feature values, warns about features a micro server does not
 * support, and writes the sum and the client count back into the license.
 */
using System;
using System.Windows.Forms;
using commComponents.Resources;
using System.ComponentModel;
using System.Drawing;

using commComponents;

namespace commComponents
{
    public class MyLicenseEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each node's Tag holds its localized title string, and the check, select and OK handlers
        /// identify nodes only by comparing against those strings, so a Tag must match its title
        /// exactly.
        /// </summary>
        private System.Windows.Forms.TreeView LicenseTree;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button clearSelBtn;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.Label description;
        private System.Windows.Forms.NumericUpDown numClient;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components;

        //variabili di controllo
        private bool edit = false; //in caso di modifiche
        /// <summary>
        /// This is the same object passed to the constructor, so OK changes the caller's license in
        /// place, and Cancel leaves it untouched.
        /// </summary>
        private CfgLicense license; //la licenza iniziale che verra ritornata in caso di ok

        /// <summary>
        /// When set, OK collects a warning for every unsupported feature that is checked before
        /// accepting the license.
        /// </summary>
        private bool isMicroServer;

        /// <summary>
        /// A null license is replaced by a new CfgLicense, so the form always has an object to fill
        /// and return.
        /// </summary>
        public MyLicenseEditor(CfgLicense licenseObj, bool isMicro)
        {
            if (licenseObj == null) license = new CfgLicense();
            else license = licenseObj;

            isMicroServer = isMicro;

            InitializeComponent();
            // Arial Unicode MS is used only if it is installed; otherwise the designer font is
            // kept before Utilities.UpdateFont runs.
            if (Utilities.IsFontInstalled(this, "Arial Unicode MS"))
            {
                this.Font = new Font("Arial Unicode MS", this.Font.Size);
            }
            Utilities.UpdateFont(this);
        }

        public CfgLicense getLicense()
        {
            // Returns a new object built from the current number and client count, so a caller
            // cannot change the form's license through the result.
            return new CfgLicense(this.license.licenseNumber, this.license.clientNumber);
        }

        public void setTitle(string projectName)
        {
            this.Text = "License Editor: " + projectName;
        }

        public void populateForm()
        {
            // A client count outside the spinner's 1–999 range makes NumericUpDown throw
            // ArgumentOutOfRangeException here.
            this.numClient.Value = license.clientNumber;

            // Clearing first lets populateForm run again without duplicating nodes.
            this.LicenseTree.Nodes.Clear();

            TreeNode Tutto = new TreeNode(strings.Tutte_licenze_Tit);
            Tutto.Tag = strings.Tutte_licenze_Tit;
            this.LicenseTree.Nodes.Add(Tutto);

            TreeNode SecAndIntercom = new TreeNode(strings.Sec_and_Intercom_Tit);
            SecAndIntercom.Tag = strings.Sec_and_Intercom_Tit;
            Tutto.Nodes.Add(SecAndIntercom);

            if (license.isUPSW1())
            {
                SecAndIntercom.Checked = true;
            }

            TreeNode AlarmSys = new TreeNode(strings.AlarmSys_Tit);
            AlarmSys.Tag = strings.AlarmSys_Tit;
            // Image 1 (key.ico) marks single features, while groups keep image 0 (keys.ico).
            AlarmSys.ImageIndex = 1;
            AlarmSys.SelectedImageIndex = 1;
            SecAndIntercom.Nodes.Add(AlarmSys);

            if (license.isUPSW11())
            {
                AlarmSys.Checked = true;
            }

            TreeNode Intercom = new TreeNode(strings.Intercom_Tit);
            Intercom.Tag = strings.Intercom_Tit;
            Intercom.ImageIndex = 1;
            Intercom.SelectedImageIndex = 1;

            SecAndIntercom.Nodes.Add(Intercom);

            if (license.isUPSW12())
            {
                Intercom.Checked = true;
            }

            TreeNode PBX = new TreeNode(strings.PBX_Tit);
            PBX.Tag = strings.PBX_Tit;
            PBX.ImageIndex = 1;
            PBX.SelectedImageIndex = 1;
            SecAndIntercom.Nodes.Add(PBX);
            if (license.isUPSW13())
            {
                PBX.Checked = true;
            }

            TreeNode Modbus = new TreeNode(strings.Modbus_Tit);
            Modbus.Tag = strings.Modbus_Tit;

            Tutto.Nodes.Add(Modbus);

            if (license.isUPSW2())
            {
                Modbus.Checked = true;
            }

            TreeNode IRandAV = new TreeNode(strings.IR_and_AV_Tit);
            IRandAV.Tag = strings.IR_and_AV_Tit;

            Tutto.Nodes.Add(IRandAV);

            if (license.isUPSW3())
            {
                IRandAV.Checked = true;
            }

            TreeNode IRTran = new TreeNode(strings.IR_Trans_Tit);
            IRTran.Tag = strings.IR_Trans_Tit;
            IRTran.ImageIndex = 1;
            IRandAV.Nodes.Add(IRTran);
            IRTran.SelectedImageIndex = 1;

            if (license.isUPSW31())
            {
                IRTran.Checked = true;
            }

            TreeNode Adandvid = new TreeNode(strings.Audio_video_Tit);
            Adandvid.Tag = strings.Audio_video_Tit;
            Adandvid.ImageIndex = 1;
            IRandAV.Nodes.Add(Adandvid);
            Adandvid.SelectedImageIndex = 1;

            if (license.isUPSW32())
            {
                Adandvid.Checked = true;
            }

            TreeNode report = new TreeNode(strings.Report_Tit);
            report.Tag = strings.Report_Tit;

            Tutto.Nodes.Add(report);

            if (license.isUPSW4())
            {
                report.Checked = true;
            }

            TreeNode weblight = new TreeNode(strings.Web_light_Tit);
            weblight.Tag = strings.Web_light_Tit;

            Tutto.Nodes.Add(weblight);

            if (license.isUPWEBLIGHT())
            {
                weblight.Checked = true;
            }

            TreeNode webfull = new TreeNode(strings.Web_full_Tit);
            webfull.Tag = strings.Web_full_Tit;

            Tutto.Nodes.Add(webfull);

            if (license.isUPWEBFULL())
            {
                webfull.Checked = true;
            }

            // Plus/minus buttons are hidden, so the tree is shown fully expanded.
            Tutto.ExpandAll();
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyLicenseEditor));
            this.LicenseTree = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.clearSelBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.title = new System.Windows.Forms.Label();
            this.description = new System.Windows.Forms.Label();
            this.numClient = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numClient)).BeginInit();
            this.SuspendLayout();
            // 
            // LicenseTree
            // 
            this.LicenseTree.CheckBoxes = true;
            resources.ApplyResources(this.LicenseTree, "LicenseTree");
            this.LicenseTree.ImageList = this.imageList1;
            this.LicenseTree.Name = "LicenseTree";
            this.LicenseTree.ShowPlusMinus = false;
            this.LicenseTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.LicenseTree_AfterCheck);
            this.LicenseTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.LicenseTree_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "keys.ico");
            this.imageList1.Images.SetKeyName(1, "key.ico");
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // clearSelBtn
            // 
            resources.ApplyResources(this.clearSelBtn, "clearSelBtn");
            this.clearSelBtn.Name = "clearSelBtn";
            this.clearSelBtn.UseVisualStyleBackColor = true;
            this.clearSelBtn.Click += new System.EventHandler(this.clearSelBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // title
            // 
            resources.ApplyResources(this.title, "title");
            this.title.MinimumSize = new System.Drawing.Size(207, 23);
            this.title.Name = "title";
            // 
            // description
            // 
            resources.ApplyResources(this.description, "description");
            this.description.MinimumSize = new System.Drawing.Size(207, 306);
            this.description.Name = "description";
            // 
            // numClient
            // 
            resources.ApplyResources(this.numClient, "numClient");
            this.numClient.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numClient.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numClient.Name = "numClient";
            this.numClient.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // MyLicenseEditor
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.numClient);
            this.Controls.Add(this.description);
            this.Controls.Add(this.title);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clearSelBtn);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.LicenseTree);
            this.Name = "MyLicenseEditor";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.numClient)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Handles a node by its level: the root pushes its state down to the level-1 nodes, a
        /// level-1 node pushes its state down to its items, and an item pulls its parent's state
        /// up. While edit is true, level-1 and item nodes skip their own logic, so changes made
        /// here do not start another cascade.
        /// </summary>
        private void LicenseTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                foreach (TreeNode n in e.Node.Nodes)
                {
                    // The root cascade leaves Web light alone. For example, checking the root
                    // checks Web full, and Web full's own level-1 handling then unchecks Web
                    // light.
                    if (((String)n.Tag) != strings.Web_light_Tit)
                        n.Checked = e.Node.Checked;
                }

                // edit is not set here, so each level-1 node changed above runs its own level-1
                // logic and updates its items too.
                return;
            }

            if ((e.Node.Level == 1) && !edit)
            {
                // Items set below fire AfterCheck with edit true, so they skip the item branch and
                // do not push their state back up to the parent.
                edit = true;

                foreach (TreeNode n in e.Node.Nodes)
                    n.Checked = e.Node.Checked;

                // Web light and Web full exclude each other. They rely on sitting next to each
                // other in the tree, since NextNode and PrevNode find the partner.
                if (e.Node.Checked)
                {
                    if (((String)e.Node.Tag) == strings.Web_light_Tit)
                    {
                        if (e.Node.NextNode != null)
                            e.Node.NextNode.Checked = !e.Node.Checked;
                    }
                    else if (((String)e.Node.Tag) == strings.Web_full_Tit)
                    {
                        if (e.Node.PrevNode != null)
                            e.Node.PrevNode.Checked = !e.Node.Checked;
                    }

                }

                edit = false;

                return;
            }


            // Item level: the parent is checked only when every sibling has the same state as this
            // node.
            if (!edit)
            {
                edit = true;

                foreach (TreeNode n in e.Node.Parent.Nodes)
                {
                    // Any mismatch, such as checking Intercom while PBX stays unchecked, unchecks
                    // the group. The group's own handler sees edit true and leaves the items
                    // alone.
                    if (n.Checked != e.Node.Checked)
                    {
                        e.Node.Parent.Checked = false;

                        edit = false;

                        return;
                    }
                }

                // Here all siblings match. For example, once Alarm system, Intercom and PBX are
                // all checked, the group becomes checked too.
                e.Node.Parent.Checked = e.Node.Checked;
                edit = false;
            }

        }

        /// <summary>
        /// Shows the selected node's title and picks the description string whose title matches its
        /// Tag.
        /// </summary>
        private void LicenseTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                title.Text = (String)e.Node.Tag;

                // Matching is by string equality in order. A Tag matching no title leaves the
                // description empty.
                if (e.Node.Tag.ToString() == strings.Sec_and_Intercom_Tit)
                    description.Text = strings.Sec_and_Intercom_Descr;
                else if (e.Node.Tag.ToString() == strings.AlarmSys_Tit)
                    description.Text = strings.AlarmSys_Descr;
                else if (e.Node.Tag.ToString() == strings.Intercom_Tit)
                    description.Text = strings.Intercom_Descr;
                else if (e.Node.Tag.ToString() == strings.PBX_Tit)
                    description.Text = strings.PBX_Descr;
                else if (e.Node.Tag.ToString() == strings.Modbus_Tit)
                    description.Text = strings.Modbus_Descr;
                else if (e.Node.Tag.ToString() == strings.IR_and_AV_Tit)
                    description.Text = strings.IR_and_AV_Descr;
                else if (e.Node.Tag.ToString() == strings.IR_Trans_Tit)
                    description.Text = strings.IR_Trans_Descr;
                else if (e.Node.Tag.ToString() == strings.Audio_video_Tit)
                    description.Text = strings.Audio_video_Descr;
                else if (e.Node.Tag.ToString() == strings.Report_Tit)
                    description.Text = strings.Report_Descr;
                else if (e.Node.Tag.ToString() == strings.Web_light_Tit)
                    description.Text = strings.Web_light_Descr;
                else if (e.Node.Tag.ToString() == strings.Web_full_Tit)
                    description.Text = strings.Web_full_Descr;
                else if (e.Node.Tag.ToString() == strings.Tutte_licenze_Tit)
                    description.Text = strings.Tutte_licenze_Descr;
                else description.Text = "";

            }
        }



        /// <summary>
        /// Sums a value for each checked feature under the root. A checked group adds its combined
        /// value and skips its items; an unchecked group adds only its checked items.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            long licenseNumberTemp = 0;
            LicenseMessage lm = new LicenseMessage();
            bool warningsCheck = false;

            // Only the root's first level is walked; items are reached through their group's
            // branch.
            foreach (TreeNode n in (LicenseTree.Nodes[0].Nodes))
            {
                if (n.Tag.ToString() == strings.Sec_and_Intercom_Tit)
                {
                    if (n.Checked)
                    {
                        if (isMicroServer)
                        {
                            lm.addWarning(strings.Sec_and_Intercom_Tit + strings.license_not_supported);
                            if (!warningsCheck) warningsCheck = true;
                        }

                        // 2051 equals Alarm system 1 + Intercom 2 + PBX 2048, so a fully checked
                        // group counts the same as checking all three items. continue skips the
                        // item loop.
                        licenseNumberTemp += 2051;
                        continue;
                    }
                    else
                    {
                        // Example: with the group unchecked but Intercom and PBX checked, this
                        // adds 2 + 2048 = 2050. Adding Report gives 2058.
                        foreach (TreeNode n2 in n.Nodes)
                        {
                            if (n2.Checked)
                            {
                                if (n2.Tag.ToString() == strings.AlarmSys_Tit)
                                {
                                    licenseNumberTemp += 1;

                                    // In this group only Alarm system raises a micro-server
                                    // warning; Intercom and PBX add their values without one.
                                    if (isMicroServer)
                                    {
                                        lm.addWarning(strings.AlarmSys_Tit + strings.license_not_supported);
                                        if (!warningsCheck) warningsCheck = true;
                                    }
                                }
                                if (n2.Tag.ToString() == strings.Intercom_Tit)
                                    licenseNumberTemp += 2;
                                if (n2.Tag.ToString() == strings.PBX_Tit)
                                    licenseNumberTemp += 2048;
                            }
                        }
                    }
                }
                else if (n.Tag.ToString() == strings.Modbus_Tit)
                {
                    if (n.Checked)
                    {
                        licenseNumberTemp += 68;
                        if (isMicroServer)
                        {
                            lm.addWarning(strings.Modbus_Tit + strings.license_not_supported);
                            if (!warningsCheck) warningsCheck = true;
                        }
                    }
                }
                else if (n.Tag.ToString() == strings.IR_and_AV_Tit)
                {
                    if (n.Checked)
                    {
                        // 144 equals IR transmission 16 + Audio/video 128, matching the two items
                        // summed below when the group is unchecked.
                        licenseNumberTemp += 144;
                        if (isMicroServer)
                        {
                            lm.addWarning(strings.IR_and_AV_Tit + strings.license_not_supported);
                            if (!warningsCheck) warningsCheck = true;
                        }
                    }
                    else
                    {
                        foreach (TreeNode n2 in n.Nodes)
                        {
                            if (n2.Checked)
                            {
                                if (n2.Tag.ToString() == strings.IR_Trans_Tit)
                                {
                                    licenseNumberTemp += 16;
                                    if (isMicroServer)
                                    {
                                        lm.addWarning(strings.IR_Trans_Tit + strings.license_not_supported);
                                        if (!warningsCheck) warningsCheck = true;
                                    }
                                }
                                else if (n2.Tag.ToString() == strings.Audio_video_Tit)
                                {
                                    licenseNumberTemp += 128;
                                    if (isMicroServer)
                                    {
                                        lm.addWarning(strings.Audio_video_Tit + strings.license_not_supported);
                                        if (!warningsCheck) warningsCheck = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (n.Tag.ToString() == strings.Report_Tit)
                {
                    if (n.Checked)
                    {
                        licenseNumberTemp += 8;
                        if (isMicroServer)
                        {
                            lm.addWarning(strings.Report_Tit + strings.license_not_supported);
                            if (!warningsCheck) warningsCheck = true;
                        }
                    }
                }
                else if (n.Tag.ToString() == strings.Web_light_Tit)
                {
                    // Web light is the only feature added without a micro-server warning.
                    if (n.Checked)
                        licenseNumberTemp += 256;
                }
                else if (n.Tag.ToString() == strings.Web_full_Tit)
                {
                    if (n.Checked)
                    {
                        licenseNumberTemp += 512;
                        if (isMicroServer)
                        {
                            lm.addWarning(strings.Web_full_Tit + strings.license_not_supported);
                            if (!warningsCheck) warningsCheck = true;
                        }
                    }
                }
            }

            // The count is checked after summing but before any write, so an invalid count leaves
            // the license unchanged and the form open.
            if (numClient.Value < 1)
            {
                MessageBox.Show(strings.Invalid_clients, strings.Error_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            // The warning dialog is informational: whatever it returns, the code goes on to store
            // the license and close with OK.
            if (warningsCheck)
            {
                lm.ShowDialog();
            }

            // The new number replaces the old one, so features not checked in the tree are dropped
            // from the license.
            this.license.licenseNumber = licenseNumberTemp;
            this.license.clientNumber = (int)numClient.Value;

            // Setting DialogResult tells a ShowDialog caller that getLicense now holds the edited
            // values.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The license is not touched, so getLicense after Cancel returns the values the form
            // was opened with.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Resets the count to 1 and unchecks TopNode, the topmost visible node. When that node is
        /// the root, its cascade unchecks every level-1 node except Web light.
        /// </summary>
        private void clearSelBtn_Click(object sender, EventArgs e)
        {
            this.numClient.Value = 1;
            this.LicenseTree.TopNode.Checked = false;
        }
    }
}
