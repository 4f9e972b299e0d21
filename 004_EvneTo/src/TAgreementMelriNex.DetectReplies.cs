/*
 * Handles two socket commands about a robot's point-cloud seam detection: stopping cloud
 * collection, and returning the current detection result. doCmd_getCurDetectRes asks
 * Common.PointCloudRef which cloud type is active for the robot index, then hands off to the one
 * reply builder for that type. Each builder fetches that type's result from PointCloudRef, writes
 * points and vectors as plain numeric JSON arrays, and sends exactly one reply through replyCmd.
 * Every detection reply echoes the request's Id and carries Cmd, CloudType and Result, and Result
 * starts as false. doCmd_stopCollectCloud stops collection, closes the laser, resets debug output
 * and then always replies with success.
 */
using System.Net.Sockets;
using System;
using Newtonsoft.Json.Linq;
using valreVo;
using CyvoZo;
using ManageCpp;

namespace EvneTo
{
    partial class TAgreementMelriNex
    {
        /// <summary>
        /// Chooses the stop mode from the optional PointCloudReconstruction field. Only the value 1
        /// gives needCreatePc true and isDbg false. Any other integer, or a missing field, keeps
        /// needCreatePc false and isDbg true. The field and Id are read with int.Parse on their
        /// text, so non-integer text throws before any reply is sent.
        /// </summary>
        private  void doCmd_stopCollectCloud(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            TLogView.log(TLogLevel.Information,"收到停止线扫寻位的指令");
            bool isDbg = true;
            bool needCreatePc = false;
            if (aJsonCmd.ContainsKey("PointCloudReconstruction"))
            {
                // Example: {"PointCloudReconstruction": 1} yields the text "1", so a point cloud
                // is built with debug off. The value 0 leaves the defaults, so collection stops in
                // debug mode with no cloud built.
                int v = int.Parse(aJsonCmd["PointCloudReconstruction"].ToString());

                if (v == 1)
                {
                    needCreatePc = true;
                    isDbg = false;
                }
            }
            
                //close camera
                Common.PointCloudRef.stopCollectCloud(aRobotIdx, needCreatePc, isDbg);


                //close laser
            ManageCpp.TLaserSystemRef.closeDeviceLaser(aRobotIdx);
            // Debug messages are cleared and point-cloud debug is switched back on after both
            // devices are stopped. This happens whatever isDbg was passed for this stop.
            clearDbgMsgFly();
            Common.setPointCloudDbgEnable(true);


            // Result is hard-coded true, so this reply only says the command ran, not that
            // stopping succeeded. Id is converted to an int here, while the detection replies copy
            // the request's Id token as it is.
            JObject reply = new JObject()
            {
                { "Cmd", CMD_stopCollectCloud },
                { "Id", int.Parse(aJsonCmd["Id"].ToString()) },
                { "Result", true},
            };
            replyCmd(aSocket, reply); 

        }
        
        /// <summary>
        /// Builds the 3-plane reply. On success it carries StartPos, EndPos1 to EndPos3,
        /// NeedModifySeek and two plane normals, each as an [x, y, z] array. On failure it still
        /// sends NeedModifySeek plus a ModifySeek object holding two four-value arrays, so a failed
        /// 3-plane result is not an empty reply.
        /// </summary>
        private  void reply3PlanesDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // These base fields are present in every branch. The branches only overwrite Result
            // and CloudType or add keys, so adding an existing key here with Add later would
            // throw.
            JObject reply = new JObject()
                {
                    { "Cmd", CMD_getCurDetectRes },
                    { "Id", aJsonCmd["Id"] },
                     {"CloudType",(int)TCloudType.clt_3Plane },
                    { "Result", false},
                };

