namespace EvneTo
{
    partial class frmGroove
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
            this.btnSave = new System.Windows.Forms.Button();
            this.chkThicknessCut = new System.Windows.Forms.CheckBox();
            this.numTargetExposureVal = new System.Windows.Forms.NumericUpDown();
            this.chkGrooveAutoExposure = new System.Windows.Forms.CheckBox();
            this.lbTargetExposureVal = new System.Windows.Forms.Label();
            this.labMaxMissLen = new System.Windows.Forms.Label();
            this.numMaxMissLen = new System.Windows.Forms.NumericUpDown();
            this.chkCamAlg = new System.Windows.Forms.CheckBox();
            this.btnReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numTargetExposureVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMissLen)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(189, 250);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(120, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存参数";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkThicknessCut
            // 
            this.chkThicknessCut.AutoSize = true;
            this.chkThicknessCut.Location = new System.Drawing.Point(14, 100);
            this.chkThicknessCut.Name = "chkThicknessCut";
            this.chkThicknessCut.Size = new System.Drawing.Size(120, 16);
            this.chkThicknessCut.TabIndex = 1;
            this.chkThicknessCut.Text = "强制使用板厚截断";
            this.chkThicknessCut.UseVisualStyleBackColor = true;
            // 
            // numTargetExposureVal
            // 
            this.numTargetExposureVal.Location = new System.Drawing.Point(189, 65);
            this.numTargetExposureVal.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTargetExposureVal.Name = "numTargetExposureVal";
            this.numTargetExposureVal.Size = new System.Drawing.Size(120, 21);
            this.numTargetExposureVal.TabIndex = 2;
            this.numTargetExposureVal.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkGrooveAutoExposure
            // 
            this.chkGrooveAutoExposure.AutoSize = true;
            this.chkGrooveAutoExposure.Location = new System.Drawing.Point(14, 46);
            this.chkGrooveAutoExposure.Name = "chkGrooveAutoExposure";
            this.chkGrooveAutoExposure.Size = new System.Drawing.Size(96, 16);
            this.chkGrooveAutoExposure.TabIndex = 3;
            this.chkGrooveAutoExposure.Text = "启用自动曝光";
            this.chkGrooveAutoExposure.UseVisualStyleBackColor = true;
            // 
            // lbTargetExposureVal
            // 
            this.lbTargetExposureVal.AutoSize = true;
            this.lbTargetExposureVal.Location = new System.Drawing.Point(12, 74);
            this.lbTargetExposureVal.Name = "lbTargetExposureVal";
            this.lbTargetExposureVal.Size = new System.Drawing.Size(89, 12);
            this.lbTargetExposureVal.TabIndex = 4;
            this.lbTargetExposureVal.Text = "自动曝光目标值";
            // 
            // labMaxMissLen
            // 
            this.labMaxMissLen.AutoSize = true;
            this.labMaxMissLen.Location = new System.Drawing.Point(10, 20);
            this.labMaxMissLen.Name = "labMaxMissLen";
            this.labMaxMissLen.Size = new System.Drawing.Size(173, 12);
            this.labMaxMissLen.TabIndex = 6;
            this.labMaxMissLen.Text = "相邻焊缝特征最大缺失距离(mm)";
            // 
            // numMaxMissLen
            // 
            this.numMaxMissLen.Location = new System.Drawing.Point(189, 18);
            this.numMaxMissLen.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numMaxMissLen.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numMaxMissLen.Name = "numMaxMissLen";
            this.numMaxMissLen.Size = new System.Drawing.Size(120, 21);
            this.numMaxMissLen.TabIndex = 5;
            this.numMaxMissLen.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // chkCamAlg
            // 
            this.chkCamAlg.AutoSize = true;
            this.chkCamAlg.Location = new System.Drawing.Point(14, 132);
            this.chkCamAlg.Name = "chkCamAlg";
            this.chkCamAlg.Size = new System.Drawing.Size(120, 16);
            this.chkCamAlg.TabIndex = 7;
            this.chkCamAlg.Text = "启用点云分割算法";
            this.chkCamAlg.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(14, 250);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(141, 23);
            this.btnReset.TabIndex = 8;
            this.btnReset.Text = "恢复默认参数并保存";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // frmGroove
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 293);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.chkCamAlg);
            this.Controls.Add(this.labMaxMissLen);
            this.Controls.Add(this.numMaxMissLen);
            this.Controls.Add(this.lbTargetExposureVal);
            this.Controls.Add(this.chkGrooveAutoExposure);
            this.Controls.Add(this.numTargetExposureVal);
            this.Controls.Add(this.chkThicknessCut);
            this.Controls.Add(this.btnSave);
            this.MaximumSize = new System.Drawing.Size(340, 385);
            this.MinimumSize = new System.Drawing.Size(340, 39);
            this.Name = "frmGroove";
            this.Text = "frmGroove";
            this.Load += new System.EventHandler(this.frmGroove_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numTargetExposureVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMissLen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.CheckBox chkThicknessCut;
        private System.Windows.Forms.NumericUpDown numTargetExposureVal;
        private System.Windows.Forms.CheckBox chkGrooveAutoExposure;
        private System.Windows.Forms.Label lbTargetExposureVal;
        private System.Windows.Forms.Label labMaxMissLen;
        private System.Windows.Forms.NumericUpDown numMaxMissLen;
        private System.Windows.Forms.CheckBox chkCamAlg;
        private System.Windows.Forms.Button btnReset;
    }
}
