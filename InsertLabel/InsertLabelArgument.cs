/*
 * Carries the list of insertion data into an insertion run as the argument half of
 * InsertLabelWorkerData; the list stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace InsertLabel
{
    class InsertLabelArgument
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
        /// コンストラクタ
        /// </summary>
        public InsertLabelArgument()
        {
        }
    }
}
