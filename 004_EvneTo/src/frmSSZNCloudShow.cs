/*
 * A window that redraws a chart once per second. Each tick refreshes the shared point-cloud data,
 * then draws four fixed corner points and a camera view in series 1 and the vision system's line
 * points in the default series. It also plots one compensation point in series 3 and shows its
 * values in the Y and Z boxes. The timer is started in the constructor, restarted on Shown and
 * stopped on FormClosing.
 */
using valreVo;
using cyviVia;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvneTo
{
    public class frmSSZNCloudShow : Form
    {
        public TSensorFieldView mChartView;
        private Panel pnlForShow;

        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and the handler can update
        /// controls directly.
        /// </summary>
        public Timer tmrUpdate = new Timer();
        private TableLayoutPanel tblFor;
        private Label label1;
        private Label lblZ;
        private TextBox txbY;
        private TextBox txbZ;
        private System.ComponentModel.IContainer components = null;

        public frmSSZNCloudShow()
        {
            InitializeComponent();
            Shown += frmShown;
            mChartView = new TSensorFieldView();
            mChartView.Dock = DockStyle.Fill;
            frmDialogBase.controlLoadStyle(mChartView);
            mChartView.setChartStyle(Color.FromArgb(45,45,48), Color.White);
            pnlForShow.Controls.Add(mChartView);

            mChartView.resetGrid();
            // These colour series 0, 1 and 3, the indices that setWeldPointListAndCalibPt fills.
            mChartView.setColor(Color.Green, 0);
            mChartView.setColor(Color.Red, 1);
            mChartView.setColor(Color.White, 3);

            tmrUpdate.Tick += timerUpdate;
            tmrUpdate.Interval = 1000;
            tmrUpdate.Enabled = true;
        }

        

        private void frmShown(object sender, EventArgs e)
        {
            tmrUpdate.Enabled = true;
        }

        private void frmClosing(object sender, FormClosingEventArgs e)
        {
            tmrUpdate.Enabled = false;
        }


        private void timerUpdate(object sender, EventArgs e)
        {
            try
            {
                // Auto range is turned off while the series are refilled and turned back on only
                // after all of them are replaced.
                mChartView.setAutoRange(false);
                Common.PointCloudRef.updateShowData();
                setWeldPointListAndCalibPt();
                mChartView.setAutoRange(true);
            }
            catch (Exception ex)
            {
                // The exception ends only this tick, and the timer keeps firing.
                TLogView.log(TLogLevel.plGeneralErr, ex.Message + ", timerUpdateImg异常！\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// This is unsafe because addSSZNCalibPt receives the addresses of three locals as out
        /// values.
        /// </summary>
        unsafe void setWeldPointListAndCalibPt()
        {
            mChartView.clearPointList(1);
            //下列四点为固定点，确定机器人而确定的
            mChartView.append(new PointF(-600, -400), 1);
            mChartView.append(new PointF(-1200, -1500), 1);
            mChartView.append(new PointF(600, -400), 1);
            mChartView.append(new PointF(1200, -1500), 1);
            mChartView.setCameraView(true, new PointF(-600, -400), new PointF(-1200, -1500), new PointF(600, -400), new PointF(1200, -1500));

            mChartView.clearPointList();
            var list = new List<PointF>();
            var plist=Common.VisionSystem.getLinePtsShow();
           
            // On this early return, series 3 and the text boxes still hold the previous tick's
            // compensation, because they are cleared further down.
            if (plist == null || plist.Count <= 0)//相机没有计算出点云数据的时候
            {
                return;
            }

            foreach (PointF point in plist)
            {
                list.Add(point);
            }
            mChartView.setPointList(list);

            //此处添加计算的结果补偿
            mChartView.clearPointList(3);
            txbY.Clear();
            txbZ.Clear();
            double dy,ddy, dz;
            Common.PointCloudRef.addSSZNCalibPt(&dy, &ddy, &dz);
            // If all three values are zero, such as dy=0, ddy=0, dz=0, there is no result, and
            // series 3 and the boxes stay empty.
            if (Math.Abs(dy) < double.Epsilon && Math.Abs(ddy) < double.Epsilon && Math.Abs(dz) < double.Epsilon)
            {
                return;
            }
            List<PointF> list1 = new List<PointF>();
            // The point is plotted as (ddy, dz), and dy is not shown.
            list1.Add(new PointF((float)ddy, (float)dz));
            mChartView.setPointList(list1, 3);
            txbY.AppendText(ddy.ToString());
            txbZ.AppendText(dz.ToString());
        }



        #region 界面
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel is docked to the top at 460 pixels high, and the table fills the remaining 26
        /// pixels with four columns at 20/30/20/30 percent.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlForShow = new System.Windows.Forms.Panel();
            this.tblFor = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblZ = new System.Windows.Forms.Label();
            this.txbY = new System.Windows.Forms.TextBox();
            this.txbZ = new System.Windows.Forms.TextBox();
            this.tblFor.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlForShow
            // 
            this.pnlForShow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlForShow.Location = new System.Drawing.Point(0, 0);
            this.pnlForShow.Name = "pnlForShow";
            this.pnlForShow.Size = new System.Drawing.Size(800, 460);
            this.pnlForShow.TabIndex = 0;
            // 
            // tblFor
            // 
            this.tblFor.ColumnCount = 4;
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblFor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblFor.Controls.Add(this.label1, 0, 0);
            this.tblFor.Controls.Add(this.lblZ, 2, 0);
            this.tblFor.Controls.Add(this.txbY, 1, 0);
            this.tblFor.Controls.Add(this.txbZ, 3, 0);
            this.tblFor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblFor.Location = new System.Drawing.Point(0, 460);
            this.tblFor.Name = "tblFor";
            this.tblFor.RowCount = 1;
            this.tblFor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblFor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tblFor.Size = new System.Drawing.Size(800, 26);
            this.tblFor.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(134, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Y:";
            // 
            // lblZ
            // 
            this.lblZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblZ.AutoSize = true;
            this.lblZ.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblZ.Location = new System.Drawing.Point(534, 0);
            this.lblZ.Name = "lblZ";
            this.lblZ.Size = new System.Drawing.Size(23, 26);
            this.lblZ.TabIndex = 1;
            this.lblZ.Text = "Z:";
            // 
            // txbY
            // 
            this.txbY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbY.Location = new System.Drawing.Point(163, 3);
            this.txbY.Name = "txbY";
            this.txbY.Size = new System.Drawing.Size(234, 21);
            this.txbY.TabIndex = 2;
            // 
            // txbZ
            // 
            this.txbZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbZ.Location = new System.Drawing.Point(563, 3);
            this.txbZ.Name = "txbZ";
            this.txbZ.Size = new System.Drawing.Size(234, 21);
            this.txbZ.TabIndex = 3;
            // 
            // frmSSZNCloudShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 486);
            this.Controls.Add(this.tblFor);
            this.Controls.Add(this.pnlForShow);
            this.Name = "frmSSZNCloudShow";
            this.Text = "frmSSZNCloudShow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmClosing);
            this.tblFor.ResumeLayout(false);
            this.tblFor.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
