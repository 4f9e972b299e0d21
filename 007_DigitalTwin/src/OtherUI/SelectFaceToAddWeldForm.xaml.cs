/*
 * Lets the user build one or more face pairs for a new weld, mirroring face-picking state that the
 * Proxy holds. lvwWeldList holds one TWeldFacePairName row per pair, and the last row is the one
 * being filled. UpdateFacePair reads the "getFacePairData" JSON, names the faces after the row's
 * position, and refreshes both the face list boxes and the TSelectFaceToAddWeldBinder flags that
 * the XAML binds to. The weld-type and face radio buttons send their choice to the Proxy as
 * integers. The add, delete and left-click paths ask "has_face_pair_change" before re-reading, and
 * the handlers keep at least one row in the list, which the row-reading methods rely on.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DigitalTwin.OtherUI
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// SelectFaceToAddWeldForm.xaml 的交互逻辑
    /// </summary>
    public partial class SelectFaceToAddWeldForm : UserControl, IBaseForm, IMouseEvent
    {
        /// <summary>
        /// Cast to int and sent with "setWeldType", so the declaration order fixes the numbers the
        /// Proxy receives: single 0, series 1, multi 2.
        /// </summary>
        public enum WeldType
        {
            kSingleWeld,
            kSeriesWeld,
            eMulitWeld
        }

        /// <summary>
        /// Sent as an int with "selectionModeChanged": -1 when neither face radio button is
        /// checked, 0 for the first face and 1 for the second.
        /// </summary>
        enum TFaceSelectState
        {
            eNone = -1,
            eSelectFace1 = 0,
            eSelectFace2 = 1
        };

        /// <summary>
        /// One row of the weld list, where the "无" name marks a face not yet picked; the three
        /// Foreground strings derive their colors from the names and IsValid.
        /// </summary>
        private class TWeldFacePairName : INotifyPropertyChanged
        {
            public Int32 Index { get; set; }
            private String m_face1_name;
            private String m_face2_name;
            private bool m_valid_flag;

            public String Face1_Name
            {
                get => m_face1_name;
                set
                {
                    m_face1_name = value;
                    NotifyPropertyChanged();
                }
            }

            public String Face2_Name
            {
                get => m_face2_name;
                set
                {
                    m_face2_name = value;
                    NotifyPropertyChanged();
                }
            }

            public bool IsValid
            {
                get => m_valid_flag;
                set
                {
                    m_valid_flag = value;
                    NotifyPropertyChanged();
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Setters call this without a name, so the event carries an empty property name, which
            /// WPF bindings treat as "every property changed"; this is how the computed Foreground
            /// properties refresh without raising events of their own.
            /// </summary>
            private void NotifyPropertyChanged(String propertyName = "")
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            public String Face1_Foreground
            {
                // White (#FFFFFF) for a missing face; otherwise green for a valid pair and red for
                // an invalid one.
                get => Face1_Name == "无" ? "#FFFFFF" : (m_valid_flag ? "#00FF00" : "#FF0000");
            }

            public String Face2_Foreground
            {
                get => Face2_Name == "无" ? "#FFFFFF" : (m_valid_flag ? "#00FF00" : "#FF0000");
            }

            public String Index_Foreground
            {
                // The index column stays white until both faces are named, then follows the same
                // green or red rule as the face names.
                get => (Face2_Name == "无" || Face1_Name == "无") ? "#FFFFFF" : (m_valid_flag ? "#00FF00" : "#FF0000");
            }
        }

        /// <summary>
        /// Data context of grdSelectFaceToAddWeld; the settable flags hold state, and the read-only
        /// properties below turn them into visibilities, colors and opacities for the XAML.
        /// </summary>
        public class TSelectFaceToAddWeldBinder : INotifyPropertyChanged
        {
            #region// 数据绑定
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Uses the same empty-name notification as TWeldFacePairName, so setting any flag also
            /// refreshes every derived property in this class.
            /// </summary>
            private void NotifyPropertyChanged(String propertyName = "")
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            private WeldType m_weld_type = WeldType.kSingleWeld;

            public WeldType WeldType
            {
                get => this.m_weld_type;
                set
                {
                    this.m_weld_type = value;
                    NotifyPropertyChanged();
                }
            }

            /// <summary>
            /// True while the first face list box has no item; the derived properties then show the
            /// text block instead of the list box.
            /// </summary>
            private bool m_face_1_empty_flag = true;

            public bool Face1Empty
            {
                get => this.m_face_1_empty_flag;
                set
                {
                    this.m_face_1_empty_flag = value;
                    NotifyPropertyChanged();
                }
            }

            private bool m_face_2_empty_flag = true;

            public bool Face2Empty
            {
                get => this.m_face_2_empty_flag;
                set
                {
                    this.m_face_2_empty_flag = value;
                    NotifyPropertyChanged();
                }
            }

            /// <summary>
            /// Starts true, so radioBtnForeGroundColor stays white until the Proxy reports an
            /// invalid pair.
            /// </summary>
            private bool m_face_pair_valid_flag = true;

            public bool FacePairValid
            {
                get => this.m_face_pair_valid_flag;
                set
                {
                    this.m_face_pair_valid_flag = value;
                    NotifyPropertyChanged();
                }
            }

            private bool m_btn_commit_enable = false;

            public bool BtnCommitEnable
            {
                get => this.m_btn_commit_enable;
                set
                {
                    this.m_btn_commit_enable = value;
                    NotifyPropertyChanged();
                }
            }

            private bool m_btn_add_weld_enable = false;

            public bool BtnAddWeldEnable
            {
                get => this.m_btn_add_weld_enable;
                set
                {
                    this.m_btn_add_weld_enable = value;
                    NotifyPropertyChanged();
                }
            }

            private bool m_btn_delete_weld_enable = false;

            public bool BtnDeleteWeldEnable
            {
                get => this.m_btn_delete_weld_enable;
                set
                {
                    this.m_btn_delete_weld_enable = value;
                    NotifyPropertyChanged();
                }
            }

            /// <summary>
            /// Each face has a text block and a list box, and exactly one of the two is visible:
            /// the text block while the face is empty, the list box otherwise.
            /// </summary>
            public Visibility textBlockFace1Visibility => m_face_1_empty_flag ? Visibility.Visible : Visibility.Collapsed;

            public Visibility listBoxFace1Visibility => m_face_1_empty_flag ? Visibility.Collapsed : Visibility.Visible;

            public Visibility textBlockFace2Visibility => m_face_2_empty_flag ? Visibility.Visible : Visibility.Collapsed;

            public Visibility listBoxFace2Visibility => m_face_2_empty_flag ? Visibility.Collapsed : Visibility.Visible;

            /// <summary>
            /// The weld list view is shown only for series welds; for the other types it is
            /// collapsed, although its rows are still kept and updated.
            /// </summary>
            public Visibility listViewWeldListVisibility => m_weld_type == WeldType.kSeriesWeld ? Visibility.Visible : Visibility.Collapsed;

            public String radioBtnForeGroundColor => m_face_pair_valid_flag ? "#FFFFFF" : "#FF0000";

            /// <summary>
            /// A disabled commit button is dimmed to 0.2 opacity, while the add and delete buttons
            /// only drop to 0.8 and turn gray.
            /// </summary>
            public Double btnCommitOpacity => m_btn_commit_enable ? 1.0 : 0.2;

            public String btnAddWeldForeground => BtnAddWeldEnable ? "#FFFFFF" : "#8A8A8A";

            public Double btnAddWeldOpacity => BtnAddWeldEnable ? 1.0 : 0.8;

            public String btnDeleteWeldForeground => m_btn_delete_weld_enable ? "#FFFFFF" : "#8A8A8A"; 

            public Double btnDeleteWeldOpacity => m_btn_delete_weld_enable ? 1.0 : 0.8;
            #endregion
        }

        /// <summary>
        /// Assigned only in the constructor, so the DataContext set there keeps pointing at the
        /// object whose flags are updated.
        /// </summary>
        private TSelectFaceToAddWeldBinder m_data_binder;

        /// <summary>
        /// Mirrors which face radio button is checked; UpdateFacePair uses it to preselect the
        /// newly listed face.
        /// </summary>
        private TFaceSelectState mFaceSelectMode = TFaceSelectState.eNone;

        public SelectFaceToAddWeldForm()
        {
            this.InitializeComponent();
            this.m_data_binder = new TSelectFaceToAddWeldBinder();
            this.grdSelectFaceToAddWeld.DataContext = m_data_binder;
        }

        /// <summary>
        /// Each use starts as a single weld with one empty placeholder row and no face mode
        /// selected.
        /// </summary>
        public void InitializeParam()
        {
            rbtnSingleWeld.IsChecked = true;
            ResetSelectionMode();
        }

        /// <summary>
        /// Only the name "updateFacePair" triggers work; any other name is ignored.
        /// </summary>
        public void UpdateParam(String a_param_name)
        {
            if (a_param_name == "updateFacePair")
            {
                UpdateFacePair();
            }
        }

        void UpdateFacePair()
        {
            try
            {
                // Any failure in parsing, casting or reading the last row is caught below and
                // logged at level 2, keeping whatever was updated before the failure.
                var face_properties = JObject.Parse(Proxy.GetCmdData("getFacePairData"));
                m_data_binder.FacePairValid = (bool)face_properties["face_valid_flag"];
                bool have_face1_flag = (bool)face_properties["have_face1"];
                bool have_face2_flag = (bool)face_properties["have_face2"];

                lstBoxFace1.Items.Clear();
                lstBoxFace2.Items.Clear();

                //自动面对应
                Int32 last_index = this.lvwWeldList.Items.Count;
                // The last row is the pair being edited; its Index is rewritten to its position,
                // so rows appended with Index 1 get their real number.
                var face_pair_text = this.lvwWeldList.Items[last_index - 1] as TWeldFacePairName;
                face_pair_text.Index = last_index;
                if (have_face1_flag)
                {
                    // Face names count across rows, with row n getting faces 2n-1 and 2n; with
                    // three rows, the last pair is named 面5 and 面6.
                    var face1_name = "面" + (last_index * 2 - 1).ToString();
                    var item_face1 = new ListBoxItem { Content = face1_name };
                    lstBoxFace1.Items.Add(item_face1);
                    // The new item is selected only when its face radio button is active, so the
                    // highlight follows the face being picked.
                    if (mFaceSelectMode == TFaceSelectState.eSelectFace1)
                    {
                        lstBoxFace1.SelectedIndex = 0;
                    }

                    face_pair_text.Face1_Name = face1_name;
                }
                else
                {
                    face_pair_text.Face1_Name = "无";
                }

                if (have_face2_flag)
                {
                    var face2_name = "面" + (last_index * 2).ToString();
                    var item_face2 = new ListBoxItem { Content = face2_name };
                    lstBoxFace2.Items.Add(item_face2);
                    if (mFaceSelectMode == TFaceSelectState.eSelectFace2)
                    {
                        lstBoxFace2.SelectedIndex = 0;
                    }

                    face_pair_text.Face2_Name = face2_name;
                }
                else
                {
                    face_pair_text.Face2_Name = "无";
                }

                // The empty flags come from the list boxes just filled, and they switch each face
                // between its text block and its list box.
                m_data_binder.Face1Empty = lstBoxFace1.Items.Count == 0;
                m_data_binder.Face2Empty = lstBoxFace2.Items.Count == 0;
                // Commit needs both faces and a valid pair; two faces with face_valid_flag false
                // leave it disabled.
                m_data_binder.BtnCommitEnable = have_face1_flag && have_face2_flag && m_data_binder.FacePairValid;
                // The row copies the validity, so its colors and the add-button check match the
                // latest data.
                face_pair_text.IsValid = m_data_binder.FacePairValid;

                // Runs last because it reads the row names and IsValid set above.
                UpdateWeldListBtnStatus();
            }
            catch
            {
                Proxy.AddLog("界面更新异常", 2);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("commit");

            // The follow-up depends on which command is still running; each branch begins its
            // parameter command and sends the UI update that branch needs.
            if (MainWindow.GetInstance().IsCurCommandAlive("addWeld"))
            {
                MainWindow.GetInstance().BeginCommand("weldParam", "", false);
            }
            else if (MainWindow.GetInstance().IsCurCommandAlive("AddMultiWeld"))
            {
                MainWindow.GetInstance().BeginCommand("multiWeld", "", false);
                MainWindow.GetInstance().UpdateUIParam("NewMulti");
            }
            else if (MainWindow.GetInstance().IsCurCommandAlive("addSeriesWeld"))
            {
                MainWindow.GetInstance().BeginCommand("seriesWeldParam", "", false);
                MainWindow.GetInstance().UpdateUIParam("updateWeldCount");
            }
            else
            {
                // When none of the three commands is alive, the shared updates below are skipped
                // and only the weld list is shown.
                MainWindow.GetInstance().SetCurLeftForm("weldListForm");
                return;
            }

            //公用
            MainWindow.GetInstance().UpdateUIParam("updateWeldParam");
            // These updates are reached only from the three command branches and run after
            // BeginCommand in each of them.
            MainWindow.GetInstance().UpdateUIParam("updateSearchParam");
            MainWindow.GetInstance().UpdateUIParam("addWeldinit");

        }

        private void WeldType_Changed(object sender, RoutedEventArgs e)
        {
            // Maps the checked radio button to the enum; if none is checked, it throws.
            if (rbtnSingleWeld.IsChecked.Value)
            {
                this.m_data_binder.WeldType = WeldType.kSingleWeld;
            }
            else if (rbtnMultiWeld.IsChecked.Value)
            {
                this.m_data_binder.WeldType = WeldType.eMulitWeld;
            }
            else if (rbtnSeriesWeld.IsChecked.Value)
            {
                this.m_data_binder.WeldType = WeldType.kSeriesWeld;
            }
            else
            {
                throw new Exception();
            }

            // Order matters: the Proxy gets the new type first, the rows are reset, UpdateFacePair
            // then reads the pair data for the new type, and the mode is resent last.
            Proxy.SetCmdParam("setWeldType", (int)this.m_data_binder.WeldType);

            this.ResetSelectionMode();
            UpdateFacePair();

            // ResetSelectionMode unchecked both face radio buttons, so this resends mode -1.
            this.SelectionModeChanged(new object(), new RoutedEventArgs());
        }

        private void ResetSelectionMode()
        {
            // Clears the face lists and radio buttons, then leaves a single placeholder row, so
            // UpdateFacePair and UpdateWeldListBtnStatus find a last row to edit.
            lstBoxFace1.Items.Clear();
            lstBoxFace2.Items.Clear();
            rbtnFace1.IsChecked = false;
            rbtnFace2.IsChecked = false;

            this.lvwWeldList.Items.Clear();
            this.lvwWeldList.Items.Add
                (
                    new TWeldFacePairName
                    {
                        Index = 1,
                        Face1_Name = "无",
                        Face2_Name = "无"
                    }
                );

            // The flags are set to match the cleared controls; commit stays off until both faces
            // of a valid pair arrive.
            m_data_binder.Face1Empty = true;
            m_data_binder.Face2Empty = true;
            m_data_binder.FacePairValid = true;
            m_data_binder.BtnCommitEnable = false;

            UpdateWeldListBtnStatus();
        }

        private void SelectionModeChanged(object sender, RoutedEventArgs e)
        {
            // Starts from eNone, so the Proxy is sent -1 when neither button is checked.
            this.mFaceSelectMode = TFaceSelectState.eNone;
            if (rbtnFace1.IsChecked.Value)
            {
                this.mFaceSelectMode = TFaceSelectState.eSelectFace1;
                // Clearing the other list's selection keeps only the active face highlighted; this
                // may raise that list's SelectionChanged handler, which then only resends the same
                // mode.
                lstBoxFace2.SelectedIndex = -1;
            }
            else if (rbtnFace2.IsChecked.Value)
            {
                this.mFaceSelectMode = TFaceSelectState.eSelectFace2;
                lstBoxFace1.SelectedIndex = -1;
            }
            Proxy.SetCmdParam("selectionModeChanged", (int)mFaceSelectMode);
        }

        private void listBoxFace2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Picking a face item checks its radio button and clears the other list, while a
            // cleared selection (index -1) only resends the mode.
            if (lstBoxFace2.SelectedIndex >= 0)
            {
                rbtnFace2.IsChecked = true;
                lstBoxFace1.SelectedIndex = -1;
            }

            SelectionModeChanged(new object(), new RoutedEventArgs());
        }

        private void listBoxFace1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstBoxFace1.SelectedIndex >= 0)
            {
                rbtnFace1.IsChecked = true;
                lstBoxFace2.SelectedIndex = -1;
            }

            SelectionModeChanged(new object(), new RoutedEventArgs());
        }

        private void radioBtnFace2_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the radio button selects the face already listed, or leaves nothing
            // selected when the list is empty.
            if (lstBoxFace2.Items.IsEmpty)
            {
                lstBoxFace2.SelectedIndex = -1;
            }
            else
            {
                lstBoxFace2.SelectedIndex = 0;
            }
            // The button is checked before the mode is resent, so SelectionModeChanged reads
            // eSelectFace2.
            rbtnFace2.IsChecked = true;
            SelectionModeChanged(new object(), new RoutedEventArgs());
        }

        void UpdateWeldListBtnStatus()
        {
            // An empty list throws here, because the code below reads the last row; the handlers
            // keep at least one row.
            Int32 last_index = this.lvwWeldList.Items.Count;
            if (last_index == 0)
            {
                throw new Exception("UpdateBtnAddWeldEnableStatus");
            }

            var last_face_pair = this.lvwWeldList.Items[last_index - 1] as TWeldFacePairName;

            //删除按钮状态
            if (last_index == 1 && last_face_pair.Face1_Name == "无" && last_face_pair.Face2_Name == "无")
            {
                // Delete is disabled only for a lone placeholder row with neither face picked; a
                // single row holding only 面1 can still be deleted.
                m_data_binder.BtnDeleteWeldEnable = false;
            }
            else
            {
                m_data_binder.BtnDeleteWeldEnable = true;
            }

            //新增按钮
            if (last_face_pair.IsValid && last_face_pair.Face1_Name != "无" && last_face_pair.Face2_Name != "无")
            {
                // Add is enabled only once the last pair is valid and both of its faces are named,
                // so new rows follow a finished pair.
                m_data_binder.BtnAddWeldEnable = true;
            }
            else
            {
                m_data_binder.BtnAddWeldEnable = false;
            }
        }

        private void btnAddWeld_Click(object sender, RoutedEventArgs e)
        {
            // New rows carry Index 1; UpdateFacePair rewrites it to the row's position when it
            // next reads the pair.
            this.lvwWeldList.Items.Add
                (
                    new TWeldFacePairName
                    {
                        Index = 1,
                        Face1_Name = "无",
                        Face2_Name = "无"
                    }
                );
            // Refreshing here disables add, since the new last row has no faces yet.
            UpdateWeldListBtnStatus();
            // The Proxy appends its own pair, and is then asked whether its data changed before
            // anything is re-read.
            Proxy.SetCmdParam("addLastFacePair");
            this.UpdateFacePairIfNeeded();
        }

        private void btnDeleteWeld_Click(object sender, RoutedEventArgs e)
        {
            Int32 last_index = this.lvwWeldList.Items.Count;
            // Removes the last row; if it was the only one, a fresh placeholder replaces it so the
            // list stays non-empty.
            this.lvwWeldList.Items.RemoveAt(last_index - 1);

            if (last_index == 1)
            {
                this.lvwWeldList.Items.Add
                (
                    new TWeldFacePairName
                    {
                        Index = 1,
                        Face1_Name = "无",
                        Face2_Name = "无"
                    }
                );
            }

            // Button states follow through UpdateFacePair when the Proxy reports a change after
            // the delete.
            Proxy.SetCmdParam("deleteLastFacePair");
            this.UpdateFacePairIfNeeded();
        }

        private void listViewWeldList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rows are for display only, so any selection is cleared at once.
            lvwWeldList.SelectedIndex = -1;
        }

        private void rbtnFace1_Click(object sender, RoutedEventArgs e)
        {
            if (lstBoxFace1.Items.IsEmpty)
            {
                lstBoxFace1.SelectedIndex = -1;
            }
            else
            {
                // Selects the listed first face, if there is one, before checking the button and
                // resending the mode, as radioBtnFace2_Click does for the second face.
                lstBoxFace1.SelectedIndex = 0;
            }
            rbtnFace1.IsChecked = true;
            SelectionModeChanged(new object(), new RoutedEventArgs());
        }

        void UpdateFacePairIfNeeded()
        {
            // Only the exact string "true" triggers a re-read; anything else, including an empty
            // string, skips it.
            String need_update = Proxy.GetCmdData("has_face_pair_change");
            if ("true" == need_update)
            {
                UpdateFacePair();
            }
        }

        public virtual void MousePress(MouseButton mBtn, Int32 x, Int32 y)
        {
            // Non-left clicks return without asking the Proxy.
            if (MouseButton.Left != mBtn)
            {
                return;
            }

            this.UpdateFacePairIfNeeded();
        }
    }
}
