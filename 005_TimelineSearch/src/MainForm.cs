/*
 * Searches a backup index for files matching a query and lists them in a grid, with one row per
 * file and its older backup versions folded under it. Each selected row can be opened or restored
 * by starting an external executable. SearchCall switches the layout on the first search, then
 * runs Search on a worker thread. Search queries DBManager and groups the hits by Uuid into
 * _resultDic. It then builds SearchItem rows in _resultList, with icons from the shared imgs list,
 * and binds the grid on the UI thread through Invoke. Expand, collapse and sort change _resultList
 * in place and then rebind the grid, and every handler treats a grid row index as an index into
 * _resultList. The visibility of lblLoading acts as the busy flag that blocks a second search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using NetHelpers;
using FileInfo = System.IO.FileInfo;

namespace TimelineSearch
{
    public partial class MainForm : Form
    {
        #region Variable
        /// <summary>
        /// ShowWindow command values; Open passes SW_RESTORE as the show mode of the process it
        /// launches.
        /// </summary>
        public const uint SW_NORMAL = 1;
        public const uint SW_SHOW = 5;
        public const uint SW_RESTORE = 9;
        /// <summary>
        /// Status format string, taken from resources and optionally replaced by the Result setting
        /// in InitialText.
        /// </summary>
        private string _Result;

        /// <summary>
        /// Open calls this rather than Process.Start so it can pass a show mode; SetLastError lets
        /// the parameterless Win32Exception report the failure code.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        public static extern bool ShellExecuteEx(
        ref ShellExecuteInfo lpExecInfo
        );

        /// <summary>
        /// Indices 0 to 3 hold the fixed images added in the constructor; extension icons are
        /// appended after them under their extension key and kept across searches, so each
        /// extension's icon is fetched once per run.
        /// </summary>
        ImageList imgs = new ImageList();
        /// <summary>
        /// Keyed by Uuid: each entry holds the newest record of a file, with older records in its
        /// Versions; cleared at the start of every search.
        /// </summary>
        Dictionary<Int64, TimelineFile> _resultDic = new Dictionary<Int64, TimelineFile>();
        /// <summary>
        /// The grid's data source, so row i is item i; expand inserts version rows after a file row
        /// and collapse removes them.
        /// </summary>
        List<SearchItem> _resultList = new List<SearchItem>();

        /// <summary>
        /// Set when Search starts and read by SetSource for the elapsed time shown in the status
        /// label.
        /// </summary>
        DateTime _startTime = new DateTime();
        /// <summary>
        /// True until the first SearchCall has switched the window to the results layout.
        /// </summary>
        bool _isFirst = true;

        /// <summary>
        /// Appended to the user's ApplicationData folder to locate the index database; the DB_Path
        /// setting can replace it.
        /// </summary>
        string _DB_Path = "\\Zenmevio\\Dalvonia\\Jobs\\{24E106F5-70F4-4863-BA58-599F794160AD}\\Data\\Index.db";
        /// <summary>
        /// Resolved against Application.StartupPath by Open and Restore; the EXE_Path setting can
        /// replace it.
        /// </summary>
        string _exePath = "Dalvonia.exe";
        /// <summary>
        /// True while the box shows the placeholder; it makes the first focus clear the box and
        /// stops btnSearch from searching the placeholder.
        /// </summary>
        bool _isFirstTxtBoxEnter = true;

        #region Initial Text

        /// <summary>
        /// Placeholder shown in the empty query box, overridable by the SearchBackup setting.
        /// </summary>
        string _SearchBackup = "Search Backup";

        #endregion //Initial Text

        /// <summary>
        /// Current sort mode; clicking the same header again flips it between ascending and
        /// descending.
        /// </summary>
        SearchItem.ComparisonType _compareType = SearchItem.ComparisonType.NameAcc;

        #endregion //Variable

        #region .. Costumizable Color ..
        public MainForm()
        {
            // Controls must exist before the logo, InitialText and the image list touch them; a
            // logo file that fails to load is ignored and the designer image stays.
            InitializeComponent();
            try
            {
                if (File.Exists("Html\\_GSImages_\\SearchLog.png"))
                {
                    lblLogo1.Image = Image.FromFile("Html\\_GSImages_\\SearchLog.png");
                }
            }
            catch
            {
            }
            InitialText();
            // The four fixed images take indices 0 expand, 1 collapse, 2 empty and 3 restore,
            // which Search, expand and collapse use by number.
            imgs.ColorDepth = ColorDepth.Depth32Bit;
            imgs.ImageSize = new Size(16, 16);
            imgs.Images.Add(SearchResources.Expand);
            imgs.Images.Add(SearchResources.Collapse);
            imgs.Images.Add(SearchResources.Empty);
            imgs.Images.Add(SearchResources.restore);

            // Unhandled exceptions on any thread, the search thread included, reach
            // CurrentDomain_UnhandledException for logging.
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        #endregion //Costumizable Color

        private void Search()
        {
            _startTime = DateTime.Now;
            // Invoke waits until DesetSource has run on the UI thread, so the grid is unbound and
            // lblLoading is showing before _resultDic is cleared beneath it.
            dtgResult.Invoke(new VoidDelegate(DesetSource));
            _resultDic.Clear();
            String dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            dbPath += _DB_Path;

            // The query is read through Invoke because this runs off the UI thread; DBManager
            // returns one record per backed-up version.
            List<TimelineFile> timelineList = DBManager.Search((string)txtSearchQuery.Invoke(new Func<string>(() => txtSearchQuery.Text)), dbPath);

            #region ..    This Is for FileName Search ..
            // The first record of a Uuid is stored; a later record with an older LatestIBackUp
            // becomes a version of the stored one, while a newer or equal one replaces it and
            // takes over its versions. Example: backups 3, 5, 4 for one Uuid leave 5 as the head
            // with Versions [3, 4].
            foreach (var item in timelineList)
            {
                if (!_resultDic.ContainsKey(item.Uuid))
                {
                    _resultDic.Add(item.Uuid, item);
                    continue;
                }
                else
                {
                    if (_resultDic[item.Uuid].LatestIBackUp > item.LatestIBackUp)
                    {
                        _resultDic[item.Uuid].Versions.Add(new TimelineVersion(item.Uuid, item.VersionNum, item.LatestSize, item.LatestIBackUp, item.LatestModificationDate, item.Source));
                        continue;
                    }
                    else
                    {
                        // The replaced head's versions are moved over in order, and the replaced
                        // head itself is appended as the last version.
                        foreach (var version in _resultDic[item.Uuid].Versions)
                        {
                            item.Versions.Add(version);
                        }
                        item.Versions.Add(new TimelineVersion(_resultDic[item.Uuid].Uuid, _resultDic[item.Uuid].VersionNum, _resultDic[item.Uuid].LatestSize, _resultDic[item.Uuid].LatestIBackUp, _resultDic[item.Uuid].LatestModificationDate, _resultDic[item.Uuid].Source));
                        _resultDic[item.Uuid] = item;
                    }
                }
            }
            #endregion //This Is for FileName Search

            _resultList.Clear();
            foreach (var item in _resultDic.Values)
            {
                // Files without versions get type 3 and the empty image 2; files with versions get
                // type 0 and the expand image 0.
                int iconIndex = 0;

                int type = 3;
                int versionIcon = 2;
                string ext = "NoExtention";
                // An extension counts only when the last dot lies after the last backslash, so
                // "C:\a.b\readme" keeps "NoExtention" while "C:\docs\x.txt" gives ".txt".
                if (item.Source.LastIndexOf('.') > item.Source.LastIndexOf('\\'))
                {
                    ext = item.Source.Substring(item.Source.LastIndexOf('.'));
                }
                // On a cache miss the shell icon is appended, so its index is Count - 1; on a hit
                // the stored index is reused.
                if (!imgs.Images.ContainsKey(ext))
                {
                    imgs.Images.Add(ext, IconFinder.GetFileIcon(ext, false));// get icon  
                    iconIndex = imgs.Images.Count - 1;
                }
                else
                {
                    iconIndex = imgs.Images.IndexOfKey(ext);
                }

                if (item.Versions.Count != 0)
                {
                    type = 0;
                    versionIcon = 0;
                }
                // Name and RealName are the last path segment, the date is converted from a
                // Windows file time, and both the formatted and the raw size are kept.
                _resultList.Add(new SearchItem(imgs.Images[versionIcon], imgs.Images[iconIndex], item.Source.Substring(item.Source.LastIndexOf('\\') + 1), GetSize(item.LatestSize), DateTime.FromFileTime(item.LatestModificationDate).ToString(), item.Uuid.ToString(), type, item.VersionNum, item.LatestSize, iconIndex, imgs.Images[3], item.Source.Substring(item.Source.LastIndexOf('\\') + 1), item.Source));
            }

            // The grid is set on the UI thread.
            dtgResult.Invoke((MethodInvoker)delegate
            {
                // Only the designer columns show, bound by their DataPropertyName.
                dtgResult.AutoGenerateColumns = false;

                bool isNotEmpty = (_resultDic.Values.Count != 0);
                SetSource(isNotEmpty);
                // Right after binding, the rows follow _resultList, so each row's Uuid finds its
                // full path for the icon column's tooltip.
                foreach (DataGridViewRow row in dtgResult.Rows)
                {
                    row.Cells[1].ToolTipText = _resultDic[long.Parse(_resultList[row.Index].Uuid)].Source;
                }
            });
        }

       
        #region Set/Deset Source
        /// <summary>
        /// Binds only when results exist, but always swaps the loading label for the status, which
        /// also ends the busy state SearchCall checks.
        /// </summary>
        private void SetSource(bool isNotEmpty)
        {
            if (isNotEmpty)
            {
                // DesetSource already unbound the grid, so an empty result leaves it empty.
                // Mono's grid keeps the list's old position when the same list is bound again, and
                // throws once the list is shorter: a new binding context starts it afresh.
                dtgResult.BindingContext = new BindingContext();
                dtgResult.DataSource = _resultList;
                dtgResult.ClearSelection();
            }
            lblLoading.Visible = false;
            // For a search of 2.35 s the seconds argument is 2 and the milliseconds argument 350,
            // because Milliseconds is only the fractional part.
            lblStatus.Visible = true;
            // _Result is a format string: {0} row count, {1} whole seconds, {2} milliseconds of the
            // search.
            lblStatus.Text = string.Format(_Result, dtgResult.Rows.Count.ToString(), ((int)(DateTime.Now - _startTime).TotalSeconds).ToString(), (DateTime.Now - _startTime).Milliseconds.ToString());
        }

        /// <summary>
        /// Showing lblLoading marks a search as running until SetSource hides it again.
        /// </summary>
        private void DesetSource()
        {
            dtgResult.DataSource = null;
            lblLoading.Visible = true;
            lblStatus.Visible = false;
        }
        #endregion //Set/Deset Source

        /// <summary>
        /// Used to marshal DesetSource onto the UI thread from the search thread.
        /// </summary>
        private delegate void VoidDelegate();

        #region ..  DataGrid Events ..

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The first argument is the executable, so the scan starts at 1; the match ignores
            // case and only the first "-s" is used. Example: "app -S report" searches for
            // "report".
            string[] arguments = Environment.GetCommandLineArgs();
            // "-s <query>" starts a search at load; a last "-s" has no query. Clearing
            // _isFirstTxtBoxEnter stops the first focus from wiping the query.
            for (int i = 1; i < arguments.Length - 1; i = i + 1)
            {
                if (arguments[i].ToLower() == "-s")
                {
                    _isFirstTxtBoxEnter = false;
                    txtSearchQuery.Text = arguments[i + 1];
                    SearchCall();
                    break;
                }
            }
        }
        //DataGridView Item Click ..
        private void dtgResult_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only a click on the version image column toggles a row: file rows with versions
                // expand and expanded rows collapse, while other rows are ignored. Any exception
                // is swallowed.
                if ((e.RowIndex >= 0) && (e.ColumnIndex == 0))
                {
                    if (_resultList[e.RowIndex].TYPE == SearchItem.Type.FileName)
                    {
                        expand(e.RowIndex);
                    }
                    else if (_resultList[e.RowIndex].TYPE == SearchItem.Type.Latest)
                        collapse(e.RowIndex);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the row as Latest, switches it to the collapse image, appends " (Latest)" and
        /// inserts one row per older version right below it, then rebinds the grid.
        /// </summary>
        private void expand(int rowIndx)
        {
            // Rebinding resets the scroll position, so it is saved here and restored afterwards.
            int indx = dtgResult.FirstDisplayedScrollingRowIndex;
            // Column 6 is the Uuid column, which is the key into _resultDic.
            Int64 item = Int64.Parse(dtgResult[6, rowIndx].Value.ToString());

            _resultList[rowIndx].TYPE = SearchItem.Type.Latest;
            _resultList[rowIndx].Version = imgs.Images[1];
            _resultList[rowIndx].Name = _resultList[rowIndx].Name + " (Latest)";
            TimelineFile tf = _resultDic[item];
            foreach (TimelineVersion version in tf.Versions)
            {
                // Each insert goes to rowIndx + 1, so versions appear in reverse order: Versions
                // [3, 4] show 4 and then 3. The label adds 1, so VersionNum 0 reads "Version (1)";
                // version rows carry the parent's Uuid and name and their own VersionNum.
                _resultList.Insert(rowIndx + 1, new SearchItem(imgs.Images[2], imgs.Images[2], "Version (" + (version.VersionNum + 1).ToString() + ")", GetSize(version.Size), DateTime.FromFileTime(version.ModificationDate).ToString(), dtgResult[6, rowIndx].Value.ToString(), 2, version.VersionNum, version.Size, _resultList[rowIndx].RealIconIndex, imgs.Images[3], _resultList[rowIndx].RealName, ""));
            }
            // Setting the source to null and back makes the grid re-read the list, which does not
            // report its own changes.
            dtgResult.DataSource = null;
            dtgResult.DataSource = _resultList;
            try
            {
                // Bolds the expanded file row once the rows have been rebuilt; a failure here is
                // only reported in a message box.
                dtgResult.Rows[rowIndx].DefaultCellStyle.Font = new Font(this.Font, FontStyle.Bold);
                dtgResult.FirstDisplayedScrollingRowIndex = indx;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        private void collapse(int rowIndx)
        {
            int indx = dtgResult.FirstDisplayedScrollingRowIndex;
            // i is not advanced because each removal shifts the next row into position i; the loop
            // stops at the first row that is not a version or at the end of the list.
            for (int i = rowIndx + 1; (i < _resultList.Count); )
            {
                if (_resultList[i].TYPE != SearchItem.Type.Version)
                    break;
                else
                    _resultList.Remove(_resultList[i]);
            }
            _resultList[rowIndx].TYPE = SearchItem.Type.FileName;
            _resultList[rowIndx].Version = imgs.Images[0];
            _resultList[rowIndx].Name = _resultList[rowIndx].Name.Replace(" (Latest)", "");
            dtgResult.DataSource = null;
            dtgResult.DataSource = _resultList;
            dtgResult.FirstDisplayedScrollingRowIndex = indx;
        }

        //DataGridView SelectionChange ..
        private void dtgResult_SelectionChanged(object sender, EventArgs e)
        {
            // Both buttons are usable only while a row is selected; MultiSelect is off, so at most
            // one row is.
            btnOpen.Enabled =
            btnRestore.Enabled = (dtgResult.SelectedRows.Count != 0);
        }

        //DataGridView DoubleClick ..
        private void dtgResult_DoubleClick(object sender, EventArgs e)
        {
            if (dtgResult.SelectedRows.Count != 0)
                Open();
        }

        //DataGridView KeyPress ..
        private void dtgResult_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter.
            if (dtgResult.SelectedRows.Count != 0)
                if (e.KeyChar == (char)13)
                    Open();
        }

        private void dtgResult_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Return is marked handled so the grid does not move the selection down before
                // KeyPress opens the file.
                if (e.KeyData == Keys.Return)
                    e.Handled = true;
                if (dtgResult.SelectedRows.Count == 0)
                    return;
                // Right expands, Left collapses and Space toggles, each applied to the single
                // selected row.
                if (e.KeyCode == Keys.Right)
                {
                    if (dtgResult.SelectedRows[0].Index >= 0)
                        if (_resultList[dtgResult.SelectedRows[0].Index].TYPE == SearchItem.Type.FileName)
                            expand(dtgResult.SelectedRows[0].Index);
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if (dtgResult.SelectedRows[0].Index >= 0)
                        if (_resultList[dtgResult.SelectedRows[0].Index].TYPE == SearchItem.Type.Latest)
                            collapse(dtgResult.SelectedRows[0].Index);
                }
                else if (e.KeyCode == Keys.Space)
                {
                    e.Handled = true;
                    if (dtgResult.SelectedRows[0].Index >= 0)
                    {
                        switch (_resultList[dtgResult.SelectedRows[0].Index].TYPE)
                        {
                            case SearchItem.Type.FileName:
                                expand(dtgResult.SelectedRows[0].Index);
                                break;
                            case SearchItem.Type.Latest:
                                collapse(dtgResult.SelectedRows[0].Index);
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        //DataGridView CellMouseUp ..
        private void dtgResult_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A left click on empty grid space clears the selection, which disables the
                    // buttons through SelectionChanged.
                    if (dtgResult.HitTest(e.X, e.Y) == DataGridView.HitTestInfo.Nowhere)
                        dtgResult.ClearSelection();
                }
            }
            catch
            {
            }
        }

        //DataGridView CellMouseClick ..
        private void dtgResult_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Right-clicking selects the row under the pointer so the menu acts on it; the
                // event coordinates are relative to the cell, so the cell rectangle is added to
                // place the menu at the pointer.
                if (dtgResult.CurrentRow != null && e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Right)
                {
                    dtgResult.ClearSelection();
                    dtgResult.Rows[e.RowIndex].Selected = true;
                    Rectangle rect = dtgResult.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);         
                    RCMenu.Show((Control)sender, rect.Left + e.X, rect.Top + e.Y);     
                }
            }
            catch
            {
            }
        }

        private void dtgResult_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Every expanded row is collapsed first, so no version rows are sorted in among
                // files; the rebinding inside the loop keeps Rows.Count in step with the shrinking
                // list.
                for (int i = 0; i < dtgResult.Rows.Count; i++)
                {
                    if (_resultList[i].TYPE == SearchItem.Type.Latest)
                    {
                        for (int j = i + 1; (j < _resultList.Count); )
                        {
                            if (_resultList[j].TYPE != SearchItem.Type.Version)
                                break;
                            else
                                _resultList.Remove(_resultList[j]);
                        }

                        _resultList[i].TYPE = SearchItem.Type.FileName;
                        _resultList[i].Version = imgs.Images[0];
                        _resultList[i].Name = _resultList[i].Name.Replace(" (Latest)", "");
                        dtgResult.DataSource = null;
                        dtgResult.BindingContext = new BindingContext(); // Mono, as in SetSource
                        dtgResult.DataSource = _resultList;
                        dtgResult.FirstDisplayedScrollingRowIndex = i;
                    }
                }



                // Column 2 sorts by name, 3 by date, 4 by size and 5 by path; other columns only
                // clear the selection. The mode starts as NameAcc, so the first click on the name
                // header sorts descending.
                switch (e.ColumnIndex)
                {
                    case (2):
                        if (_compareType == SearchItem.ComparisonType.NameAcc)
                            _compareType = SearchItem.ComparisonType.NameDec;
                        else
                            _compareType = SearchItem.ComparisonType.NameAcc;
                        break;
                    case (4):
                        if (_compareType == SearchItem.ComparisonType.SizeAcc)
                            _compareType = SearchItem.ComparisonType.SizeDec;
                        else
                            _compareType = SearchItem.ComparisonType.SizeAcc;
                        break;
                    case (3):
                        if (_compareType == SearchItem.ComparisonType.DateAcc)
                            _compareType = SearchItem.ComparisonType.DateDec;
                        else
                            _compareType = SearchItem.ComparisonType.DateAcc;
                        break;
                    case (5):
                        if (_compareType == SearchItem.ComparisonType.PathAcc)
                            _compareType = SearchItem.ComparisonType.pathDec;
                        else
                            _compareType = SearchItem.ComparisonType.PathAcc;
                        break;
                    default:
                        dtgResult.ClearSelection();
                        return;
                }
                // _resultList.Sort() uses SearchItem's own comparison, so every item needs the mode
                // before sorting.
                foreach (SearchItem item in _resultList)
                {
                    item.ComparisonMethod = _compareType;
                }
                // Rebinding after the sort makes the grid show the new order.
                _resultList.Sort();
                dtgResult.DataSource = null;
                dtgResult.DataSource = _resultList;
                dtgResult.ClearSelection();
            }
            catch
            {
            }
        }

        #endregion // DataGrid Events ..

        #region .. Contexst Menu Events ..

        private void rcmOpen_Click(object sender, EventArgs e)
        {
            Open();
        }

        private void rcmRestore_Click(object sender, EventArgs e)
        {
            Restore();

        }
        #endregion //Context Menu Events ..

        #region  .. TextBox, Button Events ..

        //TextBox Search query KeyPress (Enter) ..
        private void txtSearchQuery_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the box starts a search whatever the box shows.
            if (e.KeyChar == (char)13)
            {
                SearchCall();
            }
        }

        //Search Button ..
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Clicks are ignored while the placeholder is showing.
            if (!_isFirstTxtBoxEnter)
            {
                SearchCall();
            }
        }

        #region //..    TextBox Search ClassName serach query
        //Search query TextBox Enter (Leave) ..
        private void txtSearchQuery_Enter(object sender, EventArgs e)
        {
            // Only the first focus after the placeholder was shown clears the box and switches to
            // black text.
            if (_isFirstTxtBoxEnter)
            {
                txtSearchQuery.Text = "";
                txtSearchQuery.ForeColor = Color.Black;
                _isFirstTxtBoxEnter = false;
            }
        }

        private void txtSearchQuery_Leave(object sender, EventArgs e)
        {
            // An empty box gets the placeholder back in grey, and the next focus clears it again.
            if (txtSearchQuery.Text == "")
            {
                txtSearchQuery.Text = _SearchBackup;
                txtSearchQuery.ForeColor = Color.Silver;
                _isFirstTxtBoxEnter = true;
            }
        }
        #endregion //TextBox Search ClassName

        private void btnOpen_Click(object sender, EventArgs e)
        {
            Open();
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            Restore();
        }

        private void lnkLblRestore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Restore();
        }

        private void lnkLblOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Open();
        }

        #endregion // TextBox, Button Events

        private void SearchCall()
        {
            // Visible reads false while a parent is hidden, so the guard also passes before the
            // result panel is first shown.
            if (!lblLoading.Visible)
            {
                if (_isFirst)
                {
                    #region .. Costumizable Color Mode ..
                    #region "Design State"
                    // Runs once: it turns the centred start screen into the results layout, with a
                    // resizable window, the logo at the top left, the search box to the right, and
                    // the result panel and buttons shown.
                    lblLogo.BackColor = Color.FromArgb(0, 0, 0);
                    this.MaximizeBox = true;
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                    customPanel3.Visible = false;
                    panelResultBox.Visible = true;
                    panel4.Visible = false;
                    lblLogo.Parent = panelSearchBox;
                    lblLogo.Padding = new System.Windows.Forms.Padding(0);
                    lblLogo.Location = new System.Drawing.Point(5, 5);
                    panelSearchBox.Height = 70;
                    panelSearch.Height = 70;
                    panelSearchControls.Location = new System.Drawing.Point(445, 20);
                    panelResultBox.BringToFront();
                    btnOpen.Visible = btnRestore.Visible = true;
                    _isFirst = false;
                    #endregion //Design State
                    #endregion //Costumizable Color Mode
                }
                // The search runs on its own thread so the window stays responsive; nothing waits
                // for it.
                Thread SearchThread = new Thread(Search);
                SearchThread.Start();
            }
        }

        /// <summary>
        /// Divides by 1024 for each unit up to TB and cuts the value to two decimals by truncating
        /// size * 100. Example: 5,000,000 gives 4882.81 KB, then 4.768 MB, shown as "4.76 MB  ". A
        /// value of 1000 stays "1000 Byte  ".
        /// </summary>
        private string GetSize(long fileSize)
        {
            float size = fileSize;
            string kind = " Byte  ";

            if (size >= 1024)
            {
                size = size / 1024;
                kind = " KB  ";
            }
            else return ((long)(size * 100) / 100f).ToString() + kind;
            if (size >= 1024)
            {
                size = size / 1024;
                kind = " MB  ";
            }
            else return ((long)(size * 100) / 100f).ToString() + kind;
            if (size >= 1024)
            {
                size = size / 1024;
                kind = " GB  ";
            }
            else return ((long)(size * 100) / 100f).ToString() + kind;
            if (size >= 1024)
            {
                size = size / 1024;
                kind = " TB  ";
            }

            return ((long)(size * 100) / 100f).ToString() + kind;
        }

        private void Restore()
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.Description = "Restore to the following location";
                folderBrowserDialog1.ShowDialog();
                // A cancelled dialog leaves SelectedPath empty, so nothing is started.
                if (folderBrowserDialog1.SelectedPath != "")
                {
                    // The target executable sits in the application's startup folder.
                    string str = string.Format("{0}\\{1}", Application.StartupPath, _exePath);

                    // The backup client gets the file Uuid (-rf), the version (-rv) and the target
                    // folder (-rd). A drive root's backslash is doubled, so it doesn't escape the quote.
                    Process.Start(str, string.Format(" -minst -rf \"{0}\" -rv {1} -rt 2 -rd \"{2}\"", _resultList[dtgResult.SelectedRows[0].Index].Uuid, _resultList[dtgResult.SelectedRows[0].Index].VersionNum, folderBrowserDialog1.SelectedPath.EndsWith("\\") ? folderBrowserDialog1.SelectedPath + "\\" : folderBrowserDialog1.SelectedPath));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including having no selected row, ends in this message box.
                MessageBox.Show(string.Format("Exception: {0}", ex.Message));
            }
        }

        private void Open()
        {
            try
            {
                #region .. FENVOTOR-8484 ..
                try
                {
                    // A copy left in the temp folder under the same name is made writable and
                    // deleted first; any failure there is ignored and the open goes ahead.
                    string fileName = System.Environment.GetEnvironmentVariable("temp") + "\\" + _resultList[dtgResult.SelectedRows[0].Index].RealName;
                    if (File.Exists(fileName))
                    {
                        FileInfo fileInfo = new FileInfo(fileName);
                        fileInfo.IsReadOnly = false;
                        File.Delete(System.Environment.GetEnvironmentVariable("temp") + "\\" + _resultList[dtgResult.SelectedRows[0].Index].RealName);
                    }
                }
                catch { }
                #endregion
                // Same restore arguments as Restore, plus -rx; the target folder is passed as the
                // literal token shown.
                string FirstActionArgument = string.Format(" -minst -rf \"{0}\" -rv {1} -rt 2 -rd \"{2}\" -rx", _resultList[dtgResult.SelectedRows[0].Index].Uuid, _resultList[dtgResult.SelectedRows[0].Index].VersionNum, "$$P_WINTEMP$$");
                string commandLine = string.Format(@"{0}\{1} {2}", Application.StartupPath, _exePath, FirstActionArgument);

                // The agent executable in the startup folder is what gets launched, with the full
                // backup command line as its parameters.
                string agentPath = string.Format(@"{0}\GenieCmdAgent.exe", Application.StartupPath);

                ShellExecuteInfo info = new ShellExecuteInfo();
                info.Directory = Application.StartupPath;
                // ShellExecuteEx needs the structure's size filled in before the call.
                info.Size = Marshal.SizeOf(info);
                info.File = agentPath;
                info.Parameters = commandLine;
                info.Show = SW_RESTORE;
                if (!ShellExecuteEx(ref info)) throw new System.ComponentModel.Win32Exception();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns the text of /Settings/&lt;key&gt;, or an empty string when the node is missing;
        /// callers treat empty as "keep the default".
        /// </summary>
        private string GetValueFromXmlDocument(XmlDocument doc, string key)
        {
            XmlNode node = doc.SelectSingleNode(string.Format("/Settings/{0}", key));
            if (node != null)
                return node.InnerText;
            return "";
        }

        #region  .. Initial Text ..

        /// <summary>
        /// Applies overrides from SearchSettings.xml in the working folder on top of the resource
        /// texts; a failure such as malformed XML silently skips the overrides that remain.
        /// </summary>
        private void InitialText()
        {
            try
            {
                _Result = SearchResources._Result;

                if (File.Exists("SearchSettings.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load("SearchSettings.xml");
                    

                    string txt = GetValueFromXmlDocument(doc, "Text");
                    if (!string.IsNullOrEmpty(txt))
                        this.Text = txt;
                    #region //Set Path
                    txt = GetValueFromXmlDocument(doc, "DB_Path");
                    if (!string.IsNullOrEmpty(txt)) _DB_Path = txt;
                    txt = GetValueFromXmlDocument(doc, "EXE_Path");
                    if (!string.IsNullOrEmpty(txt)) _exePath = txt;
                    #endregion //Set Path
                    #region .. FENVOTOR-7755 ..
                    if (_isFirst)
                    {
                        txt = GetValueFromXmlDocument(doc, "SearchBackup");
                        if (!string.IsNullOrEmpty(txt)) _SearchBackup = txt;
                    }
                    #endregion
                    // The placeholder replaces the designer's text, whether or not it was
                    // overridden.
                    txtSearchQuery.Text = _SearchBackup;
                    txt = GetValueFromXmlDocument(doc, "Open");
                    if (!string.IsNullOrEmpty(txt)) btnOpen.Text = txt;
                    txt = GetValueFromXmlDocument(doc, "Restore");
                    if (!string.IsNullOrEmpty(txt)) btnRestore.Text = txt;

                    txt = GetValueFromXmlDocument(doc, "CHName");
                    // Columns are looked up by their designer Name, not by the header text.
                    if (!string.IsNullOrEmpty(txt)) dtgResult.Columns["FileName"].HeaderText = txt;
                    txt = GetValueFromXmlDocument(doc, "CHSize");
                    if (!string.IsNullOrEmpty(txt)) dtgResult.Columns["Size"].HeaderText = txt;
                    txt = GetValueFromXmlDocument(doc, "CHDateModified");
                    if (!string.IsNullOrEmpty(txt)) dtgResult.Columns["MD"].HeaderText = txt;
                    txt = GetValueFromXmlDocument(doc, "CHFilePath");
                    if (!string.IsNullOrEmpty(txt)) dtgResult.Columns["Source"].HeaderText = txt;
                    txt = GetValueFromXmlDocument(doc, "Result");
                    if (!string.IsNullOrEmpty(txt)) _Result = txt;
                    
                }
            }
            catch { }
        }
        #endregion //Initial Text

        private void dtgResult_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Repaints the whole grid after a column is resized.
            dtgResult.Refresh();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The normal close is cancelled and the process exits at once, which also ends a
            // search thread that is still running.
            e.Cancel = true;
            Environment.Exit(0);
        }
        #region .. FENVOTOR-8371 ..
        public void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Writes the exception message and stack trace to the Application event log, creating
            // the source on first use.
            Exception ex = e.ExceptionObject as Exception;

            if (!EventLog.SourceExists("TimelineSearchExceptions"))
            {
                EventLog.CreateEventSource("TimelineSearchExceptions", "Application");
            }
            EventLog eventLog = new EventLog();
            eventLog.Source = "TimelineSearchExceptions";
            eventLog.WriteEntry(ex.Message + "\n\nStack Trace:\n" + ex.StackTrace);
        }
        #endregion
    }
}
