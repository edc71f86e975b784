/*
 * Checks the configurator's update offer, its download progress and its language switch against a
 * local HTTP server and live windows. Serve binds that server to a free loopback port and points
 * CheckForUpdate's static versionUrl at it, so every check made afterwards, from any window, goes
 * there. Field reads and writes private members by reflection. Closing runs a timer that closes
 * and counts windows of one type, so prompts raised by the code under test don't stay open. Form
 * tests run their steps inside Ui.Run and wait with Ui.PumpUntil, while the download test polls
 * its own callbacks with SpinWait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PulsarCfg;
using Xunit;

// alone: the update address is shared by every window, and the timers close any window of their type
[CollectionDefinition("UpdatesAndLanguage", DisableParallelization = true)]
public class UpdatesAndLanguageCollection { }

[Collection("UpdatesAndLanguage")]
public class UpdatesAndLanguageTests {
    /// <summary>
    /// The configurator's own assembly version; each offered version is built relative to it.
    /// </summary>
    static readonly Version Current = typeof(Form1).Assembly.GetName().Version;
    /// <summary>
    /// Includes NonPublic and Static so Field and the handler lookup below can reach private fields
    /// and methods.
    /// </summary>
    static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

    /// <summary>
    /// Passing a Type addresses a static field (target null); any other object addresses its own
    /// instance field. A null value means read only, so this cannot set a field to null. The field
    /// is read back after any write, so the call returns the value just set.
    /// </summary>
    static object Field(object o, string name, object value = null) {
        FieldInfo f = (o as Type ?? o.GetType()).GetField(name, Any);
        if (value != null) f.SetValue(o is Type ? null : o, value);
        return f.GetValue(o is Type ? null : o);
    }

    /// <summary>The update stand-in on a free port, with CheckForUpdate's setting pointing at it.</summary>
    static UpdateServer.UpdateServer Serve(Version offered, byte[] archive) {
        // Port 0 makes the OS pick a free port, which is read back and released so the update
        // server can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // A GUID in the name keeps archives from separate runs apart.
        string zip = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N") + ".zip");
        File.WriteAllBytes(zip, archive);
        // versionUrl is static, so this redirects every later check, not just ones made by the
        // calling test.
        Field(typeof(CheckForUpdate), "versionUrl", "http://127.0.0.1:" + port + "/version.xml");
        return new UpdateServer.UpdateServer(port, offered.ToString(), zip, "notes");
    }

    static Form1 NewForm() {
        Ui.PostsHere();
        Form1.localDir = Ui.NewFolder();
        return new Form1();
    }

    /// <summary>A timer that closes every window of the named type that opens, counting them.</summary>
    static Func<int> Closing(string typeName) {
        // The counter is captured by the tick handler and read through the returned function.
        int seen = 0;
        // A Forms timer ticks on the thread that created it, and only while that thread pumps
        // messages.
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += delegate {
            // ToArray copies the matches first because Close removes forms from OpenForms during
            // the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == typeName).ToArray()) {
                seen++;
                f.Close();
            }
        };
        timer.Start();
        return () => seen;
    }

    [Fact]
    public void ANewerVersionIsOfferedAtStartAndAnEqualOneIsNot() {
        var server = Serve(new Version(Current.Major, Current.Minor, Current.Build + 1, 0), new byte[10]);
        Ui.Run(() => {
            var offers = Closing("VersionMessage");
            Form1 form = NewForm();
            // Cleared so that showing the form is allowed to run the startup check.
            Field(form, "block_check_ver", false);
            form.Show();
            Assert.True(Ui.PumpUntil(() => offers() == 1));

            // From here the server offers exactly the running version.
            server.Version = Current.ToString();
            bool answered = false;
            // A direct check with no progress callback; its result goes through the same
            // CheckApplicationVersion the form uses.
            new CheckForUpdate(Current, null, info => { form.CheckApplicationVersion(info); answered = true; }).OnDownloadXml();
            Assert.True(Ui.PumpUntil(() => answered));
            // The condition is never true, so this pumps for 300 ms and gives a late offer window
            // time to appear before the count is checked.
            Ui.PumpUntil(() => false, 300);
            Assert.Equal(1, offers());
            form.Close();
        });
        server.Stop();
    }

    [Fact]
    public void ADownloadReportsItsProgressToTheEndAndAMissingServerOnlyItsError() {
        // 300000 bytes from a fixed seed give the same archive every run, so the downloaded file
        // can be compared byte for byte.
        byte[] archive = new byte[300000];
        new Random(1).NextBytes(archive);
        var server = Serve(new Version(9, 0), archive);
        // Reports arrive from another thread, so every access to this list takes its lock.
        var reports = new List<Tuple<string, short>>();
        DownloadedVersionInfo offered = null;
        // made where no context is, it reports on the download thread itself
        var check = Task.Run(() => new CheckForUpdate(Current, (msg, p) => { lock (reports) reports.Add(Tuple.Create(msg, p)); }, info => offered = info)).Result;
        check.OnDownloadXml();
        Assert.True(SpinWait.SpinUntil(() => offered != null, 5000));
        Assert.Equal(new Version(9, 0), offered.latestVersion);

        string path = Path.GetTempFileName();
        check.FileDownload(path);
        // Waits for a progress of 200, which this test treats as the final report.
        Assert.True(SpinWait.SpinUntil(() => { lock (reports) return reports.Any(r => r.Item2 == 200); }, 5000));
        short[] progress = reports.Select(r => r.Item2).ToArray();
        // Progress must never go down between reports.
        Assert.Equal(progress.OrderBy(p => p), progress);
        // A completed download ends with 100 and then 200, and the final report carries an empty
        // message.
        Assert.Equal(new short[] { 100, 200 }, progress.Skip(progress.Length - 2));
        Assert.Equal("", reports.Last().Item1);
        Assert.Equal(archive, File.ReadAllBytes(path));

        // With the server gone, a repeated download must give exactly one report: 200 with a
        // non-empty message.
        server.Stop();
        reports.Clear();
        check.FileDownload(path);
        Assert.True(SpinWait.SpinUntil(() => { lock (reports) return reports.Count > 0; }, 5000));
        Assert.Equal(200, reports.Single().Item2);
        Assert.NotEqual("", reports.Single().Item1);

        bool reported = false;
        // A version check against the stopped server must never reach its info callback; the
        // one-second sleep gives it time to try.
        Task.Run(() => new CheckForUpdate(Current, null, info => reported = true)).Result.OnDownloadXml();
        Thread.Sleep(1000);
        Assert.False(reported);
    }

    [Fact]
    public void ChoosingItalianInTheLanguagePanelRelabelsTheWindowAndTheTrees() {
        Ui.Run(() => {
            Form1 form = NewForm();
            // The title is set by hand to the form it has at the Home level.
            form.Text = Form1.applName + " - Home";
            // A new config in a fresh folder gives the system tree a root node to relabel.
            Form1.currentDir = Ui.NewFolder();
            Form1.fileCfgLoaded = Path.Combine(Form1.currentDir, "cfg.xml");
            form.flashCfgFile.newCfg();
            form.populateTree();
            form.Show();
            var bar = (StatusBar)Field(form, "m_statusBar");
            var newBtn = ((ToolBar)Field(form, "toolBar1")).Buttons["newBtn"];
            TreeNode root = form.treeViewSystem.Nodes[0];
            string rootText = root.Text;
            // Overwritten so the later check shows the relabel rebuilt the root text from the
            // config.
            root.Text = "stale";
            // Before the switch the toolbar shows the English label.
            Assert.Equal("New", newBtn.Text);

            // Calls the private status-bar handler as if panel 3 had been left-clicked once, which
            // opens languageMenu.
            typeof(Form1).GetMethod("m_statusBar_PanelClick", Any).Invoke(form, new object[] { bar, new StatusBarPanelClickEventArgs(bar.Panels[3], MouseButtons.Left, 1, 5, 5) });
            var menu = (ContextMenuStrip)Field(form, "languageMenu");
            Assert.Equal(new[] { "English", "Italiano" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // Choosing a language raises one message box; the timer closes it and the wait counts
            // it.
            var questions = Closing("MessageBoxForm");
            menu.Items[1].PerformClick();
            Assert.True(Ui.PumpUntil(() => questions() == 1, 10000));
            Assert.Equal("Nuovo", newBtn.Text);
            Assert.Equal(rootText, root.Text);
            Assert.Equal("Italiano", bar.Panels[3].Text);
            form.Close();
        });
    }
}
