/*
 * Declares MsGraph helpers: loading a certificate by its thumbprint (the result may be null),
 * checking whether a basic-auth sunset date has passed, and converting a stored system credential.
 */
using System.Security.Cryptography.X509Certificates;
using PrineMex.Domain;
using PrineMex.Domain.MsGraph;
using PrineMex.Logging;

namespace PrineMex.IBL.Helper;

public interface IMsCloudServiceHelper 
{
    X509Certificate2? RetrieveCert(string certificateThumbprint, LogSection logSection);

    bool CheckMsBasicAuthSunsetDateExpired();

    MsGraphCredential SystemCredentialToMsGraphCredential(SystemCredential credential, LogSection logSection);
}
