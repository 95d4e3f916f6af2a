using System;

// Opaque native types of the C++/CLI module, used through pointers by Module1 only.
internal struct AddressBook { }
internal struct SessionContext { }
internal struct MailSession { }
internal struct MyCrypt { }
/// <summary>
/// Types with one IntPtr field wrap a raw native handle. The empty ones carry no data and serve
/// only as pointer targets.
/// </summary>
internal struct PkcsSession { internal IntPtr Obj; }
internal struct KeyObject { }
internal struct SqliteStatement { }
internal struct SqliteConnection { }
internal struct CFile { }
internal struct StackHandle { }
internal struct ObjectHandle { }
internal struct NativeHandle { }
internal struct SignatureWrapperHandle { internal IntPtr H; }
internal struct CallbackHandle { internal IntPtr H; }
internal struct ByteArrayHandle { internal IntPtr H; }
internal struct StringHandle { internal IntPtr H; }
internal struct EventHandleSlot { internal IntPtr H; }
internal struct bk { internal IntPtr H; }
internal struct bc { }
internal enum bg { }
internal struct br { }
internal struct B { }
internal struct F { }
internal struct PkcsResult { internal int Code; }
internal struct q7 { }
internal struct qT { }
internal struct qU { }
internal struct qF { }
/// <summary>
/// The 92 bytes are stored inline so the context can be handed to native code by pointer. The size
/// must match the native layout.
/// </summary>
internal unsafe struct Sha1Context { internal fixed byte Data[92]; }
namespace std { internal struct ac { } }
