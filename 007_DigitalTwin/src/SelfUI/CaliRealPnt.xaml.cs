/*
 * Displays one calibration point as X, Y, Z bound to its XYZ instance, which callers fill and read
 * as JSON arrays. The copy button overwrites the point with the position string returned by the
 * proxy.
 */
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin.SelfUI
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// CaliRealPnt.xaml 的交互逻辑
    /// </summary>
    public partial class CaliRealPnt : UserControl
    {
        public CaliRealPnt()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewData;
        }

        public static readonly DependencyProperty nameProperty = DependencyProperty.Register("Title", typeof(string), typeof(CaliRealPnt));

        public string Title { get => (string)GetValue(nameProperty); set => SetValue(nameProperty, value); }

        public XYZ ViewData = new XYZ();

        public void SetPntData(JArray array)
        {
            this.ViewData.FromArray(array);
        }

        public JArray GetPntData()
        {
            return this.ViewData.ToArray();
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // 读取实际位置
            JArray array = JArray.Parse(Proxy.GetRealTcpPnt());
            // The proxy reply must parse as a JSON array of at least three numbers, and each value
            // is rounded to two decimals as it is stored.
            this.ViewData.FromArray(array);
        }
    }
}
