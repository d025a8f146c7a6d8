/*
 * Splits and rebuilds URIs whose path holds an optional application-root segment followed by a
 * first segment. SplitSegments picks that first segment (index 2 of Uri.Segments with an app root,
 * else 1) and joins what follows as the rest. SplitBase resolves the first segment onto the root
 * from GetAppRoot, giving the base that GetBaseUri, GetPathPrefix and GetFullPathPrefix build on.
 * CombineUriPath joins a path to a base, either rebasing a matching absolute URI or appending an
 * escaped relative path. Argument names, schemes and some path pieces come from StringLookup, and
 * error texts from ErrorMessages.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.IO;
using System.Xml.XPath;
internal static class UriHelper
{
    /// <summary>
    /// Used by GetPathSegment to split AbsolutePath on '/'.
    /// </summary>
    public static readonly char[] SlashSeparators = new char[] { '/' };
    public static readonly char[] DotSeparators = new char[] { '.' };
    internal static string GetFirstSegment( System.Uri uri, bool hasAppRoot)
    {
        string first;
        string rest;
        SplitSegments( uri, hasAppRoot, out first, out rest );
        return first;
    }
    internal static string GetRemainingPath( System.Uri uri, bool hasAppRoot)
    {
        string first;
        string rest;
        SplitSegments( uri, hasAppRoot, out first, out rest );
        return rest;
    }
    internal static string GetBaseUri( System.Uri uri, bool hasAppRoot)
    {
        string first;
        System.Uri baseUri;
        SplitBase( uri, hasAppRoot, out first, out baseUri );
        return baseUri.AbsoluteUri;
    }
    internal static string GetPathPrefix( System.Uri uri, string separator, bool hasAppRoot)
    {
        ArgumentValidator.NotNull( StringLookup.GetString( -588335299 ), uri );
        // An empty separator is rejected; with one, EndsWith would match every string.
        ArgumentValidator.NotNullOrEmpty( StringLookup.GetString( -588339266 ), separator );
        string relative;
        int index;
        string first;
        System.Uri baseUri;
        System.Uri relativeUri;
        SplitBase( uri, hasAppRoot, out first, out baseUri );
        relativeUri = baseUri.MakeRelativeUri( uri );
        relative = relativeUri.OriginalString;
        // Dropping a trailing separator lets LastIndexOf find the separator before the last
        // segment: e.g. with '/', the relative string "b/c/" becomes "b/c" and yields the prefix
        // "b/".
        if ( relative.EndsWith( separator ) )
        {
            relative = relative.Substring( 0, ( relative.Length - separator.Length ) );
        }
        string prefix = null;
        if ( string.IsNullOrEmpty( relative ) )
        {
            prefix = ( first + separator );
        }
        else
        {
            index = relative.LastIndexOf( separator );
            // With no separator in the relative string (-1), or only one at its start (0), the
            // prefix falls back to the first segment plus the separator.
            if ( ( index <= 0 ) )
            {
                prefix = ( first + separator );
            }
            else
            {
                prefix = relative.Substring( 0, ( index + separator.Length ) );
            }
        }
        return prefix;
    }
    internal static string GetFullPathPrefix( System.Uri uri, string separator, bool hasAppRoot)
    {
        string prefix = GetPathPrefix( uri, separator, hasAppRoot );
        // The prefix is resolved onto the app root, not onto the base that includes the first
        // segment.
        System.Uri full = ResolveAppPath( new System.Uri( GetAppRoot( uri, new System.Nullable<bool>( hasAppRoot ) ) ), prefix );
        return full.AbsoluteUri;
    }
    internal static string GetAppRootFromString( string uriString, System.Nullable<bool> hasAppRoot)
    {
        return GetAppRoot( new System.Uri( uriString ), hasAppRoot );
    }
    internal static string GetAppRoot( System.Uri uri, System.Nullable<bool> hasAppRoot)
    {
        // When the caller does not say, ArgumentValidator.IsHostedInApp decides from the URI
        // itself.
        if ( ( !(hasAppRoot.HasValue) ) )
        {
            hasAppRoot = new System.Nullable<bool>( ArgumentValidator.IsHostedInApp( uri ) );
        }
        if ( ( hasAppRoot.Value ) )
        {
            string root;
            string[] segments = uri.Segments;
            if ( ( segments.Length < 2 ) )
            {
                string message = string.Format( System.Globalization.CultureInfo.CurrentCulture, ErrorMessages.InvalidBaseUri(), uri.AbsoluteUri );
                throw new System.ArgumentException( message, StringLookup.GetString( -588335510 ) );
            }
            root = ( ( uri.GetLeftPart( System.UriPartial.Authority ) + StringLookup.GetString( -588468793 ) ) + segments[1] );
            string untrimmed = root;
            char[] trimChars = new System.Char[1];
            trimChars[0] = '/';
            root = untrimmed.Trim( trimChars );
            return root;
        }
        // Without an app root, the root is just scheme, user info, host and port.
        return uri.GetLeftPart( System.UriPartial.Authority );
    }
    internal static System.Uri ResolveAppPath( System.Uri baseUri, string path)
    {
        return CombineUriPath( baseUri, path, StringLookup.GetString( -588468793 ) );
    }
    internal static System.Uri CombineUriPath( System.Uri baseUri, string path, string separator)
    {
        System.Uri absolute;
        if ( System.Uri.TryCreate( path, System.UriKind.Absolute, out absolute ) )
        {
            // Only absolute URIs with one of the two looked-up schemes are handled here; other
            // absolute strings fall through and are appended as text.
            if ( ( absolute.Scheme == StringLookup.GetString( -588504764 ) ) || ( absolute.Scheme == StringLookup.GetString( -588429339 ) ) )
            {
                if ( baseUri.IsBaseOf( absolute ) )
                {
                    return absolute;
                }
                System.Uri pathUri;
                pathUri = new System.Uri( path );
                // AbsolutePath starts with '/', so it replaces the base's whole path, keeping only
                // the base's scheme and authority.
                return new System.Uri( baseUri, pathUri.AbsolutePath );
            }
        }
        System.UriBuilder builder = new System.UriBuilder( baseUri );
        string combined;
        // Adds the separator only when the base path lacks a trailing one, so the two are not
        // doubled.
        if ( builder.Path.EndsWith( separator ) )
        {
            combined = path;
        }
        else
        {
            combined = ( separator + path );
        }
        string escaped = System.Uri.EscapeUriString( combined );
        builder.Path += escaped;
        return builder.Uri;
    }
    internal static string GetPathSegment( System.Uri uri, bool hasAppRoot)
    {
        // "/app/a/b" splits into "", "app", "a", "b", so parts[2] is the segment after the app
        // root.
        if ( hasAppRoot )
        {
            string[] parts = uri.AbsolutePath.Split( SlashSeparators );
            if ( ( parts.Length < 3 ) )
            {
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
                string format = ErrorMessages.InvalidPathFormat();
                string message = String.Format( culture, format, uri.AbsoluteUri );
                throw new System.InvalidOperationException( message );
            }
            return parts[2];
        }
        // Without an app root, this returns the whole path without its leading slash, e.g.
        // "app/a/b", not just one segment.
        return uri.AbsolutePath.Substring( 1 );
    }
    internal static string BuildVirtualPath( IPathProvider provider, string name)
    {
        string appName = provider.GetApplicationName();
        if ( ( appName == null ) )
        {
            string message = string.Format( System.Globalization.CultureInfo.CurrentCulture, ErrorMessages.ApplicationNameMissing() );
            throw new System.InvalidOperationException( message );
        }
        // No separator is inserted between appName and name.
        return ( ( StringLookup.GetString( -588468793 ) + appName ) + name );
    }
    internal static string GetPathName( System.Uri uri, bool hasAppRoot)
    {
        return GetPathSegment( uri, hasAppRoot );
    }
    private static void SplitBase( System.Uri uri, bool hasAppRoot, out string first, out System.Uri baseUri)
    {
        first = GetFirstSegment( uri, hasAppRoot );
        // The base is the app root with the first segment appended; GetPathPrefix later makes the
        // full URI relative to it.
        baseUri = ResolveAppPath( new System.Uri( GetAppRoot( uri, new System.Nullable<bool>( hasAppRoot ) ) ), first );
    }
    private static void SplitSegments( System.Uri uri, bool hasAppRoot, out string first, out string rest)
    {
        ArgumentValidator.NotNull( StringLookup.GetString( -588335769 ), uri );
        string[] segments = uri.Segments;
        // Segments[0] is always "/", so index 1 is the first path segment, and with an app root
        // index 2 is the one after it.
        int index = ( hasAppRoot ? 2 : 1 );
        int restStart = ( index + 1 );
        if ( ( ( ( segments.Length ) - 1 ) < index ) )
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            string format = ErrorMessages.InvalidUriSegments();
            string message = String.Format( culture, format, uri );
            throw new System.ArgumentException( message, StringLookup.GetString( -588368648 ) );
        }
        if ( ( ( ( segments.Length ) - 1 ) == index ) )
        {
            string last = segments[index];
            if ( ( last[( last.Length - 1 )] == '/' ) )
            {
                string untrimmed = last;
                char[] trimChars = new System.Char[1];
                trimChars[0] = '/';
                first = untrimmed.Trim( trimChars );
                rest = string.Empty;
            }
            else
            {
                // A last segment without a trailing '/' is treated as the rest, e.g. a file name,
                // and the first segment comes from the lookup.
                first = StringLookup.GetString( -588425463 );
                rest = last;
            }
        }
        else
        {
            string segment = segments[index];
            char[] trimChars = new System.Char[1];
            trimChars[0] = '/';
            first = segment.Trim( trimChars );
            string[] remaining = new System.String[( segments.Length - restStart )];
            System.Array.Copy( segments, restStart, remaining, 0, remaining.Length );
            rest = string.Concat( remaining );
        }
    }
}
