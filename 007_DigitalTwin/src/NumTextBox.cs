using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin
{
    /// <summary>
    /// Text box for a number: Value follows the text while it parses as a number, the text follows
    /// Value when it is set, and on leaving the box Value is held within MinValue..MaxValue and
    /// text that is no number (an emptied box) shows Value again.
    /// </summary>
    public class NumTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double), typeof(NumTextBox),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public decimal MinValue { get; set; } = decimal.MinValue;

        public decimal MaxValue { get; set; } = decimal.MaxValue;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (NumTextBox)d;
            if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double shown) || shown != (double)e.NewValue)
                box.Text = ((double)e.NewValue).ToString(CultureInfo.InvariantCulture);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                Value = value;
            base.OnTextChanged(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            double min = (double)MinValue, max = (double)MaxValue;
            if (Value < min || Value > max)
                Value = Math.Min(Math.Max(Value, min), max);
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                Text = Value.ToString(CultureInfo.InvariantCulture);
            base.OnLostFocus(e);
        }
    }
}
