namespace PrineMex.Domain
{
    /// <summary>
    /// An entity the cloud link keeps in step with the cloud: CloudId is its id there (lost: written from its callers,
    /// the cloud message handlers, which look entities up by it).
    /// </summary>
    public interface ICloud
    {
        string CloudId { get; set; }
    }
}
