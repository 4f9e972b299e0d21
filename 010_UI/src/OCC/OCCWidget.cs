using System.IO;
using System.Windows.Forms;

namespace OCC
{
    public delegate void TitleChangedHandler(string title);

    /// <summary>
    /// The modelling view hosted in the main window. The models it shows and edits live in the
    /// kernel behind m_proxy; the window's toolbar calls the kernel through m_proxy directly.
    /// </summary>
    public class OCCWidget : UserControl
    {
        public OCCProxy m_proxy = new OCCProxy();
        public event TitleChangedHandler m_title_changed;

        private ContextMenuStrip m_context_menu = new ContextMenuStrip();

        public OCCWidget()
        {
            m_context_menu.Items.Add("导入模型", null, (sender, e) => ImportModel());
            ContextMenuStrip = m_context_menu;
        }

        /// <summary>
        /// Asks for a model file and hands it to the kernel; the title then names the file.
        /// </summary>
        public void ImportModel()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "模型文件 (*.step;*.stp;*.iges;*.igs;*.brep)|*.step;*.stp;*.iges;*.igs;*.brep";
            if (dialog.ShowDialog() != DialogResult.OK || !m_proxy.importModel(dialog.FileName))
            {
                return;
            }
            m_title_changed?.Invoke("塔脚三维建模 - " + Path.GetFileName(dialog.FileName));
        }

        public void RemoveModels()
        {
            m_proxy.removeModels();
        }

        public void SetContextMenuEnabled(bool enabled)
        {
            ContextMenuStrip = enabled ? m_context_menu : null;
        }

        public void OnKeyDown(System.Windows.Input.Key key)
        {
            m_proxy.onKeyDown(System.Windows.Input.KeyInterop.VirtualKeyFromKey(key));
        }

        public void OnKeyUp()
        {
            m_proxy.onKeyUp();
        }
    }
}
