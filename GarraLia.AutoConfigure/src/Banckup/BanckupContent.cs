using System;
using System.Collections.Generic;
using System.Xml.Linq;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;

namespace GarraLia.AutoConfigure.Banckup
{
    /// <summary>
    /// The content element of an exported job: the paths saved ("path"), the patterns left out
    /// ("filter") and the scripts run before and after the backup.
    /// </summary>
    class BanckupContent
    {
        public List<SelectionItem> SelectionItems { get; } = new List<SelectionItem>();
        public List<SelectionFilter> Filters { get; } = new List<SelectionFilter>();
        public String ScriptBefore { get; private set; }
        public String ScriptAfter { get; private set; }

        public static BanckupContent Parse(XElement content)
        {
            BanckupContent bc = new BanckupContent();
            foreach (XElement el in content.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "path":
                        bc.SelectionItems.Add(new SelectionItem { Path = el.Value });
                        break;
                    case "filter":
                        bc.Filters.Add(new SelectionFilter { Pattern = el.Value });
                        break;
                    case "scriptBefore":
                        bc.ScriptBefore = el.Value;
                        break;
                    case "scriptAfter":
                        bc.ScriptAfter = el.Value;
                        break;
                    default:
                        Program.Log.Info("\t\tUnknown Element " + el.Name);
                        break;
                }
            }
            return bc;
        }
    }
}
