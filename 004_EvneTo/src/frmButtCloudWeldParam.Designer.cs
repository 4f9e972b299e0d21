namespace EvneTo
{
    partial class frmButtCloudWeldParam
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numMaxStartBias;
        private System.Windows.Forms.NumericUpDown numMaxAgBias;
        private System.Windows.Forms.NumericUpDown numMaxWeldLenBias;
        private System.Windows.Forms.Button btnSaveParam;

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
            this.btnReturn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numMaxStartBias = new System.Windows.Forms.NumericUpDown();
            this.numMaxAgBias = new System.Windows.Forms.NumericUpDown();
            this.numMaxWeldLenBias = new System.Windows.Forms.NumericUpDown();
            this.btnSaveParam = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxStartBias)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAgBias)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxWeldLenBias)).BeginInit();
            this.SuspendLayout();
            // 
            // btnReturn
            // 
            this.btnReturn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnReturn.Location = new System.Drawing.Point(0, 439);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(236, 33);
            this.btnReturn.TabIndex = 0;
            this.btnReturn.Text = "返回主界面";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "最大起点偏差（mm）";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "最大角度偏差（°）";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(137, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "最大焊缝长度偏差（mm）";
            // 
            // numMaxStartBias
            // 
            this.numMaxStartBias.Location = new System.Drawing.Point(148, 8);
            this.numMaxStartBias.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numMaxStartBias.Name = "numMaxStartBias";
            this.numMaxStartBias.Size = new System.Drawing.Size(85, 21);
            this.numMaxStartBias.TabIndex = 4;
            this.numMaxStartBias.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numMaxAgBias
            // 
            this.numMaxAgBias.Location = new System.Drawing.Point(148, 35);
            this.numMaxAgBias.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numMaxAgBias.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxAgBias.Name = "numMaxAgBias";
            this.numMaxAgBias.Size = new System.Drawing.Size(85, 21);
            this.numMaxAgBias.TabIndex = 5;
            this.numMaxAgBias.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numMaxWeldLenBias
            // 
            this.numMaxWeldLenBias.Location = new System.Drawing.Point(148, 62);
            this.numMaxWeldLenBias.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numMaxWeldLenBias.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxWeldLenBias.Name = "numMaxWeldLenBias";
            this.numMaxWeldLenBias.Size = new System.Drawing.Size(85, 21);
            this.numMaxWeldLenBias.TabIndex = 6;
            this.numMaxWeldLenBias.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnSaveParam
            // 
            this.btnSaveParam.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSaveParam.Location = new System.Drawing.Point(0, 406);
            this.btnSaveParam.Name = "btnSaveParam";
            this.btnSaveParam.Size = new System.Drawing.Size(236, 33);
            this.btnSaveParam.TabIndex = 7;
            this.btnSaveParam.Text = "保存参数";
            this.btnSaveParam.UseVisualStyleBackColor = true;
            this.btnSaveParam.Click += new System.EventHandler(this.btnSaveParam_Click);
            // 
            // frmButtCloudWeldParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSaveParam);
            this.Controls.Add(this.numMaxWeldLenBias);
            this.Controls.Add(this.numMaxAgBias);
            this.Controls.Add(this.numMaxStartBias);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnReturn);
            this.Name = "frmButtCloudWeldParam";
            this.Size = new System.Drawing.Size(236, 472);
            ((System.ComponentModel.ISupportInitialize)(this.numMaxStartBias)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAgBias)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxWeldLenBias)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
