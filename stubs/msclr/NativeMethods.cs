// Stand-in for the native release function the C++/CLI marshalling support (msclr/interop)
// calls to free memory handed out by the native side. Here native memory is HGlobal memory.
internal static unsafe class NativeMethods
{
    public static void Release(void* a_ptr)
    {
        if (a_ptr != null)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)a_ptr);
        }
    }
}
