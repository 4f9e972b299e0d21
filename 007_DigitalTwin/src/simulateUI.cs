/*
 * Drives a backend simulation from an embedded playback bar (TopLevel off, docked to fill its
 * host) by sending named commands and JSON parameters through Proxyer.Proxy. While a run is
 * active, a 33 ms System.Timers.Timer polls Proxy.SimuEvent on a pool thread. Each non-empty JSON
 * reply is marshalled to the UI thread, where OnConnected moves the slider or ends the run. The
 * start button cycles m_simulate_state through none, simulating and pause. sliderEventDisable
 * keeps programmatic slider moves from being echoed back as go/back commands.
 * SetSimuateState(true) has to run first, because it enables the controls and loads the slider
 * range.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Forms;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    public class simulateForm : Form
    {
        /// <summary>
        /// Raised with true by Start and with false by Stop, ExitCmd and CancleSimu, so listeners
        /// can follow whether playback is running.
        /// </summary>
        public event EventHandler<FormSimulationEventArgs> SimulationState;
#pragma warning disable IDE1006
        /// <summary>
        /// The null-conditional invoke lets this run when no handler is attached.
        /// </summary>
        void OnSimulation(bool state)
        {
            SimulationState?.Invoke(this, new FormSimulationEventArgs() { isSimulating = state });
        }
#pragma warning restore IDE1006
        /// <summary>
        /// 仿真线程
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// 主线程同步机制
        /// </summary>
        SynchronizationContext mainThreadSynMes;

        #region 变量
        /// <summary>
        /// 仿真状态
        /// </summary>
        SimulateState m_simulate_state;
        /// <summary>
        /// 进度条时间管理状态
        /// </summary>
        bool sliderEventDisable;
        /// <summary>
        /// 拖动进度条之前的值
        /// </summary>
        int m_slider_oldValue;

        private static object thisLock = new object();

        #endregion


        /// <summary>
        /// SynchronizationContext.Current is captured here, so the form must be built on the UI
        /// thread; the timer callback reaches the controls only through that context.
        /// </summary>
        public simulateForm()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;

            SetControlsEnabled(false);


            // 33 ms gives roughly thirty polls a second; the timer is only created here and starts
            // in Start.
            timer = new System.Timers.Timer(33);
            timer.Elapsed += new ElapsedEventHandler(SimuThreadExcute);
            mainThreadSynMes = SynchronizationContext.Current;
            Slider_process.Minimum = 0;
            m_simulate_state = SimulateState.none;


        }

        /// <summary>
        /// Runs on a thread-pool thread. An empty reply means no event this tick. Send is
        /// synchronous, so the callback waits until OnConnected has finished on the UI thread.
        /// </summary>
        private void SimuThreadExcute(object source, ElapsedEventArgs e)
        {
            string ret = Proxyer.Proxy.SimuEvent();
            if (ret.Length == 0)
            {
                return;
            }

            mainThreadSynMes.Send(OnConnected, JObject.Parse(ret));

        }

        //模拟仿真结束
        private void OnConnected(object obj)
        {
            // The reply carries an integer "State" and may carry "Index". State -1 ends the run
            // quietly, 1 and 2 end it with a message, and any other state only moves the slider.
            JObject o = obj as JObject;

            int state = (int)o["State"];
            if (state == -1)
            {

                Stop();
                btnStart.BackgroundImage = DigitalTwin.Properties.Resources.透明播放;
                return;
            }

            // The index is applied before the failure checks, so the slider shows the frame where
            // a failure or collision happened.
            if (o.ContainsKey("Index"))
            {
                SetSliderValue((int)o["Index"]);
            }

            if (state == 1)
            {
                Stop();
                btnStart.BackgroundImage = DigitalTwin.Properties.Resources.透明播放;
                System.Windows.MessageBox.Show("前向求解失败", "仿真提示", MessageBoxButton.OK);
                return;
            }

            if (state == 2)
            {
                Stop();
                btnStart.BackgroundImage = DigitalTwin.Properties.Resources.透明播放;
                System.Windows.MessageBox.Show("碰撞", "仿真提示", MessageBoxButton.OK);
                return;
            }


        }


        /// <summary>
        /// Clamps into [Minimum, Maximum] because TrackBar rejects out-of-range values; with
        /// Maximum 1000, 1007 becomes 1000 and -3 becomes 0. The flag makes the ValueChanged
        /// handler skip sending commands, since the backend is already at this position.
        /// </summary>
        private void SetSliderValue(int value)
        {
            sliderEventDisable = true;
            if (value >= Slider_process.Maximum)
            {
                Slider_process.Value = Slider_process.Maximum;
            }
            else if (value <= Slider_process.Minimum)
            {
                Slider_process.Value = Slider_process.Minimum;

            }
            else
            {
                Slider_process.Value = value;
            }
            sliderEventDisable = false;
        }

        //停止
        private void Stop()
        {
            // Re-enables the speed and step inputs that Start disabled.
            btnStart.Enabled = true;
            speed.Enabled = true;
            step.Enabled = true;
            // The stop command goes to the backend before polling ends. The state goes back to
            // none, so the next press of the start button begins a new run.
            Proxyer.Proxy.SetCmdParam("stop");
            timer.Stop();
            OnSimulation(false);
            m_simulate_state = SimulateState.none;
        }

        //初始化参数
        public void InitiParam()
        {
            // GetSimuData returns JSON whose "Max" becomes the slider length and replaces the
            // designer default of 1000.
            JObject ret = JObject.Parse(Proxyer.Proxy.GetSimuData());
            Slider_process.Value = 0;
            Slider_process.Maximum = (int)ret["Max"];

            btnStart.Enabled = true;
            speed.Enabled = true;
            step.Enabled = true;
            m_simulate_state = SimulateState.none;
        }

        //退出仿真模式
        public void ExitCmd()
        {
            // Polling stops before "exit" is sent, so no reply is handled after leaving.
            timer.Stop();
            Proxyer.Proxy.SetCmdParam("exit");
            this.OnSimulation(false);
            MainWindow.GetInstance().EnableLeftForm(true, false, false);
        }

        //--------------------------------------------------------------------------------------

        #region 事件
        private void simulateForm_Load(object sender, EventArgs e)
        {

        }

        //切换到开始
        private void btnToStart_Click(object sender, EventArgs e)
        {
            // The direct Value assignment is not guarded by sliderEventDisable. The ValueChanged
            // handler therefore also sends a "back" command for the distance before the
            // SliderState command goes out.
            Slider_process.Value = Slider_process.Minimum;
            JObject par = new JObject();
            par["SliderState"] = Slider_process.Minimum;
            Proxyer.Proxy.SetCmdParam("SliderState", par.ToString());
            Stop();
        }

        //切换到结尾
        private void btnToend_Click(object sender, EventArgs e)
        {
            // As with the jump to start, ValueChanged sends a "go" for the distance. Because the
            // slider is now at the end, that handler also calls Stop.
            Slider_process.Value = Slider_process.Maximum;
            JObject par = new JObject();
            par["SliderState"] = Slider_process.Maximum;
            Proxyer.Proxy.SetCmdParam("SliderState", par.ToString());
            Stop();
        }

        /// <summary>
        /// For user moves, the distance from the previous value becomes a go/back step: old 100 and
        /// new 160 sends go 60, while new 40 sends back 60. Landing within 3 of the end stops the
        /// run.
        /// </summary>
        private void Slider_process_ValueChanged(object sender, EventArgs e)
        {
            if (!sliderEventDisable)
            {
                int decrease = Slider_process.Value - m_slider_oldValue;
                JObject par = new JObject();
                par["step"] = Math.Abs(decrease);
                if (decrease > 0)
                {
                    Proxyer.Proxy.SetCmdParam("go", par.ToString());

                }
                else
                {
                    Proxyer.Proxy.SetCmdParam("back", par.ToString());

                }
                if (SliderClosingToEnd())
                {
                    Stop();
                }
            }

            // This also runs for guarded moves, so a run that reaches the end returns to none and
            // the next start click begins a new run.
            if (SliderClosingToEnd())
            {
                m_simulate_state = SimulateState.none;
            }

            // Updated on every change, guarded or not, so the next drag is measured from the real
            // position.
            m_slider_oldValue = Slider_process.Value;

        }

        private void Speed_ValueChange(object sender, EventArgs e)
        {
            // The new speed is sent at once; Start sends it again so the backend has the current
            // value.
            setSimulateSpeed();
        }

        private void Slider_process_Scroll(object sender, EventArgs e)
        {

        }

        //仿真开启后台线程
        private void btnStart_Click(object sender, EventArgs e)
        {
            // none starts a run, simulating pauses it, and pause continues it. When resuming
            // within 3 of the end, "continue" is still sent, but the state goes back to none so
            // the next click starts over.
            switch (m_simulate_state)
            {
                case SimulateState.none:
                    Start();
                    m_simulate_state = SimulateState.simulating;
                    btnStart.BackgroundImage = DigitalTwin.Properties.Resources.暂停;
                    break;
                case SimulateState.simulating:
                    Pause();
                    m_simulate_state = SimulateState.pause;
                    btnStart.BackgroundImage = DigitalTwin.Properties.Resources.透明播放;
                    break;
                case SimulateState.pause:

                    Continue();
                    if (SliderClosingToEnd())
                    {
                        m_simulate_state = SimulateState.none;
                        btnStart.BackgroundImage = DigitalTwin.Properties.Resources.透明播放;

                    }
                    else
                    {
                        m_simulate_state = SimulateState.simulating;
                        btnStart.BackgroundImage = DigitalTwin.Properties.Resources.暂停;
                    }
                    break;
            }
        }


        //开始
        private void Start()
        {
            // Speed and step are locked while running. The speed goes out before "start", and
            // polling begins only after the start command.
            btnToStart.Enabled = true;
            speed.Enabled = false;
            step.Enabled = false;


            this.setSimulateSpeed();
            Proxyer.Proxy.SetCmdParam("start");

            timer.Start();
            this.OnSimulation(true);
        }

        //设置速度
        private void setSimulateSpeed()
        {
            JObject par = new JObject();
            par["speed"] = speed.Value;
            Proxyer.Proxy.SetCmdParam("speed", par.ToString());
        }

        //暂停
        private void Pause()
        {
            // The timer is not stopped here, so polling goes on while paused.
            btnToStart.Enabled = true;
            speed.Enabled = true;
            step.Enabled = true;
            Proxyer.Proxy.SetCmdParam("pause");
        }

        //继续
        private void Continue()
        {
            btnToStart.Enabled = true;
            speed.Enabled = true;
            step.Enabled = true;
            Proxyer.Proxy.SetCmdParam("continue");
        }

        //向后
        private void btnBack_Click(object sender, EventArgs e)
        {
            // The backend gets the step first. The slider follows through SetSliderValue, so no
            // second command is sent; at value 5 with step 10 it clamps to 0.
            JObject par = new JObject();
            par["step"] = step.Value;
            Proxyer.Proxy.SetCmdParam("back", par.ToString());
            SetSliderValue((int)(Slider_process.Value - step.Value));
        }

        //向前
        private void btnGo_Click(object sender, EventArgs e)
        {
            JObject par = new JObject();
            par["step"] = step.Value;
            Proxyer.Proxy.SetCmdParam("go", par.ToString());
            SetSliderValue((int)(Slider_process.Value + step.Value));
        }

        /// <summary>
        /// Also resets the drag baseline, so the next user move is measured from 0.
        /// </summary>
        public void SetSliderZero()
        {
            SetSliderValue(0);
            m_slider_oldValue = 0;
        }

        /// <summary>
        /// Counts as at the end when within 3 steps: with Maximum 1000, 998 is true and 997 is
        /// false.
        /// </summary>
        bool SliderClosingToEnd()
        {
            if (Math.Abs(Slider_process.Value - Slider_process.Maximum) < 3)
            {
                return true;
            }
            return false;
        }

        private void simuState_CheckedChanged(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Opening locks the host's context menu and left form, shows the bar and loads the range.
        /// Closing sends "exit" first, then zeroes the slider through the guarded setter, so no
        /// go/back command follows the exit.
        /// </summary>
        public void SetSimuateState(bool isOpen)
        {
            if (isOpen)
            {
                MainWindow.GetInstance().EnableViewConextMenu(false);
                MainWindow.GetInstance().EnableLeftForm(false, false, false);
                this.Show();
                SetControlsEnabled(true);
                InitiParam();
            }
            else
            {
                MainWindow.GetInstance().EnableViewConextMenu(true);
                ExitCmd();
                SetControlsEnabled(false);
                SetSliderZero();

                this.Hide();
            }
        }

        /// <summary>
        /// Stops polling and resets the bar without sending any command to the backend.
        /// </summary>
        public void CancleSimu()
        {
            timer.Stop();
            this.OnSimulation(false);
            SetControlsEnabled(false);
            SetSliderZero();
        }

        /// <summary>
        /// The exit button is not included and keeps its own visibility.
        /// </summary>
        void SetControlsEnabled(bool isEnabled)
        {
            Slider_process.Enabled = isEnabled;
            speed.Enabled = isEnabled;
            step.Enabled = isEnabled;
            label1.Enabled = isEnabled;
            label2.Enabled = isEnabled;
            btnToStart.Enabled = isEnabled;
            btnBack.Enabled = isEnabled;
            btnStart.Enabled = isEnabled;
            btnGo.Enabled = isEnabled;
            btnToend.Enabled = isEnabled;

        }

        private void step_ValueChanged(object sender, EventArgs e)
        {

        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void simulateForm_Load_1(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs on every resize and puts back fixed sizes that differ from the designer sizes (35
        /// and 28x29).
        /// </summary>
        private void ResetButtonSize(object sender, EventArgs e)
        {
            btnStart.Width = 45;
            btnStart.Height = 45;
            btnGo.Width = 35;
            btnGo.Height = 35;
            btnToStart.Width = 35;
            btnToStart.Height = 35;
            btnToend.Width = 35;
            btnToend.Height = 35;
            btnBack.Width = 35;
            btnBack.Height = 35;
        }

        private void exit_Click(object sender, EventArgs e)
        {
            SetSimuateState(false);
        }

        /// <summary>
        /// Shared by the speed and step inputs: if the text box was cleared, the last valid Value
        /// is shown again.
        /// </summary>
        private void speed_Leave(object sender, EventArgs e)
        {
            var numericUpDown = (NumericUpDown)sender;
            UpDownBase upDownBase = (UpDownBase)sender;
            if (upDownBase.Text == "")
            {
                upDownBase.Text = numericUpDown.Value.ToString();
            }
        }

        /// <summary>
        /// lang is not read; the label text comes from LanguageManager.Instance using fixed keys.
        /// </summary>
        public void ChangeLanguage(string lang) {
            label1.Text = LanguageManager.Instance["仿真窗口_仿真速度"];
            label2.Text = LanguageManager.Instance["仿真窗口_步进速度"];
        }

        #region 界面

        private IContainer components = null;
        private Panel panel1;
        private Label label1;
        private NumericUpDown speed;
        private Label label2;
        private NumericUpDown step;
        private TrackBar Slider_process;
        private Button btnToend;
        private Button btnGo;
        private Button btnBack;
        private Button btnToStart;
        private Button btnStart;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button exit;

        /// <summary>
        /// components is only disposed when disposing is true, as in the usual designer pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Speed starts at 5 with a minimum of 1; step starts at 10 with a minimum of 1 and an
        /// increment of 5. The slider's LargeChange is 1 and its Maximum of 1000 holds until
        /// InitiParam. The exit button starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.speed = new NumericUpDown();
            this.label2 = new Label();
            this.step = new NumericUpDown();
            this.Slider_process = new TrackBar();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnToStart = new Button();
            this.btnBack = new Button();
            this.btnStart = new Button();
            this.btnGo = new Button();
            this.btnToend = new Button();
            this.exit = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.speed).BeginInit();
            ((ISupportInitialize)this.step).BeginInit();
            ((ISupportInitialize)this.Slider_process).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.None;
            this.panel1.Controls.Add(this.exit);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.speed);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.step);
            this.panel1.Location = new System.Drawing.Point(372, 3);
            this.panel1.Margin = new Padding(3, 3, 3, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 60);
            this.panel1.TabIndex = 10;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "仿真速度";
            // 
            // speed
            // 
            this.speed.Location = new System.Drawing.Point(78, 3);
            this.speed.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.speed.Name = "speed";
            this.speed.Size = new System.Drawing.Size(41, 21);
            this.speed.TabIndex = 3;
            this.speed.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.speed.ValueChanged += new EventHandler(this.Speed_ValueChange);
            this.speed.Leave += new EventHandler(this.speed_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 20);
            this.label2.TabIndex = 6;
            this.label2.Text = "步进速度";
            // 
            // step
            // 
            this.step.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.step.Location = new System.Drawing.Point(78, 30);
            this.step.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.step.Name = "step";
            this.step.Size = new System.Drawing.Size(41, 21);
            this.step.TabIndex = 4;
            this.step.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.step.ValueChanged += new EventHandler(this.step_ValueChanged);
            this.step.Leave += new EventHandler(this.speed_Leave);
            // 
            // Slider_process
            // 
            this.Slider_process.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.Slider_process.AutoSize = false;
            this.Slider_process.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.Slider_process.LargeChange = 1;
            this.Slider_process.Location = new System.Drawing.Point(180, 14);
            this.Slider_process.Margin = new Padding(3, 0, 3, 15);
            this.Slider_process.Maximum = 1000;
            this.Slider_process.Name = "Slider_process";
            this.Slider_process.Size = new System.Drawing.Size(186, 28);
            this.Slider_process.TabIndex = 1;
            this.Slider_process.Scroll += new EventHandler(this.Slider_process_Scroll);
            this.Slider_process.ValueChanged += new EventHandler(this.Slider_process_ValueChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnToStart);
            this.flowLayoutPanel1.Controls.Add(this.btnBack);
            this.flowLayoutPanel1.Controls.Add(this.btnStart);
            this.flowLayoutPanel1.Controls.Add(this.btnGo);
            this.flowLayoutPanel1.Controls.Add(this.btnToend);
            this.flowLayoutPanel1.Controls.Add(this.Slider_process);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(23, 0);
            this.flowLayoutPanel1.Margin = new Padding(3, 0, 3, 15);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(594, 54);
            this.flowLayoutPanel1.TabIndex = 9;
            this.flowLayoutPanel1.Paint += new PaintEventHandler(this.flowLayoutPanel1_Paint);
            // 
            // btnToStart
            // 
            this.btnToStart.Anchor = AnchorStyles.Left;
            this.btnToStart.BackgroundImage = DigitalTwin.Properties.Resources.回到开始;
            this.btnToStart.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnToStart.FlatAppearance.BorderSize = 0;
            this.btnToStart.FlatStyle = FlatStyle.Flat;
            this.btnToStart.Location = new System.Drawing.Point(3, 13);
            this.btnToStart.Margin = new Padding(3, 0, 3, 15);
            this.btnToStart.Name = "btnToStart";
            this.btnToStart.Size = new System.Drawing.Size(28, 29);
            this.btnToStart.TabIndex = 0;
            this.btnToStart.UseVisualStyleBackColor = true;
            this.btnToStart.Click += new EventHandler(this.btnToStart_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.None;
            this.btnBack.BackgroundImage = DigitalTwin.Properties.Resources.后退;
            this.btnBack.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Location = new System.Drawing.Point(37, 13);
            this.btnBack.Margin = new Padding(3, 0, 3, 15);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(28, 29);
            this.btnBack.TabIndex = 3;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnStart
            // 
            this.btnStart.Anchor = AnchorStyles.None;
            this.btnStart.BackgroundImage = DigitalTwin.Properties.Resources.透明播放;
            this.btnStart.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatStyle = FlatStyle.Flat;
            this.btnStart.Location = new System.Drawing.Point(71, 12);
            this.btnStart.Margin = new Padding(3, 0, 3, 12);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(35, 35);
            this.btnStart.TabIndex = 4;
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnGo
            // 
            this.btnGo.Anchor = AnchorStyles.None;
            this.btnGo.BackgroundImage = DigitalTwin.Properties.Resources.前进;
            this.btnGo.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnGo.FlatAppearance.BorderSize = 0;
            this.btnGo.FlatStyle = FlatStyle.Flat;
            this.btnGo.Location = new System.Drawing.Point(112, 13);
            this.btnGo.Margin = new Padding(3, 0, 3, 15);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(28, 29);
            this.btnGo.TabIndex = 5;
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            // 
            // btnToend
            // 
            this.btnToend.Anchor = AnchorStyles.None;
            this.btnToend.BackgroundImage = DigitalTwin.Properties.Resources.转到结束;
            this.btnToend.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnToend.FlatAppearance.BorderSize = 0;
            this.btnToend.FlatStyle = FlatStyle.Flat;
            this.btnToend.Location = new System.Drawing.Point(146, 13);
            this.btnToend.Margin = new Padding(3, 0, 3, 15);
            this.btnToend.Name = "btnToend";
            this.btnToend.Size = new System.Drawing.Size(28, 29);
            this.btnToend.TabIndex = 6;
            this.btnToend.UseVisualStyleBackColor = true;
            this.btnToend.Click += new EventHandler(this.btnToend_Click);
            // 
            // exit
            // 
            this.exit.BackgroundImage = DigitalTwin.Properties.Resources.完成;
            this.exit.BackgroundImageLayout = ImageLayout.Stretch;
            this.exit.FlatAppearance.BorderSize = 0;
            this.exit.FlatStyle = FlatStyle.Flat;
            this.exit.ForeColor = System.Drawing.Color.Transparent;
            this.exit.Location = new System.Drawing.Point(134, 9);
            this.exit.Name = "exit";
            this.exit.Size = new System.Drawing.Size(24, 24);
            this.exit.TabIndex = 9;
            this.exit.UseVisualStyleBackColor = true;
            this.exit.Visible = false;
            this.exit.Click += new EventHandler(this.exit_Click);
            // 
            // simulateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(613, 58);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "simulateForm";
            this.Text = "simulateForm";
            this.Load += new EventHandler(this.simulateForm_Load_1);
            this.SizeChanged += new EventHandler(this.ResetButtonSize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.speed).EndInit();
            ((ISupportInitialize)this.step).EndInit();
            ((ISupportInitialize)this.Slider_process).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Carries whether playback has just started (true) or ended (false).
    /// </summary>
    public class FormSimulationEventArgs : EventArgs
    {
        public bool isSimulating;
    }

}
