/*
 * Provides the WPF panel for editing lug bosses on a selected base line. Every user action is
 * relayed to the backend through Proxyer.Proxy.SetCmdParam, and results are read back as JSON
 * through GetCmdData. The list view mirrors backend data by position: deletions and selections are
 * sent as indices in lvwLugBossList, so both lists must keep the same order. MainWindow triggers
 * refreshes by calling UpdateParam with a command name, and forwards clicks to MousePress, which
 * asks the backend where the press landed. LugBossEditStateBinder is the grid's data context and
 * turns the base-line-selected flag into the button's colour and caption.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using System.CodeDom.Compiler;

namespace DigitalTwin
{
    /// <summary>
    /// LugBossForm.xaml 的交互逻辑
    /// </summary>
    public partial class LugBossForm : UserControl, IBaseForm, IMouseEvent
    {
        public LugBossForm()
        {
            InitializeComponent();
            m_data_binder = new LugBossEditStateBinder();
            // Bindings on grdLugBossForm read the binder's properties, so later changes to
            // BaseLineIsSelected restyle the base-edge button without touching controls directly.
            grdLugBossForm.DataContext = m_data_binder;

            // Any language other than zh-CN swaps the diagram for the English-labelled image.
            if (MainWindow.m_lang != "zh-CN")
            {
                imgLugBoss.Source = new BitmapImage(new Uri("../Resources/示意图_箱型柱_凸台（含凸台面）_英文.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Values are compared with the integer the backend returns for "MousePressPosition", so
        /// their order (0, 1, 2) must match the backend's numbering.
        /// </summary>
        private enum MousePressPosition
        {
            kNothing,
            kOnBaseLine,
            kOnLugBoss
        }

        public class LugBossEditStateBinder : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged(string propertyName = "")
            {
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// The setter notifies with an empty name even when the value is unchanged, so both
            /// derived properties below are re-read.
            /// </summary>
            public bool BaseLineIsSelected
            {
                set
                {
                    m_base_line_is_selected = value;
                    this.NotifyPropertyChanged("");
                }
                get { return m_base_line_is_selected; }
            }

            public string btnSelectedBaseEdgeBackground
            {
                get
                {
                    // Selected gives solid #007ACC. Otherwise the result is the same blue with
                    // ARGB alpha 0x4C, a partly transparent tint.
                    if (m_base_line_is_selected)
                    { // #007ACC
                        return "#007ACC";
                    }
                    // #4C007ACC
                    return "#4C007ACC";
                }
            }

            public string bntSectdBaseEdgeStringInfo
            {
                get
                {
                    // The caption comes from LanguageManager keys and prompts for an edge until
                    // one is selected.
                    if (!m_base_line_is_selected)
                    {
                        return LanguageManager.Instance["selecting_edge"];
                    }
                    return LanguageManager.Instance["selected_one_edge"];
                }
            }

            private bool m_base_line_is_selected = false;
        }

        public void InitializeParam()
        {
            // Each initialisation treats the base edge as not selected, which resets the button's
            // look.
            m_data_binder.BaseLineIsSelected = false;
        }

        public void UpdateParam(string aname)
        {
            // Matches exact command names sent by MainWindow; an unknown name does nothing.
            if (aname == "UpdateLugBossParam")
            {
                UpdateLugBossParam();
            } else if (aname == "AddLugBossItemToLast")
            {
                AddLugBossItemToLast();
            }
            if (aname == "UpdateLugBossList")
            {
                UpdateLugBossList();
            }
        }

        private LugBossEditStateBinder m_data_binder;

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The left panel goes back to the weld list and the command is closed with "cancel".
            // Only then is the weld list refreshed, so it shows the state after cancelling.
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().UpdateUIParam("updateWeldList");
        }
        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            // Same sequence as cancel, but the command is ended with "commit".
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().UpdateUIParam("updateWeldList");
        }

        private void btnReDisplayLugBoss_Click(object sender, RoutedEventArgs e)
        {
            // When items were selected, clearing them runs lvwLugBossList_SelectionChanged. That
            // reports an empty selection before the new height and width are sent.
            lvwLugBossList.UnselectAll();
            JObject param = new JObject();
            param["height"] = ntxtLogBossHeight.Value;
            param["width"] = ntxtLogBossWidth.Value;
            Proxyer.Proxy.SetCmdParam("UpdateLugBossParam", param.ToString());
        }

        private void btnAddTeachingPoint_Click(object sender, RoutedEventArgs e)
        {
            // The backend adds a lug boss from its current state, and AddLugBossItemToLast then
            // appends the entry the backend reports as last.
            Proxyer.Proxy.SetCmdParam("AddLugBossByCurrentState");
            AddLugBossItemToLast();
        }

        private void btnSortLugBoss_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("SortLugBoss");
            // The backend reorders its list, so the whole view is rebuilt to keep indices aligned.
            UpdateLugBossList();
        }

        private void btnSelectBaseEdge_Click(object sender, RoutedEventArgs e)
        {
            // Starting a new base-line pick clears the flag, and the list is reloaded for whatever
            // line the backend now has selected.
            m_data_binder.BaseLineIsSelected = false;
            Proxyer.Proxy.SetCmdParam("InitBaseLineSelection");
            UpdateLugBossList();
        }

        private void DeleteLugBoss_Click(object sender, RoutedEventArgs e)
        {
            // Indices arrive largest first, so removing one never shifts one still pending. With
            // rows 1 and 3 selected, 3 is removed first, then 1. Each index is also sent as
            // DeleteLugBoss so the backend removes the matching entry.
            List<int> item_index_list = GetSelectItemIndexList();

            foreach(int i in item_index_list)
            {
                lvwLugBossList.Items.RemoveAt(i);
                Proxyer.Proxy.SetCmdParam("DeleteLugBoss", i);
            }
        }

        private void SelectAllLugBoss_Click(object sender, RoutedEventArgs e)
        {
            lvwLugBossList.SelectAll();
        }

        private void lvwLugBossList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<int> item_index_list = GetSelectItemIndexList();
            // Sends the selected positions as a JSON array in descending order, for example
            // "[3,1]"; an empty selection sends "[]".
            JArray param = new JArray();
            foreach(int i in item_index_list)
            {
                param.Add(i);
            }
            Proxyer.Proxy.SetCmdParam("SelectedLugBoss", param.ToString());
        }

        private void UpdateLugBossParam()
        {
            string lugboss_info = Proxyer.Proxy.GetCmdData("LugBossParam");
            // An empty reply leaves the current height and width in place.
            if(lugboss_info == "")
            {
                return;
            }
            JObject info = JObject.Parse(lugboss_info);
            ntxtLogBossHeight.Value = (int)info["height"];
            ntxtLogBossWidth.Value = (int)info["width"];
        }

        private LugBossListItem GetLugBossItemFromJson(JObject a_data)
        {
            LugBossListItem item = new LugBossListItem();

            // The displayed name is the localized prefix plus the backend's name. The offset is
            // shown with two decimals, so 3.5 becomes "3.50 mm".
            item.LugBossName = LanguageManager.Instance["lug_boss_face"] + (string)a_data["name"];
            item.LugBossOffset = ((double)a_data["offset"]).ToString("f2") + " mm";

            return item;
        }

        private void AddLugBossItemToLast()
        {
            string item_str = Proxyer.Proxy.GetCmdData("LastLugBossData");
            if(item_str == "")
            {
                return;
            }

            JObject data = JObject.Parse(item_str);
            LugBossListItem item_add = GetLugBossItemFromJson(data);

            LugBossListItem item_last = null;
            if (lvwLugBossList.Items.Count > 0)
            {
                item_last = (LugBossListItem)lvwLugBossList.Items[lvwLugBossList.Items.Count - 1];
            }

            // The entry is appended only when its name differs from the current last row, so the
            // same last item reported twice adds one row. The new row is then selected and
            // scrolled into view, which also raises lvwLugBossList_SelectionChanged.
            if (item_last == null || item_last.LugBossName != item_add.LugBossName)
            {
                lvwLugBossList.Items.Add(item_add);
                lvwLugBossList.SelectedIndex = lvwLugBossList.Items.Count - 1;
                lvwLugBossList.ScrollIntoView(lvwLugBossList.SelectedItem);
            }
        }

        private void UpdateLugBossList()
        {
            // The list is cleared before the request, so an empty reply leaves it empty rather
            // than stale.
            lvwLugBossList.Items.Clear();
            string item_info = Proxyer.Proxy.GetCmdData("LugBossDataOfSelectedLine");
            if(item_info == "")
            {
                return;
            }

            JArray data_arr = JArray.Parse(item_info);
            // Rows are added in the backend's array order, which is the index order later used for
            // selection and deletion.
            foreach(JObject data in data_arr)
            {
                LugBossListItem item = GetLugBossItemFromJson(data);
                lvwLugBossList.Items.Add(item);
            }
        }

        /// <summary>
        /// Holds the two display strings for one list row. Each setter notifies with an empty name,
        /// so bindings re-read both.
        /// </summary>
        private class LugBossListItem : ListBox, INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string propName = "")
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
                }
            }

            public string LugBossName
            {
                set
                {
                    m_name = value;
                    this.NotifyPropertyChanged();
                }
                get
                {
                    return m_name;
                }
            }

            public string LugBossOffset
            {
                set
                {
                    m_offset = value;
                    this.NotifyPropertyChanged();
                }
                get
                {
                    return m_offset;
                }
            }

            private string m_name;
            private string m_offset;
        }

        private List<int> GetSelectItemIndexList()
        {
            List<int> index_ret = new List<int>();
            // Whatever order SelectedItems gives, the result is sorted largest first, so selecting
            // rows 1, 4 and 2 gives [4, 2, 1].
            foreach (var item in lvwLugBossList.SelectedItems)
            {
                index_ret.Add(lvwLugBossList.Items.IndexOf(item));
            }

            index_ret.Sort((int a_data1, int a_data2) => {
                return -a_data1.CompareTo(a_data2);
            });
            return index_ret;
        }

        private void UpdateSelectedLugBossItem()
        {
            // Clears the selection, then selects the row whose index the backend reports.
            // int.Parse throws if the reply is not an integer, for example an empty string.
            lvwLugBossList.UnselectAll();
            lvwLugBossList.SelectedIndex = int.Parse(Proxyer.Proxy.GetCmdData("SelectedLugBossItemIndex"));
            lvwLugBossList.ScrollIntoView(lvwLugBossList.SelectedItem);
        }

        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            // Clicks are ignored while no command is active.
            if (!MainWindow.GetInstance().IsCurCommandAlive(""))
            {
                return;
            }

            int tt = int.Parse(Proxyer.Proxy.GetCmdData("MousePressPosition"));
            // Only a press on the base line marks it selected and reloads the list for that line.
            // Then, whatever the position, the highlighted row is synced to the backend's selected
            // index.
            if (tt == (int)MousePressPosition.kOnBaseLine)
            {
                m_data_binder.BaseLineIsSelected = true;
                UpdateLugBossList();
            } 
            UpdateSelectedLugBossItem();
        }
    }
}
