namespace PrineMex.Utilities.Exceptions
{
    public class Office365V2Exception : Exception
    {
        public Office365V2Exception(string message) : base(message)
        {
        }

        public Office365V2Exception(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
