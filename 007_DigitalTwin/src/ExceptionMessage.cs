/*
 * Shows a localized warning dialog for backend status codes and can close it again by its title.
 * Message picks a category text from the code's hundreds range and, except in the 300 range,
 * reduces the code to its remainder. It then joins that text with GetDetail's text for the
 * resulting code. MessageClose finds the dialog by the same localized caption that Message uses
 * and destroys it.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Runtime.InteropServices;

namespace DigitalTwin
{
    public class ExceptionMessage
    {
        /// <summary>
        /// Win32 MessageBox: the result, which is the button pressed, is ignored by Message.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int MessageBox(IntPtr handle, string text,string caption, uint type);

        //获取窗口句柄
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr child, string class_name, string window_name);
        //销毁窗口
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool DestroyWindow(IntPtr handle);

        //状态码为400~499时显示：工位配置异常，并根据状态码实际文本，显示提示框
        public static void Message(int code)
        {
            // For codes below 100 no category text is set, and the code goes to GetDetail
            // unchanged.
            String strCode = "";
            // Ranges are tested from the highest down so each code falls into exactly one branch;
            // codes of 500 and above also land in this first branch.
            if (code >= 400)
            {
                strCode = LanguageManager.Instance["提示_工位配置异常"];
                // Example: 402 becomes 2, so the station text is paired with GetDetail(2)'s
                // file-read text.
                code -= 400;
            }
            else if (code >= 300)
            {
                strCode = LanguageManager.Instance["提示_机械臂工具配置异常"];
                // The 300 range keeps the full code, so these tests compare against values like
                // 301. GetDetail later gets that unreduced code and returns null for it, leaving
                // the category text alone.
                if (code == 301)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查激光面配置参数"];
                }
                else if (code == 302)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查寻缝器配置参数"];
                }
                else if (code == 303)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查焊枪配置参数"];
                }
                else if (code == 311)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查低视距激光面配置参数"];
                }else if (code == 312)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查低视距寻缝器配置参数"];
                }else if (code == 321)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查高视距激光面配置参数"];
                }
                else if (code == 322)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查高视距寻缝器配置参数"];
                }
                else if (code == 340)
                {
                    strCode += "\n" + LanguageManager.Instance["提示_请检查大线扫激光面配置参数"];
                }
            }
            else if (code >= 200)
            {
                strCode = LanguageManager.Instance["提示_机械臂配置异常"];
                code -= 200;
            }
            else if (code >= 100)
            {
                strCode = LanguageManager.Instance["提示_基座配置异常"];
                code -= 100;
            }
            //工位配置异常 + code文字对应的错误
            string text = GetDetail(code);
            // If there is detail but no category, the detail is shown alone. If both exist, the
            // detail comes first followed by the category. If there is no detail, the category
            // text stands as it is.
            if (string.IsNullOrEmpty(strCode) && text != null)
            {
                strCode = text;
            }
            else if (!string.IsNullOrEmpty(strCode) && text != null)
            {
                //错误+code文字对应的错误
                strCode = text + ":\n" + strCode;
            }
            // 0x30 is the Win32 warning icon with a single OK button, and IntPtr.Zero gives the
            // box no owner window.
            MessageBox(IntPtr.Zero, strCode, LanguageManager.Instance["提示_提示"], 0x00000030);
        }

        public static void MessageClose()
        {
            // A null class name matches any top-level window whose caption equals the one Message
            // uses.
            IntPtr frm = FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, LanguageManager.Instance["提示_提示"]);
            if (frm != IntPtr.Zero)
            {
                DestroyWindow(frm);
            }
        }

        /// <summary>
        /// Any code other than 1 to 4 returns null, which Message treats as having no detail.
        /// </summary>
        public static string GetDetail(int code)
        {
            switch (code)
            {
                case 1:
                    return LanguageManager.Instance["提示_发生未知错误"];
                case 2:
                    return LanguageManager.Instance["提示_读取文件失败"] + "\n" + LanguageManager.Instance["提示_请检查Context"];
                case 3:
                    return LanguageManager.Instance["提示_读取文件失败"] + "\n" + LanguageManager.Instance["提示_请检查Layout"];
                case 4:
                    return LanguageManager.Instance["提示_读取文件失败"] + "\n" + LanguageManager.Instance["提示_请检查Model"];
                default:
                    break;
            }
            return null;
        }
    }
}
