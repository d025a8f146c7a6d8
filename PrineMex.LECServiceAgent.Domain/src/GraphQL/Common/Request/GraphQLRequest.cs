/*
 * Holds a GraphQL query with an optional operation name and variables, and compares requests by
 * value. Query and operation name compare as strings, while variables compare as a string-keyed
 * dictionary, entry by entry. The hash uses only query and operation name, so requests that differ
 * only in variables share a hash, which stays consistent with Equals.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Request
{
    public class GraphQLRequest : IEquatable<GraphQLRequest>
    {
        #region Fields

        private string _query;
        private string _operationName;
        private dynamic _variables;

        #endregion

        #region Constructors

        /// <summary>
        /// OperationName is not set here and stays null until assigned.
        /// </summary>
        public GraphQLRequest(string query, object variables = null)
        {
            Query = query;
            Variables = variables;
        }

        #endregion

        #region Properties

        public string Query
        {
            get => _query;
            set => _query = value;
        }

        public string OperationName
        {
            get => _operationName;
            set => _operationName = value;
        }

        public dynamic Variables
        {
            get => _variables;
            set => _variables = value;
        }

        #endregion

        #region Equality

        public override bool Equals(object obj)
        {
            // The as cast gives null for any other type, and the typed overload treats that as
            // unequal.
            return Equals(obj as GraphQLRequest);
        }

        public bool Equals(GraphQLRequest other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (!EqualityComparer<string>.Default.Equals(Query, other.Query))
                return false;
            if (!EqualityComparer<string>.Default.Equals(OperationName, other.OperationName))
                return false;
            // Variables go through DictionaryEquals rather than reference equality, so two
            // separately built variable dictionaries with the same entries still match.
            if (!DictionaryEquals(Variables, other.Variables))
                return false;            

            return true;
        }

        /// <summary>
        /// Both values are cast to dictionary views. Two nulls are equal and one null is not. The
        /// counts must then match, and each key of a must exist in b with a value equal by
        /// object.Equals. For example, {"id": 1} against {"id": 1L} is false, because a boxed long
        /// never equals a boxed int.
        /// </summary>
        private static bool DictionaryEquals(dynamic a, dynamic b)
        {
            ICollection<KeyValuePair<string, dynamic>> ad = (ICollection<KeyValuePair<string, dynamic>>) a;
            IDictionary<string, dynamic> bd = (IDictionary<string, dynamic>) b;
            if (bd is null && ad is null)
                return true;
            if (ad is null || bd is null)
                return false;
            // With dictionary inputs, equal counts plus every key of a being found in b mean both
            // hold the same key set.
            if (ad.Count != bd.Count)
                return false;
            foreach (var pair in ad)
            {
                if (!bd.TryGetValue(pair.Key, out var v1))
                    return false;
                if (!Equals(v1, pair.Value))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The factor 397 mixes the two hashes, and a null part counts as 0. Query null
                // with OperationName "x" gives 0 ^ hash("x").
                return ((Query != null ? Query.GetHashCode() : 0) * 397) ^
                       (OperationName != null ? OperationName.GetHashCode() : 0);
            }
        }

        public static bool operator ==(GraphQLRequest request1, GraphQLRequest request2)
        {
            // EqualityComparer handles nulls before calling Equals, so two null requests compare
            // equal.
            return EqualityComparer<GraphQLRequest>.Default.Equals(request1, request2);
        }

        public static bool operator !=(GraphQLRequest request1, GraphQLRequest request2)
        {
            return !(request1 == request2);
        }

        #endregion
    }
}
