namespace PrineMex.Utilities.Exceptions
{
    public class ZipFileInvalidHashException : Exception
    {
        public ZipFileInvalidHashException(string message) : base(message)
        {
        }

        public ZipFileInvalidHashException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
