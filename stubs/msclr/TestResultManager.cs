// Stand-in for the twin kernel's script test recorder (C++ singleton
// TestResultManager::GetGlobalInstance). While a test runs it collects the record lines the
// application writes (commands given, what they returned, AddRecordLog text); at the end it
// compares them with the script's .bsl baseline and prints PASS or FAIL, or writes the baseline
// when the script has none yet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal unsafe struct TestResultManager
{
    private int m_unused;
    private static TestResultManager* s_instance;
    private static readonly object s_lock = new object();
    private static bool s_running;
    private static string s_script_path;
    private static string s_baseline_path;
    private static List<string> s_baseline;
    private static readonly List<string> s_records = new List<string>();

    public static TestResultManager* GetGlobalInstance()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (TestResultManager*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(TestResultManager));
                *s_instance = default(TestResultManager);
            }
            return s_instance;
        }
    }

    public void BeginTest()
    {
        lock (s_lock)
        {
            s_running = true;
            s_script_path = null;
            s_baseline_path = null;
            s_baseline = null;
            s_records.Clear();
        }
    }

    public void SetScriptFilePath(string a_path)
    {
        lock (s_lock)
        {
            s_script_path = a_path;
        }
    }

    /// <summary>
    /// A missing baseline file leaves the baseline unset, so FinishTest writes one.
    /// </summary>
    public void ReadBaseLine(string a_path)
    {
        lock (s_lock)
        {
            s_baseline_path = a_path;
            s_baseline = File.Exists(a_path) ? new List<string>(File.ReadAllLines(a_path, Encoding.UTF8)) : null;
        }
    }

    /// <summary>
    /// Line breaks inside a record are escaped so that each record is one line of the baseline.
    /// </summary>
    public void AddRecord(string a_line)
    {
        lock (s_lock)
        {
            if (!s_running)
            {
                return;
            }
            s_records.Add((a_line ?? "").Replace("\r", "\\r").Replace("\n", "\\n"));
        }
    }

    public void FinishTest()
    {
        lock (s_lock)
        {
            if (!s_running)
            {
                return;
            }
            s_running = false;
            string name = s_script_path ?? s_baseline_path ?? "";
            if (s_baseline == null)
            {
                if (s_baseline_path == null)
                {
                    Console.WriteLine("[Test] " + name + ": no baseline path, result not checked");
                    return;
                }
                string dir = Path.GetDirectoryName(Path.GetFullPath(s_baseline_path));
                Directory.CreateDirectory(dir);
                File.WriteAllLines(s_baseline_path, s_records, new UTF8Encoding(false));
                Console.WriteLine("[Test] " + name + ": baseline written to " + s_baseline_path);
                return;
            }
            int count = Math.Max(s_baseline.Count, s_records.Count);
            for (int i = 0; i < count; i++)
            {
                string expected = i < s_baseline.Count ? s_baseline[i] : "<none>";
                string actual = i < s_records.Count ? s_records[i] : "<none>";
                if (expected != actual)
                {
                    Console.WriteLine("[Test] " + name + ": FAIL at line " + (i + 1) + ": expected \"" + expected + "\", got \"" + actual + "\"");
                    return;
                }
            }
            Console.WriteLine("[Test] " + name + ": PASS");
        }
    }
}
