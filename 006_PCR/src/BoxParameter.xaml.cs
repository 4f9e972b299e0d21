/*
 * Dialog where the user picks a cloud-editing method and box dimensions. Any edit to length, width
 * or height raises NumericUpDownValueChangedEvent carrying all three current values, so
 * subscribers always get a complete size. Picking a method writes a code string straight into the
 * static ViewForm.m_method, while Apply only raises the argument-less ButtonClickEvent. Escape or
 * Cancel closes the window.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PCR
{
    public partial class BoxParameter : Window
    {
        public delegate void ButtonClickEventHandler();
        public event ButtonClickEventHandler ButtonClickEvent;
        public delegate void NumericUpDownValueChangedHandler(float a_length, float a_width, float a_height);
        public event NumericUpDownValueChangedHandler NumericUpDownValueChangedEvent;
        public BoxParameter()
        {
            InitializeComponent();
            // Maximum is raised before any Value is assigned so that the starting values 500, 500
            // and 100 fall inside the allowed range.
            box_length.Maximum = decimal.MaxValue;
            box_width.Maximum = decimal.MaxValue;
            box_height.Maximum = decimal.MaxValue;
            // If the ValueChanged handlers are already wired at this point, these assignments fire
            // them before anyone subscribes; the ?.Invoke calls let that pass without effect.
            box_length.Value = 500;
            box_width.Value = 500;
            box_height.Value = 100;

        }
        private void MethodComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MethodComboBox.SelectedItem != null)
            {
                // Mapping goes by the item's displayed text, so changing that text in the markup
                // silently stops the match. Text that matches no case leaves ViewForm.m_method as
                // it was.
                switch (((ComboBoxItem)MethodComboBox.SelectedItem).Content.ToString())
                {
                    case "删除点云":
                        {
                            ViewForm.m_method = "DeleteCloud";
                            break;
                        }
                    case "随机加点":
                        {
                            ViewForm.m_method = "AddCloud_UNIFORM";
                            break;
                        }
                    case "高斯加点":
                        {
                            ViewForm.m_method = "AddCloud_NORMAL";
                            break;
                        }
                    case "泊松加点":
                        {
                            ViewForm.m_method = "AddCloud_POISSON";
                            break;
                        }
                    case "伽玛加点":
                        {
                            ViewForm.m_method = "AddCloud_GAMMA";
                            break;
                        }
                    default: { break; }
                }
            }
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            ButtonClickEvent?.Invoke();
        }

        private void Length_ValueChanged(object sender, EventArgs e)
        {
            // The decimal values are narrowed to float. For example, 500 becomes 500f, and
            // fractional digits beyond float precision are lost.
            NumericUpDownValueChangedEvent?.Invoke((float)box_length.Value, (float)box_width.Value, (float)box_height.Value);
        }
        private void Width_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDownValueChangedEvent?.Invoke((float)box_length.Value, (float)box_width.Value, (float)box_height.Value);
        }
        private void Height_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDownValueChangedEvent?.Invoke((float)box_length.Value, (float)box_width.Value, (float)box_height.Value);
        }

        /// <summary>
        /// PreviewKeyDown tunnels from the window down, so Escape closes the dialog even when a
        /// numeric input or the combo box has focus.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) { Close(); }
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
