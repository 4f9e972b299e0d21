/*
 * Shows one camera's data in three tabs: the live image with overlays, a 2D chart in camera
 * coordinates, and a 3D cloud view. The constructor builds the child views and hands callbacks to
 * cameraView. It also subscribes to the Common events that start the refresh timer and switch the
 * detect ROI. Each timer tick pulls the latest bitmap and detect result from Common.VisionSystem,
 * stores the result in curDetectRes, rebuilds the text overlay and refills the chart. When
 * cameraView paints, it calls back into drawDetectRes, which draws that stored result. A detect
 * region selected on the image comes back through addDetRegion, which saves it to the user config
 * and sends it to the vision system.
 */
using System;
using System.IO;
using CyvoZo;
using System.Linq;
using System.Drawing;
using valreVo;
using BCS3DCloudView;
using ManageCpp;
using System.Windows.Forms;
using System.Collections;
using cyviVia;
using System.Collections.Generic;

namespace EvneTo
{
    public partial class frmVisionView : UserControl
    {
        /// <summary>
        /// Image viewer on the first tab. Its CameraIdx, set in the constructor, is the camera
        /// index used for every VisionSystem and config lookup in this control.
        /// </summary>
        public CameraView cameraView;
        public TSensorFieldView chartView;
        public bcv3DfrmCloudView cloudView;
        /// <summary>
        /// Delegates assigned in the constructor and handed to cameraView as its drag-drop and
        /// detect-result paint callbacks.
        /// </summary>
        public CameraView.signal_DragDrop signalDragUp;
        public CameraView.signal_DrawDetRes signalDrawDetRes;

        /// <summary>
        /// Prefixes and fallback text for the overlay lines built in timerUpdate; they can be
        /// replaced through the public properties below.
        /// </summary>
        private string noLoadImg = "无加载图片";
        private string tcpPt = "焊缝TCP坐标";
        private string camPt = "焊缝相机坐标";
        private string imgPt = "焊缝图像坐标";
        private string camFR = "取图帧率：";
        private string idtfFR = "识别帧率：";
        private string camIP = "相机IP：";
        
        /// <summary>
        /// aCameraViewIdx picks the camera; it is stored on cameraView and later read back from
        /// there, including by the cloud view created below.
        /// </summary>
        public frmVisionView(int aCameraViewIdx)
        {
            InitializeComponent();
            cameraView = new CameraView(imgTabControl.Width, imgTabControl.Height) { Dock = DockStyle.Fill, CameraIdx = aCameraViewIdx };
            oriImgTabPage.Controls.Add(cameraView);
            frmDialogBase.colorTabControlPage(imgTabControl, Color.FromArgb(45, 45, 48), Color.White, Color.Black);
            // Points the simulated camera's picture directory at the base save directory, which is
            // the same directory setSimulateCamImg writes dropped images into.
            Common.VisionSystem.APPaddOrSetParamString("SimulateCameraPictureDir", Common.VisionSystem.getEvneToBaseSaveDirRef());
            chartView = new TSensorFieldView() { Dock = DockStyle.Fill };
            frmDialogBase.controlLoadStyle(chartView);
            chartView.setChartStyle(Color.FromArgb(45, 45, 48), Color.White);
            contourImgTabPage.Controls.Add(chartView);

            cloudView = new bcv3DfrmCloudView(cameraView.CameraIdx);
            cloudView.Dock = DockStyle.Fill;
            roughLocateViewerTabPage.Controls.Add(cloudView);

            // Places the overlay controls from the page's right edge; their Top|Right anchors then
            // keep that offset on resize. With a 497-pixel page the button lands at x = 427.
            ckbDisplayAiSegRes.Location = new Point(oriImgTabPage.Width - 369, 6);
            ckbDisplayCoord.Location = new Point(oriImgTabPage.Width - 224, 6);
            ckbDetectRegion.Location = new Point(oriImgTabPage.Width - 147, 6);
            btnGetDetectRegion.Location = new Point(oriImgTabPage.Width - 70, 2);            

            // The 100 ms timer is set up but not enabled here; startUpdateTimer enables it once
            // Common.frmLoadTimer is raised.
            tmrUpdate.Tick += timerUpdate;
            tmrUpdate.Interval = 100;
            Common.frmLoadTimer += startUpdateTimer;
            // Connects the viewer's callbacks: a dropped file goes to setSimulateCamImg, painting
            // goes to drawDetectRes, and a finished region selection goes to addDetRegion.
            signalDragUp = setSimulateCamImg;
            cameraView.SetDragDropSlotFunc(signalDragUp);
            Common.openDetectRoi += openDetectRoi;
            signalDrawDetRes = drawDetectRes;
            cameraView.SetDrawDetectResSlotFunc(signalDrawDetRes);
            cameraView.SetDetRegionSlotFunc(addDetRegion);
            cameraView.OpenCrossLine();
            LanguageHelper.LoadLanguage_Control(this, typeof(frmVisionView));
        }

