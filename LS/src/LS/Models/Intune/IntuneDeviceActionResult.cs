/*
 * Records one action on a device by name and state, with nullable start and last-update times, so
 * either time can be absent.
 */
using System;

namespace LS.Models.Intune
{
    public class IntuneDeviceActionResult 
    {
        public IntuneDeviceActionResult() { }

        public int Id { get; set; }

        public int IntuneDeviceId { get; set; }

        public string ActionName { get; set; }

        public string ActionState { get; set; }

        public DateTime? StartDateTime { get; set; }

        public DateTime? LastUpdatedDateTime { get; set; }

    }
}
