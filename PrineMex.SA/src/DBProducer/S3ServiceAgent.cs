/*
 * Uploads a backup file to an S3 bucket using temporary credentials obtained from the AWS Security
 * Token Service. Connect must run first. It checks its arguments, gets a session token from the
 * static key and secret, uses that session to assume the given role, and builds an S3 client from
 * the role's credentials plus the bucket name. UploadBackupFileToS3 then uses that client and
 * bucket, turning any failure into a false return that is logged only when debug logging is
 * enabled for this section. Dispose releases the client that Connect created.
 */
using System;
using System.Threading.Tasks;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Transfer;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using log4net;

namespace PrineMex.SA.DBProducer
{
    public class S3ServiceAgent : PrineMex.ISA.DBProducer.IS3ServiceAgent, IDisposable
    {
        #region private variables

        private const string LogPrefix = "S3ServiceAgent: ";

        /// <summary>
        /// Stays null until Connect completes; the upload and Dispose both read it.
        /// </summary>
        private AmazonS3Client _s3Client;
        /// <summary>
        /// Each instance uses the bucket passed to its own Connect call.
        /// </summary>
        private string _bucketName;
        private ILog _myLogger;
        /// <summary>
        /// Set only by Connect, so it is false before Connect runs and nothing is logged then.
        /// </summary>
        private bool s3Logging;

        #endregion

        /// <summary>
        ///Constructor
        /// </summary>
        public S3ServiceAgent()
        {

        }

        #region AmazonS3 connect
        /// <summary>
        /// Connect to S3.
        /// </summary>
        /// <param name="stsKey"></param>
        /// <param name="stsSecret"></param>
        /// <param name="testRoleArn"></param>
        /// <param name="roleSessionName"></param>
        /// <param name="s3Config"></param>
        /// <param name="bucketName"></param>
        public void Connect(string stsKey, string stsSecret, string testRoleArn, string roleSessionName, AmazonS3Config s3Config, string bucketName)
        {
            // All checks run before any network call, so a null or empty argument throws
            // ArgumentNullException and no client is built.
            if (string.IsNullOrEmpty(stsKey))
            {
                throw new ArgumentNullException("stsKey");
            }

            if (string.IsNullOrEmpty(stsSecret))
            {
                throw new ArgumentNullException("stsSecret");
            }

            if (string.IsNullOrEmpty(testRoleArn))
            {
                throw new ArgumentNullException("testRoleArn");
            }

            if (string.IsNullOrEmpty(roleSessionName))
            {
                throw new ArgumentNullException("roleSessionName");
            }

            if (string.IsNullOrEmpty(bucketName))
            {
                throw new ArgumentNullException("bucketName");
            }

            // Blocks until the token arrives, because the next step needs these session
            // credentials as input to AssumeRole.
            var sessionCredentials = GetSessionToken(stsKey, stsSecret).Result;

            var credentials = AssumeRole(sessionCredentials, testRoleArn, roleSessionName).Result;

            this._s3Client = new AmazonS3Client(credentials, s3Config);
            _bucketName = bucketName;


            // The logger and flag are set only after both STS calls and the client construction
            // succeed; if those throw, logging stays off.
            _myLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            s3Logging = PrineMex.Utilities.Logging.Logging.ShouldBeLogged(
                PrineMex.Logging.LogSection.S3ServiceAgent,
                PrineMex.Logging.LogLevel.Debug);
        }

        /// <summary>
        /// Get the Session Credentials
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="accessSecret"></param>
        /// <returns></returns>
        private static async Task<SessionAWSCredentials> GetSessionToken(string accessKey, string accessSecret)
        {

            // This STS client is built from the long-lived key and secret and is disposed once the
            // session credentials have been read out of the response.
            using (var sts = new AmazonSecurityTokenServiceClient(accessKey, accessSecret))
            {
                // Requests a session that lasts 7200 seconds.
                var sessionTokenResult = await sts.GetSessionTokenAsync(new GetSessionTokenRequest()
                {
                    DurationSeconds = 7200 // seconds
                });

                Credentials c = sessionTokenResult.Credentials;
                var sessionCredentials = new SessionAWSCredentials(c.AccessKeyId, c.SecretAccessKey, c.SessionToken);

                return sessionCredentials;
            }
        }

        /// <summary>
        /// Login as role.
        /// </summary>
        /// <param name="credentials"></param>
        /// <param name="testRoleArn"></param>
        /// <param name="roleSessionName"></param>
        /// <returns></returns>
        private static async Task<Credentials> AssumeRole(AWSCredentials credentials, string testRoleArn, string roleSessionName)
        {

            using (var Sts = new AmazonSecurityTokenServiceClient(credentials))
            {
                // The role's credentials are requested for 900 seconds, so the S3 client built
                // from them works only for about that long after Connect.
                AssumeRoleResponse response = await Sts.AssumeRoleAsync(new AssumeRoleRequest
                {
                    RoleArn = testRoleArn,
                    DurationSeconds = 900,
                    RoleSessionName = roleSessionName
                });

                Credentials Credentials = response.Credentials;
                return Credentials;
            }

        }
        #endregion

        /// <summary>
        /// Upload Backup file to S3 client-specific S3 bucket, in client-specific folder, with SSE AES
        /// </summary>
        /// <param name="backupFilePath"></param>
        /// <param name="clientKey"></param>
        /// <param name="installKey"></param>
        /// <returns></returns>
        public async Task<bool> UploadBackupFileToS3(string backupFilePath, string clientKey, string installKey)
        {
            try
            {
                using (TransferUtility fileTransferUtility = new TransferUtility(this._s3Client))
                {
                    // For backupFilePath "C:\bak\db.bak", clientKey "42" and installKey "7", the
                    // object key becomes "csd/42/7/db.bak"; only the file name is kept from the
                    // path.
                    var uploadRequest = new TransferUtilityUploadRequest
                    {
                        BucketName = _bucketName,
                        Key = "csd/" + clientKey + @"/" + installKey + @"/" + System.IO.Path.GetFileName(backupFilePath),
                        FilePath = backupFilePath,
                        ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256
                    };

                    // True is returned only after the whole upload has completed.
                    await fileTransferUtility.UploadAsync(uploadRequest).ConfigureAwait(false);
                    return true;
                }
            }
            catch (AmazonS3Exception e)
            {
                // AmazonS3Exception is caught before the general Exception handler. Neither
                // handler rethrows, so callers learn of a failure only through the false result.
                LogS3Error("Error encountered on server for method UploadBackupFileToS3. Message: ", e);
                return false;
            }
            catch (Exception e)
            {
                LogS3Error("Unable to perform access UploadBackupFileToS3 function in S3. Message: ", e);
                return false;
            }
        }

        private void LogS3Error(string message, Exception e)
        {
            // When debug logging is off for this section, errors are dropped and only the false
            // return remains.
            if (!s3Logging)
            {
                return;
            }

            // Both callers pass the caught exception, so they always take the Error path.
            if (e != null)
            {
                _myLogger.Error(LogPrefix + message, e);
                return;
            }

            _myLogger.Debug(LogPrefix + message);
        }

        /// <summary>
        /// Closes the current instance.
        /// </summary>
        public void Dispose()
        {
            // The null-conditional call makes Dispose do nothing if Connect never built a client.
            this._s3Client?.Dispose();
        }
    }
}
