/*
 * Hosts the OCC viewer control inside a WPF window and binds the routed commands from Command to
 * handlers here. Five toggle buttons stand for operation modes, the button at index i for mode 1
 * << i. SwitchActionMode unchecks every toggle but the requested one, opens or closes the move and
 * rotate dialogs and passes the mode to the proxy. Open and Import disable the controls, then on a
 * worker thread export the model to a STEP file and send its path in a JSON message over TCP to a
 * local server, posting back to the UI thread to re-enable the controls.
 */
using OCC;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using System.Windows.Input;

namespace UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string thePropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(thePropertyName));
            }
        }

        /// <summary>
        /// Captured on the UI thread in the constructor; SendMessage runs on worker threads and
        /// posts SetButtonEnabled through it.
        /// </summary>
        private SynchronizationContext m_syn_context;

        private OCCWidget m_occ_widget;
        /// <summary>
        /// List order sets each toggle's mode bit: GaugeModelButton 1, BuildModeButton 2,
        /// MoveModelButton 4, RotateModelButton 8, MannualAssemblyButton 16.
        /// </summary>
        private List<ToggleButton> m_button_list = new List<ToggleButton>();

        /// <summary>
        /// Null while the dialog is closed; the Closed handlers reset them so the next request
        /// builds a fresh dialog.
        /// </summary>
        private MoveModelDialog m_move_model_dialog;
        private RotateModelDialog m_rotate_model_dialog;

        public MainWindow()
        {
            InitializeComponent();

            //initilize occ view
            WindowsFormsHost host = new WindowsFormsHost();
            m_occ_widget = new OCCWidget();
            m_occ_widget.Show();
            host.Child = m_occ_widget;
            // The window title follows title changes reported by the widget.
            m_occ_widget.m_title_changed += (string title) =>
            {
                Title = title;
            };
            ViewPanel.Content = host;
            ViewPanel.Focus();

            CommandBinding comand_new = new CommandBinding(Command.New);
            comand_new.Executed += NewCommand_Executed;
            this.CommandBindings.Add(comand_new);

            CommandBinding command_remove_model = new CommandBinding(Command.RemoveModel);
            command_remove_model.Executed += RemoveModels;
            this.CommandBindings.Add(command_remove_model);

            CommandBinding command_switch_action_mode = new CommandBinding(Command.SwitchActionMode);
            command_switch_action_mode.Executed += SwitchActionMode;
            this.CommandBindings.Add(command_switch_action_mode);

            CommandBinding command_open_workpiece = new CommandBinding(Command.OpenWorkpiece);
            command_open_workpiece.Executed += OpenWorkpiece;
            this.CommandBindings.Add(command_open_workpiece);

            CommandBinding command_import = new CommandBinding(Command.ImportWorkpiece);
            command_import.Executed += ImportWorkpiece;
            this.CommandBindings.Add(command_import);

            CommandBinding config_command = new CommandBinding(Command.SetConfig);
            config_command.Executed += SetConfig;
            this.CommandBindings.Add(config_command);

            // Preview events tunnel, so the widget sees each key before any focused WPF control
            // does.
            PreviewKeyDown += this.OnPreviewKeyDown;
            PreviewKeyUp += this.OnPreviewKeyUp;

            m_button_list.Add(GaugeModelButton);
            m_button_list.Add(BuildModeButton);
            m_button_list.Add(MoveModelButton);
            m_button_list.Add(RotateModelButton);
            m_button_list.Add(MannualAssemblyButton);

            m_move_model_dialog = null;
            m_rotate_model_dialog = null;
            m_syn_context = SynchronizationContext.Current;
        }

        private void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // New clears every mode toggle and resets the title before ImportModel runs.
            foreach (var item in m_button_list)
            {
                item.IsChecked = false;
            }
            Title = "塔脚三维建模";
            m_occ_widget.ImportModel();
        }

        private void RemoveModels(object sender, ExecutedRoutedEventArgs e)
        {
            m_occ_widget.RemoveModels();
            // Mode 0 is the same value every toggle-off path sends to the proxy.
            m_occ_widget.m_proxy.switchOperationMode(0);

            foreach (var button in m_button_list)
            {
                button.IsChecked = false;
            }
        }

        private void SwitchActionMode(object target, ExecutedRoutedEventArgs args)
        {
            // The parameter goes through its string form, so "8" and 8 both give 8; a null
            // parameter throws.
            int action_mode = System.Convert.ToInt32(args.Parameter.ToString());
            bool is_checked = false;

            // For example, mode 8 matches index 3, RotateModelButton: the other four are
            // unchecked, and is_checked records whether that toggle is checked when the command
            // runs. A value that matches no bit, such as 3, unchecks all five and leaves
            // is_checked false.
            for (int i = 0; i < m_button_list.Count; ++i)
            {
                if ((1 << i) != action_mode)
                {
                    m_button_list[i].IsChecked = false;
                }
                else
                {
                    is_checked = m_button_list[i].IsChecked == true;
                }
            }

            // The move dialog is shown only for mode 4 with its toggle checked, and an open one is
            // closed in every other case.
            if (action_mode == 4)
            {
                if (MoveModelButton.IsChecked == true)
                {
                    OnMoveModelRequired();
                }
                else if (m_move_model_dialog != null)
                {
                    m_move_model_dialog.Close();
                }
            }
            else
            {
                if (m_move_model_dialog != null)
                {
                    m_move_model_dialog.Close();
                }
            }

            // The rotate dialog follows the same rule for mode 8.
            if (action_mode == 8 && is_checked)
            {
                OnRotateModelRequired();
            }
            else
            {
                if (m_rotate_model_dialog != null)
                {
                    m_rotate_model_dialog.Close();
                }
            }

            // Set after the dialogs close, as their Closed handlers switch the mode to 0. A toggle
            // being unchecked leaves its mode.
            m_occ_widget.m_proxy.switchOperationMode(is_checked ? action_mode : 0);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs args)
        {
            m_occ_widget.OnKeyDown(args.Key);
        }

        private void OnPreviewKeyUp(object sender, KeyEventArgs args)
        {
            m_occ_widget.OnKeyUp();
        }

        /// <summary>
        /// Reuses an open dialog, so only a newly created one is wired to the proxy callbacks and
        /// centered.
        /// </summary>
        private void OnMoveModelRequired()
        {
            if (m_move_model_dialog == null)
            {
                m_move_model_dialog = new MoveModelDialog();
                m_move_model_dialog.Owner = this;
                m_move_model_dialog.m_send_message = OnReadyToMoveModel;
                m_move_model_dialog.m_send_vector_message = OnSendVectorInfo;
                m_move_model_dialog.Closed += OnMoveModelDialogClosed;

                // Centering example: a window with Left 100 and Width 800 and a 300-wide dialog
                // gives Left 350.
                m_move_model_dialog.Left = this.Left + (this.Width - m_move_model_dialog.Width) / 2;
                m_move_model_dialog.Top = this.Top + (this.Height - m_move_model_dialog.Height) / 2;
            }
            m_move_model_dialog.Show();
        }

        /// <summary>
        /// Both dialogs report their manipulation mode through this callback.
        /// </summary>
        private void OnReadyToMoveModel(int mode)
        {
            m_occ_widget.m_proxy.setManipulationMode(mode);
        }

        /// <summary>
        /// Runs however the dialog closes: it unchecks the toggle, resets the proxy to mode 0 and
        /// drops the reference so OnMoveModelRequired creates a new one.
        /// </summary>
        private void OnMoveModelDialogClosed(object sender, EventArgs e)
        {
            MoveModelButton.IsChecked = false;
            m_occ_widget.m_proxy.switchOperationMode(0);
            m_move_model_dialog = null;
        }

        private void OnSendVectorInfo(List<double> data)
        {
            m_occ_widget.m_proxy.setCustomData(data);
        }

        private void OnRotateModelRequired()
        {
            if (m_rotate_model_dialog == null)
            {
                m_rotate_model_dialog = new RotateModelDialog();
                m_rotate_model_dialog.Owner = this;
                m_rotate_model_dialog.m_send_message = OnReadyToMoveModel;
                m_rotate_model_dialog.m_send_vector_message = OnSendVectorInfo;
                m_rotate_model_dialog.Closed += OnRotateModelDialogClosed;

                m_rotate_model_dialog.Left = this.Left + (this.Width - m_rotate_model_dialog.Width) / 2;
                m_rotate_model_dialog.Top = this.Top + (this.Height - m_rotate_model_dialog.Height) / 2;
            }
            m_rotate_model_dialog.Show();
        }

        private void OnRotateModelDialogClosed(object sender, EventArgs e)
        {
            RotateModelButton.IsChecked = false;
            m_occ_widget.m_proxy.switchOperationMode(0);
            m_rotate_model_dialog = null;
        }

        /// <summary>
        /// Always resets the proxy to mode 0 and unchecks the toggles, so re-enabling after a send
        /// starts with no mode active. It touches WPF controls, so worker threads reach it only
        /// through m_syn_context.
        /// </summary>
        private void SetButtonEnabled(bool enabled)
        {
            m_occ_widget.m_proxy.switchOperationMode(0);
            foreach (var button in m_button_list)
            {
                button.IsChecked = false;
                button.IsEnabled = enabled;
            }
            OpenFileButton.IsEnabled = enabled;
            ClearModelButton.IsEnabled = enabled;
            OpenModelButton.IsEnabled = enabled;
            ImportModelButton.IsEnabled = enabled;
            m_occ_widget.SetContextMenuEnabled(enabled);
        }

        private void OpenWorkpiece(object target, ExecutedRoutedEventArgs args)
        {
            // The controls are disabled before the thread starts so no second send can begin, and
            // SendMessage re-enables them on each exit path. Import does the same with command "1"
            // instead of "30".
            SetButtonEnabled(false);
            Thread thread = new Thread(() =>
            {
                SendMessage("30");
            });
            thread.Start();
        }

        private void ImportWorkpiece(object target, ExecutedRoutedEventArgs args)
        {
            SetButtonEnabled(false);
            Thread thread = new Thread(() =>
            {
                SendMessage("1");
            });
            thread.Start();
        }

        private string DumpToFile()
        {
            string path = System.Windows.Forms.Application.StartupPath + "\\ParaModel.step";
            // Deleting first lets File.Exists report only a file written by this export; null
            // means the export wrote nothing.
            File.Delete(path);
            m_occ_widget.m_proxy.exportModels(path, 1);
            if (File.Exists(path))
            {
                return path;
            }
            return null;
        }

        private void SetConfig(object target, ExecutedRoutedEventArgs args)
        {
            // Opens a new non-modal window each time, centered on this one like the dialogs.
            Config config = new Config(m_occ_widget);
            config.Owner = this;
            config.Left = this.Left + (this.Width - config.Width) / 2;
            config.Top = this.Top + (this.Height - config.Height) / 2;
            config.Show();
        }

        //模型数据文件生成后，发送消息给MelriNex
        private void SendMessage(string cmd)
        {
            // Runs on a worker thread; every return posts SetButtonEnabled(true) back to the UI
            // thread.
            string path = DumpToFile();
            if (string.IsNullOrEmpty(path))
            {
                Console.WriteLine("导出模型缓存文件失败");
                m_syn_context.Post((_) =>
                {
                    SetButtonEnabled(true);
                }, null);
                return;
            }
            // JSON treats the backslash as an escape character, so Windows separators become
            // forward slashes before the path is embedded.
            path = path.Replace("\\", "/");

            // cmd goes in unquoted, so it must be numeric text. ClearBuffer is sent as the string
            // "true", and the message ends with a fixed trailer after the closing brace.
            string json = "{\n" +
                "\"cmd\": " + cmd + ",\n" +
                "\"path\": " + "\"" + path + "\"" + ",\n" +
                "\"ClearBuffer\":" + "\"true\"" + "\n}#dgttwin";

            TcpClient client = new TcpClient();

            try
            {
                // Connects over loopback only, to the port taken from the command line or the
                // default of 2560.
                client.Connect("127.0.0.1", App.ServerPort);
                Console.WriteLine("当前服务器端口号：" + App.ServerPort);
            }
            catch (SocketException e)
            {
                Console.WriteLine("连接到 MelriNex 失败: " + e.Message);
                // A failed connection removes the exported file before the controls are
                // re-enabled.
                File.Delete(path);
                m_syn_context.Post((_) =>
                {
                    SetButtonEnabled(true);
                }, null);
                return;
            }

            byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
            NetworkStream stream = client.GetStream();
            // The whole message goes out in one write, and the connection closes without reading a
            // reply.
            stream.Write(data, 0, data.Length);
            stream.Close();
            client.Close();
            // The controls stay disabled for one more second after sending.
            System.Threading.Thread.Sleep(1000);

            m_syn_context.Post((_) =>
            {
                SetButtonEnabled(true);
            }, null);
        }
    }
}
