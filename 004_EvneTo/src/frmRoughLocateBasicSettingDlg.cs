/*
 * Designer-built dialog for the basic rough locate settings: a parameter group whose header button
 * sits above a panel holding an ROI-based and a workbench-plane background filter section.
 */
using System.Windows.Forms;

namespace EvneTo
{
    public class frmRoughLocateBasicSettingDlg : Form
    {
        private GroupBox gbParams;
        private Button btnBackgourndRemovalOption;
        private Panel panelBackgourndRemovalOption;
        private GroupBox gbBackgroundRemovalUsingRoi;
        private TableLayoutPanel tlpRoiFilterParams;
        private Button btnAjustRoi;
        private GroupBox gbBackgroundRemovalUsingWorkbench;
        private TableLayoutPanel tlpPlaneFilterParams;
        private Label lblWorkbenchOffset;
        private NumericUpDown nudWorkbenchOffset;
        private System.ComponentModel.IContainer components = null;

        public frmRoughLocateBasicSettingDlg()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The offset spinner's bounds are -10000 and 10000; the sign bit in the flags element
        /// makes the minimum negative.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbParams = new System.Windows.Forms.GroupBox();
            this.btnBackgourndRemovalOption = new System.Windows.Forms.Button();
            this.panelBackgourndRemovalOption = new System.Windows.Forms.Panel();
            this.gbBackgroundRemovalUsingRoi = new System.Windows.Forms.GroupBox();
            this.tlpRoiFilterParams = new System.Windows.Forms.TableLayoutPanel();
            this.btnAjustRoi = new System.Windows.Forms.Button();
            this.gbBackgroundRemovalUsingWorkbench = new System.Windows.Forms.GroupBox();
            this.tlpPlaneFilterParams = new System.Windows.Forms.TableLayoutPanel();
            this.lblWorkbenchOffset = new System.Windows.Forms.Label();
            this.nudWorkbenchOffset = new System.Windows.Forms.NumericUpDown();
            this.gbParams.SuspendLayout();
            this.panelBackgourndRemovalOption.SuspendLayout();
            this.gbBackgroundRemovalUsingRoi.SuspendLayout();
            this.tlpRoiFilterParams.SuspendLayout();
            this.gbBackgroundRemovalUsingWorkbench.SuspendLayout();
            this.tlpPlaneFilterParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkbenchOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // gbParams
            // 
            this.gbParams.Controls.Add(this.panelBackgourndRemovalOption);
            this.gbParams.Controls.Add(this.btnBackgourndRemovalOption);
            this.gbParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbParams.Location = new System.Drawing.Point(0, 0);
            this.gbParams.Name = "gbParams";
            this.gbParams.Size = new System.Drawing.Size(364, 376);
            this.gbParams.TabIndex = 8;
            this.gbParams.TabStop = false;
            this.gbParams.Text = "参数设置";
            // 
            // btnBackgourndRemovalOption
            // 
            this.btnBackgourndRemovalOption.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnBackgourndRemovalOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnBackgourndRemovalOption.Location = new System.Drawing.Point(3, 17);
            this.btnBackgourndRemovalOption.Name = "btnBackgourndRemovalOption";
            this.btnBackgourndRemovalOption.Size = new System.Drawing.Size(358, 20);
            this.btnBackgourndRemovalOption.TabIndex = 1;
            this.btnBackgourndRemovalOption.Text = "↓ 场景点云背景过滤";
            this.btnBackgourndRemovalOption.UseVisualStyleBackColor = false;
            // 
            // panelBackgourndRemovalOption
            // 
            this.panelBackgourndRemovalOption.AutoSize = true;
            this.panelBackgourndRemovalOption.Controls.Add(this.gbBackgroundRemovalUsingRoi);
            this.panelBackgourndRemovalOption.Controls.Add(this.gbBackgroundRemovalUsingWorkbench);
            this.panelBackgourndRemovalOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBackgourndRemovalOption.Location = new System.Drawing.Point(3, 37);
            this.panelBackgourndRemovalOption.Name = "panelBackgourndRemovalOption";
            this.panelBackgourndRemovalOption.Size = new System.Drawing.Size(358, 103);
            this.panelBackgourndRemovalOption.TabIndex = 7;
            this.panelBackgourndRemovalOption.Visible = false;
            // 
            // gbBackgroundRemovalUsingRoi
            // 
            this.gbBackgroundRemovalUsingRoi.AutoSize = true;
            this.gbBackgroundRemovalUsingRoi.Controls.Add(this.tlpRoiFilterParams);
            this.gbBackgroundRemovalUsingRoi.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBackgroundRemovalUsingRoi.Location = new System.Drawing.Point(0, 47);
            this.gbBackgroundRemovalUsingRoi.Name = "gbBackgroundRemovalUsingRoi";
            this.gbBackgroundRemovalUsingRoi.Size = new System.Drawing.Size(358, 56);
            this.gbBackgroundRemovalUsingRoi.TabIndex = 6;
            this.gbBackgroundRemovalUsingRoi.TabStop = false;
            this.gbBackgroundRemovalUsingRoi.Text = "基于ROI的背景过滤";
            // 
            // tlpRoiFilterParams
            // 
            this.tlpRoiFilterParams.AutoSize = true;
            this.tlpRoiFilterParams.ColumnCount = 1;
            this.tlpRoiFilterParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpRoiFilterParams.Controls.Add(this.btnAjustRoi, 0, 0);
            this.tlpRoiFilterParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpRoiFilterParams.Location = new System.Drawing.Point(3, 17);
            this.tlpRoiFilterParams.Name = "tlpRoiFilterParams";
            this.tlpRoiFilterParams.RowCount = 1;
            this.tlpRoiFilterParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpRoiFilterParams.Size = new System.Drawing.Size(352, 36);
            this.tlpRoiFilterParams.TabIndex = 3;
            // 
            // btnAjustRoi
            // 
            this.btnAjustRoi.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAjustRoi.Location = new System.Drawing.Point(3, 3);
            this.btnAjustRoi.Name = "btnAjustRoi";
            this.btnAjustRoi.Size = new System.Drawing.Size(346, 30);
            this.btnAjustRoi.TabIndex = 0;
            this.btnAjustRoi.Text = "调整ROI";
            this.btnAjustRoi.UseVisualStyleBackColor = true;
            // 
            // gbBackgroundRemovalUsingWorkbench
            // 
            this.gbBackgroundRemovalUsingWorkbench.AutoSize = true;
            this.gbBackgroundRemovalUsingWorkbench.Controls.Add(this.tlpPlaneFilterParams);
            this.gbBackgroundRemovalUsingWorkbench.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBackgroundRemovalUsingWorkbench.Location = new System.Drawing.Point(0, 0);
            this.gbBackgroundRemovalUsingWorkbench.Name = "gbBackgroundRemovalUsingWorkbench";
            this.gbBackgroundRemovalUsingWorkbench.Size = new System.Drawing.Size(358, 47);
            this.gbBackgroundRemovalUsingWorkbench.TabIndex = 5;
            this.gbBackgroundRemovalUsingWorkbench.TabStop = false;
            this.gbBackgroundRemovalUsingWorkbench.Text = "基于工作台平面的背景过滤";
            // 
            // tlpPlaneFilterParams
            // 
            this.tlpPlaneFilterParams.AutoSize = true;
            this.tlpPlaneFilterParams.ColumnCount = 2;
            this.tlpPlaneFilterParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPlaneFilterParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPlaneFilterParams.Controls.Add(this.lblWorkbenchOffset, 0, 0);
            this.tlpPlaneFilterParams.Controls.Add(this.nudWorkbenchOffset, 1, 0);
            this.tlpPlaneFilterParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpPlaneFilterParams.Location = new System.Drawing.Point(3, 17);
            this.tlpPlaneFilterParams.Name = "tlpPlaneFilterParams";
            this.tlpPlaneFilterParams.RowCount = 1;
            this.tlpPlaneFilterParams.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpPlaneFilterParams.Size = new System.Drawing.Size(352, 27);
            this.tlpPlaneFilterParams.TabIndex = 4;
            // 
            // lblWorkbenchOffset
            // 
            this.lblWorkbenchOffset.AutoSize = true;
            this.lblWorkbenchOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWorkbenchOffset.Location = new System.Drawing.Point(3, 0);
            this.lblWorkbenchOffset.Name = "lblWorkbenchOffset";
            this.lblWorkbenchOffset.Size = new System.Drawing.Size(170, 27);
            this.lblWorkbenchOffset.TabIndex = 0;
            this.lblWorkbenchOffset.Text = "工作台平面偏置";
            this.lblWorkbenchOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudWorkbenchOffset
            // 
            this.nudWorkbenchOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudWorkbenchOffset.Location = new System.Drawing.Point(179, 3);
            this.nudWorkbenchOffset.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudWorkbenchOffset.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudWorkbenchOffset.Name = "nudWorkbenchOffset";
            this.nudWorkbenchOffset.Size = new System.Drawing.Size(170, 21);
            this.nudWorkbenchOffset.TabIndex = 1;
            // 
            // frmRoughLocateBasicSettingDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 450);
            this.Controls.Add(this.gbParams);
            this.Name = "frmRoughLocateBasicSettingDlg";
            this.Text = "初定位基础设置";
            this.gbParams.ResumeLayout(false);
            this.gbParams.PerformLayout();
            this.panelBackgourndRemovalOption.ResumeLayout(false);
            this.panelBackgourndRemovalOption.PerformLayout();
            this.gbBackgroundRemovalUsingRoi.ResumeLayout(false);
            this.gbBackgroundRemovalUsingRoi.PerformLayout();
            this.tlpRoiFilterParams.ResumeLayout(false);
            this.gbBackgroundRemovalUsingWorkbench.ResumeLayout(false);
            this.gbBackgroundRemovalUsingWorkbench.PerformLayout();
            this.tlpPlaneFilterParams.ResumeLayout(false);
            this.tlpPlaneFilterParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkbenchOffset)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
