/*
 * Holds the Japanese message texts the tool shows to users and the static helpers that display
 * them. The constants are grouped by feature: errors, confirmations and results. Error display
 * goes through GetMessage, which picks the text to show and, when CommonValue.Instance.ErrorLogger
 * is set, also writes that text and the exception to the log before any dialog appears. The
 * overloads that take a Form make that form topmost only while the box is open and reset it
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace InsertLabel
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly. Callers use only its constants
    /// and static methods; nothing here needs an instance.
    /// </summary>
    class CommonMessage
    {
        #region エラーメッセージ

        #region 共通エラー
        // ファイルの作成に失敗しました。
        public const string MsgFileCreateRetryErr = "ファイルの作成に失敗しました(リトライオーバー)。";   
        // 作業用ファイルのコピーに失敗しました。
        public const string MsgFileTmpCopyErr = "作業用ファイルのコピーに失敗しました。";
        // ファイルの移動に失敗しました。
        public const string MsgFileMoveErr = "ファイルの移動に失敗しました。";
        // 対象ファイルを表示できません。
       public const string MsgLoadErr = "対象ファイルを表示できません。";
        // 対象ファイルが存在しないため、表示できません。
       public const string MsgFileNotFoundErr = "対象ファイルが存在しないため、表示できません。";
       // 対象ファイルが指定されていないため、表示できません。
       public const string MsgFileArgErr = "対象ファイルが指定されていないため、表示できません。";
       // 挿入対象のDWファイルが表示されていないため、実行できません。
       public const string MsgInsertTargetErr = "挿入対象のDWファイルが表示されていないため、実行できません。";
       // ラベルに挿入するテキストが指定されていないため、実行できません。
       public const string MsgInsertTextErr = "ラベルに挿入するテキストが指定されていないため、実行できません。";
       // ラベルに挿入する色が指定されていないため、実行できません。
       public const string MsgLabelColorErr = "ラベルの色を指定してください。";
        // 枠線の色が指定されていないため、実行できません。
        public const string MsgLineColorErr = "枠の色を指定してください。";
       // フォントサイズが指定されていないため、実行できません。
       public const string MsgFontSizeErr = "フォントサイズを指定してください。";
        // 一時ファイル名の取得に失敗しました。
        public const string MsgTmpFileNameErr = "一時ファイル名の取得に失敗しました。";
        // CSVファイルの作成に失敗しました。
        public const string MsgCreateCsvErr = "CSVファイルの作成に失敗しました。";
       // 挿入する本文が180文字を超えるため、挿入できません。
       public const string MsgTextMaxLengthErr = "ラベルに挿入できるのは180文字までです。";
       #endregion
       #region 縦横一覧表作成のエラー
       // 複数選択するか否か
        public const string MsgMultiSelectErr = "そのコマンドは複数の選択範囲に対して実行できません。";
       #endregion
       #region 内容印刷のエラー
       // データ表示に失敗しました。
        public const string MsgDisplayDataErr = "データ表示に失敗しました。";
       // Excelがインストールされてないため、CSV形式を指定して下さい。
       public const string MsgExcelInstallErr = "Excelがインストールされていないため、ご利用いただけません。CSV形式を指定してください。";
       #endregion
       #region Excel→CSV変換のエラー
       // 「Excel(.xls)またはCSV(.csv)ファイルを指定して下さい。」
       public const string MsgXlsSelectErr = "Excel(.xls)またはCSV(.csv)ファイルを指定してください。";
       // 「Excel(.xls;.xlsx)またはCSV(.csv)ファイルを指定して下さい。」
       public const string MsgXlsxSelectErr = "Excel(.xls;.xlsx)またはCSV(.csv)ファイルを指定してください。";
       // 「Excelファイルの変換に失敗しました(一時ファイル作成)
       public const string MsgExcelConvTmpErr = "Excelファイルの変換に失敗しました(一時ファイル作成)。";
       // 「Excelファイルの変換に失敗しました(変換処理)。」
       public const string MsgExcelConvErr = "Excelファイルの変換に失敗しました(変換処理)。";
       // 「取り込みに失敗しました。
       public const string MsgLoadDataErr = "取り込みに失敗しました。";
       #endregion
       #region ラベル貼付け作成のエラー
       // 「ラベルの数が1000個を越えています。」
       public const string MsgLabelMaxCountErr = "1ファイルに貼り付けられるラベルは1000個までです。";
       // 「用紙サイズチェックを行う対象ファイルがありません。」
       public const string MsgPaperSizeNotFoundErr = "用紙サイズチェックを行う対象ファイルがありません。";
       // 「用紙サイズチェックを行う対象ファイルがDW文書ではありません。」
       public const string MsgPaperSizeNotDWErr = "用紙サイズチェックを行う対象ファイルがDW文書ではありません。";
       // 「用紙サイズチェック処理に失敗しました。」
       public const string MsgPaperSizeChkErr = "対象ドキュメントの用紙サイズチェック処理に失敗しました。";
       #endregion
       #region ラベル貼付けのエラー
       // 「ラベルの貼付けに失敗しました。(データファイル読み込み)」
       public const string MsgInsertLabelLoadErr = "ラベルの貼り付けに失敗しました。(データファイル読み込み)";
       // 「ラベルの貼付けに失敗しました。」
       public const string MsgInsertLabelOtherErr = "ラベルの貼り付けに失敗しました。";
       // 「ラベルの貼付けに失敗しました。(挿入処理)」
       public const string MsgInsertLabelInsErr = "ラベルの貼り付けに失敗しました。(挿入処理)";
       // 「ラベルの貼付けに失敗しました。(挿入後ファイル移動」
       public const string MsgInsertLabelMoveErr = "ラベルの貼り付けに失敗しました。(挿入後ファイル移動)";
       #endregion
       #region バインダー索引のエラーメッセージ
        // 「バインダー索引の取り込みに失敗しました。」
        public const string MsgLoadBinderIndexErr = "バインダー索引の取り込みに失敗しました。";
        #endregion
        #region 共通(FormLoad直後)
        // "二重起動"
        public const string MsgDuplexErr = "二重起動はできません。";
        // "バージョン"
        public const string MsgNeedDwErr = "本製品のご利用にはDocuWorks Viewer 7以降が必要です。";
        // "バージョン"
        public const string MsgNeedDwLErr = "本製品のご利用にはDocuWorks Viewer Light 7以降が必要です。";


        #endregion
        #region ライセンス
        // 「現在登録されているシリアルキーは評価版ライセンスです。
        public const string MsgLicenseEval = "現在登録されているシリアル番号は評価版シリアルです。";
        // 「現在インストールされているのは体験版です。
        public const string MsgLicenseTrial = "現在インストールされているのは体験版です。";
        // 「ライセンスの認証に失敗しました。
        public const string MsgInstallErr = "正規の手順によりもう一度再インストールしてください。（ライセンスキー照合エラー）";
        // 「このライセンスキーは使用期限が切れています。
        public const string MsgLicenseExpirationErr = "使用期限が切れているためご利用できません。\n引き続きご利用になる場合は、製品をご購入ください。";
        #endregion
        #region 共通処理・ファイル作成関連
        // 「パラメータのロードに失敗しました。」
        public const string MsgParamLoadErr = "パラメータのロードに失敗しました。";
        /// <summary>
        /// These three folder-creation failures are kept in the region for shared processing.
        /// Callers can pass them as the Message of a CommonException, and GetMessage will then show
        /// the text unchanged.
        /// </summary>
        public const string MsgCreateAppFolderErr = "アプリケーションフォルダの作成に失敗しました。";
        public const string MsgCreateTmpFolderErr = "一時フォルダの作成に失敗しました。";
        public const string MsgCreateLogFolderErr = "エラーログフォルダの作成に失敗しました。";
        #endregion
        #region 連携コマンド用
        // 引数が不正です。
        public const string MsgArgErr = "引数が不正です。ラベル貼り付け対象のDocuWorkファイルを指定してください。";
        // 指定されたファイルは存在しません。存在するDocuWorks文書(xdw)またはバインダ(xbd)を指定してください。
        public const string MsgArgFileNotFoundErr = "指定されたファイルは存在しません。\n存在するDocuWorks文書(xdw)またはバインダ(xbd)を指定してください。";
        // 指定されたファイルはDocuWorksファイルではありません。
        public const string MsgArgFileNotDwErr = "指定されたファイルはDocuWorksファイルではありません。\nDocuWorks文書(xdw)またはバインダ(xbd)を指定してください。";
        #endregion
        #endregion

        #region 確認メッセージ

        // 一致するデータがありません。
        public const string MsgDataNotFound = "一致するデータが見つかりません。";

        // 読み取り専用です。
        public const string MsgReadOnlyErr = "読み取り専用のため変更できません。";

        // 「ラベルの貼り付けを行います。よろしいですか？」
        public const string MsgConfirmInsertLabel = "ラベルの貼り付けを行います。よろしいですか？";

        // 対象のDocuWorks文書で用紙サイズが揃っていません。
        public const string MsgMixedPaperSize = "対象のDocuWorks文書は全てのページの用紙サイズや向きが同じではありません。\nこの文書にラベルの貼り付けを行うと、ラベルの大きさが異なって見えたり、ラベルがきれいに並びません。\nこのままラベルの貼り付けを行いますか？";
        #endregion

        #region 結果メッセージ
        // ラベルの貼り付けが完了しました。
        public const string MsgFinishInsertLabel = "ラベルの貼り付けが完了しました。";
        // 範囲が一致しませんが続行しますか？
        public const string MsgNotSameExtent = "範囲が一致しませんが続行しますか？";
        #endregion

        // バインダーの索引の取り込みが完了しました。
        public const string MsgFinishLoadBinder = "バインダーの索引の取り込みが完了しました。";

        /// <summary>
        /// A complete completion sentence that needs no additions. MsgReplaced further down is
        /// different: it begins with the counter word and has no number, so it only reads correctly
        /// with a count put in front of it.
        /// </summary>
        public const string MsgFinishSaveText = "保存が完了しました。";

        // 「データの取り込みが完了しました。| "
        public const string MsgFinishLoadText = "データの取り込みが完了しました。";

        // 「キャンセルされました。
        public const string MsgCanceled = "キャンセルされました。";

        // 「何件のデータを置換しました 
        public const string MsgReplaced = "件のデータを置換しました。";

        #region 共通メソッド
        /// <summary>
        /// Shows the box with no owner form, so no window's topmost state is changed. The text and
        /// any logging come from GetMessage, so the log is written before the user sees the box.
        /// </summary>
        public static void OutputError(Exception ex)
        {
            string errMsg = GetMessage(ex);
            MessageBox.Show(errMsg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// GetMessage runs before parent is touched, so logging still happens even when parent is
        /// null. The TopMost write that follows will throw in that case, so parent must not be
        /// null.
        /// </summary>
        public static void OutputError(Form parent, Exception ex)
        {
            string errMsg = GetMessage(ex);
            // Raising the form to topmost keeps it in front of other windows while the modal box
            // is up. The next line but one restores it to false after the user closes the box.
            parent.TopMost = true;
            MessageBox.Show(errMsg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            parent.TopMost = false;
        }
        /// <summary>
        /// Shows an information box with an empty caption and only an OK button. Its result is
        /// discarded, so use this overload only for notices such as completion messages.
        /// </summary>
        public static void ShowMessage(Form parent, string message)
        {
            parent.TopMost = true;
            MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            parent.TopMost = false;
        }
        /// <summary>
        /// Returns the button the user pressed so the caller can branch on it. For example, passing
        /// MsgConfirmInsertLabel with MessageBoxButtons.YesNo gives back DialogResult.Yes or
        /// DialogResult.No. The form's topmost handling is the same as in the other overloads.
        /// </summary>
        public static DialogResult ShowMessage(Form parent, string message, MessageBoxButtons button)
        {
            parent.TopMost = true;
            DialogResult dr = MessageBox.Show(message, "", button, MessageBoxIcon.Information);
            parent.TopMost = false;
            return dr;
        }

        /// <summary>
        /// Builds the text to display. A CommonException's Message is shown as is; any other
        /// exception is wrapped in the generic prefix with its Message in square brackets. For
        /// example, an exception with Message "x" becomes "エラーが発生しました。[x]".
        /// </summary>
        private static string GetMessage(Exception ex)
        {
            // Starts empty so the method still returns something if building the text fails. A
            // null ex is not a CommonException, so reading ex.Message throws; the catch below
            // swallows that and the empty string is returned.
            string ret = string.Empty;
            try
            {
                if (ex is CommonException)
                {
                    ret = ex.Message;
                }
                else
                {
                    ret = "エラーが発生しました。[" + ex.Message + "]";
                }
                // ロガーが設定されている場合は出力する
                if (CommonValue.Instance.ErrorLogger != null)
                {
                    // Writes the displayed text first and the exception object second, so each log
                    // entry begins with what the user saw.
                    CommonValue.Instance.ErrorLogger.WriteError(ret);
                    CommonValue.Instance.ErrorLogger.WriteError(ex);
                    if (ex is CommonException)
                    {
                        // Extra detail is logged only for CommonException, and only when GetInfo
                        // returns a non-empty string.
                        string info = CommonException.GetInfo(ex);
                        if (!string.IsNullOrEmpty(info))
                        {
                            CommonValue.Instance.ErrorLogger.WriteError(info);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // 何もしない
            }
            // Any failure during logging is swallowed by the catch above. Because ret is set
            // before logging starts, the user still gets the full message even when the logger
            // throws.
            return ret;
        }
        #endregion
    }
}
