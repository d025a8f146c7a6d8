namespace PrineMex.Domain
{
    /// <summary>
    /// An entity the cloud link keeps in step with the cloud: CloudId is its id there, by which the cloud message
    /// handlers look entities up.
    /// </summary>
    public interface ICloud
    {
        string CloudId { get; set; }
    }
}
