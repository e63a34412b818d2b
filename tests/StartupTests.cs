/*
 * Drives Program's startup steps one at a time through TestSupport and checks which
 * CommonException message each failure gives. The steps keep Program.Main's order: folders and
 * logging, the license check, the viewer registry check, the version check, argument parsing and
 * settings loading. Tests that change shared process state restore it in a finally block, because
 * all tests share one process. That state is the registry key, an environment variable and the
 * settings file.
 */
using System;
using System.IO;
using Xunit;

namespace InsertLabel.Tests
{
    public class StartupTests
    {
        [Fact]
        public void LicenseStandInRefuses()
        {
            TestSupport.Folders();
            // CheckLicense is called on its own right after Folders. Here it throws MsgInstallErr
            // and leaves ProductLicense at Illegal.
            CommonException e = Assert.Throws<CommonException>(() => TestSupport.Call("CheckLicense"));
            Assert.Equal(CommonMessage.MsgInstallErr, e.Message);
            Assert.Equal(LicenseKind.Illegal, CommonValue.Instance.ProductLicense);
        }

        [Fact]
        public void StartsOnSampleAndCreatesSettingsFile()
        {
            TestSupport.Registry();
            TestSupport.Folders();
            // Deleting the settings file first shows that startup writes a new one when none
            // exists.
            File.Delete(CommonValue.Instance.ConfFileName);
            string doc = TestSupport.CopySample("sample.xdw");

            TestSupport.StartAfterLicense(new[] { doc });

            Assert.True(File.Exists(CommonValue.Instance.ConfFileName));
            Assert.True(Directory.Exists(CommonValue.Instance.TmpDir));
            // At least one file in ErrorLogDir shows that logging set up by LogSetting was written
            // during startup.
            Assert.NotEmpty(Directory.GetFiles(CommonValue.Instance.ErrorLogDir));
        }

        [Fact]
        public void ViewerKeyMissingStopsStart()
        {
            // Mono はレジストリをプロセス内に持つので、同じプロセスで消して戻す
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\FujiXerox\DWSVLT", false);
            try
            {
                CommonException e = Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new[] { TestSupport.CopySample("sample.xdw") }));
                Assert.Equal(CommonMessage.MsgNeedDwLErr, e.Message);
            }
            finally
            {
                // Recreates the key with PATH pointing at StubsDir, so later tests in the same
                // process find the viewer again.
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\FujiXerox\DWSVLT").SetValue("PATH", TestSupport.StubsDir);
            }
        }

        [Fact]
        public void VersionUnderSevenStopsStart()
        {
            TestSupport.Registry();
            // A build info of 6.2.1 must make CheckDWVersion throw MsgNeedDwErr. The finally
            // clears the variable so later tests see the default.
            Environment.SetEnvironmentVariable("XDW_STUB_BUILD_INFO", "6.2.1");
            try
            {
                CommonException e = Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new[] { TestSupport.CopySample("sample.xdw") }));
                Assert.Equal(CommonMessage.MsgNeedDwErr, e.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDW_STUB_BUILD_INFO", null);
            }
        }

        [Fact]
        public void ArgumentMustBeOneExistingDwFile()
        {
            TestSupport.Registry();
            string doc = TestSupport.CopySample("sample.xdw");
            string other = Path.ChangeExtension(doc, ".txt");
            File.Copy(doc, other);

            // Zero or two arguments give MsgArgErr. A path that does not exist gives
            // MsgArgFileNotFoundErr. An existing copy with a .txt extension gives
            // MsgArgFileNotDwErr.
            Assert.Equal(CommonMessage.MsgArgErr, Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new string[0])).Message);
            Assert.Equal(CommonMessage.MsgArgErr, Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new[] { doc, doc })).Message);
            Assert.Equal(CommonMessage.MsgArgFileNotFoundErr, Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new[] { doc + ".xdw" })).Message);
            Assert.Equal(CommonMessage.MsgArgFileNotDwErr, Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new[] { other })).Message);
            // 引用符と末尾の \ は取り除いて確かめる
            TestSupport.StartAfterLicense(new[] { "\"" + doc + "\"" });
        }

        [Fact]
        public void UnreadableSettingsFileStopsStart()
        {
            TestSupport.Registry();
            TestSupport.Folders();
            // A line with no separator makes settings loading fail. The message only starts with
            // MsgParamLoadErr, so detail may follow it.
            File.WriteAllText(CommonValue.Instance.ConfFileName, "区切りのない行\n");
            try
            {
                CommonException e = Assert.Throws<CommonException>(() => TestSupport.StartAfterLicense(new[] { TestSupport.CopySample("sample.xdw") }));
                Assert.StartsWith(CommonMessage.MsgParamLoadErr, e.Message);
            }
            finally
            {
                // Removing the file keeps the broken settings from reaching later tests.
                File.Delete(CommonValue.Instance.ConfFileName);
            }
        }
    }
}
