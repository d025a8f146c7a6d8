/*
 * Plain mutable record that pairs a definition's identifier and last-change time with a SQL string
 * and a set of boolean requirement flags, with no logic of its own.
 */
namespace PrineMex.Domain.Privacy
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Identifies a query definition the caller already holds and when it last changed.
    /// </summary>
    [ComVisible(false)]
    public class AmqDefinitionInfo
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Defaults to DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime LastUpdateDate { get; set; }

            /// <summary>
            /// Stays null until set, while each flag below defaults to false.
            /// </summary>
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
