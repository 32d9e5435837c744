namespace BackupSummary
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnSearchTab = new System.Windows.Forms.Button();
            this.btnSummaryTab = new System.Windows.Forms.Button();
            this.btnHistoryTab = new System.Windows.Forms.Button();
            this.pnlSideBar = new System.Windows.Forms.Panel();
            this.imgSearchLogo = new System.Windows.Forms.PictureBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.Versions = new System.Windows.Forms.DataGridViewImageColumn();
            this.ICON = new System.Windows.Forms.DataGridViewImageColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Uuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSearch = new System.Windows.Forms.DataGridView();
            this.lblFound = new System.Windows.Forms.Label();
            this.pnlSearchPage = new System.Windows.Forms.Panel();
            this.lnkStat = new System.Windows.Forms.LinkLabel();
            this.lnkBreakDown = new System.Windows.Forms.LinkLabel();
            this.btnStatWeek = new System.Windows.Forms.Button();
            this.btnStatMonth = new System.Windows.Forms.Button();
            this.btnStatYear = new System.Windows.Forms.Button();
            this.plotSurface = new NPlot.Windows.PlotSurface2D();
            this.lblLastBackup = new System.Windows.Forms.Label();
            this.lblTotalSizeStat = new System.Windows.Forms.Label();
            this.lblNoItems = new System.Windows.Forms.Label();
            this.pnlSummaryContainer = new System.Windows.Forms.Panel();
            this.chartBreakDown = new GSNetControls.Controls.BarChart();
            this.lblTotalSizeBreakDown = new System.Windows.Forms.Label();
            this.pnlBreakDownContainer = new System.Windows.Forms.Panel();
            this.pnlSummaryPage = new System.Windows.Forms.Panel();
            this.lnkAnyTime = new System.Windows.Forms.LinkLabel();
            this.lnkToday = new System.Windows.Forms.LinkLabel();
            this.lnkYesterday = new System.Windows.Forms.LinkLabel();
            this.lnkCurrentWeek = new System.Windows.Forms.LinkLabel();
            this.lnkCurrentMonth = new System.Windows.Forms.LinkLabel();
            this.lnkSpecificRange = new System.Windows.Forms.LinkLabel();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.btnShowRange = new System.Windows.Forms.Button();
            this.pnlHistoryContainer = new System.Windows.Forms.Panel();
            this.pnlHistoryPage = new System.Windows.Forms.Panel();
            this.lblLoading = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnSearchTab
            // 
            this.btnSearchTab.Location = new System.Drawing.Point(10, 20);
            this.btnSearchTab.Name = "btnSearchTab";
            this.btnSearchTab.Size = new System.Drawing.Size(150, 40);
            this.btnSearchTab.Text = "Search";
            this.btnSearchTab.UseVisualStyleBackColor = true;
            this.btnSearchTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearchTab.FlatAppearance.BorderSize = 0;
            this.btnSearchTab.ForeColor = System.Drawing.Color.White;
            this.btnSearchTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearchTab.Click += new System.EventHandler(this.btnSearchTab_Click);
            // 
            // btnSummaryTab
            // 
            this.btnSummaryTab.Location = new System.Drawing.Point(10, 70);
            this.btnSummaryTab.Name = "btnSummaryTab";
            this.btnSummaryTab.Size = new System.Drawing.Size(150, 40);
            this.btnSummaryTab.Text = "Summary";
            this.btnSummaryTab.UseVisualStyleBackColor = true;
            this.btnSummaryTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSummaryTab.FlatAppearance.BorderSize = 0;
            this.btnSummaryTab.ForeColor = System.Drawing.Color.White;
            this.btnSummaryTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSummaryTab.Click += new System.EventHandler(this.btnSummaryTab_Click);
            // 
            // btnHistoryTab
            // 
            this.btnHistoryTab.Location = new System.Drawing.Point(10, 120);
            this.btnHistoryTab.Name = "btnHistoryTab";
            this.btnHistoryTab.Size = new System.Drawing.Size(150, 40);
            this.btnHistoryTab.Text = "History";
            this.btnHistoryTab.UseVisualStyleBackColor = true;
            this.btnHistoryTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHistoryTab.FlatAppearance.BorderSize = 0;
            this.btnHistoryTab.ForeColor = System.Drawing.Color.White;
            this.btnHistoryTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHistoryTab.Click += new System.EventHandler(this.btnHistoryTab_Click);
            // 
            // pnlSideBar
            // 
            this.pnlSideBar.Controls.Add(this.btnSearchTab);
            this.pnlSideBar.Controls.Add(this.btnSummaryTab);
            this.pnlSideBar.Controls.Add(this.btnHistoryTab);
            this.pnlSideBar.Location = new System.Drawing.Point(0, 0);
            this.pnlSideBar.Name = "pnlSideBar";
            this.pnlSideBar.Size = new System.Drawing.Size(170, 640);
            this.pnlSideBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlSideBar.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // imgSearchLogo
            // 
            this.imgSearchLogo.Location = new System.Drawing.Point(20, 15);
            this.imgSearchLogo.Name = "imgSearchLogo";
            this.imgSearchLogo.Size = new System.Drawing.Size(200, 40);
            this.imgSearchLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgSearchLogo.TabStop = false;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(240, 22);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(400, 24);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(650, 20);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(100, 28);
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // Versions
            // 
            this.Versions.DataPropertyName = "Version";
            this.Versions.HeaderText = "";
            this.Versions.Name = "Versions";
            this.Versions.ReadOnly = true;
            this.Versions.Width = 16;
            // 
            // ICON
            // 
            this.ICON.DataPropertyName = "Icon";
            this.ICON.HeaderText = "";
            this.ICON.Name = "ICON";
            this.ICON.ReadOnly = true;
            this.ICON.Width = 20;
            // 
            // FileName
            // 
            this.FileName.DataPropertyName = "Name";
            this.FileName.HeaderText = "Name";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 220;
            // 
            // MD
            // 
            this.MD.DataPropertyName = "Date";
            this.MD.HeaderText = "Date Modified";
            this.MD.Name = "MD";
            this.MD.ReadOnly = true;
            this.MD.Width = 140;
            // 
            // FSize
            // 
            this.FSize.DataPropertyName = "FSize";
            this.FSize.HeaderText = "Size";
            this.FSize.Name = "FSize";
            this.FSize.ReadOnly = true;
            this.FSize.Width = 90;
            // 
            // Source
            // 
            this.Source.DataPropertyName = "Source";
            this.Source.HeaderText = "Path";
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            this.Source.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // Uuid
            // 
            this.Uuid.DataPropertyName = "Uuid";
            this.Uuid.HeaderText = "";
            this.Uuid.Name = "Uuid";
            this.Uuid.ReadOnly = true;
            this.Uuid.Visible = false;
            // 
            // dgSearch
            // 
            this.dgSearch.AllowUserToAddRows = false;
            this.dgSearch.AllowUserToDeleteRows = false;
            this.dgSearch.AllowUserToResizeRows = false;
            this.dgSearch.BackgroundColor = System.Drawing.Color.White;
            this.dgSearch.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgSearch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSearch.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Versions,
            this.ICON,
            this.FileName,
            this.MD,
            this.FSize,
            this.Source,
            this.Uuid});
            this.dgSearch.Location = new System.Drawing.Point(20, 70);
            this.dgSearch.MultiSelect = false;
            this.dgSearch.Name = "dgSearch";
            this.dgSearch.ReadOnly = true;
            this.dgSearch.RowHeadersVisible = false;
            this.dgSearch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgSearch.Size = new System.Drawing.Size(750, 520);
            // 
            // lblFound
            // 
            this.lblFound.Location = new System.Drawing.Point(20, 600);
            this.lblFound.Name = "lblFound";
            this.lblFound.Size = new System.Drawing.Size(600, 20);
            this.lblFound.Text = "";
            this.lblFound.Visible = false;
            // 
            // pnlSearchPage
            // 
            this.pnlSearchPage.Controls.Add(this.imgSearchLogo);
            this.pnlSearchPage.Controls.Add(this.txtSearch);
            this.pnlSearchPage.Controls.Add(this.btnSearch);
            this.pnlSearchPage.Controls.Add(this.dgSearch);
            this.pnlSearchPage.Controls.Add(this.lblFound);
            this.pnlSearchPage.Location = new System.Drawing.Point(170, 0);
            this.pnlSearchPage.Name = "pnlSearchPage";
            this.pnlSearchPage.Size = new System.Drawing.Size(790, 640);
            this.pnlSearchPage.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // lnkStat
            // 
            this.lnkStat.AutoSize = true;
            this.lnkStat.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkStat.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkStat.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkStat.Location = new System.Drawing.Point(20, 15);
            this.lnkStat.Name = "lnkStat";
            this.lnkStat.Size = new System.Drawing.Size(100, 20);
            this.lnkStat.TabStop = true;
            this.lnkStat.Text = "Statistics";
            this.lnkStat.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSummaryNavLinkClicked);
            // 
            // lnkBreakDown
            // 
            this.lnkBreakDown.AutoSize = true;
            this.lnkBreakDown.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkBreakDown.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkBreakDown.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkBreakDown.Location = new System.Drawing.Point(130, 15);
            this.lnkBreakDown.Name = "lnkBreakDown";
            this.lnkBreakDown.Size = new System.Drawing.Size(100, 20);
            this.lnkBreakDown.TabStop = true;
            this.lnkBreakDown.Text = "Breakdown";
            this.lnkBreakDown.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSummaryNavLinkClicked);
            // 
            // btnStatWeek
            // 
            this.btnStatWeek.Location = new System.Drawing.Point(0, 0);
            this.btnStatWeek.Name = "btnStatWeek";
            this.btnStatWeek.Size = new System.Drawing.Size(120, 28);
            this.btnStatWeek.Text = "Last 7 days";
            this.btnStatWeek.UseVisualStyleBackColor = true;
            this.btnStatWeek.Click += new System.EventHandler(this.BtnStatWeekClick);
            // 
            // btnStatMonth
            // 
            this.btnStatMonth.Location = new System.Drawing.Point(130, 0);
            this.btnStatMonth.Name = "btnStatMonth";
            this.btnStatMonth.Size = new System.Drawing.Size(120, 28);
            this.btnStatMonth.Text = "Last month";
            this.btnStatMonth.UseVisualStyleBackColor = true;
            this.btnStatMonth.Click += new System.EventHandler(this.BtnStatMonthClick);
            // 
            // btnStatYear
            // 
            this.btnStatYear.Location = new System.Drawing.Point(260, 0);
            this.btnStatYear.Name = "btnStatYear";
            this.btnStatYear.Size = new System.Drawing.Size(120, 28);
            this.btnStatYear.Text = "Last year";
            this.btnStatYear.UseVisualStyleBackColor = true;
            this.btnStatYear.Click += new System.EventHandler(this.BtnStatYearClick);
            // 
            // plotSurface
            // 
            this.plotSurface.BackColor = System.Drawing.Color.White;
            this.plotSurface.Location = new System.Drawing.Point(0, 40);
            this.plotSurface.Name = "plotSurface";
            this.plotSurface.Size = new System.Drawing.Size(750, 450);
            // 
            // lblLastBackup
            // 
            this.lblLastBackup.Location = new System.Drawing.Point(0, 495);
            this.lblLastBackup.Name = "lblLastBackup";
            this.lblLastBackup.Size = new System.Drawing.Size(740, 22);
            this.lblLastBackup.Text = "";
            // 
            // lblTotalSizeStat
            // 
            this.lblTotalSizeStat.Location = new System.Drawing.Point(0, 520);
            this.lblTotalSizeStat.Name = "lblTotalSizeStat";
            this.lblTotalSizeStat.Size = new System.Drawing.Size(740, 22);
            this.lblTotalSizeStat.Text = "";
            // 
            // lblNoItems
            // 
            this.lblNoItems.Location = new System.Drawing.Point(200, 200);
            this.lblNoItems.Name = "lblNoItems";
            this.lblNoItems.Size = new System.Drawing.Size(300, 20);
            this.lblNoItems.Text = "There are no items to show in this view";
            this.lblNoItems.AutoSize = true;
            this.lblNoItems.Visible = false;
            // 
            // pnlSummaryContainer
            // 
            this.pnlSummaryContainer.Controls.Add(this.btnStatWeek);
            this.pnlSummaryContainer.Controls.Add(this.btnStatMonth);
            this.pnlSummaryContainer.Controls.Add(this.btnStatYear);
            this.pnlSummaryContainer.Controls.Add(this.plotSurface);
            this.pnlSummaryContainer.Controls.Add(this.lblLastBackup);
            this.pnlSummaryContainer.Controls.Add(this.lblTotalSizeStat);
            this.pnlSummaryContainer.Controls.Add(this.lblNoItems);
            this.pnlSummaryContainer.Location = new System.Drawing.Point(20, 45);
            this.pnlSummaryContainer.Name = "pnlSummaryContainer";
            this.pnlSummaryContainer.Size = new System.Drawing.Size(750, 545);
            // 
            // chartBreakDown
            // 
            this.chartBreakDown.Location = new System.Drawing.Point(0, 0);
            this.chartBreakDown.Name = "chartBreakDown";
            this.chartBreakDown.Size = new System.Drawing.Size(750, 480);
            // 
            // lblTotalSizeBreakDown
            // 
            this.lblTotalSizeBreakDown.Location = new System.Drawing.Point(0, 490);
            this.lblTotalSizeBreakDown.Name = "lblTotalSizeBreakDown";
            this.lblTotalSizeBreakDown.Size = new System.Drawing.Size(740, 22);
            this.lblTotalSizeBreakDown.Text = "";
            // 
            // pnlBreakDownContainer
            // 
            this.pnlBreakDownContainer.Controls.Add(this.chartBreakDown);
            this.pnlBreakDownContainer.Controls.Add(this.lblTotalSizeBreakDown);
            this.pnlBreakDownContainer.Location = new System.Drawing.Point(20, 45);
            this.pnlBreakDownContainer.Name = "pnlBreakDownContainer";
            this.pnlBreakDownContainer.Size = new System.Drawing.Size(750, 545);
            this.pnlBreakDownContainer.Visible = false;
            // 
            // pnlSummaryPage
            // 
            this.pnlSummaryPage.Controls.Add(this.lnkStat);
            this.pnlSummaryPage.Controls.Add(this.lnkBreakDown);
            this.pnlSummaryPage.Controls.Add(this.pnlSummaryContainer);
            this.pnlSummaryPage.Controls.Add(this.pnlBreakDownContainer);
            this.pnlSummaryPage.Location = new System.Drawing.Point(170, 0);
            this.pnlSummaryPage.Name = "pnlSummaryPage";
            this.pnlSummaryPage.Size = new System.Drawing.Size(790, 640);
            this.pnlSummaryPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSummaryPage.Visible = false;
            // 
            // lnkAnyTime
            // 
            this.lnkAnyTime.AutoSize = true;
            this.lnkAnyTime.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkAnyTime.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkAnyTime.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkAnyTime.Location = new System.Drawing.Point(20, 15);
            this.lnkAnyTime.Name = "lnkAnyTime";
            this.lnkAnyTime.Size = new System.Drawing.Size(80, 20);
            this.lnkAnyTime.TabStop = true;
            this.lnkAnyTime.Text = "Any time";
            this.lnkAnyTime.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHistoryNavLinkClicked);
            // 
            // lnkToday
            // 
            this.lnkToday.AutoSize = true;
            this.lnkToday.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkToday.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkToday.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkToday.Location = new System.Drawing.Point(110, 15);
            this.lnkToday.Name = "lnkToday";
            this.lnkToday.Size = new System.Drawing.Size(70, 20);
            this.lnkToday.TabStop = true;
            this.lnkToday.Text = "Today";
            this.lnkToday.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHistoryNavLinkClicked);
            // 
            // lnkYesterday
            // 
            this.lnkYesterday.AutoSize = true;
            this.lnkYesterday.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkYesterday.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkYesterday.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkYesterday.Location = new System.Drawing.Point(190, 15);
            this.lnkYesterday.Name = "lnkYesterday";
            this.lnkYesterday.Size = new System.Drawing.Size(90, 20);
            this.lnkYesterday.TabStop = true;
            this.lnkYesterday.Text = "Yesterday";
            this.lnkYesterday.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHistoryNavLinkClicked);
            // 
            // lnkCurrentWeek
            // 
            this.lnkCurrentWeek.AutoSize = true;
            this.lnkCurrentWeek.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkCurrentWeek.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkCurrentWeek.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkCurrentWeek.Location = new System.Drawing.Point(290, 15);
            this.lnkCurrentWeek.Name = "lnkCurrentWeek";
            this.lnkCurrentWeek.Size = new System.Drawing.Size(100, 20);
            this.lnkCurrentWeek.TabStop = true;
            this.lnkCurrentWeek.Text = "This week";
            this.lnkCurrentWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHistoryNavLinkClicked);
            // 
            // lnkCurrentMonth
            // 
            this.lnkCurrentMonth.AutoSize = true;
            this.lnkCurrentMonth.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkCurrentMonth.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkCurrentMonth.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkCurrentMonth.Location = new System.Drawing.Point(400, 15);
            this.lnkCurrentMonth.Name = "lnkCurrentMonth";
            this.lnkCurrentMonth.Size = new System.Drawing.Size(110, 20);
            this.lnkCurrentMonth.TabStop = true;
            this.lnkCurrentMonth.Text = "This month";
            this.lnkCurrentMonth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHistoryNavLinkClicked);
            // 
            // lnkSpecificRange
            // 
            this.lnkSpecificRange.AutoSize = true;
            this.lnkSpecificRange.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSpecificRange.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkSpecificRange.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkSpecificRange.Location = new System.Drawing.Point(520, 15);
            this.lnkSpecificRange.Name = "lnkSpecificRange";
            this.lnkSpecificRange.Size = new System.Drawing.Size(130, 20);
            this.lnkSpecificRange.TabStop = true;
            this.lnkSpecificRange.Text = "Specific range";
            this.lnkSpecificRange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHistoryNavLinkClicked);
            // 
            // dtpFrom
            // 
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(20, 45);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(150, 24);
            this.dtpFrom.Visible = false;
            // 
            // dtpTo
            // 
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(180, 45);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(150, 24);
            this.dtpTo.Visible = false;
            // 
            // btnShowRange
            // 
            this.btnShowRange.Location = new System.Drawing.Point(340, 43);
            this.btnShowRange.Name = "btnShowRange";
            this.btnShowRange.Size = new System.Drawing.Size(90, 26);
            this.btnShowRange.Text = "Show";
            this.btnShowRange.UseVisualStyleBackColor = true;
            this.btnShowRange.Visible = false;
            this.btnShowRange.Click += new System.EventHandler(this.btnShowRange_Click);
            // 
            // pnlHistoryContainer
            // 
            this.pnlHistoryContainer.Location = new System.Drawing.Point(20, 80);
            this.pnlHistoryContainer.Name = "pnlHistoryContainer";
            this.pnlHistoryContainer.Size = new System.Drawing.Size(750, 545);
            this.pnlHistoryContainer.AutoScroll = true;
            this.pnlHistoryContainer.BackColor = System.Drawing.Color.White;
            // 
            // pnlHistoryPage
            // 
            this.pnlHistoryPage.Controls.Add(this.lnkAnyTime);
            this.pnlHistoryPage.Controls.Add(this.lnkToday);
            this.pnlHistoryPage.Controls.Add(this.lnkYesterday);
            this.pnlHistoryPage.Controls.Add(this.lnkCurrentWeek);
            this.pnlHistoryPage.Controls.Add(this.lnkCurrentMonth);
            this.pnlHistoryPage.Controls.Add(this.lnkSpecificRange);
            this.pnlHistoryPage.Controls.Add(this.dtpFrom);
            this.pnlHistoryPage.Controls.Add(this.dtpTo);
            this.pnlHistoryPage.Controls.Add(this.btnShowRange);
            this.pnlHistoryPage.Controls.Add(this.pnlHistoryContainer);
            this.pnlHistoryPage.Location = new System.Drawing.Point(170, 0);
            this.pnlHistoryPage.Name = "pnlHistoryPage";
            this.pnlHistoryPage.Size = new System.Drawing.Size(790, 640);
            this.pnlHistoryPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHistoryPage.Visible = false;
            // 
            // lblLoading
            // 
            this.lblLoading.Location = new System.Drawing.Point(480, 280);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(160, 40);
            this.lblLoading.Text = "Loading...";
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoading.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(960, 640);
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.pnlSearchPage);
            this.Controls.Add(this.pnlSummaryPage);
            this.Controls.Add(this.pnlHistoryPage);
            this.Controls.Add(this.pnlSideBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Backup Summary";
            this.Load += new System.EventHandler(this.MainFormLoad);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnSearchTab;
        private System.Windows.Forms.Button btnSummaryTab;
        private System.Windows.Forms.Button btnHistoryTab;
        private System.Windows.Forms.Panel pnlSideBar;
        private System.Windows.Forms.PictureBox imgSearchLogo;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridViewImageColumn Versions;
        private System.Windows.Forms.DataGridViewImageColumn ICON;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MD;
        private System.Windows.Forms.DataGridViewTextBoxColumn FSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn Uuid;
        private System.Windows.Forms.DataGridView dgSearch;
        private System.Windows.Forms.Label lblFound;
        private System.Windows.Forms.Panel pnlSearchPage;
        private System.Windows.Forms.LinkLabel lnkStat;
        private System.Windows.Forms.LinkLabel lnkBreakDown;
        private System.Windows.Forms.Button btnStatWeek;
        private System.Windows.Forms.Button btnStatMonth;
        private System.Windows.Forms.Button btnStatYear;
        private NPlot.Windows.PlotSurface2D plotSurface;
        private System.Windows.Forms.Label lblLastBackup;
        private System.Windows.Forms.Label lblTotalSizeStat;
        private System.Windows.Forms.Label lblNoItems;
        private System.Windows.Forms.Panel pnlSummaryContainer;
        private GSNetControls.Controls.BarChart chartBreakDown;
        private System.Windows.Forms.Label lblTotalSizeBreakDown;
        private System.Windows.Forms.Panel pnlBreakDownContainer;
        private System.Windows.Forms.Panel pnlSummaryPage;
        private System.Windows.Forms.LinkLabel lnkAnyTime;
        private System.Windows.Forms.LinkLabel lnkToday;
        private System.Windows.Forms.LinkLabel lnkYesterday;
        private System.Windows.Forms.LinkLabel lnkCurrentWeek;
        private System.Windows.Forms.LinkLabel lnkCurrentMonth;
        private System.Windows.Forms.LinkLabel lnkSpecificRange;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button btnShowRange;
        private System.Windows.Forms.Panel pnlHistoryContainer;
        private System.Windows.Forms.Panel pnlHistoryPage;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
