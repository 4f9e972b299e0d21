using System.Drawing;
using System.Windows.Forms;

namespace CyvoZo
{
    partial class TFrmScottPlotDynamic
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
            panelScottPlot = new Panel();
            panelmPbLegend = new Panel();
            panelScottPlot.SuspendLayout();
            SuspendLayout();
            // 
            // panelScottPlot
            // 
            panelScottPlot.Controls.Add(panelmPbLegend);
            panelScottPlot.Dock = DockStyle.Fill;
            panelScottPlot.Location = new Point(0, 0);
            panelScottPlot.Name = "panelScottPlot";
            panelScottPlot.Size = new Size(550, 391);
            panelScottPlot.TabIndex = 3;
            // 
            // panelmPbLegend
            // 
            panelmPbLegend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panelmPbLegend.AutoSize = true;
            panelmPbLegend.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelmPbLegend.Location = new Point(547, 0);
            panelmPbLegend.Name = "panelmPbLegend";
            panelmPbLegend.Size = new Size(0, 0);
            panelmPbLegend.TabIndex = 0;
            // 
            // frmScottPlotStatic
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelScottPlot);
            Name = "frmScottPlotStatic";
            Size = new Size(550, 391);
            panelScottPlot.ResumeLayout(false);
            panelScottPlot.PerformLayout();
            ResumeLayout(false);
        }



        #endregion
        private Panel panelScottPlot;
        private Panel panelmPbLegend;
    }
}
