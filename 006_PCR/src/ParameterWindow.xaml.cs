/*
 * Runs a dialog that shows one editable row per reconstructor parameter. It fetches two JSON texts
 * through Proxyer: values, which include "_min"/"_max" limit entries, and names, which give each
 * key a display name and a level. From these it builds Parameter objects and rows made of a label,
 * an editor (a CheckBox or a hosted NumericUpDown) and a help icon. Editors are registered under
 * the parameter key, so a rebuild reuses them. On confirm, SaveParameter copies the editor values
 * into the values JSON and sends it back. ReadJson and RefreshParameter sync three fixed name
 * lists with the local config file.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using MessageBox = System.Windows.MessageBox;
using Label = System.Windows.Controls.Label;
using Image = System.Windows.Controls.Image;
using System.Runtime.CompilerServices;

namespace PCR
{
    public partial class ParameterWindow : Window
    {
        /// <summary>
        /// Keys under the "projection_by_ransac" section of the local config; ReadJson and
        /// RefreshParameter walk this list and the next two.
        /// </summary>
        private readonly List<string> parameter_projection_by_ransac = new List<string>() { "cluster_tol_for_lin_detection", "dis_thresh_for_lin_detection", "min_cluster_size_for_lin_detection", "down_sampling_unit_size", "cluster_search_distance" };
        private readonly List<string> parameter_projection = new List<string>() { "cluster_radius_threshold", "hough_accumulator_threshold", "hough_rho_step", "down_sampling_unit_size", "cluster_search_distance", "min_plate_length", "max_fix_length" };
        private readonly List<string> parameter_depth_map = new List<string>() { "force_plane", "key_distance_threshold", "min_plate_length", "pixel_size", "binary_threshold", "plate_ratio_threshold" };
        /// <summary>
        /// Raised after the window has closed and the edited values have been sent.
        /// </summary>
        public event EventHandler Save;
        JObject jsonData;
        /// <summary>
        /// Maps each parameter key to the ParameterBase built from the values JSON.
        /// </summary>
        private Hashtable param_table;
        /// <summary>
        /// The last values JSON fetched or sent; SaveParameter uses it as the template it updates.
        /// </summary>
        public string value_str;
        public string name_str;
        /// <summary>
        /// Names already given to RegisterName, which throws when a name is registered twice;
        /// rebuilds look these editors up instead of creating new ones.
        /// </summary>
        HashSet<string> registered_name = new HashSet<string>();
        /// <summary>
        /// Window height before any parameter rows are added; UpdateVisibilities adds one row
        /// height per visible row.
        /// </summary>
        readonly double default_height;
        readonly double label_height = 40;
        bool show_advanced_parameters = false;

        /// <summary>
        /// Flips between common-only and all parameters; the link text names the mode a further
        /// click switches to.
        /// </summary>
        private void ToggleParameters_Click(object sender, RoutedEventArgs e)
        {
            show_advanced_parameters = !show_advanced_parameters;
            hyperlink0.Inlines.Clear();
            if (show_advanced_parameters)
            {
                hyperlink0.Inlines.Add("常用参数");
            }
            else
            {
                hyperlink0.Inlines.Add("高级参数");
            }
            UpdateVisibilities();
        }

        /// <summary>
        /// Asks the reconstructor to reset its parameters, then rebuilds the rows from the values
        /// it now reports.
        /// </summary>
        private void RestoreDefaultParameters_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.RestoreDefaultParameters();
            UpdateParameterList();
        }

        /// <summary>
        /// Rebuilds the row definitions from scratch and gives visible panels consecutive row
        /// indexes, so hidden rows leave no gaps. With 3 "normal" rows and 2 others, common mode
        /// shows 3 rows and advanced mode shows 5.
        /// </summary>
        private void UpdateVisibilities()
        {
            parameterGrid.RowDefinitions.Clear();
            int row = 0;
            foreach (UIElement child in parameterGrid.Children)
            {
                if (child is StackPanel stackPanel)
                {
                    if (stackPanel.Tag?.ToString() == "normal" || show_advanced_parameters)
                    {
                        stackPanel.Visibility = Visibility.Visible;
                        Grid.SetRow(stackPanel, row++);
                        parameterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(label_height) });
                    }
                    else
                    {
                        stackPanel.Visibility = Visibility.Collapsed; // Hide parameters
                    }
                }
            }
            // E.g. with 5 visible rows the height becomes default_height + 200.
            Height = default_height + row * label_height;
        }

        public ParameterWindow()
        {
            InitializeComponent();
            // Read before UpdateParameterList, because that call resizes the window.
            default_height = Height;
            UpdateParameterList();
        }

        private void EnsureReconstruct_Click(object sender, RoutedEventArgs e)
        {
            // Saving comes first so that Save handlers, invoked after Close, already see the
            // updated reconstructor parameters.
            SaveParameter();
            Close();
            Save?.Invoke(this, e);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the file, sets one top-level key to a string and writes the whole JSON back.
        /// </summary>
        private static void UpdateJsonVariable(string aJsonFilePath, string aVariableName, string aNewValue)
        {
            // 解析JSON数据
            JObject jsonObject = JObject.Parse(File.ReadAllText(aJsonFilePath));

            // 更新变量的值
            jsonObject[aVariableName] = aNewValue;

            // 将修改后的JSON数据写回文件
            string updatedJsonData = jsonObject.ToString();
            File.WriteAllText(aJsonFilePath, updatedJsonData);
        }

        /// <summary>
        /// Rebuilds every row from the reconstructor's current values and names, then applies the
        /// visibility mode.
        /// </summary>
        private void UpdateParameterList()
        {
            // Removes only the row panels; editors stay registered by name and are reused below.
            parameterGrid.Children.Clear();
            value_str = Proxyer.GetReconstructorParam("ParamValue");
            name_str = Proxyer.GetReconstructorParam("ParamName");
            JObject param_value_json = JObject.Parse(value_str);
            JObject param_name_json = JObject.Parse(name_str);
            int i = 0;
            param_table = new Hashtable();

            Hashtable limit_table = new Hashtable();
            // First pass collects every limit entry at any depth, keyed by its full name, e.g.
            // "hough_rho_step_min". Hashtable.Add throws if the same limit name occurs in two
            // nested objects, and the double cast needs a numeric value.
            foreach (var property in param_value_json.Descendants().OfType<JProperty>())
            {
                if (property.Name.EndsWith("_min") || property.Name.EndsWith("_max"))
                {
                    limit_table.Add(property.Name, (double)property.Value);
                }
            }

            // Second pass builds a parameter from each non-limit property. Descendants also yields
            // properties whose values are objects; the factory returns an unnamed ParameterBase
            // for those, and the Name check drops them. E.g. "x":3 with "x_min":1 and "x_max":10
            // gives Parameter<int>("x", 3, 1, 10).
            foreach (var property in param_value_json.Descendants().OfType<JProperty>())
            {
                if (!property.Name.EndsWith("_min") && !property.Name.EndsWith("_max"))
                {
                    object min_null = null;
                    object max_null = null;
                    // Unboxing null to double? gives null, so a missing limit leaves that side
                    // open.
                    if (limit_table.ContainsKey(property.Name + "_min")) { min_null = limit_table[property.Name + "_min"]; }
                    if (limit_table.ContainsKey(property.Name + "_max")) { max_null = limit_table[property.Name + "_max"]; }

                    ParameterBase param = ParameterFactory.CreateParameter(property, (double?)min_null, (double?)max_null);
                    if (param.Name != "")
                    {
                        // Add throws if the same key appears at two different depths of the values
                        // JSON.
                        param_table.Add(property.Name, param);
                    }
                }
            }

            // Row order follows the names JSON. A value without a name entry gets no row, and a
            // name entry without a built parameter is skipped.
            foreach (var prop in param_name_json.Properties())
            {
                if (param_table.ContainsKey(prop.Name))
                {
                    StackPanel stackPanel = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
                    ParameterBase parameter = param_table[prop.Name] as ParameterBase;
                    // Each name entry must hold "name" and "level"; a missing one makes ToString
                    // throw.
                    string display_name = prop.Value["name"].ToString();
                    string level = prop.Value["level"].ToString();
                    if (parameter.DataType == typeof(Boolean))
                    {
                        Parameter<bool> param_bool = parameter as Parameter<bool>;
                        Label label = new Label()
                        {
                            Content = display_name,
                            Width = 180,
                            Height = 40,
                            VerticalContentAlignment = VerticalAlignment.Center,
                            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left
                        };
                        stackPanel.Children.Add(label);

                        CheckBox checkBox2;
                        // The first build creates and registers the CheckBox. Later builds reuse
                        // it and detach it from its old panel, because an element can belong to
                        // only one parent panel.
                        if (!registered_name.Contains(param_bool.Name))
                        {
                            checkBox2 = new CheckBox();
                            checkBox2.IsChecked = param_bool.Value;
                            checkBox2.VerticalContentAlignment = VerticalAlignment.Center;
                            checkBox2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                            checkBox2.Margin = new Thickness(0, 0, 84, 0);
                            registered_name.Add(param_bool.Name);
                            parameterGrid.RegisterName(param_bool.Name, checkBox2);
                        }
                        else
                        {
                            checkBox2 = parameterGrid.FindName(param_bool.Name) as System.Windows.Controls.CheckBox;
                            checkBox2.IsChecked = param_bool.Value;
                            (checkBox2.Parent as StackPanel).Children.Remove(checkBox2); // 从原来的父容器中移除这个复选框
                        }
                        stackPanel.Children.Add(checkBox2);
                    }
                    else if (parameter.DataType == typeof(float))
                    {
                        Parameter<float> param_float = parameter as Parameter<float>;
                        Label label = new Label()
                        {
                            Content = display_name,
                            Width = 180,
                            Height = 40,
                            VerticalContentAlignment = VerticalAlignment.Center,
                            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left
                        };
                        stackPanel.Children.Add(label);
                        // The same create-or-reuse rule as for CheckBox applies; the NumericUpDown
                        // is shared under the parameter key.
                        System.Windows.Forms.NumericUpDown numericUpDown2;
                        // When the new data has no limit, the full decimal range is used.
                        if (!registered_name.Contains(param_float.Name))
                        {
                            numericUpDown2 = new System.Windows.Forms.NumericUpDown();
                            registered_name.Add(param_float.Name);
                            parameterGrid.RegisterName(param_float.Name, numericUpDown2);
                        }
                        else { numericUpDown2 = parameterGrid.FindName(param_float.Name) as System.Windows.Forms.NumericUpDown; }
                        // Limits are set before Value, so Value is checked against this
                        // parameter's range; a value outside it makes NumericUpDown throw.
                        if (param_float.MinVal != null)
                        {
                            numericUpDown2.Minimum = Convert.ToDecimal((float)param_float.MinVal);
                        }
                        else
                        {
                            numericUpDown2.Minimum = decimal.MinValue;
                        }
                        if (param_float.MaxVal != null)
                        {
                            numericUpDown2.Maximum = Convert.ToDecimal((float)param_float.MaxVal);
                        }
                        else
                        {
                            numericUpDown2.Maximum = decimal.MaxValue;
                        }
                        // Shows two decimals and steps by 0.05; typed input is rounded to two
                        // places.
                        numericUpDown2.DecimalPlaces = 2;
                        numericUpDown2.Increment = Convert.ToDecimal(0.05);
                        numericUpDown2.Value = Convert.ToDecimal(param_float.Value);
                        // A new host wraps the reused NumericUpDown on every rebuild.
                        var windowsFormsHost2 = new System.Windows.Forms.Integration.WindowsFormsHost
                        {
                            Width = 100,
                            VerticalAlignment = VerticalAlignment.Center,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                            Child = numericUpDown2
                        };
                        stackPanel.Children.Add(windowsFormsHost2);
                    }
                    else if (parameter.DataType == typeof(Int32))
                    {
                        Parameter<int> param_int = parameter as Parameter<int>;
                        Label label = new Label()
                        {
                            Content = display_name,
                            Width = 180,
                            Height = 40,
                            VerticalContentAlignment = VerticalAlignment.Center,
                            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left
                        };
                        stackPanel.Children.Add(label);
                        System.Windows.Forms.NumericUpDown numericUpDown;
                        if (!registered_name.Contains(param_int.Name))
                        {
                            numericUpDown = new System.Windows.Forms.NumericUpDown();
                            registered_name.Add(param_int.Name);
                            parameterGrid.RegisterName(param_int.Name, numericUpDown);
                        }
                        else { numericUpDown = parameterGrid.FindName(param_int.Name) as System.Windows.Forms.NumericUpDown; }
                        if (param_int.MinVal != null)
                        {
                            numericUpDown.Minimum = Convert.ToDecimal((int)param_int.MinVal);
                        }
                        else
                        {
                            numericUpDown.Minimum = decimal.MinValue;
                        }
                        if (param_int.MaxVal != null)
                        {
                            numericUpDown.Maximum = Convert.ToDecimal((int)param_int.MaxVal);
                        }
                        else
                        {
                            numericUpDown.Maximum = decimal.MaxValue;
                        }
                        // Integer parameters show no decimals and step by 1.
                        numericUpDown.DecimalPlaces = 0;
                        numericUpDown.Value = Convert.ToDecimal(param_int.Value);
                        numericUpDown.Increment = 1;
                        var windowsFormsHost = new System.Windows.Forms.Integration.WindowsFormsHost
                        {
                            Width = 100,
                            VerticalAlignment = VerticalAlignment.Center,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                            Child = numericUpDown
                        };
                        stackPanel.Children.Add(windowsFormsHost);
                    }
                    else
                    {
                        // Other data types get no row.
                        continue;
                    }
                    var questionImage1 = new Image
                    {
                        Source = new BitmapImage(new Uri("pack://application:,,,/PCR;component/Resources/QuestionMark.ico")),
                        Width = 20,
                        Height = 20,
                        Margin = new Thickness(5, 0, 0, 0)
                    };

                    // Each parameter has its own tooltip image resource, named "tip_" plus the
                    // parameter key.
                    Image tipImage = new Image
                    {
                        Source = new BitmapImage(new Uri("pack://application:,,,/PCR;component/Resources/tip_" + prop.Name + ".jpg")),
                    };

                    ToolTip toolTip = new ToolTip
                    {
                        Content = tipImage
                    };
                    questionImage1.ToolTip = toolTip;
                    // Keeps the tooltip open for int.MaxValue milliseconds while the pointer stays
                    // on the icon.
                    ToolTipService.SetShowDuration(questionImage1, int.MaxValue);// 设置ToolTip的保持显示时间为无限
                    stackPanel.Children.Add(questionImage1);
                    // UpdateVisibilities reads this level; in common mode only panels tagged
                    // "normal" stay visible.
                    stackPanel.Tag = level;
                    parameterGrid.Children.Add(stackPanel);
                    i++;
                }
            }
            UpdateVisibilities();
        }

        /// <summary>
        /// Reparses the last fetched values and replaces each property whose name matches a
        /// registered editor. Limit entries and properties without an editor keep their old values.
        /// The whole JSON is then sent to the reconstructor and kept as value_str.
        /// </summary>
        private void SaveParameter()
        {
            JObject param_value_json = JObject.Parse(value_str);
            foreach (var property in param_value_json.Descendants().OfType<JProperty>())
            {
                // A name maps to only one editor, so at most one of these two casts yields a
                // control.
                System.Windows.Forms.NumericUpDown numericUpDown = FindName(property.Name) as System.Windows.Forms.NumericUpDown;
                System.Windows.Controls.CheckBox checkBox = FindName(property.Name) as System.Windows.Controls.CheckBox;
                if (numericUpDown != null)
                {
                    property.Value = Convert.ToDecimal(numericUpDown.Value);
                }
                else if (checkBox != null)
                {
                    // An unchecked or indeterminate state (null) converts to false.
                    property.Value = Convert.ToBoolean(checkBox.IsChecked);
                }
            }
            string updated_param = param_value_json.ToString();
            value_str = updated_param;
            Proxyer.SetReconstructorParam(value_str);
        }

        /// <summary>
        /// Loads the local config file and fills the editors named in the three lists from their
        /// sections. If reading or parsing fails, it writes a red console message and leaves the
        /// editors unchanged.
        /// </summary>
        private void ReadJson()
        {
            try
            {
                string jsonData = File.ReadAllText(ParameterConfigUtils.GetJsonPath());
                this.jsonData = JObject.Parse(jsonData);
            }
            catch (Exception e)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("读JSON失败，文件可能为空\n" + e.Message);
                Console.ResetColor();
                return;
            }


            // Takes the value from section[key] when both exist; otherwise the editor falls back
            // to its Minimum. Every listed key must name a registered NumericUpDown, or
            // numericUpDown is null and the assignment throws.
            Action<string, string> func = (algo_type, param_name) =>
            {
                System.Windows.Forms.NumericUpDown numericUpDown = FindName(param_name) as System.Windows.Forms.NumericUpDown;
                if (jsonData[algo_type] !=null && jsonData[algo_type][param_name] != null)
                {
                    numericUpDown.Value = Convert.ToDecimal(jsonData[algo_type][param_name]);
                }
                else
                {
                    numericUpDown.Value = numericUpDown.Minimum;
                }
            };
            foreach (var item in parameter_projection_by_ransac)
            {
                string algo_type = "projection_by_ransac";
                func(algo_type, item);
            }
            foreach (var item in parameter_projection)
            {
                string algo_type = "projection";
                func(algo_type, item);
            }
            foreach (var item in parameter_depth_map)
            {
                string algo_type = "depth_map";
                func(algo_type, item);
            }
        }

        /// <summary>
        /// Writes each listed editor's value into its section of the local config. Each
        /// SaveJsonData call reads and rewrites the whole file, so the 5 + 7 + 6 keys cost 18
        /// read/write cycles. Keys listed in two sections, such as min_plate_length, share one
        /// editor and get the same value in both sections.
        /// </summary>
        private void RefreshParameter()
        {
            foreach (var item in parameter_projection_by_ransac)
            {
                System.Windows.Forms.NumericUpDown numericUpDown = FindName(item) as System.Windows.Forms.NumericUpDown;
                ParameterConfigUtils.SaveJsonData("projection_by_ransac", item, (double)numericUpDown.Value);
            }
            foreach (var item in parameter_projection)
            {
                System.Windows.Forms.NumericUpDown numericUpDown = FindName(item) as System.Windows.Forms.NumericUpDown;
                ParameterConfigUtils.SaveJsonData("projection", item, (double)numericUpDown.Value);
            }
            foreach (var item in parameter_depth_map)
            {
                System.Windows.Forms.NumericUpDown numericUpDown = FindName(item) as System.Windows.Forms.NumericUpDown;
                ParameterConfigUtils.SaveJsonData("depth_map", item, (double)numericUpDown.Value);
            }
        }

    }
}
