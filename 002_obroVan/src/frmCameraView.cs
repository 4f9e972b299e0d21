/*
 * Hosts a CameraView for one camera index and refreshes it from the camera manager on a 100 ms
 * timer. A paint callback draws the detection results set from outside. Dropped files are turned
 * into simulated camera images. A detection region chosen on the view is stored in image
 * coordinates and reported to one subscriber. A rectangle drawn as the camera ROI is mirrored,
 * aligned to the camera's increments and bounds-checked before it is written to the device, after
 * which all cameras are reconnected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ManageCpp;
using CyvoZo;
using valreVo;

namespace obroVan
{
    public partial class frmCameraView : UserControl
    {
        public CameraView cameraView;
        public delegate void signal_GetDetRegionDone(int camIdx, Rectangle aRect);
        public signal_GetDetRegionDone getDetRegionDoneSignal = null;

        private CameraView.signal_DrawDetRes signalDrawDetRes = null;
        private CameraView.signal_DragDrop signalDragUp = null;
        private PointF curDetectRes;
        private List<PointF> curDetectResPoints;
        /// <summary>
        /// Kept in image coordinates and converted with img2ScenePose only when it is shown.
        /// </summary>
        private Rectangle mDetRegion;

        public frmCameraView(int aIdx = 0)
        {
            InitializeComponent();

            cameraView = new CameraView(visionPanel.Width, visionPanel.Height);
            cameraView.Dock = DockStyle.Fill;
            cameraView.CameraIdx = aIdx;
            visionPanel.Controls.Add(cameraView);

            // The field initializer creates tmrUpdate before this constructor body runs. Being a
            // Windows Forms timer, its ticks run on the UI thread.
            tmrUpdate.Tick += new EventHandler(timerUpdate);
            tmrUpdate.Interval = 100;
            tmrUpdate.Enabled = true;

            signalDrawDetRes += drawDetectRes;
            cameraView.SetDrawDetectResSlotFunc(signalDrawDetRes);

            signalDragUp += setSimulateCamImg;
            cameraView.SetDragDropSlotFunc(signalDragUp);

            cameraView.SetDetRegionSlotFunc(addDetRegion);

            cameraView.SetModelSlotFunc(on_drawROIDown);

            // setSimulateCamImg saves dropped images into this same working directory.
            BCClrLib.bcclr2cs.csUse.APPaddOrSetParamString("SimulateCameraPictureDir", Directory.GetCurrentDirectory());
        }

        public int CameraIdx
        {
            get { return cameraView.CameraIdx; }
            set { cameraView.CameraIdx = value; }
        }

        private Timer tmrUpdate = new Timer();
        public void SetDetectRes(List<PointF> aPoints, PointF aPoint)
        {
            curDetectResPoints = aPoints;
            curDetectRes = aPoint;
        }

        public void SetGetDetRegionDoneSlotFunc(signal_GetDetRegionDone aFunc)
        {
            // Only the first handler is kept; later calls are ignored once one is set.
            if(getDetRegionDoneSignal == null)
            {
                getDetRegionDoneSignal = aFunc;
            }
        }

        public void SetDetectRegion(Rectangle aRegion)
        {
            mDetRegion = aRegion;
        }

        public Rectangle GetDetectRegion()
        {
            return mDetRegion;
        }

        public void setCameraROI()
        {
            cameraView.GetRectROI();
        }
        public bool resetCameraROI()
        {
            var roi = TCameraSystem.cameraOperatorRef.getCameraROI(cameraView.CameraIdx);
            if (!roi.HasValue)
            {
                valreVo.TLogView.log(TLogLevel.eError, "获取相机ROI信息失败");
                return false;
            }
            // The full sensor size is taken as the maximum plus the current offset. For example,
            // mWidthMax 2000 with mOffsetX 448 gives a width of 2448, and the ROI is reset to that
            // whole area from the origin.
            Size cameraSize = new Size(roi.Value.mWidthMax + roi.Value.mOffsetX, roi.Value.mHeightMax + roi.Value.mOffsetY);
            var result = TCameraSystem.cameraOperatorRef.setCameraROI(new Rectangle(0, 0, cameraSize.Width, cameraSize.Height), cameraView.CameraIdx);
            if (result)
            {
                TCameraSystem.CameraOperator.reconnectCamera();
            }
            return result;
        }
        private void timerUpdate(object sender, EventArgs e)
        {
            try
            {
                // Overlay text is cleared on every tick. A null image keeps the last frame shown,
                // and exceptions are only logged so the timer keeps firing.
                cameraView.DrawTextList.Clear();
                var img = TCameraSystem.CameraOperator.getCameraImg(cameraView.CameraIdx);
                if (img == null) return;
                cameraView.ShowImage(img);
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.eError, ex.Message);
            }
        }

        private void drawDetectRes(PaintEventArgs e)
        {
            // PointF.IsEmpty is true only for (0, 0), so a result exactly at the image origin is
            // not drawn.
            if (!curDetectRes.IsEmpty)
            {
                Pen pen = new Pen(Color.Red, 3);
                int len = 20;
                var pt = cameraView.img2ScenePose(curDetectRes);
                e.Graphics.DrawLine(pen, pt.X - len, pt.Y, pt.X + len, pt.Y);
                e.Graphics.DrawLine(pen, pt.X, pt.Y - len, pt.X, pt.Y + len);
            }
            if (curDetectResPoints != null)
            {
                Pen pen = new Pen(Color.LimeGreen, 1);
                int len = 2;
                // Only even indexes are drawn: for 6 points, indexes 0, 2 and 4 each get a small
                // green cross.
                for (int i = 0; i < curDetectResPoints.Count; i += 2)
                {
                    var pt = cameraView.img2ScenePose(curDetectResPoints[i]);
                    e.Graphics.DrawLine(pen, pt.X - len, pt.Y, pt.X + len, pt.Y);
                    e.Graphics.DrawLine(pen, pt.X, pt.Y - len, pt.X, pt.Y + len);
                }
                pen.Dispose();
            }
        }

        private void setSimulateCamImg(string aFileName)
        {
            // This works only in simulated mode. Index 0, for example, writes test1.bmp, and then
            // only that camera is reconnected, directly rather than through the manager's worker.
            if (TCameraSystem.CameraOperator.cameraType != TCameraType.eDevSimulateMulti) return;
            Bitmap b = (Bitmap)Bitmap.FromFile(aFileName);
            string fullPath = Directory.GetCurrentDirectory();
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }
            b.Save(fullPath + "\\test" + (cameraView.CameraIdx + 1).ToString() + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp);
            TCameraSystem.cameraOperatorRef.reConnectCamera(cameraView.CameraIdx);
        }
        
        private void addDetRegion(Rectangle aRect)
        {
            // btnGetDetectRegion_Click disables the checkbox, and it is enabled again here once a
            // region arrives.
            if (ckbDetectRegion.Checked)
            {
                cameraView.OpenDetectRegion(cameraView.img2ScenePose(aRect));
                mDetRegion = aRect;
                ckbDetectRegion.Enabled = true;
                if (getDetRegionDoneSignal != null)
                {
                    getDetRegionDoneSignal(cameraView.CameraIdx, mDetRegion);
                }
            }
            else
            {
                cameraView.CloseDetectRegion();
            }
        }

        private void on_drawROIDown(int aIndex, Rectangle aROI)
        {
            var roi = TCameraSystem.cameraOperatorRef.getCameraROI(aIndex);
            if (!roi.HasValue)
            {
                valreVo.TLogView.log(TLogLevel.eError, "获取相机ROI信息失败");
                return;
            }

            TROIInfoRef vRoiRef = new TROIInfoRef();
            vRoiRef.mWidth = roi.Value.mWidth;
            vRoiRef.mWidthMin = roi.Value.mWidthMin;
            vRoiRef.mWidthMax = roi.Value.mWidthMax;
            vRoiRef.mWidthInc = roi.Value.mWidthInc;
            vRoiRef.mHeight = roi.Value.mHeight;
            vRoiRef.mHeightMin = roi.Value.mHeightMin;
            vRoiRef.mHeightMax = roi.Value.mHeightMax;
            vRoiRef.mHeightInc = roi.Value.mHeightInc;
            vRoiRef.mOffsetX = roi.Value.mOffsetX;
            vRoiRef.mOffsetY = roi.Value.mOffsetY;
            // Adding the current offset to the maxima gives the full sensor extent, which the
            // mirroring and bounds check below rely on.
            vRoiRef.mWidthMax += roi.Value.mOffsetX;
            vRoiRef.mHeightMax += roi.Value.mOffsetY;

            // This return, like the error returns below, leaves before CloseGetROI is called.
            if (aROI.X == vRoiRef.mOffsetX && aROI.Y == vRoiRef.mOffsetY &&
                aROI.Width == vRoiRef.mWidth && aROI.Height == vRoiRef.mHeight)
                return;//数据一致就不用设置了

            int curROIx = aROI.X, curROIy = aROI.Y, curROIWidth = aROI.Width, curROIHeight = aROI.Height;

            valreVo.TLogView.log(TLogLevel.eDebug, string.Format("未翻转的原始roi：{0}", new Rectangle(curROIx, curROIy, curROIWidth, curROIHeight)));

            double offsetXold = curROIx, offsetYold = curROIy;

            // Mirrors the rectangle on both axes. Example: mWidthMax 2448, x 100 and width 800
            // give x = 2448 - 900 = 1548.
            curROIx = vRoiRef.mWidthMax - (curROIx + curROIWidth);
            curROIy = vRoiRef.mHeightMax - (curROIy + curROIHeight);

            // Each value is rounded down to its increment. For example, 1548 with mWidthInc 16
            // becomes 96 * 16 = 1536.
            if (curROIx % vRoiRef.mWidthInc != 0)
            {
                curROIx = curROIx / vRoiRef.mWidthInc * vRoiRef.mWidthInc;
            }
            if (curROIy % vRoiRef.mHeightInc != 0)
            {
                curROIy = curROIy / vRoiRef.mHeightInc * vRoiRef.mHeightInc;
            }
            if (curROIWidth % vRoiRef.mWidthInc != 0)
            {
                curROIWidth = curROIWidth / vRoiRef.mWidthInc * vRoiRef.mWidthInc;
            }
            if (curROIHeight % vRoiRef.mHeightInc != 0)
            {
                curROIHeight = curROIHeight / vRoiRef.mHeightInc * vRoiRef.mHeightInc;
            }

            // Rounding can shrink a small width or height to 0, which is rejected here together
            // with any rectangle outside the sensor extent.
            if (curROIx < 0 || curROIy < 0 || curROIWidth <= 0 || curROIHeight <= 0
                || curROIx + curROIWidth > vRoiRef.mWidthMax || curROIy + curROIHeight > vRoiRef.mHeightMax)
            {
                valreVo.TLogView.log(TLogLevel.eError, "设置的ROI超出了相机视野，ROI设置失败");
                return;
            }

            if (TCameraSystem.cameraOperatorRef.setCameraROI(new Rectangle(curROIx, curROIy, curROIWidth, curROIHeight), aIndex))
            {
                valreVo.TLogView.log(TLogLevel.eNormal, string.Format("设置相机ROI：{0}", new Rectangle(curROIx, curROIy, curROIWidth, curROIHeight)));
                // The transformer receives the drawn, unmirrored position rather than the rounded
                // one sent to the camera.
                TCoordinateTransformerRef.setOffsetXY(offsetXold, offsetYold, aIndex);
                TCameraSystem.CameraOperator.reconnectCamera();
            }
            else
            {
                TLogView.log(TLogLevel.eError, "相机ROI设置失败");
            }

            cameraView.CloseGetROI();
        }


        private void ckbDetectRegion_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbDetectRegion.Checked)
            {
                cameraView.OpenDetectRegion(cameraView.img2ScenePose(mDetRegion));
            }
            else
            {
                cameraView.CloseDetectRegion();
            }
        }

        private void btnGetDetectRegion_Click(object sender, EventArgs e)
        {
            cameraView.OpenDetectRegion(new Rectangle());
            cameraView.GetDetectRegion();
            // The handler is detached while Checked is set, so this programmatic change does not
            // redraw the old mDetRegion.
            ckbDetectRegion.CheckedChanged -= ckbDetectRegion_CheckedChanged;
            ckbDetectRegion.Checked = true;
            ckbDetectRegion.Enabled = false;
            ckbDetectRegion.CheckedChanged += ckbDetectRegion_CheckedChanged;
        }
    }
}
