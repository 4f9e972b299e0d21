using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvneTo.Tests
{
    /// <summary>
    /// EvneTo.exe started the README's way (Mono, two robots) with a home folder of its own, so its
    /// base folder and log start empty and config2.json holds the defaults with each robot's laser
    /// box bound to its port. It serves the host's TCP protocol on 127.0.0.1:5020 as long as it runs.
    /// </summary>
    public class EvneToApp : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "evneto-tcp-" + Guid.NewGuid().ToString("N"));
        public readonly Process Process;
        private readonly StringBuilder mOutput = new StringBuilder();

        public EvneToApp() : this(2)
        {
        }

        /// <param name="aLineScanCamera">The line-scan camera the stand-in vision core has fitted (Hik, SSZN or None); null keeps its default.</param>
        internal EvneToApp(int aDeviceNum, string aLineScanCamera = null)
        {
            Directory.CreateDirectory(Path.Combine(Home, "EvneTo"));
            // Bound as the binding page leaves a machine with several robots (one robot binds itself).
            TConfig.saveToFile(new TConfig(aDeviceNum) { comPortName = Enumerable.Range(1, aDeviceNum).Select(i => "COM" + i).ToArray() }, Path.Combine(Home, "EvneTo"));
            if (aLineScanCamera != null)
                File.WriteAllText(Path.Combine(Home, "EvneTo", "lineScanCamera.txt"), aLineScanCamera);
            string lExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvneTo.exe");
            var lInfo = new ProcessStartInfo("mono", $"\"{lExe}\" --max-device-num {aDeviceNum}") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            lInfo.EnvironmentVariables["HOME"] = Home;
            lInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process = Process.Start(lInfo);
            Process.OutputDataReceived += (s, e) => { lock (mOutput) mOutput.AppendLine(e.Data); };
            Process.ErrorDataReceived += (s, e) => { lock (mOutput) mOutput.AppendLine(e.Data); };
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();

            // The server is this process's when the machine parameters it reads, written back
            // unchanged, land in the sensor-head file under this home.
            for (var lWatch = Stopwatch.StartNew(); lWatch.Elapsed < TimeSpan.FromSeconds(60) && !Process.HasExited; Thread.Sleep(200))
            {
                try
                {
                    using (var lLink = new HostLink())
                    {
                        JObject lParams = lLink.Ask(new JObject { ["Cmd"] = 24, ["Id"] = 1 });
                        lParams["Cmd"] = 13;
                        lParams["Id"] = 2;
                        lParams["Cam2LaserDis"] = lParams["CamToLaserDis"];
                        lLink.Ask(lParams);
                        Assert.True(Directory.GetFiles(Path.Combine(Home, "EvneTo"), "sensorHead0*").Length > 0, "port 5020 is held by another process");
                        return;
                    }
                }
                catch (SocketException)
                {
                }
            }
            if (Process.HasExited)
                Process.WaitForExit();
            string lState = Process.HasExited ? $"exit {Process.ExitCode}" : "running";
            Dispose();
            throw new TimeoutException($"EvneTo did not answer on 127.0.0.1:5020 ({lState}):\n" + mOutput);
        }

        public void Dispose()
        {
            if (!Process.HasExited)
                Process.Kill();
            Process.WaitForExit(10000);
            Process.Dispose();
            try
            {
                Directory.Delete(Home, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// The host's side of the TCP link: JSON messages ending in "#Vision" out, replies collected and
    /// picked by Id (handlers run on pool threads, so replies can come in any order).
    /// </summary>
    internal sealed class HostLink : IDisposable
    {
        private readonly TcpClient mClient = new TcpClient();
        private readonly List<JObject> mReplies = new List<JObject>();
        private string mPending = "";

        public HostLink()
        {
            mClient.Connect("127.0.0.1", 5020);
        }

        public void Send(params JObject[] aMessages)
        {
            byte[] lBytes = Encoding.UTF8.GetBytes(string.Concat(aMessages.Select(m => m.ToString() + "#Vision")));
            mClient.GetStream().Write(lBytes, 0, lBytes.Length);
        }

        public JObject Ask(JObject aMessage, int aTimeoutMs = 15000)
        {
            Send(aMessage);
            return Reply((int)aMessage["Id"], aTimeoutMs);
        }

        public JObject Reply(int aId, int aTimeoutMs = 15000)
        {
            JObject lReply = TryReply(aId, aTimeoutMs);
            Assert.True(lReply != null, $"no reply to Id {aId}");
            return lReply;
        }

        public JObject TryReply(int aId, int aTimeoutMs)
        {
            var lWatch = Stopwatch.StartNew();
            while (true)
            {
                JObject lFound = mReplies.FirstOrDefault(r => (int)r["Id"] == aId);
                if (lFound != null)
                {
                    mReplies.Remove(lFound);
                    return lFound;
                }
                if (lWatch.ElapsedMilliseconds > aTimeoutMs)
                    return null;
                read();
            }
        }

        private void read()
        {
            var lBuffer = new byte[65536];
            if (!mClient.Client.Poll(100000, SelectMode.SelectRead))
                return;
            int lCount = mClient.Client.Receive(lBuffer);
            if (lCount == 0)
            {
                Thread.Sleep(50);
                return;
            }
            mPending += Encoding.UTF8.GetString(lBuffer, 0, lCount);
            int lEnd;
            while ((lEnd = mPending.IndexOf("#Vision", StringComparison.Ordinal)) >= 0)
            {
                mReplies.Add(JObject.Parse(mPending.Substring(0, lEnd)));
                mPending = mPending.Substring(lEnd + "#Vision".Length);
            }
        }

        public void Dispose() => mClient.Close();
    }
}
