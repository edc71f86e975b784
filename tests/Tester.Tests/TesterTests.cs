/*
 * Opens the Tester window with a project folder argument and checks, through the Flash control's
 * recorded calls and movie callbacks, that it sends setLanguage once shown. It must also answer
 * getCurrentDir with the folder and isReady with true, and take the folder as its title.
 */
using System.Linq;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Xunit;

public class TesterTests {
    [Fact]
    public void AnswersTheMovieWithItsFolderAndSendsTheLanguageWhenReady() {
        Ui.Run(() => {
            var form = new Tester.Tester(new[] { "/tmp/panel_project" });
            var flash = form.Controls.OfType<AxShockwaveFlash>().Single();
            form.Show();
            Assert.True(Ui.PumpUntil(() => flash.Calls.Any(c => c.StartsWith("TO_UI_setLanguage("))));
            Assert.Equal("/tmp/panel_project", flash.CallFromMovie("getCurrentDir"));
            Assert.Equal(true, flash.CallFromMovie("isReady"));
            Assert.Equal("/tmp/panel_project", form.Text);
            form.Close();
        });
    }
}
