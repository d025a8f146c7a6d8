using System;

/// <summary>
/// Provides helper methods to manipulate Uris.
/// </summary>
internal static class RelativeUriHelper
{
    /// <summary>
    /// Base Uri used to parse fragments.
    /// </summary>
    private static Uri baseUri = new Uri(StringLookup.GetString(-588395040), UriKind.Absolute);

    /// <summary>
    /// Combines a base Uri with a target Uri.
    /// </summary>
    /// <param name="baseUri">Base Uri for combination.</param>
    /// <param name="targetUri">Target Uri for combination.</param>
    /// <returns>Combined Uri.</returns>
    internal static Uri Combine(Uri baseUri, Uri targetUri)
    {
        return new Uri(baseUri, targetUri);
    }

    /// <summary>
    /// Converts the specified absolute Uri to a relative Uri.
    /// </summary>
    /// <param name="absoluteUri">Absolute Uri to convert.</param>
    /// <returns>Relative Uri.</returns>
    internal static Uri NormalizeUri(Uri absoluteUri)
    {
        // Returns the same instance when its escaped serialization equals the original string.
        // Otherwise a new Uri is built from the escaped form.
        string relativeUriString = absoluteUri.GetComponents(UriComponents.SerializationInfoString, UriFormat.UriEscaped);
        if (String.CompareOrdinal(absoluteUri.OriginalString, relativeUriString) == 0)
        {
            return absoluteUri;
        }

        return new Uri(relativeUriString, UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Gets the fragment component of a Uri.
    /// </summary>
    /// <param name="uri">Uri to parse.</param>
    /// <returns>The fragment component of the Uri.</returns>
    internal static string GetFragment(string uri)
    {
        // Fragment includes the leading '#'. It is empty when the string has no fragment.
        return new Uri(baseUri, uri).Fragment;
    }
}
