// Stand-in for the native camera device manager of the vision core (area cameras of each seam
// tracker, the detection thread, the application parameter store and the coordinate transform)
// behind TVisionSystem, and the robot controller that reports each robot's pose. Each camera gives
// frames of its size: a simulated laser stripe over the calibration mark on a dark plate, where the
// robot's pose and the sensor's mounting put the mark, bright as the laser box's duty cycle, the
// exposure and the gain make it, or for the simulated camera type the picture test<n>.bmp in
// SimulateCameraPictureDir. Detection reads the stripe from the frame column by column; camera
// coordinates follow from the device's mechanical parameters in the laser box, and tool/base
// coordinates from the hand-eye matrix in use and the robot pose, read from robotPose.txt in the
// base folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ManageCpp.Native
{
    internal class CamDeviceManager
    {
        public static readonly CamDeviceManager Instance = new CamDeviceManager();

        const int MaxDevices = 4;
        const int DefaultWidth = 1280;
        const int DefaultHeight = 1024;
        /// <summary>Grey value a column's brightest pixel must exceed to count as stripe.</summary>
        const int StripeThreshold = 60;
        /// <summary>How far the stripe must stand above its column's mean grey value.</summary>
        const int StripeContrast = 40;

        internal class Camera
        {
            public bool created;
            public bool opened;
            public TCamType type = TCamType.eCAMTYPE_NO_CAMERA;
            public int width = DefaultWidth;
            public int height = DefaultHeight;
            public int exposure = 2000;
            public int gain;
            public int gamma = 25;
            public bool boostFrameRate;
            public uint gevSCPD;
            public uint gevHeartbeatTimeout = 3000;
            public TStadiaMode stadiaMode = TStadiaMode.eLowStadia;
            public Rectangle roi = Rectangle.Empty;
            public bool detectPaused = true;
            public bool tracking;
            public bool needDisplayAiSeg;
            public TDetectStrategyRef strategy = TDetectStrategyRef.DETECT_NONE;
            public bool cacheEnabled;
            public int cacheSize;
            public readonly List<TDetectRes> cache = new List<TDetectRes>();
            public int imgTimeStampOffset;
            public TDetectRes displayRes = emptyRes();
            public readonly Queue<long> frameTicks = new Queue<long>();
            public readonly Queue<long> detectTicks = new Queue<long>();
            public double detectMsSum;
            public int detectCount;
            public ReconnectCameraCallbackRef reconnectSlot;
            public bool deviceParamLoaded;
            public bool coordinateTransReady;
        }

        readonly Camera[] cameras = Enumerable.Range(0, MaxDevices).Select(_ => new Camera()).ToArray();
        readonly Dictionary<string, bool> boolParams = new Dictionary<string, bool>();
        readonly Dictionary<string, string> stringParams = new Dictionary<string, string>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        int[] sortedCamIdx = Enumerable.Range(0, MaxDevices).ToArray();
        int deviceNum;
        public LanguageTypeRef language = LanguageTypeRef.ZH_CN;
        public TSoftVersion softVersion = TSoftVersion.eRectWeldPosDetectSoft;
        public int softCamNum = 1;

        internal Camera cam(int idx) => cameras[Math.Max(0, Math.Min(MaxDevices - 1, idx))];

        static TDetectRes emptyRes() => new TDetectRes
        {
            mPointList = new List<PointF>(),
            mMultiPtsWeld = new List<PointF>(),
            mMultiPtsAngle = new List<double>()
        };

        // ---- application parameter store -------------------------------------------------

        public void setParam(string key, bool value) { lock (boolParams) boolParams[key] = value; }
        public void setParam(string key, string value) { lock (stringParams) stringParams[key] = value ?? ""; }
        public bool getParamBool(string key) { lock (boolParams) return boolParams.TryGetValue(key, out bool v) && v; }
        public string getParamString(string key) { lock (stringParams) return stringParams.TryGetValue(key, out string v) ? v : ""; }

        /// <summary>The program's base folder: EvneTo under the user's home, created if missing.</summary>
        public string baseSaveDir()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "EvneTo");
            Directory.CreateDirectory(dir);
            return dir;
        }

        // ---- devices ---------------------------------------------------------------------

        public void destroyAll()
        {
            lock (cameras)
                for (int i = 0; i < MaxDevices; i++)
                {
                    cameras[i].created = false;
                    cameras[i].opened = false;
                    setParam("cameraReady" + i, false);
                }
        }

        public bool isCreated(int idx) { lock (cameras) return cam(idx).created; }

        /// <summary>Creates and opens one camera of the given type per device.</summary>
        public void intCamDevice(TCamType type, int maxDeviceNum, bool isSimulate, int simulateIdx, bool isSoftTrigger)
        {
            lock (cameras)
            {
                deviceNum = Math.Min(maxDeviceNum, MaxDevices);
                for (int i = 0; i < deviceNum; i++)
                {
                    cameras[i].type = type;
                    cameras[i].created = true;
                    cameras[i].opened = true;
                    setParam("cameraReady" + i, true);
                    setParam("CameraIPAddress" + i, "127.0.0." + (10 + i));
                }
            }
        }

        public bool isDeviceLoaded()
        {
            lock (cameras)
                return deviceNum > 0 && cameras.Take(deviceNum).All(c => c.deviceParamLoaded);
        }

        public void setSortedCamIdx(int[] robotIdx2CameraIdx)
        {
            lock (cameras)
                if (robotIdx2CameraIdx != null)
                    sortedCamIdx = robotIdx2CameraIdx.ToArray();
        }

        public void openCamera(int idx)
        {
            lock (cameras)
            {
                if (!cam(idx).created)
                    return;
                cam(idx).opened = true;
                setParam("cameraReady" + idx, true);
            }
        }

        public void closeCamera(int idx)
        {
            lock (cameras)
            {
                cam(idx).opened = false;
                setParam("cameraReady" + idx, false);
            }
        }

        public bool cameraIsOpened(int idx) { lock (cameras) return cam(idx).created && cam(idx).opened; }

        /// <summary>Hands the reconnect to the program's slot when one is set, else reopens the camera.</summary>
        public void reConnectCamera(int idx)
        {
            ReconnectCameraCallbackRef slot;
            lock (cameras)
                slot = cam(idx).reconnectSlot;
            if (slot != null)
                slot(idx);
            else
            {
                closeCamera(idx);
                openCamera(idx);
            }
        }

        public void setReconnectSlot(ReconnectCameraCallbackRef slot, int idx) { lock (cameras) cam(idx).reconnectSlot = slot; }

        public bool initLoadDeviceParam(int idx)
        {
            bool valid = getCurDeviceParams(TStadiaMode.eLowStadia, idx).mParamValid;
            lock (cameras)
                cam(idx).deviceParamLoaded = valid;
            return valid;
        }

        public bool initCoordinateTransCtrl(int idx)
        {
            lock (cameras)
            {
                cam(idx).coordinateTransReady = cam(idx).deviceParamLoaded;
                return cam(idx).coordinateTransReady;
            }
        }

        public void changeStadiaMode(TStadiaMode mode, bool isBakCamera, bool boostFrameRate, int idx)
        {
            lock (cameras)
            {
                cam(idx).stadiaMode = mode;
                cam(idx).boostFrameRate = boostFrameRate;
            }
        }

        /// <summary>Exposure in µs; the camera keeps its value when given none above 0.</summary>
        public void setExposure(int exposureUs, int idx) { lock (cameras) if (exposureUs > 0) cam(idx).exposure = exposureUs; }

        /// <summary>Exposure in steps of 100 µs; -1 hands it to the camera's own auto exposure (2000 µs on this plate).</summary>
        public void setExposureTime(int exposure, int idx) => setExposure(exposure < 0 ? 2000 : exposure * 100, idx);
        public void setGain(int gain, int idx) { lock (cameras) cam(idx).gain = gain; }
        public void setGamma(int gamma, int idx) { lock (cameras) cam(idx).gamma = gamma; }
        public void setBoostFrameRate(bool boost, int idx) { lock (cameras) cam(idx).boostFrameRate = boost; }
        public void setGevSCPD(uint value, int idx) { lock (cameras) cam(idx).gevSCPD = value; }
        public void setGevHeartbeatTimeout(uint value, int idx) { lock (cameras) cam(idx).gevHeartbeatTimeout = value; }
        public void setImgTimeStampOffset(int offset, int idx) { lock (cameras) cam(idx).imgTimeStampOffset = offset; }
        public int getImgTimeStampOffset(int idx) { lock (cameras) return cam(idx).imgTimeStampOffset; }

        public Size? getImageSize(int idx)
        {
            lock (cameras)
                return cam(idx).created ? new Size(cam(idx).width, cam(idx).height) : (Size?)null;
        }

        // ---- detection state ----------------------------------------------------------------

        public void setDetectPause(bool pause, int idx) { lock (cameras) cam(idx).detectPaused = pause; }
        public void setTracking(bool enable, int idx) { lock (cameras) cam(idx).tracking = enable; }
        public bool getTracking(int idx) { lock (cameras) return cam(idx).tracking; }
        public void setNeedDisplayAiSeg(int idx, bool need) { lock (cameras) cam(idx).needDisplayAiSeg = need; }
        public void setStrategy(TDetectStrategyRef strategy, int idx) { lock (cameras) cam(idx).strategy = strategy; }

        /// <summary>x, y, width, height in pixels; -1 clears the region.</summary>
        public void setDetectRoi(int x, int y, int w, int h, int idx)
        {
            lock (cameras)
                cam(idx).roi = x < 0 || y < 0 || w <= 0 || h <= 0 ? Rectangle.Empty : new Rectangle(x, y, w, h);
        }

        public void setImgCacheEnable(bool enable, int size, int idx)
        {
            lock (cameras)
            {
                cam(idx).cacheEnabled = enable;
                cam(idx).cacheSize = Math.Max(0, size);
                cam(idx).cache.Clear();
            }
        }

        /// <summary>Newest cached result that found the seam, else an empty result.</summary>
        public TDetectRes searchResFromImgCache(int idx)
        {
            lock (cameras)
            {
                for (int i = cam(idx).cache.Count - 1; i >= 0; i--)
                    if (cam(idx).cache[i].isHaveImgPos)
                        return cam(idx).cache[i];
                return emptyRes();
            }
        }

        static double rate(Queue<long> ticks, long now)
        {
            while (ticks.Count > 0 && now - ticks.Peek() > 1000)
                ticks.Dequeue();
            return ticks.Count;
        }

        public double getCameraFPS(int idx) { lock (cameras) return rate(cam(idx).frameTicks, clock.ElapsedMilliseconds); }
        public double getDetectFPS(int idx) { lock (cameras) return rate(cam(idx).detectTicks, clock.ElapsedMilliseconds); }
        public double getMeanDetectTime(int idx) { lock (cameras) return cam(idx).detectCount == 0 ? 0 : Math.Round(cam(idx).detectMsSum / cam(idx).detectCount, 2); }

        // ---- frames -------------------------------------------------------------------------

        /// <summary>One frame of the camera, or null when it is not open.</summary>
        public Bitmap grabFrame(int idx)
        {
            Camera c;
            lock (cameras)
            {
                c = cam(idx);
                if (!c.created || !c.opened)
                    return null;
                c.frameTicks.Enqueue(clock.ElapsedMilliseconds);
            }
            Bitmap picture = c.type == TCamType.eVIRTUAL ? loadSimulatePicture(idx) : null;
            if (picture != null)
            {
                lock (cameras)
                {
                    c.width = picture.Width;
                    c.height = picture.Height;
                }
                return picture;
            }
            return drawStripeFrame(idx, c);
        }

        Bitmap loadSimulatePicture(int idx)
        {
            string dir = getParamString("SimulateCameraPictureDir");
            string file = Path.Combine(dir == "" ? baseSaveDir() : dir, $"test{idx + 1}.bmp");
            if (!File.Exists(file))
                return null;
            using (var img = Image.FromFile(file))
                return new Bitmap(img);
        }

        Bitmap drawStripeFrame(int idx, Camera c)
        {
            int w, h, exposure, gain, gamma;
            lock (cameras)
            {
                w = c.width; h = c.height; exposure = c.exposure; gain = c.gain; gamma = c.gamma;
            }
            double expose = Math.Min(4.0, exposure / 2000.0) * (1 + Math.Max(0, gain) / 20.0);
            int plate = clampGrey(18 * expose);
            int stripe = clampGrey(255 * LaserBox.Instance.laserPower(idx) * expose * (25.0 / Math.Max(1, gamma)));
            var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.FromArgb(plate, plate, plate));
                PointF[] profile = stripeProfile(idx, w, h);
                if (profile == null)
                    return bmp;
                // The seam under ambient light, faint beside the laser.
                int groove = clampGrey(plate * 2.2);
                using (var pen = new Pen(Color.FromArgb(groove, groove, groove), Math.Max(2, w / 300f)))
                    g.DrawLine(pen, profile[2].X, 0, profile[2].X, h - 1);
                if (stripe > plate)
                    using (var pen = new Pen(Color.FromArgb(stripe, stripe, stripe), Math.Max(3, h / 200f)))
                        g.DrawLines(pen, profile);
            }
            return bmp;
        }

        static int clampGrey(double v) => (int)Math.Max(0, Math.Min(255, v));

        /// <summary>
        /// The stripe over the mark, the point nearest the sensor, with two flanks falling away from
        /// it. The mark is a fixed point of the robot's base frame: where the sensor, with the robot
        /// at its zero pose, sees the middle of its view, on a seam running across the laser line
        /// there. The sensor sees the point where its laser plane crosses that seam, through the
        /// robot's pose and the sensor's mounting; null when that lies outside the view.
        /// </summary>
        PointF[] stripeProfile(int idx, int w, int h)
        {
            TDeviceParamsRef p = curParams(idx, out TDeviceViewRef fov);
            Matrix mount = Matrix.FromPose(new Point6D(p.mDx, p.mDy, p.mDz, p.mWx, p.mWy, p.mWz));
            Matrix toCam = mount.inverseRigid(), toFlange = Matrix.FromPose(getRobotPose(idx)).inverseRigid();
            Point3D a = toCam.apply(toFlange.apply(mount.apply(new Point3D(0, 0, fov.mBestViewDis))));
            Point3D b = toCam.apply(toFlange.apply(mount.apply(new Point3D(0, 1, fov.mBestViewDis))));
            double s = Math.Abs(b.y - a.y) < 1e-9 ? double.NaN : a.y / (a.y - b.y);
            PointF? root = camera2Img(new Point3D(a.x + s * (b.x - a.x), 0, a.z + s * (b.z - a.z)), idx);
            if (root == null)
                return null;
            float baseY = root.Value.Y - h * 0.22f;
            float halfWidth = w * 0.12f;
            return new[]
            {
                new PointF(0, baseY),
                new PointF(root.Value.X - halfWidth, baseY),
                root.Value,
                new PointF(root.Value.X + halfWidth, baseY),
                new PointF(w - 1, baseY)
            };
        }

        // ---- detection ----------------------------------------------------------------------

        /// <summary>
        /// Detects the stripe in a frame: per column the brightest row above the threshold; the
        /// seam is the deepest stripe point, the multi-seam points are the corners where the
        /// stripe's slope changes. Nothing while the detection is paused, except for a scan of the
        /// vision core's own (ownScan), whose result the display and the cache don't get.
        /// </summary>
        public TDetectRes detect(int idx, Bitmap frame, bool ownScan = false)
        {
            var res = emptyRes();
            Camera c = cam(idx);
            Rectangle roi;
            lock (cameras)
            {
                if (frame == null || c.detectPaused && !ownScan)
                    return res;
                roi = c.roi;
            }
            var watch = Stopwatch.StartNew();
            var points = stripePoints(frame, roi);
            foreach (var p in points)
                res.mPointList.Add(p);
            if (points.Count > 0)
            {
                PointF root = points.OrderByDescending(p => p.Y).First();
                res.isHaveImgPos = true;
                res.mPtWeld = root;
                foreach (var corner in corners(points))
                {
                    res.mMultiPtsWeld.Add(corner.Key);
                    res.mMultiPtsAngle.Add(corner.Value);
                }
                res.mCameraWeld = img2Camera(root.X, root.Y, idx);
                Matrix hand = CalibrationStore.Instance.activeHandEye(idx);
                Point6D pose = getRobotPose(idx);
                res.mTCPWeld = hand.apply(res.mCameraWeld);
                res.isHaveTCPRes = CalibrationStore.Instance.isHandEyeSet(idx);
                res.basePos = pose;
                res.flangePos = pose;
                res.robotMcsPos = pose;
                res.basePosTimeStamp = clock.ElapsedMilliseconds + getImgTimeStampOffset(idx);
            }
            watch.Stop();
            lock (cameras)
            {
                c.detectTicks.Enqueue(clock.ElapsedMilliseconds);
                c.detectMsSum += watch.Elapsed.TotalMilliseconds;
                c.detectCount++;
                if (ownScan)
                    return res;
                c.displayRes = res;
                if (c.cacheEnabled && c.cacheSize > 0)
                {
                    c.cache.Add(res);
                    while (c.cache.Count > c.cacheSize)
                        c.cache.RemoveAt(0);
                }
            }
            return res;
        }

        /// <summary>The next frame of the camera; the detection thread runs on it unless paused.</summary>
        public Bitmap nextFrame(int idx)
        {
            Bitmap frame = grabFrame(idx);
            bool paused;
            lock (cameras)
                paused = cam(idx).detectPaused;
            if (frame != null && !paused)
                detect(idx, frame);
            else
                lock (cameras)
                    cam(idx).displayRes = emptyRes();
            return frame;
        }

        public TDetectRes getCurDetectRes(int idx, bool needNewFrame)
        {
            lock (cameras)
                if (!needNewFrame && cam(idx).displayRes.isHaveImgPos)
                    return cam(idx).displayRes;
            using (var frame = grabFrame(idx))
                return detect(idx, frame);
        }

        public TDetectRes getDisplayDetectRes(int idx) { lock (cameras) return cam(idx).displayRes; }

        /// <summary>The segmentation shown is the stripe found in the last detection.</summary>
        public TAiSegRes getAiSegRes(int idx)
        {
            lock (cameras)
            {
                var res = new TAiSegRes { mSegPointList = new List<PointF>() };
                if (!cam(idx).needDisplayAiSeg)
                    return res;
                foreach (PointF p in cam(idx).displayRes.mPointList)
                    res.mSegPointList.Add(p);
                res.isHaveSegRes = res.mSegPointList.Count > 0;
                return res;
            }
        }

        internal static unsafe List<PointF> stripePoints(Bitmap frame, Rectangle roi)
        {
            var points = new List<PointF>();
            Rectangle area = new Rectangle(0, 0, frame.Width, frame.Height);
            if (roi != Rectangle.Empty)
                area.Intersect(roi);
            BitmapData data = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                byte* scan0 = (byte*)data.Scan0;
                for (int x = area.Left; x < area.Right; x += 4)
                {
                    int best = -1, bestY = 0;
                    long sum = 0;
                    // Every second row finds the peak; the run around it is then followed row by row.
                    for (int y = area.Top; y < area.Bottom; y += 2)
                    {
                        int v = scan0[y * data.Stride + x * 3 + 1];
                        sum += v;
                        if (v > best)
                        {
                            best = v;
                            bestY = y;
                        }
                    }
                    // The stripe stands out of its column; a column lit evenly holds none.
                    if (best <= StripeThreshold || best - sum / Math.Max(1, (area.Height + 1) / 2) <= StripeContrast)
                        continue;
                    // Centre of the bright run around the peak.
                    int top = bestY, bottom = bestY;
                    while (top > area.Top && scan0[(top - 1) * data.Stride + x * 3 + 1] >= best - 10) top--;
                    while (bottom < area.Bottom - 1 && scan0[(bottom + 1) * data.Stride + x * 3 + 1] >= best - 10) bottom++;
                    points.Add(new PointF(x, (top + bottom) / 2f));
                }
            }
            finally
            {
                frame.UnlockBits(data);
            }
            return points;
        }

        /// <summary>Points where the stripe turns by more than 10°, with the turn angle in degrees.</summary>
        static List<KeyValuePair<PointF, double>> corners(List<PointF> points)
        {
            var result = new List<KeyValuePair<PointF, double>>();
            const int span = 10;
            int last = -span;
            for (int i = span; i + span < points.Count; i++)
            {
                double a1 = Math.Atan2(points[i].Y - points[i - span].Y, points[i].X - points[i - span].X);
                double a2 = Math.Atan2(points[i + span].Y - points[i].Y, points[i + span].X - points[i].X);
                double turn = Math.Abs(a2 - a1) * 180 / Math.PI;
                if (turn <= 10)
                    continue;
                if (result.Count > 0 && i - last < span)
                {
                    if (turn > result[result.Count - 1].Value)
                        result[result.Count - 1] = new KeyValuePair<PointF, double>(points[i], turn);
                    last = i;
                    continue;
                }
                result.Add(new KeyValuePair<PointF, double>(points[i], turn));
                last = i;
            }
            return result;
        }

        // ---- coordinates --------------------------------------------------------------------

        /// <summary>
        /// Mechanical parameters and views from the sensor's info strings
        /// (Type/SN/Dx/Dy/Dz/Wx/Wy/Wz/Cam2LaserDis/MidZ/MinZ/MaxZ/MidView/MinView/MaxView/).
        /// </summary>
        public TDeviceParamsRef getCurDeviceParams(TStadiaMode mode, int idx)
        {
            var res = new TDeviceParamsRef();
            double[] normal = parseInfo(LaserBox.Instance.getDeviceInfo(false, idx));
            double[] high = parseInfo(LaserBox.Instance.getDeviceInfo(true, idx));
            double[] own = mode == TStadiaMode.eHighStadia ? high : normal;
            if (own == null)
                return res;
            res.mParamValid = true;
            res.mDx = own[0]; res.mDy = own[1]; res.mDz = own[2];
            res.mWx = own[3]; res.mWy = own[4]; res.mWz = own[5];
            res.mCamToLaser = own[6];
            res.mNormalView = view(normal);
            res.mHighView = view(high ?? normal);
            res.mBoxColumnView = view(normal);
            return res;
        }

        static double[] parseInfo(string info)
        {
            string[] f = (info ?? "").Split('/');
            if (f.Length < 15)
                return null;
            var values = new double[13];
            for (int i = 0; i < 13; i++)
                if (!double.TryParse(f[i + 2], out values[i]))
                    return null;
            return values;
        }

        static TDeviceViewRef view(double[] p)
        {
            var v = new TDeviceViewRef();
            if (p == null)
                return v;
            v.mBestViewDis = p[7]; v.mMinViewDis = p[8]; v.mMaxViewDis = p[9];
            v.mBestViewWidth = p[10]; v.mMinViewWidth = p[11]; v.mMaxViewWidth = p[12];
            v.mTopLeft = new Point3D(-v.mMaxViewWidth / 2, 0, v.mMaxViewDis);
            v.mTopRight = new Point3D(v.mMaxViewWidth / 2, 0, v.mMaxViewDis);
            v.mBottomRight = new Point3D(v.mMinViewWidth / 2, 0, v.mMinViewDis);
            v.mBottomLeft = new Point3D(-v.mMinViewWidth / 2, 0, v.mMinViewDis);
            return v;
        }

        /// <summary>
        /// Pixel to camera frame on the laser plane: the top row lies at the far distance, the
        /// bottom row at the near one, and the width of view grows linearly with the distance.
        /// </summary>
        public Point3D img2Camera(double u, double v, int idx)
        {
            curParams(idx, out TDeviceViewRef fov);
            int w, h;
            lock (cameras)
            {
                w = cam(idx).width;
                h = cam(idx).height;
            }
            double t = h <= 1 ? 0 : v / (h - 1);
            double z = fov.mMaxViewDis + (fov.mMinViewDis - fov.mMaxViewDis) * t;
            double width = fov.mMaxViewWidth + (fov.mMinViewWidth - fov.mMaxViewWidth) * t;
            return new Point3D((u / Math.Max(1, w - 1) - 0.5) * width, 0, z);
        }

        /// <summary>Camera frame on the laser plane to pixel, as img2Camera undone; null outside the view.</summary>
        public PointF? camera2Img(Point3D p, int idx)
        {
            curParams(idx, out TDeviceViewRef fov);
            int w, h;
            lock (cameras)
            {
                w = cam(idx).width;
                h = cam(idx).height;
            }
            double t = (p.z - fov.mMaxViewDis) / (fov.mMinViewDis - fov.mMaxViewDis);
            double u = (p.x / (fov.mMaxViewWidth + (fov.mMinViewWidth - fov.mMaxViewWidth) * t) + 0.5) * (w - 1);
            return t >= 0 && t <= 1 && u >= 0 && u <= w - 1 ? new PointF((float)u, (float)(t * (h - 1))) : (PointF?)null;
        }

        /// <summary>The device parameters of the camera's viewing range, with its view.</summary>
        TDeviceParamsRef curParams(int idx, out TDeviceViewRef fov)
        {
            TStadiaMode mode;
            lock (cameras)
                mode = cam(idx).stadiaMode;
            var p = getCurDeviceParams(mode, idx);
            fov = mode == TStadiaMode.eHighStadia ? p.mHighView : p.mNormalView;
            return p;
        }

        /// <summary>
        /// The robot controller's flange pose of the robot (x y z rx ry rz: millimetres and degrees,
        /// R = Rz·Ry·Rx), line idx of robotPose.txt in the base folder, read at every look; zero
        /// without that line. The controller's tool is its flange, so this is the tip's pose too.
        /// </summary>
        public Point6D getRobotPose(int idx)
        {
            string file = Path.Combine(baseSaveDir(), "robotPose.txt");
            string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            double[] v = (idx >= 0 && idx < lines.Length ? lines[idx] : "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(f => double.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
            return v.Length == 6 && !v.Any(double.IsNaN) ? new Point6D(v[0], v[1], v[2], v[3], v[4], v[5]) : new Point6D();
        }
    }
}
