/*
 * A camera settings panel that edits, for each robot, the camera type, exposure time, gamma and
 * gain, plus the global auto-exposure options. showFrm clones the stored configs into
 * mCurCameraConfigs and fills the controls while canSlotDo is false. After that, control handlers
 * write edits into the clone for mCurRobotIdx and push exposure, gamma and gain to the live camera
 * at once. Save copies the changed fields into Common.userConfig, writes it to file, and
 * reconnects cameras if the type list changed. Cancel re-sends the stored values to the cameras.
 * Both then clear closeMelriNexWindow and switch to the eModelSet view.
 */
using ManageCpp;
using valreVo;
using System.Windows.Forms;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;

namespace EvneTo
{
    public partial class frmCameraSet : UserControl
    {
        /// <summary>
        /// Order matters: the controls must exist before the language is loaded and initForm fills
        /// them. canSlotDo is still false here, so the SelectedIndex assignments in initForm do not
        /// run the handlers' bodies.
        /// </summary>
        public frmCameraSet(int aCamDeviceNum)
        {
            InitializeComponent();
            LanguageHelper.LoadLanguage_Control(this, typeof(frmCameraSet));
            initForm(aCamDeviceNum);
            frmDialogBase.controlLoadStyle(this); //设置控件共通属性
        }

        /// <summary>
        /// Pending state of the tracking auto-exposure checkbox. It is written into
        /// Common.userConfig only by saveConfig.
        /// </summary>
        private bool mIsAutoTurnExposureFlag;
        /// <summary>
        /// Index of the robot whose camera is shown. It indexes mCurCameraConfigs and is passed to
        /// every VisionSystem call the handlers make.
        /// </summary>
        private int mCurRobotIdx;

        /// <summary>
        /// Added to cbxCameraType in initForm, so values set after construction do not reach the
        /// combo. Their positions 0..3 must match cameraTypeModel2UI and cameraTypeUI2Model.
        /// </summary>
        public string CbxCameraTypeItems1 { get; set; } = "海康相机";
        public string CbxCameraTypeItems2 { get; set; } = "大华相机";
        public string CbxCameraTypeItems3 { get; set; } = "大恒相机";
        public string CbxCameraTypeItems4 { get; set; } = "虚拟相机";

        /// <summary>
        /// Position 0 is the global-mean evaluator and 1 the bright-pixel evaluator. The switch in
        /// btnCalcBestExposureTime_Click and the threshold rule in changeForm depend on this order.
        /// </summary>
        public string CbxEvaluationFunctionItems1 { get; set; } = "全局灰度均值";
        public string CbxEvaluationFunctionItems2 { get; set; } = "亮点数";

        /// <summary>
        /// Position 0 selects the dichotomy search and 1 the nonlinear search in
        /// btnCalcBestExposureTime_Click.
        /// </summary>
        public string CbxSearchAlgorithmItems1 { get; set; } = "二分法搜索";
        public string CbxSearchAlgorithmItems2 { get; set; } = "非线性搜索";

        /// <summary>
        /// Gate for the value handlers. It is false while controls are filled by code, so loading
        /// values neither marks them as edits nor sends them to a camera.
        /// </summary>
        bool canSlotDo = false;

        /// <summary>
        /// One working copy per device, sized by maxDeviceNum. cbxRobotIdx may list fewer entries
        /// (aCamDeviceNum), but save and cancel still loop over all maxDeviceNum copies.
        /// </summary>
        TCameraConfig[] mCurCameraConfigs = new TCameraConfig[Common.userConfig.maxDeviceNum];

        #region 内部函数

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void initForm(int aCamDeviceNum)
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            //滑轮事件的处理, 防止用户滑动切换窗口时不小心修改参数
            cbxEvaluationFunction.MouseWheel += (object sender, MouseEventArgs e) => ((HandledMouseEventArgs)e).Handled = true;
            cbxSearchAlgorithm.MouseWheel += (object sender, MouseEventArgs e) => ((HandledMouseEventArgs)e).Handled = true;
            dsbxTarget.MouseWheel += (object sender, MouseEventArgs e) => ((HandledMouseEventArgs)e).Handled = true;
            dsbxTolerance.MouseWheel += (object sender, MouseEventArgs e) => ((HandledMouseEventArgs)e).Handled = true;
            sbxThreshold.MouseWheel += (object sender, MouseEventArgs e) => ((HandledMouseEventArgs)e).Handled = true;

