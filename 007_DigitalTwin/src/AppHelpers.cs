/*
 * Provides three independent WPF helpers: a DoEvents routine that drains the current dispatcher's
 * queue by running a nested message loop, a bindable holder of one text value that raises change
 * notifications, and a converter between integers and display text. DoEvents needs a thread that
 * owns a dispatcher, because it uses Dispatcher.CurrentDispatcher.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Data;
using System.Globalization;

namespace DigitalTwin
{
    // public class for allow Application doevent in any place
    public class WpfApplication
    {
        /// <summary>
        /// Created once, so every DoEvents call reuses the same delegate.
        /// </summary>
        private static DispatcherOperationCallback exitFrameCallback =
            new DispatcherOperationCallback(ExitFrame);

        private static Object ExitFrame(Object state)
        {
            DispatcherFrame frame = state as DispatcherFrame;
            // Clearing Continue makes PushFrame return, which ends the nested loop started in
            // DoEvents.
            frame.Continue = false;
            return null;
        }

        public static void DoEvents()
        {
            DispatcherFrame nestedFrame = new DispatcherFrame();
            // At Background priority, the exit runs only after higher-priority work already
            // queued, such as input and rendering, has been processed.
            DispatcherOperation exitOperation =
                Dispatcher.CurrentDispatcher.BeginInvoke(
                    DispatcherPriority.Background,
                        exitFrameCallback, nestedFrame);
            // Blocks here and pumps messages until the queued ExitFrame stops the frame.
            Dispatcher.PushFrame(nestedFrame);
            if (exitOperation.Status !=
                DispatcherOperationStatus.Completed)
            {
                exitOperation.Abort();
            }
        }
    }

    public class ResetWeldParam : INotifyPropertyChanged
    {
        private string _baseInfo = "无";

        public event PropertyChangedEventHandler PropertyChanged;

        public string baseInfo
        {
            get { return _baseInfo; }
            set
            {
                _baseInfo = value;
                OnPropertyChanged("baseInfo");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
        }
    }

    //Converter class
    public class MyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";
            if (value is int)
            {
                int item = (int)value;
                // Values above 16 show the marker text, so 17 displays as 空 while 16 displays as
                // "16". A value that is not an int yields an empty string.
                if (item > 16)
                    result = "空";
                else
                    result = item.ToString();
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-string input gives 1. The marker maps back to 17, so 17 round-trips.
            // Other text goes to int.Parse, which throws on non-numeric text.
            int result = 1;
            string item = value as string;
            if (item != null)
            {
                if (item == "空")
                    result = 17;
                else
                    result = int.Parse(item);
            }
            return result;
        }
    }
}
