/*
 * Reads the local server port from the first command-line argument at startup, defaulting to 2560;
 * MainWindow.SendMessage connects to it.
 */
using System;
using System.Windows;

namespace UI
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        public static int ServerPort { get; private set; }
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // 读取启动参数
            string[] args = Environment.GetCommandLineArgs();

            // args[0] is the executable path; a non-numeric first argument makes int.Parse throw.
            if (args.Length > 1)
            {
                // 如果提供了端口号参数，使用它
                ServerPort = int.Parse(args[1]);
            }
            else
            {
                // 如果没有提供，使用默认端口号
                ServerPort = 2560;
            }
        }
    }
} 
