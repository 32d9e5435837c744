/*
 * Copies every file version from a backup catalogue into a new history database. It reads the
 * versions and the date of each backup run, closes the catalogue, then inserts one history row per
 * version whose run has a date, inside a transaction that is committed early whenever the query
 * count reaches 500.
 */
using System;
using System.Collections.Generic;
using NetHelpers;

namespace HistoryExample
{
    /// <summary>
    /// Example of NetHelpers' history calls: builds the history database (History2.db) that
    /// BackupSummary's history view reads, from a backup catalogue (Index.db).
    /// Usage: HistoryExample Index.db [History2.db]; by default History2.db goes beside Index.db.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: HistoryExample Index.db [History2.db]");
                // Exit code 2 means wrong usage and 1 means a database could not be read or
                // created; 0 means success.
                return 2;
            }
            // Without a second argument, the history goes beside the catalogue: data\Index.db
            // gives History2.db in the full path of data.
            string historyPath = args.Length > 1 ? args[1]
                : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(args[0])), "History2.db");

            DBManager catalogue = new DBManager(args[0]);
            List<FileInfo> files;
            Dictionary<int, DateTime> runs;
            catalogue.ReadInfoProgressEvent += count => Console.WriteLine("Read {0} file versions", count);
            // The || chain stops at the first call that fails, so later reads are skipped.
            if (!catalogue.ConnectDB() || !catalogue.ReadFileInfo(0, 0, -1, -1, out files, false, true) || !catalogue.ListBackupRuns(out runs))
            {
                Console.Error.WriteLine("Cannot read the catalogue {0}", args[0]);
                return 1;
            }
            catalogue.DisconnectDB();

            DBManager history = new DBManager(historyPath);
            if (!history.CreateHistoryDB() || !history.ConnectDB())
            {
                Console.Error.WriteLine("Cannot create {0}", historyPath);
                return 1;
            }
            history.InitInsert();
            history.BeginTransaction();
            int written = 0;
            foreach (FileInfo file in files)
            {
                DateTime backupDate;
                // Versions whose run has no date are skipped and not counted, so written can be
                // less than files.Count.
                if (!runs.TryGetValue((int)file.backupRun, out backupDate))
                    continue;
                string name = file.FilePath.Substring(file.FilePath.LastIndexOf('\\') + 1);
                if (history.InsertFile(file.FileVersionID, file.FilePath, name, backupDate.ToFileTimeUtc()))
                    written++;
                if (history.GetQueryCounts() >= 500)
                    history.ForceCommitTransactions();
            }
            history.EndTransaction();
            history.DeInitInsert();
            history.DisconnectDB();
            Console.WriteLine("Wrote {0} of {1} file versions to {2}", written, files.Count, historyPath);
            return 0;
        }
    }
}
