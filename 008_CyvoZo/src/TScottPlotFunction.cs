using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ScottPlot;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using ScottPlot.Plottable;


namespace CyvoZo
{
    /// <summary>
    /// Stateless toward the plot data itself; all channel data lives in each form's
    /// mScottPlotStaticData or mScottPlotDynamicData. The only state kept here is which forms the
    /// shared event handlers should act on.
    /// </summary>
    public class TScottPlotFunction
    {
        #region "变量"
        //示波器控件实例
        List<TFrmScottPlotStatic> mScottPlots;
        /// <summary>
        /// Plot last passed to setMouseMoveEnabled or refreshMarkAndCrosshair; replaced by each
        /// such call.
        /// </summary>
        TFrmScottPlotStatic mScottPlotMove;
        /// <summary>
        /// Maps each tracked FormsPlot to its form, so mouseMove refreshes the plot under the mouse.
        /// </summary>
        Dictionary<object, TFrmScottPlotStatic> mMouseMovePlots = new Dictionary<object, TFrmScottPlotStatic>();
        /// <summary>
        /// Form last passed to openOrCloseMultiAxis. Function_DoubleClick always works on this
        /// form, whichever form's control raised the double-click, so with several forms in
        /// multi-axis mode only the most recently opened or closed one is affected.
        /// </summary>
        TFrmScottPlotStatic mScottPlotAxis;

        #endregion

        #region "在示波器类中，直接扩展出来的方法"

        /// <summary>
        /// Stores both auto-fit flags on the form's data before fitting, so the choice persists
        /// with the form and is applied at once by axisAutoRefresh.
        /// </summary>
        public void axisAutoSet(TFrmScottPlotStatic aScottPlot, bool aXIsAuto, bool aYIsAuto)
        {
            aScottPlot.mScottPlotStaticData.mXAxisAuto = aXIsAuto;
            aScottPlot.mScottPlotStaticData.mYAxisAuto = aYIsAuto;
            axisAutoRefresh(aScottPlot);
        }

        /// <summary>
        /// Fits only the axes whose flag is true; an axis with a false flag keeps its current
        /// limits rather than being reset to anything.
        /// </summary>
        private void axisAutoRefresh(TFrmScottPlotStatic aScottPlot)
        {
            if (aScottPlot.mScottPlotStaticData.mXAxisAuto)
            {
                aScottPlot.mFormsPlotStatic.Plot.AxisAutoX();
            }
            if (aScottPlot.mScottPlotStaticData.mYAxisAuto)
            {
                aScottPlot.mFormsPlotStatic.Plot.AxisAutoY();
            }
            // In ScottPlot's FormsPlot.Refresh the arguments are lowQuality and
            // skipIfCurrentlyRendering, so false, false requests a full-quality render even if one
            // is already in progress.
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }

        //设置坐标轴标签的颜色和大小
        public void setAllStaticPlotLabels(TFrmScottPlotStatic aScottPlot, Color aColor, float aSize)
        {
            //下方坐标轴的标签
            aScottPlot.mFormsPlotStatic.Plot.XAxis.LabelStyle(color: aColor, fontSize: aSize);
            //左方坐标轴的标签
            aScottPlot.mFormsPlotStatic.Plot.YAxis.LabelStyle(color: aColor, fontSize: aSize);
            //右方坐标轴的标签
            aScottPlot.mFormsPlotStatic.Plot.YAxis2.LabelStyle(color: aColor, fontSize: aSize);
            //上方坐标轴的标签
            aScottPlot.mFormsPlotStatic.Plot.XAxis2.LabelStyle(color: aColor, fontSize: aSize);

            // In multi-axis mode mAxis[0] and mAxis[1] are the plot's own YAxis and YAxis2,
            // already styled above, so only the added axes from index 2 upward need styling here.
            if (aScottPlot.mScottPlotStaticData.mIsOpenAxis)
            {
                for (int i = 2; i < aScottPlot.mScottPlotStaticData.mAxis.Count; i++)
                {
                    // Each extra axis gets the same color and size as the four built-in axes, so
                    // label appearance stays uniform however many channel axes exist.
                    aScottPlot.mScottPlotStaticData.mAxis[i].LabelStyle(color: aColor, fontSize: aSize);
                }
            }
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }

        /// <summary>
        /// Dynamic counterpart of the static label styling; a dynamic form has no multi-axis list,
        /// so only the four built-in axes are styled.
        /// </summary>
        public void setAllDynamicPlotLabels(TFrmScottPlotDynamic aScottPlot, Color aColor, float aSize)
        {
            //下方坐标轴的标签
            aScottPlot.mFormsPlotDynamic.Plot.XAxis.LabelStyle(color: aColor, fontSize: aSize);
            //左方坐标轴的标签
            aScottPlot.mFormsPlotDynamic.Plot.YAxis.LabelStyle(color: aColor, fontSize: aSize);
            //右方坐标轴的标签
            aScottPlot.mFormsPlotDynamic.Plot.YAxis2.LabelStyle(color: aColor, fontSize: aSize);
            //上方坐标轴的标签
            aScottPlot.mFormsPlotDynamic.Plot.XAxis2.LabelStyle(color: aColor, fontSize: aSize);

            aScottPlot.mFormsPlotDynamic.Refresh(false, false);
        }

