/*
 * Reads a DocuWorks binder through the Xdwapi toolkit and keeps the name and page count of each
 * contained document that has pages, in binder order. The indexer then turns that list into each
 * document's first page within the whole binder. Init must run before Count or the indexer return
 * anything. Init opens the file read-only and, once the open has succeeded, closes the handle on
 * every path.
 */
using System.Collections.Generic;
using FujiXerox.DocuWorks.Toolkit;
using static FujiXerox.DocuWorks.Toolkit.Xdwapi;

namespace InsertLabel
{
    /// <summary>
    /// Holds a title and a page number. Entries stored in m_List keep a document's page count in
    /// Page, while the indexer returns copies whose Page is the document's first page in the
    /// binder.
    /// </summary>
    class BinderInfo
    {
        private int m_page;
        public int Page
        {
            get { return m_page; }
            set { m_page = value; }
        }
        private string m_title;
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }
    }

    class BinderInfoList
    {
        // バインダーに格納されている文書情報の一覧
        // インデックス値は、バインダー内のページ配置順、文書名とページ数
        private List<BinderInfo> m_List;
        public BinderInfoList()
        {
            m_List = new List<BinderInfo>();
        }
        public int Count
        {
            get { return m_List.Count; }
        }
        public BinderInfo this[int index]
        {
            get
            {
                if (index >= Count)
                {
                    return null; // エラー
                }
                // A new object is returned, so changes the caller makes don't reach the stored
                // entry.
                BinderInfo info = new BinderInfo();
                BinderInfo val = m_List[index];
                // バインダー内の文書名
                info.Title = val.Title;
                // バインダー内の何Pageに配置されているか
                int bindstart = 1;
                for (int i = 0; i < index; i++)
                {
                    val = m_List[i];
                    bindstart += val.Page;
                }
                info.Page = bindstart;

                return info;
            }
        }
        /// <summary>
        /// Returns 0 on success, the toolkit's error code when a call fails, 1 when the file isn't
        /// a binder and 2 when it holds no documents. msg gets the matching text, with toolkit
        /// codes shown as six hex digits.
        /// </summary>
        public int Init(string filename, ref string msg)
        {
            int retc = 0;
            msg = "";
            // DWファイル・オープン Readモード
            XDW_DOCUMENT_HANDLE documentHandle = new XDW_DOCUMENT_HANDLE();
            XDW_OPEN_MODE_EX xdwModeParm = new XDW_OPEN_MODE_EX();
            xdwModeParm.Option = XDW_OPEN_MODE.XDWOPEN_READONLY;
            xdwModeParm.AuthMode = XDW_AUTH_MODE.XDWAUTH_USER_AUTHENTICATION;
            // The open is tried up to three times, with a one-second pause after each failure.
            for (int i = 0; i < 3; i++)
            {
                retc = Xdwapi.XDW_OpenDocumentHandle(filename, ref documentHandle, xdwModeParm);
                if (retc == 0) break;
                System.Threading.Thread.Sleep(1000);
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

            if (documentInfo.DocType != XDW_DOCUMENT_TYPE.XDWFILE_BINDER)
            {
                // バインダーファイルでない
                Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                msg = "指定されたファイルは、バインダーではありません。";
                return 1;   // エラー値は１
            }
            if (documentInfo.Documents<1)
            {
                // 文書が１もない場合は、エラー
                Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                msg = "バインダー内には、文書がありません。";
                return 2;   // エラー値は２
            }

            // バインダー内の文書のループ
            for (int index = 1; index <= documentInfo.Documents; index++)
            {
                // Binder positions passed to the toolkit start at 1 and run to
                // documentInfo.Documents.
                BinderInfo info = new BinderInfo();

                // バインダー内の文書名を取得する
                string name = "";
                retc = Xdwapi.XDW_GetDocumentNameInBinder(documentHandle, index, ref name);
                if (retc != 0)
                {
                    Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                    msg = "バインダー内の文書名取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                    return retc;
                }
                info.Title = name;
                XDW_DOCUMENT_INFO DocInfo = new XDW_DOCUMENT_INFO();
                retc = Xdwapi.XDW_GetDocumentInformationInBinder(documentHandle, index, ref DocInfo);

                if (retc != 0)
                {
                    Xdwapi.XDW_CloseDocumentHandle(documentHandle);
                    msg = "バインダー内のファイル情報の取得に失敗しました。 ERRCODE=" + retc.ToString("X6");
                    return retc;
                }
                info.Page = DocInfo.Pages;
                // Documents with no pages are left out, so they take no index and add nothing to
                // later start pages.
                if (info.Page != 0)
                {
                    m_List.Add(info);
                }
            }
            Xdwapi.XDW_CloseDocumentHandle(documentHandle);
            // Reaching this point means every call in the loop succeeded, so this returns 0.
            return retc;
        }
    }
}
