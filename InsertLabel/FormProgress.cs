using System;
using System.Windows.Forms;

namespace InsertLabel
{
    /// <summary>
    /// 処理中ダイアログ：進捗を表示し、キャンセルボタンで処理の種類を付けたイベントを上げる
    /// </summary>
    public class FormProgress : Form
    {
        private ProgressBar progressBar;
        private Button btnCancel;
        private TransactionKind kind;

        /// <summary>
        /// キャンセルボタンが押された
        /// </summary>
        public event EventHandler<CancelEventArgs> CancelRequested;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormProgress(TransactionKind kind)
        {
            this.kind = kind;
            InitializeComponent();
        }

        /// <summary>
        /// 進捗（％）
        /// </summary>
        public int Percent
        {
            get { return progressBar.Value; }
            set { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)); }
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Size = new System.Drawing.Size(300, 23);
            this.btnCancel.Location = new System.Drawing.Point(237, 45);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new System.Drawing.Size(324, 80);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "処理中";
            this.ResumeLayout(false);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            CancelRequested?.Invoke(this, new CancelEventArgs { kind = kind });
        }
    }
}
