/*
 * Extends the Graph user type with the creationType and refreshTokensValidFromDateTime properties,
 * which the agent requests through $select and reads by these JSON names.
 */
using Microsoft.Graph;
using Newtonsoft.Json;
using System;

namespace PrineMex.SA
{
    public partial class Office365V2Agent
    {
        [CLSCompliant(false)]
        public class UserExtendedProperties : User
        {
            [JsonProperty("creationType")]
            public string CreationType { get; set; }
            [JsonProperty("refreshTokensValidFromDateTime")]
            public DateTimeOffset? RefreshTokensValidFromDateTime { get; set; }
        }
    }
}
