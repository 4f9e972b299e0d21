namespace EvneTo
{
    partial class frmGetPointCloudPara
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
            this.numCacheSize = new System.Windows.Forms.NumericUpDown();
            this.lbCacheSize = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numMinDis = new System.Windows.Forms.NumericUpDown();
            this.btnOpenShowCloudPcd = new System.Windows.Forms.Button();
            this.btnDetectWeld = new System.Windows.Forms.Button();
            this.panelPara = new System.Windows.Forms.Panel();
            this.gBScanParam = new System.Windows.Forms.GroupBox();
            this.btnBoxColumnVision = new System.Windows.Forms.Button();
            this.ckbBoostFrameRate = new System.Windows.Forms.CheckBox();
            this.chkFastAlg = new System.Windows.Forms.CheckBox();
            this.lbRobotIdx = new System.Windows.Forms.Label();
            this.cbxRobotIdx = new System.Windows.Forms.ComboBox();
            this.btnStopScan = new System.Windows.Forms.Button();
            this.btnStartScan = new System.Windows.Forms.Button();
            this.btnSavePara = new System.Windows.Forms.Button();
            this.nudImgTimeStampOffset = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numSamplingSize = new System.Windows.Forms.NumericUpDown();
            this.lblImgTimeStampOffset = new System.Windows.Forms.Label();
            this.chkCalcSegment = new System.Windows.Forms.CheckBox();
            this.numMaxLen = new System.Windows.Forms.NumericUpDown();
            this.lbMinLen = new System.Windows.Forms.Label();
            this.numMinLen = new System.Windows.Forms.NumericUpDown();
            this.lbMaxLen = new System.Windows.Forms.Label();
            this.grpdetectDebug = new System.Windows.Forms.GroupBox();
            this.btnCloudDir = new System.Windows.Forms.Button();
            this.btnRegistDetect = new System.Windows.Forms.Button();
            this.btnLoadCadBufData = new System.Windows.Forms.Button();
            this.btnDetect = new System.Windows.Forms.Button();
            this.rBTest = new System.Windows.Forms.RadioButton();
            this.rBAllWindow = new System.Windows.Forms.RadioButton();
            this.nudCycleNum = new System.Windows.Forms.NumericUpDown();
            this.rBRegistRes = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.rBOneWindow = new System.Windows.Forms.RadioButton();
            this.rbNoWindow = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numCacheSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinDis)).BeginInit();
            this.panelPara.SuspendLayout();
            this.gBScanParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudImgTimeStampOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSamplingSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinLen)).BeginInit();
            this.grpdetectDebug.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCycleNum)).BeginInit();
            this.SuspendLayout();
            // 
            // numCacheSize
            // 
            this.numCacheSize.Location = new System.Drawing.Point(187, 11);
            this.numCacheSize.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numCacheSize.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numCacheSize.Name = "numCacheSize";
            this.numCacheSize.Size = new System.Drawing.Size(120, 21);
            this.numCacheSize.TabIndex = 2;
            this.numCacheSize.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // lbCacheSize
            // 
            this.lbCacheSize.AutoSize = true;
            this.lbCacheSize.Location = new System.Drawing.Point(9, 20);
            this.lbCacheSize.Name = "lbCacheSize";
            this.lbCacheSize.Size = new System.Drawing.Size(53, 12);
            this.lbCacheSize.TabIndex = 3;
            this.lbCacheSize.Text = "缓存大小";
            this.lbCacheSize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCacheSize_MouseDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "采集时的最小距离间隔（mm）";
            // 
            // numMinDis
            // 
            this.numMinDis.DecimalPlaces = 2;
            this.numMinDis.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numMinDis.Location = new System.Drawing.Point(187, 38);
            this.numMinDis.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numMinDis.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numMinDis.Name = "numMinDis";
            this.numMinDis.Size = new System.Drawing.Size(120, 21);
            this.numMinDis.TabIndex = 5;
            this.numMinDis.Value = new decimal(new int[] { 10, 0, 0, 131072 });
            // 
            // btnOpenShowCloudPcd
            // 
            this.btnOpenShowCloudPcd.Location = new System.Drawing.Point(185, 15);
            this.btnOpenShowCloudPcd.Name = "btnOpenShowCloudPcd";
            this.btnOpenShowCloudPcd.Size = new System.Drawing.Size(129, 28);
            this.btnOpenShowCloudPcd.TabIndex = 10;
            this.btnOpenShowCloudPcd.Text = "打开并显示点云";
            this.btnOpenShowCloudPcd.UseVisualStyleBackColor = true;
            this.btnOpenShowCloudPcd.Click += new System.EventHandler(this.btnOpenShowCloudPcd_Click);
            // 
            // btnDetectWeld
            // 
            this.btnDetectWeld.Location = new System.Drawing.Point(185, 52);
            this.btnDetectWeld.Name = "btnDetectWeld";
            this.btnDetectWeld.Size = new System.Drawing.Size(130, 28);
            this.btnDetectWeld.TabIndex = 12;
            this.btnDetectWeld.Text = "二\\三平面\\搭接识别";
            this.btnDetectWeld.UseVisualStyleBackColor = true;
            this.btnDetectWeld.Click += new System.EventHandler(this.btnDetectWeld_Click);
            // 
            // panelPara
            // 
            this.panelPara.Controls.Add(this.gBScanParam);
            this.panelPara.Controls.Add(this.grpdetectDebug);
            this.panelPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPara.Location = new System.Drawing.Point(0, 0);
            this.panelPara.Name = "panelPara";
            this.panelPara.Size = new System.Drawing.Size(363, 610);
            this.panelPara.TabIndex = 13;
            // 
            // gBScanParam
            // 
            this.gBScanParam.Controls.Add(this.btnBoxColumnVision);
            this.gBScanParam.Controls.Add(this.ckbBoostFrameRate);
            this.gBScanParam.Controls.Add(this.chkFastAlg);
            this.gBScanParam.Controls.Add(this.lbRobotIdx);
            this.gBScanParam.Controls.Add(this.cbxRobotIdx);
            this.gBScanParam.Controls.Add(this.btnStopScan);
            this.gBScanParam.Controls.Add(this.btnStartScan);
            this.gBScanParam.Controls.Add(this.numMinDis);
            this.gBScanParam.Controls.Add(this.label2);
            this.gBScanParam.Controls.Add(this.btnSavePara);
            this.gBScanParam.Controls.Add(this.numCacheSize);
            this.gBScanParam.Controls.Add(this.lbCacheSize);
            this.gBScanParam.Controls.Add(this.nudImgTimeStampOffset);
            this.gBScanParam.Controls.Add(this.label10);
            this.gBScanParam.Controls.Add(this.numSamplingSize);
            this.gBScanParam.Controls.Add(this.lblImgTimeStampOffset);
            this.gBScanParam.Controls.Add(this.chkCalcSegment);
            this.gBScanParam.Controls.Add(this.numMaxLen);
            this.gBScanParam.Controls.Add(this.lbMinLen);
            this.gBScanParam.Controls.Add(this.numMinLen);
            this.gBScanParam.Controls.Add(this.lbMaxLen);
            this.gBScanParam.Location = new System.Drawing.Point(12, 225);
            this.gBScanParam.Name = "gBScanParam";
            this.gBScanParam.Size = new System.Drawing.Size(332, 352);
            this.gBScanParam.TabIndex = 50;
            this.gBScanParam.TabStop = false;
            this.gBScanParam.Text = "扫描参数";
            // 
            // btnBoxColumnVision
            // 
            this.btnBoxColumnVision.Location = new System.Drawing.Point(9, 260);
            this.btnBoxColumnVision.Name = "btnBoxColumnVision";
            this.btnBoxColumnVision.Size = new System.Drawing.Size(120, 23);
            this.btnBoxColumnVision.TabIndex = 50;
            this.btnBoxColumnVision.Text = "切换箱型柱视距";
            this.btnBoxColumnVision.UseVisualStyleBackColor = true;
            this.btnBoxColumnVision.Click += new System.EventHandler(this.btnBoxColumnVision_Click);
            // 
            // ckbBoostFrameRate
            // 
            this.ckbBoostFrameRate.AutoSize = true;
            this.ckbBoostFrameRate.Location = new System.Drawing.Point(11, 201);
            this.ckbBoostFrameRate.Name = "ckbBoostFrameRate";
            this.ckbBoostFrameRate.Size = new System.Drawing.Size(96, 16);
            this.ckbBoostFrameRate.TabIndex = 49;
            this.ckbBoostFrameRate.Text = "启用帧率提升";
            this.ckbBoostFrameRate.UseVisualStyleBackColor = true;
            // 
            // chkFastAlg
            // 
            this.chkFastAlg.AutoSize = true;
            this.chkFastAlg.Location = new System.Drawing.Point(11, 223);
            this.chkFastAlg.Name = "chkFastAlg";
            this.chkFastAlg.Size = new System.Drawing.Size(96, 16);
            this.chkFastAlg.TabIndex = 49;
            this.chkFastAlg.Text = "启用快速算法";
            this.chkFastAlg.UseVisualStyleBackColor = true;
            // 
            // lbRobotIdx
            // 
            this.lbRobotIdx.AutoSize = true;
            this.lbRobotIdx.Location = new System.Drawing.Point(10, 180);
            this.lbRobotIdx.Name = "lbRobotIdx";
            this.lbRobotIdx.Size = new System.Drawing.Size(65, 12);
            this.lbRobotIdx.TabIndex = 25;
            this.lbRobotIdx.Text = "机械臂编号";
            // 
            // cbxRobotIdx
            // 
            this.cbxRobotIdx.FormattingEnabled = true;
            this.cbxRobotIdx.Location = new System.Drawing.Point(187, 177);
            this.cbxRobotIdx.Name = "cbxRobotIdx";
            this.cbxRobotIdx.Size = new System.Drawing.Size(120, 20);
            this.cbxRobotIdx.TabIndex = 26;
            this.cbxRobotIdx.SelectedIndexChanged += new System.EventHandler(this.cbxRobotIdx_SelectedIndexChanged);
            // 
            // btnStopScan
            // 
            this.btnStopScan.Location = new System.Drawing.Point(188, 260);
            this.btnStopScan.Name = "btnStopScan";
            this.btnStopScan.Size = new System.Drawing.Size(119, 23);
            this.btnStopScan.TabIndex = 31;
            this.btnStopScan.Text = "结束扫描";
            this.btnStopScan.UseVisualStyleBackColor = true;
            this.btnStopScan.Click += new System.EventHandler(this.btnStopScan_Click);
            // 
            // btnStartScan
            // 
            this.btnStartScan.Location = new System.Drawing.Point(187, 232);
            this.btnStartScan.Name = "btnStartScan";
            this.btnStartScan.Size = new System.Drawing.Size(120, 23);
            this.btnStartScan.TabIndex = 32;
            this.btnStartScan.Text = "开始扫描";
            this.btnStartScan.UseVisualStyleBackColor = true;
            this.btnStartScan.Click += new System.EventHandler(this.btnStartScan_Click);
            // 
            // btnSavePara
            // 
            this.btnSavePara.Location = new System.Drawing.Point(187, 203);
            this.btnSavePara.Name = "btnSavePara";
            this.btnSavePara.Size = new System.Drawing.Size(120, 23);
            this.btnSavePara.TabIndex = 30;
            this.btnSavePara.Text = "保存扫描参数";
            this.btnSavePara.UseVisualStyleBackColor = true;
            this.btnSavePara.Click += new System.EventHandler(this.btnSavePara_Click);
            // 
            // nudImgTimeStampOffset
            // 
            this.nudImgTimeStampOffset.Location = new System.Drawing.Point(187, 149);
            this.nudImgTimeStampOffset.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudImgTimeStampOffset.Name = "nudImgTimeStampOffset";
            this.nudImgTimeStampOffset.Size = new System.Drawing.Size(120, 21);
            this.nudImgTimeStampOffset.TabIndex = 48;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 12);
            this.label10.TabIndex = 27;
            this.label10.Text = "单线降采样尺寸";
            // 
            // numSamplingSize
            // 
            this.numSamplingSize.Location = new System.Drawing.Point(187, 65);
            this.numSamplingSize.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numSamplingSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSamplingSize.Name = "numSamplingSize";
            this.numSamplingSize.Size = new System.Drawing.Size(120, 21);
            this.numSamplingSize.TabIndex = 28;
            this.numSamplingSize.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // lblImgTimeStampOffset
            // 
            this.lblImgTimeStampOffset.AutoSize = true;
            this.lblImgTimeStampOffset.Location = new System.Drawing.Point(9, 158);
            this.lblImgTimeStampOffset.Name = "lblImgTimeStampOffset";
            this.lblImgTimeStampOffset.Size = new System.Drawing.Size(89, 12);
            this.lblImgTimeStampOffset.TabIndex = 20;
            this.lblImgTimeStampOffset.Text = "时间戳偏移(ms)";
            // 
            // chkCalcSegment
            // 
            this.chkCalcSegment.AutoSize = true;
            this.chkCalcSegment.Location = new System.Drawing.Point(9, 90);
            this.chkCalcSegment.Name = "chkCalcSegment";
            this.chkCalcSegment.Size = new System.Drawing.Size(96, 16);
            this.chkCalcSegment.TabIndex = 40;
            this.chkCalcSegment.Text = "提取线段端点";
            this.chkCalcSegment.UseVisualStyleBackColor = true;
            // 
            // numMaxLen
            // 
            this.numMaxLen.Location = new System.Drawing.Point(187, 122);
            this.numMaxLen.Name = "numMaxLen";
            this.numMaxLen.Size = new System.Drawing.Size(120, 21);
            this.numMaxLen.TabIndex = 44;
            // 
            // lbMinLen
            // 
            this.lbMinLen.AutoSize = true;
            this.lbMinLen.Location = new System.Drawing.Point(9, 109);
            this.lbMinLen.Name = "lbMinLen";
            this.lbMinLen.Size = new System.Drawing.Size(53, 12);
            this.lbMinLen.TabIndex = 41;
            this.lbMinLen.Text = "最小长度";
            // 
            // numMinLen
            // 
            this.numMinLen.Location = new System.Drawing.Point(187, 95);
            this.numMinLen.Name = "numMinLen";
            this.numMinLen.Size = new System.Drawing.Size(119, 21);
            this.numMinLen.TabIndex = 43;
            // 
            // lbMaxLen
            // 
            this.lbMaxLen.AutoSize = true;
            this.lbMaxLen.Location = new System.Drawing.Point(9, 131);
            this.lbMaxLen.Name = "lbMaxLen";
            this.lbMaxLen.Size = new System.Drawing.Size(53, 12);
            this.lbMaxLen.TabIndex = 42;
            this.lbMaxLen.Text = "最大长度";
            // 
            // grpdetectDebug
            // 
            this.grpdetectDebug.Controls.Add(this.btnCloudDir);
            this.grpdetectDebug.Controls.Add(this.btnRegistDetect);
            this.grpdetectDebug.Controls.Add(this.btnLoadCadBufData);
            this.grpdetectDebug.Controls.Add(this.btnDetect);
            this.grpdetectDebug.Controls.Add(this.rBTest);
            this.grpdetectDebug.Controls.Add(this.rBAllWindow);
            this.grpdetectDebug.Controls.Add(this.nudCycleNum);
            this.grpdetectDebug.Controls.Add(this.rBRegistRes);
            this.grpdetectDebug.Controls.Add(this.label9);
            this.grpdetectDebug.Controls.Add(this.rBOneWindow);
            this.grpdetectDebug.Controls.Add(this.rbNoWindow);
            this.grpdetectDebug.Controls.Add(this.btnDetectWeld);
            this.grpdetectDebug.Controls.Add(this.btnOpenShowCloudPcd);
            this.grpdetectDebug.Location = new System.Drawing.Point(12, 12);
            this.grpdetectDebug.Name = "grpdetectDebug";
            this.grpdetectDebug.Size = new System.Drawing.Size(332, 207);
            this.grpdetectDebug.TabIndex = 49;
            this.grpdetectDebug.TabStop = false;
            this.grpdetectDebug.Text = "识别调试";
            // 
            // btnCloudDir
            // 
            this.btnCloudDir.Location = new System.Drawing.Point(12, 152);
            this.btnCloudDir.Name = "btnCloudDir";
            this.btnCloudDir.Size = new System.Drawing.Size(133, 28);
            this.btnCloudDir.TabIndex = 47;
            this.btnCloudDir.Text = "打开批量识别文件夹";
            this.btnCloudDir.UseVisualStyleBackColor = true;
            this.btnCloudDir.Click += new System.EventHandler(this.btnCloudDir_Click);
            // 
            // btnRegistDetect
            // 
            this.btnRegistDetect.Location = new System.Drawing.Point(185, 121);
            this.btnRegistDetect.Name = "btnRegistDetect";
            this.btnRegistDetect.Size = new System.Drawing.Size(129, 28);
            this.btnRegistDetect.TabIndex = 46;
            this.btnRegistDetect.Text = "配准识别";
            this.btnRegistDetect.UseVisualStyleBackColor = true;
            this.btnRegistDetect.Click += new System.EventHandler(this.btnRegistDetect_Click);
            // 
            // btnLoadCadBufData
            // 
            this.btnLoadCadBufData.Location = new System.Drawing.Point(185, 155);
            this.btnLoadCadBufData.Name = "btnLoadCadBufData";
            this.btnLoadCadBufData.Size = new System.Drawing.Size(129, 28);
            this.btnLoadCadBufData.TabIndex = 44;
            this.btnLoadCadBufData.Text = "导入buf文件";
            this.btnLoadCadBufData.UseVisualStyleBackColor = true;
            this.btnLoadCadBufData.Click += new System.EventHandler(this.btnLoadCadBufData_Click);
            // 
            // btnDetect
            // 
            this.btnDetect.Location = new System.Drawing.Point(185, 87);
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.Size = new System.Drawing.Size(129, 28);
            this.btnDetect.TabIndex = 42;
            this.btnDetect.Text = "对接\\圆弧\\通用识别";
            this.btnDetect.UseVisualStyleBackColor = true;
            this.btnDetect.Click += new System.EventHandler(this.btnDetect_Click);
            // 
            // rBTest
            // 
            this.rBTest.AutoSize = true;
            this.rBTest.Location = new System.Drawing.Point(7, 108);
            this.rBTest.Name = "rBTest";
            this.rBTest.Size = new System.Drawing.Size(71, 16);
            this.rBTest.TabIndex = 41;
            this.rBTest.TabStop = true;
            this.rBTest.Text = "临时测试";
            this.rBTest.UseVisualStyleBackColor = true;
            this.rBTest.CheckedChanged += new System.EventHandler(this.rBTest_CheckedChanged);
            // 
            // rBAllWindow
            // 
            this.rBAllWindow.AutoSize = true;
            this.rBAllWindow.Location = new System.Drawing.Point(7, 86);
            this.rBAllWindow.Name = "rBAllWindow";
            this.rBAllWindow.Size = new System.Drawing.Size(59, 16);
            this.rBAllWindow.TabIndex = 16;
            this.rBAllWindow.TabStop = true;
            this.rBAllWindow.Text = "全弹窗";
            this.rBAllWindow.UseVisualStyleBackColor = true;
            this.rBAllWindow.CheckedChanged += new System.EventHandler(this.rBAllWindow_CheckedChanged);
            // 
            // nudCycleNum
            // 
            this.nudCycleNum.Location = new System.Drawing.Point(97, 101);
            this.nudCycleNum.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudCycleNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCycleNum.Name = "nudCycleNum";
            this.nudCycleNum.Size = new System.Drawing.Size(60, 21);
            this.nudCycleNum.TabIndex = 39;
            this.nudCycleNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rBRegistRes
            // 
            this.rBRegistRes.AutoSize = true;
            this.rBRegistRes.Location = new System.Drawing.Point(7, 64);
            this.rBRegistRes.Name = "rBRegistRes";
            this.rBRegistRes.Size = new System.Drawing.Size(71, 16);
            this.rBRegistRes.TabIndex = 15;
            this.rBRegistRes.TabStop = true;
            this.rBRegistRes.Text = "局部结果";
            this.rBRegistRes.UseVisualStyleBackColor = true;
            this.rBRegistRes.CheckedChanged += new System.EventHandler(this.rBRegistRes_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(101, 86);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 40;
            this.label9.Text = "循环次数";
            // 
            // rBOneWindow
            // 
            this.rBOneWindow.AutoSize = true;
            this.rBOneWindow.Location = new System.Drawing.Point(7, 43);
            this.rBOneWindow.Name = "rBOneWindow";
            this.rBOneWindow.Size = new System.Drawing.Size(83, 16);
            this.rBOneWindow.TabIndex = 14;
            this.rBOneWindow.TabStop = true;
            this.rBOneWindow.Text = "弹一个结果";
            this.rBOneWindow.UseVisualStyleBackColor = true;
            this.rBOneWindow.CheckedChanged += new System.EventHandler(this.rBOneWindow_CheckedChanged);
            // 
            // rbNoWindow
            // 
            this.rbNoWindow.AutoSize = true;
            this.rbNoWindow.Location = new System.Drawing.Point(7, 21);
            this.rbNoWindow.Name = "rbNoWindow";
            this.rbNoWindow.Size = new System.Drawing.Size(59, 16);
            this.rbNoWindow.TabIndex = 13;
            this.rbNoWindow.TabStop = true;
            this.rbNoWindow.Text = "无弹窗";
            this.rbNoWindow.UseVisualStyleBackColor = true;
            this.rbNoWindow.CheckedChanged += new System.EventHandler(this.rbNoWindow_CheckedChanged);
            // 
            // frmGetPointCloudPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 610);
            this.Controls.Add(this.panelPara);
            this.MaximumSize = new System.Drawing.Size(379, 860);
            this.MinimumSize = new System.Drawing.Size(379, 628);
            this.Name = "frmGetPointCloudPara";
            this.Text = "frmPointCloud";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPointCloud_FormClosing);
            this.Load += new System.EventHandler(this.frmGetPointCloudPara_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCacheSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinDis)).EndInit();
            this.panelPara.ResumeLayout(false);
            this.gBScanParam.ResumeLayout(false);
            this.gBScanParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudImgTimeStampOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSamplingSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinLen)).EndInit();
            this.grpdetectDebug.ResumeLayout(false);
            this.grpdetectDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCycleNum)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NumericUpDown numCacheSize;
        private System.Windows.Forms.Label lbCacheSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numMinDis;
        private System.Windows.Forms.Button btnOpenShowCloudPcd;
        private System.Windows.Forms.Button btnDetectWeld;
        private System.Windows.Forms.Panel panelPara;
        private System.Windows.Forms.ComboBox cbxRobotIdx;
        private System.Windows.Forms.Label lbRobotIdx;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numSamplingSize;
        private System.Windows.Forms.Button btnSavePara;
        private System.Windows.Forms.Button btnStartScan;
        private System.Windows.Forms.Button btnStopScan;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nudCycleNum;
        private System.Windows.Forms.NumericUpDown numMaxLen;
        private System.Windows.Forms.NumericUpDown numMinLen;
        private System.Windows.Forms.Label lbMaxLen;
        private System.Windows.Forms.Label lbMinLen;
        private System.Windows.Forms.CheckBox chkCalcSegment;
        private System.Windows.Forms.NumericUpDown nudImgTimeStampOffset;
        private System.Windows.Forms.Label lblImgTimeStampOffset;
        private System.Windows.Forms.GroupBox grpdetectDebug;
        private System.Windows.Forms.RadioButton rBAllWindow;
        private System.Windows.Forms.RadioButton rBRegistRes;
        private System.Windows.Forms.RadioButton rBOneWindow;
        private System.Windows.Forms.RadioButton rbNoWindow;
        private System.Windows.Forms.GroupBox gBScanParam;
        private System.Windows.Forms.CheckBox chkFastAlg;
        private System.Windows.Forms.CheckBox ckbBoostFrameRate;
        private System.Windows.Forms.RadioButton rBTest;
        private System.Windows.Forms.Button btnDetect;
        private System.Windows.Forms.Button btnLoadCadBufData;
        private System.Windows.Forms.Button btnCloudDir;
        private System.Windows.Forms.Button btnRegistDetect;
        private System.Windows.Forms.Button btnBoxColumnVision;
    }
}
