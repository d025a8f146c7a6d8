namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// A required object of the given type was null.
    /// </summary>
    public class ObjectNullException : Exception
    {
        public Type ObjectType { get; }

        public ObjectNullException(Type objectType, string message) : base(message)
        {
            ObjectType = objectType;
        }
    }
}
