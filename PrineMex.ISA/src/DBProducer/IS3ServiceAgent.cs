namespace PrineMex.ISA.DBProducer
{
    using System;
    using System.Threading.Tasks;
    using Amazon.S3;

    /// <summary>
    /// Declaration of a connection to Amazon Simple Storage Service (S3).
    /// Extends the IDisposable interface to support the using() statement so that the connection
    /// can be implicitly disposed of.
    /// </summary>
    public interface IS3ServiceAgent : IDisposable
    {
        /// <summary>
        /// Connects to Amazon Simple Storage Service (S3) stack using AWS SDK.
        /// The connection stays open until IDisposable.Dispose() is called, or until the program ends.
        /// </summary>
        /// <param name="stsKey">The STS key that has permission to upload files to AWS S3</param>
        /// <param name="stsSecret">The STS secret that has permission to upload files to AWS S3</param>
        /// <param name="testRoleArn">The role ARN that is used when determining if connection test to AWS is successful</param>
        /// <param name="roleSessionName">The session name to associate with STS for use in testing role ARN access</param>
        /// <param name="s3Config">The Amazon.S3.AmazonS3Config object to use that is used to connect with S3 services</param>
        /// <param name="bucketName">The name of the S3 bucket to work with</param>
        void Connect(string stsKey, string stsSecret, string testRoleArn, string roleSessionName, AmazonS3Config s3Config, string bucketName);

        /// <summary>
        /// Uploads the backup file at backupFilePath to the bucket given to Connect(), so Connect()
        /// must be called first. Unlike the Kinesis agent, the client and install keys are passed
        /// as strings here. The returned task reports success as a bool.
        /// </summary>
        Task<bool> UploadBackupFileToS3(string backupFilePath, string clientKey, string installKey);
    }
}
