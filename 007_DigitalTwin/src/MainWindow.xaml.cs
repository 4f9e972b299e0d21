/*
 * Main WPF window of the digital twin. It creates the left-hand parameter panels and the embedded
 * 3D viewer, starts the TCP message server and turns ribbon buttons and viewer context-menu items
 * into named backend commands through Proxyer.Proxy. The third command-line argument chooses one
 * of three launch modes: embedded, where the viewer is created later through a posted window
 * message; temporary, guarded by a global atom and using its own port and cache folders; or
 * normal. Backend callbacks can arrive on any thread. They are queued and handled on the UI thread
 * by a dispatcher timer, one per tick. The same timer polls backend state to enable or disable the
 * window and the weld list. Every command start goes through BeginCommand, which ends the active
 * command and switches the left panel by its FormMap key.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using DigitalTwin.OtherUI;
using Fluent;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Application = System.Windows.Application;

namespace DigitalTwin
{
    /// <summary>
    ///     MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Culture chosen from the registry at startup. GetLanguageFormRegistry replaces it before
        /// InitializeComponent runs.
        /// </summary>
        public static CultureInfo m_culture_info = new("zh-CN");
        public static string m_lang = "zh-CN";
        /// <summary>
        /// Set only when the third argument is "MelriNex". It keeps the ribbon row collapsed and
        /// delays viewer creation until the window message arrives.
        /// </summary>
        private static bool m_openby_melrinex;


        /// <summary>
        /// View container that holds the 3D viewer and the simulation view. It is null until
        /// InitViewerWinForm runs, so callers check it before use.
        /// </summary>
        private static WinformView m_winform_view;
        private static simulateForm m_simu;
        private static bool m_thread_state;
        /// <summary>
        /// Context load state: -1 means no load has finished yet, 0 means the last load reported an
        /// exception, and 1 means a load completed. The timer re-enables the UI only when the value
        /// is positive.
        /// </summary>
        private static int m_context_loaded = -1;

        /// <summary>
        /// Custom message id that the timer posts to this window and myHook listens for, used to
        /// create the viewer late in embedded mode.
        /// </summary>
        public const uint WM_APP = 37138u;

        /// <summary>
        /// Left panel shown now. UpdateUIParam and MousePress forward to it, and it can also hold
        /// the nozzle form, which is not in FormMap.
        /// </summary>
        private IBaseForm mCurLeftForm;
        private DebugForm debugForm;
        private WeldParamForm weldParamForm;
        private SeriesWeldParamForm seriesWeldParamForm;
        private WeldListForm weldListForm;
        private SimulateForm simulateForm;
        private SetPositionForm setPositionForm;
        private SetBenchPoseForm setBenchPose;
        private CalibrateForm calibrateForm;
        private MultiWeldForm multiWeldForm;
        private CaliPark caliParkForm;
        private ParkWorkpieceForm parkWorkpieceForm;
        private SetWeldLayerForm setWeldLayerForm;
        private GenerateWorkpieceWindow generateWorpieceWindow;
        private FrmGenerateNozzle frmGenerateNozzle;
        private FrmGeneBumper frmGeneBumper;
        private CaliMiddleParkForm caliMiddleParkForm;
        private AddObstructionForm addObstructionForm;
        private WeldTemplateParam weldTemplateParamForm;
        private SortWeldOnModelForm sortWeldOnModelForm;
        private OtherUI.SelectFaceToAddWeldForm selectFaceToAddWeldForm;
        private FilterWeldsParam filterWeldsParamForm;
        private BatchGenerateSeriesWelds batchGenerateSeriesWeldsForm;
        private BatchGenerateMultiWelds batchGenerateMultiWeldsForm;
        private BatchGenerateSingleWelds batchGenerateSingleWeldsForm;
        private AutoGenerateWeldsForm autoGenerateWeldsForm;
        private OtherUI.SelectRibPlate selectRibPlateForm;
        private MoveObstruction moveObstructionForm;
        private ModelProcessForm modelProcessForm;
        private InitialPositioningResultForm initialPositioningResultForm;
        private OtherUI.MeasureLength measureLengthForm;
        private LugBossForm lugBossForm;
        private BuildWorkpieceByTeachingPointForm buildWorkpieceByTeachingPointForm;
        private UniaxialBenchSelectForm uniaxialBenchSelectForm;
        private ParamCallBack jsonCall;
        /// <summary>
        /// Backend callbacks (JSON strings) are written here from any thread and read only by
        /// TimerTimer on the UI thread, which is why a concurrent queue is used.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<string> calBackQueue;
        private TcpServer m_tcp_server;
        /// <summary>
        /// True when launched with "BrilaZo" as the third argument. It switches ports, cache
        /// folders, menus and a few forms to their temporary variants.
        /// </summary>
        private bool TemporaryBCDTwin;
        private IntPtr melrinex_window_ptr;
        private string m_root_path;
        private EditWorkpieceInitiator _editWorkpieceInitiator;
        private bool isRibbonMin;

        /// <summary>
        /// Maps the string names used by BeginCommand and SetCurLeftForm to panel instances. A name
        /// missing from this map leaves the current panel in place.
        /// </summary>
        private Dictionary<string, IBaseForm> FormMap = new Dictionary<string, IBaseForm>();
        private ProgressForm progressForm = new ProgressForm();
        /// <summary>
        /// Last state applied by SetEnable. Repeated requests for the same state are ignored.
        /// </summary>
        private bool UIState = true;
        /// <summary>
        /// Cleared when this instance must not delete the global atom: it already released it in
        /// OnClosing, or it is a duplicate temporary instance closing itself and the atom belongs
        /// to the other instance.
        /// </summary>
        private bool need_clear_TemporaryBCDTwin = true;
        private ControlShowingManager _controlShowingManager = new ControlShowingManager();
        /// <summary>
        /// True until a viewer exists. Only in embedded mode does it stay true, and then the timer
        /// posts WM_APP once to create the viewer.
        /// </summary>
        private bool m_once = true;
        /// <summary>
        /// Set while TimerTimer runs, including across its awaits, so the next tick returns at
        /// once.
        /// </summary>
        private bool m_tick_busy;

        public event PropertyChangedEventHandler PropertyChanged;

        private delegate void DelegateUpdateProgressBar(JObject a_progress_info);

        public static OCCViewer mViewerWinform { get; set; }

        [DllImport("kernel32.dll")]
        public static extern uint GlobalAddAtom(string lpString);

        [DllImport("kernel32.dll")]
        public static extern uint GlobalFindAtom(string lpString);

        [DllImport("kernel32.dll")]
        public static extern uint GlobalDeleteAtom(uint nAtom);

        [DllImport("user32.dll")]
        private static extern IntPtr PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        ///     获取窗口单例
        /// </summary>
        /// <returns></returns>
        public static MainWindow GetInstance()
        {
            // Returns null if the application's main window is not a MainWindow.
            return Application.Current.MainWindow as MainWindow;
        }


        /// <summary>
        ///     判断当前Context命令是否存活
        /// </summary>
        /// <returns></returns>
        public bool IsCurCommandAlive(string cmdName = "")
        {
            // An empty backend command name means no command is active. With no argument the
            // method reports whether any command is active; otherwise it requires an exact name
            // match.
            var curCmd = Proxyer.Proxy.GetAppData("GetCurCmdName");
            if (cmdName.Length == 0) return curCmd.Length > 0;

            return curCmd.Equals(cmdName);
        }

        /// <summary>
        /// Releases what the window owns: the TCP listener, the generator windows, the
        /// workpiece-editor initiator and the temporary-mode atom. A normal instance saves its
        /// config here instead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            //关闭socket 服务
            if (m_tcp_server != null) m_tcp_server.Stop();

            if (generateWorpieceWindow != null) generateWorpieceWindow.Close();

            if (frmGenerateNozzle != null) frmGenerateNozzle.Close();

            if (_editWorkpieceInitiator != null)
            {
                _editWorkpieceInitiator.ShutDown();
                _editWorkpieceInitiator = null;
            }

            if (TemporaryBCDTwin)
            {
                // The flag is cleared right after, so the finalizer does not delete the atom a
                // second time.
                if (need_clear_TemporaryBCDTwin) GlobalDeleteAtom(GlobalFindAtom("BrilaZo"));
                need_clear_TemporaryBCDTwin = false;
            }
            else
            {
                DigitalTwinConfig.SaveToFile();
            }

            ExceptionMessage.MessageClose();
        }

        public MainWindow()
        {
            // Runs before InitializeComponent so that the thread culture and UI culture are set
            // before the XAML resources load.
            GetLanguageFormRegistry();
            InitializeComponent();
            var processes = Process.GetProcessesByName("MelriNex");
            // Stores the handle only when exactly one process with that name is running.
            if (processes.Length == 1) melrinex_window_ptr = processes[0].Handle;

            var cmdParams = Environment.GetCommandLineArgs();
            // InitLeftForm reads the temporary-instance flag, so it is set first.
            TemporaryBCDTwin = cmdParams.Length == 3 && cmdParams[2] == "BrilaZo";
            // InitLeftForm must run before any InitViewerWinForm call, because viewer setup
            // subscribes to addObstructionForm, which this creates.
            InitLeftForm();
            // Embedded mode: the window goes borderless and maximized with its menu hidden, and no
            // viewer is built here because m_once stays true. The timer later posts WM_APP and
            // myHook creates it.
            if (cmdParams.Length == 3 && cmdParams[2] == "MelriNex")
            {
                m_openby_melrinex = true;
                menu.Visibility = Visibility.Hidden;
                WindowState = WindowState.Maximized;
                WindowStyle = WindowStyle.None;
                ResizeMode = ResizeMode.NoResize;
                BorderBrush = grid.Background;
                grid.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Star);
                GlobalDeleteAtom(GlobalFindAtom("BrilaZo"));
                Proxyer.Proxy.OpenByNC();
            }
            else if (cmdParams.Length == 3 && cmdParams[2] == "BrilaZo")
            {
                // The global atom works as a single-instance guard. The first temporary instance
                // registers it; a later one finds it and closes without touching it.
                if (GlobalFindAtom("BrilaZo") == 0)
                {
                    GlobalAddAtom("BrilaZo");
                    InitViewerWinForm();
                    m_once = false;
                    Proxyer.Proxy.SetTemporaryMode();
                }
                else
                {
                    // 临时实例已存在，直接关闭
                    need_clear_TemporaryBCDTwin = false;
                    Close();
                    return;
                }
            }
            else
            {
                InitViewerWinForm();
                m_once = false;
            }

            // Backend callbacks only enqueue their JSON. TimerTimer handles them later on the UI
            // thread.
            jsonCall += JsonCallBackFunction;
            Proxyer.Proxy.InitCallBackConnect(jsonCall);
            _editWorkpieceInitiator = new EditWorkpieceInitiator(TemporaryBCDTwin);
            // In embedded mode no simulation view exists yet, so myHook adds this subscription
            // after it builds the viewer.
            if (!m_openby_melrinex) weldListForm.SimulateEvent += SimuViewHandler;

            Loaded += (sender, args) =>
            {
                // One TimeSpan tick is 100 ns, so 100000 ticks make the 10 ms interval. The timer
                // starts only once the window has loaded.
                var timer = new DispatcherTimer { Interval = new TimeSpan(100000L) };
                timer.Tick += TimerTimer;
                timer.Start();
            };

            m_root_path = Proxyer.Proxy.GetAppData("GetRootDirPath");
            if (TemporaryBCDTwin)
            {
                // Temporary mode uses the Temporary subfolders and port 2561, so it can run beside
                // a normal instance on 2560. Both modes empty their cache folders and remove log
                // and curve subfolders older than 15 days.
                CreateCacheDir(m_root_path + "/Temporary/cache/saveMoveCache/");
                CreateCacheDir(m_root_path + "/Temporary/cache/PointCloud/");
                DeleteFile(m_root_path + "/Temporary/logs/", 15);
                DeleteFile(m_root_path + "/Temporary/curves/", 15);
                m_tcp_server = new TcpServer(2561);
            }
            else
            {
                CreateCacheDir(m_root_path + "/cache/saveMoveCache/");
                CreateCacheDir(m_root_path + "/cache/PointCloud/");
                DeleteFile(m_root_path + "/logs/", 15);
                DeleteFile(m_root_path + "/curves/", 15);
                m_tcp_server = new TcpServer(2560);
            }

            // Incoming TCP messages are passed to the general handler and to the workpiece-editor
            // handler.
            m_tcp_server.RegisterMessageHandler(new MessageHandlerBase[]
                { new MessageHandler(), new PartEditorMessageHandler(_editWorkpieceInitiator) });
            DigitalTwinConfig.LoadFromFile();
            // Only when a viewer already exists (normal and temporary modes) are the zoom and the
            // default-view label applied here.
            if (m_winform_view != null)
            {
                var defaultView = DigitalTwinConfig.UserConfig.userConfigRef.m_default_view;
                Proxyer.Proxy.ZoomAllView();
                m_winform_view.ClearAllButtonTail();
                m_winform_view.UpdateDefaultViewText(defaultView);
            }

            calBackQueue = new System.Collections.Concurrent.ConcurrentQueue<string>();
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            Proxyer.Proxy.UpdateVersion(version.Major, version.Minor);
            if (TemporaryBCDTwin)
            {
                // A temporary instance loads the fixed layout at once and hides the buttons it
                // does not support. The handler is async void, so the constructor continues while
                // the load runs.
                btnOpenDefault_Click(new object(), new RoutedEventArgs());
                HideTemporaryBCDTwinBtn();
            }

            // Any change to the left panel's enabled state hides the collision list.
            cntcLeft.IsEnabledChanged += LeftFormStateChange;
            _editWorkpieceInitiator.Start();
        }

        /// <summary>
        /// Performs the same cleanup as OnClosing, also empties the cache folders and then tells
        /// the backend the app is closing. The need_clear flag stops a second atom deletion.
        /// </summary>
        ~MainWindow()
        {
            if (TemporaryBCDTwin)
            {
                DelectCacheDir(m_root_path + "/Temporary/cache/saveMoveCache/");
                DelectCacheDir(m_root_path + "/Temporary/cache/PointCloud/");
                if (need_clear_TemporaryBCDTwin) GlobalDeleteAtom(GlobalFindAtom("BrilaZo"));
            }
            else
            {
                DelectCacheDir(m_root_path + "/cache/saveMoveCache/");
                DelectCacheDir(m_root_path + "/cache/PointCloud/");
                DigitalTwinConfig.SaveToFile();
            }

            if (_editWorkpieceInitiator != null)
            {
                _editWorkpieceInitiator.ShutDown();
                _editWorkpieceInitiator = null;
            }

            Proxyer.Proxy.CloseApp();
        }

        private void SimuViewHandler(bool is_open)
        {
            // Shows or hides the simulation view and tells the simulation form the same state.
            m_winform_view.SetSimuShow(is_open);
            m_simu.SetSimuateState(is_open);
        }

        /// <summary>
        /// Backend callback entry point. It only queues the message and returns a fixed string to
        /// the backend.
        /// </summary>
        private string JsonCallBackFunction(string str)
        {
            calBackQueue.Enqueue(str);
            return "test";
        }

        public void AddToCallBackQueue(string str)
        {
            calBackQueue.Enqueue(str);
        }

        /// <summary>
        /// A progressValue of -1 ends the bar without an update, and 100 applies the update and
        /// then ends it. For example, 40 shows 40 and keeps the bar open. TopMost is read as "bar
        /// already showing" because ShowProgressBar sets it.
        /// </summary>
        private void UpdateProgressBar(JObject a_progress_info)
        {
            var barTitle = a_progress_info["barTitle"].ToString();
            var progressValue = (int)a_progress_info["progressValue"];
            var progressString = a_progress_info["progressString"].ToString();
            lock (progressForm)
            {
                if (!progressForm.TopMost) progressForm.StartProgress();

                if (progressValue != -1) progressForm.Update(barTitle, progressValue, progressString);

                if (progressValue == -1 || progressValue == 100) progressForm.EndProgress();
            }
        }

        /// <summary>
        /// Temporary mode keeps only the temporary-export button visible among these ribbon items.
        /// </summary>
        private void HideTemporaryBCDTwinBtn()
        {
            Context.Visibility = Visibility.Collapsed;
            programming.Visibility = Visibility.Collapsed;
            setWorkpiece.Visibility = Visibility.Collapsed;
            setWorkbench.Visibility = Visibility.Collapsed;
            help.Visibility = Visibility.Collapsed;
            ExportModel.Visibility = Visibility.Collapsed;
            traceShow.Visibility = Visibility.Collapsed;
            WeldSimuShow.Visibility = Visibility.Collapsed;
            ShowFlySearchFace.Visibility = Visibility.Collapsed;
            ExportCurTemporary.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Builds the WinForms viewer and simulation view inside a WindowsFormsHost, then places it
        /// in a tab whose header is collapsed. Once the tab is added, IsDocumentOpen is true.
        /// </summary>
        public void InitViewerWinForm()
        {
            var host = new System.Windows.Forms.Integration.WindowsFormsHost();
            mViewerWinform = new OCCViewer();
            // The viewer can lock and unlock the UI through ProtectMultiThreading during its own
            // background work.
            mViewerWinform.m_protect_muti_thread += ProtectMultiThreading;
            mViewerWinform.Show();
            mViewerWinform.SizeChanged += LeftFormSizeChanged;
            m_winform_view = new WinformView();
            m_simu = new simulateForm();
            m_simu.Show();
            // The simulation form is shown before it is added to the view container and then
            // hidden through SetSimuShow(false).
            m_simu.TopMost = true;
            m_winform_view.AddSimuView(m_simu);
            m_winform_view.AddView(mViewerWinform);
            m_winform_view.Show();
            m_winform_view.SetSimuShow(false);
            host.Child = m_winform_view;
            mViewerWinform.ViewUpHandler += m_winform_view.WinformView_MouseClick;
            addObstructionForm.UpdateObstructionListAction += m_winform_view.UpdateObstructionListPanel;
            addObstructionForm.CreateRightMenu(m_winform_view);

            var tabItem = new TabItem();
            tabItem.HorizontalAlignment = HorizontalAlignment.Stretch;
            tabItem.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            tabItem.VerticalContentAlignment = VerticalAlignment.Stretch;
            tabItem.IsSelected = true;
            tabItem.Visibility = Visibility.Collapsed;
            tabItem.Content = host;
            tabItem.Header = "Document ";
            tabViewPanel.Items.Add(tabItem);
            tabViewPanel.Focus();
            tabViewPanel.LostFocus += TabViewPanel_LostFocus;
            RaisePropertyChanged("IsDocumentOpen");
            InitMouseMenu();
            // Clears the embedded-mode request so the timer does not post WM_APP again after the
            // viewer exists.
            MessageHandler.m_need_to_update_view = false;
            SetDefaultLanguage();
            m_winform_view.UpdateDefaultViewText(Proxyer.Proxy.GetDefaultView());
        }

        public void UpdateObstructionList()
        {
            m_winform_view.UpdateObstructionListPanel();
        }

        public void HideObstructionListPanel()
        {
            m_winform_view.HideObstructionListPanel();
        }

        public bool IsClickValid()
        {
            // Viewer clicks count only while ProtectMultiThreading has not disabled them and the
            // backend NC state is 0.
            return mViewerWinform.ClickValid && Proxyer.Proxy.GetNCState() == 0;
        }

        public bool IsRightClickValid()
        {
            // Right clicks are also refused while the collision list is showing.
            return IsClickValid() && !m_winform_view.IsCollisionShowing();
        }

        private void TabViewPanel_LostFocus(object sender, RoutedEventArgs e)
        {
            SetWinformMenuvisible();
        }

        private void SetWinformMenuvisible()
        {
            // Hides the view menu whenever the tab panel or the whole window loses focus.
            if (m_winform_view != null) m_winform_view.SetViewMenuVisible(false);
        }

        private void LeftFormSizeChanged(object sender, EventArgs e)
        {
            // Keeps every left panel as tall as the viewer. Each registered form is cast to
            // UserControl for this.
            if (!IsDocumentOpen) return;

            foreach (var form in FormMap)
                (form.Value as UserControl).Height = Convert.ToDouble(((OCCViewer)sender).Height);
        }

        private void LeftFormStateChange(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue) AutoHideCollisionList();
        }

        private void SetWorkSpaceVisible(bool flag)
        {
            if (m_winform_view != null) m_winform_view.SetShowPointCloudVisible(flag);
        }

        /// <summary>
        /// Creates every left panel, registers it under its FormMap name and wires its events. The
        /// names added here are the same strings that BeginCommand and SetCurLeftForm callers pass,
        /// and Dictionary.Add throws if a name is added twice.
        /// </summary>
        public void InitLeftForm()
        {
            weldListForm = new WeldListForm();
            debugForm = new DebugForm();
            weldParamForm = new WeldParamForm();
            seriesWeldParamForm = new SeriesWeldParamForm();
            this.simulateForm = new SimulateForm();
            calibrateForm = new CalibrateForm();
            multiWeldForm = new MultiWeldForm();
            // The multi-weld panel receives the shared weld-parameter panel.
            multiWeldForm.m_weld_param_form = weldParamForm;
            setPositionForm = new SetPositionForm();
            setBenchPose = new SetBenchPoseForm();
            caliParkForm = new CaliPark();
            parkWorkpieceForm = new ParkWorkpieceForm();
            setWeldLayerForm = new SetWeldLayerForm();
            caliMiddleParkForm = new CaliMiddleParkForm();
            frmGeneBumper = new FrmGeneBumper();
            addObstructionForm = new AddObstructionForm();
            weldTemplateParamForm = new WeldTemplateParam();
            sortWeldOnModelForm = new SortWeldOnModelForm();
            selectFaceToAddWeldForm = new OtherUI.SelectFaceToAddWeldForm();
            filterWeldsParamForm = new FilterWeldsParam();
            batchGenerateSeriesWeldsForm = new BatchGenerateSeriesWelds();
            batchGenerateMultiWeldsForm = new BatchGenerateMultiWelds();
            batchGenerateSingleWeldsForm = new BatchGenerateSingleWelds();
            autoGenerateWeldsForm = new AutoGenerateWeldsForm();
            selectRibPlateForm = new OtherUI.SelectRibPlate();
            moveObstructionForm = new MoveObstruction();
            modelProcessForm = new ModelProcessForm();
            initialPositioningResultForm = new InitialPositioningResultForm();
            measureLengthForm = new OtherUI.MeasureLength();
            lugBossForm = new LugBossForm();
            buildWorkpieceByTeachingPointForm = new BuildWorkpieceByTeachingPointForm();
            uniaxialBenchSelectForm = new UniaxialBenchSelectForm();

            FormMap.Add("weldListForm", weldListForm);
            FormMap.Add("similarWeldListForm", batchGenerateSingleWeldsForm);
            FormMap.Add("debugParam", debugForm);
            FormMap.Add("weldParam", weldParamForm);
            FormMap.Add("seriesWeldParam", seriesWeldParamForm);
            FormMap.Add("simulate", this.simulateForm);
            FormMap.Add("calibrate", calibrateForm);
            FormMap.Add("multiWeld", multiWeldForm);
            FormMap.Add("setBenchPose", setBenchPose);
            FormMap.Add("setPosition", setPositionForm);
            FormMap.Add("caliPark", caliParkForm);
            FormMap.Add("parkWorkpiece", parkWorkpieceForm);
            FormMap.Add("setWeldLayer", setWeldLayerForm);
            FormMap.Add("caliMiddlePark", caliMiddleParkForm);
            FormMap.Add("addObstruction", addObstructionForm);
            FormMap.Add("weldTemplateParam", weldTemplateParamForm);
            FormMap.Add("sortWeldOnModel", sortWeldOnModelForm);
            FormMap.Add("selectFaceToAddWeld", selectFaceToAddWeldForm);
            FormMap.Add("filterWeldsParam", filterWeldsParamForm);
            FormMap.Add("batchGenerateSeriesWelds", batchGenerateSeriesWeldsForm);
            FormMap.Add("batchGenerateMultiWelds", batchGenerateMultiWeldsForm);
            FormMap.Add("autoGenerateWelds", autoGenerateWeldsForm);
            FormMap.Add("SelectRibPlate", selectRibPlateForm);
            FormMap.Add("geneBumperForm", frmGeneBumper);
            FormMap.Add("moveObstruction", moveObstructionForm);
            FormMap.Add("modelProcess", modelProcessForm);
            FormMap.Add("initialPositioningResult", initialPositioningResultForm);
            FormMap.Add("measureLength", measureLengthForm);
            FormMap.Add("lugBossForm", lugBossForm);
            FormMap.Add("buildWorkpieceByTeachingPointForm", buildWorkpieceByTeachingPointForm);
            FormMap.Add("uniaxialBenchSelectForm", uniaxialBenchSelectForm);

            weldParamForm.ImgBtnStateHandler += UpdateImgBtnState;
            weldListForm.AddWeldEvent += AddSingleWeld;
            // Panels that start background work lock and unlock the UI through this window's
            // ProtectMultiThreading.
            batchGenerateMultiWeldsForm.m_protect_muti_thread += ProtectMultiThreading;
            batchGenerateSeriesWeldsForm.m_protect_muti_thread += ProtectMultiThreading;
            batchGenerateSingleWeldsForm.m_protect_muti_thread += ProtectMultiThreading;
            autoGenerateWeldsForm.m_protect_muti_thread += ProtectMultiThreading;
            filterWeldsParamForm.m_protect_muti_thread += ProtectMultiThreading;
            weldListForm.m_protect_muti_thread += ProtectMultiThreading;
            MessageHandler.m_protect_muti_thread += ProtectMultiThreading;
            selectRibPlateForm.m_protect_muti_thread += ProtectMultiThreading;
            seriesWeldParamForm.ImgBtnStateHandlerSeries += UpdateImgBtnState;

            if (TemporaryBCDTwin)
            {
                multiWeldForm.TemporaryTelteLin();
                debugForm.TemporaryTelteLin();
            }

            // The weld list is the starting panel. InitializeParam runs only when the panel
            // actually changes.
            mCurLeftForm = weldListForm;
            if (cntcLeft.Content != mCurLeftForm)
            {
                cntcLeft.Content = mCurLeftForm;
                mCurLeftForm.InitializeParam();
            }
        }

        private void UpdateImgBtnState(object sender, ImgBtnStateEventArgs e)
        {
            // Weld parameter panels raise this to re-enable the left panel after an image-button
            // action.
            cntcLeft.IsEnabled = true;
        }

        /// <summary>
        /// Registers context-menu entries for each target type (workpiece, workbench, pedestal,
        /// empty space, obstruction) with labels from LanguageManager. Temporary mode omits point
        /// selection and the workbench calibration, move and park entries, and the side-baffle
        /// entry.
        /// </summary>
        public void InitMouseMenu()
        {
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_选取焊接边"], SelectEdgeItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_选取连续焊接边"], SelectSeriesEdgeItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_添加多层多道焊缝"], AddMultiWeldItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_选择面添加焊缝"], SelectFaceToAddWeld_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_位姿调整"], AdjustMdlItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_工件手动定位"], CalibrateMdlItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_删除工件"], DeleteMdlItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_停靠工件"], ParkWorkpieceItem_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_自动生成刀路"], BacthGenerateAllWelds_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_选择筋板生成焊缝"], BacthGenerateRibWelds_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_测量"], MeasureLength_Click);
            mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_编辑工件凸台"], EditWorkpieceLugBoss_Click);
            if (!TemporaryBCDTwin)
            {
                mViewerWinform.InitWorkpieceMouseMenu(LanguageManager.Instance["右键_选择点"], SelectPtItem_Click);
                mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_标定工作台"], CalibrateAxisItem_Click);
                mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_移动工作台"], SetBenchPose_Click);
                mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_添加靠栅"], CaliParkItem_Click);
                mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_删除靠栅"], DeleteParkItem_Click);
                mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_添加居中靠栅"], CaliMiddleParkItem_Click);
                mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_选择点"], SelectPtItem_Click);
                mViewerWinform.InitPedestalMenu(LanguageManager.Instance["右键_添加两侧挡板"], AddObstruction_Click);
            }

            mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_添加焊接组"], AddWeldGroup);
            mViewerWinform.InitWorkBenchMouseMenu(LanguageManager.Instance["右键_测量"], MeasureLength_Click);
            mViewerWinform.InitNothingMenu(LanguageManager.Instance["右键_测量"], MeasureLength_Click);
            mViewerWinform.InitPedestalMenu(LanguageManager.Instance["右键_测量"], MeasureLength_Click);
            mViewerWinform.InitObstructionMenu(LanguageManager.Instance["右键_位姿变换"], MoveObstruction_Click);
            mViewerWinform.InitObstructionMenu(LanguageManager.Instance["右键_更改障碍物尺寸"], ChangeSizeObstruction_Click);
            mViewerWinform.InitObstructionMenu(LanguageManager.Instance["右键_删除障碍物"], DeleteObstruction_Click);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = (HwndSource)PresentationSource.FromVisual(this);
            // The hook is what receives the WM_APP message that the timer posts in embedded mode.
            if (source != null) source.AddHook(myHook);
        }

        private IntPtr myHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Embedded mode's delayed setup: build the viewer, add the simulation subscription the
            // constructor skipped, and refresh the real-robot state.
            if (msg == (int)WM_APP)
            {
                InitViewerWinForm();
                weldListForm.SimulateEvent += SimuViewHandler;
                Proxyer.Proxy.UpdateRealRobot();
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Runs on the UI thread every 10 ms. Each tick handles at most one queued callback, so a
        /// burst of callbacks is drained one message per tick in arrival order. A busy flag keeps
        /// ticks from overlapping while this handler is suspended at an await.
        /// </summary>
        private async void TimerTimer(object sender, EventArgs e)
        {
            // A tick that finds the previous one still suspended at an await returns here and
            // leaves the message queued for a later tick.
            if (m_tick_busy) return;
            m_tick_busy = true;
            try
            {
                if (MessageHandler.m_need_to_update_view)
                {
                    // Embedded mode only: the first view-update request posts WM_APP and ends this
                    // tick. The viewer is then built in myHook rather than inside the timer
                    // handler.
                    if (m_once)
                    {
                        PostMessage(new WindowInteropHelper(this).Handle, (int)WM_APP, IntPtr.Zero, IntPtr.Zero);
                        m_once = false;
                        return;
                    }

                    MessageHandler.m_need_to_update_view = false;
                }

                if (calBackQueue.TryDequeue(out var curCallBack))
                {
                    // Each message is a JSON object whose "cmd" string selects the branch. Unknown
                    // commands are dropped.
                    var curJsonCmd = JObject.Parse(curCallBack);
                    var cmd = curJsonCmd["cmd"].ToString();
                    if (cmd == "updateBenchList")
                    {
                        weldListForm.updateBenchList();
                    }
                    else if (cmd == "updateGroupList")
                    {
                        weldListForm.updateGroupList();
                    }
                    else if (cmd == "updateWeldList")
                    {
                        UpdateWeldList();
                    }
                    else if (cmd == "jsonrpc")
                    {
                        TNCJsonRpc.Post(curJsonCmd);
                    }
                    else if (cmd == "selectWeld")
                    {
                        var mult = curJsonCmd["mult"];
                        // When "mult" is true the weld is added to the selection; when it is
                        // missing or false the selection is replaced.
                        if (mult != null && (bool)mult)
                            weldListForm.SetAddSelectWeldItem((int)curJsonCmd["weldIndex"]);
                        else
                            weldListForm.SetSelectWeldItem((int)curJsonCmd["weldIndex"]);
                    }
                    else if (cmd == "clearSelected")
                    {
                        weldListForm.ClearSelectedWeldItem(true);
                    }
                    else if (cmd == "set_LayerWeldCount")
                    {
                        var weldParam = (JObject)curJsonCmd["weldparam"];
                        setWeldLayerForm.SetParam(weldParam);
                    }
                    else if (cmd == "weldTruncatedPlane")
                    {
                        var face1 = (bool)curJsonCmd["face1"];
                        var face2 = (bool)curJsonCmd["face2"];
                        weldParamForm.weldTruncatedPlaneState(face1, face2);
                        leftWidgetEnable(true);
                    }
                    else if (cmd == "remap")
                    {
                        var result = MessageBox.Show(LanguageManager.Instance["提示_是否现在开启重映射"],
                            LanguageManager.Instance["提示_提示"], MessageBoxButton.YesNo, MessageBoxImage.None,
                            MessageBoxResult.No, MessageBoxOptions.ServiceNotification);
                        // The remap prompt first switches to the adjustTrace command and resets
                        // the cached collision state. Yes runs remapWeldGroup, and then traceless
                        // and commit when autoPathPlan is active, in background tasks with the UI
                        // locked. No only regenerates the last curve. Either way the weld list is
                        // refreshed.
                        BeginCommand("weldListForm", "adjustTrace", false);
                        Proxyer.Proxy.SetCmdParam("ResetRRTCacheMapCollisionState");
                        if (result == MessageBoxResult.Yes)
                        {
                            ShowProgressBar(true);
                            ProtectMultiThreading(true);
                            await Task.Run(() => { Proxyer.Proxy.SetCmdParam("remapWeldGroup"); });
                            ProtectMultiThreading(false);
                            HideProgressBar();

                            ShowProgressBar(true);
                            ProtectMultiThreading(true);
                            if (IsCurCommandAlive("autoPathPlan"))
                            {
                                await Task.Run(() => { Proxyer.Proxy.SetCmdParam("traceless"); });
                                await Task.Run(() => { Proxyer.Proxy.SetCmdParam("commit"); });
                            }

                            ProtectMultiThreading(false);
                            HideProgressBar();
                        }
                        else
                        {
                            Proxyer.Proxy.SetCmdParam("geneLastCamCurve");
                        }

                        UpdateWeldList();
                    }
                    else if (cmd == "remapIfNecessary")
                    {
                        RunRemapIfNecessary();
                    }
                    else if (cmd == "selectWeldUi")
                    {
                        SelectWeldUiState();
                    }
                    else if (cmd == "cancleSimu")
                    {
                        m_simu.CancleSimu();
                    }
                    else if (cmd == "ShowProgress")
                    {
                        ShowProgressBar(true);
                    }
                    else if (cmd == "HideProgress")
                    {
                        HideProgressBar();
                    }
                    else if (cmd == "HideProgressStopBtn")
                    {
                        HideProgressStopBtn();
                    }
                }

                // The weld-group state is polled only while the NC state is 0, and only a boolean
                // "state" value is applied.
                if (Proxyer.Proxy.GetNCState() == 0)
                {
                    var groupState = Proxyer.Proxy.GetAppData("CurWeldGroupState");
                    if (groupState.Length > 0)
                    {
                        var jobj = JObject.Parse(groupState);
                        if (jobj.ContainsKey("state") && jobj["state"].Type == JTokenType.Boolean)
                            weldListForm.SetWeldGroupState((bool)jobj["state"]);
                    }
                }

                // A nonzero NC state or an open generator or editor command disables the UI.
                // Re-enabling waits until a context has loaded successfully.
                if (Proxyer.Proxy.GetNCState() != 0 || IsGeneratedWindowAlive())
                {
                    SetEnable(false);
                    weldListForm.SetEnable(false);
                }
                else if (m_context_loaded > 0)
                {
                    SetEnable(true);
                    weldListForm.SetEnable(true);
                }
            }
            finally
            {
                m_tick_busy = false;
            }
        }

        private bool IsGeneratedWindowAlive()
        {
            // Commands that run with their own window (workpiece generation, workpiece editing,
            // nozzle generation). While one is active, SetEnable disables the whole window.
            return IsCurCommandAlive("generateWorkpieceCommand") || IsCurCommandAlive("EditWorkpieceCmd") ||
                   IsCurCommandAlive("generateNozzleCmd");
        }

        public static int IsContextLoaded()
        {
            return m_context_loaded;
        }

        public void WorkBenchChanged(JObject a_bench_info)
        {
            // A square bench shows the reference panel and allows reference search; any other
            // bench hides the panel and disables reference search.
            if ((bool)a_bench_info["isSquareBench"])
            {
                debugForm.RefPanel.Visibility = Visibility.Visible;
                weldParamForm.SearchControl.SetReferenceSearchEnableStatus(true);
                return;
            }

            debugForm.RefPanel.Visibility = Visibility.Collapsed;
            weldParamForm.SearchControl.SetReferenceSearchEnableStatus(false);
        }

        private void leftWidgetEnable(bool enable)
        {
            cntcLeft.IsEnabled = enable;
        }

        #region 成员

        #region 左侧面板

        /// <summary>
        /// Starting a weld-adding or simulate command first clears the weld-list selection.
        /// </summary>
        private void DoBeforeBeginCommand(string cmdName)
        {
            // 特殊命令执行前的处理
            if (cmdName == "addWeld" //管寻
                || cmdName == "addSeriesWeld" //连续边
                || cmdName == "simulate")
                weldListForm.ClearSelectedWeldItem(true);
        }

        public void DoAfterMousePress(MouseButton mBtn)
        {
            // Applies only to a left click while the selectPnt command is active. If the backend
            // reports a valid selection and the user confirms its message, the robot is sent to
            // the selected point.
            if (mBtn == MouseButton.Left && Proxyer.Proxy.GetAppData("GetCurCmdName") == "selectPnt")
            {
                var jsonValue = Proxyer.Proxy.GetCmdData("SelectResult");
                if (jsonValue.Length < 1) return;

                var jcurCmd = JObject.Parse(jsonValue);
                var isSelectValid = (bool)jcurCmd["SelectValid"];
                if (isSelectValid &&
                    MessageBox.Show((string)jcurCmd["message"], "warning", MessageBoxButton.YesNo, MessageBoxImage.None,
                        MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.Yes)
                    Proxyer.Proxy.SetCmdParam("movetoSelectedPnt");
            }
        }

        #endregion

        #region Command

        /// <summary>
        ///     特殊命令执行时的处理、开启命令
        /// </summary>
        /// <param name="cmdName"></param>
        private void BeginCommandFinal(string cmdName, bool have_param, int param)
        {
            // Clears the selection first for the commands that need it, then starts the command
            // with or without the integer parameter.
            DoBeforeBeginCommand(cmdName);
            if (have_param)
                Proxyer.Proxy.BeginCommand(cmdName, param);
            else
                Proxyer.Proxy.BeginCommand(cmdName);
        }

        /// <summary>
        /// Starts a command without switching panels. Any active command is cancelled first, and
        /// that also returns the left panel to the weld list.
        /// </summary>
        private void BeginCommand(string cmdName, bool have_param, int param)
        {
            if (cmdName.Length > 0)
            {
                TerminateCurCmd();
                BeginCommandFinal(cmdName, have_param, param);
            }
        }

        /// <summary>
        ///     结束其他活动命令，按需在切换左侧窗口前或后开启命令
        /// </summary>
        private void BeginCommand(string formName, string cmdName, bool runCmdBeforeFormSwitch, bool have_param,
            int param)
        {
            Proxyer.Proxy.AddLog(
                LanguageManager.Instance["提示_尝试开启命令"] + cmdName + LanguageManager.Instance["提示_将UI切换为"] +
                formName, 0);
            // An active command is ended only when it differs from the requested one. Requesting
            // the command that is already active starts it again without terminating it.
            var curCmd = Proxyer.Proxy.GetAppData("GetCurCmdName");
            if (cmdName.Length > 0 && curCmd.Length > 0 && !cmdName.Equals(curCmd))
            {
                TerminateCurCmd();
                Proxyer.Proxy.AddLog(LanguageManager.Instance["提示_结束上一条活动命令"] + curCmd, 0);
            }

            // With runCmdBeforeFormSwitch the command starts first. If the backend did not keep it
            // alive, the method returns without switching panels, so a panel is not shown for a
            // command that failed to start.
            if (runCmdBeforeFormSwitch && cmdName.Length > 0)
            {
                BeginCommandFinal(cmdName, have_param, param);
                if (!IsCurCommandAlive()) return;
            }

            SetCurLeftForm(formName);
            // Otherwise the panel switches first, and the command starts after the panel's
            // InitializeParam has run.
            if (!runCmdBeforeFormSwitch && cmdName.Length > 0) BeginCommandFinal(cmdName, have_param, param);
        }

        /// <summary>
        ///     直接启动command，不进行UI切换
        /// </summary>
        /// <param name="cmdName"></param>
        public void BeginCommand(string cmdName)
        {
            BeginCommand(cmdName, false, 0);
        }

        /// <summary>
        /// Unlike the one-argument overload, this passes param to the backend together with the
        /// command.
        /// </summary>
        public void BeginCommand(string cmdName, int param)
        {
            BeginCommand(cmdName, true, param);
        }

        public void BeginCommand(string formName, string cmdName, bool runCmdBeforeFormSwitch)
        {
            BeginCommand(formName, cmdName, runCmdBeforeFormSwitch, false, 0);
        }

        public void BeginCommand(string formName, string cmdName, bool runCmdBeforeFormSwitch, int param)
        {
            BeginCommand(formName, cmdName, runCmdBeforeFormSwitch, true, param);
        }

        #endregion

        public void SetCurLeftForm(string leftFormName)
        {
            // HideAll runs on every switch to a known panel, even when that panel is already
            // shown.
            if (FormMap.ContainsKey(leftFormName))
            {
                mCurLeftForm = FormMap[leftFormName];
                if (cntcLeft.Content != mCurLeftForm)
                {
                    cntcLeft.Content = mCurLeftForm;
                    mCurLeftForm.InitializeParam();
                    Proxyer.Proxy.AddLog(LanguageManager.Instance["提示_当前左侧窗口切换为"] + mCurLeftForm, 0);
                }

                _controlShowingManager.HideAll();
            }

            // The viewer's context menu is available only on the weld-list panel. This also
            // applies when the name is not in FormMap.
            if (mViewerWinform != null)
            {
                if (leftFormName == "weldListForm")
                    mViewerWinform.RightMenuVisible = true;
                else
                    mViewerWinform.RightMenuVisible = false;
            }
        }

        private void ViewPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// True once InitViewerWinForm has added the viewer tab.
        /// </summary>
        public bool IsDocumentOpen => tabViewPanel.Items.Count > 0;


        protected void RaisePropertyChanged(string thePropertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(thePropertyName));
        }

        private void btnOpenFile_Click(object sender, RoutedEventArgs e)
        {
            if (mViewerWinform != null) mViewerWinform.ImportModel(ModelFormat.CONTEXT);
        }

        private void SetBtnEnableState()
        {
            import.IsEnabled = true;
            programming.IsEnabled = true;
            setWorkpiece.IsEnabled = true;
            setWorkbench.IsEnabled = true;
            export.IsEnabled = true;
            help.IsEnabled = true;
        }

        /// <summary>
        /// Loads the layout file through the IOCommand on a background task, with a progress bar
        /// that has no stop button and the UI locked, then checks how the load ended.
        /// </summary>
        private async void btnOpenDefault_Click(object sender, RoutedEventArgs e)
        {
            // MainWindow.CheckContextException()会进行异常处理
            BeginCommand("weldListForm", "IOCommand", false);
            var obj = new JObject();

            obj["path"] = @"D:\fsdata\MelriNex\layout.json";
            ShowProgressBar(false);
            ProtectMultiThreading(true);
            await Task.Run(() => { Proxyer.Proxy.SetCmdParam("loadContext", obj.ToString()); });
            ProtectMultiThreading(false);
            HideProgressBar();
            // Context 加载完成后回调
            CheckContextException();
        }

        /// <summary>
        /// Returns false when IOCommand has already ended, which means the load finished; the UI is
        /// then refreshed and the state set to 1. When the command is still alive it is cancelled
        /// and true is returned. A non-empty exception code is shown and sets the state to 0, and
        /// an empty one leaves the state unchanged.
        /// </summary>
        public bool CheckContextException()
        {
            if (!IsCurCommandAlive("IOCommand"))
            {
                UpdateUIAfterContextLoaded();
                m_context_loaded = 1;
                return false;
            }

            var exceptionRet = Proxyer.Proxy.GetCmdData("Exception");
            Proxyer.Proxy.SetCmdParam("cancel");
            if (exceptionRet.Length == 0)
            {
                return true;
            }
            else
            {
                // The backend sends the exception code as a decimal string, and int.Parse throws
                // if it is anything else.
                ExceptionMessage.Message(int.Parse(exceptionRet));
                m_context_loaded = 0;
                return true;
            }
        }

        /// <summary>
        ///     左侧UI更新
        /// </summary>
        /// <param name="aparam"></param>
        public void UpdateUIParam(string aparam)
        {
            // Forwards a named update request to whichever panel is current.
            mCurLeftForm.UpdateParam(aparam);
        }

        /// <summary>
        ///     终止当前活动命令
        /// </summary>
        public void TerminateCurCmd()
        {
            // Cancelling an active command returns the left panel to the weld list. Whether or not
            // a command was active, the panel is re-enabled and the cancel button is hidden.
            if (IsCurCommandAlive())
            {
                Proxyer.Proxy.SetCmdParam("cancel");
                SetCurLeftForm("weldListForm");
            }

            EnableLeftForm(true, true);
        }

        public void UpdateBenchList()
        {
            weldListForm.updateBenchList();
        }

        private void btnOpenWorkpieces_Click(object sender, RoutedEventArgs e)
        {
            // The ribbon groups are enabled only when the open succeeds, but the weld list is
            // refreshed in every case.
            if (mViewerWinform != null)
                if (mViewerWinform.OpenModel(ModelFormat.WORKPIECE))
                {
                    programming.IsEnabled = true;
                    setWorkpiece.IsEnabled = true;
                    setWorkbench.IsEnabled = true;
                    export.IsEnabled = true;
                    help.IsEnabled = true;
                }

            UpdateWeldList();
        }

        private void btnImportWorkpieces_Click(object sender, RoutedEventArgs e)
        {
            if (mViewerWinform != null)
                if (mViewerWinform.ImportModel(ModelFormat.WORKPIECE))
                {
                    programming.IsEnabled = true;
                    setWorkpiece.IsEnabled = true;
                    setWorkbench.IsEnabled = true;
                    export.IsEnabled = true;
                    help.IsEnabled = true;
                }

            UpdateWeldList();
        }

        private void btnEditWorkpieces_Click(object sender, RoutedEventArgs e)
        {
            StartWorkpieceEditor();
        }

        /// <summary>
        ///     添加普通焊缝边
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddWeld_Click(object sender, RoutedEventArgs e)
        {
            BeginCommand("weldListForm", "addWeld", false);
        }

        /// <summary>
        /// The plan is committed on the UI thread between the progress calls. The collision list
        /// then pops up and the weld selection is refreshed.
        /// </summary>
        private void btnAutoPathPlan_Click(object sender, RoutedEventArgs e)
        {
            // 自动多道路径规划
            ShowProgressBar(true);
            BeginCommand("weldListForm", "autoPathPlan", false);
            Proxyer.Proxy.SetCmdParam("commit");
            HideProgressBar();

            AutoPopCollisionList();
            AutoSelectFailedWeld();
        }

        public void AutoSelectFailedWeld()
        {
            var index = int.Parse(Proxyer.Proxy.GetAppData("GetLastFailedWeld"));
            weldListForm.UpdateWeldSelection();
        }


        public void AutoPopCollisionList()
        {
            if (m_winform_view != null) m_winform_view.AutoPopCollisionList();
        }

        public void AutoHideCollisionList()
        {
            if (m_winform_view != null) m_winform_view.HideCollisionStatesList();
        }

        public void ShowGenerateWorkpieceWindow()
        {
            // The UI stays locked while the generator window is open. The window's close callback
            // unlocks it through Dispatcher.Invoke, so the callback may run on another thread.
            ProtectMultiThreading(true);
            generateWorpieceWindow = new GenerateWorkpieceWindow(() => { Dispatcher.Invoke(() => { ProtectMultiThreading(false); }); });
            generateWorpieceWindow.Show();
            BeginCommand("weldListForm", "generateWorkpieceCommand", false);
            // The command starts before the window loads the last used parameters.
            generateWorpieceWindow.UpdateParam("update_from_last_param");
        }

        /// <summary>
        ///     进入工件编辑
        /// </summary>
        public void StartWorkpieceEditor()
        {
            _editWorkpieceInitiator.Show();
        }


        private void btnGenerateWorkpiece_Click(object sender, RoutedEventArgs e)
        {
            ShowGenerateWorkpieceWindow();
        }

        public void btnParaModeling_Click(object sender, RoutedEventArgs e)
        {
            // ParaModel.exe is expected next to this application. Its only argument is this
            // instance's TCP port: 2561 in temporary mode, otherwise 2560.
            var filePath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "ParaModel.exe";


            if (!File.Exists(filePath))
            {
                Proxyer.Proxy.AddLog("未找到可执行程序：" + filePath, 2);
                return;
            }

            var psi = new ProcessStartInfo
            {
                FileName = filePath,
                Arguments = GetSocketPort().ToString() // 临时模式用临时端口，否则用常规端口
            };

            Process.Start(psi);
        }

        private void btnOpenPath_Click(object sender, RoutedEventArgs e)
        {
            if (mViewerWinform != null)
                if (mViewerWinform.ImportModel(ModelFormat.CWPT))
                {
                    programming.IsEnabled = true;
                    setWorkpiece.IsEnabled = true;
                    setWorkbench.IsEnabled = true;
                    export.IsEnabled = true;
                    help.IsEnabled = true;
                }
        }

        private void btnExportPath_Click(object sender, RoutedEventArgs e)
        {
            if (mViewerWinform != null)
                mViewerWinform.ExportCwptFile();
        }

        /// <summary>
        /// Depth-first search of the visual tree that checks each child before its descendants. It
        /// returns the first element of type T with the given name, or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var depObj = VisualTreeHelper.GetChild(obj, i);
                if (depObj != null && depObj is T && (depObj as T).Name.Equals(name)) return (T)depObj;

                var childItem = FindChild<T>(depObj, name);
                if (childItem != null)
                    return childItem;
            }

            return null;
        }

        /// <summary>
        /// 单弧旧对接
        /// </summary>
        public void AddSingleWeld()
        {
            // Shows a message when the backend did not keep addWeld active; otherwise puts the UI
            // into weld-selection state.
            BeginCommand("weldListForm", Proxyer.TAddWeld, false);
            if (IsCurCommandAlive("addWeld"))
                SelectWeldUiState();
            else
                MessageBox.Show(LanguageManager.Instance["提示_当前无法添加焊缝"], LanguageManager.Instance["提示_提示"]);
        }

        private void SelectWeldUiState()
        {
            //清楚name参数，解决新建焊缝点击Enter保存
            weldParamForm.txtWeldName.Text = "";
            seriesWeldParamForm.txtWeldName.Text = "";
            // The left panel stays disabled while a weld is picked in the viewer. Only the weld
            // list's cancel button is made usable.
            cntcLeft.IsEnabled = false;
            if (cntcLeft.Content == FormMap["weldListForm"])
            {
                var btnCancle = FindChild<System.Windows.Controls.Button>(cntcLeft, "btnCancle");
                if (btnCancle != null)
                {
                    btnCancle.Visibility = Visibility.Visible;
                    btnCancle.IsEnabled = true;
                }
            }
        }

        private void ShowCancleUi(bool isShow)
        {
            weldListForm.btn_cancel_enable(isShow);
        }

        private void SelectEdgeItem_Click(object sender, EventArgs e)
        {
            BeginCommand("weldListForm", Proxyer.TAddWeld, false);
            SelectWeldUiState();
        }

        /// <summary>
        ///     连续边选择
        /// </summary>
        public void SelectSeriesEdgeItem_Click(object sender, EventArgs e)
        {
            // 开启命令之前禁用控件，在SelectWeldUiState中重新打开控件
            cntcLeft.IsEnabled = false;
            BeginCommand("weldListForm", Proxyer.TAddSeriesWeld, false);
            if (IsCurCommandAlive(Proxyer.TAddSeriesWeld)) SelectWeldUiState();
        }

        /// <summary>
        ///     添加多层多道焊缝
        /// </summary>
        public void AddMultiWeldItem_Click(object sender, EventArgs e)
        {
            BeginCommand("weldListForm", Proxyer.TAddMultiWeld, false);
            SelectWeldUiState();
        }

        public void SelectFaceToAddWeld_Click(object sender, EventArgs e)
        {
            // This is the only weld-adding entry that starts its command before switching panels,
            // so the face-selection panel appears only if the command stays alive.
            BeginCommand("selectFaceToAddWeld", Proxyer.TSelectFaceToAddWeld, true);
        }


        public void AddWeld_FinishEvent(bool finished)
        {
        }


        /// <summary>
        ///     选择点命令：本次移动轨迹选择
        /// </summary>
        public void SelectPtItem_Click(object sender, EventArgs e)
        {
            BeginCommand("weldListForm", "selectPnt", false);
            //disable左侧面板不能操作
            EnableLeftForm(false, true, true);
        }

        /// <summary>
        ///     编辑工件凸台
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void EditWorkpieceLugBoss_Click(object sender, EventArgs e)
        {
            // The weld selection is cleared before the lug-boss command starts, and the command is
            // initialised before the panel loads its parameters and list.
            weldListForm.ClearSelectedWeldItem(true);
            BeginCommand("lugBossForm", "EditWorkpieceLugBossCmd", false);
            Proxyer.Proxy.SetCmdParam("EditCommandInit");
            UpdateUIParam("UpdateLugBossParam");
            UpdateUIParam("UpdateLugBossList");
        }

        private void CaliParkItem_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkbenchSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工作台"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            var jobj = JObject.Parse(Proxyer.Proxy.GetAppData("getCurBenchIndex"));
            // When the bench reports "reset", the user must confirm a move of the positioner to
            // zero before the park command starts. If the user declines, the command is not
            // started and the check below finds it inactive.
            if ((bool)jobj["reset"])
            {
                if (MessageBox.Show(LanguageManager.Instance["提示_变位机回零，请注意安全"], LanguageManager.Instance["提示_提示"],
                        MessageBoxButton.YesNo, MessageBoxImage.None,
                        MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.Yes)
                {
                    TNCJsonRpc.PositionerMoveTo((int)jobj["CurBenchIndex"], 0, 0, 0);
                    BeginCommand("caliPark", "CaliParkCommand", true);
                }
            }
            else
            {
                BeginCommand("caliPark", "CaliParkCommand", true);
            }


            // The park panel is filled from the backend only if the command is running and
            // returned data.
            if (IsCurCommandAlive("CaliParkCommand"))
            {
                var jsonValue = Proxyer.Proxy.GetCmdData("GetParkMsg");
                if (jsonValue.Length > 0) caliParkForm.UpdateParam(jsonValue);
            }
        }

        private void DeleteParkItem_Click(object sender, EventArgs e)
        {
            // 命令前缀解决，选中靠栅，点击左侧点位不能修改问题
            BeginCommand("weldListForm", "CaliParkCommand", false);
            Proxyer.Proxy.SetCmdParam("deletepark");
        }

        private void CaliMiddleParkItem_Click(object sender, EventArgs e)
        {
            //若变位机不存在， 直接标定
            if (Proxyer.Proxy.IsWorkbenchSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工作台"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            // Same confirm-and-zero rule as CaliParkItem_Click, using the middle-park command and
            // panel.
            var jobj = JObject.Parse(Proxyer.Proxy.GetAppData("getCurBenchIndex"));
            if ((bool)jobj["reset"])
            {
                if (MessageBox.Show(LanguageManager.Instance["提示_变位机回零，请注意安全"], LanguageManager.Instance["提示_提示"],
                        MessageBoxButton.YesNo, MessageBoxImage.None,
                        MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.Yes)
                {
                    TNCJsonRpc.PositionerMoveTo((int)jobj["CurBenchIndex"], 0, 0, 0);
                    BeginCommand("caliMiddlePark", "CaliMiddleParkCommand", true);
                }
            }
            else
            {
                BeginCommand("caliMiddlePark", "CaliMiddleParkCommand", true);
            }


            if (IsCurCommandAlive("CaliMiddleParkCommand"))
            {
                var jsonValue = Proxyer.Proxy.GetCmdData("GetMidParkMsg");
                if (jsonValue.Length > 0) caliMiddleParkForm.UpdateParam(jsonValue);
            }
        }


        private void SetBenchPose_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkbenchSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工作台"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            GetInstance().BeginCommand("setBenchPose", "setBenchPose", false);
        }

        public void AdjustMdlItem_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkpieceSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工件"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            BeginCommand("setPosition", "setPosition", true);
        }

        public void RestoreMdlItem_Click(object sender, EventArgs e)
        {
            // The weld list is refreshed after the restore because restoring a workpiece can
            // change its welds.
            BeginCommand("weldListForm", "RestoreWorkpiece", false);
            UpdateWeldList();
        }

        public void DeleteMdlItem_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkpieceSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择要删除的工件"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            // Deleting a workpiece changes both the weld list and the obstruction list, so both
            // are refreshed.
            BeginCommand("weldListForm", "DeleteWorkpiece", false);
            UpdateWeldList();
            UpdateObstructionList();
        }


        public void ParkWorkpieceItem_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkpieceSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工件"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            BeginCommand("parkWorkpiece", "ParkWorkpieceCommand", true);
            // The backend answers with the text "true" when middle parking applies, and then the
            // park panel is told to show it.
            if (Proxyer.Proxy.GetCmdData("MiddleParkEnable").Equals("true")) UpdateUIParam("MiddlePark");
        }

        public void AddObstruction_Click(object sender, EventArgs e)
        {
            BeginCommand("addObstruction", "AddObstructionCommand", false);
            addObstructionForm.UpdateUIAfterCommandLaunched();
        }

        public void BacthGenerateAllWelds_Click(object sender, EventArgs e)
        {
            AutoHideCollisionList();
            // The command starts without a panel switch, is initialised, and only then is the
            // automatic-generation panel shown.
            BeginCommand("BatchGenerateAllWelds");
            Proxyer.Proxy.SetCmdParam("CommandInit");
            SetCurLeftForm("autoGenerateWelds");
        }


        public void BacthGenerateRibWelds_Click(object sender, EventArgs e)
        {
            AutoHideCollisionList();
            BeginCommand("BatchGenerateRibbedPlateWelds");
            BeginCommand("BatchGenerateRibbedPlateWelds");
            Proxyer.Proxy.SetCmdParam("CommandInit");
            SetCurLeftForm("SelectRibPlate");
        }

        public void MeasureLength_Click(object sender, EventArgs e)
        {
            BeginCommand("measureLength", "MeasureLength", false);
        }


        public void ChangeSizeObstruction_Click(object sender, EventArgs e)
        {
            // The integer parameter 1 is passed with the obstruction command here, while
            // DeleteObstruction_Click passes 0 to the move command.
            BeginCommand("addObstruction", "AddObstructionCommand", false, 1);
            addObstructionForm.UpdateUIAfterCommandLaunched();
        }

        public void DeleteObstruction_Click(object sender, EventArgs e)
        {
            BeginCommand("MoveObstructionCommand", 0);
            addObstructionForm.UpdateObstructionListAction();
        }

        public void MoveObstruction_Click(object sender, EventArgs e)
        {
            BeginCommand("moveObstruction", "MoveObstructionCommand", false, 1);
        }

        /// <summary>
        /// Point indexes 0, 1 and 2 copy the TCP into the matching positioning point on the
        /// calibration panel. Any other index is logged. Nothing happens unless calibrateWorkpiece
        /// is the active command.
        /// </summary>
        public void RunCalibrateMdl(int a_pnt_index)
        {
            if (!Proxyer.Proxy.GetAppData("GetCurCmdName").Equals("calibrateWorkpiece"))
            {
                Proxyer.Proxy.AddLog(LanguageManager.Instance["请先进入工件手动定位界面"], 2);
                return;
            }

            switch (a_pnt_index)
            {
                case 0:
                    calibrateForm.RunbtnCopyTCP1();
                    Proxyer.Proxy.AddLog(LanguageManager.Instance["设置初定位特征点1"], 1);
                    break;
                case 1:
                    calibrateForm.RunbtnCopyTCP2();
                    Proxyer.Proxy.AddLog(LanguageManager.Instance["设置初定位特征点2"], 1);
                    break;
                case 2:
                    calibrateForm.RunbtnCopyTCP3();
                    Proxyer.Proxy.AddLog(LanguageManager.Instance["设置初定位特征点3"], 1);
                    break;
                default:
                    Proxyer.Proxy.AddLog(LanguageManager.Instance["找不到标定指令"], 2);
                    break;
            }
        }

        public void CalibrateMdlItem_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkpieceSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工件"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            BeginCommand("calibrate", "calibrateWorkpiece", true);
        }

        public void CalibrateAxisItem_Click(object sender, EventArgs e)
        {
            if (Proxyer.Proxy.IsWorkbenchSelected() == false)
            {
                MessageBox.Show(LanguageManager.Instance["提示_请先选择一个工作台"], LanguageManager.Instance["提示_提示"]);
                return;
            }

            BeginCommand("calibrate", "calibrateWorkbench", true);
            // 安拓轴方形工作台标定变位机时所有点在标定界面转为中文点进行显示
            if (IsCurCommandAlive("calibrateWorkbench"))
                if (Proxyer.Proxy.GetCmdData("GetCurBenchType") == "SquareWorkbench")
                    calibrateForm.UpdateAllPnts();
        }

        private void updateWeldList(IntPtr arr, int size)
        {
            UpdateWeldList();
        }

        public void AddWeldGroup(object sender, EventArgs e)
        {
            // The group command adds a weld group and the group list is then reloaded.
            BeginCommand("weldListForm", "benchGroupEvent", false);
            Proxyer.Proxy.SetCmdParam("addWeldGroup");
            weldListForm.updateGroupList();
        }

        #endregion

        #region 事件

        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        ///     轨迹验证模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void traceShowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Convert.ToBoolean(traceShow.IsChecked);
        }

        private void FileTab_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TabItem)sender).Foreground = Brushes.Black;
        }

        private void FileTab_LostFocus(object sender, RoutedEventArgs e)
        {
            ((TabItem)sender).Foreground = Brushes.White;
        }

        /// <summary>
        /// 成对焊缝分配
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPairWeldAllocation_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 成对焊缝路径规划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPairWeldPathPlan_Click(object sender, RoutedEventArgs e)
        {
        }

        private void imgTickBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
        }

        private void btnExportCam_Click(object sender, RoutedEventArgs e)
        {
            if (mViewerWinform != null)
                mViewerWinform.ExportCamFile();
        }

        private void btnExportMdl_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        ///     若是从客户端切换语言，还应更新winform界面上显示的语言
        /// </summary>
        private void GetLanguageFormRegistry()
        {
            // Registry values "2052" and "1033" select zh-CN and en-US. A missing key or any other
            // value falls back to zh-CN, and the result becomes the thread culture and UI culture.
            var regpath = @"HKEY_CURRENT_USER\SOFTWARE\Zenrotor\MelriNex\7.0\Setup";
            var languageName = "Language";
            var registryLang = Registry.GetValue(regpath, languageName, null);
            switch ((string)registryLang)
            {
                case "2052":
                    m_lang = "zh-CN";
                    break;
                case "1033":
                    m_lang = "en-US";
                    break;
                default:
                    m_lang = "zh-CN";
                    break;
            }

            m_culture_info = new CultureInfo(m_lang);
            Thread.CurrentThread.CurrentCulture = m_culture_info;
            Thread.CurrentThread.CurrentUICulture = m_culture_info;
            UpdateLogResx();
        }

        /// <summary>
        /// Sends the backend a JSON map from every key in the zh-CN resource set to its text in the
        /// current language. If the set cannot be loaded, an empty object is sent.
        /// </summary>
        public void UpdateLogResx()
        {
            Proxyer.Proxy.BeginCommand("UpdateLogResx");

            var jobj = new JObject();
            var resourse = LanguageManager.Instance._resourceManager.GetResourceSet(new CultureInfo("zh-CN"),
                true,
                true);
            if (resourse != null)
                foreach (DictionaryEntry de in resourse)
                {
                    var key = (string)de.Key;
                    jobj[key.ToString()] = LanguageManager.Instance[key.ToString()];
                }

            Proxyer.Proxy.SetCmdParam("UpdateLogResxPerform", jobj.ToString());
        }

        private void SetDefaultLanguage()
        {
            LanguageManager.Instance.ChangeLanguage(new CultureInfo(m_lang));
            m_winform_view.ChangeLanguage(m_lang);
            m_simu.ChangeLanguage(m_lang);
            progressForm.ChangeLanguage(m_lang);
        }

        //快捷命令
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels the active command and returns to the weld list, except on the
            // weld-parameter panel, which handles Escape itself.
            if (e.Key == Key.Escape)
                if (IsCurCommandAlive())
                {
                    if (mCurLeftForm == weldParamForm)
                    {
                        weldParamForm.WeldParam_KeyDown(e);
                    }
                    else
                    {
                        Proxyer.Proxy.SetCmdParam("cancel");
                        SetCurLeftForm("weldListForm");
                        EnableLeftForm(true, true);
                    }
                }

            // Every key press also goes to the viewer; KeyUp and loss of keyboard focus both send
            // it a release.
            if (mViewerWinform != null) mViewerWinform.OnKeyDown(e.Key);

            base.OnKeyDown(e);
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (mViewerWinform != null) mViewerWinform.OnKeyUp();

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Disabling marks the UI as off but disables the whole window only while a generator or
        /// editor command is active. Enabling always re-enables the window. Repeated calls with the
        /// same value do nothing.
        /// </summary>
        public void SetEnable(bool enble)
        {
            if (!enble && UIState)
            {
                UIState = false;
                if (IsGeneratedWindowAlive()) IsEnabled = false;
            }
            else if (enble && !UIState)
            {
                UIState = true;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Deletes everything inside the folder but keeps the folder. A missing folder or a
        /// deletion error is logged, and no exception escapes.
        /// </summary>
        private void DelectCacheDir(string srcPath)
        {
            try
            {
                if (!Directory.Exists(srcPath))
                {
                    Proxyer.Proxy.AddLog(srcPath + LanguageManager.Instance["提示_文件夹不存在"], 2);
                    return;
                }

                var dir = new DirectoryInfo(srcPath);
                var fileinfo = dir.GetFileSystemInfos();
                foreach (var c in fileinfo)
                    if (c is DirectoryInfo)
                    {
                        var subdir = new DirectoryInfo(c.FullName);
                        subdir.Delete(true);
                    }
                    else
                    {
                        File.Delete(c.FullName);
                    }
            }
            catch (Exception ex)
            {
                Proxyer.Proxy.AddLog(srcPath + LanguageManager.Instance["提示_文件夹删除异常"], 2);
            }
        }

        /// <summary>
        /// Leaves an empty folder at the path, whether or not it existed before.
        /// </summary>
        private void CreateCacheDir(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            else
            {
                DelectCacheDir(path);
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        ///     日志信息详细保存清理
        /// </summary>
        /// <param name="fileDirect">文件夹路径</param>
        /// <param name="saveDay">保留时间</param>
        private void DeleteFile(string fileDirect, int saveDay)
        {
            try
            {
                if (!Directory.Exists(fileDirect))
                {
                    Proxyer.Proxy.AddLog(fileDirect + LanguageManager.Instance["提示_文件夹不存在"], 2);
                    return;
                }

                // Only subfolders are removed, not loose files. With saveDay 15, a folder created
                // 16 days ago (Days = 16) is deleted, while one 15 days and some hours old (Days =
                // 15) is kept. The loop runs only when the folder's attributes equal Directory
                // exactly.
                var nowTime = DateTime.Now;
                var di = new DirectoryInfo(fileDirect);
                var info = di.GetDirectories();
                if (File.GetAttributes(fileDirect) == FileAttributes.Directory)
                    foreach (var c in info)
                        if ((nowTime - c.CreationTime).Days > saveDay)
                            Directory.Delete(c.FullName, true);
            }
            catch (Exception ex)
            {
                Proxyer.Proxy.AddLog(fileDirect + LanguageManager.Instance["提示_文件夹删除异常"], 2);
            }
        }

        private void Ribbon_IsMinimizedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // In embedded mode the ribbon row stays at zero height whatever the ribbon does.
            if (m_openby_melrinex)
            {
                grid.RowDefinitions[0].Height = new GridLength(0);
                return;
            }

            // Alternates the ribbon row between 94 and 25. isRibbonMin starts false, so the first
            // change sets 25.
            if (isRibbonMin)
                grid.RowDefinitions[0].Height = new GridLength(94);
            else
                grid.RowDefinitions[0].Height = new GridLength(25);

            isRibbonMin = !isRibbonMin;
        }

        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var cmdParams = Environment.GetCommandLineArgs();
            // In embedded mode the window handle is passed to the backend as a 32-bit integer.
            if (cmdParams.Length == 3 && cmdParams[2] == "MelriNex")
            {
                var handle = new WindowInteropHelper(this).Handle;
                Proxyer.Proxy.SetWinformHandle(handle.ToInt32());
            }
        }

        private void Window_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (mViewerWinform != null) mViewerWinform.OnKeyUp();
        }

        /// <summary>
        /// Called with true before background work and with false after it. It blocks the left
        /// panel, viewer clicks and the menu, and locks the real robot. The static state is
        /// readable through GetMultThreadState.
        /// </summary>
        public void ProtectMultiThreading(bool a_protect)
        {
            leftWidgetEnable(!a_protect);
            mViewerWinform.ClickValid = !a_protect;
            menu.IsEnabled = !a_protect;
            Proxyer.Proxy.LockRealRobot(a_protect);
            m_thread_state = a_protect;
        }

        public static bool GetMultThreadState()
        {
            return m_thread_state;
        }

        private void btnExportTemporary_Click(object sender, RoutedEventArgs e)
        {
            // 导出在输出的路径通过临时指针进行导出,临时导出数据路径暂设置为D:/fsdata/MelriNex/Temporary/temporary.cwpt
            var obj = new JObject();
            // The temporary instance first exports its weld path to a fixed cwpt file through
            // IOCommand. It then connects to port 2560, the normal instance's port, and sends a
            // JSON message with that path followed by the "#dgttwin" marker. A failed connection
            // is logged and ends the method.
            obj["path"] = m_root_path + "/Temporary/temporary.cwpt";
            // 判断是否临时导出，路径修改格式（正式版修改）
            obj["Troubleshooting"] = true;

            Dispatcher.Invoke(() => { BeginCommand("weldListForm", "IOCommand", false); });
            Proxyer.Proxy.SetCmdParam("exportWeldPath", obj.ToString());
            Proxyer.Proxy.SetCmdParam("commit");

            // TCP 导出
            var tcp_client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            var ipep = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 2560);
            try
            {
                tcp_client.Connect(ipep);
            }
            catch (SocketException ex)
            {
                Proxyer.Proxy.AddLog("连接到 MelriNex 失败: " + ex.Message, 2);
                return;
            }

            var exportLasCmd = new JObject();
            exportLasCmd["cmd"] = 65544; // 发送临时导出到动画消息
            exportLasCmd["path"] = m_root_path + "/Temporary/temporary.cwpt";

            // The message is encoded with Encoding.Default.
            var strBuff = Encoding.Default.GetBytes(exportLasCmd + "#dgttwin");
            tcp_client.Send(strBuff);
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            SetWinformMenuvisible();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private void btnSetAdvancedParam_Click(object sender, RoutedEventArgs e)
        {
            BeginCommand("debugParam", "SetAdvancedParametersCmd", false);
        }

        public void RunSwitchAutoWeldAlgoCmd()
        {
            BeginCommand("modelProcess", "SwitchAutoWeldAlgoCmd", true);
        }

        private void btnModelProcess_Click(object sender, RoutedEventArgs e)
        {
            RunSwitchAutoWeldAlgoCmd();
        }

        private void btnGeneBumper_Click(object sender, RoutedEventArgs e)
        {
            // The left panel is enabled and the cancel button hidden before the bumper command
            // starts and the last parameters are loaded into the panel.
            EnableLeftForm(true, true);
            BeginCommand("geneBumperForm", "GeneBumperCmd", false);
            UpdateUIParam("InitLastParam");
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // A command still active when the window closes is sent "Stop".
            if (IsCurCommandAlive()) Proxyer.Proxy.SetCmdParam("Stop");
        }

        private void OnGenerateNozzleClose()
        {
            mViewerWinform.RightMenuVisible = true;
        }

        private void btnGenerateNozzle_Click(object sender, RoutedEventArgs e)
        {
            GenerateNozzle();
        }

        public void GenerateNozzle()
        {
            // As with workpiece generation, the UI stays locked while the nozzle window is open.
            // It is unlocked, and the viewer menu restored, on the UI thread when the window's
            // callback runs.
            BeginCommand("weldListForm", "generateNozzleCmd", false);
            ProtectMultiThreading(true);
            frmGenerateNozzle = new FrmGenerateNozzle(() =>
            {
                Dispatcher.Invoke(() =>
                {
                    mViewerWinform.RightMenuVisible = true;
                    ProtectMultiThreading(false);
                });
                ;
            });
            frmGenerateNozzle.Show();
            // The nozzle form becomes the current panel without entering FormMap, so UpdateUIParam
            // and MousePress reach it.
            mCurLeftForm = frmGenerateNozzle;
        }


        //设置菜单右键更新
        public void EnableViewConextMenu(bool is_enable)
        {
            if (mViewerWinform != null) mViewerWinform.RightMenuVisible = is_enable;
        }

        /// <summary>
        /// 设置左侧面板的enable状态，enable为true表示可操作，为false则不可操作（例如开启添加、选择焊缝等命令后，必须等其执行完才可操作左侧面板）
        /// update_cancel_status控制是否更新取消状态（例如通过右键开启命令，此时取消按钮状态必须更新，反之例如左侧面板参数更新时，取消按钮状态要保持）
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="update_cancel_status"></param>
        /// <param name="enable_cancel_btn">取消按钮显示</param>
        public void EnableLeftForm(bool enable, bool update_cancel_status, bool enable_cancel_btn = false)
        {
            var msg = LanguageManager.Instance["提示_设置左侧面板的enable属性"] + enable;
            // The cancel button changes only when update_cancel_status is true. Otherwise the
            // button keeps its state while the panel is toggled.
            cntcLeft.IsEnabled = enable;

            if (update_cancel_status)
            {
                ShowCancleUi(enable_cancel_btn);
                msg = msg + LanguageManager.Instance["提示_设置取消按钮的enable属性"] + enable_cancel_btn;
            }

            Proxyer.Proxy.AddLog(msg, 0);
        }

        public void UpdateInitialPositionResult(JObject curJsonCmd)
        {
            // The result object holds one entry per result, keyed "result1" to "resultN". For
            // example, 2 entries produce scores for result1 and result2, each taken from that
            // entry's "score".
            var PositioningResult = JObject.Parse(curJsonCmd["InitialPositioningResult"].ToString());

            var resultNumber = ((JContainer)PositioningResult).Count;
            var scores = new JObject();
            for (var i = 1; i <= resultNumber; i++)
            {
                var key = "result" + i;
                scores[key] = PositioningResult[key]["score"].ToString();
            }

            initialPositioningResultForm.SetScores(scores);
            // Showing the scores also makes the point cloud visible.
            SetWorkSpaceVisible(true);
        }

        /// <summary>
        ///     鼠标左右键按下响应,x and y 鼠标位置
        /// </summary>
        /// <param name="mBtn"></param>
        public void MousePress(MouseButton mBtn, int x, int y)
        {
            var selectType = Proxyer.Proxy.GetSelectType();
            // A left click clears the weld-list selection unless the backend selection type is 2.
            if (mBtn == MouseButton.Left && 2 != selectType && mCurLeftForm == weldListForm)
                weldListForm.SetSelectWeldItem(-1);

            DoAfterMousePress(mBtn);
            // Mouse presses then go to the current panel only if it implements IMouseEvent, after
            // which the obstruction-list selector is updated.
            if (mCurLeftForm == null || mCurLeftForm is not IMouseEvent) return;

            var iMouseEvent = mCurLeftForm as IMouseEvent;
            iMouseEvent.MousePress(mBtn, x, y);
            m_winform_view.UpdateObstructionListSelector();
        }

        public void UpdateWeldList()
        {
            weldListForm.updateWeldList();
        }

        public void RunRemapIfNecessary(bool forceRun = false)
        {
            // forceRun queues a remap without asking the backend. Otherwise a remap is queued only
            // when the backend reports remapValid false; an empty reply queues nothing.
            var reRemap = forceRun;
            if (reRemap == false)
            {
                var remapRet = Proxyer.Proxy.GetAppData("getRemapValid");
                if (remapRet.Length > 0)
                {
                    var validDesc = JObject.Parse(remapRet);
                    if ((bool)validDesc["remapValid"] == false) reRemap = true;
                }
            }

            // The queue is scanned for the exact indented JSON that JObject.ToString produces for
            // {"cmd":"remap"}, so a remap is queued at most once while one is already waiting.
            if (reRemap && !calBackQueue.Contains("{\r\n  \"cmd\": \"remap\"\r\n}"))
            {
                var remapCmd = new JObject();
                remapCmd["cmd"] = "remap";
                AddToCallBackQueue(remapCmd.ToString());
            }
        }

        /// <summary>
        ///     显示进度条
        /// </summary>
        public void ShowProgressBar(bool showStopBtn)
        {
            // Any running bar is ended first, so each call restarts the bar with the requested
            // stop-button setting.
            if (progressForm != null) progressForm.EndProgress();
            progressForm.Show_btnStop(showStopBtn);
            progressForm.TopMost = true;
            progressForm.StartProgress();
        }

        /// <summary>
        ///     隐藏进度条
        /// </summary>
        public void HideProgressBar()
        {
            progressForm.EndProgress();
        }

        private void HideProgressStopBtn()
        {
            // The stop button is hidden only while a bar is showing.
            if (progressForm != null && progressForm.TopMost) progressForm.Show_btnStop(false);
        }

        /// <summary>
        ///     连续边高度范围
        /// </summary>
        public void UpdateSearchHeightRange()
        {
            // The backend reply must contain min, max and the two box_column_search height bounds.
            // Both weld parameter panels get min and max, and only the single-weld panel's
            // box-column grid gets the box bounds.
            var heightRangeJobj = Proxyer.Proxy.GetAppData("GetSearchHeightRange");
            if (heightRangeJobj.Length > 0)
            {
                var jobj = JObject.Parse(heightRangeJobj);
                var min = (double)jobj["min"];
                var max = (double)jobj["max"];
                weldParamForm.sctrSearch.UpdateSearchHeightRange(min, max);
                seriesWeldParamForm.sctrlSearch.UpdateSearchHeightRange(min, max);
                //更新Grd的
                var box_min = (double)jobj["box_column_search_min_height"];
                var box_max = (double)jobj["box_column_search_max_height"];
                weldParamForm.sctrSearch.grdBoxColumnSearch.UpdateSearchHeightRange(box_min, box_max);
            }
        }

        /// <summary>
        ///     加载上机文件成功后，更新界面
        /// </summary>
        public void UpdateUIAfterContextLoaded()
        {
            // After a successful load the view is fitted and search limits are loaded. The user
            // config is then synced from the backend and written back, the bench list is refreshed
            // and the ribbon groups are enabled.
            Proxyer.Proxy.ZoomAllView();
            UpdateSearchHeightRange();
            DigitalTwinConfig.UserConfig.userConfigRef.ConfigBackendToRef();
            DigitalTwinConfig.UserConfig.userConfigRef.ConfigRefToBackend();
            UpdateBenchList();
            SetBtnEnableState();
        }

        public void UpdateCancleByEdit(bool isEditMode)
        {
            // In edit mode the left panel is usable and the cancel button is hidden. Otherwise the
            // panel is locked with the cancel button shown.
            if (isEditMode)
                EnableLeftForm(true, true);
            else
                EnableLeftForm(false, true, true);
        }

        public void ResetFinishWork()
        {
            weldListForm.ResetFinishWork();
        }

        public void UpdateFinishWork()
        {
            weldListForm.UpdateFinishwork();
        }

        private void ShowFlySearchFace_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.ShowFlySearchFace((bool)ShowFlySearchFace.IsChecked);
        }

        private void btnBuildWorkpieceByTeachingPoint_Click(object sender, RoutedEventArgs e)
        {
            // The command starts before the panel switch, and the drop-down closes afterwards.
            BeginCommand("buildWorkpieceByTeachingPointForm", "GenerateWorkpieceByTeachingCommand", true);
            ddbOtherBuildWorkpieceModeDrop.IsDropDownOpen = false;
        }

        private void btnExcuteScript_Click(object sender, RoutedEventArgs e)
        {
            CallScriptFromText(mViewerWinform.GetModelName(ModelFormat.CS));
        }

        public static void CallScriptFromText(string a_file_path)
        {
            // An empty path, for example when no file was chosen, does nothing.
            if (a_file_path == "") return;

            Proxyer.Proxy.BeginExcuteTest();
            Proxyer.Proxy.SetScriptFilePath(a_file_path);
            // A baseline file with the same name plus ".bsl" is read before the script runs.
            Proxyer.Proxy.ReadBaseLine(a_file_path + ".bsl");
            var fs = File.OpenRead(a_file_path);
            var operation = ScriptOptions.Default;
            var newtonsoftAssembly = typeof(JObject).Assembly;
            var proxyerAssembly = typeof(Proxyer).Assembly;
            // The script can use Newtonsoft.Json.Linq and the DigitalTwin namespace. With
            // MainWindow as the globals type, it calls this window's public members directly.
            operation = operation.AddReferences(new[] { newtonsoftAssembly, proxyerAssembly });
            operation = operation.AddImports("Newtonsoft.Json.Linq");
            operation = operation.AddImports("DigitalTwin");
            var scriptobj = CSharpScript.Create(fs, operation, typeof(MainWindow));
            scriptobj.Compile();
            // RunAsync is not awaited, so FinishExcuteTest is called as soon as the script has
            // been started.
            scriptobj.RunAsync(GetInstance());
            Proxyer.Proxy.FinishExcuteTest();
        }

        public void ShowControl(System.Windows.Forms.Control control)
        {
            _controlShowingManager.ShowControl(control);
        }

        public void HideControl(System.Windows.Forms.Control control)
        {
            _controlShowingManager.HideControl(control);
        }

        public int GetSocketPort()
        {
            // Returns the same ports that the constructor's TcpServer listens on.
            return TemporaryBCDTwin ? 2561 : 2560;
        }

        #endregion
    }
}
