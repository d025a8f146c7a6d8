namespace PrineMex.Domain.DriverScanning
{
    /// <summary>
    /// Marks the unique-driver entities (system, PnP signed, printer) a driver-uni repository handles.
    /// </summary>
    public interface IDriverUni
    {
    }
}
