/*
 * Keeps how the page zoom is chosen and, for a fixed zoom, a position in a table of nine
 * percentages. ZoomValue reads the table at that position, and SetZoomIndexByVal maps any number
 * to the nearest table entry.
 */
using System;

namespace InsertLabel
{
    /// <summary>
    /// 表示倍率を管理するクラス
    /// </summary>
    public class PageViewZoom
    {
        /// <summary>
        /// 表示倍率の設定方法
        /// </summary>
        public ZoomSet Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }
        private ZoomSet zoom = ZoomSet.SpecificZoom;

        /// <summary>
        /// 表示倍率が直値指定の場合の倍率
        /// </summary>
        public int ZoomValue { get { return zoomTable[zoomIndex]; } }

        /// <summary>
        /// 表示倍率テーブルのインデックス
        /// </summary>
        public int ZoomIndex
        {
            get { return zoomIndex; }
            // No range check is done here, so ZoomValue throws unless the index is between 0 and
            // 8.
            set { zoomIndex = value; }
        }

        /// <summary>
        /// 直値指定の表示倍率テーブル
        /// </summary>
        public int[] ZoomTable { get { return zoomTable; } }
        /// <summary>
        /// The percentages are in ascending order, and the default index 3 gives 100.
        /// </summary>
        private int[] zoomTable = { 17, 33, 67, 100, 133, 167, 200, 300, 400 };

        /// <summary>
        /// 表示倍率テーブルのインデックス
        /// </summary>
        private int zoomIndex = 3;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PageViewZoom() { }

        /// <summary>
        /// 表示倍率テーブルから、表示倍率の値を検索し、対応するインデックスを設定する
        /// </summary>
        /// <param name="value">倍率値</param>
        public void SetZoomIndexByVal(int value)
        {
            // An exact match stops the scan. Otherwise the strict < keeps the first of two equally
            // near entries, e.g. 150 is 17 away from both 133 and 167 and picks 133 (index 4), and
            // 500 picks 400 (index 8).
            int targetIndex = 0;
            int minv = int.MaxValue;

            for (int i = 0; i < zoomTable.Length; ++i)
            {
                int d = Math.Abs(zoomTable[i] - value);
                if (d == 0)
                {
                    targetIndex = i;
                    break;
                }
                else if (d < minv)
                {
                    minv = d;
                    targetIndex = i;
                }
            }

            zoomIndex = targetIndex;
        }
    }
}
