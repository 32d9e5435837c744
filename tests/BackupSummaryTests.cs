/*
 * Opens BackupSummary's main window over a new catalogue, with or without the sample history, and
 * checks its statistics, breakdown, history and search views by reading the form's private fields
 * by name. A view is filled after a click or a link handler: for the statistics, breakdown and
 * history views, the tests wait for that view's worker thread to end while pumping messages, and
 * the search waits for its count label. The expected statistics are worked out again from the
 * catalogue's run start times, so they match whatever dates the sample history holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BackupSummary;
using Xunit;
using static Suite.Tests.FormHost;

namespace Suite.Tests
{
    public class SummaryWindow : IDisposable
    {
        const string Data = "Zenmevio/QuaraVio/Jobs/{F4298088-7F22-4808-98AC-50A36B17C7A9}/Data";
        /// <summary>
        /// xUnit makes a new instance for each test, so this initialiser gives each test its own
        /// application data folder (through XDG_CONFIG_HOME) and its own catalogue path.
        /// </summary>
        readonly string _index = Path.Combine(NewAppData(), Data, "Index.db");
        MainForm _form;

        /// <summary>The sample catalogue, its history as the NetHelpers example writes it, the window.</summary>
        void Open(bool history = true)
        {
            // The catalogue must exist before the window is created, which is why it is written
            // first.
            Catalogue.Create(_index);
            if (history)
                Assembly.Load("HistoryExample").GetType("HistoryExample.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new[] { _index } });
            _form = new MainForm();
            _form.Show();
            // Clicks on the window are only made once its database manager field has been set.
            Until(() => Get<NetHelpers.DBManager>(_form, "_dbManager") != null);
        }

        void Wait(string thread)
        {
            // The pumps before and after the wait let queued window messages run, so the thread is
            // looked up after the click has been handled and controls are read after the window
            // has caught up.
            Pump(50);
            Until(() => !Get<Thread>(_form, thread).IsAlive);
            Pump(50);
        }

        string Text(string label) { return Get<Label>(_form, label).Text; }

        public void Dispose() { _form.Dispose(); }

        /// <summary>Sizes in MB of the sample runs, summed by day or by month, oldest first.</summary>
        IEnumerable<double> Runs(int firstRun, bool byMonth)
        {
            return Enumerable.Range(firstRun, 10 - firstRun)
                .GroupBy(run => { var d = NetHelpers.Helpers.CTimeToDate(Catalogue.RunStart(_index, run)); return byMonth ? new DateTime(d.Year, d.Month, 1) : d.Date; })
                .OrderBy(g => g.Key).Select(g => (double)g.Sum());
        }

        [Fact]
        public void StatisticsBucketTheRunsByDayOrMonthAndSumThem()
        {
            Open();
            Get<Button>(_form, "btnSummaryTab").PerformClick();
            var expected = new[]
            {
                Tuple.Create("btnStatWeek", Runs(6, false)),
                Tuple.Create("btnStatMonth", Runs(4, false)),
                Tuple.Create("btnStatYear", Runs(1, true)),
            };
            foreach (var view in expected)
            {
                // Waiting before the click lets the fill started by the tab or the previous view
                // end first, so the plot read afterwards belongs to the view just clicked.
                Wait("_populateStatThread");
                Get<Button>(_form, view.Item1).PerformClick();
                Wait("_populateStatThread");
                // Exactly one PointPlot is expected on the surface; its DataTable's BackupSize
                // column holds one value per bucket.
                var plots = Get<List<NPlot.IDrawable>>(Get<NPlot.Windows.PlotSurface2D>(_form, "plotSurface"), "_drawables");
                var table = (DataTable)plots.OfType<NPlot.PointPlot>().Single().DataSource;
                Assert.Equal(view.Item2, table.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["BackupSize"])));
            }
            Assert.Equal("Last backup size: 9 MB", Text("lblLastBackup"));
            // string.Format makes the expected text use the current culture's decimal separator.
            Assert.Equal(string.Format("Total backup size: {0} MB", 6.9), Text("lblTotalSizeStat"));
        }

        [Fact]
        public void BreakdownFoldsBrowsersAndContactsSkipsEmptyAndOrdersLargestFirst()
        {
            Open();
            Get<Button>(_form, "btnSummaryTab").PerformClick();
            Wait("_populateStatThread");
            // The link handler is called directly with null event arguments, as a click on the
            // link would call it.
            Call(_form, "OnSummaryNavLinkClicked", Get<LinkLabel>(_form, "lnkBreakDown"), null);
            Wait("_populateBreakDownThread");
            var bars = Get<List<KeyValuePair<string, double>>>(Get<GSNetControls.Controls.BarChart>(_form, "chartBreakDown"), "_bars");
            // Each bar's text starts with the category name before a colon; the values are in
            // bytes.
            Assert.Equal(new[] { "Files and Folders", "Outlook Mail", "Bookmarks", "Contacts" }, bars.Select(b => b.Key.Split(':')[0]));
            Assert.Equal(new double[] { 5900000, 800000, 500000, 40000 }, bars.Select(b => b.Value));
            // 800000 bytes is 800000 / 1024 = 781.25 KB, which the second bar's text shows.
            Assert.Equal(string.Format("Outlook Mail: {0} KB", 781.25), bars[1].Key);
            Assert.Equal(string.Format("Total backup size: {0} MB", 6.9), Text("lblTotalSizeBreakDown"));
        }

        string[] History(string link)
        {
            // The handler is invoked with the link as sender and null arguments; the range shown
            // follows the link passed.
            Call(_form, "OnHistoryNavLinkClicked", Get<LinkLabel>(_form, link), null);
            Wait("_populateHistoryThread");
            return HistoryNames();
        }

        string[] HistoryNames()
        {
            // Each row is a panel whose first label reads "Name: " and the file name; names are
            // sorted so the check ignores the order of the rows.
            return Get<Panel>(_form, "pnlHistoryContainer").Controls.OfType<Panel>()
                .Select(p => p.Controls.OfType<Label>().First().Text.Replace("Name: ", "")).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void EachHistoryRangeListsTheFilesBackedUpInIt()
        {
            Open();
            Get<Button>(_form, "btnHistoryTab").PerformClick();
            Wait("_populateHistoryThread");
            // Before any range link is clicked, the tab lists 11 entries, the same count as the
            // any-time range.
            Assert.Equal(11, HistoryNames().Length);
            Assert.Equal(new[] { "budget.xlsx" }, History("lnkToday"));
            Assert.Equal(new[] { "readme", "report.docx" }, History("lnkYesterday"));
            Assert.Equal(new[] { "budget.xlsx", "notes.txt", "readme", "readme", "report.docx", "song.mp3" }, History("lnkCurrentWeek"));
            Assert.Equal(11, History("lnkAnyTime").Length);
            // Scrolled to the end of that list, the next range is drawn from the top of the panel.
            var panel = Get<Panel>(_form, "pnlHistoryContainer");
            panel.AutoScrollPosition = new System.Drawing.Point(0, panel.DisplayRectangle.Height);
            Assert.True(panel.AutoScrollPosition.Y < 0);
            Assert.Equal(8, History("lnkCurrentMonth").Length);
            Assert.Equal(0, panel.AutoScrollPosition.Y);
            Assert.Equal(0, panel.Controls.OfType<Panel>().Min(p => p.Top));

            Call(_form, "OnHistoryNavLinkClicked", Get<LinkLabel>(_form, "lnkSpecificRange"), null);
            // This range covers only entries from 200 to 90 days back.
            Get<DateTimePicker>(_form, "dtpFrom").Value = DateTime.Now.AddDays(-200);
            Get<DateTimePicker>(_form, "dtpTo").Value = DateTime.Now.AddDays(-90);
            Get<Button>(_form, "btnShowRange").PerformClick();
            Wait("_populateHistoryThread");
            Assert.Equal(new[] { "budget.xlsx", "holiday.jpg" }, HistoryNames());
        }

        [Fact]
        public void AnEmptyHistoryListsNone()
        {
            Open(false);
            Get<Button>(_form, "btnHistoryTab").PerformClick();
            Wait("_populateHistoryThread");
            Assert.Empty(HistoryNames());
            // With no history at all, the tab shows its no-items label instead of rows.
            Assert.True(Get<Label>(_form, "lblNoItems").Visible);
        }

        void Search(string text)
        {
            var found = Get<Label>(_form, "lblFound");
            // Clearing the count label first makes the wait below end on the new result rather
            // than the previous one.
            found.Text = "";
            Get<TextBox>(_form, "txtSearch").Text = text;
            Get<Button>(_form, "btnSearch").PerformClick();
            Until(() => found.Visible && found.Text != "");
        }

        [Fact]
        public void TheSearchTabFillsTheGridAndTheCount()
        {
            Open(false);
            Search("rep");
            var grid = Get<DataGridView>(_form, "dgSearch");
            Assert.Equal("report.docx", grid["FileName", 0].Value);
            // string.Format makes the expected size follow the current culture's decimal
            // separator.
            Assert.Equal(string.Format("{0} KB", 13.67), grid["FSize", 0].Value);
            Assert.StartsWith("Found 1 items in ", Text("lblFound"));

            // After a shorter result than the row last clicked, later searches still fill the grid.
            Search("re");
            ClickCell(grid, 2, 1);
            Search("rep");
            Search("re");
            // The grid is checked again after repeated searches, so that the last result's two
            // rows are shown.
            Assert.Equal(2, grid.Rows.Count);
            Assert.StartsWith("Found 2 items in ", Text("lblFound"));
        }
    }
}
