/*
 * Wraps a native module handle that starts at IntPtr.Zero and is owned by this SafeHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop
{
  internal sealed class LibraryHandle : SafeHandle
  {
    public LibraryHandle()
      : base(IntPtr.Zero, true)
    {
    }

    public override bool IsInvalid
    {
      get
      {
        if (sDL.cJ((object) this, sDL.hla))
          return true;
        return xHY.cJ(IntPtr.Zero, this.handle, xHY.FaL);
      }
    }

    protected override bool ReleaseHandle()
    {
      IntPtr module = this.handle;
      // Cleared before alg.cJ runs, so the field no longer refers to the released module.
      this.handle = IntPtr.Zero;
      if (xHY.cJ(IntPtr.Zero, module, xHY.OHq))
        alg.cJ(module, alg.Klm);
      // Returns true even when the check skips the call.
      return true;
    }
  }
}
