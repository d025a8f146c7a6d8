/*
 * Describes one software entry shared by many per-asset Software install rows, holding name,
 * publisher, approval and OS values plus lists of related Software, MacApplication and
 * LinuxSoftware records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Mac;

namespace PrineMex.Domain.Softwares {
    [ComVisible(false)]
    public class SoftwareUni {
        /// <summary>
        /// The list starts empty so callers can add installs without a null check.
        /// </summary>
        public SoftwareUni() {
            Softwares=new List<Software>();
        }
        public int Id { get; set; }
        public string SoftwareName { get; set; }
        public string SoftwarePublisher { get; set; }
        public int Approved { get; set; }
        public int OSType { get; set; }
        public List<Software> Softwares { get; set; }
        public DateTime Added { get; set; }
        public string ApplicationId { get; set; }
        /// <summary>
        /// Only Softwares is created in the constructor, so MacApplications and LinuxSoftwares stay
        /// null until a caller sets them.
        /// </summary>
        public List<MacApplication> MacApplications { get; set; }
        public List<LinuxSoftware> LinuxSoftwares { get; set; }
    }
}
