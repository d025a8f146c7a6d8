using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.WS.Exclude
{
    /// <summary>
    /// Answer of the AJAX actions, written to the response as JSON; the pages' scripts read
    /// Error, Emsg, ErrorType, AddedRows (rows of strings) and ReturnValues.
    /// </summary>
    public class JsReturnObject
    {
        public bool Error { get; set; }

        public string Emsg { get; set; } = "";

        public string ErrorType { get; set; } = "";

        public RowList AddedRows { get; set; } = new RowList();

        public Dictionary<string, object> ReturnValues { get; set; } = new Dictionary<string, object>();

        public object ReturnObject { get; set; }

        public object ReturnValue { get; set; }

        public string GetJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>Rows of cell texts; Add takes a row as an array or as its cells.</summary>
        public class RowList : List<string[]>
        {
            public new void Add(params string[] row)
            {
                base.Add(row);
            }
        }
    }
}
