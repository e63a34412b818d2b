namespace InsertLabel
{
    /// <summary>
    /// Input for the load-file job: the source file, a line limit and whether the existing table is
    /// cleared first. The constructor leaves Filename null, MaxLine 0 and ClearTable false.
    /// </summary>
    class LoadFileArgument
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadFileArgument()
        {
        }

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
        /// 最大行数
        /// </summary>
        private int maxLine;

        /// <summary>
        /// 最大行数
        /// </summary>
        public int MaxLine
        {
            get { return maxLine; }
            set { maxLine = value; }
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
    }
}
