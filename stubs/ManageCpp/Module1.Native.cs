// Stand-in for the native half of the mixed-mode ManageCpp assembly: the C++ functions that the
// decompiled Module1 thunks call (CRT exit list, native object helpers, the singletons of the
// vision core), and the native types pv, ThisModule, NativeRef, std.NativeHandle, bcc.TPoint6D.
// The singletons are the plain managed stand-ins in this folder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ManageCpp;
using ManageCpp.Native;

internal struct pv {
    long value;
}

internal sealed class ThisModule {
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct NativeRef {
    long storage;
}

namespace std {
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct NativeHandle {
        long storage;
    }
}

namespace bcc {
    public struct TPoint6D {
        public double x, y, z, rx, ry, rz;
    }
}

internal unsafe partial class Module1 {
    // CRT exit list of the module: begin/end of the encoded list, its capacity.
    internal static delegate*<void>* __onexitbegin_m;
    internal static delegate*<void>* __onexitend_m;
    internal static ulong __exit_list_size_m;
    // Native module state word written by TVisionSystem's constructor.
    internal static int* nativeModuleState = (int*)Marshal.AllocHGlobal(sizeof(int));

    static object lockObject;
    static readonly System.Collections.Generic.List<IntPtr> exitList = new System.Collections.Generic.List<IntPtr>();

    internal static void setLockObject(object value) => lockObject = value;
    internal static object getLockObject() => lockObject;
    internal static void clearLockObject() => lockObject = null;
    /// <summary>
    /// The body is empty, so nothing added with _atexit_m ever runs in this stub, unlike the C
    /// runtime, which calls each registered exit function when the module unloads.
    /// </summary>
    internal static void onModuleExit() {
    }
    /// <summary>
    /// This only appends the pointer to exitList and always returns 0. The __onexitbegin_m and
    /// __onexitend_m list stays untouched, and nothing calls the stored functions afterwards. In
    /// the C runtime, by contrast, the function registered here is called at module exit.
    /// </summary>
    internal static int _atexit_m(delegate*<void> func) {
        lock (exitList)
            exitList.Add((IntPtr)func);
        return 0;
    }

    // Native object helpers: releases and copies of opaque blocks. Managed memory holds nothing
    // to free; copies copy the block bytes.
    internal static void releaseMat(cv.Mat* mat) => *mat = default(cv.Mat);
    internal static void copyNativeBuffer(std.NativeBuffer* target, std.NativeBuffer* source) => *target = *source;
    internal static void destroyNativeBuffer(std.NativeBuffer* buffer) => *buffer = default(std.NativeBuffer);
    internal static void copyNativeDoubleVector(cv.NativeDoubleVector* target, cv.NativeDoubleVector* source) => *target = *source;
    internal static void freeNativeMemory(void* ptr) {
    }
    internal static void fillTPoint6D(bcc.TPoint6D* target, double x, double y, double z, double rx, double ry, double rz) {
        target->x = x; target->y = y; target->z = z;
        target->rx = rx; target->ry = ry; target->rz = rz;
    }
    internal static void copyNativeBlock24(std.NativeBlock24* target, std.NativeBlock24* source) => *target = *source;
    internal static void releaseNativeBlock24(std.NativeBlock24* block) => *block = default(std.NativeBlock24);
    internal static void destroyNativeRef(NativeRef* obj) => *obj = default(NativeRef);
    internal static void destroyNativeHandle(std.NativeHandle* handle) => *handle = default(std.NativeHandle);

    // Singletons of the vision core.
    internal static AlgorithmTestRunner AlgorithmTest() => AlgorithmTestRunner.Instance;
    internal static CamDeviceManager CamDeviceManager() => ManageCpp.Native.CamDeviceManager.Instance;
    internal static ModelDataLibrary ModelLibrary() => ModelDataLibrary.Instance;
    internal static TimeStampCorrection getTimeStampCorrectionSystem() => TimeStampCorrection.Instance;
    internal static LaserBox LaserBox() => ManageCpp.Native.LaserBox.Instance;
    internal static CloudSystem CloudSystem() => ManageCpp.Native.CloudSystem.Instance;
    internal static CalibrationStore Calibration() => CalibrationStore.Instance;
    internal static RoughLocator RoughLocator() => ManageCpp.Native.RoughLocator.Instance;

    internal static string getCurTime(int format) => ManageCpp.Native.CloudSystem.timeText(format);

    internal static THandEyeMatrixTypeRef handEyeTypeOf(TStadiaMode mode) => CalibrationStore.typeOf(mode);

    /// <summary>Hand-eye state per range; the intrinsics count as calibrated once the device parameters are valid.</summary>
    internal static TCaliMatStatuRef getCurCaliStatu(int robotIdx) {
        bool intrinsic = CamDeviceManager().getCurDeviceParams(TStadiaMode.eLowStadia, robotIdx).mParamValid;
        return new TCaliMatStatuRef {
            mNormalHandEyeCaliMatStatu = Calibration().isHandEyeSet(THandEyeMatrixTypeRef.eHandEyeMatrix, robotIdx),
            mHighHandEyeCaliMatStatu = Calibration().isHandEyeSet(THandEyeMatrixTypeRef.eHighStadiaHandEye, robotIdx),
            mNormalCamIntrinsicMatStatu = intrinsic,
            mHighCamIntrinsicMatStatu = intrinsic && CamDeviceManager().getCurDeviceParams(TStadiaMode.eHighStadia, robotIdx).mParamValid
        };
    }

