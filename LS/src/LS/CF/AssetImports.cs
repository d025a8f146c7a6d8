/*
 * Checks and imports asset rows from a parsed CSV, passed as a list of string arrays whose first
 * array is the header row. Validate compares that header row with a fixed 50-column layout, then
 * checks each data row against lookup tables, existing assets and earlier rows of the same file,
 * and returns one HTML string of per-row errors or a success message. Import walks the same grid
 * and builds a unique key per asset. It then writes the asset, its custom fields, addresses, group
 * link and locks, and queues a scan. Both methods trim and HTML-escape the cells of the arrays
 * they receive in place, and both rely on the same column positions. Import does no header check
 * of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Globalization;
using System.Text.RegularExpressions;
using LS.Exceptions;

namespace LS.CF
{
	/// <summary>
	/// Stateless helper: each call works only on the list passed in and on database lookups, so the
	/// two methods share no fields.
	/// </summary>
	static class AssetImports
	{
		#region Validate
		/// <summary>
		/// Returns either "Everything checked out.", an HTML fragment with one red span per failing
		/// row, or the message of any exception raised while checking.
		/// </summary>
		internal static string Validate(List<string[]> data)
		{

			// Lookup tables are read once before the row loop, so every row is checked against the
			// same snapshot. Rows from this file are not in these tables, so duplicates within the
			// file are tracked separately in the lists below.
			DataTable tsysOS = DB.ExecuteDataset("SELECT OScode FROM tsysOS");
			DataTable tsysAssettype = DB.ExecuteDataset("SELECT AssetType, AssetTypeName FROM tsysAssetTypes");
			DataTable tableAssets = new DataTable();
			// Existing assets are used for the FQDN and Windows domain\name duplicate checks; the
			// IP, MAC and monitor checks query the database per row instead.
			tableAssets = DB.ExecuteDataset("SELECT AssetUnique, AssetName, Domain, Mac, IPAddress, FQDN FROM tblAssets");
			// States are matched by Statename, the same column Import uses to find the numeric
			// State.
			DataTable tsysState = DB.ExecuteDataset("SELECT State, Statename FROM tblstate");


			// Becomes true as soon as any row reports an error or an exception is caught; it
			// decides whether the success text replaces resultStr at the end.
			bool validation = false;
			String resultStr = "";
			// Keys seen so far in this file: domain\name for Windows rows, IP and uppercase MAC
			// for non-Windows rows, and the monitor key for monitors. They catch duplicates inside
			// the file that the database queries cannot see.
			List<string> listWIN = new List<string>();
			List<string> listCLIENTMAC = new List<string>();
			List<string> listCLIENTIP = new List<string>();
			List<string> listMonMaNQ = new List<string>();
			// Collects the error spans for the current row; reset for every non-empty row.
			String innerMessage;


			// Number styles for the decimal custom field type: surrounding spaces, a leading sign,
			// a decimal point and thousands separators are accepted, so " -1,234.50 " parses while
			// "1e3" does not.
			var num1 = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands;

			resultStr = "";



			try
			{
				//---------------------------------------------------------------------
				//correct headers
				//---------------------------------------------------------------------
				string[] headers = new string[] 
				{
					"domain",
					"ipaddress",
					"oscode",
					"sp",
					"description", 
					"assettype",
					"assetname",
					"fqdn",
					"mac",
					"memory (mb)",
					"nrprocessors",
					"processor",
					"state",
					"purchasedate",
					"warrantydate",
					"lastpatched",
					"lastfullbackup",
					"lastfullimage",
					"ordernumber",
					"comments",
					"location",
					"building",
					"department",
					"branchoffice",
					"barcode",
					"manufacturer",
					"contact",
					"model",
					"serialnumber",
					"scanserver",
					"custom1",
					"custom2",
					"custom3",
					"custom4",
					"custom5", 
					"custom6",
					"custom7",
					"custom8",
					"custom9",
					"custom10",
					"custom11",
					"custom12",
					"custom13",
					"custom14",
					"custom15",
					"custom16",
					"custom17",
					"custom18",
					"custom19",
					"custom20"
				};


				// The header row must have at least the 50 expected columns. Extra trailing
				// columns are allowed and never checked. The plain Exception thrown here lands in
				// the catch below, so its text becomes the returned result.
				if (data[0].Length < headers.Length) 
				{
					throw new Exception("The csv-file has a wrong format.");
				}


				for (int i = 0; i < headers.Length; i++)
				{
					// Headers must match position by position. Only the cell is lowercased and it
					// is not trimmed, so "Domain" passes but " domain" fails.
					if (String.Compare(data[0][i].ToLower(), headers[i]) != 0)
					{   
						throw new Exception("The csv-file has a wrong format (missing '" + headers[i] + "').");
					}
				}

				// Starts at 1 to skip the header row; i is also the index used in the "Row" number
				// of the error text.
				for (int i = 1; i < data.Count; i++)
				{
					// A row counts as empty when every cell except oscode (2), assettype (5) and
					// state (12) is blank. A row holding only those three values is skipped
					// entirely.
					bool emptyrow = true;
					for (int a = 0; a < data[i].Length; a++)
					{
						// Cells are trimmed in the caller's arrays, so later checks and any later
						// use of the same list see the trimmed values.
						data[i][a] = data[i][a].Trim();

						switch (a)
						{
							//---------------------------------------------------------------------
							//Skip input validation for columns: oscode, assettype and state
							//---------------------------------------------------------------------
							case 2:
							case 5: //assettype
							case 12:
								break;
							default:
								if (data[i][a] != "")
								{
									emptyrow = false;
								}
								break;
						}

						// Escaping happens after the emptiness test and before every check. It
						// lengthens values: "a<b" becomes "a&lt;b" (6 characters), which counts
						// toward the 255 limit on custom fields.
						data[i][a] = data[i][a].Replace("<", "&lt;").Replace(">", "&gt;");
					}
					// Empty rows produce no message at all and do not reach the duplicate lists.
					if (!emptyrow)
					{
						innerMessage = "";
						// Compared with the exact text "Windows", so an asset type written in
						// another case skips this domain requirement and the Windows name checks
						// below.
						if (data[i][0] == "" && data[i][5] == "Windows")
						{
							innerMessage += "<span style=\"margin-left:10px;\">Domain name cannot be empty when assettype is Windows.</span>";
						}


						// Exact, case-sensitive match against every existing FQDN. The loop does
						// not stop, so each matching asset row adds another copy of the message.
						if (data[i][7] != "")
						{
							foreach (DataRow dr in tableAssets.Rows)
							{
								if (data[i][7] == dr["FQDN"].ToString())
								{
									innerMessage += "<span style=\"margin-left:10px;\">FQDN has already been added</span>";
								}
							}

						}

						//---------------------------------------------------------------------
						//ip is set
						//---------------------------------------------------------------------
						if (data[i][1] != "")
						{

							// hit stays true only while the IP is well formed and not a duplicate;
							// it decides whether the IP is remembered for later rows.
							bool hit = true;

							if (!RegexValidation.IPv4(data[i][1]))
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Invalid IPv4 address entered. <b>(" + data[i][1] + ")</b></span>";
								hit = false;
							}
							else
							{
								//---------------------------------------------------------------------
								//items in this list is matched with ip
								//---------------------------------------------------------------------
								if ((data[i][5] != "Windows") && (data[i][8] == ""))
								{
									// IP uniqueness applies only to non-Windows rows without a
									// MAC, because those are the rows whose asset key Import
									// builds from the IP.
									foreach (string ListIP in listCLIENTIP)
									{
										if (ListIP == data[i][1])
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">This IP4 address appears more than once in this list. <b>(" + data[i][1] + ")</b></span>";
											hit = false;
											break;
										}
									}

									//---------------------------------------------------------------------
									//ip is matched againet the database
									//---------------------------------------------------------------------
									if (hit)
									{
										if (DB.ExecuteDataset("SELECT AssetUnique FROM tblAssets WHERE AssetUnique=@p1", DB.NewDBParameter("@p1", data[i][1] + "\\1")).Rows.Count > 0)
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">This IP4 address is already in use. <b>(" + data[i][1] + ")</b></span>";
											hit = false;
										}
									}
								}
							}
							// Only qualifying rows that passed are recorded. A Windows row, or one
							// with a MAC, never blocks the same IP in a later row.
							if (((data[i][5] != "Windows") && (data[i][8] == "")) && hit)
							{
								listCLIENTIP.Add(data[i][1]);
							}
						}

						//---------------------------------------------------------------------
						//OScode
						//---------------------------------------------------------------------
						bool oscodevalid = data[i][2] != "";
						// The flag is true when a code was given; finding it in tsysOS clears it.
						// It therefore ends true only for a non-empty code with no match, which is
						// what raises the error. An empty code passes.
						if (oscodevalid)
						{
							foreach (DataRow dr in tsysOS.Rows)
							{
								if (data[i][2] == dr["OScode"].ToString())
								{
									oscodevalid = false;
									break;
								}
							}
						}

						if (oscodevalid)
						{
							innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Invalid OS code. <b>(" + data[i][2] + ")</b></span>";
						}


						//---------------------------------------------------------------------
						//SP
						//---------------------------------------------------------------------
						if ((data[i][3] != "") && !int.TryParse(data[i][3], out var valTemp1))
						{
							// SP is optional; when present it must parse as a 32-bit integer.
							innerMessage = innerMessage + "<span style=\"margin-left:10px;\">SP must be an integer value. <b>(" + data[i][3] + ")</b></span>";
						}


						//---------------------------------------------------------------------
						//assettype
						//---------------------------------------------------------------------
						if (data[i][5] == "")
						{
							innerMessage += "<span style=\"margin-left:10px;\">Asset type is required.</span>";
						}
						else
						{
							// True means "not found"; a matching AssetTypeName clears it. The
							// match is exact and case-sensitive.
							bool innerValidation = true;
							int assettypeInt = 0;
							foreach (DataRow dr in tsysAssettype.Rows)
							{
								if (data[i][5] == dr["AssetTypeName"].ToString())
								{
									innerValidation = false;
									break;
								}
								assettypeInt++;
							}
							if (innerValidation)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Asset type not found. <b>(" + data[i][5] + ")</b></span>";
							}
						}

						//---------------------------------------------------------------------
						//assetname
						//---------------------------------------------------------------------
						bool winNamenOk = true;
						// Asset name is required for every type; for Windows rows the domain\name
						// pair must also be unique in the file and the database.
						if (data[i][6] == "")
						{
							innerMessage += "<span style=\"margin-left:10px;\">Asset name is required.</span>";
							winNamenOk = false;
						}
						else if (data[i][5] == "Windows")
						{
							// The pair is appended before the scan, and the loop stops one short
							// of the end so it compares only entries added before this row.
							// Comparison ignores case: "CORP\PC01" equals "corp\pc01".
							listWIN.Add(data[i][0] + "\\" + data[i][6]);

							for (int j = 0; j < listWIN.Count - 1; j++)
							{
								if ((data[i][0] + "\\" + data[i][6]).ToLower() == listWIN[j].ToLower())
								{
									innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Windows asset name already in this list. <b>(" + data[i][0] + "\\" + data[i][6] + ")</b></span>";
									winNamenOk = false;
									break;
								}
							}

							// Existing assets are matched on Domain\AssetName, ignoring case,
							// which is the same pair Import turns into a Windows key.
							for (int search = 0; search < tableAssets.Rows.Count; search++)
							{
								if ((tableAssets.Rows[search]["Domain"] + "\\" + tableAssets.Rows[search]["AssetName"]).ToLower() == (data[i][0] + "\\" + data[i][6]).ToLower())
								{
									innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Windows asset name already found in the database. <b>(" + data[i][0] + "\\" + data[i][6] + ")</b></span>";
									winNamenOk = false;
									break;
								}
							}
						}

						// A pair is recorded only when no name error was found for this row.
						if (winNamenOk && (data[i][5] == "Windows"))
						{
							listWIN.Add(data[i][0] + "\\" + data[i][6]);
						}


						//---------------------------------------------------------------------
						//MAC Addess
						//---------------------------------------------------------------------
						if (data[i][8] != "")
						{

							// Same pattern as the IP block: hit records whether this MAC may be
							// remembered for later rows.
							bool hit = true;

							// Format errors are reported for every asset type; the uniqueness
							// checks that follow apply only to non-Windows rows.
							if (!RegexValidation.MAC(data[i][8]))
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Invalid MAC address entered. <b>(" + data[i][8].ToUpper() + ")</b></span>";
								hit = false;
							}
							else if (data[i][5] != "Windows")
							{
								//---------------------------------------------------------------------
								//items in the csv file
								//---------------------------------------------------------------------
								foreach (string ListMac in listCLIENTMAC)
								{
									if (ListMac == data[i][8].ToUpper())
									{
										innerMessage = innerMessage + "<span style=\"margin-left:10px;\">This MAC address appears more than once in this list. <b>(" + data[i][8].ToUpper() + ")</b></span>";
										hit = false;
										break;
									}
								}

								if (hit)
								{
									// MACs are compared in uppercase, the form Import stores. A
									// match either in the MAC address table or as an existing
									// asset key counts as in use.
									DataTable dtMacAddress = DB.ExecuteDataset("SELECT * FROM tblAssetMacAddress WHERE Mac LIKE @mac", DB.NewDBParameter("@mac", data[i][8].ToUpper()));
									// Import uses the uppercase MAC itself as the asset key for
									// non-Windows rows, so an asset with that key means the MAC is
									// taken.
									DataTable dt = DB.ExecuteDataset("SELECT AssetUnique FROM tblAssets WHERE AssetUnique=@p1", DB.NewDBParameter("@p1", data[i][8].ToUpper()));
									if (dtMacAddress.Rows.Count > 0 || dt.Rows.Count > 0)
									{
										innerMessage = innerMessage + "<span style=\"margin-left:10px;\">This MAC address is already in use. <b>(" + data[i][8].ToUpper() + ")</b></span>";
										hit = false;
									}
								}
							}
							//---------------------------------------------------------------------
							//not windows so we have a unique asset id
							//---------------------------------------------------------------------
							if (hit && data[i][5] != "Windows")
							{
								// Windows rows never enter the MAC list, because their key comes
								// from domain and name.
								listCLIENTMAC.Add(data[i][8].ToUpper());
							}
						}


						//---------------------------------------------------------------------
						//Memory
						//---------------------------------------------------------------------
						if ((data[i][9] != "") && !long.TryParse(data[i][9], out var valTemp))
						{
							// Memory is optional and must parse as a 64-bit integer. Import parses
							// it as a 32-bit integer, so a larger value passes here but is stored
							// as NULL there.
							innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Memory value needs to be numeric. <b>(" + data[i][9] + ")</b></span>";
						}

						//---------------------------------------------------------------------
						//Processors
						//---------------------------------------------------------------------
						if ((data[i][10] != "") && !long.TryParse(data[i][10], out valTemp))
						{
							// Processor count is optional and must parse as a 64-bit integer.
							innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Nr of processors value needs to be numeric. <b>(" + data[i][10] + ")</b></span>";
						}


						//---------------------------------------------------------------------
						//State
						//---------------------------------------------------------------------

						if (data[i][12] == "")
						{
							innerMessage += "<span style=\"margin-left:10px;\">State is required.</span>";
						}
						else
						{
							// State is required and must equal a Statename exactly, including
							// case.
							bool innerValidation = false;
							foreach (DataRow dr in tsysState.Rows)
							{
								if (data[i][12] == dr["Statename"].ToString())
								{
									innerValidation = true;
									break;
								}
							}
							if (!innerValidation)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Invalid state. <b>(" + data[i][12] + ")</b></span>";
							}
						}

						//---------------------------------------------------------------------
						//Purchase date
						//---------------------------------------------------------------------
						if (data[i][13] != "")
						{
							// General.GetSaveDate is treated as returning DBNull.Value for text it
							// cannot read as a date; any other result counts as valid. The same
							// test is used for all five date columns and for date custom fields.
							if (General.GetSaveDate(data[i][13]) == DBNull.Value)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Purchase date invalid. <b>(" + data[i][13] + ")</b></span>";
							}
						}


						//---------------------------------------------------------------------
						//Warranty date
						//---------------------------------------------------------------------
						if (data[i][14] != "")
						{
							if (General.GetSaveDate(data[i][14]) == DBNull.Value)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Warranty date invalid. <b>(" + data[i][14] + ")</b></span>";
							}
						}


						//---------------------------------------------------------------------
						//Last patched date
						//---------------------------------------------------------------------
						if (data[i][15] != "")
						{
							if (General.GetSaveDate(data[i][15]) == DBNull.Value)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Last patched date invalid. <b>(" + data[i][15] + ")</b></span>";
							}
						}


						//---------------------------------------------------------------------
						//Last full backup date date
						//---------------------------------------------------------------------
						if (data[i][16] != "")
						{
							if (General.GetSaveDate(data[i][16]) == DBNull.Value)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Last full backup date invalid. <b>(" + data[i][16] + ")</b></span>";
							}
						}

						//---------------------------------------------------------------------
						//Last full image date
						//---------------------------------------------------------------------
						if (data[i][17] != "")
						{
							if (General.GetSaveDate(data[i][17]) == DBNull.Value)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Last full image date invalid. <b>(" + data[i][17] + ")</b></span>";
							}
						}


						//---------------------------------------------------------------------
						//scanserver
						//---------------------------------------------------------------------
						if ((data[i][29] != "") && DB.ExecuteDataset("SELECT Servername FROM tsysASServers WHERE servername = @p1", DB.NewDBParameter("@p1", data[i][29])).Rows.Count == 0)
						{
							// The scan server column is optional; a value must name an existing
							// row in tsysASServers. When it is blank, Import picks a server
							// itself.
							innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Scanserver not found in the database. Please enter the name of an existing scanning server or leave the scanserver field blank. <b>(" + data[i][29] + ")</b></span>";
						}


						//---------------------------------------------------------------------
						//Check for monitor uniqe asset key
						//---------------------------------------------------------------------
						if ((data[i][5].ToLower() == "monitor") && (data[i][25] != "") && (data[i][25].Length > 2) && (data[i][28] != ""))
						{
							// Monitor key is "Mon:" plus the first three characters of the
							// manufacturer plus ":" plus the serial, for example manufacturer
							// "Dell" and serial "X1" give "Mon:Del:X1". The length test before
							// this block keeps Substring(0, 3) from throwing.
							bool ok = true;
							foreach (string ListAsset in listMonMaNQ)
							{
								// Comparison is exact, so "Dell" and "DELL" give different keys.
								if (ListAsset == "Mon:" + data[i][25].Substring(0, 3) + ":" + data[i][28])
								{
									innerMessage = innerMessage + "<span style=\"margin-left:10px;\">This combination of Manufacturer and Serial appears more than once in this list. <b>(" + data[i][25] + ", " + data[i][28] + ")</b></span>";
									ok = false;
									break;
								}
							}

							if (ok)
							{
								// Recorded only when it is not a duplicate inside the file. The
								// database is checked next, so a key can be both recorded and
								// reported as already existing.
								listMonMaNQ.Add("Mon:" + data[i][25].Substring(0, 3) + ":" + data[i][28]);
							}

							if (ok)
							{
								// Same key form Import uses for monitors, so an existing asset
								// with it means the pair is taken.
								if (DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", "Mon:" + data[i][25].Substring(0, 3) + ":" + data[i][28])).Rows.Count > 0)
								{
									innerMessage = innerMessage + "<span style=\"margin-left:10px;\">This combination of Manufacturer and Serial already exists for a monitor. <b>(" + data[i][25] + ", " + data[i][28] + ")</b></span>";
								}
							}
						}


						//---------------------------------------------------------------------
						//Custom fields
						//---------------------------------------------------------------------
						DataTable dt_check = DB.ExecuteDataset("SELECT [Type], [Values] FROM tsysCustomNames ORDER BY Customname");
						// Pairs custom column 30 + a with row a of tsysCustomNames as ordered by
						// Customname; a runs from 0 to 18. dt_check is read again for every
						// non-empty row.
						for (int a = 0; a < 19; a++)
						{

							// The length limit is checked before the type, so an overlong value
							// reports only the length error. Empty values pass every type check.
							if (data[i][30 + a].Length > 255)
							{
								innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": value exceeds maximum length of 255. <b>(" + data[i][30 + a] + ")</b></span>";
							}
							else if (data[i][30 + a] != "")
							{
								// Type is compared as text; types other than the listed ones
								// accept any value up to 255 characters.
								string type_str = dt_check.Rows[a]["Type"].ToString();
								switch (type_str)
								{

									//--------------
									//Date - check date format
									//--------------
									case "2":
										// Date type: uses the same GetSaveDate test as the fixed
										// date columns.
										if (General.GetSaveDate(data[i][30 + a]) == DBNull.Value)
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": incorrect date. <b>(" + data[i][30 + a] + ")</b></span>";
										}
										break;


									//--------------
									// Yes/No
									//--------------
									case "3":
										// Yes/no type: case-insensitive, so "Yes" and "NO" pass;
										// any other text fails.
										if ((data[i][30 + a].ToLower() != "yes") && (data[i][30 + a].ToLower() != "no"))
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": invalid yes/no. <b>(" + data[i][30 + a] + ")</b></span>";
										}
										break;


									//--------------
									// Dropdown / Merge field / Focused Merge Field
									//--------------
									case "4":
									case "5":
									case "10":
										bool valueFound = false;

										// The allowed values are stored as one comma-separated
										// string; blank entries from ",," are dropped. For example
										// "Red, Blue" gives "Red" and " Blue".
										string[] arrCustomValues = dt_check.Rows[a]["Values"].ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

										int i1 = 0;
										while (i1 < arrCustomValues.Length)
										{
											string tmpString = arrCustomValues[i1];

											// Both sides are trimmed and compared
											// case-sensitively, so " Blue" matches a cell "Blue"
											// but "blue" does not.
											if (string.Compare(data[i][30 + a].Trim(), tmpString.Trim()) == 0)
											{
												valueFound = true;
												break;
											}
											i1++;
										}

										if (!valueFound)
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": value not accepted (not added as a possible value). <b>(" + data[i][30 + a] + ")</b></span>";
										}
										break;


									//--------------
									// decimal
									//--------------
									case "7":
										// Decimal type is parsed with the invariant culture, so
										// "." is the decimal point and "," the thousands
										// separator: "1,234.50" passes.
										if (!(double.TryParse(data[i][30 + a], num1, CultureInfo.InvariantCulture, out var doubleTemp)))
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": invalid monetary value. <b>(" + data[i][30 + a] + ")</b></span>";
										}
										break;


									//--------------
									// Integer
									//--------------
									case "8":
										// Integer type must fit a 32-bit int.
										if (!(int.TryParse(data[i][30 + a], out var intTemp)))
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": invalid numeric value. <b>(" + data[i][30 + a] + ")</b></span>";
										}
										break;


									//--------------
									//Time - check timeformat
									//--------------
									case "9":
										// Time type is hours 0–23 with an optional leading zero
										// and two-digit minutes: "7:05" and "23:59" pass, "24:00"
										// and "7:5" fail.
										Regex regexObj = new Regex(@"^(?:0?[0-9]|1[0-9]|2[0-3]):[0-5][0-9]$");
										if (!(regexObj.IsMatch(data[i][30 + a])))
										{
											innerMessage = innerMessage + "<span style=\"margin-left:10px;\">Custom field " + (a + 1) + ": incorrect time. <b>(" + data[i][30 + a] + ")</b></span>";
										}
										break;
								}
							}
						}


						//---------------------------------------------------------------------
						//Collect all errors, and set result
						//---------------------------------------------------------------------
						if (innerMessage != "")
						{
							// Any message for the row marks the whole file as invalid, but
							// checking continues so every row's errors are listed together.
							validation = true;
							// Rows are numbered i + 1 so the header is row 1; data[1] is reported
							// as "Row 2".
							resultStr = resultStr + "<span style=\"color:red\">" + "Row " + (i + 1) + " has some errors:";
							resultStr = resultStr + innerMessage;
							resultStr = resultStr + "</span>";
						}
					}
				}

			}
			catch (Exception ex)
			{
				// CustomException instances are not logged; every other exception, including the
				// header format errors and an IndexOutOfRangeException from a row with fewer than
				// 49 cells, is written to the log first.
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);
				}
				// An exception replaces all row errors gathered so far with its own message.
				validation = true;
				resultStr = ex.Message;
			}

			// Only when nothing was reported does resultStr get the success text; otherwise it
			// holds the accumulated HTML.
			if (validation == false)
			{
				resultStr = "Everything checked out.";
			}
			return resultStr;
		}
		#endregion


		#region Import csv
		/// <summary>
		/// Inserts every non-empty row and returns "Everything imported." on success. On an
		/// exception it returns an error text and deletes the tblAssets rows it already inserted in
		/// this call.
		/// </summary>
		internal static String Import(List<string[]> data)
		{

			// Stays as the success text unless the catch block overwrites it.
			String resultStr = "Everything imported.";
			String uniqueAsset;
			int rowNr;
			// IDs of every asset inserted by this call, kept so the catch block can delete them.
			List<int> newAssetIDs = new List<int>();
			List<IDbDataParameter> dbParameters = null;
			String INSERTASSET = "";
			String VALUESASSET = "";
			// All values are named parameters; the 20 custom parameters, @assetID, @state and
			// @lastchanged are added to dbParameters for each row before this statement runs.
			String INSERTCUSTOM = "INSERT INTO tblAssetCustom (AssetID, State, OrderNumber, Comments, Location, Building, Department, Branchoffice, BarCode, Manufacturer, Contact, Model, Serialnumber, Custom1, Custom2, Custom3, Custom4, Custom5, Custom6, Custom7, Custom8, Custom9, Custom10, Custom11, Custom12, Custom13, Custom14, Custom15, Custom16, Custom17, Custom18, Custom19, Custom20, Lastchanged)" +
				"VALUES (@assetID, @state, @orderNumber, @comments, @location, @building, @department, @branchoffice, @barCode, @manufacturer, @contact, @model, @serialnumber, @custom1, @custom2, @custom3, @custom4, @custom5, @custom6, @custom7, @custom8, @custom9, @custom10, @custom11, @custom12, @custom13, @custom14, @custom15, @custom16, @custom17, @custom18, @custom19, @custom20, @lastchanged)";
			// Holds the data index i, so the first data row is reported as row 1 in error
			// messages.
			rowNr = 0; // used for error message

			try
			{
				for (int i = 1; i < data.Count; i++)
				{
					rowNr = i;
					// The column and value lists are rebuilt for every row, because SP and
					// NrProcessors are appended only when the row has them.
					INSERTASSET = "INSERT INTO tblAssets (Scanserver, Domain, OScode, Description, AssetType, AssetName, FQDN, Memory, Processor, AssetUnique, SiteID, Firstseen, Lastseen, Lasttried, Uptime";
					VALUESASSET = "VALUES (@scanserver, @domain, @OScode, @description, @assetType, @assetName, @FQDN, @memory, @processor, @assetUnique, @siteID, @firstSeen, @lastSeen, @lastTried, NULL";


					// Same trimming, emptiness rule and escaping as Validate; rows blank apart
					// from oscode, assettype and state are skipped.
					bool emptyrow = true;
					for (int a = 0; a < data[i].Length; a++)
					{
						data[i][a] = data[i][a].Trim();
						switch (a)
						{
							//---------------------------------------------------------------------
							//Skip input validation for columns: oscode, assettype and state
							//---------------------------------------------------------------------
							case 2:
							case 5: //assettype
							case 12:
								break;
							default:
								if (data[i][a] != "")
								{
									emptyrow = false;
								}
								break;
						}

						data[i][a] = data[i][a].Replace("<", "&lt;").Replace(">", "&gt;");
					}
					// Asset key, first match wins. A Windows type (case-insensitive) gives
					// domain\name\1, for example "CORP\PC01\1". A non-monitor with a MAC not yet
					// used as a key gives the uppercase MAC. A non-monitor with an IP not yet used
					// gives "ip\1". A monitor with a manufacturer of 3+ characters and a serial
					// gives "Mon:" + first three manufacturer characters + ":" + serial, if
					// unused. Anything else gets a new GUID.
					if (!emptyrow)
					{
						//---------------------------------------------------------------------
						//Generate assetUnique
						//---------------------------------------------------------------------
						if (data[i][5].ToLower() == "windows")
						{
							//---------------------------------------------------------------------
							//key if windows
							//---------------------------------------------------------------------
							uniqueAsset = data[i][0] + "\\" + data[i][6] + "\\" + "1";
						}
						else if ((data[i][5].ToLower() != "monitor") && (data[i][8] != "") && (DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", data[i][8].ToUpper())).Rows.Count == 0))
						{
							//---------------------------------------------------------------------
							//key if mac
							//---------------------------------------------------------------------
							uniqueAsset = data[i][8].ToUpper();
						}
						else if ((data[i][5].ToLower() != "monitor") && (data[i][1] != "") && (DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", data[i][1] + "\\" + "1")).Rows.Count == 0))
						{
							//---------------------------------------------------------------------
							//key if IP
							//---------------------------------------------------------------------
							uniqueAsset = data[i][1] + "\\" + "1";
						}
						else if ((data[i][5].ToLower() == "monitor") && (data[i][25] != "") && (data[i][25].Length > 2) && (data[i][28] != "") && (DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", "Mon:" + data[i][25].Substring(0, 3) + ":" + data[i][28])).Rows.Count == 0))
						{
							//---------------------------------------------------------------------
							//key if monitor
							//---------------------------------------------------------------------
							uniqueAsset = "Mon:" + data[i][25].Substring(0, 3) + ":" + data[i][28];
						}
						else
						{
							//---------------------------------------------------------------------
							//key if nothing else can bee used
							//---------------------------------------------------------------------
							Guid uniqueKey = Guid.NewGuid();
							// A GUID is the fallback whenever a better key is missing or already
							// taken, so such rows still insert without clashing.
							uniqueAsset = uniqueKey.ToString();
						}

						//---------------------------------------------------------------------
						//Asset type and state
						//---------------------------------------------------------------------
						DataTable tsysAssettype = DB.ExecuteDataset("SELECT AssetType, AssetTypeName FROM tsysAssetTypes");
						// Stays -1 when the type name has no exact match in tsysAssetTypes; both
						// lookup tables are re-read for every row.
						int assettypeInt = -1;
						foreach (DataRow dr in tsysAssettype.Rows)
						{
							if (dr["AssetTypeName"].ToString() == data[i][5])
							{
								assettypeInt = int.Parse(dr["AssetType"].ToString());
								break;
							}
						}

						DataTable tsysState = DB.ExecuteDataset("SELECT State, Statename FROM tblstate");
						// Defaults to 1 when the state name has no exact match.
						int stateInt = 1;
						foreach (DataRow dr in tsysState.Rows)
						{
							if (dr["Statename"].ToString() == data[i][12])
							{
								stateInt = int.Parse(dr["State"].ToString());
								break;
							}
						}

						//---------------------------------------------------------------------
						//SP
						//---------------------------------------------------------------------
						if (data[i][3] != "")
						{
							// SP and NrProcessors are named only when present; otherwise they are
							// left out of the insert. The @sp and @nrprocessors parameters are
							// passed either way.
							INSERTASSET += ",SP";
							VALUESASSET += ",@sp";
						}


						// Empty or non-numeric memory, or a value beyond the 32-bit range, leaves
						// memory at 0, which is stored as NULL below.
						int.TryParse(data[i][9], out int memory);
						if (data[i][10] != "")
						{
							INSERTASSET += ",NrProcessors";
							VALUESASSET += ",@nrprocessors";
						}

						// Closes both lists only after the optional columns are appended.
						INSERTASSET += ")";
						VALUESASSET += ")";
						IDbDataParameter os = DB.NewDBParameter("@OScode", data[i][2]);

						// An OS code of "0" is stored as NULL; any other value, including empty,
						// is passed as text.
						if (data[i][2] == "0")
						{
							os = DB.NewDBParameter("@OScode", DBNull.Value);
						}

						// A memory of 0 is indistinguishable from no value here and becomes NULL.
						IDbDataParameter memoryParam = DB.NewDBParameter("@memory", memory);
						if (memory == 0)
						{
							memoryParam = DB.NewDBParameter("@memory", DBNull.Value);
						}

						// Empty domain, description, processor and FQDN are stored as NULL rather
						// than as empty strings.
						IDbDataParameter domainParam = DB.NewDBParameter("@domain", data[i][0]);
						if (data[i][0] == "")
						{
							domainParam = DB.NewDBParameter("@domain", DBNull.Value);
						}

						IDbDataParameter descriptionParam = DB.NewDBParameter("@description", data[i][4]);
						if (data[i][4] == "")
						{
							descriptionParam = DB.NewDBParameter("@description", DBNull.Value);
						}


						IDbDataParameter processorParam = DB.NewDBParameter("@processor", data[i][11]);
						if (data[i][11] == "")
						{
							processorParam = DB.NewDBParameter("@processor", DBNull.Value);
						}


						IDbDataParameter FQDNParam = DB.NewDBParameter("@FQDN", data[i][7]);
						if (data[i][7] == "")
						{
							FQDNParam = DB.NewDBParameter("@FQDN", DBNull.Value);
						}


						// Returns the new AssetID through assetID. With a blank scan server the
						// first row of tsysASServers is used, so that table must have at least one
						// row. Firstseen, Lastseen and Lasttried all get the same current time;
						// SiteID is fixed at 1.
						DB.ExecuteInsert(INSERTASSET + VALUESASSET, out int assetID,
						domainParam,
						os,
						descriptionParam,
						DB.NewDBParameter("@assetType", assettypeInt),
						DB.NewDBParameter("@assetName", data[i][6]),
						FQDNParam,
						memoryParam,
						processorParam,
						DB.NewDBParameter("@assetUnique", uniqueAsset),
						DB.NewDBParameter("@siteID", 1),
						DB.NewDBParameter("@firstSeen", DateTime.Now),
						DB.NewDBParameter("@lastSeen", DateTime.Now),
						DB.NewDBParameter("@lastTried", DateTime.Now),
						DB.NewDBParameter("@scanserver", data[i][29] == "" ? DB.ExecuteDataset("SELECT TOP 1 Servername FROM tsysASServers").Rows[0][0].ToString() : data[i][29]),
						DB.NewDBParameter("@sp", data[i][3]),
						DB.NewDBParameter("@nrprocessors", data[i][10]));

						// Recorded right after the insert, so the catch block can remove this
						// asset even if a later statement for the same row fails.
						newAssetIDs.Add(assetID);

						//---------------------------------------------------------------------
						//Update IP/MAC and custom fields
						//---------------------------------------------------------------------
						if (data[i][1] != "")
						{
							//---------------------------------------------------------------------
							// Update with IPNumeric and IPAddress
							//---------------------------------------------------------------------
							object ipNumeric = General.IPtoIPnumeric(data[i][1]);
							// Stays -1 when no range in tsysIPLocations contains the numeric IP or
							// the value does not parse as an int.
							int locationID = -1;
							// Matches the numeric form of the address against each StartIP–EndIP
							// range.
							object location = DB.ExecuteScalar("SELECT LocationID FROM tsysIPLocations WHERE @IP BETWEEN StartIP AND EndIP", DB.NewDBParameter("@IP", ipNumeric));
							if (location != null)
							{
								int.TryParse(location.ToString(), out locationID);
							}

							// IP, numeric IP and location are written with a separate update after
							// the insert, which requires the AssetID.
							DB.ExecuteNonQuery("UPDATE tblAssets SET IPAddress=@IPAddress, IPNumeric=@IPNumeric, LocationID=@locationID WHERE AssetID=@AssetID",
								DB.NewDBParameter("@IPAddress", data[i][1]),
								DB.NewDBParameter("@IPNumeric", ipNumeric),
								DB.NewDBParameter("@AssetID", assetID),
								DB.NewDBParameter("@locationID", locationID));
						}

						//---------------------------------------------------------------------
						// Update MAC
						//---------------------------------------------------------------------
						if (data[i][8] != "")
						{
							// The MAC is stored uppercase, the same form used for keys and
							// duplicate checks.
							DB.ExecuteNonQuery("UPDATE tblAssets SET Mac=@Mac WHERE AssetID=@AssetID",
								DB.NewDBParameter("@Mac", data[i][8].ToUpper()),
								DB.NewDBParameter("@AssetID", assetID));
						}

						// Every imported asset gets a link to asset group 0.
						DB.ExecuteNonQuery("INSERT tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@AssetID, 0)",
							DB.NewDBParameter("@AssetID", assetID));


						//---------------------------------------------------------------------
						//insert ordernr
						//---------------------------------------------------------------------
						dbParameters = new List<IDbDataParameter>();
						if (data[i][18] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@orderNumber", data[i][18]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@orderNumber", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//insert comment
						//---------------------------------------------------------------------
						if (data[i][19] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@comments", data[i][19]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@comments", DBNull.Value));
						}

						//---------------------------------------------------------------------
						//insert Location
						//---------------------------------------------------------------------
						if (data[i][20] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@location", data[i][20]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@location", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//insert Building
						//---------------------------------------------------------------------
						if (data[i][21] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@building", data[i][21]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@building", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//insert Department
						//---------------------------------------------------------------------
						if (data[i][22] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@department", data[i][22]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@department", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//insert branch
						//---------------------------------------------------------------------
						if (data[i][23] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@branchoffice", data[i][23]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@branchoffice", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//insert barcode
						//---------------------------------------------------------------------
						if (data[i][24] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@barCode", data[i][24]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@barCode", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//Manufacturer
						//---------------------------------------------------------------------
						if (data[i][25] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@manufacturer", data[i][25]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@manufacturer", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//contact
						//---------------------------------------------------------------------
						if (data[i][26] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@contact", data[i][26]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@contact", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//model
						//---------------------------------------------------------------------
						if (data[i][27] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@model", data[i][27]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@model", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//serialnumber
						//---------------------------------------------------------------------
						if (data[i][28] != "")
						{
							dbParameters.Add(DB.NewDBParameter("@serialnumber", data[i][28]));
						}
						else
						{
							dbParameters.Add(DB.NewDBParameter("@serialnumber", DBNull.Value));
						}


						//---------------------------------------------------------------------
						//Custom field 1-20
						//---------------------------------------------------------------------
						DataTable dt_custom = DB.ExecuteDataset("SELECT Type, SUBSTRING(Customname, 6, 2) AS a FROM tsysCustomNames ORDER BY a");
						// Counts 1 to 20 alongside columns 30 to 49 and names the
						// @custom1..@custom20 parameters.
						int customFieldInt = 1;
						string typecheck;
						string customfieldstring;

						//---------------------------------------------------------------------
						//insert custom field 1-20
						//---------------------------------------------------------------------
						for (int a = 30; a < 50; a++)
						{
							// Rows with fewer than 50 cells get NULL for each missing custom
							// column.
							if (data[i].Length <= a)
							{
								dbParameters.Add(DB.NewDBParameter("@custom" + customFieldInt, DBNull.Value));
							}
							else
							{
								// Type of custom field n is read from row n - 1 of
								// tsysCustomNames, ordered by the two characters from position 6
								// of Customname; this table is re-read for every row.
								typecheck = dt_custom.Rows[customFieldInt - 1]["Type"].ToString();
								// A blank yes/no field becomes "no" and other blank fields become
								// "". A date field is rewritten through GetSaveDate and ToString,
								// and DBNull.ToString gives "" for unreadable text. All other
								// values are stored as typed.
								customfieldstring = (data[i][a] == "") ? (typecheck == "3" ? "no" : "") : (typecheck == "3" ? data[i][a] : typecheck == "2" ? General.GetSaveDate(data[i][a]).ToString() : data[i][a]);
								dbParameters.Add(DB.NewDBParameter("@custom" + customFieldInt, customfieldstring));
							}
							customFieldInt++;
						}

						//---------------------------------------------------------------------
						//misc
						//---------------------------------------------------------------------
						dbParameters.Add(DB.NewDBParameter("@assetID", assetID));
						dbParameters.Add(DB.NewDBParameter("@state", stateInt));
						dbParameters.Add(DB.NewDBParameter("@lastchanged", DateTime.Now));

						//---------------------------------------------------------------------
						//execute insert
						//---------------------------------------------------------------------
						DB.ExecuteInsert(INSERTCUSTOM, out int temp_out, dbParameters.ToArray());
						
						// The five date columns are not part of INSERTCUSTOM; each is set by its
						// own update only when its cell is filled, so it needs the tblAssetCustom
						// row inserted just before.
						if (data[i][13] != "")
						{
							DB.ExecuteScalar("UPDATE tblAssetCustom SET PurchaseDate=@date WHERE AssetID=@id",
								DB.NewDBParameter("@date", General.GetSaveDate(data[i][13])),
								DB.NewDBParameter("@id", assetID));
						}
						if (data[i][14] != "")
						{
							DB.ExecuteScalar("UPDATE tblAssetCustom SET WarrantyDate=@date WHERE AssetID=@id",
								DB.NewDBParameter("@date", General.GetSaveDate(data[i][14])),
								DB.NewDBParameter("@id", assetID));
						}
						if (data[i][15] != "")
						{
							DB.ExecuteScalar("UPDATE tblAssetCustom SET LastPatched=@date WHERE AssetID=@id",
								DB.NewDBParameter("@date", General.GetSaveDate(data[i][15])),
								DB.NewDBParameter("@id", assetID));
						}
						if (data[i][16] != "")
						{
							DB.ExecuteScalar("UPDATE tblAssetCustom SET LastFullBackup=@date WHERE AssetID=@id",
								DB.NewDBParameter("@date", General.GetSaveDate(data[i][16])),
								DB.NewDBParameter("@id", assetID));
						}
						if (data[i][17] != "")
						{
							DB.ExecuteScalar("UPDATE tblAssetCustom SET LastFullimage=@date WHERE AssetID=@id",
								DB.NewDBParameter("@date", General.GetSaveDate(data[i][17])),
								DB.NewDBParameter("@id", assetID));
						}
						//---------------------------------------------------------------------
						//mac address
						//---------------------------------------------------------------------
						if (data[i][8] != "" && DB.ExecuteDataset("SELECT AssetID FROM tblAssetMacAddress WHERE Mac = @Mac", DB.NewDBParameter("@Mac", data[i][8].ToUpper())).Rows.Count == 0)
						{
							// A MAC already present in tblAssetMacAddress is not inserted again,
							// whatever asset it belongs to.
							DB.ExecuteNonQuery("INSERT tblAssetMacAddress (Mac, AssetID) VALUES (@Mac, @AssetID)", DB.NewDBParameter("@Mac", data[i][8].ToUpper()), DB.NewDBParameter("@AssetID", assetID));
						}
						//---------------------------------------------------------------------
						//locks
						//---------------------------------------------------------------------
						DB.ExecuteNonQuery("UPDATE tblAssets SET DescriptionLock = @DescriptionLock, AssetTypeLock = @AssetTypeLock, AssetNameLock = @AssetNameLock WHERE AssetID = @AssetID",
							DB.NewDBParameter("@DescriptionLock", data[i][4] != "" ? 1 : 0),
							DB.NewDBParameter("@AssetTypeLock", data[i][5] != "" ? 1 : 0),
							DB.NewDBParameter("@AssetNameLock", 1),
							DB.NewDBParameter("@AssetID", assetID));

						// Lock flags are 1 when the matching cell was filled and 0 otherwise;
						// AssetNameLock in tblAssets is always 1. The scan queue entry that
						// follows uses type 2, the asset ID as target, and the same default server
						// rule as the insert.
						DB.ExecuteNonQuery("UPDATE tblAssetCustom SET LocationLock = @LocationLock, ManufacturerLock = @ManufacturerLock, ContactLock = @ContactLock, ModelLock = @ModelLock, SerialnumberLock = @SerialnumberLock, PurchaseDateLock = @PurchaseDateLock, WarrantyDateLock = @WarrantyDateLock WHERE AssetID = @AssetID",
							DB.NewDBParameter("@LocationLock", data[i][20] != "" ? 1 : 0),
							DB.NewDBParameter("@ManufacturerLock", data[i][25] != "" ? 1 : 0),
							DB.NewDBParameter("@ContactLock", data[i][26] != "" ? 1 : 0),
							DB.NewDBParameter("@ModelLock", data[i][27] != "" ? 1 : 0),
							DB.NewDBParameter("@SerialnumberLock", data[i][28] != "" ? 1 : 0),
							DB.NewDBParameter("@PurchaseDateLock", data[i][13] != "" ? 1 : 0),
							DB.NewDBParameter("@WarrantyDateLock", data[i][14] != "" ? 1 : 0),
							DB.NewDBParameter("@AssetID", assetID));

						//---------------------------------------------------------------------
						//scan queue
						//---------------------------------------------------------------------
						DB.ExecuteNonQuery("INSERT tsysscanqueue (Servername,Type,Scantarget) VALUES(@Servername,@Type,@Scantarget)",
							DB.NewDBParameter("@Servername", data[i][29] == "" ? DB.ExecuteDataset("SELECT TOP 1 Servername FROM tsysASServers").Rows[0][0].ToString() : data[i][29]),
							DB.NewDBParameter("@Type", 2),
							DB.NewDBParameter("@Scantarget", assetID));
					}
				}
			}

			catch (Exception ex)
			{
				// Same logging rule as Validate: everything except CustomException goes to the
				// log.
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);
				}
				resultStr = "";
				// For truncation errors the parameter name is pulled from the message: from
				// "…@location value…" it takes the text after "@" up to the next space,
				// "location", and shows it capitalized as "Location".
				if (ex.Message.ToLower().Contains("string truncation"))
				{
					int parameterHit = ex.Message.IndexOf("@");
					if (parameterHit != -1)
					{
						resultStr = "A database error occurred (row " + rowNr + "): <br/><b>" + Strings.UCaseFirst(ex.Message.Substring(parameterHit + 1, ex.Message.Substring(parameterHit).IndexOf(" ") - 1)) + ": value exceeds maximum length of 255.";
					}
				}
				// Any other error, or a truncation message without "@", falls back to the full
				// exception text.
				if (resultStr == "")
				{
					resultStr = "A database error occurred (row " + rowNr + "): <br/>" + ex;
				}

				// Deletes each asset inserted earlier in this call from tblAssets. This includes
				// rows that completed without error, so a failure reverts the tblAssets part of
				// the whole import.
				foreach (int newAsset in newAssetIDs)
				{
					//delete asset
					DB.ExecuteNonQuery("DELETE FROM tblAssets WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", newAsset));
				}
			}
			return resultStr;
		}
		#endregion
	}
}
