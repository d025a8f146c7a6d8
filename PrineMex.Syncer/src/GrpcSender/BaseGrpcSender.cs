/*
 * Implements the shared client-streaming flow for the gRPC sync senders and leaves client
 * creation, call opening and writing to subclasses. A caller opens a call with GetStream, writes
 * with SendToStream, and closes the request side with CompleteStream. It then awaits the server's
 * reply through GetStreamResponse, passing back the same IDisposable each time.
 */
using Grpc.Core;
using Grpc.Net.Client;

namespace PrineMex.Syncer.GrpcSender
{
    internal abstract class BaseGrpcSender<TGrpcClient, TRequest, TResponse> : IGrpcSender<TGrpcClient>
        where TGrpcClient : Grpc.Core.ClientBase
    {
        /// <summary>
        /// This is implemented explicitly, so CreateClient is reachable only through the
        /// IGrpcSender interface.
        /// </summary>
        TGrpcClient IGrpcSender<TGrpcClient>.CreateClient(GrpcChannel channel)
        {
            return CreateSpecificClient(channel);
        }

        protected abstract TGrpcClient CreateSpecificClient(GrpcChannel channel);

        public IDisposable GetStream(TGrpcClient client, string token, string onPremVersion, Guid? transactionSyncId = null)
        {
            // Every call carries a bearer token. onPremVersion is added only when it is non-empty,
            // and syncId only when a transaction id is given.
            var headers = new Grpc.Core.Metadata
            {
                { "authorization", $"Bearer {token}" }
            };

            if (!string.IsNullOrEmpty(onPremVersion))
            {
                headers.Add("onPremVersion", onPremVersion);
            }

            if (transactionSyncId is not null)
            {
                headers.Add("syncId", transactionSyncId.ToString());
            }

            return GetSpecificStream(client, headers);
        }

        public Task SendToStream(IDisposable stream, object r)
        {
            // Both casts throw InvalidCastException if the stream or request belongs to a sender
            // with different type arguments.
            return SendSpecificStream((AsyncClientStreamingCall<TRequest, TResponse>)stream, (TRequest)r);
        }

        protected abstract AsyncClientStreamingCall<TRequest, TResponse> GetSpecificStream(TGrpcClient client, Grpc.Core.Metadata headers);

        protected abstract Task SendSpecificStream(AsyncClientStreamingCall<TRequest, TResponse> stream, TRequest request);

        public Task CompleteStream(IDisposable stream)
        {
            return ((AsyncClientStreamingCall < TRequest, TResponse > ) stream).RequestStream.CompleteAsync();
        }

        public Task GetStreamResponse(IDisposable stream)
        {
            return ((AsyncClientStreamingCall<TRequest, TResponse>)stream).ResponseAsync;
        }
    }
}