    // Status each device publishes for the robot controller.
    internal static readonly Dictionary<int, TShareMMStatus> publishedStatus = new Dictionary<int, TShareMMStatus>();
    internal static void setWeldTrackStatus(TShareMMStatus status, int robotIdx) {
        lock (publishedStatus)
            publishedStatus[robotIdx] = status;
    }

    internal static void writePose(Point6D pose, double* x, double* y, double* z, double* rx, double* ry, double* rz) {
        *x = pose.x; *y = pose.y; *z = pose.z;
        *rx = pose.rx; *ry = pose.ry; *rz = pose.rz;
    }

    /// <summary>Writes the point, or zeros when there is none; the result says whether there was one.</summary>
    internal static bool writePoint(Point3D? point, double* x, double* y, double* z) {
        Point3D p = point ?? new Point3D();
        *x = p.x; *y = p.y; *z = p.z;
        return point.HasValue;
    }

    internal static void addCalCoordinate(double* camX, double* camY, double* camZ, double* robX, double* robY, double* robZ,
        double* robRx, double* robRy, double* robRz, double* exposure, double* dutyCycle, double* frequency,
        double* shutter, double* other1, double* other2, int robotIdx) {
        CalibrationStore.CaliRecord rec = Calibration().addCalCoordinate(robotIdx) ?? new CalibrationStore.CaliRecord();
        writePoint(rec.cam, camX, camY, camZ);
        writePose(rec.robot, robX, robY, robZ, robRx, robRy, robRz);
        *exposure = rec.exposure; *dutyCycle = rec.dutyCycle; *frequency = rec.frequency;
        *shutter = rec.exposure; *other1 = 0; *other2 = 0;
    }

    internal static int getCalCoordinate(int idx, double* camX, double* camY, double* camZ, double* robX, double* robY, double* robZ,
        double* robRx, double* robRy, double* robRz, int robotIdx) {
        CalibrationStore.CaliRecord rec = Calibration().record(idx, robotIdx) ?? new CalibrationStore.CaliRecord();
        writePoint(rec.cam, camX, camY, camZ);
        writePose(rec.robot, robX, robY, robZ, robRx, robRy, robRz);
        return Calibration().recordCount(robotIdx);
    }

    /// <summary>AX=B: the mark sits where the flange was when the torch touched it.</summary>
    internal static bool calcHandEyeMatrixKnownMark(List<Point3D> cams, List<Point6D> flanges, Point6D markPose, int robotIdx) {
        Matrix x = CalibrationStore.solveKnownMark(cams, flanges, new Point3D(markPose.x, markPose.y, markPose.z), out _);
        return x != null && Calibration().setHandEyeMatrix(x.toList(), THandEyeMatrixTypeRef.eAXBHandEye, robotIdx);
    }

    internal static bool calcHandEyeMatrixUnknownMark(List<Point3D> cams, List<Point6D> flanges, int robotIdx) {
        Matrix x = CalibrationStore.solveUnknownMark(cams, flanges, out _);
        return x != null && Calibration().setHandEyeMatrix(x.toList(), THandEyeMatrixTypeRef.eHandEyeMatrix, robotIdx);
    }

    /// <summary>
    /// The pyramid's top is the given point; its base corners are the corners of the stripe the
    /// camera sees now. The find is kept as an AX=XB record.
    /// </summary>
    internal static TTriangularPyramidResRef detectTriangularPyramid(int robotIdx, Point3D top) {
        TDetectRes det = CamDeviceManager().getCurDetectRes(robotIdx, true);
        var corners = det.mMultiPtsWeld.Cast<System.Drawing.PointF>().Select(p => CamDeviceManager().img2Camera(p.X, p.Y, robotIdx)).ToList();
        var res = new TTriangularPyramidResRef { mTopPt = top };
        if (corners.Count < 3)
            return res;
        res.mHaveRes = true;
        res.mBottomPt1 = corners[0];
        res.mBottomPt2 = corners[1];
        res.mBottomPt3 = corners[2];
        Calibration().addAXXB(new TAXXBCaliDataRef {
            mCamPos = top,
            mMcsPos = det.robotMcsPos,
            mWcsPos = Calibration().markPosition(det.robotMcsPos, top, THandEyeMatrixTypeRef.eHandEyeMatrix, robotIdx)
        }, robotIdx);
        return res;
    }

    /// <summary>The highest point of a saved calibration cloud, taken as the mark seen in it.</summary>
    internal static void debugCaliDataDetect(string file, Point3D topTcpPos) {
        var pts = System.IO.Directory.Exists(file)
            ? System.IO.Directory.GetFiles(file, "*-cloudCam.pcd").SelectMany(ManageCpp.Native.CloudSystem.readPoints).ToList()
            : ManageCpp.Native.CloudSystem.readPoints(file);
        if (pts.Count == 0)
            return;
        Point3D top = pts.OrderByDescending(p => p.z).First();
        Calibration().addAXXB(new TAXXBCaliDataRef { mCamPos = top, mWcsPos = topTcpPos }, 0);
    }

