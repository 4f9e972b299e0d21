/*
 * Shows a panel where Proxy generates a list of similar welds that the user can prune and then
 * commit. After "generateSimilarWelds" runs on a worker thread, UpdateSimilarWeldsList rebuilds
 * the list view from the JSON array in "similarWeldParam". Each entry becomes a WeldCheckBox whose
 * Tag holds its position. Check toggles, selections and deletions go back to Proxy by that index,
 * and after every deletion the list is rebuilt from Proxy's data rather than edited locally. The
 * isUpdatingList flag stops toggle messages while the list is being filled. Commit is enabled only
 * when no entry reports eFail.
 */
using DigitalTwin.SelfUI;
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    public partial class BatchGenerateMultiWelds : UserControl, IBaseForm, IMouseEvent
    {

        public event ProtectMutiThread m_protect_muti_thread;

        public BatchGenerateMultiWelds()
        {
            InitializeComponent();
            this.lvwSimilarList.lvwWelds.SelectionChanged += LvwWelds_SelectionChanged;
            this.lvwSimilarList.AllCheckedEvent += allChecked;
            this.lvwSimilarList.AllUnCheckedEvent += allUnChecked;
            this.lvwSimilarList.lvwWelds.MouseRightButtonUp += LvwWelds_MouseRightButtonUp;
            // Must follow InitializeComponent, because it reads items from the context menu that
            // the markup creates.
            InitMouseMenu();
        }

        private void InitMouseMenu()
        {
            // Menu position 0 is wired to single delete and position 1 to delete-checked;
            // reordering the menu would swap these actions.
            var item0 = this.lvwSimilarList.ctmDeleteWeld.Items.GetItemAt(0) as MenuItem;
            item0.Click += DeleteItem_Click;

            var item1 = this.lvwSimilarList.ctmDeleteWeld.Items.GetItemAt(1) as MenuItem;
            item1.Click += DeleteCheckedItems_Click;
        }

        private void DeleteCheckedItems_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("deleteSelectedWeld");
            UpdateSimilarWeldsList();
        }

        private void DeleteItem_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected (-1), nothing is deleted, but the list is still rebuilt.
            int selectIdx = this.lvwSimilarList.lvwWelds.SelectedIndex;
            if (selectIdx != -1)
                Proxy.SetCmdParam("deleteWeld", selectIdx);
            UpdateSimilarWeldsList();
        }

        private void LvwWelds_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.lvwSimilarList.lvwWelds.SelectedItem != null)
            {
                this.lvwSimilarList.ctmDeleteWeld.IsOpen = true;
            }
        }

        private void LvwWelds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also sends -1 when the selection is cleared, which happens when the list is emptied
            // during a rebuild.
            int idx = (sender as ListView).SelectedIndex;
            Proxy.SetCmdParam("showOneWeldMdl", idx);
        }

        public void InitializeParam()
        {

        }

        public void UpdateParam(string aname)
        {
            if (aname == "updateWeldList")
            {
                UpdateSimilarWeldsList();
                return;
            }
            if (aname == "baseWeldInfo")
            {
                // Fills the name box from the "weldName" property of Proxy's base weld JSON; null
                // or empty data leaves it unchanged.
                string weldinfo = Proxy.GetCmdData("baseWeldParam");
                if (weldinfo == "" || string.IsNullOrEmpty(weldinfo))
                    return;
                var jobj = JObject.Parse(weldinfo);
                this.txtWeldName.Text = jobj["weldName"].ToString();
                return;
            }
        }

        protected void UpdateSimilarWeldsList()
        {
            // Raised before clearing so that no toggle during the rebuild is sent back to Proxy as
            // a weldShowState message.
            isUpdatingList = true;

            lvwSimilarList.lvwWelds.Items.Clear();
            string params_info = Proxy.GetCmdData("similarWeldParam");
            // With no data, the list stays empty and commit is enabled.
            if (TUtilsFENRATRA.IsStringEmpty(params_info))
            {
                lvwSimilarList.lvwWelds.Items.Clear();
                btnCommit.IsEnabled = true;
                isUpdatingList = false;
                return;
            }

            JArray jarray = JArray.Parse(params_info);
            int idx = 0;
            bool isBatchValid = true;
            foreach (JObject jobj in jarray)
            {
                WeldCheckBox weldCheckBox = new WeldCheckBox();
                weldCheckBox.Content = jobj["weldName"].ToString();
                // Zero-based position in Proxy's array, e.g. the third entry gets Tag 2; later
                // messages use it as the weld index.
                weldCheckBox.Tag = idx++;
                // The integer validState is cast to FilterGenerate; a single eFail entry disables
                // commit for the whole batch.
                weldCheckBox.BatchValid = (FilterGenerate)(int)jobj["validState"];
                if (weldCheckBox.BatchValid == FilterGenerate.eFail)
                {
                    isBatchValid = false;
                }
                // The initial checked state is applied before the handlers are attached, so
                // loading it sends nothing to Proxy.
                weldCheckBox.IsChecked = (bool)jobj["selected"];
                
                weldCheckBox.Checked += itemChecked;
                weldCheckBox.Unchecked += itemUnChecked;
                this.lvwSimilarList.lvwWelds.Items.Add(weldCheckBox);
            }

            //确认按钮是否可选
            this.btnCommit.IsEnabled = isBatchValid;

            //界面加载结束，改成false
            isUpdatingList = false;
        }

        private Boolean isUpdatingList = false;
        private void itemChecked(object sender, RoutedEventArgs e)
        {
            if(isUpdatingList)
            {
                return;
            }

            JObject wps = new JObject();
            // Sends JSON such as {"idx": 2, "state": true} for the toggled box.
            wps["idx"] = (int)((CheckBox)sender).Tag;
            wps["state"] = true;
            Proxy.SetCmdParam("weldShowState", wps.ToString());
        }

        private void itemUnChecked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingList)
            {
                return;
            }

            JObject wps = new JObject();
            wps["idx"] = (int)((CheckBox)sender).Tag;
            wps["state"] = false;
            Proxy.SetCmdParam("weldShowState", wps.ToString());
        }

        private void allChecked()
        {
            // Each box that actually changes raises itemChecked, so Proxy gets one weldShowState
            // message per changed item.
            foreach (var item in this.lvwSimilarList.lvwWelds.Items)
            {
                if (item != null)
                (item as CheckBox).IsChecked = true;
            }
        }

        private void allUnChecked()
        {
            foreach (var item in this.lvwSimilarList.lvwWelds.Items)
            {
                if (item != null)
                    (item as CheckBox).IsChecked = false;
            }
        }


        private async void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            //此处需要显示一个进度条
            MainWindow.GetInstance().ShowProgressBar(true);

            m_protect_muti_thread(true);
            // Generation runs off the UI thread; the await resumes on the UI thread, so the
            // progress bar and the list rebuild run there.
            await System.Threading.Tasks.Task.Run(() =>
            {
                
                Proxy.SetCmdParam("generateSimilarWelds");
            
            });
            m_protect_muti_thread(false);

            //结束进度条
            MainWindow.GetInstance().HideProgressBar();
            UpdateSimilarWeldsList();
            
        }

        private void btnClearUnvalid_Click(object sender, RoutedEventArgs e)
        {
            int count = 0;
            for (int i = 0; i < this.lvwSimilarList.lvwWelds.Items.Count; i++)
            {
                var weldItem = this.lvwSimilarList.lvwWelds.Items[i] as WeldCheckBox;
                if (weldItem != null && weldItem.BatchValid == FilterGenerate.eFail)
                {
                    // Each earlier deletion shifts the later entries in Proxy's list down by one.
                    // For example, failures at rows 1 and 3 send deleteWeld 1 and then 2. The
                    // local list stays untouched until the rebuild below.
                    Proxy.SetCmdParam("deleteWeld", i - count);
                    count++;
                }
            }
             
            UpdateSimilarWeldsList();
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("clearList");
            UpdateSimilarWeldsList();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the auto-generate panel, no "Perform" value is set before "commit".
            Proxy.SetCmdParam("commit");
            
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().UpdateUIParam("updateWeldList");
        }

        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn == MouseButton.Left)
            {
                // Proxy answers with JSON holding "index". Assigning it to SelectedIndex raises
                // LvwWelds_SelectionChanged, which sends that index back as "showOneWeldMdl".
                string strResult = Proxy.GetCmdData("selectedIndex");
                if (TUtilsFENRATRA.IsStringEmpty(strResult))
                    return;

                JObject jObject = JObject.Parse(strResult);
                lvwSimilarList.lvwWelds.SelectedIndex = (int)jObject["index"];
                // Scrolls only when the index matched a row, so the picked weld becomes visible in
                // a long list.
                if (lvwSimilarList.lvwWelds.SelectedIndex != -1)
                {
                    WeldCheckBox weldBox = (WeldCheckBox)lvwSimilarList.lvwWelds.SelectedItem;
                    if (weldBox != null)
                    {
                        lvwSimilarList.lvwWelds.ScrollIntoView(weldBox);
                    }
                }
            }
        }


    }
}
