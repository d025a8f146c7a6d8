namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// A web API answered with an error; the message is the content of its answer.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string content) : base(content)
        {
        }
    }
}
