// Stand-in for the vendor's cloud (not the real service): keeps in memory what the on-prem Syncer and Status send.
using System.Collections.Concurrent;
using Google.Protobuf;

namespace Cloud;

/// <summary>One message as received: the service it came to, its entity name and key, and its bytes.</summary>
public record Received(string Service, string EntityName, string EntityKey, string Action, string SyncType, byte[] Data);

/// <summary>What the stand-in has received: entities and status messages by service, sync runs, logged errors and pending-change reports.</summary>
public class CloudStore
{
    private readonly ConcurrentQueue<Received> _entities = new();
    private readonly ConcurrentDictionary<string, (string InstallName, DateTime Started, DateTime? Ended)> _syncs = new();
    private readonly ConcurrentQueue<(string Process, string LogLevel, string Message)> _errors = new();
    private long _pendingChanges;

    public void AddEntity(string service, string entityName, Ralvorix.Stream.GRPC.Headers headers, IMessage message)
    {
        _entities.Enqueue(new Received(service, entityName, headers?.EntityKey, headers?.Action.ToString(), headers?.SyncType.ToString(), message.ToByteArray()));
    }

    public IEnumerable<Received> Entities(string service) => _entities.Where(e => service == null || e.Service == service);

    /// <summary>Keeps a status message (installation data, scanning queue) as received.</summary>
    public void AddStatus(string service, string kind, IMessage message)
    {
        _entities.Enqueue(new Received(service, kind, null, null, null, message?.ToByteArray() ?? Array.Empty<byte>()));
    }

    public int StartSync(string syncId, string installName)
    {
        _syncs[syncId] = (installName, DateTime.UtcNow, null);
        return _syncs.Count;
    }

    /// <summary>Marks the sync ended; false when no sync of that id was started.</summary>
    public bool EndSync(string syncId)
    {
        if (!_syncs.TryGetValue(syncId, out var sync))
            return false;
        _syncs[syncId] = (sync.InstallName, sync.Started, DateTime.UtcNow);
        return true;
    }

    public IEnumerable<object> Syncs() => _syncs.Select(s => new { syncId = s.Key, s.Value.InstallName, s.Value.Started, s.Value.Ended });

    public int LogError(string process, string logLevel, string message)
    {
        _errors.Enqueue((process, logLevel, message));
        return _errors.Count;
    }

    public IEnumerable<object> Errors() => _errors.Select(e => new { e.Process, e.LogLevel, e.Message });

    public long SetPendingChanges(long total) => Interlocked.Exchange(ref _pendingChanges, total);

    public long PendingChanges => Interlocked.Read(ref _pendingChanges);
}
