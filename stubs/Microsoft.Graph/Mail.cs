// Stand-in for the Microsoft Graph v4 SDK models: the Graph REST mail resources (v1.0) that the helpdesk's Graph mailing
// reads (with System.Text.Json, so each property carries its camelCase JSON name) and writes back. Only the members
// its callers use.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Microsoft.Graph
{
    /// <summary>Base of the items of a mailbox.</summary>
    public class OutlookItem : Entity
    {
    }

    /// <summary>A message (/users/{id}/messages).</summary>
    public class Message : OutlookItem
    {
        [JsonPropertyName("subject")]
        public string Subject { get; set; }

        [JsonPropertyName("body")]
        public ItemBody Body { get; set; }

        [JsonPropertyName("from")]
        public Recipient From { get; set; }

        [JsonPropertyName("toRecipients")]
        public IEnumerable<Recipient> ToRecipients { get; set; }

        [JsonPropertyName("ccRecipients")]
        public IEnumerable<Recipient> CcRecipients { get; set; }

        [JsonPropertyName("attachments")]
        public MessageAttachmentsCollectionPage Attachments { get; set; }
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum BodyType
    {
        Text,
        Html,
    }

    /// <summary>A message body: its content and whether it is text or HTML.</summary>
    public class ItemBody
    {
        [JsonPropertyName("contentType")]
        public BodyType? ContentType { get; set; }

        [JsonPropertyName("content")]
        public string Content { get; set; }
    }

    public class Recipient
    {
        [JsonPropertyName("emailAddress")]
        public EmailAddress EmailAddress { get; set; }
    }

    public class EmailAddress
    {
        [JsonPropertyName("address")]
        public string Address { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }
    }

    /// <summary>A mail folder (/users/{id}/mailFolders).</summary>
    public class MailFolder : Entity
    {
        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }
    }

    /// <summary>A message's attachments.</summary>
    public class MessageAttachmentsCollectionPage : List<Attachment>
    {
    }

    /// <summary>
    /// An attachment; the API names its kind in "@odata.type" (a file or an attached item), which picks the class.
    /// </summary>
    [JsonConverter(typeof(AttachmentConverter))]
    public class Attachment : Entity
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("contentType")]
        public string ContentType { get; set; }

        [JsonPropertyName("isInline")]
        public bool? IsInline { get; set; }

        [JsonPropertyName("size")]
        public int? Size { get; set; }
    }

    public class FileAttachment : Attachment
    {
        [JsonPropertyName("contentBytes")]
        public byte[] ContentBytes { get; set; }

        [JsonPropertyName("contentId")]
        public string ContentId { get; set; }
    }

    /// <summary>An attached message (read with $expand=microsoft.graph.itemattachment/item).</summary>
    public class ItemAttachment : Attachment
    {
        [JsonPropertyName("item")]
        public Message Item { get; set; }
    }

    /// <summary>Reads an attachment as the class its "@odata.type" names, writes it with that type.</summary>
    public class AttachmentConverter : JsonConverter<Attachment>
    {
        private const string FileType = "#microsoft.graph.fileAttachment";
        private const string ItemType = "#microsoft.graph.itemAttachment";

        public override Attachment Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            using var document = JsonDocument.ParseValue(ref reader);
            var kind = document.RootElement.TryGetProperty("@odata.type", out var type) ? type.GetString() : null;
            // The derived classes are read without this converter (it is not inherited); a kind the API does not name is
            // read as a file.
            return kind == ItemType ? document.Deserialize<ItemAttachment>(options) : document.Deserialize<FileAttachment>(options);
        }

        public override void Write(Utf8JsonWriter writer, Attachment value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteString("@odata.type", value is ItemAttachment ? ItemType : FileType);
            foreach (var property in JsonSerializer.SerializeToElement(value, value.GetType(), options).EnumerateObject())
                property.WriteTo(writer);
            writer.WriteEndObject();
        }
    }
}
