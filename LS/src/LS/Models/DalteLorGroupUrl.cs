/*
 * Extends ScanServer with a DalteLorGroupID and a Sortorder value for ordering the entries.
 */
using System;

namespace LS.Models
{
    public class DalteLorGroupUrl : ScanServer
    {
        public DalteLorGroupUrl() { }

        public Guid DalteLorGroupID { get; set; }
        public int Sortorder { get; set; }
    }

    
}
