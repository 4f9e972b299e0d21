/*
 * Moves an obstruction by translation and rotation steps and lets the user pick two park faces,
 * sending each action to Proxyer.Proxy as a named command. Two ButtonStateInfo objects hold the
 * selection state of the face buttons. The face handlers, the exit-park handler and mouse presses
 * all read and change that state. Picking a face swaps the move controls for the exit-park button.
 * Commit or cancel ends the session and returns the main window's left pane to the weld list.
 */
using Newtonsoft.Json.Linq;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DigitalTwin
{
    /// <summary>
    /// MoveObstruction.xaml 的交互逻辑
    /// </summary>
    public partial class MoveObstruction : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// Selection state for the obstruction face, paired with the FirstParkFace command and with
        /// the face1 flag in the proxy's selectedFace data; baseBtnData pairs with SecondParkFace
        /// and face2.
        /// </summary>
        public ButtonStateInfo obstructionBtnData = new ButtonStateInfo();
        public ButtonStateInfo baseBtnData = new ButtonStateInfo();
        public MoveObstruction()
        {
            InitializeComponent();
            // Each face button gets its own state object as DataContext, and the handlers below
            // change only these objects, never the buttons directly.
            btnObstructionFace.DataContext = obstructionBtnData;
            btnBaseFace.DataContext = baseBtnData;

        }

        /// <summary>
        /// Resets both faces to eInit, shows the move controls and hides the exit-park button, the
        /// layout a finished or exited park pick also ends in.
        /// </summary>
        public void InitializeParam()
        {
            obstructionBtnData.state = ButtonState.eInit;
            baseBtnData.state = ButtonState.eInit;
            btnExitPark.Visibility = Visibility.Collapsed;
            stkMove.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Specific form's UpdateParam function
        /// </summary>
        public void UpdateParam(string aname)
        {
        }

        /// <summary>
        /// Re-reads the face pick from the proxy after a mouse press. It returns early unless
        /// IsFaceSelected is exactly "true" and selectedFace is non-empty. The JSON must then hold
        /// boolean face1 and face2 keys for the casts to succeed. Each true flag marks its own
        /// button eSelectedFace; for example, {"face1":true,"face2":false} marks only the
        /// obstruction face.
        /// </summary>
        private void UpdateSelectedFace()
        {
            string isSelected = Proxyer.Proxy.GetCmdData("IsFaceSelected");
            if ("true" != isSelected)
            {
                return;
            }
            string jsonString = Proxyer.Proxy.GetCmdData("selectedFace");
            if (jsonString == "")
            {
                return;
            }
            JObject jObj = JObject.Parse(jsonString);
            bool face1Selected = (bool)jObj["face1"];
            bool face2Selected = (bool)jObj["face2"];
            if (face1Selected)
            {
                obstructionBtnData.state = ButtonState.eSelectedFace;
            }
            if (face2Selected)
            {
                baseBtnData.state = ButtonState.eSelectedFace;
            }
            // Once both faces are chosen, parking ends by itself: ExitPark is sent and both states
            // go back to eInit. The exit button is hidden here because btnExitPark_Click leaves it
            // visible.
            if (face1Selected && face2Selected)
            {
                this.btnExitPark_Click(null, null);
                btnExitPark.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each move and rotate handler sends one JSON object with a single step key under
        /// moveX/moveY/moveZ or rotX/rotY/rotZ. Minus buttons negate the field value, so a move
        /// step of 5 sends {"step": -5} for X minus. Rotations use ntxtRotStep instead.
        /// </summary>
        private void btnXMinus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = -ntxtMoveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveX", jObj.ToString());
        }

        private void btnXPlus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = ntxtMoveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveX", jObj.ToString());
        }

        private void btnYMinus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = -ntxtMoveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveY", jObj.ToString());
        }

        private void btnYPlus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = ntxtMoveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveY", jObj.ToString());
        }

        private void btnZMinus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = -ntxtMoveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveZ", jObj.ToString());
        }

        private void btnZPlus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = ntxtMoveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveZ", jObj.ToString());
        }

        private void btnRXminus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = -ntxtRotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotX", jObj.ToString());
        }

        private void btnRXplus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = ntxtRotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotX", jObj.ToString());
        }

        private void btnRYminus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = -ntxtRotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotY", jObj.ToString());
        }

        private void btnRYplus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = ntxtRotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotY", jObj.ToString());
        }

        private void btnRZminus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = -ntxtRotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotZ", jObj.ToString());
        }

        private void btnRZplus_Click(object sender, RoutedEventArgs e)
        {
            JObject jObj = new JObject();
            jObj["step"] = ntxtRotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotZ", jObj.ToString());
        }

        /// <summary>
        /// Commit and cancel differ only in the command sent; both then switch the left pane to the
        /// weld list and let the main window remap if needed.
        /// </summary>
        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary();
        }
        /// <summary>
        /// Sends ExitPark, restores the move controls and resets both faces to eInit.
        /// UpdateSelectedFace calls this with null arguments, so it must not rely on sender or e.
        /// </summary>
        private void btnExitPark_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("ExitPark");
            this.stkMove.Visibility = Visibility.Visible;
            obstructionBtnData.state = ButtonState.eInit;
            baseBtnData.state = ButtonState.eInit;
        }

        private void btnObstructionFace_Click(object sender, RoutedEventArgs e)
        {
            // Only a face in eInit or eToSelcteFace can start a pick. A face already marked
            // selected is ignored here until something resets it.
            if (obstructionBtnData.state != ButtonState.eInit && obstructionBtnData.state != ButtonState.eToSelcteFace)
            { return; }
            // Switching away from the other face undoes it: a pending pick there returns to eInit,
            // and a finished selection becomes eNone.
            if (baseBtnData.state == ButtonState.eToSelcteFace)
            {
                baseBtnData.state = ButtonState.eInit;
            }
            else if (baseBtnData.state == ButtonState.eSelectedFace)
            {
                baseBtnData.state = ButtonState.eNone;
            }
            Proxyer.Proxy.SetCmdParam("FirstParkFace");
            obstructionBtnData.state = ButtonState.eToSelcteFace;
            btnExitPark.Visibility = Visibility.Visible;
            this.stkMove.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Mirrors btnObstructionFace_Click for the base face, sending SecondParkFace.
        /// </summary>
        private void btnBaseFace_Click(object sender, RoutedEventArgs e)
        {
            if (baseBtnData.state != ButtonState.eInit && baseBtnData.state != ButtonState.eToSelcteFace)
            { return; }
            if (obstructionBtnData.state == ButtonState.eToSelcteFace)
            {
                obstructionBtnData.state = ButtonState.eInit;
            }
            else if (obstructionBtnData.state == ButtonState.eSelectedFace)
            {
                obstructionBtnData.state = ButtonState.eNone;
            }
            Proxyer.Proxy.SetCmdParam("SecondParkFace");
            baseBtnData.state = ButtonState.eToSelcteFace;
            btnExitPark.Visibility = Visibility.Visible;
            this.stkMove.Visibility = Visibility.Collapsed;
        }

        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            // 鼠标左键按下事件
            if (mBtn != MouseButton.Left)
            {
                return;
            }
            // A left press reaches the proxy only while MoveObstructionCommand is alive and
            // isParking reads "yes". The selection is re-read after every left press, whether or
            // not it was forwarded.
            if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand") && mBtn == MouseButton.Left && Proxyer.Proxy.GetCmdData("isParking").Equals("yes"))
            {
                Proxyer.Proxy.MousePress((int)mBtn, x, y);
            }
            UpdateSelectedFace();
        }
    }
}
