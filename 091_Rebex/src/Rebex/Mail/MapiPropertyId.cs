namespace Rebex.Mail
{
    /// <summary>
    /// Every value is explicit and none is 0, so default(MapiPropertyId) matches no member.
    /// </summary>
    internal enum MapiPropertyId
    {
        D = 125,
        C = 4105,
        O = 4115,
        A = 3098,
        T = 3103,
        J = 3586,
        R = 3587,
        Q = 3588,
        U = 3613,
        L = 4094,
        N = 12289,
        V = 12295,
        Z = 14081,
        I = 14087,
        B = 14094,
        M = 14098
    }
}
