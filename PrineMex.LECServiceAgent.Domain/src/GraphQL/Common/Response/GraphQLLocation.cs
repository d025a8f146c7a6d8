/*
 * Position of an error within a query, as unsigned line and column numbers, compared and hashed by
 * value.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    public class GraphQLLocation : IEquatable<GraphQLLocation>
    {
        #region Properties

        public uint Column { get; set; }
        public uint Line { get; set; }

        #endregion

        #region Equality

        public override bool Equals(object obj)
        {
            return Equals(obj as GraphQLLocation);
        }

        public bool Equals(GraphQLLocation other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Column is compared first, then Line; both must match.
            if (!EqualityComparer<uint>.Default.Equals(Column, other.Column))
                return false;
            if (!EqualityComparer<uint>.Default.Equals(Line, other.Line))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (int) Column;
                hash = (hash * 397) ^ (int) Line;
                return hash;
            }
        }

        public static bool operator ==(GraphQLLocation location1, GraphQLLocation location2)
        {
            // EqualityComparer handles nulls before calling Equals, so two null locations are
            // equal and a single null is not.
            return EqualityComparer<GraphQLLocation>.Default.Equals(location1, location2);
        }

        public static bool operator !=(GraphQLLocation location1, GraphQLLocation location2)
        {
            return !(location1 == location2);
        }

        #endregion

        public override string ToString()
        {
            return $"|Column {Line}:{Column} |";
        }
    }
}
