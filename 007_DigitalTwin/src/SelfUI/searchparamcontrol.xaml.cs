/*
 * Shows the weld search-parameter panel. It exposes computed Visibility and enable properties for
 * binding, with the control as its own DataContext. It checks the entered values and packs them
 * into one JObject per search type, and it exchanges that JSON with the backend through
 * Proxyer.Proxy string commands. UpdateSearchParam pulls the stored parameters into the controls.
 * btnUpdateSearch_Click runs the reverse path: it sends the JSON, reloads it and colours the
 * button from the backend's validity reply. Most edits go through SearchParamChanged, which marks
 * the state invalid and calls the CheckBtnOK callback. The box-column layout hands both directions
 * to grdBoxColumnSearch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DigitalTwin.SelfUI;

namespace DigitalTwin.SelfUI
{
    /// <summary>
    /// SearchParamControl interaction logic
    /// </summary>
    public partial class SearchParamControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Assist-curve uuids behind cboSearch2, where combo item i maps to weldIds[i].
        /// UpdateCBSearch2Items assigns it by reference, so it points at one of the two lists below
        /// rather than holding its own copy.
        /// </summary>
        List<string> weldIds = new List<string>();
        /// <summary>
        /// Uuids fetched with argument 0 of GetAssistCurveList; this is the list that cboSearch2
        /// shows.
        /// </summary>
        List<string> start_pnt_assist_curves_uuid = new List<string>();
        /// <summary>
        /// Uuids fetched with argument 1; they stay out of the combo box until
        /// SwapStartAndEndAssistCurveList exchanges the two lists.
        /// </summary>
        List<string> end_pnt_assist_curves_uuid = new List<string>();
        /// <summary>
        /// While false, the ColorState setter turns eValid into eInValid and btnUpdateSearch_Click
        /// returns at once.
        /// </summary>
        public bool m_weld_status_valid;
        /// <summary>
        /// Holds the colour state; it is the DataContext of btnUpdateSearch and stkSearchcontent,
        /// so a change to State recolours those elements.
        /// </summary>
        TColorStateBinder color_state_binder = new TColorStateBinder();
        /// <summary>
        /// Set only after InitializeComponent, so selection handlers raised while the XAML applies
        /// initial selections return early.
        /// </summary>
        bool m_is_init;
        
        bool is_series_weld = false;

        #region 后台通信协议交互状态数据
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller passes an empty name, which WPF reads as "all properties changed", so every
        /// computed visibility property is re-read after any state change.
        /// </summary>
        void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Mirrors chkManualSearch; most visibility getters below collapse their group while it is
        /// false.
        /// </summary>
        bool manual_status = false;

        bool is_pipe_intersecting = false;

        bool pipe_intersection_manual_status = false;

        /// <summary>
        /// Current search type, taken from cboSearchStyle's index or from the pipe-intersection
        /// combo; it picks both the check list and the JSON builder.
        /// </summary>
        TSearchType m_search_type = TSearchType.eUnknownSearch;

        SearchParamControl.SearchParamUIControlType m_param_ui_type = SearchParamControl.SearchParamUIControlType.kUniversal;
        /// <summary>
        /// Setting eValid while m_weld_status_valid is false stores eInValid instead, so a backend
        /// reply of "true" for an invalid weld still shows as invalid.
        /// </summary>
        public TColorState ColorState
        {
            get => color_state_binder.State;
            set
            {
                color_state_binder.State = value;
                if (color_state_binder.State == TColorState.eValid && !m_weld_status_valid)
                {
                    color_state_binder.State = TColorState.eInValid;
                }
            }
        }


        /// <summary>
        /// The combo's index cast to uint; a SelectedIndex of -1 comes out as uint.MaxValue.
        /// </summary>
        public uint SearchMode
        {
            get { return (uint)cboSearchMode.SelectedIndex; }
            set { cboSearchMode.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Visible only for a single weld, with butt-joint search off and a search mode other than
        /// index 4. The setters below read it and assign it straight to stkJointType.
        /// </summary>
        public Visibility stk_joint_type_visibility
        {
            get
            {
                if (!IsSeriesWeld && !ButtJointSearchEnable && cboSearchMode.SelectedIndex != 4)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            set { }
        }


        /// <summary>
        /// Only the true branch changes controls: it disables double search, reference search and
        /// continuous-curve search. Setting false leaves those items as they were.
        /// </summary>
        public bool IsSeriesWeld
        {
            get => is_series_weld;
            set
            {
                is_series_weld = value;
                NotifyPropertyChanged("");

                if (is_series_weld == true)
                {
                    cboItemDoubleSearch.IsEnabled = false;
                    cboItemReferenceSearch.IsEnabled = false;
                    stkJointType.Visibility = stk_joint_type_visibility;
                    ContinuousCurveSearchEnable = false;
                }
            }
        }


        /// <summary>
        /// Reference search stays disabled for series welds whatever a_status is.
        /// </summary>
        public void SetReferenceSearchEnableStatus(bool a_status)
        {
            cboItemReferenceSearch.IsEnabled = !IsSeriesWeld && a_status;
        }

        /// <summary>
        /// The getter reads the combo item's IsEnabled, so the item itself stores the flag.
        /// Enabling butt-joint search disables start-point, double and continuous-curve search, and
        /// disabling it does the reverse. The joint-type stack is recomputed last because its
        /// visibility depends on this flag.
        /// </summary>
        public bool ButtJointSearchEnable
        {
            private get => buttJointSearchItem.IsEnabled;
            set
            {
                buttJointSearchItem.IsEnabled = value;
                buttJointSearch.IsEnabled = value;
                startPointSearch.IsEnabled = !value;
                cboItemDoubleSearch.IsEnabled = !value;
                ContinuousCurveSearchEnable = !value;
                stkJointType.Visibility = stk_joint_type_visibility;
            }
        }


        /// <summary>
        /// The flag lives in the controls' IsEnabled; the mode entry and the style item always
        /// switch together.
        /// </summary>
        public bool ContinuousCurveSearchEnable
        {
            private get => continuousCurveSearch.IsEnabled;
            set
            {
                continuousCurveSearch.IsEnabled = value;
                continuousCurveSearchItem.IsEnabled = value;
            }
        }


        #endregion

        #region Constructor
        /// <summary>
        /// Handlers are attached only after InitializeComponent, so values loaded from XAML don't
        /// mark the parameters invalid. The check map is built here because GetUniversalSearchParam
        /// indexes it without a ContainsKey test.
        /// </summary>
        public SearchParamControl()
        {
            InitializeComponent();
            // The box-column grid reports its edits through the same handler, so both layouts
            // share one invalidation path.
            grdBoxColumnSearch.SearchParamChangedFunc = SearchParamChanged;
            m_is_init = true;

            // Bindings resolve against this control's properties, while the update button and the
            // content panel bind to the colour-state holder.
            this.DataContext = this;
            btnUpdateSearch.DataContext = color_state_binder;
            stkSearchcontent.DataContext = color_state_binder;

            InitSearchParamCheckFuncMap();

            cboSearchStyle.SelectionChanged += SearchParamChanged;
            ntxtEdtSearchHeight.TextChanged += SearchParamChanged;
            ntxtEdtCamaDist.TextChanged += SearchParamChanged;
            ntxtEdtSearchStartParam.TextChanged += SearchParamChanged;
            ntxtEdtSearchEndParam.TextChanged += SearchParamChanged;
            cboSearch2.SelectionChanged += SearchParamChanged;
            ntxtEdtAssistSearchStartParam.TextChanged += SearchParamChanged;
            ntxtEdtAssistSearchEndParam.TextChanged += SearchParamChanged;
            ntxtEdtRotateAngleParam.TextChanged += SearchParamChanged;
            ntxtEdtPushAngleParam.TextChanged += SearchParamChanged;
            ntxtEdtPitchAngleParam.TextChanged += SearchParamChanged;
            ntxtEdtLinearSearchBackDistParam.TextChanged += SearchParamChanged;
            chkSkip.Click += SearchParamChanged;
        }

        #endregion

        #region 手动寻位
        public bool IsPipeIntersecting
        {
            get => is_pipe_intersecting;
            set
            {
                is_pipe_intersecting = value;
                NotifyPropertyChanged("");
            }
        }


        public bool ManualStatus
        {
            get => manual_status;

            set
            {
                manual_status = value;
                NotifyPropertyChanged("");
            }
        }


        public bool PipeIntersectionManualStatus
        {
            get => pipe_intersection_manual_status;

            set
            {
                pipe_intersection_manual_status = value;
                NotifyPropertyChanged("");
            }
        }


        public TSearchType SearchType
        {
            get => m_search_type;

            set
            {
                m_search_type = value;
                NotifyPropertyChanged("");
            }
        }


        /// <summary>
        /// True whenever the joint type is not index 1, including when nothing is selected (-1).
        /// </summary>
        public bool BaseFourSearchTypeEnable
        {
            get => cboJointType.SelectedIndex != 1;
        }


        /// <summary>
        /// In manual mode the height range shows for every search type except lap-joint search.
        /// </summary>
        public Visibility search_height_range_visibility
        {
            get
            {
                if (!manual_status || m_search_type == TSearchType.eLapJointSearch)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        public Visibility search_height_status
        {
            get
            {
                if (!manual_status)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        /// <summary>
        /// Hidden for butt- and lap-joint search, whose JSON builders send no CamaDist.
        /// </summary>
        public Visibility camera_dist_visibility
        {
            get
            {
                if (!manual_status || m_search_type == TSearchType.eButtJointSearch || m_search_type == TSearchType.eLapJointSearch)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        /// <summary>
        /// Butt- and lap-joint JSON carries no start/end interval, so the interval boxes are hidden
        /// for them.
        /// </summary>
        public Visibility search_interval_visibility
        {
            get
            {
                if (!manual_status || m_search_type == TSearchType.eButtJointSearch || m_search_type == TSearchType.eLapJointSearch)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        /// <summary>
        /// Only arc and four-point search use an assist curve; they are also the only types that
        /// run CheckAssistSearchInterval.
        /// </summary>
        public Visibility assist_edge_visibility
        {
            get
            {
                if (!manual_status || (m_search_type != TSearchType.eArcSearch && m_search_type != TSearchType.eFourPntSearch))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        /// <summary>
        /// Single-weld fly search; fly_search_angle_param_visibility covers the series-weld case,
        /// so at most one of the two is visible.
        /// </summary>
        public Visibility euler_param_visibility
        {
            get
            {
                if (is_series_weld || !manual_status || m_search_type != TSearchType.eFlySearch)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        /// <summary>
        /// Back distance is shown for fly and butt-joint search, which both read
        /// ntxtEdtLinearSearchBackDistParam.
        /// </summary>
        public Visibility fly_back_dist_visibility
        {
            get
            {
                if (!manual_status || (m_search_type != TSearchType.eFlySearch && m_search_type != TSearchType.eButtJointSearch))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        public Visibility scan_curve_back_dist_visibility
        {
            get
            {
                if (!manual_status || m_search_type != TSearchType.eScanCurveSearch)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        public bool CmbbxtmCylinderIntersectionEnable
        {
            get => IsPipeIntersecting;
        }


        public bool CmbbxtmScanCurveEnable
        {
            get => IsPipeIntersecting;
        }


        /// <summary>
        /// Back and fly search always send searchStartParam 0, so the start box is read-only for
        /// them.
        /// </summary>
        public bool search_start_param_read_only
        {
            get => m_search_type == TSearchType.eFlySearch || m_search_type == TSearchType.eBackSearch;
            private set { }
        }


        /// <summary>
        /// Returns one of two colour strings chosen by manual mode.
        /// </summary>
        public string manual_search_background
        {
            get
            {
                if (manual_status)
                {
                    return "#434346";
                }
                else
                {
                    return "#2d2d30";
                }
            }
        }


        public Visibility fly_search_angle_param_visibility
        {
            get
            {
                if (!is_series_weld || !manual_status || m_search_type != TSearchType.eFlySearch)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            private set { }
        }


        public Visibility search_mode_visibility   
        {
            get
            {
                if (is_pipe_intersecting)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        /// <summary>
        /// Same rule as stk_joint_type_visibility, plus the condition that the pipe is not
        /// intersecting.
        /// </summary>
        public Visibility joint_type_visibility   
        {
            get
            {
                if (cboSearchMode.SelectedIndex != 4 && !IsSeriesWeld && !ButtJointSearchEnable && !is_pipe_intersecting)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }


        public Visibility pipe_intersection_search_type_visibility
        {
            get
            {
                if (is_pipe_intersecting)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }


        public Visibility pipe_intersection_search_manual_visibility
        {
            get
            {
                if (pipe_intersection_manual_status)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }


        /// <summary>
        /// Hidden in mode 4 and for pipe intersections, which use their own manual checkbox.
        /// </summary>
        public Visibility stk_manual_search_visibility
        {
            get
            {
                if (cboSearchMode.SelectedIndex != 4 && !is_pipe_intersecting)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }


        /// <summary>
        /// Set by SearchParamInit from the backend. It decides whether UpdateSearchParam and
        /// btnUpdateSearch_Click work on the universal controls or on grdBoxColumnSearch.
        /// </summary>
        public SearchParamControl.SearchParamUIControlType ParamUIType
        {
            get => m_param_ui_type;

            set
            {
                m_param_ui_type = value;
                NotifyPropertyChanged("");
            }
        }


        /// <summary>
        /// Exactly one of this and BoxColumnParamVisibility is Visible at a time.
        /// </summary>
        public Visibility UiversalParamVisibility
        {
            get
            {
                if (ParamUIType != SearchParamControl.SearchParamUIControlType.kUniversal)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        public Visibility BoxColumnParamVisibility
        {
            get
            {
                if (ParamUIType != SearchParamControl.SearchParamUIControlType.kBoxColumn)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        public enum SearchParamUIControlType
        {
            kUniversal,
            kBoxColumn
        };
        #endregion

        #region 手动寻位检查方法定义
        /// <summary>
        /// A validator that shows its own message where needed and returns false to stop the
        /// parameters being built.
        /// </summary>
        delegate bool SearchParamCheck();

        /// <summary>
        /// A search type missing from the map makes the indexer throw KeyNotFoundException;
        /// btnUpdateSearch_Click swallows it, so nothing is sent. An empty list means no checks.
        /// </summary>
        Dictionary<TSearchType, List<SearchParamCheck>> m_search_param_checkfunc_map;

        /// <summary>
        /// Back and fly search check the main interval, while four-point and arc search also check
        /// the assist interval. Butt, lap, continuous, cylinder-intersection and scan-curve search
        /// get empty lists.
        /// </summary>
        private void InitSearchParamCheckFuncMap()
        {
            m_search_param_checkfunc_map = new Dictionary<TSearchType, List<SearchParamCheck>>();
            m_search_param_checkfunc_map[TSearchType.eBackSearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eBackSearch].Add(CheckSearchInterval);

            m_search_param_checkfunc_map[TSearchType.eFourPntSearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eFourPntSearch].Add(CheckSearchInterval);
            m_search_param_checkfunc_map[TSearchType.eFourPntSearch].Add(CheckAssistSearchInterval);

            m_search_param_checkfunc_map[TSearchType.eArcSearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eArcSearch].Add(CheckSearchInterval);
            m_search_param_checkfunc_map[TSearchType.eArcSearch].Add(CheckAssistSearchInterval);

            m_search_param_checkfunc_map[TSearchType.eFlySearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eFlySearch].Add(CheckSearchInterval);

            m_search_param_checkfunc_map[TSearchType.eButtJointSearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eLapJointSearch] = new List<SearchParamCheck>();

            m_search_param_checkfunc_map[TSearchType.eContinuousCurveSearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eFitCylinderIntersectCurveSearch] = new List<SearchParamCheck>();
            m_search_param_checkfunc_map[TSearchType.eScanCurveSearch] = new List<SearchParamCheck>();
        }

        /// <summary>
        /// Passes only when start is strictly below end; for example 0.2 and 0.8 pass, while 0.5
        /// and 0.5 fail.
        /// </summary>
        private bool CheckSearchInterval()
        {
            if (ntxtEdtSearchStartParam.Value > ntxtEdtSearchEndParam.Value)
            {
                MessageBox.Show("寻位参数无效", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.ServiceNotification);
            }

            return ntxtEdtSearchStartParam.Value < ntxtEdtSearchEndParam.Value;
        }

        /// <summary>
        /// Fails when no assist curve is selected or when the assist start is not below the assist
        /// end.
        /// </summary>
        private bool CheckAssistSearchInterval()
        {
            if (cboSearch2.SelectedIndex < 0 || ntxtEdtAssistSearchStartParam.Value >= ntxtEdtAssistSearchEndParam.Value)
            {
                MessageBox.Show("辅助寻位参数无效", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.ServiceNotification);
            }

            return cboSearch2.SelectedIndex >= 0 && ntxtEdtAssistSearchStartParam.Value < ntxtEdtAssistSearchEndParam.Value;
        }

        #endregion

        #region 手动寻位参数构造
        /// <summary>
        /// The start is sent as 0 whatever the box holds; only the end and the camera distance come
        /// from the controls. Fly search builds on this object.
        /// </summary>
        private JObject GetBackSearchJsonParam()
        {
            return new JObject()
            {
                ["searchStartParam"] = 0,
                ["searchEndParam"] = ntxtEdtSearchEndParam.Value,
                ["CamaDist"] = ntxtEdtCamaDist.Value
            };
        }

        /// <summary>
        /// The casts throw if a key is missing or null; UpdateSearchParam catches the exception and
        /// only logs it.
        /// </summary>
        private void SetBackSearchParam(JObject a_search_param)
        {
            ntxtEdtSearchStartParam.Value = 0;
            ntxtEdtSearchEndParam.Value = (double)a_search_param["searchEndParam"];
            ntxtEdtCamaDist.Value = (int)a_search_param["CamaDist"];

        }

        /// <summary>
        /// Indexes weldIds with the combo selection, which CheckAssistSearchInterval has required
        /// to be at least 0 before this builder runs.
        /// </summary>
        private JObject GetFourPntSearchJsonParam()
        {
            return new JObject()
            {
                ["CamaDist"] = ntxtEdtCamaDist.Value,
                ["searchStartParam"] = ntxtEdtSearchStartParam.Value,
                ["searchEndParam"] = ntxtEdtSearchEndParam.Value,
                ["search2"] = weldIds[cboSearch2.SelectedIndex],
                ["AssistSearchStartParam"] = ntxtEdtAssistSearchStartParam.Value,
                ["AssistSearchEndParam"] = ntxtEdtAssistSearchEndParam.Value
            };
        }

        /// <summary>
        /// Restores the assist choice by looking up the stored uuid in weldIds. If the uuid is
        /// absent, for example because the curve list changed, the selection is cleared to -1 and
        /// the assist check fails until the user picks a curve again.
        /// </summary>
        private void SetFourPntSearchParam(JObject a_search_param)
        {
            ntxtEdtCamaDist.Value = (int)a_search_param["CamaDist"];
            ntxtEdtSearchStartParam.Value = (double)a_search_param["searchStartParam"];
            ntxtEdtSearchEndParam.Value = (double)a_search_param["searchEndParam"];
            ntxtEdtAssistSearchStartParam.Value = (double)a_search_param["AssistSearchStartParam"];
            ntxtEdtAssistSearchEndParam.Value = (double)a_search_param["AssistSearchEndParam"];

            bool is_find = false;

            string uuid = (string)a_search_param["selectedAssistSearch"];

            for (int i = 0; i < weldIds.Count; i++)
            {
                if (weldIds[i] == uuid)
                {
                    cboSearch2.SelectedIndex = i;
                    is_find = true;
                    break;
                }
            }

            if (!is_find)
            {
                cboSearch2.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Fetches both curve lists, argument 0 for the start list and 1 for the end list; the
        /// combo box ends up showing the start list.
        /// </summary>
        public void UpdateAssistCurveList()
        {
            UpdateAssistCurveList(Proxyer.Proxy.GetCmdData("GetAssistCurveList", 0), true);
            UpdateAssistCurveList(Proxyer.Proxy.GetCmdData("GetAssistCurveList", 1), false);
        }

        /// <summary>
        /// Clears the target list first so repeated refreshes don't pile up duplicates. If the
        /// start list is empty at that point, the combo is rebound at once, so an empty reply
        /// leaves an empty combo rather than old entries.
        /// </summary>
        private void UpdateAssistCurveList(string a_string_search_param, bool is_start = true)
        {
            if (is_start)
            {
                start_pnt_assist_curves_uuid.Clear();
            }
            else
            {
                end_pnt_assist_curves_uuid.Clear();
            }

            if (start_pnt_assist_curves_uuid.Count == 0)
            {
                UpdateCBSearch2Items(start_pnt_assist_curves_uuid);
            }

            if (a_string_search_param == "")
            {
                return;
            }

            JObject search_param = JObject.Parse(a_string_search_param);

            if (!search_param.ContainsKey("searchCurves"))
            {
                return;
            }

            // Each element must carry a uuid; its position becomes the 1-based number shown in
            // cboSearch2.
            foreach (var search_curve in search_param["searchCurves"].ToList())
            {
                if (is_start)
                {
                    start_pnt_assist_curves_uuid.Add((string)search_curve["uuid"]);
                }
                else
                {
                    end_pnt_assist_curves_uuid.Add((string)search_curve["uuid"]);
                }
            }

            // Rebinds to the start list even when the end list was filled, so end-point curves
            // only reach the combo after a swap.
            UpdateCBSearch2Items(start_pnt_assist_curves_uuid);
        }

        /// <summary>
        /// Swaps the list references, not their contents, then shows the new start list; calling it
        /// twice restores the first order.
        /// </summary>
        public void SwapStartAndEndAssistCurveList()
        {
            List<string> t = start_pnt_assist_curves_uuid;
            start_pnt_assist_curves_uuid = end_pnt_assist_curves_uuid;
            end_pnt_assist_curves_uuid = t;
            UpdateCBSearch2Items(start_pnt_assist_curves_uuid);
        }

        /// <summary>
        /// Items show 1-based numbers only. Three uuids give entries 1, 2 and 3, and selection
        /// index i maps back to weldIds[i]. Clearing the items also drops the current selection.
        /// </summary>
        private void UpdateCBSearch2Items(List<string> a_uuid_list)
        {
            weldIds = a_uuid_list;

            cboSearch2.Items.Clear();
            for (int i = 0; i < weldIds.Count; i++)
            {
                ComboBoxItem item = new ComboBoxItem()
                {
                    Content = i + 1
                };

                cboSearch2.Items.Add(item);
            }
        }

        /// <summary>
        /// One row of lvwLinearSearchParamList, filled by UpdateLinearSearchParam; linear_weldidx
        /// is the row index and linear_weldname is that index plus 1 as text.
        /// </summary>
        class TLinearSearchParam
        {
            public string linear_weldname { set; get; }
            public double linear_selfrot { set; get; }
            public int linear_weldidx { set; get; }
            public double linear_push { set; get; }
            public double linear_pitch { set; get; }
            public double linear_backdist { set; get; }
        };
        /// <summary>
        /// For series welds, each row is sent as its own set_linear_param command before the common
        /// JSON is built, and the assist selection is cleared. The result is the back-search object
        /// plus four linear fields.
        /// </summary>
        private JObject GetFlySearchJsonParam()
        {
            if (IsSeriesWeld)
            {

                foreach (TLinearSearchParam tmp in this.lvwLinearSearchParamList.Items)
                {
                    JObject paramObj = new JObject();
                    paramObj["idx"] = tmp.linear_weldidx; //工位索引
                    paramObj["linear_push"] = tmp.linear_push;
                    paramObj["linear_pitch"] = tmp.linear_pitch;
                    paramObj["linear_backdist"] = tmp.linear_backdist;
                    paramObj["linear_selfrot"] = tmp.linear_selfrot;
                    Proxyer.Proxy.SetCmdParam("set_linear_param", paramObj.ToString());
                }

                cboSearch2.SelectedIndex = -1;
            }

            JObject search_param = GetBackSearchJsonParam();
            search_param["LinearSearchPush"] = ntxtEdtPushAngleParam.Value;
            search_param["LinearSearchSelf"] = ntxtEdtRotateAngleParam.Value;
            search_param["LinearSearchPitch"] = ntxtEdtPitchAngleParam.Value;
            search_param["LinearSearchBackDist"] = ntxtEdtLinearSearchBackDistParam.Value;


            return search_param;
        }

        /// <summary>
        /// Reads the keys that GetFlySearchJsonParam writes; SetBackSearchParam resets the start
        /// box to 0 first.
        /// </summary>
        private void SetFlySearchParam(JObject a_search_param)
        {
            SetBackSearchParam(a_search_param);
            ntxtEdtRotateAngleParam.Value = (double)a_search_param["LinearSearchSelf"];
            ntxtEdtPushAngleParam.Value = (double)a_search_param["LinearSearchPush"];
            ntxtEdtPitchAngleParam.Value = (double)a_search_param["LinearSearchPitch"];
            ntxtEdtLinearSearchBackDistParam.Value = (double)a_search_param["LinearSearchBackDist"];
        }

        /// <summary>
        /// A fixed whole-curve interval from 0.0 to 1.0; no control values are read, which matches
        /// the empty check list for this type.
        /// </summary>
        private JObject GetFitCylinderIntersectCurveSearchParam()
        {
            return new JObject()
            {
                ["searchStartParam"] = 0.0,
                ["searchEndParam"] = 1.0
            };
        }


        private JObject GetScanCurveSearchParam()
        {
            return new JObject()
            {
                ["searchStartParam"] = 0.0,
                ["searchEndParam"] = 1.0
            };
        }

        /// <summary>
        /// Loads only the camera distance and the back distance; the back-distance box is shared
        /// with fly and lap-joint search.
        /// </summary>
        private void SetButtJointSearchJsonParam(JObject a_search_param)
        {
            ntxtEdtCamaDist.Value = (int)a_search_param["CamaDist"];
            ntxtEdtLinearSearchBackDistParam.Value = (double)a_search_param["LinearSearchBackDist"];
        }

        /// <summary>
        /// Only the back distance is sent; GetUniversalSearchParam adds the common fields
        /// afterwards.
        /// </summary>
        private JObject GetButtJointSearchJsonParam()
        {
            return new JObject()
            {
                ["ButtJointBackDist"] = ntxtEdtLinearSearchBackDistParam.Value

            };
        }

        private JObject GetLapJointSearchJsonParam()
        {
            return new JObject()
            {
                ["LapJointBackDist"] = ntxtEdtLinearSearchBackDistParam.Value
            };
        }

        /// <summary>
        /// No type-specific fields; the object receives only the common fields appended by
        /// GetUniversalSearchParam.
        /// </summary>
        private JObject GetContCurveSearchJsonParam()
        {
            return new JObject();
        }

        private void SetContCurveSearchParam(JObject a_search_param)
        {
        }

        /// <summary>
        /// When checked in pipe-intersection mode, the style handler runs first so SearchType
        /// becomes a pipe-intersection type before the change is flagged.
        /// </summary>
        private void chkPipeIntersectionManualSearch_CheckedChanged(object sender, RoutedEventArgs e)
        {
            PipeIntersectionManualStatus = chkPipeIntersectionManualSearch.IsChecked == true;
            if (chkPipeIntersectionManualSearch.IsChecked == true && IsPipeIntersecting)
            {
                CboPipeIntersectionSearchStyle_SelectionChanged(sender, null);
            }
            SearchParamChanged(sender, e);
        }

        /// <summary>
        /// Index 1 selects scan-curve search; any other index, including -1, selects
        /// cylinder-intersection fitting. Other methods also call it directly with null arguments.
        /// </summary>
        private void CboPipeIntersectionSearchStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkPipeIntersectionManualSearch.IsChecked == true && IsPipeIntersecting)
            {
                if (cboPipeIntersectionSearchStyle.SelectedIndex == 1)
                {
                    SearchType = TSearchType.eScanCurveSearch;
                }
                else
                {
                    SearchType = TSearchType.eFitCylinderIntersectCurveSearch;
                }
            }
            SearchParamChanged(sender, e);
        }

        /// <summary>
        /// Style indices 1 and 2 keep the assist selection and other styles clear it. Mode becomes
        /// 3 for butt joints and 0 otherwise. If the index changes,
        /// combo_search_mode_SelectionChanged fires and sets the style to 0.
        /// </summary>
        private void manualSearch_Checked(object sender, RoutedEventArgs e)
        {
            if (cboSearchStyle.SelectedIndex != 1 && cboSearchStyle.SelectedIndex != 2)
            {
                cboSearch2.SelectedIndex = -1;
            }

            cboSearchMode.SelectedIndex = (ButtJointSearchEnable) ? 3 : 0;
            ManualStatus = true;
        }

        private void manualSearch_Unchecked(object sender, RoutedEventArgs e)
        {
            ManualStatus = false;
        }

        /// <summary>
        /// Returns without reading anything while the control is not Visible, so it has to run
        /// again once the control is shown. Any missing key or failed cast jumps to the catch,
        /// which only writes to the console and can leave the controls partly updated.
        /// </summary>
        public void UpdateSearchParam()
        {
            if (this.Visibility != Visibility.Visible)
            {
                return;
            }

            string search_param_string = Proxyer.Proxy.GetCmdData("search_param");

            if (search_param_string == "")
            {
                return;
            }

            try
            {
                JObject search_param = JObject.Parse(search_param_string);

                if (ParamUIType == SearchParamControl.SearchParamUIControlType.kBoxColumn)
                {
                    grdBoxColumnSearch.UpdateSearchParam(search_param);
                    return;
                }

                // A stored searchType of 10 leaves every control as it is.
                if (search_param.ContainsKey("searchType") && (int)search_param["searchType"] == 10)
                {
                    return;
                }

                // Both manual checkboxes take the same stored flag; which one matters depends on
                // IsPipeIntersecting.
                chkSkip.IsChecked = (bool)search_param["skipSearch"];
                chkManualSearch.IsChecked = (bool)search_param["manualSearchParam"];
                chkPipeIntersectionManualSearch.IsChecked = (bool)search_param["manualSearchParam"];
                
                if (search_param.ContainsKey("searchType"))
                {
                    cboSearchStyle.SelectedIndex = (int)search_param["searchType"];
                }
                if (search_param.ContainsKey("pipeIntersectionSearchType"))
                {
                    cboPipeIntersectionSearchStyle.SelectedIndex = (int)search_param["pipeIntersectionSearchType"];
                }

                // Called directly so SearchType follows the loaded style and checkbox before the
                // type-specific switch below.
                cbSearchStype_Changed(new object(), new RoutedEventArgs());

                CboPipeIntersectionSearchStyle_SelectionChanged(new object(), null);

                ntxtEdtSearchHeight.Value = (double)search_param["searchHeight"];

                double min = ntxtSearchHeightMin.Value;
                double max = ntxtSearchHeightMax.Value;

                // An out-of-range stored height is replaced by the midpoint of the range; for
                // example, min 100 and max 300 give 200.
                if (ntxtEdtSearchHeight.Value < min || ntxtEdtSearchHeight.Value > max)
                {
                    ntxtEdtSearchHeight.Value = (min + max) * 0.5;
                }


                cboSearchMode.SelectedIndex = (int)search_param["search_mode"];

                // Any stored jointType other than 1 maps to index 0.
                cboJointType.SelectedIndex = (int)search_param["jointType"] == 1 ? 1 : 0;

                CheckSearchTypeItem();

                // Style index 5 is not kept without butt-joint search; it falls back to style 3
                // with manual search off.
                if (!ButtJointSearchEnable && cboSearchStyle.SelectedIndex == 5)
                {
                    cboSearchStyle.SelectedIndex = 3;
                    chkManualSearch.IsChecked = false;
                }

                // With butt-joint search on, modes 0 and 1 (or no selection) are moved to 3; the
                // next block moves mode 3 back to 0 when it is off. Either forced change sets
                // ColorState to eUnknown.
                if (cboSearchMode.SelectedIndex <= 1 && ButtJointSearchEnable)
                {
                    cboSearchMode.SelectedIndex = 3;
                    ColorState = TColorState.eUnknown;
                }

                if (cboSearchMode.SelectedIndex == 3 && !ButtJointSearchEnable)
                {
                    cboSearchMode.SelectedIndex = 0;
                    ColorState = TColorState.eUnknown;
                }

                // Falls back to the first enabled style when none is selected or the selected one
                // is disabled. If every item is disabled, the selection stays as it is.
                if (cboSearchStyle.SelectedItem == null || (cboSearchStyle.SelectedItem as ComboBoxItem)?.IsEnabled == false)
                {
                    for (int i = 0; i < cboSearchStyle.Items.Count; ++i)
                    {
                        ComboBoxItem a_combo_box_item = cboSearchStyle.Items[i] as ComboBoxItem;
                        if (a_combo_box_item?.IsEnabled == true)
                        {
                            cboSearchStyle.SelectedIndex = i;
                            break;
                        }
                    }
                }

                if (cboPipeIntersectionSearchStyle.SelectedItem == null)
                {
                    cboPipeIntersectionSearchStyle.SelectedIndex = 0;
                }

                // Mode 4 is forced back to 0 when continuous-curve search is disabled.
                if (cboSearchMode.SelectedIndex == 4 && ContinuousCurveSearchEnable == false)
                {
                    cboSearchMode.SelectedIndex = 0; // 防止某次寻位表修改为续焊（特殊形状），后续形状改变但寻位表没有改变？
                    ColorState = TColorState.eUnknown;
                }

                // Only back, four-point/arc, butt-joint and continuous-curve types load
                // type-specific values here; for other types the boxes keep what they held.
                switch (this.SearchType)
                {
                    case TSearchType.eBackSearch:
                        SetBackSearchParam(search_param);
                        break;
                    case TSearchType.eFourPntSearch:
                    case TSearchType.eArcSearch:
                        SetFourPntSearchParam(search_param);
                        break;
                    case TSearchType.eButtJointSearch:
                        SetButtJointSearchJsonParam(search_param);
                        break;
                    case TSearchType.eContinuousCurveSearch:
                        SetContCurveSearchParam(search_param);
                        break;
                }
            }
            catch
            {
                Console.WriteLine("UPDATE SEARCH PARAM ERROR!!");
            }
        }

        /// <summary>
        /// Sends the current assist selection together with the search type. An index of -1 or one
        /// beyond weldIds is sent as an empty string. The handler returns early while cboSearch2 is
        /// still null.
        /// </summary>
        private void comboBox_AssistSearchEdge_Changed(object sender, RoutedEventArgs e)
        {
            JObject search_param = new JObject();

            if (cboSearch2 == null)
            {
                return;
            }

            if (cboSearch2.SelectedIndex > -1 && cboSearch2.SelectedIndex < weldIds.Count)
            {
                search_param["search2"] = weldIds[cboSearch2.SelectedIndex];
            }
            else
            {
                search_param["search2"] = "";
            }

            search_param["searchType"] = (uint)SearchType;
            Proxyer.Proxy.SetCmdParam("updateAssistSeachEdgeModel", search_param.ToString());
        }

        /// <summary>
        /// SearchType is the style combo's index cast to TSearchType, so the order of the combo
        /// items must match the order of the enum. This runs only for normal manual mode;
        /// pipe-intersection types come from the other combo.
        /// </summary>
        private void cbSearchStype_Changed(object sender, RoutedEventArgs e)
        {
            if (chkManualSearch.IsChecked == true && !IsPipeIntersecting)
            {
                SearchType = (TSearchType)cboSearchStyle.SelectedIndex;

                if (ntxtEdtSearchStartParam != null)
                {
                    if (SearchType == TSearchType.eBackSearch || SearchType == TSearchType.eFlySearch)
                    {
                        ntxtEdtSearchStartParam.Value = 0; //首尾寻位天窗距离置0
                    }
                }
            }
        }

        public double WeldLength
        {
            private get => m_weld_length;
            set => m_weld_length = value;
        }


        /// <summary>
        /// Returns null to abort after any failed rule, usually after showing a message. Mode 4
        /// forces style 8 before anything is read. In manual mode the validators for SearchType run
        /// in order and stop at the first failure, then the matching builder runs; non-manual mode
        /// starts from an empty object. The common fields are written last and overwrite any
        /// builder key with the same name.
        /// </summary>
        private JObject GetUniversalSearchParam()
        {
            if (cboSearchMode.SelectedIndex == 1 && ButtJointSearchEnable)
            {
                MessageBox.Show("对接焊缝不支持首尾寻位", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.ServiceNotification);
                return null;
            }

            if (cboSearchMode.SelectedIndex == 4 && cboSearchStyle.SelectedIndex != 8)
            {
                cboSearchStyle.SelectedIndex = 8;
            }

            JObject search_param = new JObject();

            if (chkManualSearch.IsChecked == true && !IsPipeIntersecting)
            {
                

                foreach (SearchParamCheck check_func in m_search_param_checkfunc_map[SearchType])
                {
                    if (check_func is null)
                    {
                        Debug.Assert(false);
                        return null;
                    }

                    if (!check_func())
                    {
                        return null; //check 不通过
                    }
                }

                switch (SearchType)
                {
                    case TSearchType.eBackSearch:
                        search_param = GetBackSearchJsonParam();
                        break;
                    case TSearchType.eFourPntSearch:
                    case TSearchType.eArcSearch:
                        search_param = GetFourPntSearchJsonParam();
                        break;
                    case TSearchType.eFlySearch:
                        search_param = GetFlySearchJsonParam();
                        break;
                    case TSearchType.eButtJointSearch:
                        search_param = GetButtJointSearchJsonParam();
                        break;
                    case TSearchType.eLapJointSearch:
                        search_param = GetLapJointSearchJsonParam();
                        break;
                    case TSearchType.eContinuousCurveSearch:
                        search_param = GetContCurveSearchJsonParam();
                        break;
                    default:
                        Debug.Assert(false);
                        return null;
                }

                // A style whose combo item is disabled is rejected even though it is selected and
                // its JSON was already built.
                ComboBoxItem combo_box_item = cboSearchStyle.SelectedItem as ComboBoxItem;
                if (combo_box_item.IsEnabled == false)
                {
                    MessageBox.Show("当前寻位方式无效", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None);
                    return null;
                }
            }

            // The pipe-intersection manual path; the IsPipeIntersecting test makes it exclusive
            // with the branch above.
            if (chkPipeIntersectionManualSearch.IsChecked == true && IsPipeIntersecting)
            {
                
                foreach (SearchParamCheck check_func in m_search_param_checkfunc_map[SearchType])
                {
                    if (check_func is null)
                    {
                        Debug.Assert(false);
                        return null;
                    }

                    if (!check_func())
                    {
                        return null; //check 不通过
                    }
                }

                switch (SearchType)
                {
                    case TSearchType.eFitCylinderIntersectCurveSearch:
                        search_param = GetFitCylinderIntersectCurveSearchParam();
                        break;
                    case TSearchType.eScanCurveSearch:
                        search_param = GetScanCurveSearchParam();
                        break;
                    default:
                        Debug.Assert(false);
                        return null;
                }

                ComboBoxItem combo_box_item = cboPipeIntersectionSearchStyle.SelectedItem as ComboBoxItem;
                if (combo_box_item.IsEnabled == false)
                {
                    MessageBox.Show("当前寻位方式无效", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None);
                    return null;
                }
            }
            
            // The manual flag comes from whichever checkbox belongs to the current mode.
            if (!IsPipeIntersecting)
            {
                search_param["manual"] = chkManualSearch.IsChecked == true;
            }
            else
            {
                search_param["manual"] = chkPipeIntersectionManualSearch.IsChecked == true;
            }
            // searchType is the enum value as uint, and search_mode is the raw combo index, which
            // is -1 if nothing is selected.
            search_param["searchType"] = (uint)SearchType;
            search_param["searchHeight"] = ntxtEdtSearchHeight.Value;
            search_param["search_mode"] = cboSearchMode.SelectedIndex;
            search_param["skipMidPnt"] = chkSkip.IsChecked == true;
            search_param["jointType"] = cboJointType.SelectedIndex;

            return search_param;
        }

        /// <summary>
        /// Sends the parameters, then reloads them with UpdateSearchParam so the controls show the
        /// stored values, then asks for updateSearchValid. An empty reply leaves ColorState as the
        /// reload set it; "true" gives eValid, subject to the weld-status rule, and anything else
        /// gives eInValid. An exception while building is swallowed and treated as a null result.
        /// </summary>
        private void btnUpdateSearch_Click(object sender, RoutedEventArgs e)
        {
            if (!m_weld_status_valid)
            {
                return;
            }

            JObject search_param = null;
            try
            {
                if (ParamUIType == SearchParamControl.SearchParamUIControlType.kBoxColumn)
                {
                    search_param = grdBoxColumnSearch.GetSearchParam();
                }
                else
                {
                    search_param = GetUniversalSearchParam();
                }
            }
            catch
            {
            }

            if (search_param is null)
            {
                return;
            }

            Proxyer.Proxy.SetCmdParam("updateSearchParam", search_param.ToString());

            UpdateSearchParam();

            string search_valid = Proxyer.Proxy.GetCmdData("updateSearchValid");

            

            if (search_valid.Length > 0)
            {
                if (search_valid == "true")
                {
                    ColorState = TColorState.eValid;
                }
                else
                {
                    ColorState = TColorState.eInValid;
                }
            }

            // After each successful send the collision list is offered and the owner rechecks its
            // OK button.
            MainWindow.GetInstance().AutoPopCollisionList();
            CheckBtnOK();
        }

        /// <summary>
        /// Stores the range, sets the height to the midpoint (min 50 and max 150 give 100) and
        /// limits later input to the same bounds.
        /// </summary>
        public void UpdateSearchHeightRange(double min, double max)
        {
            ntxtSearchHeightMin.Value = min;
            ntxtSearchHeightMax.Value = max;
            ntxtEdtSearchHeight.Value = (max - min) * 0.5 + min;
            ntxtEdtSearchHeight.MinValue = (decimal)min;
            ntxtEdtSearchHeight.MaxValue = (decimal)max;
        }

        /// <summary>
        /// Changes only the allowed bounds; the stored min/max boxes and the current value stay as
        /// they are.
        /// </summary>
        public void UpdateCameraHeightRange(double min, double max)
        {
            ntxtEdtSearchHeight.MinValue = (decimal)min;
            ntxtEdtSearchHeight.MaxValue = (decimal)max;
        }

        public void SetPipeIntersectingState(bool is_pipe_intersecting)
        {
            IsPipeIntersecting = is_pipe_intersecting;
        }

        /// <summary>
        /// Rebuilds the rows from scratch. Each row's index is its position, so the first token
        /// becomes row 0 labelled "1". Each token must hold the four numeric keys or the cast
        /// throws.
        /// </summary>
        public void UpdateLinearSearchParam(List<JToken> a_weld_param)
        {
            lvwLinearSearchParamList.Items.Clear();
            foreach (var search_param in a_weld_param)
            {
                TLinearSearchParam oneLine = new TLinearSearchParam();
                oneLine.linear_weldidx = this.lvwLinearSearchParamList.Items.Count;
                oneLine.linear_weldname = (oneLine.linear_weldidx + 1).ToString();
                oneLine.linear_push = (double)search_param["linear_push"];
                oneLine.linear_pitch = (double)search_param["linear_pitch"];
                oneLine.linear_backdist = (double)search_param["linear_backdist"];
                oneLine.linear_selfrot = (double)search_param["linear_selfrot"];
                lvwLinearSearchParamList.Items.Add(oneLine);
            }
        }

        /// <summary>
        /// Ignores empty text, so clearing a cell while typing doesn't mark the parameters invalid.
        /// </summary>
        private void Linear_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sender as NumTextBox).Text == "")
            {
                return;
            }
            
            SearchParamChanged(new object(), new RoutedEventArgs());
        }

        private double m_weld_length = 0.0;

        /// <summary>
        /// Owner callback, run after parameter changes and after each update so the OK button can
        /// be re-evaluated.
        /// </summary>
        public delegate void DelegateCheckBtnOK();
        private DelegateCheckBtnOK m_check_btn_ok_deltegate = null;
        public DelegateCheckBtnOK CheckBtnOK
        {
            private get => m_check_btn_ok_deltegate;
            set => m_check_btn_ok_deltegate = value;
        }

        
        /// <summary>
        /// Shared handler for text, selection and click events. It writes the colour state
        /// directly, bypassing the ColorState setter, then calls the owner's callback if one is
        /// set.
        /// </summary>
        private void SearchParamChanged(object sender, RoutedEventArgs e)
        {
            color_state_binder.State = TColorState.eInValid;

            if (m_check_btn_ok_deltegate != null)
            {
                m_check_btn_ok_deltegate();
            }
        }

        /// <summary>
        /// Modes 1 and 2 turn manual search off. Mode 4 forces style 8 with manual search off, and
        /// any other mode resets the style to 0. After the change is flagged, the new mode goes to
        /// the backend, whose answer sets ColorState and replaces the eInValid that
        /// SearchParamChanged just wrote.
        /// </summary>
        private void combo_search_mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_is_init)
            {
                return;
            }

            if (cboSearchMode.SelectedIndex == 1 || cboSearchMode.SelectedIndex == 2)
            {
                chkManualSearch.IsChecked = false;
            }
            if(cboSearchMode.SelectedIndex == 4)
            {
                cboSearchStyle.SelectedIndex = 8;
                chkManualSearch.IsChecked = false;
            }
            else
            {
                cboSearchStyle.SelectedIndex = 0;
            }

            stkManualSearch.Visibility = cboSearchMode.SelectedIndex == 4 ? Visibility.Collapsed : Visibility.Visible; //续焊
            stkJointType.Visibility = stk_joint_type_visibility;

            SearchParamChanged(new object(), new RoutedEventArgs());

            Proxyer.Proxy.SetCmdParam("search_mode_changed", cboSearchMode.SelectedIndex);
            if (Proxyer.Proxy.GetCmdData("isSearchValidAfterModeChange") == "true")
            {
                ColorState = TColorState.eValid;
            }
            else
            {
                ColorState = TColorState.eInValid;
            }

            if (m_check_btn_ok_deltegate != null)
            {
                m_check_btn_ok_deltegate();
            }
        }

        public void SetSkipPnts(bool isVisible) 
        {
            // Hidden rather than Collapsed keeps the checkbox's layout space.
            chkSkip.Visibility = (isVisible) ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Lap-joint search is offered only for joint-type index 1.
        /// </summary>
        private void CheckSearchTypeItem()
        {
            if (cboJointType.SelectedIndex == 1)
            {
                lapJointSearchItem.IsEnabled = true;
            }
            else
            {
                lapJointSearchItem.IsEnabled = false;
            }
        }

        private void cboJointType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored during initialisation so loading the joint type from XAML doesn't flag a
            // change.
            if (m_is_init)
            {
                SearchParamChanged(sender, e);
                CheckSearchTypeItem();
            }
        }

        #endregion

        public void SearchParamInit()
        {
            // int.Parse throws if the reply isn't an integer. The value maps by enum order: 0
            // gives kUniversal and 1 gives kBoxColumn.
            int search_param_ui_type = int.Parse(Proxyer.Proxy.GetCmdData("SearchParamUIControlType"));
            ParamUIType = (SearchParamControl.SearchParamUIControlType)search_param_ui_type;
        }
    }
}
