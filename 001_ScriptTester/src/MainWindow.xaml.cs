/*
 * Main window whose two buttons pick either one script file or a folder and hand the path to
 * ScriptRunner, which compiles and runs it; a cancelled dialog yields an empty path, which
 * ScriptRunner treats as nothing to do.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.IO;
using System;
using System.Security.Policy;

namespace ScriptTester
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static MainWindow GetInstance()
        {
            // Returns null when the app's main window is not a MainWindow, as in nogui mode where
            // no window is created.
            return System.Windows.Application.Current.MainWindow as MainWindow;
        }
        public MainWindow()
        {
            InitializeComponent();
        }

        public string GetModelName()
        {
            var dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.InitialDirectory = "c:\\";
            string Occt_path = System.Environment.GetEnvironmentVariable("CSF_OCCTDataPath");
            string filter = "";
            {
                // If CSF_OCCTDataPath is unset, Occt_path is null and this becomes just "\cs".
                dlg.InitialDirectory = Occt_path + "\\cs";
                filter = "cs Files (*.cs)|*.cs";
            }

            // Yields "cs Files (*.cs)|*.cs|All files (*.*)|*.*", so .cs files are listed by
            // default.
            dlg.Filter = filter + "|All files (*.*)|*.*";

            DirectoryInfo strDir = new DirectoryInfo(Environment.CurrentDirectory);
            // strDir has no trailing separator, so one is put before "..": three levels up from the
            // current directory, e.g. "C:\a\b\c\d" gives "C:\a\config\context".
            DirectoryInfo strDirConfigPath = new DirectoryInfo(string.Format(@"{0}\..\..\..\config\context", strDir));
            // When the config folder exists it takes precedence over the OCCT-based start
            // directory.
            if (strDirConfigPath.Exists)
            {
                dlg.InitialDirectory = strDirConfigPath.FullName;
            }
            var ret = dlg.ShowDialog();
            if (ret == System.Windows.Forms.DialogResult.OK)
            {
                return dlg.FileName;
            }
            else
            {
                return "";
            }

        }
        public string GetSelectDir()
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.Description = "Select a folder";
                dlg.RootFolder = Environment.SpecialFolder.Desktop;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A blank selection falls through to the empty-string return below.
                    if (!string.IsNullOrWhiteSpace(dlg.SelectedPath))
                    {
                        return dlg.SelectedPath;
                    }
                }
                else
                {
                    return "";
                }
            }
            return "";
        }
        private void Button_RunOneScript_Click(object sender, RoutedEventArgs e)
        {
            var file_name = GetModelName();
            // There is no try/catch here, so a compile or runtime exception from the script leaves
            // the handler, and the call blocks the UI thread until the script ends.
            ScriptRunner.CallScriptFromFileName(file_name);
        }

        private void btnRunPathScript_Click(object sender, RoutedEventArgs e)
        {
            var file_name = GetSelectDir();
            if (file_name != "")
            {
                ScriptRunner.CallScriptFromFileDir(file_name);
            }
        }
    }
}
