using System;
using System.Windows.Forms;
using Key = System.Windows.Input.Key;

namespace PCR
{
    /// <summary>
    /// The WinForms viewer MainWindow hosts twice (point cloud and reconstruction). The drawing is
    /// done by the kernel's viewer through ViewProxy; crop, noise and UI settings go to the kernel
    /// through Proxyer.
    /// </summary>
    public class ViewForm : Form
    {
        /// <summary>
        /// The noise method picked in BoxParameter, shared by both viewers.
        /// </summary>
        public static string m_method = "DeleteCloud";
        /// <summary>
        /// True while the BoxParameter window is open: a box drawn in a viewer places the noise
        /// cube instead of selecting points.
        /// </summary>
        public static bool IsAddNoise = false;
        /// <summary>
        /// True once a box has been drawn in a viewer, until the box is undisplayed.
        /// </summary>
        public static bool IsSelectedArea = false;

        /// <summary>
        /// Index of MainWindow's SelectModeComboBox: 0 any point, 1 point pair, 2 triangle, 3 model
        /// edit, -1 while measuring.
        /// </summary>
        public int selection_mode = 0;
        /// <summary>
        /// Whether shapes are shown in this viewer, so model edit works on them.
        /// </summary>
        public bool ModeleditVisible = false;
        public AddNoiseCube addNoiseCube = new AddNoiseCube();
        public ConfigForUI configForUI = new ConfigForUI();

        private readonly ViewProxy m_view = new ViewProxy();
        private CurrentAction3d m_action = CurrentAction3d.CurAction3d_Nothing;
        private CurrentPressedKey m_pressed_key = CurrentPressedKey.CurPressedKey_Nothing;
        /// <summary>
        /// 1 shows shapes, 0 slices, matching ModeComboBox's default index.
        /// </summary>
        private int m_display_mode = 1;
        private int m_x_min, m_y_min, m_x_max, m_y_max;
        private bool m_editing = false;

        public ViewForm()
        {
            // A form can only be a WindowsFormsHost child when it is not top level.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            AllowDrop = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            m_view.InitViewer(Handle);
            m_view.Init();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_view.RedrawView();
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            m_view.UpdateView();
        }

        public void Enable()
        {
            Enabled = true;
        }

        public void Disable()
        {
            Enabled = false;
        }

        /// <summary>
        /// Drops any mouse action or key state left over, e.g. when focus moved away mid-drag.
        /// </summary>
        public void InitEvent()
        {
            m_action = CurrentAction3d.CurAction3d_Nothing;
            m_pressed_key = CurrentPressedKey.CurPressedKey_Nothing;
        }

        /// <summary>
        /// zoom_all fits the view to the new content, as after loading a file.
        /// </summary>
        public void DisplayPoints(bool zoom_all)
        {
            m_view.DisplayPoints();
            if (zoom_all) m_view.ZoomAllView();
        }

        public void DisplayShapes(bool zoom_all)
        {
            m_view.DisplayShapes();
            if (zoom_all) m_view.ZoomAllView();
        }

        public void RemoveShapes(bool is_true_delete)
        {
            m_view.RemoveShapes(is_true_delete);
        }

        public void StartMeasure(bool enable)
        {
            m_view.StartMeasure(enable);
        }

        /// <summary>
        /// Crops the cloud with the drawn box: isinside keeps the points inside, otherwise they are
        /// deleted. The box goes as three corners of the drawn rectangle in window coordinates.
        /// </summary>
        public void CropView(bool isinside)
        {
            Box box = new Box(new PointXYZ(m_x_min, m_y_min, 0), new PointXYZ(m_x_max, m_y_min, 0), new PointXYZ(m_x_min, m_y_max, 0));
            box.isinside = isinside;
            Proxyer.CropCloud(box);
            UndisplayBox();
            DisplayPoints(false);
        }

        public void AddNoise()
        {
            Proxyer.AddNoise(addNoiseCube);
            DisplayPoints(false);
        }

        public void ConfigForUI()
        {
            Proxyer.ConfigForUI(configForUI);
            DisplayPoints(false);
        }

        /// <summary>
        /// Fills the noise cube from the drawn box: its centre is the translation. False when no
        /// box is drawn.
        /// </summary>
        public bool GetParameterOfBox()
        {
            if (!IsSelectedArea) return false;
            addNoiseCube.translation = new PointXYZ((m_x_min + m_x_max) / 2f, (m_y_min + m_y_max) / 2f, 0);
            addNoiseCube.rotation = new RotationXYZW(0, 0, 0, 1);
            return true;
        }

