/*
 * Converts dynamic records carrying filter and filterId members into OU and site filter gRPC
 * messages, building each list by mapping every element through its single-filter method.
 */
using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
	internal static partial class ScanningMapper
	{
		#region OU filters
		private static OuFilterList DynamicToOuFilterList(dynamic entities)
		{
			OuFilterList result = new();
			// The cast fails at runtime unless the input is enumerable, and Items.Add enumerates
			// the lazy Select immediately.
			result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToOuFilter(e)));
			return result;
		}
		private static OuFilter DynamicToOuFilter(dynamic entity)
		{
			// Members bind at runtime, so a record lacking filter or filterId throws here.
			OuFilter result = new()
			{
				Filter = entity.filter,
				FilterId = entity.filterId
			};
			return result;
		}
		#endregion
		#region site filters
		private static SiteFilterList DynamicToSiteFilterList(dynamic entities)
		{
			SiteFilterList result = new();
			result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToSiteFilter(e)));
			return result;
		}
		private static SiteFilter DynamicToSiteFilter(dynamic entity)
		{
			SiteFilter result = new()
			{
				Filter = entity.filter,
				FilterId = entity.filterId
			};
			return result;
		}
		#endregion
	}
}
