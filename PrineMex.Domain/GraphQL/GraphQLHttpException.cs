/*
 * Exception raised for an HTTP response that a GraphQL request did not expect; it keeps that
 * response for whoever catches it.
 */
using System;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.GraphQL
{
    /// <summary>
    /// Exceptions occurring from graphql using the http protocol
    /// </summary>
    [ComVisible(false)]
    public class GraphQLHttpException : Exception
    {
        public HttpResponseMessage HttpResponseMessage { get; }

        /// <summary>
        /// The ?. lets the base message build even from null; the body then throws
        /// ArgumentNullException.
        /// </summary>
        public GraphQLHttpException(HttpResponseMessage httpResponseMessage)
            : base($"Unexpected {nameof(HttpResponseMessage)} with code: {httpResponseMessage?.StatusCode}")
            => HttpResponseMessage = httpResponseMessage ?? throw new ArgumentNullException(nameof(httpResponseMessage));
    }
}
