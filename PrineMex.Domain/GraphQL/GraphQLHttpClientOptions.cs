using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace PrineMex.Domain.GraphQL
{
    /// <summary>
    /// Configuration object of <see cref="GraphQLHttpClient"/>
    /// </summary> 
    [ComVisible(false)]
    public class GraphQLHttpClientOptions
    {
        /// <summary>
        /// Target Url
        /// </summary> 
        public Uri EndPoint { get; set; }
        /// <summary>
        /// JsonSerializerSettings of NewtonsoftJson
        /// </summary> 
        public JsonSerializerSettings JsonSerializerSettings { get; set; } = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = new List<JsonConverter> { new StringEnumConverter() }
        };
        /// <summary>
        /// Http configs
        /// </summary> 
        public HttpMessageHandler HttpMessageHandler { get; set; } = new HttpClientHandler();
        /// <summary>
        /// Gets or sets the media type.
        /// </summary>
        /// <value>
        /// The media type.
        /// </value>
        public MediaTypeHeaderValue MediaType { get; set; } = MediaTypeHeaderValue.Parse("application/json; charset=utf-8");
    }
}
