/*
 * Renders a TSensorFieldView inside a form and checks two things: the axis limits that auto-range
 * derives from appended points, and the colours that actually reach the drawn chart. The view's
 * public calls feed its data, and the test then takes the hosted Chart from the view's first child
 * control. It reads the axis limits from that chart and maps data values to pixels to sample a
 * bitmap. Auto-range is switched on before any point is appended, so each append can widen the
 * limits.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using cyviVia;
using Xunit;

namespace Libraries.Tests
{
    public class CyviViaTests
    {
        [Fact]
        public void PlotsPointListAndCameraOutlineWithAutoRange()
        {
            using (var lForm = new Form { Width = 640, Height = 480 })
            {
                var lView = new TSensorFieldView { Dock = DockStyle.Fill };
                lForm.Controls.Add(lView);
                // Style and colours are set before anything is drawn: series 0 is green and series
                // 1 is red, and the pixel checks below depend on that pairing.
                lView.setChartStyle(Color.FromArgb(45, 45, 48), Color.White);
                lView.resetGrid();
                lView.setColor(Color.Green, 0);
                lView.setColor(Color.Red, 1);
                lView.setAutoRange(true);
                // Showing the form gives the chart a real size, which ValueToPixelPosition and
                // DrawToBitmap depend on.
                lForm.Show();

                var lLeftUp = new PointF(-600, -400); var lLeftDown = new PointF(-1200, -1500);
                var lRightUp = new PointF(600, -400); var lRightDown = new PointF(1200, -1500);
                // Only the four corners go into series 1, so they alone fix the axis range; the
                // point list added later lies inside it.
                foreach (PointF lCorner in new[] { lLeftUp, lLeftDown, lRightUp, lRightDown })
                    lView.append(lCorner, 1);
                lView.setCameraView(true, lLeftUp, lLeftDown, lRightUp, lRightDown);
                lView.setPointList(new List<PointF> { new PointF(-300, -900), new PointF(300, -1000) });

                var lChart = (Chart)lView.Controls[0];
                Axis lX = lChart.ChartAreas[0].AxisX, lY = lChart.ChartAreas[0].AxisY;
                // The range comes from the four corners in series 1, each limit moved 5 % outward.
                Assert.Equal(-1260, lX.Minimum, 3);
                Assert.Equal(1260, lX.Maximum, 3);
                Assert.Equal(-1575, lY.Minimum, 3);
                Assert.Equal(-380, lY.Maximum, 3);

                using (var lBitmap = new Bitmap(lChart.Width, lChart.Height))
                {
                    lChart.DrawToBitmap(lBitmap, new Rectangle(0, 0, lChart.Width, lChart.Height));
                    // The first point of the list is sampled at its mapped pixel, and the test
                    // expects the series 0 colour there.
                    Color lPoint = lBitmap.GetPixel((int)lX.ValueToPixelPosition(-300), (int)lY.ValueToPixelPosition(-900));
                    Assert.Equal(Color.Green.ToArgb(), lPoint.ToArgb());
                    // The middle of the outline's upper edge (0, -400) is drawn red by the view's own overlay.
                    int lEdgeX = (int)lX.ValueToPixelPosition(0), lEdgeY = (int)lY.ValueToPixelPosition(-400);
                    // Five rows, two above and two below the mapped y, are searched for red, so a
                    // line that lands a pixel off still counts.
                    Assert.Contains(Enumerable.Range(-2, 5).Select(d => lBitmap.GetPixel(lEdgeX, lEdgeY + d).ToArgb()), c => c == Color.Red.ToArgb());
                }
            }
        }

        [Fact]
        public void TwoPointRangeMovesEachLimitOutwardAlsoBelowZero()
        {
            using (var lForm = new Form())
            {
                var lView = new TSensorFieldView { Dock = DockStyle.Fill };
                lForm.Controls.Add(lView);
                lView.setAutoRange(true);
                lForm.Show();
                lView.append(new PointF(-600, -400), 1);
                lView.append(new PointF(600, -1500), 1);

                var lChart = (Chart)lView.Controls[0];
                Axis lX = lChart.ChartAreas[0].AxisX, lY = lChart.ChartAreas[0].AxisY;
                // The two-point case expects each limit moved a tenth of its own size away from
                // the data: 600 becomes 660, -1500 becomes -1650 and -400 becomes -360.
                Assert.Equal(-660, lX.Minimum, 3);
                Assert.Equal(660, lX.Maximum, 3);
                Assert.Equal(-1650, lY.Minimum, 3);
                Assert.Equal(-360, lY.Maximum, 3);
            }
        }
    }
}
