/*
 * Builds an "about" dialog at runtime that shows the program version, build time and, for each
 * sensor, its model, serial number and embedded program info, in a table whose column count grows
 * with the number of sensors. The constructor runs the designer setup, loads language text, builds
 * the table, applies the shared style and icon, then loads language text again once the dynamic
 * controls exist. Sensor details are queried only when the shared running config reports valid
 * sensor status; otherwise those labels show only their prefixes. The form closes either from its
 * OK button or from the shared closeMelriNexWindow signal.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvneTo
{
    class frmHelp : Form
    {
        TableLayoutPanel mContentArranger;
        PictureBox mLogo;
        Button mBtnOk;

        /// <summary>
        /// These prefixes are read only when initFrm builds the labels, so changing them afterwards
        /// does not update the labels already shown.
        /// </summary>
        public string lbVersion = "当前程序版本：";
        public string lbBuildTime = "生成时间：";
        public string lbCamType = "设备型号：";
        public string lbCamID = "设备序列号：";
        public string lbProgramInfo = "嵌入式版本：";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// frmHelp构造函数
        /// </summary>
        /// <param name="aCamDeviceNum">传感器数量</param>
        public frmHelp(int aCamDeviceNum)
        {
            InitializeComponent();
            LanguageHelper.LoadLanguage(this, typeof(frmHelp));
            initFrm(aCamDeviceNum);
            frmDialogBase.controlLoadStyle(this);
            frmDialogBase.setFormICON(this);

            // This second call runs after initFrm, so the named labels and button added at runtime
            // are on the form when it runs.
            LanguageHelper.LoadLanguage(this, typeof(frmHelp));

            // The OK button and the shared signal both use this one handler, so either path closes
            // the dialog.
            Common.closeMelriNexWindow += new Common.TCloseMelriNexWindowSignal(btnOK_Click);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Assigning null drops every handler on closeMelriNexWindow, not only this form's.
            Common.closeMelriNexWindow = null;
            Close();
        }
        private void initFrm(int aCamDeviceNum)
        {
            // Set content arranger
            mContentArranger = new TableLayoutPanel()
            {
                Dock = DockStyle.Fill,
                RowCount = 7,
                ColumnCount = aCamDeviceNum + 1
            };
            // Rows 0 to 4 hold version, build time, sensor model, serial number and program info,
            // row 5 is spacing, and row 6 holds the OK button.
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 40));  //Empty
            mContentArranger.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            // Column 0 is a fixed 100 pixels for the logo. Each sensor column gets an equal share,
            // so with 2 sensors ColumnCount is 3 and each sensor column is 50 percent.
            mContentArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            for (int i = 0; i < aCamDeviceNum; i++)
            {
                mContentArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / aCamDeviceNum));
            }

            // Add logo
            mLogo = new PictureBox()
            {
                Dock = DockStyle.Fill
            };
            mContentArranger.Controls.Add(mLogo, 0, 0);
            mContentArranger.SetRowSpan(mLogo, 7);

            // Add Version info
            Label lbVersion = new Label()
            {
                Name = "lbVersion",
                Text = this.lbVersion + this.GetType().Assembly.GetName().Version,
                TextAlign = ContentAlignment.MiddleLeft,
                Dock = DockStyle.Fill
            };
            mContentArranger.Controls.Add(lbVersion, 1, 0);
            mContentArranger.SetColumnSpan(lbVersion, aCamDeviceNum);

            // Add build time
            Label lbBuildTime = new Label()
            {
                Name = "lbBuildTime",
                Text = this.lbBuildTime + File.GetLastWriteTime(this.GetType().Assembly.Location).ToString(),
                TextAlign = ContentAlignment.MiddleLeft,
                Dock = DockStyle.Fill
            };
            mContentArranger.Controls.Add(lbBuildTime, 1, 1);
            mContentArranger.SetColumnSpan(lbBuildTime, aCamDeviceNum);

            // Add Camera informations
            string tCamType = "";
            string tCamID = "";
            for (int i = 0; i < aCamDeviceNum; i++)
            {
                string camInfo = "";
                // A per-iteration copy of the index gives the task lambda its own value.
                int robotIdx = i;
                string programInfo = "";
                if (Common.runningConfig.sensorStatus.dataIsValid)
                {
                    // Device info is queried on a thread-pool task while program info is queried
                    // on this thread. Reading Result then blocks until the task finishes, so the
                    // two queries overlap.
                    Task<string> t = Task.Run(() => ManageCpp.TLaserSystemRef.getDeviceInfo(false, robotIdx));
                    programInfo = ManageCpp.TLaserSystemRef.getProgramInfo(i);
                    camInfo = t.Result; //获取相机信息
                }
                // Device info has the form "model/serial". For example, "A/123" gives model "A"
                // and serial "123". Any parts after the second one are ignored.
                findCamInfo(ref camInfo, ref tCamType, ref tCamID);
                //传感器型号
                mContentArranger.Controls.Add(new Label()
                {
                    Name = "lbCamType",
                    Text = this.lbCamType + tCamType,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Dock = DockStyle.Fill
                }, i + 1, 2);
                //传感器序列号
                mContentArranger.Controls.Add(new Label()
                {
                    Name = "lbCamID",
                    Text = this.lbCamID + tCamID,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Dock = DockStyle.Fill
                }, i + 1, 3);
                mContentArranger.Controls.Add(new Label()
                {
                    Name = "lbProgramInfo",
                    Text = this.lbProgramInfo + programInfo,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Dock = DockStyle.Fill
                }, i + 1, 4);
            }

            // Add button Ok
            mBtnOk = new Button()
            {
                Name = "mBtnOk",
                Text = "确定",
                Dock = DockStyle.Right,
            };
            mBtnOk.Click += btnOK_Click;
            mContentArranger.Controls.Add(mBtnOk, 1, 6);
            mContentArranger.SetColumnSpan(mBtnOk, aCamDeviceNum);

            // Set form properties
            this.Controls.Add(mContentArranger);

            // Set logo
            Bitmap bm = new Bitmap(mLogo.Width, mLogo.Height);
            Graphics graphics = Graphics.FromImage(bm);
            // The icon's origin sits 16 pixels left of the horizontal center and 16 pixels above
            // one sixth of the height.
            graphics.DrawIcon(Properties.Resources.title, mLogo.Width / 2 - 16, mLogo.Height / 6 - 16);
            mLogo.Image = bm;

            // Set form size
            this.Height = 320;
            // The width allows 100 pixels for the logo plus 250 per sensor, so 2 sensors give 600.
            this.Width = 100 + aCamDeviceNum * 250;
        }
        private void findCamInfo(ref string aCamInfo, ref string aCamType, ref string aCamID)
        {
            // An empty string means no device info was read, so both outputs are cleared.
            if (aCamInfo == "")
            {//相机未连接，无法获取相机型号和ID
                aCamType = "";
                aCamID = "";
            }
            else if (aCamInfo != "")
            {//相机连接正常
                string[] arr = aCamInfo.Split('/');
                aCamType = arr[0];           //相机型号
                aCamID = arr[1];            //相机ID
            }
        }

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
            this.SuspendLayout();
            // 
            // frmHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 276);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHelp";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
