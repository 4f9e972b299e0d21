/*
 * Opens a single TCP connection to a local server and sends it JSON commands from button clicks,
 * each followed by a #Vision marker, to start, pause, continue, end and query a rough-locate run.
 * connectServer must succeed first, because until mClient is set sendCmd returns an empty JObject
 * without sending anything. Each click builds its JObject and passes it to sendCmd, which writes
 * it, blocks the UI thread for one reply, cuts off the marker and parses the rest. Any failure is
 * written to the console and also yields an empty JObject.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmTestTcpCmd : Form
    {
        public frmTestTcpCmd()
        {
            InitializeComponent();
        }

        public void showFrm()
        {
            this.Show();
        }

        /// <summary>
        /// Values sent in the Cmd field of each request; the start and full-scan buttons both send
        /// 43.
        /// </summary>
        public const int CMD_StartRoughLocate = 43;
        public const int CMD_GetCurRoughLocateRes = 44;
        public const int CMD_EndRoughLocate = 45;
        public const int CMD_PauseRoughLocate = 46;
        public const int CMD_ContinueRoughLocate = 47;
        
        public bool connectServer()
        {
            try
            {
                // An existing socket is returned at once, so repeated clicks reuse the first
                // connection.
                if (mClient != null) return true;

                // Receive waits up to 10000 ms and send up to 1000 ms; a timeout raises an
                // exception that sendCmd catches.
                mClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
                {
                    ReceiveTimeout = 10000,
                    SendTimeout = 1000,
                };
                //需注意这里的ip和端口要与c#的`TcpListener(127.0.0.1, 5020)`对应
                IPEndPoint serverEP = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 5020);
                mClient.Connect(serverEP);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // On failure the half-made socket is closed and cleared so the next call tries a
                // fresh connection.
                mClient?.Close();
                mClient = null;
                return false;
            }
        }
        private Socket mClient;

        private JObject sendCmd(JObject aSendJson)
        {
            try
            {
                if (mClient == null) return new JObject();
                byte[] buffer = new byte[8192];
                // JObject.ToString gives indented JSON, and #Vision is appended after it, so
                // {"Cmd":46,...} goes out as that text followed by #Vision.
                var strSend = $"{aSendJson}#Vision";
                Console.WriteLine("发送指令：" + strSend);

                var st = Stopwatch.StartNew();
                mClient.Send(System.Text.Encoding.Default.GetBytes(strSend));

                // Decodes as ASCII whatever a single Receive call returns, at most 8192 bytes.
                var strRecv = Encoding.ASCII.GetString(buffer, 0, mClient.Receive(buffer));
                Console.WriteLine($"响应指令{aSendJson["Cmd"]}耗时：{st.ElapsedMilliseconds} ms");

                Console.WriteLine("接受指令：" + strRecv);
                // Only the text before the first #Vision is parsed, and a reply without the marker
                // is parsed whole; text that is not valid JSON ends in the catch.
                return JObject.Parse(getFlagBefore(strRecv, "#Vision"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new JObject();
            }
        }

        /// <summary>
        /// Returns the prefix of all before the first ordinal match of flag, or all unchanged if
        /// flag is absent; for example ("{}#Vision", "#Vision") gives "{}".
        /// </summary>
        string getFlagBefore(string all, string flag)
        {
            int pos = all.IndexOf(flag, StringComparison.Ordinal);
            if (pos < 0)
            {
                return all;
            }
            else
            {
                return all.Substring(0, pos);
            }
        }

        private void btnRoughStart_Click(object sender, EventArgs e)
        {
            // Carries the model path, scan length, start position, workbench and transform arrays,
            // model type and workbench index; the reply from sendCmd is discarded.
            JObject root = new JObject {
                { "Cmd", CMD_StartRoughLocate },
                { "Id", 123 },
                { "Model", @"D:\fsdata\EVVIZA\EvneTo\0804test.obj" },
                { "ScanLength", 100 },
                { "StartPos", 1 },
                { "WorkBench", new JArray { 0, 0, 1, -449.76 } },
                { "Transform", new JArray { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 } },
                { "ModelType", 1 },
                { "WorkbenchIdx", 0 }
            };

            sendCmd(root);
        }

        private void btnRoughPause_Click(object sender, EventArgs e)
        {
            // Pause, continue, end and get-result each send only Cmd, Id and robotIdx 0, and
            // differ only in the command code.
            JObject root = new JObject {
                { "Cmd", CMD_PauseRoughLocate },
                { "Id", 123 },
                { "robotIdx", 0 }
            };
            sendCmd(root);
        }

        private void btnRoughContinue_Click(object sender, EventArgs e)
        {
            JObject root = new JObject {
                { "Cmd", CMD_ContinueRoughLocate },
                { "Id", 123 },
                { "robotIdx", 0 }
            };
            sendCmd(root);
        }

        private void btnRoughEnd_Click(object sender, EventArgs e)
        {
            JObject root = new JObject {
                { "Cmd", CMD_EndRoughLocate },
                { "Id", 123 },
                { "robotIdx", 0 }
            };
            sendCmd(root);
        }

        private void btnRoughGetRes_Click(object sender, EventArgs e)
        {
            JObject root = new JObject {
                { "Cmd", CMD_GetCurRoughLocateRes },
                { "Id", 123 },
                { "robotIdx", 0 }
            };
            sendCmd(root);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            connectServer();
        }

        private void btnScanAll_Click(object sender, EventArgs e)
        {
            // Sends the same fields as the start button with ScanAll set to true added.
            JObject root = new JObject {
                { "Cmd", CMD_StartRoughLocate },
                { "Id", 123 },
                { "Model", @"D:\fsdata\EVVIZA\EvneTo\0804test.obj" },
                { "ScanLength", 100 },
                { "StartPos", 1 },
                { "ScanAll", true},
                { "WorkBench", new JArray { 0, 0, 1, -449.76 } },
                { "Transform", new JArray { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 } },
                { "ModelType", 1 },
                { "WorkbenchIdx", 0 }
            };

            sendCmd(root);
        }
    }
}
