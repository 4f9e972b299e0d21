/*
 * Sends JSON commands through HostLink to an EvneToApp started with one device and a named
 * third-camera setup. The first test uses "None" and expects every command in a fixed list to
 * answer false. The second uses "SSZN" and expects a start, two scans and a path request to
 * succeed in that order.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvneTo.Tests
{
    /// <summary>
    /// The third-camera commands on machines without the Hik line-scan camera: none fitted, or the
    /// SSZN profiler alone.
    /// </summary>
    public class ThirdCameraTests
    {
        /// <summary>
        /// Each message carries only a command number and an Id, and the Ids count up within each
        /// test.
        /// </summary>
        private static JObject Cmd(int aCmd, int aId) => new JObject { ["Cmd"] = aCmd, ["Id"] = aId };

        [Fact]
        public void WithoutAThirdCameraEveryThirdCameraCommandAnswersFalse()
        {
            // The nested using blocks dispose the link before the app.
            using (new EvneToApp(1, "None"))
            using (var lLink = new HostLink())
            {
                JObject lMatrix = Cmd(612, 3);
                // Sixteen values, an identity 4×4 matrix in row order.
                lMatrix["HandEyeMatrix"] = new JArray(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
                // The failure message names the command number, so a single false assertion shows
                // which of the six commands broke.
                foreach (JObject lMessage in new[] { Cmd(60, 1), Cmd(61, 2), lMatrix, Cmd(613, 4), Cmd(631, 5), Cmd(632, 6) })
                    Assert.False((bool)lLink.Ask(lMessage)["Result"], $"Cmd {lMessage["Cmd"]}");
            }
        }

        [Fact]
        public void WithTheSsznProfilerAloneAReconstructionStartsAndScans()
        {
            using (new EvneToApp(1, "SSZN"))
            using (var lLink = new HostLink())
            {
                // The start command is the only message that carries a ScanSpeed, here 100.
                JObject lStart = Cmd(631, 1);
                lStart["ScanSpeed"] = 100;
                Assert.True((bool)lLink.Ask(lStart)["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(60, 2))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(61, 3))["Result"]);
                JObject lPath = lLink.Ask(Cmd(632, 4));
                Assert.True((bool)lPath["Result"]);
            }
        }
    }
}
