// Stand-in for the native 3-D point-cloud viewer control (BCS3DCloudView.bcv3DfrmCloudView, an
// OpenGL renderer that can't be had here). It draws the cloud it is given as points, seen from
// above (x to the right, y up), fitted to the control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BCS3DCloudView
{
    public class bcv3DfrmCloudView : UserControl
    {
        private readonly int mCamIdx;
        private List<float[]> mCloud = new List<float[]>();

        public bcv3DfrmCloudView(int aCamIdx)
        {
            mCamIdx = aCamIdx;
            BackColor = Color.FromArgb(30, 30, 30);
            DoubleBuffered = true;
        }

        /// <summary>
        /// Replaces the shown cloud; each entry is x, y, z.
        /// </summary>
        public void setCloud(IEnumerable<float[]> aPoints)
        {
            mCloud = aPoints?.Where(p => p != null && p.Length >= 3).ToList() ?? new List<float[]>();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mCloud.Count == 0)
            {
                e.Graphics.DrawString($"camera {mCamIdx}: no point cloud", Font, Brushes.Gray, 4, 4);
                return;
            }
            float minX = mCloud.Min(p => p[0]), maxX = mCloud.Max(p => p[0]);
            float minY = mCloud.Min(p => p[1]), maxY = mCloud.Max(p => p[1]);
            float scale = Math.Min((ClientSize.Width - 8) / Math.Max(maxX - minX, 1e-6f), (ClientSize.Height - 8) / Math.Max(maxY - minY, 1e-6f));
            foreach (var p in mCloud)
            {
                float x = 4 + (p[0] - minX) * scale;
                float y = ClientSize.Height - 4 - (p[1] - minY) * scale;
                e.Graphics.FillRectangle(Brushes.LimeGreen, x, y, 1.5f, 1.5f);
            }
        }
    }
}
