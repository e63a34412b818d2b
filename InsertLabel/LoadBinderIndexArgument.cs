namespace InsertLabel
{
    /// <summary>
    /// Input for the binder-index job. Filename stays null and ClearTable false until they are set.
    /// </summary>
    class LoadBinderIndexArgument
    {
        /// <summary>
        /// 読み込むファイル名
        /// </summary>
        private string filename;

        /// <summary>
        /// 読み込むファイル名
        /// </summary>
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// テーブルをクリアするのか
        /// </summary>
        private bool clearTable;

        /// <summary>
        /// テーブルをクリアするのか
        /// </summary>
        public bool ClearTable
        {
            get { return clearTable; }
            set { clearTable = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadBinderIndexArgument()
        {
        }
    }
}
