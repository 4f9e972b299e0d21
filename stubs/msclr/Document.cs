// Stand-in for the twin kernel's global document (C++ singleton Document::GetGLobleDoc),
// which keeps the version of the loaded model data and the loaded items, in load order: the
// benches a context file gives and the workpieces loaded into the scene, each with its
// selection state.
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
        public bool Selected;
    }

    private int m_unused;
    private static Document* s_instance;
    private static readonly object s_lock = new object();
    private static int s_major;
    private static int s_minor;
    private static List<Item> s_items = new List<Item>();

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
    /// A context file is a JSON object whose "benchs" array gives one bench per entry. A file read
    /// replaces the whole scene; a missing or unreadable one leaves it as it was and gives false.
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
            s_items = ((context["benchs"] as JArray) ?? new JArray()).Select(b => new Item { Tag = TagBench }).ToList();
        }
        return true;
    }

    /// <summary>
    /// A STEP file gives one workpiece per solid it holds; any other file, or a STEP file without
    /// solids, is one workpiece. A missing file adds nothing.
    /// </summary>
    public void LoadWorkpiece(string a_path)
    {
        if (!File.Exists(a_path))
        {
            return;
        }
        int count = 1;
        string ext = Path.GetExtension(a_path).ToLowerInvariant();
        if (ext == ".stp" || ext == ".step")
        {
            count = Math.Max(1, Regex.Matches(File.ReadAllText(a_path), @"MANIFOLD_SOLID_BREP\s*\(").Count);
        }
        AddWorkpieces(count);
    }

    public void AddWorkpieces(int a_count)
    {
        lock (s_lock)
        {
            s_items.AddRange(Enumerable.Range(0, a_count).Select(i => new Item { Tag = TagWorkpiece }));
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
