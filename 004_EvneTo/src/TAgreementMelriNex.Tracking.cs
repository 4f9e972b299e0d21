/*
 * Carries out commands from the welding controller's JSON protocol, one handler per command. Each
 * handler reads fields from the incoming JObject, drives the laser, the vision detect thread, the
 * point-cloud scanner or the configuration, and answers through replyCmd with the request's Cmd
 * and Id plus a Result flag. The handlers share userConfig, runningConfig.currentDetectStrategy
 * and the detectPosDbgInfo list, and most take a per-robot index. A tracking run goes
 * start_WeldTrack, then repeated request_WeldPos polls, then stop_WeldTrack, which turns the laser
 * off, reads the image cache if caching was chosen and saves the collected debug lines. Most laser
 * switches are followed by setDetectThreadPause(!isLaserOn), so detection pauses whenever the
 * laser is off.
 */
using CyvoZo;
using valreVo;
using ManageCpp;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace EvneTo
{
    using static Common;

    /**
     * 焊机通信协议_v3p0  20200519
     * **/
    partial class TAgreementMelriNex
    {
        #region 用返回值处理

        /*大线扫相机开始扫描*/
        private void doCmd_ThirdCamStartScan(System.Net.Sockets.Socket aSocket, JObject aJsonCmd)
        {
            // The reply starts with Result false, and the request's Id token is copied as is
            // rather than parsed to int as in the other handlers. Every failure path sends this
            // object unchanged, and only the success path at the end sets Result to true.
            JObject redMsg = new JObject
            {
                ["Cmd"] = CMD_ThirdCamStartScan,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            // Camera kinds are tried in a fixed order: the one reported by isHaveHikCam first,
            // then the one from isHaveSSZNCam. If neither is configured, the command logs an error
            // and replies false.
            if (PointCloudRef.isHaveHikCam())
            {
                // For the first kind, an existing connection on index 0 counts as the camera being
                // held by another process, so the command fails instead of taking the camera over.
                if (PointCloudRef.isHikConnected(0))
                {
                    TLogView.log(TLogLevel.ERROR, "大线扫相机正在被其他流程占用，请先断开相机连接！");

                    replyCmd(aSocket, redMsg);

                    return;
                }

                // Both branches work on camera index 0; this command takes no robot index.
                if (!PointCloudRef.startHikScan(0))
                {
                    TLogView.log(TLogLevel.ERROR, "海康相机开始扫描失败");

                    replyCmd(aSocket, redMsg);

                    return;
                }

                //更新海康相机操作状态
                ShareMemory[0].setHikCamStatus(true);
            }
            else if (PointCloudRef.isHaveSSZNCam())
            {
                // For the second kind, an existing connection is dropped before scanning. The
                // first branch refuses in the same situation.
                if (PointCloudRef.isSSZNConnected())
                {
                    PointCloudRef.disConnectSSZNCam();
                }

                if (!PointCloudRef.startScan(0))
                {
                    TLogView.log(TLogLevel.ERROR, "深视相机开始扫描失败");

                    replyCmd(aSocket, redMsg);

                    return;
                }

                //更新深视相机操作状态
                ShareMemory[0].setSSZNCamStatus(true);
            }
            else
            {
                TLogView.log(TLogLevel.ERROR, "当前未配置大线扫相机！");
                replyCmd(aSocket, redMsg);
                return;
            }

            // This is reached only after a scan started and the matching status flag in
            // ShareMemory[0] was set.
            redMsg["Result"] = true;

            replyCmd(aSocket, redMsg);
        }
        #endregion

        #region 没有返回值的处理

        /*开始焊缝识别＋焊缝跟踪 */
        private void doCmd_start_WeldTrack(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // The timestamp here pairs with the "startEndTime" log at the end, so the time the
            // whole start sequence took can be read from the log.
            TLogView.log(TLogLevel.INFO, "收到开始焊缝跟踪的指令,Time:" + VisionSystem.getCurTime(7));

            // Port, frequency and duty cycle come from the userConfig arrays at aRobotIdx, so each
            // robot drives its own laser device.
            TLaserSystemRef.openDeviceLaser(userConfig.comPortName[aRobotIdx], (int)userConfig.laserFrequency[aRobotIdx], (int)userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);

            // This gives the laser 200 ms after opening before auto exposure adjusts the camera.
            // beginCollectCloud uses the same pause after opening the laser.
            Thread.Sleep(200);

            doAutoExposure(aRobotIdx, new TAutoExposureParams(userConfig.targetOfAutoExposure, userConfig.toleranceOfAutoExposure, userConfig.thresholdOfAutoExposure));//通过修改相机的曝光时间控制图像质量；

            // The pause follows the actual laser state. If the laser failed to open, detection
            // stays paused, but tracking is still enabled below and the reply still reports true.
            VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(aRobotIdx), aRobotIdx);

            // A fresh debug directory and an empty list mean that only the request_WeldPos lines
            // from this run are written when stop_WeldTrack calls saveDbgMsg.
            createDebugMsgDir();
            detectPosDbgInfo.Clear();

            // EnableCache, CacheSize and NeedTrack are all required, even when NeedTrack makes the
            // cache fields irrelevant. A missing key makes the indexer return null and ToString
            // throw, and text that does not parse makes Parse throw before anything is replied.
            bool enableCache = bool.Parse(aJsonCmd["EnableCache"].ToString());
            int cacheSize = int.Parse(aJsonCmd["CacheSize"].ToString());

            bool mNeedTrack = bool.Parse(aJsonCmd["NeedTrack"].ToString());
            // NeedTrack true gives DETECT_NORMAL whatever EnableCache says. NeedTrack false with
            // EnableCache true gives the caching strategy. Both false give DETECT_NORMAL. Example:
            // NeedTrack=false, EnableCache=true, CacheSize=50 selects
            // DETECT_CACHE_IMGPOSE_SEQUENCE with a cache size of 50.
            if (mNeedTrack)
            {
                /*需要跟踪时，不缓存计算方向序列的识别结果 */
                runningConfig.currentDetectStrategy = TDetectStrategyRef.DETECT_NORMAL;
            }
            else
            {
                if (enableCache)
                {
                    /*缓存计算方向序列的识别结果，先打开缓存，以免 setDetectStrategy 影响*/
                    runningConfig.currentDetectStrategy = TDetectStrategyRef.DETECT_CACHE_IMGPOSE_SEQUENCE;
                    // Only the caching branch turns the cache on; stop_WeldTrack turns it off
                    // again with size 0.
                    VisionSystem.setImgCacheEnable(enableCache, cacheSize, aRobotIdx);
                }
                else
                {
                    /*不缓存计算方向序列的识别结果*/
                    runningConfig.currentDetectStrategy = TDetectStrategyRef.DETECT_NORMAL;
                }
            }
            // currentDetectStrategy stays in runningConfig as the record of this run.
            // stop_WeldTrack reads it to decide whether to search the image cache.
            VisionSystem.setDetectStrategy(runningConfig.currentDetectStrategy, aRobotIdx);

            // The reset request is raised before tracking is enabled, so it is already set when
            // tracking starts.
            userConfig.needResetTracking = true;
            VisionSystem.setTrackingEnable(true, aRobotIdx);

            /*返回该消息包之前，就应该保证焊机能够实时检测到有效图像*/
            JObject redMsg = new JObject {
                { "Cmd", CMD_start_WeldTrack },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true }
            };
            // The reply goes out only after the laser, exposure, strategy and tracking are set up,
            // and its Result is fixed at true.
            replyCmd(aSocket, redMsg);

            TLogView.log(TLogLevel.INFO, "startEndTime:" + VisionSystem.getCurTime(7));
        }

        /*结束焊缝识别＋焊缝跟踪 */
        private void doCmd_stop_WeldTrack(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.INFO, "收到结束焊缝跟踪的指令");

            // Tracking is disabled before the cache is switched off and the laser is closed.
            VisionSystem.setTrackingEnable(false, aRobotIdx);

            JObject redMsg = new JObject {
                { "Cmd", CMD_stop_WeldTrack },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };

            // Cache collection is turned off with size 0 before searchResFromImgCache runs further
            // down.
            VisionSystem.setImgCacheEnable(false, 0, aRobotIdx);
            TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            // The laser was just closed, so this normally pauses the detect thread.
            VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(aRobotIdx), aRobotIdx);

            // The exposure goes back to the configured cameraConfig value, replacing whatever auto
            // exposure set during start_WeldTrack.
            VisionSystem.setExposureTime(userConfig.cameraConfig[aRobotIdx].exposureTime, aRobotIdx);

            // Only a run started with NeedTrack false and EnableCache true searches the cache for
            // a position. Any other run replies Result true with no coordinates. Both branches
            // leave the strategy at DETECT_NONE.
            if (runningConfig.currentDetectStrategy == TDetectStrategyRef.DETECT_CACHE_IMGPOSE_SEQUENCE)
            {
                runningConfig.currentDetectStrategy = TDetectStrategyRef.DETECT_NONE;
                TDetectRes detectRes = VisionSystem.searchResFromImgCache(aRobotIdx);
                // The X, Y and Z sent back come from mTCPWeld of the cache search. Without a TCP
                // result, the reply carries Result false and no coordinates.
                if (detectRes.isHaveTCPRes)
                {
                    /*X，Y，Z 从缓存中检索到的位置*/
                    redMsg.Add("X", detectRes.mTCPWeld.x);
                    redMsg.Add("Y", detectRes.mTCPWeld.y);
                    redMsg.Add("Z", detectRes.mTCPWeld.z);
                    redMsg.Add("Result", true);
                }
                else
                {
                    redMsg.Add("Result", false);
                }
            }
            else
            {
                runningConfig.currentDetectStrategy = TDetectStrategyRef.DETECT_NONE;
                redMsg.Add("Result", true);
            }
            VisionSystem.setDetectStrategy(runningConfig.currentDetectStrategy, aRobotIdx);
            replyCmd(aSocket, redMsg);
            // Debug output is written after the reply is sent, so writing it does not hold up the
            // answer.
            saveDbgMsg();
        }

        /*请求焊缝位置信息 */
        private void doCmd_request_WeldPos(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            /*设置上位机检测线程，连接到下位机设置的参数状态*/
            if (!TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                // If the laser is off, for example because an earlier command was lost, it is
                // reopened and detection is resumed, so later polls can return positions again.
                TLaserSystemRef.openDeviceLaser(userConfig.comPortName[aRobotIdx], (int)userConfig.laserFrequency[aRobotIdx], (int)userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);

                VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(aRobotIdx), aRobotIdx);
            }

            /*当用户指令丢失时，仍然可以收到焊缝位置信息，故不会出现检测线程阻塞的问题*/
            TDetectRes detectRes = VisionSystem.getCurDetectRes(aRobotIdx, false);

            // Coordinates are added to the reply only when the detection succeeded; otherwise it
            // carries only Result false.
            JObject redMsg = new JObject
            {
                { "Cmd", CMD_request_WeldPos },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };
            // Both an image point and a TCP result are required; a detection with an image point
            // alone is reported as false.
            if (detectRes.isHaveImgPos && detectRes.isHaveTCPRes)
            {
                redMsg.Add("Result", true);
                redMsg.Add("X", detectRes.mTCPWeld.x);
                redMsg.Add("Y", detectRes.mTCPWeld.y);
                redMsg.Add("Z", detectRes.mTCPWeld.z);
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);

            // The debug line is built after the reply, and only when saveImgScene is set. It holds
            // the success flag, then the image, camera, TCP and base positions with two decimals,
            // then the base-pose timestamp, joined by "-".
            if (userConfig.saveImgScene)
            {
                string dbgMsg = $"{detectRes.isHaveImgPos && detectRes.isHaveTCPRes}" +
                    $"-ImgPos: (x:{detectRes.mPtWeld.X:f2}, y:{detectRes.mPtWeld.Y:f2})" +
                    $"-CameraPos: (x:{detectRes.mCameraWeld.x:f2}, y:{detectRes.mCameraWeld.y:f2}, z:{detectRes.mCameraWeld.z:f2}" +
                    $"-TcpPos: (x:{detectRes.mTCPWeld.x:f2}, y:{detectRes.mTCPWeld.y:f2}, z:{detectRes.mTCPWeld.z:f2})" +
                    $"-BasePos: (x:{detectRes.basePos.x:f2}, y:{detectRes.basePos.y:f2}, z:{detectRes.basePos.z:f2}" +
                    $", rx:{detectRes.basePos.rx:f2}, ry:{detectRes.basePos.ry:f2}, rz:{detectRes.basePos.rz:f2})" +
                    $"-basePosTimeStamp: {detectRes.basePosTimeStamp}";

                // start_WeldTrack clears this list and stop_WeldTrack saves it, so it gains one
                // entry per poll between those two commands.
                detectPosDbgInfo.Add(dbgMsg);
            }
        }

        /*设置可见性：控制面板，菜单栏，日志窗口 */
        private void doCmd_setVisible(System.Net.Sockets.Socket aSocket, JObject aJsonCmd)
        {
            JObject redMsg = new JObject {
                { "Cmd", CMD_setVisible },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true }
            };
            // The reply is sent before any setting is applied, and its Result is true even when
            // the request carries none of the three keys.
            replyCmd(aSocket, redMsg);

            if (aJsonCmd.ContainsKey("ControlPanel"))
            {
                string controlPanel = aJsonCmd["ControlPanel"].ToString();
                // Only the exact texts "True" or "true" make the panel visible, so "1" or "TRUE"
                // hide it. A key that is absent leaves its setting as it was.
                frmVisible.ControlPanelVisible = controlPanel == "True" || controlPanel == "true";
            }
            if (aJsonCmd.ContainsKey("MenuBar"))
            {
                string menuBar = aJsonCmd["MenuBar"].ToString();
                frmVisible.MenuBarVisible = menuBar == "True" || menuBar == "true";
            }
            if (aJsonCmd.ContainsKey("LogForm"))
            {
                string logForm = aJsonCmd["LogForm"].ToString();
                frmVisible.LogFrmVisible = logForm == "True" || logForm == "true";
            }

            // After the visibility settings change, the closeMelriNexWindow handler is raised with
            // null sender and arguments; nothing happens if no handler is attached.
            closeMelriNexWindow?.Invoke(null, null);
        }

        /*打开或关闭激光器 */
        private void doCmd_EnableLaser(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, bool aEnableWork, int aRobotIdx)
        {
            // The reply's Cmd is chosen from aEnableWork, so one handler serves both the open and
            // close commands. It replies true before switching the laser.
            JObject redMsg = new JObject {
                { "Cmd", aEnableWork ? CMD_open_laser : CMD_close_laser },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true }
            };
            replyCmd(aSocket, redMsg);

            if (aEnableWork)
            {
                TLaserSystemRef.openDeviceLaser(userConfig.comPortName[aRobotIdx], (int)userConfig.laserFrequency[aRobotIdx], (int)userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);
            }
            else
            {
                TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            }
            // The pause follows the resulting laser state, not the requested one.
            VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(aRobotIdx), aRobotIdx);
        }

        /*开关激光器 */
        private void doCmd_reverse_Laser(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject redMsg = new JObject {
                { "Cmd", CMD_reverse_Laser },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true }
            };
            replyCmd(aSocket, redMsg);

            // The laser is toggled from its current state, so two reverse commands in a row bring
            // it back to where it started.
            if (TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            }
            else
            {
                TLaserSystemRef.openDeviceLaser(userConfig.comPortName[aRobotIdx], (int)userConfig.laserFrequency[aRobotIdx], (int)userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);
            }
            VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(aRobotIdx), aRobotIdx);
        }

        /*设置ROI */
        private void doCmd_setDetectRoi(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // All four values are required integers, and Rectangle takes x, y, width, height.
            // Example: X=100, Y=50, Height=200, Width=640 gives a region at (100,50) that is 640
            // wide and 200 tall. The values are not checked against the image size.
            int aX = int.Parse(aJsonCmd["X"].ToString());
            int aY = int.Parse(aJsonCmd["Y"].ToString());
            int aHeight = int.Parse(aJsonCmd["Height"].ToString());
            int aWidth = int.Parse(aJsonCmd["Width"].ToString());

            // ROI detection is switched off, the new rectangle is stored between two 200 ms waits,
            // and then ROI detection is switched back on, so the rectangle is replaced while it is
            // not in use.
            openDetectRoi(false);
            Thread.Sleep(200);

            userConfig.cameraConfig[aRobotIdx].imgDetectROI = new Rectangle(aX, aY, aWidth, aHeight);
            Thread.Sleep(200);
            openDetectRoi(true);

            JObject redMsg = new JObject {
                { "Cmd", CMD_setDetectRoi },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true }
            };
            // The reply comes after the roughly 400 ms of waits and always reports true.
            replyCmd(aSocket, redMsg);
        }

        /*获取焊缝位置 */
        private void doCmd_getImgPos(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TDetectRes detectRes = VisionSystem.getCurDetectRes(aRobotIdx, false);

            JObject redMsg = new JObject {
                { "Cmd", CMD_getImgPos },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };
            // The image position is sent in pixels as the float coordinates of mPtWeld.
            if (detectRes.isHaveImgPos)
            {
                redMsg.Add("Result", true);
                redMsg.Add("X", detectRes.mPtWeld.X);
                redMsg.Add("Y", detectRes.mPtWeld.Y);
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);
        }

        /*获取多条焊缝的图像位置 */
        private void doCmd_getMultiImgPos(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // The reply's Points array is filled only when an image point exists and the
            // multi-point list is not empty.
            TDetectRes detectRes = VisionSystem.getCurDetectRes(aRobotIdx, false);

            JObject redMsg = new JObject {
                { "Cmd", CMD_getMultiImgPos },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };

            JArray jArrPts = new JArray();
            // Each PointF becomes an {X, Y} object in "Points", in list order. An empty list gives
            // Result false even when a single image point exists.
            if (detectRes.isHaveImgPos && detectRes.mMultiPtsWeld.Count > 0)
            {
                redMsg.Add("Result", true);

                foreach (PointF pt in detectRes.mMultiPtsWeld)
                {
                    JObject cpt = new JObject {
                        { "X", pt.X },
                        { "Y", pt.Y },
                    };
                    jArrPts.Add(cpt);
                }
                redMsg["Points"] = jArrPts;
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);
        }

        /*获取图像尺寸 */
        private void doCmd_getImgSize(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            System.Drawing.Size? ret = VisionSystem.getImageSize(aRobotIdx);
            // A null size means no image size is available and gives Result false. Both branches
            // parse the Id, so a bad Id throws in either case.
            if (ret != null)
            {
                JObject redMsg = new JObject {
                    { "Cmd", CMD_getImgSize },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", true },
                    { "Width", ret.Value.Width },
                    { "Height", ret.Value.Height },
                };
                replyCmd(aSocket, redMsg);
            }
            else
            {
                JObject redMsg = new JObject {
                    { "Cmd", CMD_getImgSize },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", false },
                };
                replyCmd(aSocket, redMsg);
            }
        }

        /*计算机械参数内参矩阵 */ //弃用该指令
        private void doCmd_calcMultiPtsInternalMatrix(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
        }

        /*写入机械参数 */
        private void doCmd_writeMachineParam(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // HighStadiaMode is optional and defaults to false. Every other field below is
            // required, and a missing one throws before the device is written.
            bool aHighStadiaMode = false;
            if (aJsonCmd.ContainsKey("HighStadiaMode"))
                aHighStadiaMode = bool.Parse(aJsonCmd["HighStadiaMode"].ToString());

            string DeviceType = aJsonCmd["DeviceType"].ToString();
            string SN = aJsonCmd["SN"].ToString();
            string Dx = aJsonCmd["Dx"].ToString();
            string Dy = aJsonCmd["Dy"].ToString();
            string Dz = aJsonCmd["Dz"].ToString();
            string Wx = aJsonCmd["Wx"].ToString();
            string Wy = aJsonCmd["Wy"].ToString();
            string Wz = aJsonCmd["Wz"].ToString();
            string Cam2LaserDis = aJsonCmd["Cam2LaserDis"].ToString();
            string MidZ = aJsonCmd["MidZ"].ToString();
            string MinZ = aJsonCmd["MinZ"].ToString();
            string MaxZ = aJsonCmd["MaxZ"].ToString();
            string MidView = aJsonCmd["MidView"].ToString();
            string MinView = aJsonCmd["MinView"].ToString();
            string MaxView = aJsonCmd["MaxView"].ToString();

            // The fields are joined in a fixed order, each followed by "/", so the string ends
            // with a slash, e.g. "DeviceType/SN/Dx/.../MaxView/". Values are passed on as text
            // without numeric checks.
            string aMachineParam = DeviceType + "/" + SN + "/" + Dx + "/" + Dy + "/" + Dz + "/" + Wx + "/" + Wy + "/" + Wz + "/" + Cam2LaserDis + "/" + MidZ + "/" + MinZ + "/" + MaxZ + "/" + MidView + "/" + MinView + "/" + MaxView + "/";
            JObject redMsg = new JObject {
                { "Cmd", CMD_writeMachineParam },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };
            // Result reports what setDeviceInfo returned. The log shows the whole parameter string
            // on success and the failure text otherwise.
            bool ret = TLaserSystemRef.setDeviceInfo(aMachineParam, aHighStadiaMode, aRobotIdx);
            redMsg.Add("Result", ret);

            TLogView.log(TLogLevel.INFO, "写入设备信息：" + (ret ? aMachineParam : "失败"));
            replyCmd(aSocket, redMsg);
        }

        /*设置激光器工作参数 */
        private void doCmd_setDutyCycle(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            int aDutyCycle = int.Parse(aJsonCmd["DutyCycle"].ToString());

            // The duty cycle is clamped to 0..100: 150 becomes 100 and -5 becomes 0.
            aDutyCycle = Math.Min(aDutyCycle, 100);
            aDutyCycle = Math.Max(0, aDutyCycle);
            // The clamped value is stored in userConfig before it is sent, so start_WeldTrack and
            // the other laser-open calls reuse it.
            userConfig.laserDutyCycle[aRobotIdx] = aDutyCycle;

            // Frequency is taken unchanged from the config. The reply's Result is fixed at true
            // whatever the device call did.
            TLaserSystemRef.setDutyCycle((int)userConfig.laserFrequency[aRobotIdx], (int)userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);

            JObject redMsg = new JObject {
                { "Cmd", CMD_setDutyCycle },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true }
            };
            replyCmd(aSocket, redMsg);
        }

        /*设置当前模型编号 */
        private void doCmd_setCurrentModelId(Socket aSocket, JObject aJsonCmd)
        {
            // An open model editor is forced to close before the id is even parsed, so it closes
            // even when the id turns out to be invalid.
            if (forceExitModelEditFrm != null)
            {
                forceExitModelEditFrm();
            }

            int aModelId = int.Parse(aJsonCmd["ModelId"].ToString());

            JObject redMsg = new JObject {
                { "Cmd", CMD_setCurrentModelId },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
            };

            // Valid ids are 1 to 10 inclusive. For example, 0 or 11 leaves the current model
            // unchanged and returns Result false. The requested ModelId is echoed in both cases.
            if (aModelId >= 1 && aModelId <= 10)
            {
                modelLibrary.setCurrentModel(aModelId);

                redMsg.Add("ModelId", int.Parse(aJsonCmd["ModelId"].ToString()));
                redMsg.Add("Result", true);
            }
            else
            {
                redMsg.Add("ModelId", int.Parse(aJsonCmd["ModelId"].ToString()));
                redMsg.Add("Result", false);
            }

            replyCmd(aSocket, redMsg);
        }

        /*获取相机坐标 */
        private void doCmd_getCamPos(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TDetectRes detectRes = VisionSystem.getCurDetectRes(aRobotIdx, false);

            JObject redMsg = new JObject {
                { "Cmd", CMD_getCamPos },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };
            // Camera coordinates need only an image point, unlike request_WeldPos, which also
            // needs a TCP result.
            if (detectRes.isHaveImgPos)
            {
                redMsg.Add("Result", true);
                redMsg.Add("X", detectRes.mCameraWeld.x);
                redMsg.Add("Y", detectRes.mCameraWeld.y);
                redMsg.Add("Z", detectRes.mCameraWeld.z);
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);
        }

        /*获取多条焊缝信息 焊缝点相机坐标 */
        private void doCmd_getMultiWeldPtsCamPos(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TDetectRes detectRes = VisionSystem.getCurDetectRes(aRobotIdx, false);

            JObject redMsg = new JObject {
                { "Cmd", CMD_getMultiWeldPtsCamPos },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };

            JArray jArrPts = new JArray();
            // Each point's coordinates are truncated to int before conversion, so (123.7, 45.2) is
            // converted as pixel (123, 45). The results go into "CamPoints" in list order.
            if (detectRes.isHaveImgPos && detectRes.mMultiPtsWeld.Count > 0)
            {
                redMsg.Add("Result", true);
                foreach (PointF pt in detectRes.mMultiPtsWeld)
                {
                    // Each weld image point goes to the camera frame the same way frmVisionView maps it.
                    Point3D camPt = VisionSystem.Img2Camera((int)pt.X, (int)pt.Y, aRobotIdx);
                    JObject cpt = new JObject {
                        { "X", camPt.x },
                        { "Y", camPt.y },
                        { "Z", camPt.z },
                    };
                    jArrPts.Add(cpt);
                }
                redMsg["CamPoints"] = jArrPts;
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);
        }

        /*获取多条焊缝信息 焊缝角度 */
        private void doCmd_getMultiWeldPtsAngle(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TDetectRes detectRes = VisionSystem.getCurDetectRes(aRobotIdx, false);

            JObject redMsg = new JObject {
                { "Cmd", CMD_getMultiWeldPtsAngle },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };

            JArray jArrPts = new JArray();
            // This is gated on the angle list being non-empty, not on the point list. Each angle
            // is wrapped as {"angle": value} in "CamAngles".
            if (detectRes.isHaveImgPos && detectRes.mMultiPtsAngle.Count > 0)
            {
                redMsg.Add("Result", true);
                foreach (double ang in detectRes.mMultiPtsAngle)
                {
                    JObject cpt = new JObject {
                        { "angle", ang },
                    };
                    jArrPts.Add(cpt);
                }
                redMsg["CamAngles"] = jArrPts;
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);
        }

        /*获取传感器状态 */
        private void doCmd_getSensorStatus(System.Net.Sockets.Socket aSocket, JObject aJsonCmd)
        {
            JObject redMsg = new JObject {
                { "Cmd", CMD_getSensorStatus },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };
            // A single validity flag covers all three readings; when it is false, none of them is
            // sent.
            if (runningConfig.sensorStatus.dataIsValid)
            {
                redMsg.Add("Result", true);
                redMsg.Add("Temperature", runningConfig.sensorStatus.temperatureSensorVal);
                redMsg.Add("Humidity", runningConfig.sensorStatus.humiditySensorVal);
                redMsg.Add("HallStatus", runningConfig.sensorStatus.hallSensorStatus);
            }
            else
            {
                redMsg.Add("Result", false);
            }
            replyCmd(aSocket, redMsg);
        }

        /*获取当前模型类型 */
        void doCmd_getCurModelType(Socket aSocket, JObject aJsonCmd)
        {
            JObject jsonMsg = new JObject {
                { "Cmd", CMD_getCurModelType },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
            };
            TWeldType curModelType = modelLibrary.getCurrentModel().modelType;
            // The type counts as valid only when its enum value lies between WELD_TYPE_OVERLAP and
            // WELD_TYPE_T inclusive, by underlying order. Its numeric value is what goes out as
            // CurModelType.
            if (curModelType > TWeldType.WELD_TYPE_T || curModelType < TWeldType.WELD_TYPE_OVERLAP)
            {
                jsonMsg.Add("Result", false);
            }
            else
            {
                jsonMsg.Add("CurModelType", (int)curModelType);
                jsonMsg.Add("Result", true);
            }
            replyCmd(aSocket, jsonMsg);
        }

        /*开始攒点云 */
        void doCmd_beginCollectCloud(Socket aSocket, JObject aJsonCmd ,int aRobotIdx)
        {
            TLogView.log(TLogLevel.INFO, "收到开始飞行寻位的指令");
            /*保证攒点云的时候，有激光器*/
            if (!TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                // The laser is opened, followed by the 200 ms wait, only when it is off; an
                // already-lit laser is used as it is.
                TLaserSystemRef.openDeviceLaser(userConfig.comPortName[aRobotIdx], (int)userConfig.laserFrequency[aRobotIdx] , (int)userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);
                Thread.Sleep(200);
            }

            /*关闭检测线程，保证相机只运行一次（ PCT 状态）即可 */
            VisionSystem.setDetectThreadPause(true, aRobotIdx);
            /*没有特别攒点云的调试目录组织*/
            createDebugMsgDirFly();
            /*关闭 PCT 动态显示，避免访问共享内存热点*/
            setPointCloudDbgEnable(false);

            /*默认*/

            TScanPointCloudRef ScanSta = new TScanPointCloudRef
            {
                mMaxBuffSize = scanCloudMaxCacheSize,
                mRowsDownSamplingSize = 3,
                mMinRobotMoveDis = 0.1f,
                mNeedCalcSegmentEndPoint = runningConfig.needCalcSegmentPoints,
                mMaxSegmentLen = runningConfig.maxSegmentLen,
                mMinSegmentLen = runningConfig.minSegmentLen,
                mNeeedDetectWeld = false,
                mIsPointCloudReconstuction = false,
                mUseFastAlg = runningConfig.useFastAlg
            };

            // The device info string is checked for a hardware model tag, which raises row
            // downsampling from 3 to 5.
            string hardwareInfo = TLaserSystemRef.getDeviceInfo(false, aRobotIdx);
            /*硬件参数设置，根据相机硬件型号区分降采样行数*/
            if (hardwareInfo.Contains("BCW600P"))
            {
                ScanSta.mRowsDownSamplingSize = 5;
            }

            /*下列参数会根据具体情况重写*/
            if (aJsonCmd.ContainsKey("ScanWeldType"))
            {
                /*大线扫设计，焊缝分割的条件是：通过焊缝分割得到的点云的X、Y 范围要大于设置的值。
                 * 否则程序会认为点云中不存在焊缝。*/
                int aScanMode = int.Parse(aJsonCmd["ScanWeldType"].ToString());
                // Only ScanWeldType 0 changes anything: it turns weld detection on and sets the
                // scan weld type. Any other value leaves detection off.
                if (aScanMode == 0)
                {
                    ScanSta.mNeeedDetectWeld = true;
                    /*表明使用的标志点的类型，用于激光转换和激光坐标的删选*/
                    ScanSta.mScanWeldType = TWeldTypeRef.WELD_TYPE_DLINESCAN;
                }
            }

            if (aJsonCmd.ContainsKey("PointCloudReconstruction"))
            {
                int aPointCloudReconstruction = int.Parse(aJsonCmd["PointCloudReconstruction"].ToString());
                // Reconstruction mode 1 overrides the defaults with buffer 50, row downsampling 8,
                // minimum robot move 2.0, segment lengths 5 to 80 and end-point calculation on. It
                // is applied after the hardware check, so its row value of 8 replaces a 5 set
                // there.
                if (aPointCloudReconstruction == 1)
                {
                    /*标定数据，设置为1，避免漏掉状态值，影响标定精度*/
                    ScanSta.mNeedCalcSegmentEndPoint = true;

                    ScanSta.mMaxSegmentLen = 80.0f;
                    ScanSta.mMinSegmentLen = 5.0f;

                    ScanSta.mMaxBuffSize = 50;
                    ScanSta.mRowsDownSamplingSize = 8;
                    ScanSta.mMinRobotMoveDis = 2.0f;
                    ScanSta.mIsPointCloudReconstuction = true;
                }
            }

            // Collection starts before the reply is sent. The reply copies the Id token as is and
            // always reports true.
            PointCloudRef.beginCollectCloud(ScanSta, aRobotIdx);
            JObject redMsg = new JObject
            {
                ["Cmd"] = CMD_beginCollectCloud,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = true
            };
            replyCmd(aSocket, redMsg);
        }

        #endregion
    }
}
