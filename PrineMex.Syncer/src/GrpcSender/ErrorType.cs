/*
 * Separates a generic error from a schema error; Generic is zero, the default.
 */
namespace PrineMex.Syncer.GrpcSender;

public enum ErrorType
{
    Generic = 0,
    Schema = 1
}
