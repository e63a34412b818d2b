/*
 * Starts the application. A named mutex blocks a second instance, then setup steps run in a fixed
 * order before FormInsertLabel opens for the single document path given on the command line.
 * FolderSetting fills the directory paths in CommonValue.Instance, including ErrorLogDir, which
 * LogSetting uses. LogSetting stores the logger that ArgSetting writes to, and CheckLicense stores
 * the license kind. Each check signals failure by throwing, mostly CommonException, and Main
 * reports any exception through CommonMessage.OutputError instead of starting the form.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using FujiXerox.DocuWorks.Toolkit;

namespace InsertLabel
{
    static class Program
    {
        [DllImport("Custom.dll", EntryPoint = "LicenseCheck")]
        private static extern int LicenseCheck(string sKey, System.Text.StringBuilder sbLimitDate, uint unLDSize);

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                //二重起動を抑止
                Mutex mutex = new Mutex(false, "InsertLabelApp");

                // WaitOne(0) returns at once. False means another process already owns the mutex
                // named InsertLabelApp, and startup stops with MsgDuplexErr before any setup runs.
                if (mutex.WaitOne(0, false) == false)
                {
                    throw new CommonException(CommonMessage.MsgDuplexErr, null);
                }

                // ArgSetting must come before the read of args[0] below, because it is what
                // guarantees exactly one argument. Any exception in this block skips
                // Application.Run and is reported by the catch. The finally releases the mutex
                // after the form closes or setup fails.
                try
                {

                    //各フォルダの設定
                    FolderSetting();

                    //ログ設定
                    LogSetting();

                    //ライセンス確認
                    CheckLicense();

                    //DocuWorks Viewerの存在確認
                    CheckDWViewer();

                    //DocuWorks Viewerのバージョンを確認
                    CheckDWVersion();

                    //起動時引数
                    ArgSetting(args);

                    //パラメータロード
                    ParamSetting();

                    //起動
                    FormInsertLabel f = new FormInsertLabel();
                    //DWファイルを登録
                    f.DwFilePath = args[0];

                    // Blocks until the form closes. The mutex stays held the whole time, so a
                    // second start fails throughout.
                    Application.Run(f);

                }
                catch (Exception e)
                {
                    CommonMessage.OutputError(e);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception e)
            {
                // Catches failures to create or acquire the mutex, including the duplicate-start
                // case. In that case the mutex was never owned, so no release is attempted.
                CommonMessage.OutputError(e);
            }

        }

        ///<summary>
        /// DocuWorksのバージョンを確認する
        ///
        /// 生成方法： Main からのみ コールされる
        ///</summary>
        private static void CheckDWVersion()
        {
            string buildVer = string.Empty;
            // GET_BUILD_INFO fills buildVer with a dotted version. A nonzero return, or a first
            // component below 7, stops startup, so 7.3.0 passes and 6.2.1 fails. A non-numeric
            // first part makes int.Parse throw FormatException, which Main reports.
            int ret = Xdwapi.XDW_GetInformation((int)GetInformationIndex.GET_BUILD_INFO, ref buildVer);

            if (ret != 0)
            {
                throw new CommonException(CommonMessage.MsgNeedDwErr, null);
            }

            string[] versions = buildVer.Split('.');
            if (versions.Length > 0)
            {
                int majorVersion = int.Parse(versions[0]);
                if (majorVersion < 7)
                {
                    throw new CommonException(CommonMessage.MsgNeedDwErr, null);
                }
            }
            else
            {
                throw new CommonException(CommonMessage.MsgNeedDwErr, null);
            }

        }

        /// <summary>
        /// ViewerLightのレジストリを見て、DocuWorks Viewer Light がインストールされていなければ ViewerLight のエラーをはく
        /// 
        /// 生成方法：Mainでのみ呼ばれるもの
        /// </summary>
        private static void CheckDWViewer()
        {
            // Opens the key read-only under HKEY_LOCAL_MACHINE. A missing key, or a missing or
            // empty PATH value, raises MsgNeedDwLErr.
            RegistryKey productRegkey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\FujiXerox\DWSVLT", false);

            if (productRegkey == null)
            {
                throw new CommonException(CommonMessage.MsgNeedDwLErr, null);
            }
            else
            {
                string instDir = (string)productRegkey.GetValue("PATH");
                if (String.IsNullOrEmpty(instDir))
                {
                    throw new CommonException(CommonMessage.MsgNeedDwLErr, null);
                }
            }
        }

        /// <summary>
        /// ライセンス認証を行う（共通関数）　認証に失敗したら Exception
        /// </summary>
        private static void CheckLicense()
        {
            //明示的にStringBuilder領域を確保しておく
            System.Text.StringBuilder LDBuf = new System.Text.StringBuilder(16);
            //LD制限：色々あるのでStringBuilder使います
            int ret = LicenseCheck("YOUR_APP_CODE", LDBuf, (uint)(LDBuf.Capacity + 1));

            // LDBuf receives the text shown in the evaluation and trial messages. Results 0 and 1
            // both map to Regular. Each negative or unlisted result throws, which Main reports
            // before any form opens.
            switch (ret)
            {
                case (int)LicenseType.LC_REGIST_LICENSE:                  // 正規ライセンスを確認
                case (int)LicenseType.LC_TAKEOVER_LICENSE:                // 過去ライセンスを確認
                    CommonValue.Instance.ProductLicense = LicenseKind.Regular;
                    break;
                case (int)LicenseType.LC_PROMOTIONAL:                     // キャンペーンライセンスを確認
                    CommonValue.Instance.ProductLicense = LicenseKind.Promotional;
                    break;
                case (int)LicenseType.LC_TEMPLICENSE:                     // 評価ライセンスを確認
                    MessageBox.Show("現在登録されているシリアル番号は評価版シリアルです。\n" + LDBuf.ToString() + " までご利用いただけます。", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    CommonValue.Instance.ProductLicense = LicenseKind.Evaluation;
                    break;
                case (int)LicenseType.LC_TRIALLICENSE:                    // トライアルライセンス確認
                    MessageBox.Show("現在インストールされているのは体験版です。\nあと " + LDBuf.ToString() + "間 ご利用いただけます。", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    CommonValue.Instance.ProductLicense = LicenseKind.Trial;
                    break;
                case (int)LicenseType.LC_OVER_TEMPLICENSE:              // 評価ライセンスを確認 ※評価範囲外
                    throw new CommonException("現在登録されているシリアル番号は評価版シリアルです。\n使用期限が切れているためご利用できません。\n引き続きご利用になる場合は、製品をご購入ください。", null);
                case (int)LicenseType.LC_OVER_TRAILLICENSE:             // トライアルライセンス ※期限内に起動していない
                    throw new CommonException("現在インストールされているのは体験版です。\n使用期限が切れているためご利用できません。\n引き続きご利用になる場合は、製品をご購入ください。", null);
                case (int)LicenseType.LC_NOVERSION:                     // NOVERシリアル
                case (int)LicenseType.LC_UNMATCH:                       // レジキーシリアル不一致
                case (int)LicenseType.LC_ILLEGAL_LICENSE:               // 不正なライセンス
                default:
                    throw new CommonException("正規の手順によりもう一度再インストールしてください。（ライセンスキー照合エラー）", null);
            }
        }

        ///<summary>
        /// パラメータを初期化
        ///
        /// 生成方法：Mainでのみ呼ばれるもの
        ///</summary>
        private static void ParamSetting()
        {
            // The order matters. Folders must exist before logging, because the log path is
            // ErrorLogDir, and ArgSetting writes to this logger.
            //パラメータファイルロード
            //メインiniファイル
            string filePath = CommonValue.Instance.ConfFileName;
            // LoadFile returning false with no file on disk counts as a first run: SaveFile writes
            // the parameter manager's current values to that path and startup continues. A file
            // that exists but fails to load stops startup, with its path in the message.
            if (ParameterManager.Instance.LoadFile(filePath) == false)
            {
                //失敗
                if (!File.Exists(filePath))
                {
                    ParameterManager.Instance.SaveFile(filePath);
                }
                else
                {
                    //ファイルが存在するのにロードできないのはエラー終了
                    throw new CommonException(CommonMessage.MsgParamLoadErr + "file[" + filePath + "]", null);
                }
            }


        }

        ///<summary>
        /// LOG設定
        ///
        /// 生成方法：Mainでのみ呼ばれるもの
        ///</summary>
        private static void LogSetting()
        {
            //プロセスの個数を取得
            int ps_count = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length;

            //プロセス数付きのロガーを作る
            string LogID = ps_count.ToString() + "_log";
            // The logger ID carries the count of running processes with this executable's name, so
            // with one instance it is 1_log. The logger from InsID is set to debug level in
            // ErrorLogDir and stored in CommonValue.Instance.ErrorLogger for later writes.
            LogManager.LogMgr log = LogManager.LogMgr.InsID(LogID);

            //プロセス数付きロガーの設定
            log.FileSuffix = "Log";
            log.Path = CommonValue.Instance.ErrorLogDir;    //アプリケーションフォルダ配下にログを吐く
            log.Mode = LogManager.LogMgr.LEVEL_DEBUG;

            CommonValue.Instance.ErrorLogger = log;

            log.WriteInfo("ログ初期化完了");
        }

        ///<summary>
        /// フォルダ設定
        ///
        /// 生成方法：Mainでのみ呼ばれるもの
        ///</summary>
        private static void FolderSetting()
        {
            //アプリケーションフォルダ
            //c:\Users\ユーザ名\AppData\Roaming\ZenvaLio\INSLB\
            CommonValue.Instance.AppDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\AssistV\INSLB";

            try
            {
                // AppDir sits under the roaming application data folder. A creation failure is
                // rethrown as a CommonException carrying the folder path and the original
                // exception, and the temp and log folders below are handled the same way.
                if (!Directory.Exists(CommonValue.Instance.AppDir))
                {
                    Directory.CreateDirectory(CommonValue.Instance.AppDir);
                }
            }
            catch (Exception e)
            {
                throw new CommonException(CommonMessage.MsgCreateAppFolderErr + "folder[" + CommonValue.Instance.AppDir + "] error[" + e.ToString() + "]", e);
            }

            //一時フォルダ
            //[アプリケーションフォルダ]\temp
            CommonValue.Instance.TmpDir = Path.Combine(CommonValue.Instance.AppDir, "temp");
            try
            {
                // An existing temp folder is emptied on every start through
                // CommonUtilities.ClearFolder with false, so files left by an earlier run are
                // removed. A missing one is simply created.
                if (!Directory.Exists(CommonValue.Instance.TmpDir))
                {
                    Directory.CreateDirectory(CommonValue.Instance.TmpDir);
                }
                else
                {
                    //既にあったら消す
                    //下下にフォルダがあった場合は消さないようにする
                    CommonUtilities.ClearFolder(CommonValue.Instance.TmpDir, false);
                }
            }
            catch (Exception e)
            {
                throw new CommonException(CommonMessage.MsgCreateTmpFolderErr + "folder[" + CommonValue.Instance.TmpDir + "] error[" + e.ToString() + "]", e);
            }

            //エラーログフォルダ
            //[アプリケーションフォルダ]\log
            CommonValue.Instance.ErrorLogDir = Path.Combine(CommonValue.Instance.AppDir, "log");
            try
            {
                if (!Directory.Exists(CommonValue.Instance.ErrorLogDir))
                {
                    Directory.CreateDirectory(CommonValue.Instance.ErrorLogDir);
                }
            }
            catch (Exception e)
            {
                throw new CommonException(CommonMessage.MsgCreateLogFolderErr + "folder[" + CommonValue.Instance.ErrorLogDir + "] error[" + e.ToString() + "]", e);
            }


            //exe があるフォルダ
            CommonValue.Instance.ExeDir = Application.StartupPath;
        }

        /// <summary>
        /// Logs every argument, then requires exactly one. It strips surrounding double quotes and
        /// trailing backslashes, then checks that the file exists and that CommonUtilities.IsDWFile
        /// accepts it. For example, "C:\docs\a.xdw" in quotes becomes C:\docs\a.xdw.
        /// </summary>
        private static void ArgSetting(string[] args)
        {
            //起動時引数ログ
            foreach (string arg in args)
            {
                CommonValue.Instance.ErrorLogger.WriteInfo("起動引数[" + arg + "]");
            }


            //対象DWファイルチェック
            if (args.Length != 1)
            {
                throw new CommonException(CommonMessage.MsgArgErr, null);
            }

            //引数１
            string arg1 = args[0];

            //double quote除去
            arg1 = arg1.Trim(new char[] { '"' });

            //右トリム
            arg1 = arg1.TrimEnd(new char[] { '\\' });
            // A missing file is reported before the format check, so IsDWFile only ever sees
            // existing paths.
            if (!File.Exists(arg1))
            {
                throw new CommonException(CommonMessage.MsgArgFileNotFoundErr, null);
            }

            //DWファイル形式チェック
            if (!CommonUtilities.IsDWFile(arg1))
            {
                throw new CommonException(CommonMessage.MsgArgFileNotDwErr, null);
            }


        }

    }
}
