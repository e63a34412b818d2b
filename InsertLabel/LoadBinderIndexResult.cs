/*
 * Returns the insertion data read from a binder index, together with a flag saying whether the
 * table holding argument data should be cleared first. The list stays null until it is set.
 */
using System.Collections.Generic;

namespace InsertLabel
{
    class LoadBinderIndexResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadBinderIndexResult()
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
