namespace Rebex.Net
{
    /// <summary>
    /// Byte-backed, so values must stay within 0-255. U, N and M share 30, and TC, JC, RC and KC
    /// share 60, so these names are indistinguishable at runtime.
    /// </summary>
    internal enum SshMessageNumber : byte
    {
        D = 1,
        C,
        O,
        A,
        T,
        J,
        R = 20,
        Q,
        U = 30,
        L,
        N = 30,
        V,
        Z = 32,
        I,
        B,
        M = 30,
        DC,
        WC = 50,
        YC,
        OC,
        AC,
        TC = 60,
        JC = 60,
        RC = 60,
        QC,
        KC = 60,
        UC,
        GC = 63,
        LC,
        NC,
        EC,
        SC = 80,
        VC,
        ZC,
        HC = 90,
        PC,
        IC,
        BC,
        FC,
        XC,
        MC,
        DW = 97,
        CW,
        WW,
        YW
    }
}
