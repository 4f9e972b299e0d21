/*
 * Collects rib plates for batch weld generation. While the "BatchGenerateRibbedPlateWelds" command
 * is alive, each left click reads JSON from the Proxy, and UpdateParam adds or removes a numbered
 * row in RibList. Rows are numbered from the counter cur_name, which returns to 1 only when the
 * list empties: adding three rows, deleting the second and adding again shows 1, 3, 4. Commit runs
 * the Proxy's "Figure" step on a worker task with a progress bar and m_protect_muti_thread calls
 * around it, then commits and returns to the weld list.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DigitalTwin.OtherUI;
using Newtonsoft.Json.Linq;


namespace DigitalTwin.OtherUI
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// SelectRibPlate.xaml 的交互逻辑
    /// </summary>
    public partial class SelectRibPlate : UserControl, IBaseForm, IMouseEvent
    {
        public SelectRibPlate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with true before the background "Figure" call and with false after it.
        /// </summary>
        public event ProtectMutiThread m_protect_muti_thread;

        /// <summary>
        /// Number for the next added row; it is reset to 1 by InitializeParam, by a clear, and by
        /// any removal that empties the list.
        /// </summary>
        int cur_name = 1;

        public virtual void InitializeParam()
        {
            RibList.Items.Clear();
            cur_name = 1;
        }

        public virtual void UpdateParam(String aname)
        {
            
            var rib_properties = JObject.Parse(aname);

            string msg = rib_properties["cmd"].ToString();
            // Compare returns 0 only for equal strings, so cmd must match exactly.
            if (string.Compare(msg, "AddItem") == 0)
            {                
                this.RibList.Items.Add(new TRibInfo { Index = cur_name });
                cur_name = cur_name + 1;
            }
            else if(string.Compare(msg, "DeleteItem") == 0)
            {
                // A DeleteItem message without "idx" is ignored.
                if(!rib_properties.ContainsKey("idx"))
                {
                    return;
                }
                int select_index = (System.Int32)rib_properties["idx"];
                // idx is a position in RibList, not the displayed row number.
                this.RibList.Items.RemoveAt(select_index);
                if(RibList.Items.Count == 0)
                {
                    cur_name = 1;
                }
            }
        }

        class TRibInfo
        {
            public System.Int32 Index { get; set; }
        }

        private async void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            // Committing an empty list is handled as a cancel.
            if (RibList.Items.Count == 0)
            {
                Proxy.SetCmdParam("cancel");
                MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            }
            else
            {
                MainWindow.GetInstance().ShowProgressBar(true);
                m_protect_muti_thread(true);
                // The Figure call runs on the thread pool so the UI thread can keep drawing the
                // progress bar; commit and the UI updates run after it completes, back on the UI
                // context.
                await Task.Run(() => {
                    Proxy.SetCmdParam("Figure");
                });
                m_protect_muti_thread(false);

                Proxy.SetCmdParam("commit");
                MainWindow.GetInstance().HideProgressBar();
                MainWindow.GetInstance().SetCurLeftForm("weldListForm");
                MainWindow.GetInstance().UpdateWeldList();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnClearRib_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("ClearRib");
            RibList.Items.Clear();
            cur_name = 1;
        }

        private void btnDeleteRib_Click(object sender, RoutedEventArgs e)
        {
            if (RibList.SelectedIndex < 0)
            {
                return;
            }
            // The Proxy is sent the index before the row is removed, while SelectedIndex still
            // names that row.
            Proxy.SetCmdParam("DeleteItem", RibList.SelectedIndex);
            this.RibList.Items.RemoveAt(RibList.SelectedIndex);
            if (RibList.Items.Count == 0)
            {
                cur_name = 1;
            }
        }

        private void listViewWeldList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sends the selected position, which is -1 when nothing is selected.
            Proxy.SetCmdParam("ShowRib", RibList.SelectedIndex);
        }

        public virtual void MousePress(MouseButton mBtn, Int32 x, Int32 y)
        {
            if (MouseButton.Left != mBtn)
            {
                return;
            }

            // Clicks outside this command leave the list unchanged, and an empty reply is skipped
            // as well.
            if (MainWindow.GetInstance().IsCurCommandAlive("BatchGenerateRibbedPlateWelds"))
            {
                String rib_data = Proxy.GetCmdData("GetMouseSelectionData");
                if (rib_data.Length > 0)
                {
                    UpdateParam(rib_data);
                }
            }            

        }
    }
}
