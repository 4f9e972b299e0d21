// Stand-in for the native singletons of the vision core (first cut; filled in by the later stand-in files).
namespace ManageCpp.Native {
  internal class AlgorithmTestRunner { public static AlgorithmTestRunner Instance = new AlgorithmTestRunner(); public int ProcessingImgNumber; public bool IsPaused; public int AddingNoiseImgNumber; public void setAddNoiseFlag(int a, bool b){} }
  internal class CamDeviceManager { public static CamDeviceManager Instance = new CamDeviceManager(); public void destroyAll(){} public bool isCreated(int i)=>false; }
  internal class ModelDataLibrary { public static ModelDataLibrary Instance = new ModelDataLibrary(); public void save(){} public int CurrentModelId; public bool rebuild()=>true; }
  internal class TimeStampCorrection { public static TimeStampCorrection Instance = new TimeStampCorrection(); public bool startScan(bool v)=>true; public bool endScan(float s, bool v)=>true; public double? getCorrectedError()=>null; }
}
