/*
 * Starts the application. A static constructor first extends the process Path with a runtime
 * folder. Main then copies the installer's language choice from the registry into settings,
 * refuses to run beside another instance through a named mutex, and passes command-line options to
 * Common.initUserConfig. It installs handlers that log unhandled exceptions and runs frmMain until
 * it closes, holding the mutex for the whole message loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ManageCpp;
using System.IO.Ports;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using EvneTo.Properties;
using Microsoft.Win32;
using System.Diagnostics;
using CommandLine;

namespace EvneTo
{
    static class Program
    {
        public class Options
        {
            [Option("max-device-num", Required = false, HelpText = "支持最大的寻缝器个数。")]
            public int MaxDeviceNum { get; set; } = 1;

            // Declared so the parser accepts it; the start mode itself is read from args below.
            [Option("melrinex", Required = false, HelpText = "由MelriNex启动（嵌入模式）。")]
            public bool MelriNex { get; set; }
        }

        /// <summary>
        /// Runs before Main, so the folder is on the Path before any native library loads; only
        /// this process's environment changes. A Path of 'C:\A' becomes 'C:\A;' followed by the
        /// folder and ';', and a Path already ending in ';' gets no extra separator.
        /// </summary>
        static Program()
        {
            //扩展环境变量，方便程序启动时加载bcsCloudView.dll和QOpenGL.dll
            IDictionary envVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Process);
            object val = envVariables["Path"];
            if (val == null) 
                Environment.SetEnvironmentVariable("Path", @"C:\Program Files (x86)\Zenrotor\Common\runtime\BCV3D;");
            else
                if(!val.ToString().Contains(@"C:\Program Files (x86)\Zenrotor\Common\runtime\BCV3D"))
                    Environment.SetEnvironmentVariable("Path", $"{val}{(val.ToString().EndsWith(";") ? "" : ";")}C:\\Program Files (x86)\\Zenrotor\\Common\\runtime\\BCV3D;");
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            #region 读取注册表里面的语言信息写到配置文件里
            // A missing key gives null, and Convert.ToInt32(null) is 0, so neither branch runs and
            // the stored language stays as it was.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Zenrotor\MelriNex\7.0\Setup", true);
            // 1033 and 2052 are the Windows LCIDs for English (US) and Chinese (PRC).
            if (Convert.ToInt32(key?.GetValue("Language")) == 1033)
            {
                // Set in memory without Save; the LoadStringLang call below already reads this
                // value.
                Properties.Settings.Default.DefaultLanguage = "en-US";
            }
            else if (Convert.ToInt32(key?.GetValue("Language")) == 2052)
            {
                Properties.Settings.Default.DefaultLanguage = "zh-CN";
            }
            #endregion
            // The mutex is requested already owned. ret is false when a mutex of this name exists,
            // meaning another instance is running.
            Mutex mutex = new Mutex(true, "EVNETO", out bool ret);
            if (!ret)
            {
                MessageBox.Show(LanguageHelper.LoadStringLang("寻缝器程序已在运行, 请手动关闭或者从后台关闭EvneTo.exe, 退出"));
                Environment.Exit(1);
            }

            int deviceCnt = 1;
            string startMode = "";
            // Any exact '--melrinex' token switches to embedded start mode and is logged.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--melrinex")
                {
                    valreVo.TLogView.log(valreVo.TLogLevel.eInfo, "arg:" + args[i]);
                    startMode = "melrinex";
                }
            }
            // WithParsed runs only on a successful parse (an undeclared option fails it). Otherwise
            // deviceCnt stays 1.
            var result = Parser.Default.ParseArguments<Options>(args)
                .WithParsed(option =>
                {
                    deviceCnt = option.MaxDeviceNum;
                });
            // Runs before the form is built, because frmMain is constructed from
            // Common.userConfig.maxDeviceNum.
            Common.initUserConfig(deviceCnt, startMode);

            // Must be called before any window is created. CatchException routes UI-thread
            // exceptions to ThreadException, which only logs them, so the application keeps
            // running.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Common.mainFrmRef = new frmMain(Common.userConfig.maxDeviceNum);
            Application.Run(Common.mainFrmRef);
            // Keeps the mutex reachable until Run returns. Without this, it could be collected
            // during the message loop, and a second instance would no longer be blocked.
            GC.KeepAlive(mutex);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            // 主线程异常处理  
            valreVo.TLogView.log(valreVo.TLogLevel.eSysError, $"UI线程捕获到未处理异常：{ex.GetType()}\r\n异常信息：{ex.Message}\r\n异常堆栈：{ex.StackTrace}");
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;

            valreVo.TLogView.log(valreVo.TLogLevel.eFatal, $"非UI线程捕获到未处理异常：{ex.GetType()}\r\n异常信息：{ex.Message}\r\n异常堆栈：{ex.StackTrace}\r\nCLR是否退出：{e.IsTerminating}");

            // A dialog appears only when the runtime is about to end the process; otherwise the
            // log entry is the only record.
            if (e.IsTerminating)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("                          程序即将退出                          ");
                sb.AppendLine("****************************异常文本****************************");
                sb.AppendLine("【出现时间】：" + DateTime.Now.ToString());
                if (ex != null)
                {
                    sb.AppendLine("【异常类型】：" + ex.GetType().Name);
                    sb.AppendLine("【异常信息】：" + ex.Message);
                    sb.AppendLine("【堆栈调用】：" + ex.StackTrace);
                }
                else
                {
                    sb.AppendLine("【未处理异常】：" + e.ToString());
                }
                sb.AppendLine("***************************************************************");
                MessageBox.Show(sb.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
