namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// tblSoftwareUni.OSType: the service stamps a Windows (store) application 1 and a Linux package 3.
    /// </summary>
    public enum OsType
    {
        None = 0,
        Windows = 1,
        Linux = 3
    }
}
