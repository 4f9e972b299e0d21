/*
 * Turns a palette or style name into the matching built-in ScottPlot palette or plot style.
 * Matching is exact and case-sensitive on the strings in each switch, and any other name, null
 * included, gets a default rather than an error.
 */
using ScottPlot;
using ScottPlot.Styles;

namespace CyvoZo {
    /// <summary>
    /// Stateless helpers: both methods can be called without any setup.
    /// </summary>
    public static class TGetType {

        /// <summary>
        /// Sixteen names are recognised, each spelled like the ScottPlot.Palette member it returns,
        /// so a new palette needs a new case here.
        /// </summary>
        public static IPalette getPalette(string palette) {
            switch (palette) {
            case "Frost":
                return ScottPlot.Palette.Frost;
            case "Redness":
                return ScottPlot.Palette.Redness;
            case "PolarNight":
                return ScottPlot.Palette.PolarNight;
            case "OneHalfDark":
                return ScottPlot.Palette.OneHalfDark;
            case "OneHalf":
                return ScottPlot.Palette.OneHalf;
            case "Nord":
                return ScottPlot.Palette.Nord;
            case "Nero":
                return ScottPlot.Palette.Nero;
            case "Microcharts":
                return ScottPlot.Palette.Microcharts;
            case "SnowStorm":
                return ScottPlot.Palette.SnowStorm;
            case "Tsitsulin":
                return ScottPlot.Palette.Tsitsulin;
            case "Dark":
                return ScottPlot.Palette.Dark;
            case "ColorblindFriendly":
                return ScottPlot.Palette.ColorblindFriendly;
            case "Category20":
                return ScottPlot.Palette.Category20;
            case "Category10":
                return ScottPlot.Palette.Category10;
            case "Aurora":
                return ScottPlot.Palette.Aurora;
            case "Amber":
                return ScottPlot.Palette.Amber;
            }

            // Unknown, empty or null names, and names with different casing such as "frost", all
            // end up here with Category20.
            return ScottPlot.Palette.Category20;
        }

        /// <summary>
        /// Fifteen style names map one-to-one to the ScottPlot.Style members of the same name.
        /// </summary>
        public static IStyle getStyle(string style) {
            switch (style) {
            case "Black":
                return ScottPlot.Style.Black;
            case "Blue1":
                return ScottPlot.Style.Blue1;
            case "Blue2":
                return ScottPlot.Style.Blue2;
            case "Blue3":
                return ScottPlot.Style.Blue3;
            case "Burgundy":
                return ScottPlot.Style.Burgundy;
            case "Control":
                return ScottPlot.Style.Control;
            case "Default":
                return ScottPlot.Style.Default;
            case "Gray1":
                return ScottPlot.Style.Gray1;
            case "Gray2":
                return ScottPlot.Style.Gray2;
            case "Hazel":
                return ScottPlot.Style.Hazel;
            case "Light1":
                return ScottPlot.Style.Light1;
            case "Light2":
                return ScottPlot.Style.Light2;
            case "Monospace":
                return ScottPlot.Style.Monospace;
            case "Pink":
                return ScottPlot.Style.Pink;
            case "Seaborn":
                return ScottPlot.Style.Seaborn;
            }

            // Any unmatched name gets Default, which is also what "Default" returns, so a caller
            // cannot tell a typo from an explicit choice.
            return ScottPlot.Style.Default;
        }
    }
}
