/*
 * Applies local installation notifications through a repository, taking a caller-supplied
 * IDbContext on every call. Fixed notification instances come from an
 * ILocalInstallationNotifications service. Most methods forward straight to the repository.
 * AddOrRemoveLocalInstallationNotifications and AddAndSaveNonExistingHighMemoryUsageNotification
 * first choose or fill in one of those fixed notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.IBL;
using PrineMex.IDL;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.BL;

public class LocalInstallationNotificationManager : ILocalInstallationNotificationManager
{
    private readonly ILocalInstallationNotificationRepository _localInstallationNotificationRepository;
    private readonly Domain.LocalInstallationNotifications.ILocalInstallationNotifications _localInstallationNotifications;

    /// <summary>
    /// Both dependencies are resolved here with GetRequiredService, which throws if either is not
    /// registered, so a missing registration fails construction rather than a later call.
    /// </summary>
    public LocalInstallationNotificationManager(IServiceProvider serviceProvider)
    {
        _localInstallationNotificationRepository =
            serviceProvider.GetRequiredService<ILocalInstallationNotificationRepository>();
        _localInstallationNotifications =
            serviceProvider.GetRequiredService<Domain.LocalInstallationNotifications.ILocalInstallationNotifications>();
    }

    public void AddAndSave(LocalInstallationNotification localInstallationNotification, IDbContext context)
    {
        _localInstallationNotificationRepository.AddAndSaveNonExistingLocalInstallationNotification(
            localInstallationNotification, context);
    }

    public void DeleteLocalInstallationNotification(LocalInstallationNotification localInstallationNotification,
        IDbContext context)
    {
        _localInstallationNotificationRepository.DeleteLocalInstallationNotification(localInstallationNotification,
            context);
    }

    public LocalInstallationNotification GetLocalInstallationNotification(
        LocalInstallationNotification localInstallationNotification, IDbContext context)
    {
        return _localInstallationNotificationRepository.GetLocalInstallationNotification(localInstallationNotification,
            context);
    }

    public void AddOrRemoveLocalInstallationNotifications(Domain.Lec.CloudConfiguration cloudConfig,
        Dictionary<string, object> properties, IDbContext context)
    {
        // Returns without touching notifications when the dictionary is empty or every value is
        // null, e.g. {"a": null}.
        if (!properties.Any(property => property.Value != null)) return;

        // An Active configuration adds the AdpSyncInError notification if it is not already there.
        // Any other status deletes it, so repeated calls keep one or zero copies.
        if (cloudConfig.Status == Domain.Lec.CloudConfigurationStatus.Active)
        {
            _localInstallationNotificationRepository.AddAndSaveNonExistingLocalInstallationNotification(
                _localInstallationNotifications.AdpSyncInError, context);
            return;
        }

        _localInstallationNotificationRepository.DeleteLocalInstallationNotification(
            _localInstallationNotifications.AdpSyncInError, context);
    }

    public void AddAndSaveNonExistingLocalInstallationNotification(LocalInstallationNotification localInstallationNotification, IDbContext context)
    {
        _localInstallationNotificationRepository.AddAndSaveNonExistingLocalInstallationNotification(localInstallationNotification, context);
    }

    public void DeleteLocalInstallationNotifications(IDbContext context)
    {
        _localInstallationNotificationRepository.DeleteLocalInstallationNotifications(context);
        // This method commits the repository delete itself through context.SaveChanges.
        context.SaveChanges();
    }

    public void AddAndSaveNonExistingHighMemoryUsageNotification(string title, string description, IDbContext context)
    {
        // Title and Description are written onto the object that ServiceHighMemoryUsage returns,
        // and that same object is then handed to the repository.
        var warning = _localInstallationNotifications.ServiceHighMemoryUsage;
        warning.Title = title;
        warning.Description = description;

        _localInstallationNotificationRepository.AddAndSaveNonExistingLocalInstallationNotification(warning, context);
    }
}
