/*
 * Physical, virtual or console network kinds, numbered 1 to 3.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum NetworkType
    {
        Physical = 1,
        Virtual = 2,
        Console = 3
    }
}
