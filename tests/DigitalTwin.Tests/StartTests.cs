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
        private static readonly string Output =
            Path.Combine(Project, AppDomain.CurrentDomain.BaseDirectory.Substring(TestProject.Length + 1));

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

        [Fact]
        public void ParaModelAndPartEditorAreBesideDigitalTwinWithTheAssembliesTheyLoad()
        {
            Assert.True(File.Exists(Path.Combine(Output, "DigitalTwin.exe")), Output);
            foreach (string exe in new[] { "ParaModel.exe", "PartEditor.exe" })
            {
                string path = Path.Combine(Output, exe);
                Assert.True(File.Exists(path), exe + " is not in " + Output);
                Assert.True(File.Exists(path + ".config"), exe + ".config is not in " + Output);
                foreach (AssemblyName reference in Assembly.ReflectionOnlyLoadFrom(path).GetReferencedAssemblies())
                {
                    // The framework's own assemblies (Microsoft's keys) come from the GAC; the others must be beside the exe.
                    string key = BitConverter.ToString(reference.GetPublicKeyToken() ?? new byte[0]);
                    if (key == "B7-7A-5C-56-19-34-E0-89" || key == "31-BF-38-56-AD-36-4E-35" || key == "B0-3F-5F-7F-11-D5-0A-3A")
                        continue;
                    string dll = Path.Combine(Output, reference.Name + ".dll");
                    Assert.True(File.Exists(dll), exe + " needs " + reference.Name + ".dll");
                    Assert.Equal(reference.Version, AssemblyName.GetAssemblyName(dll).Version);
                }
            }
        }
    }
}
