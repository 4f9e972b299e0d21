/*
 * Drives the OCCWidget's m_proxy through an import, settings and export, then checks the text of
 * the exported file. Each test makes its own random temporary directory, writes a one-line STEP
 * file into it, and deletes the directory at the end.
 */
using System.Collections.Generic;
using System.IO;
using OCC;
using Xunit;

namespace ParaModel.Tests
{
    // MainWindow (SendMessage, DumpToFile) and Config are WPF windows, which don't load under Mono,
    // so these go through the widget and its m_proxy with the calls those windows make.
    public class ExportTests
    {
        [Fact]
        public void Export_WritesImportedModelWithItsMoveAndTheExportSettings()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string model = Path.Combine(dir, "foot.step");
            // The file holds only the STEP header line, which is enough for importModel to accept
            // it.
            File.WriteAllText(model, "ISO-10303-21;");
            string path = Path.Combine(dir, "ParaModel.step");

            var widget = new OCCWidget();
            Assert.True(widget.m_proxy.importModel(model));
            widget.m_proxy.setIdFilter("B-12");
            widget.m_proxy.setTextFontSize(14);
            // Mode 4, manipulation mode 1 and the custom data make up the MOVE entry that the
            // export writes after the model path.
            widget.m_proxy.switchOperationMode(4);
            widget.m_proxy.setManipulationMode(1);
            widget.m_proxy.setCustomData(new List<double> { 10, 0, -2.5 });

            Assert.True(widget.m_proxy.exportModels(path, 1));
            string text = File.ReadAllText(path);
            // The expected line pairs the quoted model path with MOVE(1;…), carrying the three
            // custom values as they were written.
            Assert.Contains("'" + model + "' MOVE(1;10,0,-2.5)", text);
            Assert.Contains("IdFilter='B-12'", text);
            Assert.Contains("TextFontSize=14", text);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Export_AfterRemoveModels_WritesNoFile()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string model = Path.Combine(dir, "foot.step");
            File.WriteAllText(model, "ISO-10303-21;");
            string path = Path.Combine(dir, "ParaModel.step");

            var widget = new OCCWidget();
            widget.m_proxy.importModel(model);
            // After RemoveModels nothing is left to export, so the export fails and creates no
            // file.
            widget.RemoveModels();

            Assert.False(widget.m_proxy.exportModels(path, 1));
            Assert.False(File.Exists(path));
            Directory.Delete(dir, true);
        }
    }
}
