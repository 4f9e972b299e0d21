/*
 * Holds the device, camera, runtime and saved settings of a seam-tracking vision program, and
 * stores the main settings object as indented JSON. TConfig is sized by the camera device count
 * when it is built: each per-device array gets one entry per device, and the shared-memory mode
 * follows that count. The two load methods read config2.json or config_laserScan.json from a
 * folder. If the file is missing, unreadable or rejected, they return a fresh TConfig sized from
 * Common.userConfig.maxDeviceNum. TRunningConfig carries runtime state, and TDeviceParam answers
 * capability questions from its device type alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using valreVo;
using ManageCpp;
using Newtonsoft.Json;

namespace EvneTo
{
    /// <summary>
    /// Groups the device, stadia and camera types; both query methods look only at deviceType.
    /// </summary>
    public class TDeviceParam
    {
        public TDeviceType deviceType;
        public TCamType camType;
        public TStadiaMode stadiaMode;

        /// <summary>
        /// The parameter order (type, stadia mode, camera type) differs from the field order, so
        /// positional callers must pass the stadia mode second, as the default in TRunningConfig
        /// does.
        /// </summary>
        public TDeviceParam(TDeviceType aDeviceType, TStadiaMode aStadiaMode, TCamType aCamType)
        {
            deviceType = aDeviceType;
            camType = aCamType;
            stadiaMode = aStadiaMode;
        }

        /// <summary>
        /// The two seam/space-invader tracker types return true and the arc laser tracker returns
        /// false. The emulator throws ArgumentOutOfRangeException, so this must not be called while
        /// deviceType is still the emulator default.
        /// </summary>
        public bool isHighLowStadiaModeDevice()
        {
            switch (deviceType)
            {
                case TDeviceType.eHikventionArcLaserSeamTracker:
                    return false;
                case TDeviceType.eHikventionSeamTracker:
                case TDeviceType.eHikventionSpaceInvaderTracker:
                    return true;
                case TDeviceType.eEmulator:
                    throw new ArgumentOutOfRangeException();
            }
            // Reached for any enum value the switch does not list, so a new device type needs a
            // case here.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// 是否需要同步相机激光器
        /// </summary>
        public bool needSyncLaserAndCamera()
        {
            // Only the space invader tracker returns true. The other two tracker types return
            // false, and the emulator or an unlisted type throws.
            switch (deviceType)
            {
                case TDeviceType.eHikventionArcLaserSeamTracker:
                case TDeviceType.eHikventionSeamTracker:
                    return false;
                case TDeviceType.eHikventionSpaceInvaderTracker:
                    return true;
                case TDeviceType.eEmulator:
                    throw new ArgumentOutOfRangeException();
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Starts with an empty calibration list and both base heights at zero.
    /// </summary>
    public class TCamLaserCaliData
    {
        public List<TCamLaserCaliOne> FDatalist;
        public double heightBase = 0;
        public double heightBaseBCS = 0;
        public TCamLaserCaliData() {
            FDatalist = new List<TCamLaserCaliOne>();
        }
    }

    /// <summary>
    /// Clone and the copy constructor each copy the same fifteen fields by hand. A new field must
    /// be added to both, or copies silently get its default value. Rectangle is a value type, so
    /// the ROI is copied rather than shared.
    /// </summary>
    public class TCameraConfig : ICloneable
    {
        public TCamType cameraType = TCamType.eCamNormal;
        public string virtualCamImgDir = "";
        public int exposureTime = 0;
        public int gain = 0;
        public int gamma = 25;
        public int brightness = 0;
        public int showFrameRate = 0;
        public double pixelLength = 0;
        public bool needShowLowPixel = false;
        public int lowPixelScale = 1;
        public TExposureType exposureType = TExposureType.eManualExposure;
        public Rectangle imgDetectROI;
        public int imgWidth = 1280;
        public int imgHeight = 960;
        public int oriCenterY = 0;

        public TCameraConfig()
        {
            // An all-zero rectangle, so the detection ROI has no area until it is set.
            imgDetectROI = new Rectangle();
        }
        /// <summary>
        /// Returns object as ICloneable requires, so callers must cast the result back to
        /// TCameraConfig.
        /// </summary>
        public object Clone()
        {
            TCameraConfig res = new TCameraConfig()
            {
                cameraType = this.cameraType,
                virtualCamImgDir = this.virtualCamImgDir,
                exposureTime = this.exposureTime,
                gain = this.gain,
                gamma = this.gamma,
                brightness = this.brightness,
                showFrameRate = this.showFrameRate, 
                pixelLength = this.pixelLength,
                needShowLowPixel = this.needShowLowPixel,
                lowPixelScale = this.lowPixelScale,
                exposureType = this.exposureType,
                imgDetectROI = this.imgDetectROI,
                imgWidth = this.imgWidth,
                imgHeight = this.imgHeight,
                oriCenterY = this.oriCenterY,
            };
            return res;
        }
        /// <summary>
        /// Passing a null aConfig throws NullReferenceException on the first field read.
        /// </summary>
        public TCameraConfig(TCameraConfig aConfig)
        {
            cameraType = aConfig.cameraType;
            virtualCamImgDir = aConfig.virtualCamImgDir;
            exposureTime = aConfig.exposureTime;
            gain = aConfig.gain;
            gamma = aConfig.gamma;
            brightness = aConfig.brightness;
            showFrameRate = aConfig.showFrameRate;
            pixelLength = aConfig.pixelLength;
            needShowLowPixel = aConfig.needShowLowPixel;
            lowPixelScale = aConfig.lowPixelScale;
            exposureType = aConfig.exposureType;
            imgDetectROI = aConfig.imgDetectROI;
            imgWidth = aConfig.imgWidth;
            imgHeight = aConfig.imgHeight;
            oriCenterY = aConfig.oriCenterY;
        }
    }

    /// <summary>
    /// Runtime state that is not part of the saved TConfig JSON.
    /// </summary>
    public class TRunningConfig
    {
        public TDeviceStatus sensorStatus = new TDeviceStatus();
        public TDetectStrategyRef currentDetectStrategy = TDetectStrategyRef.eNoDetectStrategy;
        public int[] firmwareVersion;
        public bool isDebugMode = false;
        public string clientStr;
        /// <summary>
        /// Starts as the emulator, so both TDeviceParam queries throw until a real device parameter
        /// replaces this one.
        /// </summary>
        public TDeviceParam deviceParam = new TDeviceParam(TDeviceType.eEmulator, TStadiaMode.eHighLevel, TCamType.eCamNormalAGainAExposure);
        public bool needCalcSegmentPoints = false;
        public float minSegmentLen = 5.0f;   // 分段点的最小间隔
        public float maxSegmentLen = 80.0f; // 分段点的最大间隔
        public bool useFastAlg = false;

        /// <summary>
        /// firmwareVersion gets one zero per camera device; for example, aCamDeviceNum 2 gives [0,
        /// 0]. A negative count throws from Enumerable.Repeat.
        /// </summary>
        public TRunningConfig(int aCamDeviceNum, string aClientStr)
        {
            firmwareVersion = Enumerable.Repeat(0, aCamDeviceNum).ToArray();
            clientStr = aClientStr;
        }
    }

    /// <summary>
    /// Persistent settings, written and read whole by the JSON methods below. Every public field
    /// becomes a JSON property.
    /// </summary>
    public class TConfig
    {
        public TCameraConfig[] cameraConfig;
        public double[] laserDutyCycle;
        public double[] laserFrequency;
        public int[] laserExploreTime;
        public string[] comPortName;
        public int[] robotIdx2CameraIdx;
        public TWeldTrackMechanicalContext mechanicalParas;
        public Version fileVersion = new Version(0, 0, 0, 0); // 参数文件的版本
        public TShareMemoryVersion shareMemoryVersion = TShareMemoryVersion.eSingle;  // 共享内存的版本,为了降低程序接口复杂度，仅提供单套和双套两个选项   
        public int maxDeviceNum;
        public string fileDialogDirAlgTest = "";  // 测试图像打开对话框初始化路径

        public bool needResetTracking = false;
        public TAuthority authority = TAuthority.eUserMode;
        public int currentModeId = 0;
        public bool saveImgScene = true;
        public bool saveImgFly = false;
        public bool isAutoTurnExposureViaTracking = true;
        public int evaluationFunction = 0;
        public int searchFunction = 1;
        public double targetOfAutoExposure = 20;
        public double toleranceOfAutoExposure = 2;
        public int thresholdOfAutoExposure = 225;
        public bool isAntiInterferenceOn = false;
        public bool isBoostFrameRate = false;
        public valreVo.TLogLevel logLevel = valreVo.TLogLevel.eShowInformation;

        // 3D找片检测参数
        public string configIdentifier = "weldTrackConfig";  // 用来加强判断json解析是否成功，防止解析失败变成默认值
        public TAgreementType agreementType = TAgreementType.eMelriNex;
        public int mHikDownSampleNum = 1;
        public int mHikTimeStampOffset = -30;
        public int mHikInitialDownSampleNum = 1;
        public int mHikInitialTimeStampOffset = -30;
        public int mHikInitialCamFrame = 1000;
        public float mHikInitialCamGain = 0f;
        public int mHikInitialCamAbsExposreTime = 5000;
        public int mHikInitialCamImgHeight = 1456;
        public int mHikInitialCamImgWidth = 1920;
        public int mHikInitialCamImgOffsetY = 0;
        public int mHikInitialCamImgOffsetX = 0;
        public string pcdFilePath = "";
        public bool mIsSavePointCloudOn = true;
        public bool mIsModelAnalyseOn = true;
        public bool mIsLocalRegistrationOn = true;
        public bool mIsCadBufDataOn = false;
        public bool mIsInnerAngle = true;
        public bool mIsRemoveGroundOn = false; //去除地面点云
        public float mRemoveGroundOffset = 0.0f; //G代码基准面偏移地面点云的距离
        //模型分析
        public float coarseError_dis_3plane = 50; //三面槽 距离误差 50mm
        public float coarseError_dis_2plane = 30; //船用槽 距离误差 30mm
        public float coarseError_dis_2plane_new = 40; //不规则梯形 距离误差 40mm
        public float coarseError_dis_step = 30; //不规则T梯形 距离误差 30mm
        public float coarseError_angle = 15; //(平面/视觉)角度误差 15度
        public float planeDistance_3plane = 30; //三面槽 槽两个平面距离（临界值） 30mm
        //精配准
        public float mRegistDetectScore = 0.5f; //精定位算法输出分数阈值，超过阈值判定有效定位，否则定位失败
        public bool mIsScanLocalRegistrationOn = true; //是否开启焊缝线扫匹配
        //提取线段
        public float mMaxAgBias2CadWeld = 15; //扫描焊缝与CAD焊缝的最大偏角，要求15度以内
        //分段
        public float mMaxLineSegLen2CadWeld = 40; //线段长度,直道：小于线段长度(直道)扫描的线段和CAD焊缝线段合并为新的CAD焊缝,CAD焊缝线段长度不变，扫描线段数据得到平移，符合点云配准需求；曲率大 ：转弯（曲率大）：若扫描线段路径长于CAD焊缝线段路径，删除扫描线段保留CAD线段；若扫描线段路径小于CAD焊缝线段路径，CAD焊缝线段需要分割
        //校正
        public float mMaxStartPtBias2CadWeld = 50; //扫描焊缝起始点与CAD焊缝起始点的最大偏离距离，要求50mm以内
        public bool mNeedCameraImgRtcStamp = false;
        public float mGrooveAutoExposureVal = 5;
        public bool mForceThicknessCut = false;
        public bool mUsePointCloudSegAlg = true; // 启用点云分割算法
        public float mMaxFeatureMissingDis = 5;  //检测坡口特征缺失的最大距离5mm
        public int collectPoint_interval = 1; //手眼标定采集的角点间隔，椒盐噪声，1倍角点距离
        public double collectPoint_distance = 0.1; //距离噪声，当前角点和上一个角点的机器人坐标点的距离在10%以内
        public double collectPoint_angle = 0.1; //角度噪声，当前角点和上一个角点机器人坐标点计算的机械臂姿态在10%以内
        public int collectPoint_SamplingSize = 3; //上下采样的点数加一个当前采样，尖锐噪声
        public int scanPointCloudCacheSize = 500;
        public bool saveCaliPointCloud = false;
        public TWorkbenchIdxRef workbenchIdx = TWorkbenchIdxRef.eWB_0801;
        public AlgorithmParams_Cli algorithmParams = new AlgorithmParams_Cli();
        public string locateModelFileInitDir = "";
        public string locateSceneCloudFileInitDir = "";
        public bool enabled3DVisualizeWindow = false; // 3D视图开关
        public RoughLocateTypeCli roughLocateDevice = RoughLocateTypeCli.None;
        public int imgTimeStampOffset = 0; // 图片时间戳和控制器时间戳的偏移值
        public bool isSegDetection = false; // 是否加载分割的检测模型

        /// <summary>
        /// For aCamDeviceNum 2 this gives two camera configs, duty cycles [100, 100], frequencies
        /// [10000, 10000], explore times [2, 2], port names ["", ""] and robot-to-camera map [0,
        /// 1].
        /// </summary>
        public TConfig(int aCamDeviceNum)
        {
            maxDeviceNum = aCamDeviceNum;
            // Select builds a separate TCameraConfig for each index. Repeating one instance would
            // make every camera share the same object.
            cameraConfig = Enumerable.Range(0, maxDeviceNum).Select(idx => new TCameraConfig()).ToArray();
            laserDutyCycle = Enumerable.Repeat((double)100, maxDeviceNum).ToArray();
            laserFrequency = Enumerable.Repeat((double)10000, maxDeviceNum).ToArray();
            laserExploreTime = Enumerable.Repeat(2, maxDeviceNum).ToArray();
            comPortName = Enumerable.Repeat("", maxDeviceNum).ToArray();
            // The repeated zero is discarded and the index returned, giving an identity map; 3
            // devices give [0, 1, 2].
            robotIdx2CameraIdx = Enumerable.Repeat( 0, maxDeviceNum).Select((val, idx)=>{val = idx; return val;}).ToArray();
            // Only counts 1 and 2 change the mode. Any other count keeps the eSingle field
            // initializer.
            switch (maxDeviceNum)
            {
                case 1:
                    shareMemoryVersion = TShareMemoryVersion.eSingle;
                    break;
                case 2:
                    shareMemoryVersion = TShareMemoryVersion.eDual;
                    break;
            }
        }

        /// <summary>
        /// aFileName is a folder path, joined with a backslash, so it should not end in a
        /// separator. WriteAllText replaces any existing file, and write errors are not caught
        /// here, unlike in the load methods.
        /// </summary>
        public static void saveToFile(TConfig aConfig, string aFileName)
        {
            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented
            };
            string ctrlParam = JsonConvert.SerializeObject(aConfig, setting);
            System.IO.File.WriteAllText(aFileName + @"\config2.json", ctrlParam);
        }

        /// <summary>
        /// Serializes the whole TConfig, not only laser or camera fields, into a separate file from
        /// saveToFile.
        /// </summary>
        public static void saveToLaserCamParamToFile(TConfig aConfig, string aFileName)
        {
            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented
            };
            string ctrlParam = JsonConvert.SerializeObject(aConfig, setting);
            System.IO.File.WriteAllText(aFileName + @"\config_laserScan.json", ctrlParam);
        }

        /// <summary>
        /// A missing file, an exception or a rejected result all return a default TConfig. The
        /// caller cannot tell these cases apart from the return value.
        /// </summary>
        public static TConfig loadFromFile(string aFileName)
        {
            try
            {
                string fileName = aFileName + @"\config2.json";
                if (!File.Exists(fileName))
                {
                    // Creates the folder so that a later save into it can succeed.
                    if (!Directory.Exists(aFileName)) Directory.CreateDirectory(aFileName);
                    // The default size comes from Common.userConfig, so that global must already
                    // be set before any load.
                    return new TConfig(Common.userConfig.maxDeviceNum);
                }
                else
                {
                    string ctrlParam = System.IO.File.ReadAllText(aFileName + @"\config2.json");
                    // NullValueHandling.Ignore skips JSON null values, so those fields keep the
                    // values set by the constructor and field initializers.
                    TConfig tempParam = JsonConvert.DeserializeObject<TConfig>(ctrlParam, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    // A null result (for example a file containing only "null") or a stored
                    // identifier with another value is rejected. A file without the property
                    // passes, because the field initializer already holds the same string.
                    if (tempParam != null && tempParam.configIdentifier == @"weldTrackConfig") return tempParam;
                    // The first message goes to the local log, and the second is also sent to the
                    // host.
                    TLogView.log(valreVo.TLogLevel.eShowError, "参数文件损坏，恢复默认的软件参数");
                    TLogView.log2Host(valreVo.TLogLevel.eShowError, "寻缝器参数文件损坏，恢复默认的软件参数，请检查手眼标定结果和其它参数的是否正确");
                    return new TConfig(Common.userConfig.maxDeviceNum);
                }
            } catch (Exception ex)
            {
                // Syntax errors and IO errors both end here. The stack trace is logged and
                // defaults are returned rather than the exception being rethrown.
                TLogView.log(valreVo.TLogLevel.eShowError, ex.Message + ", 加载config2.json参数文件错误！\n" + ex.StackTrace);
                return new TConfig(Common.userConfig.maxDeviceNum);
            }
        }

        /// <summary>
        /// Follows the same steps as loadFromFile, but for the laser-scan file.
        /// </summary>
        public static TConfig loadLaserCamParamFromFile(string aFileName)
        {
            try
            {
                string fileName = aFileName + @"\config_laserScan.json";
                if (!File.Exists(fileName))
                {
                    if (!Directory.Exists(aFileName)) Directory.CreateDirectory(aFileName);
                    return new TConfig(Common.userConfig.maxDeviceNum);
                }
                else
                {
                    string ctrlParam = System.IO.File.ReadAllText(aFileName + @"\config_laserScan.json");
                    TConfig tempParam = JsonConvert.DeserializeObject<TConfig>(ctrlParam, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    if (tempParam != null && tempParam.configIdentifier == @"weldTrackConfig") return tempParam;
                    TLogView.log(valreVo.TLogLevel.eShowError, "线扫相机参数文件损坏，恢复默认的软件参数");
                    TLogView.log2Host(valreVo.TLogLevel.eShowError, "线扫相机参数文件损坏，恢复默认的软件参数");
                    return new TConfig(Common.userConfig.maxDeviceNum);
                }
            }
            catch (Exception ex)
            {
                TLogView.log(valreVo.TLogLevel.eShowError, ex.Message + ", 加载config_laserScan.json参数文件错误！\n" + ex.StackTrace);
                return new TConfig(Common.userConfig.maxDeviceNum);
            }
        }


        /// <summary>
        /// Reads and writes Common.userConfig rather than this instance, so calling it on any
        /// TConfig changes the global setting. When the flag already matches, it returns early and
        /// the vision system is not called again. For example, if the stored flag is false and true
        /// is passed, the flag is set and the vision system gets true with aRobotIdx.
        /// </summary>
        public void setBoostFrameRate(bool aBoostFrameRateFlag, int aRobotIdx)
        {
            if (aBoostFrameRateFlag == Common.userConfig.isBoostFrameRate)  return;
            Common.userConfig.isBoostFrameRate = aBoostFrameRateFlag;
            Common.VisionSystem.setBoostFrameRate(Common.userConfig.isBoostFrameRate, aRobotIdx);
        }
    }

    /// <summary>
    /// Carries the same three kinds of values as TConfig's target, tolerance and threshold
    /// auto-exposure fields, whose defaults are 20, 2 and 225.
    /// </summary>
    public struct TAutoExposureParams
    {
        public double mTargetValue;
        public double mToleranceValue;
        public int mThresholdValue;

        public TAutoExposureParams(double aTargetValue, double aToleranceValue, int aThresholdValue)
        {
            this.mTargetValue = aTargetValue;
            this.mToleranceValue = aToleranceValue;
            this.mThresholdValue = aThresholdValue;
        }
    }
}
