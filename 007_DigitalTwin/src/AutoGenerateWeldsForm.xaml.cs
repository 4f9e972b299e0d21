/*
 * Shows a panel where the user picks a workpiece template and starts automatic weld generation
 * through Proxy commands. The constructor connects four numeric boxes to handlers that send each
 * new value to Proxy as a one-property JSON object under its own command name. It also connects
 * the template combo box to UpdateParamToForm, which shows the custom parameter controls only for
 * index 2. InitializeParam preselects the template from Proxy's "workpieceType". Committing sends
 * the chosen index as "Perform" and then "commit" on a worker thread, bracketed by
 * m_protect_muti_thread and the progress bar, then returns to "weldListForm" and asks it to
 * refresh.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;


namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    public partial class AutoGenerateWeldsForm : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// Invoked with true before the Proxy calls move to a worker thread and with false once
        /// they have returned, so subscribers can tell when that background work is running.
        /// </summary>
        public event ProtectMutiThread m_protect_muti_thread;

        public AutoGenerateWeldsForm()
        {
            InitializeComponent();
            // TextChanged fires on every edit, so Proxy is sent each intermediate value as it is
            // typed, not only the final one.
            numBox_autogenerate_concaveweld_min_angle.TextChanged += MinAngleChanged;
            numBox_autogenerate_concaveweld_max_angle.TextChanged += MaxAngleChanged;
            numBox_autogenerate_concaveweld_min_length.TextChanged += MinLengthChanged;
            numBox_autogenerate_concaveweld_adjface_min_width.TextChanged += AdjMinWidthChanged;
            // Setting SelectedIndex in code, as AutoSelectWorkpieceTemplate does, raises this too,
            // so the parameter controls follow a preselected template without any user action.
            cboTemplate.SelectionChanged += UpdateParamToForm;
        }


        public void InitializeParam()
        {
            AutoSelectWorkpieceTemplate();
        }

        public void UpdateParam(string aname)
        {
            if (aname == "autoGenerateImmdiately")
            {
                // Fresh sender and args are enough because btnCommit_Click only passes them on to
                // btnCancel_Click when no template is selected.
                btnCommit_Click(new object(), new RoutedEventArgs());
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private async void btnCommit_Click(object sender, RoutedEventArgs e)
        {

            // The combo index is sent as the "Perform" value; -1 means nothing is selected, and
            // the form then acts as Cancel.
            int perform_type = cboTemplate.SelectedIndex;
            if (perform_type < 0)
            {
                btnCancel_Click(sender, e);
                return;
            }

            m_protect_muti_thread(true);
            MainWindow.GetInstance().ShowProgressBar(true);

 
            // "Perform" must reach Proxy before "commit", so both run in this order inside one
            // task. The await resumes on the UI thread, where the progress bar and form switch
            // below must run.
            await System.Threading.Tasks.Task.Run(() =>
            {
                Proxy.SetCmdParam("Perform", perform_type);
                Proxy.SetCmdParam("commit");
            });

            MainWindow.GetInstance().HideProgressBar();
            m_protect_muti_thread(false);

            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().UpdateUIParam("updateWeldList");


        }

        public virtual void MousePress(MouseButton mBtn, int x, int y)
        {
        }


        private enum WorkpieceTemplate
        {
            kHBeam,
            kTowerCorner,
            kOther
        }
        private void AutoSelectWorkpieceTemplate()
        {
            // A null or empty type leaves the current selection and item visibility unchanged.
            string type = Proxy.GetCmdData("workpieceType");
            if (type == null || type == "")
            {
                return;
            }
            // Cleared first so that an index with no matching item leaves nothing selected. For
            // example, "1" selects the second item, while "5" with three items leaves -1.
            cboTemplate.SelectedIndex = -1;
            int index = int.Parse(type);
            for (int i = 0; i < cboTemplate.Items.Count; i++)
            {
                // Only the matching item is made visible; the others keep whatever visibility they
                // already had.
                ComboBoxItem cbt = (ComboBoxItem)cboTemplate.Items[i];
                if (i == index)
                {
                    cbt.Visibility = Visibility.Visible;
                    cboTemplate.SelectedIndex = i;
                }


            }


        }

        private void cboTemplate_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }

        private void UpdateParamToForm(object sender,RoutedEventArgs e)
        {
            // Index 2 is the custom template; every other index, including -1, collapses the whole
            // parameter group.
            if (cboTemplate.SelectedIndex == 2)//自定义工件模板
            {
                this.auto_weld_params.Visibility = Visibility.Visible;
                this.numBox_autogenerate_concaveweld_min_angle.Visibility = Visibility.Visible;
                this.numBox_autogenerate_concaveweld_max_angle.Visibility = Visibility.Visible;
                this.numBox_autogenerate_concaveweld_min_length.Visibility = Visibility.Visible;
                this.numBox_autogenerate_concaveweld_adjface_min_width.Visibility = Visibility.Visible;

                this.adjface_angle.Visibility = Visibility.Visible;
                this.link_symbol.Visibility = Visibility.Visible;
                this.weld_length.Visibility = Visibility.Visible;
                this.adjface_min_width.Visibility = Visibility.Visible;
                this.AutoConnectContinuesWeldText.Visibility = Visibility.Visible;
                this.AutoConnectContinuesWeld.Visibility = Visibility.Visible;
            }
            else
            {
                this.auto_weld_params.Visibility = Visibility.Collapsed;
                this.numBox_autogenerate_concaveweld_min_angle.Visibility = Visibility.Collapsed;
                this.numBox_autogenerate_concaveweld_max_angle.Visibility = Visibility.Collapsed;
                this.numBox_autogenerate_concaveweld_min_length.Visibility = Visibility.Collapsed;
                this.numBox_autogenerate_concaveweld_adjface_min_width.Visibility = Visibility.Collapsed;

                this.adjface_angle.Visibility = Visibility.Collapsed;
                this.link_symbol.Visibility = Visibility.Collapsed;
                this.weld_length.Visibility = Visibility.Collapsed;
                this.adjface_min_width.Visibility = Visibility.Collapsed;
                this.AutoConnectContinuesWeldText.Visibility = Visibility.Collapsed;
                this.AutoConnectContinuesWeld.Visibility = Visibility.Collapsed;
            }
            
        }

        private void MinAngleChanged(object sender, RoutedEventArgs e)
        {
            try
            {

                // Builds an object such as {"gennerateconcaveweld_min_angle": value}. Any
                // exception is written to the console and that change is not sent.
                JObject paramter = new JObject();
                paramter["gennerateconcaveweld_min_angle"] = numBox_autogenerate_concaveweld_min_angle.Value;
                Proxy.SetCmdParam("ChangeMinAngle", paramter.ToString());
            }
            catch(Exception err)
            {
                Console.WriteLine(err);
            }
        }

        private void MaxAngleChanged(object sender, RoutedEventArgs e)
        {
            try
            {

                JObject paramter = new JObject();
                paramter["gennerateconcaveweld_max_angle"] = numBox_autogenerate_concaveweld_max_angle.Value;
                Proxy.SetCmdParam("ChangeMaxAngle", paramter.ToString());
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }

        private void MinLengthChanged(object sender, RoutedEventArgs e)
        {
            try
            {

                JObject paramter = new JObject();
                paramter["gennerateconcaveweld_min_length"] = numBox_autogenerate_concaveweld_min_length.Value;
                Proxy.SetCmdParam("ChangeMinLength", paramter.ToString());
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }

        private void AdjMinWidthChanged(object sender, RoutedEventArgs e)
        {
            try
            {

                JObject paramter = new JObject();
                paramter["gennerateconcaveweld_min_adjface_width"] = numBox_autogenerate_concaveweld_adjface_min_width.Value;
                Proxy.SetCmdParam("ChangeMinAdjfaceWidth", paramter.ToString());
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }

        private void AutoConnectContinuesWeld_Click(object sender, RoutedEventArgs e)
        {
            // Read before the try block; the checked state is sent as a boolean under
            // "whether_connect_continues_weld".
            bool isWhetherConnectContinuesWeld = (bool)this.AutoConnectContinuesWeld.IsChecked;
            try
            {
                JObject paramter = new JObject();
                paramter["whether_connect_continues_weld"] = isWhetherConnectContinuesWeld;
                Proxy.SetCmdParam("ChangeWhetherConnectContinuesWeld", paramter.ToString());
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }
    }
}
