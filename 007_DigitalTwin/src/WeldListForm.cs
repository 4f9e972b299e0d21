/*
 * Shows the welds of the current bench group in a WPF list and keeps their selection, need-work,
 * template and port state in step with the back end through Proxyer.Proxy. updateWeldList rebuilds
 * every row from the 'weldList' JSON and tags each WeldCheckBox with its list position, and later
 * handlers send that position as the weld index. The bench and group combos cascade into that same
 * rebuild. The isUpdating flag is shared by most handlers so that changes the form makes to its
 * own rows are not sent back as user commands. Long back-end calls run on a worker task between
 * m_protect_muti_thread(true) and m_protect_muti_thread(false), under the main window's progress
 * bar, and most edits first open a MainWindow command with BeginCommand.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DigitalTwin {
    public partial class WeldListForm : UserControl, IBaseForm, IMouseEvent  {
        /// <summary>
        /// Row index (the row's Tag) of the weld last chosen, or -1 when none is chosen;
        /// SetWeldSelect sends it as idx and the selection timer passes it out through
        /// SelectWeldHandler.
        /// </summary>
        private Int32 selectWeld1 = -1;
        /// <summary>
        /// Arm count that updateContextInfo reads from the 'armList' app data.
        /// </summary>
        private int armNum;
        /// <summary>
        /// Kept parallel to cboBenchList: the uuid at position i belongs to combo item i, and
        /// benchList_SelectionChanged relies on this to map SelectedIndex to a bench.
        /// </summary>
        private List<string> bench_uuids;
        /// <summary>
        /// Kept parallel to cboGroupList in the same way, and read by groupList_SelectionChanged.
        /// </summary>
        private List<string> group_uuids;
        /// <summary>
        /// Set when a row's parameter combo drops down and cleared by a list selection change or a
        /// port change; while it is set, ScrollViewer_ScrollChanged leaves the selection untouched.
        /// </summary>
        private bool is_combox_open;
        /// <summary>
        /// Re-entrancy guard: true while the form changes rows itself, so the click, combo,
        /// checkbox and timer handlers return instead of sending commands for those changes.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// True while a group switch rebuilds the list; updateWeldList then drops the list's own
        /// selection before UpdateWeldSelection restores the back end's selection.
        /// </summary>
        private bool isChangeGroup;
        /// <summary>
        /// Debounces list selection changes: each change restarts this timer, and only its Tick
        /// pushes the selection state out.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer selection_change_timer;

        #region 委托函数
        /// <summary>
        /// Raised from the selection timer with the resulting selectWeld1, which is -1 when nothing
        /// is selected.
        /// </summary>
        public event EventHandler<SelectWeldEventArgs> SelectWeldHandler;
        public event AddWeldHandler AddWeldEvent;
        public event SimulateHandler SimulateEvent;
        /// <summary>
        /// Invoked with true before and false after each worker-task back-end call, with no null
        /// check, so it needs a subscriber before those handlers run.
        /// </summary>
        public event ProtectMutiThread m_protect_muti_thread;
        #endregion

        //焊缝类型和焊缝匹配的参数json表
        public ObservableCollection<WeldParams> weld_param_info;
        /// <summary>
        /// Copy of the parameter list taken before the empty-parameter entry is appended, so
        /// drop-downs opened later list only real parameters.
        /// </summary>
        public ObservableCollection<WeldParams> visible_weld_param_info;
        /// <summary>
        /// Raw 'TechInfoList' token from the last weld list; LayerChange_Click sends it back
        /// unchanged.
        /// </summary>
        public JToken weld_param_json;

        /// <summary>
        /// Selection that ScrollViewer_ScrollChanged saves when the list extent changes and adds
        /// back on a later scroll with no extent change.
        /// </summary>
        private List<WeldCheckBox> select_items = new List<WeldCheckBox>();
        /// <summary>
        /// Last enable state applied by SetEnable; repeated calls with the same value change
        /// nothing.
        /// </summary>
        private bool UIState = true;
        public int flat_id;
        public int flatfillet_id;
        public int vertical_id;
        
        /// <summary>
        /// Row context menu. Its three generation items are shown or collapsed by
        /// updateMassGenerateWeldBtnStatus according to the type of the selected weld.
        /// </summary>
        private ContextMenu weldListMenu;
        private MenuItem massGenerateWeld;
        private MenuItem batchGenerateSeriesWeld;
        private MenuItem batchGenerateMultiWeld;

        /// <summary>
        /// Wires the list's right-click and double-click handlers and builds the context menu
        /// before any rebuild can change the menu's item visibility. The selection debounce timer
        /// is prepared here but not started.
        /// </summary>
        public WeldListForm() {
            this.InitializeComponent();
            bench_uuids = new List<string>();
            group_uuids = new List<string>();
            weld_param_info = new ObservableCollection<WeldParams>();

            lvwAllWelds.Items.Clear();
            lvwAllWelds.MouseRightButtonUp += this.ViewRightMouseUpEvent;
            lvwAllWelds.MouseDoubleClick += this.ViewMouseDoubleClickEvent;
            InitMouseMenu();

            selection_change_timer = new System.Windows.Threading.DispatcherTimer();
            selection_change_timer.Interval = TimeSpan.FromMilliseconds(100);
            selection_change_timer.Tick += new EventHandler(SelectionChangeTimer_Tick);
        }

        private void ViewRightMouseUpEvent(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // The menu opens only when the click lands on a row, not on empty list space.
            var obj = this.GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
            if (obj != null)
            {
                weldListMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Double-clicking a row asks the back end to focus on the selected weld, using that row's
        /// Tag as the weld index.
        /// </summary>
        private void ViewMouseDoubleClickEvent(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            var obj = this.GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
            if (obj == null)
            {
                return;
            }
            var wdatacontext = lvwAllWelds.SelectedItem as WeldCheckBox;
            if (wdatacontext == null)
            {
                return;
            }
            Proxyer.Proxy.SetCmdParam("focusOnSelectedWeld", (int)wdatacontext.Tag);
        }
        /// <summary>
        /// Walks up the visual tree from the hit element until some ancestor maps to a data item.
        /// Reaching the ItemsControl itself, or running out of parents, means the point is not on a
        /// row, and the result is null.
        /// </summary>
        private object GetElementFromPoint(ItemsControl itemsControl, System.Windows.Point point)
        {
            var element = itemsControl.InputHitTest(point) as DependencyObject;
            while (element != null)
            {
                if (element == itemsControl)
                    return null;
                var item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                // ItemFromContainer returns DependencyProperty.UnsetValue for elements that are
                // not item containers, so in that case the walk moves on to the parent.
                if (!item.Equals(System.Windows.DependencyProperty.UnsetValue))
                    return item;
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        public void InitializeParam() {
        }

        /// <summary>
        /// Dispatches refresh requests by name; any other name is ignored.
        /// </summary>
        public void UpdateParam(string aname)
        {
            if (aname == "updateWeldList") {
                this.updateWeldList();
            } else if (aname == "updatePairWelds") {
                this.updatePairWeldList();
            }
        }

        /// <summary>
        /// After a manual move command, reads the range and direction the back end accepted,
        /// reorders the rows to match, and then refreshes path validity. Nothing happens unless the
        /// 'manualSort' command is still alive.
        /// </summary>
        private void UpdateAfterWeldSortedManually() {
            if (!MainWindow.GetInstance().IsCurCommandAlive("manualSort")) {
                return;
            }
            var logResult = Proxyer.Proxy.GetCmdData("GetSortedWeldData");
            if (logResult.Length <= 0) {
                return;
            }
            var sortedData = JObject.Parse(logResult);
            // All three keys are required; a reply that lacks any of them leaves the rows as they
            // are.
            if (!sortedData.ContainsKey("highIdx") || !sortedData.ContainsKey("lowIdx") || !sortedData.ContainsKey("movetype")) {
                return;
            }
            moveWeld(
                (int)sortedData["highIdx"],
                (int)sortedData["lowIdx"],
                (int)sortedData["movetype"]);
            this.SetPathValid(sortedData);
        }
        /// <summary>
        /// Returns the first row at or after a_current_index that needs work and is not yet
        /// finished, or -1 if there is none. The early check returns -1 at once when
        /// a_current_index is at or past the last row; for example, with 5 rows an index of 4 gives
        /// -1.
        /// </summary>
        private int FindNextNeedWork(int a_current_index) {
            if (a_current_index >= lvwAllWelds.Items.Count - 1) {
                return -1;
            }
            for (var i = a_current_index; i < lvwAllWelds.Items.Count - 1; i++ )
            {
                var cur_item = (WeldCheckBox)lvwAllWelds.Items[i];
                if (cur_item.NeedWork && !cur_item.FinishWork)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Only real transitions, as recorded in UIState, are applied; the simulate button is
        /// toggled together with the whole control.
        /// </summary>
        public void SetEnable(bool enble) {
            if (!enble && UIState) {
                IsEnabled = false;
                UIState = false;
                btnSimulate.IsEnabled = false;
            } else if (enble && !UIState) {
                IsEnabled = true;
                UIState = true;
                btnSimulate.IsEnabled = true;
            }
        }

        /// <summary>
        /// Builds the row context menu with localized headers. The three generation items are kept
        /// in fields so that their visibility can follow the selection.
        /// </summary>
        public void InitMouseMenu() {
            weldListMenu = new ContextMenu();
            MenuItem deleteItem = new MenuItem() { Header = LanguageManager.Instance["焊缝列表_删除焊缝"] };
            massGenerateWeld = new MenuItem() { Header = LanguageManager.Instance["焊缝列表_批量生成"] };
            MenuItem unneedWorkMenu = new MenuItem() { Header = LanguageManager.Instance["焊缝列表_取消勾选已加工"] };
            batchGenerateSeriesWeld = new MenuItem() { Header = LanguageManager.Instance["焊缝列表_批量生成连续焊"] };
            batchGenerateMultiWeld = new MenuItem() { Header = LanguageManager.Instance["焊缝列表_批量生成多层多道焊"] };

            deleteItem.Click += DeleteItem_Click;
            massGenerateWeld.Click += MassGenerateWeld_Click;
            unneedWorkMenu.Click += UncheckFinishWorkClick;
            batchGenerateSeriesWeld.Click += BatchGenerateSeriesWeld_Click;
            batchGenerateMultiWeld.Click += BatchGenerateMultiWeld_Click;

            weldListMenu.Items.Add(deleteItem);
            weldListMenu.Items.Add(unneedWorkMenu);
            weldListMenu.Items.Add(massGenerateWeld);
            weldListMenu.Items.Add(batchGenerateSeriesWeld);
            weldListMenu.Items.Add(batchGenerateMultiWeld);
        }
        /// <summary>
        /// Acts only when the selected row is a root pass of a multi-pass weld. It starts the batch
        /// command on that weld and runs the back end's initialization on a worker task under the
        /// progress bar. It then switches command and refreshes the weld info and the list.
        /// </summary>
        private async void BatchGenerateMultiWeld_Click(object sender, RoutedEventArgs e) {
            var temp_idx = 0;
            var wdatacontext = lvwAllWelds.SelectedItem as WeldCheckBox;
            if (wdatacontext == null)
            {
                return;
            }
            temp_idx = (int)wdatacontext.Tag;
            if (wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_根焊道"]) {
                MainWindow.GetInstance().BeginCommand("BatchGenerateMultiWelds", temp_idx);
                MainWindow.GetInstance().ShowProgressBar(true);
                
                m_protect_muti_thread(true);
                
                // The back-end call runs off the UI thread; the m_protect_muti_thread calls on
                // either side mark that window.
                await System.Threading.Tasks.Task.Run(() => {
                    Proxyer.Proxy.SetCmdParam("initSimilarcurves");
                });
                
                m_protect_muti_thread(false);
                
                MainWindow.GetInstance().HideProgressBar();

                MainWindow.GetInstance().BeginCommand("batchGenerateMultiWelds", "", false);
                MainWindow.GetInstance().UpdateUIParam("baseWeldInfo");
                MainWindow.GetInstance().UpdateUIParam("updateWeldList");
            }
            return;
        }
        /// <summary>
        /// Same flow as the multi-pass batch handler, but for series-weld rows. The worker step and
        /// the refreshes run only if 'BatchGenerateSeriesWelds' is still the live command after
        /// BeginCommand.
        /// </summary>
        private async void BatchGenerateSeriesWeld_Click(object sender, RoutedEventArgs e) {
            var temp_idx = 0;
            var wdatacontext = lvwAllWelds.SelectedItem as WeldCheckBox;
            if (wdatacontext == null)
            {
                return;
            }
            temp_idx = (int)wdatacontext.Tag;
            if (wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_连续焊"]) {
                MainWindow.GetInstance().BeginCommand("BatchGenerateSeriesWelds", temp_idx);
                if (MainWindow.GetInstance().IsCurCommandAlive("BatchGenerateSeriesWelds"))
                {
                    MainWindow.GetInstance().ShowProgressBar(true);
                    
                    m_protect_muti_thread(true);
                    
                    await System.Threading.Tasks.Task.Run(() => {
                        Proxyer.Proxy.SetCmdParam("initSimilarCurves");
                    });

                    m_protect_muti_thread(false);
                    MainWindow.GetInstance().HideProgressBar();

                    MainWindow.GetInstance().BeginCommand("batchGenerateSeriesWelds", "", false);
                    MainWindow.GetInstance().UpdateUIParam("baseWeldInfo");
                    MainWindow.GetInstance().UpdateUIParam("updateWeldList");
                }
            }
            return;
        }
        /// <summary>
        /// Collects the list position of every selected row and sends them as a JSON array with the
        /// delete command; for example, rows 2 and 5 selected give [2,5]. It then clears the
        /// selection and rebuilds the list from the back end.
        /// </summary>
        public void DeleteItem_Click(object sender, RoutedEventArgs e) {
            var to_delete_items = new JArray();
            for (var i = 0; i < lvwAllWelds.Items.Count; ++i) {
                // Positions are gathered by scanning Items in order, so the array is ascending
                // whatever order the rows were selected in.
                if (lvwAllWelds.Items[i] is CheckBox checkbox && lvwAllWelds.SelectedItems.Contains(checkbox)) {
                    to_delete_items.Add(i);
                }
            }
            MainWindow.GetInstance().BeginCommand("deleteWeldCommand");
            Proxyer.Proxy.SetCmdParam("delete", to_delete_items.ToString());
            // After a delete the old indices no longer name the same welds, so the remembered weld
            // is reset before the rebuild.
            selectWeld1 = -1;

            this.ClearSelectedWeldItem();
            this.updateWeldList();
        }
        /// <summary>
        /// Acts only for a single-weld row. It hides the collision list and starts the similar-weld
        /// search on that weld; if a command is then alive, the search initialization runs on a
        /// worker task. Afterwards it switches to the similar-weld list form and refreshes those
        /// views in either case.
        /// </summary>
        public async void MassGenerateWeld_Click(object sender, RoutedEventArgs e) {
            var temp_idx = 0;
            var wdatacontext = lvwAllWelds.SelectedItem as WeldCheckBox;
            if (wdatacontext == null) {
                return;
            }
            temp_idx = (int)wdatacontext.Tag;
            if (wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_单条焊"]) {
                MainWindow.GetInstance().AutoHideCollisionList();
                MainWindow.GetInstance().BeginCommand("findSimilarWeldsCommand", temp_idx);
                if (MainWindow.GetInstance().IsCurCommandAlive("")) {
                    MainWindow.GetInstance().ShowProgressBar(true);
                    
                    m_protect_muti_thread(true);
                    await System.Threading.Tasks.Task.Run(() => {
                        Proxyer.Proxy.SetCmdParam("find_similar_weld_init");   
                    });
                    m_protect_muti_thread(false);

                    MainWindow.GetInstance().HideProgressBar();
                }
                MainWindow.GetInstance().BeginCommand("similarWeldListForm", "", false);
                MainWindow.GetInstance().UpdateUIParam("baseWeldInfo");
                MainWindow.GetInstance().UpdateUIParam("updateSimilarWeldList");
                MainWindow.GetInstance().UpdateUIParam("updateAddWeldBtn");
            }
            return;
        }


        /// <summary>
        /// Selects exactly one row by list position and scrolls it into view. A negative index
        /// clears both the selection and selectWeld1. An index at or past the row count only drops
        /// the saved scroll selection.
        /// </summary>
        public void SetSelectWeldItem(int weldIndex) {
            // Dropping the saved scroll selection keeps ScrollViewer_ScrollChanged from adding
            // back rows that this call has replaced.
            this.select_items.Clear();
            if (weldIndex < 0)
            {
                lvwAllWelds.SelectedItem = null;
                this.selectWeld1 = -1;
                return;
            }

            if (weldIndex < lvwAllWelds.Items.Count) {
                lvwAllWelds.SelectedItem = lvwAllWelds.Items[weldIndex];
                var item = (WeldCheckBox)lvwAllWelds.Items[weldIndex];
                item.IsSelected = true;
                if (item != null)
                {
                    lvwAllWelds.ScrollIntoView(item);
                }
            }
        }
        /// <summary>
        /// Marks each row listed under 'idxs' as part of a multi-selection. The first out-of-range
        /// index stops the loop: rows marked before it stay marked and later entries are skipped.
        /// </summary>
        public void RelatedSelected(JObject a_list) {
            if (!a_list.ContainsKey("idxs")) {
                return;
            }
            var weld_idxes = a_list["idxs"].ToList();
            foreach (var cur_idx in weld_idxes)
            {
                if ((int)cur_idx < 0 || (int)cur_idx >= lvwAllWelds.Items.Count)
                {
                    return;
                }
                var weld_check_box = (WeldCheckBox)lvwAllWelds.Items[(int)cur_idx];
                weld_check_box.IsMultiSelect = true;
            }
        }
        /// <summary>
        /// Adds a row to the current selection without clearing the rest; negative indices and
        /// indices past the row count are ignored.
        /// </summary>
        public void SetAddSelectWeldItem(int weldIndex)
        {
            if (weldIndex < 0) {
                return;
            }

            if (weldIndex < lvwAllWelds.Items.Count) {
                lvwAllWelds.SelectedItems.Add(lvwAllWelds.Items[weldIndex]);
                var item = (WeldCheckBox)lvwAllWelds.Items[weldIndex];
                item.IsSelected = true;
            }
        }
        /// <summary>
        /// Clears the list selection and every row's selected and multi-selected flags. With
        /// sendCmd true it also tells the back end that selectWeld1, now -1, is deselected.
        /// UpdateWeldSelection passes false because in that case the back end is the source of the
        /// state.
        /// </summary>
        public void ClearSelectedWeldItem(bool sendCmd = true)
        {
            this.SetSelectWeldItem(-1);

            for (var i = 0; i < lvwAllWelds.Items.Count; ++i)
            {
                var item = (WeldCheckBox)lvwAllWelds.Items[i];
                item.IsSelected = false;
                item.IsMultiSelect = false;
            }
            lvwAllWelds.SelectedItems.Clear();
            if (sendCmd)
            {
                this.SetWeldSelect(false);
            }
        }

        public void updateContextInfo() {
            var armList = Proxyer.Proxy.GetAppData("armList");
            // Convert.ToInt32 on a string gives 0 for null and throws FormatException for text
            // that is not a number.
            armNum = Convert.ToInt32(armList);
        }

        /// <summary>
        /// Rebuilds the parameter list from the TechInfoList entries. Each Color has '$' replaced
        /// by '#' to form a brush string. Each Description is shown with a leading space,
        /// translated when the language manager has an entry and unchanged otherwise.
        /// </summary>
        public void ReadWeldParam(List<JToken> a_weld_param) {
            weld_param_info.Clear();
            for (int i = 0; i < a_weld_param.Count(); i++)
            {
                string color = a_weld_param[i]["Color"].ToString();
                color = color.Replace("$", "#");
                string des = a_weld_param[i]["Description"].ToString();
                string trans = LanguageManager.Instance[des];
                if (trans != null)
                {
                    weld_param_info.Add(new DigitalTwin.WeldParams { WeldColor = color, WeldParam = " " + trans });
                }
                else weld_param_info.Add(new DigitalTwin.WeldParams { WeldColor = color, WeldParam = " " + des });
            }
            // With three parameters, visible_weld_param_info keeps three entries, while
            // weld_param_info ends with four after the empty-parameter entry below.
            visible_weld_param_info = new ObservableCollection<WeldParams>(weld_param_info);
            // A weld loaded with port -1 is given WeldPort equal to this list's count, one past
            // this last entry. ComboBox_DropDownOpened treats that value as 'no port assigned'.
            weld_param_info.Add(new DigitalTwin.WeldParams { WeldColor = "#ff0000", WeldParam = LanguageManager.Instance["过滤焊缝参数_空"] });
        }

        /// <summary>
        /// Rebuilds every row from the back end's 'weldList' JSON, whose 'welds' and 'valid' arrays
        /// must have equal length. Parameter entries are reloaded first because every row shares
        /// weld_param_info. Each weld becomes a WeldCheckBox whose Tag is its position. Afterwards
        /// the selection is restored from the back end and the context menu items follow it.
        /// </summary>
        public void updateWeldList() {
            var oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The weld list is fetched with zh-CN as both current and UI culture, and both are set
            // back to the saved culture right after the fetch.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            var weldList = Proxyer.Proxy.GetAppData("weldList");
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = oldCulture;
            // An empty reply empties the list and stops.
            if (weldList.Length < 1) {
                lvwAllWelds.Items.Clear();
                return;
            }
            var weldListObj = JObject.Parse(weldList);
            // From here on, row changes are made by the form itself, so handlers that check
            // isUpdating stay quiet until the rebuild ends.
            this.isUpdating = true;
            var wList = weldListObj["welds"].ToList();
            var valid_list = weldListObj["valid"].ToList();
            // If the 'valid' array does not match the welds, the old rows are left in place.
            if (wList.Count != valid_list.Count)
            {
                return;
            }
            lvwAllWelds.Items.Clear();

            int index = 0;
            // Without a 'weldparam' section only the empty-parameter entry is left, so a weld with
            // port -1 gets WeldPort 1.
            if(weldListObj.Property("weldparam") != null && weldListObj["weldparam"].HasValues) {
                weld_param_json = weldListObj["weldparam"]["TechInfoList"];
                this.ReadWeldParam(weldListObj["weldparam"]["TechInfoList"].ToList());
            }
            else {
                weld_param_info.Clear();
                weld_param_info.Add(new DigitalTwin.WeldParams { WeldColor = "#ff0000", WeldParam = LanguageManager.Instance["过滤焊缝参数_空"] });
            }
            foreach (var weldobj in wList) {
                WeldCheckBox checkbox = new WeldCheckBox();
                var param = new JObject();
                param["name"] = weldobj["name"];
                var weldType = weldobj["WeldType"].ToString();
                // Defaults for every row: valid order, pass index 0, parameter combo shown and
                // layer button hidden. The type branches below override these.
                checkbox.IdxValid = true;
                checkbox.MultiIdx = 0;
                checkbox.WeldTypeImg = "..\\Resources\\";
                checkbox.AllWeldParam = weld_param_info;
                checkbox.ButtonVisibility = "Collapsed";
                checkbox.ComboxVisibility = "Visible";
                checkbox.FirstMatchParamId = (int)weldobj["matchFirstId"];
                // Series welds show the layer button in place of the parameter combo.
                if (weldType == "SeriesWeld")
                {
                    checkbox.WeldType = LanguageManager.Instance["焊缝列表_连续焊"];
                    param["cmd"] = "addSeriesWeld";
                    checkbox.ButtonVisibility = "Visible";
                    checkbox.ComboxVisibility = "Collapsed";
                }
                else if (weldType == "MultiWeld")
                {
                    // For multi-pass welds, pass 0 is the root pass and keeps its combo, while
                    // later passes hide it. The shown name adds the 1-based pass number, so a weld
                    // named N with mutiidx 2 appears as 'N - 3'. Only these rows take their order
                    // validity from the 'valid' array.
                    checkbox.MultiIdx = (int)weldobj["mutiidx"];
                    if (checkbox.MultiIdx == 0) {
                        checkbox.WeldType = LanguageManager.Instance["焊缝列表_根焊道"];
                    }
                    else
                    {
                        checkbox.WeldType = LanguageManager.Instance["焊缝列表_子焊道"];
                        checkbox.ComboxVisibility = "Collapsed";
                    }
                    param["cmd"] = "addWeld";
                    param["name"] = weldobj["name"] + " - " + ((int)weldobj["mutiidx"] + 1).ToString();
                    if(!(Boolean)valid_list[index]) {
                        checkbox.IdxValid = false;
                    }
                }
                else
                {
                    checkbox.WeldType = LanguageManager.Instance["焊缝列表_单条焊"];
                    param["cmd"] = "addWeld";
                }
                // The image path is the resource folder plus the localized type label plus '.png',
                // so the image file name follows the current language.
                checkbox.WeldTypeImg += checkbox.WeldType + ".png";
                // The back end numbers templates from 1 and rows hold them from 0;
                // WeldTemplate_SelectionChanged adds 1 back when sending.
                checkbox.WeldTemplate = (int)weldobj["Template"] - 1;
                checkbox.WeldPort = (int)weldobj["port"];
                // -1 means the weld has no parameter; it becomes the one-past-the-end sentinel
                // described at ReadWeldParam.
                if (checkbox.WeldPort == -1) {
                    checkbox.WeldPort = weld_param_info.Count();
                }

                checkbox.Foreground = System.Windows.Media.Brushes.White;
                // Remembers the loaded port, so that PortComboBox_SelectionChanged acts only when
                // the user picks a different one.
                checkbox.OriWeldPort = checkbox.WeldPort;
                checkbox.DataContext = param;
                checkbox.Content = param["name"].ToString();
                // The row's position in this list; every later command sends it as the row's weld
                // index.
                checkbox.Tag = index;
                checkbox.IsChecked = (Boolean)weldobj["selected"];
                checkbox.Click += this.itemClicked;
                // IsValid is the inverse of the back end's remapValid flag.
                checkbox.IsValid = !(Boolean)weldobj["remapValid"];
                checkbox.IsSelected = false;
                checkbox.IsMultiSelect = false;
                checkbox.NeedWork = (Boolean)weldobj["needWork"];
                checkbox.FinishWork = (Boolean)weldobj["FinishWorkState"];
                lvwAllWelds.Items.Add(checkbox);
                index++;
            }
            // On a group change the list's own selection is dropped before UpdateWeldSelection
            // applies the back end's selection.
            if (isChangeGroup)
            {
                lvwAllWelds.UnselectAll();
            } 
            this.UpdateWeldSelection();
            this.isUpdating = false;
            // Called last, so the generation menu items match the selection after the rebuild.
            this.updateMassGenerateWeldBtnStatus();
        }

        /// <summary>
        /// Moves a contiguous block of rows one place up (movetype 0) or down (movetype 1). It does
        /// this by swapping the neighbour outside the block past each block row in turn and
        /// retagging both rows, so Tag keeps matching position. For example, with rows A,B,C,D and
        /// block 2..3 moved up, B passes C and then D, giving A,C,D,B with tags 0..3. A block
        /// already at the edge, or any other movetype, changes nothing.
        /// </summary>
        public void moveWeld(int a_high_idx, int a_low_idx, int a_movetype) {
            if (a_movetype == 0) {      //上移
                if (a_high_idx <= 0) {
                    return;
                }
                for (var i = a_high_idx; i <= a_low_idx; i++) {
                    ((WeldCheckBox)lvwAllWelds.Items[i]).Tag = i - 1;
                    ((WeldCheckBox)lvwAllWelds.Items[i - 1]).Tag = i;
                    var leftItem = lvwAllWelds.Items.GetItemAt(i - 1);
                    lvwAllWelds.Items.RemoveAt(i - 1);
                    lvwAllWelds.Items.Insert(i, leftItem);
                }
            } else if (a_movetype == 1) {  //下移
                // A block that ends at the last row cannot move down.
                if (a_low_idx >= lvwAllWelds.Items.Count - 1) {
                    return;
                }
                for (var i = a_low_idx; i >= a_high_idx; i--) {
                    ((WeldCheckBox)lvwAllWelds.Items[i]).Tag = i + 1;
                    ((WeldCheckBox)lvwAllWelds.Items[i + 1]).Tag = i;
                    var leftItem = lvwAllWelds.Items.GetItemAt(i + 1);
                    lvwAllWelds.Items.RemoveAt(i + 1);
                    lvwAllWelds.Items.Insert(i, leftItem);
                }
            } else {
                return;
            }
            selectWeld1 = a_high_idx;
        }

        /// <summary>
        /// Copies each row's order validity from a 'valid' array that must have one entry per row.
        /// </summary>
        public void SetPathValid(JObject a_list) {
            var valid_state = a_list["valid"].ToList();
            // the json cmd format may have been changed
            if (valid_state.Count != lvwAllWelds.Items.Count) {
                return;
            }
            var cur_idx = 0;
            foreach (var weldobj in valid_state) {
                if ((Boolean)weldobj) {
                    ((WeldCheckBox)lvwAllWelds.Items[cur_idx]).IdxValid = true;
                } else {
                    ((WeldCheckBox)lvwAllWelds.Items[cur_idx]).IdxValid = false;
                }
                cur_idx++;
            }
        }
        /// <summary>
        /// Sets NeedWork on each listed row with isUpdating set, so the rows' own checkboxes send
        /// no commands. A negative index or one above the row count ends the loop early, and the
        /// rows already changed keep the change.
        /// </summary>
        public void SetMultiNeedWork(JObject a_list) {
            if (!a_list.ContainsKey("needwork") || !a_list.ContainsKey("idxs")) {
                return;
            }
            var all_idxes = a_list["idxs"].ToList();
            var target_state = (bool)a_list["needwork"];
            this.isUpdating = true;
            foreach (var cur_idx in all_idxes) {
                if((int)cur_idx < 0 || (int)cur_idx > lvwAllWelds.Items.Count) {
                    this.isUpdating = false;
                    return;
                }
                ((WeldCheckBox)lvwAllWelds.Items[(int)cur_idx]).NeedWork = target_state;
            }
            this.isUpdating = false;
        }

        /// <summary>
        /// Asks the back end which welds are related to idx and gives each of those rows the same
        /// NeedWork value. Only the rows change here; nothing is sent.
        /// </summary>
        public void SetMultiNeedWorkForCurSel(int idx, bool needWork) {
            var logResult = Proxyer.Proxy.GetAppData("GetAllRelatedWeldIdxs", idx);
            if (logResult.Length <= 0) {
                return;
            }
            var sortedData = JObject.Parse(logResult);
            if (!sortedData.ContainsKey("idxs")) {
                return;
            }
            var all_idxes = sortedData["idxs"].ToList();
            foreach (var cur_idx in all_idxes) {
                if ((int)cur_idx >= 0 && (int)cur_idx <= lvwAllWelds.Items.Count) {
                    ((WeldCheckBox)lvwAllWelds.Items[(int)cur_idx]).NeedWork = needWork;
                }
            }
        }
        /// <summary>
        /// Gives needWork to every row the back end lists under 'GetAllWeldIdxes', which is read as
        /// a bare JSON array of indices.
        /// </summary>
        public void SetMultiNeedWork(bool needWork) {
            var logResult = Proxyer.Proxy.GetAppData("GetAllWeldIdxes");
            if (logResult.Length <= 0) {
                return;
            }
            if (TUtilsFENRATRA.IsStringEmpty(logResult))
            {
                return;
            }
            var all_idxes = JArray.Parse(logResult);
            foreach (var cur_idx in all_idxes) {
                if ((int)cur_idx >= 0 && (int)cur_idx <= lvwAllWelds.Items.Count) {
                    ((WeldCheckBox)lvwAllWelds.Items[(int)cur_idx]).NeedWork = needWork;
                }
            }
            this.isUpdating = false;
        }

        /// <summary>
        /// Refills the group combo from 'groupList' and then rebuilds the weld list for the chosen
        /// group. A name of the form 'key+rest' is shown as the key's translation followed by rest;
        /// with no translation it is shown with the '+' removed. For example, 'A+1' shows as 'A1'
        /// when 'A' has no translation.
        /// </summary>
        public void updateGroupList() {
            isChangeGroup = true;
            var group_list = Proxyer.Proxy.GetAppData("groupList");
            if (group_list.Length < 1) {
                return;
            }
            var groupListObj = JObject.Parse(group_list);
            var all_groups = groupListObj["groups"].ToList<JToken>();
            cboGroupList.Items.Clear();
            group_uuids.Clear();
            foreach (var groupObj in all_groups) {
                ComboBoxItem item = new ComboBoxItem();
                string groupName = groupObj["name"].ToString();
                string keyword = groupName.Split('+')[0];
                // Removes every occurrence of the key followed by '+', not only the leading one.
                string keyword1 = groupName.Replace(keyword + '+', "");
                string transWord = LanguageManager.Instance[keyword];
                string transWord1;
                if (transWord != null)
                {
                    transWord1 = transWord + keyword1;
                }
                else
                {
                    transWord1 = groupName.Replace("+", "");
                }
                item.Content = transWord1;
                group_uuids.Add(groupObj["uuid"].ToString());
                cboGroupList.Items.Add(item);
            }
            // Selects the group the back end reports as current.
            cboGroupList.SelectedIndex = (int)groupListObj["idx"];
            // The list is rebuilt with isChangeGroup set, so any row selection from the previous
            // group is dropped.
            this.isChangeGroup = true;
            this.updateWeldList();
            this.isChangeGroup = false;
        }

        /// <summary>
        /// Refills the bench combo from 'benchList', selects the back end's current bench, and
        /// cascades to the group list. It returns false only when the reply is empty.
        /// </summary>
        public bool updateBenchList() {
            var bench_list = Proxyer.Proxy.GetAppData("benchList");
            if (bench_list.Length < 1) {
                return false;
            }
            var benchlistObj = JObject.Parse(bench_list);
            var all_benchs = benchlistObj["benchs"].ToList<JToken>();
            cboBenchList.Items.Clear();
            bench_uuids.Clear();
            foreach (var benchObj in all_benchs) {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = benchObj["name"].ToString();
                bench_uuids.Add(benchObj["uuid"].ToString());
                cboBenchList.Items.Add(item);
            }
            cboBenchList.SelectedIndex = (int)benchlistObj["idx"];
            this.updateGroupList();
            return true;
        }

        /// <summary>
        /// Hides the weld list and reads 'pairWeldList' into grouped menu items. Each group is
        /// titled with its number and holds one child per weld name.
        /// </summary>
        public void updatePairWeldList() {
            lvwAllWelds.Visibility = Visibility.Hidden;
            var pairwstr = Proxyer.Proxy.GetAppData("pairWeldList");
            if (pairwstr == "")
            {
                return;
            }
            var pairWeldListObj = JObject.Parse(pairwstr);
            var welds = pairWeldListObj["welds"].ToList();
            var outer_idx = 0;
            var treeItems = new List<TreeViewItem>();
            foreach (var weld_groups in welds) {
                MyMenuItem item_group = new MyMenuItem() { Title = outer_idx.ToString() };
                foreach (var weldobj in weld_groups) {
                    MyMenuItem childItem = new MyMenuItem() { Title = (String)weldobj["name"] };
                    item_group.Items.Add(childItem);
                }
                outer_idx++;
            }
        }

        /// <summary>
        /// Collapses all three generation items, then shows the one that matches the type of a
        /// single selected row: similar-weld generation for single welds, series generation for
        /// series welds, and multi-pass generation for root passes. With no row or several rows
        /// selected, all three stay hidden.
        /// </summary>
        private void updateMassGenerateWeldBtnStatus() {
            massGenerateWeld.Visibility = Visibility.Collapsed;
            batchGenerateSeriesWeld.Visibility = Visibility.Collapsed;
            batchGenerateMultiWeld.Visibility = Visibility.Collapsed;
            if (lvwAllWelds.SelectedItems.Count == 1) {
                var wdatacontext = lvwAllWelds.SelectedItem as WeldCheckBox;
                if (wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_单条焊"])
                {
                    massGenerateWeld.Visibility = Visibility.Visible;
                }
                else if (wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_连续焊"])
                {
                    batchGenerateSeriesWeld.Visibility = Visibility.Visible;
                }
                else if (wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_根焊道"])
                {
                    batchGenerateMultiWeld.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// A row checkbox click records its Tag as the chosen weld unless a rebuild is in progress.
        /// </summary>
        private void itemClicked(object sender, RoutedEventArgs e) {
            if (this.isUpdating) {
                return;
            }

            selectWeld1 = (int)((CheckBox)sender).Tag;
        }

        /// <summary>
        /// Refreshes the list, then refuses to plan if any row that needs work has an invalid
        /// multi-pass order, logging a message at level 4. Otherwise it commits the autoPathPlan
        /// command on a worker task. Afterwards it shows collisions, selects a failed weld, and
        /// clears the finish flags on rows that need work.
        /// </summary>
        private async void imgAutoPathPlan_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            updateWeldList();
            if (lvwAllWelds.Items.Count < 1) {
                return;
            }
            for (var i = 0; i < lvwAllWelds.Items.Count; ++i) {
                if (((WeldCheckBox)lvwAllWelds.Items[i]).NeedWork && !((WeldCheckBox)lvwAllWelds.Items[i]).IdxValid) {
                    Proxyer.Proxy.AddLog("多层多道焊道顺序有误，请调整后重新规划", 4);
                    return;
                }
                var itemContent = (WeldCheckBox)lvwAllWelds.Items[i];
            }
            MainWindow.GetInstance().ShowProgressBar(true);
            MainWindow.GetInstance().BeginCommand("autoPathPlan");
            m_protect_muti_thread(true);
            await System.Threading.Tasks.Task.Run(() => {
                Proxyer.Proxy.SetCmdParam("commit");
            });
            m_protect_muti_thread(false);
            MainWindow.GetInstance().HideProgressBar();
            MainWindow.GetInstance().AutoPopCollisionList();
            MainWindow.GetInstance().AutoSelectFailedWeld();
            this.ResetFinishWork();
        }

        //修改参数
        private void imgEditWeld_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Works only with exactly one selected row. The back end decides which edit command
            // starts, and the left panel is chosen from the command name it reports. Names other
            // than the three checked leave the panel as it is, and any exception is caught and
            // written to the console.
            try {
                if (lvwAllWelds.SelectedItems.Count > 1) {
                    return;
                }
                CheckBox wdatacontext = lvwAllWelds.SelectedItem as CheckBox;
                if (wdatacontext == null) {
                    return;
                }
                selectWeld1 = (int)wdatacontext.Tag;
                if (selectWeld1 < 0) {
                    return;
                }
                MainWindow.GetInstance().BeginCommand(Proxyer.TEditWeld, selectWeld1);
                var curCmdName = Proxyer.Proxy.GetAppData("GetCurCmdName");
                if (curCmdName.Length > 0) {
                    if (curCmdName.Equals("editWeld")) {
                        MainWindow.GetInstance().SetCurLeftForm("weldParam");
                    } else if (curCmdName.Equals("editSeriesWeld")) {
                        MainWindow.GetInstance().SetCurLeftForm("seriesWeldParam");
                    } else if (curCmdName.Equals("EditMultiWeld")) {
                        MainWindow.GetInstance().SetCurLeftForm("multiWeld");
                    }
                }
            } catch (Exception) {
                Console.WriteLine("error in imgEditWeld_MouseLeftButtonDown ");
            }
        }

        //获取选中焊缝的序号（升序），序号不连续时返回空列表
        private List<int> GetMoveIdxList() {
            var cur_idxes = new List<int>();
            if (lvwAllWelds.SelectedItems.Count == 0) {
                return cur_idxes;
            }

            for (var i = 0; i < lvwAllWelds.SelectedItems.Count; i++) {
                cur_idxes.Add((int)((CheckBox)lvwAllWelds.SelectedItems[i]).Tag);
            }
            // For example, Tags 5,3,4 sort to 3,4,5 and are kept, while 3,5 differ by 2 and give
            // an empty list.
            if (cur_idxes.Count() > 1) {
                cur_idxes.Sort(0, cur_idxes.Count(), null);
                for (var i = 1; i < cur_idxes.Count; ++i) {
                    if (cur_idxes[i] - cur_idxes[i - 1] != 1) {
                        cur_idxes.Clear();
                        return cur_idxes;
                    }
                }
            }
            return cur_idxes;
        }
        /// <summary>
        /// Moves the contiguous selection up one place. It is guarded by SortResponseController and
        /// isUpdating. It sends the block's range under a manualSort command, applies the move the
        /// back end accepted to the rows through UpdateAfterWeldSortedManually, and then commits.
        /// isUpdating stays set throughout so that other handlers do not act while rows are
        /// reordered.
        /// </summary>
        private void imgMoveUp_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (!SortResponseController.Instance.CanExecute()) {
                return;
            }
            if (this.isUpdating) {
                return;
            }
            this.isUpdating = true;
            var all_idxes = this.GetMoveIdxList();
            if (all_idxes.Count == 0) {
                this.isUpdating = false;
                return;
            }
            MainWindow.GetInstance().BeginCommand("manualSort");
            dynamic cmd_json = new JObject();
            // highIdx is the smallest selected index and lowIdx the largest, that is, the top and
            // bottom of the block on screen.
            cmd_json.highIdx = all_idxes[0];
            cmd_json.lowIdx = all_idxes[all_idxes.Count - 1];
            cmd_json.movetype = 0;
            Proxyer.Proxy.SetCmdParam("selectWeld", cmd_json.ToString());
            this.UpdateAfterWeldSortedManually();
            Proxyer.Proxy.SetCmdParam("commit");
            this.isUpdating = false;
        }
        /// <summary>
        /// Same as imgMoveUp_MouseLeftButtonDown with movetype 1, moving the block down one place.
        /// </summary>
        private void imgMoveDown_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (!SortResponseController.Instance.CanExecute())
            {
                return;
            }
            if (this.isUpdating) {
                return;
            }
            this.isUpdating = true;
            var all_idxes = this.GetMoveIdxList();
            if (all_idxes.Count == 0) {
                this.isUpdating = false;
                return;
            }
            MainWindow.GetInstance().BeginCommand("manualSort");
            dynamic cmd_json = new JObject();
            cmd_json.highIdx = all_idxes[0];
            cmd_json.lowIdx = all_idxes[all_idxes.Count - 1];
            cmd_json.movetype = 1;
            Proxyer.Proxy.SetCmdParam("selectWeld", cmd_json.ToString());
            this.UpdateAfterWeldSortedManually();
            Proxyer.Proxy.SetCmdParam("commit");
            this.isUpdating = false;
        }
        //更改工位组
        private void groupList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Index -1 and indexes without a uuid are ignored. Otherwise it sends the group's
            // uuid, rebuilds the weld list with isChangeGroup set, and then lets the main window
            // remap if needed.
            if (cboGroupList.SelectedIndex >= 0 && cboGroupList.SelectedIndex < group_uuids.Count()) {
                MainWindow.GetInstance().BeginCommand("benchGroupEvent");
                dynamic cmd_json = new JObject();
                cmd_json.uuid = group_uuids[cboGroupList.SelectedIndex];
                Proxyer.Proxy.SetCmdParam("setGroup", cmd_json.ToString());
                lvwAllWelds.SelectedItem = null;
                this.isChangeGroup = true;
                this.updateWeldList();
                this.isChangeGroup = false;
                MainWindow.GetInstance().RunRemapIfNecessary(false);
            }
        }
        //更改工位
        private void benchList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Fetches the bench-change data with GetCmdData, using a JSON request that carries the
            // bench uuid and the command name, and hands any reply to the main window. It then
            // sets the bench and reloads the groups, which in turn reloads the welds.
            if (cboBenchList.SelectedIndex >= 0 && cboBenchList.SelectedIndex < bench_uuids.Count()) {
                MainWindow.GetInstance().BeginCommand("benchGroupEvent");
                dynamic cmd_json = new JObject();
                cmd_json.uuid = bench_uuids[cboBenchList.SelectedIndex];
                cmd_json.name = "setBench";
                // The command name travels inside the JSON here, unlike the plain name strings
                // that GetCmdData receives elsewhere.
                var logResult = Proxyer.Proxy.GetCmdData(cmd_json.ToString());
                if (logResult.Length > 0) {
                    MainWindow.GetInstance().WorkBenchChanged(JObject.Parse(logResult));
                }
                Proxyer.Proxy.SetCmdParam("setBench", cmd_json.ToString());
                this.updateGroupList();
            }
        }
        /// <summary>
        /// Starts the multi-pass command only when a weld is remembered and the selected row is not
        /// a series weld.
        /// </summary>
        private void imgMultiWeld_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            var wdatacontext = lvwAllWelds.SelectedItem as WeldCheckBox;
            if (selectWeld1 == -1 || wdatacontext == null || wdatacontext.WeldType == LanguageManager.Instance["焊缝列表_连续焊"]) {
                return;
            }
            MainWindow.GetInstance().BeginCommand("multiWeld");
        }

        /// <summary>
        /// Each selection change restarts the timer, so a burst of changes, such as a range
        /// selection or a rebuild, leads to a single Tick.
        /// </summary>
        private void listAllWelds_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            this.is_combox_open = false;
            selection_change_timer.Stop();
            selection_change_timer.Start();
        }
        /// <summary>
        /// Runs once per burst. It resets every row's flags, marks the selected rows, and sends one
        /// 'setWeldStates' JSON keyed by row position with a 'count' entry; for three rows with row
        /// 1 selected this is {"0":false,"1":true,"2":false,"count":3}. It then updates
        /// selectWeld1, tells the back end, raises SelectWeldHandler, and refreshes the context
        /// menu.
        /// </summary>
        private void SelectionChangeTimer_Tick(object sender, EventArgs e)
        {
            selection_change_timer.Stop();
            if (this.isUpdating)
            {
                return;
            }
            dynamic cmd = new JObject();
            foreach (WeldCheckBox item in lvwAllWelds.Items)
            {
                item.IsSelected = false;
                item.IsMultiSelect = false;
            }
            foreach (WeldCheckBox item in lvwAllWelds.SelectedItems)
            {
                item.IsSelected = true;
            }
            for (int i = 0; i < lvwAllWelds.Items.Count; i++)
            {
                var item = lvwAllWelds.Items[i] as WeldCheckBox;
                if (item != null)
                {
                    cmd[i.ToString()] = item.IsSelected;
                }
            }
            cmd["count"] = lvwAllWelds.Items.Count;
            Proxyer.Proxy.SetCmdParam("setWeldStates", cmd.ToString());

            // selectWeld1 ends as the position of the last entry in SelectedItems, which follows
            // selection order rather than list order.
            foreach (var item in lvwAllWelds.SelectedItems)
            {
                selectWeld1 = lvwAllWelds.Items.IndexOf(item);
            }
            if (lvwAllWelds.SelectedItem == null)
            {
                selectWeld1 = -1;
            }

            SetWeldSelect(!(selectWeld1 == -1));

            this.SelectWeldHandler?.Invoke(this, new SelectWeldEventArgs { SelectWeldIdx = selectWeld1 });
            this.updateMassGenerateWeldBtnStatus();
        }
        /// <summary>
        /// Sends the current selectWeld1 with the given state, so callers must set selectWeld1
        /// before calling.
        /// </summary>
        private void SetWeldSelect(bool a_selected_state) {
            dynamic weld_json = new JObject();
            weld_json.idx = selectWeld1;
            weld_json.state = a_selected_state;
            Proxyer.Proxy.SetCmdParam("setWeldSelect", weld_json.ToString());
        }

        //加工状态
        private void weldListCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Header checkbox: marks every row as needing work with isUpdating set, so the row
            // checkboxes stay silent. It then sends one changeNeedWorkAll command and applies the
            // flag again to the indices the back end reports.
            this.isUpdating = true;
            foreach (WeldCheckBox cur_weld in lvwAllWelds.Items)
            {
                cur_weld.NeedWork = true;
            }
            MainWindow.GetInstance().BeginCommand("setNeedWork");
            JObject inputInfo = new JObject();
            inputInfo["NeedWork"] = true;
            Proxyer.Proxy.SetCmdParam("changeNeedWorkAll", inputInfo.ToString());
            this.SetMultiNeedWork(true);
            this.isUpdating = false;
        }
        //未加工状态
        private void weldListCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same sequence as the checked handler, with NeedWork false.
            this.isUpdating = true;
            foreach (WeldCheckBox cur_weld in lvwAllWelds.Items)
            {
                cur_weld.NeedWork = false;
            }
            MainWindow.GetInstance().BeginCommand("setNeedWork");
            JObject inputInfo = new JObject();
            inputInfo["NeedWork"] = false;
            Proxyer.Proxy.SetCmdParam("changeNeedWorkAll", inputInfo.ToString());
            this.SetMultiNeedWork(false);
            this.isUpdating = false;
        }

        /// <summary>
        /// Layer button on a series-weld row. It finds the row's WeldCheckBox three visual parents
        /// up from the button and sends its index together with the raw parameter JSON, under zh-CN
        /// culture. The back end's 'LayerWeldCount' reply is queued to the main window. The lookup
        /// depends on the button sitting exactly three levels below its GridViewRowPresenter in the
        /// row template.
        /// </summary>
        private void LayerChange_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var originculture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            var _controlClicked = sender as Button;
            var _parent = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(_controlClicked))) as GridViewRowPresenter;
            var weldItem = _parent.Content as WeldCheckBox;

            MainWindow.GetInstance().BeginCommand("setWeldLayer", "setChangeSLayer", false);
            dynamic cmd_json = new JObject();
            cmd_json.idx = (int)weldItem.Tag;
            cmd_json.weldparams = weld_param_json;
            Proxyer.Proxy.SetCmdParam("SetWeldIndex", cmd_json.ToString());
            var logResult = Proxyer.Proxy.GetCmdData("LayerWeldCount");
            if (logResult.Length > 0) {
                MainWindow.GetInstance().AddToCallBackQueue(logResult);
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = originculture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = originculture;
        }

        /// <summary>
        /// Ignores changes during updates and the first selection made when the combo is bound,
        /// which has no removed items. If the combo's row is not selected, that row becomes the
        /// only selection and only its template is sent. If the row is selected, the chosen
        /// template, sent 1-based, is applied to every selected row.
        /// </summary>
        private void WeldTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating) {
                return;
            }
            if (e.RemovedItems.Count == 0){
                return;
            }
            var comboBox = sender as ComboBox;
            var parent = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(comboBox))) as GridViewRowPresenter;
            var grandPar = VisualTreeHelper.GetParent(comboBox);
            var cbItem = parent.Content as WeldCheckBox;
            var parentLBI = (ListBoxItem)lvwAllWelds.ContainerFromElement((ComboBox)sender);
            if (parentLBI == null)
            {
                return;
            }
            if (!parentLBI.IsSelected)
            {
                lvwAllWelds.UnselectAll();
                parentLBI.IsSelected = true;
                lvwAllWelds.SelectedItem = parentLBI;
                dynamic cmd_json = new JObject();
                cmd_json.idx = (int)cbItem.Tag;
                cmd_json.Template = (cbItem.WeldTemplate + 1);
                Proxyer.Proxy.SetCmdParam("setWeldTemplate", cmd_json.ToString());
            }
            else if (parentLBI.IsSelected)
            {
                // isUpdating stays set while the other selected rows take the new template, so
                // their own combos do not fire this handler again.
                isUpdating = true;
                for (int j = 0; j < lvwAllWelds.SelectedItems.Count; j++)
                {
                    WeldCheckBox temp = (WeldCheckBox)lvwAllWelds.SelectedItems[j];
                    dynamic cmd_json = new JObject();
                    cmd_json.idx = (int)temp.Tag;
                    cmd_json.Template = (cbItem.WeldTemplate + 1);
                    Proxyer.Proxy.SetCmdParam("setWeldTemplate", cmd_json.ToString());
                    temp.WeldTemplate = cbItem.WeldTemplate;
                }
                isUpdating = false;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// First makes the row's editor visible again: the combo for single and root rows, the
        /// layer button for series rows. It then acts only when the chosen port differs from
        /// OriWeldPort. As in the template handler, an unselected row becomes the only selection
        /// and is updated alone, while a selected row passes the port to every selected row.
        /// </summary>
        private void PortComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating) {
                return;
            }
            var comboBox = sender as ComboBox;
            var parent = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(comboBox))) as GridViewRowPresenter;
            var grandPar = VisualTreeHelper.GetParent(comboBox);
            var weldItem = parent.Content as WeldCheckBox;
            if(weldItem == null) {
                return;
            }
            is_combox_open = false;
            if (weldItem.WeldType == LanguageManager.Instance["焊缝列表_单条焊"] || weldItem.WeldType == LanguageManager.Instance["焊缝列表_根焊道"]) {
                comboBox.Visibility = Visibility.Visible;
            }
            else if(weldItem.WeldType == LanguageManager.Instance["焊缝列表_连续焊"]) {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(grandPar); i++) {
                    DependencyObject subchild = VisualTreeHelper.GetChild(grandPar, i);
                    if (subchild != null && subchild is Button) {
                        (subchild as Button).Visibility = Visibility.Visible;
                    }
                }
            }
            if (weldItem.WeldPort != weldItem.OriWeldPort) {
                var parentLBI = (ListBoxItem)lvwAllWelds.ContainerFromElement((ComboBox)sender);
                if (parentLBI == null)
                {
                    return;
                }
                if (!parentLBI.IsSelected) {
                    isUpdating = true;
                    lvwAllWelds.UnselectAll();
                    parentLBI.IsSelected = true;
                    lvwAllWelds.SelectedItem = parentLBI;
                    dynamic msg_json = new JObject();
                    msg_json.idx = (int)weldItem.Tag;
                    msg_json.port = weldItem.WeldPort;
                    // Root passes also send the SetMultiWeldLayer command and their pass index
                    // along with the port.
                    if (weldItem.WeldType == LanguageManager.Instance["焊缝列表_根焊道"]) {
                        msg_json.cmd = "SetMultiWeldLayer";
                        msg_json.multiIdx = weldItem.MultiIdx;
                    }
                    Proxyer.Proxy.SetCmdParam("setWeldPort", msg_json.ToString());
                    weldItem.OriWeldPort = weldItem.WeldPort;
                    isUpdating = false;
                }
                else if (parentLBI.IsSelected) {
                    isUpdating = true;
                    for (int j = 0; j < lvwAllWelds.SelectedItems.Count; j++) {
                        WeldCheckBox temp = (WeldCheckBox)lvwAllWelds.SelectedItems[j];
                        dynamic msg_json = new JObject();
                        msg_json.idx = (int)temp.Tag;
                        msg_json.port = weldItem.WeldPort;
                        if (temp.WeldType == LanguageManager.Instance["焊缝列表_根焊道"]) {
                            msg_json.cmd = "SetMultiWeldLayer";
                            msg_json.multiIdx = temp.MultiIdx;
                        }
                        Proxyer.Proxy.SetCmdParam("setWeldPort", msg_json.ToString());
                        temp.WeldPort = weldItem.WeldPort;
                        // OriWeldPort is updated too, so the next change on these rows is compared
                        // against the new port.
                        temp.OriWeldPort = weldItem.WeldPort;
                    }
                    isUpdating = false;
                }
                else {
                    return;
                }
            }
        }

        /// <summary>
        /// Asks whether to remap now, with No as the default; the adjustTrace command starts
        /// whatever the answer. Yes runs remapWeldGroup on a worker task and then, if autoPathPlan
        /// is alive, runs traceless and commit, each under the progress bar, before rebuilding the
        /// list. No only asks for the last cam curve.
        /// </summary>
        private async void imgRemap_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            MessageBoxResult result = MessageBox.Show(LanguageManager.Instance["提示_是否现在开启重映射"], LanguageManager.Instance["提示_提示"], MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.No);
            MainWindow.GetInstance().BeginCommand("adjustTrace");
            if (result == MessageBoxResult.Yes) {
                MainWindow.GetInstance().ShowProgressBar(true);
                m_protect_muti_thread(true);
                await System.Threading.Tasks.Task.Run(() => {
                    Proxyer.Proxy.SetCmdParam("remapWeldGroup"); 
                }  );
                m_protect_muti_thread(false);
                MainWindow.GetInstance().HideProgressBar();
                
                // A second progress bar and thread guard wrap the planning step; they are shown
                // even when autoPathPlan is not alive.
                MainWindow.GetInstance().ShowProgressBar(true);
                m_protect_muti_thread(true);
                if (MainWindow.GetInstance().IsCurCommandAlive("autoPathPlan")) {
                    await System.Threading.Tasks.Task.Run(() => {
                        Proxyer.Proxy.SetCmdParam("traceless");
                    });
                    
                    await System.Threading.Tasks.Task.Run(() => {
                       Proxyer.Proxy.SetCmdParam("commit");
                    });
                }

                m_protect_muti_thread(false);
                MainWindow.GetInstance().HideProgressBar();
                this.updateWeldList();
            } else {
                Proxyer.Proxy.SetCmdParam("geneLastCamCurve");
            }
        }

        /// <summary>
        /// Re-enables the left form and sends cancel to the back end.
        /// </summary>
        private void btn_cancle_Click(object sender, RoutedEventArgs e) {
            MainWindow.GetInstance().IsCurCommandAlive("");
            MainWindow.GetInstance().EnableLeftForm(true, true, false);
            Proxyer.Proxy.SetCmdParam("cancel");
        }
        public void btn_cancel_enable(bool a_enable) {
            // Shows and enables the cancel button together, or hides and disables it together.
            if (a_enable) {
                btnCancle.Visibility = Visibility.Visible;
            } else {
                btnCancle.Visibility = Visibility.Collapsed;
            }
            btnCancle.IsEnabled = a_enable;
        }
        //焊枪坐标添加焊缝按钮
        private void btn_AddWeld_Click(object sender, RoutedEventArgs e) {
            this.AddWeldEvent?.Invoke();
        }

        /// <summary>
        /// Handles a row's need-work checkbox. On an unselected row it selects only that row and
        /// sends its state; on a selected row it applies the state to every selected row. In both
        /// cases the welds related to each row get the same state locally through
        /// SetMultiNeedWorkForCurSel.
        /// </summary>
        private void NeedWork_Checked_Change(object sender, RoutedEventArgs e, bool isCheck)
        {
            if (isUpdating)
            {
                return;
            }
            // ContainerFromElement gives null when the checkbox is not inside a row container, and
            // then nothing is sent.
            var parentLBI = (ListBoxItem)lvwAllWelds.ContainerFromElement((CheckBox)sender);
            if (parentLBI == null)
            {
                return;
            }
            if (!parentLBI.IsSelected)
            {
                lvwAllWelds.UnselectAll();
                parentLBI.IsSelected = true;
                lvwAllWelds.SelectedItem = parentLBI;
                var widItem = (WeldCheckBox)parentLBI.DataContext;
                int widIndex = (int)widItem.Tag;
                dynamic msg_json = new JObject();
                msg_json.idx = widIndex;
                msg_json.state = isCheck;
                MainWindow.GetInstance().BeginCommand("setNeedWork");
                Proxyer.Proxy.SetCmdParam("changeSingleNeedWork", msg_json.ToString());
                SetMultiNeedWorkForCurSel(widIndex, isCheck);
            }
            else if (parentLBI.IsSelected) {
                // isUpdating is set while the other selected rows take the state, so their
                // checkboxes do not call back into this handler.
                isUpdating = true;
                foreach (WeldCheckBox wid in lvwAllWelds.SelectedItems) {
                    dynamic msg_json = new JObject();
                    int widIndex = (int)wid.Tag;
                    msg_json.idx = widIndex;
                    msg_json.state = isCheck;
                    wid.NeedWork = isCheck;
                    MainWindow.GetInstance().BeginCommand("setNeedWork");
                    Proxyer.Proxy.SetCmdParam("changeSingleNeedWork", msg_json.ToString());
                    SetMultiNeedWorkForCurSel(widIndex, isCheck);
                }
                isUpdating = false;
            }
            else {
                return;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e) {
            this.NeedWork_Checked_Change(sender, e, true);
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e) {
            this.NeedWork_Checked_Change(sender, e, false);
        }
        /// <summary>
        /// A press whose hit element is not itself a ListBoxItem clears the selection; if a weld
        /// was remembered, the back end is told it is deselected.
        /// </summary>
        private void listAllWelds_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Point hitpoint = e.GetPosition(this);
            var hitTestResult = System.Windows.Media.VisualTreeHelper.HitTest(this, hitpoint);
            if (hitTestResult.VisualHit.GetType() != typeof(ListBoxItem)) {
                lvwAllWelds.UnselectAll();
                if (selectWeld1 != -1) {
                    this.SetWeldSelect(false);
                }
            }
            this.lvwAllWelds.Focus(); //修复使用已经被disable的滚动条导致的操作失效
        }

        private bool IsSimulating()
        {
            return MainWindow.GetInstance().IsCurCommandAlive("simulate");
        }
        /// <summary>
        /// Toggles simulation. When no simulation is running it hides collisions, starts the
        /// simulate command, and raises SimulateEvent(true) only if that command actually started.
        /// When one is running it raises SimulateEvent(false).
        /// </summary>
        private void btn_simulate_Click(object sender, RoutedEventArgs e) {
            if (!this.IsSimulating())
            {
                MainWindow.GetInstance().AutoHideCollisionList();
                MainWindow.GetInstance().BeginCommand("simulate");
                if (!this.IsSimulating())
                {
                    return;
                }
                this.SimulateEvent?.Invoke(true);
            }
            else
            {
                this.SimulateEvent?.Invoke(false);
            }
        }

        private void btnAdvancedParams_Click(object sender, RoutedEventArgs e)
        {
            popSeriesweldTemplate.IsOpen = true;
        }

        private void btnEdittempalte_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().BeginCommand("weldTemplateParam", "WeldTempateParamCommand", true);
        }

        //焊缝列表中的焊枪队列规划
        private void imgSortOnModel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Starts on-model sorting. If it starts, the path list refreshes and a selectWeld
            // callback with weldIndex -1 is queued to the main window.
            MainWindow.GetInstance().BeginCommand("sortWeldOnModel", "SortWeldOnModel", true);
            if (MainWindow.GetInstance().IsCurCommandAlive("SortWeldOnModel")){
                MainWindow.GetInstance().UpdateUIParam("UpdatePathList");
                dynamic pathInfo = new JObject();
                pathInfo.cmd = "selectWeld";
                pathInfo.weldIndex = -1;
                MainWindow.GetInstance().AddToCallBackQueue(pathInfo.ToString());
            }
            return;
        }

        //焊缝列表中的筛选工艺
        private void imgWeldFilter_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Opens the filter command. With exactly one row selected, that weld is sent as the
            // filter base and the parameter view is refreshed.
            MainWindow.GetInstance().BeginCommand("filterWeldsParam", "FilterWeldsParam", false);
            if (lvwAllWelds.SelectedItems.Count == 1) {
                var wdatacontext = lvwAllWelds.SelectedItem as CheckBox;
                if (wdatacontext == null) {
                    return;
                }
                var weld_idx = (int)wdatacontext.Tag;
                if (weld_idx < 0) {
                    return;
                }
                Proxyer.Proxy.SetCmdParam("baseFilterParam", weld_idx);
                MainWindow.GetInstance().UpdateUIParam("updateBaseParam");
            }
            return;
        }
        private void AutoSort_Click(object sender, RoutedEventArgs e)
        {
            AutoSortType.IsOpen = true;
        }

        //加工路径按钮使能状态
        public void SetWeldGroupState(bool a_state)
        {
            // true enables simulation and gives the plan button its normal border; false disables
            // simulation and gives the plan button a blue border.
            if (a_state)
            {
                this.btnSimulate.IsEnabled = true;
                this.btnPathPlan.BorderBrush = (System.Windows.Media.SolidColorBrush)(new System.Windows.Media.BrushConverter().ConvertFrom("#434346"));
            }
            else
            {
                this.btnSimulate.IsEnabled = false;
                this.btnPathPlan.BorderBrush = System.Windows.Media.Brushes.Blue;
            }
            
        }
        
        /// <summary>
        /// Every row that needs work and is finished is switched to not needing work, along with
        /// its related welds. The indices of those rows go to the back end as 'indexs' in one
        /// changeFinished command.
        /// </summary>
        private void UncheckFinishWorkClick(object sender, RoutedEventArgs e) {
            this.isUpdating = true;
            JObject info_to_send = new JObject();
            JArray finished_list = new JArray();
            foreach (WeldCheckBox cur_item in lvwAllWelds.Items)
            {
                if (cur_item.FinishWork && cur_item.NeedWork)
                {
                    cur_item.NeedWork = false;
                    finished_list.Add((int)cur_item.Tag);
                    this.SetMultiNeedWorkForCurSel((int)cur_item.Tag, false);
                }
            }
            info_to_send["indexs"] = finished_list;
            MainWindow.GetInstance().BeginCommand("setNeedWork");
            Proxyer.Proxy.SetCmdParam("changeFinished", info_to_send.ToString());
            this.isUpdating = false;
        }
        /// <summary>
        /// Closes the sort popup, runs one back-end sort mode, and rebuilds the list in the new
        /// order; the three handlers that follow do the same with other modes.
        /// </summary>
        private void HSortGXAdd_Click(object sender, RoutedEventArgs e) {
            AutoSortType.IsOpen = false;
            MainWindow.GetInstance().BeginCommand("SortWeld");
            Proxyer.Proxy.SetCmdParam("SortByHGXAdd");
            this.updateWeldList();
        }
        private void HSortGXSub_Click(object sender, RoutedEventArgs e) {
            AutoSortType.IsOpen = false;
            MainWindow.GetInstance().BeginCommand("SortWeld");
            Proxyer.Proxy.SetCmdParam("SortByHGXSub");
            this.updateWeldList();
        }
        private void GantrySortArmState_Click(object sender, RoutedEventArgs e) {
            AutoSortType.IsOpen = false;
            MainWindow.GetInstance().BeginCommand("SortWeld");
            Proxyer.Proxy.SetCmdParam("GantrySortByArmState");
            this.updateWeldList();
        }
        private void PositionSortMove_Click(object sender, RoutedEventArgs e) {
            AutoSortType.IsOpen = false;
            MainWindow.GetInstance().BeginCommand("SortWeld");
            Proxyer.Proxy.SetCmdParam("PositionSortByMove");
            this.updateWeldList();
        }
        /// <summary>
        /// When the list extent changes, for example because rows were added or removed, the
        /// current selection is saved and cleared. On a later scroll with an unchanged extent the
        /// saved rows are added back. While a row's drop-down is open, scrolling changes nothing.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e) {
            if (this.is_combox_open) {
                return;
            }
            if (e.ExtentHeightChange != 0 || e.ExtentWidthChange != 0) {
                if (lvwAllWelds.SelectedItems.Count > 0) {
                    select_items.Clear();
                    for (var i = 0; i < lvwAllWelds.SelectedItems.Count; i++) {
                        var item = (WeldCheckBox)lvwAllWelds.SelectedItems[i];
                        select_items.Add(item);
                    }
                }
                lvwAllWelds.SelectedItems.Clear();
            } else {
                if((select_items != null) && (select_items.Count > 0)) {
                    for (var i = 0; i < select_items.Count(); i++) {
                        lvwAllWelds.SelectedItems.Add(select_items[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the finished and working flags on rows that need work, ready for a new run; rows
        /// that do not need work keep their flags.
        /// </summary>
        public void ResetFinishWork() {
            for (var i = 0; i < lvwAllWelds.Items.Count; i++) {
                if (((WeldCheckBox)lvwAllWelds.Items[i]).NeedWork) {
                    ((WeldCheckBox)lvwAllWelds.Items[i]).FinishWork = false;
                    ((WeldCheckBox)lvwAllWelds.Items[i]).IsWorking = false;
                }
            }
        }
        /// <summary>
        /// While AboutFinishWorkCommand is alive, marks the back end's current weld as finished. It
        /// then scrolls to the next unfinished row that needs work and marks it as working. The
        /// current row has just been marked finished, so FindNextNeedWork, which starts at idx,
        /// passes over it.
        /// </summary>
        public void UpdateFinishwork() {
            if (!MainWindow.GetInstance().IsCurCommandAlive("AboutFinishWorkCommand")) {
                return;
            }
            var logResult = Proxyer.Proxy.GetCmdData("GetCurIdx");
            if (logResult.Length <= 0) {
                return;
            }
            var sortedData = JObject.Parse(logResult);
            if (!sortedData.ContainsKey("idx")) {
                return;
            }
            var idx = (int)sortedData["idx"];
            if (idx >= lvwAllWelds.Items.Count) {
                return;
            }
            ((WeldCheckBox)lvwAllWelds.Items[idx]).FinishWork = true;
            ((WeldCheckBox)lvwAllWelds.Items[idx]).IsWorking = false;
            var nextIdx = this.FindNextNeedWork(idx);
            if (nextIdx > -1)
            {
                lvwAllWelds.ScrollIntoView(((WeldCheckBox)lvwAllWelds.Items[nextIdx]));
                ((WeldCheckBox)lvwAllWelds.Items[nextIdx]).IsWorking = true;
            }
        }

        /// <summary>
        /// Reads the back end's selected indices and reflects only the first one in the list. An
        /// empty list or a first index of -1 clears the selection without sending a deselect
        /// command back.
        /// </summary>
        public void UpdateWeldSelection()
        {
            var logResult = Proxyer.Proxy.GetAppData("SelectedWeldIndexes");
            if (logResult.Length <= 0) {
                return;
            }
            var weldIdxList = JObject.Parse(logResult);
            if (!weldIdxList.ContainsKey("idxs")) {
                return;
            }
            var weldIdxes = weldIdxList["idxs"].ToList();
            if (weldIdxes.Count == 0)
            {
                this.ClearSelectedWeldItem(false);
            }
            else
            {
                var weldIdx = (int)(weldIdxes.ElementAt(0));
                if (weldIdx == -1)
                {
                    this.ClearSelectedWeldItem(false);
                }
                else
                {
                    this.SetSelectWeldItem(weldIdx);
                }
            }
        }

        /// <summary>
        /// When the row has no port assigned, shown by WeldPort equal to the parameter count, the
        /// combo is preselected with FirstMatchParamId. The items are then switched to the visible
        /// list without the empty entry, and is_combox_open stops scroll-driven selection changes.
        /// </summary>
        private void ComboBox_DropDownOpened(object sender, EventArgs e) {
            ComboBox comboBox = sender as ComboBox;
            var _parent = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(comboBox))) as GridViewRowPresenter;
            var grandPar = VisualTreeHelper.GetParent(comboBox);
            var cbItem = _parent.Content as WeldCheckBox;
            if (cbItem == null)
            {
                return;
            }
            if (cbItem.WeldPort == cbItem.AllWeldParam.Count()) {
                comboBox.SelectedIndex = cbItem.FirstMatchParamId;
            }
            comboBox.ItemsSource = visible_weld_param_info;
            is_combox_open = true;
        }
        /// <summary>
        /// Used during an add-weld command. Once the back end reports that the first weld is picked
        /// and the addition is valid, both as the string 'true', it switches the left panel to the
        /// form for that command and refreshes it. Search parameters refresh only when the back end
        /// allows it, and other commands do nothing.
        /// </summary>
        private void UpdateFormForFirstWeldSelection() {
            var curCmdName = Proxyer.Proxy.GetAppData("GetCurCmdName");
            if (curCmdName.Equals("addWeld")) {
                var isWeldSelected = Proxyer.Proxy.GetCmdData("isFirstWeldSelected");
                var addWeldValid = Proxyer.Proxy.GetCmdData("isAddValid");
                if (isWeldSelected.Equals("true") && addWeldValid.Equals("true")) {
                    MainWindow.GetInstance().SetCurLeftForm("weldParam");
                    MainWindow.GetInstance().UpdateUIParam("updateWeldParam");
                    if (Proxyer.Proxy.GetCmdData("canUpdateSearchParam").Equals("true")) {
                        MainWindow.GetInstance().UpdateUIParam("updateSearchParam");
                    }
                    MainWindow.GetInstance().UpdateUIParam("addWeldinit");
                    return;
                }
            } else if (curCmdName.Equals("AddMultiWeld")) {
                var isWeldSelected = Proxyer.Proxy.GetCmdData("isFirstWeldSelected");
                var addWeldValid = Proxyer.Proxy.GetCmdData("isAddValid");
                if (isWeldSelected.Equals("true") && addWeldValid.Equals("true")) {
                    MainWindow.GetInstance().BeginCommand("multiWeld",  "", false) ;
                    MainWindow.GetInstance().EnableLeftForm(true, true, false);
                    MainWindow.GetInstance().UpdateUIParam("updateWeldParam");
                    if (Proxyer.Proxy.GetCmdData("canUpdateSearchParam").Equals("true")) {
                        MainWindow.GetInstance().UpdateUIParam("updateSearchParam");
                    }
                    MainWindow.GetInstance().UpdateUIParam("NewMulti");
                    return;
                }
            } else if (curCmdName.Equals("addSeriesWeld")) {
                var isWeldSelected = Proxyer.Proxy.GetCmdData("isFirstWeldSelected");
                var addWeldValid = Proxyer.Proxy.GetCmdData("isAddValid");
                if (isWeldSelected.Equals("true") && addWeldValid.Equals("true")) {
                    MainWindow.GetInstance().SetCurLeftForm("seriesWeldParam");
                    MainWindow.GetInstance().UpdateUIParam("updateWeldCount");
                    MainWindow.GetInstance().UpdateUIParam("updateWeldParam");
                    if (Proxyer.Proxy.GetCmdData("canUpdateSearchParam").Equals("true")) {
                        MainWindow.GetInstance().UpdateUIParam("updateSearchParam");
                    }
                    MainWindow.GetInstance().UpdateUIParam("addWeldinit");
                }
            }
            return;
        }

        public virtual void MousePress(MouseButton mBtn, Int32 x, Int32 y)
        {
            // Only left presses act: the add-weld form may move on, and the list selection is
            // synced again from the back end.
            if (mBtn != MouseButton.Left) {
                return;
            }
            if (mBtn == MouseButton.Left) {    // left press
                this.UpdateFormForFirstWeldSelection();
            }
            this.UpdateWeldSelection();
        }
    }
}
