/*
 * Declares value types and enums laid out for interop. Most structs are opaque blocks: a
 * StructLayout Size fixes their byte count, and one private field sets their alignment. A few
 * structs instead expose public fields that hold result points, flags, lists and strings. The
 * enums give numbered choices, and TCloudType adds several alias names for each of its numbers.
 * None of these types has methods, so all the behaviour lives wherever they are filled or copied.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace ManageCpp;

/// <summary>
/// Size = 68 sets this struct's byte size. The long field covers only the first 8 bytes and gives
/// the block 8-byte alignment. No member names the remaining bytes, so C# code reaches them only by
/// copying the whole value or through raw memory access.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 68)]
internal struct PackedBlock68
{
    private long data;
}

/// <summary>
/// Follows the same pattern as PackedBlock68, with 76 bytes. Changing any Size value in this file
/// changes how many bytes every copy of the struct moves.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 76)]
internal struct PackedBlock76
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 81)]
internal struct PackedBlock81
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 82)]
internal struct PackedBlock82
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 83)]
internal struct PackedBlock83
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 85)]
internal struct PackedBlock85
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct PackedBlock88
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 89)]
internal struct PackedBlock89
{
    private long data;
}

/// <summary>
/// Follows the same pattern at 25 bytes. An odd byte count sits beside a field with 8-byte
/// alignment.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 25)]
internal struct PackedBlock25
{
    private long data;
}

/// <summary>
/// Uses an int field instead of a long, so the alignment here is 4 bytes rather than 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct PackedIntBlock20A
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct PackedIntBlock28A
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct PackedIntBlock36A
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct PackedIntBlock44A
{
    private int data;
}

/// <summary>
/// Has the same size and field as PackedIntBlock20A but is a separate type. The compiler won't let
/// a value of one be assigned to the other.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct PackedIntBlock20B
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct PackedIntBlock28B
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct PackedIntBlock36B
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct PackedIntBlock44B
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 76)]
internal struct PackedIntBlock76
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct PackedIntBlock12
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 84)]
internal struct PackedIntBlock84
{
    private int data;
}

/// <summary>
/// Public, unlike most blocks here, so it can appear in public signatures. It shares its 496-byte
/// size with TPointCloudDetectParam, but the two are distinct types.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 496)]
public struct AlgorithmParams
{
    private long data;
}

/// <summary>
/// Uses a float field, which gives 4-byte alignment, over 16 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CloudLine3DInflectionPointsExtractParams
{
    private float data;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct CoordinateTransCtrl
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct DeviceDetection
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 360)]
internal struct DeviceInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 376)]
internal struct DeviceParam
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct EHExceptionRecord
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct GrooveWcsDetectRes
{
    private long data;
}

/// <summary>
/// At 8 bytes the struct is exactly its one long field, so the whole value fits in that field. The
/// same holds for ICorRuntimeHost and IUnknown below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICLRRuntimeHost
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICorRuntimeHost
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IUnknown
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PlaneCoefficients
{
    private float data;
}

[StructLayout(LayoutKind.Sequential, Size = 80)]
internal struct Pose
{
    private long data;
}

/// <summary>
/// The members number 0, 1 and 2, so default(PoseEstimationMethodTypeCli) is Auto_Analyse.
/// </summary>
public enum PoseEstimationMethodTypeCli
{
    Auto_Analyse,
    UnparallelPlatesStandingOnAPlate,
    ParallelPlatesStandingOnAPlate
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct PoseEstimation_PlatesStandingOnAPlate_Params
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 60)]
public struct PoseEstimation_UnparallelPlatesStandingOnAPlate_Params
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 144)]
internal struct PoseForNc
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct PoseScoringParams
{
    private float data;
}

/// <summary>
/// Ransac starts at 1 and RegionGrowing follows as 2. A default or zeroed value is 0, which names
/// no member, so Enum.IsDefined returns false for it.
/// </summary>
public enum RefPlateDivideMethodTypeCli
{
    Ransac = 1,
    RegionGrowing
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RobotPos
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 928)]
internal struct RoughLocateBase
{
    private long data;
}

/// <summary>
/// eUnknown is 0, e600P is 1 and eLargeLineLaser is 2.
/// </summary>
public enum RoughLocateTypeCli
{
    eUnknown,
    e600P,
    eLargeLineLaser,

    /// <summary>
    /// Each alias equals one of the first three members, for example Rough_600P == e600P == 1.
    /// ToString on such a value may return either name, so compare by value rather than by text.
    /// </summary>
    None = eUnknown,
    Rough_600P = e600P,
    roughType_LargeLaser = eLargeLineLaser
}

[StructLayout(LayoutKind.Sequential, Size = 1008)]
internal struct RoughLocate_600P
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 128)]
internal struct RtcSync
{
    private long data;
}

public enum ScanDirectionCli
{
    X,
    Y
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct SceneCloudChecking_PlatesStandingOnAPlate_Params
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct SceneConfig_600P
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
public struct SceneConfig_Common
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct SceneConfig_LargeLineLaser
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
public struct T2PlanePointCloudParam
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
public struct T3PlanePointCloudParam
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 128)]
internal struct TAXBCaliData
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 152)]
internal struct TAXXBCaliData
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct TAiSegResInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct TArbitraryCurvesParam
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 1096)]
internal struct TAutoCaliDataThread
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TAutoExposureRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct TBoxColumnDetectParam
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct TBoxColumnDetectRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct TBrightnessPixelParas
{
    private long data;
}

/// <summary>
/// The non-generic IList holds its elements as object, so readers must cast them. In a default
/// value the list is null.
/// </summary>
public struct TButtWeldCloudDetectResRef
{
    public IList mWeldLinePtList;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct TButtWeldCloudParam
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct TCaliRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 400)]
internal struct TCamDevice
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 144)]
internal struct TCamDeviceManager
{
    private long data;
}

/// <summary>
/// Uses a double field, which gives 8-byte alignment across 16 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct TCameraExposureParas
{
    private double data;
}

/// <summary>
/// Has no StructLayout attribute, so its size follows from its fields rather than from a fixed
/// Size.
/// </summary>
public struct TCloudDetectRes_2Plane
{
    public Point3D pt_start;
    public Point3D pt_end;
    /// <summary>
    /// haveRes is false in default(TCloudDetectRes_2Plane), so a zeroed value reads as having no
    /// result, with every point at its default.
    /// </summary>
    public bool haveRes;
    public bool isHoleOffsetOn;
    public Point3D foundPlaneNormal1;
    public Point3D foundPlaneNormal2;
}

public struct TCloudDetectRes_3Plane
{
    public Point3D pt_start;
    public Point3D pt_end_1;
    public Point3D pt_end_2;
    public Point3D pt_end_3;
    /// <summary>
    /// This flag sits between the point fields, and a zeroed value reports no result.
    /// </summary>
    public bool haveRes;
    public Point4D foundNormalFunc1;
    public Point4D foundNormalFunc2;
    public bool needModifySeek;
    public Point3D foundPlaneNormal1;
    public Point3D foundPlaneNormal2;
}

/// <summary>
/// Both lists are null in a default value, and each Point3D? field may be null when the value it
/// holds is absent.
/// </summary>
public struct TCloudDetectRes_ArbitraryCurvesRef
{
    public IList mWeldPtList;
    public IList mWeldCrossPtList;
    public Point3D? mCircleCenter;
    public Point3D? mCircleCenterByGivenR;
    public Point3D? mNormVec;
    public Point3D? mCircleStartPt;
}

public struct TCloudDetectRes_stepPlane
{
    public Point3D pt_start;
    public Point3D pt_end;
    public bool haveRes;
}

/// <summary>
/// At 4656 bytes this is the largest block here. Passing it by value copies every byte, while ref
/// or in parameters avoid that copy.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4656)]
internal struct TCloudSystem
{
    private long data;
}

/// <summary>
/// The implicit members run from e_cloud_3_plane = 0 to eFullCylinder = 11, in order; for example
/// eButtWeld is 6.
/// </summary>
public enum TCloudType
{
    e_cloud_3_plane,
    e_cloud_2_plane,
    eCloudRunWay,
    eCylinder2Plane,
    e2Cylinder,
    eArbitraryCurves,
    eButtWeld,
    eStepPlane,
    eBoxColumn,
    eRegistDetect,
    eCutoffCylinder,
    eFullCylinder,
    /// <summary>
    /// Because eNone is set explicitly to -1, the members above it keep their numbers 0 to 11.
    /// </summary>
    eNone = -1,

    // Other spellings of the same kinds.
    clt_3Plane = e_cloud_3_plane,
    /// <summary>
    /// Aliases share their base member's number, so ctStepPlane, TStepPlaneWeld and eStepPlane are
    /// all 7. A switch can carry only one case label per number, and Enum.Parse("TButtWeld") yields
    /// 6. eBoxColumn (8) is the only kind with no alias.
    /// </summary>
    ctSinglePlane = e_cloud_3_plane,
    TPlaneCloudWeld = e_cloud_3_plane,
    eCloud2Plane = e_cloud_3_plane,
    clt_2Plane = e_cloud_2_plane,
    ctDoublePlane = e_cloud_2_plane,
    TPlaneCloudWeld2 = e_cloud_2_plane,
    eCloud1Plane = e_cloud_2_plane,
    clt_runWay = eCloudRunWay,
    ctRunway = eCloudRunWay,
    TCloudRunWayIdentify = eCloudRunWay,
    eCloudCurve = eCloudRunWay,
    clt_cylinder2Plane = eCylinder2Plane,
    ctCylinder2Plane = eCylinder2Plane,
    TCylinder2Plane = eCylinder2Plane,
    eCloudCylinder_1plane = eCylinder2Plane,
    clt_2Cylinder = e2Cylinder,
    ctIntersectingCylinders = e2Cylinder,
    TIntersectingCylinders1 = e2Cylinder,
    eCloud2Cylinder = e2Cylinder,
    clt_arbitraryCurves = eArbitraryCurves,
    ctArbitraryCurves = eArbitraryCurves,
    TArbitraryCurves = eArbitraryCurves,
    eCloudArbitraryCurves = eArbitraryCurves,
    clt_btw = eButtWeld,
    ctButtCloudWeld = eButtWeld,
    TButtWeld = eButtWeld,
    eButtWeldPipeIns = eButtWeld,
    clt_stepPlane = eStepPlane,
    ctStepPlane = eStepPlane,
    TStepPlaneWeld = eStepPlane,
    eCloud2Plane_OverLap = eStepPlane,
    clt_regist = eRegistDetect,
    ctRegistModel = eRegistDetect,
    eCloudRegist = eRegistDetect,
    clt_cutoffCylinder = eCutoffCylinder,
    ctCutoffCylinder = eCutoffCylinder,
    TCutoffCylinder = eCutoffCylinder,
    eCutoffCylinderCurve = eCutoffCylinder,
    clt_fullCylinder = eFullCylinder,
    ctFullCylinder = eFullCylinder,
    TFullCylinder = eFullCylinder,
    eFullCylinerCurve = eFullCylinder,
    /// <summary>
    /// TDoesNotExist is another name for eNone, which is -1.
    /// </summary>
    TDoesNotExist = eNone
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct TCloudViewPop
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct TCoordinateTransBase
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 180)]
internal struct TCylinder2Plane
{
    private int data;
}

/// <summary>
/// isHaveRes is false in a default value, and circleR is then 0.
/// </summary>
public struct TCylinder2PlaneDetectResRef
{
    public Point3D circlePlaneVec;
    public Point3D circlePos;
    public float circleR;
    public Point3D bottomLineVec;
    public Point3D sideLineVec;
    public Point3D intersectionPt;
    public bool isHaveRes;
}

/// <summary>
/// This block is public and 232 bytes long, the same size as the internal TSSZENDevice.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 232)]
public struct TDataSetRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 376)]
internal struct TDetectImgInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct TDetectObject
{
    private long data;
}

/// <summary>
/// A 768-byte opaque block. Each by-value copy moves all 768 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 768)]
internal struct TDetectResInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 3528)]
internal struct TDetectSystem
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct TGeneralPointCloudParam
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct TGlobalMeanParas
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct TGrooveDetectParam
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
public struct TGrooveSectionRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 320)]
internal struct THandEyeCaliData
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct THandEyeGroupData
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct THikCamsManager
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 168)]
internal struct THikLaserDevice
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct TIntersectingCylindersParam
{
    private long data;
}

/// <summary>
/// isHaveRes is false by default, and both radii are then 0.
/// </summary>
public struct TIntersectingCylindersResRef
{
    public Point3D cylinder1Vec;
    public Point3D cylinder2Vec;
    public float cylinder1R;
    public float cylinder2R;
    public Point3D cylinder1Center;
    public Point3D cylinder2Center;
    public bool isHaveRes;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct TLaserRateParas
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct TLinePara
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct TModelDataLibrary
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
public struct TPCLBoxPose
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 496)]
internal struct TPointCloudDetectParam
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 1280)]
internal struct TPointCloudDetectRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct TROIInfo
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct TRegistDetectParam
{
    private long data;
}

/// <summary>
/// mHaveRes is false in a default value, while mWeldTransition keeps whatever default Matrix4D has.
/// </summary>
public struct TRegistDetectRes
{
    public bool mHaveRes;
    public Matrix4D mWeldTransition;
}

[StructLayout(LayoutKind.Sequential, Size = 184)]
internal struct TRoughLocateSysBase
{
    private long data;
}

/// <summary>
/// At 1360 bytes this block is 16 bytes smaller than TRoughLocateSys_LargeLineLaser, so the two
/// can't stand in for each other.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1360)]
internal struct TRoughLocateSys_600P
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 1376)]
internal struct TRoughLocateSys_LargeLineLaser
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct TRunWayArcPointCloudParam
{
    private long data;
}

/// <summary>
/// isHaveRes is false in a default value. circleR then reads 0, and every point holds its default.
/// </summary>
public struct TRunWayDetectRes_Csharp
{
    public Point3D circlePlaneVec;
    public Point3D circleStartPoint;
    public Point3D lineStartPoint;
    public Point3D circlePos;
    public float circleR;
    public Point3D lineVec;
    public bool isHaveRes;
}

[StructLayout(LayoutKind.Sequential, Size = 232)]
internal struct TSSZENDevice
{
    private long data;
}

/// <summary>
/// mResDir is null in a default value, so check it before use even when mIsHaveRes is true.
/// </summary>
public struct TScanGrooveRef
{
    public bool mIsHaveRes;
    public string mResDir;
}

[StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct TScanParamData
{
    private long data;
}

/// <summary>
/// A 32-byte block with a long field. It keeps the same alignment and pattern as the other
/// PackedBlock types.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct PackedBlock32
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct PackedBlock64
{
    private long data;
}

/// <summary>
/// Public and 32 bytes long, but built on an int field, so its alignment is 4 rather than the 8 of
/// PackedBlock32.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct TStepPlanePointCloudParam
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 512)]
internal struct TSynImgInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct TTimeStampCorrectionSystem
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct TTriangularPyramid
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct TTriangularPyramidRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 632)]
internal struct TWeldLineRes
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 288)]
public struct TWeldModelPara
{
    private long data;
}

/// <summary>
/// A 2048-byte opaque context. By-value copies move the whole block, so changes made to a copy
/// don't reach the original.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 2048)]
internal struct TWeldTrackContext
{
    private long data;
}
