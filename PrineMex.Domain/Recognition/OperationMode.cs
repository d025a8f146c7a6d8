namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Operation mode codes of a medical device as the recognition service sends them; the
    /// callers only cast and store the codes.
    /// </summary>
    public enum OperationMode
    {
    }
}
