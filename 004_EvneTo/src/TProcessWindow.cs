/*
 * Shows a borderless busy window with a tip line above a ring of eight white dots that appears to
 * spin. A 100 ms timer redraws the ring on each tick with its brightness pattern shifted one step,
 * then frees the previous bitmap. Closing the form stops the timer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvneTo
{
    internal class TProcessWindow : Form
    {
        readonly PictureBox mCircle = new()
        {
            Dock = DockStyle.Fill,
            SizeMode = PictureBoxSizeMode.Zoom,
        };

        readonly Label mText = new()
        {
            Dock = DockStyle.Top,
            TextAlign = ContentAlignment.MiddleCenter,
        };

        readonly Timer mTimer = new()
        {
            Interval = 100,
        };

        int mSeriesNum = 0;
        public TProcessWindow(string aTips)
        {
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            Controls.Add(mCircle);
            Controls.Add(mText);
            mTimer.Tick += (object sender, EventArgs args) =>
            {
                // The old image is held until the new one is assigned, so the PictureBox never
                // shows a bitmap that has already been disposed.
                Image lOldPic = mCircle.Image;
                mCircle.Image = drawCirclePic(mSeriesNum++);
                lOldPic?.Dispose();
            };
            FormClosed += (object sender, FormClosedEventArgs args) => mTimer.Stop();

            mText.Text = aTips;
            frmDialogBase.controlLoadStyle(this);
            Width = 250;
            Height = 100;
        }

        public void show(bool isModalWindow)
        {
            mTimer.Enabled = true;
            if (isModalWindow)
                ShowDialog();
            else
                Show();
            TopMost = true;
            CenterToScreen();
        }

        public void close()
        {
            // A closed modeless form is disposed, so this guard lets close be called more than
            // once.
            if (!IsDisposed)
                Close();
        }

        private Bitmap drawCirclePic(int aCircleSeriesNum)
        {
            Bitmap resultPic = new(150, 150);

            Graphics lGraphic = Graphics.FromImage(resultPic);
            lGraphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
            lGraphic.SmoothingMode = SmoothingMode.AntiAlias;

            int[] colorValue = new int[] { 75, 100, 150, 175, 200, 215, 230, 255 };
            // Unit-circle points at 45° steps; screen y grows downward, so index 2 (y = -1) is the
            // top dot.
            double[] c_x = { 1, Math.Sqrt(2) / 2, 0, -Math.Sqrt(2) / 2, -1, -Math.Sqrt(2) / 2, 0, Math.Sqrt(2) / 2 };
            double[] c_y = { 0, -Math.Sqrt(2) / 2, -1, -Math.Sqrt(2) / 2, 0, Math.Sqrt(2) / 2, 1, Math.Sqrt(2) / 2 };
            for (int i = 0; i < 8; i++)
            {
                // Offsetting by the series number rotates the alpha pattern: at series 0 dot 7
                // gets 255, at series 1 dot 6 does.
                int colorTag = colorValue[(i + aCircleSeriesNum) % 8];
                Color mColor = Color.FromArgb(colorTag, Color.White);
                using var brush = new SolidBrush(mColor);

                // 150 / 13.125 gives a dot diameter of about 11.4 px, with each dot's corner 50 px
                // from the centre (75, 75).
                float width = resultPic.Width / 13.125f;
                double x = c_x[i] * 50 + resultPic.Width / 2f;
                double y = c_y[i] * 50 + resultPic.Height / 2f;
                lGraphic.FillEllipse(brush, (int)x, (int)y, width, width);
            }
            return resultPic;
        }
    }
}
