#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Ralvorix.Sync.GRPC {
  public static class Sync
  {
    static readonly string __ServiceName = "ralvorix.sync.v1.Sync";

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.StartSyncRequest> __Marshaller_ralvorix_sync_v1_StartSyncRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.StartSyncRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.StartSyncResponse> __Marshaller_ralvorix_sync_v1_StartSyncResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.StartSyncResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.EndSyncRequest> __Marshaller_ralvorix_sync_v1_EndSyncRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.EndSyncRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.EndSyncResponse> __Marshaller_ralvorix_sync_v1_EndSyncResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.EndSyncResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.LogErrorRequest> __Marshaller_ralvorix_sync_v1_LogErrorRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.LogErrorRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.LogErrorResponse> __Marshaller_ralvorix_sync_v1_LogErrorResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.LogErrorResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.PendingChangesRequest> __Marshaller_ralvorix_sync_v1_PendingChangesRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.PendingChangesRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Sync.GRPC.PendingChangesResponse> __Marshaller_ralvorix_sync_v1_PendingChangesResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Sync.GRPC.PendingChangesResponse.Parser));

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.Sync.GRPC.StartSyncRequest, global::Ralvorix.Sync.GRPC.StartSyncResponse> __Method_StartSync = new grpc::Method<global::Ralvorix.Sync.GRPC.StartSyncRequest, global::Ralvorix.Sync.GRPC.StartSyncResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "StartSync",
        __Marshaller_ralvorix_sync_v1_StartSyncRequest,
        __Marshaller_ralvorix_sync_v1_StartSyncResponse);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.Sync.GRPC.EndSyncRequest, global::Ralvorix.Sync.GRPC.EndSyncResponse> __Method_EndSync = new grpc::Method<global::Ralvorix.Sync.GRPC.EndSyncRequest, global::Ralvorix.Sync.GRPC.EndSyncResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "EndSync",
        __Marshaller_ralvorix_sync_v1_EndSyncRequest,
        __Marshaller_ralvorix_sync_v1_EndSyncResponse);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.Sync.GRPC.LogErrorRequest, global::Ralvorix.Sync.GRPC.LogErrorResponse> __Method_LogError = new grpc::Method<global::Ralvorix.Sync.GRPC.LogErrorRequest, global::Ralvorix.Sync.GRPC.LogErrorResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "LogError",
        __Marshaller_ralvorix_sync_v1_LogErrorRequest,
        __Marshaller_ralvorix_sync_v1_LogErrorResponse);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.Sync.GRPC.PendingChangesRequest, global::Ralvorix.Sync.GRPC.PendingChangesResponse> __Method_PendingChanges = new grpc::Method<global::Ralvorix.Sync.GRPC.PendingChangesRequest, global::Ralvorix.Sync.GRPC.PendingChangesResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "PendingChanges",
        __Marshaller_ralvorix_sync_v1_PendingChangesRequest,
        __Marshaller_ralvorix_sync_v1_PendingChangesResponse);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Ralvorix.Sync.GRPC.SyncReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of Sync</summary>
    [grpc::BindServiceMethod(typeof(Sync), "BindService")]
    public abstract class SyncBase
    {
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.Sync.GRPC.StartSyncResponse> StartSync(global::Ralvorix.Sync.GRPC.StartSyncRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.Sync.GRPC.EndSyncResponse> EndSync(global::Ralvorix.Sync.GRPC.EndSyncRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.Sync.GRPC.LogErrorResponse> LogError(global::Ralvorix.Sync.GRPC.LogErrorRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.Sync.GRPC.PendingChangesResponse> PendingChanges(global::Ralvorix.Sync.GRPC.PendingChangesRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for Sync</summary>
    public class SyncClient : grpc::ClientBase<SyncClient>
    {
      /// <summary>Creates a new client for Sync</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public SyncClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for Sync that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public SyncClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected SyncClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected SyncClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.StartSyncResponse StartSync(global::Ralvorix.Sync.GRPC.StartSyncRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return StartSync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.StartSyncResponse StartSync(global::Ralvorix.Sync.GRPC.StartSyncRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_StartSync, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.StartSyncResponse> StartSyncAsync(global::Ralvorix.Sync.GRPC.StartSyncRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return StartSyncAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.StartSyncResponse> StartSyncAsync(global::Ralvorix.Sync.GRPC.StartSyncRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_StartSync, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.EndSyncResponse EndSync(global::Ralvorix.Sync.GRPC.EndSyncRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return EndSync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.EndSyncResponse EndSync(global::Ralvorix.Sync.GRPC.EndSyncRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_EndSync, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.EndSyncResponse> EndSyncAsync(global::Ralvorix.Sync.GRPC.EndSyncRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return EndSyncAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.EndSyncResponse> EndSyncAsync(global::Ralvorix.Sync.GRPC.EndSyncRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_EndSync, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.LogErrorResponse LogError(global::Ralvorix.Sync.GRPC.LogErrorRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return LogError(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.LogErrorResponse LogError(global::Ralvorix.Sync.GRPC.LogErrorRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_LogError, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.LogErrorResponse> LogErrorAsync(global::Ralvorix.Sync.GRPC.LogErrorRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return LogErrorAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.LogErrorResponse> LogErrorAsync(global::Ralvorix.Sync.GRPC.LogErrorRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_LogError, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.PendingChangesResponse PendingChanges(global::Ralvorix.Sync.GRPC.PendingChangesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PendingChanges(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Sync.GRPC.PendingChangesResponse PendingChanges(global::Ralvorix.Sync.GRPC.PendingChangesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_PendingChanges, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.PendingChangesResponse> PendingChangesAsync(global::Ralvorix.Sync.GRPC.PendingChangesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PendingChangesAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Sync.GRPC.PendingChangesResponse> PendingChangesAsync(global::Ralvorix.Sync.GRPC.PendingChangesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_PendingChanges, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected override SyncClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new SyncClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(SyncBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_StartSync, serviceImpl.StartSync)
          .AddMethod(__Method_EndSync, serviceImpl.EndSync)
          .AddMethod(__Method_LogError, serviceImpl.LogError)
          .AddMethod(__Method_PendingChanges, serviceImpl.PendingChanges).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, SyncBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_StartSync, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Ralvorix.Sync.GRPC.StartSyncRequest, global::Ralvorix.Sync.GRPC.StartSyncResponse>(serviceImpl.StartSync));
      serviceBinder.AddMethod(__Method_EndSync, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Ralvorix.Sync.GRPC.EndSyncRequest, global::Ralvorix.Sync.GRPC.EndSyncResponse>(serviceImpl.EndSync));
      serviceBinder.AddMethod(__Method_LogError, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Ralvorix.Sync.GRPC.LogErrorRequest, global::Ralvorix.Sync.GRPC.LogErrorResponse>(serviceImpl.LogError));
      serviceBinder.AddMethod(__Method_PendingChanges, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Ralvorix.Sync.GRPC.PendingChangesRequest, global::Ralvorix.Sync.GRPC.PendingChangesResponse>(serviceImpl.PendingChanges));
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      #endif
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

  }
}
#endregion
