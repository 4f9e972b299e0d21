/*
 * Wraps a ScottPlot FormsPlot in a WinForms user control that draws scatter, signal, const-signal
 * or signal-XY charts from per-channel arrays, keeping all run-time state in one TPlotParameters
 * object. Callers first run setPlotData, which sets labels, style, palette, marker look and value
 * caps and places the plot in its panel, and then a create method. Each create method clears the
 * plot, resets the state, adds one plottable per channel and renders the legend into a separate
 * picture box. Clicks on that box or near a curve select a channel, a custom right-click menu
 * replaces ScottPlot's, and a drag handler samples every channel at a vertical line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ScottPlot;
using ScottPlot.Plottable;
using ScottPlot.Renderable;

// nuget:ScottPlot

namespace CyvoZo
{
    /// <summary>
    /// A non-null legend image marks a finished build. initializeTPlot clears it and each create
    /// method sets it as its last step. Both click handlers return early while it is null, so they
    /// never index plottable arrays from a build that stopped part way.
    /// </summary>
    public class TFrmScottPlotStatic : UserControl
    {
        /// <summary>
        /// Public so callers can reach the ScottPlot control directly; it is created in the
        /// constructor but is only placed into panelScottPlot by setPlotData.
        /// </summary>
        public ScottPlot.FormsPlot mFormsPlotStatic;
        /// <summary>
        /// Shows the legend as a bitmap in place of the plot's built-in legend; its click handler
        /// maps the click height to a channel index.
        /// </summary>
        public PictureBox mPbLegend;
        /// <summary>
        /// Helper whose refreshMarkAndCrosshair is called with this control after a click, while
        /// mouse-move tracking is on.
        /// </summary>
        private TScottPlotFunction function;
        private const float kShownMaxNum = 3.402823363e+38F;
        /// <summary>
        /// Size of the pool of extra viewer windows, and also the channel count above which the
        /// create methods switch the palette to Category20.
        /// </summary>
        private const int kNewWindowsNum = 10;

        /// <summary>
        /// Designer container; Dispose releases it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelScottPlot;
        private System.Windows.Forms.Panel panelmPbLegend;
        /// <summary>
        /// Bottom label that shows the cursor position in axis units.
        /// </summary>
        private System.Windows.Forms.Label lblMouseLoc;

        /// <summary>
        /// Single shared state object, read and written by every handler here and reachable by the
        /// helper through this control.
        /// </summary>
        public TPlotParameters mScottPlotStaticData;
        /// <summary>
        /// Plain state holder with only public fields. The constructor fills it, initializeTPlot
        /// resets it before each chart, and setPlotData and the create methods set it again.
        /// </summary>
        public class TPlotParameters
        {
            public string mStyle;
            public string mXLabel;
            public string mYLabel;
            public string mTitle;
            public string mPalette;

            /// <summary>
            /// initializeTPlot clears these flags for each new chart. mIsOpenAxis switches the
            /// click hit test to per-channel Y axes, and mMouseMoveEnabled makes clicks refresh the
            /// marker and crosshair.
            /// </summary>
            public bool mAxisLinked;
            public bool mYAxisAuto;
            public bool mXAxisAuto;
            /// <summary>
            /// Chooses which of the four plottable arrays below the click and drag handlers read;
            /// each create method sets it only after its plottables exist.
            /// </summary>
            public TPlotCategory mPlotCategory;

            //散点图
            public List<string> mChannelNames;
            //横坐标转换函数
            public Func<double, double> mXTickFunc;
            /// <summary>
            /// Formats the mouse X for the status label, but it is only called when mXTickFunc is
            /// non-null.
            /// </summary>
            public Func<double, string> mXLabelFunc;
            /// <summary>
            /// Applied to a dragged vertical line's X before it is stored in TVLine.mX; when null,
            /// the raw axis value is stored.
            /// </summary>
            public Func<double, double> mXLabelFuncVLine;

            //纵坐标转换函数
            public Func<double, double> mYTickFunc;
            public Func<double, string> mYLabelFunc;
            /// <summary>
            /// Applied to each sampled Y before it goes into TVLine.mY; when null, the raw values
            /// are stored.
            /// </summary>
            public Func<double, double> mYLabelFuncVLine;

            //Scatter    
            public List<double[]> mScatterX;
            public List<double[]> mScatterY;
            /// <summary>
            /// One scatter plottable per channel in input order, so index i lines up with
            /// mChannelNames[i] and with mAxis[i] in the click hit test.
            /// </summary>
            public ScatterPlot[] mScatterPlots;
            //Scatter波形个数
            public double mXMaxNum;
            public double mYMaxNum;
            //是否全是假值
            public List<bool> mIsAllNan;

            //Signal
            public List<double[]> mSignalY;
            /// <summary>
            /// One sample rate per channel, shared by the Signal and SignalConst builds, which also
            /// share mSignalY.
            /// </summary>
            public int[] mSampleRate;
            public SignalPlot[] mSignalPlots;

            //SignalConst
            public SignalPlotConst<double>[] mSignalConstPlots;

            //SignalXY
            public List<double[]> mSignalXYX;
            public List<double[]> mSignalXYY;
            public SignalPlotXY[] mSignalXYPlots;

            //中心点与十字准线
            public MarkerPlot mMarker;
            /// <summary>
            /// Set to -1 before each marker and crosshair refresh started by a click, and on every
            /// new chart.
            /// </summary>
            public int mLastHighlightedindex;
            public bool mMouseMoveEnabled;
            public Crosshair mCrosshair;

            //通道开关
            public int mChannelIdx;
            /// <summary>
            /// When true, a legend click also flips the visibility of the clicked channel; when
            /// false, the click only selects it.
            /// </summary>
            public bool mChannelsVisable;

            //自定义图例
            public List<Axis> mAxis;
            public bool mIsOpenAxis;

            //自定义标线
            public List<HLine> mHLines;
            /// <summary>
            /// Draggable vertical lines; Function_Dragged finds the dragged one with Equals and
            /// fills its mX and mY.
            /// </summary>
            public List<TScottPlotFunction.TVLine> mVLines;
            /// <summary>
            /// Index in mVLines of the line most recently dragged.
            /// </summary>
            public int mVLineId;

            //自定义窗口
            public ContextMenuStrip mcustomMenu;
            /// <summary>
            /// Fixed pool of kNewWindowsNum viewer slots; a slot that is null, or whose window is
            /// hidden, can be reused.
            /// </summary>
            public FormsPlotViewer[] mOpenInNewWindowFrm;
            /// <summary>
            /// One-slot array holding a single editor that is created on first use and then
            /// reopened.
            /// </summary>
            public PlotObjectEditor[] mPlotObjectEditorFrm;
        }

        /// <summary>
        /// The state object, plot control, legend box and helper must exist before
        /// InitializeComponent builds the panels. After that come the defaults, event wiring, grid
        /// styling and the context menu.
        /// </summary>
        public TFrmScottPlotStatic()
        {
            mScottPlotStaticData = new TPlotParameters();
            mFormsPlotStatic = new ScottPlot.FormsPlot();
            mPbLegend = new PictureBox();
            function = new TScottPlotFunction();
            InitializeComponent();

            mScottPlotStaticData.mPlotCategory = TPlotCategory.eScatter;
            mScottPlotStaticData.mChannelNames = new List<string>();
            mScottPlotStaticData.mCrosshair = new Crosshair();
            mScottPlotStaticData.mMarker = new MarkerPlot();

            mScottPlotStaticData.mIsAllNan = new List<bool>();

            mScottPlotStaticData.mAxis = new List<Axis>();
            mScottPlotStaticData.mHLines = new List<HLine>();
            mScottPlotStaticData.mVLines = new List<TScottPlotFunction.TVLine>();
            // Both slot arrays start empty; initializeTPlot later replaces both arrays, so windows
            // already open are no longer referenced from here.
            mScottPlotStaticData.mOpenInNewWindowFrm = new FormsPlotViewer[kNewWindowsNum];
            mScottPlotStaticData.mPlotObjectEditorFrm = new PlotObjectEditor[1];

            mScottPlotStaticData.mXLabelFunc = null;
            mScottPlotStaticData.mXTickFunc = null;
            mScottPlotStaticData.mXLabelFuncVLine = null;
            mScottPlotStaticData.mYLabelFunc = null;
            mScottPlotStaticData.mYTickFunc = null;
            mScottPlotStaticData.mYLabelFuncVLine = null;
            // -1 marks that no channel is selected and no point is highlighted.
            mScottPlotStaticData.mChannelIdx = -1;
            mScottPlotStaticData.mLastHighlightedindex = -1;

            // The caps start at the largest allowed value, so scatter input keeps every finite
            // value until setPlotData lowers them.
            mScottPlotStaticData.mXMaxNum = 3.402823363e+38F;
            mScottPlotStaticData.mYMaxNum = 3.402823363e+38F;

            // Swaps ScottPlot's default right-click handler for one that shows the
            // ContextMenuStrip built below.
            mFormsPlotStatic.RightClicked -= new EventHandler(mFormsPlotStatic.DefaultRightClickEvent);//注销默认菜单项
            mFormsPlotStatic.RightClicked += new EventHandler(CustomRightClickEvent);//订阅新菜单项

            mScottPlotStaticData.mcustomMenu = new ContextMenuStrip();

            // The plot control fills its parent once setPlotData adds it to panelScottPlot.
            mFormsPlotStatic.AutoSize = true;//自动缩放
            mFormsPlotStatic.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mFormsPlotStatic.Dock = DockStyle.Fill;
            mFormsPlotStatic.Location = new Point(1, 1);
            mFormsPlotStatic.Margin = new Padding(3, 2, 3, 2);
            mFormsPlotStatic.Name = "mFormsPlotStatic";
            mFormsPlotStatic.TabIndex = 0;

            mPbLegend.Name = "mPbLegend";
            mPbLegend.SizeMode = PictureBoxSizeMode.AutoSize;
            mPbLegend.TabIndex = 1;
            mPbLegend.TabStop = false;
            mPbLegend.Dock = DockStyle.Fill;
            // Clicks on the legend bitmap pick or toggle channels; mouse-up on the plot runs the
            // hit test that looks for the nearest curve.
            mPbLegend.MouseClick += new System.Windows.Forms.MouseEventHandler(pbLegendMouseClick);
            mFormsPlotStatic.MouseUp += new System.Windows.Forms.MouseEventHandler(leftMouseClick);

            // The title goes on the top X axis. Title and axis labels are still unset here, and
            // initializePlot applies the stored values again after each Clear.
            mFormsPlotStatic.Plot.XAxis2.Label(mScottPlotStaticData.mTitle);
            mFormsPlotStatic.Plot.XLabel(mScottPlotStaticData.mXLabel);
            mFormsPlotStatic.Plot.YLabel(mScottPlotStaticData.mYLabel);
            // Dashed major grid at alpha 80 and a fainter dashed minor grid at alpha 40, the same
            // settings initializePlot applies again.
            mFormsPlotStatic.Plot.XAxis.MajorGrid(enable: true, color: Color.FromArgb(80, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            mFormsPlotStatic.Plot.YAxis.MajorGrid(enable: true, color: Color.FromArgb(80, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            mFormsPlotStatic.Plot.XAxis.MinorGrid(enable: true, color: Color.FromArgb(40, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            mFormsPlotStatic.Plot.YAxis.MinorGrid(enable: true, color: Color.FromArgb(40, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            // Placeholder marker and crosshair at (0, 0); every create method replaces both after
            // clearing the plot.
            mScottPlotStaticData.mMarker = mFormsPlotStatic.Plot.AddPoint(0, 0);
            mScottPlotStaticData.mCrosshair = mFormsPlotStatic.Plot.AddCrosshair(0, 0);
            mScottPlotStaticData.mChannelsVisable = false;
            mScottPlotStaticData.mXAxisAuto = false;
            mScottPlotStaticData.mYAxisAuto = false;
            mScottPlotStaticData.mIsOpenAxis = false;
            mScottPlotStaticData.mAxisLinked = false;
            mScottPlotStaticData.mMouseMoveEnabled = false;

            //去除系统自带双击事件
            clearEvents(((Control)mFormsPlotStatic).Controls[1], "EventDoubleClick");
            // Menu items in order: save image, copy image, auto-scale, new window and object
            // editor, each bound to the handler of that name below.
            mScottPlotStaticData.mcustomMenu.Items.Add(new ToolStripMenuItem("保存图片", null, rightClickMenuSaveImage_Click));
            mScottPlotStaticData.mcustomMenu.Items.Add(new ToolStripMenuItem("复制图片", null, rightClickMenuCopy_Click));
            mScottPlotStaticData.mcustomMenu.Items.Add(new ToolStripMenuItem("自动缩放", null, rightClickMenuAutoAxis_Click));
            mScottPlotStaticData.mcustomMenu.Items.Add(new ToolStripMenuItem("新建窗口", null, rightClickMenuOpenInNewWindow_Click));
            mScottPlotStaticData.mcustomMenu.Items.Add(new ToolStripMenuItem("通道编辑器", null, rightClickMenuPlotObjectEditor_Click));
            mFormsPlotStatic.Refresh();

            // Mouse movement keeps the coordinate label up to date.
            mFormsPlotStatic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.formsPlotStatic_MouseMove);
         }

        /// <summary>
        /// Custom text is used for an axis only when that axis's tick function is set, and the text
        /// then comes from its label function, which must also be set. Otherwise N6 gives six
        /// decimals with the current culture's group separators; for example, 1234.5 becomes
        /// 1,234.500000 under an English culture.
        /// </summary>
        private void formsPlotStatic_MouseMove(object sender, MouseEventArgs e)
        {
            (double mouseCoordinateX, double mouseCoordinateY) = mFormsPlotStatic.GetMouseCoordinates();
            string mouseCoordinateXAll;
            string mouseCoordinateYAll;
            if (mScottPlotStaticData.mXTickFunc != null)
            {
                mouseCoordinateXAll = mScottPlotStaticData.mXLabelFunc(mouseCoordinateX);
            }
            else
            {
                mouseCoordinateXAll = mouseCoordinateX.ToString("N6");
            }
            if (mScottPlotStaticData.mYTickFunc != null)
            {
                mouseCoordinateYAll = mScottPlotStaticData.mYLabelFunc(mouseCoordinateY);
            }
            else
            {
                mouseCoordinateYAll = mouseCoordinateY.ToString("N6");
            }
            lblMouseLoc.Text = "X:" + mouseCoordinateXAll + "  Y:" + mouseCoordinateYAll;
        }

        /// <summary>
        /// Replaces ScottPlot's default handler and opens the custom menu at the cursor's screen
        /// position.
        /// </summary>
        public void CustomRightClickEvent(object sender, EventArgs e)//点击右键显示菜单项
        {
            mScottPlotStaticData.mcustomMenu.Show(Control.MousePosition);
        }

        /// <summary>
        /// Writes the current plot to the file chosen in a save dialog; nothing is written if the
        /// dialog is cancelled.
        /// </summary>
        private void rightClickMenuSaveImage_Click(object sender, EventArgs e)
        {
            // FileName seeds the dialog, and the filter lists PNG, JPG, BMP and all files.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = "ScottPlot.png",
                Filter = "PNG Files (*.png)|*.png;*.png|" +
                    "JPG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg|" +
                    "BMP Files (*.bmp)|*.bmp;*.bmp|" +
                    "All files (*.*)|*.*"
            };
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                mFormsPlotStatic.Plot.SaveFig(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Renders the plot to a bitmap and puts it on the clipboard.
        /// </summary>
        private void rightClickMenuCopy_Click(object sender, EventArgs e) => Clipboard.SetImage(mFormsPlotStatic.Plot.Render());

        /// <summary>
        /// Fits the axes to the data and redraws at full quality.
        /// </summary>
        private void rightClickMenuAutoAxis_Click(object sender, EventArgs e)
        {
            mFormsPlotStatic.Plot.AxisAuto();
            mFormsPlotStatic.Refresh(force: false, lowQuality: false);
        }

        /// <summary>
        /// Scans the slots from 0 upward. A slot whose window is no longer visible is closed,
        /// disposed and emptied, and the first empty slot gets a new 600 by 400 viewer on this
        /// plot, which ends the loop. For example, with slots 0 and 1 visible and slot 2 hidden,
        /// slot 2 is reclaimed and reused.
        /// </summary>
        private void rightClickMenuOpenInNewWindow_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < kNewWindowsNum; i++)
            {
                if (mScottPlotStaticData.mOpenInNewWindowFrm[i] != null && !mScottPlotStaticData.mOpenInNewWindowFrm[i].Visible)
                {
                    mScottPlotStaticData.mOpenInNewWindowFrm[i].Close();
                    mScottPlotStaticData.mOpenInNewWindowFrm[i].Dispose();
                    mScottPlotStaticData.mOpenInNewWindowFrm[i] = null;
                }
                if (mScottPlotStaticData.mOpenInNewWindowFrm[i] == null)
                {
                    mScottPlotStaticData.mOpenInNewWindowFrm[i] = new FormsPlotViewer(mFormsPlotStatic.Plot, 600, 400, "ScottPlot Viewer");
                    mScottPlotStaticData.mOpenInNewWindowFrm[i].Show();
                    break;
                }
                // Reached only when no earlier slot ended the loop and the last slot is occupied
                // and visible, so every slot holds an open window.
                if (i == kNewWindowsNum - 1)
                {
                    MessageBox.Show("您开启窗口过多", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Keeps one editor per chart. The first call creates it for this FormsPlot, and every call
        /// shows it modally. A new chart resets the slot, so the next call builds a fresh editor.
        /// </summary>
        private void rightClickMenuPlotObjectEditor_Click(object sender, EventArgs e)
        {
            if (mScottPlotStaticData.mPlotObjectEditorFrm[0] == null)
            {
                mScottPlotStaticData.mPlotObjectEditorFrm[0] = new PlotObjectEditor(mFormsPlotStatic);
                mScottPlotStaticData.mPlotObjectEditorFrm[0].ShowDialog();
            }
            else
            {
                mScottPlotStaticData.mPlotObjectEditorFrm[0].ShowDialog();
            }
        }

        /// <summary>
        /// Applies style, palette, labels and grid again from the stored fields; each create method
        /// calls it right after Plot.Clear so the stored settings carry over to the new chart.
        /// </summary>
        public void initializePlot()
        {
            // Style and palette are looked up by name through TGetType; setPlotData stores a
            // fallback name whenever a lookup returns null.
            mFormsPlotStatic.Plot.Style(TGetType.getStyle(mScottPlotStaticData.mStyle));
            mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);

            mFormsPlotStatic.Plot.XAxis2.Label(mScottPlotStaticData.mTitle);
            mFormsPlotStatic.Plot.XLabel(mScottPlotStaticData.mXLabel);
            mFormsPlotStatic.Plot.YLabel(mScottPlotStaticData.mYLabel);
            mFormsPlotStatic.Plot.XAxis.MajorGrid(enable: true, color: Color.FromArgb(80, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            mFormsPlotStatic.Plot.YAxis.MajorGrid(enable: true, color: Color.FromArgb(80, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            mFormsPlotStatic.Plot.XAxis.MinorGrid(enable: true, color: Color.FromArgb(40, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
            mFormsPlotStatic.Plot.YAxis.MinorGrid(enable: true, color: Color.FromArgb(40, Color.Gray), lineStyle: ScottPlot.LineStyle.Dash);
        }

        /// <summary>
        /// Returns the shared state to its defaults before a new chart: flags off, category back to
        /// scatter, no legend image, no converters, empty data lists, fresh window and editor
        /// slots, and no selection. The value caps, labels, style and palette are kept, so settings
        /// made by setPlotData survive.
        /// </summary>
        private void initializeTPlot()
        {
            //全局数据清理
            mScottPlotStaticData.mChannelsVisable = false;
            mScottPlotStaticData.mXAxisAuto = false;
            mScottPlotStaticData.mYAxisAuto = false;
            mScottPlotStaticData.mIsOpenAxis = false;
            mScottPlotStaticData.mAxisLinked = false;
            mScottPlotStaticData.mMouseMoveEnabled = false;
            mScottPlotStaticData.mPlotCategory = TPlotCategory.eScatter;
            // The old legend image is disposed and the reference cleared until the next build
            // assigns a new one.
            if (mPbLegend.Image != null)
            {
                mPbLegend.Image.Dispose();
                mPbLegend.Image = null;
            }

            mScottPlotStaticData.mXLabelFunc = null;
            mScottPlotStaticData.mXTickFunc = null;
            mScottPlotStaticData.mXLabelFuncVLine = null;
            mScottPlotStaticData.mYLabelFunc = null;
            mScottPlotStaticData.mYTickFunc = null;
            mScottPlotStaticData.mYLabelFuncVLine = null;

            // Assigning new lists leaves the caller's lists stored by an earlier build, such as
            // aChannelName or aX, untouched.
            mScottPlotStaticData.mChannelNames = new List<string>();
            mScottPlotStaticData.mScatterX = new List<double[]>();
            mScottPlotStaticData.mScatterY = new List<double[]>();
            mScottPlotStaticData.mIsAllNan = new List<bool>();
            mScottPlotStaticData.mSignalY = new List<double[]>();
            mScottPlotStaticData.mSignalXYX = new List<double[]>();
            mScottPlotStaticData.mSignalXYY = new List<double[]>();
            mScottPlotStaticData.mOpenInNewWindowFrm = new FormsPlotViewer[kNewWindowsNum];
            mScottPlotStaticData.mPlotObjectEditorFrm = new PlotObjectEditor[1];
            mScottPlotStaticData.mLastHighlightedindex = -1;
            mScottPlotStaticData.mChannelIdx = -1;
            mScottPlotStaticData.mAxis = new List<Axis>();
            mScottPlotStaticData.mHLines = new List<HLine>();
            mScottPlotStaticData.mVLines = new List<TScottPlotFunction.TVLine>();
        }

        /// <summary>
        /// Runs on mouse-up and picks the channel whose curve passes vertically closest to the
        /// cursor. The right button belongs to the context menu, and no legend image means no
        /// finished chart, so both cases return early. For each visible plottable, the gap between
        /// the cursor Y and the curve's Y at the nearest X is divided by the Y axis span. The
        /// smallest ratio wins if it is below 0.03; otherwise the selection stays as it was.
        /// </summary>
        private void leftMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }
            if (mPbLegend.Image == null)
            {
                return;
            }
            int channelIdxTemp = -1;
            // The start value is far above any real ratio, so any visible channel with a finite
            // ratio takes the lead; with no visible channel the index stays -1.
            double mouseToHorizontalLine = 1e5;
            if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                for (int i = 0; i < mScottPlotStaticData.mScatterPlots.Length; i++)
                {
                    if (mScottPlotStaticData.mScatterPlots[i].IsVisible)
                    {
                        double proportionY;
                        // With separate axes, each channel is measured on Y axis i with the span
                        // from mAxis[i], so mAxis must hold one entry per plottable.
                        if (mScottPlotStaticData.mIsOpenAxis)
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates(0, i);
                            double nearPointY = mScottPlotStaticData.mScatterPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotStaticData.mAxis[i].Dims.Min;
                            // Example: an axis from 0 to 10, nearest point Y 5.0 and cursor Y 5.2
                            // give 0.2 / 10 = 0.02.
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }
                        else
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates();
                            double nearPointY = mScottPlotStaticData.mScatterPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mFormsPlotStatic.Plot.YAxis.Dims.Max - mFormsPlotStatic.Plot.YAxis.Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }

                        if (proportionY < mouseToHorizontalLine)
                        {
                            mouseToHorizontalLine = proportionY;
                            channelIdxTemp = i;
                        }
                    }
                }
                // 0.03 means within 3 percent of the axis height, so the 0.02 example above
                // becomes the selection.
                if (mouseToHorizontalLine < 0.03)
                {
                    mScottPlotStaticData.mChannelIdx = channelIdxTemp;
                }
            }

            // The signal, const-signal and XY blocks repeat the same test on their own arrays;
            // only the block matching mPlotCategory runs.
            if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                for (int i = 0; i < mScottPlotStaticData.mSignalPlots.Length; i++)
                {
                    if (mScottPlotStaticData.mSignalPlots[i].IsVisible)
                    {
                        double proportionY;
                        if (mScottPlotStaticData.mIsOpenAxis)
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates(0, i);
                            double nearPointY = mScottPlotStaticData.mSignalPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotStaticData.mAxis[i].Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }
                        else
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates();
                            double nearPointY = mScottPlotStaticData.mSignalPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mFormsPlotStatic.Plot.YAxis.Dims.Max - mFormsPlotStatic.Plot.YAxis.Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }

                        if (proportionY < mouseToHorizontalLine)
                        {
                            mouseToHorizontalLine = proportionY;
                            channelIdxTemp = i;
                        }
                    }
                }
                if (mouseToHorizontalLine < 0.03)
                {
                    mScottPlotStaticData.mChannelIdx = channelIdxTemp;
                }
            }

            if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                for (int i = 0; i < mScottPlotStaticData.mSignalConstPlots.Length; i++)
                {
                    if (mScottPlotStaticData.mSignalConstPlots[i].IsVisible)
                    {
                        double proportionY;
                        if (mScottPlotStaticData.mIsOpenAxis)
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates(0, i);
                            double nearPointY = mScottPlotStaticData.mSignalConstPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotStaticData.mAxis[i].Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }
                        else
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates();
                            double nearPointY = mScottPlotStaticData.mSignalConstPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mFormsPlotStatic.Plot.YAxis.Dims.Max - mFormsPlotStatic.Plot.YAxis.Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }

                        if (proportionY < mouseToHorizontalLine)
                        {
                            mouseToHorizontalLine = proportionY;
                            channelIdxTemp = i;
                        }
                    }
                }
                if (mouseToHorizontalLine < 0.03)
                {
                    mScottPlotStaticData.mChannelIdx = channelIdxTemp;
                }
            }

            if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                for (int i = 0; i < mScottPlotStaticData.mSignalXYPlots.Length; i++)
                {
                    if (mScottPlotStaticData.mSignalXYPlots[i].IsVisible)
                    {
                        double proportionY;
                        if (mScottPlotStaticData.mIsOpenAxis)
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates(0, i);
                            double nearPointY = mScottPlotStaticData.mSignalXYPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotStaticData.mAxis[i].Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }
                        else
                        {
                            (double mouseCoorX, double mouseCoorY) = mFormsPlotStatic.GetMouseCoordinates();
                            double nearPointY = mScottPlotStaticData.mSignalXYPlots[i].GetPointNearestX(mouseCoorX).y;
                            double rangeOfHeight = mFormsPlotStatic.Plot.YAxis.Dims.Max - mFormsPlotStatic.Plot.YAxis.Dims.Min;
                            proportionY = Math.Abs(nearPointY - mouseCoorY) / rangeOfHeight;
                        }

                        if (proportionY < mouseToHorizontalLine)
                        {
                            mouseToHorizontalLine = proportionY;
                            channelIdxTemp = i;
                        }
                    }
                }
                if (mouseToHorizontalLine < 0.03)
                {
                    mScottPlotStaticData.mChannelIdx = channelIdxTemp;
                }
            }
            // The helper redraws marker and crosshair with the remembered highlight cleared, even
            // when the selection did not change.
            if (mScottPlotStaticData.mMouseMoveEnabled)
            {
                mScottPlotStaticData.mLastHighlightedindex = -1;
                function.refreshMarkAndCrosshair(this);
            }
        }

        /// <summary>
        /// Splits the legend bitmap's height evenly among the current chart's channels to find the
        /// clicked one, hides ScottPlot's own legend, toggles the channel's visibility if enabled,
        /// and redraws.
        /// </summary>
        private void pbLegendMouseClick(object sender, MouseEventArgs e)
        {
            if (mPbLegend.Image == null)
            {
                return;
            }
            int channelNum = 0;
            if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                channelNum = mScottPlotStaticData.mScatterPlots.Length;
            }
            else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                channelNum = mScottPlotStaticData.mSignalPlots.Length;
            }
            else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                channelNum = mScottPlotStaticData.mSignalConstPlots.Length;
            }
            else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                channelNum = mScottPlotStaticData.mSignalXYPlots.Length;
            }
            // With no channels there is no row to pick, so the user gets an error box and nothing
            // changes.
            if (channelNum == 0)
            {
                MessageBox.Show("请保证输入的数据集中有数据", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Example: a 100-pixel legend with 4 channels gives 25-pixel rows, and a click at Y =
            // 60 gives floor(2.4) = 2, the third channel. The mapping assumes equal row heights in
            // channel order.
            double singleHeigth = (double)mPbLegend.Image.Height / (double)channelNum;
            mScottPlotStaticData.mChannelIdx = (int)Math.Floor(e.Y / singleHeigth);
            mFormsPlotStatic.Plot.Legend().IsVisible = false;
            // The index is stored even when toggling is off. Only with mChannelsVisable set does
            // the click flip IsVisible, and the plot-click hit test then skips a hidden channel.
            if (mScottPlotStaticData.mChannelsVisable)
            {
                if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
                {
                    mScottPlotStaticData.mScatterPlots[mScottPlotStaticData.mChannelIdx].IsVisible = !
                                        (mScottPlotStaticData.mScatterPlots[mScottPlotStaticData.mChannelIdx].IsVisible);
                }
                else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                {
                    mScottPlotStaticData.mSignalPlots[mScottPlotStaticData.mChannelIdx].IsVisible = !
                                         (mScottPlotStaticData.mSignalPlots[mScottPlotStaticData.mChannelIdx].IsVisible);
                }
                else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                {
                    mScottPlotStaticData.mSignalConstPlots[mScottPlotStaticData.mChannelIdx].IsVisible = !
                                         (mScottPlotStaticData.mSignalConstPlots[mScottPlotStaticData.mChannelIdx].IsVisible);
                }
                else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                {
                    mScottPlotStaticData.mSignalXYPlots[mScottPlotStaticData.mChannelIdx].IsVisible = !
                                         (mScottPlotStaticData.mSignalXYPlots[mScottPlotStaticData.mChannelIdx].IsVisible);
                }
            }

            if (mScottPlotStaticData.mMouseMoveEnabled)
            {
                mScottPlotStaticData.mLastHighlightedindex = -1;
                function.refreshMarkAndCrosshair(this);
            }
            // Non-forced, full-quality redraw, as used after every change in this control.
            mFormsPlotStatic.Refresh(force: false, lowQuality: false);
        }

        /// <summary>
        /// createScatter函数，将输入的数组转换成一个设置好参数的散点图。
        /// </summary>
        /// <param name="aX">方法是一个双精度类型的列表，每一个元素都是一个双精度的数组。数组存储的是每一条散点图需要的横坐标数据。</param>
        /// <param name="aY">方法是一个双精度类型的列表，每一个元素都是一个双精度的数组。数组存储的是每一条散点图需要的纵坐标数据。</param>
        /// <param name="aChannelName">是一个字符串类型的列表，每一个元素都是一个字符串，用来表示每一条散点图的名称。</param>
        /// <param name="aLineWidth">是一个浮点型的变量，用来控制图像中两个点之间的连线的宽度，默认为2。</param>
        /// <param name="aMarkerSize">是一个浮点型的变量，用来控制图像中每个点的标识的大小，当大小设置为0的时候，将不显示图像中每个点的标识，当大小设置为大于0的时候，能够根据大小显示每个点的标识，默认为0.</param>
        public void createScatter(List<double[]> aX, List<double[]> aY, List<string> aChannelName, float aLineWidth = 2, float aMarkerSize = 0)
        {
            // Clear removes every plottable, the old marker and crosshair included, so both are
            // added again and hidden right after the reset.
            mFormsPlotStatic.Plot.Clear();//清空了所有的数据
            initializePlot();
            initializeTPlot();//清空了刚第二次作图的数据
            mScottPlotStaticData.mMarker = mFormsPlotStatic.Plot.AddPoint(0, 0);
            mScottPlotStaticData.mCrosshair = mFormsPlotStatic.Plot.AddCrosshair(0, 0);
            mScottPlotStaticData.mMarker.IsVisible = false;
            mScottPlotStaticData.mCrosshair.IsVisible = false;

            // Needs one X array, one Y array and one name per channel. On failure the plot stays
            // empty with no legend image, so the click handlers ignore it.
            if (aX.Count != aY.Count || aX.Count != aChannelName.Count)
            {
                MessageBox.Show("请保证输入的散点图中X轴与Y轴数据的数组数量以及标签数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //遍历所有的X轴与Y轴，用nan填充大于需要满足精度要求的曲线的x轴与y轴的数据。将有数据的x，y轴数据放到mScattor的x与y轴中。
            mScottPlotStaticData.mIsAllNan.Clear();
            for (int i = 0; i < aX.Count; i++)
            {
                double[] aXValuesTemp = aX[i];
                double[] aYValuesTemp = aY[i];
                xFillWithNan(ref aXValuesTemp);
                yFillWithNan(ref aYValuesTemp);
                // On a length mismatch iSAllNan shows its own error box and records false; the
                // length check below then stops the build.
                mScottPlotStaticData.mIsAllNan.Add(iSAllNan(aXValuesTemp, aYValuesTemp));
            }
            //画出散点图.
            int plotNum = aX.Count;
            mScottPlotStaticData.mScatterPlots = new ScatterPlot[plotNum];
            for (int i = 0; i < plotNum; i++)
            {
                if (aX[i].Length != aY[i].Length)
                {
                    MessageBox.Show("请保证输入的散点图中X轴与Y轴数据点的数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Trims the array to the channels already added, so it holds no null entries;
                    // the legend image is still null, so the click handlers do not read it.
                    Array.Resize(ref mScottPlotStaticData.mScatterPlots, i);
                    return;
                }
                mScottPlotStaticData.mScatterPlots[i] = mFormsPlotStatic.Plot.AddScatter(aX[i], aY[i], lineWidth: 1, markerSize: 5, markerShape: MarkerShape.filledCircle, lineStyle: ScottPlot.LineStyle.Solid, label: aChannelName[i]);
                mScottPlotStaticData.mScatterPlots[i].LineWidth = aLineWidth;
                mScottPlotStaticData.mScatterPlots[i].MarkerSize = aMarkerSize;
                mScottPlotStaticData.mScatterPlots[i].OnNaN = ScatterPlot.NanBehavior.Gap;//当出现nan的时候，有间隙的连接两个非nan数据点
            }
            mScottPlotStaticData.mChannelNames = aChannelName;
            // Example: 12 channel names are more than kNewWindowsNum (10), so Category20 replaces
            // the chosen palette and is also stored.
            if (aChannelName.Count > kNewWindowsNum)
            {
                mScottPlotStaticData.mPalette = "Category20";
                mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);
            }
            mScottPlotStaticData.mScatterX = aX;
            mScottPlotStaticData.mScatterY = aY;
            mScottPlotStaticData.mPlotCategory = TPlotCategory.eScatter;
            // Fits the axes to the new data before the first draw.
            mFormsPlotStatic.Plot.AxisAuto();
            // The built-in legend is hidden and drawn once to a bitmap for the picture box
            // instead; setting that image last marks the build as complete.
            var legend = mFormsPlotStatic.Plot.Legend();
            legend.IsVisible = false;
            mFormsPlotStatic.Refresh(force: false, lowQuality: false);
            mPbLegend.Image = legend.GetBitmap();
            panelmPbLegend.Controls.Add(mPbLegend);
        }

        /// <summary>
        /// createSignal函数，将输入的数组转换成一个设置好参数的信号图。
        /// </summary>
        /// <param name="aSampleRate">方法是一个整数类型，数组的数组，数组中的每一个数组中是将一次信号图拆分的设置，采样频率。</param>
        /// <param name="aY">方法是一个双精度类型的列表，每一个元素都是一个双精度的数组。列表的元素中的每一个数组都是一个需要输入的不同图像中y的数据。</param>
            /// <param name="aChannelName">是一个字符串类型的列表，每一个元素都是一个字符串，用来表示每一条信号图的名称。aChannelName中字符串的数量需要与aY中数组的数量相同。</param>
            /// <param name="aLineWidth">是一个浮点型的变量，用来控制图像中两个点之间的连线的宽度，默认为2。</param>
            /// <param name="aMarkerSize">是一个浮点型的变量，用来控制图像中每个点的标识的大小，当大小设置为0的时候，将不显示图像中每个点的标识，当大小设置为大于0的时候，能够根据大小显示每个点的标识，默认为0.</param>
        public void createSignal(int[] aSampleRate, List<double[]> aY, List<string> aChannelName, float aLineWidth = 2, float aMarkerSize = 0)
        {
            mFormsPlotStatic.Plot.Clear();//清空了所有的数据
            initializePlot();
            initializeTPlot();//清空了刚第二次作图的数据
            // Any NaN in any Y array stops the build before plottables are added, leaving a
            // cleared plot with no legend image. Signal data is neither capped nor NaN-filled the
            // way scatter data is.
            for (int i = 0; i < aY.Count; i++)
            {
                for (int j = 0; j < aY[i].Length; j++)
                {
                    if (Double.IsNaN(aY[i][j]))
                    {
                        MessageBox.Show("请保证输入的信号图Signal中Y轴数据的最大值不超过 3.402823363e+38F", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            mScottPlotStaticData.mMarker = mFormsPlotStatic.Plot.AddPoint(0, 0);
            mScottPlotStaticData.mCrosshair = mFormsPlotStatic.Plot.AddCrosshair(0, 0);
            mScottPlotStaticData.mMarker.IsVisible = false;
            mScottPlotStaticData.mCrosshair.IsVisible = false;

            // Channel count must match both the name count and the sample-rate count.
            if (aY.Count != aChannelName.Count || aY.Count != aSampleRate.Length)
            {
                MessageBox.Show("请保证输入的信号图Signal中Y轴数据的数组数量与标签数量以及采样频率数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //画出散点图.
            int plotNum = aY.Count;
            mScottPlotStaticData.mSignalPlots = new SignalPlot[plotNum];
            for (int i = 0; i < plotNum; i++)
            {
                // Each channel uses its own sample rate, so point k sits at X = k / rate; for
                // example, rate 100 puts point k = 4 at 0.04.
                mScottPlotStaticData.mSignalPlots[i] = mFormsPlotStatic.Plot.AddSignal(aY[i], aSampleRate[i], label: aChannelName[i]);
                mScottPlotStaticData.mSignalPlots[i].LineWidth = aLineWidth;
                mScottPlotStaticData.mSignalPlots[i].MarkerSize = aMarkerSize;
            }

            mScottPlotStaticData.mChannelNames = aChannelName;
            if (aChannelName.Count > kNewWindowsNum)
            {
                mScottPlotStaticData.mPalette = "Category20";
                mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);
            }
            // mSignalY and mSampleRate hold references to the caller's list and array.
            mScottPlotStaticData.mSignalY = aY;
            mScottPlotStaticData.mSampleRate = aSampleRate;
            mScottPlotStaticData.mPlotCategory = TPlotCategory.eSignal;
            mFormsPlotStatic.Plot.AxisAuto();
            var legend = mFormsPlotStatic.Plot.Legend();
            legend.IsVisible = false;
            mFormsPlotStatic.Refresh(force: false, lowQuality: false);
            mPbLegend.Image = legend.GetBitmap();
            panelmPbLegend.Controls.Add(mPbLegend);
        }

        /// <summary>
        /// createSignalConst函数，将输入的数组转换成一个设置好参数的SignalConst图。
        /// </summary>
        /// <param name="aSampleRate">方法是一个整数类型，数组的数组，数组中的每一个数组中是将一次信号图拆分的设置，采样频率。</param>
        /// <param name="aY">方法是一个双精度类型的列表，每一个元素都是一个双精度的数组。列表的元素中的每一个数组都是一个需要输入的不同图像中y的数据。</param>
            /// <param name="aChannelName">是一个字符串类型的列表，每一个元素都是一个字符串，用来表示每一条信号图的名称。aChannelName中字符串的数量需要与aY中数组的数量相同。</param>
            /// <param name="aLineWidth">是一个浮点型的变量，用来控制图像中两个点之间的连线的宽度，默认为2。</param>
            /// <param name="aMarkerSize">是一个浮点型的变量，用来控制图像中每个点的标识的大小，当大小设置为0的时候，将不显示图像中每个点的标识，当大小设置为大于0的时候，能够根据大小显示每个点的标识，默认为0.</param>
        public void createSignalConst(int[] aSampleRate, List<double[]> aY, List<string> aChannelName, float aLineWidth = 2, float aMarkerSize = 0)
        {
            mFormsPlotStatic.Plot.Clear();//清空了所有的数据
            initializePlot();
            initializeTPlot();//清空了刚第二次作图的数据
            // Same NaN rule as createSignal: one NaN anywhere ends the build with an empty plot.
            for (int i = 0; i < aY.Count; i++)
            {
                for (int j = 0; j < aY[i].Length; j++)
                {
                    if (Double.IsNaN(aY[i][j]))
                    {
                        MessageBox.Show("请保证输入的信号图SignalConst中Y轴数据的最大值不超过 3.402823363e+38F", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            mScottPlotStaticData.mMarker = mFormsPlotStatic.Plot.AddPoint(0, 0);
            mScottPlotStaticData.mCrosshair = mFormsPlotStatic.Plot.AddCrosshair(0, 0);
            mScottPlotStaticData.mMarker.IsVisible = false;
            mScottPlotStaticData.mCrosshair.IsVisible = false;

            if (aY.Count != aChannelName.Count || aY.Count != aSampleRate.Length)
            {
                MessageBox.Show("请保证输入的信号图SignalConst中Y轴数据的数组数量与标签数量以及采样频率数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //画出散点图.
            int plotNum = aY.Count;
            // SignalPlotConst plottables, otherwise built as in createSignal, with the same
            // sample-rate rule, storage fields and legend steps.
            mScottPlotStaticData.mSignalConstPlots = new SignalPlotConst<double>[plotNum];
            for (int i = 0; i < plotNum; i++)
            {
                mScottPlotStaticData.mSignalConstPlots[i] = mFormsPlotStatic.Plot.AddSignalConst(aY[i], aSampleRate[i], label: aChannelName[i]);
                mScottPlotStaticData.mSignalConstPlots[i].LineWidth = aLineWidth;
                mScottPlotStaticData.mSignalConstPlots[i].MarkerSize = aMarkerSize;
            }

            mScottPlotStaticData.mChannelNames = aChannelName;
            if (aChannelName.Count > kNewWindowsNum)
            {
                mScottPlotStaticData.mPalette = "Category20";
                mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);
            }
            mScottPlotStaticData.mSignalY = aY;
            mScottPlotStaticData.mSampleRate = aSampleRate;
            mScottPlotStaticData.mPlotCategory = TPlotCategory.eSignalConst;
            mFormsPlotStatic.Plot.AxisAuto();
            var legend = mFormsPlotStatic.Plot.Legend();
            legend.IsVisible = false;
            mFormsPlotStatic.Refresh(force: false, lowQuality: false);
            mPbLegend.Image = legend.GetBitmap();
            panelmPbLegend.Controls.Add(mPbLegend);
        }


        /// <summary>
        /// createSignalXY函数，将输入的数组转换成一个设置好参数的SignalXY图。
        /// </summary>
        /// <param name="aX">方法是一个双精度类型的，列表中存储着双精度的数组，数组的元素是横坐标的数据.</param>
        /// <param name="aY">方法是一个双精度类型的，列表中存储着双精度的数组，数组的元素是纵坐标的数据.</param>
            /// <param name="aChannelName">是一个字符串类型的列表，每一个元素都是一个字符串，用来表示每一条信号图的名称。aChannelName中字符串的数量需要与aY中数组的数量相同。</param>
            /// <param name="aLineWidth">是一个浮点型的变量，用来控制图像中两个点之间的连线的宽度，默认为2。</param>
            /// <param name="aMarkerSize">是一个浮点型的变量，用来控制图像中每个点的标识的大小，当大小设置为0的时候，将不显示图像中每个点的标识，当大小设置为大于0的时候，能够根据大小显示每个点的标识，默认为0.</param>
        public void createSignalXY(List<double[]> aX, List<double[]> aY, List<string> aChannelName, float aLineWidth = 2, float aMarkerSize = 0)
        {
            mFormsPlotStatic.Plot.Clear();//清空了所有的数据
            initializePlot();
            initializeTPlot();//清空了刚第二次作图的数据
            // As in createSignal, any NaN in Y stops the build; X arrays are not checked for NaN.
            for (int i = 0; i < aY.Count; i++)
            {
                for (int j = 0; j < aY[i].Length; j++)
                {
                    if (Double.IsNaN(aY[i][j]))
                    {
                        MessageBox.Show("请保证输入的信号图Signal中Y轴数据的最大值不超过 3.402823363e+38F", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            mScottPlotStaticData.mMarker = mFormsPlotStatic.Plot.AddPoint(0, 0);
            mScottPlotStaticData.mCrosshair = mFormsPlotStatic.Plot.AddCrosshair(0, 0);
            mScottPlotStaticData.mMarker.IsVisible = false;
            mScottPlotStaticData.mCrosshair.IsVisible = false;

            if (aX.Count != aY.Count || aX.Count != aChannelName.Count)
            {
                MessageBox.Show("请保证输入的SignalXY信号图中X轴与Y轴数据的数组数量以及标签数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //画出散点图.
            int plotNum = aX.Count;
            mScottPlotStaticData.mSignalXYPlots = new SignalPlotXY[plotNum];
            for (int i = 0; i < plotNum; i++)
            {
                // A length mismatch stops after the message, with earlier channels already on the
                // plot and null slots left for the rest; the legend image stays null, so the click
                // handlers do not read the array.
                if (aX[i].Length != aY[i].Length)
                {
                    MessageBox.Show("请保证输入的SignalXY信号图中X轴与Y轴数据点的数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                mScottPlotStaticData.mSignalXYPlots[i] = mFormsPlotStatic.Plot.AddSignalXY(aX[i], aY[i], label: aChannelName[i]);
                mScottPlotStaticData.mSignalXYPlots[i].LineWidth = aLineWidth;
                mScottPlotStaticData.mSignalXYPlots[i].MarkerSize = aMarkerSize;
            }
            mScottPlotStaticData.mChannelNames = aChannelName;
            if (aChannelName.Count > kNewWindowsNum)
            {
                mScottPlotStaticData.mPalette = "Category20";
                mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);
            }
            // Stored after the last plottable, as in the other create methods.
            mScottPlotStaticData.mSignalXYX = aX;
            mScottPlotStaticData.mSignalXYY = aY;
            mScottPlotStaticData.mPlotCategory = TPlotCategory.eSignalXY;
            mFormsPlotStatic.Plot.AxisAuto();
            var legend = mFormsPlotStatic.Plot.Legend();
            legend.IsVisible = false;
            mFormsPlotStatic.Refresh(force: false, lowQuality: false);
            mPbLegend.Image = legend.GetBitmap();
            panelmPbLegend.Controls.Add(mPbLegend);
        }
        /// <summary>
        /// Replaces each value whose magnitude exceeds mXMaxNum with NaN in place and returns true
        /// when all values were replaced; an empty array also returns true. Example: cap 1000 and
        /// {3, 2000, -5000} gives {3, NaN, NaN} and returns false.
        /// </summary>
        private bool xFillWithNan(ref double[] aValues)
        {
            int countNan = 0;
            for (int i = 0; i < aValues.Length; i++)
            {
                // A NaN already in the input fails this comparison, so it stays NaN but is not
                // counted.
                if (Math.Abs(aValues[i]) > mScottPlotStaticData.mXMaxNum)
                {
                    aValues[i] = double.NaN;
                    countNan += 1;
                }
            }
            if (countNan == aValues.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same rule as xFillWithNan, checked against mYMaxNum.
        /// </summary>
        private bool yFillWithNan(ref double[] aValues)
        {
            int countNan = 0;
            for (int i = 0; i < aValues.Length; i++)
            {
                if (Math.Abs(aValues[i]) > mScottPlotStaticData.mYMaxNum)
                {
                    aValues[i] = double.NaN;
                    countNan += 1;
                }
            }
            if (countNan == aValues.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Counts indices where X or Y is NaN and returns true only when that covers every index.
        /// Mismatched lengths show an error and return false, and two empty arrays return true.
        /// Example: X {1, NaN} with Y {NaN, 2} counts 2 of 2 and returns true, although neither
        /// array is all NaN.
        /// </summary>
        private bool iSAllNan(double[] aXValues, double[] aYValues)
        {
            int countNan = 0;
            if (aXValues.Length != aYValues.Length)
            {
                MessageBox.Show("请保证输入的X轴与Y轴数据的数量相等", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            for (int i = 0; i < aXValues.Length; i++)
            {
                if (Double.IsNaN(aXValues[i]) || Double.IsNaN(aYValues[i]))
                {
                    countNan += 1;
                }
            }
            if (countNan == aXValues.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        ///  setPlotData函数主要用来修改aScottPlotStaticData结构体中的数据
        /// </summary>
        /// <param name="aLabel">表示输入的标题，横坐标的Label与纵坐标的Label</param>
        /// <param name="aPaletteString">Plot参数中调整色板的字符串，可以控制颜色的效果，目前有单色，糖果色，清淡色，with4Colors，blend4，category10，superfishel4，category20,custom1，Plot五类色板。默认为Category20</param>
        /// <param name="aStyleString">Plot参数中调整绘图样式的字符串，能够控制整个图像的颜色，结构，轴等等，目前有Blue1,Blue2,Blue3,Control,Default,Gray1,Gray2,Monochrome,Black背景。默认为Default</param>
        /// <param name="aMarkerAndCrosshairColor">Plot参数中调整MarkAndCrosshair的颜色默认为Red</param>
        /// <param name="aMarkerSize">MarkerSize 是一个浮点数的变量，能够控制是否显示标记点以及每个点的显示大小</param>
        /// <param name="aMarkerShape">MarkerShape 是一个枚举变量，是ScottPlot中内置的一个枚举器，枚举变量MarkerShape可以控制标记点的形状为圆形，菱形。默认为圆形</param>
        /// <param name="aXMaxNum">由于绘图会收到数据量比较大，会卡顿的影响，将 aXMaxNum等于, aYMaxNum 为绘图区域中能够显示的最大X值与y值，保证不会超出绘图区域，出现切图显示不全的情况</param>
        /// <param name="aYMaxNum">由于绘图会收到数据量比较大，会卡顿的影响，将 aXMaxNum等于, aYMaxNum 为绘图区域中能够显示的最大X值与y值，保证不会超出绘图区域，出现切图显示不全的情况</param>
        public void setPlotData(List<string> aLabel, string aPaletteString = "Category20", string aStyleString = "Default", Color aMarkerAndCrosshairColor = default, float aMarkerSize = 10, MarkerShape aMarkerShape = MarkerShape.none, double aXMaxNum = 3.402823363e+38F, double aYMaxNum = 3.402823363e+38F)
        {
            // Both names are resolved first; a null result from TGetType triggers the fallbacks
            // below.
            ScottPlot.IPalette tempPalette = TGetType.getPalette(aPaletteString);
            ScottPlot.Styles.IStyle tempStyle = TGetType.getStyle(aStyleString);

            // aLabel must hold at least three entries, in the order title, X label, Y label.
            mScottPlotStaticData.mTitle = aLabel[0];
            mScottPlotStaticData.mXLabel = aLabel[1];
            mScottPlotStaticData.mYLabel = aLabel[2];
            mFormsPlotStatic.Plot.XAxis2.Label(mScottPlotStaticData.mTitle);
            mFormsPlotStatic.Plot.XLabel(mScottPlotStaticData.mXLabel);
            mFormsPlotStatic.Plot.YLabel(mScottPlotStaticData.mYLabel);
            if (tempStyle != null)
            {
                mScottPlotStaticData.mStyle = aStyleString;
                mFormsPlotStatic.Plot.Style(TGetType.getStyle(mScottPlotStaticData.mStyle));
            }
            else
            {
                mScottPlotStaticData.mStyle = "Default";
                mFormsPlotStatic.Plot.Style(TGetType.getStyle(mScottPlotStaticData.mStyle));
            }
            if (tempPalette != null)
            {
                mScottPlotStaticData.mPalette = aPaletteString;
                mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);
            }
            else
            {
                // An unknown palette name falls back to Category10, not to the parameter's default
                // of Category20.
                mScottPlotStaticData.mPalette = "Category10";
                mFormsPlotStatic.Plot.Palette = TGetType.getPalette(mScottPlotStaticData.mPalette);
            }
            // default(Color) is the empty color, so leaving the parameter out selects red; any
            // other color, even a fully transparent one, is used as given.
            if (aMarkerAndCrosshairColor != default(Color))//选择默认的红色绘制，如果有其他颜色的话，如果颜色选择与输入的相同，默认alpha为0，表示看不见颜色
            {
                mScottPlotStaticData.mMarker.Color = aMarkerAndCrosshairColor;
                mScottPlotStaticData.mCrosshair.Color = aMarkerAndCrosshairColor;
            }
            else
            {
                mScottPlotStaticData.mMarker.Color = Color.Red;
                mScottPlotStaticData.mCrosshair.Color = Color.Red;
            }
            // MarkerShape.none is the parameter default and is replaced by filledCircle.
            if (aMarkerShape != MarkerShape.none)//选择点设置为圆形
            {
                mScottPlotStaticData.mMarker.MarkerShape = aMarkerShape;
            }
            else
            {
                mScottPlotStaticData.mMarker.MarkerShape = MarkerShape.filledCircle;
            }
            // These settings go to the marker and crosshair held at the time of the call; each
            // create method replaces both with new ones.
            mScottPlotStaticData.mMarker.MarkerSize = aMarkerSize;
            mScottPlotStaticData.mMarker.IsVisible = false;
            mScottPlotStaticData.mCrosshair.IsVisible = false;
            // A cap whose magnitude is above the limit is clamped to the limit; any other value is
            // stored as given and later used by the scatter NaN fill.
            if (Math.Abs(aXMaxNum) <= 3.402823363e+38F)
            {
                mScottPlotStaticData.mXMaxNum = aXMaxNum;
            }
            else
            {
                mScottPlotStaticData.mXMaxNum = 3.402823363e+38F;
            }
            if (Math.Abs(aYMaxNum) <= 3.402823363e+38F)
            {
                mScottPlotStaticData.mYMaxNum = aYMaxNum;
            }
            else
            {
                mScottPlotStaticData.mYMaxNum = 3.402823363e+38F;
            }
            // The plot control is placed here, so setPlotData must run before a chart can show;
            // calling it before createScatter also makes the caps apply to that build.
            panelScottPlot.Controls.Add(mFormsPlotStatic);
        }

        //清除控件上指定类型的事件
        private void clearEvents(object aObj, string aEventType)
        {
            // Reads the object's non-public Events list through reflection, takes the static key
            // field named aEventType from Control, and removes every delegate stored under that
            // key. If no such field exists, nothing is removed. The constructor uses it with
            // EventDoubleClick on the plot control's child at index 1.
            System.ComponentModel.EventHandlerList tmpEventHandlerList = (System.ComponentModel.EventHandlerList)aObj.GetType().GetProperty("Events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(aObj, null);
            System.Reflection.FieldInfo tmpFi = typeof(System.Windows.Forms.Control).GetField(aEventType, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            if (tmpFi == null)
            {
                return;
            }
            // The key is a static field, so GetValue returns the same key object whether it is
            // given aObj or null.
            Delegate tmpDel = tmpEventHandlerList[tmpFi.GetValue(aObj)];
            if (tmpDel != null)
            {
                foreach (Delegate tmpEvent in tmpDel.GetInvocationList())
                {
                    tmpEventHandlerList.RemoveHandler(tmpFi.GetValue(null), tmpEvent);
                }
            }
        }

        /// <summary>
        /// Handles a drag of a stored vertical line. It finds the line's index with Equals, records
        /// it in mVLineId, and stores its X, converted by mXLabelFuncVLine when set. For each
        /// channel of the current chart in index order, it appends the Y of the point nearest that
        /// X, converted by mYLabelFuncVLine when set.
        /// </summary>
        public void Function_Dragged(object sender, EventArgs e)
        {
            // After a drag only the dragged line holds readings; all other lines end with empty mY
            // lists.
            for (int i = 0; i < mScottPlotStaticData.mVLines.Count; i++)
            {
                mScottPlotStaticData.mVLines[i].mY.Clear();
            }
            ScottPlot.Plottable.VLine vLine = sender as ScottPlot.Plottable.VLine;
            if (vLine != null)
            {
                var tempIdx = 0;
                for (; tempIdx < mScottPlotStaticData.mVLines.Count; tempIdx++)
                {
                    if (vLine.Equals(mScottPlotStaticData.mVLines[tempIdx].mVLine))
                    {
                        mScottPlotStaticData.mVLineId = tempIdx;
                        break;
                    }
                }
                if (mScottPlotStaticData.mXLabelFuncVLine == null)
                {
                    mScottPlotStaticData.mVLines[tempIdx].mX = vLine.X;
                }
                else
                {
                    mScottPlotStaticData.mVLines[tempIdx].mX = mScottPlotStaticData.mXLabelFuncVLine(vLine.X);
                }

                // Hidden channels are sampled too, so mY gets one entry per plottable and entry i
                // belongs to channel i.
                if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
                {
                    for (int i = 0; i < mScottPlotStaticData.mScatterPlots.Length; i++)
                    {
                        if (mScottPlotStaticData.mYLabelFuncVLine == null)
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mScatterPlots[i].GetPointNearestX(vLine.X).y);
                        }
                        else
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mYLabelFuncVLine(mScottPlotStaticData.mScatterPlots[i].GetPointNearestX(vLine.X).y));
                        }
                    }
                }
                else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                {
                    for (int i = 0; i < mScottPlotStaticData.mSignalPlots.Length; i++)
                    {
                        if (mScottPlotStaticData.mYLabelFuncVLine == null)
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mSignalPlots[i].GetPointNearestX(vLine.X).y);
                        }
                        else
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mYLabelFuncVLine(mScottPlotStaticData.mSignalPlots[i].GetPointNearestX(vLine.X).y));
                        }
                    }
                }
                else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                {
                    for (int i = 0; i < mScottPlotStaticData.mSignalConstPlots.Length; i++)
                    {
                        if (mScottPlotStaticData.mYLabelFuncVLine == null)
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mSignalConstPlots[i].GetPointNearestX(vLine.X).y);
                        }
                        else
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mYLabelFuncVLine(mScottPlotStaticData.mSignalConstPlots[i].GetPointNearestX(vLine.X).y));
                        }
                    }
                }
                else if (mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                {
                    for (int i = 0; i < mScottPlotStaticData.mSignalXYPlots.Length; i++)
                    {
                        if (mScottPlotStaticData.mYLabelFuncVLine == null)
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mSignalXYPlots[i].GetPointNearestX(vLine.X).y);
                        }
                        else
                        {
                            mScottPlotStaticData.mVLines[tempIdx].mY.Add(mScottPlotStaticData.mYLabelFuncVLine(mScottPlotStaticData.mSignalXYPlots[i].GetPointNearestX(vLine.X).y));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base control release itself
        /// and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A fill panel holds the coordinate label, docked at the bottom, and the legend panel,
        /// which is anchored top right and grows and shrinks with the legend picture box. The plot
        /// control is added to the same panel later by setPlotData.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelScottPlot = new System.Windows.Forms.Panel();
            this.lblMouseLoc = new System.Windows.Forms.Label();
            this.panelmPbLegend = new System.Windows.Forms.Panel();
            this.panelScottPlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelScottPlot
            // 
            this.panelScottPlot.Controls.Add(this.lblMouseLoc);
            this.panelScottPlot.Controls.Add(this.panelmPbLegend);
            this.panelScottPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScottPlot.Location = new System.Drawing.Point(0, 0);
            this.panelScottPlot.Name = "panelScottPlot";
            this.panelScottPlot.Size = new System.Drawing.Size(550, 391);
            this.panelScottPlot.TabIndex = 3;
            // 
            // lblMouseLoc
            // 
            this.lblMouseLoc.AutoSize = true;
            this.lblMouseLoc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMouseLoc.Location = new System.Drawing.Point(0, 379);
            this.lblMouseLoc.Name = "lblMouseLoc";
            this.lblMouseLoc.Size = new System.Drawing.Size(0, 12);
            this.lblMouseLoc.TabIndex = 2;
            // 
            // panelmPbLegend
            // 
            this.panelmPbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelmPbLegend.AutoSize = true;
            this.panelmPbLegend.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelmPbLegend.Location = new System.Drawing.Point(547, 0);
            this.panelmPbLegend.Name = "panelmPbLegend";
            this.panelmPbLegend.Size = new System.Drawing.Size(0, 0);
            this.panelmPbLegend.TabIndex = 0;
            // 
            // TFrmScottPlotStatic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelScottPlot);
            this.Name = "TFrmScottPlotStatic";
            this.Size = new System.Drawing.Size(550, 391);
            this.panelScottPlot.ResumeLayout(false);
            this.panelScottPlot.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
