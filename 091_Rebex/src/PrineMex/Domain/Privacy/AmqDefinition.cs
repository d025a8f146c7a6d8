using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace PrineMex.Domain.Privacy
{
    [ComVisible(false)]
    public class AmqDefinition
    {
        /// <summary>
        /// Serialised to JSON as lowercase "id".
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public Guid Id { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string Title { get; set; }
        public string PrerequisiteSql { get; set; }
        public string Sql { get; set; }
        /// <summary>
        /// Not stored in the database. It travels only with the object in memory or in JSON.
        /// </summary>
        [NotMapped]
        public string CrudAction { get; set; }
        public string Data { get; set; }
        public string Description { get; set; }
    }
}
