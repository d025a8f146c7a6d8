namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// A credential check result with the reason in words.
    /// </summary>
    public class CredentialCheckOutcome
    {
        public static readonly CredentialCheckOutcome Success = new CredentialCheckOutcome(CredentialCheckResult.Success, null);

        public CredentialCheckResult Result { get; }
        public string Message { get; }

        public CredentialCheckOutcome(CredentialCheckResult result, string message)
        {
            Result = result;
            Message = message;
        }

        public string Describe()
        {
            return string.IsNullOrEmpty(Message) ? Result.ToString() : $"{Result}: {Message}";
        }
    }
}
