// 代替品: DocuWorks Viewer の ActiveX コントロール (DWCTRLLib / AxDWCTRLLib.AxDwCtrl) の代わり。
// ここには ActiveX がないため、文書は描画せず、指示された内容（ファイル・ページ・倍率・表示位置）を
// 文字で描くだけの普通の Control。FormInsertLabel が呼ぶメンバーだけを持つ。
using System.Drawing;
using System.Windows.Forms;

namespace DWCTRLLib
{
    /// <summary>コントロールのイベントインターフェース（イベントは持たない）</summary>
    public interface _DDwCtrlEvents
    {
    }
}

namespace AxDWCTRLLib
{
    public class AxDwCtrl : Control
    {
        private AxDwCtrlEventMulticaster eventMulticaster;
        private string filePath = string.Empty;
        private int page = 1;
        private int zoomMode;
        private int zoomPercent = 100;
        private int viewCorner;

        public AxDwCtrl()
        {
            eventMulticaster = new AxDwCtrlEventMulticaster(this);
            BackColor = Color.White;
        }

        /// <summary>表示するファイル</summary>
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>表示するページ（1から）</summary>
        public int Page
        {
            get { return page; }
            set { page = value; Invalidate(); }
        }

        /// <summary>倍率の指定方法 0=幅に合わせる 1=ページに合わせる 2=ZoomPercent</summary>
        public int ZoomMode
        {
            get { return zoomMode; }
            set { zoomMode = value; Invalidate(); }
        }

        /// <summary>直値指定の倍率(%)</summary>
        public int ZoomPercent
        {
            get { return zoomPercent; }
            set { zoomPercent = value; Invalidate(); }
        }

        /// <summary>ページの表示位置 0=左上 1=左下 2=右上 3=右下</summary>
        public int ViewCorner
        {
            get { return viewCorner; }
            set { viewCorner = value; Invalidate(); }
        }

        /// <summary>描く文字</summary>
        public string Description
        {
            get
            {
                string[] zooms = { "幅に合わせる", "ページに合わせる", zoomPercent + "%" };
                string[] corners = { "左上", "左下", "右上", "右下" };
                return "ファイル: " + filePath + "\nページ: " + page
                    + "\n倍率: " + (zoomMode >= 0 && zoomMode < zooms.Length ? zooms[zoomMode] : zoomMode.ToString())
                    + "\n表示位置: " + (viewCorner >= 0 && viewCorner < corners.Length ? corners[viewCorner] : viewCorner.ToString());
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Description, Font, ClientRectangle, Color.Black, TextFormatFlags.WordBreak);
        }
    }
}
