/*
 * Lists the deleted files recorded in an index database in a check-box grid, and lets the user
 * restore them or queue them for permanent deletion. Loading runs on worker threads: Form1_Shown,
 * the Refresh link, a finished restore and any grid data error each start LoadGrid. LoadGrid reads
 * the database, builds a new list of SearchItem rows and hands it to the UI thread, where
 * SetSource and the header-click handler sort it and bind it. The dataBindingComplete flag keeps
 * the check-box and key handlers idle until a binding has finished. Permanent deletion rewrites
 * two queue XML files, starts an agent process, then polls a named system event every 500 ms and
 * keeps the loader shown while the event is set. Restore writes a command XML file and runs the
 * main executable on it, waiting up to ten seconds before reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Dalvonia;
using NetHelpers;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using GMessageBox;
using System.ComponentModel;
using System.Diagnostics;
using Application = System.Windows.Forms.Application;

namespace WelneVik
{
    public partial class Form1 : Form
    {
        #region Interop Declarations
        /// <summary>
        /// Splits a command line the way the shell does. It returns a pointer to an array of string
        /// pointers and puts the number of entries in pNumArgs.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine,
            out int pNumArgs);

        /// <summary>
        /// Window message ids checked in WndProc. An ending session, or a power broadcast whose
        /// WParam equals PBT_APMSUSPEND, shuts the app down.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;
        private const int WM_POWERBROADCAST = 0x0218;
        private const int PBT_APMSUSPEND = 0x0004;
        #endregion Interop Declarations

        #region Delegates
        /// <summary>
        /// Delegates for the marshalling pattern used below. A method that finds InvokeRequired
        /// true caches a delegate to itself in a field and calls Invoke with it, which blocks until
        /// the UI thread has run it.
        /// </summary>
        private delegate void DisableTopMostDelegate();
        private delegate void SetGridPropertiesDel();
        private delegate void SetSourceDelegate(bool b);
        private delegate void ShowLoaderDelegate(bool b);
        #endregion Delegates

        #region Locks
        /// <summary>
        /// _processingEventLock guards opening and polling the named event, which both the timer
        /// thread and the UI thread reach. _loadGridLock serialises LoadGrid.
        /// </summary>
        private readonly object _processingEventLock = new object();
        private readonly object _loadGridLock = new object();
        #endregion

        #region Members
        /// <summary>
        /// Created on first use by ConnectDB and disconnected in ExitApp.
        /// </summary>
        private DBManager _dbManager = null;
        private string _dbPath = null;
        /// <summary>
        /// Opened on first use by OpenProcessingEvent. A zero-timeout wait on it tells whether a
        /// removal is still being processed.
        /// </summary>
        private EventWaitHandle _DeleteProcessingEvent = null;
        /// <summary>
        /// Started by btnRemove_Click. Its Elapsed handler runs on a pool thread every 500 ms until
        /// it stops itself.
        /// </summary>
        private System.Timers.Timer _processingTimer = null;
        
        private ShowLoaderDelegate _delShowLoader = null;
        private SetGridPropertiesDel _delSetProp = null;
        private SetSourceDelegate _delSetSource = null;

        /// <summary>
        /// The select-all box, placed over the Check column header in Form1_Load.
        /// </summary>
        private CheckBox chkboxAll = new CheckBox();
        /// <summary>
        /// False from the start of each rebind until DataBindingComplete sees a non-null source.
        /// While false, the check and key handlers return at once and IsAnyItemChecked reports
        /// false.
        /// </summary>
        private bool dataBindingComplete = false;
        /// <summary>
        /// Indexes 0 to 3 hold the four fixed images. File type icons are appended after them,
        /// keyed by extension, so an icon's index is its position in this list.
        /// </summary>
        private ImageList imgs = new ImageList();
        private Arguments _commandLine = null;
        /// <summary>
        /// The rows bound to the grid. LoadGrid replaces the whole list on the UI thread; the
        /// header-click handler sorts it in place and btnRemove_Click trims it.
        /// </summary>
        private List<SearchItem> _DeleteList = new List<SearchItem>();
        private DisableTopMostDelegate _delDisableTop = null;
        private readonly Color _blueButtonColor = Color.FromArgb(60, 160, 206);        
        
        /// <summary>
        /// The current sort order. Clicking the same sortable header again flips between its
        /// ascending and descending kinds.
        /// </summary>
        private SearchItem.ComparisonType _compareType = SearchItem.ComparisonType.NameAcc;
        #endregion Members

        /// <summary>
        /// InitForm and InitFonts both change controls that InitializeComponent creates, so they
        /// must run after it.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            InitForm();
            InitFonts();
        }

        /// <summary>
        /// Replaces designer texts and images with resource values, fits the window to the main
        /// panel, prepares the icon list and the processing timer, and positions the no-items label
        /// and the loader panel.
        /// </summary>
        private void InitForm()
        {
            this.Icon = (Icon)Helpers.GetResourceObject("RECBIN_ICON");
            this.Text = Helpers.GetResourceString("IDS_RECYCLE_BIN_TITLE");

            this.Size = pnlMain.Size;
            
            // After Size is set to the 800 by 600 panel, the client area is smaller by the frame.
            // Adding that difference back makes the client area itself 800 by 600. For example, a
            // 16 pixel frame width gives Width = 800 + 16.
            var padding = this.Height - this.ClientRectangle.Height;
            var border = this.Width - this.ClientRectangle.Width;
            
            this.Width = this.Width + border;
            this.Height = this.Height + padding;

            pnlMain.Location = new Point(0, 0);

            // The order of these four additions fixes their indexes. LoadGrid relies on this,
            // using 3 as the default row image and 0 for items that have versions.
            imgs.ColorDepth = ColorDepth.Depth32Bit;
            imgs.ImageSize = new Size(16, 16);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_EXPAND") as Image);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_COLLAPSE") as Image);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_EMPTY") as Image);
            imgs.Images.Add(Helpers.GetResourceObject("IMG_RESTORE") as Image);

            // The timer is created disabled. AutoReset keeps it firing every 500 ms until the
            // Elapsed handler stops it.
            _processingTimer = new System.Timers.Timer
            {
                AutoReset = true, Enabled = false, Interval = 500
            };
            _processingTimer.Elapsed += _processingTimer_Elapsed;

            lblNoItems.Text = Helpers.GetResourceString("IDS_NO_ITEMS");
            lnkRefresh.Text = Helpers.GetResourceString("IDS_REFRESH");
            btnRestore.Text = Helpers.GetResourceString("IDS_RESTORE_FILES");
            btnRemove.Text = Helpers.GetResourceString("IDS_PERM_DELETE");
            btnCloseDialog.Text = Helpers.GetResourceString("IDS_CLOSE");
            btnCloseDialog.Image = Helpers.GetResourceObject("IMG_CLOSE") as Image;
            lblVerify.Text = Helpers.GetResourceString("IDS_LOADING");
            imgLoader.Image = Helpers.GetResourceObject("IMG_LOADER") as Image;

            // Columns are looked up by their designer names. A column that is not found keeps its
            // designer header text.
            var column = dgDeleted.Columns["FileName"];
            if (column != null)
            {
                column.HeaderText = Helpers.GetResourceString("IDS_FILENAME");
            }
            
            var columnSize = dgDeleted.Columns["FSize"];
            if (columnSize != null)
            {
                columnSize.HeaderText = Helpers.GetResourceString("IDS_SIZE");
            }

            var columnMD = dgDeleted.Columns["MD"];
            if (columnMD != null)
            {
                columnMD.HeaderText = Helpers.GetResourceString("IDS_DATE_MODIFIED");
            }

            var columnSrc = dgDeleted.Columns["Source"];
            if (columnSrc != null)
            {
                columnSrc.HeaderText = Helpers.GetResourceString("IDS_PATH");
            }

            // Centres the label horizontally in the panel, 50 pixels below the top of the grid.
            lblNoItems.Left = pnlMain.Width / 2 - lblNoItems.Width / 2;
            lblNoItems.Top = dgDeleted.Top + 50;
            
            // At design time the loader panel sits to the right of the main panel. Here it is
            // moved to the centre of the form so it covers the grid.
            pnlLoader.Left = this.Width / 2 - pnlLoader.Width / 2;
            pnlLoader.Top = (this.Height/2) - (pnlLoader.Height /2);
            // No binding has completed yet, so IsAnyItemChecked is false, and this call also
            // leaves both action buttons silver and disabled.
            ShowLoader(false);
        }

        /// <summary>
        /// Applies the font family from Helpers.GetFont, in pixel sizes, to the controls and the
        /// grid headers. Each new row is made 5 pixels taller than the template so the 14 pixel
        /// text fits.
        /// </summary>
        private void InitFonts()
        {            
            var sFontSegoe = Helpers.GetFont();
            lnkRefresh.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            lblNoItems.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            btnRestore.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            btnRemove.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            btnCloseDialog.Font = new Font(sFontSegoe, 18, FontStyle.Regular, GraphicsUnit.Pixel);
            lblVerify.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);

            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            columnHeaderStyle.ForeColor = Color.Black;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgDeleted.ColumnHeadersDefaultCellStyle = columnHeaderStyle; 
            dgDeleted.DefaultCellStyle.Font = new Font(sFontSegoe, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            dgDeleted.RowTemplate.Height = dgDeleted.RowTemplate.Height + 5;
        }

        /// <summary>
        /// Runs on a timer thread; ShowLoader marshals to the UI thread. Once the event is no
        /// longer set, the loader is hidden and the timer stops, so only another removal starts
        /// polling again.
        /// </summary>
        private void _processingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var b = IsServiceProcessingRemove();
            ShowLoader(b);
            if (!b)
            {
                _processingTimer.Stop();
            }
        }

        /// <summary>
        /// Shows or hides the loader and sets the buttons and the Refresh link to the opposite
        /// state. Whenever no row is checked, the two buttons stay silver and disabled, even with
        /// the loader hidden. It can be called from any thread; off the UI thread it re-invokes
        /// itself and waits.
        /// </summary>
        private void ShowLoader(bool b)
        {
            if (InvokeRequired)
            {
                if (_delShowLoader == null)
                {
                    _delShowLoader = ShowLoader;
                }
                Invoke(_delShowLoader, b);
            }
            else
            {
                pnlLoader.Visible = b;
                btnRemove.Enabled = !b;
                btnRestore.Enabled = !b;
                lnkRefresh.Enabled = !b;

                if (IsAnyItemChecked())
                {
                    btnRemove.BackColor = b ? Color.Silver : _blueButtonColor;
                    btnRestore.BackColor = b ? Color.Silver : _blueButtonColor;
                }
                else
                {
                    btnRemove.BackColor = Color.Silver;
                    btnRemove.Enabled = false;

                    btnRestore.BackColor = Color.Silver;
                    btnRestore.Enabled = false;
                }
                // Focus goes back to the grid so keyboard selection keeps working after the loader
                // closes.
                if (dgDeleted.Enabled)
                {
                    dgDeleted.Focus();
                }
            }
        }

        /// <summary>
        /// Opens the existing named event in the global namespace. Any failure, such as the event
        /// not existing yet, returns false and leaves the field null, so the next poll tries again.
        /// </summary>
        private bool OpenProcessingEvent()
        {
            try
            {
                lock (_processingEventLock)
                {
                    _DeleteProcessingEvent = EventWaitHandle.OpenExisting("Global\\05397725-F9A1-481E-A6B4-741248720DDA");
                }
            }
            catch (Exception)
            {
                return false;
            }
            return _DeleteProcessingEvent != null;
        }

        /// <summary>
        /// Opens the event if needed, then polls it with a zero timeout, so the caller never
        /// blocks. True means the event is signalled at this moment. If the event cannot be opened,
        /// the answer is false.
        /// </summary>
        private bool IsServiceProcessingRemove()
        {
            if (_DeleteProcessingEvent == null)
            {
                if (!OpenProcessingEvent())
                {
                    return false;
                }
            }

            lock (_processingEventLock)
            {
                return _DeleteProcessingEvent.WaitOne(0);
            }
        }

        /// <summary>
        /// Puts chkboxAll inside the grid over the Check column header. The header cell rectangle
        /// gives the top, offset 5 down. Left is then recomputed to centre the 14 pixel box in the
        /// 30 pixel column: 30/2 - 14/2 + 1 = 9.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            System.Drawing.Rectangle ch = dgDeleted.GetCellDisplayRectangle(0, -1, true);
            chkboxAll.Size = new Size(14, 14);
            ch.Size = chkboxAll.Size;
            ch.Offset(2, 5);
            chkboxAll.Location = ch.Location;
            chkboxAll.Left = dgDeleted.Columns["Check"].Width / 2 - chkboxAll.Width / 2 + 1;
            chkboxAll.CheckedChanged += chkBoxChange;

            dgDeleted.Controls.Add(chkboxAll);
        }

        /// <summary>
        /// Builds the manager once, on a fixed path under the user's roaming application data
        /// folder unless _dbPath was already set. It connects only when not yet connected. The
        /// result is true if a connection is now held, including when one already was.
        /// </summary>
        private bool ConnectDB()
        {
            if (_dbManager == null)
            {
                if (string.IsNullOrEmpty(_dbPath))
                {
                    _dbPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), 
                        "Zenmevio\\QuaraVio\\Jobs\\{F4298088-7F22-4808-98AC-50A36B17C7A9}\\Data\\Index.db");
                }
                _dbManager = new DBManager(_dbPath);
            }            

            bool ret = true;
            if (!_dbManager.IsConnected())
            {
                ret = _dbManager.ConnectDB();
            }
            return ret;
        }

        /// <summary>
        /// Same marshalling pattern as ShowLoader; on the UI thread it only turns off the grid's
        /// new-row line.
        /// </summary>
        private void SetGridProperties()
        {
            if (InvokeRequired)
            {
                if (_delSetProp == null)
                {
                    _delSetProp = SetGridProperties;
                }
                Invoke(_delSetProp);
            }
            else
            {
                dgDeleted.AllowUserToAddRows = false;
            }            
        }
        
        /// <summary>
        /// Runs on a worker thread, with the loader shown for its whole length. It connects, then
        /// reads the deleted items and the last backup run number. Each item becomes a SearchItem
        /// carrying its file type icon and that run number, and the finished list is handed to the
        /// UI thread.
        /// </summary>
        private void LoadGrid()
        {
            // Reloads can overlap (Refresh, a restore, a grid error): one at a time builds the rows.
            Monitor.Enter(_loadGridLock);
            try
            {
                ShowLoader(true);

                if (!ConnectDB())
                {
                    ShowLoader(false);
                    return;
                }

                List<TimelineFile> tFiles;
                if (!_dbManager.GetDeletedItems(out tFiles))
                {
                    ShowLoader(false);
                    return;
                }

                var backupVer = 0;
                if (!_dbManager.GetLastBackupRun(out backupVer))
                {
                    ShowLoader(false);
                    return;
                }

                // The rows are built in a new list, which replaces the grid's list on the UI thread
                // only after all three database reads succeed. A failed read leaves the previous
                // rows on screen.
                var deleteList = new List<SearchItem>();
                // With no items the empty list is still installed, so later sorts and removals see
                // no rows. SetSource(false) then clears the grid and shows the no-items label.
                if (tFiles.Count == 0)
                {
                    Invoke((MethodInvoker)(() => _DeleteList = deleteList));
                    ShowLoader(false);
                    SetSource(false);
                    return;
                }

                foreach (TimelineFile item in tFiles)
                {
                    try
                    {                       
                        // The extension is taken only when the last dot comes after the last
                        // backslash, so a dot in a folder name is ignored. For C:\a.b\file it
                        // stays NoExtention; for C:\a\f.txt it is .txt, with the dot.
                        int index = 0;
                        int resIndex = 3;
                        string extension = "NoExtention";
                        if (item.Source.LastIndexOf('.') > item.Source.LastIndexOf('\\'))
                        {
                            extension = item.Source.Substring(item.Source.LastIndexOf('.'));
                        }

                        // Icons are cached by extension, so each extension is fetched only once in
                        // the form's life. index is that icon's position in imgs.
                        if (!imgs.Images.ContainsKey(extension))
                        {
                            imgs.Images.Add(extension, IconFinder.GetFileIcon(extension, false)); //using the icon extractor here
                            index = imgs.Images.Count - 1;
                        }
                        else
                        {
                            index = imgs.Images.IndexOfKey(extension);
                        }

                        // resIndex is 3 unless the item has versions, in which case it is 0. Both
                        // indexes go into the SearchItem.
                        if (item.Versions.Count > 0)
                        {
                            resIndex = 0;
                        }

                        // The file name is the text after the last backslash and is passed twice.
                        // The size is passed both as formatted text and as the raw LatestSize. The
                        // date is a Windows file time shown as local time text.
                        SearchItem sitem = new SearchItem(null, imgs.Images[index],
                            item.Source.Substring(item.Source.LastIndexOf('\\') + 1),
                            Helpers.SizeFormat((ulong)item.LatestSize),
                            DateTime.FromFileTime(item.LatestModificationDate).ToString(),
                            item.Uuid.ToString(),
                            resIndex, item.VersionNum, item.LatestSize, index, null,
                            item.Source.Substring(item.Source.LastIndexOf('\\') + 1), item.Source,
                            backupVer);

                        // An item that throws while being converted, for example one with a null
                        // Source, is left out, and the remaining items still load.
                        deleteList.Add(sitem);
                    }
                    catch (Exception)
                    {

                    }
                }
                // Invoke waits for the assignment on the UI thread, so the Count read next already
                // sees the new list.
                Invoke((MethodInvoker)(() => _DeleteList = deleteList));
                SetSource(_DeleteList.Count > 0);

            }
            catch (Exception)
            {
                // A failed load hides the loader too; a window closed meanwhile has none to hide.
                try
                {
                    ShowLoader(false);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                Monitor.Exit(_loadGridLock);
            }
        }

        /// <summary>
        /// On the UI thread, a non-empty list is rebound through the header-click handler with a
        /// null argument, which also resets the sort to name ascending. An empty list unbinds the
        /// grid, clears the rows, shows the no-items label and unchecks select-all.
        /// </summary>
        private void SetSource(bool isNotEmpty)
        {
            if (InvokeRequired)
            {
                if (_delSetSource == null)
                {
                    _delSetSource = SetSource;
                }
                Invoke(_delSetSource, isNotEmpty);
            }
            else
            {
                dgDeleted.AutoGenerateColumns = false;
                if (isNotEmpty)
                {
                    lblNoItems.Visible = false;
                    lblNoItems.SendToBack();
                    dgDeleted.DataSource = null;
                    dgDeleted.ResetBindings();
                    dgDeleted_ColumnHeaderMouseClick(dgDeleted, null);
                }
                else
                {
                    dgDeleted.DataSource = null;
                    dgDeleted.ResetBindings();
                    dgDeleted.Invalidate();
                    dgDeleted.Rows.Clear();

                    lblNoItems.Visible = true;
                    lblNoItems.BringToFront();

                    chkboxAll.Checked = false;
                }
            }
        }

        /// <summary>
        /// Copies the select-all state to the check cell (column 0) of every row. Each assignment
        /// raises CellValueChanged, which updates the buttons.
        /// </summary>
        private void chkBoxChange(object sender, EventArgs e)
        {
            if (!dataBindingComplete)
                return;

            // Mono's EndEdit puts the edited check cell's old value back, so that edit is dropped first.
            dgDeleted.CancelEdit();
            for (int i = 0; i <= (dgDeleted.RowCount - 1); i++)
            {
                dgDeleted[0, i].Value = chkboxAll.Checked;
            }
            dgDeleted.EndEdit();
        }

        /// <summary>
        /// Commits a check-cell edit at once, so CellValueChanged fires on the click rather than
        /// when the cell later loses focus.
        /// </summary>
        private void dgDeleted_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!dataBindingComplete)
                return;

            if (e.ColumnIndex == 0)
            {
                dgDeleted.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Does the same as a single click, for the double-click event.
        /// </summary>
        private void dgDeleted_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!dataBindingComplete)
                return;

            if (e.ColumnIndex == 0)
            {
                dgDeleted.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Keeps the buttons and select-all box in step with one row's check. A checked row enables
        /// both buttons, and checks select-all if no row is left unchecked. An unchecked row
        /// disables the buttons when no row is checked any more, and unchecks select-all.
        /// </summary>
        private void dgDeleted_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!dataBindingComplete)
                return;

            if (e.RowIndex < 0)
            {
                return;
            }

            bool isChecked = Convert.ToBoolean(dgDeleted.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // This redraws the editing checkbox with the value just committed. Mono's grid has no
            // editing control for a check box cell and throws here instead; the value stands.
            try
            {
                dgDeleted.RefreshEdit();
            }
            catch (InvalidOperationException)
            {
            }

            if (isChecked)
            {
                btnRemove.Enabled = true;
                btnRemove.BackColor = _blueButtonColor;

                btnRestore.Enabled = true;
                btnRestore.BackColor = _blueButtonColor;

                if (!IsAnyItemUnChecked())
                {
                    // Checking select-all here runs chkBoxChange, which writes true into rows that
                    // already hold it.
                    chkboxAll.Checked = true;
                }
            }
            else
            {
                if (!IsAnyItemChecked())
                {
                    btnRemove.Enabled = false;
                    btnRemove.BackColor = Color.Silver;

                    btnRestore.Enabled = false;
                    btnRestore.BackColor = Color.Silver;
                }

                // The handler is detached while select-all is unchecked, so the other rows keep
                // their checks instead of all being cleared by chkBoxChange.
                chkboxAll.CheckedChanged -= chkBoxChange;
                chkboxAll.Checked = false;
                chkboxAll.CheckedChanged += chkBoxChange;
            }
        }

        /// <summary>
        /// Scans the rows for a true check value; a null cell value converts to false. Before any
        /// binding completes it reports false, which keeps the buttons disabled in ShowLoader while
        /// a load is under way.
        /// </summary>
        private bool IsAnyItemChecked()
        {
            if (!dataBindingComplete)
                return false;

            for (int i = 0; i < dgDeleted.Rows.Count; i++)
            {
                if (Convert.ToBoolean(dgDeleted.Rows[i].Cells["Check"].Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This check has no binding gate. With zero rows it returns false.
        /// </summary>
        private bool IsAnyItemUnChecked()
        {
            for (int i = 0; i < dgDeleted.Rows.Count; i++)
            {
                if (!Convert.ToBoolean(dgDeleted.Rows[i].Cells["Check"].Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When Space is pressed on the check column, the current cell moves to column 2, so the
        /// grid's own toggle of that one cell does not run; KeyUp then sets all selected rows.
        /// Moving the current cell resets the row selection, so the selected indexes are saved
        /// first and selected again afterwards.
        /// </summary>
        private void dgDeleted_KeyDown(object sender, KeyEventArgs e)
        {
            if (!dataBindingComplete)
                return;

            if (e.KeyCode == Keys.Space && dgDeleted.CurrentCell.ColumnIndex == 0) // space bar code pressed while on "Selected" column
            {
                List<int> indexes = new List<int>();

                for (int i = 0; i < dgDeleted.SelectedRows.Count; i++)
                {
                    indexes.Add(dgDeleted.SelectedRows[i].Index);
                }

                dgDeleted.CurrentCell = dgDeleted.Rows[dgDeleted.CurrentCell.RowIndex].Cells[2];

                foreach (int index in indexes)
                {
                    dgDeleted.Rows[index].Selected = true;
                }
            }
        }

        /// <summary>
        /// Sets every selected row's check to one value: true when at most half of them are
        /// checked, otherwise false. For example, 1 checked and 2 unchecked gives true for all
        /// three, 2 checked and 1 unchecked gives false, and a 1 to 1 tie gives true.
        /// </summary>
        private void dgDeleted_KeyUp(object sender, KeyEventArgs e)
        {
            if (!dataBindingComplete)
                return;

            if (e.KeyCode == Keys.Space)
            {
                int trueCount = 0, falseCount = 0;
                for (int i = 0; i < dgDeleted.SelectedRows.Count; i++)
                {
                    if (Convert.ToBoolean(dgDeleted.SelectedRows[i].Cells["Check"].Value))
                    {
                        trueCount++;
                    }
                    else
                    {
                        falseCount++;
                    }
                }

                bool val = trueCount <= falseCount;
                for (int i = 0; i < dgDeleted.SelectedRows.Count; i++)
                {
                    dgDeleted.SelectedRows[i].Cells["Check"].Value = val;
                }

                // Select-all follows only when every row is selected. Setting it runs
                // chkBoxChange, which writes the same value to all rows.
                if (dgDeleted.SelectedRows.Count == dgDeleted.Rows.Count)
                {
                    chkboxAll.Checked = val;
                }
            }
        }

        /// <summary>
        /// Picks the sort from the clicked column: 2 name, 3 date, 4 size, 5 path. Repeat clicks
        /// flip between ascending and descending. Any other column only clears the selection and
        /// leaves the order and the binding as they are. A null argument resets the sort to name
        /// ascending. The list is then sorted and bound again.
        /// </summary>
        private void dgDeleted_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    switch (e.ColumnIndex)
                    {
                        case 2: //File Name column                            
                            // After another column was sorted, a click on the name column gives
                            // NameAcc first, since only NameAcc flips to NameDec; the other three
                            // cases work the same way.
                            _compareType = _compareType == SearchItem.ComparisonType.NameAcc
                                ? SearchItem.ComparisonType.NameDec
                                : SearchItem.ComparisonType.NameAcc;
                            break;
                        case 5:
                            _compareType = _compareType == SearchItem.ComparisonType.PathAcc
                                ? SearchItem.ComparisonType.pathDec
                                : SearchItem.ComparisonType.PathAcc;
                            break;
                        case 3:
                            _compareType = _compareType == SearchItem.ComparisonType.DateAcc
                                ? SearchItem.ComparisonType.DateDec
                                : SearchItem.ComparisonType.DateAcc;
                            break;
                        case 4:
                            _compareType = _compareType == SearchItem.ComparisonType.SizeAcc
                                ? SearchItem.ComparisonType.SizeDec
                                : SearchItem.ComparisonType.SizeAcc;
                            break;
                        default:
                            dgDeleted.ClearSelection();
                            return;
                    }
                }
                else
                {
                    _compareType = SearchItem.ComparisonType.NameAcc;
                }

                foreach (SearchItem source in _DeleteList) //set the coparison type of every SearchItem
                {
                    source.ComparisonMethod = _compareType;
                }

                _DeleteList.Sort(); //Set all teh items in the order of their comparison

                //now regererate DataGridView
                dgDeleted.DataSource = null;
                // Cleared so the check and key handlers stay idle until DataBindingComplete sets
                // it again for the new binding.
                dataBindingComplete = false;
                // Mono's grid keeps the list's old position when the same list is bound again, and
                // throws once the list is shorter: a new binding context starts it afresh.
                dgDeleted.BindingContext = new BindingContext();
                dgDeleted.DataSource = _DeleteList;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks each path as excluded in the named XML file in the job folder. An Item already
        /// present with that path gets exclude set to 1; appending an attribute of the same name
        /// replaces the old one rather than adding a second. A missing path is appended under Data
        /// with type 0, exclude 1 and All 1.
        /// </summary>
        private void UpdateQueueFile(string fileName, List<string> files)
        {
            var sFileLocation = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Zenmevio\\QuaraVio\\Jobs\\{F4298088-7F22-4808-98AC-50A36B17C7A9}\\" + fileName);

            var xQueue = new XmlDocument();
            if (File.Exists(sFileLocation))
            {
                xQueue.Load(sFileLocation);
                foreach (var file in files)
                {
                    if (xQueue.SelectSingleNode("Data/Item[@path=\"" + file + "\"]") != null)
                    {
                        //item exists, only addinf new property to exclude
                        var xItem = xQueue.SelectSingleNode("Data/Item[@path=\"" + file + "\"]");
                        var xAttrExcl = xQueue.CreateAttribute("exclude");
                        xAttrExcl.InnerText = "1";
                        // ReSharper disable once PossibleNullReferenceException
                        xItem.Attributes.Append(xAttrExcl);
                    }
                    else
                    {
                        var xData = xQueue.SelectSingleNode("Data");

                        var xItem = xQueue.CreateElement("Item");
                        var xAttrType = xQueue.CreateAttribute("type");
                        xAttrType.InnerText = "0";
                        xItem.Attributes.Append(xAttrType);

                        var xAttrPath = xQueue.CreateAttribute("path");
                        xAttrPath.InnerText = file;
                        xItem.Attributes.Append(xAttrPath);

                        var xAttrExclude = xQueue.CreateAttribute("exclude");
                        xAttrExclude.InnerText = "1";
                        xItem.Attributes.Append(xAttrExclude);

                        var xAttrAll = xQueue.CreateAttribute("All");
                        xAttrAll.InnerText = "1";
                        xItem.Attributes.Append(xAttrAll);

                        // ReSharper disable once PossibleNullReferenceException
                        xData.AppendChild(xItem);
                    }
                }
                xQueue.Save(sFileLocation);
            }
            else
            {
                // If the file does not exist yet, it is created with a Data root holding a new
                // Item for each path. An empty files list writes nothing here, because the save
                // sits inside the loop.
                XmlNode xData = xQueue.CreateElement("Data");
                xQueue.AppendChild(xData);

                foreach (var file in files)
                {
                    var xItem = xQueue.CreateElement("Item");
                    var xAttrType = xQueue.CreateAttribute("type");
                    xAttrType.InnerText = "0";
                    xItem.Attributes.Append(xAttrType);

                    var xAttrPath = xQueue.CreateAttribute("path");
                    xAttrPath.InnerText = file;
                    xItem.Attributes.Append(xAttrPath);

                    var xAttrExclude = xQueue.CreateAttribute("exclude");
                    xAttrExclude.InnerText = "1";
                    xItem.Attributes.Append(xAttrExclude);

                    var xAttrAll = xQueue.CreateAttribute("All");
                    xAttrAll.InnerText = "1";
                    xItem.Attributes.Append(xAttrAll);

                    xData.AppendChild(xItem);
                    xQueue.Save(sFileLocation);
                }
            }
        }

        /// <summary>
        /// Nothing changes unless the user answers Yes; the default button is No. Then it collects
        /// the Source paths of the checked rows, removes those items from _DeleteList and rebinds,
        /// marks the paths excluded in Queue.xml and QueueGUI.xml, starts the agent with
        /// -addQueueItem and begins polling the processing event.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (MsgBox.Show(Helpers.GetResourceString("IDS_REMOVE_WARNING"), this.Text, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // If rows remain, the rebind below ends in DataBindingComplete, which hides the loader
            // again. The polling timer then shows it for as long as the event is set.
            this.ShowLoader(true);

            var files = new List<string>();
            for (var i = 0; i < dgDeleted.Rows.Count; i++)
            {
                if (Convert.ToBoolean(dgDeleted.Rows[i].Cells["Check"].Value))
                {
                    if (dgDeleted.Rows[i] != null)
                    {
                        var cell = dgDeleted.Rows[i].Cells["Source"];
                        // ReSharper disable once PossibleUnintendedReferenceComparison
                        if (cell == null)
                        {
                            continue;
                        }

                        // Rows whose Source cell holds no value add no path.
                        if (cell.Value != null)
                        {
                            var path = cell.Value.ToString();
                            files.Add(path);
                        }
                    }
                }
            }

            // ReSharper disable once ForCanBeConvertedToForeach
            for (var j = _DeleteList.Count - 1; j >= 0; j--)
            {
                // The outer loop runs backwards so that RemoveAt does not shift items not yet
                // visited. The break stops at the first matching path, compared with
                // string.CompareTo.
                foreach (var file in files)
                {
                    if (_DeleteList[j].Source.CompareTo(file) == 0)
                    {
                        _DeleteList.RemoveAt(j);
                        break;
                    }
                }
            }

            dgDeleted.DataSource = null;
            SetSource(_DeleteList.Count > 0);

            //update Queue.xml nad QueueGUI.xml here by adding "exclude=1"
            UpdateQueueFile("Queue.xml", files);
            UpdateQueueFile("QueueGUI.xml", files);

            // Application.StartupPath is the folder of the running executable. The agent is
            // started without waiting for it to finish.
            Process.Start(String.Format("{0}\\{1}", Application.StartupPath, "QuaraVioAgent.exe"),
                "-addQueueItem"); 
            _processingTimer.Start();
        }

        /// <summary>
        /// Disconnects the database if it is connected, then closes the form and ends the
        /// application's message loop.
        /// </summary>
        public void ExitApp(bool bIsUserExit = true)
        {
            if (_dbManager != null)
            {
                if (_dbManager.IsConnected())
                {
                    _dbManager.DisconnectDB();
                }
            }
            
            Close();
            Application.Exit();
        }

        #region Command Line Args

        /// <summary>
        /// Splits an argument string received from another process with the shell's rules, stores
        /// it as _commandLine, then calls DoExecuteAction.
        /// </summary>
        public void ExecuteAction(string args = "")
        {
            _commandLine = new Arguments(CommandLineToArgs(args));
            DoExecuteAction(false);
        }

        private void DoExecuteAction(bool bNewInstance = true)
        {
            if (_commandLine == null)
            {
                return;
            }
        }

        /// <summary>
        /// Copies each native string into a managed array. The native result is an array of argc
        /// pointers read one pointer width apart, so on 64-bit the third entry is at offset 16. A
        /// null result throws a Win32Exception built from the last error. The native block is freed
        /// in finally even if a copy throws.
        /// </summary>
        public string[] CommandLineToArgs(string commandLine)
        {
            int argc;
            var argv = CommandLineToArgvW(commandLine, out argc);
            if (argv == IntPtr.Zero)
            {
                // ReSharper disable once ThrowingSystemException
                throw new System.ComponentModel.Win32Exception();
            }
            try
            {
                var args = new string[argc];
                for (var i = 0; i < args.Length; i++)
                {
                    var p = Marshal.ReadIntPtr(argv, i * IntPtr.Size);
                    args[i] = Marshal.PtrToStringUni(p);
                }

                return args;
            }
            finally
            {
                Marshal.FreeHGlobal(argv);
            }
        }

        #endregion Command Line Args


        /// <summary>
        /// WM_COPYDATA carries an argument string from another process. The string is run as an
        /// action, and the window is restored, brought forward and kept top-most for two seconds. A
        /// session end or a suspend notice shuts the app down. Every message, handled or not, still
        /// goes on to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case MessageHelper.WM_COPYDATA:
                {
                    // GetLParam copies the sender's structure into a managed value, and lpData is
                    // the string it carries.
                    var cds = (MessageHelper.COPYDATASTRUCT)m.GetLParam(typeof(MessageHelper.COPYDATASTRUCT));
                    var arg = cds.lpData;
                    ExecuteAction(arg);
                    MessageHelper.SetForegroundWindow(Handle.ToInt32());
                    MessageHelper.Restore(this);
                    TopMost = true;

                    // A one-shot timer. Its handler runs on a pool thread, and DisableTopMost
                    // marshals back to the UI thread.
                    var topMostTimer = new System.Timers.Timer(2000d);
                    topMostTimer.Elapsed += topMostTimer_Elapsed;
                    topMostTimer.AutoReset = false;
                    topMostTimer.Start();
                    break;
                }
                case WM_QUERYENDSESSION:
                    ExitApp(false);
                    m.Result = (IntPtr)1;
                    break;
                case WM_POWERBROADCAST:
                {
                    if (m.WParam.ToInt32() == PBT_APMSUSPEND) //suspend
                    {
                        ExitApp(false);
                    }
                    break;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Same marshalling pattern as ShowLoader; it drops the top-most state set by WndProc or
        /// Form1_Shown.
        /// </summary>
        private void DisableTopMost()
        {
            if (InvokeRequired)
            {
                if (_delDisableTop == null)
                {
                    _delDisableTop = DisableTopMost;
                }
                Invoke(_delDisableTop);
            }
            else
            {
                TopMost = false;
            }
        }

        private void topMostTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DisableTopMost();
        }

        /// <summary>
        /// Runs once, when the window is first displayed. It brings the window forward as top-most
        /// for two seconds, shows the loader, and starts the first load on a new thread so the
        /// window stays responsive.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            MessageHelper.SetForegroundWindow(Handle.ToInt32());
            ShowLoader(true);
            BringToFront();
            TopMost = true;

            var topMostTimer = new System.Timers.Timer(2000d);
            topMostTimer.Elapsed += topMostTimer_Elapsed;
            topMostTimer.AutoReset = false;
            topMostTimer.Start();

            Thread t = new Thread(LoadGrid);
            t.Start();
        }

        /// <summary>
        /// Does nothing when no row is checked. Otherwise it writes CmdRestore.xml in the job
        /// folder as Root/Items. Each checked row adds an Item whose text is the row's uuid, with
        /// VerNum and BackupRun attributes taken from the hidden columns. A row whose values cannot
        /// be read is skipped. DoRestore then runs on a new thread.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (!IsAnyItemChecked())
            {
                return;
            }

            var sXmlPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Zenmevio\\QuaraVio\\Jobs\\{F4298088-7F22-4808-98AC-50A36B17C7A9}\\CmdRestore.xml");

            XmlDocument xDoc = new XmlDocument();

            XmlElement root = xDoc.CreateElement("Root");
            xDoc.AppendChild(root);

            XmlNode xItems = xDoc.CreateElement("Items");
            root.AppendChild(xItems);

            List<string> items = new List<string>();
            for (int i = 0; i < dgDeleted.Rows.Count; i++)
            {
                try
                {
                    if (Convert.ToBoolean(dgDeleted.Rows[i].Cells["Check"].Value))
                    {
                        XmlElement item = xDoc.CreateElement("Item");
                        XmlAttribute xAttr = xDoc.CreateAttribute("VerNum");
                        xAttr.InnerText = dgDeleted.Rows[i].Cells["VerNum"].Value.ToString();
                        item.Attributes.Append(xAttr);
                        xAttr = xDoc.CreateAttribute("BackupRun"); 
                        xAttr.InnerText = dgDeleted.Rows[i].Cells["BackupRun"].Value.ToString(); 
                        item.Attributes.Append(xAttr);
                        item.InnerText = dgDeleted.Rows[i].Cells["UUID"].Value.ToString();
                        xItems.AppendChild(item);

                        items.Add(dgDeleted.Rows[i].Cells["Source"].Value.ToString());
                    }
                }
                catch (Exception)
                {
                }
            }

            // Save replaces any CmdRestore.xml left by an earlier restore.
            xDoc.Save(sXmlPath);

            Thread restoreThread = new Thread(() => DoRestore(sXmlPath));
            restoreThread.Start();
        }

        /// <summary>
        /// Runs the restore executable on the written file and waits at most 10 seconds. A reload
        /// then starts whether or not the process has finished. A failure to start the process is
        /// ignored.
        /// </summary>
        private void DoRestore(string xmlPath)
        {
            ShowLoader(true);
            try
            {
                var args = string.Format(" -minst -shellxml \"{0}\" -rt 0 -resop 1", xmlPath);
                var proc = System.Diagnostics.Process.Start(string.Format("{0}\\{1}", Application.StartupPath, "QuaraVio.exe"), args);
                if (proc != null)
                {
                    proc.WaitForExit(10000);
                }                
            }
            catch (Exception)
            {
            }
            // The reload runs on its own thread, so the ShowLoader(false) below may run first.
            // LoadGrid shows the loader again when it starts, and the next binding hides it.
            lnkRefresh_LinkClicked(lnkRefresh, null);
            ShowLoader(false);
        }

        /// <summary>
        /// Returns at once, with the load running on a new thread. DoRestore also calls this
        /// handler, passing null for the event arguments.
        /// </summary>
        private void lnkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Thread t = new Thread(LoadGrid);
            t.Start();
        }

        private void btnCloseDialog_Click(object sender, EventArgs e)
        {
            ExitApp();
        }

        /// <summary>
        /// Runs after each rebind. A null DataSource, as when a rebind first clears it, is skipped,
        /// so the flag stays false until the real list is bound. Then it enables the handlers,
        /// hides the loader, selects the first row and sets each Source cell's tooltip to the full
        /// path. Row i of the grid is item i of the bound list.
        /// </summary>
        private void dgDeleted_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (dgDeleted.DataSource == null)
            {
                return;
            }

            dataBindingComplete = true;
            ShowLoader(false);

            // Mono's grid throws for a null FirstDisplayedCell, which .NET takes as no change.
            if (dgDeleted.CurrentCell != null)
                dgDeleted.FirstDisplayedCell = dgDeleted.CurrentCell;
            dgDeleted.Focus();
            try
            {
                // Throws when there are no rows; that case is ignored.
                dgDeleted.Rows[0].Selected = true; //the first item of DataGridView is selected by deafult
            }
            catch (Exception)
            {
            }           
            dgDeleted.Invalidate();

            foreach (DataGridViewRow dr in dgDeleted.Rows)
            {
                try
                { 
                    dr.Cells["Source"].ToolTipText =
                        _DeleteList[dr.Index].Source;
                }
                catch (Exception)
                { 
                }
            }
            // Setting Checked to false raises chkBoxChange only when the box was true, so the
            // handler is also called directly. That clears every row's check after each rebind.
            chkboxAll.Checked = false;
            chkBoxChange(this.chkboxAll, null);
        }

        /// <summary>
        /// Any data error from the grid starts a full reload on a new thread. Because this handler
        /// exists, the grid shows no error dialog of its own.
        /// </summary>
        private void dgDeleted_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Thread t = new Thread(LoadGrid);
            t.Start();
        }
    }
}
