/*
 * Types that Form1 names and whose jobs later issues write: the Open dialog and the new-project
 * wizard (project commands), the arrange dialog (editing), the download and upload windows (export
 * and web server), and the update check with its windows (updates). Each has here only the
 * members Form1 uses.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using PulsarCfg.Properties;

namespace PulsarCfg
{
    public class Open : Form
    {
        private Form1 owner;
        /// <summary>The chosen project's cfg.xml, or null when the dialog was cancelled.</summary>
        public string cfgPath;

        public Open(Form1 owner)
        {
            this.owner = owner;
        }

        public void init()
        {
            cfgPath = null;
        }

        public void UpdateForLanguage()
        {
            Text = MyResources.OpenForm_caption;
        }
    }

    public class ProjectWizard : Form
    {
        private Form1 owner;
        /// <summary>The chosen project type; null until the wizard completes.</summary>
        public object type;

        public ProjectWizard(Form1 owner)
        {
            this.owner = owner;
        }

        public void UpdateForLanguage()
        {
            Text = MyResources.NewForm_caption;
        }
    }

    public class arrForm : Form
    {
    }

    public class IntDownloadForm : Form
    {
        public void updateCulture(CultureInfo culture, CultureInfo uiCulture)
        {
        }
    }

    public class IntUploadForm : Form
    {
    }

    public class DownloadedVersionInfo
    {
        public Version latestVersion;
        public string releaseNotes;
    }

    public delegate void showDialogVersDel(DownloadedVersionInfo version_info);

    public class CheckForUpdate
    {
        private Version current;
        private Action<string, short> writeInfo;
        private Action<DownloadedVersionInfo> onVersion;

        public CheckForUpdate(Version current, Action<string, short> writeInfo, Action<DownloadedVersionInfo> onVersion)
        {
            this.current = current;
            this.writeInfo = writeInfo;
            this.onVersion = onVersion;
        }

        public void OnDownloadXml()
        {
        }

        public void FileDownload(string path)
        {
        }
    }

    public class VersionMessage : Form
    {
        public VersionMessage(string version, string releaseNotes, string regPath)
        {
        }
    }

    public class ProgressMessage
    {
        public void openWindow()
        {
        }

        public void reportProgress(string text)
        {
        }

        public void closeWindow()
        {
        }
    }
}
