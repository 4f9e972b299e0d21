// Stand-in for the native weld-template library of the vision core behind TModelLibrary: eleven
// templates (slot 0 is the scratch slot the calibration and point-cloud pages use, 1 to 10 are the
// user's), the current template, new templates with the detection defaults of their weld type, and
// the library file modelLibrary.xml in the base folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ManageCpp.Native
{
    internal class ModelDataLibrary
    {
        public static readonly ModelDataLibrary Instance = new ModelDataLibrary();

        const int ModelCount = 11;
        List<TModelEdit> models;
        int currentModelId = 1;

        static readonly Dictionary<TWeldType, string> typeNames = new Dictionary<TWeldType, string>
        {
            { TWeldType.eButt, "对接" }, { TWeldType.eLab, "搭接" }, { TWeldType.eInerConves, "内角" },
            { TWeldType.eOuterConves, "外角" }, { TWeldType.ePlane, "平板" }, { TWeldType.ecurlInner, "卷边内角" },
            { TWeldType.eSingleV, "单V坡口" }, { TWeldType.eDoubleV, "V型坡口" }, { TWeldType.eSingleJ, "单J坡口" },
            { TWeldType.eDoubleJ, "双J坡口" }, { TWeldType.eWhiteLaser, "I型坡口" }, { TWeldType.eTGroove, "T型单V坡口" },
            { TWeldType.eMutilMiterinner, "多内角" }, { TWeldType.eMOrWTypeInerConves, "M/W型内角" },
            { TWeldType.eLapWeldMinus45, "搭接" }, { TWeldType.eInCornerWeldMinus45, "内角" }, { TWeldType.ePointCloudWeld, "点云" }
        };

        static readonly Dictionary<TWeldPosType, string> posNames = new Dictionary<TWeldPosType, string>
        {
            { TWeldPosType.ePosCenter, "中" }, { TWeldPosType.ePosLeft, "左" }, { TWeldPosType.ePosRight, "右" },
            { TWeldPosType.ePosUp, "上" }, { TWeldPosType.ePosDown, "下" }
        };

        string file => Path.Combine(CamDeviceManager.Instance.baseSaveDir(), "modelLibrary.xml");

        List<TModelEdit> library()
        {
            lock (this)
            {
                if (models == null)
                    load();
                return models;
            }
        }

        public void load()
        {
            lock (this)
            {
                models = null;
                if (File.Exists(file))
                    try
                    {
                        using (var stream = File.OpenRead(file))
                            models = (List<TModelEdit>)new XmlSerializer(typeof(List<TModelEdit>)).Deserialize(stream);
                    }
                    catch (InvalidOperationException)
                    {
                        models = null;
                    }
                if (models == null || models.Count < ModelCount)
                    rebuild();
            }
        }

        public void save()
        {
            lock (this)
                using (var stream = File.Create(file))
                    new XmlSerializer(typeof(List<TModelEdit>)).Serialize(stream, library());
        }

        /// <summary>A fresh library: slot 0 and the ten templates, each a lap weld at the top.</summary>
        public bool rebuild()
        {
            lock (this)
            {
                models = new List<TModelEdit>();
                for (int i = 0; i < ModelCount; i++)
                {
                    TModelEdit m = generate(TWeldType.eLab, TWeldPosType.ePosUp);
                    m.modelName = $"模板{i} " + m.modelName;
                    models.Add(m);
                }
                save();
                return true;
            }
        }

        public int CurrentModelId
        {
            get { lock (this) return currentModelId; }
            set { lock (this) currentModelId = Math.Max(0, Math.Min(ModelCount - 1, value)); }
        }

        public List<string> names() => library().Select(m => m.modelName).ToList();

        public TModelEdit model(int id)
        {
            var lib = library();
            lock (this)
                return lib[Math.Max(0, Math.Min(lib.Count - 1, id))];
        }

        public void modify(TModelEdit edit, int id)
        {
            var lib = library();
            lock (this)
                if (id >= 0 && id < lib.Count)
                    lib[id] = edit;
        }

        /// <summary>A template of the weld type at the position, with that type's detection defaults.</summary>
        public TModelEdit generate(TWeldType type, TWeldPosType pos)
        {
            var m = new TModelEdit
            {
                modelName = (typeNames.TryGetValue(type, out string t) ? t : type.ToString()) + " " + (posNames.TryGetValue(pos, out string p) ? p : ""),
                modelType = type,
                modelPos = pos,
                mMinBoundaryContrastVal = 30,
                minAtomPtsCnt = 10,
                mCutOffVal = 5,
                mMinFitPercent = 60,
                mMaxMissingCnt = 5,
                minSlopHeight = 1,
                minSlopWidth = 1,
                mWeldMaxWidth = 20,
                mMaxContinueMissingPtsNum = 20,
                mJudgeMissingPercent = 0.3,
                mMaxMissingColsCnt = 10,
                mThickness = 3,
                mMaxThicknessBiasPercent = 0.3,
                mMinPlateLineLen = 10,
                mGrooveAngle = 60,
                mGrooveThickness = 10,
                mButtMinLineAngle = -10,
                mButtMaxLineAngle = 10,
                mPlateMinLineAngle = -10,
                mPlateMaxLineAngle = 10,
                mLapMinLineAngle = -10,
                mLapMaxLineAngle = 10
            };
            // Corner seams: two flanks of about 45° each side and a 90° included angle.
            bool corner = type == TWeldType.eInerConves || type == TWeldType.eOuterConves || type == TWeldType.ecurlInner ||
                          type == TWeldType.eMutilMiterinner || type == TWeldType.eMOrWTypeInerConves || type == TWeldType.eInCornerWeldMinus45;
            m.mInerMinLeftLineAngle = corner ? -70 : -20;
            m.mInerMaxLeftLineAngle = corner ? -20 : 20;
            m.mInerMinRightLineAngle = corner ? 20 : -20;
            m.mInerMaxRightLineAngle = corner ? 70 : 20;
            m.mInerMinIntersecAngle = corner ? 60 : 150;
            m.mInerMaxIntersecAngle = corner ? 120 : 180;
            m.mInerNeedDetectGroove = type == TWeldType.eSingleV || type == TWeldType.eDoubleV || type == TWeldType.eSingleJ ||
                                      type == TWeldType.eDoubleJ || type == TWeldType.eTGroove;
            if (type == TWeldType.eLapWeldMinus45 || type == TWeldType.eInCornerWeldMinus45)
            {
                m.mLapMinLineAngle = -55;
                m.mLapMaxLineAngle = -35;
            }
            return m;
        }
    }
}
