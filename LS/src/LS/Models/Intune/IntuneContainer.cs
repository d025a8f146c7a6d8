/*
 * Groups an account's applications and devices. The constructor creates both lists empty, so a new
 * container can be filled with Add at once, although the setters still allow null.
 */
using System.Collections.Generic;

namespace LS.Models.Intune
{
    public class IntuneContainer 
    {
        public IntuneContainer()
        {
            IntuneApplications = new List<IntuneApplication>();
            IntuneDevices = new List<IntuneDevice>();
        }

        public int Id { get; set; }

        public string IntuneAccount { get; set; }


        public List<IntuneApplication> IntuneApplications { get; set; }

        public List<IntuneDevice> IntuneDevices { get; set; }

        public string AppId { get; set; }
     
    }
}
