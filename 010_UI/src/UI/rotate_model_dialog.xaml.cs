using System;
using System.Collections.Generic;
using System.Windows;

namespace UI
{
    public partial class RotateModelDialog : Window
    {
        /// <summary>
        /// Set by the main window: the manipulation mode goes to the kernel (2, drag to rotate), the
        /// vector is the axis X, Y, Z followed by the angle in degrees.
        /// </summary>
        public Action<int> m_send_message;
        public Action<List<double>> m_send_vector_message;

        public RotateModelDialog()
        {
            InitializeComponent();
        }

        void OnDragModel(object sender, RoutedEventArgs e)
        {
            m_send_message?.Invoke(2);
        }

        void OnApplyRotation(object sender, RoutedEventArgs e)
        {
            double x, y, z, angle;
            double.TryParse(AxisX.Text, out x);
            double.TryParse(AxisY.Text, out y);
            double.TryParse(AxisZ.Text, out z);
            double.TryParse(Angle.Text, out angle);
            m_send_vector_message?.Invoke(new List<double> { x, y, z, angle });
        }

        void OnCloseDialog(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
