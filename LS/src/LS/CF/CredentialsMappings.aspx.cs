namespace LS.CF
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using LS.Controllers;
    using LS.Enums;
    using LS.Models;

    public class CredentialsMappings
    {
        public CredentialsMappings()
        {
        }

        public static void Load(object sender, EventArgs e, ref Tuple<int, Dictionary<string, CredentialMapping>> mappings)
        {
            var context = HttpContext.Current;
            
            const int pagesize = 100;
            var mappingsort = int.Parse(context.Request["mappingssort"] ?? "2");
            var mappingsorder = context.Request["mappingsorder"] ?? "asc";
            var mappingtypefilter = context.Request["mappingtypefilter"] ?? "0";
            var mappingtargetfilter = context.Request["mappingtargetfilter"] ?? "";
            var page = int.Parse(context.Request["page"] ?? "0");
            
            if (mappingtypefilter != "0")
            {
                mappings = CredentialMappingsController.GetCachedCredentialMappings(0, pagesize, mappingsort, mappingsorder, mappingtargetfilter, (CredentialMappingType) int.Parse(mappingtypefilter));
                
            }
            else
            {
                mappings = CredentialMappingsController.GetCachedCredentialMappings(page * pagesize, pagesize, mappingsort, mappingsorder, mappingtargetfilter);
            }
        }
    }
}
