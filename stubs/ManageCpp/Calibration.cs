// Stand-in for the native calibration part of the vision core behind TCalibrateSystem,
// TAutoCaliSystem, TTimeStampCorrectionSystemRef and TAutoExposure: the hand-eye matrices of each
// device (kept per model, saved under the base folder), the collected calibration records, the
// rigid hand-eye solve by least squares from those records, the image time-stamp offset, and the
// automatic exposure search run on the camera stand-in's frames.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ManageCpp.Native
{
    /// <summary>A 4x4 transform, row-major.</summary>
    internal class Matrix
    {
        public readonly double[] m = new double[16];

        public static Matrix Identity()
        {
            var r = new Matrix();
            r.m[0] = r.m[5] = r.m[10] = r.m[15] = 1;
            return r;
        }

        public static Matrix From(IEnumerable<double> values)
        {
            var r = new Matrix();
            double[] v = values.ToArray();
            Array.Copy(v, r.m, 16);
            return r;
        }

        /// <summary>Pose x, y, z, rx, ry, rz (degrees, R = Rz·Ry·Rx).</summary>
        public static Matrix FromPose(Point6D p)
        {
            double a = p.rx * Math.PI / 180, b = p.ry * Math.PI / 180, c = p.rz * Math.PI / 180;
            double ca = Math.Cos(a), sa = Math.Sin(a), cb = Math.Cos(b), sb = Math.Sin(b), cc = Math.Cos(c), sc = Math.Sin(c);
            var r = Identity();
            r.m[0] = cc * cb; r.m[1] = cc * sb * sa - sc * ca; r.m[2] = cc * sb * ca + sc * sa; r.m[3] = p.x;
            r.m[4] = sc * cb; r.m[5] = sc * sb * sa + cc * ca; r.m[6] = sc * sb * ca - cc * sa; r.m[7] = p.y;
            r.m[8] = -sb; r.m[9] = cb * sa; r.m[10] = cb * ca; r.m[11] = p.z;
            return r;
        }

        /// <summary>
        /// The rigid transform whose x and z axes lie nearest the fitted ones and whose origin is t;
        /// its y axis is z × x. The columns x, z and t come from fitting laser-plane points (camera
        /// y = 0), which leave the y column undetermined.
        /// </summary>
        public static Matrix Rigid(double[] x, double[] z, double[] t)
        {
            Func<double[], double[]> unit = v => { double n = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]); return v.Select(e => e / n).ToArray(); };
            x = unit(x);
            double dot = x[0] * z[0] + x[1] * z[1] + x[2] * z[2];
            z = unit(new[] { z[0] - dot * x[0], z[1] - dot * x[1], z[2] - dot * x[2] });
            double[] y = { z[1] * x[2] - z[2] * x[1], z[2] * x[0] - z[0] * x[2], z[0] * x[1] - z[1] * x[0] };
            var r = Identity();
            for (int row = 0; row < 3; row++)
            {
                r.m[row * 4] = x[row]; r.m[row * 4 + 1] = y[row]; r.m[row * 4 + 2] = z[row]; r.m[row * 4 + 3] = t[row];
            }
            return r;
        }

        public Point3D apply(Point3D p) => new Point3D(
            m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3],
            m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7],
            m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);

        /// <summary>Inverse of a rigid transform.</summary>
        public Matrix inverseRigid()
        {
            var r = Identity();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r.m[i * 4 + j] = m[j * 4 + i];
            for (int i = 0; i < 3; i++)
                r.m[i * 4 + 3] = -(r.m[i * 4] * m[3] + r.m[i * 4 + 1] * m[7] + r.m[i * 4 + 2] * m[11]);
            return r;
        }

        public List<double> toList() => m.ToList();
    }

    internal static class LeastSquares
    {
        /// <summary>Solves min |A x - b| through the normal equations; null when singular.</summary>
        public static double[] Solve(List<double[]> rows, List<double> b)
        {
            int n = rows[0].Length;
            var a = new double[n, n + 1];
            for (int k = 0; k < rows.Count; k++)
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++)
                        a[i, j] += rows[k][i] * rows[k][j];
                    a[i, n] += rows[k][i] * b[k];
                }
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < n; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                if (Math.Abs(a[pivot, col]) < 1e-12)
                    return null;
                for (int c = 0; c <= n; c++)
                {
                    double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t;
                }
                for (int r = 0; r < n; r++)
                {
                    if (r == col)
                        continue;
                    double f = a[r, col] / a[col, col];
                    for (int c = col; c <= n; c++)
                        a[r, c] -= f * a[col, c];
                }
            }
            var x = new double[n];
            for (int i = 0; i < n; i++)
                x[i] = a[i, n] / a[i, i];
            return x;
        }
    }

    internal class CalibrationStore
    {
        public static readonly CalibrationStore Instance = new CalibrationStore();

        internal class CaliRecord
        {
            public Point3D cam;
            public Point6D robot;
            public double exposure, dutyCycle, frequency;
        }

        class Device
        {
            public readonly Dictionary<THandEyeMatrixTypeRef, Matrix> handEye = new Dictionary<THandEyeMatrixTypeRef, Matrix>();
            public THandEyeMatrixTypeRef active = THandEyeMatrixTypeRef.eHandEyeMatrix;
            public readonly List<CaliRecord> records = new List<CaliRecord>();
            public Point6D savedTcp;
            public int compensationSeamIdx = -1;
            public readonly List<TAXXBCaliDataRef> axxb = new List<TAXXBCaliDataRef>();
            public readonly List<TAXBCaliDataRef> axb = new List<TAXBCaliDataRef>();
            public bool preciseScanning;
            public TDetectRes scanFind;
            public bool axxbInForce;
            public bool savePointCloud;
            public TCaliTypeRef caliMatType;
            public Point3D fixtureTcp;
            public bool fixtureIsHigh;
            public bool loaded;
        }

        readonly Dictionary<int, Device> devices = new Dictionary<int, Device>();

        Device dev(int idx)
        {
            lock (devices)
            {
                if (!devices.TryGetValue(idx, out Device d))
                    devices[idx] = d = new Device();
                if (!d.loaded)
                {
                    d.loaded = true;
                    load(idx, d);
                }
                return d;
            }
        }

        string file(int idx) => Path.Combine(CamDeviceManager.Instance.baseSaveDir(), $"handEye{idx}.txt");

        void load(int idx, Device d)
        {
            if (!File.Exists(file(idx)))
                return;
            foreach (string line in File.ReadAllLines(file(idx)))
            {
                string[] f = line.Split(' ');
                if (f.Length == 17 && int.TryParse(f[0], out int type))
                    d.handEye[(THandEyeMatrixTypeRef)type] = Matrix.From(f.Skip(1).Select(v => double.Parse(v, CultureInfo.InvariantCulture)));
            }
        }

        void save(int idx, Device d)
        {
            File.WriteAllLines(file(idx), d.handEye.Select(kv =>
                ((int)kv.Key).ToString() + " " + string.Join(" ", kv.Value.m.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))));
        }

        public static THandEyeMatrixTypeRef typeOf(TStadiaMode mode)
        {
            switch (mode)
            {
                case TStadiaMode.eHighStadia: return THandEyeMatrixTypeRef.eHighStadiaHandEye;
                case TStadiaMode.eBoxColumnStadia: return THandEyeMatrixTypeRef.eBoxColumnHandEye;
                case TStadiaMode.eScanStadia: return THandEyeMatrixTypeRef.eAXBHandEye;
                case TStadiaMode.eBreakAwayStadia: return THandEyeMatrixTypeRef.eBreakAwayHandEye;
                default: return THandEyeMatrixTypeRef.eHandEyeMatrix;
            }
        }

        // ---- hand-eye matrices ----------------------------------------------------------------

        public void changeDeviceModel(THandEyeMatrixTypeRef type, int idx)
        {
            Device d = dev(idx);
            lock (d)
                d.active = type;
        }

        public bool isHandEyeSet(int idx)
        {
            Device d = dev(idx);
            lock (d)
                return d.handEye.ContainsKey(d.active);
        }

        public bool isHandEyeSet(THandEyeMatrixTypeRef type, int idx)
        {
            Device d = dev(idx);
            lock (d)
                return d.handEye.ContainsKey(type);
        }

        /// <summary>The matrix of the model in use; identity until one is calibrated.</summary>
        public Matrix activeHandEye(int idx)
        {
            Device d = dev(idx);
            lock (d)
                return d.handEye.TryGetValue(d.active, out Matrix m) ? m : Matrix.Identity();
        }

        /// <summary>The matrix in force for that viewing range: the one kept, identity until one is set.</summary>
        public List<double> getHandEyeMatrix(TStadiaMode mode, int idx)
        {
            Device d = dev(idx);
            lock (d)
                return (d.handEye.TryGetValue(typeOf(mode), out Matrix m) ? m : Matrix.Identity()).toList();
        }

        public bool setHandEyeMatrix(IList<double> values, THandEyeMatrixTypeRef type, int idx)
        {
            if (values == null || values.Count != 16)
                return false;
            Device d = dev(idx);
            lock (d)
            {
                d.handEye[type] = Matrix.From(values);
                save(idx, d);
            }
            return true;
        }

        // ---- manual calibration records -------------------------------------------------------

        /// <summary>Takes the seam the camera sees now and the robot pose as one record; null without a seam.</summary>
        public CaliRecord addCalCoordinate(int idx)
        {
            TDetectRes res = CamDeviceManager.Instance.getCurDetectRes(idx, true);
            if (!res.isHaveImgPos)
                return null;
            var rec = new CaliRecord
            {
                cam = res.mCameraWeld,
                robot = CamDeviceManager.Instance.getRobotPose(idx),
                exposure = CamDeviceManager.Instance.cam(idx).exposure,
                dutyCycle = LaserBox.Instance.laserPower(idx) * 100,
                frequency = 10000
            };
            Device d = dev(idx);
            lock (d)
                d.records.Add(rec);
            return rec;
        }

        public int recordCount(int idx) { Device d = dev(idx); lock (d) return d.records.Count; }

        public CaliRecord record(int i, int idx)
        {
            Device d = dev(idx);
            lock (d)
                return i >= 0 && i < d.records.Count ? d.records[i] : null;
        }

        public void deleteRecord(int i, int idx)
        {
            Device d = dev(idx);
            lock (d)
                if (i >= 0 && i < d.records.Count)
                    d.records.RemoveAt(i);
        }

        public void clearHandEyePara(int idx)
        {
            Device d = dev(idx);
            lock (d)
            {
                d.records.Clear();
                d.savedTcp = new Point6D();
                d.compensationSeamIdx = -1;
            }
        }

        /// <summary>The torch tip touching the mark: the robot's pose now becomes the mark coordinate.</summary>
        public Point6D takeTcpCoordinate(int idx)
        {
            Device d = dev(idx);
            lock (d)
                return d.savedTcp = CamDeviceManager.Instance.getRobotPose(idx);
        }

        public Point6D savedTcpCoordinate(int idx) { Device d = dev(idx); lock (d) return d.savedTcp; }

        /// <summary>The stand-in's mark is flat, so the arc-height compensation of a seam moves nothing.</summary>
        public void setCompensation(int weldSeamIdx, int idx) { Device d = dev(idx); lock (d) d.compensationSeamIdx = weldSeamIdx; }

        /// <summary>Solves the hand-eye matrix of the model in use from the records and the mark coordinate.</summary>
        public bool calculateHandEyeMatrix(int idx, float maxError)
        {
            Device d = dev(idx);
            List<Point3D> cams;
            List<Point6D> robots;
            Point3D tip;
            THandEyeMatrixTypeRef type;
            lock (d)
            {
                cams = d.records.Select(r => r.cam).ToList();
                robots = d.records.Select(r => r.robot).ToList();
                tip = new Point3D(d.savedTcp.x, d.savedTcp.y, d.savedTcp.z);
                type = d.active;
            }
            Matrix x = solveKnownMark(cams, robots, tip, out double rms);
            if (x == null || rms > maxError)
                return false;
            return setHandEyeMatrix(x.toList(), type, idx);
        }

        /// <summary>
        /// AX=B with the mark known in the base frame: for every record X·cam = pose⁻¹·mark. The
        /// camera points lie on the laser plane, so each row of X's x column, z column and origin
        /// is fitted by least squares from rows [cx, cz, 1], then made rigid. The residual is the
        /// RMS distance in millimetres.
        /// </summary>
        public static Matrix solveKnownMark(IList<Point3D> cams, IList<Point6D> robots, Point3D mark, out double rms)
        {
            rms = double.MaxValue;
            if (cams.Count < 4 || cams.Count != robots.Count)
                return null;
            var rows = cams.Select(c => new[] { c.x, c.z, 1.0 }).ToList();
            var targets = robots.Select(r => Matrix.FromPose(r).inverseRigid().apply(mark)).ToList();
            var fit = new double[3][];
            for (int row = 0; row < 3; row++)
            {
                fit[row] = LeastSquares.Solve(rows, targets.Select(t => row == 0 ? t.x : row == 1 ? t.y : t.z).ToList());
                if (fit[row] == null)
                    return null;
            }
            Matrix x = Matrix.Rigid(fit.Select(f => f[0]).ToArray(), fit.Select(f => f[1]).ToArray(), fit.Select(f => f[2]).ToArray());
            double sum = 0;
            for (int i = 0; i < cams.Count; i++)
            {
                Point3D p = x.apply(cams[i]);
                sum += Math.Pow(Point3D.distance(p, targets[i]), 2);
            }
            rms = Math.Sqrt(sum / cams.Count);
            return x;
        }

        /// <summary>
        /// AX=XB with the mark unknown: pose·X·cam = mark for every record, solved for X's x
        /// column, z column and origin (the camera points lie on the laser plane) and the mark
        /// together, then made rigid.
        /// </summary>
        public static Matrix solveUnknownMark(IList<Point3D> cams, IList<Point6D> robots, out Point3D mark)
        {
            mark = new Point3D();
            if (cams.Count < 5 || cams.Count != robots.Count)
                return null;
            var rows = new List<double[]>();
            var b = new List<double>();
            for (int i = 0; i < cams.Count; i++)
            {
                Matrix p = Matrix.FromPose(robots[i]);
                double[] c = { cams[i].x, cams[i].z, 1 };
                for (int r = 0; r < 3; r++)
                {
                    var row = new double[12];
                    for (int k = 0; k < 3; k++)
                        for (int j = 0; j < 3; j++)
                            row[j * 3 + k] = p.m[r * 4 + k] * c[j];
                    row[9 + r] = -1;
                    rows.Add(row);
                    b.Add(-p.m[r * 4 + 3]);
                }
            }
            double[] sol = LeastSquares.Solve(rows, b);
            if (sol == null)
                return null;
            mark = new Point3D(sol[9], sol[10], sol[11]);
            return Matrix.Rigid(sol.Take(3).ToArray(), sol.Skip(3).Take(3).ToArray(), sol.Skip(6).Take(3).ToArray());
        }

        // ---- automatic calibration ------------------------------------------------------------

        public void setCaliMatType(TCaliTypeRef type, int idx) { Device d = dev(idx); lock (d) d.caliMatType = type; }

        /// <summary>
        /// An automatic calibration starts here (cmd 25 and 34 alike): the AX=XB one, its records
        /// cleared, until setTcpPos gives the fixture tip of an AX=B one.
        /// </summary>
        public void setSavePointCloud(bool enable, int idx)
        {
            Device d = dev(idx);
            lock (d)
            {
                d.savePointCloud = enable;
                d.axxbInForce = true;
                d.axxb.Clear();
            }
        }

        /// <summary>The fixture tip of an AX=B calibration, which this starts with its records cleared.</summary>
        public void setTcpPos(Point3D pos, bool isHigh, int idx)
        {
            Device d = dev(idx);
            lock (d)
            {
                d.fixtureTcp = pos;
                d.fixtureIsHigh = isHigh;
                d.axxbInForce = false;
                d.axb.Clear();
            }
        }

        /// <summary>The scan finds the mark in a frame of its own, with the laser the caller switched on for it.</summary>
        public void startPreciseScan(int idx)
        {
            TDetectRes res;
            using (Bitmap frame = CamDeviceManager.Instance.grabFrame(idx))
                res = CamDeviceManager.Instance.detect(idx, frame, true);
            Device d = dev(idx);
            lock (d)
            {
                d.preciseScanning = true;
                d.scanFind = res;
            }
        }

        /// <summary>A precise scan that ends normally files the mark it found as one record of the calibration in force.</summary>
        public void endPreciseScan(int idx, bool isAbnormal)
        {
            Device d = dev(idx);
            lock (d)
            {
                if (!d.preciseScanning)
                    return;
                d.preciseScanning = false;
                if (isAbnormal || !d.scanFind.isHaveImgPos)
                    return;
                if (d.axxbInForce)
                    d.axxb.Add(new TAXXBCaliDataRef { mCamPos = d.scanFind.mCameraWeld, mMcsPos = d.scanFind.robotMcsPos });
                else
                    d.axb.Add(new TAXBCaliDataRef { mCamPos = d.scanFind.mCameraWeld, mMcsPos = d.scanFind.robotMcsPos });
            }
        }

        public List<TAXBCaliDataRef> getAllCaliDataAXB(int idx) { Device d = dev(idx); lock (d) return d.axb.ToList(); }
        public List<TAXXBCaliDataRef> getAllCaliData(int idx) { Device d = dev(idx); lock (d) return d.axxb.ToList(); }

        public void addAXXB(TAXXBCaliDataRef data, int idx) { Device d = dev(idx); lock (d) d.axxb.Add(data); }

        /// <summary>Hand-eye of the AX=B model from the precise-scan records and the fixture tip; empty when it fails.</summary>
        public List<double> calcAXBAutoCaliMatrix(float errorThreshold, int idx)
        {
            Device d = dev(idx);
            List<TAXBCaliDataRef> data;
            Point3D tip;
            lock (d)
            {
                data = d.axb.ToList();
                tip = d.fixtureTcp;
            }
            Matrix x = solveKnownMark(data.Select(r => r.mCamPos).ToList(), data.Select(r => r.mMcsPos).ToList(), tip, out double rms);
            if (x == null || rms > errorThreshold)
                return new List<double>();
            setHandEyeMatrix(x.toList(), THandEyeMatrixTypeRef.eAXBHandEye, idx);
            return x.toList();
        }

        public Point3D markPosition(Point6D flange, Point3D cam, THandEyeMatrixTypeRef type, int idx)
        {
            Device d = dev(idx);
            Matrix x;
            lock (d)
                x = d.handEye.TryGetValue(type, out Matrix m) ? m : Matrix.Identity();
            return Matrix.FromPose(flange).apply(x.apply(cam));
        }
    }

    /// <summary>Offset between image and controller time stamps, found from scans at known speed.</summary>
    internal class TimeStampCorrection
    {
        public static readonly TimeStampCorrection Instance = new TimeStampCorrection();

        bool scanning;
        bool validation;
        Point3D markPos;
        Point3D headDir;
        int robotIdx;
        readonly List<double> offsets = new List<double>();
        readonly List<double> validationErrors = new List<double>();
        Point3D scanStartCam;

        public void begin(Point3D pos, Point3D dir, int idx)
        {
            lock (this)
            {
                markPos = pos;
                headDir = dir;
                robotIdx = idx;
                offsets.Clear();
                validationErrors.Clear();
            }
        }

        public bool startScan(bool isValidation)
        {
            TDetectRes res = CamDeviceManager.Instance.getCurDetectRes(robotIdx, true);
            lock (this)
            {
                scanning = true;
                validation = isValidation;
                scanStartCam = res.mTCPWeld;
                return true;
            }
        }

        /// <summary>
        /// The seam seen at the end of a scan, against the one at its start, along the head
        /// direction: that shift over the speed is the time offset of that scan (ms).
        /// </summary>
        public bool endScan(float speed, bool isSpeedValid)
        {
            TDetectRes res = CamDeviceManager.Instance.getCurDetectRes(robotIdx, true);
            lock (this)
            {
                if (!scanning)
                    return false;
                scanning = false;
                if (!res.isHaveImgPos || !isSpeedValid || speed <= 0)
                    return false;
                double len = Math.Sqrt(headDir.x * headDir.x + headDir.y * headDir.y + headDir.z * headDir.z);
                double shift = len < 1e-9 ? 0 :
                    ((res.mTCPWeld.x - scanStartCam.x) * headDir.x + (res.mTCPWeld.y - scanStartCam.y) * headDir.y + (res.mTCPWeld.z - scanStartCam.z) * headDir.z) / len;
                if (validation)
                    validationErrors.Add(Math.Abs(shift));
                else
                    offsets.Add(shift / speed * 1000.0);
                return true;
            }
        }

        public double? getCorrectedError()
        {
            lock (this)
                return validationErrors.Count == 0 ? (double?)null : validationErrors.Average();
        }

        /// <summary>Mean offset of the correction scans, which the devices then use; null without scans.</summary>
        public int? calcResult()
        {
            lock (this)
            {
                if (offsets.Count == 0)
                    return null;
                int offset = (int)Math.Round(offsets.Average());
                CamDeviceManager.Instance.setImgTimeStampOffset(offset, robotIdx);
                return offset;
            }
        }
    }

    /// <summary>Searches the exposure that brings a frame of the camera to the wanted brightness.</summary>
    internal static class AutoExposure
    {
        delegate double Measure(Bitmap frame);

        static unsafe double globalMean(Bitmap frame) => pixels(frame, v => v, out _);

        static unsafe double pixels(Bitmap frame, Func<int, double> f, out int count)
        {
            BitmapData data = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            double sum = 0;
            count = 0;
            try
            {
                byte* scan0 = (byte*)data.Scan0;
                for (int y = 0; y < frame.Height; y += 4)
                    for (int x = 0; x < frame.Width; x += 4)
                    {
                        sum += f(scan0[y * data.Stride + x * 3 + 1]);
                        count++;
                    }
            }
            finally
            {
                frame.UnlockBits(data);
            }
            return count == 0 ? 0 : sum / count;
        }

        static double brightPixels(Bitmap frame, int threshold) => pixels(frame, v => v > threshold ? 1 : 0, out int n) * n;

        static double measureAt(double exposure, int idx, Measure measure)
        {
            CamDeviceManager.Instance.setExposure((int)exposure, idx);
            using (Bitmap frame = CamDeviceManager.Instance.grabFrame(idx))
                return frame == null ? double.NaN : measure(frame);
        }

        /// <summary>Bisection (brightness grows with exposure) or a secant search, at most 20 frames.</summary>
        static TAutoExposureResCSharp search(double target, double diff, TCameraExposureParasCSharp limits, TLaserRateParasCSharp laser,
            int idx, Measure measure, bool bisection)
        {
            int old = CamDeviceManager.Instance.cam(idx).exposure;
            double lo = limits.mMinExposureVal, hi = limits.mMaxExposureVal;
            double? found = null;
            double x0 = lo, y0 = measureAt(lo, idx, measure) - target;
            double x1 = hi, y1 = measureAt(hi, idx, measure) - target;
            for (int i = 0; i < 20 && !double.IsNaN(y0) && !double.IsNaN(y1); i++)
            {
                if (Math.Abs(y0) <= diff) { found = x0; break; }
                if (Math.Abs(y1) <= diff) { found = x1; break; }
                double x = bisection || Math.Abs(y1 - y0) < 1e-9 ? (lo + hi) / 2 : x1 - y1 * (x1 - x0) / (y1 - y0);
                x = Math.Max(limits.mMinExposureVal, Math.Min(limits.mMaxExposureVal, x));
                double y = measureAt(x, idx, measure) - target;
                if (y < 0) lo = x; else hi = x;
                x0 = x1; y0 = y1; x1 = x; y1 = y;
            }
            CamDeviceManager.Instance.setExposure(found.HasValue ? (int)found.Value : old, idx);
            return new TAutoExposureResCSharp(found, found.HasValue ? laser.mCurLaserRateVal : (int?)null);
        }

        public static TAutoExposureResCSharp byGlobalMean(TGlobalMeanParasCSharp p, int idx, bool bisection) =>
            search(p.mTargetGlobalMean, p.mDiffOfTarget, p.mCameraExposureParas, p.mLaserRateParas, idx, globalMean, bisection);

        public static TAutoExposureResCSharp byBrightnessPixel(TBrightnessPixelParasCSharp p, int idx, bool bisection) =>
            search(p.mTargetBrightnessPixelCount, p.mDiffOfTarget, p.mCameraExposureParas, p.mLaserRateParas, idx,
                frame => brightPixels(frame, p.mThreshold), bisection);
    }
}
