/*
 * The new-project wizard: name, server type with serial and licence, network, place and users, one
 * page each. Next checks the page shown; the last page's OK makes the project folder, lists it in
 * cfgPath.xml, titles the main window and calls Form1.WizardCompleted, whose cfgXml.newCfg writes
 * the answers (type) into the system configuration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    /// <summary>The wizard's answers, as the system configuration stores them.</summary>
    public class ProjectType
    {
        public string name, serial, local_addr, ext_addr, time_server, location;
        public int server_type, ext_port;
        public bool local_link, remote_link;
        public double latitude, longitude;
        public CfgLicense license = new CfgLicense();
        public List<string> users = new List<string>();

        /// <summary>
        /// Writes the answers as attributes of the system element. Flags become "1" or "0", and
        /// coordinates use the invariant culture. It expects sys to hold a Privileges child
        /// already, which cfgXml.newCfg creates before calling; without one, the first user would
        /// fail at AppendChild.
        /// </summary>
        public void WriteTo(XmlElement sys)
        {
            sys.SetAttribute("name", name);
            sys.SetAttribute("server_type", server_type.ToString());
            sys.SetAttribute("serial", serial);
            sys.SetAttribute("license", license.licenseNumber.ToString());
            sys.SetAttribute("clients", license.clientNumber.ToString());
            sys.SetAttribute("local_addr", local_addr);
            sys.SetAttribute("local_link", local_link ? "1" : "0");
            sys.SetAttribute("ext_addr", ext_addr);
            sys.SetAttribute("ext_port", ext_port.ToString());
            sys.SetAttribute("remote_link", remote_link ? "1" : "0");
            sys.SetAttribute("time_server", time_server);
            sys.SetAttribute("location", location);
            // With the invariant culture, a latitude of 45.5 is written "45.5" on any locale, the
            // same form that Check and Finish parse.
            sys.SetAttribute("latitude", latitude.ToString(CultureInfo.InvariantCulture));
            sys.SetAttribute("longitude", longitude.ToString(CultureInfo.InvariantCulture));
            XmlElement privileges = sys["Privileges"];
            // Each user gets its position in the list as its id, so names typed twice still get
            // separate ids (0, 1, …).
            for (int i = 0; i < users.Count; i++)
            {
                XmlElement u = sys.OwnerDocument.CreateElement("User");
                u.SetAttribute("id", i.ToString());
                u.SetAttribute("name", users[i]);
                privileges.AppendChild(u);
            }
        }
    }

    public class ProjectWizard : Form
    {
        private Form1 owner;
        /// <summary>The answers; null until the wizard completes.</summary>
        public ProjectType type;

        /// <summary>
        /// Every page is a panel at the same place, and only the one at index page is visible.
        /// Check's case numbers follow the order the constructor adds them: name, type and licence,
        /// network, place, users.
        /// </summary>
        private readonly List<Panel> pages = new List<Panel>();
        /// <summary>
        /// Maps each captioned control to its resource key, so UpdateForLanguage can relabel the
        /// whole wizard without rebuilding it.
        /// </summary>
        private readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
        private int page;
        private CfgLicense license;
        private Button back = new Button(), next = new Button(), cancel = new Button();
        internal TextBox name, serial, localAddr, extAddr, extPort, timeServer, location, latitude, longitude, users;
        internal ComboBox serverType = new ComboBox();
        internal CheckBox localLink, remoteLink;
        private Label licenseText = new Label();

        public ProjectWizard(Form1 owner)
        {
            this.owner = owner;
            ClientSize = new Size(420, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Panel p = AddPage("Wiz_welcome");
            name = AddField(p, "Wiz_nomeProg");
            p = AddPage("Wiz_selType");
            serverType.DropDownStyle = ComboBoxStyle.DropDownList;
            // Names come in enum value order. Finish stores SelectedIndex, the name's position in
            // this list, as server_type.
            serverType.Items.AddRange(Enum.GetNames(typeof(sysComponents.SysServerType)));
            Place(p, "Wiz_selType", serverType);
            serial = AddField(p, "Wiz_serialNum");
            Button edit = new Button();
            edit.Click += editLicense_Click;
            Place(p, "Wiz_selLicense", edit);
            // The button's caption goes through texts, like every label, so it follows the
            // language.
            texts[edit] = "Wiz_editLicense";
            licenseText.AutoSize = true;
            // With a null label, the licence summary gets a row of its own with no caption.
            Place(p, null, licenseText);
            p = AddPage("Wiz_network");
            localAddr = AddField(p, "Wiz_locAddr");
            localLink = AddCheck(p, "Wiz_locLink");
            extAddr = AddField(p, "Wiz_extAddr");
            extPort = AddField(p, "Wiz_extAddrPort");
            remoteLink = AddCheck(p, "Wiz_remLink");
            timeServer = AddField(p, "Wiz_timeServer");
            p = AddPage("Wiz_geo");
            location = AddField(p, "Wiz_location");
            latitude = AddField(p, "Wiz_latitude");
            longitude = AddField(p, "Wiz_longitude");
            p = AddPage("Wiz_selUser");
            users = AddField(p, "Wiz_user_wo_group");
            users.Multiline = true;
            users.Height = 120;

            // The buttons sit below the 255-pixel-high pages.
            back.SetBounds(170, 265, 75, 25);
            next.SetBounds(250, 265, 75, 25);
            cancel.SetBounds(335, 265, 75, 25);
            back.Text = "<";
            // Back is disabled on page 0 by ShowPage, so the index never goes below zero.
            back.Click += delegate { ShowPage(page - 1); };
            next.Click += next_Click;
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { back, next, cancel });
            // Resets each time the form becomes visible, so a reused wizard starts empty. Hiding
            // it keeps the answers.
            VisibleChanged += delegate { if (Visible) reset(); };
            // Runs last, because it needs every control already in texts. Its ShowPage(page) shows
            // page 0 at this point.
            UpdateForLanguage();
        }

        private Panel AddPage(string title)
        {
            Panel p = new Panel();
            p.SetBounds(0, 0, 420, 255);
            Label l = new Label();
            l.SetBounds(10, 10, 400, 20);
            l.Font = new Font(Font, FontStyle.Bold);
            // The bold title fills row 0, which is why Place starts counting at row 1.
            texts[l] = title;
            p.Controls.Add(l);
            pages.Add(p);
            Controls.Add(p);
            return p;
        }

        /// <summary>Puts a labelled control on the next row of the page.</summary>
        private void Place(Panel p, string label, Control c)
        {
            // The panel's Tag holds the next free row. The first call gets row 1 at y = 45 and the
            // second gets y = 75, so the network page's six rows run from y = 45 to y = 195.
            int row = p.Tag == null ? 1 : (int)p.Tag;
            p.Tag = row + 1;
            int y = 15 + 30 * row;
            if (label != null)
            {
                Label l = new Label();
                l.SetBounds(10, y + 3, 150, 20);
                texts[l] = label;
                p.Controls.Add(l);
            }
            c.Location = new Point(165, y);
            // Labels such as the licence summary keep their auto size, and other controls get a
            // fixed width.
            if (!(c is Label))
                c.Width = 240;
            p.Controls.Add(c);
        }

        private TextBox AddField(Panel p, string label)
        {
            TextBox t = new TextBox();
            Place(p, label, t);
            return t;
        }

        private CheckBox AddCheck(Panel p, string label)
        {
            CheckBox c = new CheckBox();
            Place(p, label, c);
            return c;
        }

        public void UpdateForLanguage()
        {
            Text = MyResources.NewForm_caption;
            foreach (KeyValuePair<Control, string> t in texts)
                t.Key.Text = MyResources.ResourceManager.GetString(t.Value, MyResources.Culture);
            cancel.Text = MyResources.OpenForm_exitBtn;
            ShowLicense();
            // Next's caption depends on the page, so it is set again here.
            ShowPage(page);
        }

        /// <summary>A fresh wizard on every show.</summary>
        private void reset()
        {
            // Cleared so that a wizard left by Cancel still reports no answers.
            type = null;
            license = new CfgLicense();
            foreach (TextBox t in new[] { name, serial, localAddr, extAddr, extPort, timeServer, location, latitude, longitude, users })
                t.Text = "";
            serverType.SelectedIndex = -1;
            localLink.Checked = remoteLink.Checked = false;
            ShowLicense();
            ShowPage(0);
        }

        private void ShowLicense()
        {
            // license is still null while the constructor runs, before the first reset, so the
            // summary stays empty then.
            if (license != null)
                licenseText.Text = license + "\n" + MyResources.Wiz_numCli + ": " + license.clientNumber;
        }

        private void ShowPage(int n)
        {
            page = n;
            for (int i = 0; i < pages.Count; i++)
                pages[i].Visible = i == n;
            back.Enabled = n > 0;
            // On the last page, Next shows the open caption and leads to Finish.
            next.Text = n == pages.Count - 1 ? MyResources.OpenForm_openBtn : ">";
        }

        /// <summary>The licence is kept as the licence editor gives it back.</summary>
        private void editLicense_Click(object sender, EventArgs e)
        {
            // The editor is told whether Micro is chosen by comparing names. With no selection,
            // Text is "", so the answer is false.
            using (MyLicenseEditor editor = new MyLicenseEditor(license, serverType.Text == sysComponents.SysServerType.Micro.ToString()))
            {
                editor.setTitle(name.Text);
                editor.populateForm();
                // A cancelled editor leaves the previous licence in place.
                if (editor.ShowDialog(this) == DialogResult.OK)
                    license = editor.getLicense();
            }
            ShowLicense();
        }

        /// <summary>The refusal of the page shown, or null when it may be left.</summary>
        internal string Check()
        {
            int port;
            double d;
            // The users page (4) and any other index fall through to null, so they never stop the
            // wizard.
            switch (page)
            {
                case 0:
                    return Open.CheckName(name.Text, null);
                case 1:
                    if (serverType.SelectedIndex < 0)
                        return MyResources.ServerTypeEmpty;
                    return serial.Text.Trim() == "" ? MyResources.SerialEmpty : null;
                case 2:
                    if (remoteLink.Checked && extAddr.Text.Trim() == "")
                        return MyResources.Ext_ip_addr_empty;
                    // The port is checked when remote link is on or when something is typed, and
                    // must be 1–65535. "0" is refused. An empty port passes with the link off but
                    // is refused with it on, because TryParse fails.
                    if ((remoteLink.Checked || extPort.Text != "") && !(int.TryParse(extPort.Text, out port) && port > 0 && port < 65536))
                        return MyResources.ExtPort_invalid;
                    return null;
                case 3:
                    if (location.Text.Trim() == "")
                        return MyResources.LocationEmpty;
                    // Coordinates are optional, but a typed value must parse in the invariant
                    // culture, so "45,5" is refused. The message names the field that failed.
                    foreach (TextBox t in new[] { latitude, longitude })
                        if (t.Text != "" && !double.TryParse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            return MyResources.Wiz_geo + ": " + (t == latitude ? MyResources.Wiz_latitude : MyResources.Wiz_longitude);
                    return null;
            }
            return null;
        }

        private void next_Click(object sender, EventArgs e)
        {
            // A refusal keeps the user on the page. Otherwise Next moves on, and on the last page
            // it finishes.
            string refused = Check();
            if (refused != null)
            {
                MessageBox.Show(this, refused, MyResources.Wiz_warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (page < pages.Count - 1)
            {
                ShowPage(page + 1);
                return;
            }
            Finish();
        }

        /// <summary>Makes the project from the answers, as the last page's OK does.</summary>
        internal void Finish()
        {
            ProjectType t = new ProjectType();
            t.name = name.Text.Trim();
            t.server_type = serverType.SelectedIndex;
            t.serial = serial.Text.Trim();
            t.license = license;
            t.local_addr = localAddr.Text.Trim();
            t.local_link = localLink.Checked;
            t.ext_addr = extAddr.Text.Trim();
            // An empty or bad port leaves 0, which Check allows only while remote link is off.
            int.TryParse(extPort.Text, out t.ext_port);
            t.remote_link = remoteLink.Checked;
            t.time_server = timeServer.Text.Trim();
            t.location = location.Text.Trim();
            // Empty coordinates become 0.
            double.TryParse(latitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out t.latitude);
            double.TryParse(longitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out t.longitude);
            // One user per line, trimmed, with blank lines dropped.
            foreach (string u in users.Lines)
                if (u.Trim() != "")
                    t.users.Add(u.Trim());
            // The answers and currentDir must be set before WizardCompleted, because cfgXml.newCfg
            // creates currentDir and saves the new cfg.xml there.
            type = t;
            Form1.currentDir = Open.AddProject(t.name);
            owner.Text = Form1.applName + " - " + t.name;
            // When the wizard is shown with ShowDialog, setting DialogResult closes it once the
            // click handler returns.
            DialogResult = DialogResult.OK;
            owner.WizardCompleted();
            owner.projectLoaded();
        }
    }
}
