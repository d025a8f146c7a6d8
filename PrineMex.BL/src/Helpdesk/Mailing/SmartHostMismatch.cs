using System;

namespace PrineMex.BL.Helpdesk.Mailing;

/// <summary>
/// Thrown by the SMTP settings test when the smart host offers no sign-in method the client
/// accepts, so that the test is tried again without the AUTH extension.
/// </summary>
public class SmartHostMismatch : Exception
{
    public SmartHostMismatch() : base(Consts.SmartHostMismatch)
    {
    }
}

internal static class Consts
{
    /// <summary>The mail library's message for an SMTP server that accepts none of its sign-in methods.</summary>
    public const string SmartHostMismatch = "None of the supported authentication methods is accepted by the server.";
}
