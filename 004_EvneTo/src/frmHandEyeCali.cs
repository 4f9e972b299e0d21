/*
 * Runs a hand-eye calibration workflow for the robot picked in cbxRobotIdx, with mCurRobotIdx as
 * the shared index passed to every laser, vision and calibration call. showFrm opens that robot's
 * laser, loads its stored camera/flange pairs from Common.CalibrateSystem into mCaliDataList and
 * the list view, and installs a working model in library slot 0. The operator then records the
 * tool tip, collects pairs, deletes or clears them, and finally computes the matrix. mCaliDataList
 * and the native store are kept index-aligned. canSlotDo keeps the robot combo handler quiet while
 * the code sets the selection itself.
 */
using EvneTo;
using valreVo;
using CommandLine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using ManageCpp;

namespace EvneTo
{
    public partial class frmHandEyeCali : UserControl
    {
        /// <summary>
        /// While false, cbxRobotIdx_SelectedIndexChanged returns at once, so the SelectedIndex
        /// assignments in initForm and showFrm do not close and reopen a laser.
        /// </summary>
        private bool canSlotDo = false;
        private bool mEnableHighStadia = false;//当前相机支持高视距
        public object obHandEyeModel0 = "搭接";
        public object obHandEyeModel1 = "三棱锥";
                    

        /// <summary>
        /// A scratch record that loadConfig and btnHandEyeLaser_Click fill field by field just
        /// before each Add.
        /// </summary>
        private THandEyeCaliOne mCaliOneData; //一组标定的数据
        /// <summary>
        /// Local mirror of the native calibration pairs for mCurRobotIdx. Position i here is the
        /// same index later passed to deleteCalCoordinate, so both must change together.
        /// </summary>
        private List<THandEyeCaliOne> mCaliDataList; //已经标定的数据列表
        private ManageCpp.TModelEdit mCurModelEdit; //当前编辑的模板
        /// <summary>
        /// Indexes cbxRobotIdx and the per-robot arrays comPortName, laserFrequency and
        /// laserDutyCycle in Common.userConfig.
        /// </summary>
        private int mCurRobotIdx; //当前机械臂编号

        /// <summary>
        /// aCamDeviceNum is the number of robots offered in the combo. initForm runs after
        /// InitializeComponent because it fills and styles the designer controls.
        /// </summary>
        public frmHandEyeCali(int aCamDeviceNum)
        {
            InitializeComponent();
            initForm(aCamDeviceNum);
            LanguageHelper.LoadLanguage_Control(this, typeof(EvneTo.frmHandEyeCali));
        }

        private void initForm(int aCamDeviceNum)
        {
            // Labels are 1-based, so 2 devices give the items for robot 1 and robot 2.
            // aCamDeviceNum must be at least 1, because index 0 is selected next.
            for (int i = 0; i < aCamDeviceNum; i++)
                cbxRobotIdx.Items.Add($"机械臂{i + 1}");
            cbxRobotIdx.SelectedIndex = 0;
            mCurRobotIdx = 0;
            // With a single robot there is nothing to choose, so the whole selector row is hidden.
            tlpRobotIdx.Visible = (aCamDeviceNum == 1) ? false : true;//机械臂只有一个的时候不显示选择框

            frmDialogBase.controlLoadStyle(this);

            frmDialogBase.colorListViewHeader(ref listViewProbot, Color.FromArgb(45, 45, 48), Color.White);

            mCaliDataList = new List<THandEyeCaliOne>();

            gbStep1.Margin = new Padding(0, 3, 0, 3);
            gbStep2.Margin = new Padding(0, 3, 0, 3);
            gbStep3.Margin = new Padding(0, 3, 0, 3);

            listViewProbot.ShowItemToolTips = true;//显示一个工具提示
        }

        /// <summary>
        /// Closes the current robot's laser, then pauses its detection thread whenever the laser
        /// now reports off. It switches to the model-setup screen. Assigning null removes every
        /// handler on the close event, including the one showFrm added.
        /// </summary>
        void btnReturn_Click(object sender, EventArgs e)
        {
            TLaserSystemRef.closeDeviceLaser(mCurRobotIdx);
            Common.VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(mCurRobotIdx), mCurRobotIdx);
            Common.frmChange.Invoke(TFrmType.eModelSet);
            Common.closeMelriNexWindow = null;
        }

