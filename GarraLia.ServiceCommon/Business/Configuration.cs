using System.Collections.Generic;
using GarraLia.ServiceCommon.Business.Preferences;

namespace GarraLia.ServiceCommon.Business
{
    /// <summary>
    /// The whole backup configuration of one computer: the preferences common to all sets and the
    /// backup sets by id. It travels as JSON between the control station and the service.
    /// </summary>
    public interface IConfiguration
    {
        CommunApplicationPreferences CommunApplicationPref { get; set; }
        Dictionary<long, SaveSetConfiguration> SaveSetConfigurationList { get; set; }
    }

    public class Configuration : IConfiguration
    {
        public CommunApplicationPreferences CommunApplicationPref { get; set; } = new CommunApplicationPreferences();
        public Dictionary<long, SaveSetConfiguration> SaveSetConfigurationList { get; set; } = new Dictionary<long, SaveSetConfiguration>();
    }
}
