namespace EvneTo
{
    partial class FrmThridCamControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlSet = new System.Windows.Forms.Panel();
            this.gbSSZNControl = new System.Windows.Forms.GroupBox();
            this.tblSSZNControl = new System.Windows.Forms.TableLayoutPanel();
            this.btnStopSSZNScan = new System.Windows.Forms.Button();
            this.btnStartSSZNScan = new System.Windows.Forms.Button();
            this.btnDisconnctSSCam = new System.Windows.Forms.Button();
            this.btnConnectSSCam = new System.Windows.Forms.Button();
            this.chkSaveThirdCamPts = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.nudSampleCycle = new System.Windows.Forms.NumericUpDown();
            this.cbxExposureTime = new System.Windows.Forms.ComboBox();
            this.cbxMaxSenstivity = new System.Windows.Forms.ComboBox();
            this.cbxLightSensitivity = new System.Windows.Forms.ComboBox();
            this.btnSetSSZNParam = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.nudSSDownSample = new System.Windows.Forms.NumericUpDown();
            this.gbHikControl = new System.Windows.Forms.GroupBox();
            this.tblHikParam = new System.Windows.Forms.TableLayoutPanel();
            this.btnHikConnect = new System.Windows.Forms.Button();
            this.btnHikDistConnect = new System.Windows.Forms.Button();
            this.rBPointCloudMode = new System.Windows.Forms.RadioButton();
            this.rBOriImgMode = new System.Windows.Forms.RadioButton();
            this.btnStopHikScan = new System.Windows.Forms.Button();
            this.btnStartHikScan = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.nudCamAbsExposreTime = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.nudROIHeight = new System.Windows.Forms.NumericUpDown();
            this.nudROIOffsetY = new System.Windows.Forms.NumericUpDown();
            this.nudGain = new System.Windows.Forms.NumericUpDown();
            this.nudFrame = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.nudTimeStampOffset = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.nudHikDownSample = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.nudROIWidth = new System.Windows.Forms.NumericUpDown();
            this.nudROIOffsetX = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtBxCamFrame = new System.Windows.Forms.TextBox();
            this.btnSetHikParam = new System.Windows.Forms.Button();
            this.btnResetParam = new System.Windows.Forms.Button();
            this.tblCamType = new System.Windows.Forms.TableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtBxCamPosition = new System.Windows.Forms.TextBox();
            this.txtBxLaserCamType = new System.Windows.Forms.TextBox();
            this.panelForShow = new System.Windows.Forms.Panel();
            this.btnOpenPC = new System.Windows.Forms.Button();
            this.pnlHik2DImgShow = new System.Windows.Forms.Panel();
            this.pnlSet.SuspendLayout();
            this.gbSSZNControl.SuspendLayout();
            this.tblSSZNControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSampleCycle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSSDownSample)).BeginInit();
            this.gbHikControl.SuspendLayout();
            this.tblHikParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCamAbsExposreTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIOffsetY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeStampOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHikDownSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIOffsetX)).BeginInit();
            this.tblCamType.SuspendLayout();
            this.panelForShow.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSet
            // 
            this.pnlSet.Controls.Add(this.gbSSZNControl);
            this.pnlSet.Controls.Add(this.gbHikControl);
            this.pnlSet.Controls.Add(this.tblCamType);
            this.pnlSet.Controls.Add(this.panelForShow);
            this.pnlSet.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSet.Location = new System.Drawing.Point(0, 0);
            this.pnlSet.Name = "pnlSet";
            this.pnlSet.Size = new System.Drawing.Size(296, 769);
            this.pnlSet.TabIndex = 8;
            // 
            // gbSSZNControl
            // 
            this.gbSSZNControl.Controls.Add(this.tblSSZNControl);
            this.gbSSZNControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSSZNControl.Location = new System.Drawing.Point(0, 437);
            this.gbSSZNControl.Name = "gbSSZNControl";
            this.gbSSZNControl.Size = new System.Drawing.Size(296, 263);
            this.gbSSZNControl.TabIndex = 8;
            this.gbSSZNControl.TabStop = false;
            this.gbSSZNControl.Text = "深视相机控制";
            // 
            // tblSSZNControl
            // 
            this.tblSSZNControl.ColumnCount = 2;
            this.tblSSZNControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblSSZNControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblSSZNControl.Controls.Add(this.btnStopSSZNScan, 1, 1);
            this.tblSSZNControl.Controls.Add(this.btnStartSSZNScan, 0, 1);
            this.tblSSZNControl.Controls.Add(this.btnDisconnctSSCam, 1, 0);
            this.tblSSZNControl.Controls.Add(this.btnConnectSSCam, 0, 0);
            this.tblSSZNControl.Controls.Add(this.chkSaveThirdCamPts, 1, 2);
            this.tblSSZNControl.Controls.Add(this.label4, 0, 3);
            this.tblSSZNControl.Controls.Add(this.label5, 0, 4);
            this.tblSSZNControl.Controls.Add(this.label6, 0, 5);
            this.tblSSZNControl.Controls.Add(this.label7, 0, 6);
            this.tblSSZNControl.Controls.Add(this.nudSampleCycle, 1, 3);
            this.tblSSZNControl.Controls.Add(this.cbxExposureTime, 1, 4);
            this.tblSSZNControl.Controls.Add(this.cbxMaxSenstivity, 1, 5);
            this.tblSSZNControl.Controls.Add(this.cbxLightSensitivity, 1, 6);
            this.tblSSZNControl.Controls.Add(this.btnSetSSZNParam, 1, 8);
            this.tblSSZNControl.Controls.Add(this.label13, 0, 7);
            this.tblSSZNControl.Controls.Add(this.nudSSDownSample, 1, 7);
            this.tblSSZNControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblSSZNControl.Location = new System.Drawing.Point(3, 17);
            this.tblSSZNControl.Name = "tblSSZNControl";
            this.tblSSZNControl.RowCount = 9;
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblSSZNControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblSSZNControl.Size = new System.Drawing.Size(290, 243);
            this.tblSSZNControl.TabIndex = 0;
            // 
            // btnStopSSZNScan
            // 
            this.btnStopSSZNScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStopSSZNScan.Location = new System.Drawing.Point(148, 33);
            this.btnStopSSZNScan.Name = "btnStopSSZNScan";
            this.btnStopSSZNScan.Size = new System.Drawing.Size(139, 24);
            this.btnStopSSZNScan.TabIndex = 3;
            this.btnStopSSZNScan.Text = "结束扫描";
            this.btnStopSSZNScan.UseVisualStyleBackColor = true;
            this.btnStopSSZNScan.Click += new System.EventHandler(this.btnStopScan_Click);
            // 
            // btnStartSSZNScan
            // 
            this.btnStartSSZNScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStartSSZNScan.Location = new System.Drawing.Point(3, 33);
            this.btnStartSSZNScan.Name = "btnStartSSZNScan";
            this.btnStartSSZNScan.Size = new System.Drawing.Size(139, 24);
            this.btnStartSSZNScan.TabIndex = 2;
            this.btnStartSSZNScan.Text = "开始扫描";
            this.btnStartSSZNScan.UseVisualStyleBackColor = true;
            this.btnStartSSZNScan.Click += new System.EventHandler(this.btnStartScan_Click);
            // 
            // btnDisconnctSSCam
            // 
            this.btnDisconnctSSCam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDisconnctSSCam.Location = new System.Drawing.Point(148, 3);
            this.btnDisconnctSSCam.Name = "btnDisconnctSSCam";
            this.btnDisconnctSSCam.Size = new System.Drawing.Size(139, 24);
            this.btnDisconnctSSCam.TabIndex = 1;
            this.btnDisconnctSSCam.Text = "断开相机";
            this.btnDisconnctSSCam.UseVisualStyleBackColor = true;
            this.btnDisconnctSSCam.Click += new System.EventHandler(this.btnDisconnctSSCam_Click);
            // 
            // btnConnectSSCam
            // 
            this.btnConnectSSCam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnConnectSSCam.Location = new System.Drawing.Point(3, 3);
            this.btnConnectSSCam.Name = "btnConnectSSCam";
            this.btnConnectSSCam.Size = new System.Drawing.Size(139, 24);
            this.btnConnectSSCam.TabIndex = 0;
            this.btnConnectSSCam.Text = "连接相机";
            this.btnConnectSSCam.UseVisualStyleBackColor = true;
            this.btnConnectSSCam.Click += new System.EventHandler(this.btnConnectSSCam_Click);
            // 
            // chkSaveThirdCamPts
            // 
            this.chkSaveThirdCamPts.AutoSize = true;
            this.chkSaveThirdCamPts.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkSaveThirdCamPts.Location = new System.Drawing.Point(148, 63);
            this.chkSaveThirdCamPts.Name = "chkSaveThirdCamPts";
            this.chkSaveThirdCamPts.Size = new System.Drawing.Size(96, 19);
            this.chkSaveThirdCamPts.TabIndex = 5;
            this.chkSaveThirdCamPts.Text = "是否保存点云";
            this.chkSaveThirdCamPts.UseVisualStyleBackColor = true;
            this.chkSaveThirdCamPts.CheckedChanged += new System.EventHandler(this.chkSaveThirdCamPts_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(83, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "采样周期:";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(77, 116);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "曝光时间：";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(65, 141);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "峰值灵敏度：";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(65, 166);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 9;
            this.label7.Text = "光感灵敏度：";
            // 
            // nudSampleCycle
            // 
            this.nudSampleCycle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudSampleCycle.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSampleCycle.Location = new System.Drawing.Point(148, 88);
            this.nudSampleCycle.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.nudSampleCycle.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudSampleCycle.Name = "nudSampleCycle";
            this.nudSampleCycle.Size = new System.Drawing.Size(139, 21);
            this.nudSampleCycle.TabIndex = 10;
            this.nudSampleCycle.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudSampleCycle.ValueChanged += new System.EventHandler(this.nudSampleCycle_ValueChanged);
            // 
            // cbxExposureTime
            // 
            this.cbxExposureTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxExposureTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExposureTime.FormattingEnabled = true;
            this.cbxExposureTime.Items.AddRange(new object[] {
            "10us",
            "15us",
            "30us",
            "60us",
            "120us",
            "240us",
            "480us",
            "960us",
            "1920us",
            "2400us",
            "4900us",
            "9800us"});
            this.cbxExposureTime.Location = new System.Drawing.Point(148, 113);
            this.cbxExposureTime.Name = "cbxExposureTime";
            this.cbxExposureTime.Size = new System.Drawing.Size(139, 20);
            this.cbxExposureTime.TabIndex = 11;
            this.cbxExposureTime.SelectedIndexChanged += new System.EventHandler(this.cbxExposureTime_SelectedIndexChanged);
            // 
            // cbxMaxSenstivity
            // 
            this.cbxMaxSenstivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxMaxSenstivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMaxSenstivity.FormattingEnabled = true;
            this.cbxMaxSenstivity.Items.AddRange(new object[] {
            "1（最低）",
            "2",
            "3",
            "4",
            "5(最高）"});
            this.cbxMaxSenstivity.Location = new System.Drawing.Point(148, 138);
            this.cbxMaxSenstivity.Name = "cbxMaxSenstivity";
            this.cbxMaxSenstivity.Size = new System.Drawing.Size(139, 20);
            this.cbxMaxSenstivity.TabIndex = 12;
            this.cbxMaxSenstivity.SelectedIndexChanged += new System.EventHandler(this.cbxMaxSenstivity_SelectedIndexChanged);
            // 
            // cbxLightSensitivity
            // 
            this.cbxLightSensitivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxLightSensitivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLightSensitivity.FormattingEnabled = true;
            this.cbxLightSensitivity.Items.AddRange(new object[] {
            "高动态范围1（最低）",
            "高动态范围2",
            "高动态范围3",
            "高动态范围4（最高）"});
            this.cbxLightSensitivity.Location = new System.Drawing.Point(148, 163);
            this.cbxLightSensitivity.Name = "cbxLightSensitivity";
            this.cbxLightSensitivity.Size = new System.Drawing.Size(139, 20);
            this.cbxLightSensitivity.TabIndex = 13;
            this.cbxLightSensitivity.SelectedIndexChanged += new System.EventHandler(this.cbxLightSensitivity_SelectedIndexChanged);
            // 
            // btnSetSSZNParam
            // 
            this.btnSetSSZNParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSetSSZNParam.Location = new System.Drawing.Point(148, 213);
            this.btnSetSSZNParam.Name = "btnSetSSZNParam";
            this.btnSetSSZNParam.Size = new System.Drawing.Size(139, 27);
            this.btnSetSSZNParam.TabIndex = 14;
            this.btnSetSSZNParam.Text = "保存相机参数";
            this.btnSetSSZNParam.UseVisualStyleBackColor = true;
            this.btnSetSSZNParam.Click += new System.EventHandler(this.btnSetCamParam_Click);
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(65, 191);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 15;
            this.label13.Text = "降采样倍数：";
            // 
            // nudSSDownSample
            // 
            this.nudSSDownSample.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudSSDownSample.Location = new System.Drawing.Point(148, 188);
            this.nudSSDownSample.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSSDownSample.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSSDownSample.Name = "nudSSDownSample";
            this.nudSSDownSample.Size = new System.Drawing.Size(139, 21);
            this.nudSSDownSample.TabIndex = 31;
            this.nudSSDownSample.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSSDownSample.ValueChanged += new System.EventHandler(this.nudSSDownSample_ValueChanged);
            // 
            // gbHikControl
            // 
            this.gbHikControl.Controls.Add(this.tblHikParam);
            this.gbHikControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbHikControl.Location = new System.Drawing.Point(0, 51);
            this.gbHikControl.Name = "gbHikControl";
            this.gbHikControl.Size = new System.Drawing.Size(296, 386);
            this.gbHikControl.TabIndex = 5;
            this.gbHikControl.TabStop = false;
            this.gbHikControl.Text = "海康相机控制";
            // 
            // tblHikParam
            // 
            this.tblHikParam.ColumnCount = 2;
            this.tblHikParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblHikParam.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblHikParam.Controls.Add(this.btnHikConnect, 0, 0);
            this.tblHikParam.Controls.Add(this.btnHikDistConnect, 1, 0);
            this.tblHikParam.Controls.Add(this.rBPointCloudMode, 0, 2);
            this.tblHikParam.Controls.Add(this.rBOriImgMode, 1, 2);
            this.tblHikParam.Controls.Add(this.btnStopHikScan, 1, 1);
            this.tblHikParam.Controls.Add(this.btnStartHikScan, 0, 1);
            this.tblHikParam.Controls.Add(this.label1, 0, 3);
            this.tblHikParam.Controls.Add(this.label2, 0, 4);
            this.tblHikParam.Controls.Add(this.label8, 0, 8);
            this.tblHikParam.Controls.Add(this.nudCamAbsExposreTime, 1, 3);
            this.tblHikParam.Controls.Add(this.label9, 0, 9);
            this.tblHikParam.Controls.Add(this.nudROIHeight, 1, 8);
            this.tblHikParam.Controls.Add(this.nudROIOffsetY, 1, 9);
            this.tblHikParam.Controls.Add(this.nudGain, 1, 4);
            this.tblHikParam.Controls.Add(this.nudFrame, 1, 5);
            this.tblHikParam.Controls.Add(this.label11, 0, 7);
            this.tblHikParam.Controls.Add(this.nudTimeStampOffset, 1, 7);
            this.tblHikParam.Controls.Add(this.label14, 0, 12);
            this.tblHikParam.Controls.Add(this.nudHikDownSample, 1, 12);
            this.tblHikParam.Controls.Add(this.label15, 0, 10);
            this.tblHikParam.Controls.Add(this.label16, 0, 11);
            this.tblHikParam.Controls.Add(this.nudROIWidth, 1, 10);
            this.tblHikParam.Controls.Add(this.nudROIOffsetX, 1, 11);
            this.tblHikParam.Controls.Add(this.label3, 0, 5);
            this.tblHikParam.Controls.Add(this.label17, 0, 6);
            this.tblHikParam.Controls.Add(this.txtBxCamFrame, 1, 6);
            this.tblHikParam.Controls.Add(this.btnSetHikParam, 1, 13);
            this.tblHikParam.Controls.Add(this.btnResetParam, 0, 13);
            this.tblHikParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblHikParam.Location = new System.Drawing.Point(3, 17);
            this.tblHikParam.Name = "tblHikParam";
            this.tblHikParam.RowCount = 14;
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblHikParam.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblHikParam.Size = new System.Drawing.Size(290, 366);
            this.tblHikParam.TabIndex = 0;
            // 
            // btnHikConnect
            // 
            this.btnHikConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHikConnect.Location = new System.Drawing.Point(3, 3);
            this.btnHikConnect.Name = "btnHikConnect";
            this.btnHikConnect.Size = new System.Drawing.Size(139, 24);
            this.btnHikConnect.TabIndex = 1;
            this.btnHikConnect.Text = "连接相机";
            this.btnHikConnect.UseVisualStyleBackColor = true;
            this.btnHikConnect.Click += new System.EventHandler(this.btnHikConnect_Click);
            // 
            // btnHikDistConnect
            // 
            this.btnHikDistConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHikDistConnect.Enabled = false;
            this.btnHikDistConnect.Location = new System.Drawing.Point(148, 3);
            this.btnHikDistConnect.Name = "btnHikDistConnect";
            this.btnHikDistConnect.Size = new System.Drawing.Size(139, 24);
            this.btnHikDistConnect.TabIndex = 2;
            this.btnHikDistConnect.Text = "断开相机";
            this.btnHikDistConnect.UseVisualStyleBackColor = true;
            this.btnHikDistConnect.Click += new System.EventHandler(this.btnHikDistConnect_Click);
            // 
            // rBPointCloudMode
            // 
            this.rBPointCloudMode.AutoSize = true;
            this.rBPointCloudMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rBPointCloudMode.Location = new System.Drawing.Point(3, 63);
            this.rBPointCloudMode.Name = "rBPointCloudMode";
            this.rBPointCloudMode.Size = new System.Drawing.Size(139, 19);
            this.rBPointCloudMode.TabIndex = 15;
            this.rBPointCloudMode.TabStop = true;
            this.rBPointCloudMode.Text = "数据：点云";
            this.rBPointCloudMode.UseVisualStyleBackColor = true;
            this.rBPointCloudMode.CheckedChanged += new System.EventHandler(this.rBPointCloudMode_CheckedChanged);
            // 
            // rBOriImgMode
            // 
            this.rBOriImgMode.AutoSize = true;
            this.rBOriImgMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rBOriImgMode.Location = new System.Drawing.Point(148, 63);
            this.rBOriImgMode.Name = "rBOriImgMode";
            this.rBOriImgMode.Size = new System.Drawing.Size(139, 19);
            this.rBOriImgMode.TabIndex = 14;
            this.rBOriImgMode.TabStop = true;
            this.rBOriImgMode.Text = "数据：原图";
            this.rBOriImgMode.UseVisualStyleBackColor = true;
            this.rBOriImgMode.CheckedChanged += new System.EventHandler(this.rBOriImgMode_CheckedChanged);
            // 
            // btnStopHikScan
            // 
            this.btnStopHikScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStopHikScan.Location = new System.Drawing.Point(148, 33);
            this.btnStopHikScan.Name = "btnStopHikScan";
            this.btnStopHikScan.Size = new System.Drawing.Size(139, 24);
            this.btnStopHikScan.TabIndex = 4;
            this.btnStopHikScan.Text = "结束扫描";
            this.btnStopHikScan.UseVisualStyleBackColor = true;
            this.btnStopHikScan.Click += new System.EventHandler(this.btnStopHikScan_Click);
            // 
            // btnStartHikScan
            // 
            this.btnStartHikScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStartHikScan.Location = new System.Drawing.Point(3, 33);
            this.btnStartHikScan.Name = "btnStartHikScan";
            this.btnStartHikScan.Size = new System.Drawing.Size(139, 24);
            this.btnStartHikScan.TabIndex = 3;
            this.btnStartHikScan.Text = "开始扫描";
            this.btnStartHikScan.UseVisualStyleBackColor = true;
            this.btnStartHikScan.Click += new System.EventHandler(this.btnStartHikScan_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(83, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "曝光时间:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(83, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 17;
            this.label2.Text = "相机增益:";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(53, 216);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 19;
            this.label8.Text = "ROI（Height）:";
            // 
            // nudCamAbsExposreTime
            // 
            this.nudCamAbsExposreTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudCamAbsExposreTime.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudCamAbsExposreTime.Location = new System.Drawing.Point(148, 88);
            this.nudCamAbsExposreTime.Maximum = new decimal(new int[] { 80000, 0, 0, 0 });
            this.nudCamAbsExposreTime.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudCamAbsExposreTime.Name = "nudCamAbsExposreTime";
            this.nudCamAbsExposreTime.Size = new System.Drawing.Size(139, 21);
            this.nudCamAbsExposreTime.TabIndex = 20;
            this.nudCamAbsExposreTime.Value = new decimal(new int[] { 800, 0, 0, 0 });
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(47, 241);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(95, 12);
            this.label9.TabIndex = 22;
            this.label9.Text = "ROI（YOffset）:";
            // 
            // nudROIHeight
            // 
            this.nudROIHeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudROIHeight.Increment = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudROIHeight.Location = new System.Drawing.Point(148, 213);
            this.nudROIHeight.Maximum = new decimal(new int[] { 1456, 0, 0, 0 });
            this.nudROIHeight.Minimum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nudROIHeight.Name = "nudROIHeight";
            this.nudROIHeight.Size = new System.Drawing.Size(139, 21);
            this.nudROIHeight.TabIndex = 23;
            this.nudROIHeight.Value = new decimal(new int[] { 1456, 0, 0, 0 });
            this.nudROIHeight.ValueChanged += new System.EventHandler(this.nudROIHeight_ValueChanged);
            // 
            // nudROIOffsetY
            // 
            this.nudROIOffsetY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudROIOffsetY.Increment = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudROIOffsetY.Location = new System.Drawing.Point(148, 238);
            this.nudROIOffsetY.Maximum = new decimal(new int[] { 1328, 0, 0, 0 });
            this.nudROIOffsetY.Name = "nudROIOffsetY";
            this.nudROIOffsetY.Size = new System.Drawing.Size(139, 21);
            this.nudROIOffsetY.TabIndex = 24;
            this.nudROIOffsetY.ValueChanged += new System.EventHandler(this.nudROIOffsetY_ValueChanged);
            // 
            // nudGain
            // 
            this.nudGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.nudGain.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudGain.Location = new System.Drawing.Point(148, 113);
            this.nudGain.Maximum = new decimal(new int[] { 19, 0, 0, 0 });
            this.nudGain.Name = "nudGain";
            this.nudGain.Size = new System.Drawing.Size(139, 21);
            this.nudGain.TabIndex = 25;
            // 
            // nudFrame
            // 
            this.nudFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.nudFrame.Location = new System.Drawing.Point(148, 138);
            this.nudFrame.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudFrame.Name = "nudFrame";
            this.nudFrame.Size = new System.Drawing.Size(139, 21);
            this.nudFrame.TabIndex = 28;
            this.nudFrame.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(35, 191);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 12);
            this.label11.TabIndex = 29;
            this.label11.Text = "时间戳偏移（ms）:";
            // 
            // nudTimeStampOffset
            // 
            this.nudTimeStampOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudTimeStampOffset.Location = new System.Drawing.Point(148, 188);
            this.nudTimeStampOffset.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudTimeStampOffset.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudTimeStampOffset.Name = "nudTimeStampOffset";
            this.nudTimeStampOffset.Size = new System.Drawing.Size(139, 21);
            this.nudTimeStampOffset.TabIndex = 30;
            this.nudTimeStampOffset.Value = new decimal(new int[] { 50, 0, 0, -2147483648 });
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(65, 316);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 12);
            this.label14.TabIndex = 31;
            this.label14.Text = "降采样倍数：";
            // 
            // nudHikDownSample
            // 
            this.nudHikDownSample.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudHikDownSample.Location = new System.Drawing.Point(148, 313);
            this.nudHikDownSample.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudHikDownSample.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudHikDownSample.Name = "nudHikDownSample";
            this.nudHikDownSample.Size = new System.Drawing.Size(139, 21);
            this.nudHikDownSample.TabIndex = 32;
            this.nudHikDownSample.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(59, 266);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 12);
            this.label15.TabIndex = 33;
            this.label15.Text = "ROI（Width）:";
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(47, 291);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 12);
            this.label16.TabIndex = 34;
            this.label16.Text = "ROI（XOffset）:";
            // 
            // nudROIWidth
            // 
            this.nudROIWidth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudROIWidth.Increment = new decimal(new int[] { 64, 0, 0, 0 });
            this.nudROIWidth.Location = new System.Drawing.Point(148, 263);
            this.nudROIWidth.Maximum = new decimal(new int[] { 1920, 0, 0, 0 });
            this.nudROIWidth.Minimum = new decimal(new int[] { 192, 0, 0, 0 });
            this.nudROIWidth.Name = "nudROIWidth";
            this.nudROIWidth.Size = new System.Drawing.Size(139, 21);
            this.nudROIWidth.TabIndex = 35;
            this.nudROIWidth.Value = new decimal(new int[] { 1920, 0, 0, 0 });
            this.nudROIWidth.ValueChanged += new System.EventHandler(this.nudROIWidth_ValueChanged);
            // 
            // nudROIOffsetX
            // 
            this.nudROIOffsetX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudROIOffsetX.Increment = new decimal(new int[] { 64, 0, 0, 0 });
            this.nudROIOffsetX.Location = new System.Drawing.Point(148, 288);
            this.nudROIOffsetX.Maximum = new decimal(new int[] { 1728, 0, 0, 0 });
            this.nudROIOffsetX.Name = "nudROIOffsetX";
            this.nudROIOffsetX.Size = new System.Drawing.Size(139, 21);
            this.nudROIOffsetX.TabIndex = 36;
            this.nudROIOffsetX.ValueChanged += new System.EventHandler(this.nudROIOffsetX_ValueChanged);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(83, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 18;
            this.label3.Text = "相机帧率:";
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(59, 166);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(83, 12);
            this.label17.TabIndex = 18;
            this.label17.Text = "最大可达帧率:";
            // 
            // txtBxCamFrame
            // 
            this.txtBxCamFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxCamFrame.Location = new System.Drawing.Point(148, 163);
            this.txtBxCamFrame.Name = "txtBxCamFrame";
            this.txtBxCamFrame.ReadOnly = true;
            this.txtBxCamFrame.Size = new System.Drawing.Size(139, 21);
            this.txtBxCamFrame.TabIndex = 38;
            // 
            // btnSetHikParam
            // 
            this.btnSetHikParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSetHikParam.Location = new System.Drawing.Point(148, 338);
            this.btnSetHikParam.Name = "btnSetHikParam";
            this.btnSetHikParam.Size = new System.Drawing.Size(139, 25);
            this.btnSetHikParam.TabIndex = 21;
            this.btnSetHikParam.Text = "设置当前相机参数";
            this.btnSetHikParam.UseVisualStyleBackColor = true;
            this.btnSetHikParam.Click += new System.EventHandler(this.btnSetHikParam_Click);
            // 
            // btnResetParam
            // 
            this.btnResetParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnResetParam.Location = new System.Drawing.Point(3, 338);
            this.btnResetParam.Name = "btnResetParam";
            this.btnResetParam.Size = new System.Drawing.Size(139, 25);
            this.btnResetParam.TabIndex = 37;
            this.btnResetParam.Text = "恢复默认参数";
            this.btnResetParam.UseVisualStyleBackColor = true;
            this.btnResetParam.Click += new System.EventHandler(this.btnResetParam_Click);
            // 
            // tblCamType
            // 
            this.tblCamType.ColumnCount = 2;
            this.tblCamType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblCamType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblCamType.Controls.Add(this.label12, 0, 1);
            this.tblCamType.Controls.Add(this.label10, 0, 0);
            this.tblCamType.Controls.Add(this.txtBxCamPosition, 1, 1);
            this.tblCamType.Controls.Add(this.txtBxLaserCamType, 1, 0);
            this.tblCamType.Dock = System.Windows.Forms.DockStyle.Top;
            this.tblCamType.Location = new System.Drawing.Point(0, 0);
            this.tblCamType.Name = "tblCamType";
            this.tblCamType.RowCount = 2;
            this.tblCamType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblCamType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblCamType.Size = new System.Drawing.Size(296, 51);
            this.tblCamType.TabIndex = 7;
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(38, 32);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(107, 12);
            this.label12.TabIndex = 13;
            this.label12.Text = "线扫相机安装位置:";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(62, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 12);
            this.label10.TabIndex = 7;
            this.label10.Text = "线扫相机型号:";
            // 
            // txtBxCamPosition
            // 
            this.txtBxCamPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxCamPosition.Location = new System.Drawing.Point(151, 28);
            this.txtBxCamPosition.Name = "txtBxCamPosition";
            this.txtBxCamPosition.ReadOnly = true;
            this.txtBxCamPosition.Size = new System.Drawing.Size(142, 21);
            this.txtBxCamPosition.TabIndex = 38;
            // 
            // txtBxLaserCamType
            // 
            this.txtBxLaserCamType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxLaserCamType.Location = new System.Drawing.Point(151, 3);
            this.txtBxLaserCamType.Name = "txtBxLaserCamType";
            this.txtBxLaserCamType.ReadOnly = true;
            this.txtBxLaserCamType.Size = new System.Drawing.Size(142, 21);
            this.txtBxLaserCamType.TabIndex = 38;
            // 
            // panelForShow
            // 
            this.panelForShow.Controls.Add(this.btnOpenPC);
            this.panelForShow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelForShow.Location = new System.Drawing.Point(0, 737);
            this.panelForShow.Name = "panelForShow";
            this.panelForShow.Size = new System.Drawing.Size(296, 32);
            this.panelForShow.TabIndex = 4;
            // 
            // btnOpenPC
            // 
            this.btnOpenPC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOpenPC.Location = new System.Drawing.Point(0, 0);
            this.btnOpenPC.Name = "btnOpenPC";
            this.btnOpenPC.Size = new System.Drawing.Size(296, 32);
            this.btnOpenPC.TabIndex = 4;
            this.btnOpenPC.Text = "打开并显示点云";
            this.btnOpenPC.UseVisualStyleBackColor = true;
            this.btnOpenPC.Click += new System.EventHandler(this.btnOpenPC_Click);
            // 
            // pnlHik2DImgShow
            // 
            this.pnlHik2DImgShow.AutoScroll = true;
            this.pnlHik2DImgShow.AutoScrollMinSize = new System.Drawing.Size(960, 728);
            this.pnlHik2DImgShow.AutoSize = true;
            this.pnlHik2DImgShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHik2DImgShow.Location = new System.Drawing.Point(296, 0);
            this.pnlHik2DImgShow.Name = "pnlHik2DImgShow";
            this.pnlHik2DImgShow.Size = new System.Drawing.Size(848, 769);
            this.pnlHik2DImgShow.TabIndex = 6;
            // 
            // FrmThridCamControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1144, 769);
            this.Controls.Add(this.pnlHik2DImgShow);
            this.Controls.Add(this.pnlSet);
            this.Name = "FrmThridCamControl";
            this.Text = "第三方相机控制";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmThirdCamControl_FormClosing);
            this.pnlSet.ResumeLayout(false);
            this.gbSSZNControl.ResumeLayout(false);
            this.tblSSZNControl.ResumeLayout(false);
            this.tblSSZNControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSampleCycle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSSDownSample)).EndInit();
            this.gbHikControl.ResumeLayout(false);
            this.tblHikParam.ResumeLayout(false);
            this.tblHikParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCamAbsExposreTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIOffsetY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeStampOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHikDownSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudROIOffsetX)).EndInit();
            this.tblCamType.ResumeLayout(false);
            this.tblCamType.PerformLayout();
            this.panelForShow.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOpenPC;
        private System.Windows.Forms.Panel panelForShow;
        private System.Windows.Forms.GroupBox gbHikControl;
        private System.Windows.Forms.Panel pnlHik2DImgShow;
        private System.Windows.Forms.TableLayoutPanel tblHikParam;
        private System.Windows.Forms.Button btnHikDistConnect;
        private System.Windows.Forms.Button btnHikConnect;
        private System.Windows.Forms.Button btnStopHikScan;
        private System.Windows.Forms.Button btnStartHikScan;
        private System.Windows.Forms.RadioButton rBPointCloudMode;
        private System.Windows.Forms.RadioButton rBOriImgMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudCamAbsExposreTime;
        private System.Windows.Forms.Button btnSetHikParam;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TableLayoutPanel tblCamType;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudROIHeight;
        private System.Windows.Forms.NumericUpDown nudROIOffsetY;
        private System.Windows.Forms.NumericUpDown nudGain;
        private System.Windows.Forms.NumericUpDown nudFrame;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudTimeStampOffset;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nudHikDownSample;
        private System.Windows.Forms.Panel pnlSet;
        private System.Windows.Forms.GroupBox gbSSZNControl;
        private System.Windows.Forms.TableLayoutPanel tblSSZNControl;
        private System.Windows.Forms.Button btnStopSSZNScan;
        private System.Windows.Forms.Button btnStartSSZNScan;
        private System.Windows.Forms.Button btnDisconnctSSCam;
        private System.Windows.Forms.Button btnConnectSSCam;
        private System.Windows.Forms.CheckBox chkSaveThirdCamPts;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudSampleCycle;
        private System.Windows.Forms.ComboBox cbxExposureTime;
        private System.Windows.Forms.ComboBox cbxMaxSenstivity;
        private System.Windows.Forms.ComboBox cbxLightSensitivity;
        private System.Windows.Forms.Button btnSetSSZNParam;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown nudSSDownSample;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown nudROIWidth;
        private System.Windows.Forms.NumericUpDown nudROIOffsetX;
        private System.Windows.Forms.Button btnResetParam;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtBxCamFrame;
        private System.Windows.Forms.TextBox txtBxCamPosition;
        private System.Windows.Forms.TextBox txtBxLaserCamType;
    }
}
