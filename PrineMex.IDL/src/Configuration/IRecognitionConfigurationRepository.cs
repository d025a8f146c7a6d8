/*
 * Adds recognition-configuration reads per environment: the configuration itself, and the last
 * update times for the brand/model/OS and software catalogs.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Configuration
{
	public interface IRecognitionConfigurationRepository : IRepositoryBase<RecognitionConfiguration>
	{
		RecognitionConfiguration GetConfiguration(ConfigurationEnvironment environment, IDbContext context);

		/// <summary>
		/// These two take no database context, unlike GetConfiguration, and return a non-nullable
		/// DateTime.
		/// </summary>
		DateTime GetLastCatalogBrandModelOsUpdate(ConfigurationEnvironment environment);
		DateTime GetLastCatalogSoftwareUpdate(ConfigurationEnvironment environment);
	}
}
