/*
 * Edits the parameters of the model library's current weld model in a scrolling column of group
 * boxes. showFrm loads the model, keeps it as the value to restore on cancel, shows only the
 * parameter groups for its weld type, and starts a 200 ms timer. On each tick, dataChange copies
 * every control back into the model and writes it to Common.modelLibrary when Equals reports a
 * change. Choosing another type replaces the model with library defaults, and the reset button
 * does the same for the current type. Save writes the final model under a generated name, while
 * cancel or a forced exit writes the kept model back. Both stop the timer, clear the two Common
 * callbacks and return to the model-set screen.
 */
using ManageCpp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using valreVo;

namespace EvneTo
{
    public class frmModelEdit : UserControl
    {
        /// <summary>
        /// Model as loaded by loadCurrentModelEditParam; exitFrm hands it back to the library under
        /// oldModelId when the editor is left without saving.
        /// </summary>
        private TModelEdit oldModelEdit;
        /// <summary>
        /// Model being edited: modelEdit2Ui shows it, ui2ModelEdit fills it from the controls, and
        /// type changes or reset replace it with a newly generated default.
        /// </summary>
        private TModelEdit curModelEdit;
        /// <summary>
        /// Value most recently written by the timer, compared in dataChange so unchanged data is
        /// not written again.
        /// </summary>
        private TModelEdit lastModelEdit;
        /// <summary>
        /// Slot the model was loaded from, used by exitFrm when it writes the kept model back.
        /// </summary>
        private int oldModelId;
        private string oldModelName;

        /// <summary>
        /// Library slot that every modifyAModel call from this editor writes to; it also appears in
        /// generated model names.
        /// </summary>
        int curModelId = 0;
        string curModelName = "";

        /// <summary>
        /// Guards cbModelType_SelectedIndexChanged so that selections made by code during loading
        /// do not rebuild the layout a second time.
        /// </summary>
        private bool modelParamsLoaded = false;

        private Label labelMinContrastVal;
        private NumericUpDown numMinContrastVal;
        private Label label2;
        private NumericUpDown numMinAtomPtsCnt;
        private Label label3;
        private NumericUpDown numCutOffVal;
        private Label label4;
        private NumericUpDown numMinFitPercent;
        private Label label5;
        private NumericUpDown numMaxMissingCnt;
        private Label label6;
        private NumericUpDown numMinSlopHeight;
        private Label label7;
        private NumericUpDown numMinSlopWidth;
        private Label label8;
        private NumericUpDown numMaxLineWidth;
        private NumericUpDown numMaxnIntersecAngle;
        private NumericUpDown numMinIntersecAngle;
        private Label label12;
        private NumericUpDown numRightLineMaxAngle;
        private NumericUpDown numRightLineMinAngle;
        private Label label11;
        private NumericUpDown numLeftLineMaxAngle;
        private NumericUpDown numLeftLineMinAngle;
        private Label label10;
        private NumericUpDown numButtMaxAg;
        private NumericUpDown numButtMinAg;
        private Label label1;
        private GroupBox grpSaveAndExit;
        private Button btnReturn;
        private Button btnSave;
        private NumericUpDown numLabMaxAg;
        private NumericUpDown numLabMinAg;
        private Label label9;
        private NumericUpDown nmMaxContinueMissing;
        private NumericUpDown nmJudgePercent;
        private Label label14;
        private Label label13;
        private CheckBox chkNeedDetectGroove;
        private ComboBox cbDetectPos;
        private ComboBox cbModelType;
        private Label label15;
        private Label label16;
        private Button btnResetDefaultParam;

        private GroupBox grpType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // 引入定时器控制更新数据
        Timer tmrDataUpdate = new Timer();

        /// <summary>
        /// Flat list of every nested control, filled by GetAllControls and cleared by initFrm
        /// before the walk.
        /// </summary>
        public List<Control> allcontrols = new List<Control>();//全部控件的方法
        private GroupBox grpCommonParam;
        private GroupBox grpInner;
        private GroupBox grpLab;
        private GroupBox grpButt;
        private GroupBox grpPlane;
        private GroupBox grpGroove;
        private FlowLayoutPanel flpEdit;
        private Label labModelId;
        private NumericUpDown numPlateMaxAg;
        private NumericUpDown numPlateMinAg;
        private Label label17;
        private Label label18;
        private NumericUpDown numPlateMinLen;
        private Label label19;
        private NumericUpDown nudThickness;
        private CheckBox cbxCameraCoordinateDetect;
        private Label label20;
        private NumericUpDown nudThicknessPercent;
        private Label label21;
        private NumericUpDown nudLabMissingCnt;
        private NumericUpDown nudGrooveThickness;
        private Label lblGrooveAngle;
        private NumericUpDown nudGrooveAngle;
        private Label lblGrooveThickness;
        private CheckBox ckbFillDetection;

        public frmModelEdit()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);
            // The timer is wired here but stays off until showFrm, so no tick reads the controls
            // before a model has been loaded.
            tmrDataUpdate.Tick += new System.EventHandler(dataChange);
            tmrDataUpdate.Interval = 200;
            tmrDataUpdate.Enabled = false;
            // initFrm runs after InitializeComponent because it configures controls that the
            // designer code creates.
            initFrm();

