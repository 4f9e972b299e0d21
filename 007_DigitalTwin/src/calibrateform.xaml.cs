/*
 * Drives a calibration panel that pairs three points picked on a model with three measured
 * tool-centre-point (TCP) positions, or with axis points, and sends them to a backend through
 * Proxyer.Proxy. The panel runs in one of two modes, chosen in InitializeParam by whichever
 * command is alive: "calibrateWorkpiece" or "calibrateWorkbench". Data comes in through
 * UpdateParam: named refresh requests, or JSON messages that MousePress fetches after a left
 * click. Data goes out as SetCmdParam calls when points are picked, TCPs copied or a calibration
 * run. The selection score stored by UpdateSelectPntScore in select_good decides how
 * UpdateResPntScore later grades a finished calibration.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows.Media;

namespace DigitalTwin
{
    /// <summary>
    /// CalibrateForm.xaml 的交互逻辑
    /// </summary>
    public partial class CalibrateForm : UserControl,IBaseForm,IMouseEvent
    {
        public void CallBackTCP(IntPtr arr, int size)
        {
        }
        /// <summary>
        /// Tolerance that widens the size bounds in btnChangeSquareSize_Click, so a value a few
        /// hundred-thousandths beyond minSize or maxSize is still accepted.
        /// </summary>
        private double gap = 0.00001;
        /// <summary>
        /// Bounds for the square length and width, checked with gap on user input and without gap
        /// on values read back from the backend.
        /// </summary>
        private double minSize = 100;
        private double maxSize = 100000;
        /// <summary>
        /// Last picked model point (sim) and last TCP reading (real). These are shared scratch
        /// fields: UpdateParam and UpdateTcp write them, and updateSelectPt and the copy handlers
        /// read them.
        /// </summary>
        private double simPtX, simPtY, simPtZ, realPtX, realPtY, realPtZ;
        /// <summary>
        /// Backgrounds for the selection and result grade areas: the neutral start state, a medium
        /// score, a failure and a good score.
        /// </summary>
        private Brush init_brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#434346"));
        private Brush common_brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#564127"));
        private Brush invalid_brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#563235"));
        private Brush good_brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#245226"));
        /// <summary>
        /// Set only by UpdateSelectPntScore, and true only after a selection score of 3.
        /// UpdateResPntScore reads it, so a calibration is graded good only if the point selection
        /// was also good.
        /// </summary>
        private bool select_good = false;
        public CalibrateForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Checks the first point row, which through rbtnPt1_Checked enables only the first
        /// copy-TCP button. It then builds the UI for whichever calibration command is active,
        /// workpiece first. If neither is active, only the radio button changes.
        /// </summary>
        public virtual void InitializeParam()
        {
            rbtnPt1.IsChecked = true;
            if (MainWindow.GetInstance().IsCurCommandAlive("calibrateWorkpiece"))
            {
                UpdateUIAfterCommandLaunched();
            }
            else if (MainWindow.GetInstance().IsCurCommandAlive("calibrateWorkbench"))
            {
                UpdateUIAfterCaliBenchCommadLauched();
            }
        }
        /// <summary>
        /// Dispatches on aname. Three names pull data from the backend; any other string is parsed
        /// as a JSON object whose "cmd" field picks the action. A non-JSON string, or one with no
        /// "cmd", makes the parse or the lookup throw.
        /// </summary>
        public virtual void UpdateParam(String aname)
        {
            if (aname == "updateWorkList")
            {
                // The backend returns a flat array of nine numbers, x,y,z for points 1 to 3. Each
                // value goes into both the model and the real field of its point, so the two
                // columns start out equal.
                string str = Proxyer.Proxy.GetCmdData(aname);
                if (str == null || str == "" || TUtilsFENRATRA.IsStringEmpty(str))
                    return;
                var obj = JArray.Parse(str);
                ntxtSimX1.Value = ntxtRealX1.Value = (double)obj[0];
                ntxtSimY1.Value = ntxtRealY1.Value = (double)obj[1];
                ntxtSimZ1.Value = ntxtRealZ1.Value = (double)obj[2];
                ntxtSimX2.Value = ntxtRealX2.Value = (double)obj[3];
                ntxtSimY2.Value = ntxtRealY2.Value = (double)obj[4];
                ntxtSimZ2.Value = ntxtRealZ2.Value = (double)obj[5];
                ntxtSimX3.Value = ntxtRealX3.Value = (double)obj[6];
                ntxtSimY3.Value = ntxtRealY3.Value = (double)obj[7];
                ntxtSimZ3.Value = ntxtRealZ3.Value = (double)obj[8];
            }
            else if (aname == "updateBenchList")
            {
                // Same nine-number layout and double assignment as the workpiece branch, but read
                // under the "updateBenchList" key.
                string str = Proxyer.Proxy.GetCmdData(aname);
                if (str == null || str == "" || TUtilsFENRATRA.IsStringEmpty(str))
                    return;
                var obj = JArray.Parse(str);
                ntxtSimX1.Value = ntxtRealX1.Value = (double)obj[0];
                ntxtSimY1.Value = ntxtRealY1.Value = (double)obj[1];
                ntxtSimZ1.Value = ntxtRealZ1.Value = (double)obj[2];
                ntxtSimX2.Value = ntxtRealX2.Value = (double)obj[3];
                ntxtSimY2.Value = ntxtRealY2.Value = (double)obj[4];
                ntxtSimZ2.Value = ntxtRealZ2.Value = (double)obj[5];
                ntxtSimX3.Value = ntxtRealX3.Value = (double)obj[6];
                ntxtSimY3.Value = ntxtRealY3.Value = (double)obj[7];
                ntxtSimZ3.Value = ntxtRealZ3.Value = (double)obj[8];
            }
            else if ("updateSqualSize" == aname)
            {
                string str = Proxyer.Proxy.GetCmdData(aname);
                // Unlike the list branches, a blank-but-nonempty string is not filtered here and
                // would reach JObject.Parse.
                if (str == null || str == "")
                {
                    return;
                }
                var obj = JObject.Parse(str);
                // The stored size is shown only when both sides lie within [minSize, maxSize]
                // inclusive, with no gap tolerance. For example, length 50 leaves both text boxes
                // unchanged.
                if ((double)obj["length"] >= minSize && (double)obj["width"] >= minSize && (double)obj["length"] <= maxSize
                    && (double)obj["width"] <= maxSize)
                {
                    ntxtSquareLength.Text = obj["length"].ToString();
                    ntxtSquareWidth.Text = obj["width"].ToString();
                }
            }
            else
            {
                JObject obj = JObject.Parse(aname);
                var cmd = obj["cmd"].ToString();
                if (cmd == "updateUpdateTcpPnt")
                {
                    // Only stores the TCP coordinates in the real fields; no text box is updated
                    // here.
                    var arr = JArray.FromObject(obj["pnt"]);
                    realPtX = (double)arr[0];
                    realPtY = (double)arr[1];
                    realPtZ = (double)arr[2];
                }
                else if (cmd == "updateUpdateSelectedPnt")
                {
                    // Stores the picked model point, then updateSelectPt writes it into the row
                    // whose radio button is checked.
                    var arr = JArray.FromObject(obj["pnt"]);
                    simPtX = (double)arr[0];
                    simPtY = (double)arr[1];
                    simPtZ = (double)arr[2];
                    updateSelectPt();
                }
                else if(cmd == "updateAllPnts")
                {
                    // Refreshes only the model-point column from a nine-number "pnts" array; the
                    // real column is left as is.
                    var arr = JArray.FromObject(obj["pnts"]);
                    ntxtSimX1.Value = (double)arr[0];
                    ntxtSimY1.Value = (double)arr[1];
                    ntxtSimZ1.Value = (double)arr[2];
                    ntxtSimX2.Value = (double)arr[3];
                    ntxtSimY2.Value = (double)arr[4];
                    ntxtSimZ2.Value = (double)arr[5];
                    ntxtSimX3.Value = (double)arr[6];
                    ntxtSimY3.Value = (double)arr[7];
                    ntxtSimZ3.Value = (double)arr[8];
                }
            }
        }
        /// <summary>
        /// Copies the last picked model point into the row whose radio button is checked, and
        /// reports it as "selectPt" with x, y, z and idx 1 to 3. If no radio button is checked,
        /// nothing is shown or sent.
        /// </summary>
        public void updateSelectPt()
        {
            dynamic obj = new JObject();
            obj.x = simPtX;
            obj.y = simPtY;
            obj.z = simPtZ;
            if (rbtnPt1.IsChecked == true)
            {
                ntxtSimX1.Value = simPtX;
                ntxtSimY1.Value = simPtY;
                ntxtSimZ1.Value = simPtZ;
                obj.idx = 1;
                Proxyer.Proxy.SetCmdParam("selectPt", obj.ToString());
            }
            else if (rbtnPt2.IsChecked == true) {
                ntxtSimX2.Value = simPtX;
                ntxtSimY2.Value = simPtY;
                ntxtSimZ2.Value = simPtZ;
                obj.idx = 2;
                Proxyer.Proxy.SetCmdParam("selectPt", obj.ToString());
            }
            else if (rbtnPt3.IsChecked == true) {
                ntxtSimX3.Value = simPtX;
                ntxtSimY3.Value = simPtY;
                ntxtSimZ3.Value = simPtZ;
                obj.idx = 3;
                Proxyer.Proxy.SetCmdParam("selectPt", obj.ToString());
            }
        }
        /// <summary>
        /// Validates the requested square size, asks for confirmation and sends "SetSquareSize"
        /// only on Yes. An out-of-range value logs "Error Size" at level 4 and returns before the
        /// dialog appears.
        /// </summary>
        private void btnChangeSquareSize_Click(object sender, RoutedEventArgs e)
        {
            dynamic obj = new JObject();
            double l = (double)ntxtSquareLength.Value;
            double w = (double)ntxtSquareWidth.Value;
            // With minSize 100 and gap 0.00001, l = 99.999995 passes because it is above 99.99999,
            // while l = 99.9 fails.
            if (l < minSize - gap || l > maxSize + gap || w < minSize - gap || w > maxSize + gap)
            {
                Proxyer.Proxy.AddLog("Error Size", 4);
                return;
            }
            // The dialog defaults to No, so dismissing it without choosing sends nothing.
            var res = MessageBox.Show("此操作会清空特征点", "提示",
                MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.No,
                MessageBoxOptions.ServiceNotification);
            if (res == MessageBoxResult.Yes)
            {
                obj.length = l;
                obj.width = w;
                Proxyer.Proxy.SetCmdParam("SetSquareSize", obj.ToString());
            }
            
        }
        /// <summary>
        /// Asks the backend for the TCP stored under idx and puts its "pnt" x,y,z into realPt. An
        /// empty reply leaves realPt unchanged, so callers then show whatever TCP was read before.
        /// </summary>
        private void UpdateTcp(int idx)
        {
            string str = Proxyer.Proxy.GetCmdData("GetTCP", idx);
            if (str.Length > 0)
            {
                var obj = JObject.Parse(str);
                var arr = JArray.FromObject(obj["pnt"]);
                realPtX = (double)arr[0];
                realPtY = (double)arr[1];
                realPtZ = (double)arr[2];
            }
        }
        /// <summary>
        /// Tells the backend to capture the TCP for point 1, reads it back into the real-point row
        /// 1 fields, then advances to row 2. Checking rbtnPt2 fires its Checked handler, which
        /// enables only the second copy button, so the three points are captured in order.
        /// </summary>
        public void RunbtnCopyTCP1()
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 1);
            UpdateTcp(1);
            ntxtRealX1.Value = realPtX;
            ntxtRealY1.Value = realPtY;
            ntxtRealZ1.Value = realPtZ;
            rbtnPt2.IsChecked = true;
        }
        private void btnCopyTCP1_Click(object sender, RoutedEventArgs e)
        {
            RunbtnCopyTCP1();
        }
        /// <summary>
        /// Same as RunbtnCopyTCP1 for row 2, advancing to row 3.
        /// </summary>
        public void RunbtnCopyTCP2()
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 2);
            UpdateTcp(2);
            ntxtRealX2.Value = realPtX;
            ntxtRealY2.Value = realPtY;
            ntxtRealZ2.Value = realPtZ;
            rbtnPt3.IsChecked = true;
        }
        private void btnCopyTCP2_Click(object sender, RoutedEventArgs e)
        {
            RunbtnCopyTCP2();
        }
        /// <summary>
        /// Same capture for row 3, but does not change the radio selection because there is no next
        /// row.
        /// </summary>
        public void RunbtnCopyTCP3()
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 3);
            UpdateTcp(3);
            ntxtRealX3.Value = realPtX;
            ntxtRealY3.Value = realPtY;
            ntxtRealZ3.Value = realPtZ;
        }
        private void btnCopyTCP3_Click(object sender, RoutedEventArgs e)
        {
            RunbtnCopyTCP3();
        }
        /// <summary>
        /// Axis captures use their own indices: 11 to 13 for the Y-axis rows and 21 to 23 for the
        /// Z-axis rows. The same index goes both to "copyTCP" and to the read in UpdateTcp.
        /// </summary>
        private void btnCopyAxisYTCP1_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 11);
            UpdateTcp(11);
            ntxtAxisYX1.Value = realPtX;
            ntxtAxisYY1.Value = realPtY;
            ntxtAxisYZ1.Value = realPtZ;
        }
        private void btnCopyAxisYTCP2_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 12);
            UpdateTcp(12);
            ntxtAxisYX2.Value = realPtX;
            ntxtAxisYY2.Value = realPtY;
            ntxtAxisYZ2.Value = realPtZ;
        }
        private void btnCopyAxisYTCP3_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 13);
            UpdateTcp(13);
            ntxtAxisYX3.Value = realPtX;
            ntxtAxisYY3.Value = realPtY;
            ntxtAxisYZ3.Value = realPtZ;
        }
        private void btnCopyAxisZTCP1_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 21);
            UpdateTcp(21);
            ntxtAxisZX1.Value = realPtX;
            ntxtAxisZY1.Value = realPtY;
            ntxtAxisZZ1.Value = realPtZ;
        }
        private void btnCopyAxisZTCP2_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 22);
            UpdateTcp(22);
            ntxtAxisZX2.Value = realPtX;
            ntxtAxisZY2.Value = realPtY;
            ntxtAxisZZ2.Value = realPtZ;
        }
        private void btnCopyAxisZTCP3_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("copyTCP", 23);
            UpdateTcp(23);
            ntxtAxisZX3.Value = realPtX;
            ntxtAxisZY3.Value = realPtY;
            ntxtAxisZZ3.Value = realPtZ;
        }
        /// <summary>
        /// The three Checked handlers keep exactly one work-point copy button enabled, matching the
        /// checked row.
        /// </summary>
        private void rbtnPt1_Checked(object sender, RoutedEventArgs e)
        {
            btnCopyTCP1.IsEnabled = true;
            btnCopyTCP2.IsEnabled = false;
            btnCopyTCP3.IsEnabled = false;
        }
        private void rbtnPt2_Checked(object sender, RoutedEventArgs e)
        {
            btnCopyTCP1.IsEnabled = false;
            btnCopyTCP2.IsEnabled = true;
            btnCopyTCP3.IsEnabled = false;
        }
        private void rbtnPt3_Checked(object sender, RoutedEventArgs e)
        {
            btnCopyTCP1.IsEnabled = false;
            btnCopyTCP2.IsEnabled = false;
            btnCopyTCP3.IsEnabled = true;
        }
        /// <summary>
        /// Sends the point set of the visible tab, then triggers "calibrate". Tab 0 sends three
        /// model points and three work points as "set3Pts". Tab 1 sends three Y-axis or three
        /// Z-axis points, depending on the inner tab. The parameters must reach the backend before
        /// "calibrate" is sent.
        /// </summary>
        private void btnCalibrate_Click(object sender, RoutedEventArgs e)
        {
            dynamic obj = new JObject();
            // Each point is packed as a [x, y, z] JSON array under simPt1..3 and workPt1..3. The
            // (double) casts assume every box holds a value.
            if (tabCali.SelectedIndex == 0)
            {
                //simpt
                var pt1 = new List<double> { (double)ntxtSimX1.Value, (double)ntxtSimY1.Value, (double)ntxtSimZ1.Value };
                var pt2 = new List<double> { (double)ntxtSimX2.Value, (double)ntxtSimY2.Value, (double)ntxtSimZ2.Value };
                var pt3 = new List<double> { (double)ntxtSimX3.Value, (double)ntxtSimY3.Value, (double)ntxtSimZ3.Value };
                obj.simPt1 = new JArray(pt1);
                obj.simPt2 = new JArray(pt2);
                obj.simPt3 = new JArray(pt3);
                //realpt
                var pt4 = new List<double> { (double)ntxtRealX1.Value, (double)ntxtRealY1.Value, (double)ntxtRealZ1.Value };
                var pt5 = new List<double> { (double)ntxtRealX2.Value, (double)ntxtRealY2.Value, (double)ntxtRealZ2.Value };
                var pt6 = new List<double> { (double)ntxtRealX3.Value, (double)ntxtRealY3.Value, (double)ntxtRealZ3.Value };
                obj.workPt1 = new JArray(pt4);
                obj.workPt2 = new JArray(pt5);
                obj.workPt3 = new JArray(pt6);
                Proxyer.Proxy.SetCmdParam("set3Pts", obj.ToString());
            }else if (tabCali.SelectedIndex == 1)
            {
                // If neither inner tab index is 0 or 1, no axis data is sent, but "calibrate" is
                // still issued below.
                if (tabAxis.SelectedIndex == 0)
                {
                    //Y axis
                    var pt7 = new List<double> { (double)ntxtAxisYX1.Value, (double)ntxtAxisYY1.Value, (double)ntxtAxisYZ1.Value };
                    var pt8 = new List<double> { (double)ntxtAxisYX2.Value, (double)ntxtAxisYY2.Value, (double)ntxtAxisYZ2.Value };
                    var pt9 = new List<double> { (double)ntxtAxisYX3.Value, (double)ntxtAxisYY3.Value, (double)ntxtAxisYZ3.Value };
                    obj.axisY1 = new JArray(pt7);
                    obj.axisY2 = new JArray(pt8);
                    obj.axisY3 = new JArray(pt9);
                    Proxyer.Proxy.SetCmdParam("setAxisY", obj.ToString());
                }else if (tabAxis.SelectedIndex == 1)
                {
                    var pt10 = new List<double> { (double)ntxtAxisZX1.Value, (double)ntxtAxisZY1.Value, (double)ntxtAxisZZ1.Value };
                    var pt11 = new List<double> { (double)ntxtAxisZX2.Value, (double)ntxtAxisZY2.Value, (double)ntxtAxisZZ2.Value };
                    var pt12 = new List<double> { (double)ntxtAxisZX3.Value, (double)ntxtAxisZY3.Value, (double)ntxtAxisZZ3.Value };
                    obj.axisZ1 = new JArray(pt10);
                    obj.axisZ2 = new JArray(pt11);
                    obj.axisZ3 = new JArray(pt12);
                    Proxyer.Proxy.SetCmdParam("setAxisZ", obj.ToString());
                }
            }
            // Square size changes stay disabled after a calibration; commit or cancel turns them
            // back on.
            btnChangeSquareSize.IsEnabled = false;
            Proxyer.Proxy.SetCmdParam("calibrate");
            // Reloads the model points the backend now holds, so the form shows them after
            // calibrating.
            UpdateAllPnts();
            // Only workpiece calibration fetches and shows a result score; workbench calibration
            // shows none.
            if (MainWindow.GetInstance().IsCurCommandAlive("calibrateWorkpiece"))
            {
                string res = Proxyer.Proxy.GetCmdData("GetCaliScore");
                if (res.Length > 0)
                {
                    var obj1 = JObject.Parse(res);
                    UpdateResPntScore(obj1);
                }
            }
        }
        /// <summary>
        /// Finalizes the calibration, returns the left panel to "weldListForm" and asks the main
        /// window to remap if needed, in that order.
        /// </summary>
        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            btnChangeSquareSize.IsEnabled = true;
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary(false);
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            btnChangeSquareSize.IsEnabled = true;
            // Two commands are sent, "NotNeedSaveCancel" before "cancel", then the panel goes back
            // to the weld list.
            Proxyer.Proxy.SetCmdParam("NotNeedSaveCancel");
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }
        /// <summary>
        /// Clears the result grade and sets the mode title. In workpiece mode commit stays disabled
        /// until UpdateResPntScore reports a successful calibration. In workbench mode commit and
        /// calibrate are enabled at once.
        /// </summary>
        public void UpdateTipinfo(bool a_is_work_piece)
        {
            Grade.Text = "";
            GradeBackGround.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF2D2D30"));
            if (a_is_work_piece)
            {
                btnCommit.IsEnabled = false;
                cur_title.Text = "工件手动标定";
            }
            else
            {
                cur_title.Text = "工作台手动标定";
                btnCommit.IsEnabled = true;
                BntCalibrate.IsEnabled = true;
            }
        }
        /// <summary>
        /// Reads back the three model points from "GetAllPts" under sim.pt1..pt3. Real-point fields
        /// are not touched. An empty reply leaves the form unchanged.
        /// </summary>
        public void UpdateAllPnts()
        {
            string str = Proxyer.Proxy.GetCmdData("GetAllPts");
            if (str.Length <= 0) return;
            var obj = JObject.Parse(str);
            ntxtSimX1.Value = (double)obj["sim"]["pt1"][0];
            ntxtSimY1.Value = (double)obj["sim"]["pt1"][1];
            ntxtSimZ1.Value = (double)obj["sim"]["pt1"][2];
            ntxtSimX2.Value = (double)obj["sim"]["pt2"][0];
            ntxtSimY2.Value = (double)obj["sim"]["pt2"][1];
            ntxtSimZ2.Value = (double)obj["sim"]["pt2"][2];
            ntxtSimX3.Value = (double)obj["sim"]["pt3"][0];
            ntxtSimY3.Value = (double)obj["sim"]["pt3"][1];
            ntxtSimZ3.Value = (double)obj["sim"]["pt3"][2];
        }
        /// <summary>
        /// Fills both columns from a stored three-point set shaped as sim.pt1..pt3 and
        /// real.pt1..pt3, each an [x, y, z] array. It overloads the public InitializeParam by its
        /// JObject argument.
        /// </summary>
        private void InitializeParam(JObject obj)
        {
            ntxtSimX1.Value = (double)obj["sim"]["pt1"][0];
            ntxtSimY1.Value = (double)obj["sim"]["pt1"][1];
            ntxtSimZ1.Value = (double)obj["sim"]["pt1"][2];
            ntxtSimX2.Value = (double)obj["sim"]["pt2"][0];
            ntxtSimY2.Value = (double)obj["sim"]["pt2"][1];
            ntxtSimZ2.Value = (double)obj["sim"]["pt2"][2];
            ntxtSimX3.Value = (double)obj["sim"]["pt3"][0];
            ntxtSimY3.Value = (double)obj["sim"]["pt3"][1];
            ntxtSimZ3.Value = (double)obj["sim"]["pt3"][2];
            ntxtRealX1.Value = (double)obj["real"]["pt1"][0];
            ntxtRealY1.Value = (double)obj["real"]["pt1"][1];
            ntxtRealZ1.Value = (double)obj["real"]["pt1"][2];
            ntxtRealX2.Value = (double)obj["real"]["pt2"][0];
            ntxtRealY2.Value = (double)obj["real"]["pt2"][1];
            ntxtRealZ2.Value = (double)obj["real"]["pt2"][2];
            ntxtRealX3.Value = (double)obj["real"]["pt3"][0];
            ntxtRealY3.Value = (double)obj["real"]["pt3"][1];
            ntxtRealZ3.Value = (double)obj["real"]["pt3"][2];
        }
        /// <summary>
        /// Shows how good the current three-point selection is. Every model coordinate is reset to
        /// white and calibrate is re-enabled before the score is applied, so each call starts from
        /// a clean state.
        /// </summary>
        private void UpdateSelectPntScore(JObject obj)
        {
            ntxtSimX1.Foreground = Brushes.White;
            ntxtSimY1.Foreground = Brushes.White;
            ntxtSimZ1.Foreground = Brushes.White;
            ntxtSimX2.Foreground = Brushes.White;
            ntxtSimY2.Foreground = Brushes.White;
            ntxtSimZ2.Foreground = Brushes.White;
            ntxtSimX3.Foreground = Brushes.White;
            ntxtSimY3.Foreground = Brushes.White;
            ntxtSimZ3.Foreground = Brushes.White;
            SelectGrade.Text = "请在工件模型上选择分布比较分散的3个特征点";
            var score = (int)obj["score"];
            var idx = (int)obj["idx"];
            SelectGradeBackGround.Background = init_brush;
            BntCalibrate.IsEnabled = true;
            // A score of 0 or less means a problem. For each position k from 0 to 2: if idx
            // differs from k, row k+1 turns red; if idx equals k, the message names the other two
            // points as too close. For example, idx 0 leaves row 1 white, reds rows 2 and 3, and
            // names points 2 and 3. A negative idx reds all three rows and names all three.
            if (score <= 0)
            {
                SelectGradeBackGround.Background = invalid_brush;
                select_good = false;
                if (idx != 0)
                {
                    ntxtSimX1.Foreground = Brushes.Red;
                    ntxtSimY1.Foreground = Brushes.Red;
                    ntxtSimZ1.Foreground = Brushes.Red;
                }
                else
                {
                    SelectGrade.Text = "特征点2，3过于接近，请调整选点！";
                }
                if (idx != 1)
                {
                    ntxtSimX2.Foreground = Brushes.Red;
                    ntxtSimY2.Foreground = Brushes.Red;
                    ntxtSimZ2.Foreground = Brushes.Red;
                }
                else
                {
                    SelectGrade.Text = "特征点1，3过于接近，请调整选点！";
                }
                if (idx != 2)
                {
                    ntxtSimX3.Foreground = Brushes.Red;
                    ntxtSimY3.Foreground = Brushes.Red;
                    ntxtSimZ3.Foreground = Brushes.Red;
                }
                else
                {
                    SelectGrade.Text = "特征点1，2过于接近，请调整选点！";
                }
                if (idx < 0)
                {
                    SelectGrade.Text = "特征点1，2，3过于接近，请调整选点！";
                }
            }
            // Checked after the block above, so a negative score keeps its red rows and only its
            // text and background may be replaced. Scores 2 and -2 only disable calibrate. Score
            // -1 replaces the text with a collinear-points message.
            if (score == 2 || score == -2)
            {
                BntCalibrate.IsEnabled = false;
            }
            else if(score == 1){
                SelectGrade.Text = "选点评分中,标定结果无法达到优";
                SelectGradeBackGround.Background = common_brush;
                select_good = false;
            }else if(score == 3)
            {
                SelectGrade.Text = "选点评分优";
                SelectGradeBackGround.Background = good_brush;
                select_good = true;
            } else if(score == -1)
            {
                SelectGrade.Text = "3个特征点在同一直线，请调整选点！";
                SelectGradeBackGround.Background = invalid_brush;
                select_good = false;
            }
        }
        /// <summary>
        /// Grades a calibration result from its "score" and maximum point error "dist", shown with
        /// two decimals. Scores -1 and 0 are failures and leave commit as it was. Any other score
        /// counts as medium while select_good is false, even 3, and enables commit. Only 3 with a
        /// good selection counts as good. Score 2 with a good selection matches no branch and
        /// changes nothing.
        /// </summary>
        private void UpdateResPntScore(JObject obj)
        {
            var score = (int)obj["score"];
            var dist = (double)obj["dist"];
            if (score == -1)
            {
                GradeBackGround.Background = invalid_brush;
                Grade.Text = "标定失败（特征点/真实点坐标近似一条直线）";
            }
            else if (score == 0)
            {
                GradeBackGround.Background = invalid_brush;
                Grade.Text = "标定失败。当前最大特征点误差: "+ dist.ToString("0.00") +"\n"+
                    "（请检查：TCP真实坐标与模型特征点是否对应，模型实\n物误差是否过大，然后重新标定）";
            }
            else if (score == 1 || !select_good)
            {
                Grade.Text = "标定成功,标定评分：中。当前最大特征点误差: " + dist.ToString("0.00") + "\n"+
                    "（可能TCP真实坐标与模型特征点有偏差，模型实物有偏\n差）";
                GradeBackGround.Background = common_brush;
                btnCommit.IsEnabled = true;
            }else if(score == 3 && select_good)
            {
                Grade.Text = "标定成功,标定评分：优。当前最大特征点误差: " + dist.ToString("0.00");
                GradeBackGround.Background = good_brush;
                btnCommit.IsEnabled = true;
            }
        }
        /// <summary>
        /// Sets the panel up for workpiece calibration. Axis and square-size controls are hidden
        /// and commit is disabled through UpdateTipinfo. Saved data is then loaded in order: the
        /// nine-number list, the stored three-point set, which overrides it when present, and the
        /// current selection score.
        /// </summary>
        public void UpdateUIAfterCommandLaunched()
        {
            tabiWorkCali.IsSelected = true;
            tabiCaliAxis.Visibility = Visibility.Hidden;
            grpAxis.Visibility = Visibility.Hidden;
            grdSquareSize.Visibility = Visibility.Hidden;
            btnChangeSquareSize.Visibility = Visibility.Hidden;
            SelectGrade.Text = "请在工件模型上选择分布比较分散的3个特征点";
            SelectGradeBackGround.Visibility = Visibility.Visible;
            UpdateTipinfo(true);
            if (MainWindow.GetInstance().IsCurCommandAlive("calibrateWorkpiece"))
            {
                UpdateParam("updateWorkList");
                string str = Proxyer.Proxy.GetCmdData("GetCalibrate3pt");
                if (str.Length > 0)
                {
                    var obj = JObject.Parse(str);
                    InitializeParam(obj);
                }
                string res = Proxyer.Proxy.GetCmdData("GetSelectPntScore");
                if (res.Length > 0)
                {
                    var obj1 = JObject.Parse(res);
                    UpdateSelectPntScore(obj1);
                }
            }
        }
        /// <summary>
        /// Sets the panel up for workbench calibration, hiding the selection grade. Select type 4
        /// shows the axis tab with only its Z page. Type 5 shows both Y and Z pages. Any other type
        /// hides the axis controls and shows the square-size editor. The stored square size and
        /// point list are then loaded.
        /// </summary>
        public void UpdateUIAfterCaliBenchCommadLauched()
        {
            int type = Proxyer.Proxy.GetSelectType();
            tabiWorkCali.IsSelected = true;
            SelectGradeBackGround.Visibility= Visibility.Hidden;
            switch (type)
            {
                case 4:
                    tabiCaliAxis.Visibility = Visibility.Visible;
                    grpAxis.Visibility = Visibility.Visible;
                    tbiAxisZ1.Visibility = Visibility.Visible;
                    tabiAxisY1.Visibility = Visibility.Collapsed;
                    grdSquareSize.Visibility = Visibility.Hidden;
                    btnChangeSquareSize.Visibility = Visibility.Hidden;
                    break;
                case 5:
                    tabiCaliAxis.Visibility = Visibility.Visible;
                    grpAxis.Visibility = Visibility.Visible;
                    tbiAxisZ1.Visibility = Visibility.Visible;
                    tabiAxisY1.Visibility = Visibility.Visible;
                    grdSquareSize.Visibility = Visibility.Hidden;
                    btnChangeSquareSize.Visibility = Visibility.Hidden;
                    break;
                default:
                    tabiCaliAxis.Visibility = Visibility.Hidden;
                    grpAxis.Visibility = Visibility.Hidden;
                    grdSquareSize.Visibility = Visibility.Visible;
                    btnChangeSquareSize.Visibility= Visibility.Visible;
                    break;
            }
            grpWorkCali.Header = "工作台标定";
            UpdateTipinfo(false);
            // The square size is loaded before the point list, and the point-list branch fills
            // both the model and the real columns.
            UpdateParam("updateSqualSize");
            UpdateParam("updateBenchList");
        }

        /// <summary>
        /// Only a left press is handled: it fetches the picked-point message and passes it to
        /// UpdateParam as JSON. In workpiece mode the selection score is then refreshed, so the
        /// grade follows each pick.
        /// </summary>
        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn == MouseButton.Left)
            {
                string res = Proxyer.Proxy.GetCmdData("GetSelectedPnt");
                if (res.Length > 0)
                {
                    UpdateParam(res);
                }
                if (MainWindow.GetInstance().IsCurCommandAlive("calibrateWorkpiece"))
                {
                    string str = Proxyer.Proxy.GetCmdData("GetSelectPntScore");
                    if (str.Length > 0)
                    {
                        var obj = JObject.Parse(str);
                        UpdateSelectPntScore(obj);
                    }
                }
            }
        }
    }
}
