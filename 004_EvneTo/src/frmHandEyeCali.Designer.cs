namespace EvneTo
{
    partial class frmHandEyeCali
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.btnReturn = new System.Windows.Forms.Button();
            this.btnChangeView = new System.Windows.Forms.Button();
            this.tlpRobotIdx = new System.Windows.Forms.TableLayoutPanel();
            this.lblRobotIdx = new System.Windows.Forms.Label();
            this.cbxRobotIdx = new System.Windows.Forms.ComboBox();
            this.gbStep3 = new System.Windows.Forms.GroupBox();
            this.tlpStep3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCalcMatrix = new System.Windows.Forms.Button();
            this.tlpBtnBox = new System.Windows.Forms.TableLayoutPanel();
            this.gbStep0 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAutoExposure = new System.Windows.Forms.Button();
            this.cbxHandEyeModel = new System.Windows.Forms.ComboBox();
            this.lblHandEyeModel = new System.Windows.Forms.Label();
            this.tlpCleanData = new System.Windows.Forms.TableLayoutPanel();
            this.btnClearData = new System.Windows.Forms.Button();
            this.gbStep1 = new System.Windows.Forms.GroupBox();
            this.tlpStep1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblTcp = new System.Windows.Forms.Label();
            this.btnHandEyeTcp = new System.Windows.Forms.Button();
            this.gbStep2 = new System.Windows.Forms.GroupBox();
            this.tlpStep2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnHandEyeLaser = new System.Windows.Forms.Button();
            this.btnDeleteOneData = new System.Windows.Forms.Button();
            this.listViewProbot = new System.Windows.Forms.ListView();
            this.Numb = new System.Windows.Forms.ColumnHeader();
            this.Flange = new System.Windows.Forms.ColumnHeader();
            this.Camera = new System.Windows.Forms.ColumnHeader();
            this.tlpRobotIdx.SuspendLayout();
            this.gbStep3.SuspendLayout();
            this.tlpStep3.SuspendLayout();
            this.tlpBtnBox.SuspendLayout();
            this.gbStep0.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpCleanData.SuspendLayout();
            this.gbStep1.SuspendLayout();
            this.tlpStep1.SuspendLayout();
            this.gbStep2.SuspendLayout();
            this.tlpStep2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReturn
            // 
            this.btnReturn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnReturn.Location = new System.Drawing.Point(141, 2);
            this.btnReturn.Margin = new System.Windows.Forms.Padding(2);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(135, 37);
            this.btnReturn.TabIndex = 18;
            this.btnReturn.Text = "返回主界面";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // btnChangeView
            // 
            this.btnChangeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnChangeView.Location = new System.Drawing.Point(2, 2);
            this.btnChangeView.Margin = new System.Windows.Forms.Padding(2);
            this.btnChangeView.Name = "btnChangeView";
            this.btnChangeView.Size = new System.Drawing.Size(135, 37);
            this.btnChangeView.TabIndex = 19;
            this.btnChangeView.Text = "切换为高视距";
            this.btnChangeView.UseVisualStyleBackColor = true;
            this.btnChangeView.Click += new System.EventHandler(this.btnChangeView_Click);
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
            this.tlpRobotIdx.Size = new System.Drawing.Size(278, 35);
            this.tlpRobotIdx.TabIndex = 14;
            // 
            // lblRobotIdx
            // 
            this.lblRobotIdx.AutoSize = true;
            this.lblRobotIdx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRobotIdx.Location = new System.Drawing.Point(2, 2);
            this.lblRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.lblRobotIdx.Name = "lblRobotIdx";
            this.lblRobotIdx.Size = new System.Drawing.Size(93, 31);
            this.lblRobotIdx.TabIndex = 0;
            this.lblRobotIdx.Text = "机械臂编号";
            this.lblRobotIdx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxRobotIdx
            // 
            this.cbxRobotIdx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRobotIdx.FormattingEnabled = true;
            this.cbxRobotIdx.Location = new System.Drawing.Point(99, 7);
            this.cbxRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.cbxRobotIdx.Name = "cbxRobotIdx";
            this.cbxRobotIdx.Size = new System.Drawing.Size(177, 20);
            this.cbxRobotIdx.TabIndex = 1;
            this.cbxRobotIdx.SelectedIndexChanged += new System.EventHandler(this.cbxRobotIdx_SelectedIndexChanged);
            // 
            // gbStep3
            // 
            this.gbStep3.Controls.Add(this.tlpStep3);
            this.gbStep3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbStep3.Location = new System.Drawing.Point(0, 483);
            this.gbStep3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.gbStep3.Name = "gbStep3";
            this.gbStep3.Padding = new System.Windows.Forms.Padding(0);
            this.gbStep3.Size = new System.Drawing.Size(278, 54);
            this.gbStep3.TabIndex = 8;
            this.gbStep3.TabStop = false;
            this.gbStep3.Text = "第三步：计算矩阵";
            // 
            // tlpStep3
            // 
            this.tlpStep3.AutoSize = true;
            this.tlpStep3.ColumnCount = 2;
            this.tlpStep3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStep3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStep3.Controls.Add(this.btnCalcMatrix, 0, 0);
            this.tlpStep3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStep3.Location = new System.Drawing.Point(0, 14);
            this.tlpStep3.Name = "tlpStep3";
            this.tlpStep3.RowCount = 1;
            this.tlpStep3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStep3.Size = new System.Drawing.Size(278, 40);
            this.tlpStep3.TabIndex = 3;
            // 
            // btnCalcMatrix
            // 
            this.btnCalcMatrix.AutoSize = true;
            this.tlpStep3.SetColumnSpan(this.btnCalcMatrix, 2);
            this.btnCalcMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCalcMatrix.Location = new System.Drawing.Point(2, 2);
            this.btnCalcMatrix.Margin = new System.Windows.Forms.Padding(2);
            this.btnCalcMatrix.Name = "btnCalcMatrix";
            this.btnCalcMatrix.Size = new System.Drawing.Size(274, 36);
            this.btnCalcMatrix.TabIndex = 5;
            this.btnCalcMatrix.Text = "计算矩阵";
            this.btnCalcMatrix.UseVisualStyleBackColor = true;
            this.btnCalcMatrix.Click += new System.EventHandler(this.btnCalcMatrix_Click);
            // 
            // tlpBtnBox
            // 
            this.tlpBtnBox.ColumnCount = 2;
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.Controls.Add(this.btnReturn, 1, 0);
            this.tlpBtnBox.Controls.Add(this.btnChangeView, 0, 0);
            this.tlpBtnBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBtnBox.Location = new System.Drawing.Point(0, 537);
            this.tlpBtnBox.Margin = new System.Windows.Forms.Padding(2);
            this.tlpBtnBox.Name = "tlpBtnBox";
            this.tlpBtnBox.RowCount = 1;
            this.tlpBtnBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBtnBox.Size = new System.Drawing.Size(278, 41);
            this.tlpBtnBox.TabIndex = 12;
            // 
            // gbStep0
            // 
            this.gbStep0.Controls.Add(this.tableLayoutPanel1);
            this.gbStep0.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStep0.Location = new System.Drawing.Point(0, 35);
            this.gbStep0.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.gbStep0.Name = "gbStep0";
            this.gbStep0.Padding = new System.Windows.Forms.Padding(0);
            this.gbStep0.Size = new System.Drawing.Size(278, 83);
            this.gbStep0.TabIndex = 17;
            this.gbStep0.TabStop = false;
            this.gbStep0.Text = "设置";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.Controls.Add(this.btnAutoExposure, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbxHandEyeModel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblHandEyeModel, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 14);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(278, 69);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnAutoExposure
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnAutoExposure, 2);
            this.btnAutoExposure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAutoExposure.Location = new System.Drawing.Point(3, 3);
            this.btnAutoExposure.Name = "btnAutoExposure";
            this.btnAutoExposure.Size = new System.Drawing.Size(272, 31);
            this.btnAutoExposure.TabIndex = 1;
            this.btnAutoExposure.Text = "自动曝光";
            this.btnAutoExposure.UseVisualStyleBackColor = true;
            this.btnAutoExposure.Click += new System.EventHandler(this.btnAutoExposure_Click);
            // 
            // cbxHandEyeModel
            // 
            this.cbxHandEyeModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxHandEyeModel.FormattingEnabled = true;
            this.cbxHandEyeModel.Items.AddRange(new object[] {
            "搭接",
            "三棱锥"});
            this.cbxHandEyeModel.Location = new System.Drawing.Point(100, 43);
            this.cbxHandEyeModel.Name = "cbxHandEyeModel";
            this.cbxHandEyeModel.Size = new System.Drawing.Size(175, 20);
            this.cbxHandEyeModel.TabIndex = 1;
            this.cbxHandEyeModel.SelectedIndexChanged += new System.EventHandler(this.cbxHandEyeModel_SelectedIndexChanged);
            // 
            // lblHandEyeModel
            // 
            this.lblHandEyeModel.AutoSize = true;
            this.lblHandEyeModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHandEyeModel.Location = new System.Drawing.Point(2, 39);
            this.lblHandEyeModel.Margin = new System.Windows.Forms.Padding(2);
            this.lblHandEyeModel.Name = "lblHandEyeModel";
            this.lblHandEyeModel.Size = new System.Drawing.Size(93, 28);
            this.lblHandEyeModel.TabIndex = 0;
            this.lblHandEyeModel.Text = "选择模板";
            this.lblHandEyeModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpCleanData
            // 
            this.tlpCleanData.ColumnCount = 2;
            this.tlpCleanData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.53238F));
            this.tlpCleanData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.46763F));
            this.tlpCleanData.Controls.Add(this.btnClearData, 0, 0);
            this.tlpCleanData.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpCleanData.Location = new System.Drawing.Point(0, 118);
            this.tlpCleanData.Name = "tlpCleanData";
            this.tlpCleanData.RowCount = 1;
            this.tlpCleanData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCleanData.Size = new System.Drawing.Size(278, 42);
            this.tlpCleanData.TabIndex = 20;
            // 
            // btnClearData
            // 
            this.btnClearData.AutoSize = true;
            this.tlpCleanData.SetColumnSpan(this.btnClearData, 2);
            this.btnClearData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClearData.Location = new System.Drawing.Point(2, 2);
            this.btnClearData.Margin = new System.Windows.Forms.Padding(2);
            this.btnClearData.Name = "btnClearData";
            this.btnClearData.Size = new System.Drawing.Size(274, 38);
            this.btnClearData.TabIndex = 6;
            this.btnClearData.Text = "清除数据";
            this.btnClearData.UseVisualStyleBackColor = true;
            this.btnClearData.Click += new System.EventHandler(this.btnClearData_Click);
            // 
            // gbStep1
            // 
            this.gbStep1.Controls.Add(this.tlpStep1);
            this.gbStep1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStep1.Location = new System.Drawing.Point(0, 160);
            this.gbStep1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.gbStep1.MaximumSize = new System.Drawing.Size(0, 100);
            this.gbStep1.MinimumSize = new System.Drawing.Size(100, 0);
            this.gbStep1.Name = "gbStep1";
            this.gbStep1.Padding = new System.Windows.Forms.Padding(0);
            this.gbStep1.Size = new System.Drawing.Size(278, 70);
            this.gbStep1.TabIndex = 21;
            this.gbStep1.TabStop = false;
            this.gbStep1.Text = "第一步：焊枪对准mark点";
            // 
            // tlpStep1
            // 
            this.tlpStep1.ColumnCount = 1;
            this.tlpStep1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStep1.Controls.Add(this.lblTcp, 0, 0);
            this.tlpStep1.Controls.Add(this.btnHandEyeTcp, 0, 1);
            this.tlpStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStep1.Location = new System.Drawing.Point(0, 14);
            this.tlpStep1.Margin = new System.Windows.Forms.Padding(2);
            this.tlpStep1.Name = "tlpStep1";
            this.tlpStep1.RowCount = 2;
            this.tlpStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStep1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStep1.Size = new System.Drawing.Size(278, 56);
            this.tlpStep1.TabIndex = 2;
            // 
            // lblTcp
            // 
            this.lblTcp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTcp.Font = new System.Drawing.Font("宋体", 8F);
            this.lblTcp.Location = new System.Drawing.Point(0, 0);
            this.lblTcp.Margin = new System.Windows.Forms.Padding(0);
            this.lblTcp.Name = "lblTcp";
            this.lblTcp.Size = new System.Drawing.Size(278, 28);
            this.lblTcp.TabIndex = 6;
            this.lblTcp.Text = "尖端坐标x:0.000,y:0.000,z:0.000\r\n";
            this.lblTcp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnHandEyeTcp
            // 
            this.btnHandEyeTcp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHandEyeTcp.Location = new System.Drawing.Point(0, 28);
            this.btnHandEyeTcp.Margin = new System.Windows.Forms.Padding(0);
            this.btnHandEyeTcp.Name = "btnHandEyeTcp";
            this.btnHandEyeTcp.Size = new System.Drawing.Size(278, 28);
            this.btnHandEyeTcp.TabIndex = 7;
            this.btnHandEyeTcp.Text = "采集尖端坐标";
            this.btnHandEyeTcp.UseVisualStyleBackColor = true;
            this.btnHandEyeTcp.Click += new System.EventHandler(this.btnHandEyeTcp_Click);
            // 
            // gbStep2
            // 
            this.gbStep2.Controls.Add(this.tlpStep2);
            this.gbStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStep2.Location = new System.Drawing.Point(0, 230);
            this.gbStep2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.gbStep2.MinimumSize = new System.Drawing.Size(0, 250);
            this.gbStep2.Name = "gbStep2";
            this.gbStep2.Padding = new System.Windows.Forms.Padding(0);
            this.gbStep2.Size = new System.Drawing.Size(278, 253);
            this.gbStep2.TabIndex = 22;
            this.gbStep2.TabStop = false;
            this.gbStep2.Text = "第二步：激光线对准mark点";
            // 
            // tlpStep2
            // 
            this.tlpStep2.ColumnCount = 2;
            this.tlpStep2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStep2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStep2.Controls.Add(this.btnHandEyeLaser, 1, 1);
            this.tlpStep2.Controls.Add(this.btnDeleteOneData, 0, 1);
            this.tlpStep2.Controls.Add(this.listViewProbot, 0, 0);
            this.tlpStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStep2.Location = new System.Drawing.Point(0, 14);
            this.tlpStep2.Name = "tlpStep2";
            this.tlpStep2.RowCount = 2;
            this.tlpStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStep2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpStep2.Size = new System.Drawing.Size(278, 239);
            this.tlpStep2.TabIndex = 4;
            // 
            // btnHandEyeLaser
            // 
            this.btnHandEyeLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHandEyeLaser.Location = new System.Drawing.Point(142, 209);
            this.btnHandEyeLaser.Name = "btnHandEyeLaser";
            this.btnHandEyeLaser.Size = new System.Drawing.Size(133, 27);
            this.btnHandEyeLaser.TabIndex = 13;
            this.btnHandEyeLaser.Text = "采集数据";
            this.btnHandEyeLaser.UseVisualStyleBackColor = true;
            this.btnHandEyeLaser.Click += new System.EventHandler(this.btnHandEyeLaser_Click);
            // 
            // btnDeleteOneData
            // 
            this.btnDeleteOneData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteOneData.Location = new System.Drawing.Point(3, 209);
            this.btnDeleteOneData.Name = "btnDeleteOneData";
            this.btnDeleteOneData.Size = new System.Drawing.Size(133, 27);
            this.btnDeleteOneData.TabIndex = 12;
            this.btnDeleteOneData.Text = "删除选中行";
            this.btnDeleteOneData.UseVisualStyleBackColor = true;
            this.btnDeleteOneData.Click += new System.EventHandler(this.btnDeleteOneData_Click);
            // 
            // listViewProbot
            // 
            this.listViewProbot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Numb,
            this.Flange,
            this.Camera});
            this.tlpStep2.SetColumnSpan(this.listViewProbot, 2);
            this.listViewProbot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewProbot.FullRowSelect = true;
            this.listViewProbot.HideSelection = false;
            this.listViewProbot.Location = new System.Drawing.Point(0, 0);
            this.listViewProbot.Margin = new System.Windows.Forms.Padding(0);
            this.listViewProbot.MultiSelect = false;
            this.listViewProbot.Name = "listViewProbot";
            this.listViewProbot.Size = new System.Drawing.Size(278, 206);
            this.listViewProbot.TabIndex = 10;
            this.listViewProbot.UseCompatibleStateImageBehavior = false;
            this.listViewProbot.View = System.Windows.Forms.View.Details;
            // 
            // Numb
            // 
            this.Numb.Name = "Numb";
            this.Numb.Text = "组号";
            this.Numb.Width = 36;
            // 
            // Flange
            // 
            this.Flange.Name = "Flange";
            this.Flange.Text = "法兰坐标";
            this.Flange.Width = 70;
            // 
            // Camera
            // 
            this.Camera.Name = "Camera";
            this.Camera.Text = "相机坐标";
            this.Camera.Width = 68;
            // 
            // frmHandEyeCali
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbStep2);
            this.Controls.Add(this.gbStep1);
            this.Controls.Add(this.tlpCleanData);
            this.Controls.Add(this.gbStep0);
            this.Controls.Add(this.gbStep3);
            this.Controls.Add(this.tlpRobotIdx);
            this.Controls.Add(this.tlpBtnBox);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "frmHandEyeCali";
            this.Size = new System.Drawing.Size(278, 578);
            this.tlpRobotIdx.ResumeLayout(false);
            this.tlpRobotIdx.PerformLayout();
            this.gbStep3.ResumeLayout(false);
            this.gbStep3.PerformLayout();
            this.tlpStep3.ResumeLayout(false);
            this.tlpStep3.PerformLayout();
            this.tlpBtnBox.ResumeLayout(false);
            this.gbStep0.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpCleanData.ResumeLayout(false);
            this.tlpCleanData.PerformLayout();
            this.gbStep1.ResumeLayout(false);
            this.tlpStep1.ResumeLayout(false);
            this.gbStep2.ResumeLayout(false);
            this.tlpStep2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.TableLayoutPanel tlpRobotIdx;
        private System.Windows.Forms.Label lblRobotIdx;
        private System.Windows.Forms.ComboBox cbxRobotIdx;
        private System.Windows.Forms.GroupBox gbStep3;
        private System.Windows.Forms.TableLayoutPanel tlpStep3;
        private System.Windows.Forms.Button btnChangeView;
        private System.Windows.Forms.TableLayoutPanel tlpBtnBox;
        private System.Windows.Forms.GroupBox gbStep0;
        private System.Windows.Forms.Button btnAutoExposure;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblHandEyeModel;
        private System.Windows.Forms.ComboBox cbxHandEyeModel;
        private System.Windows.Forms.TableLayoutPanel tlpCleanData;
        private System.Windows.Forms.Button btnClearData;
        private System.Windows.Forms.GroupBox gbStep1;
        private System.Windows.Forms.TableLayoutPanel tlpStep1;
        private System.Windows.Forms.Label lblTcp;
        private System.Windows.Forms.Button btnHandEyeTcp;
        private System.Windows.Forms.Button btnCalcMatrix;
        private System.Windows.Forms.GroupBox gbStep2;
        private System.Windows.Forms.TableLayoutPanel tlpStep2;
        private System.Windows.Forms.Button btnHandEyeLaser;
        private System.Windows.Forms.Button btnDeleteOneData;
        private System.Windows.Forms.ListView listViewProbot;
        private System.Windows.Forms.ColumnHeader Numb;
        private System.Windows.Forms.ColumnHeader Flange;
        private System.Windows.Forms.ColumnHeader Camera;
    }
}
