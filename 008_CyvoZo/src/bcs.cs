/*
 * Gathers static helpers used across the application: message output, time stamps, file listing,
 * process control, WinForms control tweaks, zip packing, bitmap resizing and a point-in-polygon
 * test. Messages go to the Windows debug output or to the native BCClrLib side, and appGetMessage
 * reads one back, returning false when the native side reports type -1. The geometry helpers build
 * on one another: isInPolygonContour calls judge, which calls multiply. The nested TEmbeddedExe
 * starts a program, waits through Application.Idle for its main window, then reparents that window
 * into a given control and keeps it sized to the control.
 */
using System;
using System.IO;
using BCClrLib;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel;

namespace CyvoZo
{
    public static class bcs
    {

        #region Output

        /// <summary>
        /// 输出调试类信息  OutputDebugStringA
        /// </summary>
        /// <param name="message"></param>
        [DllImport("kernel32.dll", EntryPoint = "OutputDebugString", CharSet = CharSet.Auto)]
        private static extern void OutputDebugString(string message);
        /// <summary>
        /// Prefixes every message with "BCV---" before handing it to the Windows debug output.
        /// </summary>
        public static void outputDebugString(string msg)
        {
            OutputDebugString("BCV---" + msg);
        }


        /// <summary>
        /// 添加打印信息，当消息打印个数到了10条，或者是有提示信息时，会触发“getMsg.EventGetMessage()”事件
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="type">类型。0为普通消息属于正常的预期的输出，1为说明发生了错误 不同的类型将会显示成不同的颜色 2为 问题已经严重到需要抛出异常（一般指程序运行异常）</param>
        public static void appShowMessage(string msg, int type = 0)
        {
            BCClrLib.bcclr2cs.csUse.APPshowMessage(msg, type);
        }

        /// <summary>
        /// 一次获取所有的打印消息
        /// </summary>
        /// <param name="aMsg"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool appGetMessage(out string aMsg, out int type)
        {
            // Taking the address of a local int needs an unsafe block and a project built with
            // unsafe code enabled.
            unsafe
            {
                aMsg = "";
                type = -1;
                int tmpType = -1;
                string tmpMsg = BCClrLib.bcclr2cs.csUse.APPgetMessage(&tmpType);
                type = tmpType;
                aMsg = tmpMsg;
                // tmpType starts at -1, and a result still at -1 is reported as false, meaning no
                // message was returned.
                return type == -1 ? false : true;
            }
        }

        #endregion


        #region Other

        /// <summary>
        /// 输出当前系统的时间
        /// </summary>
        /// <returns></returns>
        public static string getCurrentTime(int type)
        {
            // Each part calls DateTime.Now again, so text built across a second or day boundary
            // can combine two different readings.
            if (type == 0)
            {
                // "HH" is the 24-hour clock, so 09:05 and 21:05 print differently.
                return "(" + System.DateTime.Now.ToString("yyyy-MM-dd") + " " + System.DateTime.Now.ToString("HH:mm:ss") + ")";
            }
            else if (type == 1)
            {
                // Same fields as type 0, written as yyyy-MM-dd-HH-mm-ss with hyphens in place of
                // spaces and colons.
                return System.DateTime.Now.ToString("yyyy-MM-dd") + "-" + System.DateTime.Now.ToString("HH-mm-ss");
            }
            else if (type == 2)
            {
                // Fourteen digits with no separators, in the order yyyyMMddHHmmss.
                return System.DateTime.Now.ToString("yyyy") + System.DateTime.Now.ToString("MM") + System.DateTime.Now.ToString("dd") + System.DateTime.Now.ToString("HH") + System.DateTime.Now.ToString("mm") + System.DateTime.Now.ToString("ss");
            }
            else if (type == 3)
            {
                // Types 3 to 5 return only the four-digit year, the two-digit month or the
                // two-digit day.
                return System.DateTime.Now.ToString("yyyy");
            }
            else if (type == 4)
            {
                return System.DateTime.Now.ToString("MM");
            }
            else if (type == 5)
            {
                return System.DateTime.Now.ToString("dd");
            }
            // Any type outside 0 to 5 falls back to the time alone, for example "15-07-42".
            return System.DateTime.Now.ToString("HH-mm-ss");
        }

