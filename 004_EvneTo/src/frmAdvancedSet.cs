/*
 * Shows the two image-saving switches of the shared Common.userConfig, writes them back and saves
 * the config file under the vision system's base directory, and switches the main area to the
 * model-set page on return. showFrm has to run each time the page is shown, because it reloads
 * both checkboxes and hooks the return handler to Common.closeMelriNexWindow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvneTo
{
    /// <summary>
    /// 设置页：the settings in config2.json that no other page edits (image saving). The authority
    /// comes from config2.json alone and is not edited here.
    /// 保存 applies them and writes config2.json; 返回主界面 goes back to the model page.
    /// </summary>
    public class frmAdvancedSet : UserControl
    {
        private readonly int mMaxDeviceNum;
        private TableLayoutPanel mContentArranger;
        private CheckBox ckbSaveImgScene;
        private CheckBox ckbSaveImgFly;
        private Button btnSave;
        private Button btnReturn;

        public frmAdvancedSet(int aMaxDeviceNum)
        {
            mMaxDeviceNum = aMaxDeviceNum;
            InitializeComponent();
            // Style and translated texts are applied after InitializeComponent, because the
            // controls they act on must exist first.
            frmDialogBase.controlLoadStyle(this);
            LanguageHelper.LoadLanguage_Control(this, typeof(frmAdvancedSet));
        }

        public void showFrm()
        {
            Common.closeMelriNexWindow += btnReturn_Click;
            ckbSaveImgScene.Checked = Common.userConfig.saveImgScene;
            ckbSaveImgFly.Checked = Common.userConfig.saveImgFly;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Common.userConfig.saveImgScene = ckbSaveImgScene.Checked;
            Common.userConfig.saveImgFly = ckbSaveImgFly.Checked;
            TConfig.saveToFile(Common.userConfig, Common.VisionSystem.getEvneToBaseSaveDirRef());
            valreVo.TLogView.log(valreVo.TLogLevel.eInfo, LanguageHelper.LoadStringLang("设置已保存"));
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            Common.frmChange(TFrmType.eModelSet);
            // Setting the shared event to null drops every handler on it, including the one
            // showFrm added.
            Common.closeMelriNexWindow = null;
        }

        private void InitializeComponent()
        {
            mContentArranger = new TableLayoutPanel() { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 2, Height = 64, Name = "mContentArranger" };
            mContentArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            mContentArranger.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            ckbSaveImgScene = new CheckBox() { Dock = DockStyle.Fill, Text = "保存跟踪图像", Name = "ckbSaveImgScene" };
            ckbSaveImgFly = new CheckBox() { Dock = DockStyle.Fill, Text = "保存飞行扫描图像", Name = "ckbSaveImgFly" };
            mContentArranger.Controls.Add(ckbSaveImgScene, 0, 0);
            mContentArranger.SetColumnSpan(ckbSaveImgScene, 2);
            mContentArranger.Controls.Add(ckbSaveImgFly, 0, 1);
            mContentArranger.SetColumnSpan(ckbSaveImgFly, 2);

            btnSave = new Button() { Dock = DockStyle.Bottom, Height = 33, Text = "保存", Name = "btnSave" };
            btnSave.Click += btnSave_Click;
            btnReturn = new Button() { Dock = DockStyle.Bottom, Height = 33, Text = "返回主界面", Name = "btnReturn" };
            btnReturn.Click += btnReturn_Click;

            Controls.Add(mContentArranger);
            Controls.Add(btnSave);
            Controls.Add(btnReturn);
            Name = "frmAdvancedSet";
            Size = new Size(236, 472);
        }
    }
}
