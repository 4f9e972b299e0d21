/*
 * Lets the user bind each robot to a serial port and a camera number, with one column of controls
 * per robot. showFrm stops the laser status timer, records each robot's laser state and current
 * bindings, closes every laser and port, then shows the form. Each column reports combo-box
 * changes back to the form through delegates. A port change reopens the laser on the chosen port,
 * and a camera change swaps numbers with whichever other column held that camera. OK writes the
 * working bindings to the user config and saves it, and the FormClosed handler reopens ports and
 * restores the lasers that were on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmBindingSet : Form
    {
        #region 控件声明；
        private TableLayoutPanel mRobotBindingBoxArranger;
        private Button btnOk;
        #endregion

        #region 变量声明；
        /// <summary>
        /// Number of robot columns. Loops over columns use this, while loops that open or close
        /// ports cover every index up to maxDeviceNum.
        /// </summary>
        readonly int mCamDeviceNum;
        List<string> mExistPort;
        /// <summary>
        /// Filled by showFrm before the lasers are closed. On close, an entry that was true reopens
        /// that robot's laser, and false reopens only the port.
        /// </summary>
        readonly bool[] mLaserState = new bool[Common.userConfig.maxDeviceNum];
        /// <summary>
        /// Working copies of the bindings. They reach Common.userConfig only in BtnOk_Click, so
        /// closing without OK discards them.
        /// </summary>
        readonly int[] mCurRobot2CameraIdx = new int[Common.userConfig.maxDeviceNum];
        readonly string[] mCurComPort = new string[Common.userConfig.maxDeviceNum];
        #endregion

        #region delegate声明；
        /// <summary>
        /// The nested columns hold these delegates and call them to reach the form's handlers.
        /// </summary>
        private delegate void signal_changeComPortState(string aComPort, int aRobotIdx);
        readonly signal_changeComPortState changeComPortState = null;
        private delegate void signal_changeCameraIdx(int aLastCameraIdx, int aCurCameraIdx, int aRobotIdx);
        readonly signal_changeCameraIdx changeCameraIdx = null;
        #endregion

        public frmBindingSet(int aCamDeviceNum)
        {
            InitializeComponent();
            this.mCamDeviceNum = aCamDeviceNum;
            // Handlers must be attached before initFrm. Each column stores the delegate value it
            // receives, so a null passed at that point would make its Invoke throw.
            changeComPortState += changeComPortStateFunc;
            changeCameraIdx += changeCameraIdxFunc;
            initFrm();
            frmDialogBase.controlLoadStyle(this);
        }

        private void initFrm()
        {
            this.FormClosed += frmBindingSet_FormClosed;

            mExistPort = ManageCpp.TLaserSystemRef.enumPortNew().ToList<string>();
            this.Text = "机械臂绑定";
            // 200 pixels per robot, so three robots give a width of 600.
            this.Width = mCamDeviceNum * 200;
            this.Height = 250;

            mRobotBindingBoxArranger = new TableLayoutPanel
            {
                RowCount = 1,
                ColumnCount = mCamDeviceNum,
                Dock = DockStyle.Fill,
                Margin = new Padding(2),
                Padding = new Padding(0),
            };
            mRobotBindingBoxArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            // Integer division gives 33 for three robots. Equal percents still split the width
            // evenly. A zero robot count throws here.
            for (int ii = 0; ii < mCamDeviceNum; ++ii) mRobotBindingBoxArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100 / mCamDeviceNum));
            // Column ii is robot ii. changeCameraIdxFunc relies on this order when it reads
            // Controls[ii] as a box.
            for (int ii = 0; ii < mCamDeviceNum; ++ii) mRobotBindingBoxArranger.Controls.Add(new frmSingleRobotBindingBox(ii, mExistPort, changeComPortState, changeCameraIdx), ii, 0);
            this.Controls.Add(mRobotBindingBoxArranger);

            btnOk = new Button
            {
                Text = "确定",
                Dock = DockStyle.Bottom,
                Height = 40,
            };
            this.Controls.Add(btnOk);
            btnOk.Click += BtnOk_Click;
        }

        /// <summary>
        /// Use this instead of Show so the laser states are captured before every laser is switched
        /// off.
        /// </summary>
        public void showFrm()
        {
            Common.enableLaserStatusCheckingTimer(false);
            for (int ii = 0; ii < mCamDeviceNum; ++ii)
            {
                // Must be read before the loop below closes the lasers, or every state would be
                // recorded as off.
                mLaserState[ii] = ManageCpp.TLaserSystemRef.isLaserOn(ii);
                mCurRobot2CameraIdx[ii] = Common.userConfig.robotIdx2CameraIdx[ii];
                mCurComPort[ii] = Common.userConfig.comPortName[ii];
            }
            //  先关闭所有串口，便于重新打开所需串口；
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
            {
                ManageCpp.TLaserSystemRef.closeDeviceLaser(aRobotIdx);
                ManageCpp.TLaserSystemRef.closePort(aRobotIdx);
            });
            this.Show();
        }

        /// <summary>
        /// Runs on a worker thread. It closes every port, then opens the laser for this robot on
        /// the chosen port with its configured frequency and duty cycle, and records the port.
        /// </summary>
        async void changeComPortStateFunc(string aComPort, int aRobotIdx)
        {
            await Task.Run(() =>
            {
                for (int ii = 0; ii < Common.userConfig.maxDeviceNum; ++ii)
                {
                    ManageCpp.TLaserSystemRef.closePort(ii);
                }
                ManageCpp.TLaserSystemRef.openDeviceLaser(aComPort,
                                                          (int)Common.userConfig.laserFrequency[aRobotIdx],
                                                          (int)Common.userConfig.laserDutyCycle[aRobotIdx],
                                                          aRobotIdx);
                mCurComPort[aRobotIdx] = aComPort;
            });
        }

        /// <summary>
        /// Swaps camera numbers. Example: robot 0 has camera 0 and robot 1 has camera 1. Robot 0
        /// picks camera 1 (last 0, current 1), so box 1 is set to 0, robot 0 maps to 1 and robot 1
        /// maps to 0. Setting box 1 re-enters this method with last 1 and current 0, which finds no
        /// other box holding 0.
        /// </summary>
        void changeCameraIdxFunc(int aLastCameraIdx, int aCurCameraIdx, int aCurRobotIdx)
        {
            for (int ii = 0; ii < mCamDeviceNum; ++ii)
            {
                frmSingleRobotBindingBox _tmpRobotBindingBox = mRobotBindingBoxArranger.Controls[ii] as frmSingleRobotBindingBox;
                if ((aCurRobotIdx != ii) && (_tmpRobotBindingBox.cameraIdx == aCurCameraIdx))
                {
                    _tmpRobotBindingBox.cameraIdx = aLastCameraIdx;
                    mCurRobot2CameraIdx[aCurRobotIdx] = aCurCameraIdx;
                    mCurRobot2CameraIdx[ii] = aLastCameraIdx;
                }
            }
        }

        /// <summary>
        /// One robot column: a title spanning both columns, then a port picker and a camera picker.
        /// </summary>
        private class frmSingleRobotBindingBox : TableLayoutPanel
        {
            #region 控件声明；
            readonly Label lblRobot = new Label()
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Margin = new Padding(2),
            };
            readonly Label lblPort = new Label()
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Margin = new Padding(2),
            };
            readonly Label lblCamera = new Label()
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Margin = new Padding(2),
            };
            readonly ComboBox cbxPort = new ComboBox()
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
            };
            readonly ComboBox cbxCameraIdx = new ComboBox()
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
            };
            #endregion

            #region 传参变量声明；
            readonly int mCurRobotIdx;
            readonly signal_changeComPortState mChangeComPortFunc = null;
            readonly signal_changeCameraIdx mChangeCameraIdxFunc = null;
            /// <summary>
            /// The previous camera selection, passed to the swap so the other column can take it.
            /// </summary>
            int mLastCameraIdx;
            #endregion

            public frmSingleRobotBindingBox(int aCurRobotIdx,
                                            List<string> aExistPort,
                                            signal_changeComPortState aChangeComPortFunc,
                                            signal_changeCameraIdx aChangeCameraIdxFunc)
            {
                mCurRobotIdx = aCurRobotIdx;
                mChangeComPortFunc = aChangeComPortFunc;
                mChangeCameraIdxFunc = aChangeCameraIdxFunc;
                initFrm(aExistPort);
            }

            private void initFrm(List<string> aExistPort)
            {
                this.Dock = DockStyle.Fill;
                RowCount = 3; RowStyles.Add(new RowStyle(SizeType.Percent, 33)); RowStyles.Add(new RowStyle(SizeType.Percent, 33)); RowStyles.Add(new RowStyle(SizeType.Percent, 33));
                ColumnCount = 2; ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40)); ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));

                Controls.Add(lblRobot, 0, 0);
                this.SetColumnSpan(lblRobot, 2);
                Controls.Add(lblPort, 0, 1); Controls.Add(cbxPort, 1, 1);
                Controls.Add(lblCamera, 0, 2); Controls.Add(cbxCameraIdx, 1, 2);

                lblRobot.Text = $"机械臂{mCurRobotIdx + 1}";
                lblPort.Text = "端口号";
                lblCamera.Text = "相机编号";

                foreach (var item in aExistPort) cbxPort.Items.Add(item);
                for (int ii = 0; ii < Common.userConfig.maxDeviceNum; ++ii) cbxCameraIdx.Items.Add($"相机{ii + 1}");
                
                // The selection is set before the handler is attached, so loading the saved value
                // does not start a swap.
                cbxCameraIdx.SelectedIndex = Common.userConfig.robotIdx2CameraIdx[mCurRobotIdx];
                mLastCameraIdx = cbxCameraIdx.SelectedIndex;
                cbxCameraIdx.SelectedIndexChanged += cbxCameraIdx_SelectedIndexChanged;

                //  APP首次初始化时，Common.userConfig.comPortName保存的都是无效串口；
                if (aExistPort.Contains(Common.userConfig.comPortName[mCurRobotIdx])) cbxPort.SelectedIndex = aExistPort.IndexOf(Common.userConfig.comPortName[mCurRobotIdx]);
                // Attached after any preselection, so building the column does not reopen a laser.
                cbxPort.SelectedIndexChanged += cbxPort_SelectedIndexChanged;
            }

            /// <summary>
            /// Setting this raises SelectedIndexChanged, which sends the change through the swap
            /// callback again.
            /// </summary>
            public int cameraIdx { get { return cbxCameraIdx.SelectedIndex; } set { cbxCameraIdx.SelectedIndex = value; } }

            private void cbxCameraIdx_SelectedIndexChanged(object sender, EventArgs e)
            {
                // The old value is passed before mLastCameraIdx is overwritten with the new one.
                mChangeCameraIdxFunc.Invoke(mLastCameraIdx, cbxCameraIdx.SelectedIndex, mCurRobotIdx);
                mLastCameraIdx = cbxCameraIdx.SelectedIndex;
            }

            private void cbxPort_SelectedIndexChanged(object sender, EventArgs e)
            {
                // The combo text is the selected port name from the enumerated list.
                mChangeComPortFunc.Invoke(cbxPort.Text, mCurRobotIdx);
            }
        }
    }
}
