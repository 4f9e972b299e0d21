/*
 * Runs the model-processing settings panel that chooses the automatic weld-seam extraction
 * algorithm and its tolerances. Control values start from DigitalTwinConfig.UserConfig, and every
 * user change is sent to the backend through Proxyer.Proxy.SetCmdParam. The user config is then
 * refreshed with ConfigBackendToRef, and after small-solid changes or an algorithm switch it is
 * written with SaveToFile. m_isLoadingParam is raised while InitializeParam fills the controls so
 * the value handlers stay quiet. The selected algorithm decides which control groups are visible,
 * and the apply button runs the slow switch off the UI thread before committing and returning to
 * the weld list.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DigitalTwin
{
    /// <summary>
    /// ModelForm.xaml 的交互逻辑
    /// </summary>
    public partial class ModelProcessForm : UserControl, IBaseForm
    {
        /// <summary>
        /// The numbers match the item positions in ComboBox_WeldExtractAlgoType, because
        /// SelectedIndex is converted straight to this enum.
        /// </summary>
        private enum AutoWeldSeamAlgoType
        {
            kNoWeldSeamExtract = 0,
            kBooleanIntersect = 1,
            kWeldModelAnalysis = 2
        }

        AutoWeldSeamAlgoType IntegerToAlgoType(int a_num)
        {
            // A plain cast with no range check. For example, -1 (no selection) becomes an unnamed
            // value, which UpdateTolFormElementStatue treats as neither algorithm, so it hides
            // both control groups.
            return (AutoWeldSeamAlgoType)a_num;
        }

        int AlgoTypeToInteger(AutoWeldSeamAlgoType a_num)
        {
            return (int)a_num;
        }

        public ModelProcessForm()
        {
            InitializeComponent();
            // The six small-solid boxes share one handler because a change in any of them resends
            // the whole parameter set.
            ComboBox_WeldExtractAlgoType.SelectionChanged += new SelectionChangedEventHandler(WeldExtractAlgoType_SelectionChanged);
            numBox_weldExtractTol.TextChanged += new TextChangedEventHandler(WeldExtractTolChanged);
            numBox_complex_min_mass.TextChanged += new TextChangedEventHandler(ParaTolChanged);
            numBox_complex_min_numshps.TextChanged += new TextChangedEventHandler(ParaTolChanged);
            numBox_complex_small_solid_mass.TextChanged += new TextChangedEventHandler(ParaTolChanged);
            numBox_complex_small_solid_ratio.TextChanged += new TextChangedEventHandler(ParaTolChanged);
            numBox_complex_small_face_area.TextChanged += new TextChangedEventHandler(ParaTolChanged);
            numBox_complex_small_edge_length.TextChanged += new TextChangedEventHandler(ParaTolChanged);
        }

        /// <summary>
        /// Explicit interface member that forwards to the public method.
        /// </summary>
        void IBaseForm.InitializeParam()
        {
            InitializeParam();
        }

        private bool m_isLoadingParam = false;

        public void InitializeParam()
        {
            // Each assignment below can raise its change handler; the value handlers do not push
            // to the backend or save while the form loads.
            m_isLoadingParam = true;
            try
            {
                // Assigning SelectedIndex raises WeldExtractAlgoType_SelectionChanged when the
                // index changes. That handler does not check m_isLoadingParam, so it still sends
                // ChangeAlgoSelection and reloads values from the backend.
                ComboBox_WeldExtractAlgoType.SelectedIndex = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_weld_extract_type;
                // Runs after any backend reload triggered above, so the box ends on the config's
                // tolerance.
                numBox_weldExtractTol.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.GetCurrentTol();
                numBox_complex_min_mass.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_min_all_mass;
                numBox_complex_min_numshps.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_min_num_shps;
                numBox_complex_small_solid_mass.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_min_solid_mass;
                numBox_complex_small_solid_ratio.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_solid_mass_ratio;
                numBox_complex_small_face_area.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_min_face_area;
                numBox_complex_small_edge_length.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_min_edge_length;
                textBlock_FilterSmallSolidPara.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_weld_extract_param.m_model_analysis_data.m_filter_small_solid;
                // Visibility follows the index that was just set.
                UpdateTolFormElementStatue(IntegerToAlgoType(ComboBox_WeldExtractAlgoType.SelectedIndex));
            }
            finally
            {
                // Cleared in finally so an exception while reading the config cannot leave the
                // handlers silenced.
                m_isLoadingParam = false;
            }
        }

        public void UpdateParam(string aname)
        {
        }

        private void UpdateModelProcessParamToForm()
        {
            try
            {
                // Any failure here, such as unparsable JSON or a missing key, is caught and
                // printed. Controls set before the failure keep their new values.
                JObject jModelProcessParam = JObject.Parse(Proxyer.Proxy.GetCmdData("weld_config_info"));
                numBox_weldExtractTol.Value = (double)jModelProcessParam["weld_extract_tol"];
                AutoWeldSeamAlgoType algo_type = IntegerToAlgoType((int)jModelProcessParam["weld_extract_type"]);
                // The type round-trips from int to enum to int, so the combo gets the backend's
                // raw number. Setting the index it already has raises no SelectionChanged, so
                // calling this from that handler does not recurse.
                ComboBox_WeldExtractAlgoType.SelectedIndex = AlgoTypeToInteger(algo_type);
                UpdateTolFormElementStatue(algo_type);
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
            }
        }

        private void UpdateTolFormElementStatue(AutoWeldSeamAlgoType a_select_type)
        {
            // The tolerance row shows only for kBooleanIntersect, and the small-solid checkbox
            // only for kWeldModelAnalysis.
            if (a_select_type != AutoWeldSeamAlgoType.kBooleanIntersect)
            {
                textBlock_weldExtractTol.Visibility = System.Windows.Visibility.Collapsed;
                numBox_weldExtractTol.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                textBlock_weldExtractTol.Visibility = System.Windows.Visibility.Visible;
                numBox_weldExtractTol.Visibility = System.Windows.Visibility.Visible;
            }

            if (a_select_type != AutoWeldSeamAlgoType.kWeldModelAnalysis)
            {
                textBlock_FilterSmallSolidPara.Visibility = System.Windows.Visibility.Collapsed;
                ChangeSmallSolidPara.Visibility = System.Windows.Visibility.Collapsed;
                ReParabutton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                textBlock_FilterSmallSolidPara.Visibility = System.Windows.Visibility.Visible;
                // IsChecked is nullable, so null counts as unchecked and keeps the parameter panel
                // and reset button hidden.
                if (textBlock_FilterSmallSolidPara.IsChecked == true)
                {
                    ChangeSmallSolidPara.Visibility = System.Windows.Visibility.Visible;
                    ReParabutton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ChangeSmallSolidPara.Visibility = System.Windows.Visibility.Collapsed;
                    ReParabutton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        private void WeldExtractAlgoType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Does nothing while numBox_weldExtractTol is still null.
                if (numBox_weldExtractTol != null)
                {
                    JObject param = new JObject();
                    param["weld_extract_type"] = ComboBox_WeldExtractAlgoType.SelectedIndex;
                    // After the backend switches its selection, the form is reloaded from
                    // weld_config_info so the tolerance and visibility match the new algorithm.
                    Proxyer.Proxy.SetCmdParam("ChangeAlgoSelection", param.ToString());
                    UpdateModelProcessParamToForm();
                }
                return;
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
            }
        }
        private void WeldExtractTolChanged(object sender, RoutedEventArgs e)
        {
            // Stays silent while InitializeParam fills the controls.
            if (m_isLoadingParam)
                return;
            try
            {
                JObject param = new JObject();
                // Sends the current algorithm together with the tolerance. The user config is
                // refreshed from the backend but, unlike ParaTolChanged, not written to file here.
                param["weld_extract_type"] = ComboBox_WeldExtractAlgoType.SelectedIndex;
                param["weld_extract_tol"] = numBox_weldExtractTol.Value;
                Proxyer.Proxy.SetCmdParam("ChangeAlgoTol", param.ToString());
                DigitalTwinConfig.UserConfig.userConfigRef.ConfigBackendToRef();
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
            }
        }

        private void ParaTolChanged()
        {
            if (m_isLoadingParam)
                return;
            try
            {
                JObject param = new JObject();
                param["min_all_mass"] = numBox_complex_min_mass.Value;
                param["min_num_shps"] = numBox_complex_min_numshps.Value;
                param["min_solid_mass"] = numBox_complex_small_solid_mass.Value;
                param["solid_mass_ratio"] = numBox_complex_small_solid_ratio.Value;
                param["min_face_area"] = numBox_complex_small_face_area.Value;
                param["min_edge_length"] = numBox_complex_small_edge_length.Value;
                // The (bool) cast throws if IsChecked is null. The catch then prints the error,
                // and nothing is sent or saved.
                param["filter_small_solid"] = (bool)textBlock_FilterSmallSolidPara.IsChecked;
                Proxyer.Proxy.SetCmdParam("ChangeAlgoSmallSolidParam", param.ToString());

                // Each accepted change refreshes the user config from the backend and saves it to
                // file, so every text change in a box triggers a save.
                DigitalTwinConfig.UserConfig.userConfigRef.ConfigBackendToRef();
                DigitalTwinConfig.SaveToFile();
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
            }
        }

        private void ParaTolChanged(object sender, RoutedEventArgs e)
        {
            ParaTolChanged();
        }

        private async void ChangeWeldExtractAlgoParam_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The guard and progress bar are set before the switch, which runs on a worker
                // thread to keep the UI responsive. After the await, execution returns to the UI
                // thread for the MainWindow calls.
                MainWindow.GetInstance().ProtectMultiThreading(true);
                MainWindow.GetInstance().ShowProgressBar(false);
                await Task.Run(
                    () =>
                    { Proxyer.Proxy.SetCmdParam("PerformAlgoSwitch"); }
                );
                // After the switch, the order is: refresh the config from the backend, commit the
                // command, release the UI, save, then show the weld list.
                DigitalTwinConfig.UserConfig.userConfigRef.ConfigBackendToRef();
                Proxyer.Proxy.SetCmdParam("commit");
                MainWindow.GetInstance().HideProgressBar();
                MainWindow.GetInstance().ProtectMultiThreading(false);
                DigitalTwinConfig.SaveToFile();
                MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            }
            catch (Exception error)
            {
                // If the switch throws, the steps after it are skipped; the progress bar and the
                // guard are released here.
                Console.WriteLine(error);
                MainWindow.GetInstance().HideProgressBar();
                MainWindow.GetInstance().ProtectMultiThreading(false);
            }
        }

        private void ReFilterSmallSolidPara_Click(object sender, RoutedEventArgs e)
        {
            // Writes fixed defaults into the six boxes. Each change that raises TextChanged runs
            // ParaTolChanged, so the backend and the saved file follow each value as it is set.
            numBox_complex_min_mass.Value = 1;
            numBox_complex_min_numshps.Value = 2000;
            numBox_complex_small_solid_mass.Value = 1000;
            numBox_complex_small_solid_ratio.Value = 500;
            numBox_complex_small_face_area.Value = 2000;
            numBox_complex_small_edge_length.Value = 50;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancels the backend command before returning to the weld list. A failure is only
                // printed and leaves this form shown.
                Proxyer.Proxy.SetCmdParam("cancel");
                MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
            }
        }//btnCancel_Click


        private void manualParam_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking hides the manual parameter panel and reset button, then resends the
            // parameters with filter_small_solid false.
            ReParabutton.Visibility = System.Windows.Visibility.Collapsed;
            ChangeSmallSolidPara.Visibility = System.Windows.Visibility.Collapsed;
            ParaTolChanged();
        }

        private void manualParam_Checked(object sender, RoutedEventArgs e)
        {
            // Checking shows them again and resends the parameters with filter_small_solid true.
            ReParabutton.Visibility = System.Windows.Visibility.Visible;
            ChangeSmallSolidPara.Visibility = System.Windows.Visibility.Visible;
            ParaTolChanged();
        }
    }
}
