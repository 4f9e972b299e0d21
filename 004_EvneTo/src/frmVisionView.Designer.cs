namespace EvneTo
{
    partial class frmVisionView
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
            this.imgTabControl = new System.Windows.Forms.TabControl();
            this.oriImgTabPage = new System.Windows.Forms.TabPage();
            this.ckbDisplayCoord = new System.Windows.Forms.CheckBox();
            this.ckbDetectRegion = new System.Windows.Forms.CheckBox();
            this.btnGetDetectRegion = new System.Windows.Forms.Button();
            this.contourImgTabPage = new System.Windows.Forms.TabPage();
            this.roughLocateViewerTabPage = new System.Windows.Forms.TabPage();
            this.ckbDisplayAiSegRes = new System.Windows.Forms.CheckBox();
            this.imgTabControl.SuspendLayout();
            this.oriImgTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgTabControl
            // 
            this.imgTabControl.Controls.Add(this.oriImgTabPage);
            this.imgTabControl.Controls.Add(this.contourImgTabPage);
            this.imgTabControl.Controls.Add(this.roughLocateViewerTabPage);
            this.imgTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.imgTabControl.ItemSize = new System.Drawing.Size(96, 15);
            this.imgTabControl.Location = new System.Drawing.Point(0, 0);
            this.imgTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.imgTabControl.Name = "imgTabControl";
            this.imgTabControl.SelectedIndex = 0;
            this.imgTabControl.Size = new System.Drawing.Size(505, 427);
            this.imgTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.imgTabControl.TabIndex = 5;
            // 
            // oriImgTabPage
            // 
            this.oriImgTabPage.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.oriImgTabPage.Controls.Add(this.ckbDisplayAiSegRes);
            this.oriImgTabPage.Controls.Add(this.ckbDisplayCoord);
            this.oriImgTabPage.Controls.Add(this.ckbDetectRegion);
            this.oriImgTabPage.Controls.Add(this.btnGetDetectRegion);
            this.oriImgTabPage.ForeColor = System.Drawing.Color.White;
            this.oriImgTabPage.Location = new System.Drawing.Point(4, 19);
            this.oriImgTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.oriImgTabPage.Name = "oriImgTabPage";
            this.oriImgTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.oriImgTabPage.Size = new System.Drawing.Size(497, 404);
            this.oriImgTabPage.TabIndex = 0;
            this.oriImgTabPage.Text = "原图";
            // 
            // ckbDisplayCoord
            // 
            this.ckbDisplayCoord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbDisplayCoord.AutoSize = true;
            this.ckbDisplayCoord.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.ckbDisplayCoord.ForeColor = System.Drawing.Color.White;
            this.ckbDisplayCoord.Location = new System.Drawing.Point(274, 5);
            this.ckbDisplayCoord.Name = "ckbDisplayCoord";
            this.ckbDisplayCoord.Size = new System.Drawing.Size(72, 16);
            this.ckbDisplayCoord.TabIndex = 2;
            this.ckbDisplayCoord.Text = "显示坐标";
            this.ckbDisplayCoord.UseVisualStyleBackColor = false;
            // 
            // ckbDetectRegion
            // 
            this.ckbDetectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbDetectRegion.AutoSize = true;
            this.ckbDetectRegion.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.ckbDetectRegion.ForeColor = System.Drawing.Color.White;
            this.ckbDetectRegion.Location = new System.Drawing.Point(352, 5);
            this.ckbDetectRegion.Name = "ckbDetectRegion";
            this.ckbDetectRegion.Size = new System.Drawing.Size(72, 16);
            this.ckbDetectRegion.TabIndex = 1;
            this.ckbDetectRegion.Text = "检测区域";
            this.ckbDetectRegion.UseVisualStyleBackColor = false;
            this.ckbDetectRegion.CheckedChanged += new System.EventHandler(this.ckbDetectRegion_CheckedChanged);
            // 
            // btnGetDetectRegion
            // 
            this.btnGetDetectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetDetectRegion.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.btnGetDetectRegion.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGetDetectRegion.ForeColor = System.Drawing.Color.White;
            this.btnGetDetectRegion.Location = new System.Drawing.Point(429, 1);
            this.btnGetDetectRegion.Margin = new System.Windows.Forms.Padding(2);
            this.btnGetDetectRegion.Name = "btnGetDetectRegion";
            this.btnGetDetectRegion.Size = new System.Drawing.Size(66, 22);
            this.btnGetDetectRegion.TabIndex = 0;
            this.btnGetDetectRegion.Text = "截取";
            this.btnGetDetectRegion.UseVisualStyleBackColor = false;
            this.btnGetDetectRegion.Click += new System.EventHandler(this.btnGetDetectRegion_Click);
            // 
            // contourImgTabPage
            // 
            this.contourImgTabPage.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.contourImgTabPage.ForeColor = System.Drawing.Color.White;
            this.contourImgTabPage.Location = new System.Drawing.Point(4, 19);
            this.contourImgTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.contourImgTabPage.Name = "contourImgTabPage";
            this.contourImgTabPage.Size = new System.Drawing.Size(497, 404);
            this.contourImgTabPage.TabIndex = 1;
            this.contourImgTabPage.Text = "轮廓图";
            // 
            // roughLocateViewerTabPage
            // 
            this.roughLocateViewerTabPage.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.roughLocateViewerTabPage.ForeColor = System.Drawing.Color.White;
            this.roughLocateViewerTabPage.Location = new System.Drawing.Point(4, 19);
            this.roughLocateViewerTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.roughLocateViewerTabPage.Name = "roughLocateViewerTabPage";
            this.roughLocateViewerTabPage.Size = new System.Drawing.Size(497, 404);
            this.roughLocateViewerTabPage.TabIndex = 3;
            this.roughLocateViewerTabPage.Text = "3D点云";
            // 
            // ckbDisplayAiSegRes
            // 
            this.ckbDisplayAiSegRes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbDisplayAiSegRes.AutoSize = true;
            this.ckbDisplayAiSegRes.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.ckbDisplayAiSegRes.ForeColor = System.Drawing.Color.White;
            this.ckbDisplayAiSegRes.Location = new System.Drawing.Point(148, 6);
            this.ckbDisplayAiSegRes.Name = "ckbDisplayAiSegRes";
            this.ckbDisplayAiSegRes.Size = new System.Drawing.Size(120, 16);
            this.ckbDisplayAiSegRes.TabIndex = 3;
            this.ckbDisplayAiSegRes.Text = "显示ai预分割区域";
            this.ckbDisplayAiSegRes.UseVisualStyleBackColor = false;
            // 
            // frmVisionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imgTabControl);
            this.Name = "frmVisionView";
            this.Size = new System.Drawing.Size(505, 427);
            this.imgTabControl.ResumeLayout(false);
            this.oriImgTabPage.ResumeLayout(false);
            this.oriImgTabPage.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl imgTabControl;
        private System.Windows.Forms.TabPage oriImgTabPage;
        private System.Windows.Forms.CheckBox ckbDetectRegion;
        private System.Windows.Forms.Button btnGetDetectRegion;
        private System.Windows.Forms.TabPage contourImgTabPage;
        private System.Windows.Forms.CheckBox ckbDisplayCoord;
        private System.Windows.Forms.TabPage roughLocateViewerTabPage;
        private System.Windows.Forms.CheckBox ckbDisplayAiSegRes;
    }
}
