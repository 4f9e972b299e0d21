/*
 * Drives the kernel through Proxyer.Proxy in the same calls DigitalTwin's UI code makes, then
 * checks the kernel's state and JSON answers. Each test writes its input files into a fresh temp
 * folder, starts a named command with BeginCommand, feeds it with SetCmdParam, and reads answers
 * through GetCmdData or GetAppData. A command counts as finished when GetCurCmdName no longer
 * names it, and an empty name means none is running. Picks are made with MousePress at fixed
 * screen points, so the tests depend on the loaded items lying in one row at 150-pixel steps. All
 * tests share the "twin kernel" collection, so xUnit runs them one at a time against the same
 * kernel.
 */
using System;
using System.IO;
using System.Linq;
using DigitalTwin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DigitalTwin.Tests
{
    /// <summary>
    /// DigitalTwin's jobs through the kernel calls its WPF code makes (OCCViewer, MainWindow and the
    /// forms don't load under Mono): loading a context, workpieces and PartEditor's result, picks in
    /// the view, and the answers the code parses.
    /// </summary>
    [Collection("twin kernel")]
    public class TwinKernelJobTests
    {
        /// <summary>
        /// Returns the full path of a new file named name that holds text.
        /// </summary>
        private static string NewFile(string name, string text)
        {
            // A GUID-named folder per call keeps files that share a name, such as layout.json or
            // part.stp, from overwriting each other across tests.
            string dir = Path.Combine(Path.GetTempPath(), "twin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), text);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// As OCCViewer.DoImportModel loads a context; true when CheckContextException finds the IO
        /// command ended, i.e. loaded.
        /// </summary>
        private static bool LoadContext(string path)
        {
            // Zooms the view as the import path does, before the IO command starts.
            Proxyer.Proxy.ZoomAllView();
            Proxyer.Proxy.BeginCommand("IOCommand");
            Proxyer.Proxy.SetCmdParam("loadContext", new JObject { ["path"] = path }.ToString());
            // A read context ends IOCommand, which gives true. A failed load leaves IOCommand
            // current and gives false, and the caller then has to send "cancel" itself, as the
            // first test does.
            return Proxyer.Proxy.GetAppData("GetCurCmdName") != "IOCommand";
        }

        /// <summary>
        /// Reports nothing back; callers check CurCmd or the workpiece uuids afterwards.
        /// </summary>
        private static void LoadWorkpiece(string path)
        {
            Proxyer.Proxy.BeginCommand("IOCommand");
            Proxyer.Proxy.SetCmdParam("loadWorkpiece", new JObject { ["path"] = path }.ToString());
        }

        /// <summary>
        /// An empty string means no command is running.
        /// </summary>
        private static string CurCmd => Proxyer.Proxy.GetAppData("GetCurCmdName");

        /// <summary>
        /// As MessageHandler answers TCP 65555 (getWorkpieceUuids).
        /// </summary>
        private static string[] WorkpieceUuids()
        {
            // The answer is parsed from ResultJson before "commit" is sent, and the uuids come
            // back in the order the kernel lists them.
            Proxyer.Proxy.BeginCommand("NCCommand");
            Proxyer.Proxy.SetCmdParam("getWorkpieceUuids", "{}");
            JObject result = JObject.Parse(Proxyer.Proxy.GetCmdData("ResultJson"));
            Proxyer.Proxy.SetCmdParam("commit");
            return result["uuids"].Select(u => (string)u).ToArray();
        }

        /// <summary>
        /// A press at the middle of the loaded item at a_index of the view's row.
        /// </summary>
        private static void Press(MouseButton button, int index)
        {
            // x = 70 + index × 150 at y = 70. For example, index 3 presses at (520, 70). Benches
            // come first in the row, then one workpiece per solid, so two benches and a two-solid
            // part fill indices 0 to 3.
            Proxyer.Proxy.MousePress((int)button, 70 + index * 150, 70);
        }

        [Fact]
        public void ContextThatIsReadEndsItsCommandAndAMissingOneFailsLeavingTheScene()
        {
            string context = NewFile("layout.json", "{\"benchs\":[{\"name\":\"A\"},{\"name\":\"B\"}]}");

            // A read context ends its command. A missing path leaves IOCommand running with an
            // empty Exception text, and "cancel" then ends it.
            Assert.True(LoadContext(context));
            Assert.False(LoadContext(context + ".missing"));
            Assert.Equal("", Proxyer.Proxy.GetCmdData("Exception"));
            Proxyer.Proxy.SetCmdParam("cancel");

            // The two benches from the first load are still there after the failed load, so index
            // 1 is bench B.
            Press(MouseButton.kButtonLeft, 1);
            Assert.True(Proxyer.Proxy.IsWorkbenchSelected());
        }

        [Fact]
        public void PickSelectsTheLoadedItemUnderIt()
        {
            LoadContext(NewFile("layout.json", "{\"benchs\":[{},{}]}"));
            // The two MANIFOLD_SOLID_BREP entries give two workpieces, placed after the two
            // benches at indices 2 and 3.
            LoadWorkpiece(NewFile("part.stp", "#1=MANIFOLD_SOLID_BREP('',#2);\n#3=MANIFOLD_SOLID_BREP('',#4);\n"));

            Press(MouseButton.kButtonLeft, 3);
            Assert.Equal((int)TagType.kTagWorkpiece, Proxyer.Proxy.GetSelectType());
            Assert.True(Proxyer.Proxy.IsWorkpieceSelected());
            Assert.False(Proxyer.Proxy.IsWorkbenchSelected());

            // A right press on bench 1 selects it and makes it the current bench, without a reset.
            Press(MouseButton.kButtonRight, 1);
            JObject bench = JObject.Parse(Proxyer.Proxy.GetAppData("getCurBenchIndex"));
            Assert.Equal((int)TagType.kTagBench, Proxyer.Proxy.GetSelectType());
            Assert.Equal(1, (int)bench["CurBenchIndex"]);
            Assert.False((bool)bench["reset"]);

            // Index 4 lies past the last of the four items, so nothing is selected and the type is
            // -1.
            Press(MouseButton.kButtonLeft, 4);
            Assert.Equal(-1, Proxyer.Proxy.GetSelectType());
        }

        [Fact]
        public void PartEditorsOpenResultReplacesTheWorkpiecesThroughCheckFileLoad()
        {
            LoadContext(NewFile("layout.json", "{\"benchs\":[{}]}"));
            LoadWorkpiece(NewFile("old.igs", ""));
            // checkFileLoad reads the editor's result from this fixed temp path. The finally block
            // deletes the file even if a call throws, so a later run cannot load a stale result.
            string result = Path.Combine(Path.GetTempPath(), "PartEditor", "edit_result.json");
            Directory.CreateDirectory(Path.GetDirectoryName(result));
            File.WriteAllText(result, new JObject { ["path"] = result, ["IsOpen"] = true, ["workpieces"] = new JArray("a", "b") }.ToString());
            try
            {
                Proxyer.Proxy.BeginCommand(EditWorkpieceInitiator.EditWorkpieceCmdName);
                Proxyer.Proxy.SetCmdParam("checkFileLoad");
            }
            finally
            {
                File.Delete(result);
            }
            // The command ends on its own, and the workpieces are now exactly "a" and "b", in that
            // order.
            Assert.Equal("", CurCmd);
            Assert.Equal(new[] { "a", "b" }, WorkpieceUuids());

            // One bench at index 0 is followed by workpieces a and b at indices 1 and 2, so index
            // 2 is b and index 3 is empty.
            Press(MouseButton.kButtonLeft, 2);
            Assert.True(Proxyer.Proxy.IsWorkpieceSelected());
            Press(MouseButton.kButtonLeft, 3);
            Assert.Equal(-1, Proxyer.Proxy.GetSelectType());
        }

        [Fact]
        public void OneShotCommandsEndAndDeleteRemovesTheSelectedWorkpiece()
        {
            // UpdateLogResx finishes on its perform parameter and leaves no command current.
            Proxyer.Proxy.BeginCommand("UpdateLogResx");
            Proxyer.Proxy.SetCmdParam("UpdateLogResxPerform", "{}");
            Assert.Equal("", CurCmd);

            LoadContext(NewFile("layout.json", "{\"benchs\":[{}]}"));
            LoadWorkpiece(NewFile("part.stp", "#1=MANIFOLD_SOLID_BREP('',#2);\n#3=MANIFOLD_SOLID_BREP('',#4);\n"));
            Assert.Equal("", CurCmd);
            string[] loaded = WorkpieceUuids();

            // With one bench at index 0, index 1 is the first workpiece. DeleteWorkpiece ends at
            // once and removes only that workpiece, leaving loaded[1].
            Press(MouseButton.kButtonLeft, 1);
            Proxyer.Proxy.BeginCommand("DeleteWorkpiece");

            Assert.Equal("", CurCmd);
            Assert.Equal(new[] { loaded[1] }, WorkpieceUuids());
        }

        [Fact]
        public void BenchListGivesTheLoadedBenchesAndTheCurrentOne()
        {
            // The first bench gives its uuid a1. The second bench has none in the file, so its
            // uuid is read back from benchList before switching to it.
            LoadContext(NewFile("layout.json", "{\"benchs\":[{\"name\":\"A\",\"uuid\":\"a1\"},{\"name\":\"B\"}]}"));
            JObject list = JObject.Parse(Proxyer.Proxy.GetAppData("benchList"));
            Assert.Equal(new[] { "A", "B" }, list["benchs"].Select(b => (string)b["name"]));
            Assert.Equal(0, (int)list["idx"]);
            Assert.True(Proxyer.Proxy.IsCurrBench("a1"));

            // As WeldListForm.benchList_SelectionChanged changes the bench.
            string second = (string)list["benchs"][1]["uuid"];
            // setBench takes the uuid of the second bench, the way the bench list's selection
            // handler sends it.
            Proxyer.Proxy.BeginCommand("benchGroupEvent");
            Proxyer.Proxy.SetCmdParam("setBench", new JObject { ["uuid"] = second, ["name"] = "setBench" }.ToString());

            Assert.Equal("", CurCmd);
            // The current index follows the switch to 1, and the new bench starts with no groups.
            Assert.Equal(1, (int)JObject.Parse(Proxyer.Proxy.GetAppData("benchList"))["idx"]);
            Assert.False(Proxyer.Proxy.IsCurrBench("a1"));
            Assert.Empty(JObject.Parse(Proxyer.Proxy.GetAppData("groupList"))["groups"]);
        }

        [Fact]
        public void ParseSitesGetTheFieldsTheyRead()
        {
            // saveTemplateData stores the template in the slot given by "index". Slot 1 gives back
            // 20, and slot 2, never set, gives the default "0".
            Proxyer.Proxy.BeginCommand("WeldTempateParamCommand");
            JObject saved = new SeriesTemplateData { cornerRadius = "5", pushAngle1 = "10", pushAngle2 = "20", beforeDist2 = "3", afterDist1 = "4" }.ToObject();
            saved["index"] = 1;
            Proxyer.Proxy.SetCmdParam("saveTemplateData", saved.ToString());
            var view = new SeriesTemplateData();
            view.FromJsonSting(Proxyer.Proxy.GetCmdData("templateData", 1));
            Assert.Equal("20", view.pushAngle2);
            view.FromJsonSting(Proxyer.Proxy.GetCmdData("templateData", 2));
            Assert.Equal("0", view.pushAngle2);

            // With nothing set, filterWeldParam has no "list" property and is_pipe_intersection is
            // false. The callers' parsers have to accept these empty answers.
            Assert.Null(JObject.Parse(Proxyer.Proxy.GetCmdData("filterWeldParam")).Property("list"));
            Assert.False((bool)JObject.Parse(Proxyer.Proxy.GetCmdData("weldUIControlData"))["is_pipe_intersection"]);

            Proxyer.Proxy.BeginCommand("NCCommand");
            // With no TCP data, the answer holds no bench, shown as WorkBenchIndex -1.
            Proxyer.Proxy.SetCmdParam("checkTCPInBench", "{}");
            Assert.Equal(-1, (int)JObject.Parse(Proxyer.Proxy.GetCmdData("ResultJson"))["WorkBenchIndex"]);

            // MultiWeldForm sends each pass's push angle in radians and compares the answer in degrees.
            Proxyer.Proxy.BeginCommand("multiWeldCmd");
            // π/6 rad goes in and comes back as 30 degrees in push_list, with a state of false for
            // that pass.
            Proxyer.Proxy.SetCmdParam("AutoGeneMatchWelds", new JObject { ["param"] = new JArray(new JObject { ["Push"] = Math.PI / 6 }) }.ToString());
            JObject gene = JObject.Parse(Proxyer.Proxy.GetCmdData("GetAutoGeneMultiResult"));
            Assert.Equal(30.0, (double)gene["push_list"][0], 6);
            Assert.False((bool)gene["state_list"][0]);
        }

        [Fact]
        public void TemplateExportWritesTheKeptTemplatesAndImportReadsThemBack()
        {
            // As WeldTemplateParam's 导出模板 and 导入模板 buttons do.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The file is written at 258, while slot 0 still holds cornerRadius 7. The slot is
            // changed to 9 after the export, so loading the file back and reading 7 shows the file
            // keeps its state from the time of export. 25.5 survives as text.
            Proxyer.Proxy.BeginCommand("WeldTempateParamCommand");
            JObject exported = new SeriesTemplateData { cornerRadius = "7", pushAngle1 = "15", pushAngle2 = "25.5", beforeDist2 = "2", afterDist1 = "6" }.ToObject();
            exported["index"] = 0;
            Proxyer.Proxy.SetCmdParam("saveTemplateData", exported.ToString());
            Proxyer.Proxy.SetCmdParam("saveTemplateFile", new JObject { ["filepath"] = file }.ToString());
            exported["cornerRadius"] = 9;
            Proxyer.Proxy.SetCmdParam("saveTemplateData", exported.ToString());

            Proxyer.Proxy.SetCmdParam("loadTemplateFile", new JObject { ["filepath"] = file }.ToString());
            var view = new SeriesTemplateData();
            view.FromJsonSting(Proxyer.Proxy.GetCmdData("templateData", 0));
            Assert.Equal("7", view.cornerRadius);
            Assert.Equal("25.5", view.pushAngle2);
            File.Delete(file);
        }

        [Fact]
        public void AnswersComeFromWhatWasSetElseNothingInTheFormTheCallerParses()
        {
            // Starting generateNozzleCmd a second time still reads back the nozzle set by
            // changeNozzle, so the setting outlasts the command.
            var nozzle = new JObject { ["front_diameter"] = 14.0, ["front_length"] = 20.0, ["cone_length"] = 5.0, ["back_diameter"] = 18.0, ["back_length"] = 30.0, ["pipe_radius"] = 6.0 };
            Proxyer.Proxy.BeginCommand("generateNozzleCmd");
            Proxyer.Proxy.SetCmdParam("changeNozzle", new JObject { ["isMarkRemap"] = true, ["nozzle"] = nozzle }.ToString());
            Proxyer.Proxy.BeginCommand("generateNozzleCmd");
            Assert.Equal(6.0, (double)JObject.Parse(Proxyer.Proxy.GetCmdData("getNozzleParam"))["nozzle"]["pipe_radius"]);
            // As FrmGenerateNozzle checks the nozzle before sending it.
            Assert.Equal("true", Proxyer.Proxy.GetCmdData(new JObject { ["cmd"] = "checkNozzleEqual", ["params"] = nozzle }.ToString()));
            nozzle["pipe_radius"] = 7.0;
            Assert.Equal("false", Proxyer.Proxy.GetCmdData(new JObject { ["cmd"] = "checkNozzleEqual", ["params"] = nozzle }.ToString()));

            // The selected index is -1 until SelectedLugBoss sends a JSON array, whose first
            // element, 2, becomes the selected index.
            Proxyer.Proxy.BeginCommand("EditWorkpieceLugBossCmd");
            Assert.Equal(-1, int.Parse(Proxyer.Proxy.GetCmdData("SelectedLugBossItemIndex")));
            Proxyer.Proxy.SetCmdParam("SelectedLugBoss", "[2]");
            Assert.Equal(2, int.Parse(Proxyer.Proxy.GetCmdData("SelectedLugBossItemIndex")));

            // With nothing recorded, these give defaults: no failed weld (-1), an empty tech table
            // and no self-collision.
            Assert.Equal(-1, int.Parse(Proxyer.Proxy.GetAppData("GetLastFailedWeld")));
            Assert.Empty(JObject.Parse(Proxyer.Proxy.GetCmdData("GetWeldTechTable"))["TechInfoList"]);
            Assert.False((bool)JObject.Parse(Proxyer.Proxy.GetCmdData("getSelfCollisionResult"))["result"]);

            // After "start", the first SimuEvent carries State -1, and the next one is an empty
            // string, meaning no further event.
            Proxyer.Proxy.BeginCommand("simulate");
            Proxyer.Proxy.SetCmdParam("start");
            Assert.Equal(-1, (int)JObject.Parse(Proxyer.Proxy.SimuEvent())["State"]);
            Assert.Equal("", Proxyer.Proxy.SimuEvent());
        }
    }
}
