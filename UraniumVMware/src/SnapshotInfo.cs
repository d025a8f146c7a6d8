/*
 * Wraps one VMware snapshot as a name, a description and a ManagedObjectReference. One constructor
 * copies these from an existing snapshot tree node. The other starts CreateSnapshot_Task and
 * passes the task to Launcher.Session.vo.tu. It then stores the reference that asz returns from
 * that task.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

public sealed class SnapshotInfo
{
	private string name;

	private string description;

	public VimApi_55.ManagedObjectReference SnapshotReference;

	public SnapshotInfo(VimApi_55.VirtualMachineSnapshotTree tree)
	{
		name = string.Empty;
		description = string.Empty;
		SnapshotReference = null;
		name = tree.name;
		description = tree.description;
		SnapshotReference = tree.snapshot;
	}

	public SnapshotInfo(VimApi_55.ManagedObjectReference vm, string snapshotName, string snapshotDescription, bool includeMemory, bool quiesce)
	{
		name = string.Empty;
		description = string.Empty;
		SnapshotReference = null;
		VimApi_55.ManagedObjectReference managedObjectReference = Launcher.Session.vn.asr().CreateSnapshot_Task(vm, snapshotName, snapshotDescription, includeMemory, quiesce);
		try
		{
			Launcher.Session.vo.tu(managedObjectReference);
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			throw new BackupException(16, ex2.Message);
		}
		// These fields are set only after the task call returns without an exception.
		name = snapshotName;
		description = snapshotDescription;
		SnapshotReference = (VimApi_55.ManagedObjectReference)Launcher.Session.vo.asz(managedObjectReference, StringTable.gw(201400330));
	}

	public string GetName()
	{
		return name;
	}

	public VimApi_55.ManagedObjectReference GetSnapshotReference()
	{
		return SnapshotReference;
	}

	public void Remove()
	{
		// Uses the reference held by this instance, so it works for both constructors. Failures
		// surface as BackupException 16, the same as in creation.
		VimApi_55.ManagedObjectReference task = Launcher.Session.vn.asr().RemoveSnapshot_Task(SnapshotReference, false, false, false);
		try
		{
			Launcher.Session.vo.tu(task);
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			throw new BackupException(16, ex2.Message);
		}
	}
}
