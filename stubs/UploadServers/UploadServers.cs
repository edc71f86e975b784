/*
 * STAND-INS for the two hosts that the configurator uploads a project to, which can't be had here:
 * - plant: the plant server on the LAN. Takes the file that WebClient.UploadFile posts (multipart
 *   field "file") to any path; when started with a user and password it answers 401 unless the
 *   query's hash/hash2 are their MD5 digests. Stores the file in its folder.
 * - cloud: the cloud service. checkServerExists.php answers "@1" for a known serial (every serial
 *   when none is listed) and "@0" otherwise; proj_upload.php stores the file under <folder>/<serial>/
 *   and answers "@1", or "@2" when the password digest differs from the one the serial first used.
 * Both listen on 127.0.0.1 only.
 * Usage: mono UploadServers.exe plant PORT FOLDER [user password]
 *        mono UploadServers.exe cloud PORT FOLDER [serial ...]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace UploadServers {
    public class UploadServer {
        private readonly HttpListener listener = new HttpListener();
        private readonly string mode, folder;
        private readonly string[] extra;

        public UploadServer(string mode, int port, string folder, params string[] extra) {
            this.mode = mode;
            this.folder = folder;
            this.extra = extra;
            Directory.CreateDirectory(folder);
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
                    var body = new MemoryStream();
                    ctx.Request.InputStream.CopyTo(body);
                    var form = ParseMultipart(ctx.Request.ContentType, body.ToArray());
                    string answer = mode == "plant" ? Plant(ctx, form) : Cloud(ctx.Request.Url.AbsolutePath, form);
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                } catch (Exception e) {
                    Console.WriteLine(e.Message);
                    ctx.Response.StatusCode = 500;
                }
                ctx.Response.Close();
            }
        }

        private string Plant(HttpListenerContext ctx, Dictionary<string, Part> form) {
            if (extra.Length >= 2 && (ctx.Request.QueryString["hash"] != Md5(extra[0]) || ctx.Request.QueryString["hash2"] != Md5(extra[1]))) {
                ctx.Response.StatusCode = 401;
                return "Unauthorized";
            }
            return Store(folder, form) ? "OK" : "NO FILE";
        }

        private string Cloud(string path, Dictionary<string, Part> form) {
            string serial = form.ContainsKey("server_serial") ? form["server_serial"].Text : "";
            if (path.EndsWith("/checkServerExists.php"))
                return extra.Length == 0 || extra.Contains(serial) ? "@1" : "@0";
            if (!path.EndsWith("/proj_upload.php") || serial == "" || Path.GetFileName(serial) != serial)
                return "@0";
            string dir = Path.Combine(folder, serial), pwFile = Path.Combine(dir, "password");
            Directory.CreateDirectory(dir);
            string password = form.ContainsKey("password") ? form["password"].Text : "";
            if (File.Exists(pwFile) && File.ReadAllText(pwFile) != password)
                return "@2";
            File.WriteAllText(pwFile, password);
            if (form.ContainsKey("users_name"))
                File.WriteAllText(Path.Combine(dir, "users"), form["users_name"].Text);
            return Store(dir, form) ? "@1" : "@0";
        }

        private static bool Store(string dir, Dictionary<string, Part> form) {
            Part file = form.Values.FirstOrDefault(p => p.FileName != null);
            if (file == null)
                return false;
            string target = Path.Combine(dir, Path.GetFileName(file.FileName));
            File.WriteAllBytes(target, file.Data);
            Console.WriteLine("stored " + target);
            return true;
        }

        public static string Md5(string s) {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        }

        private class Part {
            public string FileName;
            public byte[] Data;
            public string Text { get { return Encoding.UTF8.GetString(Data); } }
        }

        // Splits a multipart/form-data body into its named parts.
        private static Dictionary<string, Part> ParseMultipart(string contentType, byte[] body) {
            var parts = new Dictionary<string, Part>();
            int b = contentType == null ? -1 : contentType.IndexOf("boundary=");
            if (b < 0)
                return parts;
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + contentType.Substring(b + 9).Trim('"'));
            int pos = IndexOf(body, delimiter, 0);
            while (pos >= 0) {
                int start = pos + delimiter.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
                    break;
                int headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                int next = IndexOf(body, delimiter, start);
                if (headersEnd < 0 || next < 0)
                    break;
                string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
                int dataStart = headersEnd + 4, dataEnd = next;
                if (dataEnd >= 2 && body[dataEnd - 2] == '\r' && body[dataEnd - 1] == '\n')
                    dataEnd -= 2;
                string name = Attribute(headers, "name");
                if (name != null)
                    parts[name] = new Part { FileName = Attribute(headers, "filename"), Data = body.Skip(dataStart).Take(Math.Max(0, dataEnd - dataStart)).ToArray() };
                pos = next;
            }
            return parts;
        }

        private static string Attribute(string headers, string key) {
            int i = headers.IndexOf(" " + key + "=\"");
            if (i < 0)
                return null;
            i += key.Length + 3;
            return headers.Substring(i, headers.IndexOf('"', i) - i);
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from) {
            for (int i = from; i <= data.Length - pattern.Length; i++) {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        public static void Main(string[] args) {
            if (args.Length < 3 || (args[0] != "plant" && args[0] != "cloud")) {
                Console.WriteLine("usage: UploadServers.exe plant|cloud PORT FOLDER [user password | serial ...]");
                return;
            }
            new UploadServer(args[0], int.Parse(args[1]), args[2], args.Skip(3).ToArray());
            Console.WriteLine(args[0] + " stand-in on http://127.0.0.1:" + args[1] + "/, storing into " + Path.GetFullPath(args[2]));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
