/*
 * Exercises TLogView's static logging and its on-screen panel. The saving level is static and
 * shared between the tests, so each test sets it first. The saving test also puts it back to
 * eTrace so later tests see every level.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using valreVo;
using Xunit;

namespace Libraries.Tests
{
    public class ValreVoTests
    {
        [Fact]
        public void LogWritesLinesAtTheSavingLevelAndNotBelow()
        {
            // A fresh directory per run means the reads below only see this test's log files.
            string lDir = Path.Combine(Path.GetTempPath(), "valreVo-" + Guid.NewGuid().ToString("N"));
            TLogView.initSaving(lDir);
            Assert.True(TLogView.setSavingLogLevel(TLogLevel.eWarn));

            TLogView.log(TLogLevel.warn, "kept line");
            TLogView.log(TLogLevel.lInfo, "dropped line");

            // The file names are not fixed, so every file in the directory is read and joined.
            string lText = string.Concat(Directory.GetFiles(lDir).Select(File.ReadAllText));
            Assert.Contains("kept line", lText);
            Assert.DoesNotContain("dropped line", lText);
            // The level is static, so it is restored here for the other tests.
            TLogView.setSavingLogLevel(TLogLevel.eTrace);
        }

        [Fact]
        public void PanelShowsRecentEntriesAndHostMessages()
        {
            TLogView.setSavingLogLevel(TLogLevel.eTrace);
            using (var lForm = new Form { Width = 500, Height = 300 })
            {
                var lView = new TLogView(true, 100) { Dock = DockStyle.Fill };
                lForm.Controls.Add(lView);
                lForm.Show();
                // Display starts before logging, so the panel receives the entries written next.
                lView.startDisplay();
                string lId = Guid.NewGuid().ToString("N");

                TLogView.log(TLogLevel.ackError, "panel entry " + lId + " 日志");
                TLogView.log(TLogLevel.debug, "hidden entry " + lId);
                TLogView.log2Host(TLogLevel.ERROR, "host entry " + lId);

                Control lText = lView.Controls[0];
                // The panel text updates through the message loop, so the loop is pumped until
                // both entries appear; on a timeout the current text is shown.
                Assert.True(UiPump.Until(() => lText.Text.Contains("panel entry " + lId + " 日志") && lText.Text.Contains("host entry " + lId)), lText.Text);
                // The debug entry is expected to stay out of the panel.
                Assert.DoesNotContain("hidden entry " + lId, lText.Text);
                Assert.Contains("[error]", lText.Text);
            }
        }
    }
}
