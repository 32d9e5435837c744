/*
 * Checks the NetHelpers library against a sample catalogue built by Catalogue.Create.
 * CatalogueJobs covers DBManager's reads of deleted items, search hits, backup runs, sizes,
 * statistics and the history database. HelperRules covers argument parsing, size and date
 * formatting, comparers, resources and icons. DBManager reads hand their results back through out
 * parameters and report success as a bool; GetDeletedItems and the size reads return false until
 * ConnectDB has succeeded, while the static Search takes a path instead. Tests that need other
 * data pass extra SQL to Catalogue.Create and build their own database in a new folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Dalvonia;
using NetHelpers;
using Xunit;

namespace Suite.Tests
{
    public class CatalogueJobs
    {
        readonly string _db = Catalogue.Create();

        /// <summary>
        /// Connects to the given database, or to _db when path is null, and fails the test at once
        /// if ConnectDB returns false.
        /// </summary>
        DBManager Connected(string path = null)
        {
            var db = new DBManager(path ?? _db);
            Assert.True(db.ConnectDB());
            return db;
        }

        [Fact]
        public void DeletedItemsAreTheNewestVersionsOfDeletedFiles()
        {
            List<TimelineFile> deleted;
            Assert.True(Connected().GetDeletedItems(out deleted));
            // Only the names after the last backslash are compared, and they are sorted first, so
            // the order DBManager returns does not matter.
            Assert.Equal(new[] { "holiday.jpg", "notes.txt", "song.mp3" },
                deleted.Select(f => f.Source.Substring(f.Source.LastIndexOf('\\') + 1)).OrderBy(n => n));
            // notes.txt appears once; its entry carries version 1 from run 6 with 1300 bytes, the
            // values of its newest copy.
            var notes = deleted.Single(f => f.Source.EndsWith("notes.txt"));
            Assert.Equal(1, notes.VersionNum);
            Assert.Equal(6, notes.BackupRun);
            Assert.Equal(1300, notes.LatestSize);
        }

        [Fact]
        public void SearchGivesEveryVersionOfMatchingFilesButHiddenOnes()
        {
            // Search opens the file at the path itself, so no ConnectDB is needed; for rep it
            // returns three versions of file id 1, from runs 1, 4 and 8.
            var report = DBManager.Search("rep", _db);
            Assert.Equal(3, report.Count);
            Assert.All(report, f => Assert.Equal(1, f.Uuid));
            Assert.Equal(new long[] { 1, 4, 8 }, report.Select(f => f.LatestIBackUp).OrderBy(r => r));
            Assert.Single(DBManager.Search("readme", _db));
            Assert.Empty(DBManager.Search("zzz", _db));
            // A path to a database that does not exist yields an empty list rather than an
            // exception.
            Assert.Empty(DBManager.Search("rep", Path.Combine(Catalogue.NewFolder(), "none", "Index.db")));
        }

        [Fact]
        public void BackupRunsLieStrictlyInsideTheWindow()
        {
            var db = Connected();
            List<RunInfo> runs;
            // now lies one hour after run 9 starts, so the upper bound takes in every run up to 9.
            long run4 = Catalogue.RunStart(_db, 4), now = Catalogue.RunStart(_db, 9) + 3600;
            // The lower bound is one second before run 4, so runs 4 to 9 make six, and the
            // smallest size, 4 MiB, belongs to run 4.
            Assert.True(db.GetBackupRuns(run4 - 1, now, out runs));
            Assert.Equal(6, runs.Count);
            Assert.Equal(4UL * 1048576, runs.Min(r => r.RunSize));
            // With the lower bound exactly at run 4's start, run 4 drops out because the window
            // excludes its ends, leaving five.
            db.GetBackupRuns(run4, now, out runs);
            Assert.Equal(5, runs.Count);
            // -1 for both bounds lifts the window, so all nine runs come back.
            db.GetBackupRuns(-1, -1, out runs);
            Assert.Equal(9, runs.Count);
            Assert.Equal(Helpers.CTimeToDate(run4), runs.Single(r => r.RunSize == 4UL * 1048576).StartTime);
        }

        [Fact]
        public void LastAndTotalBackupSize()
        {
            var db = Connected();
            ulong last, total;
            Assert.True(db.GetLastBackupSize(out last));
            Assert.Equal(9UL * 1048576, last);
            // unique less removed, clamped at zero: 5900000 + 300000 + 200000 + 0 + 40000 + 800000
            Assert.True(db.GetTotalBackupSize(out total));
            Assert.Equal(7240000UL, total);
            int lastRun;
            Assert.True(db.GetLastBackupRun(out lastRun));
            Assert.Equal(9, lastRun);

            // A copy whose run 9 has totalSize 0: the last size then comes from run 8, 8 MiB.
            var unsized = Connected(Catalogue.Create(Path.Combine(Catalogue.NewFolder(), "Index.db"),
                "update cdbsettings set totalSize = 0 where iBackupRun = 9;"));
            unsized.GetLastBackupSize(out last);
            Assert.Equal(8UL * 1048576, last);
        }

        [Fact]
        public void StatisticsAreKeyedByProfileAndKeepTheFirstRow()
        {
            // The added row repeats a key the sample already has. stat[3] still holds 300000 and
            // not the row's 1s, so the first row read for a key wins.
            var db = Connected(Catalogue.Create(Path.Combine(Catalogue.NewFolder(), "Index.db"),
                "insert into backupStatistics values (7, 3, 'Firefox', 'Firefox 2', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);"));
            Dictionary<int, StatisticObject> stat;
            Assert.True(db.GetStatistics(out stat));
            Assert.Equal(new[] { -1, 3, 4, 5, 6, 7 }, stat.Keys.OrderBy(k => k));
            Assert.Equal("Firefox", stat[3].GUIName);
            Assert.Equal(300000UL, stat[3].TotalSizeUniqueAll);
            Assert.Equal(50000UL, stat[7].TotalSizeRemoved);
        }

        [Fact]
        public void HistoryIsBuiltAndReadBackInADateRange()
        {
            string path = Path.Combine(Catalogue.NewFolder(), "History2.db");
            var history = new DBManager(path);
            // CreateHistoryDB leaves no connection open, so ConnectDB must follow before any
            // insert.
            Assert.True(history.CreateHistoryDB());
            Assert.False(history.IsConnected());
            Assert.True(history.ConnectDB());
            // Inserts are prepared by InitInsert and batched in a transaction; GetQueryCounts
            // counts the pending ones until the forced commit resets it to zero.
            history.InitInsert();
            Assert.True(history.BeginTransaction());
            var day = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            for (int i = 0; i < 5; i++)
                Assert.True(history.InsertFile(i + 1, "C:\\f" + i + ".txt", "f" + i + ".txt", day.AddDays(i).ToFileTimeUtc()));
            // Reusing id 1 makes InsertFile return false and adds nothing, so the pending count
            // stays at five.
            Assert.False(history.InsertFile(1, "C:\\again.txt", "again.txt", day.ToFileTimeUtc()));
            Assert.Equal(5, history.GetQueryCounts());
            history.ForceCommitTransactions(false);
            Assert.Equal(0, history.GetQueryCounts());

            List<NetHelpers.FileInfo> files;
            // The range day+1 to day+4 returns only f2 and f3, so both ends are exclusive;
            // BackupDate comes back as the same instant as day+2.
            Assert.True(history.ReadFileInfoFromHistoryDB(0, 0, day.AddDays(1).ToFileTimeUtc(), day.AddDays(4).ToFileTimeUtc(), out files));
            Assert.Equal(new[] { "C:\\f2.txt", "C:\\f3.txt" }, files.Select(f => f.FilePath));
            Assert.Equal(day.AddDays(2), files[0].BackupDate);
            history.ReadFileInfoFromHistoryDB(0, 0, -1, -1, out files);
            Assert.Equal(5, files.Count);
        }

        [Fact]
        public void ReadFileInfoReportsProgressEveryThousandAndAtTheEnd()
        {
            // A recursive CTE adds one fileversions row for each number from 100 to 2588; progress
            // then fires at 1000 and 2000 and once at the end with 2500.
            var db = Connected(Catalogue.Create(Path.Combine(Catalogue.NewFolder(), "Index.db"),
                "with recursive n(i) as (select 100 union all select i + 1 from n where i < 2588) " +
                "insert into fileversions select i, 1, i, 0, 1, 1, 0 from n;"));
            var progress = new List<long>();
            // List.Add fits the event's handler type, so every reported count is recorded in
            // order.
            db.ReadInfoProgressEvent += progress.Add;
            List<NetHelpers.FileInfo> files;
            Dictionary<int, DateTime> runs;
            Assert.True(db.ReadFileInfo(0, 0, -1, -1, out files, false, true));
            Assert.Equal(new long[] { 1000, 2000, 2500 }, progress);
            Assert.DoesNotContain(files, f => f.FilePath.EndsWith("secret.tmp"));
            Assert.True(db.ListBackupRuns(out runs));
            Assert.Equal(9, runs.Count);
            // ListBackupRuns maps run numbers to dates; run 3's date falls on the calendar day of
            // its start time.
            Assert.Equal(Helpers.CTimeToDate(Catalogue.RunStart(_db, 3)).Date, runs[3].Date);
        }

        [Fact]
        public void ReadsFailWithoutAConnection()
        {
            // Constructed but never connected, so each read below returns false.
            var db = new DBManager(_db);
            List<TimelineFile> deleted;
            ulong size;
            Assert.False(db.GetDeletedItems(out deleted));
            Assert.False(db.GetLastBackupSize(out size));
            Assert.False(db.GetTotalBackupSize(out size));
            Assert.False(db.IsConnected());
        }
    }

    public class HelperRules
    {
        [Fact]
        public void ArgumentsTakeEveryFormAndTheFirstOneWins()
        {
            // Covers /name=value, -name value, a bare --name flag, quoted values and a trailing
            // flag. -A=2 is dropped because a is already set, so keys ignore case and the first
            // one wins; eight distinct keys remain.
            var a = new Arguments(new[] { "/a=1", "-b", "x y", "--c", "--d=\"q\"", "-A=2", "-flag", "-e", "'v'", "-g", "x=y", "-last" });
            Assert.Equal("1", a["a"]);
            Assert.Equal("x y", a["b"]);
            Assert.Equal("true", a["c"]);
            Assert.Equal("q", a["d"]);
            Assert.Equal("true", a["flag"]);
            Assert.Equal("v", a["e"]);
            // The separate value x=y stays whole: an = inside a value is not split.
            Assert.Equal("x=y", a["g"]);
            Assert.Equal("true", a["last"]);
            Assert.Equal(8, a.GetCount());
            // GetValue gives an empty string for a missing key, where the indexer gives null.
            Assert.Equal(string.Empty, a.GetValue("missing"));
            Assert.Null(a["missing"]);
        }

        [Fact]
        public void SizeFormatSteps()
        {
            // Units step by 1024: 1023 stays in bytes, 1536 becomes 1.5 KB, and ulong.MaxValue,
            // just under 2^64, rounds to 16 EB.
            Assert.Equal("0 Bytes", Helpers.SizeFormat(0));
            Assert.Equal("1023 Bytes", Helpers.SizeFormat(1023));
            // The expected text goes through the same "0.##" format, so the current culture's
            // decimal separator matches.
            Assert.Equal((1.5).ToString("0.##") + " KB", Helpers.SizeFormat(1536));
            Assert.Equal((1.5).ToString("0.##") + " MB", Helpers.SizeFormat(1572864));
            Assert.Equal("2 GB", Helpers.SizeFormat(2UL << 30));
            Assert.Equal("1024 TB", Helpers.SizeFormat(1UL << 50));
            Assert.Equal("16 EB", Helpers.SizeFormat(ulong.MaxValue));
        }

        [Fact]
        public void TickFactorAndItsUnitAgree()
        {
            // Below 1024 the factor is 1 with the unit Bytes; at 1536 it is KB, and 5 GB gives GB.
            Assert.Equal(1UL, Helpers.GetBytesTickFactor(1023));
            Assert.Equal("Bytes", Helpers.GetBytesTickFactorString(1023));
            Assert.Equal(Helpers.KB, Helpers.GetBytesTickFactor(1536));
            Assert.Equal("KB", Helpers.GetBytesTickFactorString(1536));
            Assert.Equal(Helpers.GB, Helpers.GetBytesTickFactor(5 * Helpers.GB));
            Assert.Equal("GB", Helpers.GetBytesTickFactorString(5 * Helpers.GB));
            Assert.Equal("TB", Helpers.GetBytesTickFactorString(Helpers.TB));
        }

        [Fact]
        public void DatesAreMinimizedMaximizedAndConverted()
        {
            var d = new DateTime(2026, 5, 4, 14, 35, 20, 500);
            // Only hours, minutes and seconds are replaced; the 500 milliseconds stay.
            Assert.Equal(new DateTime(2026, 5, 4, 0, 0, 0, 500), Helpers.MinimizeDate(d));
            Assert.Equal(new DateTime(2026, 5, 4, 23, 59, 59, 500), Helpers.MaximizeDate(d));
            // CTimeToDate reads seconds since 1970 as UTC and returns local time; 86400 seconds is
            // one day later.
            Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(), Helpers.CTimeToDate(86400));
        }

        [Fact]
        public void FitStringToCellCutsLongText()
        {
            // Null becomes empty; 65 characters fit as they are, while 66 are cut to 62 plus three
            // dots, keeping the length at 65.
            Assert.Equal(string.Empty, Helpers.FitStringToCell(null));
            Assert.Equal(new string('a', 65), Helpers.FitStringToCell(new string('a', 65)));
            Assert.Equal(new string('a', 62) + "...", Helpers.FitStringToCell(new string('a', 66)));
        }

        [Fact]
        public void SearchItemsSortByEachMode()
        {
            // Sizes of 2048, 9216 and 900 bytes and dates ordered a, c, b give every mode its own
            // order; by path the order is c, a, b.
            var items = new List<SearchItem>
            {
                new SearchItem(null, null, "b", "2 KB", new DateTime(2026, 1, 3).ToString(), "1", 3, 0, 2048, 0, null, "b", "C:\\z\\b"),
                new SearchItem(null, null, "a", "9 KB", new DateTime(2026, 1, 1).ToString(), "2", 3, 0, 9216, 0, null, "a", "C:\\y\\a"),
                new SearchItem(null, null, "c", "900 Bytes", new DateTime(2026, 1, 2).ToString(), "3", 3, 0, 900, 0, null, "c", "C:\\x\\c"),
            };
            Func<SearchItem.ComparisonType, string> sorted = mode =>
            {
                // Each item carries its own ComparisonMethod, so all are set to the same mode
                // before List.Sort calls their CompareTo.
                items.ForEach(i => i.ComparisonMethod = mode);
                items.Sort();
                return string.Concat(items.Select(i => i.Name));
            };
            Assert.Equal("abc", sorted(SearchItem.ComparisonType.NameAcc));
            Assert.Equal("cba", sorted(SearchItem.ComparisonType.NameDec));
            Assert.Equal("acb", sorted(SearchItem.ComparisonType.DateAcc));
            Assert.Equal("bca", sorted(SearchItem.ComparisonType.DateDec));
            Assert.Equal("cba", sorted(SearchItem.ComparisonType.SizeAcc));
            Assert.Equal("abc", sorted(SearchItem.ComparisonType.SizeDec));
            Assert.Equal("cab", sorted(SearchItem.ComparisonType.PathAcc));
            Assert.Equal("bac", sorted(SearchItem.ComparisonType.pathDec));
            // An unknown mode sorts like SizeAcc.
            Assert.Equal("cba", sorted((SearchItem.ComparisonType)99));
        }

        [Fact]
        public void DescendCompareSortsLargestFirstWithoutWrapping()
        {
            var values = new List<ulong> { 5, ulong.MaxValue, 0, 7 };
            // ulong.MaxValue next to 0 checks that the order holds at both ends of the range.
            values.Sort(new DescendCompare());
            Assert.Equal(new ulong[] { ulong.MaxValue, 7, 5, 0 }, values);
        }

        [Fact]
        public void ResourcesFontAndIconsComeFromTheLibraries()
        {
            Assert.Equal("Close", Helpers.GetResourceString("IDS_CLOSE"));
            // A name missing from the resources yields null rather than an exception.
            Assert.Null(Helpers.GetResourceString("NO_SUCH_NAME"));
            Assert.IsType<Icon>(Helpers.GetResourceObject("RECBIN_ICON"));
            Assert.Contains(Helpers.GetFont(), new[] { "Segoe UI", "Tahoma" });
            Icon icon = IconFinder.GetFileIcon("report.pdf", false);
            Assert.NotNull(icon);
            // The call with false gives a 16 by 16 icon.
            Assert.Equal(new Size(16, 16), icon.Size);
        }
    }
}
