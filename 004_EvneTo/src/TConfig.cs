/*
 * Reads a legacy configuration format and migrates it into the current Common.userConfig.
 * loadFromFile deserializes config.json from a folder with Json.NET into TOldConfig, which nests
 * TOldCameraConfig and TRect. It accepts the file only when configIdentifier matches and deletes
 * the file once read. upgrade then copies selected values into device slot 0 of the current
 * configuration, mapping the camera type and casting the exposure type. Field initializers act as
 * defaults for keys missing from the JSON.
 */
using ManageCpp;
using Newtonsoft.Json;
using System;
using System.Resources;
using System.Xml.Serialization;

namespace EvneTo
{
    /// <summary>
    /// Rectangle held in public fields, the shape Json.NET reads and writes; all four values
    /// default to 0.
    /// </summary>
    public class TRect
    {
        public int x = 0;
        public int y = 0;
        public int width = 0;
        public int height = 0;

        /// <summary>
        /// The parameterless constructor lets deserialization create an empty rect and then fill
        /// its fields.
        /// </summary>
        public TRect()
        {
        }

        public TRect(int aX, int aY, int aWidht, int aHeight)
        {
            x = aX;
            y = aY;
            width = aWidht;
            height = aHeight;
        }
    }

    /// <summary>
    /// Legacy single-camera settings as stored in the old JSON. The initializers supply values for
    /// absent keys, e.g. a file without cameraType yields DEV_AHUA and a 1280 by 960 image size.
    /// </summary>
    class TOldCameraConfig
    {
        public TRect ImgEvaRect;  // 评价区域
        public TRect ImgDetectROI;  // 探测区域 感兴趣区域 roi

        public TOldCamType cameraType = TOldCamType.DEV_AHUA;

        public string virtualCamImgDir = "";
        public int exploreTime = 0;
        public int gain = 0;
        public int gamma = 0;
        public int brightness = 0;
        public int showFrameRate = 0;

        public int rotation = 180;
        public bool needReverseX = false;

        public double pixelLength = 0;
        public bool needShowLowPixel = false;
        public int lowPixelScale = 1;
        public TOldExposureType exposureType = TOldExposureType.eCameraAutoExposure;

        public int imgWidth = 1280;
        public int imgHeight = 960;

        /// <summary>
        /// Both rectangles start non-null, so a file that omits them still leaves zero-sized rects
        /// rather than null.
        /// </summary>
        public TOldCameraConfig()
        {
            ImgEvaRect = new TRect();
            ImgDetectROI = new TRect();
        }

        /// <summary>
        /// Value fields are copied, but the two TRect members are shared references, so editing a
        /// rectangle through the copy also changes the source.
        /// </summary>
        public TOldCameraConfig(TOldCameraConfig aConfig)
        {
            cameraType = aConfig.cameraType;
            virtualCamImgDir = aConfig.virtualCamImgDir;
            exploreTime = aConfig.exploreTime;
            gain = aConfig.gain;
            gamma = aConfig.gamma;
            brightness = aConfig.brightness;
            showFrameRate = aConfig.showFrameRate;

            rotation = aConfig.rotation;
            needReverseX = aConfig.needReverseX;

            pixelLength = aConfig.pixelLength;
            needShowLowPixel = aConfig.needShowLowPixel;
            lowPixelScale = aConfig.lowPixelScale;

            exposureType = aConfig.exposureType;
            ImgEvaRect = aConfig.ImgEvaRect;
            ImgDetectROI = aConfig.ImgDetectROI;

            imgWidth = aConfig.imgWidth;
            imgHeight = aConfig.imgHeight;
        }
    }

    /// <summary>
    /// Legacy application-wide settings, including the nested camera config and mechanical
    /// parameters.
    /// </summary>
    class TOldConfig
    {
        public string fileDialogDir = "";
        public string fileDialogDirTrackPoint = "";
        public string fileDialogDirAlgTest = "";

