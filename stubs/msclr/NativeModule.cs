// Stand-in for the native functions the mixed-mode C++/CLI bridge called directly: the
// point-cloud kernel's application (Application_* on the object GetApplication returns), its
// OpenCascade viewer class OCCViewer (OCCViewer_*), and C++ operator new/delete. The
// application calls go to the Application stand-in. A viewer keeps its state in a managed
// ViewerState found through the id written into the 8 native bytes; nothing is rendered, and
// the stand-in viewer shows no points or shapes, so picks select nothing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Each OCCViewer is tied to its state by an id: the constructor writes the next id into the
/// viewer's first 8 bytes and files a new ViewerState under that id in a dictionary shared by all
/// viewers, and every later OCCViewer_* call looks the state up again through State. State throws
/// when the pointer is null or the id is gone, so the constructor must run before any other viewer
/// call, and none may follow the destructor, which drops the entry and zeroes the id. The viewer
/// calls only record the window, the camera, the mouse position and the display flags. Zoom
/// multiplies the scale by 1.01 per pixel of drag to the right or upward, so a 100-pixel drag to
/// the right gives about 2.70.
/// </summary>
internal static unsafe class NativeModule
{
    private sealed class ViewerState
    {
        public IntPtr Window;
        public int DisplayMode;
        public int SelectionMode;
        public bool Measuring;
        public bool ShapesShown;
        public bool PointsShown;
        public bool Selected;
        public double Scale = 1.0;
        public double PanX;
        public double PanY;
        public double RotX;
        public double RotY;
        public int MouseX;
        public int MouseY;
    }

    private static readonly object s_lock = new object();
    private static readonly Dictionary<long, ViewerState> s_viewers = new Dictionary<long, ViewerState>();
    private static long s_next_viewer_id;

    public static void* OperatorNew(ulong a_size)
    {
        return Marshal.AllocHGlobal((IntPtr)(long)a_size).ToPointer();
    }

    public static void OperatorDelete(void* a_ptr, ulong a_size)
    {
        if (a_ptr != null)
        {
            Marshal.FreeHGlobal((IntPtr)a_ptr);
        }
    }

    // ---- application ----------------------------------------------------------------------

    public static Application* GetApplication()
    {
        return Application.GetInstance();
    }

    public static bool Application_EndCurCmd(Application* a_app, bool a_commit)
    {
        return a_app->EndCurCmd(a_commit);
    }

    public static bool Application_HasActiveCmd(Application* a_app)
    {
        return a_app->HasActiveCmd();
    }

    public static void Application_BeginTransaction(Application* a_app, string a_name)
    {
        a_app->BeginTransaction(a_name);
    }

    public static void Application_EndTransation(Application* a_app, bool a_commit)
    {
        a_app->EndTransation(a_commit);
    }

    public static bool Application_Undo(Application* a_app)
    {
        return a_app->Undo();
    }

    public static bool Application_Redo(Application* a_app)
    {
        return a_app->Redo();
    }

    public static bool Application_CanUndo(Application* a_app)
    {
        return a_app->CanUndo();
    }

    public static bool Application_CanRedo(Application* a_app)
    {
        return a_app->CanRedo();
    }

    public static void Application_ClearUndoRedoList(Application* a_app)
    {
        a_app->ClearUndoRedoList();
    }

    public static void Application_ExecuteCmd(Application* a_app, string a_cmd, string a_params)
    {
        a_app->ExecuteCmd(a_cmd, a_params);
    }

    public static string Application_ExecuteGetCmd(Application* a_app, string a_cmd, string a_key)
    {
        return a_app->ExecuteGetCmd(a_cmd, a_key);
    }

    public static void Application_SetCmdParams(Application* a_app, string a_params)
    {
        a_app->SetCmdParams(a_params);
    }

    // ---- viewer ---------------------------------------------------------------------------

    private static ViewerState State(OCCViewer* a_viewer)
    {
        lock (s_lock)
        {
            ViewerState state;
            if (a_viewer == null || !s_viewers.TryGetValue(*(long*)a_viewer, out state))
            {
                throw new NullReferenceException("viewer not constructed");
            }
            return state;
        }
    }

    public static OCCViewer* OCCViewer_Constructor(OCCViewer* a_memory)
    {
        lock (s_lock)
        {
            long id = ++s_next_viewer_id;
            s_viewers[id] = new ViewerState();
            *(long*)a_memory = id;
            return a_memory;
        }
    }

    public static void OCCViewer_Destructor(OCCViewer* a_viewer)
    {
        lock (s_lock)
        {
            s_viewers.Remove(*(long*)a_viewer);
            *(long*)a_viewer = 0;
        }
    }

