// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), whose Mono build throws
// NotImplementedException and which no package serves. Only the members that cyviVia.TSensorFieldView calls:
// it draws axes, grid, labels, points and lines with System.Drawing, maps values to pixels linearly and then
// raises Paint so the caller's own overlay draws on top.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
  public enum SeriesChartType { Point, Line }

  public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }

  public class Chart : Control, ISupportInitialize
  {
    private const int LegendWidth = 90;
    private static readonly Color[] AutoColors = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.Crimson, Color.MediumPurple, Color.Goldenrod };

    public ChartAreaCollection ChartAreas { get; }
    public SeriesCollection Series { get; }
    public Collection<Legend> Legends { get; } = new Collection<Legend>();
    public Collection<Title> Titles { get; } = new Collection<Title>();

    public Chart()
    {
      ChartAreas = new ChartAreaCollection(this);
      Series = new SeriesCollection(this);
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
      BackColor = Color.White;
    }

    public void BeginInit() { }

    public void EndInit() { Invalidate(); }

    private List<Series> legendSeries()
    {
      return Legends.Count == 0 ? new List<Series>() : Series.Where(s => s.IsVisibleInLegend).ToList();
    }

    // The pixel rectangle in which an area plots its values: the areas share the height, leaving room for titles,
    // axis labels and the legend.
    internal RectangleF plotRectangle(ChartArea aArea)
    {
      int lIndex = Math.Max(0, ChartAreas.IndexOf(aArea));
      int lCount = Math.Max(1, ChartAreas.Count);
      float lTop = 10 + Titles.Count(t => !string.IsNullOrEmpty(t.Text)) * 28;
      float lRight = 15 + (legendSeries().Count > 0 ? LegendWidth : 0);
      float lSliceHeight = (ClientSize.Height - lTop) / lCount;
      return new RectangleF(70, lTop + lIndex * lSliceHeight, Math.Max(1, ClientSize.Width - 70 - lRight), Math.Max(1, lSliceHeight - 30));
    }

    internal Color seriesColor(Series aSeries)
    {
      // A series without a Color takes one of six fixed colors by its position, rather than a
      // color from the real chart's default palette.
      return aSeries.Color.IsEmpty ? AutoColors[Math.Max(0, Series.IndexOf(aSeries)) % AutoColors.Length] : aSeries.Color;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      g.Clear(BackColor);
      float lTitleY = 5;
      foreach (Title lTitle in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
      {
        using (var lBrush = new SolidBrush(lTitle.ForeColor))
          g.DrawString(lTitle.Text, lTitle.Font ?? Font, lBrush, (ClientSize.Width - g.MeasureString(lTitle.Text, lTitle.Font ?? Font).Width) / 2, lTitleY);
        lTitleY += 28;
      }
      foreach (ChartArea lArea in ChartAreas)
        paintArea(g, lArea);
      float lLegendY = 10;
      foreach (Series lSeries in legendSeries())
      {
        using (var lBrush = new SolidBrush(seriesColor(lSeries)))
          g.FillRectangle(lBrush, ClientSize.Width - LegendWidth, lLegendY + 3, 10, 10);
        using (var lBrush = new SolidBrush(ForeColor))
          g.DrawString(lSeries.Name, Font, lBrush, ClientSize.Width - LegendWidth + 14, lLegendY);
        lLegendY += 18;
      }
      base.OnPaint(e);
    }

    private void paintArea(Graphics g, ChartArea aArea)
    {
      RectangleF lRect = plotRectangle(aArea);
      using (var lBack = new SolidBrush(aArea.BackColor.IsEmpty ? BackColor : aArea.BackColor))
        g.FillRectangle(lBack, lRect);
      paintAxis(g, aArea.AxisX, lRect, true);
      paintAxis(g, aArea.AxisY, lRect, false);

      g.SetClip(lRect);
      foreach (Series lSeries in Series.Where(s => s.ChartArea == aArea.Name || (string.IsNullOrEmpty(s.ChartArea) && ChartAreas.IndexOf(aArea) == 0)))
      {
        PointF[] lPixels = lSeries.Points.Select(p => new PointF((float)aArea.AxisX.ValueToPixelPosition(p.XValue), (float)aArea.AxisY.ValueToPixelPosition(p.YValues[0]))).ToArray();
        Color lColor = seriesColor(lSeries);
        if (lSeries.ChartType == SeriesChartType.Line && lPixels.Length > 1)
        {
          using (var lPen = new Pen(lColor, Math.Max(1, lSeries.BorderWidth)))
            g.DrawLines(lPen, lPixels);
        }
        else if (lSeries.ChartType == SeriesChartType.Point)
        {
          using (var lBrush = new SolidBrush(lColor))
            foreach (PointF lPixel in lPixels)
              g.FillEllipse(lBrush, lPixel.X - 3, lPixel.Y - 3, 6, 6);
        }
      }
      g.ResetClip();
    }

    private void paintAxis(Graphics g, Axis aAxis, RectangleF aRect, bool aIsX)
    {
      double lRange = aAxis.Maximum - aAxis.Minimum;
      // With Interval 0 the step is a fifth of the range; the real chart computes an automatic
      // interval instead.
      double lInterval = aAxis.Interval > 0 ? aAxis.Interval : lRange / 5;
      double lGridInterval = aAxis.MajorGrid.Interval > 0 ? aAxis.MajorGrid.Interval : lInterval;
      using (var lGridPen = new Pen(aAxis.MajorGrid.LineColor))
      using (var lAxisPen = new Pen(aAxis.LineColor))
      using (var lTickPen = new Pen(aAxis.MajorTickMark.LineColor))
      using (var lLabelBrush = new SolidBrush(aAxis.LabelStyle.ForeColor))
      {
        if (aAxis.MajorGrid.Enabled && lGridInterval > 0 && lRange > 0 && lRange / lGridInterval <= 1000)
          for (double v = aAxis.Minimum; v <= aAxis.Maximum + lGridInterval * 1e-9; v += lGridInterval)
          {
            float p = (float)aAxis.ValueToPixelPosition(v);
            if (aIsX) g.DrawLine(lGridPen, p, aRect.Top, p, aRect.Bottom);
            else g.DrawLine(lGridPen, aRect.Left, p, aRect.Right, p);
          }
        if (aIsX) g.DrawLine(lAxisPen, aRect.Left, aRect.Bottom, aRect.Right, aRect.Bottom);
        else g.DrawLine(lAxisPen, aRect.Left, aRect.Top, aRect.Left, aRect.Bottom);
        if (lInterval <= 0 || lRange <= 0 || lRange / lInterval > 1000)
          return;
        // Ticks at every interval; a label is left out where it would overlap the previous one.
        RectangleF lLastLabel = RectangleF.Empty;
        for (double v = aAxis.Minimum; v <= aAxis.Maximum + lInterval * 1e-9; v += lInterval)
        {
          float p = (float)aAxis.ValueToPixelPosition(v);
          string lLabel = v.ToString(aAxis.LabelStyle.Format);
          SizeF lSize = g.MeasureString(lLabel, Font);
          RectangleF lLabelRect;
          if (aIsX)
          {
            g.DrawLine(lTickPen, p, aRect.Bottom, p, aRect.Bottom + 4);
            lLabelRect = new RectangleF(p - lSize.Width / 2, aRect.Bottom + 5, lSize.Width, lSize.Height);
          }
          else
          {
            g.DrawLine(lTickPen, aRect.Left - 4, p, aRect.Left, p);
            lLabelRect = new RectangleF(aRect.Left - 5 - lSize.Width, p - lSize.Height / 2, lSize.Width, lSize.Height);
          }
          if (lLastLabel.IsEmpty || !RectangleF.Inflate(lLastLabel, 6, 2).IntersectsWith(lLabelRect))
          {
            g.DrawString(lLabel, Font, lLabelBrush, lLabelRect.Location);
            lLastLabel = lLabelRect;
          }
        }
      }
    }
  }

  public class ChartAreaCollection : Collection<ChartArea>
  {
    private readonly Chart _mChart;

    internal ChartAreaCollection(Chart aChart) { _mChart = aChart; }

    protected override void InsertItem(int index, ChartArea item)
    {
      item.Chart = _mChart;
      base.InsertItem(index, item);
      _mChart.Invalidate();
    }
  }

  public class SeriesCollection : Collection<Series>
  {
    private readonly Chart _mChart;

    internal SeriesCollection(Chart aChart) { _mChart = aChart; }

    public Series this[string name] => this.First(s => s.Name == name);

    protected override void InsertItem(int index, Series item)
    {
      item.Chart = _mChart;
      base.InsertItem(index, item);
      _mChart.Invalidate();
    }
  }

  public class ChartArea
  {
    public string Name { get; set; } = "";
    public Color BackColor { get; set; }
    public Axis AxisX { get; }
    public Axis AxisY { get; }
    internal Chart Chart;

    public ChartArea()
    {
      AxisX = new Axis(this, true);
      AxisY = new Axis(this, false);
    }

    public ChartArea(string name) : this() { Name = name; }
  }

  public class Axis
  {
    private readonly ChartArea _mArea;
    private readonly bool _mIsX;

    internal Axis(ChartArea aArea, bool aIsX)
    {
      _mArea = aArea;
      _mIsX = aIsX;
    }

    /// <summary>
    /// Minimum and Maximum start at a fixed 0 and 1 and are never fitted to the data, unlike the
    /// real chart, whose NaN defaults mean automatic scaling.
    /// </summary>
    public double Minimum { get; set; } = 0;
    public double Maximum { get; set; } = 1;
    public double Interval { get; set; }
    public bool IsReversed { get; set; }
    public Color LineColor { get; set; } = Color.Black;
    /// <summary>
    /// TitleFont, TitleForeColor and TextOrientation are only stored; this stub draws no axis title
    /// and applies no text orientation, both of which the real chart does.
    /// </summary>
    public Font TitleFont { get; set; }
    public Color TitleForeColor { get; set; } = Color.Black;
    public TextOrientation TextOrientation { get; set; }
    public LabelStyle LabelStyle { get; } = new LabelStyle();
    public Grid MajorGrid { get; } = new Grid();
    public TickMark MajorTickMark { get; } = new TickMark();

    // Linear mapping of a value onto the plot rectangle: X grows to the right, Y grows upward unless reversed.
    public double ValueToPixelPosition(double axisValue)
    {
      if (_mArea.Chart == null)
        return 0;
      RectangleF lRect = _mArea.Chart.plotRectangle(_mArea);
      double lRange = Maximum - Minimum;
      double lRatio = lRange == 0 ? 0 : (axisValue - Minimum) / lRange;
      if (_mIsX)
        return IsReversed ? lRect.Right - lRatio * lRect.Width : lRect.Left + lRatio * lRect.Width;
      return IsReversed ? lRect.Top + lRatio * lRect.Height : lRect.Bottom - lRatio * lRect.Height;
    }
  }

  public class LabelStyle
  {
    public string Format { get; set; } = "";
    public Color ForeColor { get; set; } = Color.Black;
  }

  public class Grid
  {
    public bool Enabled { get; set; } = true;
    public double Interval { get; set; }
    public Color LineColor { get; set; } = Color.LightGray;
  }

  public class TickMark
  {
    public Color LineColor { get; set; } = Color.Black;
  }

  public class Legend
  {
    public string Name { get; set; } = "";
  }

  public class Title
  {
    public string Text { get; set; } = "";
    /// <summary>
    /// A title's BackColor is kept but never painted, while the real chart fills the title's
    /// background with it.
    /// </summary>
    public Color BackColor { get; set; }
    public Color ForeColor { get; set; } = Color.Black;
    public Font Font { get; set; }
  }

  public class Series
  {
    public string Name { get; set; } = "";
    public string ChartArea { get; set; } = "";
    /// <summary>
    /// Legend is ignored: once any Legend exists, every series marked visible goes into the one
    /// legend drawn, whereas the real chart lists a series in the legend of that name.
    /// </summary>
    public string Legend { get; set; } = "";
    /// <summary>
    /// Point is the default type here; the real chart defaults to Column.
    /// </summary>
    public SeriesChartType ChartType { get; set; } = SeriesChartType.Point;
    public Color Color { get; set; }
    public int BorderWidth { get; set; } = 1;
    public bool IsVisibleInLegend { get; set; } = true;
    public DataPointCollection Points { get; }
    internal Chart Chart;

    public Series()
    {
      Points = new DataPointCollection(this);
    }

    public Series(string name) : this() { Name = name; }
  }

  public class DataPoint
  {
    public double XValue { get; set; }
    public double[] YValues { get; set; }

    public DataPoint(double xValue, double yValue)
    {
      XValue = xValue;
      YValues = new[] { yValue };
    }
  }

  public class DataPointCollection : Collection<DataPoint>
  {
    private readonly Series _mSeries;

    internal DataPointCollection(Series aSeries) { _mSeries = aSeries; }

    public int AddXY(double xValue, double yValue)
    {
      Add(new DataPoint(xValue, yValue));
      return Count - 1;
    }

    // valueName is "X", or "Y"/"Y1".."Yn" for the n-th Y value. Null when there are no points.
    public DataPoint FindMaxByValue(string valueName) => this.OrderByDescending(p => valueOf(p, valueName)).FirstOrDefault();

    public DataPoint FindMinByValue(string valueName) => this.OrderBy(p => valueOf(p, valueName)).FirstOrDefault();

    private static double valueOf(DataPoint aPoint, string aValueName)
    {
      if (aValueName == "X")
        return aPoint.XValue;
      return aPoint.YValues[aValueName == "Y" ? 0 : int.Parse(aValueName.Substring(1)) - 1];
    }

    protected override void InsertItem(int index, DataPoint item)
    {
      base.InsertItem(index, item);
      _mSeries.Chart?.Invalidate();
    }

    protected override void ClearItems()
    {
      base.ClearItems();
      _mSeries.Chart?.Invalidate();
    }
  }
}
