/*
 * Runs the editor's main window: it hosts the viewer form, receives callbacks from the EditorProxy
 * and talks to the controlling process over the socket. JsonCallBackFunction queues callback
 * strings under a lock, and TimerTimer drains one per 100 ms tick on the UI thread, rebuilding the
 * workpiece list from "updataList" commands. The peer starts an editing session through the socket
 * handler EditFile, which shows the window and loads a chosen file. The Open, Import and Cancel
 * buttons end the session by sending commands to the proxy, optionally notifying the NC service,
 * and hiding the window through HideEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MenuItem = System.Windows.Controls.MenuItem;

namespace TPartEditor
{
    /// <summary>
    /// TFrmMain.xaml 的交互逻辑
    /// </summary>
    public partial class TFrmMain
    {
        /// <summary>
        /// Both the enqueue in JsonCallBackFunction and the dequeue in TimerTimer lock on this
        /// queue, whatever thread the proxy calls back on.
        /// </summary>
        private Queue<string> _calBackQueue;
        /// <summary>
        /// Kept in a field so the delegate given to the proxy stays referenced while the window
        /// lives.
        /// </summary>
        private ParamCallBack _jsonCall;
        private EditorClientSocket _editorClientSocket;

        /// <summary>
        /// Set by EditFile when a file is loaded; NotifyNCFileOpened sends it to the NC service and
        /// does nothing while it is null.
        /// </summary>
        private string _editingFile;  // 正在编辑的文件

        public TFrmMain()
        {
            InitializeComponent();
            // The viewer is created here, and its constructor initialises the proxy's view with
            // the viewer's window handle.
            InitViewerWinForm();

            Loaded += (e, m) =>
            {
                // Interval is TicksPerMillisecond * 100 = 1,000,000 ticks, which is 100 ms. The
                // timer starts only once the window has loaded.
                var timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher) { Interval = new TimeSpan(TimeSpan.TicksPerMillisecond * 100) };
                timer.Tick += TimerTimer;
                timer.Start();
            };
           
            
            _calBackQueue = new Queue<String>();
           
            _jsonCall = _jsonCall + JsonCallBackFunction;
            TEditorProxyer.Proxy.InitCallBackConnect(_jsonCall);

            // The window starts hidden, and setting this calls Hide(); the peer's EditFile command
            // shows it.
            IsEditing = false;
            
            // Runs last, so the socket connects only after the proxy callback is registered.
            Initialize();
        }

        //在 XAML 中嵌入 Winform
        public void InitViewerWinForm()
        {
            _viewerWinform = new TFrmOCCViewer();
            _viewerWinform.Show();
            m_form_host.Child = _viewerWinform;
        }

        private void Initialize()
        {
            var args = Environment.GetCommandLineArgs();
            // Expects args[1] to be the TCP port and args[2] the temporary-mode flag; with fewer
            // arguments, no mode is set and no socket is created.
            if (args.Length < 3)
            {
                return;
            }

            // Only the exact string "true" enables temporary mode; "True" gives false.
            var isTemporaryBCDTwin = args[2] == "true";
            var temporaryBCDTwinObj = new JObject()
            {
                ["TemporaryBCDTwin"] = isTemporaryBCDTwin
            };
            TEditorProxyer.Proxy.SetAppParam("setTemporaryMode", temporaryBCDTwinObj.ToString());

            // A leftover file at the proxy's "file_path" is deleted at start-up; Open and Import
            // later read this path, and Cancel deletes it.
            var filePath = TEditorProxyer.Proxy.GetAppData("file_path");
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            // Convert.ToInt32 throws on a non-numeric port; a port of zero or less leaves the
            // socket unconnected.
            int tcpPort = Convert.ToInt32(args[1]);
            _editorClientSocket = new EditorClientSocket(tcpPort, this);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key except Escape is forwarded, so the viewer can track Shift and Ctrl and
            // react to Ctrl+Z and Ctrl+Y.
            if (e.Key != Key.Escape && _viewerWinform != null)    //点击ESC时，window无法捕获keydown
            {
                _viewerWinform.OnKeyDown(e.Key);
            }

            base.OnKeyDown(e);
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete is handled on key release and sends DeleteSelected to the proxy before the
            // viewer sees the key.
            if (e.Key == Key.Delete)
            {
                TEditorProxyer.Proxy.SetAppParam("DeleteSelected");
            }

            if (_viewerWinform != null)
            {
                _viewerWinform.OnKeyUp(e.Key);
            }

            base.OnKeyUp(e);
        }

        private string JsonCallBackFunction(string str)
        {
            lock (_calBackQueue)
            {
                // Only queues the string; parsing and list updates wait for TimerTimer on the UI
                // thread.
                _calBackQueue.Enqueue(str);
            }
            return "test";
        }

        /// <summary>
        /// A list entry showing a workpiece uuid. Raising PropertyChanged on ID lets TimerTimer
        /// relabel reused items in place.
        /// </summary>
        private class ListItemSrc : INotifyPropertyChanged
        {
            public ListItemSrc(string a_id)
            {
                m_id = a_id;
            }

            private string m_id;
            public string ID
            {
                get
                {
                    return this.m_id;
                }
                set
                {
                    this.m_id = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ID"));
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
        }
        private void TimerTimer(object sender, EventArgs e)
        {
            // At most one queued callback is handled per tick, so a burst of N callbacks takes N
            // ticks, or N×100 ms.
            String str = null;
            lock (_calBackQueue)
            {
                if (_calBackQueue.Count() > 0)
                {
                    str = _calBackQueue.Dequeue();
                }
            }
            if (str != null)
            {

                JObject jsonCmd = null;

                try
                {
                    // Unparsable text leaves jsonCmd null and cmd empty, so the callback is
                    // dropped.
                    jsonCmd = JObject.Parse(str);
                }
                catch (JsonReaderException)
                {
                }

                string cmd = jsonCmd != null ? jsonCmd["cmd"].ToString() : "";
                ListItemSrc WorkpieceChose = null;

                if (cmd == "updataList")
                {
                    var items = jsonCmd["params"] as JArray;
                    // A "params" value that is not an array clears the list and disables Open and
                    // Import.
                    if (items == null)
                    {
                        lstWorkpieces.Items.Clear();
                        btn_open.IsEnabled = false;
                        btn_import.IsEnabled = false;
                        return;
                    }

                    // The list is updated in place: item i is relabelled if it exists, otherwise
                    // appended, and extra trailing items are removed below. e.g. 5 items and 3
                    // uuids: items 0–2 are relabelled, then items 4 and 3 are removed.
                    lstWorkpieces.SelectedItems.Clear();
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (i >= lstWorkpieces.Items.Count)
                        {
                            lstWorkpieces.Items.Add(new ListItemSrc(items[i]["uuid"].ToString()));
                        }
                        else
                        {
                            ((ListItemSrc)lstWorkpieces.Items[i]).ID = items[i]["uuid"].ToString();
                        }

                        // Each entry needs "uuid" and "isSelected"; the selection is rebuilt from
                        // these flags, and the first selected item is scrolled into view.
                        if ((bool)items[i]["isSelected"])
                        {
                            lstWorkpieces.SelectedItems.Add(lstWorkpieces.Items[i]);
                            if (WorkpieceChose == null)
                            {
                                WorkpieceChose = (ListItemSrc)lstWorkpieces.Items[i];
                            }
                        }
                    }

                    // Removes from the end downwards, so the indices of the items still to be
                    // removed stay valid.
                    for (int i = lstWorkpieces.Items.Count - 1; i >= items.Count; i--)
                    {
                        lstWorkpieces.Items.RemoveAt(i);
                    }

                    if (WorkpieceChose != null)
                    {
                        lstWorkpieces.ScrollIntoView(WorkpieceChose);
                    }

                    btn_open.IsEnabled = true;
                    btn_import.IsEnabled = true;

                }

            }
        }

        /// <summary>
        /// After every mouse-up, sends the whole selection as an object mapping each uuid to true
        /// or false, e.g. {"a":true,"b":false}.
        /// </summary>
        private void WorkpieceListMouseUp(object sender, MouseButtonEventArgs e)
        {
            var jsonCmd = new JObject();

            for (int i = 0; i < lstWorkpieces.Items.Count; i++)
            {
                var uuid = ((ListItemSrc)lstWorkpieces.Items[i]).ID;
                if (lstWorkpieces.SelectedItems.Contains(lstWorkpieces.Items[i]))
                {
                    jsonCmd[uuid] = true;
                }
                else
                {
                    jsonCmd[uuid] = false;
                }
            }

            TEditorProxyer.Proxy.SetAppParam("changeSelected", jsonCmd.ToString());
        }

        private void lstWorkpieces_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking right-button-down as handled keeps right clicks from changing the list
            // selection.
            e.Handled = true;
        }

        private void HideEvent()
        {
            // 隐藏窗体
            var editEndCmd = new JObject { ["cmd"] = "editEnd" };
            // Tells the peer the session ended, then hides the window and resets the proxy's
            // operation state.
            _editorClientSocket.SendSocketMsg(editEndCmd);

            IsEditing = false;
            TEditorProxyer.Proxy.SetAppParam("operationEnd");    //相当于清除快捷键和状态
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            // Import and Open follow the same sequence: begin an IOCommand, pass the stored file
            // path with their flag, notify the NC service, then hide. They differ only in the
            // command name and flag.
            TEditorProxyer.Proxy.BeginCommand("IOCommand");
            var importCmd = new JObject();
            importCmd["path"] = TEditorProxyer.Proxy.GetAppData("file_path");
            importCmd["IsImport"] = true;
            TEditorProxyer.Proxy.SetCmdParam("importWorkpiece", importCmd.ToString());
            NotifyNCFileOpened();
            HideEvent();
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            TEditorProxyer.Proxy.BeginCommand("IOCommand");
            var importCmd = new JObject();
            importCmd["path"] = TEditorProxyer.Proxy.GetAppData("file_path");
            importCmd["IsOpen"] = true;
            TEditorProxyer.Proxy.SetCmdParam("openWorkpiece", importCmd.ToString());
            NotifyNCFileOpened();
            HideEvent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel discards the prepared file at "file_path" before hiding.
            var file_path = TEditorProxyer.Proxy.GetAppData("file_path");

            if (File.Exists(file_path))
            {
                File.Delete(file_path);
            }

            HideEvent();
        }

        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                _isEditing = value;

                // true shows and restores the window and puts it in the taskbar; false minimises
                // and hides it and removes it from the taskbar.
                if (value)
                {
                    Show();
                    ShowInTaskbar = true;
                    Visibility = Visibility.Visible;
                    WindowState = WindowState.Normal;

                }
                else
                {
                    WindowState = WindowState.Minimized;
                    Visibility = Visibility.Hidden;
                    ShowInTaskbar = false;
                    Hide();
                }
            }

        }
        private bool _isEditing;
        /// <summary>
        /// Static, so all TFrmMain instances share one viewer; the key handlers forward keys to it.
        /// </summary>
        public static TFrmOCCViewer _viewerWinform { get; set; }

        private void MenuItemInvertClick(object sender, RoutedEventArgs e)
        {
            TEditorProxyer.Proxy.SetAppParam("invertSelection");
        }

        private void MenuItemDeleteClick(object sender, RoutedEventArgs e)
        {
            TEditorProxyer.Proxy.SetAppParam("DeleteSelected");
        }

        /// <summary>
        /// Called by name from the socket "EditFile" command on the UI thread; it returns void, so
        /// no reply is sent.
        /// </summary>
        [EditorSocketHandler]
        public void EditFile()
        {
            IsEditing = true;

            var fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Filter =
                "STEP Files(*.stp *.step *.ifc *.IFC *.igs *.cwm)| *.stp; *.step; *.ifc; *.IFC; *.igs; *.iges; *.cwm|All files (*.*)|*.*";

            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // If the dialog is not confirmed, Cancel is queued to run after this handler
                // returns; it deletes the prepared file and ends the session.
                Dispatcher.BeginInvoke(new Action(() => btnCancel_Click(this, new RoutedEventArgs())));
                return;
            }

            // The window stays disabled while the file loads on a worker thread; finally
            // re-enables it through the dispatcher, even if loading throws.
            IsEnabled = false;

            Task.Run(() =>
            {
                try
                {
                    // Recorded so that a later Open or Import can report this file to the NC
                    // service.
                    _editingFile = fileDialog.FileName;

                    TEditorProxyer.Proxy.BeginCommand("IOCommand");
                    var jsonCmd = new JObject();
                    jsonCmd["path"] = fileDialog.FileName;
                    TEditorProxyer.Proxy.SetCmdParam("loadWorkpiece", jsonCmd.ToString());
                    TEditorProxyer.Proxy.ZoomAllView();
                }
                finally
                {
                    Dispatcher.BeginInvoke(new Func<bool>(() => IsEnabled = true));
                }
            });
        }

        private void NotifyNCFileOpened()
        {
            // 临时模式不需要加载文件
            if (_editingFile == null || TEditorProxyer.Proxy.GetAppData("getTemporaryMode") == "true")
            {
                return;
            }

            // Produces e.g. {"method":"EditAndLoadFile","params":["a.stp"]}, which NCJsonRpc.Post
            // wraps into a JSON-RPC request.
            var jsonCmd = new JObject { ["method"] = "EditAndLoadFile" };

            var paras = new JArray();
            paras.Add(_editingFile);
            jsonCmd["params"] = paras;

            NCJsonRpc.Post(jsonCmd);
        }
    }
}
