/*
 * Handles host commands for large line-laser rough locating and matching over a socket, along with
 * JSON parsing, reply and debug-folder helpers. Each doCmd_ handler builds a reply JObject that
 * echoes the request's Cmd and Id, checks its fields, calls Common.RoughLocateSys or
 * Common.PointCloudRef, and sends the reply through replyCmd. replyCmd adds a "#Vision" suffix and
 * sends under tcpLock. The start handler sets the rough locate type in Common.userConfig and fills
 * scene configs from the request. When a line-scan camera is present, it also checks that the
 * camera's actual frame rate can keep the required line spacing. The debug helpers share their
 * folder path through the "sceneSaveDir" parameter, which is set when a folder is made and reset
 * to empty after saving or clearing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using valreVo;
using ManageCpp;

using System.Threading.Tasks;

namespace EvneTo
{
    partial class TAgreementMelriNex
    {
        #region 大线结构光粗定位

        /// <summary>
        /// Checks a start request and, if everything passes, starts large line-laser rough locating
        /// for aRobotIdx. Every failure path replies with Result false and returns; only the end of
        /// the method sends Result true.
        /// </summary>
        private void doCmd_StartRoughLocate_LargeLineLaser(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {

            // The device type is stored and applied before any check, so even a rejected request
            // leaves the large-laser type selected.
            Common.userConfig.roughLocateDevice = RoughLocateTypeCli.roughType_LargeLaser;
            Common.RoughLocate.setRoughLocateType(Common.userConfig.roughLocateDevice);
            // The reply starts as a failure. Id is parsed as an int, so a non-numeric Id throws
            // before anything is sent.
            JObject reply = new JObject
                {
                    { "Cmd", CMD_StartRoughLocate_LargeLineLaser },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", false }
                };

            // Every listed key must exist, BUFSuccess must be true and UniversalData must name an
            // existing file. ScanSpeed is required here even though only the camera branch below
            // reads it.
            if (!aJsonCmd.ContainsKey("WorkBench") ||
                !aJsonCmd.ContainsKey("WorkbenchIdx") ||
                !aJsonCmd.ContainsKey("Transform") ||
                !aJsonCmd.ContainsKey("BUFSuccess") ||
                !((bool)aJsonCmd["BUFSuccess"]) ||
                !aJsonCmd.ContainsKey("UniversalData") ||
                !File.Exists(aJsonCmd["UniversalData"].ToString()) ||
                !aJsonCmd.ContainsKey("ScanDir") ||
                !aJsonCmd.ContainsKey("ScanSpeed") ||
                !aJsonCmd.ContainsKey("ScanLen"))
            {
                replyCmd(aSocket, reply);
                return;
            }

            // Intermediate-result and candidate-pose visualization are switched off before each
            // run.
            Common.RoughLocate.setVisualizeInterResult(false);
            Common.RoughLocate.setVisualizeCandidatePoses(false);

            string universalDatapath = aJsonCmd["UniversalData"].ToString();

            SceneConfig_Common_Cli sceneCommonConfig = new SceneConfig_Common_Cli();
            // WorkbenchIdx is parsed as an int and cast straight to the enum, so its number must
            // match a TWorkbenchIdxRef member.
            sceneCommonConfig.workbench_idx = (TWorkbenchIdxRef)int.Parse(aJsonCmd["WorkbenchIdx"].ToString());
            sceneCommonConfig.scan_pose = TScanPoseRef.ScanPose_Primary;
            Point4D point4D = new Point4D();
            // WorkBench must be a four-element array; getPoint4DFromJson logs the reason when it
            // is not.
            if (!getPoint4DFromJson(aJsonCmd, "WorkBench", ref point4D))
            {
                replyCmd(aSocket, reply);
                return;
            }
            // The plane coefficients x, y, z, d are narrowed from double to float for the scene
            // config.
            sceneCommonConfig.workbench_plane = new float[4] { (float)point4D.x, (float)point4D.y, (float)point4D.z, (float)point4D.d };
            JArray transform = (JArray)aJsonCmd["Transform"];
            // Transform must hold exactly 12 values, which are copied in order into
            // reference_pose[0..11].
            int transformNum = 12;
            if (transform.Count != transformNum)
            {
                replyCmd(aSocket, reply);
                return;
            }
            // reference_pose has 16 slots. The loop fills 12 from the request, and the last four
            // are then fixed to 0, 0, 0, 1 whatever the request contains.
            sceneCommonConfig.reference_pose = new float[16];
            for (int i = 0; i < transformNum; i++)
            {
                sceneCommonConfig.reference_pose[i] = (float)transform[i];
            }

            //最后四个特征码，没啥用
            sceneCommonConfig.reference_pose[12] = 0;
            sceneCommonConfig.reference_pose[13] = 0;
            sceneCommonConfig.reference_pose[14] = 0;
            sceneCommonConfig.reference_pose[15] = 1;

            //大线结构光粗定位
            SceneConfig_LargeLineLaser_Cli largeLineConfig = new SceneConfig_LargeLineLaser_Cli();
            // ScanDir is cast from its integer value to ScanDirectionCli, and ScanLen becomes the
            // total scan length. ScanSpeed is not passed into the large-line config.
            largeLineConfig.scan_direction = (ScanDirectionCli)int.Parse(aJsonCmd["ScanDir"].ToString());
            largeLineConfig.scan_length_in_total = float.Parse(aJsonCmd["ScanLen"].ToString());

            // Rough locating is started before the camera checks, so those checks run only after
            // this call has succeeded.
            if (!Common.RoughLocateSys.startRoughLocate_LargeLineLaser(sceneCommonConfig, largeLineConfig, universalDatapath, aRobotIdx))
            {
                replyCmd(aSocket, reply);
                return;
            }

            // The frame-rate checks run only when a line-scan camera is present. Without one, the
            // start succeeds as soon as rough locating has started.
            if (Common.PointCloudRef.isHaveHikCam())
            {
                float CamWorkSpace = float.Parse(aJsonCmd["ScanLen"].ToString());
                // ScanLen is parsed again here. A length above 50000 is rejected and reported to
                // both the local log and the host.
                if (CamWorkSpace > 50000)
                {
                    TLogView.log(TLogLevel.ERROR, "点云扫描长度过长，无法处理");
                    TLogView.log2Host(TLogLevel.ERROR, "点云扫描长度过长，无法处理");
                    replyCmd(aSocket, reply);
                    return;
                }

                //检查大线扫是否被其它流程连接，是的话不能运行大线结构光
                if (Common.PointCloudRef.isHikConnected(0)) //相机已被连接
                {
                    // Camera 0 already being connected means another flow holds it; this handler
                    // does not take it over and fails instead.
                    TLogView.log(TLogLevel.ERROR, "大线扫相机正在被其他流程占用，请先断开相机连接！");
                    replyCmd(aSocket, reply);
                    return;
                }

                //连接大线扫
                if (!Common.PointCloudRef.connectHikCam())
                {
                    // If connecting fails there is nothing to disconnect, so the handler just
                    // replies.
                    TLogView.log(TLogLevel.ERROR, "连接海康大线扫失败");
                    replyCmd(aSocket, reply);
                    return;
                }

                //获取扫描速度，用来计算最低要求的扫描帧率
                float CamSpeed  = float.Parse(aJsonCmd["ScanSpeed"].ToString());
                //期望每条线间隔1mm
                float ExpectLineInterval = 1;
                //海康大线扫最低要求扫描间隔2.5mm
                float MinLineInetval = 2.5f;
                //设置正常情况下的所需帧数（为了能满足小物体检测）
                int NormalFrame = (int)(CamSpeed / ExpectLineInterval);
                //设置最低所需帧数
                int MinFrame = (int)(CamSpeed / MinLineInetval);
                //设置图像类型为准3d
                Common.PointCloudRef.setCamDataType3D(0);
                //设置扫描帧数规避卡顿
                Common.PointCloudRef.setCamFrame(0, NormalFrame);
                // The requested rate aims at one line per unit of travel and the minimum at one
                // per 2.5. ScanSpeed 200 gives NormalFrame 200/1 = 200 and MinFrame (int)(200/2.5)
                // = 80. Casting truncates, so ScanSpeed 12 gives MinFrame 4, not 4.8.
                TLogView.log(TLogLevel.INFO, string.Format("设置大线扫扫描帧率：{0}", NormalFrame));
                //打印实际扫描的帧数
                int CamNormalFrame = Common.PointCloudRef.getCamActualFrame(0);
                // The rate the camera reports can be lower than the one requested. That is why it
                // is read back and compared with MinFrame instead of NormalFrame.
                TLogView.log(TLogLevel.INFO, string.Format("大线扫实际扫描帧率：{0}", CamNormalFrame));
                //实际帧率小于系统的最低要求的帧数
                if (CamNormalFrame < MinFrame)
                {
                    // The camera is disconnected on this failure path as well as on success, so a
                    // later run can connect again.
                    TLogView.log(TLogLevel.ERROR, "大线扫实际扫描帧率无法满足最低线间隔要求");
                    TLogView.log2Host(TLogLevel.ERROR, "大线扫实际扫描帧率无法满足最低线间隔要求，请检查扫描速度，相机曝光，相机ROI参数是否合理");
                    Common.PointCloudRef.disConnectHikCam();
                    replyCmd(aSocket, reply);
                    return;
                }
                // On success the camera is released right after the check; it is held only while
                // this check runs.
                Common.PointCloudRef.disConnectHikCam();
            }

            // Reached only when every check passed and rough locating has started.
            reply["Result"] = true;
            replyCmd(aSocket, reply);
            return;

        }

        /// <summary>
        /// Ends rough locating for aRobotIdx and reports the outcome of endRoughLocate.
        /// </summary>
        private void doCmd_EndRoughLocate_LargeLineLaser(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject
                {
                    { "Cmd", CMD_EndRoughLocate_LargeLineLaser },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", true }
                };

            // AbnormalStop defaults to false when the key is absent. When present, its text must
            // parse as a boolean: a JSON boolean or the strings true/false are accepted, and
            // anything else throws.
            bool AbnormalStop = false;
            if (aJsonCmd.ContainsKey("AbnormalStop"))
            {
                AbnormalStop = bool.Parse(string.Format("{0}", aJsonCmd["AbnormalStop"]));
            }
            bool result = Common.RoughLocateSys.endRoughLocate(aRobotIdx, AbnormalStop);

            reply["Result"] = result;

            replyCmd(aSocket, reply);
        }
        #endregion
        /// <summary>
        /// Runs matching for aRobotIdx and puts its boolean result into the reply; the starting
        /// value true is always overwritten.
        /// </summary>
        private void doCmd_RunMatch(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject
                {
                    { "Cmd", CMD_RunMatch },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", true }
                };
            bool result = Common.RoughLocateSys.match(aRobotIdx);

            reply["Result"] = result;
            replyCmd(aSocket, reply);
        }

        /// <summary>
        /// Pauses point-cloud collection for aRobotIdx. The reply always carries Result true, since
        /// no outcome of the pause call is checked.
        /// </summary>
        private void doCmd_PauseScanPointCloud(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject
                {
                    { "Cmd", CMD_PauseScanPointCloud },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", true }
                };
            Common.PointCloudRef.pauseCollectCloud(aRobotIdx);

            replyCmd(aSocket, reply);
        }

        /// <summary>
        /// Resumes point-cloud collection for aRobotIdx. Like the pause handler, it always replies
        /// with Result true.
        /// </summary>
        private void doCmd_ContinueScanPointCloud(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject
                {
                    { "Cmd", CMD_ContinueScanPointCloud },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", true }
                };
            Common.PointCloudRef.continueCollectCloud(aRobotIdx);

            replyCmd(aSocket, reply);
        }

        
        

        /// <summary>
        /// Reports the current rough locate result: the scene cloud path, plus an ErrorCode chosen
        /// from the state. On success it adds the pose matrix; on no-result or unknown error it
        /// adds up to ten candidate poses.
        /// </summary>
        private void doCmd_GetCurRoughLocateRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject
                {
                    { "Cmd", CMD_GetCurRoughLocateRes },
                    { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                    { "Result", true }
                };

            string cloudPath = "";
            // cloudPath stays empty unless getSceneCloud fills it, and the path is sent whatever
            // the state.
            Common.RoughLocateSys.getSceneCloud(aRobotIdx, ref cloudPath);
            reply["PointCloudPath"] = cloudPath;

            // state starts at ConnectionFailure, so if getCurRoughLocateRes leaves it untouched
            // the reply carries ErrorCode 2.
            RoughLocateStateRef state = RoughLocateStateRef.RoughLocateState_ConnectionFailure;
            List<TRoughLocatePoseRef> results = new List<TRoughLocatePoseRef>();

            Common.RoughLocateSys.getCurRoughLocateRes(aRobotIdx, ref state, ref results);

            switch (state)
            {
                case RoughLocateStateRef.RoughLocateState_Success:
                {
                    reply["ErrorCode"] = 0;

                    JArray arr = new JArray();
                    // On success only the first pose is sent, as a flat array of its mPose values
                    // under TransMatrix.
                    foreach (var item in results[0].mPose)
                    {
                        arr.Add(item);
                    }

                    reply.Add("TransMatrix", arr);
                    break;
                }
                case RoughLocateStateRef.RoughLocateState_NoResult:
                {
                    reply["ErrorCode"] = 1;
                    // Candidate poses are still sent when there is no result, capped at ten by
                    // convertPosesToJObject.
                    reply["InitialPositioningResult"] = convertPosesToJObject(results);
                    break;
                }
                case RoughLocateStateRef.RoughLocateState_UnknownError:
                {
                    reply["ErrorCode"] = 4;
                    reply["InitialPositioningResult"] = convertPosesToJObject(results);
                    break;
                }
                case RoughLocateStateRef.RoughLocateState_ConnectionFailure:
                {
                    reply["ErrorCode"] = 2;
                    break;
                }
                case RoughLocateStateRef.RoughLocateState_ParametersFailure:
                {
                    reply["ErrorCode"] = 3;
                    break;
                }
                case RoughLocateStateRef.RoughLocateState_MessageFailure:
                {
                    reply["ErrorCode"] = 6;
                    break;
                }
                default:
                {
                    // Any state not listed above maps to 99.
                    reply["ErrorCode"] = 99;
                    break;
                }
            }

            replyCmd(aSocket, reply);
        }
        #region 辅助函数
        ///<检测点当前信息>保存到文本文件的函数
        private void save_cloudDetectPara2Txt(TWeldModelParaRef a_weldPara, int aRobotIdx)
        {
            // Line distance, collected line count and pause line indexes are filled into
            // a_weldPara before serializing, so the caller's object is changed as well as written
            // out.
            a_weldPara.lineDistance = Common.PointCloudRef.get_line_distance(aRobotIdx);
            a_weldPara.lineCnt = Common.PointCloudRef.current_collect_cnt(aRobotIdx);
            Common.PointCloudRef.getPauseScanLineIdx(a_weldPara, aRobotIdx);
            string json = JsonConvert.SerializeObject(a_weldPara, new JsonSerializerSettings() { Formatting = Formatting.Indented });
            string savefilename = Common.PointCloudRef.getFileName_save_cloud(aRobotIdx);
            TLogView.log(TLogLevel.INFO, "save_cloudDetectPara2Txt-保存路径：" + savefilename);
            try
            {
                // The text is written as the saved cloud's file name plus ".txt". Write errors are
                // logged and not rethrown, so callers cannot tell whether the file was written.
                File.WriteAllText(savefilename + ".txt", json);
            }
            catch (Exception e)
            {
                //弹窗告警
                TLogView.log(TLogLevel.ERROR, e.Message + ", writePointCloudPara2Txt异常！\n" + e.StackTrace);
            }
        }

        ///<检测点当前信息>保存到文本文件的函数
        private void save_registDetectPara2Txt(TRegistDetectParamRef a_weldPara, int aRobotIdx)
        {
            // Serializes the given parameters as indented JSON as they are, unlike
            // save_cloudDetectPara2Txt, which fills in scan fields first.
            string json = JsonConvert.SerializeObject(a_weldPara, new JsonSerializerSettings() { Formatting = Formatting.Indented });
            string savefilename = Common.PointCloudRef.getFileName_save_cloud(aRobotIdx);
            TLogView.log(TLogLevel.INFO, "save_cloudDetectPara2Txt-保存路径：" + savefilename);
            try
            {
                // Uses the same naming as save_cloudDetectPara2Txt, the cloud file name plus
                // ".txt"; errors are only logged.
                File.WriteAllText(savefilename + ".txt", json);
            }
            catch (Exception e)
            {
                //弹窗告警
                TLogView.log(TLogLevel.ERROR, e.Message + ", writePointCloudPara2Txt异常！\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Reads a 16-element array under aKey and appends its values in order to aMatrixArr.
        /// Existing items in the list are kept, so a caller wanting exactly 16 values must pass an
        /// empty list. A wrong count returns false before anything is added.
        /// </summary>
        private bool get44MatrixFromJson(JObject aJson, string aKey, ref List<double> aMatrixArr)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ERROR, "不存在关键字" + aKey);
                return false;
            }

            JArray aMatrix1 = (JArray)aJson[aKey];
            if (aMatrix1.Count() != 16)
            {
                TLogView.log(TLogLevel.ERROR, "关键字" + aKey + "个数不为16");
                return false;
            }
            for (int i=0;i< 16; i++)
            {
                aMatrixArr.Add((double)aMatrix1[i]);
            }

            return true;
        }

        /// <summary>
        /// Copies a six-element array into x, y, z, rx, ry, rz. A missing key or wrong length logs
        /// the reason, returns false and leaves aPoint unchanged.
        /// </summary>
        private bool getPoint6DFromJson(JObject aJson, string aKey, ref Point6D aPoint)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ERROR, "不存在关键字" + aKey);
                return false;
            }
            JArray arr = (JArray)aJson[aKey];
            if (arr.Count() != 6)
            {
                TLogView.log(TLogLevel.ERROR, "关键字" + aKey + "个数不为6");
                return false;
            }
            aPoint.x = (double)arr[0];
            aPoint.y = (double)arr[1];
            aPoint.z = (double)arr[2];
            aPoint.rx = (double)arr[3];
            aPoint.ry = (double)arr[4];
            aPoint.rz = (double)arr[5];

            return true;
        }

        /// <summary>
        /// Same pattern as getPoint6DFromJson, but for the three elements x, y, z.
        /// </summary>
        private bool getPoint3DFromJson(JObject aJson, string aKey, ref Point3D aPoint)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ERROR, "不存在关键字" + aKey);
                return false;
            }
            JArray arr = (JArray)aJson[aKey];
            if (arr.Count() != 3)
            {
                TLogView.log(TLogLevel.ERROR, "关键字" + aKey + "个数不为3");
                return false;
            }
            aPoint.x = (double)arr[0];
            aPoint.y = (double)arr[1];
            aPoint.z = (double)arr[2];

            return true;
        }

        /// <summary>
        /// Same pattern for four elements, read into x, y, z, d. The start handler uses it to read
        /// the workbench plane coefficients.
        /// </summary>
        private bool getPoint4DFromJson(JObject aJson, string aKey, ref Point4D aPoint)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ERROR, "不存在关键字" + aKey);
                return false;
            }
            JArray arr = (JArray)aJson[aKey];
            if (arr.Count() != 4)
            {
                TLogView.log(TLogLevel.ERROR, "关键字" + aKey + "个数不为4");
                return false;
            }
            aPoint.x = (double)arr[0];
            aPoint.y = (double)arr[1];
            aPoint.z = (double)arr[2];
            aPoint.d = (double)arr[3];

            return true;
        }

        /// <summary>
        /// Builds a Matrix4D from 16 values taken row by row: elements 0-3 become row1, 4-7 row2,
        /// 8-11 row3 and 12-15 row4. Unlike the point readers, it also rejects a key whose node is
        /// null.
        /// </summary>
        private bool getMatrix4DFromJson(JObject aJson, string aKey, ref Matrix4D aMatrix)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ERROR, "不存在关键字" + aKey);
                return false;
            }

            if (aJson[aKey] == null)
            {
                TLogView.log(TLogLevel.ERROR, "存在关键字但节点为空");
                return false;
            }

            JArray arr = (JArray)aJson[aKey];
            if (arr.Count() != 16)
            {
                TLogView.log(TLogLevel.ERROR, "关键字" + aKey + "个数不为16");
                return false;
            }

            Point4D row1 = new Point4D();
            row1.x = (double)arr[0];
            row1.y = (double)arr[1];
            row1.z = (double)arr[2];
            row1.d = (double)arr[3];

            Point4D row2 = new Point4D();
            row2.x = (double)arr[4];
            row2.y = (double)arr[5];
            row2.z = (double)arr[6];
            row2.d = (double)arr[7];

            Point4D row3 = new Point4D();
            row3.x = (double)arr[8];
            row3.y = (double)arr[9];
            row3.z = (double)arr[10];
            row3.d = (double)arr[11];

            Point4D row4 = new Point4D();
            row4.x = (double)arr[12];
            row4.y = (double)arr[13];
            row4.z = (double)arr[14];
            row4.d = (double)arr[15];

            // aMatrix is replaced only after all 16 values have been read, so a count failure
            // leaves the caller's matrix as it was.
            aMatrix = new Matrix4D(row1, row2, row3, row4);

            return true;
        }

        /// <summary>
        /// Returns the token's text. An empty string counts as failure, but by then aString has
        /// already been overwritten with it.
        /// </summary>
        private bool getStringFromJson(JObject aJson, string aKey, ref string aString)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ERROR, "不存在关键字" + aKey);
                return false;
            }

            aString = aJson[aKey].ToString();
            if (aString.Length == 0)
            {
                TLogView.log(TLogLevel.ERROR, "关键字" + aKey + "字符串为空");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies a 4x4 matrix to a point by extending it to homogeneous form with d = 1, so the
        /// matrix's translation part takes effect. It then keeps x, y, z of the product without
        /// dividing by d.
        /// </summary>
        private static Point3D transformPoint3D(Matrix4D aMatrix, Point3D aPoint)
        {
            Point4D point4D = new Point4D();
            point4D.x = aPoint.x;
            point4D.y = aPoint.y;
            point4D.z = aPoint.z;
            point4D.d = 1;

            point4D = Matrix4D.dotPt(aMatrix, point4D);

            Point3D newPoint3D = new Point3D();
            newPoint3D.x = point4D.x;
            newPoint3D.y = point4D.y;
            newPoint3D.z = point4D.z;
            return newPoint3D;
        }

        /// <summary>
        /// Turns the reply into text, appends "#Vision" and sends the UTF-8 bytes. Any exception,
        /// including a send failure, is logged and swallowed, so handlers never see a failed reply.
        /// </summary>
        private void replyCmd(Socket aSocket, JObject aReplyJson)
        {
            try
            {
                TLogView.log(TLogLevel.DEBUG, string.Format("reply Cmd: {0}, Paras:\n{1}", aReplyJson["Cmd"], aReplyJson));

                string replyStr = string.Format("{0}", aReplyJson);
                Byte[] rqVal = System.Text.Encoding.UTF8.GetBytes(replyStr + "#Vision");

                TLogView.log(TLogLevel.DEBUG, string.Format("reply Cmd length: {0}", rqVal.Length));

                // Sends happen under tcpLock, so replies from code locking the same object do not
                // interleave their bytes on the socket.
                lock (tcpLock)
                {
                    aSocket.Send(rqVal);
                }

            }
            catch (Exception e)
            {
                //弹窗告警
                TLogView.log(TLogLevel.ERROR, e.Message + ", replyCmd异常！\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// 做自动曝光
        /// </summary>
        /// <param name="aRobotIdx"></param>
        private async Task doAutoExposure(int aRobotIdx, TAutoExposureParams aParams)
        {
            // finalRes is replaced only when evaluationFunction and searchFunction are each 0 or
            // 1; any other value leaves the default result built below.
            TAutoExposureResCSharp finalRes;

            // 先记录下要做自动曝光时机器人的位置；以便后续修改工程项目代码加载用户配置时能通过机器人位置修正激光功率
            Point3D curPos = Common.PointCloudRef.getCurCamDeviceOriPos(aRobotIdx);
            // The robot position is logged before the enable check, so it is recorded even when
            // auto exposure is skipped.
            TLogView.log(TLogLevel.INFO, String.Format("自动曝光位置点(x,y,z):{0:F3},{1:F3},{2:F3}", curPos.x, curPos.y, curPos.z));

            if (!Common.userConfig.isAutoTurnExposureViaTracking)
            {
                TLogView.log(TLogLevel.INFO, "未勾选需要自动曝光，跳过自动曝光流程");
                return;
            }

            // 构造参数，领域算法+搜索算法
            TGlobalMeanParasCSharp globalMeanParas = new TGlobalMeanParasCSharp(aParams.mTargetValue,
                                                            aParams.mToleranceValue,
                                                            new TCameraExposureParasCSharp(18000, 100),
                                                            new TLaserRateParasCSharp((int)Common.userConfig.laserDutyCycle[aRobotIdx],
                                                            100,
                                                            40));
            // Both parameter sets are built whatever evaluationFunction selects, though only one
            // is used. Both start from the robot's current laser duty cycle.
            TBrightnessPixelParasCSharp brightnessPixelParas = new TBrightnessPixelParasCSharp((int)aParams.mTargetValue,
                                                            (int)aParams.mToleranceValue,
                                                            aParams.mThresholdValue,
                                                            new TCameraExposureParasCSharp(18000, 100),
                                                            new TLaserRateParasCSharp((int)Common.userConfig.laserDutyCycle[aRobotIdx],
                                                            100,
                                                            40));
            finalRes = new TAutoExposureResCSharp();

            // The search runs on a thread-pool thread and the caller awaits it, so the blocking
            // exposure calls do not hold the calling thread. evaluationFunction 0 uses global mean
            // and 1 uses brightness pixels; searchFunction 0 uses dichotomy and 1 uses the
            // nonlinear search. The duty cycle in userConfig is overwritten only when the result
            // carries a laser rate.
            await Task.Run(() => {
                switch (Common.userConfig.evaluationFunction)
                {
                    case 0:
                        if (Common.userConfig.searchFunction == 0)
                            finalRes = TAutoExposure.doAutoExposureByGlobalMeanAndDichotomy(globalMeanParas, aRobotIdx);
                        if (Common.userConfig.searchFunction == 1)
                            finalRes = TAutoExposure.doAutoExposureByGlobalMeanAndNonlinear(globalMeanParas, aRobotIdx);
                        break;
                    case 1:
                        if (Common.userConfig.searchFunction == 0)
                            finalRes = TAutoExposure.doAutoExposureByBrightnessPixelAndDichotomy(brightnessPixelParas, aRobotIdx);
                        if (Common.userConfig.searchFunction == 1)
                            finalRes =TAutoExposure.doAutoExposureByBrightnessPixelAndNonlinear(brightnessPixelParas, aRobotIdx);
                        break;
                }

                // 修改界面的激光功率
                if (finalRes.mLaserRateRes.HasValue)
                    Common.userConfig.laserDutyCycle[aRobotIdx] = (int)finalRes.mLaserRateRes;
            });

        }

        /// <summary>
        /// Returns the part of all before the first occurrence of flag, or all unchanged when flag
        /// is absent. ("abc#def", "#") gives "abc", and ("abc", "#") also gives "abc".
        /// </summary>
        private string getFlagBefore(string all, string flag)
        {
            int where = all.IndexOf(flag);
            if (where < 0) return all;

            return all.Substring(0, where);
        }

        /// <summary>
        /// When scene images are saved, creates a folder Images\&lt;current time&gt; under the base
        /// save directory and publishes it as the sceneSaveDir parameter; otherwise sceneSaveDir is
        /// set to empty. saveDbgMsg reads the same parameter, so it must run after this.
        /// </summary>
        private void createDebugMsgDir()
        {


            if (Common.userConfig.saveImgScene)
            {
                //创建目录01：系统图片保存目录
                string newFloder = Common.VisionSystem.getEvneToBaseSaveDirRef()
                    + "\\" + "Images" + "\\" + Common.VisionSystem.getCurTime(1);
                if (!Directory.Exists(newFloder))
                    Directory.CreateDirectory(newFloder);

                Common.VisionSystem.APPaddOrSetParamString("sceneSaveDir", newFloder);
                //保存路径放在共享内存中，供track2.0使用，避免再次计算时间分割目录，导致detectPos文件找不到位置
            }
            else
            {
                Common.VisionSystem.APPaddOrSetParamString("sceneSaveDir", "");
            }
        }

        /// <summary>
        /// Writes detectPosDbgInfo to detectPos.txt in the folder stored by createDebugMsgDir, then
        /// resets sceneSaveDir so a later save does not reuse that folder. An empty stored path
        /// skips the write but still resets.
        /// </summary>
        private void saveDbgMsg()
        {
            if (Common.userConfig.saveImgScene)
            {
                string floder = Common.VisionSystem.APPgetParamString("sceneSaveDir");
                if (floder != "") 
                {
                    string detectPosDbgFile = floder + "\\" + "detectPos.txt";
                    File.WriteAllLines(detectPosDbgFile, detectPosDbgInfo);
                }
                //清空一次共享内存
                Common.VisionSystem.APPaddOrSetParamString("sceneSaveDir", "");
            }
        }

        /// <summary>
        /// Same as createDebugMsgDir but controlled by saveImgFly. It shares the sceneSaveDir
        /// parameter, so whichever of the two ran last decides the folder.
        /// </summary>
        private void createDebugMsgDirFly()
        {
            if (Common.userConfig.saveImgFly)
            {
                //创建目录01：系统图片保存目录
                string newFloder = Common.VisionSystem.getEvneToBaseSaveDirRef()
                    + "\\" + "Images" + "\\" + Common.VisionSystem.getCurTime(1);
                if (!Directory.Exists(newFloder))
                    Directory.CreateDirectory(newFloder);
                //保存路径放在共享内存中，供track2.0使用，避免再次计算时间分割目录，导致detectPos文件找不到位置
                Common.VisionSystem.APPaddOrSetParamString("sceneSaveDir", newFloder);
                
            }
            else
            {
                Common.VisionSystem.APPaddOrSetParamString("sceneSaveDir", "");
            }
        }

        /// <summary>
        /// Resets sceneSaveDir after a fly run. When saveImgFly is off nothing is reset here,
        /// because createDebugMsgDirFly set it to empty in that case.
        /// </summary>
        private void clearDbgMsgFly()
        {
            if (Common.userConfig.saveImgFly)
            {
                //清空一次共享内存
                Common.VisionSystem.APPaddOrSetParamString("sceneSaveDir", "");
            }
        }

        /// <summary>
        /// Maps one pose to JSON: its score, the two point-cloud file paths as RedPointCloudPath
        /// and BluePointCloudPath, and the pose values as the array trsf.
        /// </summary>
        private JObject convertPoseToJObject(TRoughLocatePoseRef pose)
        {
            JObject result = new JObject();
            result["score"] = pose.mScore;
            result["RedPointCloudPath"] = pose.mUnoverlappingPointsInSceneFilepath;
            result["BluePointCloudPath"] = pose.mOccludingPointsInModelFilepath;
            JArray arr = new JArray();
            foreach (var item in pose.mPose)
            {
                arr.Add(item);
            }
            result.Add("trsf", arr);
            return result;
        }

        /// <summary>
        /// Keys the poses as result1, result2 and so on, keeping at most the first ten. Three poses
        /// give result1 to result3, fifteen give result1 to result10, and an empty list gives an
        /// empty object.
        /// </summary>
        private JObject convertPosesToJObject(List<TRoughLocatePoseRef> poses)
        {
            JObject result = new JObject();
            int num = Math.Min(10, poses.Count);
            for (int i = 0; i < num; i++)
            {
                result["result" + (i + 1).ToString()] = convertPoseToJObject(poses[i]);
            }
            return result;
        }

        #endregion
    }
}
