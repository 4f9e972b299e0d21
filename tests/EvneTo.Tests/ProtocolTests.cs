/*
 * Drives a running EvneTo.exe over its TCP protocol through HostLink and checks the replies family
 * by family: tracking and laser, machine parameters, image and camera, point clouds, calibration,
 * feature scans and posts to the host. ProtocolTests share one two-robot EvneToApp through a
 * collection fixture, so what one test stores in the program, such as machine parameters or
 * hand-eye matrices, is still there for the tests after it. The calibration tests feed robot poses
 * through robotPose.txt in the app's home. They compute the expected results with the same Apply
 * rotation math that builds those poses. CloudScanTests start a fresh one-robot program in each
 * test instead.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ManageCpp;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvneTo.Tests.ProtocolTests;

namespace EvneTo.Tests
{
    /// <summary>
    /// xUnit creates one EvneToApp for this collection and disposes it after the collection's tests
    /// finish, so the program starts only once for all ProtocolTests.
    /// </summary>
    [CollectionDefinition("EvneTo app")]
    public class EvneToAppCollection : ICollectionFixture<EvneToApp>
    {
    }

    /// <summary>
    /// The NC host's TCP protocol on 127.0.0.1:5020, one test per command family, each through a real
    /// socket to the running program.
    /// </summary>
    [Collection("EvneTo app")]
    public class ProtocolTests
    {
        /// <summary>
        /// Row-major 4×4 identity in the 16-value HandEyeMatrix layout: element r*4+3 is row r's
        /// translation, as the Axb test reads it.
        /// </summary>
        private static readonly double[] Identity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        /// <summary>The sensor's mounting on robot 0's flange in the calibration tests (Dx, Dy, Dz, Wx, Wy, Wz).</summary>
        private static readonly double[] Mounting = { 5, -30, 90, 3, -4, 10 };

        /// <summary>
        /// Tests that set poses delete this file in finally, so no pose is left for the next test.
        /// </summary>
        private readonly string mPoseFile;

        public ProtocolTests(EvneToApp aApp)
        {
            // The fixture's Home is the HOME the program runs under, so this file sits in the
            // program's own EvneTo folder.
            mPoseFile = Path.Combine(aApp.Home, "EvneTo", "robotPose.txt");
        }

        /// <summary>
        /// Fields come from the anonymous object's properties; Cmd and Id are set last, so they win
        /// over same-named fields. With no fields, the message is just Cmd and Id.
        /// </summary>
        internal static JObject Cmd(int aCmd, int aId, object aFields = null)
        {
            JObject lMessage = aFields == null ? new JObject() : JObject.FromObject(aFields);
            lMessage["Cmd"] = aCmd;
            lMessage["Id"] = aId;
            return lMessage;
        }

        /// <summary>A point moved by a pose x, y, z, rx, ry, rz (degrees, turned as Rz·Ry·Rx).</summary>
        private static double[] Apply(double[] aPose, double[] aPoint)
        {
            // Angles aPose[3..5] are in degrees: index 0 of lCos and lSin belongs to rx, 1 to ry,
            // and 2 to rz.
            double[] lCos = aPose.Skip(3).Select(v => Math.Cos(v * Math.PI / 180)).ToArray(), lSin = aPose.Skip(3).Select(v => Math.Sin(v * Math.PI / 180)).ToArray();
            // Rows of Rz·Ry·Rx. For example, pose {0,0,0,0,0,90} turns (1,0,0) into (cos 90°, sin
            // 90°, 0), that is (0,1,0): row 0 gives cos90·1, row 1 gives sin90·1, and row 2 gives
            // -sin0 = 0.
            double[,] lRot =
            {
                { lCos[2] * lCos[1], lCos[2] * lSin[1] * lSin[0] - lSin[2] * lCos[0], lCos[2] * lSin[1] * lCos[0] + lSin[2] * lSin[0] },
                { lSin[2] * lCos[1], lSin[2] * lSin[1] * lSin[0] + lCos[2] * lCos[0], lSin[2] * lSin[1] * lCos[0] - lCos[2] * lSin[0] },
                { -lSin[1], lCos[1] * lSin[0], lCos[1] * lCos[0] }
            };
            // Each output coordinate is one rotation row dotted with the point, plus the pose's
            // translation in aPose[0..2].
            return Enumerable.Range(0, 3).Select(r => lRot[r, 0] * aPoint[0] + lRot[r, 1] * aPoint[1] + lRot[r, 2] * aPoint[2] + aPose[r]).ToArray();
        }

        /// <summary>
        /// Gives robot 0 the test mounting and returns the mark: where its sensor sees the middle of
        /// its view (MidZ 150) with the robot at zero.
        /// </summary>
        private static double[] MountSensor(HostLink aLink)
        {
            // Command 13 stores the mounting for robotIdx 0 and must answer true. MidZ 150 is also
            // the depth of the returned mark.
            Assert.True((bool)aLink.Ask(Cmd(13, 90, new
            {
                robotIdx = 0, DeviceType = "BCW500", SN = "SN-CALI", Dx = Mounting[0], Dy = Mounting[1], Dz = Mounting[2], Wx = Mounting[3], Wy = Mounting[4], Wz = Mounting[5],
                Cam2LaserDis = 60, MidZ = 150, MinZ = 100, MaxZ = 200, MidView = 60, MinView = 40, MaxView = 80
            }))["Result"]);
            // With the flange at zero, the mark is the view-centre point (0, 0, 150) rotated by
            // Wx, Wy, Wz (3°, -4°, 10°) and shifted by (5, -30, 90).
            return Apply(Mounting, new double[] { 0, 0, 150 });
        }

        /// <summary>Six flange poses, each turned its own way, at which the sensor sees the mark at a laser-plane point (x, 0, z) of its view.</summary>
        private static double[][] PosesSeeingMark(double[] aMark) => new[]
        {
            new double[] { 0, 150, 180, 0, 0 }, new double[] { -12, 130, 175, 8, 20 }, new double[] { 14, 170, 190, -6, -15 },
            new double[] { 6, 120, 170, -10, 35 }, new double[] { -8, 185, 185, 12, -30 }, new double[] { 10, 145, 178, 5, 60 }
        }.Select(v =>
        {
            // Each row v is a laser-plane point (v[0], 0, v[1]) and a flange rotation v[2..4]. The
            // point is taken through the mounting and then through that rotation alone.
            double[] lTurned = Apply(new double[] { 0, 0, 0, v[2], v[3], v[4] }, Apply(Mounting, new[] { v[0], 0, v[1] }));
            // The translation is the mark minus the turned point, so Apply(pose, Apply(Mounting,
            // point)) lands exactly on the mark. The pose is returned as x, y, z, rx, ry, rz, the
            // layout SetPose writes.
            return new[] { aMark[0] - lTurned[0], aMark[1] - lTurned[1], aMark[2] - lTurned[2], v[2], v[3], v[4] };
        }).ToArray();

        /// <summary>
        /// Round-trip format with the invariant culture keeps every digit and writes '.' as the
        /// decimal separator, whatever the machine's locale.
        /// </summary>
        private void SetPose(double[] aPose) =>
            File.WriteAllText(mPoseFile, string.Join(" ", aPose.Select(v => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture))));

        /// <summary>
        /// Only robotIdx, SN and Dx vary, so a read-back can be matched to its write by SN and Dx.
        /// </summary>
        private static object MachineParams(int aRobotIdx, string aSn, double aDx) => new
        {
            robotIdx = aRobotIdx, DeviceType = "BCW500", SN = aSn, Dx = aDx, Dy = 2, Dz = 3, Wx = 4, Wy = 5, Wz = 6,
            Cam2LaserDis = 7, MidZ = 150, MinZ = 100, MaxZ = 200, MidView = 60, MinView = 40, MaxView = 80
        };

        [Fact]
        public void TrackingAndLaserCommandsAnswerUnderTheirOwnCmd()
        {
            using (var lLink = new HostLink())
            {
                // Two messages in one write reach the server in one read and are both answered.
                lLink.Send(Cmd(4, 1), Cmd(16, 2, new { DutyCycle = 150 }));
                // Replies are picked by Id, so the two answers may arrive in either order.
                Assert.Equal(4, (int)lLink.Reply(1)["Cmd"]);
                Assert.True((bool)lLink.Reply(2)["Result"]);

                JObject lClose = lLink.Ask(Cmd(5, 3));
                Assert.Equal(5, (int)lClose["Cmd"]);
                Assert.True((bool)lClose["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(9, 4))["Result"]);

                // Tracking answers the seam the camera sees (cmd 17) moved by the hand-eye matrix.
                double[] lMatrix = { 1, 0, 0, 10, 0, 1, 0, 20, 0, 0, 1, 30, 0, 0, 0, 1 };
                // This matrix only translates, by (10, 20, 30), so the weld point from command 3
                // must be the camera point from 17 shifted by exactly that.
                Assert.True((bool)lLink.Ask(Cmd(38, 9, new { StadiaMode = (int)TStadiaMode.ms_normal, HandEyeMatrix = lMatrix }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(1, 5, new { EnableCache = false, CacheSize = 0, NeedTrack = true }))["Result"]);
                // The host asks again while the auto exposure started with tracking settles.
                JObject lCamera = null, lWeld = null;
                // Sends 17 and 3 in pairs with fresh Ids 10, 12, …, 58, one pair every 200 ms,
                // until both answer true or 25 rounds are used. The asserts below check the last
                // pair.
                for (int lId = 10; lId < 60 && !(lWeld != null && (bool)lWeld["Result"] && (bool)lCamera["Result"]); lId += 2, Thread.Sleep(200))
                {
                    lLink.Send(Cmd(17, lId), Cmd(3, lId + 1));
                    lCamera = lLink.Reply(lId);
                    lWeld = lLink.Reply(lId + 1);
                }
                Assert.True((bool)lWeld["Result"]);
                // The third argument is a double, so 0.5 is an absolute tolerance.
                Assert.Equal((double)lCamera["X"] + 10, (double)lWeld["X"], 0.5);
                Assert.Equal((double)lCamera["Y"] + 20, (double)lWeld["Y"], 0.5);
                Assert.Equal((double)lCamera["Z"] + 30, (double)lWeld["Z"], 0.5);
                // Without the cache the stop answers with its Result all the same.
                JObject lStop = lLink.Ask(Cmd(2, 7));
                Assert.True((bool)lStop["Result"]);

                Assert.True((bool)lLink.Ask(Cmd(7, 8, new { MenuBar = true, ControlPanel = true, LogForm = true }))["Result"]);
            }
        }

        [Fact]
        public void MachineAndModelCommandsKeepTheirRobotAndClampItsIndex()
        {
            using (var lLink = new HostLink())
            {
                Assert.True((bool)lLink.Ask(Cmd(13, 1, MachineParams(0, "SN-ROBOT1", 1.5)))["Result"]);
                // robotIdx 7 with two robots is the last robot.
                Assert.True((bool)lLink.Ask(Cmd(13, 2, MachineParams(7, "SN-ROBOT2", 2.5)))["Result"]);

                // Reading both robots back by index shows that the write with robotIdx 7 reached
                // robot 1.
                JObject lFirst = lLink.Ask(Cmd(24, 3, new { robotIdx = 0 }));
                Assert.Equal(24, (int)lFirst["Cmd"]);
                Assert.True((bool)lFirst["Result"]);
                Assert.Equal("SN-ROBOT1", (string)lFirst["SN"]);
                Assert.Equal(1.5, (double)lFirst["Dx"]);
                Assert.Equal(80, (double)lFirst["MaxView"]);
                Assert.Equal("SN-ROBOT2", (string)lLink.Ask(Cmd(24, 4, new { robotIdx = 1 }))["SN"]);

                // A message longer than one 1024-byte read, with a Chinese character across the
                // read boundary, keeps its text.
                var lLong = new JObject { ["Pad"] = "" };
                // Pad is created first and Merge appends the command fields after it, so the
                // padding comes before SN in the serialized text that Send writes.
                lLong.Merge(Cmd(13, 10, MachineParams(0, "焊缝传感器", 1.5)));
                // Pad grows by one x until exactly 1023 bytes come before '焊'. That character
                // takes three UTF-8 bytes, 1023 to 1025 counting from zero, so a 1024-byte read
                // ends after its first byte.
                while (Encoding.UTF8.GetByteCount(lLong.ToString().Substring(0, lLong.ToString().IndexOf('焊'))) < 1023)
                    lLong["Pad"] = (string)lLong["Pad"] + "x";
                Assert.True((bool)lLink.Ask(lLong)["Result"]);
                // Command 24 with no robotIdx reads back the SN just written for robot 0.
                Assert.Equal("焊缝传感器", (string)lLink.Ask(Cmd(24, 11))["SN"]);

                Assert.True((bool)lLink.Ask(Cmd(22, 5, new { Key = "tcpBoolParam", Value = true }))["Result"]);
                Assert.False((bool)lLink.Ask(Cmd(15, 6, new { ModelId = 11 }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(15, 7, new { ModelId = 3 }))["Result"]);
                Assert.Equal(181, (int)lLink.Ask(Cmd(181, 8))["Cmd"]);

                JObject lFit = lLink.Ask(Cmd(23, 9, new { ThresVal = 0.5, DataCnt = 3, X0 = 0, Y0 = 0, Z0 = 0, X1 = 1, Y1 = 2, Z1 = 3, X2 = 2, Y2 = 4, Z2 = 6 }));
                Assert.True((bool)lFit["Result"]);
                // The third argument 3 is an int, so xUnit rounds both values to three decimals
                // before comparing. The points lie on direction (1, 2, 3) from z 0 to z 6, so the
                // ends differ by 6 in z.
                Assert.Equal(6, Math.Abs((double)lFit["EndZ"] - (double)lFit["StartZ"]), 3);
            }
        }

        [Fact]
        public void ImageAndCameraCommandsAnswer()
        {
            using (var lLink = new HostLink())
            {
                // Only a positive width and height are checked for 14, not the 300 by 200 region
                // set here.
                Assert.True((bool)lLink.Ask(Cmd(10, 1, new { X = 11, Y = 12, Width = 300, Height = 200 }))["Result"]);
                JObject lSize = lLink.Ask(Cmd(14, 2));
                Assert.True((bool)lSize["Result"]);
                Assert.True((int)lSize["Width"] > 0 && (int)lSize["Height"] > 0);

                Assert.True((bool)lLink.Ask(Cmd(421, 3, new { IlluminationLevel = 1 }))["Result"]);
                // Without its value field, 421 answers false; 42 is checked the same way, first
                // without CameraGamma and then with it.
                Assert.False((bool)lLink.Ask(Cmd(421, 4))["Result"]);
                Assert.False((bool)lLink.Ask(Cmd(42, 5))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(42, 6, new { CameraGamma = 30 }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(48, 7, new { GevSCPD = 100 }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(39, 8, new { NeedReturn = true }))["Result"]);

                // Each command gets Id 10 + Cmd, so the six Ids 21, 121, 27, 181, 182 and 28 stay
                // distinct.
                foreach (int lCmd in new[] { 11, 111, 17, 171, 172, 18 })
                    Assert.Equal(lCmd, (int)lLink.Ask(Cmd(lCmd, 10 + lCmd))["Cmd"]);
            }
        }

        [Fact]
        public void PointCloudCommandsAnswerEveryDetectBranch()
        {
            using (var lLink = new HostLink())
            {
                Assert.True((bool)lLink.Ask(Cmd(19, 1))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(46, 2))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(47, 3))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(20, 4))["Result"]);

                // Every CloudType branch answers (arbitrary curves, 5, and butt weld, 6, in
                // CloudScanTests); the Cylinder2Plane (3) and runway (2) branches answer false when
                // only CircleR is missing, and unknown types (8, 12) false.
                var lGeom = new { GeomInfo = new { SidePlaneVec = new[] { 0, 0, 1 }, BottomPlaneVec = new[] { 0, 0, 1 }, IntersectionPoint = new[] { 0, 0, 0 }, SideWeldLineEndPos = new[] { 1, 0, 0 }, BottomWeldLineEndPos = new[] { 0, 1, 0 }, CircleCenter = new[] { 0, 0, 0 } } };
                // Each type gets Id 100 + type. Only types 2, 3, 8 and 12 have their Result
                // checked; the others only need to answer under Cmd 21.
                foreach (int lType in new[] { 0, 1, 2, 3, 4, 7, 8, 9, 10, 11, 12 })
                {
                    JObject lMessage = Cmd(21, 100 + lType, lGeom);
                    lMessage["CloudType"] = lType;
                    lMessage["ScanType"] = 0;
                    lMessage["HoleType"] = 0;
                    JObject lReply = lLink.Ask(lMessage);
                    Assert.Equal(21, (int)lReply["Cmd"]);
                    if (lType == 2 || lType == 3 || lType == 8 || lType == 12)
                        Assert.False((bool)lReply["Result"], $"CloudType {lType}");
                }

                // A three-plane detection with its hints starts, and 211 answers with its result.
                JObject lDetect = Cmd(21, 5, new
                {
                    CloudType = 0, ScanType = 0, HoleType = 0,
                    StartPos = new[] { 0, 0, 0 }, StartPosReal = new[] { 0, 0, 0 },
                    EndPos1 = new[] { 100, 0, 0 }, EndPos2 = new[] { 0, 100, 0 }, EndPos3 = new[] { 0, 0, 100 },
                    NormalVec1 = new[] { 1, 0, 0 }, NormalVec2 = new[] { 0, 1, 0 }, NormalVec3 = new[] { 0, 0, 1 }
                });
                // The start reply echoes CloudType 0. The 211 query below waits up to 30 s instead
                // of HostLink's 15 s default.
                JObject lStarted = lLink.Ask(lDetect);
                Assert.True((bool)lStarted["Result"]);
                Assert.Equal(0, (int)lStarted["CloudType"]);
                Assert.Equal(0, (int)lLink.Ask(Cmd(211, 6), 30000)["CloudType"]);

                // A handler that throws (CloudType missing) leaves the request unanswered; the link
                // still serves the next one.
                lLink.Send(Cmd(21, 7));
                // TryReply gives null after 1.5 s instead of failing, which is how a missing
                // answer is asserted.
                Assert.Null(lLink.TryReply(7, 1500));
                // Showing a cloud (55) is not answered either.
                lLink.Send(Cmd(55, 11, new { FileName = Path.Combine(Path.GetTempPath(), "no-such-cloud.pcd") }));
                Assert.Null(lLink.TryReply(11, 1500));
                // Command 56 answering under its own Cmd shows the link still serves after the two
                // unanswered requests.
                Assert.Equal(56, (int)lLink.Ask(Cmd(56, 8))["Cmd"]);

                Assert.True((bool)lLink.Ask(Cmd(631, 9, new { ScanSpeed = 100 }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(632, 10))["Result"]);
            }
        }

        [Fact]
        public void CalibrationCommandsKeepTheHandEyeMatrixAndTimeStampOffset()
        {
            using (var lLink = new HostLink())
            {
                // Turns x onto y (90° about z) and shifts by (10, 20, 30), so a read-back equal to
                // it can't be the identity or the tracking test's matrix.
                double[] lMatrix = { 0, -1, 0, 10, 1, 0, 0, 20, 0, 0, 1, 30, 0, 0, 0, 1 };
                Assert.True((bool)lLink.Ask(Cmd(38, 1, new { robotIdx = 1, StadiaMode = (int)TStadiaMode.ms_normal, HandEyeMatrix = lMatrix }))["Result"]);
                // Command 40 with the same robotIdx and StadiaMode must return all 16 values just
                // stored.
                JObject lRead = lLink.Ask(Cmd(40, 2, new { robotIdx = 1, StadiaMode = (int)TStadiaMode.ms_normal }));
                Assert.Equal(lMatrix, lRead["HandEyeMatrix"].Select(v => (double)v).ToArray());
                // A HandEyeMatrix with one value instead of 16 is refused.
                Assert.False((bool)lLink.Ask(Cmd(38, 3, new { HandEyeMatrix = new[] { 1.0 } }))["Result"]);

                foreach (int lCmd in new[] { 41, 57, 58, 59 })
                    Assert.Equal(lCmd, (int)lLink.Ask(Cmd(lCmd, 10 + lCmd), 30000)["Cmd"]);

                // 49 with only X is refused; with a point and a direction it is accepted.
                Assert.False((bool)lLink.Ask(Cmd(49, 100, new { X = 0 }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(49, 101, new { X = 0, Y = 0, Z = 0, DirectionX = 1, DirectionY = 0, DirectionZ = 0 }))["Result"]);
                foreach (int lCmd in new[] { 50, 51, 501, 511, 52, 541 })
                    Assert.Equal(lCmd, (int)lLink.Ask(Cmd(lCmd, 100 + lCmd))["Cmd"]);
                // The CorrectionResult 7 stored by 53 for robot 1 is what 54 must return for robot
                // 1.
                Assert.True((bool)lLink.Ask(Cmd(53, 102, new { CorrectionResult = 7, robotIdx = 1 }))["Result"]);
                Assert.Equal(7, (int)lLink.Ask(Cmd(54, 103, new { robotIdx = 1 }))["CorrectionResult"]);
            }
        }

        [Fact]
        public void AutoAxbCalibrationOfScansOverTheMarkGivesTheMounting()
        {
            using (var lLink = new HostLink())
            {
                // Fixes robot 0's mounting and gives the program the mark as the fixed point FX,
                // FY, FZ through command 25.
                double[] lMark = MountSensor(lLink);
                Assert.True((bool)lLink.Ask(Cmd(25, 1, new { FX = lMark[0], FY = lMark[1], FZ = lMark[2] }))["Result"]);
                double[][] lPoses = PosesSeeingMark(lMark);
                try
                {
                    // The pose file is written before commands 26 and 27, so each scan pairs with
                    // that pose. Ids 10+2i and 11+2i never repeat across the six rounds.
                    for (int i = 0; i < lPoses.Length; i++)
                    {
                        SetPose(lPoses[i]);
                        Assert.True((bool)lLink.Ask(Cmd(26, 10 + 2 * i))["Result"]);
                        Assert.True((bool)lLink.Ask(Cmd(27, 11 + 2 * i))["Result"]);
                        if (i == 2)
                        {
                            // Three scans are too few for the matrix and for the data.
                            Assert.False((bool)lLink.Ask(Cmd(28, 2))["Result"]);
                            Assert.False((bool)lLink.Ask(Cmd(281, 3))["Result"]);
                        }
                    }
                    // A scan the host ends with AbnormalStop, sent as a JSON boolean, is not filed.
                    Assert.True((bool)lLink.Ask(Cmd(26, 30))["Result"]);
                    // The pose file still holds the sixth pose here; AbnormalStop keeps this
                    // seventh scan out, so DataCnt stays 6.
                    Assert.True((bool)lLink.Ask(Cmd(27, 31, new { AbnormalStop = true }))["Result"]);
                }
                finally
                {
                    // Deleted even when an assert fails, so no pose is left for the other tests.
                    File.Delete(mPoseFile);
                }
                // DataCnt 6 counts one record for each pose, with the aborted seventh scan left
                // out.
                Assert.Equal(6, (int)lLink.Ask(Cmd(281, 4))["DataCnt"]);
                JObject lReply = lLink.Ask(Cmd(28, 5));
                Assert.True((bool)lReply["Result"]);
                // Row-major: lX[r*4..r*4+2] is rotation row r and lX[r*4+3] its translation.
                double[] lX = lReply["HandEyeMatrix"].Select(v => (double)v).ToArray();
                // The matrix takes camera points where the mounting does.
                foreach (double[] lPoint in new[] { new double[] { 0, 0, 0 }, new double[] { 50, 0, 0 }, new double[] { 0, 50, 0 }, new double[] { 0, 0, 50 } })
                {
                    // The origin fixes the translation, and the points 50 mm along each axis fix
                    // the three rotation columns. Matching Apply(Mounting, p) within 0.5 mm at all
                    // four therefore means the whole mounting was recovered.
                    double[] lWant = Apply(Mounting, lPoint);
                    for (int r = 0; r < 3; r++)
                        Assert.Equal(lWant[r], lX[r * 4] * lPoint[0] + lX[r * 4 + 1] * lPoint[1] + lX[r * 4 + 2] * lPoint[2] + lX[r * 4 + 3], 0.5);
                }
            }
        }

        [Fact]
        public void AutoAxxbScansFileTheMarkAsSeenThroughTheMounting()
        {
            using (var lLink = new HostLink())
            {
                double[] lMark = MountSensor(lLink);
                // Command 34 starts this collection. Unlike the Axb test, no mark coordinates are
                // sent.
                Assert.True((bool)lLink.Ask(Cmd(34, 1))["Result"]);
                double[][] lPoses = PosesSeeingMark(lMark);
                try
                {
                    for (int i = 0; i < lPoses.Length; i++)
                    {
                        SetPose(lPoses[i]);
                        // 35 and 36 bracket each scan, as 26 and 27 do in the Axb test, with the
                        // pose file written first.
                        Assert.True((bool)lLink.Ask(Cmd(35, 10 + 2 * i))["Result"]);
                        Assert.True((bool)lLink.Ask(Cmd(36, 11 + 2 * i))["Result"]);
                    }
                }
                finally
                {
                    File.Delete(mPoseFile);
                }
                // Each record in Data holds the robot pose Mcs and the camera point Cam that the
                // scan filed.
                JObject lReply = lLink.Ask(Cmd(37, 2));
                Assert.True((bool)lReply["Result"]);
                Assert.Equal(6, (int)lReply["DataCnt"]);
                for (int i = 0; i < lPoses.Length; i++)
                {
                    // Each record's camera point, through the mounting and its robot pose, is the mark.
                    double[] lPose = lReply["Data"][i]["Mcs"].Select(v => (double)v).ToArray();
                    // Cam is taken through the mounting into the flange frame, then through the
                    // record's pose. All six records must meet at the mark within 0.5 mm.
                    double[] lSeen = Apply(lPose, Apply(Mounting, lReply["Data"][i]["Cam"].Select(v => (double)v).ToArray()));
                    for (int r = 0; r < 3; r++)
                        Assert.Equal(lMark[r], lSeen[r], 0.5);
                }
            }
        }

        [Fact]
        public void FeatureScanRoughLocateThirdCameraAndDeviceTestAnswer()
        {
            using (var lLink = new HostLink())
            {
                // 29 with no groove fields answers false. 30 and 31 are still answered, each given
                // 30 s.
                Assert.False((bool)lLink.Ask(Cmd(29, 1))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(30, 2), 30000)["Result"]);
                Assert.Equal(31, (int)lLink.Ask(Cmd(31, 3), 30000)["Cmd"]);
                Assert.Equal(33, (int)lLink.Ask(Cmd(33, 4, new { TopPt = new[] { 0, 0, 0 } }))["Cmd"]);

                Assert.False((bool)lLink.Ask(Cmd(43, 5))["Result"]);
                Assert.Equal(45, (int)lLink.Ask(Cmd(45, 6))["Cmd"]);
                // Only the presence of ErrorCode is checked, not its value.
                Assert.NotNull(lLink.Ask(Cmd(44, 7))["ErrorCode"]);
                Assert.False((bool)lLink.Ask(Cmd(601, 8))["Result"]);
                Assert.Equal(602, (int)lLink.Ask(Cmd(602, 9))["Cmd"]);
                Assert.Equal(62, (int)lLink.Ask(Cmd(62, 10))["Cmd"]);

                Assert.True((bool)lLink.Ask(Cmd(60, 11))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(616, 12, new { IsPause = true }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(616, 13, new { IsPause = false }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(61, 14))["Result"]);
                // A matrix stored with 612 must be read back unchanged by 613.
                Assert.True((bool)lLink.Ask(Cmd(612, 15, new { HandEyeMatrix = Identity }))["Result"]);
                Assert.Equal(Identity, lLink.Ask(Cmd(613, 16))["HandEyeMatrix"].Select(v => (double)v).ToArray());
                // Here Id equals Cmd (611, 615); neither collides with this test's other Ids, 1 to
                // 21.
                foreach (int lCmd in new[] { 611, 615 })
                    Assert.Equal(lCmd, (int)lLink.Ask(Cmd(lCmd, lCmd))["Cmd"]);
                Assert.True((bool)lLink.Ask(Cmd(614, 17, new { IsOpen = true }))["Result"]);
                Assert.True((bool)lLink.Ask(Cmd(614, 18, new { IsOpen = false }))["Result"]);

                // 998 accepts ReadType "devi" and refuses any other value.
                Assert.True((bool)lLink.Ask(Cmd(998, 19, new { ReadType = "devi" }))["Result"]);
                Assert.False((bool)lLink.Ask(Cmd(998, 20, new { ReadType = "other" }))["Result"]);

                // An unknown Cmd gets no reply.
                lLink.Send(Cmd(12345, 21));
                // Nothing may come back under Id 21 within 1.5 s.
                Assert.Null(lLink.TryReply(21, 1500));
            }
        }

        [Fact]
        public void HostPostsCarryTheVisionFieldAndVisionMode()
        {
            // Listens on the host prefix so the program's JSON-RPC posts reach this test. Each
            // post is answered here by hand.
            var lListener = new HttpListener();
            lListener.Prefixes.Add("http://localhost:5060/");
            lListener.Start();
            try
            {
                using (var lLink = new HostLink())
                {
                    // Robot 1 gets Dx 4.25, which the post must carry at params[13].
                    lLink.Ask(Cmd(13, 1, MachineParams(1, "SN-FIELD", 4.25)));
                    // The accept is started before command 38 is sent, so the wait below covers
                    // the whole post.
                    Task<HttpListenerContext> lPost = lListener.GetContextAsync();
                    // Sent without waiting; the reply under Id 2 is collected only after the post
                    // has been answered.
                    lLink.Send(Cmd(38, 2, new { robotIdx = 1, StadiaMode = (int)TStadiaMode.ms_normal, HandEyeMatrix = Identity }));
                    Assert.True(lPost.Wait(15000), "no post to the host");
                    HttpListenerContext lContext = lPost.Result;
                    string lBody;
                    using (var lReader = new StreamReader(lContext.Request.InputStream, Encoding.UTF8))
                        lBody = lReader.ReadToEnd();
                    byte[] lAnswer = Encoding.UTF8.GetBytes("{\"jsonrpc\":\"2.0\",\"id\":0,\"result\":true}");
                    lContext.Response.OutputStream.Write(lAnswer, 0, lAnswer.Length);
                    lContext.Response.Close();

                    Assert.Equal("/fsNc", lContext.Request.Url.AbsolutePath);
                    JObject lRpc = JObject.Parse(lBody);
                    Assert.Equal("2.0", (string)lRpc["jsonrpc"]);
                    // Two robots: the field goes out per arm, here the second.
                    Assert.Equal("SetVisionFieldArm2", (string)lRpc["method"]);
                    // 12 laser-plane corner values, the valid flag, 15 mechanical values (Dx first).
                    JArray lParams = (JArray)lRpc["params"];
                    // 28 = 12 corner values at indices 0–11, the valid flag at 12, then 15
                    // mechanical values starting with Dx at 13.
                    Assert.Equal(28, lParams.Count);
                    Assert.True((bool)lParams[12]);
                    Assert.Equal(4.25, (double)lParams[13]);
                    Assert.True((bool)lLink.Reply(2)["Result"]);

                    // A switch of the view range tells the host the new vision mode.
                    lPost = lListener.GetContextAsync();
                    // Switching to ms_box must post UpdateVisionMode; both the post and the reply
                    // to Id 3 are given 30 s.
                    lLink.Send(Cmd(41, 3, new { StadiaMode = (int)TStadiaMode.ms_box }));
                    Assert.True(lPost.Wait(30000), "no post to the host");
                    using (var lReader = new StreamReader(lPost.Result.Request.InputStream, Encoding.UTF8))
                        lRpc = JObject.Parse(lReader.ReadToEnd());
                    // Answered with no body; only the request is checked.
                    lPost.Result.Response.Close();
                    Assert.Equal("UpdateVisionMode", (string)lRpc["method"]);
                    Assert.Equal("[0,\"LowStadia\"]", lRpc["params"].ToString(Newtonsoft.Json.Formatting.None));
                    Assert.True((bool)lLink.Reply(3, 30000)["Result"]);
                }
            }
            finally
            {
                // Closing in finally frees the prefix even when an assert fails.
                lListener.Close();
            }
        }
    }

    /// <summary>
    /// The host's point-cloud scans through a program of one robot, whose laser box port is bound
    /// at start, so that the scans see the laser stripe.
    /// </summary>
    public class CloudScanTests
    {
        /// <summary>The points of an ASCII .pcd the program saved.</summary>
        private static double[][] ReadPcd(string aFile) => File.ReadAllText(aFile).Split(new[] { "DATA ascii\n" }, StringSplitOptions.None)[1]
            .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();

        /// <summary>
        /// A point counts as in the cloud when some cloud point matches its x, y and z each within
        /// 0.001. Only aPoint[0..2] are compared, so a pose with angles can be passed as it is.
        /// </summary>
        private static bool InCloud(double[][] aCloud, JToken aPoint) => aCloud.Any(q => Enumerable.Range(0, 3).All(i => Math.Abs(q[i] - (double)aPoint[i]) < 1e-3));

        [Fact]
        public void CloudDetectionsTakeTheSeamFromTheCollectedCloud()
        {
            // A fresh one-robot program, so no cloud has been collected yet and the first
            // butt-weld detection has nothing to find.
            using (new EvneToApp(1))
            using (var lLink = new HostLink())
            {
                // Before any collection the butt-weld detection finds nothing.
                Assert.True((bool)lLink.Ask(Cmd(21, 1, new { CloudType = 6, CadWeldParam = new[] { new { Param = new[] { 0, 0, 150, 0, 0, 0 } } } }))["Result"]);
                JObject lNone = lLink.Ask(Cmd(211, 2));
                Assert.Equal(6, (int)lNone["CloudType"]);
                Assert.False((bool)lNone["Result"]);

                // The cloud is gathered between 19 and 20, one second apart. 56 then names the
                // folder whose cloud.pcd is read below.
                Assert.True((bool)lLink.Ask(Cmd(19, 3))["Result"]);
                Thread.Sleep(1000);
                Assert.True((bool)lLink.Ask(Cmd(20, 4, new { PointCloudReconstruction = 1 }))["Result"]);
                double[][] lCloud = ReadPcd(Path.Combine((string)lLink.Ask(Cmd(56, 5))["CurPointCloudDir"], "cloud.pcd"));
                // lA and lB, the first and middle cloud points, anchor the seam points given to
                // the detections.
                double[] lA = lCloud[0], lB = lCloud[lCloud.Length / 2];

                // The weld line's points move onto the cloud within 10 mm, keeping their angles; a
                // point far from the cloud is not found.
                var lLine = new[] { new[] { lA[0] + 3, lA[1], lA[2] - 3, 1, 2, 3 }, new[] { lB[0] - 2, lB[1] + 2, lB[2], 4, 5, 6 }, new double[] { 900, 900, 900, 0, 0, 0 } };
                // lA's point is about 4.2 mm off the cloud (3 and -3) and lB's about 2.8 mm (-2
                // and 2), both within 10 mm. The point at 900 is not found, which leaves WeldCnt
                // at 2.
                Assert.True((bool)lLink.Ask(Cmd(21, 6, new { CloudType = 6, CadWeldParam = lLine.Select(aParam => new { Param = aParam }) }))["Result"]);
                JObject lButt = lLink.Ask(Cmd(211, 7));
                Assert.True((bool)lButt["Result"]);
                Assert.Equal(2, (int)lButt["WeldCnt"]);
                Assert.All(lButt["WeldParam"], aWeld => Assert.True(InCloud(lCloud, aWeld["Param"])));
                // The second found point keeps the angles 4, 5, 6 it was given with.
                Assert.Equal(new double[] { 4, 5, 6 }, lButt["WeldParam"][1]["Param"].Skip(3).Select(v => (double)v));

                // The curve's points: each found on the cloud, with the face normal and the
                // direction on to the next point.
                var lCurve = new { CloudType = 5, GeomInfo = new { ProjectFaceVec = new[] { 0, 1, 0 }, ModelType = 0, ControlPnts = new[] { new[] { lA[0] + 1, lA[1], lA[2] + 1 }, new[] { lB[0], lB[1] + 2, lB[2] } } } };
                // The control points lie about 1.4 mm (1 and 1) and 2 mm (2 in y) off the cloud.
                Assert.True((bool)lLink.Ask(Cmd(21, 8, lCurve))["Result"]);
                JObject lCurves = lLink.Ask(Cmd(211, 9));
                Assert.Equal(5, (int)lCurves["CloudType"]);
                Assert.True((bool)lCurves["Result"]);
                Assert.Equal(2, lCurves["ScanPos"].Count());
                Assert.All(lCurves["ScanPos"], aPoint => Assert.True(InCloud(lCloud, aPoint)));
                Assert.Equal(new double[] { 0, 1, 0 }, lCurves["ScanPos"][0].Skip(3).Take(3).Select(v => (double)v));
            }
        }

        [Fact]
        public void GrooveScanFindsTheGrooveRootsAlongTheHostsGroove()
        {
            using (new EvneToApp(1))
            using (var lLink = new HostLink())
            {
                // A scan along the host's groove from start to end point, at aZ mm from the sensor.
                JObject Scan(int aId, int aZ)
                {
                    // The section is a V 20 mm wide at the top, 8 mm deep, with a 2 mm flat root.
                    // The path runs 120 mm along x at height aZ.
                    var lAux = new { FlangeLocEuler = new { loc = new[] { 0, 0, 0 }, euler = new[] { 0, 0, 0 } }, SectionPnts = new[] { new[] { -10, 0, 0 }, new[] { -1, 0, -8 }, new[] { 1, 0, -8 }, new[] { 10, 0, 0 } }, startPnt = new[] { -60, 0, aZ }, endPnt = new[] { 60, 0, aZ } };
                    // 29 takes the groove hints, 30 follows a second later and 31 returns the
                    // result with ResDir. Each is given 60 s, and a call uses Ids aId to aId + 2.
                    Assert.True((bool)lLink.Ask(Cmd(29, aId, new { WeldType = 1, GrooveAuxPnt = lAux }), 60000)["Result"]);
                    Thread.Sleep(1000);
                    Assert.True((bool)lLink.Ask(Cmd(30, aId + 1), 60000)["Result"]);
                    return lLink.Ask(Cmd(31, aId + 2), 60000);
                }

                // The simulated V groove's root lies 150 mm from the sensor (the middle of its view), across the view: each
                // profile's root is a cloud point at the V's tip, the cloud's least z.
                JObject lRes = Scan(1, 150);
                Assert.True((bool)lRes["Result"]);
                double[][] lCloud = ReadPcd(Path.Combine((string)lRes["ResDir"], "cloud.pcd"));
                double[][] lRoots = ReadPcd(Path.Combine((string)lRes["ResDir"], "groove.pcd"));
                Assert.NotEmpty(lRoots);
                // Each root must be an actual cloud point and lie within 1 mm of the cloud's
                // lowest z.
                Assert.All(lRoots, aRoot => Assert.True(InCloud(lCloud, new JArray(aRoot)) && Math.Abs(aRoot[2] - lCloud.Min(q => q[2])) < 1));

                // Along a groove the cloud does not show, nothing is found.
                Assert.False((bool)Scan(10, 300)["Result"]);
            }
        }
    }
}
