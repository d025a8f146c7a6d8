namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// A known API error: its code, the error text the API returns (when matched on text), the
    /// credential check result it means and the message to log.
    /// </summary>
    public class ErrorMessage
    {
        public int Code { get; }
        public string ApiError { get; }
        public CredentialCheckResult CredentialCheckResult { get; }
        public string LoggingMessage { get; }

        public ErrorMessage(int code, CredentialCheckResult credentialCheckResult, string loggingMessage)
            : this(code, string.Empty, credentialCheckResult, loggingMessage)
        {
        }

        public ErrorMessage(int code, string apiError, CredentialCheckResult credentialCheckResult, string loggingMessage)
        {
            Code = code;
            ApiError = apiError;
            CredentialCheckResult = credentialCheckResult;
            LoggingMessage = loggingMessage;
        }
    }
}
