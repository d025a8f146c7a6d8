/*
 * Holds one application record. The integer Id and the string IntuneId are separate identifiers.
 * Size and device count are nullable, so a missing value stays null rather than becoming zero.
 */
using System;

namespace LS.Models.Intune
{
    public class IntuneApplication 
    {                
        public IntuneApplication() { }

        /// <summary>
        /// Intune unique Id
        /// </summary>
        public string IntuneId { get; set; }

        public int Id { get; set; }

        public int IntuneContainerId { get; set; }

        public string DisplayName { get; set; }

        public string Version { get; set; }

        public Int64? SizeInByte { get; set; }

        public int? DeviceCount { get; set; }        
    }
}
