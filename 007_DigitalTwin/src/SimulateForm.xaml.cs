/*
 * Drives a backend simulation through Proxy commands and mirrors its progress on a slider. Start
 * sends the speed and a start command, then a 33 ms timer polls Proxy.SimuEvent on a pool thread;
 * each non-empty JSON reply is passed synchronously to the UI thread, where OnConnected moves the
 * slider or stops on error, singular or collision states. The button handlers switch control
 * states between stopped, running and paused. Programmatic slider moves are kept from echoing back
 * as go/back commands, while user drags become commands sized by the difference. Listeners learn
 * of start and stop through SimulationState.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace  DigitalTwin {
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// SimulateForm.xaml 的交互逻辑
    /// </summary>
    public partial class SimulateForm : UserControl, IBaseForm {
        public bool mStopSimu = false;
        private System.Timers.Timer timer;
        private SynchronizationContext mainThreadSynMes;
        private bool sliderEventDisable = false;
        public event EventHandler<SimulationEventArgs> SimulationState;
        public SimulateForm() {
            InitializeComponent();
            // Elapsed fires on a thread-pool thread about 30 times a second and repeats until
            // Stop, so handlers must not touch controls directly.
            timer = new System.Timers.Timer(33);
            timer.Elapsed += new ElapsedEventHandler(SimuThreadExcute);
            // The constructor has to run on the UI thread so this captures the context OnConnected
            // needs for touching controls.
            mainThreadSynMes = SynchronizationContext.Current;
            this.Slider_process.Minimum = 0;
        }
        private void SimuThreadExcute(object source, ElapsedEventArgs e)
        {
            
            string strState = Proxy.SimuEvent();
            // An empty reply means nothing new happened this tick.
            if (strState.Length == 0) {
                return;
            }
            JObject jsonData = JObject.Parse(strState);
            // Send blocks this timer thread until OnConnected has finished on the UI thread.
            mainThreadSynMes.Send(new SendOrPostCallback(OnConnected), jsonData);
        }
        private void OnConnected(object obj) {
            JObject jsonData=obj as JObject;
            // Index is applied before the singular and collision checks so the slider shows where
            // the run stopped; an error state stops without moving it, and any other state only
            // updates the slider.
            int state = (int)jsonData["State"];
            if (state == -1) {//error
                Stop();
                return;
            }
            if (jsonData.ContainsKey("Index")) {
                SetSliderValue((int)jsonData["Index"]);
            }
            if (state == 1) {//singular
                Stop();
                MessageBox.Show("前向求解失败", "仿真提示", MessageBoxButton.OK);
                return;
            }
            if (state == 2) {//collision
                Stop();
                MessageBox.Show("碰撞", "仿真提示", MessageBoxButton.OK);
                return;
            }
        }
        /// <summary>
        /// ValueChanged fires inside the assignment, so raising the flag around it keeps
        /// Slider_process_ValueChanged from sending a duplicate go/back command.
        /// </summary>
        private void SetSliderValue(int value) {
            sliderEventDisable = true;
            Slider_process.Value = value;
            sliderEventDisable = false;
        }
        /// <summary>
        /// Resets to the stopped control state and takes the slider range from the backend's Max.
        /// Value is set directly, so a nonzero slider sends a back command of that size.
        /// </summary>
        void IBaseForm.InitializeParam() {
            JObject jsonState = JObject.Parse(Proxy.GetSimuData());
            this.Slider_process.Value = 0;
            this.Slider_process.Maximum = (int)jsonState["Max"];
            this.btnStart.IsEnabled = true;
            this.btnStop.IsEnabled = false;
            this.btnPause.IsEnabled = false;
            this.btnContinue.IsEnabled = false;
            this.stepGrp.IsEnabled = true;
        }
        void IBaseForm.UpdateParam(string aname) {
        }

        /// <summary>
        /// Speed is sent before start so the run begins at the entered speed; polling starts only
        /// after the start command.
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e) {
            this.btnStart.IsEnabled = false;
            this.btnStop.IsEnabled = true;
            this.btnPause.IsEnabled = true;
            this.stepGrp.IsEnabled = false;
            setSimulateSpeed();
            Proxy.SetCmdParam("start");
            timer.Start();
            OnSimulation(true);
        }

        /// <summary>
        /// The timer keeps polling while paused, and stepping is enabled so the user can move frame
        /// by frame.
        /// </summary>
        private void btnPause_Click(object sender, RoutedEventArgs e) {
            this.btnStart.IsEnabled = false;
            this.btnStop.IsEnabled = true;
            this.btnPause.IsEnabled = false;
            this.btnContinue.IsEnabled = true;
            this.stepGrp.IsEnabled = true;
            Proxy.SetCmdParam("pause");
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e) {
            this.btnStart.IsEnabled = false;
            this.btnStop.IsEnabled = true;
            this.btnPause.IsEnabled = true;
            this.btnContinue.IsEnabled = false;
            this.stepGrp.IsEnabled = false;
            Proxy.SetCmdParam("continue");
        }

        /// <summary>
        /// Shared by the stop button and the error, singular and collision states: restores the
        /// idle controls, tells the backend, stops polling and notifies listeners.
        /// </summary>
        private void Stop() {
            this.btnStart.IsEnabled = true;
            this.btnStop.IsEnabled = false;
            this.btnPause.IsEnabled = false;
            this.btnContinue.IsEnabled = false;
            this.stepGrp.IsEnabled = true;
            Proxy.SetCmdParam("stop");
            timer.Stop();
            OnSimulation(false);
        }
        private void btnStop_Click(object sender, RoutedEventArgs e) {
            Stop();
        }

        /// <summary>
        /// Stops polling and notifies listeners but leaves the button states as they were.
        /// </summary>
        private void btnExit_Click(object sender, RoutedEventArgs e) {
            timer.Stop();
            Proxy.SetCmdParam("exit");
            OnSimulation(false);
        }

        private void speed_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                setSimulateSpeed();
            }
        }
        private void setSimulateSpeed() {
            JObject param = new JObject();
            param["speed"] = speed.Value;
            Proxy.SetCmdParam("speed", param.ToString());
        }

        /// <summary>
        /// The backend steps first, then the slider moves locally without a second command; for
        /// example slider 10 with step 5 sends go with step 5 and shows 15, coerced into the
        /// slider's range.
        /// </summary>
        private void btnGo_Click(object sender, RoutedEventArgs e) {
            JObject param = new JObject();
            param["step"] = step.Value;
            Proxy.SetCmdParam("go", param.ToString());
            SetSliderValue((int)(this.Slider_process.Value + step.Value));
        }

        private void btnBack_Click(object sender, RoutedEventArgs e) {
            JObject param = new JObject();
            param["step"] = step.Value;
            Proxy.SetCmdParam("back", param.ToString());
            SetSliderValue((int)(this.Slider_process.Value - step.Value));
        }
        private void OnSimulation(bool state) {
            SimulationState?.Invoke(this, new SimulationEventArgs() { isSimulating = state });
        }
        private static Object thisLock = new Object();

        /// <summary>
        /// Only user-driven changes get here. Both values are truncated before subtracting, so 3.7
        /// to 8.2 sends go with step 5; a negative difference sends back with its magnitude, and a
        /// zero difference also takes the back branch with step 0.
        /// </summary>
        private void Slider_process_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (sliderEventDisable){
                return;
            }
            int step=(int)e.NewValue-(int)e.OldValue;
            JObject param = new JObject();
            param["step"] = Math.Abs(step);
            if (step > 0) {
                Proxy.SetCmdParam("go", param.ToString());
            } else {
                Proxy.SetCmdParam("back", param.ToString());
            }
            // This compares the move size, not the new position, so Stop runs only when one change
            // spans the whole range, such as 0 to Maximum.
            if (step == Slider_process.Maximum) {//sim end
                Stop();
            }
        }
    }
}
