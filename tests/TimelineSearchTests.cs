/*
 * Drives the TimelineSearch main window through its private controls and handlers. Open builds a
 * catalogue under a fresh application-data folder, shows MainForm and finds its result grid.
 * Search types text, sends Enter and waits for the status label to fill. Tests then read the grid,
 * the form's private result list and dictionary, and the command lines logged by the programs
 * PlaceEngine puts in place. Dispose restores the working directory and removes those programs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetHelpers;
using TimelineSearch;
using Xunit;
using static Suite.Tests.FormHost;

namespace Suite.Tests
{
    public class SearchWindow : IDisposable
    {
        const string Job = "Zenmevio/Dalvonia/Jobs/{24E106F5-70F4-4863-BA58-599F794160AD}";
        // Two more files whose name, date, size and path each sort them differently.
        const string MoreFiles =
            @"insert into fileindex values (8, 'C:\Data\rivers.csv', 0), (9, 'C:\Users\demo\Zeta\roads.txt', 0);
              insert into fileversions select 20 + f, f, 0, (backupStartTime - 3600 + 11644473600) * 10000000, s, run, 0
              from (select 8 f, 7 run, 100000 s union all select 9, 3, 200) join cdbsettings on iBackupRun = run;
              insert into FileIndexSearch values (8, 'rivers.csv'), (9, 'roads.txt');";
        readonly string _appData = NewAppData();
        /// <summary>
        /// Saved so Dispose can undo the settings test's change of current directory.
        /// </summary>
        readonly string _workDir = Directory.GetCurrentDirectory();
        MainForm _form;
        DataGridView _grid;

        /// <summary>
        /// By default the catalogue goes into the job's Data folder; the settings test passes
        /// another relative path.
        /// </summary>
        void Open(string catalogue = Job + "/Data/Index.db")
        {
            Catalogue.Create(Path.Combine(_appData, catalogue), MoreFiles);
            _form = new MainForm();
            _form.Show();
            _grid = Get<DataGridView>(_form, "dtgResult");
        }

        void Search(string text)
        {
            var box = Get<TextBox>(_form, "txtSearchQuery");
            var status = Get<Label>(_form, "lblStatus");
            box.Focus();
            box.Text = text;
            // Cleared first, so the wait below ends only on this search's message and not on the
            // previous one.
            status.Text = "";
            // A carriage-return key press starts the search through the form's private handler, as
            // pressing Enter would.
            Call(_form, "txtSearchQuery_KeyPress", box, new KeyPressEventArgs('\r'));
            // The search completes later, so the wait holds until the status label is visible with
            // text.
            Until(() => status.Visible && status.Text != "");
        }

        string Names() { return string.Join(",", _grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["FileName"].Value)); }

        public void Dispose()
        {
            // CreateDelegate builds a delegate equal to the one the form subscribed, which lets -=
            // unhook MainForm_FormClosing before Dispose.
            _form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), _form, "MainForm_FormClosing");
            _form.Dispose();
            Directory.SetCurrentDirectory(_workDir);
            RemoveEngine();
        }

        [Fact]
        public void SearchMergesAFilesRowsIntoItsNewestWithVersions()
        {
            Open();
            Search("rep");
            // The two versions of report.docx fold into one row and one SearchItem whose
            // VersionNum is 2.
            Assert.Equal("report.docx", Names());
            var item = Get<System.Collections.Generic.List<SearchItem>>(_form, "_resultList").Single();
            Assert.Equal(SearchItem.Type.FileName, item.TYPE);
            Assert.Equal(2, item.VersionNum);
            Assert.Equal(2, Get<System.Collections.Generic.Dictionary<long, TimelineFile>>(_form, "_resultDic")[1].Versions.Count);
            Assert.StartsWith("Found 1 items in ", Get<Label>(_form, "lblStatus").Text);

            Search("r");
            Assert.Equal(4, _grid.Rows.Count);
            // Every size cell shows a number, then Byte or KB, then padding spaces.
            Assert.All(_grid.Rows.Cast<DataGridViewRow>(), r => Assert.Matches(@"^[\d.,]+ (Byte|KB) +$", (string)r.Cells["Size"].FormattedValue));

            // A shorter result after the last row was selected.
            ClickCell(_grid, 2, 3);
            Search("rep");
            Assert.Equal("report.docx", Names());
        }

        [Fact]
        public void ExpandInsertsTheVersionRowsAndCollapseTakesThemAway()
        {
            Open();
            Search("rep");
            // Clicking cell 0 of a file row inserts a Latest row and then its versions newest
            // first, all with the same Uuid; a second click removes them.
            Call(_form, "dtgResult_CellContentClick", _grid, new DataGridViewCellEventArgs(0, 0));
            Assert.Equal("report.docx (Latest),Version (2),Version (1)", Names());
            Assert.Equal(new[] { "1", "1", "1" }, _grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Uuid"].Value));
            Call(_form, "dtgResult_CellContentClick", _grid, new DataGridViewCellEventArgs(0, 0));
            Assert.Equal("report.docx", Names());
        }

        [Fact]
        public void EachHeaderSortsByItsColumnAndASecondClickReverses()
        {
            Open();
            Search("r");
            AssertHeaderSorts(_grid, Names, () => { },
                Tuple.Create(3, "roads.txt,readme,rivers.csv,report.docx"),
                Tuple.Create(4, "roads.txt,readme,report.docx,rivers.csv"),
                Tuple.Create(5, "rivers.csv,readme,report.docx,roads.txt"),
                Tuple.Create(2, "readme,report.docx,rivers.csv,roads.txt"));

            // A sort folds an expanded file, with a version row selected, back to its own name.
            Call(_form, "dtgResult_CellContentClick", _grid, new DataGridViewCellEventArgs(0, 2));
            ClickCell(_grid, 2, 4);
            ClickHeader(_grid, 2);
            Assert.Equal("readme,report.docx,rivers.csv,roads.txt", Names());
            // After the sort report.docx sits at row 1 and still expands normally.
            Call(_form, "dtgResult_CellContentClick", _grid, new DataGridViewCellEventArgs(0, 1));
            Assert.Equal("readme,report.docx (Latest),Version (2),Version (1),rivers.csv,roads.txt", Names());
            Search("rep");
            Assert.Equal("report.docx", Names());
        }

        [Fact]
        public void OpenAndRestoreStartTheEngineWithTheRowsFileAndVersion()
        {
            Open();
            // log is the file WaitForLog reads the placed programs' command lines from.
            string log = PlaceEngine("GenieCmdAgent.exe", "Dalvonia.exe");
            Search("rep");
            Call(_form, "dtgResult_CellContentClick", _grid, new DataGridViewCellEventArgs(0, 0));
            // Row 1 is the Version (2) row; both command lines carry the file id and version from
            // the selected row.
            _grid.Rows[1].Selected = true;
            Get<Button>(_form, "btnOpen").PerformClick();
            string open = WaitForLog(log, "GenieCmdAgent.exe").Single();
            Assert.EndsWith(@"\Dalvonia.exe -minst -rf 1 -rv 1 -rt 2 -rd $$P_WINTEMP$$ -rx", open);

            // Supplies the replies OK and Personal for the dialogs Restore shows, so the click
            // does not wait on the user.
            Answer("OK", "Personal");
            Get<Button>(_form, "btnRestore").PerformClick();
            Assert.StartsWith("Dalvonia.exe -minst -rf 1 -rv 1 -rt 2 -rd /", WaitForLog(log, "Dalvonia.exe").Last());
        }

        [Fact]
        public void SearchSettingsChangeTheTextsAndTheCatalogue()
        {
            // SearchSettings.xml is read from the current directory, so the test moves into a new
            // folder and Dispose moves back.
            Directory.SetCurrentDirectory(Catalogue.NewFolder());
            File.WriteAllText("SearchSettings.xml",
                @"<Settings><Text>Find in backup</Text><DB_Path>\Elsewhere\Index.db</DB_Path><CHName>Datei</CHName><Result>{0} hits</Result></Settings>");
            // DB_Path redirects the catalogue, so it is created at Elsewhere/Index.db; {0} in
            // Result takes the hit count.
            Open("Elsewhere/Index.db");
            Assert.Equal("Find in backup", _form.Text);
            Assert.Equal("Datei", _grid.Columns["FileName"].HeaderText);
            Search("rep");
            Assert.Equal("1 hits", Get<Label>(_form, "lblStatus").Text);
        }
    }
}
