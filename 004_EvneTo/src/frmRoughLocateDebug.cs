/*
 * A WinForms debug window for rough localization, which loads a workpiece model, loads or captures
 * a scene point cloud, runs Common.RoughLocate.locate and prints the resulting pose. The window
 * holds no settings of its own. Each control is a view of the shared Common.userConfig, and almost
 * every change handler writes its value back into Common.userConfig.algorithmParams at once.
 * showFrm runs updateFrm before Show so the controls are refilled from that shared config each
 * time the window appears. The apply button calls Common.applyRoughLocateParams and saves the
 * config to disk, and the restore button resets the parameters and refills the controls. A user
 * close only hides the form, so the same instance is reused.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using valreVo;
using ManageCpp;

namespace EvneTo
{
    /// <summary>
    /// Settings are read from and written to the shared Common.userConfig. The visualization flags
    /// go to Common.RoughLocate through setters and are not kept here.
    /// </summary>
    public class frmRoughLocateDebug : Form
    {
        private System.Windows.Forms.Button btnLoadModel;
        private System.Windows.Forms.GroupBox gbModel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gbSceneCloud;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnStartCaptureSceneCloud;
        private System.Windows.Forms.Button btnStopCaptureSceneCloud;
        private System.Windows.Forms.GroupBox gbLocate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnLocate;
        private System.Windows.Forms.GroupBox gbParams;
        private System.Windows.Forms.Panel panelMatchOption;
        private System.Windows.Forms.Button btnMatchOption;
        private System.Windows.Forms.Panel panelBackgourndRemovalOption;
        private System.Windows.Forms.Button btnBackgourndRemovalOption;
        private System.Windows.Forms.Panel placeholder1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button btnOpenSceneCloud;
        private System.Windows.Forms.TextBox tbxLocateResult;
        private System.Windows.Forms.Panel panelCloudDenoisingOption;
        private System.Windows.Forms.GroupBox gbBackgroundRemovalUsingRoi;
        private System.Windows.Forms.GroupBox gbBackgroundRemovalUsingWorkbench;
        private System.Windows.Forms.TableLayoutPanel tlpPlaneFilterParams;
        private System.Windows.Forms.Label lblWorkbenchOffset;
        private System.Windows.Forms.NumericUpDown nudWorkbenchOffset;
        private System.Windows.Forms.Panel panelCloudPreprocessOption;
        private System.Windows.Forms.Button btnCloudPreprocessOption;
        private System.Windows.Forms.Panel panelCloudCompleteCheckOption;
        private System.Windows.Forms.Button btnCloudCompleteCheckOption;
        private System.Windows.Forms.GroupBox gbPoseScoringOption;
        private System.Windows.Forms.PropertyGrid prgPoseScoringOption;
        private System.Windows.Forms.GroupBox gbPoseEstiamtionWithRPOption;
        private System.Windows.Forms.PropertyGrid prgPePlatesStandingOnAPlateParams;
        private System.Windows.Forms.CheckBox cbx3DVisualizeWindowEnabled;
        private System.Windows.Forms.Panel panelBackgroundRemovalUsingRoi;
        private System.Windows.Forms.Button btnAjustRoi;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.RadioButton rdoWorkbenchA;
        private System.Windows.Forms.RadioButton rdoWorkbenchB;
        private System.Windows.Forms.CheckBox cbxRoiFilterEnabled;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Button btnRecoverParams;
        private System.Windows.Forms.Button btnApplyParams;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.CheckBox cbxVisualizeInterResult;
        private System.Windows.Forms.CheckBox cbxVisualizeCandidatePoses;
        private System.Windows.Forms.PropertyGrid prgCloudCompleteCheckOption_CompletelyScanning;
        private System.Windows.Forms.CheckBox cbxPlaneFilterEnabled;
        private System.Windows.Forms.GroupBox gbInflectionPointsExtract;
        private System.Windows.Forms.PropertyGrid prgInflectionPointsExtractParams;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.NumericUpDown nudInflectionPointsExtractRasterStepY;
        private System.Windows.Forms.NumericUpDown nudInflectionPointsExtractRasterStepX;
        private System.Windows.Forms.Label lblInflectionPointsExtractRasterStep;
        private System.Windows.Forms.PropertyGrid prgPeUnparallelPlatesStandingOnAPlateParams;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Label lblPoseEstimationMethodType;
        private System.Windows.Forms.ComboBox cbxPoseEstimationMethodType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.NumericUpDown nudNormalEstimationMinSearchRadius;
        private System.Windows.Forms.Label lblNormalEstimationMinSearchRadius;
        private System.Windows.Forms.NumericUpDown nudMinPreSamplingDist;
        private System.Windows.Forms.Label lblMinPreSamplingDist;
        private System.Windows.Forms.Label lblLineDistFactor;
        private System.Windows.Forms.NumericUpDown nudLineDistFactor;
        private System.Windows.Forms.GroupBox gbSceneType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.RadioButton rdo600P;
        private System.Windows.Forms.RadioButton rdoLargeLineLaser;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.NumericUpDown nudMinPreSamplingDistForIfc;
        private System.Windows.Forms.Label lblMinPreSamplingDistForIfc;
        private System.Windows.Forms.Panel pnlControl;
        private System.Windows.Forms.GroupBox gbEarPlateRemovalUsingArea;
        private System.Windows.Forms.TableLayoutPanel tlpEarPlateRemovalParams;
        private System.Windows.Forms.Label lblEarPlateArea;
        private System.Windows.Forms.NumericUpDown nudEarPlateArea;
        private System.Windows.Forms.CheckBox cbxEarPlateRemovalEnabled;
        private System.Windows.Forms.GroupBox gbBinarySegment;
        private System.Windows.Forms.TableLayoutPanel tlpBinarySegmentParams;
        private System.Windows.Forms.Label lblReductionFactor;
        private System.Windows.Forms.NumericUpDown nudReductionFactor;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The combo box is bound to the enum values themselves, so SelectedItem holds a
        /// PoseEstimationMethodTypeCli. updateFrm assigns that type, and the commit handler casts
        /// back to it.
        /// </summary>
        public frmRoughLocateDebug()
        {
            InitializeComponent();

            // 下拉选项初始化
            //
            cbxPoseEstimationMethodType.DataSource = Enum.GetValues(typeof(PoseEstimationMethodTypeCli));
        }

        /// <summary>
        /// updateFrm runs first so that a hidden instance shown again reflects any config changes
        /// made since it was last visible.
        /// </summary>
        public void showFrm()
        {
            updateFrm();
            Show();
        }

        /// <summary>
        /// Setting Value or Checked on a control fires its ValueChanged or CheckedChanged handler
        /// when the value differs, which writes the same value back into userConfig.
        /// NumericUpDown.Value throws ArgumentOutOfRangeException if a config value lies outside
        /// the control's Minimum..Maximum. For example, nudLineDistFactor allows 0..5 and the
        /// controls without explicit limits use the default 0..100.
        /// </summary>
        private void updateFrm()
        {
            // 初定位场景类型选择
            //
            if (Common.userConfig.roughLocateDevice == RoughLocateTypeCli.eUnknown)
            {
                // MessageBoxButtons.YesNo offers no cancel path, so after this prompt the device
                // is either e600P or eLargeLineLaser.
                var dlgResult = MessageBox.Show("当前初定位场景未知，请指定初定位场景：Yes=600P, No=大线扫", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dlgResult == DialogResult.Yes)
                {
                    Common.userConfig.roughLocateDevice = RoughLocateTypeCli.e600P;
                }
                else if (dlgResult == DialogResult.No)
                {
                    Common.userConfig.roughLocateDevice = RoughLocateTypeCli.eLargeLineLaser;
                }
            }

            // The scene-type group starts hidden on every refresh. A right-click in the result box
            // (tbxLocateResult_MouseDown) toggles it.
            gbSceneType.Visible = false;
            rdo600P.Checked = Common.userConfig.roughLocateDevice == RoughLocateTypeCli.e600P;
            rdoLargeLineLaser.Checked = Common.userConfig.roughLocateDevice == RoughLocateTypeCli.eLargeLineLaser;
            // The locator is told the device type on every refresh, including the case where the
            // prompt above just chose it.
            Common.RoughLocate.setRoughLocateType(Common.userConfig.roughLocateDevice);

            // 场景上下文参数
            // 
            nudMinPreSamplingDist.Value = (decimal)Common.userConfig.algorithmParams.min_scene_cloud_pre_sampling_dist;
            nudNormalEstimationMinSearchRadius.Value = (decimal)Common.userConfig.algorithmParams.min_normal_estiamtion_search_radius;
            nudLineDistFactor.Value = (decimal)Common.userConfig.algorithmParams.max_scene_cloud_line_dist_factor;

            // （所有场景统一的）拐点相关参数
            //
            nudMinPreSamplingDistForIfc.Value = (decimal)Common.userConfig.algorithmParams.scene_cloud_pre_sampling_for_ifc_min_dist;
            // A PropertyGrid edits the object set as SelectedObject directly, so these grids need
            // no change handlers in this form.
            prgInflectionPointsExtractParams.SelectedObject = Common.userConfig.algorithmParams.inflect_points_extract_params;
            nudInflectionPointsExtractRasterStepX.Value = (decimal)Common.userConfig.algorithmParams.inflect_points_extract_raster_step_x;
            nudInflectionPointsExtractRasterStepY.Value = (decimal)Common.userConfig.algorithmParams.inflect_points_extract_raster_step_y;

            // （600P特有的）平面过滤参数、工作台参数
            //
            cbxPlaneFilterEnabled.Checked = Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.plane_filter_enabled;
            // The enabled state is also set here because CheckedChanged does not fire when the
            // loaded value equals the checkbox's current state.
            tlpPlaneFilterParams.Enabled = cbxPlaneFilterEnabled.Checked;
            nudWorkbenchOffset.Value = (decimal)Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.plane_filter_offset;

            // （大线扫特有的）ROI
            //
            cbxRoiFilterEnabled.Checked = Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.roi_filter_enabled;
            panelBackgroundRemovalUsingRoi.Enabled = cbxRoiFilterEnabled.Checked;
            // If workbenchIdx is neither A nor B, both radios end up unchecked and
            // btnAjustRoi_Click does nothing.
            rdoWorkbenchA.Checked = Common.userConfig.workbenchIdx == TWorkbenchIdxRef.eWkbPose_A;
            rdoWorkbenchB.Checked = Common.userConfig.workbenchIdx == TWorkbenchIdxRef.eWkbPose_B;

            // 耳板去除
            //
            cbxEarPlateRemovalEnabled.Checked = Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.ear_plate_removal_enabled;
            tlpEarPlateRemovalParams.Enabled = cbxEarPlateRemovalEnabled.Checked;
            // ear_plate_max_area is stored as an int, and the control limits it to -10000..10000.
            nudEarPlateArea.Value = (decimal)Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.ear_plate_max_area;

            // 连通域分割
            //
            nudReductionFactor.Value = (decimal)Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.reduction_factor;

            // 拍摄状态完整性判断
            //
            prgCloudCompleteCheckOption_CompletelyScanning.SelectedObject = Common.userConfig.algorithmParams.scc_standing_plates_params;

            // 位姿评估参数
            // 
            cbxPoseEstimationMethodType.SelectedItem = Common.userConfig.algorithmParams.pe_method_type;
            // Assigning SelectedItem does not raise SelectionChangeCommitted, so this refresh does
            // not write pe_method_type back.
            prgPoseScoringOption.SelectedObject = Common.userConfig.algorithmParams.pose_scoring_params;

            prgPePlatesStandingOnAPlateParams.SelectedObject = Common.userConfig.algorithmParams.pe_standing_plates_params;
            prgPeUnparallelPlatesStandingOnAPlateParams.SelectedObject = Common.userConfig.algorithmParams.pe_unparallel_plates_params;

            // UX
            //
            cbxVisualizeCandidatePoses.Checked = false; // 避免卡顿
            cbxVisualizeInterResult.Checked = false; // 避免卡顿
            // This fires chkShowLocateRes_CheckedChanged when the value changes, which also
            // forwards the flag to the locator.
            cbx3DVisualizeWindowEnabled.Checked = Common.userConfig.enabled3DVisualizeWindow;
        }

        /// <summary>
        /// This handler and the other ...Option_Click handlers implement collapsible sections. Each
        /// flips the panel's Visible flag and shows ↑ in the button text while the panel is open
        /// and ↓ while it is closed.
        /// </summary>
        private void btnBackgourndRemovalOption_Click(object sender, EventArgs e)
        {
            panelBackgourndRemovalOption.Visible = !panelBackgourndRemovalOption.Visible;
            if (panelBackgourndRemovalOption.Visible)
            {
                btnBackgourndRemovalOption.Text = "↑ 场景点云背景过滤";
            }
            else
            {
                btnBackgourndRemovalOption.Text = "↓ 场景点云背景过滤";
            }
        }

        /// <summary>
        /// After the first click the button text becomes 配准 rather than the designer's initial
        /// 位姿评估.
        /// </summary>
        private void btnMatchOption_Click(object sender, EventArgs e)
        {
            panelMatchOption.Visible = !panelMatchOption.Visible;
            if (panelMatchOption.Visible)
            {
                btnMatchOption.Text = "↑ 配准";
            }
            else
            {
                btnMatchOption.Text = "↓ 配准";
            }
        }

        /// <summary>
        /// Capture always uses sensor index 0. That index selects the COM port, laser frequency and
        /// duty cycle from the per-sensor config arrays.
        /// </summary>
        private void btnStartCaptureSceneCloud_Click(object sender, EventArgs e)
        {
            int sensorIdx = 0;

            // 启动线激光
            //
            TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[sensorIdx], (int)Common.userConfig.laserFrequency[sensorIdx], (int)Common.userConfig.laserDutyCycle[sensorIdx], sensorIdx);

            // 启用运动学相机
            //
            TScanPointCloudRef scanPointCloudParams = new TScanPointCloudRef();

            // The buffer and sampling limits come from userConfig, while the segment settings come
            // from runningConfig.
            scanPointCloudParams.mMaxBuffSize = Common.userConfig.scanPointCloudCacheSize;
            scanPointCloudParams.mRowsDownSamplingSize = Common.userConfig.collectPoint_SamplingSize;
            scanPointCloudParams.mMinRobotMoveDis = (float)Common.userConfig.collectPoint_distance;

            scanPointCloudParams.mNeedCalcSegmentEndPoint = Common.runningConfig.needCalcSegmentPoints;
            scanPointCloudParams.mMaxSegmentLen = Common.runningConfig.maxSegmentLen;
            scanPointCloudParams.mMinSegmentLen = Common.runningConfig.minSegmentLen;

            // 开始收集点云
            //
            Common.PointCloudRef.beginCollectCloud(scanPointCloudParams, sensorIdx);
        }

        /// <summary>
        /// Collection is stopped before the laser is closed, mirroring the start order.
        /// </summary>
        private void btnStopCaptureSceneCloud_Click(object sender, EventArgs e)
        {
            int sensorIdx = 0;

            Common.PointCloudRef.stopCollectCloud(sensorIdx, true, false);
            TLaserSystemRef.closeDeviceLaser(sensorIdx);
        }

        /// <summary>
        /// Models are .buf files, and the dialog starts in the last directory a model was picked
        /// from.
        /// </summary>
        private void btnLoadModel_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "选择工件模型";
            openFileDialog.CheckFileExists = true;
            openFileDialog.Filter = "(*.buf)|*.buf";
            openFileDialog.InitialDirectory = Common.userConfig.locateModelFileInitDir;

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            // The directory is remembered before loading, so the next dialog opens there even if
            // loadModel fails.
            Common.userConfig.locateModelFileInitDir = Path.GetDirectoryName(openFileDialog.FileName);
            Common.RoughLocate.loadModel(openFileDialog.FileName);
        }

        /// <summary>
        /// Scene clouds are picked as .pcd files, but the path handed to the locator depends on the
        /// device type.
        /// </summary>
        private void btnOpenSceneCloud_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "选择场景点云";
            openFileDialog.CheckFileExists = true;
            openFileDialog.Filter = "(*.pcd)|*.pcd";
            openFileDialog.InitialDirectory = Common.userConfig.locateSceneCloudFileInitDir;

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Common.userConfig.locateSceneCloudFileInitDir = Path.GetDirectoryName(openFileDialog.FileName);

            // For 600P the extension is stripped. For example, C:\scans\part1.pcd is passed as
            // C:\scans\part1.
            if (Common.userConfig.roughLocateDevice == RoughLocateTypeCli.e600P)
            {
                var dir = Path.GetDirectoryName(openFileDialog.FileName);
                var fileName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);

                Common.RoughLocate.loadSceneCloud(dir + "\\" + fileName);
            }
            else if (Common.userConfig.roughLocateDevice == RoughLocateTypeCli.eLargeLineLaser)
            {
                var dir = Path.GetDirectoryName(openFileDialog.FileName);

                Common.RoughLocate.loadSceneCloud(dir);
            }
        }

        /// <summary>
        /// The state goes in as eNeedEstimation and is updated by reference, while resultsVec is
        /// filled by the locator.
        /// </summary>
        private void btnLocate_Click(object sender, EventArgs e)
        {
            var needEstimation = RoughLocateStateRef.eNeedEstimation;

            var resultsVec = new List<float>();
            Common.RoughLocate.locate(ref needEstimation, ref resultsVec);

            // On success the first 12 floats are read row-major as a 3×4 matrix, and the fixed row
            // "0 0 0 1" completes a 4×4 homogeneous transform. Fewer than 12 values throws
            // ArgumentOutOfRangeException.
            if (needEstimation == RoughLocateStateRef.eSucceed)
            {
                var results = new StringBuilder("eSucceed: ");
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // The index 4*i+j walks the matrix row by row. For example, row 1, column
                        // 2 reads element 6. Each value is printed with 8 decimal places.
                        results.AppendFormat("{0:F8}", resultsVec[4 * i + j]);
                        results.Append(" ");
                    }
                }
                results.Append("0 0 0 1");
                tbxLocateResult.Text = results.ToString();
            }
            else
            {
                // Any other state is shown by its enum name.
                tbxLocateResult.Text = needEstimation.ToString();
            }
        }

        /// <summary>
        /// This and the other ValueChanged handlers change only the shared config. Pushing the
        /// values through Common.applyRoughLocateParams happens in btnApplyParams_Click.
        /// </summary>
        private void nudWorkbenchOffset_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.plane_filter_offset = (float)nudWorkbenchOffset.Value;
        }

        /// <summary>
        /// The ROI box pose of the workbench picked by the radio buttons is passed by reference, so
        /// adjustRoi can edit that config field in place.
        /// </summary>
        private void btnAjustRoi_Click(object sender, EventArgs e)
        {
            if (rdoWorkbenchA.Checked)
            {
                // A false return is logged as an error saying the reference cloud is empty, and
                // the pose may be unchanged.
                if (!Common.RoughLocate.adjustRoi(ref Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.roi_filter_box_pose_a))
                    TLogView.log(TLogLevel.eError, "参考点云为空");
            }
            else if (rdoWorkbenchB.Checked)
            {
                if (!Common.RoughLocate.adjustRoi(ref Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.roi_filter_box_pose_b))
                    TLogView.log(TLogLevel.eError, "参考点云为空");
            }
        }

        // 应用参数
        //
        private void btnApplyParams_Click(object sender, EventArgs e)
        {
            // The parameters are applied first and the log line is written next. The whole
            // userConfig, including changes made outside this form, is then saved under the
            // directory returned by the vision system.
            Common.applyRoughLocateParams();
            TLogView.log(TLogLevel.eInfo, "应用初定位参数成功");

            // 持久化
            //
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
        }

        /// <summary>
        /// Only user-initiated closes are intercepted. Closes for other reasons, such as
        /// application exit or an owner closing, proceed normally and dispose the form.
        /// </summary>
        private void frmRoughLocateTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;

            Hide();

            // Closing by the user is cancelled, so the same instance is kept and
            // showFrm can reuse it.
            e.Cancel = true; // 隐藏而非完全关闭
        }

        private void btnCloudCompleteCheckOption_Click(object sender, EventArgs e)
        {
            panelCloudCompleteCheckOption.Visible = !panelCloudCompleteCheckOption.Visible;
            if (panelCloudCompleteCheckOption.Visible)
            {
                btnCloudCompleteCheckOption.Text = "↑ 场景点云基本信息完整性判断";
            }
            else
            {
                btnCloudCompleteCheckOption.Text = "↓ 场景点云基本信息完整性判断";
            }
        }

        /// <summary>
        /// The ROI controls are enabled only while the filter is on. Their values stay in config
        /// either way.
        /// </summary>
        private void cbxRoiFilterEnabled_CheckedChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.roi_filter_enabled = cbxRoiFilterEnabled.Checked;
            panelBackgroundRemovalUsingRoi.Enabled = cbxRoiFilterEnabled.Checked;
        }

        /// <summary>
        /// The visualization flags are forwarded straight to the locator and are never stored in
        /// userConfig, which is why updateFrm simply resets them to unchecked.
        /// </summary>
        private void cbxVisualizeInterResult_CheckedChanged(object sender, EventArgs e)
        {
            Common.RoughLocate.setVisualizeInterResult(cbxVisualizeInterResult.Checked);
        }

        /// <summary>
        /// The Click event is used rather than CheckedChanged, so the Checked assignments in
        /// updateFrm do not rewrite workbenchIdx.
        /// </summary>
        private void rdoWorkbenchA_Click(object sender, EventArgs e)
        {
            Common.userConfig.workbenchIdx = TWorkbenchIdxRef.eWkbPose_A;
        }

        private void rdoWorkbenchB_Click(object sender, EventArgs e)
        {
            Common.userConfig.workbenchIdx = TWorkbenchIdxRef.eWkbPose_B;
        }

        /// <summary>
        /// Nothing changes unless the user confirms with Yes.
        /// </summary>
        private void btnRecoverParams_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes != MessageBox.Show("确认恢复初定位默认参数?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;

            Common.recoverRoughLocateParams();
            // updateFrm must follow the reset. Without it, the controls would still show the old
            // values and write them back on the next edit.
            updateFrm();
            TLogView.log(TLogLevel.eInfo, "恢复初定位默认参数成功");
        }

        private void cbxVisualizeCandidatePoses_CheckedChanged(object sender, EventArgs e)
        {
            Common.RoughLocate.setVisualizeCandidatePoses(cbxVisualizeCandidatePoses.Checked);
        }

        /// <summary>
        /// This handler is wired to cbx3DVisualizeWindowEnabled in InitializeComponent. Unlike the
        /// other visualization flags, this one is persisted in userConfig as well as sent to the
        /// locator.
        /// </summary>
        private void chkShowLocateRes_CheckedChanged(object sender, EventArgs e)
        {
            Common.userConfig.enabled3DVisualizeWindow = cbx3DVisualizeWindowEnabled.Checked;
            Common.RoughLocate.set3DVisualizeWindowEnabled(Common.userConfig.enabled3DVisualizeWindow);
        }

        private void cbxPlaneFilterEnabled_CheckedChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.plane_filter_enabled = cbxPlaneFilterEnabled.Checked;
            tlpPlaneFilterParams.Enabled = cbxPlaneFilterEnabled.Checked;
        }

        private void nudNormalEstimationMinSearchRadius_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.min_normal_estiamtion_search_radius = (float)nudNormalEstimationMinSearchRadius.Value;
        }

        private void nudMinPreSamplingDist_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.min_scene_cloud_pre_sampling_dist = (float)nudMinPreSamplingDist.Value;
        }

        private void nudLineDistFactor_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.max_scene_cloud_line_dist_factor = (float)nudLineDistFactor.Value;
        }

        private void nudInflectionPointsExtractRasterStepX_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.inflect_points_extract_raster_step_x = (float)nudInflectionPointsExtractRasterStepX.Value;
        }

        private void nudInflectionPointsExtractRasterStepY_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.inflect_points_extract_raster_step_y = (float)nudInflectionPointsExtractRasterStepY.Value;
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user choice, so this cast always sees an item
        /// from the enum-bound list.
        /// </summary>
        private void cbxPoseEstimationMethodType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.pe_method_type = (PoseEstimationMethodTypeCli)cbxPoseEstimationMethodType.SelectedItem;
        }

        /// <summary>
        /// These radios sit in the normally hidden scene-type group. A click switches the device in
        /// both config and locator at once, without Apply, and it also changes how
        /// btnOpenSceneCloud_Click builds the load path.
        /// </summary>
        private void rdo600P_Click(object sender, EventArgs e)
        {
            Common.userConfig.roughLocateDevice = RoughLocateTypeCli.e600P;
            Common.RoughLocate.setRoughLocateType(Common.userConfig.roughLocateDevice);
        }

        private void rdoLargeLineLaser_Click(object sender, EventArgs e)
        {
            Common.userConfig.roughLocateDevice = RoughLocateTypeCli.eLargeLineLaser;
            Common.RoughLocate.setRoughLocateType(Common.userConfig.roughLocateDevice);
        }

        private void btnCloudPreprocessOption_Click(object sender, EventArgs e)
        {
            panelCloudPreprocessOption.Visible = !panelCloudPreprocessOption.Visible;
            if (panelCloudPreprocessOption.Visible)
            {
                btnCloudPreprocessOption.Text = "↑ 场景点云预处理";
            }
            else
            {
                btnCloudPreprocessOption.Text = "↓ 场景点云预处理";
            }
        }

        /// <summary>
        /// This value feeds the inflection-point stage, separate from
        /// min_scene_cloud_pre_sampling_dist used by the general pre-processing.
        /// </summary>
        private void nudMinPreSamplingDistForIfc_ValueChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.scene_cloud_pre_sampling_for_ifc_min_dist = (float)nudMinPreSamplingDistForIfc.Value;
        }

        /// <summary>
        /// A right-click on the result box is the only way to show or hide the scene-type selector.
        /// </summary>
        private void tbxLocateResult_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                gbSceneType.Visible = !gbSceneType.Visible;
            }
        }

        private void cbxEarPlateRemovalEnabled_CheckedChanged(object sender, EventArgs e)
        {
            Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.ear_plate_removal_enabled = cbxEarPlateRemovalEnabled.Checked;
            tlpEarPlateRemovalParams.Enabled = cbxEarPlateRemovalEnabled.Checked;
        }

        private void nudEarPlateArea_ValueChanged(object sender, EventArgs e)
        {
            // The cast to int truncates toward zero, though the control shows whole numbers by
            // default.
            Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.ear_plate_max_area = (int)nudEarPlateArea.Value;
        }

        private void nudReductionFactor_ValueChanged(object sender, EventArgs e)
        {
            // reduction_factor is also an int, limited by the control to -10000..10000.
            Common.userConfig.algorithmParams.workpiece_cloud_segmentation_params.reduction_factor = (int)nudReductionFactor.Value;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here. The controls are released by base.Dispose
            // through the form's Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLoadModel = new System.Windows.Forms.Button();
            this.gbModel = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gbSceneCloud = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOpenSceneCloud = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnStartCaptureSceneCloud = new System.Windows.Forms.Button();
            this.btnStopCaptureSceneCloud = new System.Windows.Forms.Button();
            this.gbLocate = new System.Windows.Forms.GroupBox();
            this.tbxLocateResult = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnLocate = new System.Windows.Forms.Button();
            this.gbParams = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRecoverParams = new System.Windows.Forms.Button();
            this.btnApplyParams = new System.Windows.Forms.Button();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.cbx3DVisualizeWindowEnabled = new System.Windows.Forms.CheckBox();
            this.cbxVisualizeInterResult = new System.Windows.Forms.CheckBox();
            this.cbxVisualizeCandidatePoses = new System.Windows.Forms.CheckBox();
            this.panelMatchOption = new System.Windows.Forms.Panel();
            this.gbPoseEstiamtionWithRPOption = new System.Windows.Forms.GroupBox();
            this.prgPeUnparallelPlatesStandingOnAPlateParams = new System.Windows.Forms.PropertyGrid();
            this.prgPePlatesStandingOnAPlateParams = new System.Windows.Forms.PropertyGrid();
            this.gbPoseScoringOption = new System.Windows.Forms.GroupBox();
            this.prgPoseScoringOption = new System.Windows.Forms.PropertyGrid();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPoseEstimationMethodType = new System.Windows.Forms.Label();
            this.cbxPoseEstimationMethodType = new System.Windows.Forms.ComboBox();
            this.btnMatchOption = new System.Windows.Forms.Button();
            this.panelCloudCompleteCheckOption = new System.Windows.Forms.Panel();
            this.prgCloudCompleteCheckOption_CompletelyScanning = new System.Windows.Forms.PropertyGrid();
            this.btnCloudCompleteCheckOption = new System.Windows.Forms.Button();
            this.panelCloudDenoisingOption = new System.Windows.Forms.Panel();
            this.panelBackgourndRemovalOption = new System.Windows.Forms.Panel();
            this.gbBackgroundRemovalUsingRoi = new System.Windows.Forms.GroupBox();
            this.gbBinarySegment = new System.Windows.Forms.GroupBox();
            this.tlpBinarySegmentParams = new System.Windows.Forms.TableLayoutPanel();
            this.lblReductionFactor = new System.Windows.Forms.Label();
            this.nudReductionFactor = new System.Windows.Forms.NumericUpDown();
            this.gbEarPlateRemovalUsingArea = new System.Windows.Forms.GroupBox();
            this.tlpEarPlateRemovalParams = new System.Windows.Forms.TableLayoutPanel();
            this.lblEarPlateArea = new System.Windows.Forms.Label();
            this.nudEarPlateArea = new System.Windows.Forms.NumericUpDown();
            this.cbxEarPlateRemovalEnabled = new System.Windows.Forms.CheckBox();
            this.panelBackgroundRemovalUsingRoi = new System.Windows.Forms.Panel();
            this.btnAjustRoi = new System.Windows.Forms.Button();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoWorkbenchA = new System.Windows.Forms.RadioButton();
            this.rdoWorkbenchB = new System.Windows.Forms.RadioButton();
            this.cbxRoiFilterEnabled = new System.Windows.Forms.CheckBox();
            this.gbBackgroundRemovalUsingWorkbench = new System.Windows.Forms.GroupBox();
            this.tlpPlaneFilterParams = new System.Windows.Forms.TableLayoutPanel();
            this.lblWorkbenchOffset = new System.Windows.Forms.Label();
            this.nudWorkbenchOffset = new System.Windows.Forms.NumericUpDown();
            this.cbxPlaneFilterEnabled = new System.Windows.Forms.CheckBox();
            this.btnBackgourndRemovalOption = new System.Windows.Forms.Button();
            this.panelCloudPreprocessOption = new System.Windows.Forms.Panel();
            this.gbInflectionPointsExtract = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.nudInflectionPointsExtractRasterStepY = new System.Windows.Forms.NumericUpDown();
            this.nudInflectionPointsExtractRasterStepX = new System.Windows.Forms.NumericUpDown();
            this.lblInflectionPointsExtractRasterStep = new System.Windows.Forms.Label();
            this.prgInflectionPointsExtractParams = new System.Windows.Forms.PropertyGrid();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.nudMinPreSamplingDistForIfc = new System.Windows.Forms.NumericUpDown();
            this.lblMinPreSamplingDistForIfc = new System.Windows.Forms.Label();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.nudNormalEstimationMinSearchRadius = new System.Windows.Forms.NumericUpDown();
            this.lblNormalEstimationMinSearchRadius = new System.Windows.Forms.Label();
            this.nudMinPreSamplingDist = new System.Windows.Forms.NumericUpDown();
            this.lblMinPreSamplingDist = new System.Windows.Forms.Label();
            this.lblLineDistFactor = new System.Windows.Forms.Label();
            this.nudLineDistFactor = new System.Windows.Forms.NumericUpDown();
            this.btnCloudPreprocessOption = new System.Windows.Forms.Button();
            this.placeholder1 = new System.Windows.Forms.Panel();
            this.gbSceneType = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.rdo600P = new System.Windows.Forms.RadioButton();
            this.rdoLargeLineLaser = new System.Windows.Forms.RadioButton();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.gbModel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbSceneCloud.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbLocate.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbParams.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.panelMatchOption.SuspendLayout();
            this.gbPoseEstiamtionWithRPOption.SuspendLayout();
            this.gbPoseScoringOption.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.panelCloudCompleteCheckOption.SuspendLayout();
            this.panelBackgourndRemovalOption.SuspendLayout();
            this.gbBackgroundRemovalUsingRoi.SuspendLayout();
            this.gbBinarySegment.SuspendLayout();
            this.tlpBinarySegmentParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReductionFactor)).BeginInit();
            this.gbEarPlateRemovalUsingArea.SuspendLayout();
            this.tlpEarPlateRemovalParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEarPlateArea)).BeginInit();
            this.panelBackgroundRemovalUsingRoi.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.gbBackgroundRemovalUsingWorkbench.SuspendLayout();
            this.tlpPlaneFilterParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkbenchOffset)).BeginInit();
            this.panelCloudPreprocessOption.SuspendLayout();
            this.gbInflectionPointsExtract.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInflectionPointsExtractRasterStepY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInflectionPointsExtractRasterStepX)).BeginInit();
            this.tableLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinPreSamplingDistForIfc)).BeginInit();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNormalEstimationMinSearchRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinPreSamplingDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLineDistFactor)).BeginInit();
            this.gbSceneType.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.SuspendLayout();
            //
            // btnLoadModel
            //
            this.btnLoadModel.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnLoadModel.Location = new System.Drawing.Point(3, 3);
            this.btnLoadModel.Name = "btnLoadModel";
            this.btnLoadModel.Size = new System.Drawing.Size(355, 30);
            this.btnLoadModel.TabIndex = 0;
            this.btnLoadModel.Text = "加载工件模型";
            this.btnLoadModel.UseVisualStyleBackColor = true;
            this.btnLoadModel.Click += new System.EventHandler(this.btnLoadModel_Click);
            //
            // gbModel
            //
            this.gbModel.AutoSize = true;
            this.gbModel.Controls.Add(this.tableLayoutPanel1);
            this.gbModel.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbModel.Location = new System.Drawing.Point(0, 0);
            this.gbModel.Name = "gbModel";
            this.gbModel.Size = new System.Drawing.Size(367, 56);
            this.gbModel.TabIndex = 1;
            this.gbModel.TabStop = false;
            this.gbModel.Text = "1. 工件模型";
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.btnLoadModel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(361, 36);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // gbSceneCloud
            //
            this.gbSceneCloud.AutoSize = true;
            this.gbSceneCloud.Controls.Add(this.tableLayoutPanel6);
            this.gbSceneCloud.Controls.Add(this.tableLayoutPanel2);
            this.gbSceneCloud.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSceneCloud.Location = new System.Drawing.Point(0, 56);
            this.gbSceneCloud.Name = "gbSceneCloud";
            this.gbSceneCloud.Size = new System.Drawing.Size(367, 92);
            this.gbSceneCloud.TabIndex = 2;
            this.gbSceneCloud.TabStop = false;
            this.gbSceneCloud.Text = "2. 场景点云（手动采集）";
            //
            // tableLayoutPanel6
            //
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.btnOpenSceneCloud, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 53);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(361, 36);
            this.tableLayoutPanel6.TabIndex = 1;
            //
            // btnOpenSceneCloud
            //
            this.btnOpenSceneCloud.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnOpenSceneCloud.Location = new System.Drawing.Point(3, 3);
            this.btnOpenSceneCloud.Name = "btnOpenSceneCloud";
            this.btnOpenSceneCloud.Size = new System.Drawing.Size(355, 30);
            this.btnOpenSceneCloud.TabIndex = 0;
            this.btnOpenSceneCloud.Text = "打开采集到的点云";
            this.btnOpenSceneCloud.UseVisualStyleBackColor = true;
            this.btnOpenSceneCloud.Click += new System.EventHandler(this.btnOpenSceneCloud_Click);
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.btnStartCaptureSceneCloud, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnStopCaptureSceneCloud, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(361, 36);
            this.tableLayoutPanel2.TabIndex = 0;
            //
            // btnStartCaptureSceneCloud
            //
            this.btnStartCaptureSceneCloud.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStartCaptureSceneCloud.Location = new System.Drawing.Point(3, 3);
            this.btnStartCaptureSceneCloud.Name = "btnStartCaptureSceneCloud";
            this.btnStartCaptureSceneCloud.Size = new System.Drawing.Size(174, 30);
            this.btnStartCaptureSceneCloud.TabIndex = 0;
            this.btnStartCaptureSceneCloud.Text = "开始采集";
            this.btnStartCaptureSceneCloud.UseVisualStyleBackColor = true;
            this.btnStartCaptureSceneCloud.Click += new System.EventHandler(this.btnStartCaptureSceneCloud_Click);
            //
            // btnStopCaptureSceneCloud
            //
            this.btnStopCaptureSceneCloud.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStopCaptureSceneCloud.Location = new System.Drawing.Point(183, 3);
            this.btnStopCaptureSceneCloud.Name = "btnStopCaptureSceneCloud";
            this.btnStopCaptureSceneCloud.Size = new System.Drawing.Size(175, 30);
            this.btnStopCaptureSceneCloud.TabIndex = 1;
            this.btnStopCaptureSceneCloud.Text = "停止采集";
            this.btnStopCaptureSceneCloud.UseVisualStyleBackColor = true;
            this.btnStopCaptureSceneCloud.Click += new System.EventHandler(this.btnStopCaptureSceneCloud_Click);
            //
            // gbLocate
            //
            this.gbLocate.AutoSize = true;
            this.gbLocate.Controls.Add(this.tbxLocateResult);
            this.gbLocate.Controls.Add(this.tableLayoutPanel3);
            this.gbLocate.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLocate.Location = new System.Drawing.Point(0, 148);
            this.gbLocate.Name = "gbLocate";
            this.gbLocate.Size = new System.Drawing.Size(367, 141);
            this.gbLocate.TabIndex = 3;
            this.gbLocate.TabStop = false;
            this.gbLocate.Text = "3. 定位";
            //
            // tbxLocateResult
            //
            this.tbxLocateResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbxLocateResult.Location = new System.Drawing.Point(3, 73);
            this.tbxLocateResult.Multiline = true;
            this.tbxLocateResult.Name = "tbxLocateResult";
            this.tbxLocateResult.ReadOnly = true;
            this.tbxLocateResult.Size = new System.Drawing.Size(361, 65);
            this.tbxLocateResult.TabIndex = 1;
            this.tbxLocateResult.MouseDown += new MouseEventHandler(this.tbxLocateResult_MouseDown);
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.btnLocate, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(361, 56);
            this.tableLayoutPanel3.TabIndex = 0;
            //
            // btnLocate
            //
            this.btnLocate.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnLocate.Location = new System.Drawing.Point(3, 3);
            this.btnLocate.Name = "btnLocate";
            this.btnLocate.Size = new System.Drawing.Size(355, 30);
            this.btnLocate.TabIndex = 0;
            this.btnLocate.Text = "配准定位";
            this.btnLocate.UseVisualStyleBackColor = true;
            this.btnLocate.Click += new System.EventHandler(this.btnLocate_Click);
            //
            // gbParams
            //
            this.gbParams.AutoSize = true;
            this.gbParams.Controls.Add(this.tableLayoutPanel9);
            this.gbParams.Controls.Add(this.tableLayoutPanel10);
            this.gbParams.Controls.Add(this.panelMatchOption);
            this.gbParams.Controls.Add(this.btnMatchOption);
            this.gbParams.Controls.Add(this.panelCloudCompleteCheckOption);
            this.gbParams.Controls.Add(this.btnCloudCompleteCheckOption);
            this.gbParams.Controls.Add(this.panelCloudDenoisingOption);
            this.gbParams.Controls.Add(this.panelBackgourndRemovalOption);
            this.gbParams.Controls.Add(this.btnBackgourndRemovalOption);
            this.gbParams.Controls.Add(this.panelCloudPreprocessOption);
            this.gbParams.Controls.Add(this.btnCloudPreprocessOption);
            this.gbParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbParams.Location = new System.Drawing.Point(0, 317);
            this.gbParams.Name = "gbParams";
            this.gbParams.Size = new System.Drawing.Size(367, 1020);
            this.gbParams.TabIndex = 7;
            this.gbParams.TabStop = false;
            this.gbParams.Text = "参数设置";
            //
            // tableLayoutPanel9
            //
            this.tableLayoutPanel9.AutoSize = true;
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel9.Controls.Add(this.btnRecoverParams, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.btnApplyParams, 0, 0);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 971);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(361, 46);
            this.tableLayoutPanel9.TabIndex = 21;
            //
            // btnRecoverParams
            //
            this.btnRecoverParams.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRecoverParams.Location = new System.Drawing.Point(255, 3);
            this.btnRecoverParams.Name = "btnRecoverParams";
            this.btnRecoverParams.Size = new System.Drawing.Size(103, 40);
            this.btnRecoverParams.TabIndex = 13;
            this.btnRecoverParams.Text = "恢复默认参数";
            this.btnRecoverParams.UseVisualStyleBackColor = true;
            this.btnRecoverParams.Click += new System.EventHandler(this.btnRecoverParams_Click);
            //
            // btnApplyParams
            //
            this.btnApplyParams.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnApplyParams.Location = new System.Drawing.Point(3, 3);
            this.btnApplyParams.Name = "btnApplyParams";
            this.btnApplyParams.Size = new System.Drawing.Size(246, 40);
            this.btnApplyParams.TabIndex = 12;
            this.btnApplyParams.Text = "应用参数";
            this.btnApplyParams.UseVisualStyleBackColor = true;
            this.btnApplyParams.Click += new System.EventHandler(this.btnApplyParams_Click);
            //
            // tableLayoutPanel10
            //
            this.tableLayoutPanel10.AutoSize = true;
            this.tableLayoutPanel10.ColumnCount = 2;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.Controls.Add(this.cbx3DVisualizeWindowEnabled, 0, 1);
            this.tableLayoutPanel10.Controls.Add(this.cbxVisualizeInterResult, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.cbxVisualizeCandidatePoses, 0, 0);
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel10.Location = new System.Drawing.Point(3, 927);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 2;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.Size = new System.Drawing.Size(361, 44);
            this.tableLayoutPanel10.TabIndex = 22;
            //
            // cbx3DVisualizeWindowEnabled
            //
            this.cbx3DVisualizeWindowEnabled.AutoSize = true;
            this.cbx3DVisualizeWindowEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbx3DVisualizeWindowEnabled.Location = new System.Drawing.Point(3, 25);
            this.cbx3DVisualizeWindowEnabled.Name = "cbx3DVisualizeWindowEnabled";
            this.cbx3DVisualizeWindowEnabled.Size = new System.Drawing.Size(174, 16);
            this.cbx3DVisualizeWindowEnabled.TabIndex = 20;
            this.cbx3DVisualizeWindowEnabled.Text = "启用3D可视化窗口";
            this.cbx3DVisualizeWindowEnabled.UseVisualStyleBackColor = true;
            this.cbx3DVisualizeWindowEnabled.CheckedChanged += new System.EventHandler(this.chkShowLocateRes_CheckedChanged);
            //
            // cbxVisualizeInterResult
            //
            this.cbxVisualizeInterResult.AutoSize = true;
            this.cbxVisualizeInterResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxVisualizeInterResult.Location = new System.Drawing.Point(183, 3);
            this.cbxVisualizeInterResult.Name = "cbxVisualizeInterResult";
            this.cbxVisualizeInterResult.Size = new System.Drawing.Size(175, 16);
            this.cbxVisualizeInterResult.TabIndex = 19;
            this.cbxVisualizeInterResult.Text = "中间结果可视化";
            this.cbxVisualizeInterResult.UseVisualStyleBackColor = true;
            this.cbxVisualizeInterResult.CheckedChanged += new System.EventHandler(this.cbxVisualizeInterResult_CheckedChanged);
            //
            // cbxVisualizeCandidatePoses
            //
            this.cbxVisualizeCandidatePoses.AutoSize = true;
            this.cbxVisualizeCandidatePoses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxVisualizeCandidatePoses.Location = new System.Drawing.Point(3, 3);
            this.cbxVisualizeCandidatePoses.Name = "cbxVisualizeCandidatePoses";
            this.cbxVisualizeCandidatePoses.Size = new System.Drawing.Size(174, 16);
            this.cbxVisualizeCandidatePoses.TabIndex = 21;
            this.cbxVisualizeCandidatePoses.Text = "候选解可视化";
            this.cbxVisualizeCandidatePoses.UseVisualStyleBackColor = true;
            this.cbxVisualizeCandidatePoses.CheckedChanged += new System.EventHandler(this.cbxVisualizeCandidatePoses_CheckedChanged);
            //
            // panelMatchOption
            //
            this.panelMatchOption.AutoSize = true;
            this.panelMatchOption.Controls.Add(this.gbPoseEstiamtionWithRPOption);
            this.panelMatchOption.Controls.Add(this.gbPoseScoringOption);
            this.panelMatchOption.Controls.Add(this.tableLayoutPanel11);
            this.panelMatchOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMatchOption.Location = new System.Drawing.Point(3, 645);
            this.panelMatchOption.Name = "panelMatchOption";
            this.panelMatchOption.Size = new System.Drawing.Size(361, 282);
            this.panelMatchOption.TabIndex = 7;
            this.panelMatchOption.Visible = false;
            //
            // gbPoseEstiamtionWithRPOption
            //
            this.gbPoseEstiamtionWithRPOption.AutoSize = true;
            this.gbPoseEstiamtionWithRPOption.Controls.Add(this.prgPeUnparallelPlatesStandingOnAPlateParams);
            this.gbPoseEstiamtionWithRPOption.Controls.Add(this.prgPePlatesStandingOnAPlateParams);
            this.gbPoseEstiamtionWithRPOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPoseEstiamtionWithRPOption.Location = new System.Drawing.Point(0, 106);
            this.gbPoseEstiamtionWithRPOption.Name = "gbPoseEstiamtionWithRPOption";
            this.gbPoseEstiamtionWithRPOption.Size = new System.Drawing.Size(361, 176);
            this.gbPoseEstiamtionWithRPOption.TabIndex = 5;
            this.gbPoseEstiamtionWithRPOption.TabStop = false;
            this.gbPoseEstiamtionWithRPOption.Text = "位姿评估";
            //
            // prgPeUnparallelPlatesStandingOnAPlateParams
            //
            this.prgPeUnparallelPlatesStandingOnAPlateParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.prgPeUnparallelPlatesStandingOnAPlateParams.HelpVisible = false;
            this.prgPeUnparallelPlatesStandingOnAPlateParams.Location = new System.Drawing.Point(3, 95);
            this.prgPeUnparallelPlatesStandingOnAPlateParams.Name = "prgPeUnparallelPlatesStandingOnAPlateParams";
            this.prgPeUnparallelPlatesStandingOnAPlateParams.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.prgPeUnparallelPlatesStandingOnAPlateParams.Size = new System.Drawing.Size(355, 78);
            this.prgPeUnparallelPlatesStandingOnAPlateParams.TabIndex = 6;
            this.prgPeUnparallelPlatesStandingOnAPlateParams.ToolbarVisible = false;
            //
            // prgPePlatesStandingOnAPlateParams
            //
            this.prgPePlatesStandingOnAPlateParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.prgPePlatesStandingOnAPlateParams.HelpVisible = false;
            this.prgPePlatesStandingOnAPlateParams.Location = new System.Drawing.Point(3, 17);
            this.prgPePlatesStandingOnAPlateParams.Name = "prgPePlatesStandingOnAPlateParams";
            this.prgPePlatesStandingOnAPlateParams.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.prgPePlatesStandingOnAPlateParams.Size = new System.Drawing.Size(355, 78);
            this.prgPePlatesStandingOnAPlateParams.TabIndex = 5;
            this.prgPePlatesStandingOnAPlateParams.ToolbarVisible = false;
            //
            // gbPoseScoringOption
            //
            this.gbPoseScoringOption.AutoSize = true;
            this.gbPoseScoringOption.Controls.Add(this.prgPoseScoringOption);
            this.gbPoseScoringOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPoseScoringOption.Location = new System.Drawing.Point(0, 26);
            this.gbPoseScoringOption.Name = "gbPoseScoringOption";
            this.gbPoseScoringOption.Size = new System.Drawing.Size(361, 80);
            this.gbPoseScoringOption.TabIndex = 6;
            this.gbPoseScoringOption.TabStop = false;
            this.gbPoseScoringOption.Text = "位姿评分";
            //
            // prgPoseScoringOption
            //
            this.prgPoseScoringOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.prgPoseScoringOption.HelpVisible = false;
            this.prgPoseScoringOption.Location = new System.Drawing.Point(3, 17);
            this.prgPoseScoringOption.Name = "prgPoseScoringOption";
            this.prgPoseScoringOption.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.prgPoseScoringOption.Size = new System.Drawing.Size(355, 60);
            this.prgPoseScoringOption.TabIndex = 5;
            this.prgPoseScoringOption.ToolbarVisible = false;
            //
            // tableLayoutPanel11
            //
            this.tableLayoutPanel11.AutoSize = true;
            this.tableLayoutPanel11.ColumnCount = 2;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel11.Controls.Add(this.lblPoseEstimationMethodType, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.cbxPoseEstimationMethodType, 1, 0);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel11.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 1;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel11.Size = new System.Drawing.Size(361, 26);
            this.tableLayoutPanel11.TabIndex = 13;
            //
            // lblPoseEstimationMethodType
            //
            this.lblPoseEstimationMethodType.AutoSize = true;
            this.lblPoseEstimationMethodType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPoseEstimationMethodType.Location = new System.Drawing.Point(3, 0);
            this.lblPoseEstimationMethodType.Name = "lblPoseEstimationMethodType";
            this.lblPoseEstimationMethodType.Size = new System.Drawing.Size(174, 26);
            this.lblPoseEstimationMethodType.TabIndex = 0;
            this.lblPoseEstimationMethodType.Text = "位姿评估策略";
            this.lblPoseEstimationMethodType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // cbxPoseEstimationMethodType
            //
            this.cbxPoseEstimationMethodType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxPoseEstimationMethodType.FormattingEnabled = true;
            this.cbxPoseEstimationMethodType.Location = new System.Drawing.Point(183, 3);
            this.cbxPoseEstimationMethodType.Name = "cbxPoseEstimationMethodType";
            this.cbxPoseEstimationMethodType.Size = new System.Drawing.Size(175, 20);
            this.cbxPoseEstimationMethodType.TabIndex = 1;
            this.cbxPoseEstimationMethodType.SelectionChangeCommitted += new System.EventHandler(this.cbxPoseEstimationMethodType_SelectionChangeCommitted);
            //
            // btnMatchOption
            //
            this.btnMatchOption.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMatchOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMatchOption.Location = new System.Drawing.Point(3, 625);
            this.btnMatchOption.Name = "btnMatchOption";
            this.btnMatchOption.Size = new System.Drawing.Size(361, 20);
            this.btnMatchOption.TabIndex = 6;
            this.btnMatchOption.Text = "↓ 位姿评估";
            this.btnMatchOption.UseVisualStyleBackColor = false;
            this.btnMatchOption.Click += new System.EventHandler(this.btnMatchOption_Click);
            //
            // panelCloudCompleteCheckOption
            //
            this.panelCloudCompleteCheckOption.AutoSize = true;
            this.panelCloudCompleteCheckOption.Controls.Add(this.prgCloudCompleteCheckOption_CompletelyScanning);
            this.panelCloudCompleteCheckOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCloudCompleteCheckOption.Location = new System.Drawing.Point(3, 553);
            this.panelCloudCompleteCheckOption.Name = "panelCloudCompleteCheckOption";
            this.panelCloudCompleteCheckOption.Size = new System.Drawing.Size(361, 72);
            this.panelCloudCompleteCheckOption.TabIndex = 18;
            this.panelCloudCompleteCheckOption.Visible = false;
            //
            // prgCloudCompleteCheckOption_CompletelyScanning
            //
            this.prgCloudCompleteCheckOption_CompletelyScanning.Dock = System.Windows.Forms.DockStyle.Top;
            this.prgCloudCompleteCheckOption_CompletelyScanning.HelpVisible = false;
            this.prgCloudCompleteCheckOption_CompletelyScanning.Location = new System.Drawing.Point(0, 0);
            this.prgCloudCompleteCheckOption_CompletelyScanning.Name = "prgCloudCompleteCheckOption_CompletelyScanning";
            this.prgCloudCompleteCheckOption_CompletelyScanning.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.prgCloudCompleteCheckOption_CompletelyScanning.Size = new System.Drawing.Size(361, 72);
            this.prgCloudCompleteCheckOption_CompletelyScanning.TabIndex = 4;
            this.prgCloudCompleteCheckOption_CompletelyScanning.ToolbarVisible = false;
            //
            // btnCloudCompleteCheckOption
            //
            this.btnCloudCompleteCheckOption.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnCloudCompleteCheckOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCloudCompleteCheckOption.Location = new System.Drawing.Point(3, 533);
            this.btnCloudCompleteCheckOption.Name = "btnCloudCompleteCheckOption";
            this.btnCloudCompleteCheckOption.Size = new System.Drawing.Size(361, 20);
            this.btnCloudCompleteCheckOption.TabIndex = 17;
            this.btnCloudCompleteCheckOption.Text = "↓ 场景点云基本信息完整性判断";
            this.btnCloudCompleteCheckOption.UseVisualStyleBackColor = false;
            this.btnCloudCompleteCheckOption.Click += new System.EventHandler(this.btnCloudCompleteCheckOption_Click);
            //
            // panelCloudDenoisingOption
            //
            this.panelCloudDenoisingOption.AutoSize = true;
            this.panelCloudDenoisingOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCloudDenoisingOption.Location = new System.Drawing.Point(3, 533);
            this.panelCloudDenoisingOption.Name = "panelCloudDenoisingOption";
            this.panelCloudDenoisingOption.Size = new System.Drawing.Size(361, 0);
            this.panelCloudDenoisingOption.TabIndex = 10;
            this.panelCloudDenoisingOption.Visible = false;
            //
            // panelBackgourndRemovalOption
            //
            this.panelBackgourndRemovalOption.AutoSize = true;
            this.panelBackgourndRemovalOption.Controls.Add(this.gbBackgroundRemovalUsingRoi);
            this.panelBackgourndRemovalOption.Controls.Add(this.gbBackgroundRemovalUsingWorkbench);
            this.panelBackgourndRemovalOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBackgourndRemovalOption.Location = new System.Drawing.Point(3, 272);
            this.panelBackgourndRemovalOption.Name = "panelBackgourndRemovalOption";
            this.panelBackgourndRemovalOption.Size = new System.Drawing.Size(361, 261);
            this.panelBackgourndRemovalOption.TabIndex = 6;
            this.panelBackgourndRemovalOption.Visible = false;
            //
            // gbBackgroundRemovalUsingRoi
            //
            this.gbBackgroundRemovalUsingRoi.AutoSize = true;
            this.gbBackgroundRemovalUsingRoi.Controls.Add(this.gbBinarySegment);
            this.gbBackgroundRemovalUsingRoi.Controls.Add(this.gbEarPlateRemovalUsingArea);
            this.gbBackgroundRemovalUsingRoi.Controls.Add(this.panelBackgroundRemovalUsingRoi);
            this.gbBackgroundRemovalUsingRoi.Controls.Add(this.cbxRoiFilterEnabled);
            this.gbBackgroundRemovalUsingRoi.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBackgroundRemovalUsingRoi.Location = new System.Drawing.Point(0, 63);
            this.gbBackgroundRemovalUsingRoi.Name = "gbBackgroundRemovalUsingRoi";
            this.gbBackgroundRemovalUsingRoi.Size = new System.Drawing.Size(361, 198);
            this.gbBackgroundRemovalUsingRoi.TabIndex = 6;
            this.gbBackgroundRemovalUsingRoi.TabStop = false;
            this.gbBackgroundRemovalUsingRoi.Text = "基于ROI的背景过滤";
            //
            // gbBinarySegment
            //
            this.gbBinarySegment.AutoSize = true;
            this.gbBinarySegment.Controls.Add(this.tlpBinarySegmentParams);
            this.gbBinarySegment.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBinarySegment.Location = new System.Drawing.Point(3, 148);
            this.gbBinarySegment.Name = "gbBinarySegment";
            this.gbBinarySegment.Size = new System.Drawing.Size(355, 47);
            this.gbBinarySegment.TabIndex = 30;
            this.gbBinarySegment.TabStop = false;
            this.gbBinarySegment.Text = "连通域分割";
            //
            // tlpBinarySegmentParams
            //
            this.tlpBinarySegmentParams.AutoSize = true;
            this.tlpBinarySegmentParams.ColumnCount = 2;
            this.tlpBinarySegmentParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBinarySegmentParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBinarySegmentParams.Controls.Add(this.lblReductionFactor, 0, 0);
            this.tlpBinarySegmentParams.Controls.Add(this.nudReductionFactor, 1, 0);
            this.tlpBinarySegmentParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpBinarySegmentParams.Location = new System.Drawing.Point(3, 17);
            this.tlpBinarySegmentParams.Name = "tlpBinarySegmentParams";
            this.tlpBinarySegmentParams.RowCount = 1;
            this.tlpBinarySegmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBinarySegmentParams.Size = new System.Drawing.Size(349, 27);
            this.tlpBinarySegmentParams.TabIndex = 4;
            //
            // lblReductionFactor
            //
            this.lblReductionFactor.AutoSize = true;
            this.lblReductionFactor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReductionFactor.Location = new System.Drawing.Point(3, 0);
            this.lblReductionFactor.Name = "lblReductionFactor";
            this.lblReductionFactor.Size = new System.Drawing.Size(168, 27);
            this.lblReductionFactor.TabIndex = 0;
            this.lblReductionFactor.Text = "连通域栅格化步长";
            this.lblReductionFactor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // nudReductionFactor
            //
            this.nudReductionFactor.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudReductionFactor.Location = new System.Drawing.Point(177, 3);
            this.nudReductionFactor.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudReductionFactor.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.nudReductionFactor.Name = "nudReductionFactor";
            this.nudReductionFactor.Size = new System.Drawing.Size(169, 21);
            this.nudReductionFactor.TabIndex = 1;
            this.nudReductionFactor.ValueChanged += new System.EventHandler(this.nudReductionFactor_ValueChanged);
            //
            // gbEarPlateRemovalUsingArea
            //
            this.gbEarPlateRemovalUsingArea.AutoSize = true;
            this.gbEarPlateRemovalUsingArea.Controls.Add(this.tlpEarPlateRemovalParams);
            this.gbEarPlateRemovalUsingArea.Controls.Add(this.cbxEarPlateRemovalEnabled);
            this.gbEarPlateRemovalUsingArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbEarPlateRemovalUsingArea.Location = new System.Drawing.Point(3, 85);
            this.gbEarPlateRemovalUsingArea.Name = "gbEarPlateRemovalUsingArea";
            this.gbEarPlateRemovalUsingArea.Size = new System.Drawing.Size(355, 63);
            this.gbEarPlateRemovalUsingArea.TabIndex = 27;
            this.gbEarPlateRemovalUsingArea.TabStop = false;
            this.gbEarPlateRemovalUsingArea.Text = "耳板去除";
            //
            // tlpEarPlateRemovalParams
            //
            this.tlpEarPlateRemovalParams.AutoSize = true;
            this.tlpEarPlateRemovalParams.ColumnCount = 2;
            this.tlpEarPlateRemovalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpEarPlateRemovalParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpEarPlateRemovalParams.Controls.Add(this.lblEarPlateArea, 0, 0);
            this.tlpEarPlateRemovalParams.Controls.Add(this.nudEarPlateArea, 1, 0);
            this.tlpEarPlateRemovalParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpEarPlateRemovalParams.Location = new System.Drawing.Point(3, 33);
            this.tlpEarPlateRemovalParams.Name = "tlpEarPlateRemovalParams";
            this.tlpEarPlateRemovalParams.RowCount = 1;
            this.tlpEarPlateRemovalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpEarPlateRemovalParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tlpEarPlateRemovalParams.Size = new System.Drawing.Size(349, 27);
            this.tlpEarPlateRemovalParams.TabIndex = 4;
            //
            // lblEarPlateArea
            //
            this.lblEarPlateArea.AutoSize = true;
            this.lblEarPlateArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEarPlateArea.Location = new System.Drawing.Point(3, 0);
            this.lblEarPlateArea.Name = "lblEarPlateArea";
            this.lblEarPlateArea.Size = new System.Drawing.Size(168, 27);
            this.lblEarPlateArea.TabIndex = 0;
            this.lblEarPlateArea.Text = "耳板俯视最大面积";
            this.lblEarPlateArea.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // nudEarPlateArea
            //
            this.nudEarPlateArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudEarPlateArea.Location = new System.Drawing.Point(177, 3);
            this.nudEarPlateArea.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudEarPlateArea.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.nudEarPlateArea.Name = "nudEarPlateArea";
            this.nudEarPlateArea.Size = new System.Drawing.Size(169, 21);
            this.nudEarPlateArea.TabIndex = 1;
            this.nudEarPlateArea.ValueChanged += new System.EventHandler(this.nudEarPlateArea_ValueChanged);
            //
            // cbxEarPlateRemovalEnabled
            //
            this.cbxEarPlateRemovalEnabled.AutoSize = true;
            this.cbxEarPlateRemovalEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxEarPlateRemovalEnabled.Location = new System.Drawing.Point(3, 17);
            this.cbxEarPlateRemovalEnabled.Name = "cbxEarPlateRemovalEnabled";
            this.cbxEarPlateRemovalEnabled.Size = new System.Drawing.Size(349, 16);
            this.cbxEarPlateRemovalEnabled.TabIndex = 5;
            this.cbxEarPlateRemovalEnabled.Text = "开启 耳板去除";
            this.cbxEarPlateRemovalEnabled.UseVisualStyleBackColor = true;
            this.cbxEarPlateRemovalEnabled.CheckedChanged += new System.EventHandler(this.cbxEarPlateRemovalEnabled_CheckedChanged);
            //
            // panelBackgroundRemovalUsingRoi
            //
            this.panelBackgroundRemovalUsingRoi.AutoSize = true;
            this.panelBackgroundRemovalUsingRoi.Controls.Add(this.btnAjustRoi);
            this.panelBackgroundRemovalUsingRoi.Controls.Add(this.tableLayoutPanel8);
            this.panelBackgroundRemovalUsingRoi.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBackgroundRemovalUsingRoi.Location = new System.Drawing.Point(3, 33);
            this.panelBackgroundRemovalUsingRoi.Name = "panelBackgroundRemovalUsingRoi";
            this.panelBackgroundRemovalUsingRoi.Size = new System.Drawing.Size(355, 52);
            this.panelBackgroundRemovalUsingRoi.TabIndex = 5;
            //
            // btnAjustRoi
            //
            this.btnAjustRoi.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAjustRoi.Location = new System.Drawing.Point(0, 22);
            this.btnAjustRoi.Name = "btnAjustRoi";
            this.btnAjustRoi.Size = new System.Drawing.Size(355, 30);
            this.btnAjustRoi.TabIndex = 1;
            this.btnAjustRoi.Text = "调整ROI";
            this.btnAjustRoi.UseVisualStyleBackColor = true;
            this.btnAjustRoi.Click += new System.EventHandler(this.btnAjustRoi_Click);
            //
            // tableLayoutPanel8
            //
            this.tableLayoutPanel8.AutoSize = true;
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Controls.Add(this.rdoWorkbenchA, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.rdoWorkbenchB, 1, 0);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 1;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(355, 22);
            this.tableLayoutPanel8.TabIndex = 2;
            //
            // rdoWorkbenchA
            //
            this.rdoWorkbenchA.AutoSize = true;
            this.rdoWorkbenchA.Location = new System.Drawing.Point(3, 3);
            this.rdoWorkbenchA.Name = "rdoWorkbenchA";
            this.rdoWorkbenchA.Size = new System.Drawing.Size(53, 16);
            this.rdoWorkbenchA.TabIndex = 0;
            this.rdoWorkbenchA.TabStop = true;
            this.rdoWorkbenchA.Text = "A工位";
            this.rdoWorkbenchA.UseVisualStyleBackColor = true;
            this.rdoWorkbenchA.Click += new System.EventHandler(this.rdoWorkbenchA_Click);
            //
            // rdoWorkbenchB
            //
            this.rdoWorkbenchB.AutoSize = true;
            this.rdoWorkbenchB.Location = new System.Drawing.Point(180, 3);
            this.rdoWorkbenchB.Name = "rdoWorkbenchB";
            this.rdoWorkbenchB.Size = new System.Drawing.Size(53, 16);
            this.rdoWorkbenchB.TabIndex = 1;
            this.rdoWorkbenchB.TabStop = true;
            this.rdoWorkbenchB.Text = "B工位";
            this.rdoWorkbenchB.UseVisualStyleBackColor = true;
            this.rdoWorkbenchB.Click += new System.EventHandler(this.rdoWorkbenchB_Click);
            //
            // cbxRoiFilterEnabled
            //
            this.cbxRoiFilterEnabled.AutoSize = true;
            this.cbxRoiFilterEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxRoiFilterEnabled.Location = new System.Drawing.Point(3, 17);
            this.cbxRoiFilterEnabled.Name = "cbxRoiFilterEnabled";
            this.cbxRoiFilterEnabled.Size = new System.Drawing.Size(355, 16);
            this.cbxRoiFilterEnabled.TabIndex = 4;
            this.cbxRoiFilterEnabled.Text = "开启 基于ROI的背景过滤";
            this.cbxRoiFilterEnabled.UseVisualStyleBackColor = true;
            this.cbxRoiFilterEnabled.CheckedChanged += new System.EventHandler(this.cbxRoiFilterEnabled_CheckedChanged);
            //
            // gbBackgroundRemovalUsingWorkbench
            //
            this.gbBackgroundRemovalUsingWorkbench.AutoSize = true;
            this.gbBackgroundRemovalUsingWorkbench.Controls.Add(this.tlpPlaneFilterParams);
            this.gbBackgroundRemovalUsingWorkbench.Controls.Add(this.cbxPlaneFilterEnabled);
            this.gbBackgroundRemovalUsingWorkbench.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBackgroundRemovalUsingWorkbench.Location = new System.Drawing.Point(0, 0);
            this.gbBackgroundRemovalUsingWorkbench.Name = "gbBackgroundRemovalUsingWorkbench";
            this.gbBackgroundRemovalUsingWorkbench.Size = new System.Drawing.Size(361, 63);
            this.gbBackgroundRemovalUsingWorkbench.TabIndex = 5;
            this.gbBackgroundRemovalUsingWorkbench.TabStop = false;
            this.gbBackgroundRemovalUsingWorkbench.Text = "基于工作台平面的背景过滤";
            //
            // tlpPlaneFilterParams
            //
            this.tlpPlaneFilterParams.AutoSize = true;
            this.tlpPlaneFilterParams.ColumnCount = 2;
            this.tlpPlaneFilterParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPlaneFilterParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPlaneFilterParams.Controls.Add(this.lblWorkbenchOffset, 0, 0);
            this.tlpPlaneFilterParams.Controls.Add(this.nudWorkbenchOffset, 1, 0);
            this.tlpPlaneFilterParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpPlaneFilterParams.Location = new System.Drawing.Point(3, 33);
            this.tlpPlaneFilterParams.Name = "tlpPlaneFilterParams";
            this.tlpPlaneFilterParams.RowCount = 1;
            this.tlpPlaneFilterParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPlaneFilterParams.Size = new System.Drawing.Size(355, 27);
            this.tlpPlaneFilterParams.TabIndex = 4;
            //
            // lblWorkbenchOffset
            //
            this.lblWorkbenchOffset.AutoSize = true;
            this.lblWorkbenchOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWorkbenchOffset.Location = new System.Drawing.Point(3, 0);
            this.lblWorkbenchOffset.Name = "lblWorkbenchOffset";
            this.lblWorkbenchOffset.Size = new System.Drawing.Size(171, 27);
            this.lblWorkbenchOffset.TabIndex = 0;
            this.lblWorkbenchOffset.Text = "工作台平面偏置";
            this.lblWorkbenchOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // nudWorkbenchOffset
            //
            this.nudWorkbenchOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudWorkbenchOffset.Location = new System.Drawing.Point(180, 3);
            this.nudWorkbenchOffset.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudWorkbenchOffset.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.nudWorkbenchOffset.Name = "nudWorkbenchOffset";
            this.nudWorkbenchOffset.Size = new System.Drawing.Size(172, 21);
            this.nudWorkbenchOffset.TabIndex = 1;
            this.nudWorkbenchOffset.ValueChanged += new System.EventHandler(this.nudWorkbenchOffset_ValueChanged);
            //
            // cbxPlaneFilterEnabled
            //
            this.cbxPlaneFilterEnabled.AutoSize = true;
            this.cbxPlaneFilterEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxPlaneFilterEnabled.Location = new System.Drawing.Point(3, 17);
            this.cbxPlaneFilterEnabled.Name = "cbxPlaneFilterEnabled";
            this.cbxPlaneFilterEnabled.Size = new System.Drawing.Size(355, 16);
            this.cbxPlaneFilterEnabled.TabIndex = 5;
            this.cbxPlaneFilterEnabled.Text = "开启 基于工作台平面的背景过滤";
            this.cbxPlaneFilterEnabled.UseVisualStyleBackColor = true;
            this.cbxPlaneFilterEnabled.CheckedChanged += new System.EventHandler(this.cbxPlaneFilterEnabled_CheckedChanged);
            //
            // btnBackgourndRemovalOption
            //
            this.btnBackgourndRemovalOption.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnBackgourndRemovalOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnBackgourndRemovalOption.Location = new System.Drawing.Point(3, 252);
            this.btnBackgourndRemovalOption.Name = "btnBackgourndRemovalOption";
            this.btnBackgourndRemovalOption.Size = new System.Drawing.Size(361, 20);
            this.btnBackgourndRemovalOption.TabIndex = 0;
            this.btnBackgourndRemovalOption.Text = "↓ 场景点云背景过滤";
            this.btnBackgourndRemovalOption.UseVisualStyleBackColor = false;
            this.btnBackgourndRemovalOption.Click += new System.EventHandler(this.btnBackgourndRemovalOption_Click);
            //
            // panelCloudPreprocessOption
            //
            this.panelCloudPreprocessOption.AutoSize = true;
            this.panelCloudPreprocessOption.Controls.Add(this.gbInflectionPointsExtract);
            this.panelCloudPreprocessOption.Controls.Add(this.tableLayoutPanel12);
            this.panelCloudPreprocessOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCloudPreprocessOption.Location = new System.Drawing.Point(3, 37);
            this.panelCloudPreprocessOption.Name = "panelCloudPreprocessOption";
            this.panelCloudPreprocessOption.Size = new System.Drawing.Size(361, 215);
            this.panelCloudPreprocessOption.TabIndex = 15;
            this.panelCloudPreprocessOption.Visible = false;
            //
            // gbInflectionPointsExtract
            //
            this.gbInflectionPointsExtract.AutoSize = true;
            this.gbInflectionPointsExtract.Controls.Add(this.tableLayoutPanel4);
            this.gbInflectionPointsExtract.Controls.Add(this.prgInflectionPointsExtractParams);
            this.gbInflectionPointsExtract.Controls.Add(this.tableLayoutPanel13);
            this.gbInflectionPointsExtract.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbInflectionPointsExtract.Location = new System.Drawing.Point(0, 81);
            this.gbInflectionPointsExtract.Name = "gbInflectionPointsExtract";
            this.gbInflectionPointsExtract.Size = new System.Drawing.Size(361, 134);
            this.gbInflectionPointsExtract.TabIndex = 6;
            this.gbInflectionPointsExtract.TabStop = false;
            this.gbInflectionPointsExtract.Text = "拐点提取";
            //
            // tableLayoutPanel4
            //
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.Controls.Add(this.nudInflectionPointsExtractRasterStepY, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.nudInflectionPointsExtractRasterStepX, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblInflectionPointsExtractRasterStep, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 104);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(355, 27);
            this.tableLayoutPanel4.TabIndex = 7;
            //
            // nudInflectionPointsExtractRasterStepY
            //
            this.nudInflectionPointsExtractRasterStepY.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudInflectionPointsExtractRasterStepY.Location = new System.Drawing.Point(239, 3);
            this.nudInflectionPointsExtractRasterStepY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudInflectionPointsExtractRasterStepY.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.nudInflectionPointsExtractRasterStepY.Name = "nudInflectionPointsExtractRasterStepY";
            this.nudInflectionPointsExtractRasterStepY.Size = new System.Drawing.Size(113, 21);
            this.nudInflectionPointsExtractRasterStepY.TabIndex = 3;
            this.nudInflectionPointsExtractRasterStepY.ValueChanged += new System.EventHandler(this.nudInflectionPointsExtractRasterStepY_ValueChanged);
            //
            // nudInflectionPointsExtractRasterStepX
            //
            this.nudInflectionPointsExtractRasterStepX.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudInflectionPointsExtractRasterStepX.Location = new System.Drawing.Point(121, 3);
            this.nudInflectionPointsExtractRasterStepX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudInflectionPointsExtractRasterStepX.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.nudInflectionPointsExtractRasterStepX.Name = "nudInflectionPointsExtractRasterStepX";
            this.nudInflectionPointsExtractRasterStepX.Size = new System.Drawing.Size(112, 21);
            this.nudInflectionPointsExtractRasterStepX.TabIndex = 2;
            this.nudInflectionPointsExtractRasterStepX.ValueChanged += new System.EventHandler(this.nudInflectionPointsExtractRasterStepX_ValueChanged);
            //
            // lblInflectionPointsExtractRasterStep
            //
            this.lblInflectionPointsExtractRasterStep.AutoSize = true;
            this.lblInflectionPointsExtractRasterStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInflectionPointsExtractRasterStep.Font = new System.Drawing.Font("SimSun", 9F);
            this.lblInflectionPointsExtractRasterStep.Location = new System.Drawing.Point(3, 0);
            this.lblInflectionPointsExtractRasterStep.Name = "lblInflectionPointsExtractRasterStep";
            this.lblInflectionPointsExtractRasterStep.Size = new System.Drawing.Size(112, 27);
            this.lblInflectionPointsExtractRasterStep.TabIndex = 1;
            this.lblInflectionPointsExtractRasterStep.Text = "栅格化步长：";
            this.lblInflectionPointsExtractRasterStep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // prgInflectionPointsExtractParams
            //
            this.prgInflectionPointsExtractParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.prgInflectionPointsExtractParams.HelpVisible = false;
            this.prgInflectionPointsExtractParams.Location = new System.Drawing.Point(3, 44);
            this.prgInflectionPointsExtractParams.Name = "prgInflectionPointsExtractParams";
            this.prgInflectionPointsExtractParams.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.prgInflectionPointsExtractParams.Size = new System.Drawing.Size(355, 60);
            this.prgInflectionPointsExtractParams.TabIndex = 6;
            this.prgInflectionPointsExtractParams.ToolbarVisible = false;
            //
            // tableLayoutPanel13
            //
            this.tableLayoutPanel13.AutoSize = true;
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel13.Controls.Add(this.nudMinPreSamplingDistForIfc, 1, 0);
            this.tableLayoutPanel13.Controls.Add(this.lblMinPreSamplingDistForIfc, 0, 0);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel13.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 1;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel13.Size = new System.Drawing.Size(355, 27);
            this.tableLayoutPanel13.TabIndex = 11;
            //
            // nudMinPreSamplingDistForIfc
            //
            this.nudMinPreSamplingDistForIfc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudMinPreSamplingDistForIfc.Location = new System.Drawing.Point(180, 3);
            this.nudMinPreSamplingDistForIfc.Name = "nudMinPreSamplingDistForIfc";
            this.nudMinPreSamplingDistForIfc.Size = new System.Drawing.Size(172, 21);
            this.nudMinPreSamplingDistForIfc.TabIndex = 1;
            this.nudMinPreSamplingDistForIfc.ValueChanged += new System.EventHandler(this.nudMinPreSamplingDistForIfc_ValueChanged);
            //
            // lblMinPreSamplingDistForIfc
            //
            this.lblMinPreSamplingDistForIfc.AutoSize = true;
            this.lblMinPreSamplingDistForIfc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinPreSamplingDistForIfc.Font = new System.Drawing.Font("SimSun", 9F);
            this.lblMinPreSamplingDistForIfc.Location = new System.Drawing.Point(3, 0);
            this.lblMinPreSamplingDistForIfc.Name = "lblMinPreSamplingDistForIfc";
            this.lblMinPreSamplingDistForIfc.Size = new System.Drawing.Size(171, 27);
            this.lblMinPreSamplingDistForIfc.TabIndex = 0;
            this.lblMinPreSamplingDistForIfc.Text = "降采样最小采样间隔：";
            this.lblMinPreSamplingDistForIfc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // tableLayoutPanel12
            //
            this.tableLayoutPanel12.AutoSize = true;
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.Controls.Add(this.nudNormalEstimationMinSearchRadius, 1, 1);
            this.tableLayoutPanel12.Controls.Add(this.lblNormalEstimationMinSearchRadius, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this.nudMinPreSamplingDist, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this.lblMinPreSamplingDist, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.lblLineDistFactor, 0, 2);
            this.tableLayoutPanel12.Controls.Add(this.nudLineDistFactor, 1, 2);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 3;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(361, 81);
            this.tableLayoutPanel12.TabIndex = 10;
            //
            // nudNormalEstimationMinSearchRadius
            //
            this.nudNormalEstimationMinSearchRadius.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudNormalEstimationMinSearchRadius.Location = new System.Drawing.Point(183, 30);
            this.nudNormalEstimationMinSearchRadius.Name = "nudNormalEstimationMinSearchRadius";
            this.nudNormalEstimationMinSearchRadius.Size = new System.Drawing.Size(175, 21);
            this.nudNormalEstimationMinSearchRadius.TabIndex = 2;
            this.nudNormalEstimationMinSearchRadius.ValueChanged += new System.EventHandler(this.nudNormalEstimationMinSearchRadius_ValueChanged);
            //
            // lblNormalEstimationMinSearchRadius
            //
            this.lblNormalEstimationMinSearchRadius.AutoSize = true;
            this.lblNormalEstimationMinSearchRadius.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNormalEstimationMinSearchRadius.Font = new System.Drawing.Font("SimSun", 9F);
            this.lblNormalEstimationMinSearchRadius.Location = new System.Drawing.Point(3, 27);
            this.lblNormalEstimationMinSearchRadius.Name = "lblNormalEstimationMinSearchRadius";
            this.lblNormalEstimationMinSearchRadius.Size = new System.Drawing.Size(174, 27);
            this.lblNormalEstimationMinSearchRadius.TabIndex = 3;
            this.lblNormalEstimationMinSearchRadius.Text = "法向量估计最小搜索半径：";
            this.lblNormalEstimationMinSearchRadius.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // nudMinPreSamplingDist
            //
            this.nudMinPreSamplingDist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudMinPreSamplingDist.Location = new System.Drawing.Point(183, 3);
            this.nudMinPreSamplingDist.Name = "nudMinPreSamplingDist";
            this.nudMinPreSamplingDist.Size = new System.Drawing.Size(175, 21);
            this.nudMinPreSamplingDist.TabIndex = 1;
            this.nudMinPreSamplingDist.ValueChanged += new System.EventHandler(this.nudMinPreSamplingDist_ValueChanged);
            //
            // lblMinPreSamplingDist
            //
            this.lblMinPreSamplingDist.AutoSize = true;
            this.lblMinPreSamplingDist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinPreSamplingDist.Font = new System.Drawing.Font("SimSun", 9F);
            this.lblMinPreSamplingDist.Location = new System.Drawing.Point(3, 0);
            this.lblMinPreSamplingDist.Name = "lblMinPreSamplingDist";
            this.lblMinPreSamplingDist.Size = new System.Drawing.Size(174, 27);
            this.lblMinPreSamplingDist.TabIndex = 0;
            this.lblMinPreSamplingDist.Text = "降采样最小采样间隔：";
            this.lblMinPreSamplingDist.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lblLineDistFactor
            //
            this.lblLineDistFactor.AutoSize = true;
            this.lblLineDistFactor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLineDistFactor.Location = new System.Drawing.Point(3, 54);
            this.lblLineDistFactor.Name = "lblLineDistFactor";
            this.lblLineDistFactor.Size = new System.Drawing.Size(174, 27);
            this.lblLineDistFactor.TabIndex = 4;
            this.lblLineDistFactor.Text = "点云线间隔系数：";
            this.lblLineDistFactor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // nudLineDistFactor
            //
            this.nudLineDistFactor.DecimalPlaces = 1;
            this.nudLineDistFactor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudLineDistFactor.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudLineDistFactor.Location = new System.Drawing.Point(183, 57);
            this.nudLineDistFactor.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudLineDistFactor.Name = "nudLineDistFactor";
            this.nudLineDistFactor.Size = new System.Drawing.Size(175, 21);
            this.nudLineDistFactor.TabIndex = 5;
            this.nudLineDistFactor.ValueChanged += new System.EventHandler(this.nudLineDistFactor_ValueChanged);
            //
            // btnCloudPreprocessOption
            //
            this.btnCloudPreprocessOption.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnCloudPreprocessOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCloudPreprocessOption.Location = new System.Drawing.Point(3, 17);
            this.btnCloudPreprocessOption.Name = "btnCloudPreprocessOption";
            this.btnCloudPreprocessOption.Size = new System.Drawing.Size(361, 20);
            this.btnCloudPreprocessOption.TabIndex = 16;
            this.btnCloudPreprocessOption.Text = "↓ 场景点云预处理";
            this.btnCloudPreprocessOption.UseVisualStyleBackColor = false;
            this.btnCloudPreprocessOption.Click += new System.EventHandler(this.btnCloudPreprocessOption_Click);
            //
            // placeholder1
            //
            this.placeholder1.Dock = System.Windows.Forms.DockStyle.Top;
            this.placeholder1.Location = new System.Drawing.Point(0, 289);
            this.placeholder1.Name = "placeholder1";
            this.placeholder1.Size = new System.Drawing.Size(367, 28);
            this.placeholder1.TabIndex = 8;
            //
            // gbSceneType
            //
            this.gbSceneType.AutoSize = true;
            this.gbSceneType.Controls.Add(this.tableLayoutPanel7);
            this.gbSceneType.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSceneType.Location = new System.Drawing.Point(0, 0);
            this.gbSceneType.Name = "gbSceneType";
            this.gbSceneType.Size = new System.Drawing.Size(367, 42);
            this.gbSceneType.TabIndex = 9;
            this.gbSceneType.TabStop = false;
            this.gbSceneType.Text = "场景类型";
            //
            // tableLayoutPanel7
            //
            this.tableLayoutPanel7.AutoSize = true;
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Controls.Add(this.rdo600P, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.rdoLargeLineLaser, 1, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(361, 22);
            this.tableLayoutPanel7.TabIndex = 0;
            //
            // rdo600P
            //
            this.rdo600P.AutoSize = true;
            this.rdo600P.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdo600P.Location = new System.Drawing.Point(3, 3);
            this.rdo600P.Name = "rdo600P";
            this.rdo600P.Size = new System.Drawing.Size(174, 16);
            this.rdo600P.TabIndex = 0;
            this.rdo600P.TabStop = true;
            this.rdo600P.Text = "600P";
            this.rdo600P.UseVisualStyleBackColor = true;
            this.rdo600P.Click += new System.EventHandler(this.rdo600P_Click);
            //
            // rdoLargeLineLaser
            //
            this.rdoLargeLineLaser.AutoSize = true;
            this.rdoLargeLineLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoLargeLineLaser.Location = new System.Drawing.Point(183, 3);
            this.rdoLargeLineLaser.Name = "rdoLargeLineLaser";
            this.rdoLargeLineLaser.Size = new System.Drawing.Size(175, 16);
            this.rdoLargeLineLaser.TabIndex = 1;
            this.rdoLargeLineLaser.TabStop = true;
            this.rdoLargeLineLaser.Text = "大线扫";
            this.rdoLargeLineLaser.UseVisualStyleBackColor = true;
            this.rdoLargeLineLaser.Click += new System.EventHandler(this.rdoLargeLineLaser_Click);
            //
            // pnlControl
            //
            this.pnlControl.AutoSize = true;
            this.pnlControl.Controls.Add(this.gbParams);
            this.pnlControl.Controls.Add(this.placeholder1);
            this.pnlControl.Controls.Add(this.gbLocate);
            this.pnlControl.Controls.Add(this.gbSceneCloud);
            this.pnlControl.Controls.Add(this.gbModel);
            this.pnlControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlControl.Location = new System.Drawing.Point(0, 42);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(367, 1337);
            this.pnlControl.TabIndex = 10;
            //
            // frmRoughLocateDebug
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(384, 761);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.gbSceneType);
            this.Name = "frmRoughLocateDebug";
            this.Text = "寻缝器初定位测试";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRoughLocateTest_FormClosing);
            this.gbModel.ResumeLayout(false);
            this.gbModel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gbSceneCloud.ResumeLayout(false);
            this.gbSceneCloud.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gbLocate.ResumeLayout(false);
            this.gbLocate.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbParams.ResumeLayout(false);
            this.gbParams.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.panelMatchOption.ResumeLayout(false);
            this.panelMatchOption.PerformLayout();
            this.gbPoseEstiamtionWithRPOption.ResumeLayout(false);
            this.gbPoseScoringOption.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.panelCloudCompleteCheckOption.ResumeLayout(false);
            this.panelBackgourndRemovalOption.ResumeLayout(false);
            this.panelBackgourndRemovalOption.PerformLayout();
            this.gbBackgroundRemovalUsingRoi.ResumeLayout(false);
            this.gbBackgroundRemovalUsingRoi.PerformLayout();
            this.gbBinarySegment.ResumeLayout(false);
            this.gbBinarySegment.PerformLayout();
            this.tlpBinarySegmentParams.ResumeLayout(false);
            this.tlpBinarySegmentParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReductionFactor)).EndInit();
            this.gbEarPlateRemovalUsingArea.ResumeLayout(false);
            this.gbEarPlateRemovalUsingArea.PerformLayout();
            this.tlpEarPlateRemovalParams.ResumeLayout(false);
            this.tlpEarPlateRemovalParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEarPlateArea)).EndInit();
            this.panelBackgroundRemovalUsingRoi.ResumeLayout(false);
            this.panelBackgroundRemovalUsingRoi.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.gbBackgroundRemovalUsingWorkbench.ResumeLayout(false);
            this.gbBackgroundRemovalUsingWorkbench.PerformLayout();
            this.tlpPlaneFilterParams.ResumeLayout(false);
            this.tlpPlaneFilterParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkbenchOffset)).EndInit();
            this.panelCloudPreprocessOption.ResumeLayout(false);
            this.panelCloudPreprocessOption.PerformLayout();
            this.gbInflectionPointsExtract.ResumeLayout(false);
            this.gbInflectionPointsExtract.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInflectionPointsExtractRasterStepY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInflectionPointsExtractRasterStepX)).EndInit();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinPreSamplingDistForIfc)).EndInit();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNormalEstimationMinSearchRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinPreSamplingDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLineDistFactor)).EndInit();
            this.gbSceneType.ResumeLayout(false);
            this.gbSceneType.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.pnlControl.ResumeLayout(false);
            this.pnlControl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
