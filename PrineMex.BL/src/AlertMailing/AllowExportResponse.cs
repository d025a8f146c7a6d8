namespace PrineMex.Domain.Licenses
{
    /// <summary>
    /// Whether the licence allows exports and mailed reports (AlertMailingManager asks it): allowed
    /// unless made with false and the reason, which is stored as the report's error.
    /// </summary>
    public class AllowExportResponse
    {
        public AllowExportResponse()
            : this(true, null)
        {
        }

        public AllowExportResponse(bool isAllowed, string message)
        {
            IsAllowed = isAllowed;
            Message = message;
        }

        public bool IsAllowed { get; }

        public string Message { get; }
    }
}
