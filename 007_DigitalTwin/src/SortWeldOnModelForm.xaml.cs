/*
 * A left-panel form that lists the welds of the current path as checkbox items and relays
 * weld-sorting actions to a command proxy. An "UpdatePathList" update pulls the path JSON and
 * rebuilds the list. Each button sends a command string to the proxy and then either refreshes the
 * sort boundary (sort_idx) or applies the swapped index pairs that the proxy returns. SwapItem
 * moves one item across that boundary, renumbers the shifted items and shifts sort_idx by one.
 * Left clicks in the model, while the "SortWeldOnModel" command is alive and the proxy reports the
 * press as valid, also pull and apply swapped pairs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace DigitalTwin
{
    /// <summary>
    /// SortWeldOnModelForm.xaml 的交互逻辑
    /// </summary>
    public partial class SortWeldOnModelForm : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// −1 until the proxy reports a boundary. Items below this index count as sorted, and
        /// SwapItem moves it up or down by one for each matching pair.
        /// </summary>
        int sort_idx = -1; // 现在正在排序的焊缝的idx
        public SortWeldOnModelForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clears the boundary so that no sort position from an earlier use of the form carries
        /// over.
        /// </summary>
        void IBaseForm.InitializeParam()
        {
            sort_idx = -1;
        }
        void IBaseForm.UpdateParam(string aname)
        {
            if (aname == "UpdatePathList")
            {
                string str = Proxyer.Proxy.GetCmdData("CurPathInfo");
                updateWeldList(str);
            }
        }
        /// <summary>
        /// Rebuilds every list item from the path JSON, which needs a "welds" array. Each weld
        /// supplies name, WeldType, selected and needWork, and multi-pass welds also supply
        /// mutiidx.
        /// </summary>
        public void updateWeldList(string a_data)
        {
            // An empty string empties the list instead of being parsed.
            if (0 == a_data.Length)
            {
                lvwAllWelds.Items.Clear();
                return;
            }
            List<JToken> weld_list = JObject.Parse(a_data)["welds"].ToList();

            lvwAllWelds.Items.Clear();

            // Tag holds the 1-based list position; SwapItem rewrites it after moves.
            int i = 1;
            foreach (JToken weld in weld_list)
            {
                SortWeldCheckBox wBox = new SortWeldCheckBox();
                JObject obj = new JObject();
                obj["name"] = weld["name"];

                string type = weld["WeldType"].ToString();
                // Only multi-pass welds set a nonzero pass index; every other type keeps 0.
                wBox.MultiIdx = 0;
                if (type == "SeriesWeld")
                {
                    wBox.WeldType = LanguageManager.Instance["焊缝列表_连续焊"];
                }
                else if (type == "MultiWeld")
                {
                    wBox.MultiIdx = (int)weld["mutiidx"];
                    if (wBox.MultiIdx == 0)
                    {
                        wBox.WeldType = LanguageManager.Instance["焊缝列表_根焊道"];
                    }
                    else
                    {
                        wBox.WeldType = LanguageManager.Instance["焊缝列表_子焊道"];
                    }
                    // Multi-pass names carry a 1-based pass number: a weld named "A" with mutiidx
                    // 0 is shown as "A - 1".
                    obj["name"] = weld["name"]?.ToString() + " - " + ((int)weld["mutiidx"] + 1).ToString();
                }
                else
                {
                    wBox.WeldType = LanguageManager.Instance["焊缝列表_单条焊"];
                }

                wBox.Foreground = Brushes.White;
                // Every rebuilt item starts unsorted, which gives it the unsorted font colour.
                wBox.is_sorted = false;
                wBox.Content = obj["name"].ToString();
                wBox.Tag = i;
                wBox.IsChecked = (bool)weld["selected"];
                wBox.IsSelected = false;
                wBox.IsMultiSelect = false;
                wBox.NeedWork = (bool)weld["needWork"];
                lvwAllWelds.Items.Add(wBox);

                ++i;
            }
        }


        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Commits the sort, then switches back to the weld list and refreshes it so that it
            // shows the new order.
            Proxyer.Proxy.SetCmdParam("commit");

            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().UpdateWeldList();
        }
        /// <summary>
        /// Reads an array of {idx1, idx2} objects from the proxy and applies each pair through
        /// SwapItem in array order. Entries that lack either key are skipped.
        /// </summary>
        private void UpdateSwappedPair()
        {
            var data = Proxyer.Proxy.GetCmdData("GetSwappedPairs");
            if (data.Length <= 0
                || TUtilsFENRATRA.IsStringEmpty(data)
                ) return;

            foreach (JObject item in JArray.Parse(data))
            {
                if (item.ContainsKey("idx1") && item.ContainsKey("idx2"))
                {
                    SwapItem((int)item["idx1"], (int)item["idx2"]);
                }
            }
        }

        /// <summary>
        /// Reads the proxy's current boundary from {"idx": n}; empty data leaves sort_idx as it
        /// was.
        /// </summary>
        private void UpdateSortIdx()
        {
            var data = Proxyer.Proxy.GetCmdData("GetSortIndex");
            if (data.Length <= 0)
            {
                return;
            }
            var o = JObject.Parse(data);
            sort_idx = (int)o["idx"];
        }

        private void StartFromBegin_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("startfrombegin");
            UpdateSortIdx();
        }
        private void Revoke_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("revoke");
            UpdateSwappedPair();
        }

        private void StartFromSelected_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("startfromselected");
            UpdateSortIdx();

            // The cast loop runs only when the reported boundary falls inside this range;
            // otherwise an error is logged and no item is marked.
            if (sort_idx < -1 || sort_idx > lvwAllWelds.Items.Count)
            {
                Proxyer.Proxy.AddLog("Error", 3);
                return;
            }
            // All items before the boundary are shown as already sorted.
            for (int i = 0; i < sort_idx; i++)
            {
                ((SortWeldCheckBox)lvwAllWelds.Items[i]).is_sorted = true;
            }
        }

        private void listAllWelds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int idx = lvwAllWelds.SelectedIndex;
            dynamic jsonPath = new JObject();
            // SelectedIndex is −1 when nothing is selected, so −1 passes the check and is sent as
            // the selected index.
            if (idx < -1 || idx >= lvwAllWelds.Items.Count)
            {
                Proxyer.Proxy.AddLog("Error", 3);
                return;
            }
            jsonPath.selectidx = idx;
            Proxyer.Proxy.SetCmdParam("SetSelectPath", jsonPath.ToString());
        }

        private void listAllWelds_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void itemClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// A list item that adds weld data and change notification to a CheckBox. Most setters
        /// raise PropertyChanged so that bound templates update.
        /// </summary>
        private class SortWeldCheckBox : CheckBox, INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string propName)
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
            public string WeldType { get; set; }
            // 这一项是否是 多层焊中的一项
            bool m_is_multi_select;
            public bool IsMultiSelect
            {
                get { return m_is_multi_select; }
                set { m_is_multi_select = value; NotifyPropertyChanged("IsMultiSelect"); }
            }
            // 当前编码，如s01
            public string cur_idx;
            public string CurIdx
            {
                get { return this.cur_idx; }
                set
                {
                    if (this.cur_idx != value)
                    {
                        this.cur_idx = value;
                        this.NotifyPropertyChanged("CurIdx");
                    }
                }
            }
            // 是否需要工作
            public bool needWork;
            public bool NeedWork
            {
                get { return this.needWork; }
                set
                {
                    if (this.needWork != value)
                    {
                        this.needWork = value;
                        this.NotifyPropertyChanged("NeedWork");
                    }
                }
            }
            //是否被选中
            bool m_is_select;
            public bool IsSelected
            {
                get { return m_is_select; }
                set { m_is_select = value; NotifyPropertyChanged("IsSelected"); }
            }
            // 多层焊的次序
            public int MultiIdx { get; set; } = 0;
            // 字体颜色
            string m_font_color;
            public string FontColor
            {
                get { return m_font_color; }
                set { m_font_color = value; NotifyPropertyChanged("FontColor"); }
            }
            bool sorted;
            /// <summary>
            /// Raises no notification itself; it updates the view through FontColor, which is set
            /// to white when sorted and grey when not.
            /// </summary>
            public bool is_sorted
            {
                get { return sorted; }
                set
                {
                    sorted = value;
                    if (is_sorted)
                    {
                        FontColor = ("#FFFFFF");
                    }
                    else
                    {
                        FontColor = ("#808080");
                    }
                }
            }
        }

        /// <summary>
        /// Only pairs whose first index is at or just below the boundary take effect; any other
        /// pair is ignored. Example with sort_idx 2 and pair (2,5): the item at 5 is moved to 2,
        /// Tags 3..6 are set on positions 2..5, sort_idx becomes 3, and position 2 is marked
        /// sorted.
        /// </summary>
        private void SwapItem(int a_idx1, int a_idx2)
        {
            var list = lvwAllWelds.Items;

            if (a_idx1 == sort_idx)
            {
                // 如果failed的点是开头点，还挪动到开头的位置，相当于没有操作
                if (a_idx1 == a_idx2)
                {
                }
                else
                {
                    ((SortWeldCheckBox)list[a_idx2]).Tag = a_idx1 + 1;

                    object o = lvwAllWelds.Items.GetItemAt(a_idx2);
                    lvwAllWelds.Items.RemoveAt(a_idx2);

                    lvwAllWelds.Items.Insert(a_idx1, o);

                    // Renumbers every position between the two indices, because the remove and
                    // insert shifted each of those items by one.
                    for (int i = a_idx1; i <= a_idx2; i++)
                        ((SortWeldCheckBox)list[i]).Tag = i + 1;
                }
                ++sort_idx;
                ((SortWeldCheckBox)list[a_idx1]).is_sorted = true;
            }
            else if (a_idx1 == (sort_idx - 1))
            {
                if (a_idx1 == a_idx2)
                {
                }
                else
                {
                    ((SortWeldCheckBox)list[a_idx1]).Tag = a_idx2 + 1;

                    object o = lvwAllWelds.Items.GetItemAt(a_idx1);
                    lvwAllWelds.Items.RemoveAt(a_idx1);

                    lvwAllWelds.Items.Insert(a_idx2, o);

                    for (int i = a_idx1; i <= a_idx2; i++)
                        ((SortWeldCheckBox)list[i]).Tag = i + 1;
                }
                --sort_idx;
                ((SortWeldCheckBox)list[a_idx2]).is_sorted = false;
            }
        }

        private void RevokeAll_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("revokeAll");
            UpdateSwappedPair();
        }

        /// <summary>
        /// A left press in the model pulls swapped pairs only while the sorting command runs and
        /// the proxy reports the press as "true".
        /// </summary>
        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn == MouseButton.Left
                && MainWindow.GetInstance().IsCurCommandAlive("SortWeldOnModel")
                && Proxyer.Proxy.GetCmdData("PressValid").Equals("true"))
            {
                UpdateSwappedPair();
            }
        }
    }
}
