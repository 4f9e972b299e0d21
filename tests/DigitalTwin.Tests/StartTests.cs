using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using DigitalTwin;
using Xunit;

namespace DigitalTwin.Tests
{
    /// <summary>
    /// What DigitalTwin needs to start as built: its window where App's StartupUri finds it, and the
    /// programs it starts beside DigitalTwin.exe in its own output folder.
    /// </summary>
    public class StartTests
    {
        // The tests run in tests/DigitalTwin.Tests/bin/<configuration>/net48/; DigitalTwin builds
        // into the same folder under 007_DigitalTwin.
        private static readonly string TestProject =
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));
        private static readonly string Project = Path.Combine(TestProject, "../../007_DigitalTwin");

        [Fact]
        public void StartWindowBamlIsWhereAppsStartupUriResolves()
        {
            Assembly twin = typeof(MessageHandler).Assembly;
            var keys = new List<string>();
            using (var reader = new ResourceReader(twin.GetManifestResourceStream("DigitalTwin.g.resources")))
                foreach (DictionaryEntry entry in reader)
                    keys.Add((string)entry.Key);
            string startupUri = XDocument.Load(Path.Combine(Project, "src/App.xaml")).Root.Attribute("StartupUri").Value;

            // App.xaml's BAML, where it has one, gives the application its base URI; else it is the root.
            string app = keys.FirstOrDefault(k => k == "app.baml" || k.EndsWith("/app.baml"));
            string baseUri = app == null ? "" : app.Substring(0, app.Length - "app.baml".Length);
            Assert.Contains(baseUri + Path.ChangeExtension(startupUri, ".baml").ToLowerInvariant(), keys);
        }
    }
}