            // haveRes is the only thing that chooses the branch; the other fields are read as they
            // come from the result struct.
            TCloudDetectRes_3Plane detectRes = Common.PointCloudRef.getWeldSeam_3Plane(aRobotIdx);
            if (detectRes.haveRes)
            {
                reply["Result"] = true;
                var ptStartArray = new JArray()
                {
                    detectRes.pt_start.x, detectRes.pt_start.y, detectRes.pt_start.z
                };

                reply.Add("StartPos", ptStartArray);

                var pt1Array = new JArray()
                {
                    detectRes.pt_end_1.x, detectRes.pt_end_1.y, detectRes.pt_end_1.z
                };
                reply.Add("EndPos1", pt1Array);

                var pt2Array = new JArray()
                {
                    detectRes.pt_end_2.x, detectRes.pt_end_2.y, detectRes.pt_end_2.z
                };

                reply.Add("EndPos2", pt2Array);

                var pt3Array = new JArray()
                {
                    detectRes.pt_end_3.x, detectRes.pt_end_3.y, detectRes.pt_end_3.z
                };

                reply.Add("EndPos3", pt3Array);
                reply["CloudType"] = (int)TCloudType.clt_3Plane;
                // NeedModifySeek is sent in both branches, so the client can read it whatever
                // Result is.
                reply["NeedModifySeek"] = detectRes.needModifySeek;
                var norm1Array = new JArray()
                {
                    detectRes.foundPlaneNormal1.x,
                    detectRes.foundPlaneNormal1.y,
                    detectRes.foundPlaneNormal1.z
                };
                reply.Add("PlaneVec1", norm1Array);

                var norm2Array = new JArray()
                {
                    detectRes.foundPlaneNormal2.x,
                    detectRes.foundPlaneNormal2.y,
                    detectRes.foundPlaneNormal2.z
                };
                reply.Add("PlaneVec2", norm2Array);
            }
            else
            {
                // The failure branch sends foundNormalFunc1 and foundNormalFunc2 as four numbers
                // each, in the order x, y, z, d, nested under ModifySeek as FoundNormalFunc1 and
                // FoundNormalFunc2. The success branch's PlaneVec keys are not sent here.
                reply["NeedModifySeek"] = detectRes.needModifySeek;
                var norm1Array = new JArray()
                {
                    detectRes.foundNormalFunc1.x, 
                    detectRes.foundNormalFunc1.y,
                    detectRes.foundNormalFunc1.z,
                    detectRes.foundNormalFunc1.d
                };
                var norm2Array = new JArray()
                {
                    detectRes.foundNormalFunc2.x,
                    detectRes.foundNormalFunc2.y,
                    detectRes.foundNormalFunc2.z,
                    detectRes.foundNormalFunc2.d
                };

                var normSets = new JObject()
                {
                    {"FoundNormalFunc1",norm1Array },
                    {"FoundNormalFunc2",norm2Array }
                };
                reply.Add("ModifySeek", normSets);
                reply["Result"] = false;
                reply["CloudType"] = (int)TCloudType.clt_3Plane;
            }
            replyCmd(aSocket, reply);
        }
        
        /// <summary>
        /// Builds the 2-plane reply. On success it sends StartPos, one end point, IsHoleOffsetOn
        /// and two plane normals. On failure only the base fields go out, with Result false.
        /// </summary>
        private  void reply2PlanesDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
                {
                    { "Cmd", CMD_getCurDetectRes },
                    { "Id", aJsonCmd["Id"] },
                     {"CloudType",(int)TCloudType.clt_2Plane },
                    { "Result", false},
                };

