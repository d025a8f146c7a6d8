/*
 * Static entry points for reading a storage HttpWebResponse, keeping no state of their own. Some
 * forward directly to ResponseParser, some read a single header whose name comes from
 * StringLookup, and the rest wrap a given stream or the response stream in a MonitoredStream,
 * FeedReader or HashingStream. Each factory call creates a new wrapper object.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using Microsoft.WindowsAzure.StorageClient;

internal static class ResponseHelpers
{
    public static StorageExtendedErrorInformation GetExtendedErrorInfo(HttpWebResponse response)
    {
        return ResponseParser.wfu(response);
    }

    public static NameValueCollection GetHeaders(
    HttpWebResponse response)
    {
        return ResponseParser.wfw(response);
    }

    public static string[] GetHeaderValues(HttpWebResponse response, string name1)
    {
        return ResponseParser.wfx(response, name1);
    }

    public static string GetResponseText(HttpWebResponse response)
    {
        return ResponseParser.wgb(response);
    }

    public static string GetHeaderText(HttpWebResponse response)
    {
        return response.Headers[StringLookup.GetString(-588335881)];
    }

    public static DateTime GetLastModified(HttpWebResponse response)
    {
        // A missing header yields null here, and that null is passed straight to
        // ParseInvariantDateTime, which decides how to handle it.
        string value5 = response.Headers[StringLookup.GetString(-588335927)];

        return InvariantDateTimeExtensions.ParseInvariantDateTime(value5);
    }

    public static string GetSecondaryHeader(HttpWebResponse response)
    {
        return response.Headers[StringLookup.GetString(-588336550)];
    }

    public static MonitoredStream CreateMonitoredStream(Stream stream1)
    {
        return new MonitoredStream(stream1);
    }

    public static MonitoredStream CreateMonitoredResponseStream(HttpWebResponse source)
    {
        return new MonitoredStream(source.GetResponseStream());
    }

    public static FeedReader CreateCountingStream(Stream stream2)
    {
        return new FeedReader(stream2);
    }

    public static FeedReader CreateCountingResponseStream(HttpWebResponse response)
    {
        return new FeedReader(response.GetResponseStream());
    }

    public static HashingStream CreateHashingStream(Stream stream3)
    {
        return new HashingStream(stream3);
    }

    public static HashingStream CreateHashingResponseStream(HttpWebResponse response)
    {
        return new HashingStream(response.GetResponseStream());
    }

    public static ErrorDetailsReader ReadErrorDetails(Stream stream4)
    {
        return ResponseParser.wgc(stream4);
    }
}
