/*
 * The export menu, the web server for the tablets and the uploads. Every export writes the runtime
 * configuration (cfgXml.exportRuntime) of the devices of the system tree and the widgets of the
 * interface tree, with the project's resource files beside it: unpacked for the touch screen (by
 * default into the web server's folder, which the tablets download from), zipped as the runtime
 * package for the server file, Android and the uploads to the plant server and the cloud.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using Ionic.Zip;
using PulsarCfg.Properties;
using PulsarWeb;
using sysComponents;
using UIComponents;

namespace PulsarCfg
{
    public partial class Form1
    {
        /// <summary>The web server's folder: the touch-screen export writes there by default.</summary>
        public static string webDir
        {
            // Recomputed on each read from localDir, so it follows any change to that folder; the
            // touch-screen export, the demo exports and the web server all use this same path.
            get { return Path.Combine(localDir, "web"); }
        }

        /// <summary>The plant server's upload account; the user types its password.</summary>
        const string ServiceUser = "service";
        /// <summary>
        /// Last folder picked for a touch-screen or Android export, offered as the start of the
        /// next folder dialog; null until one is picked, which chooseFolder turns into an empty
        /// start path.
        /// </summary>
        private string lastExportDir;

        /// <summary>
        /// Depth-first walk: each node's Tag that is a T is added before that node's children are
        /// visited, so found keeps tree order; a node without a matching Tag is skipped, but its
        /// children are still searched.
        /// </summary>
        private static void tagsOf<T>(TreeNodeCollection nodes, List<T> found) where T : class
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag is T)
                    found.Add((T)n.Tag);
                tagsOf(n.Nodes, found);
            }
        }

        /// <summary>
        /// Writes the runtime configuration and the resource files into folder. Objects whose groups
        /// can't be linked stop it (Exp_ErrorMessage); devices without their licence are warned of.
        /// </summary>
        public bool exportRuntime(string folder)
        {
            List<SysGenericObj> devices = new List<SysGenericObj>();
            List<UIflashObj> widgets = new List<UIflashObj>();
            tagsOf(treeViewSystem.Nodes, devices);
            tagsOf(treeView1.Nodes, widgets);
            // CreateDirectory also succeeds when the folder already exists, so repeated exports to
            // the same folder work.
            Directory.CreateDirectory(folder);
            List<string> failed = flashCfgFile.exportRuntime(devices, widgets, Path.Combine(folder, cfgXml.RuntimeFile));
            // On any failed object the method returns false before the licence check and before a
            // resource is copied; the caller gets no further message.
            if (failed.Count > 0)
            {
                MessageBox.Show(this, MyResources.Exp_ErrorMessage + "\n" + string.Join("\n", failed), MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // checkLicenseForObj yields an empty string for a device with nothing to report, and
            // those are dropped; warnings are only shown and never stop the export.
            List<string> warnings = devices.Select(checkLicenseForObj).Where(w => w != "").ToList();
            if (warnings.Count > 0)
                MessageBox.Show(this, MyResources.Exp_WarningMessage + "\n" + string.Join("\n", warnings), MyResources.MessageBox_warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            foreach (string res in flashCfgFile.resourceFiles())
            {
                // Resources are named relative to the project folder; a missing source file is
                // skipped silently.
                string src = Path.Combine(currentDir, res), dst = Path.Combine(folder, res);
                // Comparing full paths keeps a file from being copied onto itself, e.g. when the
                // chosen folder is the project folder, where File.Copy would throw.
                if (File.Exists(src) && Path.GetFullPath(src) != Path.GetFullPath(dst))
                    File.Copy(src, dst, true);
            }
            return true;
        }

        /// <summary>The runtime package: the runtime configuration and the resources in one zip.</summary>
        internal bool exportPackage(string file)
        {
            // A new Guid in "N" form (32 hex digits) makes a fresh temporary folder for each
            // package, so two exports never share files.
            string tmp = Path.Combine(Path.GetTempPath(), "pulsar_export_" + Guid.NewGuid().ToString("N"));
            try
            {
                if (!exportRuntime(tmp))
                    return false;
                using (ZipFile zip = new ZipFile())
                {
                    // An empty directory path in the archive puts the folder's contents at the
                    // zip's root, so the runtime file sits at the top level.
                    zip.AddDirectory(tmp, "");
                    zip.Save(file);
                }
                return true;
            }
            finally
            {
                // Runs on success, on a false result and on an exception; an exception still goes
                // on to the caller, normally tryExport.
                if (Directory.Exists(tmp))
                    Directory.Delete(tmp, true);
            }
        }

        /// <summary>Runs an export; a failure of the files is reported with problem.</summary>
        private bool tryExport(Func<bool> export, string problem)
        {
            try
            {
                // A false result passes through without a message here, since exportRuntime
                // reports its own errors; only exceptions are shown with problem.
                return export();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, problem + "\n" + ex.Message, MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>Changes not saved yet are saved first, if the user agrees.</summary>
        private bool savedForExport()
        {
            // An enabled save button is taken to mean unsaved changes; otherwise nothing is asked.
            if (!saveBtn.Enabled)
                return true;
            if (MessageBox.Show(this, MyResources.MessageBox_save_bef_exp_question, MyResources.Text_caution, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            // Saves by simulating a click on the save button; true is returned without checking
            // whether the save succeeded.
            toolBar1_ButtonClick(toolBar1, new ToolBarButtonClickEventArgs(saveBtn));
            return true;
        }

        private string projectName()
        {
            // Trimming first keeps a trailing separator from giving an empty name:
            // "C:\proj\Plant1\" gives "Plant1".
            return Path.GetFileName(currentDir.TrimEnd('\\', '/'));
        }

        private string chooseFolder(string start)
        {
            folderBrowserDialog1.SelectedPath = start ?? "";
            // null on cancel; every caller returns at once then.
            return folderBrowserDialog1.ShowDialog(this) == DialogResult.OK ? folderBrowserDialog1.SelectedPath : null;
        }

        /// <summary>Removes the resource files that no function or widget uses.</summary>
        void btn_optimize_prj_Click(object sender, EventArgs e)
        {
            List<object> owners = new List<object>();
            // With T as object every non-null Tag of the interface tree is collected; only widgets
            // and functions below add resources.
            tagsOf(treeView1.Nodes, owners);
            List<int> used = new List<int>();
            foreach (object o in owners)
            {
                ArrayList r = o is UIflashObj ? ((UIflashObj)o).getUsedResources() : o is Function_class ? ((Function_class)o).getUsedResources() : null;
                if (r != null)
                    used.AddRange(r.Cast<object>().Select(Convert.ToInt32));
            }
            // The used list is built before the question, and answering No discards it.
            if (MessageBox.Show(this, MyResources.MessageBox_remove_res_from_proj, MyResources.MessageBox_remove_res_caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                flashCfgFile.removeUnusedResources(used);
        }

        void exportServerFile_Click(object sender, EventArgs e)
        {
            if (!savedForExport())
                return;
            saveFileDialog1.FileName = projectName() + ".zip";
            saveFileDialog1.Filter = "zip (*.zip)|*.zip|" + MyResources.Tutti_i_file + " (*.*)|*.*";
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                tryExport(() => exportPackage(saveFileDialog1.FileName), MyResources.Text_problem_during_export_for_server);
        }

        /// <summary>Into the web server's folder (the default answer while the last export went there) or a chosen folder.</summary>
        void exportTouch_Click(object sender, EventArgs e)
        {
            // The default button follows the last choice: Yes is preselected when the previous
            // touch export went to the web server.
            DialogResult where = MessageBox.Show(this, MyResources.Export_to_webserver_question, exportTouchScreen.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                last_webserver_method ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
            if (where == DialogResult.Cancel)
                return;
            // The choice is remembered even if the folder dialog is then cancelled.
            last_webserver_method = where == DialogResult.Yes;
            string folder = last_webserver_method ? webDir : chooseFolder(lastExportDir);
            if (folder == null)
                return;
            // Only a chosen folder becomes the next start folder; the web server's folder never
            // does.
            if (!last_webserver_method)
                lastExportDir = folder;
            tryExport(() => exportRuntime(folder), MyResources.Text_problem_during_export);
        }

        void exportAndroid_Click(object sender, EventArgs e)
        {
            string folder = chooseFolder(lastExportDir);
            if (folder == null)
                return;
            lastExportDir = folder;
            // The Android instructions appear only after the package was written without error.
            if (tryExport(() => exportPackage(Path.Combine(folder, projectName() + ".zip")), MyResources.Text_problem_during_export))
                MessageBox.Show(this, MyResources.Andr_Mess, MyResources.Andr_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Demo on a phone: the app downloads the project from the web server.
        void exportForIOS_Click(object sender, EventArgs e)
        {
            exportForDemo(MyResources.Text_problem_during_export_ios);
        }

        void exportForAndroid_Click(object sender, EventArgs e)
        {
            exportForDemo(MyResources.Text_problem_during_export);
        }

        private void exportForDemo(string problem)
        {
            // The && stops a failed export from starting the server; a server already running
            // keeps serving the folder with the new files.
            if (tryExport(() => exportRuntime(webDir), problem) && m_webserver == null)
                switchWebServer();
        }

        /// <summary>The runtime package in the temporary folder, for an upload; null if not made.</summary>
        private string packageForUpload()
        {
            // Same name in the temporary folder for every upload of a project, so each package
            // overwrites the previous one; it isn't deleted here.
            string file = Path.Combine(Path.GetTempPath(), projectName() + ".zip");
            return tryExport(() => exportPackage(file), MyResources.Text_problem_during_export) ? file : null;
        }

        private string askPassword(string caption, string address)
        {
            // Cancel gives null, which callers treat as "stop quietly", while an empty password is
            // a separate case they warn about.
            using (PasswordPrompt prompt = new PasswordPrompt(caption, address))
                return prompt.ShowDialog(this) == DialogResult.OK ? prompt.Password : null;
        }

        private CfgUploader startUpload(string caption, string failure)
        {
            // The upload form is reused across uploads unless it was closed and disposed.
            if (m_upload_form == null || m_upload_form.IsDisposed)
                m_upload_form = new IntUploadForm();
            m_upload_form.Start(caption, failure);
            m_upload_form.Show(this);
            // Each upload gets a new uploader whose status events feed the shared form.
            CfgUploader uploader = new CfgUploader();
            uploader.UploadStatusChanged += m_upload_form.UploadStatusChanged;
            return uploader;
        }

        /// <summary>The plant server's address (host[:port]) is the project's local address.</summary>
        void exportPlantServer_Click(object sender, EventArgs e)
        {
            // The cast assumes the system configuration node is an element.
            string address = ((XmlElement)flashCfgFile.SysConfiguration).GetAttribute("local_addr").Trim();
            if (address == "")
            {
                MessageBox.Show(this, MyResources.MessageBox_ip_addr_null, MyResources.MessageBox_warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Order: address check, save, password, then package; each step can end the command
            // without an upload.
            if (!savedForExport())
                return;
            string password = askPassword(MyResources.Upload, address);
            if (password == null)
                return;
            if (password == "")
            {
                MessageBox.Show(this, MyResources.MessageBox_service_pass_or_ip_empty, MyResources.MessageBox_warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string file = packageForUpload();
            if (file != null)
                startUpload(MyResources.Upload, MyResources.Text_problem_during_export_for_server).UploadFile("http://" + address + "/upload", file, ServiceUser, password);
        }

        /// <summary>The server is known to the cloud by its serial; the users with a cloud password may reach it.</summary>
        void exportCloud_Click(object sender, EventArgs e)
        {
            string serial = ((XmlElement)flashCfgFile.SysConfiguration).GetAttribute("serial").Trim();
            // Names compare case-insensitively, so "Op" and "op" count as a duplicate name.
            Dictionary<string, string> users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string problem = null;
            // Users without a cloud password are skipped; the loop doesn't stop at a problem, so
            // the last one found is reported.
            foreach (UserObj u in commonDefs.privileges.users.Where(u => !string.IsNullOrEmpty(u.cloud_password)))
            {
                if (users.ContainsKey(u.name))
                    problem = MyResources.MessageBox_cloud_username_duplicate;
                else if (users.ContainsValue(u.cloud_password_hashed))
                    problem = MyResources.MessageBox_cloud_password_duplicate;
                else
                    users.Add(u.name, u.cloud_password_hashed);
            }
            // An empty serial or no cloud user overrides any duplicate problem found above.
            if (serial == "" || users.Count == 0)
                problem = MyResources.MessageBox_cloud_not_configured_empty;
            // With a problem already known, neither the save nor the password is asked; control
            // goes straight to the warning.
            if (problem == null && !savedForExport())
                return;
            string password = problem == null ? askPassword(MyResources.upload_cloud, serial) : null;
            if (problem == null && password == null)
                return;
            // password is empty only when it was asked, i.e. when no problem was found before.
            if (password == "")
                problem = MyResources.MessageBox_cloud_password_empty;
            if (problem != null)
            {
                MessageBox.Show(this, problem, MyResources.MessageBox_warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string file = packageForUpload();
            if (file != null)
                startUpload(MyResources.upload_cloud, MyResources.Text_problem_during_export_cloud).UploadFileCloud(file, serial, password, users, "1");
        }

        /// <summary>Starts the web server on its folder, or stops it; status panels 0 and 1 show its state and address.</summary>
        private void switchWebServer()
        {
            if (m_webserver != null)
            {
                // Stopping clears the field, so the next call starts a new server.
                m_webserver.KillServer();
                m_webserver = null;
            }
            else
            {
                Directory.CreateDirectory(webDir);
                // The folder is passed with a trailing separator, along with the runtime file's
                // name.
                WebServer server = new WebServer(webDir + Path.DirectorySeparatorChar, cfgXml.RuntimeFile);
                // A server that doesn't report itself running is discarded, and m_webserver stays
                // null.
                if (server.ServerStatusOn())
                {
                    m_webserver = server;
                    // The address shown uses port 5050 on the host's first IPv4 address.
                    webserver_url = "http://" + localAddress() + ":5050/";
                    // The download form is reused unless disposed; each new server's events are
                    // wired to it.
                    if (m_download_form == null || m_download_form.IsDisposed)
                        m_download_form = new IntDownloadForm(this);
                    server.onClientConnected += m_download_form.ClientConnected;
                    server.onDownloadPercentageChanged += m_download_form.DownloadPercentageChanged;
                    server.onDownloadError += m_download_form.DownloadError;
                }
                else
                    MessageBox.Show(this, MyResources.BottomPanel_server_not_running, MyResources.MessageBox_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs on both paths, so the panel's Tag and icon always match whether a server is
            // kept.
            m_statusBar.Panels[0].Tag = m_webserver != null;
            m_statusBar.Panels[0].Icon = m_webserver != null ? MyResources.server_on : MyResources.server_off;
            updateTextForInterface();
        }

        private static string localAddress()
        {
            try
            {
                // Returns the first IPv4 address of the host that isn't loopback.
                foreach (IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
                    if (a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))
                        return a.ToString();
            }
            catch (SocketException)
            {
            }
            // Fallback when the host has no such address or the DNS lookup throws.
            return "127.0.0.1";
        }

        // the server's listener thread would keep the program alive
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (m_webserver != null)
                m_webserver.KillServer();
            // Cleared in either case before the base handler raises FormClosed.
            m_webserver = null;
            base.OnFormClosed(e);
        }
    }
}
