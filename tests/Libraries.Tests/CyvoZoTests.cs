/*
 * Exercises the CyvoZo library through xUnit facts: clamping a value to a NumericUpDown, listing
 * files by suffix, point-in-polygon checks, zip packing, a loopback HTTP server and client, a
 * command-line parser and a log control. File tests write into a fresh folder from newTempDir, so
 * runs never share files. Network tests take a port from freeLoopbackPort before starting the
 * server. Waits on background work go through UiPump.Until, and each test asserts that it returned
 * true before reading the shared state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using CyvoZo;
using Xunit;

namespace Libraries.Tests
{
    public class CyvoZoTests
    {
        private static string newTempDir()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call names a new folder
            // under the temp path; nothing here deletes it afterwards.
            string lDir = Path.Combine(Path.GetTempPath(), "CyvoZo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            return lDir;
        }

        [Fact]
        public void CheckControlValueClampsToTheNumericUpDownRange()
        {
            var lControl = new NumericUpDown { Minimum = 0, Maximum = 10, DecimalPlaces = 1 };
            // 15 lies above Maximum 10 and comes back as 10, -3 lies below Minimum 0 and comes
            // back as 0, and 4.5 is in range and is returned unchanged as a decimal.
            Assert.Equal(10m, bcs.CheckControlValue(15.0, lControl));
            Assert.Equal(0m, bcs.CheckControlValue(-3.0, lControl));
            Assert.Equal(4.5m, bcs.CheckControlValue(4.5, lControl));
        }

        [Fact]
        public void GetFileListFiltersBySuffixAndWalksSubfoldersOnRequest()
        {
            string lDir = newTempDir();
            Directory.CreateDirectory(Path.Combine(lDir, "sub"));
            foreach (string lName in new[] { "a.bmp", "b.txt", Path.Combine("sub", "c.bmp") })
                File.WriteAllText(Path.Combine(lDir, lName), lName);

            // Without the third argument only the top folder is searched, so sub/c.bmp is left out
            // and b.txt fails the suffix.
            Assert.Equal(new[] { Path.Combine(lDir, "a.bmp") }, bcs.getFileList(lDir, ".bmp"));
            Assert.Equal(new[] { Path.Combine(lDir, "a.bmp"), Path.Combine(lDir, "sub", "c.bmp") }, bcs.getFileList(lDir, ".bmp", true));
            // An empty suffix matches both top-level files, a.bmp and b.txt, giving a count of 2.
            Assert.Equal(2, bcs.getFileList(lDir, "").Count);
            // A folder that does not exist yields an empty list rather than an exception.
            Assert.Empty(bcs.getFileList(Path.Combine(lDir, "missing"), ".bmp"));
        }

        [Fact]
        public void IsInPolygonContourTellsInsideFromOutside()
        {
            var lTriangle = new List<PointF> { new PointF(0, 0), new PointF(10, 0), new PointF(0, 10) };
            // Inside the triangle means x + y < 10, so (2, 3) with a sum of 5 is inside and (8, 8)
            // with a sum of 16 is outside.
            Assert.True(bcs.isInPolygonContour(lTriangle, new PointF(2, 3)));
            Assert.False(bcs.isInPolygonContour(lTriangle, new PointF(8, 8)));
            Assert.False(bcs.isInPolygonContour(lTriangle, new PointF(-1, 3)));
            // With no vertices there is no edge to cross, so every point counts as outside.
            Assert.False(bcs.isInPolygonContour(new List<PointF>(), new PointF(0, 0)));
            // The ray from (-0.5, 0) to the right runs through the diamond's corner (1, 0), which
            // must count once.
            var lDiamond = new List<PointF> { new PointF(0, -1), new PointF(1, 0), new PointF(0, 1), new PointF(-1, 0) };
            Assert.True(bcs.isInPolygonContour(lDiamond, new PointF(-0.5f, 0)));
        }

        [Fact]
        public void CompressFilesAndFoldersZipsLooseFilesAtTheRootAndFoldersUnderTheirName()
        {
            string lDir = newTempDir();
            string lFolder = Path.Combine(lDir, "data");
            Directory.CreateDirectory(Path.Combine(lFolder, "inner"));
            File.WriteAllText(Path.Combine(lFolder, "inner", "b.txt"), "b");
            string lFile = Path.Combine(lDir, "a.txt");
            File.WriteAllText(lFile, "a");
            // A file in the folder with the same name as a loose file keeps its own entry.
            File.WriteAllText(Path.Combine(lFolder, "a.txt"), "d");
            string lZip = Path.Combine(lDir, "out.zip");

            bcs.compressFilesAndFolders(lZip, new[] { lFolder }, new[] { lFile });

            using (ZipArchive lArchive = ZipFile.OpenRead(lZip))
            {
                // Separators are turned into '/' and the names are sorted, so the check holds
                // whichever separator or entry order the archive uses.
                var lNames = lArchive.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n).ToList();
                Assert.Equal(new[] { "a.txt", "data/a.txt", "data/inner/b.txt" }, lNames);
            }
            // The relative path checks that no folder named tmpCompress is left in the current
            // directory after packing.
            Assert.False(Directory.Exists("tmpCompress"));
        }

        private static int freeLoopbackPort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so that the server
            // under test can bind that number.
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        [Fact]
        public void HttpServerAnswersAClientPostOnLoopback()
        {
            int lPort = freeLoopbackPort();

            var lServer = new bcsHTTPServer(lPort);
            // The slot receives the request body and the client's port, and it replies to that
            // same client through sendData.
            lServer.setGetCleintStrSlot((aBody, aClientPort) => lServer.sendData("echo:" + aBody, aClientPort));
            Assert.True(lServer.startSever());

            // Post runs on a worker task so that the test can bound the wait to 20 seconds instead
            // of blocking on the call.
            Task<string> lPost = Task.Run(() => bcsHTTPClient.Post($"http://127.0.0.1:{lPort}/", "{\"id\":1}"));
            Assert.True(lPost.Wait(20000), "no reply");
            Assert.Equal("echo:{\"id\":1}", lPost.Result);
        }

        [Fact]
        public void HttpServerJoinsABodySentInPiecesAndDropsClientsThatLeft()
        {
            int lPort = freeLoopbackPort();

            var lServer = new bcsHTTPServer(lPort);
            var lBodies = new List<string>();
            lServer.setGetCleintStrSlot((aBody, aClientPort) => { lock (lBodies) lBodies.Add(aBody); });
            Assert.True(lServer.startSever());

            // The body's 焊 is cut between the two writes.
            byte[] lBody = System.Text.Encoding.UTF8.GetBytes("{\"name\":\"焊缝\"}");
            // The body is 17 UTF-8 bytes, and `{"name":"` takes bytes 0 to 8, so Take(10) ends one
            // byte into the three-byte character that starts at byte 9.
            byte[] lHead = System.Text.Encoding.ASCII.GetBytes($"POST / HTTP/1.1\r\nContent-Length: {lBody.Length}\r\n\r\n");
            using (var lClient = new TcpClient("127.0.0.1", lPort))
            {
                lClient.GetStream().Write(lHead.Concat(lBody.Take(10)).ToArray(), 0, lHead.Length + 10);
                // The pause makes the server read the first piece on its own before the rest of
                // the body arrives.
                System.Threading.Thread.Sleep(300);
                lClient.GetStream().Write(lBody, 10, lBody.Length - 10);
                Assert.True(UiPump.Until(() => { lock (lBodies) return lBodies.Count == 1; }));
            }
            Assert.Equal("{\"name\":\"焊缝\"}", lBodies[0]);

            // Reflection reads the private mReceiveThreads list, because the test needs each
            // connection's entry and their count.
            var lClients = (System.Collections.IList)typeof(bcsHTTPServer).GetField("mReceiveThreads", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(lServer);
            object lLeft = lClients[0];
            // Disposing the TcpClient at the end of the using block must make the first entry
            // report isConnected as false.
            Assert.True(UiPump.Until(() => !(bool)lLeft.GetType().GetMethod("isConnected").Invoke(lLeft, null)));
            using (var lNext = new TcpClient("127.0.0.1", lPort))
                Assert.True(UiPump.Until(() => lClients.Count == 1 && lClients[0] != lLeft));
        }

        [Fact]
        public void CommandParserReadsTheValueAfterAKey()
        {
            var lParser = new TCommandParser();
            lParser.setArgs(new[] { "--port", "5020", "--name", "robot1" });
            Assert.True(lParser.isSet("--port"));
            Assert.Equal("5020", lParser.getValue("--port"));
            Assert.Equal("robot1", lParser.getValue("--name"));
            Assert.False(lParser.isSet("--mode"));
            // A key that was never given reads back as an empty string, not null.
            Assert.Equal("", lParser.getValue("--mode"));
        }

        [Fact]
        public void LogServerShowsAQueuedMessage()
        {
            using (var lForm = new Form())
            {
                var lLogServer = new LogServer { Dock = DockStyle.Fill };
                lForm.Controls.Add(lLogServer);
                // Showing the form creates the window handles for the log control before it is
                // started.
                lForm.Show();
                string lDir = newTempDir();
                string lSaved = Path.Combine(lDir, "log.txt");
                lLogServer.start();
                try
                {
                    // The random id keeps this message apart from any other text in the log.
                    string lId = Guid.NewGuid().ToString("N");
                    bcs.appShowMessage("queued " + lId, 1);
                    Assert.True(UiPump.Until(() =>
                    {
                        // The log is saved again on every poll, because the queued message shows
                        // up only after a delay.
                        lLogServer.saveLogToFile(lSaved);
                        return File.ReadAllText(lSaved).Contains(": queued " + lId);
                    }));
                }
                finally
                {
                    lLogServer.stop();
                }
                // A bare file name saves into the current folder.
                string lCurrent = Environment.CurrentDirectory;
                try
                {
                    // CurrentDirectory is shared by the whole process, so it is restored in
                    // finally even if the save throws.
                    Environment.CurrentDirectory = lDir;
                    lLogServer.saveLogToFile("bare.txt");
                }
                finally
                {
                    Environment.CurrentDirectory = lCurrent;
                }
                Assert.True(File.Exists(Path.Combine(lDir, "bare.txt")));
            }
        }
    }
}
