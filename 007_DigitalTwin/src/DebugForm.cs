/*
 * Edits collision-gap, reference-search, butt-weld and buffle settings, moving values between the
 * form's controls, the shared DigitalTwinConfig.UserConfig.userConfigRef object and the backend
 * reached through Proxyer.Proxy. InitializeParam finds the current bench name from the bench list,
 * then pulls backend values into the reference object and into the controls. Buffle safe distances
 * live in two fields, one per bench; the show-current checkbox decides which one the number box
 * shows and edits. OK copies the controls into the reference object, pushes it to the backend,
 * commits and saves; Cancel reloads the controls and sends cancel; both return to the weld list
 * form.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DigitalTwin
{
    /// <summary>
    /// DebugForm.xaml 的交互逻辑
    /// </summary>
    public partial class DebugForm : UserControl, IBaseForm
    {
        public DebugForm()
        {
            InitializeComponent();
            // Each text change in the distance box updates the matching bench field and sends the
            // distance to the backend.
            numBox_buffleSafeDist.TextChanged += BuffleSafeDistChanged;
            bench_uuids = new List<string>();
            // The move gap is checked against the weld gap only when its box loses focus.
            moveGap.LostFocus += MoveGapLostFocus;
        }
        public String LastLeftName;
        public string armName;
        /// <summary>
        /// Rebuilt from the bench list each time ComputeCurrBenchName finds a non-empty list.
        /// </summary>
        private List<string> bench_uuids;
        /// <summary>
        /// Null until a bench list with a current bench has been read, and the buffle distance
        /// methods do nothing while it is null. Only the substring "benchA" is tested, so any other
        /// name counts as bench B.
        /// </summary>
        private string curr_bench_name;
        /// <summary>
        /// Per-bench safe distances are kept here between edits and reach the reference object only
        /// when ConfigFormToRef runs.
        /// </summary>
        private double benchA_buffle_safe_dist;
        private double benchB_buffle_safe_dist;

        public void TemporaryTelteLin()
        {
            // Disabling the CollisionParam control also stops its child controls from being
            // edited.
            this.CollisionParam.IsEnabled = false;
        }
        void IBaseForm.InitializeParam()
        {
            // The bench name has to be known before ConfigBackendToForm, because ConfigRefToForm
            // uses it to choose which bench's safe distance the number box shows.
            this.ComputeCurrBenchName();
            this.ConfigBackendToForm();

            if (checkBox_hideBenchBuffle.IsChecked.Value)
            {
                // This reapplies the hide setting just loaded from the backend.
                Proxyer.Proxy.HideAllBuffleFaceBoundary(true);
            }
        }
        void IBaseForm.UpdateParam(String aname)
        {
        }
        private void ComputeCurrBenchName()
        {
            String strBenchs = Proxyer.Proxy.GetAppData("benchList");
            // An empty app-data string leaves both the uuid list and the current bench name as
            // they were.
            if (strBenchs.Length < 1)
            {
                return;
            }
            // The code expects a JSON object with a "benchs" array whose entries each carry "uuid"
            // and "name".
            Newtonsoft.Json.Linq.JObject json = Newtonsoft.Json.Linq.JObject.Parse(strBenchs);

            List<JToken> benches = json["benchs"].ToList();
            this.bench_uuids.Clear();
            foreach (var bench in benches)
            {
                String uuid = bench["uuid"].ToString();
                this.bench_uuids.Add(uuid);

                // If several benches report as current, the last one wins. If none does, the
                // previous name is kept.
                bool curr_bench_flag = Proxyer.Proxy.IsCurrBench(uuid);
                if (curr_bench_flag)
                {
                    this.curr_bench_name = bench["name"].ToString();
                }
            }
        }

        private void ConfigBuffleSafeDistToForm()
        {
            if (this.curr_bench_name == null)
            {
                return;
            }
            bool showCurBenchBuffle = checkBox_showCurBenchBuffle.IsChecked.Value;
            if (showCurBenchBuffle)
            {
                // With the box checked and a current bench named like "benchA...", this shows
                // benchA_buffle_safe_dist. Unchecked, the other bench's value is shown instead.
                numBox_buffleSafeDist.Value = (curr_bench_name.Contains("benchA")) ? this.benchA_buffle_safe_dist : this.benchB_buffle_safe_dist;
            }
            else
            {
                numBox_buffleSafeDist.Value = (curr_bench_name.Contains("benchA")) ? this.benchB_buffle_safe_dist : this.benchA_buffle_safe_dist;
            }

        }


        private void ConfigFormToRef()
        {
            // Controls are copied only into the shared reference object here; the backend is not
            // touched, apart from the seamfinder gap sent at the end.
            DigitalTwinConfig.UserConfig.userConfigRef.m_ref_search_param.m_ref_dist = RefDist.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_ref_search_param.m_ref_mode = RefModeCob.SelectedIndex;
            DigitalTwinConfig.UserConfig.userConfigRef.m_ref_search_param.m_ref_scope = RefScopeCob.SelectedIndex;

            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_seamfinder_gap = SeamfinderGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_rail_workpiece_gap = RailWorkpieceGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_seamfinder_wire_length = SeamfinderWireLength.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_weld_gap = WeldGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_search_gap = searchGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_move_gap = moveGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_single_robot_joint_gap = NineJointGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_pedestal_gap = PedestalGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_is_need_holder = LaserHolder.IsChecked.Value;
            // Index 0 of HighSightHeight stands for true, matching the reverse mapping in
            // ConfigRefToForm.
            DigitalTwinConfig.UserConfig.userConfigRef.m_highsight_calibrate_height = (HighSightHeight.SelectedIndex == 0);
            DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_z_plane_gap = ZPlaneGap.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_cali_workpiece_max_inaccurate = MaxCaliDist.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_opt_rail_collaboration = OptRailCollaboration.IsChecked.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_use_adjust_self_rot_algorithm = AutoAdjustSelfRotate.IsChecked.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_use_point_cloud_collision_checker = UsePointCloudCollision.IsChecked.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_is_need_replenish_scan = NeedReplenishScan.IsChecked.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_butt_weld_param.m_butt_joint_face_horizontal_dist = ButtJointFaceHorizontalDist.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_butt_weld_param.m_butt_joint_face_height_difference = ButtJointFaceHeightDifference.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_buffle_plan_not_need = checkBox_NotNeedBuffleToPlan.IsChecked.Value;
            DigitalTwinConfig.UserConfig.userConfigRef.m_buffle_need_hide = checkBox_hideBenchBuffle.IsChecked.Value;
            // The distances come from the fields, not the number box, so edits made for both
            // benches are kept.
            DigitalTwinConfig.UserConfig.userConfigRef.m_benchA_buffle_safe_dist = this.benchA_buffle_safe_dist;
            DigitalTwinConfig.UserConfig.userConfigRef.m_benchB_buffle_safe_dist = this.benchB_buffle_safe_dist;

            // Only the seamfinder gap goes to the backend right away; the other values wait for
            // ConfigRefToBackend.
            Proxyer.Proxy.ExpandSeamfinderGap(SeamfinderGap.Value);
        }

        public void ConfigFormToBackend()
        {
            try
            {
                // A failure while reading the controls is only written to the console. Values
                // copied before the failure are still pushed to the backend on the next line.
                ConfigFormToRef();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            DigitalTwinConfig.UserConfig.userConfigRef.ConfigRefToBackend();
        }

        private void ConfigRefToForm()
        {
            RefDist.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_ref_search_param.m_ref_dist;
            RefModeCob.SelectedIndex = DigitalTwinConfig.UserConfig.userConfigRef.m_ref_search_param.m_ref_mode;
            RefScopeCob.SelectedIndex = DigitalTwinConfig.UserConfig.userConfigRef.m_ref_search_param.m_ref_scope;
            SeamfinderGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_seamfinder_gap;
            RailWorkpieceGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_rail_workpiece_gap;
            SeamfinderWireLength.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_seamfinder_wire_length;
            WeldGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_weld_gap;
            searchGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_search_gap;

            moveGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_move_gap;
            NineJointGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_single_robot_joint_gap;
            PedestalGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_pedestal_gap;
            LaserHolder.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_is_need_holder;
            HighSightHeight.SelectedIndex = (DigitalTwinConfig.UserConfig.userConfigRef.m_highsight_calibrate_height == true) ? 0 : 1;
            ZPlaneGap.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_gap_param.m_z_plane_gap;
            MaxCaliDist.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_cali_workpiece_max_inaccurate;
            AutoAdjustSelfRotate.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_use_adjust_self_rot_algorithm;
            UsePointCloudCollision.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_use_point_cloud_collision_checker;
            NeedReplenishScan.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_is_need_replenish_scan;
            OptRailCollaboration.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_opt_rail_collaboration;
            ButtJointFaceHorizontalDist.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_butt_weld_param.m_butt_joint_face_horizontal_dist;
            ButtJointFaceHeightDifference.Value = DigitalTwinConfig.UserConfig.userConfigRef.m_butt_weld_param.m_butt_joint_face_height_difference;
            checkBox_NotNeedBuffleToPlan.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_buffle_plan_not_need;
            checkBox_hideBenchBuffle.IsChecked = DigitalTwinConfig.UserConfig.userConfigRef.m_buffle_need_hide;

            // The show-current box is reset to unchecked, so the number box then shows the other
            // bench's distance.
            checkBox_showCurBenchBuffle.IsChecked = false;
            this.benchA_buffle_safe_dist = DigitalTwinConfig.UserConfig.userConfigRef.m_benchA_buffle_safe_dist;
            this.benchB_buffle_safe_dist = DigitalTwinConfig.UserConfig.userConfigRef.m_benchB_buffle_safe_dist;
            // Only pedestal type 1 keeps the NineDOF section, and type 3 hides the rail workpiece
            // section. Neither section is made visible again here.
            if (DigitalTwinConfig.UserConfig.userConfigRef.m_pedestal_type_for_gapparam != 1)
            {
                NineDOF.Visibility = Visibility.Collapsed;
            }
            if (DigitalTwinConfig.UserConfig.userConfigRef.m_pedestal_type_for_gapparam == 3)
            {
                RailWorkpiece.Visibility = Visibility.Collapsed;
            }

            // This must come after the field assignments above so the number box shows the loaded
            // distances. The hide call then enables or disables the buffle controls to match the
            // loaded setting.
            this.ConfigBuffleSafeDistToForm();
            this.ConfigHideBenchBuffle(checkBox_hideBenchBuffle.IsChecked.Value);
        }

        private void ConfigBackendToForm()
        {
            // The reference object is refreshed from the backend first, so the controls show
            // backend values rather than earlier unsaved copies.
            DigitalTwinConfig.UserConfig.userConfigRef.ConfigBackendToRef();
            ConfigRefToForm();//这里面已经显示过安全区域了        
        }

        private void searchGap_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        //空移碰撞冗余 - 失去焦点事件
        private void MoveGapLostFocus(object sender, RoutedEventArgs e)
        {
            // Example: with weld gap 5 and move gap 3 entered, the move gap is raised to 5 and a
            // log entry is added.
            if (moveGap.Value < WeldGap.Value)
            {
                moveGap.Value = WeldGap.Value;
                Proxyer.Proxy.AddLog("空移碰撞冗余小于焊接碰撞冗余", 4);
            }
        }

        private void btnTestCollision_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.TestCollision();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel never runs ConfigFormToRef, so reloading from the reference object discards
            // the edits made in the form.
            ConfigRefToForm();
            ConfigHideBenchBuffle(this.checkBox_hideBenchBuffle.IsChecked.Value);
            // Passing true turns the current-bench display off whatever the checkbox says.
            ConfigShowCurBenchBuffle(true);
            // Called directly so the restored distance is sent again with SetBuffleDist; the
            // sender and arguments are not read.
            BuffleSafeDistChanged(new object(), new RoutedEventArgs());
            Proxyer.Proxy.HideAllBuffleFaceBoundary(true);

            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Order: buffle collision status first, then controls into the reference object, then
            // the display is reset, and the reference object reaches the backend before the commit
            // command and the file save.
            ConfigNotNeedBuffleToPlan();
            ConfigFormToRef();
            ConfigShowCurBenchBuffle(true);
            Proxyer.Proxy.HideAllBuffleFaceBoundary(true);

            DigitalTwinConfig.UserConfig.userConfigRef.ConfigRefToBackend();
            Proxyer.Proxy.SetCmdParam("commit");
            DigitalTwinConfig.SaveToFile();
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void ConfigNotNeedBuffleToPlan()
        {
            // Convert.ToBoolean turns a null IsChecked into false, so collision checking stays on
            // unless the box is actually checked.
            bool not_plan_flag = Convert.ToBoolean(checkBox_NotNeedBuffleToPlan.IsChecked);
            Proxyer.Proxy.SetAllBuffleCollisionStatus(!not_plan_flag);
        }


        private void hideBenchBuffle_Click(object sender, RoutedEventArgs e)
        {
            bool need_hide_flag = Convert.ToBoolean(checkBox_hideBenchBuffle.IsChecked);
            ConfigHideBenchBuffle(need_hide_flag);
        }

        private void ConfigHideBenchBuffle(bool a_need_hiden_flag)
        {
            // While buffles are hidden, the show-current box and the distance box are disabled;
            // unhiding enables both again.
            Proxyer.Proxy.SetAllBuffleVisibleStatus(a_need_hiden_flag);
            if (a_need_hiden_flag)
            {
                checkBox_showCurBenchBuffle.IsEnabled = false;
                numBox_buffleSafeDist.IsEnabled = false;
            }
            else
            {
                checkBox_showCurBenchBuffle.IsEnabled = true;
                numBox_buffleSafeDist.IsEnabled = true;
            }
        }

        private void showCurBenchBuffle_Click(object sender, RoutedEventArgs e)
        {
            this.ConfigShowCurBenchBuffle(false);
        }

        private void ConfigShowCurBenchBuffle(bool commitFlag)
        {
            // Passing true forces the display off, as OK and Cancel do; false follows the
            // checkbox. Afterwards the number box is refreshed for the bench that the checkbox now
            // selects.
            bool show_cur_bench_buffle_flag = commitFlag == false ? Convert.ToBoolean(checkBox_showCurBenchBuffle.IsChecked) : false;
            Proxyer.Proxy.DisplayCurBenchBuffle(show_cur_bench_buffle_flag);
            this.ConfigBuffleSafeDistToForm();
        }


        private void BuffleSafeDistChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.curr_bench_name == null)
                {
                    return;
                }
                bool show_cur_bench_buffle_flag = Convert.ToBoolean(checkBox_showCurBenchBuffle.IsChecked);
                // The cast truncates the value, so 12.7 becomes 12, and the truncated value is
                // both stored and sent.
                int dist = (int)numBox_buffleSafeDist.Value;
                // This mirrors ConfigBuffleSafeDistToForm: checked edits the current bench's
                // field, unchecked edits the other bench's field.
                if (show_cur_bench_buffle_flag)
                {
                    if (this.curr_bench_name.Contains("benchA"))
                    {
                        this.benchA_buffle_safe_dist = dist;
                    }
                    else
                    {
                        this.benchB_buffle_safe_dist = dist;
                    }
                }
                else
                {
                    if (this.curr_bench_name.Contains("benchA"))
                    {
                        this.benchB_buffle_safe_dist = dist;
                    }
                    else
                    {
                        this.benchA_buffle_safe_dist = dist;
                    }
                }
                Proxyer.Proxy.SetBuffleDist(dist, show_cur_bench_buffle_flag);

            }
            catch
            {
                // Any exception here is only written to the console, and the fields and backend
                // may be left as they were.
                System.Console.WriteLine("mm error");
            }

        }
    }
}
