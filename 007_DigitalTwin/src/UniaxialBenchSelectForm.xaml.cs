/*
 * Left-side panel for picking a point on a single-axis positioner while the UniaxialBenchSelectCmd
 * command is active. A left mouse press pulls the current pick from the backend as JSON with
 * hadSelect and point fields; UpdateParam shows the coordinates and enables Commit once a
 * selection exists. Commit and Cancel send confirmSelect or cancelSelect and switch back to the
 * weld list panel, and InitializeParam resets the tip and disables Commit again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// UniaxialBenchSelectForm.xaml 的交互逻辑
    /// </summary>
    public partial class UniaxialBenchSelectForm : UserControl, IBaseForm, IMouseEvent
    {
        string mNoSelectTip = "请选择变位机上一个靠近侧面的点。";
        string mSelectedTip = "已选择点：";
        
        public UniaxialBenchSelectForm()
        {
            InitializeComponent();
        }

        public void InitializeParam() {
            this.txtTip.Text = mNoSelectTip;
            // The low opacity shows Commit as unavailable until a point is picked.
            this.btnCommit.Opacity = 0.2;
            this.btnCommit.IsEnabled = false;
        }
        public void UpdateParam(string paramStr) {

            try {
                JObject jsonObj = JObject.Parse(paramStr);
                // Commit is only ever enabled here; a later reply with hadSelect false leaves it
                // as it was.
                if ((bool)jsonObj["hadSelect"]) {
                    this.btnCommit.Opacity = 1;
                    this.btnCommit.IsEnabled = true;
                    
                }
                // The point must hold at least three numbers. Any missing field or parse error
                // goes to the catch, which logs and leaves the tip text unchanged.
                JArray ptArr = JArray.FromObject(jsonObj["point"]);;
                // For example, a point of 1.5, 2 and 3 shows as (1.5, 2, 3) after the selected
                // label, formatted in the current culture.
                this.txtTip.Text = mSelectedTip + string.Format("({0}, {1}, {2})", (Double)ptArr[0], (Double)ptArr[1], (Double)ptArr[2]);
            } catch {
                Proxy.AddRecordLog("单轴变位机选点数据错误");
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancelSelect");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }
        
        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("confirmSelect");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        public virtual void MousePress(MouseButton mBtn, int x, int y) {
            if (mBtn != MouseButton.Left) {
                return;
            }
            // Clicks are ignored unless the selection command is running, and an empty reply
            // changes nothing.
            if (MainWindow.GetInstance().IsCurCommandAlive("UniaxialBenchSelectCmd")) {
                 
                string pointStr = Proxy.GetCmdData("GetLeftWidgetParam");
                if (pointStr.Length>0){
                    UpdateParam(pointStr);
                }
            }
        }
    }
}
