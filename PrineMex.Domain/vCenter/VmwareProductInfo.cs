/*
 * Product details reported by a VMware endpoint: name, API type and version, build, license
 * product, locale, OS type, vendor and version. It can refer to the VCenter or Esxi it belongs to,
 * and VCenter reaches it through its ProductInfo property.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class VmwareProductInfo : IEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ApiType { get; set; }
        public string ApiVersion { get; set; }
        public string Build { get; set; }
        public string FullName { get; set; }
        public string InstanceUuid { get; set; }
        public string LicenseProductName { get; set; }
        public string LicenseProductVersion { get; set; }
        public string LocaleBuild { get; set; }
        public string LocaleVersion { get; set; }
        public string OsType { get; set; }
        public string ProductLineId { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public VCenter VCenter { get; set; }
        public Esxi Esxi { get; set; }
    }
}
