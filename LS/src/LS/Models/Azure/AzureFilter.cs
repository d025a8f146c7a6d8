/*
 * Pairs a list of filter strings with an AzureFilterType; Filters stays null until assigned.
 */
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.Azure
{
    public class AzureFilter
    {
        public AzureFilter() { }

        public List<string> Filters { get; set; }

        public AzureFilterType FilterType { get; set; }
    }
}
