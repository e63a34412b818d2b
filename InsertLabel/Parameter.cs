/*
 * Stores configuration as a tree of key/value nodes, where a space-separated key such as "history
 * 1" names a path through nested children. SetParameter and GetParameter split the key at the
 * first space, find or create the child named by the first word, and recurse with the rest. The
 * typed overloads parse the string value and fall back to a given default. SaveFile walks the tree
 * depth first and writes one "path % value" line for each node with a non-empty value, so every
 * saved line repeats the full key path from the root.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace InsertLabel
{
    /// <summary>
    /// 設定ファイルの情報を保持するクラス
    /// </summary>
    /// id=appname % hoge.exe </para>
    /// id=history id=1 % C:\Test\test001.dw </para>
    /// id=history id=2 % C:\Test\test001.dw </para>
    /// id=history id=3 % C:\Test\test001.dw </para>
    public class Parameter
    {
        //パラメータキー
        private string m_key;
        //パラメータの値
        private string m_value;
        //パラメータに含まれるパラメータ
        private List<Parameter> m_next;

        /// <summary>
        /// コンストラクタ。
        /// 設定ファイルクラスのインスタンスを新規に作成します。
        ///</summary>
        public Parameter()
        {
            m_key = null;
            m_value = null;
            // The child list exists from construction, so ChildCount and SearchChild work on a
            // fresh node.
            m_next = new List<Parameter>();
        }
        /// <summary>
        /// コンストラクタ。
        /// 指定されたキー名、値を元に設定ファイルクラスのインスタンスを新規に作成します。
        ///</summary>
        public Parameter (string Key, string Value)
        {
            m_key = Key;
            m_value = Value;
            m_next = new List<Parameter>();
        }

        /// <summary>
        /// パラメータキープロパティ
        /// </summary>
        public string Key
        {
            set { m_key = value;}
            get { return m_key; }
        }
 
        /// <summary>
        /// パラメータ値プロパティ
        /// </summary>
        public string Value
        {
            set { m_value = value; }
            get { return m_value; }
        }

        /// <summary>
        /// 指定されたキーを持つ子要素のうち最初に見つかったものを返します。
        /// </summary>
        /// <param name="Key">パラメータキー</param>
        public Parameter SearchChild(string Key)
        {
            Parameter result = null;
            // A linear search in insertion order; the first match wins, so a later child with a
            // duplicate key is never found.
            for (int i = 0; i < ChildCount; ++i)
            {
                result = m_next[i];
                // Each child needs a non-null key here; string.Equals compares ordinally and is
                // case-sensitive.
                if (result.Key.Equals(Key))
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        ///定ファイルにパラメータを追加します。
        ///</summary>
        public bool SetParameter(string Key, string Value)
        {
            bool bret = false;
            Parameter prm = null;
            // A null key or value is rejected and the tree is left unchanged.
            if (Key == null || Value == null)
            {
                return false;
            }
            // Trimming makes " a " and "a" address the same node.
            string strKey = Key.Trim();
            string strValue = Value.Trim();

            int pos = strKey.IndexOf(" ");
            if (pos < 0)
            {
                // A single-word key updates the existing child's value or appends a new child, and
                // this branch always reports success.
                prm = SearchChild(strKey);
                if (prm == null)
                {//存在しない場合
                    prm = new Parameter(strKey, strValue);
                    AddChild(prm);
                }
                else
                {
                    prm.Value = strValue;
                }
                return true;
            }
            else
            {
                // Splitting "history 2" gives k = "history" and pre = " 2"; the recursive call's
                // Trim removes the leading space.
                string k = strKey.Substring(0, pos);
                string pre = strKey.Substring(pos);
                prm = SearchChild(k);
                if (prm == null)
                {//存在しない場合
                    // A new intermediate node gets an empty value, which SaveFile skips. It is
                    // attached only when the nested set succeeds.
                    prm = new Parameter(k, "");
                    bret = prm.SetParameter(pre, strValue);
                    if (bret)
                    {//セット成功
                        //追加
                        AddChild(prm);
                    }
                }
                else
                {
                    bret = prm.SetParameter(pre, strValue);
                }
            }

            return bret;
        }

        /// <summary>
        /// 指定されたキー名の値を返す(Bool)
        /// </summary>
        public bool GetParameter(string Search, bool non)
        {
            // Only "true" or "false", in any case, are recognised; a missing key or any other text
            // returns the default non.
            string val = GetParameter(Search);
            if (val == null)
            {
                return non;
            }
            if (val.Equals("true", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            else if (val.Equals("false", StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }
            return non;
        }

        /// <summary>
        /// 指定されたキー名の値を返す(int)
        /// </summary>
        public int GetParameter(string Search, int non)
        {
            int ret;
            string val = GetParameter(Search);
            if (val == null)
            {
                return non;
            }
            try
            {
                // Only a FormatException falls back to the default. A value too large for an int,
                // such as "3000000000", raises OverflowException to the caller.
                ret = Convert.ToInt32(val);
            }
            catch (FormatException)
            {
                return non;
            }
            return ret;
        }

        /// <summary>
        /// 指定されたキー名の値を返す(long)
        /// </summary>
        public long GetParameter(string Search, long non)
        {
            long ret;
            string val = GetParameter(Search);
            if (val == null)
            {
                return non;
            }
            try
            {
                // Follows the same rule as the int overload, but with the 64-bit range.
                ret = Convert.ToInt64(val);
            }
            catch (FormatException)
            {
                return non;
            }
            return ret;
        }

        /// <summary>
        /// 指定されたキー名の値を返す
        /// </summary>
        public string GetParameter(string Search)
        {
            Parameter prm = null;
            // Search must not be null. It is trimmed and split at the first space as in
            // SetParameter, so "history 1" reads child "1" of node "history".
            string search = Search.Trim();
            int pos = search.IndexOf(" ");
            if (pos < 0)
            {
                prm = SearchChild(search);
                if (prm == null)
                {
                    // Returns null as soon as any word on the path has no matching node.
                    return null;
                }
                return prm.Value;
            }
            else
            {
                string k = search.Substring(0, pos);
                string pre = search.Substring(pos).Trim();
                prm = SearchChild(k);
                if (prm == null)
                {
                    return null;
                }
                return prm.GetParameter(pre);
            }
        }

        //
        //　ユーザーパラメータファイルの保存
        //
        // sw  　設定ファイルを保存する対象ファイル
        // parentKey  　親キー格納領域
        public void SaveFile(
            StreamWriter sw,
            String parentkey
            )
        {
            try
            {
                // key builds up the path from the root; a node with a null Key passes parentkey
                // through unchanged to its children.
                String key = parentkey;
                if (Key != null)
                {
                    // Joining with a space gives a leading space at the top level, which Trim
                    // removes before writing, so " history 1" is written as "history 1 % value".
                    key = key + " " + Key;
                }
                // Nodes with a null or empty value, such as intermediate nodes, write no line, but
                // their children are still written.
                if (Value != null && Value.Length != 0)
                {
                    sw.WriteLine(key.Trim() + " % " + Value);
                }
                for (int i = 0; i < ChildCount; i++)
                {
                    Parameter prm = m_next[i];
                    prm.SaveFile(sw, key);
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// サブ要素の数を取得
        /// </summary>
        public int ChildCount
        {
            get { return m_next.Count; }
        }

        /// <summary>
        /// リストの末尾にオブジェクトを追加
        /// </summary>
        /// <param name="prm">子要素</param>
        public void AddChild(Parameter prm)
        {
            // There is no duplicate check here; SetParameter calls this only after SearchChild
            // found no match.
            m_next.Add(prm);
        }
    }
}
