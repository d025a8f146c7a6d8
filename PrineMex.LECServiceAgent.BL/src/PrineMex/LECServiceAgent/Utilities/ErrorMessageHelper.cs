using System.Linq;
using PrineMex.LECServiceAgent.Domain;

namespace PrineMex.LECServiceAgent.Utilities
{
    public static class ErrorMessageHelper
    {
        /// <summary>
        /// Generates basic a user-friendly error message part based on the error messages of a request
        /// </summary>
        /// <param name="request">The request that succeeded or failed <see cref="ILecRequest"/></param>
        /// <returns>A string ending a sentence, with the optional error messages.
        /// Example 1: .
        /// Example 2: . Error message: C:\Program Files...</returns>
        public static string GenerateUserErrorMessagePart(ILecRequest request)
        {
            // Returns "." when there are no errors, or for example ". Error message: a,b." for the
            // errors "a" and "b". The messages are joined by a comma with no space, and
            // ErrorMessages must not be null.
            return !request.ErrorMessages.Any() ? "." : $". Error message: {string.Join(",", request.ErrorMessages)}.";
        }
    }
}
