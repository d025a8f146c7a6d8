namespace PrineMex.Utilities.Exceptions
{
    public class MissingDataException : Exception
    {
        public MissingDataException(string message) : base(message)
        {
        }

        public MissingDataException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
