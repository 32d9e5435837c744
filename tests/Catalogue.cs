/*
 * Builds SQLite catalogue files for the tests by running the repository's Index.sql script, plus
 * any extra SQL, on a new or given path, and reads run start times back from them. The repository
 * root is found once, by walking up from the test binaries' folder to the first folder that holds
 * a stubs directory.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace Suite.Tests
{
    /// <summary>Sample catalogues for the tests, made from stubs/catalogue/Index.sql.</summary>
    static class Catalogue
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static string NewFolder()
        {
            // A new GUID in "N" form gives each call its own empty folder under the temp
            // directory.
            string dir = Path.Combine(Path.GetTempPath(), "suite-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Creates the sample catalogue at path, then runs any further SQL on it.</summary>
        public static string Create(string path, string moreSql = null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var con = new SQLiteConnection("Data Source=" + path))
            {
                con.Open();
                // Extra SQL is appended to the script text and run in the same command, after the
                // sample data is in place.
                string sql = File.ReadAllText(Path.Combine(Root, "stubs", "catalogue", "Index.sql")) + (moreSql ?? "");
                using (var cmd = new SQLiteCommand(sql, con))
                    cmd.ExecuteNonQuery();
            }
            return path;
        }

        public static string Create() { return Create(Path.Combine(NewFolder(), "Index.db")); }

        /// <summary>Unix seconds of a run of the sample catalogue.</summary>
        public static long RunStart(string path, int run)
        {
            using (var con = new SQLiteConnection("Data Source=" + path))
            {
                con.Open();
                using (var cmd = new SQLiteCommand("select backupStartTime from cdbsettings where iBackupRun = @run", con))
                {
                    cmd.Parameters.AddWithValue("@run", run);
                    // The start time comes back from SQLite as a 64-bit integer, hence the cast to
                    // long.
                    return (long)cmd.ExecuteScalar();
                }
            }
        }
    }
}
