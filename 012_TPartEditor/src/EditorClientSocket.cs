/*
 * Connects the editor window to a local TCP peer that drives it with JSON commands, each ending in
 * a suffix marker. The constructor first builds a name-to-method table from TFrmMain's public
 * methods marked with EditorSocketHandlerAttribute, then connects and sends an "init" command. A
 * background task reads incoming data, parses the JSON before the first marker and dispatches it
 * by its "cmd" value to the matching handler on the window's dispatcher thread. A non-null handler
 * result is sent back as "<cmd>Return", and when the receive loop ends both the window and the
 * socket are closed.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace TPartEditor
{
    internal class EditorClientSocket
    {
        /// <summary>
        /// Appended to every outgoing message and searched for in incoming data to find where one
        /// JSON command ends, e.g. {"cmd":"init"}#partEditor.
        /// </summary>
        public const string SocketCmdSuffix = "#partEditor";

        private TFrmMain _frmMain;
        private Socket _clientSocket;

        /// <summary>
        /// Keyed by method name, so the "cmd" string from the peer must match a handler method's
        /// name exactly, e.g. "EditFile".
        /// </summary>
        private Dictionary<string, MethodInfo> _msgHandler = new Dictionary<string, MethodInfo>();

        public EditorClientSocket(int port, TFrmMain frmMain)
        {
            _frmMain = frmMain;
            // Handlers are collected before connecting, so commands that arrive right after the
            // connection can already be dispatched.
            CollectHandler();
            ConnectSocket(port);
        }

        public void SendSocketMsg(JObject msg)
        {
            // The message is dropped when no port was given, so no socket exists, or when the
            // connection has gone away.
            if (_clientSocket == null || !_clientSocket.Connected)
            {
                return;
            }

            TEditorProxyer.Proxy.AddRecordLog("SendSocketMsg: " + msg.ToString());

            var sendMsg = System.Text.Encoding.UTF8.GetBytes($"{msg}{SocketCmdSuffix}");
            _clientSocket.Send(sendMsg);
        }

        private void ConnectSocket(int port)
        {
            // A port of zero or less leaves _clientSocket null, so the editor runs without a peer
            // and SendSocketMsg does nothing.
            if (port <= 0)
            {
                return;
            }

            _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            var ep = new IPEndPoint(IPAddress.Parse("127.0.0.1"), port);
            // Connect blocks and its exceptions are not caught here, so a failed connection
            // propagates out of the constructor.
            _clientSocket.Connect(ep);

            var initCmd = new JObject();
            initCmd["cmd"] = "init";
            SendSocketMsg(initCmd);

            // 异步接收消息
            var task = new Task(() =>
            {
                var recv = new byte[1024];

                while (_clientSocket != null && _clientSocket.Connected)
                {
                    try
                    {
                        // A result of zero or less with nothing available ends the loop; if data
                        // is still pending, the loop reads again.
                        if (_clientSocket.Receive(recv) <= 0)
                        {
                            if (_clientSocket.Available <= 0)
                            {
                                break;
                            }
                            continue;
                        }

                        var msg = System.Text.Encoding.UTF8.GetString(recv);

                        // 找到第一条完整的命令
                        var index = msg.IndexOf(SocketCmdSuffix);
                        if (index < 0)
                        {
                            continue;
                        }

                        // Only the text before the first suffix is parsed; e.g.
                        // {"cmd":"EditFile"}#partEditor yields {"cmd":"EditFile"}.
                        msg = msg.Substring(0, index);
                        JObject jsonCmd;

                        try
                        {
                            jsonCmd = JObject.Parse(msg);
                        }
                        catch
                        {
                            // Text that is not valid JSON is logged and skipped, and the
                            // connection stays open.
                            TEditorProxyer.Proxy.AddRecordLog("不合法的 TCP 命令：" + msg);
                            continue;
                        }

                        ExecuteSocketMsg(jsonCmd);
                    }
                    catch (Exception ex)
                    {
                        TEditorProxyer.Proxy.AddRecordLog("Receive Message Exception: " + ex.ToString());
                        // Any other exception, such as a socket error, ends the receive loop and
                        // so shuts the editor down.
                        break;
                    }
                }

                // The window belongs to the UI thread, so Close is marshalled there; Invoke waits
                // until Close has run before the socket is closed.
                _frmMain.Dispatcher.Invoke(() => { _frmMain.Close(); });
                _clientSocket.Close();
            });

            task.Start();
        }

        private void CollectHandler()
        {
            // GetMethods() returns only public methods, so a handler must be public and must take
            // no arguments. Two handlers with the same name make Add throw.
            var handerList = typeof(TFrmMain).GetMethods()
                .Where(m => m.GetCustomAttributes(typeof(EditorSocketHandlerAttribute), true).Length > 0).ToArray();

            foreach (var hander in handerList)
            {
                _msgHandler.Add(hander.Name, hander);
            }
        }

        private void ExecuteSocketMsg(JObject jsonCmd)
        {
            TEditorProxyer.Proxy.AddRecordLog("ExecuteSocketMsg: " + jsonCmd.ToString());

            var cmdName = jsonCmd["cmd"].ToString();
            // Commands with no registered handler are ignored.
            if (!_msgHandler.ContainsKey(cmdName))
            {
                return;
            }

            var method = _msgHandler[cmdName];

            try
            {
                object returnValue = null;

                // window 要执行此操作必须切换到 window 的上下文管道
                _frmMain.Dispatcher.Invoke(new Func<object>(() => returnValue = method.Invoke(_frmMain, new object[] { })));

                if (returnValue != null)
                {
                    var returnData = new JObject();
                    returnData["cmd"] = $"{cmdName}Return";
                    // e.g. a handler for "Foo" returning "x" sends {"cmd":"FooReturn","data":"x"}.
                    // Void handlers return null through reflection, so no reply is sent for them.
                    returnData["data"] = new JValue(returnValue);
                    SendSocketMsg(returnData);
                }
            }
            catch (Exception ex)
            {
                // Handler exceptions arrive wrapped by reflection; they are logged, and the
                // receive loop keeps running.
                TEditorProxyer.Proxy.AddRecordLog("ExecuteSocketMsg Exception: " + cmdName + ", " + ex.ToString());
            }
        }
    }

    /// <summary>
    /// Marks TFrmMain methods that the peer can call by name through socket commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EditorSocketHandlerAttribute : Attribute
    {
    }
}
