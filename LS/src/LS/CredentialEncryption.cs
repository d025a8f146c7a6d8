using System;
using System.Text;

using System.Security.Cryptography;
using System.IO;
using System.Data;

namespace LS
{
    /// <summary>
    /// Picks the credential cipher: AES with a key derived from the key file, or the static key
    /// when file encryption is off.
    /// </summary>
    public class CredentialEncryption
    {
        #region variables



        public int? credentialEncryptionHash
        {
            get
            {
                return _credentialEncryptionHash;
            }
            set
            {
                _credentialEncryptionHash = value;
            }
        }

        private int? _credentialEncryptionHash = null;
        private PasswordEncryption credentialEncryption = null;
        #endregion

        /// <summary>
        /// The key is loaded at construction, so building an instance runs database queries and may
        /// touch the file system.
        /// </summary>
        public CredentialEncryption()
        {
            LoadCredentialEncryptionKey();
        }

        #region Properties

        /// <summary>
        /// Hard coded encryption used for the dbsettings file. Do not change!!
        /// </summary>
        internal PasswordEncryption StaticKeyEncryption
        {
            get; private set;
        }

        /// <summary>
        /// Encryption of credentials. Filekey based if otherwise
        /// specified, otherwise static key based.
        /// </summary>
        internal PasswordEncryption CredentialEncryptionAlgorithm
        {
            get
            {
                // The key is reloaded on every read, so the database settings and key file are
                // queried again each time.
                LoadCredentialEncryptionKey();
                return credentialEncryption;
            }
        }
        #endregion

        #region Methods

        internal void LoadCredentialEncryptionKey()
        {

            // Check to see if its a new instance
            bool isNewInstance = (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAsServers")) == 1);
            // Exactly one row in tsysAsServers counts as a new instance, and file encryption is
            // then forced on.
            if (isNewInstance)
            { //The new install scripts should already have UseFileEncryption = 1, this is a safety net.							 
                DB.ExecuteNonQuery("Update tsysconfig set UseFileEncryption = 1");
            }

            bool useFileEncryption = Utils.FixDbNull<bool>(DB.ExecuteScalar("SELECT UseFileEncryption FROM tsysconfig"));

            // The static key cipher is always set up, even when file encryption is used, because
            // the dbsettings file depends on it.
            StaticKeyEncryption = new XTeaEncryption(true);

            if (useFileEncryption)
            {
                try
                {
                    string encryptionFile = AppDomain.CurrentDomain.BaseDirectory + "..\\Key\\Encryption.txt";

                    // If file is not found before this point, why don't we auto generate it?
                    if (!File.Exists(encryptionFile))
                    {
                        // A missing key file is generated with fresh random bytes, so credentials
                        // stored under an earlier key can no longer be decrypted.
                        CreateNewEncryptionFile(encryptionFile);
                    }

                    byte[] encryptionPassPhrase = File.ReadAllBytes(encryptionFile);

                    // make sure the file is not empty
                    if (encryptionPassPhrase.Length == 0)
                    {
                        // An empty key file is overwritten in the same way, and it is read again
                        // only to confirm the new content.
                        CreateNewEncryptionFile(encryptionFile);
                        encryptionPassPhrase = File.ReadAllBytes(encryptionFile);
                    }
                    if (encryptionPassPhrase.Length == 0)
                    {
                        // The static key stays as the fallback if the file is still empty after
                        // being rewritten.
                        credentialEncryption = StaticKeyEncryption;
                        credentialEncryptionHash = null;
                    }
                    else
                    {
                        // We assume we read the raw content of the encryption file
                        // contains at least 7 bytes of entropy hence we will not be needing a salt
                        // best practice is to store the salt along with the cipher text
                        Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(encryptionPassPhrase,
                            new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }, 10000);

                        // For AES-128, the key size is 128 bits or 16 bytes. 
                        byte[] derivedKeyBytes = derived.GetBytes(16);

                        //Generate 4 bytes to use as our credential ecnryption hash, and store as integer
                        credentialEncryptionHash = BitConverter.ToInt32(derived.GetBytes(4), 0);

                        // The key and hash come from one derivation stream, so the 16 key bytes
                        // are taken first and the 4 hash bytes next; changing that order or the
                        // iteration count changes both values.
                        credentialEncryption = new AesEncryption(derivedKeyBytes, credentialEncryptionHash.Value);
                    }
                }
                catch (Exception)
                {                 
                }
            }
            else //Use old static key encryption!!
            {
                credentialEncryption = StaticKeyEncryption;
                credentialEncryptionHash = null;
            }
        }

        /// <summary>
        /// Writes 256 random non-zero bytes, which cannot be zero so the text file never comes out
        /// empty.
        /// </summary>
        private static void CreateNewEncryptionFile(string path)
        {
            var passPhrase = new byte[256];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetNonZeroBytes(passPhrase);
            }

            // ASCII decoding turns every byte above 127 into '?', so the file holds less
            // randomness than the 256 bytes it came from.
            var passPhraseText = Encoding.ASCII.GetString(passPhrase);
            var keyFolder = AppDomain.CurrentDomain.BaseDirectory + "..\\Key";

            if (!Directory.Exists(keyFolder))
                Directory.CreateDirectory(keyFolder);

            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(passPhraseText);
            }
        }
        #endregion
    }
}
