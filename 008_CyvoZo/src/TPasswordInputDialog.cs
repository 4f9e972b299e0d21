/*
 * A small password prompt that is shown modelessly and waited on by pumping messages.
 * showInputDialog shows the form and loops on Application.DoEvents until the OK or Cancel handler
 * sets its flag, then returns the typed text or the string "Cancel!". Closing the window from its
 * frame is turned into a Cancel click, and both buttons hide the form rather than close it. While
 * typing, the text box keeps only letters, digits and backspace, and Enter and Escape act as OK
 * and Cancel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace CyvoZo {
    /// <summary>
    /// 密码输入对话框
    /// </summary>
    public class TPasswordInputDialog : Form {

        /// <summary>
        /// The optional style action runs after the controls exist, and the border and maximize
        /// settings are applied after it, so it cannot override them.
        /// </summary>
        public TPasswordInputDialog(string aTitle, Action<Control> aStyleSetAction = null) {
            initializeComponent(aTitle);

            if (null != aStyleSetAction) {
                aStyleSetAction((Control)this);
            }

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        public string showInputDialog(Control aFatherControl = null) {
            // Centers on the given control's Location and size: a parent at (100, 100) sized 800
            // by 600 puts this 300 by 150 form at (350, 325).
            if (null != aFatherControl) {
                StartPosition = FormStartPosition.Manual;
                this.Location = new Point(
                    aFatherControl.Location.X + (aFatherControl.Width - this.Width) / 2,
                    aFatherControl.Location.Y + (aFatherControl.Height - this.Height) / 2);
            }

            TopMost = true;
            this.Show();
            // The button handlers run inside DoEvents, so the flags change only between passes;
            // Cancel is checked first and returns "Cancel!", which is how a caller sees a cancel.
            while (!mIsInputFinished) {
                if (mIsCancelClicked) {
                    return "Cancel!";
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }

            return mTbPassword.Text;
        }

        private void initializeComponent(string aTitle) {
            mTlp = new TableLayoutPanel();
            mLblHint = new Label();
            mTbPassword = new TextBox();
            mBtnOk = new Button();
            mBtnCancel = new Button();

            Controls.Add(mTlp);
            Size = new Size(300, 150);
            this.Text = aTitle;

            // Cancelling the close keeps the form alive; the Cancel click sets the flag and hides
            // it instead.
            this.FormClosing += (sender, e) => {
                mBtnCancel.PerformClick();
                e.Cancel = true;
            };

            mTlp.SuspendLayout();
            mTlp.ColumnCount = 2;
            mTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            mTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            mTlp.RowCount = 3;
            mTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / 3));
            mTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / 3));
            mTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / 3));

            mTlp.Dock = DockStyle.Fill;
            mTlp.Location = new Point(0, 0);
            mTlp.Margin = new Padding(4);
            mTlp.Controls.Add(mLblHint, 0, 0);
            mTlp.Controls.Add(mTbPassword, 0, 1);
            mTlp.Controls.Add(mBtnOk, 0, 2);
            mTlp.Controls.Add(mBtnCancel, 1, 2);

            mTlp.SetColumnSpan(mLblHint, 2);
            mLblHint.Dock = DockStyle.Fill;
            mLblHint.TextAlign = ContentAlignment.MiddleLeft;
            mLblHint.Margin = new Padding(4);
            mLblHint.Text = "请输入密码：";

            mTlp.SetColumnSpan(mTbPassword, 2);
            mTbPassword.Name = "tbPassword";
            mTbPassword.Dock = DockStyle.Fill;
            mTbPassword.PasswordChar = '*';
            mTbPassword.KeyPress += (sender, e) => {
                if (e.KeyChar == '\r') {
                    mBtnOk.PerformClick();
                }
                if (e.KeyChar == (char)Keys.Escape) {
                    mBtnCancel.PerformClick();
                }
                // Enter and Escape are also marked handled here, since neither is a letter or
                // digit.
                if (e.KeyChar != (char)Keys.Back && !char.IsLetterOrDigit(e.KeyChar)) {
                    e.Handled = true;
                }
            };
            mTbPassword.KeyDown += (sender, e) => {
                // Pasted clipboard text is appended at the end, not at the caret, and does not
                // pass through the KeyPress filter.
                if (e.Control && e.KeyCode == Keys.V) {
                    IDataObject tIData = Clipboard.GetDataObject();
                    if (tIData != null && tIData.GetDataPresent(DataFormats.Text)) {
                        mTbPassword.Text += (string)tIData.GetData(DataFormats.Text);
                    } else {
                        MessageBox.Show("当前剪切板内容无法粘贴！", "提示");
                    }
                }
            };

            mBtnOk.Dock = DockStyle.Fill;
            mBtnOk.Name = "btnOk";
            mBtnOk.Text = "确定";
            // Sets the flag first, then keeps pumping messages for about 100 ms before hiding the
            // form.
            mBtnOk.Click += (sender, e) => {
                mIsInputFinished = true;

                Stopwatch tSW = new Stopwatch();
                tSW.Start();
                while (tSW.ElapsedMilliseconds < 100) {
                    Application.DoEvents();
                    Thread.Sleep(1);
                }
                this.Visible = false;
            };

            mBtnCancel.Dock = DockStyle.Fill;
            mBtnCancel.Name = "btnCancel";
            mBtnCancel.Text = "取消";
            mBtnCancel.Click += (sender, e) => {
                mIsCancelClicked = true;
                this.Visible = false;
            };

            mTlp.ResumeLayout(false);
            mTlp.PerformLayout();
        }


        private TableLayoutPanel mTlp;

        private Label mLblHint;
        private TextBox mTbPassword;
        private Button mBtnOk;
        private Button mBtnCancel;

        /// <summary>
        /// Set by the OK and Cancel handlers and never reset, so one dialog instance serves one
        /// input.
        /// </summary>
        private bool mIsInputFinished = false;
        private bool mIsCancelClicked = false;
    }
}
