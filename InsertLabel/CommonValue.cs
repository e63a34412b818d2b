/*
 * Holds application-wide values in a single instance that is created when the class is first used
 * and reached through Instance. These values are the folder paths, the error logger, the license
 * kind, and limits on input length and label count. The folders and the logger start null and are
 * filled in through setters. Setting AppDir also rewrites the configuration file name into a path
 * under that folder. AppName derives the window title from the license kind, so the title changes
 * once ProductLicense is set.
 */
using LogManager;
using System.IO;

namespace InsertLabel
{
    /// <summary>
    /// 共通で使用する値
    /// </summary>
    public class CommonValue
    {
        /// <summary>
        /// Base title; AppName prefixes it with a bracketed edition marker for some license kinds.
        /// </summary>
        private const string appName = "ラベル挿入";
        public const int MaxInputLength = 180;
        public const int MaxLabelCount = 1000;

        /// <summary>
        /// Created by the static initializer; the private constructor keeps it the only instance.
        /// </summary>
        private static CommonValue instance = new CommonValue();

        /// <summary>
        /// アプリケーションのフォルダ
        /// </summary>
        private string appDir;

        private CommonValue()
        {
        }

        public static CommonValue Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// アプリケーションのフォルダ
        /// </summary>
        public string AppDir
        {
            get { return appDir; }
            set
            {
                appDir = value;
                // ConfFileName is a bare file name until this runs; afterwards it is joined to the
                // folder, so a folder D gives D\insertLabel.conf.
                confFileName = Path.Combine(appDir, confFileName);
            }
        }

        /// <summary>
        /// 作業用フォルダ
        /// </summary>
        private string appTmpDir;

        /// <summary>
        /// 作業用フォルダ
        /// </summary>
        public string TmpDir
        {
            get { return appTmpDir; }
            set { appTmpDir = value; }
        }

        /// <summary>
        /// エラーログのフォルダ
        /// </summary>
        private string errorLogDir;

        /// <summary>
        /// エラーログのフォルダ
        /// </summary>
        public string ErrorLogDir
        {
            get { return errorLogDir; }
            set { errorLogDir = value; }
        }

        /// <summary>
        /// EXEのフォルダ
        /// </summary>
        private string exeDir;

        /// <summary>
        /// EXEのフォルダ
        /// </summary>
        public string ExeDir
        {
            get { return exeDir; }
            set { exeDir = value; }
        }

        /// <summary>
        /// 設定情報のファイル名（パス付き）
        /// </summary>
        string confFileName = "insertLabel.conf";

        /// <summary>
        /// 設定情報のファイル名（パス付き）
        /// </summary>
        public string ConfFileName
        {
            get { return confFileName; }
        }

        /// <summary>
        /// エラーログ
        /// </summary>
        private LogMgr errLogInstance;

        /// <summary>
        /// エラーログ
        /// </summary>
        public LogMgr ErrorLogger
        {
            get { return errLogInstance; }
            set { errLogInstance = value; }
        }

        /// <summary>
        /// Starts as Illegal until a license is determined, and AppName then returns the plain
        /// title.
        /// </summary>
        private LicenseKind productLicense = LicenseKind.Illegal;

        public LicenseKind ProductLicense
        {
            get { return productLicense; }
            set { productLicense = value; }
        }

        public string AppName
        {
            get
            {
                // Regular, Illegal and any unlisted value return the plain title; promotional,
                // evaluation and trial licenses each prepend their own marker.
                switch (productLicense)
                {
                    case LicenseKind.Regular:
                        return appName;

                    case LicenseKind.Promotional:
                        return "【販促版】" + appName;

                    case LicenseKind.Evaluation:
                        return "【評価版】" + appName;

                    case LicenseKind.Trial:
                        return "【体験版】" + appName;

                    case LicenseKind.Illegal:
                    default:
                        return appName;
                }
            }
        }
    }
}
