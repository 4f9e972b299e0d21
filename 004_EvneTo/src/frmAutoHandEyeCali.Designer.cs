namespace EvneTo
{
    partial class frmAutoHandEyeCali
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.btnTest = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnLoadCaliData = new System.Windows.Forms.Button();
            this.chkSaveCaliCloud = new System.Windows.Forms.CheckBox();
            this.rBAXbDiff = new System.Windows.Forms.RadioButton();
            this.btnUpdateLaserPlane = new System.Windows.Forms.Button();
            this.btnResetModel = new System.Windows.Forms.Button();
            this.btnGetTcpPos = new System.Windows.Forms.Button();
            this.rbAXB = new System.Windows.Forms.RadioButton();
            this.rBAXXB = new System.Windows.Forms.RadioButton();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCalcMatrix = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.listBoxData = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.btnCaliDataSet = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(454, 304);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(93, 32);
            this.btnTest.TabIndex = 7;
            this.btnTest.Text = "排列组合测试";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(6, 6);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(541, 292);
            this.listBox1.TabIndex = 9;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 304);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 31);
            this.button1.TabIndex = 10;
            this.button1.Text = "采集验证数据";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnVerifyMark_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(107, 304);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(126, 31);
            this.button2.TabIndex = 11;
            this.button2.Text = "删除选中的验证数据";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.btnVerifyDelete_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(239, 304);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(105, 31);
            this.button3.TabIndex = 12;
            this.button3.Text = "清空验证数据";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.btnVerifyClear_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(350, 304);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(93, 32);
            this.button4.TabIndex = 13;
            this.button4.Text = "验证手眼精度";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.btnVerifyCircult_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(678, 469);
            this.tabControl1.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnCaliDataSet);
            this.tabPage1.Controls.Add(this.btnLoadCaliData);
            this.tabPage1.Controls.Add(this.chkSaveCaliCloud);
            this.tabPage1.Controls.Add(this.rBAXbDiff);
            this.tabPage1.Controls.Add(this.btnUpdateLaserPlane);
            this.tabPage1.Controls.Add(this.btnResetModel);
            this.tabPage1.Controls.Add(this.btnGetTcpPos);
            this.tabPage1.Controls.Add(this.rbAXB);
            this.tabPage1.Controls.Add(this.rBAXXB);
            this.tabPage1.Controls.Add(this.btnClear);
            this.tabPage1.Controls.Add(this.btnCalcMatrix);
            this.tabPage1.Controls.Add(this.btnDelete);
            this.tabPage1.Controls.Add(this.btnAdd);
            this.tabPage1.Controls.Add(this.listBoxData);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(670, 443);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "标定";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnLoadCaliData
            // 
            this.btnLoadCaliData.Location = new System.Drawing.Point(6, 326);
            this.btnLoadCaliData.Name = "btnLoadCaliData";
            this.btnLoadCaliData.Size = new System.Drawing.Size(118, 24);
            this.btnLoadCaliData.TabIndex = 25;
            this.btnLoadCaliData.Text = "加载标定点云文件夹";
            this.btnLoadCaliData.UseVisualStyleBackColor = true;
            this.btnLoadCaliData.Click += new System.EventHandler(this.btnLoadCaliData_Click);
            // 
            // chkSaveCaliCloud
            // 
            this.chkSaveCaliCloud.AutoSize = true;
            this.chkSaveCaliCloud.Location = new System.Drawing.Point(8, 304);
            this.chkSaveCaliCloud.Name = "chkSaveCaliCloud";
            this.chkSaveCaliCloud.Size = new System.Drawing.Size(96, 16);
            this.chkSaveCaliCloud.TabIndex = 25;
            this.chkSaveCaliCloud.Text = "保存标定点云";
            this.chkSaveCaliCloud.UseVisualStyleBackColor = true;
            this.chkSaveCaliCloud.CheckedChanged += new System.EventHandler(this.chkSaveCaliCloud_CheckedChanged);
            // 
            // rBAXbDiff
            // 
            this.rBAXbDiff.AutoSize = true;
            this.rBAXbDiff.Location = new System.Drawing.Point(490, 28);
            this.rBAXbDiff.Name = "rBAXbDiff";
            this.rBAXbDiff.Size = new System.Drawing.Size(119, 16);
            this.rBAXbDiff.TabIndex = 22;
            this.rBAXbDiff.TabStop = true;
            this.rBAXbDiff.Text = "使用AX=B(变姿态)";
            this.rBAXbDiff.UseVisualStyleBackColor = true;
            // 
            // btnUpdateLaserPlane
            // 
            this.btnUpdateLaserPlane.Location = new System.Drawing.Point(492, 106);
            this.btnUpdateLaserPlane.Name = "btnUpdateLaserPlane";
            this.btnUpdateLaserPlane.Size = new System.Drawing.Size(154, 23);
            this.btnUpdateLaserPlane.TabIndex = 21;
            this.btnUpdateLaserPlane.Text = "更新激光面";
            this.btnUpdateLaserPlane.UseVisualStyleBackColor = true;
            this.btnUpdateLaserPlane.Click += new System.EventHandler(this.btnUpdateLaserPlane_Click);
            // 
            // btnResetModel
            // 
            this.btnResetModel.Location = new System.Drawing.Point(492, 77);
            this.btnResetModel.Name = "btnResetModel";
            this.btnResetModel.Size = new System.Drawing.Size(154, 23);
            this.btnResetModel.TabIndex = 20;
            this.btnResetModel.Text = "重设模板";
            this.btnResetModel.UseVisualStyleBackColor = true;
            this.btnResetModel.Click += new System.EventHandler(this.btnResetMpdel_Click);
            // 
            // btnGetTcpPos
            // 
            this.btnGetTcpPos.Location = new System.Drawing.Point(495, 190);
            this.btnGetTcpPos.Name = "btnGetTcpPos";
            this.btnGetTcpPos.Size = new System.Drawing.Size(151, 27);
            this.btnGetTcpPos.TabIndex = 19;
            this.btnGetTcpPos.Text = "手动采集尖端对准坐标";
            this.btnGetTcpPos.UseVisualStyleBackColor = true;
            this.btnGetTcpPos.Click += new System.EventHandler(this.btnGetTcpPos_Click);
            // 
            // rbAXB
            // 
            this.rbAXB.AutoSize = true;
            this.rbAXB.Location = new System.Drawing.Point(490, 6);
            this.rbAXB.Name = "rbAXB";
            this.rbAXB.Size = new System.Drawing.Size(71, 16);
            this.rbAXB.TabIndex = 16;
            this.rbAXB.TabStop = true;
            this.rbAXB.Text = "使用AX=B";
            this.rbAXB.UseVisualStyleBackColor = true;
            // 
            // rBAXXB
            // 
            this.rBAXXB.AutoSize = true;
            this.rBAXXB.Location = new System.Drawing.Point(490, 50);
            this.rBAXXB.Name = "rBAXXB";
            this.rBAXXB.Size = new System.Drawing.Size(77, 16);
            this.rBAXXB.TabIndex = 15;
            this.rBAXXB.TabStop = true;
            this.rBAXXB.Text = "使用AX=XB";
            this.rBAXXB.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(492, 135);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(154, 27);
            this.btnClear.TabIndex = 12;
            this.btnClear.Text = "清空所有数据";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCalcMatrix
            // 
            this.btnCalcMatrix.Location = new System.Drawing.Point(494, 289);
            this.btnCalcMatrix.Name = "btnCalcMatrix";
            this.btnCalcMatrix.Size = new System.Drawing.Size(151, 27);
            this.btnCalcMatrix.TabIndex = 10;
            this.btnCalcMatrix.Text = "计算手眼";
            this.btnCalcMatrix.UseVisualStyleBackColor = true;
            this.btnCalcMatrix.Click += new System.EventHandler(this.btnCalcMatrix_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(494, 256);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(152, 27);
            this.btnDelete.TabIndex = 9;
            this.btnDelete.Text = "删除选中行";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(494, 223);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(151, 27);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "手动采集单组数据";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // listBoxData
            // 
            this.listBoxData.FormattingEnabled = true;
            this.listBoxData.ItemHeight = 12;
            this.listBoxData.Location = new System.Drawing.Point(0, 6);
            this.listBoxData.Name = "listBoxData";
            this.listBoxData.Size = new System.Drawing.Size(468, 292);
            this.listBoxData.TabIndex = 7;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listBox1);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.btnTest);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Controls.Add(this.button2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(670, 443);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "验证";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnCaliDataSet
            // 
            this.btnCaliDataSet.Location = new System.Drawing.Point(8, 356);
            this.btnCaliDataSet.Name = "btnCaliDataSet";
            this.btnCaliDataSet.Size = new System.Drawing.Size(118, 24);
            this.btnCaliDataSet.TabIndex = 26;
            this.btnCaliDataSet.Text = "标定数据集制作";
            this.btnCaliDataSet.UseVisualStyleBackColor = true;
            this.btnCaliDataSet.Click += new System.EventHandler(this.btnCaliDataSet_Click);
            // 
            // frmAutoHandEyeCali
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 469);
            this.Controls.Add(this.tabControl1);
            this.Name = "frmAutoHandEyeCali";
            this.Text = "frmAutoHandEyeCali";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAutoHandEyeCali_FormClosed);
            this.Load += new System.EventHandler(this.frmAutoHandEyeCali_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btnGetTcpPos;
        private System.Windows.Forms.RadioButton rbAXB;
        private System.Windows.Forms.RadioButton rBAXXB;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCalcMatrix;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox listBoxData;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnUpdateLaserPlane;
        private System.Windows.Forms.Button btnResetModel;
        private System.Windows.Forms.RadioButton rBAXbDiff;
        private System.Windows.Forms.CheckBox chkSaveCaliCloud;
        private System.Windows.Forms.Button btnLoadCaliData;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button btnCaliDataSet;
    }
}
