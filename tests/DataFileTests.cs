using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace InsertLabel.Tests
{
    public class DataFileTests
    {
        public DataFileTests()
        {
            TestSupport.Folders();
        }

        private static readonly object[][] Table =
        {
            new object[] { 1, "表紙" },
            new object[] { 3, "第2章, \"概要\"" },
            new object[] { 12, "一行目\r\n二行目" },
        };

        private static void SaveAndLoadBack(string ext)
        {
            string file = Path.Combine(TestSupport.NewDir(), "table" + ext);
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Grid.Rows.Clear();
                foreach (object[] row in Table) ui.Grid.Rows.Add(row);
                ui.Call("SaveTable", file);
                ui.Grid.Rows.Clear();
                ui.Grid.Rows.Add(7, "消える行");
                ui.Call("LoadDataFile", file, true);

                Assert.Equal(new[] { CommonMessage.MsgFinishSaveText, CommonMessage.MsgFinishLoadText }, ui.Messages);
                Assert.Equal(Table.Select(r => r[0] + "|" + r[1]), ui.Rows().Select(r => r.Item1 + "|" + r.Item2));
            });
        }

        [Fact]
        public void CsvSavedFromTableLoadsBackEqual()
        {
            SaveAndLoadBack(".csv");
        }

        [Fact]
        public void XlsSavedFromTableLoadsBackThroughConverter()
        {
            SaveAndLoadBack(".xls");
        }

        [Fact]
        public void WrongExtensionsAreRefused()
        {
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Call("LoadDataFile", TestSupport.WriteCsv("1,a") + ".txt", true);
                ui.Call("SaveTable", Path.Combine(TestSupport.NewDir(), "t.xlsx"));
                Assert.Equal(new[] { CommonMessage.MsgXlsxSelectErr, CommonMessage.MsgXlsSelectErr }, ui.Messages);
            });
        }

        [Fact]
        public void BadPageIsRefusedWithItsRowAndNothingIsAdded()
        {
            string csv = TestSupport.WriteCsv("1,a\r\n\r\n二,b\r\n");
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Call("LoadDataFile", csv, false);
                Assert.Equal(new[] { CommonMessage.MsgLoadDataErr + "\n[3]行目の入力データが正しくありません。" }, ui.Messages);
                Assert.Single(ui.Rows());
            });
        }

        [Fact]
        public void ImportStopsAtMaxLineAndAppends()
        {
            StringBuilder text = new StringBuilder();
            for (int i = 1; i <= CommonValue.MaxLabelCount + 5; i++) text.Append(i + ",ラベル" + i + "　\r\n");
            string csv = TestSupport.WriteCsv(text.ToString());
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Call("LoadDataFile", csv, false);
                var rows = ui.Rows();
                Assert.Equal(CommonValue.MaxLabelCount + 1, rows.Count);
                Assert.Equal("2|第1章", rows[0].Item1 + "|" + rows[0].Item2);
                Assert.Equal(CommonValue.MaxLabelCount + "|ラベル" + CommonValue.MaxLabelCount, rows.Last().Item1 + "|" + rows.Last().Item2);
            });
        }

        [Fact]
        public void ConverterFailsOnMissingSourceAndConvertsWithItsArguments()
        {
            string dir = TestSupport.NewDir();
            Func<string, int> run = arguments =>
            {
                Process p = Process.Start(new ProcessStartInfo(Path.Combine(TestSupport.BinDir, "xlscsvConverter.exe"), arguments) { UseShellExecute = false });
                p.WaitForExit();
                return p.ExitCode;
            };
            Assert.NotEqual(0, run("toCSV test \"" + Path.Combine(dir, "none.xls") + "\" \"" + Path.Combine(dir, "a.csv") + "\" 1 1000 2"));

            string csv = TestSupport.WriteCsv("1,a,x\r\n2,b,y\r\n3,c,z\r\n");
            string xls = Path.Combine(dir, "b.xls");
            Assert.Equal(0, run("toXLS test \"" + csv + "\" \"" + xls + "\" 1 2 1"));
            string back = Path.Combine(dir, "c.csv");
            Assert.Equal(0, run("toCSV test \"" + xls + "\" \"" + back + "\" 1 1000 2"));
            Assert.Equal("1,\r\n2,\r\n", File.ReadAllText(back, TestSupport.ShiftJis));
        }
    }
}
