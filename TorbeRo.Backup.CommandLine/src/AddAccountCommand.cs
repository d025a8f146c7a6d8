/*
 * Adds a storage account from command-line options: it checks the options for the chosen storage
 * type, builds a connection object for that type and saves it to the engine settings. PrepareRun
 * builds the parameter list, which differs between MBS mode and the standard product. It also
 * fills the storage-type list and the enterprise storage type that RunCommand later reads, so it
 * has to run before RunCommand. OnPreRun adds authentication choices based on product flags.
 * RunCommand checks the options in order, stopping at the first error, then builds the connection,
 * or hands enterprise accounts to MbsAccountHelper, and saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Base.CommandLine;
using TorbeRo.Client.Options;
using TorbeRo.GoogleClient.Data;

/// <summary>
/// A command that registers one account per run, under the name returned by GetParameter.
/// </summary>
public class AddAccountCommand : CommandBase
{
	#region data
	/// <summary>
	/// Plain string constants naming account types and two regions.
	/// </summary>
	static class ParamValues
	{
		public static class AccountType
		{
			public const string AmazonS3 = "AmazonS3";
			public const string Glacier = "Glacier";
			public const string Azure = "Azure";
			public const string BackBlaze = "BackBlaze";
			public const string FileSystem = "FileSystem";
			public const string Google = "Google";
			public const string GoogleDrive = "GoogleDrive";
			public const string Scality = "Scality";
			public const string Dunkel = "Dunkel";
			public const string Tiscali = "Tiscali";
			public const string HostEurope = "HostEurope";
			public const string DreamObjects = "DreamObjects";
			public const string Seeweb = "Seeweb";
			public const string Connectria = "Connectria";
			public const string Walrus = "Walrus";
			public const string OpenStack = "OpenStack";
			public const string Rackspace = "Rackspace";
			public const string Clodo = "Clodo";
			public const string HPCloud = "HPCloud";
			public const string HPHelion = "HPHelion";
			public const string GreenQloud = "GreenQloud";
			public const string S3Compatible = "S3Compatible";
			public const string IDCFrontier = "IDCFrontier";
			public const string Wasabi = "Wasabi";
		}

		public static class AccountRegion
		{
			public const string UK = "UK";
			public const string US = "US";
		}
	}

	/// <summary>
	/// Set at the start of RunCommand, either from the storage type parameter or from the
	/// enterprise type. Every later branch compares against it.
	/// </summary>
	private string storageType;

	private CommandParameter displayNameParameter;
	private CommandParameter regionNameParameter;
	/// <summary>
	/// Several of these parameters stay null in MBS mode, because PrepareRun only creates them for
	/// the standard product. This is why RunCommand null-checks them before calling IsDefined.
	/// </summary>
	private CommandParameter connectionParameter;
	private CommandParameter secretKeyParameter;
	private CommandParameter servicePointParameter;
	private CommandParameter authEndpointParameter;
	private CommandParameter googleAuthTypeParameter;
	private CommandParameter projectIDParameter;
	private CommandParameter rackspaceRegionParameter;
	private CommandParameter serviceEmailParameter;
	private CommandParameter rackspaceAccountTypeParameter;
	private CommandParameter domainOrTenantParameter;
	private CommandParameter keyPathParameter;
	private CommandParameter emailParameter;
	private CommandParameter passwordParameter;
	private CommandParameter isFileSystemParameter;
	private CommandParameter sourceNameParameter;
	private CommandParameter maskForBucketParameter;
	private CommandParameter backupPathParameter;
	private CommandParameter useSslParameter;
	private CommandParameter accountsParameter;
	private CommandParameter authenticationTypeParameter;
	private CommandParameter compatibleEndpointParameter;
	private CommandParameter workgroupParameter;

	/// <summary>
	/// Read from AccountFeatures in PrepareRun before the storage lists are built, because the MBS
	/// list contains it.
	/// </summary>
	private string mbsEnterpriseStorage;
	private string storageList;
	/// <summary>
	/// The storage types a run will accept. RunCommand rejects any storageType not in this list.
	/// </summary>
	private List<string> storages;

	#endregion

	/// <summary>
	/// Sent by Connection() once an account has been saved.
	/// </summary>
	public OutputObjectBase OutputObject = new OutputObjectBase();

	public override CommandParameter GetParameter()
    {
	    return new CommandParameter(StringTable.Text264(), Resources.strAddAcountHelp);
    }

    /// <summary>
    /// Ends the command with a failure status only in MBS mode. Outside MBS mode the caller just
    /// returns after writing the error. Some checks call Finish(false) directly, which ends the
    /// command in both modes.
    /// </summary>
    private void Failed()
	{
		if (ProductSettings.GetInstance().IsMbs)
			Finish(false);
	}

	public void Connection()
	{
		SendOutput(OutputObject);
	}

	/// <summary>
	/// True only for the storage type Text265 (the one that builds a GoogleConnection) when the
	/// auth type was given and equals Text266. In that mode the access and secret keys are not
	/// required, but a project id, a service email and a key path are.
	/// </summary>
	private bool ProceedGoogleServiceKey()
	{
		return storageType == StringTable.Text265() && (googleAuthTypeParameter.IsDefined() && googleAuthTypeParameter.GetValue() == StringTable.Text266());
	}

	protected override string GetCommandName()
	{
		return ProductSettings.GetInstance().IsMbs ? Resources.strAddAccountMBSCommandHelp : Resources.strAddAccountCommandHelp;
	}

    /// <summary>
    /// Runs the checks in a fixed order, and each failed check writes one error and returns. Only
    /// after every check passes does the try block build and save the connection, so a bad option
    /// never leaves a partial account in the settings.
    /// </summary>
    protected override void RunCommand()
    {
		// Outside MBS mode, both console mode switches are turned off before any work starts.
		if (!ProductSettings.GetInstance().IsMbs)
		{
			ConsoleMode.SetEnabled(false);
			ModernModeSwitch.SetEnabled(false);
		}
	
		// In MBS mode a missing storage type falls back to the enterprise type. In all other cases
		// the parameter value is used as given, even when it is empty.
		if (!regionNameParameter.IsDefined() && ProductSettings.GetInstance().IsMbs)
		{
			storageType = mbsEnterpriseStorage;
		}
		else
		{
			storageType = regionNameParameter.GetValue();
		}
	
		if (string.IsNullOrEmpty(storageType))
		{
			ConsoleWriter.WriteError(Resources.Storage_type_is_not_specified, new string[0]);
			Failed();
			return;
		}
	
		// For an unknown type, the standard product lets the parameter list its valid values. MBS
		// mode writes a formatted error that joins the allowed types.
		if (!storages.Contains(storageType))
		{
			var storageArray = storages.ToArray();
			if (!ProductSettings.GetInstance().IsMbs)
			{
				regionNameParameter.GenerateValidListContent(storageArray);
			}
			else
			{
				ConsoleWriter.WriteError(string.Format(StringTable.Text267(), regionNameParameter.GetName(), string.Join(StringTable.Text268(), storageArray)), new string[0]);
			}
	
			Failed();
			return;
		}
	
		// Every type except the enterprise storage needs a display name, because the name is
		// compared against existing accounts and stored on the new connection.
		if (storageType != mbsEnterpriseStorage && !displayNameParameter.IsDefined())
		{
			ConsoleWriter.WriteError(Resources.strAccountNameIsNotSpecifed, new string[0]);
			Finish(false);
			return;
		}
	
		// Rejects the run if any saved account already has this display name. The comparison uses
		// exact string equality.
		if (EngineSettings.Instance.Accounts.FirstOrDefault(AccountWithSameNameComparer) != null)
		{
			ConsoleWriter.WriteError(Resources.Account_with_same_name_already_exists, new string[0]);
			Finish(false);
			return;
		}
	
		// The access key is required unless Google service-key mode applies. The error text
		// depends on the type: Text269 (Azure) reports a missing account and Text270 (Walrus) a
		// missing query ID. The enterprise type and Text271 set the message to empty, meaning no
		// key is needed.
		if ((connectionParameter == null || !connectionParameter.IsDefined()))
		{
			if (!ProceedGoogleServiceKey())
			{
				var message = Resources.Access_key_is_not_specified;
				if (storageType == StringTable.Text269())
				{
					message = Resources.Account_is_not_specified;
				}
				if (storageType == StringTable.Text270())
				{
					message = Resources.Query_ID_is_not_specifed;
				}
				if (storageType == mbsEnterpriseStorage || storageType == StringTable.Text271())
				{
					message = string.Empty;
				}
				if (!string.IsNullOrEmpty(message))
				{
					ConsoleWriter.WriteError(message, new string[0]);
					Failed();
					return;
				}
			}
		}
	
		// Same pattern for the secret key. Text269 asks for a shared key instead, and the
		// enterprise type and Text271 need no secret.
		if ((secretKeyParameter == null || !secretKeyParameter.IsDefined()))
		{
			if (!ProceedGoogleServiceKey())
			{
				var message = Resources.Secret_key_is_not_specified;
				if (storageType == StringTable.Text269())
				{
					message = Resources.Shared_key_is_not_specifed;
				}
				if (storageType == mbsEnterpriseStorage || storageType == StringTable.Text271())
				{
					message = string.Empty;
				}
				if (!string.IsNullOrEmpty(message))
				{
					ConsoleWriter.WriteError(message, new string[0]);
					Failed();
					return;
				}
			}
		}
	
		// The OpenStack type (Text272) cannot work without an auth endpoint, because the
		// connection copies it directly.
		if (storageType == StringTable.Text272())
		{
			if (authEndpointParameter == null || !authEndpointParameter.IsDefined())
			{
				ConsoleWriter.WriteError(StringTable.Text273(), new string[0]);
				Failed();
				return;
			}
		}
	
		// Service-key mode needs all three values here. For a key file with the Text298 extension,
		// the project id and email are later taken from the file itself, but they must still be
		// supplied to pass these checks.
		if (ProceedGoogleServiceKey())
		{
			if (projectIDParameter == null || !projectIDParameter.IsDefined())
			{
				ConsoleWriter.WriteError(StringTable.Text274(), new string[0]);
				Failed();
				return;
			}

			if (serviceEmailParameter == null || !serviceEmailParameter.IsDefined())
			{
				ConsoleWriter.WriteError(StringTable.Text275(), new string[0]);
				Failed();
				return;
			}

			if (keyPathParameter == null || !keyPathParameter.IsDefined())
			{
				ConsoleWriter.WriteError(StringTable.Text276(), new string[0]);
				Failed();
				return;
			}
		}

		// For the Google type, only the auth values Text266 (service key) and Text277 are accepted
		// when an auth type is given.
		if (storageType == StringTable.Text265() && googleAuthTypeParameter.IsDefined() && googleAuthTypeParameter.GetValue() != StringTable.Text266() && googleAuthTypeParameter.GetValue() != StringTable.Text277())
		{
			ConsoleWriter.WriteError(StringTable.Text278(), new string[0]);
			Failed();
			return;
		}

		// When no auth type is given, it defaults to Text277, which later takes the user-key
		// branch.
		if (storageType == StringTable.Text265())
		{
			if (googleAuthTypeParameter == null || !googleAuthTypeParameter.IsDefined())
			{
				googleAuthTypeParameter.SetValue(StringTable.Text277());
			}
		}
	
		// The Rackspace type (Text279) needs a region, because the connection's account type is
		// chosen from it.
		if (storageType == StringTable.Text279())
		{
			if (rackspaceRegionParameter == null || !rackspaceRegionParameter.IsDefined())
			{
				ConsoleWriter.WriteError(StringTable.Text280(), new string[0]);
				Failed();
				return;
			}
		}
	
		// The source name is the bucket for most types, the container for Text269 and the path for
		// Text271. The enterprise type does not require it.
		if (!sourceNameParameter.IsDefined())
		{
			var message = Resources.Bucket_name_is_not_specified;
			if (storageType == StringTable.Text269())
			{
				message = Resources.Container_name_is_not_specifed;
			}
			if (storageType == StringTable.Text271())
			{
				message = Resources.Path_is_not_specifed;
			}
			if (storageType == mbsEnterpriseStorage)
			{
				message = string.Empty;
			}
			if (!string.IsNullOrEmpty(message))
			{
				ConsoleWriter.WriteError(message, new string[0]);
				Failed();
				return;
			}
		}
		else
		{
			// When a source name is given, a Text271 type must also pass PathHelper.IsValidPath.
			// Any non-empty message is reported as an error.
			var message = StringTable.Text200();
			if (storageType == StringTable.Text271() && !PathHelper.IsValidPath(sourceNameParameter.GetValue()))
			{
				message = Resources.Invalid_path_specified;
			}
			if (!string.IsNullOrEmpty(message))
			{
				ConsoleWriter.WriteError(message, new string[0]);
				Failed();
				return;
			}
		}
	
		// SSL is on only when the flag is both given and true. The Backblaze branch overrides this
		// value below.
		bool useSSL = useSslParameter.IsDefined() && useSslParameter.GetBooleanValue();
	
		try
		{
			// The proxy is applied inside the try block, so a failure here is reported like any
			// other error.
			EngineSettings.Instance.Proxer.ApplyProxy();
			BaseConnection newConnection = null;
			// In MBS mode only Text271 builds a connection here. The enterprise type leaves
			// newConnection null and is handled by MbsAccountHelper further down.
			if (ProductSettings.GetInstance().IsMbs)
			{
				if (storageType != mbsEnterpriseStorage)
				{
					if (storageType == StringTable.Text271())
					{
						newConnection = new FileSystemConnection { Path = sourceNameParameter.GetValue() };
					}
					else
					{
						ConsoleWriter.WriteError(StringTable.Text281(), new string[0]);
						Failed();
					}
				}
			}
			else
			{
				var googleAuthType = googleAuthTypeParameter.GetValue();
				// Picks the connection class by storage type. Any type not matched in this chain,
				// such as Text306 from the storage list, falls through to S3Connection at the end.
				if (storageType == StringTable.Text269())
				{
					newConnection = new AzureConnection { AccountName = connectionParameter.GetValue(), SharedKey = secretKeyParameter.GetValue() };
				}
				else if (storageType == StringTable.Text271())
				{
					newConnection = new FileSystemConnection { Path = sourceNameParameter.GetValue() };
				}
				else if (storageType == StringTable.Text265())
				{
					newConnection = new GoogleConnection();

					if (googleAuthType == StringTable.Text266())
					{
						var keyPath = keyPathParameter.GetValue();
						// The key file must be a path ending in Text298 or Text299, compared
						// case-insensitively. Otherwise the command ends with a failure in either
						// mode.
						if (!FileValidator.IsPath(keyPath) || (string.Compare(PathHelper.GetExtension(keyPath), StringTable.Text298(), StringComparison.OrdinalIgnoreCase) != 0 && string.Compare(PathHelper.GetExtension(keyPath), StringTable.Text299(), StringComparison.OrdinalIgnoreCase) != 0))
						{
							ConsoleWriter.WriteError(string.Format(StringTable.Text300(), keyPath), new string[0]);
							Finish(false);

							return;
						}

						// The key file is opened read-only, and the using block closes it once the
						// key has been copied.
						using (var fs = new FileStream(keyPath, FileMode.Open, FileAccess.Read))
						{
							((GoogleConnection) newConnection).AuthType = GoogleAuthType.P12_KEY;
							((GoogleConnection) newConnection).OAuth20AppType = GoogleOAuth20AppType.Internal_Specific;
							byte[] keyBytes;
							// A Text298 key is deserialized as a JsonKey, its private_key is
							// Base64-decoded, and the project id and email come from the file. Any
							// other key is read as raw bytes, and the project id and email come
							// from the parameters.
							if (string.Compare(PathHelper.GetExtension(keyPath), StringTable.Text298(), StringComparison.OrdinalIgnoreCase) == 0)
							{
								var sa = SizeFormatter2.Deserialize<JsonKey>(fs);
								keyBytes = Base64Decoder.Decode(sa.private_key);
								((GoogleConnection) newConnection).ProjectID = sa.project_id;
								((GoogleConnection) newConnection).ServiceAccountEMail = sa.client_email;
							}
							else
							{
								using (var reader= new BinaryReader(fs))
								{
									// Reads the whole file in one call. The length is cast to int,
									// so it must fit in that range.
									keyBytes = reader.ReadBytes((int)fs.Length);
								}

								((GoogleConnection) newConnection).ProjectID = projectIDParameter.GetValue();
								((GoogleConnection) newConnection).ServiceAccountEMail = serviceEmailParameter.GetValue();
							}
							((GoogleConnection) newConnection).Key = keyBytes;
						}
					}
					else
					{
						((GoogleConnection) newConnection).AuthType = GoogleAuthType.UserKey;
						((GoogleConnection) newConnection).AccessKey = connectionParameter.GetValue();
						((GoogleConnection) newConnection).SecretKey = secretKeyParameter.GetValue();
						((GoogleConnection) newConnection).OAuth20AppType = GoogleOAuth20AppType.Custom;
					}
				}
				else if (storageType == StringTable.Text282())
				{
					// This S3-style pattern repeats for several providers below: the key and
					// secret are copied, and a service point is set only when one was given.
					// Otherwise the connection keeps its own default.
					newConnection = new ScalityConnection();
					var connection = (ScalityConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text283())
				{
					newConnection = new S3CompatibleConnection();
					var connection = (S3CompatibleConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text284())
				{
					// Backblaze needs the bucket ID looked up from the source name and cached. SSL
					// is forced on here, before the shared code below copies useSSL.
					newConnection = new BackblazeConnection();
					var connection = (BackblazeConnection) newConnection;
					useSSL = true;

					connection.BackblazeAccountId = connectionParameter.GetValue();
					connection.ApplicationKey = secretKeyParameter.GetValue();
					connection.BucketID = connection.GetBucketID(sourceNameParameter.GetValue());
					connection.CacheBucket();
				}
				else if (storageType == StringTable.Text285())
				{
					newConnection = new IDCFrontierConnection();
					var connection = (IDCFrontierConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text286())
				{
					newConnection = new DunkelConnection();
					var connection = (DunkelConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text287())
				{
					newConnection = new WasabiConnection();
					var connection = (WasabiConnection)newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text288())
				{
					newConnection = new TiscaliConnection();
					var connection = (TiscaliConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text289())
				{
					newConnection = new HostEuropeConnection();
					var connection = (HostEuropeConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text290())
				{
					newConnection = new DreamObjectsConnection();
					var connection = (DreamObjectsConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text291())
				{
					newConnection = new SeewebConnection();
					var connection = (SeewebConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text292())
				{
					newConnection = new ConnectriaConnection();
					var connection = (ConnectriaConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();

					if (servicePointParameter.IsDefined())
						connection.ServicePoint = servicePointParameter.GetValue();
				}
				else if (storageType == StringTable.Text270())
				{
					// Unlike the similar branches, Walrus copies the service point even when it
					// was not given.
					newConnection = new WalrusConnection
					{
						ServicePoint = servicePointParameter.GetValue(),
						Key = connectionParameter.GetValue(),
						SecretKey = secretKeyParameter.GetValue()
					};
				}
				else if (storageType == StringTable.Text272())
				{
					newConnection = new OpenStackConnection();
					var connection = (OpenStackConnection) newConnection;
					connection.UserName = connectionParameter.GetValue();
					connection.ApiKey = secretKeyParameter.GetValue();
					connection.AuthEndpoint = authEndpointParameter.GetValue();

					// An account type of Text301 selects Keystone v3 with the default domain type
					// and an optional domain. Text302 selects Keystone v2 with an optional tenant.
					// Any other value, or none, leaves the auth type as the constructor set it.
					if (rackspaceAccountTypeParameter != null && rackspaceAccountTypeParameter.IsDefined())
					{
						if (rackspaceAccountTypeParameter.GetValue() == StringTable.Text301())
						{
							connection.AuthType = OpenStackAuthType.KeystoneV3;
							connection.DomainType = OpenStackSettings.KeyTypes.DefaultDomain;
							if (domainOrTenantParameter.IsDefined())
								connection.Domain = domainOrTenantParameter.GetValue();
						}

						if (rackspaceAccountTypeParameter.GetValue() == StringTable.Text302())
						{
							connection.AuthType = OpenStackAuthType.KeystoneV2;
							if (domainOrTenantParameter.IsDefined())
								connection.Tenant = domainOrTenantParameter.GetValue();
						}
					}
				}
				else if (storageType == StringTable.Text279())
				{
					newConnection = new RackspaceConnection();
					var connection = (RackspaceConnection) newConnection;
					connection.UserName = connectionParameter.GetValue();
					connection.ApiKey = secretKeyParameter.GetValue();
					// A region equal to Text303 gives the UK account type, and any other value
					// gives US. SetCurrentEndpoint runs only after the account type is assigned.
					if (rackspaceRegionParameter.GetValue() == StringTable.Text303())
					{
						connection.AccountType = AccountType.UK;
					}
					else
					{
						connection.AccountType = AccountType.US;
					}

					connection.SetCurrentEndpoint();
				}
				else if (storageType == StringTable.Text293())
				{
					newConnection = new ClodoConnection();
					var connection = (ClodoConnection) newConnection;
					connection.UserName = connectionParameter.GetValue();
					connection.ApiKey = secretKeyParameter.GetValue();
				}
				else if (storageType == StringTable.Text294())
				{
					newConnection = new HPCloudConnection();
					var connection = (HPCloudConnection) newConnection;
					connection.UserName = connectionParameter.GetValue();
					connection.ApiKey = secretKeyParameter.GetValue();
				}
				else if (storageType == StringTable.Text295())
				{
					newConnection = new HPHelionConnection();
					var connection = (HPHelionConnection) newConnection;
					connection.UserName = connectionParameter.GetValue();
					connection.ApiKey = secretKeyParameter.GetValue();
				}
				else if (storageType == StringTable.Text296())
				{
					newConnection = new GreenQloudConnection();
					var connection = (GreenQloudConnection) newConnection;

					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();
				}
				else if (storageType == StringTable.Text297())
				{
					newConnection = new GlacierConnection();
					var connection = (GlacierConnection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();
				}
				else
				{
					newConnection = new S3Connection();
					var connection = (S3Connection) newConnection;
					connection.Key = connectionParameter.GetValue();
					connection.SecretKey = secretKeyParameter.GetValue();
				}
			}

			// Enterprise accounts are checked and then written through MbsAccountHelper, so no
			// connection object is added to the account list.
			if (storageType == mbsEnterpriseStorage)
			{
				MbsAccountHelper.ValidateAccountOptions(
					accountsParameter,
					authenticationTypeParameter,
					emailParameter,
					passwordParameter,
					isFileSystemParameter,
					workgroupParameter);

				MbsAccountHelper.ModifyAccount(
					emailParameter,
					accountsParameter,
					passwordParameter,
					isFileSystemParameter,
					useSslParameter,
					compatibleEndpointParameter,
					authenticationTypeParameter,
					backupPathParameter);
			}
			else
			{
				// The backup path defaults to the machine name. For example, running this on a
				// host named SRV1 without the backup path option stores SRV1.
				newConnection.DisplayName = displayNameParameter.GetValue();
				newConnection.BackupPath = backupPathParameter.IsDefined() ? backupPathParameter.GetValue() : Environment.MachineName;

				// File-system connections already got their path from the constructor, so SSL and
				// the bucket are set only for the other types.
				if (storageType != StringTable.Text271())
				{
					newConnection.UseSSL = useSSL;
					if (maskForBucketParameter.IsDefined() && !string.IsNullOrWhiteSpace(maskForBucketParameter.GetValue()))
					{
						// When the mask is not blank, the bucket is built with the Text304 format
						// from the source name and the mask.
						newConnection.Bucket = string.Format(StringTable.Text304(), sourceNameParameter.GetValue(), maskForBucketParameter.GetValue());
					}
					else
					{
						newConnection.Bucket = sourceNameParameter.GetValue();
					}
				}

				// Glacier resolves its region after its keys, SSL flag and bucket have been set.
				var glacierConnection = newConnection as GlacierConnection;
				if (glacierConnection != null)
				{
					glacierConnection.ResolveRegion();
				}

				// The new connection is added to the in-memory account list. The settings are
				// persisted by the Save call below.
				EngineSettings.Instance.UpdateAccounts(newConnection, false);
			}
			
			// Saving, the success message and the output object run only after the account work
			// above completes without an exception.
			EngineSettings.Save();
			WriteLine2(Resources.Account_is_successfully_created);
		    Connection();
		}
		catch (Exception e)
		{
			// Any exception from the proxy, the key file, a provider call or saving is reported by
			// its message.
			ConsoleWriter.WriteError(e.Message, new string[0]);
			Failed();
		}
    }

	/// <summary>
	/// Builds the parameter list in a fixed order. The enterprise storage type is read first,
	/// because the MBS storage list includes it.
	/// </summary>
	protected override void PrepareRun()
	{
		mbsEnterpriseStorage = AccountFeatures.GetEnterpriseStorageType();

        displayNameParameter = new CommandParameter(StringTable.Text305(), Resources.strDisplayNameDescription);
	    base.ParameterList().Add(displayNameParameter);

	    if (!ProductSettings.GetInstance().IsMbs)
	    {
		    // The standard product accepts 22 storage types. The list is sorted, so both the help
		    // text and the valid-value list show them in order.
		    storages = new List<string>
	        {
	            StringTable.Text306(),
	            StringTable.Text269(),
	            StringTable.Text284(),
	            StringTable.Text297(),
	            StringTable.Text271(),
	            StringTable.Text265(),
	            StringTable.Text282(),
	            StringTable.Text286(),
	            StringTable.Text288(),
	            StringTable.Text289(),
	            StringTable.Text290(),
	            StringTable.Text291(),
	            StringTable.Text292(),
	            StringTable.Text272(),
	            StringTable.Text279(),
	            StringTable.Text293(),
	            StringTable.Text294(),
	            StringTable.Text295(),
	            StringTable.Text296(),
	            StringTable.Text283(),
	            StringTable.Text285(),
	            StringTable.Text287()
	        };

			storages.Sort();

			// The joined list is passed to the storage type parameter as its third argument.
			storageList = string.Join(StringTable.Text307(), storages);
	    }
	    else
	    {
			// MBS mode accepts only Text271 and the enterprise type.
			storages = new List<string>
			{
				StringTable.Text271(),
				mbsEnterpriseStorage
			};

			storageList = string.Format(StringTable.Text308(), mbsEnterpriseStorage, StringTable.Text271());
	    }

	    regionNameParameter = new CommandParameter(StringTable.Text309(), Resources.strStorageTypeParameterDescription, storageList);
        base.ParameterList().Add(regionNameParameter);

		// These are reset on every PrepareRun. In MBS mode most of them stay null, which
		// RunCommand's null checks depend on.
		connectionParameter = null;
		secretKeyParameter = null;
		servicePointParameter = null;
		authEndpointParameter = null;
		googleAuthTypeParameter = null;
		projectIDParameter = null;
		rackspaceRegionParameter = null;
		serviceEmailParameter = null;
		rackspaceAccountTypeParameter = null;
		domainOrTenantParameter = null;
		keyPathParameter = null;
		emailParameter = null;
		passwordParameter = null;

	    if (ProductSettings.GetInstance().IsMbs)
	    {
			// MBS mode asks for a user email and a password, plus an optional, obscured
			// file-system flag.
			emailParameter = new CommandParameter(StringTable.Text310(), Resources.AddMBSAccount_Run_email_Specify_user_email);
			base.ParameterList().Add(emailParameter);

			passwordParameter = new CommandParameter(StringTable.Text311(), Resources.AddMBSAccount_Run_password_Specify_password_for_user);
			passwordParameter.SetObscured(true);
			base.ParameterList().Add(passwordParameter);

			isFileSystemParameter = new CommandParameter(StringTable.Text312(), StringTable.Text313());
			isFileSystemParameter.SetObscured(true);
			isFileSystemParameter.SetMandatory(false);
			base.ParameterList().Add(isFileSystemParameter);
	    }
	    else
	    {
			// Both credentials are obscured and are not marked optional, unlike the
			// provider-specific parameters that follow.
			connectionParameter = new CommandParameter(StringTable.Text314(), Resources.strAccessKeyParameterDescription);
			connectionParameter.SetObscured(true);
			base.ParameterList().Add(connectionParameter);

			secretKeyParameter = new CommandParameter(StringTable.Text315(), Resources.strSecretKeyParameterDescription);
			secretKeyParameter.SetObscured(true);
			base.ParameterList().Add(secretKeyParameter);
		   
			servicePointParameter = new CommandParameter(StringTable.Text316(), Resources.strServicePointParameterDescription);
			base.ParameterList().Add(servicePointParameter);

			authEndpointParameter = new CommandParameter(StringTable.Text317(), StringTable.Text318());
			authEndpointParameter.SetMandatory(false);
			base.ParameterList().Add(authEndpointParameter);

			rackspaceAccountTypeParameter = new CommandParameter(StringTable.Text319(), StringTable.Text320(), StringTable.Text321());
			rackspaceAccountTypeParameter.SetMandatory(false);
			base.ParameterList().Add(rackspaceAccountTypeParameter);

			domainOrTenantParameter = new CommandParameter(StringTable.Text322(), StringTable.Text323());
			domainOrTenantParameter.SetMandatory(false);
			base.ParameterList().Add(domainOrTenantParameter);

			googleAuthTypeParameter = new CommandParameter(StringTable.Text324(), StringTable.Text325(), StringTable.Text326());
			googleAuthTypeParameter.SetMandatory(false);
			base.ParameterList().Add(googleAuthTypeParameter);

			serviceEmailParameter = new CommandParameter(StringTable.Text327(), StringTable.Text328());
			serviceEmailParameter.SetMandatory(false);
			base.ParameterList().Add(serviceEmailParameter);

			projectIDParameter = new CommandParameter(StringTable.Text329(), StringTable.Text330());
			projectIDParameter.SetMandatory(false);
			base.ParameterList().Add(projectIDParameter);

			keyPathParameter = new CommandParameter(StringTable.Text331(), StringTable.Text332());
			keyPathParameter.SetMandatory(false);
			base.ParameterList().Add(keyPathParameter);

			// The region parameter's third argument is built with Text335 from Text303 and
			// Text336.
			rackspaceRegionParameter = new CommandParameter(StringTable.Text333(), StringTable.Text334(), string.Format(StringTable.Text335(), StringTable.Text303(), StringTable.Text336()));
			base.ParameterList().Add(rackspaceRegionParameter);
	    }
		
	    if (ProductSettings.GetInstance().IsMbs)
	    {
			// Both modes use the same parameter name and differ only in the description.
			sourceNameParameter = new CommandParameter(StringTable.Text337(), Resources.strBackupNameMBSParameterDescription);
	    }
	    else
	    {
			sourceNameParameter = new CommandParameter(StringTable.Text337(), Resources.strBackupNameParameterDescription);
	    }
		
	    base.ParameterList().Add(sourceNameParameter);

	    // The mask parameter is created in both modes, so RunCommand can always query it. It is
	    // registered in the list only outside MBS mode.
	    maskForBucketParameter = new CommandParameter(StringTable.Text338(), Resources.strMBSMaskForBucket);
		maskForBucketParameter.GetOutputNames().Add(StringTable.Text339());
        if (!ProductSettings.GetInstance().IsMbs)
            base.ParameterList().Add(maskForBucketParameter);

		backupPathParameter = new CommandParameter(StringTable.Text340(), Resources.strBackupPrefixParameterDescription);
        base.ParameterList().Add(backupPathParameter);

		useSslParameter = new CommandParameter(StringTable.Text341(), Resources.strSslParameterDescription, StringTable.Text133());
	    base.ParameterList().Add(useSslParameter);
	    
		// The common parameters are added after the command-specific ones. MbsAccountHelper then
		// adds its own and returns the four auth-related parameters through out arguments.
		InitializeCommonParameters();

	    MbsAccountHelper.BuildAuthOptions(base.ParameterList(), out accountsParameter, out authenticationTypeParameter, out compatibleEndpointParameter, out workgroupParameter);

        base.ParameterList().SetOptionsEditorEnabled(false);
	    
        // The base preparation runs last, once the parameter list is complete.
        base.PrepareRun();
    }

	/// <summary>
	/// Adds authentication choices depending on product flags. Password authentication can be added
	/// in either mode, while the other three require MBS mode.
	/// </summary>
	protected override void OnPreRun()
	{
		string authenticationType;

		if (ProductSettings.GetInstance().ShowPasswordAuth)
		{
			authenticationType = StringTable.Text342();
			base.ParameterList().GetAuthOptions().Add(new AuthOption(authenticationType, StringTable.Text343()));
		}
		if (ProductSettings.GetInstance().IsMbs && ProductSettings.GetInstance().IsFileSystemDestinationAvailable)
		{
			authenticationType = StringTable.Text344();
			base.ParameterList().GetAuthOptions().Add(new AuthOption(authenticationType, StringTable.Text345()));
		}
		if (ProductSettings.GetInstance().IsMbs && ProductSettings.GetInstance().ShowWinAuth)
		{
			authenticationType = StringTable.Text346();
			base.ParameterList().GetAuthOptions().Add(new AuthOption(authenticationType, StringTable.Text216()));
		}
		if (ProductSettings.GetInstance().IsMbs && ProductSettings.GetInstance().ShowWinAuthLess)
		{
			authenticationType = StringTable.Text347();
			base.ParameterList().GetAuthOptions().Add(new AuthOption(authenticationType, StringTable.Text348()));
		}
	}

	/// <summary>
	/// Predicate for the duplicate check in RunCommand. It uses ordinal, case-sensitive equality,
	/// so names that differ only in case are not treated as duplicates.
	/// </summary>
	private bool AccountWithSameNameComparer(BaseConnection connection)
	{
		return connection.DisplayName == displayNameParameter.GetValue();
	}
}
