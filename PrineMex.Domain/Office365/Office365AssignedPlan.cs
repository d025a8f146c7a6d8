/*
 * Holds one plan assignment inside an organization as plain settable data. UserId is nullable, so
 * an assignment need not be tied to a user.
 */
namespace PrineMex.Domain.Office365
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365AssignedPlan : IEntity
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public int? UserId { get; set; }

        public Guid ServicePlanId { get; set; }

        public string Service { get; set; }

        public string CapabilityStatus { get; set; }

        public DateTime AssignedTimeStamp { get; set; }
    }
}
