/*
 * Edits one weld's parameters in a panel that talks to a backend through Proxyer.Proxy, where
 * GetCmdData reads JSON or flag strings and SetCmdParam sends commands. InitializeParam loads
 * flags, layout and, when editing, the stored values. Edits to the wired fields go to
 * WeldSearchParam_changed, which marks both the weld and search states invalid and disables
 * commit. The update buttons serialize the widgets with GetWidgetWeldParam, send them, reload the
 * values and read validity again. CheckBtnOKEnable turns commit back on only when both states are
 * eValid; other handlers toggle panels, reverse direction, pick cut faces and commit or cancel.
 */
#region

using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DigitalTwin.SelfUI;
using Newtonsoft.Json.Linq;

#endregion

namespace DigitalTwin
{
    /// <summary>
    ///     WeldParamForm.xaml 的交互逻辑
    /// </summary>
    public partial class WeldParamForm : UserControl, IBaseForm, INotifyPropertyChanged, IMouseEvent
    {
        /// <summary>
        /// Background of a cut-face button whose truncation plane is not set; validColor marks one
        /// that is set.
        /// </summary>
        private readonly SolidColorBrush disableColor = Brushes.Gray;
        private readonly NumberFormatInfo NbProvider;
        private readonly SolidColorBrush validColor = Brushes.LightGreen;
        private readonly SolidColorBrush warningColor = Brushes.Red;
        /// <summary>
        /// Backing field for m_cut_enable, which exposes its negation.
        /// </summary>
        private bool m_reverse_flag;
        /// <summary>
        /// Read from the backend's "IsMultiWeld" flag in InitializeParam and cleared by
        /// btnReturn_Click. It keeps single-weld-only steps from running and keeps auto curve
        /// selection disabled.
        /// </summary>
        public bool m_multi_flag;
        /// <summary>
        /// Toggled on each reversal made while the multi-weld header is visible, alongside negating
        /// the pitch angle.
        /// </summary>
        public bool m_is_reverse;

        /// <summary>
        /// Holds the weld validity state. It is the DataContext of the update panel and its button,
        /// so their bindings follow State.
        /// </summary>
        public TColorStateBinder m_weld_color_state;

