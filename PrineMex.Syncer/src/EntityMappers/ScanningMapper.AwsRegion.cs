/*
 * Builds an AwsRegion from a dynamically typed record, copying its camel-case members and passing
 * the lastChanged value through TypesMapper.
 */
using System.Dynamic;
using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
	private static AwsRegion DynamicToAwsRegion(dynamic entity)
	{
		// Members are bound by name at runtime, so a missing or misnamed member fails only when
		// this runs, not at compile time.
		return new AwsRegion
		{
			AwsRegionId = entity.awsRegionId,
			Code = entity.code,
			Name = entity.name,
			Icon = entity.icon,
			LastChanged = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
		};
	}
}
