/*
 * Holds one EditorProxy shared by the whole editor, created on the first read of Proxy.
 */
namespace TPartEditor
{
    class TEditorProxyer
    {
        public static EditorProxy m_proxy = null;

        public static EditorProxy Proxy
        {
            get
            {
                if (m_proxy == null)
                {
                    m_proxy = new EditorProxy();
                }

                return m_proxy;
            }
        }
    }
}
