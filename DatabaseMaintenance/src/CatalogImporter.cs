/*
 * Copies records from three XML exports into a SQL Server or SQL Server Compact database and can
 * download attached files on background threads. RunImport drives the whole run: it copies
 * settings from MainForm, records each table's current maximum id, checks the inputs, and loads
 * the three documents. It then runs a fixed series of stages, each inside its own try block. A
 * failing stage sets hasErrors and the run goes on to the next one. Later stages read dictionaries
 * that earlier stages filled (groupMap, categoryMap, typeMap, phoneTypeMap, contactMap), which
 * translate XML ids into new row ids, so the stage order matters. The download threads share a
 * static queue, a hash-keyed file dictionary guarded by FileLock, and a completion counter guarded
 * by workerLock. On errors the user can choose RollBack, which deletes rows above the remembered
 * maximum ids.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

internal sealed partial class CatalogImporter
{
    #region Α Μ Ε

    /// <summary>
    /// Receives every status and error message as a string, a number and a second string.
    /// DownloadWorker also invokes it from its own threads, so it is called from more than the
    /// thread running RunImport.
    /// </summary>
    public MainForm.ErrorCallback Reporter;

    public static object SyncRoot = new object();

    /// <summary>
    /// Guards filesByHash: the download threads add to it inside this lock, and RunImport clears it
    /// inside the same lock before a new run.
    /// </summary>
    public static object FileLock = new object();

    /// <summary>
    /// Only stores the callback; every other setting is copied from MainForm at the start of
    /// RunImport, so nothing read here is cached across runs.
    /// </summary>
    public CatalogImporter(MainForm.ErrorCallback main)
    {
        Reporter = main;
    }

    #endregion

    #region Β Α Σ

    /// <summary>
    /// Set by RunImport: true when no password is used or when ConnectShare returns 0 or 1219.
    /// Afterwards it only decides whether extraMessage gets its extra text in the property stage.
    /// </summary>
    private bool isShareConnected;
    private bool usePassword;
    private bool useKeyFile;
    private bool extraEnabled;
    private bool hasErrors;

    /// <summary>
    /// Static, so these are shared by every instance; RunImport assigns both, and every query
    /// helper below runs against connection, which is valid only between the Open calls and the
    /// Close in RunImport's finally block.
    /// </summary>
    private static DbHelper dbHelper;
    private static IDbConnection connection;

    private SecureString securePassword;
    private SecureString secureKey;

    private string extraMessage = string.Empty;
    private string firstFilePath = string.Empty;
    private string thirdFilePath = string.Empty;
    private string secondFilePath = string.Empty;
    private string password = string.Empty;
    private string primaryChoice = string.Empty;
    private string prefix = string.Empty;

    /// <summary>
    /// Keyed by the numeric XML id of a group from the first document and holding the database id
    /// it was matched to or inserted as; filled by the group stage and read by the contact,
    /// relation and later stages through Lookup, which yields 0 for unknown keys.
    /// </summary>
    private Dictionary<long, int> groupMap = new Dictionary<long, int>();
    /// <summary>
    /// XML contact id to new contact row id, filled in the contact stage and read through
    /// GetContactId by the property, relation and phone stages.
    /// </summary>
    private Dictionary<long, int> contactMap = new Dictionary<long, int>();
    /// <summary>
    /// typeMap and categoryMap are both keyed by the same XML ids from the second document, because
    /// the category and type stages walk the same node list; the type stage relies on this when it
    /// links a type to categoryMap's entry for the same id.
    /// </summary>
    private Dictionary<int, int> typeMap = new Dictionary<int, int>();
    private Dictionary<int, int> categoryMap = new Dictionary<int, int>();
    /// <summary>
    /// Keys are the indexes 0 to 6 passed to EnsurePhoneType, mapped to the id of the matching row;
    /// LookupTypeId reads it with the numeric value of each contact node's element.
    /// </summary>
    private Dictionary<long, int> phoneTypeMap = new Dictionary<long, int>();
    /// <summary>
    /// Table key to its largest id before the import, filled by RememberMaxId and read by
    /// DeleteNewRows and RollBack to remove only rows added afterwards.
    /// </summary>
    private Dictionary<string, int> maxIds = new Dictionary<string, int>();
    /// <summary>
    /// Lower-cased, trimmed group name to the option-set string used to find that group again;
    /// LookupName resolves the comma-separated names on each contact node through it.
    /// </summary>
    private Dictionary<string, string> nameMap = new Dictionary<string, string>();
    /// <summary>
    /// XML group id to the list of child ids read from its nested element; the relation stage pairs
    /// these lists with parentMap entries.
    /// </summary>
    private Dictionary<long, List<int>> branchMap = new Dictionary<long, List<int>>();
    /// <summary>
    /// XML group id to the linked id that ResolveParent found or created, left out when that linked
    /// id already appeared in existingIds before the import.
    /// </summary>
    private Dictionary<long, int> parentMap = new Dictionary<long, int>();
    /// <summary>
    /// Ids read by one query before the group stage starts, used by ResolveParent to skip recording
    /// rows that existed before this run.
    /// </summary>
    private List<int> existingIds = new List<int>();

    /// <summary>
    /// Number of download threads started, and also the count the contact stage waits for in
    /// completedWorkers before it goes on.
    /// </summary>
    private int workerCount = 20;

    /// <summary>
    /// Looked up by index 0 to 6 in EnsurePhoneType; the last two entries resolve the same string,
    /// so index 6 finds the row index 5 created and both map to the same id.
    /// </summary>
    private string[] phoneTypeNames = new string[]
    {
        StringResolver.ResolveString(-1860482717), StringResolver.ResolveString(-1860482691), StringResolver.ResolveString(-1860482698),
        StringResolver.ResolveString(-1860482748), StringResolver.ResolveString(-1860482735), StringResolver.ResolveString(-1860482900),
        StringResolver.ResolveString(-1860482900)
    };

    /// <summary>
    /// Indexed by the numeric value of each contact node's kind element, then passed to
    /// KindToNumber; an index outside 0 to 4 throws and ends the whole stage in its catch. Entry 0
    /// is MainForm.SecondaryChoice, and the last two entries are the same string.
    /// </summary>
    private string[] kindNames = new string[]
    {
        MainForm.SecondaryChoice, StringResolver.ResolveString(-1860482885), StringResolver.ResolveString(-1860482891),
        StringResolver.ResolveString(-1860482944), StringResolver.ResolveString(-1860482944)
    };

    /// <summary>
    /// Pool from which the type stage picks one entry at random for each newly inserted type.
    /// </summary>
    private string[] randomValues = new string[]
    {
        StringResolver.ResolveString(-1860473706), StringResolver.ResolveString(-1860473615), StringResolver.ResolveString(-1860473663),
        StringResolver.ResolveString(-1860473643), StringResolver.ResolveString(-1860473796), StringResolver.ResolveString(-1860473843),
        StringResolver.ResolveString(-1860473839), StringResolver.ResolveString(-1860473758), StringResolver.ResolveString(-1860473742),
        StringResolver.ResolveString(-1860482915), StringResolver.ResolveString(-1860482834), StringResolver.ResolveString(-1860473763),
        StringResolver.ResolveString(-1860480082), StringResolver.ResolveString(-1860480080), StringResolver.ResolveString(-1860480103),
        StringResolver.ResolveString(-1860480031), StringResolver.ResolveString(-1860480014), StringResolver.ResolveString(-1860480035),
        StringResolver.ResolveString(-1860480219), StringResolver.ResolveString(-1860480202), StringResolver.ResolveString(-1860480250),
        StringResolver.ResolveString(-1860480147), StringResolver.ResolveString(-1860480140), StringResolver.ResolveString(-1860480187),
        StringResolver.ResolveString(-1860480340), StringResolver.ResolveString(-1860480330), StringResolver.ResolveString(-1860480358),
        StringResolver.ResolveString(-1860480287), StringResolver.ResolveString(-1860480268), StringResolver.ResolveString(-1860480294),
        StringResolver.ResolveString(-1860480465), StringResolver.ResolveString(-1860480461), StringResolver.ResolveString(-1860480487),
        StringResolver.ResolveString(-1860480408), StringResolver.ResolveString(-1860480391), StringResolver.ResolveString(-1860480435),
        StringResolver.ResolveString(-1860480420), StringResolver.ResolveString(-1860480598), StringResolver.ResolveString(-1860480589),
        StringResolver.ResolveString(-1860480635), StringResolver.ResolveString(-1860482830), StringResolver.ResolveString(-1860480618),
        StringResolver.ResolveString(-1860480537), StringResolver.ResolveString(-1860480566), StringResolver.ResolveString(-1860482875),
        StringResolver.ResolveString(-1860480548), StringResolver.ResolveString(-1860480721), StringResolver.ResolveString(-1860480705),
        StringResolver.ResolveString(-1860480754)
    };

    /// <summary>
    /// Read and written only through GetLog and SetLog under logLock; at the end of a failed run
    /// with downloads enabled its text is written to a file in the current directory.
    /// </summary>
    private string log = string.Empty;
    private readonly object logLock = new object();

    /// <summary>
    /// Filled by RunImport before any worker starts and drained by DownloadWorker; failed jobs are
    /// put back until they have failed five times.
    /// </summary>
    private static ConcurrentQueue<DownloadJob> downloadQueue = new ConcurrentQueue<DownloadJob>();
    /// <summary>
    /// Lower-case hex SHA-1 of each downloaded body to the job ids that produced that body and the
    /// single file it was saved as, so identical downloads share one file and one database row.
    /// </summary>
    private static Dictionary<string, FileGroup> filesByHash = new Dictionary<string, FileGroup>();
    private static string targetDirectory = string.Empty;
    /// <summary>
    /// Used only by the type stage on the thread running RunImport, never from the download
    /// threads.
    /// </summary>
    private static Random random = new Random();
    /// <summary>
    /// Incremented once by each DownloadWorker as it exits and reset to 0 by RunImport after the
    /// wait; read and written under workerLock.
    /// </summary>
    private static int completedWorkers = 0;
    private static readonly object workerLock = new object();

    #endregion

    #region Δ Η Μ Ι Ο Υ Ρ Γ Ι Α

    /// <summary>
    /// Returns the current text under logLock so a reader never overlaps a SetLog call.
    /// </summary>
    public string GetLog()
    {
        lock (logLock)
        {
            return log;
        }
    }

    public void SetLog(string a)
    {
        lock (logLock)
        {
            log = a;
        }
    }

    /// <summary>
    /// Runs a full import: settings, validation, downloads, then the stages in order, with a
    /// rollback offer on any error. Progress is shown on progressBar and statusLabel, which it
    /// updates directly. Early returns for invalid input still pass through the finally block, so
    /// the connection is closed. Because connectResult is still -1 at that point, no share is
    /// disconnected.
    /// </summary>
    public void RunImport(DbHelper helper, string directory, ProgressBar progressBar, Label statusLabel)
    {
        // targetDirectory must be set before the workers start, because they build file paths from
        // it.
        targetDirectory = directory;
        firstFilePath = MainForm.FirstFilePath;
        thirdFilePath = MainForm.ThirdFilePath;
        secondFilePath = MainForm.SecondFilePath;
        usePassword = MainForm.UsePassword;
        useKeyFile = MainForm.UseKeyFile;
        primaryChoice = MainForm.PrimaryChoice;
        password = MainForm.Password;
        securePassword = MainForm.SecurePassword;
        extraEnabled = MainForm.ExtraEnabled;
        prefix = MainForm.Prefix;
        secureKey = MainForm.SecureKey;

        // The maps are filled with Add, which throws on a repeated key, so clearing them here lets
        // RunImport run again on the same instance; maxIds is cleared separately once the
        // connection is open.
        groupMap.Clear();
        contactMap.Clear();
        typeMap.Clear();
        categoryMap.Clear();
        phoneTypeMap.Clear();
        nameMap.Clear();
        branchMap.Clear();
        parentMap.Clear();
        lock (FileLock)
        {
            filesByHash.Clear();
        }

        hasErrors = false;
        progressBar.Minimum = 0;
        // A stage updates the bar only when Progress passes NextProgress and then raises
        // NextProgress by 100. With Maximum 250 the bar moves at 101 and 201, and 250 itself is
        // never set inside the loop. The success path sets Maximum at the end.
        int Progress = 0;
        int NextProgress = 100;
        statusLabel.Text = string.Empty;
        // -1 marks that ConnectShare was never called; the finally block uses it to decide whether
        // to disconnect the share.
        int connectResult = -1;

        try
        {
            if (AppFlags.UseSqlServer)
            {
                connection = new SqlConnection(SqlServerConfig.ConnectionString);
                connection.Open();
            }
            else
            {
                connection = new SqlCeConnection(SqlCeConfig.ConnectionString);
                connection.Open();
            }
            // Records the largest id of each table before anything is inserted, so RollBack can
            // later delete only the newer rows. A table whose query fails or returns no row simply
            // gets no entry.
            maxIds.Clear();
            RememberMaxId(StringResolver.ResolveString(-1860479058), StringResolver.ResolveString(-1860479042), StringResolver.ResolveString(-1860478980), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479029), StringResolver.ResolveString(-1860479014), StringResolver.ResolveString(-1860479203), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479125), StringResolver.ResolveString(-1860479110), StringResolver.ResolveString(-1860479297), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479348), StringResolver.ResolveString(-1860479342), StringResolver.ResolveString(-1860479454), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479433), StringResolver.ResolveString(-1860479481), StringResolver.ResolveString(-1860479419), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479408), StringResolver.ResolveString(-1860479584), StringResolver.ResolveString(-1860479506), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479491), StringResolver.ResolveString(-1860479550), StringResolver.ResolveString(-1860479723), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479642), StringResolver.ResolveString(-1860479675), StringResolver.ResolveString(-1860479750), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479801), StringResolver.ResolveString(-1860479785), StringResolver.ResolveString(-1860479979), helper);
            RememberMaxId(StringResolver.ResolveString(-1860479904), StringResolver.ResolveString(-1860479886), StringResolver.ResolveString(-1860478030), helper);
            RememberMaxId(StringResolver.ResolveString(-1860482860), StringResolver.ResolveString(-1860483011), StringResolver.ResolveString(-1860482994), helper);

            if (usePassword)
            {
                // Both the plain password and the secure copy must be non-blank before the share
                // can be connected.
                if (string.IsNullOrWhiteSpace(password) || string.IsNullOrWhiteSpace(SecureStrings.ToPlainText(securePassword)))
                {
                    Reporter.Invoke(StringResolver.ResolveString(-1860482990), 0, StringResolver.ResolveString(-1860469901));
                    return;
                }
            }

            if (useKeyFile)
            {
                if (string.IsNullOrWhiteSpace(prefix) || string.IsNullOrWhiteSpace(SecureStrings.ToPlainText(secureKey)))
                {
                    Reporter.Invoke(StringResolver.ResolveString(-1860481147), 0, StringResolver.ResolveString(-1860469901));
                    return;
                }
            }

            // Downloads are written into directory, so the key-file mode cannot run without it.
            if (useKeyFile && string.IsNullOrWhiteSpace(directory))
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860481037), 0, StringResolver.ResolveString(-1860469901));
                return;
            }

            if (string.IsNullOrWhiteSpace(thirdFilePath) || string.IsNullOrWhiteSpace(firstFilePath) || string.IsNullOrWhiteSpace(secondFilePath))
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860481217), 0, StringResolver.ResolveString(-1860469901));
                return;
            }

            if (usePassword)
            {
                // The wrapper returns 0 when the underlying call throws, and this check counts 0
                // as connected. The return value 1219 also counts as connected, but the finally
                // block does not disconnect in that case.
                connectResult = ConnectShare(directory, password, securePassword);
                if (connectResult == 0 || connectResult == 1219)
                {
                    isShareConnected = true;
                }
                else
                {
                    isShareConnected = false;
                }
            }
            else
            {
                isShareConnected = true;
            }

            Reporter.Invoke(StringResolver.ResolveString(-1860481209), 0, string.Empty);

            dbHelper = helper;

            // With XmlResolver set to null, Load resolves no external DTDs or entities while
            // reading the three files.
            XmlDocument FxDoc = new XmlDocument { XmlResolver = null };
            XmlDocument XmlDoc = new XmlDocument { XmlResolver = null };
            XmlDocument TxtDoc = new XmlDocument { XmlResolver = null };

            // firstFilePath feeds the group list, secondFilePath the category and type list, and
            // thirdFilePath the contacts and download URLs.
            using (var tr = new StreamReader(firstFilePath, Encoding.UTF8))
                FxDoc.Load(tr);

            using (var tr = new StreamReader(thirdFilePath, Encoding.UTF8))
                XmlDoc.Load(tr);

            using (var tr = new StreamReader(secondFilePath, Encoding.UTF8))
                TxtDoc.Load(tr);

            XmlNode getfx = FxDoc.DocumentElement;
            XmlNode getxml = XmlDoc.DocumentElement;
            XmlNode gettxt = TxtDoc.DocumentElement;

            XmlNodeList contentofxml = getfx.SelectNodes(StringResolver.ResolveString(-1860481374));
            // Copied into a List so it can be sorted in place by CompareNodes; the contact,
            // property, relation and phone stages all iterate this same sorted list.
            List<XmlNode> sortnodes = new List<XmlNode>(getxml.SelectNodes(StringResolver.ResolveString(-1860481345)).Cast<XmlNode>());

            sortnodes.Sort(CompareNodes);

            XmlNodeList ContentItems2 = gettxt.SelectNodes(StringResolver.ResolveString(-1860481398));
            int contentCount = getxml.SelectNodes(StringResolver.ResolveString(-1860481402)).Count;
            XmlNodeList ContentItems = getxml.SelectNodes(StringResolver.ResolveString(-1860481308));

            if (useKeyFile)
            {
                try
                {
                    // Raises the per-host connection cap that WebClient requests share, so the 20
                    // workers are not held to a lower default limit.
                    ServicePointManager.DefaultConnectionLimit = 30;

                    foreach (XmlNode node in ContentItems)
                    {
                        // The job Id comes from a sibling element of the URL node. A malformed URL
                        // throws in new Uri; that item is reported and skipped, and queuing goes on.
                        try
                        {
                            downloadQueue.Enqueue(new DownloadJob(node.ParentNode.SelectSingleNode(StringResolver.ResolveString(-1860481489)).InnerText, new Uri(node.InnerText), 0));
                        }
                        catch (Exception qe)
                        {
                            Reporter.Invoke(qe.Message, 0, StringResolver.ResolveString(-1860469901));
                        }
                    }
                    // Workers leave their loop as soon as they see an empty queue, so every job
                    // has to be queued before the first thread starts, as it is here. The threads
                    // are not waited on here; the contact stage waits for them.
                    for (int i = 0; i < workerCount; i++)
                    {
                        new Thread(DownloadWorker)
                        {
                            Name = StringResolver.ResolveString(-1860481477) + i.ToString()
                        }.Start();
                    }
                }
                catch (Exception e)
                {
                    Reporter.Invoke(e.Message, 0, StringResolver.ResolveString(-1860469901));
                }
            }

            #region Groups
            // Captured before any insert, so existingIds lists only rows that existed before this
            // run.
            DataTable Tolist = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860481482));
            existingIds = Tolist.AsEnumerable().Select(r => GetRowId(r)).ToList();
            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860481415), 0, string.Empty);
                // Each call adds exactly one phoneTypeMap entry for its index, and the contact
                // stage reads those entries later. A failure in any call skips the remaining
                // calls, and their indexes then resolve to 0.
                EnsurePhoneType(dbHelper, 0, StringResolver.ResolveString(-1860481447));
                EnsurePhoneType(dbHelper, 1, StringResolver.ResolveString(-1860481624));
                EnsurePhoneType(dbHelper, 2, StringResolver.ResolveString(-1860481601));
                EnsurePhoneType(dbHelper, 3, StringResolver.ResolveString(-1860481662));
                EnsurePhoneType(dbHelper, 4, StringResolver.ResolveString(-1860481559));
                EnsurePhoneType(dbHelper, 5, StringResolver.ResolveString(-1860481551));
                EnsurePhoneType(dbHelper, 6, StringResolver.ResolveString(-1860481551));
                Reporter.Invoke(StringResolver.ResolveString(-1860481594), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860481753) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }

            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860481762), 0, string.Empty);

                // Progress in this stage counts nodes of the first document; the other stages
                // reset Progress, NextProgress and Maximum the same way before their loops.
                progressBar.Maximum = contentofxml.Count;

                foreach (XmlNode node in contentofxml)
                {
                    // A blank option-set element is replaced by the letters of the name,
                    // lower-cased, plus a fixed suffix. For example, the name "Net 42-A" gives
                    // "neta" followed by that suffix. Any missing element makes the indexer return
                    // null, which throws and ends the stage.
                    string mynetworksoptionset = string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860478108)].InnerText.ToLower()) ? new string(node[StringResolver.ResolveString(-1860481690)].InnerText.Where(char.IsLetter).ToArray()).ToLower() + StringResolver.ResolveString(-1860481677) : node[StringResolver.ResolveString(-1860478108)].InnerText.ToLower();

                    string mynetworks = node[StringResolver.ResolveString(-1860481690)].InnerText.Trim();

                    long newnetworksid = Convert.ToInt64(node[StringResolver.ResolveString(-1860478158)].InnerText);

                    // The group is looked up by option set, not by name, so two XML groups that
                    // share an option set map to the same row.
                    DataTable findmynetworks = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860481725), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860478392), mynetworksoptionset) });

                    // The first option set seen for a name is kept unless it was derived with the
                    // suffix; a later, different option set for the same name then replaces it.
                    // For example, "neta"+suffix is replaced by "alpha" when the same name appears
                    // again with "alpha".
                    if (!nameMap.ContainsKey(mynetworks.ToLower()) && !string.IsNullOrWhiteSpace(mynetworksoptionset))
                    {
                        nameMap.Add(mynetworks.ToLower(), mynetworksoptionset);
                    }
                    else if (nameMap.ContainsKey(mynetworks.ToLower()))
                    {
                        string CheckName = string.Empty;
                        nameMap.TryGetValue(mynetworks.ToLower(), out CheckName);
                        if (CheckName.ToLower() != mynetworksoptionset.ToLower() && CheckName.ToLower().Contains(StringResolver.ResolveString(-1860481677)))
                        {
                            nameMap[mynetworks.ToLower()] = mynetworksoptionset.ToLower();
                        }
                    }

                    int GroupId;

                    if (findmynetworks.Rows.Count > 0)
                    {
                        GroupId = findmynetworks.Rows[0].Field<int>(StringResolver.ResolveString(-1860478980));
                    }
                    else
                    {
                        // The numeric literals are spliced into the command text between resolved
                        // fragments; the follow-up scalar query run right after the insert
                        // supplies the id the new group gets in groupMap.
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860481909) + 1 + StringResolver.ResolveString(-1860478344) + 1 + StringResolver.ResolveString(-1860478352),
                                            new IDbDataParameter[]
                                            {
                                                helper.CreateParameter(StringResolver.ResolveString(-1860478392), mynetworksoptionset),
                                                helper.CreateParameter(StringResolver.ResolveString(-1860478393), GenerateCode()),
                                                helper.CreateParameter(StringResolver.ResolveString(-1860478551), mynetworks)
                                            });
                        GroupId = Convert.ToInt32(helper.ExecuteScalar(connection, StringResolver.ResolveString(-1860472708), new IDbDataParameter[0]));
                    }

                    // A repeated XML group id throws here, and the catch at the end of the stage
                    // stops the loop, leaving later groups unmapped so Lookup returns 0 for them.
                    groupMap.Add(newnetworksid, GroupId);

                    try
                    {
                        // Child ids with blank text are skipped. A malformed child list, such as a
                        // missing element or a non-numeric id, is swallowed by the empty catch so
                        // the group itself still counts. Only the first list seen for an id is
                        // kept.
                        if (node[StringResolver.ResolveString(-1860482033)].HasChildNodes)
                        {
                            List<int> BranchNetwork = new List<int>();
                            foreach (XmlNode child in node[StringResolver.ResolveString(-1860482033)].ChildNodes)
                            {
                                string Fornumber = child[StringResolver.ResolveString(-1860478158)].InnerText;
                                if (!string.IsNullOrWhiteSpace(Fornumber))
                                {
                                    BranchNetwork.Add(Convert.ToInt32(Fornumber));
                                }
                            }
                            if (!branchMap.ContainsKey(newnetworksid))
                            {
                                branchMap.Add(newnetworksid, BranchNetwork);
                            }
                        }
                    }
                    catch (Exception) { }

                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }

                Reporter.Invoke(StringResolver.ResolveString(-1860478491), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860482022) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }

            progressBar.Value = 0;
            Progress = 0;
            NextProgress = 100;
            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860481923), 0, string.Empty);

                progressBar.Maximum = ContentItems2.Count;
                long parentCategory = 0L;
                // parentCategory stays 0 when this lookup finds no row, and new categories are
                // then inserted without a link row.
                DataTable categories = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860481979), new IDbDataParameter[]
                {
                    helper.CreateParameter(StringResolver.ResolveString(-1860478551), StringResolver.ResolveString(-1860488302)),
                    helper.CreateParameter(StringResolver.ResolveString(-1860488199), StringResolver.ResolveString(-1860488247))
                });
                if (categories.Rows.Count > 0)
                {
                    parentCategory = categories.Rows[0].Field<int>(StringResolver.ResolveString(-1860478980));
                }

                foreach (XmlNode node in ContentItems2)
                {
                    string categoryName = string.Empty;
                    // The category names are re-read for every node, so a name inserted earlier in
                    // this loop is matched case-insensitively and reused instead of being inserted
                    // twice.
                    categories = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488225));
                    bool Converttypeux = false;
                    foreach (DataRow row in categories.Rows)
                    {
                        if (node[StringResolver.ResolveString(-1860481690)].InnerText.ToLowerInvariant() == row.ItemArray[0].ToString().ToLowerInvariant())
                        {
                            Converttypeux = true;
                            categoryName = row.ItemArray[0].ToString();
                            break;
                        }
                    }

                    // A non-empty name with no match is inserted with a fresh code. The new id is
                    // then read with the same query that RememberMaxId used for this table, taking
                    // the first row's column. A repeated XML id throws on categoryMap.Add and ends
                    // the stage.
                    if (!string.IsNullOrEmpty(node[StringResolver.ResolveString(-1860481690)].InnerText) && !Converttypeux)
                    {
                        categoryName = node[StringResolver.ResolveString(-1860481690)].InnerText;
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488398), new IDbDataParameter[]
                        {
                            helper.CreateParameter(StringResolver.ResolveString(-1860478551), categoryName),
                            helper.CreateParameter(StringResolver.ResolveString(-1860476984), GenerateCode())
                        });
                        categories = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479481));
                        categoryMap.Add(Convert.ToInt32(node[StringResolver.ResolveString(-1860478158)].InnerText), categories.Rows[0].Field<int>(StringResolver.ResolveString(-1860479419)));
                        if (parentCategory > 0L)
                        {
                            // QueryLinkedId requires a row for parentCategory and throws when
                            // there is none, which ends the stage. Otherwise the new category is
                            // linked under it with the value 2.
                            long linkedId = QueryLinkedId(helper, parentCategory);
                            if (linkedId > 0L)
                            {
                                helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488382), new IDbDataParameter[]
                                {
                                    helper.CreateParameter(StringResolver.ResolveString(-1860488477), linkedId),
                                    helper.CreateParameter(StringResolver.ResolveString(-1860488464), Lookup(Convert.ToInt32(node[StringResolver.ResolveString(-1860478158)].InnerText), categoryMap)),
                                    helper.CreateParameter(StringResolver.ResolveString(-1860488498), 2)
                                });
                            }
                        }
                    }

                    // A name that matched an existing category is resolved back to that row's id
                    // by name. A blank name adds no entry, so Lookup later yields 0 for that XML
                    // id.
                    if (!string.IsNullOrEmpty(node[StringResolver.ResolveString(-1860481690)].InnerText) & Converttypeux)
                    {
                        categories = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488495), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860478551), categoryName) });
                        categoryMap.Add(Convert.ToInt32(node[StringResolver.ResolveString(-1860478158)].InnerText), categories.Rows[0].Field<int>(StringResolver.ResolveString(-1860479419)));
                    }

                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }
                Reporter.Invoke(StringResolver.ResolveString(-1860488677), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860488608) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }

            progressBar.Value = 0;
            Progress = 0;
            NextProgress = 100;
            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860488637), 0, string.Empty);

                // Walks the same nodes as the category stage, so each XML id here yields a type
                // entry next to its category entry.
                progressBar.Maximum = ContentItems2.Count;
                foreach (XmlNode node in ContentItems2)
                {
                    string typeName = string.Empty;
                    DataTable Typenaame = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488800));
                    bool typeExists = false;
                    foreach (DataRow row in Typenaame.Rows)
                    {
                        if (node[StringResolver.ResolveString(-1860481690)].InnerText.ToLowerInvariant() == row.ItemArray[0].ToString().ToLowerInvariant())
                        {
                            typeExists = true;
                            typeName = row.ItemArray[0].ToString();
                            break;
                        }
                    }

                    int typeId = 0;
                    if (!string.IsNullOrEmpty(node[StringResolver.ResolveString(-1860481690)].InnerText) && !typeExists)
                    {
                        typeName = node[StringResolver.ResolveString(-1860481690)].InnerText;
                        // Picks any index from 0 to one less than the array length; the chosen
                        // string is stored with the new type.
                        int randomIndex = random.Next(randomValues.Count());
                        // The new id is one more than the first row's value; for example, a value
                        // of 17 gives 18. With no row the id stays 0, and the check after this
                        // branch then adds no mapping and no link for this node.
                        Typenaame = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488803));
                        if (Typenaame.Rows.Count > 0)
                        {
                            typeId = Typenaame.Rows[0].Field<int>(StringResolver.ResolveString(-1860479454)) + 1;
                        }
                        else
                        {
                            typeId = 0;
                        }
                        // The type is inserted with its explicit id, the name, the random pick,
                        // and fixed flag and number values.
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860488915), new IDbDataParameter[]
                        {
                            helper.CreateParameter(StringResolver.ResolveString(-1860489193), typeId),
                            helper.CreateParameter(StringResolver.ResolveString(-1860489115), typeName),
                            helper.CreateParameter(StringResolver.ResolveString(-1860489099), randomValues[randomIndex]),
                            helper.CreateParameter(StringResolver.ResolveString(-1860488477), DBNull.Value),
                            helper.CreateParameter(StringResolver.ResolveString(-1860489151), true),
                            helper.CreateParameter(StringResolver.ResolveString(-1860489122), 1),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487250), DBNull.Value),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487243), false),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487265), 1),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487175), 1),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487229), true),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487211), false),
                            helper.CreateParameter(StringResolver.ResolveString(-1860487366), false)
                        });
                    }
                    else if (!string.IsNullOrEmpty(node[StringResolver.ResolveString(-1860481690)].InnerText) & typeExists)
                    {
                        Typenaame = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487412), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860489115), typeName) });
                        typeId = Typenaame.Rows[0].Field<int>(StringResolver.ResolveString(-1860479454));
                    }

                    // Only a non-zero id is mapped. The link row is inserted only when the check
                    // query finds none for this type id, and it uses the category mapped from the
                    // same XML id.
                    if (typeId != 0)
                    {
                        typeMap.Add(Convert.ToInt32(node[StringResolver.ResolveString(-1860478158)].InnerText), typeId);
                        if (helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487354), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860487530), typeId) }).Rows.Count == 0)
                        {
                            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487430), new IDbDataParameter[]
                            {
                                helper.CreateParameter(StringResolver.ResolveString(-1860488464), Lookup(Convert.ToInt32(node[StringResolver.ResolveString(-1860478158)].InnerText), categoryMap)),
                                helper.CreateParameter(StringResolver.ResolveString(-1860487530), typeId)
                            });
                        }
                    }

                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }
                Reporter.Invoke(StringResolver.ResolveString(-1860487675), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860487581) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            #endregion

            #region Contacts
            progressBar.Value = 0;
            Progress = 0;
            NextProgress = 100;
            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860477256), 0, string.Empty);
                progressBar.Maximum = ContentItems.Count;

                // Polls every 100 ms until all workers have counted themselves finished. The bar
                // shows the number of URLs minus the jobs still queued, and that figure can drop
                // again when a failed job is re-queued. DoEvents pumps pending window messages so
                // the form repaints during the wait.
                while (GetCompletedWorkers() < workerCount && useKeyFile)
                {
                    string title = StringResolver.ResolveString(-1860469063) + (ContentItems.Count - downloadQueue.Count) + StringResolver.ResolveString(-1860487589) + ContentItems.Count + StringResolver.ResolveString(-1860487597);
                    progressBar.Value = ContentItems.Count - downloadQueue.Count;
                    progressBar.Refresh();
                    statusLabel.Text = title;
                    statusLabel.Refresh();
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                // Resets the shared counter so the next run's wait starts from zero.
                SetCompletedWorkers(0);

                statusLabel.Text = string.Empty;

                progressBar.Value = 0;
                progressBar.Maximum = sortnodes.Count;

                int LastSerial = 0;
                // LastSerial is the fallback type id for contacts with a blank type element; it
                // stays 0 when primaryChoice matches no row.
                DataTable SerialChecker = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487757), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860478551), primaryChoice) });
                if (SerialChecker.Rows.Count > 0)
                    LastSerial = SerialChecker.Rows[0].Field<int>(StringResolver.ResolveString(-1860479454));

                // The first row of this result supplies the category for contacts with a blank
                // type element; an empty result makes that lookup throw and ends the stage.
                DataTable defaultCategory = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487735), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860487530), LastSerial) });
                // Run once before and once after the loop, around the inserts that supply the
                // contact id explicitly when extraEnabled is set.
                if (extraEnabled)
                    helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487911), new IDbDataParameter[0]);

                foreach (XmlNode node in sortnodes)
                {
                    long ID = Convert.ToInt64(node[StringResolver.ResolveString(-1860482795)].InnerText);

                    DateTime Creatingdate = DateTime.Now;

                    // TryParse leaves the out value at its default on failure, so the current time
                    // is assigned again explicitly.
                    if (!DateTime.TryParse(node[StringResolver.ResolveString(-1860487824)].InnerText, out Creatingdate))
                    {
                        Creatingdate = DateTime.Now;
                    }

                    object MainPhoneId;

                    if (string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860487869)].InnerText))
                    {
                        MainPhoneId = DBNull.Value;
                    }
                    else
                    {
                        // ResolveParent can insert a row and record a parentMap entry, so this
                        // call has side effects beyond returning the id.
                        MainPhoneId = ResolveParent(helper, Convert.ToInt64(node[StringResolver.ResolveString(-1860487869)].InnerText));
                    }
                    int groupsID;
                    if (string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860487851)].InnerText))
                    {
                        groupsID = LastSerial;
                    }
                    else
                    {
                        // An XML type id missing from typeMap gives 0 here rather than an
                        // exception.
                        groupsID = Lookup(Convert.ToInt32(node[StringResolver.ResolveString(-1860487851)].InnerText), typeMap);
                    }
                    int ifexists = 0;
                    if (extraEnabled)
                    {
                        // With extraEnabled the XML id itself becomes the row id. Convert.ToInt32
                        // throws for ids beyond the int range. If the count query finds the id
                        // already present, the thrown exception ends the whole stage and skips all
                        // remaining contacts.
                        if (Convert.ToInt32(helper.ExecuteScalar(connection, StringResolver.ResolveString(-1860488030), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860487963), ID) })) == 0)
                        {
                            ifexists = Convert.ToInt32(ID);
                            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487947) + 1 + StringResolver.ResolveString(-1860477565), new IDbDataParameter[]
                            {
                                helper.CreateParameter(StringResolver.ResolveString(-1860487963), ifexists),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477545), node[StringResolver.ResolveString(-1860486167)].InnerText),
                                helper.CreateParameter(StringResolver.ResolveString(-1860486169), Creatingdate),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477454), KindToNumber(kindNames[Convert.ToInt64(node[StringResolver.ResolveString(-1860486157)].InnerText)])),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477502), LookupTypeId(Convert.ToInt64(node[StringResolver.ResolveString(-1860486203)].InnerText), phoneTypeMap)),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477481), Lookup(Convert.ToInt64(node[StringResolver.ResolveString(-1860486187)].InnerText), groupMap)),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477639), MainPhoneId),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477686), groupsID)
                            });

                            contactMap.Add(ID, ifexists);
                        }
                        else
                        {
                            throw new Exception(string.Format(StringResolver.ResolveString(-1860486362), ifexists));
                        }
                    }
                    else
                    {
                        // Without extraEnabled the row gets a generated id, read back by the
                        // scalar query that follows the insert.
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860486276) + 1 + StringResolver.ResolveString(-1860477565), new IDbDataParameter[]
                        {
                            helper.CreateParameter(StringResolver.ResolveString(-1860477545), node[StringResolver.ResolveString(-1860486167)].InnerText),
                            helper.CreateParameter(StringResolver.ResolveString(-1860486169), Creatingdate),
                            helper.CreateParameter(StringResolver.ResolveString(-1860477454), KindToNumber(kindNames[Convert.ToInt64(node[StringResolver.ResolveString(-1860486157)].InnerText)])),
                            helper.CreateParameter(StringResolver.ResolveString(-1860477502), LookupTypeId(Convert.ToInt64(node[StringResolver.ResolveString(-1860486203)].InnerText), phoneTypeMap)),
                            helper.CreateParameter(StringResolver.ResolveString(-1860477481), Lookup(Convert.ToInt64(node[StringResolver.ResolveString(-1860486187)].InnerText), groupMap)),
                            helper.CreateParameter(StringResolver.ResolveString(-1860477639), MainPhoneId),
                            helper.CreateParameter(StringResolver.ResolveString(-1860477686), groupsID)
                        });

                        ifexists = Convert.ToInt32(helper.ExecuteScalar(connection, StringResolver.ResolveString(-1860472708), new IDbDataParameter[0]));
                        contactMap.Add(ID, ifexists);
                    }

                    // Each comma-separated piece is cleaned with the pattern and then lower-cased
                    // and trimmed. It is resolved through nameMap to an option set, and linked
                    // with the value 1 when a group with that option set exists. Unknown names
                    // return null from LookupName and are skipped.
                    foreach (var item in node[StringResolver.ResolveString(-1860486650)].InnerText.Split(new char[] { ',' }))
                    {
                        string tosplitc = Regex.Replace(item, StringResolver.ResolveString(-1860486558), string.Empty);
                        if (!string.IsNullOrWhiteSpace(tosplitc))
                        {
                            string spilttomy = LookupName(tosplitc.ToLower().Trim());
                            if (spilttomy != null)
                            {
                                DataTable CheckIfExists = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860481725), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860478392), spilttomy) });
                                if (CheckIfExists.Rows.Count > 0)
                                {
                                    helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860486530), new IDbDataParameter[]
                                    {
                                        helper.CreateParameter(StringResolver.ResolveString(-1860487963), ifexists),
                                        helper.CreateParameter(StringResolver.ResolveString(-1860486673), Convert.ToInt32(CheckIfExists.Rows[0][StringResolver.ResolveString(-1860478980)])),
                                        helper.CreateParameter(StringResolver.ResolveString(-1860484432), 1)
                                    });
                                }
                            }
                        }
                    }

                    // Uses the same element as the type choice: blank falls back to the default
                    // category row, otherwise the category mapped from that XML id, or 0.
                    int categoryId;
                    if (string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860487851)].InnerText))
                    {
                        categoryId = Convert.ToInt32(defaultCategory.Rows[0][StringResolver.ResolveString(-1860479419)]);
                    }
                    else
                    {
                        categoryId = Lookup(Convert.ToInt32(node[StringResolver.ResolveString(-1860487851)].InnerText), categoryMap);
                    }
                    // contactMap[ID] was added just above for this node, so the indexer finds it;
                    // both ids are spliced into the command text.
                    helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860477612) + contactMap[ID] + StringResolver.ResolveString(-1860478344) + categoryId + StringResolver.ResolveString(-1860478352), new IDbDataParameter[0]);

                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }
                if (extraEnabled)
                    helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860486659), new IDbDataParameter[0]);

                Reporter.Invoke(StringResolver.ResolveString(-1860477744), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860477936) + ex.Message + StringResolver.ResolveString(-1860469893) + ex.StackTrace + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            #endregion

            #region Properties
            progressBar.Value = 0;
            Progress = 0;
            NextProgress = 100;
            try
            {
                // The extra text is added to the stage messages only when the share counts as
                // connected and downloads were enabled.
                extraMessage = isShareConnected && useKeyFile ? StringResolver.ResolveString(-1860484178) : string.Empty;
                Reporter.Invoke(StringResolver.ResolveString(-1860486697) + extraMessage + StringResolver.ResolveString(-1860473580), 0, string.Empty);
                progressBar.Maximum = contentCount;
                // Maps each download job id to the database row of the file it produced. A job id
                // that appears twice throws on Add and ends the stage.
                Dictionary<string, int> asdmylist = new Dictionary<string, int>();
                // Read without FileLock because the contact stage has already waited for every
                // worker to finish; without downloads the dictionary is empty after the clear at
                // the start of the run.
                foreach (KeyValuePair<string, FileGroup> prop in filesByHash)
                {
                    //Προσθήκη στο db
                    DataTable CheckIfExistProp = dbHelper.ExecuteQuery(connection, StringResolver.ResolveString(-1860486863), new IDbDataParameter[] { dbHelper.CreateParameter(StringResolver.ResolveString(-1860482267), prop.Key) });

                    int Id = 0;
                    // A hash already stored reuses its row, which is then updated by id; otherwise
                    // a row is inserted and its id read back with the max-id query that
                    // RememberMaxId used for that table.
                    if (CheckIfExistProp.Rows.Count > 0)
                    {
                        Id = CheckIfExistProp.Rows[0].Field<int>(StringResolver.ResolveString(-1860479979));
                        dbHelper.ExecuteQuery(connection, StringResolver.ResolveString(-1860482292), new IDbDataParameter[] { dbHelper.CreateParameter(StringResolver.ResolveString(-1860482239), Id) });
                    }
                    else
                    {
                        dbHelper.ExecuteQuery(connection, StringResolver.ResolveString(-1860482213), new IDbDataParameter[]
                        {
                            dbHelper.CreateParameter(StringResolver.ResolveString(-1860482335), DateTime.Now),
                            dbHelper.CreateParameter(StringResolver.ResolveString(-1860482319), prop.Value.FileName),
                            dbHelper.CreateParameter(StringResolver.ResolveString(-1860482267), prop.Key)
                        });
                        Id = dbHelper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479785)).Rows[0].Field<int>(StringResolver.ResolveString(-1860479979));
                    }

                    foreach (string fileId in prop.Value.Ids)
                    {
                        asdmylist.Add(fileId, Id);
                    }
                }

                foreach (XmlNode node in sortnodes)
                {
                    if (node[StringResolver.ResolveString(-1860477987)] != null && !string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860477987)].InnerText))
                    {
                        // The first property of each contact is inserted with 3 and every later
                        // one with 1; for three properties the values are 3, 1, 1.
                        int networksymbol = 3;
                        foreach (XmlNode xmlq in node.SelectSingleNode(StringResolver.ResolveString(-1860477987)))
                        {
                            long myanag = Convert.ToInt64(node[StringResolver.ResolveString(-1860482795)].InnerText);
                            string property = xmlq[StringResolver.ResolveString(-1860486839)].InnerText;

                            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484311), new IDbDataParameter[]
                            {
                                helper.CreateParameter(StringResolver.ResolveString(-1860484272), GetContactId(myanag)),
                                helper.CreateParameter(StringResolver.ResolveString(-1860477481), Lookup(Convert.ToInt64(xmlq[StringResolver.ResolveString(-1860486843)].InnerText), groupMap)),
                                helper.CreateParameter(StringResolver.ResolveString(-1860484448), property.Replace(StringResolver.ResolveString(-1860486827), StringResolver.ResolveString(-1860486994)).Replace(StringResolver.ResolveString(-1860469071), StringResolver.ResolveString(-1860486994)).Replace(StringResolver.ResolveString(-1860486982), StringResolver.ResolveString(-1860486994)).Replace(StringResolver.ResolveString(-1860469893), StringResolver.ResolveString(-1860486994))),
                                helper.CreateParameter(StringResolver.ResolveString(-1860484432), networksymbol)
                            });
                            networksymbol = 1;
                            // The id read right after the insert ties the file rows below to this
                            // property.
                            int LastId = Convert.ToInt32(helper.ExecuteScalar(connection, StringResolver.ResolveString(-1860472708), new IDbDataParameter[0]));

                            if (useKeyFile)
                            {
                                int propnodeccount = 0;
                                string egro = string.Empty;
                                try
                                {
                                    foreach (XmlNode childnode in xmlq.SelectSingleNode(StringResolver.ResolveString(-1860486990)))
                                    {
                                        // Names of 100 characters or more are replaced by a fixed
                                        // string, and values are cut to their first 255
                                        // characters. For example, a 300-character value keeps
                                        // characters 0 to 254.
                                        string nodename = childnode[StringResolver.ResolveString(-1860487036)].InnerText.Length < 100 ? childnode[StringResolver.ResolveString(-1860487036)].InnerText : StringResolver.ResolveString(-1860486935);
                                        string nodevalue = childnode[StringResolver.ResolveString(-1860486922)].InnerText.Length < 255 ? childnode[StringResolver.ResolveString(-1860486922)].InnerText : childnode[StringResolver.ResolveString(-1860486922)].InnerText.Substring(0, 255);
                                        egro = childnode[StringResolver.ResolveString(-1860481489)].InnerText;

                                        if (nodename != null && nodevalue != null && !string.IsNullOrWhiteSpace(egro))
                                        {
                                            // TryGetValue sets propnodeccount to 0 for an unknown
                                            // job id, so files that were never downloaded add no
                                            // row.
                                            asdmylist.TryGetValue(egro, out propnodeccount);
                                            if (propnodeccount != 0)
                                            {
                                                helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860486969) + 0 + StringResolver.ResolveString(-1860478352), new IDbDataParameter[]
                                                {
                                                    helper.CreateParameter(StringResolver.ResolveString(-1860484590), propnodeccount),
                                                    helper.CreateParameter(StringResolver.ResolveString(-1860484512), LastId),
                                                    helper.CreateParameter(StringResolver.ResolveString(-1860484482), nodename),
                                                    helper.CreateParameter(StringResolver.ResolveString(-1860484543), nodevalue)
                                                });
                                            }
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    Reporter.Invoke(StringResolver.ResolveString(-1860487103) + propnodeccount + StringResolver.ResolveString(-1860485208) + LastId + StringResolver.ResolveString(-1860485190) + egro + exp.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                                    hasErrors = true;
                                }
                            }
                            // Counts properties rather than contacts, matching contentCount as the
                            // bar's maximum; the bar check itself runs once per contact.
                            Progress++;
                        }
                    }

                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }
                Reporter.Invoke(StringResolver.ResolveString(-1860484527) + extraMessage + StringResolver.ResolveString(-1860484703), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860484616) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            #endregion

            #region Related Contacts
            progressBar.Value = 0;
            Progress = 0;
            NextProgress = 100;
            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860485236), 0, string.Empty);
                // The bar covers both loops: one step per contact and one per parentMap entry.
                progressBar.Maximum = sortnodes.Count + parentMap.Count;
                foreach (XmlNode node in sortnodes)
                {
                    long anagraffi = Convert.ToInt64(node[StringResolver.ResolveString(-1860482795)].InnerText);
                    // Every contact gets one relation row to its mapped group, with the value 1
                    // spliced into the command text; an unmapped group gives 0.
                    helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485128) + 1 + StringResolver.ResolveString(-1860478352), new IDbDataParameter[]
                    {
                        helper.CreateParameter(StringResolver.ResolveString(-1860484272), GetContactId(anagraffi)),
                        helper.CreateParameter(StringResolver.ResolveString(-1860484941), Lookup(Convert.ToInt64(node[StringResolver.ResolveString(-1860486187)].InnerText), groupMap))
                    });
                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }

                // parentMap and branchMap are both keyed by XML group id. Each child id of a
                // recorded group is linked under the parent's linked id, using the category mapped
                // from that child id and the value 1.
                foreach (KeyValuePair<long, int> item in parentMap)
                {
                    List<int> children;
                    if (branchMap.TryGetValue(item.Key, out children))
                    {
                        foreach (int child in children)
                        {
                            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485373), new IDbDataParameter[]
                            {
                                helper.CreateParameter(StringResolver.ResolveString(-1860488477), item.Value),
                                helper.CreateParameter(StringResolver.ResolveString(-1860488464), Lookup(child, categoryMap)),
                                helper.CreateParameter(StringResolver.ResolveString(-1860488498), 1)
                            });
                        }
                    }

                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }

                Reporter.Invoke(StringResolver.ResolveString(-1860485471), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860485478) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            #endregion

            #region Phones
            progressBar.Value = 0;
            Progress = 0;
            NextProgress = 100;
            try
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860485110), 0, string.Empty);
                progressBar.Maximum = sortnodes.Count;

                int defaultType = 0;
                // Same lookup as LastSerial in the contact stage, repeated because this stage
                // keeps its own local default.
                DataTable types = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860487757), new IDbDataParameter[] { helper.CreateParameter(StringResolver.ResolveString(-1860478551), primaryChoice) });
                if (types.Rows.Count > 0)
                    defaultType = types.Rows[0].Field<int>(StringResolver.ResolveString(-1860479454));

                foreach (XmlNode node in sortnodes)
                {
                    DateTime Creatingdate = DateTime.Now;
                    if (!DateTime.TryParse(node[StringResolver.ResolveString(-1860487824)].InnerText, out Creatingdate))
                    {
                        Creatingdate = DateTime.Now;
                    }

                    long ID = Convert.ToInt64(node[StringResolver.ResolveString(-1860482795)].InnerText);

                    object MainPhoneId;
                    if (string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860487869)].InnerText))
                    {
                        MainPhoneId = DBNull.Value;
                    }
                    else
                    {
                        // The parentMap entry made during the contact stage already exists, so
                        // this call only returns the linked id unless a new row has to be created.
                        MainPhoneId = ResolveParent(helper, Convert.ToInt64(node[StringResolver.ResolveString(-1860487869)].InnerText));
                    }

                    int typeId;
                    if (string.IsNullOrWhiteSpace(node[StringResolver.ResolveString(-1860487851)].InnerText))
                    {
                        typeId = defaultType;
                    }
                    else
                    {
                        typeId = Lookup(Convert.ToInt32(node[StringResolver.ResolveString(-1860487851)].InnerText), typeMap);
                    }

                    // Only contacts that already have a row here are processed. The first row's id
                    // is passed with the mapped group, date, type and kind values, and the numbers
                    // are spliced into the command text.
                    DataTable phones = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485439) + GetContactId(ID) + StringResolver.ResolveString(-1860485580));
                    if (phones.Rows.Count > 0)
                    {
                        int phoneId = phones.Rows[0].Field<int>(StringResolver.ResolveString(-1860479506));
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485533) + 13 + StringResolver.ResolveString(-1860478344) + 1 + StringResolver.ResolveString(-1860485692) + 1 + StringResolver.ResolveString(-1860483354), new IDbDataParameter[]
                        {
                            helper.CreateParameter(StringResolver.ResolveString(-1860477481), Lookup(Convert.ToInt64(node[StringResolver.ResolveString(-1860486187)].InnerText), groupMap)),
                            helper.CreateParameter(StringResolver.ResolveString(-1860485837), Creatingdate),
                            helper.CreateParameter(StringResolver.ResolveString(-1860483084), GetContactId(ID)),
                            helper.CreateParameter(StringResolver.ResolveString(-1860483376), LookupTypeId(Convert.ToInt64(node[StringResolver.ResolveString(-1860486203)].InnerText), phoneTypeMap)),
                            helper.CreateParameter(StringResolver.ResolveString(-1860485886), typeId),
                            helper.CreateParameter(StringResolver.ResolveString(-1860483529), KindToNumber(kindNames[Convert.ToInt32(node[StringResolver.ResolveString(-1860486157)].InnerText)])),
                            helper.CreateParameter(StringResolver.ResolveString(-1860477639), MainPhoneId),
                            helper.CreateParameter(StringResolver.ResolveString(-1860483553), phoneId)
                        });
                        // The id of the row just written is spliced into a follow-up statement.
                        int IdLast = Convert.ToInt32(helper.ExecuteScalar(connection, StringResolver.ResolveString(-1860472708), new IDbDataParameter[0]));
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860483476) + IdLast + StringResolver.ResolveString(-1860483518), new IDbDataParameter[0]);
                    }

                    Progress++;
                    if (Progress > NextProgress && Progress != progressBar.Maximum)
                    {
                        progressBar.Value = Progress;
                        NextProgress += 100;
                    }
                }
                Reporter.Invoke(StringResolver.ResolveString(-1860483666), 1, StringResolver.ResolveString(-1860480916));
            }
            catch (Exception ex)
            {
                Reporter.Invoke(StringResolver.ResolveString(-1860483602) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            #endregion

            // After any failed stage the log is saved when downloads were enabled, and the user
            // chooses whether RollBack deletes everything added since the maximum ids were
            // recorded.
            if (hasErrors)
            {
                progressBar.Value = 0;
                Reporter.Invoke(StringResolver.ResolveString(-1860483645), 0, StringResolver.ResolveString(-1860469901));
                if (useKeyFile)
                {
                    File.WriteAllText(Directory.GetCurrentDirectory() + StringResolver.ResolveString(-1860485858), GetLog());
                }
                if (MessageBox.Show(StringResolver.ResolveString(-1860483795), StringResolver.ResolveString(-1860483734), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    RollBack(helper);
                }
            }
            else
            {
                // The loops never set the bar to Maximum themselves, so success fills it here.
                progressBar.Value = progressBar.Maximum;
                Reporter.Invoke(StringResolver.ResolveString(-1860483725), 0, StringResolver.ResolveString(-1860480916));
                MessageBox.Show(StringResolver.ResolveString(-1860483748), StringResolver.ResolveString(-1860483945), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        catch (Exception ex)
        {
            progressBar.Value = 0;
            Reporter.Invoke(StringResolver.ResolveString(-1860483843) + ex.Message + StringResolver.ResolveString(-1860469893), 0, StringResolver.ResolveString(-1860469901));
            if (useKeyFile)
            {
                File.WriteAllText(Directory.GetCurrentDirectory() + StringResolver.ResolveString(-1860485858), GetLog());
            }
            if (MessageBox.Show(StringResolver.ResolveString(-1860483795), StringResolver.ResolveString(-1860483734), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                RollBack(helper);
            }
        }
        finally
        {
            // Disconnects only when ConnectShare was called and returned something other than
            // 1219; password-less runs keep connectResult at -1 and skip this.
            if (connectResult != -1 && connectResult != 1219)
            {
                SecureStrings.DisconnectShare(directory);
            }
            connection.Close();
        }
    }

    /// <summary>
    /// Reads the shared counter under workerLock so it never sees a half-finished update.
    /// </summary>
    public static int GetCompletedWorkers()
    {
        lock (workerLock)
        {
            return completedWorkers;
        }
    }

    public static void SetCompletedWorkers(int a)
    {
        lock (workerLock)
        {
            completedWorkers = a;
        }
    }

    /// <summary>
    /// Runs on each worker thread. It takes jobs from downloadQueue until the queue is empty and
    /// stores each distinct body once under a random file name in targetDirectory. Failed jobs are
    /// re-queued until they reach five failures. The finally block always counts the thread as
    /// finished so RunImport's wait can end.
    /// </summary>
    private void DownloadWorker()
    {
        DownloadJob upq;
        WebClient Use = new WebClient();
        // All workers start at about the same time and share prefix, so the suffix check and
        // append are done under the lock; only the first thread appends it.
        lock (workerLock)
        {
            if (!prefix.EndsWith(StringResolver.ResolveString(-1860485767)))
            {
                prefix += StringResolver.ResolveString(-1860485767);
            }
        }
        // The header value is the Base64 of the ASCII bytes of the prefix, a separator and the
        // plain-text key, put into a format string.
        string key = Convert.ToBase64String(Encoding.ASCII.GetBytes(prefix + StringResolver.ResolveString(-1860485772) + SecureStrings.ToPlainText(secureKey)));
        Use.Headers[HttpRequestHeader.Authorization] = string.Format(StringResolver.ResolveString(-1860485812), key);
        try
        {
            string pathurl = string.Empty;
            while (true)
            {
                // A fresh job each pass means the catch block never sees the job from an earlier
                // pass.
                upq = new DownloadJob();
                pathurl = string.Empty;
                try
                {
                    // A false TryDequeue, when another thread took the last job first, simply
                    // loops again; an empty queue ends the thread.
                    if (downloadQueue.Count > 0)
                    {
                        if (downloadQueue.TryDequeue(out upq))
                        {
                            Thread.Sleep(10);
                            byte[] data = Use.DownloadData(upq.Url);
                            if (data != null)
                            {
                                FileGroup toadd = new FileGroup();

                                string file = Guid.NewGuid().ToString();

                                // The hash is written as lower-case hex, so the same bytes always
                                // give the same key in filesByHash.
                                using (var sha1 = new SHA1CryptoServiceProvider())
                                {
                                    StringBuilder sb = new StringBuilder();
                                    using (Stream stream = new MemoryStream(data))
                                    {
                                        foreach (byte b in sha1.ComputeHash(stream))
                                        {
                                            sb.Append(b.ToString(StringResolver.ResolveString(-1860482155)).ToLower());
                                        }
                                    }
                                    pathurl = sb.ToString();
                                }

                                // Checking and writing inside FileLock means two threads with
                                // identical bodies cannot both write a file: the second only adds
                                // its job id to the existing group.
                                lock (FileLock)
                                {
                                    if (filesByHash.ContainsKey(pathurl))
                                    {
                                        filesByHash.TryGetValue(pathurl, out toadd);
                                        toadd.Ids.Add(upq.Id);
                                        filesByHash[pathurl] = toadd;
                                    }
                                    else
                                    {
                                        // A new GUID is drawn until no file of that name exists in
                                        // targetDirectory.
                                        while (File.Exists(targetDirectory + StringResolver.ResolveString(-1860469997) + file))
                                        {
                                            file = Guid.NewGuid().ToString();
                                        }
                                        List<string> idlist = new List<string>();
                                        idlist.Add(upq.Id);

                                        filesByHash.Add(pathurl, new FileGroup(idlist, file));

                                        File.WriteAllBytes(targetDirectory + StringResolver.ResolveString(-1860469997) + file, data);
                                    }
                                }
                            }
                        }
                    }
                    else break;
                }
                catch (Exception exps)
                {
                    // After any failure the client is recreated with the same header. Retries
                    // counts failures: the fifth failure reports the error and drops the job, so
                    // each job gets at most five attempts.
                    Use = new WebClient();
                    Use.Headers[HttpRequestHeader.Authorization] = string.Format(StringResolver.ResolveString(-1860485812), key);
                    upq.Retries = upq.Retries + 1;
                    if (upq.Retries >= 5)
                    {
                        Reporter.Invoke(StringResolver.ResolveString(-1860485796) + exps.Message, 0, StringResolver.ResolveString(-1860469901));
                    }
                    else
                    {
                        downloadQueue.Enqueue(upq);
                    }
                }
            }
        }
        catch (Exception exp)
        {
            Reporter.Invoke(StringResolver.ResolveString(-1860485977) + exp.Message, 0, StringResolver.ResolveString(-1860469901));
        }
        finally
        {
            Use.Dispose();
            // Monitor locks can be re-entered by the thread that holds them, so the nested locks
            // inside the get and set calls do not block, and the read-then-increment happens as
            // one step.
            lock (workerLock)
            {
                SetCompletedWorkers(GetCompletedWorkers() + 1);
            }
        }
    }

    /// <summary>
    /// TryGetValue sets the result to null on a miss, replacing the empty default, so callers test
    /// for null to find unknown names.
    /// </summary>
    private string LookupName(string a)
    {
        string name = string.Empty;
        nameMap.TryGetValue(a.ToLower(), out name);
        return name;
    }

    /// <summary>
    /// Finds the row whose second column matches phoneTypeNames[index] case-insensitively, or
    /// inserts one, and records its id under index in phoneTypeMap. The sort value is one more than
    /// the current maximum, and the parent id is the first row of another query; an empty result
    /// there throws. A new row's id is read back with the max-id query RememberMaxId used for this
    /// table.
    /// </summary>
    private void EnsurePhoneType(DbHelper helper, int index, string description)
    {
        int foundId = 0;
        DataTable CheckIfExistProp = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485990), new IDbDataParameter[0]);
        bool exists = false;
        foreach (DataRow row in CheckIfExistProp.Rows)
        {
            if (phoneTypeNames[index].ToLowerInvariant() == row.ItemArray[1].ToString().ToLowerInvariant())
            {
                exists = true;
                foundId = row.Field<int>(StringResolver.ResolveString(-1860482994));
                break;
            }
        }

        int nextSort = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485946)).Rows[0].Field<int>(StringResolver.ResolveString(-1860486125)) + 1;
        int parentId = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860486045)).Rows[0].Field<int>(StringResolver.ResolveString(-1860482994));

        if (!exists)
        {
            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860492376) + 1 + StringResolver.ResolveString(-1860492439) + 1 + StringResolver.ResolveString(-1860478344) + 1 + StringResolver.ResolveString(-1860478352), new IDbDataParameter[]
            {
                helper.CreateParameter(StringResolver.ResolveString(-1860492422), parentId),
                helper.CreateParameter(StringResolver.ResolveString(-1860492479), phoneTypeNames[index]),
                helper.CreateParameter(StringResolver.ResolveString(-1860476984), GenerateCode()),
                helper.CreateParameter(StringResolver.ResolveString(-1860492464), description),
                helper.CreateParameter(StringResolver.ResolveString(-1860492635), nextSort)
            });
            foundId = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860483011)).Rows[0].Field<int>(StringResolver.ResolveString(-1860482994));
            phoneTypeMap.Add(index, foundId);
            return;
        }
        phoneTypeMap.Add(index, foundId);
    }

    /// <summary>
    /// Draws four random bytes as an unsigned integer u and scales it as 16777216 * (u /
    /// 4294967295), truncating to int. u = 0 gives 0, u = 2147483648 gives 8388608, and the largest
    /// u gives 16777216. The result always lies in 0..16777216, so the loop finishes after one
    /// pass, and the value is then formatted with a fixed format string.
    /// </summary>
    private string GenerateCode()
    {
        using (var rng = new RNGCryptoServiceProvider())
        {
            int value;
            string code;
            do
            {
                byte[] coordination = new byte[4];
                rng.GetBytes(coordination);
                uint checknumger = BitConverter.ToUInt32(coordination, 0);
                value = (int)(1.6777216e+07 * (checknumger / 4.294967295e+09));
                code = string.Format(StringResolver.ResolveString(-1860478288), value);
            } while (value < 0 || value > 16777216);

            return code;
        }
    }

    /// <summary>
    /// Returns 0 for an XML contact id that was never inserted, and that 0 is then passed on as the
    /// contact id.
    /// </summary>
    private int GetContactId(long OldNameid)
    {
        int CurrentValueId = 0;
        contactMap.TryGetValue(OldNameid, out CurrentValueId);
        return CurrentValueId;
    }

    /// <summary>
    /// Shared by every long-keyed map: a miss returns 0 rather than throwing.
    /// </summary>
    private int Lookup(long OldNameid, Dictionary<long, int> map)
    {
        int CurrentValueId = 0;
        map.TryGetValue(OldNameid, out CurrentValueId);
        return CurrentValueId;
    }

    /// <summary>
    /// Splices the id into the query text and takes the first row; a missing row throws, which ends
    /// the calling stage.
    /// </summary>
    private long QueryLinkedId(DbHelper helper, long OldNameid)
    {
        using (DataTable result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484063) + OldNameid.ToString()))
        {
            return result.Rows[0].Field<int>(StringResolver.ResolveString(-1860479203));
        }
    }

    /// <summary>
    /// Maps the XML group id through groupMap, giving 0 if unknown, and looks up the linked row. If
    /// none exists it inserts one and queries again. The pair is recorded in parentMap once per XML
    /// id, and only when the linked id was not among the rows that existed before the run.
    /// </summary>
    private int ResolveParent(DbHelper helper, long OldNameid)
    {
        int linkedId;
        int groupId = Lookup(OldNameid, groupMap);
        DataTable result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484063) + groupId.ToString());
        if (result.Rows.Count > 0)
        {
            linkedId = result.Rows[0].Field<int>(StringResolver.ResolveString(-1860479203));
            if (!parentMap.ContainsKey(OldNameid) && !existingIds.Contains(linkedId))
            {
                parentMap.Add(OldNameid, linkedId);
            }
            return linkedId;
        }
        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484076) + groupId.ToString() + StringResolver.ResolveString(-1860478344) + 1 + StringResolver.ResolveString(-1860478352), new IDbDataParameter[0]);
        result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484063) + groupId.ToString());
        linkedId = result.Rows[0].Field<int>(StringResolver.ResolveString(-1860479203));
        if (!parentMap.ContainsKey(OldNameid) && !existingIds.Contains(linkedId))
        {
            parentMap.Add(OldNameid, linkedId);
        }
        return linkedId;
    }

    private int LookupTypeId(long OldNameid, Dictionary<long, int> map)
    {
        int CurrentValueId = 0;
        map.TryGetValue(OldNameid, out CurrentValueId);
        return CurrentValueId;
    }

    /// <summary>
    /// int-keyed counterpart for typeMap and categoryMap, also returning 0 on a miss.
    /// </summary>
    private int Lookup(int OldNameid, Dictionary<int, int> map)
    {
        int CurrentValueId = 0;
        map.TryGetValue(OldNameid, out CurrentValueId);
        return CurrentValueId;
    }

    /// <summary>
    /// Three kind strings map to 1, 2 and 3, and anything else maps to 2. Because kindNames ends
    /// with two copies of the same string, indexes 3 and 4 both give 3; for example, an XML kind of
    /// 1 gives kindNames[1] and returns 1.
    /// </summary>
    private int KindToNumber(string kind)
    {
        if (kind == StringResolver.ResolveString(-1860482885))
            return 1;
        if (kind == StringResolver.ResolveString(-1860482891))
            return 2;
        if (kind == StringResolver.ResolveString(-1860482944))
            return 3;
        return 2;
    }

    /// <summary>
    /// Any exception from the connect call is swallowed and reported as 0, the same value RunImport
    /// treats as connected.
    /// </summary>
    private int ConnectShare(string path, string user, SecureString secret)
    {
        int result = 0;
        try
        {
            result = SecureStrings.ConnectShare(path, user, secret);
        }
        catch (Exception) { }
        return result;
    }

    /// <summary>
    /// Deletes rows of one table whose column is above the id recorded before the import. A table
    /// without an entry uses 0. A failure is reported, but RollBack still goes on with the other
    /// tables.
    /// </summary>
    private void DeleteNewRows(DbHelper helper, string label, string table, string column)
    {
        try
        {
            Reporter.Invoke(StringResolver.ResolveString(-1860482358) + label + StringResolver.ResolveString(-1860473580), 1, string.Empty);
            int lastId;
            maxIds.TryGetValue(table, out lastId);
            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860482345) + table + StringResolver.ResolveString(-1860482504) + column + StringResolver.ResolveString(-1860482506) + lastId.ToString(), new IDbDataParameter[0]);
            Reporter.Invoke(label + StringResolver.ResolveString(-1860482560), 1, StringResolver.ResolveString(-1860480916));
        }
        catch (Exception ex)
        {
            Reporter.Invoke(StringResolver.ResolveString(-1860482542) + label + StringResolver.ResolveString(-1860482438) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
        }
    }

    /// <summary>
    /// Stores the first row's value of column under table. No row, a failed query or a repeated
    /// table key leaves maxIds unchanged without any report.
    /// </summary>
    private void RememberMaxId(string table, string query, string column, DbHelper helper)
    {
        try
        {
            using (DataTable result = helper.ExecuteQuery(connection, query))
            {
                if (result.Rows.Count > 0)
                {
                    maxIds.Add(table, result.Rows[0].Field<int>(column));
                }
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Deletes new rows from ten of the remembered tables in the order listed, then runs one more
    /// statement: for SQL Server it includes one table's remembered maximum id, and for SQL Server
    /// Compact it is a fixed statement. A missing maximum throws KeyNotFoundException, which the
    /// catch reports.
    /// </summary>
    private void RollBack(DbHelper helper)
    {
        Reporter.Invoke(string.Empty, 0, string.Empty);
        Reporter.Invoke(StringResolver.ResolveString(-1860482443), 0, string.Empty);
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482648), StringResolver.ResolveString(-1860479904), StringResolver.ResolveString(-1860478030));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482650), StringResolver.ResolveString(-1860479433), StringResolver.ResolveString(-1860479419));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482638), StringResolver.ResolveString(-1860479801), StringResolver.ResolveString(-1860479979));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482674), StringResolver.ResolveString(-1860479491), StringResolver.ResolveString(-1860479723));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482672), StringResolver.ResolveString(-1860479408), StringResolver.ResolveString(-1860479506));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482580), StringResolver.ResolveString(-1860479348), StringResolver.ResolveString(-1860479454));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482562), StringResolver.ResolveString(-1860479642), StringResolver.ResolveString(-1860479750));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482599), StringResolver.ResolveString(-1860479125), StringResolver.ResolveString(-1860479297));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482601), StringResolver.ResolveString(-1860479058), StringResolver.ResolveString(-1860478980));
        DeleteNewRows(helper, StringResolver.ResolveString(-1860482781), StringResolver.ResolveString(-1860479029), StringResolver.ResolveString(-1860479203));
        try
        {
            if (AppFlags.UseSqlServer)
            {
                helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860492620) + maxIds[StringResolver.ResolveString(-1860479125)].ToString() + StringResolver.ResolveString(-1860478352), new IDbDataParameter[0]);
            }
            else
            {
                helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860492576), new IDbDataParameter[0]);
            }
        }
        catch (Exception ex)
        {
            Reporter.Invoke(StringResolver.ResolveString(-1860492762) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
        }
        Reporter.Invoke(StringResolver.ResolveString(-1860482754), 0, StringResolver.ResolveString(-1860480916));
    }

    #endregion

    /// <summary>
    /// Holds the job ids that downloaded identical content and the GUID file name it was saved
    /// under in targetDirectory. The parameterless constructor leaves both null.
    /// </summary>
    public sealed class FileGroup
    {
        private List<string> ids;
        private string fileName;

        public FileGroup(List<string> ids, string fileName)
        {
            Ids = ids;
            FileName = fileName;
        }

        public FileGroup()
        {
        }

        public List<string> Ids
        {
            get { return ids; }
            set { ids = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
    }

    /// <summary>
    /// One queued download: the id read next to the URL in the XML, the URL, and how many times it
    /// has failed so far. DownloadWorker drops it on its fifth failure.
    /// </summary>
    public sealed class DownloadJob
    {
        private int retries;
        private string id;
        private Uri url;

        public DownloadJob(string id, Uri url, int retries)
        {
            Retries = retries;
            Id = id;
            Url = url;
        }

        public DownloadJob()
        {
        }

        public int Retries
        {
            get { return retries; }
            set { retries = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public Uri Url
        {
            get { return url; }
            set { url = value; }
        }
    }

    /// <summary>
    /// A plain holder of string properties, with no parsing or checks of its own.
    /// </summary>
    public sealed class ImportRecord
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string TypeId { get; set; }

        public string Email { get; set; }

        public string ParentId { get; set; }

        public string HasChildNodes { get; set; }

        public string ChildNodesCount { get; set; }

        public string RelatedContacts { get; set; }

        public string Phones { get; set; }

        public string BusinessId { get; set; }

        public string CustomProperties { get; set; }

        public string Address { get; set; }

        public string Company { get; set; }

        public string Department { get; set; }

        public string Title { get; set; }

        public string NetworkId { get; set; }
    }
}