        public int boardExploreTime = 2;
        public int laserExploreTime = 2;
        public double laserDutyCycle = 100;
        public double laserFrequency = 10000;
        public string comPortName = "";

        public bool needDetectRoi = false;
        public bool needShowValidArea = false;
        public bool needResetTracking = false;
        public bool isExpertAuthority = false;
        public bool isProductAuthority = false;
        public bool isDebug = false;

        public int currentModeId = 0; // 0表示焊接模式， 1表示标定模式

        public bool saveImgScene = true;
        public bool isAutoTurnExposureViaTracking = true;
        public int evaluationFunction = 0;
        public int searchFunction = 1;
        public double targetOfAutoExposure = 13;
        public double toleranceOfAutoExposure = 2;
        public int thresholdOfAutoExposure = 225;

        public bool isAntiInterferenceOn = false;

        public bool useFastPCAg = false;
        public bool searchPartPC = false;
        public string dnnModelPath = "./models/deeplabv3plus_240_320.onnx";
        public TDeviceStatus sensorStatus=new TDeviceStatus();


        /// <summary>
        /// loadFromFile rejects any other value. A JSON without this key keeps the default and is
        /// therefore accepted.
        /// </summary>
        public string configIdentifier = "weldTrackConfig";
        public TOldDetectStrategy currentDetectStrategy = TOldDetectStrategy.eNormalDetction;
        public TOldAgreementType agreementType = TOldAgreementType.e_MelriNex;

        public TOldCameraConfig cameraConfig;
        public ManageCpp.TWeldTrackMechanicalContext mechanicalParas;

        public string pcdFilePath = "";
        public bool mIsSavePointCloudOn = true;
        public int collectPoint_interval = 1;
        public double collectPoint_distance = 1;
        public double collectPoint_angle = 1;