        public WeldParamForm()
        {
            InitializeComponent();

            var fmt = new NumberFormatInfo
            {
                NumberDecimalSeparator = ",",
                NumberGroupSeparator = "."
            };

            // Height is forced to zero as well as collapsing the element, so the serial-disc
            // section takes no layout space in this form.
            this.weld1Control.serialDisc.Visibility = Visibility.Collapsed;
            this.weld1Control.serialDisc.Height = 0.0f;

            // Every weld field and the bench and fly-search fields share one handler, so any edit
            // invalidates the weld and search states and disables commit until the values are sent
            // again.
            this.weld1Control.cboWeldPos.SelectionChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtWeldWireLen.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtDistToStart.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtDistToEnd.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtPushOpt.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtEnterpush.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtLeavePush.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtPitchAngle.TextChanged += WeldSearchParam_changed;
            this.weld1Control.ntxtSelfRotate.TextChanged += WeldSearchParam_changed;
            this.ntxtFlySearchExpandLength.TextChanged += WeldSearchParam_changed;
            this.ntxtBenchRy.TextChanged += WeldSearchParam_changed;
            this.ntxtBenchRz.TextChanged += WeldSearchParam_changed;

            this.weld1Control.act_discontinue_weld += WeldSearchParam_changed;

            this.m_weld_color_state = new TColorStateBinder();
            this.stkUpdateweld.DataContext = this.m_weld_color_state;
            this.btnUpdateweldParam.DataContext = this.m_weld_color_state;

            // The form itself is the DataContext here so these elements can bind to m_cut_enable,
            // whose setter raises PropertyChanged.
            chkOpenCutWeld.DataContext = this;
            stkCutWeld.DataContext = this;

            // The search control gets this callback so it can re-evaluate the commit button when
            // its own state changes.
            this.sctrSearch.CheckBtnOK = CheckBtnOKEnable;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TColorState WeldColorState
        {
            get { return this.m_weld_color_state.State; }
            // The setter also copies "is the weld valid" into the search control's field, so the
            // search control always sees the current weld validity.
            set
            {
                this.m_weld_color_state.State = value;
                this.sctrSearch.m_weld_status_valid = this.m_weld_color_state.State == TColorState.eValid;
            }
        }

        public SearchParamControl SearchControl
        {
            get { return this.sctrSearch; }
            // The setter swaps the named XAML element itself; every other member reads sctrSearch
            // through this property or directly.
            private set { this.sctrSearch = value; }
        }

        private void NotifyPropertyChanged(string propertyName = "")
        {
            // With no subscriber the notification is skipped.
            if ( PropertyChanged != null )
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void UpdateBenchRange()
        {
            // An empty reply leaves the current min and max of both bench fields unchanged.
            // Otherwise the backend's integer ranges become the limits of the RY and RZ inputs.
            var result = Proxyer.Proxy.GetCmdData("weldParam");
            if ( result == "" ) return;

            var json = JObject.Parse(result);

            this.ntxtBenchRy.MinValue = (int)json["benchRYRange"]["Min"];
            this.ntxtBenchRy.MaxValue = (int)json["benchRYRange"]["Max"];

            this.ntxtBenchRz.MinValue = (int)json["benchRZRange"]["Min"];
            this.ntxtBenchRz.MaxValue = (int)json["benchRZRange"]["Max"];
        }

        /// <summary>
        /// Prepares the form each time it is shown: flags and layout first, then a reset of the cut
        /// and check boxes, then search data, bench limits and a plain push-angle style. The stored
        /// values are loaded only when an "editWeld" command is active.
        /// </summary>
        public void InitializeParam()
        {
            // Only the exact string "true" counts as multi-weld; any other reply, empty included,
            // means single weld.
            this.m_multi_flag = Proxyer.Proxy.GetCmdData("IsMultiWeld") == "true"? true: false;
            // Subscribers are asked to collapse their image button whenever the form is
            // initialized.
            if ( ImgBtnStateHandler != null )
                ImgBtnStateHandler(this, new ImgBtnStateEventArgs {isVisible = Visibility.Collapsed});

            // Runs after m_multi_flag is set because the auto-select button's enabled state
            // depends on it.
            UpdateWeldUIVisiblity();

            this.chkOpenCutWeld.IsChecked = false;
            this.weld1Control.InitialCheckBox();

            this.SearchControl.SearchParamInit();

            var b_edit = MainWindow.GetInstance().IsCurCommandAlive("editWeld");

            // Assist curves and search parameters are loaded here only for a single weld. The
            // tech-match query is made only when adding a new weld, not when editing.
            if ( !this.m_multi_flag )
            {
                if ( !b_edit )
                {
                    var result = Proxyer.Proxy.GetCmdData("MatchWeldTech");
                }

                this.SearchControl.UpdateAssistCurveList();
                this.SearchControl.UpdateSearchParam();
            }

            UpdateBenchRange();
            UpdatePushStyle(false);

            // In edit mode the order is name, weld values, search values if the backend allows it,
            // then editWeldInit. That last step overrides any invalidation caused by filling the
            // text fields with the backend's remap validity.
            if ( b_edit )
            {
                this.btnAutoSelectContCurve.IsEnabled = false;
                UpdateParam("updateWeldName");
                UpdateParam("updateWeldParam");
                if ( Proxyer.Proxy.GetCmdData("canUpdateSearchParam").Equals("true") )
                {
                    UpdateParam("updateSearchParam");
                }

                UpdateParam("editWeldInit");
            }
        }

        /// <summary>
        /// Dispatches on a command name from this form or its callers. After any branch that does
        /// not return early, the commit button is re-evaluated. Unknown names change nothing except
        /// that re-evaluation.
        /// </summary>
        public void UpdateParam(string aname)
        {
            if ( aname == "updateWeldParam" )
            {
                UpdateWeldParam();
            }
            else if ( aname == "updateWeldName" )
            {
                var result = Proxyer.Proxy.GetCmdData("weldParam");
                // An empty reply returns before CheckBtnOKEnable, so the commit button keeps its
                // previous state.
                if ( result == "" ) return;

                var json = JObject.Parse(result);
                this.txtWeldName.Text = json["weldName"].ToString();
            }
            else if ( aname == "updateSearchParam" )
            {
                this.SearchControl.UpdateSearchParam();
            }
            else if ( aname == "weldValid" )
            {
                this.WeldColorState = TColorState.eValid;
            }

            else if ( aname == "searchValid" )
            {
                this.SearchControl.ColorState = TColorState.eValid;
            }
            else if ( aname == "weldInvalid" )
            {
                this.WeldColorState = TColorState.eInValid;
            }
            else if ( aname == "searchInvalid" )
            {
                this.SearchControl.ColorState = TColorState.eInValid;
            }
            else if ( aname == "reverseWeld" )
            {
                // Returns before CheckBtnOKEnable. The commit button therefore stays as
                // WeldSearchParam_changed left it during the reversal.
                return;
            }
            else if ( aname == "addWeldinit" )
            {
                // A new weld starts with both states unknown, so commit stays disabled until both
                // are reported valid.
                this.WeldColorState = TColorState.eUnknown;
                this.SearchControl.ColorState = TColorState.eUnknown;
            }
            else if ( aname == "editWeldInit" )
            {
                // Both states follow the single remapValid flag: false marks weld and search
                // invalid, true marks both valid and so enables commit.
                var getRemapValidJson = JObject.Parse( Proxyer.Proxy.GetCmdData("getRemapValid") );
                var remapValid = (bool)getRemapValidJson["remapValid"];
                if ( !remapValid )
                {
                    this.WeldColorState = TColorState.eInValid;
                    this.SearchControl.ColorState = TColorState.eInValid;
                }
                else
                {
                    this.WeldColorState = TColorState.eValid;
                    this.SearchControl.ColorState = TColorState.eValid;
                }
            }

            CheckBtnOKEnable();
        }


        /// <summary>
        /// Derives the layout from the backend's UI flags. A whole-circle weld or any non-zero
        /// continuous-curve mode hides the search control and the update panel. For example, mode 2
        /// with is_whole_circle false still hides both.
        /// </summary>
        private void UpdateWeldUIVisiblity()
        {
            var ui_state_json = JObject.Parse(Proxyer.Proxy.GetCmdData("weldUIControlData"));
            bool is_whole_circle = (bool)ui_state_json["is_whole_circle"];
            int continuous_curve_mode = (int)ui_state_json["is_continuous_curve"];

            this.SearchControl.Visibility = ( is_whole_circle || continuous_curve_mode != 0 )? Visibility.Collapsed: Visibility.Visible;
            this.UpdateweldStackPanel.Visibility = ( is_whole_circle || continuous_curve_mode != 0 )? Visibility.Collapsed: Visibility.Visible;

            // UpdatePipeIntersection runs at the end of this method and sets grpBoxCurWeld's
            // visibility again from the pipe-intersection flag, so that flag decides the final
            // value.
            this.grpBoxCurWeld.Visibility = ( is_whole_circle )? Visibility.Collapsed: Visibility.Visible;

            this.weld1Control.IsWholeCircle = is_whole_circle;
            // The backend's integer mode is cast straight to the control's enum, so its numbering
            // must match ContinuousCurveType.
            this.weld1Control.IsContinuousCurve = (WeldParamControl1.ContinuousCurveType)continuous_curve_mode;
            // Auto-select is enabled only when all four hold: no continuous curve is chosen yet,
            // not a whole circle, not multi-weld and not a butt joint.
            this.btnAutoSelectContCurve.IsEnabled = !(bool)ui_state_json["continuous_curve_checked"] &&
                                                     is_whole_circle != true &&
                                                     this.m_multi_flag != true &&
                                                     (bool)ui_state_json["is_butt_joint_weld"] != true;

            // The name panel and single-weld header show only for kSingleWeld, and the multi-weld
            // header only for kMultiWeld. Any other weld type hides all three.
            var weld_type = (WeldType)(int)ui_state_json["weld_type"];
            this.weld1Control.CurWeldType = weld_type;
            this.stkNamePanel.Visibility = ( weld_type == WeldType.kSingleWeld )? Visibility.Visible: Visibility.Collapsed;
            this.bdrSingleHead.Visibility = ( weld_type == WeldType.kSingleWeld )? Visibility.Visible: Visibility.Collapsed;
            this.bdrMultiHead.Visibility = ( weld_type == WeldType.kMultiWeld )? Visibility.Visible: Visibility.Collapsed;

            UpdateButtJointParam((bool)ui_state_json["is_butt_joint_weld"]);
            UpdatePipeIntersection( (bool)ui_state_json["is_pipe_intersection"] );
        }

        /// <summary>
        /// Pushes the butt-joint flag to both child controls and refreshes the search parameters so
        /// they reflect the new mode.
        /// </summary>
        public void UpdateButtJointParam(bool a_is_buttJoint)
        {
            this.SearchControl.ButtJointSearchEnable = a_is_buttJoint;
            // For butt joints the distance-to-start field gets a hint tooltip advising a value of
            // at least 3; otherwise the tooltip is cleared.
            if ( a_is_buttJoint )
                this.weld1Control.ntxtDistToStart.ToolTip = "对接焊缝，建议此参数不小于3";
            else
                this.weld1Control.ntxtDistToStart.ToolTip = null;

            this.weld1Control.IsButtJoint = a_is_buttJoint;
            this.SearchControl.UpdateSearchParam();

            this.weld1Control.UpdateButtjointStyle();
        }

        /// <summary>
        /// Pipe intersections hide the current-weld group and put both child controls into pipe
        /// mode before the search parameters are refreshed.
        /// </summary>
        private void UpdatePipeIntersection(bool is_pipe_intersection)
        {
            this.grpBoxCurWeld.Visibility = ( is_pipe_intersection )? Visibility.Collapsed: Visibility.Visible;

            this.weld1Control.IsPipeIntersecting = is_pipe_intersection;
            this.SearchControl.SetPipeIntersectingState( is_pipe_intersection );
            this.SearchControl.UpdateSearchParam();
        }

        /// <summary>
        /// Copies the backend's stored weld values into the widgets. Only "reverseFlag" is checked
        /// for presence; every other key is read directly. Several of these fields are wired to
        /// WeldSearchParam_changed, so filling them can mark the states invalid, and callers
        /// re-read validity afterwards.
        /// </summary>
        public void UpdateWeldParam()
        {
            var result = Proxyer.Proxy.GetCmdData("weldParam");
            if ( result == "" ) return;

            var json = JObject.Parse(result);
            this.weld1Control.chkManualParam.IsChecked = (bool)json["manualWeldParam"];

            this.chkManualBench.IsChecked = (bool)json["manualBenchParam"];
            this.chkManualOthers.IsChecked = (bool)json["manualOthers"];

            if (json.ContainsKey("reverseFlag"))
                this.m_cut_enable = !(bool)json["reverseFlag"];

            this.btnCutFace1.Background = (bool)json["truncatedPlane1"]? this.validColor: this.disableColor;
            this.btnCutFace2.Background = (bool)json["truncatedPlane2"]? this.validColor: this.disableColor;

            // Backend pose codes are converted to combo indices before selection.
            this.weld1Control.cboWeldPos.SelectedIndex = WeldPoseTypeToUIPoseType((int)json["weldPose"]);
            this.weld1Control.ntxtWeldWireLen.Text = ( (int)json["weldWireLen"] ).ToString();

            this.weld1Control.ntxtDistToStart.Text = ( (double)json["distToStart"] ).ToString();
            this.weld1Control.ntxtDistToEnd.Text = ( (double)json["distToEnd"] ).ToString();

            // Angles and other lengths are shown with two decimals in the current culture; wire
            // length and the two distances use plain ToString.
            this.weld1Control.ntxtPitchAngle.Text = ( (double)json["pitchAngle"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.weld1Control.ntxtPushOpt.Text = ( (double)json["pushAngle"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.weld1Control.ntxtEnterpush.Text = ( (double)json["startPush"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.weld1Control.ntxtLeavePush.Text = ( (double)json["endPush"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.weld1Control.ntxtSelfRotate.Text = ( (double)json["selfRotate"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.ntxtFlySearchExpandLength.Text = ( (double)json["flySearchExpandLength"] ).ToString("F2", CultureInfo.CurrentCulture);

            this.ntxtBenchRy.Text = ( (double)json["benchRY"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.ntxtBenchRz.Text = ( (double)json["benchRZ"] ).ToString("F2", CultureInfo.CurrentCulture);

            var weld_length = (double)json["weldLength"];
            this.ntxtWeldLen.Value = weld_length;
            this.SearchControl.WeldLength = weld_length;
            // Distance to start is capped at the smaller of 250 and the weld length; for a 400
            // weld the cap is 250, for a 120 weld it is 120. Distance to end is capped only by the
            // weld length.
            this.weld1Control.ntxtDistToStart.MaxValue = Convert.ToDecimal( Math.Min(250, weld_length) );
            this.weld1Control.ntxtDistToEnd.MaxValue = Convert.ToDecimal(weld_length);

            this.weld1Control.chkDiscontinuousWelding.IsChecked = (bool)json["is_discontinue"];
            this.weld1Control.ntxtWeldGap.Text = ( (double)json["d"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.weld1Control.ntxtWeldLength.Text = ( (double)json["L1"] ).ToString("F2", CultureInfo.CurrentCulture);

            this.weld1Control.ntxtWeldUpHeight.Text = ( (double)json["lift_height"] ).ToString("F2", CultureInfo.CurrentCulture);
            this.weld1Control.chkWeldUp.IsChecked = (bool)json["is_lift"];
        }

        /// <summary>
        /// Colours the two cut-face buttons from the backend's face flags, then re-enables the left
        /// form and reloads the assist curves and search parameters, which depend on the
        /// truncation.
        /// </summary>
        public void weldTruncatedPlaneState(bool face1, bool face2)
        {
            if ( face1 == true )
                btnCutFace1.Background = validColor;
            else if ( face1 == false )
                btnCutFace1.Background = disableColor;

            if ( face2 == true )
                btnCutFace2.Background = validColor;
            else if ( face2 == false )
                btnCutFace2.Background = disableColor;

            MainWindow.GetInstance().EnableLeftForm(true, false, false);
            this.SearchControl.UpdateAssistCurveList();
            this.SearchControl.UpdateSearchParam();
        }

        /// <summary>
        /// True highlights the push-angle field in bold with a highlight brush; false restores
        /// white, normal-weight text.
        /// </summary>
        private void UpdatePushStyle(bool a_sign)
        {
            if ( a_sign )
            {
                this.weld1Control.ntxtPushOpt.Foreground = new SolidColorBrush( (Color)ColorConverter.ConvertFromString("#FF9500") );
                this.weld1Control.ntxtPushOpt.FontWeight = FontWeights.Bold;
            }
            else
            {
                this.weld1Control.ntxtPushOpt.Foreground = Brushes.White;
                this.weld1Control.ntxtPushOpt.FontWeight = FontWeights.Normal;
            }
        }

        /// <summary>
        /// Sends the edited weld values. A null from GetWidgetWeldParam means validation already
        /// showed a message, so nothing is sent.
        /// </summary>
        private void btnUpdateWeld_Click(object sender, RoutedEventArgs e)
        {
            var json = GetWidgetWeldParam();
            if ( json == null )
                return;

            // The push angle is captured before sending so it can be compared after the backend's
            // values are reloaded.
            var lastPushAngle = double.Parse( this.weld1Control.ntxtPushOpt.Text );
            Proxyer.Proxy.SetCmdParam("updateWeldParam", json.ToString());

            // Search results depend on the weld, so the search state is marked invalid before
            // reloading; it is restored only if the backend reports it valid.
            UpdateParam("searchInvalid");
            UpdateAfterWeldUpdate();

            // 更新高亮颜色显示
            var curPushAngle = double.Parse( this.weld1Control.ntxtPushOpt.Text );
            // Any difference above 0.001 means the backend changed the angle. For example, 45.00
            // sent and 47.50 returned highlights the field, while an unchanged 45.00 resets the
            // style.
            if ( Math.Abs(lastPushAngle - curPushAngle) > 0.001 )
                UpdatePushStyle(true);
            else
                UpdatePushStyle(false);

            MainWindow.GetInstance().AutoPopCollisionList();

        }

        /// <summary>
        /// Reloading runs before the validity check because filling the fields can invalidate the
        /// weld state; UpdateWeldValidStatus then sets the final state.
        /// </summary>
        private void UpdateAfterWeldUpdate()
        {
            UpdateParam("updateWeldParam");
            UpdateWeldValidStatus();

            // Only an exact "true" marks search valid here; any other reply leaves it as it was.
            var searchVaildStatus = Proxyer.Proxy.GetCmdData("searchValid");
            if ( searchVaildStatus == "true" )
                UpdateParam("searchValid");
        }

        private void UpdateWeldValidStatus()
        {
            // An empty reply leaves the weld state unchanged; any non-empty value other than
            // "true" marks it invalid.
            var weldValidStatus = Proxyer.Proxy.GetCmdData("weldValid");
            if ( weldValidStatus.Length > 0 )
            {
                if ( weldValidStatus == "true" )
                    UpdateParam("weldValid");
                else
                    UpdateParam("weldInvalid");
            }
        }

        /// <summary>
        /// Swaps poses 2 and 3 and maps 4 to 6; every other value passes through unchanged. It is
        /// applied to the combo index sent back to the backend.
        /// </summary>
        public static int UIPoseTypeToWeldPoseType(int a_pose)
        {
            if ( a_pose == 2 )
                return 3;
            if ( a_pose == 3 )
                return 2;
            if ( a_pose == 4 )
                return 6;
            return a_pose;
        }

        /// <summary>
        /// Inverse of UIPoseTypeToWeldPoseType, applied to the pose read from the backend.
        /// </summary>
        public static int WeldPoseTypeToUIPoseType(int a_pose)
        {
            if ( a_pose == 2 )
                return 3;
            if ( a_pose == 3 )
                return 2;
            if ( a_pose == 6 )
                return 4;
            return a_pose;
        }

        /// <summary>
        /// Builds the JSON payload for a weld update, or returns null after showing a message when
        /// the start and end distances do not fit the weld length. The manual flags come from
        /// whether each manual panel is visible, which the matching check-box handlers control.
        /// </summary>
        private JObject GetWidgetWeldParam()
        {
            var json = new JObject();

            json["pushAngle"] = Convert.ToDouble(this.weld1Control.ntxtPushOpt.Text, this.NbProvider);

            // Pitch, self-rotation and enter and leave push are sent only when the manual panel is
            // shown; otherwise just manualWeldParam = false is included.
            if ( this.weld1Control.chkManWeldParams.Visibility == Visibility.Collapsed )
            {
                json["manualWeldParam"] = false;
            }
            else
            {
                json["manualWeldParam"] = true;
                json["pitchAngle"] = Convert.ToDouble(this.weld1Control.ntxtPitchAngle.Text, this.NbProvider);
                json["selfRotate"] = Convert.ToDouble(this.weld1Control.ntxtSelfRotate.Text, this.NbProvider);
                json["startPush"] = Convert.ToDouble(this.weld1Control.ntxtEnterpush.Text, this.NbProvider);
                json["endPush"] = Convert.ToDouble(this.weld1Control.ntxtLeavePush.Text, this.NbProvider);
            }

            json["is_discontinue"] = this.weld1Control.chkDiscontinuousWelding.IsChecked.Value;
            json["lift_height"] = this.weld1Control.ntxtWeldUpHeight.Value;
            json["is_same_in_serial_disc"] = this.weld1Control.chkSameDisc.IsChecked.Value;
            json["is_lift"] = this.weld1Control.chkWeldUp.IsChecked.Value;
            json["d"] = this.weld1Control.ntxtWeldGap.Value;
            json["L1"] = this.weld1Control.ntxtWeldLength.Value;

            // 验证距离起点和距离终点的数据 必须小于焊缝长度
            var distTOStart = (double)( json["distToStart"] = Convert.ToDouble(this.weld1Control.ntxtDistToStart.Text, this.NbProvider) );
            var distTOEnd = (double)( json["distToEnd"] = Convert.ToDouble(this.weld1Control.ntxtDistToEnd.Text, this.NbProvider) );
            var weld_len = Convert.ToDouble(this.ntxtWeldLen.Text, this.NbProvider);
            // The weld must exceed the distances by at least 5. For length 100, start 50 and end
            // 46 give 101, so the input is rejected; end 45 gives 100, which passes.
            if ( weld_len < distTOStart + distTOEnd + 5 || weld_len < distTOStart + 5 || weld_len < distTOEnd + 5 )
            {
                MessageBox.Show("距离起点和距离终点值无效", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None,
                                MessageBoxOptions.ServiceNotification);
                return null;
            }

            json["weldWireLen"] = Convert.ToDouble(this.weld1Control.ntxtWeldWireLen.Text, this.NbProvider);

            json["flySearchExpandLength"] = Convert.ToDouble(this.ntxtFlySearchExpandLength.Text, this.NbProvider);

            // Pose and bench values go into a nested "benchParam" object rather than the top
            // level.
            var json2 = new JObject();

            // The combo index is turned back into the backend's pose code before sending.
            json2["weldPose"] = UIPoseTypeToWeldPoseType( Convert.ToInt32(this.weld1Control.cboWeldPos.SelectedIndex) );

            // Bench rotations are sent only when the manual bench panel is visible, under the keys
            // benchRy and benchRz.
            if ( this.stkManualBenchParam.Visibility == Visibility.Collapsed )
            {
                json2["manual"] = false;
            }
            else
            {
                json2["manual"] = true;
                json2["benchRy"] = Convert.ToDouble(this.ntxtBenchRy.Text, this.NbProvider);
                json2["benchRz"] = Convert.ToDouble(this.ntxtBenchRz.Text, this.NbProvider);
            }

            if ( this.stkManOtherParams.Visibility == Visibility.Visible )
                json["manualOthers"] = true;
            else
                json["manualOthers"] = false;

            json["benchParam"] = json2;
            return json;
        }

        /// <summary>
        /// The name is sent before the form switches and before "commit". isEdit is captured before
        /// commit is sent, so it reflects the command state at that moment.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            updateWeldName();
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            var isEdit = MainWindow.GetInstance().IsCurCommandAlive("editWeld");
            Proxyer.Proxy.SetCmdParam("commit");

            MainWindow.GetInstance().UpdateCancleByEdit(isEdit);
            MainWindow.GetInstance().UpdateWeldList();
        }

        /// <summary>
        /// Returns to the weld list, re-enables the left form and cancels the running command
        /// before the list is refreshed.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().EnableLeftForm(true, true, false);
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().UpdateWeldList();
        }

        /// <summary>
        /// Leaves multi-weld mode and restarts the "multiWeld" command. If the backend flags an
        /// update, the sub-paths are marked invalid, and the flag is then reset.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            this.m_multi_flag = false;
            MainWindow.GetInstance().BeginCommand("multiWeld", "", false);
            MainWindow.GetInstance().UpdateUIParam("AfterEditRoot");

            if ( Proxyer.Proxy.GetCmdData("UpdateWeldFlag").Equals("true") )
            {
                MainWindow.GetInstance().UpdateUIParam("SubPathsNoValid");
            }
            Proxyer.Proxy.SetCmdParam("ResetUpdateWeldFlag");
        }

        /// <summary>
        /// Reversing flips the cut-enable flag, invalidates both states and sends the reverse
        /// command. The start and end assist curves are then swapped to match the new direction.
        /// </summary>
        private void btnReverse_Click(object sender, RoutedEventArgs e)
        {
            this.m_cut_enable = !m_cut_enable;
            this.WeldSearchParam_changed(new object(), new RoutedEventArgs());
            Proxyer.Proxy.SetCmdParam("reverseWeldDir");

            this.SearchControl.SwapStartAndEndAssistCurveList();
            
            UpdateParam("reverseWeld");

            // With the multi-weld header showing, the pitch angle is negated in place, so 12.50
            // becomes -12.50. Otherwise the backend's reverse tech match refills wire length,
            // distances and push angle.
            if ( bdrMultiHead.Visibility == Visibility.Visible )
            {
                this.weld1Control.ntxtPitchAngle.Text = (-double.Parse(this.weld1Control.ntxtPitchAngle.Text)).ToString("F2", CultureInfo.CurrentCulture);
                this.m_is_reverse = !this.m_is_reverse;
            }
            else
            {
                var matchTechJson = Proxyer.Proxy.GetCmdData("verticalWeldReverseMatchTech");
                // The literal string "null" means no tech match, and the fields keep their values.
                if ( matchTechJson != "null" )
                {
                    var json = JObject.Parse(matchTechJson);
                    this.weld1Control.ntxtWeldWireLen.Text = ( (int)json["weldWireLen"] ).ToString();
                    this.weld1Control.ntxtDistToStart.Text = ( (double)json["distToStart"] ).ToString();
                    this.weld1Control.ntxtDistToEnd.Text = ( (double)json["distToEnd"] ).ToString();
                    this.weld1Control.ntxtPushOpt.Text = ( (double)json["pushAngle"] ).ToString("F2", CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Saves the name only for single welds, where the name panel is visible; an empty name is
        /// never sent.
        /// </summary>
        private void updateWeldName()
        {
            if ( this.stkNamePanel.Visibility != Visibility.Visible )
                return;
            if ( this.txtWeldName.Text == "" )
                return;
            var json = new JObject();
            json["weldName"] = this.txtWeldName.Text;
            Proxyer.Proxy.SetCmdParam("setWeldName", json.ToString());
        }

        /// <summary>
        /// These check-box handlers only show or hide panels. GetWidgetWeldParam reads the same
        /// visibility to decide whether manual values are sent.
        /// </summary>
        private void manualParam_Checked(object sender, RoutedEventArgs e)
        {
            this.weld1Control.chkManWeldParams.Visibility = Visibility.Visible;
        }

        private void manualParam_Unchecked(object sender, RoutedEventArgs e)
        {
            this.weld1Control.chkManWeldParams.Visibility = Visibility.Collapsed;
        }

        private void manualOthers_Checked(object sender, RoutedEventArgs e)
        {
            this.stkManOtherParams.Visibility = Visibility.Visible;
        }

        private void manualOthers_Unchecked(object sender, RoutedEventArgs e)
        {
            this.stkManOtherParams.Visibility = Visibility.Collapsed;
        }

        private void manualBench_Checked(object sender, RoutedEventArgs e)
        {
            this.stkManualBenchParam.Visibility = Visibility.Visible;
        }

        private void manualBench_UnChecked(object sender, RoutedEventArgs e)
        {
            this.stkManualBenchParam.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Takes object and RoutedEventArgs so it can handle both TextChanged and SelectionChanged.
        /// Direct callers pass null, since neither argument is read.
        /// </summary>
        private void WeldSearchParam_changed(object sender, RoutedEventArgs e)
        {
            this.WeldColorState = TColorState.eInValid;
            this.SearchControl.ColorState = TColorState.eInValid;
            this.btnCommit.Opacity = 0.2;
            this.btnCommit.IsEnabled = false;
        }

        public event EventHandler<ImgBtnStateEventArgs> ImgBtnStateHandler;

        /// <summary>
        /// Commit is allowed only when both the weld state and the search control's state are
        /// eValid; anything else, unknown included, dims and disables it.
        /// </summary>
        private void CheckBtnOKEnable()
        {
            if ( WeldColorState != TColorState.eValid
                 || this.SearchControl.ColorState != TColorState.eValid )
            {
                this.btnCommit.Opacity = 0.2;
                this.btnCommit.IsEnabled = false;
            }
            else
            {
                this.btnCommit.Opacity = 1;
                this.btnCommit.IsEnabled = true;
            }
        }


        private void WeldCutWidgetOpen(object sender, RoutedEventArgs e)
        {
            this.stkCutWeld.Visibility = Visibility.Visible;
        }

        private void WeldCutWidgetCollapsed(object sender, RoutedEventArgs e)
        {
            this.stkCutWeld.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Auto-selection is disabled after one attempt whether or not it succeeds. On success the
        /// values and layout are reloaded and the cut mode is switched off.
        /// </summary>
        private void btnAutoSelectContCurve_click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("AutoSelectContCurve");
            this.btnAutoSelectContCurve.IsEnabled = false;

            if ( Proxyer.Proxy.GetCmdData("isAutoSelectContCurveSucc") == "true" )
            {
                WeldSearchParam_changed( null, null );
                this.chkOpenCutWeld.IsChecked = false;

                UpdateWeldParam();
                UpdateWeldUIVisiblity();
            }

        }

        /// <summary>
        /// Face picking disables auto curve selection and changes the left form's enabled state
        /// until a face result arrives in weldTruncatedPlaneState.
        /// </summary>
        private void btnAddWeldFrontFace(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("addFrontFace");
            this.btnAutoSelectContCurve.IsEnabled = false;

            MainWindow.GetInstance().EnableLeftForm(false, true, true);
        }

        private void btnAddWeldBackFrontFace(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("addBackFace");
            this.btnAutoSelectContCurve.IsEnabled = false;

            MainWindow.GetInstance().EnableLeftForm(false, true, true);
        }

        /// <summary>
        /// Sends weld and search parameters together after the same distance checks as a weld-only
        /// update. Butt joints cannot use search mode index 1.
        /// </summary>
        private void btnSyncUpdateWeldAndSearch_Click(object sender, RoutedEventArgs e)
        {
            var json = GetWidgetWeldParam();
            if ( json == null )
                return;

            if ( SearchControl.cboSearchMode.SelectedIndex == 1 && weld1Control.IsButtJoint )
            {
                MessageBox.Show("对接焊缝不支持首尾寻位", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None,
                                MessageBoxOptions.ServiceNotification);
                return;
            }

            // When the search control is hidden, mode and joint type are sent as 0 instead of the
            // hidden combo selections.
            json["SearchMode"] = this.SearchControl.Visibility == Visibility.Visible? this.SearchControl.cboSearchMode.SelectedIndex: 0;
            json["jointType"] = this.SearchControl.Visibility == Visibility.Visible? this.SearchControl.cboJointType.SelectedIndex: 0;

            var lastPushAngle = double.Parse( this.weld1Control.ntxtPushOpt.Text );

            Proxyer.Proxy.SetCmdParam("syncUpdateWeldAndSearchParam", json.ToString());

            // Same reload order as a weld update: weld values, weld validity, then search values.
            // The push-angle comparison runs after them so it sees the reloaded angle.
            UpdateParam("searchInvalid");
            UpdateParam("updateWeldParam");
            UpdateWeldValidStatus();
            UpdateParam("updateSearchParam");
            var curPushAngle = double.Parse( this.weld1Control.ntxtPushOpt.Text );
            if ( Math.Abs(lastPushAngle - curPushAngle) > 0.001 )
                UpdatePushStyle(true);
            else
                UpdatePushStyle(false);

            // The final search state comes from "updateSearchValid"; an empty reply keeps the
            // invalid state set above.
            var updateSearchValid = Proxyer.Proxy.GetCmdData("updateSearchValid");
            if ( updateSearchValid.Length > 0 )
            {
                if ( updateSearchValid == "true" )
                    UpdateParam("searchValid");
                else
                    UpdateParam("searchInvalid");
            }
            MainWindow.GetInstance().AutoPopCollisionList();
        }

        /// <summary>
        /// Bound from XAML; inverts m_reverse_flag so the cut widgets are enabled only for a
        /// non-reversed weld. Setting it raises PropertyChanged so the bindings refresh.
        /// </summary>
        public bool m_cut_enable
        {
            get { return !m_reverse_flag; }
            set
            {
                this.m_reverse_flag = !value;
                NotifyPropertyChanged("m_cut_enable");
            }
        }

        /// <summary>
        /// While a command is active and cut mode is on, a left click reads the picked truncation
        /// planes, applies them and invalidates both states. An empty reply ignores the click.
        /// </summary>
        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if ( MainWindow.GetInstance().IsCurCommandAlive("") )
            {
                if ( this.chkOpenCutWeld.IsChecked == true && mBtn == MouseButton.Left )
                {
                    var strJson = Proxyer.Proxy.GetCmdData("weldTruncatedPlane");
                    if ( strJson.Length > 0 )
                    {
                        var json = JObject.Parse(strJson);
                        weldTruncatedPlaneState((bool)json["face1"], (bool)json["face2"]);
                        WeldSearchParam_changed( null, null );
                    }
                }
            }
        }

        /// <summary>
        /// Escape during face picking, when the form is disabled and cut mode is on, cancels only
        /// the truncation and keeps the command. In every other case Escape cancels the command and
        /// returns to the weld list.
        /// </summary>
        public void WeldParam_KeyDown(KeyEventArgs e)
        {
            if ( e.Key == Key.Escape )
            {
                if ( MainWindow.GetInstance().IsCurCommandAlive("") )
                {
                    if ( this.IsEnabled == false && this.chkOpenCutWeld.IsChecked == true )
                    {
                        var strJson = Proxyer.Proxy.GetCmdData("cancleTruncated");
                        // With an empty reply nothing is restored or sent, but the method still
                        // returns without cancelling the command.
                        if ( strJson.Length > 0 )
                        {
                            var json = JObject.Parse(strJson);
                            weldTruncatedPlaneState((bool)json["face1"], (bool)json["face2"]);
                            Proxyer.Proxy.SetCmdParam("cancleTruncated");
                        }
                        return;
                    }
                }
                Proxyer.Proxy.SetCmdParam("cancel");
                MainWindow.GetInstance().SetCurLeftForm("weldListForm");
                MainWindow.GetInstance().EnableLeftForm(true, true, false);
            }
        }
    }
}
