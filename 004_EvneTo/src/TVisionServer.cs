using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using valreVo;

namespace EvneTo
{
    public class TVisionServer
    {
        private Task mAcceptTask = null;

        public void startServer()
        {
            // The guard checks the socket, not the task, so a second call only logs and returns.
            if (mTcpServer != null)
            {
                Console.WriteLine("服务器已启动，无需再次启动！");
                TLogView.log(TLogLevel.eInfo, $"服务器已启动，无需再次启动！");
                return;
            }

            mTcpServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            IPEndPoint point = new IPEndPoint(ip, 5020);
            mTcpServer.Bind(point);
            mTcpServer.Listen(0);

            mAcceptTask = Task.Factory.StartNew(doAcceptWork, TaskCreationOptions.LongRunning);
        }

        public void stopServer()
        {
            if (mAcceptTask != null)
            {
                // Both fields are cleared so that a later startServer can bind again.
                mTcpServer.Close();
                mTcpServer = null;
                mAcceptTask = null;
            }
        }
        
        private void doAcceptWork()
        {
            while (true)
            {
                try
                {
                    // Accept blocks until a client connects. Each client gets a new worker, which
                    // is not kept anywhere after it starts.
                    Socket accSocket = mTcpServer.Accept();
                    TLogView.log(TLogLevel.eInfo, $"接收到新的客户端连接");
                    TReceiveThread mReceiveThread = new TReceiveThread();
                    mReceiveThread.start(accSocket);
                }
                catch (SocketException)
                {
                    TLogView.log(TLogLevel.eInfo, $"[监听异常，退出服务器]");
                    return;
                }
            }
        }

        private class TReceiveThread {
            private Socket mSocket;
            /// <summary>
            /// There is one handler per connection, shared by every command that connection sends.
            /// </summary>
            private readonly TAgreementMelriNex agreementMelriNex = new TAgreementMelriNex();
            // Keeps the bytes of a character that a read splits until the next read completes it.
            private readonly Decoder mDecoder = Encoding.UTF8.GetDecoder();
            /// <summary>
            /// Because start is async void, it returns at its first await, so the accept loop goes
            /// straight back to Accept. The closing log line runs only when the receive loop ends.
            /// </summary>
            public async void start(Socket aSocket)
            {
                mSocket = aSocket;
                TLogView.log(TLogLevel.eInfo, $"通讯线程开始，SocketHandle: {mSocket.Handle}");
                await Task.Factory.StartNew(doReceiveWork, TaskCreationOptions.LongRunning);
                TLogView.log(TLogLevel.eInfo, $"通讯线程结束，SocketHandle: {mSocket.Handle}");
            }

            private void doReceiveWork()
            {
                // The static counter is shared by all workers and numbers their thread names in
                // start order.
                TLogView.setThreadName($"ReceiveThread{mReceiveThreadId++}");
                int index = 0;
                string dataResult = "";
                while (true)
                {
                    try
                    {
                        byte[] buffer = new byte[1024];
                        // Receive returns 0 when the peer closes, which decodes to an empty string
                        // below.
                        int effective = mSocket.Receive(buffer, SocketFlags.None);
                        char[] chars = new char[buffer.Length];
                        // The decoder keeps the trailing bytes of a split multi-byte character and
                        // emits it whole on the next read.
                        string str = new string(chars, 0, mDecoder.GetChars(buffer, 0, effective, chars, 0));

                        // index counts consecutive empty reads. After 11 of them, index is 11, so
                        // the 12th read returns here even if it carried data.
                        if (index > 10)
                        {
                            TLogView.log(TLogLevel.eInfo, "退出一个客户端的连接");
                            dataResult = "";
                            return;
                        }

                        if (str == "")
                        {
                            index++;
                            continue;
                        }
                        
                        // Any non-empty read resets the count of empty reads.
                        index = 0;
                        dataResult += str;
                        
                        // Only a marker with at least one character before it ends a message,
                        // because the test is > 0.
                        while (dataResult.IndexOf("#Vision", StringComparison.Ordinal) > 0)
                        {
                            int size = dataResult.IndexOf("#Vision", StringComparison.Ordinal);
                            // 7 is the length of "#Vision", so the command keeps its marker. For
                            // example, "abc#Vision12" gives size 3, cmd "abc#Vision" and remainder
                            // "12".
                            string cmd = dataResult.Substring(0, size + 7);
                            dataResult = dataResult.Substring(size + 7);
                            // Commands are dropped under any other protocol. The handler is not
                            // awaited, so several commands from one client can run at once.
                            if (Common.userConfig.agreementType == TAgreementType.eMelriNex) Task.Run(() => agreementMelriNex.dataReceived(cmd, mSocket));
                        }
                    }
                    catch (SocketException)
                    {
                        TLogView.log(TLogLevel.eInfo, $"[监听异常，退出某一个客户端的连接]");
                        return;
                    }
                }
            }
        }

        private Socket mTcpServer = null;

        public static int mReceiveThreadId = 0;
    }
 
}
