/*
 * Describes one text label and adds it to a DocuWorks document through the Xdwapi toolkit. It also
 * defines the event-argument classes used for search, replace and cancel. LabelText stores
 * position, size, font size, direction and text; InsertText then adds a text annotation as a child
 * of an existing annotation. After that it sets the annotation's attributes one call at a time and
 * stops at the first negative return code. On failure it puts a message with the code in
 * hexadecimal into msg.
 */
using System;

using FujiXerox.DocuWorks.Toolkit;
using System.Windows.Forms;

namespace InsertLabel
{
    #region 共通メソッド群

    #region 貼り付け情報
    /// <summary>
    /// テキスト情報クラス
    /// </summary>
    public class LabelText
    {
        // テキストアノテーションの種類
        private const int AnnotationKindText = Xdwapi.XDW_ANNOTATION_TYPE.XDWANN_TEXT;
        // 属性の型(数値)
        private const int AttributeTypeInt = (int)Xdwapi.XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG;
        // 属性の型(文字列)
        private const int AttributeTypeString = (int)Xdwapi.XDW_VARIANT_TYPE.XDWVAR_TYPE_STR;

        /// <summary>
        /// The position handed to XDW_AddAnnotationOnParentAnnotation when the child text is
        /// created. No range check is made here.
        /// </summary>
        private int m_HorPos;
        private int m_VerPos;

        /// <summary>
        /// Applied with XDW_SetAnnotationSize only after the text, font, direction, wrap and
        /// background attributes are set.
        /// </summary>
        private int m_Width;
        private int m_Height;

        /// <summary>
        /// FontSize and TextDirection are written as long attributes %FontSize and %TextDirection,
        /// and TextValue as the string attribute %Text.
        /// </summary>
        private int m_FontSize;
        private int m_TextDirection;
        private string m_TextValue;

