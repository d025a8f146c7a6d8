/*
 * Entity for a scanning sensor, found by MAC in SensorRepository, with its Assets list initialised
 * empty so new assets can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.OT.Models
{
    internal class Sensor
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public string Mac { get; set; }
        public string OS { get; set; }
        public string Version { get; set; }
        public DateTime LastChanged { get; set; }
        public List<Asset> Assets { get; set; } = new List<Asset>();
    }
}
