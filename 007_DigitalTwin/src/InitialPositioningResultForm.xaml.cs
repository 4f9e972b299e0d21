/*
 * Left-panel form shown after initial positioning. SetScores builds one radio button per result
 * returned, up to uppeLimitCount, plus a final option meaning none of them. Checking any button
 * sends its index to the proxy as "Option". The form also shows a measurement readout: a left
 * mouse click, or the clear button, fetches "GetSelectionChangeData", and UpdateParam renders the
 * distance or edge length from that JSON in the Res label. Cancel and OK remove the generated
 * buttons, send "cancel" or "commit", and return to the weld list form; OK also runs a remap when
 * needed.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace DigitalTwin
{
    /// <summary>
    /// InitialPositioningResultForm.xaml 的交互逻辑
    /// </summary>
    public partial class InitialPositioningResultForm : UserControl, IMouseEvent, IBaseForm
    {
        /// <summary>
        /// int.MinValue is the no-choice value sent with "Option", both on reset and when a
        /// button's text gives no usable index.
        /// </summary>
        private int selectedIndex = int.MinValue;
        private String[] scores = null;
        /// <summary>
        /// Caps the number of result buttons; the extra none option is added on top of this cap.
        /// </summary>
        private int uppeLimitCount = 10;
        public InitialPositioningResultForm()
        {
            InitializeComponent();
        }

        public void InitializeParam()
        {
            DisableRadioButton(); 
        }

        public void UpdateParam(string a_name)
        {
            // Expects a JSON object with a "cmd" key. "Distance" and "Length" also need a numeric
            // "value", and any other cmd leaves the label as it is.
            var obj = JObject.Parse(a_name);
            string cmd = obj["cmd"].ToString();
            if (cmd == "Distance")
            {
                double value = (double)obj["value"];
                Res.Content = "距离: " + value.ToString("F2") + " mm";
                Res.Foreground = Brushes.White;
            }
            else if (cmd == "Length")
            {
                double value = (double)obj["value"];
                Res.Content = "边线长度: " + value.ToString("F2") + " mm";
                Res.Foreground = Brushes.White;
            }
            else if (cmd == "InValid")
            {
                Res.Content = "请选择边线、顶点";
                Res.Foreground = Brushes.Gray;
            }
        }

        public void SetScores(JObject obj) {
            List<string> res = new List<string>(); 
            // Expects keys result1 to resultN, where N is obj.Count. Each value is a fraction
            // scaled to 0–100 with two decimals; for example 0.8734 becomes "87.34".
            for (int i = 0; i < obj.Count; i++)
            {
                // 展示评分,范围0~100，保留2位小数
                string score = (((double.Parse(obj["result" + (i + 1).ToString()].ToString())) * 100).ToString("f2"));
                res.Add(score);
            }

            scores = res.ToArray();
            GenerateRadioButton();
            // Each new result set starts with no choice, sent to the proxy as int.MinValue,
            // matching the last (none) option being checked by default.
            selectedIndex = int.MinValue;
            Proxyer.Proxy.SetCmdParam("Option", selectedIndex);
        }
        private void DisableRadioButton()
        {
            // Looks up the names result1 to result5 through FindName, so only elements registered
            // under those names in this control's name scope are hidden.
            for (int i = 1; i <= 5; i++)
            {
                string radioButtonName = "result" + i.ToString();
                if (this.FindName(radioButtonName) is RadioButton radioButton)
                { 
                    radioButton.Content = "";
                    radioButton.Visibility = Visibility.Collapsed;
                }
            }
        }
        private void GenerateRadioButton()
        {
            var panel = this.FindName("InitialPositioningResultsPanel") as StackPanel;
            // The panel is cleared first, so calling SetScores again replaces the buttons instead
            // of adding to them.
            panel.Children.Clear(); 
            Style style = (Style)this.FindResource("RadioButtonStyle1");
            Style StackpanelStyle = (Style)this.FindResource("StackPanelStyle1");
            // For example, 12 scores give 10 result buttons, while 3 scores give 3.
            var scoreLength = scores.Length > uppeLimitCount ? uppeLimitCount : scores.Length;
            // The loop runs one past scoreLength, so the last pass creates the none option; 12
            // scores therefore give 11 buttons in all.
            for (int i = 1; i <= scoreLength + 1; i++)
            {
                string radioName = "result" + i.ToString();
                RadioButton scoreRadioButton = new RadioButton();
                scoreRadioButton.Style = style;
                // A shared group name keeps exactly one option checked across the separate
                // StackPanels that wrap each button.
                scoreRadioButton.GroupName = "Options";
                scoreRadioButton.Name = radioName;
                scoreRadioButton.Checked += new RoutedEventHandler(RadioButton_Click);
                scoreRadioButton.Visibility = Visibility.Visible;
                if (i == scoreLength + 1)
                {
                    scoreRadioButton.IsChecked = true;
                    scoreRadioButton.Content = "   都不选择（需要重新初定位）";
                }
                else
                {
                    scoreRadioButton.IsChecked = false;
                    scoreRadioButton.Content = "   结果" + i.ToString();
                }
                StackPanel scoresPanel = new StackPanel();
                scoresPanel.Style = StackpanelStyle;
                scoresPanel.Children.Add(scoreRadioButton);

                panel.Children.Add(scoresPanel);
            }
        }

        private void RadioButton_Click(object sender,RoutedEventArgs e)
        {
            RadioButton scoreRadioButton = sender as RadioButton;
            string radioButtonContent = scoreRadioButton.Content as string;
            if (scoreRadioButton.Visibility == Visibility.Visible && radioButtonContent != null && radioButtonContent != "")
            {
                // The index is read from the text after the first five characters: three spaces
                // and a two-character label come before the number, so "   结果3" gives "3". The
                // none option's text has no number there, so parsing fails and the result is
                // int.MinValue.
                string indexText = radioButtonContent.Substring(Math.Min(5, radioButtonContent.Length));
                selectedIndex = int.TryParse(indexText, out int index) ? index : int.MinValue;
                // Any index above uppeLimitCount + 1 is treated as no choice.
                if (selectedIndex > uppeLimitCount + 1)
                {
                    selectedIndex = int.MinValue;
                }
                Proxyer.Proxy.SetCmdParam("Option", selectedIndex);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var panel = this.FindName("InitialPositioningResultsPanel") as StackPanel;
            // Removing the generated buttons here means the next SetScores starts from an empty
            // panel.
            panel.Children.Clear();
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnOK_Click(object sender, RoutedEventArgs e){
            var panel = this.FindName("InitialPositioningResultsPanel") as StackPanel;
            panel.Children.Clear();
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary();
        }

        private void btnClearMeasure_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("Clear");
            // After the proxy clears the measurement, the readout is refreshed from its current
            // selection data.
            UpdateAfterSelectionChange();
        }

        private void Measure_Checked(object sender, RoutedEventArgs e)
        {
            stPanel_measure.Visibility = Visibility.Visible;
            // Shows the measurement panel and turns the proxy's length-measure mode on with 1;
            // unchecking sends 0 and hides the panel again.
            Proxyer.Proxy.SetCmdParam("MeasureLength", 1);
        }

        private void Measure_UnChecked(object sender, RoutedEventArgs e)
        {
            stPanel_measure.Visibility = Visibility.Collapsed;
            Proxyer.Proxy.SetCmdParam("MeasureLength", 0);
        }

        private void UpdateAfterSelectionChange()
        {
            string info = Proxyer.Proxy.GetCmdData("GetSelectionChangeData");
            // An empty reply leaves the readout as it is; any other reply must be JSON that
            // UpdateParam can parse.
            if (info.Length > 0)
            {
                UpdateParam(info);
            }
        }

        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            // Only the left button refreshes the readout; other buttons are ignored.
            if (mBtn != MouseButton.Left) return;

            UpdateAfterSelectionChange();
        }
    }
}