            //机械臂编号
            for (int i = 0; i < aCamDeviceNum; i++)
                cbxRobotIdx.Items.Add(string.Format("机械臂{0}", i + 1));
            // Needs aCamDeviceNum of at least 1, because setting index 0 on an empty list throws.
            cbxRobotIdx.SelectedIndex = 0;
            mCurRobotIdx = 0;
            // With a single device the robot selector row is hidden and index 0 is always used.
            tlpRobotIdx.Visible = aCamDeviceNum != 1;
            
            //相机类型
            cbxCameraType.Items.Add(CbxCameraTypeItems1);
            cbxCameraType.Items.Add(CbxCameraTypeItems2);
            cbxCameraType.Items.Add(CbxCameraTypeItems3);
            cbxCameraType.Items.Add(CbxCameraTypeItems4);

            //评价函数
            cbxEvaluationFunction.Items.Clear();
            cbxEvaluationFunction.Items.Add(CbxEvaluationFunctionItems1);
            cbxEvaluationFunction.Items.Add(CbxEvaluationFunctionItems2);
            // These defaults are replaced by the stored indices in showFrm.
            cbxEvaluationFunction.SelectedIndex = 0;
            
            //搜索算法
            cbxSearchAlgorithm.Items.Clear();
            cbxSearchAlgorithm.Items.Add(CbxSearchAlgorithmItems1);
            cbxSearchAlgorithm.Items.Add(CbxSearchAlgorithmItems2);
            cbxSearchAlgorithm.SelectedIndex = 1;

            //滑动条和数值框共享一个值
            slideExposureTime.ValueChanged += (object sender, EventArgs e) => sbxExposureTime.Value = slideExposureTime.Value;
            // Each slider/box pair sets the other. The echo stops because these controls raise
            // ValueChanged only when the value actually changes. The lambdas are not gated by
            // canSlotDo; the camera call comes from the box's own gated handler.
            sbxExposureTime.ValueChanged += (object sender, EventArgs e) => slideExposureTime.Value = (int)sbxExposureTime.Value;
            slideGamma.ValueChanged += (object sender, EventArgs e) => sbxGamma.Value = slideGamma.Value;
            sbxGamma.ValueChanged += (object sender, EventArgs e) => slideGamma.Value = (int)sbxGamma.Value;
            slideGain.ValueChanged += (object sender, EventArgs e) => sbxGain.Value = slideGain.Value;
            sbxGain.ValueChanged += (object sender, EventArgs e) => slideGain.Value = (int)sbxGain.Value;
        }

        /// <summary>
        /// 保存按钮点击事件函数
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {
            //检测用户是否设置了两种及以上的不同类型的相机
            var curCamTypes = from cameraConfig in mCurCameraConfigs select cameraConfig.cameraType;
            // Per-device type sequences, compared in order by SequenceEqual below.
            var oriCamTypes = from cameraConfig in Common.userConfig.cameraConfig select cameraConfig.cameraType;
            var intersect   = curCamTypes.Intersect(oriCamTypes);
            var except      = curCamTypes.Except(oriCamTypes);

            // The distinct camera types now chosen are checked. Any mix of two or more different
            // types is rejected, for example chosen A,B.
            if (curCamTypes.Distinct().Count() > 1)
            {
                MessageBox.Show("所有寻缝器相机类型不统一，请重新设置！", "提示：", MessageBoxButtons.OK);
                return;
            }

            //保存
            if (curCamTypes.SequenceEqual(oriCamTypes))
            {
                // Same types in the same order: save and leave without touching the camera
                // connection.
                saveConfig();
                Common.closeMelriNexWindow = null;
                Common.frmChange(TFrmType.eModelSet);
            }
            else
            {
                // Type changed: save and switch view first, then reconnect using the saved types
                // and the running stadiaMode.
                saveConfig();
                Common.closeMelriNexWindow = null;
                Common.frmChange(TFrmType.eModelSet);
                await baseFunc.connectCamera(Common.runningConfig.deviceParam.stadiaMode);
                TLogView.log(TLogLevel.eInfo, "检测到寻缝器相机类型变化，重连相机");
            }
        }

