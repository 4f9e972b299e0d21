// Stand-in for the native 3-D view of the part-editing kernel behind PartEditor's EditorProxy:
// lays the workpieces out as unit squares in a row, keeps a zoom/pan/rotation transform, picks
// and rectangle-selects through it, and draws the squares into the window it was given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PartEditorKernel
{
    public class EditorView
    {
        private const double Pitch = 1.5;   // workpiece i covers x in [i*Pitch, i*Pitch+1], y in [0, 1]

        private readonly EditorApp m_app;
        private IntPtr m_hwnd;
        private double m_scale = 100;
        private double m_offset_x = 20;
        private double m_offset_y = 120;     // screen y of world y 0; world y grows upward
        private double m_angle;
        private bool m_rotating;
        private int m_rot_x, m_rot_y;
        private double m_rot_angle;
        private PointF m_rot_world;
        private string m_hover_uuid;

        public EditorView(EditorApp a_app)
        {
            m_app = a_app;
        }

        public bool Init(IntPtr a_hwnd)
        {
            m_hwnd = a_hwnd;
            return a_hwnd != IntPtr.Zero;
        }

        public void UpdateView()
        {
            var size = GetClientSize();
            if (size.Width <= 0 || size.Height <= 0)
            {
                return;
            }

            var workpieces = m_app.GetWorkpieces();
            using (var bmp = new Bitmap(size.Width, size.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(40, 40, 48));
                    for (int i = 0; i < workpieces.Count; i++)
                    {
                        var corners = GetCorners(i).Select(ToScreen).ToArray();
                        g.FillPolygon(workpieces[i].IsSelected ? Brushes.Orange : Brushes.SteelBlue, corners);
                        if (workpieces[i].Uuid == m_hover_uuid)
                        {
                            g.DrawPolygon(Pens.Yellow, corners);
                        }
                    }
                }
                using (var g = Graphics.FromHwnd(m_hwnd))
                {
                    g.DrawImage(bmp, 0, 0);
                }
            }
        }

        /// <summary>Fits every workpiece into the window, keeping the rotation.</summary>
        public void ZoomAllView()
        {
            var size = GetClientSize();
            var count = m_app.GetWorkpieces().Count;
            if (count == 0 || size.Width <= 0 || size.Height <= 0)
            {
                return;
            }

            var points = Enumerable.Range(0, count).SelectMany(GetCorners).Select(p => Rotate(p, m_angle)).ToList();
            double min_x = points.Min(p => p.X), max_x = points.Max(p => p.X);
            double min_y = points.Min(p => p.Y), max_y = points.Max(p => p.Y);
            m_scale = 0.8 * Math.Min(size.Width / (max_x - min_x), size.Height / (max_y - min_y));
            m_offset_x = size.Width / 2.0 - (min_x + max_x) / 2 * m_scale;
            m_offset_y = size.Height / 2.0 + (min_y + max_y) / 2 * m_scale;
        }

        /// <summary>Zooms about (x1, y1); dragging right/down by (dx, dy) scales by 1 + (dx + dy) / 200.</summary>
        public void Zoom(int a_x1, int a_y1, int a_x2, int a_y2)
        {
            var factor = Math.Max(0.1, 1 + ((a_x2 - a_x1) + (a_y2 - a_y1)) / 200.0);
            m_scale *= factor;
            m_offset_x = a_x1 + (m_offset_x - a_x1) * factor;
            m_offset_y = a_y1 + (m_offset_y - a_y1) * factor;
        }

        public void StartRotation(int a_x, int a_y)
        {
            m_rotating = true;
            m_rot_x = a_x;
            m_rot_y = a_y;
            m_rot_angle = m_angle;
            m_rot_world = ToWorld(a_x, a_y);
        }

        /// <summary>Turns the view about the point where the rotation started, 0.01 rad per pixel moved across.</summary>
        public void Rotation(int a_x, int a_y)
        {
            if (!m_rotating)
            {
                return;
            }
            m_angle = m_rot_angle + (a_x - m_rot_x) * 0.01;
            var p = Rotate(m_rot_world, m_angle);
            m_offset_x = m_rot_x - p.X * m_scale;
            m_offset_y = m_rot_y + p.Y * m_scale;
        }

        /// <summary>Moves the view by (dx, dy) pixels, dy upward.</summary>
        public void Pan(int a_dx, int a_dy)
        {
            m_offset_x += a_dx;
            m_offset_y -= a_dy;
        }

        public void MoveTo(int a_x, int a_y)
        {
            var workpieces = m_app.GetWorkpieces();
            var i = Pick(a_x, a_y, workpieces.Count);
            m_hover_uuid = i >= 0 ? workpieces[i].Uuid : null;
        }

        /// <summary>Ends a rotation and drops the highlighted workpiece.</summary>
        public void ReleaseViewShape()
        {
            m_rotating = false;
            m_hover_uuid = null;
        }

        /// <summary>Selects the workpiece under the point alone; with a_multi it toggles it and keeps the rest.</summary>
        public void MousePress(int a_mode, int a_x, int a_y, bool a_multi)
        {
            m_app.ChangeList(false, list =>
            {
                var hit = Pick(a_x, a_y, list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == hit)
                    {
                        list[i].IsSelected = !a_multi || !list[i].IsSelected;
                    }
                    else if (!a_multi)
                    {
                        list[i].IsSelected = false;
                    }
                }
            });
        }

        /// <summary>Selects the workpieces lying wholly inside the rectangle; with a_multi the others keep their state.</summary>
        public void RectSelect(int a_x1, int a_y1, int a_x2, int a_y2, bool a_multi)
        {
            var rect = Rectangle.FromLTRB(Math.Min(a_x1, a_x2), Math.Min(a_y1, a_y2), Math.Max(a_x1, a_x2), Math.Max(a_y1, a_y2));
            m_app.ChangeList(false, list =>
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var inside = GetCorners(i).Select(ToScreen).All(p => p.X >= rect.Left && p.X <= rect.Right && p.Y >= rect.Top && p.Y <= rect.Bottom);
                    if (inside || !a_multi)
                    {
                        list[i].IsSelected = inside;
                    }
                }
            });
        }

        private Size GetClientSize()
        {
            var control = m_hwnd == IntPtr.Zero ? null : Control.FromHandle(m_hwnd);
            return control?.ClientSize ?? Size.Empty;
        }

        private int Pick(int a_x, int a_y, int a_count)
        {
            var p = ToWorld(a_x, a_y);
            var i = (int)Math.Floor(p.X / Pitch);
            var inside = i >= 0 && i < a_count && p.X - i * Pitch <= 1 && p.Y >= 0 && p.Y <= 1;
            return inside ? i : -1;
        }

        private static IEnumerable<PointF> GetCorners(int a_index)
        {
            var x = (float)(a_index * Pitch);
            return new[] { new PointF(x, 0), new PointF(x + 1, 0), new PointF(x + 1, 1), new PointF(x, 1) };
        }

        private static PointF Rotate(PointF a_p, double a_angle)
        {
            var cos = Math.Cos(a_angle);
            var sin = Math.Sin(a_angle);
            return new PointF((float)(a_p.X * cos - a_p.Y * sin), (float)(a_p.X * sin + a_p.Y * cos));
        }

        private PointF ToScreen(PointF a_world)
        {
            var p = Rotate(a_world, m_angle);
            return new PointF((float)(p.X * m_scale + m_offset_x), (float)(m_offset_y - p.Y * m_scale));
        }

        private PointF ToWorld(int a_x, int a_y)
        {
            var p = new PointF((float)((a_x - m_offset_x) / m_scale), (float)((m_offset_y - a_y) / m_scale));
            return Rotate(p, -m_angle);
        }
    }
}
