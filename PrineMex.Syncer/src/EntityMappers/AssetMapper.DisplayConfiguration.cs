/*
 * Converts one dynamically typed display-configuration record into the gRPC DisplayConfiguration
 * message, field by field. Each source field is probed with TypesMapper.CheckFieldExists and, only
 * when present, read and converted into a nullable wrapper; absent fields stay null. The string
 * wrapper comes from the Stream namespace and the float wrapper from the Asset namespace, through
 * the aliases below.
 */
using Ralvorix.Asset.GRPC;
using DisplayConfiguration = Ralvorix.Asset.GRPC.DisplayConfiguration;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
	/// <summary>
	/// Each field is read only in the true branch of its conditional, so a field the entity lacks
	/// is never accessed on the dynamic object.
	/// </summary>
	private static DisplayConfiguration DynamicToDisplayConfiguration(dynamic entity)
	{
		// A missing field leaves its wrapper null, while a present one gets a wrapper holding the
		// converted value. For example, an entity carrying only pelsWidth yields a message where
		// PelsWidth is set and the other ten fields are null. Numeric fields go through
		// GetDefaultProperty into NullableFloat, and lastChanged goes through GetDateTimeProperty
		// into a NullableString.
		return new DisplayConfiguration
		{
			DisplayConfigurationId = (TypesMapper.CheckFieldExists(entity, "displayConfigurationId")
				? new NullableString
				{
					Data = TypesMapper.GetStringProperty(entity.displayConfigurationId, "displayConfigurationId")
				}
				: null),
			BitsPerPel = (TypesMapper.CheckFieldExists(entity, "bitsPerPel")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.bitsPerPel, "bitsPerPel")
				}
				: null),
			Caption = (TypesMapper.CheckFieldExists(entity, "caption")
				? new NullableString
				{
					Data = TypesMapper.GetStringProperty(entity.caption, "caption")
				}
				: null),
			DisplayFlags = (TypesMapper.CheckFieldExists(entity, "displayFlags")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.displayFlags, "displayFlags")
				}
				: null),
			DisplayFrequency = (TypesMapper.CheckFieldExists(entity, "displayFrequency")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.displayFrequency, "displayFrequency")
				}
				: null),
			DriverVersion = (TypesMapper.CheckFieldExists(entity, "driverVersion")
				? new NullableString
				{
					Data = TypesMapper.GetStringProperty(entity.driverVersion, "driverVersion")
				}
				: null),
			LogPixels = (TypesMapper.CheckFieldExists(entity, "logPixels")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.logPixels, "logPixels")
				}
				: null),
			PelsHeight = (TypesMapper.CheckFieldExists(entity, "pelsHeight")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.pelsHeight, "pelsHeight")
				}
				: null),
			PelsWidth = (TypesMapper.CheckFieldExists(entity, "pelsWidth")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.pelsWidth, "pelsWidth")
				}
				: null),
			SpecificationVersion = (TypesMapper.CheckFieldExists(entity, "specificationVersion")
				? new NullableFloat
				{
					Data = TypesMapper.GetDefaultProperty(entity.specificationVersion, "specificationVersion")
				}
				: null),
			LastChanged = (TypesMapper.CheckFieldExists(entity, "lastChanged")
				? new NullableString
				{
					Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
				}
				: null)
		};
	}
}
