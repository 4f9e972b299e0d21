/*
 * Edits groove options held in Common.userConfig through a small dialog. showFrm fills the
 * controls from the config before showing the form. Save writes the control values back and closes
 * the form. Reset stores fixed defaults and reloads the controls without closing.
 */
using System;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmGroove : Form
    {
        public frmGroove()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);
            // The point-cloud checkbox is hidden, yet loadConfig and saveConfig still carry its
            // value, so the stored setting passes through unchanged.
            chkCamAlg.Visible = false;
        }

        private void saveConfig()
        {
            Common.userConfig.mNeedCameraImgRtcStamp = chkGrooveAutoExposure.Checked;
            Common.userConfig.mGrooveAutoExposureVal = (float)numTargetExposureVal.Value;
            Common.userConfig.mForceThicknessCut = chkThicknessCut.Checked;
            Common.userConfig.mUsePointCloudSegAlg = chkCamAlg.Checked;
            Common.userConfig.mMaxFeatureMissingDis = (float)numMaxMissLen.Value;
        }

        private void loadConfig()
        {
            chkGrooveAutoExposure.Checked = Common.userConfig.mNeedCameraImgRtcStamp;
            // NumericUpDown throws on values outside its range, so a stored exposure outside 1 to
            // 100 (the default Maximum) or a distance outside 5 to 9999 fails here.
            numTargetExposureVal.Value = (decimal)Common.userConfig.mGrooveAutoExposureVal;
            chkThicknessCut.Checked = Common.userConfig.mForceThicknessCut;
            chkCamAlg.Checked = Common.userConfig.mUsePointCloudSegAlg;
            numMaxMissLen.Value = (decimal)Common.userConfig.mMaxFeatureMissingDis;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            saveConfig();
            this.Close();
        }

        public void showFrm()
        {
            loadConfig();
            this.Show();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            Common.userConfig.mNeedCameraImgRtcStamp = false;
            Common.userConfig.mGrooveAutoExposureVal = 1.0f;
            Common.userConfig.mForceThicknessCut = false;
            Common.userConfig.mUsePointCloudSegAlg = false;
            // Both numeric defaults equal their control's Minimum, so the loadConfig call after
            // them stays in range.
            Common.userConfig.mMaxFeatureMissingDis = 5.0f;
            loadConfig();
        }

        private void frmGroove_Load(object sender, EventArgs e)
        {

        }
    }
}
