/*
 * Opaque 24-byte layout for a native std::logic_error object; its single field is private.
 */
namespace std {
  [ System.Runtime.CompilerServices.NativeCppClassAttribute ( ) ]
  [ System.Runtime.InteropServices.StructLayout ( System.Runtime.InteropServices.LayoutKind.Sequential, Size=24)]
  internal
  struct
  logic_error
  {
    private
    long
    m_data ;
  };
};
