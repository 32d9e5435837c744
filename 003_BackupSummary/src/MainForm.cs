/*
 * Runs a backup summary window with three areas: a file search over the backup index database, a
 * history list filtered by a date range, and a summary area holding a statistics chart and a
 * per-profile size breakdown. The navigation link handlers switch panels and store the current
 * choice in fields such as _currentSummaryView, _minRange and _maxRange. They then start worker
 * threads, aborting and joining any earlier thread first. Workers open the database through
 * ConnectDB, which creates one shared DBManager on first use, then query and aggregate the data.
 * They hand the results to UI methods that re-enter themselves on the form thread through Invoke
 * when called from another thread. ShowLoader is switched on when a worker starts and off again
 * before it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using GSNetControls.Controls;
using NPlot;
using NetHelpers;

namespace BackupSummary
{
    public partial class MainForm : Form
    {
        #region [Methods]

        #region [Navigation]

        /// <summary>
        /// Re-runs whichever summary view is current. For the breakdown it replays the link click
        /// with lnkBreakDown as sender, which restarts the background population; any other view
        /// value does nothing.
        /// </summary>
        private void RefreshCurrentSummaryView()
        {
            switch (_currentSummaryView)
            {
                case SummaryViews.StatisticsView:
                    RefreshCurrentStatisticsView();
                    break;
                case SummaryViews.BreakDownView:
                    OnSummaryNavLinkClicked(this.lnkBreakDown, null);
                    break;
            }
        }
        /// <summary>
        /// Each case calls the matching button handler with null event args. Invalid falls through
        /// to the weekly view, so the week is shown before any period has been picked.
        /// </summary>
        private void RefreshCurrentStatisticsView()
        {
            switch (_currentStatisticsView)
            {
                case StatGroup.Invalid:
                case StatGroup.Last7Days:
                    BtnStatWeekClick(this, null);
                    break;
                case StatGroup.LastMonth:
                    BtnStatMonthClick(this, null);
                    break;
                case StatGroup.LastYear:
                    BtnStatYearClick(this, null);
                    break;
            }
        }
        /// <summary>
        /// The sender is cast directly, so it must be a LinkLabel. The branch is chosen by the
        /// control's Name string, so the designer names "lnkStat" and "lnkBreakDown" must stay in
        /// step with these cases. The clicked link is disabled to mark it as the current one.
        /// </summary>
        private void OnSummaryNavLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var linkLabel = (LinkLabel)sender;
            SetCorrespondingSummaryNavTick(linkLabel);
            switch (linkLabel.Name)
            {
                case "lnkStat":
                    lnkStat.Enabled = false;
                    pnlSummaryContainer.Visible = true;
                    pnlBreakDownContainer.Visible = false;
                    pnlSummaryContainer.BringToFront();
                    _currentSummaryView = SummaryViews.StatisticsView;
                    RefreshCurrentStatisticsView();
                    break;
                case "lnkBreakDown":
                    lnkBreakDown.Enabled = false;
                    pnlSummaryContainer.Visible = false;
                    pnlBreakDownContainer.Visible = true;
                    pnlBreakDownContainer.BringToFront();

                    // Any breakdown thread still running is aborted and joined before a new one
                    // starts, so two threads never fill the breakdown chart at the same time.
                    AbortBreakDownPopulation();
                    _populateBreakDownThread = new Thread(PopulateBreakDown);
                    _populateBreakDownThread.Start();

                    _currentSummaryView = SummaryViews.BreakDownView;
                    break;
            }
        }
        private void OnHistoryNavLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var linkLabel = (LinkLabel)sender;
            SetCorrespondingHistoryNavTick(linkLabel);
            // Every link except the specific-range one hides the range pickers before the new
            // range is applied.
            if (linkLabel.Name != lnkSpecificRange.Name)
                SetRangeVisibility(false);
            switch (linkLabel.Name)
            {
                case "lnkAnyTime":
                    lnkAnyTime.Enabled = false;

                    // The any-time filter sets both bounds to DateTime.MinValue rather than to
                    // real dates.
                    _minRange = DateTime.MinValue;
                    _maxRange = DateTime.MinValue;
                    break;
                case "lnkToday":
                    lnkToday.Enabled = false;

                    _minRange = Helpers.MinimizeDate(DateTime.Now);
                    _maxRange = Helpers.MaximizeDate(DateTime.Now);
                    break;
                case "lnkYesterday":
                    lnkYesterday.Enabled = false;

                    // Yesterday takes the day bounds produced by Helpers.MinimizeDate and
                    // MaximizeDate for now, and moves each back by one day.
                    _minRange = Helpers.MinimizeDate(DateTime.Now);
                    _minRange = _minRange.AddDays(-1);
                    _maxRange = Helpers.MaximizeDate(DateTime.Now);
                    _maxRange = _maxRange.AddDays(-1);
                    break;
                case "lnkCurrentWeek":
                    lnkCurrentWeek.Enabled = false;

                    // The "current week" is a rolling range, not a calendar week: it runs from
                    // seven days before today's minimized date up to today's maximized date.
                    _minRange = Helpers.MinimizeDate(DateTime.Now);
                    _minRange = _minRange.AddDays(-7);
                    _maxRange = Helpers.MaximizeDate(DateTime.Now);
                    break;
                case "lnkCurrentMonth":
                    lnkCurrentMonth.Enabled = false;

                    // Like the week, the "month" is a rolling 30 days back from today, not a
                    // calendar month.
                    _minRange = Helpers.MinimizeDate(DateTime.Now);
                    _minRange = _minRange.AddDays(-30);
                    _maxRange = Helpers.MaximizeDate(DateTime.Now);
                    break;
                case "lnkSpecificRange":
                    // This branch only shows the range pickers. No history population starts here,
                    // because the check after the switch excludes this link.
                    SetRangeVisibility(true);
                    lnkSpecificRange.Enabled = false;
                    break;
                default:
                    break;
            }
            if (linkLabel.Name != lnkSpecificRange.Name)
            {
                AbortHistoryPopulation();
                // The lambda reads the fields _minRange and _maxRange when the thread runs, not
                // when it is created. The previous history thread has already been aborted and
                // joined just above.
                _populateHistoryThread = new Thread(() => PopulateHistory(_minRange, _maxRange, PagerDirection.First, true));
                _populateHistoryThread.Start();
            }
        }

        #endregion

        #region HistoryView


        /// <summary>
        /// wraps a panel and set data
        /// </summary>
        /// <param name="Name">backup name</param>
        /// <param name="Date"> backup date </param>
        /// <param name="Path">backup path</param>
        private Control CreateListItem(string Name, DateTime Date, string Path, bool AddSeparator = true)
		{
            // Builds one history entry: a 530-pixel panel with name, date and path labels stacked
            // one under another and a 1-pixel gray separator. The panel and every child carry Path
            // in Tag, and each label's tooltip shows the full path.
            var panel = new Panel { BorderStyle = BorderStyle.None, Width = 530 };

            var pnlLine = new Panel();
			pnlLine.Height = 1;
			pnlLine.Width = 530;
			pnlLine.BackColor = Color.FromArgb(0xE0, 0xE0, 0xE0);
			// The separator's top is set again below, once the panel's height is known.
			pnlLine.Location = new System.Drawing.Point(panel.Width / 2 - 240, panel.Height - 10);
			pnlLine.Tag = Path;
			pnlLine.BringToFront();
			// With AddSeparator false the line is still added to the panel but hidden, so every
			// item has the same four child controls.
			if (!AddSeparator)
			    pnlLine.Visible = false;

			var lblName = new Label();
			lblName.Font = _itemFontBold;
			lblName.ForeColor = Color.Black;
            // With UseMnemonic off, an '&' in a backup name is shown literally instead of marking
            // an access key.
            lblName.UseMnemonic = false;
		    string subName = Helpers.FitStringToCell(Name);
			lblName.Text = Helpers.GetResourceString("IDS_NAME", true) + ":" + " " + subName;
			lblName.Width = 560;
			lblName.Location = new System.Drawing.Point(8, 8);
			lblName.Tag = Path;
			


			var lblDate = new Label();
			lblDate.Font = _itemFont;
			lblDate.ForeColor = Color.FromArgb(0x34, 0x34, 0x34);
            lblDate.Text = Helpers.GetResourceString("IDS_BACKUP_DATE", true) + ":" + " " + Helpers.FitStringToCell(Date.ToShortDateString());
			lblDate.Width = 560;
			lblDate.UseMnemonic = false;
			// Each following label starts 2 pixels above the bottom of the one before it, so the
			// three lines sit slightly overlapped and closer together.
			lblDate.Location = new System.Drawing.Point(lblName.Left, lblName.Bottom - 2);
			lblDate.Tag = Path;

            var lblPath = new Label();
			lblPath.Font = _itemFont;
			lblPath.ForeColor = Color.FromArgb(88, 168, 204);
			lblPath.Text = Helpers.GetResourceString("IDS_PATH",true) + ":" + " " + Helpers.FitStringToCell(Path);
			lblPath.Width = 560;
			lblPath.UseMnemonic = false;
			lblPath.Location = new System.Drawing.Point(lblName.Left, lblDate.Bottom - 2);
			lblPath.Tag = Path;
            
			toolTip1.SetToolTip(lblPath, Path);
			toolTip1.SetToolTip(lblDate, Path);
			toolTip1.SetToolTip(lblName, Path);


			panel.SuspendLayout();
			panel.Controls.Add(lblName);
			panel.Controls.Add(lblDate);
			panel.Controls.Add(lblPath);
			panel.Controls.Add(pnlLine);
			panel.ResumeLayout();


			// The panel height is the three label heights plus 15, and the separator sits 10
			// pixels above the bottom. For example, three 23-pixel labels give a height of 84 and
			// a separator top of 74.
			panel.Height = lblName.Height + lblDate.Height + lblPath.Height + 15;
			pnlLine.Top = panel.Height - 10;
			panel.Tag = Path;
            return panel;
		}

        #endregion

        private void InitTest()
        {

        }

		private void MainFormLoad(object sender, EventArgs e)
		{
			// The side bar is initialized before the search tab is opened and before the databases
			// are connected.
			InitSideBar();
			InitTest();
            
            try
            {
                // The logo path is relative to the current working directory. Any exception while
                // loading it is caught, so the form still opens without the logo.
                if (File.Exists(@"Html\_GSImages_\SearchLog.png"))
                {
                    imgSearchLogo.Image = Image.FromFile(@"Html\_GSImages_\SearchLog.png");
                }
            }
            catch (Exception)
            {
            }

            btnSearchTab_Click(this, null);

            // Both databases are connected on load, and the return values are not checked here.
            // The worker methods call ConnectDB again before they query.
            if ((_dbManager == null) || (!_dbManager.IsConnected()))
                ConnectDB();
            if ((_dbManagerHis == null) || (!_dbManagerHis.IsConnected()))
                ConnectHistoryDB();


            pnlSummaryContainer.Height = pnlHistoryContainer.Height;
		}

		#endregion

		#region [Statistics View]

        /// <summary>
        /// Join blocks the caller until the aborted thread has ended, so a thread started right
        /// after this never overlaps with the old one.
        /// </summary>
        private void AbortStatPopulation()
        {
            if (_populateStatThread != null && _populateStatThread.IsAlive)
            {
                _populateStatThread.Abort();
                _populateStatThread.Join();
            }
        }

		/// <summary>
		/// Converts the bounds to seconds since 1970, reads the backup runs in that span and sums
		/// their sizes per day or per month. It then draws the chart and afterwards fills the last
		/// and total size labels. A start one day after the epoch gives sTime 86400, and a
		/// DateTime.MinValue bound becomes -1.
		/// </summary>
		private void PopulateStat(DateTime dtStart, DateTime dtEnd, StatGroup group)
		{
            ShowLoader(true);
            try
			{
				int sTime = -1;
				if (dtStart > DateTime.MinValue)
                    sTime = (int)(dtStart - new DateTime(1970, 1, 1)).TotalSeconds;


				int eTime = -1;
				if (dtEnd > DateTime.MinValue)
                    eTime = (int)(dtEnd - new DateTime(1970, 1, 1)).TotalSeconds;


                if (!ConnectDB())
                { ShowLoader(false); return; }

				List<RunInfo> RunInfoList;
				Dictionary<DateTime, UInt64> groups = new Dictionary<DateTime, ulong>();
                // When GetBackupRuns returns false, no chart is built, so the previous chart stays
                // on screen.
                if (_dbManager.GetBackupRuns(sTime, eTime, out RunInfoList))
                {
                    foreach (var runInfo in RunInfoList)
                    {
                        var time = DateTime.Now;
                        switch (group)
                        {
                            case StatGroup.Last7Days:
                            case StatGroup.LastMonth:
                                // For the 7-day and month views each run falls into the bucket of
                                // its day, via Helpers.MinimizeDate.
                                time = Helpers.MinimizeDate(runInfo.StartTime);
                                break;
                            case StatGroup.LastYear:
                                // For the year view the key is the first day of the run's month,
                                // so runs on the 3rd and the 17th of the same month share one
                                // bucket.
                                time = Helpers.MinimizeDate(new DateTime(runInfo.StartTime.Year, runInfo.StartTime.Month, 1));
                                break;
                        }
                        // Sizes in the same bucket are added together. Two runs of 100 and 250
                        // bytes on the same day give a bucket of 350.
                        if (groups.ContainsKey(time))
                            groups[time] += runInfo.RunSize;
                        else
                            groups[time] = runInfo.RunSize;
                    }
                    BuildStatChart(groups, group);
                }
            }
            catch (Exception)
			{
                // On any exception the chart is built from an empty dictionary, which shows the
                // "no items" label and clears the plot.
                BuildStatChart(new Dictionary<DateTime, UInt64>(), group);
			}



			// The size labels are filled in their own try block, so they are set even when
			// building the chart failed. On failure both show 0.
			try
			{
				// check backup size
				ulong lastBackupSize;
                _dbManager.GetLastBackupSize(out lastBackupSize);

				// backup total size
				ulong totalBackupSize;
                _dbManager.GetTotalBackupSize(out totalBackupSize);

                SetBackupStatInfo(totalBackupSize, lastBackupSize);
			}
			catch (Exception)
			{
                SetBackupStatInfo(0, 0);
			}



            ShowLoader(false);
		}

        delegate void SetBackupStatInfoDel(ulong totalSize, ulong LastSize);
        /// <summary>
        /// Off the UI thread this calls itself again through a cached delegate, created on first
        /// use. Invoke blocks the worker until the labels are updated.
        /// </summary>
        private void SetBackupStatInfo(ulong totalSize, ulong LastSize)
        {
            if (this.InvokeRequired)
            {
                if (_delSetBStatInfo == null)
                    _delSetBStatInfo = new SetBackupStatInfoDel(SetBackupStatInfo);
                Invoke(_delSetBStatInfo, new object[] { totalSize, LastSize });
                return;
            }
            lblLastBackup.Text = String.Format("{0}: {1}", Helpers.GetResourceString("IDS_LAST_BACKUP_SIZE"), Helpers.SizeFormat(LastSize));
            lblTotalSizeStat.Text = String.Format("{0}: {1}", Helpers.GetResourceString("IDS_TOTAL_SIZE"), Helpers.SizeFormat(totalSize));
        }

        /// <summary>
        /// Draws the statistics chart from the per-bucket sizes. With no buckets it centers
        /// lblNoItems over the summary panel and clears the plot. Otherwise it plots the buckets in
        /// date order against their position, scaled by a factor derived from the largest size.
        /// </summary>
        private void BuildStatChart(Dictionary<DateTime, UInt64> statGroups, StatGroup groupType)
        {
            if (this.InvokeRequired)
            {
                if (_delStatChart == null)
                    _delStatChart = new BuildStatChartDelegate(BuildStatChart);
                Invoke(_delStatChart, new object[] { statGroups, groupType });
                return;
            }

            if (statGroups.Count == 0)
            {
                lblNoItems.Parent = pnlSummaryContainer;

                lblNoItems.Left = pnlSummaryContainer.Width / 2 - lblNoItems.Width / 2;

                lblNoItems.Visible = true;
                lblNoItems.BringToFront();
                plotSurface.Clear();
                plotSurface.Refresh();
                return;
            }
            lblNoItems.Visible = false;

            // The sorted copy orders buckets by date, so Index 0 is always the earliest bucket.
            SortedDictionary<DateTime, ulong> dataInOrder = new SortedDictionary<DateTime, ulong>(statGroups);

            DataTable dataTable = new DataTable("BackupInfo");
            dataTable.Columns.Add("Index", typeof(int));
            dataTable.Columns.Add("BackupDate", typeof(DateTime));
            dataTable.Columns.Add("BackupSize", typeof(ulong));
            DataTable hiddenTable = new DataTable("HiddenInfo");
            hiddenTable.Columns.Add("X", typeof(DateTime));
            hiddenTable.Columns.Add("Y", typeof(ulong));

            DateTime minDate = DateTime.MaxValue;
            DateTime maxDate = DateTime.MinValue;

            // The largest size, maxSize, sets both the scale factor and the top of the Y axis
            // below.
            ulong maxSize = 0;
            ulong minSize = UInt64.MaxValue;

            foreach (var item in dataInOrder)
            {
                var time = item.Key;
                if (time < minDate)
                    minDate = time;
                if (time > maxDate)
                    maxDate = time;
                var size = item.Value;
                if (size > maxSize)
                    maxSize = size;
                if (size < minSize)
                    minSize = size;
            }

            // Sizes are divided by the factor with integer division, so plotted values are whole
            // units. If the factor were 1024, a 3000-byte bucket would be plotted as 2.
            var factor = Helpers.GetBytesTickFactor(maxSize);
            int i = 0;
            foreach (var item in dataInOrder)
            {
                DataRow row = dataTable.NewRow();
                // The X value is the row index, not the date, so buckets are evenly spaced however
                // far apart their dates are.
                row["Index"] = i++;
                row["BackupDate"] = item.Key;
                row["BackupSize"] = item.Value / factor;
                dataTable.Rows.Add(row);
            }
            // The two transparent series run from X = -1 to the row count at heights maxSize /
            // factor + 10 and 0. They force the axes to leave a margin around the real points and
            // to include zero. With 4 rows and a scaled maximum of 50, the axes span at least
            // -1..4 and 0..60.
            ArrayList X = new ArrayList { -1, dataTable.Rows.Count };
            ArrayList Y = new ArrayList { maxSize / factor + 10, maxSize / factor + 10 };
            ArrayList YMin = new ArrayList { 0, 0 };


            plotSurface.Clear();
            Grid grid = new Grid();
            grid.VerticalGridType = NPlot.Grid.GridType.Coarse;
            grid.HorizontalGridType = NPlot.Grid.GridType.Coarse;
            grid.MajorGridPen = new Pen(Color.Silver, 0.7f);
            plotSurface.Add(grid);
            // A line needs at least two points, so a single bucket is shown by its marker alone.
            if (dataTable.Rows.Count > 1)
            {
                LinePlot linePlot = new LinePlot();
                linePlot.DataSource = dataTable;
                linePlot.AbscissaData = "Index";
                linePlot.OrdinateData = "BackupSize";
                linePlot.Pen = new Pen(Color.FromArgb(0x15, 0x8D, 0xC5), 2.0f);
                plotSurface.Add(linePlot);
            }

            LinePlot hiddenLinePlot = new LinePlot();
            hiddenLinePlot.AbscissaData = X;
            hiddenLinePlot.OrdinateData = Y;
            hiddenLinePlot.Pen = new Pen(Color.Transparent, 0.1f);
            plotSurface.Add(hiddenLinePlot);
            LinePlot hiddenLinePlotMin = new LinePlot();
            hiddenLinePlotMin.AbscissaData = X;
            hiddenLinePlotMin.OrdinateData = YMin;
            hiddenLinePlotMin.Pen = new Pen(Color.Transparent, 0.1f);
            plotSurface.Add(hiddenLinePlotMin);



            // The markers are added after the line, so they are drawn on top of it.
            PointPlot pointPlotReal = new PointPlot(
                new Marker(Marker.MarkerType.FilledCircle) { Color = Color.FromArgb(0x13, 0x6A, 0xC7), Pen = new Pen(Color.FromArgb(0x13, 0x6A, 0xC7), 5.0f) });
            pointPlotReal.DataSource = dataTable;
            pointPlotReal.AbscissaData = "Index";
            pointPlotReal.OrdinateData = "BackupSize";
            plotSurface.Add(pointPlotReal);




            plotSurface.XAxis1.TicksIndependentOfPhysicalExtent = false;
            plotSurface.XAxis1.TickTextNextToAxis = false;
            plotSurface.XAxis1.TicksAngle = (float)(Math.PI / 2.0f);
            plotSurface.XAxis1.LabelOffset = 10;
            plotSurface.XAxis1.Label = Helpers.GetResourceString("IDS_TIME");
            plotSurface.XAxis1.LabelFont = new Font(fontFamily, 18, FontStyle.Bold, GraphicsUnit.Pixel);
            plotSurface.XAxis1.IncreaseRange(0.2f);
            plotSurface.YAxis1.IncreaseRange(0.2f);


            // The numeric X axis is replaced by a label axis that puts text at each row index. The
            // axis title is reassigned on every row with the same value for the chosen group.
            LabelAxis xAxisLabels = new LabelAxis(plotSurface.XAxis1);
            for (var j = 0; j < dataTable.Rows.Count; j++)
            {
                switch (groupType)
                {
                    case StatGroup.Last7Days:
                        xAxisLabels.Label = String.Format("{0} ({1})", NetHelpers.Helpers.GetResourceString("IDS_TIME"), NetHelpers.Helpers.GetResourceString("IDS_DAYS"));
                        // DayOfWeek.ToString gives the enum name, which does not follow the
                        // current culture. The "MMM" month names used in the other views do follow
                        // the culture.
                        xAxisLabels.AddLabel(((DateTime)dataTable.Rows[j]["BackupDate"]).DayOfWeek.ToString(), Convert.ToInt32(dataTable.Rows[j]["Index"]));
                        break;
                    case StatGroup.LastMonth:
                        xAxisLabels.Label = String.Format("{0} ({1})", NetHelpers.Helpers.GetResourceString("IDS_TIME"), NetHelpers.Helpers.GetResourceString("IDS_DAYS"));
                        // The month view labels each day as its abbreviated month name followed by
                        // the day number, such as "Mar 5" in an English culture.
                        string myday = string.Format("{0} {1}", ((DateTime)dataTable.Rows[j]["BackupDate"]).ToString("MMM"), ((DateTime)dataTable.Rows[j]["BackupDate"]).Day);
                        xAxisLabels.AddLabel(myday, Convert.ToInt32(dataTable.Rows[j]["Index"]));
                        break;
                    case StatGroup.LastYear:
                        xAxisLabels.Label = String.Format("{0} ({1})", NetHelpers.Helpers.GetResourceString("IDS_TIME"), NetHelpers.Helpers.GetResourceString("IDS_MONTHS"));
                        xAxisLabels.AddLabel(((DateTime)dataTable.Rows[j]["BackupDate"]).ToString("MMM"), Convert.ToInt32(dataTable.Rows[j]["Index"]));
                        break;
                }
            }
            xAxisLabels.TickTextFont = new Font(fontFamily, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            xAxisLabels.TicksLabelAngle = 45;
            plotSurface.XAxis1 = xAxisLabels;


            plotSurface.YAxis1.AutoScaleTicks = true;
            plotSurface.YAxis1.TicksIndependentOfPhysicalExtent = true;


            plotSurface.YAxis1.TickTextNextToAxis = true;

            // The Y axis starts at zero, and the large tick step that follows is a fifth of the
            // padded top. For example, a scaled maximum of 40 gives a top of 50 and a step of 10.
            plotSurface.YAxis1.WorldMin = 0;

            ((LinearAxis)plotSurface.YAxis1).LargeTickStep = (maxSize / factor + 10) / 5;
            ((LinearAxis)plotSurface.YAxis1).NumberOfSmallTicks = 1;
            plotSurface.YAxis1.LabelOffset = 10;
            // The unit text comes from the same maxSize as the divisor, so the axis title matches
            // the scaled values.
            plotSurface.YAxis1.Label = string.Format("{0} ({1})", NetHelpers.Helpers.GetResourceString("IDS_SIZE"), Helpers.GetBytesTickFactorString(maxSize));
            plotSurface.YAxis1.LabelFont = new Font(fontFamily, 18, FontStyle.Bold, GraphicsUnit.Pixel);



            // cause repaint
            plotSurface.Refresh();
        }

		#endregion

        /// <summary>
        /// Joins the user's application-data folder with a fixed relative path ending in Index.db.
        /// </summary>
        string GetDefaultDBPath()
		{
            string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                   @"Zenmevio\QuaraVio\Jobs\{F4298088-7F22-4808-98AC-50A36B17C7A9}\Data\Index.db");
			return dbPath;
		}

        /// <summary>
        /// Uses the same job data folder as GetDefaultDBPath, but the History2.db file.
        /// </summary>
        string GetHistoryDBPath()
        {
            string dbPathHistory = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                   @"Zenmevio\QuaraVio\Jobs\{F4298088-7F22-4808-98AC-50A36B17C7A9}\Data\History2.db");
            return dbPathHistory;
        }

        /// <summary>
        /// Creates the DBManager only once, from _dbPath or the default path when _dbPath is empty,
        /// and keeps reusing it. It reconnects only when IsConnected is false and returns true when
        /// already connected. The one instance is used both from the form thread at load and from
        /// the worker threads.
        /// </summary>
        private bool ConnectDB()
		{
			if (_dbManager == null)
			{
				if (String.IsNullOrEmpty(_dbPath))
					_dbPath = GetDefaultDBPath();
				_dbManager = new DBManager(_dbPath);
			}

			var success = true;
			if (!_dbManager.IsConnected())
				success = _dbManager.ConnectDB();

            return success;
		}

        /// <summary>
        /// Same pattern as ConnectDB, but for the history database in _dbManagerHis and
        /// _dbPathHistory.
        /// </summary>
        private bool ConnectHistoryDB()
        {
            if (_dbManagerHis == null)
            {
                if (String.IsNullOrEmpty(_dbPathHistory))
                    _dbPathHistory = GetHistoryDBPath();
                _dbManagerHis = new DBManager(_dbPathHistory);
            }
            var success = true;
            if (!_dbManagerHis.IsConnected())
                success = _dbManagerHis.ConnectDB();
            return success;
        }
		
		#region Search
        /// <summary>
        /// When there are no results the grid stays unbound, since DesetSource already set its
        /// DataSource to null. Rows.Count is then 0 and the label reports zero items.
        /// </summary>
        private void SetSource(bool isNotEmpty)
        {
            if (isNotEmpty)
            {
                // Mono's grid keeps the list's old position when the same list is bound again, and
                // throws once the list is shorter: a new binding context starts it afresh.
                dgSearch.BindingContext = new BindingContext();
                dgSearch.DataSource = _resultList;
                dgSearch.ClearSelection();
            }
            lblFound.Visible = true;
            // The elapsed time is shown as whole seconds and the Milliseconds part, so a search
            // taking 1 min 2.5 s is reported as 62 s 500 ms.
            lblFound.Text = string.Format(_Result, dgSearch.Rows.Count.ToString(), ((int)(DateTime.Now - _startTime).TotalSeconds).ToString(), (DateTime.Now - _startTime).Milliseconds.ToString());
        }

        /// <summary>
        /// Clears the grid binding and hides the result label before a new search starts.
        /// </summary>
        private void DesetSource()
        {
            dgSearch.DataSource = null;
            lblFound.Visible = false;
        }

		/// <summary>
		/// Queries the index database for sQuery and merges rows that share a Uuid into one entry
		/// that keeps the older rows as Versions. It then builds a SearchItem per entry with a
		/// cached icon for its extension. Grid updates go through Invoke, so this can run on a
		/// worker thread.
		/// </summary>
		private void Search(string sQuery)
        {
            ShowLoader(true);
            try
            {
                _startTime = DateTime.Now;
                this.dgSearch.Invoke(new VoidDelegate(DesetSource));

                _resultDic.Clear();

                string dbPath;
                // The fallback path is built by plain concatenation, so _DB_Path must begin with a
                // directory separator.
                if (string.IsNullOrEmpty(_dbPath) || !File.Exists(_dbPath))
                {
                    dbPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    dbPath += _DB_Path;
                }
                else
                    dbPath = _dbPath;

                // The row with the larger LatestIBackUp becomes the entry, and the others are kept
                // as versions. For rows of one Uuid with values 5, 8 and 3: 5 is stored; 8
                // replaces it and takes 5 as a version; 3 is added to 8's versions. On equal
                // values the later row takes over.
                foreach (var file in DBManager.Search(sQuery, dbPath))
                {
                    if (!_resultDic.ContainsKey(file.Uuid))
                        _resultDic.Add(file.Uuid, file);
                    else if (_resultDic[file.Uuid].LatestIBackUp > file.LatestIBackUp)
                        _resultDic[file.Uuid].Versions.Add(new TimelineVersion(file.Uuid, file.VersionNum, file.LatestSize, file.LatestIBackUp, file.LatestModificationDate, file.Source));
                    else
                    {
                        foreach (TimelineVersion ver in _resultDic[file.Uuid].Versions)
                            file.Versions.Add(ver);
                        file.Versions.Add(new TimelineVersion(_resultDic[file.Uuid].Uuid, _resultDic[file.Uuid].VersionNum, _resultDic[file.Uuid].LatestSize, _resultDic[file.Uuid].LatestIBackUp, _resultDic[file.Uuid].LatestModificationDate, _resultDic[file.Uuid].Source));
                        _resultDic[file.Uuid] = file;
                    }
                }

                _resultList.Clear();

                foreach (var file in _resultDic.Values)
                {
                    // Image list indexes 2 and 3 are used for files with no older versions, and 0
                    // for both when versions exist.
                    int imKey = 0;
                    int imgKeyVers = 2;
                    int imgKeyVerArrow = 3;
                    string fileExten = "NoExtention";

                    // The extension is taken from the last dot, including the dot, e.g.
                    // "C:\a\b.txt" gives ".txt". A name with no dot uses one shared "NoExtention"
                    // icon key.
                    if (file.Source.LastIndexOf('.') > file.Source.LastIndexOf('\\'))
                        fileExten = file.Source.Substring(file.Source.LastIndexOf('.'));

                    // Icons are cached per extension in imgs. The first file with a new extension
                    // fetches its icon, whose index is Count - 1 because it was just appended.
                    if (!imgs.Images.ContainsKey(fileExten))
                    {
                        imgs.Images.Add(fileExten, IconFinder.GetFileIcon(fileExten));
                        imKey = imgs.Images.Count - 1;
                    }
                    else
                        imKey = imgs.Images.IndexOfKey(fileExten);

                    if (file.Versions.Count != 0)
                    {
                        imgKeyVerArrow = 0;
                        imgKeyVers = 0;
                    }
                    // The file name is the text after the last backslash and is passed twice. The
                    // modification time is read as a Windows file time and shown in local time.
                    _resultList.Add(new SearchItem
                    (
                      imgs.Images[imgKeyVers],
                      imgs.Images[imKey],
                      file.Source.Substring(file.Source.LastIndexOf('\\') + 1),
                      Helpers.SizeFormat((UInt64)file.LatestSize),
                      DateTime.FromFileTime(file.LatestModificationDate).ToString(),
                      file.Uuid.ToString(),
                      imgKeyVerArrow,
                      file.VersionNum,
                      file.LatestSize,
                      imKey,
                      imgs.Images[3],
                      file.Source.Substring(file.Source.LastIndexOf('\\') + 1),
                      file.Source,
                      0
                      ));
                }
                // The grid is set on the UI thread.
                this.dgSearch.Invoke((MethodInvoker)delegate
                {
                    this.dgSearch.AutoGenerateColumns = false;
                    // _resultList was built with one item per dictionary value, so its count
                    // matches the number of dictionary entries.
                    bool isNotEmpty = _resultDic.Values.Count != 0;
                    SetSource(isNotEmpty);
                    // The grid rows are assumed to line up one to one with _resultList, so the row
                    // index is used to find the item and its Uuid to fetch the full source path for
                    // the tooltip.
                    foreach (DataGridViewRow row in dgSearch.Rows)
                    {
                        row.Cells[1].ToolTipText = _resultDic[long.Parse(_resultList[row.Index].Uuid)].Source;
                    }
                });
            }
            catch (Exception)
            {
            }
            // Reached after caught exceptions as well, so the loader never stays on after a failed
            // search.
            ShowLoader(false);
        }

		#endregion

        /// <summary>
        /// Same abort-then-join pattern as AbortStatPopulation, for the breakdown thread.
        /// </summary>
        private void AbortBreakDownPopulation()
        {
            if (_populateBreakDownThread != null && _populateBreakDownThread.IsAlive)
            {
                _populateBreakDownThread.Abort();
                _populateBreakDownThread.Join();
            }
        }

		/// <summary>
		/// Reads the per-profile statistics and computes each profile's size. It merges all browser
		/// profiles into one bookmarks entry and both contact profiles into one contacts entry, and
		/// keys every entry by size for the chart. The total size label is filled afterwards in a
		/// separate try block.
		/// </summary>
		private void PopulateBreakDown()
		{
            ShowLoader(true);
            try
			{
                if (!ConnectDB())
                { ShowLoader(false); return; }

                Dictionary<int, StatisticObject> stat;
                if (!_dbManager.GetStatistics(out stat))
                { ShowLoader(false); return; }
                ulong backupTotalSize = 0;
                foreach (var p in stat)
					backupTotalSize += p.Value.TotalSizeUniqueAll;

                StatisticsUI browserUisBookmarks = new StatisticsUI() { Name = Helpers.GetResourceString("IDS_BOOKMARKS") };
                StatisticsUI browserUisContacts = new StatisticsUI() { Name = Helpers.GetResourceString("IDS_CONTACTS") };

                // The SortedDictionary is keyed by size and ordered with DescendCompare. Its keys
                // must be unique, which is why sizes are bumped further down.
                SortedDictionary<ulong, StatisticsUI> breakDown = new SortedDictionary<ulong, StatisticsUI>(new DescendCompare());
                bool isBrowserBookmark = false;
                bool isContactsContacts = false;
                foreach (var p in stat)
				{
                    // Profiles with no unique size are skipped before the browser and contact
                    // flags are checked, so they never create the merged entries.
                    if (p.Value.TotalSizeUniqueAll == 0)
                        continue;
                    StatisticsUI ui = new StatisticsUI();

                    bool browsersFlag = false;
					bool contactsFlag = false;


                    string profileName = p.Value.ProfileName;
                    // ProfileId -1 is shown as files and folders. Browser and contact profile
                    // names are matched case-insensitively against the internal label constants,
                    // and any other profile uses its GUIName.
                    if (p.Value.ProfileId == -1)
                        ui.Name = Helpers.GetResourceString("IDS_FILESFOLDERS");
					else if (String.Compare(profileName, ID_INTERNALLABEL_FIREFOX, true) == 0 || String.Compare(profileName, ID_INTERNALLABEL_GOOGLE, true) == 0 || 
                        String.Compare(profileName, ID_INTERNALLABEL_IE, true) == 0 || String.Compare(profileName, ID_INTERNALLABEL_OPERA, true) == 0 || String.Compare(profileName, ID_INTERNALLABEL_SAFARI, true) == 0)
                    {
                        browsersFlag = true;
                        isBrowserBookmark = true;
                    }
					else if (String.Compare(profileName, ID_INTERNALLABEL_CONTACTS, true) == 0 || String.Compare(profileName, ID_INTERNALLABEL_LIVECONTACTS, true) == 0)
                    {
						contactsFlag = true;
                        isContactsContacts = true;
                    }
					else
						ui.Name = p.Value.GUIName;


					// Removed bytes are subtracted but clamped at zero, so 500 unique and 700
					// removed gives 0 instead of wrapping around the unsigned range.
					ulong profileBackupSize = p.Value.TotalSizeUniqueAll > p.Value.TotalSizeRemoved ? p.Value.TotalSizeUniqueAll - p.Value.TotalSizeRemoved : 0;

                    if (browsersFlag)
                        browserUisBookmarks.Size += profileBackupSize;
                    else if (contactsFlag)
                        browserUisContacts.Size += profileBackupSize;
                    else
                    {
                        // Equal sizes are bumped up one byte until the key is free. Two 1000-byte
                        // profiles end up under keys 1000 and 1001, and ui.Size keeps the bumped
                        // value.
                        while (breakDown.ContainsKey(profileBackupSize))
                            profileBackupSize++;
                        ui.Size = profileBackupSize;
                        breakDown.Add(ui.Size, ui);
                    }
				}
                // The merged browser and contacts entries are added once each, after all single
                // profiles, and are bumped the same way if their size is already a key.
                if (isBrowserBookmark)
                {
                    while (breakDown.ContainsKey(browserUisBookmarks.Size))
                        browserUisBookmarks.Size++;
                    breakDown.Add(browserUisBookmarks.Size, browserUisBookmarks);
                }
                if (isContactsContacts)
                {
			        while (breakDown.ContainsKey(browserUisContacts.Size))
                        browserUisContacts.Size++;
                    breakDown.Add(browserUisContacts.Size, browserUisContacts);
                }
                BuildBreakDownChart(breakDown);
            }
            catch (Exception)
			{
                // On any exception the breakdown chart is built from an empty dictionary.
                BuildBreakDownChart(new SortedDictionary<ulong, StatisticsUI>());
			}



			try
			{
				// total backup size
				ulong backupTotalSize;
				_dbManager.GetTotalBackupSize(out backupTotalSize);

				SetBreakDownInfo(backupTotalSize);
			}
			catch (Exception)
			{
                SetBreakDownInfo(0);
			}
            ShowLoader(false);
		}

        delegate void SetBreakDownInfoDelegate(ulong totalSize);
        /// <summary>
        /// Uses the same marshal-to-UI-thread pattern with a cached delegate as SetBackupStatInfo.
        /// </summary>
        private void SetBreakDownInfo(ulong totalSize)
        {
            if (this.InvokeRequired)
            {
                if (_delSetBrkDnInf == null)
                    _delSetBrkDnInf = new SetBreakDownInfoDelegate(SetBreakDownInfo);
                Invoke(_delSetBrkDnInf, new object[] { totalSize });
                return;
            }
            lblTotalSizeBreakDown.Text = String.Format("{0}: {1}", Helpers.GetResourceString("IDS_TOTAL_SIZE"), Helpers.SizeFormat(totalSize));
        }
    }
}
