/*
 * Receives text commands on a socket, parses the JSON that comes before the "#Vision" marker, and
 * reads its integer Cmd code and an optional robot index. A switch then routes the command to a
 * per-command doCmd handler, and that handler answers on the same socket. Each handler in this
 * file first builds a reply that echoes Cmd and the request's Id with Result false. It sets Result
 * to true only when every step succeeds, then sends the reply with replyCmd. The handlers drive a
 * line-scan camera through Common.PointCloudRef, picking the Hik or SSZN path with isHaveHikCam
 * and isHaveSSZNCam, and they record whether the camera is active in Common.ShareMemory[0]. The
 * trigger command (614) with IsOpen true connects the camera and marks it active; stop scanning
 * (61), or the trigger with IsOpen false, disconnects it and clears that mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using valreVo;
using EvneTo;
using CommandLine.Text;
using Newtonsoft.Json.Linq;


namespace EvneTo
{
    internal partial class TAgreementMelriNex
    {
        /// <summary>
        /// dataReceived compares these codes with the integer in the request's Cmd field, and every
        /// reply echoes the code back in its own Cmd field. Three-digit codes such as 111, 121, 171
        /// and 281 extend the two-digit command whose digits they start with. Codes 601 and 602 are
        /// the large-line-laser counterparts of the 600P codes 43 and 45.
        /// </summary>
        public const int CMD_start_WeldTrack = 1;                 //启动程序
        public const int CMD_stop_WeldTrack = 2;                 //停止程序
        public const int CMD_request_WeldPos = 3;                 //请求焊缝位置
        public const int CMD_open_laser = 4;                 //打开结构光
        public const int CMD_close_laser = 5;                 //关闭结构光
        public const int CMD_request_view = 6;                 //请求保存视图
        public const int CMD_setVisible = 7;                 //设置激光显隐
        public const int CMD_getCameraType = 8;                 //获取相机类型
        public const int CMD_reverse_Laser = 9;                 //激光反转
        public const int CMD_setDetectRoi = 10;                 //设置检测框
        public const int CMD_getImgPos = 11;             //计算图像坐标
        public const int CMD_getMultiImgPos = 111;       //计算多点图像坐标，用于自动AXB标定
        public const int CMD_calcInternalMatrix = 12;             //计算内参矩阵
        public const int CMD_calcMultiPtsInternalMatrix = 121;    //计算多点图像坐标对应的内参矩阵，用于自动AXB标定
        public const int CMD_writeMachineParam = 13;    //写入机械参数（AXB标定矩阵）
        public const int CMD_getImgSize = 14;    //返回激光传感器相机图像大小
        public const int CMD_setCurrentModelId = 15;    //设置当前模板ID
        public const int CMD_setDutyCycle = 16;    //设置激光占空比
        public const int CMD_getCamPos = 17;    //获取焊缝点相机坐标
        public const int CMD_getMultiWeldPtsCamPos = 171;    //获取不同状态下多组（3组）焊缝点相机坐标
        public const int CMD_getMultiWeldPtsAngle = 172;     //获取不同状态下多组（3组）焊枪角度
        public const int CMD_getSensorStatus = 18;    //获取激光传感器相机状态
        public const int CMD_getCurModelType = 181;    //获取当前模板类型
        public const int CMD_beginCollectCloud = 19;   //开始收集点云
        public const int CMD_stopCollectCloud = 20;    //停止收集点云
        public const int CMD_startDetectCloud = 21;    //开始检测点云
        public const int CMD_getCurDetectRes = 211;    //获取当前检测结果
        /// <summary>
        /// Dispatched to doCmd_appAddOrSetParamBool, which receives no robot index.
        /// </summary>
        public const int CMD_appAddOrSetParamBool = 22;
        public const int CMD_lineFit = 23;              //激光线拟合;
        public const int CMD_readMachineParam = 24;       //读取机械参数;
        public const int CMD_startAutoAXBCali = 25;    //开始自动化对射标定
        public const int CMD_startScanAXBCaliData = 26;    //开始自动化对射标定采集标定点云参数
        public const int CMD_endScanAXBCaliData = 27;    //采集单个位置标定结果
        public const int CMD_calcAXBCaliMatrix = 28;    //采集完标定用数据
        public const int CMD_GetAllAXBCaliData = 281;    //输出计算完的标定结果
        public const int CMD_startWeldFeatureScan = 29;    //开始点云扫描焊缝特征
        public const int CMD_stopWeldFeatureScan = 30;   //结束点云扫描焊缝特征
        public const int CMD_returnRes = 31;    //返回单个焊缝特征

        
        /// <summary>
        /// Codes from 33 upward cover the 3D side: AXXB hand-eye calibration (34 to 37), exposure,
        /// illumination and rough location.
        /// </summary>
        public const int CMD_TriangularPyramid = 33;// 三棱锥算法
        public const int CMD_StartAutoAXXB = 34;    // 开始3D自动标定
        public const int CMD_StartGetAXXBData = 35;    // 开始获取标定数据
        public const int CMD_EndGetAXXBData = 36;    // 结束获取标定数据
        public const int CMD_GetAllAXXBCaliData = 37;    // 计算标定结果
        public const int CMD_SetHandEyeParam = 38;     // 设置手眼参数
        public const int CMD_doAutoExposure = 39;     //自动曝光
        /// <summary>
        /// Dispatched to doCmd_getCaliMatrix with the clamped robot index.
        /// </summary>
        public const int CMD_getHandEyeMatrix = 40;
        /// <summary>
        /// Dispatched to doCMD_switchHighLowStadia; the comment on its switch case describes the
        /// idle-state condition for switching.
        /// </summary>
        public const int CMD_switchHighLowStadia = 41;
        public const int CMD_setIlluminationParams = 42;    //设置光照（大高低）
        public const int CMD_setIlluminationLevel = 421;    //设置光照(高亮，高暗，高中，高低）
        public const int CMD_StartRoughLocate_600P = 43;    //600P 开始粗定位
        public const int CMD_EndRoughLocate_600P = 45;    //600P 结束粗定位
        public const int CMD_StartRoughLocate_LargeLineLaser = 601; //大视野大激光器开始粗定位
        public const int CMD_EndRoughLocate_LargeLineLaser = 602;   //大视野大激光器结束粗定位
        /// <summary>
        /// Code 44 fetches the result after 45 ends a 600P rough location, so the numbers do not
        /// follow the order of use.
        /// </summary>
        public const int CMD_GetCurRoughLocateRes = 44;     //600P 结束后获取粗定位结果
        public const int CMD_RunMatch = 62;           // 发送识别指令

        public const int CMD_PauseScanPointCloud = 46;    //扫描过程中暂停
        public const int CMD_ContinueScanPointCloud = 47;    //扫描过程中继续

        public const int CMD_SetCameraParam = 48;//设置相机内存操作

        /// <summary>
        /// Time-stamp correction runs as a sequence. Begin (49), then start (50) and end (51) a
        /// data scan for each position, calculate (52), set (53) and read back the result (54). The
        /// variants 501, 511 and 541 collect and evaluate validation data in the same way.
        /// </summary>
        public const int CMD_BeginCorrectTimeStampOffset = 49;//开始进行时间戳校正
        public const int CMD_StartScanCorrectionData = 50;  //开始获取校正数据
        public const int CMD_StartScanValidationData = 501;  //开始获取标定验证数据
        
        public const int CMD_EndScanCorrectionData = 51;   //结束获取数据
        public const int CMD_EndScanValidationData = 511;  //结束获取标定验证数据

        public const int CMD_CalcTimeStampCorrectionData = 52;    //计算时间戳校正数据

        public const int CMD_SetCorrectionResult = 53;     //设置校正结果

        public const int CMD_GetCurCorrectionResult = 54;     //获取结果并计算误差
        public const int CMD_GetCorrectedError = 541;     //获取校正后的标定验证结果

        public const int CMD_ShowPointCloud = 55;     //显示最新扫描一行3D点
        public const int CMD_getCurPointCloudDir = 56;     //获取当前点云数据路径

        public const int CMD_SetNormalHandEyeAndGetHighVisionField = 57;//设置正切手眼并获取高视野手眼

        public const int CMD_HandEyeModelChange = 58;                 //切换高视野手眼或者正切手眼

        public const int CMD_CollectHandEyeLaserPoint = 59;          //采集 高视野/正切手眼激光点

        /// <summary>
        /// Codes 60, 61 and 611 to 616 drive the third camera. dataReceived passes them no robot
        /// index, and their handlers use camera index 0.
        /// </summary>
        public const int CMD_ThirdCamStartScan = 60;                 //开始扫描工件
        public const int CMD_ThirdCamStopScan = 61;                  //结束扫描工件
        
        public const int CMD_GetThirdCamCalibPt = 611;               //获取扫描点云中心
        public const int CMD_SetThirdCamCalibMatrix = 612;           //设置第三相机手眼矩阵
        public const int CMD_GetThirdCamCalibMatrix = 613;           //获取第三相机手眼矩阵
        public const int CMD_TriggerThirdCamCalib = 614;             //发送开始接收标定信息指令
        public const int CMD_GetThirdCamCalibPtTCP = 615;            //获取深视手眼标定点
        public const int CMD_SetThirdCamPause = 616;                 //暂停/继续获取深视点云数据

        public const int CMD_StartPCReconstructionProcess = 631;   //点云重构开始计算
        /// <summary>
        /// Answered by doCmd_GetPCReconstructionDataFilePath, which adds a FilePath field on
        /// success.
        /// </summary>
        public const int CMD_GetPCReconstructionDataFilePath = 632;

        /// <summary>
        /// Code 100 closes the program; 998 and 999 are test entries routed to their own handlers.
        /// </summary>
        public const int CMD_closeExe = 100;      //关闭程序
        public const int CMD_ReadFromDeviceTest = 998;      //ReadFromDeviceTest
        /// <summary>
        /// Dispatched to doCmd_test with the clamped robot index.
        /// </summary>
        public const int CMD_test = 999;


        /// <summary>
        /// There are two downsampling factors: 3 for 2D scan clouds in general and 5 for the 600P
        /// variant. The 600P name matches the rough-locate commands 43 and 45.
        /// </summary>
        private const int scanCloudDownSamplingSize = 3;      //扫描2D点云降采样系数
        private const int scanCloudDownSamplingSize600P = 5;      //扫描2D点云降采样系数
        private const double scanCloudMinLineInterval = 0.1f;      //扫描2D点云最小采样间隔
        private const int scanCloudMaxCacheSize = 300;      //扫描点云最大缓存数


        private TDeviceLight deviceLightBeforeDoCmd;      //TCP指令触发操作发生之前的设备显隐性
        private List<string> detectPosDbgInfo = new List<string>();      //产临场边界信息,方便在需要时写入到文件以备调试,修复方便
        private readonly object tcpLock = new object();


         /// <summary>
         /// Performs no setup. The handlers in this file read and change shared state through
         /// Common (PointCloudRef, ShareMemory, userConfig), not through fields of this instance.
         /// </summary>
         public TAgreementMelriNex()
        {
            
        }

        /// <summary>
        /// 通讯协议数据解析
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="aSocket"></param>
        public void dataReceived(string msg, Socket aSocket)
        {
            // Defaults to the first device when the request carries no robotIdx key.
            int robotIdx = 0;
            int cmd;
            // Json字符串解析
            JObject jsonCmd;
            try
            {
                // The raw text is logged before parsing, so a message that fails to parse still
                // appears in the debug output.
                Common.VisionSystem.outPutDebugString("receive Cmd: " + msg);
                // 去除关键字之后的字符串
                string subStr = getFlagBefore(msg, "#Vision");      
                // JObject.Parse requires the remaining text to be a single JSON object; an array
                // or a bare value throws here.
                jsonCmd = JObject.Parse(subStr);
                // A missing Cmd key, or a value int.Parse rejects, throws and lands in the catch
                // below, just like malformed JSON. In all of these cases the request is only
                // logged and no reply is sent.
                cmd = int.Parse(jsonCmd["Cmd"].ToString());

                valreVo.TLogView.log(TLogLevel.DEBUG, string.Format("receive Cmd: {0}, Paras:\n{1}", cmd, jsonCmd));
            }
            catch (Exception ex)
            {
                valreVo.TLogView.log(TLogLevel.ERROR, ex.Message+", dataReceived异常！\n" + ex.StackTrace);
                return;
            }
            // The index is clamped to 0..maxDeviceNum-1 rather than rejected. With maxDeviceNum 2,
            // robotIdx 5 becomes 1 and -3 becomes 0.
            if (jsonCmd.ContainsKey("robotIdx"))
                robotIdx = baseFunc.clamp(int.Parse(jsonCmd["robotIdx"].ToString()), 0, Common.userConfig.maxDeviceNum - 1);
            // A code with no matching case passes through the switch untouched and gets no reply.
            try
            {
                // 解析数据
                switch (cmd)
                {
                    case CMD_start_WeldTrack:                 // 启动程序
                        doCmd_start_WeldTrack(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_stop_WeldTrack:                  // 停止程序
                        doCmd_stop_WeldTrack(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_request_WeldPos:                // 请求焊缝位置
                        doCmd_request_WeldPos(aSocket, jsonCmd, robotIdx);
                        break;
                    // setVisible, setCurrentModelId, getSensorStatus, getCurModelType,
                    // appAddOrSetParamBool, lineFit, the third-camera commands and closeExe are
                    // called without robotIdx.
                    case CMD_setVisible:                     // 设置传感器和激光显隐状态
                        doCmd_setVisible(aSocket, jsonCmd);
                        break;
                    case CMD_open_laser:                     // 打开结构光
                        doCmd_EnableLaser(aSocket, jsonCmd, true, robotIdx);
                        break;
                    case CMD_close_laser:                    // 关闭结构光
                        doCmd_EnableLaser(aSocket, jsonCmd, false, robotIdx);
                        break;
                    case CMD_reverse_Laser:                  // 反转激光
                        doCmd_reverse_Laser(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_setDetectRoi:                   // 设置检测框
                        doCmd_setDetectRoi(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getImgPos:             // 计算图像点坐标（TCP坐标系下）
                        doCmd_getImgPos(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getMultiImgPos:        // 2D相机自动标定获取多组标定数据
                        doCmd_getMultiImgPos(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getImgSize:    // 获取激光传感器相机图像大小
                        doCmd_getImgSize(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_writeMachineParam:     // 写入机械参数（包含计算的内参矩阵）
                        doCmd_writeMachineParam(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_setDutyCycle:  // 设置激光占空比
                        doCmd_setDutyCycle(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_setCurrentModelId:     // 设置当前模板ID
                        doCmd_setCurrentModelId(aSocket, jsonCmd);
                        break;
                    case CMD_getCamPos:     // 此指令不再使用，保留
                        doCmd_getCamPos(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getMultiWeldPtsCamPos:     // 此指令不再使用，保留
                        doCmd_getMultiWeldPtsCamPos(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getMultiWeldPtsAngle:      // 此指令不再使用，保留
                        doCmd_getMultiWeldPtsAngle(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getSensorStatus:   // 获取激光传感器相机状态
                        doCmd_getSensorStatus(aSocket, jsonCmd);
                        break;
                    case CMD_getCurModelType:   // 获取当前模板类型
                        doCmd_getCurModelType(aSocket, jsonCmd);
                        break;
                    case CMD_beginCollectCloud:     // 开始收集激光线点云数据
                        doCmd_beginCollectCloud(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_stopCollectCloud:      // 停止收集激光线点云数据
                        doCmd_stopCollectCloud(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_startDetectCloud:      // 开始检测激光线点云数据
                        doCmd_startDetectCloud(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getCurDetectRes:       // 获取当前产临场输出结果
                        doCmd_getCurDetectRes(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_TriangularPyramid:     // 创建三棱锥
                        doCmd_TriangularPyramidDetect(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_StartAutoAXXB:         //开始自动AX_XB标定
                        doCmd_CMD_StartAutoAXXB(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_StartGetAXXBData:      //开始获取标定数据
                        doCmd_CMD_StartGetAXXBData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_EndGetAXXBData:        //采集单个点
                        doCmd_CMD_EndGetAXXBData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_GetAllAXXBCaliData:     //计算标定矩阵并返回
                        doCmd_CMD_GetAllAXXBCaliData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_SetHandEyeParam:        //设置手眼参数
                        doCmd_CMD_SetHandEyeParam(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_appAddOrSetParamBool:  // 添加或者修改用户参数设置
                        doCmd_appAddOrSetParamBool(aSocket, jsonCmd);
                        break;
                    case CMD_lineFit:               // 激光线拟合
                        doCmd_lineFit(aSocket, jsonCmd);
                        break;
                    case CMD_readMachineParam:      // 读取机械参数
                        doCmd_readMachineParam(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_startAutoAXBCali:      // 开始自动化对射标定
                        doCmd_startAXBAutoCali(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_startScanAXBCaliData:  // 开始扫描AXB标定数据
                        doCmd_startScanAXBCaliData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_endScanAXBCaliData:    // 采集单个位置标定结果
                        doCmd_endGetAutoCaliData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_calcAXBCaliMatrix:     // 采集完标定用数据 进行计算
                        doCmd_calcAXBCaliMatrix(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_GetAllAXBCaliData:     // 输出计算的标定结果
                        doCmd_GetAllAXBCaliData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_startWeldFeatureScan:      // 开始点云扫描焊缝特征
                        doCmd_startWeldFeatureScan(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_stopWeldFeatureScan:       // 停止点云扫描焊缝特征
                        doCmd_stopWeldFeatureScan(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_returnRes:        // 返回单个焊缝特征
                        doCmd_returnSingleFeature(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_doAutoExposure:        //自动曝光
                        doCMD_doAutoExposure(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getHandEyeMatrix:      //获取2D手眼矩阵正向参数
                        doCmd_getCaliMatrix(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_switchHighLowStadia:   //产线环境：关闭位姿记录每25ms查询帧状态返回“闲置”后方可进行切换操作，否则会引发异常
                        doCMD_switchHighLowStadia(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_setIlluminationParams: //设置光照照相机参数
                        doCMD_setIlluminationParams(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_setIlluminationLevel: //设置光照照相机参数
                        doCMD_setIlluminationLevel(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_StartRoughLocate_600P://开始粗定位，目前是为600P准备的，大视野改成小视野
                        doCmd_StartRoughLocate_600P(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_EndRoughLocate_600P:
                        doCmd_EndRoughLocate_600P(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_StartRoughLocate_LargeLineLaser://开始大视野 大激光器拼接
                        doCmd_StartRoughLocate_LargeLineLaser(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_EndRoughLocate_LargeLineLaser:
                        doCmd_EndRoughLocate_LargeLineLaser(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_RunMatch:              // 执行识别过程
                        doCmd_RunMatch(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_PauseScanPointCloud:   // 扫描点云过程中暂停
                        doCmd_PauseScanPointCloud(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_ContinueScanPointCloud:   // 扫描点云过程中继续
                        doCmd_ContinueScanPointCloud(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_GetCurRoughLocateRes:      // 获取粗定位结果
                        doCmd_GetCurRoughLocateRes(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_SetCameraParam:            //设置相机参数，当前映射3D映射内存
                        doCmd_SetCameraParam(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_BeginCorrectTimeStampOffset: // 开始时间戳校正
                        doCmd_BeginCorrectTimeStampOffset(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_StartScanCorrectionData:    // 开始获取校正数据
                        doCmd_StartScanCorrectionData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_EndScanCorrectionData:      // 结束获取单个位置数据
                        doCmd_EndScanCorrectionData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_CalcTimeStampCorrectionData:    // 获取到多组数据后开始计算校正数据
                        doCmd_CalcTimeStampCorrectionData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_SetCorrectionResult:       // 设置校正结果
                        doCmd_SetCorrectionResult(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_StartScanValidationData:    // 开始获取验证数据
                        doCmd_StartScanValidationData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_EndScanValidationData:          // 结束获取验证数据
                        doCmd_EndScanValidationData(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_GetCorrectedError:             //获取校正后的数据
                        doCmd_GetCorrectedError(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_GetCurCorrectionResult:    // 获取校正结果
                        doCmd_GetCurCorrectionResult(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_ShowPointCloud:        // 显示最新收到的3D点云
                        doCmd_ShowPointCloud(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_getCurPointCloudDir:               // 获取当前点云数据保存地址
                        doCmd_ReturnCurPointCloudDir(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_HandEyeModelChange:                //切换手眼模型
                        doCmd_HandEyeModelChange(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_CollectHandEyeLaserPoint:          //激光视野激光点标定
                        doCmd_CollectHandEyeLaserPoint(aSocket, jsonCmd, robotIdx);
                        break;
                    // From here down, the third-camera handlers work only on camera index 0 and
                    // ShareMemory[0], whatever robotIdx the request carried.
                    case CMD_ThirdCamStartScan:                 // 开始扫描工件
                        doCmd_ThirdCamStartScan(aSocket, jsonCmd);
                        break;
                    case CMD_ThirdCamStopScan:                  // 结束扫描工件
                        doCmd_ThirdCamStopScan(aSocket, jsonCmd);
                        break;
                    case CMD_GetThirdCamCalibPt:                    // 获取受激光条中点图像坐标
                        doCmd_GetThirdCamCalibPt(aSocket, jsonCmd);
                        break;
                    case CMD_SetThirdCamCalibMatrix:                 // 设置手眼矩阵
                        doCmd_SetThirdCamCalibMatrix(aSocket, jsonCmd);
                        break;
                    case CMD_GetThirdCamCalibMatrix:                 // 获取手眼矩阵
                        doCmd_GetThirdCamCalibMatrix(aSocket, jsonCmd);
                        break;
                    case CMD_TriggerThirdCamCalib:                  // 深视相机开始接受图像标定信息，打开软件时收到CMD仅开灯，关闭时收到CMD关灯
                        doCmd_TriggerThirdCamCalib(aSocket, jsonCmd);
                        break;
                    case CMD_GetThirdCamCalibPtTCP:          // 获取标定点NCS坐标
                        doCmd_GetThirdCamCalibPtTCP(aSocket, jsonCmd);
                        break;
                    case CMD_SetThirdCamPause:     //设置深视相机图像长时间不变后保持停止（通讯异常或者调用停止无响应）
                        doCmd_ThirdCamPauseScan(aSocket, jsonCmd);
                        break;
                    case CMD_StartPCReconstructionProcess:  // 离线扫描
                        doCmd_StartPCReconstructionProcess(aSocket, jsonCmd);
                        break;
                    case CMD_GetPCReconstructionDataFilePath:
                        doCmd_GetPCReconstructionDataFilePath(aSocket, jsonCmd);
                        break;
                    case CMD_SetNormalHandEyeAndGetHighVisionField:    //当前为高视野激光视野，标定正切手眼及下一个状态为高（/激光）视野
                        doCmd_SetNormalHandEyeAndGetHighVisionField(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_closeExe:                  // 关闭程序
                        doCmd_closeExe(aSocket, jsonCmd);
                        break;
                    case CMD_ReadFromDeviceTest:                      // ReadFromDeviceTest
                        doCMD_ReadFromDeviceTest(aSocket, jsonCmd, robotIdx);
                        break;
                    case CMD_test:                      // 初始检测
                        doCmd_test(aSocket, jsonCmd, robotIdx);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A handler's exception is logged here, and dataReceived sends no failure reply of
                // its own. The client therefore gets an answer only if the handler had already
                // called replyCmd before throwing.
                valreVo.TLogView.log(TLogLevel.ERROR, ex.Message + "，TCP指令执行过程中出现异常\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 将点云重构数据保存到文件中
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_StartPCReconstructionProcess(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_StartPCReconstructionProcess,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };
            // The same folder name is handed to setHikMidFilePath (device 0) or to
            // setSSZNMidFilePath, whichever camera type is configured.
            string anotherPathName = "PointCloudReconstruction";
            // The Hik camera is checked before the SSZN camera, so Hik wins when both are
            // configured. The file path is set before the connection checks, so it stays set even
            // if the command then fails. The connection and frame-rate checks below are the Hik
            // camera's; the SSZN camera needs only its path.
            if (Common.PointCloudRef.isHaveHikCam())
               Common.PointCloudRef.setHikMidFilePath(0, anotherPathName);
            else if (Common.PointCloudRef.isHaveSSZNCam())
            {
               Common.PointCloudRef.setSSZNMidFilePath(anotherPathName);
               jsonReturn["Result"] = true;
               replyCmd(aSocket, jsonReturn);
               return;
            }
            else
            {
                // Neither camera type is configured, so the command fails without touching any
                // camera state.
                valreVo.TLogView.log(TLogLevel.ERROR, "当前未配置大线扫相机！");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            
            // A camera that is already connected is refused, not shared. A session opened by the
            // trigger command (614) must therefore be closed before this check can pass.
            if(Common.PointCloudRef.isHikConnected(0))
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机正在被其他流程占用，请先断开相机连接！");
                replyCmd(aSocket, jsonReturn);
            }
            else if (!Common.PointCloudRef.connectHikCam())
            {
                // connectHikCam returned false, so no data type or frame rate is written to the
                // camera.
                valreVo.TLogView.log(TLogLevel.ERROR, "连接海康大线扫失败");
                replyCmd(aSocket, jsonReturn);
            }
            else//连接成功，检测帧率
            {
                if (!aJsonCmd.ContainsKey("ScanSpeed"))
                {
                    valreVo.TLogView.log(TLogLevel.ERROR, "缺少关键字ScanSpeed！");
                    replyCmd(aSocket, jsonReturn);
                }
                else
                {
                    // float.Parse follows the current culture, so the decimal separator in
                    // ScanSpeed must match it. A value it rejects throws into dataReceived's
                    // catch, and no reply is sent.
                    float ScanSpeed = float.Parse(aJsonCmd["ScanSpeed"].ToString());
                    //  描线精度是0.5mm/周，临界先按照一周四个点计算，因此要求相机每秒采集两倍扫描速度的行数
                    int scanFrame = (int)(ScanSpeed * 2);
                    if(scanFrame > 1000)
                    {
                        valreVo.TLogView.log(TLogLevel.ERROR, "大线扫扫描帧率到达上限，无法满足要求");
                        valreVo.TLogView.log2Host(TLogLevel.ERROR,"大线扫实际扫描帧率到达上限，无法满足要求，请降低扫描速度" );
                    }
                    // Worked example: ScanSpeed 250 gives scanFrame 500, which is written as the
                    // frame rate of device 0. ScanSpeed 120.7 gives 241.4, which the int cast
                    // truncates to 241. The data type is switched to 3D before the rate is
                    // written.
                    Common.PointCloudRef.setCamDataType3D(0);
                    Common.PointCloudRef.setCamFrame(0, scanFrame);
                    valreVo.TLogView.log(TLogLevel.INFO, string.Format("设置大线扫扫描帧率：{0}", scanFrame));
                    

                    // The rate read back from the camera decides the result, not the rate that was
                    // requested, because the camera can settle below scanFrame.
                    int actualScanFrame = Common.PointCloudRef.getCamActualFrame(0);
                    valreVo.TLogView.log(TLogLevel.INFO, string.Format("大线扫实际扫描帧率：{0}", actualScanFrame));

                    // An actual rate equal to or above the requested one passes. For scanFrame
                    // 500, an actual 480 fails and an actual 500 succeeds.
                    if (actualScanFrame < scanFrame)
                    {
                        valreVo.TLogView.log(TLogLevel.ERROR, "大线扫实际扫描帧率无法满足要求");
                        valreVo.TLogView.log2Host(TLogLevel.ERROR, "大线扫实际扫描帧率无法满足要求，请检查相机曝光，相机ROI参数是否合理");
                        Common.PointCloudRef.disConnectHikCam();
                        replyCmd(aSocket, jsonReturn);
                    }
                    else
                    {
                        // The camera is disconnected on both outcomes, so after this command
                        // isHikConnected(0) is false again, which is the state this command and
                        // the trigger command check for before connecting.
                        Common.PointCloudRef.disConnectHikCam();
                        jsonReturn["Result"] = true;
                        replyCmd(aSocket, jsonReturn);
                    }
                }
            }
        }

        /// <summary>
        /// Answers with the base directory of the configured line-scan camera's point clouds. Like
        /// the reconstruction start command, it checks the Hik camera before the SSZN one.
        /// </summary>
        private void doCmd_GetPCReconstructionDataFilePath(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_GetPCReconstructionDataFilePath,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            string filePath = "";
            if (Common.PointCloudRef.isHaveHikCam())
                filePath = Common.PointCloudRef.getHikPointCloudBaseDir(0);
            else if (Common.PointCloudRef.isHaveSSZNCam())
                filePath = Common.PointCloudRef.getSSZNPointCloudBaseDir();
            else
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "当前未配置大线扫相机！");
                replyCmd(aSocket, jsonReturn);
                return;
            }

            // An empty directory string counts as failure, and the reply then has Result false and
            // no FilePath key.
            if (filePath.Length == 0)
            {
                replyCmd(aSocket, jsonReturn);
            }
            else
            {
                // FilePath is present only on success, so a client must check Result before
                // reading it.
                jsonReturn.Add("FilePath", filePath);
                jsonReturn["Result"] = true;
                replyCmd(aSocket, jsonReturn);
            }
        }

        /// <summary>
        /// 深视相机暂停相机扫描
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_ThirdCamPauseScan(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_SetThirdCamPause,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            if (!aJsonCmd.ContainsKey("IsPause"))
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "缺少关键字IsPause！");
                replyCmd(aSocket, jsonReturn);
                return;
            }

            // bool.Parse accepts only true or false, case-insensitive and with surrounding
            // whitespace allowed. Any other text throws into dataReceived's catch, and no reply is
            // sent.
            bool isPause = bool.Parse(aJsonCmd["IsPause"].ToString());
            // Stays false when neither camera type is configured, so that case also replies Result
            // false, without a log entry.
            bool isOk = false;

            // The Hik camera takes precedence when both are configured. pauseHikScan and
            // pauseSSZNScan receive isPause unchanged and decide success through their return
            // value.
            if (Common.PointCloudRef.isHaveHikCam())
            {
                isOk = Common.PointCloudRef.pauseHikScan(isPause);
            }
            else if (Common.PointCloudRef.isHaveSSZNCam())
            {
                isOk = Common.PointCloudRef.pauseSSZNScan(isPause);
            }
            
            if (!isOk)
            {
                replyCmd(aSocket, jsonReturn);
                return;
            }
            else
            {
                jsonReturn["Result"] = true;
                replyCmd(aSocket, jsonReturn);
            }
        }

        /// <summary>
        /// 深视标定相机的中心点（nsc坐标系上的坐标点）
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private unsafe void doCmd_GetThirdCamCalibPtTCP(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_GetThirdCamCalibPtTCP,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            // 标定点世界坐标
            double nscX = 0.0;
            double nscY = 0.0;
            double nscZ = 0.0;

            // isOk stays false when neither camera is configured, which gives Result false and the
            // error log below.
            bool isOk = false;
            // Unlike the reconstruction and path commands, this one checks the SSZN camera first,
            // so when both are configured the SSZN result is used.
            if (Common.PointCloudRef.isHaveSSZNCam())
            {
                // The three doubles are written through pointers, which is why the method is
                // declared unsafe.
                isOk = Common.PointCloudRef.getSSZNCalibPtWcs(  //计算出的大线扫位置镜头坐标已经转换到了nsc坐标系下
                    &nscX,
                    &nscY,
                    &nscZ);
            }
            else if (Common.PointCloudRef.isHaveHikCam())
            {
                // 为了获取到清晰图像，临时将相机曝光设置为5000
                int temp = Common.PointCloudRef.getCamAbsExposureTime(0);

                // temp holds the exposure read before the change. Image pushing is stopped before
                // 5000 is set, and the restore and startCaptureImgs then run whether
                // getHikCalibPtWcs succeeded or not.
                Common.PointCloudRef.stopCaptureImgs(0); // 停止推送图像
                Common.PointCloudRef.setCamAbsExposureTime(0, 5000);

                isOk = Common.PointCloudRef.getHikCalibPtWcs( //计算出的大线扫位置镜头坐标已经转换到了nsc坐标系下
                    &nscX,
                    &nscY,
                    &nscZ);

                Common.PointCloudRef.setCamAbsExposureTime(0, temp);
                Common.PointCloudRef.startCaptureImgs(0);// 开始推送图像
            }
            
            if (!isOk)
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机获取世界坐标点失败");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            else
            {
                // X, Y and Z are added only on success; the failure reply carries just Cmd, Id and
                // Result.
                jsonReturn["Result"] = true;
                jsonReturn.Add("X", nscX);
                jsonReturn.Add("Y", nscY);
                jsonReturn.Add("Z", nscZ);
                replyCmd(aSocket, jsonReturn);
            }
        }

        /// <summary>
        /// 开始第三相机（深视相机）/高视野相机接收标定信息（信息包括相机图像信息，机器人位置信息）
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_TriggerThirdCamCalib(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_TriggerThirdCamCalib,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            // Without IsOpen the command cannot tell opening from closing, so it fails before any
            // camera is touched.
            if (!aJsonCmd.ContainsKey("IsOpen"))
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "缺少关键字IsOpen！");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            else
            {
                // IsOpen true opens calibration collection on the configured camera and false
                // closes it. As in the other calibration handlers, the SSZN camera is checked
                // first.
                bool doOpen = bool.Parse(aJsonCmd["IsOpen"].ToString());
                if (Common.PointCloudRef.isHaveSSZNCam())
                {
                    // On open, an SSZN camera still connected from an earlier session is
                    // disconnected first, so beginHandEyeCalibScan always starts from a
                    // disconnected camera.
                    if (doOpen)
                    {
                        if (Common.PointCloudRef.isSSZNConnected()) //防止以前连接上了手动关闭软件后又开启
                        {
                            Common.PointCloudRef.disConnectSSZNCam();
                        }
                    }

                    // 开/停采集
                    bool res = false;
                    // beginHandEyeCalibScan and closeHandEyeCalibScan carry no camera prefix and
                    // are called only on the SSZN branch.
                    if (doOpen)
                        res = Common.PointCloudRef.beginHandEyeCalibScan();
                    else
                        res = Common.PointCloudRef.closeHandEyeCalibScan();
                    if (!res)
                    {
                        valreVo.TLogView.log(TLogLevel.ERROR, "开启/关闭深视标定信息采集失败！");
                        replyCmd(aSocket, jsonReturn);
                        return;
                    }
                    else
                    {
                        if (doOpen)
                        {
                            // ShareMemory[0] records the camera as active. The optional setSSShow
                            // callback runs on the thread pool through Task.Run, so the reply
                            // below does not wait for it; when no callback is set, ?. makes the
                            // task do nothing.
                            Common.ShareMemory[0].setSSZNCamStatus(true);
                            Task.Run(() => Common.setSSShow?.Invoke(true));
                        }
                        else
                        {
                            // The SSZN camera is disconnected only after closeHandEyeCalibScan
                            // succeeded. A failed close returns above with the camera still
                            // connected and its status unchanged.
                            Common.PointCloudRef.disConnectSSZNCam();
                            Common.ShareMemory[0].setSSZNCamStatus(false);
                            Task.Run(() => Common.setSSShow?.Invoke(false));
                        }
                    }

                }
                else if (Common.PointCloudRef.isHaveHikCam())
                {
                    //指令接收后关闭软件先关灯
                    bool isConnected = false;
                    // Unlike the SSZN branch, an already connected Hik camera is refused rather
                    // than reconnected, which matches the check in the reconstruction start
                    // command.
                    if (doOpen)
                    { 
                        if (Common.PointCloudRef.isHikConnected(0))
                        {
                            valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机正在被其他流程占用，请先断开相机连接！");
                            replyCmd(aSocket, jsonReturn);
                            return;
                        }
                        isConnected = Common.PointCloudRef.connectHikCam();
                        Common.PointCloudRef.startCaptureImgs(0);// 开始推送图像
                    }
                    else
                    {
                        // Closing the Hik camera stops pushing and disconnects without checking
                        // any result, so the close path of this branch always ends with Result
                        // true.
                        Common.PointCloudRef.stopCaptureImgs(0); // 停止推送图像
                        Common.PointCloudRef.disConnectHikCam();
                    }
                    if (doOpen)
                    {
                        // A failed connectHikCam leaves the shared status untouched and answers
                        // Result false.
                        if (isConnected)
                        {
                            Common.ShareMemory[0].setHikCamStatus(true);
                            Task.Run(() => Common.setHikShow?.Invoke(true));
                        }
                        else
                        {
                            replyCmd(aSocket, jsonReturn);
                            return;
                        }
                    }
                    else
                    {
                        Common.ShareMemory[0].setHikCamStatus(false);
                        Task.Run(() => Common.setHikShow?.Invoke(false));
                    }
                }
                else
                {
                    // No line-scan camera is configured: the reply is Result false, and nothing is
                    // logged.
                    replyCmd(aSocket, jsonReturn);
                    return;
                }
                // Reached only by the successful open or close paths of either branch.
                jsonReturn["Result"] = true;
                replyCmd(aSocket, jsonReturn);
            }
        }

        /// <summary>
        /// 设置第三相机（深视相机）的手眼矩阵
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_SetThirdCamCalibMatrix(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_SetThirdCamCalibMatrix,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            List<double> handEyeMatrix = new List<double>();
            // get44MatrixFromJson fills handEyeMatrix from the HandEyeMatrix key. When it returns
            // false, the command fails without touching either camera.
            if (!get44MatrixFromJson(aJsonCmd, "HandEyeMatrix", ref handEyeMatrix))
            {
                replyCmd(aSocket, jsonReturn);
                return;
            }
            // SSZN is checked first, and the matrix goes to index 0 of whichever camera type is
            // configured. A setter that returns false fails the command.
            if(Common.PointCloudRef.isHaveSSZNCam())
            {
                if (!Common.PointCloudRef.setSSZNHandEyeMatrix(handEyeMatrix, 0))//设置矩阵
                {
                    valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机设置手眼参数失败");
                    replyCmd(aSocket, jsonReturn);
                    return;
                } 
            }
            else if (Common.PointCloudRef.isHaveHikCam())
            {
                if (!Common.PointCloudRef.setHikHandEyeMatrix(handEyeMatrix, 0))//设置矩阵
                {
                    valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机设置手眼参数失败");
                    replyCmd(aSocket, jsonReturn);
                    return;
                }
            }
            else
            {
                // No line-scan camera is configured, so the parsed matrix is discarded and the
                // command fails.
                valreVo.TLogView.log(TLogLevel.ERROR, "当前未配置大线扫相机！");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            jsonReturn["Result"] = true;
            replyCmd(aSocket, jsonReturn);
        }

        /// <summary>
        /// 获取深视获取的点云数据中心 or 海康棋盘格时标定板中心
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private unsafe void doCmd_GetThirdCamCalibPt(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_GetThirdCamCalibPt,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            // 光条中点图像坐标
            double camX = 0.0;
            double camY = 0.0;
            double camZ = 0.0;
            // The return values of addSSZNCalibPt and addHikCalibPt are not used, so success is
            // judged only from the three coordinates they write.
            if (Common.PointCloudRef.isHaveSSZNCam())
            {
                Common.PointCloudRef.addSSZNCalibPt(&camX, &camY, &camZ);
            }
            else if (Common.PointCloudRef.isHaveHikCam())
            {
                // 为了获取到清晰图像，临时将相机曝光设置为5000
                int temp = Common.PointCloudRef.getCamAbsExposureTime(0);

                // This is the same exposure swap as in the world-point command: save the old
                // exposure, stop pushing, set 5000, then restore both afterwards.
                Common.PointCloudRef.stopCaptureImgs(0); // 停止推送图像
                Common.PointCloudRef.setCamAbsExposureTime(0, 5000);

                Common.PointCloudRef.addHikCalibPt(&camX, &camY, &camZ);

                Common.PointCloudRef.setCamAbsExposureTime(0, temp);
                Common.PointCloudRef.startCaptureImgs(0);// 开始推送图像
            }
            
            // 三个维度数据都为0，就认为数据异常
            if ((Math.Abs(camX)< double.Epsilon)
                && (Math.Abs(camY) < double.Epsilon)
                && (Math.Abs(camZ) < double.Epsilon))
            {
                // A point exactly at the camera origin is reported as a failure. So is the case
                // where neither camera is configured, because all three values then stay 0.0.
                valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机获取相机坐标点失败");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            else
            {
                //沟槽中心的结果
                if (Common.PointCloudRef.isHaveHikCam())
                {
                    // Only the Hik branch shows the detected Y and Z, through the optional
                    // setHikDetectResShow callback. The call runs on the command's own thread,
                    // unlike the Task.Run calls in the trigger command.
                    Common.setHikDetectResShow?.Invoke(camY, camZ);
                }
                //坐标系如果是以3个3Dcm线激光器为标定参考面的那么不需要处理，目前采用的方案是是深视标定模式下记录当前中点坐标
                //但是传给机器人C++的时候需要统一为world坐标系(即以机器人基坐标为原点的坐标系)，世界坐标转换成NCS坐标时使用TB_ToolEnd到TB_Tool矩阵
                List<double> camCoordinate = new List<double>() { camX, camY, camZ }; //三轴平台 深视 Y分量 Z分量

                // The coordinates are sent under CamCoordinate in X, Y, Z order.
                jsonReturn["CamCoordinate"] = new JArray { camCoordinate };
                jsonReturn["Result"] = true;
                replyCmd(aSocket, jsonReturn);
            }
        }

        /// <summary>
        /// 获取第三相机（深视相机）的手眼矩阵
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_GetThirdCamCalibMatrix(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_GetThirdCamCalibMatrix,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            // Stays empty if neither camera is configured, so the count check below fails. Any
            // length other than the 16 values of a 4x4 matrix is reported as a failure.
            List<double> handEyeMatrix = new List<double>();
            if (Common.PointCloudRef.isHaveSSZNCam())
                Common.PointCloudRef.getSSZNHandEyeMatrix(handEyeMatrix, 0);
            else if (Common.PointCloudRef.isHaveHikCam())
                Common.PointCloudRef.getHikHandEyeMatrix(handEyeMatrix, 0);
            
            if (handEyeMatrix.Count != 16)
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "大线扫相机获取手眼矩阵失败");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            else
            {
                //返回深视相机手眼矩阵到C++端
                jsonReturn["HandEyeMatrix"] = new JArray { handEyeMatrix };
                jsonReturn["Result"] = true;
                replyCmd(aSocket, jsonReturn);
            }
        }

        /// <summary>
        /// 暂停第三相机（深视相机）点云数据保存
        /// </summary>
        /// <param name="aSocket"></param>
        /// <param name="aJsonCmd"></param>
        private void doCmd_ThirdCamStopScan(Socket aSocket, JObject aJsonCmd)
        {
            // 默认返回为数据异常
            JObject jsonReturn = new JObject
            {
                ["Cmd"] = CMD_ThirdCamStopScan,
                ["Id"] = aJsonCmd["Id"],
                ["Result"] = false
            };

            // Hik is checked first here as well. Ending the scan must succeed before the camera is
            // disconnected and its ShareMemory[0] status cleared, so a failed end leaves the
            // camera connected and the status as it was.
            if (Common.PointCloudRef.isHaveHikCam())
            {
                // 停止采集点云数据
                if (!Common.PointCloudRef.endHikScan(0))
                {
                    valreVo.TLogView.log(TLogLevel.ERROR, "海康相机停止扫描，获取扫描点云失败");
                    replyCmd(aSocket, jsonReturn);
                    return;
                }
                Common.PointCloudRef.disConnectHikCam();
                Common.ShareMemory[0].setHikCamStatus(false);
            }
            else if (Common.PointCloudRef.isHaveSSZNCam())
            {
                // 停止采集点云数据
                if (!Common.PointCloudRef.endScan(0))
                {
                    valreVo.TLogView.log(TLogLevel.ERROR, "深视相机停止扫描，获取扫描点云失败");
                    replyCmd(aSocket, jsonReturn);
                    return;
                }
                // endScan(0) is the SSZN call. The same order applies as for Hik: end the scan,
                // disconnect, then clear the shared status.
                Common.PointCloudRef.disConnectSSZNCam();
                Common.ShareMemory[0].setSSZNCamStatus(false);
            }
            else
            {
                valreVo.TLogView.log(TLogLevel.ERROR, "当前未配置大线扫相机！");
                replyCmd(aSocket, jsonReturn);
                return;
            }
            // Result true is sent only after the camera has been disconnected and marked inactive
            // in ShareMemory[0].
            jsonReturn["Result"] = true;
            replyCmd(aSocket, jsonReturn);
        }
    }
}
