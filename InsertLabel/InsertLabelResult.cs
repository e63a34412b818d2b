/*
 * Holds the outcome of an insertion run: the path of the finished file, which stays null until a
 * caller sets it.
 */
namespace InsertLabel
{
    class InsertLabelResult
    {
        /// <summary>
        /// 最終保存ファイルファイル名
        /// </summary>
        private string completedFilename;

        /// <summary>
        /// 最終保存ファイルファイル名
        /// </summary>
        public string CompletedFilename
        {
            get { return completedFilename; }
            set { completedFilename = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InsertLabelResult()
        {
        }
    }
}
