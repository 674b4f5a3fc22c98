/*
 * Drives the main window as a user would: fills the source and destination text boxes found by
 * name and clicks Execute. It then checks the files written, the status text and that panelWindow
 * is enabled again. The second test feeds text the parser rejects, expects the exception to come
 * out of the click, and still finds the panel enabled.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace NavObjectSplitter.Tests
{
    /// <summary>
    /// Opens the main window; needs a display (the README's command runs the tests under Xvfb).
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void Split_through_the_Execute_button()
        {
            // The backup restores the config file, whatever the window writes to it.
            using (new ConfigFileBackup())
            using (var nav = new NavText())
            using (var window = new WinNavObjectSplitter.formMain())
            {
                string source = nav.Write("export.txt", ProcessTests.Table18, ProcessTests.Codeunit80);
                Directory.CreateDirectory(nav.In("out"));
                window.Show();

                window.Controls.Find("textBoxSource", true)[0].Text = source;
                window.Controls.Find("textBoxDestination", true)[0].Text = nav.In("out");
                ((Button)window.Controls.Find("buttonExecute", true)[0]).PerformClick();

                Assert.Equal(new[] { "codeunit_0000000080.txt", "table_0000000018.txt" }, ProcessTests.FileNames(nav.In("out")));
                var statusStrip = (StatusStrip)window.Controls.Find("statusStrip", true)[0];
                // The status line starts with the object count.
                Assert.StartsWith("Objects: 2 ", statusStrip.Items["toolStripStatusLabel"].Text);
                Assert.True(window.Controls.Find("panelWindow", true)[0].Enabled);
            }
        }

        [Fact]
        public void A_run_that_throws_gives_the_controls_back()
        {
            using (new ConfigFileBackup())
            using (var nav = new NavText())
            using (var window = new WinNavObjectSplitter.formMain())
            {
                window.Show();

                window.Controls.Find("textBoxSource", true)[0].Text = nav.Write("export.txt", "just text\r\n");
                window.Controls.Find("textBoxDestination", true)[0].Text = nav.Folder;
                // PerformClick runs the handler synchronously, so the parser's exception reaches
                // the test directly.
                Assert.Throws<NavObjectSplitterException>(() => ((Button)window.Controls.Find("buttonExecute", true)[0]).PerformClick());

                Assert.True(window.Controls.Find("panelWindow", true)[0].Enabled);
            }
        }
    }
}