            TCloudDetectRes_2Plane detectRes = Common.PointCloudRef.getWeldSeam_2Plane(aRobotIdx);
            if (detectRes.haveRes)
            {
                reply["Result"] = true;
                var ptStartArray = new JArray()
                {
                    detectRes.pt_start.x, detectRes.pt_start.y, detectRes.pt_start.z
                };

                reply.Add("StartPos", ptStartArray);

                var pt1Array = new JArray()
                {
                    detectRes.pt_end.x, detectRes.pt_end.y, detectRes.pt_end.z
                };
                // The single end point is sent under EndPos1, the same key the 3-plane reply uses
                // for its first end point.
                reply.Add("EndPos1", pt1Array);
                reply["CloudType"] = (int)TCloudType.clt_2Plane;
                reply["IsHoleOffsetOn"] = detectRes.isHoleOffsetOn;

                var norm1Array = new JArray()
                {
                    detectRes.foundPlaneNormal1.x,
                    detectRes.foundPlaneNormal1.y,
                    detectRes.foundPlaneNormal1.z
                };
                reply.Add("PlaneVec1", norm1Array);

                var norm2Array = new JArray()
                {
                    detectRes.foundPlaneNormal2.x,
                    detectRes.foundPlaneNormal2.y,
                    detectRes.foundPlaneNormal2.z
                };
                reply.Add("PlaneVec2", norm2Array);

            }
            else
            {
                reply["Result"] = false;
                reply["CloudType"] = (int)TCloudType.clt_2Plane;
            }
            replyCmd(aSocket, reply);
        }
        
        /// <summary>
        /// Builds the step-plane reply. On success it sends a start and an end point; on failure it
        /// sends only the base fields.
        /// </summary>
        private  void replyStepPlanesDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                 {"CloudType",(int)TCloudType.clt_stepPlane },
                { "Result", false},
            };

            TCloudDetectRes_stepPlane detectRes = Common.PointCloudRef.getWeldSeam_stepPlane(aRobotIdx);
            if (detectRes.haveRes)
            {
                reply["Result"] = true;
                var ptStartArray = new JArray()
                {
                    detectRes.pt_start.x, detectRes.pt_start.y, detectRes.pt_start.z
                };

                reply.Add("StartPos", ptStartArray);

                var pt1Array = new JArray()
                {
                    detectRes.pt_end.x, detectRes.pt_end.y, detectRes.pt_end.z
                };
                reply.Add("EndPos1", pt1Array);
                reply["CloudType"] = (int)TCloudType.clt_stepPlane;

            }
            else
            {
                reply["Result"] = false;
                reply["CloudType"] = (int)TCloudType.clt_stepPlane;
            }
            replyCmd(aSocket, reply);
        }

        /// <summary>
        /// Builds the runway reply without branching. Result is copied from isHaveRes, and every
        /// line and circle field is added whatever its value, so a client must check Result before
        /// trusting the geometry.
        /// </summary>
        private  void replyRunWayDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_runWay },
                { "Result", false},
            };

            TRunWayDetectRes_Csharp detectRes = Common.PointCloudRef.getWeldSeam_Runway(aRobotIdx);
            reply["Result"] = detectRes.isHaveRes;
            // Each vector or point becomes a three-element array [x, y, z]. For example, lineVec
            // (0, 0, 1) is sent as "LineVec": [0, 0, 1].
            reply.Add("LineVec", new JArray(detectRes.lineVec.x, detectRes.lineVec.y, detectRes.lineVec.z));
            reply.Add("LineStartPoint", new JArray(detectRes.lineStartPoint.x, detectRes.lineStartPoint.y, detectRes.lineStartPoint.z));
            reply.Add("CircleStartPoint", new JArray(detectRes.circleStartPoint.x, detectRes.circleStartPoint.y, detectRes.circleStartPoint.z));
            reply.Add("CircleCenter", new JArray(detectRes.circlePos.x, detectRes.circlePos.y, detectRes.circlePos.z));
            reply.Add("CirclePlaneVec", new JArray(detectRes.circlePlaneVec.x, detectRes.circlePlaneVec.y, detectRes.circlePlaneVec.z));
            replyCmd(aSocket, reply);
        }

        /// <summary>
        /// Builds the cylinder-to-plane reply in the same unconditional way as the runway reply.
        /// CircleR is the only scalar; the center, axis, intersection point and two line directions
        /// are [x, y, z] arrays.
        /// </summary>
        private  void replyCylinder2PlaneDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_cylinder2Plane },
                { "Result", false},
            };

            TCylinder2PlaneDetectResRef detectRes = Common.PointCloudRef.getWeldSeam_Cylinder2Plane(aRobotIdx);
            reply["Result"] = detectRes.isHaveRes;
            reply.Add("CircleR", detectRes.circleR);
            reply.Add("CylinderCenter", new JArray(detectRes.circlePos.x, detectRes.circlePos.y, detectRes.circlePos.z));
            reply.Add("CylinderPlaneVec", new JArray(detectRes.circlePlaneVec.x, detectRes.circlePlaneVec.y, detectRes.circlePlaneVec.z));
            reply.Add("IntersectionPoint", new JArray(detectRes.intersectionPt.x, detectRes.intersectionPt.y, detectRes.intersectionPt.z));
            reply.Add("BottomLineVec", new JArray(detectRes.bottomLineVec.x, detectRes.bottomLineVec.y, detectRes.bottomLineVec.z));
            reply.Add("SideLineVec", new JArray(detectRes.sideLineVec.x, detectRes.sideLineVec.y, detectRes.sideLineVec.z));
            replyCmd(aSocket, reply);
        }
        
        /// <summary>
        /// Builds the two-cylinder reply: two radii, two centers and two axis vectors, all sent
        /// whatever isHaveRes says. The keys are sent exactly as written, so renaming one changes
        /// what the client receives.
        /// </summary>
        private  void reply2CylinderDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_2Cylinder },
                { "Result", false},
            };

            TIntersectingCylindersResRef detectRes = Common.PointCloudRef.getWeldSeam_2Cylinder(aRobotIdx);
            reply["Result"] = detectRes.isHaveRes;
            reply.Add("CircleR1", detectRes.cylinder1R);
            reply.Add("CircleR2", detectRes.cylinder2R);
            reply.Add("Circle1Center", new JArray(detectRes.cylinder1Center.x, detectRes.cylinder1Center.y, detectRes.cylinder1Center.z));
            reply.Add("Circle2Center", new JArray(detectRes.cylinder2Center.x, detectRes.cylinder2Center.y, detectRes.cylinder2Center.z));
            reply.Add("CyclinderVec1", new JArray(detectRes.cylinder1Vec.x, detectRes.cylinder1Vec.y, detectRes.cylinder1Vec.z));
            reply.Add("CyclinderVec2", new JArray(detectRes.cylinder2Vec.x, detectRes.cylinder2Vec.y, detectRes.cylinder2Vec.z));
            replyCmd(aSocket, reply);
        }

        /// <summary>
        /// The arbitrary-curves result comes in one of two shapes, and mNormVec picks the shape.
        /// When mNormVec is null the reply carries point lists. Otherwise it carries a circle
        /// described by its normal, two centers and a start point.
        /// </summary>
        private void replyArbitraryCurvesRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_arbitraryCurves },
                { "Result", false},
            };

            TCloudDetectRes_ArbitraryCurvesRef detectRes = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(aRobotIdx);
            if (detectRes.mNormVec == null)
            {
                // An empty weld point list ends the request right here with Result false.
                // CornerPos is then never checked, even if corner points exist.
                if (detectRes.mWeldPtList.Count > 0)
                {
                    JArray wlds = new JArray();
                    // Each Point9D becomes a flat nine-number array: position x, y, z, then x1,
                    // y1, z1, then x2, y2, z2. Example: two weld points give "ScanPos": [[9
                    // numbers], [9 numbers]].
                    for (int i = 0; i < detectRes.mWeldPtList.Count; i++)
                    {
                        ManageCpp.Point9D pt = (ManageCpp.Point9D)detectRes.mWeldPtList[i];
                        wlds.Add(new JArray(pt.x, pt.y, pt.z,pt.x1,pt.y1,pt.z1, pt.x2, pt.y2, pt.z2));
                    }
                    reply.Add("ScanPos", wlds);
                }
                else
                {
                    replyCmd(aSocket, reply);
                    return;
                }
                // CornerPos is optional. It is added only when corner points exist, and Result
                // becomes true either way once ScanPos was sent.
                if (detectRes.mWeldCrossPtList.Count > 0)
                {
                    JArray wlds = new JArray();
                    for (int i = 0; i < detectRes.mWeldCrossPtList.Count; i++)
                    {
                        ManageCpp.Point9D pt = (ManageCpp.Point9D)detectRes.mWeldCrossPtList[i];
                        wlds.Add(new JArray(pt.x, pt.y, pt.z, pt.x1, pt.y1, pt.z1, pt.x2, pt.y2, pt.z2));
                    }
                    reply.Add("CornerPos", wlds);
                }
                reply["Result"] = true;
            }
            else
            {
                // All three circle values must be present. If any one is null, the reply goes out
                // with Result false and none of the circle keys.
                if (detectRes.mCircleCenter == null || detectRes.mCircleStartPt == null || detectRes.mCircleCenterByGivenR == null)
                {
                    reply["Result"] = false;
                    replyCmd(aSocket, reply);
                    return;
                }
                // The nullable values are unwrapped only after the null check above, so Value is
                // not read on an empty one among these three.
                var center = detectRes.mCircleCenter.Value;
                var cbyr = detectRes.mCircleCenterByGivenR.Value;
                var pt = detectRes.mCircleStartPt.Value;
                var vec = detectRes.mNormVec.Value;
                reply.Add("NormVec", new JArray(vec.x, vec.y,vec.z));
                reply.Add("CircleCenter", new JArray(center.x, center.y, center.z));
                reply.Add("CircleCenterByGivenR", new JArray(cbyr.x, cbyr.y, cbyr.z));
                reply.Add("CircleStartPos", new JArray(pt.x, pt.y, pt.z));
                reply["Result"] = true;
            }
           
            replyCmd(aSocket, reply);
        }
        /// <summary>
        /// Builds the cut-off-cylinder reply. It reads the same arbitrary-curves result from
        /// PointCloudRef but always uses the circle shape, whatever mNormVec holds. It sends the
        /// same four keys as the circle branch of replyArbitraryCurvesRes under a different
        /// CloudType.
        /// </summary>
        private void replyCutoffCylinderRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_cutoffCylinder },
                { "Result", false},
            };
            TCloudDetectRes_ArbitraryCurvesRef detectRes = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(aRobotIdx);
            // This is the same three-value presence check as the arbitrary-curves circle branch.
            // It leaves out mNormVec, which is still read with Value below.
            if (detectRes.mCircleCenter == null || detectRes.mCircleStartPt == null || detectRes.mCircleCenterByGivenR == null)
            {
                reply["Result"] = false;
                replyCmd(aSocket, reply);
                return;
            }
            var center = detectRes.mCircleCenter.Value;
            var cbyr = detectRes.mCircleCenterByGivenR.Value;
            var pt = detectRes.mCircleStartPt.Value;
            var vec = detectRes.mNormVec.Value;
            reply.Add("NormVec", new JArray(vec.x, vec.y, vec.z));
            reply.Add("CircleCenter", new JArray(center.x, center.y, center.z));
            reply.Add("CircleCenterByGivenR", new JArray(cbyr.x, cbyr.y, cbyr.z));
            reply.Add("CircleStartPos", new JArray(pt.x, pt.y, pt.z));
            reply["Result"] = true;
            replyCmd(aSocket, reply);
        }
        /// <summary>
        /// Builds the full-cylinder reply. Its body matches replyCutoffCylinderRes line for line
        /// except for the CloudType, so a change to one usually needs the same change in the other.
        /// </summary>
        private void replyFullCylinderRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_fullCylinder },
                { "Result", false},
            };
            TCloudDetectRes_ArbitraryCurvesRef detectRes = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(aRobotIdx);
            if (detectRes.mCircleCenter == null || detectRes.mCircleStartPt == null || detectRes.mCircleCenterByGivenR == null)
            {
                reply["Result"] = false;
                replyCmd(aSocket, reply);
                return;
            }
            var center = detectRes.mCircleCenter.Value;
            var cbyr = detectRes.mCircleCenterByGivenR.Value;
            var pt = detectRes.mCircleStartPt.Value;
            var vec = detectRes.mNormVec.Value;
            reply.Add("NormVec", new JArray(vec.x, vec.y, vec.z));
            reply.Add("CircleCenter", new JArray(center.x, center.y, center.z));
            reply.Add("CircleCenterByGivenR", new JArray(cbyr.x, cbyr.y, cbyr.z));
            reply.Add("CircleStartPos", new JArray(pt.x, pt.y, pt.z));
            reply["Result"] = true;
            replyCmd(aSocket, reply);
        }

        /// <summary>
        /// Builds the butt-weld reply. Result is true exactly when at least one weld-line point
        /// exists. An empty list sends only the base fields.
        /// </summary>
        private void replyButtCloudWeld(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_btw },
                { "Result", false},
            };
            var detectRes = Common.PointCloudRef.getWeldSeam_ButtCloudWeld(aRobotIdx);
            if (detectRes.mWeldLinePtList.Count > 0)
            {
                reply["Result"] = true;
                JArray wlds = new JArray();
                // Each Point6D is wrapped as an object {"Param": [x, y, z, rx, ry, rz]} rather
                // than a bare array. Example: three points give WeldParam holding three such
                // objects and WeldCnt 3.
                for (int i = 0; i < detectRes.mWeldLinePtList.Count; i++)
                {
                    ManageCpp.Point6D pt = (ManageCpp.Point6D)detectRes.mWeldLinePtList[i];
                    JObject jo = new JObject();
                    jo.Add("Param", new JArray(pt.x, pt.y, pt.z,pt.rx,pt.ry,pt.rz));
                    wlds.Add(jo);
                }
                reply.Add("WeldParam", wlds);
                // WeldCnt equals the number of WeldParam entries because both come from the same
                // list.
                reply.Add("WeldCnt", detectRes.mWeldLinePtList.Count);
            }
            replyCmd(aSocket, reply);
        }
        /// <summary>
        /// Builds the registration reply. On success it sends the transform as one flat array of 16
        /// numbers. On failure it sends only the base fields.
        /// </summary>
        private void replyRegistDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                {"CloudType",(int)TCloudType.clt_regist },
                { "Result", false}
            };

            TRegistDetectRes detectRes = Common.PointCloudRef.getWeldSeam_regist(aRobotIdx);
            if (detectRes.mHaveRes)
            {
                reply["Result"] = true;
                // The matrix is flattened row by row, rowA to rowD, each as x, y, z, d. So index 0
                // is rowA.x, index 4 is rowB.x and index 15 is rowD.d; the client has to rebuild
                // the rows in this order.
                JArray one = new JArray()
                {
                detectRes.mWeldTransition.rowA.x,
                detectRes.mWeldTransition.rowA.y,
                detectRes.mWeldTransition.rowA.z,
                detectRes.mWeldTransition.rowA.d,
                detectRes.mWeldTransition.rowB.x,
                detectRes.mWeldTransition.rowB.y,
                detectRes.mWeldTransition.rowB.z,
                detectRes.mWeldTransition.rowB.d,
                detectRes.mWeldTransition.rowC.x,
                detectRes.mWeldTransition.rowC.y,
                detectRes.mWeldTransition.rowC.z,
                detectRes.mWeldTransition.rowC.d,
                detectRes.mWeldTransition.rowD.x,
                detectRes.mWeldTransition.rowD.y,
                detectRes.mWeldTransition.rowD.z,
                detectRes.mWeldTransition.rowD.d,
                };

                reply.Add("RegistMatrix", one);
                reply["CloudType"] = (int)TCloudType.clt_regist;
                // Unlike the other builders, each branch calls replyCmd itself. Exactly one reply
                // still goes out either way.
                replyCmd(aSocket, reply);
            }
            else
            {
                reply["Result"] = false;
                reply["CloudType"] = (int)TCloudType.clt_regist;
                replyCmd(aSocket, reply);
            }
        }
        /// <summary>
        /// Handles the get-detection-result command by choosing a builder from the detection type
        /// now stored for this robot. Each builder sends its own reply, so every case sends exactly
        /// one reply and this method sends nothing else.
        /// </summary>
        private void doCmd_getCurDetectRes(Socket aSocket, JObject aJsonCmd, int aRobotIdx)
        {
            // This base reply is used only by the default branch; the builders create their own.
            JObject reply = new JObject()
            {
                { "Cmd", CMD_getCurDetectRes },
                { "Id", aJsonCmd["Id"] },
                { "Result", false},
            };
            TLogView.log(TLogLevel.Information, "收到获取飞行寻位识别结果指令");
            // The type comes from PointCloudRef's current state, not from the request. So the last
            // detection run for this robot index decides which reply shape the client gets.
            TCloudType ct = Common.PointCloudRef.getCurDetectType(aRobotIdx);

            switch (ct)
            { 
                case TCloudType.clt_3Plane:
                    reply3PlanesDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case(TCloudType.clt_2Plane):
                    reply2PlanesDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_runWay):
                    replyRunWayDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_cylinder2Plane):
                    replyCylinder2PlaneDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_2Cylinder):
                    reply2CylinderDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_arbitraryCurves):
                    replyArbitraryCurvesRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_btw):
                    replyButtCloudWeld(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_stepPlane):
                    replyStepPlanesDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_regist):
                    replyRegistDetectRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_cutoffCylinder):
                    replyCutoffCylinderRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                case (TCloudType.clt_fullCylinder):
                    replyFullCylinderRes(aSocket, aJsonCmd, aRobotIdx);
                    break;
                // An unsupported type is logged as a warning and answered with Result false and no
                // CloudType key, so every request still gets a reply.
                default:
                    TLogView.log(TLogLevel.Warning,"不支持的场景点云");
                    replyCmd(aSocket, reply);
                    break;
            }
        }

    }
}
