/*
 * Checks how user configuration and device status behave in process, and that the built executable
 * takes its device count from the command line. The two in-process tests call
 * Common.initUserConfig(2, "") before they read the static Common.userConfig or
 * Common.ShareMemory, so both rely on that call to prepare state for two devices. The launch test
 * runs EvneTo.exe under Mono with a fresh HOME. It polls that directory for the config2.json the
 * program writes, then reads maxDeviceNum from it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using EvneTo;
using ManageCpp;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvneTo.Tests
{
    public class StartTests
    {
        [Fact]
        public void ConfigRoundTripsThroughConfig2Json()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) gives each run its own folder, so
            // parallel or repeated runs never read each other's file.
            string lDir = Path.Combine(Path.GetTempPath(), "evneto-cfg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            Common.initUserConfig(2, "");
            TConfig lConfig = Common.userConfig;
            // Only index 1 is set, so after loading, index 0 must still be "" and index 1 must be
            // "COM7".
            lConfig.comPortName[1] = "COM7";
            lConfig.cameraConfig[1].exposureTime = 1234;
            // A swapped mapping is used so that an identity default read back from the file could
            // not pass.
            lConfig.robotIdx2CameraIdx = new[] { 1, 0 };
            lConfig.authority = TAuthority.eExpertMode;

            TConfig.saveToFile(lConfig, lDir);
            TConfig lLoaded = TConfig.loadFromFile(lDir);

            Assert.Equal(2, lLoaded.maxDeviceNum);
            Assert.Equal(new[] { "", "COM7" }, lLoaded.comPortName);
            Assert.Equal(1234, lLoaded.cameraConfig[1].exposureTime);
            // Camera 0 was never touched, so its exposure must stay 0; this shows the value did
            // not spread to other entries.
            Assert.Equal(0, lLoaded.cameraConfig[0].exposureTime);
            Assert.Equal(new[] { 1, 0 }, lLoaded.robotIdx2CameraIdx);
            Assert.Equal(TAuthority.eExpertMode, lLoaded.authority);
        }

        [Fact]
        public void EachRobotHasItsOwnStatus()
        {
            Common.initUserConfig(2, "");
            TShareMMStatus[] lStatus = Common.ShareMemory;

            // Only robot 0's laser is switched on, and robot 1 is the control.
            lStatus[0].setLaserDeviceStatus(true);

            Assert.Equal(2, lStatus.Length);
            Assert.NotSame(lStatus[0], lStatus[1]);
            // Bit 0 of the laser state must be 1 for robot 0 and 0 for robot 1, which proves the
            // two status objects hold separate state.
            Assert.Equal(1, lStatus[0].getLaserState() & 1);
            Assert.Equal(0, lStatus[1].getLaserState() & 1);
        }

        /// <summary>
        /// Starts EvneTo.exe under Mono with its own HOME and reads the device count from the
        /// config2.json it writes at start.
        /// </summary>
        [Theory]
        [InlineData("--max-device-num 2")]
        [InlineData("--melrinex --max-device-num 2")]
        public void StartTakesDeviceCountFromCommandLine(string aArgs)
        {
            string lHome = Path.Combine(Path.GetTempPath(), "evneto-home-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lHome);
            string lExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvneTo.exe");
            // UseShellExecute must be false to redirect stderr and set environment variables on
            // the child process.
            var lInfo = new ProcessStartInfo("mono", $"\"{lExe}\" {aArgs}") { UseShellExecute = false, RedirectStandardError = true };
            lInfo.EnvironmentVariables["HOME"] = lHome;
            // MONO_IOMAP=all makes Mono map path case and separators, so paths written for Windows
            // still resolve.
            lInfo.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (Process lProcess = Process.Start(lInfo))
            {
                try
                {
                    string lConfigFile = null;
                    // Polls every 200 ms for up to 60 s, stopping as soon as the file appears or
                    // the process exits.
                    for (var lWatch = Stopwatch.StartNew(); lConfigFile == null && lWatch.Elapsed < TimeSpan.FromSeconds(60) && !lProcess.HasExited; Thread.Sleep(200))
                        lConfigFile = Directory.GetFiles(lHome, "config2.json", SearchOption.AllDirectories).FirstOrDefault();

                    // If the process has already died, its stderr becomes the failure message.
                    Assert.True(lConfigFile != null, lProcess.HasExited ? lProcess.StandardError.ReadToEnd() : "no config2.json");
                    // The pause gives the program time to finish writing the file before it is
                    // parsed.
                    Thread.Sleep(500);
                    Assert.Equal(2, (int)JObject.Parse(File.ReadAllText(lConfigFile))["maxDeviceNum"]);
                }
                finally
                {
                    // The process is killed only if it is still running, so a finished process is
                    // not touched.
                    if (!lProcess.HasExited) lProcess.Kill();
                    lProcess.WaitForExit(10000);
                }
            }
        }
    }
}
