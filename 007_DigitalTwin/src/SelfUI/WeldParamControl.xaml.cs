/*
 * Reads weld settings from a combo box and text boxes and packs them into a JSON object for the
 * caller. It also reports a request to swap a weld's start and end direction through an event. The
 * manual-parameter check box shows or hides an extra group of fields. GetWeldParams reads that
 * group's visibility to decide whether the pitch, rotation and push values go into the result.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin.SelfUI
{
    /// <summary>
    /// WeldParamControl.xaml 的交互逻辑
    /// </summary>

    public class ReverseEventArgs : EventArgs
    {
        public bool isReverse { get; set; }
    }
    public partial class WeldParamControl : UserControl
    {
        // 焊缝起始终止点方向调整 事件源
        public event EventHandler<ReverseEventArgs> WeldReverseHandler;

        public NumberFormatInfo NbProvider;

        public WeldParamControl()
        {
            InitializeComponent();
            // Custom format so numbers parse with a dot decimal separator and a comma group
            // separator, whatever the machine culture; "1.5" reads as 1.5.
            NbProvider = new NumberFormatInfo();
            NbProvider.NumberDecimalSeparator = ".";
            NbProvider.NumberGroupSeparator = ",";
            
        }

        /// <summary>
        /// 获取焊缝参数json对象
        /// </summary>
        /// <returns>[Json]</returns>
        public JObject GetWeldParams()
        {
            dynamic retJson = new JObject();
            // SelectedIndex is -1 when no item is chosen, and that value is stored as it is.
            retJson.weldPose = Convert.ToInt32(this.combWeldPos.SelectedIndex);
            retJson.weldWireLen = Convert.ToDouble(this.edtWeldWireLen.Text, NbProvider);
            retJson.distToStart = Convert.ToDouble(this.edtDistToStart.Text, NbProvider);
            retJson.distToEnd = Convert.ToDouble(this.edtDistToEnd.Text, NbProvider);
            retJson.pushAngle = Convert.ToDouble(this.edtPushOpt.Text, NbProvider);
            // Visibility, which manualParam_Click sets, is the only source of the manualWeldParam
            // flag. When the group is collapsed, the four manual fields are left out of the JSON
            // entirely.
            if (this.manWeldParams.Visibility == Visibility.Collapsed)
            {
                retJson.manualWeldParam = false;
            }
            else
            {
                retJson.manualWeldParam = true;
                retJson.pitchAngle = Convert.ToDouble(this.edtPitchAngle.Text, NbProvider);
                retJson.selfRotate = Convert.ToDouble(this.edtSelfRotate.Text, NbProvider);
                retJson.startPush = Convert.ToDouble(this.edtcEnterpush.Text, NbProvider);
                retJson.endPush = Convert.ToDouble(this.edtcLeavePush.Text, NbProvider);
            }
            return retJson;
        }


        private void btnReverse_Click(object sender, RoutedEventArgs e)
        {
            // Each click sends isReverse = true, so subscribers never get a false value from this
            // control.
            WeldReverseHandler?.Invoke(this, new ReverseEventArgs { isReverse = true});  // 方向调整

        }

        private void manualParam_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so a null (indeterminate) state goes to the else
            // branch and hides the group.
            if((sender as CheckBox).IsChecked == true)
            {
                this.manWeldParams.Visibility = Visibility.Visible;
            }
            else
            {
                this.manWeldParams.Visibility = Visibility.Collapsed;
            }
          
        }
    }
}
