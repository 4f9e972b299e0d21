/*
 * Runs a Windows Forms panel for a line-scan camera of the SSZN or Hik kind, whichever the shared
 * Common.PointCloudRef reports as configured, and loads PCD point-cloud files for display. Button
 * handlers call connect, scan and parameter methods on Common.PointCloudRef, mostly inside
 * Task.Run workers that marshal control updates back with Invoke, and record connection state both
 * in per-form flags and in Common.ShareMemory[0]. A 100 ms timer pulls the latest 2D frame into
 * cameraView while a Hik scan runs in original-image mode. A 3 s timer brings the form's flags in
 * line with the camera state. The expected order is connect, optionally set parameters, start
 * scan, stop scan, disconnect, and Hik parameters can be edited only between connect and start;
 * closing disconnects both cameras and, on a user close, hides the form instead of destroying it.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using CyvoZo;
using valreVo;
using ManageCpp;

namespace EvneTo
{
    public partial class FrmThridCamControl : Form
    {
        /// <summary>
        /// Viewer created in the constructor and hosted in pnlHik2DImgShow; timerUpdate pushes each
        /// fetched Bitmap to it.
        /// </summary>
        public CyvoZo.CameraView cameraView;
        /// <summary>
        /// Form-side flag for the SSZN connection; set only after connectSSZNCam succeeds, and
        /// cleared by disconnect, closing and the status timer.
        /// </summary>
        private bool mSSCamConnected = false;
        /// <summary>
        /// Mirrors chkSaveThirdCamPts and selects whether starting an SSZN scan calls startScan(0)
        /// or only openLaser, and which stop call is made.
        /// </summary>
        private bool mNeedSavePts = false;
        /// <summary>
        /// True between a successful SSZN start and the end of a stop attempt; start returns early
        /// while it is set and stop returns early while it is clear.
        /// </summary>
        private bool mIsScaning = false;
        /// <summary>
        /// Polls the current Hik image every 100 ms; enabled only by btnStartHikScan_Click and
        /// disabled on stop, disconnect and status resets.
        /// </summary>
        public System.Windows.Forms.Timer tmrUpdate = new System.Windows.Forms.Timer();
        /// <summary>
        /// Runs camStatusTimerUpdate every 3000 ms; enabled when the form is shown or activated,
        /// disabled when it closes.
        /// </summary>
        public System.Windows.Forms.Timer tmrCamStatusUpdate = new System.Windows.Forms.Timer();
        /// <summary>
        /// Static, so one lock is shared by every instance of this form; the SSZN scan handlers
        /// take it when writing mIsScaning.
        /// </summary>
        private static readonly object SSCamStatusLock = new object();
        private static readonly object HikCamStatusLock = new object();

        /// <summary>
        /// Until a combo box changes, these hold the list indices given to SelectedIndex in the
        /// constructor; the sensitivity handlers then replace them with index + 1. Example: the
        /// constructor sets cbxMaxSenstivity to index 4, its handler fires and mSSMaxSenstivity
        /// becomes 5. The exposure time stays a plain index, 8 being the "1920us" entry.
        /// </summary>
        private int mSSExposureTime = 8;
        private int mSSLightSenstivity = 3;
        private int mSSMaxSenstivity = 4;
        /// <summary>
        /// 300 lies inside nudSampleCycle's 100 to 2000 range, so the constructor can assign it
        /// directly.
        /// </summary>
        private int mSSSampleCycle = 300;
        private int mSSDownSampleNum = 1;

        /// <summary>
        /// Hik counterparts of mSSCamConnected and mIsScaning; mHikCamConnected is set only at the
        /// end of a successful connect, after the controls have been refreshed.
        /// </summary>
        private bool mHikCamConnected = false;
        private bool mHikIsScaning = false;

        /// <summary>
        /// Last values seen in the four ROI spin boxes, copied in their ValueChanged handlers and
        /// used to bound the partner control.
        /// </summary>
        private int mHikImgHeight;
        private int mHikImgOffsetY;
        private int mHikImgWidth;
        private int mHikImgOffsetX;

        public FrmThridCamControl()
        {
            InitializeComponent();

            // Hik controls start locked: both scan buttons are off, and validateHikParamSet(false)
            // also disables the parameter boxes and the disconnect button until a connect
            // succeeds.
            gbHikControl.Visible = true;
            btnStopHikScan.Enabled = false;
            btnStartHikScan.Enabled = false;
            validateHikParamSet(false);

            // The initial size comes from panelForShow, but Dock Fill makes the view take the size
            // of pnlHik2DImgShow once laid out.
            cameraView = new CameraView(panelForShow.Width, panelForShow.Height)
            {
                Dock = System.Windows.Forms.DockStyle.Fill
            };
            pnlHik2DImgShow.Controls.Add(cameraView);

            // Neither timer is enabled here; FrmThridCamControl_Shown starts the status timer and
            // a Hik scan start enables tmrUpdate.
            tmrUpdate.Tick += new EventHandler(timerUpdate);
            tmrUpdate.Interval = 100;
            tmrCamStatusUpdate.Tick += new System.EventHandler(camStatusTimerUpdate);
            tmrCamStatusUpdate.Interval = 3000;

            // Hidden until readAndShowCamConfigStatus finds an SSZN camera configured.
            gbSSZNControl.Visible = false;

            // Setting SelectedIndex and Value raises the handlers wired in InitializeComponent,
            // which rewrite the fields just read: after these lines mSSLightSenstivity is 4 and
            // mSSMaxSenstivity is 5, while mSSExposureTime stays 8 and mSSSampleCycle stays 300.
            cbxExposureTime.SelectedIndex = mSSExposureTime;
            cbxLightSensitivity.SelectedIndex = mSSLightSenstivity;
            cbxMaxSenstivity.SelectedIndex = mSSMaxSenstivity;
            nudSampleCycle.Value = mSSSampleCycle;
            // SSZN actions stay disabled until a connect succeeds.
            btnSetSSZNParam.Enabled = false;
            btnStartSSZNScan.Enabled = false;
            btnStopSSZNScan.Enabled = false;

            // Activated fires each time the form gains focus, so the camera type and position are
            // re-read and the status timer re-enabled on every activation, not just the first.
            this.Activated += new System.EventHandler(this.FrmThridCamControl_Shown);
            // Activation needs a window manager; without one (Xvfb) the first show still reads the camera.
            this.Shown += new System.EventHandler(this.FrmThridCamControl_Shown);
        }
        /// <summary>
        /// Runs on both Shown and Activated; enabling a running timer again and rewriting the text
        /// boxes leave the same state each time.
        /// </summary>
        private void FrmThridCamControl_Shown(object sender, EventArgs e)
        {
            tmrCamStatusUpdate.Enabled = true;
            readAndShowCamConfigStatus();
        }
        private void frmThirdCamControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the status timer first keeps camStatusTimerUpdate from changing flags while
            // the cameras are being disconnected or the form is hidden.
            tmrCamStatusUpdate.Enabled = false;
            // Both cameras are disconnected whatever the close reason, so application exit also
            // releases them.
            frmSSZNClosing();
            frmHikClosing();
            // Only a user close is cancelled; other reasons let the form close normally.
            if (e.CloseReason != CloseReason.UserClosing)
                return;

            this.Hide();
            // Closing by the user only hides the window, so this instance and its timers are
            // reused on the next show. Both cameras are disconnected before hiding, so a reopened
            // window starts with the connect buttons.
            e.Cancel = true;
        }

        /// <summary>
        /// Chooses which control group to show from the configuration, the Hik check winning when
        /// both cameras are reported; with neither, both groups are hidden and only the point-cloud
        /// button and the status boxes remain usable.
        /// </summary>
        private void readAndShowCamConfigStatus()
        {
            if (Common.PointCloudRef.isHaveHikCam())
            {
                txtBxLaserCamType.Clear();
                txtBxLaserCamType.Text = "海康相机";

                gbSSZNControl.Visible = false;
                gbHikControl.Visible = true;
            }
            else if (Common.PointCloudRef.isHaveSSZNCam())
            {
                txtBxLaserCamType.Clear();
                txtBxLaserCamType.Text = "深视相机";

                gbSSZNControl.Visible = true;
                gbHikControl.Visible = false;
            }
            else
            {
                txtBxLaserCamType.Clear();
                txtBxLaserCamType.Text = "未配置线扫相机";

                gbSSZNControl.Visible = false;
                gbHikControl.Visible = false;
            }


            // The mount position is reported independently of the camera type.
            if (Common.PointCloudRef.isSetOnJ1())
            {
                txtBxCamPosition.Clear();
                txtBxCamPosition.Text = "J1轴";
            }
            else
            {
                txtBxCamPosition.Clear();
                txtBxCamPosition.Text = "基座";
            }


        }

        /// <summary>
        /// Loads the laser-camera parameter file from the base save directory on every call and
        /// fills the two settings that come from configuration rather than from the camera.
        /// </summary>
        private void updateFrmParaFromConfig()
        {
            TConfig lConfig = TConfig.loadLaserCamParamFromFile(Common.VisionSystem.getEvneToBaseSaveDirRef());

            // Each value goes through bcs.CheckControlValue with its target control before
            // assignment.
            nudTimeStampOffset.Value = bcs.CheckControlValue(lConfig.mHikTimeStampOffset, nudTimeStampOffset);
            nudHikDownSample.Value = bcs.CheckControlValue(lConfig.mHikDownSampleNum, nudHikDownSample);
        }

        /// <summary>
        /// Reads camera 0's current settings back into the controls. Height is assigned before the
        /// Y offset and each assignment fires its ROI handler: for a camera reporting height 1000
        /// and offset 200, the height handler checks the old offset against 456, then the offset
        /// handler lowers nudROIHeight.Maximum to 1256, which 1000 fits.
        /// </summary>
        private void updataFrmParaFromCam()
        {
            nudCamAbsExposreTime.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamAbsExposureTime(0), nudCamAbsExposreTime);
            nudGain.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamGain(0), nudGain);
            nudFrame.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamFrame(0), nudFrame);
            nudROIHeight.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamImgHeight(0), nudROIHeight);
            nudROIOffsetY.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamImgOffsetY(0), nudROIOffsetY);
            nudROIWidth.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamImgWidth(0), nudROIWidth);
            nudROIOffsetX.Value = bcs.CheckControlValue(Common.PointCloudRef.getCamImgOffsetX(0), nudROIOffsetX);

            txtBxCamFrame.Clear();
            // Read-only box fed from getCamActualFrame, kept apart from the requested rate in
            // nudFrame.
            txtBxCamFrame.Text = Common.PointCloudRef.getCamActualFrame(0).ToString();
        }

        #region 深视相机部分方法

        /// <summary>
        /// Reconnects the SSZN camera: if the library already reports a connection, it is torn down
        /// and the form state reset first, then the connect runs on a worker thread so the UI stays
        /// responsive.
        /// </summary>
        private void btnConnectSSCam_Click(object sender, EventArgs e)
        {
                
            if (Common.PointCloudRef.isSSZNConnected())
            {
                Common.PointCloudRef.disConnectSSZNCam();
                mIsScaning = false;
                btnSetSSZNParam.Enabled = false;
                btnStartSSZNScan.Enabled = false;
                btnStopSSZNScan.Enabled = false;
                Common.ShareMemory[0].setSSZNCamStatus(false);
                // Turns off the SSZN display in the main form only when its third-camera show
                // window exists.
                if (!Common.mainFrmRef.thirdCamShowWinIsNull()) Common.setSSShow?.Invoke(false);
                // Dropped, so the task below connects afresh.
                mSSCamConnected = false;
            }
            Task.Run(() =>
            {
                // When the library was not connected but mSSCamConnected is still true, the
                // connect is skipped and only the success message is logged.
                if (!mSSCamConnected)
                {
                    if (!Common.PointCloudRef.connectSSZNCam())
                    {
                        // On failure only a log entry is written; the action buttons are not
                        // enabled.
                        TLogView.log(TLogLevel.lInfo, "连接深视相机失败");
                        return;
                    }

                    mSSCamConnected = true;
                    // Control changes must run on the UI thread, hence Invoke from the worker
                    // task.
                    this.Invoke(new Action(() =>
                    {
                        btnSetSSZNParam.Enabled = true;
                        btnStartSSZNScan.Enabled = true;
                        btnStopSSZNScan.Enabled = true;
                    }));
                    Common.ShareMemory[0].setSSZNCamStatus(true);
                }
                TLogView.log(TLogLevel.lTrace, "连接深视相机成功");
            });
        }

        /// <summary>
        /// Disconnects on a worker thread; when the form never connected, it only logs the success
        /// message.
        /// </summary>
        private void btnDisconnctSSCam_Click(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                if (mSSCamConnected)
                {
                    // A failed disconnect returns with mSSCamConnected still true and the buttons
                    // unchanged.
                    if (!Common.PointCloudRef.disConnectSSZNCam())
                    {
                        TLogView.log(TLogLevel.lWarning, "断开连接深视相机失败");
                        return;
                    }

                    mSSCamConnected = false;
                    mIsScaning = false;
                    this.Invoke(new Action(() =>
                    {
                        btnSetSSZNParam.Enabled = false;
                        btnStartSSZNScan.Enabled = false;
                        btnStopSSZNScan.Enabled = false;
                    }));
                    Common.ShareMemory[0].setSSZNCamStatus(false);
                }
                TLogView.log(TLogLevel.lTrace, "断开连接深视相机成功");
            });
        }

        /// <summary>
        /// Runs synchronously on the UI thread, unlike the stop handler.
        /// </summary>
        private void btnStartScan_Click(object sender, EventArgs e)
        {
            if (mIsScaning) return;

            if (mSSCamConnected)
            {
                // With saving on, a full scan is started so endScan can later produce a cloud;
                // otherwise only the laser is switched on.
                if (mNeedSavePts)
                {
                    if (!Common.PointCloudRef.startScan(0))
                    {
                        TLogView.log(TLogLevel.lWarning, "深视相机开始扫描失败");
                        return;
                    }
                }
                else
                {
                    if (!Common.PointCloudRef.openLaser())
                    {
                        TLogView.log(TLogLevel.lWarning, "深视相机开启激光失败");
                        return;
                    }
                }
                // The flag is set only after the camera call succeeded, so a failed start leaves
                // the form ready to retry.
                lock (SSCamStatusLock)
                {
                    mIsScaning = true;
                }
            }
            else
            {
                TLogView.log(TLogLevel.lWarning, "深视相机未连接，请先连接相机");
            }
        }

        /// <summary>
        /// The stop path is picked from mNeedSavePts at stop time, so it mirrors the start call
        /// only if the checkbox was left unchanged during the scan.
        /// </summary>
        private void btnStopScan_Click(object sender, EventArgs e)
        {
            if (!mIsScaning) return;

            Task.Run(() =>
            {
                if (mSSCamConnected)
                {
                    if (mNeedSavePts)
                    {
                        // A failed endScan or closeLaser still clears mIsScaning, so start can be
                        // pressed again.
                        if (!Common.PointCloudRef.endScan(0))
                        {
                            TLogView.log(TLogLevel.lWarning, "未扫到点云,请重新设置参数。");
                            lock (SSCamStatusLock)
                            {
                                mIsScaning = false;
                            }
                            return;
                        }
                    }
                    else
                    {
                        if (!Common.PointCloudRef.closeLaser())
                        {
                            TLogView.log(TLogLevel.lWarning, "深视相机关闭激光失败。");
                            lock (SSCamStatusLock)
                            {
                                mIsScaning = false;
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // If the camera was disconnected meanwhile the flag is left as is; the
                    // disconnect paths clear it themselves.
                    TLogView.log(TLogLevel.lWarning, "深视相机未连接，请先连接相机");
                    return;
                }

                TLogView.log(TLogLevel.lWarning, "结束扫描成功。");
                lock (SSCamStatusLock)
                {
                    mIsScaning = false;
                }
            });
        }
        /// <summary>
        /// Lets the user pick a .pcd file, remembers its folder in Common.userConfig.pcdFilePath
        /// for the next dialog, then loads it into cloud slot 0 and shows that slot. Cancelling
        /// leaves the stored folder and the scene unchanged.
        /// </summary>
        private void btnOpenPC_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "选择pcd点云!";
            dlg.CheckFileExists = true;//文件肯定是存在的
            dlg.InitialDirectory = Common.userConfig.pcdFilePath;
            dlg.Filter = "点云文件(*.pcd)|*.pcd";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            Common.userConfig.pcdFilePath = System.IO.Path.GetDirectoryName(dlg.FileName);
            string lFilePath = dlg.FileName;
            int lIndex = 0;
            Common.PointCloudRef.loadCloud(lFilePath, lIndex);
            Common.PointCloudRef.showSceneCloud(lIndex);
        }

        private void chkSaveThirdCamPts_CheckedChanged(object sender, EventArgs e)
        {
            // Read at start and stop time, so toggling takes effect from the next scan action.
            mNeedSavePts = chkSaveThirdCamPts.Checked;
        }
        private void nudSampleCycle_ValueChanged(object sender, EventArgs e)
        {
            // Bounded to 100 to 2000 in steps of 10 by the designer settings; sent to the camera
            // only by btnSetCamParam_Click.
            mSSSampleCycle = (int)nudSampleCycle.Value;
        }

        private void cbxExposureTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Kept as the raw list index, unlike the two sensitivity handlers.
            mSSExposureTime = cbxExposureTime.SelectedIndex;
        }

        private void cbxMaxSenstivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSSMaxSenstivity = cbxMaxSenstivity.SelectedIndex + 1;//枚举型参数从1开始
        }

        private void cbxLightSensitivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSSLightSenstivity = cbxLightSensitivity.SelectedIndex + 1;//枚举型参数从1开始
        }
        /// <summary>
        /// Sends every stored SSZN setting in turn, continuing after failures, and collects one
        /// message line per failed call. Each message is longer than one character, so ss.Length
        /// &gt; 1 means at least one call failed; with all five succeeding ss stays empty and the
        /// success line is logged instead.
        /// </summary>
        private void btnSetCamParam_Click(object sender, EventArgs e)
        {
            string ss = "";
            if (!Common.PointCloudRef.setExposureTime(mSSExposureTime))
            {
                ss += "设置曝光时间失败\n";
            }
            if (!Common.PointCloudRef.setMaxSensitivity(mSSMaxSenstivity))
            {
                ss += "设置峰值灵敏度失败\n";
            }
            if (!Common.PointCloudRef.setLightSensitivity(mSSLightSenstivity))
            {
                ss += "设置感光灵敏度失败\n";
            }
            if (!Common.PointCloudRef.setSampleCycle(mSSSampleCycle))
            {
                ss += "设置采样周期失败\n";
            }
            // The down-sample factor is read from its control, range 1 to 10.
            if (!Common.PointCloudRef.setSSZNLaserLineDownSample((int)nudSSDownSample.Value))
            {
                ss += "设置点云降采样失败\n";
            }

            if (ss.Length > 1)
            {
                TLogView.log(TLogLevel.lInfo, ss);
            }
            else TLogView.log(TLogLevel.lTrace, "深视相机参数设置成功。");
        }

        /// <summary>
        /// Disconnects without ending a running scan first; skipped entirely when the form never
        /// connected.
        /// </summary>
        private void frmSSZNClosing()
        {
            if (mSSCamConnected)
            {
                btnSetSSZNParam.Enabled = false;
                btnStartSSZNScan.Enabled = false;
                btnStopSSZNScan.Enabled = false;
                Common.PointCloudRef.disConnectSSZNCam();
                mSSCamConnected = false;
                mIsScaning = false;
                Common.ShareMemory[0].setSSZNCamStatus(false);
            }
        }
        /// <summary>
        /// Unlike the SSZN path, a running Hik scan is stopped on both the capture and the scan
        /// side before the camera is disconnected.
        /// </summary>
        private void frmHikClosing()
        {
            if (mHikCamConnected)
            {
                if (Common.PointCloudRef.isHikScaning(0))
                {
                    Common.PointCloudRef.stopCaptureImgs(0);
                    Common.PointCloudRef.endHikScan(0);
                }
                Common.PointCloudRef.disConnectHikCam();
                mHikCamConnected = false;
                mHikIsScaning = false;
                validateHikParamSet(false);
                btnStopHikScan.Enabled = false;
                btnStartHikScan.Enabled = false;
                Common.ShareMemory[0].setHikCamStatus(false);
            }
        }
        #endregion

        #region 海康相机参数设置方法
        /// <summary>
        /// If the library already reports camera 0 connected, the connect is refused with a warning
        /// and nothing changes.
        /// </summary>
        private void btnHikConnect_Click(object sender, EventArgs e)
        {
            if (Common.PointCloudRef.isHikConnected(0))
            {
                TLogView.log(TLogLevel.lWarning, "当前大线扫相机正在进行主流程，无法手动连接，请等待主流程结束。");
                return;
            }
            // Disabled while the task runs so repeated clicks cannot start parallel connects; each
            // return path in the task re-enables it.
            btnHikConnect.Enabled = false;
            Task.Run(() =>
            {
                if (!mHikCamConnected)
                {
                    if (!Common.PointCloudRef.connectHikCam())
                    {
                        this.Invoke(new Action(() =>
                        {
                            btnHikConnect.Enabled = true;
                        }));
                        return;
                    }
                    Common.ShareMemory[0].setHikCamStatus(true);

                    // The radio button matching the camera's current data type is checked, which
                    // fires its CheckedChanged handler and writes the same mode back to the
                    // camera. An unrecognised type clears both buttons, so starting a scan does
                    // nothing until one is chosen.
                    ManageCpp.THikImageModeRef hikType = Common.PointCloudRef.getCamDataType(0);
                    if (hikType == THikImageModeRef.ImageModeMono10)
                    {
                        this.Invoke(new Action(() =>
                        {
                            rBOriImgMode.Checked = true;
                        }));
                    }
                    else if (hikType == THikImageModeRef.ImageMode3D)
                    {
                        this.Invoke(new Action(() =>
                        {
                            rBPointCloudMode.Checked = true;
                        }));
                    }
                    else
                    {
                        this.Invoke(new Action(() =>
                        {
                            rBOriImgMode.Checked = false;
                            rBPointCloudMode.Checked = false;
                        }));
                    }

                    // Waits 300 ms on the worker thread before reading parameters back from the
                    // camera.
                    System.Threading.Thread.Sleep(300);
                    this.Invoke(new Action(() =>
                    {
                        updataFrmParaFromCam();
                        // Configuration values are filled after camera values, and editing is
                        // allowed only once both are in place.
                        updateFrmParaFromConfig();
                        validateHikParamSet(true);
                    }));


                    this.Invoke(new Action(() =>
                    {
                        btnHikConnect.Enabled = true;
                        btnStopHikScan.Enabled = true;
                        btnStartHikScan.Enabled = true;
                    }));
                    // Set last, so the status timer and scan start see the connection only after
                    // the controls are ready.
                    mHikCamConnected = true;
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        btnHikConnect.Enabled = true;
                    }));
                }
                TLogView.log(TLogLevel.lTrace, "连接海康相机成功");
            });
        }

        /// <summary>
        /// UI-side shutdown runs first on the UI thread: scan buttons and parameter editing,
        /// including this button, are disabled and frame polling stops before the worker touches
        /// the camera.
        /// </summary>
        private void btnHikDistConnect_Click(object sender, EventArgs e)
        {
            btnStopHikScan.Enabled = false;
            btnStartHikScan.Enabled = false;
            tmrUpdate.Enabled = false;
            validateHikParamSet(false);


            Task.Run(() =>
            {
                if (mHikIsScaning)
                {
                    // The stop call follows the selected data mode; original-image capture is
                    // stopped without a result check.
                    if (rBOriImgMode.Checked)
                    {
                        Common.PointCloudRef.stopCaptureImgs(0);
                    }
                    else if (rBPointCloudMode.Checked)
                    {
                        // A failed end-of-scan clears the scanning flag and returns before
                        // disconnecting, leaving the controls disabled.
                        if (!Common.PointCloudRef.endHikScan(0))
                        {
                            TLogView.log(TLogLevel.lWarning, "海康相机关闭激光失败。");
                            lock (HikCamStatusLock)
                            {
                                mHikIsScaning = false;
                            }
                            return;
                        }
                    }

                }
                if (mHikCamConnected)
                {
                    // A failed disconnect returns with both flags unchanged.
                    if (!Common.PointCloudRef.disConnectHikCam())
                    {
                        TLogView.log(TLogLevel.lWarning, "断开连接海康相机失败");
                        return;
                    }
                    Common.ShareMemory[0].setHikCamStatus(false);
                }
                // Reached also when the form was not connected, resetting both flags anyway.
                mHikCamConnected = false;
                mHikIsScaning = false;
                TLogView.log(TLogLevel.lTrace, "断开连接海康相机成功");
            });
        }

        /// <summary>
        /// Runs on the UI thread and needs a connection and a selected data mode. Original-image
        /// mode starts capture without checking its result; point-cloud mode returns on a failed
        /// startHikScan.
        /// </summary>
        private void btnStartHikScan_Click(object sender, EventArgs e)
        {
            if (mHikIsScaning) return;
            if (!rBOriImgMode.Checked && !rBPointCloudMode.Checked) return;

            if (mHikCamConnected)
            {
                btnHikDistConnect.Enabled = false;
                if (rBOriImgMode.Checked)
                {
                    Common.PointCloudRef.startCaptureImgs(0);
                    TLogView.log(TLogLevel.lTrace, "海康相机开始扫描成功");
                }
                else if (rBPointCloudMode.Checked)
                {
                    if (!Common.PointCloudRef.startHikScan(0))
                    {
                        TLogView.log(TLogLevel.lWarning, "海康相机开始扫描失败");
                        return;
                    }
                    TLogView.log(TLogLevel.lTrace, "海康相机开始扫描成功");
                }

                lock (HikCamStatusLock)
                {
                    mHikIsScaning = true;
                }
                // Parameters and the disconnect button stay locked for the scan;
                // btnStopHikScan_Click unlocks them.
                validateHikParamSet(false);
                // Pauses 50 ms before enabling the 100 ms frame timer. For a point-cloud scan the
                // timer runs but timerUpdate returns at once because rBOriImgMode is unchecked.
                System.Threading.Thread.Sleep(50);
                tmrUpdate.Enabled = true;
            }
            else
            {
                TLogView.log(TLogLevel.lWarning, "海康相机未连接，请先连接相机");
            }
        }

        /// <summary>
        /// The frame timer stops first so no image is polled while capture is being stopped.
        /// </summary>
        private void btnStopHikScan_Click(object sender, EventArgs e)
        {
            if (!mHikIsScaning) return;
            tmrUpdate.Enabled = false;

            Task.Run(() =>
            {
                if (mHikCamConnected)
                {
                    if (rBOriImgMode.Checked)
                    {
                        Common.PointCloudRef.stopCaptureImgs(0);
                    }
                    else if(rBPointCloudMode.Checked)
                    {
                        // As in disconnect, a failed end-of-scan clears the flag but leaves the
                        // parameters locked.
                        if (!Common.PointCloudRef.endHikScan(0))
                        {
                            TLogView.log(TLogLevel.lWarning, "海康相机关闭激光失败。");
                            lock (HikCamStatusLock)
                            {
                                mHikIsScaning = false;
                            }
                            return;
                        }
                    }
                    // Editing is re-enabled only after the camera call succeeded.
                    this.Invoke(new Action(() =>
                    {
                        validateHikParamSet(true);
                    }));
                }
                else
                {
                    TLogView.log(TLogLevel.lWarning, "海康相机未连接，请先连接相机");
                    return;
                }

                TLogView.log(TLogLevel.lWarning, "结束扫描成功。");
                lock (HikCamStatusLock)
                {
                    mHikIsScaning = false;
                }
            });
        }

        /// <summary>
        /// Keeps height plus Y offset within 1456 by lowering the offset. Example: offset 600,
        /// height changed to 1000: 600 &gt; 456, so the offset becomes 456, which in turn fires
        /// nudROIOffsetY_ValueChanged.
        /// </summary>
        private void nudROIHeight_ValueChanged(object sender, EventArgs e)
        {
            this.mHikImgHeight = (int)nudROIHeight.Value;
            if (nudROIOffsetY.Value > 1456 - mHikImgHeight)
            {
                nudROIOffsetY.Value = 1456 - mHikImgHeight;
            }
        }

        /// <summary>
        /// Mirrors the height rule, and the height Maximum is recomputed on each offset change, so
        /// returning the offset to 0 restores the full 1456. Example: offset 400 with height 1456:
        /// height drops to 1056 and its maximum becomes 1056; the height handler then sees 400 not
        /// above 400 and leaves the offset alone.
        /// </summary>
        private void nudROIOffsetY_ValueChanged(object sender, EventArgs e)
        {
            mHikImgOffsetY = (int)nudROIOffsetY.Value;
            if (nudROIHeight.Value > 1456 - mHikImgOffsetY) nudROIHeight.Value = 1456 - mHikImgOffsetY;
            nudROIHeight.Maximum = 1456 - mHikImgOffsetY;
        }

        /// <summary>
        /// Called every 100 ms while tmrUpdate is enabled; shows a frame only during an
        /// original-image Hik scan.
        /// </summary>
        private void timerUpdate(object sender, EventArgs e)
        {
            try
            {
                if (!(mHikIsScaning && mHikCamConnected) || !rBOriImgMode.Checked) return;

                Bitmap img = Common.PointCloudRef.getCurCaptureImg(0);
                // A missing frame is not treated as an error; the tick is simply skipped.
                if (img == null)
                {
                    return;
                }

                cameraView.ShowImage(img);
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so a failing frame does not stop
                // later ticks.
                TLogView.log(TLogLevel.lInfo, $"{ex.Message}, timerUpdateImg异常！\n" + $"{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Every 3 s, lines up the form flags with the rest of the program for whichever camera is
        /// configured. When the form believes it is connected while the main form's third-camera
        /// show window exists, its flags and controls are reset to disconnected without calling
        /// disconnect.
        /// </summary>
        private void camStatusTimerUpdate(object sender, EventArgs e)
        {
            if (Common.PointCloudRef.isHaveHikCam())//海康相机的断开问题用主流程回调解决
            {
                if (mHikCamConnected && !Common.mainFrmRef.thirdCamShowWinIsNull())
                {
                    this.tmrUpdate.Enabled = false;
                    mHikCamConnected = false;
                    mHikIsScaning = false;
                    btnStopHikScan.Enabled = false;
                    btnStartHikScan.Enabled = false;
                    validateHikParamSet(false);
                }
                // Independently, a library report of no Hik connection also clears the shared
                // status and resets the form.
                if (!Common.PointCloudRef.isHikConnected(0))
                {
                    Common.ShareMemory[0].setHikCamStatus(false);
                    this.tmrUpdate.Enabled = false;
                    mHikCamConnected = false;
                    mHikIsScaning = false;
                    btnStopHikScan.Enabled = false;
                    btnStartHikScan.Enabled = false;
                    validateHikParamSet(false);
                }
            }
            else if (Common.PointCloudRef.isHaveSSZNCam())
            {
                // The SSZN branch has only the show-window check; the library's connection state
                // is not polled here.
                if (mSSCamConnected && !Common.mainFrmRef.thirdCamShowWinIsNull())
                {
                    mSSCamConnected = false;
                    mIsScaning = false;
                    btnSetSSZNParam.Enabled = false;
                    btnStartSSZNScan.Enabled = false;
                    btnStopSSZNScan.Enabled = false;
                    Common.ShareMemory[0].setSSZNCamStatus(false);
                }
            }
        }

        /// <summary>
        /// Pushes every Hik control value to camera 0; only the down-sample setter's result is
        /// checked. The gain is truncated to int for the camera, so 2.5 becomes 2, while the saved
        /// default keeps it as float.
        /// </summary>
        private void btnSetHikParam_Click(object sender, EventArgs e)
        {
            Common.PointCloudRef.setCamFrame(0, (int)nudFrame.Value);
            Common.PointCloudRef.setCamGain(0, (int)nudGain.Value);
            Common.PointCloudRef.setCamAbsExposureTime(0, (int)nudCamAbsExposreTime.Value);
            Common.PointCloudRef.setCamImgHeight(0, (int)nudROIHeight.Value);
            Common.PointCloudRef.setCamImgOffsetY(0, (int)nudROIOffsetY.Value);
            Common.PointCloudRef.setCamImgWidth(0, (int)nudROIWidth.Value);
            Common.PointCloudRef.setCamImgOffsetX(0, (int)nudROIOffsetX.Value);
            Common.PointCloudRef.setHikTimeStampCom(0, (int)nudTimeStampOffset.Value);

            if (!Common.PointCloudRef.setHikLaserLineDownSample(0, (int)nudHikDownSample.Value)) TLogView.log(TLogLevel.lWarning, "大线扫相机点云降采样参数设置失败。");

            // The achieved frame rate is re-read after the new settings.
            txtBxCamFrame.Clear();
            txtBxCamFrame.Text = Common.PointCloudRef.getCamActualFrame(0).ToString();

            // Down-sample and timestamp offset are stored in the user configuration and saved;
            // afterwards all values are stored again as initial defaults and written with
            // saveToLaserCamParamToFile.
            Common.userConfig.mHikDownSampleNum = (int)nudHikDownSample.Value;
            Common.userConfig.mHikTimeStampOffset = (int)nudTimeStampOffset.Value;
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());

            TLogView.log(TLogLevel.lTrace, "大线扫相机参数设置完成。");

            Common.userConfig.mHikInitialDownSampleNum = (int)nudHikDownSample.Value;
            Common.userConfig.mHikInitialTimeStampOffset = (int)nudTimeStampOffset.Value;
            Common.userConfig.mHikInitialCamAbsExposreTime = (int)nudCamAbsExposreTime.Value;
            Common.userConfig.mHikInitialCamFrame = (int)nudFrame.Value;
            Common.userConfig.mHikInitialCamGain = (float)nudGain.Value;
            Common.userConfig.mHikInitialCamImgHeight = (int)nudROIHeight.Value;
            Common.userConfig.mHikInitialCamImgWidth = (int)nudROIWidth.Value;
            Common.userConfig.mHikInitialCamImgOffsetX = (int)nudROIOffsetX.Value;
            Common.userConfig.mHikInitialCamImgOffsetY = (int)nudROIOffsetY.Value;
            TConfig.saveToLaserCamParamToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());

            TLogView.log(TLogLevel.lTrace, "大线扫相机默认参数保存成功。");
        }

        /// <summary>
        /// Same rule as the height pair, bounded by 1920: width set to 1000 with offset 1200 moves
        /// the offset to 920.
        /// </summary>
        private void nudROIWidth_ValueChanged(object sender, EventArgs e)
        {
            this.mHikImgWidth = (int)nudROIWidth.Value;
            if (nudROIOffsetX.Value > 1920 - mHikImgWidth)
            {
                nudROIOffsetX.Value = 1920 - mHikImgWidth;
            }
        }

        /// <summary>
        /// Recomputes the width Maximum on every change; offset 1728 leaves a width range of
        /// exactly 192, the designer minimum.
        /// </summary>
        private void nudROIOffsetX_ValueChanged(object sender, EventArgs e)
        {
            mHikImgOffsetX = (int)nudROIOffsetX.Value;
            if (nudROIWidth.Value > 1920 - mHikImgOffsetX) nudROIWidth.Value = 1920 - mHikImgOffsetX;
            nudROIWidth.Maximum = 1920 - mHikImgOffsetX;
        }
        #endregion
        private void nudSSDownSample_ValueChanged(object sender, EventArgs e)
        {
            mSSDownSampleNum = (int)nudSSDownSample.Value;
        }
        /// <summary>
        /// One switch for all Hik parameter boxes, both mode buttons, reset, apply and the
        /// disconnect button; set true after a connect or a successful stop, false before connect,
        /// during scans and after disconnect.
        /// </summary>
        private void validateHikParamSet(bool aIsAllowed)
        {
            nudCamAbsExposreTime.Enabled = aIsAllowed;
            nudFrame.Enabled = aIsAllowed;
            nudGain.Enabled = aIsAllowed;
            nudTimeStampOffset.Enabled = aIsAllowed;
            nudROIHeight.Enabled = aIsAllowed;
            nudROIOffsetY.Enabled = aIsAllowed;
            nudROIWidth.Enabled = aIsAllowed;
            nudROIOffsetX.Enabled = aIsAllowed;
            nudHikDownSample.Enabled = aIsAllowed;
            btnSetHikParam.Enabled = aIsAllowed;
            btnResetParam.Enabled = aIsAllowed;
            rBOriImgMode.Enabled = aIsAllowed;
            rBPointCloudMode.Enabled = aIsAllowed;
            btnHikDistConnect.Enabled = aIsAllowed;
        }

        /// <summary>
        /// Writes fixed defaults to camera 0, then reads the camera back so the controls show what
        /// it reports. Timestamp offset and down-sample are not read from the camera, so their
        /// controls are set directly. Nothing is saved to configuration; btnSetHikParam_Click does
        /// that.
        /// </summary>
        private void btnResetParam_Click(object sender, EventArgs e)
        {
            Common.PointCloudRef.setCamFrame(0, 800);
            Common.PointCloudRef.setCamGain(0, 0);
            Common.PointCloudRef.setCamAbsExposureTime(0, 500);
            Common.PointCloudRef.setCamImgHeight(0, 1456);
            Common.PointCloudRef.setCamImgOffsetY(0, 0);
            Common.PointCloudRef.setCamImgWidth(0, 1920);
            Common.PointCloudRef.setCamImgOffsetX(0, 0);
            Common.PointCloudRef.setHikTimeStampCom(0, -50);
            Common.PointCloudRef.setHikLaserLineDownSample(0, 1);

            updataFrmParaFromCam();

            nudTimeStampOffset.Value = -50;
            nudHikDownSample.Value = 1;

            TLogView.log(TLogLevel.lTrace, "大线扫相机恢复默认参数成功。");
        }

        /// <summary>
        /// CheckedChanged fires on both radio buttons when the choice moves; only the newly checked
        /// one sends a mode, so each switch causes a single camera call.
        /// </summary>
        private void rBPointCloudMode_CheckedChanged(object sender, EventArgs e)
        {
            if (rBPointCloudMode.Checked)
            {
                Common.PointCloudRef.setCamDataType3D(0);
            }
        }

        private void rBOriImgMode_CheckedChanged(object sender, EventArgs e)
        {
            if (rBOriImgMode.Checked)
            {
                Common.PointCloudRef.setCamDataType2D(0);
            }
        }
    }
}
