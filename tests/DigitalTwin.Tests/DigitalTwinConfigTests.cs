/*
 * Writes or keeps a config.xml under the root the kernel reports, loads it with
 * DigitalTwinConfig.LoadFromFile, changes settings through kernel commands, then saves with
 * DigitalTwinConfig.SaveToFile and parses the result as JSON. Each test deletes the file before
 * saving, so what it reads back can only be what SaveToFile wrote. The tests share that file and
 * the static DigitalTwinConfig.UserConfig.
 */
using System;
using System.IO;
using DigitalTwin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DigitalTwin.Tests
{
    /// <summary>
    /// The configuration as MainWindow loads it at start and saves it at the end: the file under
    /// the application root (its config folder comes with the build), merged over the defaults,
    /// pushed to the kernel and pulled back.
    /// </summary>
    [Collection("twin kernel")]
    public class DigitalTwinConfigTests
    {
        private static string ConfigPath =>
            Path.Combine(Proxyer.Proxy.GetAppData("GetRootDirPath"), "config", "config.xml");

        /// <summary>
        /// Writes userConfigRef as the file's only key, loads it, and deletes the file so the read
        /// after SaveToFile shows only the saved output. It returns the saved userConfigRef.
        /// </summary>
        private static JObject WriteLoadSave(JObject userConfigRef)
        {
            File.WriteAllText(ConfigPath, new JObject { ["userConfigRef"] = userConfigRef }.ToString());
            DigitalTwinConfig.LoadFromFile();
            File.Delete(ConfigPath);
            DigitalTwinConfig.SaveToFile();
            return (JObject)JObject.Parse(File.ReadAllText(ConfigPath))["userConfigRef"];
        }

        [Fact]
        public void LoadedFileReachesTheKernelAndIsSavedBackWithTheForcedSettings()
        {
            // m_default_view 19 and m_collision 3 must pass through unchanged.
            // m_is_need_replenish_scan true and extraction type 0 are written so the asserts can
            // show that the save replaced them.
            JObject saved = WriteLoadSave(new JObject
            {
                ["m_default_view"] = 19,
                ["m_collision"] = 3,
                ["m_is_need_replenish_scan"] = true,
                ["m_weld_extract_param"] = new JObject { ["m_weld_extract_type"] = 0 }
            });

            Assert.Equal(19, (int)saved["m_default_view"]);
            Assert.Equal(3, (int)saved["m_collision"]);
            Assert.False((bool)saved["m_is_need_replenish_scan"]);
            // m_highsight_calibrate_height was not in the written file, so its true value comes
            // from the load or the save.
            Assert.True((bool)saved["m_highsight_calibrate_height"]);
            Assert.Equal((int)EnumWeldExtractType.USE_LASER_POINT_CLOUD,
                (int)saved["m_weld_extract_param"]["m_weld_extract_type"]);
        }

        [Fact]
        public void ExtractionChosenInTheModelProcessFormReadsBackIsSavedAndLoadsBack()
        {
            // Loads first so the kernel holds the file's configuration before the command changes
            // the extraction type and its tolerance.
            DigitalTwinConfig.LoadFromFile();
            Proxyer.Proxy.BeginCommand("SwitchAutoWeldAlgoCmd");
            Proxyer.Proxy.SetCmdParam("ChangeAlgoSelection", new JObject { ["weld_extract_type"] = 1 }.ToString());
            Proxyer.Proxy.SetCmdParam("ChangeAlgoTol", new JObject { ["weld_extract_type"] = 1, ["weld_extract_tol"] = 2.5 }.ToString());
            JObject info = JObject.Parse(Proxyer.Proxy.GetCmdData("weld_config_info"));
            File.Delete(ConfigPath);
            DigitalTwinConfig.SaveToFile();
            // Switching to type 2 after the save lets the reload prove its values come from the
            // file: the loaded type must read 1, not 2.
            Proxyer.Proxy.SetCmdParam("ChangeAlgoSelection", new JObject { ["weld_extract_type"] = 2 }.ToString());

            DigitalTwinConfig.LoadFromFile();

            Assert.Equal(1, (int)info["weld_extract_type"]);
            Assert.Equal(2.5, (double)info["weld_extract_tol"]);
            WeldExtractParamRef loaded = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param;
            Assert.Equal(1, loaded.m_weld_extract_type);
            Assert.Equal(2.5, loaded.GetCurrentTol());
        }

        [Fact]
        public void SmallSolidSettingsOfTheModelProcessFormAreSaved()
        {
            DigitalTwinConfig.LoadFromFile();
            Proxyer.Proxy.BeginCommand("SwitchAutoWeldAlgoCmd");
            Proxyer.Proxy.SetCmdParam("ChangeAlgoSmallSolidParam", new JObject
            {
                ["min_all_mass"] = 1.5, ["min_num_shps"] = 3.0, ["min_solid_mass"] = 2.5, ["solid_mass_ratio"] = 0.2,
                ["min_face_area"] = 4.0, ["min_edge_length"] = 0.5, ["filter_small_solid"] = true
            }.ToString());
            // ConfigBackendToRef copies the kernel's small-solid values into userConfigRef, which
            // is what SaveToFile then writes.
            DigitalTwinConfig.UserConfig.userConfigRef.ConfigBackendToRef();
            File.Delete(ConfigPath);
            DigitalTwinConfig.SaveToFile();

            JToken saved = JObject.Parse(File.ReadAllText(ConfigPath))["userConfigRef"]["m_weld_extract_param"]["m_model_analysis_data"];
            Assert.Equal(2.5, (double)saved["m_min_solid_mass"]);
            // min_num_shps goes in as 3.0 and is read back as the integer 3.
            Assert.Equal(3, (int)saved["m_min_num_shps"]);
            Assert.True((bool)saved["m_filter_small_solid"]);
        }

        [Fact]
        public void OldExtractToleranceIsCarriedIntoTheExtractParameters()
        {
            // Only the flat older keys are written; the save must express them as extraction type
            // 1, with 2.5 as the boolean-intersect tolerance.
            JObject saved = WriteLoadSave(new JObject
            {
                ["m_weld_extract_alg_flag"] = true,
                ["m_weld_extract_tol"] = 2.5
            });

            Assert.Equal(1, (int)saved["m_weld_extract_param"]["m_weld_extract_type"]);
            Assert.Equal(2.5, (double)saved["m_weld_extract_param"]["m_boolean_intersect_data"]["m_algo_tol"]);
        }
    }
}
