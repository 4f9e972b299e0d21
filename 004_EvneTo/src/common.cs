/*
 * Holds the program's shared state in one static class: native wrappers built on first use
 * (shared-memory status array, vision system, point cloud reference, model library), calibration
 * and rough-locate objects built with the type, the user and running configuration, and delegate
 * slots through which forms signal each other. Each lazy getter checks, takes its own lock and
 * checks again, so threads racing on the first call still get one instance. initUserConfig must
 * run before ShareMemory, applyRoughLocateParams, recoverRoughLocateParams or closeAllDevice,
 * because each reads userConfig, which is null until then.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvneTo
{
    public class TFrmVisible
    {
        /// <summary>
        /// Every flag starts true, so a new instance has all three set.
        /// </summary>
        public bool ControlPanelVisible = true, MenuBarVisible = true, LogFrmVisible = true;
    }

    public static class Common
    {
        /// <summary>
        /// Stays null until other code assigns it, so readers must allow for null before then.
        /// </summary>
        public static frmMain mainFrmRef = null;
        /// <summary>
        /// A relative path, so it resolves against the process's current working directory.
        /// </summary>
        public const string GDNNModelPath = "./models/deeplabv3plus_240_320.onnx";

        private static ManageCpp.TShareMMStatus[] _shareMMStatu = null;
        /// <summary>
        /// One status entry per device index, 0 to maxDeviceNum-1, built on first read. The length
        /// is fixed at that moment, so a later change to maxDeviceNum does not resize the array. If
        /// userConfig is still null on the first read, it throws NullReferenceException.
        /// </summary>
        public static ManageCpp.TShareMMStatus[] ShareMemory
        {
            get
            {
                if (_shareMMStatu == null)
                {
                    lock (shareMMLock)
                    {
                        // This second check runs under the lock. A thread that waited while
                        // another built the array returns that array instead of making a second
                        // one.
                        if (_shareMMStatu == null)
                        {
                            _shareMMStatu = Enumerable.Range(0, userConfig.maxDeviceNum).Select(idx => new ManageCpp.TShareMMStatus()).ToArray();
                        }
                    }
                }
                return _shareMMStatu;
            }
        }

        private static ManageCpp.TVisionSystem _visionSystem = null;
        /// <summary>
        /// Built on first read with the same check, lock, check pattern. closeAllDevice reads it,
        /// so its first call may be the one that creates it.
        /// </summary>
        public static ManageCpp.TVisionSystem VisionSystem
        {
            get
            {
                if (_visionSystem == null)
                {
                    lock (visionSystemLock)
                    {
                        if (_visionSystem == null)
                        {
                            _visionSystem = new ManageCpp.TVisionSystem();
                        }
                    }
                }
                return _visionSystem;
            }
        }

        private static TPointCloudRef _pointCloudRef = null;
        public static TPointCloudRef PointCloudRef     //点云所在内存地址
        {
            get
            {
                if (_pointCloudRef == null)
                {
                    lock (pointCloudLock)
                    {
                        if (_pointCloudRef == null)
                        {
                            _pointCloudRef = new TPointCloudRef();
                        }
                    }
                }
                return _pointCloudRef;
            }
        }

        /// <summary>
        /// Each lazy member has its own lock object, so building one never blocks first access to
        /// another.
        /// </summary>
        private readonly static object shareMMLock = new object();
        private readonly static object visionSystemLock = new object();
        private readonly static object pointCloudLock = new object();

        private static TConfig _userConfig = null;


        /// <summary>
        /// Created lazily like VisionSystem, guarded by modelLibraryLock.
        /// </summary>
        public static ManageCpp.TModelLibrary modelLibrary       //模板相关功能——模板库
        {
            get
            {
                if (_modelLibrary == null)
                {
                    lock (modelLibraryLock)
                    {
                        if (_modelLibrary == null)
                            _modelLibrary = new ManageCpp.TModelLibrary();
                    }
                }
                return _modelLibrary;
            }
        }
        private readonly static object modelLibraryLock = new object();
        private static ManageCpp.TModelLibrary _modelLibrary = null;
        public static ManageCpp.TCalibrateSystem CalibrateSystem { get => _calibrateSystem; }
        /// <summary>
        /// Created when Common is first initialized, not on first read; readonly, so never
        /// replaced.
        /// </summary>
        private readonly static ManageCpp.TCalibrateSystem _calibrateSystem = new ManageCpp.TCalibrateSystem();
        public static ManageCpp.TAutoCaliSystem AutoCaliSystem { get => _autoCaliSystem; }
        private readonly static ManageCpp.TAutoCaliSystem _autoCaliSystem = new ManageCpp.TAutoCaliSystem();
        public static TRoughLocateCmd RoughLocateSys { get => _roughLocateSys; }
        private readonly static TRoughLocateCmd _roughLocateSys = new TRoughLocateCmd();
        public static RoughLocateCli RoughLocate { get => _roughLocate; }
        private readonly static RoughLocateCli _roughLocate = new RoughLocateCli();
        /// <summary>
        /// Pushes the current algorithm parameters and 3D window flag from userConfig into
        /// RoughLocate. Call it again after changing either field so RoughLocate receives the new
        /// values.
        /// </summary>
        public static void applyRoughLocateParams()
        {
            RoughLocate.setAlgorithmParams(userConfig.algorithmParams);
            RoughLocate.set3DVisualizeWindowEnabled(userConfig.enabled3DVisualizeWindow);
        }

        /// <summary>
        /// Replaces algorithmParams with a new default AlgorithmParams_Cli, carries over only
        /// workpiece_cloud_segmentation_params from the previous object, then applies the result to
        /// RoughLocate.
        /// </summary>
        public static void recoverRoughLocateParams()
        {
            var defulatParams = userConfig.algorithmParams;
            userConfig.algorithmParams = new AlgorithmParams_Cli();
            userConfig.algorithmParams.workpiece_cloud_segmentation_params = defulatParams.workpiece_cloud_segmentation_params;
            applyRoughLocateParams();
        }

        /// <summary>
        /// Shuts devices down in parallel over indices 0 to maxDeviceNum-1; for example,
        /// maxDeviceNum 2 gives indices 0 and 1. Parallel.For returns only after every iteration
        /// ends, so destroyCamDevice runs after all devices are handled.
        /// </summary>
        public static void closeAllDevice()
        {
            Parallel.For(0, userConfig.maxDeviceNum, delegate (int aRobotIdx)
            {
                // Detection for this index is paused before its laser and port are touched.
                VisionSystem.setDetectThreadPause(true, aRobotIdx);
                Task closeLaserSystemTask = Task.Run(() =>
                {
                    // Laser and port are each closed only if reported on, and the camera status is
                    // set off before the port is closed.
                    if (ManageCpp.TLaserSystemRef.isLaserOn(aRobotIdx))
                        ManageCpp.TLaserSystemRef.closeDeviceLaser(aRobotIdx);
                    if (ManageCpp.TLaserSystemRef.isPortOn(aRobotIdx))
                    {
                        ManageCpp.TLaserSystemRef.setDeviceCameraStatus(false, aRobotIdx);
                        ManageCpp.TLaserSystemRef.closePort(aRobotIdx);
                    }
                });
                // Without this wait the iteration would end while the task still runs, and
                // destroyCamDevice could start before this device is closed.
                closeLaserSystemTask.Wait();

            });
            VisionSystem.destroyCamDevice();
        }
        public static TFrmVisible frmVisible = new TFrmVisible();

        /// <summary>
        /// Each delegate slot starts null and is filled by the form that handles it. Invoking a
        /// slot that is still null throws NullReferenceException.
        /// </summary>
        public static TFrmChangeSignal frmChange = null;
        public delegate void TFrmChangeSignal(TFrmType aTargetFrm);
        public static TForceExitModelEditFrmSignal forceExitModelEditFrm = null;
        public delegate void TForceExitModelEditFrmSignal();
        public static TCloseMelriNexWindowSignal closeMelriNexWindow = null;
        public delegate void TCloseMelriNexWindowSignal(object sender, System.EventArgs e);
        public static TOpenDetectRoiSignal openDetectRoi = null;
        public delegate void TOpenDetectRoiSignal(bool aNeedOpen);
        public static TFrmLaserStatusCheckingTimerSignal enableLaserStatusCheckingTimer = null;
        public delegate void TFrmLaserStatusCheckingTimerSignal(bool aState);
        public static TFrmCameraStatusCheckingTimerSignal enableCameraStatusCheckingTimer = null;
        public delegate void TFrmCameraStatusCheckingTimerSignal(bool aState);
        public static TFrmLoadTimerSignal frmLoadTimer = null;
        public delegate void TFrmLoadTimerSignal();
        public static TCloseExeSignal closeExe = null;
        public delegate void TCloseExeSignal(bool aNeedCloseDevice);
        public static TSetSSShowFrm setSSShow = null;
        public delegate void TSetSSShowFrm(bool aNeedShow);
        public static TSetHikShowFrm setHikShow = null;
        public delegate void TSetHikShowFrm(bool aNeedShow);
        public static TSetHikDetectResShowFrm setHikDetectResShow = null;
        public delegate void TSetHikDetectResShowFrm(double camy,double camz);
        public static TSetPointCloudFrm setPointCloudDbgEnable = null;
        public delegate void TSetPointCloudFrm(bool aEnable);
        /// <summary>
        /// The public setter lets any code swap the whole config; code holding the old reference
        /// keeps the old object.
        /// </summary>
        public static TConfig userConfig
        {
            set { _userConfig = value; }
            get => _userConfig;
        }
        /// <summary>
        /// Rebuilds both configs for aCamDeviceNum devices. A ShareMemory array built before a
        /// later call keeps its old length.
        /// </summary>
        public static void initUserConfig(int aCamDeviceNum, string aClientStr)
        {
            _userConfig = new TConfig(aCamDeviceNum);
            runningConfig = new TRunningConfig(aCamDeviceNum, aClientStr);
        }
        public static TRunningConfig  runningConfig { set; get; }
    }
}
