/*
 * Converts a bound boolean to a WPF Visibility for data binding, and passes any non-bool value
 * through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DigitalTwin
{
    // 将bool值转化为Visibility
    // false: 显示 true: 隐藏
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                bool ?isHidden = (bool)value;
                // The element is Collapsed rather than Hidden, so it also gives up its layout
                // space.
                return (isHidden == true) ? Visibility.Collapsed : Visibility.Visible;
            }
            else
                return (value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }
    }
}
