/*
 * A bare request outcome. Its static helpers create a success or a failure result.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecRequest: ILecRequest
    {
        public bool RequestResult { get; set; }
        public System.Collections.Generic.List<string> ErrorMessages { get; set; } = new System.Collections.Generic.List<string>();
        public ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// ErrorMessages stays as the empty list from its initializer.
        /// </summary>
        public static LecRequest CreateSuccess()
        {
            return new LecRequest{
                RequestResult = true
            };
        }
        
        /// <summary>
        /// A failure with no message keeps the empty ErrorMessages list, so callers must check
        /// RequestResult and not the message count.
        /// </summary>
        public static LecRequest CreateFailure()
        {
            return new LecRequest{
                RequestResult = false
            };
        }
        
        /// <summary>
        /// Replaces the default list with a list holding just this message. A null argument is kept
        /// as a null entry.
        /// </summary>
        public static LecRequest CreateFailure(string errorMessage)
        {
            return new LecRequest{
                RequestResult = false,
                ErrorMessages = new System.Collections.Generic.List<string>{errorMessage}
            };
        }
    }
}
