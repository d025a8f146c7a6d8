/*
 * Connects to a vSphere web service and reads one host's inventory into a VmServerInfo. Callers
 * must call CreateServiceRef first, because Connect sends its service reference to fetch the
 * service content. Then come Connect and GetContainerContents, which leaves its result in the
 * public info field. Every read goes through GetProperty, which runs one property collector query
 * per property over the session held in _service and _sic. Failing pieces are logged and skipped
 * instead of thrown, so a partial inventory still comes back. Disconnect logs out and clears the
 * session state that GetProperty depends on.
 */
namespace PrineMex.Vmware
{
	using PrineMex.Logging;
	using System;
	using System.Collections.Generic;
	using System.Net;

	public class VmwareClient
	{
		/// <summary>
		/// _propCol and _rootFolder are copied from the service content in Connect and are not
		/// cleared by Disconnect. GetContainerContents starts its walk at _rootFolder.
		/// </summary>
		protected Vim25Api.ManagedObjectReference _propCol;
		protected Vim25Api.ManagedObjectReference _rootFolder;
		protected Vim25Api.VimService _service;
		protected Vim25Api.ServiceContent _sic;
		/// <summary>
		/// Replaced by a new VmServerInfo on every GetContainerContents call, so earlier results
		/// are dropped rather than merged.
		/// </summary>
		public VmServerInfo info;

		protected Vim25Api.ManagedObjectReference _svcRef;

		public VmwareClient()
		{
		}

		/// <summary>
		/// Must run before Connect, since Connect passes _svcRef to RetrieveServiceContent. It also
		/// installs CertPolicy as the process-wide ServicePointManager certificate policy, which
		/// applies to every HTTPS connection in the process and not only to this client.
		/// </summary>
		public void CreateServiceRef(string svcRefVal)
		{
			System.Net.ServicePointManager.CertificatePolicy = new CertPolicy();
			_svcRef = new Vim25Api.ManagedObjectReference()
			{
				type = "ServiceInstance",
				Value = svcRefVal
			};
		}

		/// <summary>
		/// Reconnecting ends any earlier session first. The 20 second timeout covers the content
		/// fetch and the login. GetContainerContents later raises it to 120 seconds, and it stays
		/// there until the next Connect builds a new service.
		/// </summary>
		public void Connect(string url, string username, string password)
		{
			if (_service != null)
			{
				Disconnect();
			}
			_service = new Vim25Api.VimService()
			{
				Url = url,
				CookieContainer = new CookieContainer(),
				Timeout = 20000,
				Proxy = new WebProxy()
			};
			_service.Proxy.IsBypassed(new Uri(url));
			_sic = _service.RetrieveServiceContent(_svcRef);
			_propCol = _sic.propertyCollector;
			_rootFolder = _sic.rootFolder;

			// Login is skipped when the service content reports no session manager.
			if (_sic.sessionManager != null)
			{
				// The last argument is the locale, left null.
				_service.Login(_sic.sessionManager, username, password, null);
			}
		}

		/// <summary>
		/// Does nothing when there is no service. A failed logout is only logged, so the service is
		/// still disposed and the session fields cleared. After this, GetProperty throws until
		/// Connect runs again.
		/// </summary>
		public void Disconnect()
		{
			if (_service != null)
			{
				try
				{
					_service.Logout(_sic.sessionManager);
				}
				catch (Exception e)
				{
					Logger.DBG(e, "VMware logout");
				}
				_service.Dispose();
				_service = null;
				_sic = null;
			}
		}

