namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// A database context used in a way its owner does not allow; Source names the type that
    /// refused it.
    /// </summary>
    public class ContextException : Exception
    {
        public ContextException(Type source, string message) : base(message)
        {
            Source = source?.FullName;
        }
    }
}
