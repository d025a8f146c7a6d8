using System;
using System.Security;

namespace Rebex.Security.Authentication
{
    internal class SecurityContextHandle : SspiHandle
    {
        [SecuritySafeCritical]
        protected override void Dispose(bool disposing)
        {
            // Releases only when the memory is still allocated and the handle was filled. Clear
            // afterwards keeps a repeated Dispose from releasing twice.
            if (this.GetPointer() != IntPtr.Zero && !this.IsEmpty)
            {
                SspiAuthentication.DeleteSecurityContext(this.GetPointer());
                this.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
