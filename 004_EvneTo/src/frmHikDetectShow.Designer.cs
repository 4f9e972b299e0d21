namespace EvneTo
{
    partial class frmHikDetectShow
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
            this.pnlForShow = new System.Windows.Forms.Panel();
            this.tblFor = new System.Windows.Forms.TableLayoutPanel();
            this.pnlDetectRes = new System.Windows.Forms.Panel();
            this.tblFor.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlForShow
            // 
            this.pnlForShow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlForShow.Location = new System.Drawing.Point(0, 0);
            this.pnlForShow.Name = "pnlForShow";
            this.pnlForShow.Size = new System.Drawing.Size(705, 394);
            this.pnlForShow.TabIndex = 1;
            // 
            // tblFor
            // 
            this.tblFor.ColumnCount = 5;
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33281F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.33112F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.00169F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.33112F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.00325F));
            this.tblFor.Controls.Add(this.pnlDetectRes, 0, 0);
            this.tblFor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblFor.Location = new System.Drawing.Point(0, 394);
            this.tblFor.Name = "tblFor";
            this.tblFor.RowCount = 1;
            this.tblFor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblFor.Size = new System.Drawing.Size(705, 138);
            this.tblFor.TabIndex = 2;
            // 
            // pnlDetectRes
            // 
            this.pnlDetectRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetectRes.Location = new System.Drawing.Point(3, 3);
            this.pnlDetectRes.Name = "pnlDetectRes";
            this.pnlDetectRes.Size = new System.Drawing.Size(228, 132);
            this.pnlDetectRes.TabIndex = 4;
            // 
            // frmHikDetectShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(705, 532);
            this.Controls.Add(this.tblFor);
            this.Controls.Add(this.pnlForShow);
            this.Name = "frmHikDetectShow";
            this.Text = "frmHikDetectShow";
            this.tblFor.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlForShow;
        private System.Windows.Forms.TableLayoutPanel tblFor;
        private System.Windows.Forms.Panel pnlDetectRes;
    }
}
