/*
 * Shows a DW document in a viewer control next to an editable table of page and text rows, and
 * inserts labels from that table into the document. Rows come from labels already in the file when
 * the form loads, from the binder index, or from CSV and Excel files; they can also be saved,
 * copied, pasted, searched and replaced. Each long job runs on its own BackgroundWorker through
 * RunWorker, which opens a modal progress dialog, starts the worker once the dialog is shown, and
 * returns the completion arguments after the shared completion handler closes the dialog. Excel
 * data is always converted through a temporary Shift_JIS CSV by an external converter process.
 * Viewer zoom and corner are read from ParameterManager on load and written back on close, and the
 * View menu's item order is used to map clicks to zoom indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace InsertLabel
{
    /// <summary>
    /// メイン画面：DWファイルをビューワに表示し、ラベルの表と設定からラベルを挿入する
    /// </summary>
    public partial class FormInsertLabel : Form
    {
        /// <summary>
        /// 設定ファイルでのビューワ設定のキーの頭
        /// </summary>
        private const string ViewerParameterKey = "Viewer";

        /// <summary>
        /// 表示・挿入対象のDWファイル
        /// </summary>
        private string dwFilePath;

        /// <summary>
        /// ラベルの設定
        /// </summary>
        private LabelSetting labelSetting = new LabelSetting();

        /// <summary>
        /// ビューワの設定
        /// </summary>
        private ViewerSetting viewerSetting = new ViewerSetting();

        /// <summary>
        /// 実行中の処理の進捗ダイアログと結果
        /// </summary>
        private FormProgress progressForm;
        /// <summary>
        /// Set by Worker_RunWorkerCompleted and read by RunWorker once the progress dialog has
        /// closed; progressForm is non-null only while that dialog is open, which is what the
        /// progress and completion handlers test.
        /// </summary>
        private RunWorkerCompletedEventArgs workerResult;

        /// <summary>
        /// 表示・挿入対象のDWファイル
        /// </summary>
        public string DwFilePath
        {
            // FormInsertLabel_Load reads this path for the title, the viewer and the initial
            // table, so it has to be assigned before the form is shown.
            get { return dwFilePath; }
            set { dwFilePath = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormInsertLabel()
        {
            // Designer controls must exist first, because the menus and combo boxes are filled
            // below.
            InitializeComponent();

            // 表示倍率・表示位置のメニュー
            foreach (int zoom in viewerSetting.PageZoom.ZoomTable)
            {
                // One item per entry of ZoomTable, appended after menuZoomSeparator;
                // menuZoom_Click and ApplyViewerSetting find an entry's ZoomTable index by its
                // distance from that separator, so nothing may be inserted between them.
                ToolStripMenuItem item = new ToolStripMenuItem(zoom + "%");
                item.Click += new EventHandler(this.menuZoom_Click);
                menuView.DropDownItems.Add(item);
            }
            // The separator and the position submenu come after the zoom items, so they do not
            // shift the zoom item indexes.
            menuView.DropDownItems.Add(new ToolStripSeparator());
            menuView.DropDownItems.Add(menuPosition);
            // The submenu index of each name is cast directly to PositionSet in
            // menuPosition_Click, so this order has to match the order of that enum's values.
            foreach (string name in new string[] { "左上", "左下", "右上", "右下" })
            {
                ToolStripMenuItem item = new ToolStripMenuItem(name);
                item.Click += new EventHandler(this.menuPosition_Click);
                menuPosition.DropDownItems.Add(item);
            }

            // ラベルの設定
            SetColorItems(cmbLabelColor, labelSetting.GetLabelColorListNames(), labelSetting.LabelColorList);
            SetColorItems(cmbLineColor, labelSetting.GetLineColorListNames(), labelSetting.LineColorList);
            cmbFontSize.Items.AddRange(labelSetting.GetFontSizeListString());
            // Setting SelectedIndex raises SelectedIndexChanged, wired by InitializeComponent, so
            // LabelSetting_Changed writes each same value back into labelSetting.
            cmbPosition.SelectedIndex = (int)labelSetting.StickPosition;
            cmbSize.SelectedIndex = (int)labelSetting.LabelSize;
            cmbLabelColor.SelectedIndex = labelSetting.LabelColorIndex;
            cmbLineColor.SelectedIndex = labelSetting.LineColorIndex;
            cmbFontSize.SelectedIndex = labelSetting.FontSizeIndex;
        }

        /// <summary>
        /// 色の名前と色見本をコンボボックスに設定する
        /// </summary>
        private static void SetColorItems(ImageListComboBox combo, string[] names, List<ColorSet> colors)
        {
            // One 16x16 swatch per ColorSet, in list order, so swatch n sits at the same position
            // as name n added afterwards.
            foreach (ColorSet cs in colors)
            {
                Bitmap bmp = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // BGR holds red in its low byte, green in the next and blue in the third; for
                    // example 0x0080FF gives red 255, green 128, blue 0.
                    g.Clear(Color.FromArgb(cs.BGR & 0xff, (cs.BGR >> 8) & 0xff, (cs.BGR >> 16) & 0xff));
                    // A 15x15 outline on a 16x16 bitmap draws along its edge pixels, so light
                    // colors still show a border.
                    g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                }
                combo.Images.Images.Add(bmp);
            }
            combo.Items.AddRange(names);
        }

        private void FormInsertLabel_Load(object sender, EventArgs e)
        {
            // Title is the application name plus only the file name part of dwFilePath.
            this.Text = CommonValue.Instance.AppName + " - " + Path.GetFileName(dwFilePath);
            dwViewer.FilePath = dwFilePath;

            // ビューワの設定を設定ファイルから復元
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string key in viewerSetting.GetSettings().Keys)
            {
                // Stored keys are ViewerParameterKey, a space and the setting key; only keys
                // GetSettings reports are looked up, and those with no stored value are left out,
                // so SetSettings receives only what was saved.
                string value = ParameterManager.Instance.GetParameter(ViewerParameterKey + " " + key);
                if (value != null)
                {
                    settings.Add(key, value);
                }
            }
            viewerSetting.SetSettings(settings);
            // Pushes the restored zoom and corner into the viewer and sets the menu checks before
            // the user sees the form.
            ApplyViewerSetting();

            // 挿入済みのラベルを表に表示
            try
            {
                // Labels already in the file replace any rows; a failure is reported but the form
                // still opens, with an empty table.
                AddRows(new LoadIndexHelper().GetLabelIndex(dwFilePath), true);
            }
            catch (Exception ex)
            {
                CommonMessage.OutputError(this, ex);
            }
        }

        private void FormInsertLabel_FormClosed(object sender, FormClosedEventArgs e)
        {
            // ビューワの設定を設定ファイルに保存
            foreach (KeyValuePair<string, string> p in viewerSetting.GetSettings())
            {
                // Writes every current viewer setting under the same prefixed keys that
                // FormInsertLabel_Load reads, then saves the configuration file.
                ParameterManager.Instance.SetParameter(ViewerParameterKey + " " + p.Key, p.Value);
            }
            ParameterManager.Instance.SaveFile(CommonValue.Instance.ConfFileName);
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 表

        /// <summary>
        /// 表に行を追加する
        /// </summary>
        private void AddRows(List<InsertData> dataList, bool clearTable)
        {
            if (clearTable)
            {
                // With clearTable false the new rows are appended after the existing ones, which
                // is how the append menu items work.
                dgvLabel.Rows.Clear();
            }
            foreach (InsertData data in dataList)
            {
                // Page goes to colPage, whose ValueType is int, and text goes to colText, so
                // GetRows can read the page back as an int.
                dgvLabel.Rows.Add(data.Line, data.Message);
            }
        }

        /// <summary>
        /// 表の行（空行を除く）。ページが空なら0
        /// </summary>
        private List<InsertData> GetRows()
        {
            List<InsertData> list = new List<InsertData>();
            foreach (DataGridViewRow row in dgvLabel.Rows)
            {
                // The placeholder row the grid shows for adding rows is never returned.
                if (row.IsNewRow) continue;
                string text = row.Cells[colText.Index].Value as string;
                object page = row.Cells[colPage.Index].Value;
                // A row counts as empty only when the page is null and the text is null or empty;
                // a row with text "abc" and no page becomes (0, "abc").
                if (page == null && string.IsNullOrEmpty(text)) continue;
                // A page that is not an int, such as null, becomes 0, and null text becomes an
                // empty string, so callers never see null messages.
                list.Add(new InsertData(page is int ? (int)page : 0, text ?? string.Empty));
            }
            return list;
        }

        private void dgvLabel_CurrentCellChanged(object sender, EventArgs e)
        {
            // 選択行のページをビューワに表示
            if (dgvLabel.CurrentCell != null && dgvLabel.CurrentRow.Cells[colPage.Index].Value is int page && page > 0)
            {
                dwViewer.Page = page;
            }
        }

        private void LabelSetting_Changed(object sender, EventArgs e)
        {
            // All five combo boxes share this handler; sender picks the field, and any sender
            // other than the first four is treated as cmbFontSize.
            if (sender == cmbPosition)
            {
                // The combo's item order has to match the StickPositionSet values, since the index
                // is cast directly; the same holds for cmbSize and LabelSizeSet.
                labelSetting.StickPosition = (StickPositionSet)cmbPosition.SelectedIndex;
            }
            else if (sender == cmbSize)
            {
                labelSetting.LabelSize = (LabelSizeSet)cmbSize.SelectedIndex;
            }
            else if (sender == cmbLabelColor)
            {
                labelSetting.LabelColorIndex = cmbLabelColor.SelectedIndex;
            }
            else if (sender == cmbLineColor)
            {
                labelSetting.LineColorIndex = cmbLineColor.SelectedIndex;
            }
            else
            {
                labelSetting.FontSizeIndex = cmbFontSize.SelectedIndex;
            }
        }

        #endregion

        #region バックグラウンド処理

        /// <summary>
        /// 進捗ダイアログを出して処理を実行し、終わったら結果を返す
        /// </summary>
        private RunWorkerCompletedEventArgs RunWorker(BackgroundWorker worker, object data, TransactionKind kind)
        {
            // Cleared first so a result from an earlier run is never returned for this one.
            workerResult = null;
            // ShowDialog blocks here until Worker_RunWorkerCompleted closes the dialog, and the
            // modal dialog keeps the user from editing the form while the worker reads shared
            // fields such as labelSetting and dwFilePath.
            using (progressForm = new FormProgress(kind))
            {
                progressForm.CancelRequested += new EventHandler<CancelEventArgs>(this.Progress_CancelRequested);
                // The worker starts only once the dialog is shown, so progressForm is already set
                // when the first progress or completion event arrives, and the dialog cannot miss
                // the completion that closes it.
                progressForm.Shown += delegate { worker.RunWorkerAsync(data); };
                progressForm.ShowDialog(this);
            }
            // Reset after disposal so late progress events see null and skip the disposed dialog.
            progressForm = null;
            return workerResult;
        }

        private void Progress_CancelRequested(object sender, CancelEventArgs e)
        {
            // e.kind identifies which worker to cancel; each worker then sees CancellationPending
            // only if its own DoWork code checks it.
            switch (e.kind)
            {
                case TransactionKind.InsertLabel:
                    bwInsertLabel.CancelAsync();
                    break;
                case TransactionKind.BinderInfo:
                    bwLoadBinderIndex.CancelAsync();
                    break;
                case TransactionKind.LoadFile:
                    bwLoadFile.CancelAsync();
                    break;
                case TransactionKind.SaveFile:
                    bwSaveFile.CancelAsync();
                    break;
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (progressForm != null)
            {
                progressForm.Percent = e.ProgressPercentage;
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stored before Close, so RunWorker has the result as soon as ShowDialog returns.
            workerResult = e;
            if (progressForm != null)
            {
                progressForm.Close();
            }
        }

        /// <summary>
        /// 処理の結果を表示する。正常終了ならtrue
        /// </summary>
        private bool ShowWorkerResult(RunWorkerCompletedEventArgs result)
        {
            // Error is tested before Cancelled, and callers read result.Result only when this
            // returns true, because RunWorkerCompletedEventArgs.Result throws when the work failed
            // or was cancelled.
            if (result.Error != null)
            {
                CommonMessage.OutputError(this, result.Error);
                return false;
            }
            if (result.Cancelled)
            {
                CommonMessage.ShowMessage(this, CommonMessage.MsgCanceled);
                return false;
            }
            return true;
        }

        #endregion

        #region ラベル挿入

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // Every check below throws a CommonException that the catch at the end reports, so the
            // first failing check stops the insert before any file work starts.
            try
            {
                if (string.IsNullOrEmpty(dwFilePath) || !File.Exists(dwFilePath))
                {
                    throw new CommonException(CommonMessage.MsgInsertTargetErr, null);
                }
                List<InsertData> dataList = GetRows();
                if (dataList.Count == 0)
                {
                    throw new CommonException(CommonMessage.MsgInsertTextErr, null);
                }
                // The count is checked after empty rows are dropped by GetRows, so only filled
                // rows count toward CommonValue.MaxLabelCount.
                if (dataList.Count > CommonValue.MaxLabelCount)
                {
                    throw new CommonException(CommonMessage.MsgLabelMaxCountErr, null);
                }
                foreach (InsertData data in dataList)
                {
                    // Text pasted or loaded from files can bypass the column's MaxInputLength, so
                    // the length is checked again here.
                    if (data.Message.Length > CommonValue.MaxInputLength)
                    {
                        throw new CommonException(CommonMessage.MsgTextMaxLengthErr, null);
                    }
                }
                if (cmbLabelColor.SelectedIndex < 0)
                {
                    throw new CommonException(CommonMessage.MsgLabelColorErr, null);
                }
                if (cmbLineColor.SelectedIndex < 0)
                {
                    throw new CommonException(CommonMessage.MsgLineColorErr, null);
                }
                if (cmbFontSize.SelectedIndex < 0)
                {
                    throw new CommonException(CommonMessage.MsgFontSizeErr, null);
                }

                // 用紙サイズの混在
                if (InsertLabelHelper.CheckPaperSize(dwFilePath) == 1
                    && CommonMessage.ShowMessage(this, CommonMessage.MsgMixedPaperSize, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                if (CommonMessage.ShowMessage(this, CommonMessage.MsgConfirmInsertLabel, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // InsertData serves as its own comparer, so the rows reach the worker in its sort
                // order rather than table order; the table itself is not reordered.
                dataList.Sort(new InsertData());
                InsertLabelWorkerData workerData = new InsertLabelWorkerData();
                workerData.Arg.DataList = dataList;
                // Only after a successful run is result.Result read, and the name of the file the
                // helper produced is shown.
                RunWorkerCompletedEventArgs result = RunWorker(bwInsertLabel, workerData, TransactionKind.InsertLabel);
                if (ShowWorkerResult(result))
                {
                    workerData = (InsertLabelWorkerData)result.Result;
                    CommonMessage.ShowMessage(this, CommonMessage.MsgFinishInsertLabel + "\n" + workerData.Result.CompletedFilename);
                }
            }
            catch (Exception ex)
            {
                CommonMessage.OutputError(this, ex);
            }
        }

        private void bwInsertLabel_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            InsertLabelWorkerData workerData = (InsertLabelWorkerData)e.Argument;
            // The rows are passed to InsertLabelHelper through a temporary CSV in the same format
            // WriteCsv uses for saving.
            string csv = CommonUtilities.GetTempFile("csv");
            try
            {
                WriteCsv(csv, workerData.Arg.DataList);

                InsertLabelHelper helper = new InsertLabelHelper();
                helper.Setting = labelSetting;
                helper.InputCsv = csv;
                helper.OriginalDWFile = dwFilePath;
                // The helper gets the worker and the event arguments by reference so it can report
                // progress and set cancellation on the same DoWork call.
                helper.InsertLabel(ref worker, ref e);
                workerData.Result.CompletedFilename = helper.DWFile;
                e.Result = workerData;
            }
            finally
            {
                // The temporary CSV is deleted whether the insert succeeds, fails or is cancelled.
                CommonUtilities.DeleteFile(csv, false);
            }
        }

        #endregion

        #region バインダー索引

        private void menuLoadBinder_Click(object sender, EventArgs e)
        {
            LoadBinderIndexWorkerData workerData = new LoadBinderIndexWorkerData();
            workerData.Arg.Filename = dwFilePath;
            // Both binder menu items share this handler; only menuLoadBinder replaces the table,
            // the other appends.
            workerData.Arg.ClearTable = sender == menuLoadBinder;
            RunWorkerCompletedEventArgs result = RunWorker(bwLoadBinderIndex, workerData, TransactionKind.BinderInfo);
            if (ShowWorkerResult(result))
            {
                workerData = (LoadBinderIndexWorkerData)result.Result;
                AddRows(workerData.Result.DataList, workerData.Result.ClearTable);
                CommonMessage.ShowMessage(this, CommonMessage.MsgFinishLoadBinder);
            }
        }

        private void bwLoadBinderIndex_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            LoadBinderIndexWorkerData workerData = (LoadBinderIndexWorkerData)e.Argument;
            // GetBinderIndex also receives the worker, so it can report progress and check for
            // cancellation.
            workerData.Result.DataList = new LoadIndexHelper().GetBinderIndex(workerData.Arg.Filename, ref worker);
            workerData.Result.ClearTable = workerData.Arg.ClearTable;
            // A null list from the helper is treated as a cancellation, so the UI shows the
            // cancelled message instead of reading Result.
            if (workerData.Result.DataList == null)
            {
                e.Cancel = true;
                return;
            }
            e.Result = workerData;
        }

        #endregion

        #region データファイルの取り込み・保存

        private void menuLoadFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Excel・CSVファイル (*.xls;*.xlsx;*.csv)|*.xls;*.xlsx;*.csv|すべてのファイル (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only menuLoadFile replaces the table; menuLoadFileAppend shares this handler
                    // and appends.
                    LoadDataFile(dialog.FileName, sender == menuLoadFile);
                }
            }
        }

        /// <summary>
        /// データファイル(CSV, xls, xlsx)を表に取り込む
        /// </summary>
        private void LoadDataFile(string filename, bool clearTable)
        {
            // Extensions are checked on the UI thread before any worker starts, so a wrong file
            // type only shows a message.
            if (!CommonUtilities.IsCSVFile(filename) && !CommonUtilities.IsExcelFile(filename, true))
            {
                CommonMessage.ShowMessage(this, CommonMessage.MsgXlsxSelectErr);
                return;
            }
            LoadFileWorkerData workerData = new LoadFileWorkerData();
            workerData.Arg.Filename = filename;
            // Reading stops once this many valid rows are collected; any later lines in the file
            // are not read.
            workerData.Arg.MaxLine = CommonValue.MaxLabelCount;
            workerData.Arg.ClearTable = clearTable;
            RunWorkerCompletedEventArgs result = RunWorker(bwLoadFile, workerData, TransactionKind.LoadFile);
            if (ShowWorkerResult(result))
            {
                workerData = (LoadFileWorkerData)result.Result;
                AddRows(workerData.Result.DataList, workerData.Result.ClearTable);
                CommonMessage.ShowMessage(this, CommonMessage.MsgFinishLoadText);
            }
        }

        private void bwLoadFile_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            LoadFileWorkerData workerData = (LoadFileWorkerData)e.Argument;
            string csv = workerData.Arg.Filename;
            // isExcel is fixed before csv is replaced by the temporary path, so the finally block
            // deletes only a temporary file and never the user's own CSV.
            bool isExcel = CommonUtilities.IsExcelFile(csv, true);
            try
            {
                if (isExcel)
                {
                    // Excelは一時CSVに変換してから読む
                    try
                    {
                        csv = CommonUtilities.GetTempFile("csv");
                    }
                    catch (Exception err)
                    {
                        // A failure to create the temporary file gets its own message, separate
                        // from a failed conversion.
                        throw new CommonException(CommonMessage.MsgExcelConvTmpErr, err);
                    }
                    // A non-zero exit code or a missing output file both count as a failed
                    // conversion.
                    if (RunConverter("toCSV", workerData.Arg.Filename, csv) != 0 || !File.Exists(csv))
                    {
                        throw new CommonException(CommonMessage.MsgExcelConvErr, workerData.Arg.Filename);
                    }
                }

                List<InsertData> dataList = new List<InsertData>();
                CSVReader reader = null;
                int line = 0;
                try
                {
                    reader = new CSVReader(csv, Encoding.GetEncoding("Shift_JIS"));
                    string[] values;
                    // The row limit is checked before each read, so once MaxLine rows are
                    // collected the next record is not read at all.
                    while (dataList.Count < workerData.Arg.MaxLine && (values = reader.ReadFields(true)) != null)
                    {
                        // line counts every record read, including blank ones, so error messages
                        // give the record number in the file.
                        line++;
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // A blank record comes back as one empty field and is skipped without
                        // counting toward MaxLine.
                        if (values.Length == 1 && string.IsNullOrEmpty(values[0]))
                        {
                            continue;
                        }
                        int page;
                        // Accepted records are "page" or "page,text" with a positive integer page:
                        // "3,Hello" becomes (3, "Hello"), "5" becomes (5, ""), while "0,x", "a,b"
                        // and "1,b,c" all raise an error.
                        if (values.Length > 2 || !int.TryParse(values[0], out page) || page <= 0)
                        {
                            throw new CommonException(CommonMessage.MsgLoadDataErr + "\n[" + line + "]行目の入力データが正しくありません。", string.Join(",", values));
                        }
                        dataList.Add(new InsertData(page, CommonUtilities.GetTrimmedString(values.Length > 1 ? values[1] : string.Empty)));
                    }
                }
                catch (CommonException)
                {
                    // Validation errors already carry the line number and are passed on unchanged
                    // instead of being wrapped again.
                    throw;
                }
                catch (Exception err)
                {
                    // Other failures happen while reading the record that was not yet counted,
                    // hence line + 1.
                    throw new CommonException(CommonMessage.MsgLoadDataErr + "\n[" + (line + 1) + "]行目", err);
                }
                finally
                {
                    if (reader != null)
                    {
                        // The reader is closed on success, error and cancellation alike, before
                        // the temporary file can be deleted.
                        reader.Close();
                    }
                }
                workerData.Result.DataList = dataList;
                workerData.Result.ClearTable = workerData.Arg.ClearTable;
                e.Result = workerData;
            }
            finally
            {
                if (isExcel)
                {
                    CommonUtilities.DeleteFile(csv, false);
                }
            }
        }

        private void menuSaveFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSVファイル (*.csv)|*.csv|Excelファイル (*.xls)|*.xls";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SaveTable(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// 表をCSVまたはxlsに保存する
        /// </summary>
        private void SaveTable(string filename)
        {
            // Unlike loading, the Excel check passes false here, and the dialog offers only CSV
            // and xls as save targets.
            if (!CommonUtilities.IsCSVFile(filename) && !CommonUtilities.IsExcelFile(filename, false))
            {
                CommonMessage.ShowMessage(this, CommonMessage.MsgXlsSelectErr);
                return;
            }
            SaveFileWorkerData workerData = new SaveFileWorkerData();
            workerData.Arg.Filename = filename;
            // Rows are collected on the UI thread before the worker starts, since the worker must
            // not touch the grid.
            workerData.Arg.DataList = GetRows();
            if (ShowWorkerResult(RunWorker(bwSaveFile, workerData, TransactionKind.SaveFile)))
            {
                CommonMessage.ShowMessage(this, CommonMessage.MsgFinishSaveText);
            }
        }

        private void bwSaveFile_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveFileWorkerData workerData = (SaveFileWorkerData)e.Argument;
            string filename = workerData.Arg.Filename;
            bool isExcel = CommonUtilities.IsExcelFile(filename, false);
            // For Excel the table is written to a temporary CSV and converted; for CSV it is
            // written straight to the chosen file.
            string csv = isExcel ? CommonUtilities.GetTempFile("csv") : filename;
            try
            {
                WriteCsv(csv, workerData.Arg.DataList);
                if (isExcel && RunConverter("toXLS", csv, filename) != 0)
                {
                    throw new CommonException(CommonMessage.MsgExcelConvErr, filename);
                }
                e.Result = workerData;
            }
            catch (CommonException err)
            {
                // Converter failures keep their own message after the CSV save error text; any
                // other exception is wrapped with the save error alone.
                throw new CommonException(CommonMessage.MsgCreateCsvErr + "\n" + err.Message, err);
            }
            catch (Exception err)
            {
                throw new CommonException(CommonMessage.MsgCreateCsvErr, err);
            }
            finally
            {
                if (isExcel)
                {
                    // Only the temporary CSV is removed; when saving as CSV the written file is
                    // the user's target and stays.
                    CommonUtilities.DeleteFile(csv, false);
                }
            }
        }

        /// <summary>
        /// ページ,テキスト の行をShift_JISのCSVに書く
        /// </summary>
        private static void WriteCsv(string filename, List<InsertData> dataList)
        {
            using (StreamWriter writer = new StreamWriter(CommonUtilities.CreateFileStream(filename), Encoding.GetEncoding("Shift_JIS")))
            {
                foreach (InsertData data in dataList)
                {
                    // Each row is written as page, comma, field, CRLF; the page is written as a
                    // bare number.
                    writer.Write(data.Line + "," + CsvField(data.Message) + "\r\n");
                }
            }
        }

        private static string CsvField(string value)
        {
            // Fields are quoted only when they contain a comma, a quote, CR or LF; inner quotes
            // are doubled, so He said "hi" becomes "He said ""hi""".
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// xlscsvConverter.exe でExcelとCSVを変換する（シート1、A1から最大ラベル数の行と2列）
        /// </summary>
        /// <returns>変換プログラムの終了コード</returns>
        private static int RunConverter(string mode, string source, string destination)
        {
            using (Process process = new Process())
            {
                // The converter is expected next to the application, in
                // CommonValue.Instance.ExeDir.
                process.StartInfo.FileName = Path.Combine(CommonValue.Instance.ExeDir, "xlscsvConverter.exe");
                // Paths are wrapped in quotes so names with spaces stay single arguments; for
                // example toCSV with a.xlsx and t.csv gives: toCSV InsertLabel "a.xlsx" "t.csv" 1,
                // then the maximum label count, then 2.
                process.StartInfo.Arguments = mode + " InsertLabel \"" + source + "\" \"" + destination + "\" 1 " + CommonValue.MaxLabelCount + " 2";
                process.StartInfo.UseShellExecute = false;
                // The worker thread waits here until the converter exits, and callers treat any
                // non-zero exit code as failure.
                process.Start();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        #endregion

        #region 検索・置換

        private void menuSearch_Click(object sender, EventArgs e)
        {
            // The search window is modeless and reports back through events; menuReplace opens it
            // in replace mode, menuSearch in search mode.
            FormSearch search = new FormSearch(sender == menuReplace ? MODE.REPLACE : MODE.SEARCH);
            search.SearchNext += new EventHandler<SearchEventArgs>(this.Search_SearchNext);
            search.Replace += new EventHandler<ReplaceEventArgs>(this.Search_Replace);
            search.Show(this);
        }

        private void Search_SearchNext(object sender, SearchEventArgs e)
        {
            try
            {
                SearchUtilities.Search(dgvLabel, e.key);
            }
            catch (CommonException ex)
            {
                // CommonException messages from the search are shown as plain messages rather than
                // as errors.
                CommonMessage.ShowMessage(this, ex.Message);
            }
        }

        private void Search_Replace(object sender, ReplaceEventArgs e)
        {
            try
            {
                if (e.isAll)
                {
                    // Replace-all reports how many replacements were made; a single replace shows
                    // nothing on success.
                    int count = SearchUtilities.ReplaceAll(dgvLabel, e.searchKey, e.replaceKey);
                    CommonMessage.ShowMessage(this, count + CommonMessage.MsgReplaced);
                }
                else
                {
                    SearchUtilities.Replace(dgvLabel, e.searchKey, e.replaceKey);
                }
            }
            catch (CommonException ex)
            {
                CommonMessage.ShowMessage(this, ex.Message);
            }
        }

        #endregion

        #region コピー・貼り付け

        /// <summary>
        /// 選択セルを左上から順に並べ、ひとつの矩形ならその範囲を返す。矩形でなければメッセージを出してfalse
        /// </summary>
        private bool GetSelectedBlock(out int top, out int left, out int rows, out int cols)
        {
            List<DataGridViewCell> cells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in dgvLabel.SelectedCells)
            {
                cells.Add(cell);
            }
            // The out values must be assigned even when nothing is selected.
            top = left = rows = cols = 0;
            if (cells.Count == 0)
            {
                return false;
            }
            // The check below needs the cells in row-then-column order, so after sorting the first
            // cell is the top-left and the last is the bottom-right.
            cells.Sort(new CellComparer());
            top = cells[0].RowIndex;
            left = cells[0].ColumnIndex;
            DataGridViewCell last = cells[cells.Count - 1];
            rows = last.RowIndex - top + 1;
            cols = last.ColumnIndex - left + 1;
            // A block needs exactly rows*cols cells: selecting rows 2-3 of both columns gives top
            // 2, left 0, rows 2, cols 2 and four cells, while an L shape of three cells fails
            // here; cols <= 0 means the last cell is left of the first.
            bool isBlock = cols > 0 && cells.Count == rows * cols;
            for (int i = 0; isBlock && i < cells.Count; i++)
            {
                // Cell i must sit at row top + i / cols and column left + i % cols; in the 2x2
                // example, i = 3 must be row 3, column 1.
                isBlock = cells[i].RowIndex == top + i / cols && cells[i].ColumnIndex == left + i % cols;
            }
            if (!isBlock)
            {
                CommonMessage.ShowMessage(this, CommonMessage.MsgMultiSelectErr);
            }
            return isBlock;
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            int top, left, rows, cols;
            if (!GetSelectedBlock(out top, out left, out rows, out cols))
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            for (int r = top; r < top + rows; r++)
            {
                for (int c = left; c < left + cols; c++)
                {
                    string value = ClipboardUtilities.GetStringCellValue(dgvLabel[c, r]);
                    // 改行を含むセルは引用符で囲み、セル内の改行はLFにする（行の区切りはCRLF）
                    if (value.Contains("\n"))
                    {
                        // A cell "a\r\nb" is copied as "a\nb" in quotes, so its inner line break
                        // cannot be mistaken for the CRLF that ends a row.
                        value = "\"" + value.Replace("\r\n", "\n").Replace("\"", "\"\"") + "\"";
                    }
                    text.Append(value);
                    // Columns are separated by tabs and each row ends with CRLF.
                    text.Append(c < left + cols - 1 ? "\t" : "\r\n");
                }
            }
            Clipboard.SetDataObject(text.ToString(), true);
        }

        private void menuPaste_Click(object sender, EventArgs e)
        {
            // A null clipboard result stops the paste before the selection is checked.
            string[][] values = ClipboardUtilities.GetClipboard();
            int top, left, rows, cols;
            if (values == null)
            {
                return;
            }
            if (!GetSelectedBlock(out top, out left, out rows, out cols))
            {
                return;
            }
            int width = 0;
            foreach (string[] row in values)
            {
                width = Math.Max(width, row.Length);
            }
            // A single selected cell is an anchor and takes the whole clipboard without asking; a
            // larger selection that differs in row count or widest row asks first, and the paste
            // still begins at its top-left cell.
            if (rows * cols > 1 && (rows != values.Length || cols != width)
                && CommonMessage.ShowMessage(this, CommonMessage.MsgNotSameExtent, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            for (int i = 0; i < values.Length; i++)
            {
                int r = top + i;
                // Rows past CommonValue.MaxLabelCount are dropped, which keeps pasting from
                // growing the table beyond the insert limit.
                if (r >= CommonValue.MaxLabelCount)
                {
                    break;
                }
                // 足りない行を追加
                while (r >= dgvLabel.Rows.Count - (dgvLabel.AllowUserToAddRows ? 1 : 0))
                {
                    dgvLabel.Rows.Add();
                }
                // Clipboard columns beyond the grid's last column are dropped.
                for (int j = 0; j < values[i].Length && left + j < dgvLabel.ColumnCount; j++)
                {
                    DataGridViewCell cell = dgvLabel[left + j, r];
                    if (cell.ReadOnly)
                    {
                        continue;
                    }
                    string value = CommonUtilities.GetTrimmedString(values[i][j]);
                    int page;
                    if (cell.ColumnIndex == colPage.Index)
                    {
                        // Pasted text that is not an integer leaves the page cell empty, which
                        // GetRows later reads as page 0.
                        cell.Value = int.TryParse(value, out page) ? (object)page : null;
                    }
                    else
                    {
                        cell.Value = value;
                    }
                }
            }
            // Pasted text may contain line breaks, and the text column wraps, so row heights are
            // recalculated once after the whole paste.
            dgvLabel.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
        }

        #endregion

        #region ビューワの設定

        private void menuZoom_Click(object sender, EventArgs e)
        {
            if (sender == menuZoomWidth)
            {
                viewerSetting.PageZoom.Zoom = ZoomSet.ZoomWithWidth;
            }
            else if (sender == menuZoomPage)
            {
                viewerSetting.PageZoom.Zoom = ZoomSet.ZoomWithPage;
            }
            else
            {
                viewerSetting.PageZoom.Zoom = ZoomSet.SpecificZoom;
                // With items ordered as width, page, separator and then the zoom values, the item
                // at index 5 gives 5 - 2 - 1 = 2, the third entry of ZoomTable.
                viewerSetting.PageZoom.ZoomIndex = menuView.DropDownItems.IndexOf((ToolStripItem)sender) - menuView.DropDownItems.IndexOf(menuZoomSeparator) - 1;
            }
            ApplyViewerSetting();
        }

        private void menuPosition_Click(object sender, EventArgs e)
        {
            // The clicked item's position in the submenu is the PositionSet value, following the
            // name order set in the constructor.
            viewerSetting.PagePosition = (PositionSet)menuPosition.DropDownItems.IndexOf((ToolStripItem)sender);
            ApplyViewerSetting();
        }

        /// <summary>
        /// ビューワに倍率と表示位置を設定し、メニューのチェックを合わせる
        /// </summary>
        private void ApplyViewerSetting()
        {
            PageViewZoom zoom = viewerSetting.PageZoom;
            // Zoom mode and corner are passed to the viewer as the int values of the enums, so the
            // enums must match the numbers the viewer control expects.
            dwViewer.ZoomMode = (int)zoom.Zoom;
            dwViewer.ZoomPercent = zoom.ZoomValue;
            dwViewer.ViewCorner = (int)viewerSetting.PagePosition;

            // Same offset as in menuZoom_Click: the first zoom value item follows the separator.
            int first = menuView.DropDownItems.IndexOf(menuZoomSeparator) + 1;
            menuZoomWidth.Checked = zoom.Zoom == ZoomSet.ZoomWithWidth;
            menuZoomPage.Checked = zoom.Zoom == ZoomSet.ZoomWithPage;
            for (int i = 0; i < zoom.ZoomTable.Length; i++)
            {
                ((ToolStripMenuItem)menuView.DropDownItems[first + i]).Checked = zoom.Zoom == ZoomSet.SpecificZoom && i == zoom.ZoomIndex;
            }
            for (int i = 0; i < menuPosition.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)menuPosition.DropDownItems[i]).Checked = i == (int)viewerSetting.PagePosition;
            }
        }

        #endregion
    }
}
