/*
 * Starts a real TcpServer on a free loopback port with a MessageHandler and talks to it through a
 * TcpClient, with each message and reply framed by a trailing #dgttwin. It checks that a non-JSON
 * message shows up in the kernel's NC log behind the localized invalid-message prefix. It also
 * checks that a status query for an unknown task id is answered with status 1. The server is
 * stopped in finally, so the port is released even when an assert fails.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DigitalTwin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DigitalTwin.Tests
{
    /// <summary>
    /// The #dgttwin protocol through the loopback TcpServer with the MessageHandler MainWindow
    /// registers. Only the queries answered on the handler thread run here: every other command
    /// first asks MainWindow (WPF) whether it is busy.
    /// </summary>
    public class MessageHandlerTests
    {
        /// <summary>
        /// Port 0 lets the OS choose; the number is read from the bound endpoint and the listener
        /// is released so TcpServer can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // TcpServer starts its listener on a thread of its own: connect once it accepts, for at most 5 s.
        private static TcpClient Connect(int port)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var client = new TcpClient();
                try
                {
                    // Only SocketExceptions within the first 5000 ms are caught; after that the
                    // filter is false and the exception reaches the test.
                    client.Connect(IPAddress.Loopback, port);
                    return client;
                }
                catch (SocketException) when (watch.ElapsedMilliseconds < 5000)
                {
                    // A TcpClient whose connect failed is closed, and a new one is made on the
                    // next round.
                    client.Close();
                    Thread.Sleep(20);
                }
            }
        }

        private static string Receive(TcpClient client)
        {
            client.ReceiveTimeout = 5000;
            var buffer = new byte[10 * 1024];
            // The reply is whatever a single Read returns, up to 10 KB; with ReceiveTimeout set, a
            // Read that gets no data throws after 5 s.
            int n = client.GetStream().Read(buffer, 0, buffer.Length);
            return Encoding.Default.GetString(buffer, 0, n);
        }

        private static void Send(TcpClient client, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            client.GetStream().Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void InvalidMessageIsLoggedAndAnUnknownTaskIsReportedAsNotFound()
        {
            int port = FreePort();
            var server = new TcpServer(port);
            try
            {
                server.RegisterMessageHandler(new MessageHandlerBase[] { new MessageHandler() });
                using (TcpClient client = Connect(port))
                {
                    Send(client, "not json#dgttwin");
                    var watch = Stopwatch.StartNew();
                    string logs = "";
                    // Each GetNcLogs result is appended, so text returned by an earlier call is
                    // kept. Polling stops when "not json" appears or after 5 s.
                    while (!logs.Contains("not json") && watch.ElapsedMilliseconds < 5000)
                    {
                        Thread.Sleep(20);
                        logs += Proxyer.Proxy.GetNcLogs();
                    }
                    string prefix = LanguageManager.Instance["main_invalid_tcp_msg"];
                    // A non-empty prefix keeps the Contains check below from passing on the
                    // message text alone.
                    Assert.False(string.IsNullOrEmpty(prefix));
                    Assert.Contains(prefix + "not json", logs);

                    // Sent on the same connection, with cmd 65538, id 7 and a task id the handler
                    // has not seen.
                    Send(client, "{\"cmd\":65538,\"id\":7,\"taskid\":\"{0D3F}\"}#dgttwin");
                    string reply = Receive(client);

                    Assert.EndsWith("#dgttwin", reply);
                    // The JSON is the reply's text up to the first #dgttwin.
                    JObject status = JObject.Parse(reply.Substring(0, reply.IndexOf("#dgttwin")));
                    Assert.Equal(65538, (int)status["cmd"]);
                    Assert.Equal(7, (int)status["id"]);
                    Assert.Equal(1, (int)status["status"]);
                    Assert.Equal(0, (double)status["progress"]);
                }
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