        /// <summary>
        /// 启动timer
        /// </summary>
        private void startUpdateTimer()
        {
            // BeginInvoke queues the enable onto the control's UI thread and returns without
            // waiting for it.
            this.BeginInvoke(new Action(() =>
            {
                this.tmrUpdate.Enabled = true;
            }));
            // Unsubscribes itself, so later raises of frmLoadTimer do not reach this handler
            // again.
            Common.frmLoadTimer -= startUpdateTimer;
        }

        /// <summary>
        /// Receives the selected rectangle in image pixels. It shows the rectangle in scene
        /// coordinates, stores a copy in the user config, writes the config file, and passes the
        /// pixel values to the vision system. It then re-enables the checkbox that
        /// btnGetDetectRegion_Click disabled.
        /// </summary>
        private void addDetRegion(Rectangle aRect)
        {
            cameraView.OpenDetectRegion(cameraView.img2ScenePose(aRect));
            Common.userConfig.cameraConfig[cameraView.CameraIdx].imgDetectROI = new Rectangle(aRect.X, aRect.Y, aRect.Width, aRect.Height);
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
            Common.VisionSystem.setDetectRoi(aRect.X, aRect.Y, aRect.Width, aRect.Height, cameraView.CameraIdx);
            this.ckbDetectRegion.Enabled = true;
        }

        public string TcpPt { get => tcpPt; set => tcpPt = value; }
        public string NoLoadImg { get => noLoadImg; set => noLoadImg = value; }
        public string CamPt { get => camPt; set => camPt = value; }
        public string ImgPt { get => imgPt; set => imgPt = value; }
        public string CamFR { get => camFR; set => camFR = value; }
        public string IdtfFR { get => idtfFR; set => idtfFR = value; }
        public string CamIP { get => camIP; set => camIP = value; }

        /// <summary>
        /// Acts only when this camera is configured as a simulated GigE camera. It writes the
        /// dropped image into the simulate directory as test{index+1}.bmp (camera 0 gives
        /// test1.bmp) and then reconnects the camera.
        /// </summary>
        private void setSimulateCamImg(string aFileName)
        {
            if (Common.userConfig.cameraConfig[this.cameraView.CameraIdx].cameraType != TCamType.tcGigE_Simuate)
                return;
            Bitmap bitmap = (Bitmap)Image.FromFile(aFileName);
            string simulateDir = Common.VisionSystem.getEvneToBaseSaveDirRef();
            if (!Directory.Exists(simulateDir))
                Directory.CreateDirectory(simulateDir);
            bitmap.Save(string.Format(@"{0}\test{1}.bmp", simulateDir, this.cameraView.CameraIdx + 1), System.Drawing.Imaging.ImageFormat.Jpeg);
            Common.VisionSystem.reConnectCamera(this.cameraView.CameraIdx);
        }

