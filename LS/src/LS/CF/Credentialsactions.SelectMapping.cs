using System;
using LS.Enums;

namespace LS.CF
{
    public static partial class Credentialsactions
    {
        /// <summary>
        /// The credential picker (Scanning/Credentials/SelectCredential.aspx) posts its mapping kind as a
        /// CredentialMappingType (its select's values, by name); SelectLoad reads the short codes of the older picker.
        /// Other values (the codes themselves) stay as they are.
        /// </summary>
        private static string SelectMappingCode(string mtype)
        {
            CredentialMappingType type;
            if (!Enum.TryParse(mtype, true, out type))
                return mtype;
            switch (type)
            {
                case CredentialMappingType.WindowsComputer: return "windows";
                case CredentialMappingType.WorkgroupOrDomain: return "dom";
                case CredentialMappingType.IPRange: return "ipr";
                case CredentialMappingType.IPAddress: return "ip";
                case CredentialMappingType.Aws: return "aws";
                case CredentialMappingType.Office365: return "office365";
                case CredentialMappingType.Azure: return "azure";
                case CredentialMappingType.Intune: return "intune";
                default: return mtype;
            }
        }
    }
}
