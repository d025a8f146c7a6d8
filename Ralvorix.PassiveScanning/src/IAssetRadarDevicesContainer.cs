/*
 * Stores CaptureDetails keyed by MAC address. Entries are loaded and published in bulk, flagged
 * dirty for persistence, and evicted when persisted entries are older than a last-seen cutoff,
 * with the cache held to a maximum size.
 */
using Ralvorix.PassiveScanning.Domain;
using System;
using System.Collections.Generic;

namespace Ralvorix.PassiveScanning;

public interface IAssetRadarDevicesContainer
{
	void Initialize();
	IReadOnlyCollection<CaptureDetails> Load();
	void Publish(IReadOnlyCollection<CaptureDetails> devices);
	void Clear();

	CaptureDetails Get(string macAddress);
	(bool MustPersist, CaptureDetails CaptureDetails) TryAddNew(CaptureDetails captureDetails);
	bool Remove(string macAddress);
	bool IsAnyDirty();
	IEnumerable<CaptureDetails> GetAllDirty();
	int Count { get; }

	int EvictPersistedStaleDevices(DateTime minimumLastSeen, int maxCacheSize);
}
