/*
 * Wraps one SQLite database file behind a single shared connection, which ConnectDB opens and
 * DisconnectDB closes (the finalizer also calls DisconnectDB). It runs read queries over the
 * backup tables cdbsettings, fileindex, fileversions, backupStatistics and deletedVersions, and it
 * can create and fill a small Files table. Each instance read method builds a command on the
 * shared connection and copies rows into an out collection, dropping rows that fail to convert. It
 * returns false when the connection is null or the query itself throws. Filling Files needs this
 * order: ConnectDB, InitInsert, BeginTransaction, InsertFile calls, then EndTransaction or
 * ForceCommitTransactions, and DeInitInsert at the end. The static Search opens and closes its own
 * connection, and the time-window filters treat -1 as "no bound".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Data.Sql;
using System.Data.SQLite;

namespace NetHelpers
{
    /// <summary>
    /// Holds one connection per instance; the lock serialises connect, disconnect, table creation
    /// and the insert and transaction methods, but the read queries run without it.
    /// </summary>
    public class DBManager
    {
        /// <summary>
        /// Set to true only after Open succeeds and cleared at the start of DisconnectDB;
        /// IsConnected reads it without taking the lock.
        /// </summary>
        private bool _bStarted;
        /// <summary>
        /// Monitor locks are re-entrant, so ForceCommitTransactions can hold this lock and still
        /// call EndTransaction and BeginTransaction, which lock it again.
        /// </summary>
        private readonly object _lockObj = new object();
        /// <summary>
        /// Null until ConnectDB runs; every instance query method checks for null and returns false
        /// before building a command.
        /// </summary>
        private SQLiteConnection _connection;
        private readonly string _dbPath;

        /// <summary>
        /// Receives the running number of rows added to the output list so far, not the number of
        /// rows read.
        /// </summary>
        public delegate void ReadInfoProgress(long numberOfFilesSoFar);
        private ReadInfoProgress _readInfoProgressEvent;

        #region constructors
        /// <summary>
        /// Only stores the path; nothing is opened until ConnectDB or CreateHistoryDB runs.
        /// </summary>
        public  DBManager(string dbPath)
        {
            _dbPath = dbPath;
        }

        /// <summary>
        /// Any exception from closing is swallowed inside DisconnectDB, so finalization does not
        /// throw from here.
        /// </summary>
        ~DBManager()
        {
            this.DisconnectDB();
        }

        public bool IsConnected()
        {
            return _bStarted;
        }

        /// <summary>
        /// Builds a "Data Source" connection string from the stored path and opens it. Any
        /// exception, including one from Open, makes the method return false and leaves _bStarted
        /// false.
        /// </summary>
        public bool ConnectDB()
        {
            try
            {
                lock (_lockObj)
                {
                    SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder();
                    connectionStringBuilder.Add("Data Source",_dbPath);
                    
                    _connection = new SQLiteConnection(connectionStringBuilder.ConnectionString);

                    _connection.Open();

                    // Reached only after Open returned, so IsConnected never reports true for a
                    // connection whose open failed.
                    _bStarted = true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false only if Close or Dispose throws; the flag has already been cleared by
        /// then.
        /// </summary>
        public bool DisconnectDB()
        {
            try
            {
                lock (_lockObj)
                {
                    // Cleared before closing, so IsConnected reports false even when Close throws.
                    _bStarted = false;

                    // Covers a disconnect (or finalizer run) on an instance that never connected.
                    if (null != _connection)
                    {
                        _connection.Close();
                        _connection.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Connection
       
        /// <summary>
        /// Reads back the Files table that InsertFile fills. Date bounds are exclusive and either
        /// one is disabled by -1. For example, startFrom = -1 and endOn = 500 yields "(Date &gt; -1
        /// OR -1 = -1) and (Date &lt; 500 OR 500 = -1)", so only Date &lt; 500 filters.
        /// </summary>
        public  bool ReadFileInfoFromHistoryDB( int limit, int pageCount, long startFrom, long endOn,
                                                out List<FileInfo> outList,bool getLast=false, bool isMigration=false )
        {
            outList = new List<FileInfo>();
            if (null == _connection)
                return false;

            SQLiteCommand command = null;
           
            string selectQuery= string.Format(@"select * from files where (Date > {0} OR {1} = -1) and (Date < {2} OR {3} = -1)"
                                              , startFrom, startFrom,endOn, endOn);

            command = new SQLiteCommand(selectQuery, _connection);
            command.CommandTimeout = 10; //10 seconds

            try
            {
                using (SQLiteDataReader queryReader = command.ExecuteReader())
                {
                    if (queryReader == null)
                        return false;

                    while (queryReader.Read())
                    {
                        FileInfo add = new FileInfo();
                        // Per-row guard: a row whose Path or Date cannot be read as the expected
                        // type is dropped and the loop moves on to the next row.
                        try
                        {
                            add.FilePath = queryReader.GetString(queryReader.GetOrdinal("Path"));
                            // Date is read as a Windows file time in UTC, so values written
                            // through InsertFile must use that form to come back as the right
                            // DateTime.
                            add.BackupDate = DateTime.FromFileTimeUtc(queryReader.GetInt64(queryReader.GetOrdinal("Date")));

                            outList.Add(add);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // An empty table still returns true with an empty list; false means the command
                // itself failed.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return when the reader is null.
                if (command != null)
                {
                    command.Dispose();
                }
            }
        }

        /// <summary>
        /// Produces one entry per backup run in cdbsettings, keyed by run number. The indexer
        /// assignment means a repeated run number overwrites the earlier date instead of throwing.
        /// </summary>
        public bool ListBackupRuns(out Dictionary<int, DateTime> backupRuns)
        {
            backupRuns = new Dictionary<int, DateTime>();

            if (null == _connection)
                return false;

            SQLiteCommand command = null;

            string selectQuery = "select ibackuprun as BackupRun, backupStartTime as BackupDate from cdbsettings;";

            command = new SQLiteCommand(selectQuery, _connection);
            command.CommandTimeout = 10; //10 seconds

            try
            {
                using (SQLiteDataReader queryReader = command.ExecuteReader())
                {
                    if (queryReader == null)
                        return false;

                    while (queryReader.Read())
                    {
                        try
                        {
                            int runId = queryReader.GetInt32(queryReader.GetOrdinal("BackupRun"));
                            // The start time goes through Helpers.CTimeToDate, the same conversion
                            // that ReadFileInfo and GetBackupRuns use for cdbsettings times.
                            DateTime backupDate = Helpers.CTimeToDate(queryReader.GetInt64(queryReader.GetOrdinal("BackupDate")));

                            backupRuns[runId] = backupDate;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }
            }
        }


        /// <summary>
        /// Wraps the private delegate so that callers can only subscribe or unsubscribe; only
        /// ReadFileInfo raises it.
        /// </summary>
        public event ReadInfoProgress ReadInfoProgressEvent
        {
            add { _readInfoProgressEvent += value; }
            remove { _readInfoProgressEvent -= value; }
        }

        /// <summary>
        /// In normal mode, returns one entry per file version whose run started after startFrom and
        /// ended before endOn, so a run must lie strictly inside the window; -1 disables either
        /// bound as in ReadFileInfoFromHistoryDB. Entries carry path, version id and run start
        /// date. Files with flag bit 4 are excluded both by the join and again per row.
        /// </summary>
        public bool ReadFileInfo(int limit, int pageCount,long startFrom, long endOn, out List<FileInfo> outList ,bool getLast=false, bool isMigration=false)
        {
            outList = new List<FileInfo>();
            if (null == _connection)
                return false;

            SQLiteCommand command = null;
           
            string selectQuery= string.Format(@"select f.source as FilePath, v.fileverid as FileId, s.backupStartTime as BackupDate, f.flags from fileindex f join fileversions v on v.indexuuid = f.uuid and (f.flags & 4) <> 4 join cdbsettings s on v.iBackupRun = s.iBackupRun where (s.backupStartTime > {0} OR {1} = -1) and (s.backupEndTime < {2} OR {3} = -1)"
                                              , startFrom, startFrom,endOn, endOn);

            // The migration query has no time filter, so startFrom and endOn have no effect, and
            // it returns the run number instead of the run start time.
            if (isMigration)
            {
                selectQuery = @"select f.source as FilePath, v.fileverid as FileId, v.ibackuprun as BackupRun, f.flags from fileindex f join fileversions v on v.indexuuid = f.uuid and (f.flags & 4) <> 4";
            }

            command = new SQLiteCommand(selectQuery, _connection);
            command.CommandTimeout = 10; //10 seconds

            try
            {
                using (SQLiteDataReader queryReader = command.ExecuteReader())
                {
                    if (queryReader == null)
                        return false;

                    // Counts only rows actually added; rows skipped by the flag test or by a read
                    // error do not advance it.
                    long counter = 0;

                    while (queryReader.Read())
                    {
                        FileInfo add = new FileInfo();
                        try
                        {
                            // A null flags value throws here, and the row is dropped by the catch
                            // below.
                            int flags = queryReader.GetInt32(queryReader.GetOrdinal("flags"));
                            if ((flags & 4) == 4)   // FILEINDEX_FLAGS_PRIV_EXCLUDED
                                continue;
                            
                            add.FilePath = queryReader.GetString(queryReader.GetOrdinal("FilePath"));
                            // Migration rows get backupRun and leave BackupDate at its default;
                            // normal rows do the reverse. FileVersionID is filled in both modes.
                            if (isMigration)
                            {
                                add.backupRun = queryReader.GetInt32(queryReader.GetOrdinal("BackupRun"));
                            }
                            else
                            {
                                add.BackupDate = Helpers.CTimeToDate(queryReader.GetInt64(queryReader.GetOrdinal("BackupDate")));
                            }

                            add.FileVersionID = queryReader.GetInt64(queryReader.GetOrdinal("FileId"));

                            outList.Add(add);

                            counter++;

                            // Fires on every thousandth added row. With 2500 rows, subscribers see
                            // 1000 and 2000 here and then 2500 from the final call below.
                            if (null != _readInfoProgressEvent &&
                                (counter % 1000) == 0)
                            {
                                _readInfoProgressEvent(counter);        // 1K
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }


                    // Always reports the final total once, even when zero rows were added. With
                    // exactly 2000 rows, 2000 is reported twice.
                    if (null != _readInfoProgressEvent)
                    {
                        _readInfoProgressEvent(counter);
                    }
         
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }

            }
        }

        /// <summary>
        /// Uses the same joins and window test as ReadFileInfo in normal mode, so the count matches
        /// the rows it would return, minus any it drops on read errors. If TotalCount cannot be
        /// read, count stays 0 and the method still returns true.
        /// </summary>
        public bool GetFilesCount(long startFrom, long endOn, out long count)
        {
            count = 0;
            if (null == _connection)
                return false;

            SQLiteCommand command = null;

            string selectQuery = string.Format(@"select count(*) as TotalCount from fileindex f inner join fileversions v on v.indexuuid = f.uuid and (f.flags & 4) <> 4 inner join cdbsettings s on v.iBackupRun = s.iBackupRun where (s.backupStartTime > {0} OR {1} = -1) and (s.backupEndTime < {2} OR {3} = -1)"
                                              , startFrom, startFrom, endOn, endOn);

            command = new SQLiteCommand(selectQuery, _connection);

            try
            {
                using (SQLiteDataReader queryReader = command.ExecuteReader())
                {
                    while (queryReader.Read())
                    {
                        try
                        {
                            count = queryReader.GetInt64(queryReader.GetOrdinal("TotalCount"));
                        }
                        catch (Exception)
                        {
                            count = 0;
                        }
                    }

                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }

            }
        }

        /// <summary>
        /// Returns one RunInfo per cdbsettings row whose start and end fall strictly inside the
        /// window, with -1 disabling a bound. Each entry pairs the converted start time with
        /// totalSize.
        /// </summary>
        public bool GetBackupRuns(long startFrom, long endOn, out List<RunInfo> backupRuns)
        {
            backupRuns = new List<RunInfo>();
            if (null == _connection)
                return false;

            SQLiteCommand command = null;

            string selectQuery = string.Format(@"select backupstartTime as StartDate, totalSize from cdbsettings where (backupStartTime > {0} OR {1} = -1) and (backupEndTime < {2} OR {3} = -1)"
                                              , startFrom, startFrom, endOn, endOn);

            command = new SQLiteCommand(selectQuery, _connection);

            try
            {
                using (SQLiteDataReader queryReader = command.ExecuteReader())
                {
                    while (queryReader.Read())
                    {
                        try
                        {
                            RunInfo runInfo = new RunInfo()
                            {
                                StartTime = Helpers.CTimeToDate(queryReader.GetInt64(queryReader.GetOrdinal("StartDate"))),
                                RunSize = (UInt64)queryReader.GetInt64(queryReader.GetOrdinal("totalSize"))
                            };

                            backupRuns.Add(runInfo);

                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }

            }
        }

        /// <summary>
        /// Keys the result by profileID, not by the row's id column. Dictionary.Add throws on a
        /// repeated profileID, and the per-row catch swallows it, so the first row read for a
        /// profile is kept and later ones are dropped.
        /// </summary>
        public bool GetStatistics(out Dictionary<int, StatisticObject> backupStatistics)
        {
            backupStatistics = new Dictionary<int, StatisticObject>();

            if (null == _connection)
                return false;

            SQLiteCommand command = null;
            
            try
            {
                string selectQuery = @"select * from backupStatistics";
                command = new SQLiteCommand(selectQuery, _connection);

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        try
                        {
                            StatisticObject statObject = new StatisticObject()
                                                         {
                                                             ID = reader.GetInt32(reader.GetOrdinal("id")),
                                                             ProfileId = reader.GetInt32(reader.GetOrdinal("profileID")),
                                                             ProfileName = reader.GetString(reader.GetOrdinal("profileName")),
                                                             GUIName = reader.GetString(reader.GetOrdinal("GUIName")),

                                                             Size = (UInt64)reader.GetInt64(reader.GetOrdinal("size")),
                                                             CompSize = (UInt64)reader.GetInt64(reader.GetOrdinal("compressed_size")),
                                                             TotalItems = (UInt64)reader.GetInt64(reader.GetOrdinal("totalitems")),
                                                             NewItems = (UInt64)reader.GetInt64(reader.GetOrdinal("newitems")),
                                                             UpdatedItems = (UInt64)reader.GetInt64(reader.GetOrdinal("updateditems")),
                                                             DeletedItems = (UInt64)reader.GetInt64(reader.GetOrdinal("deleteditems")),
                                                             TotalSizePurge = (UInt64)reader.GetInt64(reader.GetOrdinal("totalsize_purge")),
                                                             TotalSizePurgeComp = (UInt64)reader.GetInt64(reader.GetOrdinal("totalsize_purge_c")),
                                                             AllTotalItems = (UInt64)reader.GetInt64(reader.GetOrdinal("alltotalitems")),
                                                             TotalSizeAll = (UInt64)reader.GetInt64(reader.GetOrdinal("totalsize_all")),
                                                             TotalSizeCompAll = (UInt64)reader.GetInt64(reader.GetOrdinal("totalsize_comp_all")),
                                                             TotalSizeUniqueAll = (UInt64)reader.GetInt64(reader.GetOrdinal("totalsize_unique_all")),
                                                             TotalSizeRemoved = (UInt64)reader.GetInt64(reader.GetOrdinal("totalsize_Removed"))
                                                         };

                            backupStatistics.Add(statObject.ProfileId, statObject);


                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }

            }

        }


        /// <summary>
        /// Sums, over every profile returned by GetStatistics, the unique size minus the removed
        /// size. It fails only when GetStatistics fails, and rows that GetStatistics skipped simply
        /// add nothing.
        /// </summary>
        public bool GetTotalBackupSize(out UInt64 BackupSize)
        {
            BackupSize = 0;
            Dictionary<int, StatisticObject> myStat;

            if (!GetStatistics(out myStat))
                return false;

            foreach (KeyValuePair<int, StatisticObject> data in myStat)
            {
                // Subtraction is done only when unique size exceeds removed size, so the unsigned
                // difference can never wrap. Example: unique 500 and removed 700 add 0, not a
                // wrapped value.
                BackupSize += (data.Value.TotalSizeUniqueAll>data.Value.TotalSizeRemoved) ? data.Value.TotalSizeUniqueAll - data.Value.TotalSizeRemoved : 0;
            }

            return true;
        }


        /// <summary>
        /// MAX always yields exactly one row. On an empty table that value is NULL, so GetInt32
        /// throws, the catch sets 0, and the method still returns true; a result of 0 therefore
        /// does not distinguish "no runs" from run 0.
        /// </summary>
        public bool GetLastBackupRun(out int BackupRun)
        {
            BackupRun = 0;

            if (null == _connection)
                return false;

            SQLiteCommand command = null;

            try
            {
                string selectQuery = @"select MAX(iBackupRun) as 'LastBackupRun' from cdbSettings;";
                command = new SQLiteCommand(selectQuery, _connection);

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader == null)
                        return false;
                    
                    while (reader.Read())
                    {
                        try
                        {
                            BackupRun = reader.GetInt32(reader.GetOrdinal("LastBackupRun"));

                        }
                        catch (Exception)
                        {
                            BackupRun = 0;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }
            }

        }

        /// <summary>
        /// Takes totalsize from the highest-numbered run whose totalSize is positive, so later runs
        /// recorded with size 0 are passed over. If no run qualifies, the subquery is NULL, no row
        /// matches, and LastSize stays 0 with a true result.
        /// </summary>
        public bool GetLastBackupSize(out UInt64 LastSize)
        {
            LastSize = 0;

            if (null == _connection)
                return false;

            SQLiteCommand command = null;
            
            try
            {
                string selectQuery = @"select totalsize as LastBackupSize from cdbSettings where iBackupRun = (select MAX(iBackupRun) from cdbSettings where totalSize>0)";
                command = new SQLiteCommand(selectQuery, _connection);

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader == null)
                        return false;

                    while (reader.Read())
                    {
                        try
                        {
                            LastSize = (UInt64)reader.GetInt64(reader.GetOrdinal("LastBackupSize"));

                        }
                        catch (Exception)
                        {
                            LastSize = 0;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }
            }

        }
 


        /// <summary>
        /// Static, so it does not use or change any instance connection. It matches the name in
        /// FileIndexSearch and returns at most 1000 distinct version rows, skipping versions whose
        /// vflags contain bit 65536.
        /// </summary>
        public static List<TimelineFile> Search(string fileName,string dbPath)
        {
            List<TimelineFile> result = new List<TimelineFile>();
            try
            {
                SQLiteConnection con = new SQLiteConnection("Data Source=" + dbPath + ";");
                SQLiteCommand cmd = new SQLiteCommand(
                    "SELECT distinct F.source,f.uuid,v.modificationDate,v.realSize,v.iBackupRun,v.versionNum FROM fileversions v JOIN FileIndex F ON  F.uuid = V.indexuuid JOIN FileIndexSearch S on f.uuid = S.uuid WHERE S.name match @name AND NOT(v.vflags & 65536) LIMIT 1000", con);
                // The trailing "*" turns the full-text MATCH into a prefix search, so "rep" also
                // finds "report"; the value is bound as a parameter rather than spliced into the
                // SQL.
                cmd.Parameters.AddWithValue("@name", fileName + "*");
                con.Open();

                try
                {
                    // CloseConnection makes disposing the reader close the connection, and the
                    // finally below closes it again on every path.
                    using (SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            // Columns are read by position in SELECT order: 0 source, 1 uuid, 2
                            // modificationDate, 3 realSize, 4 iBackupRun, 5 versionNum. The run
                            // number goes in the fifth constructor slot and 0 in the seventh, the
                            // reverse of GetDeletedItems. A cast that does not match the stored
                            // type ends the loop, and the rows collected so far are returned.
                            result.Add(new TimelineFile((long)reader[1], (long)reader[3], (long)reader[2], reader[0].ToString(), (long)reader[4], (Int64)reader[5],0));

                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    con.Close();
                }


                // The list is returned on every path, possibly empty, never null.
                return result;
            }
            catch (SQLiteException)
            {
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// For each file, the subquery finds its highest version number among versions with vflags
        /// not equal to 65536. That version is joined back and kept only if deletedVersions has an
        /// entry for it in the same or a later run, and only if the file's flags lack bits 4,
        /// 262144 and 524288. The outer GROUP BY keeps one row per file uuid.
        /// </summary>
        public bool GetDeletedItems(out List<TimelineFile> result)
        {
            result = new List<TimelineFile>();
            try
            {
                if (null == _connection)
                    return false;


                // The command uses the shared connection but is disposed by the finally below
                // whatever the outcome.
                SQLiteCommand cmd = new SQLiteCommand("SELECT  F.source as Path,f.uuid as UUID,v.versionnum as VerNum,v.modificationdate as MD ,v.realsize as Size, v.iBackupRun as BackupRun FROM ( select indexuuid, MAX(versionNum) versionNum, MAX(iBackupRun) iBackupRun from fileversions WHERE vflags <> 65536 group by indexuuid ) m inner join fileversions v on m.indexuuid=v.indexuuid AND m.versionNum = v.versionNum JOIN FileIndex F ON  F.uuid = V.indexuuid JOIN deletedVersions d ON (d.fileVerID = v.fileVerID and d.ibackuprun >= v.ibackuprun) WHERE  NOT(v.vflags & 65536) AND NOT(f.flags & 4) AND NOT(f.flags & 262144) AND NOT(f.flags & 524288)GROUP BY f.uuid ", this._connection);

                try
                { 
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string path = reader.GetString(reader.GetOrdinal("Path"));
                            long uuid = reader.GetInt64(reader.GetOrdinal("UUID"));
                            int verNum = reader.GetInt32(reader.GetOrdinal("VerNum"));
                            long md = reader.GetInt64(reader.GetOrdinal("MD"));
                            long size = reader.GetInt64(reader.GetOrdinal("Size"));
                            // The version's run number goes in the last constructor argument and 0
                            // in the fifth, unlike Search, which puts the run number fifth.
                            int iteration = reader.GetInt32(reader.GetOrdinal("BackupRun"));

                            result.Add(new TimelineFile(uuid, size, md, path, 0, verNum,iteration));

                        }
                    }
                }
                catch
                {
                    // A failure partway through returns false, but result keeps any rows added
                    // before the failure.
                    return false;
                }
                finally
                {
                    cmd.Dispose();
                }
                return true;
            }
            catch (SQLiteException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Creates the database file if needed and the Files table through its own short-lived
        /// connection, so it works before ConnectDB. IF NOT EXISTS makes repeated calls harmless,
        /// and an empty path returns false without touching disk.
        /// </summary>
        public bool CreateHistoryDB()
        {
            try
            {
                lock (_lockObj)
                {
                    if (string.IsNullOrEmpty(_dbPath))
                    {
                        return false;
                    }
                    // This uses a short-lived connection separate from _connection. bOpened only
                    // tracks whether that connection is open so it gets closed on failure; IsConnected
                    // keeps telling of _connection alone.
                    bool bOpened = false;


                    SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder();
                    connectionStringBuilder.Add("Data Source", _dbPath);

                    SQLiteConnection con = new SQLiteConnection(connectionStringBuilder.ConnectionString);
                    try
                    {
                        con.Open();
                        bOpened = true;
                        SQLiteCommand cmd = new SQLiteCommand(con);
                        // FileID INTEGER PRIMARY KEY is SQLite's rowid alias, so inserting an
                        // existing FileId fails. The column order here fixes the meaning of the
                        // positional VALUES list in InitInsert.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS Files (FileID INTEGER PRIMARY KEY, Path TEXT, Name Text, Date INTEGER);";
                        cmd.ExecuteNonQuery();
                        con.Close();
                        // Returning from inside the lock still releases it; true means only that
                        // the CREATE statement ran.
                        return true;
                    }
                    catch (Exception)
                    {
                        
                    }
                    if (bOpened)
                        con.Close();

                }
            }
            catch (Exception)
            {

            }

            return false;


            
        }

        #endregion

        #region update

        /// <summary>
        /// Created once by InitInsert and reused by every InsertFile call, which only changes their
        /// Value before executing.
        /// </summary>
        SQLiteParameter _pathParam;
        SQLiteParameter _nameParam;
        SQLiteParameter _dateParam;
        SQLiteParameter _FileIdParam;
        SQLiteCommand _insertCommand;

        
        /// <summary>
        /// Counts successful InsertFile calls since the last reset. EndTransaction clears it after
        /// a commit, and ForceCommitTransactions uses it to decide whether anything is pending.
        /// </summary>
        int _queryCount;

        public int QueryCount
        {
            get { return _queryCount; }
        }

        public void ResetCount()
        {
            _queryCount = 0;
        }
        
        /// <summary>
        /// Disposes the prepared insert command; a later InsertFile needs InitInsert to run again
        /// first.
        /// </summary>
        public void DeInitInsert()
        {
            lock (_lockObj)
            {
                try
                {
                    if (_insertCommand != null)
                    {
                        _insertCommand.Dispose();
                    }
                }
                catch (Exception)
                {

                }
            }
        }
   
        /// <summary>
        /// Binds the insert to _connection as it is when called, so it must follow ConnectDB and be
        /// repeated after any reconnect. If InsertFile runs before this, its parameter fields are
        /// null, the call throws inside its catch, and it returns false.
        /// </summary>
        public void InitInsert()
        {
            lock (_lockObj)
            {
                // The VALUES list is positional, so its order must follow the Files columns:
                // FileID, Path, Name, Date.
                _insertCommand = new SQLiteCommand( "INSERT INTO Files values(@FileId, @Path, @Name, @Date);", _connection);

                _pathParam = _insertCommand.CreateParameter();
                _pathParam.ParameterName = "@Path";
                _insertCommand.Parameters.Add(_pathParam);

                _nameParam = _insertCommand.CreateParameter();
                _nameParam.ParameterName = "@Name";
                _insertCommand.Parameters.Add(_nameParam);

                _dateParam = _insertCommand.CreateParameter();
                _dateParam.ParameterName = "@Date";
                _insertCommand.Parameters.Add(_dateParam);

                _FileIdParam = _insertCommand.CreateParameter();
                _FileIdParam.ParameterName = "@FileId";
                _insertCommand.Parameters.Add(_FileIdParam);
            }
        }

        /// <summary>
        /// Null path or name is stored as an empty string. Any failure, such as a repeated FileId
        /// or a missing InitInsert, returns false and leaves the count unchanged.
        /// </summary>
        public bool InsertFile(Int64 fileId, string path, string name, Int64 date)
        {
            lock (_lockObj)
            {
                try
                {
                    _FileIdParam.Value = fileId;
                    _pathParam.Value = path ?? "";
                    _nameParam.Value = name ?? "";
                    _dateParam.Value = date;

                    _insertCommand.ExecuteNonQuery();
                    // Incremented only after the row was written, so the count reflects inserts
                    // that will be committed by the next END.
                    _queryCount++;

                    return true;
                }
                catch
                {
                }
                return false;
            }
        }


        /// <summary>
        /// Issues a raw BEGIN on the shared connection, so later inserts are held until END. SQLite
        /// rejects a BEGIN while a transaction is already open, and that case returns false.
        /// </summary>
        public bool BeginTransaction()
        {
            lock (_lockObj)
            {

                try
                {
                    SQLiteCommand cmd = new SQLiteCommand("BEGIN", _connection);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// END commits the open transaction in SQLite. The pending count is cleared only after the
        /// commit succeeds; if END fails, the count stays and false is returned.
        /// </summary>
        public bool EndTransaction()
        {
            lock (_lockObj)
            {

                try
                {
                    SQLiteCommand cmd = new SQLiteCommand("END", _connection);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    ResetQueryCounts();
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Commits only when inserts are pending. For example, with a count of 0 nothing happens
        /// and no new transaction is started; with a count of 5 and bStartNew true it issues END
        /// then BEGIN, leaving the count at 0.
        /// </summary>
        public void ForceCommitTransactions( bool bStartNew=true )
        {
            lock (_lockObj)
            {
                if (this.GetQueryCounts() > 0)
                {
                    this.EndTransaction();
                    if (bStartNew)
                    {
                        this.BeginTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the counter without taking the lock.
        /// </summary>
        public int GetQueryCounts()
        {
            return QueryCount;
        }

        /// <summary>
        /// Takes the lock around ResetCount; called from EndTransaction, which already holds it.
        /// </summary>
        private void ResetQueryCounts()
        {
            lock (_lockObj)
            {
                ResetCount();
            }
        }

        #endregion
    }

}
