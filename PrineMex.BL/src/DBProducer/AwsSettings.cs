/*
 * Holds AWS settings read from the application's appSettings once, when the class is first used,
 * with a fallback for each key that is absent; only the Kinesis stream name can be changed
 * afterwards.
 */
using System.Configuration;

namespace PrineMex.BL.DBProducer
{
    public static class AwsSettings
    {
        /// <summary>
        /// The fallback applies only when the key is missing, since the indexer then returns null;
        /// a key present with an empty value keeps that empty value.
        /// </summary>
        private static readonly string awsRegion = 
            ConfigurationManager.AppSettings["awsRegion"] ?? "us-west-2";

        private static string awsKinesisStreamName = 
            ConfigurationManager.AppSettings["awsKinesisStreamName"] ?? "example-test-stream";

        private static readonly string awsRoleSessionName = 
            ConfigurationManager.AppSettings["awsRoleSessionName"] ?? "LsDTCSession";

        private static readonly string awsStsAccessKey = 
            ConfigurationManager.AppSettings["awsStsAccessKey"] ?? "";

        private static readonly string awsStsSecretKey = 
            ConfigurationManager.AppSettings["awsStsSecretKey"] ?? "";
        
        private static readonly string awsStsRoleArn =
            ConfigurationManager.AppSettings["awsStsRoleArn"] ?? "";
        
        public static string AwsRegion
        {
            get { return awsRegion; }
        }

        public static string AwsKinesisStreamName
        {
            get { return awsKinesisStreamName; }
            // Being static, a new stream name is seen by every later reader in the process, and
            // nothing synchronizes the write.
            set { awsKinesisStreamName = value; }
        }

        public static string AwsRoleSessionName
        {
            get { return awsRoleSessionName; }
        }

        public static string AwsStsAccessKey
        {
            get { return awsStsAccessKey; }
        }

        public static string AwsStsSecretKey
        {
            get { return awsStsSecretKey; }
        }

        public static string AwsStsRoleArn
        {
            get { return awsStsRoleArn; }
        }
    }
}
