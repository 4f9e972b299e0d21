/*
 * Handles JSON socket commands that drive per-robot hardware through the shared subsystems on
 * Common: laser, camera, auto-calibration, hand-eye calibration, point-cloud groove scanning and
 * timestamp correction. Each handler reads optional fields from the command and acts on the robot
 * chosen by aRobotIdx. It answers through replyCmd with an object that echoes Cmd and Id and
 * carries a Result flag. The weld-feature handlers share and change
 * Common.runningConfig.deviceParam.stadiaMode. startWeldFeatureScan moves it to the break-away
 * model, stopWeldFeatureScan ends collection, and returnSingleFeature reads the result and moves
 * the mode back to the scan model. Calibration runs as start scan, end scan, then calc matrix.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Sockets;

using valreVo;
using Newtonsoft.Json.Linq;
using ManageCpp;

namespace EvneTo
{
    partial class TAgreementMelriNex
    {
        /// <summary>
        /// Turns the laser on for the robot, then starts the precise auto-calibration scan. In
        /// FlySeek mode gamma is forced to 25, and the laser is opened at duty value 100 or, if
        /// already on, set in place with setDutyCycle(10000, 100). In every other mode the laser is
        /// opened with the duty cycle from userConfig. The reply is always true, since nothing here
        /// checks whether the laser or scan calls worked. endGetAutoCaliData undoes the laser and
        /// camera changes.
        /// </summary>
        private void doCmd_startScanAXBCaliData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_startScanAXBCaliData");
            // The Id text goes through int.Parse, so an Id that is not an integer throws before
            // any reply is sent.
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_startScanAXBCaliData},
                {"Id", int.Parse(aJsonCmd["Id"].ToString())}
            };
            if (Common.runningConfig.deviceParam.stadiaMode == TStadiaMode.FlySeekStadia)
            {
                Common.VisionSystem.setGamma(25, aRobotIdx);
                // Opening is skipped when the laser is already on, so a running laser only has its
                // duty cycle adjusted.
                if (!TLaserSystemRef.isLaserOn(aRobotIdx))
                {
                    TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx], (int)Common.userConfig.laserFrequency[aRobotIdx], 100, aRobotIdx);
                }
                else
                {
                    TLaserSystemRef.setDutyCycle(10000, 100, aRobotIdx);
                }
            }
            else
            {
                TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx], (int)Common.userConfig.laserFrequency[aRobotIdx], (int)Common.userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);
            }
            // The scan starts only after the laser branch has run, so it always begins with the
            // laser opened or reconfigured.
            Common.AutoCaliSystem.startPreciseScan(aRobotIdx);
            replyJson.Add("Result", true);
            replyCmd(aSocket, replyJson);
        }
        /// <summary>
        /// Ends the scan begun by startScanAXBCaliData and replies under the CMD_endScanAXBCaliData
        /// code, always with Result true.
        /// </summary>
        private void doCmd_endGetAutoCaliData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_endScanAXBCaliData");
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_endScanAXBCaliData},
                {"Id", int.Parse(aJsonCmd["Id"].ToString())}
            };
            bool isAbnormalStop = false;
            // AbnormalStop is passed on to endPreciseScan, which gets the flag together with the
            // robot index.
            if (aJsonCmd.ContainsKey("AbnormalStop"))
            {
                // The flag is set only when the token text is "true", ignoring case. A missing key
                // means a normal stop.
                if (string.Equals(aJsonCmd["AbnormalStop"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                {
                    isAbnormalStop = true;
                }
            }
            // The laser is closed before the scan is ended. Gain and gamma are then reloaded from
            // cameraConfig, which replaces the gamma of 25 that the start handler sets in FlySeek
            // mode.
            TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            Common.AutoCaliSystem.endPreciseScan(aRobotIdx, isAbnormalStop);
            Common.VisionSystem.setGain(Common.userConfig.cameraConfig[aRobotIdx].gain, aRobotIdx);
            Common.VisionSystem.setGamma(Common.userConfig.cameraConfig[aRobotIdx].gamma, aRobotIdx);
            replyJson.Add("Result", true);
            replyCmd(aSocket, replyJson);
        }
        /// <summary>
        /// Asks the auto-calibration system for the hand-eye matrix computed from the scanned data
        /// and returns it.
        /// </summary>
        private void doCmd_calcAXBCaliMatrix(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_calcAXBCaliMatrix");
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_calcAXBCaliMatrix},
                {"Id", int.Parse(aJsonCmd["Id"].ToString())}
            };
            // The error threshold given to calcAXBAutoCaliMatrix is 1.5 by default and widens to
            // 5.0 in FlySeek mode.
            float errorThreshold = 1.5f;
            if (Common.runningConfig.deviceParam.stadiaMode == TStadiaMode.FlySeekStadia)
            {
                errorThreshold = 5.0f;
            }
            List<double> AXBCaliMat = Common.AutoCaliSystem.calcAXBAutoCaliMatrix(errorThreshold, aRobotIdx);
            // Only a result of exactly 16 values is treated as success and sent as HandEyeMatrix.
            // Any other count, empty included, gives Result false and no array.
            if (AXBCaliMat.Count == 16)
            {
                JArray jaryHandEyeMatrix = new JArray();
                foreach (var item in AXBCaliMat)
                {
                    jaryHandEyeMatrix.Add(item);
                }
                replyJson.Add("HandEyeMatrix", jaryHandEyeMatrix);
                replyJson.Add("Result", true);
            }
            else
            {
                replyJson.Add("Result", false);
            }
            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Returns the stored hand-eye matrix for a stadia mode. StadiaMode is an optional integer
        /// cast straight to TStadiaMode, and it defaults to ScanStadia.
        /// </summary>
        private void doCmd_getCaliMatrix(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_getHandEyeMatrix");
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_getHandEyeMatrix},
                {"Id", int.Parse(aJsonCmd["Id"].ToString())}
            };
            // 获取图像源
            TStadiaMode curStadiaMode = TStadiaMode.ScanStadia;
            if (aJsonCmd.ContainsKey("StadiaMode"))
                curStadiaMode = (TStadiaMode)int.Parse(string.Format("{0}", aJsonCmd["StadiaMode"]));
            List<double> HandEyeMat = Common.CalibrateSystem.getHandEyeMatrix(curStadiaMode, aRobotIdx);
            // Any non-empty list counts as success and is copied out whatever its length, unlike
            // calcAXBCaliMatrix, which requires 16 values.
            if (HandEyeMat.Count == 0)
            {
                replyJson.Add("Result", false);
            }
            else
            {
                replyJson.Add("Result", true);

                JArray jaryHandEyeMatrix = new JArray();
                foreach (var item in HandEyeMat)
                {
                    jaryHandEyeMatrix.Add(item);
                }
                replyJson.Add("HandEyeMatrix", jaryHandEyeMatrix);
            }
            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Prepares and starts a groove/feature point-cloud scan. The reply is built with Result
        /// false and Id copied as the raw token. Every early return sends that false reply, and
        /// only a full pass through the checks sets it true.
        /// </summary>
        private async void doCmd_startWeldFeatureScan(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_startWeldFeatureScan");
            JObject replyJson = new JObject
            {
                ["Cmd"] = CMD_startWeldFeatureScan,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false,
            };
            if (!aJsonCmd.ContainsKey("WeldType"))
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            // 坡口类型
            TWeldType curWeldFeatureType = (TWeldType)int.Parse(string.Format("{0}", aJsonCmd["WeldType"]));
            // Both detections default to on when their keys are absent. bool.Parse accepts "true"
            // or "false" in any case, so a JSON boolean rendered as "True" parses. If both end up
            // false, the handler logs a warning and replies false.
            bool needDetectGroove = true;
            bool needDetectNonWeldableSegment = true;
            if (aJsonCmd.ContainsKey("DetectGroove"))
            {
                needDetectGroove = bool.Parse(string.Format("{0}", aJsonCmd["DetectGroove"]));
            }
            if (aJsonCmd.ContainsKey("DetectNonWeldableSegment"))
            {
                needDetectNonWeldableSegment = bool.Parse(string.Format("{0}", aJsonCmd["DetectNonWeldableSegment"]));
            }
            if (needDetectGroove == false && needDetectNonWeldableSegment == false)
            {
                TLogView.log(TLogLevel.warning, "无需识别凸台和坡口，退出");
                replyCmd(aSocket, replyJson);
                return;
            }

            //先换模型
            if (Common.runningConfig.deviceParam.stadiaMode != TStadiaMode.BreakAwayStadia)
            {
                Common.runningConfig.deviceParam.stadiaMode = TStadiaMode.BreakAwayStadia;
                Common.CalibrateSystem.changeDeviceModel(THandEyeMatrixTypeRef.BreakAwayHandEye, aRobotIdx);
                Parallel.For(0, Common.userConfig.maxDeviceNum, (i) =>
                {
                    Common.VisionSystem.clearReconnectCameraSlot(i);
                });
                await baseFunc.connectCamera(TStadiaMode.BreakAwayStadia);
                Parallel.For(0, Common.userConfig.maxDeviceNum, (i) =>
                   {
                       Common.VisionSystem.setReconnectCameraSlot(baseFunc.reconnectCamera, i);
                   });
            }
            // When the laser has to be opened, the thread sleeps 200 ms afterward before exposure
            // or scanning continues.
            if (!TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx], (int)Common.userConfig.laserFrequency[aRobotIdx], (int)Common.userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);
                Thread.Sleep(200);
            }

            // Auto exposure runs only when mNeedCameraImgRtcStamp is set. It uses the groove
            // exposure target, a fixed tolerance of 2.0 and the configured threshold.
            if (Common.userConfig.mNeedCameraImgRtcStamp == true)
            {
                TAutoExposureParams autoExposureParams = new TAutoExposureParams(Common.userConfig.mGrooveAutoExposureVal, 2.0f, Common.userConfig.thresholdOfAutoExposure);
                await doAutoExposure(aRobotIdx, autoExposureParams);
            }
            // Detection is paused and point-cloud debug output is turned off for the scan.
            // stopWeldFeatureScan turns both back on.
            Common.VisionSystem.setDetectThreadPause(true, aRobotIdx);
            Common.setPointCloudDbgEnable(false);
            //开始扫描
            TScanPointCloudRef scanParam = new TScanPointCloudRef
            {
                mMaxBuffSize = 100,
                mRowsDownSamplingSize = 2,
                mMinRobotMoveDis = 0.1f,  //单位：m
                mIsGrooveScan = true,

                mGrooveDetectParamRef =
                    {
                        mNeedDetectGroove = needDetectGroove,
                        mNeedDetectNonWeldableSegment = needDetectNonWeldableSegment,
                        mForceThicknessCut = Common.userConfig.mForceThicknessCut,
                        mMaxFeatureMissingDis = Common.userConfig.mMaxFeatureMissingDis,
                        mUsePointCloudSegAlg = Common.userConfig.mUsePointCloudSegAlg
                    }
            };
            // The GrooveAuxPnt checks come after the model switch, laser, exposure and detection
            // pause. A false reply from here on leaves those changes in place.
            if (!aJsonCmd.ContainsKey("GrooveAuxPnt"))
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            JObject J_Pos = (JObject)aJsonCmd["GrooveAuxPnt"];
            // The object needs FlangeLocEuler, SectionPnts, startPnt and endPnt. If any is
            // missing, the handler replies false.
            if (J_Pos == null || !(J_Pos.ContainsKey("FlangeLocEuler") && J_Pos.ContainsKey("SectionPnts") && J_Pos.ContainsKey("startPnt")) || !J_Pos.ContainsKey("endPnt"))
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            Point3D loc = new Point3D();
            Point3D euler = new Point3D();
            JObject tmpJson = (JObject)J_Pos["FlangeLocEuler"];
            if (!getPoint3DFromJson(tmpJson, "loc", ref loc))
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            if (!getPoint3DFromJson(tmpJson, "euler", ref euler))
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            // The flange pose is built from loc x, y, z followed by euler x, y, z.
            scanParam.mGrooveDetectParamRef.mFlange = new Point6D(loc.x, loc.y, loc.z, euler.x, euler.y, euler.z);

            JArray ptArray = (JArray)J_Pos["SectionPnts"];
            // SectionPnts must hold exactly four entries. Each entry is read as [x, y, z] by
            // index, and the explicit double casts throw on entries that are not numbers.
            if (ptArray.Count != 4)
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            // The start and end points are written by ref straight into the detect parameters. A
            // failed read returns before collection begins.
            if (!getPoint3DFromJson(J_Pos, "startPnt", ref scanParam.mGrooveDetectParamRef.mStartPt))
            {
                replyCmd(aSocket, replyJson);
                return;
            }
            if (!getPoint3DFromJson(J_Pos, "endPnt", ref scanParam.mGrooveDetectParamRef.mEndPt))
            {
                replyCmd(aSocket, replyJson);
                return;
            }

            // The four section points map in order to mA, mB, mC and mD.
            scanParam.mGrooveDetectParamRef.mA.x = (double)ptArray[0][0];
            scanParam.mGrooveDetectParamRef.mA.y = (double)ptArray[0][1];
            scanParam.mGrooveDetectParamRef.mA.z = (double)ptArray[0][2];

            scanParam.mGrooveDetectParamRef.mB.x = (double)ptArray[1][0];
            scanParam.mGrooveDetectParamRef.mB.y = (double)ptArray[1][1];
            scanParam.mGrooveDetectParamRef.mB.z = (double)ptArray[1][2];

            scanParam.mGrooveDetectParamRef.mC.x = (double)ptArray[2][0];
            scanParam.mGrooveDetectParamRef.mC.y = (double)ptArray[2][1];
            scanParam.mGrooveDetectParamRef.mC.z = (double)ptArray[2][2];

            scanParam.mGrooveDetectParamRef.mD.x = (double)ptArray[3][0];
            scanParam.mGrooveDetectParamRef.mD.y = (double)ptArray[3][1];
            scanParam.mGrooveDetectParamRef.mD.z = (double)ptArray[3][2];

            scanParam.mGrooveDetectParamRef.mGrooveType = (int)curWeldFeatureType;

            // Collection begins only once every field has been validated. Result is then set true.
            Common.PointCloudRef.beginCollectCloud(scanParam, aRobotIdx);
            replyJson["Result"] = true;
            replyCmd(aSocket, replyJson);
        }
        /// <summary>
        /// Ends the groove scan. It closes the laser, restores gain and gamma from cameraConfig,
        /// and stops point-cloud collection with both flags true. It then turns debug output back
        /// on and resumes detection. The reply is always true.
        /// </summary>
        private async void doCmd_stopWeldFeatureScan(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_stopWeldFeatureScan");
            if (TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            }
            Common.VisionSystem.setGain(Common.userConfig.cameraConfig[aRobotIdx].gain, aRobotIdx);
            Common.VisionSystem.setGamma(Common.userConfig.cameraConfig[aRobotIdx].gamma, aRobotIdx);
            Common.PointCloudRef.stopCollectCloud(aRobotIdx, true, true);

            TLaserSystemRef.closeDeviceLaser(aRobotIdx);

            Common.setPointCloudDbgEnable(true);
            Common.VisionSystem.setDetectThreadPause(false, aRobotIdx);

            JObject replyJson = new JObject
            {
                ["Cmd"] = CMD_stopWeldFeatureScan,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = true,

            };
            replyCmd(aSocket, replyJson);
        }
        /// <summary>
        /// Reports the groove scan result and then switches the device back to the scan model.
        /// </summary>
        private async void doCmd_returnSingleFeature(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.info, "receive CMD_returnRes");

            JObject replyJson = new JObject
            {
                ["Cmd"] = CMD_returnRes,
                ["Id"] = aJsonCmd["Id"],
            };
            TScanGrooveRef detectRes = Common.PointCloudRef.getScanGrooveRes(aRobotIdx);
            // Result mirrors mIsHaveRes. ResDir is added only when a result exists.
            replyJson["Result"] = detectRes.mIsHaveRes;
            if (detectRes.mIsHaveRes)
            {
                replyJson.Add("ResDir", detectRes.mResDir);
            }
            //切换为 AXB 模型
            if (Common.runningConfig.deviceParam.stadiaMode != TStadiaMode.ScanStadia)
            {
                Common.runningConfig.deviceParam.stadiaMode = TStadiaMode.ScanStadia;
                Common.CalibrateSystem.changeDeviceModel(THandEyeMatrixTypeRef.AXBHandEye, aRobotIdx);
                Parallel.For(0, Common.userConfig.maxDeviceNum, (i) =>
                  {
                      Common.VisionSystem.clearReconnectCameraSlot(i);
                  });
                await baseFunc.connectCamera(TStadiaMode.ScanStadia);
                Parallel.For(0, Common.userConfig.maxDeviceNum, (i) =>
                    {
                        Common.VisionSystem.setReconnectCameraSlot(baseFunc.reconnectCamera, i);
                    });
            }
            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Runs camera auto exposure for the robot. The laser is opened first, with a 200 ms wait,
        /// if it is off. Parameters start from the userConfig target, tolerance and threshold.
        /// </summary>
        private async void doCMD_doAutoExposure(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            //先开启线激光
            if (!TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx], (int)Common.userConfig.laserFrequency[aRobotIdx], (int)Common.userConfig.laserDutyCycle[aRobotIdx], aRobotIdx);
                Thread.Sleep(200);
            }
            TAutoExposureParams autoExposureParams = new TAutoExposureParams(Common.userConfig.targetOfAutoExposure, Common.userConfig.toleranceOfAutoExposure, Common.userConfig.thresholdOfAutoExposure);
            bool inputParamFlag = false;
            // Giving any of Target, Tolerance or Threshold sets inputParamFlag and skips the
            // ExposureType presets. For example, {"ExposureType":"AutoCali","Tolerance":2} keeps
            // the config target and uses tolerance 2, not the AutoCali values.
            if (aJsonCmd.ContainsKey("Target"))
            {
                inputParamFlag = true;
                autoExposureParams.mTargetValue = double.Parse(string.Format("{0}", aJsonCmd["Target"]));
            }
            if (aJsonCmd.ContainsKey("Tolerance"))
            {
                inputParamFlag = true;
                autoExposureParams.mToleranceValue = double.Parse(string.Format("{0}", aJsonCmd["Tolerance"]));
            }
            if (aJsonCmd.ContainsKey("Threshold"))
            {
                inputParamFlag = true;
                autoExposureParams.mThresholdValue = int.Parse(string.Format("{0}", aJsonCmd["Threshold"]));
            }

            // With no explicit values, a missing ExposureType means FlySeek, which gives target 6
            // and tolerance 1. AutoCali gives target 12 and tolerance 3. Any other string keeps
            // the config values.
            if (!inputParamFlag)
            {
                string autoExposureType = "FlySeek";
                if (aJsonCmd.ContainsKey("ExposureType"))
                    autoExposureType = string.Format("{0}", aJsonCmd["ExposureType"]);
                switch (autoExposureType)
                {
                    case "FlySeek":
                        autoExposureParams.mTargetValue = 6d;
                        autoExposureParams.mToleranceValue = 1d;
                        break;
                    case "AutoCali":
                        autoExposureParams.mTargetValue = 12d;
                        autoExposureParams.mToleranceValue = 3d;
                        break;
                    default:
                        break;
                }
            }
            bool needAsync = false;
            if (aJsonCmd.ContainsKey("NeedAsync"))
                needAsync = bool.Parse(string.Format("{0}", aJsonCmd["NeedAsync"]));
            // When NeedAsync is true, the exposure task is started but not awaited, so the handler
            // can continue, and reply, before exposure completes.
            if (needAsync)
                doAutoExposure(aRobotIdx, autoExposureParams);
            else
                await doAutoExposure(aRobotIdx, autoExposureParams);

            bool needReturn = false;
            if (aJsonCmd.ContainsKey("NeedReturn"))
                needReturn = bool.Parse(string.Format("{0}", aJsonCmd["NeedReturn"]));
            // No reply is sent unless NeedReturn is true, and it defaults to false. Id is parsed
            // only on the path that sends a reply.
            if (needReturn == false)
                return;
            JObject replyJson = new JObject
                {
                    {"Cmd", CMD_doAutoExposure},
                    {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                    {"Result", true}
                };

            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Switches the stadia mode, ScanStadia by default, through baseFunc.switchHighLowStadia
        /// with false as its second argument. The awaited result is reported as Result.
        /// </summary>
        private async void doCMD_switchHighLowStadia(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TStadiaMode stadiaMode = TStadiaMode.ScanStadia;
            if (aJsonCmd.ContainsKey("StadiaMode"))
                stadiaMode = (TStadiaMode)int.Parse(string.Format("{0}", aJsonCmd["StadiaMode"]));

            bool res;
            res = await baseFunc.switchHighLowStadia(stadiaMode, false, aRobotIdx);

            JObject replyJson = new JObject
            {
                {"Cmd", CMD_switchHighLowStadia},
                {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                {"Result", res}
            };

            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Applies each illumination key that is present, independently and in order. Result is
        /// true when at least one key was present, whatever the setters do. The values go only to
        /// the hardware and are not stored in cameraConfig. Handlers that restore gain and gamma
        /// from cameraConfig, such as endGetAutoCaliData and stopWeldFeatureScan, therefore replace
        /// any CameraGain or CameraGamma set here.
        /// </summary>
        private void doCMD_setIlluminationParams(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            bool anySuccess = false;
            //光源亮度
            if (aJsonCmd.TryGetValue("LaserBrightness", out JToken tempValue))
            {
                anySuccess = true;
                // Brightness goes to setDutyCycle with 10000 as the first argument, the same form
                // the FlySeek calibration start uses.
                TLaserSystemRef.setDutyCycle(10000, tempValue.Value<int>(), aRobotIdx);
            }
            //相机绝对时间
            if (aJsonCmd.TryGetValue("CameraAbsExposureTime", out tempValue))
            {
                anySuccess = true;
                Common.VisionSystem.setAbsExposureTime(tempValue.Value<int>(), aRobotIdx);
            }
            //相机曝光时间
            if (aJsonCmd.TryGetValue("CameraExposureTime", out tempValue))
            {
                anySuccess = true;
                Common.VisionSystem.setExposureTime(tempValue.Value<int>(), aRobotIdx);
            }
            //相机增益
            if (aJsonCmd.TryGetValue("CameraGain", out tempValue))
            {
                anySuccess = true;
                Common.VisionSystem.setGain(tempValue.Value<int>(), aRobotIdx);
            }
            //相机Gamma
            if (aJsonCmd.TryGetValue("CameraGamma", out tempValue))
            {
                anySuccess = true;
                Common.VisionSystem.setGamma(tempValue.Value<int>(), aRobotIdx);
            }
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_setIlluminationParams},
                {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                {"Result", anySuccess}
            };

            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Sets the camera for an illumination level. The values are written into cameraConfig
        /// first and then applied, so later restores from cameraConfig keep them. Any integer not
        /// in TWeldIlluminationLevel falls to the default branch. A missing key sends Result false
        /// and changes nothing.
        /// </summary>
        private void doCMD_setIlluminationLevel(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            bool isSuccess = false;
            //光源模式
            if (aJsonCmd.TryGetValue("IlluminationLevel", out JToken tempValue))
            {
                isSuccess = true;
                switch (tempValue.Value<int>())
                {
                    case (int)TWeldIlluminationLevel.Low:
                        Common.userConfig.cameraConfig[aRobotIdx].exposureTime = 10;
                        Common.userConfig.cameraConfig[aRobotIdx].gain = 15;
                        Common.userConfig.cameraConfig[aRobotIdx].gamma = 25;
                        break;
                    case (int)TWeldIlluminationLevel.Medium:
                        Common.userConfig.cameraConfig[aRobotIdx].exposureTime = 10;
                        Common.userConfig.cameraConfig[aRobotIdx].gain = 15;
                        Common.userConfig.cameraConfig[aRobotIdx].gamma = 25;
                        break;
                    case (int)TWeldIlluminationLevel.High:
                        Common.userConfig.cameraConfig[aRobotIdx].exposureTime = 10;
                        Common.userConfig.cameraConfig[aRobotIdx].gain = 15;
                        Common.userConfig.cameraConfig[aRobotIdx].gamma = 25;
                        break;
                    default:
                        Common.userConfig.cameraConfig[aRobotIdx].exposureTime = 10;
                        Common.userConfig.cameraConfig[aRobotIdx].gain = 15;
                        Common.userConfig.cameraConfig[aRobotIdx].gamma = 25;
                        break;
                }
                // Exposure, gain and gamma are applied in that order from the values just stored.
                Common.VisionSystem.setExposureTime(Common.userConfig.cameraConfig[aRobotIdx].exposureTime, aRobotIdx);
                Common.VisionSystem.setGain(Common.userConfig.cameraConfig[aRobotIdx].gain, aRobotIdx);
                Common.VisionSystem.setGamma(Common.userConfig.cameraConfig[aRobotIdx].gamma, aRobotIdx);
            }

            JObject replyJson = new JObject
            {
                {"Cmd", CMD_setIlluminationLevel},
                {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                {"Result", isSuccess}
            };

            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Sets GigE camera parameters when present. uint.Parse rejects negative or non-integer
        /// text. Result is always true, including when neither key is given.
        /// </summary>
        private void doCmd_SetCameraParam(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            if (aJsonCmd.ContainsKey("GevSCPD"))
            {
                uint gevSCPD = uint.Parse(aJsonCmd["GevSCPD"].ToString());
                Common.VisionSystem.setGevSCPD(gevSCPD, aRobotIdx);
            }
            if (aJsonCmd.ContainsKey("GevHeartbeatTimeout"))
            {
                uint gevHeartbeatTimeout = uint.Parse(aJsonCmd["GevHeartbeatTimeout"].ToString());
                Common.VisionSystem.setGevHeartbeatTimeout(gevHeartbeatTimeout, aRobotIdx);
            }

            JObject replyJson = new JObject
            {
                {"Cmd", CMD_SetCameraParam},
                {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                {"Result", true}
            };
            replyCmd(aSocket, replyJson);
        }

        private void doCmd_BeginCorrectTimeStampOffset(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // All six position and direction keys are required. If any is missing, the handler
            // replies false without starting the correction.
            if (!aJsonCmd.ContainsKey("X") || !aJsonCmd.ContainsKey("Y") || !aJsonCmd.ContainsKey("Z")
                || !aJsonCmd.ContainsKey("DirectionX") || !aJsonCmd.ContainsKey("DirectionY") || !aJsonCmd.ContainsKey("DirectionZ"))
            {
                JObject errorJson = new JObject
                {
                    {"Cmd", CMD_BeginCorrectTimeStampOffset},
                    {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                    {"Result", false}
                };
                replyCmd(aSocket, errorJson);
                return;
            }

            // Each value is formatted to text and parsed as a double. pos holds X, Y and Z, and
            // headDir holds the direction components.
            Point3D pos = new Point3D(double.Parse(string.Format("{0}", aJsonCmd["X"])), double.Parse(string.Format("{0}", aJsonCmd["Y"])), double.Parse(string.Format("{0}", aJsonCmd["Z"])));
            Point3D headDir = new Point3D(double.Parse(string.Format("{0}", aJsonCmd["DirectionX"])), double.Parse(string.Format("{0}", aJsonCmd["DirectionY"])), double.Parse(string.Format("{0}", aJsonCmd["DirectionZ"])));
            TTimeStampCorrectionSystemRef.beginTimeStampCorrection(pos, headDir, aRobotIdx);
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_BeginCorrectTimeStampOffset},
                {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                {"Result", true}
            };
            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Starts scanning one set of correction data and reports the boolean that call returns.
        /// Unlike beginTimeStampCorrection, this call takes no robot index.
        /// </summary>
        private void doCmd_StartScanCorrectionData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            bool isStart = TTimeStampCorrectionSystemRef.startScanOneCorrectionData();
            JObject replyJson = new JObject
            {
                {"Cmd", CMD_StartScanCorrectionData},
                {"Id",  int.Parse(aJsonCmd["Id"].ToString())},
                {"Result", isStart}
            };
            replyCmd(aSocket, replyJson);
            return;
        }
    }
}
