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

        // What the query needs to run (its count query and the products and features it asks of the installation), as
        // the metrics service sends and reads them back.
        public string RequirementCountSql { get; set; }
        public bool RequireAssetExplorerPremium { get; set; }
        public bool RequireAssetDataPlatform { get; set; }
        public bool RequireAssetInsights { get; set; }
        public bool RequireCmdbFeature { get; set; }
        public bool RequireApFeature { get; set; }
        public bool RequireKiosk { get; set; }
        public bool RequireHyperV { get; set; }
        public bool RequireVmWare { get; set; }
        public bool RequireXenServer { get; set; }
    }
}
