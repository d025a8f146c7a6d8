namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// The relay refused this scan server's authentication, for the given reason.
    /// </summary>
    public class RelayAuthRejectedException : Exception
    {
        public string Reason { get; }

        public RelayAuthRejectedException(string reason) : base("The relay rejected the authentication: " + reason)
        {
            Reason = reason;
        }
    }
}
