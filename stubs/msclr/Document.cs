// Stand-in for the twin kernel's global document (C++ singleton Document::GetGLobleDoc),
// which keeps the version of the loaded model data and the loaded items, in load order: the
// benches a context file gives and the workpieces loaded into the scene, each with its uuid and
// selection state, and which bench is the current one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

internal unsafe struct Document
{
    // Pick types of the items, as DigitalTwin's TagType numbers them.
    public const int TagWorkpiece = 0;
    public const int TagBench = 1;

    private sealed class Item
    {
        public int Tag;
        public string Uuid;
        public string Name;
        public bool Selected;
    }

    private int m_unused;
    private static Document* s_instance;
    private static readonly object s_lock = new object();
    private static int s_major;
    private static int s_minor;
    private static List<Item> s_items = new List<Item>();
    private static string s_cur_bench_uuid;

    public static Document* GetGLobleDoc()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (Document*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(Document));
                *s_instance = default(Document);
            }
            return s_instance;
        }
    }

    public void UpdateVersion(int a_major, int a_minor)
    {
        lock (s_lock)
        {
            s_major = a_major;
            s_minor = a_minor;
        }
    }

    /// <summary>
    /// A context file is a JSON object whose "benchs" array gives one bench per entry, with the
    /// entry's name and uuid (a new uuid when it has none; its number when it has no name). A file
    /// read replaces the whole scene and makes its first bench the current one; a missing or
    /// unreadable one leaves it as it was and gives false.
    /// </summary>
    public bool LoadContext(string a_path)
    {
        JObject context;
        try
        {
            context = JObject.Parse(File.ReadAllText(a_path));
        }
        catch (Exception)
        {
            return false;
        }
        lock (s_lock)
        {
            s_items = ((context["benchs"] as JArray) ?? new JArray()).Select((b, i) => new Item
            {
                Tag = TagBench,
                Uuid = (string)b["uuid"] ?? Guid.NewGuid().ToString(),
                Name = (string)b["name"] ?? (i + 1).ToString()
            }).ToList();
            s_cur_bench_uuid = s_items.Select(i => i.Uuid).FirstOrDefault();
        }
        return true;
    }

    /// <summary>
    /// A STEP file gives one workpiece per solid it holds; any other file, or a STEP file without
    /// solids, is one workpiece. A missing file adds nothing and gives false.
    /// </summary>
    public bool LoadWorkpiece(string a_path)
    {
        if (!File.Exists(a_path))
        {
            return false;
        }
        int count = 1;
        string ext = Path.GetExtension(a_path).ToLowerInvariant();
        if (ext == ".stp" || ext == ".step")
        {
            count = Math.Max(1, Regex.Matches(File.ReadAllText(a_path), @"MANIFOLD_SOLID_BREP\s*\(").Count);
        }
        AddWorkpieces(Enumerable.Range(0, count).Select(i => Guid.NewGuid().ToString()));
        return true;
    }

    public void AddWorkpieces(IEnumerable<string> a_uuids)
    {
        lock (s_lock)
        {
            s_items.AddRange(a_uuids.Select(uuid => new Item { Tag = TagWorkpiece, Uuid = uuid }));
        }
    }

    public void DeleteSelectedWorkpieces()
    {
        lock (s_lock)
        {
            s_items.RemoveAll(i => i.Tag == TagWorkpiece && i.Selected);
        }
    }

    public List<string> WorkpieceUuids()
    {
        lock (s_lock)
        {
            return s_items.Where(i => i.Tag == TagWorkpiece).Select(i => i.Uuid).ToList();
        }
    }

    public void SetCurrentBench(string a_uuid)
    {
        lock (s_lock)
        {
            s_cur_bench_uuid = a_uuid;
        }
    }

    public bool IsCurrentBench(string a_uuid)
    {
        lock (s_lock)
        {
            return a_uuid != null && a_uuid == s_cur_bench_uuid;
        }
    }

    /// <summary>
    /// The loaded benches (name, uuid) and the index of the current one, as the weld list's bench
    /// combo reads them; "" when no bench is loaded.
    /// </summary>
    public string BenchList()
    {
        lock (s_lock)
        {
            List<Item> benches = s_items.Where(i => i.Tag == TagBench).ToList();
            if (benches.Count == 0)
            {
                return "";
            }
            return new JObject
            {
                ["benchs"] = new JArray(benches.Select(b => new JObject { ["name"] = b.Name, ["uuid"] = b.Uuid })),
                ["idx"] = benches.FindIndex(b => b.Uuid == s_cur_bench_uuid)
            }.ToString();
        }
    }

    public void ClearWorkpieces()
    {
        lock (s_lock)
        {
            s_items.RemoveAll(i => i.Tag == TagWorkpiece);
        }
    }

    /// <summary>
    /// Selects the items whose index a_hit gives true and drops the rest from the selection.
    /// </summary>
    public void Select(Func<int, bool> a_hit)
    {
        lock (s_lock)
        {
            for (int i = 0; i < s_items.Count; i++)
            {
                s_items[i].Selected = a_hit(i);
            }
        }
    }

    /// <summary>
    /// Pick type of the first selected item; -1 when nothing is selected.
    /// </summary>
    public int SelectedTag()
    {
        lock (s_lock)
        {
            Item item = s_items.FirstOrDefault(i => i.Selected);
            return item != null ? item.Tag : -1;
        }
    }

    public bool IsSelected(int a_tag)
    {
        lock (s_lock)
        {
            return s_items.Any(i => i.Selected && i.Tag == a_tag);
        }
    }

    /// <summary>
    /// Index among the benches of the first selected bench; -1 when no bench is selected.
    /// </summary>
    public int SelectedBenchIndex()
    {
        lock (s_lock)
        {
            return s_items.Where(i => i.Tag == TagBench).ToList().FindIndex(i => i.Selected);
        }
    }
}
