/*
 * Runs weld-seam detection from Common.PointCloudRef over a folder of point-cloud (.pcd) files,
 * scores each result against a ground-truth file, and offers tools to curate that folder. Each
 * sample is found by its stem and its sidecar files: '<stem>.txt' holds the detection parameters
 * as JSON, '<stem>-gt.txt' holds the ground truth, and '<stem>-camOriPos.pcd', '<stem>.obj' and
 * '<stem>.buf' are optional. btnOpenTestDataSet_Click must run first, because every dataset action
 * needs mDataSetRootPath. Detection follows one order: load the cloud and its sidecars, call
 * startDetect with a parameter object, run detectCurCloud or a plan-specific call, then read a
 * getWeldSeam_* result and the shared mDataSetResRef. Benchmark runs write a CSV under '统计结果'.
 * Curation runs write gt JSON through serializeGtRes from the GT holder fields, then copy, move or
 * delete files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ManageCpp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using valreVo;
namespace EvneTo
{
    /// <summary>
    /// Every handler below runs synchronously on the UI thread, so each dataset loop blocks the
    /// form until it finishes. The handlers share the fields declared below.
    /// </summary>
    public class frmTestFlyDataSet : Form
    {
        /// <summary>
        /// Fills the two fitting spin boxes from the shared 3-plane parameters, then narrows their
        /// ranges and precision, and starts the error threshold at 3.0.
        /// </summary>
        public frmTestFlyDataSet()
        {
            // This call must come first. It creates the controls and attaches the ValueChanged
            // handlers, so each Value assignment below that changes a value runs its handler. For
            // the fitting boxes, that handler also copies the 3-plane value into the 2-plane
            // parameters.
            InitializeComponent();

            // 平面拟合比例
            nudFittingPlaneRatio.Value = (decimal)Common.PointCloudRef.m3planeParaRef.mFittingPlaneRatio;
            // 平面拟合距离
            nudFittingDistance.Value = (decimal)Common.PointCloudRef.m3planeParaRef.mFittingDistance;

            // 平面拟合比例
            nudFittingPlaneRatio.Minimum = (decimal)0.01;
            // Minimum and Maximum are set after Value, so the Value assignments above are checked
            // against the designer ranges (ratio 0 to 1, distance 0 to 100). Raising Minimum above
            // the current value clamps Value and fires ValueChanged again.
            nudFittingPlaneRatio.Maximum = (decimal)1.0;
            // Two decimals give ratio steps such as 0.35; the handler stores the float of the
            // value the box holds.
            nudFittingPlaneRatio.DecimalPlaces = 2;
            // 平面拟合距离
            nudFittingDistance.Minimum = (decimal)0.1;
            // Range 0.1 to 5 with one decimal, e.g. 1.5. The control clamps values typed outside
            // this range.
            nudFittingDistance.Maximum = (decimal)5;
            nudFittingDistance.DecimalPlaces = 1;

            // Changing Value from the designer default 0 to 3.0 fires
            // nudErrorThreshold_ValueChanged, which sets mErrorThreshold to 3, the same value as
            // its initializer.
            nudErrorThreshold.Value = (decimal)3.0;
            // The range is 0 to 10 with one decimal. A threshold of 0 makes every detected result
            // a failure, because the distance test is strictly less-than and a distance is never
            // negative.
            nudErrorThreshold.Minimum = (decimal)0;
            nudErrorThreshold.Maximum = (decimal)10;
            nudErrorThreshold.DecimalPlaces = 1;

            // With AutoSize off, the label keeps the docked panel's fixed 340×45 size from the
            // designer, so long CSV paths wrap inside it instead of widening the label.
            lbCsvPath.AutoSize = false;
        }
        // 用于显示窗体
        public void showFrm()
        {
            // Shows the form without blocking; its handlers run later on the UI thread.
            this.Show();
        }

        // 最精细Debug参数
        private int mCurRobotIdx = 0;
        /// <summary>
        /// Holds the last parameters JSON parsed by btnRunFullAlgo_Click, btnRunFullAlgo_others,
        /// btnPcdData_Click or btnGenerateFailGT_Click. It persists between clicks, and
        /// getButtDetectParam reads it directly.
        /// </summary>
        private JObject mCurDebugObj;
        /// <summary>
        /// Plane-family parameters, replaced for a cloud by deserializing its .txt into
        /// TWeldModelParaRef. Several handlers branch on its cloudType and pass it to startDetect.
        /// </summary>
        private TWeldModelParaRef m_paraRef = new TWeldModelParaRef();
        /// <summary>
        /// Butt-weld parameters. getButtDetectParam overwrites its members in place, so any member
        /// the current JSON does not set keeps the value from an earlier cloud.
        /// </summary>
        private TButtWeldCloudParamRef m_buttWeldPara = new TButtWeldCloudParamRef();
        /// <summary>
        /// Weld id passed to loadCadBufAllData. It is set from m_paraRef.weldId or from
        /// m_buttWeldPara.weldId before a .buf file is loaded.
        /// </summary>
        private long mWeldId = 0;
        /// <summary>
        /// Raw text of the parameters file last read by btnRunFullAlgo_Click or
        /// btnRunFullAlgo_others.
        /// </summary>
        private string mCurDebugJsonStr = "";
        /// <summary>
        /// Cloud type chosen from the parameters JSON. It drives the switches in
        /// btnRunFullAlgo_others, btnPcdData_Click, getDetectParam and serializeGtRes.
        /// TDoesNotExist marks a file that has none of the recognised type keys.
        /// </summary>
        private TCloudType mCurDebugType = TCloudType.TDoesNotExist;
        /// <summary>
        /// Dataset folder with a trailing backslash, so path + file.Name forms a full file path.
        /// While it is empty, the dataset actions log an error and return.
        /// </summary>
        private string mDataSetRootPath = "";
        /// <summary>
        /// Path of the list file chosen in btnOpenCopyDirTxt_Click; btnCopyData_Click refuses to
        /// run while it is empty.
        /// </summary>
        private string mCopyDirTxtRootPath = "";

        // 自动更新GT所需对象
        private TDataSet3PlaneGtResRef mDataSet3PlaneGtRes = new TDataSet3PlaneGtResRef();
        /// <summary>
        /// Ground-truth holders, one per cloud type. btnPcdData_Click fills the holder matching the
        /// detected type, and serializeGtRes writes it out as JSON. They are never reset, so any
        /// member a detection does not update keeps the previous cloud's value. TCutoffCylinder
        /// reuses mDataSetArbitraryCurvesGtRes.
        /// </summary>
        private TDataSet2PlaneGtResRef mDataSet2PlaneGtRes = new TDataSet2PlaneGtResRef();
        private TDataSetStepPlaneGtResRef mDataSetStepPlaneGtRes = new TDataSetStepPlaneGtResRef();
        private TDataSetButtWeldGtResRef mDataSetButtWeldGtRes = new TDataSetButtWeldGtResRef();
        private TDataSetRunWayGtResRef mDataSetRunWayGtRes = new TDataSetRunWayGtResRef();
        private TDataSetCylinder2PlaneGtResRef mDataSetCylinder2PlaneGtRes = new TDataSetCylinder2PlaneGtResRef();
        private TDataSet2CylinderGtResRef mDataSet2CylinderGtRes = new TDataSet2CylinderGtResRef();
        private TDataSetArbitraryCurvesGtResRef mDataSetArbitraryCurvesGtRes = new TDataSetArbitraryCurvesGtResRef();

        // debug参数
        private float mErrorThreshold = 3;

        /// <summary>
        /// Euclidean distance in the points' units: for (0,0,0) and (1,2,2) it is sqrt(1+4+4) = 3.
        /// </summary>
        private double getPointDistance(Point3D point1, Point3D point2)
        {
            return Math.Sqrt(Math.Pow(point1.x - point2.x, 2) + Math.Pow(point1.y - point2.y, 2) + Math.Pow(point1.z - point2.z, 2));
        }

        /// <summary>
        /// Exact comparison with zero. getVectorAngle uses it to recognise the all-zero normals
        /// left when a ground-truth file gives fewer normals than the comparison expects.
        /// </summary>
        private bool isZero(Point3D point)
        {
            if (point.x == 0 && point.y == 0 && point.z == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Component-wise point1 − point2, the vector pointing from point2 to point1. Point3D is a
        /// struct, so the local's fields can be assigned one by one without new.
        /// </summary>
        private Point3D minus(Point3D point1, Point3D point2)
        {
            Point3D result;
            result.x = point1.x - point2.x;
            result.y = point1.y - point2.y;
            result.z = point1.z - point2.z;
            return result;
        }

        /// <summary>
        /// Plain dot product; for unit vectors it equals the cosine of the angle between them.
        /// </summary>
        private double getDot(Point3D vec1, Point3D vec2)
        {
            return vec1.x * vec2.x + vec1.y * vec2.y + vec1.z * vec2.z;
        }

        /// <summary>
        /// Scales the vector to unit length by dividing each component by its distance from the
        /// origin, as returned by Point3D.distance. A zero vector makes the divisor 0, and double
        /// division then yields NaN, so getVectorAngle screens out zero vectors first.
        /// </summary>
        private Point3D normalized(Point3D vec)
        {
            Point3D result;
            Point3D origin = new Point3D(0, 0, 0);
            double distance = Point3D.distance(vec, origin);
            result.x = vec.x / distance;
            result.y = vec.y / distance;
            result.z = vec.z / distance;
            return result;
        }

        /// <summary>
        /// Returns the angle between two directions in degrees (0 to 180), or -1 when either vector
        /// is all zeros. The -1 goes straight into the CSV, so a missing normal shows as -1 instead
        /// of an angle. Example: (1,0,0) and (0,2,0) normalize to a dot of 0 and give 90; (1,0,0)
        /// and (-3,0,0) give a dot of -1 and 180.
        /// </summary>
        private double getVectorAngle(Point3D vec1, Point3D vec2)
        {
            if (isZero(vec1) || isZero(vec2))
            {
                return -1;
            }
            else
            {
                double result;
                Point3D IV = normalized(vec1);
                Point3D GV = normalized(vec2);
                double dot = getDot(IV, GV);
                // Rounding can push the dot of two unit vectors just past ±1, e.g.
                // 1.0000000000000002 for parallel vectors, and Math.Acos returns NaN outside [-1,
                // 1]. Clamping keeps the result at 0 or 180.
                if (dot > 1)
                    dot = 1;
                else if (dot < -1)
                    dot = -1;
                // Converts radians to degrees: acos(0.5) = π/3 gives 60.
                result = Math.Acos(dot) * 180 / Math.PI;
                return result;
            }
        }

        /// <summary>
        /// Benchmarks one 2-plane detection plan over the dataset and writes a CSV named after the
        /// folder, the time and '_plan&lt;id&gt;' under '统计结果'. It differs from
        /// btnRunFullAlgo_planeAndStep in four ways. It reads ground truth as plain comma- and
        /// newline-separated numbers, and evaluates only TPlaneCloudWeld2 clouds. It detects
        /// through detectCloud_dataSet2Plane(aPlanID), and it only flags a missing camOriPos or obj
        /// file instead of skipping the cloud.
        /// </summary>
        private void runSinglePlan(int aPlanID)
        {
            // 获取状态机属性
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = -1;

            // Nothing is created or written until a dataset folder has been opened.
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            // root.Name, the dataset folder's own name, starts the CSV file name.
            DirectoryInfo root = new DirectoryInfo(path);

            // 创建统计结果csv
            string statisticsPath = path + "统计结果\\";
            // Results go to a '统计结果' subfolder of the dataset, created on first use.
            if (!System.IO.Directory.Exists(statisticsPath))
            {
                System.IO.Directory.CreateDirectory(statisticsPath);
            }
            string curDateTime = Common.PointCloudRef.getCurrentTime(1);
            // Example: folder 'set1' and plan 2 give 'set1' + getCurrentTime(1) + '_plan2.csv'
            // inside 统计结果.
            string csvFilePath = statisticsPath + root.Name + curDateTime + "_plan" + aPlanID.ToString() + ".csv";
            // 算法参数
            float mCoarseError_dis_2plane = Common.PointCloudRef.m2planeParaRef.mCoarseError_dis_2plane;
            // Parameter values are copied once, before the loop, for the CSV header. The 2-plane
            // coarse distance comes from m2planeParaRef; the others come from m3planeParaRef.
            float mCoarseError_angle = Common.PointCloudRef.m3planeParaRef.mCoarseError_angle;
            float mPlaneDistance_3plane = Common.PointCloudRef.m3planeParaRef.mPlaneDistance_3plane;
            // These two switches also decide, for each cloud, whether its camOriPos and obj
            // sidecars are loaded.
            bool mIsModelAnalyseOn = Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn;
            bool mIsLocalRegistrationOn = Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn;

            // 创建csv文件
            StreamWriter SW = new StreamWriter(csvFilePath, false, Encoding.Default);
            // The writer was opened with append=false, so a file of the same name is overwritten,
            // and Encoding.Default applies the platform default encoding to the Chinese text.
            // These first lines form a free-form header: run title, threshold, spin-box values and
            // algorithm parameters.
            SW.WriteLine(root.Name + curDateTime + "2平面单算法plan{0}测试结果：", aPlanID);
            SW.WriteLine("起点识别误差/mm,{0}", mErrorThreshold);
            SW.WriteLine("算法参数：,平面点数占比,{0},平面拟合距离/mm,{1},初定位距离/mm,{2},初定位角度/°,{3},三平面间距/mm,{4}",
                nudFittingPlaneRatio.Value, nudFittingDistance.Value, mCoarseError_dis_2plane, mCoarseError_angle, mPlaneDistance_3plane);
            SW.WriteLine("算法参数：,解析优化,{0},局部优化,{1}", mIsModelAnalyseOn, mIsLocalRegistrationOn);
            SW.WriteLine("");
            // Column header. Each data row below writes its cells in exactly this order, and the
            // empty cell after 耗时/ms matches the double comma written later.
            SW.WriteLine("结果标识,文件名,准确起点,识别起点,误差距离/mm,耗时/ms,,调用plan,解析结果,配准结果,初定位误差,平面法向量误差/°,,,配准误差,配准法向量误差/°,,,正确平面点数,,,场景总点数,其他");

            // GetFiles("*.pcd") also returns the '-camOriPos.pcd' companions, which the loop skips
            // by name.
            FileInfo[] files = root.GetFiles("*.pcd");
            int successSum = 0;
            int allCloudSum = 0;

            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            System.Diagnostics.Stopwatch dataSetStopwatch = new System.Diagnostics.Stopwatch();
            dataSetStopwatch.Start();

            // For each cloud: load it, read its parameters and ground truth, optionally load
            // camOriPos and obj, detect, score, then append one CSV row. An early continue writes
            // at most a short marker row.
            foreach (FileInfo file in files)
            {
                // Ground truth and normals restart at (0,0,0) on each iteration. A normal the gt
                // file does not supply stays zero, and getVectorAngle then reports -1 for it.
                Point3D pointGT = new Point3D(0, 0, 0);
                Point3D pointActual;
                Point3D pointEnd;
                Point3D normPlaneGT1 = new Point3D(0, 0, 0);
                Point3D normPlaneGT2 = new Point3D(0, 0, 0);
                Point3D normPlaneGT3 = new Point3D(0, 0, 0);
                Point3D normPlaneActual1 = new Point3D(0, 0, 0);
                Point3D normPlaneActual2 = new Point3D(0, 0, 0);
                Point3D normPlaneActual3 = new Point3D(0, 0, 0);
                bool camOriPosLoad = true;
                bool objLoad = true;

                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                // Camera-pose companion clouds are not samples; they are skipped before being
                // counted.
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }
                // The cloud is counted before the parameter and gt checks, so clouds skipped for
                // missing files, or for not being 2-plane, still enlarge the denominator. Example:
                // 10 clouds, 2 without gt and 5 successes report 5/10.
                allCloudSum++;

                // 读取数据文件
                Common.PointCloudRef.loadCloud(pointsFilePath, mCurRobotIdx);

                // 读取数据文件对应的参数文件
                string paraDataFilePath = pointsFilePath.Replace(".pcd", ".txt");
                // Replace(".pcd", ".txt") maps 'a.pcd' to 'a.txt'. The cloud is already loaded at
                // this point. A missing parameters file writes a 'noTXTFile,<name>' row and skips
                // detection for this cloud.
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    SW.Write("noTXTFile," + file.Name + "\n");
                    continue;
                }
                // Reader and stream are closed right after reading, so the file is not held open
                // while the rest of the iteration runs.
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();
                // m_paraRef is replaced for each cloud, so the cloudType tested below reflects
                // this file's own parameters.
                m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;

                // 读取数据文件对应的真值文件
                string gtFilePath = pointsFilePath.Replace(".pcd", "-gt.txt");
                // Ground truth lives in '<stem>-gt.txt'. Without it, a 'noFile,<name>' row is
                // written and the cloud is skipped.
                if (!System.IO.File.Exists(gtFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "真值txt文件不存在，无法读取参数");
                    SW.Write("noFile," + file.Name + "\n");
                    continue;
                }
                fsObj = new System.IO.FileStream(gtFilePath, System.IO.FileMode.Open);
                srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string gtjson = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();

                // These sidecars are loaded only for model analysis or local registration. When
                // one is missing, the cloud is still detected and its row ends with a 'noCamFile'
                // or 'noObjFile' flag.
                if (mIsModelAnalyseOn || mIsLocalRegistrationOn)
                {
                    // 读取数据文件对应的camOriPos文件
                    string camOriPosFilePath = pointsFilePath.Replace(".pcd", "-camOriPos.pcd");
                    if (!System.IO.File.Exists(camOriPosFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "camOriPos文件不存在");
                        camOriPosLoad = false;
                    }
                    else
                    {
                        Common.PointCloudRef.loadCamOriPos(camOriPosFilePath, mCurRobotIdx);
                    }

                    // 读取数据文件对应的obj文件
                    string objModelFilePath = pointsFilePath.Replace(".pcd", ".obj");
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                        objLoad = false;
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }

                string[] s = gtjson.Split(',', '\n');
                if (s.Length < 3)
                {
                    TLogView.log(TLogLevel.ackError, "真值txt内坐标个数<3");
                    SW.Write("errorGtFile," + file.Name + "\n");
                    continue;
                }
                pointGT.x = Convert.ToDouble(s[0]);
                pointGT.y = Convert.ToDouble(s[1]);
                pointGT.z = Convert.ToDouble(s[2]);
                // Normals are optional: nine or more tokens fill the first two, twelve or more the
                // third.
                if (s.Length >= 9)
                {
                    normPlaneGT1.x = Convert.ToDouble(s[3]);
                    normPlaneGT1.y = Convert.ToDouble(s[4]);
                    normPlaneGT1.z = Convert.ToDouble(s[5]);
                    normPlaneGT2.x = Convert.ToDouble(s[6]);
                    normPlaneGT2.y = Convert.ToDouble(s[7]);
                    normPlaneGT2.z = Convert.ToDouble(s[8]);
                    if (s.Length >= 12)
                    {
                        normPlaneGT3.x = Convert.ToDouble(s[9]);
                        normPlaneGT3.y = Convert.ToDouble(s[10]);
                        normPlaneGT3.z = Convert.ToDouble(s[11]);
                    }
                }

                // 算法识别计时开始
                stopwatch.Restart();
                // Timing starts after all file loading, so detTime covers startDetect, detection
                // and reading back the result.
                bool isHaveRes = false;

                // The plan runs evaluate only 2-plane clouds. Any other type falls to the else
                // branch and is skipped without a row.
                if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)  // 平面类型2
                {
                    // startDetect installs this cloud's parameters first.
                    // detectCloud_dataSet2Plane then runs the plan selected by aPlanID on the
                    // cloud loaded above.
                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCloud_dataSet2Plane(aPlanID);

                    // Start point, end point and haveRes are read from the result object after
                    // detection.
                    TCloudDetectRes_2Plane planeRes = Common.PointCloudRef.getWeldSeam_2Plane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    pointEnd = planeRes.pt_end;

                    isHaveRes = planeRes.haveRes;
                    normPlaneActual1 = minus(pointEnd, pointActual);
                }
                else
                {
                    pointActual.x = 0;
                    pointActual.y = 0;
                    pointActual.z = 0;
                    // Other types write no row but stay counted in allCloudSum.
                    continue;
                }

                // 算法识别计时结束
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number of milliseconds, so the later
                // Math.Round(detTime, 2) leaves it unchanged.
                double detTime = stopwatch.ElapsedMilliseconds;

                string result = "";
                // 参数估计-距离起点的距离
                double dis2DetectNormGt = -1;
                // Three outcomes. No result is 'breakOff', with the distance left at -1. Otherwise
                // the start point's distance to ground truth decides between 'success' and
                // 'faliure'.
                if (isHaveRes)
                {
                    dis2DetectNormGt = getPointDistance(pointGT, pointActual);
                    // Success requires a distance strictly below mErrorThreshold (the spin-box
                    // value, default 3). GT (0,0,0) against a detected (1,2,2) is exactly 3.0 and
                    // counts as 'faliure'; a detected (1,2,1.9) is about 2.93 and succeeds.
                    if (dis2DetectNormGt < mErrorThreshold)
                    {
                        result = "success";
                        successSum++;
                    }
                    else
                    {
                        result = "faliure";
                    }
                }
                else
                {
                    // Detection gave no result; the distance cell keeps -1.
                    result = "breakOff";
                }

                // Coarse-positioning normals come from the shared mDataSetResRef, which the
                // detection call has just refreshed. Ground-truth normal i is compared with
                // detected plane i.
                Point3D det_normPlane1 = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                Point3D det_normPlane2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane1;
                Point3D det_normPlane3 = Common.PointCloudRef.mDataSetResRef.mNormalPlane2;
                // 参数估计-初定位平面角度
                double angle_1 = getVectorAngle(normPlaneGT1, det_normPlane1);//真值法向量1与初定位法向量1角度
                double angle_2 = getVectorAngle(normPlaneGT2, det_normPlane2);//真值法向量2与初定位法向量2角度
                double angle_3 = getVectorAngle(normPlaneGT3, det_normPlane3);//真值法向量3与初定位法向量3角度

                // Same comparison for the normals after registration; -1 appears wherever either
                // side is all zeros.
                Point3D det_normPlaneRe1 = Common.PointCloudRef.mDataSetResRef.mNormalPlane_registed0;
                Point3D det_normPlaneRe2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane_registed1;
                Point3D det_normPlaneRe3 = Common.PointCloudRef.mDataSetResRef.mNormalPlane_registed2;
                // 参数估计-配准平面角度
                double angle_1Re = getVectorAngle(normPlaneGT1, det_normPlaneRe1);//真值法向量1与配准法向量1角度
                double angle_2Re = getVectorAngle(normPlaneGT2, det_normPlaneRe2);//真值法向量2与配准法向量2角度
                double angle_3Re = getVectorAngle(normPlaneGT3, det_normPlaneRe3);//真值法向量3与配准法向量3角度

                //参数估计-点云正确识别比值（饱和度）
                float numPlane0Ratio = (float)Common.PointCloudRef.mDataSetResRef.mNumPlane0 /
                        (float)Common.PointCloudRef.mDataSetResRef.mNumSum;
                // Share of the scene's points in one plane, e.g. 3000 of 12000 gives 0.25. A scene
                // count of 0 makes this float division give NaN or infinity instead of throwing.
                float numPlane1Ratio = (float)Common.PointCloudRef.mDataSetResRef.mNumPlane1 /
                        (float)Common.PointCloudRef.mDataSetResRef.mNumSum;
                float numPlane2Ratio = (float)Common.PointCloudRef.mDataSetResRef.mNumPlane2 /
                        (float)Common.PointCloudRef.mDataSetResRef.mNumSum;

                // One row, with cells in header order.
                SW.Write(result);//result
                SW.Write(',');
                SW.Write(file.Name);//文件名
                SW.Write(',');
                // Points are written as '(x;y;z)' with semicolons, so each stays in a single
                // comma-separated cell. Example: (12.3456, 0, -3.1) becomes '(12.35;0;-3.1)'.
                SW.Write("({0};{1};{2})", Math.Round(pointGT.x, 2), Math.Round(pointGT.y, 2), Math.Round(pointGT.z, 2));//准确起点
                SW.Write(',');
                SW.Write("({0};{1};{2})", Math.Round(pointActual.x, 2), Math.Round(pointActual.y, 2), Math.Round(pointActual.z, 2));//识别起点
                SW.Write(',');
                SW.Write("{0}", Math.Round(dis2DetectNormGt, 2));//误差距离/mm
                SW.Write(',');
                // A whole millisecond count, written without decimals.
                SW.Write("{0}", Math.Round(detTime, 2));//耗时/ms
                SW.Write(',');
                // The second comma leaves the empty separator column from the header.
                SW.Write(',');
                // Diagnostics from mDataSetResRef are written unchanged: plan used, model-analysis
                // result, registration result and printed coarse error.
                SW.Write(Common.PointCloudRef.mDataSetResRef.mPlanFlag);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mUseModelAnalyseData);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mUseLocalRegistrationData);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mPrintCoarseError);
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_1, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_2, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_3, 2));
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mPrintRegistError);
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_1Re, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_2Re, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_3Re, 2));
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumPlane0);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumPlane1);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumPlane2);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumSum);
                // Missing-sidecar flags end the row.
                if (!camOriPosLoad)
                {
                    SW.Write("noCamFile");
                }
                if (!objLoad)
                {
                    SW.Write("noObjFile");
                }
                SW.Write('\n');

            }

            dataSetStopwatch.Stop();
            // Total wall time in seconds, including file loading and CSV writing; e.g. 12340 ms
            // gives 12.34 s.
            double dataSetTimes = dataSetStopwatch.ElapsedMilliseconds / 1000.0;

            // A blank line separates the summary from the rows: successes over counted clouds,
            // then total time.
            SW.Write('\n');
            SW.Write("识别成功个数：,{0}/{1}个", successSum, allCloudSum);
            SW.Write('\n');
            SW.Write("数据集运行2平面单算法plan{0}总耗时：,{1}s", aPlanID, Math.Round(dataSetTimes, 2));
            // Close flushes the buffered rows; the CSV on disk is incomplete until this runs.
            SW.Close();

            // The labels show only the last plan run, because btnRunSinglePlan_Click calls this
            // method for plans 0, 1 and 2 in turn.
            this.lbSuccessRate.Text = string.Format("2平面plan{0}识别成功个数：{1}/{2}个", aPlanID, successSum, allCloudSum);
            this.lbDataSetTime.Text = string.Format("2平面plan{0}数据集运行耗时：{1}s", aPlanID, Math.Round(dataSetTimes, 2));
            lbCsvPath.Text = "运行结果保存路径：" + csvFilePath;
        }

        /// <summary>
        /// Uses a file dialog to pick any .pcd file; the folder containing it becomes the dataset.
        /// </summary>
        private void btnOpenTestDataSet_Click(object sender, EventArgs e)
        {
            OpenFileDialog autoLoadDia = new System.Windows.Forms.OpenFileDialog();
            // The dialog title asks for a pcd point cloud whose folder becomes the chosen dataset;
            // CheckFileExists rejects typed names that do not exist.
            autoLoadDia.Title = "选择pcd点云，所在目录作为选择的数据集!";//自动加载
            autoLoadDia.CheckFileExists = true;
            autoLoadDia.InitialDirectory = Common.userConfig.pcdFilePath;
            autoLoadDia.Filter = "点云文件(*.pcd)|*.pcd";

            // 弹出选点云文件对话框
            if (autoLoadDia.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Stores the folder in userConfig so the next dialog opens there.
            Common.userConfig.pcdFilePath = System.IO.Path.GetDirectoryName(autoLoadDia.FileName);

            // The trailing backslash is required, because all handlers build file paths as
            // mDataSetRootPath + file.Name.
            this.mDataSetRootPath = Common.userConfig.pcdFilePath + "\\";
            // Until a run finishes, the label shows the dataset folder.
            lbCsvPath.Text = "运行结果保存路径：" + this.mDataSetRootPath;
        }

        /// <summary>
        /// Chooses which benchmark to run from the first parameters file found, then runs it. The
        /// type comes from the first .pcd in GetFiles order that has a matching .txt; the loop
        /// stops there.
        /// </summary>
        private void btnRunFullAlgo_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            // 创建统计结果csv
            string statisticsPath = path + "统计结果\\";
            if (!System.IO.Directory.Exists(statisticsPath))
            {
                System.IO.Directory.CreateDirectory(statisticsPath);
            }
            string curDateTime = Common.PointCloudRef.getCurrentTime(1);
            // The name is the folder name plus the time string. This path is not passed on: each
            // branch builds its own.
            string csvFilePath = statisticsPath + root.Name + curDateTime + ".csv";
            // 读取数据文件下第一个pcd的配置文件
            FileInfo[] files = root.GetFiles("*.pcd");
            // With no .pcd files there is nothing to inspect, so the run ends before any CSV is
            // made.
            if (files.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "文件为空");
                return;
            }
            // 读取数据文件
            foreach (FileInfo file in files)
            {
                string pointsFilePath = path + file.Name;
                string s = pointsFilePath.Replace(".pcd", ".txt");
                // A file without a parameters file only logs an error; the loop moves on to the
                // next file.
                if (!System.IO.File.Exists(s))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                }
                else // 读取数据文件对应的参数文件
                {
                    System.IO.FileStream fsObj = new System.IO.FileStream(s, System.IO.FileMode.Open);
                    System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                    //获取json字符串
                    mCurDebugJsonStr = srObj.ReadToEnd();
                    // mCurDebugObj is a field. If no file in this dataset has a .txt, it still
                    // holds the object from an earlier click, and the null check below only
                    // catches the first use.
                    mCurDebugObj = JObject.Parse(mCurDebugJsonStr);
                    srObj.Close();
                    fsObj.Close();
                    // Only the first readable parameters file chooses the benchmark.
                    break;
                }
            }
            mCurDebugType = TCloudType.TDoesNotExist;

            if (mCurDebugObj == null)
            {
                TLogView.log(TLogLevel.ackError, "参数txt文件读取异常");
                return;
            }
            else
            {
                // Keys are looked up in the order CloudType, mCloudType, cloudType. The value is
                // parsed as an int and cast to TCloudType, so "cloudType": 2 selects enum value 2.
                // A non-integer value makes int.Parse throw FormatException.
                if (mCurDebugObj.ContainsKey("CloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["CloudType"].ToString());
                }
                else if (mCurDebugObj.ContainsKey("mCloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["mCloudType"].ToString());
                }
                else if (mCurDebugObj.ContainsKey("cloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["cloudType"].ToString());
                }
                else
                {
                    mCurDebugType = TCloudType.TDoesNotExist;
                }
            }

            // 3-plane, 2-plane and step-plane clouds are scored in this form by
            // btnRunFullAlgo_planeAndStep. Every other type, TDoesNotExist included, goes to
            // btnRunFullAlgo_others, where PointCloudRef writes the CSV.
            if (mCurDebugType == TCloudType.TPlaneCloudWeld || mCurDebugType == TCloudType.TPlaneCloudWeld2 ||
                mCurDebugType == TCloudType.TStepPlaneWeld)
            {
                btnRunFullAlgo_planeAndStep();
            }
            else
            {
                btnRunFullAlgo_others();
            }
            // Logged after either branch returns, including when the branch stopped early.
            TLogView.log(TLogLevel.ackInfo, "数据库运行完成");
        }

        /// <summary>
        /// Benchmarks 3-plane, 2-plane and step-plane clouds with the full detection and scores
        /// them against JSON ground truth. Each cloud's own .txt picks the branch, so mixed
        /// datasets work; other types are counted but get no row. Each cloud needs
        /// '&lt;stem&gt;-camOriPos.pcd'. The obj model is loaded when analysis or registration is
        /// on, and for step-plane clouds in any case.
        /// </summary>
        private void btnRunFullAlgo_planeAndStep()
        {
            // 获取状态机属性
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = -1;

            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            // 创建统计结果csv
            string statisticsPath = path + "统计结果\\";
            if (!System.IO.Directory.Exists(statisticsPath))
            {
                System.IO.Directory.CreateDirectory(statisticsPath);
            }
            string curDateTime = Common.PointCloudRef.getCurrentTime(1);
            // Same naming as runSinglePlan without the plan suffix, so repeated runs in the same
            // folder differ only by the time string.
            string csvFilePath = statisticsPath + root.Name + curDateTime + ".csv";
            // 算法参数
            float mCoarseError_dis_2plane = Common.PointCloudRef.m2planeParaRef.mCoarseError_dis_2plane;
            float mCoarseError_angle = Common.PointCloudRef.m3planeParaRef.mCoarseError_angle;
            float mPlaneDistance_3plane = Common.PointCloudRef.m3planeParaRef.mPlaneDistance_3plane;
            bool mIsModelAnalyseOn = Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn;
            bool mIsLocalRegistrationOn = Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn;
            // These locals share names with the form fields and hide them inside this method, so
            // ground truth parsed here never reaches serializeGtRes.
            TDataSet3PlaneGtResRef mDataSet3PlaneGtRes = new TDataSet3PlaneGtResRef();
            TDataSet2PlaneGtResRef mDataSet2PlaneGtRes = new TDataSet2PlaneGtResRef();
            TDataSetStepPlaneGtResRef mDataSetStepPlaneGtRes = new TDataSetStepPlaneGtResRef();

            // 创建csv文件
            StreamWriter SW = new StreamWriter(csvFilePath, false, Encoding.Default);
            SW.WriteLine(root.Name + curDateTime + "测试结果：");
            SW.WriteLine("起点识别误差/mm,{0}", mErrorThreshold);
            SW.WriteLine("算法参数：,平面点数占比,{0},平面拟合距离/mm,{1},初定位距离/mm,{2},初定位角度/°,{3},三平面间距/mm,{4}",
                nudFittingPlaneRatio.Value, nudFittingDistance.Value, mCoarseError_dis_2plane, mCoarseError_angle, mPlaneDistance_3plane);
            SW.WriteLine("算法参数：,解析优化,{0},局部优化,{1}", mIsModelAnalyseOn, mIsLocalRegistrationOn);
            SW.WriteLine("");
            // Header for this run. It adds overlap, max overlap, plane score, three RMS-mean and
            // three RMS-deviation columns, and moves the registration columns after the point
            // counts. The row order below therefore differs from runSinglePlan.
            SW.WriteLine("结果标识,文件名,准确起点,识别起点,误差距离/mm,耗时/ms,,调用plan,解析结果,配准结果,初定位误差,平面法向量误差/°,,,点云重叠度,点云最大重叠度,点云单面匹配度,单面RMS均值,,,单面RMS标准差,,,正确平面点数,,,场景总点数,配准误差,配准法向量误差/°,,,其他");

            // Same listing as runSinglePlan; camera-pose companions are filtered inside the loop.
            FileInfo[] files = root.GetFiles("*.pcd");
            int successSum = 0;
            int allCloudSum = 0;

            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            System.Diagnostics.Stopwatch dataSetStopwatch = new System.Diagnostics.Stopwatch();
            dataSetStopwatch.Start();

            foreach (FileInfo file in files)
            {
                // Per-cloud values. normPlaneGT2 and normPlaneGT3 stay zero for cloud types whose
                // gt has fewer normals, which makes the matching angle columns -1.
                Point3D pointGT = new Point3D(0, 0, 0);
                Point3D normPlaneGT = new Point3D(0, 0, 0);
                Point3D normPlaneGT2 = new Point3D(0, 0, 0);
                Point3D normPlaneGT3 = new Point3D(0, 0, 0);
                Point3D pointActual;
                Point3D normPlaneActual;
                Point3D normPlaneActual2;
                Point3D normPlaneActual3;
                Point3D normPlaneActualRe1;
                Point3D normPlaneActualRe2;
                Point3D normPlaneActualRe3;
                bool camOriPosLoad = true;
                bool objLoad = true;
                string addName = "";

                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }
                // Counted before any sidecar check, as in runSinglePlan.
                allCloudSum++;

                // 读取数据文件
                Common.PointCloudRef.loadCloud(pointsFilePath, mCurRobotIdx);
                // Marks the start of this cloud in the console output.
                System.Console.WriteLine("——————" + file.Name + "——————");

                // 读取数据文件对应的参数文件
                string paraDataFilePath = pointsFilePath.Replace(".pcd", ".txt");
                // A missing parameters file writes a 'noTXTFile' row; the cloud is counted but not
                // detected.
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    SW.Write("noTXTFile," + file.Name + "\n");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();

                // cloudType of the deserialized parameters selects the gt type and the detection
                // branch below.
                m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
                mWeldId = m_paraRef.weldId;

                // 读取数据文件对应的真值文件
                string gtFilePath = pointsFilePath.Replace(".pcd", "-gt.txt");
                // The gt is kept as text here and deserialized as JSON once the type is known.
                if (!System.IO.File.Exists(gtFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "真值txt文件不存在，无法读取参数");
                    SW.Write("noFile," + file.Name + "\n");
                    continue;
                }
                fsObj = new System.IO.FileStream(gtFilePath, System.IO.FileMode.Open);
                srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string gtjson = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();

                // 读取数据文件对应的camOriPos文件
                string camOriPosFilePath = pointsFilePath.Replace(".pcd", "-camOriPos.pcd");
                // Unlike runSinglePlan, a missing camera-pose file is fatal for the cloud: a
                // 'noCamFile,<name>' marker row is written and detection is skipped.
                if (!System.IO.File.Exists(camOriPosFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "camOriPos文件不存在");
                    camOriPosLoad = false;
                    SW.Write("noCamFile," + file.Name + "\n");
                    continue;
                }
                else
                {
                    Common.PointCloudRef.loadCamOriPos(camOriPosFilePath, mCurRobotIdx);
                }

                // The obj model is loaded when analysis or registration needs it, and for
                // step-plane clouds in any case. A missing file only sets the noObjFile flag.
                if (mIsModelAnalyseOn || mIsLocalRegistrationOn)
                {
                    // 读取数据文件对应的obj文件
                    string objModelFilePath = pointsFilePath.Replace(".pcd", ".obj");
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                        objLoad = false;
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }
                else if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)
                {
                    // 读取数据文件对应的obj文件
                    string objModelFilePath = pointsFilePath.Replace(".pcd", ".obj");
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                        objLoad = false;
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }

                // 算法识别计时开始
                stopwatch.Restart();
                // Timing starts before the gt deserialization in the branches below, so detTime
                // includes parsing the gt JSON as well as detection.
                bool isHaveRes = false;

                // 3-plane: the three gt normals come from plane_normal1–3, and the three result
                // end points minus the start give three seam directions.
                if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld)  // 平面类型
                {
                    mDataSet3PlaneGtRes = Newtonsoft.Json.JsonConvert.DeserializeObject(gtjson, typeof(TDataSet3PlaneGtResRef)) as TDataSet3PlaneGtResRef;
                    // For an empty gt file DeserializeObject returns null, and reading pt_start
                    // then throws NullReferenceException.
                    pointGT = mDataSet3PlaneGtRes.pt_start;
                    normPlaneGT = mDataSet3PlaneGtRes.plane_normal1;
                    normPlaneGT2 = mDataSet3PlaneGtRes.plane_normal2;
                    normPlaneGT3 = mDataSet3PlaneGtRes.plane_normal3;

                    // startDetect must install this cloud's parameters before detectCurCloud
                    // processes the loaded cloud.
                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);

                    TCloudDetectRes_3Plane planeRes = Common.PointCloudRef.getWeldSeam_3Plane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    normPlaneActual = planeRes.pt_end_1;
                    normPlaneActual2 = planeRes.pt_end_2;
                    normPlaneActual3 = planeRes.pt_end_3;

                    isHaveRes = planeRes.haveRes;
                    normPlaneActualRe1 = minus(normPlaneActual, pointActual);
                    normPlaneActualRe2 = minus(normPlaneActual2, pointActual);
                    normPlaneActualRe3 = minus(normPlaneActual3, pointActual);
                }
                else if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)  // 平面类型2
                {
                    // 2-plane: two gt normals; the third stays zero, so the third angle columns
                    // show -1.
                    mDataSet2PlaneGtRes = Newtonsoft.Json.JsonConvert.DeserializeObject(gtjson, typeof(TDataSet2PlaneGtResRef)) as TDataSet2PlaneGtResRef;
                    pointGT = mDataSet2PlaneGtRes.pt_start;
                    normPlaneGT = mDataSet2PlaneGtRes.plane_normal1;
                    normPlaneGT2 = mDataSet2PlaneGtRes.plane_normal2;

                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);

                    TCloudDetectRes_2Plane planeRes = Common.PointCloudRef.getWeldSeam_2Plane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    normPlaneActual = planeRes.pt_end;

                    isHaveRes = planeRes.haveRes;
                    normPlaneActualRe1 = minus(normPlaneActual, pointActual);
                }
                else if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)  // 平面类型
                {
                    // Step plane: dir_normal is compared with the first detected normal; the other
                    // two angle columns show -1.
                    mDataSetStepPlaneGtRes = Newtonsoft.Json.JsonConvert.DeserializeObject(gtjson, typeof(TDataSetStepPlaneGtResRef)) as TDataSetStepPlaneGtResRef;
                    pointGT = mDataSetStepPlaneGtRes.pt_start;
                    normPlaneGT = mDataSetStepPlaneGtRes.dir_normal;

                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);

                    TCloudDetectRes_stepPlane planeRes = Common.PointCloudRef.getWeldSeam_stepPlane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    normPlaneActual = planeRes.pt_end;

                    isHaveRes = planeRes.haveRes;
                    normPlaneActualRe1 = minus(normPlaneActual, pointActual);
                }
                else
                {
                    // Unsupported types write no row but stay counted in allCloudSum.
                    pointActual.x = 0;
                    pointActual.y = 0;
                    pointActual.z = 0;
                    continue;
                }

                // 算法识别计时结束
                stopwatch.Stop();
                double detTime = stopwatch.ElapsedMilliseconds;

                string result = "";
                // 参数估计-距离起点的距离
                double dis2DetectNormGt = -1;
                if (isHaveRes)
                {
                    dis2DetectNormGt = getPointDistance(pointGT, pointActual);
                    // Same rule as runSinglePlan: a distance strictly below mErrorThreshold counts
                    // as success.
                    if (dis2DetectNormGt < mErrorThreshold)
                    {
                        result = "success";
                        successSum++;
                    }
                    else
                    {
                        result = "faliure";
                    }
                }
                else
                {
                    result = "breakOff";
                }

                // Angles are computed against the normals in mDataSetResRef, not against the end
                // points returned in the result object.
                Point3D det_normPlane1 = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                Point3D det_normPlane2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane1;
                Point3D det_normPlane3 = Common.PointCloudRef.mDataSetResRef.mNormalPlane2;
                //参数估计-初定位平面角度
                double angle_1 = getVectorAngle(normPlaneGT, det_normPlane1);
                double angle_2 = getVectorAngle(normPlaneGT2, det_normPlane2);
                double angle_3 = getVectorAngle(normPlaneGT3, det_normPlane3);

                Point3D det_normPlaneRe1 = Common.PointCloudRef.mDataSetResRef.mNormalPlane_registed0;
                Point3D det_normPlaneRe2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane_registed1;
                Point3D det_normPlaneRe3 = Common.PointCloudRef.mDataSetResRef.mNormalPlane_registed2;
                //参数估计-配准平面角度
                double angle_1Re = getVectorAngle(normPlaneGT, det_normPlaneRe1);
                double angle_2Re = getVectorAngle(normPlaneGT2, det_normPlaneRe2);
                double angle_3Re = getVectorAngle(normPlaneGT3, det_normPlaneRe3);

                //参数估计-点云正确识别比值（饱和度）
                float numPlane0Ratio = (float)Common.PointCloudRef.mDataSetResRef.mNumPlane0 /
                        (float)Common.PointCloudRef.mDataSetResRef.mNumSum;
                float numPlane1Ratio = (float)Common.PointCloudRef.mDataSetResRef.mNumPlane1 /
                        (float)Common.PointCloudRef.mDataSetResRef.mNumSum;
                float numPlane2Ratio = (float)Common.PointCloudRef.mDataSetResRef.mNumPlane2 /
                        (float)Common.PointCloudRef.mDataSetResRef.mNumSum;

                // One row in this run's header order, with points written as '(x;y;z)' as in
                // runSinglePlan.
                SW.Write(result);//result
                SW.Write(',');
                SW.Write(file.Name);//文件名
                SW.Write(',');
                SW.Write("({0};{1};{2})", Math.Round(pointGT.x, 2), Math.Round(pointGT.y, 2), Math.Round(pointGT.z, 2));//准确起点
                SW.Write(',');
                SW.Write("({0};{1};{2})", Math.Round(pointActual.x, 2), Math.Round(pointActual.y, 2), Math.Round(pointActual.z, 2));//识别起点
                SW.Write(',');
                SW.Write("{0}", Math.Round(dis2DetectNormGt, 2));//误差距离/mm
                SW.Write(',');
                SW.Write("{0}", Math.Round(detTime, 2));//耗时/ms
                SW.Write(',');
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mPlanFlag);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mUseModelAnalyseData);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mUseLocalRegistrationData);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mPrintCoarseError);
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_1, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_2, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_3, 2));
                SW.Write(',');
                // Overlap, maximum overlap and plane score are written without rounding.
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mCloudOverlap);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mCloudMaxOverLap);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mCloudPlaneScore);
                SW.Write(',');
                // Each RMS mean is followed by a comma. With fewer than three values one extra
                // comma is added, so two values give 'a,b,,' and fill the three header columns.
                for (int i = 0; i < Common.PointCloudRef.mDataSetResRef.mRMSMeanDisList.Count; i++)
                {
                    SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mRMSMeanDisList[i]);
                    SW.Write(',');
                }
                if (Common.PointCloudRef.mDataSetResRef.mRMSMeanDisList.Count < 3)
                {
                    SW.Write(',');
                }
                // Same padding for the RMS standard deviations.
                for (int i = 0; i < Common.PointCloudRef.mDataSetResRef.mRMSStddevDisList.Count; i++)
                {
                    SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mRMSStddevDisList[i]);
                    SW.Write(',');
                }
                if (Common.PointCloudRef.mDataSetResRef.mRMSStddevDisList.Count < 3)
                {
                    SW.Write(',');
                }
                // Point counts per plane, then the scene total, followed by the registration error
                // and its three angles.
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumPlane0);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumPlane1);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumPlane2);
                SW.Write(',');
                SW.Write("{0}", Common.PointCloudRef.mDataSetResRef.mNumSum);
                SW.Write(',');
                SW.Write(Common.PointCloudRef.mDataSetResRef.mPrintRegistError);
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_1Re, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_2Re, 2));
                SW.Write(',');
                SW.Write("{0}", Math.Round(angle_3Re, 2));
                SW.Write(',');
                // Flags land in the final 其他 column, because a comma was written just before.
                if (!camOriPosLoad)
                {
                    SW.Write("noCamFile");
                }
                if (!objLoad)
                {
                    SW.Write("noObjFile");
                }
                SW.Write('\n');

            } // foreach (FileInfo file in files)

            // Whole-dataset time in seconds, shown in the summary and the label.
            dataSetStopwatch.Stop();
            double dataSetTimes = dataSetStopwatch.ElapsedMilliseconds / 1000.0;

            SW.Write('\n');
            SW.Write("识别成功个数：,{0}/{1}个", successSum, allCloudSum);
            SW.Write('\n');
            SW.Write("数据集运行耗时：,{0}s", Math.Round(dataSetTimes, 2));
            SW.Close();

            this.lbSuccessRate.Text = string.Format("识别成功个数：{0}/{1}个", successSum, allCloudSum);
            this.lbDataSetTime.Text = string.Format("数据集运行耗时：{0}s", Math.Round(dataSetTimes, 2));
            lbCsvPath.Text = "运行结果保存路径：" + csvFilePath;
        }

        /// <summary>
        /// Benchmark for every non-plane type, where scoring and CSV output happen inside
        /// PointCloudRef: initialDataSet opens the CSV, analyseDataSetSingleResult handles each
        /// cloud, and closeDataSet finishes. The type is not re-read for each cloud: the
        /// mCurDebugType set by btnRunFullAlgo_Click from the first parameters file applies to all
        /// clouds.
        /// </summary>
        private void btnRunFullAlgo_others()
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            // 创建统计结果csv
            string statisticsPath = path + "统计结果\\";
            if (!System.IO.Directory.Exists(statisticsPath))
            {
                System.IO.Directory.CreateDirectory(statisticsPath);
            }
            string curDateTime = Common.PointCloudRef.getCurrentTime(1);
            string csvFilePath = statisticsPath + root.Name + curDateTime + ".csv";
            // Tracks whether initialDataSet has run for this dataset.
            bool isInitDataSet = false;

            // 读取数据文件
            FileInfo[] files = root.GetFiles("*.pcd");
            if (files.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "文件为空");
                return;
            }
            foreach (FileInfo file in files)
            {
                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                // Camera-pose companions are skipped by name.
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }

                // 读取点云文件
                if (!System.IO.File.Exists(pointsFilePath))
                {
                    // GetFiles has just listed the file, so this check only catches a file removed
                    // since the listing.
                    TLogView.log(TLogLevel.ackError, file.Name + "点云文件不存在，无法读取参数");
                    continue;
                }
                else { Common.PointCloudRef.loadCloud(pointsFilePath, mCurRobotIdx); }

                // 读取参数文件
                string paraDataFilePath = pointsFilePath.Replace(".pcd", ".txt");
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, file.Name + "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                mCurDebugJsonStr = srObj.ReadToEnd();
                // Kept as a JObject, because getDetectParam and the get*Param helpers read keys
                // from it.
                mCurDebugObj = JObject.Parse(mCurDebugJsonStr);
                srObj.Close();
                fsObj.Close();
                // Must run before the .buf load: for butt welds it fills m_buttWeldPara and sets
                // mWeldId, which loadCadBufAllData uses below.
                getDetectParam(mCurDebugObj, mCurDebugType);

                // 读取mat文件
                string camOriPosFilePath = pointsFilePath.Replace(".pcd", "-camOriPos.pcd");
                // Without a camera-pose file the cloud is skipped entirely and never reaches
                // analyseDataSetSingleResult.
                if (!System.IO.File.Exists(camOriPosFilePath))
                {
                    TLogView.log(TLogLevel.ackError, file.Name + "的camOriPos文件不存在");
                    continue;
                }
                else
                {
                    Common.PointCloudRef.loadCamOriPos(camOriPosFilePath, mCurRobotIdx);
                }

                // 读取buf文件
                bool enableBufFunc = Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn;
                // The .buf file is loaded only when mIsCadBufDataOn is set; a missing file only
                // logs an error.
                if (enableBufFunc)
                {
                    string cadWeldBufPath = pointsFilePath.Replace(".pcd", ".buf");
                    if (!System.IO.File.Exists(cadWeldBufPath))
                    {
                        TLogView.log(TLogLevel.ackError, "cad buf文件不存在");
                    }
                    else
                    {
                        Common.PointCloudRef.loadCadBufAllData(cadWeldBufPath, mWeldId, mCurRobotIdx);
                    }
                }

                // 检测点云
                switch (mCurDebugType)
                {
                    // In this loop only the butt-weld case starts and runs detection; the other
                    // listed types run none here before the result is analysed.
                    case TCloudType.TPlaneCloudWeld:
                        {
                            break;
                        }
                    case TCloudType.TPlaneCloudWeld2:
                        {
                            break;
                        }
                    case TCloudType.TCloudRunWayIdentify:
                        {
                            break;
                        }
                    case TCloudType.TCylinder2Plane:
                        {
                            break;
                        }
                    case TCloudType.TIntersectingCylinders1:
                        {
                            break;
                        }
                    case TCloudType.TArbitraryCurves:
                        {
                            break;
                        }
                    case TCloudType.TButtWeld:
                        // Uses m_buttWeldPara as filled by getDetectParam from this cloud's JSON.
                        Common.PointCloudRef.startDetect(m_buttWeldPara, mCurRobotIdx);
                        Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                        TButtWeldCloudDetectResRef detectCloudRes = Common.PointCloudRef.getWeldSeam_ButtCloudWeld(mCurRobotIdx);
                        break;
                    case TCloudType.TStepPlaneWeld:
                        {
                            break;
                        }
                    case TCloudType.TCutoffCylinder:
                        {
                            break;
                        }
                    case TCloudType.TFullCylinder:
                        {
                            break;
                        }
                    default:
                        break;
                }

                // initialDataSet runs on the first cloud that passes every check. Clouds skipped
                // before that point never appear, and if every cloud is skipped it is never
                // called.
                if (!isInitDataSet)
                {
                    isInitDataSet = true;
                    // 实例化数据集测试
                    Common.PointCloudRef.initialDataSet(csvFilePath);
                }
                // 解析结果
                Common.PointCloudRef.analyseDataSetSingleResult(pointsFilePath);
            } // foreach (FileInfo file in files)
            // 结束数据集测试
            Common.PointCloudRef.closeDataSet();

            // Only the path label is updated; this branch shows no success count or time.
            lbCsvPath.Text = "运行结果保存路径：" + csvFilePath;
        }

        /// <summary>
        /// Runs plans 0, 1 and 2 back to back. Each writes its own CSV and overwrites the labels,
        /// so the labels end up describing plan 2.
        /// </summary>
        private void btnRunSinglePlan_Click(object sender, EventArgs e)
        {
            runSinglePlan(0);
            runSinglePlan(1);
            runSinglePlan(2);
        }

        private void nudErrorThreshold_ValueChanged(object sender, EventArgs e)
        {
            // Read at scoring time by runSinglePlan and btnRunFullAlgo_planeAndStep, and printed
            // in their CSV header.
            this.mErrorThreshold = (float)this.nudErrorThreshold.Value;
        }

        private void nudFittingPlaneRatio_ValueChanged(object sender, EventArgs e)
        {
            // One box drives both parameter sets, so 3-plane and 2-plane detection receive the
            // same ratio here.
            Common.PointCloudRef.m3planeParaRef.mFittingPlaneRatio = (float)this.nudFittingPlaneRatio.Value;
            Common.PointCloudRef.m2planeParaRef.mFittingPlaneRatio = (float)this.nudFittingPlaneRatio.Value;
        }

        private void nudFittingDistance_ValueChanged(object sender, EventArgs e)
        {
            // Same for the fitting distance: one box drives both parameter sets.
            Common.PointCloudRef.m3planeParaRef.mFittingDistance = (float)this.nudFittingDistance.Value;
            Common.PointCloudRef.m2planeParaRef.mFittingDistance = (float)this.nudFittingDistance.Value;
        }

        // 遍历数据,对于没有相应gt.txt的pcd文件,自动生成空gt文件
        private void btnGenerateEmptyGT_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);
            // Camera-pose companions are skipped in the loop, so they get no gt file.
            FileInfo[] files = root.GetFiles("*.pcd");

            // 读取数据文件
            foreach (FileInfo file in files)
            {
                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }

                // 读取数据文件对应的真值文件
                string gtFilePath = pointsFilePath.Replace(".pcd", "-gt.txt");
                // Only clouds without a gt file get one. Opening with append=false and closing at
                // once leaves a zero-length file; existing gt files are not touched. runSinglePlan
                // reports such an empty file as 'errorGtFile'.
                if (!System.IO.File.Exists(gtFilePath))
                {
                    StreamWriter gtSW = new StreamWriter(gtFilePath, false, Encoding.Default);
                    gtSW.Close();
                }
            }
            // Logged once the whole folder has been scanned.
            TLogView.log(TLogLevel.ackInfo, "自动生成空gt文件完成");
        }

        /// <summary>
        /// Copies whichever of the cloud's files exist into aTargetFolderPath under their own
        /// names, overwriting files already there; missing files are skipped without a message. The
        /// target folder must already exist, because File.Copy does not create it.
        /// </summary>
        private void copyAllCloudData(string aTargetFolderPath, string aPcdFileName, string aTxtConfigFileName, string aTxtGtFileName,
            string aCamOriPosFileName, string aLocalMeshFileName, string aCadBufFileName)
        {
            if (System.IO.File.Exists(aPcdFileName))
            {
                System.IO.File.Copy(aPcdFileName, System.IO.Path.Combine(aTargetFolderPath, System.IO.Path.GetFileName(aPcdFileName)), true);
            }
            if (System.IO.File.Exists(aTxtConfigFileName))
            {
                System.IO.File.Copy(aTxtConfigFileName, System.IO.Path.Combine(aTargetFolderPath, System.IO.Path.GetFileName(aTxtConfigFileName)), true);
            }
            if (System.IO.File.Exists(aTxtGtFileName))
            {
                System.IO.File.Copy(aTxtGtFileName, System.IO.Path.Combine(aTargetFolderPath, System.IO.Path.GetFileName(aTxtGtFileName)), true);
            }
            if (System.IO.File.Exists(aCamOriPosFileName))
            {
                System.IO.File.Copy(aCamOriPosFileName, System.IO.Path.Combine(aTargetFolderPath, System.IO.Path.GetFileName(aCamOriPosFileName)), true);
            }
            if (System.IO.File.Exists(aLocalMeshFileName))
            {
                System.IO.File.Copy(aLocalMeshFileName, System.IO.Path.Combine(aTargetFolderPath, System.IO.Path.GetFileName(aLocalMeshFileName)), true);
            }

            if (System.IO.File.Exists(aCadBufFileName))
            {
                System.IO.File.Copy(aCadBufFileName, System.IO.Path.Combine(aTargetFolderPath, System.IO.Path.GetFileName(aCadBufFileName)), true);
            }
        }

        /// <summary>
        /// Sets the need_success flag on the gt holder matching mCurDebugType, then stores that
        /// holder's JSON in aGtJsonStr. For TFullCylinder and unknown types aGtJsonStr is left as
        /// passed in, so a caller passing "" writes an empty line.
        /// </summary>
        private void serializeGtRes(ref string aGtJsonStr, bool need_success)
        {
            switch (mCurDebugType)
            {
                case TCloudType.TPlaneCloudWeld:
                    {
                        // need_success is true for a Right verdict and false for NeedFail and for
                        // generated failure gt files.
                        mDataSet3PlaneGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSet3PlaneGtRes);
                        break;
                    }
                case TCloudType.TPlaneCloudWeld2:
                    {
                        mDataSet2PlaneGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSet2PlaneGtRes);
                        break;
                    }
                case TCloudType.TCloudRunWayIdentify:
                    {
                        mDataSetRunWayGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSetRunWayGtRes);
                        break;
                    }
                case TCloudType.TCylinder2Plane:
                    {
                        mDataSetCylinder2PlaneGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSetCylinder2PlaneGtRes);
                        break;
                    }
                case TCloudType.TIntersectingCylinders1:
                    {
                        mDataSet2CylinderGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSet2CylinderGtRes);
                        break;
                    }
                case TCloudType.TArbitraryCurves:
                    {
                        mDataSetArbitraryCurvesGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSetArbitraryCurvesGtRes);
                        break;
                    }
                case TCloudType.TButtWeld:
                    {
                        mDataSetButtWeldGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSetButtWeldGtRes);
                        break;
                    }
                case TCloudType.TStepPlaneWeld:
                    {
                        mDataSetStepPlaneGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSetStepPlaneGtRes);
                        break;
                    }
                // Cut-off cylinders share the arbitrary-curves holder, which is also where
                // btnPcdData_Click stores their results.
                case TCloudType.TCutoffCylinder:
                    {
                        mDataSetArbitraryCurvesGtRes.need_success = need_success;
                        aGtJsonStr = JsonConvert.SerializeObject(mDataSetArbitraryCurvesGtRes);
                        break;
                    }
                // Full cylinders have no holder; the string stays as the caller passed it.
                case TCloudType.TFullCylinder:
                    {
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Interactive curation. For each cloud it loads and shows the data, runs the detection for
        /// its type and copies the result into the gt holder. It then asks for a verdict through
        /// frmAffirm, or assumes Right when chkSkipJudge is checked. Last, it writes the gt file
        /// and copies the cloud's files into a verdict folder or deletes them. Folder names come
        /// from the first cloud's type.
        /// </summary>
        private void btnPcdData_Click(object sender, EventArgs e)
        {
            // 设置为自动刷新
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 1;

            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            FileInfo[] files = root.GetFiles("*.pcd");
            // Camera-pose companions are removed up front, so every remaining file is a sample.
            files = files.Where(file => !file.Name.Contains("camOriPos")).ToArray();

            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            System.Diagnostics.Stopwatch dataSetStopwatch = new System.Diagnostics.Stopwatch();
            dataSetStopwatch.Start();

            // Stays empty until the first cloud sets the verdict folders; the emptiness test below
            // relies on this.
            string successDetectPath = "";
            string misDetectedPath = "";
            string needFailPath = "";
            string errorPath = "";
            // These switches are read once, before the loop, and apply to every cloud of the run.
            bool mIsModelAnalyseOn = Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn;
            bool mIsLocalRegistrationOn = Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn;
            bool mIsCadBufDataOn = Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn;

            // 读取数据文件
            foreach (FileInfo file in files)
            {
                // 读取点云数据文件
                string fileName = path + file.Name;
                // The mode is -1 while the cloud is loaded and shown. It switches to 1 for the
                // rest of the iteration only when the user will judge the result.
                Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = -1;
                Common.PointCloudRef.loadCloudAndShow(fileName, mCurRobotIdx);
                if (!chkSkipJudge.Checked)
                {
                    Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 1;
                }

                // 读取参数文件
                string paraDataFilePath = fileName.Replace(".pcd", ".txt");
                // A cloud without parameters is skipped before any gt file is opened.
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                // JObject.Parse throws on invalid JSON, and the exception leaves this handler,
                // ending the whole run rather than just this cloud.
                mCurDebugObj = JObject.Parse(json);
                srObj.Close();
                fsObj.Close();

                // 参数赋值
                // 参数1：   种类
                mCurDebugType = TCloudType.TDoesNotExist;
                // Key order is the same as in btnRunFullAlgo_Click. Only a 'CloudType' key
                // triggers getDetectParam (butt-weld parameters), and only 'cloudType' refreshes
                // m_paraRef and mWeldId here. 'mCloudType' sets the type alone.
                if (mCurDebugObj.ContainsKey("CloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["CloudType"].ToString());
                    getDetectParam(mCurDebugObj, mCurDebugType);
                }
                else if (mCurDebugObj.ContainsKey("mCloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["mCloudType"].ToString());
                }
                else if (mCurDebugObj.ContainsKey("cloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["cloudType"].ToString());
                    m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
                    mWeldId = m_paraRef.weldId;
                }
                else
                {
                    mCurDebugType = TCloudType.TDoesNotExist;
                }

                // 读取数据文件对应的camOriPos文件
                string camOriPosFilePath = fileName.Replace(".pcd", "-camOriPos.pcd");
                // A missing camera-pose file skips the cloud before detection or judging, and no
                // gt file is created for it.
                if (!System.IO.File.Exists(camOriPosFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "camOriPos文件不存在");
                    continue;
                }
                else
                {
                    Common.PointCloudRef.loadCamOriPos(camOriPosFilePath, mCurRobotIdx);
                }

                // 读取数据文件对应的obj文件
                string objModelFilePath = fileName.Replace(".pcd", ".obj");
                // Same obj rule as the benchmark, except that a missing file is only logged. The
                // m_paraRef tested in the else-if is the one last deserialized, which may belong
                // to an earlier cloud when this file used the 'CloudType' key.
                if (mIsModelAnalyseOn || mIsLocalRegistrationOn)
                {
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }
                else if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)
                {
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }

                // 读取数据文件对应的buf文件
                string cadWeldBufPath = fileName.Replace(".pcd", ".buf");
                // Uses the mWeldId set above for this cloud when its key was 'CloudType' with a
                // butt weld, or 'cloudType'.
                if (mIsCadBufDataOn)
                {
                    if (!System.IO.File.Exists(cadWeldBufPath))
                    {
                        TLogView.log(TLogLevel.ackError, "buf文件不存在");
                    }
                    else
                    {
                        Common.PointCloudRef.loadCadBufAllData(cadWeldBufPath, mWeldId, mCurRobotIdx);
                    }
                }

                // 读取数据文件对应的gt文件
                string gtFilePath = fileName.Replace(".pcd", "-gt.txt");

                // 检测点云
                string ftPrefixName = "";
                // Each case sets ftPrefixName, runs detection and copies what it needs into the
                // matching gt holder. Plane types call startDetect and detectCurCloud here.
                // Runway, cylinder-plane, two-cylinder, arbitrary-curve and cut-off-cylinder types
                // run both inside their get*Param helper before the result is fetched.
                switch (mCurDebugType)
                {
                    case TCloudType.TPlaneCloudWeld:
                        {
                            ftPrefixName = "3plane";
                            m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
                            Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                            TCloudDetectRes_3Plane planeRes = Common.PointCloudRef.getWeldSeam_3Plane(mCurRobotIdx);
                            // m_paraRef is deserialized again from this cloud's JSON before
                            // detection, whichever type key was found above.
                            mDataSet3PlaneGtRes.pt_start = planeRes.pt_start;
                            // The gt normals are the plane normals from mDataSetResRef, not the
                            // seam end points in planeRes.
                            mDataSet3PlaneGtRes.plane_normal1 = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                            mDataSet3PlaneGtRes.plane_normal2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane1;
                            mDataSet3PlaneGtRes.plane_normal3 = Common.PointCloudRef.mDataSetResRef.mNormalPlane2;
                            break;
                        }
                    case TCloudType.TPlaneCloudWeld2:
                        {
                            ftPrefixName = "2plane";
                            m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
                            Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                            TCloudDetectRes_2Plane planeRes = Common.PointCloudRef.getWeldSeam_2Plane(mCurRobotIdx);
                            mDataSet2PlaneGtRes.pt_start = planeRes.pt_start;
                            // 2-plane stores two plane normals; the holder has no third.
                            mDataSet2PlaneGtRes.plane_normal1 = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                            mDataSet2PlaneGtRes.plane_normal2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane1;
                            break;
                        }
                    case TCloudType.TCloudRunWayIdentify:
                        {
                            ftPrefixName = "cloudRunWay";
                            // Builds the runway parameters from GeomInfo and runs detection
                            // itself.
                            getRunWayDetectParam(mCurDebugObj);
                            TRunWayDetectRes_Csharp runwayRes_cSharp = Common.PointCloudRef.getWeldSeam_Runway(mCurRobotIdx);
                            // The holder is updated only when there is a result; otherwise it
                            // keeps the last successful cloud's values, and a Right verdict stores
                            // those.
                            if (runwayRes_cSharp.isHaveRes)
                            {
                                mDataSetRunWayGtRes.lineVec = runwayRes_cSharp.lineVec;
                                mDataSetRunWayGtRes.lineStartPoint = runwayRes_cSharp.lineStartPoint;
                                mDataSetRunWayGtRes.circlePos = runwayRes_cSharp.circlePos;
                                mDataSetRunWayGtRes.circleStartPoint = runwayRes_cSharp.circleStartPoint;
                            }
                            break;
                        }
                    case TCloudType.TCylinder2Plane:
                        {
                            ftPrefixName = "cylinder2Plane";
                            // Builds cylinder-plane parameters and runs detection; the holder
                            // changes only when isHaveRes is set.
                            getCylinder2PlaneDetectParam(mCurDebugObj);
                            TCylinder2PlaneDetectResRef cylinder2planeRes_Csharp = Common.PointCloudRef.getWeldSeam_Cylinder2Plane(mCurRobotIdx);
                            if (cylinder2planeRes_Csharp.isHaveRes)
                            {
                                mDataSetCylinder2PlaneGtRes.sideLineVec = cylinder2planeRes_Csharp.sideLineVec;
                                mDataSetCylinder2PlaneGtRes.bottomLineVec = cylinder2planeRes_Csharp.bottomLineVec;
                                mDataSetCylinder2PlaneGtRes.intersectionPt = cylinder2planeRes_Csharp.intersectionPt;
                                mDataSetCylinder2PlaneGtRes.circlePos = cylinder2planeRes_Csharp.circlePos;
                            }
                            break;
                        }
                    case TCloudType.TIntersectingCylinders1:
                        {
                            ftPrefixName = "2Cylinder";
                            // Builds two-cylinder parameters and runs detection; axis vectors and
                            // radii are copied only on a result.
                            get2CylinderParam(mCurDebugObj);
                            TIntersectingCylindersResRef intersectingcylindersRes_Csharp = Common.PointCloudRef.getWeldSeam_2Cylinder(mCurRobotIdx);
                            if (intersectingcylindersRes_Csharp.isHaveRes)
                            {
                                mDataSet2CylinderGtRes.cylinder1Vec = intersectingcylindersRes_Csharp.cylinder1Vec;
                                mDataSet2CylinderGtRes.cylinder2Vec = intersectingcylindersRes_Csharp.cylinder2Vec;
                                mDataSet2CylinderGtRes.cylinder1R = intersectingcylindersRes_Csharp.cylinder1R;
                                mDataSet2CylinderGtRes.cylinder2R = intersectingcylindersRes_Csharp.cylinder2R;
                            }
                            break;
                        }
                    case TCloudType.TArbitraryCurves:
                        {
                            ftPrefixName = "arbitraryCurves";
                            getArbitraryCurveParam(mCurDebugObj);
                            TCloudDetectRes_ArbitraryCurvesRef res = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(mCurRobotIdx);
                            // mCircleStartPt is nullable here. Null means no circle start was
                            // found, and the holder is left as it was.
                            if(res.mCircleStartPt != null)
                            {
                                mDataSetArbitraryCurvesGtRes.mCircleStartPt = (Point3D)res.mCircleStartPt;
                                mDataSetArbitraryCurvesGtRes.mCircleCenter = (Point3D)res.mCircleCenter;
                            }
                            break;
                        }
                    case TCloudType.TButtWeld:
                        {
                            ftPrefixName = "buttWeld";
                            // Uses m_buttWeldPara, which getDetectParam filled only when this file
                            // used the 'CloudType' key.
                            Common.PointCloudRef.startDetect(m_buttWeldPara, mCurRobotIdx);
                            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                            TButtWeldCloudDetectResRef detectCloudRes = Common.PointCloudRef.getWeldSeam_ButtCloudWeld(mCurRobotIdx);

                            if(detectCloudRes.mWeldLinePtList.Count > 0)
                            {
                                // Each pass overwrites the same pt_start and pt_end, so after the
                                // loop they hold the last point of mWeldLinePtList; with three
                                // points, that is index 2.
                                for(int i = 0; i < detectCloudRes.mWeldLinePtList.Count; i++)
                                {
                                    Point6D p = (Point6D)(detectCloudRes.mWeldLinePtList[i]);
                                    mDataSetButtWeldGtRes.pt_start.x = p.x;
                                    mDataSetButtWeldGtRes.pt_start.y = p.y;
                                    mDataSetButtWeldGtRes.pt_start.z = p.z;
                                    // pt_end takes the rx, ry and rz members of the same Point6D.
                                    mDataSetButtWeldGtRes.pt_end.x = p.rx;
                                    mDataSetButtWeldGtRes.pt_end.y = p.ry;
                                    mDataSetButtWeldGtRes.pt_end.z = p.rz;
                                }
                                
                            }
                            break;
                        }
                    case TCloudType.TStepPlaneWeld:
                        {
                            ftPrefixName = "stepPlane";
                            m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
                            Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                            TCloudDetectRes_stepPlane planeRes = Common.PointCloudRef.getWeldSeam_stepPlane(mCurRobotIdx);
                            mDataSetStepPlaneGtRes.pt_start = planeRes.pt_start;
                            // Step plane stores the first plane normal as dir_normal.
                            mDataSetStepPlaneGtRes.dir_normal = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                            break;
                        }
                    case TCloudType.TCutoffCylinder:
                        {
                            ftPrefixName = "cutoffCylinder";
                            // Uses the arbitrary-curves result and holder, with the
                            // cut-off-cylinder parameters built by getCutoffCylinderParam.
                            getCutoffCylinderParam(mCurDebugObj);
                            TCloudDetectRes_ArbitraryCurvesRef res = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(mCurRobotIdx);
                            if(res.mCircleStartPt != null)
                            {
                                mDataSetArbitraryCurvesGtRes.mCircleStartPt = (Point3D)res.mCircleStartPt;
                                mDataSetArbitraryCurvesGtRes.mCircleCenter = (Point3D)res.mCircleCenter;
                            }
                            break;
                        }
                    case TCloudType.TFullCylinder:
                        {
                            // No detection runs for full cylinders, and serializeGtRes writes
                            // nothing for this type.
                            ftPrefixName = "fullCylinder";
                            break;
                        }
                    default:
                        break;
                }

                // Verdict folders are created once, from the first cloud to reach this point;
                // later clouds of other types are sorted into the same folders. A first 2-plane
                // cloud, for example, gives a '2plane' folder under the dataset with misDetect,
                // needFail and error inside.
                if(System.String.IsNullOrEmpty(successDetectPath))
                {
                    successDetectPath = path + "\\" + ftPrefixName;
                    misDetectedPath = successDetectPath + "\\misDetect";
                    needFailPath = successDetectPath + "\\needFail";
                    errorPath = successDetectPath + "\\error";
                    if (!System.IO.Directory.Exists(successDetectPath))
                    {
                        System.IO.Directory.CreateDirectory(successDetectPath);
                    }
                    if (!System.IO.Directory.Exists(misDetectedPath))
                    {
                        System.IO.Directory.CreateDirectory(misDetectedPath);
                    }
                    if (!System.IO.Directory.Exists(needFailPath))
                    {
                        System.IO.Directory.CreateDirectory(needFailPath);
                    }
                    if (!System.IO.Directory.Exists(errorPath))
                    {
                        System.IO.Directory.CreateDirectory(errorPath);
                    }
                }

                // A new dialog for each cloud; setRoughLocateResVisaul fills it before it is
                // shown.
                frmAffirm frmJuge = new frmAffirm();
                frmJuge.Function = frmAffirm.numFunction.Fly;
                // 飞拍粗定位识别简易窗口
                frmJuge.setRoughLocateResVisaul();//画面赋值
                // ShowDialog blocks until the user picks a verdict.
                if (!chkSkipJudge.Checked)
                {
                    frmJuge.ShowDialog();
                }
                else
                {
                    // Skipped judging counts as Right: the current detection is written as gt with
                    // need_success = true and the files go to the success folder without review.
                    frmJuge.UserResult = frmAffirm.userResult.Right;
                }
                string jsonGt = "";
                // Only Right and NeedFail open the gt file without append, which truncates it;
                // other verdicts leave its content as it is. In the Right and
                // NeedFail branches the JSON is written and the writer is closed before
                // copyAllCloudData. The closed, flushed file is what gets copied.
                using (StreamWriter gtSW = new StreamWriter(gtFilePath, frmJuge.UserResult != frmAffirm.userResult.Right && frmJuge.UserResult != frmAffirm.userResult.NeedFail, Encoding.Default))
                {
                    switch (frmJuge.UserResult)
                    {
                        // Right: gt JSON with need_success = true, then the cloud's files are
                        // copied to the success folder.
                        case frmAffirm.userResult.Right:
                            serializeGtRes(ref jsonGt, true);
                            gtSW.WriteLine(jsonGt);
                            gtSW.Close();
                            copyAllCloudData(successDetectPath, fileName, paraDataFilePath, gtFilePath, camOriPosFilePath, objModelFilePath, cadWeldBufPath);
                            break;
                        // MisDetect: the gt content is unchanged (append mode creates an empty
                        // file if there was none), and the files are copied to misDetect.
                        case frmAffirm.userResult.MisDetect: // 数据处理临时存储,识别正确->错误

                            gtSW.Close();
                            copyAllCloudData(misDetectedPath, fileName, paraDataFilePath, gtFilePath, camOriPosFilePath, objModelFilePath, cadWeldBufPath);
                            break;
                        // NeedFail: gt JSON with need_success = false, and the files are copied to
                        // needFail.
                        case frmAffirm.userResult.NeedFail:
                            serializeGtRes(ref jsonGt, false);
                            gtSW.WriteLine(jsonGt);
                            gtSW.Close();
                            copyAllCloudData(needFailPath, fileName, paraDataFilePath, gtFilePath, camOriPosFilePath, objModelFilePath, cadWeldBufPath);
                            break;
                        // Wrong: the files are copied to error with the gt left as it was.
                        case frmAffirm.userResult.Wrong:
                            gtSW.Close();
                            copyAllCloudData(errorPath, fileName, paraDataFilePath, gtFilePath, camOriPosFilePath, objModelFilePath, cadWeldBufPath);
                            break;

                        // Delete removes only the cloud, parameters and gt files; camOriPos, obj
                        // and buf files stay. The writer is closed first because it still holds
                        // the gt file open, which would make File.Delete fail.
                        case frmAffirm.userResult.Delete: // 直接删除
                            gtSW.Close();
                            System.IO.File.Delete(fileName);
                            System.IO.File.Delete(paraDataFilePath);
                            System.IO.File.Delete(gtFilePath);
                            break;
                        // Default: nothing is copied; the gt file was only opened for append and
                        // is closed by the using block.
                        case frmAffirm.userResult.Default:
                            break;
                    }
                }
            } // foreach (FileInfo file in files)

            // Shown after the last cloud, whatever verdicts were given.
            lbCsvPath.Text = "运行结果保存路径：数据库整理完成!";
            TLogView.log(TLogLevel.ackInfo, "数据库整理完成");
        }

        /// <summary>
        /// Per-type hook for loading extra parameters. Only the butt-weld case does any work, and
        /// every path returns true.
        /// </summary>
        private bool getDetectParam(JObject aJsonStr, TCloudType mCurDebugType)
        {
            switch (mCurDebugType)
            {
                case TCloudType.TPlaneCloudWeld:
                    break;
                case TCloudType.TPlaneCloudWeld2:
                    break;
                case TCloudType.TCloudRunWayIdentify:
                    break;
                case TCloudType.TCylinder2Plane:
                    break;
                case TCloudType.TIntersectingCylinders1:
                    break;
                case TCloudType.TArbitraryCurves:
                    break;
                case TCloudType.TButtWeld:
                    // Fills m_buttWeldPara, then copies its weld id, so a later .buf load uses the
                    // id from this file.
                    getButtDetectParam(mCurDebugObj);
                    mWeldId = m_buttWeldPara.weldId;
                    break;
                case TCloudType.TStepPlaneWeld:
                    break;
                case TCloudType.TCutoffCylinder:
                    break;
                case TCloudType.TFullCylinder:
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Fills m_buttWeldPara from the parameters JSON. Members are updated in place in the order
        /// below, so a false return partway through leaves the earlier members already changed.
        /// CadWeldParam is the one required key; the userConfig limits and mNeedShow are set only
        /// when it is present.
        /// </summary>
        private bool getButtDetectParam(JObject aJsonStr, bool aNeedShow = false)
        {
            // 检查 mCurDebugObj 是否为空
            if (mCurDebugObj == null)
            {
                // 如果为空，打印日志消息
                TLogView.log(TLogLevel.ackInfo, "mCurDebugObj为空");
                return false;
            }
            // Mirrors mIsCadBufDataOn from the general parameters into the butt-weld parameters.
            m_buttWeldPara.mIsCadBufDataOn = Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn;

            // 检查 json 中是否包含 "WeldId" 关键字
            if (aJsonStr.ContainsKey("WeldId"))
            {
                // 如果包含，将其转换为长整型，并赋值给 m_buttWeldPara 的 weldId 字段
                m_buttWeldPara.weldId = long.Parse(mCurDebugObj["WeldId"].ToString());
            }
            else
            {
                // 如果不包含，打印日志信息
                TLogView.log(TLogLevel.ackInfo, "通用数据格式-不存在WeldId");
            }
            // 检查 json 中是否包含 "GrooveWidth" 关键字
            if (aJsonStr.ContainsKey("GrooveWidth"))
            {
                // 如果包含，将其转换为双精度数，并赋值给 m_buttWeldPara 的 mGrooveWidth 字段
                m_buttWeldPara.mGrooveWidth = (double)mCurDebugObj["GrooveWidth"];
            }
            else
            {
                // 如果不包含，打印日志信息
                TLogView.log(TLogLevel.ackInfo, "未收到图纸焊缝宽度信息");
            }
            // 检查 json 中是否包含 "WeldFaceVec" 关键字
            if (aJsonStr.ContainsKey("WeldFaceVec"))
            {
                // WeldFaceVec is optional. When present it must hold exactly three numbers, or the
                // method stops with false.
                JArray faceVecArray = (JArray)aJsonStr["WeldFaceVec"];
                // 如果包含，将其转换为三维向量，并赋值给 m_buttWeldPara 的 projectFaceVec 字段
                if (3 != faceVecArray.Count())
                {
                    TLogView.log(TLogLevel.ackError, "WeldFaceVec个数不为3");
                    return false;
                }
                m_buttWeldPara.projectFaceVec.x = Convert.ToDouble(faceVecArray[0]);
                m_buttWeldPara.projectFaceVec.y = Convert.ToDouble(faceVecArray[1]);
                m_buttWeldPara.projectFaceVec.z = Convert.ToDouble(faceVecArray[2]);
            }

            // 检查 json 中是否包含 "ButtJointType" 关键字
            if (aJsonStr.ContainsKey("ButtJointType"))
            {
                // 如果包含，将其转换为对接类型，并赋值给 m_buttWeldPara 的 mButtJointType 字段
                m_buttWeldPara.mButtJointType = (TButtJointTypeRef)int.Parse(string.Format("{0}", aJsonStr["ButtJointType"]));
            }
            else
            {
                // A missing ButtJointType defaults to TButtJoint; when present it is read as an
                // int and cast to the enum.
                m_buttWeldPara.mButtJointType = TButtJointTypeRef.TButtJoint;
            }

            // 读取参考焊缝配置
            m_buttWeldPara.referWeldLine = new List<Point6D>();
            // referWeldLine was just replaced by an empty list, so points from an earlier cloud
            // never accumulate. CadWeldParam is an array of entries, each with a 'Param' array
            // read as x, y, z, rx, ry, rz; for example [{"Param":[1,2,3,0,0,90]}] adds one
            // Point6D.
            if (aJsonStr.ContainsKey("CadWeldParam"))
            {
                JArray CadWeldParamArray = (JArray)aJsonStr["CadWeldParam"];
                for (int i = 0; i < CadWeldParamArray.Count; i++)
                {
                    JArray CadWeldPointArray = (JArray)CadWeldParamArray[i]["Param"];
                    Point6D p;
                    // Each Param array needs six numbers; a shorter array makes the JArray indexer
                    // throw.
                    p.x = Convert.ToDouble(CadWeldPointArray[0]);
                    p.y = Convert.ToDouble(CadWeldPointArray[1]);
                    p.z = Convert.ToDouble(CadWeldPointArray[2]);
                    p.rx = Convert.ToDouble(CadWeldPointArray[3]);
                    p.ry = Convert.ToDouble(CadWeldPointArray[4]);
                    p.rz = Convert.ToDouble(CadWeldPointArray[5]);
                    m_buttWeldPara.referWeldLine.Add(p);
                }
            }
            else
            {
                // Without CadWeldParam the method returns false before the userConfig limits and
                // mNeedShow are assigned.
                return false;
            }
            // The deviation limits relative to the CAD weld are taken from the user configuration
            // on every successful call.
            m_buttWeldPara.mMaxAgBias2CadWeld = Common.userConfig.mMaxAgBias2CadWeld;
            m_buttWeldPara.mMaxLineSegLen2CadWeld = Common.userConfig.mMaxLineSegLen2CadWeld;
            m_buttWeldPara.mMaxStartPtBias2CadWeld = Common.userConfig.mMaxStartPtBias2CadWeld;
            m_buttWeldPara.mNeedShow = aNeedShow;
            return true;
        }

        /// <summary>
        /// Builds arbitrary-curve parameters for a cut-off cylinder from GeomInfo and runs
        /// detection itself. Required keys are GeomInfo with BottomPlaneVec, CircleCenter,
        /// IntersectionPoint and CircleR. Any missing key logs and returns false before detection
        /// is started.
        /// </summary>
        private bool getCutoffCylinderParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.ackInfo, "调试: 开始识别截断圆弧寻位");
            TArbitraryCurvesParamRef paraCutoffCylinder = new TArbitraryCurvesParamRef();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomInfo = (JObject)aJsonStr["GeomInfo"];
                // BottomPlaneVec is stored as the projection face vector.
                if (!getPoint3DFromJson(geomInfo, "BottomPlaneVec", ref paraCutoffCylinder.projectFaceVec)) { return false; }
                if (!getPoint3DFromJson(geomInfo, "CircleCenter", ref paraCutoffCylinder.circleCenter)) { return false; }
                if (geomInfo.ContainsKey("IntersectionPoint"))
                {
                    paraCutoffCylinder.mControlPts = new List<Point3D>();
                    // IntersectionPoint becomes the single control point. Its length is not
                    // checked as in getPoint3DFromJson, so fewer than three numbers make the
                    // indexer throw.
                    JArray IntersectionPoint = (JArray)geomInfo["IntersectionPoint"];
                    Point3D p;
                    p.x = Convert.ToDouble(IntersectionPoint[0]);
                    p.y = Convert.ToDouble(IntersectionPoint[1]);
                    p.z = Convert.ToDouble(IntersectionPoint[2]);
                    paraCutoffCylinder.mControlPts.Add(p);
                }
                else
                {
                    TLogView.log(TLogLevel.ackError, "缺少关键字IntersectionPoint！");
                    return false;
                }
                if (geomInfo.ContainsKey("CircleR"))
                { paraCutoffCylinder.circleR = (float)geomInfo["CircleR"]; }
                else
                {
                    TLogView.log(TLogLevel.ackError, "缺少关键字CircleR！");
                    return false;
                }
                // The model type is fixed at 3 for this shape.
                paraCutoffCylinder.mModelType = 3;
            }
            else
            {
                TLogView.log(TLogLevel.ackError, "缺少关键字GeomInfo！");
                return false;
            }
            paraCutoffCylinder.mNeedShow = true;
            // 启动算法
            Common.PointCloudRef.startDetect(paraCutoffCylinder, mCurRobotIdx);

            // 点云识别计算
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Builds runway parameters from GeomInfo (bottom normal, tangent point, circle centre and
        /// radius) and runs detection. Any missing key returns false before startDetect.
        /// </summary>
        private bool getRunWayDetectParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.ackInfo, "调试: 开始识别跑道圆弧");
            TRunWayDetectParam paraRunWay = new TRunWayDetectParam();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                // getPoint3DFromJson writes straight into the parameter object's fields through
                // ref, and logs which key was missing or malformed.
                JObject geomInfo = (JObject)aJsonStr["GeomInfo"];
                // 底面法向量
                if (!getPoint3DFromJson(geomInfo, "BottomPlaneVec", ref paraRunWay.bottomPlaneVec_cad)) { return false; }
                // 直线与圆弧相切点
                if (!getPoint3DFromJson(geomInfo, "IntersectionPoint", ref paraRunWay.tangentPoint_cad)) { return false; }
                // 圆心
                if (!getPoint3DFromJson(geomInfo, "CircleCenter", ref paraRunWay.circleCenter_cad)) { return false; }
                // 圆半径
                if (geomInfo.ContainsKey("CircleR"))
                { paraRunWay.circleR_cad = float.Parse(geomInfo["CircleR"].ToString()); }
                else { return false; }
            }
            else { return false; }
            paraRunWay.mNeedShow = true;
            // 启动算法
            Common.PointCloudRef.startDetect(paraRunWay, mCurRobotIdx);

            // 点云识别计算
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Two-cylinder parameters are read from top-level keys, not from GeomInfo. Key names must
        /// match exactly, including 'CyclinderVec1' and 'CyclinderVec2'.
        /// </summary>
        private bool get2CylinderParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.ackInfo, "调试: 开始识别相贯圆柱（一）寻位");
            TIntersectingCylindersParamRef param2Cylinder = new TIntersectingCylindersParamRef();
            if (!getPoint3DFromJson(aJsonStr, "CyclinderVec1", ref param2Cylinder.cylinder1Vec_cad)) { return false; }
            if (!getPoint3DFromJson(aJsonStr, "CyclinderVec2", ref param2Cylinder.cylinder2Vec_cad)) { return false; }
            {
                // CircleR1 and CircleR2 have no presence check: a missing key gives a null token,
                // and ToString throws NullReferenceException. float.Parse uses the current
                // culture.
                param2Cylinder.cylinder1R_cad = float.Parse(aJsonStr["CircleR1"].ToString());
                param2Cylinder.cylinder2R_cad = float.Parse(aJsonStr["CircleR2"].ToString());
            }
            param2Cylinder.mNeedShow = true;
            // 启动算法
            Common.PointCloudRef.startDetect(param2Cylinder, mCurRobotIdx);

            // 点云识别计算
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Builds generic curve parameters from GeomInfo. ProjectFaceVec, ControlPnts and ModelType
        /// are required; CircleCenter, CircleR and Thickness are optional. Detection runs only when
        /// all required keys are present.
        /// </summary>
        private bool getArbitraryCurveParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.ackInfo, "调试: 开始识别通用寻位");
            TArbitraryCurvesParamRef paraArbitraryCurves = new TArbitraryCurvesParamRef();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomInfo = (JObject)aJsonStr["GeomInfo"];
                if (geomInfo.ContainsKey("ProjectFaceVec"))
                {
                    JArray ProjectFaceVec = (JArray)geomInfo["ProjectFaceVec"];
                    {
                        paraArbitraryCurves.projectFaceVec.x = Convert.ToDouble(ProjectFaceVec[0]);
                        paraArbitraryCurves.projectFaceVec.y = Convert.ToDouble(ProjectFaceVec[1]);
                        paraArbitraryCurves.projectFaceVec.z = Convert.ToDouble(ProjectFaceVec[2]);
                        // needProjected is set only here, so it is true whenever the method
                        // reaches detection.
                        paraArbitraryCurves.needProjected = true;
                    }
                }
                else
                {
                    TLogView.log(TLogLevel.ackError, "缺少关键字ProjectFaceVec！");
                    return false;
                }
                // CircleCenter is optional: the false return is not checked, and the logged error
                // is the only trace of a missing key.
                getPoint3DFromJson(geomInfo, "CircleCenter", ref paraArbitraryCurves.circleCenter);
                if (geomInfo.ContainsKey("ControlPnts"))
                {
                    paraArbitraryCurves.mControlPts = new List<Point3D>();
                    JArray ControlPnts = (JArray)geomInfo["ControlPnts"];
                    // Each control point must be a three-number array: [[0,0,0],[10,0,0],[10,5,0]]
                    // gives three points, while a two-number entry stops the method with false.
                    for (int i = 0; i < ControlPnts.Count; i++)
                    {
                        Point3D p;
                        if (3 != ControlPnts[i].Count())
                        {
                            TLogView.log(TLogLevel.ackError, "关键字ControlPos第" + i.ToString() + "个点个数不为3");
                            return false;
                        }
                        p.x = Convert.ToDouble(ControlPnts[i][0]);
                        p.y = Convert.ToDouble(ControlPnts[i][1]);
                        p.z = Convert.ToDouble(ControlPnts[i][2]);
                        paraArbitraryCurves.mControlPts.Add(p);
                    }
                }
                else
                {
                    TLogView.log(TLogLevel.ackError, "缺少关键字ControlPnts！");
                    return false;
                }
                if (geomInfo.ContainsKey("CircleR"))
                { paraArbitraryCurves.circleR = (float)geomInfo["CircleR"]; }
                if (geomInfo.ContainsKey("ModelType"))
                {
                    // An explicit JToken cast to int; a non-numeric ModelType throws.
                    paraArbitraryCurves.mModelType = (int)geomInfo["ModelType"];
                }
                else
                {
                    TLogView.log(TLogLevel.ackError, "缺少关键字ModelType！");
                    return false;
                }
                if (geomInfo.ContainsKey("Thickness"))
                { paraArbitraryCurves.thickness = (float)geomInfo["Thickness"]; }
            }
            else
            {
                TLogView.log(TLogLevel.ackError, "缺少关键字GeomInfo！");
                return false;
            }

            paraArbitraryCurves.mNeedShow = true;
            // 启动算法
            Common.PointCloudRef.startDetect(paraArbitraryCurves, mCurRobotIdx);

            // 点云识别计算
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);

            return true;
        }

        /// <summary>
        /// Cylinder-to-plane parameters from GeomInfo. Each vector key is optional but must hold
        /// three numbers if present, and CircleR is read without a check. If GeomInfo itself is
        /// missing, startDetect still runs with the parameter object's default values.
        /// </summary>
        private bool getCylinder2PlaneDetectParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.ackInfo, "调试: 开始识别十字网架圆柱");
            TCylinder2PlaneDetectParamRef param = new TCylinder2PlaneDetectParamRef();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomInfo = (JObject)aJsonStr["GeomInfo"];
                if (geomInfo.ContainsKey("SidePlaneVec"))
                {
                    JArray SidePlaneVec = (JArray)geomInfo["SidePlaneVec"];
                    if (3 != SidePlaneVec.Count())
                    {
                        TLogView.log(TLogLevel.ackError, "SidePlaneVec个数不为3");
                        return false;
                    }
                    param.sidePlaneVec_cad.x = Convert.ToDouble(SidePlaneVec[0]);
                    param.sidePlaneVec_cad.y = Convert.ToDouble(SidePlaneVec[1]);
                    param.sidePlaneVec_cad.z = Convert.ToDouble(SidePlaneVec[2]);
                }
                if (geomInfo.ContainsKey("BottomPlaneVec"))
                {
                    JArray BottomPlaneVec = (JArray)geomInfo["BottomPlaneVec"];
                    if (3 != BottomPlaneVec.Count())
                    {
                        TLogView.log(TLogLevel.ackError, "BottomPlaneVec个数不为3");
                        return false;
                    }
                    param.bottomPlaneVec_cad.x = Convert.ToDouble(BottomPlaneVec[0]);
                    param.bottomPlaneVec_cad.y = Convert.ToDouble(BottomPlaneVec[1]);
                    param.bottomPlaneVec_cad.z = Convert.ToDouble(BottomPlaneVec[2]);
                }
                if (geomInfo.ContainsKey("IntersectionPoint"))
                {
                    JArray IntersectionPoint = (JArray)geomInfo["IntersectionPoint"];
                    if (3 != IntersectionPoint.Count())
                    {
                        TLogView.log(TLogLevel.ackError, "IntersectionPoint个数不为3");
                        return false;
                    }
                    param.intersectionPoint_cad.x = Convert.ToDouble(IntersectionPoint[0]);
                    param.intersectionPoint_cad.y = Convert.ToDouble(IntersectionPoint[1]);
                    param.intersectionPoint_cad.z = Convert.ToDouble(IntersectionPoint[2]);
                }
                if (geomInfo.ContainsKey("SideWeldLineEndPos"))
                {
                    JArray SideWeldLineEndPos = (JArray)geomInfo["SideWeldLineEndPos"];
                    if (3 != SideWeldLineEndPos.Count())
                    {
                        TLogView.log(TLogLevel.ackError, "SideWeldLineEndPos个数不为3");
                        return false;
                    }
                    param.SideWeldLineEndPos_cad.x = Convert.ToDouble(SideWeldLineEndPos[0]);
                    param.SideWeldLineEndPos_cad.y = Convert.ToDouble(SideWeldLineEndPos[1]);
                    param.SideWeldLineEndPos_cad.z = Convert.ToDouble(SideWeldLineEndPos[2]);
                }
                if (geomInfo.ContainsKey("BottomWeldLineEndPos"))
                {
                    JArray BottomWeldLineEndPos = (JArray)geomInfo["BottomWeldLineEndPos"];
                    if (3 != BottomWeldLineEndPos.Count())
                    {
                        TLogView.log(TLogLevel.ackError, "BottomWeldLineEndPos个数不为3");
                        return false;
                    }
                    param.BottomWeldLineEndPos_cad.x = Convert.ToDouble(BottomWeldLineEndPos[0]);
                    param.BottomWeldLineEndPos_cad.y = Convert.ToDouble(BottomWeldLineEndPos[1]);
                    param.BottomWeldLineEndPos_cad.z = Convert.ToDouble(BottomWeldLineEndPos[2]);
                }
                if (geomInfo.ContainsKey("CircleCenter"))
                {
                    JArray CircleCenter = (JArray)geomInfo["CircleCenter"];
                    if (3 != CircleCenter.Count())
                    {
                        TLogView.log(TLogLevel.ackError, "CircleCenter个数不为3");
                        return false;
                    }
                    param.circleCenter_cad.x = Convert.ToDouble(CircleCenter[0]);
                    param.circleCenter_cad.y = Convert.ToDouble(CircleCenter[1]);
                    param.circleCenter_cad.z = Convert.ToDouble(CircleCenter[2]);
                }
                // A missing CircleR gives a null token here, and ToString throws
                // NullReferenceException.
                param.circleR_cad = float.Parse(geomInfo["CircleR"].ToString());
            }
            param.mNeedShow = true;
            // 启动算法
            Common.PointCloudRef.startDetect(param, mCurRobotIdx);

            // 点云识别计算
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Older curation flow for 3-plane, 2-plane and step-plane clouds only. It requires an
        /// existing gt file and writes ground truth as plain 'x,y,z' rows, the format runSinglePlan
        /// and btnUpdateGt_Click parse. It sorts files into fixed 3plane, 2plane and stepPlane
        /// folders, each with tempFailed and misDetect subfolders. This flow has no NeedFail
        /// verdict.
        /// </summary>
        private void btnPcdData_old_Click(object sender, EventArgs e)
        {
            // 设置为自动刷新
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 1;

            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            FileInfo[] files = root.GetFiles("*.pcd");
            files = files.Where(file => !file.Name.Contains("camOriPos")).ToArray();

            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            System.Diagnostics.Stopwatch dataSetStopwatch = new System.Diagnostics.Stopwatch();
            dataSetStopwatch.Start();

            // All nine folders are created up front, whatever the dataset contains.
            string successDetectPath = path + "\\3plane";
            string failPath = successDetectPath + "\\tempFailed";
            string misDetectedPath = successDetectPath + "\\misDetect";
            string successDetect2Path = path + "\\2plane";
            string failPath2 = successDetect2Path + "\\tempFailed";
            string misDetectedPath2 = successDetect2Path + "\\misDetect";
            string successDetectStepPath = path + "\\stepPlane";
            string failPathStep = successDetectStepPath + "\\tempFailed";
            string misDetectedPathStep = successDetectStepPath + "\\misDetect";
            if (!System.IO.Directory.Exists(successDetectPath))
            {
                System.IO.Directory.CreateDirectory(successDetectPath);
            }
            if (!System.IO.Directory.Exists(successDetect2Path))
            {
                System.IO.Directory.CreateDirectory(successDetect2Path);
            }
            if (!System.IO.Directory.Exists(successDetectStepPath))
            {
                System.IO.Directory.CreateDirectory(successDetectStepPath);
            }
            if (!System.IO.Directory.Exists(failPath))
            {
                System.IO.Directory.CreateDirectory(failPath);
            }
            if (!System.IO.Directory.Exists(failPath2))
            {
                System.IO.Directory.CreateDirectory(failPath2);
            }
            if (!System.IO.Directory.Exists(failPathStep))
            {
                System.IO.Directory.CreateDirectory(failPathStep);
            }
            if (!System.IO.Directory.Exists(misDetectedPath))
            {
                System.IO.Directory.CreateDirectory(misDetectedPath);
            }
            if (!System.IO.Directory.Exists(misDetectedPath2))
            {
                System.IO.Directory.CreateDirectory(misDetectedPath2);
            }
            if (!System.IO.Directory.Exists(misDetectedPathStep))
            {
                System.IO.Directory.CreateDirectory(misDetectedPathStep);
            }
            bool mIsModelAnalyseOn = Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn;
            bool mIsLocalRegistrationOn = Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn;

            // 读取数据文件
            foreach (FileInfo file in files)
            {
                // 汇总
                Point3D normPlaneActual = new Point3D(0, 0, 0);
                Point3D normPlaneActual2 = new Point3D(0, 0, 0);
                Point3D normPlaneActual3 = new Point3D(0, 0, 0);
                Point3D pointActual;
                // 读取点云数据文件
                string fileName = path + file.Name;
                Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = -1;
                Common.PointCloudRef.loadCloudAndShow(fileName, mCurRobotIdx);
                if (!chkSkipJudge.Checked)
                {
                    Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 1;
                }

                // 读取参数文件
                string paraDataFilePath = fileName.Replace(".pcd", ".txt");
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();
                // cloudType of these parameters picks the detection branch, the rows written and
                // the target folders below.
                m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;

                // 读取数据文件对应的camOriPos文件
                string camOriPosFilePath = fileName.Replace(".pcd", "-camOriPos.pcd");
                if (!System.IO.File.Exists(camOriPosFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "camOriPos文件不存在");
                    continue;
                }
                else
                {
                    Common.PointCloudRef.loadCamOriPos(camOriPosFilePath, mCurRobotIdx);
                }

                // 读取数据文件对应的obj文件
                string objModelFilePath = fileName.Replace(".pcd", ".obj");
                if (mIsModelAnalyseOn || mIsLocalRegistrationOn)
                {
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }
                else if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)
                {
                    if (!System.IO.File.Exists(objModelFilePath))
                    {
                        TLogView.log(TLogLevel.ackError, "obj文件不存在");
                    }
                    else
                    {
                        // 加载工件模型到本地
                        Common.PointCloudRef.loadLocalMeshModel(objModelFilePath, true, mCurRobotIdx);
                    }
                }

                // 读取数据文件对应的gt文件
                string gtFilePath = fileName.Replace(".pcd", "-gt.txt");
                // Unlike btnPcdData_Click, a cloud without gt is skipped; the verdict branches
                // copy the gt file without checking that it exists.
                if (!System.IO.File.Exists(gtFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "真值txt文件不存在，无法读取参数");
                    continue;
                }
                fsObj = new System.IO.FileStream(gtFilePath, System.IO.FileMode.Open);
                srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string gtjson = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();

                // 算法识别计时开始
                stopwatch.Restart();
                bool isHaveRes = false;


                if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld)  // 平面类型
                {
                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                    TCloudDetectRes_3Plane planeRes = Common.PointCloudRef.getWeldSeam_3Plane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    normPlaneActual = planeRes.pt_end_1;
                    normPlaneActual2 = planeRes.pt_end_2;
                    normPlaneActual3 = planeRes.pt_end_3;
                    isHaveRes = planeRes.haveRes;

                    // The end points just read are replaced by the plane normals from
                    // mDataSetResRef, so the gt rows hold normals.
                    normPlaneActual = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                    normPlaneActual2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane1;
                    normPlaneActual3 = Common.PointCloudRef.mDataSetResRef.mNormalPlane2;
                }
                else if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)  // 平面类型2
                {
                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                    TCloudDetectRes_2Plane planeRes = Common.PointCloudRef.getWeldSeam_2Plane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    normPlaneActual = planeRes.pt_end;
                    isHaveRes = planeRes.haveRes;

                    normPlaneActual = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                    normPlaneActual2 = Common.PointCloudRef.mDataSetResRef.mNormalPlane1;
                }
                else if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)  // 平面类型
                {
                    Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                    TCloudDetectRes_stepPlane planeRes = Common.PointCloudRef.getWeldSeam_stepPlane(mCurRobotIdx);
                    pointActual = planeRes.pt_start;
                    normPlaneActual = planeRes.pt_end;
                    isHaveRes = planeRes.haveRes;

                    normPlaneActual = Common.PointCloudRef.mDataSetResRef.mNormalPlane0;
                }
                else
                {
                    pointActual.x = 0;
                    pointActual.y = 0;
                    pointActual.z = 0;
                    continue;
                }

                // detTime and the dataset stopwatch are measured, but this flow writes no timing.
                stopwatch.Stop();
                double detTime = stopwatch.ElapsedMilliseconds;

                frmAffirm frmJuge = new frmAffirm();
                frmJuge.Function = frmAffirm.numFunction.Fly;
                // 飞拍粗定位识别简易窗口
                frmJuge.setRoughLocateResVisaul();//画面赋值
                if (!chkSkipJudge.Checked)
                {
                    frmJuge.ShowDialog();
                }
                else
                {
                    frmJuge.UserResult = frmAffirm.userResult.Right;
                }

                switch (frmJuge.UserResult)
                {
                    case frmAffirm.userResult.Right:
                        using (StreamWriter gtSW = new StreamWriter(gtFilePath, false, Encoding.Default))
                        {
                            // The start point comes first, then one row per normal: four rows for
                            // 3-plane, three for 2-plane and two for step-plane, e.g. '12.5,3,0'
                            // followed by '0,0,1'.
                            gtSW.WriteLine("{0},{1},{2}", pointActual.x, pointActual.y, pointActual.z);
                            // 3面
                            if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld)
                            {
                                gtSW.WriteLine("{0},{1},{2}", normPlaneActual.x, normPlaneActual.y, normPlaneActual.z);
                                gtSW.WriteLine("{0},{1},{2}", normPlaneActual2.x, normPlaneActual2.y, normPlaneActual2.z);
                                gtSW.WriteLine("{0},{1},{2}", normPlaneActual3.x, normPlaneActual3.y, normPlaneActual3.z);
                                // Closed before File.Copy so the copied gt contains what was just
                                // written.
                                gtSW.Close();
                                System.IO.File.Copy(fileName, System.IO.Path.Combine(successDetectPath, System.IO.Path.GetFileName(fileName)), true);
                                System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(successDetectPath, System.IO.Path.GetFileName(paraDataFilePath)), true);
                                System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(successDetectPath, System.IO.Path.GetFileName(gtFilePath)), true);
                                if (System.IO.File.Exists(camOriPosFilePath))
                                {
                                    System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(successDetectPath, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                                }
                                if (System.IO.File.Exists(objModelFilePath))
                                {
                                    System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(successDetectPath, System.IO.Path.GetFileName(objModelFilePath)), true);
                                }
                            }
                            // 2面
                            else if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)
                            {
                                gtSW.WriteLine("{0},{1},{2}", normPlaneActual.x, normPlaneActual.y, normPlaneActual.z);
                                gtSW.WriteLine("{0},{1},{2}", normPlaneActual2.x, normPlaneActual2.y, normPlaneActual2.z);
                                gtSW.Close();
                                System.IO.File.Copy(fileName, System.IO.Path.Combine(successDetect2Path, System.IO.Path.GetFileName(fileName)), true);
                                System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(successDetect2Path, System.IO.Path.GetFileName(paraDataFilePath)), true);
                                System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(successDetect2Path, System.IO.Path.GetFileName(gtFilePath)), true);
                                if (System.IO.File.Exists(camOriPosFilePath))
                                {
                                    System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(successDetect2Path, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                                }
                                if (System.IO.File.Exists(objModelFilePath))
                                {
                                    System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(successDetect2Path, System.IO.Path.GetFileName(objModelFilePath)), true);
                                }
                            }
                            // 平直
                            else if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)
                            {
                                gtSW.WriteLine("{0},{1},{2}", normPlaneActual.x, normPlaneActual.y, normPlaneActual.z);
                                gtSW.Close();
                                System.IO.File.Copy(fileName, System.IO.Path.Combine(successDetectStepPath, System.IO.Path.GetFileName(fileName)), true);
                                System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(successDetectStepPath, System.IO.Path.GetFileName(paraDataFilePath)), true);
                                System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(successDetectStepPath, System.IO.Path.GetFileName(gtFilePath)), true);
                                if (System.IO.File.Exists(camOriPosFilePath))
                                {
                                    System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(successDetectStepPath, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                                }
                                if (System.IO.File.Exists(objModelFilePath))
                                {
                                    System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(successDetectStepPath, System.IO.Path.GetFileName(objModelFilePath)), true);
                                }
                            }
                        }
                        break;
                    // Misdetected results are copied to the type's misDetect folder without
                    // touching the gt file.
                    case frmAffirm.userResult.MisDetect: // 数据处理临时存储,识别正确->错误
                        if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld)
                        {
                            System.IO.File.Copy(fileName, System.IO.Path.Combine(misDetectedPath, System.IO.Path.GetFileName(fileName)), true);
                            System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(misDetectedPath, System.IO.Path.GetFileName(paraDataFilePath)), true);
                            System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(misDetectedPath, System.IO.Path.GetFileName(gtFilePath)), true);
                            if (System.IO.File.Exists(camOriPosFilePath))
                            {
                                System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(misDetectedPath, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                            }
                            if (System.IO.File.Exists(objModelFilePath))
                            {
                                System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(misDetectedPath, System.IO.Path.GetFileName(objModelFilePath)), true);
                            }
                        }
                        if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)
                        {
                            System.IO.File.Copy(fileName, System.IO.Path.Combine(misDetectedPath2, System.IO.Path.GetFileName(fileName)), true);
                            System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(misDetectedPath2, System.IO.Path.GetFileName(paraDataFilePath)), true);
                            System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(misDetectedPath2, System.IO.Path.GetFileName(gtFilePath)), true);
                            if (System.IO.File.Exists(camOriPosFilePath))
                            {
                                System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(misDetectedPath2, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                            }
                            if (System.IO.File.Exists(objModelFilePath))
                            {
                                System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(misDetectedPath2, System.IO.Path.GetFileName(objModelFilePath)), true);
                            }
                        }
                        if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)
                        {
                            System.IO.File.Copy(fileName, System.IO.Path.Combine(misDetectedPathStep, System.IO.Path.GetFileName(fileName)), true);
                            System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(misDetectedPathStep, System.IO.Path.GetFileName(paraDataFilePath)), true);
                            System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(misDetectedPathStep, System.IO.Path.GetFileName(gtFilePath)), true);
                            if (System.IO.File.Exists(camOriPosFilePath))
                            {
                                System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(misDetectedPathStep, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                            }
                            if (System.IO.File.Exists(objModelFilePath))
                            {
                                System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(misDetectedPathStep, System.IO.Path.GetFileName(objModelFilePath)), true);
                            }
                        }
                        break;
                    // Wrong verdicts go to tempFailed, again with the gt file copied as it stands.
                    case frmAffirm.userResult.Wrong: // 数据处理临时存储,真值错误
                        if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld)
                        {
                            System.IO.File.Copy(fileName, System.IO.Path.Combine(failPath, System.IO.Path.GetFileName(fileName)), true);
                            System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(failPath, System.IO.Path.GetFileName(paraDataFilePath)), true);
                            System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(failPath, System.IO.Path.GetFileName(gtFilePath)), true);
                            if (System.IO.File.Exists(camOriPosFilePath))
                            {
                                System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(failPath, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                            }
                            if (System.IO.File.Exists(objModelFilePath))
                            {
                                System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(failPath, System.IO.Path.GetFileName(objModelFilePath)), true);
                            }
                        }
                        if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)
                        {
                            System.IO.File.Copy(fileName, System.IO.Path.Combine(failPath2, System.IO.Path.GetFileName(fileName)), true);
                            System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(failPath2, System.IO.Path.GetFileName(paraDataFilePath)), true);
                            System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(failPath2, System.IO.Path.GetFileName(gtFilePath)), true);
                            if (System.IO.File.Exists(camOriPosFilePath))
                            {
                                System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(failPath2, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                            }
                            if (System.IO.File.Exists(objModelFilePath))
                            {
                                System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(failPath2, System.IO.Path.GetFileName(objModelFilePath)), true);
                            }
                        }
                        if (m_paraRef.cloudType == TCloudType.TStepPlaneWeld)
                        {
                            System.IO.File.Copy(fileName, System.IO.Path.Combine(failPathStep, System.IO.Path.GetFileName(fileName)), true);
                            System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(failPathStep, System.IO.Path.GetFileName(paraDataFilePath)), true);
                            System.IO.File.Copy(gtFilePath, System.IO.Path.Combine(failPathStep, System.IO.Path.GetFileName(gtFilePath)), true);
                            if (System.IO.File.Exists(camOriPosFilePath))
                            {
                                System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(failPathStep, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                            }
                            if (System.IO.File.Exists(objModelFilePath))
                            {
                                System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(failPathStep, System.IO.Path.GetFileName(objModelFilePath)), true);
                            }
                        }
                        break;

                    // Delete leaves camOriPos and obj files in place.
                    case frmAffirm.userResult.Delete: // 直接删除
                        System.IO.File.Delete(fileName);
                        System.IO.File.Delete(paraDataFilePath);
                        System.IO.File.Delete(gtFilePath);
                        break;
                    case frmAffirm.userResult.Default:
                        break;
                }
            } // foreach (FileInfo file in files)

            dataSetStopwatch.Stop();
            lbCsvPath.Text = "运行结果保存路径：数据库整理完成!";
        }



        /// <summary>
        /// Loads and displays every sample cloud in turn, skipping camera-pose companions; nothing
        /// is detected or written.
        /// </summary>
        private void btnShowAllCloud_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);
            FileInfo[] files = root.GetFiles("*.pcd");

            // 读取数据文件
            foreach (FileInfo file in files)
            {
                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }

                Common.PointCloudRef.loadAndShowPointCloud(pointsFilePath, mCurRobotIdx);
            }

            TLogView.log(TLogLevel.ackInfo, "已显示完所有点云");
        }

        /// <summary>
        /// Converts every .pcd in the folder in place through turnPointCloudBinaryToASCII,
        /// camera-pose companions included, because no name filter is applied.
        /// </summary>
        private void btnPcdBinToASCII_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);
            FileInfo[] files = root.GetFiles("*.pcd");

            // 读取数据文件
            foreach (FileInfo file in files)
            {
                // 获取数据文件路径
                string pointsFilePath = path + file.Name;

                Common.PointCloudRef.turnPointCloudBinaryToASCII(pointsFilePath);
            }

            lbCsvPath.Text = "运行结果保存路径：转换点云格式到ACSII完成!";
        }

        // 测试按钮
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Reads a parameters file from a fixed path and prints its startPos before the dataset
            // check, so the button throws FileNotFoundException when that file is absent. It then
            // prints each subdirectory matching '*.file' and whether its name contains '.file'.
            string txtPath = @"C:\Users\testuser\Desktop\laserCloud2023-07-08-16-01-50.txt";
            System.IO.FileStream fs = new System.IO.FileStream(txtPath, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            //获取json字符串
            string json = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
            Console.WriteLine(m_paraRef.startPos);

            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);
            // 获取子文件夹
            DirectoryInfo[] dicInfo = root.GetDirectories("*.file");
            // 获取根文件夹下文件
            FileInfo[] files = root.GetFiles("*.pcd");
            foreach (DirectoryInfo info in dicInfo)
            {
                Console.WriteLine(info.Name);
                Console.WriteLine(info.FullName);
                if(info.Name.Contains(".file"))
                {
                    Console.WriteLine(true);
                }
                else
                {
                    Console.WriteLine(false);
                }
            }
        }

        /// <summary>
        /// Copies 3-plane and 2-plane clouds, with their parameters, camera pose and obj, into
        /// '3plane_raw' and '2plane_raw'. Other types and clouds without a parameters file are left
        /// out; originals stay in place and gt files are not copied.
        /// </summary>
        private void btnSplitData_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            FileInfo[] files = root.GetFiles("*.pcd");
            // Camera-pose companions are dropped here and copied alongside their cloud instead.
            files = files.Where(file => !file.Name.Contains("camOriPos")).ToArray();

            // 创建相应拆分文件夹
            string split3PlaneFolder = path + "\\3plane_raw";
            string split2PlaneFolder = path + "\\2plane_raw";

            if (!System.IO.Directory.Exists(split3PlaneFolder))
            {
                System.IO.Directory.CreateDirectory(split3PlaneFolder);
            }
            if (!System.IO.Directory.Exists(split2PlaneFolder))
            {
                System.IO.Directory.CreateDirectory(split2PlaneFolder);
            }
            // 读取数据文件
            foreach (FileInfo file in files)
            {
                // 读取点云数据文件
                string fileName = path + file.Name;

                // 读取参数文件
                string paraDataFilePath = fileName.Replace(".pcd", ".txt");
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();

                // 参数赋值
                m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;

                string camOriPosFilePath = fileName.Replace(".pcd", "-camOriPos.pcd");
                string objModelFilePath = fileName.Replace(".pcd", ".obj");
                // Copy overwrites files already in the split folders, so rerunning refreshes them.
                if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld)
                {
                    System.IO.File.Copy(fileName, System.IO.Path.Combine(split3PlaneFolder, System.IO.Path.GetFileName(fileName)), true);
                    System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(split3PlaneFolder, System.IO.Path.GetFileName(paraDataFilePath)), true);
                    if (System.IO.File.Exists(camOriPosFilePath))
                    {
                        System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(split3PlaneFolder, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                    }
                    if (System.IO.File.Exists(objModelFilePath))
                    {
                        System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(split3PlaneFolder, System.IO.Path.GetFileName(objModelFilePath)), true);
                    }
                }
                else if (m_paraRef.cloudType == TCloudType.TPlaneCloudWeld2)
                {
                    System.IO.File.Copy(fileName, System.IO.Path.Combine(split2PlaneFolder, System.IO.Path.GetFileName(fileName)), true);
                    System.IO.File.Copy(paraDataFilePath, System.IO.Path.Combine(split2PlaneFolder, System.IO.Path.GetFileName(paraDataFilePath)), true);
                    if (System.IO.File.Exists(camOriPosFilePath))
                    {
                        System.IO.File.Copy(camOriPosFilePath, System.IO.Path.Combine(split2PlaneFolder, System.IO.Path.GetFileName(camOriPosFilePath)), true);
                    }
                    if (System.IO.File.Exists(objModelFilePath))
                    {
                        System.IO.File.Copy(objModelFilePath, System.IO.Path.Combine(split2PlaneFolder, System.IO.Path.GetFileName(objModelFilePath)), true);
                    }
                }
                else
                {
                    continue;
                }
            }

            lbCsvPath.Text = "运行结果保存路径：数据划分完成!";
        }

        /// <summary>
        /// Chooses the text file that lists which clouds btnCopyData_Click should copy or move.
        /// </summary>
        private void btnOpenCopyDirTxt_Click(object sender, EventArgs e)
        {
            OpenFileDialog autoLoadDia = new System.Windows.Forms.OpenFileDialog();
            autoLoadDia.Title = "选择含拷贝目录的txt!";//自动加载
            autoLoadDia.CheckFileExists = true;
            autoLoadDia.InitialDirectory = Common.userConfig.pcdFilePath;
            autoLoadDia.Filter = "拷贝目录txt(*.txt)|*.txt";

            // 弹出选点云文件对话框
            if (autoLoadDia.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // The list file's folder also becomes the start folder for the next .pcd dialog.
            Common.userConfig.pcdFilePath = System.IO.Path.GetDirectoryName(autoLoadDia.FileName);

            // 获取文件路径
            this.mCopyDirTxtRootPath = autoLoadDia.FileName;
            lbCsvPath.Text = "选择的目录txt路径：" + this.mCopyDirTxtRootPath;
        }

        /// <summary>
        /// Copies or moves into 'copyFolder' every .pcd, .obj or .txt file under the dataset whose
        /// name contains the stem of a listed line. Matching is by substring: listing 'scan01.pcd'
        /// picks up scan01.pcd, scan01.txt, scan01-gt.txt, scan01-camOriPos.pcd and scan01.obj, and
        /// also scan010.pcd.
        /// </summary>
        private void btnCopyData_Click(object sender, EventArgs e)
        {
            // 记录拆分特定文件夹
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }
            if (mCopyDirTxtRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开含拷贝目录的txt");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);
            string dirPath = mCopyDirTxtRootPath;

            string splitFolder = path + "\\copyFolder";
            if (!System.IO.Directory.Exists(splitFolder))
            {
                System.IO.Directory.CreateDirectory(splitFolder);
            }

            // Each line of the list is one entry; lines are read with Encoding.Default.
            string[] lines = System.IO.File.ReadAllLines(dirPath, Encoding.Default);
            // All subfolders are searched, so files with the same name in different folders map to
            // the same target name; when copying, the later one overwrites the earlier.
            FileInfo[] exFiles = root.GetFiles("*.*", SearchOption.AllDirectories);

            string splitFolderFull = new DirectoryInfo(splitFolder).FullName;
            // Files already directly in copyFolder are excluded, so none is copied onto itself;
            // the folder comparison ignores case.
            exFiles = exFiles.Where(file => (file.Name.EndsWith(".pcd") || file.Name.EndsWith(".obj") || file.Name.EndsWith(".txt"))
                && !string.Equals(file.DirectoryName, splitFolderFull, StringComparison.OrdinalIgnoreCase)).ToArray();
            foreach (FileInfo file in exFiles)
            {
                foreach (string line in lines)
                {
                    // A blank line has an empty stem, and Contains("") is true, so a blank line
                    // matches every file.
                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(line);
                    if (file.Name.Contains(fileNameWithoutExtension))
                    {
                        if (!chkMoveData.Checked)
                        {
                            System.IO.File.Copy(file.FullName, System.IO.Path.Combine(splitFolder, System.IO.Path.GetFileName(file.FullName)), true);
                        }
                        else
                        {
                            // File.Move is called without overwrite and throws IOException if
                            // copyFolder already holds a file of that name.
                            System.IO.File.Move(file.FullName, System.IO.Path.Combine(splitFolder, System.IO.Path.GetFileName(file.FullName)));
                        }
                        // Stops at the first matching line, so each file is handled once.
                        break;
                    }
                }
            }
            lbCsvPath.Text = "已完成文件拷贝";
        }

        private void btnUpdateGt_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            // 读取数据文件
            FileInfo[] files = root.GetFiles("*.pcd");
            // Locals that hide the form fields. They are reused across clouds, and every member
            // this method serializes is set again for each file.
            TDataSet3PlaneGtResRef mDataSet3PlaneGtRes = new TDataSet3PlaneGtResRef();
            TDataSet2PlaneGtResRef mDataSet2PlaneGtRes = new TDataSet2PlaneGtResRef();
            TDataSetStepPlaneGtResRef mDataSetStepPlaneGtRes = new TDataSetStepPlaneGtResRef();

            string jsonGt = "";
            foreach (FileInfo file in files)
            {
                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }
                System.Console.WriteLine("——————" + file.Name + "——————");
                // 读取数据文件对应的参数文件
                string paraDataFilePath = pointsFilePath.Replace(".pcd", ".txt");
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();
                m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;

                // 读取数据文件对应的gt文件
                string gtFilePath = pointsFilePath.Replace(".pcd", "-gt.txt");
                if (!System.IO.File.Exists(gtFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "真值txt文件不存在，无法读取参数");
                    continue;
                }
                // 读取真值
                fsObj = new System.IO.FileStream(gtFilePath, System.IO.FileMode.Open);
                srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string gtjson = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();

                // Same token layout as runSinglePlan: 0–2 start point, then 3–5, 6–8 and 9–11 for
                // the normals.
                string[] s = gtjson.Split(',', '\n');
                // gt.txt至少有3个数
                if (s.Length < 3)
                {
                    TLogView.log(TLogLevel.ackError, "真值txt内坐标个数<3");
                    continue;
                }
                // Only the s.Length < 3 check guards the indexes. A 3-plane file needs 12 tokens,
                // 2-plane 9 and step-plane 6; fewer raise IndexOutOfRangeException.
                switch (m_paraRef.cloudType)
                {
                    case TCloudType.TPlaneCloudWeld:
                        mDataSet3PlaneGtRes.pt_start.x = Convert.ToDouble(s[0]);
                        mDataSet3PlaneGtRes.pt_start.y = Convert.ToDouble(s[1]);
                        mDataSet3PlaneGtRes.pt_start.z = Convert.ToDouble(s[2]);
                        mDataSet3PlaneGtRes.plane_normal1.x = Convert.ToDouble(s[3]);
                        mDataSet3PlaneGtRes.plane_normal1.y = Convert.ToDouble(s[4]);
                        mDataSet3PlaneGtRes.plane_normal1.z = Convert.ToDouble(s[5]);
                        mDataSet3PlaneGtRes.plane_normal2.x = Convert.ToDouble(s[6]);
                        mDataSet3PlaneGtRes.plane_normal2.y = Convert.ToDouble(s[7]);
                        mDataSet3PlaneGtRes.plane_normal2.z = Convert.ToDouble(s[8]);
                        mDataSet3PlaneGtRes.plane_normal3.x = Convert.ToDouble(s[9]);
                        mDataSet3PlaneGtRes.plane_normal3.y = Convert.ToDouble(s[10]);
                        mDataSet3PlaneGtRes.plane_normal3.z = Convert.ToDouble(s[11]);
                        jsonGt = JsonConvert.SerializeObject(mDataSet3PlaneGtRes);
                        break;
                    case TCloudType.TPlaneCloudWeld2:
                        mDataSet2PlaneGtRes.pt_start.x = Convert.ToDouble(s[0]);
                        mDataSet2PlaneGtRes.pt_start.y = Convert.ToDouble(s[1]);
                        mDataSet2PlaneGtRes.pt_start.z = Convert.ToDouble(s[2]);
                        mDataSet2PlaneGtRes.plane_normal1.x = Convert.ToDouble(s[3]);
                        mDataSet2PlaneGtRes.plane_normal1.y = Convert.ToDouble(s[4]);
                        mDataSet2PlaneGtRes.plane_normal1.z = Convert.ToDouble(s[5]);
                        mDataSet2PlaneGtRes.plane_normal2.x = Convert.ToDouble(s[6]);
                        mDataSet2PlaneGtRes.plane_normal2.y = Convert.ToDouble(s[7]);
                        mDataSet2PlaneGtRes.plane_normal2.z = Convert.ToDouble(s[8]);
                        jsonGt = JsonConvert.SerializeObject(mDataSet2PlaneGtRes);
                        break;
                    case TCloudType.TStepPlaneWeld:
                        mDataSetStepPlaneGtRes.pt_start.x = Convert.ToDouble(s[0]);
                        mDataSetStepPlaneGtRes.pt_start.y = Convert.ToDouble(s[1]);
                        mDataSetStepPlaneGtRes.pt_start.z = Convert.ToDouble(s[2]);
                        mDataSetStepPlaneGtRes.dir_normal.x = Convert.ToDouble(s[3]);
                        mDataSetStepPlaneGtRes.dir_normal.y = Convert.ToDouble(s[4]);
                        mDataSetStepPlaneGtRes.dir_normal.z = Convert.ToDouble(s[5]);
                        jsonGt = JsonConvert.SerializeObject(mDataSetStepPlaneGtRes);
                        break;
                    default:
                        // continue inside the switch moves to the next file, so other types keep
                        // their gt files untouched.
                        continue;
                }
                // append=false replaces the whole file with the single JSON line.
                using (System.IO.StreamWriter SW1 = new System.IO.StreamWriter(gtFilePath, false, Encoding.Default))
                {
                    SW1.WriteLine(jsonGt);
                    SW1.Close();
                }
            } // foreach (FileInfo file in files)

            lbCsvPath.Text = "运行结果保存路径：数据库gt更新完成!";
        }

        /// <summary>
        /// Reads a three-number array under aKey into aPoint. It logs and returns false when the
        /// key is missing or the array length is not three, leaving aPoint unchanged. Example:
        /// {"CircleCenter":[1,2,3]} sets x=1, y=2, z=3.
        /// </summary>
        private bool getPoint3DFromJson(JObject aJson, string aKey, ref Point3D aPoint)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.ackError, "不存在关键字" + aKey);
                return false;
            }
            JArray vecArray = (JArray)aJson[aKey];
            if (3 != vecArray.Count())
            {
                TLogView.log(TLogLevel.ackError, "关键字" + aKey + "个数不为3");
                return false;
            }
            aPoint.x = Convert.ToDouble(vecArray[0]);
            aPoint.y = Convert.ToDouble(vecArray[1]);
            aPoint.z = Convert.ToDouble(vecArray[2]);
            return true;
        }

        /// <summary>
        /// For 2-plane clouds, copies startPos into startPosReal, sets holeType to 0 and rewrites
        /// the parameters file from the typed object; other types are skipped.
        /// </summary>
        private void btnUpdateCad_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            // 读取数据文件
            FileInfo[] files = root.GetFiles("*.pcd");

            string jsonGt = "";
            foreach (FileInfo file in files)
            {
                // 获取数据文件路径
                string pointsFilePath = path + file.Name;
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }
                System.Console.WriteLine("——————" + file.Name + "——————");
                // 读取数据文件对应的参数文件
                string paraDataFilePath = pointsFilePath.Replace(".pcd", ".txt");
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                srObj.Close();
                fsObj.Close();
                m_paraRef = Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(TWeldModelParaRef)) as TWeldModelParaRef;

                switch (m_paraRef.cloudType)
                {
                    case TCloudType.TPlaneCloudWeld2:
                        m_paraRef.startPosReal = m_paraRef.startPos;
                        // 2plane
                        m_paraRef.holeType = 0;
                        // The whole TWeldModelParaRef is re-serialized, so the rewritten file's
                        // layout follows the object rather than the original text.
                        jsonGt = JsonConvert.SerializeObject(m_paraRef);
                        break;
                    default:
                        break;
                }
                // Files of other types are skipped before the writer opens, so their parameters
                // files are untouched.
                if (m_paraRef.cloudType != TCloudType.TPlaneCloudWeld2)
                {
                    continue;
                }
                using (System.IO.StreamWriter SW1 = new System.IO.StreamWriter(paraDataFilePath, false, Encoding.Default))
                {
                    SW1.WriteLine(jsonGt);
                    SW1.Close();
                }
            } // foreach (FileInfo file in files)

            lbCsvPath.Text = "运行结果保存路径：数据库gt更新完成!";

        }

        /// <summary>
        /// Writes a gt JSON marked need_success = false for each cloud that has no gt file. The
        /// holder's other members are whatever btnPcdData_Click last stored for that type, or
        /// defaults if it has not run. TFullCylinder and unknown types get an empty line.
        /// </summary>
        private void btnGenerateFailGT_Click(object sender, EventArgs e)
        {
            if (mDataSetRootPath.Length == 0)
            {
                TLogView.log(TLogLevel.ackError, "请先打开数据集");
                return;
            }

            // 获取数据集根目录
            string path = mDataSetRootPath;
            DirectoryInfo root = new DirectoryInfo(path);

            // 遍历数据文件
            FileInfo[] files = root.GetFiles("*.pcd");
            foreach (FileInfo file in files)
            {
                // 获取点云数据文件路径
                string pointsFilePath = path + file.Name;
                if (pointsFilePath.Contains("camOriPos"))
                {
                    continue;
                }

                // 读取参数文件
                string paraDataFilePath = pointsFilePath.Replace(".pcd", ".txt");
                if (!System.IO.File.Exists(paraDataFilePath))
                {
                    TLogView.log(TLogLevel.ackError, "参数txt文件不存在，无法读取参数");
                    continue;
                }
                System.IO.FileStream fsObj = new System.IO.FileStream(paraDataFilePath, System.IO.FileMode.Open);
                System.IO.StreamReader srObj = new System.IO.StreamReader(fsObj);
                //获取json字符串
                string json = srObj.ReadToEnd();
                mCurDebugObj = JObject.Parse(json);
                srObj.Close();
                fsObj.Close();

                // 参数赋值
                // 参数1：   种类
                mCurDebugType = TCloudType.TDoesNotExist;
                // Same key order as btnPcdData_Click. The type only selects which holder
                // serializeGtRes writes; no detection runs here.
                if (mCurDebugObj.ContainsKey("CloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["CloudType"].ToString());
                }
                else if (mCurDebugObj.ContainsKey("mCloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["mCloudType"].ToString());
                }
                else if (mCurDebugObj.ContainsKey("cloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse(mCurDebugObj["cloudType"].ToString());
                }
                else
                {
                    mCurDebugType = TCloudType.TDoesNotExist;
                }

                string jsonGt = "";
                // Serialized before the existence check but written only when the gt file is
                // missing, so existing gt files are never overwritten here.
                serializeGtRes(ref jsonGt, false);

                // 读取数据文件对应的gt文件
                string gtFilePath = pointsFilePath.Replace(".pcd", "-gt.txt");
                if (!System.IO.File.Exists(gtFilePath))
                {
                    System.IO.StreamWriter SW1 = new System.IO.StreamWriter(gtFilePath, false, Encoding.Default);
                    SW1.WriteLine(jsonGt);
                    SW1.Close();
                }
                else
                {
                    continue;
                }

            } // foreach (FileInfo file in files)

            TLogView.log(TLogLevel.ackInfo, "自动生成需要失败的gt文件完成");
        }

        // 界面控件
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnRunFullAlgo;
        private System.Windows.Forms.NumericUpDown nudErrorThreshold;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudFittingDistance;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudFittingPlaneRatio;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbDataSetTime;
        private System.Windows.Forms.Label lbSuccessRate;
        private System.Windows.Forms.Label lbCsvPath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOpenTestDataSet;
        private System.Windows.Forms.Button btnRunSinglePlan;
        private System.Windows.Forms.Button btnGenerateEmptyGT;
        private System.Windows.Forms.Button btnPcdData;
        private System.Windows.Forms.Button btnShowAllCloud;
        private System.Windows.Forms.Button btnPcdBinToASCII;
        private System.Windows.Forms.Button btnTest;
        /// <summary>
        /// Read by btnPcdData_Click and btnPcdData_old_Click: when checked, clouds are not shown
        /// for judging and every result is taken as Right.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSkipJudge;
        private System.Windows.Forms.Button btnSplitData;
        private System.Windows.Forms.Button btnOpenCopyDirTxt;
        private System.Windows.Forms.Button btnCopyData;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnUpdateGt;
        private System.Windows.Forms.Button btnUpdateCad;
        /// <summary>
        /// Read by btnCopyData_Click: when checked, listed files are moved instead of copied.
        /// </summary>
        private System.Windows.Forms.CheckBox chkMoveData;
        private System.Windows.Forms.Button btnGenerateFailGT;

        /// <summary>
        /// Disposes the designer's component container, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates and places the controls and attaches the Click and ValueChanged
        /// handlers. The constructor runs this first, then overrides the NumericUpDown ranges set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRunFullAlgo = new System.Windows.Forms.Button();
            this.nudErrorThreshold = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.nudFittingDistance = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudFittingPlaneRatio = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbCsvPath = new System.Windows.Forms.Label();
            this.lbDataSetTime = new System.Windows.Forms.Label();
            this.lbSuccessRate = new System.Windows.Forms.Label();
            this.btnOpenTestDataSet = new System.Windows.Forms.Button();
            this.btnRunSinglePlan = new System.Windows.Forms.Button();
            this.btnGenerateEmptyGT = new System.Windows.Forms.Button();
            this.btnPcdData = new System.Windows.Forms.Button();
            this.btnShowAllCloud = new System.Windows.Forms.Button();
            this.btnPcdBinToASCII = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.chkSkipJudge = new System.Windows.Forms.CheckBox();
            this.btnSplitData = new System.Windows.Forms.Button();
            this.btnOpenCopyDirTxt = new System.Windows.Forms.Button();
            this.btnCopyData = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnUpdateGt = new System.Windows.Forms.Button();
            this.btnUpdateCad = new System.Windows.Forms.Button();
            this.chkMoveData = new System.Windows.Forms.CheckBox();
            this.btnGenerateFailGT = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudErrorThreshold)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFittingDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFittingPlaneRatio)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRunFullAlgo
            // 
            this.btnRunFullAlgo.AutoSize = true;
            this.btnRunFullAlgo.Location = new System.Drawing.Point(15, 59);
            this.btnRunFullAlgo.Name = "btnRunFullAlgo";
            this.btnRunFullAlgo.Size = new System.Drawing.Size(100, 23);
            this.btnRunFullAlgo.TabIndex = 1;
            this.btnRunFullAlgo.Text = "运行完整算法";
            this.btnRunFullAlgo.UseVisualStyleBackColor = true;
            this.btnRunFullAlgo.Click += new System.EventHandler(this.btnRunFullAlgo_Click);
            // 
            // nudErrorThreshold
            // 
            this.nudErrorThreshold.Location = new System.Drawing.Point(118, 27);
            this.nudErrorThreshold.Name = "nudErrorThreshold";
            this.nudErrorThreshold.Size = new System.Drawing.Size(63, 21);
            this.nudErrorThreshold.TabIndex = 2;
            this.nudErrorThreshold.ValueChanged += new System.EventHandler(this.nudErrorThreshold_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.nudErrorThreshold);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(362, 66);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据集参数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "起点识别误差/mm";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.nudFittingDistance);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.nudFittingPlaneRatio);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(12, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(362, 75);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "算法参数";
            // 
            // nudFittingDistance
            // 
            this.nudFittingDistance.DecimalPlaces = 1;
            this.nudFittingDistance.Location = new System.Drawing.Point(99, 39);
            this.nudFittingDistance.Name = "nudFittingDistance";
            this.nudFittingDistance.Size = new System.Drawing.Size(63, 21);
            this.nudFittingDistance.TabIndex = 30;
            this.nudFittingDistance.ValueChanged += new System.EventHandler(this.nudFittingDistance_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(97, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 29;
            this.label7.Text = "平面拟合距离";
            // 
            // nudFittingPlaneRatio
            // 
            this.nudFittingPlaneRatio.DecimalPlaces = 2;
            this.nudFittingPlaneRatio.Location = new System.Drawing.Point(16, 39);
            this.nudFittingPlaneRatio.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFittingPlaneRatio.Name = "nudFittingPlaneRatio";
            this.nudFittingPlaneRatio.Size = new System.Drawing.Size(63, 21);
            this.nudFittingPlaneRatio.TabIndex = 26;
            this.nudFittingPlaneRatio.ValueChanged += new System.EventHandler(this.nudFittingPlaneRatio_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 25;
            this.label5.Text = "平面点数占比";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.lbDataSetTime);
            this.groupBox3.Controls.Add(this.lbSuccessRate);
            this.groupBox3.Location = new System.Drawing.Point(13, 161);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(361, 131);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "运行结果";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbCsvPath);
            this.panel1.Location = new System.Drawing.Point(15, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(340, 45);
            this.panel1.TabIndex = 3;
            // 
            // lbCsvPath
            // 
            this.lbCsvPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCsvPath.Location = new System.Drawing.Point(0, 0);
            this.lbCsvPath.Name = "lbCsvPath";
            this.lbCsvPath.Size = new System.Drawing.Size(340, 45);
            this.lbCsvPath.TabIndex = 2;
            this.lbCsvPath.Text = "运行结果保存路径";
            // 
            // lbDataSetTime
            // 
            this.lbDataSetTime.AutoSize = true;
            this.lbDataSetTime.Location = new System.Drawing.Point(13, 54);
            this.lbDataSetTime.Name = "lbDataSetTime";
            this.lbDataSetTime.Size = new System.Drawing.Size(89, 12);
            this.lbDataSetTime.TabIndex = 1;
            this.lbDataSetTime.Text = "数据集运行耗时";
            // 
            // lbSuccessRate
            // 
            this.lbSuccessRate.AutoSize = true;
            this.lbSuccessRate.Location = new System.Drawing.Point(13, 27);
            this.lbSuccessRate.Name = "lbSuccessRate";
            this.lbSuccessRate.Size = new System.Drawing.Size(77, 12);
            this.lbSuccessRate.TabIndex = 0;
            this.lbSuccessRate.Text = "识别成功个数";
            // 
            // btnOpenTestDataSet
            // 
            this.btnOpenTestDataSet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOpenTestDataSet.Location = new System.Drawing.Point(15, 20);
            this.btnOpenTestDataSet.Name = "btnOpenTestDataSet";
            this.btnOpenTestDataSet.Size = new System.Drawing.Size(100, 23);
            this.btnOpenTestDataSet.TabIndex = 6;
            this.btnOpenTestDataSet.Text = "打开数据集";
            this.btnOpenTestDataSet.UseVisualStyleBackColor = true;
            this.btnOpenTestDataSet.Click += new System.EventHandler(this.btnOpenTestDataSet_Click);
            // 
            // btnRunSinglePlan
            // 
            this.btnRunSinglePlan.Location = new System.Drawing.Point(132, 59);
            this.btnRunSinglePlan.Name = "btnRunSinglePlan";
            this.btnRunSinglePlan.Size = new System.Drawing.Size(100, 23);
            this.btnRunSinglePlan.TabIndex = 7;
            this.btnRunSinglePlan.Text = "运行单个算法";
            this.btnRunSinglePlan.UseVisualStyleBackColor = true;
            this.btnRunSinglePlan.Click += new System.EventHandler(this.btnRunSinglePlan_Click);
            // 
            // btnGenerateEmptyGT
            // 
            this.btnGenerateEmptyGT.Location = new System.Drawing.Point(16, 474);
            this.btnGenerateEmptyGT.Name = "btnGenerateEmptyGT";
            this.btnGenerateEmptyGT.Size = new System.Drawing.Size(99, 23);
            this.btnGenerateEmptyGT.TabIndex = 8;
            this.btnGenerateEmptyGT.Text = "自动生成空gt";
            this.btnGenerateEmptyGT.UseVisualStyleBackColor = true;
            this.btnGenerateEmptyGT.Click += new System.EventHandler(this.btnGenerateEmptyGT_Click);
            // 
            // btnPcdData
            // 
            this.btnPcdData.AutoSize = true;
            this.btnPcdData.Location = new System.Drawing.Point(132, 20);
            this.btnPcdData.Name = "btnPcdData";
            this.btnPcdData.Size = new System.Drawing.Size(100, 23);
            this.btnPcdData.TabIndex = 10;
            this.btnPcdData.Text = "数据库整理";
            this.btnPcdData.UseVisualStyleBackColor = true;
            this.btnPcdData.Click += new System.EventHandler(this.btnPcdData_Click);
            // 
            // btnShowAllCloud
            // 
            this.btnShowAllCloud.Location = new System.Drawing.Point(145, 412);
            this.btnShowAllCloud.Name = "btnShowAllCloud";
            this.btnShowAllCloud.Size = new System.Drawing.Size(100, 23);
            this.btnShowAllCloud.TabIndex = 11;
            this.btnShowAllCloud.Text = "显示所有点云";
            this.btnShowAllCloud.UseVisualStyleBackColor = true;
            this.btnShowAllCloud.Click += new System.EventHandler(this.btnShowAllCloud_Click);
            // 
            // btnPcdBinToASCII
            // 
            this.btnPcdBinToASCII.Location = new System.Drawing.Point(16, 412);
            this.btnPcdBinToASCII.Name = "btnPcdBinToASCII";
            this.btnPcdBinToASCII.Size = new System.Drawing.Size(99, 23);
            this.btnPcdBinToASCII.TabIndex = 12;
            this.btnPcdBinToASCII.Text = "pcdBin转ASCII";
            this.btnPcdBinToASCII.UseVisualStyleBackColor = true;
            this.btnPcdBinToASCII.Click += new System.EventHandler(this.btnPcdBinToASCII_Click);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(265, 503);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(92, 23);
            this.btnTest.TabIndex = 13;
            this.btnTest.Text = "测试";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // chkSkipJudge
            // 
            this.chkSkipJudge.AutoSize = true;
            this.chkSkipJudge.Location = new System.Drawing.Point(247, 24);
            this.chkSkipJudge.Name = "chkSkipJudge";
            this.chkSkipJudge.Size = new System.Drawing.Size(108, 16);
            this.chkSkipJudge.TabIndex = 14;
            this.chkSkipJudge.Text = "整理时跳过判断";
            this.chkSkipJudge.UseVisualStyleBackColor = true;
            // 
            // btnSplitData
            // 
            this.btnSplitData.Location = new System.Drawing.Point(265, 412);
            this.btnSplitData.Name = "btnSplitData";
            this.btnSplitData.Size = new System.Drawing.Size(92, 23);
            this.btnSplitData.TabIndex = 15;
            this.btnSplitData.Text = "拆分2/3平面";
            this.btnSplitData.UseVisualStyleBackColor = true;
            this.btnSplitData.Click += new System.EventHandler(this.btnSplitData_Click);
            // 
            // btnOpenCopyDirTxt
            // 
            this.btnOpenCopyDirTxt.Location = new System.Drawing.Point(16, 445);
            this.btnOpenCopyDirTxt.Name = "btnOpenCopyDirTxt";
            this.btnOpenCopyDirTxt.Size = new System.Drawing.Size(99, 23);
            this.btnOpenCopyDirTxt.TabIndex = 16;
            this.btnOpenCopyDirTxt.Text = "打开拷贝txt";
            this.btnOpenCopyDirTxt.UseVisualStyleBackColor = true;
            this.btnOpenCopyDirTxt.Click += new System.EventHandler(this.btnOpenCopyDirTxt_Click);
            // 
            // btnCopyData
            // 
            this.btnCopyData.Location = new System.Drawing.Point(145, 445);
            this.btnCopyData.Name = "btnCopyData";
            this.btnCopyData.Size = new System.Drawing.Size(100, 23);
            this.btnCopyData.TabIndex = 17;
            this.btnCopyData.Text = "按txt处理数据";
            this.btnCopyData.UseVisualStyleBackColor = true;
            this.btnCopyData.Click += new System.EventHandler(this.btnCopyData_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnOpenTestDataSet);
            this.groupBox4.Controls.Add(this.btnPcdData);
            this.groupBox4.Controls.Add(this.chkSkipJudge);
            this.groupBox4.Controls.Add(this.btnRunFullAlgo);
            this.groupBox4.Controls.Add(this.btnRunSinglePlan);
            this.groupBox4.Location = new System.Drawing.Point(13, 298);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(361, 100);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "核心功能";
            // 
            // btnUpdateGt
            // 
            this.btnUpdateGt.Location = new System.Drawing.Point(16, 503);
            this.btnUpdateGt.Name = "btnUpdateGt";
            this.btnUpdateGt.Size = new System.Drawing.Size(99, 23);
            this.btnUpdateGt.TabIndex = 19;
            this.btnUpdateGt.Text = "更新2/3平面gt";
            this.btnUpdateGt.UseVisualStyleBackColor = true;
            this.btnUpdateGt.Click += new System.EventHandler(this.btnUpdateGt_Click);
            // 
            // btnUpdateCad
            // 
            this.btnUpdateCad.Location = new System.Drawing.Point(145, 503);
            this.btnUpdateCad.Name = "btnUpdateCad";
            this.btnUpdateCad.Size = new System.Drawing.Size(103, 23);
            this.btnUpdateCad.TabIndex = 20;
            this.btnUpdateCad.Text = "更新2面cad信息";
            this.btnUpdateCad.UseVisualStyleBackColor = true;
            this.btnUpdateCad.Click += new System.EventHandler(this.btnUpdateCad_Click);
            // 
            // chkMoveData
            // 
            this.chkMoveData.AutoSize = true;
            this.chkMoveData.Location = new System.Drawing.Point(265, 449);
            this.chkMoveData.Name = "chkMoveData";
            this.chkMoveData.Size = new System.Drawing.Size(102, 16);
            this.chkMoveData.TabIndex = 21;
            this.chkMoveData.Text = "按txt剪切移动";
            this.chkMoveData.UseVisualStyleBackColor = true;
            // 
            // btnGenerateFailGT
            // 
            this.btnGenerateFailGT.Location = new System.Drawing.Point(145, 474);
            this.btnGenerateFailGT.Name = "btnGenerateFailGT";
            this.btnGenerateFailGT.Size = new System.Drawing.Size(99, 23);
            this.btnGenerateFailGT.TabIndex = 22;
            this.btnGenerateFailGT.Text = "自动生成失败gt";
            this.btnGenerateFailGT.UseVisualStyleBackColor = true;
            this.btnGenerateFailGT.Click += new System.EventHandler(this.btnGenerateFailGT_Click);
            // 
            // frmTestFlyDataSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 544);
            this.Controls.Add(this.btnGenerateFailGT);
            this.Controls.Add(this.chkMoveData);
            this.Controls.Add(this.btnUpdateCad);
            this.Controls.Add(this.btnUpdateGt);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btnCopyData);
            this.Controls.Add(this.btnOpenCopyDirTxt);
            this.Controls.Add(this.btnSplitData);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnPcdBinToASCII);
            this.Controls.Add(this.btnShowAllCloud);
            this.Controls.Add(this.btnGenerateEmptyGT);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmTestFlyDataSet";
            this.Text = "frmTestFlyDataSet";
            ((System.ComponentModel.ISupportInitialize)(this.nudErrorThreshold)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFittingDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFittingPlaneRatio)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
