/*
 * Abstract base for Azure records that gives each one an id, an AzureId, a name, a region and a
 * provisioning state. Tags are kept in two linked forms, a dictionary and its JSON text, and
 * setting either property rewrites the other. ToString returns Name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.Azure
{
    public abstract class AzureBaseType
    {
        public const string ListSeparator = ",";

        private IDictionary<string, string> _tagsCollection;
        private string _tagsInternal;

        /// <summary>
        /// The constructor assigns an empty dictionary through the setter, so Tags starts as "{}"
        /// rather than null.
        /// </summary>
        protected AzureBaseType()
        {
            TagsCollection = new Dictionary<string, string>();
        }

        public int Id { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        /// <summary>
        /// Assigning a dictionary re-serializes it into the Tags text, and null becomes an empty
        /// string; for example, a dictionary holding env=prod gives {"env":"prod"}. Editing the
        /// dictionary in place after assigning it does not update Tags.
        /// </summary>
        public IDictionary<string, string> TagsCollection
        {
            get => _tagsCollection;
            set
            {
                _tagsCollection = value;
                _tagsInternal = _tagsCollection == null
                    ? string.Empty
                    : JsonConvert.SerializeObject(_tagsCollection);
            }
        }

        public string Tags
        {
            get => _tagsInternal;
            // Null, empty or whitespace text yields an empty dictionary; any other text must be a
            // JSON object of string values, or deserialization throws.
            set
            {
                _tagsInternal = value;
                _tagsCollection = string.IsNullOrWhiteSpace(_tagsInternal)
                    ? new Dictionary<string, string>(0)
                    : JsonConvert.DeserializeObject<Dictionary<string, string>>(_tagsInternal);
            }
        }

        public string ProvisioningState { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
