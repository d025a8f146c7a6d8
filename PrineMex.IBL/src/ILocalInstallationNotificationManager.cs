using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.Domain.LocalInstallationNotifications;
using System.Collections.Generic;

namespace PrineMex.IBL;

/// <summary>
/// Interface for local installation notification functions
/// </summary>
public interface ILocalInstallationNotificationManager
{
    /// <summary>
    /// Add a LocalInstallationNotification and save it in the database.
    /// </summary>
    /// <param name="localInstallationNotification">The LocalInstallationNotification to add and save</param>
    /// <param name="context">The database context.</param>
    void AddAndSave(LocalInstallationNotification localInstallationNotification, IDbContext context);

    /// <summary>
    /// Takes a notification as a key; GetLocalInstallationNotification uses the same form to find
    /// the stored entry.
    /// </summary>
    void DeleteLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context);

    /// <summary>
    /// Looks up the stored copy matching the given notification; the argument itself is not saved.
    /// </summary>
    LocalInstallationNotification GetLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context);

    /// <summary>
    /// The property values and cloud configuration decide which notifications are added and which
    /// are removed.
    /// </summary>
    void AddOrRemoveLocalInstallationNotifications(CloudConfiguration cloudConfig, Dictionary<string, object> properties, IDbContext context);

    /// <summary>
    /// Add a non existing LocalInstallationNotification 
    /// </summary>
    /// <param name="localInstallationNotification">The LocalInstallationNotification to add</param>
    /// <param name="context">The database context.</param>
    void AddAndSaveNonExistingLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context);

    /// <summary>
    /// Removes all local installation notifications in this context.
    /// </summary>
    void DeleteLocalInstallationNotifications(IDbContext context);

    /// <summary>
    /// Stores a high memory usage notice with the given title and text only when it does not
    /// already exist, so repeated checks add no duplicates.
    /// </summary>
    void AddAndSaveNonExistingHighMemoryUsageNotification(string title, string description, IDbContext context);
}
