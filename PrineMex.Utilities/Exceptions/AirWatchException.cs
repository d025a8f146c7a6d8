namespace PrineMex.Utilities.Exceptions
{
    public class AirWatchException : Exception
    {
        public AirWatchException(string message) : base(message)
        {
        }

        public AirWatchException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
