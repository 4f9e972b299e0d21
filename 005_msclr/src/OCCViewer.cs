/// <summary>
/// Eight-byte opaque layout for the native viewer; managed code handles it only through pointers.
/// </summary>
[ System.Runtime.CompilerServices.NativeCppClassAttribute ( ) ]
[ System.Runtime.InteropServices.StructLayout ( System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
internal
struct
OCCViewer
{
  private
  long
  m_data ;
};
