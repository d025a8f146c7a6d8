/*
 * Pairs one Sensor with a list of Assets and carries no Id.
 */
using System.Collections.Generic;

namespace Ralvorix.OT.Models
{
    internal class OtScan
    {
        public Sensor Sensor { get; set; }
        public List<Asset> Assets { get; set; }
    }
}
