/*
 * Checks the JSON that PCR's commands and viewer actions hand to Proxyer, and the parameter typing
 * from host JSON. Proxyer is constructed before every test, then its static AppProxy is read and
 * its undo list cleared. Sent then reads back, as JSON, the string that ExecuteGetCmd returns for
 * a command. Each viewer test acts through a ViewForm, disposes it, then inspects what was sent
 * and whether an undo step now exists.
 */
using Newtonsoft.Json.Linq;
using PCR;
using Xunit;

namespace PCR.Tests
{
    /// <summary>
    /// The PCR jobs whose code runs without WPF: the command payloads, the viewer's crop, noise and
    /// density commands through Proxyer to the kernel stand-in, and parameter typing from host JSON.
    /// </summary>
    public class PCRTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a fresh AppProxy
        /// with no undo steps.
        /// </summary>
        public PCRTests()
        {
            // As App does before the window opens.
            new Proxyer();
            // Clearing here gives CanUndo a known false start for the assertions that follow.
            Proxyer.AppProxy.ClearUndoRedoList();
        }

        private static JObject Sent(string cmd)
        {
            // The second argument is a fixed placeholder; only the command name selects what comes
            // back.
            return JObject.Parse(Proxyer.AppProxy.ExecuteGetCmd(cmd, "_"));
        }

        [Fact]
        public void BoxSendsItsThreePointsInSlotOrder()
        {
            var box = new Box(new PointXYZ(1, 2, 3), new PointXYZ(4, 5, 6), new PointXYZ(7, 8, 9)) { isinside = true };

            JObject json = JObject.Parse(box.ToJsonString());

            // The points keep their constructor order, and Json.NET writes each double with a
            // decimal part.
            Assert.Equal("[[1.0,2.0,3.0],[4.0,5.0,6.0],[7.0,8.0,9.0]]", json["pts"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.True((bool)json["isinside"]);
        }

        [Fact]
        public void CropFromTheViewerIsOneUndoStep()
        {
            using (var view = new ViewForm())
            {
                view.CropView(false);
            }

            // CropView(false) sends isinside false, with the box's three points.
            Assert.False((bool)Sent(Proxyer.CropCloudCmd)["isinside"]);
            Assert.Equal(3, ((JArray)Sent(Proxyer.CropCloudCmd)["pts"]).Count);
            Assert.True(Proxyer.AppProxy.CanUndo());
        }

        [Fact]
        public void AddNoiseSendsTheBoxSizeAndMethodOnlyWhenABoxIsDrawn()
        {
            using (var view = new ViewForm())
            {
                ViewForm.IsSelectedArea = false;
                // With no area selected, the box parameters are refused.
                Assert.False(view.GetParameterOfBox());

                ViewForm.IsSelectedArea = true;
                view.ResetBoxSize(500, 400, 100);
                Assert.True(view.GetParameterOfBox());
                view.addNoiseCube.method = "AddCloud_NORMAL";
                view.AddNoise();
                // UndisplayBox also clears the static IsSelectedArea flag, which the assertion
                // after the block checks.
                view.UndisplayBox();
            }

            JObject sent = Sent(Proxyer.AddNoiseCmd);
            Assert.Equal("[500.0,400.0,100.0]", sent["size"].ToString(Newtonsoft.Json.Formatting.None));
            // No rotation was set, so the identity quaternion is expected, with 1 as its last
            // component; no max field is sent.
            Assert.Equal("[0.0,0.0,0.0,1.0]", sent["rotation"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("AddCloud_NORMAL", (string)sent["method"]);
            Assert.Null(sent["max"]);
            Assert.False(ViewForm.IsSelectedArea);
            Assert.True(Proxyer.AppProxy.CanUndo());
        }

        [Fact]
        public void DensityGoesToTheKernelAsLeafSize()
        {
            using (var view = new ViewForm())
            {
                // 6 - 5 gives a leaf size of 1, read back below as the double 1.0.
                view.configForUI = new ConfigForUI { leaf_size = 6 - 5 };
                view.ConfigForUI();
            }

            Assert.Equal(1.0, (double)Sent(Proxyer.ConfigForUICmd)["leaf_size"]);
        }

        [Fact]
        public void MelriNexWaitEndsWhenTheHostSpeaks()
        {
            // The receiver exists before the server starts, and its flag starts false.
            var receiver = new SocketReceiver();
            Assert.False(receiver.IsReceived());
            var server = new SocketServer();
            server.startServer();
            try
            {
                // The server listens on the fixed port 5030 on the loopback address.
                using (var client = new System.Net.Sockets.TcpClient("127.0.0.1", 5030))
                {
                    byte[] hello = System.Text.Encoding.UTF8.GetBytes("{}");
                    client.GetStream().Write(hello, 0, hello.Length);
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (!receiver.IsReceived() && watch.ElapsedMilliseconds < 5000) System.Threading.Thread.Sleep(10);
                }
                Assert.True(receiver.IsReceived());
            }
            finally
            {
                // Stopping the server in finally frees the port even when an assertion fails.
                server.stopServer();
            }
        }

        [Fact]
        public void HostJsonTypesEachParameter()
        {
            JObject host = JObject.Parse("{\"pixel_size\": 2.5, \"min_plate_length\": 40, \"force_plane\": true, \"depth_map\": {}}");

            var f = ParameterFactory.CreateParameter(host.Property("pixel_size"), 0.1, 10.7) as Parameter<float>;
            var i = ParameterFactory.CreateParameter(host.Property("min_plate_length"), 1.0, 99.9) as Parameter<int>;
            var b = ParameterFactory.CreateParameter(host.Property("force_plane"), null, null) as Parameter<bool>;
            var other = ParameterFactory.CreateParameter(host.Property("depth_map"), null, null);

            Assert.Equal(2.5f, f.Value);
            Assert.Equal(10.7f, f.MaxVal);
            Assert.Equal(40, i.Value);
            // The int limit 99.9 is expected as 99, so the float limit is cut down, not rounded.
            Assert.Equal(99, i.MaxVal);
            Assert.True(b.Value);
            // A JSON object value is not typed as a parameter and comes back with an empty name.
            Assert.Equal("", other.Name);
            // Values set later are clamped into the limits, for float and int as for double.
            f.Value = 50f;
            i.Value = 0;
            Assert.Equal(10.7f, f.Value);
            // 50 is clamped to the float maximum 10.7, and 0 to the int minimum of 1.
            Assert.Equal(1, i.Value);
        }
    }
}
