/*
 * Holds a size, a type code and a native pointer, in that declaration order, for passing to native
 * code.
 */
using System;
using System.Runtime.CompilerServices;

namespace Rebex.Security.Authentication
{
    internal struct SecurityBuffer
    {
        private int size;

        private int type;

        private IntPtr buffer;

        public SecurityBuffer(IntPtr buffer, int type)
        {
            this.size = 0;
            this.type = type;
            this.buffer = buffer;
        }
    }
}
