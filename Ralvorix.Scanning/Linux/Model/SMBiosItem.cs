/*
 * A dictionary of fields keyed by property name; the constructor uses the indexer, so a repeated
 * key keeps its last value instead of throwing.
 */
using System;
using System.Collections.Generic;
namespace Ralvorix.Scanning.Linux.Model
{
    public class SMBiosItem : Dictionary<String, SMBiosField>
    {
        public SMBiosItem(params KeyValuePair<string, SMBiosField>[] fields)
        {
            foreach (KeyValuePair<string, SMBiosField> kvp in fields)
            {
                this[kvp.Key] = kvp.Value;
            }
        }
    }
}
