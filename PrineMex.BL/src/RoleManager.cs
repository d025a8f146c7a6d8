/*
 * Grants the ModifyBitlockerEncryptionKeys permission to roles that lack it but already hold all
 * 23 permissions in a fixed list. Roles and the permission entity are loaded through the
 * repositories in the caller's context, and each changed role is saved individually.
 */
using System;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL
{
    /// <summary>
    /// Business logic for Role
    /// </summary>
    public class RoleManager : IRoleManager
    {
        private readonly IRoleRepository _roleRepository;
        private readonly IPermissionRepository _permissionRepository;

        public RoleManager(IRoleRepository? roleRepository, IPermissionRepository? permissionRepository)
        {
            _roleRepository = roleRepository ?? throw new ArgumentNullException(nameof(roleRepository));
            _permissionRepository = permissionRepository ?? throw new ArgumentNullException(nameof(permissionRepository));
        }
        
        /// <summary>
        /// A second run changes nothing, because roles that already hold the permission are
        /// skipped.
        /// </summary>
        public void AddBitlockerPermissions(IDbContext context)
        {
            var bitlockerPermissions = new[]
            {
                PermissionType.DisplaySoftwareLinks,
                PermissionType.DisplaySoftwareUsersLinks,
                PermissionType.DisplayUserLinkedSoftware,
                PermissionType.DisplayPasswords,
                PermissionType.DisplayServicesPassword,
                PermissionType.DisplayTasksPassword,
                PermissionType.DisplayServicesAuditTrail,
                PermissionType.DisplayScriptsTasks,
                PermissionType.DisplayScheduledTasks,
                PermissionType.DisplayScriptTemplates,
                PermissionType.DisplayEndpointCommunicationSummary,
                PermissionType.DisplaySitesEditSettingsIntegrationsLink,
                PermissionType.DisplayDevicesControlReportTabs,
                PermissionType.DisplaySitesEditGeneralSettingsLink,
                PermissionType.DisplayModifyUsers,
                PermissionType.DisplayModifyGroups,
                PermissionType.DisplayModifyUserGroups,
                PermissionType.DisplayModifyLinks,
                PermissionType.DisplayMoveAndMergeAssets,
                PermissionType.DisplayAssetRegistrySoftwareDetails,
                PermissionType.DisplayAssetRegistrySoftwareUpdates,
                PermissionType.DisplayInventoryReportTab,
                PermissionType.DisplayBitlockerEncryptionKeys,
            };
            
            var bitlockerPermission = _permissionRepository.GetByPermissionId((int)PermissionType.ModifyBitlockerEncryptionKeys, context);
            
            foreach (var role in _roleRepository.GetAllRoles(context))
            {
                // A role with fewer than 23 permissions cannot hold the whole list, so it is
                // skipped without scanning.
                if (role.Permissions.Count >= bitlockerPermissions.Length)
                {
                    if (role.Permissions.All(p => p.Id != (int)PermissionType.ModifyBitlockerEncryptionKeys))
                    {
                        var missingPermission = false;
                        foreach (var permissionType in bitlockerPermissions)
                        {
                            // All(p => p.Id != id) is true when the permission is absent. A
                            // present permission therefore continues the scan, and the first
                            // absent one ends it.
                            if (!role.Permissions.All(p => p.Id != (int)permissionType))
                            {
                                continue;
                            }

                            missingPermission = true;
                            break;
                        }

                        if (!missingPermission)
                        {
                            // The same fetched permission object is added to every qualifying
                            // role, and each role is saved at once.
                            role.Permissions.Add(bitlockerPermission);
                            _roleRepository.UpdateAndSave(role, context);
                        }
                    }
                }
            }
        }
    }
}
