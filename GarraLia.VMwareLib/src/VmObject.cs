/*
 * Holds a vSphere object's name and the MoRef type and value copied from it.
 */
namespace GarraLia.VMwareLib
{
    using GarraLia.ServiceCommon.VMWare;

    public class VmObject : IVmObject
    {
        public string Name { get; set; }
        public string MoRefValue { get; set; }
        public string MoRefTyp { get; set; }
    }
}
