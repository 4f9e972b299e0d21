// Stand-in for the native rough-location system of the vision core behind RoughLocateCli and
// TRoughLocateCmd: a model cloud and a scene cloud (files, or the cloud the seam tracker collects
// during a rough-location scan) are matched by moving the model's centroid onto the scene's; the
// score is the share of model points that then lie within the fault-tolerant distance of a scene
// point, and decides the state against the algorithm parameters' minimum score.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ManageCpp.Native
{
    internal class RoughLocator
    {
        public static readonly RoughLocator Instance = new RoughLocator();

        List<Point3D> model = new List<Point3D>();
        List<Point3D> scene = new List<Point3D>();
        AlgorithmParams_Cli algorithmParams = new AlgorithmParams_Cli();
        public RoughLocateTypeCli type = RoughLocateTypeCli.e600P;
        public bool visualizeWindow, visualizeInterResult, visualizeCandidatePoses;
        public int shownCandidate = -1;
        readonly List<float> lastPose = new List<float>();
        float lastScore;
        RoughLocateStateRef lastState = RoughLocateStateRef.eInvalidData;

        // rough-location command state per robot
        readonly Dictionary<int, string> sceneFiles = new Dictionary<int, string>();
        readonly Dictionary<int, bool> scanning = new Dictionary<int, bool>();

        public void setAlgorithmParams(AlgorithmParams_Cli p) { lock (this) algorithmParams = p ?? new AlgorithmParams_Cli(); }
        public void loadModel(string file) { var pts = CloudSystem.readPoints(file); lock (this) model = pts; }

        /// <summary>A folder gives all its .pcd files, a name without extension its .pcd, a file itself.</summary>
        public void loadSceneCloud(string path)
        {
            var pts = new List<Point3D>();
            if (Directory.Exists(path))
                foreach (string f in Directory.GetFiles(path, "*.pcd"))
                    pts.AddRange(CloudSystem.readPoints(f));
            else if (File.Exists(path + ".pcd"))
                pts = CloudSystem.readPoints(path + ".pcd");
            else
                pts = CloudSystem.readPoints(path);
            lock (this)
                scene = pts;
        }

        /// <summary>Fits the ROI box around the scene cloud; false without a scene.</summary>
        public bool adjustRoi(TPCLBoxPoseCli box)
        {
            lock (this)
            {
                if (scene.Count == 0)
                    return false;
                box.min_pt = new Point3D(scene.Min(p => p.x), scene.Min(p => p.y), scene.Min(p => p.z));
                box.max_pt = new Point3D(scene.Max(p => p.x), scene.Max(p => p.y), scene.Max(p => p.z));
                return true;
            }
        }

        static Point3D centroid(List<Point3D> pts) => new Point3D(pts.Average(p => p.x), pts.Average(p => p.y), pts.Average(p => p.z));

        /// <summary>Locates the model in the scene; the pose is 12 floats, a 3x4 matrix row by row.</summary>
        public RoughLocateStateRef locate(List<float> pose)
        {
            lock (this)
            {
                pose.Clear();
                lastPose.Clear();
                if (model.Count == 0 || scene.Count == 0)
                    return lastState = RoughLocateStateRef.eInvalidData;
                Point3D cm = centroid(model), cs = centroid(scene);
                var t = new Point3D(cs.x - cm.x, cs.y - cm.y, cs.z - cm.z);
                float tol = algorithmParams.pose_scoring_params.default_fault_tolerant_dist;
                int step = Math.Max(1, model.Count / 300);
                var sceneSample = scene.Where((p, i) => i % Math.Max(1, scene.Count / 3000) == 0).ToList();
                int near = 0, total = 0;
                for (int i = 0; i < model.Count; i += step, total++)
                {
                    var m = new Point3D(model[i].x + t.x, model[i].y + t.y, model[i].z + t.z);
                    if (sceneSample.Any(s => Point3D.distance(s, m) <= tol))
                        near++;
                }
                lastScore = total == 0 ? 0 : (float)near / total;
                lastPose.AddRange(new[] { 1f, 0, 0, (float)t.x, 0, 1f, 0, (float)t.y, 0, 0, 1f, (float)t.z });
                pose.AddRange(lastPose);
                return lastState = lastScore >= algorithmParams.pose_scoring_params.valid_pose_min_score ? RoughLocateStateRef.eSucceed
                    : lastScore >= algorithmParams.pose_scoring_params.abnormal_pose_min_score ? RoughLocateStateRef.eMatchHasAbnormalSolution
                    : RoughLocateStateRef.eMatchFail;
            }
        }

        void loadData(string data)
        {
            loadModel(data);
            loadSceneCloud(Path.Combine(Path.GetDirectoryName(data), Path.GetFileNameWithoutExtension(data)));
        }

        /// <summary>The annotation beside a data file: state name on the first line, 16 pose floats after.</summary>
        static bool readGt(string data, out RoughLocateStateRef state, out List<float> pose)
        {
            state = RoughLocateStateRef.eInvalidData;
            pose = new List<float>();
            string file = Path.Combine(Path.GetDirectoryName(data), Path.GetFileNameWithoutExtension(data) + "-gt.txt");
            if (!File.Exists(file))
                return false;
            string[] lines = File.ReadAllLines(file);
            if (lines.Length == 0 || !Enum.TryParse(lines[0].Trim(), out state))
                return false;
            foreach (string line in lines.Skip(1))
                foreach (string v in line.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                        pose.Add(f);
            return true;
        }

        /// <summary>
        /// Locates one data file and checks it against its annotation: isRight = [annotation valid,
        /// pose within the fault-tolerant distance, same state]; info = [state, annotated state,
        /// score, 12 pose values, candidate count 1, candidate translation].
        /// </summary>
        public void testOneData(string data, List<bool> isRight, List<float> info)
        {
            loadData(data);
            var pose = new List<float>();
            RoughLocateStateRef state = locate(pose);
            bool valid = readGt(data, out RoughLocateStateRef gtState, out List<float> gtPose);
            bool poseRight = false;
            if (valid && pose.Count == 12 && gtPose.Count >= 12)
            {
                var a = new Point3D(pose[3], pose[7], pose[11]);
                var b = new Point3D(gtPose[3], gtPose[7], gtPose[11]);
                poseRight = Point3D.distance(a, b) <= algorithmParams.pose_scoring_params.default_fault_tolerant_dist;
            }
            isRight.Clear();
            isRight.AddRange(new[] { valid, poseRight, valid && gtState == state });
            info.Clear();
            info.Add((int)state);
            info.Add((int)gtState);
            info.Add(lastScore);
            info.AddRange(pose.Count == 12 ? pose : Enumerable.Repeat(0f, 12).ToList());
            info.Add(1);
            info.AddRange(pose.Count == 12 ? new[] { pose[3], pose[7], pose[11] } : new[] { 0f, 0f, 0f });
        }

        /// <summary>Locates one data file; struth is the annotated pose when there is one, else the located one as 4x4.</summary>
        public RoughLocateStateRef annotateOneData(string data, List<float> info, List<float> struth)
        {
            loadData(data);
            RoughLocateStateRef state = locate(info);
            struth.Clear();
            if (readGt(data, out _, out List<float> gtPose) && gtPose.Count >= 16)
                struth.AddRange(gtPose.Take(16));
            else if (info.Count == 12)
                struth.AddRange(info.Concat(new[] { 0f, 0f, 0f, 1f }));
            return state;
        }

        // ---- rough-location scan commands ---------------------------------------------------------

        public bool startScan(string modelPath, int idx)
        {
            if (!string.IsNullOrEmpty(modelPath))
                loadModel(modelPath);
            CloudSystem.Instance.beginCollectCloud(new TScanPointCloudRef { mMaxBuffSize = 100, mRowsDownSamplingSize = 4 }, idx);
            lock (this)
                scanning[idx] = true;
            return true;
        }

        public bool endScan(int idx, bool abnormalStop)
        {
            lock (this)
            {
                if (!scanning.TryGetValue(idx, out bool s) || !s)
                    return false;
                scanning[idx] = false;
            }
            CloudSystem.Instance.stopCollectCloud(idx, !abnormalStop, false);
            if (abnormalStop)
                return true;
            string file = CloudSystem.Instance.getFileName_save_cloud(idx) + ".pcd";
            lock (this)
                sceneFiles[idx] = file;
            return true;
        }

        public bool match(int idx)
        {
            string file;
            lock (this)
                if (!sceneFiles.TryGetValue(idx, out file))
                    return false;
            loadSceneCloud(file);
            return locate(new List<float>()) != RoughLocateStateRef.eInvalidData;
        }

        public string sceneCloud(int idx) { lock (this) return sceneFiles.TryGetValue(idx, out string f) ? f : ""; }

        public RoughLocateStateRef getResult(List<TRoughLocatePoseRef> poses)
        {
            lock (this)
            {
                poses.Clear();
                if (lastPose.Count == 12)
                    poses.Add(new TRoughLocatePoseRef
                    {
                        mPose = lastPose.Concat(new[] { 0f, 0f, 0f, 1f }).ToList(),
                        mScore = lastScore,
                        mUnoverlappingPointsInSceneFilepath = "",
                        mOccludingPointsInModelFilepath = ""
                    });
                return lastState;
            }
        }
    }
}
