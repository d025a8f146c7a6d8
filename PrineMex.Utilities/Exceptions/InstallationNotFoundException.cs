namespace PrineMex.Utilities.Exceptions
{
    public class InstallationNotFoundException : Exception
    {
        public InstallationNotFoundException(string message) : base(message)
        {
        }

        public InstallationNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
