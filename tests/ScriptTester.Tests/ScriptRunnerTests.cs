/*
 * Runs small script folders through ScriptRunner.CallScriptFromFileDir and checks the verdicts it
 * prints. RunFolder captures Console.Out for the length of the run. A script with a .bsl file next
 * to it is checked against it; one without gets a baseline written. A script that throws is
 * reported and receives no verdict.
 */
using System;
using System.IO;
using ScriptTester;
using Xunit;

namespace ScriptTester.Tests
{
    /// <summary>
    /// Runs script folders through ScriptRunner as App.RunHeadless does in nogui mode; the twin
    /// kernel stand-in records what the scripts do and prints its verdict.
    /// </summary>
    public class ScriptRunnerTests
    {
        private static string NewFolder()
        {
            // A unique folder keeps each run's scripts and baselines apart.
            string dir = Path.Combine(Path.GetTempPath(), "scripttester-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string RunFolder(string dir)
        {
            TextWriter old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                ScriptRunner.CallScriptFromFileDir(dir);
            }
            finally
            {
                // Restoring in finally puts the console back even when the runner throws.
                Console.SetOut(old);
            }
            return output.ToString();
        }

        [Fact]
        public void FolderRunsEveryScriptAndEachGetsTheRecordersVerdict()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.cs"),
                "Proxyer.Proxy.BeginCommand(Proxyer.TAddWeld);\n" +
                "Proxyer.Proxy.SetCmdParam(\"gap\", 2);\n" +
                "Proxyer.Proxy.GetCmdData(\"gap\");\n");
            // The baseline lists one line per proxy call, in call order, with the returned value
            // after "->".
            File.WriteAllLines(Path.Combine(dir, "a.cs.bsl"),
                new[] { "BeginCommand addWeld", "SetCmdParam gap 2", "GetCmdData gap -> 2" });
            File.WriteAllText(Path.Combine(dir, "b.cs"),
                "var gap = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_weld_gap;\n" +
                "Proxyer.Proxy.AddRecordLog(new JObject { [\"gap\"] = gap }.ToString(Newtonsoft.Json.Formatting.None));\n");

            string output = RunFolder(dir);

            Assert.Contains("a.cs: PASS", output);
            Assert.Contains("b.cs: baseline written", output);
            // The new baseline holds exactly the one log line.
            Assert.Equal(new[] { "Log {\"gap\":0.0}" }, File.ReadAllLines(Path.Combine(dir, "b.cs.bsl")));
        }

        [Fact]
        public void ScriptThatThrowsIsReportedAndGetsNoVerdict()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "c.cs"), "throw new System.InvalidOperationException(\"boom\");\n");

            string output = RunFolder(dir);

            Assert.Contains("发生错误: boom", output);
            // No "[Test]" line appears, so a script that throws gets neither PASS nor a baseline
            // verdict.
            Assert.DoesNotContain("[Test]", output);
        }
    }
}
