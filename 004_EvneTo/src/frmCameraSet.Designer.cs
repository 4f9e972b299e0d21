namespace EvneTo
{
    partial class frmCameraSet
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbMirror = new System.Windows.Forms.CheckBox();
            this.btnRotation = new System.Windows.Forms.Button();
            this.lblRotation = new System.Windows.Forms.Label();
            this.lblCameraType = new System.Windows.Forms.Label();
            this.cbxCameraType = new System.Windows.Forms.ComboBox();
            this.process1 = new System.Diagnostics.Process();
            this.lblExposureTime = new System.Windows.Forms.Label();
            this.slideExposureTime = new System.Windows.Forms.TrackBar();
            this.sbxExposureTime = new System.Windows.Forms.NumericUpDown();
            this.lblGamma = new System.Windows.Forms.Label();
            this.sbxGamma = new System.Windows.Forms.NumericUpDown();
            this.lblGain = new System.Windows.Forms.Label();
            this.slideGain = new System.Windows.Forms.TrackBar();
            this.sbxGain = new System.Windows.Forms.NumericUpDown();
            this.btnCalcBestExposureTime = new System.Windows.Forms.Button();
            this.ckbAutoTurnExposureViaTracking = new System.Windows.Forms.CheckBox();
            this.lblEvaluationFunction = new System.Windows.Forms.Label();
            this.cbxEvaluationFunction = new System.Windows.Forms.ComboBox();
            this.lblSearchAlgorithm = new System.Windows.Forms.Label();
            this.cbxSearchAlgorithm = new System.Windows.Forms.ComboBox();
            this.lblTarget = new System.Windows.Forms.Label();
            this.dsbxTarget = new System.Windows.Forms.NumericUpDown();
            this.lblTolerance = new System.Windows.Forms.Label();
            this.dsbxTolerance = new System.Windows.Forms.NumericUpDown();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.sbxThreshold = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpBtnBox = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRobotIdx = new System.Windows.Forms.TableLayoutPanel();
            this.lblRobotIdx = new System.Windows.Forms.Label();
            this.cbxRobotIdx = new System.Windows.Forms.ComboBox();
            this.tlpCameraType = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRotation = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMirror = new System.Windows.Forms.TableLayoutPanel();
            this.tlpExposureTime = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGamma = new System.Windows.Forms.TableLayoutPanel();
            this.slideGamma = new System.Windows.Forms.TrackBar();
            this.tlpGain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpAutoExposure = new System.Windows.Forms.TableLayoutPanel();
            this.tlpAutoExposureViaTracking = new System.Windows.Forms.TableLayoutPanel();
            this.tlpEvaluationFunction = new System.Windows.Forms.TableLayoutPanel();
            this.tlpSearchAlgorithm = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTarget = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTolerance = new System.Windows.Forms.TableLayoutPanel();
            this.tlpThreshold = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.slideExposureTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxExposureTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxGamma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slideGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsbxTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsbxTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxThreshold)).BeginInit();
            this.tlpBtnBox.SuspendLayout();
            this.tlpRobotIdx.SuspendLayout();
            this.tlpCameraType.SuspendLayout();
            this.tlpRotation.SuspendLayout();
            this.tlpMirror.SuspendLayout();
            this.tlpExposureTime.SuspendLayout();
            this.tlpGamma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slideGamma)).BeginInit();
            this.tlpGain.SuspendLayout();
            this.tlpAutoExposure.SuspendLayout();
            this.tlpAutoExposureViaTracking.SuspendLayout();
            this.tlpEvaluationFunction.SuspendLayout();
            this.tlpSearchAlgorithm.SuspendLayout();
            this.tlpTarget.SuspendLayout();
            this.tlpTolerance.SuspendLayout();
            this.tlpThreshold.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckbMirror
            // 
            this.ckbMirror.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbMirror.AutoSize = true;
            this.ckbMirror.Location = new System.Drawing.Point(2, 9);
            this.ckbMirror.Margin = new System.Windows.Forms.Padding(2);
            this.ckbMirror.Name = "ckbMirror";
            this.ckbMirror.Size = new System.Drawing.Size(231, 16);
            this.ckbMirror.TabIndex = 0;
            this.ckbMirror.Text = "镜像";
            this.ckbMirror.UseVisualStyleBackColor = true;
            this.ckbMirror.CheckedChanged += new System.EventHandler(this.chbMirror_CheckedChanged);
            // 
            // btnRotation
            // 
            this.btnRotation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRotation.Location = new System.Drawing.Point(84, 6);
            this.btnRotation.Margin = new System.Windows.Forms.Padding(2);
            this.btnRotation.Name = "btnRotation";
            this.btnRotation.Size = new System.Drawing.Size(149, 23);
            this.btnRotation.TabIndex = 1;
            this.btnRotation.Text = "旋转";
            this.btnRotation.UseVisualStyleBackColor = true;
            this.btnRotation.Click += new System.EventHandler(this.btnRotation_Click);
            // 
            // lblRotation
            // 
            this.lblRotation.BackColor = System.Drawing.SystemColors.Control;
            this.lblRotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRotation.Location = new System.Drawing.Point(2, 2);
            this.lblRotation.Margin = new System.Windows.Forms.Padding(2);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(78, 31);
            this.lblRotation.TabIndex = 0;
            this.lblRotation.Text = "旋转";
            this.lblRotation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCameraType
            // 
            this.lblCameraType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCameraType.Location = new System.Drawing.Point(2, 2);
            this.lblCameraType.Margin = new System.Windows.Forms.Padding(2);
            this.lblCameraType.Name = "lblCameraType";
            this.lblCameraType.Size = new System.Drawing.Size(78, 31);
            this.lblCameraType.TabIndex = 4;
            this.lblCameraType.Text = "相机类型";
            this.lblCameraType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxCameraType
            // 
            this.cbxCameraType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCameraType.FormattingEnabled = true;
            this.cbxCameraType.Location = new System.Drawing.Point(84, 7);
            this.cbxCameraType.Margin = new System.Windows.Forms.Padding(2);
            this.cbxCameraType.Name = "cbxCameraType";
            this.cbxCameraType.Size = new System.Drawing.Size(149, 20);
            this.cbxCameraType.TabIndex = 2;
            this.cbxCameraType.SelectedIndexChanged += new System.EventHandler(this.cbxCameraType_SelectedIndexChanged);
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // lblExposureTime
            // 
            this.lblExposureTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExposureTime.Location = new System.Drawing.Point(2, 2);
            this.lblExposureTime.Margin = new System.Windows.Forms.Padding(2);
            this.lblExposureTime.Name = "lblExposureTime";
            this.lblExposureTime.Size = new System.Drawing.Size(78, 31);
            this.lblExposureTime.TabIndex = 0;
            this.lblExposureTime.Text = "曝光时间";
            this.lblExposureTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slideExposureTime
            // 
            this.slideExposureTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.slideExposureTime.LargeChange = 10;
            this.slideExposureTime.Location = new System.Drawing.Point(84, 2);
            this.slideExposureTime.Margin = new System.Windows.Forms.Padding(2);
            this.slideExposureTime.Maximum = 100;
            this.slideExposureTime.Name = "slideExposureTime";
            this.slideExposureTime.Size = new System.Drawing.Size(72, 31);
            this.slideExposureTime.TabIndex = 6;
            this.slideExposureTime.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // sbxExposureTime
            // 
            this.sbxExposureTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sbxExposureTime.Location = new System.Drawing.Point(160, 7);
            this.sbxExposureTime.Margin = new System.Windows.Forms.Padding(2);
            this.sbxExposureTime.Name = "sbxExposureTime";
            this.sbxExposureTime.Size = new System.Drawing.Size(73, 21);
            this.sbxExposureTime.TabIndex = 7;
            this.sbxExposureTime.ValueChanged += new System.EventHandler(this.sbxExploreTime_ValueChanged);
            // 
            // lblGamma
            // 
            this.lblGamma.AutoSize = true;
            this.lblGamma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGamma.Location = new System.Drawing.Point(2, 2);
            this.lblGamma.Margin = new System.Windows.Forms.Padding(2);
            this.lblGamma.Name = "lblGamma";
            this.lblGamma.Size = new System.Drawing.Size(78, 31);
            this.lblGamma.TabIndex = 8;
            this.lblGamma.Text = "伽马";
            this.lblGamma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sbxGamma
            // 
            this.sbxGamma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sbxGamma.Location = new System.Drawing.Point(160, 7);
            this.sbxGamma.Margin = new System.Windows.Forms.Padding(2);
            this.sbxGamma.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.sbxGamma.Name = "sbxGamma";
            this.sbxGamma.Size = new System.Drawing.Size(73, 21);
            this.sbxGamma.TabIndex = 10;
            this.sbxGamma.ValueChanged += new System.EventHandler(this.sbxGamma_ValueChanged);
            // 
            // lblGain
            // 
            this.lblGain.AutoSize = true;
            this.lblGain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGain.Location = new System.Drawing.Point(2, 2);
            this.lblGain.Margin = new System.Windows.Forms.Padding(2);
            this.lblGain.Name = "lblGain";
            this.lblGain.Size = new System.Drawing.Size(78, 31);
            this.lblGain.TabIndex = 11;
            this.lblGain.Text = "增益";
            this.lblGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slideGain
            // 
            this.slideGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.slideGain.LargeChange = 10;
            this.slideGain.Location = new System.Drawing.Point(84, 2);
            this.slideGain.Margin = new System.Windows.Forms.Padding(2);
            this.slideGain.Maximum = 100;
            this.slideGain.Name = "slideGain";
            this.slideGain.Size = new System.Drawing.Size(72, 31);
            this.slideGain.TabIndex = 12;
            this.slideGain.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // sbxGain
            // 
            this.sbxGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sbxGain.Location = new System.Drawing.Point(160, 7);
            this.sbxGain.Margin = new System.Windows.Forms.Padding(2);
            this.sbxGain.Name = "sbxGain";
            this.sbxGain.Size = new System.Drawing.Size(73, 21);
            this.sbxGain.TabIndex = 13;
            this.sbxGain.ValueChanged += new System.EventHandler(this.sbxGain_ValueChanged);
            // 
            // btnCalcBestExposureTime
            // 
            this.btnCalcBestExposureTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCalcBestExposureTime.Location = new System.Drawing.Point(2, 6);
            this.btnCalcBestExposureTime.Margin = new System.Windows.Forms.Padding(2);
            this.btnCalcBestExposureTime.Name = "btnCalcBestExposureTime";
            this.btnCalcBestExposureTime.Size = new System.Drawing.Size(231, 23);
            this.btnCalcBestExposureTime.TabIndex = 14;
            this.btnCalcBestExposureTime.Text = "自动确定曝光时间";
            this.btnCalcBestExposureTime.UseVisualStyleBackColor = true;
            this.btnCalcBestExposureTime.Click += new System.EventHandler(this.btnCalcBestExposureTime_Click);
            // 
            // ckbAutoTurnExposureViaTracking
            // 
            this.ckbAutoTurnExposureViaTracking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbAutoTurnExposureViaTracking.AutoSize = true;
            this.ckbAutoTurnExposureViaTracking.Location = new System.Drawing.Point(2, 9);
            this.ckbAutoTurnExposureViaTracking.Margin = new System.Windows.Forms.Padding(2);
            this.ckbAutoTurnExposureViaTracking.Name = "ckbAutoTurnExposureViaTracking";
            this.ckbAutoTurnExposureViaTracking.Size = new System.Drawing.Size(231, 16);
            this.ckbAutoTurnExposureViaTracking.TabIndex = 15;
            this.ckbAutoTurnExposureViaTracking.Text = "跟踪时自动确定曝光时间";
            this.ckbAutoTurnExposureViaTracking.UseVisualStyleBackColor = true;
            this.ckbAutoTurnExposureViaTracking.CheckedChanged += new System.EventHandler(this.ckbAutoTurnExposureViaTracking_CheckedChanged);
            // 
            // lblEvaluationFunction
            // 
            this.lblEvaluationFunction.AutoSize = true;
            this.lblEvaluationFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEvaluationFunction.Location = new System.Drawing.Point(2, 2);
            this.lblEvaluationFunction.Margin = new System.Windows.Forms.Padding(2);
            this.lblEvaluationFunction.Name = "lblEvaluationFunction";
            this.lblEvaluationFunction.Size = new System.Drawing.Size(78, 31);
            this.lblEvaluationFunction.TabIndex = 16;
            this.lblEvaluationFunction.Text = "评价函数";
            this.lblEvaluationFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxEvaluationFunction
            // 
            this.cbxEvaluationFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxEvaluationFunction.FormattingEnabled = true;
            this.cbxEvaluationFunction.Location = new System.Drawing.Point(84, 7);
            this.cbxEvaluationFunction.Margin = new System.Windows.Forms.Padding(2);
            this.cbxEvaluationFunction.Name = "cbxEvaluationFunction";
            this.cbxEvaluationFunction.Size = new System.Drawing.Size(149, 20);
            this.cbxEvaluationFunction.TabIndex = 17;
            this.cbxEvaluationFunction.SelectedIndexChanged += new System.EventHandler(this.cbxEvaluationFunction_SelectedIndexChanged);
            // 
            // lblSearchAlgorithm
            // 
            this.lblSearchAlgorithm.AutoSize = true;
            this.lblSearchAlgorithm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSearchAlgorithm.Location = new System.Drawing.Point(2, 2);
            this.lblSearchAlgorithm.Margin = new System.Windows.Forms.Padding(2);
            this.lblSearchAlgorithm.Name = "lblSearchAlgorithm";
            this.lblSearchAlgorithm.Size = new System.Drawing.Size(78, 31);
            this.lblSearchAlgorithm.TabIndex = 18;
            this.lblSearchAlgorithm.Text = "搜索算法";
            this.lblSearchAlgorithm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxSearchAlgorithm
            // 
            this.cbxSearchAlgorithm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxSearchAlgorithm.FormattingEnabled = true;
            this.cbxSearchAlgorithm.Location = new System.Drawing.Point(84, 7);
            this.cbxSearchAlgorithm.Margin = new System.Windows.Forms.Padding(2);
            this.cbxSearchAlgorithm.Name = "cbxSearchAlgorithm";
            this.cbxSearchAlgorithm.Size = new System.Drawing.Size(149, 20);
            this.cbxSearchAlgorithm.TabIndex = 19;
            // 
            // lblTarget
            // 
            this.lblTarget.AutoSize = true;
            this.lblTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTarget.Location = new System.Drawing.Point(2, 2);
            this.lblTarget.Margin = new System.Windows.Forms.Padding(2);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(78, 31);
            this.lblTarget.TabIndex = 20;
            this.lblTarget.Text = "目标值";
            this.lblTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dsbxTarget
            // 
            this.dsbxTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dsbxTarget.DecimalPlaces = 2;
            this.dsbxTarget.Location = new System.Drawing.Point(84, 7);
            this.dsbxTarget.Margin = new System.Windows.Forms.Padding(2);
            this.dsbxTarget.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.dsbxTarget.Name = "dsbxTarget";
            this.dsbxTarget.Size = new System.Drawing.Size(149, 21);
            this.dsbxTarget.TabIndex = 21;
            // 
            // lblTolerance
            // 
            this.lblTolerance.AutoSize = true;
            this.lblTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTolerance.Location = new System.Drawing.Point(2, 2);
            this.lblTolerance.Margin = new System.Windows.Forms.Padding(2);
            this.lblTolerance.Name = "lblTolerance";
            this.lblTolerance.Size = new System.Drawing.Size(78, 31);
            this.lblTolerance.TabIndex = 22;
            this.lblTolerance.Text = "容忍误差";
            this.lblTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dsbxTolerance
            // 
            this.dsbxTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dsbxTolerance.DecimalPlaces = 2;
            this.dsbxTolerance.Location = new System.Drawing.Point(84, 7);
            this.dsbxTolerance.Margin = new System.Windows.Forms.Padding(2);
            this.dsbxTolerance.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.dsbxTolerance.Name = "dsbxTolerance";
            this.dsbxTolerance.Size = new System.Drawing.Size(149, 21);
            this.dsbxTolerance.TabIndex = 23;
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblThreshold.Location = new System.Drawing.Point(2, 2);
            this.lblThreshold.Margin = new System.Windows.Forms.Padding(2);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(78, 31);
            this.lblThreshold.TabIndex = 24;
            this.lblThreshold.Text = "亮点阈值";
            this.lblThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sbxThreshold
            // 
            this.sbxThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sbxThreshold.Location = new System.Drawing.Point(84, 7);
            this.sbxThreshold.Margin = new System.Windows.Forms.Padding(2);
            this.sbxThreshold.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.sbxThreshold.Name = "sbxThreshold";
            this.sbxThreshold.Size = new System.Drawing.Size(149, 21);
            this.sbxThreshold.TabIndex = 25;
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSave.Location = new System.Drawing.Point(2, 2);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(113, 36);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(119, 2);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(114, 36);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlpBtnBox
            // 
            this.tlpBtnBox.ColumnCount = 2;
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBtnBox.Controls.Add(this.btnSave, 0, 0);
            this.tlpBtnBox.Controls.Add(this.btnCancel, 1, 0);
            this.tlpBtnBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBtnBox.Location = new System.Drawing.Point(0, 600);
            this.tlpBtnBox.Margin = new System.Windows.Forms.Padding(2);
            this.tlpBtnBox.Name = "tlpBtnBox";
            this.tlpBtnBox.RowCount = 1;
            this.tlpBtnBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBtnBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpBtnBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpBtnBox.Size = new System.Drawing.Size(235, 40);
            this.tlpBtnBox.TabIndex = 0;
            // 
            // tlpRobotIdx
            // 
            this.tlpRobotIdx.ColumnCount = 2;
            this.tlpRobotIdx.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpRobotIdx.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpRobotIdx.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRobotIdx.Controls.Add(this.lblRobotIdx, 0, 0);
            this.tlpRobotIdx.Controls.Add(this.cbxRobotIdx, 1, 0);
            this.tlpRobotIdx.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpRobotIdx.Location = new System.Drawing.Point(0, 0);
            this.tlpRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.tlpRobotIdx.Name = "tlpRobotIdx";
            this.tlpRobotIdx.RowCount = 2;
            this.tlpRobotIdx.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRobotIdx.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRobotIdx.Size = new System.Drawing.Size(235, 35);
            this.tlpRobotIdx.TabIndex = 2;
            // 
            // lblRobotIdx
            // 
            this.lblRobotIdx.AutoSize = true;
            this.lblRobotIdx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRobotIdx.Location = new System.Drawing.Point(2, 2);
            this.lblRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.lblRobotIdx.Name = "lblRobotIdx";
            this.lblRobotIdx.Size = new System.Drawing.Size(78, 31);
            this.lblRobotIdx.TabIndex = 0;
            this.lblRobotIdx.Text = "机械臂编号";
            this.lblRobotIdx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxRobotIdx
            // 
            this.cbxRobotIdx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRobotIdx.FormattingEnabled = true;
            this.cbxRobotIdx.Location = new System.Drawing.Point(84, 7);
            this.cbxRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.cbxRobotIdx.Name = "cbxRobotIdx";
            this.cbxRobotIdx.Size = new System.Drawing.Size(149, 20);
            this.cbxRobotIdx.TabIndex = 1;
            this.cbxRobotIdx.SelectedIndexChanged += new System.EventHandler(this.cbxRobotIdx_SelectedIndexChanged);
            // 
            // tlpCameraType
            // 
            this.tlpCameraType.ColumnCount = 2;
            this.tlpCameraType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpCameraType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpCameraType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCameraType.Controls.Add(this.lblCameraType, 0, 0);
            this.tlpCameraType.Controls.Add(this.cbxCameraType, 1, 0);
            this.tlpCameraType.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpCameraType.Location = new System.Drawing.Point(0, 35);
            this.tlpCameraType.Margin = new System.Windows.Forms.Padding(2);
            this.tlpCameraType.Name = "tlpCameraType";
            this.tlpCameraType.RowCount = 1;
            this.tlpCameraType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCameraType.Size = new System.Drawing.Size(235, 35);
            this.tlpCameraType.TabIndex = 3;
            // 
            // tlpRotation
            // 
            this.tlpRotation.ColumnCount = 2;
            this.tlpRotation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpRotation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpRotation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRotation.Controls.Add(this.lblRotation, 0, 0);
            this.tlpRotation.Controls.Add(this.btnRotation, 1, 0);
            this.tlpRotation.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpRotation.Location = new System.Drawing.Point(0, 70);
            this.tlpRotation.Margin = new System.Windows.Forms.Padding(2);
            this.tlpRotation.Name = "tlpRotation";
            this.tlpRotation.RowCount = 1;
            this.tlpRotation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRotation.Size = new System.Drawing.Size(235, 35);
            this.tlpRotation.TabIndex = 4;
            // 
            // tlpMirror
            // 
            this.tlpMirror.ColumnCount = 1;
            this.tlpMirror.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMirror.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMirror.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMirror.Controls.Add(this.ckbMirror, 0, 0);
            this.tlpMirror.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpMirror.Location = new System.Drawing.Point(0, 105);
            this.tlpMirror.Margin = new System.Windows.Forms.Padding(2);
            this.tlpMirror.Name = "tlpMirror";
            this.tlpMirror.RowCount = 1;
            this.tlpMirror.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpMirror.Size = new System.Drawing.Size(235, 35);
            this.tlpMirror.TabIndex = 5;
            // 
            // tlpExposureTime
            // 
            this.tlpExposureTime.ColumnCount = 3;
            this.tlpExposureTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpExposureTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpExposureTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpExposureTime.Controls.Add(this.sbxExposureTime, 2, 0);
            this.tlpExposureTime.Controls.Add(this.slideExposureTime, 1, 0);
            this.tlpExposureTime.Controls.Add(this.lblExposureTime, 0, 0);
            this.tlpExposureTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpExposureTime.Location = new System.Drawing.Point(0, 140);
            this.tlpExposureTime.Margin = new System.Windows.Forms.Padding(2);
            this.tlpExposureTime.Name = "tlpExposureTime";
            this.tlpExposureTime.RowCount = 1;
            this.tlpExposureTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpExposureTime.Size = new System.Drawing.Size(235, 35);
            this.tlpExposureTime.TabIndex = 7;
            // 
            // tlpGamma
            // 
            this.tlpGamma.ColumnCount = 3;
            this.tlpGamma.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGamma.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpGamma.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpGamma.Controls.Add(this.slideGamma, 0, 0);
            this.tlpGamma.Controls.Add(this.sbxGamma, 2, 0);
            this.tlpGamma.Controls.Add(this.lblGamma, 0, 0);
            this.tlpGamma.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpGamma.Location = new System.Drawing.Point(0, 175);
            this.tlpGamma.Margin = new System.Windows.Forms.Padding(2);
            this.tlpGamma.Name = "tlpGamma";
            this.tlpGamma.RowCount = 1;
            this.tlpGamma.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpGamma.Size = new System.Drawing.Size(235, 35);
            this.tlpGamma.TabIndex = 8;
            // 
            // slideGamma
            // 
            this.slideGamma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.slideGamma.LargeChange = 10;
            this.slideGamma.Location = new System.Drawing.Point(84, 2);
            this.slideGamma.Margin = new System.Windows.Forms.Padding(2);
            this.slideGamma.Maximum = 99;
            this.slideGamma.Name = "slideGamma";
            this.slideGamma.Size = new System.Drawing.Size(72, 31);
            this.slideGamma.TabIndex = 11;
            this.slideGamma.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // tlpGain
            // 
            this.tlpGain.ColumnCount = 3;
            this.tlpGain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpGain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpGain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpGain.Controls.Add(this.sbxGain, 2, 0);
            this.tlpGain.Controls.Add(this.slideGain, 1, 0);
            this.tlpGain.Controls.Add(this.lblGain, 0, 0);
            this.tlpGain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpGain.Location = new System.Drawing.Point(0, 210);
            this.tlpGain.Margin = new System.Windows.Forms.Padding(2);
            this.tlpGain.Name = "tlpGain";
            this.tlpGain.RowCount = 1;
            this.tlpGain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpGain.Size = new System.Drawing.Size(235, 35);
            this.tlpGain.TabIndex = 9;
            // 
            // tlpAutoExposure
            // 
            this.tlpAutoExposure.ColumnCount = 1;
            this.tlpAutoExposure.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAutoExposure.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAutoExposure.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAutoExposure.Controls.Add(this.btnCalcBestExposureTime, 0, 0);
            this.tlpAutoExposure.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpAutoExposure.Location = new System.Drawing.Point(0, 245);
            this.tlpAutoExposure.Margin = new System.Windows.Forms.Padding(2);
            this.tlpAutoExposure.Name = "tlpAutoExposure";
            this.tlpAutoExposure.RowCount = 1;
            this.tlpAutoExposure.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpAutoExposure.Size = new System.Drawing.Size(235, 35);
            this.tlpAutoExposure.TabIndex = 10;
            // 
            // tlpAutoExposureViaTracking
            // 
            this.tlpAutoExposureViaTracking.ColumnCount = 1;
            this.tlpAutoExposureViaTracking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAutoExposureViaTracking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAutoExposureViaTracking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAutoExposureViaTracking.Controls.Add(this.ckbAutoTurnExposureViaTracking, 0, 0);
            this.tlpAutoExposureViaTracking.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpAutoExposureViaTracking.Location = new System.Drawing.Point(0, 280);
            this.tlpAutoExposureViaTracking.Margin = new System.Windows.Forms.Padding(2);
            this.tlpAutoExposureViaTracking.Name = "tlpAutoExposureViaTracking";
            this.tlpAutoExposureViaTracking.RowCount = 1;
            this.tlpAutoExposureViaTracking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpAutoExposureViaTracking.Size = new System.Drawing.Size(235, 35);
            this.tlpAutoExposureViaTracking.TabIndex = 11;
            // 
            // tlpEvaluationFunction
            // 
            this.tlpEvaluationFunction.ColumnCount = 2;
            this.tlpEvaluationFunction.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpEvaluationFunction.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpEvaluationFunction.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpEvaluationFunction.Controls.Add(this.cbxEvaluationFunction, 1, 0);
            this.tlpEvaluationFunction.Controls.Add(this.lblEvaluationFunction, 0, 0);
            this.tlpEvaluationFunction.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpEvaluationFunction.Location = new System.Drawing.Point(0, 315);
            this.tlpEvaluationFunction.Margin = new System.Windows.Forms.Padding(2);
            this.tlpEvaluationFunction.Name = "tlpEvaluationFunction";
            this.tlpEvaluationFunction.RowCount = 1;
            this.tlpEvaluationFunction.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpEvaluationFunction.Size = new System.Drawing.Size(235, 35);
            this.tlpEvaluationFunction.TabIndex = 12;
            // 
            // tlpSearchAlgorithm
            // 
            this.tlpSearchAlgorithm.ColumnCount = 2;
            this.tlpSearchAlgorithm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpSearchAlgorithm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpSearchAlgorithm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSearchAlgorithm.Controls.Add(this.cbxSearchAlgorithm, 1, 0);
            this.tlpSearchAlgorithm.Controls.Add(this.lblSearchAlgorithm, 0, 0);
            this.tlpSearchAlgorithm.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpSearchAlgorithm.Location = new System.Drawing.Point(0, 350);
            this.tlpSearchAlgorithm.Margin = new System.Windows.Forms.Padding(2);
            this.tlpSearchAlgorithm.Name = "tlpSearchAlgorithm";
            this.tlpSearchAlgorithm.RowCount = 1;
            this.tlpSearchAlgorithm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpSearchAlgorithm.Size = new System.Drawing.Size(235, 35);
            this.tlpSearchAlgorithm.TabIndex = 13;
            // 
            // tlpTarget
            // 
            this.tlpTarget.ColumnCount = 2;
            this.tlpTarget.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpTarget.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpTarget.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpTarget.Controls.Add(this.dsbxTarget, 1, 0);
            this.tlpTarget.Controls.Add(this.lblTarget, 0, 0);
            this.tlpTarget.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpTarget.Location = new System.Drawing.Point(0, 385);
            this.tlpTarget.Margin = new System.Windows.Forms.Padding(2);
            this.tlpTarget.Name = "tlpTarget";
            this.tlpTarget.RowCount = 1;
            this.tlpTarget.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpTarget.Size = new System.Drawing.Size(235, 35);
            this.tlpTarget.TabIndex = 14;
            // 
            // tlpTolerance
            // 
            this.tlpTolerance.ColumnCount = 2;
            this.tlpTolerance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpTolerance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpTolerance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpTolerance.Controls.Add(this.dsbxTolerance, 1, 0);
            this.tlpTolerance.Controls.Add(this.lblTolerance, 0, 0);
            this.tlpTolerance.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpTolerance.Location = new System.Drawing.Point(0, 420);
            this.tlpTolerance.Margin = new System.Windows.Forms.Padding(2);
            this.tlpTolerance.Name = "tlpTolerance";
            this.tlpTolerance.RowCount = 1;
            this.tlpTolerance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpTolerance.Size = new System.Drawing.Size(235, 35);
            this.tlpTolerance.TabIndex = 15;
            // 
            // tlpThreshold
            // 
            this.tlpThreshold.ColumnCount = 2;
            this.tlpThreshold.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpThreshold.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpThreshold.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpThreshold.Controls.Add(this.sbxThreshold, 1, 0);
            this.tlpThreshold.Controls.Add(this.lblThreshold, 0, 0);
            this.tlpThreshold.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpThreshold.Location = new System.Drawing.Point(0, 455);
            this.tlpThreshold.Margin = new System.Windows.Forms.Padding(2);
            this.tlpThreshold.Name = "tlpThreshold";
            this.tlpThreshold.RowCount = 1;
            this.tlpThreshold.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpThreshold.Size = new System.Drawing.Size(235, 35);
            this.tlpThreshold.TabIndex = 16;
            // 
            // frmCameraSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpThreshold);
            this.Controls.Add(this.tlpTolerance);
            this.Controls.Add(this.tlpTarget);
            this.Controls.Add(this.tlpSearchAlgorithm);
            this.Controls.Add(this.tlpEvaluationFunction);
            this.Controls.Add(this.tlpAutoExposureViaTracking);
            this.Controls.Add(this.tlpAutoExposure);
            this.Controls.Add(this.tlpGain);
            this.Controls.Add(this.tlpGamma);
            this.Controls.Add(this.tlpExposureTime);
            this.Controls.Add(this.tlpMirror);
            this.Controls.Add(this.tlpRotation);
            this.Controls.Add(this.tlpCameraType);
            this.Controls.Add(this.tlpRobotIdx);
            this.Controls.Add(this.tlpBtnBox);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "frmCameraSet";
            this.Size = new System.Drawing.Size(235, 640);
            ((System.ComponentModel.ISupportInitialize)(this.slideExposureTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxExposureTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxGamma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slideGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsbxTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsbxTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbxThreshold)).EndInit();
            this.tlpBtnBox.ResumeLayout(false);
            this.tlpRobotIdx.ResumeLayout(false);
            this.tlpRobotIdx.PerformLayout();
            this.tlpCameraType.ResumeLayout(false);
            this.tlpRotation.ResumeLayout(false);
            this.tlpMirror.ResumeLayout(false);
            this.tlpMirror.PerformLayout();
            this.tlpExposureTime.ResumeLayout(false);
            this.tlpExposureTime.PerformLayout();
            this.tlpGamma.ResumeLayout(false);
            this.tlpGamma.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slideGamma)).EndInit();
            this.tlpGain.ResumeLayout(false);
            this.tlpGain.PerformLayout();
            this.tlpAutoExposure.ResumeLayout(false);
            this.tlpAutoExposureViaTracking.ResumeLayout(false);
            this.tlpAutoExposureViaTracking.PerformLayout();
            this.tlpEvaluationFunction.ResumeLayout(false);
            this.tlpEvaluationFunction.PerformLayout();
            this.tlpSearchAlgorithm.ResumeLayout(false);
            this.tlpSearchAlgorithm.PerformLayout();
            this.tlpTarget.ResumeLayout(false);
            this.tlpTarget.PerformLayout();
            this.tlpTolerance.ResumeLayout(false);
            this.tlpTolerance.PerformLayout();
            this.tlpThreshold.ResumeLayout(false);
            this.tlpThreshold.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ComboBox cbxCameraType;
        private System.Windows.Forms.Label lblCameraType;
        private System.Windows.Forms.Button btnRotation;
        private System.Windows.Forms.Label lblRotation;
        private System.Windows.Forms.CheckBox ckbMirror;
        private System.Diagnostics.Process process1;
        private System.Windows.Forms.Label lblExposureTime;
        private System.Windows.Forms.TrackBar slideExposureTime;
        private System.Windows.Forms.NumericUpDown sbxExposureTime;
        private System.Windows.Forms.Label lblGamma;
        private System.Windows.Forms.NumericUpDown sbxGamma;
        private System.Windows.Forms.Label lblGain;
        private System.Windows.Forms.TrackBar slideGain;
        private System.Windows.Forms.NumericUpDown sbxGain;
        private System.Windows.Forms.Button btnCalcBestExposureTime;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tlpBtnBox;
        private System.Windows.Forms.CheckBox ckbAutoTurnExposureViaTracking;
        private System.Windows.Forms.Label lblEvaluationFunction;
        private System.Windows.Forms.ComboBox cbxEvaluationFunction;
        private System.Windows.Forms.Label lblSearchAlgorithm;
        private System.Windows.Forms.ComboBox cbxSearchAlgorithm;
        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.NumericUpDown dsbxTarget;
        private System.Windows.Forms.Label lblTolerance;
        private System.Windows.Forms.NumericUpDown dsbxTolerance;
        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.NumericUpDown sbxThreshold;
        private System.Windows.Forms.TableLayoutPanel tlpRotation;
        private System.Windows.Forms.TableLayoutPanel tlpCameraType;
        private System.Windows.Forms.TableLayoutPanel tlpGamma;
        private System.Windows.Forms.TableLayoutPanel tlpExposureTime;
        private System.Windows.Forms.TableLayoutPanel tlpMirror;
        private System.Windows.Forms.TableLayoutPanel tlpRobotIdx;
        private System.Windows.Forms.Label lblRobotIdx;
        private System.Windows.Forms.ComboBox cbxRobotIdx;
        private System.Windows.Forms.TableLayoutPanel tlpEvaluationFunction;
        private System.Windows.Forms.TableLayoutPanel tlpAutoExposureViaTracking;
        private System.Windows.Forms.TableLayoutPanel tlpAutoExposure;
        private System.Windows.Forms.TableLayoutPanel tlpGain;
        private System.Windows.Forms.TableLayoutPanel tlpThreshold;
        private System.Windows.Forms.TableLayoutPanel tlpTolerance;
        private System.Windows.Forms.TableLayoutPanel tlpTarget;
        private System.Windows.Forms.TableLayoutPanel tlpSearchAlgorithm;
        private System.Windows.Forms.TrackBar slideGamma;
    }
}
