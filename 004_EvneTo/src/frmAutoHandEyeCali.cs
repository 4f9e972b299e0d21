/*
 * Runs a hand-eye calibration workflow for one robot: showFrm saves the current model ID, installs
 * a dedicated detection model in slot 0, and the FormClosed handler puts the saved ID back. Each
 * "collect" button takes the latest detection result, which pairs a camera-frame point with a
 * flange pose, and appends it both to a list field and to a ListBox, so the two stay
 * index-aligned. btnCalcMatrix_Click passes the collected pairs to one of three solvers chosen by
 * the radio buttons. The verification handlers map every collected pose to a mark position with
 * the AX=XB model and report the spread of those positions as the error. Two file handlers replay
 * saved .pcd point clouds, and one of them writes confirmed ground-truth files.
 */
using valreVo;
using cyviVia;
using ManageCpp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;

namespace EvneTo
{
    public partial class frmAutoHandEyeCali : Form
    {
        /// <summary>
        /// Robot index passed to every vision and calibration call; nothing shown here changes it
        /// from 0.
        /// </summary>
        private int curRobotIdx = 0;
        /// <summary>
        /// Set only by btnGetTcpPos_Click; the AX=B solve reads it, so that button must be pressed
        /// before computing in that mode.
        /// </summary>
        private Point6D endFlangPos;      //标记点时法兰盘坐标
        /// <summary>
        /// Set only by btnGetTcpPos_Click; the variable-pose AX=B solve uses it as its single tip
        /// position.
        /// </summary>
        private Point6D endTcpPos;        // 标记点时机器人基坐标
        /// <summary>
        /// Must be read before createHandEyeModel makes slot 0 current, or the FormClosed restore
        /// would return to the calibration model.
        /// </summary>
        private int modelIdBeforeEnterFrm; //进入此窗体后会自动创建一个模板，在退出前还原为之前的模板
        /// <summary>
        /// Calibration samples, kept in the same order as the lines of listBoxData so a selected
        /// index addresses both.
        /// </summary>
        private List<TDetectRes> caliDataList = new List<TDetectRes>();
        /// <summary>
        /// Verification samples, kept index-aligned with listBox1 in the same way as caliDataList.
        /// </summary>
        private List<TDetectRes> verifyDataList = new List<TDetectRes>();
        public frmAutoHandEyeCali()
        {
            InitializeComponent();
        }

        public void showFrm()
        {
            // Read first, because createHandEyeModel switches the current model to slot 0.
            modelIdBeforeEnterFrm = Common.modelLibrary.getCurrentModelId();
            createHandEyeModel();  //自动创建一个模板
            // Sync the checkbox from the config before showing; its CheckedChanged handler writes
            // the same value back.
            chkSaveCaliCloud.Checked = Common.userConfig.saveCaliPointCloud;
            base.Show();
        }

