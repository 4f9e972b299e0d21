/*
 * Displays live frames from camera 0 of Common.PointCloudRef in the top panel and a
 * detection-result image in the first cell of the lower table. Two WinForms timers, armed on Shown
 * and disarmed on FormClosing, drive the live view: one pulls a frame every 100 ms, and the other
 * checks the connection every 3 s and switches the first one on or off. The result view refreshes
 * only when updateDetectRes is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valreVo;
using CyvoZo;

namespace EvneTo
{
    public partial class frmHikDetectShow : Form
    {
        public CameraView cameraView;
        public CameraView detectResView;
        public Timer tmrUpdate = new Timer();
        public Timer tmrCamStatusUpdate = new Timer();

        public frmHikDetectShow()
        {
            InitializeComponent();
            Shown += new EventHandler(frmShown);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmClosing);
            // The view starts at the panel's designer size and is then docked, so it follows later
            // resizes.
            cameraView = new CameraView(pnlForShow.Width, pnlForShow.Height);
            cameraView.Dock = DockStyle.Fill;
            this.pnlForShow.Controls.Add(cameraView);

            detectResView = new CameraView(pnlDetectRes.Width, pnlDetectRes.Height);
            detectResView.Dock = DockStyle.Fill;
            this.pnlDetectRes.Controls.Add(detectResView);

            tmrUpdate.Tick += new EventHandler(timerUpdate);
            tmrUpdate.Interval = 100;

            tmrCamStatusUpdate.Tick += new EventHandler(camStatusTimerUpdate);
            tmrCamStatusUpdate.Interval = 3000;
        }
        void frmShown(object sender, EventArgs e)
        {
            tmrUpdate.Enabled = true;
            tmrCamStatusUpdate.Enabled = true;
        }

        /// <summary>
        /// Both timers must stop here, because with only tmrUpdate off the status timer would turn
        /// it back on within 3 s.
        /// </summary>
        void frmClosing(object sender, FormClosingEventArgs e)
        {
            tmrUpdate.Enabled = false;
            tmrCamStatusUpdate.Enabled = false;
        }

        /// <summary>
        /// Only the image timer stops; this timer keeps running, and enables tmrUpdate again once
        /// the camera is connected.
        /// </summary>
        void camStatusTimerUpdate(object sender, EventArgs e)
        {
            if(!Common.PointCloudRef.isHikConnected(0))
            {
                tmrUpdate.Enabled = false;
            }
            else
            {
                tmrUpdate.Enabled = true;
            }
        }

        void timerUpdate(object sender, EventArgs e)
        {
            try
            {
                Bitmap img = Common.PointCloudRef.getCurCaptureImg(0);
                // When no frame is available yet, the previous image stays on screen.
                if (img == null) return;
                cameraView.ShowImage(img);
            }
            catch (Exception ex)
            {
                // Logging instead of rethrowing lets the next tick try again.
                TLogView.log(TLogLevel.ERROR, ex.Message + ", timerUpdateImg异常！\n" + ex.StackTrace);
            }
        }

        public void updateDetectRes(double camy, double camz)
        {
            try
            {
                Bitmap bImg = Common.PointCloudRef.getCurDetectResImg();
                // An empty bitmap is skipped as well, which keeps the last result visible.
                if (bImg == null || bImg.Width == 0 || bImg.Height == 0)
                    return;
                detectResView.ShowImage(bImg);
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.ERROR, ex.Message + ", updateDetectRes异常！\n" + ex.StackTrace);
            }
        }
    }
}
