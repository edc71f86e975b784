/*
 * Hosts the Flash ActiveX control in a fixed-size window and answers the movie's ExternalInterface
 * calls. The constructor picks the working folder, builds the controls, writes the embedded .swf
 * resources to disk and then loads the main one, in that order, because LoadMovie reads the
 * written file. Calls from the movie go through proxy_ExternalInterfaceCall, which reads the flags
 * and folder set at startup. Closing the form deletes the main movie file again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;

namespace Tester {
    public class Tester : Form {
        private bool first_time;
        private Flash.External.ExternalInterfaceProxy proxy;
        private bool appReady = false;
        private bool swfReady = false;
        private string currentDir = "";
        private bool player = true;
        private bool use_connection = false;
        public static string fileCfgLoaded;

        private string localDir = "";
        private string app_path;

        private System.ComponentModel.IContainer components;
        private AxShockwaveFlashObjects.AxShockwaveFlash Flash;

        /// <summary>
        /// Chooses the folder reported to the movie: the first argument if there is one, the Data
        /// subfolder of the executable's folder for an empty array, and the executable's folder for
        /// null. Program passes Main's array, which is empty rather than null when there are no
        /// arguments, so a plain start selects Data.
        /// </summary>
        public Tester(string[] cD) {
            app_path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;

            cntDebugShell = new PlayerNM.ConnectionDebug();
            if(cD!=null) {
                if (cD.Length > 0) {
                    localDir = cD[0];
                    this.Text = cD[0];
                }
                else {
                    localDir = app_path + Path.DirectorySeparatorChar + "Data";
                    this.Text = localDir;
                }
            }
            else {
                localDir = app_path;
                this.Text = app_path;
            }
            
            InitializeComponent();
            // InitializeComponent has to run first because it creates the Flash control. The
            // resources have to be written before loadFlash, because it loads the extracted file
            // from disk.
            mRecreateAllExecutableResources();
            loadFlash();
        }

        private void loadFlash() {
            int chromeHeight;
            int chromeWidth;

            // Calculate height of title bar, borders etc  
            chromeHeight = Size.Height - this.ClientRectangle.Height;
            // Calculate width of borders  
            chromeWidth = Size.Width - this.ClientRectangle.Width;

            // The chrome is measured at the designer size and then added, so the client area is
            // exactly 1024×768. With 16 by 39 pixels of chrome, the window becomes 1040×807.
            Size = new System.Drawing.Size(1024 + chromeWidth, 768 + chromeHeight);

            Flash.Visible = true;
            Location = new Point(0, 0);
            Flash.Location = Location;
            Flash.Size = new Size(Size.Width - chromeWidth, Size.Height - chromeHeight);
            // Layer 0 is the root movie. The path names the file without an extension that
            // mRecreateAllExecutableResources writes.
            Flash.LoadMovie(0, Application.StartupPath + "\\baseTester");
            proxy = new Flash.External.ExternalInterfaceProxy(Flash);
            proxy.ExternalInterfaceCall += proxy_ExternalInterfaceCall;
            // The handler is attached before appReady is set, so isReady answers from this flag.
            appReady = true;
        }

        /// <summary>
        /// Walks every manifest resource by the end of its name. The two named movies are tested
        /// before the general .swf case, and each of their branches ends with continue, because
        /// their names also end in .swf and would otherwise be written as baseTester. Any other
        /// .swf resource goes to baseTester, so when there are several, the last one listed wins.
        /// </summary>
        private void mRecreateAllExecutableResources() {    // Crea le risorse eseguibili
            Assembly Asm = Assembly.GetExecutingAssembly();
            string[] resources = Asm.GetManifestResourceNames();
            foreach (string resource in resources) {
                if (resource.EndsWith("Calendario.swf")) {
                    string dirDataPlus = Application.StartupPath + Path.DirectorySeparatorChar + "calendar";
                    // The folder gets the hidden attribute only when it is created here; a folder
                    // that already exists keeps its attributes.
                    if (!Directory.Exists(dirDataPlus)) {
                        DirectoryInfo d = Directory.CreateDirectory(dirDataPlus);
                        d.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }
                    dirDataPlus += Path.DirectorySeparatorChar + "Calendario.swf";
                    FileInfo f = new FileInfo(dirDataPlus);
                    FileStream fs = f.OpenWrite();
                    fs.SetLength(0);
                    Stream estraiFile = Asm.GetManifestResourceStream(resource);
                    byte[] b = new byte[4096];
                    // Copies the resource in 4096-byte chunks until Read returns 0 at the end of
                    // the stream.
                    while (true) {
                        int count = estraiFile.Read(b, 0, 4096);
                        if (count <= 0) break;
                        fs.Write(b, 0, count);
                    }
                    fs.Close();
                    estraiFile.Close();
                    File.SetAttributes(dirDataPlus, FileAttributes.Hidden);
                    continue;
                }
                if (resource.EndsWith("ChartT.swf")) {
                    string dirDataPlus = Application.StartupPath + Path.DirectorySeparatorChar + "chart";
                    if (!Directory.Exists(dirDataPlus)) {
                        DirectoryInfo d = Directory.CreateDirectory(dirDataPlus);
                        d.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }
                    dirDataPlus += Path.DirectorySeparatorChar + "ChartT.swf";
                    FileInfo f = new FileInfo(dirDataPlus);
                    FileStream fs = f.OpenWrite();
                    fs.SetLength(0);
                    Stream estraiFile = Asm.GetManifestResourceStream(resource);
                    byte[] b = new byte[4096];
                    while (true) {
                        int count = estraiFile.Read(b, 0, 4096);
                        if (count <= 0) break;
                        fs.Write(b, 0, count);
                    }
                    fs.Close();
                    estraiFile.Close();
                    File.SetAttributes(dirDataPlus, FileAttributes.Hidden);
                    continue;
                }
                if (resource.EndsWith(".swf")) {
                    string dirDataPlus = Application.StartupPath + Path.DirectorySeparatorChar + "baseTester";
                    FileInfo f = new FileInfo(dirDataPlus);
                    FileStream fs = f.OpenWrite();
                    fs.SetLength(0);
                    Stream estraiFile = Asm.GetManifestResourceStream(resource);
                    byte[] b = new byte[4096];
                    while (true) {
                        int count = estraiFile.Read(b, 0, 4096);
                        if (count <= 0) break;
                        fs.Write(b, 0, count);
                    }
                    fs.Close();
                    estraiFile.Close();
                    File.SetAttributes(dirDataPlus, FileAttributes.Hidden);
                    continue;
                }
            }
        }

        /// <summary>
        /// Maps the function name sent by the movie to a handler. The returned object goes back to
        /// the movie as the call's result, and names with no handler, including the trace calls,
        /// yield null.
        /// </summary>
        private object proxy_ExternalInterfaceCall(object sender, Flash.External.ExternalInterfaceCallEventArgs e) {
            switch (e.FunctionCall.FunctionName) {
                case "isReady":
                    return isReady();
                case "setSWFIsReady":
                    setSWFIsReady();
                    return null;
                case "isPlayer":
                    return isPlayer();
                case "getLanguage":
                    return CurrentLanguage();
                case "useConnection":
                    return useConnection();
                case "getCurrentDir":
                    return getCurrentDir();
                case "trace":
                        return null;
                case "tracecnt":
                    return null;
                case "close_app":
                    // The window is only sent behind other windows, and the application keeps
                    // running.
                    this.SendToBack();
                    return null;
                case "FROM_UI_getGUID":
                    return null;
            }
            return null;
        }

        private bool isPlayer() {
            return player;
        }
        private bool useConnection() {
            return use_connection;
        }
        private bool isReady() {
            return appReady;
        }
        /// <summary>
        /// Returns the language part of the culture name; for example, de-AT gives de.
        /// </summary>
        private string CurrentLanguage() {
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            return ci.Name.Split('-')[0];
        }
        private void setSWFIsReady() {
            swfReady = true;
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            // Pushes the same language part into the movie as soon as the movie reports that it is
            // ready.
            proxy.Call("TO_UI_setLanguage", new object[] { ci.Name.Split('-')[0] });            
        }

        private string getCurrentDir() { 
         return localDir; 
        }

        private PlayerNM.ConnectionDebug cntDebugShell;
        
        /// <summary>
        /// Only the main movie is removed; the calendar and chart copies stay in their hidden
        /// folders.
        /// </summary>
        private void Tester_FormClosing(object sender, FormClosingEventArgs e) {
            string tmp = Application.StartupPath + Path.DirectorySeparatorChar + "baseTester";
            if (File.Exists(tmp)) {
                File.Delete(tmp);
            }
        }

        private void Tester_Load(object sender, EventArgs e) {
            // The constructor set the title before InitializeComponent replaced it with the
            // designer text, so the title is set again here.
            this.Text = localDir;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tester));
            this.Flash = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.Flash)).BeginInit();
            this.SuspendLayout();
            // 
            // Flash
            // 
            this.Flash.Enabled = true;
            this.Flash.Location = new System.Drawing.Point(12, 12);
            this.Flash.Name = "Flash";
            this.Flash.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Flash.OcxState")));
            this.Flash.Size = new System.Drawing.Size(352, 321);
            this.Flash.TabIndex = 0;
            // 
            // Tester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(721, 500);
            this.Controls.Add(this.Flash);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tester";
            this.Text = "Player Tester";
            this.Load += new System.EventHandler(this.Tester_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tester_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.Flash)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