    public static bool OCCViewer_InitViewer(OCCViewer* a_viewer, void* a_wnd)
    {
        ViewerState state = State(a_viewer);
        state.Window = (IntPtr)a_wnd;
        return a_wnd != null;
    }

    /// <summary>
    /// Nothing is drawn, so redraw and update have nothing to do.
    /// </summary>
    public static void OCCViewer_RedrawView(OCCViewer* a_viewer)
    {
        State(a_viewer);
    }

    public static void OCCViewer_UpdateView(OCCViewer* a_viewer)
    {
        State(a_viewer);
    }

    public static void OCCViewer_ZoomAllView(OCCViewer* a_viewer)
    {
        ViewerState state = State(a_viewer);
        state.Scale = 1.0;
        state.PanX = 0;
        state.PanY = 0;
    }

    public static void OCCViewer_Zoom(OCCViewer* a_viewer, int a_x1, int a_y1, int a_x2, int a_y2)
    {
        ViewerState state = State(a_viewer);
        state.Scale *= Math.Pow(1.01, (a_x2 - a_x1) + (a_y1 - a_y2));
    }

    public static void OCCViewer_Pan(OCCViewer* a_viewer, int a_dx, int a_dy)
    {
        ViewerState state = State(a_viewer);
        state.PanX += a_dx / state.Scale;
        state.PanY += a_dy / state.Scale;
    }

    public static void OCCViewer_StartRotation(OCCViewer* a_viewer, int a_x, int a_y)
    {
        ViewerState state = State(a_viewer);
        state.MouseX = a_x;
        state.MouseY = a_y;
    }

    public static void OCCViewer_Rotation(OCCViewer* a_viewer, int a_x, int a_y)
    {
        ViewerState state = State(a_viewer);
        state.RotY += a_x - state.MouseX;
        state.RotX += a_y - state.MouseY;
        state.MouseX = a_x;
        state.MouseY = a_y;
    }

    public static void OCCViewer_MoveTo(OCCViewer* a_viewer, int a_x, int a_y)
    {
        ViewerState state = State(a_viewer);
        state.MouseX = a_x;
        state.MouseY = a_y;
    }

    public static void OCCViewer_Select(OCCViewer* a_viewer, int a_x1, int a_y1, int a_x2, int a_y2)
    {
        State(a_viewer).Selected = false;
    }

    public static void OCCViewer_MouseDown(OCCViewer* a_viewer, int a_x, int a_y)
    {
        OCCViewer_MoveTo(a_viewer, a_x, a_y);
    }

    public static void OCCViewer_MouseUp(OCCViewer* a_viewer, int a_x, int a_y)
    {
        OCCViewer_MoveTo(a_viewer, a_x, a_y);
    }

    public static void OCCViewer_Init(OCCViewer* a_viewer)
    {
        ViewerState state = State(a_viewer);
        state.ShapesShown = false;
        state.PointsShown = false;
        state.Selected = false;
    }

    public static void OCCViewer_DisplayShapes(OCCViewer* a_viewer)
    {
        State(a_viewer).ShapesShown = true;
    }

    public static void OCCViewer_DisplayPoints(OCCViewer* a_viewer)
    {
        State(a_viewer).PointsShown = true;
    }

    public static void OCCViewer_StartMeasure(OCCViewer* a_viewer, bool a_enable)
    {
        State(a_viewer).Measuring = a_enable;
    }

    public static bool OCCViewer_IsSelected(OCCViewer* a_viewer)
    {
        return State(a_viewer).Selected;
    }

    public static void OCCViewer_ChangeSelectionMode(OCCViewer* a_viewer, int a_mode)
    {
        State(a_viewer).SelectionMode = a_mode;
    }

    public static void OCCViewer_RemoveShapes(OCCViewer* a_viewer, bool a_is_true_delete)
    {
        ViewerState state = State(a_viewer);
        state.ShapesShown = false;
        state.Selected = false;
    }

    public static bool OCCViewer_DeleteSelected(OCCViewer* a_viewer)
    {
        ViewerState state = State(a_viewer);
        bool had = state.Selected;
        state.Selected = false;
        return had;
    }

    public static bool OCCViewer_IsSeveralPointsSelected(OCCViewer* a_viewer)
    {
        return State(a_viewer).Selected;
    }

    public static void OCCViewer_UndisplayBox(OCCViewer* a_viewer)
    {
        State(a_viewer);
    }

    public static void OCCViewer_UndisplayAll(OCCViewer* a_viewer)
    {
        ViewerState state = State(a_viewer);
        state.ShapesShown = false;
        state.PointsShown = false;
        state.Selected = false;
    }

    public static void OCCViewer_SetDisplayMode(OCCViewer* a_viewer, int a_mode)
    {
        State(a_viewer).DisplayMode = a_mode;
    }
}
