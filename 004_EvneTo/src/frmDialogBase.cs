/*
 * Applies a dark color scheme to Windows Forms dialogs. controlLoadStyle walks a control tree
 * recursively, choosing colors by control type and hooking mouse events so buttons and tool strip
 * menus change color on hover and click. colorTabControlPage and colorListViewHeader switch a tab
 * control or list view to owner drawing and attach handlers that paint tabs or column headers in
 * the given colors on each redraw. setFormICON sets a form's icon from the project's resources.
 * Every handler captures the colors in effect when it is attached.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace EvneTo
{
    static class frmDialogBase
    {
        
        /// <summary>
        /// Sets the shared dark colors on aFatherControl, then styles each child by type and
        /// recurses into it. The first matching case wins, so TableLayoutPanel has to stay above
        /// Panel, its base class, or it would fall into the Panel case and lose its padding.
        /// </summary>
        public static void controlLoadStyle(Control aFatherControl)
        {
            // These locals are captured by the lambdas below, so hover and click handlers keep
            // using exactly these values.
            Color backColor = Color.FromArgb(45, 45, 48);
            Color textColor = Color.White;
            Color enterColor = Color.FromArgb(67, 67, 70);
            Color pressedColor = Color.FromArgb(0, 122, 204);

            // The recursive call at the end of the loop runs these two assignments on each child
            // as well, so children matched by cases that set nothing, such as TrackBar,
            // ProgressBar or PictureBox, still end up with the dark back color and white text.
            aFatherControl.BackColor = backColor;
            aFatherControl.ForeColor = textColor;

            foreach (Control controlObject in aFatherControl.Controls)
            {
                switch (controlObject)
                {
                    case TableLayoutPanel aControl:
                        aControl.BackColor = backColor;
                        aControl.Padding = new Padding(6);
                        break;
                    case Panel aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case Label aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case Button btn:
                        btn.BackColor = backColor;
                        btn.ForeColor = textColor;
                        btn.FlatStyle = FlatStyle.Popup;
                        // Hover shows enterColor and a click switches to pressedColor; the pressed
                        // color stays until the pointer leaves and the button resets to backColor.
                        btn.MouseEnter += (sender, e) => btn.BackColor = enterColor;
                        btn.MouseClick += (sender, e) => btn.BackColor = pressedColor;
                        btn.MouseLeave += (sender, e) => btn.BackColor = backColor;

                        break;
                    case RadioButton aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case CheckBox aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case GroupBox aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case ComboBox aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case NumericUpDown aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;
                    case TrackBar aControl:
                        aControl.TickStyle = TickStyle.None;
                        break;
                    case ProgressBar aControl:
                        break;
                    case TabControl aControl:
                        break;

                    case PictureBox aControl:
                        break;

                    case ListBox aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        break;

                    case ToolStrip aControl:
                        aControl.BackColor = backColor;
                        aControl.ForeColor = textColor;
                        
                        // Only drop-down buttons get explicit colors and handlers here.
                        foreach(object o in aControl.Items)
                        {
                            // The button text turns black while the pointer is over it or its menu
                            // is open, and goes back to textColor only when neither holds:
                            // DropDownClosed checks Selected and MouseLeave checks Pressed.
                            // Example: open the menu and move the pointer away, and Pressed keeps
                            // the text black; close the menu while not hovering, Selected is
                            // false, and white text returns.
                            if (o is ToolStripDropDownButton) 
                            {
                                (o as ToolStripDropDownButton).BackColor = backColor;
                                (o as ToolStripDropDownButton).ForeColor = textColor;
                                (o as ToolStripDropDownButton).DropDownOpening += (sender, e) =>
                                {
                                    (o as ToolStripDropDownButton).ForeColor = Color.Black;
                                };
                                (o as ToolStripDropDownButton).DropDownClosed += (sender, e) =>
                                {
                                    if ((o as ToolStripDropDownButton).Selected) (o as ToolStripDropDownButton).ForeColor = Color.Black;
                                    else (o as ToolStripDropDownButton).ForeColor = textColor;
                                };
                                (o as ToolStripDropDownButton).MouseEnter += (sender, e) =>
                                {
                                    (o as ToolStripDropDownButton).ForeColor = Color.Black;
                                };

                                (o as ToolStripDropDownButton).MouseLeave += (sender, e) =>
                                {
                                    if ((o as ToolStripDropDownButton).Pressed) (o as ToolStripDropDownButton).ForeColor = Color.Black;
                                    else (o as ToolStripDropDownButton).ForeColor = textColor;
                                };

                                // Only the first level of drop-down items is styled, and only the
                                // items present when this runs.
                                foreach (ToolStripItem item in (o as ToolStripDropDownButton).DropDownItems)
                                {
                                    item.BackColor = backColor;
                                    item.ForeColor = textColor;

                                    // Items turn black on hover and always return to textColor on
                                    // leave, without checking whether a submenu is open.
                                    item.MouseEnter += (sender, e) =>
                                    {
                                        item.ForeColor = Color.Black;
                                    };

                                    item.MouseLeave += (sender, e) =>
                                    {
                                            item.ForeColor = textColor;
                                    };
                                }
                            }
                        }
       

                            break;

                    case valreVo.TLogView aControl:
                        aControl.setBackColor(backColor);
                        break;

                    default:
                        {
                            controlObject.BackColor = backColor;
                            controlObject.ForeColor = textColor;
                            break;
                        }

                }

                // This recursion carries the styling down through nested containers such as group
                // boxes and panels to their children.
                if (controlObject.Controls != null) controlLoadStyle(controlObject);
            }
        }

        /// <summary>
        /// Owner draw mode makes the tab control raise DrawItem, which the attached handler answers
        /// by painting with these colors.
        /// </summary>
        public static void colorTabControlPage(TabControl aTabControl, Color backColor, Color foreColor, Color selectColor)
        {
            aTabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            aTabControl.DrawItem += (sender, e) => tabControlDrawItem(sender, e, aTabControl, backColor, foreColor, selectColor);
        }
        
        /// <summary>
        /// Each DrawItem event repaints the whole client area and then every tab, not only the tab
        /// named by e.Index, so a change of selection shows on the next paint. Captions are
        /// centered both ways in the system menu font.
        /// </summary>
        static private void tabControlDrawItem(object sender, DrawItemEventArgs e, TabControl aTabControl, Color backColor, Color foreColor, Color selectColor)
        {
            var _TextBrush = new SolidBrush(foreColor);
            var bgBrush = new SolidBrush(backColor);
            var selectBrush = new SolidBrush(selectColor);

            var sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            // Filling the full client rectangle first covers the strip beside the last tab with
            // backColor as well.
            Rectangle r = aTabControl.ClientRectangle;
            e.Graphics.FillRectangle(bgBrush, r);

            for (int i = 0; i < aTabControl.TabPages.Count; i++)
            {
                Rectangle r1 = aTabControl.GetTabRect(i);
                if (i == aTabControl.SelectedIndex)//Set the background color of selected tab
                {
                    e.Graphics.FillRectangle(selectBrush, r1);
                }
                else
                {
                    e.Graphics.FillRectangle(bgBrush, r1);
                }
                e.Graphics.DrawString(aTabControl.TabPages[i].Text, SystemInformation.MenuFont, _TextBrush, r1, sf);
            }

        }

        /// <summary>
        /// Setting OwnerDraw hands header and item painting to these handlers: headers get the
        /// given colors, while bodyDraw passes item drawing back to the default rendering.
        /// </summary>
        public static void colorListViewHeader(ref ListView list, Color backColor, Color foreColor)
        {
            list.OwnerDraw = true;
            list.DrawColumnHeader += (sender, e) => headerDraw(sender, e, backColor, foreColor);
            list.DrawItem += (sender, e) => bodyDraw(sender, e);
        }
        
        static private void headerDraw(object sender, DrawListViewColumnHeaderEventArgs e, Color backColor, Color foreColor)
        {
            
            using (SolidBrush backBrush = new SolidBrush(backColor))
            {
                // The background is filled before the text is drawn, so the caption lands on top
                // of backColor.
                e.Graphics.FillRectangle(backBrush, e.Bounds);
            }

            using (SolidBrush foreBrush = new SolidBrush(foreColor))
            {
                // Only horizontal alignment is set, so the header text is centered left to right
                // but keeps the default top alignment within the bounds.
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                e.Graphics.DrawString(e.Header.Text, e.Font, foreBrush, e.Bounds, sf);
            }
        }

        static private void bodyDraw(object sender, DrawListViewItemEventArgs e)
        {
            // DrawDefault makes the ListView draw the item itself, so only the headers look
            // custom.
            e.DrawDefault = true;
        }

        public static void setFormICON(Form aForm)
        {
            // Takes the icon named title from the project's resources.
            aForm.Icon = Properties.Resources.title;
        }



    }
}
