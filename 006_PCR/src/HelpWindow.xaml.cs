/*
 * About dialog that shows the assembly version and, as the build time, the last-write time of the
 * assembly file. Escape or Cancel closes it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace PCR
{
    public partial class HelpWindow : Window
    {
        public HelpWindow()
        {
            InitializeComponent();
            // If the version is null, the label shows only the prefix text.
            VersionId.Content = "程序版本：" + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
            // The time is read from the file on disk, so copying the file can change the value
            // shown.
            BuildTime.Content = "生成时间：" + File.GetLastWriteTime(this.GetType().Assembly.Location).ToString();
        }
        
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
