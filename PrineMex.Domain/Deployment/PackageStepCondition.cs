using System.Runtime.InteropServices;

namespace PrineMex.Domain.Deployment
{
    [ComVisible(false)]
    public class PackageStepCondition
    {
        public int ConditionId { get; set; }
        public int? PackageStepId { get; set; }
        public int ConditionTypeId { get; set; }
        public string SpecificationOne { get; set; }
        public string SpecificationTwo { get; set; }
        public int? ConditionNameId { get; set; }
        public string Value { get; set; }
    }
}
