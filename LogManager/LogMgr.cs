namespace LogManager
{
    /// <summary>
    /// log4j likeなログ出力クラス
    /// </summary>
    public class LogMgr
    {
        public const int LEVEL_ERROR = 0;
        public const int LEVEL_WARN = 1;
        public const int LEVEL_INFO = 2;
        public const int LEVEL_DEBUG = 3;
        public const int LEVEL_DEBUG2 = 4;

        public const int FILEMODE_DD = 0;
        public const int FILEMODE_MM = 1;
        public const int FILEMODE_MMDD = 2;
        public const int FILEMODE_YYYYMMDD = 3;
        public const int FILEMODE_USER = 4;

        private const string DATEFORMAT = "yyyy/MM/dd HH:mm:ss";

        static System.Collections.Hashtable _MyInstanceTbl;

        private System.IO.StreamWriter _wFileSw;
        /// <summary>
        /// Log保存先
        /// </summary>
        private string _sPath = "Log";
        /// <summary>
        /// Logファイル名更新モード
        /// </summary>
        private int _nMode = FILEMODE_YYYYMMDD;
        /// <summary>
        /// Logを出力するレベル
        /// </summary>
        /// <remarks>ただし、レベルが低い数字は高いレベルとする
        /// 0		ERROR
        /// 1		要注意な箇所
        /// 2		info		通常、残シテオクモノ
        /// 3		debug		デバッグ情報
        /// 4       debug2      デバッグ詳細情報</remarks>
        private int _nLevel = LEVEL_INFO;
        /// <summary>
        /// システム日時を出力するかどうか
        /// </summary>
        private bool _bTimeOut = true;
        /// <summary>
        /// ログレベルを文字列で出力するかどうか
        /// </summary>
        private bool _bLevelOut = true;

        private bool _bHeaderCsv;
        /// <summary>
        /// 生成されるLogファイル名の頭
        /// </summary>
        private string _sFileSuffix = "logfile";
        /// <summary>
        /// 生成されるLogファイル名の拡張子
        /// </summary>
        private string _sFileExt = "txt";

        private bool _bOpenExceptionThrow;
        private System.Text.StringBuilder _Strb;
        private string[] _saLevelString;

        private System.DateTime _beforeTime;
        private object _oLockObj;

        /// <summary>
        /// ログパス
        /// </summary>
        public string Path
        {
            get { return _sPath; }
            set { _sPath = value; }
        }

        /// <summary>
        /// ログ名更新モード
        /// </summary>
        public int Mode
        {
            get { return _nMode; }
            set { _nMode = value; }
        }

        /// <summary>
        /// ログを出力するレベル
        /// </summary>
        /// <remarks>
        /// 0       ERROR
        /// 1		要注意な箇所
        /// 2		info		通常、残しておくモノ
        /// 3		debug		デバッグ情報
        /// 4       debug2      デバッグ詳細情報</remarks>
        public int Level
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }

        /// <summary>
        /// システム日時を出力するかどうか
        /// </summary>
        public bool TimeOut
        {
            get { return _bTimeOut; }
            set { _bTimeOut = value; }
        }

        /// <summary>
        /// ログレベルを文字列で出力する場合、true(デフォルト)
        /// </summary>
        public bool LevelOut
        {
            get { return _bLevelOut; }
            set { _bLevelOut = value; }
        }

        /// <summary>
        /// 出力項目の区切りをカンマにする場合、true
        /// </summary>
        public bool HeaderCsv
        {
            get { return this._bHeaderCsv; }
            set { this._bHeaderCsv = value; }
        }

        /// <summary>
        /// Log保存名の頭文字
        /// 既定値はlogfile
        /// </summary>
        public string FileSuffix
        {
            get { return this._sFileSuffix; }
            set { this._sFileSuffix = value; }
        }

        /// <summary>
        /// Logファイルの拡張子
        /// 既定値はtxt
        /// </summary>
        public string FileExt
        {
            get { return _sFileExt; }
            set { _sFileExt = value; }
        }

        /// <summary>
        /// ファイルオープンの失敗時に例外を投げるか
        /// </summary>
        /// <remarks>デフォルト値はfalse</remarks>
        public bool OpenExceptionThrow
        {
            get { return _bOpenExceptionThrow; }
            set { _bOpenExceptionThrow = value; }
        }

        /// <summary>
        /// デフォルトのLogManageのインスタンスを返す
        /// </summary>
        public static LogMgr Ins
        {
            get { return InsID("DEF"); }
        }

        /// <summary>
        /// 特殊なLogManageのインスタンスを返す
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static LogMgr InsID(string sId)
        {
            // 始めて使われる際は、インスタンスを作成する
            if (_MyInstanceTbl == null)
            {
                _MyInstanceTbl = new System.Collections.Hashtable();
            }
            if (!_MyInstanceTbl.ContainsKey(sId))
            {
                // Each ID maps to one instance for the life of the process, so settings made
                // through one InsID call are seen by every later caller using the same ID. Lookup
                // and creation run one thread at a time.
                _MyInstanceTbl.Add(sId, new LogMgr());
            }
            return (LogMgr)_MyInstanceTbl[sId];
        }

        /// <summary>
        /// Private so that instances only come from InsID or Ins, which keeps one writer per ID and
        /// avoids two writers opening the same file.
        /// </summary>
        private LogMgr()
        {
            _wFileSw = null;
            _Strb = new System.Text.StringBuilder();
            // Indexed directly by the LEVEL_ constants, so a level outside 0 to 4 that passes the
            // level check makes the lookup throw. Each tag is padded to six characters so the
            // message text lines up.
            _saLevelString = new string[] { "ERROR ", "WARN  ", "INFO  ", "DEBUG ", "DEBUG2" };
            _oLockObj = new object();
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        private void FileOpen(System.DateTime TimeNow)
        {
            // オープンしているストリームがあれば
            if (_wFileSw != null)
            {
                // 月別モードの場合
                if (_nMode == FILEMODE_MM)
                {
                    // 記録日付が前回記録と同じ月なら
                    if (_beforeTime.Year == TimeNow.Year && _beforeTime.Month == TimeNow.Month)
                    {
                        return;
                    }
                }
                // ユーザー指定ファイルでなければ
                else if (_nMode != FILEMODE_USER)
                {
                    // 記録日付が前回記録と同じ日なら
                    if (_beforeTime.Year == TimeNow.Year && _beforeTime.Month == TimeNow.Month && _beforeTime.Day == TimeNow.Day)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // すでにストリームが開いていれば、閉じる
            if (_wFileSw != null)
            {
                _wFileSw.Close();
                _wFileSw.Dispose();
                _wFileSw = null;
            }

            string sLogfileName = _sPath;
            sLogfileName += @"\";

            // 何を元にLoggingファイル名を作成するか
            string[] sFileMode ={ "dd", "MM", "MMdd", "yyyyMMdd" };
            if (_nMode != FILEMODE_USER)
            {
                sLogfileName += string.Format("{0}_{1}.{2}", _sFileSuffix, TimeNow.ToString(sFileMode[_nMode]), _sFileExt);
            }
            else
            {
                sLogfileName += string.Format("{0}.{1}", _sFileSuffix, _sFileExt);
            }

            // ディレクトリが存在しないなら作成する
            if (!System.IO.Directory.Exists(_sPath))
            {
                System.IO.Directory.CreateDirectory(_sPath);
            }

            bool bIsAppend = false; // 追記モードか判断するフラグ
            if (System.IO.File.Exists(sLogfileName))
            {
                // The creation time tells a file written earlier in the same period, which is
                // appended to, from one left over from an earlier day or month with the same name.
                // For example, a DD file "logfile_05.txt" from last month is overwritten. In user
                // mode an existing user file is overwritten on the first open, and appended to
                // when it is opened again after Close or a failed write.
                System.DateTime dt = System.IO.File.GetCreationTime(sLogfileName);
                // 月別モードの場合
                if (_nMode == FILEMODE_MM)
                {
                    // 作成日が同じ月かチェック
                    if (dt.Year == TimeNow.Year && dt.Month == TimeNow.Month)
                    {
                        bIsAppend = true;
                    }
                }
                // ユーザー指定ファイルでなければ
                else if (_nMode != FILEMODE_USER)
                {
                    // 作成日が同じかチェック
                    if (dt.Year == TimeNow.Year && dt.Month == TimeNow.Month && dt.Day == TimeNow.Day)
                    {
                        bIsAppend = true;
                    }
                }
                // ユーザー指定ファイルを開き直す場合は追記する
                else if (_beforeTime != System.DateTime.MinValue)
                {
                    bIsAppend = true;
                }

                // Appendで開かない場合は作成日を変更しておく
                if (bIsAppend == false) System.IO.File.SetCreationTime(sLogfileName, TimeNow);
            }

            // If opening fails, _wFileSw stays null. Write catches the exception, and the next
            // call tries to open again.
            _wFileSw = new System.IO.StreamWriter(sLogfileName, bIsAppend, System.Text.Encoding.GetEncoding("Shift_JIS"));
        }

        #region - Writeメソッド -
        /// <summary>
        /// Log文字列を出力(Error)
        /// </summary>
        public void WriteError(string sWriteString)
        {
            Write(sWriteString, LEVEL_ERROR);
        }
        /// <summary>
        /// 例外をもとにLog文字列を出力(Error)
        /// </summary>
        public void WriteError(System.Exception Err)
        {
            Write(Err, LEVEL_ERROR);
        }
        /// <summary>
        /// Log文字列を出力(Warn)
        /// </summary>
        public void WriteWarn(string sWriteString)
        {
            Write(sWriteString, LEVEL_WARN);
        }
        /// <summary>
        /// Log文字列を出力(Info)
        /// </summary>
        public void WriteInfo(string sWriteString)
        {
            Write(sWriteString, LEVEL_INFO);
        }
        /// <summary>
        /// Log文字列を出力(Debug)
        /// </summary>
        public void WriteDebug(string sWriteString)
        {
            Write(sWriteString, LEVEL_DEBUG);
        }
        /// <summary>
        /// Log文字列を出力(Debug2)
        /// </summary>
        public void WriteDebug2(string sWriteString)
        {
            Write(sWriteString, LEVEL_DEBUG2);
        }
        #endregion

        /// <summary>
        /// 文字列ないしは Exceptionを出力する
        /// </summary>
        /// <param name="oWriteData">System.String か System.Exception</param>
        /// <param name="nLevel">LEVEL_ERROR, LEVEL_WARN, LEVEL_INFO, LEVEL_DEBUG, LEVEL_DEBUG2のいずれか</param>
        private void Write(object oWriteData, int nLevel)
        {
            // 出力を行わないレベルなら終了
            if (nLevel > _nLevel)
            {
                return;
            }

            lock (this._oLockObj)
            {
                // One timestamp is used for the rollover check, for _beforeTime and for the
                // printed time, so a line never lands in a file from a different period than its
                // stamp.
                System.DateTime TimeNow = System.DateTime.Now;

                // ファイルオープン
                try
                {
                    FileOpen(TimeNow);
                }
                catch (System.Exception E)
                {
                    if (_bOpenExceptionThrow)
                    {
                        // Only failures to open are rethrown, and only when OpenExceptionThrow is
                        // set. Otherwise the message is dropped quietly.
                        throw new System.Exception("ファイルオープンに失敗しました。", E);
                    }
                    return;
                }
                // This is set only after a successful open. The next call compares against it to
                // decide whether to roll over.
                _beforeTime = TimeNow;

                //Log出力
                try
                {
                    string c = this._bHeaderCsv ? "," : " ";
                    // The shared StringBuilder is reset and reused on each call. This is only
                    // correct because every use is inside the lock.
                    _Strb.Length = 0;
                    if (_bTimeOut)
                    {
                        _Strb.Append(TimeNow.ToString(DATEFORMAT));
                        _Strb.Append(c);
                    }
                    if (_bLevelOut)
                    {
                        _Strb.Append(_saLevelString[nLevel]);
                        _Strb.Append(c);
                    }
                    // 渡されたWriteDataの型で出力処理を切り分ける
                    if (oWriteData is string)
                    {
                        _Strb.Append((string)oWriteData);
                    }
                    else if (oWriteData is System.Exception)
                    {
                        System.Exception E = (System.Exception)oWriteData;
                        _Strb.Append(E.ToString());
                    }
                    _wFileSw.WriteLine(_Strb.ToString());
                    // Flushing after every line means nothing is lost if the process ends without
                    // Close, at the cost of one disk write per message.
                    _wFileSw.Flush();
                }
                catch
                {
                    // A write failure closes the stream and drops the message. The next Write
                    // reopens the file and appends to it if it was created in the same period, or
                    // in user mode.
                    Close();
                }
            }
        }
        /// <summary>
        /// ログを閉じる
        /// </summary>
        public void Close()
        {
            // This takes the same lock as Write, so it never closes the stream under a Write on
            // another thread. A later Write reopens the file on its own.
            lock (this._oLockObj)
            {
                if (_wFileSw != null)
                {
                    _wFileSw.Close();
                    _wFileSw.Dispose();
                    _wFileSw = null;
                }
            }
        }
    }
}
