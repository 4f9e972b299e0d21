/*
 * Shows a small panel that lists numbered collision positions. Selecting a row sends a
 * "showCollisionState" command with the row's index through Proxy. Closing or hiding the panel
 * sends "CancelShowCollision" and resets the colours of the external toggle button.
 * InitCollisionList must run before the list has rows. Selection is recorded in item Tags, which
 * the owner-draw handler reads to highlight the chosen row.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    public class ShowCollision : Panel
    {
        private IContainer components = null;
        private Button cancel_button;
        /// <summary>
        /// External toggle button passed to the constructor; CancelShow resets its colours only
        /// when it is non-null.
        /// </summary>
        private Button show_collision;
        private ListView collison_listview;
        private Label label_title;


        /// <summary>
        /// When disposing explicitly, releases the designer container if one exists, then lets the
        /// base panel clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.collison_listview = new System.Windows.Forms.ListView();
            this.label_title = new System.Windows.Forms.Label();
            this.cancel_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // collison_listview
            // 
            this.collison_listview.BackColor = Color.FromArgb(45, 45, 48);
            this.collison_listview.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.collison_listview.ForeColor = Color.FromArgb(0, 122, 204);
            this.collison_listview.HideSelection = false;
            this.collison_listview.Location = new Point(0, 32);
            this.collison_listview.MultiSelect = false;
            this.collison_listview.Name = "collison_listview";
            this.collison_listview.BorderStyle = BorderStyle.FixedSingle;
            this.collison_listview.Size = new System.Drawing.Size(160, 48);
            this.collison_listview.TabIndex = 0;
            this.collison_listview.UseCompatibleStateImageBehavior = false;
            this.collison_listview.SelectedIndexChanged += new EventHandler(this.collosion_listView_SelectedIndexChanged);
            this.collison_listview.DrawItem += new DrawListViewItemEventHandler(this.collision_listView_DrawItem);
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Font = new System.Drawing.Font("微软雅黑", 9F, FontStyle.Bold);
            this.label_title.ForeColor = Color.White;
            this.label_title.Location = new Point(12, 8);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(80, 16);
            this.label_title.TabIndex = 2;
            this.label_title.Text = "碰撞列表";
            // 
            // cancel_button
            // 
            this.cancel_button.BackgroundImage = global::DigitalTwin.Properties.Resources.cross;
            this.cancel_button.BackgroundImageLayout = ImageLayout.Stretch;
            this.cancel_button.ForeColor = Color.White;
            this.cancel_button.Location = new Point(130, 5);
            this.cancel_button.Name = "cancel_button";
            this.cancel_button.Size = new System.Drawing.Size(24, 24);
            this.cancel_button.TabIndex = 2;
            this.cancel_button.UseVisualStyleBackColor = true;
            this.cancel_button.Click += new System.EventHandler(this.cancel_button_Click);
            // 
            // ShowCollision
            // 
            this.BorderStyle = BorderStyle.FixedSingle;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.BackColor = Color.FromArgb(67, 67, 70);
            this.Size = new System.Drawing.Size(160, 48);
            this.Location = new Point(368 + 8, 120 + 8);
            this.TabIndex = 1;
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.collison_listview);
            this.Controls.Add(this.cancel_button);
            this.Name = "ShowCollision";
            this.Text = "ShowCollision";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public ShowCollision(Button a_show_collision)
        {
            InitializeComponent();
            show_collision = a_show_collision;
        }

        /// <summary>
        /// Sizes the panel to fit a_num rows of 32 pixels, capped so the panel stops growing after
        /// ten rows. For a_num = 3 the panel is min(144, 368) = 144 high and the list min(112, 336)
        /// = 112 high; at a_num = 10 both reach their caps exactly.
        /// </summary>
        public void InitCollisionList(int a_num)
        {
            if (a_num > 0)
            {
                label_title.Text = LanguageManager.Instance["碰撞列表"] + "(" + a_num.ToString() + ")";
            }
            else
            {
                label_title.Text = LanguageManager.Instance["碰撞列表"];
            }
            this.Size = new Size(160, Math.Min((a_num + 1) * 32 + 16, 368));
            collison_listview.Size = new Size(160, Math.Min(a_num * 32 + 16, 336));
            collison_listview.View = View.Details;
            collison_listview.FullRowSelect = true;
            collison_listview.HeaderStyle = ColumnHeaderStyle.None;
            collison_listview.OwnerDraw = true;
            // Clearing first lets repeated calls rebuild the list instead of appending to the old
            // rows.
            collison_listview.Items.Clear();
            collison_listview.Columns.Clear();
            // A 1×32 image list forces each Details-view row to be 32 pixels tall, which matches
            // the sizing arithmetic above.
            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(1, 32);  // 修改图片大小
            collison_listview.SmallImageList = imageList;

            // Above ten rows the list scrolls, so the column narrows from 156 to 144 to leave room
            // for the scrollbar.
            collison_listview.Columns.Add(label_title.Text, a_num <= 10 ? 160 - 4 : 160 - 16, HorizontalAlignment.Left);
            for (int i = 0; i < a_num; i++)
            {
                // Labels are 1-based, while the index sent on selection is the 0-based item index.
                var item = new ListViewItem(LanguageManager.Instance["碰撞位置"] + (i + 1).ToString());
                collison_listview.Items.Add(item);
            }
        }

        public bool IsCollisionShowing()
        {
            return collison_listview.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Any change to hidden, not only the close button, cancels the collision display.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!Visible)
            {
                CancelShow();
            }

            base.OnVisibleChanged(e);
        }

        private void collosion_listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The event also fires when the selection is cleared; the guard ignores that case, so
            // the last Tag and its highlight remain.
            if (collison_listview.SelectedItems.Count > 0)
            {
                JObject cmd_p = new JObject();
                cmd_p["idx"] = collison_listview.SelectedItems[0].Index;
                Proxy.SetCmdParam("showCollisionState", cmd_p.ToString());
                for(int i=0; i<collison_listview.Items.Count; i++)
                {
                    // Exactly one item carries the "tagged" marker, so only the chosen row is
                    // painted in the accent colour.
                    collison_listview.Items[i].Tag = (i == collison_listview.SelectedItems[0].Index) ? "tagged" : null;
                }
            }
        }

        private void cancel_button_Click(object sender, EventArgs e)
        {
            Visible = false;
            CancelShow();
        }

        private void CancelShow()
        {
            if (show_collision != null)
            {
                // Restores the button to the panel's background colour.
                show_collision.BackColor = Color.FromArgb(67, 67, 70);
                show_collision.FlatAppearance.BorderColor = Color.FromArgb(67, 67, 70);
            }

            Proxy.SetCmdParam("CancelShowCollision", "");
        }

        private void collision_listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            SolidBrush b;
            // Colour priority: tagged rows first, then hot (hovered) rows, then the normal
            // background.
            if (collison_listview.Items[e.ItemIndex].Tag as string == "tagged")
            {
                b = new SolidBrush(Color.FromArgb(0, 122, 204));
            }
            else if ((e.State & ListViewItemStates.Hot) != 0)
            {
                b = new SolidBrush(Color.FromArgb(67, 67, 70));
            }
            else
            {
                b = new SolidBrush(Color.FromArgb(45, 45, 48));
            }
            // Insets the fill by one pixel on the left and three in width, so the fill does not
            // cover the edges of the row.
            e.Graphics.FillRectangle(b, e.Bounds.X + 1, e.Bounds.Y, e.Bounds.Width - 3, e.Bounds.Height);
            Point p = new Point(e.Bounds.X + 22, e.Bounds.Y + 8);
            SolidBrush fontBrush = new SolidBrush(Color.White);
            Font f = new Font("Microsoft YaHei UI", 9);
            e.Graphics.DrawString(e.Item.Text, f, fontBrush, p);
        }

        private void collision_listView_MouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Builds draw arguments in the Hot state on a new Graphics and repaints the hovered
            // item through the same drawing routine.
            DrawListViewItemEventArgs a = new DrawListViewItemEventArgs(collison_listview.CreateGraphics(), e.Item, e.Item.Bounds, 0, ListViewItemStates.Hot);
            collision_listView_DrawItem(sender, a);
        }
    }
}