        /// <summary>
        /// 自动创建一个模板，使用全浏览扫描模式，并且只对高度最高的点做计算，去除噪点，已验证模板的可行性
        /// </summary>
        private void createHandEyeModel()
        {
            TWeldPosType posType = TWeldPosType.posTypeAngle;
            TWeldType weldType = TWeldType.overlap;
            // A parameter set globally on the vision system, so it stays in effect for later
            // detections after this method returns.
            Common.VisionSystem.APPaddOrSetParamBool("OnlyDetectHighestPt", true);   //只保留最高的点
            TModelEdit templateInfo = Common.modelLibrary.generateNewModelEdit(weldType, posType);
            templateInfo.modelName = "模板0--搭接--上--手眼标定";
            // Overwrites whatever model is stored in slot 0; setCurrentModel(0) then activates it.
            Common.modelLibrary.modifyAModel(templateInfo, 0);
            Common.modelLibrary.setCurrentModel(0);    //使用0号记录的模板
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Takes the latest detection result for this robot and pairs its camera point with the
            // flange pose stored alongside it.
            TDetectRes curDetectRes = Common.VisionSystem.getCurDetectRes(curRobotIdx, false);
            caliDataList.Add(curDetectRes);

            // Six decimals per value, matching the log format used by the calculation and
            // verification handlers.
            string info = "相机坐标 " + curDetectRes.mCameraWeld.x.ToString("f6") + "," + curDetectRes.mCameraWeld.y.ToString("f6")
                + "," + curDetectRes.mCameraWeld.z.ToString("f6") + " 法兰盘坐标 ," + curDetectRes.flangePos.x.ToString("f6")
                + "," + curDetectRes.flangePos.y.ToString("f6") + "," + curDetectRes.flangePos.z.ToString("f6")
                + "," + curDetectRes.flangePos.rx.ToString("f6") + "," + curDetectRes.flangePos.ry.ToString("f6")
                + "," + curDetectRes.flangePos.rz.ToString("f6");
            listBoxData.Items.Add(info);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            caliDataList.Clear();
            listBoxData.Items.Clear();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The count check rejects deletion whenever the ListBox and the data list are out of
            // step, so RemoveAt never drops the wrong sample.
            if (listBoxData.SelectedIndex < 0 || listBoxData.Items.Count != caliDataList.Count)
            {
                TLogView.log(TLogLevel.error, "无法删除，请先选中");
            }
            else
            {
                // The data list is removed first; SelectedIndex is read again on the next line,
                // before the ListBox changes, so both removals use the same index.
                caliDataList.RemoveAt(listBoxData.SelectedIndex);
                listBoxData.Items.RemoveAt(listBoxData.SelectedIndex);
            }
        }

        private void btnCalcMatrix_Click(object sender, EventArgs e)
        {
            //计算
            List<Point6D> robotPosList = new List<Point6D>();
            List<Point6D> robotMcsPosList = new List<Point6D>();
            List<Point3D> cameraPosList = new List<Point3D>();
            for (int i = 0; i < caliDataList.Count; i++)
            {
                // Splits each sample into three parallel lists so index i in each refers to the
                // same capture; the MCS pose is only logged below.
                robotPosList.Add(caliDataList[i].flangePos);
                cameraPosList.Add(caliDataList[i].mCameraWeld);
                robotMcsPosList.Add(caliDataList[i].robotMcsPos);
            }

            //输出
            for (int i = 0; i < robotPosList.Count; i++)
            {
                TLogView.log(TLogLevel.normal, "法兰:"
                    + robotPosList[i].x.ToString("f6") + "," + robotPosList[i].y.ToString("f6") + "," + robotPosList[i].z.ToString("f6") + ","
                    + robotPosList[i].rx.ToString("f6") + "," + robotPosList[i].ry.ToString("f6") + "," + robotPosList[i].rz.ToString("f6") + " 相机："
                    + cameraPosList[i].x.ToString("f6") + "," + cameraPosList[i].y.ToString("f6") + "," + cameraPosList[i].z.ToString("f6") + " mcs: "
                    + robotMcsPosList[i].x.ToString("f6") + "," + robotMcsPosList[i].y.ToString("f6") + "," + robotMcsPosList[i].z.ToString("f6") + ","
                    + robotMcsPosList[i].rx.ToString("f6") + "," + robotMcsPosList[i].ry.ToString("f6") + "," + robotMcsPosList[i].rz.ToString("f6"));
            }

            // Solver choice: rbAXB (checked by default in Load), rBAXXB, or any other state, which
            // includes rBAXbDiff, falls through to the variable-pose solve.
            if (rbAXB.Checked)
            {
                TLogView.log(TLogLevel.normal, "计算同姿态AX=B手眼");
                // Besides the camera/flange pairs, this solve also takes the flange pose recorded
                // by btnGetTcpPos_Click.
                Common.AutoCaliSystem.calcHandEyeMatrix_AXB(cameraPosList, robotPosList, endFlangPos, curRobotIdx);
            }
            else if (rBAXXB.Checked)
            {
                TLogView.log(TLogLevel.normal, "计算同姿态AX=XB手眼");
                // AX=XB uses only the camera/flange pairs, with no manually recorded tip pose.
                Common.AutoCaliSystem.calcHandEyeMatrix_AXXB(cameraPosList, robotPosList, curRobotIdx);
            }
            else
            {
                TLogView.log(TLogLevel.normal, "计算异姿态AX=B手眼");
                // The variable-pose solve expects a list of tip positions; here it receives one
                // entry, the last pose captured by btnGetTcpPos_Click.
                List<Point6D> robotTcpPosList = new List<Point6D>();
                robotTcpPosList.Add(endTcpPos);
                Common.AutoCaliSystem.calcHandEyeMatrix_AXB_Diff(cameraPosList, robotPosList, robotTcpPosList, curRobotIdx);
            }
        }

