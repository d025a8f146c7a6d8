/*
 * An exception type carrying no message or inner exception of its own.
 */
using System;

namespace PrineMex.SA.Recognition;

public class UnauthorizedException : Exception
{
    public UnauthorizedException()
    {
    }
}
