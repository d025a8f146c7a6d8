/*
 * Splits an encrypted chunk manifest into its encrypted body and a separate header text file.
 * RunCommand reads the header info and accepts only encryption version 1. It then reads the header
 * item, reads past an initialization vector sized for the algorithm and copies the rest of the
 * stream to the output file. Finally it writes a header string built from the password hash,
 * algorithm, key size, IV, key file and chunk size to the output path plus a fixed extension.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Client.Chunks;

public class EncryptionHeaderCommand : CommandBase
{
    private CommandParameter manifestFile;
    private CommandParameter decryptedFile;

    public override CommandParameter GetParameter()
    {
        return new CommandParameter(Resources.strDecryptManifest,
            Resources.DatabaseSectionDescription + Environment.NewLine);
    }

    protected override void PrepareRun()
    {
        manifestFile = new CommandParameter(StringTable.LoadString408(), Resources.strManifestFile);
        ParameterList.Add(manifestFile);

        decryptedFile = new CommandParameter(StringTable.Text337(), Resources.strOutputFile);
        ParameterList.Add(decryptedFile);

        base.PrepareRun();
    }

    protected override string GetCommandName()
    {
        return Resources.DatabaseCommandsHelp;
    }

    protected override void RunCommand()
    {
        using (Stream s = System.IO.File.OpenRead(manifestFile.Value))
        {
            byte[] headerData;
            // A null header is reported as an incorrect-password error, and any version other than
            // 1 throws as well. Neither exception is caught in this command.
            ChunkManifestHeaderInfo header = ChunkManifestHeaderInfo.ReadHeaderInfo(s, Resources.strPassword, out headerData);
            if (header == null)
            {
                throw new Exception(Resources.strErrorOpeningFileIncorrectMasterPassword);
            }

            ChunkManifestItem headerItem = null;
            if (header.EncryptionVersion == 1)
            {
                headerItem = ChunkManifestItem.Read(s, header);
            }
            else
            {
                throw new Exception(String.Format(Resources.strUnknownEncryptionVersion, header.EncryptionVersion));
            }

            // The IV length comes from a CBC/PKCS7 instance of the manifest's algorithm; for AES
            // this is 16 bytes. Reading exactly that many bytes leaves the stream at the start of
            // the encrypted body.
            var iv = new byte[SymmetricAlgorithmFactory.Create(headerItem.Algorithm, CipherMode.CBC, PaddingMode.PKCS7).IV.Length];
            SizeFormatter2.ReadAll(s, iv, 0, iv.Length);

            // Must follow the IV read, because the copy takes everything from the current position
            // to the end of the stream.
            CopyToFile(s, decryptedFile.Value);

            TorbeRo.Base.Encryption.EncryptionSettings ess = new TorbeRo.Base.Encryption.EncryptionSettings();
            ess.Algorithm = headerItem.Algorithm;
            ess.KeySize = (int)headerItem.KeySize;

            var cl = ChunkManifest.CreateHeaderString(headerItem.PasswordHash, ess, iv, headerItem.KeyFile, 0, (int)headerItem.ChunkSize);

            System.IO.File.WriteAllText(decryptedFile.Value + Resources.strHeaderFileExtension, cl);
        }
    }

    /// <summary>
    /// FileMode.Create overwrites an existing file at the path.
    /// </summary>
    private void CopyToFile(Stream s, string path)
    {
        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            s.CopyTo(fs);
        }
    }
}
