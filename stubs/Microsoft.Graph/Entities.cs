// Stand-in for the Microsoft Graph v4 SDK models: the Graph REST resources (v1.0) that callers read with Newtonsoft.Json.
// Property names match the REST API's camelCase JSON names case-insensitively, so the default contract binds them.
using System;

namespace Microsoft.Graph
{
    /// <summary>Base of every Graph resource ("id").</summary>
    public class Entity
    {
        // Named for System.Text.Json too (the helpdesk's Graph mailing reads with it, case-sensitively).
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public string Id { get; set; }
    }

    /// <summary>A directory user (/users).</summary>
    public class User : Entity
    {
    }

    /// <summary>A detected app (/deviceManagement/detectedApps).</summary>
    public class DetectedApp : Entity
    {
        public string DisplayName { get; set; }

        public string Version { get; set; }

        public long? SizeInByte { get; set; }

        public int? DeviceCount { get; set; }
    }

    /// <summary>A device category (managedDevice's deviceCategory navigation property).</summary>
    public class DeviceCategory : Entity
    {
        public string Description { get; set; }
    }

    /// <summary>One entry of a managed device's deviceActionResults (getDeviceActionResults).</summary>
    public class DeviceActionResult
    {
        public string ActionName { get; set; }

        public ActionState? ActionState { get; set; }

        public DateTimeOffset? StartDateTime { get; set; }

        public DateTimeOffset? LastUpdatedDateTime { get; set; }
    }
}
