/*
 * Orders DataGridView cells in reading order on screen, by row index first and then by column
 * index, for any IComparer<DataGridViewCell> sort.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InsertLabel
{
    /// <summary>
    /// セルの行数比較インターフェース
    /// </summary>
    class CellComparer : IComparer<DataGridViewCell>
    {

        #region IComparer<DataGridViewCell> メンバ

        /// <summary>
        /// セルの行数を比較します
        /// </summary>
        /// <param name="x">比較対象１</param>
        /// <param name="y">比較対象２</param>
        /// <returns>比較結果 x＜y:-1 x=y:0 x＞y:1</returns>
        public int Compare(DataGridViewCell x, DataGridViewCell y)
        {
            //いずれかがnullの場合は引数エラー
            if (x == null || y == null)
            {
                throw new ArgumentException("xとyのどちらかがnullです。");
            }

            //Xが上にある場合-1
            if (x.RowIndex < y.RowIndex)
            {
                return -1;
            }
            //Xが下にある場合1
            else if (x.RowIndex > y.RowIndex)
            {
                return 1;
            }
            //行数が同じ場合は、カラムで比較
            else
            {
                //カラム小さい場合は、Xが左にある
                if (x.ColumnIndex < y.ColumnIndex)
                {
                    return -1;
                }
                //カラム大きい場合は、Xが右にある
                else if (x.ColumnIndex > y.ColumnIndex)
                {
                    return 1;
                }
                //完全一致
                else
                {
                    return 0;
                }
            }
        }

        #endregion
    }
    

}
