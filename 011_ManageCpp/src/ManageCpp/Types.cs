using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ManageCpp
{
    /// <summary>
    /// Called with the robot index when that robot's camera has dropped and should be reconnected.
    /// </summary>
    public delegate void ReconnectCameraCallbackRef(int aRobotIdx);

    /// <summary>
    /// One seam detection on a camera frame. The point lists hold PointF (image) and double
    /// (angles); they are never null in a result handed out by TVisionSystem.
    /// </summary>
    public struct TDetectRes
    {
        public bool isHaveImgPos;
        public bool isHaveTCPRes;
        public PointF mPtWeld;
        public Point3D mCameraWeld;
        public Point3D mTCPWeld;
        public Point6D flangePos;
        public Point6D robotMcsPos;
        public Point6D basePos;
        public long basePosTimeStamp;
        public IList mPointList;
        public IList mMultiPtsWeld;
        public IList mMultiPtsAngle;
    }

    public struct TAiSegRes
    {
        public bool isHaveSegRes;
        public IList mSegPointList;
    }

    /// <summary>
    /// Sensor status reported by the laser box.
    /// </summary>
    public struct TDeviceStatus
    {
        public bool dataIsValid;
        public int temperatureSensorVal;
        public int humiditySensorVal;
        public bool hallSensorStatus;
    }

    /// <summary>
    /// Hand-eye and intrinsic calibration state of one device, per viewing range.
    /// </summary>
    public struct TCaliMatStatuRef
    {
        public bool mNormalHandEyeCaliMatStatu;
        public bool mHighHandEyeCaliMatStatu;
        public bool mNormalCamIntrinsicMatStatu;
        public bool mHighCamIntrinsicMatStatu;
    }

    /// <summary>
    /// Field of view of the laser plane at one viewing range: the four corners and the distances
    /// and widths.
    /// </summary>
    public struct TDeviceViewRef
    {
        public Point3D mTopLeft;
        public Point3D mTopRight;
        public Point3D mBottomRight;
        public Point3D mBottomLeft;
        public double mBestViewDis;
        public double mMinViewDis;
        public double mMaxViewDis;
        public double mBestViewWidth;
        public double mMinViewWidth;
        public double mMaxViewWidth;
    }

    /// <summary>
    /// Mechanical parameters of a device and its views, as stored in the sensor.
    /// </summary>
    public struct TDeviceParamsRef
    {
        public bool mParamValid;
        public double mDx;
        public double mDy;
        public double mDz;
        public double mWx;
        public double mWy;
        public double mWz;
        public double mCamToLaser;
        public TDeviceViewRef mNormalView;
        public TDeviceViewRef mHighView;
        public TDeviceViewRef mBoxColumnView;
    }

    /// <summary>
    /// A weld template. It is a value type: editors keep copies of it to restore on cancel.
    /// </summary>
    public struct TModelEdit
    {
        public string modelName;
        public TWeldType modelType;
        public TWeldPosType modelPos;
        public double mMinBoundaryContrastVal;
        public int minAtomPtsCnt;
        public double mCutOffVal;
        public double mMinFitPercent;
        public double mMaxMissingCnt;
        public double minSlopHeight;
        public double minSlopWidth;
        public double mWeldMaxWidth;
        public double mInerMinLeftLineAngle;
        public double mInerMaxLeftLineAngle;
        public double mInerMinRightLineAngle;
        public double mInerMaxRightLineAngle;
        public double mInerMinIntersecAngle;
        public double mInerMaxIntersecAngle;
        public int mMaxContinueMissingPtsNum;
        public double mJudgeMissingPercent;
        public bool mInerNeedDetectGroove;
        public double mLapMinLineAngle;
        public double mLapMaxLineAngle;
        public bool mIsCameraCoordinateDetect;
        public double mThickness;
        public double mMaxThicknessBiasPercent;
        public int mMaxMissingColsCnt;
        public double mButtMinLineAngle;
        public double mButtMaxLineAngle;
        public double mPlateMinLineAngle;
        public double mPlateMaxLineAngle;
        public double mMinPlateLineLen;
        public double mGrooveAngle;
        public double mGrooveThickness;
        public bool mFillDetection;
    }

    /// <summary>
    /// Groove detection settings of a scan; the four points describe the groove section.
    /// </summary>
    public class TGrooveDetectParamRef
    {
        public Point3D mA;
        public Point3D mB;
        public Point3D mC;
        public Point3D mD;
        public Point6D mFlange;
        public Point3D mStartPt;
        public Point3D mEndPt;
        public int mGrooveType;
        public bool mNeedDetectGroove;
        public bool mNeedDetectNonWeldableSegment;
        public bool mForceThicknessCut;
        public double mMaxFeatureMissingDis;
        public bool mUsePointCloudSegAlg;
    }

    /// <summary>
    /// Settings of a point-cloud collection scan.
    /// </summary>
    public class TScanPointCloudRef
    {
        public int mMaxBuffSize;
        public int mRowsDownSamplingSize;
        public float mMinRobotMoveDis;
        public bool mNeedCalcSegmentEndPoint;
        public double mMaxSegmentLen;
        public double mMinSegmentLen;
        public bool mNeeedDetectWeld;
        public TWeldTypeRef mScanWeldType;
        public bool mUseFastAlg;
        public bool mIsPointCloudReconstuction;
        public bool mIsGrooveScan;
        public TGrooveDetectParamRef mGrooveDetectParamRef = new TGrooveDetectParamRef();
    }

    /// <summary>
    /// One AX=XB calibration record: the mark in the camera frame, the robot pose, and the mark in
    /// the robot base frame.
    /// </summary>
    public struct TAXXBCaliDataRef
    {
        public Point3D mCamPos;
        public Point6D mMcsPos;
        public Point3D mWcsPos;
    }

    /// <summary>
    /// One AX=B calibration record.
    /// </summary>
    public struct TAXBCaliDataRef
    {
        public Point3D mCamPos;
        public Point6D mMcsPos;
    }

    /// <summary>
    /// Triangular-pyramid calibration mark found in a rough scan: its top and three base corners.
    /// </summary>
    public struct TTriangularPyramidResRef
    {
        public bool mHaveRes;
        public Point3D mTopPt;
        public Point3D mBottomPt1;
        public Point3D mBottomPt2;
        public Point3D mBottomPt3;
    }

    /// <summary>
    /// One located workpiece pose: 16 floats of a row-major 4x4 transform, its score and the
    /// files of points that do not match.
    /// </summary>
    public struct TRoughLocatePoseRef
    {
        public List<float> mPose;
        public float mScore;
        public string mUnoverlappingPointsInSceneFilepath;
        public string mOccludingPointsInModelFilepath;
    }
}
