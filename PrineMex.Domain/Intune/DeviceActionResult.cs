/*
 * Record of one action run on an Intune device, tied to that device by IntuneDeviceId, holding its
 * state text and optional start and last-update times.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Intune
{
    [ComVisible(false)]
    public class DeviceActionResult
    {
        public int Id { get; set; }
        public int IntuneDeviceId { get; set; }
        public string ActionName { get; set; }
        public string ActionState { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? LastUpdatedDateTime { get; set; }
    }
}
