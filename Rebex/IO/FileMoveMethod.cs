namespace Rebex.IO
{
    /// <summary>
    /// Begin is 0, so an unassigned field of this type holds Begin.
    /// </summary>
    internal enum FileMoveMethod
    {
        Begin,
        Current,
        End
    }
}