        public int HorPos
        {
            get
            {
                return m_HorPos;
            }
            set
            {
                this.m_HorPos = value;
            }
        }
        public int VerPos
        {
            get
            {
                return m_VerPos;
            }
            set
            {
                this.m_VerPos = value;
            }
        }
        public int Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                this.m_Width = value;
            }
        }
        public int Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                this.m_Height = value;
            }
        }
        public int FontSize
        {
            get
            {
                return m_FontSize;
            }
            set
            {
                this.m_FontSize = value;
            }
        }
        public int TextDirection
        {
            get
            {
                return m_TextDirection;
            }
            set
            {
                this.m_TextDirection = value;
            }
        }
        public string TextValue
        {
            get
            {
                return m_TextValue;
            }
            set
            {
                this.m_TextValue  = value;
            }
        }

        /// <summary>
        /// Private, so a LabelText can only be created through the constructor that supplies every
        /// value.
        /// </summary>
        private LabelText()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LabelText(int horPos, int verPos, int width, int height, int fontSize, int textDirection, string textValue)
        {
            // Assigns through the properties without validation. A null or empty textValue is
            // passed on unchanged to the %Text attribute.
            this.HorPos = horPos;
            this.VerPos = verPos;
            this.Width = width;
            this.Height = height;
            this.FontSize = fontSize;
            this.TextDirection = textDirection;
            this.TextValue = textValue;
        }
        /// <summary>
        /// テキストの挿入テキストの設定
        /// </summary>
        /// <param name="documentHandle"></param>
        ///  <param name="fusenAnnHandle"></param>
        ///  <param name="msg"></param>
        /// <returns>エラーコード</returns>
        public int InsertText(Xdwapi.XDW_DOCUMENT_HANDLE documentHandle, Xdwapi.XDW_ANNOTATION_HANDLE fusenAnnHandle, ref string msg)
        {
            // Holds the code from the latest toolkit call. Only values below zero count as
            // failure.
            int ret = 0;
            // テキストを貼り付け
            Xdwapi.XDW_ANNOTATION_HANDLE fusenTextAnnHandle = new Xdwapi.XDW_ANNOTATION_HANDLE();
            // Creates the text as a child of fusenAnnHandle. The handle filled in by ref is the
            // target of every later call, so this step must come first.
            ret = Xdwapi.XDW_AddAnnotationOnParentAnnotation(documentHandle,
                fusenAnnHandle,
                AnnotationKindText,
                this.HorPos,
                this.VerPos,
                null,
                ref fusenTextAnnHandle);
            if (ret < 0)
            {
                // The X6 format gives hexadecimal with at least six digits. A negative code prints
                // all eight, so -1 appears as FFFFFFFF.
                msg = "テキストの貼り付けに失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                // Returns the negative code itself, so callers can test ret < 0 as well as read
                // msg. Every later step follows this same pattern.
                return ret;
            }
            // 内容の設定
            ret = Xdwapi.XDW_SetAnnotationAttribute(documentHandle,
                fusenTextAnnHandle,
                "%Text",
                AttributeTypeString,
                this.TextValue);
            if (ret < 0)
            {
                msg = "テキストの内容の変更に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }
            // フォントサイズ設定
            ret = Xdwapi.XDW_SetAnnotationAttribute(documentHandle,
                fusenTextAnnHandle,
                "%FontSize",
                AttributeTypeInt,
                this.FontSize);
            if (ret < 0)
            {
                msg = "テキストのフォントサイズの変更に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }
            // 向きの設定
            ret = Xdwapi.XDW_SetAnnotationAttribute(documentHandle,
                fusenTextAnnHandle,
                "%TextDirection",
                AttributeTypeInt,
                this.TextDirection);
            if (ret < 0)
            {
                msg = "テキストの向きの設定に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }

            // The value 1 turns on wrapping, so long text breaks inside the Width set further
            // down.
            ret = Xdwapi.XDW_SetAnnotationAttribute(documentHandle,
                fusenTextAnnHandle,
                "%WordWrap",
                AttributeTypeInt,
                //折り返す(1)折り返さない(0)
                1);
            if (ret < 0)
            {
                msg = "テキストの折り返し設定に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }
            // The same fixed %BackColor value is written for every label; no field of this class
            // affects it.
            ret = Xdwapi.XDW_SetAnnotationAttribute(documentHandle,
                fusenTextAnnHandle,
                "%BackColor",
                AttributeTypeInt,
                65793);
            if (ret < 0)
            {
                msg = "テキストの塗りつぶいし設定に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }

            // Width and Height are passed straight through without checks.
            ret = Xdwapi.XDW_SetAnnotationSize(documentHandle,
                fusenTextAnnHandle,
                Width,
                Height);

            if (ret < 0)
            {
                msg = "テキストの大きさの設定に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }
            // 6.固定化
            ret = Xdwapi.XDW_StarchAnnotation(documentHandle, fusenTextAnnHandle, 1);
            // The flag value 1 is passed for every label. If this call fails, the method returns
            // before the custom attribute below is written.
            if (ret < 0)
            {
                msg = "テキストの固定化に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }

            // 8.カスタムプロパティ設定
            ret = Xdwapi.XDW_SetAnnotationCustomAttribute(documentHandle, fusenTextAnnHandle, "R_OBJ",
                AttributeTypeString, "FUSEN_TEXT1");
            // Every inserted text gets the same R_OBJ value, so this tag does not tell one label
            // from another.
            if (ret < 0)
            {
                msg = "テキストのプロパティ設定に失敗しました。 " + "ERRCODE=" + ret.ToString("X6");
                return ret;
            }

            // On success this returns the last call's code, which is non-negative but not
            // necessarily 0.
            return ret;
        }       
    }
    #endregion

    #region 検索 イベント用のクラス
    /// <summary>
    /// Public mutable field; the object carries only the search key.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        public string key;
    }
    /// <summary>
    /// Bundles the search text, the replacement text and the isAll flag into one event argument.
    /// </summary>
    public class ReplaceEventArgs : EventArgs
    {
        public string searchKey;
        public string replaceKey;
        public bool isAll;
    }
    /// <summary>
    /// Derives directly from EventArgs in this namespace and carries a TransactionKind. It is a
    /// different type from any CancelEventArgs in other namespaces.
    /// </summary>
    public class CancelEventArgs : EventArgs
    {
        public TransactionKind kind;
    }
    #endregion
    #endregion
}
