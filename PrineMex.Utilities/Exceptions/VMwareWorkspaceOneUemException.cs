namespace PrineMex.Utilities.Exceptions
{
    public class VMwareWorkspaceOneUemException : Exception
    {
        public VMwareWorkspaceOneUemException(string message) : base(message)
        {
        }

        public VMwareWorkspaceOneUemException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
