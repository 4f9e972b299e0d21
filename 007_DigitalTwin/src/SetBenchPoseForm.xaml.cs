/*
 * Panel for nudging a bench pose step by step. Each arrow button wraps a signed step in a small
 * JSON object, {"step": value}, and sends it through Proxyer.Proxy.SetCmdParam as a move or
 * rotation command for one axis. Translation buttons read the step from moveStep and rotation
 * buttons from rotStep, both at click time. Exit commits the edit and Cancel discards it; both
 * then hand the left panel back to weldListForm.
 */
using Newtonsoft.Json.Linq;
using System.Windows.Controls;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// SetBenchPoseForm.xaml 的交互逻辑
    /// </summary>
    public partial class SetBenchPoseForm : UserControl, IBaseForm
    {
        #region IBaseForm Interface
        /// <summary>
        /// Called through the IBaseForm interface only, since it is an explicit implementation; it
        /// re-shows the move button each time the form is set up.
        /// </summary>
        void IBaseForm.InitializeParam()
        {
            btnMove.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Notifications sent to this form are ignored.
        /// </summary>
        void IBaseForm.UpdateParam(string aname)
        {

        }
        #endregion // IBaseForm Interface

        #region Constructors
        public SetBenchPoseForm()
        {
            InitializeComponent();
        }
        #endregion // Constructors

        #region Event Handlers
        /// <summary>
        /// The "min" buttons negate the step and the "max" buttons use it unchanged; with moveStep
        /// at 5, this sends moveX with a step of -5.
        /// </summary>
        private void btnXmin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            // The control's value is read on every click, so a changed step applies from the next
            // click without any other update.
            jObject["step"] = -1 * moveStep.Value;
            // The payload is the JSON text, not the object, so the receiver has to parse the
            // string.
            Proxyer.Proxy.SetCmdParam("moveX", jObject.ToString());
        }

        private void btnXmax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = 1 * moveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveX", jObject.ToString());
        }

        private void btnYmin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = -1 * moveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveY", jObject.ToString());
        }

        private void btnYmax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = 1 * moveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveY", jObject.ToString());
        }

        private void btnZmin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = -1 * moveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveZ", jObject.ToString());
        }

        private void btnZmax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = 1 * moveStep.Value;
            Proxyer.Proxy.SetCmdParam("moveZ", jObject.ToString());
        }



        /// <summary>
        /// Rotation buttons follow the same sign rule but take their magnitude from rotStep instead
        /// of moveStep.
        /// </summary>
        private void btnRXmin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = -1 * rotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotX",jObject.ToString());
        }

        private void btnRXmax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = 1 * rotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotX", jObject.ToString());
        }

        private void btnRYmin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = -1 * rotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotY",jObject.ToString());
        }

        private void btnRYmax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = 1 * rotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotY", jObject.ToString());
        }

        private void btnRZmin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = -1 * rotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotZ",jObject.ToString());
        }

        private void btnRZmax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            JObject jObject = new JObject();
            jObject["step"] = 1 * rotStep.Value;
            Proxyer.Proxy.SetCmdParam("rotZ", jObject.ToString());
        }

        /// <summary>
        /// The order is commit first, then return to weldListForm, then RunRemapIfNecessary(false),
        /// so any remap runs after the new pose has been committed.
        /// </summary>
        private void btnExit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary(false);
        }

        /// <summary>
        /// Cancel does not call RunRemapIfNecessary, because nothing was committed.
        /// </summary>
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        /// <summary>
        /// MoveToTCP is sent with no payload, unlike the step buttons.
        /// </summary>
        private void btnMove_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("MoveToTCP");
        }
        #endregion // Event Handlers
    }
}
