/*
 * Provides the debug side panel: each button either switches the main area through
 * Common.frmChange, asks Common.mainFrmRef to open a tool window, or opens a dialog that this
 * control creates and keeps in a field. showFrm must run each time the panel is shown. It hooks
 * Common.closeMelriNexWindow to the same handler as the return button, and it shows or hides the
 * expert-only buttons from Common.userConfig.authority. Dialogs are created lazily and reused,
 * except the groove dialog, which is rebuilt on every click.
 */
using valreVo;
using ManageCpp;
using System;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmDebug : UserControl
    {
        public frmDebug()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);

            // The rough-locate dialog is created up front here, and the click handler recreates it
            // only if the field is null.
            if (mRoughLocateDebugDlg == null)
                mRoughLocateDebugDlg = new frmRoughLocateDebug();

            LanguageHelper.LoadLanguage_Control(this, typeof(frmDebug));
        }

        public void showFrm()
        {
            // Because of this, an external close request runs the same path as pressing Return.
            // btnReturn_Click clears the delegate, so it does not stay wired after leaving.
            Common.closeMelriNexWindow += btnReturn_Click;

            btnReconnectCamera.Visible = true;
            // Every button below except Reconnect and Return appears only in expert mode.
            // btnThirdCamControl and btnGrooveDetect are not touched here and keep their designer
            // visibility.
            btnAlgorithmTest.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnBinding.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnPointCloudDataCollection.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnPointCloudDatasetTest.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnAutoHandEyeCaliDebug.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnLogDisplay.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnTest.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnTestTcp.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnRoughLocateBatchTest.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnButtWeldParamSet.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnRoughLocateTest.Visible = Common.userConfig.authority == TAuthority.eExpertMode;
            btnReturn.Visible = true;
        }

        /// <summary>
        /// Only the point-cloud collection button is affected; the dataset-test button keeps its
        /// state.
        /// </summary>
        public void setPointCloudDbgFrmEnable(bool aEnable)
        {
            btnPointCloudDataCollection.Enabled = aEnable;
        }

        #region control event response 
        private void btnReturn_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eModelSet);
            // Assigning null rather than removing one handler drops every subscriber on
            // closeMelriNexWindow, including any added elsewhere.
            Common.closeMelriNexWindow = null;
        }

        private async void btnReconnectCamera_Click(object sender, EventArgs e)
        {
            // The button is disabled so a second click cannot start an overlapping reconnect while
            // the await below is pending.
            btnReconnectCamera.Enabled = false;
            // The reconnect slot is cleared for each device index from 0 to maxDeviceNum - 1, so
            // no slot holds the callback while connectCamera runs.
            System.Threading.Tasks.Parallel.For(0, Common.userConfig.maxDeviceNum, (i) =>
            {
                Common.VisionSystem.clearReconnectCameraSlot(i);
            });
            // If this await throws, the lines after it do not run: the slots stay cleared and the
            // button stays disabled.
            await baseFunc.connectCamera(Common.runningConfig.deviceParam.stadiaMode);
            // After the connect completes, each device index gets baseFunc.reconnectCamera back as
            // its reconnect callback.
            System.Threading.Tasks.Parallel.For(0, Common.userConfig.maxDeviceNum, (i) =>
            {
                Common.VisionSystem.setReconnectCameraSlot(baseFunc.reconnectCamera, i);
            });
            btnReconnectCamera.Enabled = true;
        }

        private void btnAlgorithmTest_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eAlgorithmTest);
        }

        private void btnBinding_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eBinding);
        }

        private void btnPointCloudDataCollection_Click(object sender, EventArgs e)
        {
            Common.mainFrmRef.showPointCloudCollection();
        }

        private void btnPointCloudDatasetTest_Click(object sender, EventArgs e)
        {
            Common.mainFrmRef.showPointCloudTest();
        }

        private void btnAutoHandEyeCaliDebug_Click(object sender, EventArgs e)
        {
            Common.mainFrmRef.showAutoCali();
        }

        /// <summary>
        /// One log window exists per frmDebug instance. Its FormClosing handler hides it instead of
        /// closing it, so the same instance can be shown again.
        /// </summary>
        private readonly frmLogDisplay view = new frmLogDisplay
        {
            Text = "实时日志：",
        };
        private void btnLogDisplay_Click(object sender, EventArgs e)
        {
            view.Size = new System.Drawing.Size(800, 600);
            view.StartPosition = FormStartPosition.Manual;
            // The window is centered over the main form. For example, with the main form at X=100
            // and 1200 wide, X = 100 + (1200 - 800) / 2 = 300; Y is worked out the same way from
            // the height.
            view.Location = new System.Drawing.Point(Common.mainFrmRef.Location.X + (Common.mainFrmRef.Width - view.Width) / 2, Common.mainFrmRef.Location.Y + (Common.mainFrmRef.Height - view.Height) / 2);
            view.Show();
        }

        private void btnRoughLocateTest_Click(object sender, EventArgs e)
        {
            if (mRoughLocateDebugDlg == null)
                mRoughLocateDebugDlg = new frmRoughLocateDebug();
            mRoughLocateDebugDlg.showFrm();
        }

        /// <summary>
        /// Shows live log output in a TLogView with custom colors and every level from trace up. A
        /// double-click freezes or resumes the display.
        /// </summary>
        private class frmLogDisplay : Form
        {
            private readonly TLogView mLogView = new TLogView(true, 500) { Dock = DockStyle.Fill };
            private readonly GroupBox mGbTips = new GroupBox()
            {
                Text = "双击暂停刷新",
                Dock = DockStyle.Fill,
                Padding = new System.Windows.Forms.Padding(2, 6, 2, 3),
            };
            private bool mPauseRefreshFlag = false;
            private readonly System.Collections.Generic.List<String> mMsgCache = new System.Collections.Generic.List<String>();
            public frmLogDisplay()
            {
                this.Controls.Add(mGbTips);
                mGbTips.Controls.Add(mLogView);
                mLogView.setCustomLogColor(new TCustomLogColor()
                {
                    criticalLogColor = System.Drawing.Color.Red,
                    errorLogColor = System.Drawing.Color.Red,
                    warnLogColor = System.Drawing.Color.Orange,
                    infoLogColor = System.Drawing.Color.White,
                    debugLogColor = System.Drawing.Color.DeepPink,
                    traceLogColor = System.Drawing.Color.BlueViolet,
                    timeStampColor = System.Drawing.Color.White,
                });
                mLogView.setLogColorTheme(TLogColorTheme.eCustomColor);
                mLogView.setDisplayLogLevel(valreVo.TLogLevel.eLogTrace);
                // Each double-click flips mPauseRefreshFlag, passes the new value to
                // setRefreshStatus, and swaps the group-box caption so it names the next action.
                mLogView.DoubleClickSignal += () =>
                {
                    mPauseRefreshFlag = !mPauseRefreshFlag;
                    mLogView.setRefreshStatus(mPauseRefreshFlag);
                    if (mPauseRefreshFlag)
                        mGbTips.Text = "双击启用刷新";
                    else
                        mGbTips.Text = "双击暂停刷新";
                };
                // Cancelling the close keeps the form and its log view alive for the next
                // btnLogDisplay click.
                this.FormClosing += (object sender, FormClosingEventArgs args) =>
                {
                    this.Hide();
                    args.Cancel = true;
                };
                // Load fires only on the first Show, so startDisplay runs once even though the
                // window is hidden and shown again.
                this.Load += (object sender, EventArgs args) =>
                {
                    this.DoubleBuffered = true;
                    mLogView.startDisplay();
                };
                
                frmDialogBase.controlLoadStyle(this);
            }
        }
        #endregion control event response 

        private int count = 0;
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Builds a fixed input for detectBoxColumnGroove: 10 rows of 10 points, each (1, 2,
            // 3), plus 10 head vectors of (0, 0, 0), one per row.
            System.Collections.Generic.List<System.Collections.Generic.List<ManageCpp.Point3D>> zData = new System.Collections.Generic.List<System.Collections.Generic.List<ManageCpp.Point3D>>();
            System.Collections.Generic.List<Point3D> headVec = new System.Collections.Generic.List<Point3D>();
            for (int i = 0; i < 10; i++)
            {
                System.Collections.Generic.List<Point3D> te = new System.Collections.Generic.List<Point3D>();
                for (int j = 0; j < 10; j++)
                {
                    te.Add(new Point3D(1, 2, 3));
                }
                zData.Add(te);
                headVec.Add(new Point3D(0, 0, 0));
            }

            // The result of the call is not used; only the call itself is exercised.
            Common.PointCloudRef.detectBoxColumnGroove(zData, headVec, 0, 0);

        }

        private void btnSetUserFlyPara_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eSetUserFlyPara);
        }

        private void btnTestTcp_Click(object sender, EventArgs e)
        {
            Common.mainFrmRef.showTestTcpCmd();
        }

        /// <summary>
        /// The batch-test window is created on first use and reused on later clicks.
        /// </summary>
        private void btnRoughLocateBatchTest_Click(object sender, EventArgs e)
        {
            if (mRoughLocateBatchTest == null)
                mRoughLocateBatchTest = new frmRoughLocateBatchTest();

            mRoughLocateBatchTest.Show();
        }

        private void btnButtWeldParamSet_Click(object sender, EventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eSetButtCloudWeldParam);
        }

        /// <summary>
        /// These dialog fields are filled lazily by their click handlers. The rough-locate one is
        /// also filled in the constructor.
        /// </summary>
        private frmRoughLocateDebug mRoughLocateDebugDlg;
        private frmRoughLocateBatchTest mRoughLocateBatchTest;
        private FrmThridCamControl mThridCamControl;
        private void btnThirdCamControl_Click(object sender, EventArgs e)
        {
            if (mThridCamControl == null)
                mThridCamControl = new FrmThridCamControl();

            mThridCamControl.Show();
        }

        private frmGroove mFrmGroove;
        private void btnGrooveDetect_Click(object sender, EventArgs e)
        {
            if (mFrmGroove == null)
                mFrmGroove = new frmGroove();

            // Whichever branch runs, the next line assigns a fresh frmGroove, so each click ends
            // with a new instance. An instance that has not been disposed is disposed first.
            if (mFrmGroove.IsDisposed)
                mFrmGroove = new frmGroove();
            else
                mFrmGroove.Dispose();

            mFrmGroove = new frmGroove();
            mFrmGroove.showFrm();
        }
    }
}
