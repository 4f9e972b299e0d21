/*
 * Shows the generated welds as a checkbox list for batch generation and adds an adding mode that
 * can be toggled on and off. As in the series variant, commands go to the backend through
 * Proxy.SetCmdParam, and UpdateSimilarWeldsList rebuilds the rows from the JSON in
 * "similarWeldParam", with each row's Tag holding its position. The isAddingWeld flag is switched
 * by the add button and cleared by generation or by an "updateAddWeldBtn" notification. It decides
 * whether a left click in the view only syncs the selection or rebuilds the whole list.
 * UpdateParam is public and is also called internally, so the selection sync has a single path.
 */
using DigitalTwin.SelfUI;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// BatchGenerateSingleWelds.xaml 的交互逻辑
    /// </summary>
    public partial class BatchGenerateSingleWelds : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// Set during a rebuild so the check handlers return without sending weldShowState.
        /// </summary>
        private bool isUpdatingList = false;

        /// <summary>
        /// True while adding mode is on; it controls MousePress and the add button's label.
        /// </summary>
        private bool isAddingWeld = false;

        /// <summary>
        /// Raised with true before and false after the generation command runs off the UI thread.
        /// </summary>
        public event ProtectMutiThread m_protect_muti_thread;

        public BatchGenerateSingleWelds()
        {
            InitializeComponent();

            lvwSimilarList.lvwWelds.SelectionChanged += LvwWelds_SelectionChanged;
            lvwSimilarList.AllCheckedEvent += allChecked;
            lvwSimilarList.AllUnCheckedEvent += allUnChecked;

            lvwSimilarList.lvwWelds.MouseRightButtonUp += LvwWelds_MouseRightButtonUp;
            InitMouseMenu();
        }
        private void InitMouseMenu()
        {
            // The handlers depend on menu order: entry 0 deletes the selected row and entry 1
            // deletes the checked rows.
            MenuItem deleteItemMenu = lvwSimilarList.ctmDeleteWeld.Items.GetItemAt(0) as MenuItem;
            MenuItem deleteCheckedMenu = lvwSimilarList.ctmDeleteWeld.Items.GetItemAt(1) as MenuItem;
            deleteItemMenu.Click += DeleteItem_Click;
            deleteCheckedMenu.Click += DeleteCheckedItems_Click;
        }

        private void DeleteCheckedItems_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("deleteSelectedWeld");
            UpdateSimilarWeldsList();
        }

        private void DeleteItem_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected (-1), nothing is deleted, but the list is refreshed anyway.
            int index = lvwSimilarList.lvwWelds.SelectedIndex;
            if (index != -1)
            {
                Proxy.SetCmdParam("deleteWeld", index);
            }
            UpdateSimilarWeldsList();
        }

        private void LvwWelds_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (lvwSimilarList.lvwWelds.SelectedItem != null)
            {
                lvwSimilarList.ctmDeleteWeld.IsOpen = true;
            }
        }

        private void LvwWelds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection forwards -1 unchanged.
            int index = (sender as ListView).SelectedIndex;
            Proxy.SetCmdParam("showOneWeldMdl", index);
        }

        void IBaseForm.InitializeParam()
        {
        }

        protected virtual void UpdateSimilarWeldsList()
        {
            isUpdatingList = true;
            lvwSimilarList.lvwWelds.Items.Clear();
            string args = Proxy.GetCmdData("similarWeldParam");
            // Empty backend data leaves the list empty and enables Commit.
            if(TUtilsFENRATRA.IsStringEmpty(args))
            {
                lvwSimilarList.lvwWelds.Items.Clear();
                btnCommit.IsEnabled = true;
                isUpdatingList = false;
                return;
            }
            JArray arrayWeldList = JArray.Parse(args);
            int selectedCount = 0;
            bool AllValid = true;
            foreach (JObject jWeld in arrayWeldList)
            {
                WeldCheckBox weld = new WeldCheckBox();
                weld.Content = jWeld["weldName"].ToString();
                // Row positions 0, 1, 2 ... become the idx values used by the check handlers.
                weld.Tag = selectedCount++;
                weld.BatchValid = (FilterGenerate)(int)jWeld["validState"];
                if (weld.BatchValid == FilterGenerate.eFail)
                {
                    AllValid = false;
                }
                // The check state is set before the handlers are attached, so loading it triggers
                // no commands.
                weld.IsChecked = (bool)jWeld["selected"];
                weld.Checked += itemChecked;
                weld.Unchecked += itemUnChecked;
                lvwSimilarList.lvwWelds.Items.Add(weld);
            }
            // A single eFail entry is enough to disable Commit.
            btnCommit.IsEnabled = AllValid;
            isUpdatingList = false;
        }

        private void allChecked()
        {
            // Each row that changes to checked raises Checked, so one weldShowState command is
            // sent per changed row.
            foreach (var weldItem in lvwSimilarList.lvwWelds.Items)
            {
                if (weldItem != null)
                {
                    (weldItem as CheckBox).IsChecked = true;
                }
            }
        }

        private void allUnChecked()
        {
            foreach (var weldItem in lvwSimilarList.lvwWelds.Items)
            {
                if (weldItem != null)
                {
                    (weldItem as CheckBox).IsChecked = false;
                }
            }
        }

        private void itemChecked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingList)
            {
                return;
            }
            CheckBox resCheck = sender as CheckBox;
            JObject item = new JObject();
            // For the row at position 0 the payload is {"idx": 0, "state": true}.
            item["idx"] = (int)resCheck.Tag;
            item["state"] = true;
            Proxy.SetCmdParam("weldShowState", item.ToString());
        }

        private void itemUnChecked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingList)
            {
                return;
            }
            CheckBox resCheck = sender as CheckBox;
            JObject item = new JObject();
            item["idx"] = (int)resCheck.Tag;
            item["state"] = false;
            Proxy.SetCmdParam("weldShowState", item.ToString());
        }

        /// <summary>
        /// Handles "updateSimilarWeldList", "baseWeldInfo", "selectedWeld" and "updateAddWeldBtn";
        /// any other name does nothing.
        /// </summary>
        public void UpdateParam(string aname)
        {
            if (aname == "updateSimilarWeldList")
            {
                UpdateSimilarWeldsList();
                return;
            }
            else if (aname == "baseWeldInfo")
            {
                string baseWeldInfo = Proxy.GetCmdData("baseWeldParam");
                // Without base weld data, txtWeldName keeps its text.
                if (baseWeldInfo == "" || string.IsNullOrEmpty(baseWeldInfo))
                {
                    return;
                }
                JObject baseWeed = JObject.Parse(baseWeldInfo);
                txtWeldName.Text = baseWeed["weldName"].ToString();
                return;
            }
            else if (aname == "selectedWeld")
            {
                string jobj = Proxy.GetCmdData("selectedIndex");
                if (TUtilsFENRATRA.IsStringEmpty(jobj))
                {
                    return;
                }
                JObject msg = JObject.Parse(jobj);
                // Selecting the backend's index raises SelectionChanged, which sends
                // showOneWeldMdl with the same index; the row is then scrolled into view.
                lvwSimilarList.lvwWelds.SelectedIndex = (int)msg["index"];
                if (lvwSimilarList.lvwWelds.SelectedIndex != -1)
                {
                    WeldCheckBox selectedItem = (WeldCheckBox)lvwSimilarList.lvwWelds.SelectedItem;
                    if (selectedItem != null)
                    {
                        lvwSimilarList.lvwWelds.ScrollIntoView(selectedItem);
                        return;
                    }
                }
            }
            else if(aname == "updateAddWeldBtn")
            {
                // Leaves adding mode from the backend side, resetting the flag and the label
                // without sending cancelAdding.
                isAddingWeld = false;
                btnAddWeld.Content = "添加焊缝";
            }
        }

        private async void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.GetInstance().ShowProgressBar(true);
            m_protect_muti_thread(true);
            // The command runs on a worker thread; the code after the await continues on the UI
            // thread.
            await Task.Run(new System.Action(() =>
            {
                Proxy.SetCmdParam("geneSimialrWeld");
            }));
            m_protect_muti_thread(false);
            MainWindow.GetInstance().HideProgressBar();
            // Generation also ends adding mode and restores the add label, without sending
            // cancelAdding.
            isAddingWeld = false;
            btnAddWeld.Content = "添加焊缝";
            UpdateSimilarWeldsList();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("commit");
            // Unlike Cancel, Commit also tells the main window to refresh its weld list.
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().UpdateUIParam("updateWeldList");
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("clearList");
            UpdateSimilarWeldsList();
        }

        private void btnClearUnvalid_Click(object sender, RoutedEventArgs e)
        {
            JArray arrayWeldList = new JArray();
            int deleteCount = 0;
            // Because the control list is rebuilt only afterwards, each index is reduced by the
            // number of earlier deletions; failing rows at 0 and 2 send 0 and then 1.
            for (int i = 0; i < lvwSimilarList.lvwWelds.Items.Count; i++)
            {
                WeldCheckBox item = lvwSimilarList.lvwWelds.Items[i] as WeldCheckBox;
                if (item != null)
                {
                    if (item.BatchValid == FilterGenerate.eFail)
                    {
                        Proxy.SetCmdParam("deleteWeld", i-deleteCount);
                        deleteCount++;
                    }
                }
            }
            UpdateSimilarWeldsList();
        }

        private void btnAddWeld_Click(object sender, RoutedEventArgs e)
        {
            // Entering adding mode sends addingWeld, syncs the selection from the backend and
            // shows the cancel label; leaving it sends cancelAdding and restores the add label.
            isAddingWeld = !isAddingWeld;
            if (isAddingWeld)
            {
                Proxy.SetCmdParam("addingWeld");
                UpdateParam("selectedWeld");
                btnAddWeld.Content = "取消添加"; 
            }
            else
            {
                Proxy.SetCmdParam("cancelAdding");
                btnAddWeld.Content = "添加焊缝";
            }
        }

        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn != MouseButton.Left)
            {
                return;
            }
            // Outside adding mode a left click only syncs the selection; inside it, the list is
            // rebuilt from the backend instead.
            if (!isAddingWeld)
            {
                UpdateParam("selectedWeld");
                return;
            }
            UpdateSimilarWeldsList();
        }
    }
}
