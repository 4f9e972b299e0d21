namespace EvneTo
{
    partial class frmAnnotationSelection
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSelectRoughLocateState = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoAmbiguousSolutions = new System.Windows.Forms.RadioButton();
            this.rdoSuccess = new System.Windows.Forms.RadioButton();
            this.rdoAbnormalSolutions = new System.Windows.Forms.RadioButton();
            this.rdoNoise = new System.Windows.Forms.RadioButton();
            this.rdoMisLocated = new System.Windows.Forms.RadioButton();
            this.rdoIncomplete = new System.Windows.Forms.RadioButton();
            this.rdoFail = new System.Windows.Forms.RadioButton();
            this.gbSelectRoughLocatePose = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoCandidatePose12 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose11 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose10 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose9 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose8 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose7 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose6 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose5 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose4 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose3 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose2 = new System.Windows.Forms.RadioButton();
            this.rdoCandidatePose1 = new System.Windows.Forms.RadioButton();
            this.btnRecordResult = new System.Windows.Forms.Button();
            this.rtbxInformation = new System.Windows.Forms.RichTextBox();
            this.rdoInvalidData = new System.Windows.Forms.RadioButton();
            this.gbSelectRoughLocateState.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbSelectRoughLocatePose.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSelectRoughLocateState
            // 
            this.gbSelectRoughLocateState.AutoSize = true;
            this.gbSelectRoughLocateState.Controls.Add(this.tableLayoutPanel1);
            this.gbSelectRoughLocateState.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSelectRoughLocateState.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbSelectRoughLocateState.Location = new System.Drawing.Point(0, 0);
            this.gbSelectRoughLocateState.Name = "gbSelectRoughLocateState";
            this.gbSelectRoughLocateState.Size = new System.Drawing.Size(327, 185);
            this.gbSelectRoughLocateState.TabIndex = 0;
            this.gbSelectRoughLocateState.TabStop = false;
            this.gbSelectRoughLocateState.Text = "候选状态";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.rdoAmbiguousSolutions, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rdoSuccess, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoAbnormalSolutions, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.rdoNoise, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.rdoInvalidData, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.rdoMisLocated, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.rdoIncomplete, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.rdoFail, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(321, 165);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // rdoAmbiguousSolutions
            // 
            this.rdoAmbiguousSolutions.AutoSize = true;
            this.rdoAmbiguousSolutions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoAmbiguousSolutions.Location = new System.Drawing.Point(3, 36);
            this.rdoAmbiguousSolutions.Name = "rdoAmbiguousSolutions";
            this.rdoAmbiguousSolutions.Size = new System.Drawing.Size(154, 27);
            this.rdoAmbiguousSolutions.TabIndex = 1;
            this.rdoAmbiguousSolutions.Text = "配准有歧义解";
            this.rdoAmbiguousSolutions.UseVisualStyleBackColor = true;
            // 
            // rdoSuccess
            // 
            this.rdoSuccess.AutoSize = true;
            this.rdoSuccess.Checked = true;
            this.rdoSuccess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoSuccess.Location = new System.Drawing.Point(3, 3);
            this.rdoSuccess.Name = "rdoSuccess";
            this.rdoSuccess.Size = new System.Drawing.Size(154, 27);
            this.rdoSuccess.TabIndex = 0;
            this.rdoSuccess.TabStop = true;
            this.rdoSuccess.Text = "配准成功";
            this.rdoSuccess.UseVisualStyleBackColor = true;
            // 
            // rdoAbnormalSolutions
            // 
            this.rdoAbnormalSolutions.AutoSize = true;
            this.rdoAbnormalSolutions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoAbnormalSolutions.Location = new System.Drawing.Point(163, 36);
            this.rdoAbnormalSolutions.Name = "rdoAbnormalSolutions";
            this.rdoAbnormalSolutions.Size = new System.Drawing.Size(155, 27);
            this.rdoAbnormalSolutions.TabIndex = 2;
            this.rdoAbnormalSolutions.Text = "配准有异常解";
            this.rdoAbnormalSolutions.UseVisualStyleBackColor = true;
            // 
            // rdoNoise
            // 
            this.rdoNoise.AutoSize = true;
            this.rdoNoise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoNoise.Location = new System.Drawing.Point(163, 102);
            this.rdoNoise.Name = "rdoNoise";
            this.rdoNoise.Size = new System.Drawing.Size(155, 27);
            this.rdoNoise.TabIndex = 8;
            this.rdoNoise.TabStop = true;
            this.rdoNoise.Text = "点云噪声大";
            this.rdoNoise.UseVisualStyleBackColor = true;
            // 
            // rdoMisLocated
            // 
            this.rdoMisLocated.AutoSize = true;
            this.rdoMisLocated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoMisLocated.Location = new System.Drawing.Point(3, 102);
            this.rdoMisLocated.Name = "rdoMisLocated";
            this.rdoMisLocated.Size = new System.Drawing.Size(154, 27);
            this.rdoMisLocated.TabIndex = 7;
            this.rdoMisLocated.TabStop = true;
            this.rdoMisLocated.Text = "点云分层";
            this.rdoMisLocated.UseVisualStyleBackColor = true;
            // 
            // rdoIncomplete
            // 
            this.rdoIncomplete.AutoSize = true;
            this.rdoIncomplete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoIncomplete.Location = new System.Drawing.Point(163, 69);
            this.rdoIncomplete.Name = "rdoIncomplete";
            this.rdoIncomplete.Size = new System.Drawing.Size(155, 27);
            this.rdoIncomplete.TabIndex = 6;
            this.rdoIncomplete.TabStop = true;
            this.rdoIncomplete.Text = "点云基本信息不完整";
            this.rdoIncomplete.UseVisualStyleBackColor = true;
            // 
            // rdoFail
            // 
            this.rdoFail.AutoSize = true;
            this.rdoFail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoFail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rdoFail.Location = new System.Drawing.Point(3, 69);
            this.rdoFail.Name = "rdoFail";
            this.rdoFail.Size = new System.Drawing.Size(154, 27);
            this.rdoFail.TabIndex = 3;
            this.rdoFail.Text = "配准失败";
            this.rdoFail.UseVisualStyleBackColor = true;
            // 
            // gbSelectRoughLocatePose
            // 
            this.gbSelectRoughLocatePose.AutoSize = true;
            this.gbSelectRoughLocatePose.Controls.Add(this.tableLayoutPanel2);
            this.gbSelectRoughLocatePose.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSelectRoughLocatePose.Location = new System.Drawing.Point(0, 185);
            this.gbSelectRoughLocatePose.Name = "gbSelectRoughLocatePose";
            this.gbSelectRoughLocatePose.Size = new System.Drawing.Size(327, 220);
            this.gbSelectRoughLocatePose.TabIndex = 1;
            this.gbSelectRoughLocatePose.TabStop = false;
            this.gbSelectRoughLocatePose.Text = "候选姿态";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose12, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose11, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose10, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose9, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose8, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose7, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose6, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose5, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose4, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.rdoCandidatePose1, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(321, 200);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // rdoCandidatePose12
            // 
            this.rdoCandidatePose12.AutoSize = true;
            this.rdoCandidatePose12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose12.Location = new System.Drawing.Point(163, 168);
            this.rdoCandidatePose12.Name = "rdoCandidatePose12";
            this.rdoCandidatePose12.Size = new System.Drawing.Size(155, 29);
            this.rdoCandidatePose12.TabIndex = 11;
            this.rdoCandidatePose12.Text = "Pose 12";
            this.rdoCandidatePose12.UseVisualStyleBackColor = true;
            this.rdoCandidatePose12.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose11
            // 
            this.rdoCandidatePose11.AutoSize = true;
            this.rdoCandidatePose11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose11.Location = new System.Drawing.Point(3, 168);
            this.rdoCandidatePose11.Name = "rdoCandidatePose11";
            this.rdoCandidatePose11.Size = new System.Drawing.Size(154, 29);
            this.rdoCandidatePose11.TabIndex = 10;
            this.rdoCandidatePose11.Text = "Pose 11";
            this.rdoCandidatePose11.UseVisualStyleBackColor = true;
            this.rdoCandidatePose11.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose10
            // 
            this.rdoCandidatePose10.AutoSize = true;
            this.rdoCandidatePose10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose10.Location = new System.Drawing.Point(163, 135);
            this.rdoCandidatePose10.Name = "rdoCandidatePose10";
            this.rdoCandidatePose10.Size = new System.Drawing.Size(155, 27);
            this.rdoCandidatePose10.TabIndex = 9;
            this.rdoCandidatePose10.Text = "Pose 10";
            this.rdoCandidatePose10.UseVisualStyleBackColor = true;
            this.rdoCandidatePose10.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose9
            // 
            this.rdoCandidatePose9.AutoSize = true;
            this.rdoCandidatePose9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose9.Location = new System.Drawing.Point(3, 135);
            this.rdoCandidatePose9.Name = "rdoCandidatePose9";
            this.rdoCandidatePose9.Size = new System.Drawing.Size(154, 27);
            this.rdoCandidatePose9.TabIndex = 8;
            this.rdoCandidatePose9.Text = "Pose 9";
            this.rdoCandidatePose9.UseVisualStyleBackColor = true;
            this.rdoCandidatePose9.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose8
            // 
            this.rdoCandidatePose8.AutoSize = true;
            this.rdoCandidatePose8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose8.Location = new System.Drawing.Point(163, 102);
            this.rdoCandidatePose8.Name = "rdoCandidatePose8";
            this.rdoCandidatePose8.Size = new System.Drawing.Size(155, 27);
            this.rdoCandidatePose8.TabIndex = 7;
            this.rdoCandidatePose8.Text = "Pose 8";
            this.rdoCandidatePose8.UseVisualStyleBackColor = true;
            this.rdoCandidatePose8.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose7
            // 
            this.rdoCandidatePose7.AutoSize = true;
            this.rdoCandidatePose7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose7.Location = new System.Drawing.Point(3, 102);
            this.rdoCandidatePose7.Name = "rdoCandidatePose7";
            this.rdoCandidatePose7.Size = new System.Drawing.Size(154, 27);
            this.rdoCandidatePose7.TabIndex = 6;
            this.rdoCandidatePose7.Text = "Pose 7";
            this.rdoCandidatePose7.UseVisualStyleBackColor = true;
            this.rdoCandidatePose7.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose6
            // 
            this.rdoCandidatePose6.AutoSize = true;
            this.rdoCandidatePose6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose6.Location = new System.Drawing.Point(163, 69);
            this.rdoCandidatePose6.Name = "rdoCandidatePose6";
            this.rdoCandidatePose6.Size = new System.Drawing.Size(155, 27);
            this.rdoCandidatePose6.TabIndex = 5;
            this.rdoCandidatePose6.Text = "Pose 6";
            this.rdoCandidatePose6.UseVisualStyleBackColor = true;
            this.rdoCandidatePose6.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose5
            // 
            this.rdoCandidatePose5.AutoSize = true;
            this.rdoCandidatePose5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose5.Location = new System.Drawing.Point(3, 69);
            this.rdoCandidatePose5.Name = "rdoCandidatePose5";
            this.rdoCandidatePose5.Size = new System.Drawing.Size(154, 27);
            this.rdoCandidatePose5.TabIndex = 4;
            this.rdoCandidatePose5.Text = "Pose 5";
            this.rdoCandidatePose5.UseVisualStyleBackColor = true;
            this.rdoCandidatePose5.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose4
            // 
            this.rdoCandidatePose4.AutoSize = true;
            this.rdoCandidatePose4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose4.Location = new System.Drawing.Point(163, 36);
            this.rdoCandidatePose4.Name = "rdoCandidatePose4";
            this.rdoCandidatePose4.Size = new System.Drawing.Size(155, 27);
            this.rdoCandidatePose4.TabIndex = 3;
            this.rdoCandidatePose4.Text = "Pose 4";
            this.rdoCandidatePose4.UseVisualStyleBackColor = true;
            this.rdoCandidatePose4.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose3
            // 
            this.rdoCandidatePose3.AutoSize = true;
            this.rdoCandidatePose3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose3.Location = new System.Drawing.Point(3, 36);
            this.rdoCandidatePose3.Name = "rdoCandidatePose3";
            this.rdoCandidatePose3.Size = new System.Drawing.Size(154, 27);
            this.rdoCandidatePose3.TabIndex = 2;
            this.rdoCandidatePose3.Text = "Pose 3";
            this.rdoCandidatePose3.UseVisualStyleBackColor = true;
            this.rdoCandidatePose3.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose2
            // 
            this.rdoCandidatePose2.AutoSize = true;
            this.rdoCandidatePose2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose2.Location = new System.Drawing.Point(163, 3);
            this.rdoCandidatePose2.Name = "rdoCandidatePose2";
            this.rdoCandidatePose2.Size = new System.Drawing.Size(155, 27);
            this.rdoCandidatePose2.TabIndex = 1;
            this.rdoCandidatePose2.Text = "Pose 2";
            this.rdoCandidatePose2.UseVisualStyleBackColor = true;
            this.rdoCandidatePose2.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // rdoCandidatePose1
            // 
            this.rdoCandidatePose1.AutoSize = true;
            this.rdoCandidatePose1.Checked = true;
            this.rdoCandidatePose1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoCandidatePose1.Location = new System.Drawing.Point(3, 3);
            this.rdoCandidatePose1.Name = "rdoCandidatePose1";
            this.rdoCandidatePose1.Size = new System.Drawing.Size(154, 27);
            this.rdoCandidatePose1.TabIndex = 0;
            this.rdoCandidatePose1.TabStop = true;
            this.rdoCandidatePose1.Text = "Pose 1";
            this.rdoCandidatePose1.UseVisualStyleBackColor = true;
            this.rdoCandidatePose1.CheckedChanged += new System.EventHandler(this.rdoCandidatePose1_CheckedChanged);
            // 
            // btnRecordResult
            // 
            this.btnRecordResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRecordResult.Location = new System.Drawing.Point(0, 507);
            this.btnRecordResult.Name = "btnRecordResult";
            this.btnRecordResult.Size = new System.Drawing.Size(327, 45);
            this.btnRecordResult.TabIndex = 2;
            this.btnRecordResult.Text = "确定";
            this.btnRecordResult.UseVisualStyleBackColor = true;
            this.btnRecordResult.Click += new System.EventHandler(this.btnRecordResult_Click);
            // 
            // rtbxInformation
            // 
            this.rtbxInformation.BackColor = System.Drawing.SystemColors.Control;
            this.rtbxInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbxInformation.Location = new System.Drawing.Point(0, 405);
            this.rtbxInformation.Name = "rtbxInformation";
            this.rtbxInformation.Size = new System.Drawing.Size(327, 102);
            this.rtbxInformation.TabIndex = 4;
            this.rtbxInformation.Text = "";
            // 
            // rdoInvalidData
            // 
            this.rdoInvalidData.AutoSize = true;
            this.rdoInvalidData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdoInvalidData.Location = new System.Drawing.Point(3, 135);
            this.rdoInvalidData.Name = "rdoInvalidData";
            this.rdoInvalidData.Size = new System.Drawing.Size(154, 27);
            this.rdoInvalidData.TabIndex = 5;
            this.rdoInvalidData.Text = "删除无效数据";
            this.rdoInvalidData.UseVisualStyleBackColor = true;
            // 
            // frmAnnotationSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 552);
            this.Controls.Add(this.rtbxInformation);
            this.Controls.Add(this.btnRecordResult);
            this.Controls.Add(this.gbSelectRoughLocatePose);
            this.Controls.Add(this.gbSelectRoughLocateState);
            this.Name = "frmAnnotationSelection";
            this.Text = "数据标注";
            this.gbSelectRoughLocateState.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbSelectRoughLocatePose.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSelectRoughLocateState;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rdoSuccess;
        private System.Windows.Forms.RadioButton rdoFail;
        private System.Windows.Forms.RadioButton rdoAbnormalSolutions;
        private System.Windows.Forms.RadioButton rdoAmbiguousSolutions;
        private System.Windows.Forms.GroupBox gbSelectRoughLocatePose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.RadioButton rdoCandidatePose12;
        private System.Windows.Forms.RadioButton rdoCandidatePose11;
        private System.Windows.Forms.RadioButton rdoCandidatePose10;
        private System.Windows.Forms.RadioButton rdoCandidatePose9;
        private System.Windows.Forms.RadioButton rdoCandidatePose8;
        private System.Windows.Forms.RadioButton rdoCandidatePose7;
        private System.Windows.Forms.RadioButton rdoCandidatePose6;
        private System.Windows.Forms.RadioButton rdoCandidatePose5;
        private System.Windows.Forms.RadioButton rdoCandidatePose4;
        private System.Windows.Forms.RadioButton rdoCandidatePose3;
        private System.Windows.Forms.RadioButton rdoCandidatePose2;
        private System.Windows.Forms.RadioButton rdoCandidatePose1;
        private System.Windows.Forms.Button btnRecordResult;
        private System.Windows.Forms.RichTextBox rtbxInformation;
        private System.Windows.Forms.RadioButton rdoNoise;
        private System.Windows.Forms.RadioButton rdoMisLocated;
        private System.Windows.Forms.RadioButton rdoInvalidData;
        private System.Windows.Forms.RadioButton rdoIncomplete;
    }
}
