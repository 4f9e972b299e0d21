/*
 * Exposes native point-cloud, camera, rough-locate and model-library services to managed callers
 * through thin wrapper classes. Each wrapper method forwards its arguments to an object returned
 * by Module1.CloudSystem(), Module1.CamDeviceManager(), Module1.RoughLocator() or
 * Module1.ModelLibrary(), so the working state lives in those objects and not in the wrappers. The
 * parameter classes fill their defaults in their constructors, and several of them nest fresh
 * sub-objects, so a new instance can be used without further setup. Fixed-size opaque structs
 * reserve storage for native objects, and the helper classes in namespace e build module-load
 * exception text and run handlers registered for domain unload or process exit.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using ManageCpp;

/// <summary>
/// Holds the step-plane detection settings in public mutable fields. The constructor runs the full
/// reset, so a new instance already holds the defaults: for example mVoxelLeaf 1, mFittingDistance
/// 1, mFittingPlaneRatio 0.01, mCoarseError_angle 15 and mCoarseError_dis_step 30.
/// </summary>
public class TStepPlaneParamRef : IDisposable {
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
    public float mCoarseError_dis_step;
    /// <summary>
    /// Calls the full reset so that no field keeps its CLR default of false or 0. For example,
    /// mIsModelAnalyseOn starts true and not false.
    /// </summary>
    public TStepPlaneParamRef() {
        resetAllParaToDefault();
    }
    /// <summary>
    /// Calls resetKeyBoolParaToDefault first for the three key flags, then sets the other eight
    /// fields itself. A new field must be added to one of these two methods, or a reset will leave
    /// it unchanged.
    /// </summary>
    public void resetAllParaToDefault() {
        resetKeyBoolParaToDefault();
        mIsInnerAngle = true;
        mVoxelLeaf = 1;
        mFittingDistance = 1;
        mFittingPlaneRatio = 0.01f;
        mCoarseError_angle = 15;
        mIsRemoveGroundOn = false;
        mRemoveGroundOffset = 0;
        // Uses the same 30 that resetSpecialParaToDefault restores, so both reset paths agree on
        // this value.
        mCoarseError_dis_step = 30;

    }
    /// <summary>
    /// Restores only mCoarseError_dis_step, to 30. Every other field keeps its current value,
    /// including the related mCoarseError_angle.
    /// </summary>
    public void resetSpecialParaToDefault() {
        mCoarseError_dis_step = 30;
    }
    /// <summary>
    /// Sets only the three key flags: model analysis on, local registration off and CAD buffer data
    /// off. The full reset calls this method, so these defaults are defined in one place.
    /// </summary>
    public void resetKeyBoolParaToDefault() {
        mIsModelAnalyseOn = true;
        mIsLocalRegistrationOn = false;
        mIsCadBufDataOn = false;
    }
    /// <summary>
    /// The body is empty, so the public Dispose only calls GC.SuppressFinalize. A derived class can
    /// override this method and receives true from Dispose().
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
    }
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Managed facade for point-cloud loading, collection, detection and the two camera families. It
/// owns six parameter or result objects created in the constructor. Every operation is forwarded to
/// Module1.CloudSystem(), so loaded clouds, collection state and detection results are held there
/// and not in this instance.
/// </summary>
public class TPointCloudRef : IDisposable {
    public TTestParaRef testParaRef;
    public T2PlaneParamRef m2planeParaRef;
    public T3PlaneParamRef m3planeParaRef;
    public TStepPlaneParamRef mStepPlaneParaRef;
    public TGeneralParamRef mGeneralParamRef;
    /// <summary>
    /// Passed to the cloud system by detectCloud_dataSet2Plane, so dataset two-plane results for
    /// this instance are reached through this field.
    /// </summary>
    public TDataSetResRef mDataSetResRef;
    /// <summary>
    /// Gives each field a fresh object, so two TPointCloudRef instances never share parameter
    /// objects. They still work on whatever Module1.CloudSystem() returns.
    /// </summary>
    public TPointCloudRef() {
        testParaRef = new TTestParaRef();
        m2planeParaRef = new T2PlaneParamRef();
        m3planeParaRef = new T3PlaneParamRef();
        mStepPlaneParaRef = new TStepPlaneParamRef();
        mGeneralParamRef = new TGeneralParamRef();
        mDataSetResRef = new TDataSetResRef();
    }

    /// <summary>
    /// Disposes testParaRef, m2planeParaRef, m3planeParaRef, mGeneralParamRef and mDataSetResRef
    /// through IDisposable. The null checks let a caller set one of these fields to null before
    /// disposal without causing a NullReferenceException.
    /// </summary>
    private void disposeParams() {
        if (testParaRef != null)
            ((IDisposable)testParaRef).Dispose();
        if (m2planeParaRef != null)
            ((IDisposable)m2planeParaRef).Dispose();
        if (m3planeParaRef != null)
            ((IDisposable)m3planeParaRef).Dispose();
        if (mGeneralParamRef != null)
            ((IDisposable)mGeneralParamRef).Dispose();
        if (mDataSetResRef != null)
            ((IDisposable)mDataSetResRef).Dispose();
    }

    /// <summary>
    /// Sets the language on the cloud system object and not on this instance, so every other caller
    /// of Module1.CloudSystem() sees the change.
    /// </summary>
    public void loadCloudDetectLanguageRef(ManageCpp.LanguageTypeRef aLanguage) => Module1.CloudSystem().language = aLanguage;
    public string getCurrentTime(int aFormat) => Module1.getCurTime(aFormat);

    /// <summary>
    /// Loads a cloud file for one robot index. Showing it is a separate call, showSceneCloud, or
    /// the combined loadAndShow below.
    /// </summary>
    public void loadCloud(string aFileName, int aRobotIdx) => Module1.CloudSystem().loadCloud(aFileName, aRobotIdx);
    public void loadCamOriPos(string aFileName, int aRobotIdx) => Module1.CloudSystem().loadCamOriPos(aFileName, aRobotIdx);
    public void showSceneCloud(int aRobotIdx) => Module1.CloudSystem().showSceneCloud(aRobotIdx);
    /// <summary>
    /// loadAndShowPointCloud and loadCloudAndShow make the identical loadAndShow call, so callers
    /// can use either name with the same effect.
    /// </summary>
    public void loadAndShowPointCloud(string aFileName, int aRobotIdx) => Module1.CloudSystem().loadAndShow(aFileName, aRobotIdx);
    public void loadCloudAndShow(string aFileName, int aRobotIdx) => Module1.CloudSystem().loadAndShow(aFileName, aRobotIdx);
    public void closePointCloudPopWindow() => Module1.CloudSystem().closePopWindows();
    public void loadLocalMeshModel(string aFileName, [MarshalAs(UnmanagedType.U1)] bool aIsCScript, int aRobotIdx) => Module1.CloudSystem().loadModel(aFileName, aRobotIdx);
    /// <summary>
    /// Forwards the CAD buffer file name, the weld id and the robot index together to loadCadBuf.
    /// </summary>
    public void loadCadBufAllData(string aFileName, long aWeldId, int aRobotIdx) => Module1.CloudSystem().loadCadBuf(aFileName, aWeldId, aRobotIdx);
    public string renameFileToPCD(string aFileName, int aRobotIdx) => Module1.CloudSystem().renameFileToPCD(aFileName);
    /// <summary>
    /// Returns the string produced by the cloud system's transformOBJAndSave for the given file and
    /// weld parameters.
    /// </summary>
    public string transformOBJAndSave(string aFileName, TWeldModelParaRef aWeldPara, int aRobotIdx) => Module1.CloudSystem().transformOBJAndSave(aFileName, aWeldPara);
    public void turnPointCloudBinaryToASCII(string aFileName) => Module1.CloudSystem().turnBinaryToAscii(aFileName);

    /// <summary>
    /// The startDetect overload chosen at compile time fixes the detection type. Weld model
    /// parameters carry their own cloudType. Registration maps to eRegistDetect, runway to
    /// eCloudRunWay, cylinder-to-plane to eCylinder2Plane, intersecting cylinders to e2Cylinder and
    /// butt weld to eButtWeld.
    /// </summary>
    public void startDetect(TWeldModelParaRef aParam, int aRobotIdx) => Module1.CloudSystem().startDetect(aParam, aParam.cloudType, aRobotIdx);
    public void startDetect(TRegistDetectParamRef aParam, int aRobotIdx) => Module1.CloudSystem().startDetect(aParam, TCloudType.eRegistDetect, aRobotIdx);
    public void startDetect(TRunWayDetectParam aParam, int aRobotIdx) => Module1.CloudSystem().startDetect(aParam, TCloudType.eCloudRunWay, aRobotIdx);
    public void startDetect(TCylinder2PlaneDetectParamRef aParam, int aRobotIdx) => Module1.CloudSystem().startDetect(aParam, TCloudType.eCylinder2Plane, aRobotIdx);
    public void startDetect(TIntersectingCylindersParamRef aParam, int aRobotIdx) => Module1.CloudSystem().startDetect(aParam, TCloudType.e2Cylinder, aRobotIdx);
    /// <summary>
    /// Compares mModelType, an int, with the enum's int values. Only eCutoffCylinder and
    /// eFullCylinder are passed through as themselves; any other value, even one outside the enum,
    /// becomes eArbitraryCurves. For example, (int)eFullCylinder starts eFullCylinder, while
    /// (int)eButtWeld starts eArbitraryCurves.
    /// </summary>
    public void startDetect(TArbitraryCurvesParamRef aParam, int aRobotIdx) =>
        Module1.CloudSystem().startDetect(aParam, aParam.mModelType == (int)TCloudType.eCutoffCylinder || aParam.mModelType == (int)TCloudType.eFullCylinder ? (TCloudType)aParam.mModelType : TCloudType.eArbitraryCurves, aRobotIdx);
    public void startDetect(TButtWeldCloudParamRef aParam, int aRobotIdx) => Module1.CloudSystem().startDetect(aParam, TCloudType.eButtWeld, aRobotIdx);
    /// <summary>
    /// Takes no parameter object, only the robot index, so detection runs on the cloud and settings
    /// the cloud system already holds for that robot.
    /// </summary>
    public void detectCurCloud(int aRobotIdx) => Module1.CloudSystem().detectCurCloud(aRobotIdx);
    /// <summary>
    /// Reports the current detection type for a robot. A caller can use it to choose which typed
    /// result getter below matches.
    /// </summary>
    public TCloudType getCurDetectType(int aRobotIdx) => Module1.CloudSystem().getCurDetectType(aRobotIdx);
    /// <summary>
    /// Most result getters call the generic result&lt;T&gt; with the robot index and choose the
    /// result type through T. The arbitrary-curves and butt-weld results use the separate
    /// curvesResult and buttResult calls.
    /// </summary>
    public TCloudDetectRes_3Plane getWeldSeam_3Plane(int aRobotIdx) => Module1.CloudSystem().result<TCloudDetectRes_3Plane>(aRobotIdx);
    public TCloudDetectRes_2Plane getWeldSeam_2Plane(int aRobotIdx) => Module1.CloudSystem().result<TCloudDetectRes_2Plane>(aRobotIdx);
    public TCloudDetectRes_stepPlane getWeldSeam_stepPlane(int aRobotIdx) => Module1.CloudSystem().result<TCloudDetectRes_stepPlane>(aRobotIdx);
    public TRunWayDetectRes_Csharp getWeldSeam_Runway(int aRobotIdx) => Module1.CloudSystem().result<TRunWayDetectRes_Csharp>(aRobotIdx);
    public TCylinder2PlaneDetectResRef getWeldSeam_Cylinder2Plane(int aRobotIdx) => Module1.CloudSystem().result<TCylinder2PlaneDetectResRef>(aRobotIdx);
    public TIntersectingCylindersResRef getWeldSeam_2Cylinder(int aRobotIdx) => Module1.CloudSystem().result<TIntersectingCylindersResRef>(aRobotIdx);
    public TCloudDetectRes_ArbitraryCurvesRef getWeldSeam_ArbitraryCurves(int aRobotIdx) => Module1.CloudSystem().curvesResult(aRobotIdx);
    public TButtWeldCloudDetectResRef getWeldSeam_ButtCloudWeld(int aRobotIdx) => Module1.CloudSystem().buttResult(aRobotIdx);
    public TRegistDetectRes getWeldSeam_regist(int aRobotIdx) => Module1.CloudSystem().result<TRegistDetectRes>(aRobotIdx);
    /// <summary>
    /// Forwards the break flag and the robot index. The bool is marshalled as a single byte (U1)
    /// for native callers.
    /// </summary>
    public void breakLoopAfterDetectCache([MarshalAs(UnmanagedType.U1)] bool aIsBreak, int aRobotIdx) => Module1.CloudSystem().breakLoopAfterDetectCache(aIsBreak, aRobotIdx);
    /// <summary>
    /// Passes aZData, a list of point lists, and the head-vector list to the cloud system's
    /// detectBoxColumnGroove. The bool result is marshalled as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool detectBoxColumnGroove(System.Collections.Generic.List<System.Collections.Generic.List<ManageCpp.Point3D>> aZData, System.Collections.Generic.List<ManageCpp.Point3D> aHeadVec, int aRobotIdx, int aCamIdx) =>
        Module1.CloudSystem().detectBoxColumnGroove(aZData, aHeadVec);

    /// <summary>
    /// Starts dataset work from a CSV file name. analyseDataSetSingleResult then takes one cloud
    /// file name, and closeDataSet takes no argument.
    /// </summary>
    public void initialDataSet(string aCsvFileName) => Module1.CloudSystem().initialDataSet(aCsvFileName);
    public void analyseDataSetSingleResult(string aCloudFileName) => Module1.CloudSystem().analyseDataSetSingleResult(aCloudFileName);
    public void closeDataSet() => Module1.CloudSystem().closeDataSet();
    /// <summary>
    /// Hands the plan id to detectDataSet2Plane together with this instance's mDataSetResRef.
    /// </summary>
    public void detectCloud_dataSet2Plane(int aPlanId) => Module1.CloudSystem().detectDataSet2Plane(aPlanId, mDataSetResRef);

    /// <summary>
    /// Collection control by robot index. Collection begins with a TScanPointCloudRef, pauses and
    /// continues with the index alone, and stops with two flags, aNeedCreatePc and aIsDbg, which
    /// are forwarded unchanged.
    /// </summary>
    public void beginCollectCloud(ManageCpp.TScanPointCloudRef aParam, int aRobotIdx) => Module1.CloudSystem().beginCollectCloud(aParam, aRobotIdx);
    public void pauseCollectCloud(int aRobotIdx) => Module1.CloudSystem().pauseCollect(aRobotIdx);
    public void continueCollectCloud(int aRobotIdx) => Module1.CloudSystem().continueCollect(aRobotIdx);
    public void stopCollectCloud(int aRobotIdx, [MarshalAs(UnmanagedType.U1)] bool aNeedCreatePc, [MarshalAs(UnmanagedType.U1)] bool aIsDbg) =>
        Module1.CloudSystem().stopCollectCloud(aRobotIdx, aNeedCreatePc, aIsDbg);
    /// <summary>
    /// current_collect_cnt and get_line_distance read their values from the cloud system for the
    /// given robot. Nothing is cached in this object.
    /// </summary>
    public int current_collect_cnt(int aRobotIdx) => Module1.CloudSystem().collectCount(aRobotIdx);
    public double get_line_distance(int aRobotIdx) => Module1.CloudSystem().getLineDistance(aRobotIdx);
    public void getPauseScanLineIdx(TWeldModelParaRef aWeldPara, int aRobotIdx) => Module1.CloudSystem().getPauseScanLineIdx(aWeldPara, aRobotIdx);
    public string getFileName_save_cloud(int aRobotIdx) => Module1.CloudSystem().getFileName_save_cloud(aRobotIdx);
    public string getCurPointCloudDir(int aRobotIdx) => Module1.CloudSystem().getCurPointCloudDir(aRobotIdx);
    public TScanGrooveRef getScanGrooveRes(int aRobotIdx) => Module1.CloudSystem().getScanGrooveRes(aRobotIdx);
    public ManageCpp.Point3D getCurCamDeviceOriPos(int aRobotIdx) => Module1.CloudSystem().getCurCamDeviceOriPos(aRobotIdx);

    /// <summary>
    /// The camera calls below fall into two families through the bool passed to shared cloud-system
    /// methods. true selects the Hik side and false the SSZN side for connect, disconnect,
    /// isConnected, startScan, endScan, pauseScan, setMidPath, baseDir, setHandEye, getHandEye,
    /// calibPoint and calibPointWcs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool isHaveHikCam() => Module1.CloudSystem().isHaveHikCam();
    [return: MarshalAs(UnmanagedType.U1)]
    public bool isHaveSSZNCam() => Module1.CloudSystem().isHaveSSZNCam();
    [return: MarshalAs(UnmanagedType.U1)]
    public bool isSetOnJ1() => Module1.CloudSystem().isSetOnJ1();
    /// <summary>
    /// Connects the Hik side by passing true. connectSSZNCam makes the same call with false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool connectHikCam() => Module1.CloudSystem().connect(true);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool disConnectHikCam() => Module1.CloudSystem().disconnect(true);
    /// <summary>
    /// Asks the connection state of the Hik side through isConnected(true). The scanning query
    /// below uses isScanning(true) in the same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool isHikConnected(int aCamIdx) => Module1.CloudSystem().isConnected(true);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool isHikScaning(int aCamIdx) => Module1.CloudSystem().isScanning(true);
    /// <summary>
    /// startHikScan and endHikScan use startScan(true) and endScan(true). The unprefixed startScan
    /// and endScan further down pass false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool startHikScan(int aCamIdx) => Module1.CloudSystem().startScan(true);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool endHikScan(int aCamIdx) => Module1.CloudSystem().endScan(true);
    /// <summary>
    /// The first argument, true, selects the Hik side. The caller's aIsPause is forwarded as the
    /// second argument.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool pauseHikScan([MarshalAs(UnmanagedType.U1)] bool aIsPause) => Module1.CloudSystem().pauseScan(true, aIsPause);
    /// <summary>
    /// start and stop map to setCapture(true) and setCapture(false). Here the bool is the capture
    /// state and not the Hik/SSZN selector.
    /// </summary>
    public void startCaptureImgs(int aCamIdx) => Module1.CloudSystem().setCapture(true);
    public void stopCaptureImgs(int aCamIdx) => Module1.CloudSystem().setCapture(false);
    public Bitmap getCurCaptureImg(int aCamIdx) => Module1.CloudSystem().getCurCaptureImg();
    public Bitmap getCurDetectResImg() => Module1.CloudSystem().getCurDetectResImg();
    /// <summary>
    /// Each Hik setting is read through getHik with a lambda that picks one field of the settings
    /// object. It is written through setHik with a lambda that assigns the caller's value. setHik
    /// returns nothing, so these setters report no success.
    /// </summary>
    public int getCamAbsExposureTime(int aCamIdx) => Module1.CloudSystem().getHik(c => c.exposure);
    public void setCamAbsExposureTime(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.exposure = aValue);
    public int getCamGain(int aCamIdx) => Module1.CloudSystem().getHik(c => c.gain);
    public void setCamGain(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.gain = aValue);
    public int getCamFrame(int aCamIdx) => Module1.CloudSystem().getHik(c => c.frame);
    public void setCamFrame(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.frame = aValue);
    /// <summary>
    /// Reads the achieved frame rate through its own getCamActualFrame call, while getCamFrame
    /// reads the frame setting through getHik.
    /// </summary>
    public int getCamActualFrame(int aCamIdx) => Module1.CloudSystem().getCamActualFrame();
    public int getCamImgWidth(int aCamIdx) => Module1.CloudSystem().getHik(c => c.width);
    public void setCamImgWidth(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.width = aValue);
    public int getCamImgHeight(int aCamIdx) => Module1.CloudSystem().getHik(c => c.height);
    public void setCamImgHeight(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.height = aValue);
    public int getCamImgOffsetX(int aCamIdx) => Module1.CloudSystem().getHik(c => c.offsetX);
    public void setCamImgOffsetX(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.offsetX = aValue);
    public int getCamImgOffsetY(int aCamIdx) => Module1.CloudSystem().getHik(c => c.offsetY);
    public void setCamImgOffsetY(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.offsetY = aValue);
    public ManageCpp.THikImageModeRef getCamDataType(int aCamIdx) => Module1.CloudSystem().getHikDataType();
    /// <summary>
    /// The 2D and 3D modes differ only in the dataType they write, ImageModeMono10 or ImageMode3D.
    /// getCamDataType reads the value back through getHikDataType.
    /// </summary>
    public void setCamDataType2D(int aCamIdx) => Module1.CloudSystem().setHik(c => c.dataType = ManageCpp.THikImageModeRef.ImageModeMono10);
    public void setCamDataType3D(int aCamIdx) => Module1.CloudSystem().setHik(c => c.dataType = ManageCpp.THikImageModeRef.ImageMode3D);
    /// <summary>
    /// Uses setHikChecked instead of setHik, so the down-sample assignment returns a bool,
    /// marshalled as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setHikLaserLineDownSample(int aCamIdx, int aValue) => Module1.CloudSystem().setHikChecked(c => c.downSample = aValue);
    public void setHikTimeStampCom(int aCamIdx, int aValue) => Module1.CloudSystem().setHik(c => c.timeStampCom = aValue);
    /// <summary>
    /// setHikMidFilePath and getHikPointCloudBaseDir call the shared setMidPath and baseDir with
    /// true. The SSZN versions further down pass false.
    /// </summary>
    public void setHikMidFilePath(int aCamIdx, string aPath) => Module1.CloudSystem().setMidPath(true, aPath);
    public string getHikPointCloudBaseDir(int aCamIdx) => Module1.CloudSystem().baseDir(true);
    /// <summary>
    /// The hand-eye matrix crosses as a List&lt;double&gt;. The set form returns the cloud system's
    /// bool, and the get form returns void and hands the caller's list to getHandEye.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setHikHandEyeMatrix(System.Collections.Generic.List<double> aMatrix, int aCamIdx) => Module1.CloudSystem().setHandEye(true, aMatrix);
    public void getHikHandEyeMatrix(System.Collections.Generic.List<double> aMatrix, int aCamIdx) => Module1.CloudSystem().getHandEye(true, aMatrix);
    /// <summary>
    /// Calibration point access for the Hik side calls Module1.writePoint with calibPoint(true), or
    /// with calibPointWcs(true) in the WCS form, and the three raw double pointers. The pointers
    /// must refer to valid memory during the call, and only the WCS form returns a bool.
    /// </summary>
    unsafe public void addHikCalibPt(double* aX, double* aY, double* aZ) => Module1.writePoint(Module1.CloudSystem().calibPoint(true), aX, aY, aZ);
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool getHikCalibPtWcs(double* aX, double* aY, double* aZ) => Module1.writePoint(Module1.CloudSystem().calibPointWcs(true), aX, aY, aZ);

    /// <summary>
    /// Connects the SSZN side by calling the same connect method with false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool connectSSZNCam() => Module1.CloudSystem().connect(false);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool disConnectSSZNCam() => Module1.CloudSystem().disconnect(false);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool isSSZNConnected() => Module1.CloudSystem().isConnected(false);
    /// <summary>
    /// The unprefixed startScan and endScan belong to the SSZN side because they pass false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool startScan(int aCamIdx) => Module1.CloudSystem().startScan(false);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool endScan(int aCamIdx) => Module1.CloudSystem().endScan(false);
    /// <summary>
    /// Pauses or resumes the SSZN side. false selects the camera family and aIsPause is forwarded
    /// second, in the same way as pauseHikScan.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool pauseSSZNScan([MarshalAs(UnmanagedType.U1)] bool aIsPause) => Module1.CloudSystem().pauseScan(false, aIsPause);
    /// <summary>
    /// openLaser and closeLaser call setLaser(true) and setLaser(false). The bool here is the laser
    /// state, not the camera selector.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool openLaser() => Module1.CloudSystem().setLaser(true);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool closeLaser() => Module1.CloudSystem().setLaser(false);
    /// <summary>
    /// SSZN settings go through setSSZN with an assigning lambda. Unlike setHik, it returns a bool,
    /// so each of these setters reports a result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setExposureTime(int aValue) => Module1.CloudSystem().setSSZN(c => c.exposure = aValue);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setMaxSensitivity(int aValue) => Module1.CloudSystem().setSSZN(c => c.maxSensitivity = aValue);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setLightSensitivity(int aValue) => Module1.CloudSystem().setSSZN(c => c.sensitivity = aValue);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setSampleCycle(int aValue) => Module1.CloudSystem().setSSZN(c => c.sampleCycle = aValue);
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setSSZNLaserLineDownSample(int aValue) => Module1.CloudSystem().setSSZN(c => c.downSample = aValue);
    /// <summary>
    /// setSSZNMidFilePath and getSSZNPointCloudBaseDir call the same setMidPath and baseDir as the
    /// Hik versions, with false.
    /// </summary>
    public void setSSZNMidFilePath(string aPath) => Module1.CloudSystem().setMidPath(false, aPath);
    public string getSSZNPointCloudBaseDir() => Module1.CloudSystem().baseDir(false);
    public void updateShowData() => Module1.CloudSystem().updateShowData();
    /// <summary>
    /// Hand-eye set and get for the SSZN side work like the Hik pair but pass false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setSSZNHandEyeMatrix(System.Collections.Generic.List<double> aMatrix, int aCamIdx) => Module1.CloudSystem().setHandEye(false, aMatrix);
    public void getSSZNHandEyeMatrix(System.Collections.Generic.List<double> aMatrix, int aCamIdx) => Module1.CloudSystem().getHandEye(false, aMatrix);
    /// <summary>
    /// Works like the Hik calibration pair but uses calibPoint(false) and calibPointWcs(false). The
    /// three pointers must again be valid.
    /// </summary>
    unsafe public void addSSZNCalibPt(double* aX, double* aY, double* aZ) => Module1.writePoint(Module1.CloudSystem().calibPoint(false), aX, aY, aZ);
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool getSSZNCalibPtWcs(double* aX, double* aY, double* aZ) => Module1.writePoint(Module1.CloudSystem().calibPointWcs(false), aX, aY, aZ);
    /// <summary>
    /// Begins and closes the hand-eye calibration scan with no camera selector, and returns the
    /// cloud system's bool for each call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool beginHandEyeCalibScan() => Module1.CloudSystem().beginHandEyeCalibScan();
    [return: MarshalAs(UnmanagedType.U1)]
    public bool closeHandEyeCalibScan() => Module1.CloudSystem().closeHandEyeCalibScan();

    unsafe public void setViewHandle(void* aHandle) {
    }
    public void reSizeCloudView() {
    }
    /// <summary>
    /// When disposing is true, the owned parameter objects are released through disposeParams. The
    /// false path touches no managed objects, which follows the usual dispose pattern for calls
    /// made from a finalizer.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        if (disposing) {
            disposeParams();
        }
    }
    /// <summary>
    /// Runs Dispose(true) and then GC.SuppressFinalize, so finalization does not repeat the cleanup
    /// after an explicit Dispose.
    /// </summary>
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
namespace std {
    /// <summary>
    /// Reserves 24 bytes for a native object through the StructLayout Size, which is more than the
    /// single eight-byte storage field. Managed code never reads these bytes and uses only the two
    /// static helpers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
    internal struct NativeBlock24 {
        long storage;

        /// <summary>
        /// Does nothing when target is null. Otherwise both pointers go to
        /// Module1.copyNativeBlock24, which performs the copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        unsafe public static void CopyFrom(NativeBlock24* target, NativeBlock24* source) {
            if (target != null) {
                Module1.copyNativeBlock24(target, source);
            }
        }

        /// <summary>
        /// Hands the pointer straight to Module1.releaseNativeBlock24. Unlike CopyFrom, this
        /// wrapper has no null test of its own.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        unsafe public static void Release(NativeBlock24* block) {
            Module1.releaseNativeBlock24(block);
        }
    }
}
/// <summary>
/// Describes a box by two corner points and a 4x4 transform. By default the corners are (0,0,0) and
/// (500,500,500), so the box spans 500 on each axis, and the transform has 1 on the diagonal.
/// </summary>
public class TPCLBoxPoseCli
{
    public ManageCpp.Point3D min_pt;
    public ManageCpp.Point3D max_pt;
    public float[,] transform_matrix;
    public TPCLBoxPoseCli()
    {
        min_pt.x = 0;
        min_pt.y = 0;
        min_pt.z = 0;
        max_pt.x = 500;
        max_pt.y = 500;
        max_pt.z = 500;

        // new float[4,4] starts with all zeros. The writes below, indexed m[row, column], leave 1
        // only at [0,0], [1,1], [2,2] and [3,3].
        float[,] m = new float[4, 4];
        m[0, 0] = 1; m[0, 1] = 0; m[0, 2] = 0; m[0, 3] = 0;
        m[1, 0] = 0; m[1, 1] = 1; m[1, 2] = 0; m[1, 3] = 0;
        m[2, 0] = 0; m[2, 1] = 0; m[2, 2] = 1; m[2, 3] = 0;
        m[3, 0] = 0; m[3, 1] = 0; m[3, 2] = 0; m[3, 3] = 1;

        transform_matrix = m; //单位矩阵
    }

}
/// <summary>
/// The empty constructor leaves workbench_plane and reference_pose null, and the other two fields
/// at their type defaults, until a caller assigns them.
/// </summary>
public class SceneConfig_Common_Cli
{
    public ManageCpp.TWorkbenchIdxRef workbench_idx;
    public ManageCpp.TScanPoseRef scan_pose;
    public float[] workbench_plane;
    public float[] reference_pose;

    public SceneConfig_Common_Cli() { }
}
/// <summary>
/// The constructor sets nothing, so track_range and scan_length start at 0 and scan_start_position
/// at its type default.
/// </summary>
public class SceneConfig_600P_Cli
{
    public float track_range;
    public float scan_length;
    public ManageCpp.TStartPositionRef scan_start_position;

    public SceneConfig_600P_Cli() { }
};
/// <summary>
/// The constructor sets nothing, so scan_length_in_total starts at 0 and scan_direction at its type
/// default.
/// </summary>
public class SceneConfig_LargeLineLaser_Cli
{
    public ScanDirectionCli scan_direction;
    public float scan_length_in_total; //要移动的距离
    public SceneConfig_LargeLineLaser_Cli() { }
};
/// <summary>
/// Segmentation defaults: the plane filter is on with offset 25, the ROI filter is off, ear-plate
/// removal is on with a maximum area of 8000, and the reduction factor is 4.
/// </summary>
public class WorkpieceCloudSegmentationParams_Cli
{
    public bool plane_filter_enabled;
    public double plane_filter_offset;
    public bool roi_filter_enabled;
    public TPCLBoxPoseCli roi_filter_box_pose_a;
    public TPCLBoxPoseCli roi_filter_box_pose_b;
    public bool ear_plate_removal_enabled;
    public int ear_plate_max_area;
    public int reduction_factor;
    public WorkpieceCloudSegmentationParams_Cli()
    {
        plane_filter_enabled = true;
        plane_filter_offset = 25;
        roi_filter_enabled = false;
        // Creates two separate TPCLBoxPoseCli objects, so a change to box a leaves box b as it
        // was. Both start as the default 0-to-500 box with a diagonal transform.
        roi_filter_box_pose_a = new TPCLBoxPoseCli();
        roi_filter_box_pose_b = new TPCLBoxPoseCli();
        ear_plate_removal_enabled = true;
        ear_plate_max_area = 8000;
        reduction_factor = 4;
    }
};
/// <summary>
/// Six float scoring settings behind plain get/set properties with no range checks. The constructor
/// assigns the defaults through the properties.
/// </summary>
public class PoseScoringParamsCli
{
    // Fields
    private float _valid_pose_min_score;
    private float _abnormal_pose_min_score;
    private float _approximate_pose_max_score_diff;
    private float _min_fault_tolerant_dist;
    private float _default_fault_tolerant_dist;
    private float _max_fault_tolerant_dist;

    // Properties
    public float valid_pose_min_score
    {
        get
        {
            return _valid_pose_min_score;
        }
        set
        {
            _valid_pose_min_score = value;
        }
    }
    public float abnormal_pose_min_score
    {
        get
        {
            return _abnormal_pose_min_score;
        }
        set
        {
            _abnormal_pose_min_score = value;
        }
    }
    public float approximate_pose_max_score_diff
    {
        get
        {
            return _approximate_pose_max_score_diff;
        }
        set
        {
            _approximate_pose_max_score_diff = value;
        }
    }
    public float min_fault_tolerant_dist
    {
        get
        {
            return _min_fault_tolerant_dist;
        }
        set
        {
            _min_fault_tolerant_dist = value;
        }
    }
    public float default_fault_tolerant_dist
    {
        get
        {
            return _default_fault_tolerant_dist;
        }
        set
        {
            _default_fault_tolerant_dist = value;
        }
    }
    public float max_fault_tolerant_dist
    {
        get
        {
            return _max_fault_tolerant_dist;
        }
        set
        {
            _max_fault_tolerant_dist = value;
        }
    }

    // Constructors
    public PoseScoringParamsCli()
    {
        // The valid-pose threshold of 0.95 sits above the abnormal threshold of 0.6. The
        // fault-tolerant distances 15, 20 and 40 follow min ≤ default ≤ max. The setters store any
        // value, so callers who change them keep that order themselves.
        this.valid_pose_min_score = 0.95f;
        this.abnormal_pose_min_score = 0.6f;
        this.approximate_pose_max_score_diff = 0.025f;
        this.min_fault_tolerant_dist = 15;
        this.default_fault_tolerant_dist = 20;
        this.max_fault_tolerant_dist = 40f;
    }
};
/// <summary>
/// Holds the scene-check settings for plates standing on a plate: five doubles and one int
/// discretization count, each behind a plain property.
/// </summary>
public class SceneCloudChecking_PlatesStandingOnAPlate_Params_Cli
{
    // Fields
    private double _ref_plate_length_min_size_rel;
    private double _ref_plate_width_min_size_rel;
    private double _ref_plate_min_area_rel;
    private double _vertical_plates_min_size_ratio;
    private double _vertical_plates_normal_min_valid_length;
    private int _vertical_plates_normal_angle_discretization_num;

    // Properties
    public double ref_plate_length_min_size_rel
    {
        get
        {
            return _ref_plate_length_min_size_rel;
        }
        set
        {
            _ref_plate_length_min_size_rel = value;
        }
    }
    public double ref_plate_width_min_size_rel
    {
        get
        {
            return _ref_plate_width_min_size_rel;
        }
        set
        {
            _ref_plate_width_min_size_rel = value;
        }
    }
    public double ref_plate_min_area_rel
    {
        get
        {
            return _ref_plate_min_area_rel;
        }
        set
        {
            _ref_plate_min_area_rel = value;
        }
    }
    public double vertical_plates_min_size_ratio
    {
        get
        {
            return _vertical_plates_min_size_ratio;
        }
        set
        {
            _vertical_plates_min_size_ratio = value;
        }
    }
    public double vertical_plates_normal_min_valid_length
    {
        get
        {
            return _vertical_plates_normal_min_valid_length;
        }
        set
        {
            _vertical_plates_normal_min_valid_length = value;
        }
    }
    public int vertical_plates_normal_angle_discretization_num
    {
        get
        {
            return _vertical_plates_normal_angle_discretization_num;
        }
        set
        {
            _vertical_plates_normal_angle_discretization_num = value;
        }
    }

    // Constructors
    public SceneCloudChecking_PlatesStandingOnAPlate_Params_Cli()
    {
        // Defaults: the three ref_plate *_rel values are 0.5, 0.25 and 0.1,
        // vertical_plates_min_size_ratio is 0.25, the minimum valid normal length is 300 and the
        // angle is discretized into 6 steps.
        this.ref_plate_length_min_size_rel = 0.5;
        this.ref_plate_width_min_size_rel = 0.25;
        this.ref_plate_min_area_rel = 0.1;
        this.vertical_plates_min_size_ratio = 0.25;
        this.vertical_plates_normal_min_valid_length = 300;
        this.vertical_plates_normal_angle_discretization_num = 6;
    }
};
/// <summary>
/// Pose-estimation settings for plates standing on a plate: one flag, angle thresholds in degrees,
/// a divide-method choice, one setting for each divide method, and two distances.
/// </summary>
public class PoseEstimation_PlatesStandingOnAPlate_Params_Cli
{
    // Fields
    private bool _ref_plate_direction_is_correct;
    private double _web_plate_angle_threshold_in_deg;
    private double _vertical_plates_angle_threshold_in_deg;
    private RefPlateDivideMethodTypeCli _ref_plate_divide_method_type;
    private double _ref_plate_divide_m1_ransac_dist_threshold;
    private double _ref_plate_divide_m2_region_growing_search_radius;
    private double _inflection_point_filtering_with_ref_plate_offset;
    private double _vertical_plates_cloud_2d_ne_min_search_radius;

    // Properties
    public bool ref_plate_direction_is_correct
    {
        // The U1 attributes on the getter return and the setter parameter make this bool cross to
        // native code as one byte instead of the four-byte default.
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _ref_plate_direction_is_correct;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _ref_plate_direction_is_correct = value;
        }
    }
    public double web_plate_angle_threshold_in_deg
    {
        get
        {
            return _web_plate_angle_threshold_in_deg;
        }
        set
        {
            _web_plate_angle_threshold_in_deg = value;
        }
    }
    public double vertical_plates_angle_threshold_in_deg
    {
        get
        {
            return _vertical_plates_angle_threshold_in_deg;
        }
        set
        {
            _vertical_plates_angle_threshold_in_deg = value;
        }
    }
    public RefPlateDivideMethodTypeCli ref_plate_divide_method_type
    {
        get
        {
            return _ref_plate_divide_method_type;
        }
        set
        {
            _ref_plate_divide_method_type = value;
        }
    }
    public double ref_plate_divide_m1_ransac_dist_threshold
    {
        get
        {
            return _ref_plate_divide_m1_ransac_dist_threshold;
        }
        set
        {
            _ref_plate_divide_m1_ransac_dist_threshold = value;
        }
    }
    public double ref_plate_divide_m2_region_growing_search_radius
    {
        get
        {
            return _ref_plate_divide_m2_region_growing_search_radius;
        }
        set
        {
            _ref_plate_divide_m2_region_growing_search_radius = value;
        }
    }
    public double inflection_point_filtering_with_ref_plate_offset
    {
        get
        {
            return _inflection_point_filtering_with_ref_plate_offset;
        }
        set
        {
            _inflection_point_filtering_with_ref_plate_offset = value;
        }
    }
    public double vertical_plates_cloud_2d_ne_min_search_radius
    {
        get
        {
            return _vertical_plates_cloud_2d_ne_min_search_radius;
        }
        set
        {
            _vertical_plates_cloud_2d_ne_min_search_radius = value;
        }
    }

    // Constructors
    public PoseEstimation_PlatesStandingOnAPlate_Params_Cli()
    {
        // Defaults: the direction flag is false, the web-plate threshold is 30 degrees and the
        // vertical-plate threshold 31 degrees. Ransac is the divide method. Both the m1 RANSAC
        // distance of 10 and the m2 region-growing radius of 300 are set, so switching the method
        // needs no further assignment.
        this.ref_plate_direction_is_correct = false;
        this.web_plate_angle_threshold_in_deg = 30;
        this.vertical_plates_angle_threshold_in_deg = 31;
        this.ref_plate_divide_method_type = RefPlateDivideMethodTypeCli.Ransac;
        this.ref_plate_divide_m1_ransac_dist_threshold = 10;
        this.ref_plate_divide_m2_region_growing_search_radius = 300;
        this.inflection_point_filtering_with_ref_plate_offset = 50;
        this.vertical_plates_cloud_2d_ne_min_search_radius = 10;
    }
};
/// <summary>
/// Settings for the unparallel-plates pose search. The r2_ group covers voting, clustering and
/// non-maximum suppression. The dense_ group covers sampling and iterative pose refinement,
/// including two U1-marshalled flags.
/// </summary>
public class PoseEstimation_UnparallelPlatesStandingOnAPlate_Params_Cli
{
    // Fields
    private float _r2_feat_dist_discret_step_abs;
    private float _r2_sampling_dist_ratio;
    private float _r2_vote_candidates_selection_score_ratio;
    private float _r2_cluster_dist_threshold_abs;
    private float _r2_nms_dist_threshold_abs;
    private float _r2_nms_angle_threshold_in_deg;
    private float _r2_nms_score_ratio;
    private int _r2_number_of_matches;
    private float _dense_sampling_dist_rel;
    private float _dense_sampling_dist_abs;
    private int _dense_pose_ref_iterations;
    private float _dense_pose_ref_dist_threshold_rel;
    private float _dense_pose_ref_dist_threshold_abs;
    private float _dense_pose_ref_normal_diff_threshold_in_deg;
    private bool _dense_pose_ref_traverse_scene_cloud;
    private bool _dense_pose_ref_find_cor_in_the_same_direction;

    // Properties
    public float r2_feat_dist_discret_step_abs
    {
        get
        {
            return _r2_feat_dist_discret_step_abs;
        }
        set
        {
            _r2_feat_dist_discret_step_abs = value;
        }
    }
    public float r2_sampling_dist_ratio
    {
        get
        {
            return _r2_sampling_dist_ratio;
        }
        set
        {
            _r2_sampling_dist_ratio = value;
        }
    }
    public float r2_vote_candidates_selection_score_ratio
    {
        get
        {
            return _r2_vote_candidates_selection_score_ratio;
        }
        set
        {
            _r2_vote_candidates_selection_score_ratio = value;
        }
    }
    public float r2_cluster_dist_threshold_abs
    {
        get
        {
            return _r2_cluster_dist_threshold_abs;
        }
        set
        {
            _r2_cluster_dist_threshold_abs = value;
        }
    }
    public float r2_nms_dist_threshold_abs
    {
        get
        {
            return _r2_nms_dist_threshold_abs;
        }
        set
        {
            _r2_nms_dist_threshold_abs = value;
        }
    }
    public float r2_nms_angle_threshold_in_deg
    {
        get
        {
            return _r2_nms_angle_threshold_in_deg;
        }
        set
        {
            _r2_nms_angle_threshold_in_deg = value;
        }
    }
    public float r2_nms_score_ratio
    {
        get
        {
            return _r2_nms_score_ratio;
        }
        set
        {
            _r2_nms_score_ratio = value;
        }
    }
    public int r2_number_of_matches
    {
        get
        {
            return _r2_number_of_matches;
        }
        set
        {
            _r2_number_of_matches = value;
        }
    }
    public float dense_sampling_dist_rel
    {
        get
        {
            return _dense_sampling_dist_rel;
        }
        set
        {
            _dense_sampling_dist_rel = value;
        }
    }
    public float dense_sampling_dist_abs
    {
        get
        {
            return _dense_sampling_dist_abs;
        }
        set
        {
            _dense_sampling_dist_abs = value;
        }
    }
    public int dense_pose_ref_iterations
    {
        get
        {
            return _dense_pose_ref_iterations;
        }
        set
        {
            _dense_pose_ref_iterations = value;
        }
    }
    public float dense_pose_ref_dist_threshold_rel
    {
        get
        {
            return _dense_pose_ref_dist_threshold_rel;
        }
        set
        {
            _dense_pose_ref_dist_threshold_rel = value;
        }
    }
    public float dense_pose_ref_dist_threshold_abs
    {
        get
        {
            return _dense_pose_ref_dist_threshold_abs;
        }
        set
        {
            _dense_pose_ref_dist_threshold_abs = value;
        }
    }
    public float dense_pose_ref_normal_diff_threshold_in_deg
    {
        get
        {
            return _dense_pose_ref_normal_diff_threshold_in_deg;
        }
        set
        {
            _dense_pose_ref_normal_diff_threshold_in_deg = value;
        }
    }
    public bool dense_pose_ref_traverse_scene_cloud
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _dense_pose_ref_traverse_scene_cloud;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _dense_pose_ref_traverse_scene_cloud = value;
        }
    }
    public bool dense_pose_ref_find_cor_in_the_same_direction
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _dense_pose_ref_find_cor_in_the_same_direction;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _dense_pose_ref_find_cor_in_the_same_direction = value;
        }
    }

    // Constructors
    public PoseEstimation_UnparallelPlatesStandingOnAPlate_Params_Cli()
    {
        // The constructor assigns every property. Among the values are 6 matches, 20 refinement
        // iterations, a 45-degree normal difference and both flags true.
        this.r2_feat_dist_discret_step_abs = 100;
        this.r2_sampling_dist_ratio = 1;
        this.r2_vote_candidates_selection_score_ratio = 0.9f;
        this.r2_cluster_dist_threshold_abs = 100;
        this.r2_nms_dist_threshold_abs = 200;
        this.r2_nms_angle_threshold_in_deg = 90;
        this.r2_nms_score_ratio = 0.5f;
        this.r2_number_of_matches = 6;
        // The two *_rel entries start at -1, while their *_abs partners start at 15 and 150. When
        // tuning, check each pair together.
        this.dense_sampling_dist_rel = -1;
        this.dense_sampling_dist_abs = 15;
        this.dense_pose_ref_iterations = 20;
        this.dense_pose_ref_normal_diff_threshold_in_deg = 45;
        this.dense_pose_ref_dist_threshold_rel = -1;
        this.dense_pose_ref_dist_threshold_abs = 150;
        this.dense_pose_ref_traverse_scene_cloud = true;
        this.dense_pose_ref_find_cor_in_the_same_direction = true;
    }
};
/// <summary>
/// Inflection-point extraction defaults: outlier removal distance 10, Euclidean cluster threshold
/// 50, Douglas–Peucker threshold 5 and assembly angle 15 degrees.
/// </summary>
public class CloudLine3DInflectionPointsExtractParams_Cli
{
    // Fields
    private float _outlier_removal_dist;
    private float _euclidean_cluster_dist_threshold;
    private float _douglas_peucker_dist_threshold;
    private float _assemble_angle_threshold_in_deg;

    // Properties
    public float outlier_removal_dist
    {
        get
        {
            return _outlier_removal_dist;
        }
        set
        {
            _outlier_removal_dist = value;
        }
    }
    public float euclidean_cluster_dist_threshold
    {
        get
        {
            return _euclidean_cluster_dist_threshold;
        }
        set
        {
            _euclidean_cluster_dist_threshold = value;
        }
    }
    public float douglas_peucker_dist_threshold
    {
        get
        {
            return _douglas_peucker_dist_threshold;
        }
        set
        {
            _douglas_peucker_dist_threshold = value;
        }
    }
    public float assemble_angle_threshold_in_deg
    {
        get
        {
            return _assemble_angle_threshold_in_deg;
        }
        set
        {
            _assemble_angle_threshold_in_deg = value;
        }
    }

    // Constructors
    public CloudLine3DInflectionPointsExtractParams_Cli()
    {
        this.outlier_removal_dist = 10;
        this.euclidean_cluster_dist_threshold = 50;
        this.douglas_peucker_dist_threshold = 5;
        this.assemble_angle_threshold_in_deg = 15;
    }
};
/// <summary>
/// Top-level algorithm settings passed to RoughLocateCli.setAlgorithmParams. The fields are public,
/// and each nested settings object is created in the constructor, so none of them is null by
/// default.
/// </summary>
public class AlgorithmParams_Cli
{
    // Fields
    public double min_scene_cloud_pre_sampling_dist;
    public double max_scene_cloud_line_dist_factor;
    public double min_normal_estiamtion_search_radius;
    public WorkpieceCloudSegmentationParams_Cli workpiece_cloud_segmentation_params;
    public PoseScoringParamsCli pose_scoring_params;
    public SceneCloudChecking_PlatesStandingOnAPlate_Params_Cli scc_standing_plates_params;
    public PoseEstimationMethodTypeCli pe_method_type;
    public PoseEstimation_PlatesStandingOnAPlate_Params_Cli pe_standing_plates_params;
    public PoseEstimation_UnparallelPlatesStandingOnAPlate_Params_Cli pe_unparallel_plates_params;
    public double scene_cloud_pre_sampling_for_ifc_min_dist;
    public CloudLine3DInflectionPointsExtractParams_Cli inflect_points_extract_params;
    public double inflect_points_extract_raster_step_x;
    public double inflect_points_extract_raster_step_y;

    // Constructors
    public AlgorithmParams_Cli()
    {
        this.min_scene_cloud_pre_sampling_dist = 8;
        this.max_scene_cloud_line_dist_factor = 1.5;
        this.min_normal_estiamtion_search_radius = 10;
        this.workpiece_cloud_segmentation_params = new WorkpieceCloudSegmentationParams_Cli();
        this.pose_scoring_params = new PoseScoringParamsCli();
        this.scc_standing_plates_params = new SceneCloudChecking_PlatesStandingOnAPlate_Params_Cli();
        // Auto_Analyse is the default method. Both pose-estimation settings objects are built
        // whatever method is chosen, so changing pe_method_type later needs no new objects.
        this.pe_method_type = PoseEstimationMethodTypeCli.Auto_Analyse;
        this.pe_standing_plates_params = new PoseEstimation_PlatesStandingOnAPlate_Params_Cli();
        this.pe_unparallel_plates_params = new PoseEstimation_UnparallelPlatesStandingOnAPlate_Params_Cli();
        this.scene_cloud_pre_sampling_for_ifc_min_dist = 2;
        this.inflect_points_extract_params = new CloudLine3DInflectionPointsExtractParams_Cli();
        // The raster steps for inflection-point extraction are 2.5 in both x and y.
        this.inflect_points_extract_raster_step_x = 2.5;
        this.inflect_points_extract_raster_step_y = 2.5;
    }
};
/// <summary>
/// Thin wrapper over Module1.RoughLocator(). Each setter pushes its value into the locator
/// immediately, and the type field here starts as e600P.
/// </summary>
public class RoughLocateCli
{
    RoughLocateTypeCli mRoughLocateType;

    public RoughLocateCli()
    {
        mRoughLocateType = RoughLocateTypeCli.e600P;
    }

    /// <summary>
    /// Writes the type both to the local field and to the locator's type property, so both hold the
    /// same value after each call.
    /// </summary>
    public void setRoughLocateType(RoughLocateTypeCli rough_locate_type) { mRoughLocateType = rough_locate_type; Module1.RoughLocator().type = rough_locate_type; }
    public void setAlgorithmParams(AlgorithmParams_Cli algorithm_params) => Module1.RoughLocator().setAlgorithmParams(algorithm_params);
    public void set3DVisualizeWindowEnabled(bool enabled) => Module1.RoughLocator().visualizeWindow = enabled;
    public void setVisualizeInterResult(bool enabled) => Module1.RoughLocator().visualizeInterResult = enabled;
    public void setVisualizeCandidatePoses(bool enabled) => Module1.RoughLocator().visualizeCandidatePoses = enabled;
    /// <summary>
    /// Stores candidate_idx in the locator's shownCandidate with no range check here.
    /// </summary>
    public void showCandidateResult(int candidate_idx) => Module1.RoughLocator().shownCandidate = candidate_idx;
    public void loadModel(string model_path) => Module1.RoughLocator().loadModel(model_path);
    public void loadSceneCloud(string scene_path) => Module1.RoughLocator().loadSceneCloud(scene_path);
    /// <summary>
    /// box_pose is a class reference, and that reference is passed on. Field changes the locator
    /// makes to the box are visible to the caller, and the ref variable itself is never reassigned
    /// here.
    /// </summary>
    public bool adjustRoi(ref TPCLBoxPoseCli box_pose) => Module1.RoughLocator().adjustRoi(box_pose);
    /// <summary>
    /// Overwrites state with the locator's return value. The pose list object is passed on, and the
    /// ref variable itself is not reassigned.
    /// </summary>
    public void locate(ref RoughLocateStateRef state, ref System.Collections.Generic.List<float> pose) => state = Module1.RoughLocator().locate(pose);
    /// <summary>
    /// Passes the data path and both caller lists to testOneData. The ref variables keep pointing
    /// at the same list objects.
    /// </summary>
    public void testOneData(string data_path, ref System.Collections.Generic.List<bool> is_right, ref System.Collections.Generic.List<float> info) =>
        Module1.RoughLocator().testOneData(data_path, is_right, info);
    /// <summary>
    /// Overwrites state with the locator's annotation result. The info and struth lists are passed
    /// on unchanged as references.
    /// </summary>
    public void annotateOneData(string data_path, ref RoughLocateStateRef state, ref System.Collections.Generic.List<float> info, ref System.Collections.Generic.List<float> struth) =>
        state = Module1.RoughLocator().annotateOneData(data_path, info, struth);
};
/// <summary>
/// Scan-based rough locating for one robot index. A start method records the scene type and starts
/// the scan, endRoughLocate and match act on that scan, and getSceneCloud and getCurRoughLocateRes
/// read the outcome.
/// </summary>
public class TRoughLocateCmd
{
    RoughLocateTypeCli mRoughLocateType;

    public TRoughLocateCmd()
    {
        mRoughLocateType = RoughLocateTypeCli.e600P;
    }

    /// <summary>
    /// The 600P path records e600P and starts the scan with model_path. The large line-laser path
    /// below records eLargeLineLaser and passes data_path to the same startScan.
    /// </summary>
    public bool startRoughLocate_600P(SceneConfig_Common_Cli scene_common, SceneConfig_600P_Cli scene_600P, string model_path, int robot_idx)
    {
        mRoughLocateType = RoughLocateTypeCli.e600P;
        return Module1.RoughLocator().startScan(model_path, robot_idx);
    }
    public bool startRoughLocate_LargeLineLaser(SceneConfig_Common_Cli scene_common, SceneConfig_LargeLineLaser_Cli scene_large, string data_path, int robot_idx)
    {
        mRoughLocateType = RoughLocateTypeCli.eLargeLineLaser;
        return Module1.RoughLocator().startScan(data_path, robot_idx);
    }
    /// <summary>
    /// Forwards abnormal_stop with the robot index and returns the locator's bool.
    /// </summary>
    public bool endRoughLocate(int robot_idx, bool abnormal_stop) => Module1.RoughLocator().endScan(robot_idx, abnormal_stop);
    public bool match(int robot_idx) => Module1.RoughLocator().match(robot_idx);
    /// <summary>
    /// Overwrites cloud_path with the string the locator returns for this robot.
    /// </summary>
    public void getSceneCloud(int robot_idx, ref string cloud_path) => cloud_path = Module1.RoughLocator().sceneCloud(robot_idx);
    /// <summary>
    /// Overwrites state with getResult's return value. The caller's poses list is handed to
    /// getResult.
    /// </summary>
    public void getCurRoughLocateRes(int robot_idx, ref RoughLocateStateRef state, ref System.Collections.Generic.List<TRoughLocatePoseRef> poses) =>
        state = Module1.RoughLocator().getResult(poses);
};
namespace ManageCpp {
    /// <summary>
    /// Wraps Module1.CamDeviceManager() for per-robot camera use. isInitializedSuccess limits
    /// openCamera and cameraIsOpened, and cameraType keeps the type last passed to intCamDevice.
    /// </summary>
    public class TVisionSystem : IDisposable {
        TCamType cameraType;
        bool isInitializedSuccess;

        /// <summary>
        /// Starts as not initialized and writes 5 through Module1.nativeModuleState. That pointer
        /// must be valid when the constructor runs.
        /// </summary>
        public unsafe TVisionSystem() {
            isInitializedSuccess = false;
            *Module1.nativeModuleState = 5;
        }

        /// <summary>
        /// Destroys every device held by the manager and clears the flag. After that, openCamera
        /// does nothing and cameraIsOpened returns false until intCamDevice runs again.
        /// </summary>
        unsafe public void destroyCamDevice()
        { Module1.destroyAllCamDevices(Module1.CamDeviceManager()); isInitializedSuccess = false; }

        /// <summary>
        /// Returns false before intCamDevice has succeeded. Otherwise it returns what
        /// Module1.isCamDeviceCreated reports for that robot; the int a only turns that bool into 1
        /// or 0 and back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isCamDeviceValid(int aRobotIdx) {
            if (!isInitializedSuccess) 
                return false;
            int a;
            if (Module1.isCamDeviceCreated(aRobotIdx) == true)
                a = 1;
            else
                a = 0;
            return a != 0;
        }

        /// <summary>
        /// The flag is set only after the manager call returns. If that call throws,
        /// isInitializedSuccess keeps its previous value.
        /// </summary>
        public void intCamDevice(TCamType aCamType, int aMaxDeviceNum, [MarshalAs(UnmanagedType.U1)] bool aIsSimulate, int aSimulateIdx, [MarshalAs(UnmanagedType.U1)] bool aIsSoftTrigger) {
            cameraType = aCamType;
            Module1.CamDeviceManager().intCamDevice(aCamType, aMaxDeviceNum, aIsSimulate, aSimulateIdx, aIsSoftTrigger);
            isInitializedSuccess = true;
        }
        /// <summary>
        /// Passes the robot-to-camera index array to the manager as it is.
        /// </summary>
        public void setSortedCamIdx(int[] aRobotIdx2CameraIdx) => Module1.CamDeviceManager().setSortedCamIdx(aRobotIdx2CameraIdx);
        /// <summary>
        /// Does nothing when the device is not valid. closeCamera and most other calls go to the
        /// manager without this check.
        /// </summary>
        public void openCamera(int aRobotIdx) { if (isCamDeviceValid(aRobotIdx)) Module1.CamDeviceManager().openCamera(aRobotIdx); }
        public void closeCamera(int aRobotIdx) => Module1.CamDeviceManager().closeCamera(aRobotIdx);
        /// <summary>
        /// Thanks to &amp;&amp; short-circuiting, the manager is not asked when the device is
        /// invalid; the result is then false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool cameraIsOpened(int aRobotIdx) => isCamDeviceValid(aRobotIdx) && Module1.CamDeviceManager().cameraIsOpened(aRobotIdx);
        public void reConnectCamera(int aRobotIdx) => Module1.CamDeviceManager().reConnectCamera(aRobotIdx);
        /// <summary>
        /// Registers a reconnect callback for one robot. clearReconnectCameraSlot calls the same
        /// setReconnectSlot method with null.
        /// </summary>
        public void setReconnectCameraSlot(ReconnectCameraCallbackRef aSlot, int aRobotIdx) => Module1.CamDeviceManager().setReconnectSlot(aSlot, aRobotIdx);
        public void clearReconnectCameraSlot(int aRobotIdx) => Module1.CamDeviceManager().setReconnectSlot(null, aRobotIdx);
        [return: MarshalAs(UnmanagedType.U1)]
        public bool initLoadDeviceParam(int aRobotIdx) => Module1.CamDeviceManager().initLoadDeviceParam(aRobotIdx);
        [return: MarshalAs(UnmanagedType.U1)]
        public bool initCoordinateTransCtrl(int aRobotIdx) => Module1.CamDeviceManager().initCoordinateTransCtrl(aRobotIdx);
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isDeviceLoaded() => Module1.CamDeviceManager().isDeviceLoaded();
        public TDeviceParamsRef getCurDeviceParams(TStadiaMode aStadiaMode, int aRobotIdx) => Module1.CamDeviceManager().getCurDeviceParams(aStadiaMode, aRobotIdx);
        public TCaliMatStatuRef getCurCaliStatu(int aRobotIdx) => Module1.getCurCaliStatu(aRobotIdx);
        /// <summary>
        /// Forwards the stadia mode, the backup-camera flag, the boost-frame-rate flag and the
        /// robot index together.
        /// </summary>
        public void changeStadiaMode(TStadiaMode aStadiaMode, [MarshalAs(UnmanagedType.U1)] bool aIsBakCamera, [MarshalAs(UnmanagedType.U1)] bool aIsBoostFrameRate, int aRobotIdx) =>
            Module1.CamDeviceManager().changeStadiaMode(aStadiaMode, aIsBakCamera, aIsBoostFrameRate, aRobotIdx);
        /// <summary>
        /// setExposureTime and setAbsExposureTime call different manager methods, setExposureTime
        /// and setExposure, so they are not interchangeable.
        /// </summary>
        public void setExposureTime(int aExposureTime, int aRobotIdx) => Module1.CamDeviceManager().setExposureTime(aExposureTime, aRobotIdx);
        public void setAbsExposureTime(int aExposureTime, int aRobotIdx) => Module1.CamDeviceManager().setExposure(aExposureTime, aRobotIdx);
        public void setGain(int aGain, int aRobotIdx) => Module1.CamDeviceManager().setGain(aGain, aRobotIdx);
        public void setGamma(int aGamma, int aRobotIdx) => Module1.CamDeviceManager().setGamma(aGamma, aRobotIdx);
        public void setBoostFrameRate([MarshalAs(UnmanagedType.U1)] bool aIsBoost, int aRobotIdx) => Module1.CamDeviceManager().setBoostFrameRate(aIsBoost, aRobotIdx);
        public void setGevSCPD(uint aGevSCPD, int aRobotIdx) => Module1.CamDeviceManager().setGevSCPD(aGevSCPD, aRobotIdx);
        public void setGevHeartbeatTimeout(uint aTimeout, int aRobotIdx) => Module1.CamDeviceManager().setGevHeartbeatTimeout(aTimeout, aRobotIdx);
        public void setImgTimeStampOffset(int aOffset, int aRobotIdx) => Module1.CamDeviceManager().setImgTimeStampOffset(aOffset, aRobotIdx);
        /// <summary>
        /// Returns a nullable Size, so callers must check HasValue before reading Width or Height.
        /// </summary>
        public Size? getImageSize(int aRobotIdx) => Module1.CamDeviceManager().getImageSize(aRobotIdx);
        /// <summary>
        /// Takes the next frame from the manager's nextFrame and returns it as a Bitmap.
        /// </summary>
        public Bitmap GetOneBitMapImage(int aRobotIdx) => Module1.CamDeviceManager().nextFrame(aRobotIdx);
        public double getCameraFPS(int aRobotIdx) => Module1.CamDeviceManager().getCameraFPS(aRobotIdx);
        public double getDetectFPS(int aRobotIdx) => Module1.CamDeviceManager().getDetectFPS(aRobotIdx);
        public double getMeanDetectTime(int aRobotIdx) => Module1.CamDeviceManager().getMeanDetectTime(aRobotIdx);
        public void setDetectThreadPause([MarshalAs(UnmanagedType.U1)] bool aIsPause, int aRobotIdx) => Module1.CamDeviceManager().setDetectPause(aIsPause, aRobotIdx);
        public void setDetectRoi(int aX, int aY, int aWidth, int aHeight, int aRobotIdx) => Module1.CamDeviceManager().setDetectRoi(aX, aY, aWidth, aHeight, aRobotIdx);
        public void setDetectStrategy(TDetectStrategyRef aStrategy, int aRobotIdx) => Module1.CamDeviceManager().setStrategy(aStrategy, aRobotIdx);
        /// <summary>
        /// Enables or disables the image cache and passes aCacheSize with it. searchResFromImgCache
        /// then looks up a result in that cache for the same robot.
        /// </summary>
        public void setImgCacheEnable([MarshalAs(UnmanagedType.U1)] bool aEnable, int aCacheSize, int aRobotIdx) => Module1.CamDeviceManager().setImgCacheEnable(aEnable, aCacheSize, aRobotIdx);
        public TDetectRes searchResFromImgCache(int aRobotIdx) => Module1.CamDeviceManager().searchResFromImgCache(aRobotIdx);
        /// <summary>
        /// aNeedNewFrame is forwarded, so the caller decides whether the manager may return the
        /// current result or must use a new frame.
        /// </summary>
        public TDetectRes getCurDetectRes(int aRobotIdx, [MarshalAs(UnmanagedType.U1)] bool aNeedNewFrame) => Module1.CamDeviceManager().getCurDetectRes(aRobotIdx, aNeedNewFrame);
        public TDetectRes getDisplayDetectRes(int aRobotIdx) => Module1.CamDeviceManager().getDisplayDetectRes(aRobotIdx);
        public TAiSegRes getAiSegRes(int aRobotIdx) => Module1.CamDeviceManager().getAiSegRes(aRobotIdx);
        public void setNeedDisplayAiSegRes(int aRobotIdx, [MarshalAs(UnmanagedType.U1)] bool aNeed) => Module1.CamDeviceManager().setNeedDisplayAiSeg(aRobotIdx, aNeed);
        public void setTrackingEnable([MarshalAs(UnmanagedType.U1)] bool aEnable, int aRobotIdx) => Module1.CamDeviceManager().setTracking(aEnable, aRobotIdx);
        [return: MarshalAs(UnmanagedType.U1)]
        public bool getTrackingEnable(int aRobotIdx) => Module1.CamDeviceManager().getTracking(aRobotIdx);
        public Point3D Img2Camera(int aImgX, int aImgY, int aRobotIdx) => Module1.CamDeviceManager().img2Camera(aImgX, aImgY, aRobotIdx);
        public Point6D getRobotTcpPos(int aRobotIdx) => Module1.CamDeviceManager().getRobotPose(aRobotIdx);
        public Point6D getCurRobotBasePos(int aRobotIdx) => Module1.CamDeviceManager().getRobotPose(aRobotIdx);
        public Point6D getRobotFlangePos(int aRobotIdx) => Module1.CamDeviceManager().getRobotPose(aRobotIdx);
        public Point6D getCurRobotMcs(int aRobotIdx) => Module1.CamDeviceManager().getRobotPose(aRobotIdx);
        /// <summary>
        /// Reads line points from the cloud system and not from the camera manager.
        /// </summary>
        public System.Collections.IList getLinePtsShow() => Module1.CloudSystem().getLinePtsShow();
        /// <summary>
        /// Fits a 3D line to aPoints with aThreshold. aStartPoint and aEndPoint must point to valid
        /// Point3D storage during the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool fitLine3D(System.Collections.Generic.List<Point3D> aPoints, double aThreshold, Point3D* aStartPoint, Point3D* aEndPoint) =>
            Module1.fitLine3D(aPoints, aThreshold, aStartPoint, aEndPoint);
        public void setWeldTrackStatus(TShareMMStatus aStatus, int aRobotIdx) => Module1.setWeldTrackStatus(aStatus, aRobotIdx);
        /// <summary>
        /// Key/value parameters are stored on the manager. The bool and string setters both call
        /// setParam, and the overload is chosen by the value's type.
        /// </summary>
        public void APPaddOrSetParamBool(string aKey, [MarshalAs(UnmanagedType.U1)] bool aValue) => Module1.CamDeviceManager().setParam(aKey, aValue);
        public void APPaddOrSetParamString(string aKey, string aValue) => Module1.CamDeviceManager().setParam(aKey, aValue);
        [return: MarshalAs(UnmanagedType.U1)]
        public bool APPgetParamBool(string aKey) => Module1.CamDeviceManager().getParamBool(aKey);
        public string APPgetParamString(string aKey) => Module1.CamDeviceManager().getParamString(aKey);
        public string getEvneToBaseSaveDirRef() => Module1.CamDeviceManager().baseSaveDir();
        public string getCurTime(int aFormat) => Module1.getCurTime(aFormat);
        /// <summary>
        /// Debug.WriteLine is conditional on the DEBUG symbol, so in builds without it this method
        /// writes nothing.
        /// </summary>
        public void outPutDebugString(string aMessage) => System.Diagnostics.Debug.WriteLine(aMessage);
        public void loadLanguageRef(LanguageTypeRef aLanguage) => Module1.CamDeviceManager().language = aLanguage;
        /// <summary>
        /// Sets the manager's softVersion first and then softCamNum.
        /// </summary>
        public void setCurSoftVersion(TSoftVersion aVersion, int aCamNum) { Module1.CamDeviceManager().softVersion = aVersion; Module1.CamDeviceManager().softCamNum = aCamNum; }
        public void loadModel(int aRobotIdx) => Module1.ModelLibrary().load();

        /// <summary>
        /// The disposing path does nothing here, so Dispose() only suppresses finalization for this
        /// instance.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
namespace std {
    /// <summary>
    /// Reserves 64 bytes for a native object. Destroy reinterprets the pointer as NativeRef* and
    /// hands it to Module1.destroyNativeRef.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64), UnsafeValueType, NativeCppClass]
    internal struct NativeObject64 {
        long storage;

        [global::System.Runtime.CompilerServices.SpecialName]
        unsafe public static void Destroy(NativeObject64* obj) {
            Module1.destroyNativeRef((NativeRef*)obj);
        }
    }
}

namespace NativeLayouts {
    /// <summary>
    /// Reserves 64 bytes, like NativeObject64. Destroy reinterprets the pointer as
    /// std.NativeHandle* and passes it to Module1.destroyNativeHandle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass, UnsafeValueType]
    internal struct NativeRecord64 {
        long storage;

        [global::System.Runtime.CompilerServices.SpecialName]
        unsafe public static void Destroy(NativeRecord64* record) {
            Module1.destroyNativeHandle((std.NativeHandle*)record);
        }
    }
}
namespace ManageCpp {
    /// <summary>
    /// Holds no state of its own. Every method works on the object returned by
    /// Module1.ModelLibrary().
    /// </summary>
    public class TModelLibrary {
        unsafe public void saveModelLibrary() {
            Module1.saveModelLibrary(Module1.ModelLibrary());
        }

        unsafe public void setCurrentModel(int aModelId) {
            Module1.setCurrentModelId(Module1.ModelLibrary(), aModelId);
        }

        /// <summary>
        /// Stores the result first, then calls GC.KeepAlive(this), which keeps this wrapper
        /// reachable until the native call has returned.
        /// </summary>
        unsafe public int getCurrentModelId() {
            int modelId = Module1.getCurrentModelId(Module1.ModelLibrary());
            GC.KeepAlive(this);
            return modelId;
        }

        /// <summary>
        /// Follows the same pattern as getCurrentModelId: call the native rebuild, keep this
        /// instance alive past the call, then return the bool as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool rebuildModelLibrary() {
            bool rebuilt = Module1.rebuildModelLibrary(Module1.ModelLibrary());
            GC.KeepAlive(this);
            return rebuilt;
        }

        /// <summary>
        /// Returns the library's names list for all models.
        /// </summary>
        public System.Collections.Generic.List<string> loadAllModel() => Module1.ModelLibrary().names();

        /// <summary>
        /// Looks up the model by the library's CurrentModelId. getCurrentModelName repeats the same
        /// lookup and reads modelName.
        /// </summary>
        public TModelEdit getCurrentModel() => Module1.ModelLibrary().model(Module1.ModelLibrary().CurrentModelId);

        public string getCurrentModelName() => Module1.ModelLibrary().model(Module1.ModelLibrary().CurrentModelId).modelName;

        /// <summary>
        /// modifyAModel writes aModelEdit under aModelId. generateNewModelEdit builds a new edit
        /// object from a weld type and a weld position type.
        /// </summary>
        public void modifyAModel(TModelEdit aModelEdit, int aModelId) => Module1.ModelLibrary().modify(aModelEdit, aModelId);

        public TModelEdit generateNewModelEdit(TWeldType aWeldType, TWeldPosType aWeldPosType) => Module1.ModelLibrary().generate(aWeldType, aWeldPosType);
    }
}
namespace e {
    /// <summary>
    /// Serializable exception for module-load failures. Nested is a fixed message for a failure
    /// raised while handling the primary one.
    /// </summary>
    [Serializable]
    internal class ModuleLoadException : Exception {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) {
        }

        public ModuleLoadException(string message) : base(message) {
        }
    }

    /// <summary>
    /// Carries a second exception, NestedException, besides InnerException, and writes both out in
    /// ToString and in serialization.
    /// </summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException {
        private const String formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private Exception _NestedException;

        /// <summary>
        /// Reads the nested exception back under the key "NestedException". This key must stay the
        /// same as the one GetObjectData writes.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
      : base(info, context) {
            String text;
            Type typeFromHandle = typeof(Exception);
            text = "NestedException";
            NestedException = (Exception)info.GetValue(text, typeFromHandle);
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException) {
            NestedException = nestedException;
        }

        public Exception NestedException {
            get {
                return _NestedException;
            }
            set {
                _NestedException = value;
            }
        }

        /// <summary>
        /// Fills the four placeholders with the type, the message, the inner-exception text and the
        /// nested-exception text. A missing inner or nested exception becomes an empty string, so
        /// its section appears empty between the start and end markers.
        /// </summary>
        public override string ToString() {
            String innerText = InnerException != null ? InnerException.ToString() : String.Empty;
            String nestedText = NestedException != null ? NestedException.ToString() : String.Empty;
            object[] args = new object[] {
                GetType(),
                Message ?? String.Empty,
                innerText ?? String.Empty,
                nestedText ?? String.Empty
            };
            return String.Format(formatString, args);
        }

        /// <summary>
        /// Stores the base exception data first and then adds NestedException under the key that
        /// the deserializing constructor reads.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

    /// <summary>
    /// A stack of EventHandler callbacks run when the AppDomain unloads or the process exits.
    /// _ModuleUninitializer is the single instance, created by the static constructor.
    /// </summary>
    internal class ModuleUninitializer : System.Collections.Stack {
        static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        /// <summary>
        /// Takes the lock, prepares the delegate for a constrained region, then pushes it. The
        /// finally block releases the lock only if Monitor.Enter actually acquired it.
        /// </summary>
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler) {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            { 
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }

        /// <summary>
        /// Creates the lock before the instance, so the lock exists before any AddHandler or unload
        /// call can use it.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer() {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        /// <summary>
        /// Subscribes the same handler to DomainUnload and ProcessExit, so the registered callbacks
        /// run on either event.
        /// </summary>
        [SecuritySafeCritical]
        private ModuleUninitializer() {
            EventHandler unloadHandler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += unloadHandler;
            AppDomain.CurrentDomain.ProcessExit += unloadHandler;
        }

        /// <summary>
        /// Holds the lock while it enumerates. Stack enumeration returns the most recently pushed
        /// handler first, so handlers run in reverse order of registration. If a handler throws,
        /// the remaining ones are skipped, and finally still releases the lock.
        /// </summary>
        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments) {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                foreach (EventHandler handler in this)
                    handler(source, arguments);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }
    }
}
/// <summary>
/// Reserves 34 bytes of opaque storage through StructLayout Size; the one eight-byte field does not
/// set the footprint. The following structs repeat this pattern, and only the Size value differs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 34), NativeCppClass, UnsafeValueType]
internal struct NativeBlock34 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 35), UnsafeValueType, NativeCppClass]
internal struct NativeBlock35 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 36), UnsafeValueType, NativeCppClass]
internal struct NativeBlock36 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 37), NativeCppClass, UnsafeValueType]
internal struct NativeBlock37 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 38), NativeCppClass, UnsafeValueType]
internal struct NativeBlock38 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 39), NativeCppClass, UnsafeValueType]
internal struct NativeBlock39 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass, UnsafeValueType]
internal struct NativeBlock40 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 41), UnsafeValueType, NativeCppClass]
internal struct NativeBlock41 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 42), NativeCppClass, UnsafeValueType]
internal struct NativeBlock42 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 43), UnsafeValueType, NativeCppClass]
internal struct NativeBlock43 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 45), NativeCppClass, UnsafeValueType]
internal struct NativeBlock45 {
    long storage;
}
/// <summary>
/// Reserves 19 bytes, following the same pattern as its neighbours even though it is not in size
/// order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 19), UnsafeValueType, NativeCppClass]
internal struct NativeBlock19 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 46), NativeCppClass, UnsafeValueType]
internal struct NativeBlock46 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 47), UnsafeValueType, NativeCppClass]
internal struct NativeBlock47 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass, UnsafeValueType]
internal struct NativeBlock48 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 49), NativeCppClass, UnsafeValueType]
internal struct NativeBlock49 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 50), NativeCppClass, UnsafeValueType]
internal struct NativeBlock50 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 51), NativeCppClass, UnsafeValueType]
internal struct NativeBlock51 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 53), NativeCppClass, UnsafeValueType]
internal struct NativeBlock53 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 54), NativeCppClass, UnsafeValueType]
internal struct NativeBlock54 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 56), UnsafeValueType, NativeCppClass]
internal struct NativeBlock56 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 58), NativeCppClass, UnsafeValueType]
internal struct NativeBlock58 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 62), UnsafeValueType, NativeCppClass]
internal struct NativeBlock62 {
    long storage;
}
[StructLayout(LayoutKind.Sequential, Size = 66), NativeCppClass, UnsafeValueType]
internal struct NativeBlock66 {
    long storage;
}
/// <summary>
/// Reserves 67 bytes, the largest Size among these storage-only structs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 67), NativeCppClass, UnsafeValueType]
internal struct NativeBlock67
{
    long storage;
}
