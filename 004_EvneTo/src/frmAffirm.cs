/*
 * A dialog in which the user labels a shown result. Each labeling button sets UserResult and
 * closes the form, so the caller reads UserResult after the dialog returns. Only Right and Delete
 * call saveRes first, passing txtGtFileName and Res, which the caller sets beforehand. The base
 * saveRes does nothing; subclasses override it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmAffirm : Form
    {
        /// <summary>
        /// Default remains if the form closes without a labeling button being pressed.
        /// </summary>
        public enum userResult { Right, MisDetect,NeedFail, Wrong, Delete, Default };
        public userResult UserResult;
        public string txtGtFileName;
        public List<float> Res;

        public enum numFunction { Fly, RoughLocate};
        public numFunction Function;
        public frmAffirm()
        {
            InitializeComponent();
            UserResult = userResult.Default;
            txtGtFileName = "";
        }
        /// <summary>
        /// Only Fly disables the two extra buttons; RoughLocate leaves them as the designer set
        /// them.
        /// </summary>
        public void setRoughLocateResVisaul()
        {
            switch (Function)
            {
                case numFunction.Fly:
                    {
                        btnResRight2.Enabled = false;
                        btnResRight3.Enabled = false;
                    }
                    break;
            }
        }
        private void btnResRight_Click(object sender, EventArgs e)
        {
            // UserResult is set before saveRes runs, so an override can branch on it.
            UserResult = userResult.Right;
            saveRes(txtGtFileName, Res);
            Close();
        }

        private void btnMisDetect_Click(object sender, EventArgs e)
        {
            UserResult = userResult.MisDetect;
            Close();
        }
        private void btnNeedFail_Click(object sender, EventArgs e)
        {
            UserResult = userResult.NeedFail;
            Close();
        }

        private void btnResWrong_Click(object sender, EventArgs e)
        {
            UserResult = userResult.Wrong;
            Close();
        }
        private void btnResDelete_Click(object sender, EventArgs e)
        {
            UserResult = userResult.Delete;
            saveRes(txtGtFileName, Res);
            Close();
        }
        public virtual void saveRes(string txtGtFileName, List<float> Res)
        {
        }
        private void btnResRight2_Click(object sender, EventArgs e)
        {

        }

        private void btnResRight3_Click(object sender, EventArgs e)
        {

        }
    }
}
