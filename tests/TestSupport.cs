/*
 * Shared helpers for the startup tests. They call Program's private static startup steps through
 * reflection, install the viewer registry entries with a shell script, and make unique temp
 * folders for sample documents and CSV input. The startup steps change static state in
 * CommonValue.Instance and the registry, so the assembly attribute turns off parallel test runs to
 * keep tests from disturbing each other.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InsertLabel.Tests
{
    /// <summary>
    /// テスト共通: Program の起動手順（ライセンス確認の後）を Program と同じ順で呼ぶ、一時フォルダ、CSV
    /// </summary>
    internal static class TestSupport
    {
        public static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");

        /// <summary>リポジトリの stubs/ （bin/ の隣）</summary>
        public static string StubsDir
        {
            // Goes from the test assembly's folder up one level into stubs and returns an absolute
            // path.
            get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(TestSupport).Assembly.Location), "..", "stubs")); }
        }

        public static string BinDir
        {
            get { return Path.GetDirectoryName(typeof(Program).Assembly.Location); }
        }

        /// <summary>Program の private static メソッドを呼ぶ（例外はそのまま投げる）</summary>
        public static void Call(string method, params object[] args)
        {
            MethodInfo m = typeof(Program).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                m.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the method's own exception, so Assert.Throws sees CommonException
                // rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>フォルダとログ（CheckLicense より前の手順）。変換プログラムは bin/ にある</summary>
        public static void Folders()
        {
            Call("FolderSetting");
            Call("LogSetting");
            // Set after both steps, so ExeDir ends up as BinDir whatever they assign.
            CommonValue.Instance.ExeDir = BinDir;
        }

        /// <summary>CheckLicense の後の起動手順を Program.Main の順に行う</summary>
        public static void StartAfterLicense(string[] args)
        {
            Folders();
            Call("CheckDWViewer");
            Call("CheckDWVersion");
            // args is wrapped in an object array so that it is passed as the single string[]
            // parameter instead of being spread out as params.
            Call("ArgSetting", new object[] { args });
            Call("ParamSetting");
        }

        public static void Registry()
        {
            // Runs the script with bash, waits for it, and fails the test unless it exits with
            // zero.
            Process p = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(StubsDir, "dwviewer-registry.sh") + "\"") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "inslb_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>見本の文書またはバインダーを一時フォルダにコピーする</summary>
        public static string CopySample(string name)
        {
            // Each copy gets its own new folder, so two copies of the same sample never collide.
            string path = Path.Combine(NewDir(), name);
            File.Copy(Path.Combine(StubsDir, name), path);
            return path;
        }

        public static string WriteCsv(string text)
        {
            string path = Path.Combine(NewDir(), "data.csv");
            File.WriteAllText(path, text, ShiftJis);
            return path;
        }
    }
}
