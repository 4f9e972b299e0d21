/*
 * Catches exceptions left unhandled on the UI dispatcher, shows their message and stack trace to
 * the user, logs them through Proxy and calls its AfterCrash before marking them handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Fluent;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        public App() : base ()
        {
            DispatcherUnhandledException += Application_DispatcherUnhandledException;
        }
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            string log = "An unhandled exception just occurred: " + e.Exception.Message + e.Exception.StackTrace.ToString();

            // inform user first
            MessageBox.Show(log, "Exception Sample", MessageBoxButton.OK, MessageBoxImage.Warning);
            Proxy.AddLog(log, 4);
            Proxy.AfterCrash();
            // Marking the exception handled stops WPF from shutting the application down after
            // this handler returns.
            e.Handled = true;
        }

    }
}
