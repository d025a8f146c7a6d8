/*
 * Returns a digital license string together with the shared success flag and error details.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecDigitalLicense : ILecRequest
    {
        public bool RequestResult { get; set; }
        /// <summary>
        /// No initializer, so the list is null unless the sender fills it.
        /// </summary>
        public List<string> ErrorMessages { get; set; }
        public ErrorCode ErrorCode { get; set; }
        public string DigitalLicense { get; set; }
    }
}
