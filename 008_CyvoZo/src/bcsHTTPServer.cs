using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;

namespace CyvoZo
{
    class bcsHTTPServer
    {
        /// <summary>
        /// 新上传了一个“tcp”字符串是的操作
        /// </summary>
        /// <param name="aStr"></param>
        /// <param name="aPort"></param>
        public delegate void getCleintStrSlot(string aStr, int aPort);


        Socket mSoket;
        Thread mAcceptThread;
        int mIPort = 6678; //端口号
        IPAddress mIPAdress = new IPAddress(new byte[] { 127, 0, 0, 1 });//请求的ip // 127.0.0.1
        /// <summary>
        /// Copied into each client when it is accepted, so changing MaxBufferSize affects only
        /// later connections.
        /// </summary>
        int mMaxBufferSize = 8192;  //8K    8*1024  

        //开辟一个集合 存储连接到服务器的所有socket
        List<TReceiveThread> mReceiveThreads = new List<TReceiveThread>();

        public bcsHTTPServer()
        {
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="aIPCom"></param>
        public bcsHTTPServer(int aIPCom)
        {
            mIPort = aIPCom;
        }

        /// <summary>
        /// 开启连接服务器 默认端口6678
        /// </summary>
        public bool startSever()
        {
            try
            {
                // Starting and stopping a TcpListener first probes that the port is free; a port
                // in use throws and is reported below as already listening.
                TcpListener tcpListener = new TcpListener(mIPAdress, mIPort);
                tcpListener.Start();
                tcpListener.Stop();


                mSoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                var localIPEndPoint = new IPEndPoint(mIPAdress, mIPort);
                mSoket.Bind(localIPEndPoint);
                mSoket.Listen(0);
                mAcceptThread = new Thread(doAcceptWork);
                mAcceptThread.IsBackground = true;
                mAcceptThread.Start();

                // Logs the id of the calling thread, not that of the accept thread just started.
                bcs.appShowMessage("通信线程：" + Thread.CurrentThread.ManagedThreadId.ToString());
                bcs.appShowMessage("服务器已经启动!"); 
                return true;
            }
            catch (Exception)
            {
                bcs.appShowMessage("已经监听了!", 1);
                return false;
            }
        }


        public bool sendData(string aReplyStr, int aPort)
        {
            // The first connected client whose remote port equals aPort gets the reply; false when
            // none matches.
            for (int i = 0; i < mReceiveThreads.Count; i++)
            {
                if (mReceiveThreads[i].isConnected() && mReceiveThreads[i].IPcom == aPort)
                {
                    return mReceiveThreads[i].serverWriteHTTP(aReplyStr);
                }
            }
            return false;
        }


        public void setGetCleintStrSlot(getCleintStrSlot aGetCleintStrSlot)
        {
            // The callback lives in a static field, so it is shared by every bcsHTTPServer
            // instance and replaced by each call.
            TReceiveThread.getCleintStr = aGetCleintStrSlot;
        }

        public System.Net.IPAddress IPAdress { get => mIPAdress; set => mIPAdress = value; }
        public int IPcom { get => mIPort; set => mIPort = value; }
        public int MaxBufferSize { get => mMaxBufferSize; set => mMaxBufferSize = value; }

        /// <summary>
        /// 开启死循环 连接进入的客户端socket
        /// </summary>
        private void doAcceptWork()
        {
            while (true)
            {
                //如果有新的客户端连接进来 通过soket类进行接受
                //用来跟客户端通信的soket
                Socket socket = mSoket.Accept(); //Accept 阻塞方式
                bcs.appShowMessage("接收到新的客户端连接");
                TReceiveThread tReceiveThread = new TReceiveThread();

                tReceiveThread.BufferSize = mMaxBufferSize;
                // BufferSize is set before start because the reading thread sizes its buffer from
                // it on every read.
                tReceiveThread.start(socket);
                // The list is also read by sendData on other threads without locking. Clients whose
                // connection ended are dropped when the next one comes in.
                mReceiveThreads.RemoveAll(aThread => !aThread.isConnected());
                mReceiveThreads.Add(tReceiveThread);
            }
        }

        //socket接受数据的线程
        //一个客户端就开启一个线程为其服务
        private class TReceiveThread
        {
            /// <summary>
            /// Called from each client's own reading thread, so the callback can run concurrently
            /// and off the UI thread.
            /// </summary>
            public static getCleintStrSlot getCleintStr;

            int mPort;
            Thread mReceiveThread;
            Socket mSocket;
            private int mBufferSize = 8192;
            /// <summary>
            /// True while a header has been seen and its body is still being gathered across reads.
            /// </summary>
            private bool mIsHttpHead = false;
            // The body read so far and the byte count its header announced (-1 when none).
            private string mBody = "";
            private int mBodyLength = -1;
            private readonly Decoder mDecoder = Encoding.UTF8.GetDecoder();

            public void start(Socket aSocket)
            {
                mSocket = aSocket;
                mReceiveThread = new Thread(doReceiveWork);
                mReceiveThread.IsBackground = true;  //设为后台线程  主线程结束 该线程就结束 
                mReceiveThread.Start();

                // The client's remote port, which is the key sendData matches on.
                mPort = ((IPEndPoint)(mSocket.RemoteEndPoint)).Port;
            }

            public bool isConnected()
            {
                // Socket.Connected reflects the last send or receive, so a client that left is
                // noticed only after an operation fails or returns 0.
                return mSocket.Connected;
            }

            public int IPcom { get => mPort; set => mPort = value; }
            public int BufferSize { get => mBufferSize; set => mBufferSize = value; }


            //构建http协议封包
            public bool serverWriteHTTP(string aReplyMsg)
            {
                string tStr = "";
                // Content-Length counts bytes in Encoding.Default, the encoding serverWrite sends
                // with, so the header matches the bytes sent: "ok" gives Content-Length: 2. The
                // status is always 200 and no Content-Type is sent.
                int tSendLen = Encoding.Default.GetByteCount(aReplyMsg);
                tStr += "HTTP/1.1 200 OK";
                tStr += "\r\n";
                tStr += "Content-Length: " + tSendLen.ToString() + "\r\n";
                tStr += "\r\n";
                tStr += aReplyMsg.ToString();
                return serverWrite(tStr);
            }

            private void doReceiveWork()
            // 线程执行的动作
            {
                while (true)
                {
                    try
                    {
                        // A body that comes in several reads is joined up to its Content-Length;
                        // requests merged into one read are not split.
                        byte[] buffer = new byte[mBufferSize];
                        SocketFlags socketFlags = new SocketFlags();
                        // Blocks until data arrives; 0 means the client closed its side, which
                        // ends the loop and closes the socket.
                        int received = mSocket.Receive(buffer, socketFlags);
                        if (received == 0)
                        {
                            break;
                        }


                        // Requests are decoded as UTF-8 while replies are sent in
                        // Encoding.Default. The decoder keeps a character split between reads.
                        char[] tChars = new char[mDecoder.GetCharCount(buffer, 0, received)];
                        mDecoder.GetChars(buffer, 0, received, tChars, 0);
                        string tRecMsg = new string(tChars);
                        string tInStr = "";
                        //所有数据都认为是http协议数据包

                        if (!dealHttpStr(tRecMsg, ref tInStr))
                        {
                            bcs.appShowMessage("非http 通信" + tRecMsg, 1);
                            continue;
                        }
                        if (tInStr.Length == 0)
                        //没有数据内容时不处理
                        {
                            continue;
                        }
                        // Only a non-empty body reaches the callback, together with this client's
                        // remote port.
                        getCleintStr(tInStr, mPort);
                    }
                    catch (SocketException tempE)
                    {
                        bcs.appShowMessage(tempE.Message);
                        bcs.appShowMessage("[监听异常，退出某一个客户端的连接]");
                        break;
                    }
                }
                mSocket.Close();
            }

            //处理http相关通信协议的信息
            private bool dealHttpStr(string aStr, ref string aMsg)
            {
                // A chunk counts as a new request only when "HTTP" appears after its first
                // character, as in "POST / HTTP/1.1"; any other chunk is a body continuation if a
                // header is pending, and is rejected otherwise.
                if (aStr.IndexOf("HTTP", 0) > 0)
                {
                    string tHttpEndStr = getClientCommandStr(aStr);
                    Match tLength = Regex.Match(aStr, @"Content-Length:\s*(\d{1,9})", RegexOptions.IgnoreCase);
                    // Up to nine digits are read; with no Content-Length the length is -1, so any
                    // body after the blank line is returned at once.
                    mBodyLength = tLength.Success ? int.Parse(tLength.Groups[1].Value) : -1;
                    // A request with no body, such as a bare GET, also enters the gathering state,
                    // so the next chunk without "HTTP" after its start is returned as its body.
                    if (tHttpEndStr.Length == 0 || Encoding.UTF8.GetByteCount(tHttpEndStr) < mBodyLength)
                    //只有http协议头 数据内容在下一条消息中
                    {
                        // A header without its whole body marks the next reads as the body.
                        mIsHttpHead = true;
                        mBody = tHttpEndStr;
                        aMsg = "";
                        return true;
                    }
                    else
                    {
                        aMsg = tHttpEndStr;
                        return true;
                    }
                }
                else
                {
                    if (mIsHttpHead)
                    {
                        mBody += aStr;
                        aMsg = "";
                        // With Content-Length 10 and "abcd" after the header, 4 bytes are stored
                        // and the call waits; a following read of "efghij" brings the body to 10
                        // bytes and releases it.
                        if (Encoding.UTF8.GetByteCount(mBody) < mBodyLength)
                        {
                            return true;
                        }
                        mIsHttpHead = false;
                        aMsg = mBody;
                        return true;
                    }
                }
                return false;
            }

            private string getClientCommandStr(string aMsg)
            {
                string str = "";
                // LastIndexOf takes the text after the final blank line, so a body that itself
                // contains an empty line is cut to the part after it; with no blank line the
                // result is empty.
                int tindex = aMsg.LastIndexOf("\r\n\r\n");
                if (tindex != -1)
                {
                    str = aMsg.Substring(tindex + 4, aMsg.Length - tindex - 4);
                    return str;
                }
                return str;
            }

            private bool serverWrite(string aStr)
            {
                if (mSocket.Connected)
                {
                    byte[] arrReplyMsg = Encoding.Default.GetBytes(aStr); //写入到字节数组
                    mSocket.Send(arrReplyMsg);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

    }
}