        /// <summary>
        /// Maps the current detection to a mark coordinate with the AX=B model when rbAXB is
        /// checked, otherwise with the AX=XB model, and logs the result.
        /// </summary>
        private void btnCalcTcp_Click(object sender, EventArgs e)
        {
            TDetectRes curDetectRes = Common.VisionSystem.getCurDetectRes(curRobotIdx, false);
            Point3D tcpPos = new Point3D();
            if (rbAXB.Checked)
            {
                tcpPos = Common.AutoCaliSystem.detectCurMarkPos_AXB(curDetectRes.flangePos, curDetectRes.mCameraWeld, curRobotIdx);
            }
            else
            {
                tcpPos = Common.AutoCaliSystem.detectCurMarkPos_AXXB(curDetectRes.flangePos, curDetectRes.mCameraWeld, curRobotIdx);
            }

            TLogView.log(TLogLevel.error, "mark点坐标: " + tcpPos.x.ToString("f6") + "," + tcpPos.y.ToString("f6") + "," + tcpPos.z.ToString("f6"));
        }

        /// <summary>
        /// Returns aNumCnt distinct integers in [0, aMaxNum) in random order, e.g. (3, 2) may yield
        /// {2, 0}; if aNumCnt exceeds aMaxNum the loop can never finish.
        /// </summary>
        private List<int> getRandomList(int aMaxNum, int aNumCnt)
        {
            // On .NET Framework, new Random() takes its seed from the tick count, so this pause
            // keeps back-to-back calls from getting the same seed and the same sequence.
            System.Threading.Thread.Sleep(50);
            List<int> retList = new List<int>();
            var rnd = new Random();

            while (retList.Count() < aNumCnt)
            {
                int curNum = rnd.Next(aMaxNum);
                bool isSame = false;
                // Linear scan for duplicates; a repeated draw is discarded and drawn again, so how
                // long it runs depends on the draws.
                for (var i = 0; i < retList.Count(); i++)
                {
                    if (curNum == retList[i])
                    {
                        isSame = true;
                        break;
                    }
                }
                if (isSame)
                {
                    continue;
                }
                retList.Add(curNum);
            }
            return retList;
        }

        /// <summary>
        /// Offline repeatability test on hard-coded samples: for 20 trials it calibrates with AX=XB
        /// on a random subset, maps six fixed test poses to mark points, and logs the mean and
        /// maximum pairwise spread.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Size of each hard-coded calibration group; every group below holds three
            // flange/camera pairs.
            int totalPosCnt = 3;    //一共多少位置

            List<Point6D> allFlangeSamePose = new List<Point6D>();
            List<Point3D> allCamPosSamePose = new List<Point3D>();
            // Flange poses are (x, y, z, rx, ry, rz) and camera points are (x, y, z), added in
            // pairs so equal indexes match.
            allFlangeSamePose.Add(new Point6D(845.103155, 98.297284, 1147.118728, -50.8064, 81.918502, 50.526098));
            allCamPosSamePose.Add(new Point3D(0.000000, -18.399410, 168.817063));
            allFlangeSamePose.Add(new Point6D(851.21448, 99.325529, 1197.957286, -50.806276, 81.918646, 50.525915));
            allCamPosSamePose.Add(new Point3D(0.000000, -7.572444, 118.298339));
            allFlangeSamePose.Add(new Point6D(874.880759, 101.80876, 1259.047927, -50.805269, 81.918563, 50.524965));
            allCamPosSamePose.Add(new Point3D(0.000000, 21.873266, 59.998353));

