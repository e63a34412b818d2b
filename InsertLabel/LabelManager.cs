/*
 * Adds labels built from a text list to the pages of a DocuWorks file through the Xdwapi toolkit,
 * removes earlier labels and reads their texts back. A label is an XDWANN_FUSEN annotation whose
 * custom attribute I_OBJ is "ADD", with its text in a child XDWANN_TEXT annotation whose R_OBJ is
 * "FUSEN_TEXT1". InsertLabel opens the file for update, runs eraseLabel on that handle and fills
 * m_LabelList with Label objects. It then inserts them one after another while reporting to a
 * BackgroundWorker, optionally adds trial text, and saves and closes. ReadLabelText reads the same
 * marks read-only through getLabelText.
 */
using System;
using System.Collections;
using FujiXerox.DocuWorks.Toolkit;
using static FujiXerox.DocuWorks.Toolkit.Xdwapi;
using System.ComponentModel;
using System.Threading;


namespace InsertLabel
{
    public class LabelManager
    {
        /// <summary>
        /// The labels of the current InsertLabel call; each call starts it afresh.
        /// </summary>
        private ArrayList m_LabelList;
        private ArrayList LabelList
        {
            get { return m_LabelList; }
            set { m_LabelList = value; }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public LabelManager()
        {
            // Starts with an empty list, which InsertLabel clears and refills on each call.
            m_LabelList = new ArrayList();
        }

        
        /// <summary>
        /// DWファイルのページ用紙サイズが揃っているかチェック
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="msg"></param>
        /// <returns>0=正常  1=用紙サイズ不一致</returns>
        public int PaperSizeCheck(string filename,ref string msg)
        {
            int retc = 0;
            int w_min=0;
            int w_max=0;
            int h_min=0;
            int h_max=0;

             // DWファイル・オープン Readモード
            XDW_DOCUMENT_HANDLE documentHandle = new XDW_DOCUMENT_HANDLE();
            XDW_OPEN_MODE_EX xdwModeParm = new XDW_OPEN_MODE_EX();
            xdwModeParm.Option = XDW_OPEN_MODE.XDWOPEN_READONLY;
            xdwModeParm.AuthMode = XDW_AUTH_MODE.XDWAUTH_USER_AUTHENTICATION;
            // Up to three open attempts, with a one-second pause after each failure.
            for (int i = 0; i < 3; i++)
            {
                retc = Xdwapi.XDW_OpenDocumentHandle(filename, ref documentHandle, xdwModeParm);
                if (retc == 0) break;
                Thread.Sleep(1000);
            }
            if (retc != 0)
            {
                msg = "ファイルのオープンに失敗しました。 ERRCODE=" + retc.ToString("X6");
                return retc;
            }

             // ドキュメント情報を読み込む
             XDW_DOCUMENT_INFO documentInfo = new XDW_DOCUMENT_INFO();
             retc = Xdwapi.XDW_GetDocumentInformation(documentHandle, ref documentInfo);
             if (retc != 0)
             {
                 Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                 msg = "ファイル情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                 return retc;
             }
             for (int page = 1; page <= documentInfo.Pages; page++)
             {
                 XDW_PAGE_INFO_EX pageInfoEx = new XDW_PAGE_INFO_EX();
                 retc = Xdwapi.XDW_GetPageInformation(documentHandle, page, ref pageInfoEx);
                 if (retc != 0)
                 {
                     Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                     msg = "ページ情報の取得に失敗しました。Page=" + page + " ERRCODE=" + retc.ToString("X6");
                     return retc;
                 }
                 if (page == 1)
                 {
                     // 1ページ目を基準にする
                     w_min = pageInfoEx.Width - 100;
                     w_max = pageInfoEx.Width + 100;
                     h_min = pageInfoEx.Height - 100;
                     h_max = pageInfoEx.Height + 100;
                 }
                 else
                 {
                     if ((pageInfoEx.Width < w_min) || (pageInfoEx.Width > w_max) ||
                          (pageInfoEx.Height < h_min) || (pageInfoEx.Height > h_max))
                     {
                         msg = "用紙サイズが混在しているまたは、縦横が混在している。";
                         retc = 1;
                         // Stopping at the first mismatch leaves retc at 1 for the return below.
                         break;
                     }
                 }
             }
             Xdwapi.XDW_CloseDocumentHandle(documentHandle);
             return retc;
        }
        /// <summary>
        /// DWファイルにラベルを挿入
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public int InsertLabel(string filename, LabelArgs args, ArrayList textlist, ref string msg, BackgroundWorker worker)
        {
            msg = "";
            int retc = 0;
            // DWファイル・オープン(上書き)
            XDW_DOCUMENT_HANDLE documentHandle = new XDW_DOCUMENT_HANDLE();
            XDW_OPEN_MODE_EX xdwModeParm = new XDW_OPEN_MODE_EX();
            xdwModeParm.Option = XDW_OPEN_MODE.XDWOPEN_UPDATE;
            xdwModeParm.AuthMode = XDW_AUTH_MODE.XDWAUTH_USER_AUTHENTICATION;
            for (int i = 0; i < 3; i++)
            {
                retc = Xdwapi.XDW_OpenDocumentHandle(filename, ref documentHandle, xdwModeParm);
                if (retc == 0) break;
                Thread.Sleep(1000);
            }
            if (retc != 0)
            {
                msg = "ファイルのオープンに失敗しました。 ERRCODE=" + retc.ToString("X6");
                return retc;
            }
            // 既存のラベルを削除
            retc = eraseLabel(documentHandle, ref msg);
            if (retc != 0)
            {
                Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                return retc;
            }

             // Labelオブジェクトを生成
            LabelTextValue val;
            // Clearing keeps labels from an earlier call on this instance from being inserted
            // again.
            LabelList.Clear();
            for (int i = 0; i < textlist.Count; i++)
            {
                val = (LabelTextValue)textlist[i];
                // Each Label takes its page and text from the list entry, plus the args shared by
                // all of them.
                Label label = new Label(val.Page, val.Text, args);
                LabelList.Add(label);
            }
            // ラベル挿入
            int pos = 0;
             for (int i = 0; i < LabelList.Count; i++)
             {
                 // Cancellation is checked before each label. It closes the file without saving
                 // and returns 1 with the cancel message.
                 if (worker.CancellationPending)
                 {
                     msg = "キャンセルされました。";
                     Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                     return 1;
                 }
                 Label label = (Label)LabelList[i];
                 retc = label.InsertLabel(documentHandle, pos, args, ref msg);
                 if (retc != 0) break;
                 // With Position 0 the next offset is VerPos + Height + 200, otherwise HorPos +
                 // Width + 200; for example, VerPos 1000 and Height 1500 give 2700.
                 if (args.Position == 0)
                 {
                     pos = label.VerPos + label.Height + 200;
                 }
                 else
                 {
                     pos = label.HorPos + label.Width + 200;
                 }
                 // Progress is the share of labels done; with 3 labels it reports 33, 66 and 100.
                 worker.ReportProgress((i+1) * 100 / LabelList.Count);
             }
             if (retc == 0)
             {
                 // In trial mode setDemoAnnotation adds text to every page before saving. A return
                 // of 1 from it means the worker was cancelled.
                 if (args.Trial)
                 {
                     retc = setDemoAnnotation(documentHandle,worker);
                     if (retc == 1)
                     {
                         msg = "キャンセルしました。";
                         Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                         return 1;
                     }
                     else if (retc != 0)
                     {
                         msg = "ファイル情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                         Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                         return retc;
                     }
                }
                 // This point is reached only when all labels, and the trial text if requested,
                 // went in.
                 retc = Xdwapi.XDW_SaveDocument(documentHandle);
                 if (retc != 0)
                 {
                     msg = "ファイルの保存に失敗しました。 ERRCODE=" + retc.ToString("X6");
                     Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                     return retc;
                 }
             }
            Xdwapi.XDW_CloseDocumentHandle(documentHandle);
            return retc;
        }
        /// <summary>
        /// 指定されたDWファイルから、ラベルを削除します。
        /// </summary>
        /// <param name="documentHandle"></param>
        public int eraseLabel(XDW_DOCUMENT_HANDLE documentHandle,ref string msg)
        {
             ArrayList labelList = new ArrayList();
 
             
            // ドキュメント情報を読み込む
            XDW_DOCUMENT_INFO documentInfo = new XDW_DOCUMENT_INFO();
            int retc = Xdwapi.XDW_GetDocumentInformation(documentHandle, ref documentInfo);
            if (retc != 0)
            {
                msg = "ファイル情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                return retc;
            }

            // Page numbers and annotation positions both start at 1.
            for (int page = 1; page <= documentInfo.Pages; page++)
            {
                // ページ情報を読み込む
                XDW_PAGE_INFO_EX pageInfoEx = new XDW_PAGE_INFO_EX();
                retc = Xdwapi.XDW_GetPageInformation(documentHandle, page, ref pageInfoEx);
                if (retc != 0)
                {
                    msg = "ページ情報の取得に失敗しました。Page=" + page + " ERRCODE=" + retc.ToString("X6");
                    return retc;
                }
                // アノテーションの個数分ループ
                for (int pos = 1; pos <= pageInfoEx.Annotations; pos++)
                {
                    // アノテーション情報を取得
                    XDW_ANNOTATION_INFO annInfo = new XDW_ANNOTATION_INFO();
                    // null here, against parent_ann in getLabelText, selects the page's top-level
                    // annotations rather than children.
                    retc = Xdwapi.XDW_GetAnnotationInformation(documentHandle, page, null, pos, ref annInfo);
                    if (retc != 0)
                    {
                        msg = "アノテーションの情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                        return retc;
                    }
                    // アノテーションの種類が付箋の場合
                    if (annInfo.AnnotationType == XDW_ANNOTATION_TYPE.XDWANN_FUSEN)
                    {
                        // アプリケーション用属性I_OBJの値を取得
                        int size = 0;
                        Object varVal = new Object();
                        retc = Xdwapi.XDW_GetAnnotationCustomAttributeByName(annInfo.Handle, "I_OBJ", ref size, ref varVal);
                        // A missing I_OBJ is not an error: retc is reset so that it doesn't become
                        // the method's result.
                        if (retc != 0)
                        {
                            retc = 0;
                            continue; // ラベルじゃないかもしれないのでスキップ
                        }
                        else if (size == 1)
                        {
                            // 取得した属性値はノード用のOBJです。
                            string nodeFlag = (String)varVal;
                            // 「ADD」の場合、 I_OBJ="ADD" 追加されたラベル
                            if (nodeFlag == "ADD")
                            {
                                // Handles are only collected here. Removal waits until every page
                                // has been scanned, so no annotation is removed while positions
                                // are still being walked.
                                labelList.Add(annInfo.Handle);
                            }
                        }
                    }
                }
            }
            // ラベルを削除
            for (int i = 0; i < labelList.Count; i++)
            {
                XDW_ANNOTATION_HANDLE handle = (XDW_ANNOTATION_HANDLE)labelList[i];
                
                // ラベルの削除
                retc = Xdwapi.XDW_RemoveAnnotation(documentHandle, handle);
                if (retc != 0)
                {
                    msg = "アノテーションの削除に失敗しました。 ERRCODE=" + retc.ToString("X6");
                    return retc;
                }
            }
            // Every failure returns early and a skipped annotation resets retc, so this is 0.
            return retc;
        }
        /// <summary>
        /// Returns a list of RabelValue items, each holding a page number and a label text, with at
        /// most one per page. It returns null, with msg set, when a toolkit call fails. The handle
        /// is closed on every path after a successful open.
        /// </summary>
        public ArrayList ReadLabelText(string filename,ref string msg)
        {
            int retc = 0;
            ArrayList TextList = new ArrayList();
            // DWファイル・オープン
            XDW_DOCUMENT_HANDLE documentHandle = new XDW_DOCUMENT_HANDLE();
            XDW_OPEN_MODE_EX xdwModeParm = new XDW_OPEN_MODE_EX();
            // The file is opened read-only because this method only reads annotations.
            xdwModeParm.Option = XDW_OPEN_MODE.XDWOPEN_READONLY;
            xdwModeParm.AuthMode = XDW_AUTH_MODE.XDWAUTH_USER_AUTHENTICATION;
            for(int i=0;i<3;i++)
            {
                retc = Xdwapi.XDW_OpenDocumentHandle(filename, ref documentHandle, xdwModeParm);
                if (retc == 0) break;
                Thread.Sleep(1000);
            }
            if (retc != 0)
            {
                msg = "ファイルのオープンに失敗しました。 ERRCODE=" + retc.ToString("X6");
                return null;
            }

            // ドキュメント情報を読み込む
            XDW_DOCUMENT_INFO documentInfo = new XDW_DOCUMENT_INFO();
            retc = Xdwapi.XDW_GetDocumentInformation(documentHandle, ref documentInfo);
            if (retc != 0)
            {
                Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                msg = "ファイル情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                return null;
            }
            for (int page = 1; page <= documentInfo.Pages; page++)
            {
                // ページ情報を読み込む
                XDW_PAGE_INFO_EX pageInfoEx = new XDW_PAGE_INFO_EX();
                retc = Xdwapi.XDW_GetPageInformation(documentHandle, page, ref pageInfoEx);
                if (retc != 0)
                {
                    Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                    msg = "ページ情報の取得に失敗しました。Page=" + page + " ERRCODE=" + retc.ToString("X6");
                    return null;
                }
                // アノテーションの個数分ループ
                for (int pos = 1; pos <= pageInfoEx.Annotations; pos++)
                {
                    // アノテーション情報を取得
                    XDW_ANNOTATION_INFO annInfo = new XDW_ANNOTATION_INFO();
                    retc = Xdwapi.XDW_GetAnnotationInformation(documentHandle, page, null, pos, ref annInfo);
                    if (retc != 0)
                    {
                        Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                        msg = "アノテーションの情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                        return null;
                    }
                    // アノテーションの種類が付箋の場合
                    if (annInfo.AnnotationType == XDW_ANNOTATION_TYPE.XDWANN_FUSEN)
                    {
                        // アプリケーション用属性I_OBJの値を取得
                        int size = 0;
                        Object varVal = new Object();
                        retc = Xdwapi.XDW_GetAnnotationCustomAttributeByName(annInfo.Handle, "I_OBJ", ref size, ref varVal);
                        if (retc != 0)
                        {
                            retc = 0;
                            continue; // ラベルじゃないかもしれないのでスキップ
                        }
                        else if (size == 1)
                        {
                            // 取得した属性値はノード用のOBJです。
                            string nodeFlag = (String)varVal;
                            // 「ADD」の場合、 I_OBJ="ADD" 追加されたラベル
                            if (nodeFlag == "ADD")
                            {
                                // アプリケーション用属性R_OBJの値を取得
                                string value = "";
                                // getLabelText returns 0 with the text, 1 when no matching child
                                // is found, or a toolkit code that ends the read with null and
                                // leaves its message in msg.
                                retc = getLabelText(documentHandle, page, annInfo.Handle, annInfo.ChildAnnotations,ref value,ref msg);
                                if (retc == 0)
                                {
                                    RabelValue rv = new RabelValue();
                                    rv.Page = page;
                                    rv.Value = value;
                                     
                                    TextList.Add(rv);

                                    // The break leaves this page's annotation loop, so a second
                                    // label on the same page is not read.
                                    break;   // ラベル１つあればＯＫ
                                }
                                else if (retc == 1)
                                {
                                    // ラベルではなかったので、スキップ
                                    continue;
                                }
                                else
                                {
                                    Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                                    return null;
                                }
                            }
                        }
                    }
                }
            }
            Xdwapi.XDW_CloseDocumentHandle(documentHandle);
            return TextList;
        }

        /// <summary>
        /// Walks the ann_cnt children of parent_ann on the given page and returns the %Text of the
        /// first XDWANN_TEXT child whose R_OBJ is "FUSEN_TEXT1". Returns 0 when found, 1 when no
        /// child matches (value stays empty), or a toolkit code with msg set.
        /// </summary>
        private int getLabelText(XDW_DOCUMENT_HANDLE handle, int page, XDW_ANNOTATION_HANDLE parent_ann, int ann_cnt, ref string value, ref string msg)
        {
            int retc;
            bool mark = false;
            value = "";

             // アノテーション情報を読み込む
            for (int pos = 1; pos <= ann_cnt; pos++)
            {
                // アノテーション情報を取得
 
                XDW_ANNOTATION_INFO annInfo = new XDW_ANNOTATION_INFO();

                retc = Xdwapi.XDW_GetAnnotationInformation(handle, page, parent_ann, pos, ref annInfo);

                if (retc != 0)
                {
                    msg = "ラベル内のアノテーションの情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                    return retc;
                }
             
                // アノテーションの種類がTEXTの場合
                if (annInfo.AnnotationType == XDW_ANNOTATION_TYPE.XDWANN_TEXT)
                {
                    // アプリケーション用属性R_OBJの値を取得
                    int size = 0;
                    Object varVal = new Object();
                    retc = Xdwapi.XDW_GetAnnotationCustomAttributeByName(annInfo.Handle, "R_OBJ", ref size,ref varVal);
                    // A child without R_OBJ is skipped and retc is reset, so it cannot decide the
                    // result.
                    if (retc != 0)
                    {
                        retc = 0;
                        continue; // ラベルじゃないかもしれないのでスキップ
                    }
                    else if (size == 1)
                    {
                        // 取得した属性値はオブジェクトの種類です。
                        string ObjType = (String)varVal;

                        // 付せんの場合、 R_OBJ="FUSEN_TEXT1"
                        if (ObjType == "FUSEN_TEXT1")
                        {
                            // 付せんの場合、テキストを取得し、編集用パラメータに格納する
                            Object objValue = new Object();
                            retc = Xdwapi.XDW_GetAnnotationAttribute(annInfo.Handle, "%Text", ref objValue);
                            if (retc != 0)
                            {
                                msg = "ラベル内のテキストの取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                                return retc;
                            }
                            value = (String)objValue;
                            mark = true;
                            break;   // ラベルは１つあればＯＫ
                        }
                    }
                }
            }
            // mark is set only after the text was read, so reaching here without it means no child
            // matched.
            if (!mark) return 1;  
           
            return 0;
        }


        /// <summary>
        /// 全ページに複数の「テキスト」アノテーションを追加
        /// </summary>
        /// <param name="handle">対象のドキュメントハンドル</param>
        private static int  setDemoAnnotation(XDW_DOCUMENT_HANDLE handle,BackgroundWorker worker)
        {
            // ドキュメント情報を読み込む
            XDW_DOCUMENT_INFO documentInfo = new XDW_DOCUMENT_INFO();
            int retc = Xdwapi.XDW_GetDocumentInformation(handle, ref documentInfo);
            if (retc != 0)
            {
                return retc;
            }

            // ページ枚分ループ
            for (int page = 1; page <= documentInfo.Pages; page++)
            {
                // Cancellation is checked once per page, so a page that has started gets all three
                // annotations.
                if (worker.CancellationPending)
                {
                    return 1;
                }
                // All three annotations on a page use the same coordinates and attributes.
                for (int i = 0; i < 3; i++)
                {
                    // アノテーションハンドル
                    XDW_ANNOTATION_HANDLE handleAnnotation = new XDW_ANNOTATION_HANDLE();
                    // テキストアノテーションを作成
                    Xdwapi.XDW_AddAnnotation(handle, XDW_ANNOTATION_TYPE.XDWANN_TEXT,
                                               page,
                                               -1800,
                                               -1000,
                                               null,
                                               ref handleAnnotation);
                    // テキストの中身を作る
                    // テキスト指定プロパティパラメータ
                    Xdwapi.XDW_SetAnnotationAttribute(handle, handleAnnotation, "%Text",
                                                        (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_STR,
                                                        "（販促用サンプル）");
                    // テキストスタイル用パラメータ
                    Xdwapi.XDW_SetAnnotationAttribute(handle, handleAnnotation, "%FontStyle",
                                                        (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG,
                                                        2);
                    // テキストサイズ用パラメータ
                    Xdwapi.XDW_SetAnnotationAttribute(handle, handleAnnotation, "%FontSize",
                                                        (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG,
                                                        1000);
                    // テキスト色用パラメータ
                    Xdwapi.XDW_SetAnnotationAttribute(handle, handleAnnotation, "%ForeColor",
                                                        (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG,
                                                        0xff);
                    // テキスト回転角度指定プロパティ
                    Xdwapi.XDW_SetAnnotationAttribute(handle, handleAnnotation, "%TextOrientation",
                                                        (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG,
                                                        45);
                    Xdwapi.XDW_StarchAnnotation(handle, handleAnnotation, 1);
                }
                // With 4 pages this reports 25, 50, 75 and 100.
                worker.ReportProgress(page * 100 / documentInfo.Pages);
            }
            return 0;
        }
    }
}
