/*
 * A WPF control for editing a multi-pass weld: the groove geometry and one MultiParam row per
 * pass, exchanged as JSON with a command backend through Proxyer.Proxy SetCmdParam and GetCmdData.
 * A weld is loaded through UpdateParam("NewMulti") or ReEditMultiWeld. While groove editing is
 * enabled, btnUpdateWeldPathSize_Click resizes the pass list, sends the groove and can
 * auto-generate every pass. The root pass is then edited in m_weld_param_form: EditRootInit
 * snapshots the list and AfterEditRoot restores it. Each sub pass is generated with
 * btnGeneSubPath_Click. Every pass carries a Valid flag whose changes call CheckAllPathValid,
 * which enables commit only when all passes are valid. Pitch and Push are shown in degrees and
 * travel as radians.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;

namespace DigitalTwin
{
    /// <summary>
    /// Interaction logic for MultiWeldForm.xaml
    /// </summary>
    public partial class MultiWeldForm : UserControl, IBaseForm
    {
        /// <summary>
        /// Callback a MultiParam runs whenever its Valid flag actually changes; this form points it
        /// at CheckAllPathValid so the commit button follows the list.
        /// </summary>
        public delegate void ValidChangedEvent();

        /// <summary>
        /// One weld pass row. Changing any geometric property to a value that differs by more than
        /// 1e-6 clears Valid, so the pass must be regenerated before the weld can be committed.
        /// </summary>
        public class MultiParam : INotifyPropertyChanged
        {
            /// <summary>
            /// The Valid setter invokes this without a null check. Every initializer in this form
            /// lists it first, so it is set before any property setter runs.
            /// </summary>
            public ValidChangedEvent m_valid_event;
            /// <summary>
            /// Tolerant comparison so tiny floating differences do not clear Valid. For example,
            /// 30.0000001 against 30 counts as equal and the setter returns early.
            /// </summary>
            private bool Equals(double a, double b)
            {
                return Math.Abs(a - b) < 1e-6;
            }
            
            /// <summary>
            /// Each of these setters returns early on a near-equal value; otherwise it stores the
            /// value, clears Valid and raises a change notification.
            /// </summary>
            public double YOffset { get { return m_y_offset; } set { if (Equals(m_y_offset, value)) return; m_y_offset = value; this.Valid = false; NotifyPropertyChanged(); } }
            public double ZOffset { get { return m_z_offset; } set { if (Equals(m_z_offset, value)) return; m_z_offset = value; this.Valid = false; NotifyPropertyChanged(); } }
            public double Pitch { get { return m_pitch; } set { if (Equals(m_pitch, value)) return; m_pitch = value; this.Valid = false; NotifyPropertyChanged(); } }
            public double Push { get { return m_push; } set { if (Equals(m_push, value)) return; m_push = value; this.Valid = false; NotifyPropertyChanged(); } }
            public double WireLength { get { return m_wire_length; } set { if (Equals(m_wire_length, value)) return; m_wire_length = value; this.Valid = false; NotifyPropertyChanged(); } }
            /// <summary>
            /// Fires m_valid_event only on a real change, so assigning the same value twice does
            /// not trigger CheckAllPathValid again.
            /// </summary>
            public bool Valid { get { return m_valid; } set { if (m_valid == value) return; m_valid = value; m_valid_event(); NotifyPropertyChanged(); } }
            /// <summary>
            /// Index is 1-based: 1 is the root pass and 2 or more is a sub pass. The default 0 is
            /// neither, so both edit buttons ignore such a row.
            /// </summary>
            public bool IsRoot { get { return Index == 1; } }
            public bool IsSub { get { return Index > 1; } }

            /// <summary>
            /// Color string bound by the row template: green hex when the pass is valid, LightGray
            /// otherwise. It refreshes through the all-properties notification raised by the Valid
            /// setter.
            /// </summary>
            public string FontColor 
            { 
                get 
                { 
                    if(Valid)
                    { 
                        return "#4DFF4D"; 
                    }
                    else
                    {
                        return "LightGray";
                    }

                } 
            }

            #region The folling are for paths

            /// <summary>
            /// Serializes the pass for the backend and for parameter files. Pitch and Push are
            /// converted from degrees to radians, so a Pitch of 90 is written as about 1.5708;
            /// LoadMultiPathParam applies the inverse.
            /// </summary>
            public JObject ToJson()
            {
                return new JObject
                {
                    { "Index", Index },

                    { "YOffset", YOffset },
                    { "ZOffset", ZOffset },

                    { "Pitch", Pitch * Math.PI / 180.0 },
                    { "Push", Push * Math.PI / 180.0 },
                    { "WireLength", WireLength },
                };
            }

            #endregion

            #region The following is for the data binding

            //Index is for copy mode
            public int Index { get; set; }

            private double m_y_offset = 0;
            private double m_z_offset = 0;
            private double m_pitch = 0;
            private double m_push = 0;
            /// <summary>
            /// Passes added by updateWeldQuantity start with zero offsets and angles and a wire
            /// length of 25.
            /// </summary>
            private double m_wire_length = 25;

            /// <summary>
            /// Starts false, so a newly added pass is invalid until it is generated.
            /// </summary>
            private bool m_valid = false;

            //Implements the INotifyPropertyChanged interface.Notifies clients that a property value has changed.
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// No caller passes a name, so the empty default is used. An empty property name in
            /// PropertyChangedEventArgs tells WPF bindings that every property changed, which also
            /// refreshes FontColor, IsRoot and IsSub.
            /// </summary>
            private void NotifyPropertyChanged(string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        public bool IsEditingGroove { get; set; } = true;


        /// <summary>
        /// Null when no row is selected. Both edit buttons check for null before use.
        /// </summary>
        public MultiParam SelectedWeld 
        { 
            get
            {
                return lvwMultiParams.SelectedItem as MultiParam;
            }
        }

        /// <summary>
        /// Set once EditRootInit has refreshed the root-pass form. New, re-edit and file loads
        /// reset it so the next root edit refreshes the form again.
        /// </summary>
        private bool m_init_root_form_flag = false;
        /// <summary>
        /// Set when auto-generation returns a valid root pass. EditRootInit consumes it by
        /// unchecking chkWeldUp and clearing it.
        /// </summary>
        private bool m_mainpath_gene_success = false;
        /// <summary>
        /// This flag and the next one arm auto-generation in btnUpdateWeldPathSize_Click; that
        /// method clears both after a single use.
        /// </summary>
        private bool m_multiweld_match_success = false;
        private bool m_update_selectid_weldtech_success = false;

        /// <summary>
        /// Number of passes the backend returned at match time, sent as geneSubpathNum during
        /// auto-generation.
        /// </summary>
        private int m_match_subpath_num = 1;

        /// <summary>
        /// Bound as ItemsSource. A plain List raises no collection notifications, so the code calls
        /// Items.Refresh after adding or removing rows.
        /// </summary>
        private List<MultiParam> m_items = new List<MultiParam>();
        /// <summary>
        /// Snapshot of the rows taken by EditRootInit and put back by AfterEditRoot. It holds the
        /// same MultiParam instances, not copies.
        /// </summary>
        private List<MultiParam> m_items_before_editroot = new List<MultiParam>();

        public WeldParamForm m_weld_param_form;

        /// <summary>
        /// Default folder for the save and open dialogs. It is built from the backend root
        /// directory when the control is constructed, and TemporaryTelteLin can redirect it.
        /// </summary>
        private string m_default_param_dir_path = Proxyer.Proxy.GetAppData("GetRootDirPath") + "/cache/MultiWeldParam";

        /// <summary>
        /// Technique choices shown in weldTechCombox, rebuilt by ReadWeldParam.
        /// </summary>
        public ObservableCollection<WeldParams> m_weld_tech_table = null;

        /// <summary>
        /// Binds the pass list, starts in groove-editing mode, sets the groove binder as the groove
        /// panel's DataContext and subscribes the groove combo handler.
        /// </summary>
        public MultiWeldForm()
        {
            InitializeComponent();

            lvwMultiParams.ItemsSource = m_items;
            ChangePannelEnable(true);

            // initialization for GrooveParamPanel
            m_groove_param_binder = new GrooveParamBinder();
            grdGrooveParam.DataContext = m_groove_param_binder;

            m_weld_tech_table = new ObservableCollection<WeldParams>();

            cboGroove.SelectionChanged += new SelectionChangedEventHandler(this.GrooveCombobox_SelectionChanged);

            // For any language other than zh-CN, the three groove illustrations are swapped for
            // alternate-language resource images.
            if (MainWindow.m_lang != "zh-CN")
            {
                imgNatureGroove.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Resources/自然坡口_英文.png", System.UriKind.Relative));
                imgSingleVGroove.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Resources/单V坡口_英文.png", System.UriKind.Relative));
                imgIGroove.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Resources/I型坡口_英文.png", System.UriKind.Relative));
            }
        }
        /// <summary>
        /// Rebuilds the technique table from backend tokens. Each token must have Color and
        /// Description, or the indexer access throws.
        /// </summary>
        public void ReadWeldParam(List<JToken> a_weld_param)
        {
            m_weld_tech_table.Clear();
            for (int i = 0; i < a_weld_param.Count(); ++i)
            {
                string color = a_weld_param[i]["Color"].ToString();
                // Converts the backend color marker to a hex brush string, e.g. "$FF0000" becomes
                // "#FF0000".
                color = color.Replace("$", "#");
                string description = a_weld_param[i]["Description"].ToString();
                // Translated description if LanguageManager knows it; when the lookup returns null
                // the raw description is used. Both get a leading space for display.
                string newText = LanguageManager.Instance[description];
                if (newText != null)
                    m_weld_tech_table.Add(new WeldParams { WeldColor = color, WeldParam = " " + newText });
                else
                    m_weld_tech_table.Add(new WeldParams { WeldColor = color, WeldParam = " " + description });
            }
        }
        /// <summary>
        /// Called when the form opens. It reloads an existing weld when EditMultiWeld is running,
        /// then fills and selects the technique list.
        /// </summary>
        public void InitializeParam()
        {

            // Re-edit path: ReEditMultiWeld loads the stored weld.
            if (MainWindow.GetInstance().IsCurCommandAlive("EditMultiWeld"))
            {
                UpdateParam("EditWeldInit");
            }
            else
            {
                JObject uidata = JObject.Parse(Proxyer.Proxy.GetCmdData("weldUIControlData"));
                // The automatic continuous-curve selection is offered only when the curve is
                // neither already continuous nor a whole circle.
                btnAutoSelectContCurve.IsEnabled = (bool)uidata["continuous_curve_checked"] || (bool)uidata["is_whole_circle"] ? false : true;
            }

            var obj = JObject.Parse(Proxyer.Proxy.GetCmdData("GetWeldTechTable"));
            ReadWeldParam(obj["TechInfoList"].ToList());
            weldTechCombox.ItemsSource = m_weld_tech_table;

            string select_id = Proxyer.Proxy.GetCmdData("GetWeldTechId");
            // The backend id is 1-based, while the combo index is 0-based and clamped at 0. An id
            // of "3" selects index 2, and "0" selects index 0. A non-numeric reply makes int.Parse
            // throw.
            weldTechCombox.SelectedIndex = Math.Max(0, int.Parse(select_id) - 1);
        }


        /// <summary>
        /// Dispatches backend-driven refreshes by name. Unknown names do nothing.
        /// </summary>
        public void UpdateParam(string a_name)
        {
            // Starts a new multi-pass weld: commit is disabled and groove editing is enabled
            // before anything is loaded.
            if (a_name == "NewMulti")
            {
                btnCommit.IsEnabled = false;
                btnCommit.Opacity = 0.2;
                ChangePannelEnable(true);

                // Only the exact reply "true" counts as a successful technique match. The result
                // also arms auto-generation on the next size update.
                m_multiweld_match_success = Proxyer.Proxy.GetCmdData("MatchMultiWeldTech") == "true" ? true : false;
                if (m_items !=null)
                {
                    m_items.Clear();
                }
                // A matched parameter set loads groove and passes, but every pass is then marked
                // invalid so it must be regenerated before commit.
                if (m_multiweld_match_success)
                {
                    string multi_weld_param = Proxyer.Proxy.GetCmdData("MultiParam");
                    if (multi_weld_param != "")
                    {
                        var mw_param = JObject.Parse(multi_weld_param);

                        txtWeldName.Text = (string)mw_param["WeldName"];
                        bool remap_valid = (bool)mw_param["RemapValid"];

                        LoadGrooveParam((JObject)mw_param["GrooveParam"]);
                        ChangePannelEnable(true);

                        LoadMultiPathParam(((JArray)mw_param["MultiPathParam"]).ToArray(), remap_valid);
                        foreach (var item in m_items)
                        {
                            item.Valid = false;
                        }
                        string select_id = Proxyer.Proxy.GetCmdData("GetWeldTechId");
                        weldTechCombox.SelectedIndex = Math.Max(0, int.Parse(select_id) - 1);

                        m_match_subpath_num = m_items.Count();
                    }
                }

                // Index 1 is the one groove entry for which GrooveCombobox_SelectionChanged keeps
                // the angle and truncated-edge values.
                if (cboGroove.SelectedIndex < 0)
                {
                    cboGroove.SelectedIndex = 1;
                }
                txtWeldName.Text = "";

                //当坡口数量为1时，将对侧坡口按钮置灰
                m_init_root_form_flag = false;
                // Any reply other than "2", including an empty one, leaves the face switch
                // disabled.
                if(Proxyer.Proxy.GetCmdData("GetValidGrooveNum") == "2")
                {
                    btnSwitchGrooveFace.IsEnabled = true;
                }
                else
                {
                    btnSwitchGrooveFace.IsEnabled = false;
                }
            }
            else if (a_name == "EditWeldInit")
            {
                ReEditMultiWeld();
            }
            else if (a_name == "AfterEditRoot")
            {
                AfterEditRoot();
            }
            else if (a_name == "SubPathsNoValid")
            {
                // Starts at 1, so the root pass keeps its state and only the sub passes are
                // invalidated.
                for(int i=1; i< m_items.Count(); ++i)
                {
                    m_items[i].Valid = false;
                }
            }
        }

        /// <summary>
        /// Runs after the root-pass form closes. It requires the snapshot from EditRootInit to be
        /// non-empty, because it writes to index 0.
        /// </summary>
        private void AfterEditRoot()
        {
            m_items.Clear();
            foreach (var item in this.m_items_before_editroot)
            {
                m_items.Add(item);
            }
            // A reversal made in the root form is mirrored here. The backend is told to flip the
            // sub-pass pitch, each pass pitch is negated (15 becomes -15) and marked invalid, and
            // the flag is cleared so the flip is not applied twice.
            if (m_weld_param_form.m_is_reverse)
            {
                Proxyer.Proxy.SetCmdParam("ReverseSubPathPitch");
                for (int i = 0; i < m_items.Count; i++)
                {
                    m_items[i].Pitch = -m_items[i].Pitch;
                    m_items[i].Valid = false;
                }
                m_weld_param_form.m_is_reverse = false;
            }

            // Copies the root values back. Each change clears Valid, so validity is decided
            // afterwards.
            m_items[0].Push = m_weld_param_form.weld1Control.ntxtPushOpt.Value;
            m_items[0].Pitch = m_weld_param_form.weld1Control.ntxtPitchAngle.Value;
            m_items[0].WireLength = m_weld_param_form.weld1Control.ntxtWeldWireLen.Value;

            // The root counts as valid only when both the weld color state is 0 and the search
            // control reports eValid. Otherwise every pass is invalidated.
            if (m_weld_param_form.m_weld_color_state.State == 0
                && m_weld_param_form.sctrSearch.ColorState == TColorState.eValid)
            {
                m_items[0].Valid = true;
            }
            else
            {
                for (int i = 0; i < m_items.Count; i++)
                {
                    m_items[i].Valid = false;
                }
            }
        }

        /// <summary>
        /// Replaces all rows from backend or file JSON and writes the count into ntxtMultiNum.
        /// Angles go from radians to degrees; Push is rounded to two decimals and Pitch is not.
        /// </summary>
        private void LoadMultiPathParam(JToken[] a_multi_path_param, bool a_valid_flag)
        {
            m_items.Clear();
            ntxtMultiNum.Text = a_multi_path_param.Count().ToString();
            foreach (var item in a_multi_path_param)
            {
                // Valid is listed last in this initializer, so the earlier setters, which clear
                // Valid, cannot undo a_valid_flag. Index becomes the 1-based position.
                m_items.Add(new MultiParam
                {
                    m_valid_event = CheckAllPathValid,
                    Index = m_items.Count() + 1,
                    Pitch = (double)item["Pitch"] * 180.0 / Math.PI,
                    Push = Math.Round((double)item["Push"] * 180.0 / Math.PI, 2),
                    WireLength = (double)item["WireLength"],
                    YOffset = (double)item["YOffset"],
                    ZOffset = (double)item["ZOffset"],
                    Valid = a_valid_flag,
                });
            }
            // Needed because m_items is a plain List bound as ItemsSource.
            lvwMultiParams.Items.Refresh();
        }

        /// <summary>
        /// Builds the groove JSON sent to the backend and written to files. As a side effect it
        /// stores the sent values as the baseline that updateWeldQuantity compares against.
        /// </summary>
        private JObject GetGrooveParam()
        {
            var gparam = new JObject
            {
                { "Size", Convert.ToInt32(ntxtMultiNum.Text) }
            };

            //保存坡口参数
            m_last_groove_param.m_angle = m_groove_param_binder.stkGrooveAngle_Visibility == Visibility.Visible ? ntxtAngle.Value : 0;
            // Fields hidden for the current groove type are stored and sent as 0. For example,
            // when only gap and height are visible, angle and truncated edge go out as 0. Gap is
            // always sent, because its visibility is always Visible.
            m_last_groove_param.m_height = m_groove_param_binder.stkGrooveHeight_Visibility == Visibility.Visible ? ntxtHeight.Value : 0;
            m_last_groove_param.m_gap = m_groove_param_binder.stkGrooveGap_Visibility == Visibility.Visible ? ntxtGap.Value : 0;
            m_last_groove_param.m_truncate_edge = m_groove_param_binder.stkGrooveTruncateEdge_Visibility == Visibility.Visible ? ntxtTruncateEdge.Value : 0;

            gparam["Angle"] = m_last_groove_param.m_angle;
            gparam["Height"] = m_last_groove_param.m_height;
            gparam["Gap"] = m_last_groove_param.m_gap;
            gparam["TruncatedEdge"] = m_last_groove_param.m_truncate_edge;
            // The groove type is the combo's index, not a name.
            gparam["GrooveType"] = m_last_groove_param.m_groove_type = cboGroove.SelectedIndex;

            return gparam;
        }
        /// <summary>
        /// Values are written to the controls before the groove type. Setting
        /// cboGroove.SelectedIndex fires GrooveCombobox_SelectionChanged, which zeroes angle and
        /// truncated edge for any index other than 1, and height for index 0.
        /// </summary>
        private void LoadGrooveParam(JObject a_groove_param)
        {
            ntxtGap.Value = (double)a_groove_param["Gap"];
            ntxtAngle.Value = (double)a_groove_param["Angle"];
            ntxtHeight.Value = (double)a_groove_param["Height"];
            ntxtTruncateEdge.Value = (double)a_groove_param["TruncatedEdge"];
            cboGroove.SelectedIndex = (int)a_groove_param["GrooveType"];
            if (a_groove_param.ContainsKey("Size"))
            {
                // Size is optional; when present, its token text replaces the pass count.
                ntxtMultiNum.Text = (string)a_groove_param["Size"];
            }
        }
        /// <summary>
        /// Re-edit mode opens with groove editing locked and the groove face displayed. Commit is
        /// allowed only when the stored passes were remapped validly. The baseline is taken from
        /// the loaded controls, so updateWeldQuantity sees no groove change until the user edits
        /// one.
        /// </summary>
        private void ReEditMultiWeld()
        {
            ChangePannelEnable(false);
            m_items.Clear();
            Proxyer.Proxy.SetCmdParam("DisplayGrooveFace");

            var mw_param = JObject.Parse(Proxyer.Proxy.GetCmdData("MultiParam"));
            txtWeldName.Text = (string)mw_param["WeldName"];
            bool remap_valid = (bool)mw_param["RemapValid"];

            this.LoadGrooveParam((JObject)mw_param["GrooveParam"]);
            this.LoadMultiPathParam(((JArray)mw_param["MultiPathParam"]).ToArray(), remap_valid);

            btnCommit.IsEnabled = remap_valid;

            //坡口参数恢复
            m_last_groove_param.m_angle = ntxtAngle.Value;
            m_last_groove_param.m_gap = ntxtGap.Value;
            m_last_groove_param.m_height = ntxtHeight.Value;
            m_last_groove_param.m_truncate_edge = ntxtTruncateEdge.Value;
            m_last_groove_param.m_groove_type = cboGroove.SelectedIndex;

            JObject uidata = JObject.Parse(Proxyer.Proxy.GetCmdData("weldUIControlData"));
            // Automatic continuous-curve selection is never offered while re-editing.
            btnAutoSelectContCurve.IsEnabled = false;

            if (remap_valid)
            {
                btnCommit.Opacity = 1;
            }
            else
            {
                btnCommit.Opacity = 0.2;
            }

            m_init_root_form_flag = false;
        }

        /// <summary>
        /// Resizes the pass list to a_size. A size below 1 clears it and returns without touching
        /// the commit button.
        /// </summary>
        public void updateWeldQuantity(int a_size)
        {
            if (a_size < 1)
            {
                m_items.Clear();
                return;
            }


            // If the groove was switched or any value differs from the baseline last sent, every
            // existing pass becomes invalid, because it no longer matches the geometry.
            if (m_last_groove_param.m_switch_groove_face || 
                m_last_groove_param.m_angle != ntxtAngle.Value || 
                m_last_groove_param.m_gap != ntxtGap.Value || 
                m_last_groove_param.m_height != ntxtHeight.Value || 
                m_last_groove_param.m_truncate_edge != ntxtTruncateEdge.Value || 
                m_last_groove_param.m_groove_type != cboGroove.SelectedIndex)
            {
                foreach (var item in m_items)
                {
                    item.Valid = false;
                }
            }

            // With 3 rows, a size of 2 removes the row with Index 3, and a size of 5 appends rows
            // with Index 4 and 5. Either way the indices stay contiguous from 1.
            if (a_size < m_items.Count())
            {
                for (int i = m_items.Count(); i > a_size; --i)
                {
                    m_items.RemoveAt(i - 1);
                }
            }
            else if (a_size > m_items.Count())
            {
                for (int i = m_items.Count(); i < a_size; ++i)
                {
                    m_items.Add(new MultiParam()
                    {
                        m_valid_event = CheckAllPathValid,
                        Index = i + 1
                    });
                }
            }

            // Recomputes commit state, because rows were added or removed without any Valid change
            // event.
            CheckAllPathValid();
            lvwMultiParams.Items.Refresh();
            lvwMultiParams.SelectedIndex = 0;
        }

        /// <summary>
        /// Points the detail panel and both edit buttons at the selected pass; with no selection
        /// they bind to null.
        /// </summary>
        private void multiParams_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            stkSelectedParam.DataContext = this.SelectedWeld;
            btnEditRoot.DataContext = this.SelectedWeld;
            btnGeneSubPath.DataContext = this.SelectedWeld;
        }


        #region The folling are for button "Cancel", "Save", "Commit", "Edit Root", "Gene SubPath", "ReEdit"

        /// <summary>
        /// Tells the backend to cancel and returns to the weld list without saving.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().UpdateWeldList();
        }
        /// <summary>
        /// Applies the pass count and groove to the backend, then optionally auto-generates all
        /// passes. A non-numeric count makes Convert.ToInt32 throw, and a count below 1 is ignored.
        /// </summary>
        private void btnUpdateWeldPathSize_Click(object sender, RoutedEventArgs e)
        {
            int size = Convert.ToInt32(ntxtMultiNum.Text);
            if (size < 1)
                return;

            this.updateWeldQuantity(size);
            // The face switch is consumed here, so it invalidates passes only once.
            m_last_groove_param.m_switch_groove_face = false;

            // GetGrooveParam also resets the baseline to the values being sent.
            Proxyer.Proxy.SetCmdParam("UpdateWeldPathSize", GetGrooveParam().ToString());

            //匹配多层多道焊接工艺参数并生成子焊道
            if (m_multiweld_match_success || m_update_selectid_weldtech_success)
            {
                // Both triggers are cleared first, so auto-generation runs at most once per match
                // or technique update.
                m_update_selectid_weldtech_success = false;
                m_multiweld_match_success = false;
                JObject gene_param = new JObject();
                JArray gene_param_subpath = new JArray();
                for (int i = 0; i < m_items.Count(); ++i)
                {
                    gene_param_subpath.Add(m_items[i].ToJson());
                }
                gene_param["param"] = gene_param_subpath;
                gene_param["geneSubpathNum"] = m_match_subpath_num;
                Proxyer.Proxy.SetCmdParam("AutoGeneMatchWelds", gene_param.ToString());

                // The reply's state_list and push_list are read by pass position and must be at
                // least as long as m_items.
                var gene_multi_result = JToken.Parse(Proxyer.Proxy.GetCmdData("GetAutoGeneMultiResult"));
                JArray state_list = (JArray)gene_multi_result["state_list"];
                JArray push_list = (JArray)gene_multi_result["push_list"];

                for (int i = 0; i < m_items.Count(); ++i)
                {
                    // The returned push is rounded to two decimals and applied only if it differs
                    // by more than 0.001. For example, 10.00 against a returned 12.346 becomes
                    // 12.35 and is logged. Setting Push clears Valid, which state_list then
                    // overwrites.
                    double push_angle = Math.Round((double)push_list[i], 2);
                    double diff_angle = Math.Abs(m_items[i].Push - push_angle);
                    if (diff_angle > 0.001)
                    {
                        string root = (i == 0) ? LanguageManager.Instance["根焊道"] : LanguageManager.Instance["子焊道"] + (i + 1);
                        Proxyer.Proxy.AddLog(root + LanguageManager.Instance["最佳推拉角修改为"] + push_angle, 1);
                        m_items[i].Push = push_angle;
                    }
                    m_items[i].Valid = (bool)state_list[i];
                }
                // A valid root from auto-generation is remembered for EditRootInit.
                if (m_items[0].Valid)
                {
                    m_mainpath_gene_success = true;
                }

            }

            ChangePannelEnable(false);
        }
        /// <summary>
        /// An empty name is not sent, so the backend keeps its current name.
        /// </summary>
        private void SetWeldName()
        {
            if (txtWeldName.Text == "")
                return;
            dynamic uiparam = new JObject();
            uiparam["weldName"] = txtWeldName.Text;

            Proxyer.Proxy.SetCmdParam("setWeldName", uiparam.ToString());

        }

        /// <summary>
        /// Saving is refused unless every pass is valid, which CheckAllPathValid re-evaluates
        /// first.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            CheckAllPathValid();
            if (btnCommit.IsEnabled == false)
            {
                return;
            }
            SetWeldName();
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            // Liveness of the edit command is read before commit is sent, so UpdateCancleByEdit
            // gets the state from before the commit.
            bool is_curcmd_alive = MainWindow.GetInstance().IsCurCommandAlive("EditMultiWeld");
            Proxyer.Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().UpdateCancleByEdit(is_curcmd_alive);
            MainWindow.GetInstance().UpdateWeldList();
        }

        /// <summary>
        /// Prepares the root-pass form. The selected pass is sent to the backend and the current
        /// rows are snapshotted for AfterEditRoot.
        /// </summary>
        private void EditRootInit()
        {
            Proxyer.Proxy.SetCmdParam("SetWeldPathParam", SelectedWeld.ToJson().ToString());
            m_items_before_editroot.Clear();
            foreach (var item in this.m_items)
            {
                m_items_before_editroot.Add(item);
            }
            // The root form's parameters and search lists are refreshed only on the first root
            // edit since the last load.
            if (!m_init_root_form_flag)
            {
                this.m_weld_param_form.UpdateWeldParam();
                this.m_weld_param_form.sctrSearch.UpdateAssistCurveList();
                m_weld_param_form.sctrSearch.UpdateSearchParam();
                m_init_root_form_flag = true;
            }

            if (m_mainpath_gene_success)
            {
                m_weld_param_form.weld1Control.chkWeldUp.IsChecked = false;
                m_mainpath_gene_success = false;
            }
            // An invalid root pushes its push, pitch and wire length into the root form and marks
            // the form invalid before the weldParam command begins. A valid root marks the form
            // valid only after the command has begun.
            bool flag = m_items[0].Valid;
            if (flag == false)
            {
                m_weld_param_form.WeldColorState = TColorState.eInValid;
                m_weld_param_form.sctrSearch.ColorState = TColorState.eInValid;

                m_weld_param_form.weld1Control.ntxtPushOpt.Value = m_items[0].Push;
                m_weld_param_form.weld1Control.ntxtPitchAngle.Value = m_items[0].Pitch;
                m_weld_param_form.weld1Control.ntxtWeldWireLen.Value = m_items[0].WireLength;
            }

            MainWindow.GetInstance().BeginCommand("weldParam", "", false);

            if (flag == true)
            {
                m_weld_param_form.WeldColorState = TColorState.eValid;
                m_weld_param_form.sctrSearch.ColorState = TColorState.eValid;
            }
        }

        /// <summary>
        /// Only the root row, Index 1, opens the root editor.
        /// </summary>
        private void btnEditRoot_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectedWeld == null || this.SelectedWeld.IsRoot == false)
            {
                return;
            }
            this.EditRootInit();
        }


        /// <summary>
        /// Generates one sub pass. It requires a selected sub row and a valid root pass.
        /// </summary>
        private void btnGeneSubPath_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectedWeld == null || this.SelectedWeld.IsSub == false)
            {
                return;
            }
            if (m_items.Count() < 1 || m_items[0].Valid == false)
                return;

            Proxyer.Proxy.SetCmdParam("GeneSubPath", SelectedWeld.ToJson().ToString());
            string sGeneResult = Proxyer.Proxy.GetCmdData("GetGeneSubPathRes");
            MainWindow root = MainWindow.GetInstance();
            root.AutoPopCollisionList();
            var gene_subpath_result = JToken.Parse(sGeneResult);
            // Same push handling as auto-generation: the reply is rounded to two decimals and
            // applied only when it moves by more than 0.001, followed by a log entry.
            double push_angle = Math.Round((double)gene_subpath_result["push"], 2);
            double diff_angle = Math.Abs(SelectedWeld.Push - push_angle);
            if (diff_angle > 0.001)
            {
                Proxyer.Proxy.AddLog(LanguageManager.Instance["子焊道"] + SelectedWeld.Index + LanguageManager.Instance["最佳推拉角修改为"] + push_angle, 1);
                SelectedWeld.Push = push_angle;
            }
            // Only the exact string "true" marks the pass valid.
            SelectedWeld.Valid = ((string)gene_subpath_result["state"]) == "true" ? true : false;
        }
        private void btnReEditGrooveParam_Click(object sender, RoutedEventArgs e)
        {
            ChangePannelEnable(true);
        }

        /// <summary>
        /// Switches between two exclusive modes. Groove editing enables the groove panel, resize,
        /// reverse, technique match and selection. Pass editing enables the pass panel and the
        /// re-edit button.
        /// </summary>
        private void ChangePannelEnable(bool BeEditingGrooveParam)
        {
            btnReEditGrooveParam.IsEnabled = (!BeEditingGrooveParam);
            GrooveParamPanel.IsEnabled = BeEditingGrooveParam;
            btnUpdateWeldPathSize.IsEnabled = BeEditingGrooveParam;
            btnReverse.IsEnabled = BeEditingGrooveParam;
            stkWeldParamPannel.IsEnabled = (!BeEditingGrooveParam);
            btnUpdateMatchWeldTech.IsEnabled = BeEditingGrooveParam;
            weldTechCombox.IsEnabled = BeEditingGrooveParam;
        }

        /// <summary>
        /// Commit is enabled only when no pass is invalid. An empty list also enables it; 0.2
        /// opacity only dims the button.
        /// </summary>
        public void CheckAllPathValid()
        {
            foreach (var item in m_items)
            {
                if (!item.Valid)
                {
                    btnCommit.IsEnabled = false;
                    btnCommit.Opacity = 0.2;
                    return;
                }
            }
            btnCommit.IsEnabled = true;
            btnCommit.Opacity = 1;
        }
        #endregion

        #region The following are for GrooveParamPanel

        private GrooveParamBinder m_groove_param_binder;

        /// <summary>
        /// Baseline of the groove values last sent, plus a toggle recording a pending face switch.
        /// </summary>
        private struct TGrooveParam
        {
            public int m_groove_type;
            public double m_height;
            public double m_gap;
            public double m_angle;
            public double m_truncate_edge;
            public bool m_switch_groove_face;
        }
        private TGrooveParam m_last_groove_param;

        /// <summary>
        /// Index of the stkGroovePanel child currently shown; it mirrors the groove combo index.
        /// </summary>
        private int m_last_index = 0;

        private class GrooveParamBinder : INotifyPropertyChanged
        {
            //Implements the INotifyPropertyChanged interface.Notifies clients that a property value has changed.
            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            //All properties start from here.
            private GrooveType m_selected_groove_type = GrooveType.kSingleVGroove;
            /// <summary>
            /// The setter notifies with an empty name, which also refreshes every visibility
            /// property derived from the type.
            /// </summary>
            public GrooveType SelectedGrooveType { get { return m_selected_groove_type; } set { m_selected_groove_type = value; NotifyPropertyChanged(); } }

            public Visibility stkGrooveGap_Visibility
            {
                get { return Visibility.Visible; }
            }

            public Visibility stkGrooveHeight_Visibility
            {
                get
                {
                    if (SelectedGrooveType == GrooveType.kSingleVGroove ||
                        SelectedGrooveType == GrooveType.kIGroove)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            public Visibility stkGrooveTruncateEdge_Visibility
            {
                get
                {
                    if (SelectedGrooveType == GrooveType.kSingleVGroove)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            public Visibility stkGrooveAngle_Visibility
            {
                get
                {
                    if (SelectedGrooveType == GrooveType.kSingleVGroove)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// A toggle, so two clicks cancel out in updateWeldQuantity's change check, although the
        /// backend receives a switch command on every click.
        /// </summary>
        private void SwitchGrooveFace_Click(object sender, RoutedEventArgs e)
        {
            m_last_groove_param.m_switch_groove_face = !m_last_groove_param.m_switch_groove_face;
            Proxyer.Proxy.SetCmdParam("SwitchGrooveFace");
        }
        /// <summary>
        /// Returns while stkGroovePanel does not exist yet. It hides the previously shown child,
        /// shows the one at the new index and updates the binder type.
        /// </summary>
        private void GrooveCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (stkGroovePanel == null)
            {
                return;
            }
            stkGroovePanel.Children[m_last_index].Visibility = Visibility.Collapsed;
            m_last_index = cboGroove.SelectedIndex;
            stkGroovePanel.Children[m_last_index].Visibility = Visibility.Visible;

            //当切换坡口样式时，绑定的数据源会变化
            m_groove_param_binder.SelectedGrooveType = (GrooveType)cboGroove.SelectedIndex;

            //切换坡口样式时，需要更新坡口参数:自然坡口&I型坡口
            if (cboGroove.SelectedIndex != 1)
            {
                m_last_groove_param.m_angle = ntxtAngle.Value = 0;
                m_last_groove_param.m_truncate_edge = ntxtTruncateEdge.Value = 0;
            }

            // Index 0 additionally zeroes height, matching the fields the binder hides for that
            // type.
            if (cboGroove.SelectedIndex == 0)
            {
                m_last_groove_param.m_height = ntxtHeight.Value = 0;
            }
        }
        /// <summary>
        /// Reacts only while the drop-down is open, so SelectedIndex assignments made in code do
        /// not send ChangeWeldTechId. It sends the 1-based id, the inverse of the -1 applied when
        /// reading.
        /// </summary>
        private void WeldTechUUid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (weldTechCombox.SelectedIndex >= 0 && weldTechCombox.IsDropDownOpen)
            {
                Proxyer.Proxy.SetCmdParam("ChangeWeldTechId", (weldTechCombox.SelectedIndex + 1).ToString());
            }
        }

        /// <summary>
        /// Redirects the default parameter folder to a Temporary subfolder under the same root.
        /// </summary>
        public void TemporaryTelteLin()
        {
            m_default_param_dir_path = Proxyer.Proxy.GetAppData("GetRootDirPath") + "/Temporary/cache/MultiWeldParam";
        }

        /// <summary>
        /// Creates the parameter folder if it is missing. CreateDirectory also creates any missing
        /// parent folders.
        /// </summary>
        private void CheckDefaultPathExist()
        {
            if (System.IO.Directory.Exists(m_default_param_dir_path))
            {
                return;
            }
            System.IO.Directory.CreateDirectory(m_default_param_dir_path);
        }


        /// <summary>
        /// The file format contains only GrooveParam and MultiPathParam; weld name and validity are
        /// not stored. Calling GetGrooveParam here also resets the groove baseline.
        /// </summary>
        private JObject MultiWeldParamToJson()
        {
            var multi_weld_param = new JObject();
            multi_weld_param["GrooveParam"] = GetGrooveParam();
            JArray multi_path_parm = new JArray();
            foreach (var item in lvwMultiParams.Items)
            {
                multi_path_parm.Add(((MultiParam)item).ToJson());
            }
            multi_weld_param["MultiPathParam"] = multi_path_parm;
            return multi_weld_param;
        }
        /// <summary>
        /// Loads a parameter set with every pass invalid, returns to groove-editing mode, disables
        /// commit and clears the selection.
        /// </summary>
        private void MultiWeldParamFromJson(JObject a_multi_weld_param)
        {
            this.LoadMultiPathParam(((JArray)a_multi_weld_param["MultiPathParam"]).ToArray(), false);
            this.LoadGrooveParam((JObject)a_multi_weld_param["GrooveParam"]);
            ChangePannelEnable(true);
            btnCommit.IsEnabled = false;
            btnCommit.Opacity = 0.2;
            m_init_root_form_flag = false;
            lvwMultiParams.SelectedIndex = -1;
        }
        /// <summary>
        /// Writes the current parameters as JSON to a chosen file. Success is logged at level 1,
        /// and any exception is logged at level 3.
        /// </summary>
        private void MultiWeldParamSaveButton_Click(object sender, RoutedEventArgs e)
        {
            CheckDefaultPathExist();
            System.Windows.Forms.SaveFileDialog save_dialog = new System.Windows.Forms.SaveFileDialog();
            save_dialog.InitialDirectory = m_default_param_dir_path;
            save_dialog.Filter = "Mulit_Weld Param File (*.json *.js)|*.json; *.js";
            // The default file name has a time-stamp suffix with hyphens in place of colons.
            save_dialog.FileName = "多层多道参数-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm");
            if (save_dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            string param_path = save_dialog.FileName;
            if (param_path == "")
            {
                return;
            }

            try
            {
                System.IO.StreamWriter wfile = new System.IO.StreamWriter(param_path);
                wfile.Write(MultiWeldParamToJson().ToString());
                wfile.Close();
                Proxyer.Proxy.AddLog("多层多道参数文件保存成功，文件路径：" + param_path, 1);
            }
            catch
            {
                Proxyer.Proxy.AddLog("多层多道参数文件保存失败，文件路径：" + param_path, 3);
            }

        }

        /// <summary>
        /// Loads parameters from a chosen file, rolling back to the current state if reading,
        /// parsing or applying it throws.
        /// </summary>
        private void MultiWeldParamOpenButton_Click(object sender, RoutedEventArgs e)
        {
            CheckDefaultPathExist();
            System.Windows.Forms.OpenFileDialog open_dialog = new System.Windows.Forms.OpenFileDialog();
            open_dialog.InitialDirectory = m_default_param_dir_path;
            open_dialog.Filter = "Mulit_Weld Param File (*.json *.js)|*.json; *.js";
            if (open_dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            string param_path = open_dialog.FileName;
            if (param_path == "")
            {
                return;
            }

            //记录当前参数以供异常时回退
            var current_params = MultiWeldParamToJson();
            // Mode, selection and each pass's Valid flag are captured too, because
            // MultiWeldParamFromJson resets all three.
            bool bIsEditingGroove = GrooveParamPanel.IsEnabled;
            int iSelectedIndex = lvwMultiParams.SelectedIndex;
            var current_multi_valid = new List<bool>();
            foreach (var item in m_items)
            {
                current_multi_valid.Add(item.Valid);
            }

            try
            {
                string file_content;
                using (System.IO.StreamReader reader = new System.IO.StreamReader(param_path))
                {
                    file_content = reader.ReadToEnd();
                }
                JObject read_multiweld_params = JObject.Parse(file_content);

                MultiWeldParamFromJson(read_multiweld_params);

                Proxyer.Proxy.AddLog(LanguageManager.Instance["多层多道参数导入成功"] + param_path, 1);
            }
            catch
            {
                // Restoring the snapshot recreates the same number of rows, so current_multi_valid
                // lines up by index.
                Proxyer.Proxy.AddLog(LanguageManager.Instance["多层多道参数导入失败"] + param_path, 3);

                //加载失败时恢复以前的参数
                MultiWeldParamFromJson(current_params);
                ChangePannelEnable(bIsEditingGroove);
                for (int i = 0; i < m_items.Count; ++i)
                {
                    m_items[i].Valid = current_multi_valid[i];
                }
                lvwMultiParams.Items.Refresh();
                lvwMultiParams.SelectedIndex = iSelectedIndex;
            }

        }

        #endregion

        #region The following are for all buttles in the "Weld param" pannel

        /// <summary>
        /// Asks the backend to select a continuous curve automatically. The button is then
        /// disabled, so this runs once per form session.
        /// </summary>
        private void btnAutoSelectContCurve_click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("AutoSelectContCurve");
            //管体手动生成连续曲线的UI参数改变了，连续曲线不能再自动生成
            btnAutoSelectContCurve.IsEnabled = false;

            // A non-zero continuous-curve flag restarts the new-weld flow on the new curve.
            if ((int)JObject.Parse(Proxyer.Proxy.GetCmdData("weldUIControlData"))["is_continuous_curve"] != 0)
            {
                this.UpdateParam("NewMulti");
            }
        }

        /// <summary>
        /// Reverses the weld direction: the backend is told, and each pass pitch is negated and
        /// marked invalid.
        /// </summary>
        public void btnReverse_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("reverseMultiWeldDir");
            for (int i = 0; i < m_items.Count; i++)
            {
                this.m_items[i].Pitch = -this.m_items[i].Pitch;
                this.m_items[i].Valid = false;
            }
        }



        /// <summary>
        /// Re-matches pass parameters for the selected technique. On success the weld is reloaded
        /// with all passes invalid.
        /// </summary>
        private void btnUpdateMatchWeldTech_Click(object sender, RoutedEventArgs e)
        {
            if(Proxyer.Proxy.GetCmdData("UpdateMultiWeldTechParamByTechId") == "true")
            {
                string multi_weld_param = Proxyer.Proxy.GetCmdData("MultiParam");
                if (multi_weld_param != "")
                {

                    // Arms auto-generation for the next click of the size-update button.
                    m_update_selectid_weldtech_success = true;
                    var mw_param = JObject.Parse(multi_weld_param);
                    this.txtWeldName.Text = (string)mw_param["WeldName"];
                    this.LoadGrooveParam((JObject)mw_param["GrooveParam"]);
                    this.LoadMultiPathParam(((JArray)mw_param["MultiPathParam"]).ToArray(), false);
                    m_match_subpath_num = m_items.Count();
                }
            }
            else
            {
                m_update_selectid_weldtech_success = false;
            }
        }
        #endregion

    };
}