            LanguageHelper.LoadLanguage_Control(this, typeof(frmModelEdit));
        }

        /// <summary>
        /// Timer tick, every 200 ms while the editor is shown. It reads every control into
        /// curModelEdit and writes to the library only when Equals says the model differs from
        /// lastModelEdit.
        /// </summary>
        private void dataChange(object sender, System.EventArgs e)
        {
            ui2ModelEdit();
            if (!lastModelEdit.Equals(curModelEdit))
            {
                Common.modelLibrary.modifyAModel(curModelEdit, curModelId);
                // Recording what was written keeps the next tick from writing the same data again.
                lastModelEdit = curModelEdit;
            }
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void initFrm()
        {
            //模板类型
            cbModelType.Items.Add("对接");
            // Item order matters: positions 0 to 13 of these fourteen entries are the indices that
            // changeModelTypeUi selects and cbModelType_SelectedIndexChanged maps back to
            // TWeldType. Adding or reordering an entry means updating both switches.
            cbModelType.Items.Add("搭接");
            cbModelType.Items.Add("内角");
            cbModelType.Items.Add("外角");
            cbModelType.Items.Add("平板");
            cbModelType.Items.Add("卷边内角");
            cbModelType.Items.Add("单V坡口");
            cbModelType.Items.Add("V型坡口");
            cbModelType.Items.Add("单J坡口");
            cbModelType.Items.Add("双J坡口");
            cbModelType.Items.Add("I型坡口");
            cbModelType.Items.Add("T型单V坡口");
            cbModelType.Items.Add("多内角");
            cbModelType.Items.Add("M/W型内角");
            // Marking the wheel event handled stops the spinner from taking it, so turning the
            // wheel over one of these spinners does not change its value.
            numMinContrastVal.MouseWheel += delegate(object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMinAtomPtsCnt.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numCutOffVal.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMinFitPercent.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMaxMissingCnt.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMinSlopHeight.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMinSlopWidth.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMaxLineWidth.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numLeftLineMinAngle.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numLeftLineMaxAngle.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numRightLineMinAngle.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numRightLineMaxAngle.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMinIntersecAngle.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numMaxnIntersecAngle.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            nmMaxContinueMissing.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            nmJudgePercent.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numLabMinAg.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numLabMaxAg.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            nudThickness.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numButtMinAg.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            numButtMaxAg.MouseWheel += delegate (object sender, MouseEventArgs e)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            };

            // The flow panel fills this control and scrolls, since the stacked groups can be
            // taller than the visible area.
            flpEdit.AutoScroll = true;
            flpEdit.Dock = DockStyle.Fill;

            // Cleared before the walk because GetAllControls only appends to the list.
            allcontrols.Clear();
            foreach (Control ct in GetAllControls(this))
            {
                // Every spinner and combo anywhere in the tree gets the same size. Every group box
                // gets a fixed width and loses its caption. This includes the type groups that sit
                // outside flpEdit until changeModelTypeUi moves them in.
                if (ct is NumericUpDown)
                {
                    (ct as NumericUpDown).Width = 85;
                    (ct as NumericUpDown).Height = 20;
                }
                else if (ct is GroupBox)
                {
                    (ct as GroupBox).Width = 200;
                    (ct as GroupBox).Text = "";
                    (ct as GroupBox).Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;//框宽度始终跟随打开模板编辑框宽度
                }
                else if (ct is ComboBox)
                {
                    (ct as ComboBox).Width = 85;
                    (ct as ComboBox).Height = 20;
                }
            }
        }

        /// <summary>
        /// 递归获取所有控件信息
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private Control[] GetAllControls(Control control)
        {
            // Depth-first walk: each child is added before its own children. The recursive calls
            // ignore their return value because they all append to the shared allcontrols list.
            // The outermost call's array therefore holds the whole subtree, without the control
            // passed in.
            foreach (Control ct in control.Controls)
            {
                allcontrols.Add(ct);
                if (ct.Controls != null)
                {
                    GetAllControls(ct);
                }
            }
            return allcontrols.ToArray();
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void showFrm()
        {
            // Loading comes first so the timer's first tick reads controls that already show this
            // model.
            loadCurrentModelEditParam();
            // Hooked with +=, but save and exit set both Common fields to null rather than
            // removing just these handlers.
            Common.closeMelriNexWindow += this.btnReturn_Click;
            Common.forceExitModelEditFrm += this.exitFrm;
            // Enabled and Start set the same state on a WinForms timer; ticking begins here.
            tmrDataUpdate.Enabled = true;
            tmrDataUpdate.Start();
        }

        /// <summary>
        /// Cancel path, run by the return button, by Common.closeMelriNexWindow and by
        /// Common.forceExitModelEditFrm.
        /// </summary>
        private void exitFrm()
        {
            // Control.Invoke runs the body on the thread that owns this control and waits for it
            // to finish, so the forced-exit callback can be raised from another thread.
            this.Invoke(new Action(() => {
                // The timer is stopped before the write so that no later tick can overwrite the
                // model being restored.
                tmrDataUpdate.Stop();
                // Writes back the model captured by loadCurrentModelEditParam, under the id it was
                // loaded from.
                Common.modelLibrary.modifyAModel(oldModelEdit, oldModelId);
                Common.closeMelriNexWindow = null;
                Common.forceExitModelEditFrm = null;
                Common.frmChange(TFrmType.eModelSet);
            }));
        }


        #region 界面响应事件
        /// <summary>
        /// 返回按钮响应方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            exitFrm();
        }

        /// <summary>
        /// 保存按钮响应方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saving is refused while any device from 0 to maxDeviceNum-1 reports tracking
            // enabled. The error is logged and the editor stays open with the timer still running.
            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)
            {
                if (Common.VisionSystem.getTrackingEnable(i))
                {
                    TLogView.log(TLogLevel.eError, "当前正在寻位或者跟踪，无法保存模板参数!");
                    return;
                }
            }
            ui2ModelEdit();
            // The name is built from the texts currently selected in the two combos. For id 3,
            // type 搭接 and position 上, it is 模板3--搭接--上.
            curModelName = "模板" + curModelId.ToString() + "--" + cbModelType.SelectedItem.ToString() + "--" + cbDetectPos.SelectedItem.ToString();
            curModelEdit.modelName = curModelName;
            // Stopping the timer before the final write ensures that no tick writes after it.
            tmrDataUpdate.Stop();
            Common.modelLibrary.modifyAModel(curModelEdit, curModelId);

            Common.closeMelriNexWindow = null;
            Common.forceExitModelEditFrm = null;
            // Cleared so that type-combo changes are ignored until the next load sets the flag
            // again.
            modelParamsLoaded = false;
            Common.frmChange(TFrmType.eModelSet);
        }
        #endregion

        #region 界面初始化相关
        /// <summary>
        /// 载入模板参数
        /// </summary>
        private void loadCurrentModelEditParam()
        {
            // Held false while changeModelTypeUi selects the model's type, so the
            // SelectedIndexChanged this may raise returns at once.
            modelParamsLoaded = false;
            curModelId = Common.modelLibrary.getCurrentModelId();
            curModelEdit = Common.modelLibrary.getCurrentModel();
            curModelName = Common.modelLibrary.getCurrentModelName();

            // Both baselines are taken before any control is read. The timer therefore only writes
            // after a visible edit, and exit has the loaded model to restore.
            lastModelEdit = curModelEdit;

            oldModelId = curModelId;
            oldModelEdit = curModelEdit;
            oldModelName = curModelName;

            // The layout comes first because it fills the position list that modelEdit2Ui selects
            // from. The flag is set back only after the programmatic type selection.
            changeModelTypeUi(curModelEdit.modelType);
            modelParamsLoaded = true;
            modelEdit2Ui();

            labModelId.Text = "模板号: " + Common.modelLibrary.getCurrentModelId().ToString();
        }

        /// <summary>
        /// 载入模板UI
        /// </summary>
        /// <param name="aWeldType"></param>
        private void changeModelTypeUi(TWeldType aWeldType)
        {
            // Rebuilds the column in display order: id label, type group, common parameters, the
            // group for this weld type, and finally the save/exit group. The save/exit group is
            // added after the switch so it always ends the column.
            flpEdit.Controls.Clear();
            flpEdit.Controls.Add(labModelId);
            flpEdit.Controls.Add(grpType);
            flpEdit.Controls.Add(grpCommonParam);
            // The position list restarts with 中 selected. Most types append alternatives after it,
            // so 中 stays their default.
            cbDetectPos.Items.Clear();
            cbDetectPos.Items.Add("中");
            cbDetectPos.SelectedIndex = 0;
            // eOuterConves and ecurlInner add no group, so only the common parameters show. The
            // groove types share grpGroove, and the three inner-corner types share grpInner.
            switch (aWeldType)
            {
                case TWeldType.eButt:
                    flpEdit.Controls.Add(grpButt);
                    // Each index here must match the item order set in initFrm. When this runs
                    // from the combo's own change handler, the index assigned is the one already
                    // selected, so the change event does not fire again.
                    cbModelType.SelectedIndex = 0;

                    cbDetectPos.Items.Add("左");
                    cbDetectPos.Items.Add("右");
                    break;
                case TWeldType.eLab:
                    flpEdit.Controls.Add(grpLab);
                    cbModelType.SelectedIndex = 1;
                    cbDetectPos.Items.Add("上");
                    cbDetectPos.Items.Add("下");
                    cbDetectPos.SelectedIndex = 0;
                    break;
                // Only the type group changes for this case; the position list keeps its single
                // entry 中.
                case TWeldType.eInerConves:
                    flpEdit.Controls.Add(grpInner);
                    cbModelType.SelectedIndex = 2;
                    break;
                case TWeldType.eOuterConves:
                    cbModelType.SelectedIndex = 3;
                    break;
                case TWeldType.ePlane:
                    flpEdit.Controls.Add(grpPlane);
                    cbModelType.SelectedIndex = 4;
                    cbDetectPos.Items.Add("左");
                    cbDetectPos.Items.Add("右");
                    break;
                case TWeldType.ecurlInner:
                    cbModelType.SelectedIndex = 5;
                    break;
                case TWeldType.eSingleV:
                    flpEdit.Controls.Add(grpGroove);
                    cbModelType.SelectedIndex = 6;
                    break;
                case TWeldType.eDoubleV:
                    cbModelType.SelectedIndex = 7;
                    flpEdit.Controls.Add(grpGroove);
                    break;
                case TWeldType.eSingleJ:
                    cbModelType.SelectedIndex = 8;
                    flpEdit.Controls.Add(grpGroove);
                    break;
                case TWeldType.eDoubleJ:
                    cbModelType.SelectedIndex = 9;
                    flpEdit.Controls.Add(grpGroove);
                    break;
                case TWeldType.eWhiteLaser:
                    cbModelType.SelectedIndex = 10;
                    flpEdit.Controls.Add(grpGroove);
                    break;
                case TWeldType.eTGroove:
                    cbModelType.SelectedIndex = 11;
                    flpEdit.Controls.Add(grpGroove);
                    break;
                case TWeldType.eMutilMiterinner:
                    flpEdit.Controls.Add(grpInner);
                    cbModelType.SelectedIndex = 12;
                    break;
                // This type drops 中: the list is cleared and refilled, and 左 becomes the default.
                case TWeldType.eMOrWTypeInerConves:
                    cbModelType.SelectedIndex = 13;
                    cbDetectPos.Items.Clear();
                    cbDetectPos.Items.Add("左");
                    cbDetectPos.Items.Add("右");
                    cbDetectPos.Items.Add("上");
                    cbDetectPos.Items.Add("下");
                    cbDetectPos.SelectedIndex = 0;
                    flpEdit.Controls.Add(grpInner);
                    break;
                // An unlisted type shows only the common parameters and leaves the type combo's
                // selection as it was.
                default:
                    break;
            }
            // The type groups wait on this control, whose right anchor shrinks them with it (to
            // nothing under Mono); in the editor they keep the width initFrm gives them.
            foreach (Control aGroup in flpEdit.Controls) if (aGroup is GroupBox) aGroup.Width = 200;
            // Added last so the buttons follow whichever groups were placed above.
            flpEdit.Controls.Add(grpSaveAndExit);
        }

        /// <summary>
        /// 模板参数界面初始化
        /// </summary>
        private void modelEdit2Ui()
        {
            // Fills every control, including those in groups not currently shown.
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the
            // control's Minimum to Maximum range. A stored value beyond a designer range, for
            // example nmJudgePercent above 1, stops the fill at that line.
            numMinContrastVal.Value = (decimal)(curModelEdit.mMinBoundaryContrastVal);
            numMinAtomPtsCnt.Value = (decimal)(curModelEdit.minAtomPtsCnt);
            numCutOffVal.Value = (decimal)(curModelEdit.mCutOffVal);
            numMinFitPercent.Value = (decimal)(curModelEdit.mMinFitPercent);
            numMaxMissingCnt.Value = (decimal)(curModelEdit.mMaxMissingCnt);
            numMinSlopHeight.Value = (decimal)(curModelEdit.minSlopHeight);
            numMinSlopWidth.Value = (decimal)(curModelEdit.minSlopWidth);
            numMaxLineWidth.Value = (decimal)(curModelEdit.mWeldMaxWidth);

            // Angles are shown with their sign flipped and sorted so the left spinner holds the
            // smaller value. Stored min -30 and max -10 show as 10 and 30. ui2ModelEdit applies
            // the reverse, so the pair round-trips.
            numLeftLineMinAngle.Value = (decimal)Math.Min(-curModelEdit.mInerMinLeftLineAngle, -curModelEdit.mInerMaxLeftLineAngle);
            numLeftLineMaxAngle.Value = (decimal)Math.Max(-curModelEdit.mInerMinLeftLineAngle, -curModelEdit.mInerMaxLeftLineAngle);
            numRightLineMinAngle.Value = (decimal)Math.Min(-curModelEdit.mInerMinRightLineAngle, -curModelEdit.mInerMaxRightLineAngle);
            numRightLineMaxAngle.Value = (decimal)Math.Max(-curModelEdit.mInerMinRightLineAngle, -curModelEdit.mInerMaxRightLineAngle);
            numMinIntersecAngle.Value = (decimal)Math.Min(-curModelEdit.mInerMinIntersecAngle, -curModelEdit.mInerMaxIntersecAngle);
            numMaxnIntersecAngle.Value = (decimal)Math.Max(-curModelEdit.mInerMinIntersecAngle, -curModelEdit.mInerMaxIntersecAngle);

            nmMaxContinueMissing.Value = (decimal)(curModelEdit.mMaxContinueMissingPtsNum);
            nmJudgePercent.Value = (decimal)(curModelEdit.mJudgeMissingPercent);

            chkNeedDetectGroove.Checked = curModelEdit.mInerNeedDetectGroove;

            // Same negate-and-sort display as the inner-corner angles, here for the lap angle
            // pair.
            numLabMinAg.Value = (decimal)Math.Min(-curModelEdit.mLapMinLineAngle, -curModelEdit.mLapMaxLineAngle);
            numLabMaxAg.Value = (decimal)Math.Max(-curModelEdit.mLapMinLineAngle, -curModelEdit.mLapMaxLineAngle);
            cbxCameraCoordinateDetect.Checked = curModelEdit.mIsCameraCoordinateDetect;
            nudThickness.Value = (decimal)curModelEdit.mThickness;
            nudThicknessPercent.Value = (decimal)curModelEdit.mMaxThicknessBiasPercent;
            nudLabMissingCnt.Value = (decimal)curModelEdit.mMaxMissingColsCnt;

            // Butt and plate angle pairs use the same negated, sorted display.
            numButtMinAg.Value = (decimal)Math.Min(-curModelEdit.mButtMinLineAngle, -curModelEdit.mButtMaxLineAngle);
            numButtMaxAg.Value = (decimal)Math.Max(-curModelEdit.mButtMinLineAngle, -curModelEdit.mButtMaxLineAngle);

            numPlateMinAg.Value = (decimal)Math.Min(-curModelEdit.mPlateMinLineAngle, -curModelEdit.mPlateMaxLineAngle);
            numPlateMaxAg.Value = (decimal)Math.Max(-curModelEdit.mPlateMinLineAngle, -curModelEdit.mPlateMaxLineAngle);
            numPlateMinLen.Value = (decimal)curModelEdit.mMinPlateLineLen;

            nudGrooveAngle.Value = (decimal)curModelEdit.mGrooveAngle;
            nudGrooveThickness.Value = (decimal)curModelEdit.mGrooveThickness;

            ckbFillDetection.Checked = curModelEdit.mFillDetection;

            // Selects the position by its text. The list already holds the entries for the current
            // type because changeModelTypeUi ran first.
            cbDetectPos.SelectedItem = weldPosType2Ui(curModelEdit.modelPos);
        }

        /// <summary>
        /// 参数上载至模板
        /// </summary>
        private void ui2ModelEdit()
        {
            // Called by every timer tick and by save, so every field is overwritten from its
            // control on each call, whether it changed or not.
            curModelEdit.mMinBoundaryContrastVal = (double)(numMinContrastVal.Value);
            curModelEdit.minAtomPtsCnt = (int)(numMinAtomPtsCnt.Value);
            curModelEdit.mCutOffVal = (double)(numCutOffVal.Value);
            curModelEdit.mMinFitPercent = (double)(numMinFitPercent.Value);
            curModelEdit.mMaxMissingCnt = (double)(numMaxMissingCnt.Value);
            curModelEdit.minSlopHeight = (double)(numMinSlopHeight.Value);
            curModelEdit.minSlopWidth = (double)(numMinSlopWidth.Value);
            curModelEdit.mWeldMaxWidth = (double)(numMaxLineWidth.Value);

            // Negates and re-sorts each pair: spinners 10 and 30 become -10 and -30, so min gets
            // -30 and max gets -10. Because of Min and Max, a pair entered in the wrong order
            // still stores a valid range.
            curModelEdit.mInerMinLeftLineAngle = Math.Min(-(double)(numLeftLineMinAngle.Value), -(double)(numLeftLineMaxAngle.Value));
            curModelEdit.mInerMaxLeftLineAngle = Math.Max(-(double)(numLeftLineMinAngle.Value), -(double)(numLeftLineMaxAngle.Value));
            curModelEdit.mInerMinRightLineAngle = Math.Min(-(double)(numRightLineMinAngle.Value), -(double)(numRightLineMaxAngle.Value));
            curModelEdit.mInerMaxRightLineAngle = Math.Max(-(double)(numRightLineMinAngle.Value), -(double)(numRightLineMaxAngle.Value));
            curModelEdit.mInerMinIntersecAngle = Math.Min(-(double)(numMinIntersecAngle.Value), -(double)(numMaxnIntersecAngle.Value));
            curModelEdit.mInerMaxIntersecAngle = Math.Max(-(double)(numMinIntersecAngle.Value), -(double)(numMaxnIntersecAngle.Value));
            curModelEdit.mMaxContinueMissingPtsNum = (int)(nmMaxContinueMissing.Value);
            curModelEdit.mJudgeMissingPercent = (double)(nmJudgePercent.Value);

            curModelEdit.mInerNeedDetectGroove = chkNeedDetectGroove.Checked;

            // Lap, butt and plate angle pairs below follow the same negate-and-sort rule.
            curModelEdit.mLapMinLineAngle = Math.Min(-(double)(numLabMinAg.Value), -(double)(numLabMaxAg.Value));
            curModelEdit.mLapMaxLineAngle = Math.Max(-(double)(numLabMinAg.Value), -(double)(numLabMaxAg.Value));
            curModelEdit.mIsCameraCoordinateDetect = cbxCameraCoordinateDetect.Checked;
            curModelEdit.mThickness = (double)(nudThickness.Value);
            curModelEdit.mMaxThicknessBiasPercent = (double)(nudThicknessPercent.Value);
            curModelEdit.mMaxMissingColsCnt = (int)(nudLabMissingCnt.Value);

            curModelEdit.mButtMinLineAngle = Math.Min(-(double)(numButtMinAg.Value), -(double)(numButtMaxAg.Value));
            curModelEdit.mButtMaxLineAngle = Math.Max(-(double)(numButtMinAg.Value), -(double)(numButtMaxAg.Value));

            curModelEdit.mPlateMinLineAngle = Math.Min(-(double)(numPlateMinAg.Value), -(double)(numPlateMaxAg.Value));
            curModelEdit.mPlateMaxLineAngle = Math.Max(-(double)(numPlateMinAg.Value), -(double)(numPlateMaxAg.Value));
            curModelEdit.mMinPlateLineLen = (double)(numPlateMinLen.Value);

            curModelEdit.mGrooveAngle = (double)(nudGrooveAngle.Value);
            curModelEdit.mGrooveThickness = (double)(nudGrooveThickness.Value);
            curModelEdit.mFillDetection = ckbFillDetection.Checked;

            // Position comes from the combo text through ui2WeldPosType.
            curModelEdit.modelPos = ui2WeldPosType();
        }
        #endregion

        #region 界面响应Uis
        /// <summary>
        /// 恢复模板默认参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnResetDefaultParam_Click(object sender, EventArgs e)
        {
            // Rebuilding the layout first resets the position combo to the type's default (中, or 左
            // for M/W inner corners). The defaults are therefore generated for that position, not
            // the one chosen before.
            changeModelTypeUi(curModelEdit.modelType);
            TWeldPosType aWeldPosType = ui2WeldPosType();
            curModelName = string.Format("模板{0}--{1}--{2}", curModelId, cbModelType.SelectedItem, cbDetectPos.SelectedItem);
            // Replaces the model with library defaults for the same type and writes it at once,
            // without waiting for the timer.
            curModelEdit = Common.modelLibrary.generateNewModelEdit(curModelEdit.modelType, aWeldPosType);
            curModelEdit.modelName = curModelName;
            Common.modelLibrary.modifyAModel(curModelEdit, curModelId);
            // Shows the new defaults in every control.
            modelEdit2Ui();
        }

        /// <summary>
        /// ui界面上的位置转换：开发需要时，请和开发确定好
        /// </summary>
        /// <returns></returns>
        private TWeldPosType ui2WeldPosType()
        {
            // Maps the selected text to a position. Any text not listed falls back to center.
            switch (cbDetectPos.SelectedItem.ToString())
            {
                case "中":
                    return TWeldPosType.ePosCenter;
                case "左":
                    return TWeldPosType.ePosLeft;
                case "右":
                    return TWeldPosType.ePosRight;
                case "上":
                    return TWeldPosType.ePosUp;
                case "下":
                    return TWeldPosType.ePosDown;
                default:
                    return TWeldPosType.ePosCenter;
            }
        }

        /// <summary>
        /// Inverse of ui2WeldPosType; positions not listed show as 中. That entry is absent from the
        /// list for M/W inner corners.
        /// </summary>
        private string weldPosType2Ui(TWeldPosType aWeldPosType)
        {
            switch (aWeldPosType)
            {
                case TWeldPosType.ePosCenter:
                    return "中";
                case TWeldPosType.ePosLeft:
                    return "左";
                case TWeldPosType.ePosRight:
                    return "右";
                case TWeldPosType.ePosUp:
                    return "上";
                case TWeldPosType.ePosDown:
                    return "下";
                default:
                    return "中";
            }
        }

        /// <summary>
        /// Reacts to a type chosen in the combo once a model has loaded.
        /// </summary>
        private void cbModelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!modelParamsLoaded)
                return;

            // The index-to-type table mirrors initFrm's item order; an index outside 0 to 13 falls
            // back to eButt.
            TWeldType curType = TWeldType.eButt;
            switch (cbModelType.SelectedIndex)
            {
                case 0:
                    curType = TWeldType.eButt;
                    break;
                case 1:
                    curType = TWeldType.eLab;
                    break;
                case 2:
                    curType = TWeldType.eInerConves;
                    break;
                case 3:
                    curType = TWeldType.eOuterConves;
                    break;
                case 4:
                    curType = TWeldType.ePlane;
                    break;
                case 5:
                    curType = TWeldType.ecurlInner;
                    break;
                case 6:
                    curType = TWeldType.eSingleV;
                    break;
                case 7:
                    curType = TWeldType.eDoubleV;
                    break;
                case 8:
                    curType = TWeldType.eSingleJ;
                    break;
                case 9:
                    curType = TWeldType.eDoubleJ;
                    break;
                case 10:
                    curType = TWeldType.eWhiteLaser;
                    break;
                case 11:
                    curType = TWeldType.eTGroove;
                    break;
                case 12:
                    curType = TWeldType.eMutilMiterinner;
                    break;
                case 13:
                    curType = TWeldType.eMOrWTypeInerConves;
                    break;
                default:
                    break;
            }
            // The layout is rebuilt before the comparison, so the position combo resets to the
            // type's default even when the type does not change.
            changeModelTypeUi(curType);
            // Re-selecting the model's own type keeps its parameters. Any other type discards them
            // for library defaults built with the position the rebuild selected.
            if (curType == curModelEdit.modelType)
            {
                return;
            }
            else
            {
                TWeldPosType curPosType = ui2WeldPosType();
                curModelName = "模板" + curModelId.ToString() + "--" + cbModelType.SelectedItem.ToString() + "--" + cbDetectPos.SelectedItem.ToString();
                curModelEdit = Common.modelLibrary.generateNewModelEdit(curType, curPosType);
                curModelEdit.modelName = curModelName;
                // The new model is written to the library at once, like the reset button does.
                Common.modelLibrary.modifyAModel(curModelEdit, curModelId);
                modelEdit2Ui();
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base control is released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMinContrastVal = new System.Windows.Forms.Label();
            this.numMinContrastVal = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numMinAtomPtsCnt = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numCutOffVal = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numMinFitPercent = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numMaxMissingCnt = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numMinSlopHeight = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numMinSlopWidth = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numMaxLineWidth = new System.Windows.Forms.NumericUpDown();
            this.chkNeedDetectGroove = new System.Windows.Forms.CheckBox();
            this.nmMaxContinueMissing = new System.Windows.Forms.NumericUpDown();
            this.nmJudgePercent = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.numMaxnIntersecAngle = new System.Windows.Forms.NumericUpDown();
            this.numMinIntersecAngle = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.numRightLineMaxAngle = new System.Windows.Forms.NumericUpDown();
            this.numRightLineMinAngle = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numLeftLineMaxAngle = new System.Windows.Forms.NumericUpDown();
            this.numLeftLineMinAngle = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numLabMaxAg = new System.Windows.Forms.NumericUpDown();
            this.numLabMinAg = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.numButtMaxAg = new System.Windows.Forms.NumericUpDown();
            this.numButtMinAg = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.grpSaveAndExit = new System.Windows.Forms.GroupBox();
            this.btnResetDefaultParam = new System.Windows.Forms.Button();
            this.btnReturn = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.cbDetectPos = new System.Windows.Forms.ComboBox();
            this.cbModelType = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.grpType = new System.Windows.Forms.GroupBox();
            this.grpCommonParam = new System.Windows.Forms.GroupBox();
            this.cbxCameraCoordinateDetect = new System.Windows.Forms.CheckBox();
            this.grpInner = new System.Windows.Forms.GroupBox();
            this.grpLab = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.nudLabMissingCnt = new System.Windows.Forms.NumericUpDown();
            this.nudThicknessPercent = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.nudThickness = new System.Windows.Forms.NumericUpDown();
            this.grpButt = new System.Windows.Forms.GroupBox();
            this.grpPlane = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.numPlateMinLen = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.numPlateMaxAg = new System.Windows.Forms.NumericUpDown();
            this.numPlateMinAg = new System.Windows.Forms.NumericUpDown();
            this.grpGroove = new System.Windows.Forms.GroupBox();
            this.nudGrooveThickness = new System.Windows.Forms.NumericUpDown();
            this.lblGrooveAngle = new System.Windows.Forms.Label();
            this.nudGrooveAngle = new System.Windows.Forms.NumericUpDown();
            this.lblGrooveThickness = new System.Windows.Forms.Label();
            this.flpEdit = new System.Windows.Forms.FlowLayoutPanel();
            this.labModelId = new System.Windows.Forms.Label();
            this.ckbFillDetection = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numMinContrastVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinAtomPtsCnt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutOffVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinFitPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMissingCnt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSlopHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSlopWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmMaxContinueMissing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmJudgePercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxnIntersecAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinIntersecAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRightLineMaxAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRightLineMinAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeftLineMaxAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeftLineMinAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLabMaxAg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLabMinAg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numButtMaxAg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numButtMinAg)).BeginInit();
            this.grpSaveAndExit.SuspendLayout();
            this.grpType.SuspendLayout();
            this.grpCommonParam.SuspendLayout();
            this.grpInner.SuspendLayout();
            this.grpLab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLabMissingCnt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThicknessPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThickness)).BeginInit();
            this.grpButt.SuspendLayout();
            this.grpPlane.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPlateMinLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPlateMaxAg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPlateMinAg)).BeginInit();
            this.grpGroove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrooveThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrooveAngle)).BeginInit();
            this.flpEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMinContrastVal
            // 
            this.labelMinContrastVal.Location = new System.Drawing.Point(11, 29);
            this.labelMinContrastVal.Margin = new System.Windows.Forms.Padding(8, 13, 3, 0);
            this.labelMinContrastVal.Name = "labelMinContrastVal";
            this.labelMinContrastVal.Size = new System.Drawing.Size(77, 16);
            this.labelMinContrastVal.TabIndex = 34;
            this.labelMinContrastVal.Text = "最小对比度";
            // 
            // numMinContrastVal
            // 
            this.numMinContrastVal.DecimalPlaces = 1;
            this.numMinContrastVal.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMinContrastVal.Location = new System.Drawing.Point(94, 24);
            this.numMinContrastVal.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.numMinContrastVal.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numMinContrastVal.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinContrastVal.Name = "numMinContrastVal";
            this.numMinContrastVal.Size = new System.Drawing.Size(94, 21);
            this.numMinContrastVal.TabIndex = 33;
            this.numMinContrastVal.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 56);
            this.label2.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 16);
            this.label2.TabIndex = 35;
            this.label2.Text = "最小线长";
            // 
            // numMinAtomPtsCnt
            // 
            this.numMinAtomPtsCnt.Location = new System.Drawing.Point(94, 51);
            this.numMinAtomPtsCnt.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numMinAtomPtsCnt.Name = "numMinAtomPtsCnt";
            this.numMinAtomPtsCnt.Size = new System.Drawing.Size(94, 21);
            this.numMinAtomPtsCnt.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 83);
            this.label3.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 16);
            this.label3.TabIndex = 36;
            this.label3.Text = "截断值";
            // 
            // numCutOffVal
            // 
            this.numCutOffVal.DecimalPlaces = 1;
            this.numCutOffVal.Location = new System.Drawing.Point(94, 78);
            this.numCutOffVal.Name = "numCutOffVal";
            this.numCutOffVal.Size = new System.Drawing.Size(94, 21);
            this.numCutOffVal.TabIndex = 31;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(11, 110);
            this.label4.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 16);
            this.label4.TabIndex = 37;
            this.label4.Text = "拟合比例";
            // 
            // numMinFitPercent
            // 
            this.numMinFitPercent.DecimalPlaces = 1;
            this.numMinFitPercent.Location = new System.Drawing.Point(94, 105);
            this.numMinFitPercent.Name = "numMinFitPercent";
            this.numMinFitPercent.Size = new System.Drawing.Size(94, 21);
            this.numMinFitPercent.TabIndex = 30;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(11, 137);
            this.label5.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 16);
            this.label5.TabIndex = 38;
            this.label5.Text = "最大缺失点数";
            // 
            // numMaxMissingCnt
            // 
            this.numMaxMissingCnt.Location = new System.Drawing.Point(94, 132);
            this.numMaxMissingCnt.Name = "numMaxMissingCnt";
            this.numMaxMissingCnt.Size = new System.Drawing.Size(94, 21);
            this.numMaxMissingCnt.TabIndex = 29;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(11, 164);
            this.label6.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 16);
            this.label6.TabIndex = 39;
            this.label6.Text = "最小阶高";
            // 
            // numMinSlopHeight
            // 
            this.numMinSlopHeight.DecimalPlaces = 1;
            this.numMinSlopHeight.Location = new System.Drawing.Point(94, 159);
            this.numMinSlopHeight.Name = "numMinSlopHeight";
            this.numMinSlopHeight.Size = new System.Drawing.Size(94, 21);
            this.numMinSlopHeight.TabIndex = 28;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(11, 191);
            this.label7.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 16);
            this.label7.TabIndex = 40;
            this.label7.Text = "最小阶宽";
            // 
            // numMinSlopWidth
            // 
            this.numMinSlopWidth.DecimalPlaces = 1;
            this.numMinSlopWidth.Location = new System.Drawing.Point(94, 186);
            this.numMinSlopWidth.Name = "numMinSlopWidth";
            this.numMinSlopWidth.Size = new System.Drawing.Size(94, 21);
            this.numMinSlopWidth.TabIndex = 26;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(11, 218);
            this.label8.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 16);
            this.label8.TabIndex = 41;
            this.label8.Text = "最大线宽";
            // 
            // numMaxLineWidth
            // 
            this.numMaxLineWidth.DecimalPlaces = 1;
            this.numMaxLineWidth.Location = new System.Drawing.Point(94, 213);
            this.numMaxLineWidth.Name = "numMaxLineWidth";
            this.numMaxLineWidth.Size = new System.Drawing.Size(94, 21);
            this.numMaxLineWidth.TabIndex = 27;
            // 
            // chkNeedDetectGroove
            // 
            this.chkNeedDetectGroove.AutoSize = true;
            this.chkNeedDetectGroove.Location = new System.Drawing.Point(99, 210);
            this.chkNeedDetectGroove.Name = "chkNeedDetectGroove";
            this.chkNeedDetectGroove.Size = new System.Drawing.Size(84, 16);
            this.chkNeedDetectGroove.TabIndex = 56;
            this.chkNeedDetectGroove.Text = "缺口需识别";
            this.chkNeedDetectGroove.UseVisualStyleBackColor = true;
            // 
            // nmMaxContinueMissing
            // 
            this.nmMaxContinueMissing.Location = new System.Drawing.Point(99, 154);
            this.nmMaxContinueMissing.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmMaxContinueMissing.Name = "nmMaxContinueMissing";
            this.nmMaxContinueMissing.Size = new System.Drawing.Size(83, 21);
            this.nmMaxContinueMissing.TabIndex = 30;
            this.nmMaxContinueMissing.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nmJudgePercent
            // 
            this.nmJudgePercent.DecimalPlaces = 1;
            this.nmJudgePercent.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nmJudgePercent.Location = new System.Drawing.Point(99, 183);
            this.nmJudgePercent.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmJudgePercent.Name = "nmJudgePercent";
            this.nmJudgePercent.Size = new System.Drawing.Size(83, 21);
            this.nmJudgePercent.TabIndex = 51;
            this.nmJudgePercent.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(11, 185);
            this.label14.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 55;
            this.label14.Text = "判断范围";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(11, 156);
            this.label13.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 12);
            this.label13.TabIndex = 54;
            this.label13.Text = "连续点最大缺失";
            // 
            // numMaxnIntersecAngle
            // 
            this.numMaxnIntersecAngle.DecimalPlaces = 1;
            this.numMaxnIntersecAngle.Location = new System.Drawing.Point(102, 122);
            this.numMaxnIntersecAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numMaxnIntersecAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numMaxnIntersecAngle.Name = "numMaxnIntersecAngle";
            this.numMaxnIntersecAngle.Size = new System.Drawing.Size(80, 21);
            this.numMaxnIntersecAngle.TabIndex = 53;
            // 
            // numMinIntersecAngle
            // 
            this.numMinIntersecAngle.DecimalPlaces = 1;
            this.numMinIntersecAngle.Location = new System.Drawing.Point(13, 122);
            this.numMinIntersecAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numMinIntersecAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numMinIntersecAngle.Name = "numMinIntersecAngle";
            this.numMinIntersecAngle.Size = new System.Drawing.Size(83, 21);
            this.numMinIntersecAngle.TabIndex = 52;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 107);
            this.label12.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 51;
            this.label12.Text = "夹角范围";
            // 
            // numRightLineMaxAngle
            // 
            this.numRightLineMaxAngle.DecimalPlaces = 1;
            this.numRightLineMaxAngle.Location = new System.Drawing.Point(102, 84);
            this.numRightLineMaxAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numRightLineMaxAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numRightLineMaxAngle.Name = "numRightLineMaxAngle";
            this.numRightLineMaxAngle.Size = new System.Drawing.Size(80, 21);
            this.numRightLineMaxAngle.TabIndex = 50;
            // 
            // numRightLineMinAngle
            // 
            this.numRightLineMinAngle.DecimalPlaces = 1;
            this.numRightLineMinAngle.Location = new System.Drawing.Point(13, 84);
            this.numRightLineMinAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numRightLineMinAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numRightLineMinAngle.Name = "numRightLineMinAngle";
            this.numRightLineMinAngle.Size = new System.Drawing.Size(83, 21);
            this.numRightLineMinAngle.TabIndex = 49;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 69);
            this.label11.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 48;
            this.label11.Text = "右直线角度";
            // 
            // numLeftLineMaxAngle
            // 
            this.numLeftLineMaxAngle.DecimalPlaces = 1;
            this.numLeftLineMaxAngle.Location = new System.Drawing.Point(102, 46);
            this.numLeftLineMaxAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numLeftLineMaxAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numLeftLineMaxAngle.Name = "numLeftLineMaxAngle";
            this.numLeftLineMaxAngle.Size = new System.Drawing.Size(80, 21);
            this.numLeftLineMaxAngle.TabIndex = 47;
            // 
            // numLeftLineMinAngle
            // 
            this.numLeftLineMinAngle.DecimalPlaces = 1;
            this.numLeftLineMinAngle.Location = new System.Drawing.Point(13, 46);
            this.numLeftLineMinAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numLeftLineMinAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numLeftLineMinAngle.Name = "numLeftLineMinAngle";
            this.numLeftLineMinAngle.Size = new System.Drawing.Size(83, 21);
            this.numLeftLineMinAngle.TabIndex = 46;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 31);
            this.label10.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 45;
            this.label10.Text = "左直线角度";
            // 
            // numLabMaxAg
            // 
            this.numLabMaxAg.DecimalPlaces = 1;
            this.numLabMaxAg.Location = new System.Drawing.Point(95, 37);
            this.numLabMaxAg.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numLabMaxAg.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numLabMaxAg.Name = "numLabMaxAg";
            this.numLabMaxAg.Size = new System.Drawing.Size(83, 21);
            this.numLabMaxAg.TabIndex = 47;
            // 
            // numLabMinAg
            // 
            this.numLabMinAg.DecimalPlaces = 1;
            this.numLabMinAg.Location = new System.Drawing.Point(6, 37);
            this.numLabMinAg.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numLabMinAg.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numLabMinAg.Name = "numLabMinAg";
            this.numLabMinAg.Size = new System.Drawing.Size(83, 21);
            this.numLabMinAg.TabIndex = 46;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 18);
            this.label9.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 45;
            this.label9.Text = "角度(°)";
            // 
            // numButtMaxAg
            // 
            this.numButtMaxAg.DecimalPlaces = 1;
            this.numButtMaxAg.Location = new System.Drawing.Point(95, 29);
            this.numButtMaxAg.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numButtMaxAg.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numButtMaxAg.Name = "numButtMaxAg";
            this.numButtMaxAg.Size = new System.Drawing.Size(83, 21);
            this.numButtMaxAg.TabIndex = 44;
            // 
            // numButtMinAg
            // 
            this.numButtMinAg.DecimalPlaces = 1;
            this.numButtMinAg.Location = new System.Drawing.Point(6, 29);
            this.numButtMinAg.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numButtMinAg.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numButtMinAg.Name = "numButtMinAg";
            this.numButtMinAg.Size = new System.Drawing.Size(83, 21);
            this.numButtMinAg.TabIndex = 43;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 14);
            this.label1.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "角度";
            // 
            // grpSaveAndExit
            // 
            this.grpSaveAndExit.Controls.Add(this.btnResetDefaultParam);
            this.grpSaveAndExit.Controls.Add(this.btnReturn);
            this.grpSaveAndExit.Controls.Add(this.btnSave);
            this.grpSaveAndExit.Location = new System.Drawing.Point(3, 598);
            this.grpSaveAndExit.Name = "grpSaveAndExit";
            this.grpSaveAndExit.Size = new System.Drawing.Size(188, 75);
            this.grpSaveAndExit.TabIndex = 23;
            this.grpSaveAndExit.TabStop = false;
            // 
            // btnResetDefaultParam
            // 
            this.btnResetDefaultParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetDefaultParam.Location = new System.Drawing.Point(9, 17);
            this.btnResetDefaultParam.Name = "btnResetDefaultParam";
            this.btnResetDefaultParam.Size = new System.Drawing.Size(173, 23);
            this.btnResetDefaultParam.TabIndex = 24;
            this.btnResetDefaultParam.Text = "恢复默认参数";
            this.btnResetDefaultParam.UseVisualStyleBackColor = true;
            this.btnResetDefaultParam.Click += new System.EventHandler(this.btnResetDefaultParam_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReturn.Location = new System.Drawing.Point(99, 46);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(83, 23);
            this.btnReturn.TabIndex = 0;
            this.btnReturn.Text = "取消";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(9, 46);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(69, 23);
            this.btnSave.TabIndex = 23;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbDetectPos
            // 
            this.cbDetectPos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.cbDetectPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDetectPos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbDetectPos.ForeColor = System.Drawing.SystemColors.Window;
            this.cbDetectPos.FormattingEnabled = true;
            this.cbDetectPos.Location = new System.Drawing.Point(90, 41);
            this.cbDetectPos.Name = "cbDetectPos";
            this.cbDetectPos.Size = new System.Drawing.Size(93, 20);
            this.cbDetectPos.TabIndex = 26;
            // 
            // cbModelType
            // 
            this.cbModelType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.cbModelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModelType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbModelType.ForeColor = System.Drawing.SystemColors.Window;
            this.cbModelType.FormattingEnabled = true;
            this.cbModelType.Location = new System.Drawing.Point(90, 15);
            this.cbModelType.Name = "cbModelType";
            this.cbModelType.Size = new System.Drawing.Size(93, 20);
            this.cbModelType.TabIndex = 25;
            this.cbModelType.SelectedIndexChanged += new System.EventHandler(this.cbModelType_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 43);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 24;
            this.label15.Text = "识别方位";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 23;
            this.label16.Text = "模板类型";
            // 
            // grpType
            // 
            this.grpType.Controls.Add(this.cbDetectPos);
            this.grpType.Controls.Add(this.label15);
            this.grpType.Controls.Add(this.label16);
            this.grpType.Controls.Add(this.cbModelType);
            this.grpType.Location = new System.Drawing.Point(3, 15);
            this.grpType.Name = "grpType";
            this.grpType.Size = new System.Drawing.Size(199, 73);
            this.grpType.TabIndex = 42;
            this.grpType.TabStop = false;
            // 
            // grpCommonParam
            // 
            this.grpCommonParam.Controls.Add(this.label8);
            this.grpCommonParam.Controls.Add(this.label7);
            this.grpCommonParam.Controls.Add(this.cbxCameraCoordinateDetect);
            this.grpCommonParam.Controls.Add(this.labelMinContrastVal);
            this.grpCommonParam.Controls.Add(this.numMinSlopHeight);
            this.grpCommonParam.Controls.Add(this.numMinContrastVal);
            this.grpCommonParam.Controls.Add(this.numMinSlopWidth);
            this.grpCommonParam.Controls.Add(this.label2);
            this.grpCommonParam.Controls.Add(this.label6);
            this.grpCommonParam.Controls.Add(this.numMinAtomPtsCnt);
            this.grpCommonParam.Controls.Add(this.numMaxMissingCnt);
            this.grpCommonParam.Controls.Add(this.label3);
            this.grpCommonParam.Controls.Add(this.numMaxLineWidth);
            this.grpCommonParam.Controls.Add(this.numCutOffVal);
            this.grpCommonParam.Controls.Add(this.label5);
            this.grpCommonParam.Controls.Add(this.label4);
            this.grpCommonParam.Controls.Add(this.numMinFitPercent);
            this.grpCommonParam.Location = new System.Drawing.Point(3, 94);
            this.grpCommonParam.Name = "grpCommonParam";
            this.grpCommonParam.Size = new System.Drawing.Size(199, 258);
            this.grpCommonParam.TabIndex = 43;
            this.grpCommonParam.TabStop = false;
            // 
            // cbxCameraCoordinateDetect
            // 
            this.cbxCameraCoordinateDetect.AutoSize = true;
            this.cbxCameraCoordinateDetect.Location = new System.Drawing.Point(13, 240);
            this.cbxCameraCoordinateDetect.Name = "cbxCameraCoordinateDetect";
            this.cbxCameraCoordinateDetect.Size = new System.Drawing.Size(156, 16);
            this.cbxCameraCoordinateDetect.TabIndex = 48;
            this.cbxCameraCoordinateDetect.Text = "是否在相机坐标系下识别";
            this.cbxCameraCoordinateDetect.UseVisualStyleBackColor = true;
            // 
            // grpInner
            // 
            this.grpInner.Controls.Add(this.label11);
            this.grpInner.Controls.Add(this.chkNeedDetectGroove);
            this.grpInner.Controls.Add(this.label10);
            this.grpInner.Controls.Add(this.nmMaxContinueMissing);
            this.grpInner.Controls.Add(this.numLeftLineMinAngle);
            this.grpInner.Controls.Add(this.nmJudgePercent);
            this.grpInner.Controls.Add(this.numLeftLineMaxAngle);
            this.grpInner.Controls.Add(this.label14);
            this.grpInner.Controls.Add(this.numRightLineMinAngle);
            this.grpInner.Controls.Add(this.label13);
            this.grpInner.Controls.Add(this.numRightLineMaxAngle);
            this.grpInner.Controls.Add(this.numMaxnIntersecAngle);
            this.grpInner.Controls.Add(this.label12);
            this.grpInner.Controls.Add(this.numMinIntersecAngle);
            this.grpInner.Location = new System.Drawing.Point(3, 358);
            this.grpInner.Name = "grpInner";
            this.grpInner.Size = new System.Drawing.Size(199, 234);
            this.grpInner.TabIndex = 44;
            this.grpInner.TabStop = false;
            this.grpInner.Text = "内角";
            // 
            // grpLab
            // 
            this.grpLab.Controls.Add(this.label21);
            this.grpLab.Controls.Add(this.nudLabMissingCnt);
            this.grpLab.Controls.Add(this.nudThicknessPercent);
            this.grpLab.Controls.Add(this.label20);
            this.grpLab.Controls.Add(this.label19);
            this.grpLab.Controls.Add(this.nudThickness);
            this.grpLab.Controls.Add(this.numLabMaxAg);
            this.grpLab.Controls.Add(this.numLabMinAg);
            this.grpLab.Controls.Add(this.label9);
            this.grpLab.Location = new System.Drawing.Point(241, 13);
            this.grpLab.Name = "grpLab";
            this.grpLab.Size = new System.Drawing.Size(200, 179);
            this.grpLab.TabIndex = 45;
            this.grpLab.TabStop = false;
            this.grpLab.Text = "搭接";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(4, 130);
            this.label21.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(101, 12);
            this.label21.TabIndex = 53;
            this.label21.Text = "最大亮纹缺失列数";
            // 
            // nudLabMissingCnt
            // 
            this.nudLabMissingCnt.Location = new System.Drawing.Point(6, 152);
            this.nudLabMissingCnt.Name = "nudLabMissingCnt";
            this.nudLabMissingCnt.Size = new System.Drawing.Size(83, 21);
            this.nudLabMissingCnt.TabIndex = 52;
            this.nudLabMissingCnt.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // nudThicknessPercent
            // 
            this.nudThicknessPercent.DecimalPlaces = 2;
            this.nudThicknessPercent.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudThicknessPercent.Location = new System.Drawing.Point(95, 95);
            this.nudThicknessPercent.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            131072});
            this.nudThicknessPercent.Name = "nudThicknessPercent";
            this.nudThicknessPercent.Size = new System.Drawing.Size(83, 21);
            this.nudThicknessPercent.TabIndex = 50;
            this.nudThicknessPercent.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(101, 73);
            this.label20.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 12);
            this.label20.TabIndex = 51;
            this.label20.Text = "板厚冗余比例";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(4, 73);
            this.label19.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(77, 12);
            this.label19.TabIndex = 50;
            this.label19.Text = "搭接板厚(mm)";
            // 
            // nudThickness
            // 
            this.nudThickness.Location = new System.Drawing.Point(6, 95);
            this.nudThickness.Name = "nudThickness";
            this.nudThickness.Size = new System.Drawing.Size(83, 21);
            this.nudThickness.TabIndex = 49;
            // 
            // grpButt
            // 
            this.grpButt.Controls.Add(this.numButtMaxAg);
            this.grpButt.Controls.Add(this.numButtMinAg);
            this.grpButt.Controls.Add(this.label1);
            this.grpButt.Location = new System.Drawing.Point(241, 348);
            this.grpButt.Name = "grpButt";
            this.grpButt.Size = new System.Drawing.Size(200, 60);
            this.grpButt.TabIndex = 46;
            this.grpButt.TabStop = false;
            this.grpButt.Text = "对接";
            // 
            // grpPlane
            // 
            this.grpPlane.Controls.Add(this.label18);
            this.grpPlane.Controls.Add(this.numPlateMinLen);
            this.grpPlane.Controls.Add(this.label17);
            this.grpPlane.Controls.Add(this.numPlateMaxAg);
            this.grpPlane.Controls.Add(this.numPlateMinAg);
            this.grpPlane.Location = new System.Drawing.Point(241, 417);
            this.grpPlane.Name = "grpPlane";
            this.grpPlane.Size = new System.Drawing.Size(200, 106);
            this.grpPlane.TabIndex = 47;
            this.grpPlane.TabStop = false;
            this.grpPlane.Text = "平板";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(4, 17);
            this.label18.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 49;
            this.label18.Text = "最短长度";
            // 
            // numPlateMinLen
            // 
            this.numPlateMinLen.DecimalPlaces = 1;
            this.numPlateMinLen.Location = new System.Drawing.Point(6, 38);
            this.numPlateMinLen.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPlateMinLen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPlateMinLen.Name = "numPlateMinLen";
            this.numPlateMinLen.Size = new System.Drawing.Size(83, 21);
            this.numPlateMinLen.TabIndex = 48;
            this.numPlateMinLen.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(4, 61);
            this.label17.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(29, 12);
            this.label17.TabIndex = 47;
            this.label17.Text = "角度";
            // 
            // numPlateMaxAg
            // 
            this.numPlateMaxAg.DecimalPlaces = 1;
            this.numPlateMaxAg.Location = new System.Drawing.Point(95, 79);
            this.numPlateMaxAg.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numPlateMaxAg.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numPlateMaxAg.Name = "numPlateMaxAg";
            this.numPlateMaxAg.Size = new System.Drawing.Size(83, 21);
            this.numPlateMaxAg.TabIndex = 46;
            // 
            // numPlateMinAg
            // 
            this.numPlateMinAg.DecimalPlaces = 1;
            this.numPlateMinAg.Location = new System.Drawing.Point(6, 79);
            this.numPlateMinAg.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numPlateMinAg.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numPlateMinAg.Name = "numPlateMinAg";
            this.numPlateMinAg.Size = new System.Drawing.Size(83, 21);
            this.numPlateMinAg.TabIndex = 45;
            // 
            // grpGroove
            // 
            this.grpGroove.Controls.Add(this.nudGrooveThickness);
            this.grpGroove.Controls.Add(this.lblGrooveAngle);
            this.grpGroove.Controls.Add(this.ckbFillDetection);
            this.grpGroove.Controls.Add(this.nudGrooveAngle);
            this.grpGroove.Controls.Add(this.lblGrooveThickness);
            this.grpGroove.Location = new System.Drawing.Point(241, 207);
            this.grpGroove.Name = "grpGroove";
            this.grpGroove.Size = new System.Drawing.Size(200, 135);
            this.grpGroove.TabIndex = 48;
            this.grpGroove.TabStop = false;
            this.grpGroove.Text = "坡口";
            // 
            // nudGrooveThickness
            // 
            this.nudGrooveThickness.Location = new System.Drawing.Point(14, 101);
            this.nudGrooveThickness.Name = "nudGrooveThickness";
            this.nudGrooveThickness.Size = new System.Drawing.Size(83, 21);
            this.nudGrooveThickness.TabIndex = 49;
            // 
            // lblGrooveAngle
            // 
            this.lblGrooveAngle.AutoSize = true;
            this.lblGrooveAngle.Location = new System.Drawing.Point(12, 24);
            this.lblGrooveAngle.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.lblGrooveAngle.Name = "lblGrooveAngle";
            this.lblGrooveAngle.Size = new System.Drawing.Size(77, 12);
            this.lblGrooveAngle.TabIndex = 45;
            this.lblGrooveAngle.Text = "坡口角度(°)";
            // 
            // nudGrooveAngle
            // 
            this.nudGrooveAngle.DecimalPlaces = 1;
            this.nudGrooveAngle.Location = new System.Drawing.Point(14, 43);
            this.nudGrooveAngle.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudGrooveAngle.Name = "nudGrooveAngle";
            this.nudGrooveAngle.Size = new System.Drawing.Size(83, 21);
            this.nudGrooveAngle.TabIndex = 46;
            // 
            // lblGrooveThickness
            // 
            this.lblGrooveThickness.AutoSize = true;
            this.lblGrooveThickness.Location = new System.Drawing.Point(12, 79);
            this.lblGrooveThickness.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.lblGrooveThickness.Name = "lblGrooveThickness";
            this.lblGrooveThickness.Size = new System.Drawing.Size(77, 12);
            this.lblGrooveThickness.TabIndex = 50;
            this.lblGrooveThickness.Text = "坡口深度(mm)";
            // 
            // flpEdit
            // 
            this.flpEdit.Controls.Add(this.labModelId);
            this.flpEdit.Controls.Add(this.grpType);
            this.flpEdit.Controls.Add(this.grpCommonParam);
            this.flpEdit.Controls.Add(this.grpInner);
            this.flpEdit.Controls.Add(this.grpSaveAndExit);
            this.flpEdit.Location = new System.Drawing.Point(3, 3);
            this.flpEdit.Name = "flpEdit";
            this.flpEdit.Size = new System.Drawing.Size(214, 726);
            this.flpEdit.TabIndex = 49;
            // 
            // labModelId
            // 
            this.labModelId.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labModelId.AutoSize = true;
            this.labModelId.Location = new System.Drawing.Point(3, 0);
            this.labModelId.Name = "labModelId";
            this.labModelId.Size = new System.Drawing.Size(65, 12);
            this.labModelId.TabIndex = 27;
            this.labModelId.Text = "模板号：-1";
            // 
            // ckbFillDetection
            // 
            this.ckbFillDetection.AutoSize = true;
            this.ckbFillDetection.Location = new System.Drawing.Point(103, 102);
            this.ckbFillDetection.Name = "ckbFillDetection";
            this.ckbFillDetection.Size = new System.Drawing.Size(72, 16);
            this.ckbFillDetection.TabIndex = 48;
            this.ckbFillDetection.Text = "填充检测";
            this.ckbFillDetection.UseVisualStyleBackColor = true;
            // 
            // frmModelEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flpEdit);
            this.Controls.Add(this.grpGroove);
            this.Controls.Add(this.grpPlane);
            this.Controls.Add(this.grpButt);
            this.Controls.Add(this.grpLab);
            this.Name = "frmModelEdit";
            this.Size = new System.Drawing.Size(703, 771);
            ((System.ComponentModel.ISupportInitialize)(this.numMinContrastVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinAtomPtsCnt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutOffVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinFitPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMissingCnt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSlopHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSlopWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmMaxContinueMissing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmJudgePercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxnIntersecAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinIntersecAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRightLineMaxAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRightLineMinAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeftLineMaxAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeftLineMinAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLabMaxAg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLabMinAg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numButtMaxAg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numButtMinAg)).EndInit();
            this.grpSaveAndExit.ResumeLayout(false);
            this.grpType.ResumeLayout(false);
            this.grpType.PerformLayout();
            this.grpCommonParam.ResumeLayout(false);
            this.grpCommonParam.PerformLayout();
            this.grpInner.ResumeLayout(false);
            this.grpInner.PerformLayout();
            this.grpLab.ResumeLayout(false);
            this.grpLab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLabMissingCnt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThicknessPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThickness)).EndInit();
            this.grpButt.ResumeLayout(false);
            this.grpButt.PerformLayout();
            this.grpPlane.ResumeLayout(false);
            this.grpPlane.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPlateMinLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPlateMaxAg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPlateMinAg)).EndInit();
            this.grpGroove.ResumeLayout(false);
            this.grpGroove.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrooveThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrooveAngle)).EndInit();
            this.flpEdit.ResumeLayout(false);
            this.flpEdit.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
