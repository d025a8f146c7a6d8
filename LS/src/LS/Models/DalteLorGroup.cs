/*
 * Describes a named group with its URL entries, asset count, state and schedule id. The
 * constructor only sets Name to an empty string, so Urls stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    public class DalteLorGroup
    {
        public DalteLorGroup()
        {
            Name = string.Empty;
        }

        public Guid DalteLorGroupID { get; set; }
        public string Name { get; set; }
        public bool Default { get; set; }
        public List<DalteLorGroupUrl> Urls { get; set; }
        public int NumberOfAssets { get; set; }
        public DalteLorGroupState Status { get; set; }
        public int ScheduleID { get; set; }

    }

}
