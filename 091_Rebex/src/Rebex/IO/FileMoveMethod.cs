namespace Rebex.IO
{
    /// <summary>
    /// D is 0, so an unassigned field of this type holds D.
    /// </summary>
    internal enum FileMoveMethod
    {
        D,
        C,
        O
    }
}
