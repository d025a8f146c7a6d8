/*
 * Uploads backup files to an S3 bucket using short-lived credentials obtained in two AWS STS
 * steps. Connect must run first. It turns a long-term key and secret into a two-hour session
 * token, uses that token to assume a role for 900 seconds, and then builds the S3 client and
 * remembers the bucket. UploadBackupFileToS3 then reads this shared client and bucket. It reports
 * failures by logging them and returning false. Dispose releases the client.
 */
using System;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Transfer;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using System.Security;
using PrineMex.Utilities.Strings;

namespace PrineMex.LECServiceAgent.SA
{
    public class S3ServiceAgent : IS3ServiceAgent, IDisposable
    {
        /// <summary>
        /// Stays null until Connect succeeds. Each Connect call replaces it with a client bound to
        /// fresh role credentials.
        /// </summary>
        private AmazonS3Client _s3Client;
        /// <summary>
        /// Each instance keeps its own connected bucket name,
        /// alongside its own client.
        /// </summary>
        private string _bucketName;

        /// <summary>
        /// The new agent has no client or bucket and can't upload anything until Connect runs.
        /// </summary>
        public S3ServiceAgent()
        {
        }

        /// <summary>
        /// Runs synchronously and blocks on both STS calls. Any STS failure surfaces here as the
        /// original exception, because GetResult does not wrap it in an AggregateException.
        /// </summary>
        public void Connect(SecureString stsKey, SecureString stsSecret, string testRoleArn, string roleSessionName, AmazonS3Config s3Config, string bucketName)
        {
            // An empty SecureString is rejected the same way as null, with ArgumentNullException
            // rather than ArgumentException.
            if (stsKey is null || stsKey is { Length:0 }) throw new ArgumentNullException(nameof(stsKey));
            if (stsSecret is null || stsSecret is { Length:0 }) throw new ArgumentNullException(nameof(stsSecret));
            if (string.IsNullOrEmpty(testRoleArn)) throw new ArgumentNullException(nameof(testRoleArn));
            if (string.IsNullOrEmpty(roleSessionName)) throw new ArgumentNullException(nameof(roleSessionName));
            if (string.IsNullOrEmpty(bucketName)) throw new ArgumentNullException(nameof(bucketName));

            // The order is required. The session token from GetAwsCredentials becomes the caller
            // identity for the AssumeRole request. The resulting role credentials are the only
            // credentials the S3 client gets.
            var sessionCredentialsV1 = GetSessionCredentials(GetAwsCredentials(stsKey, stsSecret).GetAwaiter().GetResult(), testRoleArn, roleSessionName).GetAwaiter().GetResult();
            _s3Client = new AmazonS3Client(sessionCredentialsV1, s3Config);
            _bucketName = bucketName;
        }

        private static async Task<SessionAWSCredentials> GetAwsCredentials(SecureString stsKey, SecureString stsSecret)
        {
            // The key and secret are turned into plain strings by SecureStringToString only to
            // build this temporary STS client. The client is disposed when the method returns.
            using var stsClient = new AmazonSecurityTokenServiceClient(stsKey.SecureStringToString(), stsSecret.SecureStringToString());
            // 120 * 60 = 7200 seconds, so the session token is valid for two hours. It is only
            // used right away, for the AssumeRole call.
            var response = await stsClient.GetSessionTokenAsync(new GetSessionTokenRequest
            {
                DurationSeconds = 120 * 60,
            });
            var credentials = response.Credentials;

            // Then return them as session credentials.
            return new SessionAWSCredentials(credentials.AccessKeyId, credentials.SecretAccessKey, credentials.SessionToken);
        }
        private static async Task<Credentials> GetSessionCredentials(AWSCredentials stsCredentials, string testRoleArn, string roleSessionName)
        {
            using var stsClient = new AmazonSecurityTokenServiceClient(stsCredentials);
            // Role credentials last 900 seconds (15 minutes), and nothing in this class renews
            // them. An upload after they expire fails and returns false until Connect runs again.
            var assumeRoleReq = new AssumeRoleRequest()
            {
                RoleArn = testRoleArn,
                DurationSeconds = 900,
                RoleSessionName = roleSessionName
            };
            var assumeRoleRes = await stsClient.AssumeRoleAsync(assumeRoleReq);
            return assumeRoleRes.Credentials;
        }
        
        /// <summary>
        /// Returns true on success and false on any failure, after logging it; it never throws. The
        /// object key is "{clientKey}/cache/{installKey}.ralvorix", so a second upload for the same
        /// installation overwrites the first.
        /// </summary>
        public async Task<bool> UploadBackupFileToS3(string backupFilePath, string clientKey, string installKey)
        {
            try
            {
                // A TransferUtility is created for each upload on top of the shared _s3Client.
                // Only the utility is disposed here; the client stays open until Dispose.
                using var transferUtility = new TransferUtility(_s3Client);

                var uploadRequest = new TransferUtilityUploadRequest
                {
                    BucketName = _bucketName,
                    Key = $"{clientKey}/cache/{installKey}.ralvorix",
                    FilePath = backupFilePath,
                    ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256,
                };

                await transferUtility.UploadAsync(uploadRequest);

                return true;
            }
            catch (AmazonS3Exception ex)
            {
                LogError("The upload to S3 has failed because an AmazonS3Exception has been occurred", ex, LogLevel.Error);
            }
            catch (Exception ex)
            {
                LogError("The upload to S3 has failed because a general exception has been occurred", ex, LogLevel.Error);
            }

            return false;
        }

        /// <summary>
        /// Writes to the file log under the LEC_SERVICE_AGENT section, with the exception attached.
        /// </summary>
        private static void LogError(string exMessage, Exception ex, LogLevel level)
        {
            Logger.LogSection(LogSection.LEC_SERVICE_AGENT, level, ex, exMessage, LoggingType.File);
        }

        public void Dispose()
        {
            // The null-conditional lets Dispose run safely on an agent that was never connected.
            _s3Client?.Dispose();
        }
    }
}
