// Stand-in for the kernel application singleton: the twin kernel's Application::GetInstance
// (used by Proxy) and the point-cloud kernel's application handed out by
// NativeModule.GetApplication (used by AppProxy). No geometry is computed. It keeps for real:
// the active command and the parameters set for it (read back by GetCmdData/GetAppData), the
// data given to commands run by ExecuteCmd (read back by ExecuteGetCmd), transactions with their
// undo/redo lists, the log, the UI callback connected by InitCallBackConnect, robot, display and
// NC flags, the nozzle, the weld templates saved (written to and read from the template file),
// the simulation run, and, while recording, it writes each command given and what it returned to
// the test recorder (TestResultManager).
// Loading a context, a workpiece or PartEditor's result file fills the document (Document).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal unsafe struct Application
{
    /// <summary>
    /// One committed transaction: the command data before and after it.
    /// </summary>
    private sealed class Step
    {
        public string Name;
        public Dictionary<string, string> Before;
        public Dictionary<string, string> After;
    }

    private int m_unused;
    private static Application* s_instance;
    private static readonly object s_lock = new object();

    // Command model: null when no command is active.
    private static string s_active_cmd;
    private static int s_active_cmd_mode;
    private static readonly Dictionary<string, string> s_cmd_params = new Dictionary<string, string>();
    // Data given to each command run by ExecuteCmd, by command name.
    private static Dictionary<string, string> s_cmd_data = new Dictionary<string, string>();

    // Transactions and undo/redo.
    private static string s_transaction;
    private static Dictionary<string, string> s_transaction_before;
    private static readonly Stack<Step> s_undo = new Stack<Step>();
    private static readonly Stack<Step> s_redo = new Stack<Step>();

    private static ParamCallBack s_callback;
    private static bool s_recording;
    private static readonly List<string> s_nc_logs = new List<string>();

    // Application, NC and robot state.
    private static bool s_closed;
    private static bool s_opened_by_nc;
    private static bool s_temporary_mode;
    private static int s_nc_state;
    private static bool s_nc_updated;
    private static bool s_robot_locked;
    // Real robot TCP: x, y, z, rx, ry, rz.
    private static readonly double[] s_real_tcp = new double[6];
    private static int s_simu_max;
    private static int s_simu_index;
    private static bool s_simu_running;
    // The nozzle last set by changeNozzle; all sizes zero until then.
    private static JToken s_nozzle = JObject.Parse(
        "{\"front_diameter\":0.0,\"front_length\":0.0,\"cone_length\":0.0,\"back_diameter\":0.0,\"back_length\":0.0,\"pipe_radius\":0.0}");
    // The weld templates saved by saveTemplateData, by index.
    private static readonly Dictionary<int, JObject> s_templates = new Dictionary<int, JObject>();
    // Display and collision switches, by name.
    private static readonly Dictionary<string, string> s_display = new Dictionary<string, string>();

    public static Application* GetInstance()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (Application*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(Application));
                *s_instance = default(Application);
            }
            return s_instance;
        }
    }

    public CADView* GetCadView()
    {
        return CADView.GetInstance();
    }

    public Selection* GetSelection()
    {
        return Selection.GetInstance();
    }

    public bool IsWorkbenchSelected()
    {
        return GetSelection()->IsWorkbenchSelected();
    }

    public bool IsWorkpieceSelected()
    {
        return GetSelection()->IsWorkpieceSelected();
    }

    public int GetSelectedWorkpieceType()
    {
        return GetSelection()->GetSelectedWorkpieceType();
    }

    public int GetSelectType()
    {
        return GetSelection()->GetSelectType();
    }

    public void CloseApp()
    {
        lock (s_lock)
        {
            s_active_cmd = null;
            s_closed = true;
        }
    }

    // ---- recording ------------------------------------------------------------------------

    public void BeginRecord()
    {
        lock (s_lock)
        {
            s_recording = true;
        }
    }

    private static void Record(string a_line)
    {
        if (s_recording)
        {
            TestResultManager.GetGlobalInstance()->AddRecord(a_line);
        }
    }

    public void AddRecordLog(string a_msg)
    {
        lock (s_lock)
        {
            Record("Log " + a_msg);
        }
    }

    // ---- log and callback -----------------------------------------------------------------

    public void AddLog(string a_msg, int a_level)
    {
        lock (s_lock)
        {
            Console.WriteLine("[" + a_level + "] " + a_msg);
            s_nc_logs.Add(a_msg);
        }
    }

    /// <summary>
    /// Hands over the log lines written since the last call.
    /// </summary>
    public string GetNcLogs()
    {
        lock (s_lock)
        {
            string logs = new JArray(s_nc_logs.ToArray()).ToString(Formatting.None);
            s_nc_logs.Clear();
            return logs;
        }
    }

    public void InitCallBackConnect(ParamCallBack a_callback)
    {
        lock (s_lock)
        {
            s_callback = a_callback;
        }
    }

    public string CallBack(string a_json)
    {
        ParamCallBack callback;
        lock (s_lock)
        {
            callback = s_callback;
        }
        return callback != null ? callback(a_json) : "";
    }

    // ---- twin command model ---------------------------------------------------------------

    public void BeginCommand(string a_name)
    {
        lock (s_lock)
        {
            s_active_cmd = a_name;
            s_active_cmd_mode = 0;
            s_cmd_params.Clear();
            Record("BeginCommand " + a_name);
            RunOneShot(a_name);
        }
    }

    public void BeginCommand(string a_name, int a_mode)
    {
        lock (s_lock)
        {
            s_active_cmd = a_name;
            s_active_cmd_mode = a_mode;
            s_cmd_params.Clear();
            Record("BeginCommand " + a_name + " " + a_mode);
            RunOneShot(a_name);
        }
    }

    /// <summary>
    /// Commands that do their work as they begin, and end with it: opening a workpiece begins with
    /// ClearWorkpiece, which empties the scene of workpieces; DeleteWorkpiece removes the
    /// selected ones.
    /// </summary>
    private static void RunOneShot(string a_name)
    {
        if (a_name == "ClearWorkpiece")
        {
            Document.GetGLobleDoc()->ClearWorkpieces();
            s_active_cmd = null;
        }
        else if (a_name == "DeleteWorkpiece")
        {
            Document.GetGLobleDoc()->DeleteSelectedWorkpieces();
            s_active_cmd = null;
        }
    }

    /// <summary>
    /// A value of null sets a flag-only parameter. "commit", "cancel", "Stop" and "exit" end the
    /// active command; its parameters stay readable until the next command begins.
    /// </summary>
    public void SetCmdParam(string a_key, string a_value)
    {
        lock (s_lock)
        {
            Record(a_value == null ? "SetCmdParam " + a_key : "SetCmdParam " + a_key + " " + a_value);
            s_cmd_params[a_key] = a_value ?? "";
            if (a_value == null && (a_key == "commit" || a_key == "cancel" || a_key == "Stop" || a_key == "exit"))
            {
                s_active_cmd = null;
            }
            Perform(a_key, a_value);
        }
    }

    /// <summary>
    /// The parameters whose effect the stand-in keeps: the loads (a context or workpiece file that
    /// is read ends the IO command as loaded; a missing one leaves it running, which tells the UI
    /// it failed; PartEditor's result is checked once the editor has ended, which ends the edit
    /// command), the log texts (which end UpdateLogResx), the current bench (setBench, like
    /// setGroup, ends benchGroupEvent), the weld templates (the template file written holds the
    /// kept ones, and one that is read replaces them; a missing file leaves them), the nozzle, the
    /// weld-extraction and small-solid settings of the configuration, and the simulation run.
    /// </summary>
    private static void Perform(string a_key, string a_value)
    {
        Document* doc = Document.GetGLobleDoc();
        switch (a_key)
        {
            case "loadContext":
                if (doc->LoadContext((string)JObject.Parse(a_value)["path"]))
                {
                    s_active_cmd = null;
                }
                break;
            case "loadWorkpiece":
                if (doc->LoadWorkpiece((string)JObject.Parse(a_value)["path"]))
                {
                    s_active_cmd = null;
                }
                break;
            case "checkFileLoad":
                LoadEditResult(doc);
                s_active_cmd = null;
                break;
            case "UpdateLogResxPerform":
                s_active_cmd = null;
                break;
            case "setBench":
                doc->SetCurrentBench((string)JObject.Parse(a_value)["uuid"]);
                s_active_cmd = null;
                break;
            case "setGroup":
                s_active_cmd = null;
                break;
            case "saveTemplateData":
                JObject template = JObject.Parse(a_value);
                s_templates[(int)template["index"]] = template;
                break;
            case "saveTemplateFile":
                File.WriteAllText((string)JObject.Parse(a_value)["filepath"], new JArray(s_templates.Values).ToString());
                break;
            case "loadTemplateFile":
                string template_file = (string)JObject.Parse(a_value)["filepath"];
                if (File.Exists(template_file))
                {
                    s_templates.Clear();
                    foreach (JObject loaded in JArray.Parse(File.ReadAllText(template_file)))
                    {
                        s_templates[(int)loaded["index"]] = loaded;
                    }
                }
                break;
            case "changeNozzle":
                s_nozzle = JObject.Parse(a_value)["nozzle"];
                break;
            case "ChangeAlgoSelection":
            case "ChangeAlgoTol":
                // The type given becomes the current one; a tolerance given is that type's.
                JObject algo = JObject.Parse(a_value);
                ConfigRef config = CADParamConfig.GetGlobalInstance()->GetConfig();
                config.m_weld_extract_param.m_weld_extract_type = (int)algo["weld_extract_type"];
                if (algo["weld_extract_tol"] != null)
                {
                    config.m_weld_extract_param.SetCurrentTol((double)algo["weld_extract_tol"]);
                }
                CADParamConfig.GetGlobalInstance()->SetConfig(config);
                break;
            case "ChangeAlgoSmallSolidParam":
                JObject solid = JObject.Parse(a_value);
                ConfigRef solid_config = CADParamConfig.GetGlobalInstance()->GetConfig();
                solid_config.m_weld_extract_param.SetMinAllMass((double)solid["min_all_mass"]);
                solid_config.m_weld_extract_param.SetMinNumShps((int)solid["min_num_shps"]);
                solid_config.m_weld_extract_param.SetMinSolidMass((double)solid["min_solid_mass"]);
                solid_config.m_weld_extract_param.SetSolidMassRatio((double)solid["solid_mass_ratio"]);
                solid_config.m_weld_extract_param.SetMinFaceArea((double)solid["min_face_area"]);
                solid_config.m_weld_extract_param.SetMinEdgeLength((double)solid["min_edge_length"]);
                solid_config.m_weld_extract_param.SetFilterSmallSolid((bool)solid["filter_small_solid"]);
                CADParamConfig.GetGlobalInstance()->SetConfig(solid_config);
                break;
            case "start":
                s_simu_index = 0;
                s_simu_running = true;
                break;
            case "continue":
                s_simu_running = true;
                break;
            case "pause":
            case "stop":
            case "exit":
                s_simu_running = false;
                break;
        }
    }

    /// <summary>
    /// PartEditor's import/open writes its result file (IsImport or IsOpen, and the workpieces the
    /// edit kept, by uuid) where the part-editing kernel keeps it. An open replaces the scene's
    /// workpieces, an import adds to them; without a result file (the edit was cancelled) nothing
    /// is loaded.
    /// </summary>
    private static void LoadEditResult(Document* a_doc)
    {
        string path = Path.Combine(Path.GetTempPath(), "PartEditor", s_temporary_mode ? "edit_result_temporary.json" : "edit_result.json");
        if (!File.Exists(path))
        {
            return;
        }
        JObject result = JObject.Parse(File.ReadAllText(path));
        if ((bool?)result["IsOpen"] == true)
        {
            a_doc->ClearWorkpieces();
        }
        a_doc->AddWorkpieces(((JArray)result["workpieces"]).Select(w => (string)w));
    }

    public void SetCmdParam(string a_key, int a_value)
    {
        SetCmdParam(a_key, a_value.ToString(CultureInfo.InvariantCulture));
    }

    public void SetCmdParam(string a_key, double a_value)
    {
        SetCmdParam(a_key, a_value.ToString("R", CultureInfo.InvariantCulture));
    }

    public string GetCmdData(string a_key)
    {
        lock (s_lock)
        {
            string value;
            if (!s_cmd_params.TryGetValue(a_key, out value))
            {
                value = Answer(a_key);
            }
            Record("GetCmdData " + a_key + " -> " + value);
            return value;
        }
    }

    /// <summary>
    /// Reads element a_index of the JSON array set under a_key; with nothing set, the weld template
    /// saved under a_index, all sizes zero until one is saved.
    /// </summary>
    public string GetCmdData(string a_key, int a_index)
    {
        lock (s_lock)
        {
            string value;
            if (s_cmd_params.TryGetValue(a_key, out value))
            {
                value = ArrayItem(value, a_index);
            }
            else
            {
                JObject template;
                value = a_key != "templateData" || a_index < 0 ? ""
                    : s_templates.TryGetValue(a_index, out template) ? template.ToString()
                    : "{\"cornerRadius\":0,\"pushAngle1\":0.0,\"pushAngle2\":0.0,\"beforeDist2\":0,\"afterDist1\":0}";
            }
            Record("GetCmdData " + a_key + " " + a_index + " -> " + value);
            return value;
        }
    }

    public string GetAppData(string a_key)
    {
        lock (s_lock)
        {
            string value = AppData(a_key);
            Record("GetAppData " + a_key + " -> " + value);
            return value;
        }
    }

    public string GetAppData(string a_key, int a_index)
    {
        lock (s_lock)
        {
            string value = ArrayItem(AppData(a_key), a_index);
            Record("GetAppData " + a_key + " " + a_index + " -> " + value);
            return value;
        }
    }

    private static string AppData(string a_key)
    {
        if (a_key == "GetCurCmdName")
        {
            return s_active_cmd ?? "";
        }
        if (a_key == "GetRootDirPath")
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }
        string value;
        return s_cmd_params.TryGetValue(a_key, out value) ? value : Answer(a_key);
    }

    /// <summary>
    /// The answer to a key no parameter was set under, in the form DigitalTwin parses: worked out
    /// from what the stand-in keeps, else the kernel's "nothing" in that form. The stand-in scene
    /// has no geometry, so it finds no welds (nor weld groups), edges, faces or lug bosses on the
    /// loaded items, plans no path (a pass keeps the push angle it was sent with) and computes no
    /// calibration, collision, height or CAM result.
    /// </summary>
    private static string Answer(string a_key)
    {
        Document* doc = Document.GetGLobleDoc();
        switch (a_key)
        {
            case "benchList":
                return doc->BenchList();
            case "groupList":
                return doc->BenchList() == "" ? "" : "{\"groups\":[],\"idx\":-1}";
            case "filterWeldParam":
                return "{}";
            case "GetAutoGeneMultiResult":
                JArray passes = (JArray)SentParam("AutoGeneMatchWelds")["param"] ?? new JArray();
                return new JObject
                {
                    ["state_list"] = new JArray(passes.Select(p => false)),
                    ["push_list"] = new JArray(passes.Select(PushDegrees))
                }.ToString();
            case "GetGeneSubPathRes":
                return new JObject { ["push"] = PushDegrees(SentParam("GeneSubPath")), ["state"] = "false" }.ToString();
            case "getNozzleParam":
                return new JObject { ["nozzle"] = s_nozzle }.ToString();
            case "weld_config_info":
                WeldExtractParamRef extract = CADParamConfig.GetGlobalInstance()->GetConfig().m_weld_extract_param;
                return new JObject { ["weld_extract_type"] = extract.m_weld_extract_type, ["weld_extract_tol"] = extract.GetCurrentTol() }.ToString();
            case "getCurBenchIndex":
                // No NC moves the positioners, so none is off zero and needs a reset.
                return new JObject { ["CurBenchIndex"] = doc->SelectedBenchIndex(), ["reset"] = false }.ToString();
            case "SelectedLugBossItemIndex":
                // The first of the rows last picked in the lug-boss list.
                string rows;
                JArray picked = s_cmd_params.TryGetValue("SelectedLugBoss", out rows) ? JArray.Parse(rows) : new JArray();
                return picked.Count > 0 ? ToText(picked[0]) : "-1";
            case "GetLastFailedWeld":
                return "-1";
            case "MousePressPosition":       // on nothing
            case "SearchParamUIControlType": // the universal search controls
            case "GetWeldTechId":            // no tech chosen; ids count from 1
                return "0";
            case "getRemapValid":
                // No path was planned, so none is out of date.
                return "{\"remapValid\":true}";
            case "allWeldLength":
                return "{\"weldLength\":0.0}";
            case "weldUIControlData":
                return "{\"is_whole_circle\":false,\"is_continuous_curve\":0,\"continuous_curve_checked\":false,\"is_butt_joint_weld\":false,\"is_pipe_intersection\":false,\"weld_type\":0}";
            case "getFacePairData":
                return "{\"face_valid_flag\":false,\"have_face1\":false,\"have_face2\":false}";
            case "GetWeldTechTable":
                return "{\"TechInfoList\":[]}";
            case "MultiParam":
                return "{\"WeldName\":\"\",\"RemapValid\":false,\"GrooveParam\":{\"Gap\":0.0,\"Angle\":0.0,\"Height\":0.0,\"TruncatedEdge\":0.0,\"GrooveType\":0},\"MultiPathParam\":[]}";
            case "getCamCurveSucc":
                return "{\"succ\":false}";
            case "ResultJson":
            case "resultJson":
                if (s_cmd_params.ContainsKey("getWorkpieceUuids"))
                {
                    return new JObject { ["result"] = true, ["uuids"] = new JArray(doc->WorkpieceUuids()) }.ToString();
                }
                if (s_cmd_params.ContainsKey("getWorkbenchHeight"))
                {
                    return "{\"result\":false,\"WorkbenchHeight\":0.0}";
                }
                return s_cmd_params.ContainsKey("checkTCPInBench") ? "{\"result\":false,\"WorkBenchIndex\":-1}" : "{\"result\":false}";
            case "GetLineFieldIsObscuredResult":
                return "{\"result\":false,\"IsObscured\":false}";
            case "getSelfCollisionResult":
            case "workpieceTrsf":
                return "{\"result\":false}";
            default:
                // A query given as JSON: checkNozzleEqual compares the nozzle sent with the one kept.
                JObject query = a_key.StartsWith("{") ? JObject.Parse(a_key) : new JObject();
                if ((string)query["cmd"] == "checkNozzleEqual")
                {
                    return JToken.DeepEquals(query["params"], s_nozzle) ? "true" : "false";
                }
                return "";
        }
    }

    /// <summary>
    /// The push angle of a pass as sent (radians, 0 when it has none), in degrees.
    /// </summary>
    private static double PushDegrees(JToken a_pass)
    {
        return ((double?)a_pass["Push"] ?? 0.0) * 180.0 / Math.PI;
    }

    /// <summary>
    /// The JSON object set under a_key for the active command; empty when none was.
    /// </summary>
    private static JObject SentParam(string a_key)
    {
        string value;
        return s_cmd_params.TryGetValue(a_key, out value) ? JObject.Parse(value) : new JObject();
    }

    private static string ArrayItem(string a_json, int a_index)
    {
        if (string.IsNullOrEmpty(a_json))
        {
            return "";
        }
        try
        {
            JArray array = JArray.Parse(a_json);
            return a_index >= 0 && a_index < array.Count ? ToText(array[a_index]) : "";
        }
        catch (JsonException)
        {
            return "";
        }
    }

    private static string ToText(JToken a_token)
    {
        return a_token.Type == JTokenType.String ? (string)a_token : a_token.ToString();
    }

    /// <summary>
    /// Merges a_src over a_defaults: keys in a_src win, objects merge key by key, arrays are
    /// replaced. Text that is not a JSON object leaves the other side as it is.
    /// </summary>
    public string ReplaceJson(string a_src, string a_defaults)
    {
        JObject result;
        try
        {
            result = JObject.Parse(a_defaults);
        }
        catch (JsonException)
        {
            return a_src;
        }
        if (!string.IsNullOrEmpty(a_src))
        {
            try
            {
                result.Merge(JObject.Parse(a_src), new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Replace,
                    MergeNullValueHandling = MergeNullValueHandling.Ignore
                });
            }
            catch (JsonException)
            {
            }
        }
        return result.ToString();
    }

    // ---- NC, robot, simulation and display state -------------------------------------------

    public void OpenByNC()
    {
        lock (s_lock)
        {
            s_opened_by_nc = true;
        }
    }

    public void SetTemporaryMode()
    {
        lock (s_lock)
        {
            s_temporary_mode = true;
        }
    }

    /// <summary>
    /// 0 while the NC runs nothing; no NC drives the stand-in, so the state only changes here.
    /// </summary>
    public int GetNCState()
    {
        lock (s_lock)
        {
            return s_nc_state;
        }
    }

    /// <summary>
    /// Reports whether the NC changed the scene since the last check, and resets the flag.
    /// </summary>
    public bool CheckNcUpdate()
    {
        lock (s_lock)
        {
            bool updated = s_nc_updated;
            s_nc_updated = false;
            return updated;
        }
    }

    /// <summary>
    /// After an unhandled UI error the active command and any open transaction are dropped.
    /// </summary>
    public void AfterCrash()
    {
        lock (s_lock)
        {
            s_active_cmd = null;
            s_transaction = null;
            s_transaction_before = null;
        }
    }

    /// <summary>
    /// The real robot pose comes from the NC; with no NC connected the last pose stays.
    /// </summary>
    public void UpdateRealRobot()
    {
    }

    public void LockRealRobot(bool a_lock)
    {
        lock (s_lock)
        {
            s_robot_locked = a_lock;
        }
    }

    public string GetRealTcpPnt()
    {
        lock (s_lock)
        {
            return new JArray(s_real_tcp).ToString(Formatting.None);
        }
    }

    /// <summary>
    /// While a run plays ("start"/"continue" until "pause"/"stop"/"exit") each call moves one step
    /// towards Max, then reports the end (State -1) once. "" when no run plays.
    /// </summary>
    public string SimuEvent()
    {
        lock (s_lock)
        {
            if (!s_simu_running)
            {
                return "";
            }
            if (s_simu_index < s_simu_max)
            {
                s_simu_index++;
                return new JObject { ["State"] = 0, ["Index"] = s_simu_index }.ToString(Formatting.None);
            }
            s_simu_running = false;
            return new JObject { ["State"] = -1, ["Index"] = s_simu_index }.ToString(Formatting.None);
        }
    }

    public string GetSimuData()
    {
        lock (s_lock)
        {
            return new JObject { ["Max"] = s_simu_max, ["Index"] = s_simu_index }.ToString(Formatting.None);
        }
    }

    public bool IsCurrBench(string a_uuid)
    {
        return Document.GetGLobleDoc()->IsCurrentBench(a_uuid);
    }

    private static void SetDisplay(string a_name, object a_value)
    {
        lock (s_lock)
        {
            s_display[a_name] = Convert.ToString(a_value, CultureInfo.InvariantCulture);
        }
    }

    public void SetRobotWorkspace(string a_mode, int a_show, double a_flex)
    {
        SetDisplay(a_mode, a_show + " " + a_flex.ToString("R", CultureInfo.InvariantCulture));
    }

    public void ShowFlySearchFace(bool a_show)
    {
        SetDisplay("ShowFlySearchFace", a_show);
    }

    public void ShowWorkpiecePointCloud(bool a_show)
    {
        SetDisplay("ShowWorkpiecePointCloud", a_show);
    }

    public void HideAllBuffleFaceBoundary(bool a_hide)
    {
        SetDisplay("HideAllBuffleFaceBoundary", a_hide);
    }

    public void SetAllBuffleCollisionStatus(bool a_collide)
    {
        SetDisplay("AllBuffleCollisionStatus", a_collide);
    }

    public void SetAllBuffleVisibleStatus(bool a_hide)
    {
        SetDisplay("AllBuffleVisibleStatus", a_hide);
    }

    public void DisplayCurBenchBuffle(bool a_show)
    {
        SetDisplay("DisplayCurBenchBuffle", a_show);
    }

    public void SetBuffleDist(int a_dist, bool a_show_cur_bench)
    {
        SetDisplay("BuffleDist", a_dist);
        SetDisplay("DisplayCurBenchBuffle", a_show_cur_bench);
    }

    public void ExpandSeamfinderGap(double a_gap)
    {
        SetDisplay("SeamfinderGap", a_gap);
    }

    /// <summary>
    /// The stand-in scene holds no solids, so a collision test finds nothing.
    /// </summary>
    public void TestCollision()
    {
    }

    // ---- point-cloud command model (AppProxy) ---------------------------------------------

    public bool HasActiveCmd()
    {
        lock (s_lock)
        {
            return s_active_cmd != null;
        }
    }

    public bool EndCurCmd(bool a_commit)
    {
        lock (s_lock)
        {
            if (s_active_cmd == null)
            {
                return false;
            }
            s_active_cmd = null;
            return true;
        }
    }

    /// <summary>
    /// A JSON object merges over the data the command already holds; other text replaces it.
    /// The command is active while it runs.
    /// </summary>
    public void ExecuteCmd(string a_cmd, string a_params)
    {
        lock (s_lock)
        {
            string previous = s_active_cmd;
            s_active_cmd = a_cmd;
            Record(a_params == null ? "ExecuteCmd " + a_cmd : "ExecuteCmd " + a_cmd + " " + a_params);
            if (a_params != null)
            {
                string held;
                s_cmd_data[a_cmd] = s_cmd_data.TryGetValue(a_cmd, out held) ? MergeOrReplace(held, a_params) : a_params;
            }
            s_active_cmd = previous;
        }
    }

    /// <summary>
    /// Returns the a_key part of the data the command holds, or all of it when it has no such
    /// part; "{}" when the command holds nothing.
    /// </summary>
    public string ExecuteGetCmd(string a_cmd, string a_key)
    {
        lock (s_lock)
        {
            string held;
            string value = "{}";
            if (s_cmd_data.TryGetValue(a_cmd, out held))
            {
                value = held;
                try
                {
                    JObject data = JObject.Parse(held);
                    if (data[a_key] != null)
                    {
                        value = ToText(data[a_key]);
                    }
                }
                catch (JsonException)
                {
                }
            }
            Record("ExecuteGetCmd " + a_cmd + " " + a_key + " -> " + value);
            return value;
        }
    }

    public void SetCmdParams(string a_params)
    {
        lock (s_lock)
        {
            if (s_active_cmd == null)
            {
                return;
            }
            Record("SetCmdParams " + a_params);
            string held;
            s_cmd_data[s_active_cmd] = s_cmd_data.TryGetValue(s_active_cmd, out held) ? MergeOrReplace(held, a_params) : a_params;
        }
    }

    private static string MergeOrReplace(string a_held, string a_params)
    {
        try
        {
            JObject held = JObject.Parse(a_held);
            held.Merge(JObject.Parse(a_params), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            return held.ToString();
        }
        catch (JsonException)
        {
            return a_params;
        }
    }

    // ---- transactions and undo/redo -------------------------------------------------------

    public void BeginTransaction(string a_name)
    {
        lock (s_lock)
        {
            s_transaction = a_name;
            s_transaction_before = new Dictionary<string, string>(s_cmd_data);
        }
    }

    /// <summary>
    /// Committing puts the transaction on the undo list and empties the redo list; aborting
    /// restores the command data held before it began.
    /// </summary>
    public void EndTransation(bool a_commit)
    {
        lock (s_lock)
        {
            if (s_transaction == null)
            {
                return;
            }
            if (a_commit)
            {
                s_undo.Push(new Step { Name = s_transaction, Before = s_transaction_before, After = new Dictionary<string, string>(s_cmd_data) });
                s_redo.Clear();
            }
            else
            {
                s_cmd_data = s_transaction_before;
            }
            s_transaction = null;
            s_transaction_before = null;
        }
    }

    public bool Undo()
    {
        lock (s_lock)
        {
            if (s_undo.Count == 0)
            {
                return false;
            }
            Step step = s_undo.Pop();
            s_cmd_data = new Dictionary<string, string>(step.Before);
            s_redo.Push(step);
            return true;
        }
    }

    public bool Redo()
    {
        lock (s_lock)
        {
            if (s_redo.Count == 0)
            {
                return false;
            }
            Step step = s_redo.Pop();
            s_cmd_data = new Dictionary<string, string>(step.After);
            s_undo.Push(step);
            return true;
        }
    }

    public bool CanUndo()
    {
        lock (s_lock)
        {
            return s_undo.Count > 0;
        }
    }

    public bool CanRedo()
    {
        lock (s_lock)
        {
            return s_redo.Count > 0;
        }
    }

    public void ClearUndoRedoList()
    {
        lock (s_lock)
        {
            s_undo.Clear();
            s_redo.Clear();
        }
    }
}
