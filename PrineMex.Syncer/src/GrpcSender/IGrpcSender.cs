// The interface BaseGrpcSender implements.
using Grpc.Net.Client;

namespace PrineMex.Syncer.GrpcSender;

internal interface IGrpcSender<TGrpcClient> where TGrpcClient : Grpc.Core.ClientBase
{
    TGrpcClient CreateClient(GrpcChannel channel);
    IDisposable GetStream(TGrpcClient client, string token, string onPremVersion, Guid? transactionSyncId = null);
    Task SendToStream(IDisposable stream, object r);
    Task CompleteStream(IDisposable stream);
    Task GetStreamResponse(IDisposable stream);
}

/// <summary>
/// The action of a sent entity; Insert, Update and Delete travel in the headers as the stream's Action.
/// </summary>
public enum ActionType
{
    INSERT = Ralvorix.Stream.GRPC.Action.Insert,
    UPDATE = Ralvorix.Stream.GRPC.Action.Update,
    DELETE = Ralvorix.Stream.GRPC.Action.Delete,
    NONE = 100,
    ERROR = 101
}
