// Stand-in for the twin kernel's OpenCascade 3-D view (C++ class CADView, reached through
// Application::GetCadView). Nothing is rendered: it keeps the window it was given, the camera
// (scale, pan, rotation), the view orientation and default view, and the mouse position. The
// document's loaded items lie in a row as squares, item i covering x in [i*Pitch, i*Pitch+1]
// and y in [0, 1], seen through the camera; a pick selects what lies under it.
internal unsafe struct CADView
{
    private const double Pitch = 1.5;
    // Pixels per unit at scale 1, and the screen point of the origin (screen y grows downward).
    private const double Unit = 100;
    private const double OriginX = 20;
    private const double OriginY = 120;
    private int m_unused;
    private static CADView* s_instance;
    private static readonly object s_lock = new object();
    private static System.IntPtr s_window;
    private static int s_winform_handle;
    private static int s_view;
    private static int s_default_view;
    private static double s_scale = 1.0;
    private static double s_pan_x;
    private static double s_pan_y;
    private static double s_rot_x;
    private static double s_rot_y;
    private static int s_mouse_x;
    private static int s_mouse_y;

    public static CADView* GetInstance()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (CADView*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(CADView));
                *s_instance = default(CADView);
            }
            return s_instance;
        }
    }

    public bool Init(System.IntPtr a_wnd)
    {
        lock (s_lock)
        {
            s_window = a_wnd;
            return a_wnd != System.IntPtr.Zero;
        }
    }

    public void SetWinformHandle(int a_hwnd)
    {
        lock (s_lock)
        {
            s_winform_handle = a_hwnd;
        }
    }

    public void UpdateView()
    {
    }

    public void ZoomAllView()
    {
        lock (s_lock)
        {
            s_scale = 1.0;
            s_pan_x = 0;
            s_pan_y = 0;
        }
    }

    /// <summary>
    /// Dragging from (x1,y1) to (x2,y2) zooms in when moving right/up and out when moving left/down.
    /// </summary>
    public void Zoom(int a_x1, int a_y1, int a_x2, int a_y2)
    {
        lock (s_lock)
        {
            double delta = (a_x2 - a_x1) + (a_y1 - a_y2);
            s_scale *= System.Math.Pow(1.01, delta);
        }
    }

    public void Pan(int a_dx, int a_dy)
    {
        lock (s_lock)
        {
            s_pan_x += a_dx / s_scale;
            s_pan_y += a_dy / s_scale;
        }
    }

    /// <summary>
    /// Rotates by the mouse travel since the last recorded mouse position.
    /// </summary>
    public void Rotation(int a_x, int a_y)
    {
        lock (s_lock)
        {
            s_rot_y += a_x - s_mouse_x;
            s_rot_x += a_y - s_mouse_y;
            s_mouse_x = a_x;
            s_mouse_y = a_y;
        }
    }

    public void MoveTo(int a_x, int a_y)
    {
        lock (s_lock)
        {
            s_mouse_x = a_x;
            s_mouse_y = a_y;
        }
    }

    /// <summary>
    /// A left or right press (buttons 0 and 2) selects the item under the point alone; the middle
    /// button only moves.
    /// </summary>
    public void MousePress(int a_button, int a_x, int a_y)
    {
        MoveTo(a_x, a_y);
        if (a_button != 1)
        {
            SelectWhere(b => a_x >= b[0] && a_x <= b[2] && a_y >= b[1] && a_y <= b[3]);
        }
    }

    /// <summary>
    /// Selects the items lying wholly inside the area.
    /// </summary>
    public void Select(int a_x1, int a_y1, int a_x2, int a_y2)
    {
        SelectWhere(b => b[0] >= a_x1 && b[2] <= a_x2 && b[1] >= a_y1 && b[3] <= a_y2);
    }

    /// <summary>
    /// A selection left empty by a pick is cleared as ClearSelected does, which tells the UI.
    /// </summary>
    private static void SelectWhere(System.Func<double[], bool> a_hit)
    {
        Selection* selection = Selection.GetInstance();
        bool had = !selection->IsEmpty();
        Document.GetGLobleDoc()->Select(i => a_hit(ScreenBox(i)));
        if (had && selection->IsEmpty())
        {
            selection->ClearSelected();
        }
    }

    /// <summary>
    /// Left, top, right, bottom on screen of item a_index. A rotation turns the row about the
    /// view's axes, 0.01 rad per pixel the mouse moved, foreshortening it.
    /// </summary>
    private static double[] ScreenBox(int a_index)
    {
        lock (s_lock)
        {
            double cos_x = System.Math.Cos(s_rot_y * 0.01);
            double cos_y = System.Math.Cos(s_rot_x * 0.01);
            double x1 = OriginX + (a_index * Pitch * Unit * cos_x + s_pan_x) * s_scale;
            double x2 = OriginX + ((a_index * Pitch + 1) * Unit * cos_x + s_pan_x) * s_scale;
            double y1 = OriginY - s_pan_y * s_scale;
            double y2 = OriginY - (Unit * cos_y + s_pan_y) * s_scale;
            return new[] { System.Math.Min(x1, x2), System.Math.Min(y1, y2), System.Math.Max(x1, x2), System.Math.Max(y1, y2) };
        }
    }

    public void RectSelect(int a_x1, int a_y1, int a_x2, int a_y2)
    {
        Select(a_x1, a_y1, a_x2, a_y2);
    }

    /// <summary>
    /// Adds what the last rectangle picked to the selection; RectSelect has already selected it.
    /// </summary>
    public void MouseMultSelect()
    {
    }

    public void SetView(int a_view)
    {
        lock (s_lock)
        {
            s_view = a_view;
            s_rot_x = 0;
            s_rot_y = 0;
        }
    }

    public void SetDefaultView(int a_view)
    {
        lock (s_lock)
        {
            s_default_view = a_view;
        }
    }

    public int GetDefaultView()
    {
        lock (s_lock)
        {
            return s_default_view;
        }
    }

    /// <summary>
    /// Nothing is drawn, so the view holds no temporary shape to release.
    /// </summary>
    public void ReleaseViewShape()
    {
    }
}
