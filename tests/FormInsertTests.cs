using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InsertLabel.Tests
{
    public class FormInsertTests
    {
        public FormInsertTests()
        {
            TestSupport.Folders();
        }

        [Fact]
        public void InsertsTableRowsInPageOrder()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            Ui.Run(ui =>
            {
                ui.Open(doc);
                Assert.Equal("ラベル挿入 - sample.xdw", ui.Form.Text);
                Assert.Equal(new[] { Tuple.Create((object)2, (object)"第1章") }, ui.Rows());
                ui.Grid.Rows.Add(4, "付録");
                ui.Grid.Rows.Add(1, "表紙");
                ui.Get<ComboBox>("cmbPosition").SelectedIndex = 1;

                ui.Click("btnInsert");

                string output = Path.Combine(Path.GetDirectoryName(doc), "sample-ラベル挿入.xdw");
                Assert.Equal(CommonMessage.MsgConfirmInsertLabel, ui.Messages[0]);
                Assert.StartsWith(CommonMessage.MsgFinishInsertLabel + "\n", ui.Messages[1]);
                Assert.EndsWith("sample-ラベル挿入.xdw", ui.Messages[1]);
                string msg = "";
                List<RabelValue> labels = new LabelManager().ReadLabelText(output, ref msg).Cast<RabelValue>().ToList();
                Assert.Equal(new[] { 1, 2, 4 }, labels.Select(l => l.Page));
                Assert.Equal(new[] { "表紙", "第1章", "付録" }, labels.Select(l => l.Value));
                // 上端に左から並ぶ
                string xml = File.ReadAllText(output);
                Assert.Contains("x=\"1700\" y=\"0\" width=\"1500\"", xml);
            });
        }

        [Fact]
        public void RefusesEmptyTableAndOverlongText()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            Ui.Run(ui =>
            {
                ui.Open(doc);
                ui.Grid.Rows.Clear();
                ui.Click("btnInsert");
                ui.Grid.Rows.Add(1, new string('あ', CommonValue.MaxInputLength + 1));
                ui.Click("btnInsert");
                ui.Grid.Rows[0].Cells[1].Value = "a";
                ui.Answer = text => DialogResult.No;
                ui.Click("btnInsert");

                Assert.Equal(new[] { CommonMessage.MsgInsertTextErr, CommonMessage.MsgTextMaxLengthErr, CommonMessage.MsgConfirmInsertLabel }, ui.Messages);
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(doc)));
            });
        }

        [Fact]
        public void MixedPaperSizeAsksFirst()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            File.WriteAllText(doc, File.ReadAllText(doc).Replace("<page width=\"21000\" height=\"29700\" />\n</document>", "<page width=\"29700\" height=\"21000\" />\n</document>"));
            Ui.Run(ui =>
            {
                ui.Open(doc);
                ui.Answer = text => DialogResult.No;
                ui.Click("btnInsert");
                Assert.Equal(new[] { CommonMessage.MsgMixedPaperSize }, ui.Messages);
            });
        }

        [Fact]
        public void TooManyLabelsRefusedAndCancelLeavesNoOutput()
        {
            // ページの多い文書（挿入に時間がかかる）
            string doc = TestSupport.CopySample("sample.xdw");
            File.WriteAllText(doc, "<document>" + string.Concat(Enumerable.Repeat("<page width=\"21000\" height=\"29700\" />", CommonValue.MaxLabelCount)) + "</document>");
            Ui.Run(ui =>
            {
                ui.Open(doc);
                for (int i = 0; i <= CommonValue.MaxLabelCount; i++)
                {
                    ui.Grid.Rows.Add(CommonValue.MaxLabelCount - i % CommonValue.MaxLabelCount, "ラベル" + i);
                }
                ui.Click("btnInsert");
                ui.Grid.Rows.RemoveAt(0);
                ui.CancelProgress = true;
                ui.Click("btnInsert");
                Assert.Equal(new[] { CommonMessage.MsgLabelMaxCountErr, CommonMessage.MsgConfirmInsertLabel, CommonMessage.MsgCanceled }, ui.Messages);
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(doc)));
            });
        }

        [Fact]
        public void BinderIndexFillsTable()
        {
            string binder = TestSupport.CopySample("sample.xbd");
            Ui.Run(ui =>
            {
                ui.Open(binder);
                ui.Grid.Rows.Add(9, "残る行");
                ui.Click("menuLoadBinderAppend");
                ui.Click("menuLoadBinder");
                Assert.Equal(new[] { CommonMessage.MsgFinishLoadBinder, CommonMessage.MsgFinishLoadBinder }, ui.Messages);
                Assert.Equal(new[] { "1 表紙", "2 見積書", "4 仕様書" }, ui.Rows().Select(r => r.Item1 + " " + r.Item2));
            });
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Click("menuLoadBinder");
                Assert.Equal(new[] { CommonMessage.MsgLoadBinderIndexErr + "[指定されたファイルは、バインダーではありません。]" }, ui.Messages);
            });
        }
    }
}
