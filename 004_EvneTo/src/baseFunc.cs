/*
 * Static helpers for a camera-based seam tracker. Most commands go out as JSON-RPC 2.0 objects
 * posted over HTTP to a service on localhost port 5060, and each request and reply is logged.
 * Camera work goes through Common.VisionSystem. connectCamera pauses the camera status timer,
 * closes every device, reads the sensor model to rebuild Common.runningConfig.deviceParam, then
 * reopens and configures each device. switchHighLowStadia and the reconnectCamera callback both
 * run that sequence. Other helpers smooth Point3D lists in place, poll conditions or processes,
 * log network adapters and copy camera logs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using valreVo;
using JetBrains.Annotations;
using ManageCpp;
using Newtonsoft.Json.Linq;

namespace EvneTo
{
    internal class baseFunc
    {
        /// <summary>
        /// Polls aSyncVal on a thread-pool thread, waiting at least 1 ms between checks, until it
        /// Equals aTarget; the task never completes if that value never appears.
        /// </summary>
        public static Task synchronizeContext<T>(Func<T> aSyncVal, [NotNull] T aTarget) where T : IEquatable<T>
        {
            // The loop runs inside Task.Run, so aSyncVal must be safe to call off the UI thread.
            return Task.Run(async () =>
            {
                while (true)
                {
                    if (aSyncVal().Equals(aTarget))
                    {
                        break;
                    }
                    await Task.Delay(1);
                }
            });
        }

        /// <summary>
        /// Polls the condition every millisecond until it holds, e.g. until a form's handle exists.
        /// </summary>
        public static Task synchronizeContext(Func<bool> aCondition)
        {
            return Task.Run(async () =>
            {
                while (!aCondition())
                {
                    await Task.Delay(1);
                }
            });
        }

        /// <summary>
        /// 通知三维相机切换（Http指令）
        /// </summary>
        /// <param name="aIsCaliFrmSwitch">弹出框类型</param>
        public static void noticeChangeCamView(bool aIsCaliFrmSwitch)
        {
            // params are [1 or 0 for aIsCaliFrmSwitch, "HighStadia" or "LowStadia"]; the stadia
            // name comes from Common.runningConfig, so the config must already hold the new mode
            // when this is called, as switchHighLowStadia ensures.
            var changeCamViewCmdStr = new JObject
            {
                { "id", 0 },
                { "jsonrpc", "2.0" },
                { "method", "UpdateVisionMode" },
                {
                    "params", new JArray
                    {
                        aIsCaliFrmSwitch ? 1 : 0,
                        Common.runningConfig.deviceParam.stadiaMode == TStadiaMode.ms_high ? "HighStadia" : "LowStadia"
                    }
                }
            };
            TLogView.log(TLogLevel.log_level_info, $"http发送数据：{changeCamViewCmdStr}");
            var reply = THttp.post("http://localhost:5060/fsNc", changeCamViewCmdStr.ToString());
            TLogView.log(TLogLevel.log_level_info, "http接收数据：" + reply);
        }

        /// <summary>
        /// 获取当前寻缝器的模组参数
        /// </summary>
        /// <param name="aStadiaMode">视距</param>
        /// <param name="alaserPlane">激光平面数据</param>
        /// <param name="aMechanicalParas">机械参数</param>
        /// <param name="aRobotIdx">机器人Idx，机器人索引，默认为0表示寻缝器绑定机器人1，取值范围：[0, Common.maxDeviceNum)</param>
        public static bool getDeviceModelParam(TStadiaMode aStadiaMode, ref List<double> alaserPlane, ref List<double> aMechanicalParas, int aRobotIdx)
        {
            // Returns false without touching either ref list when the device data for this robot
            // is not valid, so callers keep whatever lists they passed in.
            var nx = Common.VisionSystem.getCurDeviceParams(aStadiaMode, aRobotIdx);
            // The box-column view is always taken from the ms_box parameter set, whatever mode was
            // requested; its min and max distances become the last two mechanical values.
            nx.mBoxColumnView = Common.VisionSystem.getCurDeviceParams(TStadiaMode.ms_box, aRobotIdx).mBoxColumnView;
            if (!nx.mParamValid)
            {
                TLogView.log(TLogLevel.log_level_error, "激光面数据异常！");
                return false;
            }

            // Only ms_normal selects the normal view; ms_high and any other mode, ms_box included,
            // read mHighView.
            var deviceView = aStadiaMode switch
            {
                TStadiaMode.ms_normal => nx.mNormalView,
                _ => nx.mHighView
            };

            // 12 values: the four laser-plane corners in the order top-left, top-right,
            // bottom-right, bottom-left, each as x, y, z.
            var laserParams = new List<double>();
            laserParams.Add(deviceView.mTopLeft.x);
            laserParams.Add(deviceView.mTopLeft.y);
            laserParams.Add(deviceView.mTopLeft.z);
            laserParams.Add(deviceView.mTopRight.x);
            laserParams.Add(deviceView.mTopRight.y);
            laserParams.Add(deviceView.mTopRight.z);
            laserParams.Add(deviceView.mBottomRight.x);
            laserParams.Add(deviceView.mBottomRight.y);
            laserParams.Add(deviceView.mBottomRight.z);
            laserParams.Add(deviceView.mBottomLeft.x);
            laserParams.Add(deviceView.mBottomLeft.y);
            laserParams.Add(deviceView.mBottomLeft.z);

            // 15 values: indices 0-5 are mDx, mDy, mDz, mWx, mWy, mWz; 6 is mCamToLaser; 7-9 are
            // best, min and max view distance; 10-12 are best, min and max view width; 13-14 are
            // the box-column min and max distance.
            var deviceParams = new List<double>();
            deviceParams.Add(nx.mDx);
            deviceParams.Add(nx.mDy);
            deviceParams.Add(nx.mDz);
            deviceParams.Add(nx.mWx);
            deviceParams.Add(nx.mWy);
            deviceParams.Add(nx.mWz);
            deviceParams.Add(nx.mCamToLaser);
            deviceParams.Add(deviceView.mBestViewDis);
            deviceParams.Add(deviceView.mMinViewDis);
            deviceParams.Add(deviceView.mMaxViewDis);
            deviceParams.Add(deviceView.mBestViewWidth);
            deviceParams.Add(deviceView.mMinViewWidth);
            deviceParams.Add(deviceView.mMaxViewWidth);
            deviceParams.Add(nx.mBoxColumnView.mMinViewDis);
            deviceParams.Add(nx.mBoxColumnView.mMaxViewDis);
            alaserPlane = laserParams;
            aMechanicalParas = deviceParams;

            return true;
        }

        /// <summary>
        /// 设置视野范围至焊缝跟踪
        /// </summary>
        /// <param name="aStadiaMode">视距</param>
        /// <param name="aRobotIdx">机器人Idx，机器人索引，默认为0表示寻缝器绑定机器人1，取值范围：[0, Common.maxDeviceNum)</param>
        public static void setField2MelriNex(TStadiaMode aStadiaMode, int aRobotIdx)
        {
            var lLaserPlane = new List<double>();
            var lNoZeroMechanicalParas = new List<double>();
            // The request is sent even when this is false; the lists then stay empty and the flag
            // goes in the params so the receiver can tell.
            var lParamValid = getDeviceModelParam(aStadiaMode, ref lLaserPlane, ref lNoZeroMechanicalParas, aRobotIdx);

            // Any mode other than normal or high throws here, before the device count is checked,
            // so multi-arm setups also reject ms_box.
            var lFieldCmd = aStadiaMode switch
            {
                TStadiaMode.ms_normal => "SetVisionField",
                TStadiaMode.ms_high => "SetHighVisionField",
                _ => throw new ArgumentOutOfRangeException(nameof(aStadiaMode), aStadiaMode, null)
            };

            // 设置视野至MelriNex
            var setFieldCmdStr = new JObject
            {
                { "id", 0 },
                { "jsonrpc", "2.0" },
                {
                    "method", Common.userConfig.maxDeviceNum == 1 ? lFieldCmd : $"SetVisionFieldArm{aRobotIdx + 1}"
                },
                {
                    "params", new JArray
                    {
                        lLaserPlane,
                        lParamValid,
                        lNoZeroMechanicalParas
                    }
                }
            };
            TLogView.log(TLogLevel.log_level_info, $"http发送数据：{setFieldCmdStr}");
            var lReply = THttp.post("http://localhost:5060/fsNc", setFieldCmdStr.ToString());
            TLogView.log(TLogLevel.log_level_info, "http接收数据：" + lReply);
        }

        /// <summary>
        /// 手眼标定完成
        /// </summary>
        /// <param name="aStadiaMode">视距</param>
        public static void handEyeCaliDone(TStadiaMode aStadiaMode)
        {
            // The only param is the stadia enum's integer value.
            var handEyeCaliDoneStr = new JObject
            {
                { "id", 0 },
                { "jsonrpc", "2.0" },
                { "method", "HandEyeCalibDone" },
                {
                    "params", new JArray
                    {
                        (int)aStadiaMode
                    }
                }
            };
            TLogView.log(TLogLevel.log_level_info, $"http发送数据：{handEyeCaliDoneStr}");
            var reply = THttp.post("http://localhost:5060/fsNc", handEyeCaliDoneStr.ToString());
            TLogView.log(TLogLevel.log_level_info, "http接收数据：" + reply);
        }

        /// <summary>
        /// 设备重连回调
        /// </summary>
        public static ReconnectCameraCallbackRef reconnectCamera = new ReconnectCameraCallbackRef(async aRobotIdx =>
        {
            // Adapter status is logged in the background and not awaited, so its output can mix
            // with the retry logs below.
            Task.Run(getNetAdapterStatus);
            var lIpAddress = Common.VisionSystem.APPgetParamString($"CameraIPAddress{aRobotIdx}");
            // Pinging is only for the log; an empty IP setting skips it and does not stop the
            // retries.
            if (lIpAddress != "")
                TLogView.log(TLogLevel.log_level_info, $"Ping相机IP地址：{lIpAddress}，结果为：{pingIpAddress(lIpAddress)}");

            // Up to three attempts; each one calls connectCamera, which reconnects every device
            // and not just aRobotIdx, then checks only this robot's cameraReady flag.
            for (var i = 0; i < 3; i++)
            {
                TLogView.log(TLogLevel.log_level_warning, $"相机正在执行第{i + 1}次重连...");
                TLogView.log2Host(TLogLevel.log_level_warning, $"相机正在执行第{i + 1}次重连...");
                await connectCamera(Common.runningConfig.deviceParam.stadiaMode);

                // 成功就不进行重试了
                if (Common.VisionSystem.APPgetParamBool($"cameraReady{aRobotIdx}"))
                {
                    TLogView.log(TLogLevel.log_level_warning, "相机重连操作结束！重连成功！");
                    TLogView.log2Host(TLogLevel.log_level_warning, "相机重连操作结束！重连成功！");
                    break;
                }

                // 失败的情况下进行日志记录
                TLogView.log(TLogLevel.log_level_warning, $"第{i + 1}次重连失败！");
                TLogView.log2Host(TLogLevel.log_level_warning, $"第{i + 1}次重连失败！");
            }

            // Re-read after the loop so the final warning appears only when the third attempt also
            // failed.
            if (!Common.VisionSystem.APPgetParamBool($"cameraReady{aRobotIdx}"))
            {
                TLogView.log(TLogLevel.log_level_warning, "相机重连3次均失败，请手动重连相机！");
                TLogView.log2Host(TLogLevel.log_level_warning, "相机重连3次均失败，请手动重连相机！");
            }

            // Runs after every reconnect, whether it succeeded or not, using the device type that
            // connectCamera may just have replaced.
            Task.Run(() => backupCameraLogFile(Common.runningConfig.deviceParam.deviceType));
        });

        /// <summary>
        /// 关闭相机
        /// </summary>
        /// <param name="aRobotIdx">机器人Idx，机器人索引，默认为0表示寻缝器绑定机器人1，取值范围：[0, Common.maxDeviceNum)</param>
        internal static void closeCamera(int aRobotIdx)
        {
            // Polls with Application.DoEvents and 1 ms sleeps until the camera reports closed or
            // 8000 ms pass; on timeout it returns silently and the caller cannot tell which case
            // happened.
            Common.VisionSystem.closeCamera(aRobotIdx);
            var lTimer = new Stopwatch();
            lTimer.Start();

            while (true)
            {
                Application.DoEvents();
                if (lTimer.ElapsedMilliseconds >= 8000)
                {
                    return;
                }

                if (!Common.VisionSystem.cameraIsOpened(aRobotIdx))
                {
                    return;
                }

                Thread.Sleep(1);
            }
        }

        
        /// <summary>
        /// 打开相机
        /// </summary>
        /// <param name="aRobotIdx">机器人Idx，机器人索引，默认为0表示寻缝器绑定机器人1，取值范围：[0, Common.maxDeviceNum)</param>
        internal static void openCamera(int aRobotIdx)
        {
            // Same polling as closeCamera but with a 4000 ms limit, waiting for the camera to
            // report opened; a timeout is not reported.
            Common.VisionSystem.openCamera(aRobotIdx);
            var lTimer2 = new Stopwatch();
            lTimer2.Start();

            while (true)
            {
                Application.DoEvents();
                if (lTimer2.ElapsedMilliseconds >= 4000)
                {
                    return;
                }

                if (Common.VisionSystem.cameraIsOpened(aRobotIdx))
                {
                    return;
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Applies the per-robot gain, exposure and gamma from userConfig.cameraConfig[aRobotIdx],
        /// so that list must have an entry for every robot index.
        /// </summary>
        internal static void applyCameraConfig(int aRobotIdx)
        {
            Common.VisionSystem.setGain(Common.userConfig.cameraConfig[aRobotIdx].gain, aRobotIdx);
            // exposureType 0 sends -1 in place of the configured exposure time.
            Common.VisionSystem.setExposureTime(Common.userConfig.cameraConfig[aRobotIdx].exposureType == 0 ? -1 : Common.userConfig.cameraConfig[aRobotIdx].exposureTime, aRobotIdx);
            // A configured gamma of 0 falls back to 25.
            Common.VisionSystem.setGamma(Common.userConfig.cameraConfig[aRobotIdx].gamma == 0 ? 25 : Common.userConfig.cameraConfig[aRobotIdx].gamma, aRobotIdx);

            // 设置共享内存里的视距资源
            Common.ShareMemory[aRobotIdx].setStadiaMode(Common.runningConfig.deviceParam.stadiaMode);
        }
        
        /// <summary>
        /// 连接相机
        /// </summary>
        /// <param name="aStadiaMode">视距</param>
        public static async Task connectCamera(TStadiaMode aStadiaMode)
        {
            // The whole sequence runs on a thread-pool thread; closeCamera and openCamera still
            // call Application.DoEvents from there.
            await Task.Run(() =>
            {
                #region 打印重连相机日志

                TLogView.log(TLogLevel.log_level_debug, $"[ThreadID: {Thread.CurrentThread.ManagedThreadId}] 重连相机被调用");

                #endregion

                #region 确保开始相机检查定时器已停止

                // The status-check timer is off while devices are closed and reopened; the timer
                // is turned back on at both exits, the failed load and the end, so a failure does
                // not leave it off.
                Common.enableCameraStatusCheckingTimer(false);

                #endregion

                #region 关闭相机设备

                // Every device is closed in parallel; each close can block for up to 8 s.
                Parallel.For(0, Common.userConfig.maxDeviceNum, closeCamera);

                #endregion

                // This also rebuilds Common.runningConfig.deviceParam, which the camera-type
                // choice below reads.
                if (!loadDeviceInfoFromSensor(aStadiaMode))
                {
                    // 允许相机断线重连
                    Common.enableCameraStatusCheckingTimer(true);
                    return;
                }

                #region 连接相机

                // CaliTestProduct下强制使用百工的CCD
                Common.VisionSystem.intCamDevice(
                    Common.runningConfig.deviceParam.deviceType == TDeviceType.dt_CaliTestProduct ||
                    Common.userConfig.cameraConfig[0].cameraType == TCamType.lx_BakGH5050CM
                        ? Common.userConfig.cameraConfig[0].cameraType
                        : Common.runningConfig.deviceParam.camType, Common.userConfig.maxDeviceNum, false, 0, false);
                // The robot-to-camera index mapping is set before the per-robot loop, which
                // addresses cameras by robot index.
                Common.VisionSystem.setSortedCamIdx(Common.userConfig.robotIdx2CameraIdx);

                Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
                {
                    Common.VisionSystem.changeStadiaMode(aStadiaMode,
                        Common.userConfig.cameraConfig[0].cameraType == TCamType.lx_BakGH5050CM,
                        Common.userConfig.isBoostFrameRate, aRobotIdx);
                    applyCameraConfig(aRobotIdx);
                });

                // 允许相机断线重连
                Common.enableCameraStatusCheckingTimer(true);

                #endregion
            });
        }
        
        /// <summary>
        /// 从寻缝器读取机型和视距信息
        /// </summary>
        /// <param name="aStadiaMode">视距</param>
        /// <returns></returns>
        private static bool loadDeviceInfoFromSensor(TStadiaMode aStadiaMode)
        {
            // Each device is queried in parallel; results go into a list under a lock, so their
            // order follows completion and not robot index.
            var lDeviceTypes = new List<string>();
            var lGetDevInfoAllSuccess = true;
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
            {
                var lRetrytCount = 0;
                var lResult = "";
                // Up to three reads per device; the model is the text before the first '/', and an
                // empty result counts as a failed read.
                while (lRetrytCount < 3)
                {
                    lResult = TLaserSystemRef.getDeviceInfo(false, aRobotIdx).Split('/')[0];
                    if (lResult.Length != 0)
                    {
                        break;
                    }

                    lRetrytCount++;
                }

                if (lResult.Length == 0)
                {
                    // Parallel iterations only ever write false here, so any single failure clears
                    // the flag.
                    lGetDevInfoAllSuccess = false;
                }

                // Any name containing "BCW500" is reduced to exactly "BCW500" so variants of that
                // model match the case below.
                if (lResult.Contains("BCW500")) lResult = "BCW500";
                lock (lDeviceTypes)
                {
                    lDeviceTypes.Add(lResult);
                }
            });

            // A failed read is only logged; the empty string still joins the list. If every device
            // fails, the single distinct value is "" and the default branch picks CaliTestProduct.
            if (!lGetDevInfoAllSuccess)
            {
                TLogView.log(TLogLevel.log_level_error, "从寻缝器读取信息失败，设备打开失败，请尝试手动重连相机或检查硬件连接状态！");
            }

            // Models must all be the same. Two devices reporting "BCW600P" and "BCW600P25" give 2
            // distinct values and fail; a device count of 0 gives 0 and also fails.
            if (lDeviceTypes.Distinct().Count() != 1)
            {
                TLogView.log(TLogLevel.log_level_error, "链接了多款不同型号的寻缝器，设备打开失败！");
                return false;
            }

            switch (lDeviceTypes.Distinct().First())
            {
                case "BCW500":
                    // Each branch replaces the whole deviceParam, keeping the requested stadia
                    // mode and fixing the device and camera type.
                    Common.runningConfig.deviceParam = new TDeviceParam(TDeviceType.dt_500, aStadiaMode, TCamType.lx_LT70014C);
                    break;
                case "BCW600P":
                    Common.runningConfig.deviceParam = new TDeviceParam(TDeviceType.dt_600P, aStadiaMode, TCamType.lx_GE50009M);
                    // Only BCW600P switches on debug mode; both 600P variants mark high-stadia
                    // capacity in every robot's shared memory.
                    Common.runningConfig.isDebugMode = true;
                    Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx => Common.ShareMemory[aRobotIdx].setHighStadiaModeCapacity(true));
                    break;

                case "BCW600P25":
                    Common.runningConfig.deviceParam = new TDeviceParam(TDeviceType.dt_600P_25, aStadiaMode, TCamType.lx_GE50009M);
                    Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx => Common.ShareMemory[aRobotIdx].setHighStadiaModeCapacity(true));
                    break;

                default:
                    // Any model not listed, including the empty name from failed reads, is treated
                    // as a CaliTestProduct device.
                    Common.runningConfig.deviceParam = new TDeviceParam(TDeviceType.dt_CaliTestProduct, aStadiaMode, TCamType.lx_BakGH5050CM);
                    break;
            }

            return true;
        }

        /// <summary>
        /// 防止大华光机误识别超出角度的机礼参数
        /// </summary>
        private static readonly List<string> mBlockOutSn = new List<string>
        {
            "221100007701000134",
            "221100007701000133",
            "221100007701000132",
            "221100007701000130",
            "221100007701000146",
            "221100007701000145",
            "221100007701000138",
            "221200007701000021"
        };

        /// <summary>
        /// 检查BCW500 机械参数是否符合标准，字典参数都是正数，误差允许范围+-1
        /// </summary>
        /// <param name="aMechanicalParas">机械参数</param>
        private static bool checkBCW500MechanicalParas(List<double> aMechanicalParas)
        {
            // All bounds are inclusive absolute ranges. When given the 15-value list from
            // getDeviceModelParam, indices 0-6 are offsets, angles and mCamToLaser, and 7-12 are
            // view distances and widths; e.g. index 2 accepts -20 to -8 and index 7 accepts 480 to
            // 540. Indices 13 and 14 are not checked.
            if (within(aMechanicalParas[0], 18, 19) && 
                within(aMechanicalParas[1], 23, 24) && 
                within(aMechanicalParas[2], -20, -8) &&
                within(aMechanicalParas[3], 149, 151) && 
                within(aMechanicalParas[4], 45, 47) && 
                within(aMechanicalParas[5], 111, 113) &&
                within(aMechanicalParas[6], 115, 116) && 
                within(aMechanicalParas[7], 480, 540) &&   // 窄视野参数误差区间适应新的寻缝器 改为[480 540]
                within(aMechanicalParas[8], 380, 450) &&   // 窄视野参数误差区间适应新的寻缝器 改为[380 450]
                within(aMechanicalParas[9], 600, 720) &&   // 窄视野参数误差区间适应新的寻缝器 改为[600 720]
                within(aMechanicalParas[10], 55, 80) && within(aMechanicalParas[11], 45, 65) &&
                within(aMechanicalParas[12], 75, 100))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 检查BCW600P机械参数是否符合标准，字典参数都是正数，误差允许范围+-1
        /// </summary>
        /// <param name="aMechanicalParas">机械参数</param>
        private static bool checkBCW600PMechanicalParas(List<double> aMechanicalParas)
        {
            // Only the first seven values (indices 0-6) are checked; the view distances and widths
            // are not.
            if (within(aMechanicalParas[0], 18, 19) && within(aMechanicalParas[1], 23, 24) && within(aMechanicalParas[2], -50, 50) &&
                within(aMechanicalParas[3], 149, 151) && within(aMechanicalParas[4], 45, 47) && within(aMechanicalParas[5], 121, 123) &&
                within(aMechanicalParas[6], 115, 117))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断通用数值是否在指定的区间内
        /// </summary>
        /// <param name="aNumber">目标判定数值</param>
        /// <param name="aMin">区间最小值</param>
        /// <param name="aMax">区间最大值</param>
        private static bool within(double aNumber, double aMin, double aMax)
        {
            // Inclusive on both ends; a NaN input fails both comparisons and gives false.
            return aMin <= aNumber && aNumber <= aMax;
        }

        /// <summary>
        /// 中值滤波
        /// </summary>
        /// <param name="aData">数据</param>
        /// <param name="aWindowSize">窗口尺寸</param>
        public static void medianFilter(List<Point3D> aData, int aWindowSize)
        {
            // Null, empty or non-positive window leaves the data unchanged.
            if (aData == null || aData.Count == 0 || aWindowSize <= 0)
            {
                return;
            }

            // A window at least as large as the point count also leaves the data unchanged.
            if (aWindowSize >= aData.Count)
            {
                return;
            }

            // Each axis is filtered on its own. For index i the window starts at max(i - w, 0) and
            // takes up to 2w + 1 values, so near the start it is shifted right, and near the end
            // it holds fewer values and the element at position w is no longer the middle one.
            var tmpX = aData.Select(pt => pt.x);
            var resultX = tmpX.Select((x, i) =>
            {
                // Example with w = 1 and x = [5, 1, 3, 9]: i=0 and i=1 both use [5, 1, 3] and give
                // 3, i=2 uses [1, 3, 9] and gives 3, i=3 uses [3, 9] and gives 9. When i ≥ w the
                // window holds at least w + 1 values, so index w is always in range.
                var list = tmpX.Skip(Math.Max(i - aWindowSize, 0)).Take(2 * aWindowSize + 1).ToList();
                list.Sort();
                return list[aWindowSize];
            }).ToList();

            var tmpY = aData.Select(pt => pt.y);
            var resultY = tmpY.Select((x, i) =>
            {
                var list = tmpY.Skip(Math.Max(i - aWindowSize, 0)).Take(2 * aWindowSize + 1).ToList();
                list.Sort();
                return list[aWindowSize];
            }).ToList();

            var tmpZ = aData.Select(pt => pt.z);
            var resultZ = tmpZ.Select((x, i) =>
            {
                var list = tmpZ.Skip(Math.Max(i - aWindowSize, 0)).Take(2 * aWindowSize + 1).ToList();
                list.Sort();
                return list[aWindowSize];
            }).ToList();

            // All three result lists are built with ToList before any write, so overwriting aData
            // in place cannot feed filtered values back into later windows.
            Parallel.For(0, aData.Count, idx => { aData[idx] = new Point3D(resultX[idx], resultY[idx], resultZ[idx]); });
        }

        /// <summary>
        /// 均值滤波
        /// </summary>
        /// <param name="aData">数据</param>
        /// <param name="aWindowSize">窗口尺寸</param>
        public static void meanFilter(List<Point3D> aData, int aWindowSize)
        {
            if (aData == null || aData.Count == 0 || aWindowSize <= 0)
            {
                return;
            }

            if (aWindowSize >= aData.Count)
            {
                return;
            }

            // Same windowing as medianFilter, but each window is averaged. With w = 1 and x = [5,
            // 1, 3, 9], i=0 gives 3 from (5+1+3)/3 and i=3 gives 6 from (3+9)/2.
            var tmpX = aData.Select(pt => pt.x);
            var resultX = tmpX.Select((x, i) =>
            {
                return tmpX.Skip(Math.Max(i - aWindowSize, 0)).Take(2 * aWindowSize + 1).Average();
            }).ToList();

            var tmpY = aData.Select(pt => pt.y);
            var resultY = tmpY.Select((x, i) =>
            {
                return tmpY.Skip(Math.Max(i - aWindowSize, 0)).Take(2 * aWindowSize + 1).Average();
            }).ToList();

            var tmpZ = aData.Select(pt => pt.z);
            var resultZ = tmpZ.Select((x, i) =>
            {
                return tmpZ.Skip(Math.Max(i - aWindowSize, 0)).Take(2 * aWindowSize + 1).Average();
            }).ToList();

            Parallel.For(0, aData.Count, idx => { aData[idx] = new Point3D(resultX[idx], resultY[idx], resultZ[idx]); });
        }

        /// <summary>
        /// 获取主机名
        /// </summary>
        public static string getMachineName()
        {
            // Queries WMI and returns the Name of the first Win32_ComputerSystem instance, or ""
            // if the query returns none.
            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
            var information = searcher.Get();
            foreach (var info in information)
            {
                var mo = info as ManagementObject;
                return mo["Name"].ToString();
            }

            return "";
        }

        /// <summary>
        /// Checks the upper bound first. clamp(5, 1, 3) gives 3 and clamp(0, 1, 3) gives 1.
        /// </summary>
        public static T clamp<T>(T aVal, [NotNull] T aMin, [NotNull] T aMax) where T : IComparable<T>
        {
            return aVal.CompareTo(aMax) > 0 ? aMax : (aVal.CompareTo(aMin) < 0 ? aMin : aVal);
        }

        /// <summary>
        /// 获取一个文件夹中最新写入的文件
        /// </summary>
        /// <param name="aFolderPath">文件夹路径</param>
        public static string getLatestWriteFile(string aFolderPath)
        {
            // Directory.GetFiles throws if the folder does not exist; callers such as
            // backupCameraLogFile check that first.
            var files = Directory.GetFiles(aFolderPath);
            var latestWriteFile = string.Empty;
            var latestWriteFileTime = DateTime.MinValue;

            foreach (var file in files)
            {
                var fileInfo = new FileInfo(file);
                // The strict comparison keeps the first file found when two share the newest write
                // time.
                if (fileInfo.LastWriteTime > latestWriteFileTime)
                {
                    latestWriteFileTime = fileInfo.LastWriteTime;
                    latestWriteFile = fileInfo.Name;
                }
            }

            // The result has no extension, so callers append one. An empty folder yields the
            // folder path plus a trailing backslash.
            return aFolderPath + "\\" + Path.GetFileNameWithoutExtension(latestWriteFile);
        }

        /// <summary>
        /// 在日志中打印网卡状态信息
        /// </summary>
        public static void getNetAdapterStatus()
        {
            // The PowerShell script is passed as the command-line arguments; it prints name,
            // description, index and status, MAC address and link speed for each adapter.
            const string getNetAdapterStatusScript = @"$NetAdapters = Get-NetAdapter
foreach ($NetAdapter in $NetAdapters)
{
   echo ('----------------------------------')
   echo ('网卡：{0}' -f $NetAdapter.Name)
   echo ('描述：{0}' -f $NetAdapter.InterfaceDescription)
   echo ('编号 | 状态：{0} | {1}' -f $NetAdapter.ifIndex, $NetAdapter.Status)
   echo ('Mac地址：{0}' -f $NetAdapter.MacAddress)
   echo ('连接速度：{0}' -f $NetAdapter.LinkSpeed)
}
";
            var startInfo = new ProcessStartInfo
            {
                Arguments = getNetAdapterStatusScript,
                CreateNoWindow = true,
                FileName = "powershell",
                UseShellExecute = false,
                WorkingDirectory = Directory.GetCurrentDirectory(),
                RedirectStandardOutput = true
            };
            try
            {
                var process = Process.Start(startInfo);
                if (process == null)
                {
                    TLogView.log(TLogLevel.log_level_warning, "网卡状态检测进程启动失败！");
                    return;
                }

                // Output is read only after the process exits, then logged line by line at info
                // level.
                process.WaitForExit();
                var readLine = process.StandardOutput.ReadLine();
                while (readLine != null)
                {
                    TLogView.log(TLogLevel.log_level_info, readLine);
                    readLine = process.StandardOutput.ReadLine();
                }
            }
            catch (Exception e)
            {
                TLogView.log(TLogLevel.log_level_warning, "网卡状态检测过程出现异常！异常信息：" + e.Message);
            }
        }

        /// <summary>
        /// 拷贝相机日志文件至焊缝跟踪日志文件中
        /// </summary>
        /// <param name="aDeviceType">设备类型</param>
        public static void backupCameraLogFile(TDeviceType aDeviceType)
        {
            // Each device type has its own camera SDK log folder; CaliTestProduct leaves the path
            // empty, which the Directory.Exists check below then skips.
            var lCamLogPath = "";
            switch (aDeviceType)
            {
                case TDeviceType.dt_500:
                    lCamLogPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\MVSDK\\" +
                                  Process.GetCurrentProcess().ProcessName;
                    break;
                case TDeviceType.dt_600P:
                case TDeviceType.dt_600P_25:
                    lCamLogPath = "C:\\Windows\\Temp\\MvSDKLog";

                    break;
                case TDeviceType.dt_CaliTestProduct:
                    break;
            }

            // 如果日志文件夹不存在则跳过
            if (!Directory.Exists(lCamLogPath)) return;

            try
            {
                // Copies the newest camera log, assumed to end in .log, next to the newest
                // application log under the base save folder's log directory, using that file's
                // name plus "-camera.log" and overwriting. Copy errors are caught and logged.
                File.Copy(getLatestWriteFile(lCamLogPath) + ".log", getLatestWriteFile(Common.VisionSystem.getEvneToBaseSaveDirRef() + "\\log") + "-camera.log", true);
            }
            catch (Exception e)
            {
                TLogView.log(TLogLevel.log_level_error, "拷贝相机日志出现异常！Exception: " + e.Message);
            }
        }
       
        /// <summary>
        /// 高低视距切换
        /// </summary>
        /// <param name="aStadiaMode">视距</param>
        /// <param name="aIsCaliFrmSwitch">是否是标定界面的切换</param>
        /// <param name="aRobotIdx">机器人Idx，机器人索引，默认为0表示寻缝器绑定机器人1，取值范围：[0, Common.maxDeviceNum)</param>
        public static async Task<bool> switchHighLowStadia(TStadiaMode aStadiaMode, bool aIsCaliFrmSwitch, int aRobotIdx)
        {
            var lDeviceType = Common.runningConfig.deviceParam.deviceType;
            // High stadia is accepted only on dt_600P and dt_600P_25; low stadia is accepted on
            // every model.
            if (aStadiaMode == TStadiaMode.ms_high && lDeviceType is not (TDeviceType.dt_600P or TDeviceType.dt_600P_25))
            {
                TLogView.log(TLogLevel.log_level_warning, "当前寻缝器不支持高视距");
                return false;
            }

            // 如果切换的是视距，那么需要重连相机和更换参数
            if (Common.runningConfig.deviceParam.stadiaMode != aStadiaMode)
            {
                var lIsHighMode = aStadiaMode == TStadiaMode.ms_high;

                #region 连接相机

                // Order matters: the hand-eye model and runningConfig are switched first, and
                // noticeChangeCamView later reads the new mode from runningConfig.
                Common.CalibrateSystem.changeDeviceModel(lIsHighMode ? THandEyeMatrixTypeRef.ms_high : THandEyeMatrixTypeRef.ms_normal, aRobotIdx);

                Common.runningConfig.deviceParam.stadiaMode = aStadiaMode;

                // 解除所有相机的重连回调
                Parallel.For(0, Common.userConfig.maxDeviceNum, i => { Common.VisionSystem.clearReconnectCameraSlot(i); });
                await connectCamera(aStadiaMode);
                // 设置相机重连回调
                Parallel.For(0, Common.userConfig.maxDeviceNum, i => { Common.VisionSystem.setReconnectCameraSlot(reconnectCamera, i); });

                #endregion

                #region 通知三维相机切换

                noticeChangeCamView(aIsCaliFrmSwitch);

                #endregion
            }
            else
            {
                TLogView.log(TLogLevel.log_level_info, "无需切换视距");
            }

            // Also true when the mode is already current, so true means "not rejected" and not
            // "camera switched".
            return true;
        }

        public static bool pingIpAddress(String aIpAddress)
        {
            try
            {
                // Uses Ping.Send's default timeout; any exception, such as a bad address, is
                // logged and reported as false.
                PingReply reply = new Ping().Send(aIpAddress);
                if ((reply != null))
                    return reply.Status == IPStatus.Success;

                TLogView.log(TLogLevel.log_level_error, "PingReply is null");
                return false;
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.log_level_error, "Ping IP Address(\"" + aIpAddress + "\") throw a Exception: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 启用某进程后启用进度心跳检测
        /// </summary>
        /// <param name="aProcessName">进程名</param>
        public static async void startLiveWithProcess(string aProcessName)
        {
            if (!isProcessAlive(aProcessName)) return;

            while (isProcessAlive(aProcessName))
            {
                await Task.Delay(500);
            }

            Common.closeExe?.Invoke(true);
        }

        /// <summary>
        /// 进程是否存活
        /// </summary>
        /// <param name="aProcessName">进程名</param>
        public static bool isProcessAlive(string aProcessName)
        {
            // Process.GetProcessesByName matches the name without the ".exe" extension.
            return Process.GetProcessesByName(aProcessName).Length != 0;
        }

        #region WeldTrack设置共享数据

        /// <summary>
        /// 传入主窗体句柄至共享内存中
        /// </summary>
        /// <param name="aMainWindowHandle"></param>
        public static void setMainWindowIntoShareMemory(IntPtr aMainWindowHandle)
        {
            // Only robot 0's shared memory receives the window handle, stored as a 64-bit integer.
            Common.ShareMemory[0].setMainFormWindow(aMainWindowHandle.ToInt64());
        }

        #endregion

        #region WeldTrack内嵌宿主(WeldTrack 由宿主主动触发)

        /// <summary>
        /// 启动嵌入宿主任务
        /// </summary>
        /// <param name="aMainWindowHandle">本进程主窗口句柄</param>
        /// <param name="aHostName">宿主exe进程名</param>
        public static async void embedMainWindowIntoHost(IntPtr aMainWindowHandle, string aHostName = "MelriNex")
        {
            if (!isProcessAlive(aHostName)) return;

            // 组装Json指令
            var jsonCmd = new JObject
            {
                { "id", 0 },
                { "jsonrpc", "2.0" },
                { "method", "UpLoadHandleToSvr" },
                {
                    "params", new JArray
                    {
                        1, aMainWindowHandle.ToInt64()
                    }
                }
            };

            #region 调用Http方法

            await Task.Run(() =>
            {
                TLogView.log(TLogLevel.log_level_debug, $"http发送数据：{jsonCmd}");
                var reply = THttp.post("http://localhost:5060/fsNcModule", jsonCmd.ToString());
                TLogView.log(TLogLevel.log_level_debug, $"http接收数据：{reply}");
            });

            #endregion
        }

        /// <summary>
        /// 嵌入子窗口
        /// </summary>
        /// <param name="aWindowHandle">窗口句柄</param>
        /// <param name="aCaption">窗口名</param>
        /// <param name="aModelType">模态类型</param>
        /// <param name="aPosition">位置和大小</param>
        /// <param name="aHostName">宿主exe进程名</param>
        public static async void embedWindowIntoHost(IntPtr aWindowHandle, string aCaption, bool aModelType, Rectangle aPosition, string aHostName = "MelriNex")
        {
            if (!isProcessAlive(aHostName)) return;

            // 组装Json指令
            var jsonCmd = new JObject
            {
                { "id", 0 },
                { "jsonrpc", "2.0" },
                { "method", "UpLoadWinInfoToSvr" },
                {
                    "params", new JArray
                    {
                        aWindowHandle.ToInt64(), aCaption, aModelType, aPosition.X, aPosition.Y, aPosition.Width, aPosition.Height
                    }
                }
            };

            #region 调用Http方法

            await Task.Run(() =>
            {
                TLogView.log(TLogLevel.log_level_debug, $"http发送数据：{jsonCmd}");
                var reply = THttp.post("http://localhost:5060/fsNcModule", jsonCmd.ToString());
                TLogView.log(TLogLevel.log_level_debug, $"http接收数据：{reply}");
            });

            #endregion
        }

        #endregion

        /// <summary>
        /// 检查标定矩阵状态并写入共享内存
        /// </summary>
        /// <param name="deviceType">设备类型</param>
        public static void checkCaliMat(TDeviceType deviceType)
        {
            // Writes each robot's calibration status to its own shared-memory slot in parallel.
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
            {
                var lCaliMatStatu = Common.VisionSystem.getCurCaliStatu(aRobotIdx);
                // On both 600P models each flag is true only when the normal and the high matrices
                // are both valid; other models report only the normal matrices.
                if (deviceType == TDeviceType.dt_600P_25 || deviceType == TDeviceType.dt_600P)
                {
                    Common.ShareMemory[aRobotIdx].setHandEyeCaliMatStatu(lCaliMatStatu.mHighHandEyeCaliMatStatu && lCaliMatStatu.mNormalHandEyeCaliMatStatu);
                    Common.ShareMemory[aRobotIdx].setIntrinsicCaliMatStatu(lCaliMatStatu.mNormalCamIntrinsicMatStatu && lCaliMatStatu.mHighCamIntrinsicMatStatu);
                }
                else
                {
                    Common.ShareMemory[aRobotIdx].setHandEyeCaliMatStatu(lCaliMatStatu.mNormalHandEyeCaliMatStatu);
                    Common.ShareMemory[aRobotIdx].setIntrinsicCaliMatStatu(lCaliMatStatu.mNormalCamIntrinsicMatStatu);
                }
            });
        }
    }
}
