// Description:
// An agent that handles all communication with AWS S3 cloud.

namespace PrineMex.LECServiceAgent.Interfaces.ISA;

using System;
using System.Security;
using System.Threading.Tasks;

using Amazon.S3;

/// <summary>
/// Holds the S3 connection, so it is disposable and must be connected before uploading.
/// </summary>
public interface IS3ServiceAgent : IDisposable
{
    /// <summary>
    /// Uses key, secret and role name to open a session on the given bucket.
    /// </summary>
    void Connect(SecureString stsKey, SecureString stsSecret, string testRoleArn, string roleSessionName, AmazonS3Config s3Config, string bucketName);

    /// <summary>
    /// Upload the file to S3 bucket and check the file.
    /// </summary>
    Task<bool> UploadBackupFileToS3(string backupFilePath, string clientKey, string installKey);
}
