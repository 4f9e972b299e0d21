/*
 * Hosts a list of welds with a select-all check box, and passes that box's checked and unchecked
 * changes on as two events with no arguments, so the code that subscribes decides what selecting
 * all means.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DigitalTwin.SelfUI
{
    /// <summary>
    /// Interaction logic for SimilarWeldList.xaml
    /// </summary>
    public partial class SimilarWeldList : UserControl
    {
        /// <summary>
        /// Raised only when the select-all box becomes checked. With no subscriber, the ?. call
        /// does nothing.
        /// </summary>
        public event AllCheckedHandler AllCheckedEvent;
        public event AllUnCheckedHandler AllUnCheckedEvent;
        public SimilarWeldList()
        {
            InitializeComponent();
        }
        private void lvwWelds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void checkBox_AllSelected_Checked(object sender, RoutedEventArgs e)
        {
            // Delegate event
            AllCheckedEvent?.Invoke();
        }

        private void checkBox_AllSelected_Unchecked(object sender, RoutedEventArgs e)
        {
            // Delegate event
            AllUnCheckedEvent?.Invoke();
        }
    }
}
