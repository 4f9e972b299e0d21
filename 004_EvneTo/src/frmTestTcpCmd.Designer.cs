namespace EvneTo
{
    partial class frmTestTcpCmd
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpRoughLocate = new System.Windows.Forms.GroupBox();
            this.btnRoughGetRes = new System.Windows.Forms.Button();
            this.btnRoughEnd = new System.Windows.Forms.Button();
            this.btnRoughContinue = new System.Windows.Forms.Button();
            this.btnRoughPause = new System.Windows.Forms.Button();
            this.btnRoughStart = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnScanAll = new System.Windows.Forms.Button();
            this.grpRoughLocate.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpRoughLocate
            // 
            this.grpRoughLocate.Controls.Add(this.btnScanAll);
            this.grpRoughLocate.Controls.Add(this.btnRoughGetRes);
            this.grpRoughLocate.Controls.Add(this.btnRoughEnd);
            this.grpRoughLocate.Controls.Add(this.btnRoughContinue);
            this.grpRoughLocate.Controls.Add(this.btnRoughPause);
            this.grpRoughLocate.Controls.Add(this.btnRoughStart);
            this.grpRoughLocate.Location = new System.Drawing.Point(12, 48);
            this.grpRoughLocate.Name = "grpRoughLocate";
            this.grpRoughLocate.Size = new System.Drawing.Size(163, 227);
            this.grpRoughLocate.TabIndex = 0;
            this.grpRoughLocate.TabStop = false;
            this.grpRoughLocate.Text = "初定位相关";
            // 
            // btnRoughGetRes
            // 
            this.btnRoughGetRes.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRoughGetRes.Location = new System.Drawing.Point(3, 137);
            this.btnRoughGetRes.Name = "btnRoughGetRes";
            this.btnRoughGetRes.Size = new System.Drawing.Size(157, 30);
            this.btnRoughGetRes.TabIndex = 5;
            this.btnRoughGetRes.Text = "获取结果";
            this.btnRoughGetRes.UseVisualStyleBackColor = true;
            this.btnRoughGetRes.Click += new System.EventHandler(this.btnRoughGetRes_Click);
            // 
            // btnRoughEnd
            // 
            this.btnRoughEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRoughEnd.Location = new System.Drawing.Point(3, 107);
            this.btnRoughEnd.Name = "btnRoughEnd";
            this.btnRoughEnd.Size = new System.Drawing.Size(157, 30);
            this.btnRoughEnd.TabIndex = 4;
            this.btnRoughEnd.Text = "停止";
            this.btnRoughEnd.UseVisualStyleBackColor = true;
            this.btnRoughEnd.Click += new System.EventHandler(this.btnRoughEnd_Click);
            // 
            // btnRoughContinue
            // 
            this.btnRoughContinue.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRoughContinue.Location = new System.Drawing.Point(3, 77);
            this.btnRoughContinue.Name = "btnRoughContinue";
            this.btnRoughContinue.Size = new System.Drawing.Size(157, 30);
            this.btnRoughContinue.TabIndex = 1;
            this.btnRoughContinue.Text = "继续";
            this.btnRoughContinue.UseVisualStyleBackColor = true;
            this.btnRoughContinue.Click += new System.EventHandler(this.btnRoughContinue_Click);
            // 
            // btnRoughPause
            // 
            this.btnRoughPause.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRoughPause.Location = new System.Drawing.Point(3, 47);
            this.btnRoughPause.Name = "btnRoughPause";
            this.btnRoughPause.Size = new System.Drawing.Size(157, 30);
            this.btnRoughPause.TabIndex = 3;
            this.btnRoughPause.Text = "暂停";
            this.btnRoughPause.UseVisualStyleBackColor = true;
            this.btnRoughPause.Click += new System.EventHandler(this.btnRoughPause_Click);
            // 
            // btnRoughStart
            // 
            this.btnRoughStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRoughStart.Location = new System.Drawing.Point(3, 17);
            this.btnRoughStart.Name = "btnRoughStart";
            this.btnRoughStart.Size = new System.Drawing.Size(157, 30);
            this.btnRoughStart.TabIndex = 2;
            this.btnRoughStart.Text = "开始";
            this.btnRoughStart.UseVisualStyleBackColor = true;
            this.btnRoughStart.Click += new System.EventHandler(this.btnRoughStart_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(15, 12);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(157, 30);
            this.btnConnect.TabIndex = 1;
            this.btnConnect.Text = "建立TCP连接";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnScanAll
            // 
            this.btnScanAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnScanAll.Location = new System.Drawing.Point(3, 167);
            this.btnScanAll.Name = "btnScanAll";
            this.btnScanAll.Size = new System.Drawing.Size(157, 32);
            this.btnScanAll.TabIndex = 6;
            this.btnScanAll.Text = "全扫开始";
            this.btnScanAll.UseVisualStyleBackColor = true;
            this.btnScanAll.Click += new System.EventHandler(this.btnScanAll_Click);
            // 
            // frmTestTcpCmd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 454);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.grpRoughLocate);
            this.Name = "frmTestTcpCmd";
            this.Text = "TCP指令测试";
            this.grpRoughLocate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpRoughLocate;
        private System.Windows.Forms.Button btnRoughGetRes;
        private System.Windows.Forms.Button btnRoughEnd;
        private System.Windows.Forms.Button btnRoughContinue;
        private System.Windows.Forms.Button btnRoughPause;
        private System.Windows.Forms.Button btnRoughStart;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnScanAll;
    }
}
