/*
 * Runs a dialog where the user picks one of five workpiece templates, types its dimensions, sees
 * them checked, and sends them to the command layer as JSON through Proxy. The constructor builds
 * one list per template in TemplateType order, each pairing a JSON key, a NumTextBox and a sketch
 * image, and then wraps each list in a ParamBase with its StackPanel. Choosing a template swaps
 * the visible panel, runs that template's validator and asks Proxy for stored values, which
 * UpdateParam loads or replaces with defaults. The H-steel beam template also keeps a list of rib
 * records in webParams, edited one at a time through the copy in curParam. Preview sends
 * "generate" with the JSON, OK previews and then commits, and closing ends the current command and
 * calls the close callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Threading;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// GenerateWorkpieceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GenerateWorkpieceWindow : Window, IBaseForm
    {
        /// <summary>
        /// One rib record for the H-steel beam template. Each setter raises PropertyChanged only
        /// when the value really changes, so an instance used as the window's DataContext refreshes
        /// its bindings. The field defaults match the rib values in InitHSteelBeamDefaultParam:
        /// length 400, thickness 10, height 300, left distance 0, corner count 1 and corner size
        /// 10.
        /// </summary>
        public class WebParam : INotifyPropertyChanged
        {
            public double RibLength
            {
                get { return ribLength; }
                set
                {
                    if (ribLength != value)
                    {
                        ribLength = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public double RibThickness
            {
                get { return ribThickness; }
                set
                {
                    if (ribThickness != value)
                    {
                        ribThickness = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public double RibHeight
            {
                get { return ribHeight; }
                set
                {
                    if (ribHeight != value)
                    {
                        ribHeight = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public double RibLeftDst
            {
                get { return ribLeftDst; }
                set
                {
                    if (ribLeftDst != value)
                    {
                        ribLeftDst = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            /// <summary>
            /// Integer code stored under "flange_location" in the rib JSON.
            /// </summary>
            public int Location
            {
                get { return location; }
                set
                {
                    if (location != value)
                    {
                        location = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public int CornerCount
            {
                get { return cornerCount; }
                set
                {
                    if (cornerCount != value)
                    {
                        cornerCount = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public double CornerSize
            {
                get { return cornerSize; }
                set
                {
                    if (cornerSize != value)
                    {
                        cornerSize = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            /// <summary>
            /// Integer code stored under "flange_dstType" in the rib JSON.
            /// </summary>
            public int RibDstType
            {
                get { return ribDstType; }
                set
                {
                    if (ribDstType != value)
                    {
                        ribDstType = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            /// <summary>
            /// These start values equal the H-steel rib defaults, so a rib created before any data
            /// is loaded already passes the rib checks: 2 * 10 = 20 is less than 400.
            /// </summary>
            private double ribLength = 400;
            private double ribThickness = 10;
            private double ribHeight = 300;
            private double ribLeftDst;
            private int cornerCount = 1;
            private double cornerSize = 10;
            private int location;

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Called with no argument, so every setter reports an empty property name. WPF treats
            /// an empty name as "all properties changed", so every binding on the instance reads
            /// its values again.
            /// </summary>
            private void NotifyPropertyChanged(String propertyName = "")
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            private int ribDstType;

            /// <summary>
            /// Turns the rib into the JSON object that btnPreview_Click places in the "flanges"
            /// array. The keys are the six rib keys listed in filterRibParams, plus
            /// "flange_location" and "flange_dstType". Because GetHSParam leaves those six keys out
            /// of the beam-level object, rib values are sent only inside this per-rib object.
            /// </summary>
            public JObject ToObject()
            {
                return new JObject
                {
                    ["flange_thickness"] = ribThickness,
                    ["flange_length"] = ribLength,
                    ["flange_height"] = ribHeight,
                    ["dst_front_side"] = ribLeftDst,
                    ["corner_count"] = cornerCount,
                    ["corner_size"] = CornerSize,
                    ["flange_location"] = location,
                    ["flange_dstType"] = ribDstType
                };
            }

            /// <summary>
            /// Reverses ToObject. It writes the fields directly, so no PropertyChanged event fires.
            /// The explicit casts throw when a key is missing or holds a value that is not a
            /// number. In UpdateParam the catch block then makes the window fall back to default
            /// values.
            /// </summary>
            public void FromJson(JObject obj)
            {
                ribHeight = (double)obj["flange_height"];
                ribThickness = (double)obj["flange_thickness"];
                ribLength = (double)obj["flange_length"];
                ribLeftDst = (double)obj["dst_front_side"];
                cornerCount = (int)obj["corner_count"];
                cornerSize = (double)obj["corner_size"];
                location = (int)obj["flange_location"];
                ribDstType = (int)obj["flange_dstType"];
            }

            /// <summary>
            /// Copies all eight values. Only RibLength goes through its property, which can raise a
            /// notification; the other seven are plain field writes. Callers copy into a new
            /// instance before binding or storing it, so curParam and the entries of webParams
            /// never share one object.
            /// </summary>
            public void Copy(WebParam param)
            {
                RibLength = param.RibLength;
                ribHeight = param.ribHeight;
                ribLeftDst = param.ribLeftDst;
                ribThickness = param.ribThickness;
                cornerCount = param.cornerCount;
                cornerSize = param.cornerSize;
                location = param.location;
                ribDstType = param.ribDstType;
            }
        }
        /// <summary>
        /// Each value is used as an index into cboTemplate, template_data_list,
        /// combox_equiaxial_images and template_param_layout_map_list. It must match the position
        /// argument of each Init* method and the order of InitParamLayout. For example, eHSteelBeam
        /// = 3 is the index that InitHSteelBeam passes to AddOneTemplateData.
        /// </summary>
        private enum TemplateType
        {
            eStrightCorbel = 0,
            eSlantedCorbel = 1,
            eTowerCorner = 2,
            eHSteelBeam = 3,
            eBoxColumn = 4
        }

        /// <summary>
        /// Wraps one template's list of (JSON key, NumTextBox, sketch) entries. It writes the box
        /// values out as a flat JSON object and reads such an object back into the boxes.
        /// </summary>
        private class ParamBase
        {
            protected List<Tuple<string, NumTextBox, Image>> m_tuples;
            public ParamBase(List<Tuple<string, NumTextBox, Image>> a_pair)
            {
                m_tuples = a_pair;
            }
            /// <summary>
            /// Builds one property per entry, with the key in Item1 and the value taken from the
            /// box's Value. It also prints the result to the console before returning it.
            /// </summary>
            public JObject GetJsonParam()
            {
                JObject t_obj = new JObject();
                foreach (var item in m_tuples)
                {
                    t_obj[item.Item1] = item.Item2.Value;
                }
                Console.WriteLine(t_obj);
                return t_obj;
            }
            /// <summary>
            /// Works like GetJsonParam but skips keys found in filterRibParams. Used only for the
            /// H-steel beam template, where the rib fields are sent per rib in the "flanges" array
            /// rather than as single beam values.
            /// </summary>
            public JObject GetHSParam()
            {
                JObject t_obj = new JObject();
                foreach (var item in m_tuples)
                {
                    if (!filterRibParams.Contains(item.Item1))
                    {
                        t_obj[item.Item1] = item.Item2.Value;
                    }
                }
                Console.WriteLine(t_obj);
                return t_obj;
            }

            /// <summary>
            /// Only keys present in a_obj are applied, and boxes without a matching key keep their
            /// current value. A value that cannot be cast to double throws. Inside UpdateParam that
            /// exception is caught and the window falls back to defaults.
            /// </summary>
            public void SetParam(JObject a_obj)
            {
                foreach(var item in m_tuples)
                {
                    if(a_obj.ContainsKey(item.Item1))
                    {
                        item.Item2.Value = (double)a_obj[item.Item1];
                    }
                }
            }
        }

        /// <summary>
        /// The working copy of the selected rib, used as the window's DataContext. Edits land here
        /// first and reach webParams[oldselected] only when HBeamWebParamOnChanged copies it back.
        /// </summary>
        public WebParam curParam;
        /// <summary>
        /// Set to true before the constructor adds the first rib item, so the constructor's own
        /// SelectedIndex = 0 does reach cboWebs_SelectionChanged and binds a copy of webParams[0].
        /// </summary>
        public bool is_init = false;
        /// <summary>
        /// Rib-level keys that GetHSParam leaves out. Filled by InitHSteelBeam. Because the list is
        /// static, all windows share it and it gains six entries for each window built; duplicates
        /// do not change the Contains checks.
        /// </summary>
        public static List<string> filterRibParams = new List<string>();
        /// <summary>
        /// Index of the template panel now visible. WorkpieceTemplate_SelectionChanged collapses
        /// this panel before showing the new one. It starts at 0, matching the first template.
        /// </summary>
        private int last_template_type = 0;
        /// <summary>
        /// Rib list for the H-steel beam template. Entry i matches item i of cboWebs, so adding and
        /// removing must always touch both together.
        /// </summary>
        public List<WebParam> webParams = new List<WebParam>();
        /// <summary>
        /// Number shown on the next rib item added to cboWebs. It only goes up, except when
        /// UpdateParam resets it while reloading. Deleting a rib does not renumber the others: with
        /// ribs 1, 2 and 3, deleting 2 leaves 1 and 3, and the next rib added is labelled 4.
        /// </summary>
        public int webSize = 1;
        /// <summary>
        /// Index in webParams and cboWebs of the rib now held in curParam. HBeamWebParamOnChanged
        /// writes back to this index, deleteWeb_Click removes at it, and CheckHSteelBeamParaValid
        /// skips it when checking the stored ribs.
        /// </summary>
        public int oldselected = 0;
        /// <summary>
        /// One (ParamBase, StackPanel) pair per template, in TemplateType order. Stays empty until
        /// InitParamLayout runs.
        /// </summary>
        private List<Tuple<ParamBase, StackPanel>> template_param_layout_map_list = new List<Tuple<ParamBase, StackPanel>>();
        /// <summary>
        /// One list of (key, box, sketch) entries per template, indexed by TemplateType and filled
        /// by AddOneTemplateData.
        /// </summary>
        private List<List<Tuple<string, NumTextBox, Image>>> template_data_list = new List<List<Tuple<string, NumTextBox, Image>>>();
        /// <summary>
        /// Overview sketch for each template, indexed by TemplateType. Shown when a template is
        /// chosen or cboTemplate is hovered.
        /// </summary>
        private List<Image> combox_equiaxial_images = new List<Image>();
        /// <summary>
        /// The sketch now visible. It starts as a detached Image so the first UpdateLastImage call
        /// always has something to hide.
        /// </summary>
        private Image last_image = new Image();
        /// <summary>
        /// Foreground used by the validators to mark a failing box or rib item; normal_color resets
        /// them.
        /// </summary>
        private System.Windows.Media.SolidColorBrush error_color = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FF4545"));
        private System.Windows.Media.SolidColorBrush normal_color = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFFFFF"));

        /// <summary>
        /// The order of steps matters. curParam is created and added to webParams before
        /// InitializeComponent. InitTemplate must fill template_data_list before InitParamLayout
        /// indexes it. The first rib item, labelled 1, is added after is_init is set, so its
        /// selection binds curParam to a copy of webParams[0], and webSize then moves on to 2.
        /// </summary>
        public GenerateWorkpieceWindow(Action closeAction)
        {
            curParam = new WebParam();
            DataContext = curParam;
            webParams.Add(curParam);
            InitializeComponent();
            InitTemplate();
            InitParamLayout();
            is_init = true;
            cboWebs.Items.Add(new ComboBoxItem { Content = webSize });
            cboWebs.SelectedIndex = 0;
            webSize++;

            this.closeCallBack = closeAction;

            // Any language setting other than "zh-CN" replaces the H-steel and tower sketches with
            // their English-labelled images. The other templates keep their images from the XAML.
            if(MainWindow.m_lang != "zh-CN")
            {
                imgHScornerLocation.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/HSteel/筋板安装方向_英文.png", UriKind.Relative));
                imgHScornerCount.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/HSteel/过焊孔数量_英文.png", UriKind.Relative));
                imgHSribDstLeft.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/HSteel/筋板左右侧距离_英文.png", UriKind.Relative));

                sketch_s_tower_basement_length.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/basement_length_英文.png", UriKind.Relative));
                sketch_s_tower_basement_width.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/basement_width_英文.png", UriKind.Relative));
                sketch_s_tower_basement_thickness.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/basement_thickness_英文.png", UriKind.Relative));

                sketch_s_tower_main_length.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/main_length_英文.png", UriKind.Relative));
                sketch_s_tower_main_heigth.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/main_height_英文.png", UriKind.Relative));
                sketch_s_tower_main_thickness.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/main_thickness_英文.png", UriKind.Relative));
                sketch_s_tower_main_distance.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/main_distance_英文.png", UriKind.Relative));
                sketch_s_tower_main_angle.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/main_angle_英文.png", UriKind.Relative));
                sketch_s_tower_main_offset.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/main_offset_英文.png", UriKind.Relative));

                sketch_s_tower_second_length.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/second_length_英文.png", UriKind.Relative));
                sketch_s_tower_second_heigth.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/second_heigth_英文.png", UriKind.Relative));
                sketch_s_tower_second_thickness.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/second_thickness_英文.png", UriKind.Relative));
                sketch_s_tower_second_distance.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/second_distance_英文.png", UriKind.Relative));
                sketch_s_tower_second_angle.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/second_angle_英文.png", UriKind.Relative));
                sketch_s_tower_second_offset.Source = new BitmapImage(new Uri(@"./Resources/WorkpieceTemplateIcon/Tower/second_offset_英文.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Reached from every Close call, including the close, cancel and OK buttons. So
        /// TerminateCurCmd runs after those buttons have already sent "cancel" or "commit". The
        /// callback from the constructor runs last, and only if one was given.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            MainWindow.GetInstance().TerminateCurCmd();
            if(closeCallBack != null)
            {
                closeCallBack();
            }
        }

        private Action closeCallBack;

        /// <summary>
        /// Defaults used when there are no stored values. They pass HCorbelParamChanged: 2 * 35 =
        /// 70 is not more than the web height of 600, 35 + 35 = 70 is not more than the web length
        /// of 600, and both offset sums are 0.
        /// </summary>
        private void InitHCorbelDefaultParam()
        {
            ntxtCorbelWebThickness.Value = 8;
            ntxtCorbelWebHeight.Value = 600;
            ntxtCorbelWebLength.Value = 600;
            ntxtCorbelFilletLeftRadius.Value = 35;
            ntxtCorbelFilletRighRadius.Value = 35;

            ntxtCorbelFlangeThickness.Value = 18;
            ntxtCorbelUpperFlangeWidth.Value = 300;
            ntxtCorbelUpperFlangeLeftOffset.Value = 0;
            ntxtCorbelUpperFlangeRightOffset.Value = 0;
            ntxtCorbelLowerFlangeWidth.Value = 300;
            ntxtCorbelLowerFlangeLeftOffset.Value = 0;
            ntxtCorbelLowerFlangeRightOffset.Value = 0;
        }

        /// <summary>
        /// Defaults for the slanted corbel. They pass SCorbelParamChanged: 235 + 384 = 619 is not
        /// less than the web length of 600, 235 is not more than 600, the left radius 35 is not
        /// more than 384 and the right radius 35 is not more than 235.
        /// </summary>
        private void InitSCorbelDefaultParam()
        {
            ntxtSCorbelWebThickness.Value = 8;
            ntxtSCorbelWebHeight.Value = 600;
            ntxtSCorbelWebLength.Value = 600;
            ntxtSCorbelFilletLeftRadius.Value = 35;
            ntxtSCorbelFilletRightRadius.Value = 35;

            ntxtSCorbelFlangeThickness.Value = 18;
            ntxtSCorbelUpperFlangeWidth.Value = 300;
            ntxtSCorbelUpperFlangeLeftOffset.Value = 0;
            ntxtSCorbelUpperFlangeRightOffset.Value = 0;
            ntxtSCorbelLowerFlangeWidth.Value = 300;
            ntxtSCorbelLowerFlangeLeftOffset.Value = 0;
            ntxtSCorbelLowerFlangeRightOffset.Value = 0;
            ntxtSCorbelUpperSlantedFlangeHLength.Value = 235;
            ntxtSCorbelUpperSlantedFlangeSLength.Value = 384;
        }

        /// <summary>
        /// Tower corner defaults; TowerCornerParamChanged applies no checks to them.
        /// </summary>
        private void InitTowerCornerDefaultParam()
        {
            ntxtTCBaseLength.Value = 600;
            ntxtTCBaseWidth.Value = 600;
            ntxtTCBaseThickness.Value = 40;
            ntxtTCMainFlangeWholeLength.Value = 600;
            ntxtTCMainFlangeHeight.Value = 600;
            ntxtTCMainFlangeThickness.Value = 20;
            ntxtTCMainFlangeDist.Value = 300;
            ntxtTCMainFlangeOffset.Value = 0;
            ntxtTCMainFlangeAngle.Value = 90;
            ntxtTCSecondFlangeWholeLength.Value = 600;
            ntxtTCSecondFlangeHeight.Value = 600;
            ntxtTCSecondFlangeThickness.Value = 20;
            ntxtTCSecondFlangeDist.Value = 300;
            ntxtTCSecondFlangeOffset.Value = 0;
            ntxtTCSecondFlangeAngle.Value = 90;
        }

        /// <summary>
        /// Beam defaults that pass CheckHSteelBeamParaValid: web thickness plus top distance is 10
        /// + 250 = 260, not more than the wing height of 500. The rib length of 400 is not more
        /// than the web width of 500, and 2 * 10 = 20 is less than 400.
        /// </summary>
        private void InitHSteelBeamDefaultParam()
        {
            ntxtHStotalLength.Value = 10000;
            ntxtHSwingHeight.Value = 500;
            ntxtHSwingThickness.Value = 20;
            ntxtHSwebThickness.Value = 10;
            ntxtHSwebWidth.Value = 500;
            ntxtHSwebUpdst.Value = 250;
            ntxtHSribThickness.Value = 10;
            ntxtHSribLength.Value = 400;
            ntxtHSribHeight.Value = 300;
            ntxtHSribDstLeft.Value = 0;
            cboSHWebLocation.SelectedIndex = 0;
            ntxtHSCornerCount.Value = 1;
            ntxtHScornerSize.Value = 10;
        }

        /// <summary>
        /// Box column defaults that pass BoxColumnParamChanged: 20 + 20 = 40 is well below both 400
        /// - 0.00001 limits.
        /// </summary>
        private void InitBoxColumnDefaultParam()
        {
            ntxtBoxColumnLength.Value = 5000;
            ntxtBoxColumnWidth.Value = 400;
            ntxtBoxColumnHeight.Value = 400;
            ntxtBoxColumnTopThickness.Value = 20;
            ntxtBoxColumnBottomThickness.Value = 20;
            ntxtBoxColumnLeftThickness.Value = 20;
            ntxtBoxColumnRightThickness.Value = 20;
        }

        /// <summary>
        /// Collects the straight corbel's boxes with their JSON keys and sketches. Each box
        /// revalidates the corbel on TextChanged and shows its own sketch on MouseEnter. The list
        /// is stored at index 0 together with the overview image sketch_h_corbel.
        /// </summary>
        private void InitHCorbel()
        {
            List<Tuple<string, NumTextBox, Image>> tuples = new List<Tuple<string, NumTextBox, Image>>();
            tuples.Add(Tuple.Create("web_thickness", ntxtCorbelWebThickness, sketch_h_corbel_web_thickness));
            tuples.Add(Tuple.Create("web_height", ntxtCorbelWebHeight, sketch_h_corbel_web_height));
            tuples.Add(Tuple.Create("web_length", ntxtCorbelWebLength, sketch_h_corbel_web_length));
            tuples.Add(Tuple.Create("fillet_left_radius", ntxtCorbelFilletLeftRadius, sketch_h_corbel_left_fillet));
            tuples.Add(Tuple.Create("fillet_right_radius", ntxtCorbelFilletRighRadius, sketch_h_corbel_right_fillet));
            tuples.Add(Tuple.Create("flange_thickness", ntxtCorbelFlangeThickness, sketch_h_corbel_flange_thickness));
            tuples.Add(Tuple.Create("upper_flange_width", ntxtCorbelUpperFlangeWidth, sketch_h_corbel_upper_flange_width));
            tuples.Add(Tuple.Create("upper_flange_left_offset", ntxtCorbelUpperFlangeLeftOffset, sketch_h_corbel_upper_flange_left_offset));
            tuples.Add(Tuple.Create("upper_flange_right_offset", ntxtCorbelUpperFlangeRightOffset, sketch_h_corbel_upper_flange_right_offset));
            tuples.Add(Tuple.Create("lower_flange_width", ntxtCorbelLowerFlangeWidth, sketch_h_corbel_lower_flange_width));
            tuples.Add(Tuple.Create("lower_flange_left_offset", ntxtCorbelLowerFlangeLeftOffset, sketch_h_corbel_lower_flange_left_offset));
            tuples.Add(Tuple.Create("lower_flange_right_offset", ntxtCorbelLowerFlangeRightOffset, sketch_h_corbel_lower_flange_right_offset));

            foreach (var tuple in tuples)
            {
                tuple.Item2.TextChanged += HCorbelParamChanged;
                tuple.Item2.MouseEnter += ParamOnChanged;
            }

            AddOneTemplateData(tuples, sketch_h_corbel, 0);
        }

        /// <summary>
        /// Same as InitHCorbel for the slanted corbel, adding the two slanted-flange lengths.
        /// Stored at index 1.
        /// </summary>
        private void InitSCorbel()
        {
            List<Tuple<string, NumTextBox, Image>> tuples = new List<Tuple<string, NumTextBox, Image>>();
            tuples.Add(Tuple.Create("web_thickness", ntxtSCorbelWebThickness, sketch_s_corbel_web_thickness));
            tuples.Add(Tuple.Create("web_height", ntxtSCorbelWebHeight, sketch_s_corbel_web_height));
            tuples.Add(Tuple.Create("web_length", ntxtSCorbelWebLength, sketch_s_corbel_web_length));
            tuples.Add(Tuple.Create("upper_slanted_flange_h_length", ntxtSCorbelUpperSlantedFlangeHLength, sketch_s_corbel_upper_slanted_h_length));
            tuples.Add(Tuple.Create("upper_slanted_flange_s_length", ntxtSCorbelUpperSlantedFlangeSLength, sketch_s_corbel_upper_slanted_s_length));
            tuples.Add(Tuple.Create("fillet_left_radius", ntxtSCorbelFilletLeftRadius, sketch_s_corbel_left_fillet));
            tuples.Add(Tuple.Create("fillet_right_radius", ntxtSCorbelFilletRightRadius, sketch_s_corbel_right_fillet));
            tuples.Add(Tuple.Create("flange_thickness", ntxtSCorbelFlangeThickness, sketch_s_corbel_flange_thickness));
            tuples.Add(Tuple.Create("upper_flange_width", ntxtSCorbelUpperFlangeWidth, sketch_s_corbel_upper_flange_width));
            tuples.Add(Tuple.Create("upper_flange_left_offset", ntxtSCorbelUpperFlangeLeftOffset, sketch_s_corbel_upper_flange_left_offset));
            tuples.Add(Tuple.Create("upper_flange_right_offset", ntxtSCorbelUpperFlangeRightOffset, sketch_s_corbel_upper_flange_right_offset));
            tuples.Add(Tuple.Create("lower_flange_width", ntxtSCorbelLowerFlangeWidth, sketch_s_corbel_lower_flange_width));
            tuples.Add(Tuple.Create("lower_flange_left_offset", ntxtSCorbelLowerFlangeLeftOffset, sketch_s_corbel_lower_flange_left_offset));
            tuples.Add(Tuple.Create("lower_flange_right_offset", ntxtSCorbelLowerFlangeRightOffset, sketch_s_corbel_lower_flange_right_offset));

            foreach (var tuple in tuples)
            {
                tuple.Item2.TextChanged += SCorbelParamChanged;
                tuple.Item2.MouseEnter += ParamOnChanged;
            }

            AddOneTemplateData(tuples, sketch_s_corbel, 1);
        }

        /// <summary>
        /// Collects the tower corner boxes and stores them at index 2. The JSON keys are sent
        /// exactly as written here.
        /// </summary>
        private void InitTowerCorner()
        {
            List<Tuple<string, NumTextBox, Image>> tuples = new List<Tuple<string, NumTextBox, Image>>();
            tuples.Add(Tuple.Create("tc_base_length", ntxtTCBaseLength, sketch_s_tower_basement_length));
            tuples.Add(Tuple.Create("tc_base_width", ntxtTCBaseWidth, sketch_s_tower_basement_width));
            tuples.Add(Tuple.Create("tc_base_thickness", ntxtTCBaseThickness, sketch_s_tower_basement_thickness));
            tuples.Add(Tuple.Create("tc_main_flange_whole_length", ntxtTCMainFlangeWholeLength, sketch_s_tower_main_length));
            tuples.Add(Tuple.Create("tc_main_flange_height", ntxtTCMainFlangeHeight, sketch_s_tower_main_heigth));
            tuples.Add(Tuple.Create("tc_main_flange_thickness", ntxtTCMainFlangeThickness, sketch_s_tower_main_thickness));
            tuples.Add(Tuple.Create("tc_main_flange_dist", ntxtTCMainFlangeDist, sketch_s_tower_main_distance));
            tuples.Add(Tuple.Create("tc_main_flange_offset1", ntxtTCMainFlangeOffset, sketch_s_tower_main_offset));
            tuples.Add(Tuple.Create("tc_main_flange_angle", ntxtTCMainFlangeAngle, sketch_s_tower_main_angle));
            tuples.Add(Tuple.Create("tc_second_flange_whole_length", ntxtTCSecondFlangeWholeLength, sketch_s_tower_second_length));
            tuples.Add(Tuple.Create("tc_second_flange_height", ntxtTCSecondFlangeHeight, sketch_s_tower_second_heigth));
            tuples.Add(Tuple.Create("tc_second_flange_thickness", ntxtTCSecondFlangeThickness, sketch_s_tower_second_thickness));
            tuples.Add(Tuple.Create("tc_second_flange_dist", ntxtTCSecondFlangeDist, sketch_s_tower_second_distance));
            tuples.Add(Tuple.Create("tc_second_flange_offset1", ntxtTCSecondFlangeOffset, sketch_s_tower_second_offset));
            tuples.Add(Tuple.Create("tc_second_flange_angle", ntxtTCSecondFlangeAngle, sketch_s_tower_second_angle));

            foreach (var tuple in tuples)
            {
                tuple.Item2.TextChanged += TowerCornerParamChanged;
                tuple.Item2.MouseEnter += ParamOnChanged;
            }

            AddOneTemplateData(tuples, sketch_s_tower, 2);
        }

        /// <summary>
        /// Collects the beam and rib boxes at index 3. The six rib keys are in both the tuple list
        /// and filterRibParams. SetParam can still fill the rib boxes from stored beam JSON, but
        /// GetHSParam leaves them out, so rib values travel only in "flanges". LostFocus on every
        /// rib control, including both combo boxes, copies curParam back into webParams.
        /// </summary>
        private void InitHSteelBeam()
        {
            List<Tuple<string, NumTextBox, Image>> tuples = new List<Tuple<string, NumTextBox, Image>>();
            tuples.Add(Tuple.Create("left_base_length", ntxtHStotalLength, imgHSTotalLength));
            tuples.Add(Tuple.Create("left_base_height", ntxtHSwingHeight, imgHSwingHeight));
            tuples.Add(Tuple.Create("left_base_thickness", ntxtHSwingThickness, imgHSwingThickness));
            tuples.Add(Tuple.Create("bottom_thickness", ntxtHSwebThickness, imgHSwebThickness));
            tuples.Add(Tuple.Create("bottom_width", ntxtHSwebWidth, imgHSwebWidth));
            tuples.Add(Tuple.Create("bottom_dst_top", ntxtHSwebUpdst, imgHSwebUpdst));

            tuples.Add(Tuple.Create("flange_thickness", ntxtHSribThickness, imgHSribThickness));
            tuples.Add(Tuple.Create("flange_length", ntxtHSribLength, imgHSribLength));
            tuples.Add(Tuple.Create("flange_height", ntxtHSribHeight, imgHSribHeight));
            tuples.Add(Tuple.Create("dst_front_side", ntxtHSribDstLeft, imgHSribDstLeft));

            tuples.Add(Tuple.Create("corner_count", ntxtHSCornerCount, imgHScornerCount));
            tuples.Add(Tuple.Create("corner_size", ntxtHScornerSize, imgHScornerSize));

            filterRibParams.Add("flange_thickness");
            filterRibParams.Add("flange_length");
            filterRibParams.Add("flange_height");
            filterRibParams.Add("dst_front_side");
            filterRibParams.Add("corner_count");
            filterRibParams.Add("corner_size");
            

            foreach (var tuple in tuples)
            {
                tuple.Item2.TextChanged += HSteelBeamParamChanged;
                tuple.Item2.MouseEnter += ParamOnChanged;
            }

            //额外的控件的 mouse enter
            cboSHWebLocation.MouseEnter += CboSHWebLocation_MouseEnter;
            ntxtHSribThickness.LostFocus += HBeamWebParamOnChanged;
            ntxtHSribLength.LostFocus += HBeamWebParamOnChanged;
            ntxtHSribHeight.LostFocus += HBeamWebParamOnChanged;
            ntxtHSribDstLeft.LostFocus += HBeamWebParamOnChanged;
            cboSHWebLocation.LostFocus += HBeamWebParamOnChanged;
            ntxtHSCornerCount.LostFocus += HBeamWebParamOnChanged;
            ntxtHScornerSize.LostFocus += HBeamWebParamOnChanged;
            cboRibDstType.LostFocus += HBeamWebParamOnChanged;

            AddOneTemplateData(tuples, imgHSTotal, 3);
        }

        private void InitBoxColumn()
        {
            List<Tuple<string, NumTextBox, Image>> tuples = new List<Tuple<string, NumTextBox, Image>>();
            tuples.Add(Tuple.Create("box_column_length", ntxtBoxColumnLength, imgBoxColumnLength));
            tuples.Add(Tuple.Create("box_column_width", ntxtBoxColumnWidth, imgBoxColumnWidth));
            tuples.Add(Tuple.Create("box_column_height", ntxtBoxColumnHeight, imgBoxColumnHeight));
            tuples.Add(Tuple.Create("box_column_top_thickness", ntxtBoxColumnTopThickness, imgBoxColumnTopThickness));
            tuples.Add(Tuple.Create("box_column_bottom_thickness", ntxtBoxColumnBottomThickness, imgBoxColumnBottomThickness));
            tuples.Add(Tuple.Create("box_column_left_thickness", ntxtBoxColumnLeftThickness, imgBoxColumnLeftThickness));
            tuples.Add(Tuple.Create("box_column_right_thickness", ntxtBoxColumnRightThickness, imgBoxColumnRightThickness));

            foreach (var tuple in tuples)
            {
                tuple.Item2.TextChanged += BoxColumnParamChanged;
                tuple.Item2.MouseEnter += ParamOnChanged;
            }

            AddOneTemplateData(tuples, imgBoxColumn, 4);
        }


        /// <summary>
        /// The location combo box has no entry in the tuple list, so hovering it would not
        /// otherwise change the sketch; this shows the location sketch instead.
        /// </summary>
        private void CboSHWebLocation_MouseEnter(object sender, MouseEventArgs e)
        {
            UpdateLastImage(imgHScornerLocation);
        }

        /// <summary>
        /// Appends when both lists are still shorter than position + 1, and otherwise overwrites
        /// the slot at position. With InitTemplate calling positions 0 to 4 in order, each call
        /// appends. For example, position 2 arrives when Count is 2 and becomes index 2. Positions
        /// must arrive in rising order with no gaps for the append branch to line up with the
        /// indexes.
        /// </summary>
        private void AddOneTemplateData(List<Tuple<string, NumTextBox, Image>> tuples, Image equiaxial_iamge, int position)
        {
            if (template_data_list.Count < position + 1 && combox_equiaxial_images.Count < position + 1)
            {
                template_data_list.Add(tuples);
                combox_equiaxial_images.Add(equiaxial_iamge);
            }
            else
            {
                template_data_list[position] = tuples;
                combox_equiaxial_images[position] = equiaxial_iamge;
            }
        }

        /// <summary>
        /// The call order fixes each template's index, and it must match TemplateType.
        /// </summary>
        private void InitTemplate()
        {
            InitHCorbel();
            InitSCorbel();
            InitTowerCorner();
            InitHSteelBeam();
            InitBoxColumn();
        }

        public void InitializeParam()
        {
        }

        /// <summary>
        /// Only "update_from_last_param" loads data; every call ends by showing the selected
        /// template's overview sketch. The stored JSON holds "template_type" and "template_param",
        /// and for the H-steel beam also a "flanges" array of rib objects. If the stored type
        /// differs from the current selection, setting SelectedIndex raises
        /// WorkpieceTemplate_SelectionChanged, which enters this method again for that template.
        /// </summary>
        public void UpdateParam(string a_name)
        {
            if (a_name == "update_from_last_param")
            {
                string t_json = Proxy.GetCmdData("last_param_data");
                bool need_init_default = false;
                if (t_json.Length > 0)
                {
                    try
                    {
                        var t_obj = JObject.Parse(t_json);
                        cboTemplate.SelectedIndex = (int)t_obj["template_type"];
                        // A template_type outside 0 to 4, or a non-numeric value, throws here and
                        // ends in the default branch below.
                        template_param_layout_map_list[cboTemplate.SelectedIndex].Item1.SetParam((JObject)t_obj["template_param"]);

                        // For the H-steel beam, a non-empty "flanges" array replaces the whole rib
                        // list and relabels the ribs from 1. An empty array keeps the current
                        // ribs. A missing array makes flanges null, so the Count access throws and
                        // the catch applies defaults.
                        if (cboTemplate.SelectedIndex == 3)
                        {
                            var flanges = (JArray)t_obj["template_param"]["flanges"];
                            if (flanges.Count > 0)
                            {
                                // Clearing the items leaves no selection; cboWebs_SelectionChanged
                                // returns early for the negative index.
                                cboWebs.Items.Clear();
                                webParams.Clear();
                                webSize = 1;
                                foreach (JObject item in flanges)
                                {
                                    WebParam w = new WebParam();
                                    w.FromJson(item);
                                    webParams.Add(w);
                                    cboWebs.Items.Add(new ComboBoxItem { Content = webSize });
                                    webSize++;
                                }
                                cboWebs.SelectedIndex = 0;
                                // curParam becomes a copy, not webParams[0] itself, so edits reach
                                // the list only through HBeamWebParamOnChanged. Re-checking
                                // afterwards colours any loaded rib that breaks the beam rules.
                                WebParam defaultVal = new WebParam();
                                defaultVal.Copy(webParams[0]);
                                curParam = defaultVal;
                                this.DataContext = curParam;

                                // 校验一下内容是否合法
                                CheckHSteelBeamParaValid();
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while parsing or applying the stored JSON results in
                        // defaults for whichever template is now selected, including values
                        // SetParam had already written.
                        need_init_default = true;
                    }
                }
                else
                {
                    need_init_default = true;
                }

                // Picks the default set by the currently selected template. No branch runs for an
                // index outside the five TemplateType values.
                if (need_init_default)
                {
                    if (cboTemplate.SelectedIndex == (int)TemplateType.eStrightCorbel)
                    {
                        InitHCorbelDefaultParam();
                    }
                    else if (cboTemplate.SelectedIndex == (int)TemplateType.eSlantedCorbel)
                    {
                        InitSCorbelDefaultParam();
                    }
                    else if (cboTemplate.SelectedIndex == (int)TemplateType.eTowerCorner)
                    {
                        InitTowerCornerDefaultParam();
                    }
                    else if (cboTemplate.SelectedIndex == (int)TemplateType.eHSteelBeam)
                    {
                        InitHSteelBeamDefaultParam();
                    }
                    else if (cboTemplate.SelectedIndex == (int)TemplateType.eBoxColumn)
                    {
                        InitBoxColumnDefaultParam();
                    }
                }
            }

            // Runs for every a_name, so even a call that loads nothing shows the selected
            // template's overview sketch.
            UpdateLastImage(combox_equiaxial_images[cboTemplate.SelectedIndex]);
        }
        /// <summary>
        /// Keeps exactly one sketch visible: the previous one is set to Hidden, which keeps its
        /// layout space, and the new one is shown. Passing the image already shown hides it and
        /// then shows it again.
        /// </summary>
        private void UpdateLastImage(Image a_cur_iamge)
        {
            if (last_image != null)
            {
                last_image.Visibility = Visibility.Hidden;
            }

            last_image = a_cur_iamge;
            last_image.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Called first by each validator. When the sender is a box of this template, its sketch is
        /// shown. Every box of the template is reset to the normal colour, so the validator
        /// repaints only the fields that still fail. A dummy sender, as passed on template change,
        /// resets the colours without changing the sketch.
        /// </summary>
        private void ResetTemplateParamStatus(object sender, TemplateType a_type)
        {
            NumTextBox t_param_text = null;
            if (sender.GetType().Name == "NumTextBox")
            {
                t_param_text = (NumTextBox)sender;
            }

            foreach (var item in template_data_list[(int)a_type])
            {
                if (t_param_text == item.Item2)
                {
                    UpdateLastImage(item.Item3);
                }
                item.Item2.Foreground = normal_color;
            }
        }

        /// <summary>
        /// Pairs each template's data list with its panel in TemplateType order. InitTemplate must
        /// already have run. Hovering cboTemplate then shows the selected template's overview
        /// through ParamOnChanged.
        /// </summary>
        private void InitParamLayout()
        {
            template_param_layout_map_list.Add(Tuple.Create(new ParamBase(template_data_list[(int)TemplateType.eStrightCorbel]), stkHCorbel));
            template_param_layout_map_list.Add(Tuple.Create(new ParamBase(template_data_list[(int)TemplateType.eSlantedCorbel]), stkSCorbel));
            template_param_layout_map_list.Add(Tuple.Create(new ParamBase(template_data_list[(int)TemplateType.eTowerCorner]), stkTowerCorner));
            template_param_layout_map_list.Add(Tuple.Create(new ParamBase(template_data_list[(int)TemplateType.eHSteelBeam]), stkHSteelBeam));
            template_param_layout_map_list.Add(Tuple.Create(new ParamBase(template_data_list[(int)TemplateType.eBoxColumn]), stkBoxColumn));

            cboTemplate.MouseEnter += ParamOnChanged;
        }

        /// <summary>
        /// For a box, searches only the selected template's list, so a box from another template
        /// leaves the sketch unchanged. For a combo box, its SelectedIndex picks the overview
        /// sketch. Only cboTemplate is wired here, so that index is a template index.
        /// </summary>
        private void ParamOnChanged(object sender, RoutedEventArgs e)
        {
            Image t_last_image = null;
            if (sender.GetType().Name == "NumTextBox")
            {
                NumTextBox t_param_text = (NumTextBox)sender;
                for (int i = 0; i < template_data_list[cboTemplate.SelectedIndex].Count; i++)
                {
                    if (t_param_text == template_data_list[cboTemplate.SelectedIndex][i].Item2)
                    {
                        t_last_image = template_data_list[cboTemplate.SelectedIndex][i].Item3;
                        break;
                    }
                }
            }
            else if (sender.GetType().Name == "ComboBox")
            {
                ComboBox t_combox = (ComboBox)sender;
                t_last_image = combox_equiaxial_images[t_combox.SelectedIndex];
            }

            if (t_last_image == null)
            {
                return;
            }

            UpdateLastImage(t_last_image);
        }

        /// <summary>
        /// Stores a fresh copy of curParam at oldselected, so later edits to curParam do not change
        /// the stored rib until the next LostFocus. With no ribs it does nothing, and any exception
        /// from the copy or the index is swallowed.
        /// </summary>
        private void HBeamWebParamOnChanged(object sender, RoutedEventArgs e)
        {
            if (webParams.Count< 1)
            {
                return;
            }
            try
            {
                WebParam webData = new WebParam();
                webData.Copy(curParam);
                webParams[oldselected] = webData;
            }
            catch
            {

            }
        }

        #region 事件处理函数
        /// <summary>
        /// Sends "cancel" before closing; OnClosed then ends the command.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            this.Close();
        }

        /// <summary>
        /// Order: btnPreview_Click first sends "generate" with the current values, then "commit" is
        /// sent and the window closes, which runs OnClosed. RunRemapIfNecessary is called on the
        /// main window last.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            btnPreview_Click(new object(), new RoutedEventArgs());
            Proxy.SetCmdParam("commit");
            this.Close();
            MainWindow.GetInstance().RunRemapIfNecessary(false);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            this.Close();
        }

        /// <summary>
        /// The guard covers selection events raised before InitParamLayout fills the layout list,
        /// such as during InitializeComponent, and the no-selection case. Validation for the new
        /// template runs before its stored values are read. Proxy is told which template to read
        /// before UpdateParam fetches "last_param_data", so the data loaded belongs to the template
        /// just chosen.
        /// </summary>
        private void WorkpieceTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (template_param_layout_map_list == null ||
                template_param_layout_map_list.Count == 0 ||
                cboTemplate.SelectedIndex < 0)
            {
                return;
            }

            template_param_layout_map_list[last_template_type].Item2.Visibility = Visibility.Collapsed;
            template_param_layout_map_list[cboTemplate.SelectedIndex].Item2.Visibility = Visibility.Visible;

            UpdateLastImage(combox_equiaxial_images[cboTemplate.SelectedIndex]);

            // A dummy sender makes ResetTemplateParamStatus reset the colours without changing the
            // sketch, and the validator sets the commit button state for the new template. Only
            // the first four template types have a branch here.
            if (cboTemplate.SelectedIndex == (int)TemplateType.eStrightCorbel)
            {
                HCorbelParamChanged(new object(), new RoutedEventArgs());
            }
            else if(cboTemplate.SelectedIndex == (int)TemplateType.eSlantedCorbel)
            {
                SCorbelParamChanged(new object(), new RoutedEventArgs());
            }
            else if (cboTemplate.SelectedIndex == (int)TemplateType.eTowerCorner)
            {
                TowerCornerParamChanged(new object(), new RoutedEventArgs());
            }
            else if (cboTemplate.SelectedIndex == (int)TemplateType.eHSteelBeam)
            {
                HSteelBeamParamChanged(new object(), new RoutedEventArgs());
            }

            last_template_type = cboTemplate.SelectedIndex;
            Proxy.SetCmdParam("read_template_param", cboTemplate.SelectedIndex);
            UpdateParam("update_from_last_param");
        }

        /// <summary>
        /// Builds {"template_type", "template_param"} and sends it with "generate". For the H-steel
        /// beam, the beam-level object leaves out the rib keys and gets a "flanges" array with one
        /// object per rib in list order; two ribs give two objects of eight keys each. Ribs come
        /// from webParams, so curParam edits count only once HBeamWebParamOnChanged has copied
        /// them.
        /// </summary>
        private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            if (cboTemplate.SelectedIndex >= template_param_layout_map_list.Count)
            {
                return;
            }

            JObject obj = new JObject();
            obj["template_type"] = cboTemplate.SelectedIndex;
            if (cboTemplate.SelectedIndex == 3)
            {
                obj["template_param"] = template_param_layout_map_list[cboTemplate.SelectedIndex].Item1.GetHSParam();
                JArray _flanges = new JArray();
                for (int i = 0; i < webParams.Count(); i++)
                {
                    _flanges.Add(webParams[i].ToObject());
                }
                obj["template_param"]["flanges"] = _flanges;
            }
            else
            {
                obj["template_param"] = template_param_layout_map_list[cboTemplate.SelectedIndex].Item1.GetJsonParam();
            }
          
            Proxy.SetCmdParam("generate", obj.ToString());
        }
        #endregion

        /// <summary>
        /// Besides disabling the commit button, it dims the button to 0.6 opacity; enabling it
        /// restores full opacity.
        /// </summary>
        private void SetBtnOKEnable(bool a_is_enable)
        {
            if (!a_is_enable)
            {
                btnCommit.IsEnabled = false;
                btnCommit.Opacity = 0.6;
            }
            else
            {
                btnCommit.IsEnabled = true;
                btnCommit.Opacity = 1.0;
            }
        }

        /// <summary>
        /// t_is_input_valid is set to true when any rule fails, and the commit button stays enabled
        /// only if it is still false. Example: with web height 600, a left radius of 310 gives 620
        /// &gt; 600, so that box turns red and commit is disabled. A radius sum above the web
        /// length marks both radii, and an offset sum above it marks both offsets of that flange.
        /// </summary>
        private void HCorbelParamChanged(object sender, RoutedEventArgs e)
        {
            ResetTemplateParamStatus(sender, TemplateType.eStrightCorbel);

            bool t_is_input_valid = false;
            try
            {
                if (ntxtCorbelFilletLeftRadius.Value * 2.0 > ntxtCorbelWebHeight.Value ||
                    ntxtCorbelFilletRighRadius.Value + ntxtCorbelFilletLeftRadius.Value > ntxtCorbelWebLength.Value)
                {
                    ntxtCorbelFilletLeftRadius.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtCorbelFilletRighRadius.Value * 2.0 > ntxtCorbelWebHeight.Value ||
                    ntxtCorbelFilletRighRadius.Value + ntxtCorbelFilletLeftRadius.Value > ntxtCorbelWebLength.Value)
                {
                    ntxtCorbelFilletRighRadius.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if(ntxtCorbelLowerFlangeLeftOffset.Value + ntxtCorbelLowerFlangeRightOffset.Value > ntxtCorbelWebLength.Value)
                {
                    ntxtCorbelLowerFlangeLeftOffset.Foreground = error_color;
                    ntxtCorbelLowerFlangeRightOffset.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtCorbelUpperFlangeLeftOffset.Value + ntxtCorbelUpperFlangeRightOffset.Value > ntxtCorbelWebLength.Value)
                {
                    ntxtCorbelUpperFlangeLeftOffset.Foreground = error_color;
                    ntxtCorbelUpperFlangeRightOffset.Foreground = error_color;
                    t_is_input_valid = true;
                }
            }
            catch
            {
                Console.WriteLine("corbel param changed convert to double fail");
                t_is_input_valid = true;
            }

            SetBtnOKEnable(!t_is_input_valid);
        }

        /// <summary>
        /// Adds slanted-flange rules to the straight corbel checks. The horizontal and slanted
        /// lengths together must reach at least the web length, and the horizontal length alone may
        /// not exceed it. The left radius and upper left offset are limited by the slanted length,
        /// and the right radius and upper right offset by the horizontal length. Example: with a
        /// horizontal length of 200, a slanted length of 384 and a web length of 600, the sum of
        /// 584 is below 600, so both length boxes turn red.
        /// </summary>
        private void SCorbelParamChanged(object sender, RoutedEventArgs e)
        {
            ResetTemplateParamStatus(sender, TemplateType.eSlantedCorbel);

            bool t_is_input_valid = false;
            try
            {
                if (ntxtSCorbelFilletLeftRadius.Value * 2.0 > ntxtSCorbelWebHeight.Value ||
                    ntxtSCorbelFilletRightRadius.Value + ntxtSCorbelFilletLeftRadius.Value > ntxtSCorbelWebLength.Value ||
                    ntxtSCorbelFilletLeftRadius.Value > ntxtSCorbelUpperSlantedFlangeSLength.Value)
                {
                    ntxtSCorbelFilletLeftRadius.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtSCorbelFilletRightRadius.Value * 2.0 > ntxtSCorbelWebHeight.Value ||
                    ntxtSCorbelFilletRightRadius.Value + ntxtSCorbelFilletLeftRadius.Value > ntxtSCorbelWebLength.Value ||
                    ntxtSCorbelFilletRightRadius.Value > ntxtSCorbelUpperSlantedFlangeHLength.Value)
                {
                    ntxtSCorbelFilletRightRadius.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtSCorbelLowerFlangeLeftOffset.Value + ntxtSCorbelLowerFlangeRightOffset.Value > ntxtSCorbelWebLength.Value)
                {
                    ntxtSCorbelLowerFlangeLeftOffset.Foreground = error_color;
                    ntxtSCorbelLowerFlangeRightOffset.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtSCorbelUpperSlantedFlangeHLength.Value + ntxtSCorbelUpperSlantedFlangeSLength.Value < ntxtSCorbelWebLength.Value)
                {
                    ntxtSCorbelUpperSlantedFlangeHLength.Foreground = error_color;
                    ntxtSCorbelUpperSlantedFlangeSLength.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtSCorbelUpperFlangeLeftOffset.Value > ntxtSCorbelUpperSlantedFlangeSLength.Value)
                {
                    ntxtSCorbelUpperFlangeLeftOffset.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtSCorbelUpperFlangeRightOffset.Value > ntxtSCorbelUpperSlantedFlangeHLength.Value)
                {
                    ntxtSCorbelUpperFlangeRightOffset.Foreground = error_color;
                    t_is_input_valid = true;
                }
                if (ntxtSCorbelUpperSlantedFlangeHLength.Value > ntxtSCorbelWebLength.Value)
                {
                    ntxtSCorbelUpperSlantedFlangeHLength.Foreground = error_color;
                    t_is_input_valid = true;
                }
            }
            catch
            {
                Console.WriteLine("corbel param changed convert to double fail");
                t_is_input_valid = true;
            }

            SetBtnOKEnable(!t_is_input_valid);
        }

        /// <summary>
        /// No rules exist for the tower corner; after resetting the colours it always enables
        /// commit.
        /// </summary>
        private void TowerCornerParamChanged(object sender, RoutedEventArgs e)
        {
            ResetTemplateParamStatus(sender, TemplateType.eTowerCorner);

            bool t_is_input_valid = false;

            SetBtnOKEnable(!t_is_input_valid);
        }

        /// <summary>
        /// Resets the beam box colours and sketch, then runs the shared beam and rib check, which
        /// UpdateParam also calls after loading ribs.
        /// </summary>
        private void HSteelBeamParamChanged(object sender, RoutedEventArgs e)
        {
            ResetTemplateParamStatus(sender, TemplateType.eHSteelBeam);
            CheckHSteelBeamParaValid();
        }

        /// <summary>
        /// Resets every rib item to the normal colour, then checks the beam and the rib now in the
        /// boxes. Next it checks each stored rib except oldselected, whose values are in the boxes
        /// instead. A rib fails if its length exceeds the web width, or if twice its corner size
        /// reaches its length: corner size 200 with length 400 gives 400 &gt;= 400, so it fails.
        /// </summary>
        private void CheckHSteelBeamParaValid()
        {
            // 先恢复所有筋板的颜色
            for (int i = 0; i < cboWebs.Items.Count; i++)
            {
                ChangeHSteelItemColor(i, normal_color);
            }

            bool t_is_input_valid = false;
            try
            {
                // 判断当前筋板是否与翼板有重叠区域
                if (ntxtHSwebThickness.Value + ntxtHSwebUpdst.Value > ntxtHSwingHeight.Value)
                {
                    t_is_input_valid = true;
                    ntxtHSwebUpdst.Foreground = error_color;
                }
                if(ntxtHSribLength.Value > ntxtHSwebWidth.Value)
                {
                    ntxtHSribLength.Foreground = error_color;
                    t_is_input_valid = true;
                }

                if(2 * ntxtHScornerSize.Value >= ntxtHSribLength.Value)
                {
                    ntxtHScornerSize.Foreground = error_color;
                    t_is_input_valid = true;
                }
                for (int i = 0; i < webParams.Count(); i++)
                {
                    if (i != oldselected)
                    {
                        WebParam webParam = webParams.ElementAt(i);
                        if (webParam.RibLength > ntxtHSwebWidth.Value)
                        {
                            ChangeHSteelItemColor(i, error_color);
                            t_is_input_valid = true;
                        }

                        if (2 * webParam.CornerSize >= webParam.RibLength)
                        {
                            ChangeHSteelItemColor(i, error_color);
                            t_is_input_valid = true;
                        }
                    }
                }
            }
            catch
            {
                Console.WriteLine("corbel param changed convert to double fail");
                t_is_input_valid = true;
            }

            SetBtnOKEnable(!t_is_input_valid);
        }

        /// <summary>
        /// Indexes outside cboWebs are ignored. The label takes the colour of the latest call, so
        /// it turns red as soon as any stored rib fails, and turns normal again when the reset loop
        /// runs over a non-empty list.
        /// </summary>
        private void ChangeHSteelItemColor(int i, SolidColorBrush color)
        {
            if (i < 0 || i >= cboWebs.Items.Count) return;
            if (cboWebs.Items[i] is ComboBoxItem item)
            {
                item.Foreground = color;
            }
            if (labelWebs.Foreground != color)
            {
                labelWebs.Foreground = color;
            }
        }

        /// <summary>
        /// The new rib starts as a copy of the values in curParam. It is added to both lists at the
        /// same index, and selecting it makes cboWebs_SelectionChanged bind a copy of it and set
        /// oldselected to the last index.
        /// </summary>
        private void addWeb_Click(object sender, RoutedEventArgs e)
        {
            WebParam webData = new WebParam();
            webData.Copy(curParam);
            cboWebs.Items.Add(new ComboBoxItem { Content = webSize });
            webParams.Add(webData);
            cboWebs.SelectedIndex = cboWebs.Items.Count - 1;
            webSize++;
        }

        /// <summary>
        /// Removes the rib at oldselected from both lists so their indexes stay aligned, then
        /// selects the first remaining rib, which rebinds curParam. When the last rib is removed,
        /// curParam and oldselected keep their old values, and the other ribs keep their labels.
        /// </summary>
        private void deleteWeb_Click(object sender, RoutedEventArgs e)
        {
            if (cboWebs.Items.Count < 1)
            {
                return;
            }
            cboWebs.Items.RemoveAt(oldselected);
            webParams.RemoveAt(oldselected);
            if (cboWebs.Items.Count>0)
            {
                cboWebs.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Binds a copy of the chosen rib and records its index in oldselected. Values still in
        /// curParam are not written back here; only HBeamWebParamOnChanged stores them. Ignored
        /// before is_init and when nothing is selected.
        /// </summary>
        private void cboWebs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (is_init == false) return;
            int selectIndex = (sender as ComboBox).SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }
            WebParam webData = new WebParam();
            webData.Copy(webParams[selectIndex]);
            oldselected = selectIndex;
            curParam = webData;
            this.DataContext = curParam;
        }

        /// <summary>
        /// Once the window's content has rendered, the window is passed to
        /// WindowTopUtil.MakeWindowTop.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            WindowTopUtil.MakeWindowTop(this);
        }

        /// <summary>
        /// The 0.00001 margin makes a sum equal to the outer size fail as well, as the Chinese
        /// comment requires. Example: with width 400, side thicknesses of 200 + 200 = 400 &gt;=
        /// 399.99999 fail, while 199.99 + 200 = 399.99 passes. A failure marks the width or height
        /// box rather than the thickness boxes.
        /// </summary>
        private void BoxColumnParamChanged(object sender, RoutedEventArgs e)
        {
            ResetTemplateParamStatus(sender, TemplateType.eBoxColumn);

            bool t_is_input_valid = false;
            try
            {
                //满足：薄壁两侧的厚度不能相加等于梁宽;箱梁上下底面的厚度不能相加等于梁高
                if (ntxtBoxColumnRightThickness.Value + ntxtBoxColumnLeftThickness.Value >= ntxtBoxColumnWidth.Value - 0.00001)
                {
                    t_is_input_valid = true;
                    ntxtBoxColumnWidth.Foreground = error_color;
                }
                if (ntxtBoxColumnBottomThickness.Value + ntxtBoxColumnTopThickness.Value >= ntxtBoxColumnHeight.Value - 0.00001)
                {
                    t_is_input_valid = true;
                    ntxtBoxColumnHeight.Foreground = error_color;
                }
            }
            catch
            {
                Console.WriteLine("corbel param changed convert to double fail");
                t_is_input_valid = true;
            }

            SetBtnOKEnable(!t_is_input_valid);
        }
    }
}
