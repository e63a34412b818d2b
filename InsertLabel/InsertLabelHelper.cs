/*
 * Inserts text labels into a DW document and checks a document's paper size, working each time on
 * a copy in the temporary folder. InsertLabel reads page/text pairs from a Shift_JIS CSV, builds
 * LabelArgs from the current LabelSetting through SetArgument, and runs LabelManager on the copy.
 * It then moves the result next to the original under a new name and stores that path in DWFile.
 * On each failure after the copy, the working copy is deleted and the error reaches the caller as
 * a CommonException. BackgroundWorker cancellation is checked before and after the insertion, so a
 * cancelled run produces no output file.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using LogManager;
using System.ComponentModel;

namespace InsertLabel
{
    class InsertLabelHelper
    {
        private LogMgr errLog;
        private LabelSetting setting;
        private string inputCsv;
        private string orgDwFile;
        private string destDwFile;

        /// <summary>
        /// ラベルの設定
        /// </summary>
        public LabelSetting Setting
        {
            get { return setting; }
            set { setting = value; }
        }

        /// <summary>
        /// 処理対象のCSVファイル
        /// </summary>
        public string InputCsv
        {
            get { return inputCsv; }
            set { inputCsv = value; }
        }

        /// <summary>
        /// 元になるDWファイル
        /// </summary>
        public string OriginalDWFile
        {
            get { return orgDwFile; }
            set { orgDwFile = value; }
        }

        /// <summary>
        /// ラベル挿入したでDWファイル
        /// </summary>
        public string DWFile
        {
            get { return destDwFile; }
            set { destDwFile = value; }
        }

        /// <summary>
        /// Checks that the file exists and is a DW document, then asks LabelManager for its paper
        /// size using a temporary copy. A negative size is turned into an exception carrying
        /// LabelManager's message, so a caller only receives non-negative sizes. Once the copy
        /// exists it is deleted in finally, whether the check succeeds or fails.
        /// </summary>
        public static int CheckPaperSize(string filename)
        {
            // 対象ファイルの存在チェック
            if (!File.Exists(filename))
                throw new CommonException(CommonMessage.MsgPaperSizeNotFoundErr + "file[" + filename + "]", null);

            // DW文書の存在チェック
            if (!CommonUtilities.IsDWFile(filename))
                throw new CommonException(CommonMessage.MsgPaperSizeNotDWErr + "file[" + filename + "]", null);

            string destFile = string.Empty;

            // 作業用フォルダにファイルをコピーする。
            try
            {
                destFile = CommonUtilities.CopyToTempFolder(filename);
            }
            catch (Exception err)
            {
                // The copy failure is stored as the only info entry so that UnfoldInfo can print
                // it.
                throw new CommonException(CommonMessage.MsgFileTmpCopyErr + "file[" + filename + "]", new object[] { err });
            }

            try
            {
                LabelManager labelManager = new LabelManager();
                string message = string.Empty;
                int size = labelManager.PaperSizeCheck(destFile, ref message);
                if (size < 0)
                {
                    throw new CommonException(CommonMessage.MsgPaperSizeChkErr + "[" + message + "]", null);
                }

                return size;
            }
            finally
            {
                //作業ファイルの削除
                CommonUtilities.DeleteFile(destFile, false);
            }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InsertLabelHelper()
        {
            // The logger is read from CommonValue at construction, so ErrorLogger must be set
            // before a helper is created; a later reassignment does not reach an existing helper.
            errLog = CommonValue.Instance.ErrorLogger;
        }

        /// <summary>
        /// ラベルを挿入する
        /// </summary>
        public void InsertLabel(
            ref BackgroundWorker worker,
            ref DoWorkEventArgs e)
        {
            // When cancellation is pending, e.Cancel is set and the method returns early, and in
            // that case DWFile is not assigned.
            string destFile = string.Empty;

            // 作業用フォルダにファイルをコピーする。
            try
            {
                destFile = CommonUtilities.CopyToTempFolder(OriginalDWFile);
            }
            catch (Exception err)
            {
                throw new CommonException(CommonMessage.MsgFileTmpCopyErr + "file[" + OriginalDWFile + "]", new object[] { err });
            }

            //CSVファイルからページとテキストのペアを作成
            CSVReader reader = null;
            // Holds LabelTextValue objects in CSV order and is passed as-is to
            // LabelManager.InsertLabel.
            ArrayList InputDataList = new ArrayList();
            try
            {
                // The CSV is read as Shift_JIS. Each record must be "page,text", a record holding
                // one empty field is skipped, and anything else aborts the whole run.
                reader = new CSVReader(inputCsv, Encoding.GetEncoding("Shift_JIS"));
                string[] values = null;
                int inputCounter = 0;
                // ReadFields returns null at end of file, which ends the loop.
                while ((values = reader.ReadFields(true)) != null)
                {
                    if (values.Length == 2)
                    {
                        errLog.WriteInfo("データ挿入 page[" + values[0] + "] text[" + values[1] + "]");
                        int pageValue = 0;
                        // The page must parse as a positive integer: "3" is accepted, while "0",
                        // "-1" or "abc" throws with the record's 1-based position.
                        if (Int32.TryParse(values[0], out pageValue)
                            && pageValue > 0)
                        {
                            LabelTextValue val = new LabelTextValue(pageValue, values[1]);
                            InputDataList.Add(val);
                        }
                        else
                        {
                            string errMessage = "[" + (inputCounter + 1) + "]行目の入力データが正しくありません。page[" + values[0] + "] text[" + values[1] + "]";
                            throw new CommonException(errMessage, null);
                        }
                    }
                    else if (values.Length == 1 && string.IsNullOrEmpty(values[0]))
                    {
                        //何もしない
                    }
                    else
                    {
                        //処理を終了する
                        string errMessage = "[" + (inputCounter + 1) + "]行目の入力データが正しくありません。count[" + values.Length + "]";
                        // A record with any other field count, such as three fields, aborts the
                        // run, and the message reports the count.
                        throw new CommonException(errMessage, null);
                    }

                    // Every record is counted, blank ones included, so error messages give the
                    // record's position in the file.
                    inputCounter++;
                }
            }
            catch (Exception err)
            {
                // Every read error, including the CommonExceptions thrown above, is wrapped once
                // more under the load-error message with the original as info. The working copy is
                // removed first.
                CommonUtilities.DeleteFile(destFile, false);
                throw new CommonException(CommonMessage.MsgInsertLabelLoadErr, new object[] { err });
            }
            finally
            {
                if (reader != null)
                {
                    // Closing in finally releases the CSV file on both success and failure.
                    reader.Close();
                }
            }

            try
            {
                // Cancellation is checked here after reading and again after insertion. In both
                // places the copy is removed and e.Cancel tells the worker the run was cancelled.
                if (worker.CancellationPending)
                {
                    //作業ファイルを削除
                    CommonUtilities.DeleteFile(destFile, false);
                    e.Cancel = true;
                    return;
                }

                //T3に渡す引数を作成する。
                LabelArgs args = SetArgument(setting);

                //ラベル挿入の実行
                errLog.WriteInfo("ラベル挿入処理開始 file[" + destFile + "]");
                LabelManager labelManager = new LabelManager();
                string message = string.Empty;

                // A return value of 0 means success; any other value becomes an exception carrying
                // the text LabelManager wrote into message.
                int ret = labelManager.InsertLabel(destFile, args, InputDataList, ref message, worker);

                if (worker.CancellationPending)
                {
                    //作業ファイルを削除
                    CommonUtilities.DeleteFile(destFile, false);
                    e.Cancel = true;
                    return;
                }

                if (ret != 0)
                {
                    throw new CommonException(CommonMessage.MsgInsertLabelOtherErr + "[" + message + "]", null);
                }
            }
            catch (Exception err)
            {
                CommonUtilities.DeleteFile(destFile, false);
                // CommonExceptions raised in this block pass through with their own message; only
                // other exceptions are wrapped under the insertion-error message.
                if (err is CommonException)
                    throw err;
                throw new CommonException(CommonMessage.MsgInsertLabelInsErr, new object[] { err });
            }

            //指定したフォルダに成果物を移動する
            try
            {
                // The output goes beside the original with "-ラベル挿入" before the extension, so a.dw
                // becomes a-ラベル挿入.dw. TrimEnd keeps a single backslash when the directory is a
                // drive root that already ends in one.
                string destPath = Path.GetDirectoryName(OriginalDWFile).TrimEnd('\\')
                    + @"\"
                    + Path.GetFileNameWithoutExtension(OriginalDWFile)
                    + "-ラベル挿入"
                    + Path.GetExtension(OriginalDWFile);
                // DWFile takes the path that MoveFile returns, which marks the finished file.
                DWFile = CommonUtilities.MoveFile(destFile, destPath);
            }
            catch (Exception err)
            {
                CommonUtilities.DeleteFile(destFile, false);
                throw new CommonException(CommonMessage.MsgInsertLabelMoveErr, new object[] { err });
            }
        }

        /// <summary>
        /// Translates the user's LabelSetting into the integer codes that LabelManager expects and
        /// logs each value.
        /// </summary>
        private LabelArgs SetArgument(LabelSetting setting)
        {
            LabelArgs args = new LabelArgs();
            // Right and any unknown position map to 0, and top maps to 1.
            switch (setting.StickPosition)
            {
                case StickPositionSet.right:
                default:
                    args.Position = 0;
                    break;

                case StickPositionSet.top:
                    args.Position = 1;
                    break;

            }
            errLog.WriteInfo("ラベルの場所(0→右 1→上)：" + args.Position);

            // Small through ExLarge map to 0 through 3, and an unknown size falls back to 3 like
            // ExLarge.
            switch (setting.LabelSize)
            {
                case LabelSizeSet.Small:
                    args.LabelSize = 0;
                    break;

                case LabelSizeSet.Midium:
                    args.LabelSize = 1;
                    break;

                case LabelSizeSet.Large:
                    args.LabelSize = 2;
                    break;

                case LabelSizeSet.ExLarge:
                default:
                    args.LabelSize = 3;
                    break;
            }
            errLog.WriteInfo("ラベルサイズ(0→小 1→中 2→大 3→特大)：" + args.LabelSize);

            args.LabelColor = setting.LabelColorList[setting.LabelColorIndex].BGR;
            errLog.WriteInfo("ラベルの色：" + args.LabelColor.ToString("X6"));

            // With no line color chosen, the frame takes the label color, so no separate border is
            // visible.
            if (setting.IsWithoutLineColor())
            {
                args.FramColor = args.LabelColor;
            }
            else
            {
                args.FramColor = setting.LineColorList[setting.LineColorIndex].BGR;
            }
            errLog.WriteInfo("枠の色：" + args.FramColor.ToString("X6"));

            // Font sizes are passed in tenths, so a listed size of 9 becomes 90.
            args.FontSize = setting.FontSizeList[setting.FontSizeIndex] * 10;
            errLog.WriteInfo("フォントサイズ：" + args.FontSize);

            // Only the promotional license sets Trial; every other kind clears it, including the
            // trial license.
            if (CommonValue.Instance.ProductLicense == LicenseKind.Promotional)
            {
                args.Trial = true;
            }
            else
            {
                args.Trial = false;
            }

            return args;
        }
    }
}
