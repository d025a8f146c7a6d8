/*
 * Declares the gRPC contract for two calls, SendOne and SendStream, which both carry
 * SyncAsServerServiceSendOneRequest messages and return one SyncAsServerServiceSendOneResponse.
 * Static marshallers wrap protobuf serialization. Each Method object combines the call type, the
 * service name, the method name and those marshallers. The client class and both BindService
 * overloads share these same Method objects, so the two ends agree on path and encoding. Servers
 * subclass SyncAsServerServiceBase, override the handlers and register them through BindService.
 * Clients call through SyncAsServerServiceClient, which sends every request through its
 * CallInvoker.
 */
#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Ralvorix.AsServer.GRPC {
  /// <summary>
  ///Messaging, requests and responses.
  /// </summary>
  public static class SyncAsServerService
  {
    /// <summary>
    /// Forms the call path, for example "/ralvorix.asserver.v1.SyncAsServerService/SendOne". Client
    /// and server must use the same string, or calls never reach the handler.
    /// </summary>
    static readonly string __ServiceName = "ralvorix.asserver.v1.SyncAsServerService";

    /// <summary>
    /// Serializes any protobuf message for gRPC. Messages that implement IBufferMessage are written
    /// straight into the transport's buffer writer. Other messages are first turned into a complete
    /// byte array.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      // The buffer-writer path avoids allocating an intermediate array, but it depends on the
      // message supporting direct writes to a buffer.
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        // The payload length is announced from CalculateSize before any bytes are written, so the
        // size a message reports must match what its WriteTo actually produces.
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        // Completes the buffer-writer path. The return that follows keeps execution from reaching
        // the byte-array Complete below, which would finish the context a second time.
        context.Complete();
        return;
      }
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    /// <summary>
    /// Holds, per message type T, whether T implements IBufferMessage. A static readonly field in a
    /// generic class is initialized once for each closed type, so this reflection check runs once
    /// per type rather than on every deserialization.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Parses an incoming payload with the given parser. Buffer-capable types read directly from
    /// the read-only sequence. Other types get the payload copied into a newly allocated array
    /// first.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    /// <summary>
    /// Request marshaller, used by both SendOne and SendStream, because the two calls share the
    /// request type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest> __Marshaller_ralvorix_asserver_v1_SyncAsServerServiceSendOneRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest.Parser));
    /// <summary>
    /// Response marshaller, likewise shared by both methods.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> __Marshaller_ralvorix_asserver_v1_SyncAsServerServiceSendOneResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse.Parser));

    /// <summary>
    /// Unary descriptor: one request in, one response out. Combined with __ServiceName, it yields
    /// the call path "/ralvorix.asserver.v1.SyncAsServerService/SendOne".
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> __Method_SendOne = new grpc::Method<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "SendOne",
        __Marshaller_ralvorix_asserver_v1_SyncAsServerServiceSendOneRequest,
        __Marshaller_ralvorix_asserver_v1_SyncAsServerServiceSendOneResponse);

    /// <summary>
    /// Uses the same request and response types and marshallers as SendOne, but as ClientStreaming.
    /// The client sends any number of requests and receives a single response after it finishes
    /// sending.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> __Method_SendStream = new grpc::Method<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse>(
        grpc::MethodType.ClientStreaming,
        __ServiceName,
        "SendStream",
        __Marshaller_ralvorix_asserver_v1_SyncAsServerServiceSendOneRequest,
        __Marshaller_ralvorix_asserver_v1_SyncAsServerServiceSendOneResponse);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      // Returns the first service entry in the file descriptor exposed by AsserverReflection.
      get { return global::Ralvorix.AsServer.GRPC.AsserverReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of SyncAsServerService</summary>
    [grpc::BindServiceMethod(typeof(SyncAsServerService), "BindService")]
    public abstract class SyncAsServerServiceBase
    {
      /// <summary>
      /// Default handler that fails every call with StatusCode.Unimplemented. A subclass must
      /// override it for SendOne to do anything.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> SendOne(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Default client-streaming handler, also Unimplemented. An override reads requestStream
      /// until it ends and then returns one response for the whole stream.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> SendStream(grpc::IAsyncStreamReader<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest> requestStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for SyncAsServerService</summary>
    public class SyncAsServerServiceClient : grpc::ClientBase<SyncAsServerServiceClient>
    {
      /// <summary>Creates a new client for SyncAsServerService</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public SyncAsServerServiceClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for SyncAsServerService that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public SyncAsServerServiceClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected SyncAsServerServiceClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected SyncAsServerServiceClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      /// <summary>
      /// Blocking convenience overload. It packs headers, deadline and cancellation token into
      /// CallOptions and delegates to the CallOptions overload.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse SendOne(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendOne(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse SendOne(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest request, grpc::CallOptions options)
      {
        // Blocks the calling thread until the server replies or the call fails. A failure surfaces
        // as an exception from this call.
        return CallInvoker.BlockingUnaryCall(__Method_SendOne, null, options, request);
      }
      /// <summary>
      /// Non-blocking variant. The returned AsyncUnaryCall can be awaited for the response, and it
      /// also exposes response headers and status.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> SendOneAsync(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendOneAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> SendOneAsync(global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest request, grpc::CallOptions options)
      {
        // Uses the same __Method_SendOne descriptor as the blocking path, so both variants hit the
        // same server handler.
        return CallInvoker.AsyncUnaryCall(__Method_SendOne, null, options, request);
      }
      /// <summary>
      ///A client-to-server streaming RPC.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncClientStreamingCall<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> SendStream(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // Takes no request argument, because requests are written to the call's stream after it
        // starts.
        return SendStream(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      ///A client-to-server streaming RPC.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncClientStreamingCall<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse> SendStream(grpc::CallOptions options)
      {
        // The caller writes each request to the returned call's RequestStream and then completes
        // that stream. Only after that does ResponseAsync yield the single response.
        return CallInvoker.AsyncClientStreamingCall(__Method_SendStream, null, options);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected override SyncAsServerServiceClient NewInstance(ClientBaseConfiguration configuration)
      {
        // ClientBase calls this to build a copy of the client with changed configuration.
        // Returning this concrete type keeps the copies typed as SyncAsServerServiceClient.
        return new SyncAsServerServiceClient(configuration);
      }
    }

      /// <summary>Creates service definition that can be registered with a server</summary>
      /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public static grpc::ServerServiceDefinition BindService(SyncAsServerServiceBase serviceImpl)
      {
        // Maps each Method descriptor to the matching handler on serviceImpl and builds the
        // definition a server registers. Handlers that were not overridden stay bound and answer
        // Unimplemented.
        return grpc::ServerServiceDefinition.CreateBuilder()
            .AddMethod(__Method_SendOne, serviceImpl.SendOne)
            .AddMethod(__Method_SendStream, serviceImpl.SendStream).Build();
      }

      /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
      /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
      /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
      /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public static void BindService(grpc::ServiceBinderBase serviceBinder, SyncAsServerServiceBase serviceImpl)
      {
        // When serviceImpl is null, the method is registered with a null handler, so a binder can
        // record the method's description without an implementation.
        serviceBinder.AddMethod(__Method_SendOne, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse>(serviceImpl.SendOne));
        // Same null handling as SendOne, but wrapped as a client-streaming server method to match
        // __Method_SendStream.
        serviceBinder.AddMethod(__Method_SendStream, serviceImpl == null ? null : new grpc::ClientStreamingServerMethod<global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest, global::Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneResponse>(serviceImpl.SendStream));
      }

  }
}
#endregion
