/*
 * Hosts a ScottPlot chart that streams multi-channel sampled data into fixed-size per-channel
 * buffers and scrolls the visible X window as new samples arrive. Callers first call setPlotData
 * to size the buffers and set labels, palette and cursor look. They then call createSignalConst to
 * bind one SignalPlotConst to each buffer and capture a legend bitmap, and after that call
 * UpdateData repeatedly with batches of TPointTransmission. When a buffer nears its end,
 * WindowSwitch moves the newer half to the front and TickLabels offsets the axis labels. All state
 * lives in the shared mScottPlotDynamicData instance, and mouse handlers on the plot and the
 * legend pick the channel that the crosshair cursor follows.
 */
using ScottPlot;
using ScottPlot.Plottable;
using ScottPlot.Renderable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyvoZo
{

    public partial class TFrmScottPlotDynamic : UserControl
    {
        /// <summary>
        /// Mutable state shared by every method of the control: setPlotData fills the configuration
        /// and buffers, createSignalConst builds the plottables, and UpdateData and the mouse
        /// handlers read and advance the rest.
        /// </summary>
        public class TPlotParameters
        {
            // string
            // plot
            public string mStyle;
            public string mXLabel;
            public string mYLabel;
            public string mTitle;
            // data
            public List<string> mChannelNames;
            // axis
            // line or signal plot
            public string mPalette;
            /// <summary>
            /// One array per channel, each 2 * mMaxNum long; each SignalPlotConst is built on its
            /// array, and WindowSwitch shifts the contents when it is nearly full.
            /// </summary>
            public List<double[]> mSignalConstY;
            public int mSampleRate;
            public List<SignalPlotConst<double>> mSignalConstPlots;
            /// <summary>
            /// Samples written so far per channel, which is also the next write index into that
            /// channel's buffer; WindowSwitch lowers it by mMaxNum.
            /// </summary>
            public List<int> mPointNum;
            // other
            // AddPoint AddCrosshair
            public List<TPointTransmission> mChannelDatas;      
            public MarkerPlot mMarker;
            /// <summary>
            /// Index of the sample the cursor last snapped to, -1 when none; mouseMove redraws only
            /// when the nearest index differs from it.
            /// </summary>
            public int mLastHighlightedindex;
            public Boolean mMouseMoveEnabled;
            public Crosshair mCrosshair;
            /// <summary>
            /// Selected channel as an index into mSignalConstPlots, or -1 when no channel is
            /// selected.
            /// </summary>
            public int mChannelIdx;
            /// <summary>
            /// When true, clicking a legend row toggles that channel's visibility; set by
            /// hideAndShowChannels.
            /// </summary>
            public Boolean mChannelsVisable;
            public ContextMenuStrip mcustomMenu;
            public FormsPlotViewer[] mOpenInNewWindowFrm;
            public PlotObjectEditor[] mPlotObjectEditorFrm;
            // times
            public int mRetentionTime;
            /// <summary>
            /// Samples per half-buffer: sample rate times retention time, with the retention time
            /// raised to at least 60 seconds.
            /// </summary>
            public int mMaxNum;
            /// <summary>
            /// Number of buffer shifts so far; TickLabels uses it to restore absolute time on the X
            /// axis.
            /// </summary>
            public int mWindowsSwitchNum;
            public int mWindowsTime;
            /// <summary>
            /// Threshold that the refresh tick compares with mRefreshCount before redrawing.
            /// </summary>
            public int mRefreshCountdown;
            /// <summary>
            /// Samples added since the last redraw, counted from the last entry of each batch.
            /// </summary>
            public int mRefreshCount;
            /// <summary>
            /// Render range of the channel most recently handled by UpdateData.
            /// </summary>
            public int mMaxRenderIndex;
            public int mMinRenderIndex;
        }
        /// <summary>
        /// One chunk of samples for one channel; UpdateData maps mChannelID onto a channel by
        /// modulo the channel count and appends mYVector to that channel.
        /// </summary>
        public class TPointTransmission
        {
            private int _ChannelID;
            public int mChannelID
            {
                get { return _ChannelID; }
                set { _ChannelID = value; }
            }
            public double[] mXVector { get; set; }
            public double[] mYVector { get; set; }
        }
        public TPlotParameters mScottPlotDynamicData;
        // 组件
        public FormsPlot mFormsPlotDynamic;
        public PictureBox mPbLegend;
        public System.Windows.Forms.Timer mTimePlotRefresh;
        /// <summary>
        /// Number of viewer windows the new-window menu can keep open at once; also the channel
        /// count above which the fallback palette is Category20.
        /// </summary>
        private const int kNewWindowsNum = 10;

        /// <summary>
        /// Builds the plot, legend picture box, timer and shared state, and wires the event
        /// handlers and the custom context menu; channels and data are configured later by
        /// setPlotData and createSignalConst.
        /// </summary>
        public TFrmScottPlotDynamic()
        {
            mScottPlotDynamicData = new TPlotParameters();
            mFormsPlotDynamic = new FormsPlot();
            mPbLegend = new PictureBox();
            mTimePlotRefresh = new System.Windows.Forms.Timer();


            // FormsPlot的初始化

            InitializeComponent();

            // _TimePlotRefresh的初始化
            mTimePlotRefresh.Interval = 5;
            // The tick handler redraws only after enough samples have accumulated, so the short
            // interval bounds latency without forcing a redraw on every tick.
            mTimePlotRefresh.Tick += _TimePlotRefresh_Tick;

            // 对TPlotParameters类中的数据进行初始化
            mScottPlotDynamicData.mCrosshair = new Crosshair();
            mScottPlotDynamicData.mMarker = new MarkerPlot();
            mScottPlotDynamicData.mOpenInNewWindowFrm = new FormsPlotViewer[kNewWindowsNum];
            mScottPlotDynamicData.mPlotObjectEditorFrm = new PlotObjectEditor[1];
            mScottPlotDynamicData.mMouseMoveEnabled = false;
            // -1 marks that no channel is selected.
            mScottPlotDynamicData.mChannelIdx = -1;           
            mScottPlotDynamicData.mWindowsSwitchNum = 0;
            mScottPlotDynamicData.mRefreshCount = 0;
            mScottPlotDynamicData.mChannelNames = new List<string>();
            mScottPlotDynamicData.mSignalConstY = new List<double[]>();
            mScottPlotDynamicData.mPointNum = new List<int>();
            mScottPlotDynamicData.mSignalConstPlots = new List<SignalPlotConst<double>>();// 若未来进行扩展或Dispose时，Count != 0
            mScottPlotDynamicData.mChannelDatas = new List<TPointTransmission>();
            // 自定义右键菜单
            mFormsPlotDynamic.RightClicked -= mFormsPlotDynamic.DefaultRightClickEvent;
            mFormsPlotDynamic.RightClicked += CustomRightClickEvent;
            mScottPlotDynamicData.mcustomMenu = new ContextMenuStrip();

            // FormsPlot的设置
            mFormsPlotDynamic.AutoSize = true;
            mFormsPlotDynamic.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mFormsPlotDynamic.Dock = DockStyle.Fill;
            mFormsPlotDynamic.Location = new Point(1, 1);
            mFormsPlotDynamic.Margin = new Padding(3, 2, 3, 2);
            mFormsPlotDynamic.Name = "mFormsPlotStatic";
            mFormsPlotDynamic.TabIndex = 0;
            mFormsPlotDynamic.Plot.Style(Style.Default);
            mFormsPlotDynamic.Plot.Palette = ScottPlot.Palette.Category10;
            // pbLegend 的设置
            mPbLegend.Name = "mPbLegend";
            mPbLegend.SizeMode = PictureBoxSizeMode.AutoSize;
            mPbLegend.TabIndex = 1;
            mPbLegend.TabStop = false;
            mPbLegend.Dock = DockStyle.Fill;
            mPbLegend.MouseClick += pbLegendMouseClick;
            // 在 mFormsPlot区域寻找峰值最近并捕获的初始化--MouseClick
            this.mFormsPlotDynamic.MouseUp += leftMouseClick;

            // 标题的初始化
            mFormsPlotDynamic.Plot.XAxis2.Label(mScottPlotDynamicData.mTitle);
            mFormsPlotDynamic.Plot.XLabel(mScottPlotDynamicData.mXLabel);
            mFormsPlotDynamic.Plot.YLabel(mScottPlotDynamicData.mYLabel);
            // 网格线的初始化
            mFormsPlotDynamic.Plot.XAxis.MajorGrid(true, color: Color.FromArgb(80, Color.Gray), lineStyle: LineStyle.Dash);
            mFormsPlotDynamic.Plot.YAxis.MajorGrid(true, color: Color.FromArgb(80, Color.Gray), lineStyle: LineStyle.Dash);
            mFormsPlotDynamic.Plot.XAxis.MinorGrid(true, color: Color.FromArgb(40, Color.Gray), lineStyle: LineStyle.Dash);
            mFormsPlotDynamic.Plot.YAxis.MinorGrid(true, color: Color.FromArgb(40, Color.Gray), lineStyle: LineStyle.Dash);
            // 游标的初始化
            mScottPlotDynamicData.mMarker = mFormsPlotDynamic.Plot.AddPoint(0, 0);
            mScottPlotDynamicData.mCrosshair = mFormsPlotDynamic.Plot.AddCrosshair(0, 0);

            // 其他组件参数的初始化
            mScottPlotDynamicData.mChannelsVisable = false;
            mScottPlotDynamicData.mMouseMoveEnabled = false;

            // 清空控件空白处的所有事件   
            clearEvents(this.mFormsPlotDynamic.Controls[1], "EventDoubleClick");

            // 自定义右键菜单
            mScottPlotDynamicData.mcustomMenu.Items.Add(new ToolStripMenuItem("保存图片", null, this.rightClickMenuSaveImage_Click));
            mScottPlotDynamicData.mcustomMenu.Items.Add(new ToolStripMenuItem("复制图片", null, this.rightClickMenuCopy_Click));
            mScottPlotDynamicData.mcustomMenu.Items.Add(new ToolStripMenuItem("新建窗口", null, this.rightClickMenuOpenInNewWindow_Click));
            mScottPlotDynamicData.mcustomMenu.Items.Add(new ToolStripMenuItem("通道编辑器", null, this.rightClickMenuPlotObjectEditor_Click));
        }

        #region 右键函数
        public void CustomRightClickEvent(object sender, EventArgs e)
        {
            // Cursor.Position is in screen coordinates, which is what ContextMenuStrip.Show(Point)
            // expects.
            mScottPlotDynamicData.mcustomMenu.Show(Cursor.Position);
        }
        // 保存图片
        private void rightClickMenuSaveImage_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = "ScottPlot.png",
                Filter = "PNG Files (*.png)|*.png;*.png|" +
                        "JPG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg|" +
                        "BMP Files (*.bmp)|*.bmp;*.bmp|" +
                        "All files (*.*)|*.*"
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                mFormsPlotDynamic.Plot.SaveFig(saveFileDialog.FileName);
            }
        }
        // 复制图片
        private void rightClickMenuCopy_Click(object sender, EventArgs e)
        {
            // Render draws the plot into a new bitmap, which is then placed on the clipboard.
            Clipboard.SetImage(mFormsPlotDynamic.Plot.Render());
        }
        // 新建窗口
        private void rightClickMenuOpenInNewWindow_Click(object sender, EventArgs e)
        {
            // Scans the fixed slots in order and opens the new viewer in the first free one.
            for (int i = 0; i < kNewWindowsNum; i += 1)
            {
                if (mScottPlotDynamicData.mOpenInNewWindowFrm[i] != null)
                {
                    // A slot whose viewer is no longer visible, as after the user closes it, is
                    // disposed and freed for reuse.
                    if (!mScottPlotDynamicData.mOpenInNewWindowFrm[i].Visible)
                    {
                        mScottPlotDynamicData.mOpenInNewWindowFrm[i].Close();
                        mScottPlotDynamicData.mOpenInNewWindowFrm[i].Dispose();
                        mScottPlotDynamicData.mOpenInNewWindowFrm[i] = null;
                    }
                }
                if (mScottPlotDynamicData.mOpenInNewWindowFrm[i] == null)
                {
                    mScottPlotDynamicData.mOpenInNewWindowFrm[i] = new FormsPlotViewer(mFormsPlotDynamic.Plot);
                    mScottPlotDynamicData.mOpenInNewWindowFrm[i].Show();
                    // Only one window opens per click, so the scan stops at the first free slot.
                    break;
                }
                // Reached only when every slot, including the last, holds a visible viewer, so no
                // window opens and the user is warned.
                if (i == kNewWindowsNum - 1)
                {
                    MessageBox.Show("您开启窗口过多", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

        }

        // 绘图对象编辑器
        private void rightClickMenuPlotObjectEditor_Click(object sender, EventArgs e)
        {
            // One editor is created on first use and kept; later clicks reopen the same instance
            // modally.
            if (mScottPlotDynamicData.mPlotObjectEditorFrm[0] == null)
            {
                mScottPlotDynamicData.mPlotObjectEditorFrm[0] = new PlotObjectEditor(mFormsPlotDynamic);
                mScottPlotDynamicData.mPlotObjectEditorFrm[0].ShowDialog();
            }
            else
            {
                mScottPlotDynamicData.mPlotObjectEditorFrm[0].ShowDialog();
            }

        }
        #endregion

        #region 基本设置

        /// <summary>
        /// Reapplies the stored style, palette, title, axis labels and dashed grids;
        /// createSignalConst calls it after clearing the plot, so these settings follow the values
        /// recorded by setPlotData.
        /// </summary>
        public void initializePlot()
        {
            mFormsPlotDynamic.Plot.Style(TGetType.getStyle(mScottPlotDynamicData.mStyle));
            mFormsPlotDynamic.Plot.Palette = TGetType.getPalette(mScottPlotDynamicData.mPalette);
            // 标题的初始化
            mFormsPlotDynamic.Plot.XAxis2.Label(mScottPlotDynamicData.mTitle);
            mFormsPlotDynamic.Plot.XLabel(mScottPlotDynamicData.mXLabel);
            mFormsPlotDynamic.Plot.YLabel(mScottPlotDynamicData.mYLabel);
            // 网格线的初始化
            mFormsPlotDynamic.Plot.XAxis.MajorGrid(true, color: Color.FromArgb(80, Color.Gray), lineStyle: LineStyle.Dash);
            mFormsPlotDynamic.Plot.YAxis.MajorGrid(true, color: Color.FromArgb(80, Color.Gray), lineStyle: LineStyle.Dash);
            mFormsPlotDynamic.Plot.XAxis.MinorGrid(true, color: Color.FromArgb(40, Color.Gray), lineStyle: LineStyle.Dash);
            mFormsPlotDynamic.Plot.YAxis.MinorGrid(true, color: Color.FromArgb(40, Color.Gray), lineStyle: LineStyle.Dash);
        }


        /// <summary>
        /// Resets interaction state before a rebuild. It disables channel toggling and the cursor
        /// flag, disposes the previous legend bitmap before a new one is assigned, starts fresh
        /// viewer and editor slots, and clears the selected channel.
        /// </summary>
        private void initializeTPlot() // 初始化一些 TPlotParameters结构体中的参数
        {
            mScottPlotDynamicData.mChannelsVisable = false;
            mScottPlotDynamicData.mMouseMoveEnabled = false;
            // bitmap的dispose方法
            if (mPbLegend.Image != null)
            {
                mPbLegend.Image.Dispose();
            }
            mScottPlotDynamicData.mOpenInNewWindowFrm = new FormsPlotViewer[kNewWindowsNum];
            mScottPlotDynamicData.mPlotObjectEditorFrm = new PlotObjectEditor[1];
            mScottPlotDynamicData.mLastHighlightedindex = -1;
            mScottPlotDynamicData.mChannelIdx = -1;
        }
        // mFormsPlot区域 - 选择离鼠标最近的通道
        private void leftMouseClick(object sender, MouseEventArgs e)
        {
            // A missing legend image means createSignalConst has not built the channels yet, so
            // there is nothing to select.
            if (mPbLegend.Image == null)
            {
                return;
            }
            int nearestIndex = -1;
            // Sentinel far above any accepted error, so the first visible channel replaces it; if
            // no channel is visible it stays, and no channel is selected.
            double minDistance = 100000d;
            // MouseClick事件--找到离鼠标最近一点，最近一点设置为ChannelIdx
            for (int i = 0; i < mScottPlotDynamicData.mSignalConstPlots.Count; i++)
            {
                if (mScottPlotDynamicData.mSignalConstPlots[i].IsVisible)
                {
                    // 获取鼠标点击的位置
                    var (mouseCoordX, mouseCoordY) = mFormsPlotDynamic.GetMouseCoordinates();
                    double x = mouseCoordX;
                    // 找到最近的点
                    var (pointX, pointY, _) = mScottPlotDynamicData.mSignalConstPlots[i].GetPointNearestX(x);
                    // 获取Y轴的值域范围
                    double yAxisRange = mFormsPlotDynamic.Plot.YAxis.Dims.Max - mFormsPlotDynamic.Plot.YAxis.Dims.Min;
                    // 计算误差百分比 - point与mouseCoord
                    double y = mouseCoordY;
                    // The vertical gap is divided by the visible Y span, so the 3 % test below
                    // holds at any zoom level. For example, a Y axis from -10 to 10 (span 20), a
                    // point at 2.4 and a click at 2.0 give 0.4 / 20 = 0.02, which selects the
                    // channel.
                    double errorPercentage = Math.Abs(pointY - y) / yAxisRange;

                    if (errorPercentage < minDistance)
                    {
                        minDistance = errorPercentage;
                        nearestIndex = i;
                    }
                }
            }
            // 误差足够小
            if (minDistance < 0.03)
            {
                // 如果误差足够小，获取通道ID
                mScottPlotDynamicData.mChannelIdx = nearestIndex;
            }
        }
        // 选择通道
        private void pbLegendMouseClick(object sender, MouseEventArgs e)
        {
            // pbLegend区域
            int nChannel = 0;
            nChannel = mScottPlotDynamicData.mSignalConstPlots.Count;
            if (nChannel == 0)
            {
                MessageBox.Show("请保证输入的数据集中有数据", "报错", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Legend rows are taken as equal in height. For example, a 120 px image with 4
            // channels gives 30 px rows, and a click at Y 75 gives floor(75 / 30) = 2, the third
            // channel.
            double mmHeight = (double)mPbLegend.Image.Height / (double)nChannel;
            int channelIdx = (int)Math.Floor((double)e.Y / mmHeight);
            // Clicks beyond the image height map past the last channel and are ignored.
            if (channelIdx < 0 || channelIdx >= nChannel)
            {
                return;
            }
            mScottPlotDynamicData.mChannelIdx = channelIdx;
            // The plot's own legend stays hidden because the picture box shows the legend instead.
            mFormsPlotDynamic.Plot.Legend().IsVisible = false;
            // Visibility toggles only after hideAndShowChannels(true); otherwise the click only
            // selects the channel for the cursor.
            if (mScottPlotDynamicData.mChannelsVisable)
            {
                mScottPlotDynamicData.mSignalConstPlots[mScottPlotDynamicData.mChannelIdx].IsVisible = !mScottPlotDynamicData.mSignalConstPlots[mScottPlotDynamicData.mChannelIdx].IsVisible;
            }
            mFormsPlotDynamic.Refresh();
        }
        // setPlotData
        public void setPlotData(List<string> aLabel, int aSampleRate, int aRetentionTime, int aWindowsTime, int aRefreshCountdown, List<string> aChannelName,// 前面的是必须参数，没有默认值，添加通道的方法
            string aPaletteString = "Category20", string aStyleString = "Default", Color aMarkerAndCrosshairColor = default,
            float aMarkerSize = 10, MarkerShape aMarkerShape = MarkerShape.none) // 后面是可选参数，有默认值
        {
            // Resolved first so the fallbacks below can test for null; getPalette and getStyle are
            // called again when the values are applied.
            IPalette paletteSample = TGetType.getPalette(aPaletteString);
            ScottPlot.Styles.IStyle style = TGetType.getStyle(aStyleString);
            // label
            mScottPlotDynamicData.mTitle = aLabel[0];
            mScottPlotDynamicData.mXLabel = aLabel[1];
            mScottPlotDynamicData.mYLabel = aLabel[2];
            mFormsPlotDynamic.Plot.XAxis2.Label(mScottPlotDynamicData.mTitle);
            mFormsPlotDynamic.Plot.XLabel(mScottPlotDynamicData.mXLabel);
            mFormsPlotDynamic.Plot.YLabel(mScottPlotDynamicData.mYLabel);
            // 指定一系列数据
            mScottPlotDynamicData.mSampleRate = aSampleRate;
            mScottPlotDynamicData.mRetentionTime = aRetentionTime;
            mScottPlotDynamicData.mWindowsTime = aWindowsTime;
            mScottPlotDynamicData.mRefreshCountdown = aRefreshCountdown;
            mScottPlotDynamicData.mChannelNames = aChannelName;
            // 最大点数
            if (aRetentionTime < 60)
            {
                mScottPlotDynamicData.mMaxNum = 60 * aSampleRate;
            }
            else
            {
                mScottPlotDynamicData.mMaxNum = aRetentionTime * aSampleRate;
            }
            // 清空之前的数据
            mScottPlotDynamicData.mSignalConstY.Clear();
            mScottPlotDynamicData.mPointNum.Clear();
            mScottPlotDynamicData.mSignalConstPlots.Clear();
            if (aChannelName == null || aChannelName.Count == 0)
            {
                MessageBox.Show("请输入正确的通道名", "报错", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            for (int i = 0; i < aChannelName.Count; i += 1)
            {
                // Twice the retention span, so newer data fit before WindowSwitch shifts; for
                // example, mMaxNum 6000 gives 12000 slots.
                mScottPlotDynamicData.mSignalConstY.Add(new double[2 * mScottPlotDynamicData.mMaxNum]);
                mScottPlotDynamicData.mPointNum.Add(0);
                // Placeholders keep mSignalConstPlots indexable per channel until
                // createSignalConst replaces them with plottables bound to the buffers.
                mScottPlotDynamicData.mSignalConstPlots.Add(new SignalPlotConst<double>());
            }
            // 数据的初始化
            if (style != null) { mScottPlotDynamicData.mStyle = aStyleString; mFormsPlotDynamic.Plot.Style(TGetType.getStyle(mScottPlotDynamicData.mStyle)); }
            else { mScottPlotDynamicData.mStyle = "Default"; mFormsPlotDynamic.Plot.Style(TGetType.getStyle(mScottPlotDynamicData.mStyle)); }
            if (paletteSample != null) { mScottPlotDynamicData.mPalette = aPaletteString; mFormsPlotDynamic.Plot.Palette = TGetType.getPalette(mScottPlotDynamicData.mPalette); }
            else { if (aChannelName.Count > kNewWindowsNum) { mScottPlotDynamicData.mPalette = "Category20"; } else { mScottPlotDynamicData.mPalette = "Category10"; } mFormsPlotDynamic.Plot.Palette = TGetType.getPalette(mScottPlotDynamicData.mPalette); }
            // 游标颜色
            if (aMarkerAndCrosshairColor != default) { mScottPlotDynamicData.mMarker.Color = aMarkerAndCrosshairColor; mScottPlotDynamicData.mCrosshair.Color = aMarkerAndCrosshairColor; }
            else { mScottPlotDynamicData.mMarker.Color = Color.Red; mScottPlotDynamicData.mCrosshair.Color = Color.Red; }
            if (aMarkerShape != MarkerShape.none) { mScottPlotDynamicData.mMarker.MarkerShape = aMarkerShape; }
            else { mScottPlotDynamicData.mMarker.MarkerShape = MarkerShape.openCircle; }
            mScottPlotDynamicData.mMarker.MarkerSize = aMarkerSize;
            // The cursor stays hidden until openOrCloseMouseMove enables it while a channel is
            // selected.
            mScottPlotDynamicData.mMarker.IsVisible = false;
            mScottPlotDynamicData.mCrosshair.IsVisible = false;
            panelScottPlot.Controls.Add(mFormsPlotDynamic);
            mFormsPlotDynamic.Refresh();
        }

        /// <summary>
        /// 创建Signal Plot。
        /// </summary>
        public void createSignalConst()
        {
            // 清空Plot的当前状态
            if (mScottPlotDynamicData.mSignalConstPlots.Count == 0)
            {
                // setPlotData must first have run with at least one channel name.
                MessageBox.Show("请先设置基本参数", "报错", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Clearing removes every plottable, including the old signals, marker and crosshair,
            // so the cursor objects are created and stored again below.
            mFormsPlotDynamic.Plot.Clear();
            // Tick labels use three decimals until the first WindowSwitch replaces the formatter
            // with TickLabels.
            mFormsPlotDynamic.Plot.XAxis.TickLabelFormat(x => x.ToString("N3"));
            mScottPlotDynamicData.mWindowsSwitchNum = 0;
            // 初始化相关的参数
            initializePlot();
            // Must run before the legend bitmap below is assigned, because it disposes the current
            // image.
            initializeTPlot();
            mScottPlotDynamicData.mMarker = mFormsPlotDynamic.Plot.AddPoint(0, 0);
            mScottPlotDynamicData.mCrosshair = mFormsPlotDynamic.Plot.AddCrosshair(0, 0);
            mScottPlotDynamicData.mMarker.IsVisible = false;
            mScottPlotDynamicData.mCrosshair.IsVisible = false;
            // 添加每个通道拥有的数据
            for (int i = 0; i < mScottPlotDynamicData.mChannelNames.Count; i++)
            {
                // Each signal is bound to its channel's preallocated buffer with the sample rate
                // as samples per X unit, so X is in seconds; the colour comes from the palette.
                mScottPlotDynamicData.mSignalConstPlots[i] = mFormsPlotDynamic.Plot.AddSignalConst(mScottPlotDynamicData.mSignalConstY[i],
                    mScottPlotDynamicData.mSampleRate, color: null, label: mScottPlotDynamicData.mChannelNames[i]);
                mScottPlotDynamicData.mSignalConstPlots[i].LineWidth = 2;
                mScottPlotDynamicData.mSignalConstPlots[i].MarkerSize = 0;
                // MaxRenderIndex 0 draws only the first sample until UpdateData advances it as
                // data arrive.
                mScottPlotDynamicData.mSignalConstPlots[i].MaxRenderIndex = 0; // 一开始指定的最大渲染指数
            }
            mFormsPlotDynamic.Plot.AxisAutoY();
            Legend sampleLegend = mFormsPlotDynamic.Plot.Legend();
            sampleLegend.IsVisible = false;
            mFormsPlotDynamic.Refresh(); // 保证全局只有一个Plot,所有的参数设置最终会归到Plot上
            // The legend is captured once as a bitmap with one row per channel, and
            // pbLegendMouseClick maps clicks on those rows back to channels.
            mPbLegend.Image = sampleLegend.GetBitmap(); // 获取当前的legend位图，并设置pictureBox
            panelmPbLegend.Controls.Add(mPbLegend);
        }
        #endregion

        #region 一些特殊的需求成员方法
        // 清空IScottplot已经添加过的事件 - 主要是自带的DoubleClick，观察后发现保存的有一个函数和按键类型的变量在 EventHandlerList类的finds变量中
        // 根据参数（在控件中要查找的事件成员变量的名字）来查找事件列表，然后再清除事件列表中的事件
        private void clearEvents(object aObj, string aEventType)
        {
            var type = aObj.GetType();
            // Reads the control's non-public Events list, where WinForms stores handlers keyed by
            // static objects.
            var eventList = (EventHandlerList)type.GetProperty("Events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(aObj, null);
            // The key is a static non-public field on Control named by aEventType; if no such
            // field exists, nothing is removed.
            var eventFields = typeof(Control).GetField(aEventType, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (eventFields == null) return; // 是为了排除函数，函数是无法添加的
            Delegate dele = eventList[eventFields.GetValue(aObj)]; // 获得每一个具体的委托
            if (dele != null)
            {
                // Every delegate in the invocation list is removed under the same key, which
                // clears all subscribers of that event.
                foreach (Delegate del in dele.GetInvocationList()) // 获取dele中所有已订阅的事件
                {
                    eventList.RemoveHandler(eventFields.GetValue(null), del);
                }
            }
        }
        #endregion

        #region 自反馈游标功能
        /// <summary>
        /// Subscribes or unsubscribes mouseMove, guarded by mMouseMoveEnabled so repeated calls
        /// never add the handler twice. It then shows the cursor only while tracking is enabled and
        /// a channel is selected.
        /// </summary>
        public void openOrCloseMouseMove(bool aOpenOrClose)
        {
            if (aOpenOrClose)
            {
                if (!mScottPlotDynamicData.mMouseMoveEnabled)
                {
                    this.mFormsPlotDynamic.MouseMove += mouseMove;
                    mScottPlotDynamicData.mMouseMoveEnabled = true;
                }
            }
            else
            {
                if (mScottPlotDynamicData.mMouseMoveEnabled)
                {
                    this.mFormsPlotDynamic.MouseMove -= mouseMove;
                    mScottPlotDynamicData.mMouseMoveEnabled = false;
                }
            }
            if (mScottPlotDynamicData.mMouseMoveEnabled && mScottPlotDynamicData.mChannelIdx != -1)
            {
                mScottPlotDynamicData.mCrosshair.IsVisible = true;
                mScottPlotDynamicData.mMarker.IsVisible = true;
            }
            else
            {
                mScottPlotDynamicData.mCrosshair.IsVisible = false;
                mScottPlotDynamicData.mMarker.IsVisible = false;
            }
            mFormsPlotDynamic.Refresh();
        }
        private void mouseMove(object sender, MouseEventArgs e)
        {
            double pointX = -1;
            double pointY = -1;
            int pointIndex = -1;
            // 获取鼠标位置
            var (mouseCoordX, _) = mFormsPlotDynamic.GetMouseCoordinates();

            double xAxisScale = mFormsPlotDynamic.Plot.XAxis.Dims.PxPerUnit;
            double yAxisScale = mFormsPlotDynamic.Plot.YAxis.Dims.PxPerUnit;
            double scaleProportion = xAxisScale / yAxisScale; // px/px = 1
            // With no channel selected, pointIndex stays -1, and the cursor does not move.
            if (mScottPlotDynamicData.mChannelIdx != -1)
            {
                (pointX, pointY, pointIndex) = mScottPlotDynamicData.mSignalConstPlots[mScottPlotDynamicData.mChannelIdx].GetPointNearestX(mouseCoordX);
                // The marker and crosshair follow the visibility of the selected channel, so a
                // hidden channel shows no cursor.
                mScottPlotDynamicData.mMarker.IsVisible = mScottPlotDynamicData.mSignalConstPlots[mScottPlotDynamicData.mChannelIdx].IsVisible;
                mScottPlotDynamicData.mCrosshair.IsVisible = mScottPlotDynamicData.mSignalConstPlots[mScottPlotDynamicData.mChannelIdx].IsVisible;
            }
            mScottPlotDynamicData.mMarker.YAxisIndex = 0;
            mScottPlotDynamicData.mCrosshair.YAxisIndex = 0;

            // Redraws only when the nearest sample changes, and then at low quality, which keeps
            // mouse movement cheap; moving within one sample's width leaves the picture unchanged.
            if (mScottPlotDynamicData.mLastHighlightedindex != pointIndex) // 每更新一次，就更新 mLastHighlightedindex（上一个高亮点）的值
            {
                mScottPlotDynamicData.mCrosshair.X = pointX;
                mScottPlotDynamicData.mCrosshair.Y = pointY;
                mScottPlotDynamicData.mMarker.X = pointX;
                mScottPlotDynamicData.mMarker.Y = pointY;
                mScottPlotDynamicData.mLastHighlightedindex = pointIndex;
                if (mFormsPlotDynamic != null)
                {
                    mFormsPlotDynamic.Refresh(lowQuality: true);
                }
            }
        }
        #endregion

        /// <summary>
        /// Only records the flag that lets legend clicks toggle channel visibility; this call hides
        /// no channel itself.
        /// </summary>
        public void hideAndShowChannels(bool aOpenOrClose)
        {
            mScottPlotDynamicData.mChannelsVisable = aOpenOrClose;
            mFormsPlotDynamic.Refresh();
        }
        // 添加自定义右键菜单
        public void addCustomMenuItem(string aFunctionName, EventHandler aOnClick)
        {
            // Appended after the four built-in menu items.
            mScottPlotDynamicData.mcustomMenu.Items.Add(new ToolStripMenuItem(aFunctionName, null, aOnClick));
        }

        // 以通道为核心，将xy值对进行传送，以拿取来自不同通道的数据，更新Plot状态
        public void UpdateData(List<TPointTransmission> ChannelDatas)
        {
            // 获取Plot实时更新的数据
            mScottPlotDynamicData.mChannelDatas.AddRange(ChannelDatas);
            // CDSize counts unprocessed entries. The loop runs while at least one full batch of
            // one entry per channel is queued; for example, 3 channels and 7 queued entries give
            // two batches, with one entry left for the next call.
            int CDSize = mScottPlotDynamicData.mChannelDatas.Count;
            // 通道类型的数据的分布是随机的（数据更新速度会导致数据会交叉），但是始终按照一定的内部逻辑进行分布
            while (mScottPlotDynamicData.mChannelNames.Count > 0 && CDSize >= mScottPlotDynamicData.mChannelNames.Count) // 遍历数据集mChannelDatas
            {
                // Handles the first N queued entries, N being the channel count; each entry is
                // routed by its own ID, so they need not arrive in channel order.
                for (int j = 0; j < mScottPlotDynamicData.mChannelNames.Count; j += 1)
                {
                    // IDs from N upward wrap by modulo; for example, ID 5 with 4 channels writes
                    // to channel 1.
                    int channelId = mScottPlotDynamicData.mChannelDatas[j].mChannelID % mScottPlotDynamicData.mChannelNames.Count;
                    double[] y = mScottPlotDynamicData.mChannelDatas[j].mYVector;
                    // Shifts when channel 0's write position leaves fewer than y.Length + 1 free
                    // slots. For example, with mMaxNum 6000 (12000 slots) and 100-sample chunks,
                    // the shift happens once mPointNum[0] exceeds 11899. The test uses channel 0's
                    // count for every channel.
                    if (mScottPlotDynamicData.mPointNum[0] > 2 * mScottPlotDynamicData.mMaxNum - y.Length - 1)
                    {
                        WindowSwitch(); // 自动翻页
                    }
                    // Writes the chunk into the buffer starting at this channel's current count;
                    // the next line advances the count by the chunk length.
                    mScottPlotDynamicData.mSignalConstPlots[channelId].Update(mScottPlotDynamicData.mPointNum[channelId], y);
                    mScottPlotDynamicData.mPointNum[channelId] += y.Length;
                    // Only the last entry of each batch adds to the refresh counter, so the
                    // counter grows by one chunk per batch rather than one per entry.
                    if (j == mScottPlotDynamicData.mChannelNames.Count - 1) { mScottPlotDynamicData.mRefreshCount += y.Length; }
                    // MinRenderIndex 变换 && MaxRenderIndex 变换 --指定Plot显示的数据范围，因为会存在翻页，因此范围会逐渐增大（2*mMaxNum-y.Length）
                    if ((mScottPlotDynamicData.mPointNum[channelId] - mScottPlotDynamicData.mSampleRate * mScottPlotDynamicData.mRetentionTime) >= 0) // 指定了从Index为0开始取数据，因此会自动抛弃index小于0的数据
                    {
                        // Once a full retention span is buffered, only the latest rate * retention
                        // samples are rendered; for example, rate 100, retention 30 and count 4500
                        // render indices 1500 to 4499.
                        mScottPlotDynamicData.mSignalConstPlots[channelId].MinRenderIndex = mScottPlotDynamicData.mPointNum[channelId] - mScottPlotDynamicData.mSampleRate * mScottPlotDynamicData.mRetentionTime;
                        mScottPlotDynamicData.mMinRenderIndex = mScottPlotDynamicData.mSignalConstPlots[channelId].MinRenderIndex;
                        mScottPlotDynamicData.mSignalConstPlots[channelId].MaxRenderIndex = mScottPlotDynamicData.mPointNum[channelId] - 1;
                        mScottPlotDynamicData.mMaxRenderIndex = mScottPlotDynamicData.mSignalConstPlots[channelId].MaxRenderIndex;
                    }
                    else if ((mScottPlotDynamicData.mPointNum[channelId] - 1) >= 0)
                    {
                        // Before that point, everything written so far is rendered from index 0.
                        mScottPlotDynamicData.mSignalConstPlots[channelId].MaxRenderIndex = mScottPlotDynamicData.mPointNum[channelId] - 1;
                        mScottPlotDynamicData.mMinRenderIndex = 0;
                        mScottPlotDynamicData.mMaxRenderIndex = mScottPlotDynamicData.mSignalConstPlots[channelId].MaxRenderIndex;
                    }
                    //  在滑动窗口之前，应该先自动判断窗口范围,指定XAxis的显示数据范围
                    if (mScottPlotDynamicData.mPointNum[channelId] - mScottPlotDynamicData.mSampleRate * mScottPlotDynamicData.mWindowsTime >= 0)
                    {
                        // The X axis shows the last rate * windowsTime samples in seconds; for
                        // example, rate 100, windowsTime 10 and count 2500 give 15.00 to 24.99.
                        mFormsPlotDynamic.Plot.SetAxisLimitsX
                            ((double)(mScottPlotDynamicData.mPointNum[channelId] - mScottPlotDynamicData.mSampleRate * mScottPlotDynamicData.mWindowsTime) / (double)mScottPlotDynamicData.mSampleRate,
                            (double)(mScottPlotDynamicData.mPointNum[channelId] - 1) / (double)mScottPlotDynamicData.mSampleRate);
                    }
                    else if ((mScottPlotDynamicData.mPointNum[channelId] - 1) >= 0)
                    {
                        // With less than one window of data, the axis starts at 0 and ends at the
                        // newest sample.
                        mFormsPlotDynamic.Plot.SetAxisLimitsX
                            (0,
                            (double)(mScottPlotDynamicData.mPointNum[channelId] - 1) / (double)mScottPlotDynamicData.mSampleRate);

                    }
                    CDSize--;

                }
                // Drops the batch just written, so the next pass of the loop starts at the
                // following batch.
                mScottPlotDynamicData.mChannelDatas.RemoveRange(0, mScottPlotDynamicData.mChannelNames.Count);
            }
        }
        /// <summary>
        /// Rescales Y and redraws only after mRefreshCount reaches mRefreshCountdown samples, then
        /// restarts the count, so rendering is paced by data volume.
        /// </summary>
        private void _TimePlotRefresh_Tick(object sender, EventArgs e)
        {
            if (mScottPlotDynamicData.mRefreshCount >= mScottPlotDynamicData.mRefreshCountdown)
            {
                mFormsPlotDynamic.Plot.AxisAutoY();
                mFormsPlotDynamic.Refresh();
                mScottPlotDynamicData.mRefreshCount = 0;
            }
        }
        /// <summary>
        /// Moves the newer half of every channel's buffer to the front and zero-fills the back
        /// half. For example, with mMaxNum 6000, values at 6000 to 11999 move to 0 to 5999, and
        /// each count drops by 6000, say from 11900 to 5900.
        /// </summary>
        private void WindowSwitch()  //自动位移
        {
            //数据的滚动更新--窗口切换
            mScottPlotDynamicData.mWindowsSwitchNum += 1;
            List<double>[] DiagramData = new List<double>[mScottPlotDynamicData.mChannelNames.Count];
            for (int i = 0; i < mScottPlotDynamicData.mChannelNames.Count; i += 1)
            {
                DiagramData[i] = new List<double>();
            }
            for (int j = 0; j < mScottPlotDynamicData.mChannelNames.Count; j += 1)
            {
                // Copies the plot's current Ys, drops the oldest mMaxNum values and pads with
                // mMaxNum zeros, keeping the length at 2 * mMaxNum before rewriting from index 0.
                DiagramData[j].AddRange(mScottPlotDynamicData.mSignalConstPlots[j].Ys);
                DiagramData[j].RemoveRange(0, mScottPlotDynamicData.mMaxNum);
                double[] subY1 = new double[mScottPlotDynamicData.mMaxNum];
                DiagramData[j].AddRange(subY1);
                mScottPlotDynamicData.mSignalConstPlots[j].Update(0, DiagramData[j].ToArray());
            }
            for (int j = 0; j < mScottPlotDynamicData.mChannelNames.Count; j += 1) { mScottPlotDynamicData.mPointNum[j] -= (int)mScottPlotDynamicData.mMaxNum; }
            // Switches the labels to TickLabels, which adds back the time removed by all shifts so
            // far.
            mFormsPlotDynamic.Plot.XAxis.TickLabelFormat(TickLabels);
        }
        // 补偿实际上的窗口切换
        public string TickLabels(double x)
        {
            // Each shift removed mMaxNum / sampleRate seconds; for example, after one shift with
            // mMaxNum 6000 at 100 samples/s, axis position 59 is labelled 119.
            return (x + mScottPlotDynamicData.mWindowsSwitchNum * ((double)mScottPlotDynamicData.mMaxNum / (double)mScottPlotDynamicData.mSampleRate)).ToString();
        }
    }
}
