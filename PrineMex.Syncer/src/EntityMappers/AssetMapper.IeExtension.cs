/*
 * Builds a gRPC IeExtension message from a dynamic entity, one field at a time. For each key,
 * TypesMapper.CheckFieldExists decides whether the field is set; present keys become
 * NullableString wrappers filled by a TypesMapper getter, and absent keys leave the field null.
 * LastChanged is read with the date-time getter but still stored as a string.
 */
using Grpc.Core;
using Microsoft.CSharp.RuntimeBinder;

namespace PrineMex.Syncer.EntityMappers;
public static partial class AssetMapper
{
    /// <summary>
    /// Each entity member read is guarded by CheckFieldExists with the same key, so a key that
    /// check rejects is never accessed through the runtime binder.
    /// </summary>
    private static Ralvorix.Asset.GRPC.IeExtension DynamicToIeExtension(dynamic entity)
    {
        // Because entity is dynamic, the getter call is bound at runtime and returns dynamic, so
        // the string cast fixes the type assigned to Data.
        Ralvorix.Asset.GRPC.IeExtension ie = new Ralvorix.Asset.GRPC.IeExtension
        {
            IeExtensionId = TypesMapper.CheckFieldExists(entity, "ieExtensionId")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.ieExtensionId, "ieExtensionId") }
            : null
        };

        // Set nullable Control
        ie.Control = TypesMapper.CheckFieldExists(entity, "control")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.control, "control") }
            : null;

        // Set nullable ButtonText
        ie.ButtonText = TypesMapper.CheckFieldExists(entity, "buttonText")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.buttonText, "buttonText") }
            : null;

        // Set nullable Clsid
        ie.Clsid = TypesMapper.CheckFieldExists(entity, "clsid")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.clsid, "clsid") }
            : null;

        // Set nullable Executable
        ie.Executable = TypesMapper.CheckFieldExists(entity, "executable")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.executable, "executable") }
            : null;

        // Set nullable Menutext
        ie.Menutext = TypesMapper.CheckFieldExists(entity, "menutext")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.menutext, "menutext") }
            : null;

        // Set nullable LastChanged
        ie.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
            ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
            : null;

        // For example, an entity carrying only "clsid" yields a message with Clsid set and every
        // other field null.
        return ie;
    }
}
