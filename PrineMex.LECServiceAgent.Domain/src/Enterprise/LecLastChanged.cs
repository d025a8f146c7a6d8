/*
 * Reports when the settings and the public settings last changed, together with the request
 * outcome.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
using System;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecLastChanged : ILecRequest
    {
        public DateTime SettingsLastChanged { get; set; }
        public DateTime PublicSettingsLastChanged { get; set; }

        public bool RequestResult { get; set; }
        public System.Collections.Generic.List<string> ErrorMessages { get; set; } = new System.Collections.Generic.List<string>();
        public ErrorCode ErrorCode { get; set; }
    }
}
