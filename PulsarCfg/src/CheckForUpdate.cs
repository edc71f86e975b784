/*
 * The update check made at every start. OnDownloadXml fetches the version document from the address
 * in the "update_url" application setting (the program's .config) and hands what it offers to
 * onVersion; FileDownload fetches the archive it names and reports the percentage to writeInfo,
 * then 200 with "" or the error. Both work on a background thread and report on the thread that
 * made the check (the window's), in order. With no server reachable nothing is reported.
 * The document: <update><version>1.2.0.0</version><notes>...</notes><file>name.zip</file></update>
 * where file is taken relative to the document's address.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

namespace PulsarCfg
{
    public class DownloadedVersionInfo
    {
        public Version latestVersion;
        public string releaseNotes;
        /// <summary>Address of the archive holding the setup.</summary>
        public Uri archive;
    }

    public delegate void showDialogVersDel(DownloadedVersionInfo version_info);

    public class CheckForUpdate
    {
        private static string versionUrl = System.Configuration.ConfigurationManager.AppSettings["update_url"] ?? "http://updates.pulsarcfg.example/version.xml";

        private Version current;
        private Action<string, short> writeInfo;
        private Action<DownloadedVersionInfo> onVersion;
        private SynchronizationContext context;
        private DownloadedVersionInfo offered;

        public CheckForUpdate(Version current, Action<string, short> writeInfo, Action<DownloadedVersionInfo> onVersion)
        {
            this.current = current;
            this.writeInfo = writeInfo;
            this.onVersion = onVersion;
            context = SynchronizationContext.Current;
        }

        private void Report(Action action)
        {
            if (context != null)
                context.Post(delegate { action(); }, null);
            else
                action();
        }

        private WebClient NewClient()
        {
            WebClient client = new WebClient();
            client.Headers[HttpRequestHeader.UserAgent] = "PulsarCfg/" + current;
            return client;
        }

        public void OnDownloadXml()
        {
            new Thread(delegate()
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    using (WebClient client = NewClient())
                        doc.LoadXml(client.DownloadString(versionUrl));
                    XmlElement root = doc.DocumentElement;
                    DownloadedVersionInfo info = new DownloadedVersionInfo();
                    info.latestVersion = new Version(root["version"].InnerText.Trim());
                    info.releaseNotes = root["notes"] == null ? "" : root["notes"].InnerText;
                    info.archive = new Uri(new Uri(versionUrl), root["file"].InnerText.Trim());
                    offered = info;
                    Report(delegate { onVersion(info); });
                }
                catch (Exception)
                {
                    // no server or no valid document: the start goes on without a message
                }
            }) { IsBackground = true }.Start();
        }

        public void FileDownload(string path)
        {
            DownloadedVersionInfo info = offered;
            new Thread(delegate()
            {
                string error = "";
                try
                {
                    if (info == null)
                        throw new InvalidOperationException("No update archive is known.");
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(info.archive);
                    request.UserAgent = "PulsarCfg/" + current;
                    using (WebResponse response = request.GetResponse())
                    using (Stream input = response.GetResponseStream())
                    using (FileStream output = File.Create(path))
                    {
                        long total = response.ContentLength, done = 0;
                        short last = -1;
                        byte[] buffer = new byte[16384];
                        int n;
                        while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, n);
                            done += n;
                            short percent = (short)(total > 0 ? done * 100 / total : 0);
                            if (percent != last)
                            {
                                last = percent;
                                Report(delegate { writeInfo("", percent); });
                            }
                        }
                        if (total > 0 && done != total)
                            throw new IOException("The download ended at " + done + " of " + total + " bytes.");
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                Report(delegate { writeInfo(error, 200); });
            }) { IsBackground = true }.Start();
        }
    }
}
