namespace WelneVik
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dgDeleted = new System.Windows.Forms.DataGridView();
            this.Check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ICON = new System.Windows.Forms.DataGridViewImageColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UUID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VerNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BackupRun = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lnkRefresh = new System.Windows.Forms.LinkLabel();
            this.lblNoItems = new System.Windows.Forms.Label();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCloseDialog = new System.Windows.Forms.Button();
            this.pnlLoader = new System.Windows.Forms.Panel();
            this.pnlVerifyInner = new System.Windows.Forms.Panel();
            this.imgLoader = new System.Windows.Forms.PictureBox();
            this.lblVerify = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgDeleted)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlLoader.SuspendLayout();
            this.pnlVerifyInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).BeginInit();
            this.SuspendLayout();
            // 
            // dgDeleted
            // 
            this.dgDeleted.AllowUserToAddRows = false;
            this.dgDeleted.AllowUserToDeleteRows = false;
            this.dgDeleted.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.dgDeleted.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgDeleted.BackgroundColor = System.Drawing.Color.White;
            this.dgDeleted.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgDeleted.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgDeleted.ColumnHeadersHeight = 25;
            this.dgDeleted.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgDeleted.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Check,
            this.ICON,
            this.FileName,
            this.MD,
            this.FSize,
            this.Source,
            this.UUID,
            this.VerNum,
            this.BackupRun});
            this.dgDeleted.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgDeleted.GridColor = System.Drawing.Color.White;
            this.dgDeleted.Location = new System.Drawing.Point(24, 16);
            this.dgDeleted.Name = "dgDeleted";
            this.dgDeleted.RowHeadersVisible = false;
            this.dgDeleted.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgDeleted.Size = new System.Drawing.Size(750, 488);
            this.dgDeleted.TabIndex = 15;
            this.dgDeleted.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeleted_CellContentClick);
            this.dgDeleted.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeleted_CellContentDoubleClick);
            this.dgDeleted.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDeleted_CellValueChanged);
            this.dgDeleted.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgDeleted_ColumnHeaderMouseClick);
            this.dgDeleted.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgDeleted_DataBindingComplete);
            this.dgDeleted.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgDeleted_DataError);
            this.dgDeleted.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgDeleted_KeyDown);
            this.dgDeleted.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgDeleted_KeyUp);
            // 
            // Check
            // 
            this.Check.HeaderText = "";
            this.Check.MinimumWidth = 30;
            this.Check.Name = "Check";
            this.Check.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Check.Width = 30;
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
            this.FileName.HeaderText = "File Name";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 150;
            // 
            // MD
            // 
            this.MD.DataPropertyName = "Date";
            this.MD.HeaderText = "Date Modified";
            this.MD.Name = "MD";
            this.MD.ReadOnly = true;
            this.MD.Width = 150;
            // 
            // FSize
            // 
            this.FSize.DataPropertyName = "FSize";
            this.FSize.HeaderText = "File Size";
            this.FSize.Name = "FSize";
            this.FSize.ReadOnly = true;
            // 
            // Source
            // 
            this.Source.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Source.DataPropertyName = "Source";
            this.Source.HeaderText = "Path";
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            // 
            // UUID
            // 
            this.UUID.DataPropertyName = "Uuid";
            this.UUID.HeaderText = "uuid";
            this.UUID.Name = "UUID";
            this.UUID.ReadOnly = true;
            this.UUID.Visible = false;
            this.UUID.Width = 5;
            // 
            // VerNum
            // 
            this.VerNum.DataPropertyName = "VersionNum";
            this.VerNum.HeaderText = "VerNum";
            this.VerNum.Name = "VerNum";
            this.VerNum.ReadOnly = true;
            this.VerNum.Visible = false;
            this.VerNum.Width = 5;
            //
            // BackupRun
            //
            this.BackupRun.DataPropertyName = "BackupRun";
            this.BackupRun.HeaderText = "BackupRun";
            this.BackupRun.Name = "BackupRun";
            this.BackupRun.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lnkRefresh);
            this.pnlMain.Controls.Add(this.lblNoItems);
            this.pnlMain.Controls.Add(this.btnRestore);
            this.pnlMain.Controls.Add(this.btnRemove);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Controls.Add(this.dgDeleted);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(800, 600);
            this.pnlMain.TabIndex = 16;
            // 
            // lnkRefresh
            // 
            this.lnkRefresh.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.lnkRefresh.AutoSize = true;
            this.lnkRefresh.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkRefresh.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkRefresh.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkRefresh.Location = new System.Drawing.Point(24, 512);
            this.lnkRefresh.Name = "lnkRefresh";
            this.lnkRefresh.Size = new System.Drawing.Size(58, 16);
            this.lnkRefresh.TabIndex = 85;
            this.lnkRefresh.TabStop = true;
            this.lnkRefresh.Text = "Refresh";
            this.lnkRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRefresh_LinkClicked);
            // 
            // lblNoItems
            // 
            this.lblNoItems.AutoSize = true;
            this.lblNoItems.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNoItems.Location = new System.Drawing.Point(264, 80);
            this.lblNoItems.Name = "lblNoItems";
            this.lblNoItems.Size = new System.Drawing.Size(248, 19);
            this.lblNoItems.TabIndex = 83;
            this.lblNoItems.Text = "There are no items to show in this view";
            // 
            // btnRestore
            // 
            this.btnRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(160)))), ((int) (((byte)(206)))));
            this.btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte) (121)))), ((int)(((byte)(192)))), ((int)(((byte)(225)))));
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte) (60)))), ((int)(((byte)(160)))), ((int)(((byte)(206)))));
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnRestore.ForeColor = System.Drawing.Color.White;
            this.btnRestore.Location = new System.Drawing.Point(264, 512);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(250, 30);
            this.btnRestore.TabIndex = 82;
            this.btnRestore.Text = "Restore Files";
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(160)))), ((int) (((byte)(206)))));
            this.btnRemove.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRemove.FlatAppearance.BorderSize = 0;
            this.btnRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte) (121)))), ((int)(((byte)(192)))), ((int)(((byte)(225)))));
            this.btnRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte) (60)))), ((int)(((byte)(160)))), ((int)(((byte)(206)))));
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Location = new System.Drawing.Point(525, 512);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(250, 30);
            this.btnRemove.TabIndex = 80;
            this.btnRemove.Text = "Delete Permanently";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))),
            ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnCloseDialog);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 550);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(800, 50);
            this.pnlFooter.TabIndex = 79;
            // 
            // btnCloseDialog
            // 
            this.btnCloseDialog.BackColor = System.Drawing.Color.Transparent;
            this.btnCloseDialog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCloseDialog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCloseDialog.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnCloseDialog.FlatAppearance.BorderSize = 0;
            this.btnCloseDialog.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCloseDialog.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnCloseDialog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseDialog.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCloseDialog.ForeColor = System.Drawing.Color.White;
            this.btnCloseDialog.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseDialog.Image")));
            this.btnCloseDialog.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCloseDialog.Location = new System.Drawing.Point(620, 0);
            this.btnCloseDialog.Name = "btnCloseDialog";
            this.btnCloseDialog.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.btnCloseDialog.Size = new System.Drawing.Size(180, 50);
            this.btnCloseDialog.TabIndex = 5;
            this.btnCloseDialog.Text = "Close";
            this.btnCloseDialog.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCloseDialog.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnCloseDialog.UseVisualStyleBackColor = false;
            this.btnCloseDialog.Click += new System.EventHandler(this.btnCloseDialog_Click);
            // 
            // pnlLoader
            // 
            this.pnlLoader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlLoader.Controls.Add(this.pnlVerifyInner);
            this.pnlLoader.Location = new System.Drawing.Point(824, 160);
            this.pnlLoader.Name = "pnlLoader";
            this.pnlLoader.Size = new System.Drawing.Size(200, 130);
            this.pnlLoader.TabIndex = 17;
            // 
            // pnlVerifyInner
            // 
            this.pnlVerifyInner.BackColor = System.Drawing.Color.White;
            this.pnlVerifyInner.Controls.Add(this.imgLoader);
            this.pnlVerifyInner.Controls.Add(this.lblVerify);
            this.pnlVerifyInner.Location = new System.Drawing.Point(4, 4);
            this.pnlVerifyInner.Name = "pnlVerifyInner";
            this.pnlVerifyInner.Size = new System.Drawing.Size(192, 122);
            this.pnlVerifyInner.TabIndex = 0;
            // 
            // imgLoader
            // 
            this.imgLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgLoader.Image = ((System.Drawing.Image)(resources.GetObject("imgLoader.Image")));
            this.imgLoader.Location = new System.Drawing.Point(64, 24);
            this.imgLoader.Name = "imgLoader";
            this.imgLoader.Size = new System.Drawing.Size(54, 54);
            this.imgLoader.TabIndex = 1;
            this.imgLoader.TabStop = false;
            // 
            // lblVerify
            // 
            this.lblVerify.BackColor = System.Drawing.Color.White;
            this.lblVerify.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblVerify.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))),
            ((int)(((byte)(51)))));
            this.lblVerify.Location = new System.Drawing.Point(1, 88);
            this.lblVerify.Name = "lblVerify";
            this.lblVerify.Size = new System.Drawing.Size(190, 30);
            this.lblVerify.TabIndex = 0;
            this.lblVerify.Text = "Loading...";
            this.lblVerify.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1243, 642);
            this.Controls.Add(this.pnlLoader);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Deleted Files";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgDeleted)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlLoader.ResumeLayout(false);
            this.pnlVerifyInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).EndInit();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.DataGridView dgDeleted;

        private System.Windows.Forms.Panel pnlMain;

        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCloseDialog;

        private System.Windows.Forms.Button btnRemove;

        private System.Windows.Forms.Panel pnlLoader;

        private System.Windows.Forms.Panel pnlVerifyInner;
        private System.Windows.Forms.PictureBox imgLoader;
        private System.Windows.Forms.Label lblVerify;


        #endregion
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.Label lblNoItems;
        private System.Windows.Forms.LinkLabel lnkRefresh;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Check;
        private System.Windows.Forms.DataGridViewImageColumn ICON;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MD;
        private System.Windows.Forms.DataGridViewTextBoxColumn FSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn UUID;
        private System.Windows.Forms.DataGridViewTextBoxColumn VerNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn BackupRun;
    }
}
