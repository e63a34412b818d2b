using FujiXerox.DocuWorks.Toolkit;
using static FujiXerox.DocuWorks.Toolkit.Xdwapi;

namespace InsertLabel
{
    /// <summary>
    /// One index label: a sticky note (I_OBJ = "ADD") at the right or top edge of its page, with a
    /// LabelFrame and a LabelText as its children. Sizes are in 1/100 mm.
    /// </summary>
    public class Label
    {
        /// <summary>
        /// Width and height for LabelArgs.LabelSize 0 (small) to 3 (extra large).
        /// </summary>
        private static readonly int[,] LabelSizeTable = { { 1200, 600 }, { 1500, 800 }, { 2000, 1000 }, { 2500, 1200 } };

        private int m_Page;
        private string m_Text;
        private int m_HorPos;
        private int m_VerPos;
        private int m_Width;
        private int m_Height;

        public int HorPos
        {
            get { return m_HorPos; }
        }
        public int VerPos
        {
            get { return m_VerPos; }
        }
        public int Width
        {
            get { return m_Width; }
        }
        public int Height
        {
            get { return m_Height; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Label(int page, string text, LabelArgs args)
        {
            m_Page = page;
            m_Text = text;
            int size = (args.LabelSize >= 0 && args.LabelSize < LabelSizeTable.GetLength(0)) ? args.LabelSize : LabelSizeTable.GetLength(0) - 1;
            m_Width = LabelSizeTable[size, 0];
            m_Height = LabelSizeTable[size, 1];
        }

        /// <summary>
        /// ラベルを挿入する。pos は右なら上端からの位置、上なら左端からの位置
        /// </summary>
        /// <returns>0=正常 それ以外=最初に失敗したエラーコード</returns>
        public int InsertLabel(XDW_DOCUMENT_HANDLE documentHandle, int pos, LabelArgs args, ref string msg)
        {
            // ページ情報を読み込む
            XDW_PAGE_INFO_EX pageInfoEx = new XDW_PAGE_INFO_EX();
            int retc = Xdwapi.XDW_GetPageInformation(documentHandle, m_Page, ref pageInfoEx);
            if (retc != 0)
            {
                msg = "ページ情報の取得に失敗しました。Page=" + m_Page + " ERRCODE=" + retc.ToString("X6");
                return retc;
            }
            if (args.Position == 0)
            {
                m_HorPos = pageInfoEx.Width - m_Width;
                m_VerPos = pos;
            }
            else
            {
                m_HorPos = pos;
                m_VerPos = 0;
            }

            // 付箋を貼り付け
            XDW_ANNOTATION_HANDLE fusenAnnHandle = new XDW_ANNOTATION_HANDLE();
            retc = Xdwapi.XDW_AddAnnotation(documentHandle, XDW_ANNOTATION_TYPE.XDWANN_FUSEN, m_Page, m_HorPos, m_VerPos, null, ref fusenAnnHandle);
            if (retc != 0)
            {
                msg = "ラベルの貼り付けに失敗しました。Page=" + m_Page + " ERRCODE=" + retc.ToString("X6");
                return retc;
            }
            retc = Xdwapi.XDW_SetAnnotationSize(documentHandle, fusenAnnHandle, m_Width, m_Height);
            if (retc != 0)
            {
                msg = "ラベルの大きさの設定に失敗しました。 ERRCODE=" + retc.ToString("X6");
                return retc;
            }
            retc = Xdwapi.XDW_SetAnnotationAttribute(documentHandle, fusenAnnHandle, "%FillColor",
                (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG, args.LabelColor);
            if (retc != 0)
            {
                msg = "ラベルの色の設定に失敗しました。 ERRCODE=" + retc.ToString("X6");
                return retc;
            }
            // 追加したラベルの印 I_OBJ="ADD"
            retc = Xdwapi.XDW_SetAnnotationCustomAttribute(documentHandle, fusenAnnHandle, "I_OBJ",
                (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_STR, "ADD");
            if (retc != 0)
            {
                msg = "ラベルのプロパティ設定に失敗しました。 ERRCODE=" + retc.ToString("X6");
                return retc;
            }

            // 枠
            LabelFrame frame = new LabelFrame(0, 0, m_Width, m_Height, args.FramColor);
            retc = frame.InsertFrame(documentHandle, fusenAnnHandle, ref msg);
            if (retc != 0)
            {
                return retc;
            }

            // テキスト
            LabelText text = new LabelText(0, 0, m_Width, m_Height, args.FontSize, 0, m_Text);
            return text.InsertText(documentHandle, fusenAnnHandle, ref msg);
        }
    }
}
