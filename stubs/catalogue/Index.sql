-- Host data: the catalogue (Index.db) that the backup engine writes and the programs read.
-- Its schema is what the given SQL reads; the rows are a small sample whose runs lie relative to
-- now (today, yesterday, this week, this month, this year), so every view of the programs has data.
-- Make it with: sqlite3 path/to/Index.db < stubs/catalogue/Index.sql
CREATE TABLE fileindex (uuid INTEGER PRIMARY KEY, source TEXT NOT NULL, flags INTEGER NOT NULL DEFAULT 0);
CREATE TABLE fileversions (fileverid INTEGER PRIMARY KEY, indexuuid INTEGER NOT NULL, versionNum INTEGER NOT NULL,
  modificationDate INTEGER NOT NULL, realSize INTEGER NOT NULL, iBackupRun INTEGER NOT NULL, vflags INTEGER NOT NULL DEFAULT 0);
CREATE TABLE cdbsettings (iBackupRun INTEGER PRIMARY KEY, backupStartTime INTEGER NOT NULL, backupEndTime INTEGER NOT NULL,
  totalSize INTEGER NOT NULL);
CREATE TABLE deletedVersions (fileVerID INTEGER NOT NULL, ibackuprun INTEGER NOT NULL);
CREATE TABLE backupStatistics (id INTEGER PRIMARY KEY, profileID INTEGER NOT NULL, profileName TEXT NOT NULL,
  GUIName TEXT NOT NULL, size INTEGER NOT NULL, compressed_size INTEGER NOT NULL, totalitems INTEGER NOT NULL,
  newitems INTEGER NOT NULL, updateditems INTEGER NOT NULL, deleteditems INTEGER NOT NULL,
  totalsize_purge INTEGER NOT NULL, totalsize_purge_c INTEGER NOT NULL, alltotalitems INTEGER NOT NULL,
  totalsize_all INTEGER NOT NULL, totalsize_comp_all INTEGER NOT NULL, totalsize_unique_all INTEGER NOT NULL,
  totalsize_Removed INTEGER NOT NULL);
CREATE VIRTUAL TABLE FileIndexSearch USING fts4(uuid, name);

-- Runs: start in Unix seconds, each lasting a minute.
CREATE TEMP TABLE runstart (run INTEGER, t INTEGER);
INSERT INTO runstart VALUES
  (1, strftime('%s', 'now', 'start of day', '-300 days', '+10 hours')),
  (2, strftime('%s', 'now', 'start of day', '-200 days', '+10 hours')),
  (3, strftime('%s', 'now', 'start of day', '-90 days', '+10 hours')),
  (4, strftime('%s', 'now', 'start of day', '-20 days', '+10 hours')),
  (5, strftime('%s', 'now', 'start of day', '-10 days', '+10 hours')),
  (6, strftime('%s', 'now', 'start of day', '-5 days', '+10 hours')),
  (7, strftime('%s', 'now', 'start of day', '-3 days', '+10 hours')),
  (8, strftime('%s', 'now', 'start of day', '-1 days', '+10 hours')),
  (9, strftime('%s', 'now', 'start of day', '+1 minutes'));
INSERT INTO cdbsettings SELECT run, t, t + 60, run * 1048576 FROM runstart;

INSERT INTO fileindex VALUES
  (1, 'C:\Users\demo\Documents\report.docx', 0),
  (2, 'C:\Users\demo\Documents\budget.xlsx', 0),
  (3, 'C:\Users\demo\Pictures\holiday.jpg', 0),
  (4, 'C:\Users\demo\Documents\notes.txt', 0),
  (5, 'C:\Users\demo\Music\song.mp3', 0),
  (6, 'C:\Users\demo\Desktop\readme', 0),
  (7, 'C:\Users\demo\AppData\secret.tmp', 4);

-- Versions: modificationDate is a Windows FILETIME, an hour before the run that saw it.
INSERT INTO fileversions SELECT v.id, v.file, v.num, (r.t - 3600 + 11644473600) * 10000000, v.size, v.run, v.flags
FROM (SELECT 1 id, 1 file, 0 num, 10000 size, 1 run, 0 flags
      UNION ALL SELECT 2, 1, 1, 12000, 4, 0
      UNION ALL SELECT 3, 1, 2, 14000, 8, 0
      UNION ALL SELECT 4, 2, 0, 50000, 3, 0
      UNION ALL SELECT 5, 2, 1, 52000, 9, 0
      UNION ALL SELECT 6, 3, 0, 2500000, 2, 0
      UNION ALL SELECT 7, 4, 0, 1200, 5, 0
      UNION ALL SELECT 8, 4, 1, 1300, 6, 0
      UNION ALL SELECT 9, 5, 0, 4000000, 7, 0
      UNION ALL SELECT 10, 6, 0, 300, 6, 0
      UNION ALL SELECT 11, 6, 1, 310, 8, 65536
      UNION ALL SELECT 12, 7, 0, 700, 6, 0) v
JOIN runstart r ON r.run = v.run;

-- holiday.jpg, notes.txt and song.mp3 were deleted in a later run; secret.tmp is excluded.
INSERT INTO deletedVersions VALUES (6, 6), (8, 7), (9, 9), (12, 8);

INSERT INTO backupStatistics VALUES
  (1, -1, 'FilesAndFolders', 'Files and Folders', 5000000, 4000000, 6, 1, 1, 0, 0, 0, 6, 6500000, 5200000, 6000000, 100000),
  (2, 3, 'Firefox', 'Firefox', 300000, 250000, 10, 2, 1, 0, 0, 0, 10, 300000, 250000, 300000, 0),
  (3, 4, 'Google Chrome', 'Google Chrome', 200000, 150000, 8, 1, 1, 0, 0, 0, 8, 200000, 150000, 200000, 0),
  (4, 5, 'Opera', 'Opera', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
  (5, 6, 'Windows Contacts', 'Windows Contacts', 40000, 30000, 20, 0, 2, 0, 0, 0, 20, 40000, 30000, 40000, 0),
  (6, 7, 'Outlook', 'Outlook Mail', 800000, 600000, 30, 3, 2, 1, 0, 0, 30, 900000, 700000, 850000, 50000);

INSERT INTO FileIndexSearch (uuid, name) SELECT uuid, replace(source, rtrim(source, replace(source, '\', '')), '') FROM fileindex;
