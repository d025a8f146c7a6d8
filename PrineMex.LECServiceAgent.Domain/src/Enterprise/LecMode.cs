/*
 * Returns an installation mode as free text, together with the shared success flag and error
 * details.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecMode: ILecRequest
    {
        public string Mode { get; set; }

        public bool RequestResult { get; set; }
        public System.Collections.Generic.List<string> ErrorMessages { get; set; } = new System.Collections.Generic.List<string>();
        public ErrorCode ErrorCode { get; set; }
    }
}
