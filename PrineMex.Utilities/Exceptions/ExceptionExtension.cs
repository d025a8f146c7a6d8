namespace PrineMex.Utilities.Exceptions
{
    public static class ExceptionExtension
    {
        /// <summary>
        /// Follows InnerException down to the last one.
        /// </summary>
        public static Exception GetInnermostException(this Exception exception)
        {
            while (exception?.InnerException != null)
            {
                exception = exception.InnerException;
            }

            return exception;
        }

        /// <summary>
        /// The message of the innermost exception, after the given prefix.
        /// </summary>
        public static string GetInnermostExceptionMessage(this Exception exception, string prefix = null)
        {
            return (prefix ?? string.Empty) + exception.GetInnermostException()?.Message;
        }
    }
}
