namespace EvneTo
{
    partial class frmAffirm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnResDelete;
        private System.Windows.Forms.Button btnResWrong;
        private System.Windows.Forms.Button btnResRight;
        private System.Windows.Forms.Button btnResRight2;
        private System.Windows.Forms.Button btnResRight3;
        private System.Windows.Forms.Button btnMisDetect;
        private System.Windows.Forms.Button btnNeedFail;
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
            this.btnResDelete = new System.Windows.Forms.Button();
            this.btnResWrong = new System.Windows.Forms.Button();
            this.btnResRight = new System.Windows.Forms.Button();
            this.btnResRight2 = new System.Windows.Forms.Button();
            this.btnResRight3 = new System.Windows.Forms.Button();
            this.btnMisDetect = new System.Windows.Forms.Button();
            this.btnNeedFail = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnResDelete
            // 
            this.btnResDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnResDelete.Location = new System.Drawing.Point(0, 450);
            this.btnResDelete.Name = "btnResDelete";
            this.btnResDelete.Size = new System.Drawing.Size(306, 60);
            this.btnResDelete.TabIndex = 5;
            this.btnResDelete.Text = "删除问题点云";
            this.btnResDelete.UseVisualStyleBackColor = true;
            this.btnResDelete.Click += new System.EventHandler(this.btnResDelete_Click);
            // 
            // btnResWrong
            // 
            this.btnResWrong.AutoSize = true;
            this.btnResWrong.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnResWrong.Location = new System.Drawing.Point(0, 375);
            this.btnResWrong.Name = "btnResWrong";
            this.btnResWrong.Size = new System.Drawing.Size(306, 75);
            this.btnResWrong.TabIndex = 4;
            this.btnResWrong.Text = "异常错误";
            this.btnResWrong.UseVisualStyleBackColor = true;
            this.btnResWrong.Click += new System.EventHandler(this.btnResWrong_Click);
            // 
            // btnResRight
            // 
            this.btnResRight.AutoSize = true;
            this.btnResRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnResRight.Location = new System.Drawing.Point(0, 0);
            this.btnResRight.Name = "btnResRight";
            this.btnResRight.Size = new System.Drawing.Size(306, 75);
            this.btnResRight.TabIndex = 3;
            this.btnResRight.Text = "正确";
            this.btnResRight.UseVisualStyleBackColor = true;
            this.btnResRight.Click += new System.EventHandler(this.btnResRight_Click);
            // 
            // btnResRight2
            // 
            this.btnResRight2.AutoSize = true;
            this.btnResRight2.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnResRight2.Location = new System.Drawing.Point(0, 75);
            this.btnResRight2.Name = "btnResRight2";
            this.btnResRight2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnResRight2.Size = new System.Drawing.Size(306, 75);
            this.btnResRight2.TabIndex = 6;
            this.btnResRight2.Text = "初定位2";
            this.btnResRight2.UseVisualStyleBackColor = true;
            this.btnResRight2.Click += new System.EventHandler(this.btnResRight2_Click);
            // 
            // btnResRight3
            // 
            this.btnResRight3.AutoSize = true;
            this.btnResRight3.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnResRight3.Location = new System.Drawing.Point(0, 150);
            this.btnResRight3.Name = "btnResRight3";
            this.btnResRight3.Size = new System.Drawing.Size(306, 75);
            this.btnResRight3.TabIndex = 7;
            this.btnResRight3.Text = "初定位3";
            this.btnResRight3.UseVisualStyleBackColor = true;
            this.btnResRight3.Click += new System.EventHandler(this.btnResRight3_Click);
            // 
            // btnMisDetect
            // 
            this.btnMisDetect.AutoSize = true;
            this.btnMisDetect.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMisDetect.Location = new System.Drawing.Point(0, 225);
            this.btnMisDetect.Name = "btnMisDetect";
            this.btnMisDetect.Size = new System.Drawing.Size(306, 75);
            this.btnMisDetect.TabIndex = 8;
            this.btnMisDetect.Text = "误识别";
            this.btnMisDetect.UseVisualStyleBackColor = true;
            this.btnMisDetect.Click += new System.EventHandler(this.btnMisDetect_Click);
            // 
            // btnNeedFail
            // 
            this.btnNeedFail.AutoSize = true;
            this.btnNeedFail.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnNeedFail.Location = new System.Drawing.Point(0, 300);
            this.btnNeedFail.Name = "btnNeedFail";
            this.btnNeedFail.Size = new System.Drawing.Size(306, 75);
            this.btnNeedFail.TabIndex = 9;
            this.btnNeedFail.Text = "需要失败";
            this.btnNeedFail.UseVisualStyleBackColor = true;
            this.btnNeedFail.Click += new System.EventHandler(this.btnNeedFail_Click);
            // 
            // frmAffirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 522);
            this.Controls.Add(this.btnResDelete);
            this.Controls.Add(this.btnResWrong);
            this.Controls.Add(this.btnNeedFail);
            this.Controls.Add(this.btnMisDetect);
            this.Controls.Add(this.btnResRight3);
            this.Controls.Add(this.btnResRight2);
            this.Controls.Add(this.btnResRight);
            this.Name = "frmAffirm";
            this.Text = "点云判断";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
