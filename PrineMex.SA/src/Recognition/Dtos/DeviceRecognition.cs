/*
 * Describes one recognition result for a device, bound by Newtonsoft to hyphenated JSON keys. It
 * covers type, brand, model, operating system, CPE strings and operation modes. Its identifiers
 * are int, not the long used by the catalog DTOs.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos;

public class DeviceRecognition
{
    [JsonProperty("type-group-name")]
    public string? TypeGroupName { get; set; }

    [JsonProperty("mac-vendor")]
    public string? MacVendor { get; set; }

    /// <summary>
    /// Rank and IsFamily are not nullable. When the JSON omits them they read as 0 and false, which
    /// cannot be told apart from explicit values.
    /// </summary>
    [JsonProperty("rank")]
    public int Rank { get; set; }

    [JsonProperty("recogtype")]
    public string? RecogType { get; set; }

    [JsonProperty("model")]
    public string? Model { get; set; }

    [JsonProperty("os-name")]
    public string? OsName { get; set; }

    [JsonProperty("os-build")]
    public string? OsBuild { get; set; }

    [JsonProperty("type")]
    public string? Type { get; set; }

    [JsonProperty("brand")]
    public string? Brand { get; set; }

    [JsonProperty("os-ver")]
    public string? OsVer { get; set; }

    [JsonProperty("type-name")]
    public string? TypeName { get; set; }

    [JsonProperty("is-family")]
    public bool IsFamily { get; set; }

    [JsonProperty("serial")]
    public string? Serial { get; set; }

    [JsonProperty("type-id")]
    public int? TypeId { get; set; }

    [JsonProperty("brand-id")]
    public int? BrandId { get; set; }

    [JsonProperty("model-id")]
    public int? ModelId { get; set; }

    [JsonProperty("os-id")]
    public int? OsId { get; set; }

    [JsonProperty("hw-cpe")]
    public string? HwCpe { get; set; }

    [JsonProperty("fw-cpe")]
    public string? FwCpe { get; set; }

    [JsonProperty("os-cpe")]
    public string? OsCpe { get; set; }

    [JsonProperty("specific-type")] 
    public string? SpecificType { get; set; }

    [JsonProperty("specific-type-name")]
    public string? SpecificTypeName { get; set; }

    [JsonProperty("operation-modes")]
    public List<OperationMode>? OperationModes { get; set; }

    /// <summary>
    /// Returns Type as it is. The null-forgiving operator only quiets the nullable warning and
    /// performs no check.
    /// </summary>
    public override string ToString()
        => Type!;
}