        /// <summary>
        /// 取消按钮点击事件函数
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //撤销修改
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx => 
            {
                // Each index touches only its own copy and device. Only values that differ from
                // the stored ones are re-sent, undoing live changes made by the value handlers.
                if (mCurCameraConfigs[aRobotIdx].exposureTime != Common.userConfig.cameraConfig[aRobotIdx].exposureTime)
                    Common.VisionSystem.setExposureTime(Common.userConfig.cameraConfig[aRobotIdx].exposureTime, aRobotIdx);
                if (mCurCameraConfigs[aRobotIdx].gamma != Common.userConfig.cameraConfig[aRobotIdx].gamma)
                    Common.VisionSystem.setGamma(Common.userConfig.cameraConfig[aRobotIdx].gamma, aRobotIdx);
                if (mCurCameraConfigs[aRobotIdx].gain != Common.userConfig.cameraConfig[aRobotIdx].gain)
                    Common.VisionSystem.setGain(Common.userConfig.cameraConfig[aRobotIdx].gain, aRobotIdx);
            });
            // Setting Checked fires the checkbox handler, which also resets
            // mIsAutoTurnExposureFlag because canSlotDo is true after showFrm.
            if (mIsAutoTurnExposureFlag != Common.userConfig.isAutoTurnExposureViaTracking)
                ckbAutoTurnExposureViaTracking.Checked = Common.userConfig.isAutoTurnExposureViaTracking;

            // Assigning null drops every subscription, including the one showFrm added.
            Common.closeMelriNexWindow = null;
            Common.frmChange(TFrmType.eModelSet);
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public void showFrm()
        {
            // Closed so that the control updates below do not reach the cameras.
            canSlotDo = false;
            mCurRobotIdx = 0;
            cbxRobotIdx.SelectedIndex = mCurRobotIdx;
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                // A stored gamma of 0 is replaced by 25 in the stored config itself. The clone and
                // Cancel's comparisons then both see 25.
                if (Common.userConfig.cameraConfig[i].gamma == 0)
                    Common.userConfig.cameraConfig[i].gamma = 25;
                // Cloned so edits stay off the stored config until saveConfig copies them across.
                mCurCameraConfigs[i] = (TCameraConfig)Common.userConfig.cameraConfig[i].Clone();
            }
            mIsAutoTurnExposureFlag = Common.userConfig.isAutoTurnExposureViaTracking;
            ckbAutoTurnExposureViaTracking.Checked = mIsAutoTurnExposureFlag;
            // Stored indices are assumed to be 0 or 1, the only items the combos hold.
            cbxEvaluationFunction.SelectedIndex = Common.userConfig.evaluationFunction;
            cbxSearchAlgorithm.SelectedIndex = Common.userConfig.searchFunction;
            dsbxTarget.Value = (decimal)Common.userConfig.targetOfAutoExposure;
            dsbxTolerance.Value = (decimal)Common.userConfig.toleranceOfAutoExposure;
            sbxThreshold.Value = Common.userConfig.thresholdOfAutoExposure;
            
            // Runs while the gate is still closed, so loaded values are not sent to the camera.
            loadFrm();
            canSlotDo = true;

            // Added on every showFrm; btnSave_Click and btnCancel_Click remove it by assigning
            // null.
            Common.closeMelriNexWindow += btnCancel_Click;
        }

        /// <summary>
        /// Sets which rows are visible. The mirror row is always hidden, gamma is expert-only, and
        /// the four tuning rows need expert mode plus the tracking flag. The threshold row also
        /// needs evaluator index 1. For example, expert with the flag on and evaluator 0 shows
        /// target and tolerance but hides threshold.
        /// </summary>
        private void changeForm(bool isExpert, bool isAutoTurnExposure)
        {
            tlpCameraType.Visible = true;
            tlpRotation.Visible = Common.VisionSystem.APPgetParamBool("isOpenedByProductSoftware");
            tlpMirror.Visible = false;
            tlpExposureTime.Visible = true;
            tlpGamma.Visible = isExpert;
            tlpGain.Visible = true;
            tlpAutoExposure.Visible = true;
            tlpAutoExposureViaTracking.Visible = true;
            tlpEvaluationFunction.Visible = isExpert & isAutoTurnExposure;
            tlpSearchAlgorithm.Visible = isExpert & isAutoTurnExposure;
            tlpTarget.Visible = isExpert & isAutoTurnExposure;
            tlpTolerance.Visible = isExpert & isAutoTurnExposure;
            tlpThreshold.Visible = isExpert & isAutoTurnExposure && cbxEvaluationFunction.SelectedIndex == 1;
        }

        /// <summary>
        /// 加载界面参数
        /// </summary>
        private void loadFrm()
        {
            // Shows the working copy of the current robot, not the stored config, so unsaved edits
            // survive a robot switch.
            cbxCameraType.SelectedIndex = cameraTypeModel2UI(mCurCameraConfigs[mCurRobotIdx].cameraType);
            sbxExposureTime.Value = mCurCameraConfigs[mCurRobotIdx].exposureTime;
            sbxGain.Value = mCurCameraConfigs[mCurRobotIdx].gain;
            sbxGamma.Value = mCurCameraConfigs[mCurRobotIdx].gamma;

            changeForm(Common.userConfig.authority == TAuthority.eExpertMode, mIsAutoTurnExposureFlag);
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        private void saveConfig()
        {
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                // Only differing fields are copied, and each change writes one log entry that
                // numbers the robot from 1.
                if (mCurCameraConfigs[i].cameraType != Common.userConfig.cameraConfig[i].cameraType)
                {   
                    Common.userConfig.cameraConfig[i].cameraType = mCurCameraConfigs[i].cameraType;
                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}修改相机类型为：{1}", i+1, mCurCameraConfigs[i].cameraType));
                }
                if (mCurCameraConfigs[i].exposureType != Common.userConfig.cameraConfig[i].exposureType)
                {
                    Common.userConfig.cameraConfig[i].exposureType = mCurCameraConfigs[i].exposureType;
                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}修改相机曝光类型为：{1}", i+1, mCurCameraConfigs[i].exposureType));
                }
                if (mCurCameraConfigs[i].exposureTime != Common.userConfig.cameraConfig[i].exposureTime)
                {
                    Common.userConfig.cameraConfig[i].exposureTime = mCurCameraConfigs[i].exposureTime;
                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}修改相机曝光时间为：{1}", i+1, mCurCameraConfigs[i].exposureTime));
                }
                if (mCurCameraConfigs[i].gamma != Common.userConfig.cameraConfig[i].gamma)
                {
                    Common.userConfig.cameraConfig[i].gamma = mCurCameraConfigs[i].gamma;
                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}修改相机伽马为：{1}", i+1, mCurCameraConfigs[i].gamma));
                }
                if (mCurCameraConfigs[i].gain != Common.userConfig.cameraConfig[i].gain)
                {
                    Common.userConfig.cameraConfig[i].gain = mCurCameraConfigs[i].gain;
                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}修改相机增益为：{1}", i+1, mCurCameraConfigs[i].gain));
                }
            }
            
            // Logs only when the change exceeds 0.001. For example, stored 120.0 and box 120.01
            // logs, while 120.00 does not. The assignment below runs either way.
            if (Math.Abs(Common.userConfig.targetOfAutoExposure - (double)dsbxTarget.Value) > 0.001)
            {
                TLogView.log(TLogLevel.eInfo, string.Format("修改自动曝光算法目标值为：{0}", dsbxTarget.Value));
            }

            // These auto-exposure options are global, not per robot.
            Common.userConfig.isAutoTurnExposureViaTracking = mIsAutoTurnExposureFlag;
            Common.userConfig.evaluationFunction = cbxEvaluationFunction.SelectedIndex;
            Common.userConfig.searchFunction = cbxSearchAlgorithm.SelectedIndex;
            Common.userConfig.targetOfAutoExposure = (double)dsbxTarget.Value;
            Common.userConfig.toleranceOfAutoExposure = (double)dsbxTolerance.Value;
            Common.userConfig.thresholdOfAutoExposure = (int)sbxThreshold.Value;

            // Writes the whole userConfig, including any laser duty cycle changed by the
            // auto-exposure button.
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
        }

        /// <summary>
        /// Unknown enum values fall back to index 3, the fourth item.
        /// </summary>
        private int cameraTypeModel2UI(TCamType aCamType)
        {
            switch (aCamType)
            {
                case TCamType.eMER:    
                    return 0;
                case TCamType.eMER2:   
                    return 1;
                case TCamType.eHMV:    
                    return 2;
                case TCamType.eVIRTUAL:
                    return 3;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Any index outside 0..3, including -1 for no selection, maps to eVIRTUAL.
        /// </summary>
        private TCamType cameraTypeUI2Model(int aUIIndex)
        {
            switch (aUIIndex)
            {
                case 0:
                    return TCamType.eMER;
                case 1:
                    return TCamType.eMER2;
                case 2:
                    return TCamType.eHMV;
                case 3:
                    return TCamType.eVIRTUAL;
                default:
                    return TCamType.eVIRTUAL;
            }
        }
        #endregion

        #region 事件函数

        private void btnRotation_Click(object sender, EventArgs e)
        {
            
        }

        private void chbMirror_CheckedChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Reached both from the box itself and from the slider through the sync lambda. It updates
        /// the current robot's copy and applies the value live.
        /// </summary>
        private void sbxExploreTime_ValueChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;

            // The box has no decimal places, so the cast drops nothing.
            mCurCameraConfigs[mCurRobotIdx].exposureTime = (int)sbxExposureTime.Value;
            Common.VisionSystem.setExposureTime(mCurCameraConfigs[mCurRobotIdx].exposureTime, mCurRobotIdx);
        }

        private void sbxGamma_ValueChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;

            mCurCameraConfigs[mCurRobotIdx].gamma = (int)sbxGamma.Value;
            Common.VisionSystem.setGamma(mCurCameraConfigs[mCurRobotIdx].gamma, mCurRobotIdx);
        }

        private void sbxGain_ValueChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;

            mCurCameraConfigs[mCurRobotIdx].gain = (int)sbxGain.Value;
            Common.VisionSystem.setGain(mCurCameraConfigs[mCurRobotIdx].gain, mCurRobotIdx);
        }

        /// <summary>
        /// The button is disabled during the run. The selector indices and robot index are read on
        /// the UI thread first, so switching robots mid-run does not redirect the result.
        /// </summary>
        private async void btnCalcBestExposureTime_Click(object sender, EventArgs e)
        {
            btnCalcBestExposureTime.Enabled = false;
            int evaluationFunction = cbxEvaluationFunction.SelectedIndex;
            int searchAlgorithm = cbxSearchAlgorithm.SelectedIndex;
            int robotIdx = mCurRobotIdx;
            await Task.Run(() =>
            {
                // Both parameter sets are built, but only the one for the chosen evaluator is
                // used. The bright-pixel set truncates target and tolerance to int, so 120.75
                // becomes 120.
                TGlobalMeanParasCSharp aGloPar = new TGlobalMeanParasCSharp((double)dsbxTarget.Value,
                                                                            (double)dsbxTolerance.Value,
                                                                            new TCameraExposureParasCSharp(18000, 100),
                                                                            new TLaserRateParasCSharp((int)Common.userConfig.laserDutyCycle[robotIdx], 100, 40));
                TBrightnessPixelParasCSharp aBriPar = new TBrightnessPixelParasCSharp((int)dsbxTarget.Value,
                                                                                      (int)dsbxTolerance.Value,
                                                                                      (int)sbxThreshold.Value,
                                                                                      new TCameraExposureParasCSharp(18000, 100),
                                                                                      new TLaserRateParasCSharp((int)Common.userConfig.laserDutyCycle[robotIdx], 100, 40));
                // Kept as the result if no case matches. Both result fields are checked before
                // use.
                TAutoExposureResCSharp finalRes = new TAutoExposureResCSharp();

                Stopwatch sw = new Stopwatch();
                sw.Start();
                switch (evaluationFunction)
                {
                    case 0:
                        switch (searchAlgorithm)
                        {
                            case 0: finalRes = TAutoExposure.doAutoExposureByGlobalMeanAndDichotomy(aGloPar, robotIdx); break;
                            case 1: finalRes = TAutoExposure.doAutoExposureByGlobalMeanAndNonlinear(aGloPar, robotIdx); break;
                        }
                        break;
                    case 1:
                        switch (searchAlgorithm)
                        {
                            case 0: finalRes = TAutoExposure.doAutoExposureByBrightnessPixelAndDichotomy(aBriPar, robotIdx); break;
                            case 1: finalRes = TAutoExposure.doAutoExposureByBrightnessPixelAndNonlinear(aBriPar, robotIdx); break;
                        }
                        break;
                }
                sw.Stop();

                // The duty cycle is written straight into userConfig, not into a working copy, so
                // Cancel does not undo it.
                if (finalRes.mLaserRateRes != null)
                    Common.userConfig.laserDutyCycle[robotIdx] = finalRes.mLaserRateRes.Value;
                if (finalRes.mExposureTimeRes != null)
                {
                    // Runs on the UI thread. For the shown robot, setting the box fires the gated
                    // handler, which updates the copy and the camera. Otherwise only the copy
                    // changes. The result is divided by 1000 and truncated, so 18500.7 becomes 18.
                    sbxExposureTime.Invoke(new Action(() =>
                    { 
                        if (mCurRobotIdx == robotIdx)
                            sbxExposureTime.Value = (int)((double)finalRes.mExposureTimeRes / 1000);
                        else
                            mCurCameraConfigs[robotIdx].exposureTime = (int)((double)finalRes.mExposureTimeRes / 1000);
                    }));
                    // Re-sends the value from the copy, which also covers a robot that is not
                    // shown.
                    Common.VisionSystem.setExposureTime(mCurCameraConfigs[robotIdx].exposureTime, robotIdx);
                    TLogView.log(TLogLevel.eInfo, string.Format("最终曝光时间为：{0:F3} us", finalRes.mExposureTimeRes));
                }
                TLogView.log(TLogLevel.eInfo, string.Format("自动曝光算法执行时间为：{0} ms", sw.ElapsedMilliseconds));
            });
            btnCalcBestExposureTime.Enabled = true;
        }

        /// <summary>
        /// Only updates the pending flag and row visibility. Nothing is stored until save.
        /// </summary>
        private void ckbAutoTurnExposureViaTracking_CheckedChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;

            mIsAutoTurnExposureFlag = ckbAutoTurnExposureViaTracking.Checked;
            changeForm(Common.userConfig.authority == TAuthority.eExpertMode, mIsAutoTurnExposureFlag);
        }

        /// <summary>
        /// Only the threshold row depends on the evaluator, so visibility is all that changes.
        /// </summary>
        private void cbxEvaluationFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;
            
            changeForm(Common.userConfig.authority == TAuthority.eExpertMode, mIsAutoTurnExposureFlag);
        }
       
        /// <summary>
        /// The gate is closed during the reload so the new robot's values are shown without being
        /// re-applied to its camera.
        /// </summary>
        private void cbxRobotIdx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;
            
            canSlotDo = false;
            mCurRobotIdx = cbxRobotIdx.SelectedIndex;
            loadFrm();
            canSlotDo = true;
        }
        
        /// <summary>
        /// Records the type in the copy only. No camera call is made; a changed type takes effect
        /// through the reconnect in btnSave_Click.
        /// </summary>
        private void cbxCameraType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!canSlotDo)
                return;

            mCurCameraConfigs[mCurRobotIdx].cameraType = cameraTypeUI2Model(cbxCameraType.SelectedIndex);
        }
        #endregion

    }
}
