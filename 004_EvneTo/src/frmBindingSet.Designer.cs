using System.Threading.Tasks;

namespace EvneTo
{
    partial class frmBindingSet
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void frmBindingSet_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
            {
                ManageCpp.TLaserSystemRef.closePort(aRobotIdx);
                if (mLaserState[aRobotIdx])
                {
                    ManageCpp.TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[aRobotIdx],
                                                              (int)Common.userConfig.laserFrequency[aRobotIdx],
                                                              (int)Common.userConfig.laserDutyCycle[aRobotIdx],
                                                              aRobotIdx);
                }
                else
                {
                    ManageCpp.TLaserSystemRef.openPort(Common.userConfig.comPortName[aRobotIdx], aRobotIdx);
                    if (!Common.VisionSystem.initLoadDeviceParam(aRobotIdx))
                    {
                        valreVo.TLogView.log(valreVo.TLogLevel.lfatal, "initLoadDeviceParam fail");
                    }
                    else if (!Common.VisionSystem.initCoordinateTransCtrl(aRobotIdx))
                    {
                        valreVo.TLogView.log(valreVo.TLogLevel.lfatal, "initCoordinateTransCtrl fail");
                    }
                }
            });

            Common.enableLaserStatusCheckingTimer(true);
        }

        private void BtnOk_Click(object sender, System.EventArgs e)
        {
            for (int ii = 0; ii < mCamDeviceNum; ++ii)
            {
                Common.userConfig.robotIdx2CameraIdx[ii] = mCurRobot2CameraIdx[ii];
                Common.userConfig.comPortName[ii] = mCurComPort[ii];
            }
            Common.VisionSystem.setSortedCamIdx(Common.userConfig.robotIdx2CameraIdx);
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
            this.Close();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "frmBindingSet";
        }

        #endregion
    }
}