            List<Point6D> allFlangeVerifyPose = new List<Point6D>();
            List<Point3D> allCamPosVerifyPose = new List<Point3D>();
            allFlangeVerifyPose.Add(new Point6D(854.878642, -384.522792, 996.735881, -3.509153, 81.918839, 50.526945));
            allCamPosVerifyPose.Add(new Point3D(0.000000, -6.992311, 149.298810));
            allFlangeVerifyPose.Add(new Point6D(854.878540, -422.659296, 1032.477437, -3.508831, 81.919006, 50.526671));
            allCamPosVerifyPose.Add(new Point3D(0.000000, -2.101183, 97.006860));
            allFlangeVerifyPose.Add(new Point6D(854.878515, -468.640955, 1075.453562, -3.509121, 81.918828, 50.526830));
            allCamPosVerifyPose.Add(new Point3D(0.000000, 3.426043, 33.991895));

            List<Point6D> allFlangeRandomPose = new List<Point6D>();
            List<Point3D> allCamPosRandomPose = new List<Point3D>();
            allFlangeRandomPose.Add(new Point6D(1008.478089, 15.167447, 1200.815682, 148.577101, -84.085418, -29.862563));
            allCamPosRandomPose.Add(new Point3D(0.000000, 14.633451, 131.430054));
            allFlangeRandomPose.Add(new Point6D(1008.478247, 16.505357, 1245.287557, 148.579447, -84.085518, -29.860162));   
            allCamPosRandomPose.Add(new Point3D(0.000000, 10.531352, 86.820572));
            allFlangeRandomPose.Add(new Point6D(1032.376246, 14.440622, 1134.913761, 148.578235, -84.085433, -29.861382));
            allCamPosRandomPose.Add(new Point3D(0.000000, -3.218832, 198.988055));

            // Test poses, used only after calibration to measure spread, never passed to the
            // solver.
            List<Point6D> allPos = new List<Point6D>();
            List<Point3D> allCamVerifyPos = new List<Point3D>();
            allPos.Add(new Point6D(1053.127932, 57.158791, 1159.897088, 98.739378, -63.057116, -78.625103));
            allCamVerifyPos.Add(new Point3D(0.000000, -13.165328, 174.562750));
            allPos.Add(new Point6D(897.600026, -14.511567, 1182.346562, -98.250767, -35.202693, 79.268679));
            allCamVerifyPos.Add(new Point3D(0.000000, 8.177986, 139.367156));
            allPos.Add(new Point6D(897.600176, -24.822519, 1232.405437, -98.250901, -35.202701, 79.268501));
            allCamVerifyPos.Add(new Point3D(0.000000, -6.527256, 90.210529));
            allPos.Add(new Point6D(915.300566, 5.254252, 1235.588375, -91.740156, 10.761068, 88.646529));
            allCamVerifyPos.Add(new Point3D(0.000000, -5.445650, 91.658287));
            allPos.Add(new Point6D(918.098781, 5.254875, 1150.069064, -91.740167, 10.761400, 88.646467));
            allCamVerifyPos.Add(new Point3D(0.000000, -2.747030, 177.967181));
            allPos.Add(new Point6D(916.364503, 14.309189, 1243.588489, -91.740212, 10.761144, 88.646586));
            allCamVerifyPos.Add(new Point3D(0.000000, 3.439330, 83.512238));

