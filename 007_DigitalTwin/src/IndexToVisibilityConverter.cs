/*
 * Converts a bound integer index to a WPF Visibility, showing the element only when the index is
 * zero. Converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DigitalTwin
{
    // 将索引转化为Visibility
    // 0: 显示 其他: 隐藏
    public class IndexToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so it has to be a boxed int.
            return (int)value == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
