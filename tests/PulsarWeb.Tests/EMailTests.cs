/*
 * Sends one mail with an attachment to an SMTP sink on port 25 that stores each received message
 * as a file, and checks the stored subject, sender and attachment name. A second send on the same
 * EMail must return false and leave the folder with its single file.
 */
using System.IO;
using System.Linq;
using PulsarWeb;
using Xunit;

public class EMailTests {
    [Fact]
    public void AMailReachesTheServerNamedInTheSettingsAndTheNextIsHeldBack() {
        string folder = Path.Combine(Path.GetTempPath(), "mail_" + Path.GetRandomFileName());
        string attachment = Path.Combine(Path.GetTempPath(), "report_" + Path.GetRandomFileName() + ".txt");
        File.WriteAllText(attachment, "alarm log");
        var sink = new SmtpSink.Sink(25, folder);
        try {
            var mail = new EMail("owner@home.test", "panel@home.test", "Alarm", "Door open", new[] { attachment });
            Assert.True(mail.send());
            string stored = File.ReadAllText(Directory.GetFiles(folder).Single());
            Assert.Contains("Subject: Alarm", stored);
            Assert.Contains("owner@home.test", stored);
            Assert.Contains(Path.GetFileName(attachment), stored);
            Assert.False(mail.send());
            Assert.Single(Directory.GetFiles(folder));
        } finally {
            // Stopped in finally so port 25 is released even when an assert fails.
            sink.Stop();
        }
    }
}
