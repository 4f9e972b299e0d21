// Stand-in for the native part-editing kernel behind PartEditor's EditorProxy: the loaded workpiece
// list, its selection with undo/redo, the current command, the app data the editor asks for, the
// record log, and the "updataList" callback to the editor window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace PartEditorKernel
{
    public class Workpiece
    {
        public string Uuid;
        public bool IsSelected;

        public Workpiece Clone()
        {
            return new Workpiece { Uuid = Uuid, IsSelected = IsSelected };
        }
    }

    public class EditorApp
    {
        private static readonly EditorApp s_instance = new EditorApp();

        public static EditorApp GetInstance()
        {
            return s_instance;
        }

        /// <summary>Guards the workpiece list; the editor loads on a worker thread while the view draws.</summary>
        private readonly object m_lock = new object();

        private readonly EditorView m_view;
        private List<Workpiece> m_workpieces = new List<Workpiece>();
        private readonly Stack<List<Workpiece>> m_undo = new Stack<List<Workpiece>>();
        private readonly Stack<List<Workpiece>> m_redo = new Stack<List<Workpiece>>();
        private string m_source_path;
        private string m_cur_cmd;
        private bool m_temporary_mode;
        private ParamCallBack m_call_back;

        private EditorApp()
        {
            m_view = new EditorView(this);
        }

        public EditorView GetView()
        {
            return m_view;
        }

        /// <summary>Copy of the list, in order; the view lays workpieces out by their index.</summary>
        public List<Workpiece> GetWorkpieces()
        {
            lock (m_lock)
            {
                return m_workpieces.Select(w => w.Clone()).ToList();
            }
        }

        public void SetCallBack(ParamCallBack a_call_back)
        {
            m_call_back = a_call_back;
        }

        /// <summary>Data directory of the editor; the result file and record log are kept there.</summary>
        private static string GetDataDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "PartEditor");
            Directory.CreateDirectory(dir);
            return dir;
        }

        public string GetAppData(string a_key)
        {
            switch (a_key)
            {
                case "file_path":
                    return Path.Combine(GetDataDir(), m_temporary_mode ? "edit_result_temporary.json" : "edit_result.json");
                case "getTemporaryMode":
                    return m_temporary_mode ? "true" : "false";
                default:
                    return "";
            }
        }

        public void SetAppParam(string a_key, string a_param)
        {
            switch (a_key)
            {
                case "setTemporaryMode":
                    m_temporary_mode = (bool)JObject.Parse(a_param)["TemporaryBCDTwin"];
                    break;
                case "operationEnd":
                    m_cur_cmd = null;
                    m_view.ReleaseViewShape();
                    break;
                case "changeSelected":
                    var states = JObject.Parse(a_param);
                    ChangeList(false, list =>
                    {
                        foreach (var w in list.Where(w => states[w.Uuid] != null))
                        {
                            w.IsSelected = (bool)states[w.Uuid];
                        }
                    });
                    break;
                case "invertSelection":
                    ChangeList(false, list => list.ForEach(w => w.IsSelected = !w.IsSelected));
                    break;
                case "DeleteSelected":
                    ChangeList(true, list => list.RemoveAll(w => w.IsSelected));
                    break;
                case "Undo":
                    UndoRedo(m_undo, m_redo);
                    break;
                case "Redo":
                    UndoRedo(m_redo, m_undo);
                    break;
                default:
                    AddRecordLog("SetAppParam: unknown key " + a_key);
                    break;
            }
        }

        public void BeginCommand(string a_cmd_name)
        {
            m_cur_cmd = a_cmd_name;
        }

        /// <summary>Parameters go to the command begun last; without one they are dropped.</summary>
        public void SetCmdParam(string a_key, string a_param)
        {
            if (m_cur_cmd != "IOCommand")
            {
                AddRecordLog($"SetCmdParam {a_key}: no IOCommand running ({m_cur_cmd})");
                return;
            }

            var param = JObject.Parse(a_param);
            switch (a_key)
            {
                case "loadWorkpiece":
                    LoadWorkpiece(param["path"].ToString());
                    break;
                case "importWorkpiece":
                case "openWorkpiece":
                    WriteResult(param);
                    m_cur_cmd = null;
                    break;
                default:
                    AddRecordLog("SetCmdParam: unknown key " + a_key);
                    break;
            }
        }

        public void AddRecordLog(string a_log)
        {
            lock (m_lock)
            {
                File.AppendAllText(Path.Combine(GetDataDir(), "record.log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {a_log}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// A STEP file gives one workpiece per solid it holds; any other file, or a STEP file
        /// without solids, is one workpiece. The new list replaces the old one and its history.
        /// </summary>
        private void LoadWorkpiece(string a_path)
        {
            if (!File.Exists(a_path))
            {
                AddRecordLog("loadWorkpiece: no such file " + a_path);
                return;
            }

            var count = 1;
            var ext = Path.GetExtension(a_path).ToLowerInvariant();
            if (ext == ".stp" || ext == ".step")
            {
                count = Math.Max(1, Regex.Matches(File.ReadAllText(a_path), @"MANIFOLD_SOLID_BREP\s*\(").Count);
            }

            lock (m_lock)
            {
                m_source_path = a_path;
                m_workpieces = Enumerable.Range(0, count).Select(i => new Workpiece { Uuid = Guid.NewGuid().ToString() }).ToList();
                m_undo.Clear();
                m_redo.Clear();
            }
            NotifyList();
        }

        /// <summary>Writes the remaining workpieces, with the import/open flags given, to the path given.</summary>
        private void WriteResult(JObject a_param)
        {
            var result = new JObject(a_param);
            lock (m_lock)
            {
                result["source"] = m_source_path;
                result["workpieces"] = new JArray(m_workpieces.Select(w => w.Uuid));
            }
            File.WriteAllText(a_param["path"].ToString(), result.ToString());
        }

        /// <summary>Runs a change on the list; an undoable one is recorded first if it changes anything.</summary>
        public void ChangeList(bool a_undoable, Action<List<Workpiece>> a_change)
        {
            lock (m_lock)
            {
                var before = m_workpieces.Select(w => w.Clone()).ToList();
                a_change(m_workpieces);
                if (a_undoable && m_workpieces.Count != before.Count)
                {
                    m_undo.Push(before);
                    m_redo.Clear();
                }
            }
            NotifyList();
        }

        private void UndoRedo(Stack<List<Workpiece>> a_from, Stack<List<Workpiece>> a_to)
        {
            lock (m_lock)
            {
                if (a_from.Count == 0)
                {
                    return;
                }
                a_to.Push(m_workpieces);
                m_workpieces = a_from.Pop();
            }
            NotifyList();
        }

        private void NotifyList()
        {
            var items = new JArray();
            foreach (var w in GetWorkpieces())
            {
                items.Add(new JObject { ["uuid"] = w.Uuid, ["isSelected"] = w.IsSelected });
            }
            m_call_back?.Invoke(new JObject { ["cmd"] = "updataList", ["params"] = items }.ToString());
        }
    }
}
