/*
 * Prints a console summary of an EC2 restore plan: the main target's account and restore type, its
 * region and type-specific settings, and the same details for an optional temporary instance.
 * Restore resolves each account's connection through AccountsCommand and hands it to
 * WriteTargetDetails. WriteTargetDetails gets the region's display name from GetRegionDisplayName,
 * which caches the region list in a field after the first lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;

public class Ec2RestoreReporter
{
	private BaseConnection ec2Connection;

	private Dictionary<ServerId, ServerInfo>.ValueCollection servers;

	private BaseConnection temporaryInstanceConnection;

	public void Restore(RestoreDiskImagePlan plan)
	{
		string text = string.Empty;
		AccountsCommand accountsCommand = new AccountsCommand();
		RestoreToEC2Args restoreToEC = plan.RestoreToEC2;
		text = accountsCommand.DescribeAccountById(restoreToEC.EC2ConnectionId, out ec2Connection);
		// An unrecognised restore type throws before any target details are printed.
		switch (restoreToEC.EC2RestoreType)
		{
		case RestoreToEC2Args.EC2RestoreTypeEnum.LaunchEc2InstanceAndRestoreToEbsVolumes:
			Console.WriteLine(StringTable.Of(), text);
			break;
		case RestoreToEC2Args.EC2RestoreTypeEnum.CreateAmi:
			Console.WriteLine(StringTable.OG(), text);
			break;
		case RestoreToEC2Args.EC2RestoreTypeEnum.RestoreToEbsVolumes:
			Console.WriteLine(StringTable.Og(), text);
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		WriteTargetDetails(restoreToEC, restoreToEC.EC2RestoreType, ec2Connection);
		RestoreToEC2Args restoreToEC2TemporaryInstance = plan.RestoreToEC2TemporaryInstance;
		if (restoreToEC2TemporaryInstance != null)
		{
			text = accountsCommand.DescribeAccountById(restoreToEC2TemporaryInstance.EC2ConnectionId, out temporaryInstanceConnection);
			// If the temporary account yields no connection, the main connection is used for the
			// region lookup. The temporary target is always described as a launch-instance
			// restore.
			BaseConnection baseConnection = temporaryInstanceConnection ?? ec2Connection;
			Console.WriteLine(StringTable.OH(), text);
			WriteTargetDetails(restoreToEC2TemporaryInstance, RestoreToEC2Args.EC2RestoreTypeEnum.LaunchEc2InstanceAndRestoreToEbsVolumes, baseConnection);
		}
	}

	private void WriteTargetDetails(RestoreToEC2Args restoreArgs, RestoreToEC2Args.EC2RestoreTypeEnum restoreType, BaseConnection connection)
	{
		string text = GetRegionDisplayName(restoreArgs.RegionName, connection);
		Console.WriteLine(StringTable.Oh(), text);
		switch (restoreType)
		{
		case RestoreToEC2Args.EC2RestoreTypeEnum.LaunchEc2InstanceAndRestoreToEbsVolumes:
			// Enum names use '_' where instance types use '.', so a name t2_micro prints as
			// t2.micro. CreateAmi matches no case here and prints only the region.
			Console.WriteLine(StringTable.OI(), restoreArgs.InstanceType.ToString().Replace('_', '.'));
			Console.WriteLine(StringTable.Oi(), restoreArgs.SubnetId);
			Console.WriteLine(StringTable.OJ(), restoreArgs.SecurityGroupName);
			if (!string.IsNullOrEmpty(restoreArgs.AIMRoleName))
			{
				Console.WriteLine(StringTable.Oj(), restoreArgs.AIMRoleName);
			}
			break;
		case RestoreToEC2Args.EC2RestoreTypeEnum.RestoreToEbsVolumes:
			Console.WriteLine(StringTable.OK(), restoreArgs.AvailabilityZone);
			break;
		}
	}

	private string GetRegionDisplayName(string regionName, BaseConnection connection)
	{
		string result = string.Empty;
		try
		{
			if (connection != null)
			{
				// The server collection is loaded once and reused, even when a later call passes a
				// different connection. SingleOrDefault throws on a duplicate region name; that,
				// like any other lookup failure, is logged, and the finally block then supplies
				// the formatted fallback.
				if (servers == null)
				{
					servers = ((ServerRegistry)connection.GetServer()).e().Values;
				}
				ServerInfo serverInfo = servers.SingleOrDefault(server => server.B() == regionName);
				if (serverInfo != null)
				{
					result = serverInfo.ToString();
				}
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(StringTable.Ok(), ex.Message);
			AppLog.LogError(StringTable.OL(), ex);
		}
		finally
		{
			if (string.IsNullOrEmpty(result))
			{
				result = string.Format(StringTable.Ol(), regionName);
			}
		}
		return result;
	}
}
