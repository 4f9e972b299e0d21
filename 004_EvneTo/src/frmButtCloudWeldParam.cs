/*
 * A UserControl that edits three tolerance values in Common.userConfig. showFrm copies the values
 * into the spinners, Save copies the spinner values back as floats, and Return switches the main
 * form to the model setting view.
 */
using System;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmButtCloudWeldParam : UserControl
    {
        public frmButtCloudWeldParam()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);
            // These ranges replace the designer's; for example, angle becomes 0 to 40 instead of 1
            // to 60. loadconfig throws ArgumentOutOfRangeException if a stored value lies outside
            // them.
            numMaxAgBias.Minimum = 0;
            numMaxAgBias.Maximum = 40;
            numMaxWeldLenBias.Minimum = 0;
            numMaxWeldLenBias.Maximum = 200;
            numMaxStartBias.Minimum = 0;
            numMaxStartBias.Maximum = 200;

        }
        public void showFrm()
        {
            loadconfig();
        }
        private void btnSaveParam_Click(object sender, EventArgs e)
        {
            saveconfig();
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Requires Common.frmChange to be assigned. closeMelriNexWindow is cleared after the
            // switch.
            Common.frmChange(TFrmType.eModelSet);
            Common.closeMelriNexWindow = null;
        }

        private void saveconfig()
        {
            Common.userConfig.mMaxAgBias2CadWeld = (float)numMaxAgBias.Value;
            Common.userConfig.mMaxLineSegLen2CadWeld = (float)numMaxWeldLenBias.Value;
            Common.userConfig.mMaxStartPtBias2CadWeld = (float)numMaxStartBias.Value;
        }

        private void loadconfig()
        {
            numMaxAgBias.Value = (decimal)Common.userConfig.mMaxAgBias2CadWeld;
            numMaxWeldLenBias.Value = (decimal)Common.userConfig.mMaxLineSegLen2CadWeld;
            numMaxStartBias.Value = (decimal)Common.userConfig.mMaxStartPtBias2CadWeld;
        }

    }
}
