using PrineMex.Utilities.HttpClient;

namespace PrineMex.Utilities.Exceptions
{
    public class CredentialCheckException : Exception
    {
        public CredentialCheckResult CredentialCheckResult { get; }

        public CredentialCheckException(string message, CredentialCheckResult credentialCheckResult) : base(message)
        {
            CredentialCheckResult = credentialCheckResult;
        }
    }
}
