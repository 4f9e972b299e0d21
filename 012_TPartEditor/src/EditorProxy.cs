/*
 * Instance wrapper around the kernel's EditorApp.GetInstance(). The view calls (init, zoom,
 * rotation, pan, picking, selection and shape release) go to the EditorView from GetView, while
 * the parameter, data, command, log and callback calls go to the application object itself. The
 * proxy holds no fields and caches nothing, so every call looks the instance and view up again and
 * passes arguments and results through unchanged.
 */
using System;
using PartEditorKernel;

namespace TPartEditor
{
    /// <summary>
    /// Bridge to the part-editing kernel: each member hands its call on to the kernel's application
    /// or to its view.
    /// </summary>
    public class EditorProxy
    {
        /// <summary>
        /// Returns the view's own result for the window handle; the proxy adds no check of its own.
        /// </summary>
        public bool Init(IntPtr a_hwnd)
        {
            return GetView().Init(a_hwnd);
        }
        public void UpdateView()
        {
            GetView().UpdateView();
        }
        public void ZoomAllView()
        {
            GetView().ZoomAllView();
        }
        public void Zoom(int a_x1, int a_y1, int a_x2, int a_y2)
        {
            GetView().Zoom(a_x1, a_y1, a_x2, a_y2);
        }
        public void StartRotation(int a_x, int a_y)
        {
            GetView().StartRotation(a_x, a_y);
        }
        public void Rotation(int a_x, int a_y)
        {
            GetView().Rotation(a_x, a_y);
        }
        public void Pan(int a_dx, int a_dy)
        {
            GetView().Pan(a_dx, a_dy);
        }
        public void MoveTo(int a_x, int a_y)
        {
            GetView().MoveTo(a_x, a_y);
        }
        public void ReleaseViewShape()
        {
            GetView().ReleaseViewShape();
        }
        public void MousePress(int a_mode, int a_x, int a_y, bool a_multi)
        {
            GetView().MousePress(a_mode, a_x, a_y, a_multi);
        }
        public void RectSelect(int a_x1, int a_y1, int a_x2, int a_y2, bool a_multi)
        {
            GetView().RectSelect(a_x1, a_y1, a_x2, a_y2, a_multi);
        }
        public void SetAppParam(string a_key, string a_param = "")
        {
            EditorApp.GetInstance().SetAppParam(a_key, a_param);
        }
        public string GetAppData(string a_key)
        {
            return EditorApp.GetInstance().GetAppData(a_key);
        }
        /// <summary>
        /// The proxy does not track commands, so nothing here checks that SetCmdParam follows a
        /// BeginCommand.
        /// </summary>
        public void BeginCommand(string a_cmd_name)
        {
            EditorApp.GetInstance().BeginCommand(a_cmd_name);
        }
        public void SetCmdParam(string a_key, string a_param)
        {
            EditorApp.GetInstance().SetCmdParam(a_key, a_param);
        }
        public void AddRecordLog(string a_log)
        {
            EditorApp.GetInstance().AddRecordLog(a_log);
        }
        public void InitCallBackConnect(ParamCallBack a_call_back)
        {
            EditorApp.GetInstance().SetCallBack(a_call_back);
        }

        /// <summary>
        /// Fetched on each call rather than kept in a field, so a view the application swaps in is
        /// used at once; if it returns null, every view method above throws NullReferenceException.
        /// </summary>
        private static EditorView GetView()
        {
            return EditorApp.GetInstance().GetView();
        }
    }
}
