/*
 * Holds a head and tail index 128 bytes apart inside 384 bytes, so each sits on its own cache
 * line.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace System.Collections.Concurrent {
 [StructLayout(LayoutKind.Explicit, Size = 384)]
 [DebuggerDisplay("Head = {Head}, Tail = {Tail}")]
 internal struct PaddedHeadAndTail {
  [FieldOffset(128)]
  public int Head;

  [FieldOffset(256)]
  public int Tail;
 }
}
