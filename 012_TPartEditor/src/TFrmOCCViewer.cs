/*
 * Hosts the 3D view as a borderless child form that fills its container and turns mouse and
 * keyboard input into EditorProxy view calls. Construction initialises the proxy with the form's
 * handle and, if that succeeds, starts a 50 ms timer that refreshes the scene. The main window
 * supplies Shift and Ctrl state through OnKeyDown and OnKeyUp. That state chooses the mode: the
 * middle button rotates or, with Shift, fits all; a left drag draws a selection rectangle or, with
 * Shift, pans; a left click picks a shape; releasing the right button shows a context menu.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Forms;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace TPartEditor
{
    public class TFrmOCCViewer : Form
    {
        private ContextMenu workpieceMenu;
        /// <summary>
        /// The four fields describe a drag: min holds the press point, max the latest or release
        /// point. Either pair may be the larger, so DrawRectangle normalises them.
        /// </summary>
        private int myXmin;
        private int myYmin;
        private int myXmax;
        private int myYmax;
        private Timer timer;

        public TFrmOCCViewer()
        {
            InitializeComponent();

            WindowState = FormWindowState.Maximized;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            // With TopLevel false, the form can be embedded as a child control in the WPF host.
            TopLevel = false;

            CurrentPressedKey = CurrentPressedKey.CurPressedKey_Nothing;
            IsRectVisible = false;   //判断是否在进行矩阵选取
            InitMouseMenu();
            InitView();

            // Menu items appear in the order added, in the empty menu that InitMouseMenu created.
            InitWorkpieceMouseMenu("反选", (object sender, EventArgs e) =>
            {
                TEditorProxyer.Proxy.SetAppParam("invertSelection");
            });
            InitWorkpieceMouseMenu("删除已选 (Delete)", (object sender, EventArgs e) =>
            {
                TEditorProxyer.Proxy.SetAppParam("DeleteSelected");
            });
            InitWorkpieceMouseMenu("撤销 (Ctrl+Z)", (object sender, EventArgs e) =>
            {
                TEditorProxyer.Proxy.SetAppParam("Undo");
            });
            InitWorkpieceMouseMenu("重做 (Ctrl+Y)", (object sender, EventArgs e) =>
            {
                TEditorProxyer.Proxy.SetAppParam("Redo");
            });
        }

        public void InitView()
        {
            // If the proxy fails to initialise with this handle, the refresh timer is never
            // started.
            if (!TEditorProxyer.Proxy.Init(Handle))
            {
                return;
            }

            StartTimer();

        }

        ~TFrmOCCViewer()
        {
            StopTimer();
        }

        private void StartTimer()
        {
            // A 50 ms interval gives about 20 scene refreshes per second on the UI thread.
            timer = new Timer { Interval = 50 };
            timer.Tick += Instance_timer__Tick;
            timer.Enabled = true;
            timer.Start();
        }

        private void StopTimer()
        {
            if (timer != null && timer.Enabled)
                timer.Stop();
        }

        private void Instance_timer__Tick(object sender, EventArgs e)
        {
            UpdateScene();
        }

        private void OnRendering(object sender, EventArgs e)
        {
            UpdateScene();
        }

        private CurrentPressedKey CurrentPressedKey
        {
            get;
            set;
        }

        #region 界面显示输出
        private bool IsRectVisible { get; set; }
        public  bool RightMenuVisible { get; set; }  //判断是在矩阵选取还是点选

        /// 刷新场景
        public void UpdateScene()
        {
            TEditorProxyer.Proxy.UpdateView();
        }

        /// 绘制矩形
        private void DrawRectangle(bool draw)
        {
            var g = Graphics.FromHwnd(Handle);
            Pen pen = null;

            // Toggles: a visible rectangle or a false argument selects the transparent pen and
            // clears the flag; otherwise white is used and the flag is set. e.g. two calls with
            // true give white, then transparent.
            if (IsRectVisible || !draw)
            {
                pen = new Pen(Color.Transparent);
                IsRectVisible = false;
            }
            else if (draw)
            {
                pen = new Pen(Color.White);
                IsRectVisible = true;
            }

            if (pen == null)
            {
                return;
            }

            // e.g. press at (50,40) and drag to (20,60): the rectangle is drawn at (20,40) with
            // size 30×20.
            var min_x = Math.Min(myXmin, myXmax);
            var min_y = Math.Min(myYmin, myYmax);
            g.DrawRectangle(pen, min_x, min_y, Math.Abs(myXmax - myXmin), Math.Abs(myYmax - myYmin));
        }
        #endregion

        private void InitializeComponent()
        {
            SuspendLayout();
            ClientSize = new Size(284, 261);
            ControlBox = false;
            Name = "TFrmOCCViewer";
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            MouseWheel += OnMouseWheel;
            ResumeLayout(false);

        }


        #region menu
        public void InitMouseMenu()
        {
            workpieceMenu = new ContextMenu();
            RightMenuVisible = true;
        }

        public void InitWorkpieceMouseMenu(string name, EventHandler eventRightMouse)
        {
            // An empty name adds a separator line.
            if (name.Length == 0)   //增加分割线
            {
                workpieceMenu.MenuItems.Add("-");
            }
            else
            {
                var menuItem = new MenuItem { Text = name };
                menuItem.Click += eventRightMouse;
                workpieceMenu.MenuItems.Add(menuItem);
            }
        }
        #endregion


        #region 鼠标操作、滚轮操作
        public void OnMouseWheel(object sender, MouseEventArgs e)
        {
            var newX = e.X;
            var newY = e.Y;


            // Zoom gets the cursor and a point 16 px off diagonally, down-right for a forward
            // wheel turn and up-left otherwise. e.g. a forward turn at (100,100) calls
            // Zoom(100,100,116,116).
            const int delta = 16;
            if (e.Delta > 0)
            {
                newX += delta;
                newY += delta;
            }
            else
            {
                newX -= delta;
                newY -= delta;
            }
            TEditorProxyer.Proxy.Zoom(e.X, e.Y, newX, newY);
        }

        public void OnKeyDown(Key theKey)
        {
            // Only the last modifier pressed is remembered; pressing Ctrl while Shift is held
            // switches the state to Ctrl.
            if (theKey == Key.LeftShift || theKey == Key.RightShift)
            {
                CurrentPressedKey = CurrentPressedKey.CurPressedKey_Shift;
            }
            else if (theKey == Key.LeftCtrl || theKey == Key.RightCtrl)
            {
                CurrentPressedKey = CurrentPressedKey.CurPressedKey_Ctrl;
            }

            // Undo and redo need Ctrl recorded by an earlier key-down, so Ctrl must be pressed
            // before Z or Y.
            if (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Ctrl && theKey == Key.Z)
            {
                TEditorProxyer.Proxy.SetAppParam("Undo");
            }
            if (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Ctrl && theKey == Key.Y)
            {
                TEditorProxyer.Proxy.SetAppParam("Redo");
            }
        }

        public void OnKeyUp(Key a_the_key)
        {
            // Releasing any Shift or Ctrl key clears the state, even if the other modifier is
            // still held.
            if (a_the_key == Key.LeftShift || a_the_key == Key.RightShift ||
                a_the_key == Key.LeftCtrl || a_the_key == Key.RightCtrl)
            {
                CurrentPressedKey = CurrentPressedKey.CurPressedKey_Nothing;
            }
        }

        // Event
        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            // Both corners reset to the press point, so a press without movement gives a drag of
            // zero size.
            myXmax = e.X;
            myYmax = e.Y;
            myXmin = e.X;
            myYmin = e.Y;

            if (e.Button == MouseButtons.Middle && CurrentPressedKey == CurrentPressedKey.CurPressedKey_Shift)
            {
                FitAll();
                return;
            }

            if (e.Button == MouseButtons.Middle)
            {
                TEditorProxyer.Proxy.StartRotation(e.X, e.Y);
            }
        }

        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)   //右键
            {
                workpieceMenu.Show(Parent, new Point(e.X, e.Y));
            }
            else if (e.Button == MouseButtons.Left && CurrentPressedKey != CurrentPressedKey.CurPressedKey_Shift)
            {
                // Moves under 2 px on both axes count as a click; e.g. press at (10,10) and
                // release at (11,11) picks at the cursor and passes whether Ctrl is held.
                if (Math.Abs(myXmin - myXmax) < 2 && Math.Abs(myYmin - myYmax) < 2)
                {
                    const int ShapeSelectModeState = 0;
                    TEditorProxyer.Proxy.MousePress(ShapeSelectModeState, e.X, e.Y, (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Ctrl));
                }
                else     //开始框选
                {
                    myXmax = e.X;
                    myYmax = e.Y;

                    // The scene is redrawn and the rectangle flag cleared before the rectangle
                    // selection is sent.
                    UpdateScene();
                    DrawRectangle(false);

                    if (RightMenuVisible)    //用户鼠标绘制的是矩形，则开始矩形选择
                    {
                        TEditorProxyer.Proxy.RectSelect(myXmin, myYmin, myXmax, myYmax, (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Ctrl));
                    }
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                TEditorProxyer.Proxy.ReleaseViewShape();
            }
        }

        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)//左键
            {
                if (CurrentPressedKey == CurrentPressedKey.CurPressedKey_Shift)
                {
                    // Pans by the change since the last move, with y negated because screen y
                    // grows downwards. e.g. moving from (100,100) to (110,95) pans by (10,5).
                    TEditorProxyer.Proxy.Pan((e.X - myXmax), (myYmax - e.Y));

                    myXmax = e.X;
                    myYmax = e.Y;
                }
                else
                {
                    DrawRectangle(false);

                    myXmax = e.X;
                    myYmax = e.Y;

                    DrawRectangle(true);
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                TEditorProxyer.Proxy.Rotation(e.X, e.Y);
            }
            else
            {
                // With no button held, the corners follow the cursor and MoveTo reports the hover
                // position.
                myXmax = e.X;
                myYmax = e.Y;
                TEditorProxyer.Proxy.MoveTo(e.X, e.Y);
            }
        }
        #endregion

        public void FitAll()
        {
            TEditorProxyer.Proxy.ZoomAllView();
        }

    }

}
