using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

/// <summary>
/// Provides helper methods for the construction of http requests.
/// </summary>
internal static class WebRequestFactory
{
    #region Methods

    /// <summary>
    /// Creates a request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateRequest(Uri uri, Int32 timeout)
    {
        return RequestHelper.CreateRequest(uri, timeout, null);
    }

    /// <summary>
    /// Creates a raw request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateRawRequest(Uri uri, Int32 timeout)
    {
        return RequestHelper.CreateRawRequest(uri, timeout, null);
    }

    /// <summary>
    /// Creates a stream request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateStreamRequest(Uri uri, Int32 timeout)
    {
        return RequestHelper.CreateStreamRequest(uri, timeout, null);
    }

    /// <summary>
    /// Creates a batch request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateBatchRequest(Uri uri, Int32 timeout)
    {
        return RequestHelper.CreateBatchRequest(uri, timeout, null);
    }

    /// <summary>
    /// Applies the given settings to the request.
    /// </summary>
    /// <param name="request">The request to configure.</param>
    /// <param name="settings">The settings to apply.</param>
    public static void ApplyRequestSettings(HttpWebRequest request, RequestSettings settings)
    {
        RequestHelper.ApplyRequestSettings(request, settings);
    }

    /// <summary>
    /// Adds the given headers to the request.
    /// </summary>
    /// <param name="request">The HttpWebRequest in which to add headers.</param>
    /// <param name="headers">Data to use in the headers.</param>
    public static void ApplyHeaders(HttpWebRequest request, NameValueCollection headers)
    {
        RequestHelper.ApplyHeaders(request, headers);
    }

    /// <summary>
    /// Adds a single header to the request.
    /// </summary>
    /// <param name="request">The HttpWebRequest in which to add the header.</param>
    /// <param name="name">Name of the header.</param>
    /// <param name="value">Value of the header.</param>
    public static void AddHeader(HttpWebRequest request, string name, string value)
    {
        RequestHelper.AddHeader(request, name, value);
    }

    /// <summary>
    /// Applies the request policy of the given settings to the request.
    /// </summary>
    /// <param name="request">The request to configure.</param>
    /// <param name="settings">The settings to apply.</param>
    public static void ApplyRequestPolicy(HttpWebRequest request, RequestSettings settings)
    {
        RequestHelper.ApplyRequestPolicy(request, settings);
    }

