/*
 * Collects the integer codes and the flag that LabelManager uses to draw a label: position, size,
 * label and frame colors, font size and trial mode. InsertLabelHelper.SetArgument fills it from
 * user settings. There, position 0 means right and 1 means top, size runs from 0 for small to 3
 * for extra large, and font size is the point size times ten.
 */
namespace InsertLabel
{
    /// <page id="LabelArgs">
    /// <title>ラベルのパラメータ</title>
    /// <section id="LabelArgs.Class">
    /// <desc>■ラベルのパラメータ用クラス</desc>
    /// LabelManagerへ渡すパラメータを集めたクラスです。
    /// </section>
    /// </page>
    public class LabelArgs
    {
        private int m_Position;
        private int m_LabelSize;
        private int m_LabelColor;
        private int m_FramColor;
        private int m_FontSize;
        private bool m_trial;

        /// <category locate="title">ラベルの場所</category>
        /// <desc>ラベルの貼り付け場所</desc>
        public int Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        /// <category locate="title">ラベルのサイズ</category>
        /// <desc>ラベルのサイズ</desc>
        public int LabelSize
        {
            get { return m_LabelSize; }
            set { m_LabelSize = value; }
        }

        /// <category locate="title">ラベルの色</category>
        /// <desc>ラベルの色</desc>
        public int LabelColor
        {
            get { return m_LabelColor; }
            set { m_LabelColor = value; }
        }

        /// <category locate="title">枠の色</category>
        /// <desc>ラベルの枠の色</desc>
        public int FramColor
        {
            get { return m_FramColor; }
            set { m_FramColor = value; }
        }


        /// <category locate="title">フォントサイズ</category>
        /// <desc>ラベルの文字サイズ</desc>
        public int FontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        /// <category locate="title">ラベル挿入で体験版か？</category>
        /// <desc>ラベル挿入機能を体験版として動かす場合はtrue：それ以外はfalse</desc>
        public bool Trial
        {
            get { return m_trial; }
            set { m_trial = value; }
        }

        /// <category locate="title">コンストラクタ</category>
        /// <desc>デフォルトコンストラクタです。<br />
        /// 通常はこれを使います。
        /// </desc>
        public LabelArgs()
        {
            m_Position = 0;
            m_LabelSize = 0;
            // Colors are packed integers taken from BGR values in SetArgument.
            m_LabelColor = 0xffffff; //デフォルトの色（白）
            m_FramColor = 0xff0000;  //デフォルトの色（青）
            // 70 corresponds to a size of 7 under the times-ten scale that SetArgument uses.
            m_FontSize = 70;
            // The parameterless form defaults to trial mode, while SetArgument sets Trial only for
            // a promotional license.
            m_trial = true;
        }

        /// <category locate="title">コンストラクタ</category>
        /// <desc>コンストラクタです。<br />
        /// 通常はこれを使います。
        /// </desc>
        public LabelArgs(
            int position,
            int labelSize,
            int labelColor,
            int framColor,
            int fontSize,
            bool trial
            )
        {
            m_Position = position;
            m_LabelSize = labelSize;
            m_LabelColor = labelColor;
            m_FramColor = framColor;
            m_FontSize = fontSize;
            m_trial = trial;
        }
    }
}
