/*
 * STAND-IN for the mail server (a host that can't be had here): a minimal SMTP sink on 127.0.0.1.
 * It answers the commands a plain client sends (HELO/EHLO, MAIL, RCPT, DATA, RSET, NOOP, QUIT) and
 * stores each message it receives as a .eml file in its folder. It relays nothing.
 * Usage: mono SmtpSink.exe [port (25)] [folder (./mail)]
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpSink {
    public class Sink {
        private readonly TcpListener listener;
        private readonly string folder;
        private int count;

        public Sink(int port, string folder) {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Stop() { listener.Stop(); }

        private void Accept() {
            try {
                while (true) {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            } catch (SocketException) { } catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client) {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true }) {
                writer.WriteLine("220 localhost SMTP sink");
                var message = new StringBuilder();
                string line;
                while ((line = reader.ReadLine()) != null) {
                    string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    // DATA is accepted even before any MAIL or RCPT has come, whereas SMTP
                    // requires both first and a standard server answers 503 for that bad sequence.
                    if (verb == "DATA") {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                        string file = Path.Combine(folder, "message" + Interlocked.Increment(ref count) + "_" + DateTime.Now.Ticks + ".eml");
                        File.WriteAllText(file, message.ToString());
                        Console.WriteLine("stored " + file);
                        message.Clear();
                        writer.WriteLine("250 OK stored");
                    } else if (verb == "QUIT") {
                        writer.WriteLine("221 Bye");
                        return;
                    } else if (verb == "MAIL" || verb == "RCPT") {
                        message.AppendLine("X-Envelope: " + line);
                        writer.WriteLine("250 OK");
                    } else if (verb == "HELO" || verb == "EHLO" || verb == "RSET" || verb == "NOOP") {
                        if (verb == "RSET") message.Clear();
                        writer.WriteLine("250 OK");
                    } else {
                        writer.WriteLine("502 Command not implemented");
                    }
                }
            }
        }

        public static void Main(string[] args) {
            int port = args.Length > 0 ? int.Parse(args[0]) : 25;
            string folder = args.Length > 1 ? args[1] : "mail";
            new Sink(port, folder);
            Console.WriteLine("SMTP sink on 127.0.0.1:" + port + ", storing into " + Path.GetFullPath(folder));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
