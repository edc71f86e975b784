/*
 * Exports a small project to a runtime folder and checks the written objects, their comm-object
 * indexes, the KNX group table and the copied resources. It also checks that a group used with two
 * data types stops the export, that an upload reaches a plant server, and that the built-in web
 * server serves the export. SmallProject builds each project by appending raw XML to a new
 * configuration and then filling the tree. DismissDialogs closes the other windows on timer ticks
 * and records what they said.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PulsarCfg;
using Xunit;

public class ExportTests {
    /// <summary>
    /// The flags reach Form1's private handlers and fields as well as its public ones.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    /// <summary>
    /// The fragment is parsed in its own document and then deep-imported, because a node cannot be
    /// appended to a document that did not create it.
    /// </summary>
    static void Append(XmlNode parent, string xml) {
        var d = new XmlDocument();
        d.LoadXml(xml);
        parent.AppendChild(parent.OwnerDocument.ImportNode(d.DocumentElement, true));
    }

    /// <summary>A project with a schedule, two lamps on one group (the first scheduled) and a background image.</summary>
    static Form1 SmallProject(string extraWidget = null) {
        Form1.localDir = Ui.NewFolder();
        Program.SetPreferredCulture();
        var form = new Form1();
        form.Text = Form1.applName + " - Home";
        Form1.currentDir = Ui.NewFolder();
        Form1.fileCfgLoaded = Path.Combine(Form1.currentDir, "cfg.xml");
        cfgXml cfg = form.flashCfgFile;
        cfg.newCfg();
        // The schedule device has index 0, which the Hall lamp names through chrono_type and
        // chrono_index.
        Append(cfg.SysConfiguration, "<ChronoSwitch index='0' label='Night' value_type='0'/>");
        // This is the first page of the first function.
        XmlNode page = cfg.UIConfiguration.FirstChild.FirstChild;
        // Hall and Porch both use 1/1/1 for switching; only Hall has a feedback group and a
        // schedule.
        Append(page, "<Lamp index='0' label='Hall' posX='0' posY='0' scale='100' ETS_on_off_group='1/1/1' ETS_on_off_fb_group='1/1/2' has_time_schedule='True' chrono_type='0' chrono_index='0'/>");
        Append(page, "<Lamp index='1' label='Porch' posX='0' posY='0' scale='100' ETS_on_off_group='1/1/1'/>");
        if (extraWidget != null)
            Append(page, extraWidget);
        string image = Path.Combine(Ui.NewFolder(), "bg.png");
        File.WriteAllText(image, "image bytes");
        int res = -1;
        // validateNewFile copies the image into the project folder and makes it a resource, and
        // the export later copies that resource into its folder.
        Assert.True(cfg.validateNewFile(image, ref res));
        form.populateTree();
        return form;
    }

    /// <summary>Closes the other windows of this UI thread on the next ticks, keeping each one's caption and message.</summary>
    static List<string> DismissDialogs(Form main) {
        var seen = new List<string>();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) => {
            // Only forms of this thread other than main are closed, since InvokeRequired is false
            // for those alone.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main && !f.InvokeRequired).ToList()) {
                FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                // The message is read by reflection from a field named msgbox_text when the form's
                // type has one; otherwise only the caption is kept.
                seen.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                f.Close();
            }
        };
        timer.Start();
        // The list is returned at once and fills on later ticks, so callers read it after acting.
        return seen;
    }

    [Fact]
    public void RuntimeConfigurationHoldsTheObjectsTheirIndexesAndTheScheduleSwitchTable() {
        Ui.Run(() => {
            Form1 form = SmallProject();
            string folder = Ui.NewFolder();
            // A snapshot of the saved project, used to show that the export writes nothing back.
            string saved = File.ReadAllText(Form1.fileCfgLoaded);

            Assert.True(form.exportRuntime(folder));

            var x = new XmlDocument();
            x.Load(Path.Combine(folder, cfgXml.RuntimeFile));
            var hall = (XmlElement)x.SelectSingleNode("//Lamp[@label='Hall']");
            var porch = (XmlElement)x.SelectSingleNode("//Lamp[@label='Porch']");
            var night = (XmlElement)x.SelectSingleNode("//ChronoSwitch");
            // the device's object comes first, the lamps share the object of their common group
            Assert.Equal("0", night.GetAttribute("main_comm_obj"));
            Assert.Equal("0", hall.GetAttribute("chrono_main_comm_obj"));
            string onOff = hall.GetAttribute("on_off_comm_obj");
            Assert.Equal("1", onOff);
            Assert.Equal(onOff, porch.GetAttribute("on_off_comm_obj"));
            Assert.Equal("2", hall.GetAttribute("on_off_fb_comm_obj"));
            Assert.Equal(onOff, night.GetAttribute("switch_comm_objs"));
            // Three objects are expected: 0 for the schedule, 1 for group 1/1/1 shared by both
            // lamps, and 2 for feedback group 1/1/2.
            Assert.Equal(3, x.SelectNodes("//CommObjects/CommObject").Count);
            // Each KNX table row reads as "group=comm_objs", so both groups map to their single
            // object.
            var groups = x.SelectNodes("//KNXObjects/KNXObject").Cast<XmlElement>().Select(k => k.GetAttribute("group") + "=" + k.GetAttribute("comm_objs"));
            Assert.Equal(new[] { "1/1/1=1", "1/1/2=2" }, groups);
            Assert.Equal("image bytes", File.ReadAllText(Path.Combine(folder, "bg.png")));
            // the project itself is left as it was
            Assert.Equal(saved, File.ReadAllText(Form1.fileCfgLoaded));
            // The comm_obj attributes appear only in the exported copy, never in the project held
            // in memory.
            Assert.DoesNotContain("comm_obj", form.flashCfgFile.UIConfiguration.OuterXml);
            form.Close();
        });
    }

    [Fact]
    public void AGroupUsedWithAnotherDataTypeRefusesTheExportNamingTheWidget() {
        Ui.Run(() => {
            // The Dimmer uses 1/1/1 as a value group with acc_type 6, while the other two lamps
            // use the same group to switch.
            Form1 form = SmallProject("<Lamp index='2' label='Dimmer' posX='0' posY='0' scale='100' acc_type='6' ETS_value_group='1/1/1'/>");
            form.Show();
            string folder = Ui.NewFolder();
            var dialogs = DismissDialogs(form);

            Assert.False(form.exportRuntime(folder));

            Assert.False(File.Exists(Path.Combine(folder, cfgXml.RuntimeFile)));
            // One dialog names the conflicting group, and another names the widget and says the
            // export stopped.
            Assert.Contains(dialogs, d => d.Contains("1/1/1"));
            Assert.Contains(dialogs, d => d.Contains("Dimmer") && d.Contains("The export stopped because of errors"));
            form.Close();
        });
    }

    [Fact]
    public void AnAnalogValueSendsOnItsInternalGroupAsOneByte() {
        Ui.Run(() => {
            // The send group is written with a leading '*'. The KNX table must list it under
            // '1/2/3', typed as one unsigned byte.
            Form1 form = SmallProject("<Analog index='2' label='Level' posX='0' posY='0' scale='100' value_type='0' use_pop_up='True' ETS_value_send_group='*1/2/3'/>");
            string folder = Ui.NewFolder();

            Assert.True(form.exportRuntime(folder));

            var x = new XmlDocument();
            x.Load(Path.Combine(folder, cfgXml.RuntimeFile));
            var send = (XmlElement)x.SelectSingleNode("//KNXObjects/KNXObject[@group='1/2/3']");
            Assert.Equal(((int)commComponents.KNXTelegramType.ByteUnsigned).ToString(), send.GetAttribute("type"));
            form.Close();
        });
    }

    [Fact]
    public void APlantServerUploadGoesToTheAddressSetInTheSystemGrid() {
        Ui.Run(() => {
            Ui.PostsHere();
            Form1 form = SmallProject();
            form.Show();
            string folder = Ui.NewFolder();
            // The test server listens on port 18082 and stores the uploads in folder. The password
            // the prompt fills in below must match its last argument.
            var server = new UploadServers.UploadServer("plant", 18082, folder, "service", "secret");
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate {   // save first: Yes; the service password
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal).ToList()) {
                    if (d is PasswordPrompt)
                        Ui.Field<TextBox>(d, "password").Text = "secret";
                    // Setting DialogResult on a modal form closes it: the prompt gets OK, and any
                    // other dialog, such as the save question, gets Yes.
                    d.DialogResult = d is PasswordPrompt ? DialogResult.OK : DialogResult.Yes;
                }
            };
            try {
                object system = form.treeViewSystem.Nodes[0].Tag;
                // The address is set on the root system object as the grid would set it, so the
                // upload goes to this server.
                TypeDescriptor.GetProperties(system)["local_addr"].SetValue(system, "127.0.0.1:18082");
                timer.Start();
                typeof(Form1).GetMethod("exportPlantServer_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });

                // Waits up to 15 s for the upload to land as the folder's only file.
                Assert.True(Ui.PumpUntil(() => Directory.GetFiles(folder).Length == 1, 15000));
            } finally {
                timer.Stop();
                // Stopping both in finally frees the port and the timer even when the wait fails.
                server.Stop();
            }
            DismissDialogs(form);
            form.Close();
        });
    }

    // the server closes each connection after its answer
    static string Get(string url) {
        var request = (HttpWebRequest)WebRequest.Create(url);
        // Without keep-alive, each request opens its own connection, which suits a server that
        // closes the connection after each answer.
        request.KeepAlive = false;
        using (var response = request.GetResponse())
        using (var body = new StreamReader(response.GetResponseStream()))
            return body.ReadToEnd();
    }

    [Fact]
    public void TheWebServerServesTheExportedTouchScreenFilesAndStopsFromItsPanel() {
        Ui.Run(() => {
            Form1 form = SmallProject();
            form.Show();
            var bar = (StatusBar)typeof(Form1).GetField("m_statusBar", Any).GetValue(form);
            MethodInfo click = typeof(Form1).GetMethod("m_statusBar_PanelClick", Any);
            try {
                // the phone demo exports into the web server's folder and starts the server
                typeof(Form1).GetMethod("exportForAndroid_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                // The first panel's Tag is true while the server runs, and the second panel shows
                // its port.
                Assert.Equal(true, bar.Panels[0].Tag);
                Assert.Contains(":5050/", bar.Panels[1].Text);
                Assert.Contains("<KNXObjects>", Get("http://127.0.0.1:5050/"));
                Assert.Equal("image bytes", Get("http://127.0.0.1:5050/bg.png"));
                var downloads = (Form)typeof(Form1).GetField("m_download_form", Any).GetValue(form);
                var rows = downloads.Controls.OfType<ListView>().Single().Items;
                // Waits for exactly one row with image index 1; its second column holds the
                // client's address.
                Assert.True(Ui.PumpUntil(() => rows.Count == 1 && rows[0].ImageIndex == 1));
                Assert.Equal("127.0.0.1", rows[0].SubItems[1].Text);

                // A left click on the first panel stops the server, after which a request fails
                // with a WebException.
                click.Invoke(form, new object[] { bar, new StatusBarPanelClickEventArgs(bar.Panels[0], MouseButtons.Left, 1, 0, 0) });
                Assert.Equal(false, bar.Panels[0].Tag);
                Assert.Throws<WebException>(() => Get("http://127.0.0.1:5050/"));
            } finally {
                // Killing the server in finally frees port 5050 for other tests even after a
                // failed assert.
                var server = (PulsarWeb.WebServer)typeof(Form1).GetField("m_webserver", Any).GetValue(form);
                if (server != null)
                    server.KillServer();
            }
            DismissDialogs(form); // closing asks to save the project
            form.Close();
        });
    }
}