            List<Point6D> selectFlangePos = new List<Point6D>();
            List<Point3D> selectCameraPos = new List<Point3D>();
            // Two of the three positions are drawn from each group, so each trial calibrates with
            // six samples.
            int calcRandomPosCnt = 2;   //一共多少组随机选用的位置数据
            int testRstCnt = 20;
            List<double> allMeanErrorList = new List<double>();
            List<double> allMaxErrorList = new List<double>();
            for (int i = 0; i < testRstCnt; i++)
            {
                // Clear the selection every trial so samples from earlier trials do not pile up.
                selectFlangePos.Clear();
                selectCameraPos.Clear();

                //随机几个位置，计算的时候采用，剩下的验证
                List<int> indexListPosSamePose = getRandomList(totalPosCnt, calcRandomPosCnt);
                List<int> indexListPosSamePose1 = getRandomList(totalPosCnt, calcRandomPosCnt);
                List<int> indexListPosDiffPose = getRandomList(totalPosCnt, calcRandomPosCnt);
                List<int> indexListPosDiffPose1 = getRandomList(totalPosCnt, calcRandomPosCnt);
                List<int> indexListPosRandomPose = getRandomList(totalPosCnt, calcRandomPosCnt);

                //选择位姿0的
                for (int j = 0; j < indexListPosSamePose.Count(); j++)
                {
                    selectFlangePos.Add(allFlangeSamePose[indexListPosSamePose[j]]);
                    selectCameraPos.Add(allCamPosSamePose[indexListPosSamePose[j]]);
                }
                //选择位姿1的
                for (int j = 0; j < indexListPosDiffPose.Count(); j++)
                {
                    selectFlangePos.Add(allFlangeVerifyPose[indexListPosDiffPose[j]]);
                    selectCameraPos.Add(allCamPosVerifyPose[indexListPosDiffPose[j]]);
                }

                //位姿3的 调试用
                for (int j = 0; j < indexListPosRandomPose.Count(); j++)
                {
                    // Adds the third group's samples at indices drawn from one of the random index
                    // lists, so each trial calibrates with six samples in all.
                    selectFlangePos.Add(allFlangeRandomPose[indexListPosDiffPose[j]]);
                    selectCameraPos.Add(allCamPosRandomPose[indexListPosDiffPose[j]]);
                }

                // Each trial calls the AX=XB solve for curRobotIdx, and the mark detection below
                // runs straight after it.
                Common.AutoCaliSystem.calcHandEyeMatrix_AXXB(selectCameraPos,selectFlangePos,curRobotIdx);
                List<Point3D> detectPosList = new List<Point3D>();

                // Every test pose is mapped through the model just computed; a perfect calibration
                // would give the same point for all of them.
                for (int j = 0; j < allPos.Count(); j++)
                {
                    Point3D curMarkPos = Common.AutoCaliSystem.detectCurMarkPos_AXXB(allPos[j], allCamVerifyPos[j], curRobotIdx);
                    detectPosList.Add(curMarkPos);
                }

                int dataCnt = 0;
                double maxError = 0;
                double meanError = 0;
                //验证详细数据
                for (int j = 0; j < detectPosList.Count; j++)
                {
                    for (int j2 = j + 1; j2 < detectPosList.Count; j2++)
                    {
                        // Euclidean distance between two estimated mark points; each unordered
                        // pair is visited once because j2 starts at j + 1.
                        double curError = Math.Sqrt(Math.Pow(detectPosList[j].x - detectPosList[j2].x, 2) + Math.Pow(detectPosList[j].y - detectPosList[j2].y, 2) + Math.Pow(detectPosList[j].z - detectPosList[j2].z, 2));
                        meanError += curError;
                        if (curError > maxError)
                        {
                            maxError = curError;
                        }
                        dataCnt++;
                    }
                }
                // With six test poses there are 15 pairs, so the mean is the summed distance
                // divided by 15.
                meanError /= dataCnt;
                allMeanErrorList.Add(meanError);
                allMaxErrorList.Add(maxError);
            }

            for (int i = 0; i < allMeanErrorList.Count; i++)
            {
                TLogView.log(TLogLevel.normal, "meanError:" + allMeanErrorList[i].ToString("f3") + "   " + "maxError:" + allMaxErrorList[i].ToString("f3"));
            }
        }

        #region 手眼精度公用函数

