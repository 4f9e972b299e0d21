/*
 * Drives a two-stage screen that builds a workpiece from taught points. In the teaching stage, the
 * user picks a template in cboTemplate and records robot TCP coordinates into lvwTeachingPoint
 * through Proxyer.Proxy commands. In the parameter stage, the user edits box-column dimensions
 * seeded from the backend, then commits them as JSON. Whether cboTemplate is enabled is the stage
 * flag: the Next and Previous buttons toggle it, and the four Visibility properties derive the
 * visible buttons and grids from it and the template index. Each backend reply is a string parsed
 * with Newtonsoft.Json, and an empty reply aborts that update.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace DigitalTwin
{
    /// <summary>
    /// BuildWorkpieceByTeachingPointForm.xaml 的交互逻辑
    /// </summary>
    public partial class BuildWorkpieceByTeachingPointForm : System.Windows.Controls.UserControl, IBaseForm, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Set only at the end of the constructor; until then cboTemplate_SelectionChanged returns
        /// early, so selection changes raised while InitializeComponent loads the XAML send no
        /// command to the proxy.
        /// </summary>
        private bool m_form_init_flag;
        private List<Grid> m_grids;
        /// <summary>
        /// One map per template from each numeric box to its illustration image; entry 0 holds the
        /// box-column map built by InitBoxColumnParamImgMap and is the only one
        /// BoxColumnParamChanged reads.
        /// </summary>
        private List<Dictionary<NumTextBox, Image>> m_param_num_box_to_img_map_list;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// An empty name, the value used throughout this class, tells WPF bindings that every
        /// property changed, which makes them re-read all four Visibility getters.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null) 
            { 
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); 
            }
        }
        /// <summary>
        /// Visible only during the teaching stage, while the template combo is enabled; the empty
        /// setter lets a binding write back without effect.
        /// </summary>
        public Visibility NextStepVisibility 
        {
            get 
            {
                if (!cboTemplate.IsEnabled) 
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            set 
            {
            }
        }
        public Visibility PreviousStepVisibility
        {
            get
            {
                if (cboTemplate.IsEnabled)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            set
            {
            }
        }
        /// <summary>
        /// Shown only when template 0 is selected and the form is in the teaching stage;
        /// GrdBoxColumnParamVisibility is its counterpart for the parameter stage, so at most one
        /// of the two grids is visible.
        /// </summary>
        public Visibility GrdBoxColumnTeachingVisibility
        {
            get
            {
                if (cboTemplate.SelectedIndex != 0 || !cboTemplate.IsEnabled)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            set
            {
            }
        }
        public Visibility GrdBoxColumnParamVisibility
        {
            get
            {
                if (cboTemplate.SelectedIndex != 0 || cboTemplate.IsEnabled)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            set
            {
            }
        }
        /// <summary>
        /// Foreground for a thickness pair whose sum reaches the matching width or height;
        /// normal_color and readonly_color restore the boxes on each validation pass.
        /// </summary>
        private System.Windows.Media.SolidColorBrush error_color = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF4545"));
        private System.Windows.Media.SolidColorBrush normal_color = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF"));
        private System.Windows.Media.SolidColorBrush readonly_color = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#808080"));
        public BuildWorkpieceByTeachingPointForm()
        {
            InitializeComponent();
            m_grids = new List<Grid>();
            m_grids.Add(grdBoxColumnTeaching);
            m_grids.Add(grdBoxColumnParam);

            //初始化图片与控件对应关系
            m_param_num_box_to_img_map_list = new List<Dictionary<NumTextBox, System.Windows.Controls.Image>>();
            // Must run after InitializeComponent, since it reads the named NumTextBox and Image
            // controls and hooks their events.
            InitBoxColumnParamImgMap();

            m_form_init_flag = true;
            // Binding to itself lets the XAML bind to the Visibility properties declared here.
            this.DataContext = this;
        }
        private void InitBoxColumnParamImgMap()
        {
            Dictionary<NumTextBox, Image> map_box_column = new Dictionary<NumTextBox, Image>();
            map_box_column[ntxtBoxColumnLength] = imgBoxColumnLength;
            map_box_column[ntxtBoxColumnWidth] = imgBoxColumnWidth;
            map_box_column[ntxtBoxColumnHeight] = imgBoxColumnHeight;
            map_box_column[ntxtBoxColumnTopThickness] = imgBoxColumnTopThickness;
            map_box_column[ntxtBoxColumnBottomThickness] = imgBoxColumnBottomThickness;
            map_box_column[ntxtBoxColumnLeftThickness] = imgBoxColumnLeftThickness;
            map_box_column[ntxtBoxColumnRightThickness] = imgBoxColumnRightThickness;
            foreach (var item in map_box_column)
            {
                // Both typing and hovering re-run validation; hovering also shows the image for
                // the box under the pointer.
                item.Key.TextChanged += BoxColumnParamChanged;
                item.Key.MouseEnter += BoxColumnParamChanged;
            }
            m_param_num_box_to_img_map_list.Add(map_box_column);
        }
        public void InitializeParam()
        {
            // Tells the backend which template the current index selects, then reloads the
            // teaching point list for it.
            Proxyer.Proxy.SetCmdParam("SetGenerateType", cboTemplate.SelectedIndex);
            UpdateTcpCoords();
        }
        public void UpdateParam(string aname)
        {

        }
        private void btnPreviousStep_Click(object sender, RoutedEventArgs e)
        {
            // Re-enabling the combo returns to the teaching stage; the IsEnabledChanged handler
            // then refreshes the visibilities.
            cboTemplate.IsEnabled = true;
        }

        private void btnNextStep_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the parameter stage before querying, so the view changes even when the
            // reply is empty and the old values remain in the boxes.
            cboTemplate.IsEnabled = false;
            string workpiece = Proxyer.Proxy.GetCmdData("GetWorkpeiceParamByCalcTeachingPoint");
            if (workpiece == "")
            {
                return;
            }
            Newtonsoft.Json.Linq.JObject workpieceJson = Newtonsoft.Json.Linq.JObject.Parse(workpiece);

            if (cboTemplate.SelectedIndex == 0)
            {
                UpdateBoxColumnParamByTeachingPoint(workpieceJson);
            }

        }
        private void UpdateBoxColumnParamByTeachingPoint(Newtonsoft.Json.Linq.JObject a_json_data)
        {
            // Only the three outer dimensions come from the taught points; the four thickness
            // boxes keep whatever values they had.
            ntxtBoxColumnLength.Value = (double)(double)a_json_data["box_column_length"];
            ntxtBoxColumnWidth.Value = (double)(double)a_json_data["box_column_width"];
            ntxtBoxColumnHeight.Value = (double)(double)a_json_data["box_column_height"];
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            // Sends the parameters before the commit command; for any template other than index 0,
            // GetWorkpieceJsonParam throws NotSupportedException and nothing is sent.
            Proxyer.Proxy.SetCmdParam("BuildWorkpieceWithParam", GetWorkpieceJsonParam().ToString());
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnRecordTcpCoord_Click(object sender, RoutedEventArgs e)
        {
            // An index of -1 means no row is selected, so there is no point index to record.
            if (lvwTeachingPoint.SelectedIndex < 0)
            {
                return;
            }
            Proxyer.Proxy.SetCmdParam("RecordTcpCoord", lvwTeachingPoint.SelectedIndex);
            UpdateOneTcpCoord(lvwTeachingPoint.SelectedIndex);
            // Advancing the selection lets the user record points in order with repeated clicks;
            // on the last row the selection stays put.
            if (lvwTeachingPoint.SelectedIndex < lvwTeachingPoint.Items.Count - 1)
            {
                lvwTeachingPoint.SelectedIndex++;
            }
        }

        /// <summary>
        /// Builds a list row: the localized "feature_point" prefix joined to the point name, and
        /// coordinates parsed from strings and rounded to two decimals, e.g. "12.3456" becomes
        /// 12.35. double.Parse throws on text it cannot read.
        /// </summary>
        private TCPItem GetTCPItemFromJson(Newtonsoft.Json.Linq.JObject a_data)
        {
            return new TCPItem
            {
                TCPName = LanguageManager.Instance["feature_point"] + (string)a_data["name"],
                X = Math.Round(double.Parse((string)a_data["X"]), 2),
                Y = Math.Round(double.Parse((string)a_data["Y"]), 2),
                Z = Math.Round(double.Parse((string)a_data["Z"]), 2),
            };
        }

        /// <summary>
        /// Row object for lvwTeachingPoint; every setter raises PropertyChanged with an empty name
        /// so all bound columns refresh when UpdateOneTcpCoord changes one coordinate.
        /// </summary>
        class TCPItem : System.Windows.Controls.ListBox, System.ComponentModel.INotifyPropertyChanged
        {
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            public void NotifyPropertyChanged(string propName = "") { if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName)); }
            private string m_name;
            private double m_x;
            private double m_y;
            private double m_z;
            public string TCPName
            {
                get { return m_name; }
                set { m_name = value; NotifyPropertyChanged(""); }
            }
            public double X
            {
                get { return m_x; }
                set { m_x = value; NotifyPropertyChanged(""); }
            }
            public double Y
            {
                get { return m_y; }
                set { m_y = value; NotifyPropertyChanged(""); }
            }
            public double Z
            {
                get { return m_z; }
                set { m_z = value; NotifyPropertyChanged(""); }
            }
        }
        private void cboTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores events during construction and the -1 index reported when the selection is
            // cleared.
            if (!m_form_init_flag || cboTemplate.SelectedIndex < 0)
            {
                return;
            }
            // Refreshes the visibilities first, since the grid shown depends on the index.
            NotifyPropertyChanged("");
            Proxyer.Proxy.SetCmdParam("SetGenerateType", cboTemplate.SelectedIndex);
            UpdateTcpCoords();
        }

        private void cboTemplate_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("");
        }
        private void UpdateTcpCoords()
        {
            // Enabled before the reply is checked, so an empty reply still returns the form to the
            // teaching stage but leaves the old rows in the list.
            cboTemplate.IsEnabled = true;
            string all_teaching_point_data = Proxyer.Proxy.GetCmdData("GetAllTcpCoordsData");
            if (all_teaching_point_data == "")
            {
                return;
            }
            lvwTeachingPoint.Items.Clear();
            Newtonsoft.Json.Linq.JObject all_teaching_point_json = Newtonsoft.Json.Linq.JObject.Parse(all_teaching_point_data);
            // The backend decides whether the recorded points suffice to move on to the parameter
            // stage.
            btnNextStep.IsEnabled = (bool)all_teaching_point_json["valid_flag"];
            foreach (Newtonsoft.Json.Linq.JObject item in (Newtonsoft.Json.Linq.JArray)all_teaching_point_json["coord_list"])
            {
                lvwTeachingPoint.Items.Add(GetTCPItemFromJson(item));
            }
            if (lvwTeachingPoint.Items.Count > 0)
            {
                // Selecting the first row lets the record button be used right away.
                lvwTeachingPoint.SelectedIndex = 0;
            }
        }
        private void UpdateOneTcpCoord(int a_index)
        {
            string one_teaching_point_data = Proxyer.Proxy.GetCmdData("GetOneTcpCoordData", a_index);
            if (one_teaching_point_data == "")
            {
                return;
            }
            Newtonsoft.Json.Linq.JObject one_teaching_point_json = Newtonsoft.Json.Linq.JObject.Parse(one_teaching_point_data);
            // Expects the list to hold a row at this index, the one just recorded by
            // btnRecordTcpCoord_Click; the cast requires it to be a TCPItem built by
            // UpdateTcpCoords.
            TCPItem item = (TCPItem)lvwTeachingPoint.Items[a_index];
            item.X = Math.Round(double.Parse((string)one_teaching_point_json["X"]), 2);
            item.Y = Math.Round(double.Parse((string)one_teaching_point_json["Y"]), 2);
            item.Z = Math.Round(double.Parse((string)one_teaching_point_json["Z"]), 2);
            btnNextStep.IsEnabled = (bool)one_teaching_point_json["valid_flag"];
            // A plain object is not a NumTextBox, so this revalidation hides every illustration
            // image.
            BoxColumnParamChanged(new System.Object(), new RoutedEventArgs());
            // Runs after revalidation so that an invalid point set keeps commit disabled even when
            // the thicknesses pass.
            if (!btnNextStep.IsEnabled)
            {
                btnCommit.IsEnabled = false;
            }
        }

        /// <summary>
        /// Shared validator: shows the image for the sending box, resets foregrounds, flags bad
        /// thickness pairs, and sets btnCommit.IsEnabled from the result.
        /// </summary>
        private void BoxColumnParamChanged(System.Object sender, RoutedEventArgs e)
        {
            bool commit_flag = false;
            try
            {
                {
                    NumTextBox show_control = null;
                    // Compares by type name; other senders, such as the plain object from
                    // UpdateOneTcpCoord, leave show_control null so no image is shown.
                    if (sender.GetType().Name == "NumTextBox")
                    {
                        show_control = (NumTextBox)sender;
                    }
                    foreach (var item in m_param_num_box_to_img_map_list[0])
                    {
                        if (item.Key == show_control)
                            item.Value.Visibility = Visibility.Visible;
                        else
                            item.Value.Visibility = Visibility.Collapsed;

                        // Resets each box before the checks below, so a pair no longer in error
                        // loses its error foreground.
                        item.Key.Foreground = item.Key.IsReadOnly == true ? readonly_color : normal_color;
                    }
                    // Left plus right must stay below the width, with a 0.00001 tolerance. For
                    // width 100, thicknesses of 50 and 50 give 100 >= 99.99999, an error; 49 and
                    // 49 give 98, which is valid.
                    if ((double)ntxtBoxColumnRightThickness.Value + (double)ntxtBoxColumnLeftThickness.Value >= (double) ntxtBoxColumnWidth.Value - 0.00001)
                    {
                        commit_flag = true;
                        ntxtBoxColumnRightThickness.Foreground = error_color;
                        ntxtBoxColumnLeftThickness.Foreground = error_color;
                    }
                    // The same rule applies to top plus bottom against the height.
                    if ((double)ntxtBoxColumnBottomThickness.Value + (double)ntxtBoxColumnTopThickness.Value >= (double)ntxtBoxColumnHeight.Value - 0.00001)
                    {
                        commit_flag = true;
                        ntxtBoxColumnBottomThickness.Foreground = error_color;
                        ntxtBoxColumnTopThickness.Foreground = error_color;
                    }
                    // Copies the top and left thicknesses into the bottom and right boxes only
                    // after the checks, so the checks above compare the values as they stood
                    // before this copy.
                    ntxtBoxColumnBottomThickness.Value = ntxtBoxColumnTopThickness.Value;
                    ntxtBoxColumnRightThickness.Value = ntxtBoxColumnLeftThickness.Value;
                }                
            }
            catch
            {
                // Any exception while reading or comparing the values disables commit instead of
                // propagating out of the event handler.
                Console.WriteLine("corbel param changed convert to double fail");
                commit_flag = true;
            }
            btnCommit.IsEnabled = !commit_flag;
        }
        private Newtonsoft.Json.Linq.JObject GetWorkpieceJsonParam()
        {
            if (cboTemplate.SelectedIndex == 0)
            {
                return GetBoxColumnJsonParam();
            }
            // Only template 0 has a parameter builder, so any other index throws here.
            throw new NotSupportedException();
        }
        /// <summary>
        /// The three dimension keys match those read in UpdateBoxColumnParamByTeachingPoint; the
        /// four thickness keys are added only here.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject GetBoxColumnJsonParam()
        {
            Newtonsoft.Json.Linq.JObject res = new Newtonsoft.Json.Linq.JObject();
            res["box_column_length"] = (double)ntxtBoxColumnLength.Value;
            res["box_column_width"] = (double)ntxtBoxColumnWidth.Value;
            res["box_column_height"] = (double)ntxtBoxColumnHeight.Value;
            res["box_column_top_thickness"] = (double)ntxtBoxColumnTopThickness.Value;
            res["box_column_bottom_thickness"] = (double)ntxtBoxColumnBottomThickness.Value;
            res["box_column_left_thickness"] = (double)ntxtBoxColumnLeftThickness.Value;
            res["box_column_right_thickness"] = (double)ntxtBoxColumnRightThickness.Value;
            return res;
        }
    }
}
