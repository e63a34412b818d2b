/*
 * Holds the choices for a label: where it sticks, its size, and indexes into the fill color, frame
 * color and font size lists that the constructor fills in a fixed order. The name and size methods
 * turn those lists into strings in the same order, so a position picked from their output maps
 * straight back to an index. LabelFrame adds a rectangle annotation as a child of an existing
 * annotation through Xdwapi calls. It sets the border and fill one call at a time and stops at the
 * first failure.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using FujiXerox.DocuWorks.Toolkit;

namespace InsertLabel
{
    class LabelSetting
    {
        private StickPositionSet stickPosition;
        public StickPositionSet StickPosition
        {
            get { return stickPosition; }
            set { stickPosition = value; }
        }

        private LabelSizeSet labelSize = LabelSizeSet.Midium;
        public LabelSizeSet LabelSize
        {
            get { return labelSize; }
            set { labelSize = value; }
        }

        /// <summary>
        /// An index into labelColorList, not a color; the default 0 selects the first entry the
        /// constructor adds.
        /// </summary>
        private int labelColorIndex = 0;
        public int LabelColorIndex
        {
            get { return labelColorIndex; }
            set { labelColorIndex = value; }
        }

        /// <summary>
        /// An index into lineColorList; the default 12 selects the thirteenth entry the constructor
        /// adds, "青".
        /// </summary>
        private int lineColorIndex = 12;
        public int LineColorIndex
        {
            get { return lineColorIndex; }
            set { lineColorIndex = value; }
        }

        /// <summary>
        /// An index into fontSizeList, not a point size: the default 4 selects fontSizeList[4],
        /// which is 10.
        /// </summary>
        private int fontSizeIndex = 4;
        public int FontSizeIndex
        {
            get { return fontSizeIndex; }
            set { fontSizeIndex = value; }
        }

        /// <summary>
        /// Only the reference is read-only, so callers can still change the list's contents, and
        /// that shifts what every stored index means.
        /// </summary>
        private List<ColorSet> labelColorList = new List<ColorSet>();
        public List<ColorSet> LabelColorList
        {
            get { return labelColorList; }
        }

        private List<ColorSet> lineColorList = new List<ColorSet>();
        public List<ColorSet> LineColorList
        {
            get { return lineColorList; }
        }

        private List<int> fontSizeList = new List<int>();
        public List<int> FontSizeList
        {
            get { return fontSizeList; }
        }

        /// <summary>
        /// Entry order matters because each index property, and the last-entry test in
        /// IsWithoutLineColor, refers to these lists by position.
        /// </summary>
        public LabelSetting()
        {
            labelColorList.Add(new ColorSet("白", 0xFFFFFF));
            labelColorList.Add(new ColorSet("赤", 0xFFC2FF));
            labelColorList.Add(new ColorSet("青", 0xFFBF9D));
            labelColorList.Add(new ColorSet("黄", 0x64FFFF));
            labelColorList.Add(new ColorSet("緑", 0xC2FF9D));
            //label color thinner
            labelColorList.Add(new ColorSet("薄い赤", 0xE1D7FF));
            labelColorList.Add(new ColorSet("薄い青", 0xFAE1C8));
            labelColorList.Add(new ColorSet("薄い黄", 0xC3FAFF));
            labelColorList.Add(new ColorSet("薄い緑", 0xD2FACD));

            // The constructor adds seventeen line entries, at indexes 0 to 16.
            lineColorList.Add(new ColorSet("黒", 0x0));
            lineColorList.Add(new ColorSet("茶", 0x000080));
            lineColorList.Add(new ColorSet("緑", 0x008000));
            lineColorList.Add(new ColorSet("オリーブ", 0x008080));
            lineColorList.Add(new ColorSet("紺", 0x800000));
            lineColorList.Add(new ColorSet("紫", 0x800080));
            lineColorList.Add(new ColorSet("青緑", 0x808000));
            lineColorList.Add(new ColorSet("灰色", 0x808080));
            lineColorList.Add(new ColorSet("銀色", 0xC0C0C0));
            lineColorList.Add(new ColorSet("赤", 0x0000ff));
            lineColorList.Add(new ColorSet("黄緑", 0x00ff00));
            lineColorList.Add(new ColorSet("黄", 0x00ffff));
            lineColorList.Add(new ColorSet("青", 0xff0000));
            lineColorList.Add(new ColorSet("赤紫", 0xff00ff));
            lineColorList.Add(new ColorSet("水色", 0xffff00));
            lineColorList.Add(new ColorSet("白", 0xffffff));

            // This final entry has the same value as the one before it, so only its position sets
            // it apart, which is what IsWithoutLineColor tests.
            lineColorList.Add(new ColorSet("枠なし", 0xffffff));

            // Fifteen sizes in ascending order, and FontSizeIndex picks one by position.
            fontSizeList.AddRange(new int[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28 });
        }

        /// <summary>
        /// Names come out in list order, so an index into the returned array can be stored directly
        /// as LabelColorIndex.
        /// </summary>
        public string[] GetLabelColorListNames()
        {
            List<string> list = new List<string>();
            foreach (ColorSet cs in labelColorList)
            {
                list.Add(cs.ColorName);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Same order as lineColorList, so the last name returned corresponds to the index that
        /// IsWithoutLineColor tests for.
        /// </summary>
        public string[] GetLineColorListNames()
        {
            List<string> list = new List<string>();
            foreach (ColorSet cs in lineColorList)
            {
                list.Add(cs.ColorName);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Each size becomes its decimal string in list order, e.g. 14 becomes "14".
        /// </summary>
        public string[] GetFontSizeListString()
        {
            List<string> list = new List<string>();
            foreach (int i in fontSizeList)
            {
                list.Add(i.ToString());
            }
            return list.ToArray();
        }

        /// <summary>
        /// True only when the index points at the last entry, which is 16 for the constructor's
        /// list; any entry appended later becomes the new last one and moves this test.
        /// </summary>
        public bool IsWithoutLineColor()
        {
            return lineColorIndex == lineColorList.Count - 1;
        }
    }

    /// <summary>
    /// Pairs a display name with an integer color value stored in a field named bgr; the
    /// parameterless constructor leaves the name null and the value 0.
    /// </summary>
    class ColorSet
    {
        private string colorName;
        private int bgr;

        public ColorSet() { }
        public ColorSet(string name, int bgr)
            : this()
        {
            this.colorName = name;
            this.bgr = bgr;
        }


        public string ColorName
        {
            get { return colorName; }
            set { colorName = value; }
        }

        public int BGR
        {
            get { return bgr; }
            set { bgr = value; }
        }
    }

    /// <summary>
    /// Describes one rectangle frame by its position, size and border color, all of which
    /// InsertFrame passes to the annotation calls.
    /// </summary>
    public class LabelFrame
    {
        private int m_HorPos;
        public int HorPos
        {
            get { return m_HorPos; }
            set { m_HorPos = value; }
        }
        private int m_VerPos;
        public int VerPos
        {
            get { return m_VerPos; }
            set { m_VerPos = value; }
        }
        private int m_Width;
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
        private int m_Height;
        public int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
        private int m_Color;
        public int Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private LabelFrame(){}

        public LabelFrame(int horPos, int verPos, int width, int height, int color)
        {
            HorPos = horPos;
            VerPos = verPos;
            Width = width;
            Height = height;
            Color = color;
        }

        /// <summary>
        /// Adds the rectangle, then sets the border width to 2, the border color and a fill style
        /// of 0, and finally calls XDW_StarchAnnotation with 1. Every later call uses the handle
        /// returned by the first. A negative result from any step stops the sequence, puts a
        /// message naming that step into msg and is returned. Otherwise the last call's result is
        /// returned and msg is left unchanged.
        /// </summary>
        public int InsertFrame(Xdwapi.XDW_DOCUMENT_HANDLE documentHandle, Xdwapi.XDW_ANNOTATION_HANDLE fusenAnnHandle, ref string msg)
        {
            int nResult = 0;

            Xdwapi.XDW_ANNOTATION_HANDLE hFrameAnnH = new Xdwapi.XDW_ANNOTATION_HANDLE();
            Xdwapi.XDW_AA_RECT_INITIAL_DATA stRectInitialData = new Xdwapi.XDW_AA_RECT_INITIAL_DATA();
            // Only the size goes into the initial data, and the position is passed to the add call
            // separately.
            stRectInitialData.Width = this.Width;
            stRectInitialData.Height = this.Height;

            nResult = Xdwapi.XDW_AddAnnotationOnParentAnnotation(documentHandle, fusenAnnHandle, Xdwapi.XDW_AID_RECTANGLE,
                                                                 this.HorPos, this.VerPos, stRectInitialData, ref hFrameAnnH);

            if (nResult < 0)
            {
                // X6 sets only a minimum of six hex digits, so a negative code prints as all
                // eight, e.g. -1 becomes FFFFFFFF.
                msg = "枠の設定に失敗しました。 ERRCODE=" + nResult.ToString("X6");
                return nResult;
            }

            // hFrameAnnH is usable only from here on, after the add call succeeded and filled it.
            nResult = Xdwapi.XDW_SetAnnotationAttribute(documentHandle, hFrameAnnH, "%BorderWidth", (int)Xdwapi.XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG, 2);
            if (nResult < 0)
            {
                msg = "枠線の太さの設定に失敗しました。 ERRCODE=" + nResult.ToString("X6");
                return nResult;
            }

            nResult = Xdwapi.XDW_SetAnnotationAttribute(documentHandle, hFrameAnnH, "%BorderColor", (int)Xdwapi.XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG, this.Color);
            if (nResult < 0)
            {
                msg = "枠線の色の設定に失敗しました。 ERRCODE=" + nResult.ToString("X6");
                return nResult;
            }

            nResult = Xdwapi.XDW_SetAnnotationAttribute(documentHandle, hFrameAnnH, "%FillStyle", (int)Xdwapi.XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG, 0);
            if (nResult < 0)
            {
                msg = "枠線の塗りつぶし設定に失敗しました。 ERRCODE=" + nResult.ToString("X6");
                return nResult;
            }

            nResult = Xdwapi.XDW_StarchAnnotation(documentHandle, hFrameAnnH, 1);
            if (nResult < 0)
            {
                msg = "枠線の固定化に失敗しました。 ERRCODE=" + nResult.ToString("X6");
            }
            return nResult;
        }
    }
}
