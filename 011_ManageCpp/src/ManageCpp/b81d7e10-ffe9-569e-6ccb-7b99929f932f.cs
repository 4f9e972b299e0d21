/*
 * Wraps time-stamp correction and automatic hand-eye calibration calls, and defines the parameter
 * and result objects used with point-cloud detection. TTimeStampCorrectionSystemRef is static:
 * every call fetches the correction system or the camera device manager from Module1 and forwards
 * to it. TAutoCaliSystem keeps no state and forwards each call with a robot index to Module1 or
 * Module1.Calibration(), picking a hand-eye matrix type per method. The remaining classes are
 * public-field bundles. Their constructors and reset methods set defaults, and several reset
 * methods restore only some fields, leaving the rest as they were.
 */
using ManageCpp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ManageCpp
{
    /// <summary>
    /// Holds no instance state; the public constructor exists, but every member is static and
    /// fetches the shared objects from Module1 on each call.
    /// </summary>
    public class TTimeStampCorrectionSystemRef
    {
        public TTimeStampCorrectionSystemRef()
        {
        }

        /// <summary>
        /// Correction and validation scans start through the same Module1.startScanData call; the
        /// false passed here is the only difference from startScanValidationData, which passes
        /// true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool startScanOneCorrectionData()
        {
            return Module1.startScanData(Module1.getTimeStampCorrectionSystem(), false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool endScanOneCorrectionData(float aSpeed, [MarshalAs(UnmanagedType.U1)] bool aIsSpeedValid)
        {
            // The speed and its validity flag are passed on unchanged; no range check is made on
            // aSpeed here.
            return Module1.endScanOneCorrectionData(Module1.getTimeStampCorrectionSystem(), aSpeed, aIsSpeedValid);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool startScanValidationData()
        {
            return Module1.startScanData(Module1.getTimeStampCorrectionSystem(), true);
        }

        /// <summary>
        /// aValidationMeanError must point at a writable double, and the caller needs an unsafe
        /// context; the pointer goes straight to Module1.getCorrectedError and the bool result
        /// comes back as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool getCorrectedError(double* aValidationMeanError)
        {
            return Module1.getCorrectedError(Module1.getTimeStampCorrectionSystem(), aValidationMeanError);
        }

        /// <summary>
        /// Starts a correction on the mark at aPos, scanned along aHeadDir by robot aRobotIdx.
        /// </summary>
        public static void beginTimeStampCorrection(Point3D aPos, Point3D aHeadDir, int aRobotIdx) => Module1.getTimeStampCorrectionSystem().begin(aPos, aHeadDir, aRobotIdx);

        /// <summary>
        /// The offset found from the correction scans, or null when there are none.
        /// </summary>
        public static int? calcTimeStampCorrectionResult() => Module1.getTimeStampCorrectionSystem().calcResult();

        /// <summary>
        /// The image offset is read from and written to the camera device manager, a different
        /// object from the correction system used above; nothing in this class copies the result of
        /// calcTimeStampCorrectionResult into it.
        /// </summary>
        public static int getCurImgTimeStampOffset(int aRobotIdx) => Module1.CamDeviceManager().getImgTimeStampOffset(aRobotIdx);

        public static void setImgTimeStampOffset(int aOffset, int aRobotIdx) => Module1.CamDeviceManager().setImgTimeStampOffset(aOffset, aRobotIdx);
    }
    /// <summary>
    /// Stateless front for automatic calibration; each method forwards with the caller's robot
    /// index, so one instance serves every robot.
    /// </summary>
    public class TAutoCaliSystem : IDisposable
    {
        public TAutoCaliSystem()
        {
        }

        public void setCurCaliMatType(TCaliTypeRef aType, int aRobotIdx) => Module1.Calibration().setCaliMatType(aType, aRobotIdx);

        /// <summary>
        /// The matrix type passed to setHandEyeMatrix depends on the stadia mode through
        /// Module1.handEyeTypeOf, whereas SaveHandEyeMatFromNC below always passes eHandEyeMatrix
        /// whatever the mode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool setHandEyeMatrix(List<double> aMatrix, TStadiaMode aStadiaMode, int aRobotIdx) =>
            Module1.Calibration().setHandEyeMatrix(aMatrix, Module1.handEyeTypeOf(aStadiaMode), aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveHandEyeMatFromNC(List<double> aMatrix, int aRobotIdx) =>
            Module1.Calibration().setHandEyeMatrix(aMatrix, THandEyeMatrixTypeRef.eHandEyeMatrix, aRobotIdx);

        public void setSavePointCloudEnable([MarshalAs(UnmanagedType.U1)] bool aEnable, int aRobotIdx) => Module1.Calibration().setSavePointCloud(aEnable, aRobotIdx);

        public void setTcpPos(Point3D aFixtureTcp, [MarshalAs(UnmanagedType.U1)] bool aIsHighStadia, int aRobotIdx) => Module1.Calibration().setTcpPos(aFixtureTcp, aIsHighStadia, aRobotIdx);

        /// <summary>
        /// Start and end of a precise scan are separate forwards; this class does not track whether
        /// a scan is open, so pairing the two calls rests with the caller.
        /// </summary>
        public void startPreciseScan(int aRobotIdx) => Module1.Calibration().startPreciseScan(aRobotIdx);

        public void endPreciseScan(int aRobotIdx, [MarshalAs(UnmanagedType.U1)] bool aIsAbnormal) => Module1.Calibration().endPreciseScan(aRobotIdx, aIsAbnormal);

        /// <summary>
        /// Two record lists exist per robot, one of TAXXBCaliDataRef and one of TAXBCaliDataRef,
        /// each read through its own call.
        /// </summary>
        public List<TAXXBCaliDataRef> getAllCaliData(int aRobotIdx) => Module1.Calibration().getAllCaliData(aRobotIdx);

        public List<TAXBCaliDataRef> getAllCaliDataAXB(int aRobotIdx) => Module1.Calibration().getAllCaliDataAXB(aRobotIdx);

        /// <summary>
        /// The AX=B hand-eye matrix from the precise-scan records, or an empty list when it fails.
        /// </summary>
        public List<double> calcAXBAutoCaliMatrix(float aErrorThreshold, int aRobotIdx) => Module1.Calibration().calcAXBAutoCaliMatrix(aErrorThreshold, aRobotIdx);

        /// <summary>
        /// aCameraPos and aFlangePos go in as paired lists with the mark's flange pose;
        /// calcHandEyeMatrix_AXB_Diff reaches the same Module1 call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool calcHandEyeMatrix_AXB(List<Point3D> aCameraPos, List<Point6D> aFlangePos, Point6D aMarkFlangePos, int aRobotIdx) =>
            Module1.calcHandEyeMatrixKnownMark(aCameraPos, aFlangePos, aMarkFlangePos, aRobotIdx);

        /// <summary>
        /// Uses only the first mark pose: with three poses in aMarkTcpPos, entries 1 and 2 are
        /// ignored. An empty list returns false through the short-circuit &amp;&amp; without
        /// calling Module1, and a null list throws NullReferenceException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool calcHandEyeMatrix_AXB_Diff(List<Point3D> aCameraPos, List<Point6D> aFlangePos, List<Point6D> aMarkTcpPos, int aRobotIdx) =>
            aMarkTcpPos.Count > 0 && Module1.calcHandEyeMatrixKnownMark(aCameraPos, aFlangePos, aMarkTcpPos[0], aRobotIdx);

        /// <summary>
        /// No mark pose is given, so this goes to the unknown-mark solver instead of
        /// calcHandEyeMatrixKnownMark.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool calcHandEyeMatrix_AXXB(List<Point3D> aCameraPos, List<Point6D> aFlangePos, int aRobotIdx) =>
            Module1.calcHandEyeMatrixUnknownMark(aCameraPos, aFlangePos, aRobotIdx);

        /// <summary>
        /// The two mark-position methods differ only in the matrix type passed: eAXBHandEye here,
        /// eHandEyeMatrix in detectCurMarkPos_AXXB, which is also the type SaveHandEyeMatFromNC
        /// writes.
        /// </summary>
        public Point3D detectCurMarkPos_AXB(Point6D aFlangePos, Point3D aCameraPos, int aRobotIdx) =>
            Module1.Calibration().markPosition(aFlangePos, aCameraPos, THandEyeMatrixTypeRef.eAXBHandEye, aRobotIdx);

        public Point3D detectCurMarkPos_AXXB(Point6D aFlangePos, Point3D aCameraPos, int aRobotIdx) =>
            Module1.Calibration().markPosition(aFlangePos, aCameraPos, THandEyeMatrixTypeRef.eHandEyeMatrix, aRobotIdx);

        public TTriangularPyramidResRef detectTriangularPyramidResAXXBRoughScan(int aRobotIdx, Point3D aCameraCenter) =>
            Module1.detectTriangularPyramid(aRobotIdx, aCameraCenter);

        /// <summary>
        /// Unlike the other methods in this class, this one takes no robot index.
        /// </summary>
        public void debugCaliDataDetect(string aFileName, Point3D aTopTcpPos) => Module1.debugCaliDataDetect(aFileName, aTopTcpPos);

        /// <summary>
        /// The virtual hook is empty, so Dispose releases nothing here; a subclass overrides the
        /// hook to add cleanup.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/// <summary>
/// Inputs whose names end in _cad; only mNeedShow is assigned, to false, which is also its language
/// default.
/// </summary>
public class TRunWayDetectParam
{
    public TRunWayDetectParam()
    {
        mNeedShow = false;
    }

    public Point3D bottomPlaneVec_cad;

    public Point3D tangentPoint_cad;

    public Point3D circleCenter_cad;

    public float circleR_cad;

    public bool mNeedShow;
}
/// <summary>
/// No field is assigned, so the points keep their type defaults, circleR_cad starts at 0 and
/// mNeedShow at false.
/// </summary>
public class TCylinder2PlaneDetectParamRef
{
    public TCylinder2PlaneDetectParamRef()
    {
    }

    public Point3D bottomPlaneVec_cad;

    public Point3D sidePlaneVec_cad;

    public Point3D intersectionPoint_cad;

    public Point3D BottomWeldLineEndPos_cad;

    public Point3D SideWeldLineEndPos_cad;

    public Point3D circleCenter_cad;

    public float circleR_cad;

    public bool mNeedShow;
}
/// <summary>
/// isLocalRegistrationOn starts true and mModelType at -1; mControlPts and the three path strings
/// stay null, unlike the empty paths in TWeldModelParaRef.
/// </summary>
public class TArbitraryCurvesParamRef
{
    public TArbitraryCurvesParamRef()
    {
        isLocalRegistrationOn = true;
        mModelType = -1;
        mNeedShow = false;
    }

    public Point3D projectFaceVec;

    public Point3D circleCenter;

    public float circleR;

    public bool needProjected;

    /// <summary>
    /// A non-generic IList takes any object, so code reading the points must cast each item.
    /// </summary>
    public IList mControlPts;

    public string modelFileName;

    public string fullModelFilePath;

    public string cadBufFilePath;

    public long weldId;

    public bool isLocalRegistrationOn;

    public float thickness;

    public int mModelType;

    public bool mNeedShow;
}
public class TButtWeldCloudParamRef
{
    public TButtWeldCloudParamRef()
    {
    }

    public Point3D projectFaceVec;

    public IList referWeldLine;

    /// <summary>
    /// Set true by this field initializer even though the constructor body is empty; referWeldLine
    /// stays null until a caller assigns it.
    /// </summary>
    public bool mIsCadBufDataOn = true;

    public float mMaxAgBias2CadWeld;

    public float mMaxLineSegLen2CadWeld;

    public float mMaxStartPtBias2CadWeld;

    public TButtJointTypeRef mButtJointType;

    public bool mNeedShow;

    public double mGrooveWidth;

    public string cadBufFilePath;

    public long weldId;
}
/// <summary>
/// isHaveRes starts false and referWeldLine null, so a new object reports no result.
/// </summary>
public class TButtWeldCloudDetectRes
{
    public TButtWeldCloudDetectRes()
    {
    }

    public bool isHaveRes;

    public IList referWeldLine;
}
public class TIntersectingCylindersParamRef
{
    public TIntersectingCylindersParamRef()
    {
        mNeedShow = false;
    }

    public Point3D cylinder1Vec_cad;

    public Point3D cylinder2Vec_cad;

    public float cylinder1R_cad;

    public float cylinder2R_cad;

    public bool mNeedShow;
}
public class TRegistDetectParamRef : IDisposable
{
    /// <summary>
    /// mCloudType starts as TCloudType.eNone and the mesh path as an empty string rather than null.
    /// </summary>
    public TRegistDetectParamRef()
    {
        mLocalMeshFilePath = "";
        mCloudType = TCloudType.eNone;
        mResScore = 0.5f;
    }

    /// <summary>
    /// Resets only mResScore to 0.5; mCloudType and mLocalMeshFilePath keep whatever values they
    /// hold.
    /// </summary>
    public void resetAllAlgoParaToDefault()
    {
        mResScore = 0.5f;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public TCloudType mCloudType;

    public string mLocalMeshFilePath;

    public float mResScore;
}
public class TTestParaRef : IDisposable
{
    /// <summary>
    /// Voxel leaf 1, fitting distance 1, plane ratio 0.01, coarse angle 15, the 50 and 30 coarse
    /// distances and plane distance 30 match T3PlaneParamRef and T2PlaneParamRef, but
    /// mIsLocalRegistrationOn starts true here while those classes reset it to false. This class
    /// has no reset method.
    /// </summary>
    public TTestParaRef()
    {
        mVoxelLeaf = 1f;
        mFittingDistance = 1f;
        mFittingPlaneRatio = 0.01f;
        mCoarseError_dis_3plane = 50f;
        mCoarseError_dis_2plane = 30f;
        mCoarseError_angle = 15f;
        mPlaneDistance_3plane = 30f;
        mIsModelAnalyseOn = true;
        mIsLocalRegistrationOn = true;
        mPopWindowsMode = 0;
        mNumPlane0 = 0;
        mNumPlane1 = 0;
        mNumPlane2 = 0;
        mNumSum = 0;
        mPlanFlag = "";
        mPrintCoarseError = "";
        mUseModelAnalyseData = false;
        mUseLocalRegistrationData = false;
        mGenerateCloud_length = 0;
        mGenerateCloud_width = 0;
        mGenerateCloud_height = 0;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public float mVoxelLeaf;

    public float mFittingDistance;

    public float mFittingPlaneRatio;

    public float mCoarseError_dis_3plane;

    public float mCoarseError_dis_2plane;

    public float mCoarseError_angle;

    public float mPlaneDistance_3plane;

    public bool mIsModelAnalyseOn;

    public bool mIsLocalRegistrationOn;

    public int mPopWindowsMode;

    public int mNumPlane0;

    public int mNumPlane1;

    public int mNumPlane2;

    public int mNumSum;

    public string mPlanFlag;

    public string mPrintCoarseError;

    public bool mUseModelAnalyseData;

    public bool mUseLocalRegistrationData;

    public int mGenerateCloud_length;

    public int mGenerateCloud_width;

    public int mGenerateCloud_height;
}
public class TDataSetResRef : IDisposable
{
    /// <summary>
    /// The constructor leaves mCloudOverlap, mCloudMaxOverLap and mCloudPlaneScore at 0 and both
    /// RMS lists null; initial() sets the same fields and also creates the lists.
    /// </summary>
    public TDataSetResRef()
    {
        mNumPlane0 = 0;
        mNumPlane1 = 0;
        mNumPlane2 = 0;
        mNumSum = 0;
        mPlanFlag = "";
        mPrintCoarseError = "";
        mPrintRegistError = "";
        mUseModelAnalyseData = false;
        mUseLocalRegistrationData = false;
        Point3D point3D = default(Point3D);
        point3D.x = 0.0;
        point3D.y = 0.0;
        point3D.z = 0.0;
        this.mNormalPlane0 = point3D;
        Point3D point3D2 = default(Point3D);
        point3D2.x = 0.0;
        point3D2.y = 0.0;
        point3D2.z = 0.0;
        this.mNormalPlane1 = point3D2;
        Point3D point3D3 = default(Point3D);
        point3D3.x = 0.0;
        point3D3.y = 0.0;
        point3D3.z = 0.0;
        this.mNormalPlane2 = point3D3;
        Point3D point3D4 = default(Point3D);
        point3D4.x = 0.0;
        point3D4.y = 0.0;
        point3D4.z = 0.0;
        this.mNormalPlane_registed0 = point3D4;
        Point3D point3D5 = default(Point3D);
        point3D5.x = 0.0;
        point3D5.y = 0.0;
        point3D5.z = 0.0;
        this.mNormalPlane_registed1 = point3D5;
        Point3D point3D6 = default(Point3D);
        point3D6.x = 0.0;
        point3D6.y = 0.0;
        point3D6.z = 0.0;
        this.mNormalPlane_registed2 = point3D6;
    }

    /// <summary>
    /// Replaces the RMS lists with new empty ones rather than clearing them, so a caller still
    /// holding an old list keeps its contents. Call this before the lists are read, since the
    /// constructor leaves them null.
    /// </summary>
    public void initial()
    {
        mNumPlane0 = 0;
        mNumPlane1 = 0;
        mNumPlane2 = 0;
        mNumSum = 0;
        mCloudOverlap = 0f;
        mCloudMaxOverLap = 0f;
        mCloudPlaneScore = 0f;
        mPlanFlag = "";
        mPrintCoarseError = "";
        mPrintRegistError = "";
        mUseModelAnalyseData = false;
        mUseLocalRegistrationData = false;
        Point3D point3D = default(Point3D);
        point3D.x = 0.0;
        point3D.y = 0.0;
        point3D.z = 0.0;
        this.mNormalPlane0 = point3D;
        Point3D point3D2 = default(Point3D);
        point3D2.x = 0.0;
        point3D2.y = 0.0;
        point3D2.z = 0.0;
        this.mNormalPlane1 = point3D2;
        Point3D point3D3 = default(Point3D);
        point3D3.x = 0.0;
        point3D3.y = 0.0;
        point3D3.z = 0.0;
        this.mNormalPlane2 = point3D3;
        Point3D point3D4 = default(Point3D);
        point3D4.x = 0.0;
        point3D4.y = 0.0;
        point3D4.z = 0.0;
        this.mNormalPlane_registed0 = point3D4;
        Point3D point3D5 = default(Point3D);
        point3D5.x = 0.0;
        point3D5.y = 0.0;
        point3D5.z = 0.0;
        this.mNormalPlane_registed1 = point3D5;
        Point3D point3D6 = default(Point3D);
        point3D6.x = 0.0;
        point3D6.y = 0.0;
        point3D6.z = 0.0;
        this.mNormalPlane_registed2 = point3D6;
        this.mRMSMeanDisList = new List<float>();
        this.mRMSStddevDisList = new List<float>();
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public int mNumPlane0;

    public int mNumPlane1;

    public int mNumPlane2;

    public int mNumSum;

    public float mCloudOverlap;

    public float mCloudMaxOverLap;

    public float mCloudPlaneScore;

    public string mPlanFlag;

    public string mPrintCoarseError;

    public string mPrintRegistError;

    public bool mUseModelAnalyseData;

    public bool mUseLocalRegistrationData;

    public Point3D mNormalPlane0;

    public Point3D mNormalPlane1;

    public Point3D mNormalPlane2;

    public Point3D mNormalPlane_registed0;

    public Point3D mNormalPlane_registed1;

    public Point3D mNormalPlane_registed2;

    /// <summary>
    /// Filled with List&lt;float&gt; by initial(), so items read through the non-generic IList come
    /// back as boxed floats.
    /// </summary>
    public IList mRMSMeanDisList;

    public IList mRMSStddevDisList;
}
/// <summary>
/// Like the other classes named ...GtResRef, need_success starts true through its field
/// initializer, while the points keep their type defaults.
/// </summary>
public class TDataSetRunWayGtResRef
{
    public TDataSetRunWayGtResRef()
    {
    }

    public Point3D circleStartPoint;

    public Point3D lineStartPoint;

    public Point3D circlePos;

    public Point3D lineVec;

    public bool need_success = true;
}
public class TDataSetCylinder2PlaneGtResRef
{
    public TDataSetCylinder2PlaneGtResRef()
    {
    }

    public Point3D circlePos;

    public Point3D bottomLineVec;

    public Point3D sideLineVec;

    public Point3D intersectionPt;

    public bool need_success = true;
}
public class TDataSet2CylinderGtResRef
{
    public TDataSet2CylinderGtResRef()
    {
    }

    public Point3D cylinder1Vec;

    public Point3D cylinder2Vec;

    public float cylinder1R;

    public float cylinder2R;

    public bool need_success = true;
}
public class TDataSetArbitraryCurvesGtResRef
{
    public TDataSetArbitraryCurvesGtResRef()
    {
    }

    public Point3D mCircleCenter;

    public Point3D mCircleStartPt;

    public bool need_success = true;
}
public class TDataSetStepPlaneGtResRef
{
    public TDataSetStepPlaneGtResRef()
    {
    }

    public Point3D pt_start;

    public Point3D dir_normal;

    public bool need_success = true;
}
public class TGeneralParamRef : IDisposable
{
    public TGeneralParamRef()
    {
        mPopWindowsMode = 0;
        mIsCadBufDataOn = true;
    }

    /// <summary>
    /// Resets both fields, whereas resetKeyBoolParaToDefault resets only mIsCadBufDataOn and leaves
    /// mPopWindowsMode as it was.
    /// </summary>
    public void resetAllParaToDefault()
    {
        mPopWindowsMode = 0;
        mIsCadBufDataOn = true;
    }

    public void resetKeyBoolParaToDefault()
    {
        // Sets mIsCadBufDataOn to true, while the key-flag resets of T3PlaneParamRef and
        // T2PlaneParamRef set their flag of the same name to false.
        mIsCadBufDataOn = true;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public int mPopWindowsMode;

    public bool mIsCadBufDataOn;
}
public class TDataSetButtWeldGtResRef
{
    public TDataSetButtWeldGtResRef()
    {
    }

    public Point3D pt_start;

    public Point3D pt_end;

    public bool need_success = true;
}
public class TDataSet3PlaneGtResRef
{
    public TDataSet3PlaneGtResRef()
    {
    }

    public Point3D pt_start;

    public Point3D plane_normal1;

    public Point3D plane_normal2;

    public Point3D plane_normal3;

    public bool need_success = true;
}
public class TDataSet2PlaneGtResRef
{
    public TDataSet2PlaneGtResRef()
    {
    }

    public Point3D pt_start;

    public Point3D plane_normal1;

    public Point3D plane_normal2;

    public bool need_success = true;
}
public class T3PlaneParamRef : IDisposable
{
    /// <summary>
    /// The constructor runs resetAllParaToDefault, so a new object and a fully reset one hold the
    /// same values.
    /// </summary>
    public T3PlaneParamRef()
    {
        resetAllParaToDefault();
    }

    /// <summary>
    /// Calls resetKeyBoolParaToDefault first, so the three key flags end as model analysis on,
    /// local registration off and CAD buffer data off; then it sets the fitting, ground and
    /// three-plane values.
    /// </summary>
    public void resetAllParaToDefault()
    {
        resetKeyBoolParaToDefault();
        mIsInnerAngle = true;
        mVoxelLeaf = 1f;
        mFittingDistance = 1f;
        mFittingPlaneRatio = 0.01f;
        mCoarseError_angle = 15f;
        mIsRemoveGroundOn = false;
        mRemoveGroundOffset = 0f;
        mCoarseError_dis_3plane = 50f;
        mPlaneDistance_3plane = 30f;
    }

    /// <summary>
    /// Resets only the two _3plane fields, to 50 and 30, and leaves the flags, fitting values and
    /// ground settings untouched.
    /// </summary>
    public void resetSpecialParaToDefault()
    {
        mCoarseError_dis_3plane = 50f;
        mPlaneDistance_3plane = 30f;
    }

    public void resetKeyBoolParaToDefault()
    {
        mIsModelAnalyseOn = true;
        mIsLocalRegistrationOn = false;
        mIsCadBufDataOn = false;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public bool mIsModelAnalyseOn;

    public bool mIsLocalRegistrationOn;

    public bool mIsCadBufDataOn;

    public bool mIsInnerAngle;

    public float mVoxelLeaf;

    public float mFittingDistance;

    public float mFittingPlaneRatio;

    public float mCoarseError_angle;

    public bool mIsRemoveGroundOn;

    public float mRemoveGroundOffset;

    public float mCoarseError_dis_3plane;

    public float mPlaneDistance_3plane;
}
public class T2PlaneParamRef : IDisposable
{
    /// <summary>
    /// Same layout and reset order as T3PlaneParamRef, with the two _3plane fields replaced by
    /// mCoarseError_dis_2plane (30) and mCoarseError_dis_2plane_new (40).
    /// </summary>
    public T2PlaneParamRef()
    {
        resetAllParaToDefault();
    }

    public void resetAllParaToDefault()
    {
        resetKeyBoolParaToDefault();
        mIsInnerAngle = true;
        mVoxelLeaf = 1f;
        mFittingDistance = 1f;
        mFittingPlaneRatio = 0.01f;
        mCoarseError_angle = 15f;
        mIsRemoveGroundOn = false;
        mRemoveGroundOffset = 0f;
        mCoarseError_dis_2plane = 30f;
        mCoarseError_dis_2plane_new = 40f;
    }

    /// <summary>
    /// Resets only the two 2-plane distances, to 30 and 40, and leaves every other field as it is.
    /// </summary>
    public void resetSpecialParaToDefault()
    {
        mCoarseError_dis_2plane = 30f;
        mCoarseError_dis_2plane_new = 40f;
    }

    public void resetKeyBoolParaToDefault()
    {
        mIsModelAnalyseOn = true;
        mIsLocalRegistrationOn = false;
        mIsCadBufDataOn = false;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public bool mIsModelAnalyseOn;

    public bool mIsLocalRegistrationOn;

    public bool mIsCadBufDataOn;

    public bool mIsInnerAngle;

    public float mVoxelLeaf;

    public float mFittingDistance;

    public float mFittingPlaneRatio;

    public float mCoarseError_angle;

    public bool mIsRemoveGroundOn;

    public float mRemoveGroundOffset;

    public float mCoarseError_dis_2plane;

    public float mCoarseError_dis_2plane_new;
}
