// Stand-in for the twin kernel's global document (C++ singleton Document::GetGLobleDoc),
// which keeps the version of the loaded model data.
internal unsafe struct Document
{
    private int m_unused;
    private static Document* s_instance;
    private static readonly object s_lock = new object();
    private static int s_major;
    private static int s_minor;

    public static Document* GetGLobleDoc()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (Document*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(Document));
                *s_instance = default(Document);
            }
            return s_instance;
        }
    }

    public void UpdateVersion(int a_major, int a_minor)
    {
        lock (s_lock)
        {
            s_major = a_major;
            s_minor = a_minor;
        }
    }
}
