/*
 * Uploads a file to a local UploadServer through CfgUploader, which reports progress through
 * UploadStatusChanged with the message at index 3. Upload collects every status and waits up to 30
 * seconds for a final one: SUCCESS, a message ending in _ERROR, or NOT_AUTH. The test checks that
 * the file arrives in the server's folder under its own name and that a wrong password ends with
 * NOT_AUTH.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using commComponents;
using UploadServers;
using Xunit;

public class UploadTests {
    static List<object[]> Upload(Action<CfgUploader> start) {
        var statuses = new List<object[]>();
        var done = new ManualResetEvent(false);
        var uploader = new CfgUploader();
        uploader.UploadStatusChanged += (s, status) => {
            // The test thread waits on the event, so statuses arrive from another thread; the list
            // is locked for that reason.
            lock (statuses) statuses.Add(status);
            string message = (string)status[3];
            if (message == "SUCCESS" || message.EndsWith("_ERROR") || message == "NOT_AUTH") done.Set();
        };
        start(uploader);
        Assert.True(done.WaitOne(30000));
        return statuses;
    }

    [Fact]
    public void AnUploadReachesThePlantServerAndWrongCredentialsAreRefused() {
        string folder = Path.Combine(Path.GetTempPath(), "plant_" + Path.GetRandomFileName());
        string file = Path.Combine(Path.GetTempPath(), "project_" + Path.GetRandomFileName() + ".zip");
        File.WriteAllText(file, "runtime package");
        var server = new UploadServer("plant", 18081, folder, "installer", "secret");
        try {
            var ok = Upload(u => u.UploadFile("http://127.0.0.1:18081/upload", file, "installer", "secret"));
            // Only the last status is the outcome; earlier ones are progress.
            Assert.Equal("SUCCESS", ok[ok.Count - 1][3]);
            Assert.Equal("runtime package", File.ReadAllText(Path.Combine(folder, Path.GetFileName(file))));
            var refused = Upload(u => u.UploadFile("http://127.0.0.1:18081/upload", file, "installer", "wrong"));
            Assert.Equal("NOT_AUTH", refused[refused.Count - 1][3]);
        } finally {
            // Stopped in finally so the port is freed even when an assertion fails.
            server.Stop();
        }
    }
}
