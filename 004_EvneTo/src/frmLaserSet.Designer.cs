using System.Windows.Forms;

namespace EvneTo
{
    partial class frmLaserSet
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

#region 组件设计器生成的代码

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpBtnBox = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRobotIdx = new System.Windows.Forms.TableLayoutPanel();
            this.lblRobotIdx = new System.Windows.Forms.Label();
            this.cbxRobotIdx = new System.Windows.Forms.ComboBox();
            this.gbParasSet = new System.Windows.Forms.GroupBox();
            this.tlpParasSet = new System.Windows.Forms.TableLayoutPanel();
            this.lblDutyCycle = new System.Windows.Forms.Label();
            this.dsbxDutyCycle = new System.Windows.Forms.NumericUpDown();
            this.slideDutyCycle = new System.Windows.Forms.TrackBar();
            this.gbLaserStatus = new System.Windows.Forms.GroupBox();
            this.tlpLaserStatus = new System.Windows.Forms.TableLayoutPanel();
            this.lblLaserEnable = new System.Windows.Forms.Label();
            this.btnOpenOrCloseLaser = new System.Windows.Forms.Button();
            this.lblCurTemperature = new System.Windows.Forms.Label();
            this.lblHallSensorStatus = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.proBarSession = new System.Windows.Forms.ProgressBar();
            this.tlpBtnBox.SuspendLayout();
            this.tlpRobotIdx.SuspendLayout();
            this.gbParasSet.SuspendLayout();
            this.tlpParasSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsbxDutyCycle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slideDutyCycle)).BeginInit();
            this.gbLaserStatus.SuspendLayout();
            this.tlpLaserStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSave.Location = new System.Drawing.Point(2, 2);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(137, 36);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(143, 2);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(138, 36);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlpBtnBox
            // 
            this.tlpBtnBox.ColumnCount = 2;
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.Controls.Add(this.btnSave, 0, 0);
            this.tlpBtnBox.Controls.Add(this.btnCancel, 1, 0);
            this.tlpBtnBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBtnBox.Location = new System.Drawing.Point(0, 658);
            this.tlpBtnBox.Name = "tlpBtnBox";
            this.tlpBtnBox.RowCount = 1;
            this.tlpBtnBox.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBtnBox.Size = new System.Drawing.Size(283, 40);
            this.tlpBtnBox.TabIndex = 1;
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
            this.tlpRobotIdx.Size = new System.Drawing.Size(283, 35);
            this.tlpRobotIdx.TabIndex = 3;
            // 
            // lblRobotIdx
            // 
            this.lblRobotIdx.AutoSize = true;
            this.lblRobotIdx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRobotIdx.Location = new System.Drawing.Point(2, 2);
            this.lblRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.lblRobotIdx.Name = "lblRobotIdx";
            this.lblRobotIdx.Size = new System.Drawing.Size(95, 31);
            this.lblRobotIdx.TabIndex = 0;
            this.lblRobotIdx.Text = "机械臂编号";
            this.lblRobotIdx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxRobotIdx
            // 
            this.cbxRobotIdx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRobotIdx.FormattingEnabled = true;
            this.cbxRobotIdx.Location = new System.Drawing.Point(101, 7);
            this.cbxRobotIdx.Margin = new System.Windows.Forms.Padding(2);
            this.cbxRobotIdx.Name = "cbxRobotIdx";
            this.cbxRobotIdx.Size = new System.Drawing.Size(180, 20);
            this.cbxRobotIdx.TabIndex = 1;
            this.cbxRobotIdx.SelectedIndexChanged += new System.EventHandler(this.cbxRobotIdx_SelectedIndexChanged);
            // 
            // gbParasSet
            // 
            this.gbParasSet.Controls.Add(this.tlpParasSet);
            this.gbParasSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbParasSet.Location = new System.Drawing.Point(0, 35);
            this.gbParasSet.Margin = new System.Windows.Forms.Padding(2);
            this.gbParasSet.Name = "gbParasSet";
            this.gbParasSet.Padding = new System.Windows.Forms.Padding(2);
            this.gbParasSet.Size = new System.Drawing.Size(283, 53);
            this.gbParasSet.TabIndex = 4;
            this.gbParasSet.TabStop = false;
            this.gbParasSet.Text = "参数设置";
            // 
            // tlpParasSet
            // 
            this.tlpParasSet.ColumnCount = 3;
            this.tlpParasSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpParasSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpParasSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.5F));
            this.tlpParasSet.Controls.Add(this.lblDutyCycle, 0, 0);
            this.tlpParasSet.Controls.Add(this.dsbxDutyCycle, 1, 0);
            this.tlpParasSet.Controls.Add(this.slideDutyCycle, 2, 0);
            this.tlpParasSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpParasSet.Location = new System.Drawing.Point(2, 16);
            this.tlpParasSet.Margin = new System.Windows.Forms.Padding(2);
            this.tlpParasSet.Name = "tlpParasSet";
            this.tlpParasSet.RowCount = 1;
            this.tlpParasSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpParasSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpParasSet.Size = new System.Drawing.Size(279, 35);
            this.tlpParasSet.TabIndex = 0;
            // 
            // lblDutyCycle
            // 
            this.lblDutyCycle.AutoSize = true;
            this.lblDutyCycle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDutyCycle.Location = new System.Drawing.Point(2, 2);
            this.lblDutyCycle.Margin = new System.Windows.Forms.Padding(2);
            this.lblDutyCycle.Name = "lblDutyCycle";
            this.lblDutyCycle.Size = new System.Drawing.Size(93, 31);
            this.lblDutyCycle.TabIndex = 2;
            this.lblDutyCycle.Text = "占空比";
            this.lblDutyCycle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dsbxDutyCycle
            // 
            this.dsbxDutyCycle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dsbxDutyCycle.Location = new System.Drawing.Point(99, 7);
            this.dsbxDutyCycle.Margin = new System.Windows.Forms.Padding(2);
            this.dsbxDutyCycle.Name = "dsbxDutyCycle";
            this.dsbxDutyCycle.Size = new System.Drawing.Size(86, 21);
            this.dsbxDutyCycle.TabIndex = 3;
            // 
            // slideDutyCycle
            // 
            this.slideDutyCycle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.slideDutyCycle.LargeChange = 10;
            this.slideDutyCycle.Location = new System.Drawing.Point(189, 2);
            this.slideDutyCycle.Margin = new System.Windows.Forms.Padding(2);
            this.slideDutyCycle.Maximum = 100;
            this.slideDutyCycle.Name = "slideDutyCycle";
            this.slideDutyCycle.Size = new System.Drawing.Size(88, 31);
            this.slideDutyCycle.TabIndex = 4;
            // 
            // gbLaserStatus
            // 
            this.gbLaserStatus.Controls.Add(this.tlpLaserStatus);
            this.gbLaserStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLaserStatus.Location = new System.Drawing.Point(0, 88);
            this.gbLaserStatus.Margin = new System.Windows.Forms.Padding(2);
            this.gbLaserStatus.Name = "gbLaserStatus";
            this.gbLaserStatus.Padding = new System.Windows.Forms.Padding(2);
            this.gbLaserStatus.Size = new System.Drawing.Size(283, 145);
            this.gbLaserStatus.TabIndex = 5;
            this.gbLaserStatus.TabStop = false;
            this.gbLaserStatus.Text = "线激光控制";
            // 
            // tlpLaserStatus
            // 
            this.tlpLaserStatus.ColumnCount = 2;
            this.tlpLaserStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpLaserStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpLaserStatus.Controls.Add(this.lblLaserEnable, 0, 0);
            this.tlpLaserStatus.Controls.Add(this.btnOpenOrCloseLaser, 1, 0);
            this.tlpLaserStatus.Controls.Add(this.lblCurTemperature, 0, 1);
            this.tlpLaserStatus.Controls.Add(this.lblHallSensorStatus, 0, 2);
            this.tlpLaserStatus.Controls.Add(this.btnUpdate, 0, 3);
            this.tlpLaserStatus.Controls.Add(this.proBarSession, 1, 3);
            this.tlpLaserStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLaserStatus.Location = new System.Drawing.Point(2, 16);
            this.tlpLaserStatus.Margin = new System.Windows.Forms.Padding(2);
            this.tlpLaserStatus.Name = "tlpLaserStatus";
            this.tlpLaserStatus.RowCount = 4;
            this.tlpLaserStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLaserStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLaserStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLaserStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLaserStatus.Size = new System.Drawing.Size(279, 127);
            this.tlpLaserStatus.TabIndex = 0;
            // 
            // lblLaserEnable
            // 
            this.lblLaserEnable.AutoSize = true;
            this.lblLaserEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLaserEnable.Location = new System.Drawing.Point(2, 2);
            this.lblLaserEnable.Margin = new System.Windows.Forms.Padding(2);
            this.lblLaserEnable.Name = "lblLaserEnable";
            this.lblLaserEnable.Size = new System.Drawing.Size(93, 27);
            this.lblLaserEnable.TabIndex = 0;
            this.lblLaserEnable.Text = "开关";
            this.lblLaserEnable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOpenOrCloseLaser
            // 
            this.btnOpenOrCloseLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOpenOrCloseLaser.Location = new System.Drawing.Point(99, 2);
            this.btnOpenOrCloseLaser.Margin = new System.Windows.Forms.Padding(2);
            this.btnOpenOrCloseLaser.Name = "btnOpenOrCloseLaser";
            this.btnOpenOrCloseLaser.Size = new System.Drawing.Size(178, 27);
            this.btnOpenOrCloseLaser.TabIndex = 1;
            this.btnOpenOrCloseLaser.Text = "打开";
            this.btnOpenOrCloseLaser.UseVisualStyleBackColor = true;
            this.btnOpenOrCloseLaser.Click += new System.EventHandler(this.btnOpenOrCloseLaser_Click);
            // 
            // lblCurTemperature
            // 
            this.lblCurTemperature.AutoSize = true;
            this.tlpLaserStatus.SetColumnSpan(this.lblCurTemperature, 2);
            this.lblCurTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCurTemperature.Location = new System.Drawing.Point(2, 33);
            this.lblCurTemperature.Margin = new System.Windows.Forms.Padding(2);
            this.lblCurTemperature.Name = "lblCurTemperature";
            this.lblCurTemperature.Size = new System.Drawing.Size(275, 27);
            this.lblCurTemperature.TabIndex = 2;
            this.lblCurTemperature.Text = "温度";
            this.lblCurTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHallSensorStatus
            // 
            this.lblHallSensorStatus.AutoSize = true;
            this.tlpLaserStatus.SetColumnSpan(this.lblHallSensorStatus, 2);
            this.lblHallSensorStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHallSensorStatus.Location = new System.Drawing.Point(2, 64);
            this.lblHallSensorStatus.Margin = new System.Windows.Forms.Padding(2);
            this.lblHallSensorStatus.Name = "lblHallSensorStatus";
            this.lblHallSensorStatus.Size = new System.Drawing.Size(275, 27);
            this.lblHallSensorStatus.TabIndex = 3;
            this.lblHallSensorStatus.Text = "霍尔";
            this.lblHallSensorStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnUpdate.Location = new System.Drawing.Point(2, 95);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(93, 30);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "固件升级";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // proBarSession
            // 
            this.proBarSession.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proBarSession.Location = new System.Drawing.Point(99, 95);
            this.proBarSession.Margin = new System.Windows.Forms.Padding(2);
            this.proBarSession.Name = "proBarSession";
            this.proBarSession.Size = new System.Drawing.Size(178, 30);
            this.proBarSession.Step = 1;
            this.proBarSession.TabIndex = 5;
            this.proBarSession.Value = 10;
            // 
            // frmLaserSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbLaserStatus);
            this.Controls.Add(this.gbParasSet);
            this.Controls.Add(this.tlpRobotIdx);
            this.Controls.Add(this.tlpBtnBox);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "frmLaserSet";
            this.Size = new System.Drawing.Size(283, 698);
            this.tlpBtnBox.ResumeLayout(false);
            this.tlpRobotIdx.ResumeLayout(false);
            this.tlpRobotIdx.PerformLayout();
            this.gbParasSet.ResumeLayout(false);
            this.tlpParasSet.ResumeLayout(false);
            this.tlpParasSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsbxDutyCycle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slideDutyCycle)).EndInit();
            this.gbLaserStatus.ResumeLayout(false);
            this.tlpLaserStatus.ResumeLayout(false);
            this.tlpLaserStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Button btnSave;
        private Button btnCancel;
        private TableLayoutPanel tlpBtnBox;
        private TableLayoutPanel tlpRobotIdx;
        private Label lblRobotIdx;
        private ComboBox cbxRobotIdx;
        private GroupBox gbParasSet;
        private TableLayoutPanel tlpParasSet;
        private Label lblDutyCycle;
        private NumericUpDown dsbxDutyCycle;
        private TrackBar slideDutyCycle;
        private GroupBox gbLaserStatus;
        private TableLayoutPanel tlpLaserStatus;
        private Label lblLaserEnable;
        private Button btnOpenOrCloseLaser;
        private Label lblCurTemperature;
        private Label lblHallSensorStatus;
        private Button btnUpdate;
        private ProgressBar proBarSession;
    }
}
