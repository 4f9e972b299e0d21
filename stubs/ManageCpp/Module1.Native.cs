// Stand-in for the native half of the mixed-mode ManageCpp assembly: the C++ functions that the
// decompiled Module1 thunks call (CRT exit list, native object helpers, the singletons of the
// vision core), and the native types pv, ThisModule, NativeRef, std.NativeHandle, bcc.TPoint6D.
// The singletons are the plain managed stand-ins in this folder.
using System;
using System.Runtime.InteropServices;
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
    internal static delegate*<void>* atz;
    internal static delegate*<void>* aud;
    internal static ulong aua;
    // Native module state word written by TVisionSystem's constructor.
    internal static int* aum = (int*)Marshal.AllocHGlobal(sizeof(int));

    static object lockObject;
    static readonly System.Collections.Generic.List<IntPtr> exitList = new System.Collections.Generic.List<IntPtr>();

    internal static void cca(object value) => lockObject = value;
    internal static object ccb() => lockObject;
    internal static void ccc() => lockObject = null;
    internal static void ccn() {
    }
    internal static int _atexit_m(delegate*<void> func) {
        lock (exitList)
            exitList.Add((IntPtr)func);
        return 0;
    }

    // Native object helpers: releases and copies of opaque blocks. Managed memory holds nothing
    // to free; copies copy the block bytes.
    internal static void ccs(cv.Mat* mat) => *mat = default(cv.Mat);
    internal static void bcs(std.NativeBuffer* target, std.NativeBuffer* source) => *target = *source;
    internal static void awv(std.NativeBuffer* buffer) => *buffer = default(std.NativeBuffer);
    internal static void ayl(cv.NativeDoubleVector* target, cv.NativeDoubleVector* source) => *target = *source;
    internal static void cdi(void* ptr) {
    }
    internal static void cdu(bcc.TPoint6D* target, double x, double y, double z, double rx, double ry, double rz) {
        target->x = x; target->y = y; target->z = z;
        target->rx = rx; target->ry = ry; target->rz = rz;
    }
    internal static void dnl(std.NativeBlock24* target, std.NativeBlock24* source) => *target = *source;
    internal static void bjf(std.NativeBlock24* block) => *block = default(std.NativeBlock24);
    internal static void byl(NativeRef* obj) => *obj = default(NativeRef);
    internal static void byk(std.NativeHandle* handle) => *handle = default(std.NativeHandle);

    // Singletons of the vision core.
    internal static AlgorithmTestRunner AlgorithmTest() => AlgorithmTestRunner.Instance;
    internal static CamDeviceManager CamDeviceManager() => ManageCpp.Native.CamDeviceManager.Instance;
    internal static ModelDataLibrary ModelLibrary() => ModelDataLibrary.Instance;
    internal static TimeStampCorrection getTimeStampCorrectionSystem() => TimeStampCorrection.Instance;

    internal static int cdb(AlgorithmTestRunner test) => test.ProcessingImgNumber;
    internal static void cdc(AlgorithmTestRunner test, bool isPause) => test.IsPaused = isPause;
    internal static void cdd(AlgorithmTestRunner test, int aType, bool isAdd) => test.setAddNoiseFlag(aType, isAdd);
    internal static int cdf(AlgorithmTestRunner test) => test.AddingNoiseImgNumber;

    internal static void cpr(CamDeviceManager manager) => manager.destroyAll();
    internal static bool isCamDeviceCreated(int robotIdx) => ManageCpp.Native.CamDeviceManager.Instance.isCreated(robotIdx);

    internal static void csh(ModelDataLibrary library) => library.save();
    internal static void csg(ModelDataLibrary library, int modelId) => library.CurrentModelId = modelId;
    internal static int csc(ModelDataLibrary library) => library.CurrentModelId;
    internal static bool csk(ModelDataLibrary library) => library.rebuild();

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