        public void showFrm()
        {
            // The device-info string for the robot selected at entry decides whether the stadia
            // switch button is offered.
            string deviceInfo = TLaserSystemRef.getDeviceInfo(false, mCurRobotIdx);
            mEnableHighStadia = deviceInfo.Contains("BCW600P");
            btnChangeView.Visible = mEnableHighStadia;
            if (!mEnableHighStadia)
            {
                // With the view button hidden, one column lets the return button fill the row.
                tlpBtnBox.ColumnCount = 1;
            }
            else
            {
                // The button names the mode it will switch to, so high mode shows the low-mode
                // caption and the reverse.
                if (Common.runningConfig.deviceParam.stadiaMode == ManageCpp.TStadiaMode.eHigh) //BCW600P且高视距
                {
                    btnChangeView.Text = "切换为低视距";
                }
                else //BCW600P且低视距
                {
                    btnChangeView.Text = "切换为高视距";
                }
            }
            
            canSlotDo = false;
            //设置列表显示宽度
            listViewProbot.Columns[0].Width = (int)(listViewProbot.Width * 0.2); //组号
            listViewProbot.Columns[1].Width = (int)(listViewProbot.Width * 0.4); //法兰坐标
            listViewProbot.Columns[2].Width = (int)(listViewProbot.Width * 0.4); //相机坐标

            mCurRobotIdx = 0;
            cbxRobotIdx.SelectedIndex = mCurRobotIdx;
            cbxHandEyeModel.SelectedIndex = 0;//选择搭接模板
            // Opens the laser with the robot's COM port plus its frequency and duty cycle
            // truncated to int. The next line pauses detection only if the laser did not come on.
            TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[mCurRobotIdx], (int)Common.userConfig.laserFrequency[mCurRobotIdx], (int)Common.userConfig.laserDutyCycle[mCurRobotIdx], mCurRobotIdx);
            Common.VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(mCurRobotIdx), mCurRobotIdx);

            // Setting cbxHandEyeModel.SelectedIndex above may already have installed the lap model
            // through its handler, which canSlotDo does not gate. chooseHandEyeModel installs it
            // again either way.
            loadConfig();
            chooseHandEyeModel();

            if (!timer.Enabled)
                timer.Start();

            // Subscribed on every showFrm. The handler list is only emptied by btnReturn_Click
            // setting the event to null.
            Common.closeMelriNexWindow += btnReturn_Click;

            canSlotDo = true;
        }

        /// <summary>
        /// The first getCalCoordinate call, for pose 0, returns the stored pose count. The loop
        /// then reads poses 0 to count-1 one by one. A count of 0 leaves the list empty, and the
        /// TCP label and list view are refreshed either way.
        /// </summary>
        unsafe private void loadConfig()
        {
            mCaliDataList.Clear();
            double camx, camy, camz, robx, roby, robz, robrx, robry, robrz;
            int cur_pose = Common.CalibrateSystem.getCalCoordinate(0, &camx, &camy, &camz, &robx, &roby, &robz, &robrx, &robry, &robrz, mCurRobotIdx);
            for (int i = 0; i < cur_pose; i++)
            {
                Common.CalibrateSystem.getCalCoordinate(i, &camx, &camy, &camz, &robx, &roby, &robz, &robrx, &robry, &robrz,mCurRobotIdx);
                mCaliOneData.camx = camx;
                mCaliOneData.camy = camy;
                mCaliOneData.camz = camz;
                mCaliOneData.robx = robx;
                mCaliOneData.roby = roby;
                mCaliOneData.robz = robz;
                mCaliOneData.robrx = robrx;
                mCaliOneData.robry = robry;
                mCaliOneData.robrz = robrz;
                mCaliDataList.Add(mCaliOneData);
            }
            updateTCPCoordinateDisplay();
            updateListView();
        }

        /// <summary>
        /// Reads the live tool-tip pose with frame 0 and only displays it. Nothing here validates
        /// the values.
        /// </summary>
        unsafe private void btnHandEyeTcp_Click(object sender, EventArgs e)
        {
            double x, y, z, rx, ry, rz;
            int frameTcp = 0;
            Common.CalibrateSystem.getTCPCoordinate(&x, &y, &z, &rx, &ry, &rz,frameTcp,mCurRobotIdx);
            lblTcp.Text = $"x:{x:F3},y:{y:F3},z:{z:F3},rx:{rx:F3},ry:{ry:F3},rz:{rz:F3}";
        }
        /// <summary>
        /// Shows the saved tip pose rather than a live reading. loadConfig and btnCalcMatrix_Click
        /// use this to reflect the stored state.
        /// </summary>
        unsafe private void updateTCPCoordinateDisplay()
        {
            double x, y, z, rx, ry, rz;
            Common.CalibrateSystem.getSavedTCPCoordinate(&x, &y, &z, &rx, &ry, &rz,mCurRobotIdx);
            lblTcp.Text = $"x:{x:F3},y:{y:F3},z:{z:F3},rx:{rx:F3},ry:{ry:F3},rz:{rz:F3}";
        }

        /// <summary>
        /// 检查焊枪坐标是否合理
        /// </summary>
        /// <returns></returns>
        unsafe private bool checkTCPCoordinate()
        {
            // double.Epsilon is the smallest positive double, so each test is effectively an
            // exact-zero check. For example, position (0,0,0) with rotation (10,0,0) fails on
            // position, and any all-zero triple counts as not captured.
            double x, y, z, rx, ry, rz;
            Common.CalibrateSystem.getSavedTCPCoordinate(&x, &y, &z, &rx, &ry, &rz,mCurRobotIdx);
            if (Math.Abs(x) < double.Epsilon && Math.Abs(y) < double.Epsilon && Math.Abs(z) < double.Epsilon)
                return false;
            if (Math.Abs(rx) < double.Epsilon && Math.Abs(ry) < double.Epsilon && Math.Abs(rz) < double.Epsilon)
                return false;
            return true;
        }

        void updateListView()
        {
            // Rebuilds the view from mCaliDataList. Row numbers are 1-based, the flange column
            // shows position and rotation, and the camera column shows position only.
            listViewProbot.Items.Clear();
            for (int i = 0; i < mCaliDataList.Count; i++)
            {
                THandEyeCaliOne data = mCaliDataList[i];
                listViewProbot.BeginUpdate();
                ListViewItem item = new ListViewItem()
                {
                    Text = $"{i+1}",
                };

                item.SubItems.Add($"({data.robx:F3},{data.roby:F3},{data.robz:F3}" + $",{data.robrx:F3},{data.robry:F3},{data.robrz:F3})");
                item.SubItems.Add($"({data.camx:F3},{data.camy:F3},{data.camz:F3})");

                listViewProbot.Items.Add(item);
                listViewProbot.EndUpdate();
            }
        }

        unsafe private void btnHandEyeLaser_Click(object sender, EventArgs e)
        {
            //采集坐标数据
            double camx, camy, camz, robx, roby, robz, rx, ry, rz, ExposureTime, laserDutyCycle, laserFrequency, shutter, otherPara1, otherPara2;
            // Only the nine pose values are used from this call. The exposure and laser outputs
            // are filled but ignored here.
            Common.CalibrateSystem.addCalCoordinate(&camx, &camy, &camz, &robx, &roby, &robz, &rx, &ry, &rz,
                &ExposureTime, &laserDutyCycle, &laserFrequency, &shutter, &otherPara1, &otherPara2, mCurRobotIdx);
            // Nine zeros are treated as a failed capture: it is logged and nothing is added
            // locally.
            if ((camx == 0) && (camy == 0) && (camz == 0) && (robx == 0) && (roby == 0) && (robz == 0) && (rx == 0) && (ry == 0) && (rz == 0))
            {
                TLogView.log(TLogLevel.error, "采集数据失败！");
                return;
            }
            mCaliOneData.camx = camx;
            mCaliOneData.camy = camy;
            mCaliOneData.camz = camz;
            mCaliOneData.robx = robx;
            mCaliOneData.roby = roby;
            mCaliOneData.robz = robz;
            mCaliOneData.robrx = rx;
            mCaliOneData.robry = ry;
            mCaliOneData.robrz = rz;
            mCaliDataList.Add(mCaliOneData);
            updateListView();
        }


        void btnDeleteOneData_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so this loop sees at most one row. Cancel returns before removal
            // and before the list is refreshed.
            foreach (ListViewItem i in listViewProbot.SelectedItems)
            {
                var idx = i.Index;
                if (MessageBox.Show(String.Format("确定要删除第{0}行的数据", idx + 1), "删除提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    return;
                // The same idx is removed from both the local list and the native store, keeping
                // their positions aligned.
                mCaliDataList.RemoveAt(idx);
                Common.CalibrateSystem.deleteCalCoordinate(idx,mCurRobotIdx);
            }
            updateListView();
        }
        
        /// <summary>
        /// Installs a top-position lap-weld model into library slot 0, overwriting what was there,
        /// and makes slot 0 current. It repeats case 0 of cbxHandEyeModel_SelectedIndexChanged.
        /// </summary>
        void chooseHandEyeModel()
        {
            TWeldPosType weldposType = TWeldPosType.eWeldPosTop;
            TWeldType weldType = TWeldType.eLapWeldMinus45;
            mCurModelEdit = Common.modelLibrary.generateNewModelEdit(weldType, weldposType);
            mCurModelEdit.modelName = "模板0--搭接--上--手眼标定";
            Common.modelLibrary.modifyAModel(mCurModelEdit, 0);
            Common.modelLibrary.setCurrentModel(0);
        }
        private void btnClearData_Click(object sender, EventArgs e)
        {
            // On OK, clears the robot's hand-eye parameters natively, resets the TCP label to
            // zeros and empties the local pairs.
            if (MessageBox.Show("确定要删除采集的所有标定数据？", "删除提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;
            Common.CalibrateSystem.clearHandEyePara(mCurRobotIdx);
            lblTcp.Text = $"x:0.000,y:0.000,z:0.000,rx:0.000,ry:0.000,rz:0.000";
            mCaliDataList.Clear();
            updateListView();
        }
        
        private void btnCalcMatrix_Click(object sender, EventArgs e)
        {
            // The compensation is applied to seam 0 before the tip is reloaded and checked, so the
            // check sees the compensated value.
            Common.CalibrateSystem.setCompenDisToTCPCoordinate(weldSeamIdx: 0, mCurRobotIdx); //弧高补偿
            updateTCPCoordinateDisplay();

            if (!checkTCPCoordinate())
            {
                MessageBox.Show("mark点坐标异常，请重新采集尖端坐标");
                TLogView.log(TLogLevel.error, "mark点坐标异常异常，请重新采集尖端坐标");
                return;
            }

            // The value passed to calculateHandEyeMatrix is 1.5 in low stadia mode and 5 in high
            // mode.
            float why = 1.5f;
            if (Common.runningConfig.deviceParam.stadiaMode == ManageCpp.TStadiaMode.eHigh)
            {
                why = 5;
            }
            if (!Common.CalibrateSystem.calculateHandEyeMatrix(mCurRobotIdx, why))
            {
                // On failure the error goes to the host log as fatal, and the three baseFunc
                // follow-up steps are skipped.
                TLogView.log2Host(TLogLevel.fatal, "手眼标定失败");
                return;
            }
            baseFunc.checkCaliMat(Common.runningConfig.deviceParam.deviceType);
            baseFunc.setField2MelriNex(Common.runningConfig.deviceParam.stadiaMode,mCurRobotIdx);
            baseFunc.handEyeCaliDone(Common.runningConfig.deviceParam.stadiaMode);
        }

        /// <summary>
        /// Order matters: the old robot's laser is closed and paused while mCurRobotIdx still holds
        /// the old index. Only then is the new one opened and its pairs reloaded.
        /// </summary>
        private void cbxRobotIdx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;
            TLaserSystemRef.closeDeviceLaser(mCurRobotIdx);
            Common.VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(mCurRobotIdx), mCurRobotIdx);
            mCurRobotIdx = cbxRobotIdx.SelectedIndex;
            TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[mCurRobotIdx], (int)Common.userConfig.laserFrequency[mCurRobotIdx], (int)Common.userConfig.laserDutyCycle[mCurRobotIdx], mCurRobotIdx);
            Common.VisionSystem.setDetectThreadPause(!TLaserSystemRef.isLaserOn(mCurRobotIdx), mCurRobotIdx);
            loadConfig();
        }

        async private void btnChangeView_Click(object sender, EventArgs e)
        {
            // The button stays disabled across the await, so clicks cannot start overlapping
            // switches. Its caption changes before the switch completes.
            btnChangeView.Enabled = false;
            ManageCpp.TStadiaMode curModel = ManageCpp.TStadiaMode.eLow;
            if (Common.runningConfig.deviceParam.stadiaMode == ManageCpp.TStadiaMode.eHigh)
            {
                curModel = ManageCpp.TStadiaMode.eLow;
                btnChangeView.Text = "切换为高视距";
            }  
            else
            {
                curModel = ManageCpp.TStadiaMode.eHigh;
                btnChangeView.Text = "切换为低视距";
            }
            await baseFunc.switchHighLowStadia(curModel, true, mCurRobotIdx);
            // Pairs are reloaded after the switch so the list reflects the calibration store once
            // the mode has changed.
            loadConfig();
            btnChangeView.Enabled = true;
        }

        async private void btnAutoExposure_Click(object sender, EventArgs e)
        {
            btnAutoExposure.Enabled = false;
            
            // The index is copied before the worker starts, so changing robots mid-run does not
            // redirect the exposure or the duty-cycle write.
            int robotIdx = mCurRobotIdx;
            await Task.Run(() =>
            {
                //自动曝光
                double targetMean = 6; //目标均值
                // The target mean is 6 in low stadia mode and 20 in high mode.
                if (Common.runningConfig.deviceParam.stadiaMode == TStadiaMode.eHigh)
                    targetMean = 20;
                TGlobalMeanParasCSharp gmparas = new TGlobalMeanParasCSharp(targetMean, 2d, new TCameraExposureParasCSharp(18000, 100), new TLaserRateParasCSharp((int)Common.userConfig.laserDutyCycle[robotIdx], 100, 40));
                TAutoExposureResCSharp res = TAutoExposure.doAutoExposureByGlobalMeanAndNonlinear(gmparas, robotIdx);
                // Only a result that carries a laser rate updates the stored duty cycle. Otherwise
                // the configuration is left as it was.
                if (res.mLaserRateRes.HasValue)
                    Common.userConfig.laserDutyCycle[robotIdx] = res.mLaserRateRes.Value;
            });
            

            btnAutoExposure.Enabled = true;
        }

        private void cbxHandEyeModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = cbxHandEyeModel.SelectedIndex;
            // Both cases overwrite library slot 0 and make it current. Any other index changes
            // nothing.
            switch (idx) 
            {
                case 0:
                    TWeldPosType weldposTypetop = TWeldPosType.eWeldPosTop;
                    TWeldType weldTypelap = TWeldType.eLapWeldMinus45;
                    mCurModelEdit = Common.modelLibrary.generateNewModelEdit(weldTypelap, weldposTypetop);
                    mCurModelEdit.modelName = "模板0--搭接--上--手眼标定";
                    Common.modelLibrary.modifyAModel(mCurModelEdit, 0);
                    Common.modelLibrary.setCurrentModel(0);
                    break;
                case 1:
                    // Case 1 builds a mid-position in-corner model with fixed left and right
                    // line-angle limits. It sets a minimum boundary contrast of 15 and raises both
                    // missing-point thresholds to 9999.
                    TWeldPosType weldposTypeMid = TWeldPosType.eWeldPosMid;
                    TWeldType weldTypeInAngle = TWeldType.eInCornerWeldMinus45;
                    mCurModelEdit = Common.modelLibrary.generateNewModelEdit(weldTypeInAngle, weldposTypeMid);
                    mCurModelEdit.modelName = "模板0--外角--中--手眼标定";
                    mCurModelEdit.mInerMinLeftLineAngle = -5;
                    mCurModelEdit.mInerMaxLeftLineAngle = -60;
                    mCurModelEdit.mInerMaxRightLineAngle = 60;
                    mCurModelEdit.mInerMinRightLineAngle = 5;
                    mCurModelEdit.mMaxMissingCnt = 9999; //无效拍照识别阈值
                    mCurModelEdit.mMaxContinueMissingPtsNum = 9999; //无效拍照识别阈值
                    mCurModelEdit.mMinBoundaryContrastVal = 15;
                    Common.modelLibrary.modifyAModel(mCurModelEdit, 0);
                    Common.modelLibrary.setCurrentModel(0);
                    break;
            }
            
        }
    }

}
