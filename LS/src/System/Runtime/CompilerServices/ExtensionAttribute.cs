/*
 * Declares the attribute the C# compiler applies to extension methods.
 */
using System;

namespace System.Runtime.CompilerServices
{
    public class ExtensionAttribute:Attribute { }
}
