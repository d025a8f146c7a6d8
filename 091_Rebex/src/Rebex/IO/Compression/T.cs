namespace Rebex.IO.Compression
{
    /// <summary>
    /// The last EO parameter is typed N, a [Flags] enum, so combined values are accepted.
    /// </summary>
    internal interface T
    {
        V NO
        {
            get;
        }

        void EO(byte[] D, int C, int O, N A);

        int SO(byte[] D, int C, int O);

        int VO();
    }
}
