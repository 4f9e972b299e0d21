/*
 * Drives an external part-editor executable from the main window and waits for it to finish one
 * edit. Show opens a command, then on a worker thread sends an EditFile JSON message over the
 * recorded TCP client and blocks in EditFile until NotifyEditorEnd clears the editing flag or the
 * editor process exits. On the UI dispatcher it then runs a file-load check and remap if the
 * command is still alive, and releases the multithreading guard. The client and the end notice
 * arrive from the socket handler through RecordClient and NotifyEditorEnd, and _isEditing is
 * shared across threads under a lock on this instance.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    public class EditWorkpieceInitiator
    {
        public EditWorkpieceInitiator(bool isTemporaryTelteLin)
        {
            this._isTemporaryTelteLin = isTemporaryTelteLin;
            _mainWindow = MainWindow.GetInstance();
        }

        public const string PartEditorName = "PartEditor";
        public const string SocketCmdSuffix = "#partEditor";
        public const string EditWorkpieceCmdName = "EditWorkpieceCmd";

        public void Show()
        {
            string cmdName = EditWorkpieceCmdName;
            _mainWindow.BeginCommand("weldListForm", cmdName, false);

            // If BeginCommand did not leave the command alive, nothing is hidden or locked, so
            // there is nothing to undo.
            if (!_mainWindow.IsCurCommandAlive(cmdName))
            {
                return;
            }
            _mainWindow.HideObstructionListPanel();
            // Paired with ProtectMultiThreading(false) inside the dispatcher callback below, after
            // the load check.
            _mainWindow.ProtectMultiThreading(true);
            Task.Run(() =>
            {
                EditFile();
                // The task from the async lambda is not awaited, so Invoke returns once the lambda
                // reaches its await and the worker can go on to the check below while the progress
                // bar is still shown.
                _mainWindow.Dispatcher.Invoke(async () =>
                {
                    if (_mainWindow.IsCurCommandAlive(EditWorkpieceCmdName))
                    {
                        _mainWindow.ShowProgressBar(true);
                        await Task.Run(() =>
                        {
                            // Run on a pool thread so the dispatcher stays free to draw the
                            // progress bar meanwhile.
                            Proxy.SetCmdParam("checkFileLoad");
                        });
                        _mainWindow.HideProgressBar();
                        _mainWindow.RunRemapIfNecessary();
                    }
                    _mainWindow.ProtectMultiThreading(false);
                });

                // When no editor is running, for example on the first call, EditFile returned at
                // once: SendSocketMsg had no connected client and GetEditingState reported false.
                // The old client is closed and a new editor is launched; an init message on a new
                // connection is what records a client again.
                if (!IsRunning())
                {
                    _tcpClient?.Close();
                    Start();
                }
            });
        }

        public void ShutDown()
        {
            if (IsRunning())
            {
                _editorProcess.Kill();
            }
        }

        // User IsConnected、Connected to check socket avalable is invalid.
        public void RecordClient(TcpClient tcpClient)
        {
            this._tcpClient = tcpClient;
        }

        /// <summary>
        /// Clears the flag under the same lock EditFile and GetEditingState use, then signals so
        /// the wait in EditFile wakes instead of running out its one-second timeout.
        /// </summary>
        public void NotifyEditorEnd()
        {
            lock (this)
            {
                this._isEditing = false;
            }
            _waitHandle.Set();
        }

        // Can not call this method directly, other must execute the logic of ShutDown
        public void Start()
        {
            var editor_path = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "PartEditor.exe");
            if (!File.Exists(editor_path))
            {
                Proxy.AddLog(LanguageManager.Instance["part_editor_no_exe"] + editor_path, 2);
                return;
            }

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = editor_path;
            // For all start type, add port info and if is temporary data
            startInfo.Arguments = JoinConsoleParams(GetPort().ToString(), _isTemporaryTelteLin ? "true" : "false");

            _editorProcess = Process.Start(startInfo);
            // IsRunning covers both a null result from Process.Start and a process that has
            // already exited.
            if (!IsRunning())
            {
                Proxy.AddLog(LanguageManager.Instance["part_editor_start_fail"] + editor_path, 2);
                return;
            }
        }

        private bool IsRunning()
        {
            return _editorProcess != null && !_editorProcess.HasExited;
        }

        private void EditFile()
        {
            lock (this)
            {
                this._isEditing = true;
            }

            var ipcObj = new JObject();
            ipcObj["cmd"] = "EditFile";
            SendSocketMsg(ipcObj);

            // Interval to check state
            while (GetEditingState())
            {
                _waitHandle.WaitOne(1000);
            }
        }

        private int GetPort()
        {
            return _mainWindow.GetSocketPort();
        }

        private string SurroundQuotation(string str)
        {
            return "\"" + str + "\"";
        }

        private string JoinConsoleParams(params String[] strList)
        {
            if (strList.Length == 0)
            {
                return "";
            }

            string ret = SurroundQuotation(strList[0]);
            for (int i = 1; i < strList.Length; i++)
            {
                ret = ret + " " + SurroundQuotation(strList[i]);
            }

            return ret;
        }


        /// <summary>
        /// The "#partEditor" suffix marks where the JSON ends, which PartEditorMessageHandler looks
        /// for. With no connected client the message is dropped without error.
        /// </summary>
        private void SendSocketMsg(JObject msg)
        {
            if (_tcpClient == null || !_tcpClient.Connected)
            {
                return;
            }
            var responseBytes = Encoding.UTF8.GetBytes(msg.ToString() + SocketCmdSuffix);
            var stream = _tcpClient.GetStream();
            stream.Write(responseBytes, 0, responseBytes.Length);
            stream.Flush();
        }

        private bool GetEditingState()
        {
            // A dead editor counts as not editing whatever the flag says, so the polling loop
            // cannot hang on a crashed process.
            if (!IsRunning())
            {
                return false;
            }

            lock (this)
            {
                return this._isEditing;
            }
        }

        private Process _editorProcess;
        private bool _isTemporaryTelteLin = false;

        private MainWindow _mainWindow;

        private TcpClient _tcpClient;


        private bool _isEditing = false;
        private ManualResetEvent _waitHandle = new ManualResetEvent(false);
    }

}
