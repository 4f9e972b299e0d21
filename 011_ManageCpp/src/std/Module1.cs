/*
 * Keeps per-domain state for native code in this module and exposes native algorithms to managed
 * callers. Module1 holds a shared lock object guarded by a depth counter, so each BeginScope must
 * pair with an EndScope: the object is created by the first open scope and cleared when the depth
 * falls back to zero. The exit-list initialisers open such a scope and then set up a 256-byte
 * table of encoded function pointers. Mat, NativeBuffer and NativeDoubleVector only reserve
 * native-sized storage and forward copy and release to Module1 helpers by address. The marshaling
 * classes own unmanaged memory until disposed, and the ManageCpp types are parameter and geometry
 * values plus thin classes that forward calls to Module1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using e;
using msclr.interop;
using ManageCpp;
using System.Diagnostics;

internal unsafe partial class Module1 {
  /// <summary>
  /// Start of the application-domain exit table; _initatexit_app_domain stores the EncodePointer
  /// result here, so it holds the encoded value and not the raw HGlobal address.
  /// </summary>
  [FixedAddressValueType] internal static delegate*<void>* __onexitbegin_app_domain;

  /// <summary>
  /// Next free slot of the app-domain exit table; right after initialisation it equals the begin
  /// pointer, which means the table is empty.
  /// </summary>
  [FixedAddressValueType] internal static delegate*<void>* __onexitend_app_domain;

  /// <summary>
  /// Capacity of the exit table in entries, not bytes: 32 entries of 8-byte pointers fill the 256
  /// bytes allocated.
  /// </summary>
  [FixedAddressValueType] internal static ulong __exit_list_size_app_domain;

  /// <summary>
  /// Raw GCHandle value read by GetGCHandleTarget; null means no handle, and ResetExitHandle sets
  /// it back to null.
  /// </summary>
  [FixedAddressValueType] internal static void* ExitHandle;

  /// <summary>
  /// Count of open scopes on the shared lock object; BeginScope resets it to 0 whenever it creates
  /// a fresh object, then increments it.
  /// </summary>
  [FixedAddressValueType] internal static int LockDepth;

  /// <summary>
  /// Windows API that returns an encoded form of a pointer; both exit-list initialisers store the
  /// encoded address of their new table rather than the address itself.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint="EncodePointer")]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SuppressUnmanagedCodeSecurity]
  [SecurityCritical]
  public static extern void* EncodePointer(void* _Ptr);

  /// <summary>
  /// Rebuilds the GCHandle from the 64-bit value stored at a, frees it, then zeroes that slot so
  /// the caller's storage no longer holds the freed handle.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void FreeGCHandle(pv* a) {
    GCHandle handle = (GCHandle)new IntPtr(*(long*)a);
    handle.Free();
    *(long*)a = 0L;
  }

  /// <summary>
  /// Allocates a normal GCHandle with no target and writes its IntPtr into the 8 bytes at a; the
  /// handle lives until FreeGCHandle is called on the same storage.
  /// </summary>
  [SecuritySafeCritical, DebuggerStepThrough]
  internal static pv* AllocGCHandle(pv* a) {
    *(long*)a = (long)((IntPtr)GCHandle.Alloc((object)null)).ToPointer();
    return a;
  }

  /// <summary>
  /// Returns the GCHandle rebuilt from ExitHandle, boxed; when ExitHandle is null the result is
  /// null instead.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static ValueType GetGCHandleTarget() => ExitHandle != null ? (ValueType)GCHandle.FromIntPtr((IntPtr)ExitHandle) : (ValueType)null;

  /// <summary>
  /// Installs value as the shared lock object; BeginScope passes a new object here when none is
  /// set.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void ResetExitHandle(object value) {
    // ExitHandle is cleared before setLockObject runs.
    ExitHandle = null;
    setLockObject(value);
  }

  /// <summary>
  /// BeginScope, TryEnterLock, TryExitLock and TryBeginScope all branch on this check.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool HasLockObject() => getLockObject() != null;

  /// <summary>
  /// Opens one scope. Example: with no lock object, a new one is installed and LockDepth goes from
  /// 0 to 1; a second call only raises it to 2.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void BeginScope() {
    if (!HasLockObject()) {
      ResetExitHandle((object)new object());
      LockDepth = 0;
    }
    int lockDepth = LockDepth;
    LockDepth = lockDepth + 1;
  }

  /// <summary>
  /// Example: at depth 2 a call leaves depth 1 and does nothing else; the next call reads 1, stores
  /// 0 and clears the lock object.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void EndScope() {
    int lockDepth = LockDepth;
    LockDepth = lockDepth + -1;
    // clearLockObject runs only on the call that takes the depth from 1 to 0; outer calls just
    // decrement. Each EndScope must pair with one BeginScope, or the depth drifts.
    if (lockDepth != 1)
      return;
    clearLockObject();
  }

  /// <summary>
  /// Calls Monitor.Enter directly on the current lock object; TryEnterLock is the variant that
  /// first checks a lock object exists.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void EnterLock() => Monitor.Enter(getLockObject());

  /// <summary>
  /// Monitor.Exit throws SynchronizationLockException unless the calling thread holds the lock on
  /// that same object.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void ExitLock() => Monitor.Exit(getLockObject());

  /// <summary>
  /// Enters the lock only when a lock object exists; a false result means no lock was taken.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryEnterLock() {
    bool flag = false;
    if (HasLockObject()) {
      EnterLock();
      flag = true;
    }
    return flag;
  }

  [SecurityCritical, DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryExitLock() {
    bool flag = false;
    if (HasLockObject()) {
      ExitLock();
      flag = true;
    }
    return flag;
  }

  /// <summary>
  /// The depth is raised by BeginScope before the check, whatever the result.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryBeginScope() {
    BeginScope();
    return HasLockObject();
  }

  /// <summary>
  /// Same as EndScope; pairs with TryBeginScope.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static void CloseScope() => EndScope();

  /// <summary>
  /// Inside a scope, allocates 256 bytes, stores the encoded pointer as both begin and end so the
  /// list starts empty, sets capacity to 32 and returns 1; returns 0 when TryBeginScope reports no
  /// lock object.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static int _initatexit_m() {
    int num = 0;
    if (TryBeginScope()) {
      IntPtr intPtr = Marshal.AllocHGlobal(256);
      __onexitbegin_m = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
      __onexitend_m = __onexitbegin_m;
      __exit_list_size_m = 32UL;
      num = 1;
    }
    return num;
  }

  /// <summary>
  /// Same setup as _initatexit_m for the app-domain fields, except it returns 1 even when
  /// TryBeginScope is false and the fields are left untouched.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static int _initatexit_app_domain() {
    if (TryBeginScope()) {
      IntPtr intPtr = Marshal.AllocHGlobal(256);
      __onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
      __onexitend_app_domain = __onexitbegin_app_domain;
      __exit_list_size_app_domain = 32UL;
    }
    return 1;
  }

  /// <summary>
  /// Passes the address of onModuleExit to _atexit_m.
  /// </summary>
  internal static void RegisterAtExit() => _atexit_m(&onModuleExit);

  /// <summary>
  /// Handle of the module that defines ThisModule; ResolveFunctionPointer resolves metadata tokens
  /// against it.
  /// </summary>
  [DebuggerStepThrough]
  internal static ModuleHandle GetModuleHandle() => typeof(ThisModule).Module.ModuleHandle;

  /// <summary>
  /// Treats the pointer's value, cast to int, as a method metadata token in this module, resolves
  /// it to a method handle and returns that method's native entry point.
  /// </summary>
  [SecurityCritical, DebuggerStepThrough]
  internal static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) => 
    (delegate*<void*>)GetModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
}

namespace std {
  /// <summary>
  /// CopyFrom has an empty body, so a copy leaves target unchanged.
  /// </summary>
  [NativeCppClass]
  internal struct NativeCopyable {
    [SpecialName]
    public static unsafe void CopyFrom(NativeCopyable* target, NativeCopyable* source) {
    }
  }
}

namespace cv {
  /// <summary>
  /// Fixed at 96 bytes by Size; _storage is the only declared field, and Release hands the struct's
  /// address to Module1.releaseMat.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size=96)]
  [NativeCppClass]
  [UnsafeValueType]
  internal struct Mat {
    long _storage;

    [SpecialName]
    public static unsafe void Release(Mat* mat) => Module1.releaseMat(mat);
  }
}

namespace std {
  /// <summary>
  /// Opaque 24-byte native buffer whose copying and destruction go through Module1 helpers by
  /// address.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size=24)]
  [NativeCppClass]
  internal struct NativeBuffer {
    long _storage;

    /// <summary>
    /// A null target makes the assignment a no-op; source is passed on without a null check.
    /// </summary>
    [SpecialName]
    public static unsafe void AssignFrom(NativeBuffer* target, NativeBuffer* source) {
      if (target == null)
        return;
      Module1.copyNativeBuffer(target, source);
    }

    [SpecialName]
    public static unsafe void Destroy(NativeBuffer* buffer) => Module1.destroyNativeBuffer(buffer);
  }
}

namespace cv {
  /// <summary>
  /// 32-byte native vector of doubles; AssignFrom ignores a null target, as NativeBuffer.AssignFrom
  /// does.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size=32)]
  [NativeCppClass]
  [UnsafeValueType]
  internal struct NativeDoubleVector {
    double _storage;

    [SpecialName]
    public static unsafe void AssignFrom(NativeDoubleVector* target, NativeDoubleVector* source) {
      if (target == null)
        return;
      Module1.copyNativeDoubleVector(target, source);
    }
  }
}

namespace msclr.interop {
  /// <summary>
  /// Base of the marshaling helpers; _Needs_Context is one static flag shared by all of them and
  /// starts true.
  /// </summary>
  internal class context_node_base {
    public context_node_base() {
    }

    public static bool _Needs_Context = true;
  }
}

namespace msclr.interop {
  /// <summary>
  /// Owns a native pointer released through freeNativeMemory; after Dispose, _ptr is null.
  /// </summary>
  internal class NativeHandleWrapper : context_node_base, IDisposable {
    unsafe sbyte* _ptr;

    unsafe void DestroyHandle() {
      Module1.freeNativeMemory((void*) this._ptr);
      // Keeps this object reachable until after freeNativeMemory returns, so finalization cannot
      // run during the native call.
      GC.KeepAlive(this);
    }

    unsafe void FinalizeHandle() {
      Module1.freeNativeMemory((void*) this._ptr);
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      // Both paths release _ptr through freeNativeMemory.
      if (disposing) {
        Module1.freeNativeMemory((void*) this._ptr);
        GC.KeepAlive(this);
      }
      else {
        this.FinalizeHandle();
      }
      // Nulling after release leaves the wrapper without a reference to freed memory.
      this._ptr = null;
    }

    /// <summary>
    /// Dispose(true) frees _ptr; SuppressFinalize then tells the runtime not to finalize this
    /// object.
    /// </summary>
    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

namespace msclr.interop {
  /// <summary>
  /// Owns a UTF-16 copy of a managed string in HGlobal memory; the pointer written to _to_object is
  /// valid only until FreeString runs.
  /// </summary>
  internal class UnmanagedUnicodeString : context_node_base, IDisposable {
    nint _ip;

    public unsafe UnmanagedUnicodeString(char** _to_object, string _from_object) {
      // StringToHGlobalUni copies the characters plus a terminating null; this object frees that
      // block through FreeHGlobal.
      IntPtr uniAnsi = Marshal.StringToHGlobalUni(_from_object);
      this._ip = uniAnsi;
      *(long*)_to_object = (long)((IntPtr)this._ip).ToPointer();
    }

    void DestroyString() => this.FreeString();

    /// <summary>
    /// Frees only a non-zero handle and then zeroes it, so a second call does nothing.
    /// </summary>
    void FreeString() {
      if (!(this._ip != IntPtr.Zero))
        return;
      Marshal.FreeHGlobal(this._ip);
      this._ip = IntPtr.Zero;
    }

    /// <summary>
    /// Both branches free the string, so disposing and finalizing end the same way.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      if (disposing) {
        this.FreeString();
      }
      else {
        this.FreeString();
      }
    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

namespace msclr.interop {
  /// <summary>
  /// Ties objects' lifetimes to the context: disposing it disposes each IDisposable entry in list
  /// order and skips the rest.
  /// </summary>
  internal class marshal_context : IDisposable {
    internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

    /// <summary>
    /// The list is not emptied, so a second Dispose calls Dispose on every entry again; for
    /// UnmanagedUnicodeString that second call does nothing.
    /// </summary>
    void CleanUp() {
      foreach (object obj in this._clean_up_list) {
        IDisposable disposable = obj as IDisposable;
        if (disposable != null)
          disposable.Dispose();
      }
    }

    /// <summary>
    /// Only the disposing path cleans up; with false nothing is released.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      if (disposing) {
        this.CleanUp();
      }
    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Holds no state of its own: each call fetches the test object from Module1.AlgorithmTest() and
  /// forwards to it, and Dispose releases nothing.
  /// </summary>
  public class TAlgorithmTestThread : IDisposable {
    void Destroy() {
    }

    /// <summary>
    /// KeepAlive holds this wrapper reachable until the native read has returned.
    /// </summary>
    public unsafe int getCurrentProcessingImgNumber() {
      int processingImgNumber = Module1.getProcessingImgNumber(Module1.AlgorithmTest());
      GC.KeepAlive(this);
      return processingImgNumber;
    }

    public unsafe void setAlgorithmTestPause([MarshalAs(UnmanagedType.U1)] bool isPause) => 
        Module1.setAlgorithmTestPause(Module1.AlgorithmTest(), isPause);

    public unsafe void setAddNoiseFlag(int aType, [MarshalAs(UnmanagedType.U1)] bool isAdd) => 
        Module1.setAddNoiseFlag(Module1.AlgorithmTest(), aType, isAdd);

    /// <summary>
    /// Forwards aImgDir to begin on the object returned by Module1.AlgorithmTest().
    /// </summary>
    public void beginAlgorithmTest(string aImgDir) => Module1.AlgorithmTest().begin(aImgDir);

    public void addingNoiseToImg(string aImgDir) => Module1.AlgorithmTest().addNoise(aImgDir);

    public unsafe int getCurrentAddingNoiseImgNumber() {
      int addingNoiseImgNumber = Module1.getAddingNoiseImgNumber(Module1.AlgorithmTest());
      GC.KeepAlive(this);
      return addingNoiseImgNumber;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Exposure range; the constructor takes the maximum before the minimum.
  /// </summary>
  public struct TCameraExposureParasCSharp {
    public double mMaxExposureVal;
    public double mMinExposureVal;

    public TCameraExposureParasCSharp(double aMaxExposureVal, double aMinExposureVal) {
      this.mMaxExposureVal = aMaxExposureVal;
      this.mMinExposureVal = aMinExposureVal;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Laser rate as current, maximum and minimum, in that constructor order.
  /// </summary>
  public struct TLaserRateParasCSharp {
    public int mCurLaserRateVal;
    public int mMaxLaserRateVal;
    public int mMinLaserRateVal;

    public TLaserRateParasCSharp(int aCurLaserRateVal, int aMaxLaserRateVal, int aMinLaserRateVal) {
      this.mCurLaserRateVal = aCurLaserRateVal;
      this.mMaxLaserRateVal = aMaxLaserRateVal;
      this.mMinLaserRateVal = aMinLaserRateVal;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Parameters for auto exposure by global mean: a target value, an allowed difference from it,
  /// and nested camera exposure and laser rate values.
  /// </summary>
  public struct TGlobalMeanParasCSharp {
    public double mTargetGlobalMean;
    public double mDiffOfTarget;
    public TCameraExposureParasCSharp mCameraExposureParas;
    public TLaserRateParasCSharp mLaserRateParas;

    public TGlobalMeanParasCSharp(
      double aTargetGlobalMean,
      double aDiffOfTarget,
      TCameraExposureParasCSharp aCameraExposureParas,
      TLaserRateParasCSharp aLaserRateParas) {
      this.mTargetGlobalMean = aTargetGlobalMean;
      this.mDiffOfTarget = aDiffOfTarget;
      this.mCameraExposureParas = aCameraExposureParas;
      this.mLaserRateParas = aLaserRateParas;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Same shape as TGlobalMeanParasCSharp, but with an integer target and difference for a
  /// bright-pixel count plus a threshold.
  /// </summary>
  public struct TBrightnessPixelParasCSharp {
    public int mTargetBrightnessPixelCount;
    public int mDiffOfTarget;
    public int mThreshold;
    public TCameraExposureParasCSharp mCameraExposureParas;
    public TLaserRateParasCSharp mLaserRateParas;

    public TBrightnessPixelParasCSharp(
      int aTargetBrightnessPixelCount,
      int aDiffOfTarget,
      int aThreshold,
      TCameraExposureParasCSharp aCameraExposureParas,
      TLaserRateParasCSharp aLaserRateParas) {
      this.mTargetBrightnessPixelCount = aTargetBrightnessPixelCount;
      this.mDiffOfTarget = aDiffOfTarget;
      this.mThreshold = aThreshold;
      this.mCameraExposureParas = aCameraExposureParas;
      this.mLaserRateParas = aLaserRateParas;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Both results are nullable, so either can be absent; a default instance has both null.
  /// </summary>
  public struct TAutoExposureResCSharp {
    public double? mExposureTimeRes;
    public int? mLaserRateRes;

    public TAutoExposureResCSharp(double? aExposureTimeRes, int? aLaserRateRes) {
      this.mExposureTimeRes = aExposureTimeRes;
      this.mLaserRateRes = aLaserRateRes;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Four entry points over two Module1 routines: the last argument is true for the Dichotomy
  /// variants and false for the Nonlinear ones, and aRobotIdx is passed through unchanged.
  /// </summary>
  public class TAutoExposure {
    public static TAutoExposureResCSharp doAutoExposureByGlobalMeanAndDichotomy(TGlobalMeanParasCSharp aParas, int aRobotIdx) =>
        Module1.autoExposureByGlobalMean(aParas, aRobotIdx, true);

    public static TAutoExposureResCSharp doAutoExposureByGlobalMeanAndNonlinear(TGlobalMeanParasCSharp aParas, int aRobotIdx) =>
        Module1.autoExposureByGlobalMean(aParas, aRobotIdx, false);

    public static TAutoExposureResCSharp doAutoExposureByBrightnessPixelAndDichotomy(TBrightnessPixelParasCSharp aParas, int aRobotIdx) =>
        Module1.autoExposureByBrightnessPixel(aParas, aRobotIdx, true);

    public static TAutoExposureResCSharp doAutoExposureByBrightnessPixelAndNonlinear(TBrightnessPixelParasCSharp aParas, int aRobotIdx) =>
        Module1.autoExposureByBrightnessPixel(aParas, aRobotIdx, false);
  }
}

namespace msclr {
  internal struct _detail_class {
    public static string _safe_true = _detail_class.dummy_struct.dummy_string;
    /// <summary>
    /// Null, whereas _safe_true takes dummy_struct.dummy_string.
    /// </summary>
    public static string _safe_false = (string) null;

    public struct dummy_struct {
      public static readonly string dummy_string = "";
    }
  }
}

namespace ManageCpp {
  public struct Point3D {
    public double x;
    public double y;
    public double z;

    public Point3D(double aX, double aY, double aZ) {
      this.x = aX;
      this.y = aY;
      this.z = aZ;
    }

    /// <summary>
    /// Euclidean distance. Example: (0,0,0) and (3,4,0) give sqrt(16 + 9 + 0) = 5.
    /// </summary>
    public static double distance(Point3D pt1, Point3D pt2) => 
        Math.Sqrt(Math.Pow(pt1.y - pt2.y, 2.0) + Math.Pow(pt1.x - pt2.x, 2.0) + 
      Math.Pow(pt1.z - pt2.z, 2.0));
  }
}

namespace ManageCpp {
  public struct Point4D {
    public double x;
    public double y;
    public double z;
    public double d;

    public Point4D(double aX, double aY, double aZ, double aD) {
      this.x = aX;
      this.y = aY;
      this.z = aZ;
      this.d = aD;
    }

    /// <summary>
    /// Unlike distance, the dot product includes d.
    /// </summary>
    public static double dot(Point4D aPt1, Point4D aPt2) => 
        (double) aPt1.y * (double) aPt2.y + (double) aPt1.x * (double) aPt2.x + (double) aPt1.z * (double) aPt2.z + (double) aPt1.d * (double) aPt2.d;

    /// <summary>
    /// Only x, y and z are used; d plays no part in the distance.
    /// </summary>
    public static double distance(Point4D pt1, Point4D pt2) => 
        Math.Sqrt(Math.Pow(pt1.y - pt2.y, 2.0) + Math.Pow(pt1.x - pt2.x, 2.0) + 
      Math.Pow(pt1.z - pt2.z, 2.0));
  }
}

namespace ManageCpp {
  public struct Point6D {
    public double x;
    public double y;
    public double z;
    public double rx;
    public double ry;
    public double rz;

    public Point6D(double aX, double aY, double aZ, double aRx, double aRy, double aRz) {
      this.x = aX;
      this.y = aY;
      this.z = aZ;
      this.rx = aRx;
      this.ry = aRy;
      this.rz = aRz;
    }

    /// <summary>
    /// Fills the caller's TPoint6D at a with all six values through fillTPoint6D and returns the
    /// same pointer; the caller owns that storage.
    /// </summary>
    public unsafe bcc.TPoint6D* convert2TPoint6d(bcc.TPoint6D* a) {
      Module1.fillTPoint6D(a, this.x, this.y, this.z, this.rx, this.ry, this.rz);
      return a;
    }

    /// <summary>
    /// Uses only x, y and z; rx, ry and rz do not affect the distance.
    /// </summary>
    public static double distance(Point6D pt1, Point6D pt2) => 
        Math.Sqrt(Math.Pow(pt1.y - pt2.y, 2.0) + Math.Pow(pt1.x - pt2.x, 2.0) + 
      Math.Pow(pt1.z - pt2.z, 2.0));
  }
}

namespace ManageCpp {
  /// <summary>
  /// Three xyz triples stored flat in constructor order: x/y/z, then x1/y1/z1, then x2/y2/z2.
  /// </summary>
  public struct Point9D {
    public double x;
    public double y;
    public double z;
    public double x1;
    public double y1;
    public double z1;
    public double x2;
    public double y2;
    public double z2;

    public Point9D(
      double aX,
      double aY,
      double aZ,
      double aX1,
      double aY1,
      double aZ1,
      double aX2,
      double aY2,
      double aZ2) {
      this.x = aX;
      this.y = aY;
      this.z = aZ;
      this.x1 = aX1;
      this.y1 = aY1;
      this.z1 = aZ1;
      this.x2 = aX2;
      this.y2 = aY2;
      this.z2 = aZ2;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Keeps the matrix twice, as rows and as columns; the constructor fills the columns as the
  /// transpose of the rows, so colB.z is aRowC.y. Assigning a row field later leaves the columns
  /// unchanged.
  /// </summary>
  public struct Matrix4D {
    public Point4D colA;
    public Point4D colB;
    public Point4D colC;
    public Point4D colD;
    public Point4D rowA;
    public Point4D rowB;
    public Point4D rowC;
    public Point4D rowD;

    public Matrix4D(Point4D aRowA, Point4D aRowB, Point4D aRowC, Point4D aRowD) {
      this.rowA = aRowA;
      this.rowB = aRowB;
      this.rowC = aRowC;
      this.rowD = aRowD;
      this.colA.x = aRowA.x;
      this.colA.y = aRowB.x;
      this.colA.z = aRowC.x;
      this.colA.d = aRowD.x;
      this.colB.x = aRowA.y;
      this.colB.y = aRowB.y;
      this.colB.z = aRowC.y;
      this.colB.d = aRowD.y;
      this.colC.x = aRowA.z;
      this.colC.y = aRowB.z;
      this.colC.z = aRowC.z;
      this.colC.d = aRowD.z;
      this.colD.x = aRowA.d;
      this.colD.y = aRowB.d;
      this.colD.z = aRowC.d;
      this.colD.d = aRowD.d;
    }

    /// <summary>
    /// Multiplies the matrix by aPt as a column vector using the rows only: each result component
    /// is one row dotted with aPt. Example: identity rows return aPt unchanged, and a default
    /// matrix returns all zeros.
    /// </summary>
    public static Point4D dotPt(Matrix4D aMatrix, Point4D aPt) {
      Point4D point4D1 = default(Point4D);
      point4D1.x = Point4D.dot(aPt, aMatrix.rowA);
      point4D1.y = Point4D.dot(aPt, aMatrix.rowB);
      point4D1.z = Point4D.dot(aPt, aMatrix.rowC);
      point4D1.d = Point4D.dot(aPt, aMatrix.rowD);
      return point4D1;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Four 3D points A to D, stored as given.
  /// </summary>
  public struct TGrooveSection {
    public Point3D A;
    public Point3D B;
    public Point3D C;
    public Point3D D;

    public TGrooveSection(Point3D aA, Point3D aB, Point3D aC, Point3D aD) {
      this.A = aA;
      this.B = aB;
      this.C = aC;
      this.D = aD;
    }
  }
}

namespace ManageCpp {
  /// <summary>
  /// Plain container; the constructor copies each argument into the field in the same position,
  /// with Min, Best and Max values for stadia distance and view width.
  /// </summary>
  public struct TWeldTrackMechanicalContext {
    public double DX;
    public double DY;
    public double DZ;
    public double WX;
    public double WY;
    public double WZ;
    public double CameraToLaser;
    public double BestStadiaDis;
    public double MinStadiaDis;
    public double MaxStadiaDis;
    public double BestViewWidth;
    public double MinViewWidth;
    public double MaxViewWidth;

    public TWeldTrackMechanicalContext(
      double aDX,
      double aDY,
      double aDZ,
      double aWX,
      double aWY,
      double aWZ,
      double aCameraToLaser,
      double aBestStadiaDis,
      double aMinStadiaDis,
      double aMaxStadiaDis,
      double aBestViewWidth,
      double aMinViewWidth,
      double aMaxViewWidth) {
      this.DX = aDX;
      this.DY = aDY;
      this.DZ = aDZ;
      this.WX = aWX;
      this.WY = aWY;
      this.WZ = aWZ;
      this.CameraToLaser = aCameraToLaser;
      this.BestStadiaDis = aBestStadiaDis;
      this.MinStadiaDis = aMinStadiaDis;
      this.MaxStadiaDis = aMaxStadiaDis;
      this.BestViewWidth = aBestViewWidth;
      this.MinViewWidth = aMinViewWidth;
      this.MaxViewWidth = aMaxViewWidth;
    }
  }
}
