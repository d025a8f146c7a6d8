/*
 * Static helpers for a Windows install: changing the default database password, writing a
 * connection string into a config file, generating random passwords, and encrypting or decrypting
 * the connectionStrings section of the config beside the running assembly. Configuration failures
 * are logged and swallowed rather than thrown. Callers therefore get no error signal from
 * SetConfigConnectionString or EncryptConnectionString.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.License;

namespace PrineMex.BL.Helper;
[SupportedOSPlatform("windows")]
public static partial class PasswordChanger
{
    #region Public Methods

    public static bool ChangeDefaultPassword(ref IDbConnection starterSqlCon, ref string connectionString, ILicenseCache licenseCache, InstallStatus installStatus, string whitelist)
    {
        // Both ref arguments are passed straight through, so any replacement connection or
        // connection string set by ChangePasswordNET reaches the caller.
        return ChangePasswordNET(ref starterSqlCon, ref connectionString, licenseCache, installStatus, whitelist);
    }

    internal static void SetConfigConnectionString(string configFilePath, string connectionStringName, string newConnString)
    {
        try
        {
            // Opens the given file as a standalone configuration rather than the process's own
            // config.
            var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configFilePath };
            var config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            // A missing entry name yields a null entry here, and the resulting exception is caught
            // and logged like any other.
            config.ConnectionStrings.ConnectionStrings[connectionStringName].ConnectionString = newConnString;
            config.Save();
        }
        catch (Exception e)
        {
            Logger.Info(e, StringTable.ConnectionStringCannotBeSaved);
        }
    }

    public static string GenerateRandomString(int length)
    {
        // A zero length returns an empty string; a negative length throws when the array is
        // allocated.
        char[] result = new char[length];

        // Each position draws from the current character group, then the group advances by one
        // CharacterGroup value and wraps back to Alphabetical at LastItem. The cycle repeats, so a
        // long result mixes the groups in turn.
        CharacterGroup randomSection = CharacterGroup.Alphabetical;

        for (int i = 0; i < length; i++)
        {
            switch (randomSection)
            {
                case CharacterGroup.Alphabetical:
                    {
                        // RandomNumberGenerator.GetInt32 draws from a cryptographic source with an
                        // exclusive upper bound, so every index stays inside its table.
                        result[i] = StringTable.alnum[RandomNumberGenerator.GetInt32(0, StringTable.alnum.Length)];
                        randomSection = randomSection + 1;
                        break;
                    }
                case CharacterGroup.Alphabetical2:
                    {
                        result[i] = StringTable.ALNUM[RandomNumberGenerator.GetInt32(0, StringTable.ALNUM.Length)];
                        randomSection = randomSection + 1;
                        break;
                    }
                case CharacterGroup.Numeric:
                    {
                        result[i] = StringTable.num[RandomNumberGenerator.GetInt32(0, StringTable.num.Length)];
                        randomSection = randomSection + 1;
                        break;
                    }
                case CharacterGroup.Special:
                    {
                        result[i] = StringTable.NonAlNum[RandomNumberGenerator.GetInt32(0, StringTable.NonAlNum.Length)];
                        randomSection = randomSection + 1;
                        break;
                    }
            }

            if (randomSection == CharacterGroup.LastItem)
            {
                randomSection = CharacterGroup.Alphabetical;
            }
        }

        return new string(result);
    }

    public static void EncryptConnectionString()
    {
        // The constant is appended directly to the assembly directory, and no path separator is
        // added here.
        string configFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + StringTable.Web_Config;
        bool decrypt = false;

        if (!File.Exists(configFilePath))
        {
            return;
        }

        try
        {
            var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configFilePath };
            var config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            // The decrypt switch is read from the running process's own appSettings, not from the
            // mapped file being changed.
            if (ConfigurationManager.AppSettings[StringTable.Decrypt_String] != null && ConfigurationManager.AppSettings[StringTable.Decrypt_String] == StringTable.Decrypt_Commando)
            {
                decrypt = true;
            }

            if (config.GetSection(StringTable.ConnectionStrings_String) is not ConnectionStringsSection section)
            {
                return;
            }

            // An already protected section is changed only when decrypting; otherwise it stays
            // encrypted and nothing is saved.
            if (section.SectionInformation.IsProtected)
            {
                // Decrypt (Unprotect) the section
                if (decrypt)
                {
                    section.SectionInformation.UnprotectSection();

                    // Save the decrypted section.
                    config.Save();
                }
                return;
            }

            // An unprotected section is encrypted with the provider named by Assembly_Name unless
            // decryption was requested. Each run therefore moves the section toward the requested
            // state, and a repeat run does nothing.
            if (!decrypt)
            {
                // Encrypt (Protect) the section
                section.SectionInformation.ProtectSection(StringTable.Assembly_Name);

                // Save the encrypted section.
                config.Save();
            }
        }
        catch (Exception e)
        {
            Logger.Info(e, StringTable.ConnectionStringCannotBeSaved);
        }
    }

    #endregion Public Methods
}
