namespace InsertLabel
{
    partial class FormInsertLabel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLoadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLoadFileAppend = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLoadBinder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLoadBinderAppend = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZoomWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZoomPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZoomSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.dwViewer = new AxDWCTRLLib.AxDwCtrl();
            this.panelSetting = new System.Windows.Forms.TableLayoutPanel();
            this.lblPosition = new System.Windows.Forms.Label();
            this.cmbPosition = new System.Windows.Forms.ComboBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.cmbSize = new System.Windows.Forms.ComboBox();
            this.lblLabelColor = new System.Windows.Forms.Label();
            this.cmbLabelColor = new InsertLabel.ImageListComboBox();
            this.lblLineColor = new System.Windows.Forms.Label();
            this.cmbLineColor = new InsertLabel.ImageListComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.cmbFontSize = new System.Windows.Forms.ComboBox();
            this.btnInsert = new System.Windows.Forms.Button();
            this.dgvLabel = new System.Windows.Forms.DataGridView();
            this.colPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bwInsertLabel = new System.ComponentModel.BackgroundWorker();
            this.bwLoadBinderIndex = new System.ComponentModel.BackgroundWorker();
            this.bwLoadFile = new System.ComponentModel.BackgroundWorker();
            this.bwSaveFile = new System.ComponentModel.BackgroundWorker();
            this.menuMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.panelSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuFile, this.menuEdit, this.menuView });
            this.menuMain.Name = "menuMain";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuLoadFile, this.menuLoadFileAppend, this.menuLoadBinder, this.menuLoadBinderAppend, this.menuSaveFile, this.menuExit });
            this.menuFile.Text = "ファイル(&F)";
            this.menuLoadFile.Text = "データファイルの取り込み(置き換え)...";
            this.menuLoadFile.Click += new System.EventHandler(this.menuLoadFile_Click);
            this.menuLoadFileAppend.Text = "データファイルの取り込み(追加)...";
            this.menuLoadFileAppend.Click += new System.EventHandler(this.menuLoadFile_Click);
            this.menuLoadBinder.Text = "バインダー索引の取り込み(置き換え)";
            this.menuLoadBinder.Click += new System.EventHandler(this.menuLoadBinder_Click);
            this.menuLoadBinderAppend.Text = "バインダー索引の取り込み(追加)";
            this.menuLoadBinderAppend.Click += new System.EventHandler(this.menuLoadBinder_Click);
            this.menuSaveFile.Text = "表の保存...";
            this.menuSaveFile.Click += new System.EventHandler(this.menuSaveFile_Click);
            this.menuExit.Text = "終了(&X)";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuCopy, this.menuPaste, this.menuSearch, this.menuReplace });
            this.menuEdit.Text = "編集(&E)";
            this.menuCopy.Image = global::InsertLabel.Properties.Resources.Copy;
            this.menuCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.menuCopy.Text = "コピー(&C)";
            this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
            this.menuPaste.Image = global::InsertLabel.Properties.Resources.Paste;
            this.menuPaste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            this.menuPaste.Text = "貼り付け(&P)";
            this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
            this.menuSearch.Image = global::InsertLabel.Properties.Resources.Find;
            this.menuSearch.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
            this.menuSearch.Text = "検索(&F)...";
            this.menuSearch.Click += new System.EventHandler(this.menuSearch_Click);
            this.menuReplace.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H;
            this.menuReplace.Text = "置換(&R)...";
            this.menuReplace.Click += new System.EventHandler(this.menuSearch_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuZoomWidth, this.menuZoomPage, this.menuZoomSeparator });
            this.menuView.Text = "表示(&V)";
            this.menuZoomWidth.Text = "幅に合わせる";
            this.menuZoomWidth.Click += new System.EventHandler(this.menuZoom_Click);
            this.menuZoomPage.Text = "ページに合わせる";
            this.menuZoomPage.Click += new System.EventHandler(this.menuZoom_Click);
            this.menuPosition.Text = "表示位置";
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Name = "splitMain";
            this.splitMain.Panel1.Controls.Add(this.dwViewer);
            this.splitMain.Panel2.Controls.Add(this.dgvLabel);
            this.splitMain.Panel2.Controls.Add(this.panelSetting);
            this.splitMain.Size = new System.Drawing.Size(984, 637);
            this.splitMain.SplitterDistance = 420;
            // 
            // dwViewer
            // 
            this.dwViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dwViewer.Name = "dwViewer";
            // 
            // panelSetting
            // 
            this.panelSetting.AutoSize = true;
            this.panelSetting.ColumnCount = 4;
            this.panelSetting.Controls.Add(this.lblPosition, 0, 0);
            this.panelSetting.Controls.Add(this.cmbPosition, 1, 0);
            this.panelSetting.Controls.Add(this.lblSize, 2, 0);
            this.panelSetting.Controls.Add(this.cmbSize, 3, 0);
            this.panelSetting.Controls.Add(this.lblLabelColor, 0, 1);
            this.panelSetting.Controls.Add(this.cmbLabelColor, 1, 1);
            this.panelSetting.Controls.Add(this.lblLineColor, 2, 1);
            this.panelSetting.Controls.Add(this.cmbLineColor, 3, 1);
            this.panelSetting.Controls.Add(this.lblFontSize, 0, 2);
            this.panelSetting.Controls.Add(this.cmbFontSize, 1, 2);
            this.panelSetting.Controls.Add(this.btnInsert, 3, 2);
            this.panelSetting.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSetting.Name = "panelSetting";
            this.panelSetting.RowCount = 3;
            this.lblPosition.Text = "ラベルの場所";
            this.lblPosition.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPosition.AutoSize = true;
            this.lblSize.Text = "ラベルのサイズ";
            this.lblSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSize.AutoSize = true;
            this.lblLabelColor.Text = "ラベルの色";
            this.lblLabelColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLabelColor.AutoSize = true;
            this.lblLineColor.Text = "枠の色";
            this.lblLineColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLineColor.AutoSize = true;
            this.lblFontSize.Text = "フォントサイズ";
            this.lblFontSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFontSize.AutoSize = true;
            this.cmbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPosition.Items.AddRange(new object[] { "右", "上" });
            this.cmbPosition.SelectedIndexChanged += new System.EventHandler(this.LabelSetting_Changed);
            this.cmbSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSize.Items.AddRange(new object[] { "小", "中", "大", "特大" });
            this.cmbSize.SelectedIndexChanged += new System.EventHandler(this.LabelSetting_Changed);
            this.cmbLabelColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLabelColor.SelectedIndexChanged += new System.EventHandler(this.LabelSetting_Changed);
            this.cmbLineColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineColor.SelectedIndexChanged += new System.EventHandler(this.LabelSetting_Changed);
            this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontSize.SelectedIndexChanged += new System.EventHandler(this.LabelSetting_Changed);
            this.btnInsert.AutoSize = true;
            this.btnInsert.Text = "ラベル挿入";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // dgvLabel
            // 
            this.dgvLabel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colPage, this.colText });
            this.dgvLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLabel.Name = "dgvLabel";
            this.dgvLabel.RowHeadersWidth = 30;
            this.dgvLabel.CurrentCellChanged += new System.EventHandler(this.dgvLabel_CurrentCellChanged);
            this.colPage.HeaderText = "ページ";
            this.colPage.Name = "colPage";
            this.colPage.ValueType = typeof(int);
            this.colPage.Width = 60;
            this.colText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colText.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colText.HeaderText = "テキスト";
            this.colText.MaxInputLength = CommonValue.MaxInputLength;
            this.colText.Name = "colText";
            // 
            // BackgroundWorkers
            // 
            foreach (System.ComponentModel.BackgroundWorker bw in new[] { this.bwInsertLabel, this.bwLoadBinderIndex, this.bwLoadFile, this.bwSaveFile })
            {
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Worker_ProgressChanged);
                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            }
            this.bwInsertLabel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwInsertLabel_DoWork);
            this.bwLoadBinderIndex.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLoadBinderIndex_DoWork);
            this.bwLoadFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLoadFile_DoWork);
            this.bwSaveFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwSaveFile_DoWork);
            // 
            // FormInsertLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "FormInsertLabel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormInsertLabel_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormInsertLabel_FormClosed);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            this.panelSetting.ResumeLayout(false);
            this.panelSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuLoadFile;
        private System.Windows.Forms.ToolStripMenuItem menuLoadFileAppend;
        private System.Windows.Forms.ToolStripMenuItem menuLoadBinder;
        private System.Windows.Forms.ToolStripMenuItem menuLoadBinderAppend;
        private System.Windows.Forms.ToolStripMenuItem menuSaveFile;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuCopy;
        private System.Windows.Forms.ToolStripMenuItem menuPaste;
        private System.Windows.Forms.ToolStripMenuItem menuSearch;
        private System.Windows.Forms.ToolStripMenuItem menuReplace;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuZoomWidth;
        private System.Windows.Forms.ToolStripMenuItem menuZoomPage;
        private System.Windows.Forms.ToolStripSeparator menuZoomSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuPosition;
        private System.Windows.Forms.SplitContainer splitMain;
        private AxDWCTRLLib.AxDwCtrl dwViewer;
        private System.Windows.Forms.TableLayoutPanel panelSetting;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.ComboBox cmbPosition;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.ComboBox cmbSize;
        private System.Windows.Forms.Label lblLabelColor;
        private InsertLabel.ImageListComboBox cmbLabelColor;
        private System.Windows.Forms.Label lblLineColor;
        private InsertLabel.ImageListComboBox cmbLineColor;
        private System.Windows.Forms.Label lblFontSize;
        private System.Windows.Forms.ComboBox cmbFontSize;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.DataGridView dgvLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colText;
        private System.ComponentModel.BackgroundWorker bwInsertLabel;
        private System.ComponentModel.BackgroundWorker bwLoadBinderIndex;
        private System.ComponentModel.BackgroundWorker bwLoadFile;
        private System.ComponentModel.BackgroundWorker bwSaveFile;
    }
}
