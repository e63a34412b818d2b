using System;
using System.IO;
using System.Windows.Forms;

namespace InsertLabel
{
    /// <summary>
    /// メイン画面：DWファイルをビューワに表示し、ラベルの表と設定からラベルを挿入する
    /// </summary>
    public partial class FormInsertLabel : Form
    {
        /// <summary>
        /// 表示・挿入対象のDWファイル
        /// </summary>
        private string dwFilePath;

        /// <summary>
        /// 表示・挿入対象のDWファイル
        /// </summary>
        public string DwFilePath
        {
            get { return dwFilePath; }
            set { dwFilePath = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormInsertLabel()
        {
            InitializeComponent();
        }

        private void FormInsertLabel_Load(object sender, EventArgs e)
        {
            this.Text = CommonValue.Instance.AppName + " - " + Path.GetFileName(dwFilePath);
            dwViewer.FilePath = dwFilePath;
        }
    }
}
