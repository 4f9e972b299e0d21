/*
 * Sets scan and seam-detection parameters for one robot at a time and replays stored point clouds
 * through the native detection calls. showFrm loads the saved configuration into the controls and
 * puts a fresh point-cloud template into model slot 0; closing the form saves the controls back
 * and reselects the earlier model. Opening a .pcd loads the cloud and its sidecar files, and the
 * sidecar JSON sets mCurDebugType, mCurDebugObj, m_paraRef and mWeldId, which the detect buttons
 * read later. Every detection path calls startDetect, then detectCurCloud, then a getWeldSeam_*
 * getter for mCurRobotIdx, in that order. Choosing a folder switches btnDetect_Click into batch
 * mode over its subfolders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using ManageCpp;
using valreVo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvneTo
{
    public partial class frmGetPointCloudPara : Form
    {
        #region 接口
        /// <summary>
        /// Fills the robot selector, makes robot 0 current and hides the advanced controls. The
        /// timer is created here but not started.
        /// </summary>
        public frmGetPointCloudPara()
        {
            InitializeComponent();
            // AutoReset makes the timer fire repeatedly. Without a SynchronizingObject,
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
            getPointCloud_timer = new System.Timers.Timer();
            getPointCloud_timer.AutoReset = true;
            getPointCloud_timer.Elapsed += new System.Timers.ElapsedEventHandler((sender, e) => updateUI());

            // Adds one entry per device, numbered from 1 for display. With maxDeviceNum = 3 the
            // list holds entries 1 to 3 at indexes 0 to 2, and those indexes are the values
            // mCurRobotIdx takes.
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
                cbxRobotIdx.Items.Add(string.Format("机械臂{0}", i + 1));
            // With a single device, index 0 is the only choice, so the selector and its label are
            // hidden.
            if (Common.userConfig.maxDeviceNum == 1)
            {
                cbxRobotIdx.Visible = false;
                lbRobotIdx.Visible = false;
            }

            // Requires at least one item: if maxDeviceNum is 0, setting SelectedIndex to 0 throws
            // ArgumentOutOfRangeException. The assignment also raises SelectedIndexChanged, which
            // already sets mCurRobotIdx.
            cbxRobotIdx.SelectedIndex = 0;
            mCurRobotIdx = 0;
            //默认控件隐藏
            btnStartScan.Visible = false;
            // These controls and the four that showFrm hides make up the set that
            // lbCacheSize_MouseDown toggles. A control added to one list but not the other shows
            // up at the wrong time after a right-click.
            btnStopScan.Visible = false;
            rBAllWindow.Visible = false;
            rBTest.Visible = false;
            btnSavePara.Visible = false;
            chkCalcSegment.Visible = false;
            lbMinLen.Visible = false;
            lbMaxLen.Visible = false;
            numMinLen.Visible = false;
            numMaxLen.Visible = false;
            btnCloudDir.Visible = false;
            btnLoadCadBufData.Visible = false;
        }

        /// <summary>
        /// Passes the host a rectangle centred on the primary screen. For a 1920x1080 screen and a
        /// 379x628 form, integer division gives (1541/2, 452/2) = (770, 226).
        /// </summary>
        private void frmGetPointCloudPara_Load(object sender, EventArgs e)
        {
            baseFunc.embedWindowIntoHost(this.Handle, "点云扫描窗口", false, new Rectangle((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2, this.Width, this.Height), "MelriNex");
        }

        /// <summary>
        /// Order matters. The settings are saved first. The popup window is then closed on the main
        /// form's thread. Close then raises FormClosing, which saves again and reselects
        /// lastModelId.
        /// </summary>
        public void close()
        {
            saveconfig();
            // Control.Invoke runs the lambda on the thread that owns mainFrmRef and blocks until
            // it returns.
            Common.mainFrmRef.Invoke(new Action(() => Common.PointCloudRef.closePointCloudPopWindow()));
            Close();
        }

        /// <summary>
        /// Call this instead of Show so that the controls are filled from the saved configuration
        /// and model slot 0 is prepared before the form appears.
        /// </summary>
        public void showFrm()
        {
            loadConfig();
            // Raises rbNoWindow_CheckedChanged, which sets mPopWindowsMode to 0, but only if the
            // button was not already checked; CheckedChanged fires only when the state changes.
            rbNoWindow.Checked = true;
            chkFastAlg.Visible = false;
            lblImgTimeStampOffset.Visible = false;
            nudImgTimeStampOffset.Visible = false;
            ckbBoostFrameRate.Visible = false;

            // Must be read before slot 0 is overwritten and selected, because
            // frmPointCloud_FormClosing restores this id.
            lastModelId = Common.modelLibrary.getCurrentModelId();
            TWeldPosType tmpWeldPosType = TWeldPosType.wptDownHand;
            TWeldType tmpWeldType = TWeldType.wePointCloudWeld;
            // The template uses the point-cloud weld type and down-hand position. modifyAModel at
            // index 0 replaces whatever model slot 0 held before.
            mCurModelEdit = Common.modelLibrary.generateNewModelEdit(tmpWeldType, tmpWeldPosType);
            mCurModelEdit.modelName = "模板0--点云模板";
            Common.modelLibrary.modifyAModel(mCurModelEdit, 0);
            Common.modelLibrary.setCurrentModel(0);

            Show();
        }

        /// <summary>
        /// Copies stored values into the controls. NumericUpDown.Value throws
        /// ArgumentOutOfRangeException for values outside Minimum..Maximum, so the two settings
        /// that can drift are first clamped to the control limits, and the clamped value is also
        /// written back to userConfig.
        /// </summary>
        private void loadConfig()
        {
            try
            {
                //修改一下采集时最小距离间隔设定范围,防止边界出错
                if (Common.userConfig.collectPoint_distance < (double)numMinDis.Minimum)
                    Common.userConfig.collectPoint_distance = (double)numMinDis.Minimum;
                if (Common.userConfig.collectPoint_distance > (double)numMinDis.Maximum)
                    Common.userConfig.collectPoint_distance = (double)numMinDis.Maximum;

                // numSamplingSize allows 1 to 5, so a stored 8 becomes 5 and a stored 0 becomes 1.
                if (Common.userConfig.collectPoint_SamplingSize < (int)numSamplingSize.Minimum)
                    Common.userConfig.collectPoint_SamplingSize = (int)numSamplingSize.Minimum;
                if (Common.userConfig.collectPoint_SamplingSize > (int)numSamplingSize.Maximum)
                    Common.userConfig.collectPoint_SamplingSize = (int)numSamplingSize.Maximum;

                // The cache size (10 to 1000) and the following values are not clamped. An
                // out-of-range value throws and jumps to the catch, and every control after it
                // keeps its previous value.
                numCacheSize.Value = Common.userConfig.scanPointCloudCacheSize;
                numMinDis.Value = (decimal)Common.userConfig.collectPoint_distance;
                numSamplingSize.Value = (decimal)Common.userConfig.collectPoint_SamplingSize;
                // The Minimum and Maximum of numMinLen and numMaxLen are not set in the designer,
                // so the NumericUpDown defaults of 0 and 100 apply. Lengths outside that range end
                // up in the catch.
                numMinLen.Value = (decimal)Common.runningConfig.minSegmentLen;
                numMaxLen.Value = (decimal)Common.runningConfig.maxSegmentLen;
                chkCalcSegment.Checked = Common.runningConfig.needCalcSegmentPoints;

                //界面加载时间戳偏移并更新
                nudImgTimeStampOffset.Value = Common.userConfig.imgTimeStampOffset;
                ckbBoostFrameRate.Checked = Common.userConfig.isBoostFrameRate;
                chkFastAlg.Checked = Common.runningConfig.useFastAlg;
            }
            catch (Exception)
            {
                // Any exception in the block, including a range error, is only logged; the form
                // still opens.
                TLogView.log(TLogLevel.lvError, "loadConfig异常");
            }
        }

        /// <summary>
        /// Mirrors loadConfig: it writes the control values back to userConfig and runningConfig
        /// and applies the timestamp offset to the devices. The body contains no await, so it runs
        /// to the end before returning a completed Task, and callers that do not await it still see
        /// the settings written.
        /// </summary>
        private async Task saveconfig()
        {
            Common.userConfig.collectPoint_distance = (double)numMinDis.Value;
            Common.userConfig.collectPoint_SamplingSize = (int)numSamplingSize.Value;
            Common.userConfig.scanPointCloudCacheSize = (int)numCacheSize.Value;

            //image时间戳偏移量
            Common.userConfig.imgTimeStampOffset = (int)nudImgTimeStampOffset.Value;
            // The upper bound is exclusive, so maxDeviceNum = 2 sets devices 0 and 1. They may run
            // concurrently and in any order, and Parallel.For returns only after all of them
            // finish.
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
                Common.VisionSystem.setImgTimeStampOffset(Common.userConfig.imgTimeStampOffset, aRobotIdx));

            // Only the current robot gets the boost-frame-rate flag; the other robots keep
            // whatever they had.
            Common.userConfig.setBoostFrameRate(ckbBoostFrameRate.Checked, mCurRobotIdx);

            // Converts decimal to float, so values with more digits than float can hold are
            // rounded.
            Common.runningConfig.minSegmentLen = (float)numMinLen.Value;
            Common.runningConfig.maxSegmentLen = (float)numMaxLen.Value;
            Common.runningConfig.needCalcSegmentPoints = chkCalcSegment.Checked;
            
            Common.runningConfig.useFastAlg = chkFastAlg.Checked;
        }

        /// <summary>
        /// This is the timer's Elapsed target and runs on a thread-pool thread, so any control
        /// access added here must be marshalled with Invoke or BeginInvoke.
        /// </summary>
        private void updateUI()
        {
        }

        /// <summary>
        /// Runs on every close path, both close() and the window's own close button. If showFrm was
        /// never called, lastModelId is still 0.
        /// </summary>
        private void frmPointCloud_FormClosing(object sender, FormClosingEventArgs e)
        {
            saveconfig();
            Common.modelLibrary.setCurrentModel(lastModelId);
        }
        #endregion

        #region 接口

        #region 界面事件

        #region 按钮
        //打开显示点云
        private void btnOpenShowCloudPcd_Click(object sender, EventArgs e)
        {
            //弹窗提取点云Buf
            OpenFileDialog openFileDlg = new OpenFileDialog();
            // Picks the cloud to replay. Its sidecar files are found by swapping the extension in
            // the chosen path.
            openFileDlg.Title = "选择pcd点云!";
            openFileDlg.CheckFileExists = true;
            openFileDlg.InitialDirectory = Common.userConfig.pcdFilePath;
            openFileDlg.Filter = "点云文件(*.pcd)|*.pcd";
            // Cancelling leaves every field and the loaded cloud unchanged.
            if (!(openFileDlg.ShowDialog() == DialogResult.OK)) { return; }
            // Opening a single file switches off batch mode, so btnDetect_Click works on this
            // file's mCurDebugObj and not on mCloudDir.
            mIsDetectAll = false;
            // The folder is remembered as the start folder for this dialog and for the .buf
            // dialog.
            Common.userConfig.pcdFilePath = Path.GetDirectoryName(openFileDlg.FileName);
            string cloudFileName = openFileDlg.FileName;
            // The cloud is loaded for the current robot before any sidecar, so a missing sidecar
            // still leaves a cloud to show.
            Common.PointCloudRef.loadCloud(cloudFileName, mCurRobotIdx);

            // Replace changes every ".pcd" in the whole path, not only the extension. For
            // scans/part1.pcd the result is scans/part1.txt.
            string txt_FileName = cloudFileName.Replace(".pcd", ".txt");
            // A missing sidecar only logs. mCurDebugType, mCurDebugObj and m_paraRef then keep
            // their values from the previously opened file.
            if (!File.Exists(txt_FileName))
            {
                TLogView.log(TLogLevel.lvError, "txtFileName不存在，无法读取参数");
            }
            else
            {
                // The whole file is read as one JSON text. Text that is not valid JSON makes
                // JObject.Parse throw out of this handler.
                FileStream fileStream = new FileStream(txt_FileName, FileMode.Open);
                StreamReader streamReader = new StreamReader(fileStream);
                string jsonFile = streamReader.ReadToEnd();
                streamReader.Close();
                fileStream.Close();
                mCurDebugObj = JObject.Parse(jsonFile);

                //获取当前需要的识别查询参数
                mCurDebugType = (TCloudType)(-1);
                // The sidecar can take three forms. With "CloudType", the type is set and
                // getDetectParam runs, which for butt welds fills m_buttWeldPara and mWeldId. With
                // "mCloudType", only the type is set. With neither, the file is read as tracking
                // parameters for btnDetectWeld_Click. The earlier preset to -1 makes the detect
                // buttons match no case in that third form.
                if (mCurDebugObj.ContainsKey("CloudType"))//3、2平面 搭接 或者其它
                {
                    // The token's text is parsed as an int and cast to the enum; a JSON value of 5
                    // becomes (TCloudType)5.
                    mCurDebugType = (TCloudType)int.Parse((mCurDebugObj["CloudType"]).ToString());
                    getDetectParam(mCurDebugObj, mCurDebugType);
                }
                else if (mCurDebugObj.ContainsKey("mCloudType"))
                {
                    mCurDebugType = (TCloudType)int.Parse((mCurDebugObj["mCloudType"]).ToString());
                }
                else//循迹点云
                {
                    // DeserializeObject returns null for a JSON null, in which case reading weldId
                    // on the next line throws NullReferenceException.
                    m_paraRef = JsonConvert.DeserializeObject(jsonFile, typeof(TWeldModelParaRef)) as TWeldModelParaRef;
                    mWeldId = m_paraRef.weldId;
                }
                TLogView.log(TLogLevel.lvInfo, "飞行寻位前获取的参数:" + jsonFile);
            }

            // The camera origin poses sit in a second cloud file: scans/part1.pcd maps to
            // scans/part1-camOriPos.pcd.
            string camOriPos_FileName = cloudFileName.Replace(".pcd", "-camOriPos.pcd");
            if (!File.Exists(camOriPos_FileName))
            {
                TLogView.log(TLogLevel.lvError, "camOriPos不存在");
            }
            else
            {
                Common.PointCloudRef.loadCamOriPos(camOriPos_FileName, mCurRobotIdx);
            }

            // The flags already set on PointCloudRef decide which optional files are loaded: the
            // .obj mesh when model analysis or local registration is on, and the .buf data when
            // the CAD buffer option is on.
            bool isNeedModelAnalyse = Common.PointCloudRef.m3planeParaRef.mIsModelAnalyseOn;
            bool isNeedLocalRegistration = Common.PointCloudRef.m3planeParaRef.mIsLocalRegistrationOn;
            bool isNeedGetCadBufData = Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn;
            if (isNeedModelAnalyse || isNeedLocalRegistration)
            {
                string LoaclModelFile = cloudFileName.Replace(".pcd", ".obj");
                if (!File.Exists(LoaclModelFile))
                {
                    TLogView.log(TLogLevel.lvError, "localMeshModel不存在");
                }
                else
                {
                    bool isCScript = true;
                    Common.PointCloudRef.loadLocalMeshModel(LoaclModelFile, isCScript, mCurRobotIdx);
                }
            }
            if (isNeedGetCadBufData)
            {
                string cadBufFileName = cloudFileName.Replace(".pcd", ".buf");
                if (!File.Exists(cadBufFileName))
                {
                    TLogView.log(TLogLevel.lvError, "cad buf文件不存在");
                }
                else
                {
                    // Uses the mWeldId set from this file's sidecar just above. If the sidecar
                    // gave no weld id, the previous value (0 at first) is passed.
                    Common.PointCloudRef.loadCadBufAllData(cadBufFileName, mWeldId, mCurRobotIdx);
                }
            }
            // Shown last so the scene includes everything loaded above.
            Common.PointCloudRef.showSceneCloud(mCurRobotIdx);
        }

        /// <summary>
        /// Loads a .buf file on its own, with the weld id from the last sidecar read. Unlike the
        /// .pcd dialog, this one does not update pcdFilePath.
        /// </summary>
        private void btnLoadCadBufData_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Title = "选择通用格式buf文件!";
            openFileDlg.CheckFileExists = true;
            openFileDlg.InitialDirectory = Common.userConfig.pcdFilePath;
            openFileDlg.Filter = "通用格式文件(*.buf)|*.buf";
            if (!(openFileDlg.ShowDialog() == DialogResult.OK)) { return; }
            string cadBufFileName = openFileDlg.FileName;

            Common.PointCloudRef.loadCadBufAllData(cadBufFileName, mWeldId, mCurRobotIdx);
        }

        /// <summary>
        /// 识别调试获取状态查询参数
        /// </summary>
        /// <param name="aJsonStr"></param>
        /// <param name="mCurDebugType"></param>
        /// <returns></returns>
        private bool getDetectParam(JObject aJsonStr, TCloudType mCurDebugType)
        {
            // Only the butt-weld case does any work here. The other cloud types are parsed when
            // btnDetect_Click runs. The method returns true on every path.
            switch (mCurDebugType)
            {
                case TCloudType.ctSinglePlane:
                    {
                        break;
                    }
                case TCloudType.ctDoublePlane:
                    break;
                case TCloudType.ctRunway:
                    break;
                case TCloudType.ctCylinder2Plane:
                    break;
                case TCloudType.ctIntersectingCylinders:
                    break;
                case TCloudType.ctArbitraryCurves:
                    break;
                case TCloudType.ctButtCloudWeld:
                    {
                        // Must run before the .buf load in btnOpenShowCloudPcd_Click, because that
                        // load reads the mWeldId copied here.
                        getButtDetectParam(mCurDebugObj);
                        mWeldId = m_buttWeldPara.weldId;
                        break;
                    }
                case TCloudType.ctStepPlane:
                {
                    break;
                }
                case TCloudType.ctCutoffCylinder:
                {
                    break;
                }
                case TCloudType.ctFullCylinder:
                {
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills the shared m_buttWeldPara from the sidecar JSON. WeldId, GrooveWidth and
        /// WeldFaceVec are optional. ButtJointType defaults to flat. CadWeldParam is required.
        /// Fields are written as they are read, so a false return leaves m_buttWeldPara partly
        /// updated and keeps older values where keys were missing.
        /// </summary>
        private bool getButtDetectParam(JObject aJsonStr)
        {
            m_buttWeldPara.mIsCadBufDataOn = Common.PointCloudRef.mGeneralParamRef.mIsCadBufDataOn;

            if (aJsonStr.ContainsKey("WeldId"))
            {
                // The token's text is parsed as a long. Without the key, the weldId from an
                // earlier call stays.
                m_buttWeldPara.weldId = long.Parse((aJsonStr["WeldId"]).ToString());
            }
            else
            {
                TLogView.log(TLogLevel.lvInfo, "通用数据格式-不存在WeldId");
            }
            if (aJsonStr.ContainsKey("GrooveWidth"))
            {
                m_buttWeldPara.mGrooveWidth = (double)aJsonStr["GrooveWidth"];
            }
            else
            {
                TLogView.log(TLogLevel.lvInfo, "未收到图纸焊缝宽度信息");
            }

            if (aJsonStr.ContainsKey("WeldFaceVec"))
            {
                JArray cylinderVecStr = (JArray)aJsonStr["WeldFaceVec"];
                // A vector that does not have exactly 3 entries ends parsing with false before any
                // component is written, so the old projectFaceVec stays.
                if (!(cylinderVecStr.Count() == 3))
                {
                    TLogView.log(TLogLevel.lvError, "WeldFaceVec个数不为3");
                    return false;
                }
                m_buttWeldPara.projectFaceVec.x = (double)cylinderVecStr[0];
                m_buttWeldPara.projectFaceVec.y = (double)cylinderVecStr[1];
                m_buttWeldPara.projectFaceVec.z = (double)cylinderVecStr[2];
            }
            if (aJsonStr.ContainsKey("ButtJointType"))
            {
                // string.Format gives the token's text, so a JSON 2 is parsed as 2 and cast to the
                // enum. Text that is not an integer throws FormatException.
                m_buttWeldPara.mButtJointType = (TButtJointTypeRef)int.Parse(string.Format("{0}",aJsonStr["ButtJointType"]));
            }
            else
            {
                m_buttWeldPara.mButtJointType = TButtJointTypeRef.bjtFlat;
            }

            // The list is reset on every call, so repeated cycles or batch files do not add to
            // earlier weld lines. It is reset before the CadWeldParam check, so it stays empty
            // when that key is missing.
            m_buttWeldPara.referWeldLine = new List<Point6D> { };
            if (aJsonStr.ContainsKey("CadWeldParam"))
            {
                JArray jArray = (JArray)aJsonStr["CadWeldParam"];
                for (int i = 0; i < jArray.Count; i++)
                {
                    // Each element must be an object whose "Param" array has at least six numbers,
                    // read in the order x, y, z, rx, ry, rz. A shorter array throws
                    // ArgumentOutOfRangeException.
                    JArray param = (JArray)jArray[i]["Param"];
                    Point6D tPoint = new Point6D();
                    tPoint.x = (double)param[0];
                    tPoint.y = (double)param[1];
                    tPoint.z = (double)param[2];
                    tPoint.rx = (double)param[3];
                    tPoint.ry = (double)param[4];
                    tPoint.rz = (double)param[5];
                    m_buttWeldPara.referWeldLine.Add(tPoint);
                }
            }
            else
            {
                return false;
            }

            // The tolerances are copied from userConfig on each successful parse, so a changed
            // setting applies from the next detection on.
            m_buttWeldPara.mMaxAgBias2CadWeld = Common.userConfig.mMaxAgBias2CadWeld;
            m_buttWeldPara.mMaxLineSegLen2CadWeld = Common.userConfig.mMaxLineSegLen2CadWeld;
            m_buttWeldPara.mMaxStartPtBias2CadWeld = Common.userConfig.mMaxStartPtBias2CadWeld;
            m_buttWeldPara.mNeedShow = true;
            return true;
        }

        /// <summary>
        /// Builds a local parameter object from "GeomInfo" and runs a detection on it. Each of the
        /// six vectors is optional, but a vector that is present must have exactly 3 entries or the
        /// method returns false before detecting. Without "GeomInfo", detection still runs on
        /// default-constructed parameters.
        /// </summary>
        private bool getCylinder2PlaneDetectParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始识别十字网架圆柱");
            TCylinder2PlaneDetectParamRef cylinder2PlaneDetectParamRef = new TCylinder2PlaneDetectParamRef();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomObj = (JObject)aJsonStr["GeomInfo"];
                if (geomObj.ContainsKey("SidePlaneVec"))
                {
                    JArray cyliderVecStr = (JArray)geomObj["SidePlaneVec"];
                    if (!(cyliderVecStr.Count() == 3))
                    {
                        TLogView.log(TLogLevel.lvError, "SidePlaneVec个数不为3");
                        return false;
                    }
                    cylinder2PlaneDetectParamRef.sidePlaneVec_cad.x = (double)cyliderVecStr[0];
                    cylinder2PlaneDetectParamRef.sidePlaneVec_cad.y = (double)cyliderVecStr[1];
                    cylinder2PlaneDetectParamRef.sidePlaneVec_cad.z = (double)cyliderVecStr[2];
                }
                if (geomObj.ContainsKey("BottomPlaneVec"))
                {
                    JArray cyliderVecStr = (JArray)geomObj["BottomPlaneVec"];
                    if (!(cyliderVecStr.Count() == 3))
                    {
                        TLogView.log(TLogLevel.lvError, "BottomPlaneVec个数不为3");
                        return false;
                    }
                    cylinder2PlaneDetectParamRef.bottomPlaneVec_cad.x = (double)cyliderVecStr[0];
                    cylinder2PlaneDetectParamRef.bottomPlaneVec_cad.y = (double)cyliderVecStr[1];
                    cylinder2PlaneDetectParamRef.bottomPlaneVec_cad.z = (double)cyliderVecStr[2];
                }
                if (geomObj.ContainsKey("IntersectionPoint"))
                {
                    JArray cyliderVecStr = (JArray)geomObj["IntersectionPoint"];
                    if (!(cyliderVecStr.Count() == 3))
                    {
                        TLogView.log(TLogLevel.lvError, "IntersectionPoint个数不为3");
                        return false;
                    }
                    cylinder2PlaneDetectParamRef.intersectionPoint_cad.x = (double)cyliderVecStr[0];
                    cylinder2PlaneDetectParamRef.intersectionPoint_cad.y = (double)cyliderVecStr[1];
                    cylinder2PlaneDetectParamRef.intersectionPoint_cad.z = (double)cyliderVecStr[2];
                }
                if (geomObj.ContainsKey("SideWeldLineEndPos"))
                {
                    JArray cyliderVecStr = (JArray)geomObj["SideWeldLineEndPos"];
                    if (!(cyliderVecStr.Count() == 3))
                    {
                        TLogView.log(TLogLevel.lvError, "SideWeldLineEndPos个数不为3");
                        return false;
                    }
                    cylinder2PlaneDetectParamRef.SideWeldLineEndPos_cad.x = (double)cyliderVecStr[0];
                    cylinder2PlaneDetectParamRef.SideWeldLineEndPos_cad.y = (double)cyliderVecStr[1];
                    cylinder2PlaneDetectParamRef.SideWeldLineEndPos_cad.z = (double)cyliderVecStr[2];
                }
                if (geomObj.ContainsKey("BottomWeldLineEndPos"))
                {
                    JArray cyliderVecStr = (JArray)geomObj["BottomWeldLineEndPos"];
                    if (!(cyliderVecStr.Count() == 3))
                    {
                        TLogView.log(TLogLevel.lvError, "BottomWeldLineEndPos个数不为3");
                        return false;
                    }
                    cylinder2PlaneDetectParamRef.BottomWeldLineEndPos_cad.x = (double)cyliderVecStr[0];
                    cylinder2PlaneDetectParamRef.BottomWeldLineEndPos_cad.y = (double)cyliderVecStr[1];
                    cylinder2PlaneDetectParamRef.BottomWeldLineEndPos_cad.z = (double)cyliderVecStr[2];
                }
                if (geomObj.ContainsKey("CircleCenter"))
                {
                    JArray cyliderVecStr = (JArray)geomObj["CircleCenter"];
                    if (!(cyliderVecStr.Count() == 3))
                    {
                        TLogView.log(TLogLevel.lvError, "CircleCenter个数不为3");
                        return false;
                    }
                    cylinder2PlaneDetectParamRef.circleCenter_cad.x = (double)cyliderVecStr[0];
                    cylinder2PlaneDetectParamRef.circleCenter_cad.y = (double)cyliderVecStr[1];
                    cylinder2PlaneDetectParamRef.circleCenter_cad.z = (double)cyliderVecStr[2];
                }
                // Required whenever GeomInfo is present: the JObject indexer returns null for a
                // missing key, so ToString then throws NullReferenceException.
                cylinder2PlaneDetectParamRef.circleR_cad = float.Parse(geomObj["CircleR"].ToString());
            }

            cylinder2PlaneDetectParamRef.mNeedShow = true;
            // startDetect hands over the parameters, detectCurCloud runs on the cloud last loaded
            // for this robot, and the getter then collects the seam. The later methods use the
            // same order.
            Common.PointCloudRef.startDetect(cylinder2PlaneDetectParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TCylinder2PlaneDetectResRef result = Common.PointCloudRef.getWeldSeam_Cylinder2Plane(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Stricter than the cylinder-plane parser: GeomInfo, the three vectors and CircleR are all
        /// required, and any failure returns before startDetect, so no detection runs.
        /// </summary>
        private bool getRunWayParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始识别跑道圆弧");
            TRunWayDetectParam runWayDetectParamRef = new TRunWayDetectParam();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomObj = (JObject)aJsonStr["GeomInfo"];
                // Point3D is a value type, so the field is passed by ref for getPoint3DFromJson to
                // write into it directly; passed by value, only a copy would change.
                if (!getPoint3DFromJson(geomObj, "BottomPlaneVec", ref (runWayDetectParamRef.bottomPlaneVec_cad))) { return false; }
                if (!getPoint3DFromJson(geomObj, "IntersectionPoint", ref (runWayDetectParamRef.tangentPoint_cad))) { return false; }
                if (!getPoint3DFromJson(geomObj, "CircleCenter", ref (runWayDetectParamRef.circleCenter_cad))) { return false; }
                if (geomObj.ContainsKey("CircleR"))
                {
                    runWayDetectParamRef.circleR_cad = float.Parse(geomObj["CircleR"].ToString());
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            runWayDetectParamRef.mNeedShow = true;
            Common.PointCloudRef.startDetect(runWayDetectParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TRunWayDetectRes_Csharp result = Common.PointCloudRef.getWeldSeam_Runway(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Requires GeomInfo, ProjectFaceVec, ControlPnts and ModelType. CircleCenter, CircleR and
        /// Thickness are optional. The local-registration switch comes from userConfig, not from
        /// the file.
        /// </summary>
        private bool getArbitraryCurveParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始识别通用寻位");
            TArbitraryCurvesParamRef arbitraryCurvesParamRef = new TArbitraryCurvesParamRef();
            arbitraryCurvesParamRef.isLocalRegistrationOn = Common.userConfig.mIsScanLocalRegistrationOn;
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomObj = (JObject)aJsonStr["GeomInfo"];
                if (geomObj.ContainsKey("ProjectFaceVec"))
                {
                    // This array is indexed without a length check, so fewer than three entries
                    // throws ArgumentOutOfRangeException.
                    JArray vecStr = (JArray)geomObj["ProjectFaceVec"];
                    arbitraryCurvesParamRef.projectFaceVec.x = (double)vecStr[0];
                    arbitraryCurvesParamRef.projectFaceVec.y = (double)vecStr[1];
                    arbitraryCurvesParamRef.projectFaceVec.z = (double)vecStr[2];
                    arbitraryCurvesParamRef.needProjected = true;
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字ProjectFaceVec！");
                    return false;
                }
                // The result is not checked, so a missing CircleCenter is only logged and the
                // default centre is used.
                getPoint3DFromJson(geomObj, "CircleCenter", ref (arbitraryCurvesParamRef.circleCenter));
                if (geomObj.ContainsKey("ControlPnts"))
                {
                    arbitraryCurvesParamRef.mControlPts = new List<Point3D>();
                    JArray controlArray = (JArray)geomObj["ControlPnts"];
                    // Points keep their file order. One malformed point stops the whole detection:
                    // with [[0,0,0],[1,2]], index 1 has two entries and the method returns false.
                    for(int i = 0; i < controlArray.Count; i++)
                    {
                        Point3D tmpPoint = new Point3D();
                        if (!(controlArray[i].Count() == 3))
                        {
                            TLogView.log(TLogLevel.lvError, "关键字ControlPos第" + i.ToString() + "个点个数不为3");
                            return false;
                        }
                        tmpPoint.x = (double)controlArray[i][0];
                        tmpPoint.y = (double)controlArray[i][1];
                        tmpPoint.z = (double)controlArray[i][2];
                        arbitraryCurvesParamRef.mControlPts.Add(tmpPoint);
                    }
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字ControlPnts！");
                    return false;
                }
                if (geomObj.ContainsKey("CircleR"))
                {
                    // Newtonsoft's explicit conversion reads the token as a number; the key is
                    // optional, and without it circleR keeps its default.
                    arbitraryCurvesParamRef.circleR = (float)geomObj["CircleR"];
                }
                if (geomObj.ContainsKey("ModelType"))
                {
                    arbitraryCurvesParamRef.mModelType = (int)geomObj["ModelType"];
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字ModelType！");
                    return false;
                }
                if (geomObj.ContainsKey("Thickness"))
                {
                    arbitraryCurvesParamRef.thickness = (float)geomObj["Thickness"];
                }
            }
            else
            {
                TLogView.log(TLogLevel.lvError, "缺少关键字GeomInfo！");
                return false;
            }

            arbitraryCurvesParamRef.mNeedShow = true;
            Common.PointCloudRef.startDetect(arbitraryCurvesParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TCloudDetectRes_ArbitraryCurvesRef result = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Reuses the arbitrary-curve parameters and result getter. BottomPlaneVec becomes
        /// projectFaceVec and IntersectionPoint becomes the only control point. Apart from the log
        /// text, it differs from getFullCylinderParam only in the fixed mModelType of 3 instead of
        /// 0.
        /// </summary>
        private bool getCutoffCylinderParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始识别截断圆弧寻位");
            TArbitraryCurvesParamRef arbitraryCurvesParamRef = new TArbitraryCurvesParamRef();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomObj = (JObject)aJsonStr["GeomInfo"];
                if (!getPoint3DFromJson(geomObj, "BottomPlaneVec", ref (arbitraryCurvesParamRef.projectFaceVec))) { return false; }
                if (!getPoint3DFromJson(geomObj, "CircleCenter", ref (arbitraryCurvesParamRef.circleCenter))) { return false; }
                if (geomObj.ContainsKey("IntersectionPoint"))
                {
                    arbitraryCurvesParamRef.mControlPts = new List<Point3D>();
                    JArray vecStr = (JArray)geomObj["IntersectionPoint"];
                    // IntersectionPoint is indexed without a length check; fewer than three
                    // entries throws.
                    Point3D point3D = new Point3D { x = (double)vecStr[0], y = (double)vecStr[1], z = (double)vecStr[2] };
                    arbitraryCurvesParamRef.mControlPts.Add(point3D);
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字IntersectionPoint！");
                    return false;
                }
                if (geomObj.ContainsKey("CircleR"))
                {
                    arbitraryCurvesParamRef.circleR = (float)geomObj["CircleR"];
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字CircleR！");
                    return false;
                }
                arbitraryCurvesParamRef.mModelType = 3;
            }
            else
            {
                TLogView.log(TLogLevel.lvError, "缺少关键字GeomInfo！");
                return false;
            }

            arbitraryCurvesParamRef.mNeedShow = true;
            Common.PointCloudRef.startDetect(arbitraryCurvesParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TCloudDetectRes_ArbitraryCurvesRef result = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Same steps as getCutoffCylinderParam, with mModelType set to 0.
        /// </summary>
        private bool getFullCylinderParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始识别整圆圆弧寻位");
            TArbitraryCurvesParamRef arbitraryCurvesParamRef = new TArbitraryCurvesParamRef();
            if (aJsonStr.ContainsKey("GeomInfo"))
            {
                JObject geomObj = (JObject)aJsonStr["GeomInfo"];
                if (!getPoint3DFromJson(geomObj, "BottomPlaneVec", ref (arbitraryCurvesParamRef.projectFaceVec))) { return false; }
                if (!getPoint3DFromJson(geomObj, "CircleCenter", ref (arbitraryCurvesParamRef.circleCenter))) { return false; }
                if (geomObj.ContainsKey("IntersectionPoint"))
                {
                    arbitraryCurvesParamRef.mControlPts = new List<Point3D>();
                    JArray vecStr = (JArray)geomObj["IntersectionPoint"];
                    Point3D point3D = new Point3D { x = (double)vecStr[0], y = (double)vecStr[1], z = (double)vecStr[2] };
                    arbitraryCurvesParamRef.mControlPts.Add(point3D);
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字IntersectionPoint！");
                    return false;
                }
                if (geomObj.ContainsKey("CircleR"))
                {
                    arbitraryCurvesParamRef.circleR = (float)geomObj["CircleR"];
                }
                else
                {
                    TLogView.log(TLogLevel.lvError, "缺少关键字CircleR！");
                    return false;
                }
                arbitraryCurvesParamRef.mModelType =0;
            }
            else
            {
                TLogView.log(TLogLevel.lvError, "缺少关键字GeomInfo！");
                return false;
            }

            arbitraryCurvesParamRef.mNeedShow = true;
            Common.PointCloudRef.startDetect(arbitraryCurvesParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TCloudDetectRes_ArbitraryCurvesRef result = Common.PointCloudRef.getWeldSeam_ArbitraryCurves(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Unlike the other parsers, this one reads its keys from the top level of the JSON, not
        /// from GeomInfo. Both axis vectors are required. A missing CircleR1 or CircleR2 gives a
        /// null token and throws on ToString.
        /// </summary>
        private bool get2CylinderParam(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始识别相贯圆柱（一）寻位");
            TIntersectingCylindersParamRef intersectingCylindersParamRef = new TIntersectingCylindersParamRef();

            if (!(getPoint3DFromJson(aJsonStr, "CyclinderVec1", ref (intersectingCylindersParamRef.cylinder1Vec_cad)))) { return false; }
            if (!(getPoint3DFromJson(aJsonStr, "CyclinderVec2", ref (intersectingCylindersParamRef.cylinder2Vec_cad)))) { return false; }

            intersectingCylindersParamRef.cylinder1R_cad = float.Parse(aJsonStr["CircleR1"].ToString());
            intersectingCylindersParamRef.cylinder2R_cad = float.Parse(aJsonStr["CircleR2"].ToString());
            intersectingCylindersParamRef.mNeedShow = true;
            Common.PointCloudRef.startDetect(intersectingCylindersParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TIntersectingCylindersResRef result = Common.PointCloudRef.getWeldSeam_2Cylinder(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Deserializes the whole sidecar into the registration parameters, which replaces the
        /// instance created just above. The score threshold is then overwritten from userConfig, so
        /// any score in the file is ignored.
        /// </summary>
        private bool getRegistParaAndDetect(JObject aJsonStr)
        {
            TLogView.log(TLogLevel.lvInfo, "调试: 开始配准识别");
            TRegistDetectParamRef registDetectParamRef = new TRegistDetectParamRef();
            registDetectParamRef = JsonConvert.DeserializeObject(aJsonStr.ToString(), typeof(TRegistDetectParamRef)) as TRegistDetectParamRef;
            registDetectParamRef.mResScore = Common.userConfig.mRegistDetectScore;
            Common.PointCloudRef.startDetect(registDetectParamRef, mCurRobotIdx);
            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
            TRegistDetectRes resultRef = Common.PointCloudRef.getWeldSeam_regist(mCurRobotIdx);
            return true;
        }

        /// <summary>
        /// Copies a three-number JSON array into aPoint: {"CircleCenter":[1,2,3]} gives x=1, y=2,
        /// z=3. On a missing key or a wrong count it logs and returns false without touching
        /// aPoint. A value that is not an array throws InvalidCastException on the cast.
        /// </summary>
        private bool getPoint3DFromJson(JObject aJson,string aKey,ref Point3D aPoint)
        {
            if (!aJson.ContainsKey(aKey))
            {
                TLogView.log(TLogLevel.lvError, "不存在关键字" + aKey);
                return false;
            }
            JArray tmpArray = (JArray)aJson[aKey];
            if (!(tmpArray.Count() == 3))
            {
                TLogView.log(TLogLevel.lvError, "关键字" + aKey + "个数不为3");
                return false;
            }
            aPoint.x = (double)tmpArray[0];
            aPoint.y = (double)tmpArray[1];
            aPoint.z = (double)tmpArray[2];
            return true;
        }

        /// <summary>
        /// Replays tracking detection with m_paraRef, which is filled from a sidecar that has no
        /// CloudType or mCloudType key, or is default-constructed if no such file was opened. Each
        /// cycle reruns the full start, detect and getter sequence on the same loaded cloud. For
        /// unsupported types, start and detect still run before the message is logged.
        /// </summary>
        private void btnDetectWeld_Click(object sender, EventArgs e)
        {

            int cycleNum = (int)nudCycleNum.Value;
            for (int i = 0; i < cycleNum; i++)
            {
                // The count is logged from 1, so nudCycleNum = 3 logs 1, 2 and 3.
                TLogView.log(TLogLevel.lvInfo, "循环次数：" + (i + 1));
                Common.PointCloudRef.startDetect(m_paraRef, mCurRobotIdx);
                Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                switch (m_paraRef.cloudType)
                {
                    case TCloudType.ctSinglePlane:
                    {
                        Common.PointCloudRef.getWeldSeam_3Plane(mCurRobotIdx);
                        break;
                    }
                    case TCloudType.ctDoublePlane:
                        Common.PointCloudRef.getWeldSeam_2Plane(mCurRobotIdx);
                        break;
                    case TCloudType.ctStepPlane:
                        Common.PointCloudRef.getWeldSeam_stepPlane(mCurRobotIdx);
                        break;
                    default:
                        TLogView.log(TLogLevel.lvInfo, "此按钮只支持飞行3/2平面以及搭接");
                        break;
                }
            }                
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected; the previous robot then stays current.
        /// Changing robot does not reload any cloud.
        /// </summary>
        private void cbxRobotIdx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxRobotIdx.SelectedIndex > -1)
            {
                mCurRobotIdx = cbxRobotIdx.SelectedIndex;
            }
        }

        /// <summary>
        /// Disabling the button blocks repeat clicks during the save; because saveconfig completes
        /// synchronously, the button comes back right after the save.
        /// </summary>
        private async void btnSavePara_Click(object sender, EventArgs e)
        {
            btnSavePara.Enabled = false;//使保存参数按键失去响应，避免连续触发
            await saveconfig();
            btnSavePara.Enabled = true;
        }

        /// <summary>
        /// Turns on the laser for the current robot, using that robot's port, frequency and duty
        /// cycle from the per-robot config arrays, then starts collecting. The scan settings come
        /// from Common's configuration, not from the controls, so edits made in the form take
        /// effect only after Save or close.
        /// </summary>
        private void btnStartScan_Click(object sender, EventArgs e)
        {
            //打开激光输出
            TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[mCurRobotIdx], (int)Common.userConfig.laserFrequency[mCurRobotIdx], (int)Common.userConfig.laserDutyCycle[mCurRobotIdx], mCurRobotIdx);
            // Copies the buffer size, row down-sampling and minimum move distance from userConfig.
            // The segment limits and fast-algorithm flag come from runningConfig.
            TScanPointCloudRef tScanPointCloudRef = new TScanPointCloudRef();
            tScanPointCloudRef.mMaxBuffSize = Common.userConfig.scanPointCloudCacheSize;
            tScanPointCloudRef.mRowsDownSamplingSize = Common.userConfig.collectPoint_SamplingSize;
            tScanPointCloudRef.mMinRobotMoveDis = (float)Common.userConfig.collectPoint_distance;

            tScanPointCloudRef.mNeedCalcSegmentEndPoint = Common.runningConfig.needCalcSegmentPoints;
            tScanPointCloudRef.mMaxSegmentLen = Common.runningConfig.maxSegmentLen;
            tScanPointCloudRef.mMinSegmentLen = Common.runningConfig.minSegmentLen;

            tScanPointCloudRef.mNeeedDetectWeld = true;
            tScanPointCloudRef.mScanWeldType = TWeldTypeRef.weArcWeld;
            tScanPointCloudRef.mUseFastAlg = Common.runningConfig.useFastAlg;
            Common.PointCloudRef.beginCollectCloud(tScanPointCloudRef, mCurRobotIdx);
        }

        /// <summary>
        /// Reverses btnStartScan_Click: cloud collection stops first, then the laser is switched
        /// off.
        /// </summary>
        private void btnStopScan_Click(object sender, EventArgs e)
        {
            Common.PointCloudRef.stopCollectCloud(mCurRobotIdx, true, true);
            //关闭激光强度
            TLaserSystemRef.closeDeviceLaser(mCurRobotIdx);
        }

        /// <summary>
        /// A right-click on the cache-size label flips each advanced control on its own. Because
        /// they all start hidden, the first right-click shows them all and the next hides them
        /// again.
        /// </summary>
        private void lbCacheSize_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                btnStartScan.Visible = !btnStartScan.Visible;
                btnStopScan.Visible = !btnStopScan.Visible;
                rBAllWindow.Visible = !rBAllWindow.Visible;
                rBTest.Visible = !rBTest.Visible;
                btnSavePara.Visible = !btnSavePara.Visible;
                chkCalcSegment.Visible = !chkCalcSegment.Visible;
                lbMinLen.Visible = !lbMinLen.Visible;
                lbMaxLen.Visible = !lbMaxLen.Visible;
                numMinLen.Visible = !numMinLen.Visible;
                numMaxLen.Visible = !numMaxLen.Visible;
                chkFastAlg.Visible = !chkFastAlg.Visible;
                lblImgTimeStampOffset.Visible = !lblImgTimeStampOffset.Visible;
                nudImgTimeStampOffset.Visible = !nudImgTimeStampOffset.Visible;
                ckbBoostFrameRate.Visible = !ckbBoostFrameRate.Visible;
                btnCloudDir.Visible = !btnCloudDir.Visible;
                btnLoadCadBufData.Visible = !btnLoadCadBufData.Visible;
            }
        }        

        /// <summary>
        /// Treats the point as homogeneous with d = 1 so the matrix's translation applies, then
        /// keeps x, y and z and drops d with no perspective divide.
        /// </summary>
        private Point3D transformPoint3D(Matrix4D aMatrix, Point3D aPoint)
        {
            Point4D tPoint4D;
            tPoint4D.x = aPoint.x;
            tPoint4D.y = aPoint.y;
            tPoint4D.z = aPoint.z;
            tPoint4D.d = 1;
            tPoint4D = Matrix4D.dotPt(aMatrix, tPoint4D);
            Point3D result;
            result.x = tPoint4D.x;
            result.y = tPoint4D.y;
            result.z = tPoint4D.z;
            return result;
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            Point4D p1;
            p1.x=1;
            p1.y = 1;
            p1.z = 1;
            p1.d = 1;
            // Point4D is a value type, so this assignment copies it: p4.d becomes 123 while p1.d
            // stays 1.
            Point4D p4 = p1;
            p4.d = 123;
            Console.WriteLine(Point4D.dot(p1, p4));

            Point4D p2 = new Point4D(1,2,3,4);
            Matrix4D matrix1 = new Matrix4D(p2, p2, p2, p2);
            Console.WriteLine("m1.colD.x=" + matrix1.colD.x);
            Matrix4D matrix2 = new Matrix4D(p1, p2, p1, p1);
            p2 = Matrix4D.dotPt(matrix2, p2);
            Console.WriteLine("pt.x=" + p2.x);
            Console.WriteLine("pt.y=" + p2.y);

            Point3D point3D = new Point3D(1, 1, 1);
            point3D = transformPoint3D(matrix2, point3D);
            Console.WriteLine("pt3D.x=" + point3D.x);
            Console.WriteLine("pt3D.y=" + point3D.y);
        }

        /// <summary>
        /// Each pop-up option writes a fixed mode code into the shared general parameters: 0 here,
        /// 1, 4, 2 and 9 in the handlers below. Detection calls read the code through
        /// PointCloudRef.
        /// </summary>
        private void rbNoWindow_CheckedChanged(object sender, EventArgs e)
        {
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 0;
        }

        private void rBOneWindow_CheckedChanged(object sender, EventArgs e)
        {
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 1;
        }

        private void rBRegistRes_CheckedChanged(object sender, EventArgs e)
        {
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 4;
        }

        private void rBAllWindow_CheckedChanged(object sender, EventArgs e)
        {
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 2;
        }

        /// <summary>
        /// rBAllWindow and rBTest stay hidden until the advanced toggle shows them, so their codes
        /// can only be chosen after a right-click on the cache-size label.
        /// </summary>
        private void rBTest_CheckedChanged(object sender, EventArgs e)
        {
            Common.PointCloudRef.mGeneralParamRef.mPopWindowsMode = 9;
        }

        /// <summary>
        /// In single-file mode, detection is dispatched on mCurDebugType using mCurDebugObj. Plane
        /// types, registration models and -1 match no branch, so nothing happens for them. In batch
        /// mode, each subfolder of mCloudDir is processed.
        /// </summary>
        private void btnDetect_Click(object sender, EventArgs e)
        {
            if(!mIsDetectAll)
            {
                if (mCurDebugType == TCloudType.ctButtCloudWeld)
                {
                    getButtDetectParam(mCurDebugObj);
                    Common.PointCloudRef.startDetect(m_buttWeldPara, mCurRobotIdx);
                    Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                    Common.PointCloudRef.getWeldSeam_ButtCloudWeld(mCurRobotIdx);
                }
                else if (mCurDebugType == TCloudType.ctCylinder2Plane)
                {
                    getCylinder2PlaneDetectParam(mCurDebugObj);
                }
                else if (mCurDebugType == TCloudType.ctArbitraryCurves)
                {
                    getArbitraryCurveParam(mCurDebugObj);
                }
                else if (mCurDebugType == TCloudType.ctRunway)
                {
                    getRunWayParam(mCurDebugObj);
                }
                else if (mCurDebugType == TCloudType.ctCutoffCylinder)
                {
                    getCutoffCylinderParam(mCurDebugObj);
                }
                else if (mCurDebugType == TCloudType.ctFullCylinder)
                {
                    getFullCylinderParam(mCurDebugObj);
                }
                else if (mCurDebugType == TCloudType.ctIntersectingCylinders)
                {
                    get2CylinderParam(mCurDebugObj);
                }
            }
            else
            {
                // mCloudDir is set only in btnCloudDir_Click, which also turns batch mode on, so
                // it is never null here. Only direct subfolders are scanned, not files in the root
                // folder or in deeper levels.
                DirectoryInfo di = new DirectoryInfo(mCloudDir);
                foreach (var item in di.GetDirectories())
                {
                    FileInfo[] fileInfos = item.GetFiles("*.txt");
                    if (fileInfos.Length == 0)
                    {
                        continue;
                    }
                    for (var i = 0; i < fileInfos.Length; i++)
                    {
                        string txtFile = fileInfos[i].FullName;
                        // Each sidecar names its cloud and pose files: a.txt maps to a.pcd and
                        // a-camOriPos.pcd. A .txt with no matching cloud is skipped.
                        string cloudPcdFile = txtFile.Replace(".txt", ".pcd");
                        if (!File.Exists(cloudPcdFile))
                        {
                            continue;
                        }
                        // The cloud is loaded before the pose file is checked, so a cloud without
                        // poses is loaded and then skipped.
                        Common.PointCloudRef.loadCloud(cloudPcdFile, mCurRobotIdx);

                        string camOriPos_FileName = txtFile.Replace(".txt", "-camOriPos.pcd");
                        if (!File.Exists(camOriPos_FileName))
                        {
                            continue;
                        }
                        Common.PointCloudRef.loadCamOriPos(camOriPos_FileName, mCurRobotIdx);

                        FileStream fileStream = new FileStream(txtFile, FileMode.Open);
                        StreamReader streamReader = new StreamReader(fileStream);
                        string jsonFile = streamReader.ReadToEnd();
                        streamReader.Close();
                        fileStream.Close();
                        JObject objFile = JObject.Parse(jsonFile);
                        // This default is either replaced or the file is skipped. Batch mode
                        // accepts only the "CloudType" key, not "mCloudType".
                        TCloudType tmpCloudType = TCloudType.ctSinglePlane;
                        if (objFile.ContainsKey("CloudType"))//3、2平面 搭接 或者其它
                        {
                            tmpCloudType = (TCloudType)int.Parse((objFile["CloudType"]).ToString());
                        }
                        else
                        {
                            continue;
                        }

                        // The cloud path and its raw parameters are logged before dispatch, so
                        // each batch entry can be matched to its detection output.
                        TLogView.log(TLogLevel.lvInfo, "点云:" + cloudPcdFile + "飞行寻位前获取的参数:" + jsonFile);
                        if (tmpCloudType == TCloudType.ctButtCloudWeld)
                        {
                            getButtDetectParam(objFile);
                            Common.PointCloudRef.startDetect(m_buttWeldPara, mCurRobotIdx);
                            Common.PointCloudRef.detectCurCloud(mCurRobotIdx);
                            Common.PointCloudRef.getWeldSeam_ButtCloudWeld(mCurRobotIdx);
                        }
                        else if (tmpCloudType == TCloudType.ctCylinder2Plane)
                        {
                            getCylinder2PlaneDetectParam(objFile);
                        }
                        else if (tmpCloudType == TCloudType.ctArbitraryCurves)
                        {
                            getArbitraryCurveParam(objFile);
                        }
                        else if (tmpCloudType == TCloudType.ctCutoffCylinder)
                        {
                            getCutoffCylinderParam(objFile);
                        }
                        else if (tmpCloudType == TCloudType.ctFullCylinder)
                        {
                            getFullCylinderParam(objFile);
                        }
                        else if (tmpCloudType == TCloudType.ctRunway)
                        {
                            getRunWayParam(objFile);
                        }
                        else if (tmpCloudType == TCloudType.ctIntersectingCylinders)
                        {
                            get2CylinderParam(objFile);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The dialog opens at the last batch folder; on the first use mCloudDir is null and the
        /// dialog starts at its default location.
        /// </summary>
        private void btnCloudDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = mCloudDir;
            if (!(dialog.ShowDialog() == DialogResult.OK)) { return; }
            // Batch mode is switched on only when a folder is confirmed.
            mCloudDir = dialog.SelectedPath;
            // Batch mode stays on until a single .pcd is opened.
            mIsDetectAll = true;
        }

        /// <summary>
        /// Only clouds whose sidecar type is ctRegistModel are accepted. That type can come from
        /// either "CloudType" or "mCloudType".
        /// </summary>
        private void btnRegistDetect_Click(object sender, EventArgs e)
        {
            if (mCurDebugType == TCloudType.ctRegistModel)
            {
                getRegistParaAndDetect(mCurDebugObj);
            }
            else
            {
                TLogView.log(TLogLevel.lvInfo, "当前数据不是配准识别模板");
            }
        }

        /// <summary>
        /// Switches between column mode and standard mode. Each direction sets stadiaMode and
        /// changes the hand-eye model for the current robot. It then clears the camera reconnect
        /// slot for every device, reconnects the cameras in the new mode, and registers
        /// reconnectCamera again, so no reconnect handler is registered while the cameras are being
        /// switched.
        /// </summary>
        private async void btnBoxColumnVision_Click(object sender, EventArgs e)
        {
            if (Common.runningConfig.deviceParam.stadiaMode != TStadiaMode.sfsColumn)
            {
                Common.runningConfig.deviceParam.stadiaMode = TStadiaMode.sfsColumn;
                // Only the current robot's calibration model changes, although cameras are
                // reconnected for every device.
                Common.CalibrateSystem.changeDeviceModel(THandEyeMatrixTypeRef.hetDefault, mCurRobotIdx);
                Parallel.For(0, Common.userConfig.maxDeviceNum, i => {
                    Common.VisionSystem.clearReconnectCameraSlot(i);
                });
                // stadiaMode is set before this await, and the button stays enabled. A click
                // during the reconnect therefore sees the new mode and takes the other branch.
                await baseFunc.connectCamera(TStadiaMode.sfsColumn);
                Parallel.For(0, Common.userConfig.maxDeviceNum, i => {
                    Common.VisionSystem.setReconnectCameraSlot(baseFunc.reconnectCamera, i);
                });
            }
            else
            {
                Common.runningConfig.deviceParam.stadiaMode = TStadiaMode.sfsStandard;
                Common.CalibrateSystem.changeDeviceModel(THandEyeMatrixTypeRef.hetEyeInHand, mCurRobotIdx);
                Parallel.For(0, Common.userConfig.maxDeviceNum, i => {
                    Common.VisionSystem.clearReconnectCameraSlot(i);
                });
                await baseFunc.connectCamera(TStadiaMode.sfsStandard);
                Parallel.For(0, Common.userConfig.maxDeviceNum, i => {
                    Common.VisionSystem.setReconnectCameraSlot(baseFunc.reconnectCamera, i);
                });
            }
        }
        #endregion
        #endregion

        #region 成员变量、成员函数及属性
        /// <summary>
        /// Its Elapsed event calls updateUI on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer getPointCloud_timer;
        /// <summary>
        /// The point-cloud template that showFrm writes into model slot 0.
        /// </summary>
        private TModelEdit mCurModelEdit;
        /// <summary>
        /// The model that was selected before showFrm took slot 0; FormClosing selects it again.
        /// </summary>
        private int lastModelId = 0;
        /// <summary>
        /// Zero-based robot index that matches the selector and is passed to every PointCloudRef,
        /// laser and per-robot config call.
        /// </summary>
        private int mCurRobotIdx = 0;

        /// <summary>
        /// Cloud type from the last sidecar read. It is set to -1 when the sidecar has neither type
        /// key, and it decides which branch btnDetect_Click and btnRegistDetect_Click take.
        /// </summary>
        private TCloudType mCurDebugType;
        /// <summary>
        /// The parsed sidecar of the last opened .pcd. It is null until the first sidecar is read.
        /// </summary>
        private JObject mCurDebugObj;
        /// <summary>
        /// Tracking parameters for btnDetectWeld_Click. The default instance is replaced when a
        /// sidecar with no type key is opened.
        /// </summary>
        private TWeldModelParaRef m_paraRef = new TWeldModelParaRef();//默认工件参数
        /// <summary>
        /// Shared butt-weld parameters, refilled by getButtDetectParam before each butt-weld
        /// detection, in both single and batch mode.
        /// </summary>
        private TButtWeldCloudParamRef m_buttWeldPara = new TButtWeldCloudParamRef();//对接工件参数

        /// <summary>
        /// Weld id passed to loadCadBufAllData. It is set from the butt-weld parameters or the
        /// tracking parameters of the last sidecar.
        /// </summary>
        private long mWeldId = 0;
        /// <summary>
        /// Root folder whose direct subfolders are scanned in batch mode.
        /// </summary>
        private string mCloudDir;
        /// <summary>
        /// Picks the btnDetect_Click branch. It is set to true by btnCloudDir_Click and to false
        /// when a single .pcd is opened.
        /// </summary>
        private bool mIsDetectAll;

        #endregion
    }
    #endregion
}
