/*
 * Intune account container holding lists of its applications and devices, along with an app id and
 * a tenant Guid.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Intune
{
    [ComVisible(false)]
    public class IntuneContainer
    {
        #region Constructors

        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        public IntuneContainer()
        {
            IntuneApplications = new List<IntuneApplication>();
            IntuneDevices = new List<IntuneDevice>();
        }

        #endregion

        #region Properties

        public int Id { get; set; }
        public string IntuneAccount { get; set; }
        public List<IntuneApplication> IntuneApplications { get; set; }
        public List<IntuneDevice> IntuneDevices { get; set; }
        public string AppId { get; set; }

        #endregion
        public Guid TenantId { get; set; }
    }
}
