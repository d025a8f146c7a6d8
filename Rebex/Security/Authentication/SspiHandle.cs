/*
 * Reserves two pointer-sized slots of native memory as a handle, zeroed at construction because
 * AllocHGlobal leaves memory uninitialized.
 */
using System;
using System.Security;

namespace Rebex.Security.Authentication
{
    internal abstract class SspiHandle : UnmanagedMemory
    {
        public SspiHandle() : base(IntPtr.Size * 2)
        {
            this.Clear();
        }

        public bool IsEmpty
        {
            get
            {
                // True only when both slots are zero.
                return this.ReadIntPtr(0) == IntPtr.Zero && this.ReadIntPtr(IntPtr.Size) == IntPtr.Zero;
            }
        }

        public void Clear()
        {
            this.WriteIntPtr(0, IntPtr.Zero);
            this.WriteIntPtr(IntPtr.Size, IntPtr.Zero);
        }
    }
}
