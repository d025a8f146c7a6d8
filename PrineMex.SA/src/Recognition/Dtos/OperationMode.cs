namespace PrineMex.SA.Recognition.Dtos;

/// <summary>
/// Operation mode codes of a medical device as the recognition service sends them; the
/// communicator casts them to PrineMex.Domain.Recognition.OperationMode unchanged.
/// </summary>
public enum OperationMode
{
}
