// Stand-in for the twin kernel's selection set (C++ class returned by
// Application::GetSelection). The stand-in scene holds no pickable shapes, so what is selected
// is what was last put here; clearing it tells the UI through the connected callback.
internal unsafe struct Selection
{
    private int m_unused;
    private static Selection* s_instance;
    private static readonly object s_lock = new object();
    // -1: nothing selected; otherwise the pick tag type of the selected object.
    private static int s_select_type = -1;
    private static int s_workpiece_type = -1;
    private static bool s_workbench_selected;

    public static Selection* GetInstance()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (Selection*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(Selection));
                *s_instance = default(Selection);
            }
            return s_instance;
        }
    }

    public int GetSelectType()
    {
        lock (s_lock)
        {
            return s_select_type;
        }
    }

    public int GetSelectedWorkpieceType()
    {
        lock (s_lock)
        {
            return s_workpiece_type;
        }
    }

    public bool IsWorkpieceSelected()
    {
        lock (s_lock)
        {
            return s_workpiece_type != -1;
        }
    }

    public bool IsWorkbenchSelected()
    {
        lock (s_lock)
        {
            return s_workbench_selected;
        }
    }

    public bool IsEmpty()
    {
        lock (s_lock)
        {
            return s_select_type == -1 && s_workpiece_type == -1 && !s_workbench_selected;
        }
    }

    public void ClearSelected()
    {
        lock (s_lock)
        {
            s_select_type = -1;
            s_workpiece_type = -1;
            s_workbench_selected = false;
        }
        Application.GetInstance()->CallBack("{\"cmd\":\"clearSelected\"}");
    }
}