        private void btnVerifyMark_Click(object sender, EventArgs e)
        {
            // Uses the same capture as btnAdd_Click but stores it in the verification list shown
            // on the second tab.
            TDetectRes curDetectRes = Common.VisionSystem.getCurDetectRes(curRobotIdx, false);

            verifyDataList.Add(curDetectRes);
            string info = "相机坐标 " + curDetectRes.mCameraWeld.x.ToString("f6") + "," + curDetectRes.mCameraWeld.y.ToString("f6")
                + "," + curDetectRes.mCameraWeld.z.ToString("f6") + " 法兰盘坐标 ," + curDetectRes.flangePos.x.ToString("f6")
                + "," + curDetectRes.flangePos.y.ToString("f6") + "," + curDetectRes.flangePos.z.ToString("f6")
                + "," + curDetectRes.flangePos.rx.ToString("f6") + "," + curDetectRes.flangePos.ry.ToString("f6")
                + "," + curDetectRes.flangePos.rz.ToString("f6");
            listBox1.Items.Add(info);
        }

        private void btnVerifyDelete_Click(object sender, EventArgs e)
        {
            // Same alignment check as btnDelete_Click, here for listBox1 and verifyDataList.
            if (listBox1.SelectedIndex < 0 || listBox1.Items.Count != verifyDataList.Count)
            {
                TLogView.log(TLogLevel.error, "无法删除，请先选中");
            }
            else
            {
                verifyDataList.RemoveAt(listBox1.SelectedIndex);
                listBox1.Items.RemoveAt(listBox1.SelectedIndex);
            }
        }

        private void btnVerifyClear_Click(object sender, EventArgs e)
        {
            verifyDataList.Clear();
            listBox1.Items.Clear();
        }


        /// <summary>
        /// Checks the current AX=XB model: each calibration and verification sample is mapped to a
        /// mark point, and the spread of those points is logged along with their centroid.
        /// </summary>
        private void btnVerifyCircult_Click(object sender, EventArgs e)
        {
            List<Point6D> allFlangePos = new List<Point6D>();
            List<Point3D> allCamPos = new List<Point3D>();
            List<Point3D> detectPosList = new List<Point3D>();

            List<double> meanErrorList = new List<double>();
            List<double> maxErrorList = new List<double>();

            TLogView.log(TLogLevel.normal, "用于标定的数据");

            // Calibration samples come first and verification samples after, so the combined lists
            // keep each pose paired with its camera point.
            for (int i = 0; i < caliDataList.Count; i++)
            {
                allFlangePos.Add(caliDataList[i].flangePos);
                allCamPos.Add(caliDataList[i].mCameraWeld);
                TLogView.log(TLogLevel.normal, "flangePos: " + caliDataList[i].flangePos.x.ToString("f6") + "," + caliDataList[i].flangePos.y.ToString("f6") + "," + caliDataList[i].flangePos.z.ToString("f6") + ","
                    + caliDataList[i].flangePos.rx.ToString("f6") + "," + caliDataList[i].flangePos.ry.ToString("f6") + "," + caliDataList[i].flangePos.rz.ToString("f6") + "  camPos: "
                    + caliDataList[i].mCameraWeld.x.ToString("f6") + "," + caliDataList[i].mCameraWeld.y.ToString("f6") + "," + caliDataList[i].mCameraWeld.z.ToString("f6") + ",");
            }

            TLogView.log(TLogLevel.normal, "用于验证的数据");

            for (int i = 0; i < verifyDataList.Count; i++)
            {
                allFlangePos.Add(verifyDataList[i].flangePos);
                allCamPos.Add(verifyDataList[i].mCameraWeld);
                TLogView.log(TLogLevel.normal, "flangePos: " + verifyDataList[i].flangePos.x.ToString("f6") + "," + verifyDataList[i].flangePos.y.ToString("f6") + "," + verifyDataList[i].flangePos.z.ToString("f6") + ","
                    + verifyDataList[i].flangePos.rx.ToString("f6") + "," + verifyDataList[i].flangePos.ry.ToString("f6") + "," + verifyDataList[i].flangePos.rz.ToString("f6") + "  camPos: "
                    + verifyDataList[i].mCameraWeld.x.ToString("f6") + "," + verifyDataList[i].mCameraWeld.y.ToString("f6") + "," + verifyDataList[i].mCameraWeld.z.ToString("f6") + ",");
            }

            //计算出各个Pos点的mark点
            for (int i = 0; i < allFlangePos.Count(); i++)
            {
                // Runs for every sample before the count check below, so with fewer than four
                // samples the mark points are still computed but no statistics are logged.
                Point3D curMarkPos = Common.AutoCaliSystem.detectCurMarkPos_AXXB(allFlangePos[i], allCamPos[i], curRobotIdx);
                detectPosList.Add(curMarkPos);
            }
            // Needs at least four samples and equal list lengths; four points give six pairs for
            // the statistics.
            if (allCamPos.Count() >= 4 && allFlangePos.Count() >= 4 && allCamPos.Count() == allFlangePos.Count())
            {
                //计算标定精度
                int cnt = 0;
                double maxError = 0;
                double meanError = 0;
                Point3D meanMarkPos = new Point3D();
                //验证详细数据
                for (int i = 0; i < detectPosList.Count; i++)
                {
                    for (int i2 = i + 1; i2 < detectPosList.Count; i2++)
                    {
                        // Each pair of estimates is compared once; maxError keeps the largest
                        // distance and meanError the running sum.
                        double curError = Math.Sqrt(Math.Pow(detectPosList[i].x - detectPosList[i2].x, 2) + Math.Pow(detectPosList[i].y - detectPosList[i2].y, 2) + Math.Pow(detectPosList[i].z - detectPosList[i2].z, 2));
                        meanError += curError;
                        if (curError > maxError)
                        {
                            maxError = curError;
                        }
                        cnt++;
                    }
                }
                // Turns the sum into an average, e.g. five samples give ten pairs, so the sum is
                // divided by 10.
                meanError /= cnt;
                // The centroid is the plain average of all estimated mark points, reported
                // alongside the spread.
                for (int i = 0; i < detectPosList.Count; i++)
                {
                    meanMarkPos.x += detectPosList[i].x;
                    meanMarkPos.y += detectPosList[i].y;
                    meanMarkPos.z += detectPosList[i].z;
                }
                meanMarkPos.x = meanMarkPos.x / detectPosList.Count();
                meanMarkPos.y = meanMarkPos.y / detectPosList.Count();
                meanMarkPos.z = meanMarkPos.z / detectPosList.Count();
                TLogView.log(TLogLevel.normal, "meanError: " + meanError.ToString("f3") + "   " + "maxError: " + maxError.ToString("f3") + "  "
                    + "meanMarkPos: " + meanMarkPos.x.ToString("f3") + "," + meanMarkPos.y.ToString("f3") + "," + meanMarkPos.z.ToString("f3"));
            }
            else
            {
                TLogView.log(TLogLevel.error, "标定点数小于4");
            }
        }

