/*
 * Turns JSON commands from a host socket into calls on the vision, point-cloud, laser and
 * calibration subsystems, then sends a JSON reply on the same socket. Each detection handler works
 * the same way. It builds a reply with Result false, copies geometry from the command into a typed
 * parameter object, and sends that reply early if a required key is missing. Otherwise it may save
 * the command for replay and calls Common.PointCloudRef.startDetect. The reply with Result true
 * goes out only after that call returns. The CAD buffer flag in
 * Common.PointCloudRef.mGeneralParamRef is shared state: doCmd_ArbitraryCurves can switch it off,
 * and doCmd_ButtWeld starts from its current value.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using ManageCpp;
using valreVo;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;

namespace EvneTo
{
    internal partial class TAgreementMelriNex
    {
        //识别对接圆柱
        void doCmd_Cylinder2PlaneCloudDetect(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // The reply starts with Result false, so every early return below reports failure with
            // no extra work. Id is echoed back as the same JSON token the host sent.
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            //为了后续RST的添加判断，目前 mNeedShow 值取false
            TLogView.log(TLogLevel.lInfo, "开始识别十字网架圆柱");

            // When the command has no GeomInfo, none of the fields below are filled and detection
            // still starts with the parameter object's default values.
            TCylinder2PlaneDetectParamRef param = new TCylinder2PlaneDetectParamRef();
            if (aJsonCmd.ContainsKey("GeomInfo"))
            {
                JObject geomInfoArray = (JObject)aJsonCmd["GeomInfo"];

                // The vectors are read in a fixed order. The first one getPoint3DFromJson cannot
                // read sends the failure reply and stops parsing.
                if (!getPoint3DFromJson(geomInfoArray, "SidePlaneVec", ref param.sidePlaneVec_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "BottomPlaneVec", ref param.bottomPlaneVec_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "IntersectionPoint", ref param.intersectionPoint_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "SideWeldLineEndPos", ref param.SideWeldLineEndPos_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "BottomWeldLineEndPos", ref param.BottomWeldLineEndPos_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "CircleCenter", ref param.circleCenter_cad)) { replyCmd(aSocket, result); return; }


                // The radius is turned into text and then parsed. A number sent as a JSON string
                // is accepted, and non-numeric text makes float.Parse throw a FormatException.
                if (geomInfoArray.ContainsKey("CircleR"))
                    param.circleR_cad = float.Parse(((JValue)geomInfoArray["CircleR"]).ToString());
                else
                { replyCmd(aSocket, result); return; }
            }

            param.mNeedShow = false;
            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                // The raw command is saved before startDetect runs, so it is kept even if
                // detection then fails.
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }
            // The host gets Result true once startDetect has returned. The reply confirms that
            // detection was started, not that a shape was found.
            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            // CloudType tells the host which detector was started. Of the detection handlers here,
            // only this one, the intersecting-cylinder, butt-weld and runway handlers set it.
            result["CloudType"] = (int)TCloudDetectTypeRef.ct_cylinder2Plane;
            replyCmd(aSocket, result);

            return;
        }

        void doCmd_2CylinderDetect(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            TLogView.log(TLogLevel.lInfo, "开始识别相贯圆柱");
            // Unlike the other detectors, this one reads its keys from the top level of the
            // command, not from a GeomInfo object. The key names must be spelled exactly as
            // written, including "CyclinderVec".
            TIntersectingCylindersParamRef param = new TIntersectingCylindersParamRef();

            if (!getPoint3DFromJson(aJsonCmd, "CyclinderVec1", ref param.cylinder1Vec_cad)) { replyCmd(aSocket, result); return; }
            if (!getPoint3DFromJson(aJsonCmd, "CyclinderVec2", ref param.cylinder2Vec_cad)) { replyCmd(aSocket, result); return; }

            // Both radii go through text before parsing, so a quoted number is accepted as well as
            // a plain one.
            param.cylinder1R_cad = float.Parse(((JValue)aJsonCmd["CircleR1"]).ToString());
            param.cylinder2R_cad = float.Parse(((JValue)aJsonCmd["CircleR2"]).ToString());

            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }

            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            result["CloudType"] = (int)TCloudDetectTypeRef.ct_2Cylinder; ;
            replyCmd(aSocket, result);

            return;
        }

        void doCmd_ArbitraryCurves(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            TLogView.log(TLogLevel.lInfo, "开始识别任意曲线");

            TArbitraryCurvesParamRef param = new TArbitraryCurvesParamRef();
            // The local-registration switch comes from user configuration, not from the command.
            param.isLocalRegistrationOn = Common.userConfig.mIsScanLocalRegistrationOn;
            if (aJsonCmd.ContainsKey("GeomInfo"))
            {
                JObject geomInfoArray = (JObject)aJsonCmd["GeomInfo"];

                // ProjectFaceVec is read by array index 0..2, not through getPoint3DFromJson.
                // needProjected is set to true only on this path.
                if (geomInfoArray.ContainsKey("ProjectFaceVec"))
                {
                    JArray projectFaceVec = (JArray)geomInfoArray["ProjectFaceVec"];
                    param.projectFaceVec.x = (double)projectFaceVec[0];
                    param.projectFaceVec.y = (double)projectFaceVec[1];
                    param.projectFaceVec.z = (double)projectFaceVec[2];
                    param.needProjected = true;
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字ProjectFaceVec！");
                    replyCmd(aSocket, result); return;
                }
                // The return value is ignored here, so a missing CircleCenter does not abort.
                // param.circleCenter keeps whatever value it already had.
                getPoint3DFromJson(geomInfoArray, "CircleCenter", ref param.circleCenter);

                if (geomInfoArray.ContainsKey("ControlPnts"))
                {
                    // Every control point must have exactly three values. For example,
                    // [[1,2,3],[4,5]] fails at i = 1, and the log names that index. An empty array
                    // produces an empty list and passes.
                    param.mControlPts = new List<Point3D>();
                    JArray ControlPoss = (JArray)geomInfoArray["ControlPnts"];
                    for (int i = 0; i < ControlPoss.Count; i++)
                    {
                        Point3D point = new Point3D();
                        if (ControlPoss[i].Count() != 3)
                        {
                            TLogView.log(TLogLevel.lError, "关键字ControlPos第" + i + "个点个数不为3");
                            replyCmd(aSocket, result); return;
                        }
                        point.x = (double)ControlPoss[i][0];
                        point.y = (double)ControlPoss[i][1];
                        point.z = (double)ControlPoss[i][2];
                        param.mControlPts.Add(point);
                    }
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字ControlPnts！");
                    replyCmd(aSocket, result); return;
                }

                // CircleR and Thickness are optional and keep their default values when absent.
                // ModelType below is required.
                if (geomInfoArray.ContainsKey("CircleR"))
                {
                    param.circleR = (float)geomInfoArray["CircleR"];
                }

                if (geomInfoArray.ContainsKey("ModelType"))
                {
                    param.mModelType = (int)geomInfoArray["ModelType"];
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字ModelType！");
                    replyCmd(aSocket, result); return;
                }

                if (geomInfoArray.ContainsKey("Thickness"))
                {
                    param.thickness = (float)geomInfoArray["Thickness"];
                }
            }
            else
            {
                TLogView.log(TLogLevel.lError, "缺少关键字GeomInfo！");
                replyCmd(aSocket, result); return;
            }


            // The model file is optional. If the key is missing or the file does not exist, the
            // host only gets a warning and fullModelFilePath stays as it was read.
            if (!getStringFromJson(aJsonCmd, "PointCloudFileName", ref param.fullModelFilePath))
            {
                TLogView.log2Host(TLogLevel.lWarn, "模型文件路径为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
            }
            else
            {
                if (!File.Exists(param.fullModelFilePath))
                {
                    TLogView.log2Host(TLogLevel.lWarn, "模型文件路径存在，但文件为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                    TLogView.log(TLogLevel.lError, "该路径的模型文件不存在:" + param.fullModelFilePath);
                }
                else
                {
                    string oldPath = param.fullModelFilePath;
                    // The mesh is loaded from the original path first. Only after that is the path
                    // replaced by the value renameFileToPCD returns, which is what the detector
                    // receives.
                    Common.PointCloudRef.loadLocalMeshModel(oldPath, false, aRobotIdx);

                    param.fullModelFilePath = Common.PointCloudRef.renameFileToPCD(param.fullModelFilePath, aRobotIdx);
                    TLogView.log(TLogLevel.lInfo, "mesh重命名：" + param.fullModelFilePath);
                }
            }
            // The logged path is whatever ended up in the parameter object: the renamed path, the
            // unchecked original, or the unchanged field.
            TLogView.log(TLogLevel.lInfo, "参考完整模型读取路径为：" + param.fullModelFilePath);


            // WeldId is optional for this detector. If it is absent, weldId keeps its default
            // value. If present, it is parsed through text as a long.
            if (!aJsonCmd.ContainsKey("WeldId"))
            {
                TLogView.log2Host(TLogLevel.lWarn, "通用数据节点-焊缝id为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                TLogView.log(TLogLevel.lError, "通用数据节点-焊缝id为空");
            }
            else
            {
                param.weldId = long.Parse(((JValue)aJsonCmd["WeldId"]).ToString());
                TLogView.log(TLogLevel.lError, "通用数据节点-焊缝id读取完毕");
            }


            // If the UniversalData key is absent, nothing else changes. If the key is present but
            // the file does not exist, the shared mIsCadBufDataOn flag is switched off. That
            // change lasts beyond this command, and doCmd_ButtWeld later copies that flag.
            if (!getStringFromJson(aJsonCmd, "UniversalData", ref param.cadBufFilePath))
            {
                TLogView.log2Host(TLogLevel.lWarn, "通用数据文件路径为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                TLogView.log(TLogLevel.lError, "通用数据文件路径为空");
            }
            else
            {
                if (!File.Exists(param.cadBufFilePath))
                {
                    //如果buf文件未读取到，则对应buf功能关闭
                    Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn = false;
                    TLogView.log2Host(TLogLevel.lWarn, "通用数据文件路径存在，但文件为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                    TLogView.log(TLogLevel.lError, "该路径的通用数据文件不存在:" + param.cadBufFilePath);
                }
                else
                {
                    // The detector gets the renamed buffer path. This handler does not load the
                    // buffer data itself.
                    string oldPath = param.cadBufFilePath;
                    //算法的需求，需要将mesh路径改成PCD
                    param.cadBufFilePath = Common.PointCloudRef.renameFileToPCD(oldPath, aRobotIdx);
                    TLogView.log(TLogLevel.lInfo, "buf文件重命名：" + param.cadBufFilePath);
                }
            }

            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }

            // No CloudType is added to this reply. The host gets only Cmd, Id and Result.
            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            replyCmd(aSocket, result);

            return;
        }

        void doCmd_CutoffCylinderCurve(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            TLogView.log(TLogLevel.lInfo, "开始识别截断圆弧");

            // The truncated arc reuses the arbitrary-curve parameter type. BottomPlaneVec goes
            // into projectFaceVec, a single control point comes from IntersectionPoint, and
            // mModelType is fixed further down. needProjected and isLocalRegistrationOn are not
            // set here.
            TArbitraryCurvesParamRef param = new TArbitraryCurvesParamRef();
            if (aJsonCmd.ContainsKey("GeomInfo"))
            {
                JObject geomInfoArray = (JObject)aJsonCmd["GeomInfo"];

                if (!getPoint3DFromJson(geomInfoArray, "BottomPlaneVec", ref param.projectFaceVec)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "CircleCenter", ref param.circleCenter)) { replyCmd(aSocket, result); return; }

                if (geomInfoArray.ContainsKey("IntersectionPoint"))
                {
                    param.mControlPts = new List<Point3D>();
                    // IntersectionPoint is read by index 0..2 with no check on its length.
                    JArray theTransitionalPoints = (JArray)geomInfoArray["IntersectionPoint"];
                    Point3D point = new Point3D();
                    point.x = (double)theTransitionalPoints[0];
                    point.y = (double)theTransitionalPoints[1];
                    point.z = (double)theTransitionalPoints[2];
                    param.mControlPts.Add(point);
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字IntersectionPoint！");
                    replyCmd(aSocket, result); return;
                }

                if (geomInfoArray.ContainsKey("CircleR"))
                {
                    param.circleR = (float)geomInfoArray["CircleR"];
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字CircleR！");
                    replyCmd(aSocket, result); return;
                }
                // The model type comes from the enum, not from the command. This value tells the
                // shared curve parameter type to run as a truncated arc.
                param.mModelType = (int)TIntersectionCurveType.cdctCutoffCylinderCurve;
            }
            else
            {
                TLogView.log(TLogLevel.lError, "缺少关键字GeomInfo！");
                replyCmd(aSocket, result); return;
            }

            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }

            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            replyCmd(aSocket, result);

            return;
        }

        void doCmd_FullCylinerCurve(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            TLogView.log(TLogLevel.lInfo, "开始识别整圆圆弧");

            // This follows the same steps as doCmd_CutoffCylinderCurve. The only difference is the
            // fixed model type, which selects the full-circle arc.
            TArbitraryCurvesParamRef param = new TArbitraryCurvesParamRef();
            if (aJsonCmd.ContainsKey("GeomInfo"))
            {
                JObject geomInfoArray = (JObject)aJsonCmd["GeomInfo"];

                if (!getPoint3DFromJson(geomInfoArray, "BottomPlaneVec", ref param.projectFaceVec)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "CircleCenter", ref param.circleCenter)) { replyCmd(aSocket, result); return; }

                if (geomInfoArray.ContainsKey("IntersectionPoint"))
                {
                    param.mControlPts = new List<Point3D>();
                    JArray theTransitionalPoints = (JArray)geomInfoArray["IntersectionPoint"];
                    Point3D point = new Point3D();
                    point.x = (double)theTransitionalPoints[0];
                    point.y = (double)theTransitionalPoints[1];
                    point.z = (double)theTransitionalPoints[2];
                    param.mControlPts.Add(point);
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字IntersectionPoint！");
                    replyCmd(aSocket, result); return;
                }

                if (geomInfoArray.ContainsKey("CircleR"))
                {
                    param.circleR = (float)geomInfoArray["CircleR"];
                }
                else
                {
                    TLogView.log(TLogLevel.lError, "缺少关键字CircleR！");
                    replyCmd(aSocket, result); return;
                }
                // This is the single value that separates this command from the truncated-arc
                // command.
                param.mModelType = (int)TIntersectionCurveType.cdctFullCylinerCurve;
            }
            else
            {
                TLogView.log(TLogLevel.lError, "缺少关键字GeomInfo！");
                replyCmd(aSocket, result); return;
            }

            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }

            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            replyCmd(aSocket, result);

            return;
        }

        void doCmd_ButtWeld(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            TLogView.log(TLogLevel.lInfo, "开始识别对接焊缝");

            TButtWeldCloudParamRef param = new TButtWeldCloudParamRef();

            // WeldFaceVec is optional. If the key is present but cannot be read as a point, the
            // failure reply is sent.
            if (aJsonCmd.ContainsKey("WeldFaceVec"))
            {
                if (!getPoint3DFromJson(aJsonCmd, "WeldFaceVec", ref param.projectFaceVec)) { replyCmd(aSocket, result); return; }
            }
            // The integer is cast straight into the enum with no range check. When the key is
            // absent, the type defaults to cbt_normal.
            if (aJsonCmd.ContainsKey("ButtJointType"))
                param.mButtJointType = (TButtJointTypeRef)int.Parse(((JValue)aJsonCmd["ButtJointType"]).ToString());
            else
                param.mButtJointType = TButtJointTypeRef.cbt_normal;

            // GrooveWidth is optional. When it is absent, only an info line is logged and
            // mGrooveWidth keeps its default value.
            if (aJsonCmd.ContainsKey("GrooveWidth"))
                param.mGrooveWidth = (double)aJsonCmd["GrooveWidth"];
            else
                TLogView.log(TLogLevel.lInfo, "未收到图纸焊缝宽度信息");

            // A list is always created, so the detector sees an empty list rather than null when
            // CadWeldParam is missing.
            param.referWeldLine = new List<Point6D>();

            if (aJsonCmd.ContainsKey("CadWeldParam"))
            {
                JArray referWeldLineVec = (JArray)aJsonCmd["CadWeldParam"];

                for (int i = 0; i < referWeldLineVec.Count; i++)
                {
                    // Each element must be an object whose "Param" array holds six numbers in the
                    // order x, y, z, rx, ry, rz.
                    JArray itemArray = (JArray)referWeldLineVec[i]["Param"];

                    Point6D point = new Point6D();
                    point.x = (double)itemArray[0];
                    point.y = (double)itemArray[1];
                    point.z = (double)itemArray[2];
                    point.rx = (double)itemArray[3];
                    point.ry = (double)itemArray[4];
                    point.rz = (double)itemArray[5];
                    param.referWeldLine.Add(point);
                }
            }

            // The local flag starts from the shared setting and is cleared here on a missing
            // WeldId, a missing path or a missing file. Unlike doCmd_ArbitraryCurves, this handler
            // never changes the shared flag.
            param.mIsCadBufDataOn = Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn;
            if (!aJsonCmd.ContainsKey("WeldId"))
            {
                param.mIsCadBufDataOn = false;
                TLogView.log2Host(TLogLevel.lWarn, "通用数据节点-焊缝id为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                TLogView.log(TLogLevel.lError, "通用数据节点-焊缝id为空");
            }
            else
            {
                // weldId is parsed before the buffer step below, because loadCadBufAllData needs
                // it.
                param.weldId = long.Parse(((JValue)aJsonCmd["WeldId"]).ToString());
                TLogView.log(TLogLevel.lError, "通用数据节点-焊缝id读取完毕");
            }


            if (!getStringFromJson(aJsonCmd, "UniversalData", ref param.cadBufFilePath))
            {
                param.mIsCadBufDataOn = false;
                TLogView.log2Host(TLogLevel.lWarn, "通用数据文件路径为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                TLogView.log(TLogLevel.lError, "通用数据文件路径为空");
            }
            else
            {
                if (!File.Exists(param.cadBufFilePath))
                {
                    param.mIsCadBufDataOn = false;
                    TLogView.log2Host(TLogLevel.lWarn, "通用数据文件路径存在，但文件为空", THostSoftware.hsNone, TEmbeddedSoftware.esNone);
                    TLogView.log(TLogLevel.lError, "该路径的通用数据文件不存在:" + param.cadBufFilePath);
                }
                else
                {
                    string oldPath = param.cadBufFilePath;
                    //算法的需求，需要将mesh路径改成PCD
                    param.cadBufFilePath = Common.PointCloudRef.renameFileToPCD(oldPath, aRobotIdx);
                    TLogView.log(TLogLevel.lInfo, "buf文件重命名：" + param.cadBufFilePath);

                    if (param.mIsCadBufDataOn)
                    {
                        // CAD buffer data is loaded from the pre-rename path together with the
                        // weld id, only when the flag survived every check. For example: shared
                        // flag true, WeldId present and file found leads to a load. If any of the
                        // three is missing, there is no load.
                        Common.PointCloudRef.loadCadBufAllData(oldPath, param.weldId, aRobotIdx);
                    }
                }
            }

            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }

            // Tolerances for matching against the CAD weld are copied from user configuration just
            // before detection starts, not taken from the command.
            param.mMaxAgBias2CadWeld = Common.userConfig.mMaxAgBias2CadWeld;
            param.mMaxLineSegLen2CadWeld = Common.userConfig.mMaxLineSegLen2CadWeld;
            param.mMaxStartPtBias2CadWeld = Common.userConfig.mMaxStartPtBias2CadWeld;
            param.mNeedShow = false;
            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            result["CloudType"] = (int)TCloudDetectTypeRef.ct_butt;

            replyCmd(aSocket, result);

            return;
        }

        void doCmd_runWayCloudDetect(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_startDetectCloud }, { "Id", aJsonCmd["Id"] }, { "Result", false } };

            TLogView.log(TLogLevel.lInfo, "开始识别跑道圆弧");
            TRunWayDetectParam param = new TRunWayDetectParam();
            if (aJsonCmd.ContainsKey("GeomInfo"))
            {
                // Runway arcs need the bottom-plane vector, a tangent point (read from
                // IntersectionPoint), the centre and the radius. Any one missing sends the failure
                // reply.
                JObject geomInfoArray = (JObject)aJsonCmd["GeomInfo"];

                if (!getPoint3DFromJson(geomInfoArray, "BottomPlaneVec", ref param.bottomPlaneVec_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "IntersectionPoint", ref param.tangentPoint_cad)) { replyCmd(aSocket, result); return; }
                if (!getPoint3DFromJson(geomInfoArray, "CircleCenter", ref param.circleCenter_cad)) { replyCmd(aSocket, result); return; }

                if (geomInfoArray.ContainsKey("CircleR"))
                    param.circleR_cad = float.Parse(((JValue)geomInfoArray["CircleR"]).ToString());
                else
                { replyCmd(aSocket, result); return; }
            }
            else
            {
                // When GeomInfo is missing here, the failure reply is sent. This differs from
                // doCmd_Cylinder2PlaneCloudDetect, which starts with default values in that case.
                TLogView.log(TLogLevel.lError, "缺少关键字ProjectFaceVec！");
                replyCmd(aSocket, result); return;
            }

            //判断是否掉存储视觉算法执行所需的参数，以便复现问题
            if (Common.userConfig.mIsSavePointCloudOn)
            {
                save_CloudDetectPara2Txt(aJsonCmd, aRobotIdx);
            }

            Common.PointCloudRef.startDetect(param, aRobotIdx);

            result["Result"] = true;
            result["CloudType"] = (int)TCloudDetectTypeRef.ct_runWay;
            replyCmd(aSocket, result);

            return;
        }

        void doCmd_appAddOrSetParamBool(Socket aSocket, JObject aJsonCmd)
        {
            // Id is parsed through text as an int, so a non-integer Id throws before any reply is
            // sent.
            JObject result = new JObject { { "Cmd", CMD_appAddOrSetParamBool }, { "Id", (int.Parse(((JValue)aJsonCmd["Id"]).ToString())) } };


            // Value is parsed with bool.Parse, which accepts "true" or "false" in any letter case.
            Common.VisionSystem.APPaddOrSetParamBool(((JValue)aJsonCmd["Key"]).ToString(), bool.Parse(((JValue)aJsonCmd["Value"]).ToString()));
            //读取参数并回读的一致性检查
            if (Common.VisionSystem.APPgetParamBool(((JValue)aJsonCmd["Key"]).ToString()) == bool.Parse(((JValue)aJsonCmd["Value"]).ToString()))
            {
                result.Add("Result", true);
            }
            else
            {
                result.Add("Result", false);
            }

            replyCmd(aSocket, result);

            return;
        }

        /// <summary>
        /// This method is unsafe because fitLine3D receives the addresses of the two local Point3D
        /// values and writes the fitted end points into them.
        /// </summary>
        unsafe void doCmd_lineFit(Socket aSocket, JObject aJsonCmd)
        {
            //拟合阈值
            double thresholdVal = double.Parse(((JValue)aJsonCmd["ThresVal"]).ToString());

            //拟合点数量
            int pointsCntVal = int.Parse(((JValue)aJsonCmd["DataCnt"]).ToString());

            List<Point3D> fitLinePnt = new List<Point3D>();
            // Points arrive as flat keys. For example, DataCnt 2 reads X0, Y0, Z0, X1, Y1 and Z1.
            // A missing or non-numeric key throws, and no reply is sent.
            for (int j = 0; j < pointsCntVal; j++)
            {
                Point3D point = new Point3D { x = double.Parse(((JValue)aJsonCmd[string.Format("X{0}", j)]).ToString()),
                                              y = double.Parse(((JValue)aJsonCmd[string.Format("Y{0}", j)]).ToString()),
                                              z = double.Parse(((JValue)aJsonCmd[string.Format("Z{0}", j)]).ToString()) };

                fitLinePnt.Add(point);
            }

            // Both end points start at their default values. If fitting fails, the reply still
            // carries whatever values they hold, with Result false.
            Point3D StartPoint = new Point3D();
            Point3D EndPoint = new Point3D();
            bool retVal = false;
            retVal = Common.VisionSystem.fitLine3D(fitLinePnt, thresholdVal, &StartPoint, &EndPoint);

            JObject result = new JObject {
                { "Cmd", CMD_lineFit },
                { "Id", (int.Parse(((JValue)aJsonCmd["Id"]).ToString())) },
                { "Result", retVal },
                { "StartX", StartPoint.x },
                { "StartY", StartPoint.y },
                { "StartZ", StartPoint.z } , 
                { "EndX", EndPoint.x },
                { "EndY", EndPoint.y },
                { "EndZ", EndPoint.z }

            };

            replyCmd(aSocket, result);

        }


        void doCmd_readMachineParam(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject result = new JObject { { "Cmd", CMD_readMachineParam }, { "Id", (int.Parse(((JValue)aJsonCmd["Id"]).ToString())) } };

            bool highStadiaMode = false;
            // HighStadiaMode is optional and defaults to false. It selects which device
            // information getDeviceInfo returns.
            if (aJsonCmd.ContainsKey("HighStadiaMode")) highStadiaMode = bool.Parse(((JValue)aJsonCmd["HighStadiaMode"]).ToString());
            string deviceInfo = TLaserSystemRef.getDeviceInfo(highStadiaMode, aRobotIdx);

            // The device string must split on '/' into exactly 16 parts, and only parts 0..14 are
            // used. A string with 15 fields and a trailing '/' also gives 16 parts, because the
            // last part is empty.
            string[] infomationArray = deviceInfo.Split(new char[] { '/' });

            if (infomationArray.Length == 16)
            {
                result.Add("DeviceType", infomationArray[0]);
                result.Add("SN", infomationArray[1]);
                // Every numeric part is parsed with double.Parse. If any part is not a number, the
                // method throws before a reply is sent.
                result.Add("Dx",double.Parse( infomationArray[2]));
                result.Add("Dy",double.Parse(infomationArray[3]));
                result.Add("Dz", double.Parse(infomationArray[4]));
                result.Add("Wx",double.Parse( infomationArray[5]));
                result.Add("Wy", double.Parse(infomationArray[6]));
                result.Add("Wz", double.Parse(infomationArray[7]));
                result.Add("CamToLaserDis", double.Parse(infomationArray[8])); 
                result.Add("MidZ", double.Parse(infomationArray[9]));
                result.Add("MinZ", double.Parse(infomationArray[10]));
                result.Add("MaxZ", double.Parse(infomationArray[11]));
                result.Add("MidView", double.Parse(infomationArray[12]));
                result.Add("MinView", double.Parse(infomationArray[13]));
                result.Add("MaxView", double.Parse(infomationArray[14]));
                result.Add("Result", true);
            }
            else
            {
                result.Add("Result", false);
            }

            replyCmd(aSocket, result);

            return;
        }

        void doCmd_startAXBAutoCali(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {

            TLogView.log(TLogLevel.lInfo, "receive CMD_startAutoAXBCali");

            JObject result = new JObject { { "Cmd", CMD_startAutoAXBCali }, { "Id", (int.Parse(((JValue)aJsonCmd["Id"]).ToString())) } };

            Point3D fixtureTcp = new Point3D();
            // FX, FY and FZ are required. They are parsed through text into the fixture TCP.
            fixtureTcp.x = (double.Parse(((JValue)aJsonCmd["FX"]).ToString()));
            fixtureTcp.y = (double.Parse(((JValue)aJsonCmd["FY"]).ToString()));
            fixtureTcp.z = (double.Parse(((JValue)aJsonCmd["FZ"]).ToString()));

            // The stadia mode is taken from the running configuration, not from the command.
            // doCmd_readMachineParam, by contrast, reads it from the command.
            bool isHighSta = (Common.runningConfig.deviceParam.stadiaMode == TStadiaMode.HighStadia) ? true : false;

            // The point-cloud saving switch is set first, then the fixture TCP is handed over.
            // Result is set to true once both calls return, so the reply does not report how
            // calibration turned out.
            Common.AutoCaliSystem.setSavePointCloudEnable(Common.userConfig.saveCaliPointCloud, aRobotIdx);
            Common.AutoCaliSystem.setTcpPos(fixtureTcp, isHighSta, aRobotIdx);
            result.Add("Result", true);

            replyCmd(aSocket, result);

            return;
        }
    }
}
