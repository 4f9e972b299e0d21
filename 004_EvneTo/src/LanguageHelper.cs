/*
 * Translates WinForms screens at run time from the Properties.Resources resource set, using the
 * culture saved in Settings.Default.DefaultLanguage or one passed in. The public loaders set the
 * thread's UI culture first. They then apply '<name>.<property>' resources to the form or control
 * and walk its control tree through the private AppLang overloads. Last, they copy any resource
 * string whose key equals a public field or property name into that member. LoadStringLang
 * translates a single string, and GetControlNameAndText dumps control names and texts as resx
 * entries for building a new language file.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace EvneTo
{
    public static class LanguageHelper
    {
        /// <summary>
        /// 设置语言种类
        /// </summary>
        /// <param name="lang"></param>
        public static void SetDefaultLanguage(string lang)
        {
            // new CultureInfo throws for an unknown culture name, so an invalid lang fails here
            // before the setting is changed. Save persists the choice so later LoadLanguage and
            // LoadStringLang calls read it.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            Properties.Settings.Default.DefaultLanguage = lang;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// 根据窗体加载语言包文件，传入窗体和该窗体类型,适用于Form窗体
        /// </summary>
        public static void LoadLanguage(Form form, Type formtype)
        {
            if (form != null)
            {
                string lang = Properties.Settings.Default.DefaultLanguage;
                // The culture must be set before any lookup, because ResourceManager picks the
                // satellite resources from the current thread's UI culture.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                ComponentResourceManager resources = new ComponentResourceManager(typeof(Properties.Resources));
                // Applies entries keyed by the type name to the form itself, e.g. 'frmMain.Text'
                // for a form whose type is frmMain.
                resources.ApplyResources(form, formtype.Name);
                AppLang(form, resources, formtype);  //遍历最外层的基础控件
                //再处理属性及字段的多语言
                ResourceManager res = new ResourceManager(typeof(Properties.Resources));
                // Only public fields are returned. Each field whose name is also a string key
                // receives that translated string, e.g. a public field named msgSaveFailed gets
                // the value of resource 'msgSaveFailed'.
                FieldInfo[] fa = formtype.GetFields();
                foreach (FieldInfo f in fa)
                {
                    if (res.GetString(f.Name) != null)
                        f.SetValue(form, res.GetString(f.Name));
                }
                // Same lookup for public properties. SetValue is called directly, so a matching
                // property needs a setter that accepts a string.
                PropertyInfo[] pis = formtype.GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    if (res.GetString(pi.Name) != null)
                        pi.SetValue(form, res.GetString(pi.Name));
                }
            }
        }

        /// <summary>
        /// 根据窗体加载语言包文件，传入窗体里的控件和该控件的类型
        /// </summary>
        public static void LoadLanguage_Control(Control control, Type controltype)
        {
            if (control != null)
            {
                string lang = Properties.Settings.Default.DefaultLanguage;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                ComponentResourceManager resources = new ComponentResourceManager(typeof(Properties.Resources));
                // Same sequence as LoadLanguage, applied to a single control such as a user
                // control, with resources keyed by its type name.
                resources.ApplyResources(control, controltype.Name);
                AppLang(control, resources, controltype);  //遍历最外层的基础控件
                //再处理属性及字段的多语言
                ResourceManager res = new ResourceManager(typeof(Properties.Resources));
                FieldInfo[] fa = controltype.GetFields();
                foreach (FieldInfo f in fa)
                {
                    if (res.GetString(f.Name) != null)
                        f.SetValue(control, res.GetString(f.Name));
                }
                PropertyInfo[] pis = controltype.GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    if (res.GetString(pi.Name) != null)
                        pi.SetValue(control, res.GetString(pi.Name));
                }
            }
        }

        /// <summary>
        /// 执行语言替换
        /// </summary>
        private static void AppLang(Control control, ComponentResourceManager resources, Type formtype)
        {
            //菜单
            if (control is MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                MenuStrip mnu = (MenuStrip)control;
                if (mnu.Items.Count > 0)
                {
                    // Only top-level items that are ToolStripMenuItem are processed; separators
                    // and other item types are skipped.
                    foreach (ToolStripItem item in mnu.Items)
                    {
                        AppLang(item as ToolStripMenuItem, resources);  //加载菜单项
                    }
                }
            }
            //工具栏
            if (control is ToolStrip)
            {
                // MenuStrip derives from ToolStrip, so a menu strip also enters this block and its
                // top-level items have resources applied a second time.
                resources.ApplyResources(control, control.Name);
                ToolStrip tools = (ToolStrip)control;
                if (tools.Items.Count > 0)
                {
                    foreach (ToolStripItem item in tools.Items)
                    {
                        // Only the strip's direct items are handled here; dropdown children of
                        // tool strip buttons are not walked.
                        resources.ApplyResources(item, item.Name);
                    }
                }
            }
            //ListView中的项
            if (control is ListView)
            {
                resources.ApplyResources(control, control.Name);
                ListView listview = (ListView)control;
                if (listview.Columns.Count > 0)
                {
                    foreach (ColumnHeader item in listview.Columns)
                    {
                        // Columns are matched by ColumnHeader.Name, e.g. key 'colName.Text' for a
                        // column named colName.
                        resources.ApplyResources(item, item.Name);
                    }
                }
            }
            // A plain ResourceManager serves the direct string lookups below, for combo items and
            // control renames, rather than property application.
            ResourceManager res = new ResourceManager(typeof(Properties.Resources));
            //对下拉列表的语言替换
            if (control is ComboBox)
            {
                ComboBox cbo = (ComboBox)control;
                if (cbo.Items.Count > 0)
                {
                    if (res.GetString(cbo.Name + "[0]") != null)  //只有找到对应的语言键值才执行后面操作，否则，跳过后面操作
                    {
                        // The count is read before Clear, so the list is rebuilt with as many
                        // entries as it had, from keys Name[0], Name[1] and so on. A combo named
                        // cboMode with 3 items is refilled from cboMode[0] to cboMode[2]. Clearing
                        // also drops the current selection.
                        int cbocounts = cbo.Items.Count;
                        cbo.Items.Clear();
                        for (int i = 0; i < cbocounts; i++)
                        {
                            string comboboxitem = res.GetString(cbo.Name + string.Format("[{0}]", i));
                            cbo.Items.Add(res.GetString(cbo.Name + string.Format("[{0}]", i)));
                        }
                    }
                }
            }

            //遍历所有子控件
            foreach (Control childctrl in control.Controls)
            {
                resources.ApplyResources(childctrl, childctrl.Name);  //处理Control的文本属性，比如Text属性等
                                                                      //先处理属性
                                                                      //针对语言包里面有对应的Name值，就用Name id值替换掉原有Name值
                if (res.GetString(childctrl.Name) != null)
                {
                    // The rename comes after this child's own ApplyResources, so its properties
                    // were matched under the old name, but the recursive call below matches menus,
                    // columns and combo keys under the new Name.
                    childctrl.Name = res.GetString(childctrl.Name);
                }
                // Recursion reaches controls nested at any depth inside containers.
                AppLang(childctrl, resources, formtype);  //递归调用，处理子控件里包含的子控件
            }
        }

        /// <summary>
        /// 替换菜单的多语言
        /// </summary>
        private static void AppLang(ToolStripMenuItem item, ComponentResourceManager resources)
        {
            // Null arrives when the caller's 'as' cast meets a separator or another non-menu item.
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                ToolStripMenuItem tmp = item;
                if (tmp.DropDownItems.Count > 0)
                {
                    // Only dropdown entries that are ToolStripMenuItem are processed; separators
                    // and other item types are skipped.
                    foreach (ToolStripItem subitem in tmp.DropDownItems)
                    {
                        AppLang(subitem as ToolStripMenuItem, resources);  //递归调用
                    }
                }
            }
        }

        /// <summary>
        /// 替换窗体的多语言
        /// </summary>
        public static void SetLang(string lang, Form form, Type formtype)
        {
            if (form != null)
            {
                // Unlike SetDefaultLanguage, the culture changes only on this thread and is not
                // saved. Unlike LoadLanguage, only fields are translated here, not properties.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                ComponentResourceManager resources = new ComponentResourceManager(typeof(Properties.Resources));
                resources.ApplyResources(form, formtype.Name);
                AppLang(form, resources, formtype);
                //再处理属性及字段的多语言
                ResourceManager res = new ResourceManager(typeof(Properties.Resources));
                FieldInfo[] fa = formtype.GetFields();
                foreach (FieldInfo f in fa)
                {
                    // Only public fields that can hold a string and have a matching key are assigned.
                    if (res.GetString(f.Name) != null && f.FieldType.IsAssignableFrom(typeof(string)))
                        f.SetValue(form, res.GetString(f.Name));
                }
            }
        }
        /// <summary>
        /// 获取窗体里的控件的名称和所显示的文本，将其拷贝到资源文件里，用来生成新语言的文件
        /// </summary>
        public static void GetControlNameAndText(Control control)
        {
            // Each control yields one resx-style data entry keyed '<Name>.Text', with its name as
            // value and its current Text as comment. A button btnOk showing OK gives value ' btnOk
            // ' and comment ' OK '.
            string controlcode = "<data name=\"" + control.Name + ".Text\" xml:space=\"preserve\">\n  <value> " + control.Name + " </value>\n  <comment> " + control.Text + " </comment>\n  </data>\n";
            // The relative path resolves against the current working directory, and the file is
            // appended to, so repeated runs accumulate duplicate entries. Child controls follow
            // depth-first.
            File.AppendAllText("controlNameAndText.txt", controlcode);  //将控件名和对应的Text复制到文本文件里
            foreach (Control c in control.Controls)
            {
                GetControlNameAndText(c);
            }
        }

        /// <summary>
        /// 语言替换
        /// </summary>
        public static string LoadStringLang(string s)
        {
            string lang = Properties.Settings.Default.DefaultLanguage;
            // Side effect: the calling thread's UI culture is reset to the saved language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            ResourceManager res = new ResourceManager(typeof(Properties.Resources));
            // The string itself is the key. Program passes its Chinese already-running message,
            // which comes back translated if a key with exactly that text exists and unchanged
            // otherwise.
            if (res.GetString(s) != null)
            {
                s = res.GetString(s);
            }
            return s;
        }
    }
}
