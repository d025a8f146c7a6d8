/*
 * Declares data access for the SystemRecognitionQueue. Selection queries return MAC addresses or
 * asset ids by a date threshold or by whether they are already queued. The insert methods then add
 * only the keys not yet queued, and Peek or Dequeue read batches back out. Several selections take
 * an optional context that defaults to null, while every write requires one.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Recognition
{
	public interface ISystemRecognitionQueueRepository : IRepositoryBase<SystemRecognitionQueue>, ICanRemoveOldAndUnlinked
	{
		IList<SystemRecognitionQueue> Peek(int nrOfItems, IDbContext context);
		IList<SystemRecognitionQueue> Dequeue(int nrOfItems, IDbContext context);
		
		List<string> GetMacAddressesWithoutRecentScan(DateTime referenceDate, IDbContext context);
		List<string> GetMacAddressesWithoutAnyRecognitionDataAndNotInQueue(IDbContext context = null);
		List<string> GetMacAddressesWithDirtyDataAndNotInQueue(DateTime recognizedBefore, IDbContext context = null);
		List<string> GetMacAddressesWithDirtyPassiveFingerprintsLinkedToAssets(DateTime recognizedBefore, IDbContext context = null);
		List<string> GetMacAddressesWithPassiveFingerprintsLinkedToAssetsWithoutRecognition(IDbContext context = null);
		List<string> GetMacAddressesOfAssetsWithoutRecentScan(DateTime referenceDate, IDbContext context);

		List<int> GetAssetIdsWithoutRecentScan(DateTime referenceDate, IDbContext context);
		List<int> GetAssetIdsWithoutAnyRecognitionDataAndNotInQueue(IDbContext context = null);
		List<int> GetAssetIdsWithDirtyDataAndNotInQueue(DateTime recognizedBefore, IDbContext context = null);

		/// <summary>
		/// Queue row ids are long and are removed by list, unlike the int asset ids taken by the
		/// insert methods; each write returns an int.
		/// </summary>
		int RemoveIds(IList<long> ids, IDbContext context);
		int InsertAssetIdsNotAlreadyInQueue(IEnumerable<int> assetIds, int priority, DateTime dateAdded, IDbContext context);

		int InsertMacAddressesNotAlreadyInQueue(IEnumerable<string> macAddresses, int priority, DateTime dateAdded, IDbContext context);
	}
}