        //轴的同步功能 aIsSynchronous为true表示轴间具有同步功能，为false表示轴间不具有同步功能
        public void setAxisLink(List<TFrmScottPlotStatic> aScottPlots, bool aIsSynchronous)
        {
            // The stored list is replaced on every call, even when unlinking, and onAxesChanged
            // always broadcasts to the most recent list, so plots linked by an earlier call but
            // missing from this list stop receiving limits.
            mScottPlots = aScottPlots;
            foreach (var scottPlot in aScottPlots)
            {
                if (aIsSynchronous == true)
                {
                    // mAxisLinked guards against subscribing twice; a second subscription would
                    // run onAxesChanged twice per change.
                    if (scottPlot.mScottPlotStaticData.mAxisLinked == false)
                    {
                        scottPlot.mFormsPlotStatic.AxesChanged += onAxesChanged;
                        scottPlot.mScottPlotStaticData.mAxisLinked = true;
                    }
                }
                else
                {
                    // Only plots that are currently linked unsubscribe, keeping the flag and the
                    // event subscription in step so a repeated unlink does nothing.
                    if (scottPlot.mScottPlotStaticData.mAxisLinked == true)
                    {
                        scottPlot.mFormsPlotStatic.AxesChanged -= onAxesChanged;
                        scottPlot.mScottPlotStaticData.mAxisLinked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the X limits of the plot that changed onto every other plot in mScottPlots. Y
        /// limits are left alone, so each plot keeps its own vertical scale while all share the
        /// time range.
        /// </summary>
        private void onAxesChanged(object sender, EventArgs e)
        {
            FormsPlot senderPlot = (FormsPlot)sender;
            // Limits are read once from the sender before the loop, so every target receives the
            // same XMin and XMax even as the others are updated.
            AxisLimits limits = senderPlot.Plot.GetAxisLimits();

            foreach (var scottPlot in mScottPlots)
            {
                // Skipping the sender avoids re-applying its own limits to itself.
                if (scottPlot.mFormsPlotStatic != senderPlot)
                {
                    // The event is switched off on the target while its limits are set; otherwise
                    // setting them would raise the target's AxesChanged and re-enter this handler
                    // in a loop between linked plots.
                    scottPlot.mFormsPlotStatic.Configuration.AxesChangedEventEnabled = false;
                    scottPlot.mFormsPlotStatic.Plot.SetAxisLimitsX(limits.XMin, limits.XMax);
                    scottPlot.mFormsPlotStatic.Refresh(false, false);
                    // Re-enabled after the refresh, so later user pans or zooms on this plot
                    // broadcast again.
                    scottPlot.mFormsPlotStatic.Configuration.AxesChangedEventEnabled = true;
                }
            }
        }
        /// <summary>
        /// Restyles one channel of the active plot category. An id at or beyond that category's
        /// array length shows an error box and returns before anything is changed or repainted.
        /// </summary>
        public void setLine(TFrmScottPlotStatic aScottPlot, int aChannelId, Color aColor, LineStyle aLineStyle, double aLineWidth)
        {
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mScatterPlots.Length)
                {
                    MessageBox.Show("请保证要设置的通道的ID大小正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // LineWidth is a float on the plottables, so the double argument is narrowed; a
                // width such as 1.5 passes through unchanged.
                aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].LineColor = aColor;
                aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].LineStyle = aLineStyle;
                aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].LineWidth = (float)aLineWidth;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mSignalPlots.Length)
                {
                    MessageBox.Show("请保证要设置的通道的ID大小正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].LineColor = aColor;
                aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].LineStyle = aLineStyle;
                aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].LineWidth = (float)aLineWidth;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mSignalConstPlots.Length)
                {
                    MessageBox.Show("请保证要设置的通道的ID大小正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].LineColor = aColor;
                aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].LineStyle = aLineStyle;
                aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].LineWidth = (float)aLineWidth;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mSignalXYPlots.Length)
                {
                    MessageBox.Show("请保证要设置的通道的ID大小正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].LineColor = aColor;
                aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].LineStyle = aLineStyle;
                aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].LineWidth = (float)aLineWidth;
            }
            // The plot's own legend is hidden, and after a repaint its bitmap is rendered into the
            // mPbLegend picture box, so the separate legend image reflects the new color, style
            // and width.
            ScottPlot.Renderable.Legend legend = aScottPlot.mFormsPlotStatic.Plot.Legend();
            legend.IsVisible = false;
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
            //可以重新展示图例
            aScottPlot.mPbLegend.Image = legend.GetBitmap();
            // Second repaint after the legend image is updated so the plot shows the final state.
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }
        //用户可以自定义横纵轴的标签
        public void customizeXAxisTick(TFrmScottPlotStatic aScottPlot, Func<double, double> aXTickFunc, Func<double, string> aXLabelFunc)
        {
            // A stored mXTickFunc marks that the X transform has already been applied, so a second
            // call is refused; inputPlotDatas clears the stored functions before calling this
            // again.
            if (aScottPlot.mScottPlotStaticData.mXTickFunc != null)
            {
                MessageBox.Show("请不要重复设置X轴标签", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The plot is cleared and rebuilt from the stored raw data. The stored X arrays are
            // not changed; only the copies passed to createScatter or createSignalXY are
            // transformed.
            // Only Scatter and SignalXY keep explicit X arrays that can be transformed. The other
            // types derive X from the sample rate.
            if (aScottPlot.mScottPlotStaticData.mPlotCategory != TPlotCategory.eScatter && aScottPlot.mScottPlotStaticData.mPlotCategory != TPlotCategory.eSignalXY)
            {
                MessageBox.Show("请保证输入的示波器类型为Scatter或者SignalXY", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Clear removes every plottable from the plot, so the channels must be re-created
            // below from the stored arrays or the plot would stay empty.
            aScottPlot.mFormsPlotStatic.Plot.Clear();
            aScottPlot.initializePlot();
            List<double[]> temp;
            List<double[]> xArray = new List<double[]>();
            // Scatter and SignalXY keep their X data in separate lists on the form data; the
            // chosen list is read, never written.
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                temp = aScottPlot.mScottPlotStaticData.mScatterX;
            }
            else
            {
                temp = aScottPlot.mScottPlotStaticData.mSignalXYX;
            }
            // The new list first holds the same array references as the stored list, then each
            // slot is replaced by a freshly transformed array. For example, with aXTickFunc x => x
            // * 1000, a stored X of 0.5 is plotted at 500.
            xArray.AddRange(temp);
            for (int i = 0; i < temp.Count<double[]>(); i++)
            {
                xArray[i] = temp[i].Select(aXTickFunc).ToArray();
            }
            // The rebuilt plot reuses the stored Y arrays and channel names unchanged; only X
            // positions move.
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                aScottPlot.createScatter(xArray, aScottPlot.mScottPlotStaticData.mScatterY, aScottPlot.mScottPlotStaticData.mChannelNames);
            }
            else
            {
                aScottPlot.createSignalXY(xArray, aScottPlot.mScottPlotStaticData.mSignalXYY, aScottPlot.mScottPlotStaticData.mChannelNames);
            }

            //设置坐标轴刻度的格式
            aScottPlot.mFormsPlotStatic.Plot.XAxis.TickLabelFormat(aXLabelFunc);
            (aScottPlot.mScottPlotStaticData.mCrosshair.VerticalLine).PositionFormatter = aXLabelFunc;
            // The legend stays hidden after the rebuild, matching the separate legend image used
            // by setLine.
            aScottPlot.mFormsPlotStatic.Plot.Legend().IsVisible = false;

            aScottPlot.mFormsPlotStatic.Refresh(false, false);
            // The functions are stored only after a successful rebuild. refreshMarkAndCrosshair
            // reads mXLabelFunc for the crosshair, and addVLine requires its own X label function
            // whenever this is set.
            aScottPlot.mScottPlotStaticData.mXTickFunc = aXTickFunc;
            aScottPlot.mScottPlotStaticData.mXLabelFunc = aXLabelFunc;
        }
        /// <summary>
        /// Y counterpart of customizeXAxisTick. All four categories keep their Y arrays, so every
        /// category can be transformed; Signal and SignalConst are rebuilt from their stored sample
        /// rates.
        /// </summary>
        public void customizeYAxisTick(TFrmScottPlotStatic aScottPlot, Func<double, double> aYTickFunc, Func<double, string> aYLabelFunc)
        {
            if (aScottPlot.mScottPlotStaticData.mYTickFunc != null)
            {
                MessageBox.Show("请不要重复设置Y轴标签", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            aScottPlot.mFormsPlotStatic.Plot.Clear();
            aScottPlot.initializePlot();
            // temp starts as an empty list, so if mPlotCategory matches no branch, yArray stays
            // empty and the plot is left cleared.
            List<double[]> temp = new List<double[]>();
            List<double[]> yArray = new List<double[]>();
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                temp = aScottPlot.mScottPlotStaticData.mScatterY;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal || aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                temp = aScottPlot.mScottPlotStaticData.mSignalY;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                temp = aScottPlot.mScottPlotStaticData.mSignalXYY;
            }
            // As with X, only the copies are transformed. For example, aYTickFunc y => y / 1000
            // plots a stored 2500 at 2.5 while the stored array keeps 2500.
            yArray.AddRange(temp);
            for (int i = 0; i < temp.Count<double[]>(); i++)
            {
                yArray[i] = temp[i].Select(aYTickFunc).ToArray();
            }
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                aScottPlot.createScatter(aScottPlot.mScottPlotStaticData.mScatterX, yArray, aScottPlot.mScottPlotStaticData.mChannelNames);
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                // Signal plots take the sample-rate array rather than X values, so their X spacing
                // is unchanged by a Y transform.
                aScottPlot.createSignal(aScottPlot.mScottPlotStaticData.mSampleRate, yArray, aScottPlot.mScottPlotStaticData.mChannelNames);
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                aScottPlot.createSignalConst(aScottPlot.mScottPlotStaticData.mSampleRate, yArray, aScottPlot.mScottPlotStaticData.mChannelNames);
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                aScottPlot.createSignalXY(aScottPlot.mScottPlotStaticData.mSignalXYX, yArray, aScottPlot.mScottPlotStaticData.mChannelNames);
            }
            //设置坐标轴刻度的格式
            aScottPlot.mFormsPlotStatic.Plot.YAxis.TickLabelFormat(aYLabelFunc);
            (aScottPlot.mScottPlotStaticData.mCrosshair.HorizontalLine).PositionFormatter = aYLabelFunc;
            aScottPlot.mFormsPlotStatic.Plot.Legend().IsVisible = false;
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
            // Stored after the rebuild. openOrCloseMultiAxis applies mYLabelFunc to every extra
            // axis, and refreshMarkAndCrosshair uses it for the crosshair.
            aScottPlot.mScottPlotStaticData.mYTickFunc = aYTickFunc;
            aScottPlot.mScottPlotStaticData.mYLabelFunc = aYLabelFunc;
        }
        //设置通道的显隐
        public void setChannelsVisable(TFrmScottPlotStatic aScottPlot, bool aVisable)
        {
            // Only the flag on the form data is stored before repainting; this method does not
            // change any plottable's own IsVisible.
            aScottPlot.mScottPlotStaticData.mChannelsVisable = aVisable;
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }
        //鼠标移动事件
        public void setMouseMoveEnabled(TFrmScottPlotStatic aScottPlot, bool aEnabled)
        {
            // mScottPlotMove is replaced even when tracking is being turned off, so mouseMove's
            // fallback and later code see this form as the current one.
            mScottPlotMove = aScottPlot;
            //MouseMove也事件是自带的，加入到鼠标移动事件中
            if (aEnabled == true)
            {
                // mMouseMovePlaced flags aside, the mMouseMoveEnabled flag prevents a second
                // subscription of the same shared handler, which would refresh twice per mouse
                // move.
                if (aScottPlot.mScottPlotStaticData.mMouseMoveEnabled == false)
                {
                    //-----------不可删除-----------
                    aScottPlot.mFormsPlotStatic.MouseMove += mouseMove;
                    //-----------不可删除-----------
                    mMouseMovePlots[aScottPlot.mFormsPlotStatic] = aScottPlot;
                    aScottPlot.mScottPlotStaticData.mMouseMoveEnabled = true;
                }
            }
            else
            {
                if (aScottPlot.mScottPlotStaticData.mMouseMoveEnabled == true)
                {
                    aScottPlot.mFormsPlotStatic.MouseMove -= mouseMove;
                    // Removing the map entry together with the unsubscription keeps
                    // mMouseMovePlots limited to forms that still track the mouse.
                    mMouseMovePlots.Remove(aScottPlot.mFormsPlotStatic);
                    aScottPlot.mScottPlotStaticData.mMouseMoveEnabled = false;
                }
            }
            // The readout is shown only when tracking is on and a channel is selected; mChannelIdx
            // -1 means no channel, so there is no point to mark.
            if (aScottPlot.mScottPlotStaticData.mMouseMoveEnabled == true && aScottPlot.mScottPlotStaticData.mChannelIdx != -1)
            {
                aScottPlot.mScottPlotStaticData.mCrosshair.IsVisible = true;
                aScottPlot.mScottPlotStaticData.mMarker.IsVisible = true;
            }
            else
            {
                aScottPlot.mScottPlotStaticData.mCrosshair.IsVisible = false;
                aScottPlot.mScottPlotStaticData.mMarker.IsVisible = false;
            }
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }

        //----------不可删除----------
        private void mouseMove(object sender,MouseEventArgs e)
        {
            // One handler is shared by every plot that enables mouse tracking. It refreshes the
            // plot that raised the event, falling back to mScottPlotMove if it is not registered.
            if (mMouseMovePlots.TryGetValue(sender, out TFrmScottPlotStatic senderPlot))
            {
                refreshMarkAndCrosshair(senderPlot);
            }
            else
            {
                refreshMarkAndCrosshair(mScottPlotMove);
            }
        }
        /// <summary>
        /// Finds the data point of the selected channel nearest the mouse and moves the crosshair
        /// and marker onto it. The form passed in becomes mScottPlotMove, so the call works both
        /// from the mouse handler and when invoked directly.
        /// </summary>
        public void refreshMarkAndCrosshair(TFrmScottPlotStatic aFrmScottPlotStatic)
        {
            mScottPlotMove = aFrmScottPlotStatic;
            // These stay at -1 when no channel is selected or no branch applies, and index -1 is
            // then compared with mLastHighlightedindex like any other index.
            double x = -1;
            double y = -1;
            int index = -1;
            (double mouseX, double mouseY) = mScottPlotMove.mFormsPlotStatic.GetMouseCoordinates();
            //定义像素大小
            double xyRatio = mScottPlotMove.mFormsPlotStatic.Plot.XAxis.Dims.PxPerUnit / mScottPlotMove.mFormsPlotStatic.Plot.YAxis.Dims.PxPerUnit;
            
            if (mScottPlotMove.mScottPlotStaticData.mChannelIdx != -1)
            {
                // Scatter is searched in two dimensions, and a channel flagged all-NaN in
                // mIsAllNan is skipped because it has no valid point to find; the readout then
                // keeps its previous position.
                if(mScottPlotMove.mScottPlotStaticData.mPlotCategory==TPlotCategory.eScatter && mScottPlotMove.mScottPlotStaticData.mIsAllNan[mScottPlotMove.mScottPlotStaticData.mChannelIdx] == false)
                {
                    //得到鼠标悬浮的x,y,index
                    (x, y, index) = mScottPlotMove.mScottPlotStaticData.mScatterPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].GetPointNearest(mouseX, mouseY, xyRatio);
                    // The marker and crosshair copy the channel's own visibility, so hiding a
                    // channel also hides its readout.
                    mScottPlotMove.mScottPlotStaticData.mMarker.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mScatterPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                    mScottPlotMove.mScottPlotStaticData.mCrosshair.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mScatterPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                }
                else if(mScottPlotMove.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                {
                    (x, y, index) = mScottPlotMove.mScottPlotStaticData.mSignalPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].GetPointNearestX(mouseX);
                    mScottPlotMove.mScottPlotStaticData.mMarker.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mSignalPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                    mScottPlotMove.mScottPlotStaticData.mCrosshair.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mSignalPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                }
                else if (mScottPlotMove.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                {
                (x, y, index) = mScottPlotMove.mScottPlotStaticData.mSignalConstPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].GetPointNearestX(mouseX);
                mScottPlotMove.mScottPlotStaticData.mMarker.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mSignalConstPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                mScottPlotMove.mScottPlotStaticData.mCrosshair.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mSignalConstPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                }
                else if (mScottPlotMove.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                {
                    (x, y, index) = mScottPlotMove.mScottPlotStaticData.mSignalXYPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].GetPointNearestX(mouseX);
                    mScottPlotMove.mScottPlotStaticData.mMarker.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mSignalXYPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                    mScottPlotMove.mScottPlotStaticData.mCrosshair.IsVisible = (bool)mScottPlotMove.mScottPlotStaticData.mSignalXYPlots[mScottPlotMove.mScottPlotStaticData.mChannelIdx].IsVisible;
                }
            }
            // In single-axis mode every channel is drawn on Y axis 0, so the readout uses axis 0
            // as well.
            if(mScottPlotMove.mScottPlotStaticData.mIsOpenAxis == false)
            {
                mScottPlotMove.mScottPlotStaticData.mMarker.YAxisIndex = 0;
                mScottPlotMove.mScottPlotStaticData.mCrosshair.YAxisIndex = 0;
            }
            else
            {
                // In multi-axis mode channel i sits on Y axis i, an index set up by
                // openOrCloseMultiAxis, so the marker must use the same axis for its Y value to
                // land on the curve.
                mScottPlotMove.mScottPlotStaticData.mMarker.YAxisIndex = mScottPlotMove.mScottPlotStaticData.mChannelIdx;
                mScottPlotMove.mScottPlotStaticData.mCrosshair.YAxisIndex = mScottPlotMove.mScottPlotStaticData.mChannelIdx;
            }
            // Default readout text has three decimals with group separators per the current
            // culture, e.g. 1234.5678 becomes 1,234.568 under an English culture.
            Func<double, string> format = v => v.ToString("N3");
            
            // The readout is updated and repainted only when the nearest point changes, so mouse
            // movement that stays nearest the same sample causes no redraw.
            if (mScottPlotMove.mScottPlotStaticData.mLastHighlightedindex != index)
            {
                //保证点索引的当前正确性，根据鼠标移动去更新对应坐标的显示
                mScottPlotMove.mScottPlotStaticData.mCrosshair.X = x;
                mScottPlotMove.mScottPlotStaticData.mCrosshair.Y = y;
                // The default format is set first and then overridden just below by any stored
                // custom label function, so the crosshair matches customized tick labels.
                mScottPlotMove.mScottPlotStaticData.mCrosshair.HorizontalLine.PositionFormatter = format;
                mScottPlotMove.mScottPlotStaticData.mCrosshair.VerticalLine.PositionFormatter = format;
                mScottPlotMove.mScottPlotStaticData.mMarker.X = x;
                mScottPlotMove.mScottPlotStaticData.mMarker.Y = y;
                // Remembering the index is what lets later mouse moves over the same point skip
                // the redraw above.
                mScottPlotMove.mScottPlotStaticData.mLastHighlightedindex = index;

                if (mScottPlotMove.mScottPlotStaticData.mXLabelFunc != null)
                {
                    mScottPlotMove.mScottPlotStaticData.mCrosshair.VerticalLine.PositionFormatter = mScottPlotMove.mScottPlotStaticData.mXLabelFunc;
                }
                if (mScottPlotMove.mScottPlotStaticData.mYLabelFunc != null)
                {
                    mScottPlotMove.mScottPlotStaticData.mCrosshair.HorizontalLine.PositionFormatter = mScottPlotMove.mScottPlotStaticData.mYLabelFunc;
                }
                if (mScottPlotMove.mFormsPlotStatic != null)
                {
                    // The second argument skips this repaint if a render is already running, so
                    // fast mouse motion does not queue up renders.
                    mScottPlotMove.mFormsPlotStatic.Refresh(false, true);
                }
            }
        }
        //示波器部分功能的实现，散点使得数据可交互
        public List<TScatterPlotDraggableData> scatterPlotDraggable(TFrmScottPlotStatic aScottPlot, int aChannelId)
        {
            // Replaces one channel with a vertically draggable scatter that copies its line look.
            // Channels from aChannelId onward are removed and those after it re-added behind the
            // new plottable, so drawing order is kept and the original channel is not put back. On
            // an out-of-range id the method returns null rather than an empty list, so callers
            // must check for null.
            List<TScatterPlotDraggableData> result = new List<TScatterPlotDraggableData>();
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mScatterPlots.Length)
                {
                    MessageBox.Show("请确定要设置的通道下标是否正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                for (int i = aChannelId; i < aScottPlot.mScottPlotStaticData.mScatterPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Remove(aScottPlot.mScottPlotStaticData.mScatterPlots[i]);
                }

                // Dragging is allowed only along Y (DragEnabledX is false), so each point keeps
                // its X position.
                ScatterPlotDraggable scatterPlotDraggable = new ScatterPlotDraggable(aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].Xs, aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].Ys)
                {
                    DragCursor = ScottPlot.Cursor.WE,
                    DragEnabled = true,
                    DragEnabledX = false,
                    DragEnabledY = true
                };
                scatterPlotDraggable.LineColor = aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].LineColor;
                scatterPlotDraggable.LineStyle = aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].LineStyle;
                scatterPlotDraggable.LineWidth = aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].LineWidth;
                // Marker size 0 draws the draggable as a plain line like the channel it replaces.
                scatterPlotDraggable.MarkerSize = 0;
                aScottPlot.mFormsPlotStatic.Plot.Add(scatterPlotDraggable);
                // Channels after the replaced one are added back in their original order, after
                // the draggable.
                for (int i = aChannelId + 1; i < aScottPlot.mScottPlotStaticData.mScatterPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Add(aScottPlot.mScottPlotStaticData.mScatterPlots[i]);
                }
                //将拖动时修改数据的信息返回出去
                for (int i = 0; i < aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].Xs.Length; i++)
                {
                    if (aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].Ys[i] != scatterPlotDraggable.Ys[i])
                    {
                        TScatterPlotDraggableData data = new TScatterPlotDraggableData
                        {
                            mDragPointX = scatterPlotDraggable.Xs[i],
                            mDragPointYBefore = aScottPlot.mScottPlotStaticData.mScatterPlots[aChannelId].Ys[i],
                            mDragPointYAfter = scatterPlotDraggable.Ys[i]
                        };
                        result.Add(data);
                    }
                }
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mSignalPlots.Length)
                {
                    MessageBox.Show("请确定要设置的通道下标是否正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                for (int i = aChannelId; i < aScottPlot.mScottPlotStaticData.mSignalPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Remove(aScottPlot.mScottPlotStaticData.mSignalPlots[i]);
                }

                // Signal plots have no X array, so X values are generated from the point count and
                // sample period starting at 0. For example, 4 points at SampleRate 100 give 0,
                // 0.01, 0.02, 0.03.
                ScatterPlotDraggable scatterPlotDraggable = new ScatterPlotDraggable(DataGen.Consecutive(aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].PointCount, 1.0 / aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].SampleRate), aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].Ys)
                {
                    DragCursor = ScottPlot.Cursor.WE,
                    DragEnabled = true,
                    DragEnabledX = false,
                    DragEnabledY = true
                };
                scatterPlotDraggable.LineColor = aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].LineColor;
                scatterPlotDraggable.LineStyle = aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].LineStyle;
                scatterPlotDraggable.LineWidth = aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].LineWidth;
                scatterPlotDraggable.MarkerSize = 0;
                aScottPlot.mFormsPlotStatic.Plot.Add(scatterPlotDraggable);
                for (int i = aChannelId + 1; i < aScottPlot.mScottPlotStaticData.mSignalPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Add(aScottPlot.mScottPlotStaticData.mSignalPlots[i]);
                }

                //将拖动时修改数据的信息返回出去
                for (int i = 0; i < scatterPlotDraggable.Xs.Length; i++)
                {
                    if (aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].Ys[i] != scatterPlotDraggable.Ys[i])
                    {
                        TScatterPlotDraggableData data = new TScatterPlotDraggableData
                        {
                            mDragPointX = scatterPlotDraggable.Xs[i],
                            mDragPointYBefore = aScottPlot.mScottPlotStaticData.mSignalPlots[aChannelId].Ys[i],
                            mDragPointYAfter = scatterPlotDraggable.Ys[i]
                        };
                        result.Add(data);
                    }
                }
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mSignalConstPlots.Length)
                {
                    MessageBox.Show("请确定要设置的通道下标是否正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                for (int i = aChannelId; i < aScottPlot.mScottPlotStaticData.mSignalConstPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Remove(aScottPlot.mScottPlotStaticData.mSignalConstPlots[i]);
                }

                // Same X generation as the Signal branch, using the SignalConst plot's own point
                // count and sample rate.
                ScatterPlotDraggable scatterPlotDraggable = new ScatterPlotDraggable(DataGen.Consecutive(aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].PointCount, 1.0 / aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].SampleRate), aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].Ys)
                {
                    DragCursor = ScottPlot.Cursor.WE,
                    DragEnabled = true,
                    DragEnabledX = false,
                    DragEnabledY = true
                };
                scatterPlotDraggable.LineColor = aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].LineColor;
                scatterPlotDraggable.LineStyle = aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].LineStyle;
                scatterPlotDraggable.LineWidth = aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].LineWidth;
                scatterPlotDraggable.MarkerSize = 0;
                aScottPlot.mFormsPlotStatic.Plot.Add(scatterPlotDraggable);
                for (int i = aChannelId + 1; i < aScottPlot.mScottPlotStaticData.mSignalConstPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Add(aScottPlot.mScottPlotStaticData.mSignalConstPlots[i]);
                }

                //将拖动时修改数据的信息返回出去
                for (int i = 0; i < scatterPlotDraggable.Xs.Length; i++)
                {
                    if (aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].Ys[i] != scatterPlotDraggable.Ys[i])
                    {
                        TScatterPlotDraggableData data = new TScatterPlotDraggableData
                        {
                            mDragPointX = scatterPlotDraggable.Xs[i],
                            mDragPointYBefore = aScottPlot.mScottPlotStaticData.mSignalConstPlots[aChannelId].Ys[i],
                            mDragPointYAfter = scatterPlotDraggable.Ys[i]
                        };
                        result.Add(data);
                    }
                }
            }

            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                if (aChannelId >= aScottPlot.mScottPlotStaticData.mSignalXYPlots.Length)
                {
                    MessageBox.Show("请确定要设置的通道下标是否正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                for (int i = aChannelId; i < aScottPlot.mScottPlotStaticData.mSignalXYPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Remove(aScottPlot.mScottPlotStaticData.mSignalXYPlots[i]);
                }

                // SignalXY already has explicit X values, so they are passed straight to the
                // draggable.
                ScatterPlotDraggable scatterPlotDraggable = new ScatterPlotDraggable(aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].Xs, aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].Ys)
                {
                    DragCursor = ScottPlot.Cursor.WE,
                    DragEnabled = true,
                    DragEnabledX = false,
                    DragEnabledY = true
                };
                scatterPlotDraggable.LineColor = aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].LineColor;
                scatterPlotDraggable.LineStyle = aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].LineStyle;
                scatterPlotDraggable.LineWidth = aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].LineWidth;
                scatterPlotDraggable.MarkerSize = 0;
                aScottPlot.mFormsPlotStatic.Plot.Add(scatterPlotDraggable);
                for (int i = aChannelId + 1; i < aScottPlot.mScottPlotStaticData.mSignalXYPlots.Length; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.Add(aScottPlot.mScottPlotStaticData.mSignalXYPlots[i]);
                }

                //将拖动时修改数据的信息返回出去
                for (int i = 0; i < aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].Xs.Length; i++)
                {
                    if (aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].Ys[i] != scatterPlotDraggable.Ys[i])
                    {
                        TScatterPlotDraggableData data = new TScatterPlotDraggableData
                        {
                            mDragPointX = scatterPlotDraggable.Xs[i],
                            mDragPointYBefore = aScottPlot.mScottPlotStaticData.mSignalXYPlots[aChannelId].Ys[i],
                            mDragPointYAfter = scatterPlotDraggable.Ys[i]
                        };
                        result.Add(data);
                    }
                }
            }
            // If mPlotCategory matches no branch, nothing is changed and an empty list is returned
            // after the repaint.
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
            return result;
        }

        //存储结构体中，修改散点时所需要的三个参数
        public struct TScatterPlotDraggableData
        {
            /// <summary>
            /// X coordinate of a point whose Y differs between the original channel and its
            /// draggable replacement.
            /// </summary>
            public double mDragPointX;
            /// <summary>
            /// Y of that point in the original channel.
            /// </summary>
            public double mDragPointYBefore;
            /// <summary>
            /// Y of that point in the draggable replacement.
            /// </summary>
            public double mDragPointYAfter;
        }
        //多轴
        public void openOrCloseMultiAxis(TFrmScottPlotStatic aScottPlot, bool aOpenOrClose, List<string> aLabelName = null, bool aOpenHLine = false, Color aColor = default(Color))
        {
            // This form becomes the one Function_DoubleClick acts on, for both opening and
            // closing.
            mScottPlotAxis = aScottPlot;

            // Used only to place the optional horizontal lines: each starts at the channel's mean
            // Y times a random factor in [0, 1). For example, Ys {2, 4, 6} have mean 4, and a
            // factor of 0.5 puts the line at 2.
            Random random = new Random();
            // Channel count of the active category; it stays 0 if the category matches no branch,
            // which is then refused by the two-channel check below.
            int plotsLength = 0;
            if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                plotsLength = aScottPlot.mScottPlotStaticData.mScatterPlots.Length;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                plotsLength = aScottPlot.mScottPlotStaticData.mSignalPlots.Length;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                plotsLength = aScottPlot.mScottPlotStaticData.mSignalConstPlots.Length;
            }
            else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                plotsLength = aScottPlot.mScottPlotStaticData.mSignalXYPlots.Length;
            }
            if (aOpenOrClose == true && aScottPlot.mScottPlotStaticData.mIsOpenAxis == false)
            {
                //打开多轴功能
                aScottPlot.mFormsPlotStatic.Controls[1].DoubleClick += Function_DoubleClick;
                // Extra axes left from a previous session, which closing only hides, are removed
                // before the list is cleared. Indices 0 and 1 are the plot's built-in Y axes and
                // must not be removed.
                for (int i = 2; i < aScottPlot.mScottPlotStaticData.mAxis.Count; i++)
                {
                    aScottPlot.mFormsPlotStatic.Plot.RemoveAxis(aScottPlot.mScottPlotStaticData.mAxis[i]);
                }
                aScottPlot.mScottPlotStaticData.mAxis.Clear();
                aScottPlot.mScottPlotStaticData.mHLines.Clear();
                // With fewer than two channels an error is shown and mIsOpenAxis is not set; the
                // axis and line lists have already been cleared at this point.
                if (plotsLength < 2)
                {
                    MessageBox.Show("请保证要处理的示波器中至少有两个通道", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //添加额外的坐标轴
                aScottPlot.mFormsPlotStatic.Plot.YAxis2.Ticks(true);
                aScottPlot.mFormsPlotStatic.Plot.YAxis2.IsVisible = true;
                // Fixes the pairing used everywhere in multi-axis mode: mAxis[i] is the axis of
                // channel i, with channel 0 on the left YAxis and channel 1 on the right YAxis2.
                aScottPlot.mScottPlotStaticData.mAxis.Add(aScottPlot.mFormsPlotStatic.Plot.YAxis);
                aScottPlot.mScottPlotStaticData.mAxis.Add(aScottPlot.mFormsPlotStatic.Plot.YAxis2);
                for (int i = 0; i < plotsLength; i++)
                {
                    aScottPlot.mScottPlotStaticData.mHLines.Add(new HLine());
                    // Channels from 2 upward get a new axis: a placeholder is appended so index i
                    // exists, then replaced by the axis ScottPlot creates. Even channels go on the
                    // left and odd ones on the right, e.g. channel 2 left, 3 right, 4 left.
                    if (i > 1)
                    {
                        aScottPlot.mScottPlotStaticData.mAxis.Add(new ScottPlot.Renderable.Axis());
                        if (i % 2 == 0)
                        {
                            aScottPlot.mScottPlotStaticData.mAxis[i] = aScottPlot.mFormsPlotStatic.Plot.AddAxis(ScottPlot.Renderable.Edge.Left, i);
                        }
                        else
                        {
                            aScottPlot.mScottPlotStaticData.mAxis[i] = aScottPlot.mFormsPlotStatic.Plot.AddAxis(ScottPlot.Renderable.Edge.Right, i);
                        }
                        // AxisIndex i is what lets the channel's YAxisIndex = i below, and the
                        // marker in refreshMarkAndCrosshair, find this axis.
                        aScottPlot.mScottPlotStaticData.mAxis[i].AxisIndex = i;
                    }
                    // With no label list only the primary axis is labeled, with the form's
                    // mYLabel. With a list shorter than the channel count, the remaining axes stay
                    // unlabeled.
                    if (aLabelName == null)
                    {
                        aScottPlot.mFormsPlotStatic.Plot.YAxis.Label(aScottPlot.mScottPlotStaticData.mYLabel);
                    }
                    else if (aLabelName.Count > i)
                    {
                        aScottPlot.mScottPlotStaticData.mAxis[i].Label(aLabelName[i]);
                    }
                    if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
                    {
                        // The channel is moved onto its own axis, and the axis takes the channel's
                        // color so a reader can match scale to curve.
                        aScottPlot.mScottPlotStaticData.mScatterPlots[i].YAxisIndex = i;
                        aScottPlot.mScottPlotStaticData.mAxis[i].Color(aScottPlot.mScottPlotStaticData.mScatterPlots[i].Color);
                        if (aOpenHLine == true)
                        {
                            // The optional horizontal line is draggable, dashed, in the channel's
                            // color and on the channel's axis, so its Y is read in that channel's
                            // scale.
                            aScottPlot.mScottPlotStaticData.mHLines[i] = aScottPlot.mFormsPlotStatic.Plot.AddHorizontalLine(aScottPlot.mScottPlotStaticData.mScatterPlots[i].Ys.Sum() / aScottPlot.mScottPlotStaticData.mScatterPlots[i].Ys.Length *  random.NextDouble());
                            aScottPlot.mScottPlotStaticData.mHLines[i].DragEnabled = true;
                            aScottPlot.mScottPlotStaticData.mHLines[i].Color = aScottPlot.mScottPlotStaticData.mScatterPlots[i].Color;
                            aScottPlot.mScottPlotStaticData.mHLines[i].LineStyle = LineStyle.Dash;
                            aScottPlot.mScottPlotStaticData.mHLines[i].YAxisIndex = i;
                        }
                    }
                    else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                    {
                        aScottPlot.mScottPlotStaticData.mSignalPlots[i].YAxisIndex = i;
                        aScottPlot.mScottPlotStaticData.mAxis[i].Color(aScottPlot.mScottPlotStaticData.mSignalPlots[i].Color);
                        if (aOpenHLine == true)
                        {
                            aScottPlot.mScottPlotStaticData.mHLines[i] = aScottPlot.mFormsPlotStatic.Plot.AddHorizontalLine(aScottPlot.mScottPlotStaticData.mSignalPlots[i].Ys.Sum() / aScottPlot.mScottPlotStaticData.mSignalPlots[i].Ys.Length * random.NextDouble());
                            aScottPlot.mScottPlotStaticData.mHLines[i].DragEnabled = true;
                            aScottPlot.mScottPlotStaticData.mHLines[i].Color = aScottPlot.mScottPlotStaticData.mSignalPlots[i].Color;
                            aScottPlot.mScottPlotStaticData.mHLines[i].LineStyle = LineStyle.Dash;
                            aScottPlot.mScottPlotStaticData.mHLines[i].YAxisIndex = i;
                        }
                    }
                    else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                    {
                        aScottPlot.mScottPlotStaticData.mSignalConstPlots[i].YAxisIndex = i;
                        aScottPlot.mScottPlotStaticData.mAxis[i].Color(aScottPlot.mScottPlotStaticData.mSignalConstPlots[i].Color);
                        if (aOpenHLine == true)
                        {
                            aScottPlot.mScottPlotStaticData.mHLines[i] = aScottPlot.mFormsPlotStatic.Plot.AddHorizontalLine(aScottPlot.mScottPlotStaticData.mSignalConstPlots[i].Ys.Sum() / aScottPlot.mScottPlotStaticData.mSignalConstPlots[i].Ys.Length * random.NextDouble());
                            aScottPlot.mScottPlotStaticData.mHLines[i].DragEnabled = true;
                            aScottPlot.mScottPlotStaticData.mHLines[i].Color = aScottPlot.mScottPlotStaticData.mSignalConstPlots[i].Color;
                            aScottPlot.mScottPlotStaticData.mHLines[i].LineStyle = LineStyle.Dash;
                            aScottPlot.mScottPlotStaticData.mHLines[i].YAxisIndex = i;
                        }
                    }
                    else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                    {
                        aScottPlot.mScottPlotStaticData.mSignalXYPlots[i].YAxisIndex = i;
                        aScottPlot.mScottPlotStaticData.mAxis[i].Color(aScottPlot.mScottPlotStaticData.mSignalXYPlots[i].Color);
                        if (aOpenHLine == true)
                        {
                            aScottPlot.mScottPlotStaticData.mHLines[i] = aScottPlot.mFormsPlotStatic.Plot.AddHorizontalLine(aScottPlot.mScottPlotStaticData.mSignalXYPlots[i].Ys.Sum() / aScottPlot.mScottPlotStaticData.mSignalXYPlots[i].Ys.Length * random.NextDouble());
                            aScottPlot.mScottPlotStaticData.mHLines[i].DragEnabled = true;
                            aScottPlot.mScottPlotStaticData.mHLines[i].Color = aScottPlot.mScottPlotStaticData.mSignalXYPlots[i].Color;
                            aScottPlot.mScottPlotStaticData.mHLines[i].LineStyle = LineStyle.Dash;
                            aScottPlot.mScottPlotStaticData.mHLines[i].YAxisIndex = i;
                        }
                    }
                    // Every axis uses the stored Y label function, so customized Y tick text stays
                    // consistent across all channel axes.
                    if (aScottPlot.mScottPlotStaticData.mYLabelFunc != null)
                    {
                        aScottPlot.mScottPlotStaticData.mAxis[i].TickLabelFormat(aScottPlot.mScottPlotStaticData.mYLabelFunc);
                    }
                }
                aScottPlot.mFormsPlotStatic.Refresh(false, false);
                // The open state is recorded only after every channel is set up, which is what the
                // later repeat-open check and setAxisChannelLink depend on.
                aScottPlot.mScottPlotStaticData.mIsOpenAxis = aOpenOrClose;
                return;
            }
            else if (aOpenOrClose == true && aScottPlot.mScottPlotStaticData.mIsOpenAxis == true)
            {
                // A second open is refused so the double-click handler is not subscribed twice and
                // existing axes are not rebuilt under the user.
                MessageBox.Show("请不要重复打开多轴功能", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (aOpenOrClose == false && aScottPlot.mScottPlotStaticData.mIsOpenAxis == true)
            {
                //关闭前不能有高亮轴
                for (int i = 0; i < aScottPlot.mScottPlotStaticData.mHLines.Count; i++)
                {
                    // Each horizontal line is hidden rather than removed from the plot, and the
                    // axis at the same index is unlocked so no axis stays frozen by a highlight
                    // after closing.
                    aScottPlot.mScottPlotStaticData.mHLines[i].IsVisible = false;
                    mScottPlotAxis.mScottPlotStaticData.mAxis[i].LockLimits(false);
                }
                // Unsubscribed so double-clicks no longer toggle highlights once multi-axis mode
                // is off.
                aScottPlot.mFormsPlotStatic.Controls[1].DoubleClick -= Function_DoubleClick;
                //需要切换回原始轴
                aScottPlot.mFormsPlotStatic.Plot.YAxis.Label(aScottPlot.mScottPlotStaticData.mYLabel);
                // All channels return to Y axis 0, the single shared scale.
                for (int i = 0; i < plotsLength; i++)
                {
                    if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
                    {
                        aScottPlot.mScottPlotStaticData.mScatterPlots[i].YAxisIndex = 0;
                    }
                    else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                    {
                        aScottPlot.mScottPlotStaticData.mSignalPlots[i].YAxisIndex = 0;
                    }
                    else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                    {
                        aScottPlot.mScottPlotStaticData.mSignalConstPlots[i].YAxisIndex = 0;
                    }
                    else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                    {
                        aScottPlot.mScottPlotStaticData.mSignalXYPlots[i].YAxisIndex = 0;
                    }
                }
                // Extra axes are only hidden here; they are removed the next time multi-axis mode
                // is opened.
                if (aScottPlot.mScottPlotStaticData.mAxis.Count > 2)
                {
                    for (int i = 2; i < aScottPlot.mScottPlotStaticData.mAxis.Count; i++)
                    {
                        aScottPlot.mScottPlotStaticData.mAxis[i].IsVisible = false;
                    }
                }
                // The right axis keeps no ticks or label, leaving only the left axis as a visible
                // scale.
                aScottPlot.mFormsPlotStatic.Plot.YAxis2.Ticks(false);
                aScottPlot.mFormsPlotStatic.Plot.YAxis2.Label("");
                // default(Color) means the caller passed no color; black is then used to undo the
                // per-channel axis colors.
                if (aColor == default(Color))
                {
                    //原始默认的颜色
                    aColor = Color.Black;
                }
                aScottPlot.mFormsPlotStatic.Plot.YAxis.Color(aColor);
                aScottPlot.mFormsPlotStatic.Plot.YAxis2.Color(aColor);

                aScottPlot.mFormsPlotStatic.Refresh(false, false);
                // Recorded last, after every axis and channel has been reset.
                aScottPlot.mScottPlotStaticData.mIsOpenAxis = aOpenOrClose;
                return;
            }
            else if (aOpenOrClose == false && aScottPlot.mScottPlotStaticData.mIsOpenAxis == false)
            {
                // Closing when multi-axis mode is already off is refused with an error.
                MessageBox.Show("请不要重复关闭多轴功能", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        private void Function_DoubleClick(object sender, EventArgs e)
        {
            // Chooses the visible channel whose curve is vertically closest to the double-click
            // and toggles its highlight, if it lies within 3% of that channel's axis span. All
            // axes are locked first and only highlighted channels' axes are unlocked, so pan and
            // zoom then move only highlighted channels; if nothing is close enough, all axes stay
            // locked.
            int closestIndex = -1;
            // Starts far above any normal ratio; if no channel is visible it stays there, the 0.03
            // test fails, and nothing is toggled.
            double closestValue = 100000;
            for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mAxis.Count; i++)
            {
                mScottPlotAxis.mScottPlotStaticData.mAxis[i].LockLimits(true);
            }
            if (mScottPlotAxis.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
            {
                for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mScatterPlots.Length; i++)
                {
                    if (mScottPlotAxis.mScottPlotStaticData.mScatterPlots[i].IsVisible == true)
                    {
                        //以对应Y轴最大值最小值的差来计算一个比率值
                        (double mouseX, double mouseY) = mScottPlotAxis.mFormsPlotStatic.GetMouseCoordinates(0, i);
                        (double pointX, double pointY, int pointIndex) = mScottPlotAxis.mScottPlotStaticData.mScatterPlots[i].GetPointNearestX(mouseX);
                        // The mouse position is read in X axis 0 and the channel's own Y axis i,
                        // so mouse Y and point Y share one scale. Dividing the gap by that axis's
                        // span makes channels with different scales comparable: span 0 to 200,
                        // point 50 and mouse 54 give 4/200 = 0.02, which is under the 0.03
                        // threshold.
                        double average = (mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Min);
                        double tmp = Math.Abs((pointY - mouseY) / average);
                        if (tmp < closestValue)
                        {
                            closestValue = tmp;
                            closestIndex = i;
                        }
                    }
                }
                if (closestValue < 0.03)
                {
                    // Toggling means a second double-click near the same channel removes its
                    // highlight and leaves its axis locked.
                    mScottPlotAxis.mScottPlotStaticData.mScatterPlots[closestIndex].IsHighlighted = !mScottPlotAxis.mScottPlotStaticData.mScatterPlots[closestIndex].IsHighlighted;
                    for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mScatterPlots.Length; i++)
                    {
                        // Every highlighted channel, including ones highlighted earlier or by
                        // setAxisChannelLink, gets its axis unlocked again after the lock-all step
                        // above.
                        if (mScottPlotAxis.mScottPlotStaticData.mScatterPlots[i].IsHighlighted == true)
                        {
                            mScottPlotAxis.mScottPlotStaticData.mAxis[i].LockLimits(false);
                        }
                    }
                    return;
                }
            }
            else if (mScottPlotAxis.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
            {
                for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mSignalPlots.Length; i++)
                {
                    if (mScottPlotAxis.mScottPlotStaticData.mSignalPlots[i].IsVisible == true)
                    {
                        //以对应Y轴最大值最小值的差来计算一个比率值
                        (double mouseX, double mouseY) = mScottPlotAxis.mFormsPlotStatic.GetMouseCoordinates(0, i);
                        (double pointX, double pointY, int pointIndex) = mScottPlotAxis.mScottPlotStaticData.mSignalPlots[i].GetPointNearestX(mouseX);
                        double average = (mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Min);
                        double tmp = Math.Abs((pointY - mouseY) / average);
                        if (tmp < closestValue)
                        {
                            closestValue = tmp;
                            closestIndex = i;
                        }
                    }
                }
                if (closestValue < 0.03)
                {
                    mScottPlotAxis.mScottPlotStaticData.mSignalPlots[closestIndex].IsHighlighted = !mScottPlotAxis.mScottPlotStaticData.mSignalPlots[closestIndex].IsHighlighted;
                    for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mSignalPlots.Length; i++)
                    {
                        if (mScottPlotAxis.mScottPlotStaticData.mSignalPlots[i].IsHighlighted == true)
                        {
                            mScottPlotAxis.mScottPlotStaticData.mAxis[i].LockLimits(false);
                        }
                    }
                    return;
                }
            }
            else if (mScottPlotAxis.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
            {
                for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots.Length; i++)
                {
                    if (mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots[i].IsVisible == true)
                    {
                        //以对应Y轴最大值最小值的差来计算一个比率值
                        (double mouseX, double mouseY) = mScottPlotAxis.mFormsPlotStatic.GetMouseCoordinates(0, i);
                        (double pointX, double pointY, int pointIndex) = mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots[i].GetPointNearestX(mouseX);
                        double average = (mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Min);
                        double tmp = Math.Abs((pointY - mouseY) / average);
                        if (tmp < closestValue)
                        {
                            closestValue = tmp;
                            closestIndex = i;
                        }
                    }
                }
                if (closestValue < 0.03)
                {
                    mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots[closestIndex].IsHighlighted = !mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots[closestIndex].IsHighlighted;
                    for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots.Length; i++)
                    {
                        if (mScottPlotAxis.mScottPlotStaticData.mSignalConstPlots[i].IsHighlighted == true)
                        {
                            mScottPlotAxis.mScottPlotStaticData.mAxis[i].LockLimits(false);
                        }
                    }
                    return;
                }
            }
            else if (mScottPlotAxis.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
            {
                for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots.Length; i++)
                {
                    if (mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots[i].IsVisible == true)
                    {
                        //以对应Y轴最大值最小值的差来计算一个比率值
                        (double mouseX, double mouseY) = mScottPlotAxis.mFormsPlotStatic.GetMouseCoordinates(0, i);
                        (double pointX, double pointY, int pointIndex) = mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots[i]
                            .GetPointNearestX(mouseX);
                        double average = (mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Max - mScottPlotAxis.mScottPlotStaticData.mAxis[i].Dims.Min);
                        double tmp = Math.Abs((pointY - mouseY) / average);
                        if (tmp < closestValue)
                        {
                            closestValue = tmp;
                            closestIndex = i;
                        }
                    }
                }
                if (closestValue < 0.03)
                {
                    mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots[closestIndex].IsHighlighted = !mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots[closestIndex].IsHighlighted;
                    for (int i = 0; i < mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots.Length; i++)
                    {
                        if (mScottPlotAxis.mScottPlotStaticData.mSignalXYPlots[i].IsHighlighted == true)
                        {
                            mScottPlotAxis.mScottPlotStaticData.mAxis[i].LockLimits(false);
                        }
                    }
                }
            }
        }
        //设置示波器关联的通道,aLinkChannelIndex中存储的是关联的轴下标
        public void setAxisChannelLink(TFrmScottPlotStatic aScottPlot, List<int> aLinkChannelIndex)
        {
            // Only allowed in multi-axis mode, because the list entries are used directly as
            // indices into mAxis and the plottable array. Every axis is locked, then the listed
            // ones are unlocked and their channels highlighted, so {0, 2} lets only channels 0 and
            // 2 respond to pan and zoom. Channels highlighted earlier are not un-highlighted here.
            if (aScottPlot.mScottPlotStaticData.mIsOpenAxis == false)
            {
                MessageBox.Show("请先开启多轴功能", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            for (int i = 0; i < aScottPlot.mScottPlotStaticData.mAxis.Count; i++)
            {
                aScottPlot.mScottPlotStaticData.mAxis[i].LockLimits(true);
            }
            for (int i = 0; i < aLinkChannelIndex.Count; i++)
            {
                aScottPlot.mScottPlotStaticData.mAxis[aLinkChannelIndex[i]].LockLimits(false);
                if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
                {
                    aScottPlot.mScottPlotStaticData.mScatterPlots[aLinkChannelIndex[i]].IsHighlighted = true;
                }
                else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                {
                    aScottPlot.mScottPlotStaticData.mSignalPlots[aLinkChannelIndex[i]].IsHighlighted = true;
                }
                else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                {
                    aScottPlot.mScottPlotStaticData.mSignalConstPlots[aLinkChannelIndex[i]].IsHighlighted = true;
                }
                else if (aScottPlot.mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                {
                    aScottPlot.mScottPlotStaticData.mSignalXYPlots[aLinkChannelIndex[i]].IsHighlighted = true;
                }
            }
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }

        //水平线函数
        public void addHLine(TFrmScottPlotStatic aScottPlot, double y, Color aColor = default(Color), float aWidth = 2, LineStyle aLineStyle = LineStyle.Dot)
        {
            // default(Color) marks an omitted color and is replaced with red. The line is not
            // stored in any list, so clearVLine and multi-axis closing do not touch it.
            if (aColor == default(Color))
            {
                //原始的默认颜色
                aColor = Color.Red;
            }
            aScottPlot.mFormsPlotStatic.Plot.AddHorizontalLine(y, aColor, aWidth, aLineStyle);
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }
        //垂直线函数
        public void addVLine(TFrmScottPlotStatic aScottPlot, Color aColor = default(Color), float aWidth = 2, LineStyle aLineStyle = LineStyle.Dot, Func<double, double> aXLabelFuncVLine = null, Func<double, double> aYLabelFuncVLine = null)
        {
            // Adds a draggable vertical line at the midpoint of the current X range times a random
            // factor in [0, 1); with X from 0 to 10 and a factor of 0.4 it lands at 2. Inserting
            // at index 0 keeps the newest line first in mVLines.
            Random random = new Random();
            // The TVLine entry and its Y list exist before the plottable is created; the
            // placeholder VLine is replaced by the one AddVerticalLine returns.
            aScottPlot.mScottPlotStaticData.mVLines.Insert(0 , new TVLine());
            aScottPlot.mScottPlotStaticData.mVLines[0].mVLine = new VLine();
            aScottPlot.mScottPlotStaticData.mVLines[0].mY = new List<double>();

            if (aColor == default(Color))
            {
                //原始的颜色
                aColor = Color.Red;
            }
            aScottPlot.mScottPlotStaticData.mVLines[0].mVLine = aScottPlot.mFormsPlotStatic.Plot.AddVerticalLine(
                (
                    aScottPlot.mFormsPlotStatic.Plot.XAxis.Dims.Max + aScottPlot.mFormsPlotStatic.Plot.XAxis.Dims.Min
                ) / 2 * ( random.NextDouble() ),
            aColor, aWidth, aLineStyle);
            aScottPlot.mScottPlotStaticData.mVLines[0].mVLine.DragEnabled = true;
            // Dragging is handled by the form's own Function_Dragged handler.
            aScottPlot.mScottPlotStaticData.mVLines[0].mVLine.Dragged += aScottPlot.Function_Dragged;
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
            // When the X ticks were customized, a matching X label function for the vertical line
            // is required. Without one an error is shown and the method returns, with the line
            // already added to the plot and to mVLines.
            if (aScottPlot.mScottPlotStaticData.mXLabelFunc != null)
            {
                if (aXLabelFuncVLine == null)
                {
                    MessageBox.Show("由于X轴标签已进行变化，请输入(aXLabelFuncVLine参数,请清空垂直线并重新添加", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    aScottPlot.mScottPlotStaticData.mXLabelFuncVLine = aXLabelFuncVLine;
                }
            }
            // The same requirement for Y: customized Y ticks need aYLabelFuncVLine, otherwise an
            // error is shown after the line has already been added.
            if (aScottPlot.mScottPlotStaticData.mYLabelFunc != null)
            {
                if (aYLabelFuncVLine == null)
                {
                    MessageBox.Show("由于Y轴标签已进行变化，请输入(aYLabelFuncVLine参数,请清空垂直线并重新添加", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    aScottPlot.mScottPlotStaticData.mYLabelFuncVLine = aYLabelFuncVLine;
                }
            }
        }
        //清空垂线
        public void clearVLine(TFrmScottPlotStatic aScottPlot)
        {
            // An empty list is reported as an error and nothing is repainted.
            if (aScottPlot.mScottPlotStaticData.mVLines.Count <= 0)
            {
                MessageBox.Show("请在界面上有竖线的情况下清除竖线", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            for (int i = 0; i < aScottPlot.mScottPlotStaticData.mVLines.Count; i++)
            {
                // Lines are hidden rather than removed from the plot, then the list is emptied so
                // later code no longer sees them.
                aScottPlot.mScottPlotStaticData.mVLines[i].mVLine.IsVisible = false;
            }
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
            aScottPlot.mScottPlotStaticData.mVLines.Clear();
        }
        //自定义菜单内容
        public void addCustomMenuItem(TFrmScottPlotStatic aScottPlot, string aFunctionName, EventHandler aOnClick)
        {
            // Appends to the form's context menu each time it is called; the same name added twice
            // gives two entries.
            aScottPlot.mScottPlotStaticData.mcustomMenu.Items.Add(new ToolStripMenuItem(aFunctionName,null, aOnClick));
        }
        public void addCustomMenuItem(TFrmScottPlotDynamic aScottPlot, string aFunctionName, EventHandler aOnClick)
        {
            aScottPlot.mScottPlotDynamicData.mcustomMenu.Items.Add(new ToolStripMenuItem(aFunctionName, null, aOnClick));
        }

        //垂直线数据
        public class TVLine
        {
            /// <summary>
            /// Set by addVLine to the plottable returned by AddVerticalLine; mY is created empty
            /// there, and mX and mY are not filled by this class.
            /// </summary>
            public ScottPlot.Plottable.VLine mVLine;
            public double mX;
            public List<double> mY;
        }

        //动态示波器实时准实时显示转化为静态示波器
        public TFrmScottPlotStatic dynamicToStatic(TFrmScottPlotDynamic frmScottPlotDynamic)
        {
            // Builds a new static form showing the dynamic form's current buffers as SignalConst
            // channels, with the same labels, palette, style, X tick format, render window and X
            // limits. The new form is returned without being shown.
            TFrmScottPlotStatic frmScottPlotStatic = new TFrmScottPlotStatic();
            //设置Plot类型数据
            List<string> labels = new List<string>
            {
                frmScottPlotDynamic.mScottPlotDynamicData.mTitle,
                frmScottPlotDynamic.mScottPlotDynamicData.mXLabel,
                frmScottPlotDynamic.mScottPlotDynamicData.mYLabel
            };
            // setPlotData takes title, X label and Y label in that order from this list.
            frmScottPlotStatic.setPlotData(labels, frmScottPlotDynamic.mScottPlotDynamicData.mPalette,
                frmScottPlotDynamic.mScottPlotDynamicData.mStyle);
            //设置静态示波器内容
            int[] sampleRate = new int[frmScottPlotDynamic.mScottPlotDynamicData.mChannelNames.Count];
            // The dynamic form has one sample rate, so every static channel gets the same rate.
            for (int i = 0; i < sampleRate.Length; i++)
            {
                sampleRate[i] = frmScottPlotDynamic.mScottPlotDynamicData.mSampleRate;
            }
            List<double[]> yData = new List<double[]>();
            for (int i = 0; i < frmScottPlotDynamic.mScottPlotDynamicData.mChannelNames.Count; i++)
            {
                // Only as many buffers as there are channel names are taken, one Y array per
                // channel in name order.
                yData.Add(frmScottPlotDynamic.mScottPlotDynamicData.mSignalConstY[i]);
            }
            frmScottPlotStatic.createSignalConst(sampleRate, yData, frmScottPlotDynamic.mScottPlotDynamicData.mChannelNames);
            // The dynamic form's tick formatter is reused so the static X axis reads the same as
            // the live view.
            frmScottPlotStatic.mFormsPlotStatic.Plot.XAxis.TickLabelFormat(frmScottPlotDynamic.TickLabels);
            //设置渲染索引
            for (int i = 0; i < frmScottPlotDynamic.mScottPlotDynamicData.mChannelNames.Count; i++)
            {
                // MinRenderIndex and MaxRenderIndex limit drawing to the same slice of each buffer
                // that the dynamic view was showing.
                frmScottPlotStatic.mScottPlotStaticData.mSignalConstPlots[i].MinRenderIndex = frmScottPlotDynamic.mScottPlotDynamicData.mMinRenderIndex;
                frmScottPlotStatic.mScottPlotStaticData.mSignalConstPlots[i].MaxRenderIndex = frmScottPlotDynamic.mScottPlotDynamicData.mMaxRenderIndex;
            }
            //设置当前范围
            frmScottPlotStatic.mFormsPlotStatic.Plot.SetAxisLimitsX(
                frmScottPlotDynamic.mFormsPlotDynamic.Plot.GetAxisLimits().XMin,
                frmScottPlotDynamic.mFormsPlotDynamic.Plot.GetAxisLimits().XMax);
            // X limits were copied from the dynamic plot just before this, so the static plot
            // opens on the same time window.
            return frmScottPlotStatic;
        }

        //输出图像的数据
        public void outputPlotDatas(List<TFrmScottPlotStatic> aScottPlots, List<Func<double, double>> aXTickFuncs = null, List<Func<double, double>> aYTickFuncs = null)
        {
            // When given, the X and Y function lists need one entry per plot; function i
            // transforms every channel of plot i on export only.
            if (aXTickFuncs != null)
            {
                if (aXTickFuncs.Count != aScottPlots.Count)
                {
                    MessageBox.Show("请保证X输入的转换函数的数量正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            if (aYTickFuncs != null)
            {
                if (aYTickFuncs.Count != aScottPlots.Count)
                {
                    MessageBox.Show("请保证X输入的转换函数的数量正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The legacy .xls format written by HSSFWorkbook holds at most 65,536 rows and 256
            // columns per sheet, so a plot can have at most 128 channels and 65,535 points per
            // channel, after the header row.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = "PlotData.xls",
                Filter = " Plot文件 (*.xls)|*.xls"
            };
            // Cancelling the dialog is reported with an error box and nothing is written.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                MessageBox.Show("出错了", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // An existing file is deleted first; an IOException, for example when another
                // process has the file open, is reported and the export stops before any workbook
                // is built.
                if (File.Exists(saveFileDialog.FileName))
                {
                    //删除已有文件，以便覆盖
                    File.Delete(saveFileDialog.FileName);
                }
            }
            catch (IOException)
            {
                MessageBox.Show("文件已被进程占用", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            HSSFWorkbook workbook = new HSSFWorkbook();

            //Sheet是可以多个的.创建的Sheet个数与输入的数量相同
            List<HSSFSheet> sheets = new List<HSSFSheet> { };
            // One sheet per plot, named sheet1, sheet2 and so on in list order.
            for (int i = 0; i < aScottPlots.Count; i++)
            {
                string name = "sheet" + (i + 1);
                sheets.Add((HSSFSheet)workbook.CreateSheet(name));
            }

            //每个sheet对应的示波器的通道数可以不不同，此处为统一处理
            for (int i = 0; i < aScottPlots.Count; i++)
            {
                //行的存储需要放置在列表里
                List<HSSFRow> rows = new List<HSSFRow>();
                // Header row: channel j uses columns 2j and 2j+1, titled X- and Y- plus the
                // channel name. Channels A and B give X-A, Y-A, X-B, Y-B, the layout
                // ReadPlotsFromFile parses back.
                rows.Add((HSSFRow)sheets[i].CreateRow(0));
                //在创建行的时候 在一行上扩展出去所有的列
                for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mChannelNames.Count; j++)
                {
                    rows[0].CreateCell(j * 2).SetCellValue("X-" + aScottPlots[i].mScottPlotStaticData.mChannelNames[j]);
                    rows[0].CreateCell(j * 2 + 1).SetCellValue("Y-" + aScottPlots[i].mScottPlotStaticData.mChannelNames[j]);
                }
                //记录通道数据点个数的最大值，以便开辟所需要的行数
                if (aScottPlots[i].mScottPlotStaticData.mPlotCategory == TPlotCategory.eScatter)
                {
                    // Rows are created for the longest channel; shorter channels leave their lower
                    // cells empty, which ReadPlotsFromFile treats as the end of that channel.
                    int rowCount = 0;
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mChannelNames.Count; j++)
                    {
                        if (rowCount < aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Ys.Length)
                        {
                            rowCount = aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Ys.Length;
                        }
                    }
                    for (int j = 1; j < rowCount + 1; j++)
                    {
                        rows.Add((HSSFRow)sheets[i].CreateRow(j));
                    }
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mScatterPlots.Length; j++)
                    {
                        // X and Y are copied before any transform, so the exported numbers can
                        // change while the plottable arrays are left as they are.
                        double[] yTmp=new double[aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Xs.Length];
                        aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Xs.CopyTo(yTmp,0);
                        double[] yValue = new double[aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Ys.Length];
                        aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Ys.CopyTo(yValue,0);
                        if (aXTickFuncs != null)
                        {
                            double[] xTmp=new double[aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Xs.Length];
                            aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Xs.CopyTo(xTmp,0);
                            yTmp = xTmp.Select(aXTickFuncs[i]).ToArray();
                        }
                        if (aYTickFuncs != null)
                        {
                            double[] yTmp1=new double[aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Ys.Length];
                            aScottPlots[i].mScottPlotStaticData.mScatterPlots[j].Ys.CopyTo(yTmp1,0);
                            yValue = yTmp1.Select(aYTickFuncs[i]).ToArray();
                        }
                        // Data row x holds point x - 1, since row 0 is the header.
                        for (int x = 1; x < yValue.Length + 1; x++)
                        {
                            rows[x].CreateCell(j * 2).SetCellValue(yTmp[x - 1]);
                            rows[x].CreateCell(j * 2 + 1).SetCellValue(yValue[x - 1]);
                        }
                    }
                }
                else if (aScottPlots[i].mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignal)
                {
                    //记录通道数据点个数的最大值，以便开辟所需要的行数
                    int rowCount = 0;
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mChannelNames.Count; j++)
                    {
                        if (rowCount < aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.Length)
                        {
                            rowCount = aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.Length;
                        }
                    }
                    for (int j = 1; j < rowCount + 1; j++)
                    {
                        rows.Add((HSSFRow)sheets[i].CreateRow(j));
                    }
                    List<double[]> xArray = new List<double[]>();

                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mSignalPlots.Length; j++)
                    {
                        // X values are rebuilt from each channel's sample rate starting at 0: 3
                        // points at 50 Hz give 0, 0.02, 0.04.
                        xArray.Add(DataGen.Consecutive(aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.Length, 1.0 / aScottPlots[i].mScottPlotStaticData.mSampleRate[j]));
                    }
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mSignalPlots.Length; j++)
                    {
                        double[] xTmp=new double[xArray[j].Length];
                        xArray[j].CopyTo(xTmp,0);
                        double[] yValue=new double[aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.Length];
                        aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.CopyTo(yValue,0);
                        if (aXTickFuncs != null)
                        {
                            double[] xTmp1=new double[xArray[j].Length];
                            xArray[j].CopyTo(xTmp1,0);
                            xTmp = xTmp1.Select(aXTickFuncs[i]).ToArray();
                        }
                        if (aYTickFuncs != null)
                        {
                            double[] yTmp=new double[aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.Length];
                            aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.CopyTo(yTmp,0);
                            yValue = yTmp.Select(aYTickFuncs[i]).ToArray();
                        }
                        for (int x = 1; x < aScottPlots[i].mScottPlotStaticData.mSignalPlots[j].Ys.Length + 1; x++)
                        {
                            rows[x].CreateCell(j * 2).SetCellValue(xTmp[x - 1]);
                            rows[x].CreateCell(j * 2 + 1).SetCellValue(yValue[x - 1]);
                        }
                    }
                }
                else if (aScottPlots[i].mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalConst)
                {
                    //记录通道数据点个数的最大值，以便开辟所需要的行数
                    int rowCount = 0;
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mChannelNames.Count; j++)
                    {
                        if (rowCount < aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.Length)
                        {
                            rowCount = aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.Length;
                        }
                    }
                    for (int j = 1; j < rowCount + 1; j++)
                    {
                        rows.Add((HSSFRow)sheets[i].CreateRow(j));
                    }
                    List<double[]> xArray = new List<double[]>();
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mSignalConstPlots.Length; j++)
                    {
                        // Same X reconstruction as the Signal branch, from the per-channel
                        // mSampleRate entry.
                        xArray.Add(DataGen.Consecutive(aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.Length, 1.0 / aScottPlots[i].mScottPlotStaticData.mSampleRate[j]));
                    }
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mSignalConstPlots.Length; j++)
                    {
                        double[] xTmp=new double[xArray[j].Length];
                        xArray[j].CopyTo(xTmp,0);
                        double[] yValue=new double[aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.Length];
                        aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.CopyTo(yValue,0);
                        if (aXTickFuncs != null)
                        {
                            double[] xTmp1 = new double[xArray[j].Length];
                            xArray[j].CopyTo(xTmp1, 0);
                            xTmp = xTmp1.Select(aXTickFuncs[i]).ToArray();
                        }
                        if (aYTickFuncs != null)
                        {
                            double[] yTmp=new double[aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.Length];
                            aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.CopyTo(yTmp,0);
                            yValue = yTmp.Select(aYTickFuncs[i]).ToArray();
                        }
                        for (int x = 1; x < aScottPlots[i].mScottPlotStaticData.mSignalConstPlots[j].Ys.Length + 1; x++)
                        {
                            rows[x].CreateCell(j * 2).SetCellValue(xTmp[x - 1]);
                            rows[x].CreateCell(j * 2 + 1).SetCellValue(yValue[x - 1]);
                        }
                    }
                }
                else if (aScottPlots[i].mScottPlotStaticData.mPlotCategory == TPlotCategory.eSignalXY)
                {
                    //记录通道数据点个数的最大值，以便开辟所需要的行数
                    int rawCount = 0;
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mChannelNames.Count; j++)
                    {
                        if (rawCount < aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.Length)
                        {
                            rawCount = aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.Length;
                        }
                    }
                    for (int j = 1; j < rawCount + 1; j++)
                    {
                        rows.Add((HSSFRow)sheets[i].CreateRow(j));
                    }
                    // SignalXY keeps explicit X values, which are copied and exported like Scatter
                    // data.
                    for (int j = 0; j < aScottPlots[i].mScottPlotStaticData.mSignalXYPlots.Length; j++)
                    {
                        double[] xTmp = new double[aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Xs.Length];
                        aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Xs.CopyTo(xTmp,0);
                        double[] yValue = new double[aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.Length];
                        aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.CopyTo(yValue,0);
                        if (aXTickFuncs != null)
                        {
                            double[] xTmp1= new double[aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Xs.Length];
                            aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Xs.CopyTo(xTmp1,0);
                            xTmp = xTmp1.Select(aXTickFuncs[i]).ToArray();
                        }
                        if (aYTickFuncs != null)
                        {
                            double[] yTmp=new double[aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.Length];
                            aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.CopyTo(yTmp,0);
                            yValue = yTmp.Select(aYTickFuncs[i]).ToArray();
                        }
                        for (int x = 1; x < aScottPlots[i].mScottPlotStaticData.mSignalXYPlots[j].Ys.Length + 1; x++)
                        {
                            rows[x].CreateCell(j * 2).SetCellValue(xTmp[x - 1]);
                            rows[x].CreateCell(j * 2 + 1).SetCellValue(yValue[x - 1]);
                        }
                    }
                }
            }
            // FileMode.Create writes a fresh file, and the using block closes the stream once the
            // workbook has been written.
            using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
            {
                //保存成文件
                workbook.Write(fileStream);
            }
            MessageBox.Show("保存完毕", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        //输入图像的数据
        public void inputPlotDatas(TFrmScottPlotStatic aScottPlot, int aSheetIdx = 0)
        {
            // Loads one sheet of an .xls or .xlsx file into the form as Scatter channels.
            // Cancelling the dialog does nothing and shows no message.
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                InitialDirectory = "./",
                Title = "请选择Plot文件",

                Filter = "Plot文件|*.xls;*.xlsx"
            };
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                List<double[]> xRead = new List<double[]>();
                List<double[]> yRead = new List<double[]>();
                List<string> channelName = new List<string>();
                // Any read failure has already shown its own message; this adds a general failure
                // notice and leaves the plot unchanged.
                if (ReadPlotsFromFile(fileDialog.FileName, ref xRead, ref yRead, ref channelName, aSheetIdx) == false)
                {
                    MessageBox.Show("文件读取失败", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //修改示波器模型
                if (aScottPlot.mScottPlotStaticData.mPlotCategory != TPlotCategory.eScatter)
                {
                    MessageBox.Show("示波器" + aScottPlot.mScottPlotStaticData.mTitle + "已被转化为Scatter类型");
                    aScottPlot.mScottPlotStaticData.mPlotCategory = TPlotCategory.eScatter;
                }
                // Clearing every stored function lets the two tick-customizing calls below pass
                // their repeat-use check and removes formatting left from the old data.
                aScottPlot.mScottPlotStaticData.mXTickFunc = null;
                aScottPlot.mScottPlotStaticData.mYTickFunc = null;
                aScottPlot.mScottPlotStaticData.mXLabelFunc = null;
                aScottPlot.mScottPlotStaticData.mYLabelFunc = null;
                aScottPlot.mScottPlotStaticData.mXLabelFuncVLine = null;
                aScottPlot.mScottPlotStaticData.mYLabelFuncVLine = null;
                // Identity transforms with two-decimal labels reset the tick text and crosshair
                // readout before the file data is plotted; 3.14159 is displayed as 3.14.
                Func<double, double> f = x => x;
                Func<double, string> d = x => x.ToString("N2");
                customizeXAxisTick(aScottPlot, f, d);
                customizeYAxisTick(aScottPlot, f, d);
                // Channels are created from the file's X arrays, Y arrays and names after the
                // formats are set, so the new data shows under them.
                aScottPlot.createScatter(xRead, yRead, channelName);
                MessageBox.Show("文件读取成功", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private bool ReadPlotsFromFile(string aFileName, ref List<double[]> aXs, ref List<double[]> aYs, ref List<string> aChannelNames, int aSheetIdx)
        {
            // Reads channel names and X/Y columns from the sheet at aSheetIdx in the layout
            // outputPlotDatas writes, appending to the three lists passed in. Returns false after
            // showing a message on any format problem.
            IWorkbook workbook = null;
            FileStream fileStream=null;
            try {
                fileStream = new FileStream(aFileName, FileMode.Open, FileAccess.Read);
            }
            catch(IOException)
            {
                MessageBox.Show("文件已被进程占用", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // .xlsx is tested before .xls because .xls is a prefix of .xlsx; XSSF then reads the
            // newer format and HSSF the legacy one.
            if (aFileName.IndexOf(".xlsx") > 0)
            {
                workbook = new XSSFWorkbook(fileStream);
            }
            else if (aFileName.IndexOf(".xls") > 0)
            {
                workbook = new HSSFWorkbook(fileStream);
            }
            // aSheetIdx is zero-based, so a workbook with 1 sheet accepts only index 0.
            if (workbook.NumberOfSheets < aSheetIdx + 1)
            {
                MessageBox.Show("文件格式不正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            //取指定下标的sheet
            ISheet currentSheet = workbook.GetSheetAt(aSheetIdx);
            //精确到了文件第row行，cell列
            int channelCount = 0;
            IRow firstRow = currentSheet.GetRow(0);
            // Integer division pairs header cells into channels: 5 cells give 2 channels, and the
            // fifth is ignored.
            channelCount = firstRow.Cells.Count / 2;
            for (int i = 0; i < channelCount * 2; i += 2)
            {
                // Only the X header of each pair is checked and read; its X- prefix is removed to
                // recover the channel name, and the Y header is not used.
                if (firstRow.GetCell(i).CellType != CellType.String)
                {
                    MessageBox.Show("文件格式不正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                string tmp = firstRow.GetCell(i).StringCellValue.Replace("X-", "");
                aChannelNames.Add(tmp);
            }
            //遍历所有的行，记录行数
            int rowCount = currentSheet.LastRowNum + 1;
            for (int i = 0; i < channelCount; i++)
            {
                List<double> xTmp = new List<double>();
                List<double> yTmp = new List<double>();
                // Rows are read until a channel's X or Y cell is missing, so shorter channels end
                // early. Numeric cells are rounded to two decimals (1.236 becomes 1.24), error
                // cells become NaN, and any other cell type aborts the read.
                for (int j = 1; j < rowCount; j++)
                {
                    if (currentSheet.GetRow(j).GetCell(i * 2) == null)
                    {
                        break;
                    }
                    if (currentSheet.GetRow(j).GetCell(i * 2).CellType == CellType.Numeric)
                    {
                        xTmp.Add(Math.Round(currentSheet.GetRow(j).GetCell(i * 2).NumericCellValue, 2));
                    }
                    else if (currentSheet.GetRow(j).GetCell(i * 2).CellType == CellType.Error)
                    {
                        xTmp.Add(Double.NaN);
                    }
                    else
                    {
                        MessageBox.Show("文件格式不正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    //存储Y值
                    if (currentSheet.GetRow(j).GetCell(i * 2 + 1) == null)
                    {
                        break;
                    }
                    if (currentSheet.GetRow(j).GetCell(i * 2 + 1).CellType == CellType.Numeric)
                    {
                        yTmp.Add(Math.Round(currentSheet.GetRow(j).GetCell(i * 2 + 1).NumericCellValue, 2));
                    }
                    else if (currentSheet.GetRow(j).GetCell(i * 2 + 1).CellType == CellType.Error)
                    {
                        yTmp.Add(Double.NaN);
                    }
                    else
                    {
                        MessageBox.Show("文件格式不正确", "报错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                // One X array and one Y array per channel, in column order, matching the names
                // added above.
                aXs.Add(xTmp.ToArray());
                aYs.Add(yTmp.ToArray());
            }

            // Closed on the success path once every channel has been read.
            fileStream.Close();
            return true;
        }

        //指定示波器的X、Y坐标轴的范围，合法性由ScottPlot内部包含
        public void setXRange(TFrmScottPlotStatic aScottPlot,double aXMin,double aXMax)
        {
            // Sets the X range and repaints; ScottPlot's SetAxisLimitsX acts on the primary X
            // axis.
            aScottPlot.mFormsPlotStatic.Plot.SetAxisLimitsX(aXMin, aXMax);
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }
        public void setYRange(TFrmScottPlotStatic aScottPlot, double aYMin, double aYMax)
        {
            // SetAxisLimitsY with no axis index targets the primary Y axis, so in multi-axis mode
            // only channel 0's scale changes.
            aScottPlot.mFormsPlotStatic.Plot.SetAxisLimitsY(aYMin, aYMax);
            aScottPlot.mFormsPlotStatic.Refresh(false, false);
        }
        #endregion
    }
}
