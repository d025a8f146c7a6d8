/// <summary>
/// Copies users, categories, items, entries with attached files, item links and per-item history
/// rows from a SQLite file into a SQL Server or SQL Server Compact database, which is chosen by a
/// global flag. Migrate runs the stages in a fixed order, because later stages translate source ids
/// through the dictionaries that earlier stages fill: userIds, then categoryIds, itemIds and
/// entryIds. Each stage has its own try/catch, so a failure ends only that stage, sets hasErrors,
/// and leaves the later stages running with whatever mappings exist. Before any rows are copied,
/// ten values are read into identitySeeds. If the run fails, the user can choose to have
/// RestoreIdentities write those values back for the same table and column pairs. Progress and
/// outcomes go to the form through the error callback, and a ProgressBar is redrawn at most once
/// per hundred rows.
/// </summary>
internal sealed class SqliteMigrator {
    /// <summary>
    /// Whole source tables, loaded into memory by QueryTableByName at the start of the copy phase
    /// and then walked row by row; sourceItems is walked by three separate stages.
    /// </summary>
    private System.Data.DataTable sourceUsers;
    private System.Data.DataTable sourceLinks;
    private System.Data.DataTable sourceItems;
    private System.Data.DataTable sourceEntries;
    /// <summary>
    /// Receives every status line, through ReportStatus, and the blank reset call at the start of
    /// RestoreIdentities.
    /// </summary>
    private MainForm.ErrorCallback errorCallback;
    /// <summary>
    /// True when attachments may be copied: always when no password is used, otherwise only when
    /// ConnectShare returned 0 or 1219. Entries without copying still migrate, without their files.
    /// </summary>
    private bool copyFiles;
    /// <summary>
    /// Set by any stage's catch block and checked once at the end to choose between the failure
    /// dialog, which offers RestoreIdentities, and the success dialog.
    /// </summary>
    private bool hasErrors;
    /// <summary>
    /// Static, so one connection is shared by all instances. EnsureMemberId, StoreFile,
    /// RememberIdentity and RestoreIdentity run their queries on it, not on the local connection
    /// that Migrate opens.
    /// </summary>
    private static System.Data.IDbConnection sharedConnection;
    /// <summary>
    /// Maps source user id to target user id, whether the user was newly inserted or matched. Other
    /// stages read it through LookupId, which turns an unmapped id into 0.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> userIds = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Maps source entry id to the new target id. The history stage also writes to it through the
    /// indexer, using source item ids as keys, so it replaces any entry stored under the same
    /// number instead of throwing.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> entryIds = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Maps source item id to target item id, filled by the items stage and read through
    /// LookupItemId by the entry, link and history stages.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> itemIds = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Keyed by category name rather than by id, because items refer to their category by name.
    /// LookupCategoryId falls back to 1 for names that are not here.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> categoryIds = new System.Collections.Generic.Dictionary<string, int>();
    /// <summary>
    /// Table name to the value read by RememberIdentity before migrating; RestoreIdentity writes
    /// this value back, using 0 for a table that has no entry.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> identitySeeds = new System.Collections.Generic.Dictionary<string, int>();
    /// <summary>
    /// Fixed pool of 45 candidate values. The category stage copies it and draws one at random for
    /// each new category, preferring values that the target does not already use.
    /// </summary>
    private System.Collections.Generic.List<string> valuePool = new System.Collections.Generic.List<string>(new string[]{StringResolver.ResolveString(-1860473706), StringResolver.ResolveString(-1860473615), StringResolver.ResolveString(-1860473663), StringResolver.ResolveString(-1860473643), StringResolver.ResolveString(-1860473796), StringResolver.ResolveString(-1860473843), StringResolver.ResolveString(-1860473839), StringResolver.ResolveString(-1860473758), StringResolver.ResolveString(-1860473742), StringResolver.ResolveString(-1860473763), StringResolver.ResolveString(-1860480082), StringResolver.ResolveString(-1860480080), StringResolver.ResolveString(-1860480103), StringResolver.ResolveString(-1860480031), StringResolver.ResolveString(-1860480014), StringResolver.ResolveString(-1860480035), StringResolver.ResolveString(-1860480219), StringResolver.ResolveString(-1860480202), StringResolver.ResolveString(-1860480250), StringResolver.ResolveString(-1860480147), StringResolver.ResolveString(-1860480140), StringResolver.ResolveString(-1860480187), StringResolver.ResolveString(-1860480340), StringResolver.ResolveString(-1860480330), StringResolver.ResolveString(-1860480358), StringResolver.ResolveString(-1860480287), StringResolver.ResolveString(-1860480268), StringResolver.ResolveString(-1860480294), StringResolver.ResolveString(-1860480465), StringResolver.ResolveString(-1860480461), StringResolver.ResolveString(-1860480487), StringResolver.ResolveString(-1860480408), StringResolver.ResolveString(-1860480391), StringResolver.ResolveString(-1860480435), StringResolver.ResolveString(-1860480420), StringResolver.ResolveString(-1860480598), StringResolver.ResolveString(-1860480589), StringResolver.ResolveString(-1860480635), StringResolver.ResolveString(-1860480618), StringResolver.ResolveString(-1860480537), StringResolver.ResolveString(-1860480566), StringResolver.ResolveString(-1860480548), StringResolver.ResolveString(-1860480721), StringResolver.ResolveString(-1860480705), StringResolver.ResolveString(-1860480754)});
    /// <summary>
    /// Stores the callback without checking it, so a null callback fails on the first ReportStatus.
    /// </summary>
    internal SqliteMigrator(MainForm.ErrorCallback callback) {
        errorCallback = callback;
    }
    /// <summary>
    /// Runs a SELECT on a connection the caller owns and has opened. CommandTimeout 0 lets the
    /// command wait without a time limit. Any exception from Fill is swallowed: the caller gets the
    /// table as Fill left it, usually empty, with no sign of the error.
    /// </summary>
    public System.Data.DataTable QueryWithConnection(System.Data.SQLite.SQLiteConnection connection, string sql, System.Data.SQLite.SQLiteParameter[] parameters) {
        System.Data.DataTable table = new System.Data.DataTable();
        System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter();
        adapter.SelectCommand = new System.Data.SQLite.SQLiteCommand(sql, connection){CommandTimeout = 0};
        // Each parameter is copied by name and value into a new SQLiteParameter rather than
        // attached as given. The array must not be null; callers pass an empty array when there
        // are none.
        foreach (System.Data.SQLite.SQLiteParameter parameter in parameters) {
            adapter.SelectCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter(parameter.ParameterName, parameter.Value));
        }
        try {
            table = new System.Data.DataTable();
            adapter.Fill(table);
        } catch (System.Exception) {
        }
        adapter.Dispose();
        adapter = null;
        return table;
    }
    /// <summary>
    /// Opens a fresh connection to the file for each call and returns every row of the named table.
    /// A table name cannot be bound as a parameter, so it is appended to the command text. Errors
    /// from Open propagate to the caller, while query errors are hidden by QueryWithConnection.
    /// </summary>
    public System.Data.DataTable QueryTableByName(string databasePath, string tableName) {
        System.Data.DataTable table;
        System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection();
        try {
            // The connection string is the path placed between two fixed pieces; QueryDatabase
            // builds it the same way.
            connection.ConnectionString = StringResolver.ResolveString(-1860480748) + databasePath + StringResolver.ResolveString(-1860480647);
            connection.Open();
            table = QueryWithConnection(connection, StringResolver.ResolveString(-1860480690) + tableName, new System.Data.SQLite.SQLiteParameter[0]);
            connection.Close();
        } finally {
            // Dispose runs in finally, so the connection is released even when Open or the query
            // throws.
            connection.Dispose();
        }
        return table;
    }
    /// <summary>
    /// Same open, query, close and dispose sequence as QueryTableByName, but for arbitrary SQL; the
    /// category stage uses it for its category list.
    /// </summary>
    public System.Data.DataTable QueryDatabase(string databasePath, string sql) {
        System.Data.DataTable table;
        System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection();
        try {
            connection.ConnectionString = StringResolver.ResolveString(-1860480748) + databasePath + StringResolver.ResolveString(-1860480647);
            connection.Open();
            table = QueryWithConnection(connection, sql, new System.Data.SQLite.SQLiteParameter[0]);
            connection.Close();
        } finally {
            connection.Dispose();
        }
        return table;
    }
    /// <summary>
    /// Thin forwarder to the callback. Migrate passes level 0 when a stage starts and for the
    /// overall result, and level 1 for stage outcomes and error lines.
    /// </summary>
    public void ReportStatus(string message, int level, string image) {
        errorCallback.Invoke(message, level, image);
    }
    /// <summary>
    /// Runs the whole migration on the calling thread and reports through ReportStatus and message
    /// boxes instead of returning a result. A missing password, a missing source file or a failed
    /// source check ends it before anything is written. After that, each stage is attempted even
    /// when an earlier one failed.
    /// </summary>
    public void Migrate(DbHelper helper, string sourcePath, string sourceFilesPath, string targetFilesPath, string projectName, System.Windows.Forms.ProgressBar progressBar) {
        // With password mode on, both the plain and the secure password must be non-blank, or the
        // method returns before opening any connection.
        if (MainForm.UsePassword) {
            if (string.IsNullOrWhiteSpace(MainForm.Password) || string.IsNullOrWhiteSpace(SecureStrings.ToPlainText(MainForm.SecurePassword))) {
                ReportStatus(StringResolver.ResolveString(-1860480683), 0, StringResolver.ResolveString(-1860469901));
                return;
            }
        }
        // State from an earlier run on the same instance is cleared here, so ids from a previous
        // run are never reused. identitySeeds is cleared later, just before it is refilled.
        hasErrors = false;
        userIds.Clear();
        entryIds.Clear();
        itemIds.Clear();
        categoryIds.Clear();
        bool sourceReady = false;
        // progress counts the rows of the current stage. The bar is only updated once progress
        // passes nextProgressStep, which then moves up by 100. With 250 rows, the bar is set at
        // rows 101 and 201 only; a stage with 100 rows or fewer never moves it.
        int progress = 0;
        int nextProgressStep = 100;
        System.Data.IDbConnection connection;
        // The target connection is opened outside any try block, so a failure to connect leaves
        // Migrate with an exception and without a status line.
        if (AppFlags.IsSqlServer) {
            connection = new System.Data.SqlClient.SqlConnection(SqlServerConfig.ConnectionString);
            connection.Open();
        } else {
            connection = new System.Data.SqlServerCe.SqlCeConnection(SqlCeConfig.ConnectionString);
            connection.Open();
        }
        // -1 marks that ConnectShare was never called. The finally block at the end relies on this
        // to decide whether to disconnect.
        int shareResult = -1;
        try {
            if (MainForm.UsePassword) {
                shareResult = ConnectShare(targetFilesPath);
                copyFiles = shareResult == 0 || shareResult == 1219;
            } else {
                copyFiles = true;
            }
            // The source check opens the file, runs one non-query statement, and closes it again.
            // Any exception from this, or from the share step above, is reported and ends the run
            // before data is read.
            if (System.IO.File.Exists(sourcePath)) {
                System.Data.SQLite.SQLiteConnection sourceConnection = new System.Data.SQLite.SQLiteConnection(StringResolver.ResolveString(-1860480885) + sourcePath + StringResolver.ResolveString(-1860480866));
                string checkSql = StringResolver.ResolveString(-1860480770);
                ReportStatus(StringResolver.ResolveString(-1860480808), 0, StringResolver.ResolveString(-1860480974));
                sourceConnection.Open();
                System.Data.SQLite.SQLiteCommand checkCommand = new System.Data.SQLite.SQLiteCommand(checkSql, sourceConnection);
                checkCommand.ExecuteNonQuery();
                checkCommand.Dispose();
                sourceConnection.Close();
                sourceReady = true;
                ReportStatus(StringResolver.ResolveString(-1860481010), 1, StringResolver.ResolveString(-1860480916));
            } else {
                ReportStatus(StringResolver.ResolveString(-1860480904), 0, StringResolver.ResolveString(-1860469901));
            }
        } catch (System.Exception ex) {
            ReportStatus(StringResolver.ResolveString(-1860480955) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
            sourceReady = false;
        }
        // Without a usable source, only the target connection is closed and the method returns;
        // the outer finally below is not reached from here.
        if (!sourceReady) {
            connection.Close();
            return;
        }
        try {
            // Each RememberIdentity call reads one value from the target before anything is
            // inserted. A failed call simply leaves that table out, and RestoreIdentity then
            // writes 0 for it.
            identitySeeds.Clear();
            RememberIdentity(StringResolver.ResolveString(-1860479058), StringResolver.ResolveString(-1860479042), StringResolver.ResolveString(-1860478980), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479029), StringResolver.ResolveString(-1860479014), StringResolver.ResolveString(-1860479203), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479125), StringResolver.ResolveString(-1860479110), StringResolver.ResolveString(-1860479297), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479348), StringResolver.ResolveString(-1860479342), StringResolver.ResolveString(-1860479454), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479433), StringResolver.ResolveString(-1860479481), StringResolver.ResolveString(-1860479419), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479408), StringResolver.ResolveString(-1860479584), StringResolver.ResolveString(-1860479506), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479491), StringResolver.ResolveString(-1860479550), StringResolver.ResolveString(-1860479723), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479642), StringResolver.ResolveString(-1860479675), StringResolver.ResolveString(-1860479750), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479801), StringResolver.ResolveString(-1860479785), StringResolver.ResolveString(-1860479979), helper);
            RememberIdentity(StringResolver.ResolveString(-1860479904), StringResolver.ResolveString(-1860479886), StringResolver.ResolveString(-1860478030), helper);
            ReportStatus(StringResolver.ResolveString(-1860478079), 0, StringResolver.ResolveString(-1860480974));
            // All four source tables are read in full here, each over its own short-lived SQLite
            // connection.
            sourceUsers = QueryTableByName(sourcePath, StringResolver.ResolveString(-1860477975));
            sourceLinks = QueryTableByName(sourcePath, StringResolver.ResolveString(-1860477979));
            sourceItems = QueryTableByName(sourcePath, StringResolver.ResolveString(-1860478001));
            sourceEntries = QueryTableByName(sourcePath, StringResolver.ResolveString(-1860477987));
            // User stage: a source user is matched to an existing target user by one string
            // column, or inserted with a new random code. Either way, the source id is recorded in
            // userIds.
            try {
                if (sourceUsers.Rows.Count != 0) {
                    ReportStatus(StringResolver.ResolveString(-1860478166), 0, StringResolver.ResolveString(-1860480974));
                    progressBar.Maximum = sourceUsers.Rows.Count;
                    foreach (System.Data.DataRow userRow in sourceUsers.Rows) {
                        // SQLite integers arrive as long. Convert.ToInt32 throws for values
                        // outside the int range, and Field<long> throws on a null cell; either one
                        // ends the whole user stage.
                        int sourceUserId = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(userRow, StringResolver.ResolveString(-1860478158)));
                        int existingUserId = 0;
                        // Target users are queried again for every source row, so users inserted
                        // earlier in this loop are seen too. The cost grows with source rows times
                        // target rows.
                        System.Data.DataTable users = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860478195), new System.Data.IDbDataParameter[0]);
                        bool found = false;
                        foreach (System.Data.DataRow existingRow in users.Rows) {
                            // The comparison is an ordinal, case-sensitive string equality; two
                            // null values count as a match.
                            if (System.Data.DataRowExtensions.Field<string>(userRow, StringResolver.ResolveString(-1860478108)) == System.Data.DataRowExtensions.Field<string>(existingRow, StringResolver.ResolveString(-1860478108))) {
                                found = true;
                                existingUserId = System.Data.DataRowExtensions.Field<int>(existingRow, StringResolver.ResolveString(-1860478980));
                                break;
                            }
                        }
                        if (!found) {
                            string code;
                            using (System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
                                // Existing codes are fetched once per new user, before the draw
                                // loop starts.
                                System.Data.DataTable codes = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860478096));
                                byte[] buffer = new byte[4];
                                int number;
                                bool taken;
                                do {
                                    random.GetBytes(buffer);
                                    uint value = System.BitConverter.ToUInt32(buffer, 0);
                                    // The random uint is scaled to the range 0 to 16777216 and
                                    // truncated. For example, 2147483648 gives 16777216 ×
                                    // 0.50000000012 ≈ 8388608.000002, which becomes 8388608;
                                    // uint.MaxValue gives exactly 16777216. In practice only a
                                    // collision with an existing code repeats the draw.
                                    number = (int)(1.6777216e+07 * (value / 4.294967295e+09));
                                    // The code is compared as text with the first column of the
                                    // codes query, so this format has to produce the same form the
                                    // target stores.
                                    code = string.Format(StringResolver.ResolveString(-1860478288), number);
                                    taken = false;
                                    foreach (System.Data.DataRow codeRow in codes.Rows) {
                                        if (code == codeRow.ItemArray[0].ToString()) {
                                            taken = true;
                                            break;
                                        }
                                    }
                                } while (number < 0 || number > 16777216 || taken);
                            }
                            // Inserts the user with four bound values: the matching column, the
                            // new code, two source columns joined by a fixed separator, and one
                            // more column. The literal 1 is written into the SQL text in two
                            // places.
                            helper.ExecuteQuery(connection, string.Concat(StringResolver.ResolveString(-1860478322), 1.ToString(), StringResolver.ResolveString(-1860478344), 1.ToString(), StringResolver.ResolveString(-1860478352)), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860478392), System.Data.DataRowExtensions.Field<string>(userRow, StringResolver.ResolveString(-1860478108))), helper.CreateParameter(StringResolver.ResolveString(-1860478393), code), helper.CreateParameter(StringResolver.ResolveString(-1860478551), System.Data.DataRowExtensions.Field<string>(userRow, StringResolver.ResolveString(-1860478555)) + StringResolver.ResolveString(-1860478540) + System.Data.DataRowExtensions.Field<string>(userRow, StringResolver.ResolveString(-1860478580))), helper.CreateParameter(StringResolver.ResolveString(-1860478564), System.Data.DataRowExtensions.Field<string>(userRow, StringResolver.ResolveString(-1860478488)))});
                            // Uses the same query and column as the first RememberIdentity call.
                            // It must run on this connection directly after the insert to read
                            // back the new user's id.
                            System.Data.DataTable inserted = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479042));
                            // A source id that appears twice makes Add throw, which ends the user
                            // stage through the catch below.
                            userIds.Add(sourceUserId, System.Data.DataRowExtensions.Field<int>(inserted.Rows[0], StringResolver.ResolveString(-1860478980)));
                        } else {
                            userIds.Add(sourceUserId, existingUserId);
                        }
                        progress++;
                        if (progress > nextProgressStep) {
                            progressBar.Value = progress;
                            nextProgressStep += 100;
                        }
                    }
                    ReportStatus(StringResolver.ResolveString(-1860478491), 1, StringResolver.ResolveString(-1860480916));
                } else {
                    ReportStatus(StringResolver.ResolveString(-1860478518), 1, StringResolver.ResolveString(-1860469901));
                }
            } catch (System.Exception ex) {
                // The stage's error message is framed by fixed text. Later stages still run, so
                // rows that refer to users not mapped here get id 0 from LookupId.
                ReportStatus(StringResolver.ResolveString(-1860478687) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            // Bar, counter and threshold are reset before each stage, because every stage sets its
            // own Maximum.
            progressBar.Value = 0;
            progress = 0;
            nextProgressStep = 100;
            try {
                // Category stage. It runs only when the source has items, and it builds
                // categoryIds from a separate category query on the source. Names that already
                // exist in the target are reused; new names are inserted with an explicit next id,
                // an owner and a value drawn from the pool.
                if (sourceItems.Rows.Count != 0) {
                    ReportStatus(StringResolver.ResolveString(-1860478719), 0, StringResolver.ResolveString(-1860480974));
                    System.Data.DataTable categories = QueryDatabase(sourcePath, StringResolver.ResolveString(-1860478609));
                    // categoryName is set only when a match is found or a category is inserted. It
                    // is used by the insert and by the lookup for existing names.
                    string categoryName = string.Empty;
                    progressBar.Maximum = categories.Rows.Count;
                    // One working copy of the pool is shared by all categories in this stage.
                    // Values found to be in use are removed from it and stay removed for the later
                    // categories.
                    System.Collections.Generic.List<string> freeValues = new System.Collections.Generic.List<string>(valuePool);
                    foreach (System.Data.DataRow categoryRow in categories.Rows) {
                        System.Data.DataTable existingNames = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860478802));
                        bool exists = false;
                        foreach (System.Data.DataRow nameRow in existingNames.Rows) {
                            if (System.Data.DataRowExtensions.Field<string>(categoryRow, StringResolver.ResolveString(-1860478752)) == nameRow.ItemArray[0].ToString()) {
                                exists = true;
                                categoryName = nameRow.ItemArray[0].ToString();
                                break;
                            }
                        }
                        // Rows with a null or empty name are skipped by both branches below, but
                        // they still count toward progress.
                        string sourceName = System.Data.DataRowExtensions.Field<string>(categoryRow, StringResolver.ResolveString(-1860478752));
                        if (!string.IsNullOrEmpty(sourceName) && !exists) {
                            // The next id is the last stored id plus one, or 0 when the target has
                            // no categories; for example, a last id of 7 gives 8. The query is the
                            // same one the fourth RememberIdentity call runs.
                            System.Data.DataTable lastCategory = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479342));
                            int nextId;
                            if (lastCategory.Rows.Count > 0) {
                                nextId = System.Data.DataRowExtensions.Field<int>(lastCategory.Rows[0], StringResolver.ResolveString(-1860479454)) + 1;
                            } else {
                                nextId = 0;
                            }
                            object ownerId;
                            // LookupId gives 0 for an unmapped owner, and EnsureMemberId then
                            // looks up or creates a row for 0. Any exception, including a null
                            // owner cell, stores DBNull instead.
                            try {
                                ownerId = EnsureMemberId(helper, LookupId(System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(categoryRow, StringResolver.ResolveString(-1860478735))), userIds));
                            } catch {
                                ownerId = System.DBNull.Value;
                            }
                            categoryName = sourceName;
                            string chosenValue;
                            using (System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
                                // Used values are read once per category, so values assigned to
                                // earlier categories in this stage are already included.
                                System.Data.DataTable usedValues = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860478781));
                                byte[] buffer = new byte[4];
                                bool poolExhausted = false;
                                int index;
                                bool used;
                                do {
                                    random.GetBytes(buffer);
                                    uint value = System.BitConverter.ToUInt32(buffer, 0);
                                    // Scales the random number to an index from 0 to Count − 1 and
                                    // truncates it. With 45 values, 2147483648 gives 44 × 0.5 ≈
                                    // 22.00000000001, which is index 22. The last index comes up
                                    // only when the number is uint.MaxValue.
                                    index = (int)((freeValues.Count - 1) * (value / 4.294967295e+09));
                                    chosenValue = freeValues[index];
                                    used = false;
                                    // Each used value that is drawn is removed, so at most one
                                    // rejection per pool value can happen. When the copy runs
                                    // empty, it is refilled from the pool and poolExhausted stops
                                    // further checks, so the next draw is accepted even if already
                                    // used.
                                    if (usedValues.Rows != null && !poolExhausted) {
                                        foreach (System.Data.DataRow usedRow in usedValues.Rows) {
                                            if (chosenValue == usedRow.ItemArray[0].ToString()) {
                                                used = true;
                                                freeValues.Remove(chosenValue);
                                                if (freeValues.Count != 0) {
                                                    break;
                                                }
                                                poolExhausted = true;
                                                freeValues = new System.Collections.Generic.List<string>(valuePool);
                                                break;
                                            }
                                        }
                                    }
                                } while (index < 0 || index > freeValues.Count - 1 || used);
                            }
                            helper.ExecuteQuery(connection, string.Concat(new string[]{StringResolver.ResolveString(-1860478963), 1.ToString(), StringResolver.ResolveString(-1860478344), 1.ToString(), StringResolver.ResolveString(-1860478344), 1.ToString(), StringResolver.ResolveString(-1860478352)}), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860476960), nextId), helper.CreateParameter(StringResolver.ResolveString(-1860476929), categoryName), helper.CreateParameter(StringResolver.ResolveString(-1860476984), chosenValue), helper.CreateParameter(StringResolver.ResolveString(-1860476985), ownerId)});
                            // The last id is read back after the insert rather than assuming that
                            // nextId was stored. categoryIds.Add throws for a name already mapped,
                            // which ends this stage.
                            lastCategory = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479342));
                            categoryIds.Add(categoryName, System.Data.DataRowExtensions.Field<int>(lastCategory.Rows[0], StringResolver.ResolveString(-1860479454)));
                        }
                        if (!string.IsNullOrEmpty(sourceName) && exists) {
                            // For an existing name, the id comes from a lookup by name. No row
                            // makes Rows[0] throw, which ends the stage.
                            System.Data.DataTable existingCategory = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860477143), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860476929), categoryName)});
                            categoryIds.Add(categoryName, System.Data.DataRowExtensions.Field<int>(existingCategory.Rows[0], StringResolver.ResolveString(-1860479454)));
                        }
                        progress++;
                        if (progress > nextProgressStep) {
                            progressBar.Value = progress;
                            nextProgressStep += 100;
                        }
                    }
                    ReportStatus(StringResolver.ResolveString(-1860477081), 1, StringResolver.ResolveString(-1860480916));
                }
            } catch (System.Exception ex) {
                ReportStatus(StringResolver.ResolveString(-1860477118) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            progressBar.Value = 0;
            progress = 0;
            nextProgressStep = 100;
            try {
                // Item stage. Each item is inserted with mapped state, priority, creator, owner
                // and category. Its new id goes into itemIds, and it is then linked to the named
                // project and to its owner by statements built as text.
                if (sourceItems.Rows.Count != 0) {
                    ReportStatus(StringResolver.ResolveString(-1860477256), 0, StringResolver.ResolveString(-1860480974));
                    progressBar.Maximum = sourceItems.Rows.Count;
                    foreach (System.Data.DataRow itemRow in sourceItems.Rows) {
                        int sourceItemId = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(itemRow, StringResolver.ResolveString(-1860478158)));
                        string state = System.Data.DataRowExtensions.Field<string>(itemRow, StringResolver.ResolveString(-1860477310));
                        int priority = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(itemRow, StringResolver.ResolveString(-1860477295)));
                        int sourceUser = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(itemRow, StringResolver.ResolveString(-1860477202)));
                        object ownerId;
                        try {
                            // Same owner resolution as in the category stage: an unmapped user
                            // becomes 0 before EnsureMemberId, and any exception gives DBNull.
                            ownerId = EnsureMemberId(helper, LookupId(System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(itemRow, StringResolver.ResolveString(-1860478735))), userIds));
                        } catch {
                            ownerId = System.DBNull.Value;
                        }
                        // A null category name makes the dictionary lookup in LookupCategoryId
                        // throw, which ends the stage. An unknown name gives 1.
                        int categoryId = LookupCategoryId(System.Data.DataRowExtensions.Field<string>(itemRow, StringResolver.ResolveString(-1860478752)));
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860477199) + 1.ToString() + StringResolver.ResolveString(-1860477565), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860477545), System.Data.DataRowExtensions.Field<string>(itemRow, StringResolver.ResolveString(-1860477468))), helper.CreateParameter(StringResolver.ResolveString(-1860477454), MapPriority(priority)), helper.CreateParameter(StringResolver.ResolveString(-1860477502), MapState(state)), helper.CreateParameter(StringResolver.ResolveString(-1860477481), LookupId(sourceUser, userIds)), helper.CreateParameter(StringResolver.ResolveString(-1860477639), ownerId), helper.CreateParameter(StringResolver.ResolveString(-1860477686), categoryId)});
                        // The new item id is read with the query and column from the third
                        // RememberIdentity call.
                        System.Data.DataTable result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479110));
                        itemIds.Add(sourceItemId, System.Data.DataRowExtensions.Field<int>(result.Rows[0], StringResolver.ResolveString(-1860479297)));
                        // The project id is looked up by name again for every item. If no project
                        // has that name, Rows[0] throws and the item stage stops after this item's
                        // insert.
                        result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860477666), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860477608), projectName)});
                        int projectId = System.Data.DataRowExtensions.Field<int>(result.Rows[0], StringResolver.ResolveString(-1860479419));
                        // Both ids are concatenated into the SQL text rather than bound as
                        // parameters.
                        helper.ExecuteQuery(connection, string.Concat(new string[]{StringResolver.ResolveString(-1860477612), itemIds[sourceItemId].ToString(), StringResolver.ResolveString(-1860478344), projectId.ToString(), StringResolver.ResolveString(-1860478352)}), new System.Data.IDbDataParameter[0]);
                        // ownerId is also written into the text. DBNull.Value becomes an empty
                        // string there, and a null check covers only a plain null reference.
                        helper.ExecuteQuery(connection, string.Concat(new string[]{StringResolver.ResolveString(-1860477794), itemIds[sourceItemId].ToString(), StringResolver.ResolveString(-1860478344), ownerId != null ? ownerId.ToString() : null, StringResolver.ResolveString(-1860478352)}), new System.Data.IDbDataParameter[0]);
                        progress++;
                        if (progress > nextProgressStep) {
                            progressBar.Value = progress;
                            nextProgressStep += 100;
                        }
                    }
                    ReportStatus(StringResolver.ResolveString(-1860477744), 1, StringResolver.ResolveString(-1860480916));
                } else {
                    ReportStatus(StringResolver.ResolveString(-1860477893), 1, StringResolver.ResolveString(-1860469901));
                }
            } catch (System.Exception ex) {
                ReportStatus(StringResolver.ResolveString(-1860477936) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            progressBar.Value = 0;
            progress = 0;
            nextProgressStep = 100;
            try {
                // Entry stage. Each entry is inserted against its mapped item and user. When
                // copying is allowed and both file fields are present, the attachment is stored
                // and linked to the new entry.
                if (sourceEntries.Rows.Count != 0) {
                    ReportStatus(StringResolver.ResolveString(-1860477835), 0, StringResolver.ResolveString(-1860480974));
                    // This fixed note is added to the stage's completion message only when files
                    // are being copied.
                    string filesNote = copyFiles ? StringResolver.ResolveString(-1860484178) : string.Empty;
                    progressBar.Maximum = sourceEntries.Rows.Count;
                    foreach (System.Data.DataRow entryRow in sourceEntries.Rows) {
                        int sourceEntryId = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(entryRow, StringResolver.ResolveString(-1860478158)));
                        int sourceItemId = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(entryRow, StringResolver.ResolveString(-1860484169)));
                        int sourceUser = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(entryRow, StringResolver.ResolveString(-1860477202)));
                        string text = System.Data.DataRowExtensions.Field<string>(entryRow, StringResolver.ResolveString(-1860484217));
                        string type = System.Data.DataRowExtensions.Field<string>(entryRow, StringResolver.ResolveString(-1860484208));
                        string fileTitle = System.Data.DataRowExtensions.Field<string>(entryRow, StringResolver.ResolveString(-1860484123));
                        string fileName = System.Data.DataRowExtensions.Field<string>(entryRow, StringResolver.ResolveString(-1860484157));
                        // LookupItemId gives 0 for an entry whose item was not migrated, and the
                        // insert is attempted with that 0.
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484311), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860484272), LookupItemId(sourceItemId)), helper.CreateParameter(StringResolver.ResolveString(-1860477481), LookupId(sourceUser, userIds)), helper.CreateParameter(StringResolver.ResolveString(-1860484448), text), helper.CreateParameter(StringResolver.ResolveString(-1860484432), MapType(type))});
                        System.Data.DataTable result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479584));
                        entryIds.Add(sourceEntryId, System.Data.DataRowExtensions.Field<int>(result.Rows[0], StringResolver.ResolveString(-1860479506)));
                        // Both file fields must be non-null. An empty string still passes this
                        // check and is used in the path.
                        if (fileTitle != null && fileName != null && copyFiles) {
                            int fileId;
                            // The source path is built from the files root, the source item id,
                            // the source entry id and the file name, joined by fixed separators.
                            // FileMode.Open throws if the file is missing, which ends the entry
                            // stage.
                            using (System.IO.FileStream stream = new System.IO.FileStream(string.Concat(new string[]{sourceFilesPath, StringResolver.ResolveString(-1860469997), sourceItemId.ToString(), StringResolver.ResolveString(-1860469997), sourceEntryId.ToString(), StringResolver.ResolveString(-1860484468), fileName}), System.IO.FileMode.Open)) {
                                fileId = StoreFile(stream, targetFilesPath, helper);
                            }
                            // The stored file id and the new entry id are bound as parameters,
                            // along with the title and name; the literal 0 goes into the SQL text.
                            helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484476) + 0.ToString() + StringResolver.ResolveString(-1860478352), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860484590), fileId), helper.CreateParameter(StringResolver.ResolveString(-1860484512), entryIds[sourceEntryId]), helper.CreateParameter(StringResolver.ResolveString(-1860484482), fileTitle), helper.CreateParameter(StringResolver.ResolveString(-1860484543), fileName)});
                        }
                        progress++;
                        if (progress > nextProgressStep) {
                            progressBar.Value = progress;
                            nextProgressStep += 100;
                        }
                    }
                    ReportStatus(StringResolver.ResolveString(-1860484527) + filesNote + StringResolver.ResolveString(-1860484703), 1, StringResolver.ResolveString(-1860480916));
                } else {
                    ReportStatus(StringResolver.ResolveString(-1860484688), 1, StringResolver.ResolveString(-1860469901));
                }
            } catch (System.Exception ex) {
                ReportStatus(StringResolver.ResolveString(-1860484616) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            progressBar.Value = 0;
            progress = 0;
            nextProgressStep = 100;
            try {
                // Link stage: each source link row is inserted as a pair of the mapped item id and
                // the mapped user id. Either one is 0 when its source was not migrated.
                if (sourceLinks.Rows.Count != 0) {
                    ReportStatus(StringResolver.ResolveString(-1860484820), 0, StringResolver.ResolveString(-1860480974));
                    progressBar.Maximum = sourceLinks.Rows.Count;
                    foreach (System.Data.DataRow linkRow in sourceLinks.Rows) {
                        int sourceItemId = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(linkRow, StringResolver.ResolveString(-1860484169)));
                        int sourceUser = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(linkRow, StringResolver.ResolveString(-1860484850)));
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860484836) + 1.ToString() + StringResolver.ResolveString(-1860478352), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860484272), LookupItemId(sourceItemId)), helper.CreateParameter(StringResolver.ResolveString(-1860484941), LookupId(sourceUser, userIds))});
                        progress++;
                        if (progress > nextProgressStep) {
                            progressBar.Value = progress;
                            nextProgressStep += 100;
                        }
                    }
                    ReportStatus(StringResolver.ResolveString(-1860484991), 1, StringResolver.ResolveString(-1860480916));
                } else {
                    ReportStatus(StringResolver.ResolveString(-1860484896), 1, StringResolver.ResolveString(-1860469901));
                }
            } catch (System.Exception ex) {
                ReportStatus(StringResolver.ResolveString(-1860484911) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            progressBar.Value = 0;
            progress = 0;
            nextProgressStep = 100;
            try {
                // History stage. It walks the source items again and, for each one, adds an entry
                // holding the item's description. It then adds a history row with the item's
                // creation time and current mapped fields, and runs a final statement with the new
                // history id.
                if (sourceItems.Rows.Count != 0) {
                    ReportStatus(StringResolver.ResolveString(-1860485110), 0, StringResolver.ResolveString(-1860480974));
                    progressBar.Maximum = sourceItems.Rows.Count;
                    foreach (System.Data.DataRow historyRow in sourceItems.Rows) {
                        int sourceItemId = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(historyRow, StringResolver.ResolveString(-1860478158)));
                        string state = System.Data.DataRowExtensions.Field<string>(historyRow, StringResolver.ResolveString(-1860477310));
                        int priority = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(historyRow, StringResolver.ResolveString(-1860477295)));
                        int sourceUser = System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(historyRow, StringResolver.ResolveString(-1860477202)));
                        object ownerId;
                        try {
                            ownerId = EnsureMemberId(helper, LookupId(System.Convert.ToInt32(System.Data.DataRowExtensions.Field<long>(historyRow, StringResolver.ResolveString(-1860478735))), userIds));
                        } catch {
                            ownerId = System.DBNull.Value;
                        }
                        // Field<DateTime> throws on a null or non-date cell, which ends this
                        // stage.
                        System.DateTime created = System.Data.DataRowExtensions.Field<System.DateTime>(historyRow, StringResolver.ResolveString(-1860485100));
                        string description = System.Data.DataRowExtensions.Field<string>(historyRow, StringResolver.ResolveString(-1860485017));
                        int categoryId = LookupCategoryId(System.Data.DataRowExtensions.Field<string>(historyRow, StringResolver.ResolveString(-1860478752)));
                        // The literal 3 in the SQL text is the only difference from the entry
                        // inserts above; the item, user and description are bound as parameters.
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860485051) + 3.ToString() + StringResolver.ResolveString(-1860478352), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860483084), LookupItemId(sourceItemId)), helper.CreateParameter(StringResolver.ResolveString(-1860477481), LookupId(sourceUser, userIds)), helper.CreateParameter(StringResolver.ResolveString(-1860483122), description)});
                        System.Data.DataTable result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479584));
                        // The new entry id is stored under the source item id and read back in the
                        // next statement. The indexer overwrites any value already under that
                        // number.
                        entryIds[sourceItemId] = System.Data.DataRowExtensions.Field<int>(result.Rows[0], StringResolver.ResolveString(-1860479506));
                        // created.ToString() uses the current culture's format and is written into
                        // the SQL text, along with the literals 13, 1 and 1. The other seven
                        // values are bound as parameters.
                        helper.ExecuteQuery(connection, string.Concat(new string[]{StringResolver.ResolveString(-1860483115), created.ToString(), StringResolver.ResolveString(-1860483398), 13.ToString(), StringResolver.ResolveString(-1860478344), 1.ToString(), StringResolver.ResolveString(-1860483403), 1.ToString(), StringResolver.ResolveString(-1860483354)}), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860477481), LookupId(sourceUser, userIds)), helper.CreateParameter(StringResolver.ResolveString(-1860483084), LookupItemId(sourceItemId)), helper.CreateParameter(StringResolver.ResolveString(-1860483376), MapState(state)), helper.CreateParameter(StringResolver.ResolveString(-1860483547), categoryId), helper.CreateParameter(StringResolver.ResolveString(-1860483529), MapPriority(priority)), helper.CreateParameter(StringResolver.ResolveString(-1860477639), ownerId), helper.CreateParameter(StringResolver.ResolveString(-1860483553), entryIds[sourceItemId])});
                        result = helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860479886));
                        // Uses the query and column from the last RememberIdentity call to read
                        // back the new history id, which is then concatenated into the follow-up
                        // statement.
                        int historyId = System.Data.DataRowExtensions.Field<int>(result.Rows[0], StringResolver.ResolveString(-1860478030));
                        helper.ExecuteQuery(connection, StringResolver.ResolveString(-1860483476) + historyId.ToString() + StringResolver.ResolveString(-1860483518), new System.Data.IDbDataParameter[0]);
                        progress++;
                        if (progress > nextProgressStep) {
                            progressBar.Value = progress;
                            nextProgressStep += 100;
                        }
                    }
                    ReportStatus(StringResolver.ResolveString(-1860483666), 1, StringResolver.ResolveString(-1860480916));
                } else {
                    ReportStatus(StringResolver.ResolveString(-1860483703), 1, StringResolver.ResolveString(-1860469901));
                }
            } catch (System.Exception ex) {
                ReportStatus(StringResolver.ResolveString(-1860483602) + ex.Message + StringResolver.ResolveString(-1860469893), 1, StringResolver.ResolveString(-1860469901));
                hasErrors = true;
            }
            // After any stage error, the user is asked whether RestoreIdentities should write the
            // remembered values back. Rows already inserted are not removed here.
            if (hasErrors) {
                progressBar.Value = 0;
                ReportStatus(StringResolver.ResolveString(-1860483645), 0, StringResolver.ResolveString(-1860469901));
                if (System.Windows.Forms.MessageBox.Show(StringResolver.ResolveString(-1860483795), StringResolver.ResolveString(-1860483734), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                    RestoreIdentities(helper);
                }
            } else {
                // Success fills the bar and shows a notice that does not require a decision.
                progressBar.Value = progressBar.Maximum;
                ReportStatus(StringResolver.ResolveString(-1860483725), 0, StringResolver.ResolveString(-1860480916));
                System.Windows.Forms.MessageBox.Show(StringResolver.ResolveString(-1860483748), StringResolver.ResolveString(-1860483945), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        } catch (System.Exception ex) {
            progressBar.Value = 0;
            ReportStatus(StringResolver.ResolveString(-1860483843) + ex.Message + StringResolver.ResolveString(-1860469893), 0, StringResolver.ResolveString(-1860469901));
            if (System.Windows.Forms.MessageBox.Show(StringResolver.ResolveString(-1860483795), StringResolver.ResolveString(-1860483734), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                RestoreIdentities(helper);
            }
        } finally {
            // The DisconnectShare call runs for every result other than -1 and 1219. That includes 0,
            // so it runs after a successful ConnectShare. It does not run when no password is
            // used, because shareResult then stays -1.
            if (shareResult != -1 && shareResult != 1219) {
                SecureStrings.DisconnectShare(targetFilesPath);
            }
            connection.Close();
        }
    }
    /// <summary>
    /// Only the second string maps to 1. Every other value, the first string and null included,
    /// maps to 2.
    /// </summary>
    private int MapState(string state) {
        if (state == StringResolver.ResolveString(-1860483879)) {
            return 2;
        }
        if (state == StringResolver.ResolveString(-1860483886)) {
            return 1;
        }
        return 2;
    }
    /// <summary>
    /// Reverses priorities 1 to 3: 1 gives 3, 2 gives 2 and 3 gives 1. Any other number, such as 0
    /// or 5, gives 2.
    /// </summary>
    private int MapPriority(int priority) {
        switch (priority) {
        case 1:
            return 3;
        case 2:
            return 2;
        case 3:
            return 1;
        default:
            return 2;
        }
    }
    /// <summary>
    /// A name missing from categoryIds, including the empty names that the category stage skips,
    /// gives 1. A name actually mapped to 0 also gives 1. A null name throws, because dictionary
    /// keys cannot be null.
    /// </summary>
    private int LookupCategoryId(string name) {
        int id = 0;
        categoryIds.TryGetValue(name, out id);
        if (id == 0) {
            id = 1;
        }
        return id;
    }
    /// <summary>
    /// Returns 0 for any source item that did not get a target id, such as one whose insert failed
    /// before itemIds was updated.
    /// </summary>
    private int LookupItemId(int sourceId) {
        int id = 0;
        itemIds.TryGetValue(sourceId, out id);
        return id;
    }
    /// <summary>
    /// Same lookup as LookupItemId for any int-to-int map; Migrate passes userIds.
    /// </summary>
    private int LookupId(int sourceId, System.Collections.Generic.Dictionary<int, int> map) {
        int id = 0;
        map.TryGetValue(sourceId, out id);
        return id;
    }
    /// <summary>
    /// Returns the row id tied to a user id. It looks the user up first, and if nothing is found it
    /// inserts the user id with the literal 1 and queries again. The second lookup throws if the
    /// insert produced no row, and the callers catch this and use DBNull.
    /// </summary>
    private int EnsureMemberId(DbHelper helper, int userId) {
        System.Data.DataTable table = helper.ExecuteQuery(sharedConnection, StringResolver.ResolveString(-1860484063) + userId.ToString());
        if (table.Rows.Count > 0) {
            return System.Data.DataRowExtensions.Field<int>(table.Rows[0], StringResolver.ResolveString(-1860479203));
        }
        helper.ExecuteQuery(sharedConnection, string.Concat(new string[]{StringResolver.ResolveString(-1860484076), userId.ToString(), StringResolver.ResolveString(-1860478344), 1.ToString(), StringResolver.ResolveString(-1860478352)}), new System.Data.IDbDataParameter[0]);
        table = helper.ExecuteQuery(sharedConnection, StringResolver.ResolveString(-1860484063) + userId.ToString());
        return System.Data.DataRowExtensions.Field<int>(table.Rows[0], StringResolver.ResolveString(-1860479203));
    }
    /// <summary>
    /// Only the first string maps to 1; any other value, null included, maps to 2.
    /// </summary>
    private int MapType(string type) {
        if (type == StringResolver.ResolveString(-1860482165)) {
            return 1;
        }
        if (type == StringResolver.ResolveString(-1860482152)) {
            return 2;
        }
        return 2;
    }
    /// <summary>
    /// Stores an attachment once per distinct content. The SHA-1 of the stream is turned into text
    /// by formatting each byte with a fixed format string, lowercasing it and concatenating the
    /// results. The target is then searched for that checksum. For example, a second entry with the
    /// same bytes finds the first row and, if that file is still in the folder, gets the same file
    /// id with no copy.
    /// </summary>
    private int StoreFile(System.IO.FileStream source, string targetFolder, DbHelper helper) {
        int fileId;
        using (System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider()) {
            System.Text.StringBuilder hash = new System.Text.StringBuilder();
            foreach (byte value in sha1.ComputeHash(source)) {
                hash.Append(value.ToString(StringResolver.ResolveString(-1860482155)).ToLower());
            }
            string checksum = hash.ToString();
            System.Data.DataTable existing = helper.ExecuteQuery(sharedConnection, StringResolver.ResolveString(-1860482068), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860482267), checksum)});
            // A new GUID name is used only when no row has this checksum; otherwise the stored
            // name is reused.
            string storedName = System.Guid.NewGuid().ToString();
            bool copy = true;
            if (existing.Rows.Count != 0) {
                storedName = existing.Rows[0][StringResolver.ResolveString(-1860482254)].ToString();
                if (System.IO.File.Exists(targetFolder + StringResolver.ResolveString(-1860469997) + storedName)) {
                    copy = false;
                }
            }
            if (copy) {
                // ComputeHash read the stream to its end, so it is rewound before copying.
                // FileMode.Create overwrites any file with the same name.
                source.Position = 0L;
                using (System.IO.FileStream target = new System.IO.FileStream(targetFolder + StringResolver.ResolveString(-1860469997) + storedName, System.IO.FileMode.Create)) {
                    source.CopyTo(target);
                }
                source.Close();
                // A row that existed but whose file was missing gets an update keyed by its id
                // after the file is written again.
                if (existing.Rows.Count > 0) {
                    helper.ExecuteQuery(sharedConnection, StringResolver.ResolveString(-1860482292), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860482239), existing.Rows[0][StringResolver.ResolveString(-1860479979)])});
                }
            }
            if (existing.Rows.Count == 0) {
                // A new checksum gets a row with the current local time, the stored name and the
                // checksum. Its id is read with the query and column from the eighth
                // RememberIdentity call.
                helper.ExecuteQuery(sharedConnection, StringResolver.ResolveString(-1860482213), new System.Data.IDbDataParameter[]{helper.CreateParameter(StringResolver.ResolveString(-1860482335), System.DateTime.Now), helper.CreateParameter(StringResolver.ResolveString(-1860482319), storedName), helper.CreateParameter(StringResolver.ResolveString(-1860482267), checksum)});
                fileId = System.Data.DataRowExtensions.Field<int>(helper.ExecuteQuery(sharedConnection, StringResolver.ResolveString(-1860479785)).Rows[0], StringResolver.ResolveString(-1860479979));
            } else {
                fileId = int.Parse(existing.Rows[0][StringResolver.ResolveString(-1860479979)].ToString());
            }
        }
        return fileId;
    }
    /// <summary>
    /// Any exception from the share call is swallowed and 0 is returned. Migrate counts 0 as a
    /// result that allows copying files and needs a disconnect.
    /// </summary>
    private int ConnectShare(string path) {
        int result = 0;
        try {
            result = SecureStrings.ConnectShare(path, MainForm.Password, MainForm.SecurePassword);
        } catch (System.Exception) {
        }
        return result;
    }
    /// <summary>
    /// Stores the first row's column under tableName. No rows, a null value, a duplicate table name
    /// or a failing query are all swallowed, and the table is then left without a remembered value.
    /// </summary>
    private void RememberIdentity(string tableName, string query, string column, DbHelper helper) {
        try {
            using (System.Data.DataTable table = helper.ExecuteQuery(sharedConnection, query)) {
                identitySeeds.Add(tableName, System.Data.DataRowExtensions.Field<int>(table.Rows[0], column));
            }
        } catch (System.Exception) {
        }
    }
    /// <summary>
    /// Writes the remembered value back for one table and column, using 0 if nothing was
    /// remembered. The statement is built from fixed pieces, the table name, the column and the
    /// value. Errors are reported at level 1 rather than thrown, so the remaining tables are still
    /// processed.
    /// </summary>
    private void RestoreIdentity(DbHelper helper, string label, string tableName, string column) {
        try {
            ReportStatus(StringResolver.ResolveString(-1860482358) + label + StringResolver.ResolveString(-1860482339), 1, StringResolver.ResolveString(-1860480974));
            int seed;
            identitySeeds.TryGetValue(tableName, out seed);
            helper.ExecuteQuery(sharedConnection, string.Concat(new string[]{StringResolver.ResolveString(-1860482345), tableName, StringResolver.ResolveString(-1860482504), column, StringResolver.ResolveString(-1860482506), seed.ToString()}), new System.Data.IDbDataParameter[0]);
            ReportStatus(label + StringResolver.ResolveString(-1860482560), 1, StringResolver.ResolveString(-1860480916));
        } catch (System.Exception ex) {
            ReportStatus(string.Concat(new string[]{StringResolver.ResolveString(-1860482542), label, StringResolver.ResolveString(-1860482438), ex.Message, StringResolver.ResolveString(-1860469893)}), 1, StringResolver.ResolveString(-1860469901));
        }
    }
    /// <summary>
    /// The first callback passes empty text and level 0, before any status line. Each of the ten
    /// calls then uses the same table and column pair that a RememberIdentity call used, in a
    /// different order.
    /// </summary>
    private void RestoreIdentities(DbHelper helper) {
        errorCallback.Invoke(string.Empty, 0, string.Empty);
        ReportStatus(StringResolver.ResolveString(-1860482443), 0, StringResolver.ResolveString(-1860480974));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482648), StringResolver.ResolveString(-1860479904), StringResolver.ResolveString(-1860478030));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482650), StringResolver.ResolveString(-1860479433), StringResolver.ResolveString(-1860479419));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482638), StringResolver.ResolveString(-1860479801), StringResolver.ResolveString(-1860479979));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482674), StringResolver.ResolveString(-1860479491), StringResolver.ResolveString(-1860479723));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482672), StringResolver.ResolveString(-1860479408), StringResolver.ResolveString(-1860479506));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482580), StringResolver.ResolveString(-1860479348), StringResolver.ResolveString(-1860479454));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482562), StringResolver.ResolveString(-1860479642), StringResolver.ResolveString(-1860479750));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482599), StringResolver.ResolveString(-1860479125), StringResolver.ResolveString(-1860479297));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482601), StringResolver.ResolveString(-1860479058), StringResolver.ResolveString(-1860478980));
        RestoreIdentity(helper, StringResolver.ResolveString(-1860482781), StringResolver.ResolveString(-1860479029), StringResolver.ResolveString(-1860479203));
        ReportStatus(StringResolver.ResolveString(-1860482754), 0, StringResolver.ResolveString(-1860480916));
    }
}
