/*
 * Builds delimited report rows about virtual machines and writes them through ReportWriter.afu.
 * Both public methods fetch the same list from Launcher.Session.vo.ata. Element 0 of each entry is
 * a ManagedObjectReference and element 1 is a value copied into the row. Every field passes
 * through EscapeField and is joined with the separator string from StringTable.gw(201406665).
 * WriteSnapshotReport also posts a license result to NotifyWindowHandle when that handle is set.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CommonLogic.Components;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public sealed partial class SnapshotReporter
{
	/// <summary>
	/// Stays IntPtr.Zero unless a caller assigns it. While it is zero, WriteSnapshotReport posts
	/// nothing.
	/// </summary>
	public IntPtr NotifyWindowHandle;
	public SnapshotReporter()
	{
		NotifyWindowHandle = IntPtr.Zero;
	}
	/// <summary>
	/// Four chained replacements, each applied to the previous result. The last one rewrites the
	/// row separator itself, so a field cannot add extra separators to a row.
	/// </summary>
	private string EscapeField(string value)
	{
		return value.Replace(StringTable.gw(201403348), StringTable.gw(201403372)).Replace(StringTable.gw(201403278), StringTable.gw(201403361)).Replace(StringTable.gw(201403270), StringTable.gw(201403381))
			.Replace(StringTable.gw(201406665), StringTable.gw(201403145));
	}

	public VimApi_55.ManagedObjectReference FindTopLevelParent(VimApi_55.ManagedObjectReference child)
	{
		VimApi_55.ManagedObjectReference managedObjectReference = (VimApi_55.ManagedObjectReference)Launcher.Session.vo.asz(child, StringTable.gw(201405646));
		// A do-while, so the reference read from child is itself never returned. At least two
		// steps are taken before the type test ends the walk.
		do
		{
			managedObjectReference = (VimApi_55.ManagedObjectReference)Launcher.Session.vo.asz(managedObjectReference, StringTable.gw(201405646));
		}
		while (!managedObjectReference.type.Equals(StringTable.gw(201402420)));
		return managedObjectReference;
	}

	private PowerStateCode GetPowerState(VimApi_55.ManagedObjectReference vm)
	{
		PowerStateCode result;
		string text = Launcher.Session.vo.asz(vm, StringTable.gw(201403138)).ToString();
		// Binary comparison (TextCompare false), so matching is case-sensitive. Any text other
		// than the three expected strings gives Unknown.
		if (Operators.CompareString(text, StringTable.gw(201403192), TextCompare: false) == 0)
		{
			result = PowerStateCode.Suspended;
		}
		else if (Operators.CompareString(text, StringTable.gw(201403208), TextCompare: false) == 0)
		{
			result = PowerStateCode.PoweredOn;
		}
		else if (Operators.CompareString(text, StringTable.gw(201403221), TextCompare: false) == 0)
		{
			result = PowerStateCode.PoweredOff;
		}
		else
		{
			result = PowerStateCode.Unknown;
		}
		return result;
	}

	private SnapshotStateCode GetSnapshotState(VimApi_55.ManagedObjectReference vm)
	{
		SnapshotStateCode result;
		SnapshotCollection snapshots = new SnapshotCollection();
		VimApi_55.VirtualMachineSnapshotInfo virtualMachineSnapshotInfo = (VimApi_55.VirtualMachineSnapshotInfo)Launcher.Session.vo.asz(vm, StringTable.gw(201403233));
		if (virtualMachineSnapshotInfo != null)
		{
			// Only the first root and then the first child at each level are passed to age.
			// Sibling branches are never visited. A null snapshot info leaves the collection
			// empty.
			snapshots.age(virtualMachineSnapshotInfo.rootSnapshotList[0]);
			VimApi_55.VirtualMachineSnapshotTree[] array = virtualMachineSnapshotInfo.rootSnapshotList[0].childSnapshotList;
			while (array != null)
			{
				snapshots.age(array[0]);
				array = array[0].childSnapshotList;
			}
		}
		string text = Launcher.Session.vo.asz(vm, StringTable.gw(201403254)).ToString();
		// Reads a different property than GetPowerState. A Count above zero picks the
		// with-snapshots variant of each state.
		if (Operators.CompareString(text, StringTable.gw(201403033), TextCompare: false) == 0)
		{
			result = (snapshots.Count > 0) ? SnapshotStateCode.PoweredOnWithSnapshots : SnapshotStateCode.PoweredOn;
		}
		else if (Operators.CompareString(text, StringTable.gw(201403048), TextCompare: false) == 0)
		{
			result = (snapshots.Count > 0) ? SnapshotStateCode.SuspendedWithSnapshots : SnapshotStateCode.Suspended;
		}
		else if (Operators.CompareString(text, StringTable.gw(201403064), TextCompare: false) == 0)
		{
			result = (snapshots.Count > 0) ? SnapshotStateCode.PoweredOffWithSnapshots : SnapshotStateCode.PoweredOff;
		}
		else
		{
			result = SnapshotStateCode.Unknown;
		}
		return result;
	}

	/// <summary>
	/// Makes two late-bound calls on the disk backing and converts the result to Boolean. False
	/// maps to 1 and true maps to 0.
	/// </summary>
	private int GetDiskFlag(VimApi_55.VirtualDisk disk)
	{
		return (!Conversions.ToBoolean(NewLateBinding.LateGet(NewLateBinding.LateGet(disk.backing, null, StringTable.gw(201403080), new object[0], null, null, null), null, StringTable.gw(201403097), new object[1] { StringTable.gw(201403118) }, null, null, null))) ? 1 : 0;
	}

	public void WriteSnapshotReport()
	{
		ArrayList arrayList = new ArrayList();
		FileLogger.Log(StringTable.gw(201403128));
		ArrayList arrayList2 = Launcher.Session.vo.ata(null, StringTable.gw(201403122));
		foreach (object item in arrayList2)
		{
			// arrayList is filled in the same order as arrayList2, so index i in both lists refers
			// to the same entry in the second loop.
			arrayList.Add(RuntimeHelpers.GetObjectValue(Launcher.Session.vo.asz((VimApi_55.ManagedObjectReference)NewLateBinding.LateIndexGet(RuntimeHelpers.GetObjectValue(item), new object[1]
			{
				0
			}, null), StringTable.gw(201402909))));
		}
		int num;
		// num is 1 or 0 from the license check, or 2 when the check throws. This value becomes the
		// lParam of the posted message.
		try
		{
			num = (LicenseChecker.HasLicenseFeature() ? 1 : 0);
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			num = 2;
			ProjectData.ClearProjectError();
		}
		// With an empty list, num2 is -1 and the loop body never runs.
		int num2 = checked(arrayList2.Count - 1);
		for (int i = 0; i <= num2; i = checked(i + 1))
		{
			VimApi_55.ManagedObjectReference parent = FindTopLevelParent((VimApi_55.ManagedObjectReference)NewLateBinding.LateIndexGet(arrayList2[i], new object[1]
			{
				0
			}, null));
			string text = string.Empty;
			// text collects two fields per child (value and snapshot state) and is written once in
			// the entry's own row after all child rows.
			foreach (VimApi_55.ManagedObjectReference item2 in (IEnumerable)arrayList[i])
			{
				string text2 = Conversions.ToString(Launcher.Session.vo.asz(item2, StringTable.gw(201402900)));
				// A child whose value is Nothing is skipped entirely: it adds no fields and no
				// row.
				if (Information.IsNothing(text2))
				{
					continue;
				}
				text = text + EscapeField(text2) + StringTable.gw(201406665);
				text = text + EscapeField(Conversions.ToString((int)GetSnapshotState(item2))) + StringTable.gw(201406665);
				string text3 = string.Empty;
				foreach (VimApi_55.VirtualDevice item3 in (IEnumerable)Launcher.Session.vo.asz(item2, StringTable.gw(201407006)))
				{
					// Only VirtualDisk devices are reported. For each one, the late-bound backing
					// chain is followed until the member returns null, and the last backing's
					// field is used.
					if (!(item3 is VimApi_55.VirtualDisk))
					{
						continue;
					}
					object obj = item3.backing;
					while (NewLateBinding.LateGet(obj, null, StringTable.gw(201405646), new object[0], null, null, null) != null)
					{
						obj = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, StringTable.gw(201405646), new object[0], null, null, null));
					}
					text3 = text3 + EscapeField(Conversions.ToString(NewLateBinding.LateGet(obj, null, StringTable.gw(201405661), new object[0], null, null, null))) + StringTable.gw(201406665) + Conversions.ToString(GetDiskFlag((VimApi_55.VirtualDisk)item3)) + StringTable.gw(201406665);
				}
				// One row per child: the top-level ancestor's value and reference, the prefixed
				// child value, and the disk list with its edge '|' characters trimmed.
				ReportWriter.afu(EscapeField(Launcher.Session.vo.asz(parent, StringTable.gw(201403331)).ToString()) + StringTable.gw(201406665) + EscapeField(parent.Value), StringTable.gw(201402918) + EscapeField(text2), text3.Trim('|'));
			}
			// The entry's own row: ancestor fields, element 1, a member of element 0, the power
			// state as an integer, and the accumulated child fields.
			ReportWriter.afu(EscapeField(Launcher.Session.vo.asz(parent, StringTable.gw(201403331)).ToString()) + StringTable.gw(201406665) + EscapeField(parent.Value), EscapeField(Conversions.ToString(NewLateBinding.LateIndexGet(arrayList2[i], new object[1]
			{
				1
			}, null))) + StringTable.gw(201406665) + EscapeField(Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateIndexGet(arrayList2[i], new object[1]
			{
				0
			}, null), null, StringTable.gw(201402929), new object[0], null, null, null))) + StringTable.gw(201406665) + EscapeField(Conversions.ToString((int)GetPowerState((VimApi_55.ManagedObjectReference)NewLateBinding.LateIndexGet(arrayList2[i], new object[1]
			{
				0
			}, null)))), text.Trim('|'));
		}
		if (NotifyWindowHandle != IntPtr.Zero)
		{
			// PostMessage queues the message and returns without waiting. wParam is zero and
			// lParam carries num.
			NativeMethods.PostMessage(new HandleRef(this, NotifyWindowHandle), 1269u, IntPtr.Zero, new IntPtr(num));
		}
	}

	public void WriteSnapshotTrees()
	{
		FileLogger.Log(StringTable.gw(201402949));
		ArrayList arrayList2 = Launcher.Session.vo.ata(null, StringTable.gw(201403122));
		ArrayList arrayList3 = new ArrayList();
		ArrayList arrayList4 = new ArrayList();
		foreach (object item in arrayList2)
		{
			// For each entry, the reference array is turned into escaped "value, separator,
			// reference" strings.
			VimApi_55.ManagedObjectReference[] array = (VimApi_55.ManagedObjectReference[])Launcher.Session.vo.asz((VimApi_55.ManagedObjectReference)NewLateBinding.LateIndexGet(RuntimeHelpers.GetObjectValue(item), new object[1]
			{
				0
			}, null), StringTable.gw(201402975));
			foreach (VimApi_55.ManagedObjectReference managedObjectReference in array)
			{
				string value = Conversions.ToString(Launcher.Session.vo.asz(managedObjectReference, StringTable.gw(201402991)));
				arrayList3.Add(EscapeField(value) + StringTable.gw(201406665) + EscapeField(managedObjectReference.Value));
			}
			// ToArray copies the list, so clearing arrayList3 for the next entry leaves the stored
			// array unchanged. arrayList4[j] pairs with arrayList2[j].
			arrayList4.Add(RuntimeHelpers.GetObjectValue(arrayList3.ToArray().Clone()));
			arrayList3.Clear();
		}
		int num = checked(arrayList2.Count - 1);
		for (int j = 0; j <= num; j = checked(j + 1))
		{
			VimApi_55.ManagedObjectReference managedObjectReference2 = (VimApi_55.ManagedObjectReference)Launcher.Session.vo.asz((VimApi_55.ManagedObjectReference)NewLateBinding.LateIndexGet(arrayList2[j], new object[1]
			{
				0
			}, null), StringTable.gw(201405646));
			// Climbs exactly three steps through the same property rather than using
			// FindTopLevelParent's type test.
			managedObjectReference2 = (VimApi_55.ManagedObjectReference)Launcher.Session.vo.asz(managedObjectReference2, StringTable.gw(201405646));
			managedObjectReference2 = (VimApi_55.ManagedObjectReference)Launcher.Session.vo.asz(managedObjectReference2, StringTable.gw(201405646));
			string text = string.Empty;
			// An empty stored array gives lastIndex -1, so text stays empty.
			int lastIndex = Conversions.ToInteger(Operators.SubtractObject(NewLateBinding.LateGet(arrayList4[j], null, StringTable.gw(201403007), new object[0], null, null, null), 1));
			for (int j2 = 0; j2 <= lastIndex; j2 = checked(j2 + 1))
			{
				text = Conversions.ToString(Operators.AddObject(text, Operators.ConcatenateObject(NewLateBinding.LateIndexGet(arrayList4[j], new object[1]
				{
					j2
				}, null), StringTable.gw(201406665))));
			}
			// Same row layout as the entry row in WriteSnapshotReport, with the joined reference
			// strings as the last field.
			ReportWriter.afu(EscapeField(Conversions.ToString(Launcher.Session.vo.asz(managedObjectReference2, StringTable.gw(201403331)))).ToString() + StringTable.gw(201406665) + EscapeField(managedObjectReference2.Value), EscapeField(Conversions.ToString(NewLateBinding.LateIndexGet(arrayList2[j], new object[1]
			{
				1
			}, null))) + StringTable.gw(201406665) + EscapeField(Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateIndexGet(arrayList2[j], new object[1]
			{
				0
			}, null), null, StringTable.gw(201402929), new object[0], null, null, null))) + StringTable.gw(201406665) + EscapeField(Conversions.ToString((int)GetPowerState((VimApi_55.ManagedObjectReference)NewLateBinding.LateIndexGet(arrayList2[j], new object[1]
			{
				0
			}, null)))), text.Trim('|'));
		}
	}
}
