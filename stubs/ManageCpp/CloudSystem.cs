// Stand-in for the native point-cloud system of the vision core behind TPointCloudRef: scene and
// model clouds read from .pcd/.obj files, clouds collected from the seam tracker's stripe while a
// scan runs (saved as .pcd under the base folder), the 3-D line-scan camera (the one named in
// lineScanCamera.txt in the base folder, Hik, SSZN or None; Hik when the file is missing), the weld-seam detections
// and the dataset runs. The detections take the seam the given CAD parameters describe and find
// it in the cloud collected or loaded: each point is the nearest cloud point within 10 mm, each
// circle is fitted to the cloud points within 10 mm of the CAD circle, and a detection whose
// points or circle the cloud does not hold finds nothing; a registration aligns the model's
// centroid with the cloud's. A groove scan finds the V groove's root in each collected profile
// along the host's groove and writes the roots as groove.pcd beside the cloud.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ManageCpp.Native
{
    internal class CloudSystem
    {
        public static readonly CloudSystem Instance = new CloudSystem();

        class Device
        {
            public List<Point3D> cloud = new List<Point3D>();
            public List<Point3D> model = new List<Point3D>();
            public List<Point3D> camOriPos = new List<Point3D>();
            public string cadBufPath = "";
            public long cadWeldId;
            public bool shown;
            public TCloudType detectType = TCloudType.eNone;
            public object detectParam;
            public object result;
            // collection
            public Thread collector;
            public volatile bool collecting;
            public volatile bool collectPaused;
            public TScanPointCloudRef scanParam;
            public readonly List<List<Point3D>> lines = new List<List<Point3D>>();
            public readonly List<int> pauseLineIdx = new List<int>();
            public string savedCloudBase = "";
            public string savedCloudDir = "";
            public TScanGrooveRef grooveRes;
            public bool breakAfterCache;
        }

        internal class LineScanCamera
        {
            public bool connected;
            public bool scanning;
            public bool paused;
            public bool capturing;
            public bool laserOn;
            public int exposure = 500;
            public int gain;
            public int frame = 800;
            public int width = 1920;
            public int height = 1456;
            public int offsetX;
            public int offsetY;
            public int downSample = 1;
            public int timeStampCom = -50;
            public THikImageModeRef dataType = THikImageModeRef.ImageMode3D;
            public string midPath = "";
            public List<double> handEye = new List<double>();
            public int sensitivity = 3, maxSensitivity = 4, sampleCycle = 300;
            public readonly List<List<Point3D>> scanLines = new List<List<Point3D>>();
            public readonly List<Point3D> calibPts = new List<Point3D>();
            public DateTime scanStart;
        }

        readonly Dictionary<int, Device> devices = new Dictionary<int, Device>();
        readonly LineScanCamera hik = new LineScanCamera();
        readonly LineScanCamera sszn = new LineScanCamera();
        public LanguageTypeRef language = LanguageTypeRef.ZH_CN;
        StreamWriter dataSet;
        bool calibScanning;

        Device dev(int idx)
        {
            lock (devices)
            {
                if (!devices.TryGetValue(idx, out Device d))
                    devices[idx] = d = new Device();
                return d;
            }
        }

        // ---- files -------------------------------------------------------------------------

        /// <summary>Points of an ASCII or binary .pcd (x y z first) or the vertices of an .obj.</summary>
        public static List<Point3D> readPoints(string file)
        {
            var pts = new List<Point3D>();
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return pts;
            if (Path.GetExtension(file).ToLowerInvariant() == ".obj")
            {
                foreach (string line in File.ReadLines(file))
                    if (line.StartsWith("v "))
                    {
                        double[] v = numbers(line.Substring(2));
                        if (v.Length >= 3)
                            pts.Add(new Point3D(v[0], v[1], v[2]));
                    }
                return pts;
            }
            byte[] bytes = File.ReadAllBytes(file);
            int pos = 0, count = 0, fields = 3;
            bool binary = false;
            while (pos < bytes.Length)
            {
                int end = Array.IndexOf(bytes, (byte)'\n', pos);
                if (end < 0) end = bytes.Length;
                string line = Encoding.ASCII.GetString(bytes, pos, end - pos).Trim();
                pos = end + 1;
                if (line.StartsWith("FIELDS")) fields = line.Split(' ').Length - 1;
                if (line.StartsWith("POINTS")) int.TryParse(line.Substring(6).Trim(), out count);
                if (line.StartsWith("DATA"))
                {
                    binary = line.Contains("binary");
                    break;
                }
            }
            if (binary)
            {
                for (int i = 0; i < count && pos + fields * 4 <= bytes.Length; i++, pos += fields * 4)
                    pts.Add(new Point3D(BitConverter.ToSingle(bytes, pos), BitConverter.ToSingle(bytes, pos + 4), BitConverter.ToSingle(bytes, pos + 8)));
                return pts;
            }
            foreach (string line in Encoding.ASCII.GetString(bytes, pos, bytes.Length - pos).Split('\n'))
            {
                double[] v = numbers(line);
                if (v.Length >= 3)
                    pts.Add(new Point3D(v[0], v[1], v[2]));
            }
            return pts;
        }

        static double[] numbers(string line) => line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN)
            .Where(d => !double.IsNaN(d)).ToArray();

        public static void writePcd(string file, IList<Point3D> pts)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var sb = new StringBuilder();
            sb.Append("# .PCD v0.7 - Point Cloud Data file format\nVERSION 0.7\nFIELDS x y z\nSIZE 4 4 4\nTYPE F F F\nCOUNT 1 1 1\n");
            sb.AppendFormat("WIDTH {0}\nHEIGHT 1\nVIEWPOINT 0 0 0 1 0 0 0\nPOINTS {0}\nDATA ascii\n", pts.Count);
            foreach (var p in pts)
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2}\n", (float)p.x, (float)p.y, (float)p.z);
            File.WriteAllText(file, sb.ToString());
        }

        public static string timeText(int format)
        {
            DateTime now = DateTime.Now;
            switch (format)
            {
                case 1: return now.ToString("yyyy-MM-dd-HH-mm-ss");
                case 7: return now.ToString("HH:mm:ss.fff");
                default: return now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public void loadCloud(string file, int idx) { var d = dev(idx); var pts = readPoints(file); lock (d) d.cloud = pts; }
        public void loadCamOriPos(string file, int idx) { var d = dev(idx); var pts = readPoints(file); lock (d) d.camOriPos = pts; }
        public void showSceneCloud(int idx) { var d = dev(idx); lock (d) d.shown = true; }

        public void closePopWindows()
        {
            lock (devices)
                foreach (var d in devices.Values)
                    d.shown = false;
        }

        public void loadAndShow(string file, int idx)
        {
            loadCloud(file, idx);
            showSceneCloud(idx);
        }

        public void loadModel(string file, int idx) { var d = dev(idx); var pts = readPoints(file); lock (d) d.model = pts; }

        public void loadCadBuf(string file, long weldId, int idx)
        {
            var d = dev(idx);
            lock (d)
            {
                d.cadBufPath = file ?? "";
                d.cadWeldId = weldId;
            }
        }

        /// <summary>An .obj (or other point file) written beside itself as .pcd; the .pcd path is returned.</summary>
        public string renameFileToPCD(string file)
        {
            if (string.IsNullOrEmpty(file) || Path.GetExtension(file).ToLowerInvariant() == ".pcd")
                return file;
            string pcd = Path.ChangeExtension(file, ".pcd");
            if (File.Exists(file))
                writePcd(pcd, readPoints(file));
            return pcd;
        }

        /// <summary>The .obj moved by the weld's modify matrix, saved as &lt;name&gt;-trans.obj.</summary>
        public string transformOBJAndSave(string file, TWeldModelParaRef weldPara)
        {
            if (!File.Exists(file))
                return file;
            Matrix4D m = weldPara.modifyMatrix;
            bool identity = m.rowA.x == 0 && m.rowB.y == 0 && m.rowC.z == 0;
            string target = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "-trans.obj");
            var lines = File.ReadAllLines(file).Select(line =>
            {
                if (identity || !line.StartsWith("v "))
                    return line;
                double[] v = numbers(line.Substring(2));
                Point4D p = Matrix4D.dotPt(m, new Point4D(v[0], v[1], v[2], 1));
                return string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", p.x, p.y, p.z);
            });
            File.WriteAllLines(target, lines);
            return target;
        }

        public void turnBinaryToAscii(string file) => writePcd(file, readPoints(file));

        // ---- detection ------------------------------------------------------------------------

        /// <summary>How far a CAD point may move onto the cloud (mm).</summary>
        const double SnapRadius = 10;

        /// <summary>The cloud point nearest to p within SnapRadius; null when the cloud has none there.</summary>
        static Point3D? snap(List<Point3D> cloud, Point3D p)
        {
            Point3D? best = null;
            double bestDist = SnapRadius * SnapRadius;
            foreach (var c in cloud)
            {
                double dist = (c.x - p.x) * (c.x - p.x) + (c.y - p.y) * (c.y - p.y) + (c.z - p.z) * (c.z - p.z);
                if (dist <= bestDist)
                {
                    bestDist = dist;
                    best = c;
                }
            }
            return best;
        }

        static Point3D unit(Point3D v)
        {
            double n = Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return n < 1e-12 ? v : new Point3D(v.x / n, v.y / n, v.z / n);
        }

        static bool nonZero(Point3D v) => Math.Abs(v.x) + Math.Abs(v.y) + Math.Abs(v.z) > 1e-12;
        static Point3D sub(Point3D a, Point3D b) => new Point3D(a.x - b.x, a.y - b.y, a.z - b.z);
        static Point3D add(Point3D a, Point3D b, double f) => new Point3D(a.x + b.x * f, a.y + b.y * f, a.z + b.z * f);
        static double dot(Point3D a, Point3D b) => a.x * b.x + a.y * b.y + a.z * b.z;
        static Point3D cross(Point3D a, Point3D b) => new Point3D(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        static Point3D centroid(List<Point3D> pts) => pts.Count == 0 ? new Point3D() :
            new Point3D(pts.Average(p => p.x), pts.Average(p => p.y), pts.Average(p => p.z));

        static Point4D planeFunc(Point3D normal, Point3D onPlane)
        {
            Point3D n = unit(normal);
            return new Point4D(n.x, n.y, n.z, -(n.x * onPlane.x + n.y * onPlane.y + n.z * onPlane.z));
        }

        /// <summary>
        /// The circle the cloud shows around a CAD circle: the cloud points within SnapRadius of it,
        /// fitted in its plane by least squares (u² + v² + D u + E v + F = 0). Null with fewer than
        /// three such points or when they give no circle (all on one line).
        /// </summary>
        static (Point3D center, double r)? fitCircle(List<Point3D> cloud, Point3D center, Point3D normal, double r)
        {
            Point3D n = unit(normal);
            Point3D e1 = unit(cross(n, Math.Abs(n.x) < 0.9 ? new Point3D(1, 0, 0) : new Point3D(0, 1, 0)));
            Point3D e2 = cross(n, e1);
            var rows = new List<double[]>();
            var b = new List<double>();
            foreach (var p in cloud)
            {
                Point3D d = sub(p, center);
                double u = dot(d, e1), v = dot(d, e2), h = dot(d, n);
                double off = Math.Sqrt(u * u + v * v) - r;
                if (off * off + h * h > SnapRadius * SnapRadius)
                    continue;
                rows.Add(new[] { u, v, 1 });
                b.Add(-(u * u + v * v));
            }
            double[] x = rows.Count < 3 || !nonZero(n) ? null : LeastSquares.Solve(rows, b);
            if (x == null)
                return null;
            double cu = -x[0] / 2, cv = -x[1] / 2;
            return (add(add(center, e1, cu), e2, cv), Math.Sqrt(Math.Max(0, cu * cu + cv * cv - x[2])));
        }

        public void startDetect(object param, TCloudType type, int idx)
        {
            var d = dev(idx);
            lock (d)
            {
                d.detectParam = param;
                d.detectType = type;
            }
            detectCurCloud(idx);
        }

        public TCloudType getCurDetectType(int idx) { var d = dev(idx); lock (d) return d.detectType; }

        /// <summary>Runs the detection of the last started kind on the cloud loaded now.</summary>
        public void detectCurCloud(int idx)
        {
            var d = dev(idx);
            lock (d)
                d.result = detect(d.detectParam, d.cloud, d.model);
        }

        static object detect(object param, List<Point3D> cloud, List<Point3D> model)
        {
            switch (param)
            {
                case TWeldModelParaRef w when w.cloudType == TCloudType.e_cloud_3_plane:
                {
                    Point3D? start = snap(cloud, w.startPos), end1 = snap(cloud, w.endPos_1), end2 = snap(cloud, w.endPos_2), end3 = snap(cloud, w.endPos_3);
                    return new TCloudDetectRes_3Plane
                    {
                        haveRes = start != null && end1 != null && end2 != null && end3 != null && nonZero(w.normal_coarsePlane_1) && nonZero(w.normal_coarsePlane_2),
                        pt_start = start ?? default,
                        pt_end_1 = end1 ?? default,
                        pt_end_2 = end2 ?? default,
                        pt_end_3 = end3 ?? default,
                        foundNormalFunc1 = planeFunc(w.normal_coarsePlane_1, start ?? w.startPos),
                        foundNormalFunc2 = planeFunc(w.normal_coarsePlane_2, start ?? w.startPos),
                        foundPlaneNormal1 = unit(w.normal_coarsePlane_1),
                        foundPlaneNormal2 = unit(w.normal_coarsePlane_2)
                    };
                }
                case TWeldModelParaRef w when w.cloudType == TCloudType.eStepPlane:
                {
                    Point3D? start = snap(cloud, w.startPos), end = snap(cloud, w.endPos_1);
                    return new TCloudDetectRes_stepPlane
                    {
                        haveRes = start != null && end != null && nonZero(w.normal_coarsePlane_1),
                        pt_start = start ?? default,
                        pt_end = end ?? default
                    };
                }
                case TWeldModelParaRef w:
                {
                    Point3D? start = snap(cloud, w.startPos), end = snap(cloud, w.endPos_1);
                    return new TCloudDetectRes_2Plane
                    {
                        haveRes = start != null && end != null && nonZero(w.normal_coarsePlane_1) && nonZero(w.normal_coarsePlane_2),
                        pt_start = start ?? default,
                        pt_end = end ?? default,
                        foundPlaneNormal1 = unit(w.normal_coarsePlane_1),
                        foundPlaneNormal2 = unit(w.normal_coarsePlane_2)
                    };
                }
                case TRunWayDetectParam r:
                {
                    var circle = fitCircle(cloud, r.circleCenter_cad, r.bottomPlaneVec_cad, r.circleR_cad);
                    Point3D? start = snap(cloud, r.tangentPoint_cad);
                    if (circle == null || start == null)
                        return new TRunWayDetectRes_Csharp();
                    return new TRunWayDetectRes_Csharp
                    {
                        isHaveRes = true,
                        circlePlaneVec = unit(r.bottomPlaneVec_cad),
                        circlePos = circle.Value.center,
                        circleR = (float)circle.Value.r,
                        circleStartPoint = start.Value,
                        lineStartPoint = start.Value,
                        lineVec = unit(cross(r.bottomPlaneVec_cad, sub(start.Value, circle.Value.center)))
                    };
                }
                case TCylinder2PlaneDetectParamRef c:
                {
                    var circle = fitCircle(cloud, c.circleCenter_cad, c.bottomPlaneVec_cad, c.circleR_cad);
                    Point3D? cross0 = snap(cloud, c.intersectionPoint_cad), bottomEnd = snap(cloud, c.BottomWeldLineEndPos_cad), sideEnd = snap(cloud, c.SideWeldLineEndPos_cad);
                    if (circle == null || cross0 == null || bottomEnd == null || sideEnd == null)
                        return new TCylinder2PlaneDetectResRef();
                    return new TCylinder2PlaneDetectResRef
                    {
                        isHaveRes = true,
                        circlePlaneVec = unit(c.bottomPlaneVec_cad),
                        circlePos = circle.Value.center,
                        circleR = (float)circle.Value.r,
                        intersectionPt = cross0.Value,
                        bottomLineVec = unit(sub(bottomEnd.Value, cross0.Value)),
                        sideLineVec = unit(sub(sideEnd.Value, cross0.Value))
                    };
                }
                case TIntersectingCylindersParamRef i:
                {
                    Point3D center = centroid(cloud);
                    return new TIntersectingCylindersResRef
                    {
                        isHaveRes = cloud.Count > 0 && nonZero(i.cylinder1Vec_cad) && nonZero(i.cylinder2Vec_cad),
                        cylinder1Vec = unit(i.cylinder1Vec_cad),
                        cylinder2Vec = unit(i.cylinder2Vec_cad),
                        cylinder1R = i.cylinder1R_cad,
                        cylinder2R = i.cylinder2R_cad,
                        cylinder1Center = center,
                        cylinder2Center = center
                    };
                }
                case TArbitraryCurvesParamRef a:
                {
                    var found = new List<Point3D>();
                    if (a.mControlPts != null)
                        foreach (object o in a.mControlPts)
                            if (o is Point3D p && snap(cloud, p) is Point3D q)
                                found.Add(q);
                    var res = new TCloudDetectRes_ArbitraryCurvesRef { mWeldPtList = new List<Point9D>(), mWeldCrossPtList = new List<Point9D>() };
                    // With a radius the seam is a circle (circle mode of the reply), else the
                    // control points found on the cloud, each with the face normal and the
                    // direction on to the next point.
                    if (a.circleR > 0)
                    {
                        var circle = fitCircle(cloud, a.circleCenter, a.projectFaceVec, a.circleR);
                        if (circle != null && found.Count > 0)
                        {
                            res.mNormVec = unit(a.projectFaceVec);
                            res.mCircleCenter = circle.Value.center;
                            res.mCircleStartPt = found[0];
                            res.mCircleCenterByGivenR = add(found[0], unit(sub(circle.Value.center, found[0])), a.circleR);
                        }
                        return res;
                    }
                    Point3D n = unit(a.projectFaceVec);
                    for (int k = 0; k < found.Count; k++)
                    {
                        Point3D t = found.Count < 2 ? new Point3D() : k + 1 < found.Count ? unit(sub(found[k + 1], found[k])) : unit(sub(found[k], found[k - 1]));
                        res.mWeldPtList.Add(new Point9D(found[k].x, found[k].y, found[k].z, n.x, n.y, n.z, t.x, t.y, t.z));
                    }
                    return res;
                }
                case TButtWeldCloudParamRef b:
                {
                    var pts = new List<Point6D>();
                    if (b.referWeldLine != null)
                        foreach (object o in b.referWeldLine)
                            if (o is Point6D p && snap(cloud, new Point3D(p.x, p.y, p.z)) is Point3D q)
                                pts.Add(new Point6D(q.x, q.y, q.z, p.rx, p.ry, p.rz));
                    return new TButtWeldCloudDetectResRef { mWeldLinePtList = pts };
                }
                case TRegistDetectParamRef g:
                {
                    bool have = cloud.Count > 0 && model.Count > 0;
                    Point3D t = sub(centroid(cloud), centroid(model));
                    return new TRegistDetectRes
                    {
                        mHaveRes = have,
                        mWeldTransition = new Matrix4D(new Point4D(1, 0, 0, t.x), new Point4D(0, 1, 0, t.y), new Point4D(0, 0, 1, t.z), new Point4D(0, 0, 0, 1))
                    };
                }
            }
            return null;
        }

        public T result<T>(int idx) where T : struct
        {
            var d = dev(idx);
            lock (d)
                return d.result is T r ? r : default(T);
        }

        public TButtWeldCloudDetectResRef buttResult(int idx)
        {
            var r = result<TButtWeldCloudDetectResRef>(idx);
            if (r.mWeldLinePtList == null)
                r.mWeldLinePtList = new List<Point6D>();
            return r;
        }

        public TCloudDetectRes_ArbitraryCurvesRef curvesResult(int idx)
        {
            var r = result<TCloudDetectRes_ArbitraryCurvesRef>(idx);
            if (r.mWeldPtList == null)
            {
                r.mWeldPtList = new List<Point9D>();
                r.mWeldCrossPtList = new List<Point9D>();
            }
            return r;
        }

        /// <summary>Whether a detection on cached lines ends the device's detection loop.</summary>
        public void breakLoopAfterDetectCache(bool isBreak, int idx) { var d = dev(idx); lock (d) d.breakAfterCache = isBreak; }

        /// <summary>Box-column groove rows: every row needs points and a head direction.</summary>
        public bool detectBoxColumnGroove(List<List<Point3D>> zData, List<Point3D> headVec)
        {
            return zData != null && headVec != null && zData.Count == headVec.Count && zData.All(row => row.Count > 0);
        }

        // ---- datasets ------------------------------------------------------------------------

        public void initialDataSet(string csvFile)
        {
            lock (this)
            {
                dataSet?.Dispose();
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(csvFile)));
                dataSet = new StreamWriter(csvFile, false, Encoding.UTF8);
                dataSet.WriteLine("cloud,type,haveRes");
            }
        }

        /// <summary>One row per cloud: the kind detected last on device 0 and whether it found a seam.</summary>
        public void analyseDataSetSingleResult(string cloudFile)
        {
            var d = dev(0);
            bool have;
            TCloudType type;
            lock (d)
            {
                type = d.detectType;
                have = d.result is TCloudDetectRes_2Plane p2 ? p2.haveRes
                    : d.result is TCloudDetectRes_3Plane p3 ? p3.haveRes
                    : d.result is TCloudDetectRes_stepPlane ps ? ps.haveRes
                    : d.result is TRunWayDetectRes_Csharp rw ? rw.isHaveRes
                    : d.result is TCylinder2PlaneDetectResRef cp ? cp.isHaveRes
                    : d.result is TIntersectingCylindersResRef ic ? ic.isHaveRes
                    : d.result is TRegistDetectRes rg ? rg.mHaveRes
                    : d.result is TButtWeldCloudDetectResRef bw ? bw.mWeldLinePtList != null && bw.mWeldLinePtList.Count > 0
                    : d.result is TCloudDetectRes_ArbitraryCurvesRef ac && ac.mWeldPtList != null && ac.mWeldPtList.Count > 0;
            }
            lock (this)
                dataSet?.WriteLine($"{cloudFile},{type},{have}");
        }

        public void closeDataSet()
        {
            lock (this)
            {
                dataSet?.Dispose();
                dataSet = null;
            }
        }

        /// <summary>Detects the 2-plane seam on device 0's cloud and counts it in the dataset result.</summary>
        public void detectDataSet2Plane(int planId, TDataSetResRef res)
        {
            detectCurCloud(0);
            var r = result<TCloudDetectRes_2Plane>(0);
            res.mNumSum++;
            if (r.haveRes)
            {
                if (planId == 0) res.mNumPlane0++;
                else if (planId == 1) res.mNumPlane1++;
                else res.mNumPlane2++;
                res.mNormalPlane0 = r.foundPlaneNormal1;
                res.mNormalPlane1 = r.foundPlaneNormal2;
            }
            res.mPlanFlag = planId.ToString();
        }

        // ---- collection from the seam tracker ---------------------------------------------------

        /// <summary>
        /// Collects one stripe profile per camera frame, in the robot base frame, while the scan
        /// runs; frames closer than mMaxBuffSize lines are kept, the rows thinned by
        /// mRowsDownSamplingSize.
        /// </summary>
        public void beginCollectCloud(TScanPointCloudRef param, int idx)
        {
            var d = dev(idx);
            stopCollector(d);
            lock (d)
            {
                d.scanParam = param;
                d.lines.Clear();
                d.pauseLineIdx.Clear();
                d.collectPaused = false;
                d.collecting = true;
                d.grooveRes = new TScanGrooveRef();
                d.collector = new Thread(() => collect(d, idx)) { IsBackground = true };
                d.collector.Start();
            }
        }

        void collect(Device d, int idx)
        {
            while (d.collecting)
            {
                if (!d.collectPaused)
                    using (Bitmap frame = CamDeviceManager.Instance.grabFrame(idx))
                        if (frame != null)
                        {
                            int step = Math.Max(1, d.scanParam?.mRowsDownSamplingSize ?? 1);
                            Matrix hand = CalibrationStore.Instance.activeHandEye(idx);
                            Matrix pose = Matrix.FromPose(CamDeviceManager.Instance.getRobotPose(idx));
                            var pts = CamDeviceManager.stripePoints(frame, Rectangle.Empty)
                                .Where((p, i) => i % step == 0)
                                .Select(p => pose.apply(hand.apply(CamDeviceManager.Instance.img2Camera(p.X, p.Y, idx))))
                                .ToList();
                            if (pts.Count > 0)
                                lock (d)
                                    d.lines.Add(pts);
                        }
                Thread.Sleep(40);
            }
        }

        static void stopCollector(Device d)
        {
            Thread t;
            lock (d)
            {
                d.collecting = false;
                t = d.collector;
                d.collector = null;
            }
            t?.Join(2000);
        }

        public void pauseCollect(int idx)
        {
            var d = dev(idx);
            lock (d)
            {
                d.collectPaused = true;
                d.pauseLineIdx.Add(d.lines.Count);
            }
        }

        public void continueCollect(int idx) { var d = dev(idx); lock (d) d.collectPaused = false; }

        public int collectCount(int idx) { var d = dev(idx); lock (d) return d.lines.Count; }

        /// <summary>Stops the scan; with aNeedCreatePc the lines become the scene cloud, saved under PointCloud\&lt;time&gt;\.</summary>
        public void stopCollectCloud(int idx, bool needCreatePc, bool isDbg)
        {
            var d = dev(idx);
            stopCollector(d);
            if (!needCreatePc)
                return;
            List<Point3D> pts;
            List<Point3D> roots = null;
            lock (d)
            {
                pts = d.lines.SelectMany(l => l).ToList();
                if (d.scanParam != null && d.scanParam.mIsGrooveScan)
                    roots = grooveRoots(d.lines, d.scanParam.mGrooveDetectParamRef);
            }
            string dir = Path.Combine(CamDeviceManager.Instance.baseSaveDir(), "PointCloud", timeText(1) + "-" + idx);
            string baseName = Path.Combine(dir, "cloud");
            writePcd(baseName + ".pcd", pts);
            if (roots != null)
                writePcd(Path.Combine(dir, "groove.pcd"), roots);
            lock (d)
            {
                d.cloud = pts;
                d.savedCloudDir = dir;
                d.savedCloudBase = baseName;
                if (roots != null)
                    d.grooveRes = new TScanGrooveRef { mIsHaveRes = roots.Count > 0, mResDir = dir };
            }
        }

        /// <summary>How deep below the chord of its profile a groove root must lie (mm).</summary>
        const double MinGrooveDepth = 1;

        /// <summary>
        /// The groove root of each collected profile: its point farthest from the chord through the
        /// profile's ends, kept when it lies MinGrooveDepth deep or more and within SnapRadius of
        /// the host's groove from its start to its end point.
        /// </summary>
        static List<Point3D> grooveRoots(List<List<Point3D>> lines, TGrooveDetectParamRef groove)
        {
            var roots = new List<Point3D>();
            Point3D axis = sub(groove.mEndPt, groove.mStartPt);
            double len2 = dot(axis, axis);
            foreach (var line in lines)
            {
                if (line.Count < 3)
                    continue;
                Point3D chord = unit(sub(line[line.Count - 1], line[0]));
                Point3D root = line.OrderByDescending(p => lineDistance(p, line[0], chord)).First();
                double t = len2 < 1e-12 ? 0 : Math.Max(0, Math.Min(1, dot(sub(root, groove.mStartPt), axis) / len2));
                if (lineDistance(root, line[0], chord) >= MinGrooveDepth && Point3D.distance(root, add(groove.mStartPt, axis, t)) <= SnapRadius)
                    roots.Add(root);
            }
            return roots;
        }

        /// <summary>Distance of p from the line through o along the unit direction dir.</summary>
        static double lineDistance(Point3D p, Point3D o, Point3D dir)
        {
            Point3D d = sub(p, o);
            return Math.Sqrt(Math.Max(0, dot(d, d) - dot(d, dir) * dot(d, dir)));
        }

        public string getFileName_save_cloud(int idx)
        {
            var d = dev(idx);
            lock (d)
                return d.savedCloudBase != "" ? d.savedCloudBase : Path.Combine(CamDeviceManager.Instance.baseSaveDir(), "PointCloud", "cloud");
        }

        public string getCurPointCloudDir(int idx) { var d = dev(idx); lock (d) return d.savedCloudDir; }
        public TScanGrooveRef getScanGrooveRes(int idx) { var d = dev(idx); lock (d) return d.grooveRes; }

        /// <summary>Mean distance between the centroids of successive lines.</summary>
        public double getLineDistance(int idx)
        {
            var d = dev(idx);
            lock (d)
            {
                if (d.lines.Count < 2)
                    return 0;
                double sum = 0;
                for (int i = 1; i < d.lines.Count; i++)
                    sum += Point3D.distance(centroid(d.lines[i]), centroid(d.lines[i - 1]));
                return sum / (d.lines.Count - 1);
            }
        }

        public void getPauseScanLineIdx(TWeldModelParaRef weldPara, int idx)
        {
            var d = dev(idx);
            lock (d)
            {
                weldPara.linePauseIdx_0 = d.pauseLineIdx.Count > 0 ? d.pauseLineIdx[0] : -1;
                weldPara.linePauseIdx_1 = d.pauseLineIdx.Count > 1 ? d.pauseLineIdx[1] : -1;
            }
        }

        /// <summary>The camera origin of the last collected line, or the robot position.</summary>
        public Point3D getCurCamDeviceOriPos(int idx)
        {
            var d = dev(idx);
            lock (d)
                if (d.camOriPos.Count > 0)
                    return d.camOriPos[d.camOriPos.Count - 1];
            Point6D pose = CamDeviceManager.Instance.getRobotPose(idx);
            return new Point3D(pose.x, pose.y, pose.z);
        }

        // ---- 3-D line-scan cameras -------------------------------------------------------------

        string fittedCamera;

        /// <summary>The line-scan camera fitted to this machine, read once from the base folder.</summary>
        string fitted()
        {
            lock (this)
            {
                if (fittedCamera == null)
                {
                    string file = Path.Combine(CamDeviceManager.Instance.baseSaveDir(), "lineScanCamera.txt");
                    fittedCamera = File.Exists(file) ? File.ReadAllText(file).Trim() : "Hik";
                }
                return fittedCamera;
            }
        }

        public bool isHaveHikCam() => fitted() == "Hik";
        public bool isHaveSSZNCam() => fitted() == "SSZN";
        public bool isSetOnJ1() => false;

        LineScanCamera camOf(bool isHik) => isHik ? hik : sszn;

        public bool connect(bool isHik) { lock (this) return camOf(isHik).connected = (isHik ? isHaveHikCam() : isHaveSSZNCam()); }

        public bool disconnect(bool isHik)
        {
            lock (this)
            {
                var c = camOf(isHik);
                c.scanning = false;
                c.capturing = false;
                c.connected = false;
                return true;
            }
        }

        public bool isConnected(bool isHik) { lock (this) return camOf(isHik).connected; }
        public bool isScanning(bool isHik) { lock (this) return camOf(isHik).scanning; }

        public bool startScan(bool isHik)
        {
            lock (this)
            {
                var c = camOf(isHik);
                // A scan opens the camera itself when nothing holds it (the host's scan command
                // starts from a closed camera); a camera opened by the panel is used as it is.
                if (!connect(isHik))
                    return false;
                c.scanLines.Clear();
                c.scanning = true;
                c.paused = false;
                c.scanStart = DateTime.Now;
                return true;
            }
        }

        public bool pauseScan(bool isHik, bool isPause)
        {
            lock (this)
            {
                var c = camOf(isHik);
                if (!c.scanning)
                    return false;
                addScanLines(c);
                c.paused = isPause;
                if (!isPause)
                    c.scanStart = DateTime.Now;
                return true;
            }
        }

        /// <summary>Lines the camera took since the scan (re)started, at its actual frame rate.</summary>
        void addScanLines(LineScanCamera c)
        {
            if (c.paused)
                return;
            int frames = (int)Math.Min(2000, (DateTime.Now - c.scanStart).TotalSeconds * actualFrame(c));
            for (int i = 0; i < frames; i++)
                c.scanLines.Add(profile(c, c.scanLines.Count * 0.5).Select(p => new Point3D(p.X, c.scanLines.Count * 0.5, p.Y)).ToList());
            c.scanStart = DateTime.Now;
        }

        /// <summary>Ends the scan and writes its cloud under the camera's base folder (and mid path).</summary>
        public bool endScan(bool isHik)
        {
            lock (this)
            {
                var c = camOf(isHik);
                if (!c.scanning)
                    return false;
                addScanLines(c);
                c.scanning = false;
                string dir = Path.Combine(baseDir(isHik), c.midPath);
                writePcd(Path.Combine(dir, timeText(1) + ".pcd"), c.scanLines.SelectMany(l => l).ToList());
                return true;
            }
        }

        public string baseDir(bool isHik) => Path.Combine(CamDeviceManager.Instance.baseSaveDir(), isHik ? "HikPointCloud" : "SSZNPointCloud");

        static int actualFrame(LineScanCamera c) => (int)Math.Min(c.frame, 1000000.0 / Math.Max(1, c.exposure));

        /// <summary>Profile of the line laser over the V seam, x and z in millimetres.</summary>
        static List<PointF> profile(LineScanCamera c, double along)
        {
            var pts = new List<PointF>();
            double seam = 20 * Math.Sin(along / 50.0 + DateTime.Now.TimeOfDay.TotalSeconds / 4);
            int step = Math.Max(1, c.downSample);
            for (int i = -100; i <= 100; i += step)
            {
                double depth = Math.Max(0, 15 - Math.Abs(i - seam));
                pts.Add(new PointF(i, (float)(200 + depth)));
            }
            return pts;
        }

        public IList getLinePtsShow()
        {
            lock (this)
                return sszn.connected && sszn.laserOn ? profile(sszn, 0) : new List<PointF>();
        }

        public void updateShowData() { }

        public bool setLaser(bool on) { lock (this) { if (!sszn.connected) return false; sszn.laserOn = on; return true; } }

        public bool setSSZN(Action<LineScanCamera> set)
        {
            lock (this)
            {
                if (!sszn.connected)
                    return false;
                set(sszn);
                return true;
            }
        }

        public void setHik(Action<LineScanCamera> set) { lock (this) set(hik); }
        public int getHik(Func<LineScanCamera, int> get) { lock (this) return get(hik); }
        public bool setHikChecked(Action<LineScanCamera> set) { lock (this) { if (!hik.connected) return false; set(hik); return true; } }
        public THikImageModeRef getHikDataType() { lock (this) return hik.dataType; }
        public int getCamActualFrame() { lock (this) return hik.connected ? actualFrame(hik) : 0; }
        public void setMidPath(bool isHik, string path) { lock (this) camOf(isHik).midPath = path ?? ""; }

        public bool setHandEye(bool isHik, List<double> matrix)
        {
            if (matrix == null || matrix.Count != 16)
                return false;
            lock (this)
                camOf(isHik).handEye = matrix.ToList();
            return true;
        }

        public void getHandEye(bool isHik, List<double> into)
        {
            lock (this)
            {
                into.Clear();
                into.AddRange(camOf(isHik).handEye);
            }
        }

        public void setCapture(bool on) { lock (this) hik.capturing = on && hik.connected; }

        /// <summary>The 2-D image of the line-scan camera: its laser line on a dark sensor of its ROI size.</summary>
        public Bitmap getCurCaptureImg()
        {
            lock (this)
            {
                if (!hik.capturing)
                    return null;
                var bmp = new Bitmap(Math.Max(1, hik.width), Math.Max(1, hik.height));
                int bright = (int)Math.Min(255, 60 + hik.exposure / 20.0 + hik.gain * 5);
                using (var g = Graphics.FromImage(bmp))
                using (var pen = new Pen(Color.FromArgb(bright, bright, bright), 3))
                {
                    g.Clear(Color.Black);
                    var pts = profile(hik, 0).Select(p => new PointF((p.X + 100) / 200f * (bmp.Width - 1), (p.Y - 180) / 40f * (bmp.Height - 1))).ToArray();
                    g.DrawLines(pen, pts);
                }
                return bmp;
            }
        }

        /// <summary>The capture with the deepest profile point, where the seam is, marked.</summary>
        public Bitmap getCurDetectResImg()
        {
            Bitmap img = getCurCaptureImg();
            if (img == null)
                return null;
            var pts = CamDeviceManager.stripePoints(img, Rectangle.Empty);
            if (pts.Count > 0)
                using (var g = Graphics.FromImage(img))
                {
                    PointF root = pts.OrderByDescending(p => p.Y).First();
                    g.DrawEllipse(Pens.Red, root.X - 10, root.Y - 10, 20, 20);
                }
            return img;
        }

        /// <summary>The calibration mark seen now: the deepest profile point, in the camera frame.</summary>
        public Point3D? calibPoint(bool isHik)
        {
            lock (this)
            {
                var c = camOf(isHik);
                if (!c.connected)
                    return null;
                PointF root = profile(c, 0).OrderByDescending(p => p.Y).First();
                var pt = new Point3D(root.X, 0, root.Y);
                c.calibPts.Add(pt);
                return pt;
            }
        }

        /// <summary>The mark through the camera's hand-eye matrix; null without a matrix.</summary>
        public Point3D? calibPointWcs(bool isHik)
        {
            Point3D? cam = calibPoint(isHik);
            List<double> m;
            lock (this)
                m = camOf(isHik).handEye;
            if (cam == null || m.Count != 16)
                return null;
            return Matrix.From(m).apply(cam.Value);
        }

        /// <summary>Starts the profiler's calibration stream, connecting the fitted profiler afresh as the caller expects.</summary>
        public bool beginHandEyeCalibScan() { lock (this) { if (!sszn.connected) sszn.connected = isHaveSSZNCam(); if (!(hik.connected || sszn.connected)) return false; calibScanning = true; return true; } }
        public bool closeHandEyeCalibScan() { lock (this) { bool was = calibScanning; calibScanning = false; return was; } }
    }
}
