/*
 * Declares the operations that keep each asset's installed-software inventory in the database. It
 * covers reading per-platform lists, adding and removing entries, tracking antivirus products, and
 * maintaining the SoftwareUni catalogue that scanned entries point to. Every member except
 * MatchesAntivirus takes an IDbContext from the caller instead of holding one, so the caller owns
 * the context, its lifetime, and which calls share a unit of work. Windows, Linux and Mac records
 * are separate types. Reads therefore go through three methods, and adds go through three
 * overloads of AddAndSaveSoftware that the compiler picks by the argument's static type.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.MsStore;

namespace PrineMex.IBL {
	/// <summary>
	/// GetCurrentSoftware returns SoftUniId values and RemoveSoftware takes SoftUniId values. A
	/// caller can compare the ids stored for an asset with those in a fresh scan and pass the
	/// leftovers for removal. MatchesAntivirus checks one known product against one name string, so
	/// testing a name means looping over the list from GetAntivirusList.
	/// MapMsStoreScanResultToSoftware may return null when nothing matches, so check its result
	/// before passing it to AddAndSaveSoftware. GetOrCreateSoftwareUniBySoftwareDetails takes name,
	/// publisher, application id and OS type together, so the same name under another publisher or
	/// OS type is a separate lookup.
	/// </summary>
	public interface ISoftwareManager {
		/// <summary>
		/// Gets all software for a specific asset.
		/// </summary>
		/// <param name="assetId">Id of the asset.</param>
		/// <param name="context">The context to use.</param>
		/// <returns>List of software.</returns>
		IList<Software> GetWindowsSoftwareByAssetId(int assetId, IDbContext context);
		
		/// <summary>
		/// Gets all software for a specific linux asset.
		/// </summary>
		/// <param name="assetId">Id of the asset.</param>
		/// <param name="context">The context to use.</param>
		/// <returns>List of linux software.</returns>
		IList<LinuxSoftware> GetLinuxSoftwareByAssetId(int assetId, IDbContext context);

		/// <summary>
		/// Gets all software for a specific Mac OS X asset.
		/// </summary>
		/// <param name="assetId">Id of the asset.</param>
		/// <param name="context">The context to use.</param>
		/// <returns>List of Mac application.</returns>
		IList<MacApplication> GetMacSoftwareByAssetId(int assetId, IDbContext context);

		/// <summary>
		/// Adds a new software item, and saves the changes to the specified context.
		/// </summary>
		/// <param name="software">The software instance to add.</param>
		/// <param name="context">The context to use.</param>
		void AddAndSaveSoftware(Software software, IDbContext context);
		
		/// <summary>
		/// Adds a new software item, and saves the changes to the specified context.
		/// </summary>
		/// <param name="software">The software instance to add.</param>
		/// <param name="context">The context to use.</param>
		void AddAndSaveSoftware(LinuxSoftware software, IDbContext context);

		/// <summary>
		/// Adds a new software item, and saves the changes to the specified context.
		/// </summary>
		/// <param name="software">The software instance to add.</param>
		/// <param name="context">The context to use.</param>
		void AddAndSaveSoftware(MacApplication software, IDbContext context);

		/// <summary>
		/// Removes software from an asset.
		/// </summary>
		/// <param name="asset">Asset item</param>
		/// <param name="softIds">SoftUniIds to delete.</param>
		/// <param name="context">The context to use.</param>
		/// <returns>0 if successfull</returns>
		int RemoveSoftware(Asset asset, IEnumerable<int> softIds, IDbContext context);

		/// <summary>
		/// Gets a list of software by assetid, returns Software.SoftUniId
		/// </summary>
		/// <param name="asset">asset</param>
		/// <param name="context">The context to use.</param>
		IList<int> GetCurrentSoftware(Asset asset, IDbContext context);
		
		/// <summary>
		/// Gets all known antivirus products
		/// </summary>
		/// <param name="context">The context to use.</param>
		/// <returns>List of all known antivirus products</returns>
		IList<SysAntivirus> GetAntivirusList(IDbContext context);

		/// <summary>
		/// Matches antivirus product
		/// </summary>
		/// <param name="antivirus">known antivirus list</param>
		/// <param name="software">antivirus product to check</param>
		/// <returns>True on match, False on no match</returns>
		bool MatchesAntivirus(SysAntivirus antivirus, String software);

		/// <summary>
		/// Removes all antivirus for specific asset
		/// </summary>
		/// <param name="assetId">Id of the asset</param>
		/// <param name="context">The context to use.</param>
		void RemoveAntivirusFromAsset(int assetId, IDbContext context);

		/// <summary>
		/// Add antivirus to asset
		/// </summary>
		/// <param name="antivirus">Antivirus item to add</param>
		/// <param name="context">The context to use.</param>
		void AddAndSaveAntivirus(Antivirus antivirus, IDbContext context);

		/// <summary>
		/// Maps the Microsoft Store scan result to a <see cref="Software"/> instance.
		/// </summary>
		/// <param name="scanResult">The scan result to map.</param>
		/// <param name="assetId">The asset ID associated with the scan result.</param>
		/// <param name="context">The context to use.</param>
		/// <returns>A <see cref="Software"/> instance with details from the scan result, or null if no match is found.</returns>
		Software MapMsStoreScanResultToSoftware(MsStoreScanResult scanResult, int assetId, IDbContext context);

		/// <summary>
		/// Gets a <see cref="SoftwareUni"/> item based on the specified software details.
		/// If no matching item is found, a new one is created.
		/// </summary>
		/// <param name="softwareName">The name of the software.</param>
		/// <param name="softwarePublisher">The publisher of the software.</param>
		/// <param name="applicationId">The application ID of the software.</param>
		/// <param name="osType">The type of operating system.</param>
		/// <param name="context">The data context.</param>
		/// <returns>The instance of <see cref="SoftwareUni"/>.</returns>
		SoftwareUni GetOrCreateSoftwareUniBySoftwareDetails(
			string softwareName,
			string softwarePublisher,
			string applicationId,
			OsType osType,
			IDbContext context);
		
		/// <summary>
		/// Returns a list of all SoftwareUni in the database.
		/// </summary>
		/// <param name="context">The data context.</param>
		/// <returns>The generated instance of <see cref="List{SoftwareUni}"/>.</returns>
		List<SoftwareUni> GetAllSoftwareUnis(IDbContext context);

		/// <summary>
		/// Creates a new <see cref="SoftwareUni"/>.
		/// </summary>
		/// <param name="softwareUni">The instance of <see cref="SoftwareUni"/> to create.</param>
		/// <param name="context">The data context.</param>
		/// <returns>The newly created instance of <see cref="SoftwareUni"/>.</returns>
		SoftwareUni CreateSoftwareUni(SoftwareUni softwareUni, IDbContext context);
	}
}
