/*
 * Contract that turns STS credentials, a role, S3 config and a bucket name into an S3 agent.
 */
using Amazon.S3;
using PrineMex.ISA.DBProducer;

namespace PrineMex.IBL.DBProducer
{
    public interface IAwsS3Manager
    {
        IS3ServiceAgent Connect(string stsKey, string stsSecret, string testRoleArn, string roleSessionName, AmazonS3Config kinesisConfig, string bucketName);
    }
}
