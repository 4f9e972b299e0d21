/*
 * Three WinForms controls exchange JSON strings and commands with a backend through the statically
 * imported Proxy, and they defer larger actions to MainWindow. ObstructionList reads the
 * obstruction list from GetAppData("GetObstructionData"), paints its rows itself and reports the
 * selected row through SetCmdParam("SelectObstruction"). Its context menu starts move, resize and
 * delete commands. ProgressForm polls GetAppData("ProgressData") on a timer thread and sends each
 * parsed update to the UI thread it captured when it was built. SetWorkSpace sends workspace
 * display flags with a flexibility value held between 0.1 and 1.0. Both panels tint a toolbar
 * button, passed to their constructors, blue while shown and grey while hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;//JSON库
using System.Threading;
using System.Timers;
using System.ComponentModel;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;//通讯
    /// <summary>
    /// 障碍物选择面板
    /// </summary>
    public class ObstructionList : Panel
    {
        /// <summary>
        /// Owns the context menu, which is created with this container, so Dispose releases it with
        /// the panel.
        /// </summary>
        private IContainer components = null;
        private ListView obsttruction_listview;
        private Label label_title;
        private Button add_button;
        private ContextMenuStrip addobstruction_menu;
        private ToolStripMenuItem moveToolStripMenuItem;
        private ToolStripMenuItem changeSizeToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        /// <summary>
        /// External toolbar button that is not a child of this panel; CancelShow tints it and
        /// tolerates null.
        /// </summary>
        private Button show_Obstruction;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel starts hidden. The VisibleChanged handler is attached only after Visible is
        /// set false, so no tinting runs before the constructor stores the button. Menu items have
        /// no text until ChangeLanguage runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.obsttruction_listview = new ListView();
            addobstruction_menu = new ContextMenuStrip(this.components);
            moveToolStripMenuItem = new ToolStripMenuItem();
            changeSizeToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            this.label_title = new Label();
            this.add_button = new Button();
            this.addobstruction_menu.SuspendLayout();
            this.SuspendLayout();

            // 
            // obsttruction_listview
            // 
            this.obsttruction_listview.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.obsttruction_listview.ContextMenuStrip = this.addobstruction_menu;
            this.obsttruction_listview.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.obsttruction_listview.ForeColor = System.Drawing.Color.FromArgb(0, 122, 204);
            this.obsttruction_listview.HideSelection = false;
            this.obsttruction_listview.Location = new System.Drawing.Point(0, 32);
            this.obsttruction_listview.MultiSelect = false;
            this.obsttruction_listview.Name = "obsttruction_listview";
            this.obsttruction_listview.Size = new Size(190, 336);
            this.obsttruction_listview.TabIndex = 0;
            this.obsttruction_listview.UseCompatibleStateImageBehavior = false;
            this.obsttruction_listview.DrawItem += new DrawListViewItemEventHandler(this.collision_listView_DrawItem);
            this.obsttruction_listview.MouseClick += new System.Windows.Forms.MouseEventHandler(this.obsttruction_listview_MouseClick);
            // 
            // addobstruction_menu
            // 
            addobstruction_menu.AutoSize = false;
            addobstruction_menu.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            addobstruction_menu.Items.AddRange(new ToolStripItem[] { moveToolStripMenuItem, changeSizeToolStripMenuItem , deleteToolStripMenuItem});
            addobstruction_menu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            addobstruction_menu.Name = "addobstruction_menu";
            addobstruction_menu.ShowImageMargin = false;
            addobstruction_menu.Size = new Size(168, 76);
            addobstruction_menu.Opening += new System.ComponentModel.CancelEventHandler(addobstruction_menu_Opening);
            // 
            // moveToolStripMenuItem
            // 
            moveToolStripMenuItem.AutoSize = false;
            moveToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            moveToolStripMenuItem.Name = "moveToolStripMenuItem";
            moveToolStripMenuItem.Padding = new Padding(0);
            moveToolStripMenuItem.Size = new Size(168, 24);
            moveToolStripMenuItem.TextImageRelation = TextImageRelation.Overlay;
            moveToolStripMenuItem.Click += this.MoveObstruction;
            // 
            // changeSizeToolStripMenuItem
            // 
            changeSizeToolStripMenuItem.AutoSize = false;
            changeSizeToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            changeSizeToolStripMenuItem.Name = "changeSizeToolStripMenuItem";
            changeSizeToolStripMenuItem.Padding = new Padding(0);
            changeSizeToolStripMenuItem.Size = new Size(168, 24);
            changeSizeToolStripMenuItem.Click += ChangeSizeObstruction;
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.AutoSize = false;
            deleteToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.Padding = new Padding(0);
            deleteToolStripMenuItem.Size = new System.Drawing.Size(168, 24);
            deleteToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            deleteToolStripMenuItem.Click += DeleteObstruction;
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.label_title.ForeColor = System.Drawing.Color.White;
            this.label_title.Location = new System.Drawing.Point(12, 8);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(68, 17);
            this.label_title.TabIndex = 2;
            this.label_title.Text = "障碍物管理";
            //
            //add_button
            //
            this.add_button.BackgroundImage = DigitalTwin.Properties.Resources.障碍物添加;
            this.add_button.BackgroundImageLayout = ImageLayout.Stretch;
            this.add_button.ForeColor = System.Drawing.Color.White;
            this.add_button.Location = new System.Drawing.Point(160, 5);
            this.add_button.Name = "add_button";
            this.add_button.Size = new System.Drawing.Size(24, 24);
            this.add_button.TabIndex = 2;
            this.add_button.UseVisualStyleBackColor = true;
            this.add_button.Click += new System.EventHandler(this.Add_button_Click);

            // 
            // ObstructionList
            // 
            AccessibleRole = AccessibleRole.None;
            BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(label_title);
            Controls.Add(obsttruction_listview);
            Controls.Add(add_button);
            Location = new System.Drawing.Point(376, 128);
            Size = new Size(192, 362);
            TabIndex = 1;
            Text = "ShowCollision";
            Visible = false;
            this.VisibleChanged += PanelVisibleChanged;
            addobstruction_menu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        public ObstructionList(Button a_show_collision)
        {
            InitializeComponent();
            show_Obstruction = a_show_collision;
        }

        //初始化碰撞列表
        public void InitCollisionList()
        {
            // Expected shape: {"num": n, "obstruction": [{"index": ..., "name": ...}, ...]}. If
            // parsing fails, the method logs and returns, and the list keeps its previous rows.
            string the_data = Proxy.GetAppData("GetObstructionData");//获取障碍物数据
            JObject json_data = null;
            try{ 
            json_data = JObject.Parse(the_data);
            }catch (Exception){
                Console.WriteLine("InitCollisionList error: JObject.Parse(the_data) ");
            }
            if(json_data == null){
                return;
            }
            int obstruction_num = (int)json_data["num"];

            if(obstruction_num > 0 ){ 
                label_title.Text = LanguageManager.Instance["障碍物管理"] + "(" + obstruction_num.ToString() + ")";
            }
            else{
                label_title.Text = LanguageManager.Instance["障碍物管理"];
            }
            // Rows are 32 px high. For num = 3 the panel is 4*32+16 = 144 and the list is 3*32+16
            // = 112. The list reaches its 336 cap at exactly 10 rows, and beyond that it scrolls.
            this.Size = new Size(190, Math.Min((obstruction_num + 1) * 32 + 16, 368));
            obsttruction_listview.Size = new Size(190, Math.Min(obstruction_num * 32 + 16, 336));

            obsttruction_listview.View = View.Details;
            obsttruction_listview.FullRowSelect = true;
            obsttruction_listview.BorderStyle = BorderStyle.FixedSingle;
            this.obsttruction_listview.HeaderStyle = ColumnHeaderStyle.None;
            // With OwnerDraw set, rows are painted only by collision_listView_DrawItem.
            obsttruction_listview.OwnerDraw = true;//自绘listview
           
            // Both collections are cleared so that repeated calls rebuild the list instead of
            // appending duplicates.
            obsttruction_listview.Items.Clear();
            obsttruction_listview.Columns.Clear();


            // An image list of 1x32 images is only used to force the 32 px row height that the
            // size arithmetic above assumes.
            System.Windows.Forms.ImageList imageListSmall = new System.Windows.Forms.ImageList();
            imageListSmall.ImageSize = new System.Drawing.Size(1, 32);//改变图标高度
            obsttruction_listview.SmallImageList = imageListSmall;


            //设置障碍物管理列表首列

            obsttruction_listview.Columns.Add(LanguageManager.Instance["障碍物管理"] + "(" + obstruction_num.ToString() + ")", obstruction_num <= 10 ? 186 : 174, HorizontalAlignment.Left);//障碍物列表先设置宽度，覆盖托盘没有的滚动条
            if (obstruction_num == 0)
                return;


            //设置障碍物管理首列下障碍物选项  

            try
            {
                // Items are added in array order. The position of a row is what SetSelected later
                // sends as "index", not the "index" field shown in its text.
                JArray obstruction_list = (JArray)json_data["obstruction"];

                for (int i = 0; i < obstruction_list.Count; i++)
                {
                    JObject obstruction_data = (JObject)obstruction_list[i];
                    ListViewItem item = new ListViewItem(LanguageManager.Instance["kObstruct"] + obstruction_data["index"].ToString() + "(" + obstruction_data["name"].ToString() + ")");//障碍物列表下碰撞物体
                    obsttruction_listview.Items.Add(item);
                }

            }
            catch (Exception)
            {
                // A malformed entry stops the loop and keeps the rows already added.
                Console.WriteLine("InitCollisionList error: JObject.Parse(the_data) ");
            }
        }

        /// <summary>
        /// Selecting here does not go through SetSelected, so no SelectObstruction command is sent.
        /// An index outside 0..Count-1 leaves nothing selected.
        /// </summary>
        public void UpdateObstructionListSelector(int index)
        {
            obsttruction_listview.SelectedItems.Clear();
            if(index < 0 || index > obsttruction_listview.Items.Count-1){
                return;
            }
            obsttruction_listview.Items[index].Selected = true;

        }

        /// <summary>
        /// 添加障碍物
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void Add_button_Click(object sender, EventArgs e)
        {
            // A non-empty current command name, or IsClickValid returning false, means a task is
            // running, and the click is ignored.
            string the_task = Proxy.GetAppData("GetCurCmdName");
            if (the_task.Length > 0 || !MainWindow.GetInstance().IsClickValid())//判断当前是否有任务在进行
            {
                return;
            }
            MainWindow.GetInstance().AddObstruction_Click(sender, e);

        }
        /// <summary>
        /// cancel=true paints the button grey (67,67,70) and false paints it blue (0,122,204).
        /// PanelVisibleChanged passes !Visible, so the button is blue only while the panel is
        /// shown.
        /// </summary>
        public void CancelShow(bool cancel = true)
        {
            if (this.show_Obstruction == null)
                return;
            if (cancel)
            {
                show_Obstruction.BackColor = System.Drawing.Color.FromArgb(67, 67, 70);
                show_Obstruction.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(67, 67, 70);
            }
            else
            {
                show_Obstruction.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
                show_Obstruction.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 122, 204);
            }

        }
        /// <summary>
        /// Selects and focuses the first row without notifying the backend.
        /// </summary>
        public void FocusFirst()
        {
            if (obsttruction_listview.Items.Count > 0)
            {
                obsttruction_listview.Items[0].Selected = true;
                obsttruction_listview.Items[0].Focused = true;
            }

        }

        /// <summary>
        /// Colour precedence is selected, then hot (hover), then normal. The fill is inset 1 px on
        /// the left and 3 px narrower. The text sits 22 px in and 8 px down, roughly centred in a
        /// 32 px row.
        /// </summary>
        private void collision_listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            System.Drawing.SolidBrush brush;
            if (obsttruction_listview.Items[e.ItemIndex].Selected)
            {
                brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 122, 204));//选中时的高亮颜色
            }
            else if ((e.State & ListViewItemStates.Hot) != 0)
            {
                brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(67, 67, 70));//鼠标悬停时的颜色
            }
            else
            {
                brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(45, 45, 48));//未选状态和悬停状态的颜色
            }
            e.Graphics.FillRectangle(brush, e.Bounds.X + 1, e.Bounds.Y, e.Bounds.Width - 3, e.Bounds.Height);//e.bound表示listview的单元格，e.graphics表示listview自绘画图面，这里用自绘画图面画单元格
            System.Drawing.Point listView1stringS = new System.Drawing.Point(e.Bounds.X + 22, e.Bounds.Y + 8);//文字位置
            System.Drawing.SolidBrush stringF = new System.Drawing.SolidBrush(System.Drawing.Color.White);//文字画刷
            System.Drawing.Font font = new System.Drawing.Font("Microsoft YaHei UI", 9);//文字字体
            e.Graphics.DrawString(e.Item.Text, font, stringF, listView1stringS);
        }

        /// <summary>
        /// Reports the current row when the menu opens, so the backend knows the target before a
        /// menu item starts its command.
        /// </summary>
        private void addobstruction_menu_Opening(object sender, CancelEventArgs e)
        {
            SetSelected();
        }

        private void obsttruction_listview_MouseClick(object sender, MouseEventArgs e)
        {
            // While a task is running, the context menu is detached so a right click opens
            // nothing. Otherwise it is reattached.
            if (Proxy.GetAppData("GetCurCmdName").Length>0 || !MainWindow.GetInstance().IsClickValid())//判断当前是否有任务在进行
            {
                obsttruction_listview.ContextMenuStrip = null;
            }
            else
            {
                obsttruction_listview.ContextMenuStrip = addobstruction_menu;
            }
            Console.WriteLine("start obsttruction ui MouseClick");
            SetSelected();
            Console.WriteLine("end obsttruction ui MouseClick");
        }

        /// <summary>
        /// MultiSelect is off, so SelectedItems[0] is the only selection. The backend receives
        /// {"index": row position}. Nothing is sent while busy or with no row selected.
        /// </summary>
        private void SetSelected()
        {
            if (!MainWindow.GetInstance().IsClickValid())//判断当前是否有任务在进行
            {
                return;
            }

            if (obsttruction_listview.SelectedItems.Count == 0)//判断是否选中障碍物
            {
                return;
            }
            ListViewItem selected_item = obsttruction_listview.SelectedItems[0];

            JObject param = new JObject();
            param["index"] = selected_item.Index;
            Proxy.SetCmdParam("SelectObstruction", param.ToString());
        }

        private void PanelVisibleChanged(object sender, EventArgs e)
        {
            this.CancelShow(!this.Visible);
        }

        private void ChangeSizeObstruction(object sender, EventArgs e)
        {
            MainWindow.GetInstance().ChangeSizeObstruction_Click(sender, e);
        }
        /// <summary>
        /// The menu-opening handler has already sent the selected row before this starts the
        /// command.
        /// </summary>
        private void MoveObstruction(object sender, EventArgs e)
        {
            MainWindow.GetInstance().BeginCommand("moveObstruction", "MoveObstructionCommand", false,1);
        }
        /// <summary>
        /// The list is reloaded as soon as BeginCommand returns. Toggling Visible runs CancelShow
        /// twice, so the button ends up blue and the panel ends up shown even if it was hidden.
        /// </summary>
        private void DeleteObstruction(object sender, EventArgs e)
        {
            MainWindow.GetInstance().BeginCommand("MoveObstructionCommand", 0);
            this.Visible = false;
            this.InitCollisionList();
            this.Visible = true;
        }
        public void ChangeLanguage(string lang)
        {
            // The four leading spaces indent the text because the menu has no image margin.
            moveToolStripMenuItem.Text = "    " + LanguageManager.Instance["右键_位姿变换"];
            changeSizeToolStripMenuItem.Text = "    " + LanguageManager.Instance["右键_更改障碍物尺寸"];
            deleteToolStripMenuItem.Text = "    " + LanguageManager.Instance["右键_删除障碍物"];
        }
    }

    public class ProgressForm : Form
    {
        private IContainer components = null;
        private ProgressBar progressBar_pBar;
        private Label label_title;
        private Label label_progressString;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so controls must not be
        /// touched from ProgressThreadExcute directly.
        /// </summary>
        private System.Timers.Timer timer;
        private Button btnStop;
        /// <summary>
        /// Captured from SynchronizationContext.Current in the constructor, so the form must be
        /// created on the UI thread for Send to reach it.
        /// </summary>
        private SynchronizationContext mainThreadSynMes;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar_pBar = new ProgressBar();
            this.label_title = new Label();
            this.label_progressString = new Label();
            this.btnStop = new Button();
            this.SuspendLayout();

            //
            // progressBar_pBar
            this.progressBar_pBar.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.progressBar_pBar.Cursor = System.Windows.Forms.Cursors.No;
            this.progressBar_pBar.Location = new System.Drawing.Point(0, 46);
            this.progressBar_pBar.Margin = new System.Windows.Forms.Padding(0);
            this.progressBar_pBar.Name = "progressBar_pBar";
            this.progressBar_pBar.Size = new System.Drawing.Size(300, 40);
            this.progressBar_pBar.Step = 1;
            this.progressBar_pBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar_pBar.TabIndex = 0;
            // 
            // label_title
            // 
            this.label_title.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_title.ForeColor = System.Drawing.SystemColors.Window;
            this.label_title.Location = new System.Drawing.Point(0, 9);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(300, 30);
            this.label_title.TabIndex = 1;
            this.label_title.Text = "BrilaZo";
            this.label_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_progressString
            // 
            this.label_progressString.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_progressString.ForeColor = System.Drawing.SystemColors.Window;
            this.label_progressString.Location = new System.Drawing.Point(0, 89);
            this.label_progressString.Name = "label_progressString";
            this.label_progressString.Size = new System.Drawing.Size(300, 30);
            this.label_progressString.TabIndex = 2;
            this.label_progressString.Text = "BrilaZo";
            this.label_progressString.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnStop.Location = new System.Drawing.Point(112, 122);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(76, 23);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            //
            // ProgressForm
            //
            AccessibleRole = AccessibleRole.None;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.GrayText;
            ClientSize = new System.Drawing.Size(300, 160);
            Controls.Add(btnStop);
            Controls.Add(label_progressString);
            Controls.Add(label_title);
            Controls.Add(progressBar_pBar);
            this.Cursor = System.Windows.Forms.Cursors.No;
            FormBorderStyle = FormBorderStyle.None;
            Name = "ProgressForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
        public ProgressForm()
        {
            InitializeComponent();
            timer = new System.Timers.Timer(100);//进度条处理速度的快慢，值越小刷新越快
            timer.Elapsed += new System.Timers.ElapsedEventHandler(this.ProgressThreadExcute);
            mainThreadSynMes = System.Threading.SynchronizationContext.Current;
            btnStop.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Showing the form before starting the timer means the first update, about 100 ms later,
        /// lands on a visible form.
        /// </summary>
        public void StartProgress()
        {
            Show();
            timer.Start();
        }

        /// <summary>
        /// Stopping the timer does not cancel a tick that is already running, so one more update
        /// may still arrive after the form is hidden.
        /// </summary>
        public void EndProgress()
        {
            this.Hide();
            timer.Stop();
        }

        /// <summary>
        /// An empty string means there is no update yet. Send is synchronous, so this timer thread
        /// waits until the UI thread has applied the update.
        /// </summary>
        private void ProgressThreadExcute(object source, System.Timers.ElapsedEventArgs e)
        {
            string the_data = Proxy.GetAppData("ProgressData");
            if (the_data == "")
            {
                return;
            }
            try
            {
                JObject json_data = JObject.Parse(the_data);
                mainThreadSynMes.Send(new SendOrPostCallback(OnConnected), json_data);
            }
            catch (Exception)
            {
                Console.WriteLine("error by file name");
            }
        }

        /// <summary>
        /// Expects {"progress": {"barTitle": ..., "progressValue": int, "progressString": ...}}.
        /// </summary>
        private void OnConnected(object a_obj)
        {
            JObject pieces = a_obj as JObject;
            string the_file_path = pieces["progress"]["barTitle"].ToString();
            int progress_value = (int)pieces["progress"]["progressValue"];
            string progress_string = pieces["progress"]["progressString"].ToString();
            Update(the_file_path, progress_value, progress_string);
        }

        /// <summary>
        /// Values above 100 are clamped, so 130 shows as a full bar. Refresh repaints immediately
        /// instead of waiting for the message loop.
        /// </summary>
        public void Update(string aBartitle, int aProgressValue, string aProgressString)
        {
            label_title.Text = aBartitle;
            aProgressValue = aProgressValue > 100 ? 100 : aProgressValue;
            progressBar_pBar.Value = aProgressValue;
            label_progressString.Text = aProgressString;
            Refresh();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only asks the backend to stop. The form stays up until EndProgress is called.
            Proxy.SetCmdParam("Stop");
        }

        public void Show_btnStop(bool show)
        {
            btnStop.Visible = show;
        }

        public void ChangeLanguage(string lang)
        {
            this.btnStop.Text = LanguageManager.Instance["进程窗口_停止"];
        }
    }

    public class SetWorkSpace : Panel
    {
        private IContainer components = null;
        private System.Windows.Forms.CheckBox checkRobotOptimalWorkspace;
        private System.Windows.Forms.CheckBox checkRobotMaxWorkspace;
        private System.Windows.Forms.TextBox numBox_flex;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox ShowPointCloud;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// The bordered panel1 follows the panel's visibility, and the toolbar button is tinted by
        /// the same blue/grey rule as ObstructionList.
        /// </summary>
        private void SetWorkSpace_VisibleChanged(object sender, EventArgs e)
        {
            panel1.Visible = Visible;
            Cancle(!Visible);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkRobotOptimalWorkspace = new System.Windows.Forms.CheckBox();
            this.checkRobotMaxWorkspace = new System.Windows.Forms.CheckBox();
            this.numBox_flex = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ShowPointCloud = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkRobotOptimalWorkspace
            // 
            this.checkRobotOptimalWorkspace.AutoSize = true;
            this.checkRobotOptimalWorkspace.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.checkRobotOptimalWorkspace.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkRobotOptimalWorkspace.ForeColor = System.Drawing.Color.White;
            this.checkRobotOptimalWorkspace.Location = new System.Drawing.Point(12, 41);
            this.checkRobotOptimalWorkspace.Name = "checkRobotOptimalWorkspace";
            this.checkRobotOptimalWorkspace.Size = new System.Drawing.Size(99, 21);
            this.checkRobotOptimalWorkspace.TabIndex = 0;
            this.checkRobotOptimalWorkspace.Text = "最佳工作空间";
            this.checkRobotOptimalWorkspace.UseVisualStyleBackColor = true;
            this.checkRobotOptimalWorkspace.CheckedChanged +=
                new System.EventHandler(this.checkRobotOptimalWorkspace_CheckedChanged);
            // 
            // checkRobotMaxWorkspace
            // 
            this.checkRobotMaxWorkspace.AutoSize = true;
            this.checkRobotMaxWorkspace.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkRobotMaxWorkspace.ForeColor = System.Drawing.Color.White;
            this.checkRobotMaxWorkspace.Location = new System.Drawing.Point(12, 108);
            this.checkRobotMaxWorkspace.Name = "checkRobotMaxWorkspace";
            this.checkRobotMaxWorkspace.Size = new System.Drawing.Size(135, 21);
            this.checkRobotMaxWorkspace.TabIndex = 1;
            this.checkRobotMaxWorkspace.Text = "机器人最大工程空间";
            this.checkRobotMaxWorkspace.UseVisualStyleBackColor = true;
            this.checkRobotMaxWorkspace.CheckedChanged +=
                new System.EventHandler(this.checkRobotMaxWorkspace_CheckedChanged);
            // 
            // numBox_flex
            // 
            this.numBox_flex.BackColor = System.Drawing.Color.FromArgb(37, 37, 38);
            this.numBox_flex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numBox_flex.Font = new System.Drawing.Font("微软雅黑", 9, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numBox_flex.ForeColor = System.Drawing.Color.White;
            this.numBox_flex.Location = new System.Drawing.Point(84, 71);
            this.numBox_flex.Name = "numBox_flex";
            this.numBox_flex.Size = new System.Drawing.Size(64, 23);
            this.numBox_flex.TabIndex = 2;
            this.numBox_flex.Text = "0.70";
            this.numBox_flex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ValidateFlex_KeyDown);
            this.numBox_flex.Leave += new System.EventHandler(this.ValidateFlex_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(30, 73);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "灵活度";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(1, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(158, 1);
            this.label2.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(160, 132);
            this.panel1.TabIndex = 5;
            this.panel1.Visible = true;
            // 
            // ShowPointCloud
            // 
            this.ShowPointCloud.AutoSize = true;
            this.ShowPointCloud.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ShowPointCloud.ForeColor = System.Drawing.Color.White;
            this.ShowPointCloud.Location = new System.Drawing.Point(12, 8);
            this.ShowPointCloud.Name = "ShowPointCloud";
            this.ShowPointCloud.Size = new System.Drawing.Size(87, 21);
            this.ShowPointCloud.TabIndex = 6;
            this.ShowPointCloud.Text = "初定位点云";
            this.ShowPointCloud.UseVisualStyleBackColor = true;
            this.ShowPointCloud.CheckedChanged +=
                new System.EventHandler(this.ShowWorkpiecePointCloud_CheckedChanged);

            this.label3.BackColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(1, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(158, 1);
            this.label3.TabIndex = 7;
            // 
            // SetWorkSpace
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.ClientSize = new System.Drawing.Size(160, 132);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ShowPointCloud);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numBox_flex);
            this.Controls.Add(this.checkRobotMaxWorkspace);
            this.Controls.Add(this.checkRobotOptimalWorkspace);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(376, 128);
            this.Name = "SetWorkSpace";
            this.Text = "SetWorkSpace";
            this.VisibleChanged += SetWorkSpace_VisibleChanged;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The constructor argument must be non-null, because Cancle uses it without a check
        /// whenever visibility changes.
        /// </summary>
        public SetWorkSpace(Button a_show_work_space)
        {
            InitializeComponent();
            showWorkspace = a_show_work_space;

            // The flexibility box is editable only while the optimal-workspace box is checked.
            numBox_flex.Enabled = false;
            ShowPointCloud.Enabled = true;


        }

        private void checkRobotOptimalWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = sender as System.Windows.Forms.CheckBox;
            // The flexibility text is read as invariant first, then in the current culture; a
            // value that cannot be read is not sent.
            double flex;
            if (TryReadFlex(out flex))
                Proxy.SetRobotWorkspace("showWorkSpace", Convert.ToInt32(cb.Checked), flex);
            if (cb.Checked)
                numBox_flex.Enabled = true;
            else
                numBox_flex.Enabled = false;

        }

        private void checkRobotMaxWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = sender as System.Windows.Forms.CheckBox;
            double flex;
            // Uses the same flexibility text as the optimal workspace, but the result does not
            // change whether the text box is enabled.
            if (TryReadFlex(out flex))
                Proxy.SetRobotWorkspace("showMaxWorkSpace", Convert.ToInt32(cb.Checked), flex);
        }

        /// <summary>
        /// Invariant parsing with NumberStyles.Float accepts "0.70" but rejects "0,7", which allows
        /// no thousands separator. The second attempt reads "0,7" as 0.7 in a culture that uses a
        /// decimal comma.
        /// </summary>
        private bool TryReadFlex(out double flex)
        {
            return Double.TryParse(numBox_flex.Text, System.Globalization.NumberStyles.Float,
                       System.Globalization.CultureInfo.InvariantCulture, out flex)
                   || Double.TryParse(numBox_flex.Text, out flex);
        }

        private void ValidateFlex_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                ValidateFlex();
            }
        }

        private void ValidateFlex_Leave(object sender, EventArgs e)
        {
            ValidateFlex();
        }

        /// <summary>
        /// Runs on Enter or when focus leaves the box. Out-of-range values are rewritten: 0.05
        /// becomes "0.1" and 1.5 becomes "1.0". The optimal-workspace state is sent even when that
        /// box is unchecked.
        /// </summary>
        private void ValidateFlex()
        {
            try
            {
                Double flex;
                // Double.Parse runs only after both tries fail. Its exception supplies the message
                // shown in the catch block.
                if (!TryReadFlex(out flex)) flex = Double.Parse(numBox_flex.Text);
                if (flex < 0.1)
                {
                    numBox_flex.Text = "0.1";
                    flex = 0.1;
                }

                if (flex > 1)
                {
                    numBox_flex.Text = "1.0";
                    flex = 1.0;
                }

                Proxy.SetRobotWorkspace("showWorkSpace", Convert.ToInt32(checkRobotOptimalWorkspace.Checked), flex);
            }
            catch (Exception exp)
            {
                // Parse failures show a message and leave the text unchanged; the checkbox
                // handlers then send nothing.
                System.Windows.Forms.MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Same scheme as CancelShow: true means grey and false means blue.
        /// </summary>
        private void Cancle(bool cancle = true)
        {
            if (cancle)
            {
                showWorkspace.BackColor = Color.FromArgb(67, 67, 70);
                showWorkspace.FlatAppearance.BorderColor = Color.FromArgb(67, 67, 70);
            }
            else
            {
                showWorkspace.BackColor = Color.FromArgb(0, 122, 204);
                showWorkspace.FlatAppearance.BorderColor = Color.FromArgb(0, 122, 204);
            }
        }

        private void ShowWorkpiecePointCloud_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = sender as System.Windows.Forms.CheckBox;
            // The point-cloud display follows the checkbox state directly, without the busy check
            // used by the obstruction panel.
            Proxy.ShowWorkpiecePointCloud(Convert.ToBoolean(cb.Checked));

        }

        private Button showWorkspace;

        public void SetShowWorkpiecePointCloudVisible(bool flag)
        {
            // Toggles only whether the checkbox can be changed. Its checked state and the backend
            // display are left as they are.
            ShowPointCloud.Enabled = flag;
        }

        public void ChangeLanguage(string lang)
        {
            this.checkRobotOptimalWorkspace.Text = LanguageManager.Instance["点云窗口_最佳工作空间"];
            this.checkRobotMaxWorkspace.Text = LanguageManager.Instance["点云窗口_机器人最大工程空间"];
            this.label1.Text = LanguageManager.Instance["点云窗口_灵活度"];
            this.ShowPointCloud.Text = LanguageManager.Instance["点云窗口_初定位点云"];
        }
    }
}
