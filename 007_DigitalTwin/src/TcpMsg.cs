/*
 * A small TCP server built as producer and consumer around a queue. Listen accepts clients on its
 * own thread and starts a background ReceiveMessage thread for each, which decodes each read of up
 * to 10 KB as UTF-8 and enqueues it with its client. HandleMessages polls the ConcurrentQueue and
 * passes every message to each registered MessageHandlerBase in array order. m_is_running is the
 * stop flag all these loops check. TCPMessage pairs a text with its connection, and TGuid wraps a
 * Guid shown as upper-case text in braces.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DigitalTwin
{
    public struct TCPMessage
    {
        public TCPMessage(TcpClient client, String message)
        {
            this.client = client;
            this.message = message;
        }

        public String message;
        public TcpClient client;
    }
    #region TGuid
    internal class TGuid
    {
        private Guid m_uuid;

        //--------------------------
        public TGuid() { }

        //--------------------------
        public static TGuid CreateUuid()
        {
            TGuid guid = new TGuid();
            guid.m_uuid = Guid.NewGuid();
            return guid;
        }

        //--------------------------
        public String toString()
        {
            String str = m_uuid.ToString().ToUpper();
            return "{" + str + "}";
        }

        //--------------------------
        public static TGuid fromString(String str)
        {
            TGuid result = new TGuid();
            str.Replace("{", String.Empty);
            str.Replace("}", String.Empty);
            result.m_uuid = Guid.Parse(str);
            return result;
        }
    }
    #endregion
    #region MessageHandlerBase
    public class MessageHandlerBase
    {
        public virtual void Handle(TCPMessage message)
        {
            Console.WriteLine("处理消息：" + message.message);
        }
    }
    #endregion
    #region TcpServerGpt
    public class TcpServer
    {
        private bool m_is_running;
        private TcpListener m_listener;
        private ConcurrentQueue<TCPMessage> m_message_queue;
        private Thread m_listener_thread;
        private Thread m_message_handler_thread;
        /// <summary>
        /// Until RegisterMessageHandler is called, messages go to this base handler, which only
        /// writes them to the console.
        /// </summary>
        private MessageHandlerBase[] m_handler = new MessageHandlerBase[] { new MessageHandlerBase() };

        public TcpServer() : this("127.0.0.1", 2560) { }
        public TcpServer(int port) : this("127.0.0.1", port) { }
        public TcpServer(string host, int port)
        {
            IPAddress ip_address = IPAddress.Parse(host);
            m_listener = new TcpListener(ip_address, port);
            m_message_queue = new ConcurrentQueue<TCPMessage>();
            // The threads start here, so messages that arrive before handlers are registered reach
            // the default handler.
            Start();
        }

        ~TcpServer()
        {
            Stop();
        }

        /// <summary>
        /// Replaces the whole handler array rather than adding to it.
        /// </summary>
        public void RegisterMessageHandler(MessageHandlerBase[] handler)
        {
            m_handler = handler;
        }

        public void Start()
        {
            // A second Start while running does nothing, so no duplicate threads are created.
            if (m_is_running)
            {
                return;
            }

            m_is_running = true;
            m_listener_thread = new Thread(new ThreadStart(Listen));
            m_message_handler_thread = new Thread(new ThreadStart(HandleMessages));
            m_listener_thread.Start();
            m_message_handler_thread.Start();
        }

        public void Stop()
        {
            m_is_running = false;
            // Stopping the listener makes a blocked AcceptTcpClient throw, which lets the Listen
            // loop see the cleared flag and exit before the joins below.
            m_listener.Stop();

            if (m_listener_thread != null)
            {
                m_listener_thread.Join();
            }
            if (m_message_handler_thread != null)
            {
                m_message_handler_thread.Join();
            }
        }

        private void Listen()
        {
            try
            {
                m_listener.Start();
            }
            catch (SocketException e)
            {
                // Clearing the flag also ends HandleMessages, so a failed bind leaves no threads
                // running.
                m_is_running = false;
                Console.WriteLine("TCP 服务器启动失败：" + e.Message);
            }

            while (m_is_running)
            {
                try
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    Thread receive_thread = new Thread(new ParameterizedThreadStart(ReceiveMessage));
                    receive_thread.IsBackground = true;
                    receive_thread.Start(client);

                }
                catch (Exception e)
                {
                    Console.WriteLine("客户端连接错误: " + e.Message);
                }
            }

            m_listener.Stop();
        }

        private void ReceiveMessage(object obj)
        {
            TcpClient client = (TcpClient)obj;
            NetworkStream stream = client.GetStream();
            byte[] data = new byte[10 * 1024];
            int bytes = 0;
            while (m_is_running && client.Connected)
            {
                try
                {
                    // TCP keeps no message boundaries, so one queued entry can hold part of a
                    // sender's write or several writes together.
                    bytes = stream.Read(data, 0, data.Length);
                    // A read of 0 bytes means the peer closed the connection.
                    if (bytes == 0)
                    {
                        break;
                    }

                    string str_data = Encoding.UTF8.GetString(data, 0, bytes);
                    m_message_queue.Enqueue(new TCPMessage(client, str_data));
                }
                catch (Exception)
                {
                    break;
                }

            }
            // Reached on peer close, read error or server stop, so the client is closed on every
            // exit from the loop.
            client.Close();
        }
        private void HandleMessages()
        {
            while (m_is_running)
            {
                if (m_message_queue.TryDequeue(out TCPMessage message))
                {
                    for (int i = 0; i < m_handler.Length; i++)
                    {
                        m_handler[i].Handle(message);
                    }
                }
                else
                {
                    // Sleeps 2 ms when the queue is empty so the loop does not spin a core at full
                    // load.
                    Thread.Sleep(2);
                }
            }
        }
    }
    #endregion
}
