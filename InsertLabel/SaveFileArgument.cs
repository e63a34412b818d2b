using System.Collections.Generic;

namespace InsertLabel
{
    /// <summary>
    /// Input for the save-file job, holding the entries to write and the file to write them to.
    /// Both stay null until they are set, and the constructor does not fill them.
    /// </summary>
    class SaveFileArgument
    {
        /// <summary>
        /// 挿入データのリスト
        /// </summary>
        private List<InsertData> dataList;

        /// <summary>
        /// 挿入データのリスト
        /// </summary>
        public List<InsertData> DataList
        {
            get { return dataList; }
            set { dataList = value; }
        }

        /// <summary>
        /// 保存するファイル名
        /// </summary>
        private string filename;

        /// <summary>
        /// 保存するファイル名
        /// </summary>
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaveFileArgument()
        {
        }
    }
}
