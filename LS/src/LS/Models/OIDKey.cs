/*
 * Holds one labelled key with optional data. The parameterless constructor leaves Data null, while
 * the other constructor defaults it to an empty string when it is omitted.
 */
namespace LS.Models
{
    public class OIDKey
    {
        public OIDKey() { }

        public OIDKey(int oidKeyID, string label, string key, string data = "")
        {
            OIDKeyID = oidKeyID;
            Label = label;
            Key = key;
            Data = data;
        }

        public int OIDKeyID { get; set; }
        public string Label { get; set; }
        public string Key { get; set; }
        public string Data { get; set; }

    }
}
