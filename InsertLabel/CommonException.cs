/*
 * Defines an exception that carries any number of extra objects next to its message and turns them
 * into readable text. The constructor stores the params array as given, UnfoldInfo formats each
 * element between numbered banner lines, and the static GetInfo lets a caller holding any
 * Exception get that text without checking the type itself.
 */
using System;
using System.Text;

namespace InsertLabel
{
    /// <summary>
    /// 一意の情報に対しての追加情報を保持することの出来る例外クラス
    /// </summary>
    public class CommonException : ApplicationException
    {
        /// <summary>
        /// 追加情報
        /// </summary>
        private object[] info;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonException(
            string message,
            params object[] info)
            : base(message)
        {
            // info is null when a caller passes a literal null for the params argument, as the
            // helpers in this program do; UnfoldInfo checks for that case.
            this.info = info;
        }

        /// <summary>
        /// 追加情報
        /// </summary>
        public object[] Info
        {
            get { return info; }
        }

        /// <summary>
        /// 配列を分解して文字列で返す。
        /// </summary>
        public string UnfoldInfo()
        {
            // A null array yields an empty string, so an exception built with an explicit null
            // adds no detail text.
            if (info != null)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < info.Length; i++)
                {
                    builder.Append("\r\n");
                    // Numbering starts at 1, so two entries produce an "info 1" block and an "info
                    // 2" block. Each element is written through its ToString, so a wrapped
                    // exception prints its message and stack trace.
                    builder.Append("########## info " + (i + 1) + " ##########");
                    builder.Append("\r\n");
                    builder.Append(info[i]);
                    builder.Append("\r\n");
                    builder.Append("############################");
                    builder.Append("\r\n");
                }

                return builder.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// errが CommonException 型ならInfo情報を分解して返す。
        /// 他ならば空白を返す
        /// </summary>
        /// <param name="err">例外のインスタンス</param>
        public static string GetInfo(Exception err)
        {
            string strDetail = "";
            // Any other exception type, and a null err, gives an empty string.
            if (err is CommonException)
            {
                strDetail = ((CommonException)err).UnfoldInfo();
            }
            return strDetail;
        }




    }
}
