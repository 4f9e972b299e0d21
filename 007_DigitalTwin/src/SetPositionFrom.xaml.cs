/*
 * Panel for placing an object with typed translation steps and a Z rotation angle, and for
 * manually choosing a face to rest it on. Step values are parsed from text boxes and passed to
 * Proxy.SetCmdParam as plain doubles. Checking the manual-choose box shows the face radio buttons
 * and starts a choose session. Left mouse clicks during the "setPosition" command fetch selection
 * data and feed it back into UpdateParam, which marks the confirmed face green or ends the session
 * by unchecking the box. OK and Cancel end the command and return the left panel to weldListForm.
 */
using System;
using System.Windows.Media;
using System.Windows.Controls;


namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// SetPositionFrom.xaml 的交互逻辑
    /// </summary>
    public partial class SetPositionForm : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// Stays false while InitializeComponent loads the markup. Every click and check handler
        /// returns early until then, so events raised while the controls are being built send no
        /// commands.
        /// </summary>
        private Boolean isInitialized;
        public SetPositionForm()
        {
            this.isInitialized = false;
            InitializeComponent();
            this.isInitialized = true;
        }

        /// <summary>
        /// Resetting the controls here can itself fire handlers. Unchecking a checked box sends
        /// end_manual_choose_parkface, and checking face 1 when it was not already checked sends
        /// select_workpiece_face.
        /// </summary>
        public virtual void InitializeParam()
        {
            this.ntxtStepSize.Text = "100";
            this.ntxtRotZangle.Text = "90";
            this.chkManualchooseface.IsChecked = false;
            this.rbtnFaceIndex1.IsChecked = true;
        }

        /// <summary>
        /// Names other than the three below are ignored. Setting IsChecked to false on
        /// "end_manual_chooseface" raises the Unchecked handler, which hides the face panel and
        /// clears both green marks.
        /// </summary>
        public virtual void UpdateParam(string aname)
        {
            if (aname.CompareTo("workpieceOK") == 0)
            {
                this.rbtnFaceIndex1.Background = Brushes.Green;
            }
            else if (aname.CompareTo("workbenchOK") == 0)
            {
                this.rbtnFaceIndex2.Background = Brushes.Green;
            }
            else if (aname.CompareTo("end_manual_chooseface") == 0)
            {
                this.chkManualchooseface.IsChecked = false;
            }
        }

        private void btnXplus_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtStepSize.Text == "")
                return;
            // The step goes out as a double, not as JSON; with the default "100" this sends transX
            // 100.
            Double step = System.Convert.ToDouble(ntxtStepSize.Text);
            Proxy.SetCmdParam("transX", step);
        }

        private void btnZplus_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtStepSize.Text == "")
                return;
            Double step = System.Convert.ToDouble(ntxtStepSize.Text);
            Proxy.SetCmdParam("transZ", step);
        }

        /// <summary>
        /// Minus buttons negate the parsed value, so "100" becomes transY -100.
        /// </summary>
        private void btnYminus_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtStepSize.Text == "")
                return;
            Double step = -1 * System.Convert.ToDouble(ntxtStepSize.Text);
            Proxy.SetCmdParam("transY", step);
        }

        private void btnYplus_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtStepSize.Text == "")
                return;
            Double step = System.Convert.ToDouble(ntxtStepSize.Text);
            Proxy.SetCmdParam("transY", step);
        }

        private void btnXminus_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtStepSize.Text == "")
                return;
            Double step =  -1 * System.Convert.ToDouble(ntxtStepSize.Text);
            Proxy.SetCmdParam("transX", step);
        }

        private void btnZminus_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtStepSize.Text == "")
                return;
            Double step = -1 * System.Convert.ToDouble(ntxtStepSize.Text);
            Proxy.SetCmdParam("transZ", step);
        }

        /// <summary>
        /// There is one rotate button, so the direction comes from the sign of the typed angle:
        /// "90" and "-90" turn opposite ways.
        /// </summary>
        private void btnRotZ_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            if (ntxtRotZangle.Text == "")
                return;
            Double angle = System.Convert.ToDouble(ntxtRotZangle.Text);
            Proxy.SetCmdParam("rotZ", angle);
        }
        /// <summary>
        /// After setBottomFace, unchecking the box ends any manual choose session through the
        /// Unchecked handler, which sends end_manual_choose_parkface and hides the face panel.
        /// </summary>
        private void reChoseBottom_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            Proxy.SetCmdParam("setBottomFace");
            this.chkManualchooseface.IsChecked = false;
        }
        /// <summary>
        /// The order is commit, then switch to weldListForm, then RunRemapIfNecessary(false).
        /// </summary>
        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary(false);
        }

        /// <summary>
        /// Cancel does not call RunRemapIfNecessary, because nothing was committed.
        /// </summary>
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        /// <summary>
        /// Sends the start command before selecting face 1. If face 1 was already checked, no
        /// Checked event fires, so no select_workpiece_face is sent.
        /// </summary>
        private void checkbox_manualchooseface_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            this.stkFaceType.Visibility = System.Windows.Visibility.Visible;
            Proxy.SetCmdParam("start_manual_choose_parkface");
            this.rbtnFaceIndex1.IsChecked = true;
        }

        /// <summary>
        /// The backgrounds are reset to white so the green marks from UpdateParam do not carry over
        /// into the next session.
        /// </summary>
        private void checkbox_manualchooseface_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            this.stkFaceType.Visibility = System.Windows.Visibility.Hidden;
            Proxy.SetCmdParam("end_manual_choose_parkface");
            this.rbtnFaceIndex1.Background = Brushes.White;
            this.rbtnFaceIndex2.Background = Brushes.White;
        }

        /// <summary>
        /// Sends its command only after construction, including when InitializeParam or the Checked
        /// handler checks this button in code.
        /// </summary>
        private void FaceIndex1_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            Proxy.SetCmdParam("select_workpiece_face");
        }

        private void FaceIndex2_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (false == this.isInitialized)
                return;
            Proxy.SetCmdParam("select_workbench_face");
        }

        /// <summary>
        /// Only left clicks count, and only while the "setPosition" command is alive. The returned
        /// string is passed to UpdateParam as a name, and an empty result is ignored.
        /// </summary>
        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
            if (mBtn != MouseButton.Left)
                return;
            if (MainWindow.GetInstance().IsCurCommandAlive("setPosition") == true)
            {
                String result;
                result = Proxy.GetCmdData("GetMouseSelectionData");
                if (result.Length > 0)
                {
                    this.UpdateParam(result);
                }
            }
        }

    }
}
