/*
 * Declares the enumerations used for settings and form choices. TOld-prefixed types sit beside
 * current ones for detection, exposure, camera and acquisition type. There are also permission
 * levels and form kinds. TOldAgreementType and TAgreementType use the same numbers, 0 and 1.
 */
namespace EvneTo
{
    /// <summary>
    /// 老版本保留的算法枚举值
    /// </summary>
    internal enum TOldDetectStrategy
    {
        eNormalDetction = 0,
        eTrackingDetection,
        eFindPosDetection
    }

    /// <summary>
    /// 老版本保留的曝光类型
    /// </summary>
    internal enum TOldExposureType
    {
        eCameraAutoExposure = 0,//相机自动曝光
        eManualExposure ,//手动曝光
        eImgMeanValExposure,//图像均值自动曝光
        eImgPixelNumExposure //相机像素点数自动曝光
    }

    /// <summary>
    /// 老版本保留的相机类型
    /// </summary>
    internal enum TOldCamType
    {
        /// <summary>
        /// These numbers are explicit and not contiguous, so stored values only map back if they
        /// stay as written.
        /// </summary>
        DEV_AHUA = 7,
        DEV_BSR_Multi = 10,
        DEV_HIK_Multi = 11,
        DEV_Simulate_Multi = 12,
    }

    /// <summary>
    /// 老版本保留的相机采集方式类型
    /// </summary>
    internal enum TOldAgreementType
    {
        e_MelriNex = 0,
        e_IntelligentLaser = 1
    }

    /// <summary>
    /// 当前支持的相机采集方式
    /// </summary>
    public enum TAgreementType
    {
        eMelriNex = 0,
        eIntelligentLaser = 1
    }
    
    /// <summary>
    /// 当前支持的曝光类型
    /// </summary>
    public enum TExposureType
    {
        /// <summary>
        /// Keeps the numbers 0 and 1 of TOldExposureType; its values 2 and 3 have no current
        /// member.
        /// </summary>
        eCameraAutoExposure = 0,//相机自动曝光
        eManualExposure//手动曝光
    }
    /// <summary>
    /// 权限类型
    /// </summary>
    public enum TAuthority
    {
        /// <summary>
        /// The levels are numbered 0 to 2 in declaration order.
        /// </summary>
        eUserMode = 0,
        eProductMode,
        eExpertMode
    };

    public enum TFrmType
    {
        /// <summary>
        /// The members run from 0 here to 11 at eSetButtCloudWeldParam, in order, so inserting one
        /// renumbers those after it.
        /// </summary>
        eModelSet = 0,
        eModelEdit,
        eHandEyeCali,
        eCameraSet,
        eLaserSet,
        eHelp,
        eAdvanceSet,
        eAlgorithmTest,
        eBinding,
        eDebug,
        eSetUserFlyPara,
        eSetButtCloudWeldParam
    };

   
}
