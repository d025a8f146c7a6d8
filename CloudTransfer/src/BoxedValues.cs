/// <summary>
/// Shared boxed values and key objects.
/// </summary>
internal static class BoxedValues
{
    /// <summary>
    /// Three distinct object instances used as identity keys, each equal only to itself.
    /// </summary>
    internal static readonly object KeyFirst = new object();

    internal static readonly object KeySecond = new object();

    internal static readonly object KeyThird = new object();

    private static readonly object True = true;

    private static readonly object False = false;

    /// <summary>
    /// Returns one of two cached boxes, so repeated calls don't allocate a new object.
    /// </summary>
    internal static object Box(bool value)
    {
        if (!value)
        {
            return False;
        }

        return True;
    }
}
