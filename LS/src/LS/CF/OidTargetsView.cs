/*
 * Carries what a view of OID targets needs: a list of targets, the available target types, a
 * separate total count and the filter used to pick them. The filter holds search text, numeric
 * flags, sort order and paging values as plain public fields that the caller sets.
 */
using System.Collections.Generic;
using System.Web;
using LS;
using LS.Models;

namespace LS.CF
{
    public class OidTargetsView
    {
        public List<OIDTarget> Targets;
        public List<OIDTargetType> TargetTypes;
        public OidTargetsViewFilter TargetFilter;
        public int TargetsCount;

        public OidTargetsView(List<OIDTargetType> targetTypes, List<OIDTarget> targets, int targetsCount, OidTargetsViewFilter filter)
        {
            this.TargetTypes = targetTypes;
            this.Targets = targets;
            this.TargetFilter = filter;
            this.TargetsCount = targetsCount;
        }
    }

    public class OidTargetsViewFilter
    {

        public int TargetType;
        public string Target, Manufacturer, Model, OidFilter;
        public int Enabled, DeleteOnRescan, Sort, Page, Top;
        public string Description, Order, Selected;
        public string[] MappingsOpen;

        public OidTargetsViewFilter() { }
    }
}