        /// <summary>
        /// 取文件列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> getFileList(string path, string suffix, bool needSubDir = false)
        {
            List<string> lst = new List<string>();
            // A missing path yields an empty list rather than an exception.
            if (Directory.Exists(path))
            {
                string[] tmpPath = Directory.GetFiles(path);
                foreach (string str in tmpPath)
                {
                    // suffix must include the leading dot and match case exactly as
                    // Path.GetExtension returns it: ".bmp" matches "a.bmp", but "bmp" and ".BMP"
                    // do not; an empty suffix keeps every file.
                    if (suffix != "")
                    {
                        string tmpSuffix = Path.GetExtension(str);
                        if (suffix == tmpSuffix)
                        {
                            lst.Add(str);
                        }
                    }
                    else
                    {
                        lst.Add(str);
                    }
                }

                // Subfolders are walked depth-first after the folder's own files, so each folder's
                // files come before those of its subfolders.
                if (needSubDir)
                {
                    string[] tmpAllDir = Directory.GetDirectories(path);
                    foreach (var item in tmpAllDir)
                    {
                        List<string> files = getFileList(item, suffix, needSubDir);
                        lst.AddRange(files);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// 判断某一个进程是否已经在运行
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool IsProcessStarted(string processName)
        {
            // The name is matched as GetProcessesByName expects it, without the ".exe" extension;
            // any running match returns true.
            if (System.Diagnostics.Process.GetProcessesByName(processName).Length == 0)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// 打开某个可执行文件程序
        /// </summary>
        /// <param name="pathName"></param>
        /// <returns></returns>
        public static bool OpenProcess(string pathName)
        {
            // Returns false only for a missing file; a file that exists but cannot start makes
            // Process.Start throw instead.
            if (!File.Exists(pathName))
            {
                return false;
            }

            System.Diagnostics.Process.Start(pathName);
            return true;
        }

        /// <summary>
        /// 关闭某一个进程,如果进程存在，就一直杀死，直到不存在为止
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static void KillProcess(string processName)
        {
            // Takes one snapshot of matching processes, and each one still running is killed and
            // waited on before the next, so the call blocks until all of them have exited; a
            // process started after the snapshot is not touched.
            System.Diagnostics.Process[] daemonList = System.Diagnostics.Process.GetProcessesByName(processName);
            foreach (System.Diagnostics.Process item in daemonList)
            {
                if (!item.HasExited)
                {
                    item.Kill();
                    item.WaitForExit();
                }
            }
        }

        /// <summary>
        /// 检查控件 的值是否超限
        /// </summary>
        /// <param name="aValue">控件真实值</param>
        /// <param name="aControl">要使用的控件</param>
        /// <returns></returns>
        public static decimal CheckControlValue(double aValue, NumericUpDown aControl)
        {
            // Clamps aValue into the control's Minimum to Maximum range: with Minimum 0 and
            // Maximum 100, 150.7 gives 100, -3 gives 0 and 42.5 passes through unchanged.
            decimal result;
            if (aControl.Minimum > (decimal)aValue)
            {
                result = aControl.Minimum;
            }
            else if (aControl.Maximum < (decimal)aValue)
            {
                result = aControl.Maximum;
            }
            else
            {
                result = (decimal)aValue;
            }
            return result;
        }

        /// <summary>
        /// 检查控件是否初始化
        /// </summary>
        /// <param name="aValue"></param>
        /// <param name="aControl"></param>
        /// <returns></returns>
        public static bool CheckControlValue(int aValue, ComboBox aControl)
        {
            // False for an empty list or when aValue exceeds the item count; a value equal to
            // Count still passes, so with three items 3 is accepted and 4 is not, and negative
            // values are not checked.
            if (aControl.Items.Count == 0)
            {
                return false;
            }
            if (aControl.Items.Count < aValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 递归设置 “NumericUpDown” 和 “ComboBox”的鼠标滚动事件无效，这样当鼠标滑动该控件就不会改变数值了
        /// </summary>
        /// <param name="aFatherControl"></param>
        public static void SetMouseWheelDisable(object aFatherControl = null)
        {
            // A non-Control argument, including the default null, ends the call at once.
            Control tmpFatherControl = aFatherControl as Control;
            if (tmpFatherControl == null) { return; }

            foreach (object child in tmpFatherControl.Controls)
            {
                NumericUpDown tmpNumUpDown = child as NumericUpDown;
                if (tmpNumUpDown != null)
                {
                    // Marking the wheel event handled stops the control from changing its value; a
                    // new handler is added on each call, so calling twice attaches it twice.
                    tmpNumUpDown.MouseWheel += delegate (object sender, MouseEventArgs e) { ((HandledMouseEventArgs)e).Handled = true; return; }; ;
                }
                else
                {
                    ComboBox tmpComboBoxControl = child as ComboBox;
                    if (tmpComboBoxControl != null)
                    {
                        tmpComboBoxControl.MouseWheel += delegate (object sender, MouseEventArgs e) { ((HandledMouseEventArgs)e).Handled = true; return; }; ;
                    }
                    else
                    {
                        // Controls of any other type are searched as containers, which covers
                        // nested panels and group boxes; the children of a NumericUpDown or
                        // ComboBox are not visited.
                        SetMouseWheelDisable(child);
                    }
                }
            }
        }


        /// <summary>
        /// 压缩文件和文件夹
        /// </summary>
        /// <param name="destinationZipPath">生成路径</param>
        /// <param name="aFolders">压缩的文件夹</param>
        /// <param name="aFiles">要压缩的文件</param>
        public static void compressFilesAndFolders(string destinationZipPath, string[] aFolderPaths = null, string[] aFilePaths = null)
        {
            // Only a path whose extension is exactly ".zip" in lowercase is written; anything else
            // returns without creating a file or reporting.
            if (Path.GetExtension(destinationZipPath) != ".zip")
            {
                return;
            }
            try
            {
                using (ZipArchive archive = ZipFile.Open(destinationZipPath, ZipArchiveMode.Create))
                {
                    //为了解决相对路径问题 加入一个临时文件夹
                    string tmpPath = "tmpCompress";
                    // The temporary folder is relative to the current working directory, and any
                    // existing one is deleted first so File.Copy does not meet leftover files.
                    if (Directory.Exists(tmpPath))
                    {
                        Directory.Delete(tmpPath, true);
                    }

                    //压缩文件
                    if (aFilePaths != null)
                    {
                        foreach (var srcFilePath in aFilePaths)
                        {
                            if (File.Exists(srcFilePath))
                            {
                                // Loose files are stored flat under their bare names, and the
                                // entry is read from srcFilePath rather than from the copy; two
                                // inputs with the same file name make File.Copy throw.
                                string tmpFileName = Path.GetFileName(srcFilePath);
                                string tmpDesFilePath = tmpPath + Path.DirectorySeparatorChar + tmpFileName;

                                Directory.CreateDirectory(Path.GetDirectoryName(tmpDesFilePath));
                                File.Copy(srcFilePath, tmpDesFilePath);

                                archive.CreateEntryFromFile(srcFilePath, tmpFileName);
                            }
                        }
                    }

                    //压缩文件夹
                    if (aFolderPaths != null)
                    {
                        foreach (var srcFolderPath in aFolderPaths)
                        {
                            if (Directory.Exists(srcFolderPath))
                            {
                                // Path.GetFileName on a folder path gives its last segment, which
                                // becomes the top folder inside the archive; empty subfolders
                                // produce no entries.
                                string tmpFolderName = Path.GetFileName(srcFolderPath);
                                string tmpFolderName2 = tmpFolderName + Path.DirectorySeparatorChar;
                                //先拷贝文件到新的临时目录
                                string[] tmpFolderPath2 = Directory.GetFiles(srcFolderPath, "*", SearchOption.AllDirectories);
                                foreach (var item in tmpFolderPath2)
                                {
                                    if (File.Exists(item))
                                    {
                                        // Strips the source folder and the separator after it: for
                                        // source data\imgs, file data\imgs\a\1.bmp gives a\1.bmp,
                                        // so the entry becomes imgs\a\1.bmp and the copy
                                        // tmpCompress\imgs\a\1.bmp.
                                        string tmpSubFilePath = item.Substring(srcFolderPath.Length + 1);
                                        string tmpFilePath = tmpFolderName2 + tmpSubFilePath;

                                        // Copies are kept under the folder's own name inside the
                                        // temporary root, mirroring the entry name.
                                        string tmpDesFilePath = tmpPath + Path.DirectorySeparatorChar + tmpFilePath;

                                        Directory.CreateDirectory(Path.GetDirectoryName(tmpDesFilePath));
                                        File.Copy(item, tmpDesFilePath);
                                        // Unlike loose files, folder entries are read from the
                                        // temporary copy.
                                        archive.CreateEntryFromFile(tmpDesFilePath, tmpFilePath);
                                    }
                                }
                            }
                        }
                    }


                    //删除临时目录
                    if (Directory.Exists(tmpPath))
                    {
                        Directory.Delete(tmpPath, true);
                    }
                }
            }
            catch (Exception tempE)
            {
                // Any failure is shown as an error message of type 1 and then rethrown unchanged;
                // the temporary folder is then left in place and is removed at the start of the
                // next call.
                appShowMessage(tempE.Message, 1);
                throw;
            }
        }

        /// <summary>
        /// 禁止控件的事件，如禁止按钮的Click事件
        /// </summary>
        /// <param name="aObj"></param>
        /// <param name="aEventType"></param>
        public static void clearEvents(object aObj, string aEventType)
        {
            // Reads the non-public Events property in which WinForms components keep their handler
            // list; an object without it ends the call.
            System.Reflection.PropertyInfo p = aObj.GetType().GetProperty("Events", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (p == null)
            {
                return;
            }

            EventHandlerList el = (EventHandlerList)p.GetValue(aObj, null);

            // The event key is looked up by exact name as a private static field declared on
            // Control itself; a name that Control does not declare ends the call with nothing
            // removed.
            System.Reflection.FieldInfo fieldInfo = typeof(Control).GetField(aEventType, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (fieldInfo == null)
            {
                return;
            }


            // The key comes from a static field, so passing aObj here or null below to GetValue
            // yields the same key object.
            Delegate ts = el[fieldInfo.GetValue(aObj)];

            if (ts != null)
            {
                // Each delegate in the combined handler is removed in turn, which leaves the named
                // event with no handlers while other events keep theirs.
                foreach (Delegate tItem in ts.GetInvocationList())
                {
                    el.RemoveHandler(fieldInfo.GetValue(null), tItem);//逐个方法删除  
                }
            }
        }

        /// <summary>
        /// 改变图像的尺寸
        /// </summary>
        /// <param name="aImg"></param>
        /// <param name="aWidth"></param>
        /// <param name="aHeight"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap resizeBitmap(System.Drawing.Bitmap aImg, int aWidth, int aHeight)
        {
            // Stretches the whole source to exactly aWidth by aHeight, so the aspect ratio is not
            // kept: a 200x100 image resized to 100x100 is squeezed horizontally. The caller owns
            // the new bitmap and must dispose it; aImg is left as is.
            System.Drawing.Bitmap result = new System.Drawing.Bitmap(aWidth, aHeight);
            using (Graphics g = Graphics.FromImage(result))
            {
                //设置高质量插值法
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                //按指定大小绘制原图片
                g.DrawImage(aImg, new Rectangle(0, 0, aWidth, aHeight));
            }

            return result;
        }



        /// <summary>
        /// 计算三点的叉积
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p0"></param>
        /// <returns></returns>
        private static double multiply(PointF p1, PointF p2, PointF p0)
        {
            // Cross product of the vectors p0 to p1 and p0 to p2: positive when p2 lies
            // counter-clockwise from p1 around p0 with Y pointing up, negative for clockwise, zero
            // when collinear. For p0 (0,0), p1 (1,0) and p2 (0,1) it is 1*1 - 0*0 = 1.
            return ((p1.X - p0.X) * (p2.Y - p0.Y) - (p2.X - p0.X) * (p1.Y - p0.Y));
        }

        private static bool judge(PointF p0, PointF p1, PointF p2, PointF p3)
        {
            // Tests whether segment p0-p1 meets segment p2-p3: the first four terms reject pairs
            // whose bounding boxes do not overlap, and the last two require each segment's ends to
            // lie on opposite sides of, or on, the other's line. Because both tests use >=,
            // touching at an end point or overlapping collinearly counts as meeting.
            return ((Math.Max(p0.X, p1.X) >= Math.Min(p2.X, p3.X)) &&
                (Math.Max(p2.X, p3.X) >= Math.Min(p0.X, p1.X)) &&
                (Math.Max(p0.Y, p1.Y) >= Math.Min(p2.Y, p3.Y)) &&
                (Math.Max(p2.Y, p3.Y) >= Math.Min(p0.Y, p1.Y)) &&
                (multiply(p2, p1, p0) * multiply(p1, p3, p0) >= 0) &&
                (multiply(p0, p3, p2) * multiply(p3, p1, p2) >= 0));
        }


        /// <summary>
        /// 判断点 是否在轮廓内
        /// </summary>
        /// <param name="aPoints"></param>
        /// <param name="aSrcP"></param>
        /// <returns></returns>
        public static bool isInPolygonContour(List<PointF> aPoints, PointF aSrcP)
        {
            // An empty contour never contains a point.
            if (aPoints.Count() == 0) { return false; }
            PointF P = new PointF();
            P.X = aSrcP.X;
            P.Y = aSrcP.Y;

            // The contour is treated as closed: index (i + 1) % sum joins the last point back to
            // the first.
            int sum = aPoints.Count();
            float maxX = aPoints.Max(p => p.X);
            // The ray runs right from the point to 10 beyond the largest vertex X, so it reaches
            // past every edge.
            maxX += 10;
            int count = 0;
            for (int i = 0; i < aPoints.Count(); i++)
            {
                PointF P1 = new PointF();
                P1.X = maxX;
                P1.Y = aSrcP.Y;

                // For the square (0,0),(10,0),(10,10),(0,10) and the point (5,5), the ray ends at
                // (20,5); only the edge at x=10 both straddles y=5 and meets the ray, because the
                // edge at x=0 lies left of the point, so count is 1 and the point is inside.
                if (((aPoints[i].Y > P.Y) != (aPoints[(i + 1) % sum].Y > P.Y)) && judge(P, P1, aPoints[i], aPoints[(i + 1) % sum]))
                {
                    count++;
                }
            }
            // Ray casting: an odd number of edge crossings means inside; each edge counts only
            // when its ends lie on opposite sides, so a vertex is not counted twice.
            if (count % 2 == 1)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Hosts another program's main window inside a WinForms control. Use one instance per
        /// embedded program: proApp and ContainerControl hold only the latest launch, and each
        /// LoadEXE call adds another SizeChanged handler to the control it is given.
        /// </summary>
        public class TEmbeddedExe
        {
            //Win32接口
            [DllImport("User32.dll", EntryPoint = "SetParent")]
            private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
            [DllImport("user32.dll", EntryPoint = "ShowWindow")]            //最小化
            private static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
            [DllImport("user32.dll", EntryPoint = "MoveWindow", SetLastError = true)]       //改变窗体大小
            private static extern bool MoveWindow(IntPtr hwnd, int x, int y, int cx, int cy, bool repaint);
            [DllImport("user32.dll", EntryPoint = "GetWindowLong")]     //获取窗体样式 是否有标题栏
            private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
            [DllImport("user32.dll", EntryPoint = "SetWindowLong")]     //改变窗体样式 隐藏上边框和标题栏
            private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);     //重载
            //使用 FindWindow，通过 类名 查找窗口句柄：
            /*
                lpClassName：类名 窗口类名 
                lpWindowName：标题 窗口标题
             */
            [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
            private static extern IntPtr FindWindow(String lpClassName, string lpWindowName);
            [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
            private static extern IntPtr SetWindowLongPtr32(HandleRef hWnd, int nIndex, int dwNewLong);
            [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", CharSet = CharSet.Auto)]
            private static extern IntPtr SetWindowLongPtr64(HandleRef hWnd, int nIndex, int dwNewLong);


            const int WS_THICKFRAME = 0x00040000;//可调边框
            const int WS_BORDER = 0x00800000; //边框
            private const int GWL_STYLE = -16;
            const uint WS_CAPTION = 0x00C00000; //标题栏
            private const uint WS_VISIBLE = 0x10000000;//是否可见
            /// <summary>
            /// The started process, set to null by Application_Idle if it exits before its window
            /// appears.
            /// </summary>
            Process proApp;
            IntPtr WindowHandle = IntPtr.Zero;
            /// <summary>
            /// Control that receives the window; its current size is applied on every SizeChanged.
            /// </summary>
            Control ContainerControl;

            /// <summary>
            /// 加载启动exe文件
            /// </summary>
            /// <param name="control"></param>
            /// <param name="exepath"></param>
            public void LoadEXE(Control control, string exepath)
            {
                // The container is stored before the Idle handler is attached because
                // Application_Idle reads ContainerControl.
                ContainerControl = control;
                //绑定控件大小改变事件
                control.SizeChanged += Control_SizeChanged;
                ProcessStartInfo pInfo = new ProcessStartInfo(exepath);
                pInfo.WindowStyle = ProcessWindowStyle.Minimized;   //设置启动动作,确保不会看到启动时的画面
                pInfo.UseShellExecute = false;
                pInfo.CreateNoWindow = false;
                // Process.Start returns at once, often before the program has created its main
                // window.
                proApp = Process.Start(pInfo);
                //等待拿到程序的句柄后进行窗体嵌入与调整
                Application.Idle += Application_Idle;
                // This first attempt does nothing while MainWindowHandle is still zero; the Idle
                // handler retries until the window exists.
                EmbedProcess(proApp, control);
            }

            /// <summary>
            /// 加载启动exe文件
            /// </summary>
            /// <param name="control"></param>
            /// <param name="exepath"></param>
            public void LoadEXE(Control control, string exepath, string[] args)
            {
                // An empty args array falls back to the first overload, which skips the
                // file-existence check below.
                if (args.Length == 0) { LoadEXE(control, exepath); return; }
                if (!File.Exists(exepath))
                {
                    appShowMessage("找不到路径:" + exepath, 1);
                    return;
                }
                string tmpArgs = "";

                // Arguments are joined with single spaces and no quoting, so one that contains a
                // space reaches the program as several.
                foreach (string item in args)
                {
                    tmpArgs += item + " ";
                }
                tmpArgs = tmpArgs.Trim();

                ContainerControl = control;
                //绑定控件大小改变事件
                control.SizeChanged += Control_SizeChanged;
                //命令行传值
                ProcessStartInfo pInfo = new ProcessStartInfo(exepath, tmpArgs);
                pInfo.WindowStyle = ProcessWindowStyle.Minimized;   //设置启动动作,确保不会看到启动时的画面
                pInfo.UseShellExecute = false;
                pInfo.CreateNoWindow = false;
                proApp = Process.Start(pInfo);
                //等待拿到程序的句柄后进行窗体嵌入与调整
                Application.Idle += Application_Idle;
                EmbedProcess(proApp, control);
            }

            /// <summary>
            /// 加载启动exe文件
            /// </summary>
            /// <param name="form"></param>
            /// <param name="exepath"></param>
            public void LoadEXE(Form form, string exepath)
            {
                ContainerControl = form;
                //绑定控件大小改变事件
                form.SizeChanged += Control_SizeChanged;
                proApp = new Process();
                proApp.StartInfo.UseShellExecute = false;
                proApp.StartInfo.CreateNoWindow = false;
                proApp.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                proApp.StartInfo.FileName = exepath;
                // This overload passes the current process id as the program's only command-line
                // argument and does not check that exepath exists.
                proApp.StartInfo.Arguments = Process.GetCurrentProcess().Id.ToString();
                proApp.Start();
                //等待拿到程序的句柄后进行窗体嵌入与调整
                Application.Idle += Application_Idle;
                EmbedProcess(proApp, form);
            }

            private IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong)
            {
                // IntPtr.Size is 4 in a 32-bit process, where user32 exports only SetWindowLong; a
                // 64-bit process uses SetWindowLongPtr.
                if (IntPtr.Size == 4)
                    return SetWindowLongPtr32(hWnd, nIndex, dwNewLong);
                //64位使用SetWindowLongPtr
                return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);

            }


            //应用程序空闲循环中处理信息
            private void Application_Idle(object sender, EventArgs e)
            {
                if (proApp == null || proApp.HasExited) //程序没有启动成功或启动后异常关闭时卸载空闲循环并返回
                {
                    proApp = null;
                    Application.Idle -= Application_Idle;
                    return;
                }
                if (proApp.MainWindowHandle == IntPtr.Zero) //启动未完成时返回不进行窗体调整
                {
                    return;
                }
                // The handler is removed before embedding, so the window is reparented once and
                // not on every idle pass.
                Application.Idle -= Application_Idle;
                EmbedProcess(proApp, ContainerControl);
            }

            //嵌入窗口
            private void EmbedProcess(Process app, Control control)
            {
                // Returns quietly while the window does not exist yet, which is the usual case on
                // the first call from LoadEXE.
                if (app == null || app.MainWindowHandle == IntPtr.Zero || control == null)
                {
                    return;
                }
                try
                {
                    SetParent(app.MainWindowHandle, control.Handle);
                    // The style is replaced with WS_VISIBLE alone, dropping caption, border and
                    // resize frame, so the hosted window shows as a bare client area.
                    SetWindowLong(new HandleRef(this, app.MainWindowHandle), GWL_STYLE, (int)WS_VISIBLE);
                    ShowWindow(app.MainWindowHandle, 0x0003); ; //3最大化 SW_SHOWMAXIMIZED
                    // After SetParent the coordinates are the container's, so this places the
                    // window at its top-left corner and fills its full width and height.
                    MoveWindow(app.MainWindowHandle, 0, 0, control.Width, control.Height, true);
                }
                catch (Exception E)
                {
                    // Failures are only written to the console; LoadEXE gives its caller no
                    // result.
                    Console.WriteLine(E.Message);
                }
            }

            //调整嵌入窗口大小
            private void Control_SizeChanged(object sender, EventArgs e)
            {
                // Before a launch, or after the process exited early, there is no window to
                // resize.
                if (proApp == null)
                {
                    return;
                }
                if (proApp.MainWindowHandle != IntPtr.Zero && ContainerControl != null)
                {
                    // Once the Idle handler is gone, this handler is what keeps the window fitted
                    // to the whole container.
                    MoveWindow(proApp.MainWindowHandle, 0, 0, ContainerControl.Width, ContainerControl.Height, true);
                }
            }
        }
        #endregion
    }
}
