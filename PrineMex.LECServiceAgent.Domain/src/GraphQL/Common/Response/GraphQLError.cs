/*
 * Represents one error from a GraphQL response, with its message and its source locations. Every
 * other JSON member of the error is captured raw in AdditionalEntries. AdditionalEntriesAsObject
 * turns those members into the typed GraphQLAdditionalEntries tree, and equality and hashing cover
 * all three properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    public class GraphQLError : IEquatable<GraphQLError>
    {
        public string Message { get; set; }
        public GraphQLLocation[] Locations { get; set; }
        /// <summary>
        /// Members with no matching property, such as path or extensions, are kept here as raw JSON
        /// by Newtonsoft's extension data.
        /// </summary>
        [JsonExtensionData] public JObject AdditionalEntries { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as GraphQLError);
        }

        public bool Equals(GraphQLError other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (!Equals(Message, other.Message))
                return false;
            if (!Equals(Locations, other.Locations))
                return false;
            if (!Equals(AdditionalEntries, other.AdditionalEntries))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The three hashes are chained with factor 397, and a null part counts as 0.
                return (((((Message != null ? Message.GetHashCode() : 0) * 397) ^
                          (Locations != null ? Locations.GetHashCode() : 0)) * 397) ^
                        (AdditionalEntries != null ? AdditionalEntries.GetHashCode() : 0));
            }
        }

        public static bool operator ==(GraphQLError error1, GraphQLError error2)
        {
            return EqualityComparer<GraphQLError>.Default.Equals(error1, error2);
        }

        public static bool operator !=(GraphQLError error1, GraphQLError error2)
        {
            return !(error1 == error2);
        }

        public override string ToString()
        {
            // Each location goes on its own line, and the additional entries are printed as
            // indented JSON.
            return
                $"|Error \n Message: {Message}\n Locations: {String.Join("\n", Locations.Select((l) => l.ToString()))}\n AdditionalEntries: {AdditionalEntries.ToString(Formatting.Indented)}";
        }

        public GraphQLAdditionalEntries AdditionalEntriesAsObject()
        {
            // Newtonsoft matches JSON names to properties case-insensitively, so lowercase path
            // and extensions keys bind to Path and Extensions.
            return AdditionalEntries.ToObject<GraphQLAdditionalEntries>();
        }
    }
}
