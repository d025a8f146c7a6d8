using System;
using System.Collections.Specialized;

/// <summary>
/// Holds the parts of an outgoing request (options, headers, target URL, optional timestamp) so
/// they can be copied independently of the live request.
/// </summary>
public sealed class RequestSnapshot
{
  private kr options;
  private NameValueCollection headers;
  private Uri url;
  private DateTime? timestamp;
  public RequestSnapshot()
  {
    SetOptions(new kr());
    SetHeaders(new NameValueCollection());
  }

  /// <summary>
  /// Copy constructor: options and headers get fresh containers, so later edits to the copy do not
  /// touch the original; the URL and timestamp are shared. Null headers on the source leave this
  /// copy's headers null.
  /// </summary>
  public RequestSnapshot(RequestSnapshot other)
  {
    SetOptions(new kr(other.GetOptions()));
    if (other.GetHeaders() != null)
    {
      SetHeaders(new NameValueCollection(other.GetHeaders()));
    }

    SetTimestamp(other.GetTimestamp());
    SetUrl(other.GetUrl());
  }

  public kr GetOptions()
  {
    return options;
  }

  internal void SetOptions(kr value)
  {
    options = value;
  }

  public NameValueCollection GetHeaders()
  {
    return headers;
  }

  internal void SetHeaders(NameValueCollection value)
  {
    headers = value;
  }

  public Uri GetUrl()
  {
    return url;
  }

  internal void SetUrl(Uri value)
  {
    url = value;
  }

  public DateTime? GetTimestamp()
  {
    return timestamp;
  }

  internal void SetTimestamp(DateTime? value)
  {
    timestamp = value;
  }
}
