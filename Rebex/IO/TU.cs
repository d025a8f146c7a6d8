namespace Rebex.IO
{
    /// <summary>
    /// Explicit values 1 to 5; 0 has no member, unlike FileMoveMethod and UJO.
    /// </summary>
    internal enum TU
    {
        D = 1,
        C = 2,
        O = 3,
        A = 4,
        T = 5
    }
}
