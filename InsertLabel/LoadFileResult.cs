/*
 * Returns the insertion data read from a file, with a flag saying whether the table holding
 * argument data should be cleared first; it has the same shape as LoadBinderIndexResult.
 */
using System.Collections.Generic;

namespace InsertLabel
{
    class LoadFileResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadFileResult()
        {
        }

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
        /// 引数情報を保持するテーブルをクリアするか。
        /// </summary>
        private bool clearTable;

        /// <summary>
        /// 引数情報を保持するテーブルをクリアするか。
        /// </summary>
        public bool ClearTable
        {
            get { return clearTable; }
            set { clearTable = value; }
        }
    }
}
