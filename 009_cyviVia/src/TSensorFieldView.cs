/*
 * Shows 2-D points in a WinForms control that wraps one Chart with one chart area and five series,
 * which callers address by index 0 to 4 to add, replace or clear points. Public setters change
 * colours, line or point display, grid lines and the palette. When auto range is on, every data
 * change recomputes the axis limits from series 1 upward. Overlays are drawn in the chart's Paint
 * event: each handler converts data coordinates to pixels itself, after moving the graphics origin
 * to the axis minimum and flipping Y unless the axis is reversed. A camera-view quadrilateral
 * given to setCameraView is drawn this way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System;

namespace cyviVia
{
    public class TSensorFieldView : UserControl
    {
        /// <summary>
        /// Fixes how many series exist; every index-taking method ignores indices outside 0 to
        /// MaxChartSeries - 1.
        /// </summary>
        private const int MaxChartSeries = 5;
        //
        // 用于显示统一配色的图表系列数据
        //
        private readonly Series[] mChartSeries = new Series[MaxChartSeries];
        //
        // 是否需要自动调整图表数据范围
        //
        private bool _mAutoRangeFlag = false;
        /// <summary>
        /// The four camera-view corners are held in data units, not pixels, and are converted on
        /// each paint. Because of this the frame follows axis range changes. They are zeroed when
        /// the view is switched off.
        /// </summary>
        private PointF _mCameraViewLeftUp;
        private PointF _mCameraViewLeftDown;
        private PointF _mCameraViewRightUp;
        private PointF _mCameraViewRightDown;

        /// <summary>
        /// The only chart area left after construction; axis limits, grid settings and every pixel
        /// conversion in the paint handlers go through it.
        /// </summary>
        private readonly ChartArea _mChartArea;
        /// <summary>
        /// Created by InitializeComponent; it is docked to fill the control, so it resizes with it.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;

        public TSensorFieldView()
        {
            // Must come first, because the chart field is null until InitializeComponent has
            // created it.
            InitializeComponent();
            // Removing the designer's Series1 and ChartArea1 leaves chart.Series holding exactly
            // the five series added below. Their positions 0 to 4 are the indices that append,
            // setColor and updateRange use.
            chart.Series.Clear();
            chart.ChartAreas.Clear();
            _mChartArea = new ChartArea("DefaultChartArea");
            chart.ChartAreas.Add(_mChartArea);
            // 创建 MaxChartSeries 系列数据
            for (int i = 0; i < MaxChartSeries; i++)
            {
                // Series names follow the pattern Series0 to Series4, and the lookup on the next
                // lines relies on this.
                mChartSeries[i] = new Series($"Series{i}");
                setDefaultSeriesStyle(ref mChartSeries[i]);
                chart.Series.Add(mChartSeries[i]);
                // Binds each series by name to the single area created above, since the designer's
                // area no longer exists.
                chart.Series[$"Series{i}"].ChartArea = "DefaultChartArea";
            }
            // Starts with both axes spanning 0 to 1 until data arrives and auto range recomputes
            // the limits.
            _mChartArea.AxisX.Minimum = 0;
            _mChartArea.AxisX.Maximum = 1;
            _mChartArea.AxisY.Minimum = 0;
            _mChartArea.AxisY.Maximum = 1;
            _mChartArea.AxisX.LabelStyle.Format = "0.00";
            _mChartArea.AxisY.LabelStyle.Format = "0.00";
            _mChartArea.AxisX.MajorGrid.Interval = 20;
            _mChartArea.AxisY.MajorGrid.Interval = 20;
            _mChartArea.AxisX.Interval = 20;
            _mChartArea.AxisY.Interval = 20;
            // Series 0 is green and series 1 is red by default. Series 1 is the one updateRange
            // reads first.
            setColor(Color.Green, 0);
            setColor(Color.Red, 1);

            // The handlers run in the order added. Each replaces e.Graphics.Transform instead of
            // combining with it, so no handler depends on an earlier one's transform.
            this.chart.Paint += new PaintEventHandler(drawCameraView);
            this.chart.Paint += new PaintEventHandler(drawWeldCross);
            this.chart.Paint += new PaintEventHandler(this.drawTextRightUp);
            this.chart.Paint += new PaintEventHandler(this.drawCircle);

            this.chart.MinimumSize = new Size(10, 10);
        }

        // 根据设置的色彩更改图表色彩配置
        public void setChartStyle(Color aBackColor, Color aForeColor)
        {
            chart.BackColor = aBackColor;
            chart.ForeColor = aForeColor;

            foreach (Title title in chart.Titles)
            {
                title.BackColor = aBackColor;
                title.ForeColor = aForeColor;
                title.Font = new Font(FontFamily.GenericSansSerif, 16);
            }

            foreach (Series series in chart.Series)
            {
                series.BorderWidth = 2;
                series.IsVisibleInLegend = false;
                series.ChartType = SeriesChartType.Point;
                series.Color = Color.Red;
            }

            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                chartArea.BackColor = aBackColor;

                chartArea.AxisX.LineColor = aForeColor;
                chartArea.AxisX.TitleFont = new Font(FontFamily.GenericSansSerif, 12);
                chartArea.AxisX.TitleForeColor = aForeColor;
                chartArea.AxisX.MajorGrid.LineColor = aForeColor;
                chartArea.AxisX.MajorTickMark.LineColor = aForeColor;
                chartArea.AxisX.LabelStyle.ForeColor = aForeColor;

                chartArea.AxisY.LineColor = aForeColor;
                chartArea.AxisY.TitleFont = new Font(FontFamily.GenericSansSerif, 12);
                // Keeps the Y-axis title horizontal instead of rotated.
                chartArea.AxisY.TextOrientation = TextOrientation.Horizontal;
                chartArea.AxisY.TitleForeColor = aForeColor;
                chartArea.AxisY.MajorGrid.LineColor = aForeColor;
                chartArea.AxisY.MajorTickMark.LineColor = aForeColor;
                chartArea.AxisY.LabelStyle.ForeColor = aForeColor;
            }
        }

        // 设置为不显示 xy 轴的网格线
        public void resetGrid()
        {
            _mChartArea.AxisX.MajorGrid.Enabled = false;
            _mChartArea.AxisY.MajorGrid.Enabled = false;
        }

        // 在特定索引的图表系列添加（大致坐标）数据
        public void append(PointF pt, int idx = 0)
        {
            if (idx < 0)
                return;

            if (idx >= MaxChartSeries)
                return;

            chart.Series[idx].Points.AddXY(pt.X, pt.Y);
            // With auto range on, the limits are recalculated after every single point, so
            // appending many points one by one costs one range scan per point.
            if (_mAutoRangeFlag)
                updateRange();
        }

        // 给定特定索引的图表系列赋一个数据（大致坐标）列表
        public void setPointList(List<PointF> aList, int idx = 0)
        {
            if (idx < 0)
                return;

            if (idx >= MaxChartSeries)
                return;

            chart.Series[idx].Points.Clear();
            foreach (var point in aList)
            {
                chart.Series[idx].Points.AddXY(point.X, point.Y);
            }
            // The range is updated once after the whole list, not once per point.
            if (_mAutoRangeFlag)
                updateRange();
        }

        // 清除特定索引的图表系列数据
        public void clearPointList(int idx = 0)
        {
            if (idx < 0)
                return;

            if (idx >= MaxChartSeries)
                return;

            if (!chart.IsDisposed)
                chart?.Series?[idx]?.Points?.Clear();
            if (_mAutoRangeFlag)
                updateRange();
        }

        // 给特定索引的图表系列设置颜色
        public void setColor(Color aColor, int idx)
        {
            if (idx < 0)
                return;

            if (idx >= MaxChartSeries)
                return;

            // Sets the colour of one series. A later setChartStyle call resets every series to
            // red.
            chart.Series[idx].Color = aColor;
        }

        // 给特定索引的图表系列设置是否画连线
        public void setNeedConnect(bool isNeedConnect, int idx)
        {
            if (idx < 0)
                return;

            if (idx >= MaxChartSeries)
                return;

            // Line connects points in insertion order, and Point draws markers only.
            if (isNeedConnect)
                chart.Series[idx].ChartType = SeriesChartType.Line;
            else
                chart.Series[idx].ChartType = SeriesChartType.Point;
        }

        // 设置是否需要自动调整范围
        public void setAutoRange(bool isAutoRange)
        {
            _mAutoRangeFlag = isAutoRange;
            if (_mAutoRangeFlag)
                updateRange();
        }

        /*将相机的视野框显示到图像上（使用的是大致坐标）
                        leftUp -- → rightUp
                          ↓                  ↓
                      leftDown ← rightDown 
        */
        public void setCameraView(bool isNeedDrawCameraView, PointF leftUp = new PointF(), PointF leftDown = new PointF(), PointF rightUp = new PointF(), PointF rightDown = new PointF())
        {
            // The flag is read by drawCameraView on each paint. The corners are stored as given,
            // and become all zero when drawing is off.
            drawCameraViewFlag = isNeedDrawCameraView;
            if (drawCameraViewFlag)
            {
                _mCameraViewLeftUp = leftUp;
                _mCameraViewLeftDown = leftDown;
                _mCameraViewRightUp = rightUp;
                _mCameraViewRightDown = rightDown;
            }
            else
            {
                _mCameraViewLeftUp = new PointF();
                _mCameraViewLeftDown = new PointF();
                _mCameraViewRightUp = new PointF();
                _mCameraViewRightDown = new PointF();
            }
            // Refresh repaints at once, so the frame appears or disappears without waiting for new
            // data.
            this.Refresh();
        }

        // 给特定颜色的 可绘制的数据系列(Series) 配置为默认样式
        private void setDefaultSeriesStyle(ref Series aSeries)
        {
            aSeries.ChartType = SeriesChartType.Line;
            aSeries.BorderWidth = 2;
        }
        #region 绘制特定图形

        /// <summary>
        /// Set only by setCameraView; while false, drawCameraView draws nothing.
        /// </summary>
        private bool drawCameraViewFlag = false;
        private void drawCameraView(Object sender, PaintEventArgs e)
        {
            if (drawCameraViewFlag)
            {
                double XPixelsMin = _mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum);
                double XPixelsMax = _mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Maximum);
                double YPixelMin = _mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum);
                double YPixelMax = _mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Maximum);
                double minX = _mChartArea.AxisX.Minimum;
                double maxX = _mChartArea.AxisX.Maximum;
                double minY = _mChartArea.AxisY.Minimum;
                double maxY = _mChartArea.AxisY.Maximum;
                // Pixels per data unit. For example, an X axis from 0 to 100 spanning pixels 50 to
                // 850 gives xScale = 800 / 100 = 8. Abs keeps the scale positive, since Y pixel
                // positions decrease as values grow.
                double xScale = Math.Abs((XPixelsMax - XPixelsMin) / (maxX - minX));
                double yScale = Math.Abs((YPixelMax - YPixelMin) / (maxY - minY));

                Matrix updownMatrix;
                // The origin moves to the pixel of the axis minimum. With a normal Y axis the -1
                // flips Y, so positive offsets go up the screen like data values; a reversed axis
                // already grows downward and keeps +1.
                if (_mChartArea.AxisY.IsReversed)
                    updownMatrix = new Matrix(1, 0, 0, 1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum));
                else
                    updownMatrix = new Matrix(1, 0, 0, -1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum));

                e.Graphics.Transform = updownMatrix;

                PointF cameraViewLeftUp = _mCameraViewLeftUp, cameraViewLeftDown = _mCameraViewLeftDown, cameraViewRightUp = _mCameraViewRightUp, cameraViewRightDown = _mCameraViewRightDown;
                // Converts each corner to a pixel offset from the shifted origin. With minX 0 and
                // xScale 8, a corner at X = 25 lands 200 pixels right of the axis minimum.
                cameraViewLeftUp.X = (cameraViewLeftUp.X - (float)minX) * (float)xScale;
                cameraViewLeftDown.X = (cameraViewLeftDown.X - (float)minX) * (float)xScale;
                cameraViewRightUp.X = (cameraViewRightUp.X - (float)minX) * (float)xScale;
                cameraViewRightDown.X = (cameraViewRightDown.X - (float)minX) * (float)xScale;
                cameraViewLeftUp.Y = (cameraViewLeftUp.Y - (float)minY) * (float)yScale;
                cameraViewLeftDown.Y = (cameraViewLeftDown.Y - (float)minY) * (float)yScale;
                cameraViewRightUp.Y = (cameraViewRightUp.Y - (float)minY) * (float)yScale;
                cameraViewRightDown.Y = (cameraViewRightDown.Y - (float)minY) * (float)yScale;
                // Traces leftUp, leftDown, rightDown, rightUp and then leftUp again, so DrawLines
                // closes the four-sided frame in the order shown in the setCameraView comment.
                PointF[] rect = new PointF[] { cameraViewLeftUp, cameraViewLeftDown, cameraViewRightDown, cameraViewRightUp, cameraViewLeftUp };

                e.Graphics.DrawLines(new Pen(Color.Red, 2.0f), rect);
            }
        }

        private readonly bool drawCircleFlag = false;
        /// <summary>
        /// The centre (circleX, circleY) is in data units and is scaled like the other overlays.
        /// circleR is used unscaled, so the radius is in pixels.
        /// </summary>
        private double circleX = 0, circleY = 0, circleR = 0;
        private void drawCircle(Object sender, PaintEventArgs e)
        {
            if (!drawCircleFlag)
                return;

            // Uses the same data-to-pixel scale and origin as drawCameraView.
            double XPixelsMin = _mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum);
            double XPixelsMax = _mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Maximum);
            double YPixelMin = _mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum);
            double YPixelMax = _mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Maximum);
            double minX = _mChartArea.AxisX.Minimum;
            double maxX = _mChartArea.AxisX.Maximum;
            double minY = _mChartArea.AxisY.Minimum;
            double maxY = _mChartArea.AxisY.Maximum;
            double xScale = Math.Abs((XPixelsMax - XPixelsMin) / (maxX - minX));
            double yScale = Math.Abs((YPixelMax - YPixelMin) / (maxY - minY));

            Matrix updownMatrix;
            if (_mChartArea.AxisY.IsReversed)
                updownMatrix = new Matrix(1, 0, 0, 1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum));
            else
                updownMatrix = new Matrix(1, 0, 0, -1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum));

            e.Graphics.Transform = updownMatrix;

            double tempCircleX = circleX, tempCircleY = circleY, tempCircleR = circleR;
            tempCircleX = (tempCircleX - minX) * xScale;
            tempCircleY = (tempCircleY - minY) * yScale;

            // The bounding square is centred on the converted centre. For example, centre pixel
            // (200, 80) with radius 10 gives a box at (190, 70) of size 20 by 20.
            e.Graphics.DrawEllipse(new Pen(Color.Red, 2.0f), new RectangleF((float)(tempCircleX - tempCircleR),
                (float)(tempCircleY - tempCircleR), (float)(2 * tempCircleR), (float)(2 * tempCircleR)));
        }

        private readonly bool drawWeldCrossFlag = false;
        /// <summary>
        /// The cross centre is in data units and is converted on each paint.
        /// </summary>
        private PointF weldCrossPoint;
        private void drawWeldCross(Object sender, PaintEventArgs e)
        {
            if (!drawWeldCrossFlag)
                return;

            double XPixelsMin = _mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum);
            double XPixelsMax = _mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Maximum);
            double YPixelMin = _mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum);
            double YPixelMax = _mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Maximum);
            double minX = _mChartArea.AxisX.Minimum;
            double maxX = _mChartArea.AxisX.Maximum;
            double minY = _mChartArea.AxisY.Minimum;
            double maxY = _mChartArea.AxisY.Maximum;
            double xScale = Math.Abs((XPixelsMax - XPixelsMin) / (maxX - minX));
            double yScale = Math.Abs((YPixelMax - YPixelMin) / (maxY - minY));

            Matrix updownMatrix;
            if (_mChartArea.AxisY.IsReversed)
                updownMatrix = new Matrix(1, 0, 0, 1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum));
            else
                updownMatrix = new Matrix(1, 0, 0, -1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Minimum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Minimum));

            e.Graphics.Transform = updownMatrix;

            PointF temWeldCrossPoint = weldCrossPoint;
            temWeldCrossPoint.X = (temWeldCrossPoint.X - (float)minX) * (float)xScale;
            temWeldCrossPoint.Y = (temWeldCrossPoint.Y - (float)minY) * (float)yScale;

            // The arms reach a fixed 10 pixels to each side of the centre, so the cross keeps its
            // size whatever the axis range.
            e.Graphics.DrawLine(new Pen(Color.Red, 2.0f), new PointF(temWeldCrossPoint.X - 10, temWeldCrossPoint.Y), new PointF(temWeldCrossPoint.X + 10, temWeldCrossPoint.Y));
            e.Graphics.DrawLine(new Pen(Color.Red, 2.0f), new PointF(temWeldCrossPoint.X, temWeldCrossPoint.Y - 10), new PointF(temWeldCrossPoint.X, temWeldCrossPoint.Y + 10));
        }

        private readonly bool drawTextRightUpFlag = false;
        /// <summary>
        /// Each string is one line of text stacked upward from the top-right corner of the plot.
        /// </summary>
        private List<string> textRightUp;
        private void drawTextRightUp(Object sender, PaintEventArgs e)
        {
            if (!drawTextRightUpFlag)
                return;

            // Only translates, with no Y flip, to the pixel of (AxisX.Maximum, AxisY.Maximum).
            // Negative Y offsets therefore place text above that corner.
            Matrix updownMatrix = new Matrix(1, 0, 0, 1, (float)_mChartArea.AxisX.ValueToPixelPosition(_mChartArea.AxisX.Maximum), (float)_mChartArea.AxisY.ValueToPixelPosition(_mChartArea.AxisY.Maximum));
            e.Graphics.Transform = updownMatrix;

            Font font = new Font(FontFamily.GenericSansSerif, 12);
            int cnt = 0;
            foreach (var item in textRightUp)
            {
                SizeF size = e.Graphics.MeasureString(item, font);
                e.Graphics.DrawString(item, font, Brushes.Red, -size.Width, -(cnt + 1) * size.Height);
                cnt++;
            }
        }
        #endregion

        // 自动更新图表数据范围
        private void updateRange()
        {
            if (chart.Series[1].Points.Count() < 2)
                return;
            // With exactly two points, only series 1 is used and each limit is scaled outward by a
            // factor. For example, X from 10 to 50 gives an axis of 9 to 55.
            if (chart.Series[1].Points.Count() == 2)
            {
                // FindMaxByValue and FindMinByValue return the points with the largest and
                // smallest X, or the first Y value for "Y1". Their coordinates are read from those
                // points.
                double maxX = chart.Series[1].Points.FindMaxByValue("X").XValue;
                double minX = chart.Series[1].Points.FindMinByValue("X").XValue;
                double maxY = chart.Series[1].Points.FindMaxByValue("Y1").YValues[0];
                double minY = chart.Series[1].Points.FindMinByValue("Y1").YValues[0];
                // Only X is tested. When both X extremes are 0, all limits return to 0 to 1 and
                // any Y spread is ignored.
                if (maxX == 0 && minX == 0)
                {
                    _mChartArea.AxisX.Maximum = 1;
                    _mChartArea.AxisX.Minimum = 0;
                    _mChartArea.AxisY.Maximum = 1;
                    _mChartArea.AxisY.Minimum = 0;
                    return;
                }
                // Negative limits use the opposite factor so they still move outward. A maximum of
                // -10 becomes -9, and a minimum of -50 becomes -55.
                _mChartArea.AxisX.Maximum = maxX * (maxX >= 0 ? 1.1 : 0.9);
                _mChartArea.AxisX.Minimum = minX * (minX >= 0 ? 0.9 : 1.1);
                _mChartArea.AxisY.Maximum = maxY * (maxY >= 0 ? 1.1 : 0.9);
                _mChartArea.AxisY.Minimum = minY * (minY >= 0 ? 0.9 : 1.1);
            }

            if (chart.Series[1].Points.Count() > 2)
            {
                double maxX = chart.Series[1].Points.FindMaxByValue("X").XValue;
                double minX = chart.Series[1].Points.FindMinByValue("X").XValue;
                double maxY = chart.Series[1].Points.FindMaxByValue("Y1").YValues[0];
                double minY = chart.Series[1].Points.FindMinByValue("Y1").YValues[0];
                // Starts at series 1, so series 0 never affects the range. The loop stops at the
                // first empty series, so a filled series after an empty one is skipped.
                for (int i = 1; i < chart.Series.Count(); i++)
                {
                    if (chart.Series[i].Points.Count() == 0)
                        break;
                    if (maxX < chart.Series[i].Points.FindMaxByValue("X").XValue)
                        maxX = chart.Series[i].Points.FindMaxByValue("X").XValue;
                    if (minX > chart.Series[i].Points.FindMinByValue("X").XValue)
                        minX = chart.Series[i].Points.FindMinByValue("X").XValue;
                    if (maxY < chart.Series[i].Points.FindMaxByValue("Y1").YValues[0])
                        maxY = chart.Series[i].Points.FindMaxByValue("Y1").YValues[0];
                    if (minY > chart.Series[i].Points.FindMinByValue("Y1").YValues[0])
                        minY = chart.Series[i].Points.FindMinByValue("Y1").YValues[0];
                }

                // Widens by 5 percent outward on X and Y, except a positive Y maximum, which grows
                // by 10.5 percent. For example, Y from 20 to 100 becomes 19 to 110.5.
                if (maxX >= 0)
                    maxX *= 1.05;
                else
                    maxX *= 0.95;
                if (minX >= 0)
                    minX *= 0.95;
                else
                    minX *= 1.05;
                if (maxY >= 0)
                    maxY *= 1.105;
                else
                    maxY *= 0.95;
                if (minY >= 0)
                    minY *= 0.95;
                else
                    minY *= 1.05;
                // Unlike the two-point case, there is no reset to 0 to 1, so an all-zero X range
                // gives equal minimum and maximum.
                _mChartArea.AxisX.Maximum = maxX;
                _mChartArea.AxisX.Minimum = minX;
                _mChartArea.AxisY.Maximum = maxY;
                _mChartArea.AxisY.Minimum = minY;
            }
        }
        #region 初始化 TSensorFieldView
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, then lets the base
            // class dispose child controls such as the chart.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart.Legends.Add(legend1);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart.Series.Add(series1);
            this.chart.Size = new System.Drawing.Size(898, 528);
            this.chart.TabIndex = 0;
            this.chart.Text = "chart1";
            // 
            // TSensorFieldView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "TSensorFieldView";
            this.Size = new System.Drawing.Size(898, 528);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The designer's container for non-visual components; Dispose releases it when it is not
        /// null.
        /// </summary>
        private IContainer components;
        #endregion
    }
}
