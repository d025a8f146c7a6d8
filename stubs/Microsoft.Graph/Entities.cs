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

    /// <summary>A directory user (/users); its members are in Directory.cs.</summary>
    public partial class User : DirectoryObject
    {
    }

    /// <summary>A detected app (/deviceManagement/detectedApps).</summary>
    public class DetectedApp : Entity
    {
        [System.Text.Json.Serialization.JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("version")]
        public string Version { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("sizeInByte")]
        public long? SizeInByte { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceCount")]
        public int? DeviceCount { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("platform")]
        public DetectedAppPlatformType? Platform { get; set; }
    }

    /// <summary>A device category (managedDevice's deviceCategory navigation property).</summary>
    public class DeviceCategory : Entity
    {
        [System.Text.Json.Serialization.JsonPropertyName("description")]
        public string Description { get; set; }
    }

    /// <summary>One entry of a managed device's deviceActionResults (getDeviceActionResults).</summary>
    public class DeviceActionResult
    {
        [System.Text.Json.Serialization.JsonPropertyName("actionName")]
        public string ActionName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("actionState")]
        public ActionState? ActionState { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("startDateTime")]
        public DateTimeOffset? StartDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("lastUpdatedDateTime")]
        public DateTimeOffset? LastUpdatedDateTime { get; set; }
    }
}
