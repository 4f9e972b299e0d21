/*
 * Forwards application-level command, transaction and undo/redo requests from managed callers to
 * the native module. The class holds no state of its own. Every method fetches the native
 * application handle afresh through NativeModule.GetApplication, passes it with any arguments to
 * the matching Application_ function, and returns that function's result unchanged. Undo and Redo
 * pair with CanUndo and CanRedo, and BeginTransaction pairs with EndTransation.
 */
using System;


public
class
AppProxy
{
  /// <summary>
  /// The U1 attribute marshals this bool as a single byte rather than the default four-byte form;
  /// the bool parameters below are marshaled the same way.
  /// </summary>
  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  EndCurCmd
  (
    [ System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
    bool commit
  )
  {
    // The handle is looked up on each call rather than cached in a field.
    bool result = NativeModule.Application_EndCurCmd ( NativeModule.GetApplication ( ), commit ) ;
    // KeepAlive keeps this instance reachable until the native call has returned.
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  HasActiveCmd
  (
  )
  {
    bool result = NativeModule.Application_HasActiveCmd ( NativeModule.GetApplication ( ) ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  public
  unsafe
  void
  EndTransation
  (
    [ System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
    bool commit
  )
  {
    NativeModule.Application_EndTransation ( NativeModule.GetApplication ( ), commit ) ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  Undo
  (
  )
  {
    bool result = NativeModule.Application_Undo ( NativeModule.GetApplication ( ) ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  Redo
  (
  )
  {
    bool result = NativeModule.Application_Redo ( NativeModule.GetApplication ( ) ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  CanUndo
  (
  )
  {
    bool result = NativeModule.Application_CanUndo ( NativeModule.GetApplication ( ) ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  [ return : System.Runtime.InteropServices.MarshalAsAttribute ( System.Runtime.InteropServices.UnmanagedType.U1 ) ]
  public
  unsafe
  bool
  CanRedo
  (
  )
  {
    bool result = NativeModule.Application_CanRedo ( NativeModule.GetApplication ( ) ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  public
  unsafe
  void
  ClearUndoRedoList
  (
  )
  {
    NativeModule.Application_ClearUndoRedoList ( NativeModule.GetApplication ( ) ) ;
  }

  public
  unsafe
  void
  BeginTransaction
  (
    string name
  )
  {
    NativeModule.Application_BeginTransaction ( NativeModule.GetApplication ( ), name ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  ExecuteCmd
  (
    string cmd
  )
  {
    // This single-argument overload forwards null as the parameter string, so it behaves like
    // ExecuteCmd(cmd, null).
    NativeModule.Application_ExecuteCmd ( NativeModule.GetApplication ( ), cmd, null ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  void
  ExecuteCmd
  (
    string cmd,
    string param
  )
  {
    NativeModule.Application_ExecuteCmd ( NativeModule.GetApplication ( ), cmd, param ) ;
    System.GC.KeepAlive ( this ) ;
  }

  public
  unsafe
  string
  ExecuteGetCmd
  (
    string cmd,
    string param
  )
  {
    // Unlike ExecuteCmd, this returns the string the native side produces for the command and
    // parameter.
    string result = NativeModule.Application_ExecuteGetCmd ( NativeModule.GetApplication ( ), cmd, param ) ;
    System.GC.KeepAlive ( this ) ;
    return result ;
  }

  public
  unsafe
  void
  SetCmdParams
  (
    string param
  )
  {
    // Passes param alone, with no command name, to the native application.
    NativeModule.Application_SetCmdParams ( NativeModule.GetApplication ( ), param ) ;
    System.GC.KeepAlive ( this ) ;
  }
};
