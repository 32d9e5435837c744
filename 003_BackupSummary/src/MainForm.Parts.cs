/*
 * Drives the main window's side bar of three tabs, each showing its own panel, and the statistics,
 * breakdown and history views inside them. Loads run on worker threads kept in fields, so a new
 * history or statistics load first aborts the one still running. Workers hand their results back
 * through Invoke and the delegate types declared here, since controls may only be changed on the
 * UI thread. Within each group of navigation links the chosen one is bold, and the one left
 * disabled marks the view shown, which btnHistoryTab_Click uses to find the range shown last. The
 * history range chosen last stays in _minRange and _maxRange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NetHelpers;

namespace BackupSummary
{
    public enum SummaryViews
    {
        StatisticsView,
        BreakDownView
    }

    /// <summary>
    /// Invalid is the value until a statistics button is clicked; the Stat buttons pass each of the
    /// other three together with its matching start date.
    /// </summary>
    public enum StatGroup
    {
        Invalid,
        Last7Days,
        LastMonth,
        LastYear
    }

    public enum PagerDirection
    {
        First
    }

    /// <summary>
    /// One category of the breakdown chart: its name and its size in bytes.
    /// </summary>
    public class StatisticsUI
    {
        public string Name;
        public ulong Size;
    }

    public partial class MainForm
    {
        #region [Fields]

        // Profile names of the catalogue's statistics that the breakdown folds into Bookmarks and
        // Contacts.
        private const string ID_INTERNALLABEL_FIREFOX = "Firefox";
        private const string ID_INTERNALLABEL_GOOGLE = "Google Chrome";
        private const string ID_INTERNALLABEL_IE = "Internet Explorer";
        private const string ID_INTERNALLABEL_OPERA = "Opera";
        private const string ID_INTERNALLABEL_SAFARI = "Safari";
        private const string ID_INTERNALLABEL_CONTACTS = "Windows Contacts";
        private const string ID_INTERNALLABEL_LIVECONTACTS = "Windows Live Contacts";

        /// <summary>
        /// Each delegate matches the signature of the method that re-invokes itself through it, so
        /// Invoke can pass the same arguments on the UI thread.
        /// </summary>
        private delegate void BuildStatChartDelegate(Dictionary<DateTime, UInt64> statGroups, StatGroup groupType);
        private delegate void BuildBreakDownChartDelegate(SortedDictionary<ulong, StatisticsUI> breakDown);
        private delegate void ShowHistoryDelegate(List<NetHelpers.FileInfo> files, bool reset);
        private delegate void VoidDelegate();
        private delegate void VoidBoolDelegate(bool isNotEmpty);

        /// <summary>
        /// PopulateHistory reads through _dbManagerHis, and only after ConnectHistoryDB returns
        /// true.
        /// </summary>
        private DBManager _dbManager = null;
        private DBManager _dbManagerHis = null;
        private string _dbPath = null;
        private string _dbPathHistory = null;
        /// <summary>
        /// The catalogue after ApplicationData, for Search when _dbPath is not on disk.
        /// </summary>
        private string _DB_Path = "\\Zenmevio\\QuaraVio\\Jobs\\{F4298088-7F22-4808-98AC-50A36B17C7A9}\\Data\\Index.db";
        /// <summary>
        /// Set by btnShowRange_Click from the date pickers; DateTime.MinValue means no bound at
        /// that end when PopulateHistory builds its query.
        /// </summary>
        private DateTime _minRange = DateTime.MinValue;
        private DateTime _maxRange = DateTime.MinValue;
        private SummaryViews _currentSummaryView = SummaryViews.StatisticsView;
        private StatGroup _currentStatisticsView = StatGroup.Invalid;
        /// <summary>
        /// One worker per view; holding it lets the next load of that view abort it first.
        /// </summary>
        private Thread _populateStatThread = null;
        private Thread _populateBreakDownThread = null;
        private Thread _populateHistoryThread = null;
        /// <summary>
        /// SetNavTick swaps between these: the chosen link gets the bold 14 px font, the others the
        /// regular 13 px one.
        /// </summary>
        private Font _itemFont;
        private Font _itemFontBold;
        private string fontFamily;
        private string _Result;
        private List<SearchItem> _resultList = new List<SearchItem>();
        private Dictionary<long, TimelineFile> _resultDic = new Dictionary<long, TimelineFile>();
        private DateTime _startTime = new DateTime();
        private ImageList imgs = new ImageList();
        private BuildStatChartDelegate _delStatChart = null;
        private SetBackupStatInfoDel _delSetBStatInfo = null;
        private SetBreakDownInfoDelegate _delSetBrkDnInf = null;

        #endregion

        public MainForm()
        {
            InitializeComponent();
            fontFamily = Helpers.GetFont();
            // GraphicsUnit.Pixel makes 13 and 14 pixel heights rather than point sizes.
            _itemFont = new Font(fontFamily, 13, FontStyle.Regular, GraphicsUnit.Pixel);
            _itemFontBold = new Font(fontFamily, 14, FontStyle.Bold, GraphicsUnit.Pixel);
            _Result = Helpers.GetResourceString("IDS_SEARCH_RESULT");

            // Search indexes these four first: 0 expand, 1 collapse, 2 empty, 3 restore.
            imgs.ColorDepth = ColorDepth.Depth32Bit;
            imgs.ImageSize = new Size(16, 16);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_EXPAND") as Image);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_COLLAPSE") as Image);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_EMPTY") as Image);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_RESTORE") as Image);
        }

        #region [Side bar]

        private void InitSideBar()
        {
            var tabFont = new Font(fontFamily, 16, FontStyle.Regular, GraphicsUnit.Pixel);
            btnSearchTab.Font = btnSummaryTab.Font = btnHistoryTab.Font = tabFont;
            // Every link starts regular; the next call then bolds lnkStat as the default view.
            foreach (LinkLabel link in SummaryLinks().Concat(HistoryLinks()))
                link.Font = _itemFont;
            lblNoItems.Text = Helpers.GetResourceString("IDS_NO_ITEMS");
            lblLoading.Text = Helpers.GetResourceString("IDS_LOADING");
            SetCorrespondingSummaryNavTick(lnkStat);
            // Must come after the tick call, because SetNavTick enables every link it touches.
            lnkStat.Enabled = false;
        }

        private void ShowTab(Button tab, Panel page)
        {
            // Only the chosen tab gets the highlight colour and the other two turn transparent;
            // likewise only the matching page stays visible.
            foreach (Button button in new[] { btnSearchTab, btnSummaryTab, btnHistoryTab })
                button.BackColor = button == tab ? Color.FromArgb(60, 160, 206) : Color.Transparent;
            foreach (Panel panel in new[] { pnlSearchPage, pnlSummaryPage, pnlHistoryPage })
                panel.Visible = panel == page;
        }

        private void btnSearchTab_Click(object sender, EventArgs e)
        {
            ShowTab(btnSearchTab, pnlSearchPage);
        }

        private void btnSummaryTab_Click(object sender, EventArgs e)
        {
            ShowTab(btnSummaryTab, pnlSummaryPage);
            RefreshCurrentSummaryView();
        }

        /// <summary>
        /// Shows the history of the range chosen last, any time at first.
        /// </summary>
        private void btnHistoryTab_Click(object sender, EventArgs e)
        {
            ShowTab(btnHistoryTab, pnlHistoryPage);
            // The disabled history link is the range shown last; when none is disabled, lnkAnyTime
            // is used.
            LinkLabel current = HistoryLinks().FirstOrDefault(link => !link.Enabled) ?? lnkAnyTime;
            // A specific range is not reloaded here; its load starts only from btnShowRange_Click
            // with the pickers' dates.
            if (current != lnkSpecificRange)
                OnHistoryNavLinkClicked(current, null);
        }

        private LinkLabel[] SummaryLinks()
        {
            return new[] { lnkStat, lnkBreakDown };
        }

        private LinkLabel[] HistoryLinks()
        {
            return new[] { lnkAnyTime, lnkToday, lnkYesterday, lnkCurrentWeek, lnkCurrentMonth, lnkSpecificRange };
        }

        /// <summary>
        /// Marks the chosen link in bold and enables the others; the click handler disables its own.
        /// </summary>
        private void SetCorrespondingSummaryNavTick(LinkLabel chosen)
        {
            SetNavTick(SummaryLinks(), chosen);
        }

        private void SetCorrespondingHistoryNavTick(LinkLabel chosen)
        {
            SetNavTick(HistoryLinks(), chosen);
        }

        private void SetNavTick(LinkLabel[] links, LinkLabel chosen)
        {
            // Every link, the chosen one included, is enabled here, which undoes the earlier
            // choice; the new choice only gets the bold font.
            foreach (LinkLabel link in links)
            {
                link.Enabled = true;
                link.Font = link == chosen ? _itemFontBold : _itemFont;
            }
        }

        private void ShowLoader(bool b)
        {
            // PopulateHistory calls this from its worker thread; Invoke re-runs it on the UI
            // thread and waits until it finishes.
            if (InvokeRequired)
            {
                Invoke(new VoidBoolDelegate(ShowLoader), b);
                return;
            }
            lblLoading.Visible = b;
            if (b)
                lblLoading.BringToFront();
        }

        #endregion

        #region [Search tab]

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The text is read here on the UI thread, since the worker must not touch txtSearch.
            string query = txtSearch.Text;
            new Thread(() => Search(query)).Start();
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return that Enter produces, so Enter runs the same
            // search as the button.
            if (e.KeyChar == (char)13)
                btnSearch_Click(sender, e);
        }

        #endregion

        #region [Statistics view]

        private void BtnStatWeekClick(object sender, EventArgs e)
        {
            // The start keeps the current time of day: the range runs from this moment a week ago
            // until now, not over whole calendar days.
            StartStatPopulation(DateTime.Now.AddDays(-7), StatGroup.Last7Days);
        }

        private void BtnStatMonthClick(object sender, EventArgs e)
        {
            StartStatPopulation(DateTime.Now.AddMonths(-1), StatGroup.LastMonth);
        }

        private void BtnStatYearClick(object sender, EventArgs e)
        {
            StartStatPopulation(DateTime.Now.AddYears(-1), StatGroup.LastYear);
        }

        /// <summary>
        /// Shows the runs from dtStart until now, grouped by day or by month.
        /// </summary>
        private void StartStatPopulation(DateTime dtStart, StatGroup group)
        {
            _currentStatisticsView = group;
            AbortStatPopulation();
            // The end is taken once here; the lambda captures this call's dtStart, dtEnd and
            // group, so a later click cannot change the range of a thread already started.
            DateTime dtEnd = DateTime.Now;
            _populateStatThread = new Thread(() => PopulateStat(dtStart, dtEnd, group));
            _populateStatThread.Start();
        }

        #endregion

        #region [Breakdown view]

        /// <summary>
        /// Draws the categories in the order given, largest first, each with its name and size.
        /// </summary>
        private void BuildBreakDownChart(SortedDictionary<ulong, StatisticsUI> breakDown)
        {
            // Worker threads call this; Invoke runs the same method on the UI thread with the same
            // dictionary.
            if (InvokeRequired)
            {
                Invoke(new BuildBreakDownChartDelegate(BuildBreakDownChart), breakDown);
                return;
            }
            // Clearing first makes each call replace the chart rather than add to it.
            chartBreakDown.ClearBars();
            // Bars follow the dictionary's enumeration order, which a SortedDictionary takes from
            // its comparer; each label is the name, a colon and Helpers.SizeFormat's text for the
            // size.
            foreach (StatisticsUI item in breakDown.Values)
                chartBreakDown.AddBar(String.Format("{0}: {1}", item.Name, Helpers.SizeFormat(item.Size)), item.Size);
            // An empty dictionary leaves no bars and shows the no-items label instead.
            ShowNoItems(pnlBreakDownContainer, breakDown.Count == 0);
        }

        /// <summary>
        /// Shows the no-items label centred in the given container, or hides it there.
        /// </summary>
        private void ShowNoItems(Control container, bool show)
        {
            // One label serves every container: showing it moves it into this one, and it is
            // hidden only while it sits here, so a call for one view cannot hide it in another.
            if (show)
            {
                lblNoItems.Parent = container;
                // Centres the label: a 400 px container and a 100 px label give Left = 200 - 50 =
                // 150.
                lblNoItems.Left = container.Width / 2 - lblNoItems.Width / 2;
                lblNoItems.Top = 50;
                lblNoItems.Visible = true;
                lblNoItems.BringToFront();
            }
            else if (lblNoItems.Parent == container)
                lblNoItems.Visible = false;
        }

        #endregion

        #region [History view]

        private void SetRangeVisibility(bool visible)
        {
            dtpFrom.Visible = dtpTo.Visible = btnShowRange.Visible = visible;
        }

        private void btnShowRange_Click(object sender, EventArgs e)
        {
            // The range goes into fields, which the worker's lambda reads when it runs.
            _minRange = Helpers.MinimizeDate(dtpFrom.Value);
            _maxRange = Helpers.MaximizeDate(dtpTo.Value);
            // Aborting first keeps a slower earlier load from filling the panel after this one.
            AbortHistoryPopulation();
            _populateHistoryThread = new Thread(() => PopulateHistory(_minRange, _maxRange, PagerDirection.First, true));
            _populateHistoryThread.Start();
        }

        private void AbortHistoryPopulation()
        {
            // Abort raises ThreadAbortException in the worker and Join waits until the worker has
            // ended, so the old thread is gone before the caller starts a new one.
            if (_populateHistoryThread != null && _populateHistoryThread.IsAlive)
            {
                _populateHistoryThread.Abort();
                _populateHistoryThread.Join();
            }
        }

        /// <summary>
        /// Lists the files backed up strictly between minRange and maxRange; DateTime.MinValue leaves
        /// that end open. The history keeps every file's first page, so First is the only direction.
        /// </summary>
        private void PopulateHistory(DateTime minRange, DateTime maxRange, PagerDirection direction, bool reset)
        {
            ShowLoader(true);
            // Starts empty, so a failed connection or read shows the no-items label rather than an
            // old list.
            List<NetHelpers.FileInfo> files = new List<NetHelpers.FileInfo>();
            try
            {
                // An open end is sent as -1; otherwise the local date becomes a Windows file time,
                // counted in 100-nanosecond ticks since 1601.
                long startFrom = minRange > DateTime.MinValue ? minRange.ToFileTime() : -1;
                long endOn = maxRange > DateTime.MinValue ? maxRange.ToFileTime() : -1;
                if (ConnectHistoryDB())
                    _dbManagerHis.ReadFileInfoFromHistoryDB(0, 0, startFrom, endOn, out files);
            }
            catch (Exception)
            {
            }
            // On Abort the runtime rethrows ThreadAbortException at the end of the empty catch, so
            // an aborted load never reaches these lines; any other exception lands here with
            // whatever files then holds.
            ShowHistory(files, reset);
            ShowLoader(false);
        }

        private void ShowHistory(List<NetHelpers.FileInfo> files, bool reset)
        {
            if (InvokeRequired)
            {
                Invoke(new ShowHistoryDelegate(ShowHistory), files, reset);
                return;
            }
            // Layout is held while the rows are added, and resumed once the no-items label is set.
            pnlHistoryContainer.SuspendLayout();
            if (reset)
                pnlHistoryContainer.Controls.Clear();
            // A new list starts at the top of the panel, not where the last one was scrolled to.
            pnlHistoryContainer.AutoScrollPosition = Point.Empty;
            // Rows are stacked by height: three rows 40 px tall get Top 0, 40 and 80.
            int top = 0;
            for (int i = 0; i < files.Count; i++)
            {
                string path = files[i].FilePath;
                // The name is the text after the last backslash; a path with none gives -1 + 1 =
                // 0, which is the whole path. The last argument is false only for the final row.
                Control item = CreateListItem(path.Substring(path.LastIndexOf('\\') + 1), files[i].BackupDate.ToLocalTime(), path, i < files.Count - 1);
                item.Top = top;
                top += item.Height;
                pnlHistoryContainer.Controls.Add(item);
            }
            ShowNoItems(pnlHistoryContainer, files.Count == 0);
            pnlHistoryContainer.ResumeLayout();
        }

        #endregion
    }
}
