// Stand-in for the twin kernel's selection set (C++ class returned by
// Application::GetSelection). What is selected is kept on the document's loaded items, where a
// pick in the view puts it; clearing it tells the UI through the connected callback.
internal unsafe struct Selection
{
    private int m_unused;
    private static Selection* s_instance;
    private static readonly object s_lock = new object();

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

    /// <summary>
    /// The pick type of the selected item; -1: nothing selected.
    /// </summary>
    public int GetSelectType()
    {
        return Document.GetGLobleDoc()->SelectedTag();
    }

    /// <summary>
    /// The stand-in tells no kinds of workpiece apart: a selected workpiece is of type 0.
    /// </summary>
    public int GetSelectedWorkpieceType()
    {
        return IsWorkpieceSelected() ? 0 : -1;
    }

    public bool IsWorkpieceSelected()
    {
        return Document.GetGLobleDoc()->IsSelected(Document.TagWorkpiece);
    }

    public bool IsWorkbenchSelected()
    {
        return Document.GetGLobleDoc()->IsSelected(Document.TagBench);
    }

    public bool IsEmpty()
    {
        return GetSelectType() == -1;
    }

    public void ClearSelected()
    {
        Document.GetGLobleDoc()->Select(i => false);
        Application.GetInstance()->CallBack("{\"cmd\":\"clearSelected\"}");
    }
}
