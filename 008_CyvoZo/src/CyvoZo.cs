using System.Drawing;

namespace CyvoZo
{
    #region Constant definition
    public enum MarkerShape   // Marker shape has the same index with as ScottPlot library. It is not recommeded to change it.
    {
        /// <summary>
        /// Values are implicit, so none is 0, and inserting or reordering a member shifts every
        /// later index.
        /// </summary>
        none,
        filledCircle,
        filledSquare,
        openCircle,
        openSquare,
        filledDiamond,
        openDiamond,
        asterisk,
        hashTag,
        cross,
        Ex,
        verticalBar,
        TriangleUp,
        triDown,
        filledTriangleUp,
        filledTriangleDown,
        openTriangleUp,
        openTriangleDown
    };

    public enum LineStyle
    {
        /// <summary>
        /// None is 0, so an unset LineStyle means no line.
        /// </summary>
        None,
        Solid,
        Dash,
        DashDot,
        DashDotDot,
        Dot
    }

    public enum TPlotCategory
    {
        eScatter,
        eSignal,      // one signal per plot. Upper plot shows signal and lower plot shows FFT.
        eSignalConst, // user gives constant value, and it will be used as signal. Makes one plot as signal is appeaded with constant value
        eSignalXY,    // uses two signals - x and y. One is plot as x-signal, second one as y-signal
    }
    #endregion Constant definition)

    #region Structure definition
    /// <summary>
    /// Angle and distance are plain stored fields, not derived from the points, so whoever changes
    /// startPt or endPt must also update them.
    /// </summary>
    public struct TLine
    {
        public PointF startPt;
        public PointF endPt;
        public float angle;
        public float distance;
    }
    #endregion
}
