namespace obroVan
{
    partial class frmCameraView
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
            this.visionPanel = new System.Windows.Forms.Panel();
            this.ckbDetectRegion = new System.Windows.Forms.CheckBox();
            this.btnGetDetectRegion = new System.Windows.Forms.Button();
            this.visionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // visionPanel
            // 
            this.visionPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.visionPanel.Controls.Add(this.ckbDetectRegion);
            this.visionPanel.Controls.Add(this.btnGetDetectRegion);
            this.visionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.visionPanel.Location = new System.Drawing.Point(0, 0);
            this.visionPanel.Name = "visionPanel";
            this.visionPanel.Size = new System.Drawing.Size(406, 327);
            this.visionPanel.TabIndex = 0;
            // 
            // ckbDetectRegion
            // 
            this.ckbDetectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbDetectRegion.AutoSize = true;
            this.ckbDetectRegion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.ckbDetectRegion.ForeColor = System.Drawing.Color.White;
            this.ckbDetectRegion.Location = new System.Drawing.Point(261, 307);
            this.ckbDetectRegion.Name = "ckbDetectRegion";
            this.ckbDetectRegion.Size = new System.Drawing.Size(72, 16);
            this.ckbDetectRegion.TabIndex = 3;
            this.ckbDetectRegion.Text = "检测区域";
            this.ckbDetectRegion.UseVisualStyleBackColor = false;
            this.ckbDetectRegion.CheckedChanged += new System.EventHandler(this.ckbDetectRegion_CheckedChanged);
            // 
            // btnGetDetectRegion
            // 
            this.btnGetDetectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetDetectRegion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(48)))));
            this.btnGetDetectRegion.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGetDetectRegion.ForeColor = System.Drawing.Color.White;
            this.btnGetDetectRegion.Location = new System.Drawing.Point(338, 303);
            this.btnGetDetectRegion.Margin = new System.Windows.Forms.Padding(2);
            this.btnGetDetectRegion.Name = "btnGetDetectRegion";
            this.btnGetDetectRegion.Size = new System.Drawing.Size(66, 22);
            this.btnGetDetectRegion.TabIndex = 2;
            this.btnGetDetectRegion.Text = "截取";
            this.btnGetDetectRegion.UseVisualStyleBackColor = false;
            this.btnGetDetectRegion.Click += new System.EventHandler(this.btnGetDetectRegion_Click);
            // 
            // frmCameraView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.visionPanel);
            this.Name = "frmCameraView";
            this.Size = new System.Drawing.Size(406, 327);
            this.visionPanel.ResumeLayout(false);
            this.visionPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel visionPanel;
        private System.Windows.Forms.CheckBox ckbDetectRegion;
        private System.Windows.Forms.Button btnGetDetectRegion;
    }
}
