/*
 * Shows a topmost window with a progress value, title and status text. Each ProgressBegin call
 * starts its own thread, so the caller returns at once.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin
{
    /// <summary>
    /// ProgressBarWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressBarWindow : Window
    {
        public ProgressBarWindow()
        {
            InitializeComponent();
            this.Topmost = true;
        }
        public void ProgressBegin(string aBartitle, int aProgressValue, string aProgressString)
        {
            Thread thread = new Thread(new ThreadStart(delegate () { progreesdo(aBartitle, aProgressValue, aProgressString); }));
            thread.Start();
        }
        private void progreesdo(string aBartitle, int aProgressValue, string aProgressString)
        {
            // The controls are touched only through their dispatcher. The 100 ms sleep then holds
            // up only the worker thread.
            mProgressBar.Dispatcher.BeginInvoke(new ThreadStart(delegate
            {
                mProgressBar.Value = aProgressValue;
                progressbarTitle.Content = aBartitle;
                progressbarString.Content = aProgressString;
            }));
            System.Threading.Thread.Sleep(100);
        }
    }
}
