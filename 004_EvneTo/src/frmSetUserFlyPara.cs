/*
 * Edits the fly-scan recognition switches and tolerances held in Common.userConfig. showFrm copies
 * the config into four checkboxes and seven numeric fields, btnSave_Click copies them back and
 * writes the file, and btnReturn_Click switches to the debug page and clears
 * Common.closeMelriNexWindow. InitializeComponent builds a two-column table through addCheck and
 * addNumber, which fill it row by row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvneTo
{
    /// <summary>
    /// 飞行焊缝识别参数设置：the model-analysis and registration switches and tolerances of the
    /// fly-scan seam recognition kept in config2.json. 保存 applies them and writes the file.
    /// </summary>
    public class frmSetUserFlyPara : UserControl
    {
        private TableLayoutPanel mContentArranger;
        private CheckBox ckbModelAnalyse;
        private CheckBox ckbLocalRegistration;
        private CheckBox ckbInnerAngle;
        private CheckBox ckbRemoveGround;
        private NumericUpDown nudRemoveGroundOffset;
        private NumericUpDown nudCoarseErrorDis3Plane;
        private NumericUpDown nudCoarseErrorDis2Plane;
        private NumericUpDown nudCoarseErrorDis2PlaneNew;
        private NumericUpDown nudCoarseErrorDisStep;
        private NumericUpDown nudCoarseErrorAngle;
        private NumericUpDown nudPlaneDistance3Plane;
        private Button btnSave;
        private Button btnReturn;

        public frmSetUserFlyPara()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);
            LanguageHelper.LoadLanguage_Control(this, typeof(frmSetUserFlyPara));
        }

        public void showFrm()
        {
            // Each call to showFrm adds one more handler with +=, and btnReturn_Click sets the
            // event to null, which removes them all.
            Common.closeMelriNexWindow += btnReturn_Click;
            TConfig cfg = Common.userConfig;
            ckbModelAnalyse.Checked = cfg.mIsModelAnalyseOn;
            ckbLocalRegistration.Checked = cfg.mIsLocalRegistrationOn;
            ckbInnerAngle.Checked = cfg.mIsInnerAngle;
            ckbRemoveGround.Checked = cfg.mIsRemoveGroundOn;
            setValue(nudRemoveGroundOffset, cfg.mRemoveGroundOffset);
            setValue(nudCoarseErrorDis3Plane, cfg.coarseError_dis_3plane);
            setValue(nudCoarseErrorDis2Plane, cfg.coarseError_dis_2plane);
            setValue(nudCoarseErrorDis2PlaneNew, cfg.coarseError_dis_2plane_new);
            setValue(nudCoarseErrorDisStep, cfg.coarseError_dis_step);
            setValue(nudCoarseErrorAngle, cfg.coarseError_angle);
            setValue(nudPlaneDistance3Plane, cfg.planeDistance_3plane);
        }

        /// <summary>
        /// Closes the page when the main window closes.
        /// </summary>
        public void close()
        {
            Dispose();
        }

        /// <summary>
        /// The stored float is clamped into the field's range before it is assigned, because
        /// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. For
        /// example, an angle of 120 in the file shows as 90.
        /// </summary>
        private static void setValue(NumericUpDown aNud, float aValue)
        {
            aNud.Value = Math.Max(aNud.Minimum, Math.Min(aNud.Maximum, (decimal)aValue));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            TConfig cfg = Common.userConfig;
            // Every field is written back, so a value that setValue clamped on show is saved in
            // its clamped form even if the user never touched it. For example, a stored angle of
            // 120 is saved as 90.
            cfg.mIsModelAnalyseOn = ckbModelAnalyse.Checked;
            cfg.mIsLocalRegistrationOn = ckbLocalRegistration.Checked;
            cfg.mIsInnerAngle = ckbInnerAngle.Checked;
            cfg.mIsRemoveGroundOn = ckbRemoveGround.Checked;
            cfg.mRemoveGroundOffset = (float)nudRemoveGroundOffset.Value;
            cfg.coarseError_dis_3plane = (float)nudCoarseErrorDis3Plane.Value;
            cfg.coarseError_dis_2plane = (float)nudCoarseErrorDis2Plane.Value;
            cfg.coarseError_dis_2plane_new = (float)nudCoarseErrorDis2PlaneNew.Value;
            cfg.coarseError_dis_step = (float)nudCoarseErrorDisStep.Value;
            cfg.coarseError_angle = (float)nudCoarseErrorAngle.Value;
            cfg.planeDistance_3plane = (float)nudPlaneDistance3Plane.Value;
            // The whole shared object is written, so changes that other pages made to
            // Common.userConfig are saved as well.
            TConfig.saveToFile(cfg, Common.VisionSystem.getEvneToBaseSaveDirRef());
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            Common.frmChange(TFrmType.eDebug);
            Common.closeMelriNexWindow = null;
        }

        private void InitializeComponent()
        {
            mContentArranger = new TableLayoutPanel() { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Name = "mContentArranger" };
            mContentArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            mContentArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            ckbModelAnalyse = addCheck("ckbModelAnalyse", "模型分析");
            ckbLocalRegistration = addCheck("ckbLocalRegistration", "局部配准");
            ckbInnerAngle = addCheck("ckbInnerAngle", "内角焊缝");
            ckbRemoveGround = addCheck("ckbRemoveGround", "去除地面点云");
            nudRemoveGroundOffset = addNumber("nudRemoveGroundOffset", "基准面偏移(mm)", -1000, 1000);
            nudCoarseErrorDis3Plane = addNumber("nudCoarseErrorDis3Plane", "三面槽距离误差(mm)", 0, 1000);
            nudCoarseErrorDis2Plane = addNumber("nudCoarseErrorDis2Plane", "船用槽距离误差(mm)", 0, 1000);
            nudCoarseErrorDis2PlaneNew = addNumber("nudCoarseErrorDis2PlaneNew", "不规则梯形距离误差(mm)", 0, 1000);
            nudCoarseErrorDisStep = addNumber("nudCoarseErrorDisStep", "不规则T梯形距离误差(mm)", 0, 1000);
            nudCoarseErrorAngle = addNumber("nudCoarseErrorAngle", "角度误差(度)", 0, 90);
            nudPlaneDistance3Plane = addNumber("nudPlaneDistance3Plane", "三面槽平面距离(mm)", 0, 1000);

            btnSave = new Button() { Dock = DockStyle.Bottom, Height = 33, Text = "保存", Name = "btnSave" };
            btnSave.Click += btnSave_Click;
            btnReturn = new Button() { Dock = DockStyle.Bottom, Height = 33, Text = "返回", Name = "btnReturn" };
            btnReturn.Click += btnReturn_Click;

            Controls.Add(mContentArranger);
            Controls.Add(btnSave);
            Controls.Add(btnReturn);
            Name = "frmSetUserFlyPara";
            Size = new Size(236, 472);
        }

        /// <summary>
        /// The table has two columns and no cell is given, so Controls.Add puts the checkbox in the
        /// next free cell. The span of 2 makes it fill a whole row, so the next control starts
        /// again in column 0.
        /// </summary>
        private CheckBox addCheck(string aName, string aText)
        {
            var ckb = new CheckBox() { Dock = DockStyle.Fill, Text = aText, Name = aName };
            mContentArranger.Controls.Add(ckb);
            mContentArranger.SetColumnSpan(ckb, 2);
            return ckb;
        }

        /// <summary>
        /// The label is added before the field, so each label lands in the 60% column and its field
        /// in the 40% column of the same row. aMin and aMax are the bounds setValue clamps to; for
        /// example, the ground offset allows -1000 to 1000.
        /// </summary>
        private NumericUpDown addNumber(string aName, string aText, decimal aMin, decimal aMax)
        {
            var nud = new NumericUpDown() { Dock = DockStyle.Fill, Minimum = aMin, Maximum = aMax, DecimalPlaces = 1, Name = aName };
            mContentArranger.Controls.Add(new Label() { Text = aText, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
            mContentArranger.Controls.Add(nud);
            return nud;
        }
    }
}
