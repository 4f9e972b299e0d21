/*
 * A WPF panel for entering weld parameters. Three shape flags (pipe intersection, whole circle,
 * continuous curve) and the weld type drive several computed Visibility properties, which decide
 * which weld positions and option panels are shown. Setting a flag raises PropertyChanged and may
 * also force a selection in cboWeldPos. GetWeldParams reads the text boxes back into a JObject,
 * parsing numbers with a fixed '.' decimal separator. Checkbox handlers show or hide sub-panels
 * and pass changes on through the btnSamePosStateEvent and act_discontinue_weld callbacks.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json.Linq;

namespace DigitalTwin.SelfUI
{
    /// <summary>
    /// Interaction logic for WeldParamControl.xaml
    /// </summary>
    public partial class WeldParamControl1 : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 切换起弧收弧文本框情况
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only kClosed hides the arc start and end push panel; kOpen and kNone both leave it
        /// visible, while kOpen still hides the flat and vertical items the same way kClosed does.
        /// </summary>
        public enum ContinuousCurveType
        {
            kNone,
            kClosed,
            kOpen
        }

        /// <summary>
        /// The setter stores the value, notifies, and then selects cboWeldPos index 0 when true; a
        /// false value leaves the current selection alone.
        /// </summary>
        public bool IsPipeIntersecting
        {
            get => is_pipe_intersecting;
            set
            {
                is_pipe_intersecting = value;
                NotifyPropertyChanged();

                if (is_pipe_intersecting)
                {
                    cboWeldPos.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 整圆焊缝
        /// </summary>
        public bool IsWholeCircle
        {
            get => m_is_whole_circle;
            set
            {
                // When several shape flags are set in turn, the last setter that forces an index
                // wins: setting IsPipeIntersecting and then IsWholeCircle to true leaves index 1
                // selected.
                m_is_whole_circle = value;
                NotifyPropertyChanged();

                // 如果是整圆
                if (m_is_whole_circle)
                {
                    // 设置为平焊位置
                    cboWeldPos.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// 是否是连续曲线
        /// </summary>
        public ContinuousCurveType IsContinuousCurve
        {
            get => m_is_continuous_curve;

            set
            {
                m_is_continuous_curve = value;
                NotifyPropertyChanged();

                // 如果是连续曲线
                if (m_is_continuous_curve != ContinuousCurveType.kNone)
                {
                    // 设置为平焊位置
                    cboWeldPos.SelectedIndex = 1;
                }
            }
        }

        private bool is_pipe_intersecting;

        private bool m_is_whole_circle;
        private WeldType m_weld_type;
        private ContinuousCurveType m_is_continuous_curve;
        public WeldType CurWeldType
        {
            get => m_weld_type;
            set
            {
                m_weld_type = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// None of the Visibility properties below has a backing field or raises its own
        /// notification; each is recomputed from the flags whenever it is read.
        /// </summary>
        public System.Windows.Visibility cboItemWeldPose_Flat_Visibility
        {
            get
            {
                // 平焊
                if ((!IsWholeCircle
                && IsContinuousCurve == ContinuousCurveType.kNone) || IsPipeIntersecting)
                {
                    return Visibility.Visible;
                }
                else
                    return Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility cboItemWeldPose_FlatFillet_Visibility
        {
            get
            {
                // 平角焊
                if (!IsPipeIntersecting)
                {
                    return Visibility.Visible;
                }
                else
                    return Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility cboItemWeldPose_Vertical_Visibility
        {
            get
            {
                // 立焊
                if (!IsWholeCircle
                    && IsContinuousCurve == ContinuousCurveType.kNone
                    && !IsPipeIntersecting)
                {
                    return Visibility.Visible;
                }
                else
                    return Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility stkEnterAndLeavePush_Visibility
        {
            get
            {
                // 圆形，连续曲线闭合连接，不需要起收弧参数
                if (!IsWholeCircle
                && IsContinuousCurve != ContinuousCurveType.kClosed
                && !IsPipeIntersecting)
                {
                    return Visibility.Visible;
                }
                else
                    return Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility OptDiscontinue_Visibility
        {
            get
            {

                // 圆形，连续曲线，都不需要间断焊
                if (!IsWholeCircle
                && IsContinuousCurve == ContinuousCurveType.kNone
                && m_weld_type == WeldType.kFillet
                && !IsPipeIntersecting)
                {
                    return Visibility.Visible;
                }
                else
                    return Visibility.Collapsed;
            }
        }

        public Visibility stkDistToStart_Visibility
        {
            get
            {
                // 对接起弧位置的输入框要隐藏
                if (!IsWholeCircle
                    && !IsPipeIntersecting)
                {
                    return Visibility.Visible;
                }
                else
                {
                    // Hidden, unlike Collapsed in the other properties, keeps the panel's layout
                    // space while it is invisible.
                    return Visibility.Hidden;
                }
            }
        }

        public bool IsButtJoint;
        public System.Globalization.NumberFormatInfo NbProvider;

        public WeldParamControl1()
        {
            this.InitializeComponent();
            NbProvider = new System.Globalization.NumberFormatInfo();
            NbProvider.NumberDecimalSeparator = ".";
            NbProvider.NumberGroupSeparator = ",";

            this.stkWeldParamControl.DataContext = this;
        }

        public void InitialCheckBox()
        {
            // Setting IsChecked from code does not raise Click, so the Click handlers below do not
            // run from here.
            chkDiscontinuousWelding.IsChecked = false;
            chkWeldUp.IsChecked = false;
            chkSameDisc.IsChecked = false;
        }

        public JObject GetWeldParams()
        {
            dynamic json = new JObject();

            json.weldPose = Convert.ToInt32(cboWeldPos.SelectedIndex);
            json.weldWireLen = Convert.ToDouble(ntxtWeldWireLen.Text, NbProvider);
            json.distToStart = Convert.ToDouble(ntxtDistToStart.Text, NbProvider);
            json.distToEnd = Convert.ToDouble(ntxtDistToEnd.Text, NbProvider);
            json.pushAngle = Convert.ToDouble(ntxtPushOpt.Text, NbProvider);

            // 手动模式
            if (chkManWeldParams.Visibility == Visibility.Collapsed)
            {
                json.manualWeldParam = false;
            }
            else
            {
                json.manualWeldParam = true;
                json.pitchAngle = Convert.ToDouble(ntxtPitchAngle.Text, NbProvider);
                json.selfRotate = Convert.ToDouble(ntxtSelfRotate.Text, NbProvider);
                json.startPush = Convert.ToDouble(ntxtEnterpush.Text, NbProvider);
                json.endPush = Convert.ToDouble(ntxtLeavePush.Text, NbProvider);
            }
            return json;
        }

        private void manualParam_Click(object sender, RoutedEventArgs e)
        {
            // The callback is raised before the panel visibility changes, whereas
            // manualParam_Unchecked collapses the panel first and then raises it.
            btnSamePosStateEvent?.Invoke();

            if ((sender as CheckBox).IsChecked == true)
            {
                chkManWeldParams.Visibility = Visibility.Visible;
            }
            else
            {
                chkManWeldParams.Visibility = Visibility.Collapsed;
            }
        }

        public btnSamePosState btnSamePosStateEvent;
        private void manualParam_Unchecked(object sender, RoutedEventArgs e)
        {
            this.chkManWeldParams.Visibility = Visibility.Collapsed;
            btnSamePosStateEvent?.Invoke();
        }

        private void ntxtDistToStart_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateButtjointStyle();
        }

        public void UpdateButtjointStyle()
        {
            double ntxtdis = 0.0;
            // If the text does not parse, the method logs the error and returns, so the current
            // colour and weight stay as they are.
            try
            {
                ntxtdis = Convert.ToDouble(ntxtDistToStart.Text, NbProvider);
            }
            catch (Exception RevitEx)
            {
                Console.WriteLine("error ：" + RevitEx.Message);
                return;
            }

            // 如果是对接，并且起弧距离小于3mm
            if (IsButtJoint && ntxtdis < 3)
            {
                ntxtDistToStart.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9500"));
                ntxtDistToStart.FontWeight = FontWeights.Bold;
            }
            else
            {
                // 恢复原始颜色
                if (ntxtDistToStart.FontWeight == FontWeights.Bold)
                {
                    ntxtDistToStart.Foreground = Brushes.White;
                    ntxtDistToStart.FontWeight = FontWeights.Normal;
                }
            }
        }

        // 间断焊，多段连续焊
        private void DiscontinuousWelding_Click(object sender, RoutedEventArgs e)
        {
            var btn = (sender as CheckBox);

            if (btn == null)
            {
                return;
            }

            if (btn.IsChecked.Value)
            {
                this.stkDiscontinuousWelding.Visibility = System.Windows.Visibility.Visible;
                // The same checked state drives both the sub-panel's visibility and the option's
                // background, so the two change together.
                OptDiscontinue.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#434346"));
            }
            else
            {
                this.stkDiscontinuousWelding.Visibility = Visibility.Collapsed;
                OptDiscontinue.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2d2d30"));
            }

            // The callback is called with null sender and null event arguments, so subscribers
            // must handle nulls.
            NumTextBox_DiscWeld_LostFocus();
        }

        // 抬枪
        private void WeldUp_Click(object sender, RoutedEventArgs e)
        {
            var btn = (sender as CheckBox);

            if (btn == null)
            {
                return;
            }

            if (this.ntxtWeldUpHeight != null)
            {
                // The height box is enabled exactly when the lift option is checked.
                this.ntxtWeldUpHeight.IsEnabled = btn.IsChecked.Value;
            }
            NumTextBox_DiscWeld_LostFocus();
        }

        private void SameDisc_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Invoked by the discontinuous-weld and weld-lift handlers, and by
        /// NumTextBox_DiscWeld_LostFocus when it is wired as a text-changed handler.
        /// </summary>
        public Action<object,TextChangedEventArgs> act_discontinue_weld = null;
        private void NumTextBox_DiscWeld_LostFocus(object sender=null,TextChangedEventArgs e=null)
        {
            if (act_discontinue_weld != null)
            {
                act_discontinue_weld(sender, e);
            }
        }

        private void ntxtPushOpt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit clears an earlier highlight on the push-angle box by restoring white text
            // at normal weight.
            ntxtPushOpt.Foreground = Brushes.White;
            ntxtPushOpt.FontWeight = FontWeights.Normal;
        }
    }
}
