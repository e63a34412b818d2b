/*
 * Implements find, replace-one and replace-all over the text of a DataGridView. All three locate
 * matches through SearchDataGridView, which scans row by row from the cell after a given position
 * and wraps from the last row to the first. It skips hidden, empty and read-only cells, and
 * matches ordinally, so case counts. The grid's CurrentCell is the shared cursor: Search and
 * Replace start from it and move it to the match through ChangeSelectedCell, while ReplaceAll
 * starts at the first cell. Cell text comes from ClipboardUtilities.GetStringCellValue, and a miss
 * surfaces as a CommonException with MsgDataNotFound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InsertLabel
{
    class SearchUtilities
    {
        /// <summary>
        /// 検索を実行します
        /// 次を検索
        /// </summary>
        /// <param name="targetView">DataGridView</param>
        /// <param name="searchKey">検索キー</param>
        public static void Search(DataGridView targetView, string searchKey)
        {
            //検索対象キーが空白orDataGridView内のセルが０の場合は、検索対象文字列なしでエラー
            if (string.IsNullOrEmpty(searchKey) ||  targetView.RowCount == 0)
            {
                throw new CommonException(CommonMessage.MsgDataNotFound, null);
            }

            bool ret;
            //DataGridView内にデータがある場合は次コマの検索を実施
            if (targetView.RowCount > 0)
            {
                //現在選択されているコマのセル位置を取得
                int iColumn = targetView.CurrentCell.ColumnIndex;
                int iRow = targetView.CurrentCell.RowIndex;

                //次を検索を実施
                ret = SearchDataGridView(targetView, searchKey, out iColumn, out iRow, iColumn, iRow, false);
                //検索対象が見つからない場合は検索対象文字列なしでエラー
                if (!ret)
                {
                    throw new CommonException(CommonMessage.MsgDataNotFound, null);
                }
                else
                {
                    //見つかった場合は対象に選択を変更
                    ChangeSelectedCell(targetView, iColumn, iRow);
                }
            }
        }

        /// <summary>
        /// 置換を実行
        /// 
        /// 必ず検索を先に押して検索結果が選択状態になっている必要がある
        /// その状態で置換ボタンが押下された場合は１つ置換する
        /// </summary>
        /// <param name="targetView">DataGridView</param>
        /// <param name="searchKey">検索キー</param>
        /// <param name="replaceKey">置換キー</param>
        public static void Replace(DataGridView targetView, string searchKey, string replaceKey)
        {
            //検索対象キーが空白orDataGridView内のセルが０の場合は、検索対象文字列なしでエラー
            if (string.IsNullOrEmpty(searchKey) || targetView.RowCount == 0)
            {
                throw new CommonException(CommonMessage.MsgDataNotFound, null);
            }

            bool ret;
            //DataGridView内にデータがある場合は次コマの検索を実施
            if (targetView.RowCount > 0)
            {
                //現在選択されているコマのセル位置を取得
                int iColumn = targetView.CurrentCell.ColumnIndex;
                int iRow = targetView.CurrentCell.RowIndex;

                //選択中のセルに対象の文字列があるかどうか
                string currentString = ClipboardUtilities.GetStringCellValue(targetView.CurrentCell);

                //もし検索中のものがあれば置換して終了
                if (currentString.IndexOf(searchKey, StringComparison.Ordinal) >= 0)
                {
                    //置換をおこなう                
                    ReplaceCellValue(targetView, searchKey, replaceKey, iColumn, iRow,
                                     currentString);
                    //文字列切り替えのためにサイズ調整
                    targetView.AutoResizeRow(iRow, DataGridViewAutoSizeRowMode.AllCells);
                    targetView.AutoResizeColumn(iColumn, DataGridViewAutoSizeColumnMode.AllCells);
                }
                else
                {
                    //検索を実施
                    ret = SearchDataGridView(targetView, searchKey, out iColumn, out iRow, iColumn, iRow, false);
                    //検索対象が見つからない場合は検索対象文字列なしでエラー
                    if (!ret)
                    {
                        throw new CommonException(CommonMessage.MsgDataNotFound, null);
                    }

                    //置換を実施
                    currentString = ClipboardUtilities.GetStringCellValue(targetView[iColumn, iRow]);
                    ReplaceCellValue(targetView, searchKey, replaceKey, iColumn, iRow,
                                     currentString);
                    //文字列切り替えのためにサイズ調整
                    targetView.AutoResizeRow(iRow, DataGridViewAutoSizeRowMode.AllCells);
                    targetView.AutoResizeColumn(iColumn, DataGridViewAutoSizeColumnMode.AllCells);
                    //見つかった場合は対象に選択を変更
                    ChangeSelectedCell(targetView, iColumn, iRow);
                }

                //置換を実施した状態なので、次を検索して表示しておく処理を実施
                ret = SearchDataGridView(targetView, searchKey, out iColumn, out iRow, iColumn, iRow, false);
                //検索対象が見つからない場合は検索対象文字列なしでエラー
                if (!ret)
                {
                    throw new CommonException(CommonMessage.MsgDataNotFound, null);
                }
                else
                {
                    //見つかった場合は対象に選択を変更
                    ChangeSelectedCell(targetView, iColumn, iRow);
                }

            }
        }

        /// <summary>
        /// 置換を繰り返しを実行
        /// 見つからなかったら終了する
        /// </summary>
        /// <param name="targetView">DataGridView</param>
        /// <param name="searchKey">検索キー</param>
        /// <param name="replaceKey">置換キー</param>
        /// <returns>置換した数</returns>
        public static int ReplaceAll(DataGridView targetView, string searchKey, string replaceKey)
        {
            int retValue = 0;

            //検索対象キーが空白orDataGridView内のセルが０の場合は、検索対象文字列なしでエラー
            if (string.IsNullOrEmpty(searchKey) || targetView.RowCount == 0)
            {
                throw new CommonException(CommonMessage.MsgDataNotFound, null);
            }

            //DataGridView内にデータがある場合は次コマの検索を実施
            if (targetView.RowCount > 0)
            {
                //置換数と検索開始位置を初期化
                int iReplaceCnt = 0;
                // Starting at column 0, row 0 makes the first scan begin just after the first
                // cell, which is reached last, after the wrap.
                int iColumn = 0;
                int iRow = 0;

                //ループが見つからなくなるか、同じ検索対象が見つかるまで
                List<ColumnRowPair> foundPair = new List<ColumnRowPair>();
                // A match already in foundPair ends the loop, which stops endless repeats when the
                // new text still contains the key. Replacing a with aa, for example, leaves every
                // changed cell matching. Each cell is therefore replaced at most once per call,
                // and List.Contains relies on ColumnRowPair.Equals comparing both indexes.
                while (true)
                {
                    //次を検索を実施
                    bool ret = SearchDataGridView(targetView, searchKey, out iColumn, out iRow,
                                                  iColumn, iRow, false);

                    //見つからない場合は終了
                    if (ret == false)
                    {
                        break;
                    }

                    //Cell座標を作る
                    ColumnRowPair newFoundPair = new ColumnRowPair(iColumn, iRow);

                    //見つかった場合は同じかどうか
                    if (foundPair.Contains(newFoundPair))
                    {
                        //もし同じキーが見つかったら終了
                        break;
                    }
                    else
                    {
                        //同じじゃない場合は見つかった場所として保存
                        foundPair.Add(newFoundPair);
                    }

                    //変更できる場合は置換
                    if (targetView[iColumn, iRow].ReadOnly == false)
                    {
                        string currentString = ClipboardUtilities.GetStringCellValue(targetView[iColumn, iRow]);

                        ReplaceCellValue(targetView, searchKey, replaceKey,
                                        iColumn, iRow, currentString);

                        //置換できた回数を増やす
                        iReplaceCnt++;
                    }
                }

                //置換した検索数が０だったら検索対象なし
                if (iReplaceCnt == 0)
                {
                    //検索対象が見つからない場合は検索対象文字列なしでエラー
                    throw new CommonException(CommonMessage.MsgDataNotFound, null);
                }
                else
                {
                    //サイズ調整してから見えているものを返す
                    targetView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                    // All rows are auto-sized, but only the column at index 1 is resized here.
                    targetView.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);

                }
                // Read-only matches are never returned by the search, so this count equals the
                // number of cells changed.
                retValue = iReplaceCnt;
            }

            return retValue;
        }

        /// <summary>
        /// データグリッドビューの中を検索する
        /// </summary>
        /// <param name="targetView">検索・置換を実行するDataGridView</param>
        /// <param name="searchKey">検索キー</param>
        /// <param name="foundcol">検索して結果になったCellのインデックス</param>
        /// <param name="foundrow">検索して結果になったCellのインデックス</param>
        /// <param name="startcol">検索開始のCellのインデックス</param>
        /// <param name="startrow">検索開始のCellのインデックス</param>
        /// <param name="includeReadOnly">ReadOnly なセルを含むか</param>
        /// <returns>検索できたかどうか true: 見つかった false: 見つからなかった</returns>
        private static bool SearchDataGridView(DataGridView targetView, string searchKey,
                            out int foundcol, out int foundrow,
                            int startcol, int startrow, bool includeReadOnly)
        {
            int cnt = 0;
            bool foundflag = false;

            //初期化
            foundcol = -1;
            foundrow = -1;

            //検索開始位置を算出
            int sc_tmp = 0;
            int sr_tmp = 0;
            // The scan starts one cell after the start position. That is the next column on the
            // same row, or column 0 of the next row when the start is in the last column, or row 0
            // when it is also the last row. In a 3-column, 5-row grid, a start of (2, 4) begins at
            // (0, 0).
            if (startcol < (targetView.ColumnCount - 1))
            {
                sc_tmp = startcol + 1;
                sr_tmp = startrow;
            }
            else
            {
                sc_tmp = 0;
                if (startrow < (targetView.RowCount - 1))
                {
                    sr_tmp = startrow + 1;
                }
                else
                {
                    sr_tmp = 0;
                }
            }

            //検索開始はヨコ方向の最初から始める
            int si = sr_tmp;

            bool firstFlag = true;
            //１周するまで、又は、見つからないまで
            while (!foundflag && (cnt <= targetView.RowCount))
            {
                //はじめは検索開始の場所から始める
                int c_tmp = 0;
                if (firstFlag)
                {
                    c_tmp = sc_tmp;
                    firstFlag = false;
                }
                else
                {
                    c_tmp = 0;
                }
                for (; c_tmp < targetView.ColumnCount; c_tmp++)
                {
                    if (targetView[c_tmp, si].Visible == false)
                    {
                        continue;
                    }

                    string target = ClipboardUtilities.GetStringCellValue(targetView[c_tmp, si]);
                    if (string.IsNullOrEmpty(target))
                    {
                        continue;
                    }

                    //見つかったら
                    if (target.IndexOf(searchKey,
                        StringComparison.Ordinal) >= 0)
                    {
                        // Every caller here passes includeReadOnly as false, so a read-only match
                        // is skipped and the scan moves on along the row.
                        if (!includeReadOnly && targetView[c_tmp, si].ReadOnly)
                        {
                            //見つかったセルがReadOnly かつ ReadOnly含まない場合は次のセルへ
                            continue;
                        }
                        else
                        {
                            //見つかった
                            foundflag = true;
                            foundcol = c_tmp;
                            foundrow = si;
                            break; //for
                        }


                    }
                }

                if (!foundflag)
                {
                    //最下行の場合最上行に繰り返し検索
                    if (si == (targetView.RowCount - 1))
                    {
                        si = 0;
                    }
                    else
                    {
                        si++;
                    }
                    cnt++;
                }


            }
            // On a miss, both out values stay -1.
            return foundflag;
        }

        /// <summary>
        /// サイズ調整も含めた置換を行います
        /// </summary>
        /// <param name="targetView">置換を実行するDataGridView</param>
        /// <param name="searchKey">検索キー</param>
        /// <param name="replaceKey">置換キー</param>
        /// <param name="targetcol">置換を実施する　対象のCellのインデックス</param>
        /// <param name="targetrow">置換を実施する　対象のCellのインデックス</param>
        /// <param name="oldValue">置換対象のCellの元値</param>
        private static void ReplaceCellValue(DataGridView targetView, string searchKey, string replaceKey,
                            int targetcol, int targetrow, string oldValue)
        {
            //置換確認
            if (targetView[targetcol, targetrow].ReadOnly)
            {
                // A read-only cell is refused with MsgReadOnlyErr, leaving its value untouched.
                throw new CommonException(CommonMessage.MsgReadOnlyErr, null);
            }

            //置換する
            string newvalue = oldValue.Replace(searchKey, replaceKey);
            newvalue = CommonUtilities.GetTrimmedString(newvalue);
            targetView[targetcol, targetrow].Value = newvalue;
        }

        /// <summary>
        /// 選択セルを変更する
        /// </summary>
        /// <param name="targetView">対象のDataGridView</param>
        /// <param name="colIndex">変更先のセルのインデックス</param>
        /// <param name="rowIndex">変更先のセルのインデックス</param>
        private static void ChangeSelectedCell(DataGridView targetView, int colIndex, int rowIndex)
        {
            //選択先のセルをを解除する
            targetView.ClearSelection();

            //選択するCellを変更する
            targetView.CurrentCell = targetView[colIndex, rowIndex];
            // Selection was cleared first, so the found cell ends up as both the current cell and
            // the only selected one.
            targetView.CurrentCell.Selected = true;
        }
    }
    /// <summary>
    /// Holds a column and row index pair. ReplaceAll keeps these in a list to recognise cells it
    /// has already handled.
    /// </summary>
    class ColumnRowPair
    {
        private int column;
        private int row;

        public ColumnRowPair()
        {
        }

        public ColumnRowPair(int col, int row)
        {
            column = col;
            this.row = row;
        }

        public int ColumnValue
        {
            get
            {
                return column;
            }
            set
            {
                column = value;
            }
        }

        public int RowValue
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }

        /// <summary>
        /// Two pairs are equal when both indexes match. Anything that is not a ColumnRowPair,
        /// including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ColumnRowPair pair = obj as ColumnRowPair;
            if (pair == null)
            {
                return false;
            }

            if ((ColumnValue == pair.ColumnValue) && (RowValue == pair.RowValue))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
