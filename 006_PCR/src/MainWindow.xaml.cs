/*
 * Hosts the main window of a point cloud reconstruction tool: two Windows Forms ViewForm viewers
 * sit in WPF panels, and ribbon buttons, keyboard shortcuts and drag-and-drop all turn into
 * commands sent through Proxyer.AppProxy. Loading, reconstruction and other long commands run on
 * pool threads. While they run, the same sequence locks the UI: show a hint or progress bar,
 * disable buttons via ExcludeButtons, await, then re-enable. Undo and redo button states are
 * recomputed from CanUndo/CanRedo after every edit through UpdateUndoRedoStatus. String tags on
 * MeasureButton and CombineViewButton ("true"/"false") hold the measure and single-window states
 * that many handlers check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Windows.Controls.Ribbon;
using System.ComponentModel;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataGridView = System.Windows.Forms.DataGridView;
using Environment = System.Environment;
using Frame = System.Windows.Controls.Frame;
using Grid = System.Windows.Controls.Grid;
using GridLength = System.Windows.GridLength;
using GridSplitter = System.Windows.Controls.GridSplitter;
using GridUnitType = System.Windows.GridUnitType;
using Size = System.Windows.Size;
using StackPanel = System.Windows.Controls.StackPanel;
using SystemColors = System.Windows.SystemColors;
using TabControl = System.Windows.Controls.TabControl;
using TabItem = System.Windows.Controls.TabItem;
using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using System.Runtime.InteropServices;
using WpfHost = System.Windows.Forms.Integration.WindowsFormsHost;
using System.Windows;
using System.Windows.Controls;


namespace PCR
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        /// Base window title; loading a .pcd file or a folder appends " - " and that path.
        /// </summary>
        private readonly String myTitle = "3D  Point Cloud Reconstruction";
        /// <summary>
        /// Every name here must match a named element in the XAML, because ExcludeButtons resolves
        /// each one with FindName and sets IsEnabled on the result.
        /// </summary>
        private readonly List<string> button_lists = new List<string> {"OpenFileButton","SaveFileButton","BeginButton", "OpenCloudButton", "UndoButton",
                "RedoButton", "TruncateButton", "DeleteButton", "ParameterButton", "ParameterMenuButton", "AddNoiseButton", "CombineViewButton",
                "TerminateButton","MeasureButton"};
        /// <summary>
        /// Left viewer for the raw point cloud; it also gets the selection, crop and noise-box
        /// operations.
        /// </summary>
        private ViewForm myPointCloudViewer;
        /// <summary>
        /// Right viewer for reconstructed shapes.
        /// </summary>
        private ViewForm myReconstructViewer;
        /// <summary>
        /// Created with the window; the constructor polls it in -MelriNex mode.
        /// </summary>
        private SocketReceiver myReconstructServer = new SocketReceiver();
        /// <summary>
        /// Static and replaced on each Add Noise click, so it refers to the most recently opened
        /// box parameter window.
        /// </summary>
        public static BoxParameter myBoxParamWindow;
        /// <summary>
        /// Stays null unless initVisionServer ran and got past the SocketServer constructor;
        /// OnClosing uses that null check to decide whether to send close messages.
        /// </summary>
        private SocketServer myServer;
        /// <summary>
        /// At most one of these two paths is cleared by each load: a .pcd load clears mFolderPath,
        /// a folder load clears mPCDFilePath. Refresh reloads whichever is set, preferring the
        /// file.
        /// </summary>
        private string mPCDFilePath;
        private string mFolderPath;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GetConsoleWindow();

        // 隐藏控制台窗口的函数
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Win32 ShowWindow command value that hides the window.
        /// </summary>
        private const int SW_HIDE = 0;

        //Construction
        public MainWindow()
        {
            
            // GetConsoleWindow returns IntPtr.Zero when the process has no console, so the hide is
            // skipped for a pure GUI launch.
            IntPtr consoleWindow = GetConsoleWindow();
            // Any value of the ShowPCRConsole environment variable keeps the console visible; only
            // an unset variable hides it.
            string showConsole = Environment.GetEnvironmentVariable("ShowPCRConsole");
            if (consoleWindow != IntPtr.Zero && showConsole==null)
            {
                ShowWindow(consoleWindow, SW_HIDE);
            }
              
            InitializeComponent();

            //read commandline parameters
            bool isMelriNexEnv = false;
            // Index 0 is the executable path, so the scan starts at 1; every later argument is
            // checked against all three rules independently.
            string[] cmdLineArgs = Environment.GetCommandLineArgs();
            if (cmdLineArgs.Length > 1)
            {
                for (int i = 1; i < cmdLineArgs.Length; i++)
                {
                    if (cmdLineArgs[i] == "-MelriNex")
                    {
                        isMelriNexEnv = true;
                    }

                    // Only the first argument that ends in .pcd (case-insensitive) and exists as a
                    // file is kept; later matches are ignored because the path is no longer null.
                    if (mPCDFilePath == null && cmdLineArgs[i].ToLower().EndsWith(".pcd") && File.Exists(cmdLineArgs[i]))
                    {
                        mPCDFilePath = cmdLineArgs[i];
                    }

                    // Likewise, only the first existing directory among the arguments is kept.
                    if (mFolderPath == null && Directory.Exists(cmdLineArgs[i]))
                    {
                        mFolderPath = cmdLineArgs[i];
                    }
                }
            }

            //Init windows forms controls and bind events
            WpfHost host = new WpfHost();
            // The WinForms viewer is shown before it becomes the host's child so that its handle
            // and rendering start before the WPF panel displays it.
            myPointCloudViewer = new ViewForm();
            myPointCloudViewer.Show();
            host.Child = myPointCloudViewer;
            PointCloudPanel.Content = host;
            PointCloudPanel.Focus();
            // Key events arrive at the WPF panel and are forwarded to the hosted viewer's own
            // handlers, so the viewer reacts to keys while its panel has focus.
            PointCloudPanel.KeyDown += myPointCloudViewer.OnKeyDown;
            PointCloudPanel.KeyUp += myPointCloudViewer.OnKeyUp;

            // Both viewers accept file drops through the same pair of handlers, so dropping on
            // either panel loads the data.
            myPointCloudViewer.DragEnter += ViewForm_OnDragEnter;
            myPointCloudViewer.DragDrop += ViewForm_OnDragDrop;

            WpfHost reconstruct_host = new WpfHost();
            myReconstructViewer = new ViewForm();
            myReconstructViewer.Show();
            reconstruct_host.Child = myReconstructViewer;
            ReconstructPanel.Content = reconstruct_host;
            ReconstructPanel.Focus();
            ReconstructPanel.KeyDown += myReconstructViewer.OnKeyDown;
            ReconstructPanel.KeyUp += myReconstructViewer.OnKeyUp;

            // Window-level shortcuts run alongside the viewers' key handlers; see OnKeyDown for
            // the key map.
            this.KeyDown += this.OnKeyDown;
            this.KeyUp += this.OnKeyUp;
            // Mouse-up on the point cloud viewer re-evaluates whether crop and delete are possible
            // for the current selection.
            myPointCloudViewer.MouseUp += this.OnSelectionRelease;
            // Both viewers report mouse moves so that edits made by dragging in model-edit mode
            // update the undo/redo buttons.
            myReconstructViewer.MouseMove += this.OnModelEdit;
            myPointCloudViewer.MouseMove += this.OnModelEdit;

            // The reconstruct viewer always shows the model-edit features; the point cloud viewer
            // turns them on only in single-window mode.
            myReconstructViewer.ModeleditVisible = true;
            myReconstructViewer.DragEnter += ViewForm_OnDragEnter;
            myReconstructViewer.DragDrop += ViewForm_OnDragDrop;

            //Create parameters json file if is not exist
            ParameterConfigUtils.BuildNewJson();

            // With -MelriNex the socket server starts on a pool thread, and the constructor does
            // not return until myReconstructServer reports a reception. The window therefore stays
            // unshown until then.
            if (isMelriNexEnv)
            {
                Task.Run(() => { initVisionServer(); });
                Console.WriteLine("通讯建立完成，开始监听");
                while (!myReconstructServer.IsReceived()) ;
            }

            // Runs synchronously on the UI thread after BuildNewJson has made sure a parameter
            // file exists, and before any command-line file or folder is loaded.
            Proxyer.AppProxy.ExecuteCmd(Proxyer.SyncCfgCmd);
            
            // Both calls return at their first await. With a .pcd argument and a folder argument,
            // the two loads overlap, and whichever finishes last sets the title and path fields.
            // Null paths make either call a no-op.
            LoadFile(mPCDFilePath);
            LoadFolder(mFolderPath);
        }

        /// <summary>
        /// async void, so callers do not wait for the load and exceptions from the read command are
        /// not returned to them. A null or missing path does nothing.
        /// </summary>
        private async void LoadFile(string file_path)
        {
            if (file_path != null && File.Exists(file_path))
            {
                JObject reqObj = new JObject
                {
                    ["FilePath"] = file_path
                };

                // Undo history is cleared before reading, so no step can undo back to data from
                // the previous file.
                Proxyer.AppProxy.ClearUndoRedoList();
                UpdateUndoRedoStatus();

                HintText.Text = "点云导入中...";
                Hint.Visibility = Visibility.Visible;
                // An empty exclusion list with false disables all 14 buttons in button_lists, and
                // both viewers are disabled, so no command can start during the read.
                ExcludeButtons(new List<string>(), false);
                myPointCloudViewer.Disable();
                myReconstructViewer.Disable();

                // The read runs on a pool thread; after the await, execution resumes on the UI
                // thread, which makes the control updates below valid.
                await Task.Run(() =>
                {
                    Proxyer.AppProxy.ExecuteCmd(Proxyer.ReadFileCmd, reqObj.ToString());
                });

                myReconstructViewer.Enable();
                myPointCloudViewer.Enable();

                // Viewer events are re-initialised after the new data is in place.
                myReconstructViewer.InitEvent();
                myPointCloudViewer.InitEvent();
                // Enables the other 10 buttons. The four excluded ones stay disabled: undo/redo
                // because the history was just cleared, crop/delete until OnSelectionRelease finds
                // a selection.
                ExcludeButtons(new List<string> { "UndoButton", "RedoButton", "TruncateButton", "DeleteButton" }, true);
                Hint.Visibility = Visibility.Hidden;

                // A .pcd file is shown as points and wipes any shapes from both viewers. Any other
                // file is treated as shapes and leaves the title and both path fields unchanged.
                if (file_path.ToLower().EndsWith(".pcd"))
                {
                    //显示导入的点云
                    mPCDFilePath = file_path;
                    myPointCloudViewer.DisplayPoints(true);
                    myReconstructViewer.RemoveShapes(true);
                    myPointCloudViewer.RemoveShapes(true);

                    this.Title = myTitle + " - " + mPCDFilePath;
                    mFolderPath = null;
                }
                else
                {
                    myReconstructViewer.DisplayShapes(true);

                    // In single-window mode the right column is hidden, so the shapes are also
                    // drawn in the point cloud viewer to stay visible.
                    if (CombineViewButton.Tag.ToString() == "true")
                    {
                        myPointCloudViewer.DisplayShapes(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same lock, read and unlock sequence as LoadFile, but the request carries FolderPath
        /// instead of FilePath and the result is always shown as points.
        /// </summary>
        private async void LoadFolder(string folder_path)
        {
            if (folder_path != null && Directory.Exists(folder_path))
            {
                JObject reqObj = new JObject
                {
                    ["FolderPath"] = folder_path,
                };

                Proxyer.AppProxy.ClearUndoRedoList();
                UpdateUndoRedoStatus();

                HintText.Text = "点云导入中...";
                Hint.Visibility = Visibility.Visible;
                ExcludeButtons(new List<string>(), false);
                myPointCloudViewer.Disable();
                myReconstructViewer.Disable();

                await Task.Run(() =>
                {
                    Proxyer.AppProxy.ExecuteCmd(Proxyer.ReadFileCmd, reqObj.ToString());
                });

                myReconstructViewer.Enable();
                myPointCloudViewer.Enable();

                myReconstructViewer.InitEvent();
                myPointCloudViewer.InitEvent();
                ExcludeButtons(new List<string> { "UndoButton", "RedoButton", "TruncateButton", "DeleteButton" }, true);
                Hint.Visibility = Visibility.Hidden;

                // The folder path is stored only after a successful read and clears the file path,
                // so Refresh reloads this folder next.
                mFolderPath = folder_path;
                myPointCloudViewer.DisplayPoints(true);
                myReconstructViewer.RemoveShapes(true);
                myPointCloudViewer.RemoveShapes(true);

                this.Title = myTitle + " - " + mFolderPath;
                mPCDFilePath = null;
            }
        }

        /// <summary>
        /// Closing needs an OK confirmation; Cancel keeps the window open. The close messages are
        /// sent only when the socket server was created, which happens in -MelriNex mode.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {

            // The base handler runs before the confirmation, so the Closing event has already
            // fired even when the user then cancels.
            base.OnClosing(e);
            MessageBoxButton btn = MessageBoxButton.OKCancel;
            if (MessageBox.Show("请确认是否退出！", "退出", btn) == MessageBoxResult.OK)
            {
                // myServer is non-null only in -MelriNex mode, so the close notification and
                // server shutdown happen only there.
                if (myServer != null)
                {
                    HttpUtils.ReplayMessage("重建软件已关闭！");
                    HttpUtils.SendCloseMessage();
                    myServer.stopServer();
                }
                // Shuts down the whole application, which also ends any other open windows such as
                // the parameter or box windows.
                Application.Current.Shutdown();

            }
            else
            {
                // Cancel keeps the window open and skips all of the shutdown steps above.
                e.Cancel = true;
            }
        }

        // XYZ轴镜像
        private void ReverseCloudPointCoorAxis(Key key)
        {
            // Only X, Y and Z map to an axis; any other key returns before a transaction is
            // opened.
            String axis = null;
            switch (key)
            {
                case Key.X: axis = "X"; break;
                case Key.Y: axis = "Y"; break;
                case Key.Z: axis = "Z"; break;
                default: return;
            }
            JObject reqObj = new JObject
            {
                ["axis"] = axis
            };

            // The transaction groups the mirror into one undo step named after its axis, for
            // example "ReverseCoorAxisY" for Shift+Y.
            Proxyer.AppProxy.BeginTransaction("ReverseCoorAxis" + axis);
            Proxyer.AppProxy.ExecuteCmd(Proxyer.ReverseCoorAxisCmd, reqObj.ToString());
            Proxyer.AppProxy.EndTransation(true);

            // Only the points are redrawn; shapes are not touched by a mirror.
            myPointCloudViewer.DisplayPoints(true);
            UpdateUndoRedoStatus();
        }

        //Events Process
        private void OnKeyDown(Object sender, KeyEventArgs args)
        {
            // All shortcuts are ignored while a command such as reconstruction or loading is
            // running.
            if (Proxyer.AppProxy.HasActiveCmd()) return;

            bool shiftDown = args.KeyboardDevice.IsKeyDown(Key.LeftShift) ||
                             args.KeyboardDevice.IsKeyDown(Key.RightShift);
            bool ctrlDown = args.KeyboardDevice.IsKeyDown(Key.LeftCtrl) ||
                            args.KeyboardDevice.IsKeyDown(Key.RightCtrl);

            // Shift+Ctrl is ignored for every key, so for example Shift+Ctrl+Z neither mirrors nor
            // undoes.
            if (shiftDown && ctrlDown) return;      // Ignore

            // "左右镜像反转点云坐标XYZ,ShiftZ,ShiftY,ShiftX"
            if (args.Key == Key.X && shiftDown)
            {
                ReverseCloudPointCoorAxis(args.Key);
                return;
            }

            // Shift+Y mirrors along Y and Ctrl+Y redoes. A plain Y does nothing, because of the
            // return below. A plain X has no branch at all and also does nothing.
            if (args.Key == Key.Y)
            {
                // "左右镜像反转点云坐标XYZ,ShiftZ,ShiftY,ShiftX"
                if (shiftDown)
                    ReverseCloudPointCoorAxis(args.Key);

                if (ctrlDown)
                    OnClick_RedoButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            // Shift+Z mirrors along Z and Ctrl+Z undoes, matching the usual undo shortcut.
            if (args.Key == Key.Z)
            {
                // "左右镜像反转点云坐标XYZ,ShiftZ,ShiftY,ShiftX"
                if (shiftDown)
                    ReverseCloudPointCoorAxis(args.Key);

                if (ctrlDown)
                    OnClick_UndoButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            // From here on, each letter key acts whether or not Shift or Ctrl alone is held. Each
            // handler still checks its own button's IsEnabled state, so shortcuts respect the
            // locked UI.
            if (args.Key == Key.M)
            {
                OnClick_MeasureButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            if (args.Key == Key.P)
            {
                OnClick_ParameterButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            // Ctrl+O reaches OnClick_OpenButton with Ctrl held, which there opens the folder
            // picker instead of the file picker.
            if (args.Key == Key.O)
            {
                OnClick_OpenButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            if (args.Key == Key.S)
            {
                OnClick_SaveButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            if (args.Key == Key.C)
            {
                OnClick_TruncateButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            if (args.Key == Key.D)
            {
                OnClick_DeleteButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            if (args.Key == Key.V)
            {
                OnClick_CombineViewButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            if (args.Key == Key.R)
            {
                OnClick_BeginButton(this, new System.Windows.RoutedEventArgs());
                return;
            }

            // W toggles the display mode through the mode combo box; any other key is ignored.
            if (args.Key == Key.W)
                DisplayModeChange();
        }

        private void OnKeyUp(Object sender, KeyEventArgs args)
        {

        }

        private void OnClick_TruncateButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            // Crop keeps the selected points; the delete handler below removes them. Both disable
            // themselves at once so that the same selection is not applied twice.
            if (!this.TruncateButton.IsEnabled) return;

            this.TruncateButton.IsEnabled = false;
            this.DeleteButton.IsEnabled = false;
            // true keeps only the selected region; the delete handler passes false to remove it
            // instead.
            myPointCloudViewer.CropView(true);
            UpdateUndoRedoStatus();
        }

        private void OnClick_DeleteButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.DeleteButton.IsEnabled) return;

            this.TruncateButton.IsEnabled = false;
            this.DeleteButton.IsEnabled = false;
            myPointCloudViewer.CropView(false);
            UpdateUndoRedoStatus();
        }

        /// <summary>
        /// Starts an interactive noise-box session. While the modeless box window is open, every
        /// button except undo and redo is disabled, and the static IsAddNoise flag switches the
        /// viewers into box mode.
        /// </summary>
        public void OnClick_AddNoiseButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.AddNoiseButton.IsEnabled) return;

            ExcludeButtons(new List<string> { "UndoButton", "RedoButton" }, false);
            ViewForm.IsAddNoise = true;

            // A new window is made on each click; its events feed box size changes and apply
            // clicks back into the point cloud viewer.
            myBoxParamWindow = new BoxParameter();
            myBoxParamWindow.Owner = Application.Current.MainWindow;
            myBoxParamWindow.ButtonClickEvent += HandleButtonClickEvent;
            myBoxParamWindow.NumericUpDownValueChangedEvent += NumericUpDownValueChangedEvent;
            myBoxParamWindow.Closed += BoxParameter_Closed;
            myBoxParamWindow.Show();
        }

        public void OnClick_HelpButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            HelpWindow helpWindow = new HelpWindow();
            helpWindow.Owner = Application.Current.MainWindow;
            helpWindow.ShowDialog();
        }

        private void NumericUpDownValueChangedEvent(float a_length, float a_width, float a_height)
        {
            myPointCloudViewer.ResetBoxSize(a_length, a_width, a_height);
        }

        /// <summary>
        /// Noise is added only when the viewer accepts the current box parameters. The static
        /// m_method is copied onto the cube first, so the method chosen in the box window is used.
        /// </summary>
        private void HandleButtonClickEvent()
        {
            if (myPointCloudViewer.GetParameterOfBox())
            {
                myPointCloudViewer.addNoiseCube.method = ViewForm.m_method;
                myPointCloudViewer.AddNoise();
                UpdateUndoRedoStatus();
            }
        }

        /// <summary>
        /// Ends the noise session: clears the flag, hides the box and re-enables buttons. Crop and
        /// delete are set false explicitly because no selection is valid after the box session.
        /// </summary>
        private void BoxParameter_Closed(object sender, EventArgs e)
        {
            ViewForm.IsAddNoise = false;
            this.TruncateButton.IsEnabled = false;
            this.DeleteButton.IsEnabled = false;
            ExcludeButtons(new List<string> { "DeleteButton", "TruncateButton" }, true);
            myPointCloudViewer.UndisplayBox();
            UpdateUndoRedoStatus();
        }

        /// <summary>
        /// The Tag string holds the measure state. Entering measure mode disables all other buttons
        /// and clears the selection mode. Leaving it restores selection mode 3 and re-enables
        /// everything but crop and delete.
        /// </summary>
        public void OnClick_MeasureButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.MeasureButton.IsEnabled) return;

            if (this.MeasureButton.Tag.ToString() == "false")
            {
                this.MeasureButton.IsChecked = true;
                // Index -1 clears the selection; the SelectionChanged handler passes that -1 on to
                // both viewers as their selection_mode.
                this.SelectModeComboBox.SelectedIndex = -1;
                this.SelectModeComboBox.IsEnabled = false;
                this.ExcludeButtons(new List<string> { "MeasureButton" }, false);
                myReconstructViewer.StartMeasure(true);
                myPointCloudViewer.StartMeasure(true);
                this.MeasureButton.Tag = "true";
            }
            else
            {
                this.MeasureButton.IsChecked = false;
                this.SelectModeComboBox.SelectedIndex = 3;
                this.SelectModeComboBox.IsEnabled = true;
                // Crop and delete stay as they were while measuring, which is disabled, until a
                // new selection enables them.
                this.ExcludeButtons(new List<string> { "DeleteButton", "TruncateButton" }, true);
                myReconstructViewer.StartMeasure(false);
                myPointCloudViewer.StartMeasure(false);
                this.MeasureButton.Tag = "false";
                UpdateUndoRedoStatus();
            }
        }

        /// <summary>
        /// Toggles between two columns and one. Single-window mode collapses column 2 and draws the
        /// shapes over the points in the left viewer. Two-window mode restores equal star widths
        /// for columns 0 and 2 and moves the shapes back to the right viewer only.
        /// </summary>
        public void OnClick_CombineViewButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.CombineViewButton.IsEnabled) return;

            //Swap
            if (this.CombineViewButton.Tag.ToString() == "false")
            {
                // Width 0 hides the right column, and the splitter is disabled so that it cannot
                // be dragged open again.
                ControlContainer.ColumnDefinitions[2].Width = new GridLength(0);
                myPointCloudViewer.DisplayShapes(true);
                this.ControlSplitter.IsEnabled = false;
                this.CombineViewButton.Tag = "true";
                this.CombineViewButton.Label = "双窗模式";
                myPointCloudViewer.ModeleditVisible = true;
            }
            else
            {
                // Column 0 is reset too, because the splitter may have resized it before
                // single-window mode was entered.
                ControlContainer.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                ControlContainer.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                this.ControlSplitter.IsEnabled = true;
                myPointCloudViewer.RemoveShapes(false);
                myReconstructViewer.DisplayShapes(true);
                this.CombineViewButton.Tag = "false";
                this.CombineViewButton.Label = "单窗模式";
                myPointCloudViewer.ModeleditVisible = false;
            }
        }

        /// <summary>
        /// The dialog is modal; each save it raises re-checks undo/redo, because saving parameters
        /// can change the command history.
        /// </summary>
        public void OnClick_ParameterButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.ParameterButton.IsEnabled) return;

            var parameterWindow = new ParameterWindow();
            parameterWindow.Owner = Application.Current.MainWindow;
            parameterWindow.Save += OnSaveParameters;
            parameterWindow.ShowDialog();
        }

        /// <summary>
        /// Handled stops the click from routing on to parent elements such as the enclosing menu
        /// button. The whole JSON file text is passed to Proxyer.SetRootParam as is.
        /// </summary>
        public void OnClick_ImportParametersButton(Object a_sender, System.Windows.RoutedEventArgs a_Args)
        {
            a_Args.Handled = true;
            var openJsonDialog = new System.Windows.Forms.OpenFileDialog();
            openJsonDialog.Filter = "Supported files (*.json)|*.json";
            var result = openJsonDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                string file_path = openJsonDialog.FileName;
                if (file_path != null && File.Exists(file_path)) {
                    Proxyer.SetRootParam(File.ReadAllText(file_path));
                }
            }
        }

        /// <summary>
        /// Writes the parameter JSON from Proxyer.GetRootParam, overwriting any existing file at
        /// the chosen path.
        /// </summary>
        public void OnClick_ExportParametersButton(Object a_sender, System.Windows.RoutedEventArgs a_Args)
        {
            a_Args.Handled = true;
            var saveJsonDialog = new System.Windows.Forms.SaveFileDialog();
            saveJsonDialog.Filter = "json files (*.json)|*.json";
            saveJsonDialog.FilterIndex = 2;
            saveJsonDialog.RestoreDirectory = true;
            var result = saveJsonDialog.ShowDialog();
            if(result == System.Windows.Forms.DialogResult.OK)
            {
                string parametersJson = Proxyer.GetRootParam("placeholder");
                File.WriteAllText(saveJsonDialog.FileName, parametersJson);
            }
        }

        private void OnClick_OpenButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.OpenFileButton.IsEnabled) return;

            // Holding Ctrl at click time, or pressing Ctrl+O, opens a folder picker; otherwise a
            // file picker opens.
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control) { OpenFolder(); return; }

            OpenFile();
        }

        private void OnClick_SaveButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.SaveFileButton.IsEnabled) return;

            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // Offers .pcd and .cwrm output; the request sent below carries the chosen extension as
            // FileType.
            saveFileDialog.Filter = "pcd files (*.pcd)|*.pcd|cwrm files (*.cwrm)|*.cwrm";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            var result = saveFileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The same object drives both commands: FileType/FilePath for the save, and a
                // JSON-RPC 2.0 style method/params/id body for the HTTP message.
                JObject reqObj = new JObject
                {
                    ["FileType"] = Path.GetExtension(saveFileDialog.FileName),
                    ["FilePath"] = saveFileDialog.FileName,
                    ["method"] = "LoadFile",
                    ["params"] = new JArray
                    {
                        saveFileDialog.FileName
                    },
                    ["id"] = 0,
                    ["jsonrpc"] = "2.0"
                };
                StringBuilder jsonString = new StringBuilder();
                string str = reqObj.ToString();

                for (int i = 0; i < str.Length; i++)
                {
                    char c = str[i];

                    if (c >= 0x4E00 && c <= 0x9FFF)
                    {
                        jsonString.Append($"\\u{(int)c:x4}");  // 以Unicode编码形式追加到StringBuilder
                    }
                    else
                    {
                        jsonString.Append(c);  // 非中文字符直接追加
                    }
                }

                // The save command gets the unescaped JSON; only the HTTP message below uses the
                // escaped copy.
                Proxyer.AppProxy.ExecuteCmd(Proxyer.FileSaveCmd, reqObj.ToString());
                // Only non-.pcd saves, such as .cwrm, are also reported through the HTTP message
                // command.
                if (Path.GetExtension(saveFileDialog.FileName) != ".pcd")
                {
                    Proxyer.AppProxy.ExecuteCmd(Proxyer.HttpMessageCmd, jsonString.ToString());
                }

                // A save clears the history, so edits cannot be undone past the saved state.
                Proxyer.AppProxy.ClearUndoRedoList();
                UpdateUndoRedoStatus();
            }
        }

        /// <summary>
        /// Undo and redo both redraw points and shapes after stepping the history, because a step
        /// can change either one. Shapes go into the point cloud viewer only in single-window mode.
        /// </summary>
        private void OnClick_UndoButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.UndoButton.IsEnabled) return;

            if (Proxyer.AppProxy.CanUndo())
            {
                Proxyer.AppProxy.Undo();
                
                myPointCloudViewer.DisplayPoints(false);
                if(CombineViewButton.Tag.ToString() == "true")
                {
                    myPointCloudViewer.DisplayShapes(false);
                }
                myReconstructViewer.DisplayShapes(false);
                UpdateUndoRedoStatus();
            }

        }

        private void OnClick_RedoButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.RedoButton.IsEnabled) return;

            if (Proxyer.AppProxy.CanRedo())
            {
                Proxyer.AppProxy.Redo();

                myPointCloudViewer.DisplayPoints(false);
                if (CombineViewButton.Tag.ToString() == "true")
                {
                    myPointCloudViewer.DisplayShapes(false);
                }
                myReconstructViewer.DisplayShapes(false);
                UpdateUndoRedoStatus();
            }
        }

        /// <summary>
        /// Runs reconstruction on a pool thread. All buttons except Terminate are disabled, so
        /// Terminate keeps its current state and can stop the command. The old shapes are removed
        /// first.
        /// </summary>
        private async void OnClick_BeginButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.BeginButton.IsEnabled) return;

            ExcludeButtons(new List<string> { "TerminateButton" }, false);
            Progress.Visibility = Visibility.Visible;

            myReconstructViewer.UndisplayAll();
            await Task.Run(() =>{
                    Proxyer.AppProxy.ExecuteCmd(Proxyer.ReconstructCmd);
                }
            );

            // Runs after the await on the UI thread and redraws the new shapes in the reconstruct
            // viewer and, in single-window mode, also in the point cloud viewer.
            RefreshShapes();

            Progress.Visibility = Visibility.Hidden;
            ExcludeButtons(new List<string> { "UndoButton", "RedoButton", "TruncateButton", "DeleteButton" }, true);

            // Reconstruction starts a fresh history; the earlier edits can no longer be undone.
            Proxyer.AppProxy.ClearUndoRedoList();
            UpdateUndoRedoStatus();

        }
        
        /// <summary>
        /// Sends {"Terminate": true} as the parameters of the running command. With no active
        /// command, nothing is sent. Unlike the other handlers, this does not check the button's
        /// IsEnabled.
        /// </summary>
        private void OnClick_TerminateButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (Proxyer.AppProxy.HasActiveCmd())
            {
                JObject paramsObj = new JObject
                {
                    ["Terminate"] = true
                };
                Proxyer.AppProxy.SetCmdParams(paramsObj.ToString());
            }
        }

        private void OnClick_RefreshCloudButton(Object a_sender, System.Windows.RoutedEventArgs a_args)
        {
            if (!this.OpenCloudButton.IsEnabled) return;

            // Reloads the current source; the .pcd path wins when both paths are set, and with
            // neither set nothing happens.
            if (mPCDFilePath != null)
            {
                LoadFile(mPCDFilePath);
            }
            else if(mFolderPath != null)
            {
                LoadFolder(mFolderPath);
            }

        }

        /// <summary>
        /// The null checks matter because SelectionChanged can fire during InitializeComponent,
        /// before the constructor creates the viewers.
        /// </summary>
        private void DensityComboBox_SelectionChanged(object ComboBox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.DensityComboBox.SelectedItem != null && myReconstructViewer != null && myPointCloudViewer != null)
            {
                myPointCloudViewer.configForUI = new ConfigForUI();
                // Leaf size runs opposite to the list position: index 0 gives 6 and index 2 gives
                // 4, so later entries give smaller leaves.
                myPointCloudViewer.configForUI.leaf_size = 6-this.DensityComboBox.SelectedIndex;
                myPointCloudViewer.ConfigForUI();
            }
        }

        /// <summary>
        /// Both viewers always get the same selection mode index, including -1 while measuring.
        /// </summary>
        private void SelectModeComboBox_SelectionChanged(object ComboBox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (myReconstructViewer != null && myPointCloudViewer != null)
            {
                myReconstructViewer.selection_mode = this.SelectModeComboBox.SelectedIndex;
                myReconstructViewer.ChangeSelectionMode();
                myPointCloudViewer.selection_mode = this.SelectModeComboBox.SelectedIndex;
                myPointCloudViewer.ChangeSelectionMode();
            }
        }

        private void ModeComboBox_SelectionChanged(object ComboBox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (myReconstructViewer != null && myPointCloudViewer != null)
            {
                myReconstructViewer.SwitchDisplayMode();
                myPointCloudViewer.SwitchDisplayMode();
            }
        }

        private void DisplayModeChange()
        {
            if (myReconstructViewer != null && myPointCloudViewer != null)
            {
                // Toggles the index: 0 becomes 1, and any other value becomes 0. The new index
                // raises the combo box's SelectionChanged event, and the display switch itself is
                // done from there rather than here.
                ModeComboBox.SelectedIndex = Convert.ToInt32(ModeComboBox.SelectedIndex) == 0 ? 1 : 0;
            }
        }

        /// <summary>
        /// Sets IsEnabled to status on every button in button_lists whose name is not in lists;
        /// excluded buttons keep their current state. A name with no matching element makes the
        /// cast yield null and the access throw.
        /// </summary>
        public void ExcludeButtons(List<string> lists, bool status)
        {
            foreach(var name in button_lists)
            {
                if (!lists.Contains(name))
                {
                    (FindName(name) as System.Windows.UIElement).IsEnabled = status;
                }
            }
        }

        /// <summary>
        /// Only the point cloud viewer's mouse-up reaches this. While measuring, crop and delete
        /// are left untouched.
        /// </summary>
        private void OnSelectionRelease(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            if (MeasureButton.Tag.ToString() == "false")
            {
                if (ViewForm.IsSelectedArea)
                {
                    bool IsSelectionEmpty = myPointCloudViewer.IsSeveralPointsSelected();

                    // Crop and delete are both enabled exactly when IsSeveralPointsSelected
                    // returns true for the selected area.
                    this.TruncateButton.IsEnabled = IsSelectionEmpty;
                    this.DeleteButton.IsEnabled = IsSelectionEmpty;
                }
                else
                {
                    this.TruncateButton.IsEnabled = false;
                    this.DeleteButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Raised on every mouse move in either viewer, so undo/redo follow edits made by dragging
        /// without needing a click.
        /// </summary>
        private void OnModelEdit(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            if (MeasureButton.Tag.ToString() == "false" && SelectModeComboBox.SelectedIndex == 3)  //进入模型编辑状态
            {
                UpdateUndoRedoStatus();
            }
        }

        public void OnSaveParameters(object sender, EventArgs args)
        {
            UpdateUndoRedoStatus();
        }

        /// <summary>
        /// Refreshes the reconstruct viewer before drawing its shapes. The point cloud viewer draws
        /// them too only in single-window mode, where the right column is hidden.
        /// </summary>
        public void RefreshShapes()
        {
            myReconstructViewer.Refresh();
            myReconstructViewer.DisplayShapes(true);

            if (CombineViewButton.Tag.ToString() == "true")
            {
                myPointCloudViewer.DisplayShapes(false);
            }
        }

        /**
         * 网口检查焊缝、缺陷程序
         */
        private void initVisionServer()
        {
            // Runs on a pool thread from the constructor. Any exception is printed in red to the
            // console and swallowed; if the SocketServer constructor throws, myServer stays null.
            try
            {
                myServer = new SocketServer();
                myServer.startServer();
            }
            catch (Exception e)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("通讯建立异常" + "\n" + e.Message);
                Console.ResetColor();
            }
        }

        /// <summary>
        /// Returns whether a file was chosen. LoadFile runs without being awaited, so true means
        /// the load has started, not that it has finished.
        /// </summary>
        private bool OpenFile()
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Supported files (*.pcd;*.stp;*.step;*.brep;*.cwrm;*.cwm;)|*.pcd;*.stp;*.step;*.brep;*.cwrm;*.cwm";
            var result = openFileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                LoadFile(openFileDialog.FileName);
                return true;
            }
            return false;
        }

        private bool OpenFolder()
        {
            var openFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            var result = openFolderDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The field is set before LoadFolder runs; LoadFolder sets it again and clears the
                // .pcd path once the read completes.
                mFolderPath = openFolderDialog.SelectedPath;
                LoadFolder(mFolderPath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disabled undo/redo buttons are also drawn at half opacity, so their state shows even
        /// where the ribbon style does not grey them out.
        /// </summary>
        private void UpdateUndoRedoStatus()
        {
            if (Proxyer.AppProxy.CanUndo())
            {
                UndoButton.IsEnabled = true;
                UndoButton.Opacity = 1;
            }
            else
            {
                UndoButton.IsEnabled = false;
                UndoButton.Opacity = 0.5;
            }

            if (Proxyer.AppProxy.CanRedo())
            {
                RedoButton.IsEnabled = true;
                RedoButton.Opacity = 1;
            }
            else
            {
                RedoButton.IsEnabled = false;
                RedoButton.Opacity = 0.5;
            }
        }

        /// <summary>
        /// Drops are offered as Copy only for file-drop data and only outside measure mode;
        /// anything else shows the no-drop cursor.
        /// </summary>
        protected void ViewForm_OnDragEnter(Object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) && MeasureButton.Tag.ToString() == "false")
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// Handles only a single dropped item; several items at once are ignored. The item may be a
        /// file, passed to LoadFile, or a folder, passed to LoadFolder.
        /// </summary>
        protected void ViewForm_OnDragDrop(Object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (MeasureButton.Tag.ToString() == "false")
            {
                string[] files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                if (files.Length == 1)
                {
                    if (File.Exists(files[0]))
                    {
                        LoadFile(files[0]);
                    }
                    else if (Directory.Exists(files[0]))
                    {
                        LoadFolder(files[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Re-initialises both viewers' events, the same step LoadFile and LoadFolder take after a
        /// read.
        /// </summary>
        private void ViewForm_LostFocus(Object sender, EventArgs e)
        {
            myReconstructViewer.InitEvent();
            myPointCloudViewer.InitEvent();
        }
    }
}   