        #endregion

        private void btnGetTcpPos_Click(object sender, EventArgs e)
        {
            // Captures the base pose and the flange pose together, so both refer to the same robot
            // position for the AX=B solves.
            endTcpPos = Common.VisionSystem.getCurRobotBasePos(curRobotIdx);
            endFlangPos = Common.VisionSystem.getRobotFlangePos(curRobotIdx);
        }

        private void frmAutoHandEyeCali_Load(object sender, EventArgs e)
        {
            // Makes AX=B the default, so btnCalcMatrix_Click and btnCalcTcp_Click start on the
            // AX=B branch.
            rbAXB.Checked = true;
        }

        private void frmAutoHandEyeCali_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Undoes the model switch made in showFrm, whether the form was closed or the model
            // was reset while it was open.
            Common.modelLibrary.setCurrentModel(modelIdBeforeEnterFrm);
        }

        private void btnResetMpdel_Click(object sender, EventArgs e)
        {
            // Rebuilds the calibration model in slot 0 and makes it current again, for example
            // after another model has been selected.
            createHandEyeModel();
        }

        private void btnUpdateLaserPlane_Click(object sender, EventArgs e)
        {
            // Uses the device stadiaMode from the running config for the current robot index.
            baseFunc.setField2MelriNex(Common.runningConfig.deviceParam.stadiaMode, curRobotIdx);
        }

        private void chkSaveCaliCloud_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the shared user config, so the setting applies outside this
            // form too.
            Common.userConfig.saveCaliPointCloud = chkSaveCaliCloud.Checked;
        }

        private void btnLoadCaliData_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "选择pcd点云，所在目录作为标定调试目录!";
            openFileDialog.CheckFileExists = true;
            openFileDialog.InitialDirectory = Common.userConfig.pcdFilePath;
            openFileDialog.Filter = "点云文件(*.pcd)|*.pcd";
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            // Only the folder of the chosen file is used; the file itself just points to the
            // directory.
            string fileFolder = Path.GetDirectoryName(openFileDialog.FileName);

            // The folder must also contain topTcpPos.txt, or ReadAllText throws and the handler
            // stops.
            string topTcpPosFile = fileFolder + "\\topTcpPos.txt";
            string topTcpJson = File.ReadAllText(topTcpPosFile);
            // The file holds a JSON Point3D; null fields are skipped, so those members keep their
            // default values.
            Point3D t_topTcpPos = JsonConvert.DeserializeObject<Point3D>(topTcpJson, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            // Hands the whole folder to the calibration system, unlike btnCaliDataSet_Click, which
            // passes one .pcd file at a time.
            Common.AutoCaliSystem.debugCaliDataDetect(fileFolder, t_topTcpPos);
        }

        private void btnCaliDataSet_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "选择pcd点云，所在目录作为标定调试目录!";
            openFileDialog.CheckFileExists = true;
            openFileDialog.InitialDirectory = Common.userConfig.pcdFilePath;
            openFileDialog.Filter = "点云文件(*.pcd)|*.pcd";
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            string fileFolder = Path.GetDirectoryName(openFileDialog.FileName);
            // Every .pcd in the folder is processed in the order Directory.GetFiles returns them.
            string[] fileNames = Directory.GetFiles(fileFolder, "*.pcd");

            string topTcpPosFile = fileFolder + "\\topTcpPos.txt";
            string topTcpJson = File.ReadAllText(topTcpPosFile);
            Point3D t_topTcpPos = JsonConvert.DeserializeObject<Point3D>(topTcpJson, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            for (int i = 0; i < fileNames.Length; i++)
            {
                // Each cloud is detected on its own, and the first calibration record for robot 0
                // is then read back.
                Common.AutoCaliSystem.debugCaliDataDetect(fileNames[i], t_topTcpPos);

                //复制标定数据到本地
                if (Common.AutoCaliSystem.getAllCaliData(0).Count != 0)
                {
                    // Only the first record is read; the cast assumes it is a TAXXBCaliDataRef and
                    // throws if it is not.
                    TAXXBCaliDataRef t_Temp = (TAXXBCaliDataRef)(Common.AutoCaliSystem.getAllCaliData(0)[0]);

                    // Modal confirmation per file, so the loop pauses until the user accepts or
                    // rejects this detection.
                    frmAffirm frmAffirm = new frmAffirm();
                    frmAffirm.ShowDialog();
                    if (frmAffirm.UserResult == frmAffirm.userResult.Right)
                    {
                        MessageBox.Show(string.Format("{0}  {1}  {2}", t_Temp.mWcsPos.x.ToString(), t_Temp.mWcsPos.y.ToString(), t_Temp.mWcsPos.z.ToString()));
                        // Derives the ground-truth path from the cloud name, e.g.
                        // "p01-cloudCam.pcd" becomes "p01-gt.txt".
                        string Temp = fileNames[i].Replace("-cloudCam.pcd", "-gt.txt");

                        // If the name lacks the "-cloudCam.pcd" suffix, Replace returns the same
                        // path, and writing would overwrite the cloud, so it is logged instead.
                        if (Temp != fileNames[i])
                            File.WriteAllText(Temp, string.Format("{0}, {1}, {2}",t_Temp.mWcsPos.x.ToString(), t_Temp.mWcsPos.y.ToString(), t_Temp.mWcsPos.z.ToString()));
                        else
                            TLogView.log(TLogLevel.error, "文件名不符合 -cloudCam.pcd 格式: " + fileNames[i]);
                    }
                }
            }

        }
    }
}
