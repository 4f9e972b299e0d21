/*
 * Shows the result of a measurement run by the Proxy. After a left click or a clear, it pulls the
 * current selection data as JSON through GetCmdData and renders it in the Res label. UpdateParam
 * reads the "cmd" field to choose between a distance, an edge length and a gray prompt to select
 * edges or vertices, and any other cmd leaves the label unchanged. Commit sends a "commit"
 * parameter to the Proxy and returns the left panel to the weld list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DigitalTwin.OtherUI;
using Newtonsoft.Json.Linq;

namespace DigitalTwin.OtherUI
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// MeasureLength.xaml 的交互逻辑
    /// </summary>
    public partial class MeasureLength : UserControl, IBaseForm, IMouseEvent
    {
        public MeasureLength()
        {
            InitializeComponent();
        }

        public virtual void InitializeParam()
        {

        }

        public virtual void UpdateParam(String a_name)
        {
            // The "value" field is read only for Distance and Length and is shown with two
            // decimals, so 3.14159 becomes "3.14 mm".
            var rib_properties = JObject.Parse(a_name);
            string msg = rib_properties["cmd"].ToString();
            if (msg == "Distance")
            {
                double value = (System.Double)rib_properties["value"];
                Res.Content = "距离: " + value.ToString("F2") + " mm";
                Res.Foreground = Brushes.White;
            }
            else if (msg == "Length")
            {
                double value = (System.Double)rib_properties["value"];
                Res.Content = "边线长度: " + value.ToString("F2") + " mm";
                Res.Foreground = Brushes.White;
            }
            else if(msg == "InValid")
            {
                Res.Content = "请选择边线、顶点";
                Res.Foreground = Brushes.Gray;
            }
        }


        class TRibInfo
        {
            public System.Int32 Index { get; set; }
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnClearMeasure_Click(object sender, RoutedEventArgs e)
        {
            // The Proxy clears its state first, so the selection data read next reflects the
            // cleared state.
            Proxy.SetCmdParam("Clear");
            UpdateAfterSelectionChange();
        }

        private void UpdateAfterSelectionChange()
        {
            // An empty reply means there is no data, so UpdateParam is skipped and the label keeps
            // its text.
            String rib_data = Proxy.GetCmdData("GetSelectionChangeData");
            if (rib_data.Length > 0)
            {
                UpdateParam(rib_data);
            }
        }

        public virtual void MousePress(MouseButton mBtn, Int32 x, Int32 y)
        {
            // Right and middle clicks return at once; only left clicks re-read the selection.
            if (MouseButton.Left != mBtn)
            {
                return;
            }

            UpdateAfterSelectionChange();
        }
    }
}
