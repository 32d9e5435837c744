/*
 * Drives the deleted-files window, Form1. Open builds the job's catalogue, shows the form and
 * waits for its loader panel to appear and then hide, so the grid is filled. Tests read grid
 * columns, tick check cells, and click headers and buttons. They then check the restore command
 * file, both queue files and the command lines logged by the programs PlaceEngine puts in place.
 * Dispose closes the form and removes those programs again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WelneVik;
using Xunit;
using static Suite.Tests.FormHost;

namespace Suite.Tests
{
    public class DeletedFilesWindow : IDisposable
    {
        const string Job = "Zenmevio/QuaraVio/Jobs/{F4298088-7F22-4808-98AC-50A36B17C7A9}";
        readonly string _jobDir;
        Form1 _form;
        DataGridView _grid;

        public DeletedFilesWindow()
        {
            // The job folder under a fresh application-data folder: the form reads Data/Index.db
            // here and writes its command and queue files here.
            _jobDir = Path.Combine(NewAppData(), Job);
        }

        void Open(string moreSql = null)
        {
            Catalogue.Create(Path.Combine(_jobDir, "Data", "Index.db"), moreSql);
            _form = new Form1();
            _form.Show();
            _grid = Get<DataGridView>(_form, "dgDeleted");
            var loader = Get<Panel>(_form, "pnlLoader");
            bool loading = false;
            // loading latches once the panel has been seen visible, so the wait cannot end before
            // loading has begun.
            Until(() => (loading |= loader.Visible) && !loader.Visible);
        }

        /// <summary>
        /// Joins a column's cell values with |; callers replace it with commas when comparing
        /// names.
        /// </summary>
        string Column(string name) { return string.Join("|", _grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].Value)); }

        void Check(params int[] rows)
        {
            foreach (int row in rows)
                _grid["Check", row].Value = true;
        }

        public void Dispose()
        {
            _form.Dispose();
            RemoveEngine();
        }

        [Fact]
        public void ListsTheDeletedFilesSortedByName()
        {
            Open();
            Assert.Equal("holiday.jpg,notes.txt,song.mp3", Column("FileName").Replace("|", ","));
            // string.Format applies the current culture to the doubles, so the decimal separator
            // matches the grid's text.
            Assert.Equal(string.Format("{0} MB|{1} KB|{2} MB", 2.38, 1.27, 3.81), Column("FSize"));
            Assert.Equal(@"C:\Users\demo\Pictures\holiday.jpg", _grid["Source", 0].Value);
            // The modified date is one hour before run 6's start, moved from seconds since 1970 to
            // file-time ticks: add the 11644473600 seconds between the two epochs, then multiply
            // by 10^7.
            Assert.Equal(DateTime.FromFileTime((Catalogue.RunStart(Path.Combine(_jobDir, "Data", "Index.db"), 6) - 3600 + 11644473600L) * 10000000).ToString(), _grid["MD", 1].Value);
            Assert.Equal("Size", _grid.Columns["FSize"].HeaderText);
            Assert.False(Get<Label>(_form, "lblNoItems").Visible);
            // Reloads that overlap list each file once.
            for (int round = 0; round < 6; round++)
            {
                for (int i = 0; i < 6; i++)
                    Call(_form, "lnkRefresh_LinkClicked", null, null);
                // Pump lets the queued reloads run for a while before the wait for the hidden
                // panel and completed binding.
                Pump(800);
                Until(() => !Get<Panel>(_form, "pnlLoader").Visible && Get<bool>(_form, "dataBindingComplete"));
                Assert.Equal("holiday.jpg,notes.txt,song.mp3", Column("FileName").Replace("|", ","));
            }
        }

        [Fact]
        public void AnEmptiedCatalogueShowsTheNoItemsLabelAndNoOldRows()
        {
            Open();
            // A row is clicked before the data goes, so the emptied refresh must drop it along
            // with every other row.
            ClickCell(_grid, 0, 1);
            using (var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(_jobDir, "Data", "Index.db")))
            {
                con.Open();
                // Empties the catalogue directly through SQLite while the form stays open.
                new System.Data.SQLite.SQLiteCommand("delete from deletedVersions", con).ExecuteNonQuery();
            }
            Call(_form, "lnkRefresh_LinkClicked", null, null);
            Until(() => Get<Label>(_form, "lblNoItems").Visible);
            // Sorting the empty list must keep the label visible and leave no rows.
            ClickHeader(_grid, 2);
            Until(() => Get<bool>(_form, "dataBindingComplete"));
            Assert.True(Get<Label>(_form, "lblNoItems").Visible);
            Assert.Equal(0, _grid.Rows.Count);
            Assert.False(Get<Button>(_form, "btnRestore").Enabled || Get<Button>(_form, "btnRemove").Enabled);
        }

        [Fact]
        public void EachHeaderSortsByItsColumnAndASecondClickReverses()
        {
            Open();
            // After each header click the grid is read only once data binding has completed.
            AssertHeaderSorts(_grid, () => Column("FileName").Replace("|", ","), () => Until(() => Get<bool>(_form, "dataBindingComplete")),
                Tuple.Create(2, "song.mp3,notes.txt,holiday.jpg"),
                Tuple.Create(3, "holiday.jpg,notes.txt,song.mp3"),
                Tuple.Create(4, "notes.txt,holiday.jpg,song.mp3"),
                Tuple.Create(5, "notes.txt,song.mp3,holiday.jpg"));
        }

        [Fact]
        public void CheckingEnablesTheButtonsAndTheHeaderBoxChecksAll()
        {
            Open();
            var restore = Get<Button>(_form, "btnRestore");
            var remove = Get<Button>(_form, "btnRemove");
            Assert.False(restore.Enabled || remove.Enabled);
            // On a new window the first row's check cell is being edited: the header box still ticks it.
            var all = Get<CheckBox>(_form, "chkboxAll");
            all.Checked = true;
            Assert.Equal("True|True|True", Column("Check"));
            Assert.True(all.Checked);
            all.Checked = false;
            // Ticking one row enables both buttons; unticking it disables them again.
            Check(1);
            Assert.True(restore.Enabled && remove.Enabled);
            _grid["Check", 1].Value = false;
            Assert.False(restore.Enabled || remove.Enabled);
            // Space sets every selected row by the majority rule: none of two checked checks both.
            _grid.CurrentCell = _grid["Check", 0];
            _grid.Rows[2].Selected = true;
            var space = new KeyEventArgs(Keys.Space);
            // Both KeyDown and KeyUp are sent, as a real press of the space bar would send them.
            Call(_form, "dgDeleted_KeyDown", _grid, space);
            Call(_form, "dgDeleted_KeyUp", _grid, space);
            Assert.Equal("True|False|True", Column("Check"));
            Get<CheckBox>(_form, "chkboxAll").Checked = true;
            Assert.Equal("True|True|True", Column("Check"));
        }

        [Fact]
        public void RestoreWritesTheCommandFileAndStartsTheEngine()
        {
            Open();
            string log = PlaceEngine("QuaraVio.exe");
            // Rows 0 and 2, holiday.jpg and song.mp3, become items 3 and 5, each with VerNum 0
            // from backup run 9.
            Check(0, 2);
            Get<Button>(_form, "btnRestore").PerformClick();
            string xml = Path.Combine(_jobDir, "CmdRestore.xml");
            string line = WaitForLog(log, "QuaraVio.exe").Single();
            // The engine receives the path of CmdRestore.xml in the job folder after -shellxml.
            Assert.StartsWith("QuaraVio.exe -minst -shellxml ", line);
            Assert.EndsWith("CmdRestore.xml -rt 0 -resop 1", line);
            var doc = new XmlDocument();
            doc.Load(xml);
            var items = doc.SelectNodes("/Root/Items/Item").Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "3", "5" }, items.Select(i => i.InnerText));
            Assert.Equal(new[] { "0", "0" }, items.Select(i => i.GetAttribute("VerNum")));
            Assert.Equal(new[] { "9", "9" }, items.Select(i => i.GetAttribute("BackupRun")));
        }

        [Fact]
        public void DeletePermanentlyRemovesTheRowsAndExcludesThemInBothQueues()
        {
            Open();
            Directory.CreateDirectory(_jobDir);
            // song.mp3 is already queued without an exclude mark; after removal it carries
            // exclude=1 and is not added twice, so each queue holds two items.
            File.WriteAllText(Path.Combine(_jobDir, "Queue.xml"),
                "<Data><Item type=\"0\" path=\"C:\\Users\\demo\\Music\\song.mp3\" All=\"1\" /></Data>");
            string log = PlaceEngine("QuaraVioAgent.exe");
            // Clicking column 0 of rows 1 and 2 ticks notes.txt and song.mp3.
            ClickCell(_grid, 0, 1);
            ClickCell(_grid, 0, 2);
            Answer("Yes");
            Get<Button>(_form, "btnRemove").PerformClick();
            // Only the agent starts, with -addQueueItem; the items themselves travel in the two
            // XML queue files.
            Assert.Equal("QuaraVioAgent.exe -addQueueItem", WaitForLog(log, "QuaraVioAgent.exe").Single());
            Assert.Equal("holiday.jpg", Column("FileName").Replace("|", ","));
            // The list got shorter than the row last clicked: the remaining row still takes clicks.
            ClickCell(_grid, 2, 0);
            // The click on row 2 finds no row, and the remaining row still ticks.
            ClickCell(_grid, 0, 0);
            Assert.Equal("True", Column("Check"));
            foreach (string queue in new[] { "Queue.xml", "QueueGUI.xml" })
            {
                var doc = new XmlDocument();
                doc.Load(Path.Combine(_jobDir, queue));
                var items = doc.SelectNodes("/Data/Item").Cast<XmlElement>().ToList();
                Assert.Equal(2, items.Count);
                Assert.All(items, i => Assert.Equal("1", i.GetAttribute("exclude")));
                Assert.Contains(items, i => i.GetAttribute("path") == @"C:\Users\demo\Documents\notes.txt" && i.GetAttribute("type") == "0");
            }
        }
    }
}
