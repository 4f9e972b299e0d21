/*
 * Lets the user choose a park index and a geometry type (face, line or point) with radio buttons,
 * sending each change to Proxyer.Proxy as an integer. Commit or cancel then returns the main
 * window to the weld list. The isInitialized flag keeps every handler inert until
 * InitializeComponent has run, so Checked events raised during loading send nothing. In MiddlePark
 * mode a third index appears and OK stays disabled until that index is chosen.
 */
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin
{
    /// <summary>
    /// ParkWorkpieceForm.xaml 的交互逻辑
    /// </summary>
    public partial class ParkWorkpieceForm : UserControl, IBaseForm
    {
        private bool isInitialized = false;
        public ParkWorkpieceForm()
        {
            InitializeComponent();
            isInitialized = true;
        }

        public void InitializeParam()
        {
            // Setting IsChecked raises the Checked handlers when the value changes, so after
            // construction these defaults may also send ParkIndexChange and ParkTypeChange.
            ParkIndex1.IsChecked = true;
            ParkType_Face.IsChecked = true;
            ParkIndex3.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Specific form's UpdateParam function
        /// </summary>
        public void UpdateParam(string aname)
        {
            // MiddlePark is the only name handled. OK stays disabled until ParkIndex3 is checked,
            // and ParkIndexChanged then re-enables it.
            if (aname == "MiddlePark")
            {
                ParkIndex3.Visibility = Visibility.Visible;
                ok.IsEnabled = false;
            }
        }

        private void ParkIndex2_Checked(object sender, RoutedEventArgs e)
        {
            ParkIndexChanged();
        }

        private void ParkIndex1_Checked(object sender, RoutedEventArgs e)
        {
            ParkIndexChanged();
        }

        private void ParkIndex3_Checked(object sender, RoutedEventArgs e)
        {
            ParkIndexChanged();
        }
        private void ParkType_Face_Checked(object sender, RoutedEventArgs e)
        {
            ParkTypeChanged();
        }

        private void ParkType_Line_Checked(object sender, RoutedEventArgs e)
        {
            ParkTypeChanged();
        }

        private void ParkType_Point_Checked(object sender, RoutedEventArgs e)
        {
            ParkTypeChanged();
        }
        private void ParkTypeChanged()
        {
            if (!isInitialized)
            {
                return;
            }
            // Face, line and point map to 0, 1 and 2. If none is checked, the default 0 is sent,
            // the same as face.
            int gType = 0;
            if ((bool)ParkType_Face.IsChecked)
            {
                gType = 0;
            }
            else if ((bool)ParkType_Line.IsChecked)
            {
                gType = 1;
            }
            else if ((bool)ParkType_Point.IsChecked)
            {
                gType = 2;
            }
            Proxyer.Proxy.SetCmdParam("ParkTypeChange", gType);
        }

        private void ParkIndexChanged()
        {
            if (!isInitialized)
            {
                return;
            }
            // ParkIndex1, ParkIndex2 and ParkIndex3 map to 0, 1 and 2. Only the third re-enables
            // OK, and nothing here disables it again.
            int gIndex = 0;
            if ((bool)ParkIndex1.IsChecked)
            {
                gIndex = 0;
            }
            else if ((bool)ParkIndex2.IsChecked)
            {
                gIndex = 1;
            }
            else if ((bool)ParkIndex3.IsChecked)
            {
                gIndex = 2;
                ok.IsEnabled = true;
            }
            Proxyer.Proxy.SetCmdParam("ParkIndexChange", gIndex);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (!isInitialized)
            {
                return;
            }
            // Unlike cancel, commit also asks the main window to remap if needed.
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().RunRemapIfNecessary();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            if (!isInitialized)
            {
                return;
            }
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }
    }
}
