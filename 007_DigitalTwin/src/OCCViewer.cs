/*
 * Hosts a borderless, non-top-level form that docks to fill its parent and turns its window
 * handle, mouse, wheel and key input into calls on Proxyer.Proxy and MainWindow. The constructor
 * builds empty context menus and then calls InitView, which hands the handle to Proxyer.Proxy.Init
 * and starts a 50 ms polling timer only if that call returns true. A mouse press records its point
 * in both the min and max coordinate pairs. A move changes only the max pair while panning, moving
 * an obstruction or drawing a selection box. On release, comparing the two pairs decides between a
 * single pick and a box select, and the selection type decides which context menu opens. Callers
 * fill the menus through the Init...Menu methods, and model files are chosen in dialogs and sent
 * on as JSON path parameters.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using System.Windows.Input;
using System.Drawing;
using MouseEventHandler = System.Windows.Forms.MouseEventHandler;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace DigitalTwin
{
    public class OCCViewer : Form
    {
        public event EventHandler ZoomingFinished;
        // 触发对应缩放完成的事件
        protected void RaiseZoomingFinished()
        {
            // The null-conditional call means raising with no subscribers does nothing instead of
            // throwing.
            ZoomingFinished?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler AvaliabiltyOfOperationsChanged;
        // 触发视图操作变更的事件
        protected void RaiseAvaliabiltyOfOperationsChanged()
        {
            AvaliabiltyOfOperationsChanged?.Invoke(this, EventArgs.Empty);
        }
        #region 右键菜单栏
        /// <summary>
        /// There is one classic ContextMenu per kind of selected object, and OnMouseUp picks which
        /// one to show from Proxyer.Proxy.GetSelectType(). They start empty and get their items
        /// only through the Init...Menu methods.
        /// </summary>
        private ContextMenu workpieceMenu, workbenchMenu, obstructionMenu, nothingMenu, pedestalMenu;
        /// <summary>
        /// The weld-seam menu is a ContextMenuStrip because it is rebuilt on each right-click over
        /// a tool-tagged selection and each item needs its own enter, leave and click handlers.
        /// </summary>
        private ContextMenuStrip segedgeMenu;
        #endregion
        #region Pen
        /// <summary>
        /// The pen outlines the box and the brush fills it with the same blue at alpha 50 of 255,
        /// so the scene stays visible under the selection box drawn by DrawRectangle.
        /// </summary>
        private Pen mPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(0, 122, 255));
        private Brush mBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(50, 0, 122, 255));
        #endregion
        /// <summary>
        /// True while a selection box is on screen. The timer tick skips all of its polling while
        /// this is set.
        /// </summary>
        private bool IsDrawRectangle;
        #region 鼠标位置

        /// <summary>
        /// myXmin and myYmin hold the press point and myXmax and myYmax the latest pointer point.
        /// When both pairs are equal on release, no drag happened, which selects a single pick over
        /// a box select.
        /// </summary>
        private int myXmin;
        private int myYmin;
        private int myXmax;
        private int myYmax;
        /// <summary>
        /// Anchor for DragEvent: it is set on state -1 and combined with the end point on state 1
        /// to form the selection rectangle.
        /// </summary>
        private int myButtonDownX;
        private int myButtonDownY;
        /// <summary>
        /// Pointer position saved when the weld-seam menu opens, so that clicking a seam item later
        /// replays the left press at that spot.
        /// </summary>
        private int myXSelectSeg;
        private int myYSelectSeg;
        #endregion
        /// <summary>
        /// A WinForms timer, so ticks run on the UI thread and can call MainWindow directly.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// currentMode is set only by ZoomWindow, DynamicZooming, DynamicPanning and GlobalPanning,
        /// while the separate CurrentMode is set only in the constructor.
        /// </summary>
        public CurrentAction3d currentMode { get; private set;}
        public CurrentAction3d CurrentMode { get; private set; }
        /// <summary>
        /// Holds the last modifier reported through OnKeyDown. Mouse handlers read it to switch a
        /// left drag into panning and a middle press into fit-all.
        /// </summary>
        private CurrentPressedKey CurrentPressedKey { get; set; }

        public event MouseEventHandler ViewUpHandler;
        public bool DegenerateMode { get; private set; }
        /// <summary>
        /// When false, right-click menus are skipped except for tool-tagged selections, and a
        /// left-drag release does no box selection.
        /// </summary>
        public bool RightMenuVisible { get; set;}
        /// <summary>
        /// When false, every mouse and wheel handler and DragEvent returns at once, so the view
        /// ignores pointer input.
        /// </summary>
        public bool ClickValid { get; set; }
        #region Init
        /// <summary>
        /// Order matters here: InitializeComponent wires the mouse handlers, the menus must exist
        /// before any right-click reaches OnMouseUp, and InitView reads Handle, which creates the
        /// window handle if it does not exist yet.
        /// </summary>
        public OCCViewer()
        {
            InitializeComponent();
            // With TopLevel set to false, the form can sit inside another control as a child and
            // fill it through Dock.
            this.WindowState = FormWindowState.Maximized;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            this.TopLevel = false;
            CurrentMode = CurrentAction3d.CurAction3d_Nothing;
            CurrentPressedKey = CurrentPressedKey.CurPressedKey_Nothing;
            IsDrawRectangle = false;
            DegenerateMode = true;
            ClickValid = true;
            InitMouseMenu();

            InitView();
        }
        public void InitView()
        {
            // If Init returns false, the method returns before StartTimer, so no polling timer
            // runs for this view.
            if (!Proxyer.Proxy.Init(Handle)) // 初始化Viewer
                return;
            StartTimer();
        }
        #endregion
        #region Timer

        /// <summary>
        /// The finalizer stops the timer only if one was created and is still enabled; when Init
        /// failed, the timer is null and nothing happens.
        /// </summary>
        ~OCCViewer()
        {
            StopTimer();
        }

        private void StartTimer()
        {
            // An interval of 50 ms gives about twenty polls per second.
            timer = new System.Windows.Forms.Timer() { Interval = 50 };
            timer.Tick += OnTimerTick;
            timer.Enabled = true;
            timer.Start();
        }

        private void StopTimer()
        {
            if (timer != null && timer.Enabled)
                timer.Stop();
        }

        /// <summary>
        /// Each tick updates the robot and, when CheckNcUpdate returns true, has MainWindow
        /// auto-hide the collision list. The whole poll is skipped while a selection box is shown.
        /// </summary>
        private void OnTimerTick(Object sender, EventArgs e)
        {
            if (!IsDrawRectangle)
            {
                Proxyer.Proxy.UpdateRealRobot();
                if (Proxyer.Proxy.CheckNcUpdate())
                    MainWindow.GetInstance().AutoHideCollisionList();
            }
        }
        #endregion
        #region Draw Rectangle
        /// <summary>
        /// Refreshes the view first, then draws only when draw is true, so calling it with false
        /// just refreshes and clears IsDrawRectangle. The corners are normalized: a press at
        /// (100,80) with the pointer at (40,120) gives top-left (40,80), width 60 and height 40.
        /// Drawing goes straight to the window handle through a short-lived Graphics object.
        /// </summary>
        private void DrawRectangle(bool draw)
        //绘制选框
        {
            Proxyer.Proxy.UpdateView();
            IsDrawRectangle = draw;
            if (!IsDrawRectangle) return;
            int x_min = Math.Min(myXmin, myXmax), y_min = Math.Min(myYmin, myYmax);
            int x_wid = Math.Abs(myXmax - myXmin), y_wid = Math.Abs(myYmax - myYmin);
            using (Graphics q = Graphics.FromHwnd(this.Handle))
            {
                q.DrawRectangle(mPen, x_min, y_min, x_wid, y_wid);//第一个参数是矩形框的笔，第二，第三个参数是矩形框左上角顶点的坐标，第四，第五个参数为矩形框的宽和长
                q.FillRectangle(mBrush, x_min, y_min, x_wid, y_wid);//第一个参数为矩形框的填充刷
            }
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.ControlBox = false;
            this.Name = "OCCViewer";
            this.MouseDown += new MouseEventHandler(OnMouseDown);
            this.MouseMove += new MouseEventHandler(OnMouseMove);
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.MouseWheel += new MouseEventHandler(OnMouseWheel);

            this.ResumeLayout(false);
        }
        #endregion

        #region View Operation

        /// <summary>
        /// Creates all six menus empty and turns right-click menus on. Calling it again replaces
        /// the menus with new empty ones, so any items added earlier are lost.
        /// </summary>
        public void InitMouseMenu()
        {
            workpieceMenu = new ContextMenu();
            workbenchMenu = new ContextMenu();
            obstructionMenu = new ContextMenu();
            nothingMenu = new ContextMenu();
            pedestalMenu = new ContextMenu();
            segedgeMenu = new ContextMenuStrip();
            this.RightMenuVisible = true;
        }
        /// <summary>
        /// Removes only the first item whose text equals name, then stops. An empty name does
        /// nothing, and a separator added as "-" can be removed by passing "-".
        /// </summary>
        public void DeletWorkpieceMouseMenu(string name)
        {
            if (name.Length == 0)
            {
                return;
            }
            for (int i = 0; i < workpieceMenu.MenuItems.Count; i++)
            {
                MenuItem currentItem = workpieceMenu.MenuItems[i];
                if (currentItem.Text == name)
                {
                    workpieceMenu.MenuItems.Remove(currentItem);
                    return;
                }
            }
        }
        /// <summary>
        /// An empty name appends a separator; any other name appends an item wired to the given
        /// handler. Items keep their insertion order, duplicates are not checked, and a null name
        /// throws at name.Length.
        /// </summary>
        public void InitWorkpieceMouseMenu(string name, EventHandler eventRightMouse)
        {
            if (name.Length == 0)
            {
                workpieceMenu.MenuItems.Add("-");
            }
            else
            {
                MenuItem Copy = new MenuItem();
                Copy.Text = name;
                Copy.Click += eventRightMouse;
                workpieceMenu.MenuItems.Add(Copy);
            }
        }
        /// <summary>
        /// Same pattern as InitWorkpieceMouseMenu, for the menu shown when a bench, external bench
        /// or auxiliary bench is selected.
        /// </summary>
        public void InitWorkBenchMouseMenu(string name, EventHandler eventRightMouse)
        {
            if (name.Length == 0)
            {
                workbenchMenu.MenuItems.Add("-");
            }
            else
            {
                MenuItem Copy = new MenuItem();
                Copy.Text = name;
                Copy.Click += eventRightMouse;
                workbenchMenu.MenuItems.Add(Copy);
            }
        }
        /// <summary>
        /// Same pattern, for the menu shown on an obstruction selection.
        /// </summary>
        public void InitObstructionMenu(string name, EventHandler eventRightMouse)
        {
            if (name.Length == 0)
            {
                obstructionMenu.MenuItems.Add("-");
            }
            else
            {
                MenuItem Copy = new MenuItem();
                Copy.Text = name;
                Copy.Click += eventRightMouse;
                obstructionMenu.MenuItems.Add(Copy);
            }
        }
        /// <summary>
        /// Same pattern, for the menu shown when the selection type matches none of the other cases
        /// in OnMouseUp.
        /// </summary>
        public void InitNothingMenu(string name, EventHandler eventRightMouse)
        {
            if (name.Length == 0)
            {
                nothingMenu.MenuItems.Add("-");
            }
            else
            {
                MenuItem Copy = new MenuItem();
                Copy.Text = name;
                Copy.Click += eventRightMouse;
                nothingMenu.MenuItems.Add(Copy);
            }
        }
        /// <summary>
        /// Same pattern, for the menu shown on a pedestal selection.
        /// </summary>
        public void InitPedestalMenu(string name, EventHandler eventRightMouse)
        {
            if (name.Length == 0)
            {
                pedestalMenu.MenuItems.Add("-");
            }
            else
            {
                MenuItem add = new MenuItem();
                add.Text = name;
                add.Click += eventRightMouse;
                pedestalMenu.MenuItems.Add(add);
            }
        }
        // 打开工件
        public bool OpenModel(ModelFormat theFormat)
        {
            // A cancelled dialog returns false here, before anything in the scene is cleared.
            string modelName = GetModelName(theFormat);
            if (modelName == "")
                return false;

            // Unlike ImportModel, opening first clears the current workpiece through the
            // ClearWorkpiece command and refreshes the obstruction list.
            MainWindow.GetInstance().BeginCommand("ClearWorkpiece");
            MainWindow.GetInstance().UpdateObstructionList();

            return DoImportModel(modelName, theFormat);
        }
        // 导入工件
        public bool ImportModel(ModelFormat theFormat)
        {
            string modelName = GetModelName(theFormat);
            if (modelName == "")
                return false;
            // Adds to the current scene without clearing it; false means the dialog was cancelled.
            return DoImportModel(modelName, theFormat);
        }
        /// <summary>
        /// Wraps the path as JSON {"path": ...} and dispatches on the format. It returns false only
        /// when a context load reports an exception. Formats other than CONTEXT, WORKPIECE and CWPT
        /// fall through the switch and still return true after the zoom and the IOCommand start.
        /// </summary>
        public bool DoImportModel(string aFileName, ModelFormat theFormat)
        {
            Proxyer.Proxy.ZoomAllView();

            MainWindow.GetInstance().BeginCommand("IOCommand");
            JObject jb = new JObject();
            jb["path"] = aFileName;

            switch (theFormat)
            {
                case ModelFormat.CONTEXT:
                    // 工环境文件拖入操作
                    Proxyer.Proxy.SetCmdParam("loadContext", jb.ToString());
                    if (MainWindow.GetInstance().CheckContextException())
                        return false;
                    break;
                case ModelFormat.WORKPIECE:
                    // 添加工件操作
                    LoadWorkpiece(jb.ToString());
                    break;
                case ModelFormat.CWPT:
                    // 工件数据组拖入操作
                    Proxyer.Proxy.SetCmdParam("importWeldPath", jb.ToString());
                    // A weld path import can change benches and obstructions, so both lists are
                    // refreshed and the collision list is auto-hidden.
                    MainWindow.GetInstance().UpdateBenchList();
                    MainWindow.GetInstance().UpdateObstructionList();
                    MainWindow.GetInstance().AutoHideCollisionList();
                    break;
            }

            return true;
        }

        // 导出CAM数据
        public void ExportCamFile()
        {
            SaveFileDialog openFileDialog1 = new SaveFileDialog();
            openFileDialog1.Title = "导出加工图纸";
            openFileDialog1.Filter = "cam (*.cwpt)|*.cwpt";
            DialogResult result = openFileDialog1.ShowDialog();

            // Export runs only if the user confirms a non-blank path. Unlike ExportCwptFile, no
            // commit is sent after the export parameter.
            if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(openFileDialog1.FileName))
            {
                MainWindow.GetInstance().BeginCommand("IOCommand");
                JObject jb = new JObject();
                jb["path"] = openFileDialog1.FileName;
                Proxyer.Proxy.SetCmdParam("exportCamPath", jb.ToString());
            }
            else
            {
                return;
            }
        }

        // 导出CWPT
        public void ExportCwptFile()
        {
            SaveFileDialog openFileDialog1 = new SaveFileDialog();
            openFileDialog1.Title = "导出 cwpt 图纸";
            openFileDialog1.InitialDirectory = @"c:\";
            string CSF_OCCTDataPath = Environment.GetEnvironmentVariable("CSF_OCCTDataPath");
            // If CSF_OCCTDataPath is unset, GetEnvironmentVariable returns null, concatenation
            // treats it as empty, and the start folder becomes "\cwpt".
            openFileDialog1.InitialDirectory = CSF_OCCTDataPath + "\\cwpt";
            openFileDialog1.Filter = "CWPT Files (*.cwpt)|*.cwpt|All files (*.*)|*.*";
            DialogResult result = openFileDialog1.ShowDialog();

            if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(openFileDialog1.FileName))
            {
                MainWindow.GetInstance().BeginCommand("IOCommand");
                JObject jb = new JObject();
                jb["path"] = openFileDialog1.FileName;
                Proxyer.Proxy.SetCmdParam("exportWeldPath", jb.ToString());
                // The commit is sent right after the export parameter, so the cwpt export is
                // committed in the same call.
                Proxyer.Proxy.SetCmdParam("commit");
            }
            else
            {
                return;
            }
        }

        #endregion


        #region Mouse Event

        public void OnMouseWheel(Object sender, MouseEventArgs e)
        {
            if (!ClickValid)
                return;
            int theX = e.X;
            int theY = e.Y;
            // Builds a second point 16 px off the cursor on the diagonal: down-right for a
            // positive Delta, up-left otherwise, including a Delta of 0. For example, a forward
            // notch at (200,150) sends Zoom(200,150,216,166). Only the sign of Delta is used, so a
            // multi-notch delta zooms the same as one notch.
            const int dZoomScale = 16;
            if (e.Delta > 0)
            {
                theX += dZoomScale;
                theY += dZoomScale;
            }
            else
            {
                theX -= dZoomScale;
                theY -= dZoomScale;
            }
            Proxyer.Proxy.Zoom(e.X, e.Y, theX, theY);
        }

        // 处理键盘点下事件
        public void OnKeyDown(System.Windows.Input.Key theKey)
        {
            // 处理Shift按键，使平移变成旋转
            if (theKey == System.Windows.Input.Key.LeftShift || theKey == System.Windows.Input.Key.RightShift)
                this.CurrentPressedKey = DigitalTwin.CurrentPressedKey.CurPressedKey_Shift;
            // 处理Ctrl按键，用于编辑界面
            else if (theKey == System.Windows.Input.Key.LeftCtrl || theKey == System.Windows.Input.Key.RightCtrl)
                this.CurrentPressedKey = DigitalTwin.CurrentPressedKey.CurPressedKey_Ctrl;
        }

        public void OnKeyUp()
        {
            // The key is not checked, so releasing any key ends Shift panning or Ctrl mode.
            this.CurrentPressedKey = DigitalTwin.CurrentPressedKey.CurPressedKey_Nothing;
        }
        //设置对应拖拽回调函数
        protected void DragEvent(int x, int y, int theState)
        {
            if (!ClickValid)
                return;
            // State -1 marks the drag start and 1 the drag end; other values do nothing. On the
            // end, the corners are sorted before Select: a start at (50,90) and an end at (20,30)
            // send (20,30,50,90).
            if (theState == -1)
            {
                myButtonDownX = x;
                myButtonDownY = y;
            }
            else if (theState == 1)
            {
                Proxyer.Proxy.Select(Math.Min(myButtonDownX, x), Math.Min(myButtonDownY, y),
                                     Math.Max(myButtonDownX, x), Math.Max(myButtonDownY, y));
            }
        }

        /// <summary>
        /// First makes every item visible, which undoes UpdateSegEdgeMenu hiding them all. Then it
        /// hides a set by workpiece type: type 3 hides the five items matched below, and any other
        /// type hides the single item matched in the else branch. Matching is by LanguageManager
        /// text, so items must be added with the same localized strings.
        /// </summary>
        protected void UpdateWorkpieceMenu()
        {
            foreach (var Item in workpieceMenu.MenuItems)
            {
                (Item as MenuItem).Visible = true;
            }
            if (Proxyer.Proxy.GetSelectedWorkpieceType() == 3)
            {
                foreach (MenuItem Item in workpieceMenu.MenuItems)
                {
                    if (Item.Text == LanguageManager.Instance["右键_选取焊接边"] ||
                        Item.Text == LanguageManager.Instance["右键_选取连续焊接边"] ||
                        Item.Text == LanguageManager.Instance["右键_选择面添加焊缝"] ||
                        Item.Text == LanguageManager.Instance["右键_自动生成刀路"] ||
                        Item.Text == LanguageManager.Instance["右键_选择筋板生成焊缝"])
                    {
                        Item.Visible = false;
                    }
                }
            }
            else
            {
                foreach (MenuItem Item in workpieceMenu.MenuItems)
                {
                    if (Item.Text == LanguageManager.Instance["右键_编辑工件凸台"])
                    {
                        Item.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// n is the 1-based seam index from the menu. Outside an obstruction move it sends
        /// ClickSelectSegEdge. The box is then cleared and, unless a move reports isParking as yes,
        /// a left press is replayed at the point saved when the menu opened.
        /// </summary>
        protected void SegEdgeMenuItemClick(object sender, EventArgs e,Int32 n)
        {
            if (!MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
            {
                Proxyer.Proxy.SetCmdParam("ClickSelectSegEdge",n);
            }
            DrawRectangle(false);
            if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand") && 
                Proxyer.Proxy.GetCmdData("isParking").Equals("yes"))
            {
                return;
            }
            MainWindow.GetInstance().MousePress(MouseButton.kButtonLeft, myXSelectSeg, myYSelectSeg);
        }

        protected void SegEdgeMenuItemSelect(object sender, EventArgs e, Int32 n)
        {
            // Highlights seam n while the pointer is over its item; SegEdgeMenuItemLeave clears
            // the highlight when the pointer leaves.
            Proxyer.Proxy.SetCmdParam("HighlightSelectSegEdge",n);
        }

        protected void SegEdgeMenuItemLeave(object sender, EventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("DisposeSelectedSegEdges");
        }


        /// <summary>
        /// Rebuilds the seam items from the count string returned by GetSelectedSegEdgeNums. An
        /// empty or non-numeric answer leaves the menu empty. A count of 3 gives three items, the
        /// kWeldSeam text followed by 1, 2 and 3.
        /// </summary>
        protected void UpdateSegEdgeMenu()
        {
            segedgeMenu.Items.Clear();

            string a = Proxyer.Proxy.GetCmdData("GetSelectedSegEdgeNums");
            int order_num;
            if (a.Length == 0 || a == null || a == "" || !(int.TryParse(a, out order_num)))
            {
                return;
            }

            for (int i = 1; i <= order_num; i++)
            {
                System.Windows.Forms.ToolStripMenuItem add = new System.Windows.Forms.ToolStripMenuItem(LanguageManager.Instance["kWeldSeam"] + string.Format("{0}",i));
                // Copies the loop variable so that each lambda captures its own index. Capturing i
                // directly would give every item the value left after the loop ends.
                int index = i;
                add.Click += (sender, e) => SegEdgeMenuItemClick(sender, e, index);
                add.MouseLeave += new System.EventHandler(SegEdgeMenuItemLeave);
                add.MouseEnter+= (sender, e) => SegEdgeMenuItemSelect(sender, e, index);

                segedgeMenu.Items.Add(add);
            }
            // Hides every workpiece menu item. UpdateWorkpieceMenu makes them visible again on the
            // next workpiece right-click.
            foreach (var Item in workpieceMenu.MenuItems)
            {
                (Item as MenuItem).Visible = false;
            }
        }



        //OnMouseDown鼠标按下事件的回调函数
        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            if (!ClickValid)
                return;

            // 鼠标点下时截屏保存当前视图
            if (this.ViewUpHandler != null)
                ViewUpHandler(sender, e);

            // All four coordinates start at the press point. Only a move changes the max pair, so
            // equal pairs on release mean the pointer did not drag.
            myXmax = e.X;
            myYmax = e.Y;
            myXmin = e.X;
            myYmin = e.Y;

            if (e.Button == MouseButtons.Middle) // 中键, 平移，旋转
            {
                // Shift plus a middle press first fits the whole scene, then starts rotation from
                // the press point either way.
                if (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Shift)
                {
                    FitAll();
                }

                dynamic json = new JObject();
                json.x = e.X;
                json.y = e.Y;
                Proxyer.Proxy.SetCmdParam("startRotate", json.ToString());
                Proxyer.Proxy.MousePress((int)MouseButton.kButtonMiddle, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Right) // 右键
            {
                // The right press goes to the proxy at once; which menu opens is decided on
                // release.
                Proxyer.Proxy.MousePress((int)MouseButton.kButtonRight, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // A left press reaches MainWindow here only during an obstruction move; otherwise
                // the left click is handled on release.
                if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
                {
                    MainWindow.GetInstance().MousePress(MouseButton.kButtonLeft, e.X, e.Y);
                }
            }
        }
        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            if (!ClickValid)
                return;

            if (e.Button == MouseButtons.Right)
            {
                // The selection type is read before the NC-state check. Any non-zero NC state ends
                // handling with no menu and no MainWindow press.
                int type = Proxyer.Proxy.GetSelectType();

                if (Proxyer.Proxy.GetNCState() != 0)
                    return ;

                // While an obstruction is being added, every right release goes to that command
                // and no menu opens.
                if (MainWindow.GetInstance().IsCurCommandAlive("AddObstructionCommand"))
                {
                    MainWindow.GetInstance().MousePress(MouseButton.kButtonRight, e.X, e.Y);
                    return;
                }
                else if (MainWindow.GetInstance().IsCurCommandAlive("AddMultiWeld") ||
                         MainWindow.GetInstance().IsCurCommandAlive("addSeriesWeld") ||
                         MainWindow.GetInstance().IsCurCommandAlive("addWeld"))
                {
                    // 右键菜单自动切换视图时无需提取N+1点
                    if (type != (int)TagType.kTagTool)
                    {
                        // During weld-adding commands, a right release goes to MainWindow unless a
                        // tool-tagged item is selected; that case falls through to the seam menu.
                        MainWindow.GetInstance().MousePress(MouseButton.kButtonRight, e.X, e.Y);
                        return;
                    }
                }


                // With menus turned off, only tool-tagged selections go on to a menu.
                if (!RightMenuVisible && type != (int)TagType.kTagTool)
                    return;

                if (!MainWindow.GetInstance().IsRightClickValid())
                    return;

                switch (type)
                {
                    // 工件被选中
                    case (int)TagType.kTagWorkpiece:
                        UpdateWorkpieceMenu();
                        workpieceMenu.Show(this.Parent, new System.Drawing.Point(e.X, e.Y));
                        break;
                    case (int)TagType.kTagBench:
                    case (int)TagType.kTagExtBench:
                    case (int)TagType.kTagAuxiliaryBench:
                        workbenchMenu.Show(this.Parent, new System.Drawing.Point(e.X, e.Y));
                        break;
                    // 障碍物被选中
                    case (int)TagType.kTagObstruction:
                        obstructionMenu.Show(this.Parent, new System.Drawing.Point(e.X, e.Y));
                        break;
                    case (int)TagType.kTagPedestal:
                        pedestalMenu.Show(this.Parent, new System.Drawing.Point(e.X, e.Y));
                        break;
                    case (int)TagType.kTagTool:
                        // 根据右键菜单选边功能，生成需要右键菜单选择的焊接边菜单项
                        if (myXmin == myXmax && myYmin == myYmax && !MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
                        {
                            myXSelectSeg = e.X;
                            myYSelectSeg = e.Y;
                            Proxyer.Proxy.MousePress((int)MouseButton.kButtonRight, e.X, e.Y);
                        }
                        //更新右键菜单
                        UpdateSegEdgeMenu();
                        segedgeMenu.Show(this.Parent, new System.Drawing.Point(e.X, e.Y));
                        break;
                    default:
                        nothingMenu.Show(this.Parent, new System.Drawing.Point(e.X, e.Y));
                        break;
                }
                // After any menu is shown, a running obstruction move is stopped and the right
                // release is still forwarded to MainWindow.
                if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
                {
                    Proxyer.Proxy.SetCmdParam("StopTransform");
                }
                MainWindow.GetInstance().MousePress(MouseButton.kButtonRight, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Equal press and current points mean no drag, so a single pick is sent unless an
                // obstruction move owns the left button.
                if (myXmin == myXmax && myYmin == myYmax)
                {
                    // 单选
                    if (!MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
                    {
                        Proxyer.Proxy.MousePress((int)MouseButton.kButtonLeft, e.X, e.Y);
                    }
                }
                else
                {
                    // 框选
                    myXmax = e.X;
                    myYmax = e.Y;
                    Proxyer.Proxy.UpdateRealRobot();
                    // The box selection runs only when the NC state is 0, menus are enabled and
                    // the drag was not a Shift pan. Otherwise the box is just cleared.
                    if (Proxyer.Proxy.GetNCState() == 0 && RightMenuVisible &&
                        CurrentPressedKey != CurrentPressedKey.CurPressedKey_Shift)
                    {
                        // RectSelect gets the press and release corners as recorded, in whatever
                        // order the drag produced, and MouseMultSelect follows.
                        Proxyer.Proxy.RectSelect(myXmin, myYmin, myXmax, myYmax);
                        Proxyer.Proxy.MouseMultSelect();
                    }
                }
                // 地标识点高亮显示之前需要清除之前的选框图
                DrawRectangle(false);

                // While an obstruction move reports isParking as yes, the left release stops here
                // and MainWindow gets no press.
                if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand") && 
                    Proxyer.Proxy.GetCmdData("isParking").Equals("yes"))
                {
                    return;
                }
                MainWindow.GetInstance().MousePress(MouseButton.kButtonLeft, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle release ends rotation: it stops any obstruction transform, passes the
                // release to MainWindow, then releases the view shape.
                if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
                {
                    Proxyer.Proxy.SetCmdParam("StopTransform");
                }
                MainWindow.GetInstance().MousePress(MouseButton.kButtonMiddle, e.X, e.Y);
                Proxyer.Proxy.ReleaseViewShape();
            }
        }

        //OnMouseMove鼠标移动事件的回调函数
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (!ClickValid)
                return;

            if (e.Button == MouseButtons.Left)
            {
                // 控制平移
                if (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Shift)
                {
                    // The pan deltas come from the previous point: dx is new minus old and dy is
                    // old minus new, which flips screen y. For example, a move from (100,100) to
                    // (110,95) pans (10,5). The new point is then stored for the next move.
                    Proxyer.Proxy.Pan(e.X - myXmax, myYmax - e.Y);
                    myXmax = e.X;
                    myYmax = e.Y;
                    return;
                }
                // During an obstruction move, a left drag sends the cursor position as moveToPos
                // and draws no box.
                if (MainWindow.GetInstance().IsCurCommandAlive("MoveObstructionCommand"))
                {
                    dynamic json = new JObject();
                    json.x = e.X;
                    json.y = e.Y;
                    Proxyer.Proxy.SetCmdParam("moveToPos", json.ToString());
                    return;
                }
                // A plain left drag grows the selection box from the press point to the cursor.
                myXmax = e.X;
                myYmax = e.Y;
                DrawRectangle(true);
            }
            else if (e.Button == MouseButtons.Middle) //旋转
            {
                Proxyer.Proxy.Rotation(e.X, e.Y);
            }
            else
            {
                // With no button or the right button held, the pointer is tracked through MoveTo.
                // The max pair also changes here, so after a right drag the release sees a moved
                // pointer and skips the seam pick.
                myXmax = e.X;
                myYmax = e.Y;
                Proxyer.Proxy.MoveTo(e.X, e.Y);
            }
        }
        #endregion
        /// <summary>
        /// Returns the last press point as [x, y]. The min pair changes only on a press, so moves
        /// do not affect the result.
        /// </summary>
        public JArray GetMousePressXY()
        {
            return new JArray()
            {
                myXmin,
                myYmin
            };
        }
        #region View Operation
        /// <summary>
        /// OnMouseDown also calls this for a Shift plus middle press.
        /// </summary>
        public void FitAll()
        {
            Proxyer.Proxy.ZoomAllView();
        }

        public void ZoomWindow()
        {
            this.currentMode = CurrentAction3d.CurAction3d_WindowZooming;
        }

        public void DynamicZooming()
        {
            currentMode = CurrentAction3d.CurAction3d_DynamicZooming;
        }

        public void DynamicPanning()
        {
            currentMode = CurrentAction3d.CurAction3d_DynamicPanning;
        }

        public void GlobalPanning()
        {
            currentMode = CurrentAction3d.CurAction3d_GlobalPanning;
        }
        #endregion

        /// <summary>
        /// This needs a subscriber before LoadWorkpiece runs, because it is invoked directly: with
        /// true before the background load and with false after it.
        /// </summary>
        public event ProtectMutiThread m_protect_muti_thread;
        /// <summary>
        /// Shows the progress bar and raises the guard, then runs loadWorkpiece on a thread-pool
        /// thread. After the await returns, it lowers the guard, hides the bar and asks MainWindow
        /// for a remap with false.
        /// </summary>
        private async void LoadWorkpiece(string a_path)
        {
            MainWindow.GetInstance().ShowProgressBar(true);
            m_protect_muti_thread(true);
            await Task.Run(() => {
                Proxyer.Proxy.SetCmdParam("loadWorkpiece", a_path);
            });
            m_protect_muti_thread(false);
            MainWindow.GetInstance().HideProgressBar();

            MainWindow.GetInstance().RunRemapIfNecessary(false);
        }

        public string GetModelName(ModelFormat theFormat)
        {
            var dialog = new OpenFileDialog();
            dialog.InitialDirectory = @"c:\";
            string CSF_OCCTDataPath = Environment.GetEnvironmentVariable("CSF_OCCTDataPath");
            string message = "";

            // Each listed format sets its own start folder under CSF_OCCTDataPath and its own
            // filter. An All files entry is appended to the filter afterwards.
            switch (theFormat)
            {
                case ModelFormat.BREP:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\occ";
                    message = "BREP Files (*.brep *.rle)|*.brep; *.rle";
                    break;
                case ModelFormat.STEP:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\step";
                    message = "STEP Files (*.stp *.step)|*.stp; *.step";
                    break;
                case ModelFormat.IGES:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\iges";
                    message = "IGES Files (*.igs *.iges)|*.igs; *.iges";
                    break;
                case ModelFormat.CONTEXT:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\context";
                    message = "Context Files (*.json *.js)|*.json; *.js";
                    break;
                case ModelFormat.WORKPIECE:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\step";
                    message = "STEP Files (*.stp *.step *.ifc *.IFC *.igs *.cwm *.cwrm)|*.stp; *.step; *.ifc; *.IFC; *.igs; *.iges; *.cwm; *.cwrm";
                    break;
                case ModelFormat.CWPT:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\cwpt";
                    message = "CWPT Files (*.cwpt)|*.cwpt";
                    break;
                case ModelFormat.CS:
                    dialog.InitialDirectory = CSF_OCCTDataPath + "\\cs";
                    message = "cs Files (*.cs)|*.cs";
                    break;
            }

            dialog.Filter = message + "|All files (*.*)|*.*";


            // A config\context folder three levels above the working directory, when it exists,
            // replaces the per-format start folder for every format.
            DirectoryInfo current_path = new DirectoryInfo(Environment.CurrentDirectory);
            DirectoryInfo context_path = new DirectoryInfo($"{current_path}\\..\\..\\..\\config\\context");
            if (context_path.Exists)
            {
                dialog.InitialDirectory = context_path.FullName;
            }

            // Returns the chosen path, or an empty string on cancel, which OpenModel and
            // ImportModel treat as a cancel.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }
            else
            {
                return "";
            }
        }



    }
}
