/*
 * Search-parameter panel for the box-column search type, bound to itself as DataContext. Edits in
 * any of the four numeric text boxes are forwarded to a callback set by the caller, and the manual
 * check box toggles ManualStatus, which drives the derived visibility and background properties.
 * UpdateSearchParam loads values from a JObject only when its searchType matches this panel's.
 * GetSearchParam writes them back, adding the four values only in manual mode.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DigitalTwin.SelfUI
{
    /// <summary>
    /// BoxColumnSearchParam.xaml 的交互逻辑
    /// </summary>
    public partial class BoxColumnSearchParam : UserControl, INotifyPropertyChanged
    {
        #region Attribute
        // Public define
        public event PropertyChangedEventHandler PropertyChanged;
        public delegate void SearchParamChangeFunc(object sender, RoutedEventArgs e);

        private SearchParamChangeFunc m_search_param_change_func;
        private bool manual_status;
        #endregion Attribute

        #region Private method
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Tags every JObject this panel produces and filters the ones it accepts.
        /// </summary>
        private TSearchType m_search_type = TSearchType.kBoxColumnSearch;

        public BoxColumnSearchParam()
        {
            InitializeComponent();
            this.DataContext = this;
            // All four edit boxes share one handler, so the callback cannot tell which value
            // changed except through sender.
            ntxtEdtSearchHeight.TextChanged += SearchParamChanged;
            ntxtEdtRotationAngle.TextChanged += SearchParamChanged;
            ntxtEdtPushPullAngle.TextChanged += SearchParamChanged;
            ntxtEdtPitchAngle.TextChanged += SearchParamChanged;
        }

        // 参数发生变化后的回调函数
        public SearchParamChangeFunc SearchParamChangedFunc
        {
            // The getter is private, so outside code can set the callback but not read it.
            private get { return m_search_param_change_func; }
            set { m_search_param_change_func = value; }
        }

        // 参数发生变化的功能函数
        private void SearchParamChanged(object sender, RoutedEventArgs e)
        {
            // With no callback set, edits are just ignored.
            if (m_search_param_change_func != null)
            {
                SearchParamChangedFunc(sender, e);
            }
        }
        #endregion Private method

        #region Binding
        public bool ManualStatus
        {
            get { return manual_status; }
            set
            {
                manual_status = value;
                // Raised with an empty name, which WPF bindings take as all properties changed, so
                // the read-only manual_param_visibility and manual_search_background are re-read
                // too.
                NotifyPropertyChanged();
            }
        }

        public Visibility manual_param_visibility
        {
            get { return manual_status ? Visibility.Visible : Visibility.Collapsed; }
        }

        public string manual_search_background
        {
            get { return manual_status ? "#434346" : "#2d2d30"; }
        }

        private void manualSearch_Checked(object sender, RoutedEventArgs e)
        {
            ManualStatus = true;
        }

        private void manualSearch_Unchecked(object sender, RoutedEventArgs e)
        {
            ManualStatus = false;
        }
        #endregion Binding

        #region Public method
        /// <summary>
        /// With min 10 and max 30 the edit box is set to the midpoint 20 and bounded to 10 to 30;
        /// only the two range labels are rounded to two decimals.
        /// </summary>
        public void UpdateSearchHeightRange(double min, double max)
        {
            ntxtSearchHeightMin.Value = Math.Round(min, 2);
            ntxtSearchHeightMax.Value = Math.Round(max, 2);
            ntxtEdtSearchHeight.Value = (max - min) / 2 + min;
            ntxtEdtSearchHeight.MinValue = (decimal)min;
            ntxtEdtSearchHeight.MaxValue = (decimal)max;
        }

        public void UpdateSearchParam(JObject a_search_param)
        {
            // A parameter object for another search type leaves every control unchanged.
            if ((int)a_search_param["searchType"] != (int)m_search_type)
            {
                return;
            }

            chkManualSearch.IsChecked = (bool)a_search_param["is_manual"];
            ntxtEdtSearchHeight.Value = (double)a_search_param["search_height"];
            // Clamps the loaded height into the current range: with bounds 10 to 30, a stored 45
            // becomes 30 and a stored 5 becomes 10.
            ntxtEdtSearchHeight.Value = Math.Min((double)ntxtEdtSearchHeight.MaxValue,
                Math.Max(ntxtEdtSearchHeight.Value, (double)ntxtEdtSearchHeight.MinValue));
            ntxtEdtRotationAngle.Value = (double)a_search_param["rotation_angle"];
            ntxtEdtPushPullAngle.Value = (double)a_search_param["push_pull_angle"];
            ntxtEdtPitchAngle.Value = (double)a_search_param["pitch_angle"];
        }

        public JObject GetSearchParam()
        {
            JObject search_param = new JObject();
            search_param["searchType"] = (int)m_search_type;
            // IsChecked is a nullable bool; a null value is not equal to false, so it falls
            // through and the four values are written as well.
            search_param["is_manual"] = chkManualSearch.IsChecked;
            if (chkManualSearch.IsChecked == false)
            {
                return search_param;
            }

            search_param["search_height"] = ntxtEdtSearchHeight.Value;
            search_param["rotation_angle"] = ntxtEdtRotationAngle.Value;
            search_param["push_pull_angle"] = ntxtEdtPushPullAngle.Value;
            search_param["pitch_angle"] = ntxtEdtPitchAngle.Value;
            return search_param;
        }
        #endregion Public method
    }
}
