#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Ralvorix.Asset.GRPC {
  public static partial class SyncAsset
  {
    static readonly string __ServiceName = "ralvorix.asset.v1.SyncAsset";

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Asset.GRPC.EntityRequest> __Marshaller_ralvorix_asset_v1_EntityRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Asset.GRPC.EntityRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Ralvorix.Asset.GRPC.EntityResponse> __Marshaller_ralvorix_asset_v1_EntityResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Ralvorix.Asset.GRPC.EntityResponse.Parser));

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse> __Method_SendOne = new grpc::Method<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "SendOne",
        __Marshaller_ralvorix_asset_v1_EntityRequest,
        __Marshaller_ralvorix_asset_v1_EntityResponse);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse> __Method_SendStream = new grpc::Method<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse>(
        grpc::MethodType.ClientStreaming,
        __ServiceName,
        "SendStream",
        __Marshaller_ralvorix_asset_v1_EntityRequest,
        __Marshaller_ralvorix_asset_v1_EntityResponse);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.Services[0]; }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_PROTOBUF_BUFFER_SERIALIZATION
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
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_PROTOBUF_BUFFER_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    /// <summary>Base class for server-side implementations of SyncAsset</summary>
    [grpc::BindServiceMethod(typeof(SyncAsset), "BindService")]
    public abstract partial class SyncAssetBase
    {
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.Asset.GRPC.EntityResponse> SendOne(global::Ralvorix.Asset.GRPC.EntityRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Ralvorix.Asset.GRPC.EntityResponse> SendStream(grpc::IAsyncStreamReader<global::Ralvorix.Asset.GRPC.EntityRequest> requestStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for SyncAsset</summary>
    public partial class SyncAssetClient : grpc::ClientBase<SyncAssetClient>
    {
      /// <summary>Creates a new client for SyncAsset</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public SyncAssetClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for SyncAsset that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public SyncAssetClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected SyncAssetClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected SyncAssetClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Asset.GRPC.EntityResponse SendOne(global::Ralvorix.Asset.GRPC.EntityRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendOne(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual global::Ralvorix.Asset.GRPC.EntityResponse SendOne(global::Ralvorix.Asset.GRPC.EntityRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_SendOne, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Asset.GRPC.EntityResponse> SendOneAsync(global::Ralvorix.Asset.GRPC.EntityRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendOneAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncUnaryCall<global::Ralvorix.Asset.GRPC.EntityResponse> SendOneAsync(global::Ralvorix.Asset.GRPC.EntityRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_SendOne, null, options, request);
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncClientStreamingCall<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse> SendStream(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SendStream(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      public virtual grpc::AsyncClientStreamingCall<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse> SendStream(grpc::CallOptions options)
      {
        return CallInvoker.AsyncClientStreamingCall(__Method_SendStream, null, options);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
      protected override SyncAssetClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new SyncAssetClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(SyncAssetBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_SendOne, new grpc::UnaryServerMethod<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse>(serviceImpl.SendOne))
          .AddMethod(__Method_SendStream, new grpc::ClientStreamingServerMethod<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse>(serviceImpl.SendStream)).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, SyncAssetBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_SendOne, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse>(serviceImpl.SendOne));
      serviceBinder.AddMethod(__Method_SendStream, serviceImpl == null ? null : new grpc::ClientStreamingServerMethod<global::Ralvorix.Asset.GRPC.EntityRequest, global::Ralvorix.Asset.GRPC.EntityResponse>(serviceImpl.SendStream));
    }

  }
}
#endregion
