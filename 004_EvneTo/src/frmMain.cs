/*
 * Main window of the vision application. The constructor picks a software mode from the camera
 * device count, loads and repairs the saved user configuration, and builds the camera view grid
 * and the side-panel forms. It then starts the vision system, the vision server, old-file cleanup
 * and log-level setup on background tasks without waiting for them. Side-panel forms are created
 * once and swapped into operatorPanel by changeMainfrm, which the toolbar buttons reach through
 * Common.frmChange. A 100 ms timer, enabled only after initVisionSystem raises
 * Common.frmLoadTimer, refreshes the panel visibility, the robot pose label and the model-set
 * status; delegates on Common let other threads close the app or toggle display windows through
 * Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using ManageCpp;
using System.Runtime.InteropServices;
using valreVo;
using System.Threading;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace EvneTo
{
    public class frmMain : Form
    {
        /// <summary>
        /// One view per camera device, sized in initUi from the constructor argument; the Ctrl key
        /// handlers iterate every entry.
        /// </summary>
        private frmVisionView[] visionFrm;
        private frmModelSet modelSetfrm;
        private frmModelEdit modelEditfrm;
        private frmHandEyeCali handEyeCalifrm;
        private frmCameraSet cameraSet;
        private frmLaserSet laserSet;
        private frmAdvancedSet advancedSet;
        private frmAlgorithmTest algorithmTest;
        private frmHelp helpFrm;
        private frmSetUserFlyPara setUserFlyParaFrm;
        private frmButtCloudWeldParam buttCloudWeldParam;
        private frmGetPointCloudPara pointCloudGenerateFrm;
        private frmTestFlyDataSet flyDataSetTestFrm;
        private frmAutoHandEyeCali autoHandEyeCali;
        private frmTestTcpCmd testTcpCmd;
        private frmBindingSet bindingFrm;
        private frmDebug debugFrm;
        private TLogView logView;
        private TableLayoutPanel mCamDeviceArranger;
        /// <summary>
        /// Extra display windows are created on demand and set back to null when hidden;
        /// thirdCamShowWinIsNull tests these two fields.
        /// </summary>
        private frmSSZNCloudShow mSSZNCloudShowDlg;
        private frmHikDetectShow mHikShowDlg;
        /// <summary>
        /// Assigned on a worker task in initVisionServer, so it can still be null when the form
        /// closes; formClose checks for that.
        /// </summary>
        private TVisionServer mVisionServer;
        /// <summary>
        /// Created disabled in initUi and enabled only by startUpdateTimer, after the devices are
        /// initialised.
        /// </summary>
        private System.Windows.Forms.Timer updateFrm;
        private ToolStrip menu;
        private Panel operatorPanel;
        private Panel msgPanel;
        private TableLayoutPanel tlpMsg;
        private Label lbRobotPos;
        private Panel pnlImage;
        private ToolStripButton toolStripButtonCali;
        private ToolStripButton toolStripButtonCameraSet;
        private ToolStripButton toolStripButtonLaserSet;
        private ToolStripButton toolStripButtonAdvanceSet;
        private ToolStripButton toolStripButtonAbout;
        private ToolStripButton toolStripButtonDebug;

        /// <summary>
        /// Written by closeMainForm just before Close() and read in formClose to decide whether
        /// Common.closeAllDevice runs; a normal window close keeps the default of true.
        /// </summary>
        private bool needCloseDeviceBeforeClose = true;
        /// <summary>
        /// Default prefixes for the pose label built in updateFrm_Tick; the public properties below
        /// let other code replace them, for example with translated text.
        /// </summary>
        private string robotID = "机械臂";
        private string tcpPoint = "尖端坐标";
        private string identifyTime = "识别耗时:";
        private IContainer components = null;

        /// <summary>
        /// The call order matters: controls must exist before the logs are written, and initParams
        /// must fix Common.userConfig before initUi reads maxDeviceNum to size the side forms.
        /// checkCameraDriver is async void, so it runs only up to its first await here and shows
        /// any prompt later from the message loop.
        /// </summary>
        public frmMain(int aCamDeviceNum)
        {
            InitializeComponent();
            TLogView.log(TLogLevel.eInformation, $"当前程序版本信息：{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}");

            TLogView.log(TLogLevel.eInformation, $"当前程序生成时间：{File.GetLastWriteTime(this.GetType().Assembly.Location)}");

            // Only counts 1 and 2 set a software version; any other count leaves the current
            // version untouched, although initUi still lays out up to nine views.
            switch (aCamDeviceNum)
            {
                case 1:
                    Common.VisionSystem.setCurSoftVersion(TSoftVersion.eRectWeldPosDetectSoft, 1);
                    break;
                case 2:
                    Common.VisionSystem.setCurSoftVersion(TSoftVersion.eDoubleCamPlanarPosDetect, 2);
                    break;
            }

            checkCameraDriver();
            initParams(aCamDeviceNum);

            Common.applyRoughLocateParams();
            initUi(aCamDeviceNum);
            // Reading Handle forces creation of the native window, so a valid handle is stored in
            // shared memory before the form is ever shown.
            baseFunc.setMainWindowIntoShareMemory(Handle);

            Common.VisionSystem.setWeldTrackStatus(Common.ShareMemory[0], 0);

            // These tasks are fire-and-forget: the constructor returns before any of them
            // finishes, so mVisionServer, the device ports and the log saving may not be ready
            // when the window first appears.
            Task.Run(() => initVisionSystem());
            Task.Run(() => initVisionServer());
            Task.Run(() => deleteData());
            Task.Run(() => initLogLevel());

            baseFunc.startLiveWithProcess("MelriNex");

            TLogView.setThreadName("GUIThread");

            //语言设置
            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                // Both language tables follow the same setting; any value other than "en-US",
                // including an empty one, selects Chinese.
                Common.VisionSystem.loadLanguageRef(LanguageTypeRef.EN_US);
            }
            else
            {
                Common.VisionSystem.loadLanguageRef(LanguageTypeRef.ZH_CN);
            }
            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                Common.PointCloudRef.loadCloudDetectLanguageRef(LanguageTypeRef.EN_US);
            }
            else
            {
                Common.PointCloudRef.loadCloudDetectLanguageRef(LanguageTypeRef.ZH_CN);
            }
        }

        public string RobotID
        {
            get { return robotID; }
            set { robotID = value; }
        }
        public string TcpPoint
        {
            get { return tcpPoint; }
            set { tcpPoint = value; }
        }
        public string IdentifyTime
        {
            get { return identifyTime; }
            set { identifyTime = value; }
        }

        #region Form基础行为

        /// <summary>
        /// logView already exists here because initUi ran in the constructor. The toolbar click
        /// handlers call Common.frmChange.Invoke without a null check, so they depend on this
        /// subscription.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            logView.startDisplay();

            Common.frmChange += changeMainfrm;
        }

        /// <summary>
        /// The steps share one try block, so an exception in any step skips the rest (for example,
        /// config saving when device closing throws) and is only logged as critical.
        /// </summary>
        private void formClose()
        {
            try
            {
                if (needCloseDeviceBeforeClose)
                {
                    Common.closeAllDevice();
                }
                
                // The configuration is saved on every close, whether or not the devices were
                // closed first.
                TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
                Common.modelLibrary.saveModelLibrary();

                if (mVisionServer != null)
                    mVisionServer.stopServer();

                Process.GetCurrentProcess().Close();
                Common.PointCloudRef.disConnectSSZNCam();
            }
            catch(Exception ex)
            {
                TLogView.log(TLogLevel.eCritical, $"{ex.Message}, frmMain_FormClosing异常！\n" + $"{ex.StackTrace}");
            }
        }
        /// <summary>
        /// Setting these delegates to null drops every subscriber, so raises from other code during
        /// or after shutdown no longer reach this form's Invoke-based handlers. The two child forms
        /// are closed before formClose saves state.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Common.closeExe = null;
            Common.setSSShow = null;
            Common.setHikShow = null;
            Common.setHikDetectResShow = null;
            if (pointCloudGenerateFrm != null && !pointCloudGenerateFrm.IsDisposed)
            {
                pointCloudGenerateFrm.close();
            }
            if (setUserFlyParaFrm != null && !setUserFlyParaFrm.IsDisposed)
            {
                setUserFlyParaFrm.close();
            }
            formClose();
        }

        #endregion
        #region 一些初始化方法

        /// <summary>
        /// Runs on the thread pool via Task.Run. Phase one opens each device's serial port in
        /// parallel and then, in strict order, disables PWM, loads device parameters, builds the
        /// coordinate transform and selects the hand-eye matrix; a failed step logs and skips the
        /// remaining steps for that device. Phase two runs only after every camera connect
        /// finishes.
        /// </summary>
        private async void initVisionSystem()
        {
            try
            {
                //设置串口号并打开串口
                Parallel.For(0, Common.userConfig.maxDeviceNum, (aRobotIdx) =>
                {
                    // A device whose port fails to open skips only the rest of this first loop;
                    // the later loops still run for its index.
                    if (false == TLaserSystemRef.openPort(Common.userConfig.comPortName[aRobotIdx], aRobotIdx))
                        return;

                    TLaserSystemRef.setPwmEnable(false, aRobotIdx);

                    if (false == Common.VisionSystem.initLoadDeviceParam(aRobotIdx))
                        TLogView.log(TLogLevel.eCritical, "initLoadDeviceParam fail");
                    else if (false == Common.VisionSystem.initCoordinateTransCtrl(aRobotIdx))
                        TLogView.log(TLogLevel.eCritical, "initCoordinateTransCtrl fail");
                    else
                        Common.CalibrateSystem.changeDeviceModel(THandEyeMatrixTypeRef.eHandEyeMatrix, aRobotIdx);
                });

                await baseFunc.connectCamera(TStadiaMode.eCloseStadia);

                Parallel.For(0, Common.userConfig.maxDeviceNum, (aRobotIdx) =>
                {
                    // Detection starts paused for every device whose laser is off, so detection
                    // runs only where the laser is on.
                    Common.VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(aRobotIdx), aRobotIdx);
                    Common.AutoCaliSystem.setCurCaliMatType(TCaliTypeRef.eCheckCaliMatrix, aRobotIdx);
                    TTimeStampCorrectionSystemRef.setImgTimeStampOffset(Common.userConfig.imgTimeStampOffset, aRobotIdx);
                });
                // This raise enables the UI refresh timer through startUpdateTimer, so pose and
                // status updates start only after the cameras are connected and per-device
                // settings are applied.
                Common.frmLoadTimer?.Invoke();

                Parallel.For(0, Common.userConfig.maxDeviceNum, (aRobotIdx) =>
                {
                    //设置相机重连槽函数
                    Common.VisionSystem.setReconnectCameraSlot(baseFunc.reconnectCamera, aRobotIdx);
                });

                baseFunc.checkCaliMat(Common.runningConfig.deviceParam.deviceType);
                Common.VisionSystem.APPaddOrSetParamBool("SegDetection", Common.userConfig.isSegDetection);
                // Each iteration only starts a task and returns, so the loop ends before any model
                // has loaded. Exceptions thrown inside those tasks are not caught by the
                // surrounding try.
                Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx => Task.Run(() => Common.VisionSystem.loadModel(aRobotIdx)));
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.eCritical, $"{ex.Message}, initVisionSystem异常！\n" + $"{ex.StackTrace}");
            }
        }

        /// <summary>
        /// The server is started once per form; formClose stops it only if this assignment has
        /// already happened.
        /// </summary>
        private void initVisionServer()
        {
            try
            {
                mVisionServer = new TVisionServer();
                mVisionServer.startServer();
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.eCritical, $"{ex.Message}, initVisionServer异常！\n" + $"{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Saving is initialised before the level is set. The loop polls every 1 ms until
        /// setSavingLogLevel accepts the level, so this task never ends while it keeps returning
        /// false.
        /// </summary>
        private void initLogLevel()
        {
            TLogView.initSaving(Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\log");
            while (false == TLogView.setSavingLogLevel(Common.userConfig.logLevel))
            { Thread.Sleep(1); }
            TLogView.log(TLogLevel.eInformation, LanguageHelper.LoadStringLang("日志等级初始化为：") + $"{Common.userConfig.logLevel}");
        }

        /// <summary>
        /// A missing directory is left alone and nothing is logged. Direct subdirectories are
        /// judged by CreationTime and deleted recursively in parallel; top-level files are judged
        /// by LastWriteTime and deleted one by one. With a 30-day span, a folder created 31 days
        /// ago is removed even if its contents changed yesterday. I/O errors propagate to the
        /// caller, and the result is true whenever the method returns.
        /// </summary>
        private bool deleteOldFiles(string aFileDir, TimeSpan aTimeSpan)
        {
            var now = DateTime.Now;

            if (Directory.Exists(aFileDir))
            {
                var dirs = Directory.GetDirectories(aFileDir);
                Parallel.ForEach(dirs, dir =>
                {
                    DirectoryInfo di = new DirectoryInfo(dir);
                    if ((now - di.CreationTime > aTimeSpan))
                        Directory.Delete(di.FullName, true);
                });

                DirectoryInfo info = new DirectoryInfo(aFileDir);
                var files = info.GetFiles();
                foreach (var file in files)
                {
                    if ((now - file.LastWriteTime > aTimeSpan))
                        file.Delete();
                }

                TLogView.log(TLogLevel.eInformation, "删除" + aFileDir + "过期文件成功");
            }

            return true;

        }

        private void deleteData()
        {
            // The log directory uses the 30-day span, not a separate one: Images, log and
            // DataTrans keep 30 days, the two point-cloud folders 3 days and the rough-locate
            // debug folder 2 days.
            TimeSpan imgDelSpan = new TimeSpan(30, 0, 0, 0);//30天删除
            TimeSpan cloudDelSpan = new TimeSpan(3, 0, 0, 0);//3天删除
            TimeSpan dbgDelSpan = new TimeSpan(2, 0, 0, 0);//2天删除

            try
            {
                string imgDir = Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\Images";
                string logDir = Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\log";
                string dataTransDir = Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\DataTrans";
                string pointCloudCaliDir = Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\PointCloudCali";
                string pointCloudDir = Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\PointCloud";
                string roughLocatePointCloudDir = Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\RoughLocatePointCloudDbg";

                // One try wraps all six calls, so an exception in one directory skips every
                // directory after it.
                deleteOldFiles(imgDir, imgDelSpan);
                deleteOldFiles(logDir, imgDelSpan);
                deleteOldFiles(dataTransDir, imgDelSpan);
                deleteOldFiles(pointCloudCaliDir, cloudDelSpan);
                deleteOldFiles(pointCloudDir, cloudDelSpan);
                deleteOldFiles(roughLocatePointCloudDir, dbgDelSpan);
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.eCritical, $"{ex.Message}, deleteOldFiles异常！\n" + $"{ex.StackTrace}");
            }
        }

        /*加载上次运行配置或初始化配置*/
        private void initParams(int aCamDeviceNum)
        {
            {
                // An old-format file takes priority and is upgraded in place; the new-format file
                // is read only when no old one is found.
                var oldConfig = TOldConfig.loadFromFile(Common.VisionSystem.getEvneToBaseSaveDirRef());
                if (null != oldConfig)
                    TOldConfig.upgrade(ref oldConfig);
                else//加载新格式配置
                {
                    var userConfig = TConfig.loadFromFile(Common.VisionSystem.getEvneToBaseSaveDirRef());
                    // The loaded config replaces the current one only when its device count equals
                    // the current maxDeviceNum and its robot-to-camera binding has no duplicate
                    // entries; otherwise the current values stay and are written back at the end.
                    if (Common.userConfig.maxDeviceNum == userConfig.maxDeviceNum && checkBinding(userConfig.robotIdx2CameraIdx))
                        Common.userConfig = userConfig;
                }
            }

            // Every camera set to automatic exposure is switched to manual; the inline comment
            // says laser/camera timestamp linkage is off, which rules out automatic exposure.
            foreach (TCameraConfig camConfig in Common.userConfig.cameraConfig)
            {
                if (camConfig.exposureType == TExposureType.eCameraAutoExposure)
                    camConfig.exposureType = TExposureType.eManualExposure;//取消激光器和相机时间戳相联动，不能使用自动曝光
            }

            // Any stored level above eDebug is lowered to eDebug before initLogLevel applies it.
            if(Common.userConfig.logLevel > TLogLevel.eDebug)
                Common.userConfig.logLevel = TLogLevel.eDebug;

            // The serial layer is initialised with the ports that exist now; any saved port name
            // not among them is cleared to "", so initVisionSystem will try to open an empty name
            // for that device.
            var curPorts = TLaserSystemRef.enumPortNew().ToList();
            TLaserSystemRef.initSerialCom(curPorts, Common.userConfig.maxDeviceNum);
            Parallel.For(0, Common.userConfig.maxDeviceNum, (aRobotIdx) =>
            {
                if (!curPorts.Contains(Common.userConfig.comPortName[aRobotIdx]))
                    Common.userConfig.comPortName[aRobotIdx] = "";
            });

            // Only a single-device setup with no usable port is auto-assigned, and then only to
            // the first port enumerated; multi-device setups stay empty until the user picks
            // ports.
            if (1 == Common.userConfig.maxDeviceNum && "" == Common.userConfig.comPortName[0])
                if (curPorts.Count != 0)
                    Common.userConfig.comPortName[0] = curPorts[0];

            // The repaired configuration is saved right away, so cleared ports and forced settings
            // persist even if the app later crashes.
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
        }

        /// <summary>
        /// Returns true when no value repeats: [0, 1] gives 2 == 2 and passes, [1, 1] gives 2 != 1
        /// and fails, and an empty array passes.
        /// </summary>
        private bool checkBinding(int[] aBindingArray)
        {
            return aBindingArray.Length == aBindingArray.Distinct().Count();
        }

        /// <summary>
        /// Marshals onto the UI thread so worker threads can close the app through Common.closeExe.
        /// The flag is set before Close(), because FormClosing runs formClose synchronously inside
        /// Close().
        /// </summary>
        private void closeMainForm(bool aNeedCloseDevice)
        {
            Invoke(new Action(() =>
            {
                needCloseDeviceBeforeClose = aNeedCloseDevice;
                Close();
            }));
        }

        /// <summary>
        /// Showing reuses an existing dialog or creates one; hiding closes and disposes it, then
        /// sets the field to null so the next show builds a fresh one. Both paths use Invoke, so
        /// callers on worker threads block until the UI thread runs the action.
        /// </summary>
        private void setHikShowStatus(bool aNeedShow)
        {
            if (aNeedShow)
            {
                Invoke(new Action(() =>
                {
                    if (null == mHikShowDlg)
                    {
                        mHikShowDlg = new frmHikDetectShow();
                    }
                    mHikShowDlg.Show();
                }));
            }
            else
            {
                Invoke(new Action(() =>
                {
                    if (null != mHikShowDlg)
                    {
                        mHikShowDlg.Close();
                        mHikShowDlg.Dispose();
                    }
                    mHikShowDlg = null;
                }));
            }
        }

        /// <summary>
        /// Results arriving while the dialog is not open are dropped.
        /// </summary>
        private void setHikDetectResShow(double camy, double camz)
        {
            Invoke(new Action(() =>
            {
                if (null != mHikShowDlg)
                {
                    mHikShowDlg.updateDetectRes(camy, camz);
                }
            }));
        }

        /// <summary>
        /// True only when both extra display windows are closed.
        /// </summary>
        public bool thirdCamShowWinIsNull()
        {
            if(mSSZNCloudShowDlg == null && mHikShowDlg == null)
                return true;
            return false;
        }

        private void setSSShowStatus(bool aNeedShow)
        {
            if (aNeedShow)
            {
                Invoke(new Action(() =>
                {
                    if (null == mSSZNCloudShowDlg)
                    {
                        mSSZNCloudShowDlg = new frmSSZNCloudShow();
                    }
                    mSSZNCloudShowDlg.Show();
                }));
            }
            else
            {
                Invoke(new Action(() =>
                {
                    if (null != mSSZNCloudShowDlg)
                    {
                        mSSZNCloudShowDlg.Close();
                        mSSZNCloudShowDlg.Dispose();
                    }
                    mSSZNCloudShowDlg = null;
                }));
            }
        }

        /// <summary>
        /// Disabling also closes the point-cloud generation window so it cannot stay open while
        /// debug point-cloud access is off; enabling leaves that window as it is.
        /// </summary>
        private void setPointCloudDbgEnable(bool aEnable)
        {
            Invoke(new Action(() =>
            {
                if (null != debugFrm && !debugFrm.IsDisposed)
                {
                    debugFrm.setPointCloudDbgFrmEnable(aEnable);
                }
                if (!aEnable)
                {
                    if (null != pointCloudGenerateFrm && !pointCloudGenerateFrm.IsDisposed)
                    {
                        pointCloudGenerateFrm.close();
                    }
                }
            }));
        }

        /*初始化窗体并应用配置*/
        private void initUi(int aCamDeviceNum)
        {
            // Views are always created for the given count, but only counts 1 to 9 are placed: 1
            // fills the panel directly, 2 gives a 1x2 grid, 3-4 a 2x2, 5-6 a 2x3 and 7-9 a 3x3.
            // The grid fills row by row, so 5 cameras put 3 in the top row and 2 below, leaving
            // one cell empty. Any other count adds no view to pnlImage.
            visionFrm = new frmVisionView[aCamDeviceNum];
            for (int i = 0; i < aCamDeviceNum; i++)
            {
                visionFrm[i] = new frmVisionView(i)
                {
                    Margin = new Padding(1),
                    Padding = new Padding(0),
                    Dock = DockStyle.Fill
                };
            }

            switch (aCamDeviceNum)
            {
                case 1:
                    pnlImage.Controls.Add(visionFrm[0]);
                    break;
                case 2:
                    mCamDeviceArranger = new TableLayoutPanel()
                    {
                        Dock = DockStyle.Fill,
                        RowCount = 1,
                        ColumnCount = 2,
                        Margin = new Padding(1),
                        Padding = new Padding(0),
                    };
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    pnlImage.Controls.Add(mCamDeviceArranger);
                    foreach (var curFrm in visionFrm)
                        mCamDeviceArranger.Controls.Add(curFrm);
                    break;
                case 3:
                case 4:
                    mCamDeviceArranger = new TableLayoutPanel()
                    {
                        Dock = DockStyle.Fill,
                        RowCount = 2,
                        ColumnCount = 2,
                        Margin = new Padding(1),
                        Padding = new Padding(0),
                    };
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    pnlImage.Controls.Add(mCamDeviceArranger);
                    foreach (var curFrm in visionFrm)
                        mCamDeviceArranger.Controls.Add(curFrm);
                    break;
                case 5:
                case 6:
                    mCamDeviceArranger = new TableLayoutPanel()
                    {
                        Dock = DockStyle.Fill,
                        RowCount = 2,
                        ColumnCount = 3,
                        Margin = new Padding(1),
                        Padding = new Padding(0),
                    };
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                    pnlImage.Controls.Add(mCamDeviceArranger);
                    foreach (var curFrm in visionFrm)
                        mCamDeviceArranger.Controls.Add(curFrm);
                    break;
                case 7:
                case 8:
                case 9:
                    mCamDeviceArranger = new TableLayoutPanel()
                    {
                        Dock = DockStyle.Fill,
                        RowCount = 3,
                        ColumnCount = 3,
                        Margin = new Padding(1),
                        Padding = new Padding(0),
                    };
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                    mCamDeviceArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                    pnlImage.Controls.Add(mCamDeviceArranger);
                    foreach (var curFrm in visionFrm)
                        mCamDeviceArranger.Controls.Add(curFrm);
                    break;
            }

            // Set at runtime, wider than the 200-pixel width from the designer.
            operatorPanel.Width = 230;

            if (null == modelSetfrm)
            {
                modelSetfrm = new frmModelSet
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
                // Only the model-set form is shown at startup; it is created first because
                // changeMainfrm(eModelSet) touches only modelSetfrm.
                changeMainfrm(TFrmType.eModelSet);
            }
            if (null == modelEditfrm)
            {
                modelEditfrm = new frmModelEdit
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == handEyeCalifrm)
            {
                handEyeCalifrm = new frmHandEyeCali(Common.userConfig.maxDeviceNum)
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == cameraSet)
            {
                cameraSet = new frmCameraSet(Common.userConfig.maxDeviceNum)
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == laserSet)
            {
                laserSet = new frmLaserSet(Common.userConfig.maxDeviceNum)
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == advancedSet)
            {
                advancedSet = new frmAdvancedSet(Common.userConfig.maxDeviceNum)
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == helpFrm)
            {
                // The help and binding windows are built here but rebuilt on each open in
                // changeMainfrm, so these instances are only placeholders for their IsDisposed
                // checks.
                helpFrm = new frmHelp(Common.userConfig.maxDeviceNum);
            }
            if (null == algorithmTest)
            {
                algorithmTest = new frmAlgorithmTest
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == setUserFlyParaFrm)
            {
                setUserFlyParaFrm = new frmSetUserFlyPara
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if (null == buttCloudWeldParam)
            {
                buttCloudWeldParam = new frmButtCloudWeldParam
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0, 0, 0, 0)
                };
            }
            if(null == bindingFrm)
            {
                bindingFrm = new frmBindingSet(Common.userConfig.maxDeviceNum);
            }
            if (null == debugFrm)
            {
                debugFrm = new frmDebug();
            }
            if (null == logView)
            {
                // Hosted in the first row of tlpMsg, above the robot pose label.
                logView = new TLogView(false, 100)
                {
                    Dock = DockStyle.Fill,
                };
                tlpMsg.Controls.Add(logView);
                logView.setCustomLogColor(new TCustomLogColor()
                {
                    criticalLogColor = Color.Red,
                    errorLogColor = Color.Red,
                    warnLogColor = Color.Orange,
                    infoLogColor = Color.White,
                    debugLogColor = Color.DeepPink,
                    traceLogColor = Color.BlueViolet,
                    timeStampColor = Color.White,
                });
                logView.setLogColorTheme(TLogColorTheme.eCustomColor);
                // A double-click toggles between a full-window log (image panel hidden, message
                // panel docked Fill) and the normal bottom-docked layout, scrolling to the newest
                // entry each time.
                logView.DoubleClickSignal += () =>
                {
                    if (pnlImage.Visible)
                    {
                        pnlImage.Visible = false;
                        msgPanel.Dock = DockStyle.Fill;
                        logView.setCursorToLatest();
                    }
                    else
                    {
                        msgPanel.Dock = DockStyle.Bottom;
                        pnlImage.Visible = true;
                        logView.setCursorToLatest();
                    }
                };
            }

            frmDialogBase.controlLoadStyle(this);
            frmDialogBase.setFormICON(this);

            // These handlers see keys pressed over child controls because the designer sets
            // KeyPreview to true.
            KeyDown += KeyDownEvent;
            KeyUp += KeyUpEvent;

            // These subscriptions are how other threads reach this form; FormClosing clears them
            // again.
            Common.closeExe += closeMainForm;
            Common.setSSShow += setSSShowStatus;
            Common.setHikShow += setHikShowStatus;
            Common.setHikDetectResShow += setHikDetectResShow;

            Common.setPointCloudDbgEnable += setPointCloudDbgEnable;

            // The null check keeps a second call from adding another Tick handler or another
            // frmLoadTimer subscription.
            if (null == updateFrm)
            {
                updateFrm = new System.Windows.Forms.Timer()
                {
                    Interval = 100,
                    Enabled = false
                };
                updateFrm.Tick += new System.EventHandler(updateFrm_Tick);
                Common.frmLoadTimer += startUpdateTimer;
            }

            // These flags only take effect on the next timer tick, which copies them onto the
            // menu, operator panel and message panel.
            if(Common.runningConfig.clientStr == "melrinex")
            {
                Common.frmVisible.ControlPanelVisible = false;
                Common.frmVisible.MenuBarVisible = false;
                Common.frmVisible.LogFrmVisible = false;
            }
        }

        /// <summary>
        /// Raised from the initVisionSystem worker thread. The await waits until the window handle
        /// exists so BeginInvoke has a target. The method then unsubscribes itself, so any later
        /// raise of frmLoadTimer does not reach it again.
        /// </summary>
        private async void startUpdateTimer()
        {
            await baseFunc.synchronizeContext(() => IsHandleCreated);//保证等待线程切换回主线程
            BeginInvoke(new Action(() =>
            {
                updateFrm.Enabled = true;
            }));

            Common.frmLoadTimer -= startUpdateTimer;
        }

        /// <summary>
        /// Only the Ctrl key is forwarded, and it goes to every camera view at once.
        /// </summary>
        private void KeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                foreach (var curView in visionFrm)
                    curView.cameraView.KeyDownOnView();
            }
        }

        private void KeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                foreach (var curView in visionFrm)
                    curView.cameraView.KeyUpOnView();
            }
        }

        /*窗体切换至某窗体*/
        private void changeMainfrm(TFrmType aTargetFrm)
        {
            if(aTargetFrm != TFrmType.eModelEdit && Common.forceExitModelEditFrm != null)
            {
                Common.forceExitModelEditFrm();
            }

            switch (aTargetFrm)
            {
                // Only the model-set case turns the toolbar back on; the settings cases turn it
                // off, and model edit leaves it as it was.
                case TFrmType.eModelSet:
                    {
                        menu.Enabled = true;

                        // Controls.Clear detaches the previous side form without disposing it, so
                        // each form keeps its state and can be added again later.
                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(modelSetfrm);
                        modelSetfrm.Dock = DockStyle.Fill;
                        modelSetfrm.showFrm();
                        Common.modelLibrary.setCurrentModel(Common.userConfig.currentModeId);
                    }
                    break;
                case TFrmType.eModelEdit:
                    {
                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(modelEditfrm);
                        modelEditfrm.showFrm();

                        Refresh();
                    }
                    break;
                case TFrmType.eHandEyeCali:
                    {
                        menu.Enabled = false;

                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(handEyeCalifrm);
                        handEyeCalifrm.Dock = DockStyle.Fill;
                        handEyeCalifrm.showFrm();

                        Refresh();
                    }
                    break;
                case TFrmType.eCameraSet:
                    {
                        menu.Enabled = false;

                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(cameraSet);
                        cameraSet.Dock = DockStyle.Fill;
                        cameraSet.showFrm();

                        Refresh();
                    }
                    break;
                case TFrmType.eLaserSet:
                    {
                        menu.Enabled = false;

                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(laserSet);
                        laserSet.Dock = DockStyle.Fill;
                        laserSet.showFrm();

                        Refresh();
                    }
                    break;
                case TFrmType.eAdvanceSet:
                    {
                        menu.Enabled = false;

                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(advancedSet);
                        advancedSet.Dock = DockStyle.Fill;
                        advancedSet.showFrm();

                        Refresh();
                    }
                    break;
                // Help is rebuilt on every open and centred over the main window: with the main
                // window at X=100, width 1065 and the help window 400 wide, X = 100 + (1065 - 400)
                // / 2 = 100 + 332 = 432 using integer division.
                case TFrmType.eHelp:
                    {
                        if (helpFrm.IsDisposed)
                            helpFrm = new frmHelp(Common.userConfig.maxDeviceNum);
                        else
                        {
                            helpFrm.Dispose();
                            helpFrm = new frmHelp(Common.userConfig.maxDeviceNum);
                        }

                        helpFrm.StartPosition = FormStartPosition.Manual;
                        helpFrm.Location = new Point(this.Location.X + (this.Width - helpFrm.Width) / 2, this.Location.Y + (this.Height - helpFrm.Height) / 2);

                        string version = helpFrm.lbVersion;
                        helpFrm.Show();

                        helpFrm.TopMost = true;
                    }
                    break;
                case TFrmType.eAlgorithmTest:
                    {
                        menu.Enabled = false;
                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(algorithmTest);
                        algorithmTest.Dock = DockStyle.Fill;
                        algorithmTest.setDisplayWindow(pnlImage);
                        algorithmTest.showFrm();

                        Refresh();
                    }
                    break;
                // Binding works like help: a fresh top-level window centred on the main form is
                // built on each open instead of going into the operator panel.
                case TFrmType.eBinding:
                    {
                        if (bindingFrm.IsDisposed)
                            bindingFrm = new frmBindingSet(Common.userConfig.maxDeviceNum);
                        else
                        {
                            bindingFrm.Dispose();
                            bindingFrm = new frmBindingSet(Common.userConfig.maxDeviceNum);
                        }

                        bindingFrm.StartPosition = FormStartPosition.Manual;
                        bindingFrm.Location
                            = new Point(this.Location.X + (this.Width - bindingFrm.Width) / 2, this.Location.Y + (this.Height - bindingFrm.Height) / 2);
                        bindingFrm.showFrm();

                        bindingFrm.TopMost = true;

                    }
                    break;
                case TFrmType.eDebug:
                    {
                        menu.Enabled = false;
                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(debugFrm);
                        debugFrm.Dock = DockStyle.Fill;
                        debugFrm.showFrm();

                        Refresh();
                    }
                    break;
                case TFrmType.eSetUserFlyPara:
                    {
                        menu.Enabled = false;

                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(setUserFlyParaFrm);
                        setUserFlyParaFrm.Dock = DockStyle.Fill;
                        setUserFlyParaFrm.showFrm();

                        Refresh();
                    }
                    break;
                case TFrmType.eSetButtCloudWeldParam:
                    {
                        menu.Enabled = false;

                        operatorPanel.Controls.Clear();
                        operatorPanel.Controls.Add(buttCloudWeldParam);
                        buttCloudWeldParam.Dock = DockStyle.Fill;
                        buttCloudWeldParam.showFrm();

                        Refresh();
                    }
                    break;

                default: break;
            }
        }

        /*部分定时刷新*/
        private void updateFrm_Tick(object sender, EventArgs e)
        {
            try
            {
                menu.Visible = Common.frmVisible.MenuBarVisible;
                operatorPanel.Visible = Common.frmVisible.ControlPanelVisible;
                msgPanel.Visible = Common.frmVisible.LogFrmVisible;
                if (!menu.Visible && !operatorPanel.Visible && !msgPanel.Visible)
                {
                    msgPanel.Dock = DockStyle.Bottom;
                    pnlImage.Visible = true;
                }

                // One line per device, e.g. prefix + "1 " + TCP label + "(x, y, z, rx°, ry°, rz°)"
                // with three decimals each; devices are numbered from 1, and "\n" goes between
                // lines but not after the last.
                string strRobotPos = "";
                for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
                {
                    var tcpPos = Common.VisionSystem.getRobotTcpPos(i);
                    strRobotPos +=
                        $"{RobotID}{i+1} {TcpPoint}" +
                        $"({tcpPos.x:f3}, {tcpPos.y:f3}, {tcpPos.z:f3}" +
                        $", {tcpPos.rx:f3}°, {tcpPos.ry:f3}°, {tcpPos.rz:f3}°)";

                    // The mean detection time is appended only for devices whose laser is on or
                    // whose camera is a digital camera.
                    if (TLaserSystemRef.isLaserOn(i) || Common.userConfig.cameraConfig[i].cameraType == TCamType.eDigitalCam)
                        strRobotPos += ("," + $"{IdentifyTime}" +
                                        $"  {Common.VisionSystem.getMeanDetectTime(i)} ms");

                    if (i != Common.userConfig.maxDeviceNum - 1)
                        strRobotPos += "\n";
                }
                lbRobotPos.Text = strRobotPos;

                // Each iteration writes only its own slot, so the parallel fill needs no lock. If
                // any device is tracking, the model-set form gets false, which it receives
                // together with the current model id.
                var trackingStates = new bool[Common.userConfig.maxDeviceNum];
                Parallel.For(0, Common.userConfig.maxDeviceNum, (aRobotIdx) => {
                    trackingStates[aRobotIdx] = Common.VisionSystem.getTrackingEnable(aRobotIdx);
                });
                modelSetfrm.setFrmStatu(!trackingStates.Contains(true), Common.modelLibrary.getCurrentModelId());
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.eCritical, $"{ex.Message}, timerFrmUpdate_Tick异常！\n" + $"{ex.StackTrace}");
            }

        }

        /// <summary>
        /// Empty handler wired to Paint in the designer.
        /// </summary>
        private void frmMain_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion
        #region 六个按钮

        /// <summary>
        /// Each toolbar button only raises Common.frmChange with its target form; changeMainfrm,
        /// subscribed in Load, does the switching.
        /// </summary>
        private void toolStripButtonCali_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eHandEyeCali);
        }

        private void toolStripButtonCameraSet_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eCameraSet);
        }

        private void toolStripButtonLaserSet_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eLaserSet);
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eHelp);
        }

        private void toolStripButtonAdvanceSet_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eAdvanceSet);
        }

        private void toolStripButtonDebug_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eDebug);
        }

        #endregion

        /// <summary>
        /// Only expert mode may open it. Any existing window is disposed and replaced, so every
        /// call opens a new window with fresh state.
        /// </summary>
        public void showPointCloudCollection()
        {
            if (Common.userConfig.authority == TAuthority.eExpertMode)
            {
                if (null == pointCloudGenerateFrm)
                {
                    pointCloudGenerateFrm = new frmGetPointCloudPara();
                }
                if(pointCloudGenerateFrm.IsDisposed)
                {
                    pointCloudGenerateFrm = new frmGetPointCloudPara();
                }
                else
                {
                    pointCloudGenerateFrm.Dispose();
                    pointCloudGenerateFrm = new frmGetPointCloudPara();
                }

                pointCloudGenerateFrm.showFrm();
            }
        }
        
        /// <summary>
        /// Same expert-only, rebuild-on-every-call rule as the point-cloud collection window.
        /// </summary>
        public void showPointCloudTest()
        {
            if (Common.userConfig.authority == TAuthority.eExpertMode)
            {
                if (null == flyDataSetTestFrm)
                {
                    flyDataSetTestFrm = new frmTestFlyDataSet();
                }
                if (flyDataSetTestFrm.IsDisposed)
                {
                    flyDataSetTestFrm = new frmTestFlyDataSet();
                }
                else
                {
                    flyDataSetTestFrm.Dispose();
                    flyDataSetTestFrm = new frmTestFlyDataSet();
                }

                flyDataSetTestFrm.showFrm();
            }
        }

        /// <summary>
        /// Allowed for every authority except user (operator) mode. The window is rebuilt on every call.
        /// </summary>
        public void showTestTcpCmd()
        {
            if (Common.userConfig.authority != TAuthority.eUserMode)
            {
                if (null == testTcpCmd)
                {
                    testTcpCmd = new frmTestTcpCmd();
                }
                if (testTcpCmd.IsDisposed)
                {
                    testTcpCmd = new frmTestTcpCmd();
                }
                else
                {
                    testTcpCmd.Dispose();
                    testTcpCmd = new frmTestTcpCmd();
                }

                testTcpCmd.showFrm();
            }
        }
        /// <summary>
        /// Same gate as showTestTcpCmd (every authority except user mode), and the window is
        /// rebuilt on every call.
        /// </summary>
        public void showAutoCali()
        {
            if (Common.userConfig.authority != TAuthority.eUserMode)
            {
                if (null == autoHandEyeCali)
                {
                    autoHandEyeCali = new frmAutoHandEyeCali();
                }
                if (autoHandEyeCali.IsDisposed)
                {
                    autoHandEyeCali = new frmAutoHandEyeCali();
                }
                else
                {
                    autoHandEyeCali.Dispose();
                    autoHandEyeCali = new frmAutoHandEyeCali();
                }

                autoHandEyeCali.showFrm();
            }
        }

        //避免工具栏在工业皮肤下闪烁问题
        private void menu_Paint(object sender, PaintEventArgs e)
        {
            // The clip rectangle leaves out the last 8 pixels of width and 2 of height of the
            // toolbar, and applies only when the toolbar uses the manager renderer.
            if ((sender as ToolStrip).RenderMode == ToolStripRenderMode.ManagerRenderMode)
            {
                Rectangle rtClip = new Rectangle(0, 0, menu.Width - 8, menu.Height - 2);
                e.Graphics.SetClip(rtClip);
            }
        }

        #region CodeCheck
        /// <summary>
        /// Each driver folder comes from an environment variable split on ';'. It is used only when
        /// exactly one entry contains the marker text; with no match or several matches the folder
        /// is empty, so the checked path becomes a bare backslash path. The second driver must also
        /// report one exact ProductVersion string, so any other installed version fails the check.
        /// </summary>
        private async void checkCameraDriver()
        {
            var hikEnv = Environment.GetEnvironmentVariable("GENICAM_GENTL64_PATH");
            var hikPaths = hikEnv?.Split(';').Where(str => str.Contains("MVS")).ToArray();
            var hikDir = (hikPaths != null && hikPaths.Length == 1) ? hikPaths[0] : string.Empty;

            var dahuaEnv = Environment.GetEnvironmentVariable("MV_GENICAM_64");
            var dahuaPaths = dahuaEnv?.Split(';').Where(str => str.Contains("MV Viewer")).ToArray();
            var dahuaDir = (dahuaPaths != null && dahuaPaths.Length == 1) ? dahuaPaths[0] : string.Empty;

            bool hikDriverOk = false;
            bool dahuaDriverOk = false;

            var hkFilePath = hikDir + "\\MvCameraControl.dll";
            if (File.Exists(hkFilePath))
                hikDriverOk = true;
            var dhFilePath = dahuaDir + "\\MVSDKmd.dll";
            if (File.Exists(dhFilePath) && FileVersionInfo.GetVersionInfo(dhFilePath).ProductVersion == "1.0.0.229277(Build2022/11/26 10:47:27)")
                dahuaDriverOk = true;

            var missFiles = new StringBuilder();
            if (!hikDriverOk)
            {
                missFiles.Append("海康相机驱动检测未通过，请前往以下地址下载：");
                missFiles.Append("https://drivers.example/MVS_STD_4.0.1_230303-2.exe");
                missFiles.Append("\n");
            }
            if (!dahuaDriverOk)
            {
                missFiles.Append("大华相机驱动检测未通过，请前往以下地址下载：");
                missFiles.Append("https://drivers.example/MVviewer-Ver2.3.5%EF%BC%88Windows%EF%BC%89.exe");
            }

            // An empty builder means both checks passed, so no prompt or download happens.
            if (missFiles.ToString() == "")
                return;

            // The box is shown from the UI thread's message loop once the constructor has
            // returned; its modal loop keeps the main window's messages going while it waits
            // (Mono's X11 driver deadlocks when a second thread runs a message loop).
            // The single Yes/No answer applies to every missing driver.
            await Task.Yield();
            var result = MessageBox.Show($"{missFiles}\n是否启动下载", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

            // The downloads run one after another: the second starts only after the first task
            // completes, and each saves its installer to the current user's Desktop.
            if (!hikDriverOk && result == DialogResult.Yes)
            {
                var processWindow = new TProcessWindow("正在下载海康相机驱动安装文件...");
                processWindow.show(false);
                // Inside the worker, the progress window is closed through its own Invoke before
                // each result box, and a network error gets a separate message from other errors.
                // These message boxes are shown from the worker thread.
                await Task.Run(() =>
                {
                    using (var client = new WebClient())
                    {
                        try
                        {
                            client.DownloadFile("https://drivers.example/MVS_STD_4.0.1_230303-2.exe",
                                Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\MVS_STD_4.0.1_230303.exe");
                            processWindow.Invoke(new Action(() => processWindow.close()));
                            MessageBox.Show("海康相机驱动安装文件下载成功，文件放置在桌面！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (WebException)
                        {
                            processWindow.Invoke(new Action(() => processWindow.close()));
                            MessageBox.Show("海康相机驱动安装文件下载失败，请联网重试！", "警告：", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            processWindow.Invoke(new Action(() => processWindow.close()));
                            MessageBox.Show("海康相机驱动安装文件下载失败，请重试！\n错误信息：" + ex.Message, "警告：", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                });
                processWindow.close();
            }

            // Uses the same single answer as the first download, so both installers are fetched
            // after one Yes.
            if (!dahuaDriverOk && result == DialogResult.Yes)
            {
                var processWindow = new TProcessWindow("正在下载大华相机驱动安装文件...");
                processWindow.show(false);
                await Task.Run(() =>
                {
                    using (var client = new WebClient())
                    {
                        try
                        {
                            client.DownloadFile("https://drivers.example/MVviewer-Ver2.3.5%EF%BC%88Windows%EF%BC%89.exe",
                                Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\MV Viewer Ver2.3.5（Windows）.exe");
                            processWindow.Invoke(new Action(() => processWindow.close()));
                            MessageBox.Show("大华相机驱动安装文件下载成功，文件放置在桌面！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (WebException)
                        {
                            processWindow.Invoke(new Action(() => processWindow.close()));
                            MessageBox.Show("大华相机驱动安装文件下载失败，请联网重试！", "警告：", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            processWindow.Invoke(new Action(() => processWindow.close()));
                            MessageBox.Show("大华相机驱动安装文件下载失败，请重试！\n错误信息：" + ex.Message, "警告：", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Standard designer dispose: only components held by the designer container are released
        /// here; the child forms created in initUi are not disposed by this method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Controls are added image panel, message panel, operator panel, then
        /// menu; WinForms docks from the end of the collection, so the menu takes the top, the
        /// operator panel the left, the message panel the bottom and the image panel the rest. The
        /// last call applies language resources to the controls after they exist.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menu = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCameraSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLaserSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCali = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAdvanceSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDebug = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.operatorPanel = new System.Windows.Forms.Panel();
            this.msgPanel = new System.Windows.Forms.Panel();
            this.tlpMsg = new System.Windows.Forms.TableLayoutPanel();
            this.lbRobotPos = new System.Windows.Forms.Label();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.menu.SuspendLayout();
            this.msgPanel.SuspendLayout();
            this.tlpMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCameraSet,
            this.toolStripButtonLaserSet,
            this.toolStripButtonCali,
            this.toolStripButtonAdvanceSet,
            this.toolStripButtonDebug,
            this.toolStripButtonAbout});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.MinimumSize = new System.Drawing.Size(30, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(1065, 40);
            this.menu.TabIndex = 5;
            this.menu.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            // 
            // toolStripButtonCameraSet
            // 
            this.toolStripButtonCameraSet.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCameraSet.Image")));
            this.toolStripButtonCameraSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCameraSet.Name = "toolStripButtonCameraSet";
            this.toolStripButtonCameraSet.Size = new System.Drawing.Size(36, 37);
            this.toolStripButtonCameraSet.Text = "相机";
            this.toolStripButtonCameraSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCameraSet.Click += new System.EventHandler(this.toolStripButtonCameraSet_Click);
            // 
            // toolStripButtonLaserSet
            // 
            this.toolStripButtonLaserSet.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLaserSet.Image")));
            this.toolStripButtonLaserSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLaserSet.Name = "toolStripButtonLaserSet";
            this.toolStripButtonLaserSet.Size = new System.Drawing.Size(48, 37);
            this.toolStripButtonLaserSet.Text = "线激光";
            this.toolStripButtonLaserSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonLaserSet.Click += new System.EventHandler(this.toolStripButtonLaserSet_Click);
            // 
            // toolStripButtonCali
            // 
            this.toolStripButtonCali.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCali.Image")));
            this.toolStripButtonCali.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCali.Name = "toolStripButtonCali";
            this.toolStripButtonCali.Size = new System.Drawing.Size(36, 37);
            this.toolStripButtonCali.Text = "标定";
            this.toolStripButtonCali.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCali.Click += new System.EventHandler(this.toolStripButtonCali_Click);
            // 
            // toolStripButtonAdvanceSet
            // 
            this.toolStripButtonAdvanceSet.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAdvanceSet.Image")));
            this.toolStripButtonAdvanceSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdvanceSet.Name = "toolStripButtonAdvanceSet";
            this.toolStripButtonAdvanceSet.Size = new System.Drawing.Size(36, 37);
            this.toolStripButtonAdvanceSet.Text = "设置";
            this.toolStripButtonAdvanceSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAdvanceSet.Click += new System.EventHandler(this.toolStripButtonAdvanceSet_Click);
            // 
            // toolStripButtonDebug
            // 
            this.toolStripButtonDebug.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDebug.Image")));
            this.toolStripButtonDebug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDebug.Name = "toolStripButtonDebug";
            this.toolStripButtonDebug.Size = new System.Drawing.Size(36, 37);
            this.toolStripButtonDebug.Text = "调试";
            this.toolStripButtonDebug.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDebug.Click += new System.EventHandler(this.toolStripButtonDebug_Click);
            // 
            // toolStripButtonAbout
            // 
            this.toolStripButtonAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAbout.Image")));
            this.toolStripButtonAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Size = new System.Drawing.Size(36, 37);
            this.toolStripButtonAbout.Text = "关于";
            this.toolStripButtonAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAbout.ToolTipText = "关于";
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            // 
            // operatorPanel
            // 
            this.operatorPanel.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.operatorPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.operatorPanel.ForeColor = System.Drawing.Color.White;
            this.operatorPanel.Location = new System.Drawing.Point(0, 40);
            this.operatorPanel.Margin = new System.Windows.Forms.Padding(1);
            this.operatorPanel.MinimumSize = new System.Drawing.Size(200, 0);
            this.operatorPanel.Name = "operatorPanel";
            this.operatorPanel.Size = new System.Drawing.Size(200, 695);
            this.operatorPanel.TabIndex = 6;
            // 
            // msgPanel
            // 
            this.msgPanel.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.msgPanel.Controls.Add(this.tlpMsg);
            this.msgPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.msgPanel.ForeColor = System.Drawing.Color.White;
            this.msgPanel.Location = new System.Drawing.Point(200, 585);
            this.msgPanel.Margin = new System.Windows.Forms.Padding(1);
            this.msgPanel.MinimumSize = new System.Drawing.Size(0, 150);
            this.msgPanel.Name = "msgPanel";
            this.msgPanel.Size = new System.Drawing.Size(865, 150);
            this.msgPanel.TabIndex = 7;
            // 
            // tlpMsg
            // 
            this.tlpMsg.ColumnCount = 1;
            this.tlpMsg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMsg.Controls.Add(this.lbRobotPos, 0, 1);
            this.tlpMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMsg.Location = new System.Drawing.Point(0, 0);
            this.tlpMsg.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMsg.Name = "tlpMsg";
            this.tlpMsg.RowCount = 2;
            this.tlpMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMsg.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMsg.Size = new System.Drawing.Size(865, 150);
            this.tlpMsg.TabIndex = 5;
            // 
            // lbRobotPos
            // 
            this.lbRobotPos.AutoSize = true;
            this.lbRobotPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbRobotPos.Location = new System.Drawing.Point(3, 138);
            this.lbRobotPos.Name = "lbRobotPos";
            this.lbRobotPos.Size = new System.Drawing.Size(859, 12);
            this.lbRobotPos.TabIndex = 4;
            this.lbRobotPos.Text = "机器人坐标";
            this.lbRobotPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlImage
            // 
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.Location = new System.Drawing.Point(200, 40);
            this.pnlImage.Margin = new System.Windows.Forms.Padding(1);
            this.pnlImage.MinimumSize = new System.Drawing.Size(100, 100);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(865, 545);
            this.pnlImage.TabIndex = 8;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1065, 735);
            this.Controls.Add(this.pnlImage);
            this.Controls.Add(this.msgPanel);
            this.Controls.Add(this.operatorPanel);
            this.Controls.Add(this.menu);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.Text = "EvneToMainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.msgPanel.ResumeLayout(false);
            this.tlpMsg.ResumeLayout(false);
            this.tlpMsg.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            LanguageHelper.LoadLanguage(this, typeof(frmMain));
        }
    }
}
