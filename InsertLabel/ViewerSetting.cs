/*
 * Holds the page position and zoom choices for the viewer and converts them to and from string
 * pairs. GetSettings writes the keys PagePosition, Zoom and ZoomValue, and SetSettings reads the
 * same keys back. Any key or value it does not recognize is ignored, so the current setting stays.
 * Because ZoomValue is written from the table, reading it back finds an exact match and restores
 * the same index.
 */
using System;
using System.Collections.Generic;

namespace InsertLabel
{
    /// <summary>
    /// ビューワについての設定を管理するクラス
    /// </summary>
    public class ViewerSetting
    {
        /// <summary>
        /// 表示ページの表示位置の設定
        /// </summary>
        private PositionSet pagePosition;
        public PositionSet PagePosition
        {
            get { return pagePosition; }
            set { pagePosition = value; }
        }

        /// <summary>
        /// 表示倍率
        /// </summary>
        private PageViewZoom pageZoom = new PageViewZoom();
        public PageViewZoom PageZoom
        {
            get { return pageZoom; }
            set { pageZoom = value; }
        }

        /// <summary>
        /// 設定値をDictionaryに設定して返す
        /// </summary>
        /// <returns>設定値</returns>
        public Dictionary<string, string> GetSettings()
        {
            Dictionary<string, string> s = new Dictionary<string, string>();
            // An enum value outside these four cases adds no PagePosition key, and SetSettings
            // then leaves the position unchanged.
            switch (pagePosition)
            {
                case PositionSet.TopLeft:
                    s.Add("PagePosition", "TopLeft");
                    break;
                case PositionSet.BottomLeft:
                    s.Add("PagePosition", "BottomLeft");
                    break;
                case PositionSet.TopRight:
                    s.Add("PagePosition", "TopRight");
                    break;
                case PositionSet.BottomRight:
                    s.Add("PagePosition", "BottomRight");
                    break;
            }

            // The same applies to the zoom mode: only the three listed modes produce a Zoom key.
            switch (pageZoom.Zoom)
            {
                case ZoomSet.ZoomWithWidth:
                    s.Add("Zoom", "ZoomWithWidth");
                    break;
                case ZoomSet.ZoomWithPage:
                    s.Add("Zoom", "ZoomWithPage");
                    break;
                case ZoomSet.SpecificZoom:
                    s.Add("Zoom", "SpecificZoom");
                    break;
            }


            // Written whatever the zoom mode is, so the table position survives even while the
            // zoom fits the width or the page.
            s.Add("ZoomValue", pageZoom.ZoomValue.ToString());

            return s;
        }

        /// <summary>
        /// Dictionaryから設定値を読込む
        /// </summary>
        /// <param name="settings">設定値</param>
        public void SetSettings(Dictionary<string, string> settings)
        {
            // Entries are applied one at a time, so key order does not matter, and a missing key
            // keeps its current value.
            foreach (KeyValuePair<string, string> p in settings)
            {
                if (p.Key == "PagePosition")
                {
                    if (p.Value == "TopLeft")
                    {
                        pagePosition = PositionSet.TopLeft;
                    }
                    else if (p.Value == "BottomLeft")
                    {
                        pagePosition = PositionSet.BottomLeft;
                    }
                    else if (p.Value == "TopRight")
                    {
                        pagePosition = PositionSet.TopRight;
                    }
                    else if (p.Value == "BottomRight")
                    {
                        pagePosition = PositionSet.BottomRight;
                    }
                }
                else if (p.Key == "Zoom")
                {
                    if (p.Value == "ZoomWithWidth")
                    {
                        pageZoom.Zoom = ZoomSet.ZoomWithWidth;
                    }
                    else if (p.Value == "ZoomWithPage")
                    {
                        pageZoom.Zoom = ZoomSet.ZoomWithPage;
                    }
                    else if (p.Value == "SpecificZoom")
                    {
                        pageZoom.Zoom = ZoomSet.SpecificZoom;
                    }
                }
                else if (p.Key == "ZoomValue")
                {
                    // A value that does not parse, or is null, falls back to 100, which is index
                    // 3. A parsed number that is not in the table snaps to the nearest entry, e.g.
                    // "150" gives 133.
                    try
                    {
                        pageZoom.SetZoomIndexByVal(int.Parse(p.Value));
                    }
                    catch (Exception)
                    {
                        pageZoom.SetZoomIndexByVal(100);
                    }
                }
            }
        }
    }
}
