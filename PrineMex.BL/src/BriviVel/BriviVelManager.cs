/*
 * Takes an incoming data stream, checks memory first, then buffers the stream in memory,
 * decompresses it, and reads a computer identifier from the resulting XML to use as a file name.
 * The data, that name and the database time go to the scan queue manager, which returns the queue
 * item. When memory is short, a high-memory notification is logged and saved through a short-lived
 * database context, and null is returned without reading the stream. Any failure during processing
 * is logged with the remote address and rethrown, and the buffer is always disposed.
 */
using System;
using System.IO;
using System.Xml;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Zipping;

namespace PrineMex.BL.BriviVel
{
	public class BriviVelManager : IBriviVelManager
	{
		private readonly IScanConfig _scanConfig;
		private readonly IAgentScanQueueManager _agentScanQueueManager;
		private readonly ISystemInfoHelper _systemInfoHelper;
		readonly ILocalInstallationNotificationManager _localInstallationNotificationManager;
        readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;

		public BriviVelManager(IScanConfig scanConfig, ISystemInfoHelper systemInfoHelper, ILocalInstallationNotificationManager localInstallationNotificationManager, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IAgentScanQueueManager agentScanQueueManager) {
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_systemInfoHelper = systemInfoHelper ?? throw new ArgumentNullException(nameof(systemInfoHelper));
			_localInstallationNotificationManager = localInstallationNotificationManager ?? throw new ArgumentNullException(nameof(localInstallationNotificationManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_agentScanQueueManager = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));
		}

		#region IBriviVelManager implementation
		public AgentQueueItem HandleBriviVelRequest (Stream dataStream, string remoteAddress)
		{
			AgentQueueItem queueItem = null;

			// The memory check runs before any reading, so on failure the incoming stream stays
			// unread and the caller receives null rather than a queue item.
			if (!_systemInfoHelper.IsEnoughMemoryAvailable((e) => { Logger.Info (e); }))
			{
				LogHighMemoryNotification ("Not enough memory available for system. (" + _scanConfig.ThisServer + ") ");

				return null;
			}

			Logger.LogSection (LogSection.Communication, LogLevel.Everything, "INCOMING BRIVIVEL REQUEST", LoggingType.LoggingTypeSection);

			var memoryStream = new MemoryStream ();

			try {


			// A null stream, or one that yields zero bytes, skips processing entirely and the
			// method returns null.
			if (dataStream != null) {

				Logger.LogSection (LogSection.Communication, LogLevel.Everything, "Copy New Stream ", LoggingType.LoggingTypeSection);

				CopyStream (dataStream, memoryStream);

				if(memoryStream.Length > 0)
				{
					memoryStream.Position = 0; //start reding from the beggining of the stream.

					var data = ZippingUtils.DecompressBriviVelFile(memoryStream, remoteAddress);

					// XmlConvert.DecodeName turns escape sequences such as _x0020_ back into their
					// plain characters, so the file name holds the unescaped identifier.
					var fileName = XmlConvert.DecodeName(AgentScanXmlUtils.GetComputerUniqueFromXml(data));

					queueItem = _agentScanQueueManager.HandleNewBriviVelScanFile(fileName,data,_dateTimeService.GetDatabaseDateTime());

				}
			}

			} catch (Exception ex) {

				Logger.Info(ex, "HandleBriviVelRequest failed : " + remoteAddress);
				// The bare throw keeps the original stack trace after logging.
				throw;
			} finally {
								
				memoryStream.Dispose();
			}

			return queueItem;

		}

		#endregion

		/// <summary>
		/// Argument checks come first; a seekable source of zero length returns without writing,
		/// while a non-seekable source is always copied even if it turns out empty.
		/// </summary>
		private static void CopyStream (Stream from, Stream to)
		{
			if (@from == null) {
				throw new ArgumentNullException(nameof(@from));
			}
			if (to == null) {
				throw new ArgumentNullException(nameof(to));
			}

			if (!from.CanRead) {
				throw new ArgumentException("Needs to be readable");
			}

			if (!to.CanWrite) {
				throw new ArgumentException("Needs to be writable");
			}

			if (from.CanSeek && from.Length == 0) {
				return;
			}

			from.CopyTo(to);
		}
		private void LogHighMemoryNotification(string message)
		{
			var title = "High memory usage: " + _scanConfig.ThisServer;
			Logger.Info(message);
			// The context exists only for this one notification and is disposed once it has been
			// saved.
			using (IDbContext context = _dbContextFactory.Create(111, nameof(BriviVelManager), nameof(LogHighMemoryNotification)))
			{
				_localInstallationNotificationManager.AddAndSaveNonExistingHighMemoryUsageNotification(title, message, context);
			}
		}
	}
}
