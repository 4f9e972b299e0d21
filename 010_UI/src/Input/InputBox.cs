/*
 * Pops up a borderless one-line text box at the mouse cursor and returns what the user typed.
 * ShowInputBox stores the cursor position, seeds the text, centers the form horizontally on the
 * cursor and blocks in ShowDialog until a key handler closes it. After each edit, OnTextChanged
 * resizes the box to the measured text width and recenters it on the stored position. Enter keeps
 * the text; Escape clears it first, so a cancel returns an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Input
{
    public class InputBox : Form
    {
        /// <summary>
        /// Cursor position captured when the box opens; OnTextChanged recenters against it, not
        /// against the live cursor.
        /// </summary>
        private int mouse_pos_x;
        private int mouse_pos_y;
        private TextBox text_box;
        private System.ComponentModel.Container components;

        public InputBox()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.None;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region "Windows 窗体设计器生成的代码"

        private void InitializeComponent()
        {
            text_box = new TextBox();
            text_box.Dock = DockStyle.Fill;
            text_box.TextAlign = HorizontalAlignment.Center;
            text_box.TabIndex = 0;
            text_box.KeyDown += OnKeyDown;
            text_box.Font = new Font("Arial", 10.5f);
            text_box.TextChanged += OnTextChanged;

            AutoScaleBaseSize = new Size(6, 14);
            ControlBox = false;
            Controls.Add(text_box);
        }

        #endregion

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Close();
                return;
            }
            if (e.KeyCode == Keys.Escape)
            {
                text_box.Text = string.Empty;
                Close();
                return;
            }
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            var g = Graphics.FromHwnd(IntPtr.Zero);
            var font = text_box.Font;
            var size_f = g.MeasureString(text_box.Text, font);
            // Width is the measured text width plus 8 pixels, so 52.7 becomes 60; the height stays
            // the text box's own.
            var size = new Size((int)size_f.Width+8, text_box.Height);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            text_box.Size = size;
            text_box.Margin = new Padding(0);
            Padding = new Padding(0);
            MinimumSize = size;

            // A cursor at x 100 with a 60-wide box gives 70; near the left edge the result is
            // clamped to 0.
            int x = mouse_pos_x - text_box.Width / 2;
            if (x < 0)
                x = 0;
            Location = new Point(x, mouse_pos_y);
        }

        //弹出输入框，获得输入文本

        public static string ShowInputBox(string text)
        {
            var input_box = new InputBox();
            input_box.mouse_pos_x = Cursor.Position.X;
            input_box.mouse_pos_y = Cursor.Position.Y;
            // The position fields are set first because setting non-empty text raises
            // OnTextChanged, which places the form from them.
            input_box.text_box.Text = text;
            input_box.StartPosition = FormStartPosition.Manual;

            int x = input_box.mouse_pos_x - input_box.text_box.Width / 2;
            if (x < 0)
                x = 0;
            input_box.Location = new Point(x, input_box.mouse_pos_y);
            input_box.ShowDialog();
            return input_box.text_box.Text;
        }
    }
}