    internal static TAutoExposureResCSharp autoExposureByGlobalMean(TGlobalMeanParasCSharp paras, int robotIdx, bool bisection) =>
        AutoExposure.byGlobalMean(paras, robotIdx, bisection);

    internal static TAutoExposureResCSharp autoExposureByBrightnessPixel(TBrightnessPixelParasCSharp paras, int robotIdx, bool bisection) =>
        AutoExposure.byBrightnessPixel(paras, robotIdx, bisection);

    /// <summary>
    /// Fits a 3-D line: of up to 300 point pairs, the line through the pair with the most points
    /// within the threshold is kept, then refitted through those points (centroid and main
    /// direction by power iteration); the ends are the extreme projections. False with fewer than
    /// two points on the line.
    /// </summary>
    internal static bool fitLine3D(List<Point3D> points, double threshold, Point3D* start, Point3D* end) {
        if (points.Count < 2)
            return false;
        Func<Point3D, Point3D, Point3D, double> offLine = (p, a, b) => {
            double[] d = { b.x - a.x, b.y - a.y, b.z - a.z };
            double n = Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
            if (n < 1e-12)
                return Point3D.distance(p, a);
            double t = ((p.x - a.x) * d[0] + (p.y - a.y) * d[1] + (p.z - a.z) * d[2]) / n;
            return Point3D.distance(p, new Point3D(a.x + t * d[0] / n, a.y + t * d[1] / n, a.z + t * d[2] / n));
        };
        var random = new Random(0);
        List<Point3D> inliers = null;
        for (int k = 0; k < 300; k++) {
            Point3D a = points[random.Next(points.Count)], b = points[random.Next(points.Count)];
            if (Point3D.distance(a, b) < 1e-9)
                continue;
            var near = points.Where(p => offLine(p, a, b) <= threshold).ToList();
            if (inliers == null || near.Count > inliers.Count)
                inliers = near;
        }
        if (inliers == null || inliers.Count < 2)
            return false;
        var c = new Point3D(inliers.Average(p => p.x), inliers.Average(p => p.y), inliers.Average(p => p.z));
        double[,] cov = new double[3, 3];
        foreach (var p in inliers) {
            double[] d = { p.x - c.x, p.y - c.y, p.z - c.z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    cov[i, j] += d[i] * d[j];
        }
        double[] v = { 1, 0.5, 0.25 };
        for (int it = 0; it < 100; it++) {
            double[] w = new double[3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    w[i] += cov[i, j] * v[j];
            double n = Math.Sqrt(w[0] * w[0] + w[1] * w[1] + w[2] * w[2]);
            if (n < 1e-12)
                return false;
            v = new[] { w[0] / n, w[1] / n, w[2] / n };
        }
        Func<Point3D, double> along = p => (p.x - c.x) * v[0] + (p.y - c.y) * v[1] + (p.z - c.z) * v[2];
        double tMin = inliers.Min(along), tMax = inliers.Max(along);
        *start = new Point3D(c.x + tMin * v[0], c.y + tMin * v[1], c.z + tMin * v[2]);
        *end = new Point3D(c.x + tMax * v[0], c.y + tMax * v[1], c.z + tMax * v[2]);
        return true;
    }

    internal static int getProcessingImgNumber(AlgorithmTestRunner test) => test.ProcessingImgNumber;
    internal static void setAlgorithmTestPause(AlgorithmTestRunner test, bool isPause) => test.IsPaused = isPause;
    internal static void setAddNoiseFlag(AlgorithmTestRunner test, int aType, bool isAdd) => test.setAddNoiseFlag(aType, isAdd);
    internal static int getAddingNoiseImgNumber(AlgorithmTestRunner test) => test.AddingNoiseImgNumber;

    internal static void destroyAllCamDevices(CamDeviceManager manager) => manager.destroyAll();
    internal static bool isCamDeviceCreated(int robotIdx) => ManageCpp.Native.CamDeviceManager.Instance.isCreated(robotIdx);

    internal static void saveModelLibrary(ModelDataLibrary library) => library.save();
    internal static void setCurrentModelId(ModelDataLibrary library, int modelId) => library.CurrentModelId = modelId;
    internal static int getCurrentModelId(ModelDataLibrary library) => library.CurrentModelId;
    internal static bool rebuildModelLibrary(ModelDataLibrary library) => library.rebuild();

    internal static bool startScanData(TimeStampCorrection system, bool isValidation) => system.startScan(isValidation);
    internal static bool endScanOneCorrectionData(TimeStampCorrection system, float speed, bool isSpeedValid) => system.endScan(speed, isSpeedValid);
    internal static bool getCorrectedError(TimeStampCorrection system, double* meanError) {
        double? error = system.getCorrectedError();
        if (error == null)
            return false;
        *meanError = error.Value;
        return true;
    }
}
