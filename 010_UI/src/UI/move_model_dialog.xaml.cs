using System;
using System.Collections.Generic;
using System.Windows;

namespace UI
{
    public partial class MoveModelDialog : Window
    {
        /// <summary>
        /// Set by the main window: the manipulation mode goes to the kernel (1, drag to move), the
        /// vector is the offset X, Y, Z in mm.
        /// </summary>
        public Action<int> m_send_message;
        public Action<List<double>> m_send_vector_message;

        public MoveModelDialog()
        {
            InitializeComponent();
        }

        void OnDragModel(object sender, RoutedEventArgs e)
        {
            m_send_message?.Invoke(1);
        }

        void OnApplyOffset(object sender, RoutedEventArgs e)
        {
            double x, y, z;
            double.TryParse(OffsetX.Text, out x);
            double.TryParse(OffsetY.Text, out y);
            double.TryParse(OffsetZ.Text, out z);
            m_send_vector_message?.Invoke(new List<double> { x, y, z });
        }

        void OnCloseDialog(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
