namespace Rebex.IO
{
    /// <summary>
    /// D is 0, so an unassigned field of this type holds D.
    /// </summary>
    internal enum AU
    {
        D,
        C,
        O
    }
}
