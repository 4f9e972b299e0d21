/*
 * Code-behind for a two-weld parameter panel. It gathers both welds' settings, plus advanced and
 * bench options, into one JSON object and passes that object to Proxy.SetCmdParam under
 * updateWeldParam. A reverse request from either weld child control is forwarded as reverseWeldDir
 * with the value 1 or 2. Numeric fields are parsed with NbProvider, which the constructor sets up
 * before any click can happen.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DigitalTwin.SelfUI;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// DoubleWeldParamForm.xaml 的交互逻辑
    /// </summary>
    public partial class DoubleWeldParamForm : UserControl,IBaseForm
    {
        public NumberFormatInfo NbProvider;

        // event handler for image button update
        public event EventHandler<ImgBtnStateEventArgs> ImgBtnStateHandlerDouble;

        public DoubleWeldParamForm()
        {
            InitializeComponent();

            // Decimal dot with a comma group separator: "1,250.5" parses as 1250.5 and "12.5"
            // parses as 12.5.
            NbProvider = new NumberFormatInfo();
            NbProvider.NumberDecimalSeparator = ".";
            NbProvider.NumberGroupSeparator = ",";

            // Both child controls share one handler, which tells them apart by comparing sender.
            weld1Control.WeldReverseHandler += this.btnWeldReverse_Click;
            weld2Control.WeldReverseHandler += this.btnWeldReverse_Click;
        }

        // IBaseForm functions
        // InitializeParam Update params image buttons can setting by this time
        public void InitializeParam()
        {
            // The null-conditional invoke skips the call when no listener is attached.
            ImgBtnStateHandlerDouble?.Invoke(this, new ImgBtnStateEventArgs { isVisible = Visibility.Collapsed });
        }

        public void UpdateParam(string aname)
        {
        }

        private void AddAdvancedParams(ref JObject aparam)
        {
            // advanced form param
            bool ismanual = (manOtherParams.Visibility != Visibility.Collapsed);
            aparam.Add("manualOthers", ismanual);
            aparam.Add("safeBackDist",   Convert.ToDouble(edtSafeLen.Text, NbProvider));
            aparam.Add("safeHeight", Convert.ToDouble(edtSafeHeight.Text, NbProvider));
            // IsChecked is a nullable bool, and an indeterminate (null) state converts to false.
            aparam.Add("fitSearch", Convert.ToBoolean(chkFitSearch.IsChecked));
            aparam.Add("backTransSpeedDist", Convert.ToDouble(edtBackTransSpeedDist.Text, NbProvider));
        }

        private void AddBenchParams(ref JObject aparam)
        {
            // manual bench form param
            dynamic benchParam = new JObject();

            // Bench values are nested under one benchParam key, unlike the advanced fields, which
            // are added at the top level.
            bool ismanual = (manualBenchParam.Visibility != Visibility.Collapsed);
            benchParam["manual"] = ismanual;
            benchParam["benchRy"] = Convert.ToDouble(benchRy.Text, NbProvider);
            benchParam["benchRz"] = Convert.ToDouble(benchRz.Text, NbProvider);

            aparam.Add("benchParam", benchParam);
        }

        private void btnWeldReverse_Click(object sender, EventArgs e)
        {
            WeldParamControl wc = sender as WeldParamControl;

            // This is a reference comparison against the two fields, so any other sender sends no
            // command.
            if(sender == weld1Control)
            {
                Proxy.SetCmdParam("reverseWeldDir", 1);
            }
            else if(sender == weld2Control)
            {
                Proxy.SetCmdParam("reverseWeldDir", 2);
            }
        }

        // form event handler
        // update weld1 params
        private void btnUpdateWeld_Click(object sender, RoutedEventArgs e)
        {
            // A fresh object on each click means the Add calls in the helpers never meet an
            // existing key, which JObject.Add would reject with an exception.
            JObject aparam = new JObject();
            try
            {
                // update 
                JObject wdp1 = weld1Control.GetWeldParams();
                JObject wdp2 = weld2Control.GetWeldParams();

                aparam["weld1"] = wdp1;
                aparam["weld2"] = wdp2;

                // add params
                AddAdvancedParams(ref aparam);
                AddBenchParams(ref aparam);
            }
            catch (FormatException ex)
            {
                // Only FormatException is caught here. The message is shown, and the return skips
                // sending partly built parameters.
                MessageBox.Show(ex.Message);
                return;
            }

            // The whole object is sent as JSON text with keys weld1, weld2, manualOthers,
            // safeBackDist, safeHeight, fitSearch, backTransSpeedDist and benchParam.
            Proxy.SetCmdParam("updateWeldParam", aparam.ToString());
        }

        // update search1 params
        private void btnUpdateSearch_Click(object sender, RoutedEventArgs e)
        {
        }

        // func buttons by simple edition
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {

        }

        private void manualOthers_Click(object sender, RoutedEventArgs e)
        {

        }

        private void manualBench_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
