using System.Drawing;
namespace TimelineSearch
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panelResult = new System.Windows.Forms.Panel();
            this.panelSearchBox = new System.Windows.Forms.Panel();
            this.lblLogo = new System.Windows.Forms.Panel();
            this.lblLogo1 = new System.Windows.Forms.Label();
            this.dtgResult = new System.Windows.Forms.DataGridView();
            this.Versions = new System.Windows.Forms.DataGridViewImageColumn();
            this.ICON = new System.Windows.Forms.DataGridViewImageColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Uuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Dummy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelResultBox = new System.Windows.Forms.Panel();
            this.lblLoading = new System.Windows.Forms.Label();
            this.RCMenu = new System.Windows.Forms.ContextMenuStrip();
            this.rcmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.rcmRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.panelSearchControls = new CSharpCustomPanelControl.CustomPanel();
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearchQuery = new System.Windows.Forms.TextBox();
            this.customPanel3 = new CSharpCustomPanelControl.CustomPanel();
            this.customPanel4 = new CSharpCustomPanelControl.CustomPanel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panelSearchBox.SuspendLayout();
            this.lblLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgResult)).BeginInit();
            this.panelSearch.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelResultBox.SuspendLayout();
            this.panelSearchControls.SuspendLayout();
            this.customPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelResult
            // 
            this.panelResult.Location = new System.Drawing.Point(0, 0);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(200, 100);
            this.panelResult.TabIndex = 0;
            // 
            // panelSearchBox
            // 
            this.panelSearchBox.BackColor = System.Drawing.Color.Black;
            this.panelSearchBox.Controls.Add(this.lblLogo);
            this.panelSearchBox.Controls.Add(this.panelSearchControls);
            this.panelSearchBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearchBox.Location = new System.Drawing.Point(0, 61);
            this.panelSearchBox.Margin = new System.Windows.Forms.Padding(0);
            this.panelSearchBox.Name = "panelSearchBox";
            this.panelSearchBox.Size = new System.Drawing.Size(738, 150);
            this.panelSearchBox.TabIndex = 0;
            // 
            // lblLogo
            // 
            this.lblLogo.Controls.Add(this.lblLogo1);
            this.lblLogo.Location = new System.Drawing.Point(201, 9);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(346, 77);
            this.lblLogo.TabIndex = 10;
            // 
            // lblLogo1
            // 
            this.lblLogo1.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.lblLogo1.ForeColor = System.Drawing.Color.White;
            this.lblLogo1.Image = global::TimelineSearch.SearchResources.Zentavel;
            this.lblLogo1.Location = new System.Drawing.Point(29, 2);
            this.lblLogo1.Name = "lblLogo1";
            this.lblLogo1.Size = new System.Drawing.Size(274, 62);
            this.lblLogo1.TabIndex = 9;
            // 
            // dtgResult
            // 
            this.dtgResult.AllowUserToAddRows = false;
            this.dtgResult.AllowUserToDeleteRows = false;
            this.dtgResult.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.dtgResult.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dtgResult.BackgroundColor = System.Drawing.Color.White;
            this.dtgResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dtgResult.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dtgResult.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtgResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dtgResult.ColumnHeadersHeight = 25;
            this.dtgResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dtgResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Versions,
            this.ICON,
            this.FileName,
            this.MD,
            this.Size,
            this.Source,
            this.Uuid,
            this.Dummy});
            this.dtgResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgResult.GridColor = System.Drawing.SystemColors.Control;
            this.dtgResult.Location = new System.Drawing.Point(0, 0);
            this.dtgResult.MultiSelect = false;
            this.dtgResult.Name = "dtgResult";
            this.dtgResult.RowHeadersVisible = false;
            this.dtgResult.RowTemplate.Height = 25;
            this.dtgResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgResult.Size = new System.Drawing.Size(738, 71);
            this.dtgResult.TabIndex = 2;
            this.dtgResult.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgResult_CellContentClick);
            this.dtgResult.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtgResult_CellMouseClick);
            this.dtgResult.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtgResult_CellMouseUp);
            this.dtgResult.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtgResult_ColumnHeaderMouseClick);
            this.dtgResult.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dtgResult_ColumnWidthChanged);
            this.dtgResult.SelectionChanged += new System.EventHandler(this.dtgResult_SelectionChanged);
            this.dtgResult.DoubleClick += new System.EventHandler(this.dtgResult_DoubleClick);
            this.dtgResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtgResult_KeyDown);
            this.dtgResult.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dtgResult_KeyPress);
            // 
            // Versions
            // 
            this.Versions.DataPropertyName = "Version";
            this.Versions.HeaderText = "";
            this.Versions.MinimumWidth = 16;
            this.Versions.Name = "Versions";
            this.Versions.ReadOnly = true;
            this.Versions.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Versions.Width = 16;
            // 
            // ICON
            // 
            this.ICON.DataPropertyName = "Icon";
            this.ICON.HeaderText = "";
            this.ICON.MinimumWidth = 20;
            this.ICON.Name = "ICON";
            this.ICON.ReadOnly = true;
            this.ICON.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ICON.Width = 20;
            // 
            // FileName
            // 
            this.FileName.DataPropertyName = "Name";
            this.FileName.HeaderText = TimelineSearch.SearchResources._CHName;
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 300;
            // 
            // MD
            // 
            this.MD.DataPropertyName = "Date";
            this.MD.HeaderText = TimelineSearch.SearchResources._CHDateModified;
            this.MD.MinimumWidth = 80;
            this.MD.Name = "MD";
            this.MD.ReadOnly = true;
            this.MD.Width = 150;
            // 
            // Size
            // 
            this.Size.DataPropertyName = "FSize";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Size.DefaultCellStyle = dataGridViewCellStyle3;
            this.Size.HeaderText = TimelineSearch.SearchResources._CHSize;
            this.Size.Name = "Size";
            this.Size.ReadOnly = true;
            // 
            // Source
            // 
            this.Source.DataPropertyName = "Source";
            this.Source.HeaderText = TimelineSearch.SearchResources._CHFilePath;
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            this.Source.Width = 250;
            // 
            // Uuid
            // 
            this.Uuid.DataPropertyName = "Uuid";
            this.Uuid.HeaderText = "";
            this.Uuid.MinimumWidth = 2;
            this.Uuid.Name = "Uuid";
            this.Uuid.ReadOnly = true;
            this.Uuid.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Uuid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Uuid.Width = 3;
            // 
            // Dummy
            // 
            this.Dummy.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Dummy.HeaderText = "";
            this.Dummy.Name = "Dummy";
            this.Dummy.ReadOnly = true;
            this.Dummy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panelSearch
            // 
            this.panelSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.panelSearch.Controls.Add(this.panelSearchBox);
            this.panelSearch.Controls.Add(this.panel4);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearch.Location = new System.Drawing.Point(0, 57);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(738, 257);
            this.panelSearch.TabIndex = 13;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(738, 61);
            this.panel4.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.customPanel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 390);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(738, 49);
            this.panel2.TabIndex = 10;
            // 
            // panelResultBox
            // 
            this.panelResultBox.Controls.Add(this.lblLoading);
            this.panelResultBox.Controls.Add(this.dtgResult);
            this.panelResultBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResultBox.Location = new System.Drawing.Point(0, 314);
            this.panelResultBox.Name = "panelResultBox";
            this.panelResultBox.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panelResultBox.Size = new System.Drawing.Size(738, 76);
            this.panelResultBox.TabIndex = 14;
            this.panelResultBox.Visible = false;
            // 
            // lblLoading
            // 
            this.lblLoading.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.lblLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoading.Image = ((System.Drawing.Image)(resources.GetObject("lblLoading.Image")));
            this.lblLoading.Location = new System.Drawing.Point(0, 0);
            this.lblLoading.Margin = new System.Windows.Forms.Padding(3);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(738, 71);
            this.lblLoading.TabIndex = 3;
            // 
            // RCMenu
            // 
            this.RCMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rcmOpen,
            this.rcmRestore});
            this.RCMenu.Name = "RCMenu";
            // 
            // rcmOpen
            // 
            this.rcmOpen.Name = "rcmOpen";
            this.rcmOpen.Size = new System.Drawing.Size(113, 22);
            this.rcmOpen.Text = "Open";
            this.rcmOpen.Click += new System.EventHandler(this.rcmOpen_Click);
            // 
            // rcmRestore
            // 
            this.rcmRestore.Image = ((System.Drawing.Image)(resources.GetObject("rcmRestore.Image")));
            this.rcmRestore.Name = "rcmRestore";
            this.rcmRestore.Size = new System.Drawing.Size(113, 22);
            this.rcmRestore.Text = "Restore";
            this.rcmRestore.Click += new System.EventHandler(this.rcmRestore_Click);
            // 
            // panelSearchControls
            // 
            this.panelSearchControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSearchControls.BackColor = System.Drawing.Color.Black;
            this.panelSearchControls.BorderColor = System.Drawing.Color.Silver;
            this.panelSearchControls.BorderWidth = 0;
            this.panelSearchControls.Controls.Add(this.lblSearch);
            this.panelSearchControls.Controls.Add(this.txtSearchQuery);
            this.panelSearchControls.Location = new System.Drawing.Point(224, 85);
            this.panelSearchControls.Name = "panelSearchControls";
            this.panelSearchControls.Size = new System.Drawing.Size(280, 34);
            this.panelSearchControls.TabIndex = 6;
            // 
            // lblSearch
            // 
            this.lblSearch.BackColor = System.Drawing.Color.Black;
            this.lblSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSearch.Image = ((System.Drawing.Image)(resources.GetObject("lblSearch.Image")));
            this.lblSearch.Location = new System.Drawing.Point(246, 2);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(34, 34);
            this.lblSearch.TabIndex = 9;
            this.lblSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearchQuery
            // 
            this.txtSearchQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearchQuery.Font = new System.Drawing.Font("Tahoma", 12F);
            this.txtSearchQuery.ForeColor = System.Drawing.Color.Silver;
            this.txtSearchQuery.Location = new System.Drawing.Point(4, 7);
            this.txtSearchQuery.Name = "txtSearchQuery";
            this.txtSearchQuery.Size = new System.Drawing.Size(239, 27);
            this.txtSearchQuery.TabIndex = 1;
            this.txtSearchQuery.Text = "Search Backup";
            this.txtSearchQuery.Enter += new System.EventHandler(this.txtSearchQuery_Enter);
            this.txtSearchQuery.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchQuery_KeyPress);
            this.txtSearchQuery.Leave += new System.EventHandler(this.txtSearchQuery_Leave);
            // 
            // customPanel3
            // 
            this.customPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.customPanel3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.customPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.customPanel3.GradientMode = CSharpCustomPanelControl.LinearGradientMode.Vertical;
            this.customPanel3.Location = new System.Drawing.Point(0, 0);
            this.customPanel3.Name = "customPanel3";
            this.customPanel3.Size = new System.Drawing.Size(738, 57);
            this.customPanel3.TabIndex = 12;
            // 
            // customPanel4
            // 
            this.customPanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.customPanel4.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.customPanel4.Controls.Add(this.btnOpen);
            this.customPanel4.Controls.Add(this.btnRestore);
            this.customPanel4.Controls.Add(this.lblStatus);
            this.customPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.customPanel4.GradientMode = CSharpCustomPanelControl.LinearGradientMode.Vertical;
            this.customPanel4.Location = new System.Drawing.Point(0, 0);
            this.customPanel4.Name = "customPanel4";
            this.customPanel4.Size = new System.Drawing.Size(738, 49);
            this.customPanel4.TabIndex = 9;
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.Enabled = false;
            this.btnOpen.Location = new System.Drawing.Point(514, 8);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(103, 23);
            this.btnOpen.TabIndex = 7;
            this.btnOpen.Text = "Open selected";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Visible = false;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.Enabled = false;
            this.btnRestore.Location = new System.Drawing.Point(623, 8);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(103, 23);
            this.btnRestore.TabIndex = 6;
            this.btnRestore.Text = "Restore selected";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Visible = false;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblStatus.Location = new System.Drawing.Point(12, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(56, 17);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Found :";
            this.lblStatus.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.ClientSize = new System.Drawing.Size(738, 439);
            this.Controls.Add(this.panelResultBox);
            this.Controls.Add(this.panelSearch);
            this.Controls.Add(this.customPanel3);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(744, 464);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dalvonia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panelSearchBox.ResumeLayout(false);
            this.lblLogo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgResult)).EndInit();
            this.panelSearch.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelResultBox.ResumeLayout(false);
            this.panelSearchControls.ResumeLayout(false);
            this.panelSearchControls.PerformLayout();
            this.customPanel4.ResumeLayout(false);
            this.customPanel4.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion
        #region //Components


        private System.Windows.Forms.Panel panelResult;
        private CSharpCustomPanelControl.CustomPanel customPanel3;
        private System.Windows.Forms.Panel panelSearchBox;
        private System.Windows.Forms.DataGridView dtgResult;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        private CSharpCustomPanelControl.CustomPanel customPanel4;
        private System.Windows.Forms.Panel panelResultBox;
        private System.Windows.Forms.ContextMenuStrip RCMenu;
        private System.Windows.Forms.ToolStripMenuItem rcmRestore;
        private System.Windows.Forms.ToolStripMenuItem rcmOpen;
        private System.Windows.Forms.Label lblLoading;


        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.TextBox txtSearchQuery;

        private System.Windows.Forms.DataGridViewImageColumn Versions;
        private System.Windows.Forms.DataGridViewImageColumn ICON;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MD;
        private System.Windows.Forms.DataGridViewTextBoxColumn Size;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn Uuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Dummy;
        private CSharpCustomPanelControl.CustomPanel panelSearchControls;

        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.Label lblLogo1;
        private System.Windows.Forms.Panel lblLogo;
        #endregion  //Components

    }
}
