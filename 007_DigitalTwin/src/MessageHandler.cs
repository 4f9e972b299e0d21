/*
 * Receives framed JSON commands from a TCP client, runs them against the numerical-control core
 * through Proxy and the main window, and writes JSON replies back to the same client. Handle
 * strips the "#dgttwin" frame marker and parses the text, and Execute routes each command. Status
 * and log queries are answered at once. Everything else is record-logged, checked for busy state
 * and loaded context, then dispatched by command number to the captured synchronization context.
 * Numbers below 65536 go to immediateCmd, a fixed list goes to waitCmd, 65553 goes to ThreadTask,
 * and the rest go to taskCmd, which is tracked by a task id. progressMap ties a task id to its
 * progress so that QueryStatus can report how long-running commands are going.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Threading;
using System.Runtime.Remoting.Messaging;
using Microsoft.Win32;
using Fluent;
using System.Windows.Controls;
using System.Windows.Input;using System.Threading.Tasks;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// One instance serves the messages passed to Handle. The last sender and the progress table
    /// are kept as instance state between calls.
    /// </summary>
    class MessageHandler : MessageHandlerBase
    {
        /// <summary>
        /// Overwritten by every Handle call, so each reply goes to the client that sent the most
        /// recent message, even when the reply comes from work posted earlier.
        /// </summary>
        private TcpClient m_current_client;
        /// <summary>
        /// Captured at construction and used to marshal command work onto that thread. Post queues
        /// the delegate and returns at once. Send blocks the receiving thread until the delegate
        /// has run.
        /// </summary>
        private SynchronizationContext m_syn_context;
        /// <summary>
        /// Set to true by OnLoadView, which runs through the synchronization context. Execute polls
        /// it before starting a context load, so it is static and shared across instances.
        /// </summary>
        public static bool m_need_to_update_view = false;
        /// <summary>
        /// Raised with true just before each blocking Proxy call is moved to a background task, and
        /// with false once that task has finished.
        /// </summary>
        public static event ProtectMutiThread m_protect_muti_thread;
        /// <summary>
        /// Maps a task id to progress: 0 when taskCmd work is queued, 100 when it finishes, and -1
        /// when a plan command reports failure. QueryStatus turns these values into a status code.
        /// </summary>
        private Dictionary<string, double> progressMap = new Dictionary<string, double>();
        /// <summary>
        /// Per-task payloads that QueryStatus attaches as "return" when the task id is present
        /// here.
        /// </summary>
        private Dictionary<string, JArray> returnMap = new Dictionary<string, JArray>();
        public MessageHandler()
        {
            // SynchronizationContext.Current belongs to the constructing thread, so the handler
            // must be built on the thread whose context should run the commands.
            m_syn_context = SynchronizationContext.Current;
        }
        /// <summary>
        /// Entry point for one received message. It records the sender for later replies, extracts
        /// the JSON before the frame marker, and hands the parsed object to Execute.
        /// </summary>
        public override void Handle(TCPMessage msg)
        {
            m_current_client = msg.client;
            string strcmd = msg.message;
            // A message without the marker is dropped silently. Only the text before the first
            // marker is used, so for "{\"cmd\":27}#dgttwin{...}" only "{\"cmd\":27}" is parsed.
            int index = strcmd.IndexOf("#dgttwin");
            if(index < 0)
            {
                return;
            }
            strcmd = strcmd.Substring(0, index);

            JObject cmd;
            try
            {
                // Text that is not a JSON object is logged at level 3 together with the raw text,
                // and no reply is sent.
                cmd = JObject.Parse(strcmd);
            }
            catch(Exception)
            {
                Proxy.AddLog(LanguageManager.Instance["main_invalid_tcp_msg"] + strcmd, 3);
                return;
            }

            Execute(cmd);
        }

        /// <summary>
        /// Routes a parsed command. If "cmd" is missing or not an integer, int.Parse or the indexer
        /// throws before any routing takes place.
        /// </summary>
        private void Execute(JObject json_cmd)
        {
            int cmd_id = int.Parse(json_cmd["cmd"].ToString());
            switch (cmd_id)
            {
                // Status and log queries skip record logging and both state checks, so a client
                // can poll a task while another command holds the worker.
                case 65538:
                    QueryStatus(json_cmd);
                    break;
                case 65541:
                    QueryLog(json_cmd);
                    break;
                default:
                    {
                        // Every other command is written to the record log before the checks, so
                        // rejected commands appear there too.
                        Proxy.AddRecordLog(json_cmd.ToString());
                        // The busy check comes first. A command refused there gets an IsBusy reply
                        // and never reaches the context check.
                        if (!CheckThreadState(json_cmd))
                            return;
                        if (!CheckContextLoadState(json_cmd))
                            return;

                        // 不占用线程同步执行指令 
                        if (cmd_id < 65536)
                        {
                            // Numbers below 65536 are queued without a reply from this path. Any
                            // feedback comes from immediateCmd's own logging and UI.
                            m_syn_context.Post((o) =>
                            {
                                immediateCmd(json_cmd);
                            }, null);                            
                        }
                        //占用多线程的指令 ，跳转到相应方法异步执行
                        else if (cmd_id == 65539 || cmd_id == 65540 || cmd_id == 65545 || cmd_id == 65546||cmd_id==65552 || cmd_id == 65554
                            || cmd_id == 66048|| cmd_id == 66000 || cmd_id == 66001 || cmd_id == 66002 || cmd_id == 65551 || cmd_id == 66003 || cmd_id == 66004
                            || cmd_id == 65555 || cmd_id == 65557 || cmd_id == 65558 || cmd_id == 65559 || cmd_id == 65560 || cmd_id == 65561)
                        {
                            // These commands are queued, and waitCmd sends one reply when it
                            // finishes, either the result or result false.
                            m_syn_context.Post((o) =>
                            {
                                waitCmd(json_cmd);
                            }, null);
                        }
                        else if (cmd_id == 65553)
                        {
                            // Send blocks only until ThreadTask reaches its first await, because
                            // an async void method returns to its caller at that point. The
                            // receiving thread therefore waits through the warning prompt but not
                            // through the path planning.
                            m_syn_context.Send((o) => 
                            {
                                ThreadTask(json_cmd);
                            },null);
                        }
                        else
                        {
                            // Any other number is treated as a tracked task. The client first gets
                            // a reply holding cmd, id and a new taskid, and must poll QueryStatus
                            // with that taskid to learn the outcome.
                            JObject task_start_result = new JObject();
                            task_start_result["cmd"] = json_cmd["cmd"];
                            task_start_result["id"] = json_cmd["id"];

                            TGuid guid = TGuid.CreateUuid();
                            string taskid = guid.toString();
                            task_start_result["taskid"] = taskid;
                            // Progress is set to 0 before the reply is sent, so a status query
                            // that arrives at once reports "running" and not "not found".
                            progressMap[taskid] = 0;

                            Send(task_start_result);
                            // Only a context load first raises the view-update flag on the context
                            // thread.
                            if (cmd_id == 65537)
                            {
                                m_syn_context.Send(OnLoadView, null);
                                // Blocks the receiving thread, polling every 100 ms, until
                                // m_need_to_update_view turns false again. taskCmd is not posted
                                // until that happens.
                                while (m_need_to_update_view)
                                {
                                    Thread.Sleep(100);
                                }
                            }
                            // Work is queued, not run. The task id reply has already gone out by
                            // the time taskCmd starts.
                            m_syn_context.Post((o) =>
                            {
                                taskCmd(json_cmd, taskid);
                            }, null);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Replies with status and progress for the task id in the query. Status 1 means unknown or
        /// failed, 0 means running, and -1 means finished.
        /// </summary>
        private void QueryStatus(JObject json_cmd)
        {
            JObject task_status = new JObject();
            task_status["cmd"] = int.Parse(json_cmd["cmd"].ToString());
            task_status["id"] = json_cmd["id"];
            task_status["return"] = "";

            // The id is upper-cased before lookup, so only keys stored in upper case can match.
            string taskid = json_cmd["taskid"].ToString().ToUpper();
            if (progressMap.ContainsKey(taskid))
            {
                double progress = progressMap[taskid];
                // Failure (-1) is reported the same way as an unknown task: status 1 with progress
                // 0.
                if (progress < 0)
                {
                    task_status["status"] = 1;
                    task_status["progress"] = 0;
                }
                else
                {
                    // Progress above 99 counts as done. For example, 100 gives status -1, and 50
                    // gives status 0 with progress 50.
                    if (progress > 99)
                    {
                        task_status["status"] = -1;//任务完成
                    }
                    else//running
                    {
                        task_status["status"] = 0;
                    }
                    task_status["progress"] = progress;
                }
            }
            else
            {
                task_status["status"] = 1;//任务不存在
                task_status["progress"] = 0;
            }
            // When a payload exists it replaces "return" and the full reply is record-logged.
            // Otherwise "return" stays an empty string.
            if (returnMap.ContainsKey(taskid))
            {
                task_status["return"] = returnMap[taskid];
                Proxy.AddRecordLog(task_status.ToString());
            }
            else
            {
                task_status["return"] = "";
            }
            Send(task_status);
        }

        /// <summary>
        /// Replies with the core's log, taken from Proxy.GetNcLogs, under "logs".
        /// </summary>
        private void QueryLog(JObject json_cmd)
        {
            JObject result = new JObject();
            int cmd_id = int.Parse(json_cmd["cmd"].ToString());
            result["cmd"] = cmd_id;
            result["id"] = json_cmd["id"];

            string logs = Proxy.GetNcLogs();
            // A log string of 10 characters or fewer leaves out the "logs" key. A longer string
            // must be a JSON array, or JArray.Parse throws.
            if(logs.Length>10)
            {
                JArray jarray= JArray.Parse(logs);
                result["logs"] = jarray;
            }

            Send(result);
        }

        #region 公共方法
        /// <summary>
        /// 检查之前的占用线程指令是否已完成
        /// cmd 为 27 的停止指令跳过检查
        /// 如果是 cmd 大于等于 65536 的指令 返回忙碌状态
        /// 提示 "线程占用" 并返回 
        /// </summary>
        /// <param name="json_cmd">发送的 json 指令</param>
        /// <returns>布尔值 </returns>
        private bool CheckThreadState(JObject json_cmd)
        {
            int cmd_id = (int)json_cmd["cmd"];
            // Stop (27) always passes, so a client can stop work while the worker is marked busy.
            if (cmd_id != 27 && MainWindow.GetMultThreadState())
            {
                // Commands below 65536 are refused with only a log entry. Clients that expect a
                // reply get one with IsBusy true and an empty return.
                if (cmd_id >= 65536)
                {
                    JObject return_obj = new JObject();
                    return_obj["return"] = "";
                    return_obj["cmd"] = cmd_id;
                    return_obj["id"] = json_cmd["id"];
                    return_obj["IsBusy"] = true;
                    Send(return_obj);
                }

                Proxy.AddLog(LanguageManager.Instance["线程占用"], 1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查 NcCore 是否已经加载场景 ( loadContext 除外)
        /// 如果是 cmd 大于等于 65536 的指令 返回空结果
        /// 提示场景未加载并返回
        /// </summary>
        /// <param name="json_cmd">发送的 json 指令</param>
        /// <returns>布尔值 </returns>
        private bool CheckContextLoadState(JObject json_cmd)
        {
            int cmd_id = (int)json_cmd["cmd"];
            //除“加载场景”指令之外，要求必须先加载场景
            if (cmd_id != 65537 && MainWindow.IsContextLoaded() == 0)
            {
                // As in the busy check, only commands of 65536 or above get a reply, here with an
                // empty return and no IsBusy flag.
                if (cmd_id >= 65536)
                {
                    JObject return_obj = new JObject();
                    return_obj["return"] = "";
                    return_obj["cmd"] = cmd_id;
                    return_obj["id"] = json_cmd["id"];
                    Send(return_obj);
                }

                // Returning false ends dispatch in Execute, so nothing is queued for the command.
                Proxy.AddLog(LanguageManager.Instance["提示_场景未加载"], 3);
                return false;
            }
            return true;
        }


        /// <summary>
        /// 将 json_cmd 转为字符串 编码后发送出去 
        /// </summary>
        /// <param name="obj">json 指令 </param>
        private void Send(JObject obj)
        {
            // If the client has disconnected, the reply is dropped without an error.
            if (!m_current_client.Connected)
                return;

            // The reply carries the same terminator that Handle looks for, so the peer can split
            // replies the same way.
            Byte[] out_put = Encoding.Default.GetBytes(obj.ToString()+"#dgttwin");
            m_current_client.GetStream().Write(out_put, 0, out_put.Length);
        }
        #endregion

        #region 异步执行
        /// <summary>
        /// 标记需要更新视图
        /// </summary>
        /// <param name="obj"></param>
        private void OnLoadView(object obj)
        {
            // Runs through the synchronization context during a context load. The flag blocks
            // Execute's wait loop until it is cleared again.
            m_need_to_update_view = true;
        }

        /// <summary>
        /// Handles the attitude-optimisation command 65553. It checks the workpiece position, asks
        /// for confirmation if the core returns a warning, then plans the calibration path in the
        /// background and replies with the core's ResultJson plus cmd and id.
        /// </summary>
        private async void ThreadTask(JObject json_cmd)
        {
            int cmd_id = int.Parse(json_cmd["cmd"].ToString());
            
            if (cmd_id == 65553)//加工姿态优化指令
            {
                JObject p_path_optim_param = json_cmd;
                MainWindow.GetInstance().BeginCommand("AutoCalibrateWorkpieceCmd");
                Proxy.SetCmdParam("CheckWorkpiecePos", p_path_optim_param.ToString());
                string warningStr = Proxy.GetCmdData("CheckWorkpiecePosResult");
                // The dialog only appears when the warning is non-empty, and No is its default
                // button. Choosing No sends result false, commits, and skips planning.
                if (warningStr.Length > 0 && MessageBox.Show(warningStr, "warning", MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.No)
                {
                    JObject returnInfo = new JObject();
                    returnInfo["cmd"] = json_cmd["cmd"];
                    returnInfo["id"] = json_cmd["id"];
                    returnInfo["result"] = false;
                    Send(returnInfo);
                    Proxy.SetCmdParam("commit");
                    return;
                }

                // The busy notification surrounds only the background call. Other UI work in this
                // method runs on the context thread.
                m_protect_muti_thread(true);
                // PlanCalibratePath runs on the thread pool. After the await, the method continues
                // on the captured context.
                await Task.Run(() =>
                {
                    Proxy.SetCmdParam("PlanCalibratePath", p_path_optim_param.ToString());
                });
                m_protect_muti_thread(false);

                // An empty result yields a reply that holds only cmd and id. Otherwise the core's
                // fields are sent, with cmd and id overwritten.
                string jsonResult = Proxy.GetCmdData("ResultJson");
                JObject result = new JObject();
                if (jsonResult.Length != 0)
                {
                    result = JObject.Parse(jsonResult);
                }

                result["cmd"] = json_cmd["cmd"];
                result["id"] = json_cmd["id"];
                Send(result);
                Proxy.SetCmdParam("commit");

                TGuid guid = TGuid.CreateUuid();
                string taskid = guid.toString();
                progressMap[taskid] = 100;
                MainWindow.GetInstance().AutoPopCollisionList();
                
            }
        }

        /// <summary>
        /// Runs a tracked task and sets progressMap[taskid] when it finishes. Early returns leave
        /// progress at 0, so status queries keep reporting "running".
        /// </summary>
        private async void taskCmd(JObject json_cmd, string taskid)
        {
            int cmd_id = int.Parse(json_cmd["cmd"].ToString());
            // Context load. Only the path is forwarded, wrapped in a new object.
            if (cmd_id == 65537)//load context
            {
                JObject param = new JObject();
                string context_path = json_cmd["path"].ToString();
                param["path"] = context_path;

                MainWindow.GetInstance().BeginCommand("IOCommand");

                MainWindow.GetInstance().ShowProgressBar(false);

                // loadContext runs in the background. Progress becomes 100 after it returns, and
                // CheckContextException is called after the progress bar is hidden.
                m_protect_muti_thread(true);
                await Task.Run(() =>
                {
                    Proxy.SetCmdParam("loadContext", param.ToString());
                });
                m_protect_muti_thread(false);

                progressMap[taskid] = 100;
                MainWindow.GetInstance().HideProgressBar();

                MainWindow.GetInstance().CheckContextException();
            }
            else if (cmd_id == 65542)//output  mesurement
            {
                JObject p_output_param = json_cmd;
                MainWindow.GetInstance().BeginCommand("NCCommand");
                Proxy.SetCmdParam("exportWholeObj", p_output_param.ToString());
                progressMap[taskid] = 100;
            }
            else if (cmd_id == 65543 || cmd_id == 65548 || cmd_id == 65549 || cmd_id == 65550)//plan
            {
                // The four plan variants share the progress bar, the AutoTCPPlan command, result
                // reading, commit and collision list. They differ only in the parameter name and
                // whether the call is moved off the context thread.
                MainWindow.GetInstance().ShowProgressBar(true);
                MainWindow.GetInstance().BeginCommand("AutoTCPPlan");

                if (cmd_id == 65543)
                {
                    m_protect_muti_thread(true);
                    await Task.Run(() =>
                    {
                        Proxy.SetCmdParam("path_plan", json_cmd.ToString());
                    });
                    m_protect_muti_thread(false);
                }
                else if(cmd_id == 65548) 
                {
                    // search_plan and z_limit_path_plan run synchronously on the context thread
                    // without the busy notification.
                    Proxy.SetCmdParam("search_plan", json_cmd.ToString());
                }
                else if(cmd_id == 65549)
                {
                    Proxy.SetCmdParam("z_limit_path_plan", json_cmd.ToString());
                }
                else if(cmd_id==65550)
                {
                    m_protect_muti_thread(true);
                    await Task.Run(() =>
                    {
                        Proxy.SetCmdParam("AutoBackZeroPathPlan", json_cmd.ToString());  
                    });
                    m_protect_muti_thread(false);
                }

                // Success needs a non-empty result whose "succ" is true. Both an empty result and
                // succ false set progress to -1, which QueryStatus reports as status 1.
                string result = Proxy.GetCmdData("result");
                if (result != "" && (bool)JObject.Parse(result)["succ"])
                {
                    progressMap[taskid] = 100;
                }
                else
                {
                    progressMap[taskid] = -1;
                }
                Proxy.SetCmdParam("commit");

                MainWindow.GetInstance().HideProgressBar();
                MainWindow.GetInstance().AutoPopCollisionList();
            }
            else if (cmd_id == 65544)//导入刀路
            {
                // Any non-zero NC state blocks path import. The load commands in immediateCmd only
                // check for state 1.
                if (Proxy.GetNCState() != 0)
                {
                    Proxy.AddLog("当前正在加工，禁止导入刀路", 2);
                    return;
                }
                JObject json_import_path = new JObject();
                string path = json_cmd["path"].ToString();
                json_import_path["path"] = path;

                MainWindow.GetInstance().BeginCommand("IOCommand");

                Proxy.SetCmdParam("importWeldPath", json_import_path.ToString());
                MainWindow.GetInstance().UpdateBenchList();
                MainWindow.GetInstance().UpdateObstructionList();
                MainWindow.GetInstance().AutoHideCollisionList();
                progressMap[taskid] = 100;
            }
            else if (cmd_id == 65547)//导出刀路
            {
                JObject json_import_path = new JObject();
                string path = json_cmd["path"].ToString();
                json_import_path["path"] = path;
                // Troubleshooting is passed through as given. When it is false, the core's export
                // result is shown to the user.
                json_import_path["Troubleshooting"] = json_cmd["Troubleshooting"];

                MainWindow.GetInstance().BeginCommand("IOCommand");

                Proxy.SetCmdParam("exportWeldPath", json_import_path.ToString());
                if (!(bool)json_cmd["Troubleshooting"])
                {
                    String result = Proxy.GetCmdData("exportWeldPathResult");
                    // A result of "true" shows the success text, any other non-empty value shows
                    // the failure text, and an empty result shows nothing.
                    if (result != "")
                    {
                        MessageBox.Show(result == "true" ? LanguageManager.Instance["kSaveFileSucceeded"] : LanguageManager.Instance["kSaveFileFailed"], LanguageManager.Instance["提示_提示"], MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
                    }
                }
                // Commit is sent whether or not a message box was shown. Progress reaches 100 even
                // when the export reported failure.
                Proxy.SetCmdParam("commit");
                progressMap[taskid] = 100;
            }
        }
        #endregion

        #region 等待执行
        /// <summary>
        /// Runs a command that needs one direct reply instead of a task id. The reply starts with
        /// cmd and id, and each branch adds its result fields.
        /// </summary>
        private void waitCmd(JObject json_cmd)
        {
            JObject return_obj = new JObject();

            int cmd_id = int.Parse(json_cmd["cmd"].ToString());
            return_obj["cmd"] = cmd_id;
            return_obj["id"] = json_cmd["id"];
            // Any exception thrown while running a command, including a missing or mistyped field
            // in the core's result JSON, becomes a reply with result false.
            try
            {
                if (cmd_id == 65539)//get camPath
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    // When the core asks, the user decides between reusing the last cam curve
                    // (Yes) and none (No, which is the default).
                    if (Proxy.GetCmdData("geneCamPath") == "askOriginalProcess")
                    {
                        if (System.Windows.MessageBox.Show(LanguageManager.Instance["ask_original_process"], LanguageManager.Instance["提示_提示"], System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None, MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.Yes)
                        {
                            Proxy.SetCmdParam("useLastCamCurve");
                        }
                        else
                        {
                            Proxy.SetCmdParam("noCamCurve");
                        }
                    }
                    // The success flag is read after any answer to the prompt, and the reply is
                    // sent after commit.
                    JObject result = JObject.Parse(Proxy.GetCmdData("getCamCurveSucc"));
                    return_obj["result"] = (bool)result["succ"];
                    Proxy.SetCmdParam("commit");
                    Send(return_obj);
                }
                if (cmd_id == 65540)//get camPath
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    if (Proxy.GetCmdData("ExportNewCamPath") == "askOriginalProcess")
                    {
                        if (System.Windows.MessageBox.Show(LanguageManager.Instance["ask_original_process"], LanguageManager.Instance["提示_提示"], System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None, MessageBoxResult.No, MessageBoxOptions.ServiceNotification) == MessageBoxResult.Yes)
                        {
                            Proxy.SetCmdParam("ExportNewCamPath");
                        }
                        else
                        {
                            Proxy.SetCmdParam("noCamCurve");
                        }
                    }
                    JObject result = JObject.Parse(Proxy.GetCmdData("getCamCurveSucc"));
                    return_obj["result"] = (bool)result["succ"];
                    Proxy.SetCmdParam("commit");
                    Send(return_obj);
                }
                else if (cmd_id == 65546)//gene handeye path
                {
                    // The command object is forwarded to the core unchanged, including its cmd and
                    // id fields.
                    JObject gene_path_param = json_cmd;
                    MainWindow.GetInstance().BeginCommand("HandEyeCalibrationCmd");
                    Proxy.SetCmdParam("GeneCalibrationPath", gene_path_param.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    return_obj["result"] = (bool)result["result"];
                    return_obj["return"] = result["return"];
                    Send(return_obj);
                    Proxy.SetCmdParam("commit");

                    MainWindow.GetInstance().AutoPopCollisionList();
                }
                else if (cmd_id == 65551)//check self collision
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    Proxy.SetCmdParam("checkSelfCollision", json_cmd.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("getSelfCollisionResult"));
                    return_obj["result"] = (bool)result["result"];
                    Proxy.SetCmdParam("commit");
                    Send(return_obj);
                    MainWindow.GetInstance().AutoPopCollisionList();
                }
                else if (cmd_id == 66048)//GetWorkpieceTrsf
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    Proxy.SetCmdParam("getWorkpieceTrsf");
                    JObject result = JObject.Parse(Proxy.GetCmdData("workpieceTrsf"));
                    // For these commands the core's result object becomes the reply, with cmd and
                    // id set from this request.
                    result["cmd"] = return_obj["cmd"];
                    result["id"] = return_obj["id"];
                    Proxy.SetCmdParam("commit");
                    Send(result);
                }
                else if (cmd_id == 66000)//AutoCalibrateWorkpieceCmd first
                {
                    // 66000, 66001, 66002 and 66003 all use EyeinhandCalibrateWorkPieceCommad and
                    // read "resultJson" in lower camel case, unlike the "ResultJson" key used
                    // elsewhere.
                    JObject GetPos_Param = json_cmd;
                    MainWindow.GetInstance().BeginCommand("EyeinhandCalibrateWorkPieceCommad");
                    Proxy.SetCmdParam("firstCalibrate", GetPos_Param.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("resultJson"));
                    result["cmd"] = return_obj["cmd"];
                    result["id"] = return_obj["id"];
                    Send(result);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 66001)//AutoCalibrateWorkpieceCmd across
                {
                    JObject MoveAndGetPos_Param = json_cmd;
                    MainWindow.GetInstance().BeginCommand("EyeinhandCalibrateWorkPieceCommad");
                    Proxy.SetCmdParam("nextCalibrate", MoveAndGetPos_Param.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("resultJson"));
                    result["cmd"] = return_obj["cmd"];
                    result["id"] = return_obj["id"];
                    Send(result);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 66002)//AutoCalibrateWorkpieceCmd end
                {
                    JObject set_param = json_cmd;
                    MainWindow.GetInstance().BeginCommand("EyeinhandCalibrateWorkPieceCommad");
                    Proxy.SetCmdParam("setTrsf", set_param.ToString());
                    MainWindow.GetInstance().UpdateWeldList();
                    JObject result = JObject.Parse(Proxy.GetCmdData("resultJson"));
                    result["cmd"] = return_obj["cmd"];
                    result["id"] = return_obj["id"];
                    Send(result);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 66003)//plan B AutoCalibrateWorkpieceCmd first
                {
                    JObject param = json_cmd;
                    MainWindow.GetInstance().BeginCommand("EyeinhandCalibrateWorkPieceCommad");
                    Proxy.SetCmdParam("planBFirstCalibrate", param.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("resultJson"));
                    result["cmd"] = return_obj["cmd"];
                    result["id"] = return_obj["id"];
                    Send(result);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 65552)
                {
                    MainWindow.GetInstance().BeginCommand("RemedyFlySearch");

                    JObject json = new JObject();
                    // Only these five fields are passed to GeneRemedyPath. Any other request
                    // fields are left out.
                    json["SearchInfoUUID"] = json_cmd["SearchInfoUUID"];
                    json["ModifySeekInfo"] = json_cmd["ModifySeekInfo"];
                    json["CurrentState"] = json_cmd["CurrentState"];
                    json["NextState"] = json_cmd["NextState"];
                    json["SeekCurTime"] = json_cmd["SeekCurTime"];

                    Proxy.SetCmdParam("GeneRemedyPath", json.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    Proxy.SetCmdParam("commit");
                    bool bsucc = (bool)result["result"];
                    return_obj["result"] = bsucc;
                    // SeekPath and ModifyMatrix are attached only on success. A failed result
                    // sends just result false.
                    if (bsucc)
                    {
                        return_obj["SeekPath"] = result["SeekPath"];
                        return_obj["ModifyMatrix"] = result["ModifyMatrix"];
                    }
                    Send(return_obj);

                    MainWindow.GetInstance().AutoPopCollisionList();
                }
                else if (cmd_id == 65554)//gene handeye path
                {
                    JObject json = new JObject();
                    JObject baseJson = new JObject();

                    json["cmd"] = json_cmd["cmd"];
                    json["id"] = json_cmd["id"];

                    json["scanLength"] = json_cmd["scanLength"];
                    // The client's mode is shifted by 3 before it reaches the core. For example,
                    // mode 1 is sent as 4.
                    json["mode"] = 3+int.Parse(json_cmd["mode"].ToString());

                    // gantry and mcs are nested under baseState, unlike the flat request 65546
                    // forwards to the same GeneCalibrationPath call.
                    baseJson["gantry"] = json_cmd["gantry"];
                    baseJson["mcs"] = json_cmd["mcs"];

                    json["baseState"] = baseJson;

                    MainWindow.GetInstance().BeginCommand("HandEyeCalibrationCmd");
                    Proxy.SetCmdParam("GeneCalibrationPath", json.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    return_obj["result"] = (bool)result["result"];
                    return_obj["return"] = result["return"];
                    Send(return_obj);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 65555)//get workpiece uuids
                {
                    JObject param = json_cmd;
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    Proxy.SetCmdParam("getWorkpieceUuids", param.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    result["cmd"] = return_obj["cmd"];
                    result["id"] = return_obj["id"];
                    Send(result);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 65557)
                {
                    MainWindow.GetInstance().BeginCommand("HandEyeCalibrationCmd");
                    Proxy.SetCmdParam("CalibrateSpace", json_cmd.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    return_obj["result"] = (bool)result["result"];
                    Send(return_obj);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 65558)
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    Proxy.SetCmdParam("getWorkbenchHeight", json_cmd.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    return_obj["result"] = (bool)result["result"];
                    // The casts need WorkbenchHeight to be numeric. If it is missing or of the
                    // wrong type, an exception leads to the result false reply.
                    return_obj["WorkbenchHeight"] = (double)result["WorkbenchHeight"];
                    Send(return_obj);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 65559)
                {
                    MainWindow.GetInstance().BeginCommand("AddCalibrateObstructionCmd");
                    Proxy.SetCmdParam("AddCalibrateObstruction", json_cmd.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    return_obj["result"] = (bool)result["result"];
                    Send(return_obj);
                    Proxy.SetCmdParam("commit");
                }
                else if (cmd_id == 65560)
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    Proxy.SetCmdParam("checkLineFieldIsObscured", json_cmd.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("GetLineFieldIsObscuredResult"));
                    return_obj["result"] = (bool)result["result"];
                    return_obj["IsObscured"] = (bool)result["IsObscured"];
                    Proxy.SetCmdParam("commit");
                    Send(return_obj);
                }
                else if (cmd_id == 65561)
                {
                    MainWindow.GetInstance().BeginCommand("NCCommand");
                    Proxy.SetCmdParam("checkTCPInBench", json_cmd.ToString());
                    JObject result = JObject.Parse(Proxy.GetCmdData("ResultJson"));
                    return_obj["result"] =(bool) result["result"];
                    // WorkBenchIndex must be an integer. If it is not, the catch replaces the
                    // reply with result false.
                    return_obj["WorkBenchIndex"] = (int)result["WorkBenchIndex"];
                    Proxy.SetCmdParam("commit");
                    Send(return_obj);
                }
            }
            catch
            {
                // return_obj may already hold fields set before the failure. Those fields are sent
                // along with result false.
                return_obj["result"] = false;
                Send(return_obj);
            }
        }
        #endregion

        #region 立即执行
        /// <summary>
        /// Runs commands below 65536 on the context thread and sends no reply. Refusals and
        /// problems are reported only through Proxy.AddLog or the UI.
        /// </summary>
        private async void immediateCmd(JObject json_cmd)
        {
            int cmd_id = int.Parse(json_cmd["cmd"].ToString());

            if (cmd_id == 1)//load workpiece
            {
                // Loading is refused while the NC state is 1. A log entry at level 2 is written
                // and nothing is loaded.
                if (Proxy.GetNCState() == 1)
                {
                    Proxy.AddLog("当前正在加工，禁止导入工件", 2);
                    return;
                }

                JObject param = new JObject();
                string wp_path = json_cmd["path"].ToString();
                param["path"] = wp_path;

                MainWindow.GetInstance().BeginCommand("IOCommand");

                MainWindow.GetInstance().ShowProgressBar(true);

                // The busy notification and progress bar surround the background loadWorkpiece
                // call, and the remap runs after it has finished.
                m_protect_muti_thread(true);
                await Task.Run(() =>
                {
                    Proxy.SetCmdParam("loadWorkpiece", param.ToString());
                });
                m_protect_muti_thread(false);
                MainWindow.GetInstance().HideProgressBar();
                MainWindow.GetInstance().RunRemapIfNecessary(false);

                // The presence of ClearBuffer alone triggers deletion, whatever its value. For
                // example, "ClearBuffer": false still deletes the file at path.
                if (json_cmd.Property("ClearBuffer") != null)
                {
                    File.Delete(wp_path);
                    Proxy.AddLog("删除缓存几何文件成功", 0);
                }
            }
            else if (cmd_id == 5)//set workpoece transform
            {
                JObject json_set_trsf = json_cmd;
                MainWindow.GetInstance().BeginCommand("NCCommand");
                Proxy.SetCmdParam("setTrsf", json_set_trsf.ToString());

                MainWindow.GetInstance().RunRemapIfNecessary(false);
            }
            else if (cmd_id == 6)//set tect 2 show
            {
                JObject json_show = new JObject();
                // show must be convertible to int. A missing key throws here, and the exception is
                // not caught.
                json_show["show"] = (int)json_cmd["show"];
                MainWindow.GetInstance().BeginCommand("NCCommand");
                Proxy.SetCmdParam("showTrace", json_show.ToString());
            }
            else if (cmd_id == 8)//export part mesh
            {
                JObject json_export = json_cmd;
                MainWindow.GetInstance().BeginCommand("NCCommand");
                Proxy.SetCmdParam("exportObj", json_export.ToString());
            }
            else if (cmd_id == 9)//设置焊缝检测对应的tcp
            {
                MainWindow.GetInstance().BeginCommand("ContextCmd");
                Proxy.SetCmdParam("updateTcpTool");
                MainWindow.GetInstance().RunRemapIfNecessary(false);
            }
            else if (cmd_id == 10)//change search vision
            {
                MainWindow.GetInstance().BeginCommand("ContextCmd");
                Proxy.SetCmdParam("updateLaser", json_cmd["vision"].ToString());
                MainWindow.GetInstance().UpdateSearchHeightRange();
                MainWindow.GetInstance().RunRemapIfNecessary(false);
            }
            else if (cmd_id == 11)//show create workpiece window
            {
                MainWindow.GetInstance().ShowGenerateWorkpieceWindow();
            }
            else if (cmd_id == 13)//generate nozzle 
            {
                MainWindow.GetInstance().GenerateNozzle();
            }
            else if (cmd_id == 14)//set finish weld flag
            {
                JObject uuid_param = new JObject();
                uuid_param["Uuid"] =(string) json_cmd["DoneWeld"];
                MainWindow.GetInstance().BeginCommand("AboutFinishWorkCommand");
                Proxy.SetCmdParam("SetFinishWork", uuid_param.ToString());
                // SetFinishWork is followed by the finish-work list update and commit only while
                // its command is still alive.
                if(MainWindow.GetInstance().IsCurCommandAlive("AboutFinishWorkCommand"))
                {
                    MainWindow.GetInstance().UpdateFinishWork();
                    Proxy.SetCmdParam("commit");
                }
            }
            else if (cmd_id == 15) {
                MainWindow.GetInstance().AutoHideCollisionList();
                MainWindow.GetInstance().BeginCommand("AboutFinishWorkCommand");
                Proxy.SetCmdParam("CancelFinishWork","");
                MainWindow.GetInstance().ResetFinishWork();
            }
            else if (cmd_id == 16)//workpiece edit mode
            {
                MainWindow.GetInstance().StartWorkpieceEditor();
            }
            else if (cmd_id == 17)//set calibrate workbench flag
            {
                MainWindow.GetInstance().BeginCommand("ContextCmd");
                Proxy.SetCmdParam("CalibrateWorkbench", json_cmd.ToString());
                MainWindow.GetInstance().RunRemapIfNecessary(false);
            }
            else if (cmd_id == 18)//设置是否使用高视野
            {
                MainWindow.GetInstance().BeginCommand("ContextCmd");
                int IsUseNewData = 0;
                // A missing IsHighVision or a value of false sends 0. A value of true sends 1.
                if ((json_cmd.ContainsKey("IsHighVision")) && ((bool)json_cmd["IsHighVision"]))
                {
                    IsUseNewData = 1;
                }
                Proxy.SetCmdParam("SetHighVision", IsUseNewData);
            }
            else if (cmd_id == 19)// 设置焊缝高视野参数
            {
                // Without vision the command is ignored before any command begins, and no log
                // entry is written.
                if (!json_cmd.ContainsKey("vision"))
                {
                    return;
                }

                MainWindow.GetInstance().BeginCommand("ContextCmd");
                Proxy.SetCmdParam("SetHighSightParam", json_cmd["vision"].ToString());
                MainWindow.GetInstance().UpdateSearchHeightRange();
            }
            else if (cmd_id == 20)//设置巡检模式下的参数
            {
                // This BeginCommand overload takes a form name, a command name and a flag.
                MainWindow.GetInstance().BeginCommand("geneBumperForm", "GeneBumperCmd", false);
                MainWindow.GetInstance().UpdateUIParam("InitLastParam");
            }
            else if (cmd_id == 21)//显示高级参数界面
            {
                MainWindow.GetInstance().BeginCommand("debugParam", "SetAdvancedParametersCmd", false);
            }
            else if (cmd_id == 22)//重新搜索焊缝
            {
                MainWindow.GetInstance().RunSwitchAutoWeldAlgoCmd();
            }
            else if (cmd_id == 23)//初定位结果选择
            {
                MainWindow.GetInstance().BeginCommand("initialPositioningResult", "SelectInitialPositioningResultsCmd", false);
                Proxy.SetCmdParam("SetInitialPositioningOptions", json_cmd.ToString());
                MainWindow.GetInstance().UpdateInitialPositionResult(json_cmd);

            }
            else if (cmd_id == 24)
            {
                MainWindow.GetInstance().BeginCommand("uniaxialBenchSelectForm", "UniaxialBenchSelectCmd", true);
                // beginSelect is sent only if the selection command is still alive after
                // BeginCommand.
                if (MainWindow.GetInstance().IsCurCommandAlive("UniaxialBenchSelectCmd"))
                {
                    Proxy.SetCmdParam("beginSelect", json_cmd.ToString());
                }
            }
            else if (cmd_id == 25)//set AssembMatrix
            {
                if (!json_cmd.ContainsKey("AssembMatrix"))
                {
                    return;
                }

                MainWindow.GetInstance().BeginCommand("ContextCmd");
                Proxy.SetCmdParam("SetAssembMatrix", json_cmd["AssembMatrix"].ToString());    
                MainWindow.GetInstance().RunRemapIfNecessary(false);
            }
            else if (cmd_id == 27)
            {
                // Stop is the one command that passes the busy check. It still needs a loaded
                // context to get here.
                Proxy.SetCmdParam("Stop");
            }
            else if (cmd_id == 28)
            {
                MainWindow.GetInstance().BeginCommand("NCCommand");
                Proxy.SetCmdParam("UpdateWeldParams");
                MainWindow.GetInstance().UpdateWeldList();
                Proxy.SetCmdParam("commit");
            }
            else if (cmd_id == 29)
            {
                MainWindow.GetInstance().BeginCommand("NCCommand");
                Proxy.SetCmdParam("UpdateTechTable");
                Proxy.SetCmdParam("commit");
            }
            else if (cmd_id == 30)//load workpiece
            {
                if (Proxy.GetNCState() == 1)
                {
                    Proxy.AddLog("当前正在加工，禁止打开工件", 2);
                    return;
                }
                // Unlike command 1, this clears the current workpiece and refreshes the
                // obstruction list before loading, and refreshes the weld list afterwards.
                MainWindow.GetInstance().BeginCommand("ClearWorkpiece");
                MainWindow.GetInstance().UpdateObstructionList();

                JObject param = new JObject();
                string wp_path = json_cmd["path"].ToString();
                param["path"] = wp_path;

                MainWindow.GetInstance().BeginCommand("IOCommand");

                MainWindow.GetInstance().ShowProgressBar(true);

                m_protect_muti_thread(true);
                await Task.Run(() =>
                {
                    Proxy.SetCmdParam("loadWorkpiece", param.ToString());
                });
                m_protect_muti_thread(false);
                MainWindow.GetInstance().HideProgressBar();
                MainWindow.GetInstance().RunRemapIfNecessary(false);
                MainWindow.GetInstance().UpdateWeldList();

                // As with command 1, the file at path is deleted whenever ClearBuffer is present.
                if (json_cmd.Property("ClearBuffer") != null)
                {
                    File.Delete(wp_path);
                    Proxy.AddLog("删除缓存几何文件成功", 0);
                }
            }
            else if (cmd_id == 31)//SetUpdateWeldLine
            {

            }
            else if (cmd_id == 32)//CancelUpdateWeldLine
            {

            }
            else if (cmd_id == 33)//SetLargeLineSweepVision
            {
                MainWindow.GetInstance().BeginCommand("ContextCmd");
                // Show must be an integer and is passed as an int, not as JSON text.
                Proxy.SetCmdParam("SetLargeLineSweepVision", (int)json_cmd["Show"]);
            }
            else if (cmd_id == 34)//UpdateLineScanField
            {
                MainWindow.GetInstance().BeginCommand("ContextCmd");
                Proxy.SetCmdParam("UpdateLineScanField", json_cmd["linescanfield"].ToString());
                            
            }
            else if (cmd_id == 35)//set handeye calibration param
            {
                // PtNum is parsed from its string form. A non-numeric value throws here, and the
                // exception is not caught.
                MainWindow.GetInstance().RunCalibrateMdl(int.Parse(json_cmd["PtNum"].ToString()));
            }
            else if(cmd_id == 37)//参数建模
            {
                // Calls the ribbon click handler directly, with null for both sender and event
                // arguments.
                MainWindow.GetInstance().btnParaModeling_Click(null, null);
            }
            else if (cmd_id == 38)
            {
                MainWindow.GetInstance().IsCurCommandAlive("EditWorkpieceLugBossCmd");
            }
        }
        #endregion
    }
}