        /// <summary>
        /// Draws plus-shaped marks, each made of two lines reaching drawSize pixels either side of
        /// the point in scene coordinates. First come pink 1-pixel marks for the AI segmentation
        /// points, but only when that checkbox is checked and a result exists. Then green 2-pixel
        /// marks for every detected point, and finally red 20-pixel marks for the weld point or
        /// points. Any exception is logged so painting continues.
        /// </summary>
        private void drawDetectRes(PaintEventArgs e)
        {
            try
            {
                Pen pen = new Pen(Color.LightPink, 0.5f);
                int drawSize = 1;
                if (this.ckbDisplayAiSegRes.Checked)
                {
                    TAiSegRes aiSegRes = Common.VisionSystem.getAiSegRes(this.cameraView.CameraIdx);
                    if (aiSegRes.isHaveSegRes && aiSegRes.mSegPointList.Count > 0)
                    {
                        foreach (var point in aiSegRes.mSegPointList)
                        {
                            var imagePoint = cameraView.img2ScenePose((PointF)point);
                            e.Graphics.DrawLine(pen, imagePoint.X - drawSize, imagePoint.Y, imagePoint.X + drawSize, imagePoint.Y);
                            e.Graphics.DrawLine(pen, imagePoint.X, imagePoint.Y - drawSize, imagePoint.X, imagePoint.Y + drawSize);
                        }
                    }
                }
                // Without an image position no weld marks are drawn; any AI segmentation marks
                // above are already on screen.
                if (!curDetectRes.isHaveImgPos)
                    return;
                var pen2 = new Pen(Color.LimeGreen, 1f);
                drawSize = 2;
                foreach (var point in curDetectRes.mPointList)
                {
                    var imagePoint = cameraView.img2ScenePose((PointF)point);
                    e.Graphics.DrawLine(pen2, imagePoint.X - drawSize, imagePoint.Y, imagePoint.X + drawSize, imagePoint.Y);
                    e.Graphics.DrawLine(pen2, imagePoint.X, imagePoint.Y - drawSize, imagePoint.X, imagePoint.Y + drawSize);
                }
                pen2.Color = Color.Red;
                pen2.Width = 3;
                drawSize = 20;
                // A non-empty multi-point list takes precedence; the single mPtWeld is marked only
                // when that list is empty.
                if (curDetectRes.mMultiPtsWeld.Count > 0)
                {
                    foreach (var point in curDetectRes.mMultiPtsWeld)
                    {
                        var imagePoint = cameraView.img2ScenePose((PointF)point);
                        e.Graphics.DrawLine(pen2, imagePoint.X - drawSize, imagePoint.Y, imagePoint.X + drawSize, imagePoint.Y);
                        e.Graphics.DrawLine(pen2, imagePoint.X, imagePoint.Y - drawSize, imagePoint.X, imagePoint.Y + drawSize);
                    }
                }
                else
                {
                    var imagePoint = cameraView.img2ScenePose(curDetectRes.mPtWeld);
                    e.Graphics.DrawLine(pen2, imagePoint.X - drawSize, imagePoint.Y, imagePoint.X + drawSize, imagePoint.Y);
                    e.Graphics.DrawLine(pen2, imagePoint.X, imagePoint.Y - drawSize, imagePoint.X, imagePoint.Y + drawSize);
                }
                pen2.Width = 3;
                drawSize = 10;
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.lvError, "DrawDetectRes throw a exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Written by timerUpdate on each tick that has an image, and read by drawDetectRes when
        /// the viewer paints.
        /// </summary>
        TDetectRes curDetectRes;
        /// <summary>
        /// 显示图片定时器
        /// </summary>
        public System.Windows.Forms.Timer tmrUpdate = new System.Windows.Forms.Timer();
        /// <summary>
        /// Consecutive low camera-FPS readings collected in debug mode, used to log a warning.
        /// </summary>
        private List<double> mContinouesCamFPS = new List<double>();
        /// <summary>
        /// 更新图像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerUpdate(object sender, EventArgs e)
        {
            // Each tick either shows the no-image text alone, or shows the new frame and rebuilds
            // every overlay line and both chart series. Exceptions are logged with their stack
            // trace and the timer keeps running.
            try
            {
                List<TDrawString> drawStr = new List<TDrawString>();
                // The overlay is reset before fetching the frame, so old text never stays on
                // screen.
                cameraView.DrawTextList = new List<TDrawString>();
                Bitmap bitmapImage = Common.VisionSystem.GetOneBitMapImage(this.cameraView.CameraIdx);
                if (bitmapImage == null)
                {
                    // With no image, only this red row-0 message is shown; curDetectRes and the
                    // chart keep their previous contents.
                    drawStr.Add(new TDrawString(noLoadImg, 0, Brushes.Red, 0));
                    cameraView.DrawTextList = drawStr;
                }
                else
                {
                    cameraView.ShowImage(bitmapImage);
                    this.curDetectRes = Common.VisionSystem.getDisplayDetectRes(this.cameraView.CameraIdx);
                    // Passes the checkbox state to the vision system on every tick, so the AI
                    // segmentation result is requested only while it is being displayed.
                    if (ckbDisplayAiSegRes.Checked)
                    {
                        Common.VisionSystem.setNeedDisplayAiSegRes(this.cameraView.CameraIdx, true);
                    }
                    else
                    {
                        Common.VisionSystem.setNeedDisplayAiSegRes(this.cameraView.CameraIdx, false);
                    }
                    if (Common.VisionSystem.getTrackingEnable(this.cameraView.CameraIdx))
                    {
                        drawStr.Add(new TDrawString("isTracking: " + "true", 1, Brushes.Green, 0));
                    }
                    else
                    {
                        drawStr.Add(new TDrawString("isTracking: " + "false", 1, Brushes.Red, 0));
                    }
                    
                    double cameraFPS = Common.VisionSystem.getCameraFPS(this.cameraView.CameraIdx);
                    // In debug mode a reading below 20 is appended, and any other reading empties
                    // the list. Outside debug mode the list is always emptied.
                    if (Common.runningConfig.isDebugMode)
                    {
                        if (cameraFPS < 20.0 && cameraFPS != double.NaN)
                        {
                            this.mContinouesCamFPS.Add(cameraFPS);
                        }
                        else
                        {
                            this.mContinouesCamFPS.Clear();
                        }
                    }
                    else
                    {
                        mContinouesCamFPS.Clear();
                    }
                    // Ten low readings in a row, about one second of ticks, log their average and
                    // start a new count. For example, ten readings of 15 log a warning with 15.
                    if(Common.runningConfig.isDebugMode && mContinouesCamFPS.Count >= 10)
                    {
                        var avgFPS = this.mContinouesCamFPS.Average();
                        TLogView.log(TLogLevel.lvWarn, $"相机取图帧率过低，当前帧率：{avgFPS}。");
                        mContinouesCamFPS.Clear();
                    }
                    // Frame rates are shown with one decimal, so 25.37 appears as 25.4.
                    drawStr.Add(new TDrawString(camFR + string.Format("{0:F1}", cameraFPS), 1, Brushes.Orange, 0));
                    drawStr.Add(new TDrawString(idtfFR + string.Format("{0:F1}", Common.VisionSystem.getDetectFPS(this.cameraView.CameraIdx)), 1, Brushes.Crimson, 0));
                    // Coordinate rows appear only when the result has an image position and
                    // "display coordinates" is checked. The rows show the TCP and camera weld
                    // points, then one pixel row per multi-point, or one row for mPtWeld.
                    if(curDetectRes.isHaveImgPos && ckbDisplayCoord.Checked)
                    {
                        drawStr.Add(new TDrawString(tcpPt + string.Format("X:{0:F3},Y:{1:F3},Z:{2:F3}", curDetectRes.mTCPWeld.x, curDetectRes.mTCPWeld.y, curDetectRes.mTCPWeld.z), 3, Brushes.Green, 0));
                        drawStr.Add(new TDrawString(camPt + string.Format("X:{0:F3},Y:{1:F3},Z:{2:F3}", curDetectRes.mCameraWeld.x, curDetectRes.mCameraWeld.y, curDetectRes.mCameraWeld.z), 3, Brushes.Green, 0));
                        if (curDetectRes.mMultiPtsWeld.Count > 0)
                        {
                            foreach (var point in curDetectRes.mMultiPtsWeld)
                            {
                                drawStr.Add(new TDrawString(imgPt + string.Format("X:{0:f1},Y:{1:f1}", ((PointF)point).X, ((PointF)point).Y), 3, Brushes.Green, 0));
                            }
                        }
                        else
                        {
                            drawStr.Add(new TDrawString(imgPt + string.Format("X:{0:f1},Y:{1:f1}", curDetectRes.mPtWeld.X, curDetectRes.mPtWeld.Y), 3, Brushes.Green, 0));
                        }
                    }
                    // The IP is looked up under a key built from the camera index, for example
                    // CameraIPAddress0. It is shown on row 4 unless it is empty or the camera is
                    // simulated.
                    var ip = Common.VisionSystem.APPgetParamString(string.Format("CameraIPAddress{0}", this.cameraView.CameraIdx));
                    if ((ip != "") && (Common.userConfig.cameraConfig[cameraView.CameraIdx].cameraType != TCamType.tcGigE_Simuate))
                        drawStr.Add(new TDrawString(camIP + ip, 4, Brushes.GreenYellow, 0));
                    cameraView.DrawTextList = drawStr;
                    // Automatic ranging is off while series 0 (detected points) and series 1
                    // (field-of-view corners) are cleared and refilled, and is switched back on
                    // afterwards.
                    this.chartView.setAutoRange(false); // 设置自动缩放范围
                    this.chartView.clearPointList(0);
                    this.setWeldPointList(curDetectRes.mPointList);
                    this.chartView.clearPointList(1);
                    this.getAndDrawSensorView(bitmapImage.Size); // 读取并绘制视觉传感器视野范围
                    this.chartView.setAutoRange(true); // 设置自动缩放范围
                }
            }
            catch (Exception ex)
            {
                TLogView.log(TLogLevel.lvError, ex.Message + ", timerUpdateImg异常！" + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears any current ROI in the viewer, in the vision system (-1 values) and in the
        /// config, then starts region selection. The checkbox is checked and disabled with its
        /// handler detached, so this change does not call openDetectRoi; addDetRegion re-enables
        /// it.
        /// </summary>
        private void btnGetDetectRegion_Click(object sender, EventArgs e)
        {
            cameraView.OpenDetectRegion(new Rectangle());
            Common.VisionSystem.setDetectRoi(-1, -1, -1, -1, cameraView.CameraIdx);
            Common.userConfig.cameraConfig[cameraView.CameraIdx].imgDetectROI = new Rectangle();
            cameraView.GetDetectRegion();
            ckbDetectRegion.CheckedChanged -= ckbDetectRegion_CheckedChanged;
            ckbDetectRegion.Checked = true;
            ckbDetectRegion.Enabled = false;
            ckbDetectRegion.CheckedChanged += ckbDetectRegion_CheckedChanged;
        }

        private void openDetectRoi(bool aNeedOpenDetectRoi)
        {
            // Invoke runs the switch on the UI thread and waits for it. This method also handles
            // Common.openDetectRoi, besides the checkbox.
            this.Invoke(new Action(() => 
            {
                if (aNeedOpenDetectRoi)
                {
                    // Restores the saved ROI: the viewer receives it converted to scene
                    // coordinates, while the vision system receives the original pixel values.
                    var imgRoi = Common.userConfig.cameraConfig[cameraView.CameraIdx].imgDetectROI;
                    var imgRect = new Rectangle(imgRoi.X, imgRoi.Y, imgRoi.Width, imgRoi.Height);
                    cameraView.OpenDetectRegion(cameraView.img2ScenePose(imgRect));
                    Common.VisionSystem.setDetectRoi(imgRect.X, imgRect.Y, imgRect.Width, imgRect.Height, cameraView.CameraIdx);
                }
                else
                {
                    cameraView.CloseDetectRegion();
                    // Sends the same -1 values that btnGetDetectRegion_Click sends when it clears
                    // the ROI.
                    Common.VisionSystem.setDetectRoi(-1, -1, -1, -1, cameraView.CameraIdx);
                };
            }));
        }

        private void ckbDetectRegion_CheckedChanged(object sender, EventArgs e)
        {
            openDetectRoi(ckbDetectRegion.Checked);
        }

        /// <summary>
        /// 绘制该相机图像视野范围
        /// </summary>
        /// <param name="aImgSize">图像宽高尺寸</param>
        private void getAndDrawSensorView(Size aImgSize)
        {
            // Maps the four image corners (0,0), (w,0), (w,h) and (0,h) to camera coordinates.
            // Only each corner's y and z are plotted, used as the chart's X and Y, both as points
            // in series 1 and as the outline passed to setCameraView.
            int height = aImgSize.Height;
            int width = aImgSize.Width;
            Point3D bottomLeftCameraPos = Common.VisionSystem.Img2Camera(0, 0, this.cameraView.CameraIdx);
            Point3D bottomRightCameraPos = Common.VisionSystem.Img2Camera(width, 0, this.cameraView.CameraIdx);
            Point3D topRightCameraPos = Common.VisionSystem.Img2Camera(width, height, this.cameraView.CameraIdx);
            Point3D topLeftCameraPos = Common.VisionSystem.Img2Camera(0, height, this.cameraView.CameraIdx);
            this.chartView.append(new PointF((float)bottomLeftCameraPos.y, (float)bottomLeftCameraPos.z), 1);
            this.chartView.append(new PointF((float)topLeftCameraPos.y, (float)topLeftCameraPos.z), 1);
            this.chartView.append(new PointF((float)bottomRightCameraPos.y, (float)bottomRightCameraPos.z), 1);
            this.chartView.append(new PointF((float)topRightCameraPos.y, (float)topRightCameraPos.z), 1);
            this.chartView.setCameraView(true
                , new PointF((float)bottomLeftCameraPos.y, (float)bottomLeftCameraPos.z)
                , new PointF((float)topLeftCameraPos.y, (float)topLeftCameraPos.z)
                , new PointF((float)bottomRightCameraPos.y, (float)bottomRightCameraPos.z)
                , new PointF((float)topRightCameraPos.y, (float)topRightCameraPos.z));
        }

        private void setWeldPointList(IList aWeldPointList)
        {
            // A null or empty list leaves series 0 as the caller cleared it.
            if (aWeldPointList == null || aWeldPointList.Count <= 0)
                return;
            // Each item must unbox to PointF; its coordinates are truncated to whole pixels (12.7
            // becomes 12) before Img2Camera, and the resulting y and z become the chart point.
            var pointListTemp = aWeldPointList.Cast<object>().Select(pt => Common.VisionSystem.Img2Camera((int)((PointF)pt).X, (int)((PointF)pt).Y, this.cameraView.CameraIdx)).Select(cameraPos => new PointF((float)cameraPos.y, (float)cameraPos.z)).ToList();
            this.chartView.setPointList(pointListTemp, 0);
        }

    }
}
