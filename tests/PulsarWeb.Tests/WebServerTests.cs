using System.IO;
using System.Net.Http;
using System.Text;
using PulsarWeb;
using Xunit;

public class WebServerTests {
    [Fact]
    public void ServesFilesUnderItsRootAndRoutesCommands() {
        string root = Path.Combine(Path.GetTempPath(), "webroot_" + Path.GetRandomFileName());
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "index.html"), "<html>panel</html>");
        string[] received = null;
        // The root is passed with a trailing '/'.
        var server = new WebServer(root + "/", "index.html");
        server.cmd_routine = args => received = args;
        try {
            Assert.True(server.ServerStatusOn());
            using (var http = new HttpClient()) {
                Assert.Equal("<html>panel</html>", http.GetStringAsync("http://127.0.0.1:5050/index.html").Result);
                Assert.Equal("OK", http.GetStringAsync("http://127.0.0.1:5050/index.html?cmd=action&x=light|1|on").Result);
            }
            Assert.Equal(new[] { "light", "1", "on" }, received);
        }
        finally {
            // Killed in finally so port 5050 is free for the next test.
            server.KillServer();
        }
    }

    [Fact]
    public void StatusTextIsSentWholeAndASecondServerOnTheBusyPortReportsItIsOffAndStopsQuietly() {
        string root = Path.Combine(Path.GetTempPath(), "webroot_" + Path.GetRandomFileName());
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "index.html"), "x");
        var server = new WebServer(root + "/", "index.html");
        server.get_status = () => "Temperatura città 21°";
        // Made while the first server holds 5050; its Restart and KillServer must leave the first
        // one answering.
        var second = new WebServer(root + "/", "index.html");
        try {
            Assert.False(second.ServerStatusOn());
            second.Restart();
            second.KillServer();
            using (var http = new HttpClient()) {
                // Read as bytes and decoded as UTF-8 so the non-ASCII "à" and "°" check both the
                // encoding and the full length.
                byte[] body = http.GetByteArrayAsync("http://127.0.0.1:5050/index.html?cmd=connect").Result;
                Assert.Equal("Temperatura città 21°", Encoding.UTF8.GetString(body));
            }
        }
        finally {
            server.KillServer();
        }
    }
}
