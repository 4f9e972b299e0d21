/*
 * Starts the application either with the main window or, when an argument equals "nogui", without
 * it. In that mode it runs every .cs script under each argument that names an existing directory,
 * then shuts down.
 */
using System;
using System.Linq;
using System.Windows;

namespace ScriptTester
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Contains compares whole arguments, so "nogui" must be a separate, exact,
            // case-sensitive argument.
            if (e.Args.Contains("nogui"))
            {
                RunHeadless(e.Args);
            }
            else
            {
                var mainWindow = new MainWindow();
                mainWindow.Show();
            }
        }

        private void RunHeadless(string[] args)
        {
            Console.WriteLine("应用程序正在无界面模式下运行...");
            foreach (var i in args)
            {
                Console.WriteLine("收到参数: " + i);
                if (System.IO.Directory.Exists(i))
                {
                    Console.WriteLine("run script on " + i);
                    ScriptRunner.CallScriptFromFileDir(i);
                }
            }

            Shutdown();
        }
    }
}
