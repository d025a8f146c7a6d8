/*
 * Holds installation settings with a server name, a TrackId Guid, a name, a description, a linking
 * token and the RemoveData and UpdateInResync flags. OnPremId is fixed at 0 rather than null.
 */
using System;


namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class CloudConfigDto : ICloudDto
    {
        public string ServerName { get; set; }
        public Guid TrackId { get; set; }
        public long? OnPremId => 0;
        public string CloudId { get; set; }
        public string InstallationName { get; set; }
        public string InstallationDescription { get; set; }
        public bool RemoveData { get; set; }
        public bool UpdateInResync { get; set; }
        public string LinkingToken { get; set; }     
    }
}
