/*
 * Creates an S3 service agent, connects it with the STS credentials, role, config and bucket name,
 * and returns it; the parameter named kinesisConfig is the S3 config passed through.
 */
using Amazon.S3;
using PrineMex.IBL.DBProducer;
using PrineMex.ISA.DBProducer;
using PrineMex.SA.DBProducer;

namespace PrineMex.BL.DBProducer
{
    public class AwsS3Manager : IAwsS3Manager
    {
        public AwsS3Manager()
        {
        }

        public IS3ServiceAgent Connect(
            string stsKey,
            string stsSecret,
            string testRoleArn,
            string roleSessionName,
            AmazonS3Config kinesisConfig,
            string bucketName)
        {
            var agent = new S3ServiceAgent();
            agent.Connect(stsKey, stsSecret, testRoleArn, roleSessionName, kinesisConfig, bucketName);
            return agent;
        }
    }
}
