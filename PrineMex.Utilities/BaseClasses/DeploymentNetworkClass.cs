/*
 * Outcome of a deployment network operation: a success flag and an error string.
 */
namespace PrineMex.Utilities.BaseClasses
{
    public class DeploymentNetworkClass
    {
        public bool Success { get; set; }
        public string Error { get; set; }
    }
}
