/*
 * STAND-IN for the update server, a host that can't be had here. Listens on 127.0.0.1 only.
 * GET /version.xml answers the version document that CheckForUpdate reads:
 *   <update><version>V</version><notes>NOTES</notes><file>ARCHIVE NAME</file></update>
 * and GET /ARCHIVE NAME sends the archive (with its length, in chunks).
 * Usage: mono UpdateServer.exe PORT VERSION ARCHIVE.zip [NOTES]
 */
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace UpdateServer {
    public class UpdateServer {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>What the version document offers; may be changed while it runs.</summary>
        public string Version, Notes, Archive;

        public UpdateServer(int port, string version, string archive, string notes) {
            Version = version;
            Archive = archive;
            Notes = notes;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Close(); }

        private void Serve() {
            while (listener.IsListening) {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                try {
                    string path = ctx.Request.Url.AbsolutePath;
                    Console.WriteLine("GET " + path);
                    byte[] body;
                    if (path == "/version.xml")
                        body = Encoding.UTF8.GetBytes("<update><version>" + SecurityElement.Escape(Version) + "</version><notes>" + SecurityElement.Escape(Notes ?? "")
                            + "</notes><file>" + SecurityElement.Escape(Path.GetFileName(Archive)) + "</file></update>");
                    else if (path == "/" + Path.GetFileName(Archive) && File.Exists(Archive))
                        body = File.ReadAllBytes(Archive);
                    else {
                        ctx.Response.StatusCode = 404;
                        body = new byte[0];
                    }
                    ctx.Response.ContentLength64 = body.Length;
                    for (int i = 0; i < body.Length; i += 16384)
                        ctx.Response.OutputStream.Write(body, i, Math.Min(16384, body.Length - i));
                } catch (Exception e) {
                    Console.WriteLine(e.Message);
                }
                try { ctx.Response.Close(); } catch (Exception) { }
            }
        }

        public static void Main(string[] args) {
            if (args.Length < 3) {
                Console.WriteLine("Usage: UpdateServer PORT VERSION ARCHIVE.zip [NOTES]");
                return;
            }
            new UpdateServer(int.Parse(args[0]), args[1], Path.GetFullPath(args[2]), args.Length > 3 ? args[3] : "");
            Console.WriteLine("update server on 127.0.0.1:" + args[0] + " offers " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
