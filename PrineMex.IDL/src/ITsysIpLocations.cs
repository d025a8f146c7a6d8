/*
 * Contract that maps an IP address string to an integer location id.
 */
namespace PrineMex.IDL
{
    public interface ITsysIpLocations
    {
        int GetLocationIdForIp(string ip);
    }
}
