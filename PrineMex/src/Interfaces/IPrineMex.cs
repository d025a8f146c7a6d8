namespace PrineMex.Interfaces
{
    /// <summary>
    /// The service's start and stop, called by its host.
    /// </summary>
    public interface IPrineMex
    {
        void Start();
        void Stop();
    }
}
