// 代替品: DocuWorks ツールキット (FujiXerox.DocuWorks.Toolkit) の代わり。
// 本物のツールキットはここでは手に入らないため、InsertLabel が呼ぶメンバーだけを、
// 人が手で書ける XML ファイル形式の文書・バインダーに対して実際に行う。
//
// 文書ファイル:
//   <document>
//     <page width="21000" height="29700">          (1/100 mm, A4 縦)
//       <annotation type="32785" x="0" y="0" width="0" height="0">
//         <attribute name="%Text" type="1">本文</attribute>      (type 0=数値 1=文字列)
//         <custom name="R_OBJ" type="1">FUSEN_TEXT1</custom>
//         <annotation ...>子アノテーション</annotation>
//       </annotation>
//     </page>
//   </document>
// バインダーファイル: <binder><document name="文書名"><page .../>...</document>...</binder>
// バインダーのページは、中の文書のページを順に並べたもの。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace FujiXerox.DocuWorks.Toolkit
{
    /// <summary>XDW_GetInformation の情報の種類</summary>
    public enum GetInformationIndex
    {
        GET_BUILD_INFO = 1
    }

    public static class Xdwapi
    {
        // エラーコード（負の値が失敗）
        private const int ERR_FILE_NOT_FOUND = -2;
        private const int ERR_BAD_FORMAT = -3;
        private const int ERR_OUT_OF_RANGE = -4;
        private const int ERR_INVALID_ARG = -5;
        private const int ERR_READ_ONLY = -6;
        private const int ERR_IO = -7;
        private const int ERR_NOT_AVAILABLE = -8;

        /// <summary>このツールキットが名乗るビルド番号。環境変数 XDW_STUB_BUILD_INFO で変えられる</summary>
        private const string DefaultBuildInfo = "7.0.0";

        public const int XDW_AID_RECTANGLE = 32778;

        public static class XDW_ANNOTATION_TYPE
        {
            public const int XDWANN_FUSEN = 32777;
            public const int XDWANN_TEXT = 32785;
        }

        public static class XDW_INFO_TYPE
        {
            public const int XDWINFO_DWVIEWER_PATH = 100;
        }

        public enum XDW_OPEN_MODE { XDWOPEN_READONLY, XDWOPEN_UPDATE }

        public enum XDW_AUTH_MODE { XDWAUTH_NODIALOGUE, XDWAUTH_USER_AUTHENTICATION }

        public enum XDW_DOCUMENT_TYPE { XDWFILE_DOCUMENT, XDWFILE_BINDER }

        public enum XDW_VARIANT_TYPE { XDWVAR_TYPE_LONG = 0, XDWVAR_TYPE_STR = 1 }

        public class XDW_OPEN_MODE_EX
        {
            public XDW_OPEN_MODE Option;
            public XDW_AUTH_MODE AuthMode;
        }

        public class XDW_DOCUMENT_INFO
        {
            public int Pages;
            public int Documents;
            public XDW_DOCUMENT_TYPE DocType;
        }

        public class XDW_PAGE_INFO_EX
        {
            public int Width;
            public int Height;
            public int Annotations;
        }

        public class XDW_ANNOTATION_INFO
        {
            public XDW_ANNOTATION_HANDLE Handle;
            public int AnnotationType;
            public int ChildAnnotations;
        }

        public class XDW_AA_RECT_INITIAL_DATA
        {
            public int Width;
            public int Height;
        }

        /// <summary>開いた文書（またはバインダー）</summary>
        public class XDW_DOCUMENT_HANDLE
        {
            internal string Path;
            internal XDocument Xml;
            internal bool ReadOnly;
            internal bool IsOpen;

            internal XElement Root { get { return Xml.Root; } }
            internal bool IsBinder { get { return Root.Name == "binder"; } }

            internal List<XElement> Pages()
            {
                return (IsBinder ? Root.Elements("document").SelectMany(d => d.Elements("page")) : Root.Elements("page")).ToList();
            }

            internal XElement Page(int page)
            {
                List<XElement> pages = Pages();
                return (page >= 1 && page <= pages.Count) ? pages[page - 1] : null;
            }
        }

        /// <summary>アノテーションを指すハンドル（自分のアノテーションを知っている）</summary>
        public class XDW_ANNOTATION_HANDLE
        {
            internal XElement Element;
        }

        public static int XDW_GetInformation(int index, ref string value)
        {
            if (index == (int)GetInformationIndex.GET_BUILD_INFO)
            {
                string env = Environment.GetEnvironmentVariable("XDW_STUB_BUILD_INFO");
                value = string.IsNullOrEmpty(env) ? DefaultBuildInfo : env;
                return 0;
            }
            // XDWINFO_DWVIEWER_PATH: ここにはビューワプログラムがない
            return ERR_NOT_AVAILABLE;
        }

        public static int XDW_OpenDocumentHandle(string path, ref XDW_DOCUMENT_HANDLE handle, XDW_OPEN_MODE_EX mode)
        {
            if (!System.IO.File.Exists(path)) return ERR_FILE_NOT_FOUND;
            XDocument xml;
            try
            {
                xml = XDocument.Load(path);
            }
            catch (Exception)
            {
                return ERR_BAD_FORMAT;
            }
            if (xml.Root == null || (xml.Root.Name != "document" && xml.Root.Name != "binder")) return ERR_BAD_FORMAT;
            handle = new XDW_DOCUMENT_HANDLE
            {
                Path = path,
                Xml = xml,
                ReadOnly = mode == null || mode.Option == XDW_OPEN_MODE.XDWOPEN_READONLY,
                IsOpen = true
            };
            return 0;
        }

        public static int XDW_CloseDocumentHandle(XDW_DOCUMENT_HANDLE handle)
        {
            if (!IsOpen(handle)) return ERR_INVALID_ARG;
            handle.IsOpen = false;
            return 0;
        }

        public static int XDW_SaveDocument(XDW_DOCUMENT_HANDLE handle)
        {
            if (!IsOpen(handle)) return ERR_INVALID_ARG;
            if (handle.ReadOnly) return ERR_READ_ONLY;
            try
            {
                // 改行 (CR) を文字参照で残す
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings { Indent = true, NewLineHandling = System.Xml.NewLineHandling.Entitize };
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(handle.Path, settings))
                {
                    handle.Xml.Save(writer);
                }
            }
            catch (Exception)
            {
                return ERR_IO;
            }
            return 0;
        }

        public static int XDW_GetDocumentInformation(XDW_DOCUMENT_HANDLE handle, ref XDW_DOCUMENT_INFO info)
        {
            if (!IsOpen(handle)) return ERR_INVALID_ARG;
            info.Pages = handle.Pages().Count;
            info.DocType = handle.IsBinder ? XDW_DOCUMENT_TYPE.XDWFILE_BINDER : XDW_DOCUMENT_TYPE.XDWFILE_DOCUMENT;
            info.Documents = handle.IsBinder ? handle.Root.Elements("document").Count() : 1;
            return 0;
        }

        public static int XDW_GetDocumentInformationInBinder(XDW_DOCUMENT_HANDLE handle, int index, ref XDW_DOCUMENT_INFO info)
        {
            XElement doc = DocumentInBinder(handle, index);
            if (doc == null) return ERR_OUT_OF_RANGE;
            info.Pages = doc.Elements("page").Count();
            info.DocType = XDW_DOCUMENT_TYPE.XDWFILE_DOCUMENT;
            info.Documents = 1;
            return 0;
        }

        public static int XDW_GetDocumentNameInBinder(XDW_DOCUMENT_HANDLE handle, int index, ref string name)
        {
            XElement doc = DocumentInBinder(handle, index);
            if (doc == null) return ERR_OUT_OF_RANGE;
            name = (string)doc.Attribute("name") ?? "";
            return 0;
        }

        public static int XDW_GetPageInformation(XDW_DOCUMENT_HANDLE handle, int page, ref XDW_PAGE_INFO_EX info)
        {
            if (!IsOpen(handle)) return ERR_INVALID_ARG;
            XElement p = handle.Page(page);
            if (p == null) return ERR_OUT_OF_RANGE;
            info.Width = Int(p, "width");
            info.Height = Int(p, "height");
            info.Annotations = p.Elements("annotation").Count();
            return 0;
        }

        public static int XDW_GetAnnotationInformation(XDW_DOCUMENT_HANDLE handle, int page, XDW_ANNOTATION_HANDLE parent, int index, ref XDW_ANNOTATION_INFO info)
        {
            if (!IsOpen(handle)) return ERR_INVALID_ARG;
            XElement owner = parent == null ? handle.Page(page) : parent.Element;
            if (owner == null || (parent != null && !Belongs(handle, parent))) return ERR_OUT_OF_RANGE;
            List<XElement> list = owner.Elements("annotation").ToList();
            if (index < 1 || index > list.Count) return ERR_OUT_OF_RANGE;
            XElement ann = list[index - 1];
            info.Handle = new XDW_ANNOTATION_HANDLE { Element = ann };
            info.AnnotationType = Int(ann, "type");
            info.ChildAnnotations = ann.Elements("annotation").Count();
            return 0;
        }

        public static int XDW_AddAnnotation(XDW_DOCUMENT_HANDLE handle, int type, int page, int x, int y, object initialData, ref XDW_ANNOTATION_HANDLE annotation)
        {
            if (!IsOpen(handle)) return ERR_INVALID_ARG;
            XElement p = handle.Page(page);
            if (p == null) return ERR_OUT_OF_RANGE;
            annotation = Add(p, type, x, y, initialData);
            return 0;
        }

        public static int XDW_AddAnnotationOnParentAnnotation(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE parent, int type, int x, int y, object initialData, ref XDW_ANNOTATION_HANDLE annotation)
        {
            if (!IsOpen(handle) || parent == null || !Belongs(handle, parent)) return ERR_INVALID_ARG;
            annotation = Add(parent.Element, type, x, y, initialData);
            return 0;
        }

        public static int XDW_RemoveAnnotation(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation)
        {
            if (!IsOpen(handle) || annotation == null || !Belongs(handle, annotation)) return ERR_INVALID_ARG;
            annotation.Element.Remove();
            return 0;
        }

        public static int XDW_SetAnnotationSize(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation, int width, int height)
        {
            if (!IsOpen(handle) || annotation == null || !Belongs(handle, annotation)) return ERR_INVALID_ARG;
            annotation.Element.SetAttributeValue("width", width);
            annotation.Element.SetAttributeValue("height", height);
            return 0;
        }

        public static int XDW_StarchAnnotation(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation, int value)
        {
            if (!IsOpen(handle) || annotation == null || !Belongs(handle, annotation)) return ERR_INVALID_ARG;
            annotation.Element.SetAttributeValue("starched", value);
            return 0;
        }

        public static int XDW_SetAnnotationAttribute(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation, string name, int type, object value)
        {
            return SetValue(handle, annotation, "attribute", name, type, value);
        }

        public static int XDW_GetAnnotationAttribute(XDW_ANNOTATION_HANDLE annotation, string name, ref object value)
        {
            int size = 0;
            return GetValue(annotation, "attribute", name, ref size, ref value);
        }

        public static int XDW_SetAnnotationCustomAttribute(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation, string name, int type, object value)
        {
            return SetValue(handle, annotation, "custom", name, type, value);
        }

        public static int XDW_GetAnnotationCustomAttributeByName(XDW_ANNOTATION_HANDLE annotation, string name, ref int size, ref object value)
        {
            return GetValue(annotation, "custom", name, ref size, ref value);
        }

        private static bool IsOpen(XDW_DOCUMENT_HANDLE handle)
        {
            return handle != null && handle.IsOpen;
        }

        private static bool Belongs(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation)
        {
            return annotation.Element != null && annotation.Element.Document == handle.Xml;
        }

        private static XElement DocumentInBinder(XDW_DOCUMENT_HANDLE handle, int index)
        {
            if (!IsOpen(handle) || !handle.IsBinder) return null;
            List<XElement> docs = handle.Root.Elements("document").ToList();
            return (index >= 1 && index <= docs.Count) ? docs[index - 1] : null;
        }

        private static int Int(XElement e, string name)
        {
            int v;
            return int.TryParse((string)e.Attribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        private static XDW_ANNOTATION_HANDLE Add(XElement owner, int type, int x, int y, object initialData)
        {
            XDW_AA_RECT_INITIAL_DATA rect = initialData as XDW_AA_RECT_INITIAL_DATA;
            XElement ann = new XElement("annotation",
                new XAttribute("type", type), new XAttribute("x", x), new XAttribute("y", y),
                new XAttribute("width", rect == null ? 0 : rect.Width), new XAttribute("height", rect == null ? 0 : rect.Height));
            owner.Add(ann);
            return new XDW_ANNOTATION_HANDLE { Element = ann };
        }

        private static int SetValue(XDW_DOCUMENT_HANDLE handle, XDW_ANNOTATION_HANDLE annotation, string kind, string name, int type, object value)
        {
            if (!IsOpen(handle) || annotation == null || !Belongs(handle, annotation) || string.IsNullOrEmpty(name)) return ERR_INVALID_ARG;
            if ((type == (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG && !(value is int)) ||
                (type == (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_STR && !(value is string)) ||
                (type != (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG && type != (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_STR))
            {
                return ERR_INVALID_ARG;
            }
            XElement old = Find(annotation.Element, kind, name);
            if (old != null) old.Remove();
            annotation.Element.Add(new XElement(kind, new XAttribute("name", name), new XAttribute("type", type),
                Convert.ToString(value, CultureInfo.InvariantCulture)));
            return 0;
        }

        private static int GetValue(XDW_ANNOTATION_HANDLE annotation, string kind, string name, ref int size, ref object value)
        {
            if (annotation == null || annotation.Element == null) return ERR_INVALID_ARG;
            XElement e = Find(annotation.Element, kind, name);
            if (e == null) return ERR_OUT_OF_RANGE;
            if (Int(e, "type") == (int)XDW_VARIANT_TYPE.XDWVAR_TYPE_LONG)
            {
                int v;
                if (!int.TryParse(e.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return ERR_BAD_FORMAT;
                value = v;
            }
            else
            {
                value = e.Value;
            }
            size = 1;
            return 0;
        }

        private static XElement Find(XElement annotation, string kind, string name)
        {
            return annotation.Elements(kind).FirstOrDefault(a => (string)a.Attribute("name") == name);
        }
    }
}
