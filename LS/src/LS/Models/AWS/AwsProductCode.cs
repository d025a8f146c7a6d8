/*
 * Data record with two strings, attached to one AwsInstance through AwsInstanceId and the
 * AwsInstance reference.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsProductCode
    {
        public int AwsProductCodeId { get; set; }

        public int AwsInstanceId { get; set; }

        public string ProductCodeId { get; set; }

        public string ProductCodeType { get; set; }

        public DateTime LastChanged { get; set; }

        public AwsInstance AwsInstance { get; set; }
    }
}
