/*
 * Handles socket commands that start point-cloud weld-seam detection or drive hand-eye
 * calibration; each handler answers with a JSON object that echoes the command name and the
 * request Id. doCmd_startDetectCloud reads CloudType and hands the command to a type-specific
 * handler. The plane, one-plane and overlap types share doCmd_PlanesCloudDetect, which fills a
 * TWeldModelParaRef from the JSON and then calls Common.PointCloudRef.startDetect. A missing model
 * file or data file switches off flags on the parameter objects shared through
 * Common.PointCloudRef, and this code never sets them back to true. The calibration handlers
 * mostly pass straight through to Common.AutoCaliSystem and the laser system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using ManageCpp;
using Newtonsoft.Json.Linq;
using valreVo;
using Newtonsoft.Json;

namespace EvneTo
{
    partial class TAgreementMelriNex
    {
        /// <summary>
        /// Parses a plane-type detection command into a TWeldModelParaRef and starts detection. A
        /// missing required point replies with Result false and returns at once. A missing model or
        /// data file does not stop detection; it only turns off the features that need that file.
        /// The aCloudType argument selects which end points and normals are required further down.
        /// </summary>
        private void doCmd_PlanesCloudDetect(Socket aSocket, JObject aJsonCmd, int aRobotIdx, int aCloudType)
        {
            // Result starts as false, so every early return reports failure; only the final step
            // sets it to true.
            JObject replyJson = new JObject { {"Cmd", CMD_startDetectCloud},{"Id", aJsonCmd["Id"]},{"Result",false }};

            
            TLogView.log(TLogLevel.debug, aJsonCmd.ToString());
            // There is no try block here, so a missing or non-numeric ScanType or HoleType throws
            // instead of sending a reply.
            int scanType = int.Parse(aJsonCmd["ScanType"].ToString());
            TWeldModelParaRef weldPara = new TWeldModelParaRef();
            weldPara.scanType = scanType;
            // The dispatcher passes only eCloud2Plane, eCloud1Plane or eCloud2Plane_OverLap, so
            // the final else branch runs only if this method is called from somewhere else.
            weldPara.cloudType = (TCloudType)aCloudType;

            weldPara.holeType = int.Parse(aJsonCmd["HoleType"].ToString());

            // isModifySeek is optional and defaults to false. bool.Parse ignores case, so both
            // "true" and the "True" produced by a JSON boolean are accepted.
            bool isModifySeek = false;
            if (aJsonCmd.ContainsKey("isModifySeek"))
                isModifySeek = bool.Parse(aJsonCmd["isModifySeek"].ToString());
            if (isModifySeek)
            {
                // A missing ModifyMatrix only logs a warning. isModifySeek stays true, so the
                // matrix still holds its value from construction and is still applied to startPos
                // and the end points below.
                if (!getMatrix4DFromJson(aJsonCmd, "ModifyMatrix", ref weldPara.modifyMatrix))
                {
                    TLogView.log2Host(TLogLevel.warn, "读不到修正寻位信息", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                }
            }

           
            // StartPos is required; without it the method replies false before any shared
            // parameters are changed.
            if (!getPoint3DFromJson(aJsonCmd, "StartPos", ref weldPara.startPos))
            {
                replyCmd(aSocket, replyJson); return;
            }



            
            if (!getPoint3DFromJson(aJsonCmd, "StartPosReal", ref weldPara.startPosReal))
            {
                replyCmd(aSocket, replyJson); return;
            }

            // Only startPos is transformed here; startPosReal is left as read. The transform runs
            // after both reads, so a failed read never leaves a half-transformed parameter set.
            if (isModifySeek)
            {
                weldPara.startPos = transformPoint3D(weldPara.modifyMatrix, weldPara.startPos);
            }

            // GroundFunc is optional: the failure branch is empty, and groundFunc keeps its value
            // from construction.
            if (!getPoint4DFromJson(aJsonCmd, "GroundFunc", ref weldPara.groundFunc))
            {
            }

            // Stays true only while a usable model file is known; both the missing-key branch and
            // the missing-file branch clear it.
            bool isRenameOn = true;
            
            // With no model path, local registration and model analysis are switched off on all
            // three shared plane parameter objects, so the detection started below runs without
            // them.
            if (!getStringFromJson(aJsonCmd, "PointCloudFileName", ref weldPara.localMeshFilePath))
            {
                isRenameOn = false;
                //关闭模型解析和局部优化
                Common.PointCloudRef.m2planeParaRef.mIsLocalRegistrationOn = false;
                Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn = false;
                Common.PointCloudRef.mStepPlaneParaRef.mIsLocalRegistrationOn = false;
                Common.PointCloudRef.m2planeParaRef.mIsModelAnalyseOn = false;
                Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn = false;
                Common.PointCloudRef.mStepPlaneParaRef.mIsModelAnalyseOn = false;
                TLogView.log2Host(TLogLevel.warn, "模型文件路径为空，已关闭解析/局部优化，107图纸要使用该功能需重映射刀路，108图纸为bug", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                TLogView.log(TLogLevel.error, "读取PointCloudFileName失败为空，isRenameOn =" + isRenameOn.ToString());
            }

            TLogView.log(TLogLevel.debug, "读取路径后localMeshFilePath："+ weldPara.localMeshFilePath);

            if (isRenameOn)
            {
               
                // File.Exists is also false for a null or empty path, so an empty
                // PointCloudFileName ends up in this branch as well and disables the same
                // features.
                if (!File.Exists(weldPara.localMeshFilePath))
                {
                    isRenameOn = false;
                    Common.PointCloudRef.m2planeParaRef.mIsLocalRegistrationOn = false;
                    Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn = false;
                    Common.PointCloudRef.mStepPlaneParaRef.mIsLocalRegistrationOn = false;
                    Common.PointCloudRef.m2planeParaRef.mIsModelAnalyseOn = false;
                    Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn = false;
                    Common.PointCloudRef.mStepPlaneParaRef.mIsModelAnalyseOn = false;
                    TLogView.log2Host(TLogLevel.warn, "模型文件路径存在，但文件为空，已关闭解析/局部优化，107图纸要使用该功能需重映射刀路，108图纸为bug", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                    TLogView.log(TLogLevel.error, "该路径的模型文件不存在:" + weldPara.localMeshFilePath);
                }
                
            }
            if (isRenameOn)
            {
                // Keeps the original path, because localMeshFilePath is overwritten with the
                // renamed or transformed path below.
                string str = weldPara.localMeshFilePath;
                // The mesh is loaded from the original path before any rename or transform.
                Common.PointCloudRef.loadLocalMeshModel(str, false, aRobotIdx);

                if (isModifySeek)
                {
                    // The weldPara passed here already holds the transformed startPos and the
                    // modify matrix; the returned path replaces localMeshFilePath.
                    weldPara.localMeshFilePath = Common.PointCloudRef.transformOBJAndSave(str, weldPara, aRobotIdx);
                    TLogView.log(TLogLevel.debug, "修正mesh重命名：" + weldPara.localMeshFilePath);
                }
                else
                {
                    weldPara.localMeshFilePath = Common.PointCloudRef.renameFileToPCD(str, aRobotIdx);
                    TLogView.log(TLogLevel.debug, "mesh重命名：" + weldPara.localMeshFilePath);
                }
                
               
                // An empty returned path is only logged, and detection goes on with that empty
                // path.
                if(weldPara.localMeshFilePath.Length == 0)
                {
                    TLogView.log(TLogLevel.error, "局部优化PointCloudFileName为空");
                }

            }

            // Without WeldId the CAD buffer flag is switched off and weldId keeps its value from
            // construction. long.Parse throws on a non-numeric WeldId.
            if(!aJsonCmd.ContainsKey("WeldId"))
            {

                Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn = false;
                TLogView.log2Host(TLogLevel.warn, "通用数据节点-焊缝id为空", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                TLogView.log(TLogLevel.error, "通用数据节点-焊缝id为空");
               
            }
            else
            {
                weldPara.weldId = long.Parse(aJsonCmd["WeldId"].ToString());
                TLogView.log(TLogLevel.error, "通用数据节点-焊缝id读取完毕");
            }

            // The CAD buffer data follows the same pattern as the model file: a missing key or a
            // missing file turns the feature off but does not stop detection.
            if (!getStringFromJson(aJsonCmd, "UniversalData", ref weldPara.cadBufFilePath))
            {
                Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn = false;
                TLogView.log2Host(TLogLevel.warn, "通用数据文件路径为空", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                TLogView.log(TLogLevel.error, "通用数据文件路径为空");
               
            }
            else
            {
                if (!File.Exists(weldPara.cadBufFilePath))
                {
                    Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn = false;
                    TLogView.log2Host(TLogLevel.warn, "通用数据文件路径存在，但文件为空", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                    TLogView.log(TLogLevel.error, "该路径的通用数据文件不存在:" + weldPara.cadBufFilePath);
                }
                else
                {
                    string filePath_cadBuf = weldPara.cadBufFilePath;
                    // Only the renamed path is stored in weldPara; loadCadBufAllData below still
                    // receives the original path kept in filePath_cadBuf.
                    weldPara.cadBufFilePath = Common.PointCloudRef.renameFileToPCD(filePath_cadBuf, aRobotIdx);
                    TLogView.log(TLogLevel.debug, "buf文件重命名：" + weldPara.cadBufFilePath);
                    // The flag may already have been cleared earlier in this call by a missing
                    // WeldId, which is why the WeldId check has to run first. With no WeldId the
                    // buffer file is renamed but not loaded.
                    if (Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn==true)
                    { 
                        //以通用数据buf文件为主添加歧义信息
                        Common.PointCloudRef.loadCadBufAllData(filePath_cadBuf, weldPara.weldId, aRobotIdx);                     
                    }
                 }
            }

                TLogView.log(TLogLevel.debug, string.Format(@"startPos
                x:{0:f3},
                y:{1:f3},
                z:{2:f3}", weldPara.startPos.x, weldPara.startPos.y, weldPara.startPos.z));


            // Control.Invoke runs the close on the UI thread and blocks until it finishes, so the
            // pop-up is closed before the mode is reset.
            Common.mainFrmRef.Invoke(new Action(() => Common.PointCloudRef.closePointCloudPopWindow()));
            TLogView.log(TLogLevel.debug, "close弹窗完");

            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 0;
            TLogView.log(TLogLevel.debug, "update完");


            // The two-plane case needs three end points and three normals. With isModifySeek only
            // the end points are transformed, not the normals.
            if (weldPara.cloudType == TCloudType.eCloud2Plane)
            {
                TLogView.log(TLogLevel.debug, "开始识别三平面");
                if (!getPoint3DFromJson(aJsonCmd, "EndPos1", ref weldPara.endPos_1))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if (!getPoint3DFromJson(aJsonCmd, "EndPos2", ref weldPara.endPos_2))
                {
                    replyCmd(aSocket, replyJson); return;
                }



                if (!getPoint3DFromJson(aJsonCmd, "EndPos3", ref weldPara.endPos_3))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if (!getPoint3DFromJson(aJsonCmd, "NormalVec1", ref weldPara.normal_coarsePlane_1))
                {
                    replyCmd(aSocket, replyJson); return;
                }
                if (!getPoint3DFromJson(aJsonCmd, "NormalVec2", ref weldPara.normal_coarsePlane_2))
                {
                    replyCmd(aSocket, replyJson); return;
                }
                if (!getPoint3DFromJson(aJsonCmd, "NormalVec3", ref weldPara.normal_coarsePlane_3))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if (isModifySeek)
                {
                    weldPara.endPos_1 = transformPoint3D(weldPara.modifyMatrix, weldPara.endPos_1);
                    weldPara.endPos_2 = transformPoint3D(weldPara.modifyMatrix, weldPara.endPos_2);
                    weldPara.endPos_3 = transformPoint3D(weldPara.modifyMatrix, weldPara.endPos_3);
                }


            }
            else if (weldPara.cloudType == TCloudType.eCloud1Plane)
            {
                TLogView.log(TLogLevel.debug, "开始识别两平面");

                if (!getPoint3DFromJson(aJsonCmd, "EndPos1", ref weldPara.endPos_1))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if (!getPoint3DFromJson(aJsonCmd, "NormalVec1", ref weldPara.normal_coarsePlane_1))
                {
                    replyCmd(aSocket, replyJson); return;
                }
                if (!getPoint3DFromJson(aJsonCmd, "NormalVec2", ref weldPara.normal_coarsePlane_2))
                {
                    replyCmd(aSocket, replyJson); return;
                }
                if (!getPoint3DFromJson(aJsonCmd, "NormalVec3", ref weldPara.normal_coarsePlane_3))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if(!getPoint3DFromJson(aJsonCmd, "NormalVec4", ref weldPara.normal_coarsePlane_4))
                {
                }


            }
            else if(weldPara.cloudType == TCloudType.eCloud2Plane_OverLap)
            {
                TLogView.log(TLogLevel.debug, "开始识别飞行搭接");

                if (!getPoint3DFromJson(aJsonCmd, "EndPos1", ref weldPara.endPos_1))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if (!getPoint3DFromJson(aJsonCmd, "NormalVec1", ref weldPara.normal_coarsePlane_1))
                {
                    replyCmd(aSocket, replyJson); return;
                }
                if (!getPoint3DFromJson(aJsonCmd, "NormalVec2", ref weldPara.normal_coarsePlane_2))
                {
                    replyCmd(aSocket, replyJson); return;
                }
                if (!getPoint3DFromJson(aJsonCmd, "NormalVec3", ref weldPara.normal_coarsePlane_3))
                {
                    replyCmd(aSocket, replyJson); return;
                }

                if (!getPoint3DFromJson(aJsonCmd, "NormalVec4", ref weldPara.normal_coarsePlane_4))
                {
                }
            }
            else
            {
                // By this point the shared flags may already have been changed and the model
                // renamed, even though the reply is false.
                TLogView.log(TLogLevel.error, "飞行寻位-不支持的场景点云");
                replyCmd(aSocket, replyJson); return;
            }


            TLogView.log(TLogLevel.debug, "准备保存txt，状态为："+Common.userConfig.mIsSavePointCloudOn.ToString());
            
            // The parameters are saved before detection starts, so the saved text matches what
            // startDetect receives.
            if (Common.userConfig.mIsSavePointCloudOn)
            {
               
                save_cloudDetectPara2Txt(weldPara, aRobotIdx);
            }

            // The return value of startDetect is not checked, so Result true means only that
            // detection was handed off.
            Common.PointCloudRef.startDetect(weldPara, aRobotIdx);
            replyJson["Result"] = true;
            replyJson["CloudType"] = aCloudType;
            replyCmd(aSocket, replyJson);
        }


        /// <summary>
        /// Starts registration-based detection. Unlike the plane handler, a missing
        /// PointCloudFileName or a missing file ends the command with Result false rather than
        /// disabling features. Both failure branches reply without a return statement; the if/else
        /// nesting is what keeps them from reaching startDetect.
        /// </summary>
        private void doCmd_RegistDetect(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };
           
            TLogView.log(TLogLevel.debug, "进入配准寻位cmd");
            TLogView.log(TLogLevel.debug, aJsonCmd.ToString());


            TRegistDetectParamRef detectPara = new TRegistDetectParamRef();
            detectPara.mCloudType = TCloudType.eCloudRegist;



          
            if (!getStringFromJson(aJsonCmd, "PointCloudFileName", ref detectPara.mLocalMeshFilePath))
            {
                TLogView.log2Host(TLogLevel.warn, "模型文件cmd节点为空，无法识别", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                TLogView.log(TLogLevel.error, "PointCloudFileName的cmd节点为空");
                replyCmd(aSocket, replyJson);
            }
            else
            {
                string localMeshFilePath = detectPara.mLocalMeshFilePath;
                if (!File.Exists(localMeshFilePath))
                {
                    
                    TLogView.log2Host(TLogLevel.warn, "模型文件路径存在，但文件为空", THostSoftware.mBRITERO, TEmbeddedSoftware.mCM);
                    TLogView.log(TLogLevel.error, "该路径的模型文件不存在:" + localMeshFilePath);
                    replyCmd(aSocket, replyJson);
                }
                else
                {
                    Common.PointCloudRef.loadLocalMeshModel(localMeshFilePath, false, aRobotIdx);
                    
                    // The renamed path goes into detectPara, but the log line below prints the
                    // original path.
                    detectPara.mLocalMeshFilePath = Common.PointCloudRef.renameFileToPCD(localMeshFilePath, aRobotIdx);
                    TLogView.log(TLogLevel.debug, "mesh重命名：" + localMeshFilePath);
                    // The pop-up is closed synchronously on the UI thread, and the mode is reset
                    // afterwards, in the same order as in the plane handler.
                    Common.mainFrmRef.Invoke(new Action(() => Common.PointCloudRef.closePointCloudPopWindow()));


                    Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 0;


                    TLogView.log(TLogLevel.debug, "准备保存txt，状态为：" + Common.userConfig.mIsSavePointCloudOn.ToString());

                    if (Common.userConfig.mIsSavePointCloudOn)
                    {
                      
                        save_registDetectPara2Txt(detectPara, aRobotIdx);
                    }
                    // The score threshold is copied from the user configuration just before
                    // detection starts, so the saved text does not include it.
                    detectPara.mResScore = Common.userConfig.mRegistDetectScore;
                    Common.PointCloudRef.startDetect(detectPara, aRobotIdx);
                    replyJson["Result"] = true;
                    replyJson["CloudType"] = (int)TCloudType.eCloudRegist;
                    replyCmd(aSocket, replyJson);
                }
            }

        }

        /// <summary>
        /// Dispatches on CloudType. int.Parse throws if the key is missing or not a number. Three
        /// plane-type cases share one handler and pass the type on so it can choose which fields to
        /// read. An unknown type replies with Result false.
        /// </summary>
        private void doCmd_startDetectCloud(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {

            JObject replyJson = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };
            TLogView.log(TLogLevel.debug, "收到开始飞行寻位识别指令");
            
            int cloudType_ = int.Parse(aJsonCmd["CloudType"].ToString()); 

            switch (cloudType_)
            {
                case (int)TCloudType.eCloud2Plane :
                    doCmd_PlanesCloudDetect(aSocket, aJsonCmd, aRobotIdx, cloudType_);
                    break;
                case (int)TCloudType.eCloud1Plane:
                    doCmd_PlanesCloudDetect(aSocket, aJsonCmd, aRobotIdx, cloudType_);
                    break;
                case (int)TCloudType.eCloudCurve:
                    doCmd_runWayCloudDetect(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eCloudCylinder_1plane:
                    doCmd_Cylinder2PlaneCloudDetect(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eCloud2Cylinder:
                    doCmd_2CylinderDetect(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eCloudArbitraryCurves:
                    doCmd_ArbitraryCurves(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eButtWeldPipeIns:
                    doCmd_ButtWeld(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eCloud2Plane_OverLap:
                    doCmd_PlanesCloudDetect(aSocket, aJsonCmd, aRobotIdx, cloudType_);
                    break;
                case (int)TCloudType.eCloudRegist:
                    doCmd_RegistDetect(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eCutoffCylinderCurve:
                    doCmd_CutoffCylinderCurve(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (int)TCloudType.eFullCylinerCurve:
                    doCmd_FullCylinerCurve(aSocket, aJsonCmd, aRobotIdx);
                    break;
                default:
                    replyCmd(aSocket, replyJson);
                    break;

            }
            
        }



        /// <summary>
        /// Serializes the whole parameter object with Json.NET and writes it to the save-file name
        /// plus ".txt". Any write exception is logged and swallowed, so a failed save never stops
        /// detection.
        /// </summary>
        private void save_runWayCloudDetectPara2Txt(TRunWayDetectParam a_weldPara, int aRobotIdx)
        {
            string a_weldParaStr = JsonConvert.SerializeObject(a_weldPara);//将工件识别参数序列化为json文本
            string fileName = Common.PointCloudRef.getFileName_save_cloud(aRobotIdx);
            try
            {
                File.WriteAllText(fileName + ".txt", a_weldParaStr);
            }
            catch (Exception exc)
            {
                TLogView.log(TLogLevel.error, exc.Message + ", 保存圆弧点云识别参数文件到TXT异常！\n" + exc.StackTrace);
               
            }
        }

        /// <summary>
        /// Writes the raw command JSON, not a parsed parameter object, to the same kind of save
        /// file; errors are only logged.
        /// </summary>
        private void save_CloudDetectPara2Txt(JObject aJsonCmd, int aRobotIdx)
        {
            string fileName = Common.PointCloudRef.getFileName_save_cloud(aRobotIdx);
            try
            {
                File.WriteAllText(fileName + ".txt", aJsonCmd.ToString());
            }
            catch (Exception exc)
            {
                TLogView.log(TLogLevel.error, exc.Message + ", save_CloudDetectPara2Txt异常！\n" + exc.StackTrace);

            }
        }


        /// <summary>
        /// Triangular-pyramid detection. It first calls breakLoopAfterDetectCache(true) and
        /// requires TopPt. Result mirrors mHaveRes, but all four points are added to the reply even
        /// when there is no result.
        /// </summary>
        private void doCmd_TriangularPyramidDetect(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {

            JObject replyJson = new JObject { { "Cmd", CMD_TriangularPyramid }, { "Id", aJsonCmd["Id"] }, { "Result", false } };
            TLogView.log(TLogLevel.debug, "收到获取TriangularPyramid识别指令");

            Common.PointCloudRef.breakLoopAfterDetectCache(true, aRobotIdx);

            Point3D cameraCenter = new Point3D();
           
            if (!getPoint3DFromJson(aJsonCmd,"TopPt", ref cameraCenter)) {
                replyCmd(aSocket, replyJson); return;
            }

            TTriangularPyramidResRef res = Common.AutoCaliSystem.detectTriangularPyramidResAXXBRoughScan(aRobotIdx,cameraCenter);
            replyJson["Result"] = res.mHaveRes;

            replyJson.Add("TopPt", new JArray { res.mTopPt.x, res.mTopPt.y, res.mTopPt.z });
            replyJson.Add("BottomPt1", new JArray { res.mBottomPt1.x, res.mBottomPt1.y, res.mBottomPt1.z });
            replyJson.Add("BottomPt2", new JArray { res.mBottomPt2.x, res.mBottomPt2.y, res.mBottomPt2.z });
            replyJson.Add("BottomPt3", new JArray { res.mBottomPt3.x, res.mBottomPt3.y, res.mBottomPt3.z });
            replyCmd(aSocket, replyJson);
        }
        /// <summary>
        /// Sets the hand-eye matrix. StadiaMode is optional and defaults to TyMSeries. After a
        /// successful set, it checks the calibration matrix, sets the field, switches the form to
        /// eModelSet and clears the stored hand-eye data, then replies as the last step.
        /// </summary>
        private async void doCmd_CMD_SetHandEyeParam(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_SetHandEyeParam }, { "Id", aJsonCmd["Id"] }, { "Result", false } };
           
            TStadiaMode stadiaMode = TStadiaMode.TyMSeries;
            // string.Format turns the JSON token into text for int.Parse. The enum cast does not
            // reject numbers that match no defined mode.
            if (aJsonCmd.ContainsKey("StadiaMode")) stadiaMode = (TStadiaMode)int.Parse(string.Format("{0}", aJsonCmd["StadiaMode"]));
           
            List<double> matrixArr = new List<double>();
            // A missing or malformed matrix replies false before any calibration state is touched.
            if (!get44MatrixFromJson(aJsonCmd, "HandEyeMatrix", ref matrixArr)) {
                replyCmd(aSocket, replyJson); return;
            }

            if (!Common.AutoCaliSystem.setHandEyeMatrix(matrixArr, stadiaMode, aRobotIdx))
            {
                TLogView.log(TLogLevel.error, "设置手眼参数失败");
                replyCmd(aSocket, replyJson); return;
            }
            baseFunc.checkCaliMat(Common.runningConfig.deviceParam.deviceType);
            baseFunc.setField2MelriNex(stadiaMode, aRobotIdx);
            replyJson["Result"] = true;
            // The null-conditional call skips the form switch when no handler is attached.
            Common.frmChange?.Invoke(TFrmType.eModelSet);
            Common.CalibrateSystem.clearHandEyePara(aRobotIdx);
            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Returns the stored AXXB calibration records. DataCnt is always set; fewer than 6 records
        /// gives Result false and no Data key. For example, 5 records give DataCnt 5 and Result
        /// false.
        /// </summary>
        private void doCmd_CMD_GetAllAXXBCaliData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_GetAllAXXBCaliData }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            List<TAXXBCaliDataRef> res = Common.AutoCaliSystem.getAllCaliData(aRobotIdx);
            replyJson["DataCnt"] = res.Count;

            if (res.Count < 6)
            {
                TLogView.log(TLogLevel.error, string.Format("获取标定数据失败，数据组数为{0}", res.Count));
            }
            else
            {
                replyJson["Result"] = true;
                JArray resArr = new JArray();
                foreach (TAXXBCaliDataRef elem in res)
                {
                    JObject record = new JObject();
                    // JArray.Add adds the items of the List one by one, so Cam is a flat [x, y, z]
                    // and Mcs a flat [x, y, z, rx, ry, rz].
                    record.Add("Cam", new JArray { new List<double> { elem.mCamPos.x, elem.mCamPos.y, elem.mCamPos.z } });
                    record.Add("Mcs", new JArray { new List<double> { elem.mMcsPos.x, elem.mMcsPos.y, elem.mMcsPos.z, elem.mMcsPos.rx, elem.mMcsPos.ry, elem.mMcsPos.rz } });
                    resArr.Add(record);
                }
                replyJson.Add("Data", resArr);
            }


            
            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Same reply layout and 6-record minimum as the AXXB query, but the records come from
        /// getAllCaliDataAXB.
        /// </summary>
        private void doCmd_GetAllAXBCaliData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_GetAllAXBCaliData }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            List<TAXBCaliDataRef> res = Common.AutoCaliSystem.getAllCaliDataAXB(aRobotIdx);
            replyJson["DataCnt"] = res.Count;

            if (res.Count < 6)
            {
                TLogView.log(TLogLevel.error, string.Format("获取标定数据失败，数据组数为{0}", res.Count));
            }
            else
            {
                replyJson["Result"] = true;
                JArray resArr = new JArray();
                foreach (TAXBCaliDataRef elem in res)
                {
                    JObject record = new JObject();
                    record.Add("Cam", new JArray { new List<double> { elem.mCamPos.x, elem.mCamPos.y, elem.mCamPos.z } });
                    record.Add("Mcs", new JArray { new List<double> { elem.mMcsPos.x, elem.mMcsPos.y, elem.mMcsPos.z, elem.mMcsPos.rx, elem.mMcsPos.ry, elem.mMcsPos.rz } });
                    resArr.Add(record);
                }
                replyJson.Add("Data", resArr);
            }

            


            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Result is fixed at true. AbnormalStop counts only when its text equals "true" in any
        /// case, so a JSON boolean true, which prints as "True", matches.
        /// </summary>
        private void doCmd_CMD_EndGetAXXBData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_EndGetAXXBData }, { "Id", aJsonCmd["Id"] }, { "Result", true } };
            bool isAbnormal = false;
            if (aJsonCmd.ContainsKey("AbnormalStop"))       
            {   
                if (string.Equals(aJsonCmd["AbnormalStop"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                {
                    isAbnormal = true; 
                }
            }

            // The laser is switched off before the precise scan ends.
            TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            Common.AutoCaliSystem.endPreciseScan(aRobotIdx, isAbnormal);

            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Opens the laser with this robot's port, frequency and duty cycle taken from the
        /// per-robot config arrays, then starts the precise scan. Result is fixed at true.
        /// </summary>
        private void doCmd_CMD_StartGetAXXBData(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_StartGetAXXBData }, { "Id", aJsonCmd["Id"] }, { "Result", true } };
            TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx],
                (int)Common.userConfig.laserFrequency[aRobotIdx],
                (int)Common.userConfig.laserDutyCycle[aRobotIdx],
                aRobotIdx);
            Common.AutoCaliSystem.startPreciseScan(aRobotIdx);

            replyCmd(aSocket, replyJson);
        }

        /// <summary>
        /// Only passes the save-calibration-point-cloud setting to the calibration system for this
        /// robot and replies true.
        /// </summary>
        private void doCmd_CMD_StartAutoAXXB(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject replyJson = new JObject { { "Cmd", CMD_StartAutoAXXB }, { "Id", aJsonCmd["Id"] }, { "Result", false } };
            Common.AutoCaliSystem.setSavePointCloudEnable(Common.userConfig.saveCaliPointCloud, aRobotIdx);
            replyJson["Result"] = true;

            replyCmd(aSocket, replyJson);
        }
    }

    
}
