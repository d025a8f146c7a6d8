/*
 * Brings the stored PCI cards, physical processors, processors and software of one asset in line
 * with a Linux scan result. Each Process method first asks IsSectionScanned whether its section
 * was scanned. It then either saves the scanned list or, when that list is null or empty, calls
 * DeleteSectionByAssetId for the asset and section. The card and processor Save methods read the
 * asset's saved rows through one db context, update matches with the Map methods, add unmatched
 * scanned items, remove saved rows the scan no longer reports and commit with one SaveChanges.
 * Exceptions while saving are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IBL.Linux;
using PrineMex.IDL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.BL.Linux
{
	public partial class LinuxScanningManager : ILinuxScanningManager
	{
		/// <summary>
		/// Returns early when IsSectionScanned reports the PCI section as not scanned, so an
		/// unscanned section leaves saved cards as they are, while a scanned section with no cards
		/// goes to DeleteSectionByAssetId.
		/// </summary>
		public void ProcessPciCardsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Processing Pci Cards.");
			if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.PciCards), LinuxSection.PciCards))
				return;

			if (!linuxScanResult.PciCards.IsNullOrEmpty()) SavePciCards(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
			else
				DeleteSectionByAssetId<LinuxPciCard>(
					assetId, sqlCon, pciCardRepository, LinuxSection.PciCards);
		}

		private void SavePciCards(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Saving Pci Cards.");
			try
			{
				using (var dbContext = dbContextFactory.Create(sqlCon, 1069, "SavePciCardsInfo", "LinuxScanningManager.cs"))
				{
					var pciCards = linuxScanResult.PciCards;
					// cardsToRemove starts as a list of every saved card of the asset and shrinks
					// as scanned cards match, so what is left after the loop are saved cards the
					// scan no longer reports.
					var data = pciCardRepository.GetByAssetId(assetId, dbContext);
					var cardsToRemove = data.ToList();
					// For example, with saved cards A and B and scanned cards B and C, B is mapped
					// onto the saved row and updated, C is added with this asset id and time, and
					// A stays in cardsToRemove and is removed after the loop.
					foreach (var scannedCard in pciCards)
					{
						if (data.Any(x => x.EqualsAlias(scannedCard)))
						{
							// The saved card matched by EqualsAlias is kept and updated, so it is
							// taken out of the cards to remove.
							cardsToRemove.Remove(cardsToRemove.First(x => x.EqualsAlias(scannedCard)));
							var card = MapPciCard(data.First(x => x.EqualsAlias(scannedCard)), scannedCard, assetId, lastChangeDateTime);
							pciCardRepository.UpdateNoSave(card, dbContext);
						}
						else
						{
							// A new card is stored as the scanned object itself, so it needs the
							// asset id and change time set here.
							scannedCard.AssetId = assetId;
							scannedCard.LastChanged = lastChangeDateTime;
							pciCardRepository.AddNoSave(scannedCard, dbContext);
						}
					}

					pciCardRepository.RemoveMultiple(cardsToRemove, dbContext);
					// The queued adds and updates are committed together here; if anything earlier
					// throws, the catch below logs it and this call is not reached.
					dbContext.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				// Only the innermost exception is logged and nothing is rethrown, so the caller
				// carries on as if the save had finished.
				Logger.LogSection(LogSection.DL, LogLevel.ERROR, ex.GetInnermostException());
			}
		}

		/// <summary>
		/// pciCard starts as savedCard, so for a class such as the card entity the saved object
		/// itself is changed and returned. Each of the six string fields takes the scanned value
		/// unless that value is null or empty; for example, a saved Name "X" with a scanned empty
		/// Name stays "X". AssetId and LastChanged are always overwritten.
		/// </summary>
		public static T MapPciCard<T>(T savedCard, T card, int assetId, DateTime lastChangeDateTime) where T : ILinuxPciCard
		{
			var pciCard = savedCard;
			pciCard.AssetId = assetId;
			pciCard.DeviceId = string.IsNullOrEmpty(card.DeviceId) ? savedCard.DeviceId : card.DeviceId;
			pciCard.Type = string.IsNullOrEmpty(card.Type) ? savedCard.Type : card.Type;
			pciCard.Name = string.IsNullOrEmpty(card.Name) ? savedCard.Name : card.Name;
			pciCard.Manufacturer = string.IsNullOrEmpty(card.Manufacturer) ? savedCard.Manufacturer : card.Manufacturer;
			pciCard.SubsystemName = string.IsNullOrEmpty(card.SubsystemName) ? savedCard.SubsystemName : card.SubsystemName;
			pciCard.SubsystemManufacturer = string.IsNullOrEmpty(card.SubsystemManufacturer)
				? savedCard.SubsystemManufacturer
				: card.SubsystemManufacturer;
			pciCard.LastChanged = lastChangeDateTime;
			return pciCard;
		}
		
		/// <summary>
		/// Same section gate as the PCI path, but a non-empty list can still be skipped: when
		/// ShouldScanItem returns true for the BLPhysicalProcessorScan wait time and this scan
		/// method, the method returns without saving or deleting.
		/// </summary>
		public void ProcessPhysicalProcessorsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime, ScanMethod scanMethod)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Processing Physical CPUs.");
			if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.PhysicalProcessors), LinuxSection.PhysicalProcessors))
				return;

			if (!linuxScanResult.PhysicalProcessors.IsNullOrEmpty())
			{
				if (ShouldScanItem(
					    WaitTimeType.BLPhysicalProcessorScan.GetDescription(),
					    scanMethod)) return;
				SavePhysicalProcessors(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
			}
			else
				DeleteSectionByAssetId<LinuxPhysicalProcessor>(
					assetId, sqlCon, physicalProcessorRepository, LinuxSection.PhysicalProcessors);
		}

		/// <summary>
		/// Follows the same saved-versus-scanned pattern as SavePciCards, but pairs items with
		/// AreSameProcessor instead of EqualsAlias.
		/// </summary>
		private void SavePhysicalProcessors(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Saving Physical CPU.");
			try
			{
				using (var dbContext = dbContextFactory.Create(sqlCon, 1146, "SavePhysicalProcessorsInfo", "LinuxScanningManager.cs"))
				{
					var physicalProcessors = linuxScanResult.PhysicalProcessors;
					var savedData = physicalProcessorRepository.GetByAssetId(assetId, dbContext);
					var processorsToRemove = savedData.ToList();
					foreach (var scannedProcessor in physicalProcessors)
					{
						if (savedData.Any(x => AreSameProcessor(x, scannedProcessor)))
						{
							// The first saved processor that matches is taken out of
							// processorsToRemove so it survives RemoveMultiple; the first match in
							// savedData is the one mapped and updated below.
							processorsToRemove.Remove(processorsToRemove.First(x => AreSameProcessor(x, scannedProcessor)));							
							var physicalProcessor = MapPhysicalProcessor(savedData.First(x => AreSameProcessor(x, scannedProcessor)), scannedProcessor, assetId, lastChangeDateTime);
							physicalProcessorRepository.UpdateNoSave(physicalProcessor, dbContext);
						}
						else
						{
							// An unmatched scanned processor is added as a new row with this asset
							// id and change time.
							scannedProcessor.AssetId = assetId;
							scannedProcessor.LastChanged = lastChangeDateTime;
							physicalProcessorRepository.AddNoSave(scannedProcessor, dbContext);
						}
					}					

					physicalProcessorRepository.RemoveMultiple(processorsToRemove, dbContext);
					dbContext.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.DL, LogLevel.ERROR, ex.GetInnermostException());
			}
		}

		/// <summary>
		/// Pairs a saved processor a with a scanned one b by model name, physical core count and
		/// sockets. A null ThreadsPerPhysicalCore on the scanned side matches any saved value:
		/// saved 2 and scanned null match, while saved 2 and scanned 1 do not. The rule is
		/// one-sided, so a saved null matches only a scanned null.
		/// </summary>
		private static bool AreSameProcessor(LinuxPhysicalProcessor a, LinuxPhysicalProcessor b)
		{
			return a.ModelName == b.ModelName
			       && a.NumberOfPhysicalCores == b.NumberOfPhysicalCores
			       && (b.ThreadsPerPhysicalCore == null || a.ThreadsPerPhysicalCore == b.ThreadsPerPhysicalCore) &&
			       a.Sockets == b.Sockets;
		}

		/// <summary>
		/// Both local names refer to the same saved object, which is changed in place and returned.
		/// String fields keep the saved value when the scanned one is null or empty, and the
		/// nullable fields (Stepping, core and thread counts) keep it when the scanned one is null;
		/// for example, a scanned NumberOfLogicalCores of null with a saved 8 stays 8.
		/// </summary>
		public static LinuxPhysicalProcessor MapPhysicalProcessor(LinuxPhysicalProcessor savedPhysicalProcessor, LinuxPhysicalProcessor physicalProcessor, int assetId,
			DateTime lastChangeDateTime)
		{
			savedPhysicalProcessor.AssetId = assetId;
			var physicalProcessorScanInfo = savedPhysicalProcessor;
			savedPhysicalProcessor.ModelName = string.IsNullOrEmpty(physicalProcessor.ModelName) ? savedPhysicalProcessor.ModelName : physicalProcessor.ModelName;
			physicalProcessorScanInfo.ModelType = string.IsNullOrEmpty(physicalProcessor.ModelType) ? savedPhysicalProcessor.ModelType : physicalProcessor.ModelType;
			physicalProcessorScanInfo.Stepping = physicalProcessor.Stepping ?? savedPhysicalProcessor.Stepping;
			physicalProcessorScanInfo.Manufacturer = string.IsNullOrEmpty(physicalProcessor.Manufacturer) ? savedPhysicalProcessor.Manufacturer : physicalProcessor.Manufacturer;
			physicalProcessorScanInfo.Family = string.IsNullOrEmpty(physicalProcessor.Family) ? savedPhysicalProcessor.Family : physicalProcessor.Family;
			physicalProcessorScanInfo.Architecture = string.IsNullOrEmpty(physicalProcessor.Architecture) ? savedPhysicalProcessor.Architecture : physicalProcessor.Architecture;
			physicalProcessorScanInfo.OpModes = string.IsNullOrEmpty(physicalProcessor.OpModes) ? savedPhysicalProcessor.OpModes : physicalProcessor.OpModes;
			physicalProcessorScanInfo.NumberOfPhysicalCores = physicalProcessor.NumberOfPhysicalCores ?? savedPhysicalProcessor.NumberOfPhysicalCores;
			physicalProcessorScanInfo.ThreadsPerPhysicalCore = physicalProcessor.ThreadsPerPhysicalCore ?? savedPhysicalProcessor.ThreadsPerPhysicalCore;
			physicalProcessorScanInfo.NumberOfLogicalCores = physicalProcessor.NumberOfLogicalCores ?? savedPhysicalProcessor.NumberOfLogicalCores;
			physicalProcessorScanInfo.CurrentClockSpeed = string.IsNullOrEmpty(physicalProcessor.CurrentClockSpeed) ? savedPhysicalProcessor.CurrentClockSpeed : physicalProcessor.CurrentClockSpeed;
			physicalProcessorScanInfo.MinimumClockSpeed = string.IsNullOrEmpty(physicalProcessor.MinimumClockSpeed) ? savedPhysicalProcessor.MinimumClockSpeed : physicalProcessor.MinimumClockSpeed;
			physicalProcessorScanInfo.MaximumClockSpeed = string.IsNullOrEmpty(physicalProcessor.MaximumClockSpeed) ? savedPhysicalProcessor.MaximumClockSpeed : physicalProcessor.MaximumClockSpeed;
			physicalProcessorScanInfo.BogoMips = string.IsNullOrEmpty(physicalProcessor.BogoMips) ? savedPhysicalProcessor.BogoMips : physicalProcessor.BogoMips;
			physicalProcessorScanInfo.L1dCacheSize = string.IsNullOrEmpty(physicalProcessor.L1dCacheSize) ? savedPhysicalProcessor.L1dCacheSize : physicalProcessor.L1dCacheSize;
			physicalProcessorScanInfo.L1iCacheSize = string.IsNullOrEmpty(physicalProcessor.L1iCacheSize) ? savedPhysicalProcessor.L1iCacheSize : physicalProcessor.L1iCacheSize;
			physicalProcessorScanInfo.L2CacheSize = string.IsNullOrEmpty(physicalProcessor.L2CacheSize) ? savedPhysicalProcessor.L2CacheSize : physicalProcessor.L2CacheSize;
			physicalProcessorScanInfo.L3CacheSize = string.IsNullOrEmpty(physicalProcessor.L3CacheSize) ? savedPhysicalProcessor.L3CacheSize : physicalProcessor.L3CacheSize;
			physicalProcessorScanInfo.ByteOrder = string.IsNullOrEmpty(physicalProcessor.ByteOrder) ? savedPhysicalProcessor.ByteOrder : physicalProcessor.ByteOrder;
			physicalProcessorScanInfo.AddressSizes = string.IsNullOrEmpty(physicalProcessor.AddressSizes) ? savedPhysicalProcessor.AddressSizes : physicalProcessor.AddressSizes;
			physicalProcessorScanInfo.Virtualization = string.IsNullOrEmpty(physicalProcessor.Virtualization) ? savedPhysicalProcessor.Virtualization : physicalProcessor.Virtualization;
			physicalProcessorScanInfo.HypervisorVendor = string.IsNullOrEmpty(physicalProcessor.HypervisorVendor) ? savedPhysicalProcessor.HypervisorVendor : physicalProcessor.HypervisorVendor;
			physicalProcessorScanInfo.LastChanged = lastChangeDateTime;
			return physicalProcessorScanInfo;
		}
		
		/// <summary>
		/// Gated like the physical processor path, and the ShouldScanItem check below uses the same
		/// BLPhysicalProcessorScan wait time.
		/// </summary>
		public void ProcessProcessorsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime, ScanMethod scanMethod)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Processing Processors.");
			if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.Processors), LinuxSection.Processors))
				return;

			if (!linuxScanResult.Processors.IsNullOrEmpty())
			{
				if (ShouldScanItem(
					    WaitTimeType.BLPhysicalProcessorScan.GetDescription(),
					    scanMethod)) return;
				SaveProcessors(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
			}
			else
				DeleteSectionByAssetId<LinuxProcessor>(
					assetId, sqlCon, processorRepository, LinuxSection.Processors);
		}

		/// <summary>
		/// Same pattern as SavePciCards: saved processors are paired with scanned ones through
		/// EqualsAlias, and unmatched saved rows are removed before the single SaveChanges.
		/// </summary>
		private void SaveProcessors(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Saving Processors.");
			try
			{
				using (var dbContext = dbContextFactory.Create(sqlCon, 1251, "SaveProcessorsInfo", "LinuxScanningManager.cs"))
				{
					var processors = linuxScanResult.Processors;
					var data = processorRepository.GetByAssetId(assetId, dbContext);
					var processorsToRemove = data.ToList();
					foreach (var scannedProcessor in processors)
					{
						if (data.Any(x => x.EqualsAlias(scannedProcessor)))
						{
							// The saved processor matched by EqualsAlias is kept and updated, so
							// it is taken out of the processors to remove.
							processorsToRemove.Remove(processorsToRemove.First(x => x.EqualsAlias(scannedProcessor)));
							var processor = MapProcessor(data.First(x => x.EqualsAlias(scannedProcessor)), scannedProcessor, assetId, lastChangeDateTime);
							processorRepository.UpdateNoSave(processor, dbContext);
						}
						else
						{
							// A scanned processor with no saved match is added as a new row with
							// this asset id and change time.
							scannedProcessor.AssetId = assetId;
							scannedProcessor.LastChanged = lastChangeDateTime;
							processorRepository.AddNoSave(scannedProcessor, dbContext);
						}
					}

					processorRepository.RemoveMultiple(processorsToRemove, dbContext);
					dbContext.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.DL, LogLevel.ERROR, ex.GetInnermostException());
			}
		}

		/// <summary>
		/// savedProcessor and processorScanInfo are the same object, which is updated in place and
		/// returned. Each of the twelve string fields takes the scanned value unless that value is
		/// null or empty, in which case the saved value stays.
		/// </summary>
		public static LinuxProcessor MapProcessor(LinuxProcessor savedProcessor, LinuxProcessor processor, int assetId, DateTime lastChangeDateTime)
		{
			savedProcessor.AssetId = assetId;
			var processorScanInfo = savedProcessor;
			savedProcessor.Socket = string.IsNullOrEmpty(processor.Socket) ? savedProcessor.Socket : processor.Socket;
			processorScanInfo.Type = string.IsNullOrEmpty(processor.Type) ? savedProcessor.Type : processor.Type;
			processorScanInfo.Family = string.IsNullOrEmpty(processor.Family) ? savedProcessor.Family : processor.Family;
			processorScanInfo.Manufacturer = string.IsNullOrEmpty(processor.Manufacturer) ? savedProcessor.Manufacturer : processor.Manufacturer;
			processorScanInfo.ID = string.IsNullOrEmpty(processor.ID) ? savedProcessor.ID : processor.ID;
			processorScanInfo.Version = string.IsNullOrEmpty(processor.Version) ? savedProcessor.Version : processor.Version;
			processorScanInfo.Voltage = string.IsNullOrEmpty(processor.Voltage) ? savedProcessor.Voltage : processor.Voltage;
			processorScanInfo.ExternalClock = string.IsNullOrEmpty(processor.ExternalClock) ? savedProcessor.ExternalClock : processor.ExternalClock;
			processorScanInfo.MaxSpeed = string.IsNullOrEmpty(processor.MaxSpeed) ? savedProcessor.MaxSpeed : processor.MaxSpeed;
			processorScanInfo.CurrentSpeed = string.IsNullOrEmpty(processor.CurrentSpeed) ? savedProcessor.CurrentSpeed : processor.CurrentSpeed;
			processorScanInfo.Status = string.IsNullOrEmpty(processor.Status) ? savedProcessor.Status : processor.Status;
			processorScanInfo.SerialNumber = string.IsNullOrEmpty(processor.SerialNumber) ? savedProcessor.SerialNumber : processor.SerialNumber;
			processorScanInfo.LastChanged = lastChangeDateTime;
			return processorScanInfo;
		}
		
		/// <summary>
		/// Unlike the processor paths, there is no ShouldScanItem gate here, so a scanned non-empty
		/// software list is always passed on to SaveSoftwareInfo.
		/// </summary>
		public void ProcessSoftwareInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Processing Software.");
			if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.Software), LinuxSection.Software))
				return;

			if (!linuxScanResult.Software.IsNullOrEmpty()) SaveSoftwareInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
			else
				DeleteSectionByAssetId<LinuxSoftware>(
					assetId, sqlCon, softwareRepository, LinuxSection.Software);
		}

		public void SaveSoftwareInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
		{
			Logger.LogSection(LogSection.DL, LogLevel.VERBOSE, "Saving Software.");
			{
				try
				{
					// The using declaration disposes the context when the try block ends,
					// including when an exception leaves it.
					using var dbContext = dbContextFactory.Create(sqlCon, 1331, "SaveSoftwareInfo", "LinuxScanningManager.cs");
					// Every scanned item's SoftwareUni gets OSType 3 before de-duplication, so the
					// comparer and both later steps see that value on each item.
					foreach (var software in linuxScanResult.Software) software.SoftwareUni.OSType = 3;

					// softwareComparer decides which items count as the same; for duplicates the
					// HashSet keeps the first item added and drops later ones.
					var uniqueSoftware = linuxScanResult.Software.ToHashSet(softwareComparer);
					// Runs before SyncSoftwareForAsset, on the same de-duplicated set and the same
					// context.
					AddMissingSoftwareUnis(uniqueSoftware, dbContext);
					SyncSoftwareForAsset(uniqueSoftware, assetId, lastChangeDateTime, dbContext);
				}
				catch (Exception ex)
				{
					// Unlike the other save methods, the whole exception is logged rather than its
					// innermost one, and it is not rethrown.
					Logger.LogSection(LogSection.DL, LogLevel.ERROR, ex);
				}
			}
		}
	}
}
