using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using Microsoft.WindowsAzure.StorageClient;

internal static class ResponseParser
{
    /// <summary>
    /// Retrieves the standard extended error information from the contents of an HTTP error response.
    /// </summary>
    /// <param name="response">HTTP web response.</param>
    /// <returns>The standard extended error information contained in <paramref name="response"/>.</returns>
    internal static StorageExtendedErrorInformation ReadStorageError(HttpWebResponse response)
    {
        // ContentLength is -1 when the response does not state a length; it is passed on as is.
        Stream stream = response.GetResponseStream();
        return StorageRestUtility.ReadExtendedErrorInformation(stream, response.ContentLength);
    }

    /// <summary>
    /// Returns all headers in the response.
    /// </summary>
    /// <param name="response">Web response.</param>
    /// <returns>All headers.</returns>
    internal static NameValueCollection GetAllHeaders(HttpWebResponse response)
    {
        // An empty prefix matches every header and strips nothing, so all headers are returned
        // with their names unchanged.
        return GetPrefixedNameValueHeaders(response, string.Empty);
    }

    /// <summary>
    /// Returns any metadata headers in the response.
    /// </summary>
    /// <param name="response">Web response.</param>
    /// <returns>Metadata headers.</returns>
    internal static NameValueCollection GetMetadata(HttpWebResponse response)
    {
        return GetPrefixedNameValueHeaders(response, StringLookup.GetString(-588337093));
    }

    /// <summary>
    /// Gets the named metadata values.
    /// </summary>
    /// <param name="response">Web response.</param>
    /// <param name="name">Metadata name.</param>
    /// <returns>The named metadata values in the response.</returns>
    internal static string[] GetMetadataValues(HttpWebResponse response, string name)
    {
        // Returns null when the header is absent.
        return response.Headers.GetValues(StringLookup.GetString(-588337093) + name);
    }

    /// <summary>
    /// Gets all of the name-value properties of the current element.
    /// </summary>
    /// <param name="reader">Reader.</param>
    /// <returns>The name-value properties.</returns>
    internal static NameValueCollection ReadXmlProperties(XmlReader reader)
    {
        NameValueCollection properties = new NameValueCollection();
        // Read is called on every pass until the first non-empty element is found. After that,
        // ReadElementContentAsString moves the reader past each element it consumes, and
        // Read moves it past any other node.
        bool firstRead = true;
        while (true)
        {
            if (firstRead && !reader.Read())
            {
                return properties;
            }

            if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
            {
                firstRead = false;

                string name = reader.Name;
                string value = reader.ReadElementContentAsString();
                // Elements with this name are skipped and not added to the result.
                if (name != StringLookup.GetString(-588333331))
                {
                    properties.Add(name, value);
                }
            }
            else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == StringLookup.GetString(-588459356))
            {
                break;
            }
            else if (!firstRead && !reader.Read())
            {
                return properties;
            }
        }

        // Moves past the closing element so the caller continues after the property block.
        reader.Read();
        return properties;
    }

    /// <summary>
    /// Returns any properties in the response.
    /// </summary>
    /// <param name="response">Web response.</param>
    /// <returns>Properties.</returns>
    internal static NameValueCollection GetProperties(HttpWebResponse response)
    {
        return GetPrefixedNameValueHeaders(response, StringLookup.GetString(-588368900));
    }

    /// <summary>
    /// Gets the named property values.
    /// </summary>
    /// <param name="response">Web response.</param>
    /// <param name="name">Property name.</param>
    /// <returns>The named property values in the response.</returns>
    internal static string[] GetPropertyValues(HttpWebResponse response, string name)
    {
        return response.Headers.GetValues(StringLookup.GetString(-588368900) + name);
    }

    /// <summary>
    /// Retrieves a single-valued header from an HTTP response.
    /// </summary>
    /// <param name="response">HTTP web response.</param>
    /// <returns>The value of the header in <paramref name="response"/>, or null.</returns>
    internal static string GetSingleHeaderValue(HttpWebResponse response)
    {
        string[] headerValues = response.Headers.GetValues(StringLookup.GetString(-588340602));

        // Returns null both when the header is missing and when it holds more than one value.
        if (headerValues != null && headerValues.Length == 1)
        {
            return headerValues[0];
        }

        return null;
    }

    /// <summary>
    /// Deserializes service properties from an xml stream.
    /// </summary>
    /// <param name="stream">The xml stream to deserialize from.</param>
    /// <returns>The deserialized object.</returns>
    internal static ErrorDetailsReader ParseServiceProperties(Stream stream)
    {
        using (XmlReader reader = XmlReader.Create(stream))
        {
            XDocument xmlDoc = XDocument.Load(reader);
            return ErrorDetailsReader.FromXDocument(xmlDoc);
        }
    }

    /// <summary>
    /// Returns any prefixed headers from the response.
    /// </summary>
    /// <param name="response">Web response.</param>
    /// <param name="prefix">Header prefix.</param>
    /// <returns>Name value collection representing the prefixed headers.</returns>
    private static NameValueCollection GetPrefixedNameValueHeaders(HttpWebResponse response, string prefix)
    {
        NameValueCollection container = new NameValueCollection();
        int length = prefix.Length;

        var headers = response.Headers;
        for (int i = 0; i < headers.Count; ++i)
        {
            string headerKey = headers.GetKey(i);
            // Matching ignores case, and the prefix is cut off the key. For example, with prefix
            // "p-", header "P-Name: a, b" adds "Name" twice, once for each value.
            if (headerKey.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                string[] values = headers.GetValues(headerKey);
                for (int j = 0; j < values.Length; j++)
                {
                    container.Add(headerKey.Substring(length), values[j]);
                }
            }
        }

        return container;
    }
}
