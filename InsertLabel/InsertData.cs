/*
 * Pairs a line number with the text to insert there. The same type also serves as a comparer that
 * orders such pairs by line number, so an instance can be passed to List.Sort.
 */
using System;
using System.Collections.Generic;

namespace InsertLabel
{
    internal class InsertData : IComparer<InsertData>
    {
        private int line;
        private string message;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InsertData()
        {
        }

        public InsertData(int line, string message)
            : this()
        {
            this.line = line;
            this.message = message;
        }

        /// <summary>
        /// サムネイルが対象とする行
        /// </summary>
        public int Line
        {
            get { return line; }
            set { line = value; }
        }

        /// <summary>
        /// 挿入するメッセージ
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        #region IComparer<InsertData> メンバ

        public int Compare(InsertData x, InsertData y)
        {
            if (x == null || y == null)
            {
                throw new ArgumentException("引数のどちらかがnullです。");
            }
            return x.Line.CompareTo(y.Line);
        }
        #endregion
    }
}
