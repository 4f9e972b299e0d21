/*
 * Handles JSON commands arriving over a socket for one robot index: timestamp-correction scans,
 * point-cloud display, hand-eye calibration, application shutdown, device read tests and the 600P
 * rough-locate session. Each handler checks the fields it needs and calls a shared subsystem held
 * in Common or a class reference. It answers through replyCmd with the command name, the request's
 * Id and a Result flag, plus any data fields. Rough locate is a pair of calls: the start handler
 * turns the laser on, pauses detection and begins collecting the cloud, and the end handler closes
 * the laser, restores the camera gain and gamma, stops collection and resumes detection.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using Newtonsoft.Json.Linq;

using valreVo;

using ManageCpp;
using EvneTo.Properties;


namespace EvneTo
{
    partial class TAgreementMelriNex
    {
        /// <summary>
        /// Requires both Speed and IsSpeedValid; if either is missing, it replies Result false
        /// without touching the correction system.
        /// </summary>
        private void doCmd_EndScanCorrectionData(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            if(!aJsonCmd.ContainsKey("Speed"))
            {
                replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_EndScanCorrectionData },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", false }
                        });
                return;
            }

            if (!aJsonCmd.ContainsKey("IsSpeedValid"))
            {
                replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_EndScanCorrectionData },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", false }
                        });
                return;
            }

            // The Speed field is parsed as a float and IsSpeedValid as a bool, from their string
            // forms; a value that fails to parse throws rather than replying false.
            bool result = TTimeStampCorrectionSystemRef.endScanOneCorrectionData(float.Parse(aJsonCmd["Speed"] + ""), bool.Parse(aJsonCmd["IsSpeedValid"] + ""));
            // Result mirrors whatever the correction system reports for closing this scan.
            replyCmd(aSocket, new JObject
                                    {
                                        { "Cmd", TAgreementMelriNex.CMD_EndScanCorrectionData },
                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                        { "Result", result }
                                    });
        }

        private void doCmd_StartScanValidationData(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // No fields beyond Id are read; the reply carries only the success flag of starting
            // the validation scan.
            bool result = TTimeStampCorrectionSystemRef.startScanValidationData();
            replyCmd(aSocket, new JObject
                                    {
                                        { "Cmd", TAgreementMelriNex.CMD_StartScanValidationData },
                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                        { "Result", result }
                                    });
        }

        private void doCmd_EndScanValidationData(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Same field checks as the correction-scan end: Speed and IsSpeedValid must both be
            // present, otherwise Result false.
            if (!aJsonCmd.ContainsKey("Speed"))
            {
                replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_EndScanValidationData },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", false }
                        });
                return;
            }

            if (!aJsonCmd.ContainsKey("IsSpeedValid"))
            {
                replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_EndScanValidationData },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", false }
                        });
                return;
            }

            // The parsed speed and validity are passed to endScanOneCorrectionData, and its return
            // value becomes the reply's Result.
            bool result = TTimeStampCorrectionSystemRef.endScanOneCorrectionData(float.Parse(aJsonCmd["Speed"] + ""), bool.Parse(aJsonCmd["IsSpeedValid"] + ""));
            replyCmd(aSocket, new JObject
                                    {
                                        { "Cmd", TAgreementMelriNex.CMD_EndScanValidationData },
                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                        { "Result", result }
                                    });
        }

        private unsafe void doCmd_GetCorrectedError(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Starts at 0, so if the call fails without writing, the reply reports CorrectedError
            // 0 beside Result false.
            double correctedError = 0;
            bool result = false;

            // The error comes back through a pointer to this local, which is why the method is
            // marked unsafe.
            result = TTimeStampCorrectionSystemRef.getCorrectedError(&correctedError);
            replyCmd(aSocket, new JObject
                                    {
                                        { "Cmd", TAgreementMelriNex.CMD_GetCorrectedError },
                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                        { "CorrectedError", correctedError },
                                        { "Result", result }
                                    });
        }


        private void doCmd_CalcTimeStampCorrectionData(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // A null result means the calculation produced no offset; that case is answered with
            // Result false and no CorrectionResult field.
            int? calcResult = TTimeStampCorrectionSystemRef.calcTimeStampCorrectionResult();
            if(!calcResult.HasValue)
            {
                replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_CalcTimeStampCorrectionData },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", false }
                        });
                return;
            }

            // On success the integer offset is returned so the client can later send it back
            // through SetCorrectionResult.
            replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_CalcTimeStampCorrectionData },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", true },
                            { "CorrectionResult", calcResult.Value },
                        });
        }

        private void doCmd_SetCorrectionResult(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Without CorrectionResult nothing is changed and Result false is returned.
            if (!aJsonCmd.ContainsKey("CorrectionResult"))
            {
                replyCmd(aSocket, new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_SetCorrectionResult },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", false }
                        });
                return;
            }

            // The offset is stored in the user configuration first, then handed to the correction
            // system for this robot, so both hold the same value; a non-integer field throws at
            // int.Parse.
            Common.userConfig.imgTimeStampOffset = int.Parse(aJsonCmd["CorrectionResult"] + "");
            TTimeStampCorrectionSystemRef.setImgTimeStampOffset(Common.userConfig.imgTimeStampOffset,aRobotIdx);

            replyCmd(aSocket, new JObject
                    {
                        { "Cmd", TAgreementMelriNex.CMD_SetCorrectionResult },
                                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                            { "Result", true }
                    });
        }

        private void doCmd_GetCurCorrectionResult(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Always answers Result true; the offset is read live from the correction system for
            // this robot rather than from the user configuration.
            replyCmd(aSocket, new JObject
                                    {
                                        { "Cmd", TAgreementMelriNex.CMD_GetCurCorrectionResult },
                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                        { "Result", true },
                                        { "CorrectionResult", TTimeStampCorrectionSystemRef.getCurImgTimeStampOffset(aRobotIdx)},
                                    });
        }


        private void doCmd_ShowPointCloud(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Sends no reply in either case; without FileName the command is simply ignored.
            if (aJsonCmd.ContainsKey("FileName"))
            {
                string fileName = aJsonCmd["FileName"].ToString();
                // Loading and display run on the main form's UI thread through Invoke, which
                // blocks this handler until they finish.
                Common.mainFrmRef.Invoke(new Action(()=> Common.PointCloudRef.loadAndShowPointCloud(fileName, aRobotIdx)));
            }
        }
       
        private void doCmd_ReturnCurPointCloudDir(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // The reply starts as a failure with an empty directory and is only upgraded when a
            // directory is known.
            JObject msg = new JObject
                                {
                                    { "Cmd", TAgreementMelriNex.CMD_getCurPointCloudDir },
                                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                    { "Result", false },
                                    { "CurPointCloudDir", ""},
                                };

            string curPointCloudDir = Common.PointCloudRef.getCurPointCloudDir(aRobotIdx);
            // An empty string from the point-cloud module is treated as no current directory, e.g.
            // "" leaves Result false and CurPointCloudDir "".
            if (curPointCloudDir != "")
            {
                msg["CurPointCloudDir"] = curPointCloudDir;
                msg["Result"] = true;
            }
            replyCmd(aSocket,msg);
        }

        private void doCmd_HandEyeModelChange(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Result is true whatever happens below: a missing HandEyeModel or a value other than
            // 0 or 1 still gets a success reply. Id is copied as the raw token rather than parsed.
            JObject msg = new JObject
                                {
                                    ["Cmd"] = CMD_HandEyeModelChange,
                                    ["Id"] = aJsonCmd["Id"],
                                    ["Result"] = true,
                                };

            if (aJsonCmd.ContainsKey("HandEyeModel"))
            {
                int handEyeModel = (int)aJsonCmd["HandEyeModel"];
                switch (handEyeModel)
                {
                    // Value 0 builds a fresh lap-weld model for the push-up position and writes it
                    // over library slot 0.
                    case 0:
                        TWeldPosType weldPos = TWeldPosType.WeldingPos_PushUp;
                        TWeldType weldType = TWeldType.TWeldLap;
                        TModelEdit model = Common.modelLibrary.generateNewModelEdit(weldType, weldPos);
                        model.modelName = "模板0--搭接--上--手眼标定";
                        Common.modelLibrary.modifyAModel(model, 0);

                        // Slot 0 is made current right after it is overwritten, so detection uses
                        // the new template.
                        Common.modelLibrary.setCurrentModel(0);
                        break;
                    // Value 1 builds an outer-corner model for the mid-plane-down position, with
                    // the left line angle limited to -60..-10 and the right to 10..60.
                    case 1:
                        weldPos = TWeldPosType.WeldingPos_MidPlaneDown;
                        weldType = TWeldType.TWeldOuterCorner;
                        model = Common.modelLibrary.generateNewModelEdit(weldType, weldPos);
                        model = Common.modelLibrary.generateNewModelEdit(weldType, weldPos);
                        model.modelName = "模板0--外角--中--手眼标定";
                        model.mInerMinLeftLineAngle = -60;
                        model.mInerMaxLeftLineAngle = -10;
                        model.mInerMaxRightLineAngle = 60;
                        model.mInerMinRightLineAngle = 10;
                        Common.modelLibrary.modifyAModel(model, 0);
                        Common.modelLibrary.setCurrentModel(0);
                        break;
                }
            }
            replyCmd(aSocket, msg);
        }

        private unsafe void doCmd_CollectHandEyeLaserPoint(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Starts as a failure; only a non-zero coordinate switches Result to true.
            JObject msg = new JObject
                                {
                                    ["Cmd"] = CMD_CollectHandEyeLaserPoint,
                                    ["Id"] = aJsonCmd["Id"],
                                    ["Result"] = false,
                                };

            double  m11, m12, m13, m14,
                    m21, m22, m23, m24,
                    m31, m32, m33, m34,
                    m41, m42, m43;
            // Fifteen output values are filled through pointers for this robot; only m11, m12 and
            // m13 are sent back.
            Common.CalibrateSystem.addCalCoordinate(&m11, &m12, &m13, &m14,
                                                    &m21, &m22, &m23, &m24,
                                                    &m31, &m32, &m33, &m34,
                                                    &m41, &m42, &m43,
                                                    aRobotIdx);
            // A read is treated as failed when the first nine outputs are all exactly zero; any
            // non-zero value among them counts as a valid point.
            if (m11 == 0 && m12 == 0 && m13 == 0 && m14 == 0 &&
                m21 == 0 && m22 == 0 && m23 == 0 && m24 == 0 &&
                m31 == 0)
            {
                TLogView.log(TLogLevel.LOG_ERROR, "获取坐标点失败");                
            }
            else
            {
                List<double> pt = new List<double>();
                pt.Add(m11); pt.Add(m12); pt.Add(m13);
                // The three values m11, m12 and m13 are returned as the camera coordinate.
                msg["CamCoordinate"] = new JArray { pt };
                msg["Result"] = true;                
            }
            replyCmd(aSocket, msg);            
        }

        private void doCmd_SetNormalHandEyeAndGetHighVisionField(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject msg = new JObject
                                {
                                    ["Cmd"] = CMD_SetNormalHandEyeAndGetHighVisionField,
                                    ["Id"] = aJsonCmd["Id"],
                                    ["Result"] = false,
                                };

            // Devices without a high/low stadia mode are refused before any matrix is read or
            // changed.
            if (!Common.runningConfig.deviceParam.isHighLowStadiaModeDevice())
            {
                TLogView.log(TLogLevel.LOG_ERROR, "当前设备不具备高低视距模式");
                replyCmd(aSocket, msg);
                return;
            }

            List<double> lowStadiaHandEyeMat = new List<double>();
            // The request must carry a 4x4 hand-eye matrix under HandEyeMatrix; if it cannot be
            // read, the reply is Result false.
            if (!get44MatrixFromJson(aJsonCmd, "HandEyeMatrix", ref lowStadiaHandEyeMat))
            {
                TLogView.log(TLogLevel.LOG_ERROR, "从TCP指令中获取手眼矩阵失败");
                replyCmd(aSocket, msg);
                return;
            }

            // Both stored matrices are copied before anything is changed; the copy read from
            // HighStadia is the one used to put the high-stadia slot back.
            List<double> handEyeMatBackUp_highStadia = (List<double>)Common.CalibrateSystem.getHandEyeMatrix(TStadiaMode.LowStadia, aRobotIdx);
            List<double> handEyeMatBackUp_lowStadia = (List<double>)Common.CalibrateSystem.getHandEyeMatrix(TStadiaMode.HighStadia, aRobotIdx);
            // The supplied matrix is put into the HighStadia slot for now, so the steps that
            // follow run with it in place.
            if (!Common.AutoCaliSystem.setHandEyeMatrix(lowStadiaHandEyeMat, TStadiaMode.HighStadia, aRobotIdx))
            {
                TLogView.log(TLogLevel.LOG_ERROR, "设置高视距手眼矩阵失败");
                replyCmd(aSocket, msg);
                return;
            }

            // If saving fails, the HighStadia slot is restored from the backup before replying
            // false.
            if (!Common.AutoCaliSystem.SaveHandEyeMatFromNC(lowStadiaHandEyeMat, aRobotIdx))
            {
                TLogView.log(TLogLevel.LOG_ERROR, "从NC保存低视距手眼矩阵失败");
                Common.AutoCaliSystem.setHandEyeMatrix(handEyeMatBackUp_lowStadia, TStadiaMode.HighStadia, aRobotIdx);
                replyCmd(aSocket, msg);
                return;
            }

            //获取要写入的视场角和机械参数。
            List<double> lowStadiaVisionField = new List<double>();
            List<double> lowStadiaMechanicalParas = new List<double>();                        
            // The vision field and mechanical parameters are read for HighStadia while the
            // supplied matrix is installed; their success flag becomes the final Result.
            bool getLowStadiaModelParamRst = baseFunc.getDeviceModelParam(TStadiaMode.HighStadia, ref lowStadiaVisionField, ref lowStadiaMechanicalParas, aRobotIdx);
            
            //获取机械臂的mcs pos
            Point6D curRobotMcsPos = Common.VisionSystem.getCurRobotMcs(aRobotIdx);            
            // Failure is detected only when all six pose components are below -2π at once; a pose
            // with just some components that low passes.
            if (curRobotMcsPos.x < -Math.PI * 2 && curRobotMcsPos.y < -Math.PI * 2 && curRobotMcsPos.z < -Math.PI * 2 &&
                curRobotMcsPos.rx < -Math.PI * 2 && curRobotMcsPos.ry < -Math.PI * 2 && curRobotMcsPos.rz < -Math.PI * 2)
            {
                TLogView.log(TLogLevel.LOG_ERROR, "获取当前机械臂mcs pos失败");
                Common.AutoCaliSystem.setHandEyeMatrix(handEyeMatBackUp_lowStadia, TStadiaMode.HighStadia, aRobotIdx);
                replyCmd(aSocket, msg);
                return;
            }
            // The pose is added before the restore below, so it also appears in a reply whose
            // Result is false.
            msg["McsPos"] = new JArray { curRobotMcsPos.x, curRobotMcsPos.y, curRobotMcsPos.z, curRobotMcsPos.rx, curRobotMcsPos.ry, curRobotMcsPos.rz };

            //恢复高视距手眼矩阵
            if (!Common.AutoCaliSystem.setHandEyeMatrix(handEyeMatBackUp_lowStadia, TStadiaMode.HighStadia, aRobotIdx))
            {
                TLogView.log(TLogLevel.LOG_ERROR, "设置高视距手眼矩阵失败");
                replyCmd(aSocket, msg);
                return;
            }

            msg["LaserPlane"] = new JArray { lowStadiaVisionField};
            msg["MechanicalParas"] = new JArray { lowStadiaMechanicalParas };
            // The reply's Result is the success of reading the model parameters; the restore of
            // the matrix must already have succeeded to get here.
            msg["Result"] = getLowStadiaModelParamRst;
            replyCmd(aSocket, msg);
        }

        /// <summary>
        /// 关闭应用程序
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_closeExe(System.Net.Sockets.Socket aSocket, JObject aJsonCmd)
        {
            // All devices are closed before the reply is sent, and the exit callback runs only
            // after it, so the client receives Result true before the process closes.
            Common.closeAllDevice();
            JObject msg = new JObject
                                {
                                    { "Cmd", TAgreementMelriNex.CMD_closeExe },
                                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                    { "Result", true }
                                };
            replyCmd(aSocket, msg);
            // The exit callback is optional; when none is set, the devices are closed but the
            // application keeps running.
            if(Common.closeExe!=null)
            {
                Common.closeExe(false);
            }
        }

        private void doCMD_ReadFromDeviceTest(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // Without ReadType the reply is Result false.
            if (!aJsonCmd.ContainsKey("ReadType"))
            {
                replyCmd(aSocket, new JObject
                                                {
                                                    { "Cmd", TAgreementMelriNex.CMD_ReadFromDeviceTest },
                                                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                                    { "Result", false }
                                                });
                return;
            }
            
            switch(aJsonCmd["ReadType"].ToString())
            {
                // "devi" and "sdev" differ only in the flag passed to getDeviceInfo (false and
                // true); a non-empty info string counts as success.
                case "devi":
                    replyCmd(aSocket, new JObject
                                                    {
                                                        { "Cmd", TAgreementMelriNex.CMD_ReadFromDeviceTest },
                                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                                        { "Result", TLaserSystemRef.getDeviceInfo(false, aRobotIdx)!="" }
                                                    });
                    break;
                // "cali" and "scal" reply with Cmd and Id only, with no Result field.
                case "cali":
                    replyCmd(aSocket, new JObject
                                                    {
                                                        { "Cmd", TAgreementMelriNex.CMD_ReadFromDeviceTest },
                                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) }                                                        
                                                    });
                    break;
                case "sdev":
                    replyCmd(aSocket, new JObject
                                                    {
                                                        { "Cmd", TAgreementMelriNex.CMD_ReadFromDeviceTest },
                                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                                        { "Result", TLaserSystemRef.getDeviceInfo(true, aRobotIdx)!="" }
                                                    });
                    break;
                case "scal":
                    replyCmd(aSocket, new JObject
                                                    {
                                                        { "Cmd", TAgreementMelriNex.CMD_ReadFromDeviceTest },
                                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) }
                                                    });
                    break;
                // Any other ReadType is answered with Result false.
                default:
                    replyCmd(aSocket, new JObject
                                                    {
                                                        { "Cmd", TAgreementMelriNex.CMD_ReadFromDeviceTest },
                                                        { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                                                        { "Result", false}
                                                    });
                    break;
            }
        }

        private void doCmd_test(System.Net.Sockets.Socket aSocket, JObject aJsonCmd,int aRobotIdx)
        {            
        }

        private void doCmd_StartRoughLocate_600P(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {  
            // The rough-locate type is switched to 600P before any checks, so it stays switched
            // even when the request is later rejected.
            Common.userConfig.roughLocateDevice = RoughLocateTypeCli.Rough_600P;
            Common.RoughLocate.setRoughLocateType(Common.userConfig.roughLocateDevice);
            JObject msg = new JObject
                        {
                            {"Cmd",CMD_StartRoughLocate_600P},
                            {"Id",int.Parse(aJsonCmd["Id"].ToString())},
                            {"Result",false}
                        };


            // All of these must hold or the reply is Result false: every key present, BUFSuccess
            // true, and UniversalData naming an existing file. Short-circuiting means BUFSuccess
            // is only read after its key is found.
            if (aJsonCmd.ContainsKey("WorkBench") && aJsonCmd.ContainsKey("WorkbenchIdx") && aJsonCmd.ContainsKey("Transform") &&
                aJsonCmd.ContainsKey("ModelType") && aJsonCmd.ContainsKey("ScanLength") && aJsonCmd.ContainsKey("StartPos") && aJsonCmd.ContainsKey("GantryRange") &&
                aJsonCmd.ContainsKey("BUFSuccess") && (bool)aJsonCmd["BUFSuccess"] &&
                aJsonCmd.ContainsKey("UniversalData") && File.Exists(aJsonCmd["UniversalData"].ToString()))
            {
                // A laser that is off is opened with the configured port and frequency and given
                // 200 ms before continuing; one already on only has its duty cycle set.
                if (!TLaserSystemRef.isLaserOn(aRobotIdx))
                {
                    TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx], (int)Common.userConfig.laserFrequency[aRobotIdx], 100, aRobotIdx);
                    System.Threading.Thread.Sleep(200);
                }
                else
                {
                    TLaserSystemRef.setDutyCycle(10000, 100, aRobotIdx);
                }
                
                Common.RoughLocate.setVisualizeInterResult(false);
                Common.RoughLocate.setVisualizeCandidatePoses(false);
                // Detection for this robot is paused here; the matching EndRoughLocate_600P call
                // resumes it.
                Common.VisionSystem.setDetectThreadPause(true, aRobotIdx);

                //开始收集点云
                TScanPointCloudRef collectCloudParam = new TScanPointCloudRef();
                // Cloud collection uses a buffer of 50, keeps every 8th row, and takes 2 as the
                // minimum robot move distance.
                collectCloudParam.mMaxBuffSize = 50;
                collectCloudParam.mRowsDownSamplingSize = 8;
                collectCloudParam.mMinRobotMoveDis = 2;
                collectCloudParam.mUseFastAlg = Common.runningConfig.useFastAlg;
                int modelType = int.Parse(aJsonCmd["ModelType"].ToString());
                // ModelType 1 enables segment end-point calculation and forces the fast algorithm
                // on, overriding the running configuration.
                collectCloudParam.mNeedCalcSegmentEndPoint = (modelType == 1);
                collectCloudParam.mMaxSegmentLen = Common.runningConfig.maxSegmentLen;
                collectCloudParam.mMinSegmentLen = Common.runningConfig.minSegmentLen;
                if (modelType == 1) collectCloudParam.mUseFastAlg = true;

                // Collection has already started when the checks below run, so a rejected
                // WorkBench, Transform, ScanLength or GantryRange leaves it running.
                Common.PointCloudRef.beginCollectCloud(collectCloudParam, aRobotIdx);
                
                //加载模板
                string modelPath = aJsonCmd["UniversalData"].ToString();

                SceneConfig_Common_Cli sceneConfig_Common = new SceneConfig_Common_Cli();
                sceneConfig_Common.workbench_idx = (TWorkbenchIdxRef)int.Parse(aJsonCmd["WorkbenchIdx"].ToString());
                // The numeric ModelType is cast straight to the scan-pose enum, and WorkbenchIdx
                // to the workbench enum.
                sceneConfig_Common.scan_pose = (TScanPoseRef)modelType;

                // Add WorkBench
                Point4D workBench = new Point4D();
                if (!getPoint4DFromJson(aJsonCmd, "WorkBench", ref workBench))
                {
                    replyCmd(aSocket, msg);
                    return;
                }               
                // The workbench plane is passed on as four floats in the order x, y, z, d.
                sceneConfig_Common.workbench_plane = new float[4] { (float)workBench.x, (float)workBench.y, (float)workBench.z,(float)workBench.d};
                JArray transform = (JArray)aJsonCmd["Transform"];
                int tmatrixLen = 12;
                // Transform must hold exactly 12 numbers: the top three rows of a 4x4 pose; any
                // other count is rejected.
                if (transform.Count != tmatrixLen)
                {
                    replyCmd(aSocket, msg);
                    return;
                }
                // The 12 values fill indices 0..11 row by row, and the fixed bottom row 0, 0, 0, 1
                // completes a homogeneous matrix; e.g. values 1..12 give rows [1 2 3 4], [5 6 7
                // 8], [9 10 11 12], [0 0 0 1].
                sceneConfig_Common.reference_pose = new float[16];               
                for (int i = 0; i < tmatrixLen; i++)
                {
                    sceneConfig_Common.reference_pose[i] = (float)transform[i];
                }
                sceneConfig_Common.reference_pose[12] = 0;
                sceneConfig_Common.reference_pose[13] = 0;
                sceneConfig_Common.reference_pose[14] = 0;
                sceneConfig_Common.reference_pose[15] = 1;

                //Add 600P parameters
                SceneConfig_600P_Cli sceneConfig_600P = new SceneConfig_600P_Cli();
                float scanLength = float.Parse(aJsonCmd["ScanLength"].ToString());
                // A scan length of zero or less ends the request with Result false.
                if (scanLength <= 0) { replyCmd(aSocket, msg); return; }
                sceneConfig_600P.scan_length = scanLength;
                int startPos = int.Parse(aJsonCmd["StartPos"].ToString());
                sceneConfig_600P.scan_start_position = (TStartPositionRef)startPos;
                float gantryRange = float.Parse(aJsonCmd["GantryRange"].ToString());
                // Gantry range is checked the same way and passed on as the track range.
                if (gantryRange <= 0) { replyCmd(aSocket, msg); return; }
                sceneConfig_600P.track_range = gantryRange;
                // The reply's Result is whatever starting the 600P rough locate returns.
                bool result = Common.RoughLocateSys.startRoughLocate_600P(sceneConfig_Common, sceneConfig_600P, modelPath, aRobotIdx);
                msg["Result"] = result;
            }

            replyCmd(aSocket, msg);
        }

        private void doCmd_EndRoughLocate_600P(System.Net.Sockets.Socket aSocket, JObject aJsonCmd, int aRobotIdx)        
        {
            // Result is overwritten below with the outcome of ending the rough locate.
            JObject msg = new JObject
                        {
                            { "Cmd", TAgreementMelriNex.CMD_EndRoughLocate_600P },
                            { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                            { "Result", true }
                        };

            bool abnormalStop = false;
            // AbnormalStop is optional and defaults to false; when present it is parsed from its
            // string form and passed to endRoughLocate.
            if (aJsonCmd.ContainsKey("AbnormalStop"))
            {
                abnormalStop = bool.Parse(aJsonCmd["AbnormalStop"]+"");
            }

            if(TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            }

            // Gain and gamma are reset to this robot's values from the user configuration.
            Common.VisionSystem.setGain(Common.userConfig.cameraConfig[aRobotIdx].gain, aRobotIdx);
            Common.VisionSystem.setGamma(Common.userConfig.cameraConfig[aRobotIdx].gamma, aRobotIdx);

            //停止收集点云
            Common.PointCloudRef.stopCollectCloud(aRobotIdx, true, false);
            Common.VisionSystem.setDetectThreadPause(false, aRobotIdx);

            bool result = Common.RoughLocateSys.endRoughLocate(aRobotIdx, abnormalStop);            
            msg["Result"] = result;
            replyCmd(aSocket,msg);
        }
    }
}