        /// <summary>
        /// Writes into slot 0 of Common.userConfig's per-device settings, so that configuration and
        /// its arrays must already exist. Only the listed values carry over; others such as gamma,
        /// rotation, needReverseX, ImgEvaRect, boardExploreTime, laserFrequency and
        /// thresholdOfAutoExposure do not.
        /// </summary>
        public static void upgrade(ref TOldConfig aOldConfig)
        {
            Common.userConfig.cameraConfig[0].cameraType = toCamType(aOldConfig.cameraConfig.cameraType);
            Common.userConfig.cameraConfig[0].virtualCamImgDir = aOldConfig.cameraConfig.virtualCamImgDir;
            // The old name exploreTime maps to the new exposureTime with the same value.
            Common.userConfig.cameraConfig[0].exposureTime = aOldConfig.cameraConfig.exploreTime;
            Common.userConfig.cameraConfig[0].gain = aOldConfig.cameraConfig.gain;
            Common.userConfig.cameraConfig[0].brightness = aOldConfig.cameraConfig.brightness;
            Common.userConfig.cameraConfig[0].showFrameRate = aOldConfig.cameraConfig.showFrameRate;
            Common.userConfig.cameraConfig[0].pixelLength = aOldConfig.cameraConfig.pixelLength;
            Common.userConfig.cameraConfig[0].needShowLowPixel = aOldConfig.cameraConfig.needShowLowPixel;
            Common.userConfig.cameraConfig[0].lowPixelScale = aOldConfig.cameraConfig.lowPixelScale;
            // An enum cast keeps the underlying number, so each TOldExposureType value lands on
            // the TExposureType member with the same number.
            Common.userConfig.cameraConfig[0].exposureType = (TExposureType)aOldConfig.cameraConfig.exposureType;

            Common.userConfig.cameraConfig[0].imgDetectROI.X = aOldConfig.cameraConfig.ImgDetectROI.x;
            Common.userConfig.cameraConfig[0].imgDetectROI.Y = aOldConfig.cameraConfig.ImgDetectROI.y;
            Common.userConfig.cameraConfig[0].imgDetectROI.Width = aOldConfig.cameraConfig.ImgDetectROI.width;
            Common.userConfig.cameraConfig[0].imgDetectROI.Height = aOldConfig.cameraConfig.ImgDetectROI.height;
            Common.userConfig.cameraConfig[0].imgWidth = aOldConfig.cameraConfig.imgWidth;
            Common.userConfig.cameraConfig[0].imgHeight = aOldConfig.cameraConfig.imgHeight;

            Common.userConfig.fileDialogDirAlgTest = aOldConfig.fileDialogDirAlgTest;
            // The old single laser and port values go into index 0 of the new per-device arrays.
            Common.userConfig.laserExploreTime[0] = aOldConfig.laserExploreTime;
            Common.userConfig.laserDutyCycle[0] = aOldConfig.laserDutyCycle;
            Common.userConfig.comPortName[0] = aOldConfig.comPortName;
            Common.userConfig.needResetTracking = aOldConfig.needResetTracking;
            Common.userConfig.currentModeId = aOldConfig.currentModeId;
            Common.userConfig.saveImgScene = aOldConfig.saveImgScene;
            Common.userConfig.isAutoTurnExposureViaTracking = aOldConfig.isAutoTurnExposureViaTracking;
            Common.userConfig.evaluationFunction = aOldConfig.evaluationFunction;
            Common.userConfig.searchFunction = aOldConfig.searchFunction;
            Common.userConfig.targetOfAutoExposure = aOldConfig.targetOfAutoExposure;
            Common.userConfig.toleranceOfAutoExposure = aOldConfig.toleranceOfAutoExposure;
            Common.userConfig.isAntiInterferenceOn = aOldConfig.isAntiInterferenceOn;
            Common.userConfig.mechanicalParas = aOldConfig.mechanicalParas;
            Common.userConfig.pcdFilePath = aOldConfig.pcdFilePath;
            Common.userConfig.mIsSavePointCloudOn = aOldConfig.mIsSavePointCloudOn;
            Common.userConfig.collectPoint_interval = aOldConfig.collectPoint_interval;
            Common.userConfig.collectPoint_distance = aOldConfig.collectPoint_distance;
            Common.userConfig.collectPoint_angle = aOldConfig.collectPoint_angle;
        }

        /// <summary>
        /// The legacy numbers (7, 10, 11, 12) mean nothing in TCamType, so each maker is mapped to
        /// the camera type frmCameraSet shows for it. A type with no counterpart becomes the
        /// virtual camera, as frmCameraSet does for unknown types.
        /// </summary>
        private static TCamType toCamType(TOldCamType aOldCamType)
        {
            // Worked case: a legacy file that never set cameraType keeps the DEV_AHUA default and
            // becomes eMER2.
            switch (aOldCamType)
            {
                case TOldCamType.DEV_HIK_Multi:
                    return TCamType.eMER;
                case TOldCamType.DEV_AHUA:
                    return TCamType.eMER2;
                default:
                    return TCamType.eVIRTUAL;
            }
        }

        /// <summary>
        /// aFileName is a folder. Returns null when config.json is absent, unreadable, not
        /// parseable as this type, or carries another configIdentifier, since any exception also
        /// ends in null.
        /// </summary>
        public static TOldConfig loadFromFile(string aFileName)
        {
            try
            {
                string configPath = aFileName + "\\config.json";
                if (!System.IO.File.Exists(configPath))
                {
                    return null;
                }

                string jsonString = System.IO.File.ReadAllText(aFileName+ "\\config.json");
                // The file is deleted after reading and before parsing. It is consumed even when
                // it is then rejected, so a later call finds nothing and returns null.
                System.IO.File.Delete(configPath);
                TOldConfig config = JsonConvert.DeserializeObject<TOldConfig>(jsonString);
                // Json.NET returns null for empty content or the literal null, which this check
                // turns into a rejection.
                if (config == null) { return null; }
                if (config.configIdentifier != "weldTrackConfig") { return null; }
                return config;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
