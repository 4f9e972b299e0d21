/*
 * Settings window that loads the cut-hole flag, ID filter, text filter, thickness mark and font
 * size from the OCC proxy into its controls. It writes them back on confirm and closes without
 * writing on cancel.
 */
using OCC;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace UI
{
    public partial class Config : Window
    {
        private OCCWidget m_occ_widget;

        public Config(OCCWidget occ_widget)
        {
            m_occ_widget = occ_widget;
            InitializeComponent();
            CutHole.IsChecked = this.m_occ_widget.m_proxy.getCutHole();
            BoardId.Text = this.m_occ_widget.m_proxy.getIdFilter();
            TextFilter.Text = this.m_occ_widget.m_proxy.getTextFilter();
            PlaneThicknessMark.Text = this.m_occ_widget.m_proxy.getPlaneThicknessMark();

            var fontSize = m_occ_widget.m_proxy.getTextFontSize();
            // The font size is raised to at least 10 both when the window is shown and when it is
            // saved.
            if (fontSize < 10)
            {
                fontSize = 10;
            }
            TextFontSize.Text = fontSize.ToString();
        }

        void OnReadyToExportModel(object sender, RoutedEventArgs e)
        {
            m_occ_widget.m_proxy.setCutHole((bool)CutHole.IsChecked);
            m_occ_widget.m_proxy.setIdFilter(BoardId.Text);
            m_occ_widget.m_proxy.setTextFilter(TextFilter.Text);
            m_occ_widget.m_proxy.setPlaneThicknessMark(PlaneThicknessMark.Text);

            int fontSize;
            // TryParse leaves 0 on bad input, so text like "abc" becomes 10 and the box is
            // rewritten to show it.
            int.TryParse(TextFontSize.Text, out fontSize);
            if (fontSize < 10)
            {
                fontSize = 10;
                TextFontSize.Text = fontSize.ToString();
            }
            m_occ_widget.m_proxy.setTextFontSize(fontSize);


            Close();
        }

        void OnCancelToExportModel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
