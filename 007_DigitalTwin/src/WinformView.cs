/*
 * Hosts a simulation view in a borderless, non-top-level form and overlays it with a column of
 * icon buttons, each toggling a popup: the camera-view menu, the workspace panel, the obstruction
 * list and the collision list. Opening a popup through its button calls UpdatePanel, which closes
 * the others, and a click in the view closes the view menu and workspace panel unless it lands
 * inside them. View changes, default-view settings and collision or obstruction data go through
 * Proxy, whose JSON replies are read with Newtonsoft.Json. Once Proxy.Init accepts the form's
 * handle, a 50 ms UI timer keeps repainting the simulation bar, whose width and rounded outline
 * are recomputed whenever the view panel resizes.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// Derives from Form but is used as a child control; the designer lays out the view panel,
    /// simulation bar, toolbar buttons and popups, and the rest of the class reacts to their
    /// events.
    /// </summary>
    public class WinformView : Form
    {
        /// <summary>
        /// Language code that picks the default-view suffix in UpdateDefaultViewText; set by
        /// ChangeLanguage, and any value other than en-US gets the Chinese suffix.
        /// </summary>
        private string m_lang = "zh-CN";
        /// <summary>
        /// Builds the designer layout, hides the view menu, collision list and workspace panel, and
        /// switches to child mode: TopLevel false lets the form be added to another control's
        /// Controls, and the borderless maximized state makes it fill that host.
        /// </summary>
        public WinformView()
        {
            InitializeComponent();
            this.panelViewButtons.Visible = false;
            this.showCollisionPanel.Visible = false;
            this.setWorkSpacePanel.Visible = false;

            TopLevel = false;
            WindowState = FormWindowState.Maximized;
            FormBorderStyle = FormBorderStyle.None;

            //随panelViewButtons的显闭修改switchview背景色
            this.panelViewButtons.VisibleChanged += new System.EventHandler(PanelViewButtons_VisibleChanged);

            // Stays kDefault until a right-click on a view button records that button's Tag in
            // contextMenuStrip2_Opening.
            this.m_view_button = ViewType.kDefault;

            //绑定视图箭头按钮事件
            this.btnFrontView.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnBackView.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnLeftView.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnRightView.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnSouthWestVIew.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnSouthEastVview.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnNorthEastView.Click += new System.EventHandler(this.ChangeViewBtnClick);
            this.btnNorthWestView.Click += new System.EventHandler(this.ChangeViewBtnClick);

            this.LostFocus += new System.EventHandler(WinformView_LostFocus);
            // Strips any full-width parenthesis suffix, so no button starts out marked as the
            // default view.
            ClearAllButtonTail();
        }

        private void PanelViewButtons_VisibleChanged(object sender, EventArgs e)
        {
            // Mirrors the menu's visibility on its toggle button, blue while open and toolbar grey
            // otherwise, so every path that hides the menu, including outside clicks and
            // UpdatePanel, also resets the highlight.
            if (panelViewButtons.Visible)
            {
                switchview.BackColor = Color.FromArgb(0, 122, 204);
                switchview.FlatAppearance.BorderColor = Color.FromArgb(0, 122, 204);
            }
            else
            {
                switchview.BackColor = Color.FromArgb(67, 67, 70);
                switchview.FlatAppearance.BorderColor = Color.FromArgb(67, 67, 70);
            }
        }

        private void WinformView_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to both the form's MouseClick and panel_view's MouseUp, so a click anywhere in the
        /// view closes these two popups; the obstruction and collision lists are left as they are
        /// here.
        /// </summary>
        public void WinformView_MouseClick(object sender, MouseEventArgs e)
        {
            // e.Location is already relative to the control that raised the event, which sits at
            // the form's origin, so it is used as is.
            Point eventPoint = e.Location;
            // A click outside a panel's bounds hides it. Both checks compare against the panels'
            // bounds in form coordinates.
            if (!panelViewButtons.Bounds.Contains(eventPoint))
            {
                panelViewButtons.Visible = false;
            }


            if (!setWorkSpacePanel.Bounds.Contains(eventPoint))
            {
                setWorkSpacePanel.Visible = false;
            }
        }

        /// <summary>
        /// Forces the view menu and workspace panel to one shared visibility, writing Visible only
        /// where it differs; unlike the toolbar toggles it skips UpdatePanel, so true opens both at
        /// once.
        /// </summary>
        public void SetViewMenuVisible(bool a_is_visible)
        {
            if (a_is_visible != panelViewButtons.Visible)
            {
                panelViewButtons.Visible = a_is_visible;
            }

            if (a_is_visible != setWorkSpacePanel.Visible)
            {
                setWorkSpacePanel.Visible = a_is_visible;
            }
        }
        public ViewType m_view_button;
        public bool m_need_restore = false;

        private void ChangeViewBtnClick(object sender, System.EventArgs e)
        {
            // The designer's Tag string, for example "14" on btnFrontView, is parsed with
            // Convert.ToInt32 and passed to Proxy.SetView unchanged.
            Proxy.SetView(Convert.ToInt32((sender as Button).Tag));
        }

        //清除当前视图显示文字的标识
        public void ClearAllButtonTail()
        {
            // The foreach casts every child to Button, so a non-Button control added to
            // panelViewButtons would throw here.
            foreach (Button button in panelViewButtons.Controls)
            {
                string buttonText = button.Text;
                // Cuts at the first full-width parenthesis, which UpdateDefaultViewText inserts: "
                // 前俯视（默认）" becomes "     前俯视"; labels without one are left untouched.
                int spaceIndex = buttonText.IndexOf('（');
                if (spaceIndex > -1)
                {
                    buttonText = buttonText.Substring(0, spaceIndex);
                    button.Text = buttonText;
                }
            }
        }

        /// <summary>
        /// 根据index,更新按钮上的文字
        /// </summary>
        /// <param name="a_index"></param>
        public void UpdateDefaultViewText(int a_index)
        {
            // Appends the suffix to each button whose Tag parses to a_index. btnDefautlView has no
            // Tag and Convert.ToInt32 turns null into 0, so an index of 0 would mark it; without a
            // prior ClearAllButtonTail, a repeat call stacks a second suffix.
            foreach (Button button in panelViewButtons.Controls)
            {
                if (a_index == Convert.ToInt32(button.Tag))
                {
                    switch (m_lang)
                    {
                        case "zh-CN":
                            button.Text += "（默认）";
                            break;
                        case "en-US":
                            button.Text += "（default）";
                            break;
                        default:
                            button.Text += "（默认）";
                            break;
                    }
                }
            }
        }

        #region 仿真

        public void InitView()
        {
            // Reading Handle makes the window handle exist before Proxy.Init receives it; the
            // timer starts only when Init returns true, so a failed init leaves panel_simu without
            // periodic repaints.
            if (Proxy.Init(this.Handle))
            {
                StartTimer();
            }
        }

        private void StartTimer()
        {
            // A WinForms timer ticks on the UI thread, so the 50 ms interval gives about 20
            // repaints of panel_simu per second without cross-thread calls.
            timer = new System.Windows.Forms.Timer()
            {
                Interval = 50,
            };
            timer.Tick += new System.EventHandler(Instance_timer_Tick);
            timer.Enabled = true;
            timer.Start();
        }

        private void StopTimer()
        {
            // timer stays null until InitView succeeds, so this check covers a form whose timer
            // never started.
            if (timer != null && timer.Enabled)
            {
                timer.Stop();
            }
        }
        private void Instance_timer_Tick(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void ViewerSizeChanged(object sender, EventArgs e)
        {
            // Only the first child, the control added first through AddView, is stretched to fill
            // panel_view.
            if(panel_view.Controls.Count > 0)
            { 
                panel_view.Controls[0].Size = panel_view.Size;
            }
            // Scales the bar to 850/1550 of the view width, clamped to 400..850: a 1000-pixel view
            // gives 548, a 600-pixel view gives 329 raised to 400, a 2000-pixel view gives 1096
            // cut to 850.
            int width = (int)((((double)panel_view.Width) / 1550.0) * 850.0);
            panel_simu.Width = (width < 400) ? 400 : ((width > 850) ? 850 : width);

            // Centres the bar 2 pixels below the top; with 1000 and 548 that is x = 500 - 274 =
            // 226, and a bar wider than the view is pinned to x = 0.
            int x = panel_view.Width / 2 - panel_simu.Width / 2;
            x = (x < 0) ? 0 : x;
            Point panelLocation = new Point(x, 2);
            panel_simu.Location = panelLocation;

            //按width重绘圆角矩形边框
            this.SetRoundedRectPath(panel_simu, 10);
        }

        public void UpdateControls()
        {
            // Repaints panel_simu and its children synchronously; this is the work done on every
            // timer tick.
            this.panel_simu.Refresh();

        }
        #endregion
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Panel panel_simu;
        private System.Windows.Forms.Button showWorkspace;
        private System.Windows.Forms.Button switchview;
        private System.Windows.Forms.Button showColision;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem SetDefaultView;
        private FlowLayoutPanel panelViewButtons;
        private Button btnDefautlView;
        private Button btnFrontView;
        private Button btnBackView;
        private Panel panel_view;
        private Button btnLeftView;
        private Button btnRightView;
        private Button btnSouthWestVIew;
        private Button btnSouthEastVview;
        private Button btnNorthEastView;
        private Button btnNorthWestView;
        private ShowCollision showCollisionPanel;
        private ObstructionList obstructionListPanel;
        private SetWorkSpace setWorkSpacePanel;
        private Button button_obstruct;

        private void WinformView_ParentChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void SetRoundedRectPath(Control a_obj, int radius)
        {
            // Builds a rounded outline from four d-by-d corner arcs, d being the radius argument.
            // For a 548x72 panel and 10, the arc boxes sit at (0,0), (538,0), (538,62) and (0,62),
            // traced clockwise from 180 degrees.
            Rectangle rect = new Rectangle(0, 0, a_obj.Width, a_obj.Height);
            int d = radius;
            Rectangle arc = new Rectangle(rect.Location, new Size(d, d));

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            //左上角
            path.AddArc(arc, 180, 90);
            //右上角                                           
            arc.X = rect.Right - d;
            path.AddArc(arc, 270, 90);

            //右下角                                            
            arc.Y = rect.Bottom - d;
            path.AddArc(arc, 0, 90);

            //左下角                                            
            arc.X = rect.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();//封闭路径，闭环
            // The Region limits both drawing and mouse hit testing to the path and is fixed to the
            // current size, which is why ViewerSizeChanged rebuilds it after each resize.
            a_obj.Region = new Region(path);//将区域指定给control
        }

        private void switchview_Click(object sender, EventArgs e)
        {
            // MainWindow.IsClickValid can veto the click; all four toolbar toggles check it before
            // doing anything.
            if (!MainWindow.GetInstance().IsClickValid())
            {
                return;
            }
            if (!this.panelViewButtons.Visible)
            {
                panelViewButtons.Visible = true;
                // UpdatePanel runs after Visible is set, closing the other popups while this one
                // opens.
                this.UpdatePanel(this.panelViewButtons);
            }
            else
            {
                panelViewButtons.Visible = false;
            }
        }

        private void SetDefaultView_Click(object sender, EventArgs e)
        {
            // Saves the view recorded when the context menu opened, then clears every label before
            // marking one, so the marker never stays on a previously chosen button.
            Proxy.SetDefaultView((int)this.m_view_button);
            this.ClearAllButtonTail();
            this.UpdateDefaultViewText((int)this.m_view_button);
        }

        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip menuStrip = sender as ContextMenuStrip;
            if (menuStrip != null)
            {
                Control controlObjec = menuStrip.SourceControl;
                // Right-clicking any of the eight direction buttons, which share this menu,
                // switches to that view and stores its Tag, so SetDefaultView_Click knows which
                // view to save.
                if (controlObjec is Button)
                {
                    Proxy.SetView(Convert.ToInt32((controlObjec as Button).Tag));
                    //获取右键菜单要操作的按钮的ViewType类型
                    int viewTag = Convert.ToInt32((controlObjec as Button).Tag);
                    this.m_view_button = (ViewType)viewTag;
                }
            }
        }

        private void panel_view_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btnDefautlView_Click(object sender, EventArgs e)
        {
            // Resets the camera through ZoomAllView instead of SetView; this button has no Tag and
            // no context menu, so it cannot be picked as the default view.
            Proxy.ZoomAllView();
        }

        private void showWorkspace_Click(object sender, EventArgs e)
        {
            if (!MainWindow.GetInstance().IsClickValid())
            {
                return;
            }
            // Same toggle as switchview_Click: show and close the other popups, or hide.
            if (!setWorkSpacePanel.Visible)
            {
                setWorkSpacePanel.Visible = true;
                this.UpdatePanel(this.setWorkSpacePanel);
            }
            else
            {
                setWorkSpacePanel.Visible = false;
            }
        }

        private void showColision_Click(object sender, EventArgs e)
        {
            if (!MainWindow.GetInstance().IsClickValid())
            {
                return;
            }
            this.showColision_Click_Internal();
        }

        private void showColision_Click_Internal()
        {
            if (!showCollisionPanel.Visible)
            {
                showColision.BackColor = Color.FromArgb(0, 122, 204);
                showColision.FlatAppearance.BorderColor = Color.FromArgb(0, 122, 204);

                // The reply is read as JSON with an integer "num"; an empty reply skips
                // InitCollisionList, so the list keeps whatever it last held.
                string data = Proxy.GetAppData("GetCollisonStatesNum");
                if (data.Length >= 1)
                {
                    JObject jObject = JObject.Parse(data);
                    int numOfCollion = (System.Int32)jObject["num"];
                    showCollisionPanel.InitCollisionList(numOfCollion);
                }

                // This popup is shown through MainWindow.ShowControl rather than by setting
                // Visible, and is hidden the same way through HideCollisionStatesList.
                MainWindow.GetInstance().ShowControl(showCollisionPanel);
                UpdatePanel(showCollisionPanel);
            }
            else
            {
                this.HideCollisionStatesList();
            }
        }

        public void SetShowPointCloudVisible(bool a_is_visible)
        {
            if (setWorkSpacePanel != null)
            {
                setWorkSpacePanel.SetShowWorkpiecePointCloudVisible(a_is_visible);
            }
        }

        public void HideCollisionStatesList()
        {
            // Hides through MainWindow only while the list is visible, so calling it when the list
            // is closed does nothing.
            if (showCollisionPanel != null && showCollisionPanel.Visible)
            {
                MainWindow.GetInstance().HideControl(showCollisionPanel);
            }
        }

        public void AutoPopCollisionList()
        {
            // Re-reads the count and closes an open list first: num 0 leaves the list closed,
            // while num 3 goes on to showColision_Click_Internal, which builds a list of 3 when
            // the panel is no longer visible. An empty reply changes nothing.
            string data = Proxy.GetAppData("GetCollisonStatesNum");
            if (data.Length >= 1)
            {
                JObject jObject = JObject.Parse(data);
                int numOfCollion = (System.Int32)jObject["num"];
                if (showCollisionPanel.Visible)
                {
                    this.HideCollisionStatesList();
                }
                if (numOfCollion < 1)
                {
                    return;
                }

                showColision_Click_Internal();
            }
        }

        public bool IsCollisionShowing()
        {
            // True only when the panel is visible and the panel itself reports a collision as
            // showing.
            return this.showCollisionPanel.Visible && showCollisionPanel.IsCollisionShowing();
        }
        /// <summary>
        /// 更换语言
        /// </summary>
        /// <param name="lang"></param>
        public void ChangeLanguage(string lang)
        {
            // Each Text assignment replaces the whole label, including any suffix from
            // UpdateDefaultViewText; m_lang, set first, decides which suffix a later
            // UpdateDefaultViewText call appends.
            this.m_lang = lang;
            this.btnDefautlView.Text = LanguageManager.Instance["视图窗口_默认视图"];
            this.btnFrontView.Text = LanguageManager.Instance["视图窗口_前俯视"];
            this.btnBackView.Text = LanguageManager.Instance["视图窗口_后俯视"];
            this.SetDefaultView.Text = LanguageManager.Instance["视图窗口_设为默认视图"];
            this.btnLeftView.Text = LanguageManager.Instance["视图窗口_左俯视"];
            this.btnRightView.Text = LanguageManager.Instance["视图窗口_右俯视"];
            this.btnBackView.Text = LanguageManager.Instance["视图窗口_后俯视"];
            this.btnSouthWestVIew.Text = LanguageManager.Instance["视图窗口_西南等轴侧"];
            this.btnSouthEastVview.Text = LanguageManager.Instance["视图窗口_东南等轴侧"];
            this.btnNorthEastView.Text = LanguageManager.Instance["视图窗口_东北等轴侧"];
            this.btnNorthWestView.Text = LanguageManager.Instance["视图窗口_西北等轴侧"];

            // The workspace and obstruction panels relabel themselves from the same code; the
            // collision panel is not passed the language here.
            this.setWorkSpacePanel.ChangeLanguage(lang);
            this.obstructionListPanel.ChangeLanguage(lang);
        }

        /// <summary>
        /// 当障碍物列表界面正显示时，根据增加/删除障碍物来进行增/删相应操作
        /// </summary>
        public void UpdateObstructionListPanel()
        {
            // Does nothing while the list is closed, since button_obstruct_Click rebuilds it on
            // each open; while open it is hidden, rebuilt, shown again and re-synced with the
            // selection held by Proxy.
            if (this.obstructionListPanel.Visible)
            {
                this.obstructionListPanel.Visible = false;
                this.obstructionListPanel.InitCollisionList();
                this.obstructionListPanel.Visible = true;
                this.UpdateObstructionListSelector();
            }
        }

        /// <summary>
        /// 当界面显示时，要求隐藏界面
        /// </summary>
        public void HideObstructionListPanel()
        {
            if (this.obstructionListPanel.Visible)
            {
                this.obstructionListPanel.Visible = false;
            }
        }

        /// <summary>
        /// 当图形区拾取障碍物时，调用此接口切换障碍物选中样式
        /// </summary>
        public void UpdateObstructionListSelector()
        {
            if (this.obstructionListPanel.Visible)
            {
                // Expects JSON with an integer "index"; any exception from parsing or converting
                // the reply, an empty string included, is caught and logged to the console, and
                // the highlight stays as it was.
                string data = Proxy.GetAppData("GetSelectedObstructionIndex");
                try
                {
                    JObject jObject = JObject.Parse(data);
                    int newIndex = (System.Int32)jObject["index"];
                    this.obstructionListPanel.UpdateObstructionListSelector(newIndex);
                }
                catch (Exception)
                {
                    Console.WriteLine("error at UpdateObstructionListSelector");
                }
            }
        }

        #region 障碍物 打开/关闭
        private void button_obstruct_Click(object sender, EventArgs e)
        {
            if (!MainWindow.GetInstance().IsClickValid())
            {
                return;
            }
            if (!this.obstructionListPanel.Visible)
            {
                // Builds the list before showing it, closes the other popups, and only then syncs
                // the selection, because UpdateObstructionListSelector does nothing while the list
                // is hidden.
                this.obstructionListPanel.InitCollisionList();
                this.obstructionListPanel.Visible = true;
                this.UpdatePanel(this.obstructionListPanel);
                this.UpdateObstructionListSelector();
            }
            else
            {
                this.obstructionListPanel.Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// 切换显隐状态
        /// </summary>
        /// <param name="pan"></param>
        private void PanelListClose(Panel pan)
        {
            // Only ever hides: the flip runs just when Visible is true, so it always sets false.
            if (pan.Visible)
            {
                pan.Visible = !pan.Visible;
            }
        }
        /// <summary>
        /// 更新显示
        /// </summary>
        /// <param name="pan"></param>
        private void UpdatePanel(Panel pan)
        {
            // Closes every popup except pan, compared by reference; the collision list goes
            // through HideCollisionStatesList so MainWindow does the hiding, and the others
            // through PanelListClose.
            if (pan != panelViewButtons)
            {
                PanelListClose(panelViewButtons);
            }
            if (pan != this.obstructionListPanel)
            {
                PanelListClose(this.obstructionListPanel);
            }
            if (pan != showCollisionPanel)
            {
                this.HideCollisionStatesList();
            }
            if (pan != this.setWorkSpacePanel)
            {
                PanelListClose(this.setWorkSpacePanel);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // Stops the refresh timer if it is still running.
            this.StopTimer();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.panel_view = new System.Windows.Forms.Panel();
            this.btnDefautlView = new System.Windows.Forms.Button();
            this.btnFrontView = new System.Windows.Forms.Button();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.btnBackView = new System.Windows.Forms.Button();
            this.btnLeftView = new System.Windows.Forms.Button();
            this.btnRightView = new System.Windows.Forms.Button();
            this.btnSouthWestVIew = new System.Windows.Forms.Button();
            this.btnSouthEastVview = new System.Windows.Forms.Button();
            this.btnNorthEastView = new System.Windows.Forms.Button();
            this.btnNorthWestView = new System.Windows.Forms.Button();
            this.switchview = new System.Windows.Forms.Button();
            this.showWorkspace = new System.Windows.Forms.Button();
            this.showColision = new System.Windows.Forms.Button();
            this.button_obstruct = new System.Windows.Forms.Button();
            this.panel_simu = new System.Windows.Forms.Panel();
            this.panelViewButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.showCollisionPanel = new ShowCollision(this.showColision);
            this.obstructionListPanel = new ObstructionList(this.button_obstruct);
            this.setWorkSpacePanel = new SetWorkSpace(this.showWorkspace);
            this.panelViewButtons.SuspendLayout();
            this.showCollisionPanel.SuspendLayout();
            this.obstructionListPanel.SuspendLayout();
            this.setWorkSpacePanel.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_view
            // 
            this.panel_view.AutoSize = true;
            this.panel_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_view.Location = new System.Drawing.Point(0, 0);
            this.panel_view.Margin = new System.Windows.Forms.Padding(0);
            this.panel_view.Name = "panel_view";
            this.panel_view.Size = new System.Drawing.Size(800, 450);
            this.panel_view.TabIndex = 0;
            this.panel_view.SizeChanged += new System.EventHandler(this.ViewerSizeChanged);
            this.panel_view.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_view_Paint);
            this.panel_view.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WinformView_MouseClick);
            // 
            // button_obstruct
            // 
            this.button_obstruct.BackColor = Color.FromArgb(67, 67, 70);
            this.button_obstruct.BackgroundImage = global::DigitalTwin.Properties.Resources.障碍物管理;
            this.button_obstruct.BackgroundImageLayout = ImageLayout.Center;
            this.button_obstruct.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(67, 67, 70);
            this.button_obstruct.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_obstruct.Location = new System.Drawing.Point(8, 65);
            this.button_obstruct.Name = "button_obstruct";
            this.button_obstruct.Size = new System.Drawing.Size(32, 32);
            this.button_obstruct.TabIndex = 4;
            this.button_obstruct.UseVisualStyleBackColor = false;
            this.button_obstruct.Click += new System.EventHandler(this.button_obstruct_Click);
            // 
            // panelViewButtons
            // 
            this.panelViewButtons.BackColor = Color.FromArgb(64, 64, 64);
            this.panelViewButtons.Controls.Add(this.btnDefautlView);
            this.panelViewButtons.Controls.Add(this.btnFrontView);
            this.panelViewButtons.Controls.Add(this.btnBackView);
            this.panelViewButtons.Controls.Add(this.btnLeftView);
            this.panelViewButtons.Controls.Add(this.btnRightView);
            this.panelViewButtons.Controls.Add(this.btnSouthWestVIew);
            this.panelViewButtons.Controls.Add(this.btnSouthEastVview);
            this.panelViewButtons.Controls.Add(this.btnNorthEastView);
            this.panelViewButtons.Controls.Add(this.btnNorthWestView);
            this.panelViewButtons.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelViewButtons.ForeColor = System.Drawing.Color.White;
            this.panelViewButtons.Location = new System.Drawing.Point(44, 42);
            this.panelViewButtons.Name = "panelViewButtons";
            this.panelViewButtons.RightToLeft = RightToLeft.No;
            this.panelViewButtons.Size = new System.Drawing.Size(160, 288);
            this.panelViewButtons.TabIndex = 2;
            // 
            // btnDefautlView
            // 
            this.btnDefautlView.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnDefautlView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDefautlView.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDefautlView.FlatAppearance.BorderSize = 0;
            this.btnDefautlView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefautlView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnDefautlView.ForeColor = System.Drawing.Color.White;
            this.btnDefautlView.Image = global::DigitalTwin.Properties.Resources.默认视图;
            this.btnDefautlView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDefautlView.Location = new System.Drawing.Point(3, 0);
            this.btnDefautlView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnDefautlView.Name = "btnDefautlView";
            this.btnDefautlView.RightToLeft = RightToLeft.No;
            this.btnDefautlView.Size = new System.Drawing.Size(160, 32);
            this.btnDefautlView.TabIndex = 0;
            this.btnDefautlView.Text = "     默认视图";
            this.btnDefautlView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDefautlView.UseVisualStyleBackColor = false;
            this.btnDefautlView.Click += new System.EventHandler(this.btnDefautlView_Click);
            // 
            // btnFrontView
            // 
            this.btnFrontView.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnFrontView.ContextMenuStrip = this.contextMenuStrip2;
            this.btnFrontView.FlatAppearance.BorderSize = 0;
            this.btnFrontView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFrontView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnFrontView.ForeColor = System.Drawing.Color.White;
            this.btnFrontView.Image = global::DigitalTwin.Properties.Resources.前俯视图;
            this.btnFrontView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFrontView.Location = new System.Drawing.Point(3, 32);
            this.btnFrontView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnFrontView.Name = "btnFrontView";
            this.btnFrontView.Size = new System.Drawing.Size(160, 32);
            this.btnFrontView.TabIndex = 1;
            this.btnFrontView.Tag = "14";
            this.btnFrontView.Text = "     前俯视";
            this.btnFrontView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFrontView.UseVisualStyleBackColor = false;
            //
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.AutoSize = false;
            this.contextMenuStrip2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.contextMenuStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetDefaultView});
            this.contextMenuStrip2.ShowImageMargin = false;
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(149, 28);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // SetDefaultView
            // 
            this.SetDefaultView.AutoSize = false;
            this.SetDefaultView.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.SetDefaultView.ForeColor = System.Drawing.Color.White;
            this.SetDefaultView.Name = "SetDefaultView";
            this.SetDefaultView.Padding = new System.Windows.Forms.Padding(0);
            this.SetDefaultView.Size = new System.Drawing.Size(160, 24);
            this.SetDefaultView.Text = "设为默认视图";
            this.SetDefaultView.TextImageRelation = TextImageRelation.Overlay;
            this.SetDefaultView.Click += new System.EventHandler(this.SetDefaultView_Click);
            // 
            // btnBackView
            // 
            this.btnBackView.ContextMenuStrip = this.contextMenuStrip2;
            this.btnBackView.FlatAppearance.BorderSize = 0;
            this.btnBackView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnBackView.Image = global::DigitalTwin.Properties.Resources.后俯视图;
            this.btnBackView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackView.Location = new System.Drawing.Point(3, 64);
            this.btnBackView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnBackView.Name = "btnBackView";
            this.btnBackView.Size = new System.Drawing.Size(160, 32);
            this.btnBackView.TabIndex = 2;
            this.btnBackView.Tag = "8";
            this.btnBackView.Text = "     后俯视";
            this.btnBackView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackView.UseVisualStyleBackColor = false;
            // 
            // btnLeftView
            // 
            this.btnLeftView.ContextMenuStrip = this.contextMenuStrip2;
            this.btnLeftView.FlatAppearance.BorderSize = 0;
            this.btnLeftView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeftView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnLeftView.Image = global::DigitalTwin.Properties.Resources.左俯视图;
            this.btnLeftView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLeftView.Location = new System.Drawing.Point(3, 96);
            this.btnLeftView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnLeftView.Name = "btnLeftView";
            this.btnLeftView.Size = new System.Drawing.Size(160, 32);
            this.btnLeftView.TabIndex = 3;
            this.btnLeftView.Tag = "12";
            this.btnLeftView.Text = "     左俯视";
            this.btnLeftView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLeftView.UseVisualStyleBackColor = false;
            // 
            // btnRightView
            // 
            this.btnRightView.ContextMenuStrip = this.contextMenuStrip2;
            this.btnRightView.FlatAppearance.BorderSize = 0;
            this.btnRightView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRightView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnRightView.Image = global::DigitalTwin.Properties.Resources.右俯视图;
            this.btnRightView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRightView.Location = new System.Drawing.Point(3, 128);
            this.btnRightView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnRightView.Name = "btnRightView";
            this.btnRightView.Size = new System.Drawing.Size(160, 32);
            this.btnRightView.TabIndex = 4;
            this.btnRightView.Tag = "7";
            this.btnRightView.Text = "     右俯视";
            this.btnRightView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRightView.UseVisualStyleBackColor = false;
            // 
            // btnSouthWestVIew
            // 
            this.btnSouthWestVIew.ContextMenuStrip = this.contextMenuStrip2;
            this.btnSouthWestVIew.FlatAppearance.BorderSize = 0;
            this.btnSouthWestVIew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSouthWestVIew.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnSouthWestVIew.Image = global::DigitalTwin.Properties.Resources.西南等轴侧;
            this.btnSouthWestVIew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSouthWestVIew.Location = new System.Drawing.Point(3, 160);
            this.btnSouthWestVIew.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnSouthWestVIew.Name = "btnSouthWestVIew";
            this.btnSouthWestVIew.Size = new System.Drawing.Size(160, 32);
            this.btnSouthWestVIew.TabIndex = 5;
            this.btnSouthWestVIew.Tag = "24";
            this.btnSouthWestVIew.Text = "     西南等轴侧";
            this.btnSouthWestVIew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSouthWestVIew.UseVisualStyleBackColor = false;
            // 
            // btnSouthEastVview
            // 
            this.btnSouthEastVview.ContextMenuStrip = this.contextMenuStrip2;
            this.btnSouthEastVview.FlatAppearance.BorderSize = 0;
            this.btnSouthEastVview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSouthEastVview.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnSouthEastVview.Image = global::DigitalTwin.Properties.Resources.东南等轴侧;
            this.btnSouthEastVview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSouthEastVview.Location = new System.Drawing.Point(3, 192);
            this.btnSouthEastVview.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnSouthEastVview.Name = "btnSouthEastVview";
            this.btnSouthEastVview.Size = new System.Drawing.Size(160, 32);
            this.btnSouthEastVview.TabIndex = 6;
            this.btnSouthEastVview.Tag = "19";
            this.btnSouthEastVview.Text = "     东南等轴侧";
            this.btnSouthEastVview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSouthEastVview.UseVisualStyleBackColor = false;
            // 
            // btnNorthEastView
            // 
            this.btnNorthEastView.ContextMenuStrip = this.contextMenuStrip2;
            this.btnNorthEastView.FlatAppearance.BorderSize = 0;
            this.btnNorthEastView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNorthEastView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnNorthEastView.Image = global::DigitalTwin.Properties.Resources.东北等轴侧;
            this.btnNorthEastView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNorthEastView.Location = new System.Drawing.Point(3, 224);
            this.btnNorthEastView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnNorthEastView.Name = "btnNorthEastView";
            this.btnNorthEastView.Size = new System.Drawing.Size(160, 32);
            this.btnNorthEastView.TabIndex = 7;
            this.btnNorthEastView.Tag = "18";
            this.btnNorthEastView.Text = "     东北等轴侧";
            this.btnNorthEastView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNorthEastView.UseVisualStyleBackColor = false;
            // 
            // btnNorthWestView
            // 
            this.btnNorthWestView.ContextMenuStrip = this.contextMenuStrip2;
            this.btnNorthWestView.FlatAppearance.BorderSize = 0;
            this.btnNorthWestView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNorthWestView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnNorthWestView.Image = global::DigitalTwin.Properties.Resources.西北等轴侧;
            this.btnNorthWestView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNorthWestView.Location = new System.Drawing.Point(3, 256);
            this.btnNorthWestView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnNorthWestView.Name = "btnNorthWestView";
            this.btnNorthWestView.Size = new System.Drawing.Size(160, 32);
            this.btnNorthWestView.TabIndex = 8;
            this.btnNorthWestView.Tag = "21";
            this.btnNorthWestView.Text = "     西北等轴侧";
            this.btnNorthWestView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNorthWestView.UseVisualStyleBackColor = false;
            // 
            // switchview
            // 
            this.switchview.BackColor = Color.FromArgb(67, 67, 70);
            this.switchview.BackgroundImage = global::DigitalTwin.Properties.Resources.视图选择;
            this.switchview.BackgroundImageLayout = ImageLayout.Center;
            this.switchview.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(67, 67, 70);
            this.switchview.FlatAppearance.BorderSize = 0;
            this.switchview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.switchview.Location = new System.Drawing.Point(8, 36);
            this.switchview.Name = "switchview";
            this.switchview.Size = new System.Drawing.Size(32, 32);
            this.switchview.TabIndex = 1;
            this.switchview.UseVisualStyleBackColor = false;
            this.switchview.Click += new System.EventHandler(this.switchview_Click);
            // 
            // showWorkspace
            //
            this.showWorkspace.BackColor = Color.FromArgb(67, 67, 70);
            this.showWorkspace.BackgroundImage = global::DigitalTwin.Properties.Resources.显示;
            this.showWorkspace.BackgroundImageLayout = ImageLayout.Center;
            this.showWorkspace.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(67, 67, 70);
            this.showWorkspace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showWorkspace.Location = new System.Drawing.Point(8, 8);
            this.showWorkspace.Name = "showWorkspace";
            this.showWorkspace.Size = new System.Drawing.Size(32, 32);
            this.showWorkspace.TabIndex = 2;
            this.showWorkspace.UseVisualStyleBackColor = false;
            this.showWorkspace.Click += new System.EventHandler(this.showWorkspace_Click);
            // 
            // showColision
            // 
            this.showColision.BackColor = Color.FromArgb(67,67,70);
            this.showColision.BackgroundImage = global::DigitalTwin.Properties.Resources.碰撞列表;
            this.showColision.BackgroundImageLayout = ImageLayout.Center;
            this.showColision.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(67,67,70);
            this.showColision.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showColision.Location = new System.Drawing.Point(8, 103);
            this.showColision.Name = "showColision";
            this.showColision.Size = new System.Drawing.Size(32, 32);
            this.showColision.TabIndex = 3;
            this.showColision.UseVisualStyleBackColor = false;
            this.showColision.Click += new System.EventHandler(this.showColision_Click);
            // 
            // panel_simu
            // 
            this.panel_simu.BackColor = System.Drawing.Color.DimGray;
            this.panel_simu.Location = new System.Drawing.Point(196, 5);
            this.panel_simu.Margin = new System.Windows.Forms.Padding(0);
            this.panel_simu.Name = "panel_simu";
            this.panel_simu.Size = new System.Drawing.Size(645, 72);
            this.panel_simu.TabIndex = 1;
            // 
            // showCollisionPanel
            // 
            this.showCollisionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.showCollisionPanel.BackColor = System.Drawing.Color.FromArgb(67, 67, 70);
            this.showCollisionPanel.ClientSize = new System.Drawing.Size(160, 48);
            this.showCollisionPanel.Location = new System.Drawing.Point(44, 103);
            this.showCollisionPanel.Name = "ShowCollision";
            this.showCollisionPanel.TabIndex = 4;
            // 
            // obstructionListPanel
            // 
            this.obstructionListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.obstructionListPanel.BackColor = System.Drawing.Color.FromArgb(67, 67, 70);
            this.obstructionListPanel.ClientSize = new System.Drawing.Size(160, 48);
            this.obstructionListPanel.Location = new System.Drawing.Point(44, 65);
            this.obstructionListPanel.Name = "obstructionList";
            this.obstructionListPanel.TabIndex = 3;
            // 
            // setWorkSpacePanel
            // 
            this.setWorkSpacePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.setWorkSpacePanel.BackColor = System.Drawing.Color.FromArgb(67, 67, 70);
            this.setWorkSpacePanel.Location = new System.Drawing.Point(44, 8);
            this.setWorkSpacePanel.Name = "workSpacePanel";
            this.setWorkSpacePanel.TabIndex = 1;
            // 
            // WinformView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.ControlBox = false;
            this.Controls.Add(this.panelViewButtons);
            this.Controls.Add(this.showCollisionPanel);
            this.Controls.Add(this.setWorkSpacePanel);
            this.Controls.Add(this.obstructionListPanel);
            this.Controls.Add(this.showWorkspace);
            this.Controls.Add(this.showColision);
            this.Controls.Add(this.button_obstruct);
            this.Controls.Add(this.switchview);
            this.Controls.Add(this.panel_simu);
            this.Controls.Add(this.panel_view);
            this.Name = "WinformView";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WinformView_MouseClick);
            this.ParentChanged += new System.EventHandler(this.WinformView_ParentChanged);
            this.panelViewButtons.ResumeLayout(false);
            this.setWorkSpacePanel.ResumeLayout(false);
            this.showCollisionPanel.ResumeLayout(false);
            this.obstructionListPanel.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public void AddView(Control a_obj)
        {
            // Hosts the view; the first control added here is the one ViewerSizeChanged stretches
            // to panel_view's size.
            this.panel_view.Controls.Add(a_obj);
        }

        public void AddSimuView(Control a_obj)
        {
            // Controls added here are repainted by the 50 ms timer and clipped to the rounded
            // outline set on resize.
            this.panel_simu.Controls.Add(a_obj);
        }

        public void ShowSimuView()
        {
            // Shows panel_simu directly, whereas SetSimuShow routes the same change through
            // MainWindow.
            this.panel_simu.Show();
        }

        public void HideSimuView()
        {
            this.panel_simu.Hide();
        }

        public void SetSimuShow(bool is_show)
        {
            // Routes showing or hiding panel_simu through MainWindow instead of setting its
            // Visible directly.
            if (is_show)
            {
                MainWindow.GetInstance().ShowControl(this.panel_simu);
            }
            else
            {
                MainWindow.GetInstance().HideControl(this.panel_simu);
            }
        }

        public void AddSimuForm(Control a_obj)
        {
            Button button1 = new Button();
            button1.Location = new System.Drawing.Point(0, 0);
            button1.Name = "button1";
            button1.Dock = DockStyle.Left;
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 0;
            button1.Text = "this is a simu form button1";
            button1.UseVisualStyleBackColor = true;

            Button button2 = new Button();
            button2.Location = new System.Drawing.Point(0, 0);
            button2.Name = "button1";
            button2.Dock = DockStyle.Left;
            button2.Size = new System.Drawing.Size(75, 23);
            button2.TabIndex = 0;
            button2.Text = "this is a simu form buuton2";
            button2.UseVisualStyleBackColor = true;

            panel_simu.Controls.Add(button2);
            panel_simu.Controls.Add(button1);
        }

    }
}
