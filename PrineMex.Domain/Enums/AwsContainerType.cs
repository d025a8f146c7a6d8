/*
 * AWS container kinds; no member is 0, so default(AwsContainerType) is unnamed.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum AwsContainerType
    {
        Vpc = 1,
        Ec2Classic = 2
    }
}
