/*
 * Shared base for scanned cloud resources, giving each one an Id, provider identifier, name,
 * region, provisioning state and a set of tags. Tags are held twice, as a dictionary for code and
 * as a JSON string for storage, and each property's setter rewrites the other so the two stay
 * matched.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public abstract class AzureBaseType : IEntity
    {
        /// <summary>
        /// Separator that derived types use when they flatten string lists into one column, as
        /// VirtualMachineScaleSet does for zones.
        /// </summary>
        public const string ListSeparator = ",";

        private IDictionary<string, string> _tags;

        private string _tagsInternal;

        protected AzureBaseType()
        {
            // This goes through the Tags setter, so a new object starts with TagsInternal equal to
            // {}.
            Tags = new Dictionary<string, string>();
        }

        public int Id { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        [NotMapped]
        public IDictionary<string, string> Tags
        {
            get => _tags;
            set
            {
                _tags = value;
                // Assigning null stores an empty string, and reading that back through
                // TagsInternal yields an empty dictionary rather than null. Edits made in place to
                // the dictionary are not written to TagsInternal until Tags is assigned again.
                _tagsInternal = _tags == null ? string.Empty : JsonConvert.SerializeObject(_tags);
            }
        }

        public string TagsInternal
        {
            get => _tagsInternal;
            set
            {
                _tagsInternal = value;
                // Blank text gives an empty dictionary; otherwise the JSON is parsed, so
                // {"env":"prod"} gives one entry mapping env to prod. Malformed JSON makes this
                // setter throw.
                _tags = string.IsNullOrWhiteSpace(_tagsInternal)
                    ? new Dictionary<string, string>(0)
                    : JsonConvert.DeserializeObject<Dictionary<string, string>>(_tagsInternal);
            }
        }

        public string ProvisioningState { get; set; }

        /// <summary>
        /// Returns Name, which may be null.
        /// </summary>
        public override string ToString()
        {
            var stringValue = Name;
            return stringValue;
        }
    }
}
