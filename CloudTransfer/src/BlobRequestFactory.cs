/*
 * Builds HttpWebRequest objects for the storage client's operations. Most builders collect query
 * parameters in a QueryBuilder and create the request through the private CreateRequest or another
 * RequestHelper factory. They then set the HTTP method and headers from StringLookup keys and
 * usually pass the request with the account name to RequestHelper.aaiq. Modified-since dates are
 * mostly routed through AddIfModifiedSince, which converts them to UTC. Several builders write
 * values back into the BlobProperties they receive, and WriteBlockListXml serializes block names
 * as XML onto a caller's stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Xml;
using System.Collections.Specialized;
using System.IO;
using System.Globalization;
using Microsoft.WindowsAzure.StorageClient;

internal static class BlobRequestFactory
{
    public static HttpWebRequest BuildPutBlobRequest(Uri uri, int timeout, BlobProperties properties, BlobType blobType, string accountName, long pageBlobSize)
    {
      // Unspecified is rejected before any request object is created.
      if (blobType == BlobType.Unspecified)
        throw new InvalidOperationException(ErrorMessages.ahta());
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, null);
      obj.Method = StringLookup.GetString(-588463589);
      // Each of the five properties becomes a header only when non-null, so a null property sends
      // no header at all rather than an empty one.
      if (properties.gom() != null)
        obj.Headers.Add(HttpRequestHeader.CacheControl, properties.gom());
      if (properties.gow() != null)
        obj.ContentType = properties.gow();
      if (properties.gou() != null)
        obj.Headers.Add(HttpRequestHeader.ContentMd5, properties.gou());
      if (properties.goq() != null)
        obj.Headers.Add(HttpRequestHeader.ContentLanguage, properties.goq());
      if (properties.goo() != null)
        obj.Headers.Add(HttpRequestHeader.ContentEncoding, properties.goo());
      if (blobType == BlobType.PageBlob)
      {
        // A page blob request gets a zero content length, and its size travels in a header
        // instead.
        obj.ContentLength = 0L;
        // The same header name is written in both branches, and only its value (one of two lookup
        // strings) separates page blobs from every other type.
        obj.Headers.Add(StringLookup.GetString(-588423593), StringLookup.GetString(-588424414));
        // Invariant number formatting keeps the size text independent of the current culture, e.g.
        // 1048576 is written as exactly those digits.
        obj.Headers.Add(StringLookup.GetString(-588423619), pageBlobSize.ToString((IFormatProvider) NumberFormatInfo.InvariantInfo));
        // Writes the size back into the caller's BlobProperties, so the caller sees it after this
        // returns.
        properties.got(pageBlobSize);
      }
      else
        obj.Headers.Add(StringLookup.GetString(-588423593), StringLookup.GetString(-588424403));
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildLeaseRequest(Uri uri, int timeout, DateTime? ifModifiedSince, DeleteSnapshotOption option, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      // A modified-since date cannot be combined with a snapshot option other than None. The check
      // runs before anything is built, and the message names both conflicting inputs.
      if (ifModifiedSince.HasValue && option != DeleteSnapshotOption.None)
        throw new InvalidOperationException(string.Format(ErrorMessages.ahsa(), (object) StringLookup.GetString(-588424896), (object) StringLookup.GetString(-588426876)));
      // A null date adds nothing; otherwise the date becomes a query parameter, not a header.
      BlobRequestFactory.AddIfModifiedSince(qs, ifModifiedSince);
      // Uses RequestHelper.aaic rather than CreateRequest, unlike most builders here.
      HttpWebRequest obj = RequestHelper.aaic(uri, timeout, qs);
      RequestHelper.aaiq(obj, accountName);
      // None adds no header. The two snapshot options write the same header name with different
      // values, and both are added after the aaiq call.
      switch (option)
      {
        case DeleteSnapshotOption.IncludeSnapshots:
          obj.Headers.Add(StringLookup.GetString(-588424868), StringLookup.GetString(-588424904));
          break;
        case DeleteSnapshotOption.DeleteSnapshotsOnly:
          obj.Headers.Add(StringLookup.GetString(-588424868), StringLookup.GetString(-588424950));
          break;
      }
      return obj;
    }
    public static HttpWebRequest BuildConditionalRequest(Uri uri, int timeout, DateTime? ifModifiedSince, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      BlobRequestFactory.AddIfModifiedSince(qs, ifModifiedSince);
      // Same shape as BuildSetMetadataRequest and BuildBasicRequest; only the RequestHelper
      // factory differs (aaid here, aaie and aaif there).
      HttpWebRequest obj = RequestHelper.aaid(uri, timeout, qs);
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildBasicRequest(Uri uri, int timeout, string accountName)
    {
      // No query parameters: null is passed in place of a QueryBuilder.
      HttpWebRequest obj = RequestHelper.aaif(uri, timeout, null);
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static void SignRequest(HttpWebRequest request, RequestSettings settings)
    {
      // This method and the other short ones below only forward their arguments to RequestHelper
      // and add no logic of their own.
      RequestHelper.aaik(request, settings);
    }
    public static void AddQueryParameters(HttpWebRequest request, NameValueCollection metadata)
    {
      RequestHelper.aaim(request, metadata);
    }
    public static void AddHeader(HttpWebRequest request, string headerPrefix, string value)
    {
      RequestHelper.aain(request, headerPrefix, value);
    }
    public static HttpWebRequest BuildSetMetadataRequest(Uri uri, int timeout, DateTime? ifModifiedSince, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      BlobRequestFactory.AddIfModifiedSince(qs, ifModifiedSince);
      HttpWebRequest obj = RequestHelper.aaie(uri, timeout, qs);
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static void SignRequestLite(HttpWebRequest request, RequestSettings settings)
    {
      RequestHelper.aaip(request, settings);
    }
    public static void ApplyConditionHeader(HttpWebRequest request, ConditionType2 condition, string value)
    {
      RequestHelper.aais(request, condition, value);
    }
    public static void ApplyConditionDateHeader(HttpWebRequest request, ConditionType2 condition, DateTime value)
    {
      RequestHelper.aait(request, condition, value);
    }
    public static HttpWebRequest BuildListBlobsRequest(Uri uri, int timeout, ListBlobsOptions options)
    {
      // Starts from tw.iye() instead of a fresh QueryBuilder.
      QueryBuilder qs = tw.iye();
      // The copy, container, service, message, properties, queue, put-block and delete builders
      // use this same lookup key for their first parameter; only the value differs between them.
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588339260));
      // With null options the request carries only that first parameter.
      if (options != null)
      {
        if (options.ambm() != null)
          qs.AddParameter(StringLookup.GetString(-588339245), options.ambm());
        if (options.aljy() != null)
          qs.AddParameter(StringLookup.GetString(-588339266), options.aljy());
        if (options.ambq() != null)
          qs.AddParameter(StringLookup.GetString(-588339236), options.ambq());
        // A null count adds nothing; a count of 50 adds the text 50.
        int? value = options.ambo();
        if (value.HasValue)
          qs.AddParameter(StringLookup.GetString(-588339287), options.ambo().ToString());
        // The three bits are tested in a fixed order, and flag records whether a name has already
        // been written, so commas appear only between names. For example, Snapshots plus Metadata
        // yields two lookup strings joined by one comma, with no leading or trailing comma.
        if (options.alka() != ListingDetail.None)
        {
          StringBuilder stringBuilder = new StringBuilder();
          bool flag = false;
          if ((options.alka() & ListingDetail.Snapshots) == ListingDetail.Snapshots)
          {
            if (!flag)
              flag = true;
            else
              stringBuilder.Append(',');
            stringBuilder.Append(StringLookup.GetString(-588339314));
          }
          if ((options.alka() & ListingDetail.UncommittedBlobs) == ListingDetail.UncommittedBlobs)
          {
            if (!flag)
              flag = true;
            else
              stringBuilder.Append(',');
            stringBuilder.Append(StringLookup.GetString(-588339298));
          }
          if ((options.alka() & ListingDetail.Metadata) == ListingDetail.Metadata)
          {
            if (!flag)
              flag = true;
            else
              stringBuilder.Append(',');
            stringBuilder.Append(StringLookup.GetString(-588449264));
          }
          // This parameter is added whenever the detail value is not None. A value with none of
          // the three tested bits therefore sends it with an empty string.
          qs.AddParameter(StringLookup.GetString(-588424904), stringBuilder.ToString());
        }
      }
      // No aaiq call and no account name here; the request is returned with only its method set.
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463523);
      return obj;
    }
    public static HttpWebRequest BuildPutBlockListRequest(Uri uri, int timeout, string snapshotID, DateTime? ifModifiedSinceDateTime, ConditionType2 condition, string conditionValue, string accountName)
    {
      // With a date, the snapshot ID is extended with a lookup separator and the UTC date text
      // from RequestHelper.aaiw. The combined string is then sent as a header value rather than as
      // a query parameter.
      if (ifModifiedSinceDateTime.HasValue)
        snapshotID = snapshotID + StringLookup.GetString(-588427239) + RequestHelper.aaiw(ifModifiedSinceDateTime.Value.ToUniversalTime());
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, null);
      // Zero content length: this request is sent without a body.
      obj.ContentLength = 0L;
      obj.Method = StringLookup.GetString(-588463589);
      obj.Headers.Add(StringLookup.GetString(-588423847), snapshotID);
      // Each of the four conditions maps to its own header name carrying conditionValue unchanged;
      // any other ConditionType2 value adds no condition header.
      switch (condition)
      {
        case ConditionType2.IfUnmodifiedSince:
          obj.Headers.Add(StringLookup.GetString(-588334062), conditionValue);
          break;
        case ConditionType2.IfMatch:
          obj.Headers.Add(StringLookup.GetString(-588333879), conditionValue);
          break;
        case ConditionType2.IfNoneMatch:
          obj.Headers.Add(StringLookup.GetString(-588333847), conditionValue);
          break;
        case ConditionType2.IfModifiedSince:
          obj.Headers.Add(StringLookup.GetString(-588333907), conditionValue);
          break;
      }
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildGetBlobRequest(Uri uri, int timeout, DateTime? ifModifiedSince, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      BlobRequestFactory.AddIfModifiedSince(qs, ifModifiedSince);
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463523);
      // Only this builder skips aaiq when accountName is null; the other builders pass it through
      // as given.
      if (accountName != null)
        RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildGetBlobRangeRequest(Uri uri, int timeout, DateTime? ifModifiedSince, long rangeStart, long? rangeEnd, string accountName)
    {
      // Builds on BuildGetBlobRequest, so the range header is added after any aaiq call made
      // there.
      HttpWebRequest obj = BlobRequestFactory.BuildGetBlobRequest(uri, timeout, ifModifiedSince, accountName);
      string str1 = rangeStart.ToString();
      string str2 = string.Empty;
      // rangeEnd is treated as a length, not as an end offset. Start 100 with length 50 gives the
      // inclusive end 100 + 50 - 1 = 149. With no length the second value stays an empty string.
      if (rangeEnd.HasValue)
        str2 = (rangeStart + rangeEnd.Value - 1L).ToString();
      // Both numbers are placed into a two-placeholder format string from StringLookup, formatted
      // with the invariant culture.
      string str3 = string.Format((IFormatProvider) CultureInfo.InvariantCulture, StringLookup.GetString(-588423252), (object) str1, (object) str2);
      obj.Headers.Add(StringLookup.GetString(-588424421), str3);
      return obj;
    }
    public static HttpWebRequest BuildCopyBlobRequest(Uri uri, int timeout, DateTime? ifModifiedSince, TimeoutValue copyTimeout, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588424818));
      // copyTimeout is sent as a query value through its own ToString.
      qs.AddParameter(StringLookup.GetString(-588424802), copyTimeout.ToString());
      BlobRequestFactory.AddIfModifiedSince(qs, ifModifiedSince);
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463523);
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildCreateContainerRequest(Uri uri, int timeout, DateTime? ifModifiedSince, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588424440));
      BlobRequestFactory.AddIfModifiedSince(qs, ifModifiedSince);
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463523);
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildSetServicePropertiesRequest(Uri uri, int timeout, MessageInfo info, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588424943));
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      // Zero content length: info is sent only as a header value, added after the aaiq call.
      obj.ContentLength = 0L;
      obj.Method = StringLookup.GetString(-588463589);
      RequestHelper.aaiq(obj, accountName);
      obj.Headers.Add(StringLookup.GetString(-588424744), info.ToString());
      return obj;
    }
    public static HttpWebRequest BuildPutMessageRequest(Uri uri, int timeout, string value, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588424784));
      // value is passed as a query parameter, and no body is set here.
      qs.AddParameter(StringLookup.GetString(-588424772), value);
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463589);
      RequestHelper.aaiq(obj, accountName);
      return obj;
    }
    public static HttpWebRequest BuildPutBlobPropertiesRequest(Uri uri, int timeout, BlobProperties properties, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588424818));
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463589);
      RequestHelper.aaiq(obj, accountName);
      // The five properties are passed to RequestHelper.aair without null checks, unlike the
      // guarded Headers.Add calls in BuildPutBlobRequest.
      RequestHelper.aair(obj, StringLookup.GetString(-588424216), properties.gom());
      RequestHelper.aair(obj, StringLookup.GetString(-588424604), properties.gow());
      RequestHelper.aair(obj, StringLookup.GetString(-588424312), properties.gou());
      RequestHelper.aair(obj, StringLookup.GetString(-588424277), properties.goq());
      RequestHelper.aair(obj, StringLookup.GetString(-588424246), properties.goo());
      return obj;
    }
    public static void WriteBlockListXml(IEnumerable<NamedValue> items, Stream outputStream)
    {
      // XmlWriterSettings leaves CloseOutput false by default, so outputStream stays open after
      // the writer is disposed and remains the caller's to close.
      XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
      xmlWriterSettings.Encoding = Encoding.UTF8;
      using (XmlWriter output = XmlWriter.Create(outputStream, xmlWriterSettings))
      {
        output.WriteStartElement(StringLookup.GetString(-588425031));
        // Items are written in enumeration order, and each kind gets its own element name under
        // the root.
        foreach (NamedValue item in items)
        {
          if (item.GetValue() == ItemKind.Committed)
            output.WriteElementString(StringLookup.GetString(-588425079), item.GetName());
          else if (item.GetValue() == ItemKind.Uncommitted)
          {
            output.WriteElementString(StringLookup.GetString(-588425063), item.GetName());
          }
          else
          {
            // Any kind other than Committed, Uncommitted or Latest is skipped without writing
            // anything.
            if (item.GetValue() != ItemKind.Latest)
              continue;
            output.WriteElementString(StringLookup.GetString(-588339345), item.GetName());
          }
        }
        // WriteEndDocument closes the root element, and disposing the writer at the end of the
        // using block flushes the XML into the stream.
        output.WriteEndDocument();
      }
    }
    public static HttpWebRequest BuildSetQueuePropertiesRequest(Uri uri, int timeout, QueueProperties properties, string accountName)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588425150));
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.Method = StringLookup.GetString(-588463589);
      RequestHelper.aaiq(obj, accountName);
      // The two queue values take different routes: one goes through RequestHelper.aair, the other
      // is added directly to Headers.
      RequestHelper.aair(obj, StringLookup.GetString(-588424421), properties.abev().ToString());
      obj.Headers.Add(StringLookup.GetString(-588425143), properties.abex().ToString());
      return obj;
    }
    public static HttpWebRequest BuildPutBlockRequest(Uri uri, int timeout, BlobProperties properties, string accountName, long? pageBlobSize)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588465224));
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.ContentLength = 0L;
      obj.Method = StringLookup.GetString(-588463589);
      RequestHelper.aaiq(obj, accountName);
      // Page-size handling matches BuildPutBlobRequest: the size header is added and written back
      // into properties only when a size is given.
      if (pageBlobSize.HasValue)
      {
        obj.Headers.Add(StringLookup.GetString(-588423619), pageBlobSize.Value.ToString((IFormatProvider) NumberFormatInfo.InvariantInfo));
        properties.got(pageBlobSize.Value);
      }
      // Like BuildPutBlobPropertiesRequest, the properties are passed to aair without null checks.
      RequestHelper.aair(obj, StringLookup.GetString(-588424216), properties.gom());
      RequestHelper.aair(obj, StringLookup.GetString(-588424246), properties.goo());
      RequestHelper.aair(obj, StringLookup.GetString(-588424277), properties.goq());
      RequestHelper.aair(obj, StringLookup.GetString(-588424312), properties.gou());
      RequestHelper.aair(obj, StringLookup.GetString(-588424604), properties.gow());
      return obj;
    }
    /// <summary>
    /// Takes no account name and never calls aaiq, unlike most builders in this class.
    /// </summary>
    public static HttpWebRequest BuildDeleteBlobRequest(Uri uri, int timeout)
    {
      QueryBuilder qs = new QueryBuilder();
      qs.AddParameter(StringLookup.GetString(-588424387), StringLookup.GetString(-588426876));
      HttpWebRequest obj = BlobRequestFactory.CreateRequest(uri, timeout, qs);
      obj.ContentLength = 0L;
      obj.Method = StringLookup.GetString(-588463589);
      return obj;
    }
    public static HttpWebRequest CreateGetRequest(Uri uri, int timeout)
    {
      return RequestHelper.aaig(uri, timeout);
    }
    public static HttpWebRequest CreateHeadRequest(Uri uri, int timeout)
    {
      return RequestHelper.aaih(uri, timeout);
    }
    public static void WriteRequestBody(ErrorDetailsReader reader, Stream outputStream)
    {
      RequestHelper.aaii(reader, outputStream);
    }
    private static void AddIfModifiedSince(QueryBuilder qs, DateTime? ifModifiedSince)
    {
      // A null date adds no parameter.
      if (!ifModifiedSince.HasValue)
        return;
      // The date is converted to UTC first, so 14:00 local time in a UTC+2 zone is written as
      // 12:00.
      qs.AddParameter(StringLookup.GetString(-588426876), RequestHelper.aaiw(ifModifiedSince.Value.ToUniversalTime()));
    }
    private static HttpWebRequest CreateRequest(Uri uri, int timeout, QueryBuilder qs)
    {
      // Every builder that calls this goes through RequestHelper.aaia; qs may be null when there
      // are no parameters.
      return RequestHelper.aaia(uri, timeout, qs);
    }
}
