using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PCR
{
    /// <summary>
    /// Listens for the MelriNex host on the loopback address. Every message received is marked for
    /// SocketReceiver, so the window waiting in -MelriNex mode goes on once the host has spoken.
    /// </summary>
    public class SocketServer
    {
        private const int Port = 5030;

        private Socket mTcpServer = null;
        private Task mAcceptTask = null;

        public void startServer()
        {
            if (mTcpServer != null)
            {
                Console.WriteLine("服务器已启动，无需再次启动！");
                return;
            }

            mTcpServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            mTcpServer.Bind(new IPEndPoint(IPAddress.Loopback, Port));
            mTcpServer.Listen(0);
            mAcceptTask = Task.Factory.StartNew(doAcceptWork, TaskCreationOptions.LongRunning);
        }

        public void stopServer()
        {
            if (mAcceptTask != null)
            {
                // Closing makes the pending Accept throw, which ends doAcceptWork.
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
                    Socket accSocket = mTcpServer.Accept();
                    Task.Factory.StartNew(() => doReceiveWork(accSocket), TaskCreationOptions.LongRunning);
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        private void doReceiveWork(Socket aSocket)
        {
            byte[] buffer = new byte[1024];
            while (true)
            {
                try
                {
                    // Receive returns 0 once the host has closed the connection.
                    int effective = aSocket.Receive(buffer, SocketFlags.None);
                    if (effective == 0)
                    {
                        aSocket.Close();
                        return;
                    }
                    Console.WriteLine("收到消息: " + Encoding.UTF8.GetString(buffer, 0, effective));
                    SocketReceiver.MarkReceived();
                }
                catch (Exception)
                {
                    return;
                }
            }
        }
    }
}
