/*
 * Runs the series weld editing panel. It reads weld chain, mark point, weld and bench data as JSON
 * strings from Proxyer.Proxy.GetCmdData, fills the list views and numeric boxes, and sends each
 * edit back as a JSON command through SetCmdParam. UpdateParam is the central dispatcher, keyed by
 * a string name; most handlers call it after sending a command, either to reload data or to set
 * validity colors. Any parameter edit goes through WeldSearchParam_changed, which marks the weld
 * and search results invalid and disables commit. Commit is enabled again only when the weld
 * background is the success brush and the search control reports eValid. InitializeParam prepares
 * a session, and btnOK_Click or btnCancel_Click ends it by returning to the weld list form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.ComponentModel;
using DigitalTwin.SelfUI;

namespace DigitalTwin
{
    public partial class SeriesWeldParamForm : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// Raised only in InitializeParam, and always with isVisible set to Collapsed; subscribers
        /// get no other notification from this class.
        /// </summary>
        public event EventHandler<ImgBtnStateEventArgs> ImgBtnStateHandlerSeries;
        /// <summary>
        /// The valid, disable and warning brushes are only stored into the m_org_ flag fields; they
        /// never paint a control directly.
        /// </summary>
        SolidColorBrush validColor = Brushes.LightGreen;
        SolidColorBrush disableColor = Brushes.Gray;
        SolidColorBrush warningColor = Brushes.Red;
        /// <summary>
        /// These four brushes are parsed once and then compared by reference. CheckBtnOKEnable and
        /// UpdateWeldBtnBackground test the weld panel background against this successColor
        /// instance, and the templateParam branch tests the border against successBorder. Any new
        /// assignment must reuse these same instances, or the comparisons stop matching.
        /// </summary>
        SolidColorBrush successColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#283F2B"));
        SolidColorBrush failColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#573134"));
        SolidColorBrush successBorder = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00E800"));
        SolidColorBrush failBorderColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF4545"));
        NumberFormatInfo NbProvider;
        List<string> weldIds;
        /// <summary>
        /// markPoints mirrors lvwMarkPoints item for item, in the same order.
        /// btnViewMarkPoint_Click and listViewMarkPoints_SelectionChanged look up data through the
        /// list view's SelectedIndex, so the two lists must always be cleared and filled together.
        /// </summary>
        List<MarkPointData> markPoints;
        private SolidColorBrush m_org_weldFlagColor;
        private SolidColorBrush m_org_SearchFlagColor;
        private bool m_reverse_flag;
        /// <summary>
        /// Built once in InitMouseMenu and opened by ViewRightMouseUpEvent; its only item deletes
        /// the selected weld through DeleteItem_Click.
        /// </summary>
        ContextMenu seriesWeldsMenu;
        /// <summary>
        /// Set in UpdateBenchRange when every bench limit is effectively zero. CheckMatchEnable
        /// then allows template matching whatever the weld pose. Nothing in this class sets it back
        /// to false, so it stays true for the life of the control.
        /// </summary>
        bool _isFixedWorkBench = false;
        /// <summary>
        /// Lengths of the first and last weld in the chain, taken in the updateWeldCount branch.
        /// UpdateWeldParam and btn_usetemplateparam_Click treat length minus one as the largest
        /// usable start or end distance. Both stay 0.0 until a weld list has been loaded.
        /// </summary>
        double _tostartMax = 0.0;
        double _toendMax = 0.0;
        /// <summary>
        /// True while a new series weld is being added rather than edited; set in InitializeParam
        /// and cleared by btnOK_Click after it sends MatchSeriesWeldTechUuid.
        /// </summary>
        bool m_is_add_serieswelds;
        /// <summary>
        /// Wires every weld, bench and corner radius field to WeldSearchParam_changed. Any edit,
        /// including text written in code by UpdateWeldParam, marks the weld and search results
        /// invalid and disables commit.
        /// </summary>
        public SeriesWeldParamForm()
        {
            InitializeComponent();
            listViewSeriesWelds.MouseRightButtonUp += new MouseButtonEventHandler(ViewRightMouseUpEvent);
            InitMouseMenu();
            weldIds = new List<string>();
            markPoints = new List<MarkPointData>();
            NumberFormatInfo nf = new NumberFormatInfo()
            {
                NumberDecimalSeparator = ",",
                NumberGroupSeparator = "."
            };
            m_org_weldFlagColor = disableColor;
            m_org_SearchFlagColor = disableColor;
            // Setting the height to zero as well as hiding the control stops OptPush from
            // reserving layout space, which Hidden alone would still do.
            weldControl.OptPush.Visibility = Visibility.Hidden;
            weldControl.OptPush.Height = 0;
            weldControl.cboWeldPos.SelectionChanged += WeldSearchParam_changed;
            weldControl.ntxtWeldWireLen.TextChanged += WeldSearchParam_changed;
            weldControl.ntxtDistToStart.TextChanged += WeldSearchParam_changed;
            weldControl.ntxtDistToEnd.TextChanged += WeldSearchParam_changed;
            weldControl.ntxtEnterpush.TextChanged += WeldSearchParam_changed;
            weldControl.ntxtLeavePush.TextChanged += WeldSearchParam_changed;
            weldControl.ntxtPitchAngle.TextChanged += WeldSearchParam_changed;
            weldControl.ntxtSelfRotate.TextChanged += WeldSearchParam_changed;
            ntxtBenchRy.TextChanged += WeldSearchParam_changed;
            ntxtBenchRz.TextChanged += WeldSearchParam_changed;
            edtCornerRadius.TextChanged += WeldSearchParam_changed;
            // Checked and Unchecked share one handler, because ChkDiscontinuousWelding_Click reads
            // the box's current IsChecked value rather than which event fired.
            weldControl.chkSameDisc.Checked += ChkDiscontinuousWelding_Click;
            weldControl.chkSameDisc.Unchecked += ChkDiscontinuousWelding_Click;
            weldControl.act_discontinue_weld += NumTextBox_DiscWeld_TextChanged;
            sctrlSearch.IsSeriesWeld = true;
            // Handing CheckBtnOKEnable to the search control lets that control re-evaluate the
            // commit button when its own validity changes.
            sctrlSearch.CheckBtnOK = CheckBtnOKEnable;
            // Sets the template button state once for the initial pose selection; after that it is
            // rechecked on every parameter change.
            CheckMatchEnable();
        }

        void InitMouseMenu()
        {
            // 创建右键菜单
            seriesWeldsMenu = new ContextMenu();
            // 添加菜单项到右键菜单
            MenuItem deleteItem = new MenuItem() { Header = "删除焊道" };
            deleteItem.Click += DeleteItem_Click;
            seriesWeldsMenu.Items.Add(deleteItem);
        }
        /// <summary>
        /// Reloads only when the proxy answers exactly "true" for hasWeldDeleted; any other answer,
        /// including an empty string, leaves the list and colors as they are. On reload it marks
        /// the weld and search results invalid, then rebuilds the weld rows and the total length
        /// shown.
        /// </summary>
        private void UpdateDeletedItem()
        {
            string attr1 = Proxyer.Proxy.GetCmdData("hasWeldDeleted");
            if ("true" == attr1)
            {
                UpdateParam("weldInvalid");
                UpdateParam("searchInvalid");
                UpdateParam("updateWeldCount");
                UpdateParam("allWeldLength");
            }
        }
        /// <summary>
        /// Only the first or last weld of the chain can be removed. With four rows, indices 0 and 3
        /// pass, while 1 and 2 do nothing. The row's state is first sent as true through
        /// setSeriesWeldState, and only then is deleteSelectedWeld sent.
        /// </summary>
        private void DeleteItem_Click(object sender, RoutedEventArgs e)
        {
            // 选中项
            TWeldItem item = listViewSeriesWelds.SelectedItem as TWeldItem;
            JObject itemChange = new JObject();
            itemChange["idx"] = item.weldIdx;
            itemChange["state"] = true;
            if (item.weldIdx == 0 || item.weldIdx == (listViewSeriesWelds.Items.Count - 1))
            {
                Proxyer.Proxy.SetCmdParam("setSeriesWeldState", itemChange.ToString());
                WeldSearchParam_changed(new object(), new RoutedEventArgs());
                Proxyer.Proxy.SetCmdParam("deleteSelectedWeld");
                UpdateDeletedItem();
                WeldSearchParam_changed(new object(), new RoutedEventArgs());
            }

        }
        /// <summary>
        /// The menu opens only when exactly one row is selected, because DeleteItem_Click works on
        /// the single SelectedItem.
        /// </summary>
        private void ViewRightMouseUpEvent(object sender, MouseButtonEventArgs e)
        {
            if (listViewSeriesWelds.SelectedItem != null && listViewSeriesWelds.SelectedItems.Count == 1)
            {
                seriesWeldsMenu.IsOpen = true;
            }
        }
        /// <summary>
        /// Order matters: the UI flags and bench range load first, because UpdateBenchRange may set
        /// _isFixedWorkBench. CheckMatchEnable reads that flag when the later text loads trigger
        /// WeldSearchParam_changed.
        /// </summary>
        public void InitializeParam()
        {
            ImgBtnStateHandlerSeries?.Invoke(this, new ImgBtnStateEventArgs
            {
                isVisible = Visibility.Collapsed
            });
        
            UpdateWeldUIVisiblity();
            weldControl.InitialCheckBox();
            UpdateBenchRange();
            sctrlSearch.SearchParamInit();
            sctrlSearch.UpdateAssistCurveList();
            sctrlSearch.UpdateSearchParam();
            sctrlSearch.SetSkipPnts(true);
            // In edit mode, updateWeldCount must run before updateWeldParam, because it sets the
            // _tostartMax and _toendMax limits that UpdateWeldParam clamps against. editWeldInit
            // runs last, so its colors from getRemapValid replace the invalid state left by the
            // text changes of the earlier loads.
            if (MainWindow.GetInstance().IsCurCommandAlive("editSeriesWeld"))
            {
                UpdateParam("updateWeldCount");
                UpdateParam("updateMarkPoint");
                UpdateParam("updateWeldName");
                UpdateParam("updateWeldParam");
                UpdateParam("updateSearchParam");
                UpdateParam("delBtnVisiable");
                UpdateParam("editWeldInit");
            }
            else
            {
                // In add mode nothing is loaded here; MousePress fills the list once the proxy
                // reports a valid pick.
                m_is_add_serieswelds = true;
            }

        }
        /// <summary>
        /// Reads three fields from weldUIControlData. is_continuous_curve and weld_type arrive as
        /// integers and are cast straight to their enums. There is no empty-string check here, so
        /// the response must be JSON or JObject.Parse throws.
        /// </summary>
        private void UpdateWeldUIVisiblity()
        {
            string attr = Proxyer.Proxy.GetCmdData("weldUIControlData");
            JObject jsonObj = JObject.Parse(attr);
            bool is_whole_circle = (bool)jsonObj["is_whole_circle"];
            weldControl.IsWholeCircle = is_whole_circle;
            int continuous_curve =  (int)jsonObj["is_continuous_curve"];
            weldControl.IsContinuousCurve = (WeldParamControl1.ContinuousCurveType)continuous_curve; 
            weldControl.CurWeldType = (WeldType)(int)jsonObj["weld_type"];
        }
        
        public void UpdateBenchRange()
        {
            string attr = Proxyer.Proxy.GetCmdData("weldParam");
            // An empty response leaves the previous limits and the fixed-bench flag untouched.
            if (attr == "")
            {
                return;
            }
            JObject jsonObj = JObject.Parse(attr);
            // The limits are cast to int, so a fractional bound such as 45.7 becomes 45.
            ntxtBenchRy.MinValue = (int)jsonObj["benchRYRange"]["Min"];
            ntxtBenchRy.MaxValue = (int)jsonObj["benchRYRange"]["Max"];
            ntxtBenchRz.MinValue = (int)jsonObj["benchRZRange"]["Min"];
            ntxtBenchRz.MaxValue = (int)jsonObj["benchRZRange"]["Max"];

            //重新判断工作台是否变位
            decimal min = new decimal(1, 0, 0, false, 3);
            if (Math.Abs(ntxtBenchRy.MinValue) < min 
                && Math.Abs(ntxtBenchRz.MinValue) < min
                && Math.Abs(ntxtBenchRy.MaxValue) < min
                && Math.Abs(ntxtBenchRz.MaxValue) < min)
            {
                _isFixedWorkBench = true;
            }
        }
        /// <summary>
        /// Fills every weld, bench and template control from weldParam. Each Text assignment raises
        /// TextChanged, so a load always ends with weld and search marked invalid, and callers set
        /// the final colors afterwards.
        /// </summary>
        private void UpdateWeldParam()
        {
            string attr = Proxyer.Proxy.GetCmdData("weldParam");
            if (attr.Length == 0)
                return;
            JObject jsonObj = JObject.Parse(attr);
            // weldIds is cleared here, but nothing later in this method fills it again.
            weldIds.Clear();

            chkMarkPointParam.IsChecked = (bool)jsonObj["manualgrpMarkPointParam"];
            weldControl.chkManualParam.IsChecked = (bool)jsonObj["manualWeldParam"];
            chkManualOthers.IsChecked = (bool)jsonObj["manualOthers"];
            chkManualBench.IsChecked = (bool)jsonObj["manualBenchParam"];

            ntxtWeldLen.Text = ((double)jsonObj["weldLength"]).ToString("F2", CultureInfo.CurrentCulture);
            // The parsed Value of the box goes to the search control, so the control sees the same
            // total length that is shown.
            sctrlSearch.WeldLength = ntxtWeldLen.Value;
            weldControl.ntxtPitchAngle.Text = ((double)(jsonObj["pitchAngle"])).ToString("F2",CultureInfo.CurrentCulture);
            weldControl.ntxtEnterpush.Text = ((double)(jsonObj["startPush"])).ToString("F2", CultureInfo.CurrentCulture);
            weldControl.ntxtLeavePush.Text = ((double)(jsonObj["endPush"])).ToString("F2", CultureInfo.CurrentCulture);
            weldControl.ntxtSelfRotate.Text = ((double)jsonObj["selfRotate"]).ToString("F2", CultureInfo.CurrentCulture);
            weldControl.chkDiscontinuousWelding.IsChecked = ((bool)jsonObj["is_discontinue"]);
            weldControl.ntxtWeldUpHeight.Text = ((double)jsonObj["lift_height"]).ToString("F1", CultureInfo.CurrentCulture);
            weldControl.chkSameDisc.IsChecked = ((bool)jsonObj["is_same_in_serial_disc"]);
            // WPF raises Checked and Unchecked only when the value actually changes. The handler
            // is therefore called directly, so the shared gap and length boxes and each row's
            // isValidDisc stay in sync even when the loaded value matches the current one.
            ChkDiscontinuousWelding_Click(weldControl.chkSameDisc, null);
            weldControl.chkWeldUp.IsChecked = ((bool)jsonObj["is_lift"]);
            weldControl.ntxtWeldGap.Text = ((double)jsonObj["d"]).ToString("F2",CultureInfo.CurrentCulture);
            weldControl.ntxtWeldLength.Text = ((double)jsonObj["L1"]).ToString("F2", CultureInfo.CurrentCulture);
            // The distances use the default ToString with no fixed format, unlike the F2 fields
            // around them.
            weldControl.ntxtDistToStart.Text = ((double)jsonObj["distToStart"]).ToString();
            weldControl.ntxtDistToEnd.Text = ((double)jsonObj["distToEnd"]).ToString();
            // A stored distance at or beyond the end weld's length is pulled back to length minus
            // one. With a first weld of 120 and a stored distToStart of 130, the box shows 119. If
            // _tostartMax is still 0.0, any non-negative stored value becomes -1.
            if ((double)jsonObj["distToStart"] >= _tostartMax)
            {
                weldControl.ntxtDistToStart.Text = (_tostartMax - 1).ToString();
            }
            if ((double)jsonObj["distToEnd"] >= _toendMax)
            {
                weldControl.ntxtDistToEnd.Text = (_toendMax - 1).ToString();
            }
            weldControl.ntxtWeldWireLen.Text = ( (int)jsonObj["weldWireLen"]).ToString();
            edtCornerRadius.Text = ((int)jsonObj["cornerRadius"]).ToString();

            // The backend pose type is turned into a combo index by
            // WeldParamForm.WeldPoseTypeToUIPoseType; outgoing JSON converts back with
            // UIPoseTypeToWeldPoseType.
            int index = WeldParamForm.WeldPoseTypeToUIPoseType((int)jsonObj["weldPose"]);
            weldControl.cboWeldPos.SelectedIndex = index;
            int templateIndex = (int)jsonObj["seriesWeldTemplate"];
            // The first combo item is the no-template entry, so template n shows at index n+1 and
            // -1 falls to index 0. For example, templateIndex 2 selects index 3, and templateIndex
            // 10 wraps to 0 through the modulo 11.
            cboTemplateType.SelectedIndex = (templateIndex + 1) % 11;
            ntxtBenchRy.Text = ((double)jsonObj["benchRY"]).ToString("F2",CultureInfo.CurrentCulture);
            ntxtBenchRz.Text = ((double)jsonObj["benchRZ"]).ToString("F2", CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Dispatches on aname, and an unknown name changes nothing but the commit check. Every
        /// branch ends in CheckBtnOKEnable, except reverseWeld, a failed template match, and
        /// branches that return early on an empty response.
        /// </summary>
        public void UpdateParam(string aname)
        {
            if (aname == "updateWeldCount")
            {
                // The list is cleared before the empty check. An empty weldCount response
                // therefore leaves an empty list and skips the search update, the invalidation and
                // the commit check.
                listViewSeriesWelds.Items.Clear();
                string attr = Proxyer.Proxy.GetCmdData("weldCount");
                if (attr == "")
                {
                    return;
                }
                JObject jsonObj = JObject.Parse(attr);
                int weldCount = (int)jsonObj["weldCount"];
                List<JToken> arr = new List<JToken>();
                if (jsonObj.ContainsKey("weldParams"))
                {
                    arr = jsonObj["weldParams"].ToList();
                }

                if (arr.Count() > 0)
                {
                    // The first and last entries bound the distance boxes. A first weld of 300 and
                    // a last of 80 give a start maximum of 250 (capped) and an end maximum of 80,
                    // while _tostartMax keeps the uncapped 300. With no entries, the previous
                    // limits stay.
                    double startweldLength = (double)arr[0]["singleWeldLength"];
                    double endweldLength = (double)arr[arr.Count() - 1]["singleWeldLength"];
                    weldControl.ntxtDistToStart.MaxValue = Convert.ToDecimal(Math.Min(startweldLength, 250));
                    weldControl.ntxtDistToEnd.MaxValue = Convert.ToDecimal(endweldLength);
                    _tostartMax = startweldLength;
                    _toendMax = endweldLength;
                }
                foreach (JToken item in arr)
                {
                    TWeldItem listItem = new TWeldItem();
                    // The index comes from the running row count, so rows get 0, 1, 2 in array
                    // order and are named "1", "2", "3". DeleteItem_Click and the per-row handlers
                    // send this index back to the proxy.
                    listItem.weldIdx = listViewSeriesWelds.Items.Count;
                    listItem.weldName = (listItem.weldIdx + 1).ToString();
                    double wdisance = (double)item["singleWeldLength"];
                    // The length is formatted with no decimals; the turn distance handlers parse
                    // this string back as their upper bound.
                    listItem.singleWeldLength = wdisance.ToString("0");
                    listItem.beforeTurnDist = ((double)item["beforeTurnDist"]).ToString("F0",CultureInfo.CurrentCulture);
                    listItem.afterTurnDist = ((double)item["afterTurnDist"]).ToString("F0", CultureInfo.CurrentCulture);
                    listItem.pushOptimize = ((double)item["pushOptimize"]).ToString("F2", CultureInfo.CurrentCulture);
                    listItem.weldState = (bool)item["isSelected"];
                    listItem.weldChannelPort = ((int)item["channelPort"]).ToString();
                    listItem.weldGap = ((double)item["d"]).ToString("F0", CultureInfo.CurrentCulture);
                    listItem.weldLengthDisc = ((double)item["L1"]).ToString("F0", CultureInfo.CurrentCulture);
                    listViewSeriesWelds.Items.Add(listItem);
                }
                // The search control gets the same weld array. The form is then invalidated,
                // because the chain itself has changed.
                sctrlSearch.UpdateLinearSearchParam(arr);
                WeldSearchParam_changed(new object(), new RoutedEventArgs());
            }
            else if (aname == "updateMarkPoint")
            {
                // Both lists are cleared before the empty check, so they never hold different
                // contents.
                lvwMarkPoints.Items.Clear();
                markPoints.Clear();
                string attr = Proxyer.Proxy.GetCmdData("markPoint");
                if (attr == "")
                {
                    return;
                }
                JObject jsonObj = JObject.Parse(attr);
                int markPointCount = (int)jsonObj["markPointCount"];
                ntxtPointCount.Text = Convert.ToString(markPointCount);
                List<JToken> markPointArr = new List<JToken>();
                if (jsonObj.ContainsKey("markPoints"))
                {
                    markPointArr = jsonObj["markPoints"].ToList();
                }
                foreach (JToken item in markPointArr)
                {
                    MarkPointData data = new MarkPointData();
                    data.idx = (int)item["idx"];
                    // Rounded to two places for display; these rounded values are the ones that
                    // MarkPointDataChanged and the view handlers later send back.
                    data.pitch = Math.Round((double)item["pitch"], 2);
                    data.selfRot = Math.Round((double)item["selfRotate"], 2);
                    data.push = Math.Round((double)item["push"], 2);

                    lvwMarkPoints.Items.Add(data);
                    markPoints.Add(data);
                }
            }
            else if (aname == "updateWeldParam")
            {
                UpdateWeldParam();
            }
            else if (aname == "updateSearchParam")
            {
                sctrlSearch.UpdateSearchParam();
            }
            else if (aname == "updateWeldName")
            {
                string attr = Proxyer.Proxy.GetCmdData("weldParam");
                if (attr == "")
                {
                    return;
                }
                JObject jsonObj = JObject.Parse(attr);
                txtWeldName.Text = jsonObj["weldName"].ToString();
            }
            else if (aname == "delBtnVisiable")
            {
            }
            else if (aname == "weldValid")
            {
                // The border and the background are set together; CheckBtnOKEnable tests the
                // background brush.
                m_org_weldFlagColor = validColor;
                btnUpdateWeldParam.BorderBrush = successBorder;
                UpdateWeldBtnBackground(successColor);
            }
            else if (aname == "searchValid")
            {
                sctrlSearch.ColorState = TColorState.eValid;
            }
            else if (aname == "weldInvalid")
            {
                m_org_weldFlagColor = disableColor;
                btnUpdateWeldParam.BorderBrush = failBorderColor;
                UpdateWeldBtnBackground(failColor);
            }
            else if (aname == "searchInvalid")
            {
                sctrlSearch.ColorState = TColorState.eInValid;
            }
            else if (aname == "reverseWeld")
            {
                // Each call flips the flag, so two reversals restore the original direction. The
                // branch returns before CheckBtnOKEnable, but WeldSearchParam_changed has already
                // disabled commit.
                m_reverse_flag = !m_reverse_flag;
                WeldSearchParam_changed(new object(), new RoutedEventArgs());
                return;
            }
            else if (aname == "addWeldinit")
            {
                // Gray matches neither the success nor the fail brush, so commit stays disabled
                // until an update marks the weld valid. The search control starts as eUnknown.
                m_reverse_flag = false;
                m_org_weldFlagColor = disableColor;
                m_org_SearchFlagColor = disableColor;
                btnUpdateWeldParam.BorderBrush = Brushes.Gray;
                UpdateWeldBtnBackground(Brushes.Gray);
                sctrlSearch.ColorState = TColorState.eUnknown;
            }
            else if(aname == "editWeldInit")
            {
                m_reverse_flag = false;
                // A loaded weld whose remap is valid starts fully valid, so CheckBtnOKEnable at
                // the end of this call can enable commit straight away. Otherwise both weld and
                // search start invalid. There is no empty check, so the response must be JSON.
                JObject jsonObj = JObject.Parse(Proxyer.Proxy.GetCmdData("getRemapValid"));
                bool _remapValid = (bool)jsonObj["remapValid"];
                if (!_remapValid)
                {
                    m_org_weldFlagColor = warningColor;
                    m_org_SearchFlagColor = warningColor;
                    btnUpdateWeldParam.BorderBrush = failBorderColor;
                    UpdateWeldBtnBackground(failColor);
                    sctrlSearch.ColorState = TColorState.eInValid;
                }
                else
                {
                    m_org_weldFlagColor = validColor;
                    m_org_SearchFlagColor = validColor;
                    btnUpdateWeldParam.BorderBrush = successBorder;
                    UpdateWeldBtnBackground(successColor);
                    sctrlSearch.ColorState = TColorState.eValid;
                }
            }
            else if (aname == "templateParam")
            {
                string attr = Proxyer.Proxy.GetCmdData("templateParam");
                if (attr == "" || string.IsNullOrEmpty(attr))
                {
                    return;
                }
                JObject jsonObj = JObject.Parse(attr);
                bool suc = (bool)jsonObj["succ"];
                // A failed match resets the template combo to the no-template entry and returns
                // without the commit check.
                if (!suc)
                {
                    cboTemplateType.SelectedIndex = 0;
                    return;
                }
                // Template values are applied only to a chain of exactly two welds, since the
                // response carries push angle and turn distances for weld 1 and weld 2 only. With
                // any other count the response is parsed, but nothing is shown.
                if (listViewSeriesWelds.Items.Count == 2)
                {
                    TWeldItem firstWeldItem = listViewSeriesWelds.Items.GetItemAt(0) as TWeldItem;
                    TWeldItem secondWeldItem = listViewSeriesWelds.Items.GetItemAt(1) as TWeldItem;
                    // The rows are changed in place. TWeldItem raises PropertyChanged for these
                    // properties, so the list view refreshes without being rebuilt.
                    firstWeldItem.pushOptimize = ((double)jsonObj["pushAngle1"]).ToString("F2", CultureInfo.CurrentCulture);
                    firstWeldItem.beforeTurnDist = ((double)jsonObj["beforeDist1"]).ToString("F0", CultureInfo.CurrentCulture);
                    firstWeldItem.afterTurnDist = ((double)jsonObj["afterDist1"]).ToString("F0", CultureInfo.CurrentCulture);
                    secondWeldItem.pushOptimize = ((double)jsonObj["pushAngle2"]).ToString("F2", CultureInfo.CurrentCulture);
                    secondWeldItem.beforeTurnDist = ((double)jsonObj["beforeDist2"]).ToString("F0", CultureInfo.CurrentCulture);
                    secondWeldItem.afterTurnDist = ((double)jsonObj["afterDist2"]).ToString("F0", CultureInfo.CurrentCulture);
                    edtCornerRadius.Text = ((int)jsonObj["cornerRadius"]).ToString();
                    // The plus one skips the no-template entry at index 0; for example,
                    // templateName 0 selects index 1.
                    cboTemplateType.SelectedIndex = (int)jsonObj["templateName"] + 1;

                    // A weld shown as valid is demoted to invalid once template values change it.
                    // The reference test against successBorder matches only the border set by the
                    // weldValid or editWeldInit branches.
                    if (btnUpdateWeldParam.BorderBrush == successBorder)
                    {
                        btnUpdateWeldParam.BorderBrush = failBorderColor;
                        UpdateWeldBtnBackground(failColor);
                    }
                }
            }
            else if (aname == "allWeldLength")
            {
                // No empty check here either; the response must be JSON with a weldLength field.
                JObject attr = JObject.Parse(Proxyer.Proxy.GetCmdData("allWeldLength"));
                ntxtWeldLen.Text = ((double)attr["weldLength"]).ToString("F2", CultureInfo.CurrentCulture);
            }
            CheckBtnOKEnable();
        }
        /// <summary>
        /// Static and independent of any form instance. Codes 1, 2 and 3 each show a different
        /// critical error box, and any other code shows nothing.
        /// </summary>
        public static void CallBackMsg(IntPtr arr, int msg)
        {
            switch (msg)
            {
                case 1:
                    MessageBox.Show("寻位错误！", "Critical", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                case 2:
                    MessageBox.Show("焊缝错误！", "Critical", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                case 3:
                    MessageBox.Show("焊缝和寻位错误！", "Critical", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                default:
                    break;
            }
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // In add mode, MatchSeriesWeldTechUuid is sent once before commit, and the flag is
            // cleared so a second OK in the same session does not repeat it.
            if (m_is_add_serieswelds)
            {
                Proxyer.Proxy.SetCmdParam("MatchSeriesWeldTechUuid");
                m_is_add_serieswelds = false;
            }
            // The weld name is sent before commit; an empty name box sends nothing.
            updateWeldName();
            markPoints.Clear();
            lvwMarkPoints.Items.Clear();
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            // The edit state is read before commit is sent, so it reflects the command as it was
            // before committing.
            bool bEdit = MainWindow.GetInstance().IsCurCommandAlive("editSeriesWeld");
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().UpdateCancleByEdit(bEdit);
            MainWindow.GetInstance().UpdateWeldList();
        }
        void UpdateInvalidWeld()
        {
            string attr = Proxyer.Proxy.GetCmdData("weldValid");
            if ("true" == attr)
            {
                UpdateParam("weldInvalid");
            }
        }
        /// <summary>
        /// Same cleanup as OK, but it sends cancel and re-enables the left form instead of passing
        /// on the edit state.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            markPoints.Clear();
            lvwMarkPoints.Items.Clear();
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().EnableLeftForm(true, true, false);
            MainWindow.GetInstance().UpdateWeldList();
        }
        /// <summary>
        /// The backend reverses the direction, the search control swaps its start and end assist
        /// curves to match, and the reverseWeld branch flips m_reverse_flag and invalidates the
        /// form.
        /// </summary>
        private void btnReverse_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("reverseWeldDir");
            sctrlSearch.SwapStartAndEndAssistCurveList();
            UpdateParam("reverseWeld");

        }
        /// <summary>
        /// Does nothing when the weld list is empty. Otherwise it builds one weldParam JSON from
        /// the shared fields plus a per-row discontinuous array, sends it, reloads, and asks the
        /// proxy for the resulting weld validity.
        /// </summary>
        private void btnUpdateWeld_Click(object sender, RoutedEventArgs e)
        {
            if (listViewSeriesWelds.Items.Count == 0)
                {
                    return;
                }              
            JObject jsonObj = new JObject();
            // The top-level weldPose carries the raw combo index, while benchParam's weldPose
            // carries the converted pose type; keep the two forms apart when editing.
            jsonObj["weldPose"] = Convert.ToInt32(weldControl.cboWeldPos.SelectedIndex);
            jsonObj["distToStart"] = weldControl.ntxtDistToStart.Value;
            jsonObj["distToEnd"] = weldControl.ntxtDistToEnd.Value;
            jsonObj["weldWireLen"] = weldControl.ntxtWeldWireLen.Value;
            jsonObj["cornerRadius"] = edtCornerRadius.Value;
            // Manual values are sent only when their panel is visible. The panel follows
            // manualParam_Checked and manualParam_Unchecked, so visibility, not the checkbox
            // value, decides what is sent.
            if (weldControl.chkManWeldParams.Visibility == Visibility.Collapsed)
            {
                jsonObj["manualWeldParam"] = false;
            }
            else
            {
                jsonObj["manualWeldParam"] = true;
                jsonObj["pitchAngle"] = weldControl.ntxtPitchAngle.Value;
                jsonObj["selfRotate"] = weldControl.ntxtSelfRotate.Value;
                jsonObj["startPush"] = weldControl.ntxtEnterpush.Value;
                jsonObj["endPush"] = weldControl.ntxtLeavePush.Value;            
            }
            JObject jsonAllBench = new JObject();
            jsonAllBench["weldPose"] = WeldParamForm.UIPoseTypeToWeldPoseType(Convert.ToInt32(weldControl.cboWeldPos.SelectedIndex));
            // Bench angles are included only while the manual bench panel is shown; otherwise
            // manual is false and the angles are left out.
            if (stkManualBenchParam.Visibility == Visibility.Collapsed)
            {
                jsonAllBench["manual"] = false;
            }
            else
            {
                jsonAllBench["manual"] = true;
                jsonAllBench["benchRy"] = ntxtBenchRy.Value;
                jsonAllBench["benchRz"] = ntxtBenchRz.Value;
            }
            jsonObj["benchParam"] = jsonAllBench;
            jsonObj["is_discontinue"] = (bool)weldControl.chkDiscontinuousWelding.IsChecked;
            jsonObj["lift_height"] = weldControl.ntxtWeldUpHeight.Value;
            jsonObj["is_same_in_serial_disc"] = (bool)weldControl.chkSameDisc.IsChecked;
            jsonObj["is_lift"] = (bool)weldControl.chkWeldUp.IsChecked;
            jsonObj["d"] = weldControl.ntxtWeldGap.Value;
            jsonObj["L1"] = weldControl.ntxtWeldLength.Value;
            // Each row's d and L1 are parsed from the row's display strings in list order, so
            // array position matches weldIdx.
            JArray jsonDisc = new JArray();
            foreach (TWeldItem weldItem in listViewSeriesWelds.Items)
            {
                JObject jsonDiscPram = new JObject();
                jsonDiscPram["d"] = Convert.ToDouble(weldItem.weldGap);
                jsonDiscPram["L1"] = Convert.ToDouble(weldItem.weldLengthDisc);
                jsonDisc.Add(jsonDiscPram);
            }
            jsonObj["discontinue_weld"] = jsonDisc;
            jsonObj["manualOthers"] = chkManualOthers.IsChecked;
            jsonObj["manualgrpMarkPointParam"] = chkMarkPointParam.IsChecked;

            Proxyer.Proxy.SetCmdParam("updateWeldParam", jsonObj.ToString());
            // The reloads rewrite texts and so invalidate the form. UpdateInvalidWeld and
            // UpdateWeldValidStatus then query weldValid, and because UpdateWeldValidStatus runs
            // last, it sets the final weld color. Search stays invalid until the search control
            // validates again.
            UpdateParam("updateMarkPoint");
            UpdateParam("updateWeldParam");
            UpdateParam("searchInvalid");
            UpdateInvalidWeld();
            UpdateWeldValidStatus();
            MainWindow.GetInstance().AutoPopCollisionList();
        }

        /// <summary>
        /// The weld index comes from the CheckBox Tag, which must hold a boxed int. Unlike
        /// CheckBox_Checked, these handlers do not invalidate the form.
        /// </summary>
        private void weldItemChecked(object sender, RoutedEventArgs e)
        {
            JObject jsonObj = new JObject();
            jsonObj["idx"] = (int)(sender as CheckBox).Tag;
            jsonObj["state"] = true;
            Proxyer.Proxy.SetCmdParam("setSeriesWeldState", jsonObj.ToString());
        }
        private void weldItemUnChecked(object sender, RoutedEventArgs e)
        {
            JObject jsonObj = new JObject();
            jsonObj["idx"] = (int)(sender as CheckBox).Tag;
            jsonObj["state"] = false;
            Proxyer.Proxy.SetCmdParam("setSeriesWeldState", jsonObj.ToString());
        }
        /// <summary>
        /// These panel toggles only change visibility. btnUpdateWeld_Click reads that visibility to
        /// decide which manual values to send.
        /// </summary>
        private void manualOthers_Checked(object sender, RoutedEventArgs e)
        {
            stkManOtherParams.Visibility = Visibility.Visible;
        }
        private void manualOthers_Unchecked(object sender, RoutedEventArgs e)
        {
            stkManOtherParams.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// chkManWeldParams visibility is the flag btnUpdateWeld_Click checks for manualWeldParam.
        /// </summary>
        private void manualParam_Unchecked(object sender, RoutedEventArgs e)
        {
            weldControl.chkManWeldParams.Visibility = Visibility.Collapsed;
        }

        private void manualParam_Checked(object sender, RoutedEventArgs e)
        {
            weldControl.chkManWeldParams.Visibility = Visibility.Visible;
        }
        private void grpMarkPointParam_Unchecked(object sender, RoutedEventArgs e)
        {
            stkMarkPointParam.Visibility = Visibility.Collapsed;
        }
        private void grpMarkPointParam_Checked(object sender, RoutedEventArgs e)
        {
            stkMarkPointParam.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Sends the delete and invalidates the form, but does not reload the list, unlike
        /// DeleteItem_Click.
        /// </summary>
        private void btnDeleteWeld_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("deleteSelectedWeld");
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        /// <summary>
        /// The list view's SelectedIndex looks up the matching entry in markPoints, and its four
        /// values are sent for viewMarkPoint.
        /// </summary>
        private void btnViewMarkPoint_Click(object sender, RoutedEventArgs e)
        {
            if (lvwMarkPoints.SelectedItem != null)
            {
                int index = lvwMarkPoints.SelectedIndex;
                MarkPointData data = markPoints.ElementAt(index);
                JObject jsonObj = new JObject();
                jsonObj["idx"] = Convert.ToInt32(data.idx, NbProvider);
                jsonObj["push"] = Convert.ToDouble(data.push, NbProvider);
                jsonObj["selfRot"] = Convert.ToDouble(data.selfRot, NbProvider);
                jsonObj["pitch"] = Convert.ToDouble(data.pitch, NbProvider);
                Proxyer.Proxy.SetCmdParam("viewMarkPoint", jsonObj.ToString());
            }

        }
        /// <summary>
        /// Sends an empty object, so the command gets no point values from the form. The points are
        /// then reloaded and the form invalidated.
        /// </summary>
        private void btnAddEditMarkPoint_Click(object sender, RoutedEventArgs e)
        {
            JObject jsonObj = new JObject();
            Proxyer.Proxy.SetCmdParam("addOrEditMarkPoint", jsonObj.ToString());
            UpdateParam("updateMarkPoint");
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        /// <summary>
        /// The index sent is the row's own idx field, not its position in the list; nothing is sent
        /// without a selection.
        /// </summary>
        private void btnDeleteMarkPoint_Click(object sender, RoutedEventArgs e)
        {
            JObject jsonObj = new JObject();
            if (lvwMarkPoints.SelectedItem != null)
            {
                jsonObj["idx"] = ((MarkPointData)lvwMarkPoints.SelectedItem).idx;
                Proxyer.Proxy.SetCmdParam("deleteMarkPoint", jsonObj.ToString());
                UpdateParam("updateMarkPoint");
                WeldSearchParam_changed(new object(), new RoutedEventArgs());
            }
        }
        /// <summary>
        /// Selecting a row sends the same viewMarkPoint command as the view button, so changing the
        /// selection previews that point at once.
        /// </summary>
        private void listViewMarkPoints_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvwMarkPoints.SelectedItem != null)
            {
                int index = lvwMarkPoints.SelectedIndex;
                MarkPointData data = markPoints.ElementAt(index);
                JObject jsonObj = new JObject();
                jsonObj["idx"] = Convert.ToInt32(data.idx, NbProvider);
                jsonObj["push"] = Convert.ToDouble(data.push, NbProvider);
                jsonObj["selfRot"] = Convert.ToDouble(data.selfRot, NbProvider);
                jsonObj["pitch"] = Convert.ToDouble(data.pitch, NbProvider);
                Proxyer.Proxy.SetCmdParam("viewMarkPoint", jsonObj.ToString());
            }

        }
        /// <summary>
        /// An empty response leaves the colors unchanged. "true" marks the weld valid, and any
        /// other non-empty answer marks it invalid.
        /// </summary>
        void UpdateWeldValidStatus()
        {
            string attr = Proxyer.Proxy.GetCmdData("weldValid");
            if (attr.Length > 0)
            {
                if (attr == "true")
                {
                    UpdateParam("weldValid");
                }
                else
                {
                    UpdateParam("weldInvalid");
                }
            }
        }
        /// <summary>
        /// After the path is generated, only the weld color is refreshed; the search state is left
        /// as it is.
        /// </summary>
        private void btnGeneratePath_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("generatePathByMarkPoint");
            UpdateWeldValidStatus();
        }
        /// <summary>
        /// The row comes from the checkbox's DataContext, its state is sent, and the form is
        /// invalidated because the set of active welds has changed.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            TWeldItem listViewItem = (sender as CheckBox).DataContext as TWeldItem;
            JObject jsonObj = new JObject();
            jsonObj["idx"] = listViewItem.weldIdx;
            jsonObj["state"] = true;
            Proxyer.Proxy.SetCmdParam("setSeriesWeldState", jsonObj.ToString());
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            TWeldItem listViewItem = (sender as CheckBox).DataContext as TWeldItem;
            JObject jsonObj = new JObject();
            jsonObj["idx"] = listViewItem.weldIdx;
            jsonObj["state"] = false;
            Proxyer.Proxy.SetCmdParam("setSeriesWeldState", jsonObj.ToString());
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        /// <summary>
        /// stkManualBenchParam visibility is what btnUpdateWeld_Click uses to decide whether bench
        /// angles are sent.
        /// </summary>
        void manualBench_Checked(object sender, RoutedEventArgs e)
        {
            stkManualBenchParam.Visibility = Visibility.Visible;
        }
        void manualBench_UnChecked(object sender, RoutedEventArgs e)
        {
            stkManualBenchParam.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Values are taken as raw text, so they reach the JSON as strings, unlike
        /// btnUpdateWeld_Click, which sends the parsed numeric Value of each box.
        /// </summary>
        private JObject getAllWeldParam()
        {
            JObject jsonObj = new JObject();
            jsonObj["weldPose"] = WeldParamForm.UIPoseTypeToWeldPoseType(weldControl.cboWeldPos.SelectedIndex);
            jsonObj["weldWireLen"] = weldControl.ntxtWeldWireLen.Text;
            jsonObj["distToStart"] = weldControl.ntxtDistToStart.Text;
            jsonObj["distToEnd"] = weldControl.ntxtDistToEnd.Text;
            jsonObj["reverseWeld"] = m_reverse_flag;
            jsonObj["startPush"] = weldControl.ntxtEnterpush.Text;
            jsonObj["endPush"] = weldControl.ntxtLeavePush.Text;
            jsonObj["pitchAngle"] = weldControl.ntxtPitchAngle.Text;
            jsonObj["selfRotate"] = weldControl.ntxtSelfRotate.Text;
            jsonObj["benchRy"] = ntxtBenchRy.Text;
            jsonObj["benchRz"] = ntxtBenchRz.Text;
            //焊道参数
            JArray weldItemArr = new JArray();
            foreach (TWeldItem listViewItem in listViewSeriesWelds.Items)
            {
                JObject itemObj = new JObject();
                itemObj["weldIdx"] = listViewItem.weldIdx;
                itemObj["beforeTurnDist"] = listViewItem.beforeTurnDist;
                itemObj["afterTurnDist"] = listViewItem.afterTurnDist;
                itemObj["pushOptimize"] = listViewItem.pushOptimize;
                weldItemArr.Add(itemObj);
            }
            jsonObj["allWeldItemParam"] = weldItemArr;
            //标记点参数
            JArray markPointArr = new JArray();
            foreach (MarkPointData item in markPoints)
            {
                JObject itemObj = new JObject();
                itemObj["selfRot"] = item.selfRot;
                itemObj["push"] = item.push;
                itemObj["pitch"] = item.pitch;
                itemObj["idx"] = item.idx;
                markPointArr.Add(itemObj);
            }
            jsonObj["allMarkPointsParam"] = markPointArr;
            jsonObj["cornerRadius"] = edtCornerRadius.Text;
            return jsonObj;
        }
        /// <summary>
        /// The search control's m_weld_status_valid becomes true only when the brush passed in is
        /// the successColor instance itself.
        /// </summary>
        void UpdateWeldBtnBackground(SolidColorBrush a_color)
        {
            stkUpdateweld.Background = a_color;
            sctrlSearch.m_weld_status_valid = stkUpdateweld.Background == successColor;
        }

        /// <summary>
        /// The sender and arguments are ignored, which is why internal callers pass a new object
        /// and empty args. Commit is disabled directly rather than through CheckBtnOKEnable, and
        /// the template button is then rechecked for the current pose.
        /// </summary>
        private void WeldSearchParam_changed(object sender, RoutedEventArgs e)
        {
            UpdateWeldBtnBackground(failColor);
            btnUpdateWeldParam.BorderBrush = failBorderColor;
            sctrlSearch.ColorState = TColorState.eInValid;
            btnCommit.Opacity = 0.2;
            btnCommit.IsEnabled = false;
            CheckMatchEnable();
        }
        /// <summary>
        /// Both conditions must hold. For example, weld success with search eValid enables commit,
        /// while a gray weld after addWeldinit or a search still eUnknown keeps it disabled.
        /// </summary>
        void CheckBtnOKEnable()
        {
            if(stkUpdateweld.Background !=  successColor || sctrlSearch.ColorState != TColorState.eValid)
            {
                btnCommit.Opacity = 0.2;
                btnCommit.IsEnabled = false;
                return;
            }
            btnCommit.Opacity = 1;
            btnCommit.IsEnabled = true;
        }
        void CheckBtnWeldEnable()
        {
            if (listViewSeriesWelds.Items.Count != 1)
            {
                btnReverse.Opacity = 0.7;
                btnReverse.IsEnabled = false;
            }
            else
            {
                btnReverse.Opacity = 1;
                btnReverse.IsEnabled = true;
            }
            if (listViewSeriesWelds.Items.Count == 0)
            {
                m_org_weldFlagColor = disableColor;
                m_org_SearchFlagColor = disableColor;
                return;
            }
            btnUpdateWeldParam.Opacity = 1;
            btnUpdateWeldParam.IsEnabled = true;
        }
        /// <summary>
        /// Combo indices 1, 2 and 3 enable template matching, and so does a fixed bench. Index 0,
        /// or -1 with no selection, disables it and also resets the template combo to 0, on every
        /// parameter change.
        /// </summary>
        void CheckMatchEnable()
        {
            int weldPose = weldControl.cboWeldPos.SelectedIndex;
            if (weldPose == 1 || weldPose == 3 || weldPose == 2 || _isFixedWorkBench == true)
            {
                btnUseTemplateparam.IsEnabled = true;
                btnUseTemplateparam.Opacity = 1;
                return;
            }
            btnUseTemplateparam.IsEnabled = false;
            btnUseTemplateparam.Opacity = 0.7;
            cboTemplateType.SelectedIndex = 0;
        }

        /// <summary>
        /// Empty text is skipped. Otherwise the value is floored and clamped to 1 through 16:
        /// "17.8" gives 17 and then 16, and "0.5" gives 0 and then 1. The clamped text is written
        /// back even when the box has no TWeldItem DataContext.
        /// </summary>
        private void NumTextBox_ChannelPort_LostFocus(object sender, RoutedEventArgs e)
        {
            NumTextBox numTextBox = sender as NumTextBox;
            if (numTextBox.Text == "")
            {
                return;
            }
            int channelPort = (int)Math.Floor(Convert.ToDouble(numTextBox.Text, NbProvider));
            channelPort = Math.Max(channelPort, 1);
            channelPort = Math.Min(channelPort, 16);
            numTextBox.Text = channelPort.ToString();
            TWeldItem listViewItem = numTextBox.DataContext as TWeldItem;
            if (listViewItem == null)
            {
                return;
            }
            JObject jsonObj = new JObject();
            jsonObj["idx"] = listViewItem.weldIdx;
            jsonObj["channelPort"] = channelPort;
            Proxyer.Proxy.SetCmdParam("setWeldChannelPort", jsonObj.ToString());
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        private void NumTextBox_SubPushAngle_LostFocus(object sender, RoutedEventArgs e)
        {
            NumTextBox numTextBox = sender as NumTextBox;
            // A lone minus sign is skipped as an unfinished entry. Otherwise the angle is clamped
            // to ±90, so 120 becomes 90 and -95 becomes -90.
            if (numTextBox.Text == "" || numTextBox.Text == "-")
            {
                return;
            }
            double pushAngle = Convert.ToDouble(numTextBox.Text, NbProvider);
            pushAngle = Math.Max(pushAngle, -90);
            pushAngle = Math.Min(pushAngle, 90);
            numTextBox.Text = pushAngle.ToString();
            TWeldItem listViewItem = numTextBox.DataContext as TWeldItem;
            if (listViewItem == null)
            {
                return;
            }
            JObject jsonObj = new JObject();
            jsonObj["idx"] = listViewItem.weldIdx;
            jsonObj["push"] = pushAngle;
            Proxyer.Proxy.SetCmdParam("setWeldPush", jsonObj.ToString());
            UpdateWeldValidStatus();
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }

        /// <summary>
        /// The before distance is clamped between 0 and the row's length minus one. With a
        /// singleWeldLength of "85", an entry of 100 becomes 84 and -5 becomes 0, and that value is
        /// written back and sent.
        /// </summary>
        private void NumTextBox_SubBeforeTurnDist_LostFocus(object sender, RoutedEventArgs e)
        {
            NumTextBox numTextBox = sender as NumTextBox;
            if (numTextBox.Text == "")
            {
                return;
            }
            TWeldItem listViewItem = numTextBox.DataContext as TWeldItem;
            if (listViewItem == null)
            {
                return;
            }
            double singleWeldLength = Convert.ToDouble(listViewItem.singleWeldLength, NbProvider);
            JObject jsonObj = new JObject();
            jsonObj["idx"] = listViewItem.weldIdx;
            double beforeDist = Convert.ToDouble(numTextBox.Text, NbProvider);
            beforeDist = Math.Max(beforeDist, 0);
            beforeDist = Math.Min(beforeDist, singleWeldLength - 1);
            numTextBox.Text = beforeDist.ToString();
            jsonObj["beforeTurnDist"] = beforeDist;
            Proxyer.Proxy.SetCmdParam("setWeldBeforeTurnDist", jsonObj.ToString());
            UpdateWeldValidStatus();
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        /// <summary>
        /// Same clamping as the before distance, using the same row length: with "85", an entry of
        /// 90 becomes 84.
        /// </summary>
        private void NumTextBox_SubAfterTurnDist_LostFocus(object sender, RoutedEventArgs e)
        {
            NumTextBox numTextBox = sender as NumTextBox;
            if (numTextBox.Text == "")
            {
                return;
            }
            TWeldItem listViewItem = numTextBox.DataContext as TWeldItem;
            if (listViewItem == null)
            {
                return;
            }
            double singleWeldLength = Convert.ToDouble(listViewItem.singleWeldLength, NbProvider);
            JObject jsonObj = new JObject();
            jsonObj["idx"] = listViewItem.weldIdx;
            double afterDist = Convert.ToDouble(numTextBox.Text, NbProvider);
            afterDist = Math.Max(afterDist, 0);
            afterDist = Math.Min(afterDist, singleWeldLength - 1);
            numTextBox.Text = afterDist.ToString();
            jsonObj["afterTurnDist"] = afterDist;
            Proxyer.Proxy.SetCmdParam("setWeldAfterTurnDist", jsonObj.ToString());
            UpdateWeldValidStatus();
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }
        /// <summary>
        /// An empty name box sends nothing, so the backend keeps its current name.
        /// </summary>
        private void updateWeldName()
        {
            if (txtWeldName.Text == "")
            {
                return;
            }
            JObject jsonObj = new JObject();
            jsonObj["weldName"] = txtWeldName.Text;
            Proxyer.Proxy.SetCmdParam("setWeldName", jsonObj.ToString());
        }
        /// <summary>
        /// One row of the series weld list. The turn distances, push, gap, discontinuous length and
        /// isValidDisc raise PropertyChanged, so changes made in code after the row is added show
        /// up in the list.
        /// </summary>
        class TWeldItem :INotifyPropertyChanged
        {
            public string weldName { get; set; }
            private string _beforeTurnDist;
            private string _afterTurnDist;
            private string _pushOptimize;
            /// <summary>
            /// Stored as the text "true" or "false"; ChkDiscontinuousWelding_Click sets it to
            /// "true" on every row when the shared box is unchecked.
            /// </summary>
            private string _isValidDisc = "false";
            public string weldChannelPort { get; set; }
            private string _weldLengthDisc;
            private string _weldGap;
            /// <summary>
            /// These auto properties raise no change notification, so they are set before the row
            /// is added to the list.
            /// </summary>
            public bool weldState { get; set; }
            public int weldIdx { get; set; }
            public string singleWeldLength { get; set; }
            public string beforeTurnDist
            {
                get
                {
                    return this._beforeTurnDist;
                }
                set
                {
                    this._beforeTurnDist = value;
                    this.OnPropertyChanged("beforeTurnDist");
                }
            }
            public string afterTurnDist
            {
                get
                {
                    return this._afterTurnDist;
                }
                set
                {
                    this._afterTurnDist = value;
                    this.OnPropertyChanged("afterTurnDist");
                }
            }
            public string pushOptimize {
                get
                {
                    return this._pushOptimize;
                }
                set
                {
                    this._pushOptimize = value;
                    this.OnPropertyChanged("pushOptimize");
                }
            }
            public string isValidDisc
            {
                get
                {
                    return this._isValidDisc;
                }
                set
                {
                    this._isValidDisc = value;
                    this.OnPropertyChanged("isValidDisc");
                }
            }
            public string weldLengthDisc
            {
                get
                {
                    return this._weldLengthDisc;
                }
                set
                {
                    this._weldLengthDisc = value;
                    this.OnPropertyChanged("weldLength");
                }
            }
            public string weldGap
            {
                get
                {
                    return this._weldGap;
                }
                set
                {
                    this._weldGap = value;
                    this.OnPropertyChanged("weldGap");
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged(string propertyName)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Plain values with no change notification; the updateMarkPoint branch rebuilds these
        /// objects from the proxy instead of updating them.
        /// </summary>
        class MarkPointData
        {
            public int idx { get; set; }
            public double selfRot { get; set; }
            public double push { get; set; }
            public double pitch { get; set; }
        }
        /// <summary>
        /// Sends the edited row's bound values through addOrEditMarkPoint, then reloads the list.
        /// The reload replaces every row object, so the instance that was edited is discarded.
        /// </summary>
        private void MarkPointDataChanged(object sender, RoutedEventArgs e)
        {
            MarkPointData listViewItem = (sender as NumTextBox).DataContext as MarkPointData;
            JObject jsonObj = new JObject();
            jsonObj["idx"] = Convert.ToInt32(listViewItem.idx, NbProvider);
            jsonObj["push"] = Convert.ToDouble(listViewItem.push, NbProvider);
            jsonObj["selfRot"] = Convert.ToDouble(listViewItem.selfRot, NbProvider);
            jsonObj["pitch"] = Convert.ToDouble(listViewItem.pitch, NbProvider);
            Proxyer.Proxy.SetCmdParam("addOrEditMarkPoint", jsonObj.ToString());
            UpdateParam("updateMarkPoint");
            WeldSearchParam_changed(new object(), new RoutedEventArgs());

        }
        /// <summary>
        /// Only rewrites the text within min and max, for example self rotate 400 becomes 360. Text
        /// that does not parse is left alone, and the value reaches the proxy only through the
        /// LostFocus handlers.
        /// </summary>
        private void OnMarkPointTextMouseLeave(object sender, MouseEventArgs e, int max, int min)
        {
            NumTextBox numTextBox = sender as NumTextBox;
            if (numTextBox.Text == "" || numTextBox.Text == "-")
            {
                return;
            }
            double pushAngle;
            if (!double.TryParse(numTextBox.Text, out pushAngle))
            {
                return;
            }
            pushAngle = Convert.ToDouble(numTextBox.Text, NbProvider);
            if (pushAngle > max)
            {
                pushAngle = max;
            }
            if (pushAngle < min)
            {
                pushAngle = min;
            }
            numTextBox.Text = pushAngle.ToString();
        }
        private void markSelf_LostFocus(object sender, RoutedEventArgs e)
        {
            MarkPointDataChanged(sender, e);

        }
        private void markPush_LostFocus(object sender, RoutedEventArgs e)
        {
            MarkPointDataChanged(sender, e);
        }
        private void markPitch_LostFocus(object sender, RoutedEventArgs e)
        {
            MarkPointDataChanged(sender, e);
        }
        /// <summary>
        /// Self rotation allows ±360, while push and pitch below allow ±90.
        /// </summary>
        private void markSelf_MouseLeave(object sender, MouseEventArgs e)
        {
            OnMarkPointTextMouseLeave(sender, e, 360, -360);
        }
        private void markPush_MouseLeave(object sender, MouseEventArgs e)
        {
            OnMarkPointTextMouseLeave(sender, e, 90, -90);
        }
        private void markPitch_MouseLeave(object sender, MouseEventArgs e)
        {
            OnMarkPointTextMouseLeave(sender, e, 90, -90);
        }
        /// <summary>
        /// Both distances must be at most the end weld length minus one. With _tostartMax 120, a
        /// distToStart of 119.5 exceeds 119 and is rejected with a message box; a valid pair is
        /// sent and the templateParam reply is applied.
        /// </summary>
        private void btn_usetemplateparam_Click(object sender, RoutedEventArgs e)
        {
            double distToStart = Convert.ToDouble(weldControl.ntxtDistToStart.Text, NbProvider);
            double distToEnd = Convert.ToDouble(weldControl.ntxtDistToEnd.Text, NbProvider);
            if (distToStart > _tostartMax - 1 || distToEnd > _toendMax - 1)
            {
                MessageBox.Show("距离起点和距离终点值无效", "提示", MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.ServiceNotification);
                return;
            }
            JObject jsonObj = new JObject();
            jsonObj["weldpose"] = WeldParamForm.UIPoseTypeToWeldPoseType(weldControl.cboWeldPos.SelectedIndex);
            jsonObj["distToStart"] = weldControl.ntxtDistToStart.Value;
            jsonObj["distToEnd"] = weldControl.ntxtDistToEnd.Value;
            Proxyer.Proxy.SetCmdParam("matchTempalte", jsonObj.ToString());
            UpdateParam("templateParam");
        }
        /// <summary>
        /// The logic is inverted: an unchecked shared box disables the shared gap and length boxes
        /// and sets every row's isValidDisc to "true", while a checked box enables them and sets
        /// the rows to "false". A sender that is not a CheckBox is ignored.
        /// </summary>
        void ChkDiscontinuousWelding_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            string isValidDisc = "false";
            if (!(bool)checkBox.IsChecked)
            {
                isValidDisc = "true";
                weldControl.ntxtWeldGap.IsEnabled = false;
                weldControl.ntxtWeldLength.IsEnabled = false;
            }
            else
            {
                weldControl.ntxtWeldGap.IsEnabled = true;
                weldControl.ntxtWeldLength.IsEnabled = true;
            }
            foreach (object item in listViewSeriesWelds.Items)
            {
                ((TWeldItem)item).isValidDisc = isValidDisc;
            }

        }
        /// <summary>
        /// Skips invalidation only when discontinuous welding is off and the shared box is checked.
        /// Every other combination, such as discontinuous on with the shared box either way,
        /// invalidates the form.
        /// </summary>
        void NumTextBox_DiscWeld_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(bool)weldControl.chkDiscontinuousWelding.IsChecked)
            {
                if ((bool)weldControl.chkSameDisc.IsChecked)
                {
                    return;
                }
            }
            WeldSearchParam_changed(new object(), new RoutedEventArgs());
        }

        /// <summary>
        /// A left click while the current command is addSeriesWeld and isAddValid is "true" loads
        /// the picked chain. updateWeldCount invalidates the form, then addWeldinit sets the gray
        /// start state, so gray is what remains, and the total length is loaded last.
        /// </summary>
        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn == MouseButton.Left)
            {
                string name = Proxyer.Proxy.GetAppData("GetCurCmdName");
                string valid = Proxyer.Proxy.GetCmdData("isAddValid");
                if (name.Equals("addSeriesWeld") && valid.Equals("true"))
                {
                    UpdateParam("updateWeldCount");
                    UpdateParam("addWeldinit");
                    UpdateParam("allWeldLength");

                }
            }
        }
    }
}
