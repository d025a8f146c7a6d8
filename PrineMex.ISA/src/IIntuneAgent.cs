/*
 * Contract for scanning Intune with an email, app id and password, and for checking a stored
 * SystemCredential.
 */
using System;
using PrineMex.Domain;
using PrineMex.Domain.Intune;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
    public interface IIntuneAgent
    {
        IntuneContainer ScanIntuneContainer(string email, Guid appId, string password);

        CredentialCheckResult IsValidCredential(SystemCredential credential);
    }
}
