/*
 * Builds a gRPC Environment message from a loosely typed entity, copying each of seven known
 * fields only when the entity carries it. Each value goes into a nullable wrapper, so a missing
 * field stays distinct from an empty one.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member access such as entity.caption binds at runtime, and a
        /// missing member would throw there.
        /// </summary>
        private static Asset.GRPC.Environment DynamicToEnvironment(dynamic entity)
        {
            // Each conditional reads entity.X only after CheckFieldExists passes for that name,
            // which prevents a runtime binding failure. Values are read with GetStringProperty,
            // GetDefaultProperty or GetDateTimeProperty depending on the field, and lastChanged
            // lands in a string wrapper.
            Asset.GRPC.Environment environment = new()
            {
                EnvironmentId = TypesMapper.CheckFieldExists(entity, "environmentId") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.environmentId, "environmentId")
                } : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.caption, "caption")
                } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                } : null,
                SystemVariable = TypesMapper.CheckFieldExists(entity, "systemVariable") ? new Asset.GRPC.NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.systemVariable, "systemVariable")
                } : null,
                UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new NullableString
                {
                    Data = TypesMapper.GetDefaultProperty(entity.userName, "userName")
                } : null,
                VariableValue = TypesMapper.CheckFieldExists(entity, "variableValue") ? new NullableString
                {
                    Data = TypesMapper.GetDefaultProperty(entity.variableValue, "variableValue")
                } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                } : null
            };

            // Fields whose check failed are still null on the returned message.
            return environment;
        }
    }
}
