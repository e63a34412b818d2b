/*
 * Reads existing index entries out of a document and converts them into InsertData items.
 * GetLabelIndex lists the labels already inserted in a file. GetBinderIndex lists a binder's page
 * titles while reporting progress and honouring cancellation. Both methods copy the file to the
 * temporary folder first, read from the copy and delete it in finally, and a copy failure is
 * wrapped in a CommonException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LogManager;

namespace InsertLabel
{
    class LoadIndexHelper
    {
        private LogMgr errLog;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadIndexHelper()
        {
            errLog = CommonValue.Instance.ErrorLogger;
        }

        public List<InsertData> GetLabelIndex(string targetFile)
        {
            List<InsertData> dataList = new List<InsertData>();
            string destFile = string.Empty;

            // 作業用フォルダにファイルをコピーする。
            try
            {
                destFile = CommonUtilities.CopyToTempFolder(targetFile);
            }
            catch (Exception err)
            {
                throw new CommonException(CommonMessage.MsgFileTmpCopyErr + "file[" + targetFile + "]", new object[] { err });
            }

            try
            {
                LabelManager labelManager = new LabelManager();
                string message = string.Empty;
                // The tabs are read from the working copy, which is deleted in the finally block.
                ArrayList labelList = labelManager.ReadLabelText(destFile, ref message);
                // A null list means extraction failed. The failure is only logged, not thrown, and
                // an empty list is returned.
                if (labelList == null)
                {
                    errLog.WriteError("挿入済ラベルのテキスト抽出に失敗しました。[" + message + "]");
                }
                else
                {
                    //挿入済ラベルを登録
                    for (int i = 0; i < labelList.Count; i++)
                    {
                        // Each entry is a RabelValue whose Page and Value become the line and the
                        // message of an InsertData.
                        RabelValue label = (RabelValue)labelList[i];
                        InsertData temp = new InsertData(label.Page, label.Value);
                        dataList.Add(temp);
                    }
                }
            }
            finally
            {
                //作業ファイルの削除
                CommonUtilities.DeleteFile(destFile, false);
            }
            return dataList;
        }

        public List<InsertData> GetBinderIndex(string targetFile, ref System.ComponentModel.BackgroundWorker worker)
        {
            List<InsertData> dataList = new List<InsertData>();
            BinderInfoList binderList = new BinderInfoList();
            string message = string.Empty;
            string destFile = string.Empty;

            // 作業用フォルダにファイルをコピーする。
            try
            {
                destFile = CommonUtilities.CopyToTempFolder(targetFile);
            }
            catch (Exception err)
            {
                throw new CommonException(CommonMessage.MsgFileTmpCopyErr + "file[" + targetFile + "]", new object[] { err });
            }

            try
            {
                int ret = binderList.Init(destFile, ref message);

                // Cancellation returns null rather than an empty list, and the finally block still
                // deletes the copy.
                if (worker.CancellationPending)
                    return null;

                // A non-zero Init result is an error whose text Init wrote into message.
                if (ret != 0)
                {
                    throw new CommonException(CommonMessage.MsgLoadBinderIndexErr + "[" + message + "]", null);
                }
                else
                {
                    for (int i = 0; i < binderList.Count; i++)
                    {
                        errLog.WriteInfo("バインダー索引取り込み page[" + binderList[i].Page + "] text[" + binderList[i].Title + "]");
                        InsertData data = new InsertData(binderList[i].Page, binderList[i].Title);
                        dataList.Add(data);

                        // Progress is the percentage of entries done: the 2nd of 4 reports 50, and
                        // the last entry reports 100.
                        worker.ReportProgress((i + 1) * 100 / binderList.Count);

                        if (worker.CancellationPending)
                            return null;
                    }
                }
            }
            finally
            {
                //作業ファイルの削除
                CommonUtilities.DeleteFile(destFile, false);
            }

            return dataList;

        }
    }
}
