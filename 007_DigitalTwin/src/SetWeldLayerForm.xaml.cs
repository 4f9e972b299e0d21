/*
 * Shows one list row per series weld, each with a combo box for choosing a weld parameter (layer)
 * entry. SetParam takes a JSON message, rebuilds the option list through ReadWeldParam and then
 * adds a row per weld. The options are translated descriptions with colours, plus a trailing red
 * "empty" entry that the per-row lists include but the drop-down list does not. Changing a row's
 * combo box sends setWeldPort with that row's one-based index and zero-based port. InitializeParam
 * must run before SetParam, because it creates the list that ReadWeldParam clears.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// SetWeldLayerForm.xaml 的交互逻辑
    /// </summary>
    public partial class SetWeldLayerForm : UserControl, IBaseForm
    {
        /// <summary>
        /// Row model for the list view. weldChannelPort is a zero-based index into weld_params.
        /// </summary>
        private class TWeldItem
        {
            public int weldFirstMatchId
            {
                get; set;
            }
            public string weldName
            {
                get; set;
            }
            public int weldChannelPort
            {
                get; set;
            }
            public bool weldState
            {
                get; set;
            }
            public int weldIdx
            {
                get; set;
            }
            public string singleWeldLength
            {
                get; set;
            }
            public ObservableCollection<WeldParams> weld_params
            {
                get; set;
            }
        }
        /// <summary>
        /// Every option plus the trailing empty entry. The same instance is given to every row as
        /// weld_params.
        /// </summary>
        public ObservableCollection<WeldParams> weld_param_info;
        /// <summary>
        /// Copy taken before the empty entry is appended, so it holds only the real options.
        /// </summary>
        public ObservableCollection<WeldParams> visible_weld_param_info;
        public SetWeldLayerForm()
        {
            InitializeComponent();
        }
        #region IBaseForm Interface
        public void InitializeParam()
        {
            this.weld_param_info = new ObservableCollection<WeldParams>();
        }
        /// <summary>
        /// Colours arrive with '$' in place of '#', so "$00ff00" becomes "#00ff00". A description
        /// with no translation is shown as given. Each text gets a leading space.
        /// </summary>
        public void ReadWeldParam(List<JToken> a_weld_param)
        {
            this.weld_param_info.Clear();
            for (int i = 0; i < a_weld_param.Count(); i++)
            {
                string weldColor = a_weld_param[i]["Color"].ToString();
                weldColor = weldColor.Replace('$', '#');
                string descStr = a_weld_param[i]["Description"].ToString();
                var translatedDesc = LanguageManager.Instance[descStr];
                if (translatedDesc != null)
                    this.weld_param_info.Add(new WeldParams()
                    {
                        WeldColor = weldColor,
                        WeldParam = " " + translatedDesc
                    });
                else
                    this.weld_param_info.Add(new WeldParams()
                    {
                        WeldColor = weldColor,
                        WeldParam = " " + descStr
                    });
            }
            // Building a new ObservableCollection from the list copies its current items, so the
            // Add below does not reach this copy.
            this.visible_weld_param_info = new ObservableCollection<WeldParams>(this.weld_param_info);
            // The empty entry is always last, at index Count - 1; SetParam maps ports of zero or
            // less to it.
            this.weld_param_info.Add(new WeldParams()
            {
                WeldColor = "#ff0000",
                WeldParam = LanguageManager.Instance["过滤焊缝参数_空"]
            });
        }
        /// <summary>
        /// Rows are cleared first, so a weldCount of 0 leaves an empty list. Without
        /// "allweldparams", the option list from the previous call is kept.
        /// </summary>
        public void SetParam(JObject o)
        {
            listViewSeriesWelds.Items.Clear();
            if ((int)o["weldCount"] == 0)
                return;
            if (o.ContainsKey("allweldparams"))
                ReadWeldParam(o["allweldparams"].ToList());

            List<JToken> a_seriesWeldParam = new List<JToken>();
            if (o.ContainsKey("weldParams"))
            {
                a_seriesWeldParam = o["weldParams"].ToList();
            }
            foreach (var item in a_seriesWeldParam)
            {
                TWeldItem weldItem = new TWeldItem();
                weldItem.weldFirstMatchId = (int)item["matchFirstId"];
                // The index is the row's position (0, 1, 2...) and the name is its one-based
                // number, so the third row gets idx 2 and name "3".
                weldItem.weldIdx = listViewSeriesWelds.Items.Count;
                weldItem.weldName = (weldItem.weldIdx + 1).ToString();
                // The length is shown with two decimals, so 12.5 becomes "12.50".
                weldItem.singleWeldLength = ((double)item["singleWeldLength"]).ToString("0.00");
                weldItem.weldState = (bool)item["isSelected"];
                weldItem.weld_params = this.weld_param_info;
                // Ports arrive one-based. With four options plus the empty entry, channelPort 3
                // becomes 2, while channelPort 0 gives -1 and is mapped below to index 4, the
                // empty entry.
                weldItem.weldChannelPort = (int)item["channelPort"] - 1;

                if (weldItem.weldChannelPort < 0)
                    weldItem.weldChannelPort = this.weld_param_info.Count() - 1;
                listViewSeriesWelds.Items.Add(weldItem);
            }
        }
        void IBaseForm.UpdateParam(string aname)
        {

        }
        #endregion // IBaseForm Interface

        /// <summary>
        /// Commits without calling RunRemapIfNecessary.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
          
        }
        /// <summary>
        /// The combo box sits two visual-tree levels below the row's GridViewRowPresenter, whose
        /// Content is the row's TWeldItem.
        /// </summary>
        private void PortComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox AlignComboBox = (sender as ComboBox);
            var listviewitem = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(AlignComboBox)) as GridViewRowPresenter;
            TWeldItem btnResultsName = listviewitem.Content as TWeldItem;
            if (btnResultsName == null)
                return;
            JObject obj = new JObject();
            // weldName holds the one-based row number, so idx is sent one-based while port stays
            // zero-based.
            obj.Add("idx", Convert.ToInt32(btnResultsName.weldName));
            obj.Add("port", btnResultsName.weldChannelPort);
            obj.Add("cmd", "ChangeSeriesWeldPort");
            Proxy.SetCmdParam("setWeldPort", obj.ToString());
        }
        private void btnConcel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }
        /// <summary>
        /// When the list opens on a row set to the empty entry, the selection is first set to
        /// weldFirstMatchId, which can raise SelectionChanged and send setWeldPort. Then the items
        /// are switched to the list without the empty entry.
        /// </summary>
        private void Layer_DropDownOpened(object sender, EventArgs e)
        {
            ComboBox AlignComboBox = (sender as ComboBox);
            //得到选中的Item项
            var listviewitem = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(AlignComboBox)) as GridViewRowPresenter;

            TWeldItem btnResultsName = listviewitem.Content as TWeldItem;
            if (btnResultsName == null)
                return;
            if (btnResultsName.weldChannelPort == btnResultsName.weld_params.Count() - 1)
            {
                AlignComboBox.SelectedIndex = btnResultsName.weldFirstMatchId;
            }
            AlignComboBox.ItemsSource = this.visible_weld_param_info;
        }
    }
}
