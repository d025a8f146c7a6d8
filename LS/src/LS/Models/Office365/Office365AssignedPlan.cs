/*
 * Records a service plan assigned within an organization. UserId is nullable, so a plan can exist
 * without a user id, while the assigned timestamp always holds a value.
 */
using System;

namespace LS.Models.Office365
{
    public class Office365AssignedPlan
    {
        public Office365AssignedPlan()
        {
        }

        public int PlanId { get; set; }
        public int OrganizationId { get; set; }
        public int? UserId { get; set; }
        public Guid ServicePlanId { get; set; }
        public string Service { get; set; }
        public string CapabilityStatus { get; set; }
        public DateTime AssignedTimeStamp { get; set; }
    }
}