		/// <summary>
		/// Walks rootFolder.childEntity[0], then its hostFolder, then that folder's childEntity[0],
		/// then host, and reads only hosts[0]; only the first entry at each level is ever reported.
		/// The hostname argument is used only in log messages. Each field is read in its own try
		/// block, so one missing or malformed property does not stop the rest.
		/// </summary>
		public void GetContainerContents(string hostname)
		{
			VmInfo vm;
			Vim25Api.GuestInfo guestInfo;
			Vim25Api.HostHardwareInfo hardwareinfo;
			Vim25Api.HostConfigInfo hostconfiginfo;
			Vim25Api.DatastoreSummary datastoresummary;
			Vim25Api.VirtualMachineConfigInfo configInfo;
			Vim25Api.VirtualMachineSummary summary;
			Vim25Api.DatastoreInfo datastoreinfo;

			info = new VmServerInfo();

			try
			{
				info.Fullname = _sic.about.fullName;
			}
			catch (Exception e)
			{
				Logger.DBG(e, "VMware for " + hostname + " (full name)");
			}

			// When the root folder has no children, nothing below runs and info keeps only
			// Fullname.
			var rootentity = GetProperty(_rootFolder, "childEntity") as Vim25Api.ManagedObjectReference[];

			if (rootentity != null && rootentity.Length > 0)
			{
				var childhostfolder = GetProperty(rootentity[0], "hostFolder") as Vim25Api.ManagedObjectReference;
				var hostfolderchild = childhostfolder == null ? null : GetProperty(childhostfolder, "childEntity") as Vim25Api.ManagedObjectReference[];
				// Any missing link in the chain leaves hosts empty, and then the only result is a
				// log line with a host count of 0.
				var hosts = (hostfolderchild == null || hostfolderchild.Length == 0) ? null : GetProperty(hostfolderchild[0], "host") as Vim25Api.ManagedObjectReference[];
				hosts = hosts ?? new Vim25Api.ManagedObjectReference[0];
				// Raised from 20 to 120 seconds for the per-host reads and not restored
				// afterwards.
				_service.Timeout = 120000;
				if (hosts.Length != 0)
				{
					hardwareinfo = GetProperty(hosts[0], "hardware") as Vim25Api.HostHardwareInfo;
					if (hardwareinfo != null)
					{
						try
						{
							info.TotalMemory = hardwareinfo.memorySize.ToString();
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (memory size): ");
						}

						try
						{
							info.Model = hardwareinfo.systemInfo.model;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (model)");
						}

						try
						{
							info.Manufacturer = hardwareinfo.systemInfo.vendor;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (vendor)");
						}

						// Serial starts empty, so it reads "" rather than null when no service tag
						// identifier is found.
						info.Serial = "";

						try
						{
							info.BIOS = hardwareinfo.biosInfo.biosVersion;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (bios): " + (hardwareinfo.biosInfo == null ? "hardware.biosInfo is null" : ""));
						}

						try
						{
							info.BIOSDate = hardwareinfo.biosInfo.releaseDate;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (biosdate): " + (hardwareinfo.biosInfo == null ? "hardware.biosInfo is null" : ""));
						}

						try
						{
							// Any identifier whose key contains "servicetag" or "service tag",
							// ignoring case, sets Serial, and if several match the last one wins.
							// A null systemInfo or otherIdentifyingInfo throws here and lands in
							// the outer catch.
							foreach (Vim25Api.HostSystemIdentificationInfo identInfo in hardwareinfo.systemInfo.otherIdentifyingInfo)
							{
								try
								{
									if (identInfo.identifierType.key.ToLower().Contains("servicetag")
										|| identInfo.identifierType.key.ToLower().Contains("service tag")
										)
									{
										info.Serial = identInfo.identifierValue;
									}
								}
								catch (Exception e)
								{
									Logger.DBG(e, "VMware for " + hostname + " (serial loop)");
								}
							}
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (serial): " + (hardwareinfo.systemInfo == null ? "hardware.systemInfo is null" : ""));
						}
					}

					var hostsummary = GetProperty(hosts[0], "summary") as Vim25Api.HostListSummary;
					if (hostsummary != null)
					{
						try
						{
							// Uses hardwareinfo from the block above, which may be null; that case
							// throws and is logged. With 2 packages and a cpuModel of "X",
							// Processor becomes "2 * X". The core, package and thread counts below
							// are also read only when the summary exists.
							info.Processor = string.Format("{0} * {1}", hardwareinfo.cpuInfo.numCpuPackages, hostsummary.hardware.cpuModel);
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (processor)");
						}

						try
						{
							info.numCpuCores = hardwareinfo.cpuInfo.numCpuCores;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (numCpuCores)");
						}

						try
						{
							info.numCpuPkgs = hardwareinfo.cpuInfo.numCpuPackages;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (numCpuPkgs)");
						}

						try
						{
							info.numCpuThreads = hardwareinfo.cpuInfo.numCpuThreads;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (numCpuThreads)");
						}

					}

					try
					{
						info.Hostname = GetProperty(hosts[0], "name") as string;
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (hostname)");
					}

					try
					{
						info.Uptime = _service.RetrieveHardwareUptime(hosts[0]);
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (uptime)");
					}

					try
					{
						var datastores = GetProperty(hosts[0], "datastore") as Vim25Api.ManagedObjectReference[];
						// Created before the null check, so Disks is empty rather than null when
						// the host reports no datastores. Datastores without a readable summary
						// are skipped.
						info.Disks = new List<Disk>();
						if (datastores != null)
						{
							foreach (Vim25Api.ManagedObjectReference datastore in datastores)
							{
								datastoresummary = GetProperty(datastore, "summary") as Vim25Api.DatastoreSummary;
								if (datastoresummary != null)
								{
									try
									{
										// Space values are stored as decimal strings of the
										// summary's freeSpace and capacity numbers.
										info.Disks.Add(new Disk
										{
											FreeSpace = datastoresummary.freeSpace.ToString(),
											TotalSpace = datastoresummary.capacity.ToString(),
											Name = datastoresummary.name,
											URL = datastoresummary.url
										});
									}
									catch (Exception e)
									{
										Logger.DBG(e, "VMware for " + hostname + " (disks loop)");
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (disks)");
					}

					// When hostconfiginfo is null, the three network loops below throw on their
					// first member access. Each of them then logs the error and leaves its list
					// empty.
					hostconfiginfo = GetProperty(hosts[0], "config") as Vim25Api.HostConfigInfo;

					if (hostconfiginfo != null)
					{
						try
						{
							info.DNS = hostconfiginfo.network.dnsConfig.address;
						}
						catch (Exception e)
						{
							Logger.DBG(e, "VMware for " + hostname + " (dns)");
						}
					}

					// Each network list is created before its loop, so a failure leaves it empty
					// instead of null. A single failing NIC entry is skipped without dropping the
					// others.
					info.PhysicalNetworkDevices = new List<Network>();
					try
					{
						foreach (Vim25Api.PhysicalNic network in hostconfiginfo.network.pnic)
						{
							try
							{
								info.PhysicalNetworkDevices.Add(new Network
								{
									Device = network.device,
									Mac = network.mac,
									IpAddress = network.spec.ip.ipAddress,
									SubnetMask = network.spec.ip.subnetMask
								});
							}
							catch (Exception e)
							{
								Logger.DBG(e, "VMware for " + hostname + " (physical network loop)");
							}
						}
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (physical network)");
					}

					info.VirtualNetworkDevices = new List<Network>();
					try
					{
						foreach (Vim25Api.HostVirtualNic network in hostconfiginfo.network.vnic)
						{
							try
							{
								info.VirtualNetworkDevices.Add(new Network
								{
									Device = network.device,
									Mac = network.spec.mac,
									IpAddress = network.spec.ip.ipAddress,
									SubnetMask = network.spec.ip.subnetMask
								});
							}
							catch (Exception e)
							{
								Logger.DBG(e, "VMware for " + hostname + " (virtual network loop)");
							}
						}
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (virtual network)");
					}


					info.ConsoleVirtualDevices = new List<Network>();
					try
					{
						// Unlike pnic and vnic, consoleVnic is checked for null, so its absence is
						// not logged as an error.
						if (hostconfiginfo.network.consoleVnic != null)
						{
							foreach (Vim25Api.HostVirtualNic network in hostconfiginfo.network.consoleVnic)
							{
								try
								{
									info.ConsoleVirtualDevices.Add(new Network
									{
										Device = network.device,
										Mac = network.spec.mac,
										IpAddress = network.spec.ip.ipAddress,
										SubnetMask = network.spec.ip.subnetMask
									});
								}
								catch (Exception e)
								{
									Logger.DBG(e, "VMware for " + hostname + " (console virtual network loop)");
								}
							}
						}
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (console virtual network)");
					}

					try
					{
						info.DefaultGateway = hostconfiginfo.network.ipRouteConfig.defaultGateway;
					}
					catch (Exception e)
					{
						Logger.DBG(e, "VMware for " + hostname + " (gateway)");
					}

					// Each VM costs several round trips: config, runtime, summary, guest, name and
					// datastore, plus info and summary for every datastore.
					var vms = GetProperty(hosts[0], "vm") as Vim25Api.ManagedObjectReference[];
					info.VMs = new List<VmInfo>();
					if (vms != null)
					{
						foreach (Vim25Api.ManagedObjectReference computer in vms)
						{
							// An exception escaping this block skips the VM entirely. The inner
							// empty catches only leave a single field at its default.
							try
							{
								vm = new VmInfo();
								configInfo = GetProperty(computer, "config") as Vim25Api.VirtualMachineConfigInfo;
								var runtimeInfo = GetProperty(computer, "runtime") as Vim25Api.VirtualMachineRuntimeInfo;
								summary = GetProperty(computer, "summary") as Vim25Api.VirtualMachineSummary;
								guestInfo = GetProperty(computer, "guest") as Vim25Api.GuestInfo;

								try
								{
									vm.Name = GetProperty(computer, "name").ToString();
								}
								catch
								{
								}

								try
								{
									vm.setToolsRunningStatus(guestInfo.toolsRunningStatus);
								}
								catch { }

								try
								{
									vm.setToolsStatus(guestInfo.toolsStatus.ToString());
								}
								catch { }

								try
								{
									vm.setToolsVersionStatus(guestInfo.toolsVersionStatus);
								}
								catch { }

								try
								{
									vm.ToolsVersion = guestInfo.toolsVersion;
								}
								catch { }

								try
								{
									vm.TotalMemory = Convert.ToString(configInfo.hardware.memoryMB);
								}
								catch
								{
								}

								try
								{
									vm.CpuCount = configInfo.hardware.numCPU;
								}
								catch
								{
								}

								try
								{
									vm.IsRunning = runtimeInfo.powerState.ToString();
								}
								catch
								{
								}

								try
								{
									vm.IPAddress = summary.guest.ipAddress;
								}
								catch
								{
								}

								var dataStores = GetProperty(computer, "datastore") as Vim25Api.ManagedObjectReference[];
								vm.Disks = new List<Disk>();
								if (dataStores != null)
								{
									foreach (Vim25Api.ManagedObjectReference dataStore in dataStores)
									{
										datastoreinfo = GetProperty(dataStore, "info") as Vim25Api.DatastoreInfo;
										var ismachinedatastore = GetProperty(dataStore, "summary") as Vim25Api.DatastoreSummary;
										// A datastore is listed only when both its info and its
										// summary can be read.
										if (ismachinedatastore != null && datastoreinfo != null)
										{
											try
											{
												vm.Disks.Add(new Disk
												{
													FreeSpace = Convert.ToString(summary.storage.committed),
													Name = datastoreinfo.name,
													URL = datastoreinfo.url,
													TotalSpace = Convert.ToString(summary.storage.uncommitted)
												});
											}
											catch (Exception e)
											{
												Logger.DBG(e, "VMware for " + hostname + " (vm disk)");
											}
										}
									}
								}

								// guest.net is preferred. When guest info exists but reports no
								// NICs, MAC addresses come from the VM's configured devices
								// instead, with empty IP arrays. When guestInfo itself is null,
								// Guest stays unset.
								if (guestInfo != null && guestInfo.net != null)
								{
									vm.Guest = new List<GuestData>();
									foreach (Vim25Api.GuestNicInfo device in guestInfo.net)
									{
										try
										{
											vm.Guest.Add(new GuestData
											{
												IPAddress = device.ipAddress,
												MACAddress = device.macAddress
											});
										}
										catch (Exception e)
										{
											Logger.DBG(e, "VMware for " + hostname + " (guest)");
										}
									}
								}

								if (guestInfo != null && guestInfo.net == null)
								{
									vm.Guest = new List<GuestData>();
									try
									{
										if (configInfo != null)
											foreach (Vim25Api.VirtualDevice device in configInfo.hardware.device)
											{
												// Matching uses the exact runtime type name, so only
												// these three adapter types are listed; other
												// VirtualEthernetCard types are ignored.
												if (device.GetType().Name == "VirtualPCNet32" || device.GetType().Name == "VirtualVmxnet" || device.GetType().Name == "VirtualE1000")
												{
													try
													{
														vm.Guest.Add(new GuestData
														{
															IPAddress = new string[0],
															MACAddress = ((Vim25Api.VirtualEthernetCard)device).macAddress
														});
													}
													catch (Exception e)
													{
														Logger.DBG(e, "VMware for " + hostname + " (guest VirtualPCNet32)");
													}

												}
											}
									}
									catch (Exception e)
									{
										Logger.DBG(e, "VMware for " + hostname + " (guest VirtualPCNet32 loop)");
									}
								}



								info.VMs.Add(vm);
							}
							catch (Exception e)
							{
								Logger.DBG(e, "VMware for " + hostname + " (guests loop)");
							}
						}
					}
				}
				else
				{
					Logger.DBG("VMware for " + hostname + " found " + hosts.Length + " hosts");
				}
			}
		}

		/// <summary>
		/// Returns null when the server sends no value for the property. Throws once the session is
		/// gone, because GetProperties uses _service and _sic.
		/// </summary>
		private object GetProperty(Vim25Api.ManagedObjectReference mor, string propertyname)
		{
			return GetProperties(mor, new string[] { propertyname })[0];
		}

		/// <summary>
		/// Builds one filter for one object and the given property paths, then runs it through the
		/// property collector. Each returned value goes into the slot of its requested name, so
		/// results follow the request order whatever the response order. For {"name","summary"}
		/// with a response listing summary first, index 0 gets name and index 1 gets summary. Names
		/// the server does not return stay null, and a name requested twice fills both slots.
		/// </summary>
		private object[] GetProperties(Vim25Api.ManagedObjectReference mor, string[] attributenames)
		{
			int i;
			Vim25Api.ObjectContent[] objContent;
			int num2;
			int num3;
			var pspec = new Vim25Api.PropertySpec
			{
				type = mor.type,
				pathSet = attributenames
			};
			Vim25Api.PropertyFilterSpec ps;
			object[] retVal = null;
			Vim25Api.DynamicProperty[] properties;
			var ospec = new Vim25Api.ObjectSpec
			{
				obj = mor
			};
			ps = new Vim25Api.PropertyFilterSpec
			{
				propSet = new[] { pspec },
				objectSet = new[] { ospec }
			};

			// Uses _sic.propertyCollector directly rather than _propCol; both come from the same
			// service content.
			objContent = _service.RetrieveProperties(_sic.propertyCollector, new[] { ps });
			retVal = new object[attributenames.Length];
			if (objContent != null)
			{
				for (num2 = 0; num2 < objContent.Length; num2++)
				{
					properties = objContent[num2].propSet;
					if (properties != null)
					{
						for (num3 = 0; num3 < properties.Length; num3++)
						{
							Vim25Api.DynamicProperty property = properties[num3];
							for (i = 0; i < retVal.Length; i++)
							{
								if (attributenames[i].Equals(property.name))
								{
									retVal[i] = property.val;
								}
							}
						}
					}
				}
			}
			return retVal;
		}
	}
}
