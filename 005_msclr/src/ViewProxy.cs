/*
 * Owns one native viewer object and forwards view, mouse, selection and display requests to it.
 * The constructor allocates eight bytes, matching the OCCViewer layout, and constructs the viewer
 * there. Every other public method passes the stored m_viewer pointer straight to the matching
 * NativeModule.OCCViewer_ function. InitViewer hands the viewer a native window pointer. Dispose()
 * runs the native destructor and frees the memory through ReleaseViewer, after which the pointer
 * is null.
 */
using System;

public
class
ViewProxy
:
IDisposable
{
  public
  unsafe
  ViewProxy
  (
  )
  {
    // 8UL matches Size=8 on OCCViewer, and OperatorDelete below is given the same size, so these
    // values must change together.
    OCCViewer* memory = ( OCCViewer* ) NativeModule.OperatorNew ( 8UL ) ;
    OCCViewer* viewer ;
    bool constructed = false ;
    try
    {
      // A null allocation leaves viewer null without calling the constructor, and constructed
      // still becomes true, so nothing is freed.
      viewer = memory != null ? NativeModule.OCCViewer_Constructor ( memory ) : null ;
      constructed = true ;
    }
    finally
    {
      // This is reached only when OCCViewer_Constructor throws; the raw memory is freed before the
      // exception propagates, so m_viewer is never assigned.
      if ( !constructed )
      {
        NativeModule.OperatorDelete ( memory, 8UL ) ;
      }
    }
    // The field is assigned only after construction succeeded, so m_viewer is either null or a
    // fully constructed viewer.
    m_viewer = viewer ;
  }

  private
  unsafe
  void
  ReleaseViewer
  (
  )
  {
    // The destructor runs first, then the eight-byte release that mirrors the constructor's
    // allocation; clearing m_viewer afterwards makes a second call a no-op.
    OCCViewer* viewer = m_viewer ;
    if ( viewer != null )
    {
      NativeModule.OCCViewer_Destructor ( viewer ) ;
      NativeModule.OperatorDelete ( viewer, 8UL ) ;
      m_viewer = null ;
    }
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  InitViewer
  (
    IntPtr a_wnd
  )
  {
    OCCViewer* viewer = m_viewer ;
    // The IntPtr is unwrapped to a raw pointer and passed unchanged, and the returned bool is the
    // native result.
    void* window = a_wnd.ToPointer ( ) ;
    bool result = NativeModule.OCCViewer_InitViewer ( viewer, window ) ;
    // As in every forwarding method, KeepAlive holds this instance reachable until the native call
    // returns, because only the pointer value is passed on, not the object.
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  public
  unsafe
  void
  RedrawView
  (
  )
  {
    // Each forwarding method uses m_viewer as it stands; after Dispose the field is null, so the
    // proxy must not be used once disposed.
    NativeModule.OCCViewer_RedrawView ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  UpdateView
  (
  )
  {
    NativeModule.OCCViewer_UpdateView ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  ZoomAllView
  (
  )
  {
    NativeModule.OCCViewer_ZoomAllView ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  Zoom
  (
    int a_x1,
    int a_y1,
    int a_x2,
    int a_y2
  )
  {
    // The arguments are two corner points in the order x1, y1, x2, y2; Select uses the same order.
    NativeModule.OCCViewer_Zoom ( m_viewer, a_x1, a_y1, a_x2, a_y2 ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  Pan
  (
    int a_x,
    int a_y
  )
  {
    NativeModule.OCCViewer_Pan ( m_viewer, a_x, a_y ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  StartRotation
  (
    int a_x,
    int a_y
  )
  {
    NativeModule.OCCViewer_StartRotation ( m_viewer, a_x, a_y ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  Rotation
  (
    int a_x,
    int a_y
  )
  {
    NativeModule.OCCViewer_Rotation ( m_viewer, a_x, a_y ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  MoveTo
  (
    int a_x,
    int a_y
  )
  {
    NativeModule.OCCViewer_MoveTo ( m_viewer, a_x, a_y ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  Select
  (
    int a_x1,
    int a_y1,
    int a_x2,
    int a_y2
  )
  {
    NativeModule.OCCViewer_Select ( m_viewer, a_x1, a_y1, a_x2, a_y2 ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  MouseDown
  (
    int a_x,
    int a_y
  )
  {
    NativeModule.OCCViewer_MouseDown ( m_viewer, a_x, a_y ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  MouseUp
  (
    int a_x,
    int a_y
  )
  {
    NativeModule.OCCViewer_MouseUp ( m_viewer, a_x, a_y ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  Init
  (
  )
  {
    NativeModule.OCCViewer_Init ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  DisplayShapes
  (
  )
  {
    NativeModule.OCCViewer_DisplayShapes ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  DisplayPoints
  (
  )
  {
    NativeModule.OCCViewer_DisplayPoints ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  StartMeasure
  (
    [ System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
    bool 
    enable
  )
  {
    NativeModule.OCCViewer_StartMeasure ( m_viewer, enable ) ;
    System.GC.KeepAlive ( this ) ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool 
  IsSelected
  (
  )
  {
    bool result = NativeModule.OCCViewer_IsSelected ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  public
  unsafe
  void
  ChangeSelectionMode
  (
    int mode
  )
  {
    NativeModule.OCCViewer_ChangeSelectionMode ( m_viewer, mode ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  RemoveShapes
  (
    [ System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
    bool 
    is_true_delete
  )
  {
    NativeModule.OCCViewer_RemoveShapes ( m_viewer, is_true_delete ) ;
    System.GC.KeepAlive ( this ) ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  DeleteSelected
  (
  )
  {
    bool result = NativeModule.OCCViewer_DeleteSelected ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  IsSeveralPointsSelected
  (
  )
  {
    bool result = NativeModule.OCCViewer_IsSeveralPointsSelected ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  public
  unsafe
  void
  UndisplayBox
  (
  )
  {
    NativeModule.OCCViewer_UndisplayBox ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  UndisplayAll
  (
  )
  {
    NativeModule.OCCViewer_UndisplayAll ( m_viewer ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  SetDisplayMode
  (
    int mode
  )
  {
    NativeModule.OCCViewer_SetDisplayMode ( m_viewer, mode ) ;
    System.GC.KeepAlive ( this ) ;
  }

  /// <summary>
  /// With disposing false nothing is released, because ReleaseViewer is the only code that frees
  /// the native memory and it runs only when disposing is true.
  /// </summary>
  protected 
  virtual
  void 
  Dispose (
    [ System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
    bool disposing
  )
  {
    //if disposing clean up both unmanaged
    //and managed objects
    if ( disposing == true )
    {
      // unmanaged release called
      ReleaseViewer ( ) ;
    }
  }


  public
  void 
  Dispose () 
  {
    // This releases the viewer, then SuppressFinalize removes this object from finalization.
    Dispose ( true ) ;  	
    System.GC.SuppressFinalize ( this ) ;
    System.GC.KeepAlive ( this ) ;
  }

  /// <summary>
  /// The field is null until the constructor succeeds and null again after ReleaseViewer, which is
  /// the only code that frees it.
  /// </summary>
  unsafe 
  private
  OCCViewer* 
  m_viewer = (OCCViewer*) 0 ;
};
