/*
 * Plain data holder for one deployment file transfer: the target asset and target string, the root
 * and local share paths, the file name, logging, an optional custom credential, scan settings and
 * a folder connector. Every property is a bare get/set over its own private field with no
 * validation or default, so each value stays null until a caller assigns it.
 */
using System;

using PrineMex.BL;
using Ralvorix.Scanning;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;

namespace Service.Deployment
{
	public sealed class FileTransferModel
	{
		private IScanningAsset _ThisScanningAsset;
		private string _RootPath;
		private string _LocalPackageShareFilePath;
		private string _FileName;
		private DeploymentLogging _DeploymentLogging;
		private string _Target;
		private ICredential _CustomCred;
		private IScanConfig _ScanConfig;
		private IFolderConnecter _FolderConnecter;

		/// <summary>
		/// Sets nothing, so callers fill the object through the property setters after
		/// construction.
		/// </summary>
		public FileTransferModel()
		{
		}
		
		public IScanningAsset ThisScanningAsset
		{
			get { return _ThisScanningAsset; }
			set { _ThisScanningAsset = value; }
		}

		public string RootPath
		{
			get { return _RootPath; }
			set { _RootPath = value; }
		}

		public string LocalPackageShareFilePath
		{
			get { return _LocalPackageShareFilePath; }
			set { _LocalPackageShareFilePath = value; }
		}

		public string FileName
		{
			get { return _FileName; }
			set { _FileName = value; }
		}

		public DeploymentLogging DeploymentLogging
		{
			get { return _DeploymentLogging; }
			set { _DeploymentLogging = value; }
		}

		public string Target
		{
			get { return _Target; }
			set { _Target = value; }
		}

		[CLSCompliant(false)]
		public ICredential CustomCred
		{
			get { return _CustomCred; }
			set { _CustomCred = value; }
		}

		public IScanConfig ScanConfig
		{
			get { return _ScanConfig; }
			set { _ScanConfig = value; }
		}

		public IFolderConnecter FolderConnecter
		{
			get { return _FolderConnecter; }
			set { _FolderConnecter = value; }
		}
	}
}
