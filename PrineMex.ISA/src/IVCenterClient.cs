/*
 * Declares scans of a vCenter server or ESXi host, each taking credentials and an IP address.
 */
namespace PrineMex.ISA
{
    using Domain.vCenter;
    
    public interface IVCenterClient
    {
        VCenter ScanVCenter(string username, string password, string ipAddress);
        Esxi ScanEsxi(string username, string password, string ipAddress);
    }
}
