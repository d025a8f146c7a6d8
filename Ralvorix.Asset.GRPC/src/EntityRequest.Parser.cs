/*
 * Declares part of the partial EntityRequest protobuf message class, holding the parser that
 * builds its instances, with the listed compiler warnings turned off.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
#region Messages
public sealed partial class EntityRequest : pb::IMessage<EntityRequest>
    , pb::IBufferMessage
{
    /// <summary>
    /// A single static parser serves all callers; its factory lambda hands the parser a new empty
    /// EntityRequest to fill on each parse.
    /// </summary>
    private static readonly pb::MessageParser<EntityRequest> _parser = new pb::MessageParser<EntityRequest>(() => new EntityRequest());

    // EntityOneofCase stands in EntityRequest.cs (this file held the same enum again).
}
#endregion
}
#endregion Designer generated code
