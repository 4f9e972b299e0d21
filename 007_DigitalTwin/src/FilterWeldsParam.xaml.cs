/*
 * Lets the user filter welds by type, pose or template and a length range, then apply wire length,
 * start/end distances and a port parameter set to the filtered welds and generate parameters for
 * them. All data goes through Proxyer.Proxy: SetCmdParam sends commands and JSON payloads, and
 * GetCmdData returns JSON that rebuilds the lists. Filtering sends "filterWelds", reloads
 * lvwAllWelds and the port sets through UpdateFilterWelds, then pushes the current parameters.
 * Generating pushes the parameters, runs "generateWeldParam" on a worker thread, then refreshes
 * per-weld status and the success list. Changing a filter input disables the parameter panel and
 * the list until filtering runs again.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin
{
    /// <summary>
    /// FilterWeldsParam.xaml 的交互逻辑
    /// </summary>
    public partial class FilterWeldsParam : UserControl, IBaseForm
    {
        /// <summary>
        /// Set while a list is rebuilt so that itemChecked and itemUnChecked ignore IsChecked
        /// changes made by code and send no "needRecompute" for them.
        /// </summary>
        bool isUpdatingList = false;
        /// <summary>
        /// Becomes true only at the end of the constructor, so the handlers that check it do
        /// nothing for events raised while InitializeComponent loads the XAML.
        /// </summary>
        bool isInit = false;

        /// <summary>
        /// Called with true before generation and false after it. It is invoked without a null
        /// check, so a handler must be attached before the reset button is used.
        /// </summary>
        public event ProtectMutiThread m_protect_muti_thread;
        /// <summary>
        /// Serves as the DataContext of imgBaseInfo; UpdateBaseParam writes the tip text into its
        /// baseInfo.
        /// </summary>
        public ResetWeldParam ViewData = new ResetWeldParam();

        //生成严格焊枪参数的时候用到
        public ObservableCollection<WeldParams> weld_param_info;

        public FilterWeldsParam()
        {
            InitializeComponent();
            imgBaseInfo.DataContext = ViewData;
            // Wire length, distance and layer checkboxes only re-evaluate the reset button. The
            // weld length checkbox is a filter criterion, so its handler disables the parameter
            // area instead.
            chkWireLength.Click += ChkWireLength_Click;
            chkDistStartEnd.Click += ChkDistStartEnd_Click;
            chkLayer.Click += ChkLayer_Click;
            chkWeldLength.Click += ChkWeldLength_Click;
            weld_param_info = new ObservableCollection<WeldParams>();
            isInit = true;
        }

        private void ChkWeldLength_Click(object sender, RoutedEventArgs e)
        {
            UnEnabledParam();
        }

        private void ChkLayer_Click(object sender, RoutedEventArgs e)
        {
            CheckResetWeldParamButtonEnable();
        }

        private void ChkDistStartEnd_Click(object sender, RoutedEventArgs e)
        {
            CheckResetWeldParamButtonEnable();
        }

        private void ChkWireLength_Click(object sender, RoutedEventArgs e)
        {
            CheckResetWeldParamButtonEnable();
        }

        private void btn_cancle_Click(object sender, RoutedEventArgs e)
        {
            // Unlike OK, cancel does not refresh the main weld list after returning to it.
            ClearItems();
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            ClearItems();
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            // Runs after "commit" so the main list shows the committed values.
            MainWindow.GetInstance().UpdateWeldList();
        }

        /// <summary>
        /// Called when a filter input changes, so parameters cannot be applied to a list that no
        /// longer matches the filter; btn_filterwelds_Click enables both again.
        /// </summary>
        private void UnEnabledParam()
        {
            stkResetParam.IsEnabled = false;
            lvwAllWelds.IsEnabled = false;
        }

        /// <summary>
        /// Besides IsEnabled, the button is dimmed to opacity 0.2 when disabled and restored to 1
        /// when enabled.
        /// </summary>
        private void SetButtonEnable(Button btn, bool state)
        {
            btn.IsEnabled = state;
            if (state)
            {
                btn.Opacity = 1;
            }
            else
            {
                btn.Opacity = 0.2;
            }
        }

        /// <summary>
        /// Enabled only when the filtered list has items and at least one option is active. Wire
        /// length and layer count only when checked and their panel is not Collapsed; the distance
        /// option has no panel condition. Example: three welds, wire length checked but stkWireLen
        /// collapsed, others unchecked gives disabled.
        /// </summary>
        private void CheckResetWeldParamButtonEnable()
        {
            if(lvwAllWelds.Items.Count == 0)
            {
                SetButtonEnable(btnResetWeldParam, false);
                return;
            }

            // IsChecked is bool?, so comparing with false treats an indeterminate (null) checkbox
            // as active.
            if(!(stkWireLen.Visibility == Visibility.Collapsed ||chkWireLength.IsChecked == false) ||
               !(chkDistStartEnd.IsChecked == false) ||
               !(stkWeldPort.Visibility == Visibility.Collapsed || chkLayer.IsChecked == false))
            {
                SetButtonEnable(btnResetWeldParam, true);
            }
            else
            {
                SetButtonEnable(btnResetWeldParam, false);
            }
        }

        /// <summary>
        /// Order matters. The current parameters are sent through btn_setparam_Click before
        /// "generateWeldParam" runs. Statuses are refreshed only after the worker task finishes.
        /// </summary>
        private async void btn_resetparam_Click(object sender, RoutedEventArgs e)
        {
            btnResetWeldParam.IsEnabled = false;
            WpfApplication.DoEvents();
            // Generating parameters makes the commit button available.
            SetButtonEnable(btnCommit, true);
            btn_setparam_Click(sender, e);
            MainWindow.GetInstance().ShowProgressBar(true);
            m_protect_muti_thread(true);

            // Only the proxy call runs on a pool thread. Execution after the await resumes on the
            // UI thread, so the control updates below are on the right thread.
            await Task.Run(() =>
            {
                Proxyer.Proxy.SetCmdParam("generateWeldParam");
            });

            m_protect_muti_thread(false);
            MainWindow.GetInstance().HideProgressBar();
            // Per-weld state is refreshed first, then the success list is rebuilt from
            // "successWeldParam".
            UpdateGenrateValid();
            UpdateSuccessedWelds();

            // Re-enables the button directly with full opacity rather than re-evaluating it
            // through CheckResetWeldParamButtonEnable.
            btnResetWeldParam.IsEnabled = true;
            btnResetWeldParam.Opacity = 1;
        }

        /// <summary>
        /// Builds the "weldParam" payload: wire length cast to int, distances as double, and a
        /// 1-based port with the uuid and colour of the matching parameter set. UpdateParamValid
        /// then re-reads each weld's paramValid. This method is also called by the filter and reset
        /// buttons.
        /// </summary>
        private void btn_setparam_Click(object sender, RoutedEventArgs e)
        {
            JObject parameters = new JObject();
            parameters["wireLength"] = (int)ntxtWeldWireLen.Value;
            parameters["dstToStart"] = (double)ntxtDistToStart.Value;
            parameters["dstToEnd"] = (double)ntxtDistToEnd.Value;
            // Clamps -1 (no selection) to 0 and writes it back, so the first set becomes selected.
            // Example: no selection gives index 0, port 1, and paramUuid from weld_param_info[0].
            cboWeldPort.SelectedIndex = Math.Max(cboWeldPort.SelectedIndex, 0);
            parameters["port"] = cboWeldPort.SelectedIndex + 1;

            if(cboWeldPort.SelectedIndex >= 0)
            {
                // The combo index lines up with weld_param_info because that collection is the
                // combo's ItemsSource.
                parameters["paramUuid"] = weld_param_info[cboWeldPort.SelectedIndex].Uuid;
                parameters["paramColor"] = weld_param_info[cboWeldPort.SelectedIndex].WeldColor;
            }

            // The nullable checkbox states are written as JSON values as they are.
            parameters["wireLengthValid"] = chkWireLength.IsChecked;
            parameters["distStartEnd"] = chkDistStartEnd.IsChecked;
            parameters["portValid"] = chkLayer.IsChecked;
            Proxyer.Proxy.SetCmdParam("weldParam", parameters.ToString());
            UpdateParamValid();
        }

        /// <summary>
        /// Puts the control into its initial disabled state; the parameter panel stays off until a
        /// filter is run.
        /// </summary>
        public void InitializeParam()
        {
            SetButtonEnable(btnResetWeldParam, false);
            stkResetParam.IsEnabled = false;
        }

        /// <summary>
        /// Routes named update requests to the matching refresh; unknown names are ignored.
        /// </summary>
        public void UpdateParam(string aname)
        {
            if(aname == "updateFilterWeldsList")
            {
                UpdateFilterWelds();
            }
            else if(aname == "updateWeldParamValid")
            {
                UpdateParamValid();
            }
            else if (aname == "clearItems")
            {
                ClearItems();
            }
            else if(aname == "updateBaseParam")
            {
                UpdateBaseParam();
            }
        }

        /// <summary>
        /// Rebuilds lvwSuccessedWelds from "successWeldParam". The culture is switched to zh-CN
        /// only around the proxy call and restored before parsing. These items get no Checked
        /// handlers.
        /// </summary>
        private void UpdateSuccessedWelds()
        {
            isUpdatingList = true;
            var currCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            string jsonStr = Proxyer.Proxy.GetCmdData("successWeldParam");
            Thread.CurrentThread.CurrentCulture = currCulture;
            Thread.CurrentThread.CurrentUICulture = currCulture;

            // When no data comes back, the list is emptied, the reset button is disabled and the
            // guard flag is cleared before returning.
            if (jsonStr == "" || TUtilsFENRATRA.IsStringEmpty(jsonStr))
            {
                lvwSuccessedWelds.Items.Clear();
                SetButtonEnable(btnResetWeldParam, false);
                isUpdatingList = false;
                return;
            }

            JArray json_arr = JArray.Parse(jsonStr);
            lvwSuccessedWelds.Items.Clear();

            int i = 0;
            foreach (JObject json_obj in json_arr)
            {
                WeldCheckBox item = new WeldCheckBox();
                item.Content = json_obj["weldname"].ToString();
                // Tag holds the item's position in the JSON array, which is the index the proxy
                // uses for this weld.
                item.Tag = i++;
                item.DstToStart = (double)json_obj["dstToStart"];
                item.DstToEnd = (double)json_obj["dstToEnd"];
                item.WeldPort = (int)json_obj["weldPort"];

                // Valid ports are 1 to Count. Example: with 3 sets, port 2 uses index 1, while
                // port 0 or 4 gets the localized empty text in red.
                if (item.WeldPort <= weld_param_info.Count() && item.WeldPort > 0)
                {
                    item.WeldParamDescriptInfo = weld_param_info[item.WeldPort - 1].WeldParam;
                    item.WeldParamColorInfo = weld_param_info[item.WeldPort - 1].WeldColor;
                }
                else
                {
                    item.WeldParamDescriptInfo = LanguageManager.Instance["过滤焊缝参数_空"];
                    item.WeldParamColorInfo = "#ff0000";
                }

                item.WireLength = (double)json_obj["wireLength"];
                lvwSuccessedWelds.Items.Add(item);
            }
            isUpdatingList = false;
        }

        /// <summary>
        /// Sends "needRecompute" with the weld's Tag index and state true; skipped during list
        /// rebuilds.
        /// </summary>
        private void itemChecked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingList)
            {
                return;
            }
            var tem = (sender as CheckBox);
            JObject parameters = new JObject();
            parameters["idx"] = (int)tem.Tag;
            parameters["state"] = true;
            Proxyer.Proxy.SetCmdParam("needRecompute", parameters.ToString());
        }

        /// <summary>
        /// Mirror of itemChecked with state false.
        /// </summary>
        private void itemUnChecked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingList)
            {
                return;
            }
            var tem = (sender as CheckBox);
            JObject parameters = new JObject();
            parameters["idx"] = (int)tem.Tag;
            parameters["state"] = false;
            Proxyer.Proxy.SetCmdParam("needRecompute", parameters.ToString());
        }

        /// <summary>
        /// Replaces the parameter sets in token order. Each colour has "$" replaced by "#", for
        /// example "$ff0000" becomes "#ff0000". Description is used as a language key, falling back
        /// to the raw key when the lookup returns null. A space is prefixed to the displayed text.
        /// </summary>
        public void ReadWeldParam(List<JToken> a_weld_param)
        {
            weld_param_info.Clear();
            for(int i=0; i<a_weld_param.Count(); i++)
            {
                string weld_param_color = a_weld_param[i]["Color"].ToString();
                weld_param_color = weld_param_color.Replace("$", "#");
                string weld_param_uuid = a_weld_param[i]["uuid"].ToString();
                string weld_param_key = a_weld_param[i]["Description"].ToString();
                var   result = LanguageManager.Instance[weld_param_key];
                if (result != null)
                {
                   weld_param_info.Add(new WeldParams() { WeldColor = weld_param_color, WeldParam = " " + result, Uuid = weld_param_uuid });
                   
                }
                else
                {
                   weld_param_info.Add(new WeldParams() { WeldColor = weld_param_color, WeldParam = " " + weld_param_key, Uuid = weld_param_uuid });

                }
            }
        }

        /// <summary>
        /// Rebuilds from "filterWeldParam" in a set order: first the port parameter sets, then the
        /// combo binding, then the weld list. Items are mapped to parameter sets by port, so the
        /// sets must be loaded first.
        /// </summary>
        private void UpdateFilterWelds()
        {
            isUpdatingList = true;
            var currCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            string jsonStr = Proxyer.Proxy.GetCmdData("filterWeldParam");
            Thread.CurrentThread.CurrentCulture = currCulture;
            Thread.CurrentThread.CurrentUICulture = currCulture;

            JObject json_weldparams = JObject.Parse(jsonStr);
            if(json_weldparams.Property("weldParams") != null && json_weldparams["weldParams"].HasValues)
            {
                ReadWeldParam(json_weldparams["weldParams"]["TechInfoList"].ToList());
            }
            else
            {
                weld_param_info.Clear();
                // Without parameter sets, a single placeholder with red colour and no Uuid is
                // added, so port 1 still maps to something.
                weld_param_info.Add(new WeldParams() { WeldColor = "#ff0000", WeldParam = LanguageManager.Instance["过滤焊缝参数_空"] });
            }
            cboWeldPort.ItemsSource = weld_param_info;

            // A response without "list" clears the welds and disables the reset button.
            if(json_weldparams.Property("list") == null)
            {
                lvwAllWelds.Items.Clear();
                SetButtonEnable(btnResetWeldParam, false);
                isUpdatingList = false;
                return;
            }

            lvwAllWelds.Items.Clear();

            int i = 0;
            foreach (JObject json_obj in json_weldparams["list"].ToList())
            {
                WeldCheckBox item = new WeldCheckBox();
                item.Content = json_obj["weldname"].ToString();
                item.Tag = i++;
                item.IsValid = (bool)json_obj["isValid"];
                item.ParamValid = (bool)json_obj["paramValid"];
                item.DstToStart = (double)json_obj["dstToStart"];
                item.DstToEnd = (double)json_obj["dstToEnd"];
                item.WeldPort = (int)json_obj["weldPort"];

                if (item.WeldPort <= weld_param_info.Count() && item.WeldPort > 0)
                {
                    item.WeldParamDescriptInfo = weld_param_info[item.WeldPort - 1].WeldParam;
                    item.WeldParamColorInfo = weld_param_info[item.WeldPort - 1].WeldColor;
                }
                else
                {
                    item.WeldParamDescriptInfo = LanguageManager.Instance["过滤焊缝参数_空"];
                    item.WeldParamColorInfo = "#ff0000";
                }

                item.WireLength = (double)json_obj["wireLength"];
                // Computes the generate status before the JSON "selected" state is applied below.
                CalculateGenerate(item);
                // Handlers are attached after IsChecked is set, so restoring the saved selection
                // sends no "needRecompute".
                item.IsChecked = (bool)json_obj["selected"];
                item.Checked += itemChecked;
                item.Unchecked += itemUnChecked;
                lvwAllWelds.Items.Add(item);
            }
            // Evaluated only after the list is filled, because the button depends on the item
            // count.
            CheckResetWeldParamButtonEnable();
            isUpdatingList = false;
        }

        /// <summary>
        /// Copies paramValid into existing items by position, assuming the JSON list has the same
        /// order and at least as many entries. Resetting FilterGenerateParam to eNo clears earlier
        /// success or fail marks after parameters change.
        /// </summary>
        private void UpdateParamValid()
        {
            string jsonStr = Proxyer.Proxy.GetCmdData("filterWeldParam");
            JObject json_weldparams = JObject.Parse(jsonStr);
            if(json_weldparams.Property("list") == null)
            {
                return;
            }
            JArray json_weldparams_arr = json_weldparams["list"] as JArray;

            for(int i=0; i<lvwAllWelds.Items.Count; i++)
            {
                WeldCheckBox item = (lvwAllWelds.Items.GetItemAt(i) as WeldCheckBox);
                item.ParamValid = ((bool)json_weldparams_arr.Children().ElementAt(i)["paramValid"]);
                item.FilterGenerateParam = FilterGenerate.eNo;
            }
        }

        /// <summary>
        /// After generation, copies paramValid, distances, port, wire length and isValid into the
        /// existing items by position. It then recomputes each status and clears the selection.
        /// </summary>
        private void UpdateGenrateValid()
        {
            string jsonStr = Proxyer.Proxy.GetCmdData("filterWeldParam");
            JObject json_weldparams = JObject.Parse(jsonStr);
            if (json_weldparams.Property("list") == null)
            {
                return;
            }
            JArray json_weldparams_arr = json_weldparams["list"] as JArray;

            for (int i = 0; i < lvwAllWelds.Items.Count; i++)
            {
                WeldCheckBox item = (lvwAllWelds.Items.GetItemAt(i) as WeldCheckBox);
                JToken jt = json_weldparams_arr.Children().ElementAt(i);
                item.ParamValid = ((bool)jt["paramValid"]);
                item.DstToStart = ((double)jt["dstToStart"]);
                item.DstToEnd = ((double)jt["dstToEnd"]);
                item.WeldPort = ((int)jt["weldPort"]);
                item.WireLength = ((double)jt["wireLength"]);
                item.IsValid = ((bool)json_weldparams_arr.Children().ElementAt(i)["isValid"]);
                CalculateGenerate(item);
            }

            lvwAllWelds.UnselectAll();
        }

        /// <summary>
        /// Loads the reference weld from "baseWeldParam" and fills the filter and parameter inputs.
        /// Setting these controls can raise their change handlers, which disable the parameter
        /// panel once isInit is true.
        /// </summary>
        public void UpdateBaseParam()
        {
            string jsonStr = Proxyer.Proxy.GetCmdData("baseWeldParam");
            if(jsonStr == "")
            {
                return;
            }
            JObject json_weldparams = JObject.Parse(jsonStr);
            int weld_type = (int)json_weldparams["weldType"];
            cboWeldtype.SelectedIndex = weld_type;
            // Type 1 uses a template. Other types use a pose, converted to the UI index, and a
            // length range.
            if (weld_type == 1)
            {
                int weld_template = (int)json_weldparams["weldTemplate"];
                cboTemplateType.SelectedIndex = weld_template;
            }
            else
            {
                int weld_pose = WeldParamForm.WeldPoseTypeToUIPoseType((int)json_weldparams["weldPose"]);
                cboWeldpose.SelectedIndex = weld_pose;
                int weld_length = (int)json_weldparams["weldLength"];
                // Range of ±5 around the length, with the minimum floored at 1. Example: length 4
                // gives 1 to 9; length 20 gives 15 to 25.
                ntxtWeldLengthMin.Text = Math.Max(weld_length - 5, 1).ToString();
                ntxtWeldLengthMax.Text = (weld_length + 5).ToString();
            }
            ntxtWeldWireLen.Text = ((int)json_weldparams["wireLength"]).ToString();
            ntxtDistToStart.Text = ((double)json_weldparams["distToStart"]).ToString();
            ntxtDistToEnd.Text = ((double)json_weldparams["distToEnd"]).ToString();
            // Converts the 1-based port to a combo index, clamped at 0.
            cboWeldPort.SelectedIndex = Math.Max((int)json_weldparams["port"] - 1, 0);
            lblBaseName.Content = json_weldparams["weldName"];
            ViewData.baseInfo = json_weldparams["tipInfo"].ToString();
        }

        /// <summary>
        /// Valid gives eSuccess and invalid gives eFail, but an unchecked item always ends as eNo.
        /// Example: a valid but unchecked weld shows eNo.
        /// </summary>
        private void CalculateGenerate(WeldCheckBox a_item)
        {
            if (a_item.isValid)
            {
                a_item.FilterGenerateParam = FilterGenerate.eSuccess;
            }
            else
            {
                a_item.FilterGenerateParam = FilterGenerate.eFail;
            }
            if (a_item.IsChecked == false)
            {
                a_item.FilterGenerateParam = FilterGenerate.eNo;
            }
        }

        /// <summary>
        /// Enables the parameter panel and list, then sends "filterWelds" with the current
        /// criteria. The list must be reloaded before btn_setparam_Click, because UpdateParamValid
        /// walks lvwAllWelds by index.
        /// </summary>
        private void btn_filterwelds_Click(object sender, RoutedEventArgs e)
        {
            stkResetParam.IsEnabled = true;
            lvwAllWelds.IsEnabled = true;
            // 获取按下按钮时的参数
            int weldtype = cboWeldtype.SelectedIndex;
            int weldpose = cboWeldpose.SelectedIndex;
            int weldtemplate = cboTemplateType.SelectedIndex;
            
            JObject parameters = new JObject();
            parameters["weldtype"] = weldtype;
            // The combo index is converted to the weld pose type the proxy expects.
            parameters["weldpose"] = WeldParamForm.UIPoseTypeToWeldPoseType(weldpose); 
            parameters["weldtemplate"] = weldtemplate;
            parameters["weldlengthmin"] = ntxtWeldLengthMin.Value;
            parameters["weldlengthmax"] = ntxtWeldLengthMax.Value;
            parameters["weldlengthvalid"] = chkWeldLength.IsChecked;
            Proxyer.Proxy.SetCmdParam("filterWelds", parameters.ToString());
            UpdateFilterWelds();
            btn_setparam_Click(sender, e);
        }

        /// <summary>
        /// Only the two lists are cleared; weld_param_info and the combo binding are kept.
        /// </summary>
        private void ClearItems()
        {
            lvwAllWelds.Items.Clear();
            lvwSuccessedWelds.Items.Clear();
        }

        #region 底层表格方法
        /// <summary>
        /// 选择所有checkbox
        /// </summary>
        private void checkBox_AllSelected_Checked(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked raises each item's Checked handler, so one "needRecompute" is sent
            // per weld that changes state.
            foreach (var item in lvwAllWelds.Items)
            {
                if(item != null)
                {
                    (item as CheckBox).IsChecked = true;
                }
            }
        }

        /// <summary>
        /// 去选择所有checkbox
        /// </summary>
        private void checkBox_AllSelected_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (var item in lvwAllWelds.Items)
            {
                if (item != null)
                {
                    (item as CheckBox).IsChecked = false;
                }
            }
        }

        /// <summary>
        /// 在ListView中选择项之后做什么
        /// </summary>
        private void listView_allWelds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sends the selected index, including -1 when the selection is cleared.
            if(!isInit)
            {
                return;
            }
            int index = lvwAllWelds.SelectedIndex;
            JObject parameters = new JObject();
            parameters["index"] = index;
            Proxyer.Proxy.SetCmdParam("showWeldbead", parameters.ToString());
        }

        /// <summary>
        /// 切换焊缝类型时处理勾选过滤参数之后的逻辑
        /// </summary>
        private void com_weldtype_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reacts only when one item replaces another, so the initial selection with no removed
            // item is skipped. Index 0 shows wire length, port and pose; 1 shows wire length and
            // template; 2 shows port and pose. Hidden keeps the layout space.
            if (e.RemovedItems.Count != 1)
            {
                return;
            }
            stkResetParam.IsEnabled = false;
            lvwAllWelds.IsEnabled = false;

            int selected_index = (sender as ComboBox).SelectedIndex;
            if (selected_index == 0)
            {
                stkWireLen.Visibility = Visibility.Visible;
                stkWeldPort.Visibility = Visibility.Visible;
                cboWeldpose.Visibility = Visibility.Visible;
                cboTemplateType.Visibility = Visibility.Hidden;
                labWeldPose.Content = "焊接位置";
            }
            else if(selected_index == 1)
            {
                stkWireLen.Visibility = Visibility.Visible;
                stkWeldPort.Visibility = Visibility.Hidden;
                cboWeldpose.Visibility = Visibility.Hidden;
                cboTemplateType.Visibility = Visibility.Visible;
                labWeldPose.Content = "模板类型";
            }
            else if(selected_index == 2)
            {
                stkWireLen.Visibility = Visibility.Hidden;
                stkWeldPort.Visibility = Visibility.Visible;
                cboWeldpose.Visibility = Visibility.Visible;
                cboTemplateType.Visibility = Visibility.Hidden;
                labWeldPose.Content = "焊接位置";
            }
        }

        /// <summary>
        /// 切换焊接姿态
        /// </summary>
        private void cboWeldpose_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any pose change invalidates the current filter result.
            if (e.RemovedItems.Count != 1)
            {
                return;
            }
  
            stkResetParam.IsEnabled = false;
            lvwAllWelds.IsEnabled = false;
        }

        /// <summary>
        /// 切换模板类型
        /// </summary>
        private void cboTemplateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any template change invalidates the current filter result.
            if (e.RemovedItems.Count != 1)
            {
                return;
            }

            stkResetParam.IsEnabled = false;
            lvwAllWelds.IsEnabled = false;
        }

        /// <summary>
        /// 改变焊缝长度参数
        /// </summary>
        private void txtWeldLengthMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typing in the length fields invalidates the filter result.
            if (!isInit)
            {
                return;
            }

            UnEnabledParam();
        }

        private void txtWeldLengthMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!isInit)
            {
                return;
            }

            UnEnabledParam();
        }

        /// <summary>
        /// Keeps min below max. Example: min 30 with max 25 becomes 24.
        /// </summary>
        private void txtWeldLengthMin_LostFocus(object sender, RoutedEventArgs e)
        {
            if((sender as NumTextBox).Value >= ntxtWeldLengthMax.Value)
            {
                ntxtWeldLengthMin.Value = ntxtWeldLengthMax.Value - 1;
            }
        }

        /// <summary>
        /// Keeps max above min. Example: max 10 with min 12 becomes 13.
        /// </summary>
        private void txtWeldLengthMax_LostFocus(object sender, RoutedEventArgs e)
        {
            if ((sender as NumTextBox).Value <= ntxtWeldLengthMin.Value)
            {
                ntxtWeldLengthMax.Value = ntxtWeldLengthMin.Value + 1;
            }
        }

        private void lvwSuccessedWelds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(!isInit)
            {
                return;
            }
            int index = lvwSuccessedWelds.SelectedIndex;
            // The raw index is sent, not a JSON object, including -1 when nothing is selected.
            Proxyer.Proxy.SetCmdParam("showSuccessedWeld", index);
        }

        /// <summary>
        /// SelectionChanged bubbles up from inner ListViews and ComboBoxes. Only events raised by a
        /// TabControl go on; others are marked handled here. Switching tabs clears both selections,
        /// which raises the list handlers with index -1.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(e.Source.GetType() != typeof(TabControl))
            {
                e.Handled = true;
                return;
            }
            lvwSuccessedWelds.UnselectAll();
            lvwAllWelds.UnselectAll();
        }
        #endregion
    }
}
