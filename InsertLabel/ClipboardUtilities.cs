/*
 * Turns clipboard text laid out as tab-separated rows into a jagged array of rows and cells,
 * unquoting cells that hold line breaks. It also reduces a grid cell's value to text for searching
 * and replacing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InsertLabel
{
    class ClipboardUtilities
    {
        /// <summary>
        /// クリップボードからテキストを読み込む
        /// </summary>
        /// <returns>クリップボードの情報 string [行][列]</returns>
        public static string[][] GetClipboard()
        {
            char ct = (char)(3);

            IDataObject data = Clipboard.GetDataObject();

            // Returns null when the clipboard holds no Unicode text. Empty text gives one row
            // holding one empty cell.
            if (data.GetDataPresent(DataFormats.UnicodeText))
            {
                string targetStr = (string)data.GetData(DataFormats.UnicodeText);

                if (targetStr != null)
                {
                    //クリップボードの終端部の行数（\r\n）を除去するためのフラグ
                    targetStr = targetStr.Replace("\r\n", Convert.ToString(ct));
                    string temp = targetStr;
                    if ((targetStr.Length > 0) && (targetStr[targetStr.Length - 1] == ct))
                    {
                        temp = targetStr.Remove(targetStr.Length - 1, 1);
                    }

                    string[] rows = temp.Split(ct);
                    string[][] values = new string[rows.Length][];

                    for (int i = 0; i < rows.Length; i++)
                    {
                        rows[i] = rows[i].Replace("\n", "\r\n");

                        string[] cols = rows[i].Split('\t');
                        for (int j = 0; j < cols.Length; j++)
                        {
                            if (cols[j].Contains("\r\n"))
                            {
                                cols[j] = RemoveQuote(cols[j]);
                            }
                        }
                        values[i] = cols;
                    }
                    return values;
                }
            }
            return null;
        }

        /// <summary>
        /// Strips one pair of quotes only when both ends are quotes, then turns every doubled quote
        /// into one. Strings shorter than two characters come back unchanged.
        /// </summary>
        private static string RemoveQuote(string target)
        {
            string retValue = target;
            if (String.IsNullOrEmpty(retValue) || (retValue.Length < 2))
            {
                return retValue;
            }

            if ((retValue[0] == '\"') &&
                (retValue[retValue.Length - 1] == '\"'))
            {
                retValue = retValue.Substring(1, retValue.Length - 2);
            }

            retValue = retValue.Replace("\"\"", "\"");
            return retValue;
        }

        /// <summary>
        /// セルの文字列を取得する
        /// </summary>
        /// <param name="cell">対象セル</param>
        /// <returns>string値</returns>
        public static string GetStringCellValue(DataGridViewCell cell)
        {
            // A null value, or any type other than string, DateTime or int, yields an empty
            // string, so callers never receive null.
            string cellValue;
            if (cell.Value is string)
            {
                cellValue = (string)cell.Value;
            }
            else if (cell.Value is DateTime)
            {
                cellValue = ((DateTime)cell.Value).ToString("yyyy/MM/dd HH:mm:ss");
            }
            else if (cell.Value is int)
            {
                cellValue = cell.Value.ToString();
            }
            else
            {
                cellValue = string.Empty;
            }
            return cellValue;
        }
    }
}
