namespace InsertLabel
{
    /// <summary>
    /// ラベルの挿入位置とテキストを保持するクラス
    /// </summary>
    public class LabelTextValue
    {
        /// <summary>
        /// ページ
        /// </summary>
        int m_Page;
        /// <summary>
        /// テキスト
        /// </summary>
        string m_Text;

        /// <summary>
        /// ページ
        /// </summary>
        public int Page
        {
            get { return m_Page; }
            set { m_Page = value; }
        }

        /// <summary>
        /// テキスト
        /// </summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LabelTextValue()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="page">挿入先のページ</param>
        /// <param name="text">挿入する文字列</param>
        public LabelTextValue(int page, string text)
        {
            Page = page;
            Text = text;
        }
    }
}
