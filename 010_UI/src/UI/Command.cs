/*
 * Declares the application's routed UI commands as static properties, each created once in the
 * static constructor so XAML and code share the same instances. Only New carries an input gesture,
 * Ctrl+N; the rest fire only when a control or code invokes them, and the window's CommandBindings
 * decide what they do.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace UI
{
    /// <summary>
    /// 命令
    /// </summary>
    public class Command
    {
        static Command()
        {
            InputGestureCollection input = new InputGestureCollection();
            input.Add(new KeyGesture(Key.N, ModifierKeys.Control, "Ctrl + N"));

            // Every command uses the same string for its text and its name, with Command as the
            // owner type.
            New = new RoutedUICommand("New", "New", typeof(Command), input);
            RemoveModel = new RoutedUICommand("RemoveModel", "RemoveModel", typeof(Command));
            // MainWindow's handler reads this command's parameter as a mode number such as 4 or 8.
            SwitchActionMode = new RoutedUICommand("SwitchActionMode", "SwitchActionMode", typeof(Command));
            ReadyToMoveModel = new RoutedUICommand("ReadyToMoveModel", "ReadyToMoveModel", typeof(Command));
            CancelToMoveModel = new RoutedUICommand("CancelToMoveModel", "CancelToMoveModel", typeof(Command));
            OpenWorkpiece = new RoutedUICommand("OpenWorkpiece", "OpenWorkpiece", typeof(Command));
            ImportWorkpiece = new RoutedUICommand("ImportWorkpiece", "ImportWorkpiece", typeof(Command));
            SetConfig = new RoutedUICommand("SetConfig", "SetConfig", typeof(Command));
        }

        /// <summary>
        /// 新建
        /// </summary>
        public static RoutedUICommand New
        {
            // The private setters mean these values are assigned only in the static constructor.
            get; private set;
        }

        /// <summary>
        /// 清空所有模型
        /// </summary>
        public static RoutedUICommand RemoveModel
        {
            get; private set;
        }

        /// <summary>
        /// 切换模式
        /// </summary>
        public static RoutedUICommand SwitchActionMode
        {
            get; private set;
        }

        public static RoutedUICommand ReadyToMoveModel
        {
            get; private set;
        }

        public static RoutedUICommand CancelToMoveModel
        {
            get; private set;
        }


        public static RoutedUICommand OpenWorkpiece
        {
            get; private set;
        }
        
        public static RoutedUICommand ImportWorkpiece
        {
            get; private set;
        }

        public static RoutedUICommand SetConfig
        {
            get; private set;
        }
    }
}
