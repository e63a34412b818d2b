using System;
using System.Windows.Forms;

namespace InsertLabel
{
    /// <summary>
    /// 検索・置換ダイアログ：検索、置換、すべて置換をイベントでメイン画面に伝える
    /// </summary>
    public class FormSearch : Form
    {
        private TextBox txtSearch;
        private TextBox txtReplace;
        private Button btnSearch;
        private Button btnReplace;
        private Button btnReplaceAll;
        private Button btnClose;

        /// <summary>
        /// 次を検索
        /// </summary>
        public event EventHandler<SearchEventArgs> SearchNext;

        /// <summary>
        /// 置換・すべて置換
        /// </summary>
        public event EventHandler<ReplaceEventArgs> Replace;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormSearch(MODE mode)
        {
            InitializeComponent();
            bool replace = mode == MODE.REPLACE;
            this.Text = replace ? "置換" : "検索";
            txtReplace.Enabled = btnReplace.Enabled = btnReplaceAll.Enabled = replace;
        }

        private void InitializeComponent()
        {
            this.txtSearch = new TextBox();
            this.txtReplace = new TextBox();
            this.btnSearch = new Button();
            this.btnReplace = new Button();
            this.btnReplaceAll = new Button();
            this.btnClose = new Button();
            System.Windows.Forms.Label lblSearch = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblReplace = new System.Windows.Forms.Label();
            this.SuspendLayout();
            lblSearch.Text = "検索する文字列";
            lblSearch.Location = new System.Drawing.Point(12, 15);
            lblSearch.AutoSize = true;
            lblReplace.Text = "置換後の文字列";
            lblReplace.Location = new System.Drawing.Point(12, 44);
            lblReplace.AutoSize = true;
            this.txtSearch.Location = new System.Drawing.Point(110, 12);
            this.txtSearch.Size = new System.Drawing.Size(200, 19);
            this.txtReplace.Location = new System.Drawing.Point(110, 41);
            this.txtReplace.Size = new System.Drawing.Size(200, 19);
            this.btnSearch.Text = "次を検索";
            this.btnSearch.Location = new System.Drawing.Point(320, 10);
            this.btnSearch.Size = new System.Drawing.Size(90, 23);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.btnReplace.Text = "置換";
            this.btnReplace.Location = new System.Drawing.Point(320, 39);
            this.btnReplace.Size = new System.Drawing.Size(90, 23);
            this.btnReplace.Click += new EventHandler(this.btnReplace_Click);
            this.btnReplaceAll.Text = "すべて置換";
            this.btnReplaceAll.Location = new System.Drawing.Point(320, 68);
            this.btnReplaceAll.Size = new System.Drawing.Size(90, 23);
            this.btnReplaceAll.Click += new EventHandler(this.btnReplace_Click);
            this.btnClose.Text = "閉じる";
            this.btnClose.Location = new System.Drawing.Point(320, 97);
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.AcceptButton = this.btnSearch;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(422, 130);
            this.Controls.AddRange(new Control[] { lblSearch, this.txtSearch, lblReplace, this.txtReplace, this.btnSearch, this.btnReplace, this.btnReplaceAll, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchNext?.Invoke(this, new SearchEventArgs { key = txtSearch.Text });
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            Replace?.Invoke(this, new ReplaceEventArgs { searchKey = txtSearch.Text, replaceKey = txtReplace.Text, isAll = sender == btnReplaceAll });
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
