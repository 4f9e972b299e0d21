/*
 * Drives a two-stage, three-point calibration of a middle park and then a left park, each entered
 * in its own Cali3PtControl on its own tab. cur_park records the current stage, so points picked
 * with the left mouse button go to the matching control. The calibrate button sends that stage's
 * points and commands through Proxy. A successful result moves the form from the middle tab to the
 * left tab, and finally back to the weld list. InitializeParam returns the form to the middle
 * stage.
 */
using DigitalTwin.SelfUI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// Interaction logic for CaliMiddleParkForm.xaml
    /// </summary>
    public partial class CaliMiddleParkForm : UserControl, IBaseForm, IMouseEvent
    {
        private enum TMidPark
        {
            Middle,
            Left
        }
        /// <summary>
        /// Decides which control receives picked points. It stays Middle until the middle points
        /// are committed successfully.
        /// </summary>
        private TMidPark cur_park = TMidPark.Middle;
        public CaliMiddleParkForm()
        {
            InitializeComponent();
            tabCaliWork2.IsEnabled=false;
            Cali3PtControl1.TCPoffset = 0;
            // The two controls get different TCPoffset values, and InitializeParam restores the
            // same pair.
            Cali3PtControl2.TCPoffset = 10;
            tabCali.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike the constructor, this also re-enables the first tab and sets cur_park back to
        /// Middle, so a reused form starts again at the middle stage.
        /// </summary>
        public virtual void InitializeParam()
        {
            tabCaliWork2.IsEnabled = false;
            tabCaliWork.IsEnabled = true;
            Cali3PtControl1.TCPoffset = 0;
            Cali3PtControl2.TCPoffset = 10;
            tabCali.SelectedIndex = 0;
            cur_park = TMidPark.Middle;
        }

        public virtual void UpdateParam(string aname)
        {
            // Length tells the two payloads apart: anything over 200 characters is treated as the
            // full initial data, and shorter strings as a single point command.
            if (aname.Length > 200)
            {
                try
                {
                    JObject pnt = JObject.Parse(aname);
                    // Both "mid" and "left" must be present, otherwise neither control is changed.
                    if (!pnt.ContainsKey("mid"))
                        return;
                    if (!pnt.ContainsKey("left"))
                        return;
                    JObject midpnt = (JObject)pnt["mid"];
                    JObject leftpnt = (JObject)pnt["left"];
                    Cali3PtControl1.Set3Pt(midpnt);
                    Cali3PtControl2.Set3Pt(leftpnt);
                }
                catch { Proxyer.Proxy.AddRecordLog("靠栅初始数据错误"); }
            }
            else
            {
                ///{"cmd":"updateUpdateSelectedPnt","pnt":[0.643335; 0.359160; 0.165713]}
                JObject json_pnt_cmd = JObject.Parse(aname);
                // Commands other than this one are ignored. With the sample above and cur_park
                // Middle, the three values go to Cali3PtControl1.
                if (json_pnt_cmd["cmd"].ToString() == "updateUpdateSelectedPnt")
                {
                    JArray pnt = JArray.FromObject(json_pnt_cmd["pnt"]);
                    if (cur_park == TMidPark.Middle)
                    {
                        Cali3PtControl1.updateUpdateSelectedPnt(pnt);
                    }else if (cur_park == TMidPark.Left)
                    {
                        Cali3PtControl2.updateUpdateSelectedPnt(pnt);
                    }
                }
            }
        }

        /// <summary>
        /// Locks the middle tab and opens the left one, so later picks feed Cali3PtControl2.
        /// </summary>
        private void UpdateUIAfterCommitMid()
        {
            tabCaliWork2.IsEnabled = true;
            tabCaliWork.IsEnabled=false;
            tabCali.SelectedIndex = 1;
            cur_park = TMidPark.Left;
        }

        private void UpdateUIAfterCommitLeft()
        {
            tabCaliWork2.IsEnabled = true;
            // Resets the stage before leaving so the next picks target the middle control again.
            cur_park = TMidPark.Middle;
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCalibrate_Click(object sender, RoutedEventArgs e)
        {
            dynamic pnt = new JObject();
            // The selected tab picks the stage. The middle stage runs "calibrate" before checking
            // the result, while the left stage commits at once.
            if (tabCali.SelectedIndex == 0)
            {
                //根据当前状态组pnt数据提交：mid 或者 left
                pnt = Cali3PtControl1.Get3Pt();
                Proxyer.Proxy.SetCmdParam("SetMid3Pt", pnt.ToString());
                Proxyer.Proxy.SetCmdParam("calibrate");
                // A result of "0" leaves the user on the same tab to adjust the points and try
                // again. Any other value commits and advances.
                if (Proxyer.Proxy.GetCmdData("CaliResult") != "0")
                {
                    Proxyer.Proxy.SetCmdParam("commitmid");
                    UpdateUIAfterCommitMid();
                }
            }else if (tabCali.SelectedIndex == 1)
            {
                //根据当前状态组pnt数据提交：mid 或者 left
                pnt = Cali3PtControl2.Get3Pt();
                Proxyer.Proxy.SetCmdParam("SetLeft3Pt", pnt.ToString());
                Proxyer.Proxy.SetCmdParam("commitleft");
                if (Proxyer.Proxy.GetCmdData("CaliResult") != "0")
                {
                    UpdateUIAfterCommitLeft();
                }
            }
        }
        /// <summary>
        /// Only the left button is handled. The fetched selection goes through UpdateParam, and an
        /// empty string is ignored.
        /// </summary>
        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn != MouseButton.Left)
                return;
            string value = Proxy.GetCmdData("GetSelectedPnt");
            if (value.Length > 0)
                UpdateParam(value);
        }
    }
}