    /// <summary>
    /// Creates a query request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="summary">Optional feed summary whose values are added to the query.</param>
    /// <param name="flags">Flags controlling the query.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateQueryRequest(Uri uri, Int32 timeout, FeedSummary summary, QueryFlags flags)
    {
        // Each builder call starts from a fresh QueryBuilder, so parameters never leak between
        // requests; this first parameter is always sent, whatever the summary or flags.
        QueryBuilder query = new QueryBuilder();
        query.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588339260));

        // A null summary is allowed and only drops the summary-derived parameters; each of its
        // values is added only when present, so absent values are omitted rather than sent empty.
        if (summary != null)
        {
            if (summary.GetFeedId() != null)
            {
                query.AddParameter(StringLookup.GetString(-588339245), summary.GetFeedId());
            }

            if (summary.GetETag() != null)
            {
                query.AddParameter(StringLookup.GetString(-588339236), summary.GetETag());
            }

            Nullable<int> itemCount = summary.GetItemCount();
            if (itemCount.HasValue)
            {
                // The count is read a second time here; the call is expected to return the same
                // value that was just checked for HasValue.
                query.AddParameter(StringLookup.GetString(-588339287), summary.GetItemCount().ToString());
            }
        }

        // Only the Expand bit is tested; any other bits in flags have no effect on this query.
        if ((flags & QueryFlags.Expand) != 0)
        {
            query.AddParameter(StringLookup.GetString(-588424904), StringLookup.GetString(-588449264));
        }

        // The method is set after BuildRequest returns, so it overrides whatever method the helper
        // gives the request.
        HttpWebRequest request = BuildRequest(uri, timeout, query);
        request.Method = StringLookup.GetString(-588463523);
        return request;
    }

    /// <summary>
    /// Creates a request without query parameters.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateEmptyRequest(Uri uri, Int32 timeout)
    {
        HttpWebRequest request = BuildRequest(uri, timeout, null);
        // This request shares its method string with CreatePostRequest; it differs only in having
        // no query parameters.
        request.Method = StringLookup.GetString(-588463573);
        return request;
    }

    /// <summary>
    /// Creates a request carrying the given value as a query parameter.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="value">The value to pass.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreatePostRequest(Uri uri, Int32 timeout, string value)
    {
        QueryBuilder query = new QueryBuilder();
        // A null value is passed straight to AddParameter; how it is encoded depends on
        // QueryBuilder.
        query.AddParameter(StringLookup.GetString(-588336580), value);
        HttpWebRequest request = BuildRequest(uri, timeout, query);
        request.Method = StringLookup.GetString(-588463573);
        return request;
    }

    /// <summary>
    /// Creates a request for a range.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="start">Optional start of the range.</param>
    /// <param name="count">Optional size of the range.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateRangeRequest(Uri uri, Int32 timeout, Nullable<int> start, Nullable<int> count)
    {
        QueryBuilder query = new QueryBuilder();
        if (start.HasValue)
        {
            // Nullable<int>.ToString() yields the number in the current culture, for example "20"
            // for a start of 20; it is called only when a value is present, because an empty
            // Nullable would format as an empty string.
            query.AddParameter(StringLookup.GetString(-588336627), start.ToString());
        }

        if (count.HasValue)
        {
            query.AddParameter(StringLookup.GetString(-588335619), count.ToString());
        }

        HttpWebRequest request = BuildRequest(uri, timeout, query);
        request.Method = StringLookup.GetString(-588463523);
        return request;
    }

    /// <summary>
    /// Creates a filtered request.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="start">Optional start position.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateFilteredRequest(Uri uri, Int32 timeout, Nullable<int> start)
    {
        QueryBuilder query = new QueryBuilder();
        // This fixed parameter is always present, so the request carries a query string even when
        // start is null.
        query.AddParameter(StringLookup.GetString(-588336415), StringLookup.GetString(-588448991));
        if (start.HasValue)
        {
            query.AddParameter(StringLookup.GetString(-588336627), start.ToString());
        }

        HttpWebRequest request = BuildRequest(uri, timeout, query);
        request.Method = StringLookup.GetString(-588463523);
        return request;
    }

    /// <summary>
    /// Creates a paged request without a page size.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="page">Optional page value.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateLimitedRequest(Uri uri, Int32 timeout, Nullable<int> page)
    {
        // A null count means the page-size parameter is simply left out of the query.
        return CreatePagedRequest(uri, timeout, page, null);
    }

    /// <summary>
    /// Creates a paged request.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="page">Optional page value.</param>
    /// <param name="count">Optional page size.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreatePagedRequest(Uri uri, Int32 timeout, Nullable<int> page, Nullable<int> count)
    {
        QueryBuilder query = new QueryBuilder();
        // Page size is added before page; parameter order follows the order of these AddParameter
        // calls.
        if (count.HasValue)
        {
            query.AddParameter(StringLookup.GetString(-588335619), count.ToString());
        }

        if (page.HasValue)
        {
            query.AddParameter(StringLookup.GetString(-588335636), page.ToString());
        }

        HttpWebRequest request = BuildRequest(uri, timeout, query);
        // Paged requests use a different method string from the range and filtered requests above.
        request.Method = StringLookup.GetString(-588463604);
        return request;
    }

    /// <summary>
    /// Creates a request carrying a value and a count.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <param name="value">The value to pass.</param>
    /// <param name="count">The count to pass.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateSortedRequest(Uri uri, Int32 timeout, string value, int count)
    {
        QueryBuilder query = new QueryBuilder();
        // Both parameters are required here; unlike the range request, count is a plain int and is
        // always sent, including zero.
        query.AddParameter(StringLookup.GetString(-588336580), value);
        query.AddParameter(StringLookup.GetString(-588335619), count.ToString());
        HttpWebRequest request = BuildRequest(uri, timeout, query);
        // This method string is used by no other builder in this class.
        request.Method = StringLookup.GetString(-588463589);
        return request;
    }

    /// <summary>
    /// Creates a cached request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateCachedRequest(Uri uri, Int32 timeout)
    {
        return RequestHelper.CreateCachedRequest(uri, timeout);
    }

    /// <summary>
    /// Creates an uncached request for the given URI.
    /// </summary>
    /// <param name="uri">URI of the host to request data from.</param>
    /// <param name="timeout">Timeout (in milliseconds) of the web request.</param>
    /// <returns>The created request.</returns>
    public static HttpWebRequest CreateUncachedRequest(Uri uri, Int32 timeout)
    {
        return RequestHelper.CreateUncachedRequest(uri, timeout);
    }

    /// <summary>
    /// Writes the request body from the given reader to the stream.
    /// </summary>
    /// <param name="reader">The source of the body.</param>
    /// <param name="stream">The target stream.</param>
    public static void WriteRequestBody(ErrorDetailsReader reader, Stream stream)
    {
        RequestHelper.WriteRequestBody(reader, stream);
    }

    /// <summary>
    /// Create the XML payload as a byte array.
    /// </summary>
    /// <param name="value">The value to write into the payload.</param>
    /// <returns>
    /// The bytes of the created XML data.
    /// </returns>
    static public byte[] BuildXmlPayload(string value)
    {
        // Set the writer settings
        XmlWriterSettings settings = new XmlWriterSettings();
        // UTF-8 is written with a byte order mark by default, so the returned bytes may start with
        // one.
        settings.Encoding = System.Text.Encoding.UTF8;
        // Entitize writes line breaks inside the value as character references, so they survive
        // parsing on the receiving side without being normalized.
        settings.NewLineHandling = NewLineHandling.Entitize;
        byte[] byteData = null;

        // Write the XML to a local MemoryStream
        using (MemoryStream dataStream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(dataStream, settings))
            {
                writer.WriteStartElement(StringLookup.GetString(-588336155));
                writer.WriteElementString(StringLookup.GetString(-588336232), value);
                // WriteEndDocument closes the still-open root element, so no separate
                // WriteEndElement is needed.
                writer.WriteEndDocument();
                writer.Close();
            }

            // ToArray is read only after the writer is disposed, because the writer buffers output
            // and flushes it to the stream only on close.
            byteData = dataStream.ToArray();
        }

        return byteData;
    }

    private static HttpWebRequest BuildRequest(Uri uri, Int32 timeout, QueryBuilder query)
    {
        return RequestHelper.BuildRequest(uri, timeout, query);
    }

    #endregion Methods
}
