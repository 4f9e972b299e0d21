/*
 * Edits nozzle geometry in a window. LoadParam fills the numeric boxes from the proxy's
 * "getNozzleParam" reply, and NumTextBoxTextChanged shows a hint naming the nozzle shape implied
 * by which of the three section lengths are nonzero. BtnOK sends the geometry as "changeNozzle"
 * after asking the proxy whether it matches the current nozzle. Pipe size is shown as a diameter
 * but stored as pipe_radius, so it is doubled on load and halved on save. Window_Closing runs on
 * every close, including the one after OK, and sends "cancel" and then calls the callback given to
 * the constructor.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin
{
    /// <summary>
    /// FrmGenerateNozzle.xaml 的交互逻辑
    /// </summary>
    public partial class FrmGenerateNozzle : Window, IBaseForm
    {
        public delegate void CloseCallback();
        private CloseCallback m_close_call_back;
        public FrmGenerateNozzle(CloseCallback close_call_back)
        {
            InitializeComponent();
            LoadParam();
            // The callback is called from Window_Closing whenever the window closes.
            m_close_call_back = close_call_back;
        }

        private void NumTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Returns until these named controls are assigned, so the handler does nothing if it
            // is called before they exist.
            if(m_front_length == null || m_cone_length == null || m_back_length == null || m_tip == null)
            {
                return;
            }
            double front_pipe_length = m_front_length.Value;
            double cone_length = m_cone_length.Value;
            double back_pipe_length = m_back_length.Value;

            // 小于0.1默认该长度为0
            double eps = 1e-1;
            // Bit 4 stands for the front pipe, bit 2 for the cone and bit 1 for the back pipe;
            // each bit is cleared when that length is under 0.1. For example, front 0, cone 5,
            // back 10 gives 7 ^ 4 = 3, which selects the case-3 message.
            int mode = 7;   // 111
            if(front_pipe_length < eps)
            {
                mode ^= 4;  // 011
            }
            if(cone_length < eps)
            {
                mode ^= 2;  // 101
            }
            if(back_pipe_length < eps)
            {
                mode ^= 1;  // 110
            }

            // A pipe diameter under 0.1 replaces any shape hint with an error message, whatever
            // the lengths are.
            if(m_pipe_diameter.Value < eps)
            {
                m_tip.Content = "枪颈直径不能为0";
                return;
            }
            // All eight values of mode are covered. Cases 1 and 4 (only the back or only the front
            // section present) share the straight-nozzle message.
            switch (mode)
            {
                case 0:
                    m_tip.Content = "三段长度全为0，将不产生喷嘴。";
                    break;
                case 1:
                case 4:
                    m_tip.Content = "将生成直型喷嘴。";
                    break;
                case 3:
                    m_tip.Content = "将生成缩口喷嘴。";
                    break;
                case 7:
                    m_tip.Content = "将生成可变径喷嘴。";
                    break;
                case 2:
                    m_tip.Content = "将生成圆台状喷嘴。";
                    break;
                case 5:
                    m_tip.Content = "喷嘴将没有中间圆锥段。";
                    break;
                case 6:
                    m_tip.Content = "喷嘴将没有后方基座。";
                    break;
            }
        }

        public void InitializeParam()
        {
        }

        public void UpdateParam(string a_param)
        {
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            JObject obj = new JObject();
            JObject param = new JObject();
            param["front_diameter"] = m_front_diameter.Value;
            param["front_length"] = m_front_length.Value;
            param["cone_length"] = m_cone_length.Value;
            param["back_diameter"] = m_back_diameter.Value;
            param["back_length"] = m_back_length.Value;
            // The proxy stores the radius, so the diameter the user typed is halved here.
            param["pipe_radius"] = m_pipe_diameter.Value / 2;
            // The same 0.1 threshold as the hint applies here: with a smaller diameter nothing is
            // sent and the window stays open.
            if (m_pipe_diameter.Value < 0.1)
            {
                return;
            }

            obj["isMarkRemap"] = true;
            obj["nozzle"] = param;
            JObject checkObj = new JObject();
            checkObj["cmd"] = "checkNozzleEqual";
            checkObj["params"] = param;

            // This query sends a whole JSON command string through GetCmdData. Any reply other
            // than "true" shows a warning that the TCP must be recalibrated, but the change is
            // still sent.
            if (Proxyer.Proxy.GetCmdData(checkObj.ToString()) != "true")
            {
                MessageBox.Show("喷嘴模型发生改变，请重新标定TCP后再加工。");
            }

            // The geometry is wrapped under "nozzle", with isMarkRemap set to true.
            Proxyer.Proxy.SetCmdParam("changeNozzle", obj.ToString());
            // Close fires Window_Closing, which sends "cancel" and runs the callback before the
            // weld list is updated.
            Close();
            MainWindow.GetInstance().UpdateWeldList();
            MainWindow.GetInstance().RunRemapIfNecessary();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void LoadParam()
        {
            JToken param = JObject.Parse(Proxyer.Proxy.GetCmdData("getNozzleParam"))["nozzle"];

            // Both diameters are raised to at least 1 on load, while lengths load unchanged, so a
            // zero section stays zero.
            m_front_diameter.Value = Math.Max((double)param["front_diameter"], 1);
            m_front_length.Value = (double)param["front_length"];
            m_cone_length.Value = (double)param["cone_length"];
            m_back_diameter.Value = Math.Max((double)param["back_diameter"], 1);
            m_back_length.Value = (double)param["back_length"];
            m_pipe_diameter.Value = (double)param["pipe_radius"] * 2;

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            m_close_call_back();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            WindowTopUtil.MakeWindowTop(this);
        }
    }
}