        public void ResetBoxSize(float a_length, float a_width, float a_height)
        {
            addNoiseCube.size = new PointXYZ(a_length, a_width, a_height);
            m_view.UpdateView();
        }

        public bool IsSeveralPointsSelected()
        {
            return m_view.IsSeveralPointsSelected();
        }

        public void UndisplayBox()
        {
            m_view.UndisplayBox();
            IsSelectedArea = false;
        }

        public void UndisplayAll()
        {
            m_view.UndisplayAll();
        }

        public void SwitchDisplayMode()
        {
            m_display_mode = m_display_mode == 0 ? 1 : 0;
            m_view.SetDisplayMode(m_display_mode);
        }

        public void ChangeSelectionMode()
        {
            m_view.ChangeSelectionMode(selection_mode);
        }

        /// <summary>
        /// Attached to the WPF panel hosting this form: Shift held makes a left drag draw a box.
        /// </summary>
        public void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs args)
        {
            if (args.Key == Key.LeftShift || args.Key == Key.RightShift)
            {
                m_pressed_key = CurrentPressedKey.CurPressedKey_Shift;
            }
        }

        public void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs args)
        {
            m_pressed_key = CurrentPressedKey.CurPressedKey_Nothing;
        }

        /// <summary>
        /// Left: model edit (index 3 with shapes shown), box with Shift or while adding noise,
        /// otherwise rotation. Middle: pan.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_x_min = m_x_max = e.X;
            m_y_min = m_y_max = e.Y;
            if (e.Button == MouseButtons.Left)
            {
                if (selection_mode == 3 && ModeleditVisible)
                {
                    // One drag of the model is one undo step.
                    Proxyer.NewUndoRedoBegin();
                    m_editing = true;
                    m_view.MouseDown(e.X, e.Y);
                }
                else if (m_pressed_key == CurrentPressedKey.CurPressedKey_Shift || IsAddNoise)
                {
                    m_action = CurrentAction3d.CurAction3d_BoxSelection;
                }
                else
                {
                    m_view.StartRotation(e.X, e.Y);
                    m_action = CurrentAction3d.CurAction3d_DynamicRotation;
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                m_action = CurrentAction3d.CurAction3d_DynamicPanning;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            switch (m_action)
            {
                case CurrentAction3d.CurAction3d_DynamicRotation:
                    m_view.Rotation(e.X, e.Y);
                    break;
                case CurrentAction3d.CurAction3d_DynamicPanning:
                    m_view.Pan(e.X - m_x_max, m_y_max - e.Y);
                    m_x_max = e.X;
                    m_y_max = e.Y;
                    break;
                case CurrentAction3d.CurAction3d_BoxSelection:
                    m_x_max = e.X;
                    m_y_max = e.Y;
                    break;
                default:
                    if (!m_editing) m_view.MoveTo(e.X, e.Y);
                    break;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Ends the action before MouseUp is raised, so MainWindow's handler sees IsSelectedArea
        /// for this release.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_editing)
            {
                m_view.MouseUp(e.X, e.Y);
                Proxyer.NewUndoRedoEnd(true);
                m_editing = false;
            }
            else if (m_action == CurrentAction3d.CurAction3d_BoxSelection)
            {
                int x1 = Math.Min(m_x_min, e.X), x2 = Math.Max(m_x_min, e.X);
                int y1 = Math.Min(m_y_min, e.Y), y2 = Math.Max(m_y_min, e.Y);
                m_x_min = x1; m_x_max = x2; m_y_min = y1; m_y_max = y2;
                m_view.Select(x1, y1, x2, y2);
                IsSelectedArea = true;
            }
            else if (m_action == CurrentAction3d.CurAction3d_DynamicRotation && e.X == m_x_min && e.Y == m_y_min)
            {
                // A click without a drag picks the point under the mouse (and measures in measure
                // mode).
                m_view.Select(e.X, e.Y, e.X, e.Y);
            }
            m_action = CurrentAction3d.CurAction3d_Nothing;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int delta = e.Delta / 8;
            m_view.Zoom(e.X, e.Y, e.X + delta, e.Y + delta);
            base.OnMouseWheel(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_view.Dispose();
            base.Dispose(disposing);
        }
    }
}
