/*
 * Exercises LogMgr by taking a named instance from InsID, pointing it at a fresh temp folder,
 * writing at several levels, closing it and reading the file back as Shift_JIS. A GUID in each
 * instance ID and folder keeps instances and files from different tests apart. The checks cover
 * the file name that Mode picks, the level filter, the CSV separator and the behaviour when the
 * folder cannot be opened.
 */
using System;
using System.IO;
using System.Text;
using LogManager;
using Xunit;

namespace InsertLabel.Tests
{
    public class LogMgrTests
    {
        /// <summary>
        /// This only builds a unique path and does not create the folder; the tests then expect the
        /// log file to appear inside it.
        /// </summary>
        private static string NewDir()
        {
            return Path.Combine(Path.GetTempPath(), "logtest_" + Guid.NewGuid().ToString("N"));
        }

        private static string ReadAll(string path)
        {
            // FileShare.ReadWrite allows reading while another handle still has the file open for
            // writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS")))
                return sr.ReadToEnd();
        }

        [Fact]
        public void WritesTimeAndLevelTagIntoFileNamedByMode()
        {
            LogMgr log = LogMgr.InsID("mode_" + Guid.NewGuid());
            log.Path = NewDir();
            log.FileSuffix = "Log";
            log.Mode = LogMgr.FILEMODE_YYYYMMDD;
            log.WriteInfo("ログ初期化完了");
            log.WriteError("失敗");
            log.Close();

            // In FILEMODE_YYYYMMDD the name is the suffix, an underscore, today's date as yyyyMMdd
            // and .txt. The test assumes the day does not change between the writes and this line.
            string file = Path.Combine(log.Path, "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            string[] lines = File.ReadAllLines(file, Encoding.GetEncoding("Shift_JIS"));
            Assert.Equal(2, lines.Length);
            // A line is the timestamp, a space, the level padded to six characters, a space and
            // the message. So INFO gets two pad spaces plus the separator, three in all, and ERROR
            // gets one plus the separator.
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d INFO   ログ初期化完了$", lines[0]);
            Assert.EndsWith(" ERROR  失敗", lines[1]);
        }

        [Fact]
        public void UserModeUsesSuffixOnlyAndLevelAboveLevelIsDropped()
        {
            LogMgr log = LogMgr.InsID("level_" + Guid.NewGuid());
            log.Path = NewDir();
            // With FILEMODE_USER and no FileSuffix set, the expected file is the fixed name
            // logfile.txt.
            log.Mode = LogMgr.FILEMODE_USER;
            // LEVEL_WARN drops the INFO and DEBUG writes below, while WARN and ERROR are kept.
            log.Level = LogMgr.LEVEL_WARN;
            log.WriteInfo("info");
            log.WriteDebug("debug");
            log.WriteWarn("warn");
            log.Close();
            // 閉じた後に書いても、それまでのログは残る
            log.WriteError("again");
            log.Close();

            // Both the WARN line and the ERROR written after Close must be in one file, so the
            // write after Close appends instead of truncating.
            string text = ReadAll(Path.Combine(log.Path, "logfile.txt"));
            Assert.DoesNotContain("info", text);
            Assert.DoesNotContain("debug", text);
            Assert.Contains("WARN   warn", text);
            Assert.Contains("ERROR  again", text);
        }

        [Fact]
        public void HeaderCsvSeparatesWithCommas()
        {
            LogMgr log = LogMgr.InsID("csv_" + Guid.NewGuid());
            log.Path = NewDir();
            log.Mode = LogMgr.FILEMODE_USER;
            log.HeaderCsv = true;
            log.WriteError(new InvalidOperationException("boom"));
            log.Close();

            string text = ReadAll(Path.Combine(log.Path, "logfile.txt"));
            // In CSV mode the separators become commas and the level keeps its padding ("ERROR
            // ,"). The exception is written starting with its type name and message.
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d,ERROR ,System.InvalidOperationException: boom", text);
        }

        [Fact]
        public void UnopenablePathDropsOrThrows()
        {
            // ファイルをフォルダとして指定するとオープンできない
            string blocker = Path.GetTempFileName();
            LogMgr log = LogMgr.InsID("open_" + Guid.NewGuid());
            // A file path given as the folder makes opening fail; by default the write below is
            // dropped without throwing.
            log.Path = blocker;
            log.Mode = LogMgr.FILEMODE_USER;
            log.WriteError("dropped");

            // Once OpenExceptionThrow is set, the same open failure surfaces as a plain Exception
            // with the fixed message checked below.
            log.OpenExceptionThrow = true;
            Exception e = Assert.Throws<Exception>(() => log.WriteError("thrown"));
            Assert.Equal("ファイルオープンに失敗しました。", e.Message);
        }
    }
}
