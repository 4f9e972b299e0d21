namespace ManageCpp
{
    /// <summary>
    /// Viewing range of the seam tracker. The integer value travels to the host (handEyeCaliDone,
    /// CMD StadiaMode), so the members keep their numbers. The callers spell the same ranges several
    /// ways; those spellings are mapped onto the members here.
    /// </summary>
    public enum TStadiaMode
    {
        eFullField = 0,
        eLowStadia = 1,
        eHighStadia = 2,
        eBoxColumnStadia = 3,
        eFlySeekStadia = 4,
        eScanStadia = 5,
        eBreakAwayStadia = 6,

        sfsStandard = eFullField,
        TyMSeries = eFullField,
        eCloseStadia = eLowStadia,
        ms_normal = eLowStadia,
        LowStadia = eLowStadia,
        eLow = eLowStadia,
        eHighLevel = eHighStadia,
        ms_high = eHighStadia,
        HighStadia = eHighStadia,
        eHigh = eHighStadia,
        ms_box = eBoxColumnStadia,
        sfsColumn = eBoxColumnStadia,
        FlySeekStadia = eFlySeekStadia,
        ScanStadia = eScanStadia,
        BreakAwayStadia = eBreakAwayStadia
    }

    /// <summary>
    /// Camera of a device: the four kinds chosen on the camera page, and the models a sensor
    /// reports. eCAMTYPE_NO_CAMERA is 0, the value TShareMMStatus starts with.
    /// </summary>
    public enum TCamType
    {
        eCAMTYPE_NO_CAMERA = 0,
        eMER = 1,
        eMER2 = 2,
        eHMV = 3,
        eVIRTUAL = 4,
        lx_LT70014C = 5,
        lx_GE50009M = 6,
        lx_BakGH5050CM = 7,

        eCamNormal = eMER,
        eCamNormalAGainAExposure = eMER,
        tcGigE_Simuate = eVIRTUAL,
        eDigitalCam = eVIRTUAL
    }

    /// <summary>
    /// Seam-tracker model, fixed by the model name the sensor reports (BCW500, BCW600P, BCW600P25,
    /// anything else).
    /// </summary>
    public enum TDeviceType
    {
        dt_500 = 0,
        dt_600P = 1,
        dt_600P_25 = 2,
        dt_CaliTestProduct = 3,

        eHikventionArcLaserSeamTracker = dt_500,
        eHikventionSeamTracker = dt_600P,
        eHikventionSpaceInvaderTracker = dt_600P_25,
        eEmulator = dt_CaliTestProduct
    }

    public enum TDetectStrategyRef
    {
        DETECT_NONE = 0,
        DETECT_NORMAL = 1,
        DETECT_CACHE_IMGPOSE_SEQUENCE = 2,

        eNoDetectStrategy = DETECT_NONE
    }

    /// <summary>
    /// Which hand-eye matrix of a device is in use.
    /// </summary>
    public enum THandEyeMatrixTypeRef
    {
        eHandEyeMatrix = 0,
        eHighStadiaHandEye = 1,
        eBoxColumnHandEye = 2,
        eAXBHandEye = 3,
        eBreakAwayHandEye = 4,

        hetEyeInHand = eHandEyeMatrix,
        ms_normal = eHandEyeMatrix,
        ms_high = eHighStadiaHandEye,
        hetDefault = eBoxColumnHandEye,
        AXBHandEye = eAXBHandEye,
        BreakAwayHandEye = eBreakAwayHandEye
    }

    public enum TCaliTypeRef
    {
        eHandEyeCaliMatrix = 0,
        eCheckCaliMatrix = 1
    }

    public enum TSoftVersion
    {
        eRectWeldPosDetectSoft = 1,
        eDoubleCamPlanarPosDetect = 2
    }

    public enum LanguageTypeRef
    {
        ZH_CN = 0,
        EN_US = 1
    }

    /// <summary>
    /// Weld template type. The editor types run from WELD_TYPE_OVERLAP to WELD_TYPE_T; the -45°
    /// calibration templates and the point-cloud weld come after them.
    /// </summary>
    public enum TWeldType
    {
        eLab = 0,
        eButt = 1,
        eInerConves = 2,
        eOuterConves = 3,
        ePlane = 4,
        ecurlInner = 5,
        eSingleV = 6,
        eDoubleV = 7,
        eSingleJ = 8,
        eDoubleJ = 9,
        eWhiteLaser = 10,
        eMutilMiterinner = 11,
        eMOrWTypeInerConves = 12,
        eTGroove = 13,
        eLapWeldMinus45 = 14,
        eInCornerWeldMinus45 = 15,
        ePointCloudWeld = 16,

        overlap = eLab,
        TWeldLap = eLab,
        WELD_TYPE_OVERLAP = eLab,
        TWeldOuterCorner = eOuterConves,
        WELD_TYPE_T = eTGroove,
        wePointCloudWeld = ePointCloudWeld
    }

    public enum TWeldTypeRef
    {
        weArcWeld = 0,
        WELD_TYPE_DLINESCAN = 1
    }

    public enum TWeldPosType
    {
        ePosCenter = 0,
        ePosLeft = 1,
        ePosRight = 2,
        ePosUp = 3,
        ePosDown = 4,

        eWeldPosMid = ePosCenter,
        WeldingPos_MidPlaneDown = ePosCenter,
        eWeldPosTop = ePosUp,
        WeldingPos_PushUp = ePosUp,
        posTypeAngle = ePosUp,
        wptDownHand = ePosDown
    }

    /// <summary>
    /// Model type of an intersection-curve detection; the values are those of TCloudType.
    /// </summary>
    public enum TIntersectionCurveType
    {
        cdctCutoffCylinderCurve = TCloudType.eCutoffCylinder,
        cdctFullCylinerCurve = TCloudType.eFullCylinder
    }

    public enum TButtJointTypeRef
    {
        bjtFlat = 0,

        TButtJoint = bjtFlat,
        cbt_normal = bjtFlat
    }

    /// <summary>
    /// Cloud type reported with a detection result; the values are those of TCloudType.
    /// </summary>
    public enum TCloudDetectTypeRef
    {
        ct_runWay = TCloudType.eCloudRunWay,
        ct_cylinder2Plane = TCloudType.eCylinder2Plane,
        ct_2Cylinder = TCloudType.e2Cylinder,
        ct_butt = TCloudType.eButtWeld
    }

    public enum TWorkbenchIdxRef
    {
        eWkbPose_A = 0,
        eWkbPose_B = 1,

        eWB_0801 = eWkbPose_A
    }

    public enum TScanPoseRef
    {
        ScanPose_Primary = 0
    }

    public enum TStartPositionRef
    {
    }

    /// <summary>
    /// Outcome of a rough location. The names the annotation files use are the members; the
    /// other spellings are mapped onto them.
    /// </summary>
    public enum RoughLocateStateRef
    {
        eSucceed = 0,
        eNeedEstimation = 1,
        eMatchHasAmbiguousSolution = 2,
        eMatchHasAbnormalSolution = 3,
        eMatchFail = 4,
        eSceneCloudIsNotBasicallyComplete = 5,
        eSceneCloudIsMislocated = 6,
        eSceneCloudHasTooMuchNoise = 7,
        eInvalidData = 8,
        eUnknownError = 9,
        eConnectionFailure = 10,
        eParametersFailure = 11,
        eMessageFailure = 12,

        RoughLocateState_Success = eSucceed,
        RoughLocateState_NoResult = eMatchFail,
        ROUGH_LOCATE_CIRCE_DETECT_FAIL = eMatchFail,
        RoughLocateState_UnknownError = eUnknownError,
        RoughLocateState_ConnectionFailure = eConnectionFailure,
        RoughLocateState_ParametersFailure = eParametersFailure,
        RoughLocateState_MessageFailure = eMessageFailure
    }

    public enum TWeldIlluminationLevel
    {
        Low = 0,
        Medium = 1,
        High = 2
    }

    public enum THikImageModeRef
    {
        ImageModeMono10 = 0,
        ImageMode3D = 1
    }
}
