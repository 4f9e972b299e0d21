/*
 * Shows and edits per-robot line-laser settings, keeps each robot's shared-memory status block
 * current, and runs firmware upgrades for the selected robot. The duty cycle is staged in a
 * per-robot array and sent to the device as soon as it changes. Save writes the staged values to
 * the config file, and cancel puts back the laser states and duty cycles recorded when the form
 * was shown. Three System.Timers timers poll on thread-pool threads: laser, link and sensor status
 * every 3000 ms, camera readiness every 300 ms, and the shared-memory push every 500 ms. They
 * update labels only for the selected robot, through BeginInvoke. An upgrade copies the chosen
 * file into unmanaged memory and hands it to a worker, which reports back through a static
 * callback.
 */
using valreVo;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmLaserSet : UserControl
    {

        /// <summary>
        /// Signature of the upgrade-completion callback; the flag is true only when the device call
        /// returned true.
        /// </summary>
        private delegate void signal_updateFinished(bool aIsSucceed);

        /// <summary>
        /// 升级线程
        /// </summary>
        class TDeviceUpdateThread
        {

            /// <summary>
            /// Unmanaged copy of the firmware image, owned by this object; run frees it after the
            /// device call, and the finalizer frees it if alreadySetData is still true.
            /// </summary>
            private unsafe byte* fileData;
            private int fileDataLen;
            /// <summary>
            /// True while fileData points at a live allocation made by setUpdateData; run clears it
            /// after freeing so the finalizer does not free it again.
            /// </summary>
            private bool alreadySetData = false;
            /// <summary>
            /// Robot index fixed at construction, so changing the form's selection during an
            /// upgrade does not redirect it.
            /// </summary>
            private readonly int mCurRobotIdx;
            public TDeviceUpdateThread(int aCurRobotIdx)
            {
                mCurRobotIdx = aCurRobotIdx;
            }

            unsafe ~TDeviceUpdateThread()
            {
                if (alreadySetData == true)
                {
                    Marshal.FreeHGlobal((IntPtr)fileData);
                }
            }

            /// <summary>
            /// Returns at once and runs the upgrade on the thread pool; setUpdateData must come
            /// first, otherwise fileDataLen is still 0 and run reports failure.
            /// </summary>
            public void start()
            {
                Task.Run(run);
            }

            private unsafe void run()
            {
                // A zero-length payload is reported as a failed upgrade through the same callback
                // as a real failure.
                if (fileDataLen <= 0)
                {
                    updateFinished(false);
                    Marshal.FreeHGlobal((IntPtr)fileData);
                    alreadySetData = false;
                    return;
                }

                // Blocking device call on the worker thread; updateFinished is therefore invoked
                // on this worker thread, which is why finishedUpdate marshals its UI work with
                // Invoke.
                if (ManageCpp.TLaserSystemRef.updateDevice(fileData, fileDataLen, mCurRobotIdx))
                {
                    TLogView.log(TLogLevel.eInfo, "升级成功");
                    updateFinished(true);
                }
                else
                {
                    TLogView.log(TLogLevel.eError, "升级失败");
                    updateFinished(false);
                }
                // Reached on both the success and failure paths, so the buffer is released exactly
                // once per run.
                Marshal.FreeHGlobal((IntPtr)fileData);
                alreadySetData = false;
            }

            /// <summary>
            /// Copies byte by byte into a fresh HGlobal block, so the caller may free its own
            /// buffer right after this returns; for a 4096-byte file the loop copies 4096 bytes and
            /// fileDataLen becomes 4096.
            /// </summary>
            public unsafe void setUpdateData(byte* afileData, int aDataLen)
            {
                fileData = (byte*)Marshal.AllocHGlobal(aDataLen);
                for (int i = 0; i < aDataLen; i++)
                {
                    fileData[i] = afileData[i];
                }
                fileDataLen = aDataLen;
                alreadySetData = true;
            }
        };
        /// <summary>
        /// Static, so it is shared by every instance of the form; each constructor adds its own
        /// finishedUpdate, and every completion calls all of them.
        /// </summary>
        private static signal_updateFinished updateFinished;
        /// <summary>
        /// Per-robot count of consecutive invalid sensor readings, used by checkSensorStatus to
        /// decide when to report a lost link.
        /// </summary>
        private readonly int[] getInfoFailedTimes = new int[Common.userConfig.maxDeviceNum];

        /// <summary>
        /// 更新温度的定时器
        /// </summary>
        System.Timers.Timer updateTemperature = null;

        /// <summary>
        /// Gate for OnDutyCycleOrFrequencyChanged; code clears it around programmatic changes to
        /// dsbxDutyCycle so loading a stored value is not sent to the device as an edit.
        /// </summary>
        private bool canSlotDo = false;

        //摄像头状态设置
        System.Timers.Timer updateCamStatus = null;
        /// <summary>
        /// Last camera state forwarded to each device; onSetCameraStatus contacts the device only
        /// when a new reading differs from it.
        /// </summary>
        bool[] lastSettedCamStatus = new bool[Common.userConfig.maxDeviceNum];

        System.Timers.Timer updateShareMemory = null;

        /// <summary>
        /// Staged duty cycle per robot; copied into the config only by btnSave_Click and discarded
        /// by showFrm on the next showing.
        /// </summary>
        private readonly double[] mCurDutyCycle = new double[Common.userConfig.maxDeviceNum];//占空比
        /// <summary>
        /// Laser on/off snapshot taken in showFrm, which btnCancel_Click restores.
        /// </summary>
        private bool[] lastLaserStatus = new bool[Common.userConfig.maxDeviceNum];
        /// <summary>
        /// Robot currently shown; timer callbacks update labels only when their robot index equals
        /// this.
        /// </summary>
        private int mCurRobotIdx = 0;

        /// <summary>
        /// Set once a robot's link loss has been logged, so each outage gives one error entry and
        /// one recovery entry rather than one per poll.
        /// </summary>
        readonly bool[] linkStateWarningFlag = new bool[Common.userConfig.maxDeviceNum];

        /// <summary>
        /// 线激光延时设置标志位
        /// </summary>
        private readonly bool[] mLatencySeted = new bool[Common.userConfig.maxDeviceNum];
        /// <summary>
        /// InitializeComponent must run before initFrm, which fills and selects items in controls
        /// it creates.
        /// </summary>
        public frmLaserSet(int aCamDeviceNum)
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);
            LanguageHelper.LoadLanguage_Control(this, typeof(frmLaserSet));
            initFrm(aCamDeviceNum);
            updateFinished += finishedUpdate;
            // mCurRobotIdx is 0 here, so only robot 0 gets the latency call now; the stored result
            // lets checkeLinkLatencyStatus retry any robot that has not succeeded.
            mLatencySeted[mCurRobotIdx] = ManageCpp.TLaserSystemRef.setLinkLatency(10000, mCurRobotIdx);
        }

        /// <summary>
        /// Stops any running timers when the form is collected; the subscriptions to Common events
        /// are left in place.
        /// </summary>
        ~frmLaserSet()
        {
            if (updateTemperature != null)
            {
                if (updateTemperature.Enabled == true)
                {
                    updateTemperature.Stop();
                }
            }

            if (updateCamStatus != null)
            {
                if (updateCamStatus.Enabled == true)
                {
                    updateCamStatus.Stop();
                }
            }
            if (updateShareMemory != null)
            {
                if (updateShareMemory.Enabled == true)
                {
                    updateShareMemory.Stop();
                }
            }

        }

        private void initFrm(int aCamDeviceNum)
        {
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                // The cast truncates the stored double, so a configured 37.8 is staged as 37.
                mCurDutyCycle[i] = (int)Common.userConfig.laserDutyCycle[i];
            }
            // Only aCamDeviceNum entries are listed, labelled from 1, while the per-robot arrays
            // stay sized by maxDeviceNum.
            for (int i = 0; i < aCamDeviceNum; i++)
                cbxRobotIdx.Items.Add(string.Format("机械臂{0}", i + 1));

            // Needs at least one item, since setting index 0 on an empty ComboBox throws; this
            // raises cbxRobotIdx_SelectedIndexChanged, which sets canSlotDo to true.
            cbxRobotIdx.SelectedIndex = 0;
            mCurRobotIdx = 0;
            // With a single device the robot selector is hidden.
            tlpRobotIdx.Visible = (aCamDeviceNum == 1) ? false : true;


            // Created but not started; startUpdateTimer starts all three timers when
            // Common.frmLoadTimer fires.
            updateTemperature = new System.Timers.Timer(3000)
            {
                AutoReset = true,//设置是执行一次（false）还是一直执行(true)； 
            };
            Array.Clear(getInfoFailedTimes, 0, getInfoFailedTimes.Length);

            //摄像头状态相关
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                lastSettedCamStatus[i] = false;
            }

            // Camera readiness is polled far more often (300 ms) than sensor status (3000 ms).
            updateCamStatus = new System.Timers.Timer(300)
            {
                AutoReset = true,//设置是执行一次（false）还是一直执行(true)； 
            };

            updateShareMemory = new System.Timers.Timer(500)
            {
                AutoReset = true,//设置是执行一次（false）还是一直执行(true)； 
            };


            // These handlers are subscribed once here; the enable...Timer methods remove and
            // re-add them, and each true call adds one more subscription, so a true that follows
            // no false makes the handler run twice per tick.
            updateTemperature.Elapsed += onUpdateStatusElapsed;
            updateCamStatus.Elapsed += onSetCameraStatus;
            // Pushes every slot up to maxDeviceNum, not only the robots listed in the selector, in
            // parallel.
            updateShareMemory.Elapsed += (sender, e) =>
            {
                Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
                {
                    Common.VisionSystem.setWeldTrackStatus(Common.ShareMemory[aRobotIdx], aRobotIdx);
                });
            };

            Common.enableLaserStatusCheckingTimer += enableLaserStatusCheckingTimer;
            Common.enableCameraStatusCheckingTimer += enableCameraStatusCheckingTimer;
            // One-shot hook; startUpdateTimer unsubscribes itself after the first call.
            Common.frmLoadTimer += startUpdateTimer;//用于开启定时器



            //控件效应
            dsbxDutyCycle.ValueChanged += (sender, e) => { slideDutyCycle.Value = (int)dsbxDutyCycle.Value; };
            // Two-way sync stops after one round because ValueChanged fires only on a real change:
            // moving the slider to 40 sets the box to 40, the box sets the slider to 40 again, and
            // nothing changes.
            slideDutyCycle.ValueChanged += (sender, e) => { dsbxDutyCycle.Value = slideDutyCycle.Value; };

            // Only the box is wired to the device handler; slider moves reach it through the sync
            // above.
            dsbxDutyCycle.ValueChanged += OnDutyCycleOrFrequencyChanged;

            //当鼠标悬停于numericUpDown上方时，禁用鼠标滚轮
            dsbxDutyCycle.MouseWheel += (sender, e) => { ((HandledMouseEventArgs)e).Handled = true; };
        }

        public void showFrm()
        {
            // Cleared first so that loading the staged values into the controls below is not sent
            // to the device.
            canSlotDo = false;


            mCurRobotIdx = 0;
            // Raises SelectedIndexChanged only if the index actually changes from its current
            // value.
            cbxRobotIdx.SelectedIndex = mCurRobotIdx;

            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                // Reloads staged duty cycles from the config, dropping any unsaved edits from a
                // previous showing.
                mCurDutyCycle[i] = (int)Common.userConfig.laserDutyCycle[i];
            }

            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
                lastLaserStatus[i] = ManageCpp.TLaserSystemRef.isLaserOn(i);

            mCurRobotIdx = 0;
            dsbxDutyCycle.Value = (decimal)mCurDutyCycle[mCurRobotIdx];
            slideDutyCycle.Value = (int)mCurDutyCycle[mCurRobotIdx];


            btnUpdate.Enabled = true;
            btnUpdate.Text = upDataText;
            // Hides a progress bar left visible by an earlier upgrade.
            if (proBarSession.Visible == true)
            {
                proBarSession.Visible = false;
            }

            if (ManageCpp.TLaserSystemRef.isLaserOn(mCurRobotIdx))
            {
                btnOpenOrCloseLaser.Text = closeLaserText;
                lblLaserEnable.Text = openLaserEnableText;
            }
            else
            {
                btnOpenOrCloseLaser.Text = openLaserText;
                lblLaserEnable.Text = closeLaserEnableText;
            }

            // Firmware upgrade is offered only in expert mode.
            btnUpdate.Visible = Common.userConfig.authority == TAuthority.eExpertMode;

            // btnSave_Click and btnCancel_Click set this event to null, so each showing adds a
            // fresh subscription.
            Common.closeMelriNexWindow += btnCancel_Click;
            canSlotDo = true;
        }

        private void startUpdateTimer()
        {
            updateTemperature.Start();
            updateCamStatus.Start();
            updateShareMemory.Start();

            // Unsubscribes after the first run, so later firings of frmLoadTimer do not restart
            // the timers.
            Common.frmLoadTimer -= startUpdateTimer;//单次加载，这里需要将绑定解绑
        }

        /// <summary>
        /// Lets other code suspend and resume the status poll without stopping the timer itself.
        /// </summary>
        private void enableLaserStatusCheckingTimer(bool aState)
        {
            if (aState)
            {
                updateTemperature.Elapsed += onUpdateStatusElapsed;
            }
            else
            {
                updateTemperature.Elapsed -= onUpdateStatusElapsed;
            }
        }

        private void enableCameraStatusCheckingTimer(bool aState)
        {
            if (aState)
            {
                updateCamStatus.Elapsed += onSetCameraStatus;
            }
            else
            {
                updateCamStatus.Elapsed -= onSetCameraStatus;
            }
        }

        /// <summary>
        /// Only robots whose staged value differs from the config are written and logged; detection
        /// is paused for every robot whose laser is off, whether or not its value changed.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // 保存所有参数
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                if (Common.userConfig.laserDutyCycle[i] != mCurDutyCycle[i])
                {
                    Common.userConfig.laserDutyCycle[i] = mCurDutyCycle[i];

                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}的占空比修改为：{1}", i + 1, mCurDutyCycle[i]));
                }

                Common.VisionSystem.setDetectThreadPause(!ManageCpp.TLaserSystemRef.isLaserOn(i), i);
            }

            // The config is written to disk before the view switches, and the switch happens
            // whether or not any value changed.
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
            Common.frmChange(TFrmType.eModelSet);
            
            // Clears every subscriber of the event, not only this form's handler.
            Common.closeMelriNexWindow = null;
        }

        /// <summary>
        /// Duty-cycle edits were already sent to the devices live, so cancelling must actively put
        /// back the device state, not just drop the staged values.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                if (lastLaserStatus[i] != ManageCpp.TLaserSystemRef.isLaserOn(i))
                {
                    // A laser that was on is reopened with the config's port, frequency and duty
                    // cycle; one that was off is closed.
                    if (lastLaserStatus[i])
                        ManageCpp.TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[i], (int)Common.userConfig.laserFrequency[i],
                    (int)Common.userConfig.laserDutyCycle[i], i);
                    else
                        ManageCpp.TLaserSystemRef.closeDeviceLaser(i);
                }
                //如果激光处于打开状态，则还原占空比设置
                else if (ManageCpp.TLaserSystemRef.isLaserOn(i))
                {
                    // State unchanged and laser on: the config duty cycle is sent again to undo
                    // any live edit.
                    ManageCpp.TLaserSystemRef.setDutyCycle((int)Common.userConfig.laserFrequency[i],
                    (int)Common.userConfig.laserDutyCycle[i], i);
                }
                // As in save, detection is paused for every robot whose laser ends up off.
                Common.VisionSystem.setDetectThreadPause(!ManageCpp.TLaserSystemRef.isLaserOn(i), i);
            }
            Common.closeMelriNexWindow = null;
            Common.frmChange(TFrmType.eModelSet);
        }

        /// <summary>
        /// 状态刷新定时器
        /// </summary>
        private void onUpdateStatusElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread every 3000 ms; each robot is handled in parallel inside
            // its own try, so an exception for one robot is logged and does not stop the others.
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
            {
                // With no camera, or a "melrinex" client while no device is loaded, default healthy
                // status is published instead of polling hardware.
                bool actBriteroClient = !Common.VisionSystem.isDeviceLoaded() && Common.runningConfig.clientStr == "melrinex";
                if (Common.userConfig.cameraConfig[aRobotIdx].cameraType == ManageCpp.TCamType.eCAMTYPE_NO_CAMERA || actBriteroClient)
                {
                    setDefaultShareMemory(aRobotIdx);
                }
                else
                {
                    try
                    {
                        // Order per robot: laser state, then a latency retry, then sensors only if
                        // the port is open, and the camera type is written last on every path that
                        // does not throw.
                        checkLaserStatus(aRobotIdx);
                        checkeLinkLatencyStatus(aRobotIdx);
                        if (ManageCpp.TLaserSystemRef.isPortOn(aRobotIdx))
                        {
                            checkSensorStatus(aRobotIdx);
                        }
                        else
                        {
                            // Labels are touched only once the control has a window handle and
                            // only for the robot being shown.
                            if (IsHandleCreated && mCurRobotIdx == aRobotIdx)
                            {
                                lblCurTemperature.BeginInvoke(new Action(() =>
                                {
                                    lblCurTemperature.Text = $"传感器温度: XXX";
                                }));
                            }

                            // A closed port reports the link as down at once, without the
                            // five-failure count used for invalid readings.
                            Common.ShareMemory[aRobotIdx].setComStatus(false);//表示连接断开，寻缝器发生异常
                        }
                        Common.ShareMemory[aRobotIdx].setCameraType(Common.userConfig.cameraConfig[aRobotIdx].cameraType);		// 写入给焊接那边摄像头类型
                    }
                    catch (Exception ex)
                    {
                        TLogView.log(TLogLevel.eError, ex.Message + ", onUpdateStatusElapsed异常！\n" + ex.StackTrace);
                    }
                }
            });
        }

        /// <summary>
        /// 检查激光状态
        /// </summary>
        /// <param name="aRobotIdx"></param>
        private void checkLaserStatus(int aRobotIdx)
        {
            // Reads the device each poll and mirrors it into both the labels and shared memory, so
            // the UI follows laser changes made outside this form.
            if (ManageCpp.TLaserSystemRef.isLaserOn(aRobotIdx))
            {
                if (IsHandleCreated && mCurRobotIdx == aRobotIdx)
                {
                    lblLaserEnable.BeginInvoke(new Action(() =>
                    {
                        lblLaserEnable.Text = openLaserEnableText;
                    }));

                    btnOpenOrCloseLaser.BeginInvoke(new Action(() =>
                    {
                        btnOpenOrCloseLaser.Text = closeLaserText;
                    }));
                }

                Common.ShareMemory[aRobotIdx].setLaserDeviceStatus(true);
            }
            else
            {
                if (IsHandleCreated && mCurRobotIdx == aRobotIdx)
                {
                    lblLaserEnable.BeginInvoke(new Action(() =>
                    {
                        lblLaserEnable.Text = closeLaserEnableText;
                    }));

                    btnOpenOrCloseLaser.BeginInvoke(new Action(() =>
                    {
                        btnOpenOrCloseLaser.Text = openLaserText;
                    }));

                }

                Common.ShareMemory[aRobotIdx].setLaserDeviceStatus(false);
            }
        }

        /// <summary>
        /// 检查延时设置情况
        /// </summary>
        /// <param name="aRobotIdx"></param>
        private void checkeLinkLatencyStatus(int aRobotIdx)
        {
            // Retries only while the earlier attempt failed and the port is open; once a call
            // returns true, that robot is never retried.
            if (mLatencySeted[aRobotIdx] == false && ManageCpp.TLaserSystemRef.isPortOn(aRobotIdx))
            {
                mLatencySeted[aRobotIdx] = ManageCpp.TLaserSystemRef.setLinkLatency(10000, aRobotIdx);
            }
        }

        /// <summary>
        /// 加载固件版本到运行期配置
        /// </summary>
        private void loadFirmwareVersion(int aRobotIdx)
        {
            // A non-zero value means it is already cached, since it is set once per run.
            if (Common.runningConfig.firmwareVersion[aRobotIdx] != 0)
            {
                return;
            }

            string programInfo = ManageCpp.TLaserSystemRef.getProgramInfo(aRobotIdx);
            // Dots are removed before parsing, e.g. "1.2.3" becomes "123" and is stored as 123;
            // any other non-digit left in the string makes int.Parse throw.
            string CPLD_VERSION = programInfo.Replace(".", "");    //版本号中的"."号去掉
            // An empty reply leaves the value at 0, so the next call tries again.
            if (CPLD_VERSION == "")
            {
                return;
            }

            Common.runningConfig.firmwareVersion[aRobotIdx] = int.Parse(CPLD_VERSION);  //保存在运行变量中，启动后不再更改
        }

        /// <summary>
        /// 设置默认共享内存
        /// </summary>
        /// <param name="aRobotIdx"></param>
        private void setDefaultShareMemory(int aRobotIdx)
        {
            // Reports a healthy link, shield and camera with zeroed sensors and an empty
            // mechanical context, and unpauses detection, for robots that have no real device to
            // poll.
            Common.ShareMemory[aRobotIdx].setLaserDeviceStatus(false);
            Common.ShareMemory[aRobotIdx].setComStatus(true);
            Common.ShareMemory[aRobotIdx].setShieldStatus(true);
            Common.ShareMemory[aRobotIdx].setCameraStatus(true);
            Common.ShareMemory[aRobotIdx].setSensorState(0, 0);
            Common.ShareMemory[aRobotIdx].setMechanicalContext(new ManageCpp.TWeldTrackMechanicalContext());
            Common.ShareMemory[aRobotIdx].setCameraType(ManageCpp.TCamType.eCAMTYPE_NO_CAMERA);
            Common.VisionSystem.setDetectThreadPause(false, aRobotIdx);
        }
        /// <summary>
        /// 检查传感器状态
        /// </summary>
        /// <param name="aRobotIdx"></param>
        private void checkSensorStatus(int aRobotIdx)
        {
            #region hall&temperature

            ManageCpp.TDeviceStatus info = new ManageCpp.TDeviceStatus();
            info = ManageCpp.TLaserSystemRef.getDeviceSensorStatus(aRobotIdx);
            // One runningConfig field shared by all robots, written from parallel iterations, so
            // it holds whichever robot's reading was stored last.
            Common.runningConfig.sensorStatus = info;//将最新传感器状态存放在运行变量中

            if (info.dataIsValid == false)
            {
                if (IsHandleCreated && mCurRobotIdx == aRobotIdx)
                    lblCurTemperature.BeginInvoke(new Action(() =>
                    {
                        lblCurTemperature.Text = "获取传感器状态失败";
                    }));

                // Grows only on invalid readings and is reset below by a valid one.
                getInfoFailedTimes[aRobotIdx]++;
                // Five consecutive invalid readings, about 15 s at the 3 s poll, before the link
                // is reported down. The counter then restarts, so the report repeats every five
                // failures. Each robot has its own counter, reset by its own valid reading.
                if (getInfoFailedTimes[aRobotIdx] >= 5)
                {
                    Common.ShareMemory[aRobotIdx].setComStatus(false);//表示连接断开，寻缝器发生异常
                    getInfoFailedTimes[aRobotIdx] = 0;

                    // The error is logged on the first report of an outage only; later reports
                    // within the same outage are silent.
                    if (!linkStateWarningFlag[aRobotIdx])
                    {
                        TLogView.log(TLogLevel.eError, string.Format("机械臂{0}获取传感器状态失败，请检查寻缝器连接状态！", aRobotIdx + 1));
                        linkStateWarningFlag[aRobotIdx] = true;
                    }
                }
            }
            else
            {
                // A valid reading clears the failure count and, if an outage had been logged, logs
                // the reconnection once.
                getInfoFailedTimes[aRobotIdx] = 0;
                if (linkStateWarningFlag[aRobotIdx])
                {
                    TLogView.log(TLogLevel.eInfo, string.Format("机械臂{0}获取传感器状态成功，已重新连接寻缝器！", aRobotIdx + 1));
                    linkStateWarningFlag[aRobotIdx] = false;
                }

                //传感器数据有效 则进行温湿度显示
                string str = string.Format("温度: {0:D},湿度:{1:D}", info.temperatureSensorVal, info.humiditySensorVal);
                if (IsHandleCreated && mCurRobotIdx == aRobotIdx)
                    lblCurTemperature.BeginInvoke(new Action(() =>
                    {
                        lblCurTemperature.Text = str;
                    }));

                //设置共享内存
                Common.ShareMemory[aRobotIdx].setSensorState(info.temperatureSensorVal, info.humiditySensorVal);
                // In debug mode the shield is always reported present, whatever the hall sensor
                // reads.
                if (info.hallSensorStatus && !Common.runningConfig.isDebugMode)
                {
                    Common.ShareMemory[aRobotIdx].setShieldStatus(false);

                    if (IsHandleCreated && mCurRobotIdx == aRobotIdx) lblHallSensorStatus.BeginInvoke(new Action(() =>
                    {
                        lblHallSensorStatus.Text = "保护镜片缺失!";
                    }));
                }
                else
                {
                    Common.ShareMemory[aRobotIdx].setShieldStatus(true);

                    if (IsHandleCreated && mCurRobotIdx == aRobotIdx) lblHallSensorStatus.BeginInvoke(new Action(() =>
                    {
                        lblHallSensorStatus.Text = "";
                    }));
                }
            }
            #endregion
        }

        /// <summary>
        /// 设置摄像头电源状态
        /// </summary>
        private void onSetCameraStatus(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs every 300 ms on a thread-pool thread; the parameter name is built per robot,
            // e.g. "cameraReady0" for robot 0.
            Parallel.For(0, Common.userConfig.maxDeviceNum, aRobotIdx =>
            {
                bool actBriteroClient = !Common.VisionSystem.isDeviceLoaded() && Common.runningConfig.clientStr == "melrinex";
                if (Common.userConfig.cameraConfig[aRobotIdx].cameraType == ManageCpp.TCamType.eCAMTYPE_NO_CAMERA || actBriteroClient)
                {
                    return;
                }
                try
                {
                    bool isConnect = Common.VisionSystem.APPgetParamBool($"cameraReady{aRobotIdx}");
                    // Shared memory gets every reading, while the device below gets only changes.
                    Common.ShareMemory[aRobotIdx].setCameraStatus(isConnect);

                    // lastSettedCamStatus starts false, so a first reading of true is sent to the
                    // device and a first reading of false is not.
                    if (isConnect == lastSettedCamStatus[aRobotIdx])
                    {
                        return;
                    }
                    else
                    {
                        ManageCpp.TLaserSystemRef.setDeviceCameraStatus(isConnect, aRobotIdx);

                        lastSettedCamStatus[aRobotIdx] = isConnect;
                        TLogView.log(TLogLevel.eInfo, "on_setCameraStatus");
                    }
                }
                catch (Exception ex)
                {
                    TLogView.log(TLogLevel.eError, ex.Message + ", onSetCameraStatus异常！\n" + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// 开启或关闭线激光相关
        /// </summary>
        private void btnOpenOrCloseLaser_Click(object sender, EventArgs e)
        {
            // Invoke runs synchronously here because a click arrives on the UI thread;
            // btnUpdate_Click also calls this method, with null arguments.
            btnOpenOrCloseLaser.Invoke(new Action(() =>
            {
                btnOpenOrCloseLaser.Enabled = false;
            }));

            // The device call runs on the UI thread, so the form does not respond until it
            // returns.
            if (ManageCpp.TLaserSystemRef.isLaserOn(mCurRobotIdx))
            {
                ManageCpp.TLaserSystemRef.closeDeviceLaser(mCurRobotIdx);
            }
            else
            {
                // Opens with 10000 in the slot where cancel passes the config frequency, and with
                // the box's current duty cycle rather than the config value.
                ManageCpp.TLaserSystemRef.openDeviceLaser(Common.userConfig.comPortName[mCurRobotIdx], 10000, (int)dsbxDutyCycle.Value,
                    mCurRobotIdx);
            }

            btnOpenOrCloseLaser.Invoke(new Action(() =>
            {
                btnOpenOrCloseLaser.Enabled = true;
            }));

            // Detection is paused exactly when the laser ends up off.
            Common.VisionSystem.setDetectThreadPause(!ManageCpp.TLaserSystemRef.isLaserOn(mCurRobotIdx), mCurRobotIdx);
        }

        /// <summary>
        /// 升级
        /// </summary>
        private unsafe void btnUpdate_Click(object sender, EventArgs e)
        {

            // Order: pick a file, stop the status poll, turn the laser off, wait 300 ms, read the
            // file, copy it to unmanaged memory and start the worker; polling resumes in
            // finishedUpdate or on each early return.
            OpenFileDialog dia = new OpenFileDialog();

            dia.Title = "选择升级文件";
            dia.Filter = "AFM(*.AFM)|*.AFM";
            String fileName = "";//文件名
            if (dia.ShowDialog() == DialogResult.OK)
                fileName = dia.FileName;

            // A cancelled dialog leaves fileName empty and is logged as a failure.
            if (fileName == "")
            {
                TLogView.log(TLogLevel.eError, "选择升级文件失败");
            }
            else
            {
                updateTemperature.Stop();
                if (ManageCpp.TLaserSystemRef.isLaserOn(mCurRobotIdx))
                    btnOpenOrCloseLaser_Click(null, null);
                Thread.Sleep(300);
                BinaryReader fileRead;
                try
                {
                    fileRead = new BinaryReader(new FileStream(fileName, FileMode.Open));
                }
                catch (Exception)
                {
                    TLogView.log(TLogLevel.eError, "打开升级文件失败");
                    updateTemperature.Start();
                    return;
                }
                long fileSize = fileRead.BaseStream.Length;
                // An empty file is rejected here, before any UI change or allocation.
                if (fileSize == 0)
                {
                    TLogView.log(TLogLevel.eError, "升级文件为空");
                    fileRead.Close();
                    updateTemperature.Start();
                    return;
                }
                byte[] fileData = fileRead.ReadBytes((int)fileSize);
                fileRead.Close();

                //启动进度条
                proBarSession.Minimum = 0;
                // The bar is shown but not advanced here; finishedUpdate sets it to 0 and hides
                // it.
                proBarSession.Maximum = 100;
                proBarSession.Visible = true;
                btnUpdate.Enabled = false;
                btnUpdate.Text = upDatingText;

                //byte[]->ByteScan*
                byte* pFileData = (byte*)Marshal.AllocHGlobal((int)fileSize);
                // Copies fileSize bytes from the managed array into the HGlobal block.
                for (int i = 0; i < fileSize; i++)
                {
                    pFileData[i] = fileData[i];
                }
                // Gets the robot index now, so later selection changes do not affect this upgrade.
                TDeviceUpdateThread updateThread = new TDeviceUpdateThread(mCurRobotIdx);
                updateThread.setUpdateData(pFileData, (int)fileSize);
                updateThread.start();
                // Safe to free at once because setUpdateData has already made its own copy.
                Marshal.FreeHGlobal((IntPtr)pFileData);
            }
        }

        /// <summary>
        /// Runs on the upgrade worker thread, so every UI change goes through Invoke.
        /// </summary>
        private void finishedUpdate(bool aIsSucceed)
        {
            updateTemperature.Start();
            proBarSession.Invoke(new Action(() =>
            {
                proBarSession.Value = 0;
            }));
            btnUpdate.Invoke(new Action(() =>
            {
                btnUpdate.Enabled = true;
                btnUpdate.Text = upDataText;
            }));
            // Blocks only the worker thread, keeping the bar visible for one second before hiding
            // it.
            Thread.Sleep(1000);
            proBarSession.Invoke(new Action(() =>
            {
                proBarSession.Visible = false;
            }));
        }

        /// <summary>
        /// Stores the staged value and then sends it to the device on the thread pool; the lambda
        /// reads mCurRobotIdx when it runs, not when the event fired.
        /// </summary>
        private async void OnDutyCycleOrFrequencyChanged(object sender, EventArgs e)
        {
            // Ignores changes made while code is loading values into the controls.
            if (!canSlotDo) return;
            mCurDutyCycle[mCurRobotIdx] = (double)dsbxDutyCycle.Value;
            await Task.Run(() =>
            {
                ManageCpp.TLaserSystemRef.setDutyCycle(10000, (int)mCurDutyCycle[mCurRobotIdx], mCurRobotIdx);
            });
        }

        /// <summary>
        /// The gate is cleared while the selected robot's staged value is loaded, so switching
        /// robots sends nothing to the device; the slider follows through the sync handlers, and
        /// the laser labels catch up on the next status poll.
        /// </summary>
        private void cbxRobotIdx_SelectedIndexChanged(object sender, EventArgs e)
        {
            canSlotDo = false;
            mCurRobotIdx = cbxRobotIdx.SelectedIndex;
            dsbxDutyCycle.Value = (decimal)mCurDutyCycle[mCurRobotIdx];
            canSlotDo = true;
        }


        //Variables
        [JsonIgnore]
        private string upDataText = "固件升级";
        /// <summary>
        /// Button text shown while an upgrade is running; upDataText is put back by showFrm and
        /// finishedUpdate.
        /// </summary>
        [JsonIgnore]
        private string upDatingText = "固件升级中";
        [JsonIgnore]
        private string openLaserText = "打开";
        [JsonIgnore]
        private string closeLaserText = "关闭";

        /// <summary>
        /// Label texts picked by showFrm and checkLaserStatus from the laser's live on/off state.
        /// </summary>
        [JsonIgnore]
        private string openLaserEnableText = "线激光：开";
        [JsonIgnore]
        private string closeLaserEnableText = "线激光：关";
    }

}
